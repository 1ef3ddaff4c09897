/*
 * Shows one stock item (a LagerEinzelobjekt) in a form of text boxes, date pickers and pickers,
 * and writes each edit straight back into that object. The item is loaded either by the
 * search-result constructor, which looks it up, or by LoadObject, and ClearObjekt drops it. Change
 * handlers react only while the sending control is unprotected. They raise the modified flag, ask
 * a hosting SerialSuchFormular to refresh its buttons, and copy the new value into the held
 * object. SetProtectMode switches the controls between read-only and editable, so whether loading
 * values marks the panel as modified depends on the protection state at that moment.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using KundenModul;
using LieferantenModul;
using LagerModul;
using Stammdaten;


namespace ArtikelModul
{
    /// <summary>
    /// Zusammenfassung für Serialanzeigepanel.
    /// </summary>
    public class SerialAnzeigePanel : ZephirUserControl
    {
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSeriennummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSeriennummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private KundenModul.KundenPicker ucKunde;
        private LieferantenModul.LieferantenPicker ucLieferant;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEK;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateHerstellung;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVerfall;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateEinkauf;
        private LieferantenModul.LieferantenPicker ucHersteller;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel laChargennummer;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbChargennummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMenge;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label9;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLeoMenge;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbZN;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbV;
        private LagerModul.LagerPicker ucLagerPicker;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The item being shown, or null when none was found, none was loaded, or ClearObjekt ran;
        /// every change handler writes into this instance directly.
        /// </summary>
        LagerEinzelobjekt leo;
        /// <summary>
        /// Set to true by any change handler whose control is unprotected, and reset to false when
        /// no item is held and by ClearObjekt; callers can read or overwrite it through Modified.
        /// </summary>
        bool verändert=false;
        /// <summary>
        /// Holds the last mode passed to SetProtectMode; its starting value of true does not by
        /// itself protect any control.
        /// </summary>
        bool protect=true;

        public bool Modified 
        {
            get{return verändert;}
            set{verändert=value;}
        }

        public LagerEinzelobjekt Leo
        {
            get
            {
                return leo;
            }
        }

        public bool Protect
        {
            get{return protect;}
        }

        public ZephirTextBox Bemerkungen
        {
            get{return tbBemerkungen;}
        }

        public ZephirTextBox Serie
        {
            get{return tbSeriennummer;}
        }

        /// <summary>
        /// Builds a new, empty list on every read, so passing it to SetProtectMode protects or
        /// unprotects every protectable control, just as a null list would.
        /// </summary>
        public ArrayList Exclude
        {
            get 
            {
                ArrayList exclude = new ArrayList();
                return exclude;
            }
        }




        /// <summary>
        /// Designer constructor: no item is loaded, so leo stays null and the handlers reset the
        /// modified flag after any edit.
        /// </summary>
        public SerialAnzeigePanel()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            // The quantity format takes its decimal places from the settings; for example,
            // MengenangabenNKS of 3 gives the format "n3".
            tbLeoMenge.Format="n"+ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();


            if (!DesignMode)
            {
                // Puts the customer picker in the supplier picker's place, so the two share one
                // slot and the loading code shows only one of them at a time.
                ucKunde.Location=ucLieferant.Location;
            }
        }

        /// <summary>
        /// Looks up the item from the key fields of a search result; if seo is null or the lookup
        /// finds nothing, every field keeps its designer value and leo stays null.
        /// </summary>
        public SerialAnzeigePanel(SuchergebnisObjekt seo, User user)
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            ucKunde.Location=ucLieferant.Location;

            if (seo!=null)
            {
                // The lookup key is article, serial, batch, drawing number and version, in that
                // order.
                leo=LagerEinzelobjekt.Suchen(seo.Artikel,seo.Serial,seo.Charge,
                    seo.Zeichnungsnummer,seo.Version);

                if (leo!=null)
                {
                    tbBemerkungen.Text=leo.Bemerkungen;
                    tbBezeichnung.Text=leo.Bezeichnung;
                    dateEinkauf.ZephirValue=leo.EinkaufsDatum;
                    dateVerfall.ZephirValue=leo.VerfallsDatum;
                    dateHerstellung.ZephirValue=leo.HerstellungsDatum;
                    tbEK.Value=leo.EKP;
                    // The quantity is shown only: the box is read-only and protected, and it has
                    // no change handler, so it is never written back.
                    tbLeoMenge.Value=leo.Menge;

                    // The stock location is resolved from the item's location id, and the next
                    // line reads IsKundenbeistellung from it, so this lookup must return a
                    // location.
                    ucLagerPicker.Lagerplatz=LagerManager.GetLagerPlatzEx(leo.LagerplatzID);

                    // A customer-provided stock location shows the customer picker in the shared
                    // slot and relabels it "Kunde"; otherwise the supplier picker is shown and
                    // labelled "Lieferant". The visibility swap runs only when the other picker is
                    // the one showing, so a repeated load leaves the slot unchanged.
                    if (ucLagerPicker.Lagerplatz.IsKundenbeistellung==true)
                    {
                        ucKunde.Kunde=leo.BeistellKunde;
                        if (ucLieferant.Visible == true)
                        {
                            ucLieferant.Visible = false;
                            ucKunde.Visible = true;
                            ucKunde.Kunde = leo.BeistellKunde;
                            label8.Text = "Kunde";
                        } 
                    }
                    else
                    {
                        ucLieferant.Lieferant = leo.Lieferant;
                        if (ucKunde.Visible == true)
                        {
                            ucKunde.Visible = false;
                            ucLieferant.Visible = true;
                            ucLieferant.Lieferant = leo.Lieferant;
                            label8.Text = "Lieferant";
                        }
                    }

                    ucHersteller.Lieferant=leo.Hersteller;
                    tbSeriennummer.Text=leo.Serial;
                    tbChargennummer.Text=leo.Charge;
                    tbZN.Text=leo.Zeichnungsnummer;
                    tbV.Text=leo.Version;
                }
            }

            // The quantity format is set here after the values are loaded, whereas the
            // parameterless constructor sets it before.
            tbLeoMenge.Format="n"+ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();
        }


        /// <summary>
        /// Loads the given item into the fields; obj must not be null because its properties are
        /// read at once.
        /// </summary>
        public void LoadObject(LagerEinzelobjekt obj)
        {
            // The item is stored before the fields are filled, so change handlers fired by these
            // assignments write into the new item, not into the previous one.
            leo=obj;

            tbBemerkungen.Text=obj.Bemerkungen;
            tbBezeichnung.Text=obj.Bezeichnung;
            dateEinkauf.ZephirValue=obj.EinkaufsDatum;
            dateVerfall.ZephirValue=obj.VerfallsDatum;
            dateHerstellung.ZephirValue=obj.HerstellungsDatum;
            tbEK.Value=obj.EKP;
            tbLeoMenge.Value=obj.Menge;

            ucLagerPicker.Lagerplatz=LagerManager.GetLagerPlatzEx(leo.LagerplatzID);

            // The same customer/supplier choice as in the search-result constructor; the picker
            // that is hidden keeps whatever value it held before.
            if (ucLagerPicker.Lagerplatz.IsKundenbeistellung==true)
            {
                ucKunde.Kunde=leo.BeistellKunde;
                if (ucLieferant.Visible == true)
                {
                    ucLieferant.Visible = false;
                    ucKunde.Visible = true;
                    label8.Text = "Kunde";
                } 
            }
            else
            {
                ucLieferant.Lieferant = leo.Lieferant;
                if (ucKunde.Visible == true)
                {
                    ucKunde.Visible = false;
                    ucLieferant.Visible = true;
                    label8.Text = "Lieferant";
                }
            }

            ucHersteller.Lieferant=obj.Hersteller;
            tbSeriennummer.Text=obj.Serial;
            tbChargennummer.Text=obj.Charge;
            tbZN.Text=obj.Zeichnungsnummer;
            tbV.Text=obj.Version;
        }

        /// <summary>
        /// Empties the fields and drops the held item.
        /// </summary>
        public void ClearObjekt()
        {
            // Cleared first, so TextChanged events raised by emptying the fields cannot write
            // blank values into the item that was shown before.
            leo=null;

            tbBemerkungen.Text="";
            tbBezeichnung.Text="";
            dateEinkauf.ZephirValue=null;
            dateVerfall.ZephirValue=null;
            dateHerstellung.ZephirValue=null;
            tbEK.Value=0;
            tbLeoMenge.Value=0;
            ucKunde.Kunde=null;
            ucLieferant.Lieferant=null;
            ucHersteller.Lieferant=null;
            ucLagerPicker.Lagerplatz=null;
            tbSeriennummer.Text="";
            tbChargennummer.Text="";

            // Forced to false at the end, because the handlers may have raised the flag while the
            // fields were being emptied.
            verändert=false;
        }

        /// <summary>
        /// Sets Protected to mode on every IProtectableControl among the children of the first
        /// child control, which is the group box that InitializeComponent adds as the panel's only
        /// direct child. Controls listed in exclude are skipped, and a null list skips none.
        /// </summary>
        public void SetProtectMode(System.Collections.ArrayList exclude,bool mode)
        {
            
            if (exclude!=null)
            {
                // Only direct children of the group box are visited; controls nested deeper are
                // not reached.
                foreach(Control c in this.Controls[0].Controls)
                {
                    if (CheckIfExclude(c,exclude)==false && c is IProtectableControl)
                    {
                        (c as IProtectableControl).Protected=mode;
                    }
                }
            }
            else
            {
                foreach (Control c in this.Controls[0].Controls)
                {
                    if (c is IProtectableControl)
                    {
                        (c as IProtectableControl).Protected = mode;
                    }
                }
            }

            protect=mode;

            // Unprotecting puts focus on the serial number box so editing can start there.
            if (protect==false)
            {
                tbSeriennummer.Focus();
            }


        }


        /// <summary>
        /// Matches by reference. Each entry must be a Control, because the foreach cast throws
        /// InvalidCastException for any other type.
        /// </summary>
        private bool CheckIfExclude(Control akt,ArrayList exclude)
        {
            foreach (Control c in exclude)
            {
                if (c==akt)
                    return true;
            }
            return false;

        }


        private void SetButtons()
        {
            // FindForm returns null while the panel is not on a form, and null is not a
            // SerialSuchFormular, so nothing happens until the panel is hosted by one.
            if (this.FindForm() is SerialSuchFormular)
            {
                ((SerialSuchFormular)this.FindForm()).SetButtons();
            }
        }

        #region Event Handler

        /// <summary>
        /// Like every text handler below, this raises the flag and refreshes the buttons before
        /// writing into the item. Without an item the flag is then reset, and the buttons get no
        /// second refresh.
        /// </summary>
        private void tbSeriennummer_TextChanged(object sender, System.EventArgs e)
        {
            if (tbSeriennummer.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.Serial=tbSeriennummer.Text;
                else
                    verändert=false;
            }
        }

        private void tbChargennummer_TextChanged(object sender, System.EventArgs e)
        {
            if (tbChargennummer.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.Charge=tbChargennummer.Text;
                else
                    verändert=false;
            }
        }

        private void tbZN_TextChanged(object sender, System.EventArgs e)
        {
            if (tbZN.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.Zeichnungsnummer=tbZN.Text;
                else
                    verändert=false;
            }        
        }

        private void tbV_TextChanged(object sender, System.EventArgs e)
        {
            if (tbV.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.Version=tbV.Text;
                else
                    verändert=false;
            }
        }

        private void tbBezeichnung_TextChanged(object sender, System.EventArgs e)
        {
            if (tbBezeichnung.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.Bezeichnung=tbBezeichnung.Text;
                else
                    verändert=false;
            }
        }

        private void tbBemerkungen_TextChanged(object sender, System.EventArgs e)
        {
            if (tbBemerkungen.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.Bemerkungen=tbBemerkungen.Text;
                else
                    verändert=false;
            }
        }


        /// <summary>
        /// The date is copied into the item only when focus leaves the picker, and only after
        /// ValidateAndAcceptChanges succeeds; an invalid entry returns early and leaves the item's
        /// date unchanged.
        /// </summary>
        private void dateHerstellung_Leave(object sender, System.EventArgs e)
        {
            if (dateHerstellung.Protected==false)
            {

                if (dateHerstellung.ValidateAndAcceptChanges()==false)
                {
                    return;
                }

                if (leo!=null)
                    leo.HerstellungsDatum=dateHerstellung.ZephirValue;
                else
                    verändert=false;
            }
        }

        /// <summary>
        /// Only raises the flag and refreshes the buttons; the value reaches the item later, in the
        /// Leave handler, so the flag can be true while the item still holds the old date.
        /// </summary>
        private void dateHerstellung_ContentChanged(object sender, System.EventArgs e)
        {
            if (dateHerstellung.Protected==false)
            {

                verändert = true;
                SetButtons();
            }
        }

        /// <summary>
        /// Same validate-then-copy pattern as the manufacturing date, for the expiry date.
        /// </summary>
        private void dateVerfall_Leave(object sender, System.EventArgs e)
        {
            if (dateVerfall.Protected==false)
            {

                if (dateVerfall.ValidateAndAcceptChanges()==false)
                {
                    return;
                }

                if (leo!=null)
                    leo.VerfallsDatum=dateVerfall.ZephirValue;
                else
                    verändert=false;
            }
        }

        private void dateVerfall_ContentChanged(object sender, System.EventArgs e)
        {
            if (dateVerfall.Protected==false)
            {

                verändert = true;
                SetButtons();
            }
        }

        /// <summary>
        /// Same validate-then-copy pattern, for the purchase date.
        /// </summary>
        private void dateEinkauf_Leave(object sender, System.EventArgs e)
        {
            if (dateEinkauf.Protected==false)
            {

                if (dateEinkauf.ValidateAndAcceptChanges()==false)
                {
                    return;
                }

                if (leo!=null)
                    leo.EinkaufsDatum=dateEinkauf.ZephirValue;
                else
                    verändert=false;
            }
        }

        private void dateEinkauf_ContentChanged(object sender, System.EventArgs e)
        {
            if (dateEinkauf.Protected==false)
            {

                verändert = true;
                SetButtons();
            }
        }

        /// <summary>
        /// Copies the parsed decimal Value rather than the raw text into the purchase price.
        /// </summary>
        private void tbEK_TextChanged(object sender, System.EventArgs e)
        {
            if (tbEK.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.EKP=tbEK.Value;
                else
                    verändert=false;
            }        
        }

        /// <summary>
        /// Writes to BeistellKunde, the field that the loading code reads for customer-provided
        /// locations.
        /// </summary>
        private void ucKunde_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (ucKunde.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.BeistellKunde=ucKunde.Kunde;
                else
                    verändert=false;
            }        
        }

        /// <summary>
        /// Writes to Lieferant; this picker and the customer picker share one slot, and only the
        /// visible one can be edited.
        /// </summary>
        private void ucLieferant_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (ucLieferant.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.Lieferant=ucLieferant.Lieferant;
                else
                    verändert=false;
            }        
        }

        /// <summary>
        /// The manufacturer uses a supplier picker, and its selection is stored in Hersteller.
        /// </summary>
        private void ucHersteller_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (ucHersteller.Protected==false)
            {

                verändert = true;
                SetButtons();

                if (leo!=null)
                    leo.Hersteller=ucHersteller.Lieferant;
                else
                    verändert=false;
            }        
        }

        #endregion

        #region Vom Programm generierter Code
        /// <summary>
        /// Die benutzten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer, while the base class is called in both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbSeriennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateHerstellung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateVerfall = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateEinkauf = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laChargennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbChargennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbV = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbZN = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbLeoMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ucLagerPicker = new LagerModul.LagerPicker();
            this.ucKunde = new KundenModul.KundenPicker();
            this.ucLieferant = new LieferantenModul.LieferantenPicker();
            this.ucHersteller = new LieferantenModul.LieferantenPicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSeriennummer
            // 
            this.tbSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSeriennummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbSeriennummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSeriennummer.Location = new System.Drawing.Point(114, 24);
            this.tbSeriennummer.Name = "tbSeriennummer";
            this.tbSeriennummer.Size = new System.Drawing.Size(423, 21);
            this.tbSeriennummer.TabIndex = 0;
            this.tbSeriennummer.TextChanged += new System.EventHandler(this.tbSeriennummer_TextChanged);
            // 
            // laSeriennummer
            // 
            this.laSeriennummer.Location = new System.Drawing.Point(8, 24);
            this.laSeriennummer.Name = "laSeriennummer";
            this.laSeriennummer.Size = new System.Drawing.Size(100, 21);
            this.laSeriennummer.TabIndex = 23;
            this.laSeriennummer.Text = "Seriennummer";
            this.laSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 221);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 21);
            this.label8.TabIndex = 40;
            this.label8.Text = "Lieferant";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.AcceptsReturn = true;
            this.tbBemerkungen.AcceptsTab = true;
            this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(114, 313);
            this.tbBemerkungen.MaxLength = 255;
            this.tbBemerkungen.Multiline = true;
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkungen.Size = new System.Drawing.Size(423, 125);
            this.tbBemerkungen.TabForwardHandling = false;
            this.tbBemerkungen.TabIndex = 10;
            this.tbBemerkungen.TextChanged += new System.EventHandler(this.tbBemerkungen_TextChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 156);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 21);
            this.label7.TabIndex = 33;
            this.label7.Text = "Bezeichnung";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEK
            // 
            this.tbEK.BackColor = System.Drawing.SystemColors.Window;
            this.tbEK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEK.Location = new System.Drawing.Point(114, 188);
            this.tbEK.MaxValue = new decimal(new int[] {
                                                           -727379969,
                                                           232,
                                                           0,
                                                           0});
            this.tbEK.MinValue = new decimal(new int[] {
                                                           -727379969,
                                                           232,
                                                           0,
                                                           -2147483648});
            this.tbEK.Name = "tbEK";
            this.tbEK.Size = new System.Drawing.Size(88, 21);
            this.tbEK.TabIndex = 6;
            this.tbEK.Value = new decimal(new int[] {
                                                        0,
                                                        0,
                                                        0,
                                                        131072});
            this.tbEK.TextChanged += new System.EventHandler(this.tbEK_TextChanged);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(114, 156);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(423, 21);
            this.tbBezeichnung.TabIndex = 5;
            this.tbBezeichnung.TextChanged += new System.EventHandler(this.tbBezeichnung_TextChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 188);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 21);
            this.label5.TabIndex = 35;
            this.label5.Text = "EK-Preis";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 313);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 21);
            this.label4.TabIndex = 44;
            this.label4.Text = "Bemerkungen";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 124);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 21);
            this.label3.TabIndex = 27;
            this.label3.Text = "Herstellung";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(235, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 21);
            this.label2.TabIndex = 31;
            this.label2.Text = "Verfall";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(394, 124);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 21);
            this.label1.TabIndex = 38;
            this.label1.Text = "Einkauf";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateHerstellung
            // 
            this.dateHerstellung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateHerstellung.Location = new System.Drawing.Point(114, 124);
            this.dateHerstellung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateHerstellung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateHerstellung.Name = "dateHerstellung";
            this.dateHerstellung.Size = new System.Drawing.Size(88, 22);
            this.dateHerstellung.TabIndex = 2;
            this.dateHerstellung.ContentChanged += new System.EventHandler(this.dateHerstellung_ContentChanged);
            this.dateHerstellung.Leave += new System.EventHandler(this.dateHerstellung_Leave);
            // 
            // dateVerfall
            // 
            this.dateVerfall.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateVerfall.Location = new System.Drawing.Point(286, 124);
            this.dateVerfall.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVerfall.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateVerfall.Name = "dateVerfall";
            this.dateVerfall.Size = new System.Drawing.Size(90, 22);
            this.dateVerfall.TabIndex = 3;
            this.dateVerfall.ContentChanged += new System.EventHandler(this.dateVerfall_ContentChanged);
            this.dateVerfall.Leave += new System.EventHandler(this.dateVerfall_Leave);
            // 
            // dateEinkauf
            // 
            this.dateEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateEinkauf.Location = new System.Drawing.Point(449, 123);
            this.dateEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEinkauf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateEinkauf.Name = "dateEinkauf";
            this.dateEinkauf.Size = new System.Drawing.Size(88, 22);
            this.dateEinkauf.TabIndex = 4;
            this.dateEinkauf.ContentChanged += new System.EventHandler(this.dateEinkauf_ContentChanged);
            this.dateEinkauf.Leave += new System.EventHandler(this.dateEinkauf_Leave);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 253);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 21);
            this.label11.TabIndex = 42;
            this.label11.Text = "Hersteller";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laChargennummer
            // 
            this.laChargennummer.Location = new System.Drawing.Point(8, 56);
            this.laChargennummer.Name = "laChargennummer";
            this.laChargennummer.Size = new System.Drawing.Size(56, 21);
            this.laChargennummer.TabIndex = 25;
            this.laChargennummer.Text = "Charge";
            this.laChargennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbChargennummer
            // 
            this.tbChargennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbChargennummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbChargennummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbChargennummer.Location = new System.Drawing.Point(114, 56);
            this.tbChargennummer.Name = "tbChargennummer";
            this.tbChargennummer.Size = new System.Drawing.Size(423, 21);
            this.tbChargennummer.TabIndex = 1;
            this.tbChargennummer.TextChanged += new System.EventHandler(this.tbChargennummer_TextChanged);
            // 
            // laMenge
            // 
            this.laMenge.Location = new System.Drawing.Point(8, 24);
            this.laMenge.Name = "laMenge";
            this.laMenge.Size = new System.Drawing.Size(88, 21);
            this.laMenge.TabIndex = 29;
            this.laMenge.Text = "Menge";
            this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucLagerPicker);
            this.groupBox1.Controls.Add(this.zephirLabel3);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.tbV);
            this.groupBox1.Controls.Add(this.tbZN);
            this.groupBox1.Controls.Add(this.tbLeoMenge);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.laSeriennummer);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbChargennummer);
            this.groupBox1.Controls.Add(this.laMenge);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.dateHerstellung);
            this.groupBox1.Controls.Add(this.dateVerfall);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.ucKunde);
            this.groupBox1.Controls.Add(this.ucLieferant);
            this.groupBox1.Controls.Add(this.ucHersteller);
            this.groupBox1.Controls.Add(this.tbBemerkungen);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.tbSeriennummer);
            this.groupBox1.Controls.Add(this.tbEK);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.laChargennummer);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dateEinkauf);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(540, 454);
            this.groupBox1.TabIndex = 48;
            this.groupBox1.TabStop = false;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(8, 283);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(67, 21);
            this.zephirLabel3.TabIndex = 54;
            this.zephirLabel3.Text = "Lager";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel2.Location = new System.Drawing.Point(394, 89);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(48, 21);
            this.zephirLabel2.TabIndex = 53;
            this.zephirLabel2.Text = "Version";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(8, 89);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(100, 21);
            this.zephirLabel1.TabIndex = 52;
            this.zephirLabel1.Text = "Zeichnung-Nr.";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbV
            // 
            this.tbV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbV.Location = new System.Drawing.Point(449, 89);
            this.tbV.Name = "tbV";
            this.tbV.Size = new System.Drawing.Size(88, 21);
            this.tbV.TabIndex = 51;
            this.tbV.TextChanged += new System.EventHandler(this.tbV_TextChanged);
            // 
            // tbZN
            // 
            this.tbZN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZN.Location = new System.Drawing.Point(114, 89);
            this.tbZN.Name = "tbZN";
            this.tbZN.Size = new System.Drawing.Size(270, 21);
            this.tbZN.TabIndex = 50;
            this.tbZN.TextChanged += new System.EventHandler(this.tbZN_TextChanged);
            // 
            // tbLeoMenge
            // 
            this.tbLeoMenge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLeoMenge.BackColor = System.Drawing.Color.Beige;
            this.tbLeoMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLeoMenge.Location = new System.Drawing.Point(443, 188);
            this.tbLeoMenge.MaxValue = new decimal(new int[] {
                                                                 1316134902,
                                                                 2328,
                                                                 0,
                                                                 65536});
            this.tbLeoMenge.MinValue = new decimal(new int[] {
                                                                 1316134902,
                                                                 2328,
                                                                 0,
                                                                 -2147418112});
            this.tbLeoMenge.Name = "tbLeoMenge";
            this.tbLeoMenge.Protected = true;
            this.tbLeoMenge.ProtectedSperre = true;
            this.tbLeoMenge.ReadOnly = true;
            this.tbLeoMenge.Size = new System.Drawing.Size(94, 21);
            this.tbLeoMenge.TabIndex = 8;
            this.tbLeoMenge.TabStop = false;
            this.tbLeoMenge.Value = new decimal(new int[] {
                                                              0,
                                                              0,
                                                              0,
                                                              131072});
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(389, 188);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 21);
            this.label9.TabIndex = 49;
            this.label9.Text = "Menge";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLagerPicker
            // 
            this.ucLagerPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucLagerPicker.LagerAuswahlAusInventur = true;
            this.ucLagerPicker.Location = new System.Drawing.Point(114, 283);
            this.ucLagerPicker.Name = "ucLagerPicker";
            this.ucLagerPicker.ProtectedSperre = true;
            this.ucLagerPicker.Size = new System.Drawing.Size(423, 21);
            this.ucLagerPicker.TabIndex = 55;
            // 
            // ucKunde
            // 
            this.ucKunde.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucKunde.AnsprechpartnerPflicht = false;
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(106, 212);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(423, 21);
            this.ucKunde.TabIndex = 9;
            this.ucKunde.Visible = false;
            this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucKunde_AuswahlGeändert);
            // 
            // ucLieferant
            // 
            this.ucLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucLieferant.InStaffelpreiseRabatte = false;
            this.ucLieferant.Location = new System.Drawing.Point(114, 221);
            this.ucLieferant.Name = "ucLieferant";
            this.ucLieferant.Size = new System.Drawing.Size(423, 21);
            this.ucLieferant.TabIndex = 9;
            this.ucLieferant.AuswahlGeändert += new System.EventHandler(this.ucLieferant_AuswahlGeändert);
            // 
            // ucHersteller
            // 
            this.ucHersteller.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucHersteller.InStaffelpreiseRabatte = false;
            this.ucHersteller.Location = new System.Drawing.Point(114, 253);
            this.ucHersteller.Name = "ucHersteller";
            this.ucHersteller.Size = new System.Drawing.Size(423, 21);
            this.ucHersteller.TabIndex = 9;
            this.ucHersteller.AuswahlGeändert += new System.EventHandler(this.ucHersteller_AuswahlGeändert);
            // 
            // SerialAnzeigePanel
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(488, 300);
            this.Controls.Add(this.groupBox1);
            this.Name = "SerialAnzeigePanel";
            this.Size = new System.Drawing.Size(540, 454);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
