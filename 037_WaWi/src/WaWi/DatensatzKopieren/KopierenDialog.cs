/*
 * Shows a dialog where the user chooses where a Personal, Kunden, Lieferant or Ansprechpartner
 * record should be copied. The constructor adapts the visible choices and texts to the record's
 * type. When the dialog closes with OK, OnClosing turns the checked radio button into a
 * KopierZiel. For contact targets it first asks for a host partner. KopieErstellen then fills one
 * of the three ziel fields through DatensatzKopierer, and OnClosing saves whichever field is set.
 * It can then open a form on the new record and close the source form.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner;
using FiBuModul.Base;

using PersonalModul;

#endregion

namespace WaWi.DatensatzKopieren
{
    public class KopierenDialog : ZephirDialog
	{
        #region Felder

        /// <summary>
        /// Only ever assigned from the parent's MdiParent.
        /// </summary>
        private Form mainWindow;
        private IDatensatz datensatz;
        /// <summary>
        /// Result fields set by KopieErstellen and read in the save step of OnClosing. For contact
        /// targets, zielGeschäftspartner holds the chosen host partner, not a copy.
        /// </summary>
        private Ansprechpartner zielAnsp;
        private Geschäftspartner.Geschäftspartner zielGeschäftspartner;
        private Personal zielPersonal;
        private Form parent;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Parent is the form showing the source record; it is closed or refocused once the copy is
        /// done.
        /// </summary>
        public KopierenDialog(Form Parent, IDatensatz Datensatz)
        {
            InitializeComponent();

            // With no logged-in user, the dialog keeps only its designer layout and datensatz,
            // parent and mainWindow stay null.
            if(WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;

            this.parent = Parent;
            this.datensatz = Datensatz;
            this.mainWindow = parent.MdiParent;

            this.AcceptButton = OkButton;

            string objName;
            
            // Each supported record type sets the focused option and the translated noun used in
            // the title and description. Any other type throws NotImplementedException, so the
            // dialog can't be built for it.
            if(datensatz is Kunden)
            {
                raPersonal.Visible = false;
                ActiveControl = raLieferanten;
                objName = Sprachtools.Translate("Kunde");
            

            }
            else if(datensatz is Lieferant)
            {
                raPersonal.Visible = false;
                ActiveControl = raKunden;
                objName = Sprachtools.Translate("Lieferant");
            }
            else if(datensatz is Personal) {
                // raPersonal stays visible only for Personal records, the sole branch that doesn't
                // hide it.
                ActiveControl = this.raPersonal;
                objName = Sprachtools.Translate("Mitarbeiter");
            }
            else if(datensatz is Ansprechpartner) {
                raPersonal.Visible = false;
                ActiveControl = raKunden;

                objName = Sprachtools.Translate("Ansprechpartner");
            }
            else {
                throw new NotImplementedException();
            }

            

            // Adding the copy to the record's own partner needs a Firma to add it to, which only
            // an Ansprechpartner supplies in OnClosing.
            if (!(datensatz is Ansprechpartner)) {
                raAlsAnspInDiesenGeschäftspartner.Visible = false;
            }

            this.Text = Sprachtools.Translate("{0} kopieren", objName);
            laBeschreibung.Text = Sprachtools.Translate("Wählen Sie das Ziel aus, wohin dieser {0} kopiert werden soll:", objName);
        }

        #endregion
    
        #region Private

        /// <summary>
        /// Maps the checked radio button to a KopierZiel, testing in this fixed order and returning
        /// the first checked one. It throws NotImplementedException when none is checked.
        /// </summary>
        private KopierZiel GetKopierZiel()
        {
            if(this.raPersonal.Checked) {
                return KopierZiel.Personal;
            }
            else if(this.raKunden.Checked) {
                return KopierZiel.Kunden;
            }
            else if(this.raKundenAnsprechpartner.Checked) {
                return KopierZiel.KundenAnsprechpartner;
            }
            else if(this.raLieferanten.Checked) {
                return KopierZiel.Lieferanten;
            }
            else if(this.raLieferantenAnsprechpartner.Checked) {
                return KopierZiel.LieferantenAnsprechpartner;
            }
            else if(this.raAlsAnspInDiesenGeschäftspartner.Checked) {
                return KopierZiel.AnsprechpartnerInAktuellemGeschäftspartner;
            }
            else {
                throw new NotImplementedException();
            }

        }

        /// <summary>
        /// Builds the copy without saving it and stores it in exactly one of zielPersonal,
        /// zielGeschäftspartner or zielAnsp, chosen by source type and Ziel. AnsprechpartnerHost is
        /// used only for contact targets. Combinations with no case throw NotImplementedException,
        /// which OnClosing catches and reports as unsupported.
        /// </summary>
        private void KopieErstellen(KopierZiel Ziel, Geschäftspartner.Geschäftspartner AnsprechpartnerHost)
        {
            if(datensatz is Personal) {
                Personal p = datensatz as Personal;
                switch(Ziel) {
                        
                    case KopierZiel.Kunden:
                        this.zielGeschäftspartner = DatensatzKopierer.Personal2Geschäftspartner(p, GeschäftspartnerTyp.Kunde);
                        break;
                    case KopierZiel.Lieferanten:
                        this.zielGeschäftspartner = DatensatzKopierer.Personal2Geschäftspartner(p, GeschäftspartnerTyp.Lieferant);
                        break;
                    // Both contact targets share one call; the host partner passed in already
                    // decides whether the contact lands at a customer or a supplier.
                    case KopierZiel.KundenAnsprechpartner:
                    case KopierZiel.LieferantenAnsprechpartner:
                        this.zielAnsp = DatensatzKopierer.Personal2Ansprechpartner(p, AnsprechpartnerHost);
                        break;
                    // Personal is the only source type with a Personal target.
                    case KopierZiel.Personal:
                        this.zielPersonal = DatensatzKopierer.Personal2Personal(p);
                        
                        break;
                    default:
                        throw new NotImplementedException();
                }

            } else if(datensatz is Geschäftspartner.Geschäftspartner) {
                Geschäftspartner.Geschäftspartner g = datensatz as Geschäftspartner.Geschäftspartner;

                switch(Ziel) {
                   
                    case KopierZiel.Kunden:
                        this.zielGeschäftspartner = DatensatzKopierer.Geschäftspartner2Geschäftspartner(g, GeschäftspartnerTyp.Kunde);
                        break;
                    case KopierZiel.Lieferanten:
                        this.zielGeschäftspartner = DatensatzKopierer.Geschäftspartner2Geschäftspartner(g, GeschäftspartnerTyp.Lieferant);
                        break;
                    case KopierZiel.KundenAnsprechpartner:
                    case KopierZiel.LieferantenAnsprechpartner:
                        this.zielAnsp = DatensatzKopierer.Geschäftspartner2Ansprechpartner(g, AnsprechpartnerHost);
                        break;
                    default:
                        throw new NotImplementedException();
                }

            } else if(datensatz is Ansprechpartner) {
                Ansprechpartner a = datensatz as Ansprechpartner;

                switch(Ziel) {
                    case KopierZiel.Kunden:
                        this.zielGeschäftspartner = DatensatzKopierer.Ansprechpartner2Geschäftspartner(a, GeschäftspartnerTyp.Kunde);                      
                        break;
                    case KopierZiel.Lieferanten:
                        this.zielGeschäftspartner = DatensatzKopierer.Ansprechpartner2Geschäftspartner(a, GeschäftspartnerTyp.Lieferant);                      
                        break;
                    case KopierZiel.KundenAnsprechpartner:
                        this.zielAnsp = DatensatzKopierer.Ansprechpartner2Ansprechpartner(a, AnsprechpartnerHost);                      
                        zielAnsp.Nachname = zielAnsp.Nachname;
                        break;
                    case KopierZiel.LieferantenAnsprechpartner:
                        this.zielAnsp = DatensatzKopierer.Ansprechpartner2Ansprechpartner(a, AnsprechpartnerHost);                       
                        zielAnsp.Nachname = zielAnsp.Nachname;
                        break;
                    // Unlike the other contact targets, the copy stays in the same partner as the
                    // original, so its surname gets the translated "Kopie von " prefix to tell the
                    // two entries apart.
                    case KopierZiel.AnsprechpartnerInAktuellemGeschäftspartner:
                        this.zielAnsp = DatensatzKopierer.Ansprechpartner2Ansprechpartner(a, AnsprechpartnerHost);                       
                        zielAnsp.Nachname = Sprachtools.Translate("Kopie von ") + zielAnsp.Nachname;
                        break;
                    default:
                        throw new NotImplementedException();
                }

            }
            else {
                throw new NotImplementedException();
            }

        }
        
        /// <summary>
        /// Runs when a customer or supplier form opened by OnClosing asks which contact to
        /// preselect. It scans the partner's contacts and sets AnspID to the ID of the first one
        /// equal to zielAnsp. If none matches, AnspID is left as the form set it.
        /// </summary>
        private void form_AnspVorauswahl(object sender, AnspVorauswahlEventArgs e) {
            foreach(Ansprechpartner a in e.Firma.Ansprechpartner) {
                if(a == zielAnsp) {
                    e.AnspID = a.ID;
                    break;
                }
            }
        }

        #endregion

        #region Ereignisse

        /// <summary>
        /// The base handler runs first; everything after it happens only when the dialog closes
        /// with OK. Any other result closes without copying.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if(this.DialogResult != DialogResult.OK)
                return;

            KopierZiel Ziel = GetKopierZiel();
            bool FormularWechseln = cbAnsichtWechseln.Checked;

            // For a customer contact target, a customer form is opened modally and its selected
            // customer becomes the host. If it is cancelled or yields no customer, e.Cancel keeps
            // this dialog open so another choice can be made.
            if(Ziel == KopierZiel.KundenAnsprechpartner) {
                using(KundenFormular kf = new KundenFormular(true, "")) {
                    DialogResult result = kf.ShowDialog(this);
                    if(result == DialogResult.OK)
                        this.zielGeschäftspartner = kf.AusgewählterKunde;
                }

                if(this.zielGeschäftspartner == null) {
                    e.Cancel = true;
                    return;
                }
            }
            else if(Ziel == KopierZiel.LieferantenAnsprechpartner) {
                // Same flow as the customer case, with a supplier form of type Beides as the
                // picker.
                using(LieferantenFormular lf = new LieferantenFormular(LieferantenTyp.Beides, true, "")) {
                    DialogResult result = lf.ShowDialog(this);
                    if(result == DialogResult.OK)
                        this.zielGeschäftspartner = lf.AusgewählterLieferant;
                    
                    if(this.zielGeschäftspartner == null) {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else if(Ziel == KopierZiel.AnsprechpartnerInAktuellemGeschäftspartner) {
                // The host is the Firma of the contact being copied.
                this.zielGeschäftspartner = ((Ansprechpartner)this.datensatz).Firma;
            }
         #region Wo kopieren

            // An unsupported combination only raises a notification. The save step below then
            // finds no ziel field set for that combination, unless a host partner was set for a
            // contact target.
            try {
                this.KopieErstellen(Ziel, zielGeschäftspartner);
            }
            catch(NotImplementedException) {
                ZephirEvents.Notification(Sprachtools.Translate("Die ausgewählte Konvertierung wird nicht unterstützt."));                
            }

         #endregion

         #region Save

            // A Personal copy takes precedence. It is saved and taken out of edit mode, and a
            // Personal form is opened on its Nummer if the user asked to switch view.
            if(this.zielPersonal != null) {
                this.zielPersonal.Save();
                this.zielPersonal.LeaveEditmode();

                if(FormularWechseln)
                {
                    PersonalFormular pf = new PersonalFormular(false, zielPersonal.Nummer.ToString());
                    MdiHelper.AddChild(pf, this.parent);
                }

            }
            else if(this.zielGeschäftspartner != null){
                // For contact targets only the new contact is saved, since the host partner
                // already exists. Otherwise the partner copy itself is saved and leaves edit mode.
                if (zielAnsp != null)
                    this.zielAnsp.Save();
                else {
                    this.zielGeschäftspartner.Save();
                     this.zielGeschäftspartner.LeaveEditmode();
                     
                }

                if(FormularWechseln)
                {
                    bool SelectTbAnsName = false;
                    // The form type follows the actual type of zielGeschäftspartner. Any partner
                    // that is not Kunden opens a supplier form.
                    if(this.zielGeschäftspartner is Kunden)
                    {
                        
                        KundenFormular kf;
                        // When a contact was created, the form opens on the host with the new
                        // contact's ID and its name box is selected after it is added to the MDI
                        // parent.
                        if (raAlsAnspInDiesenGeschäftspartner.Checked || raKundenAnsprechpartner.Checked ||raLieferantenAnsprechpartner.Checked) {
                            kf = new KundenFormular(false, zielGeschäftspartner.Nummer.ToString(), zielAnsp.ID, true);
                            SelectTbAnsName = true;
                        } else {
                            kf = new KundenFormular(false, zielGeschäftspartner.Nummer.ToString());
                        }

                        // The handler is attached before AddChild shows the form, so its
                        // preselection request is answered from zielAnsp.
                        kf.AnspVorauswahl += new AnspVorauswahlEventHandler(form_AnspVorauswahl);
                        MdiHelper.AddChild(kf, this.parent);
                        if(SelectTbAnsName)
                            kf.SelectTbAnspName();
                    }
                    else
                    {
                        LieferantenFormular lf;
                        if (raAlsAnspInDiesenGeschäftspartner.Checked || raKundenAnsprechpartner.Checked || raLieferantenAnsprechpartner.Checked) {
                            lf = new LieferantenFormular(LieferantenTyp.Beides, false, zielGeschäftspartner.Nummer.ToString(), zielAnsp.ID);
                            SelectTbAnsName = true;
                        } else {
                            lf = new LieferantenFormular(LieferantenTyp.Beides, false, zielGeschäftspartner.Nummer.ToString());
                        }
                        lf.AnspVorauswahl += new AnspVorauswahlEventHandler(form_AnspVorauswahl);
                        MdiHelper.AddChild(lf, this.parent);

                        if(SelectTbAnsName)
                            lf.SelectTbAnspName();
                    }
                }
            }else
                FormularWechseln = false;

            #endregion
            // Switching view closes the source form. Otherwise it is brought back to the front
            // with focus.
            if(FormularWechseln)
            {
                parent.Close();
            }
            else
            {
                parent.BringToFront();
                parent.Focus();
            }

        }

        #endregion
      
        

        #region Initialisierung

        
		
		/// <summary>
		/// Standard dispose pattern: designer components are disposed only on explicit disposal,
		/// then the base dialog disposes.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Vom Designer generierter Code
		
		private System.ComponentModel.IContainer components;
        public ZephirRadioButton raPersonal;
        private GroupBox groupBox1;
        public ZephirRadioButton raKunden;
        public ZephirRadioButton raLieferanten;
        public ZephirRadioButton raLieferantenAnsprechpartner;
        public ZephirRadioButton raKundenAnsprechpartner;
        private Panel panel2;
        private ZephirLabel laBeschreibung;
        private ZephirCheckBox cbAnsichtWechseln;
        public ZephirRadioButton raAlsAnspInDiesenGeschäftspartner;

        /// <summary>
        /// All six radio buttons dock Top inside panel2. The control added last, raPersonal, is
        /// docked first and ends at the top, and each further one stacks 24 pixels lower: 0, 24,
        /// 48, 72, 96, 120. Six buttons of 24 pixels fill the panel's height of 144.
        /// </summary>
        private void InitializeComponent()
        {
            this.raPersonal = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raKunden = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.laBeschreibung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.raLieferanten = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raLieferantenAnsprechpartner = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raKundenAnsprechpartner = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbAnsichtWechseln = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.raAlsAnspInDiesenGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // raPersonal
            // 
            this.raPersonal.Checked = true;
            this.raPersonal.Dock = System.Windows.Forms.DockStyle.Top;
            this.raPersonal.Location = new System.Drawing.Point(0, 0);
            this.raPersonal.Name = "raPersonal";
            this.raPersonal.Size = new System.Drawing.Size(352, 24);
            this.raPersonal.TabIndex = 0;
            this.raPersonal.TabStop = true;
            this.raPersonal.Text = "Personal";
            // 
            // raKunden
            // 
            this.raKunden.Dock = System.Windows.Forms.DockStyle.Top;
            this.raKunden.Location = new System.Drawing.Point(0, 24);
            this.raKunden.Name = "raKunden";
            this.raKunden.Size = new System.Drawing.Size(352, 24);
            this.raKunden.TabIndex = 1;
            this.raKunden.Text = "Kunden";
            // 
            // laBeschreibung
            // 
            this.laBeschreibung.Location = new System.Drawing.Point(24, 24);
            this.laBeschreibung.Name = "laBeschreibung";
            this.laBeschreibung.Size = new System.Drawing.Size(280, 43);
            this.laBeschreibung.TabIndex = 0;
            this.laBeschreibung.Text = "<text>";
            this.laBeschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // raLieferanten
            // 
            this.raLieferanten.Dock = System.Windows.Forms.DockStyle.Top;
            this.raLieferanten.Location = new System.Drawing.Point(0, 48);
            this.raLieferanten.Name = "raLieferanten";
            this.raLieferanten.Size = new System.Drawing.Size(352, 24);
            this.raLieferanten.TabIndex = 2;
            this.raLieferanten.Text = "Lieferanten";
            // 
            // raLieferantenAnsprechpartner
            // 
            this.raLieferantenAnsprechpartner.Dock = System.Windows.Forms.DockStyle.Top;
            this.raLieferantenAnsprechpartner.Location = new System.Drawing.Point(0, 72);
            this.raLieferantenAnsprechpartner.Name = "raLieferantenAnsprechpartner";
            this.raLieferantenAnsprechpartner.Size = new System.Drawing.Size(352, 24);
            this.raLieferantenAnsprechpartner.TabIndex = 3;
            this.raLieferantenAnsprechpartner.Text = "Als Ansprechpartner eines Lieferanten ";
            // 
            // raKundenAnsprechpartner
            // 
            this.raKundenAnsprechpartner.Dock = System.Windows.Forms.DockStyle.Top;
            this.raKundenAnsprechpartner.Location = new System.Drawing.Point(0, 96);
            this.raKundenAnsprechpartner.Name = "raKundenAnsprechpartner";
            this.raKundenAnsprechpartner.Size = new System.Drawing.Size(352, 24);
            this.raKundenAnsprechpartner.TabIndex = 4;
            this.raKundenAnsprechpartner.Text = "Als Ansprechpartner eines Kunden ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbAnsichtWechseln);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.laBeschreibung);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(402, 263);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cbAnsichtWechseln
            // 
            this.cbAnsichtWechseln.Checked = true;
            this.cbAnsichtWechseln.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAnsichtWechseln.Location = new System.Drawing.Point(16, 224);
            this.cbAnsichtWechseln.Name = "cbAnsichtWechseln";
            this.cbAnsichtWechseln.Size = new System.Drawing.Size(336, 32);
            this.cbAnsichtWechseln.TabIndex = 6;
            this.cbAnsichtWechseln.Text = "Danach Ansicht zum neuen Datensatz wechseln";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.raAlsAnspInDiesenGeschäftspartner);
            this.panel2.Controls.Add(this.raKundenAnsprechpartner);
            this.panel2.Controls.Add(this.raLieferantenAnsprechpartner);
            this.panel2.Controls.Add(this.raLieferanten);
            this.panel2.Controls.Add(this.raKunden);
            this.panel2.Controls.Add(this.raPersonal);
            this.panel2.Location = new System.Drawing.Point(24, 72);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(352, 144);
            this.panel2.TabIndex = 5;
            // 
            // raAlsAnspInDiesenGeschäftspartner
            // 
            this.raAlsAnspInDiesenGeschäftspartner.Dock = System.Windows.Forms.DockStyle.Top;
            this.raAlsAnspInDiesenGeschäftspartner.Location = new System.Drawing.Point(0, 120);
            this.raAlsAnspInDiesenGeschäftspartner.Name = "raAlsAnspInDiesenGeschäftspartner";
            this.raAlsAnspInDiesenGeschäftspartner.Size = new System.Drawing.Size(352, 24);
            this.raAlsAnspInDiesenGeschäftspartner.TabIndex = 5;
            this.raAlsAnspInDiesenGeschäftspartner.Text = "Als Ansprechpartner dieses Geschäftspartners";
            // 
            // KopierenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(402, 303);
            this.Controls.Add(this.groupBox1);
            this.Name = "KopierenDialog";
            this.Text = "Datensatz kopieren";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		
		#endregion
		
		#endregion
	}
}
