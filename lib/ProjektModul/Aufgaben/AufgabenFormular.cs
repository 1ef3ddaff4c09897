using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// Die Aufgabenmaske (Management > Aufgaben; als Auswahl vom AufgabenPicker geöffnet): sucht die Aufgaben
	/// nach Nummer, Bezeichnung oder Beschreibung, zeigt Bezeichnung und Beschreibung der gewählten Aufgabe und
	/// speichert sie. Als Auswahl (Picker) gibt OK die gewählte Aufgabe zurück.
	/// </summary>
	public class AufgabenFormular : Form
	{
		private readonly bool picker;
		private Aufgabe aufgabe;
		private TextBox tbSuche;
		private Button buSuchen;
		private ListView lvAufgaben;
		private TextBox tbBezeichnung;
		private TextBox tbBeschreibung;
		private Button buSpeichern;
		private Button buOK;
		private Button buAbbrechen;

		public AufgabenFormular() : this(false) { }

		public AufgabenFormular(bool Picker)
		{
			picker = Picker;
			InitializeComponent();
			if (User.Current != null)
				Suchen();
		}

		/// <summary>
		/// Die gewählte Aufgabe (null, wenn keine gewählt ist).
		/// </summary>
		public Aufgabe Aufgabe
		{
			get { return aufgabe; }
		}

		/// <summary>
		/// Sucht nach der Nummer und wählt die Aufgabe mit dieser Nummer aus.
		/// </summary>
		public void VorauswahlSetzen(string Nummer)
		{
			tbSuche.Text = Nummer ?? "";
			Suchen();
			foreach (ListViewItem item in lvAufgaben.Items)
			{
				if (item.Text == tbSuche.Text)
				{
					item.Selected = true;
					item.EnsureVisible();
					break;
				}
			}
		}

		private void Suchen()
		{
			lvAufgaben.Items.Clear();
			string muster = "%" + tbSuche.Text.Trim() + "%";
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT AufgabenID, AufgabenNummer, aBezeichnung FROM aufgaben WHERE CAST(AufgabenNummer AS CHAR) LIKE ? OR aBezeichnung LIKE ? OR aBeschreibung LIKE ? ORDER BY AufgabenNummer",
				new Parameter("Nummer", muster), new Parameter("Bezeichnung", muster), new Parameter("Beschreibung", muster)))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(rd.GetInt32("AufgabenNummer").ToString());
					item.SubItems.Add(rd.IsDBNull(rd.GetOrdinal("aBezeichnung")) ? "" : rd.GetString("aBezeichnung"));
					item.Tag = rd.GetInt32("AufgabenID");
					lvAufgaben.Items.Add(item);
				}
			}
		}

		private void lvAufgaben_SelectedIndexChanged(object sender, EventArgs e)
		{
			aufgabe = lvAufgaben.SelectedItems.Count == 0 ? null : new Aufgabe((int)lvAufgaben.SelectedItems[0].Tag);
			tbBezeichnung.Text = aufgabe == null ? "" : aufgabe.Bezeichnung;
			tbBeschreibung.Text = aufgabe == null ? "" : aufgabe.Beschreibung;
			buSpeichern.Enabled = aufgabe != null;
			buOK.Enabled = aufgabe != null;
		}

		private void buSpeichern_Click(object sender, EventArgs e)
		{
			if (aufgabe == null)
				return;
			aufgabe.Bezeichnung = tbBezeichnung.Text;
			aufgabe.Beschreibung = tbBeschreibung.Text;
			aufgabe.Save();
			lvAufgaben.SelectedItems[0].SubItems[1].Text = aufgabe.Bezeichnung;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.tbSuche = new TextBox();
			this.tbSuche.Location = new Point(12, 12);
			this.tbSuche.Size = new Size(300, 20);
			this.tbSuche.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Suchen(); };
			this.buSuchen = new Button();
			this.buSuchen.Location = new Point(320, 10);
			this.buSuchen.Text = Sprachtools.Translate("Suchen");
			this.buSuchen.Click += (s, e) => Suchen();
			this.lvAufgaben = new ListView();
			this.lvAufgaben.View = View.Details;
			this.lvAufgaben.FullRowSelect = true;
			this.lvAufgaben.HideSelection = false;
			this.lvAufgaben.MultiSelect = false;
			this.lvAufgaben.Location = new Point(12, 40);
			this.lvAufgaben.Size = new Size(460, 200);
			this.lvAufgaben.Columns.Add(Sprachtools.Translate("Nummer"), 80);
			this.lvAufgaben.Columns.Add(Sprachtools.Translate("Bezeichnung"), 360);
			this.lvAufgaben.SelectedIndexChanged += new EventHandler(this.lvAufgaben_SelectedIndexChanged);
			this.lvAufgaben.DoubleClick += (s, e) => { if (picker && aufgabe != null) { DialogResult = DialogResult.OK; Close(); } };
			this.tbBezeichnung = new TextBox();
			this.tbBezeichnung.Location = new Point(12, 250);
			this.tbBezeichnung.Size = new Size(460, 20);
			this.tbBeschreibung = new TextBox();
			this.tbBeschreibung.Multiline = true;
			this.tbBeschreibung.Location = new Point(12, 276);
			this.tbBeschreibung.Size = new Size(460, 80);
			this.buSpeichern = new Button();
			this.buSpeichern.Location = new Point(12, 366);
			this.buSpeichern.Text = Sprachtools.Translate("Speichern");
			this.buSpeichern.Enabled = false;
			this.buSpeichern.Click += new EventHandler(this.buSpeichern_Click);
			this.buOK = new Button();
			this.buOK.Location = new Point(316, 366);
			this.buOK.Text = Sprachtools.Translate("OK");
			this.buOK.Enabled = false;
			this.buOK.DialogResult = DialogResult.OK;
			this.buOK.Visible = picker;
			this.buAbbrechen = new Button();
			this.buAbbrechen.Location = new Point(397, 366);
			this.buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			this.buAbbrechen.DialogResult = DialogResult.Cancel;
			this.buAbbrechen.Visible = picker;
			this.Controls.AddRange(new Control[] { tbSuche, buSuchen, lvAufgaben, tbBezeichnung, tbBeschreibung, buSpeichern, buOK, buAbbrechen });
			this.AcceptButton = picker ? buOK : null;
			this.CancelButton = picker ? buAbbrechen : null;
			this.ClientSize = new Size(484, 400);
			this.Name = "AufgabenFormular";
			this.Text = Sprachtools.Translate("Aufgaben");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
