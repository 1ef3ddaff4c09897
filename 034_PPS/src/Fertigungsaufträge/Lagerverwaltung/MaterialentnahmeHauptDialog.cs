/*
 * Shows one material assignment of a production order position: the required quantity, the
 * quantity already withdrawn, the open quantity and a list of withdrawals, and lets the user
 * execute or discard the planned ones. Both data constructors run KonstruktorInit, which validates
 * and stores the order, position, assignment, withdrawal slip and article, then calls Init. Init
 * fills the read-only header fields, loads the withdrawn material into the list and runs the
 * checkbox handler once. That handler, and every list state change, recalculate the quantity
 * fields in MaskenLaden from the three option fields. When the form closes, OnClosing either books
 * the planned withdrawals on the slip or deletes them, depending on DialogResult.
 */
namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
using WindowsControlLibrary;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
    using WaWi.Artikel.Artikelstamm;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.Globalization;

    /// <summary>
    /// Zeigt die Menge, die an Entnahme geplant werden soll, die bereits entnommene Menge und bereits geplante, aber noch nicht ausgeführte Entnahmen
    /// Außerdem besteht die Möglichkeit, eine neue Materialentnahme einzugeben oder bereits geplante Entnahmen zu stornieren oder als "endgültig" zu behalten.
    /// </summary>
    public class MaterialentnahmeHauptDialog : ZephirBaseDialog
    {
        /// <summary>
        /// Container that Dispose releases; it is disposed only when it is not null.
        /// </summary>
        private IContainer components;
        private FocusableGroupBox gbMaterialposition;
        private ZephirLabel laPositionsbezeichnung;
        private ZephirLabel laPositionsNr;
        private ZephirTextBox tbArtikelbezeichnung;
        private ZephirTextBox tbArtikelnummer;
        private ZephirLabel laArtikelbezeichnung;
        private ZephirLabel laArtikelNr;
        private ZephirTextBox tbPositionsbezeichnung;
        private ZephirTextBox tbPositionsnummer;
        private FocusableGroupBox gbEntnahmewerte;
        /// <summary>
        /// The four unit controls are read-only, and the program only writes to them. Init sets
        /// each to zero in the position's unit, and MaskenLaden fills them with calculated values.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ecBenötigteMenge;
        private ZephirLabel laBenötigteMenge;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ecBereitsEntnommen;
        private ZephirLabel laBereitsEntnommen;
        private ZephirCheckBox cbBereitsEntnommene;
        private ZephirCheckBox cbBDE;
        private ZephirCheckBox cbIstSoll;
        private ZephirLabel laNochOffeneMenge;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ecNochOffeneMenge;
        private FocusableGroupBox gbDurchzuführendeMaterialbewegungen;
        private ZephirButton buOK;
        private ZephirButton buAbbrechen;
        private FocusableGroupBox gbAuftragsdaten;
        private ZephirTextBox tbArbeitsgangNr;
        private ZephirLabel laArbeitsgangNr;
        private ZephirTextBox tbArbeitsgangbezeichnung;
        private ZephirLabel laArbeitsgangbezeichnung;
        private ZephirTextBox tbAuftragsbezeichnung;
        private ZephirTextBox tbAuftragsNr;
        private ZephirLabel Auftragsbezeichnung;
        private ZephirLabel laAuftragsNr;
        /// <summary>
        /// Holds existing and planned withdrawals. It supplies GeplanteEntnahmen and
        /// GesamtEntnahmeMenge to this dialog, and it raises StateChanged, which triggers a
        /// recalculation.
        /// </summary>
        private MaterialEntnahmenListView lvMaterialbewegungen;
        private ZephirLabel laGeplanteEntnahmemenge;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ecGeplanteEntnahmemenge;

        /// <summary>
        /// The context fields are set once in KonstruktorInit, and Init, MaskenLaden and the
        /// closing logic read them afterwards.
        /// </summary>
        private Fertigungsauftrag aktFertigungsAuftrag;
        private FertigungsauftragPosition aktFertigungsauftragPosition;
        /// <summary>
        /// Withdrawal slip of the order, taken from the order or newly created by
        /// CheckMaterialschein. EntnahmenDurchführen adds the planned withdrawals to it.
        /// </summary>
        private Materialentnahmeschein aktMaterialschein;
        private MatZuordnungBase aktMaterialpositionZuordnung;
        /// <summary>
        /// Article derived from the assignment, either directly from a material position or as the
        /// default variant of an assembly's base article. It is only used to fill the material
        /// number and description.
        /// </summary>
        private Artikel artikel;

        /// <summary>
        /// Material already withdrawn for this order and assignment, loaded in Init and handed to
        /// the list.
        /// </summary>
        private List<EntnahmeEinlagerungZuo> entnommenesMaterial;

        /// <summary>
        /// The three option flags mirror the checkboxes and are written only in
        /// cbAbgleich_CheckedChanged. MaskenLaden reads them, and they are also passed to the list.
        /// </summary>
        private bool sollist;
        private bool bde;
        private bool entnommene;

        /// <summary>
        /// Planned target quantity from the caller. It may be null, and MaskenLaden then ignores
        /// it.
        /// </summary>
        private WertEinheit bereitsGeplanteSollmenge;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbMaterialposition = new WindowsControlLibrary.FocusableGroupBox();
            this.tbArtikelnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laArtikelNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbArtikelbezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laArtikelbezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPositionsbezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbPositionsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laPositionsbezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laPositionsNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbEntnahmewerte = new WindowsControlLibrary.FocusableGroupBox();
            this.laNochOffeneMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ecNochOffeneMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.cbBereitsEntnommene = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBDE = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbIstSoll = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ecBereitsEntnommen = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laBereitsEntnommen = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ecBenötigteMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laBenötigteMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbDurchzuführendeMaterialbewegungen = new WindowsControlLibrary.FocusableGroupBox();
            this.laGeplanteEntnahmemenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ecGeplanteEntnahmemenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.lvMaterialbewegungen = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmenListView();
            this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.gbAuftragsdaten = new WindowsControlLibrary.FocusableGroupBox();
            this.tbArbeitsgangNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laArbeitsgangNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbArbeitsgangbezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laArbeitsgangbezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAuftragsbezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbAuftragsNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.Auftragsbezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAuftragsNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbMaterialposition.SuspendLayout();
            this.gbEntnahmewerte.SuspendLayout();
            this.gbDurchzuführendeMaterialbewegungen.SuspendLayout();
            this.gbAuftragsdaten.SuspendLayout();
            this.SuspendLayout();
            //
            // gbMaterialposition
            //
            this.gbMaterialposition.Controls.Add(this.tbArtikelnummer);
            this.gbMaterialposition.Controls.Add(this.laArtikelNr);
            this.gbMaterialposition.Controls.Add(this.tbArtikelbezeichnung);
            this.gbMaterialposition.Controls.Add(this.laArtikelbezeichnung);
            this.gbMaterialposition.Controls.Add(this.tbPositionsbezeichnung);
            this.gbMaterialposition.Controls.Add(this.tbPositionsnummer);
            this.gbMaterialposition.Controls.Add(this.laPositionsbezeichnung);
            this.gbMaterialposition.Controls.Add(this.laPositionsNr);
            this.gbMaterialposition.Location = new System.Drawing.Point(13, 104);
            this.gbMaterialposition.Name = "gbMaterialposition";
            this.gbMaterialposition.Size = new System.Drawing.Size(769, 83);
            this.gbMaterialposition.TabIndex = 0;
            this.gbMaterialposition.TabStop = false;
            this.gbMaterialposition.Text = "Materialposition";
            //
            // tbArtikelnummer
            //
            this.tbArtikelnummer.BackColor = System.Drawing.Color.Beige;
            this.tbArtikelnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelnummer.Location = new System.Drawing.Point(141, 51);
            this.tbArtikelnummer.Name = "tbArtikelnummer";
            this.tbArtikelnummer.Protected = true;
            this.tbArtikelnummer.ReadOnly = true;
            this.tbArtikelnummer.Size = new System.Drawing.Size(150, 21);
            this.tbArtikelnummer.TabIndex = 6;
            this.tbArtikelnummer.TabStop = false;
            //
            // laArtikelNr
            //
            this.laArtikelNr.AutoSize = true;
            this.laArtikelNr.Location = new System.Drawing.Point(6, 54);
            this.laArtikelNr.Name = "laArtikelNr";
            this.laArtikelNr.Size = new System.Drawing.Size(97, 15);
            this.laArtikelNr.TabIndex = 4;
            this.laArtikelNr.Text = "Materialnummer";
            this.laArtikelNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbArtikelbezeichnung
            //
            this.tbArtikelbezeichnung.BackColor = System.Drawing.Color.Beige;
            this.tbArtikelbezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelbezeichnung.Location = new System.Drawing.Point(477, 51);
            this.tbArtikelbezeichnung.Name = "tbArtikelbezeichnung";
            this.tbArtikelbezeichnung.Protected = true;
            this.tbArtikelbezeichnung.ReadOnly = true;
            this.tbArtikelbezeichnung.Size = new System.Drawing.Size(286, 21);
            this.tbArtikelbezeichnung.TabIndex = 7;
            this.tbArtikelbezeichnung.TabStop = false;
            //
            // laArtikelbezeichnung
            //
            this.laArtikelbezeichnung.AutoSize = true;
            this.laArtikelbezeichnung.Location = new System.Drawing.Point(328, 54);
            this.laArtikelbezeichnung.Name = "laArtikelbezeichnung";
            this.laArtikelbezeichnung.Size = new System.Drawing.Size(120, 15);
            this.laArtikelbezeichnung.TabIndex = 5;
            this.laArtikelbezeichnung.Text = "Materialbezeichnung";
            this.laArtikelbezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbPositionsbezeichnung
            //
            this.tbPositionsbezeichnung.BackColor = System.Drawing.Color.Beige;
            this.tbPositionsbezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPositionsbezeichnung.Location = new System.Drawing.Point(477, 24);
            this.tbPositionsbezeichnung.Name = "tbPositionsbezeichnung";
            this.tbPositionsbezeichnung.Protected = true;
            this.tbPositionsbezeichnung.ReadOnly = true;
            this.tbPositionsbezeichnung.Size = new System.Drawing.Size(286, 21);
            this.tbPositionsbezeichnung.TabIndex = 3;
            this.tbPositionsbezeichnung.TabStop = false;
            //
            // tbPositionsnummer
            //
            this.tbPositionsnummer.BackColor = System.Drawing.Color.Beige;
            this.tbPositionsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPositionsnummer.Location = new System.Drawing.Point(141, 24);
            this.tbPositionsnummer.Name = "tbPositionsnummer";
            this.tbPositionsnummer.Protected = true;
            this.tbPositionsnummer.ReadOnly = true;
            this.tbPositionsnummer.Size = new System.Drawing.Size(150, 21);
            this.tbPositionsnummer.TabIndex = 2;
            this.tbPositionsnummer.TabStop = false;
            //
            // laPositionsbezeichnung
            //
            this.laPositionsbezeichnung.AutoSize = true;
            this.laPositionsbezeichnung.Location = new System.Drawing.Point(328, 27);
            this.laPositionsbezeichnung.Name = "laPositionsbezeichnung";
            this.laPositionsbezeichnung.Size = new System.Drawing.Size(129, 15);
            this.laPositionsbezeichnung.TabIndex = 1;
            this.laPositionsbezeichnung.Text = "Positionsbezeichnung";
            this.laPositionsbezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laPositionsNr
            //
            this.laPositionsNr.AutoSize = true;
            this.laPositionsNr.Location = new System.Drawing.Point(6, 27);
            this.laPositionsNr.Name = "laPositionsNr";
            this.laPositionsNr.Size = new System.Drawing.Size(106, 15);
            this.laPositionsNr.TabIndex = 0;
            this.laPositionsNr.Text = "Positionsnummer";
            this.laPositionsNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // gbEntnahmewerte
            //
            this.gbEntnahmewerte.Controls.Add(this.laNochOffeneMenge);
            this.gbEntnahmewerte.Controls.Add(this.ecNochOffeneMenge);
            this.gbEntnahmewerte.Controls.Add(this.cbBereitsEntnommene);
            this.gbEntnahmewerte.Controls.Add(this.cbBDE);
            this.gbEntnahmewerte.Controls.Add(this.cbIstSoll);
            this.gbEntnahmewerte.Controls.Add(this.ecBereitsEntnommen);
            this.gbEntnahmewerte.Controls.Add(this.laBereitsEntnommen);
            this.gbEntnahmewerte.Controls.Add(this.ecBenötigteMenge);
            this.gbEntnahmewerte.Controls.Add(this.laBenötigteMenge);
            this.gbEntnahmewerte.Location = new System.Drawing.Point(13, 193);
            this.gbEntnahmewerte.Name = "gbEntnahmewerte";
            this.gbEntnahmewerte.Size = new System.Drawing.Size(769, 111);
            this.gbEntnahmewerte.TabIndex = 1;
            this.gbEntnahmewerte.TabStop = false;
            this.gbEntnahmewerte.Text = "Materialmengen";
            //
            // laNochOffeneMenge
            //
            this.laNochOffeneMenge.AutoSize = true;
            this.laNochOffeneMenge.Location = new System.Drawing.Point(6, 80);
            this.laNochOffeneMenge.Name = "laNochOffeneMenge";
            this.laNochOffeneMenge.Size = new System.Drawing.Size(198, 15);
            this.laNochOffeneMenge.TabIndex = 8;
            this.laNochOffeneMenge.Text = "Benötigte Restmenge laut Vorgabe";
            this.laNochOffeneMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ecNochOffeneMenge
            //
            this.ecNochOffeneMenge.ComboboxProtected = true;
            this.ecNochOffeneMenge.EinheitenListe = null;
            this.ecNochOffeneMenge.Location = new System.Drawing.Point(251, 78);
            this.ecNochOffeneMenge.Name = "ecNochOffeneMenge";
            this.ecNochOffeneMenge.Protected = true;
            this.ecNochOffeneMenge.ProtectedSperre = true;
            this.ecNochOffeneMenge.ShowBerechnenButton = false;
            this.ecNochOffeneMenge.Size = new System.Drawing.Size(200, 23);
            this.ecNochOffeneMenge.TabIndex = 7;
            this.ecNochOffeneMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecNochOffeneMenge.TextboxProtected = true;
            this.ecNochOffeneMenge.TextboxProtectedSperre = false;
            //
            // cbBereitsEntnommene
            //
            this.cbBereitsEntnommene.AutoSize = true;
            this.cbBereitsEntnommene.Checked = true;
            this.cbBereitsEntnommene.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBereitsEntnommene.Location = new System.Drawing.Point(466, 83);
            this.cbBereitsEntnommene.Name = "cbBereitsEntnommene";
            this.cbBereitsEntnommene.Size = new System.Drawing.Size(239, 17);
            this.cbBereitsEntnommene.TabIndex = 6;
            this.cbBereitsEntnommene.Text = "Bereits entnommene Mengen berücksichigen";
            this.cbBereitsEntnommene.UseVisualStyleBackColor = true;
            this.cbBereitsEntnommene.CheckedChanged += new System.EventHandler(this.cbAbgleich_CheckedChanged);
            //
            // cbBDE
            //
            this.cbBDE.AutoSize = true;
            this.cbBDE.Checked = true;
            this.cbBDE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBDE.Location = new System.Drawing.Point(466, 53);
            this.cbBDE.Name = "cbBDE";
            this.cbBDE.Size = new System.Drawing.Size(256, 17);
            this.cbBDE.TabIndex = 5;
            this.cbBDE.Text = "Bereits gemeldete Betriebsdaten berücksichtigen";
            this.cbBDE.UseVisualStyleBackColor = true;
            this.cbBDE.CheckedChanged += new System.EventHandler(this.cbAbgleich_CheckedChanged);
            //
            // cbIstSoll
            //
            this.cbIstSoll.AutoSize = true;
            this.cbIstSoll.Location = new System.Drawing.Point(466, 23);
            this.cbIstSoll.Name = "cbIstSoll";
            this.cbIstSoll.Size = new System.Drawing.Size(226, 17);
            this.cbIstSoll.TabIndex = 4;
            this.cbIstSoll.Text = "Mengenabgleich nach Soll-Ist durchführen";
            this.cbIstSoll.UseVisualStyleBackColor = true;
            this.cbIstSoll.CheckedChanged += new System.EventHandler(this.cbAbgleich_CheckedChanged);
            //
            // ecBereitsEntnommen
            //
            this.ecBereitsEntnommen.ComboboxProtected = true;
            this.ecBereitsEntnommen.EinheitenListe = null;
            this.ecBereitsEntnommen.Location = new System.Drawing.Point(251, 49);
            this.ecBereitsEntnommen.Name = "ecBereitsEntnommen";
            this.ecBereitsEntnommen.Protected = true;
            this.ecBereitsEntnommen.ProtectedSperre = true;
            this.ecBereitsEntnommen.ShowBerechnenButton = false;
            this.ecBereitsEntnommen.Size = new System.Drawing.Size(200, 23);
            this.ecBereitsEntnommen.TabIndex = 3;
            this.ecBereitsEntnommen.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecBereitsEntnommen.TextboxProtected = true;
            this.ecBereitsEntnommen.TextboxProtectedSperre = false;
            //
            // laBereitsEntnommen
            //
            this.laBereitsEntnommen.AutoSize = true;
            this.laBereitsEntnommen.Location = new System.Drawing.Point(6, 52);
            this.laBereitsEntnommen.Name = "laBereitsEntnommen";
            this.laBereitsEntnommen.Size = new System.Drawing.Size(163, 15);
            this.laBereitsEntnommen.TabIndex = 2;
            this.laBereitsEntnommen.Text = "Bereits entnommene Menge";
            this.laBereitsEntnommen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ecBenötigteMenge
            //
            this.ecBenötigteMenge.ComboboxProtected = true;
            this.ecBenötigteMenge.EinheitenListe = null;
            this.ecBenötigteMenge.Location = new System.Drawing.Point(251, 20);
            this.ecBenötigteMenge.Name = "ecBenötigteMenge";
            this.ecBenötigteMenge.Protected = true;
            this.ecBenötigteMenge.ProtectedSperre = true;
            this.ecBenötigteMenge.ShowBerechnenButton = false;
            this.ecBenötigteMenge.Size = new System.Drawing.Size(200, 23);
            this.ecBenötigteMenge.TabIndex = 1;
            this.ecBenötigteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecBenötigteMenge.TextboxProtected = true;
            this.ecBenötigteMenge.TextboxProtectedSperre = false;
            //
            // laBenötigteMenge
            //
            this.laBenötigteMenge.AutoSize = true;
            this.laBenötigteMenge.Location = new System.Drawing.Point(6, 23);
            this.laBenötigteMenge.Name = "laBenötigteMenge";
            this.laBenötigteMenge.Size = new System.Drawing.Size(216, 15);
            this.laBenötigteMenge.TabIndex = 0;
            this.laBenötigteMenge.Text = "Benötigte Gesamtmenge laut Vorgabe";
            this.laBenötigteMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // gbDurchzuführendeMaterialbewegungen
            //
            this.gbDurchzuführendeMaterialbewegungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDurchzuführendeMaterialbewegungen.Controls.Add(this.laGeplanteEntnahmemenge);
            this.gbDurchzuführendeMaterialbewegungen.Controls.Add(this.ecGeplanteEntnahmemenge);
            this.gbDurchzuführendeMaterialbewegungen.Controls.Add(this.lvMaterialbewegungen);
            this.gbDurchzuführendeMaterialbewegungen.Location = new System.Drawing.Point(13, 310);
            this.gbDurchzuführendeMaterialbewegungen.Name = "gbDurchzuführendeMaterialbewegungen";
            this.gbDurchzuführendeMaterialbewegungen.Size = new System.Drawing.Size(959, 302);
            this.gbDurchzuführendeMaterialbewegungen.TabIndex = 3;
            this.gbDurchzuführendeMaterialbewegungen.TabStop = false;
            this.gbDurchzuführendeMaterialbewegungen.Text = "Materialentnahmen";
            //
            // laGeplanteEntnahmemenge
            //
            this.laGeplanteEntnahmemenge.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.laGeplanteEntnahmemenge.AutoSize = true;
            this.laGeplanteEntnahmemenge.Location = new System.Drawing.Point(6, 276);
            this.laGeplanteEntnahmemenge.Name = "laGeplanteEntnahmemenge";
            this.laGeplanteEntnahmemenge.Size = new System.Drawing.Size(177, 15);
            this.laGeplanteEntnahmemenge.TabIndex = 10;
            this.laGeplanteEntnahmemenge.Text = "Ausgewählte Entnahmemenge";
            this.laGeplanteEntnahmemenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ecGeplanteEntnahmemenge
            //
            this.ecGeplanteEntnahmemenge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ecGeplanteEntnahmemenge.ComboboxProtected = true;
            this.ecGeplanteEntnahmemenge.EinheitenListe = null;
            this.ecGeplanteEntnahmemenge.Location = new System.Drawing.Point(251, 273);
            this.ecGeplanteEntnahmemenge.Name = "ecGeplanteEntnahmemenge";
            this.ecGeplanteEntnahmemenge.Protected = true;
            this.ecGeplanteEntnahmemenge.ProtectedSperre = true;
            this.ecGeplanteEntnahmemenge.ShowBerechnenButton = false;
            this.ecGeplanteEntnahmemenge.Size = new System.Drawing.Size(200, 23);
            this.ecGeplanteEntnahmemenge.TabIndex = 9;
            this.ecGeplanteEntnahmemenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecGeplanteEntnahmemenge.TextboxProtected = true;
            this.ecGeplanteEntnahmemenge.TextboxProtectedSperre = false;
            //
            // lvMaterialbewegungen
            //
            this.lvMaterialbewegungen.AllowColumnReorder = true;
            this.lvMaterialbewegungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMaterialbewegungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterialbewegungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterialbewegungen.FullRowSelect = true;
            this.lvMaterialbewegungen.GridLines = true;
            this.lvMaterialbewegungen.HideSelection = false;
            this.lvMaterialbewegungen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvMaterialbewegungen.Location = new System.Drawing.Point(3, 17);
            this.lvMaterialbewegungen.Name = "lvMaterialbewegungen";
            this.lvMaterialbewegungen.Protected = false;
            this.lvMaterialbewegungen.Size = new System.Drawing.Size(953, 237);
            this.lvMaterialbewegungen.TabIndex = 0;
            this.lvMaterialbewegungen.UseCompatibleStateImageBehavior = false;
            this.lvMaterialbewegungen.View = System.Windows.Forms.View.Details;
            this.lvMaterialbewegungen.StateChanged += new System.EventHandler(this.lvMaterialbewegungen_StateChanged);
            //
            // buOK
            //
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.Location = new System.Drawing.Point(669, 618);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(205, 32);
            this.buOK.TabIndex = 4;
            this.buOK.Text = "Materialentnahmen durchführen";
            this.buOK.UseVisualStyleBackColor = true;
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            //
            // buAbbrechen
            //
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.Location = new System.Drawing.Point(880, 618);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 32);
            this.buAbbrechen.TabIndex = 5;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            //
            // gbAuftragsdaten
            //
            this.gbAuftragsdaten.Controls.Add(this.tbArbeitsgangNr);
            this.gbAuftragsdaten.Controls.Add(this.laArbeitsgangNr);
            this.gbAuftragsdaten.Controls.Add(this.tbArbeitsgangbezeichnung);
            this.gbAuftragsdaten.Controls.Add(this.laArbeitsgangbezeichnung);
            this.gbAuftragsdaten.Controls.Add(this.tbAuftragsbezeichnung);
            this.gbAuftragsdaten.Controls.Add(this.tbAuftragsNr);
            this.gbAuftragsdaten.Controls.Add(this.Auftragsbezeichnung);
            this.gbAuftragsdaten.Controls.Add(this.laAuftragsNr);
            this.gbAuftragsdaten.Location = new System.Drawing.Point(13, 12);
            this.gbAuftragsdaten.Name = "gbAuftragsdaten";
            this.gbAuftragsdaten.Size = new System.Drawing.Size(769, 83);
            this.gbAuftragsdaten.TabIndex = 8;
            this.gbAuftragsdaten.TabStop = false;
            this.gbAuftragsdaten.Text = "Auftragsdaten";
            //
            // tbArbeitsgangNr
            //
            this.tbArbeitsgangNr.BackColor = System.Drawing.Color.Beige;
            this.tbArbeitsgangNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArbeitsgangNr.Location = new System.Drawing.Point(141, 51);
            this.tbArbeitsgangNr.Name = "tbArbeitsgangNr";
            this.tbArbeitsgangNr.Protected = true;
            this.tbArbeitsgangNr.ReadOnly = true;
            this.tbArbeitsgangNr.Size = new System.Drawing.Size(150, 21);
            this.tbArbeitsgangNr.TabIndex = 6;
            this.tbArbeitsgangNr.TabStop = false;
            //
            // laArbeitsgangNr
            //
            this.laArbeitsgangNr.AutoSize = true;
            this.laArbeitsgangNr.Location = new System.Drawing.Point(6, 54);
            this.laArbeitsgangNr.Name = "laArbeitsgangNr";
            this.laArbeitsgangNr.Size = new System.Drawing.Size(96, 15);
            this.laArbeitsgangNr.TabIndex = 4;
            this.laArbeitsgangNr.Text = "Auftragsposition";
            this.laArbeitsgangNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbArbeitsgangbezeichnung
            //
            this.tbArbeitsgangbezeichnung.BackColor = System.Drawing.Color.Beige;
            this.tbArbeitsgangbezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArbeitsgangbezeichnung.Location = new System.Drawing.Point(477, 51);
            this.tbArbeitsgangbezeichnung.Name = "tbArbeitsgangbezeichnung";
            this.tbArbeitsgangbezeichnung.Protected = true;
            this.tbArbeitsgangbezeichnung.ReadOnly = true;
            this.tbArbeitsgangbezeichnung.Size = new System.Drawing.Size(286, 21);
            this.tbArbeitsgangbezeichnung.TabIndex = 7;
            this.tbArbeitsgangbezeichnung.TabStop = false;
            //
            // laArbeitsgangbezeichnung
            //
            this.laArbeitsgangbezeichnung.AutoSize = true;
            this.laArbeitsgangbezeichnung.Location = new System.Drawing.Point(328, 54);
            this.laArbeitsgangbezeichnung.Name = "laArbeitsgangbezeichnung";
            this.laArbeitsgangbezeichnung.Size = new System.Drawing.Size(143, 15);
            this.laArbeitsgangbezeichnung.TabIndex = 5;
            this.laArbeitsgangbezeichnung.Text = "Arbeitsgangbezeichnung";
            this.laArbeitsgangbezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbAuftragsbezeichnung
            //
            this.tbAuftragsbezeichnung.BackColor = System.Drawing.Color.Beige;
            this.tbAuftragsbezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAuftragsbezeichnung.Location = new System.Drawing.Point(477, 24);
            this.tbAuftragsbezeichnung.Name = "tbAuftragsbezeichnung";
            this.tbAuftragsbezeichnung.Protected = true;
            this.tbAuftragsbezeichnung.ReadOnly = true;
            this.tbAuftragsbezeichnung.Size = new System.Drawing.Size(286, 21);
            this.tbAuftragsbezeichnung.TabIndex = 3;
            this.tbAuftragsbezeichnung.TabStop = false;
            //
            // tbAuftragsNr
            //
            this.tbAuftragsNr.BackColor = System.Drawing.Color.Beige;
            this.tbAuftragsNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAuftragsNr.Location = new System.Drawing.Point(141, 24);
            this.tbAuftragsNr.Name = "tbAuftragsNr";
            this.tbAuftragsNr.Protected = true;
            this.tbAuftragsNr.ReadOnly = true;
            this.tbAuftragsNr.Size = new System.Drawing.Size(150, 21);
            this.tbAuftragsNr.TabIndex = 2;
            this.tbAuftragsNr.TabStop = false;
            //
            // Auftragsbezeichnung
            //
            this.Auftragsbezeichnung.AutoSize = true;
            this.Auftragsbezeichnung.Location = new System.Drawing.Point(328, 27);
            this.Auftragsbezeichnung.Name = "Auftragsbezeichnung";
            this.Auftragsbezeichnung.Size = new System.Drawing.Size(122, 15);
            this.Auftragsbezeichnung.TabIndex = 1;
            this.Auftragsbezeichnung.Text = "Auftragsbezeichnung";
            this.Auftragsbezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laAuftragsNr
            //
            this.laAuftragsNr.AutoSize = true;
            this.laAuftragsNr.Location = new System.Drawing.Point(6, 27);
            this.laAuftragsNr.Name = "laAuftragsNr";
            this.laAuftragsNr.Size = new System.Drawing.Size(99, 15);
            this.laAuftragsNr.TabIndex = 0;
            this.laAuftragsNr.Text = "Auftragsnummer";
            this.laAuftragsNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // MaterialentnahmeHauptDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.gbAuftragsdaten);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.gbDurchzuführendeMaterialbewegungen);
            this.Controls.Add(this.gbEntnahmewerte);
            this.Controls.Add(this.gbMaterialposition);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = "MaterialentnahmeHauptDialog";
            this.Text = "Materialentnahmen - Übersicht";
            this.gbMaterialposition.ResumeLayout(false);
            this.gbMaterialposition.PerformLayout();
            this.gbEntnahmewerte.ResumeLayout(false);
            this.gbEntnahmewerte.PerformLayout();
            this.gbDurchzuführendeMaterialbewegungen.ResumeLayout(false);
            this.gbDurchzuführendeMaterialbewegungen.PerformLayout();
            this.gbAuftragsdaten.ResumeLayout(false);
            this.gbAuftragsdaten.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Init

        /// <summary>
        /// Only builds the controls. The other constructors chain to it and then set the order
        /// context.
        /// </summary>
        public MaterialentnahmeHauptDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor bei dem Materual Entnahmen für eine Fertigungsauftrags-Position ohne Ablaufstrukturen gemacht werden soll.
        /// </summary>
        public MaterialentnahmeHauptDialog(Fertigungsauftrag fa, int fapid, WertEinheit bereitsgeplantesollmenge)
            : this()
        {
            // Resolves the position by id and uses its own material assignment. This covers the
            // case without a sequence structure.
            FertigungsauftragPosition fap = fa.GetPosition(fapid);
            // The position's own material assignment is used. If it is null, KonstruktorInit
            // rejects it with ArgumentNullException.
            MatZuordnungBase mpz = fap.TechPosMatzuordnung;
            KonstruktorInit(fa, fap, mpz, bereitsgeplantesollmenge);
        }

        /// <summary>
        /// Konstruktor bei dem Materual Entnahmen für Bearbeitungsschritt mit Ablaufsstruktur gemacht werden soll.
        /// </summary>
        public MaterialentnahmeHauptDialog(Fertigungsauftrag fa, FertigungsauftragPosition fap, MatZuordnungBase matposzuo, WertEinheit bereitsgeplantesollmenge)
            : this()
        {
            // The caller's assignment is used as given, so it can belong to a processing step
            // rather than to the position itself.
            KonstruktorInit(fa, fap, matposzuo, bereitsgeplantesollmenge);
        }

        /// <summary>
        /// The order of steps matters. The inputs are validated first, then the order is stored
        /// before CheckMaterialschein reads it, and all fields are set before Init, which reads
        /// every one of them.
        /// </summary>
        private void KonstruktorInit(Fertigungsauftrag fa, FertigungsauftragPosition fap, MatZuordnungBase matposzuo, WertEinheit bereitsgeplantesollmenge)
        {
            // The title is translated at runtime and replaces the designer text.
            this.Text = Sprachtools.Translate("Materialentnahmen - Übersicht");
            // The order and the assignment are checked before the position, because the first
            // constructor dereferences fa and fap before this point.
            if (fa == null || matposzuo == null)
                throw new ArgumentNullException(Sprachtools.Translate("Fertigungsauftrag oder Materialposition ist beim Aufruf des Materialentnahmedialoges null."));
            aktFertigungsauftragPosition = fap;
            if (aktFertigungsauftragPosition == null)
                throw new ArgumentNullException(Sprachtools.Translate("Fertigungsauftragsposition ist beim Aufrufen des Materialentnahmedialoges null."));

            // The order must be stored here, because CheckMaterialschein reads
            // aktFertigungsAuftrag on the next step.
            aktFertigungsAuftrag = fa;
            aktFertigungsauftragPosition = fap;

            // If the order has no withdrawal slip yet, one is created and saved immediately, even
            // if the dialog is later cancelled.
            this.aktMaterialschein = CheckMaterialschein();
            this.aktMaterialpositionZuordnung = matposzuo;
            // Any assignment that is not a MaterialPosition is cast to BaugruppenPosition. Any
            // other subtype throws an InvalidCastException here.
            if (aktMaterialpositionZuordnung is MaterialPosition)
                artikel = ((MaterialPosition)aktMaterialpositionZuordnung).Artikel;
            else
                artikel = ((BaugruppenPosition)aktMaterialpositionZuordnung).Technologie.BasisArtikel.DefaultVariante;

            // Stored before Init, because the list's Init and MaskenLaden both read it.
            this.bereitsGeplanteSollmenge = bereitsgeplantesollmenge;

            Init();
        }

        private void Init()
        {
            // Order number and the description of the order's technology.
            tbAuftragsNr.Text = aktFertigungsAuftrag.VolleNummer;
            tbAuftragsbezeichnung.Text = aktFertigungsAuftrag.Technologie.Bezeichnung;

            // The parent position of the order position fills the fields labelled as order
            // position and work step.
            tbArbeitsgangNr.Text = aktFertigungsauftragPosition.OberPosition.PositionsNummer;
            tbArbeitsgangbezeichnung.Text = aktFertigungsauftragPosition.OberPosition.Bezeichnung;

            tbPositionsnummer.Text = aktFertigungsauftragPosition.PositionsNummer;
            tbPositionsbezeichnung.Text = aktFertigungsauftragPosition.Bezeichnung;

            // The article comes from KonstruktorInit. For an assembly it is the base article's
            // default variant.
            tbArtikelnummer.Text = artikel.Artikelnummer;
            tbArtikelbezeichnung.Text = artikel.Bezeichnung;

            // Sets all four quantity fields to zero in the position's target unit. This fixes the
            // unit before MaskenLaden assigns real values.
            ecBenötigteMenge.WertEinheit = new WertEinheit(0, aktFertigungsauftragPosition.SollMenge.AktEinheit);
            ecBereitsEntnommen.WertEinheit = new WertEinheit(0, aktFertigungsauftragPosition.SollMenge.AktEinheit);
            ecNochOffeneMenge.WertEinheit = new WertEinheit(0, aktFertigungsauftragPosition.SollMenge.AktEinheit);
            ecGeplanteEntnahmemenge.WertEinheit = new WertEinheit(0, aktFertigungsauftragPosition.SollMenge.AktEinheit);

            // Loaded for the current order and assignment, so the list shows only withdrawals that
            // belong to this material.
            entnommenesMaterial =
                EntnahmeEinlagerungZuo.GetEntnommenesMaterial(aktFertigungsAuftrag, aktMaterialpositionZuordnung);
            // The list must be initialised with order, position, assignment and planned quantity
            // before it is filled, and before the first option sync calls SetzeVorgabeParameter on
            // it.
            lvMaterialbewegungen.Init(aktFertigungsAuftrag, aktFertigungsauftragPosition, aktMaterialpositionZuordnung, bereitsGeplanteSollmenge);
            // Fills the list after its Init, which gives it order, position, assignment and
            // planned quantity.
            lvMaterialbewegungen.FillListView(entnommenesMaterial);

            // Called once by hand so the three option fields, the list's target parameters and the
            // quantity fields reflect the checkboxes' designer defaults before the dialog is
            // shown.
            cbAbgleich_CheckedChanged(null, null);

            // The tooltips are set after the first recalculation. They explain what each option
            // feeds into the target quantity.
            toolTip.SetToolTip(cbBDE, Sprachtools.Translate("Bisher gemeldete BDE-Daten bei der Berechnung der Vorgabemenge berücksichtigen."));
            toolTip.SetToolTip(cbBereitsEntnommene, Sprachtools.Translate("Bereits entnommene Materialmengen bei der Berechnung der Vorgabemenge berücksichtigen."));
            toolTip.SetToolTip(cbIstSoll, Sprachtools.Translate("Soll-Ist-Abgleich für benötigte Materialmengen bei der Berechnung der Vorgabemenge berücksichtigen."));
        }

        #endregion

        /// <summary>
        /// Recalculates the four quantity fields and the OK button from the current options and the
        /// list. It runs on every checkbox change and on every list state change.
        /// </summary>
        private void MaskenLaden() 
        {
            // Executing withdrawals is only possible when the list holds at least one planned
            // withdrawal. This is re-evaluated on every option change and list state change.
            buOK.Enabled = lvMaterialbewegungen.GeplanteEntnahmen.Count > 0;
            
            // Required and open use the same calculation and differ only in the last argument.
            // Required never subtracts withdrawals (false), while open subtracts them only when
            // the "already withdrawn" box is checked.
            WertEinheit benötigt = aktFertigungsauftragPosition.SollIstAbgleichMaterialMenge(aktMaterialpositionZuordnung, null, sollist, bde, false);
            // The actual quantity of the position is shown as it is, without the clamping applied
            // to required and open.
            WertEinheit entnommen = aktFertigungsauftragPosition.IstMenge;
            WertEinheit offen = aktFertigungsauftragPosition.SollIstAbgleichMaterialMenge(aktMaterialpositionZuordnung, null, sollist, bde, this.entnommene);
         
            // The planned target quantity passed in by the caller is added to required and open
            // only when the target/actual option is off and the reported operating-data option is
            // on; in every other option combination it is ignored.
            if(bereitsGeplanteSollmenge != null && !sollist && bde )
            {
                // For example, a required quantity of 8 and an open quantity of 5 plus a planned 2
                // give 10 required and 7 open, in the units those values carry.
                benötigt += bereitsGeplanteSollmenge;
                offen += bereitsGeplanteSollmenge;
            }
      
            // Clamps negative results to zero, so the display never shows a negative requirement.
            // For example, required 10 with 12 already withdrawn would give an open quantity of
            // -2, which is shown as 0.
            if (benötigt.Wert < 0) benötigt.Wert = 0;
            if (offen.Wert < 0) offen.Wert = 0;

            // These are assigned only after clamping, so each field gets the final value.
            ecBenötigteMenge.WertEinheit = benötigt;
            ecBereitsEntnommen.WertEinheit = entnommen;
            ecNochOffeneMenge.WertEinheit = offen;

            // The selected withdrawal total comes from the list and is not clamped, unlike
            // required and open.
            ecGeplanteEntnahmemenge.WertEinheit = lvMaterialbewegungen.GesamtEntnahmeMenge;
        }

        #region neue Entnahmen

        /// <summary>
        /// Returns the order's existing slip. Otherwise it creates one, links it to the current
        /// order and saves it, so it needs aktFertigungsAuftrag to be set first.
        /// </summary>
        private Materialentnahmeschein CheckMaterialschein()
        {
            if (aktFertigungsAuftrag.MaterialEntnahmeSchein == null)
            {
                Materialentnahmeschein schein = new Materialentnahmeschein();
                schein.Fertigungsauftrag = aktFertigungsAuftrag;
                // Saved at once, so the slip exists before any withdrawal is added to it.
                schein.Save();
                return schein;
            }
            else
                return aktFertigungsAuftrag.MaterialEntnahmeSchein;
        }
		
        /// <summary>
        /// Führt die geplanten Entnahmen durch, indem die Entnahmen dem Materialentnahmeschein hinzugefügt werden.
        /// </summary>
        public void EntnahmenDurchführen()
        {
            // Null entries in the planned list are skipped. Each withdrawal is registered with the
            // position and added to the slip, and then the slip books all of them in a single
            // Entnahme call.
            foreach (EntnahmeEinlagerungZuo ezuo in this.lvMaterialbewegungen.GeplanteEntnahmen)
                if (ezuo != null)
                {
                    // Each planned withdrawal is recorded both on the position and on the slip
                    // before booking.
                    this.aktFertigungsauftragPosition.Nummern.Add(ezuo);
                    this.aktMaterialschein.Positionen.Add(ezuo);
                }
            // Called once after the loop, even when every entry was null and nothing was added.
            this.aktMaterialschein.Entnahme(true);
        }

        #endregion

        #region event-handler

        /// <summary>
        /// ist der DialogResult != OK, dann wurde abgebrochen und alle geplanten, noch nicht durchgeführten, Zuordnungen werden storniert
        /// ist der DialogResult == OK, werden die Entnahmen für die geplanten Entnahmezuordnungen durchgeführt --> Aufruf <code>EntnahmenDurchführen</code>
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing by any route other than OK, including the window close box or Escape,
            // deletes all planned assignments that have not been executed. Only an explicit OK
            // performs them on the withdrawal slip.
            if (DialogResult != DialogResult.OK)
                lvMaterialbewegungen.GeplanteZuordnungenLöschen();
            else
                EntnahmenDurchführen();

            // The base call raises the Closing event last, so subscribers see the state after the
            // withdrawals were executed or deleted.
            base.OnClosing(e);
        }

        /// <summary>
        /// Shared handler for all three option checkboxes. It copies their states into fields,
        /// pushes them to the list so its target quantities match, and then recalculates the
        /// quantity fields.
        /// </summary>
        private void cbAbgleich_CheckedChanged(object sender, System.EventArgs e)
        {
            // Sender and event arguments are unused, which lets Init call this handler with nulls.
            sollist = cbIstSoll.Checked;
            bde = cbBDE.Checked;
            entnommene = cbBereitsEntnommene.Checked;
            // The list gets the parameters before MaskenLaden runs, so the totals it reports
            // already use the new options.
            lvMaterialbewegungen.SetzeVorgabeParameter(sollist, bde, entnommene);
            MaskenLaden();

        }

        private void buOK_Click(object sender, System.EventArgs e)
        {
            // OnClosing reads this result, so OK must be set before Close to get the withdrawals
            // executed.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            // A cancel result makes OnClosing delete the planned assignments that were not
            // executed.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Any change in the list's state recalculates the quantities and the OK button state.
        /// </summary>
        private void lvMaterialbewegungen_StateChanged(object sender, System.EventArgs e)
        {
            // This keeps the displayed withdrawal total and the OK button in step with additions
            // and removals in the list.
            MaskenLaden();
        }

        #endregion
    }
}
