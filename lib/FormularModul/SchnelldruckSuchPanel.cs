using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
	/// <summary>
	/// Die Liste der Schnelldruck-Einstellungen (Tabelle druckerparam, bQuick=1): Formular, Typ, Drucker, Benutzer;
	/// das Suchfeld filtert nach Formular oder Drucker. Ohne die Rolle "45" (Schnelldruck-Verwaltung) sieht ein
	/// Benutzer nur seine eigenen und die allgemeinen Einstellungen.
	/// </summary>
	public class SchnelldruckSuchPanel : SuchPanel
	{
		public ZephirListView zephirListView1;
		private ZephirTextBox tbSuchText;
		private Label laErgebnis;

		public SchnelldruckSuchPanel()
		{
			zephirListView1 = new ZephirListView();
			tbSuchText = new ZephirTextBox();
			laErgebnis = new Label();
			GroupBox gbSuche = new GroupBox { Text = Sprachtools.Translate("Suche"), Dock = DockStyle.Top, Height = 64 };
			tbSuchText.SetBounds(8, 16, 200, 20);
			tbSuchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbSuchText.TextChanged += OnBenutzereingabe;
			laErgebnis.SetBounds(8, 40, 200, 16);
			gbSuche.Controls.AddRange(new Control[] { tbSuchText, laErgebnis });
			zephirListView1.View = View.Details;
			zephirListView1.FullRowSelect = true;
			zephirListView1.HideSelection = false;
			zephirListView1.MultiSelect = false;
			zephirListView1.Dock = DockStyle.Fill;
			zephirListView1.Columns.Add(Sprachtools.Translate("Formular"), 160);
			zephirListView1.Columns.Add(Sprachtools.Translate("Typ"), 100);
			zephirListView1.Columns.Add(Sprachtools.Translate("Drucker"), 140);
			zephirListView1.Columns.Add(Sprachtools.Translate("Benutzer"), 100);
			Controls.Add(zephirListView1);
			Controls.Add(gbSuche);
		}

		public override ZephirListView ActiveListView => zephirListView1;

		/// <summary>Setzt den Benutzer und listet seine Einstellungen.</summary>
		public void Init(User Benutzer)
		{
			User = Benutzer;
			SucheBeginnen();
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				dbConn = User?.Datenbankverbindung;
			if (dbConn == null)
				return;
			zephirListView1.Items.Clear();
			string sql = "SELECT d.DruckerParamID, f.aName, d.aParamName, d.aDruckerName, u.aUserName FROM druckerparam d"
				+ " LEFT JOIN formulare f ON f.FormularID=d.FormularID LEFT JOIN user u ON u.UserID=d.UserID"
				+ " WHERE d.bQuick=1 AND (f.aName LIKE @such OR d.aDruckerName LIKE @such)";
			User benutzer = User;
			if (benutzer != null && !benutzer.IsInRole("45"))
				sql += " AND (d.UserID IS NULL OR d.UserID=0 OR d.UserID=@user)";
			string such = tbSuchText.Text.Trim().Replace("*", "").Replace("%", "\\%").Replace("_", "\\_");
			IList zeilen = dbConn.getmore(sql + " ORDER BY f.aName, d.aParamName", new Parameter("such", "%" + such + "%"), new Parameter("user", benutzer != null ? benutzer.ID : 0));
			foreach (IList z in zeilen)
				zephirListView1.Items.Add(new ListViewItem(new string[] { "" + z[1], "" + z[2], "" + z[3], "" + z[4] }) { Tag = Convert.ToInt32(z[0]) });
			DisplayResultStatus(laErgebnis, zeilen.Count);
			EnsureListViewSelected(zephirListView1);
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
	}
}
