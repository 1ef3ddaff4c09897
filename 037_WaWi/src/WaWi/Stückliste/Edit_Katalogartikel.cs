/*
 * Provides the dialog that edits one parts-list position backed by a supplier catalog article,
 * plus a few shared types used by the parts-list editors. When an article is picked, its texts,
 * unit, cost centres, storage place and prices are copied into the controls, and SetEkUndVk
 * derives the purchase price from the cheapest valid fixed-price tier or the list price. OK writes
 * every changed control value back into the position and its parts list, after checking that the
 * single objects do not exceed the quantity. The extended view, the objects tab and the static
 * flag on Edit_Form are kept in step through the button Tag and the erw field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Serials;
using WaWi.Belege.Serials;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;

namespace WaWi.Stückliste
{
    /// <summary>
    /// Event data carrying a parts list together with a group name; both fields are read-only and
    /// set once in the constructor.
    /// </summary>
    public class XEventArgs:System.EventArgs
    {
	
        public readonly Stückliste val;
        public readonly string grp;

        public XEventArgs(Stückliste Value,string GruppenName)
        {
            this.val = Value;
            this.grp = GruppenName;
        }
	
    }

    public partial class Edit_Form:ZephirBaseForm2, ICloseNotification
    {
        #region Constructors

        /// <summary>
        /// Shared across all dialogs; -1 means not yet set, and the constructor only starts
        /// expanded without toggling when this holds 1.
        /// </summary>
        internal static int bEditArtikelErweitert = -1;
        internal static int bOldEdArtExt = -1;

        #endregion

        #region Overrides

        #endregion

        #region Events

        #endregion

        #region EventArgs
        #endregion

        #region Daten

        /// <summary>
        /// Default accounting values for a position; the article-selected handler puts the cost
        /// centre, cost unit and tax key from here back into the pickers when the selection is
        /// cleared.
        /// </summary>
        public struct Daten
        {
            public int KostenstelleID;
            public int KostenträgerID;
            public int PreislisteID;
            public int SteuerschlüsselID;

        }

        #endregion

        #region Sonstiges

        /// <summary>
        /// Decimal accumulators for purchase, unit, total and wage sums, each starting at zero.
        /// </summary>
        private class strukturBLN
        {
            public decimal sum_ArtikelEK = 0.0M;          
            public decimal sum_ArtikelEP = 0.0M;
            public decimal sum_ArtikelGP = 0.0M;
            public decimal sum_ArtikelLM = 0.0M;
		
        }
        #endregion
    }

    public class Edit_Katalogartikel:Edit_ArtikelBase
    {

        #region Records

        #endregion
        #region Variablen

        private WaWi.Artikel.Lieferantenkatalog.LieferantenartikelPicker ucKatalogartikel;
        /// <summary>
        /// Quantity for which prices were last derived; starting at 0 means the first price
        /// calculation with a non-zero quantity runs SetEkUndVk.
        /// </summary>
        private decimal dtbMenge_Old = 0.0M;

        #endregion
        #region Constructors
        /// <summary>
        /// Designer constructor; without a current user it stops after building the controls,
        /// otherwise it fixes the form height.
        /// </summary>
        public Edit_Katalogartikel()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            if (User.Current == null) return;
            this.Height = 219;
        }

        /// <summary>
        /// Loads an existing position into the dialog; it returns right after InitializeComponent
        /// when there is no current user.
        /// </summary>
        public Edit_Katalogartikel(WindowsControlLibrary.Benutzerverwaltung.User User, StücklistenPosition StklstPos,Edit_Form.Daten Daten):base(User,StklstPos,Daten)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            if (User.Current == null) return;

            this.user = User;
		
            // Ausgabe für den erweiterten Teil einrichten
            this.buErweitert.Tag = 1;
            // The Tag starts at 1 and the toggle handler runs unless the stored flag is 1; in that
            // case the purchase price box is only enabled directly.
            if (Edit_Form.bEditArtikelErweitert != 1)
            {
                this.buErweitert_Click(this, System.EventArgs.Empty);
            }
            else
            {
                dtbEKPreis.Enabled = true;
            }

            // erw records the extension state now in effect so the tab handler can restore it when
            // returning to the first tab.
            this.erw = (int) this.buErweitert.Tag;

            this.ucKatalogartikel.User = user;
            // Makes the article-selected handler ignore the next selection event once, so the
            // stored position values are not overwritten by catalog data while loading.
            this.artikelchanging = true;
            
            try
            {
                if (slpos.ArtikelID > 0)
                {
                    this.ucKatalogartikel.Lieferantenartikel = new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog(slpos.ArtikelID);
                    this.buOK.Text = Sprachtools.Translate("OK");
                }
                else
                {
                    this.ucKatalogartikel.Lieferantenartikel = null;
                }
            }
            catch(DatabaseLibrary.Base.ZephirRecordNotFoundException)
            {
                this.ucKatalogartikel.Lieferantenartikel = null;
                buOK.Enabled = false;
            }

            this.tbNr.Text = slpos.Artikelnummer;
            this.dtbGPreis.Value = slpos.Gesamtpreis;

            this.ucEinheitenPicker.SetzeEinheit(slpos.WaWiEinheit);
            this.ucEinheitenPicker.LagerModus = false;
            ucEinheitenPicker.Suchen2 += new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2.SuchenEventHandler(ucEinheitenPicker_Suchen2);

            // The batch and serial defaults are read from the parent parts list, not from the
            // position; buOK_Click writes them back there.
            Stückliste stlst = slpos.Stückliste;
            posObjCtrl.cobChargenVorgabe.SelectedIndex = (int)stlst.SL_ChargenVorgabe;
            posObjCtrl.cobSerialVorgabe.SelectedIndex = (int)stlst.SL_SerialVorgabe;
            posObjCtrl.tbChargeAddonStellen.Value = stlst.SL_ChargenAddon;
            posObjCtrl.tbSerialAddonStellen.Value = stlst.SL_SerialAddon;
           
            this.Update_LbEPMenge(true);
            this.Update_LbNegRohertrag();
            ActiveControl = ucKatalogartikel;
        }

        #endregion
        #region Properties
        #endregion
        #region Events

        #endregion

        #region Methods

        /// <summary>
        /// Ermittelt bei geänderter Menge Einkaufs- und Einzelpreis neu und berechnet anschließend die Preise.
        /// </summary>
        protected override void  gPreisBerechnung(bool BFull)
        {
            // Prices are only derived again when the quantity differs from the last one used,
            // because tier prices depend on quantity; the base calculation runs in either case.
            if (dtbMenge_Old != dtbMenge.Value)
            {
                SetEkUndVk();
                dtbMenge_Old = dtbMenge.Value;
            }
            base.gPreisBerechnung(BFull);
        }

        /// <summary>
        /// Derives the purchase price, unit price and minimum quantity for the selected catalog
        /// article and writes them into the price boxes; without an article nothing changes.
        /// </summary>
        private void SetEkUndVk()
        {
            // Der Artikel als der Katalogartikel
            Lieferantenkatalog Artikel = this.ucKatalogartikel.Lieferantenartikel;

            if (Artikel == null) return;
          
            // Währung des Katalogartikels, sonst Mandantenwährung
            Währung MdWährung = (Artikel.Währung == null) ? User.Current.Mandant.Währung : Artikel.Währung;
            // Kurs des Einkaufartikels
            decimal Währungskurs = MdWährung.FremdwährungsKurs;

            // A price quantity of 0 is treated as 1 so the unit price formula below never yields
            // zero from it.
            preisProMenge = ((Artikel.MengeProPreis) == 0M) ? 1M : Artikel.MengeProPreis;

            decimal niedrigsterPreis = decimal.MaxValue;

            int pListeID = slpos.Stückliste.SL_PreislisteID;

            // Versuchen einen Staffelpreis zu bestimmen
            var rabKopie = RabattCollection.EinkaufKatalogartikelStaffelpreise(Artikel, dtbMenge.Value);


            foreach (WaWi.Artikel.Rabatte.Rabatt rabatt in rabKopie.Rabatte)
            {
                if (! rabatt.IsGültig()) continue;

                if ((rabatt.RabattTyp == RabattTyp.FestpreisBisMenge) || (rabatt.RabattTyp == RabattTyp.FestpreisAbMenge))
                {
                    decimal sk = rabatt.Preisliste[0];
                    
                    // Fremdwährungsumrechnung
                    if (rabatt.WährungID == 0 ||
                     rabatt.WährungID == MdWährung.ID)
                    {
                        sk /= Währungskurs;
                    }
                    else
                    {
                        sk /= Währung.GetByID(rabatt.WährungID).FremdwährungsKurs;
                    }
                    // Minimum bestimmen
                    if (niedrigsterPreis > sk) niedrigsterPreis = sk;
                }
            }

            // Falls kein Staffelpreis vorhanden ist, Listenpreis verwenden
            if (niedrigsterPreis == decimal.MaxValue)
            {
                niedrigsterPreis = Artikel.Listenpreis / Währungskurs;
            }
            skPreis = niedrigsterPreis;
            // skPreis keeps full precision while the box shows it rounded to ep_nks places;
            // buOK_Click compares both to tell whether the user edited the box.
            this.dtbEKPreis.Value = FMath.Round(skPreis, ep_nks);
            decimal ezpre = 0;
            
            // Only articles with a variant id above 1 take the unit price from the parts list
            // price list scaled by the purchase-to-stock factor, price quantity and sales
            // quantity.
            if (Artikel.VariantenID > 1)
            {
                // Einzelpreis = Preis aus Preisliste * Faktor EK zu Lager * preisbezogene Menge / VK-Menge
                ezpre =  Artikel.Artikel.PreisListe[slpos.Stückliste.SL_PreislisteID] * Artikel.FaktorEkZuLagerZurBerechnung * preisProMenge / Artikel.Artikel.BasisArtikel.VKMenge;
            }
            // When no variant price was found (or it came out zero), the unit price is the list
            // price times the price quantity in the article rate, e.g. 10 × 100 / 1 = 1000.
            this.dtbEzPreis.Value = (ezpre == 0) ? Artikel.Listenpreis * preisProMenge / Währungskurs : ezpre;

            // The quantity is raised to at least the packaging size, e.g. 3 with a packaging size
            // of 10 becomes 10; updating dtbMenge_Old first means a following price calculation
            // sees no change and does not run this method again.
            dtbMenge_Old = Math.Max(dtbMenge.Value,Artikel.Gebinde);
            dtbMenge.Value = dtbMenge_Old;
        }

        /// <summary>
        /// Moves focus to the next field in a custom order for Tab and Return; true means the key
        /// was handled, false leaves it to the default handling.
        /// </summary>
        private bool TAB_Tastentest()
        {
            if (ucKatalogartikel.getFocus)
            {
                // Wenn noch kein Artikel auggewählt ist.
                if (ucKatalogartikel.Lieferantenartikel == null)
                {
                    // Typed text in the picker is validated first so an entered article number can
                    // still resolve to an article before focus moves on.
                    ucKatalogartikel.ValidateAndAcceptChanges();
                }
                if (ucKatalogartikel.Lieferantenartikel == null)
                {
                    buOK.Enabled = false;
                    ucKatalogartikel.setFocus();
                }
                else
                {
                    buOK.Enabled = true;
                    dtbMenge.Focus();
                }
            }
            else if (tbBez.Focused)
            {
                // OK ist nicht aktiv, daher zurück zur Artikelauswahl
                if (!buOK.Enabled)
                {
                    ucKatalogartikel.setFocus();
                    return true;
                }
                    // weiter zu Bez 2
                else if (tbBez.Text != "")
                {
                    tbBez2.Focus();
                    return true;
                }
            }
            else if (tbBez2.Focused)
            {
                dtbMenge.Focus();
            }
            else if (dtbMenge.Focused)
            {
                ucEinheitenPicker.Focus();
            }
            else if (dtbEzPreis.Focused)
            {
                dtbGPreis.Focus();
            }
            else if (buOK.Focused)
            {
                buAbbrechen.Focus();
            }
            else if (buAbbrechen.Focused)
            {
                buErweitert.Focus();
            }
            else if (buErweitert.Focused)
            {
                // Tag 1 means the extended part is shown, so focus goes to the purchase price box;
                // otherwise it wraps to the article picker.
                if ((int) buErweitert.Tag == 1)
                {
                    dtbEKPreis.Focus();
                }
                else
                {
                    ucKatalogartikel.setFocus();
                }
            }
            else if (ucEinheitenPicker.Focused)
            {
                dtbEzPreis.Focus();
            }
            else
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Setzt Serien- und Chargenbehandlung der Position anhand der Verwaltung des Basisartikels.
        /// </summary>
        private void UpdateSerialChargen()
        {
            if (ucKatalogartikel.Lieferantenartikel != null && ucKatalogartikel.Lieferantenartikel.Artikel != null)
            {
                BasisArtikel bsa = ucKatalogartikel.Lieferantenartikel.Artikel.BasisArtikel;
                if (so != null)
                {
                    so.ChargenBehandlung = (bsa.ChargenNrVerw == ChargenNrVerw.Keine) ? ChargenBehandlung.Keine : ChargenBehandlung.Ja;
                    so.SerialBehandlung = (bsa.SerienNrVerw == SerienNrVerw.Keine) ? SerialBehandlung.Keine : SerialBehandlung.Ja;
                }
                slpos.SerialChargenType = ((int) bsa.ChargenNrVerw << 4) | (int)bsa.SerienNrVerw;
            }
            else
            {
                if (so != null)
                {
                    so.ChargenBehandlung = ChargenBehandlung.Keine;
                    so.SerialBehandlung = SerialBehandlung.Keine;
                }
                slpos.SerialChargenType = 0;
            }
        }

        /// <summary>
        /// Copies the dialog into the position and its parts list and sets DialogResult to OK; both
        /// OK buttons and the save key run it.
        /// </summary>
        private void buOK_Click(object sender,System.EventArgs e)
        {
            // Warnen, wenn die Gesamtmenge der Einzelobjekte die Artikelmenge übersteigt
            if (slpos.Objekte != null)
            {
                // The quantity is compared by absolute value, e.g. objects totalling 5 against a
                // quantity of -3 leave a difference of 2 and block saving.
                decimal differenz = slpos.Objekte.GesamtMenge - System.Math.Abs(dtbMenge.Value);
                if (differenz > 0)
                {
                    // Resetting to None keeps the dialog open even when the save key already set
                    // OK, and the objects tab is shown so the surplus can be removed.
                    this.DialogResult = DialogResult.None; 
                    tabControl1.SelectedIndex = 1;
                    System.Windows.Forms.Application.DoEvents();
                    // Whole differences print without decimals and others with three, e.g. 2 gives
                    // "2" and 1.5 gives "1.500"; only exactly "1" uses the singular message.
                    string strDifferenz = differenz % 1 == 0 ? differenz.ToString("F0") : differenz.ToString("F3");
                    string zusatz = strDifferenz == "1" ? Sprachtools.Translate("Bitte entfernen sie 1 überzähliges Objekt.") : Sprachtools.Translate("Bitte entfernen sie {0} überzählige Objekte.",new object[] {strDifferenz});
                    MessageBox.Show(this,Sprachtools.Translate("Die Gesamtmenge der Objekte ist größer als die Menge des Artikels.\r{0}",new object[] {zusatz}) ,Sprachtools.S_Achtung ,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    return;
                }
                // When the article has neither batch nor serial handling, any captured single
                // objects are dropped.
                if (slpos.SerialChargenType == 0)
                {
                    so.Clear();
                }
            }

            if (dtbMenge.Value != slpos.Menge)	   //Testung nach Änderung der Menge
            {
                slpos.Menge = dtbMenge.Value;
            }

            if(preisProMenge != slpos.MengeProPreis)
            {
                slpos.MengeProPreis = preisProMenge;
            }

            // If the rounded derived price still matches the box, skPreis keeps its unrounded
            // value; only a differing box value is taken as a user edit.
            if (FMath.Round(skPreis, ep_nks) != dtbEKPreis.Value)	   //Testung nach Änderung des EK-Preises
            {
                skPreis = dtbEKPreis.Value;
            }

            if (slpos.EkPreis != skPreis)
            {
                slpos.EkPreis = skPreis;
            }

            if (dtbEzPreis.Value != slpos.Einzelpreis)	   //Testung nach Änderung des Einzelpreises
            {
                slpos.Einzelpreis = dtbEzPreis.Value;
            }

            if (dtbGPreis.Value != slpos.Gesamtpreis)	//Testung nach Änderung des Gesamtpreises
            {
                slpos.Gesamtpreis = dtbGPreis.Value;
            }

            if (dtbRabatt.Value != slpos.Rabatt)	   //Testung nach Änderung des Rabatts
            {
                slpos.Rabatt = dtbRabatt.Value;
            }

            if (tbBez.Text != slpos.Bezeichnung)	   //Testung nach Änderung der ersten TextZeile
            {
                slpos.Bezeichnung = tbBez.Text;
            }

            if (tbBez2.Text != slpos.Beschreibung)	   //Testung nach Änderung der zweiten TextZeile
            {
                slpos.Beschreibung = tbBez2.Text;
            }

            if (tbBemerkungen.Text != slpos.Beschreibung2)	   //Testung 3. TextZeile
            {
                slpos.Beschreibung2 = tbBemerkungen.Text;
            }


            // Without a selected article the position becomes free text: id -1 and article number,
            // wage minutes, serial code and drawing number are cleared.
            if (ucKatalogartikel.Lieferantenartikel == null)
            {
                slpos.ArtikelID = -1;
                slpos.Artikelnummer = "";
                slpos.EzLohnminuten = 0;
                slpos.SerialChargenType = 0;
                slpos.ZeichnungsNummer = "";
            }
            else
            {
                Lieferantenkatalog artikel = ucKatalogartikel.Lieferantenartikel;

                slpos.ArtikelID = artikel.ID;
                // The order number is only a default here; a non-empty article number typed into
                // tbNr replaces it further down.
                slpos.Artikelnummer = artikel.Bestellnummer;
                slpos.EzLohnminuten = artikel.Lohnminuten;
                slpos.ZeichnungsNummer = artikel.Zeichnungsnummer;

                UpdateSerialChargen();
            }


            slpos.WaWiEinheit = ucEinheitenPicker.WaWiEinheit;

            if (tbNr.Text != slpos.Artikelnummer && tbNr.Text != "")
            {
                slpos.Artikelnummer = tbNr.Text;
            }

            // Drawing version and date are always cleared because a catalog article carries none.
            slpos.ZeichnungsVersion = "";
            slpos.ZeichnungsDatum = null;

            if (slpos.KostenstelleID != kostenstellePicker.KostenstelleID)
            {
                slpos.KostenstelleID = kostenstellePicker.KostenstelleID;
            }

            if (slpos.KostentraegerID != kostenträgerPicker.KostenstelleID)
            {
                slpos.KostentraegerID = kostenträgerPicker.KostenstelleID;
            }

            if (slpos.StSchl_VK != steuerschlüsselPicker.StSchlID)
            {
                slpos.StSchl_VK = steuerschlüsselPicker.StSchlID;
            }

            Stückliste stklst = slpos.Stückliste; // just a reference, not a clone
            // The combo box index is used directly as the id for the batch and serial default
            // lookups, mirroring the cast used when loading.
            stklst.SL_ChargenVorgabe = ChargenVorgabe.GetByID(posObjCtrl.cobChargenVorgabe.SelectedIndex);
            stklst.SL_SerialVorgabe = SerialVorgabe.GetByID(posObjCtrl.cobSerialVorgabe.SelectedIndex);
            stklst.SL_ChargenAddon = Convert.ToInt32(posObjCtrl.tbChargeAddonStellen.Value);
            stklst.SL_SerialAddon = Convert.ToInt32(posObjCtrl.tbSerialAddonStellen.Value);

            // With no storage place chosen the position's storage place id is set to 0.
            if (lagerPicker.Lagerplatz != null)
            {
                if (slpos.LagerplatzID != lagerPicker.Lagerplatz.ID)
                {
                    slpos.LagerplatzID = lagerPicker.Lagerplatz.ID;
                }
            }
            else if (slpos.LagerplatzID != 0) 
            {
                slpos.LagerplatzID = 0;
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Saves whether the extended view was open for the next dialog; on the objects tab the Tag
        /// was forced to 1, so the value stored in erw before the switch is used.
        /// </summary>
        private void Edit_Katalogartikel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.tabControl1.SelectedIndex == 1)
            {
                Edit_Form.EditArtikelExtended = ((erw == 1));
            }
            else
            {
                Edit_Form.EditArtikelExtended = (((int) this.buErweitert.Tag) == 1);
            }
        }

        #region Tastatur

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Setting OK before calling the click handler lets the save key close the dialog
            // unless the handler resets it to None.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Save))
        	{
                this.DialogResult = DialogResult.OK;
               
                buOK.Focus();
                buOK_Click(this,System.EventArgs.Empty);
                return true;
            }

            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.XtraView))
            {
                this.buErweitert_Click(this, System.EventArgs.Empty);
                return true;
            }

            // After the base handling, the switch alone decides whether the key is reported as
            // handled.
            base.ProcessCmdKey(ref msg, keyData);
        	switch(keyData)
            {
            case Keys.Escape :
                this.DialogResult = DialogResult.Cancel;
                return true;
            case Keys.Left :
                if (buOK.Focused)
                {
                    buErweitert.Focus();
                }
                else
                    return false;
                break;
            case Keys.Right :
                if (buErweitert.Focused)
                {
                    buOK.Focus();
                }
                else if (buOK.Focused)
                {
                    buAbbrechen.Focus();
                }
                else
                    return false;
                break;
            case Keys.Down  :
                // Down only leaves the Erweitert button for the picker while the extended part is
                // collapsed (Tag 0).
                if (buErweitert.Focused && ((int) buErweitert.Tag) == 0)
                {
                    ucKatalogartikel.setFocus();
                }
                else
                    return false;
                break;

            case Keys.Tab:
                // From the buttons and the total price box Tab and Return keep their default
                // behaviour; elsewhere the custom focus order applies.
                if (buOK.Focused || buErweitert.Focused || buAbbrechen.Focused || dtbGPreis.Focused)
                    return false;
                return this.TAB_Tastentest();

            case Keys.Return :
                if (buOK.Focused || buErweitert.Focused || buAbbrechen.Focused || dtbGPreis.Focused)
                    return false;
                return this.TAB_Tastentest();
            default:
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Switching to the first tab restores the extension state saved in erw; switching away
        /// saves the current Tag into erw and forces the extended view open.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender,System.EventArgs e)
        {

            if ( tabControl1.SelectedIndex == 0)
            {
                if (this.erw != (int) this.buErweitert.Tag)
                    this.buErweitert_Click(this.tabControl1, new System.EventArgs());
            }
            else
            {
				this.erw = (int) this.buErweitert.Tag;                        
				if (this.erw != 1)
					this.buErweitert_Click(this.tabControl1, new System.EventArgs());
            }

            if (tabControl1.SelectedIndex == 1)
            {
				// Without a selected article the objects control is locked and nothing is loaded.
				if (this.ucKatalogartikel.Lieferantenartikel == null)
				{
					posObjCtrl.Protected = true; 
					return;
				}
				posObjCtrl.Protected = false;
                
				// The single objects are created once and attached to the position; later switches
				// only refresh their article and quantity before reloading.
				if (so == null)
				{
					so = new SingleObjects(slpos.Stückliste.SL_ID, slpos.ID, this.ucKatalogartikel.Lieferantenartikel.Artikel, dtbMenge.Value);
					slpos.Objekte = so;
				}
				else
				{
					so.Artikel =  this.ucKatalogartikel.Lieferantenartikel.Artikel;
					so.Menge = dtbMenge.Value;
				}

				UpdateSerialChargen();

				posObjCtrl.DefaultLagerplatz = lagerPicker.Lagerplatz;
				posObjCtrl.Laden(so);
            }

        }

        /// <summary>
        /// OK stays enabled while either a description is entered or the selected article has a
        /// non-empty order number.
        /// </summary>
        private void tbBez_TextChanged(object sender, System.EventArgs e)
        {
            if (tbBez.Text == "" && (ucKatalogartikel.Lieferantenartikel == null || ucKatalogartikel.Lieferantenartikel.Bestellnummer == ""))
            {
                buOK.Enabled = false;
            }
            else 
            {
                buOK.Enabled = true;
            }
        }

        /// <summary>
        /// Clearing the article number box refills it with the order number, so it is never empty
        /// while the selected article has one.
        /// </summary>
        private void tbNr_TextChanged(object sender, System.EventArgs e)
        {
            if (this.ucKatalogartikel.Lieferantenartikel != null &&  tbNr.Text == "" && this.ucKatalogartikel.Lieferantenartikel.Bestellnummer != "")
            {
                tbNr.Text = this.ucKatalogartikel.Lieferantenartikel.Bestellnummer;
            }
        }

        #region EinheitenSuchen

        private void ucEinheitenPicker_Suchen2(object sender,WindowsControlLibrary.SpecialControls.Einheiten.ArtikelEinheitenDlg AEDlg)
        {
          
            AEDlg.EkEinheit = null; // Getting the EK Unit is not safe here, bacause the user can choose a new VK Unit and the module will throw an exception due to wrong assumption. 

            // The search dialog starts from the position's current unit as sales unit and may be
            // edited.
            AEDlg.VkEinheit = this.ucEinheitenPicker.WaWiEinheit.Einheit;
            AEDlg.Protected = false;
        }

        #endregion

        /// <summary>
        /// Reacts to a change of the picked catalog article by reloading texts, unit, prices,
        /// accounting pickers and storage place; the first event after artikelchanging was set is
        /// swallowed.
        /// </summary>
        private void ucKatalogartikel_ArtikelAusgewählt(object sender, System.EventArgs e)
        {
            if (this.artikelchanging)
            {
                this.artikelchanging = false;
            }
            else
            {
                if (ucKatalogartikel.Lieferantenartikel == null)
                {
                    ucEinheitenPicker.SetzeEinheit(slpos.WaWiEinheit);
                    dtbLohnminuten.Value = 0.0M;

                    kostenstellePicker.KostenstelleID = daten.KostenstelleID;
                    kostenträgerPicker.KostenstelleID = daten.KostenträgerID;
                    steuerschlüsselPicker.StSchlID = daten.SteuerschlüsselID;

                    lagerPicker.Lagerplatz = null;

                    // The flag is set before clearing the picker so the selection event this
                    // assignment may raise is ignored instead of running this reset again.
                    this.artikelchanging = true;
                    this.ucKatalogartikel.Lieferantenartikel = null;
                    this.buOK.Enabled = false;
                    return;
                }
                // Load Lieferantenartikel
                Lieferantenkatalog lka = ucKatalogartikel.Lieferantenartikel;

                tbBez.Text = lka.Bezeichnung1;
                tbBez2.Text = lka.Bezeichnung2;
                tbNr.Text = lka.Bestellnummer;

                // A linked base article supplies its sales unit; otherwise the catalog article's
                // own unit is used.
                ucEinheitenPicker.SetzeEinheit((lka.Artikel != null) ? lka.Artikel.BasisArtikel.VkEinheit : lka.WaWiEinheit);
                this.SetEkUndVk();

                dtbLohnminuten.Value = lka.Lohnminuten;

                WaWi.Artikel.Artikelstamm.Artikel artColl = lka.Artikel;
                if (artColl != null)
                {
                    BasisArtikel bars = artColl.BasisArtikel;
                    kostenstellePicker.Kostenstelle = bars.Kostenstelle;
                    kostenträgerPicker.Kostenstelle = bars.Kostenträger;
                    steuerschlüsselPicker.Steuerschlüssel = bars.SteuerschlüsselVK;

					// Wage minutes of 0 on the catalog article fall back to the base article's
					// value.
					if (lka.Lohnminuten == 0.0M)
					{
						dtbLohnminuten.Value = bars.Lohnminuten;
					}
					
					// The storage place is taken from the base article default, then its temporary
					// default, and finally the standard store from the store setup.
					lagerPicker.Lagerplatz = bars.DefaultLager;

					if (lagerPicker.Lagerplatz == null)
					{
						lagerPicker.Lagerplatz = artColl.TempDefaultLager;
					}
                }

                if (lagerPicker.Lagerplatz == null)
				{
					lagerPicker.Lagerplatz = LagerEinrichtung.GetEinrichtung().Standardlager;
				}

                // SetEkUndVk already synchronised the old quantity, so this full calculation does
                // not derive the prices a second time.
                this.gPreisBerechnung(true);
                this.Update_LbEPMenge(true);
                buOK.Enabled = true;
            }
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;
        private ZephirLabel label13;

        /// <summary>
        /// Adds the catalog picker, article number box and label to the inherited layout and wires
        /// tab switching, both OK buttons, text changes, article selection and closing to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Edit_Katalogartikel));
            this.ucKatalogartikel = new WaWi.Artikel.Lieferantenkatalog.LieferantenartikelPicker();
            this.tbNr = new ZephirTextBox();
            this.label13 = new ZephirLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panelExtension.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(671, 382);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Size = new System.Drawing.Size(663, 354);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucKatalogartikel);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.tbNr);
            this.groupBox1.Size = new System.Drawing.Size(663, 354);
            this.groupBox1.Text = " Katalogartikel";
            this.groupBox1.Controls.SetChildIndex(this.ucEinheitenPicker, 0);
            this.groupBox1.Controls.SetChildIndex(this.tbNr, 0);
            this.groupBox1.Controls.SetChildIndex(this.label13, 0);
            this.groupBox1.Controls.SetChildIndex(this.ucKatalogartikel, 0);
            this.groupBox1.Controls.SetChildIndex(this.lbNegRohertrag, 0);
            this.groupBox1.Controls.SetChildIndex(this.label2, 0);
            this.groupBox1.Controls.SetChildIndex(this.dtbEzPreis, 0);
            this.groupBox1.Controls.SetChildIndex(this.dtbGPreis, 0);
            this.groupBox1.Controls.SetChildIndex(this.dtbRabatt, 0);
            this.groupBox1.Controls.SetChildIndex(this.dtbMenge, 0);
            this.groupBox1.Controls.SetChildIndex(this.tbBez2, 0);
            this.groupBox1.Controls.SetChildIndex(this.tbBez, 0);
            this.groupBox1.Controls.SetChildIndex(this.buOK, 0);
            this.groupBox1.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.groupBox1.Controls.SetChildIndex(this.buErweitert, 0);
            this.groupBox1.Controls.SetChildIndex(this.panelExtension, 0);
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            this.tbBez.TextChanged += new System.EventHandler(this.tbBez_TextChanged);
            
            // 
            // label2
            // 
            this.label2.Text = "Katalogart.";
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 24);
            this.tabPage4.Size = new System.Drawing.Size(663, 354);
            // 
            // btOK2
            // 
            this.btOK2.Location = new System.Drawing.Point(464, 314);
            this.btOK2.Click += new System.EventHandler(this.buOK_Click);
            // 
            // btCancel2
            // 
            this.btCancel2.Location = new System.Drawing.Point(553, 314);
            // 
            // posObjCtrl
            // 
            this.posObjCtrl.Size = new System.Drawing.Size(654, 296);
            // 
            // ucKatalogartikel
            // 
            this.ucKatalogartikel.ArtikelNummer = "";
            this.ucKatalogartikel.BezeichnungVisible = false;
            this.ucKatalogartikel.Lieferant = null;
            this.ucKatalogartikel.Lieferantenartikel = null;
            this.ucKatalogartikel.Location = new System.Drawing.Point(121, 24);
            this.ucKatalogartikel.Name = "ucKatalogartikel";
            this.ucKatalogartikel.Size = new System.Drawing.Size(108, 21);
            this.ucKatalogartikel.TabIndex = 197;
            this.ucKatalogartikel.AuswahlGeändert += new System.EventHandler(this.ucKatalogartikel_ArtikelAusgewählt);
            // 
            // tbNr
            // 
            this.tbNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNr.Location = new System.Drawing.Point(121, 48);
            this.tbNr.MaxLength = 32767;
            this.tbNr.Name = "tbNr";
            this.tbNr.Size = new System.Drawing.Size(108, 21);
            this.tbNr.TabIndex = 3;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(12, 49);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(76, 21);
            this.label13.TabIndex = 198;
            this.label13.Text = "Artikel-Nr.";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Edit_Katalogartikel
            // 
            this.ClientSize = new System.Drawing.Size(664, 387);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Edit_Katalogartikel";
            this.Text = "Stückliste: Katalogartikel";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Edit_Katalogartikel_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.panelExtension.ResumeLayout(false);
            this.panelExtension.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Article number box; buOK_Click writes its text into the position whenever it is
        /// non-empty and differs from the stored number.
        /// </summary>
        public ZephirTextBox tbNr;

    }
}
