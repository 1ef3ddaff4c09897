/*
 * Displays and edits one stock item record (a LagerEinzelobjekt) in a panel of text boxes, date
 * pickers and business-partner pickers. The record comes either from the search-result
 * constructor, which looks it up as stock, or from LoadObject, and ClearObjekt empties the panel
 * again. Each edit handler first ignores protected controls, then sets the modified flag and asks
 * a hosting SerialSuchFormular to refresh its buttons. Most handlers then write the new value
 * straight into the shown record, and with no record shown they reset the flag. SetProtectMode
 * switches the controls inside the group box between view and input mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using System.Collections;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Serials
{
	/// <summary>
	/// Summary description for SerialAnzeigePanel.
	/// </summary>
	public class SerialAnzeigePanel : WindowsControlLibrary.Base.ZephirUserControl
	{
		/// <summary>
		/// The record being shown and edited. Handlers write into this same object, so a caller
		/// holding it sees edits immediately. It is null after ClearObjekt or when the lookup found
		/// nothing.
		/// </summary>
		private LagerEinzelobjekt leo;
		/// <summary>
		/// Modified flag, set by the edit handlers and read or reset through Modified.
		/// </summary>
		private bool verändert=false;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WaWi.Geschäftspartner.KundenPicker ucKunde;
		private WaWi.Geschäftspartner.LieferantenPicker ucLieferant;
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
		private WaWi.Geschäftspartner.LieferantenPicker ucHersteller;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel laChargennummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbChargennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMenge;     
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Last mode passed to SetProtectMode. It starts as true, meaning view mode, but does not
		/// itself protect any control.
		/// </summary>
		private bool protect=true;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label9;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLeoMenge;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbZN;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbV;
        private WaWi.Artikel.Lagerverwaltung.LagerPicker ucLagerPicker;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
    
		/// <summary>
		/// When no user is logged on, construction stops right after InitializeComponent, which
		/// leaves labels untranslated and number formats at their designer defaults.
		/// </summary>
		public SerialAnzeigePanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			if(User.Current==null)
				return;

			Sprachtools.ControlÜbersetzen(this);
            // The format string is built from the configured decimal places. For example,
            // MengenangabenNKS 3 gives "n3", so 1234.5 shows as 1,234.500 in the current culture.
            tbLeoMenge.Format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();
            tbEK.Format = "n" + ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS.ToString();
			
			// The customer and supplier pickers share one spot, and only one of them is visible at
			// a time, chosen later by the storage location.
			if(User.Current!=null)
				ucKunde.Location=ucLieferant.Location;
		}
		
		/// <summary>
		/// Loads the record matching a search result's article, serial, batch, drawing number and
		/// version, looked up as stock (LEOTyp.Bestand). The user parameter is not read here.
		/// </summary>
		public SerialAnzeigePanel(SuchergebnisObjekt seo, User user)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			if(User.Current==null)
				return;

			Sprachtools.ControlÜbersetzen(this);

			ucKunde.Location=ucLieferant.Location;
			
            tbEK.Format = "n" + ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS.ToString();

			if(seo!=null)
			{							
                // Stays null when there is no match, and the fields then keep their designer
                // values.
                leo = LagerEinzelobjekt.Suchen(seo.Artikel, seo.Serial, seo.Charge, seo.Zeichnungsnummer, seo.Version, LEOTyp.Bestand);
				if(leo!=null)
				{
					// leo is already set, so TextChanged events raised by these assignments write
					// the same values back into it and, for controls that are not protected, mark
					// the panel modified.
					tbBemerkungen.Text=leo.Bemerkungen;
					tbBezeichnung.Text=leo.Bezeichnung;
					dateEinkauf.ZephirValue=leo.EinkaufsDatum;
					dateVerfall.ZephirValue=leo.VerfallsDatum;
					dateHerstellung.ZephirValue=leo.HerstellungsDatum;
					tbEK.Value=leo.EKP;
                    tbLeoMenge.Value=leo.Menge;

                    // Lage suchen	
                    ucLagerPicker.Lagerplatz = LagerManager.GetLagerPlatzEx(leo.LagerplatzID);
   
                    // A customer-provided storage location shows the customer picker in place of
                    // the supplier picker and relabels the shared label. Otherwise the supplier
                    // picker is shown. Visibility only flips when the other picker is the visible
                    // one, so a repeated load keeps the current state.
                    if (ucLagerPicker.Lagerplatz.IsKundenbeistellung)
                    {
                        ucKunde.Kunde = leo.BeistellKunde;

                        if (ucLieferant.Visible)
                        {
                            ucLieferant.Visible = false;
                            ucKunde.Visible = true;

                            ucKunde.Kunde = leo.BeistellKunde;
                            label8.Text = Sprachtools.Translate("Kunde");
                        }
                    }
                    else
                    {
                        ucLieferant.Lieferant = leo.Lieferant;

                        if (ucKunde.Visible)
                        {
                            ucKunde.Visible = false;
                            ucLieferant.Visible = true;

                            ucLieferant.Lieferant = leo.Lieferant;
                            label8.Text = Sprachtools.Translate("Lieferant");
                        }
                    }

					ucHersteller.Lieferant=leo.Hersteller;
					tbSeriennummer.Text=leo.Serial;
					tbChargennummer.Text=leo.Charge;
					tbZN.Text=leo.Zeichnungsnummer;
					tbV.Text=leo.Version;
				}
			}
            // The quantity format is applied here, after the values have been loaded.
            tbLeoMenge.Format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();
		}
		
		/// <summary>
		/// Setzt alle Controls auf Protect. Sorgt für richtige Ansicht im View-Modus
		/// </summary>
		public void SetProtectMode(ArrayList exclude, bool mode)
		{
			// With an exclude list, the listed controls keep their current protection state.
			if(exclude!=null)
			{
				// Controls[0] is the group box, the only direct child added by
				// InitializeComponent. Only its direct children are visited, not controls nested
				// further inside them.
				foreach(Control akt in Controls[0].Controls)
				{
					if(!CheckIfExclude(akt, exclude) && akt is WindowsControlLibrary.IProtectableControl)
						(akt as WindowsControlLibrary.IProtectableControl).Protected=mode;
				}
			}
			else
			{
				foreach(Control akt in Controls[0].Controls)
				{
					if(akt is WindowsControlLibrary.IProtectableControl)
						(akt as WindowsControlLibrary.IProtectableControl).Protected=mode;
				}
			}

			protect=mode;

			if(!protect) // dann ist Eingabemodus -> // Focus setzen, nachdem Eingabemodus aktiv ist.
				tbSeriennummer.Focus();
		}
		
		/// <summary>
		/// Linear search by reference that returns true if akt is one of the listed controls.
		/// </summary>
		private bool CheckIfExclude(Control akt, ArrayList exclude)
		{
			foreach(Control search in exclude)
			{
				if(search==akt)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Die Erfassungsmaske mit einem Objekt füllen.
		/// </summary>
		public void LoadObject(LagerEinzelobjekt obj)
		{
			// leo is assigned before the fields, so the TextChanged handlers triggered below write
			// back into obj. obj must not be null, because its members are read directly.
			leo=obj;
			tbBemerkungen.Text=obj.Bemerkungen;
			tbBezeichnung.Text=obj.Bezeichnung;
			dateEinkauf.ZephirValue=obj.EinkaufsDatum;
			dateVerfall.ZephirValue=obj.VerfallsDatum;
			dateHerstellung.ZephirValue=obj.HerstellungsDatum;
			tbEK.Value=obj.EKP;
			tbLeoMenge.Value=obj.Menge;
            // The location is looked up by the record's LagerplatzID. Its IsKundenbeistellung flag
            // decides between the customer and supplier picker, as in the search-result
            // constructor.
            ucLagerPicker.Lagerplatz = LagerManager.GetLagerPlatzEx(leo.LagerplatzID);    

            if (ucLagerPicker.Lagerplatz.IsKundenbeistellung)                
            {
                ucKunde.Kunde = leo.BeistellKunde;

                if (ucLieferant.Visible)
                {
                    ucLieferant.Visible = false;
                    ucKunde.Visible = true;
                    label8.Text = Sprachtools.Translate("Kunde");
                }
            }
            else
            {
                // Only the picker matching the location is assigned, so the other one keeps any
                // selection left from an earlier LoadObject call.
                ucLieferant.Lieferant = leo.Lieferant;

                if (ucKunde.Visible)
                {
                    ucKunde.Visible = false;
                    ucLieferant.Visible = true;
                    label8.Text = Sprachtools.Translate("Lieferant");
                }
            }

			ucHersteller.Lieferant=obj.Hersteller;
			tbSeriennummer.Text=obj.Serial;
			tbChargennummer.Text=obj.Charge;
            tbZN.Text = obj.Zeichnungsnummer;
            tbV.Text = obj.Version;
		}

		public void ClearObjekt()
		{
			// Drawing number and version boxes are cleared too. Because leo is null from now on,
			// later edits do not mark the panel as modified.
			leo=null;
			tbBemerkungen.Text="";
			tbBezeichnung.Text="";
			dateEinkauf.ZephirValue=null;
			dateVerfall.ZephirValue=null;
			dateHerstellung.ZephirValue=null;
			tbEK.Value=0M;
            tbLeoMenge.Value = 0M;
			ucKunde.Kunde=null;
			ucLieferant.Lieferant=null;
			ucHersteller.Lieferant=null;
            ucLagerPicker.Lagerplatz = null;
			tbSeriennummer.Text="";
			tbChargennummer.Text="";
            tbZN.Text = "";
            tbV.Text = "";
			// This reset comes last because the date ContentChanged handlers, raised by clearing
			// the pickers above, set the flag without checking leo.
			verändert=false;
		}

		/// <summary>
		/// Baut die Buttons im Themenfenster um.
		/// </summary>
		private void SetButtons()
		{
			// OK- und Abbrechen-Butons freigeben
			SerialSuchFormular so = this.FindForm() as SerialSuchFormular;

			// Buttons are refreshed only when the panel sits on a SerialSuchFormular; elsewhere
			// this does nothing.
			if(so!=null)
				so.SetButtons();
		}

		#region Eigenschaften
		/// <summary>
		/// Gibt zurück, ob die Daten geändert wurden.
		/// </summary>
		public bool Modified
		{
			// Lets the host clear or set the flag directly.
			set
			{
				verändert=value;
			}
			get{return verändert;}
		}

		/// <summary>
		/// Gibt das Leo, welches gerade angezeigt wird zurück.
		/// </summary>
		public LagerEinzelobjekt Leo
		{
			get{return leo;}
		}

		public bool Protect
		{
			get{return protect;}
		}

		public WindowsControlLibrary.BaseControls.ZephirTextBox Bemerkungen
		{
			get{return tbBemerkungen;}
		}

		public WindowsControlLibrary.BaseControls.ZephirTextBox Serie
		{
			get{return tbSeriennummer;}
		}

		/// <summary>
		/// Returns a new empty list on every call, so additions never carry over. Passing it to
		/// SetProtectMode affects every protectable control in the group box.
		/// </summary>
		public ArrayList Exclude
		{
			get{return new ArrayList();}
		}
		#endregion

		#region Ereignisbehandlung
		/// <summary>
		/// Shared pattern of the edit handlers: ignore while protected, mark modified, refresh the
		/// host buttons and copy the text into leo. With no record, the flag is cleared again,
		/// although SetButtons has already run while it was set.
		/// </summary>
		private void tbSeriennummer_TextChanged(object sender, System.EventArgs e)
		{
			if(tbSeriennummer.Protected==true)
				return;

			verändert=true;
			SetButtons();

            if (leo != null)
                leo.Serial = tbSeriennummer.Text;
            else
                verändert = false;
		}

		private void tbChargennummer_TextChanged(object sender, System.EventArgs e)
		{
			if(tbChargennummer.Protected==true)
				return;

			verändert=true;
			SetButtons();

            if (leo != null)
                leo.Charge = tbChargennummer.Text;
            else
                verändert = false;
		}

        private void tbZN_TextChanged(object sender, System.EventArgs e)
        {
            if (tbZN.Protected == true)
                return;

            verändert = true;
            SetButtons();

            if (leo != null)
                leo.Zeichnungsnummer = tbZN.Text;
            else
                verändert = false;
        }

        private void tbV_TextChanged(object sender, System.EventArgs e)
        {
            if (tbV.Protected == true)
                return;

            verändert = true;
            SetButtons();

            if (leo != null)
                leo.Version = tbV.Text;
            else
                verändert = false;
        }

		private void tbBezeichnung_TextChanged(object sender, System.EventArgs e)
		{
			if(tbBezeichnung.Protected==true)
				return;

			verändert=true;
			SetButtons();

            if (leo != null)
				leo.Bezeichnung=tbBezeichnung.Text;
            else
                verändert = false;
		}

		private void tbBemerkungen_TextChanged(object sender, System.EventArgs e)
		{
			if(tbBemerkungen.Protected==true)
				return;

			verändert=true;
			SetButtons();

            if (leo != null)
				leo.Bemerkungen=tbBemerkungen.Text;
            else
                verändert = false;
		}

		/// <summary>
		/// The date is copied into leo only on Leave, and only when the picker accepts the input.
		/// The ContentChanged handler just marks the panel modified.
		/// </summary>
		private void dateHerstellung_Leave(object sender, System.EventArgs e)
		{
            if (dateHerstellung.Protected == true)
				return;

			if(!dateHerstellung.ValidateAndAcceptChanges())
				return;

			if(leo!=null)
				leo.HerstellungsDatum=dateHerstellung.ZephirValue;
            else
                verändert = false;
		}

		/// <summary>
		/// Unlike the text handlers, this one does not check leo, so the flag stays set even when
		/// no record is shown.
		/// </summary>
		private void dateHerstellung_ContentChanged(object sender, System.EventArgs e)
		{
			if(dateHerstellung.Protected==true)
				return;

			verändert=true;
			SetButtons();
		}

		private void dateVerfall_Leave(object sender, System.EventArgs e)
		{
            if (dateVerfall.Protected == true)
				return;

			if(!dateVerfall.ValidateAndAcceptChanges())
				return;

			if(leo!=null)
				leo.VerfallsDatum=dateVerfall.ZephirValue;
            else
                verändert = false;
		}

		private void dateVerfall_ContentChanged(object sender, System.EventArgs e)
		{
			if(dateVerfall.Protected==true)
				return;

			verändert=true;
			SetButtons();
		}

		private void dateEinkauf_Leave(object sender, System.EventArgs e)
		{
            if (dateEinkauf.Protected == true)
				return;

			if(!dateEinkauf.ValidateAndAcceptChanges())
				return;

			if(leo!=null)
				leo.EinkaufsDatum=dateEinkauf.ZephirValue;
            else
                verändert = false;
		}

		private void dateEinkauf_ContentChanged(object sender, System.EventArgs e)
		{
			if(dateEinkauf.Protected==true)
				return;

			verändert=true;
			SetButtons();
		}

		/// <summary>
		/// The box's decimal Value is copied rather than its raw text, so leo receives the parsed
		/// number.
		/// </summary>
		private void tbEK_TextChanged(object sender, System.EventArgs e)
		{
			if(tbEK.Protected==true)
				return;

			verändert=true;
			SetButtons();

            if (leo != null)
				leo.EKP=tbEK.Value;
            else
                verändert = false;
		}

		/// <summary>
		/// Customer picker edits go to BeistellKunde, while supplier picker edits go to Lieferant
		/// in the handler below.
		/// </summary>
		private void ucKunde_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(ucKunde.Protected==true)
				return;

			verändert=true;
			SetButtons();

			if(leo!=null)
				leo.BeistellKunde=ucKunde.Kunde;
            else
                verändert = false;
		}

		private void ucLieferant_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(ucLieferant.Protected==true)
				return;

			verändert=true;
			SetButtons();

			if(leo!=null)
				leo.Lieferant=ucLieferant.Lieferant;
            else
                verändert = false;
		}

		/// <summary>
		/// The manufacturer uses a supplier picker, so its Lieferant property is stored as the
		/// record's Hersteller.
		/// </summary>
		private void ucHersteller_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(ucHersteller.Protected==true)
				return;

			verändert=true;
			SetButtons();

            if (leo != null)
				leo.Hersteller=ucHersteller.Lieferant;
            else
                verändert = false;
		}
		#endregion

		#region Von WindowsControlLib. generierter Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal. The base call then
            // disposes the control and its child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Von WindowsControlLib. generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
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
            this.ucLagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbV = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbZN = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbLeoMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ucKunde = new WaWi.Geschäftspartner.KundenPicker();
            this.ucLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
            this.ucHersteller = new WaWi.Geschäftspartner.LieferantenPicker();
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
            this.tbSeriennummer.MaxLength = 32767;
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
            this.tbEK.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEK.Location = new System.Drawing.Point(114, 188);
            this.tbEK.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbEK.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbEK.Name = "tbEK";
            this.tbEK.Size = new System.Drawing.Size(139, 21);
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
            this.tbBezeichnung.MaxLength = 32767;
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
            this.label2.Location = new System.Drawing.Point(208, 124);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 21);
            this.label2.TabIndex = 31;
            this.label2.Text = "Verfall";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(380, 124);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 21);
            this.label1.TabIndex = 38;
            this.label1.Text = "Einkauf";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateHerstellung
            // 
            this.dateHerstellung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateHerstellung.Location = new System.Drawing.Point(114, 124);
            this.dateHerstellung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateHerstellung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateHerstellung.Name = "dateHerstellung";
            this.dateHerstellung.Size = new System.Drawing.Size(88, 21);
            this.dateHerstellung.TabIndex = 2;
            this.dateHerstellung.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateHerstellung.Uhrzeitmöglich = false;
            this.dateHerstellung.ContentChanged += new System.EventHandler(this.dateHerstellung_ContentChanged);
            this.dateHerstellung.Leave += new System.EventHandler(this.dateHerstellung_Leave);
            // 
            // dateVerfall
            // 
            this.dateVerfall.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVerfall.Location = new System.Drawing.Point(286, 124);
            this.dateVerfall.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVerfall.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateVerfall.Name = "dateVerfall";
            this.dateVerfall.Size = new System.Drawing.Size(88, 21);
            this.dateVerfall.TabIndex = 3;
            this.dateVerfall.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateVerfall.Uhrzeitmöglich = false;
            this.dateVerfall.ContentChanged += new System.EventHandler(this.dateVerfall_ContentChanged);
            this.dateVerfall.Leave += new System.EventHandler(this.dateVerfall_Leave);
            // 
            // dateEinkauf
            // 
            this.dateEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEinkauf.Location = new System.Drawing.Point(449, 123);
            this.dateEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEinkauf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateEinkauf.Name = "dateEinkauf";
            this.dateEinkauf.Size = new System.Drawing.Size(88, 21);
            this.dateEinkauf.TabIndex = 4;
            this.dateEinkauf.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateEinkauf.Uhrzeitmöglich = false;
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
            this.tbChargennummer.MaxLength = 32767;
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
            this.zephirLabel2.Location = new System.Drawing.Point(390, 89);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(57, 21);
            this.zephirLabel2.TabIndex = 53;
            this.zephirLabel2.Text = "Version";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.tbV.MaxLength = 32767;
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
            this.tbZN.MaxLength = 32767;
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
            this.tbLeoMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.label9.Location = new System.Drawing.Point(321, 188);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(119, 21);
            this.label9.TabIndex = 49;
            this.label9.Text = "Menge";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucKunde
            // 
            this.ucKunde.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucKunde.AnsprechpartnerPflicht = false;
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(114, 221);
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
		#endregion
	}
}
