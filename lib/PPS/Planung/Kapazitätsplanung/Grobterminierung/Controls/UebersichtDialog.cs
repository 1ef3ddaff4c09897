using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Planung.Kapazitätsplanung.Grobterminierung.Controls
{
	/// <summary>
	/// Übersicht eines Fertigungsauftrags (aus der Agenda des Terminals): seine Arbeitsgänge mit Soll- und Istmenge,
	/// Status und geplantem Zeitraum (aus der Grobterminierung, sonst aus der Feinterminierung). Nur zum Ansehen;
	/// am Terminal in großer Schrift.
	/// </summary>
	public class UebersichtDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArbeitsgänge;
		private ColumnHeader chPosition;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chSoll;
		private ColumnHeader chIst;
		private ColumnHeader chStatus;
		private ColumnHeader chStart;
		private ColumnHeader chEnde;

		public UebersichtDialog(int auftragID, bool terminal)
		{
			this.lvArbeitsgänge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPosition = new ColumnHeader { Text = "AG-Nummer", Width = 100 };
			this.chBezeichnung = new ColumnHeader { Text = "AG-Bezeichnung", Width = 220 };
			this.chSoll = new ColumnHeader { Text = "Sollmenge", Width = 100, TextAlign = HorizontalAlignment.Right };
			this.chIst = new ColumnHeader { Text = "Istmenge", Width = 100, TextAlign = HorizontalAlignment.Right };
			this.chStatus = new ColumnHeader { Text = "Status", Width = 200 };
			this.chStart = new ColumnHeader { Text = "AG-Start", Width = 110 };
			this.chEnde = new ColumnHeader { Text = "AG-Ende", Width = 110 };
			this.lvArbeitsgänge.Columns.AddRange(new ColumnHeader[] { chPosition, chBezeichnung, chSoll, chIst, chStatus, chStart, chEnde });
			this.lvArbeitsgänge.Dock = DockStyle.Fill;
			this.lvArbeitsgänge.FullRowSelect = true;
			this.lvArbeitsgänge.GridLines = true;
			this.lvArbeitsgänge.View = View.Details;
			this.lvArbeitsgänge.Name = "lvArbeitsgänge";
			if (terminal)
				this.lvArbeitsgänge.Font = new System.Drawing.Font("Arial", 14.25F);
			this.Controls.Add(this.lvArbeitsgänge);
			this.lvArbeitsgänge.BringToFront();
			this.AbbrechenButton.Visible = false;
			this.Name = "UebersichtDialog";
			this.ClientSize = new System.Drawing.Size(980, 420);

			DB_Connection db = User.Current.Datenbankverbindung;
			this.Text = Sprachtools.Translate("Übersicht Fertigungsauftrag {0}",
				Convert.ToString(db.getScalar("SELECT aAuftragNummer FROM fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", auftragID))));

			using (IDataReaderEx rd = db.getResultReaderEx(
				"SELECT fap.aPositionsNummer, ag.aBezeichnung, fap.fpSollmenge, fap.fpIstmenge, fap.eStatus,"
				+ " IFNULL((SELECT MIN(g.DateStart) FROM grobterminierungposition g WHERE g.fapid=fap.PositionID),"
				+ " (SELECT MIN(t.dateStart) FROM terminierterag t WHERE t.fapid=fap.PositionID)) AS Startdatum,"
				+ " IFNULL((SELECT MAX(g.DateEnde) FROM grobterminierungposition g WHERE g.fapid=fap.PositionID),"
				+ " (SELECT MAX(t.dateEnde) FROM terminierterag t WHERE t.fapid=fap.PositionID)) AS Endedatum"
				+ " FROM fertigungsauftragsposition fap JOIN arbeitsgang ag ON ag.ArbeitsgangID=fap.KomponentenID"
				+ " WHERE fap.AuftragID=@id AND fap.eTyp=@typ ORDER BY CONVERT(fap.aPositionsNummer, UNSIGNED)",
				new Parameter("id", auftragID), new Parameter("typ", FAPositionsTyp.Arbeitsgang.ID)))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[this.lvArbeitsgänge.Columns.Count]);
					item.SubItems[chPosition.Index].Text = rd.GetNullsafeString("aPositionsNummer");
					item.SubItems[chBezeichnung.Index].Text = rd.GetNullsafeString("aBezeichnung");
					item.SubItems[chSoll.Index].Text = rd.GetNullsafeDecimal("fpSollmenge").ToString("n2");
					item.SubItems[chIst.Index].Text = rd.GetNullsafeDecimal("fpIstmenge").ToString("n2");
					ArbeitsgangStatus status = ArbeitsgangStatus.GetByID(rd.GetNullsafeInt("eStatus"));
					item.SubItems[chStatus.Index].Text = status == null ? "" : status.ToString();
					if (!rd.IsDBNull(rd.GetOrdinal("Startdatum")))
						item.SubItems[chStart.Index].Text = rd.GetDateTime("Startdatum").ToShortDateString();
					if (!rd.IsDBNull(rd.GetOrdinal("Endedatum")))
						item.SubItems[chEnde.Index].Text = rd.GetDateTime("Endedatum").ToShortDateString();
					this.lvArbeitsgänge.Items.Add(item);
				}
			}
		}
	}
}
