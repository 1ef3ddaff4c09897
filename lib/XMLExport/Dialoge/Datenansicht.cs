using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace XMLExport.Dialoge
{
	/// <summary>
	/// Datenwahl des XML-Exports: die Datensätze einer Art (Artikel, Lieferantenkatalog oder
	/// Belege des Einkaufs) zum Ankreuzen. Nach OK stehen die IDs der gewählten in ids, nach
	/// Abbrechen ist ids null.
	/// </summary>
	public class Datenansicht : Form
	{
		public ArrayList ids;

		private readonly string bereich;
		private ZephirListView lvDaten;
		private ZephirButton buOK;
		private ZephirButton buAbbrechen;

		public Datenansicht(string bereich, ArrayList gewählt)
		{
			this.bereich = bereich;
			InitializeComponent();
			Text = Sprachtools.Translate("Datenwahl: {0}", bereich);
			Füllen(gewählt);
		}

		/// <summary>
		/// Die Abfrage der Datensätze der Art: ID, Nummer, Bezeichnung.
		/// </summary>
		public static string Abfrage(string bereich)
		{
			switch (bereich)
			{
				case "Artikel":
					return "SELECT BasisArtikelID AS ID, MIN(aArtikelNummer) AS Nummer, MIN(aBez) AS Bezeichnung FROM varianten GROUP BY BasisArtikelID ORDER BY Nummer";
				case "Lieferantenkatalog":
					return "SELECT LieferantenArtikelstammID AS ID, aBestellnummer AS Nummer, aBezeichnung1 AS Bezeichnung FROM lieferantenartikelstamm ORDER BY Nummer";
				default:
					return "SELECT BelegID AS ID, BelegNummer AS Nummer, Kundennummer AS Bezeichnung FROM einkaufbeleg ORDER BY BelegNummer";
			}
		}

		private void Füllen(ArrayList gewählt)
		{
			User user = User.Current;
			if (user == null)
				return;
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(Abfrage(bereich)))
			{
				while (rd.Read())
				{
					int id = Convert.ToInt32(rd.GetValue("ID"));
					ListViewItem item = new ListViewItem(new string[] { Convert.ToString(rd.GetValue("Nummer")), Convert.ToString(rd.GetValue("Bezeichnung")) });
					item.Tag = id;
					item.Checked = gewählt != null && gewählt.Contains(id);
					lvDaten.Items.Add(item);
				}
			}
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			ids = new ArrayList();
			foreach (ListViewItem item in lvDaten.CheckedItems)
				ids.Add((int)item.Tag);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			lvDaten = new ZephirListView();
			buOK = new ZephirButton();
			buAbbrechen = new ZephirButton();
			SuspendLayout();
			lvDaten.CheckBoxes = true;
			lvDaten.Columns.Add(Sprachtools.Translate("Nummer"), 120);
			lvDaten.Columns.Add(Sprachtools.Translate("Bezeichnung"), 260);
			lvDaten.FullRowSelect = true;
			lvDaten.Location = new System.Drawing.Point(8, 8);
			lvDaten.Size = new System.Drawing.Size(400, 320);
			lvDaten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvDaten.View = View.Details;
			buOK.Location = new System.Drawing.Point(248, 336);
			buOK.Size = new System.Drawing.Size(75, 23);
			buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buOK.Text = Sprachtools.Translate("OK");
			buOK.Click += new EventHandler(buOK_Click);
			buAbbrechen.Location = new System.Drawing.Point(333, 336);
			buAbbrechen.Size = new System.Drawing.Size(75, 23);
			buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(416, 368);
			Controls.Add(lvDaten);
			Controls.Add(buOK);
			Controls.Add(buAbbrechen);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}
