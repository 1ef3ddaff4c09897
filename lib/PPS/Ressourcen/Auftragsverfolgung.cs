using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Reiter "Aufträge" der Ressourcenmasken: die Fertigungsaufträge, in denen die Ressource
	/// eingeplant ist (ressourcenzuordnung → ressourcenbelegung → fertigungsauftrag), mit dem
	/// Zeitraum ihrer Belegungen. Bei einem Pool oder Team zählen auch die Belegungen seiner
	/// Mitglieder. Der Tag jeder Zeile ist die AuftragID.
	/// </summary>
	public class Auftragsverfolgung : ZephirUserControl
	{
		private IRessourcenInterface ressource;
		private ZephirListView lvAuftrag;
		private ColumnHeader chNummer;
		private ColumnHeader chStatus;
		private ColumnHeader chVon;
		private ColumnHeader chBis;
		private ColumnHeader chWunschtermin;

		public Auftragsverfolgung()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Die Ressource, deren Aufträge Fill anzeigt (null: keine).
		/// </summary>
		public IRessourcenInterface Ressource
		{
			get { return ressource; }
			set { ressource = value; }
		}

		public ZephirListView LvAuftrag
		{
			get { return lvAuftrag; }
		}

		/// <summary>
		/// Lädt die Aufträge der Ressource neu (ohne Ressource bleibt die Liste leer).
		/// </summary>
		public void Fill()
		{
			lvAuftrag.Items.Clear();
			if (ressource == null || User.Current == null)
				return;

			List<int> headerIDs = new List<int>();
			headerIDs.Add(ressource.RessourcenHeaderID);
			if (ressource is IExpandable)
			{
				foreach (object o in ((IExpandable)ressource).ReferenzierteObjekteLaden())
				{
					if (o is IRessourcenInterface && !headerIDs.Contains(((IRessourcenInterface)o).RessourcenHeaderID))
						headerIDs.Add(((IRessourcenInterface)o).RessourcenHeaderID);
				}
			}

			List<Parameter> parameter = new List<Parameter>();
			List<string> platzhalter = new List<string>();
			foreach (int id in headerIDs)
			{
				platzhalter.Add("?");
				parameter.Add(new Parameter("RessourcenHeaderID", id));
			}

			string sql = "SELECT fa.AuftragID, fa.aAuftragNummer, fa.eStatus, fa.dateWunschFertig, MIN(rb.DATEVON) AS von, MAX(rb.DATEBIS) AS bis " +
				"FROM ressourcenzuordnung rz JOIN ressourcenbelegung rb ON rb.RESSOURCENBELEGUNGSID = rz.ressourcenBelegungsID " +
				"JOIN fertigungsauftrag fa ON fa.AuftragID = rb.FEAUID " +
				"WHERE rz.ressourcenHeaderID IN (" + string.Join(",", platzhalter) + ") " +
				"GROUP BY fa.AuftragID, fa.aAuftragNummer, fa.eStatus, fa.dateWunschFertig ORDER BY von";

			lvAuftrag.BeginUpdate();
			try
			{
				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql, parameter.ToArray()))
				{
					while (reader.Read())
					{
						ListViewItem item = new ListViewItem(new string[lvAuftrag.Columns.Count]);
						item.SubItems[chNummer.Index].Text = reader.GetString("aAuftragNummer");
						FertigungsauftragStatus status = FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus"));
						item.SubItems[chStatus.Index].Text = status != null ? status.Bezeichnung : "";
						item.SubItems[chVon.Index].Text = Datum(reader.GetZephirDate("von"));
						item.SubItems[chBis.Index].Text = Datum(reader.GetZephirDate("bis"));
						item.SubItems[chWunschtermin.Index].Text = Datum(reader.GetZephirDate("dateWunschFertig"));
						item.Tag = reader.GetInt32("AuftragID");
						lvAuftrag.Items.Add(item);
					}
				}
			}
			finally
			{
				lvAuftrag.EndUpdate();
			}
		}

		private static string Datum(ZephirDate d)
		{
			return d != null ? d.Date.ToString("g") : "";
		}

		private void InitializeComponent()
		{
			this.lvAuftrag = new ZephirListView();
			this.chNummer = new ColumnHeader();
			this.chStatus = new ColumnHeader();
			this.chVon = new ColumnHeader();
			this.chBis = new ColumnHeader();
			this.chWunschtermin = new ColumnHeader();
			this.SuspendLayout();
			// 
			// lvAuftrag
			// 
			this.lvAuftrag.Columns.AddRange(new ColumnHeader[] {
			this.chNummer,
			this.chStatus,
			this.chVon,
			this.chBis,
			this.chWunschtermin});
			this.lvAuftrag.Dock = DockStyle.Fill;
			this.lvAuftrag.FullRowSelect = true;
			this.lvAuftrag.GridLines = true;
			this.lvAuftrag.HideSelection = false;
			this.lvAuftrag.Name = "lvAuftrag";
			this.lvAuftrag.UseCompatibleStateImageBehavior = false;
			this.lvAuftrag.View = View.Details;
			// 
			// Spalten
			// 
			this.chNummer.Text = Sprachtools.Translate("Auftrag");
			this.chNummer.Width = 100;
			this.chStatus.Text = Sprachtools.Translate("Status");
			this.chStatus.Width = 110;
			this.chVon.Text = Sprachtools.Translate("Belegt von");
			this.chVon.Width = 120;
			this.chBis.Text = Sprachtools.Translate("Belegt bis");
			this.chBis.Width = 120;
			this.chWunschtermin.Text = Sprachtools.Translate("Wunschtermin");
			this.chWunschtermin.Width = 120;
			// 
			// Auftragsverfolgung
			// 
			this.Controls.Add(this.lvAuftrag);
			this.Name = "Auftragsverfolgung";
			this.Size = new System.Drawing.Size(592, 476);
			this.ResumeLayout(false);
		}
	}
}
