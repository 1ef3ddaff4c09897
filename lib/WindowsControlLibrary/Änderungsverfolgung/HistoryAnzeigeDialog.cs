using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Änderungsverfolgung
{
	/// <summary>Zeigt die Änderungsgeschichte eines Datensatzes: die gespeicherten und die noch offenen Einträge.</summary>
	public class HistoryAnzeigeDialog : Form
	{
		private readonly ListView lvHistory = new ListView();
		private readonly Button buSchließen = new Button();

		public HistoryAnzeigeDialog(History history)
		{
			Text = "Änderungen" + (history == null || history.EntityBezeichnung.Length == 0 ? "" : " - " + history.EntityBezeichnung);
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(720, 460);
			MinimizeBox = false;
			lvHistory.View = View.Details;
			lvHistory.FullRowSelect = true;
			lvHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvHistory.SetBounds(8, 8, 688, 370);
			lvHistory.Columns.Add("Zeit", 130);
			lvHistory.Columns.Add("Benutzer", 110);
			lvHistory.Columns.Add("Art", 100);
			lvHistory.Columns.Add("Feld", 140);
			lvHistory.Columns.Add("Wert", 200);
			buSchließen.Text = "Schließen";
			buSchließen.DialogResult = DialogResult.Cancel;
			buSchließen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buSchließen.Location = new Point(616, 388);
			Controls.Add(lvHistory);
			Controls.Add(buSchließen);
			CancelButton = buSchließen;
			if (history != null)
				Füllen(history);
		}

		private void Füllen(History history)
		{
			lvHistory.BeginUpdate();
			if ((object)history.ObjektSpalte != null && history.ID > 0) {
				string zuordnung = history.ObjektSpalte.Table.TableName;
				string sql = "SELECT h.dateZeit, h.UserID, h.eStatus, h.aFeld, h.aWert FROM history h JOIN " + zuordnung + " z ON z." +
					history.HistorySpalte.ColumnName + "=h.HistoryID WHERE z." + history.ObjektSpalte.ColumnName + "=@id ORDER BY h.dateZeit, h.HistoryID";
				using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter("id", history.ID))) {
					while (dr.Read())
						Zeile(dr.GetDateTime("dateZeit"), dr.GetNullsafeInt("UserID").ToString(), (History.Status)dr.GetInt32("eStatus"),
							dr.GetNullsafeString("aFeld"), dr.GetNullsafeString("aWert"));
				}
			}
			foreach (History.Eintrag e in history.OffeneEinträge)
				Zeile(e.Zeit, "(nicht gespeichert)", e.Status, e.Feld, e.Wert);
			lvHistory.EndUpdate();
		}

		private void Zeile(DateTime zeit, string benutzer, History.Status status, string feld, string wert)
		{
			ListViewItem lvi = new ListViewItem(zeit.ToString("g"));
			lvi.SubItems.Add(benutzer);
			lvi.SubItems.Add(status.ToString());
			lvi.SubItems.Add(feld);
			lvi.SubItems.Add(wert);
			lvHistory.Items.Add(lvi);
		}
	}
}
