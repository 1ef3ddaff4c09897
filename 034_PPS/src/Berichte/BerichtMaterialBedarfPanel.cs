/*
 * Shows a material requirements report for production orders as two linked lists. BerichtErstellen
 * builds a BerichtMaterialbedarf from four of the option checkboxes, lets it compute its article
 * positions, and, unless that run was cancelled, fills the materials list with one row per
 * position. Selecting a material row reads the position back from the row's Tag and fills the
 * lower list with its production orders and their positions. Activating an order row opens that
 * order for editing. The aktBericht field is the state shared between building and filling, and
 * the constructor must run InitializeComponent before Init because Init labels and types the
 * designer's columns.
 */
using WindowsControlLibrary;
using System;

using DatabaseLibrary;
using WaWi.Berichtsgenerator.SpezialBerichte;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;


using PPS.Fertigungsaufträge;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Berichte
{
	public class BerichtMaterialBedarfPanel : BerichtPanel
	{
		#region Attribute
		/// <summary>
		/// Report built by the last BerichtErstellen call; it stays null until then, and
		/// ArtikelpositionsListviewFüllen returns early while it is null.
		/// </summary>
		private BerichtMaterialbedarf aktBericht;
		#endregion

		public BerichtMaterialBedarfPanel() : base()
		{
			// Creates the controls and column headers first, since Init reads their Text and Index
			// and would fail on null fields otherwise.
			InitializeComponent();
			Init();
		}

		#region abstract-Implementierung

		public override SpezialBerichtTyp SpezialBerichtTyp
		{
			get
			{
				return SpezialBerichtTyp.MaterialbedarfFertigungsaufträge;
			}
		}

		/// <summary>
		/// The selection handler is attached here rather than in the designer, so the order list
		/// only starts reacting to material selection once a report has been requested.
		/// </summary>
		public override void BerichtErstellen()
		{
			lvMaterialien.SelectedIndexChanged += new EventHandler(lvMaterialien_SelectedIndexChanged);
			// The constructor takes the checkbox states in the order Baugruppen, Soll-Ist, BDE,
			// bereits entnommen; cbKeinBedarfAusblenden is not passed and only filters rows later
			// when the list is filled.
			aktBericht = new BerichtMaterialbedarf(cbAuchBaugruppen.Checked, cbIstSoll.Checked, cbBDE.Checked, cbBereitsEntnommene.Checked);
			aktBericht.ErstelleArtikelPositionen();
			// When the report run was cancelled, the lists keep their previous contents and the
			// new report stays in aktBericht without being shown.
			if (aktBericht.Cancelled)
				return;
			ArtikelpositionsListviewFüllen();
		}
		#endregion

		#region Init
		private void Init()
		{
			// Runs after InitializeComponent, so the translated texts replace the designer texts,
			// for example the designer's "Bestand" header becomes the translated "Lagerbestand".
			SetzeBeschriftungen();
			SetzeSpaltenTypen();
		}

		private void SetzeBeschriftungen()
		{
			this.gbKriterien.Text = Sprachtools.Translate("Kriterien");
			this.gbMaterialien.Text = Sprachtools.Translate("Materialbedarf nach Materialien");
			this.gbFertigungsaufträge.Text = Sprachtools.Translate("Materialbedarf nach Fertigungsaufträgen");

			this.chArtikelbezeichnung.Text = Sprachtools.Translate("Artikelbezeichnung");
			this.chArtikelbezeichnung2.Text = Sprachtools.Translate("Artikelbezeichnung 2");
			this.chArtikelnummer.Text = Sprachtools.Translate("Artikelnummer");
			this.chArtikelnummer2.Text = Sprachtools.Translate("Artikelnummer 2");
			this.chAuftragMaterialbedarf.Text = Sprachtools.Translate("Materialbedarf");
			this.chAuftragsbezeichnung.Text = Sprachtools.Translate("Auftragsbezeichnung");
			this.chAuftragsnummer.Text = Sprachtools.Translate("Auftragsnummer");
			this.chAuftragArtikelNummer.Text = Sprachtools.Translate("Materialnummer");
			this.chAuftragArtikelBezeichnung.Text = Sprachtools.Translate("Materialbezeichnung");
			this.chGesamtbedarf.Text = Sprachtools.Translate("Gesamtbedarf");
			this.chLagerbestand.Text = Sprachtools.Translate("Lagerbestand");
			this.chPositionsnummer.Text = Sprachtools.Translate("Positionsnummer");
			this.chPositionsbezeichnung.Text = Sprachtools.Translate("Arbeitsgang");
			this.chReferenzdaten.Text = Sprachtools.Translate("Referenzdaten");
			this.chAuftragLiefertermin.Text = Sprachtools.Translate("Liefertermin");

			this.cbBDE.Text = Sprachtools.Translate("Gemeldete Betriebsdaten berücksichtigen");
			this.cbBereitsEntnommene.Text = Sprachtools.Translate("Bereits entnommene Mengen berücksichtigen");
			this.cbIstSoll.Text = Sprachtools.Translate("Bedarf nach Soll-Ist-Vergleich berechnen");
			this.cbAuchBaugruppen.Text = Sprachtools.Translate("Baugruppenbedarf anzeigen");
			this.cbKeinBedarfAusblenden.Text = Sprachtools.Translate("Positionen ohne Bedarf ausblenden");
		}

		private void SetzeSpaltenTypen()
		{
			//Materialien
			ZephirColumnTypes[] matTypes = new ZephirColumnTypes[this.lvMaterialien.Columns.Count];
			matTypes[this.chArtikelnummer.Index] = ZephirColumnTypes.Text;
			matTypes[this.chArtikelnummer2.Index] = ZephirColumnTypes.Text;
			matTypes[this.chArtikelbezeichnung.Index] = ZephirColumnTypes.Description;
			matTypes[this.chArtikelbezeichnung2.Index] = ZephirColumnTypes.Description;
			// Quantities use the Money type, presumably for numeric alignment and sorting, even
			// though they are amounts of material.
			matTypes[this.chLagerbestand.Index] = ZephirColumnTypes.Money;
			matTypes[this.chGesamtbedarf.Index] = ZephirColumnTypes.Money;
			this.lvMaterialien.SetColumnTypes(matTypes);

			//Fertigungsaufträge
			ZephirColumnTypes[] fertTypes = new ZephirColumnTypes[this.lvAufträge.Columns.Count];
			fertTypes[this.chAuftragsnummer.Index] = ZephirColumnTypes.Text;
			fertTypes[this.chAuftragsbezeichnung.Index] = ZephirColumnTypes.Description;
			fertTypes[this.chAuftragArtikelNummer.Index] = ZephirColumnTypes.Text;
			fertTypes[this.chAuftragArtikelBezeichnung.Index] = ZephirColumnTypes.Description;
			fertTypes[this.chAuftragMaterialbedarf.Index] = ZephirColumnTypes.Money;
			fertTypes[this.chPositionsnummer.Index] = ZephirColumnTypes.Text;
			fertTypes[this.chPositionsbezeichnung.Index] = ZephirColumnTypes.Description;
			fertTypes[this.chReferenzdaten.Index] = ZephirColumnTypes.Description;
			fertTypes[this.chAuftragLiefertermin.Index] = ZephirColumnTypes.Date;
			this.lvAufträge.SetColumnTypes(fertTypes);
		}
		#endregion

		private void ArtikelpositionsListviewFüllen()
		{
            if (aktBericht == null) return;
			//Zeilen löschen
			this.lvMaterialien.Items.Clear();
			this.lvAufträge.Items.Clear();

			//Fortschrittsdialog anzeigen
			using (TimeProgress progress = new TimeProgress(true, true, false))
			{
				progress.SetDescription("Bericht wird erstellt");
				progress.SetDetailDescription("Einträge werden eingefügt");
				// The range counts every position, including ones later skipped by the no-demand
				// filter, which do not advance the bar.
				progress.SetRange(0, aktBericht.Artikelpositionen.Values.Count);
				progress.Show();

				foreach (ArtikelpositionBerichtMaterialBedarf artpos in aktBericht.Artikelpositionen.Values)
				{
					// With the filter on, a position whose total demand is 0 or negative is left
					// out, for example 0 is hidden while 2.5 is shown.
					if (cbKeinBedarfAusblenden.Checked && artpos.Gesamtbedarf.Wert <= 0)
						continue;
					// Pre-sizing the row with one empty string per column creates every subitem,
					// so the header-indexed assignments below cannot run out of range.
					System.Windows.Forms.ListViewItem addItem = new System.Windows.Forms.ListViewItem(new string[this.lvMaterialien.Columns.Count]);
					addItem.SubItems[this.chArtikelnummer.Index].Text = artpos.Artikelnummer;
					addItem.SubItems[this.chArtikelnummer2.Index].Text = artpos.Artikelnummer2;
					addItem.SubItems[this.chArtikelbezeichnung.Index].Text = artpos.Bezeichnung;
					addItem.SubItems[this.chArtikelbezeichnung2.Index].Text = artpos.Bezeichnung2;
					addItem.SubItems[this.chLagerbestand.Index].Text = Format.NKSMinAnzeigeWE(artpos.Lagerbestand);
					addItem.SubItems[this.chGesamtbedarf.Index].Text = Format.NKSMinAnzeigeWE(artpos.Gesamtbedarf);
					// The position object is kept in Tag so that a later selection can fetch its
					// production orders without another lookup.
					addItem.Tag = artpos;
					this.lvMaterialien.Items.AddOptimiert(addItem);
					//Fortschrittsdialog aktualisieren
					try
					{
						// Any exception from Increment is discarded so that a progress display
						// problem does not stop the list from being filled.
						progress.Increment(1);
					}
					catch
					{ }
					// On abort, the rows added so far are still shown and sorted, leaving a
					// partial list rather than an empty one.
					if (progress.IsAborting)
					{
						progress.Close();
						this.lvMaterialien.Items.ShowAddedListViewItems();
						this.lvMaterialien.SortBy();
						return;
					}
				}

				//Listview mit allen Objekten anzeigen
				this.lvMaterialien.Items.ShowAddedListViewItems();
				this.lvMaterialien.SortBy();
				//Fortschrittsdialog schließen
				progress.Close();
			}
		}

		#region AufträgeListviewFüllen
		/// <summary>
		/// Produces one row per order position, so an order with three positions yields up to three
		/// rows repeating the order number, and the order's Materialbedarf is repeated on each of
		/// them.
		/// </summary>
		private void AuftragsListviewFüllen(ArtikelpositionBerichtMaterialBedarf artikelposition)
		{
			//Zeilen löschen
			this.lvAufträge.Items.Clear();
			// A null position leaves the list cleared, which matches the handler's behaviour when
			// nothing is selected.
			if (artikelposition == null)
				return;
			foreach (FertigungsauftragBerichtMaterialbedarf faufBericht in artikelposition.Fertigungsaufträge.Values)
			{
				foreach (FertigungsauftragPosition fauftragPos in faufBericht.Auftragspositionen.Values)
				{
					// Positions without a technical position or work step are skipped, because the
					// row reads the work step's description and reference data; an order with
					// three positions, one lacking an Arbeitsgang, gives two rows.
					if (fauftragPos.TechPosition == null || fauftragPos.TechPosition.Arbeitsgang == null)
						continue;
					System.Windows.Forms.ListViewItem addItem = new System.Windows.Forms.ListViewItem(new string[this.lvAufträge.Columns.Count]);
					addItem.SubItems[this.chAuftragsnummer.Index].Text = faufBericht.VolleNummer;
					addItem.SubItems[this.chAuftragsbezeichnung.Index].Text = faufBericht.Bezeichnung;
					addItem.SubItems[this.chAuftragArtikelNummer.Index].Text = artikelposition.Artikelnummer;
					addItem.SubItems[this.chAuftragArtikelBezeichnung.Index].Text = artikelposition.Bezeichnung;
					addItem.SubItems[this.chPositionsnummer.Index].Text = fauftragPos.TechPosNummer;
					addItem.SubItems[this.chPositionsbezeichnung.Index].Text = fauftragPos.TechPosition.Arbeitsgang.Bezeichnung;
					addItem.SubItems[this.chAuftragMaterialbedarf.Index].Text = Format.NKSMinAnzeigeWE(faufBericht.Materialbedarf);
					addItem.SubItems[this.chReferenzdaten.Index].Text = fauftragPos.TechPosition.Arbeitsgang.Referenzdaten;
					addItem.SubItems[this.chAuftragLiefertermin.Index].Text = faufBericht.Liefertermin == null ? "" : faufBericht.Liefertermin.Date.ToShortDateString();
					// Tag holds the order report object, not the position, so
					// lvAufträge_ItemActivate can read its ID.
					addItem.Tag = faufBericht;
					this.lvAufträge.Items.AddOptimiert(addItem);
				}
			}
			//Listview mit allen Objekten anzeigen
			this.lvAufträge.Items.ShowAddedListViewItems();
			this.lvAufträge.SortBy();
		}
		#endregion

		#region GetArtikelPositionMaterialbedarf
		private ArtikelpositionBerichtMaterialBedarf GetArtikelPositionMaterialbedarf()
		{
			ArtikelpositionBerichtMaterialBedarf artikelposition = null;
			// Only the first selected row counts; with no selection, or with a row whose Tag is
			// not set, the result is null.
			if (this.lvMaterialien.SelectedItems.Count > 0)
				artikelposition = (ArtikelpositionBerichtMaterialBedarf)this.lvMaterialien.SelectedItems[0].Tag;
			return artikelposition;
		}
		#endregion

		#region EventHandler
		/// <summary>
		/// SelectedIndexChanged also fires when the selection is removed, which is why the empty
		/// case clears the order list instead of keeping stale rows.
		/// </summary>
		private void lvMaterialien_SelectedIndexChanged(object sender, EventArgs args)
		{
			ArtikelpositionBerichtMaterialBedarf artikelposition = this.GetArtikelPositionMaterialbedarf();
			if (artikelposition == null)
			{
				this.lvAufträge.Items.Clear();
				return;
			}
			this.AuftragsListviewFüllen(artikelposition);
		}

		private void lvAufträge_ItemActivate(object sender, EventArgs e)
		{
			// Nothing happens without a selection or without edit permission for this record type.
			if (this.lvAufträge.SelectedItems.Count == 0 || !new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("50", CallaTia.LizenzTyp.PPS, false).Edit)
				return;
			try
			{
				FertigungsauftragBerichtMaterialbedarf fauftBericht = (FertigungsauftragBerichtMaterialbedarf)this.lvAufträge.SelectedItems[0].Tag;
				// The order is reloaded by ID from its report entry and switched to edit mode
				// before the edit form is opened as an MDI child.
				Fertigungsauftrag fauft = new Fertigungsauftrag(fauftBericht.ID);
				fauft.QueryEditmode();
				MdiHelper.AddChild(new FertigungsauftragEditForm(fauft), form);
			}
			catch (Exception ex)
			{
				// Any failure while loading or opening the order is reported to the user as a
				// translated notification that includes the exception text, and the panel stays as
				// it was.
				ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Laden des Fertigungsauftrags:\r\n{0}", ex));
			}
		}
		#endregion
		#region InitializeComponent
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				
				// Disposes the designer component container only when it exists; the controls
				// themselves are released through the base Dispose.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbKriterien = new WindowsControlLibrary.FocusableGroupBox();
            this.cbKeinBedarfAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAuchBaugruppen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBereitsEntnommene = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbIstSoll = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBDE = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbMaterialien = new WindowsControlLibrary.FocusableGroupBox();
            this.lvMaterialien = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnummer2 = new System.Windows.Forms.ColumnHeader();
            this.chArtikelbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chArtikelbezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.chLagerbestand = new System.Windows.Forms.ColumnHeader();
            this.chGesamtbedarf = new System.Windows.Forms.ColumnHeader();
            this.gbFertigungsaufträge = new WindowsControlLibrary.FocusableGroupBox();
            this.lvAufträge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAuftragsnummer = new System.Windows.Forms.ColumnHeader();
            this.chAuftragsbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chAuftragArtikelNummer = new System.Windows.Forms.ColumnHeader();
            this.chAuftragArtikelBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chPositionsnummer = new System.Windows.Forms.ColumnHeader();
            this.chPositionsbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chAuftragMaterialbedarf = new System.Windows.Forms.ColumnHeader();
            this.chReferenzdaten = new System.Windows.Forms.ColumnHeader();
            this.chAuftragLiefertermin = new System.Windows.Forms.ColumnHeader();
            this.panelListViews = new System.Windows.Forms.Panel();
            this.panelAuftragsListview = new System.Windows.Forms.Panel();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbKriterien.SuspendLayout();
            this.gbMaterialien.SuspendLayout();
            this.gbFertigungsaufträge.SuspendLayout();
            this.panelListViews.SuspendLayout();
            this.panelAuftragsListview.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbKriterien
            // 
            this.gbKriterien.Controls.Add(this.cbKeinBedarfAusblenden);
            this.gbKriterien.Controls.Add(this.cbAuchBaugruppen);
            this.gbKriterien.Controls.Add(this.cbBereitsEntnommene);
            this.gbKriterien.Controls.Add(this.cbIstSoll);
            this.gbKriterien.Controls.Add(this.cbBDE);
            this.gbKriterien.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbKriterien.Location = new System.Drawing.Point(0, 0);
            this.gbKriterien.Name = "gbKriterien";
            this.gbKriterien.Size = new System.Drawing.Size(561, 100);
            this.gbKriterien.TabIndex = 0;
            this.gbKriterien.TabStop = false;
            this.gbKriterien.Text = "Kriterien";
            // 
            // cbKeinBedarfAusblenden
            // 
            this.cbKeinBedarfAusblenden.AutoSize = true;
            this.cbKeinBedarfAusblenden.Checked = true;
            this.cbKeinBedarfAusblenden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKeinBedarfAusblenden.Location = new System.Drawing.Point(6, 45);
            this.cbKeinBedarfAusblenden.Name = "cbKeinBedarfAusblenden";
            this.cbKeinBedarfAusblenden.Size = new System.Drawing.Size(224, 19);
            this.cbKeinBedarfAusblenden.TabIndex = 33;
            this.cbKeinBedarfAusblenden.Text = "Positionen ohne Bedarf ausblenden";
            this.cbKeinBedarfAusblenden.UseVisualStyleBackColor = true;
            // 
            // cbAuchBaugruppen
            // 
            this.cbAuchBaugruppen.AutoSize = true;
            this.cbAuchBaugruppen.Checked = true;
            this.cbAuchBaugruppen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAuchBaugruppen.Location = new System.Drawing.Point(6, 20);
            this.cbAuchBaugruppen.Name = "cbAuchBaugruppen";
            this.cbAuchBaugruppen.Size = new System.Drawing.Size(182, 19);
            this.cbAuchBaugruppen.TabIndex = 32;
            this.cbAuchBaugruppen.Text = "Baugruppenbedarf anzeigen";
            this.cbAuchBaugruppen.UseVisualStyleBackColor = true;
            // 
            // cbBereitsEntnommene
            // 
            this.cbBereitsEntnommene.AutoSize = true;
            this.cbBereitsEntnommene.Checked = true;
            this.cbBereitsEntnommene.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBereitsEntnommene.Location = new System.Drawing.Point(276, 70);
            this.cbBereitsEntnommene.Name = "cbBereitsEntnommene";
            this.cbBereitsEntnommene.Size = new System.Drawing.Size(279, 19);
            this.cbBereitsEntnommene.TabIndex = 31;
            this.cbBereitsEntnommene.Text = "Bereits entnommene Mengen berücksichtigen";
            this.cbBereitsEntnommene.UseVisualStyleBackColor = true;
            // 
            // cbIstSoll
            // 
            this.cbIstSoll.AutoSize = true;
            this.cbIstSoll.Checked = true;
            this.cbIstSoll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIstSoll.Location = new System.Drawing.Point(276, 20);
            this.cbIstSoll.Name = "cbIstSoll";
            this.cbIstSoll.Size = new System.Drawing.Size(249, 19);
            this.cbIstSoll.TabIndex = 29;
            this.cbIstSoll.Text = "Bedarf nach Soll-Ist-Vergleich berechnen";
            this.cbIstSoll.UseVisualStyleBackColor = true;
            // 
            // cbBDE
            // 
            this.cbBDE.AutoSize = true;
            this.cbBDE.Checked = true;
            this.cbBDE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBDE.Location = new System.Drawing.Point(276, 45);
            this.cbBDE.Name = "cbBDE";
            this.cbBDE.Size = new System.Drawing.Size(257, 19);
            this.cbBDE.TabIndex = 30;
            this.cbBDE.Text = "Gemeldete Betriebsdaten berücksichtigen";
            this.cbBDE.UseVisualStyleBackColor = true;
            // 
            // gbMaterialien
            // 
            this.gbMaterialien.Controls.Add(this.lvMaterialien);
            this.gbMaterialien.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbMaterialien.Location = new System.Drawing.Point(0, 0);
            this.gbMaterialien.Name = "gbMaterialien";
            this.gbMaterialien.Size = new System.Drawing.Size(561, 153);
            this.gbMaterialien.TabIndex = 1;
            this.gbMaterialien.TabStop = false;
            this.gbMaterialien.Text = "Materialien";
            // 
            // lvMaterialien
            // 
            this.lvMaterialien.AllowColumnReorder = true;
            this.lvMaterialien.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterialien.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelnummer,
            this.chArtikelnummer2,
            this.chArtikelbezeichnung,
            this.chArtikelbezeichnung2,
            this.chLagerbestand,
            this.chGesamtbedarf});
            this.lvMaterialien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMaterialien.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterialien.FullRowSelect = true;
            this.lvMaterialien.GridLines = true;
            this.lvMaterialien.HideSelection = false;
            this.lvMaterialien.Location = new System.Drawing.Point(3, 17);
            this.lvMaterialien.Name = "lvMaterialien";
            this.lvMaterialien.Protected = false;
            this.lvMaterialien.Size = new System.Drawing.Size(555, 133);
            this.lvMaterialien.TabIndex = 0;
            this.lvMaterialien.UseCompatibleStateImageBehavior = false;
            this.lvMaterialien.View = System.Windows.Forms.View.Details;
            this.chArtikelnummer.Text = "Artikelnummer";
            this.chArtikelnummer.Width = 100;
            this.chArtikelnummer2.Text = "Artikelnummer 2";
            this.chArtikelnummer2.Width = 110;
            this.chArtikelbezeichnung.Text = "Artikelbezeichnung";
            this.chArtikelbezeichnung.Width = 120;
            this.chArtikelbezeichnung2.Text = "Artikelbezeichnung 2";
            this.chArtikelbezeichnung2.Width = 130;
            this.chLagerbestand.Text = "Bestand";
            this.chLagerbestand.Width = 80;
            this.chGesamtbedarf.Text = "Gesamtbedarf";
            this.chGesamtbedarf.Width = 80;
            // 
            // gbFertigungsaufträge
            // 
            this.gbFertigungsaufträge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFertigungsaufträge.Controls.Add(this.lvAufträge);
            this.gbFertigungsaufträge.Location = new System.Drawing.Point(0, 6);
            this.gbFertigungsaufträge.Name = "gbFertigungsaufträge";
            this.gbFertigungsaufträge.Size = new System.Drawing.Size(561, 116);
            this.gbFertigungsaufträge.TabIndex = 2;
            this.gbFertigungsaufträge.TabStop = false;
            this.gbFertigungsaufträge.Text = "Fertigungsaufträge";
            // 
            // lvAufträge
            // 
            this.lvAufträge.AllowColumnReorder = true;
            this.lvAufträge.BackColor = System.Drawing.SystemColors.Window;
            this.lvAufträge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAuftragsnummer,
            this.chAuftragsbezeichnung,
            this.chAuftragArtikelNummer,
            this.chAuftragArtikelBezeichnung,
            this.chPositionsnummer,
            this.chPositionsbezeichnung,
            this.chAuftragMaterialbedarf,
            this.chReferenzdaten,
            this.chAuftragLiefertermin});
            this.lvAufträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAufträge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAufträge.FullRowSelect = true;
            this.lvAufträge.GridLines = true;
            this.lvAufträge.HideSelection = false;
            this.lvAufträge.Location = new System.Drawing.Point(3, 17);
            this.lvAufträge.Name = "lvAufträge";
            this.lvAufträge.Protected = false;
            this.lvAufträge.Size = new System.Drawing.Size(555, 96);
            this.lvAufträge.TabIndex = 0;
            this.lvAufträge.UseCompatibleStateImageBehavior = false;
            this.lvAufträge.View = System.Windows.Forms.View.Details;
            this.lvAufträge.ItemActivate += new System.EventHandler(this.lvAufträge_ItemActivate);
            // 
            // chAuftragsnummer
            // 
            this.chAuftragsnummer.Text = "Auftragsnummer";
            this.chAuftragsnummer.Width = 120;
            // 
            // chAuftragsbezeichnung
            // 
            this.chAuftragsbezeichnung.Text = "Auftragsbezeichnung";
            this.chAuftragsbezeichnung.Width = 250;
            // 
            // chAuftragArtikelNummer
            // 
            this.chAuftragArtikelNummer.Text = "Materialnummer";
            this.chAuftragArtikelNummer.Width = 120;
            // 
            // chAuftragArtikelBezeichnung
            // 
            this.chAuftragArtikelBezeichnung.Text = "Materialbezeichnung";
            this.chAuftragArtikelBezeichnung.Width = 250;
            // 
            // chPositionsnummer
            // 
            this.chPositionsnummer.Text = "Positionsnummer";
            this.chPositionsnummer.Width = 120;
            // 
            // chPositionsbezeichnung
            // 
            this.chPositionsbezeichnung.Text = "Arbeitsgang";
            this.chPositionsbezeichnung.Width = 250;
            // 
            // chAuftragMaterialbedarf
            // 
            this.chAuftragMaterialbedarf.Text = "Materialbedarf";
            this.chAuftragMaterialbedarf.Width = 180;
            // 
            // chReferenzdaten
            // 
            this.chReferenzdaten.Text = "Referenzdaten";
            this.chReferenzdaten.Width = 120;
            // 
            // chAuftragLiefertermin
            // 
            this.chAuftragLiefertermin.Text = "Liefertermin";
            this.chAuftragLiefertermin.Width = 100;
            // 
            // panelListViews
            // 
            this.panelListViews.Controls.Add(this.panelAuftragsListview);
            this.panelListViews.Controls.Add(this.zephirSplitter1);
            this.panelListViews.Controls.Add(this.gbMaterialien);
            this.panelListViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelListViews.Location = new System.Drawing.Point(0, 100);
            this.panelListViews.Name = "panelListViews";
            this.panelListViews.Size = new System.Drawing.Size(561, 285);
            this.panelListViews.TabIndex = 3;
            // 
            // panelAuftragsListview
            // 
            this.panelAuftragsListview.Controls.Add(this.gbFertigungsaufträge);
            this.panelAuftragsListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAuftragsListview.Location = new System.Drawing.Point(0, 163);
            this.panelAuftragsListview.Name = "panelAuftragsListview";
            this.panelAuftragsListview.Size = new System.Drawing.Size(561, 122);
            this.panelAuftragsListview.TabIndex = 3;
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 153);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(561, 10);
            this.zephirSplitter1.TabIndex = 2;
            this.zephirSplitter1.TabStop = false;
            // 
            // BerichtMaterialBedarfPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelListViews);
            this.Controls.Add(this.gbKriterien);
            this.Name = "BerichtMaterialBedarfPanel";
            this.Size = new System.Drawing.Size(561, 385);
            this.gbKriterien.ResumeLayout(false);
            this.gbKriterien.PerformLayout();
            this.gbMaterialien.ResumeLayout(false);
            this.gbFertigungsaufträge.ResumeLayout(false);
            this.panelListViews.ResumeLayout(false);
            this.panelAuftragsListview.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
		#region Designer Controls
		/// <summary>
		/// Designer-held container released in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FocusableGroupBox gbKriterien;
		private WindowsControlLibrary.FocusableGroupBox gbMaterialien;
		private WindowsControlLibrary.FocusableGroupBox gbFertigungsaufträge;
		private System.Windows.Forms.Panel panelListViews;
		private ZephirSplitter zephirSplitter1;
		private System.Windows.Forms.Panel panelAuftragsListview;
		private ZephirListView lvMaterialien;
        private ZephirListView lvAufträge;
		private System.Windows.Forms.ColumnHeader chArtikelnummer;
		private System.Windows.Forms.ColumnHeader chArtikelnummer2;
		private System.Windows.Forms.ColumnHeader chArtikelbezeichnung;
		private System.Windows.Forms.ColumnHeader chArtikelbezeichnung2;
		private System.Windows.Forms.ColumnHeader chLagerbestand;
		private System.Windows.Forms.ColumnHeader chGesamtbedarf;
		private System.Windows.Forms.ColumnHeader chAuftragsnummer;
		private System.Windows.Forms.ColumnHeader chAuftragsbezeichnung;
		private System.Windows.Forms.ColumnHeader chAuftragArtikelNummer;
		private System.Windows.Forms.ColumnHeader chAuftragArtikelBezeichnung;
		private System.Windows.Forms.ColumnHeader chAuftragMaterialbedarf;
        /// <summary>
        /// All five option checkboxes start checked in the designer, so a first report uses every
        /// option and hides positions without demand.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBereitsEntnommene;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbIstSoll;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBDE;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAuchBaugruppen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKeinBedarfAusblenden;
		private System.Windows.Forms.ColumnHeader chPositionsnummer;
		private System.Windows.Forms.ColumnHeader chPositionsbezeichnung;
		private System.Windows.Forms.ColumnHeader chReferenzdaten;
		private System.Windows.Forms.ColumnHeader chAuftragLiefertermin;
		#endregion
	}
}
