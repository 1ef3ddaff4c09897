using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Kalkulation;
using WaWi.Berichtsgenerator;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using Modul = WindowsControlLibrary.Berichtsgenerator.Modul;

namespace ArtikelModul.Kalkulation
{
	/// <summary>
	/// Lager > Mehrfachkalkulation: die Artikel einer Liste des Berichtsgenerators (Liste "Mehrfachkalkulation",
	/// Artikel mit Basisartikel) bekommen einen neuen Einkaufspreis (Prozent/Betrag auf- oder abschlagen) und
	/// wahlweise ihre Verkaufspreise aus einem Kalkulationsschema. Die Vorschau zeigt alten und neuen EKP je
	/// Artikel; Übernehmen schreibt sie (WaWi.Artikel.Kalkulation.Mehrfachkalkulation) und speichert die
	/// Einstellungen mit der Liste in der Tabelle mehrfachkalkulation.
	/// </summary>
	public class MehrfachKalkulationsForm : ZephirBaseForm
	{
		private readonly bool katalog;
		private ZephirLabel laBericht;
		private ZephirComboBox cobBericht;
		private ZephirLabel laKalkulationsart;
		private ZephirComboBox cobKalkulationsart;
		private ZephirLabel laWert;
		private DecimalTextBox tbWert;
		private ZephirLabel laSchema;
		private ZephirComboBox cobSchema;
		private ZephirLabel laAnwendung;
		private ZephirComboBox cobAnwendung;
		private Button buVorschau;
		private Button buÜbernehmen;
		private ListView lvVorschau;
		private ColumnHeader chArtikel;
		private ColumnHeader chSchema;
		private ColumnHeader chAlterEkp;
		private ColumnHeader chNeuerEkp;
		private Panel paKopf;

		public MehrfachKalkulationsForm()
			: this(false)
		{
		}

		/// <param name="Katalog">true: die Liste wählt Katalogartikel (Liste "Lieferantenkatalog"), deren Listenpreis
		/// und Staffelpreise neu berechnet werden.</param>
		protected MehrfachKalkulationsForm(bool Katalog)
			: base(CallaTia.LizenzTyp.Standard, Rolle.WaWi_Lager_Artikel.Code)
		{
			this.katalog = Katalog;
			InitializeComponent();
			buÜbernehmen.Enabled = PermSet.Edit;
			if (User.Current == null)
				return;
			this.user = User.Current;
			this.dbConn = User.Current.Datenbankverbindung;
			BerichteLaden();
			cobKalkulationsart.Items.AddRange(EkpKalkulationsArt.GetValues());
			cobKalkulationsart.SelectedItem = EkpKalkulationsArt.ProzentAufschlagen;
			cobSchema.Items.Add("");
			foreach (Kalkulationsschema s in new KalkulationsschemenCollection())
				cobSchema.Items.Add(s);
			cobSchema.SelectedIndex = 0;
			cobAnwendung.Items.AddRange(KalkulationsSchemaAnwendung.GetValues());
			// Katalogartikel haben kein Kalkulationsschema: nur der Einkaufspreis ändert sich
			cobAnwendung.SelectedItem = katalog ? KalkulationsSchemaAnwendung.NichtAnwenden : KalkulationsSchemaAnwendung.NurVorgabeWennKeinEigenes;
			cobSchema.Enabled = cobAnwendung.Enabled = !katalog;
		}

		/// <summary>Die Listen des Berichtsgenerators, aus denen die Artikel kommen.</summary>
		private Modul ListenModul
		{
			get { return katalog ? Modul.Lieferantenkatalog : Modul.Mehrfachkalkulation; }
		}

		private void BerichteLaden()
		{
			cobBericht.Items.Clear();
			foreach (IList zeile in dbConn.getmore("SELECT BenutzerReportID FROM benutzerreport WHERE ModulID=@ModulID ORDER BY aBezeichnung",
				new Parameter("ModulID", ListenModul.ID)))
				cobBericht.Items.Add(new BenutzerReport(Convert.ToInt32(zeile[0])));
			if (cobBericht.Items.Count > 0)
				cobBericht.SelectedIndex = 0;
		}

		/// <summary>
		/// Liste, EKP-Änderung, Wert, Schema und Anwendung wählen, was die Vorschau zeigt (die Maske hat keinen Editiermodus):
		/// sie bleiben offen, nachdem die Basis die Felder beim Laden geschützt hat; Übernehmen bleibt beim Recht.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetEditable(this, true);
		}

		private BenutzerReport Bericht
		{
			get { return cobBericht.SelectedItem as BenutzerReport; }
		}

		/// <summary>Die Einstellungen der Maske als Mehrfachkalkulation der gewählten Liste.</summary>
		private Mehrfachkalkulation Kalkulation()
		{
			Mehrfachkalkulation mk = new Mehrfachkalkulation(Bericht);
			mk.IsKatalog = katalog;
			mk.EkpKalkulationsArt = (EkpKalkulationsArt)cobKalkulationsart.SelectedItem;
			mk.EkpKalkulationsWert = tbWert.Value;
			mk.Kalkulationsschema = cobSchema.SelectedItem as Kalkulationsschema;
			mk.KalkulationsSchemaAnwendung = (KalkulationsSchemaAnwendung)cobAnwendung.SelectedItem;
			return mk;
		}

		/// <summary>Zeigt zu jedem Artikel der Liste den alten und den neuen Einkaufspreis.</summary>
		private void Vorschau()
		{
			lvVorschau.Items.Clear();
			if (Bericht == null)
				return;
			foreach (WaWi.Artikel.Kalkulation.Ergebnis erg in Kalkulation().GetVorschauListe(Bericht, katalog))
			{
				ListViewItem item = new ListViewItem(new string[] { erg.ArtikelBezeichnung, erg.Kalkulationsschema,
					erg.OldEkp.ToString("N2"), erg.NewEkp.ToString("N2") });
				item.Tag = erg.ArtikelID;
				lvVorschau.Items.Add(item);
			}
		}

		/// <summary>
		/// Schreibt die neuen Preise aller Artikel der Liste und speichert die Einstellungen; false ohne Liste oder
		/// ohne das Recht, Artikel zu bearbeiten.
		/// </summary>
		private bool Übernehmen()
		{
			if (Bericht == null || !PermSet.Edit)
				return false;
			Mehrfachkalkulation mk = Kalkulation();
			mk.Übernehmen(Bericht);
			mk.QueryEditmode();
			mk.Save();
			mk.LeaveEditmode();
			Vorschau();
			return true;
		}

		private void buVorschau_Click(object sender, EventArgs e)
		{
			Vorschau();
		}

		private void buÜbernehmen_Click(object sender, EventArgs e)
		{
			if (Bericht == null)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die neuen Preise für alle Artikel der Liste '{0}' übernehmen?", Bericht.Bezeichnung),
				Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			Übernehmen();
		}

		private void InitializeComponent()
		{
			this.paKopf = new Panel();
			this.laBericht = new ZephirLabel();
			this.cobBericht = new ZephirComboBox();
			this.laKalkulationsart = new ZephirLabel();
			this.cobKalkulationsart = new ZephirComboBox();
			this.laWert = new ZephirLabel();
			this.tbWert = new DecimalTextBox();
			this.laSchema = new ZephirLabel();
			this.cobSchema = new ZephirComboBox();
			this.laAnwendung = new ZephirLabel();
			this.cobAnwendung = new ZephirComboBox();
			this.buVorschau = new Button();
			this.buÜbernehmen = new Button();
			this.lvVorschau = new ListView();
			this.chArtikel = new ColumnHeader();
			this.chSchema = new ColumnHeader();
			this.chAlterEkp = new ColumnHeader();
			this.chNeuerEkp = new ColumnHeader();
			this.paKopf.SuspendLayout();
			this.SuspendLayout();
			// 
			// laBericht
			// 
			this.laBericht.Location = new Point(8, 12);
			this.laBericht.Size = new Size(140, 21);
			this.laBericht.Text = Sprachtools.Translate("Artikelliste");
			// 
			// cobBericht
			// 
			this.cobBericht.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobBericht.DisplayMember = "Bezeichnung";
			this.cobBericht.Location = new Point(150, 10);
			this.cobBericht.Name = "cobBericht";
			this.cobBericht.Size = new Size(300, 23);
			// 
			// laKalkulationsart
			// 
			this.laKalkulationsart.Location = new Point(8, 42);
			this.laKalkulationsart.Size = new Size(140, 21);
			this.laKalkulationsart.Text = Sprachtools.Translate("EKP-Änderung");
			// 
			// cobKalkulationsart
			// 
			this.cobKalkulationsart.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobKalkulationsart.Location = new Point(150, 40);
			this.cobKalkulationsart.Name = "cobKalkulationsart";
			this.cobKalkulationsart.Size = new Size(200, 23);
			// 
			// laWert
			// 
			this.laWert.Location = new Point(360, 42);
			this.laWert.Size = new Size(40, 21);
			this.laWert.Text = Sprachtools.Translate("Wert");
			// 
			// tbWert
			// 
			this.tbWert.Location = new Point(400, 40);
			this.tbWert.Name = "tbWert";
			this.tbWert.Size = new Size(100, 23);
			// 
			// laSchema
			// 
			this.laSchema.Location = new Point(8, 72);
			this.laSchema.Size = new Size(140, 21);
			this.laSchema.Text = Sprachtools.Translate("Kalkulationsschema");
			// 
			// cobSchema
			// 
			this.cobSchema.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobSchema.DisplayMember = "Bezeichnung";
			this.cobSchema.Location = new Point(150, 70);
			this.cobSchema.Name = "cobSchema";
			this.cobSchema.Size = new Size(200, 23);
			// 
			// laAnwendung
			// 
			this.laAnwendung.Location = new Point(8, 102);
			this.laAnwendung.Size = new Size(140, 21);
			this.laAnwendung.Text = Sprachtools.Translate("Anwendung");
			// 
			// cobAnwendung
			// 
			this.cobAnwendung.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobAnwendung.Location = new Point(150, 100);
			this.cobAnwendung.Name = "cobAnwendung";
			this.cobAnwendung.Size = new Size(450, 23);
			// 
			// buVorschau
			// 
			this.buVorschau.Location = new Point(620, 10);
			this.buVorschau.Size = new Size(120, 28);
			this.buVorschau.Text = Sprachtools.Translate("Vorschau");
			this.buVorschau.Click += new EventHandler(this.buVorschau_Click);
			// 
			// buÜbernehmen
			// 
			this.buÜbernehmen.Location = new Point(620, 44);
			this.buÜbernehmen.Size = new Size(120, 28);
			this.buÜbernehmen.Text = Sprachtools.Translate("Übernehmen");
			this.buÜbernehmen.Click += new EventHandler(this.buÜbernehmen_Click);
			// 
			// paKopf
			// 
			this.paKopf.Controls.AddRange(new Control[] { this.laBericht, this.cobBericht, this.laKalkulationsart, this.cobKalkulationsart,
				this.laWert, this.tbWert, this.laSchema, this.cobSchema, this.laAnwendung, this.cobAnwendung, this.buVorschau, this.buÜbernehmen });
			this.paKopf.Dock = DockStyle.Top;
			this.paKopf.Height = 134;
			// 
			// lvVorschau
			// 
			this.chArtikel.Text = Sprachtools.Translate("Artikel");
			this.chArtikel.Width = 300;
			this.chSchema.Text = Sprachtools.Translate("Kalkulationsschema");
			this.chSchema.Width = 200;
			this.chAlterEkp.Text = Sprachtools.Translate("EKP alt");
			this.chAlterEkp.TextAlign = HorizontalAlignment.Right;
			this.chAlterEkp.Width = 100;
			this.chNeuerEkp.Text = Sprachtools.Translate("EKP neu");
			this.chNeuerEkp.TextAlign = HorizontalAlignment.Right;
			this.chNeuerEkp.Width = 100;
			this.lvVorschau.Columns.AddRange(new ColumnHeader[] { this.chArtikel, this.chSchema, this.chAlterEkp, this.chNeuerEkp });
			this.lvVorschau.Dock = DockStyle.Fill;
			this.lvVorschau.FullRowSelect = true;
			this.lvVorschau.Name = "lvVorschau";
			this.lvVorschau.View = View.Details;
			// 
			// MehrfachKalkulationsForm
			// 
			this.ClientSize = new Size(900, 600);
			this.Controls.Add(this.lvVorschau);
			this.Controls.Add(this.paKopf);
			this.Name = "MehrfachKalkulationsForm";
			this.Text = katalog ? Sprachtools.Translate("Mehrfachkalkulation - Lieferantenartikel") : Sprachtools.Translate("Mehrfachkalkulation");
			this.paKopf.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
