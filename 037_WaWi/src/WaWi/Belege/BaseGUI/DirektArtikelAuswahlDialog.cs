/*
 * Article selection dialog for condition-article positions, built on ArtikelAuswahlDialog. It
 * hides the inherited order-number box and adds a visible copy, tbBestellnummerKopie, which writes
 * its edits back to the hidden box. Both constructors return early when no current user exists,
 * which skips all configuration. When an article is picked, the selection handler fills supplier,
 * price and order number, then calls KonditionenLaden. The Shown handler moves the OK and cancel
 * buttons of the other tabs.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.BaseGUI
{
	public class DirektArtikelAuswahlDialog : ArtikelAuswahlDialog
	{
        private System.ComponentModel.IContainer components;

        #region ControlDeclarations
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbBestellnummerKopie;
        public WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
        #endregion ControlDeclarations

        #region -- Constructors --

        /// <summary>
        /// Standard Konstruktor für den Windows Designer
        /// </summary>
        public DirektArtikelAuswahlDialog() : base()
        {
            InitializeComponent();

			User user = User.Current;
			if (user == null)
				return;
		}

        public DirektArtikelAuswahlDialog(IArtikelPosition Pos, bool ISnew, bool IstVerkaufsbelegeAufrufer, decimal Kurs, bool Konsignation, BelegEditFormularBase.VorundZurückzuStände Zustand, bool GaebMöglich) : this(Pos, ISnew, Zustand, IstVerkaufsbelegeAufrufer, Kurs, Konsignation, GaebMöglich)
        {
            // Runs after the chained constructor has built the base form, so it copies whatever
            // order number the base filled in for Pos.
            tbBestellnummerKopie.Text = tbBestellnummer.Text;
        }

		public DirektArtikelAuswahlDialog(IArtikelPosition Pos, bool ISnew, BelegEditFormularBase.VorundZurückzuStände Zustand, bool IstVerkaufsbelegeAufrufer,  decimal Kurs, bool Konsignation, bool GaebMöglich) : base(Pos, ISnew,  Zustand,IstVerkaufsbelegeAufrufer, Kurs, Konsignation, GaebMöglich)
		{
            InitializeComponent();

			User user = User.Current;
			if (user == null)
				return;

			// loading stays true during setup so that text changes made here are not mirrored by
			// tbBestellnummerKopie_TextChanged.
			loading = true;
			extended = false;
			
			buErweitert.Visible = false;
			buKonditionsArtikel.Visible = this.GaebMöglich;
            buKonfigurator.Protected = true;
			KonditionsartikelAusgewählt = true;
			loading = false;

            // Purchase documents hide the manufacturer-discount controls and relabel the discount
            // field from the designer's "Kundenrabatt" to "Rabatt".
            if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
            {
                tbHerstellerrabatt.Visible = false;
                lHerstellerrabatt.Visible = false;
                zephirLabel7.Visible = false;
                labelRabatt.Text = Sprachtools.Translate("Rabatt");
            }


            // The copy box is locked when invoice values are protected or the position is a
            // FolgeArtikelPosition.
            if (beleg.FakturawerteGeschützt || pos is FolgeArtikelPosition)
                this.tbBestellnummerKopie.Protected = true;
        }

        #endregion -- Constructors --

        #region -- BaseGUI Events --

        /// <summary>
        /// Overrides the designer positions so every tab's buttons sit at y 349. For example, buOK2
        /// moves from (694, 341) to (708, 349), matching buOK.
        /// </summary>
        private void DirektArtikelAuswahlDialog_Shown(object sender, EventArgs e)
		{
			buAbbrechen2.Location = new System.Drawing.Point(801, 349);
			buOK2.Location = new System.Drawing.Point(708, 349);
			buAbbrechen3.Location = new System.Drawing.Point(801, 349);
			buOK3.Location = new System.Drawing.Point(715, 349);
			buAbbrechen4.Location = new System.Drawing.Point(805, 349);
			buOK4.Location = new System.Drawing.Point(722, 349);
			buAbbrechen5.Location = new System.Drawing.Point(796, 349);
			buOK5.Location = new System.Drawing.Point(711, 349);
		}

        /// <summary>
        /// Mirrors edits one way, from copy to original. The inequality check skips a redundant
        /// assignment when the texts already match.
        /// </summary>
        private void tbBestellnummerKopie_TextChanged(object sender, EventArgs e)
        {
            if (!loading)
                if (this.tbBestellnummer.Text != tbBestellnummerKopie.Text)
                    tbBestellnummer.Text = tbBestellnummerKopie.Text;
        }

        #endregion -- BaseGUI Events --

        #region ArtikelSelectionMethodes
        private void ucArtikel_AuswahlGeändert_1(object sender, EventArgs e)
        {
            User user = User.Current;
            if (user == null)
                return;

            // Stops when conditions cannot be loaded, or when no selection is in progress and the
            // article number is empty.
            if(KonditionenLadenMöglich == false || (inArtikelauswahl == false && ucArtikel.ArtikelNummer == ""))
                return;
                
            // Only for sales callers outside loading: the article's base supplier becomes the
            // business partner.
            if (loading == false && ucArtikel.Artikel != null && this.ucArtikel.Artikel.BasisArtikel.Lieferant != null && IstVerkaufsbelegeAufrufer == true)
                ucGeschäftspartnerDirektartikel.Geschäftspartner = ucArtikel.Artikel.BasisArtikel.Lieferant;

            // Runs only when the position has an article but no supplier article. Sales documents
            // then take the unit price from the article's price list at the document's price-list
            // index.
            if (pos.Artikel != null && pos.Lieferantenartikel == null)
            {
                if (WindowsControlLibrary.Belege.BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
                    tbEinzelpreis.Value = pos.Artikel.PreisListe[beleg.PreisListe];

                // Both boxes are set directly, because the copy's handler does not forward the
                // text while loading is true.
                tbBestellnummerKopie.Text = pos.Artikel.Herstellernummer;
                tbBestellnummer.Text = pos.Artikel.Herstellernummer;
            }

            KonditionenLaden();
        }
        #endregion ArtikelSelectionMethodes

        #region Designer generated methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirektArtikelAuswahlDialog));
            this.tbBestellnummerKopie = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabControl.SuspendLayout();
            this.tabPageAllgemein.SuspendLayout();
            this.tabPageObjekte.SuspendLayout();
            this.tabPageSteuerung.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.artikelnummerPanel.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPageFaktura.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.gbVertreter.SuspendLayout();
            this.panelExtension.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tabPageSteuern.SuspendLayout();
            this.gbQSt.SuspendLayout();
            this.tabPageGebinde.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.gbArtikelObjekte.SuspendLayout();
            this.gbGebindeObjekte.SuspendLayout();
            this.zephirPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNegRohertragIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // ucArtikel
            // 
            this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert_1);
            // 
            // cobArtikeltyp
            // 
            this.cobArtikeltyp.Location = new System.Drawing.Point(120, 167);
            this.toolTip.SetToolTip(this.cobArtikeltyp, "Wählen Sie hier \'Stammartikel\' aus, um den Artikel automatisch permanent im Artike" +
        "lstamm zu hinterlegen");
            // 
            // lbArtikeltyp
            // 
            this.lbArtikeltyp.Location = new System.Drawing.Point(8, 167);
            // 
            // buKalk
            // 
            this.buKalk.FlatAppearance.BorderSize = 0;
            this.buKalk.Location = new System.Drawing.Point(221, 62);
            this.toolTip.SetToolTip(this.buKalk, "Kalkuliert einen aktuellen VK-Preis für die angegebene Menge");
            // 
            // buKatalogInfo
            // 
            this.toolTip.SetToolTip(this.buKatalogInfo, "Kundenkatalogartikel");
            // 
            // cbVerkaufKonsignation
            // 
            this.cbVerkaufKonsignation.Location = new System.Drawing.Point(451, 135);
            this.cbVerkaufKonsignation.TabIndex = 26;
            // 
            // buLagerbestand
            // 
            this.buLagerbestand.FlatAppearance.BorderSize = 0;
            this.buLagerbestand.Location = new System.Drawing.Point(706, 35);
            this.toolTip.SetToolTip(this.buLagerbestand, "Zeigt den aktuellen Lagerbestand, Bestellungen und Fertigungsaufträge des Artikel" +
        "s an");
            // 
            // cbEinkaufKonsignation
            // 
            this.cbEinkaufKonsignation.Location = new System.Drawing.Point(595, 135);
            this.cbEinkaufKonsignation.TabIndex = 27;
            // 
            // tbBestellnummer
            // 
            this.tbBestellnummer.Location = new System.Drawing.Point(217, 62);
            this.tbBestellnummer.Size = new System.Drawing.Size(95, 21);
            this.toolTip.SetToolTip(this.tbBestellnummer, "Die Nummer unter der der Artikel beim Lieferant bestellt werden kann");
            this.tbBestellnummer.Visible = false;
            // 
            // lBestellNummer
            // 
            this.lBestellNummer.Location = new System.Drawing.Point(113, 62);
            this.lBestellNummer.Visible = false;
            // 
            // laFABemerkung
            // 
            this.laFABemerkung.Location = new System.Drawing.Point(310, 167);
            // 
            // ztbFA_Bemerkung
            // 
            this.ztbFA_Bemerkung.Location = new System.Drawing.Point(410, 167);
            this.ztbFA_Bemerkung.TabIndex = 29;
            // 
            // zbInfoFA_Bemerkung
            // 
            this.zbInfoFA_Bemerkung.Location = new System.Drawing.Point(723, 167);
            // 
            // cbMitHauptpositionAktualisieren
            // 
            this.cbMitHauptpositionAktualisieren.Location = new System.Drawing.Point(112, 42);
            this.toolTip.SetToolTip(this.cbMitHauptpositionAktualisieren, "Diese Position ist ein Folgeartikel. Geben Sie an, ob die Menge bei Änderung der" +
        " Hauptartikelposition aktualisiert werden soll.");
            // 
            // cbSkontierbar
            // 
            this.cbSkontierbar.Location = new System.Drawing.Point(217, 103);
            this.cbSkontierbar.TabIndex = 21;
            this.toolTip.SetToolTip(this.cbSkontierbar, "Für diese Position wird Skonto berechnet");
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(333, 103);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 62);
            this.label6.Size = new System.Drawing.Size(73, 21);
            this.label6.Text = "Listenpreis";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(434, 62);
            this.label22.Size = new System.Drawing.Size(16, 21);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(529, 35);
            this.label4.Size = new System.Drawing.Size(67, 21);
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbGesamtpreis
            // 
            this.lbGesamtpreis.Location = new System.Drawing.Point(646, 62);
            this.lbGesamtpreis.Size = new System.Drawing.Size(98, 21);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(202, 35);
            this.label5.Size = new System.Drawing.Size(59, 21);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(735, 35);
            this.label3.Size = new System.Drawing.Size(67, 23);
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 39);
            // 
            // lbSelbstkostenPreis
            // 
            this.lbSelbstkostenPreis.Location = new System.Drawing.Point(8, 7);
            // 
            // cobLieferaddresse
            // 
            this.cobLieferaddresse.Location = new System.Drawing.Point(121, 39);
            // 
            // tabControl
            // 
            this.tabControl.Size = new System.Drawing.Size(904, 411);
            // 
            // tabPageAllgemein
            // 
            this.tabPageAllgemein.Controls.Add(this.tbBestellnummerKopie);
            this.tabPageAllgemein.Controls.Add(this.zephirLabel5);
            this.tabPageAllgemein.Controls.Add(this.pictureHolder);
            this.tabPageAllgemein.Controls.Add(this.zephirLabel7);
            this.tabPageAllgemein.Controls.Add(this.tbHerstellerrabatt);
            this.tabPageAllgemein.Controls.Add(this.lHerstellerrabatt);
            this.tabPageAllgemein.Controls.Add(this.ucGeschäftspartnerDirektartikel);
            this.tabPageAllgemein.Controls.Add(this.lGeschäftspartner);
            this.tabPageAllgemein.Size = new System.Drawing.Size(896, 383);
            this.tabPageAllgemein.Controls.SetChildIndex(this.lGeschäftspartner, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.ucGeschäftspartnerDirektartikel, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.lEinzelPreisRabattiert, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbEinzelpreisRabattiert, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.lHerstellerrabatt, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbHerstellerrabatt, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.zephirLabel7, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.pictureHolder, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buKonfigurator, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buZurück, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buVor, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.ucEinheitenPicker, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buFlNotiz, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.label3, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.label5, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.lbGesamtpreis, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.labelRabatt, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.label4, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.label22, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.label6, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.lbStatusText, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.label9, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buRabattAuswahl, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbBez2, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buKalk, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.laWährung, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.artikelnummerPanel, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buKurztext, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buLangtext, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buErweitert, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbEinzelpreis, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbGesamtpreis, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buOK, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbMenge, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbRabatt, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbArtikelnummer2, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.panelExtension, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buLagerbestand, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.zephirLabel5, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbBestellnummerKopie, 0);
            // 
            // tabPageObjekte
            // 
            this.tabPageObjekte.Size = new System.Drawing.Size(751, 377);
            // 
            // tabPageSteuerung
            // 
            this.tabPageSteuerung.Size = new System.Drawing.Size(751, 377);
            // 
            // ucLagerPicker
            // 
            this.ucLagerPicker.Location = new System.Drawing.Point(428, 7);
            this.ucLagerPicker.TabIndex = 14;
            // 
            // tbMenge
            // 
            this.tbMenge.Location = new System.Drawing.Point(600, 35);
            this.tbMenge.Size = new System.Drawing.Size(102, 21);
            this.tbMenge.TabIndex = 6;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(708, 349);
            this.buOK.TabIndex = 30;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(801, 349);
            // 
            // buErweitert
            // 
            this.buErweitert.Location = new System.Drawing.Point(1, 322);
            this.buErweitert.Size = new System.Drawing.Size(16, 24);
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            // 
            // buLangtext
            // 
            this.buLangtext.Location = new System.Drawing.Point(7, 349);
            this.toolTip.SetToolTip(this.buLangtext, "Bearbeiten Sie hier den Langtext der Position - F4");
            // 
            // buKurztext
            // 
            this.buKurztext.Location = new System.Drawing.Point(110, 349);
            this.toolTip.SetToolTip(this.buKurztext, "Bearbeiten Sie hier den Kurztext der Position - F5");
            // 
            // tbRabatt
            // 
            this.tbRabatt.Location = new System.Drawing.Point(346, 62);
            this.tbRabatt.Size = new System.Drawing.Size(85, 21);
            this.tbRabatt.TabIndex = 8;
            this.toolTip.SetToolTip(this.tbRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für d" +
        "iesen Artikel nicht deaktiviert wurde).");
            // 
            // tbGesamtpreis
            // 
            this.tbGesamtpreis.Location = new System.Drawing.Point(747, 62);
            this.tbGesamtpreis.TabIndex = 12;
            // 
            // tbBez1
            // 
            this.tbBez1.Size = new System.Drawing.Size(354, 21);
            // 
            // tbEinzelpreis
            // 
            this.tbEinzelpreis.Location = new System.Drawing.Point(98, 62);
            this.tbEinzelpreis.TabIndex = 11;
            // 
            // tbBez2
            // 
            this.tbBez2.Location = new System.Drawing.Point(263, 35);
            this.tbBez2.Size = new System.Drawing.Size(259, 21);
            // 
            // tbSelbstkostenPreis
            // 
            this.tbSelbstkostenPreis.Location = new System.Drawing.Point(121, 7);
            this.tbSelbstkostenPreis.TabIndex = 13;
            // 
            // cobLagerplatz
            // 
            this.cobLagerplatz.Location = new System.Drawing.Point(428, 39);
            this.cobLagerplatz.TabIndex = 16;
            // 
            // Bilder
            // 
            this.Bilder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Bilder.ImageStream")));
            this.Bilder.Images.SetKeyName(0, "");
            this.Bilder.Images.SetKeyName(1, "");
            // 
            // artikelnummerPanel
            // 
            this.artikelnummerPanel.Size = new System.Drawing.Size(641, 24);
            // 
            // ucProjekt
            // 
            this.ucProjekt.Location = new System.Drawing.Point(428, 71);
            this.ucProjekt.TabIndex = 19;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(333, 71);
            // 
            // laLager
            // 
            this.laLager.Location = new System.Drawing.Point(333, 7);
            // 
            // laLagerPlatz
            // 
            this.laLagerPlatz.Location = new System.Drawing.Point(312, 39);
            // 
            // tbNotizen
            // 
            this.tbNotizen.Location = new System.Drawing.Point(428, 103);
            this.tbNotizen.TabIndex = 22;
            this.toolTip.SetToolTip(this.tbNotizen, "Sie können hier einen Informationstext hinterlegen, der nicht auf dem ausgedruck" +
        "ten Beleg erscheinen soll.");
            // 
            // lbStatusText
            // 
            this.lbStatusText.Location = new System.Drawing.Point(739, 10);
            this.lbStatusText.Size = new System.Drawing.Size(10, 21);
            // 
            // cbDirektlieferung
            // 
            this.cbDirektlieferung.Location = new System.Drawing.Point(8, 71);
            this.cbDirektlieferung.TabIndex = 17;
            this.toolTip.SetToolTip(this.cbDirektlieferung, resources.GetString("cbDirektlieferung.ToolTip"));
            // 
            // labelRabatt
            // 
            this.labelRabatt.Location = new System.Drawing.Point(246, 62);
            this.labelRabatt.Size = new System.Drawing.Size(97, 21);
            this.labelRabatt.Text = "Kundenrabatt";
            // 
            // buAbbrechen2
            // 
            this.buAbbrechen2.Location = new System.Drawing.Point(799, 341);
            // 
            // buOK2
            // 
            this.buOK2.Location = new System.Drawing.Point(694, 341);
            // 
            // buAbbrechen3
            // 
            this.buAbbrechen3.Location = new System.Drawing.Point(800, 351);
            // 
            // buOK3
            // 
            this.buOK3.Location = new System.Drawing.Point(705, 351);
            // 
            // tbPosition
            // 
            this.toolTip.SetToolTip(this.tbPosition, resources.GetString("tbPosition.ToolTip"));
            // 
            // tbKundenposition
            // 
            this.toolTip.SetToolTip(this.tbKundenposition, "Die Positionsnummer im Beleg des Geschäftspartners");
            // 
            // groupBox3
            // 
            this.groupBox3.Size = new System.Drawing.Size(893, 87);
            // 
            // cobAlternativ
            // 
            this.toolTip.SetToolTip(this.cobAlternativ, "Diese Position ist eine Optional- oder eine Alternativposition. Ihr Wert wird nic" +
        "ht im Gesamtpreis des Beleges berücksichtigt");
            // 
            // cbProvisionierbar
            // 
            this.cbProvisionierbar.Location = new System.Drawing.Point(217, 135);
            this.cbProvisionierbar.TabIndex = 24;
            this.toolTip.SetToolTip(this.cbProvisionierbar, "Diese Position wird bei der Vertreterprovisionierung berücksichtigt");
            // 
            // ucObjekte
            // 
            this.ucObjekte.Size = new System.Drawing.Size(887, 308);
            // 
            // groupBox5
            // 
            this.groupBox5.Size = new System.Drawing.Size(893, 328);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 35);
            // 
            // tbArtikelnummer2
            // 
            this.tbArtikelnummer2.Location = new System.Drawing.Point(72, 35);
            this.tbArtikelnummer2.Size = new System.Drawing.Size(130, 21);
            this.tbArtikelnummer2.TabIndex = 5;
            // 
            // laWährung
            // 
            this.laWährung.Location = new System.Drawing.Point(854, 62);
            this.laWährung.Size = new System.Drawing.Size(33, 21);
            // 
            // tabPageFaktura
            // 
            this.tabPageFaktura.Size = new System.Drawing.Size(751, 377);
            // 
            // groupBox6
            // 
            this.groupBox6.Size = new System.Drawing.Size(893, 98);
            // 
            // tbVertreterAnteil2
            // 
            this.toolTip.SetToolTip(this.tbVertreterAnteil2, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
            // 
            // cobSteuerSchlüssel
            // 
            this.toolTip.SetToolTip(this.cobSteuerSchlüssel, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steue" +
        "rschlüssel hinterlegt werden");
            // 
            // laAnteilVertreter2
            // 
            this.toolTip.SetToolTip(this.laAnteilVertreter2, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
            // 
            // laFälligkeitsdatum
            // 
            this.laFälligkeitsdatum.Location = new System.Drawing.Point(8, 103);
            // 
            // dateLieferfrist
            // 
            this.dateLieferfrist.Location = new System.Drawing.Point(121, 103);
            this.dateLieferfrist.TabIndex = 20;
            // 
            // laFälligkeitsdatum2
            // 
            this.laFälligkeitsdatum2.Location = new System.Drawing.Point(8, 135);
            // 
            // dateFällig2
            // 
            this.dateFällig2.Location = new System.Drawing.Point(121, 135);
            this.dateFällig2.TabIndex = 23;
            // 
            // buAbbrechen4
            // 
            this.buAbbrechen4.Location = new System.Drawing.Point(801, 351);
            // 
            // buOK4
            // 
            this.buOK4.Location = new System.Drawing.Point(715, 351);
            // 
            // label10
            // 
            this.toolTip.SetToolTip(this.label10, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
            // 
            // ucZugeordneterGeschäftspartner
            // 
            this.ucZugeordneterGeschäftspartner.Location = new System.Drawing.Point(736, 64);
            this.ucZugeordneterGeschäftspartner.Size = new System.Drawing.Size(106, 21);
            this.ucZugeordneterGeschäftspartner.Visible = false;
            // 
            // laZugeordneterGeschäftspartner
            // 
            this.laZugeordneterGeschäftspartner.Location = new System.Drawing.Point(632, 64);
            this.laZugeordneterGeschäftspartner.Visible = false;
            // 
            // groupBox7
            // 
            this.groupBox7.Size = new System.Drawing.Size(893, 113);
            // 
            // gbVertreter
            // 
            this.gbVertreter.Size = new System.Drawing.Size(893, 74);
            // 
            // buRabattAuswahl
            // 
            this.buRabattAuswahl.Location = new System.Drawing.Point(202, 62);
            this.toolTip.SetToolTip(this.buRabattAuswahl, "Wählen Sie hiermit einen Staffelpreis oder Rabatt aus");
            // 
            // panelExtension
            // 
            this.panelExtension.Location = new System.Drawing.Point(0, 142);
            this.panelExtension.Size = new System.Drawing.Size(748, 198);
            // 
            // cbPositionReservieren
            // 
            this.cbPositionReservieren.Location = new System.Drawing.Point(144, 71);
            this.cbPositionReservieren.TabIndex = 18;
            this.toolTip.SetToolTip(this.cbPositionReservieren, "Die komplette Warenmenge in dieser Position soll im Lager für diesen Kunden reser" +
        "viert werden");
            // 
            // groupBox4
            // 
            this.groupBox4.Size = new System.Drawing.Size(893, 50);
            // 
            // cobVerwSchl
            // 
            this.toolTip.SetToolTip(this.cobVerwSchl, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steue" +
        "rschlüssel hinterlegt werden");
            // 
            // buFlNotiz
            // 
            this.buFlNotiz.Location = new System.Drawing.Point(213, 349);
            // 
            // buEtikettendruck
            // 
            this.buEtikettendruck.Location = new System.Drawing.Point(255, 329);
            // 
            // tabPageSteuern
            // 
            this.tabPageSteuern.Size = new System.Drawing.Size(751, 377);
            // 
            // lvQuellensteuer
            // 
            this.lvQuellensteuer.Size = new System.Drawing.Size(882, 206);
            // 
            // buAbbrechen5
            // 
            this.buAbbrechen5.Location = new System.Drawing.Point(795, 351);
            // 
            // buOK5
            // 
            this.buOK5.Location = new System.Drawing.Point(709, 351);
            // 
            // gbQSt
            // 
            this.gbQSt.Size = new System.Drawing.Size(888, 345);
            // 
            // ucEinheitenPicker
            // 
            this.ucEinheitenPicker.Location = new System.Drawing.Point(806, 35);
            this.ucEinheitenPicker.Size = new System.Drawing.Size(80, 21);
            this.ucEinheitenPicker.TabIndex = 7;
            // 
            // zcbRetoure
            // 
            this.toolTip.SetToolTip(this.zcbRetoure, "Diese Position wird bei der Vertreterprovisionierung berücksichtigt");
            this.toolTip.SetToolTip(this.buGewichAkualisieren, "Einzelgewicht aus dem Stamm ziehen");
            // 
            // tabPageGebinde
            // 
            this.tabPageGebinde.Size = new System.Drawing.Size(751, 377);
            this.toolTip.SetToolTip(this.buGebindeZuordnungBearbeiten, "Gebindezuordnungen bearbeiten");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 313);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Size = new System.Drawing.Size(15, 371);
            // 
            // gbArtikelObjekte
            // 
            this.gbArtikelObjekte.Size = new System.Drawing.Size(495, 371);
            // 
            // gbGebindeObjekte
            // 
            this.gbGebindeObjekte.Size = new System.Drawing.Size(235, 313);
            // 
            // ctrlGebindeArtikelObjekte
            // 
            this.ctrlGebindeArtikelObjekte.Size = new System.Drawing.Size(489, 351);
            // 
            // ctrlGebindeTrägerObjekte
            // 
            this.ctrlGebindeTrägerObjekte.Size = new System.Drawing.Size(229, 293);
            // 
            // buAbbrechen6
            // 
            this.buAbbrechen6.Location = new System.Drawing.Point(2301, 437);
            // 
            // buOK6
            // 
            this.buOK6.Location = new System.Drawing.Point(2215, 437);
            // 
            // cbEinkauf
            // 
            this.cbEinkauf.Location = new System.Drawing.Point(349, 135);
            this.cbEinkauf.TabIndex = 25;
            this.toolTip.SetToolTip(this.cbEinkauf, "Gibt an, ob die Position in Bedarfsliste angezeigt wird.");
            // 
            // zephirPanel1
            // 
            this.zephirPanel1.Size = new System.Drawing.Size(235, 371);
            // 
            // buVor
            // 
            this.buVor.Location = new System.Drawing.Point(626, 349);
            // 
            // buZurück
            // 
            this.buZurück.Location = new System.Drawing.Point(542, 349);
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.Location = new System.Drawing.Point(206, 89);
            this.zephirLabel7.TabIndex = 66;
            this.zephirLabel7.Visible = true;
            // 
            // tbHerstellerrabatt
            // 
            this.tbHerstellerrabatt.Location = new System.Drawing.Point(121, 89);
            this.tbHerstellerrabatt.TabIndex = 10;
            this.tbHerstellerrabatt.Visible = true;
            // 
            // lHerstellerrabatt
            // 
            this.lHerstellerrabatt.Location = new System.Drawing.Point(8, 89);
            this.lHerstellerrabatt.TabIndex = 64;
            this.lHerstellerrabatt.Visible = true;
            // 
            // tbEinzelpreisRabattiert
            // 
            this.tbEinzelpreisRabattiert.Location = new System.Drawing.Point(538, 62);
            // 
            // lEinzelPreisRabattiert
            // 
            this.lEinzelPreisRabattiert.Location = new System.Drawing.Point(458, 62);
            this.lEinzelPreisRabattiert.Size = new System.Drawing.Size(77, 21);
            this.lEinzelPreisRabattiert.TabIndex = 62;
            this.lEinzelPreisRabattiert.Text = "Einzelpreis";
            this.toolTip.SetToolTip(this.lEinzelPreisRabattiert, "rabattierter Einzelpreis");
            // 
            // ucGeschäftspartnerDirektartikel
            // 
            this.ucGeschäftspartnerDirektartikel.Location = new System.Drawing.Point(346, 89);
            this.ucGeschäftspartnerDirektartikel.Size = new System.Drawing.Size(547, 21);
            this.ucGeschäftspartnerDirektartikel.TabIndex = 4;
            this.ucGeschäftspartnerDirektartikel.Visible = true;
            // 
            // lGeschäftspartner
            // 
            this.lGeschäftspartner.Location = new System.Drawing.Point(234, 89);
            this.lGeschäftspartner.TabIndex = 60;
            this.lGeschäftspartner.Visible = true;
            // 
            // pictureHolder
            // 
            this.pictureHolder.Location = new System.Drawing.Point(749, 149);
            this.pictureHolder.Size = new System.Drawing.Size(144, 184);
            this.pictureHolder.TabIndex = 68;
            this.pictureHolder.Visible = true;
            // 
            // buKonditionsArtikel
            // 
            this.buKonditionsArtikel.Image = ((System.Drawing.Image)(resources.GetObject("buKonditionsArtikel.Image")));
            this.buKonditionsArtikel.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buKonditionsArtikel.Location = new System.Drawing.Point(616, -1);
            this.buKonditionsArtikel.Size = new System.Drawing.Size(23, 23);
            this.toolTip.SetToolTip(this.buKonditionsArtikel, "Wechselt zur Ansicht 'Artikel'.");
            // 
            // buKonfigurator
            // 
            this.buKonfigurator.Location = new System.Drawing.Point(416, 349);
            this.buKonfigurator.Size = new System.Drawing.Size(112, 23);
            this.buKonfigurator.Visible = true;
            // 
            // pbNegRohertragIcon
            // 
            this.pbNegRohertragIcon.Location = new System.Drawing.Point(229, 7);
            this.toolTip.SetToolTip(this.pbNegRohertragIcon, "Mindestrohertrag wird nicht erreicht");
            // 
            // tbBestellnummerKopie
            // 
            this.tbBestellnummerKopie.BackColor = System.Drawing.SystemColors.Window;
            this.tbBestellnummerKopie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBestellnummerKopie.Location = new System.Drawing.Point(345, 116);
            this.tbBestellnummerKopie.MaxLength = 32767;
            this.tbBestellnummerKopie.Name = "tbBestellnummerKopie";
            this.tbBestellnummerKopie.Size = new System.Drawing.Size(548, 21);
            this.tbBestellnummerKopie.TabIndex = 69;
            this.toolTip.SetToolTip(this.tbBestellnummerKopie, "Die Nummer unter der der Artikel beim Lieferant bestellt werden kann");
            this.tbBestellnummerKopie.TextChanged += new System.EventHandler(this.tbBestellnummerKopie_TextChanged);
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Location = new System.Drawing.Point(241, 115);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(98, 23);
            this.zephirLabel5.TabIndex = 70;
            this.zephirLabel5.Text = "Bestell-Nr.";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DirektArtikelAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(904, 411);
            this.Name = "DirektArtikelAuswahlDialog";
            this.Text = "Konditionsartikelposition";
            this.Shown += new System.EventHandler(this.DirektArtikelAuswahlDialog_Shown);
            this.tabControl.ResumeLayout(false);
            this.tabPageAllgemein.ResumeLayout(false);
            this.tabPageAllgemein.PerformLayout();
            this.tabPageObjekte.ResumeLayout(false);
            this.tabPageSteuerung.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.artikelnummerPanel.ResumeLayout(false);
            this.artikelnummerPanel.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.tabPageFaktura.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.gbVertreter.ResumeLayout(false);
            this.gbVertreter.PerformLayout();
            this.panelExtension.ResumeLayout(false);
            this.panelExtension.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tabPageSteuern.ResumeLayout(false);
            this.gbQSt.ResumeLayout(false);
            this.tabPageGebinde.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.gbArtikelObjekte.ResumeLayout(false);
            this.gbGebindeObjekte.ResumeLayout(false);
            this.zephirPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbNegRohertragIcon)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
    }
}
