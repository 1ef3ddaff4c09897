/*
 * Offers a dialog for copying a personnel, customer, supplier or contact record into another kind
 * of record, or into a contact of a chosen business partner. The constructor shows or hides the
 * target choices according to the type of the source record. When the dialog closes with OK,
 * OnClosing reads the chosen target and may first open a picker for the host partner. It then
 * calls KopieErstellen, which fills one of the fields zielPersonal, zielGeschäftspartner or
 * zielAnsp. OnClosing saves whichever field was filled, may open the new record as an MDI child,
 * and closes the parent form. form_AnspVorauswahl later reads zielAnsp so the opened partner form
 * can preselect the new contact.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using FormularModul;
using DatabaseLibrary.Base;

namespace Fenvito.DatensatzKopieren
{
    /// <summary>
    /// Modal copy dialog. It works only when created through the two-argument constructor, because
    /// that constructor stores the source record and the parent form that OnClosing depends on.
    /// </summary>
    public class KopierenDialog : WindowsControlLibrary.FenvitoDialog
    {
        private System.ComponentModel.IContainer components;
        public WindowsControlLibrary.FenvitoRadioButton raPersonal;
        private System.Windows.Forms.GroupBox groupBox1;
        public WindowsControlLibrary.FenvitoRadioButton raKunden;
        public WindowsControlLibrary.FenvitoRadioButton raLieferanten;
        public WindowsControlLibrary.FenvitoRadioButton raLieferantenAnsprechpartner;
        public WindowsControlLibrary.FenvitoRadioButton raKundenAnsprechpartner;
        private System.Windows.Forms.Panel panel2;
        private FenvitoLabel laBeschreibung;
        private FenvitoCheckBox cbAnsichtWechseln;
        /// <summary>
        /// Shown only when the source is a contact; it copies the contact into the partner it
        /// already belongs to.
        /// </summary>
        public FenvitoRadioButton raAlsAnspInDiesenGeschäftspartner;
        Form mainWindow;
        /// <summary>
        /// The source record. Its runtime type decides both the visible choices and the conversion
        /// used in KopieErstellen.
        /// </summary>
        IDatensatz datensatz;
        /// <summary>
        /// The new contact created by KopieErstellen for any contact target; it stays null for the
        /// other targets.
        /// </summary>
        GeschäftspartnerModul.Ansprechpartner zielAnsp;
        /// <summary>
        /// Holds the new partner for the Kunden and Lieferanten targets, but the host partner for
        /// the contact targets. OnClosing depends on both meanings.
        /// </summary>
        GeschäftspartnerModul.Geschäftspartner zielGeschäftspartner;
        /// <summary>
        /// Set only when a personnel record is copied to the Personal target; OnClosing checks it
        /// before the partner fields.
        /// </summary>
        PersonalModul.Personal zielPersonal;
        Form parent;

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Frees the designer container only on an explicit dispose, then lets the base dialog
        /// release its own resources.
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
        /// Designer layout: the radio buttons are docked top inside panel2, so their order in the
        /// panel decides the visible order. raPersonal starts checked, and cbAnsichtWechseln starts
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.raPersonal = new WindowsControlLibrary.FenvitoRadioButton();
            this.raKunden = new WindowsControlLibrary.FenvitoRadioButton();
            this.laBeschreibung = new WindowsControlLibrary.FenvitoLabel();
            this.raLieferanten = new WindowsControlLibrary.FenvitoRadioButton();
            this.raLieferantenAnsprechpartner = new WindowsControlLibrary.FenvitoRadioButton();
            this.raKundenAnsprechpartner = new WindowsControlLibrary.FenvitoRadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbAnsichtWechseln = new WindowsControlLibrary.FenvitoCheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.raAlsAnspInDiesenGeschäftspartner = new WindowsControlLibrary.FenvitoRadioButton();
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

        public KopierenDialog(Form parent, IDatensatz datensatz)
            : base()
        {
            this.InitializeComponent();
            this.parent = parent;
            this.datensatz = datensatz;
            // Reads MdiParent from parent, so a null parent throws here before anything else in
            // the constructor runs.
            this.mainWindow = parent.MdiParent;
            // The OK button comes from the base dialog; making it the AcceptButton lets Enter
            // confirm the choice.
            this.AcceptButton = this.OkButton;
            string typeName;
            // Only these four source types are accepted. Customers, suppliers and contacts hide
            // the Personal choice, so they can only be copied into partner or contact targets.
            if (datensatz is KundenModul.Kunden)
            {
                raPersonal.Visible = false;
                ActiveControl = raLieferanten;
                typeName = "Kunde";
            }
            else if (datensatz is LieferantenModul.Lieferant)
            {
                raPersonal.Visible = false;
                ActiveControl = raKunden;
                typeName = "Lieferant";
            }
            else if (datensatz is PersonalModul.Personal)
            {
                ActiveControl = raPersonal;
                typeName = "Mitarbeiter";
            }
            else if (datensatz is GeschäftspartnerModul.Ansprechpartner)
            {
                raPersonal.Visible = false;
                ActiveControl = raKunden;
                typeName = "Ansprechpartner";
            }
            else
            {
                // Any other record type cannot open the dialog at all; the exception leaves the
                // caller's form unchanged.
                throw new NotImplementedException();
            }

            // Copying into the current partner only makes sense for a contact, because OnClosing
            // reads the host from the contact's Firma.
            if (!(datensatz is GeschäftspartnerModul.Ansprechpartner))
            {
                this.raAlsAnspInDiesenGeschäftspartner.Visible = false;
            }

            // The type name fills the {0} placeholder of the translated text; for a customer
            // source the title becomes "Kunde kopieren".
            this.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} kopieren", typeName);
            laBeschreibung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Wählen Sie das Ziel aus, wohin dieser {0} kopiert werden soll:", typeName);
        }

        /// <summary>
        /// Ermittelt das vom Anwender gewählte Ziel
        /// </summary>
        /// <returns>Das gewählte Ziel</returns>
        KopierZiel GetKopierZiel()
        {
            // Checks the radio buttons in a fixed order and returns the first one that is checked.
            // The exception is reached only if no button is checked.
            if (raPersonal.Checked)
            {
                return KopierZiel.Personal;
            }
            else if (raKunden.Checked)
            {
                return KopierZiel.Kunden;
            }
            else if (raKundenAnsprechpartner.Checked)
            {
                return KopierZiel.KundenAnsprechpartner;
            }
            else if (raLieferanten.Checked)
            {
                return KopierZiel.Lieferanten;
            }
            else if (raLieferantenAnsprechpartner.Checked)
            {
                return KopierZiel.LieferantenAnsprechpartner;
            }
            else if (raAlsAnspInDiesenGeschäftspartner.Checked)
            {
                return  KopierZiel.AnsprechpartnerInAktuellemGeschäftspartner;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Aktion wird durchgeführt, wenn der Dialog beendet wird.
        /// </summary>        
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The base handler runs first, so the copy below happens only after the base dialog
            // has processed the close.
            base.OnClosing(e);
            
            // Any result other than OK closes the dialog without copying anything.
            if (DialogResult == DialogResult.OK)
            {
                // Gewähltes Ziel
                KopierZiel ziel = GetKopierZiel();

                if (ziel == KopierZiel.KundenAnsprechpartner)
                {
                    // Als Ansprechpartner in Kunden kopieren.
                    // In welchen Kunden soll der Datensatz kopiert werden?                    
                    KundenModul.KundenFormular k = new KundenModul.KundenFormular(true, "");                    
                    // A KundenFormular created with true and an empty string is used as a picker
                    // here; the chosen customer is read only if the picker returns OK.
                    if (k.ShowDialog() == DialogResult.OK)
                    {
                        zielGeschäftspartner = k.AusgewählterKunde;
                    }                    
                    // The field starts as null, so a cancelled picker leaves it null. Setting
                    // e.Cancel keeps this dialog open, and the user can choose again.
                    if (zielGeschäftspartner == null)
                    {
                        // es wurde kein Kunde ausgewählt. Zurück.
                        e.Cancel = true;
                        return;
                    }
                }
                else if (ziel == KopierZiel.LieferantenAnsprechpartner)
                {
                    // Als Ansprechpartner in Lieferanten kopieren.
                    // In welchen Lieferanten soll der Datensatz kopiert werden?
                    LieferantenModul.LieferantenFormular f = new LieferantenModul.LieferantenFormular(LieferantenTyp.Beides, true, "");
                    
                    // Same picker flow as for customers, offering suppliers of either type through
                    // LieferantenTyp.Beides.
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        zielGeschäftspartner = f.AusgewählterLieferant;
                    }                    
                    if (zielGeschäftspartner == null)
                    {
                        // es wurde kein Lieferant ausgewählt. Zurück.
                        e.Cancel = true;
                        return;
                    }
                }
                else if (ziel == KopierZiel.AnsprechpartnerInAktuellemGeschäftspartner)
                {
                    // The host is the contact's own company. This cast can only succeed because
                    // the radio button for this case is visible only for contact sources.
                    zielGeschäftspartner = ((GeschäftspartnerModul.Ansprechpartner)datensatz).Firma;
                }


                // Jetzt die Kopie erstellen
                try
                {
                    // KopieErstellen returns nothing. Its result is whichever of the three target
                    // fields it assigns. Unsupported source and target combinations throw
                    // NotImplementedException, which is reported to the user.
                    KopieErstellen(ziel, zielGeschäftspartner);
                }
                catch (NotImplementedException)
                {
                    WindowsControlLibrary.FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Ausgewählte Konvertierung wird nicht unterstützt."));
                }

                // Neuer Datensatz speichern
                bool showChildOnSuccess = cbAnsichtWechseln.Checked;
                 

                // Personal is checked first because zielGeschäftspartner is also non-null for the
                // contact targets. For those targets only the new contact is saved, and the host
                // partner is not saved.
                if (zielPersonal != null)
                {
                    zielPersonal.Save();
                    // Each newly saved personnel or partner record leaves edit mode right after
                    // saving; the new contact is saved but has no LeaveEditmode call here.
                    zielPersonal.LeaveEditmode();
                    if (showChildOnSuccess)
                    {
                        // The view form is created with false and the new record number as a
                        // string; the pickers above use true with an empty string.
                        PersonalModul.PersonalFormular f = new PersonalModul.PersonalFormular(false, zielPersonal.Nummer.ToString());
                        WindowsControlLibrary.Base.MdiHelper.AddChild(f, parent);
                    }
                }
                else if (zielGeschäftspartner != null)
                {
                    if (zielAnsp != null)
                    {
                        zielAnsp.Save();
                    }
                    else
                    {
                        zielGeschäftspartner.Save();
                        zielGeschäftspartner.LeaveEditmode();
                    }

                    if (showChildOnSuccess)
                    {
                        bool anspAngezeigt = false;
                        // Neue Ansicht öffnen.
                        if (zielGeschäftspartner is KundenModul.Kunden)
                        {
                            KundenModul.KundenFormular f;
                            // For any contact target, the form is opened at the host partner with
                            // the new contact's ID, and the contact name field is selected once
                            // the form has been added.
                            if (raAlsAnspInDiesenGeschäftspartner.Checked || raKundenAnsprechpartner.Checked || raLieferantenAnsprechpartner.Checked)
                            {
                                f = new KundenModul.KundenFormular(false, zielGeschäftspartner.Nummer.ToString(), zielAnsp.ID);
                                anspAngezeigt = true;
                            }
                            else
                            {
                                f = new KundenModul.KundenFormular(false, zielGeschäftspartner.Nummer.ToString());
                            }
                            // Lets the opened form ask this dialog which contact to preselect; the
                            // answer comes from form_AnspVorauswahl.
                            f.AnspVorauswahl += new GeschäftspartnerModul.AnspVorauswahlEventHandler(form_AnspVorauswahl);
                            WindowsControlLibrary.Base.MdiHelper.AddChild(f, parent);
                            if (anspAngezeigt)
                            {
                                // Called only after AddChild, so the form is already attached to
                                // the MDI parent when the name field is selected.
                                f.SelectTbAnspName();
                            }
                        }
                        else
                        {
                            // Every partner that is not a Kunden is opened through the supplier
                            // form.
                            LieferantenModul.LieferantenFormular f;
                            if (raAlsAnspInDiesenGeschäftspartner.Checked || raKundenAnsprechpartner.Checked || raLieferantenAnsprechpartner.Checked)
                            {
                                f = new LieferantenModul.LieferantenFormular(LieferantenTyp.Beides, false, zielGeschäftspartner.Nummer.ToString(), zielAnsp.ID);
                                anspAngezeigt = true;
                            }
                            else
                            {
                                f = new LieferantenModul.LieferantenFormular(LieferantenTyp.Beides, false, zielGeschäftspartner.Nummer.ToString());
                            }
                            f.AnspVorauswahl += new GeschäftspartnerModul.AnspVorauswahlEventHandler(form_AnspVorauswahl);
                            WindowsControlLibrary.Base.MdiHelper.AddChild(f, parent);
                            if (anspAngezeigt)
                            {
                                f.SelectTbAnspName();
                            }
                        }
                    }
                }
                // The parent form is closed in both branches; the branches differ only in what is
                // opened before it.
                if (showChildOnSuccess)
                {
                    parent.Close();
                }
                else
                {
                    // zurück auf Inputmodeform
                    if (zielGeschäftspartner is KundenModul.Kunden)
                    {
                        KundenModul.KundenFormular f = new KundenModul.KundenFormular(false, "");
                        WindowsControlLibrary.Base.MdiHelper.AddChild(f, parent);
                    }
                    else
                    {
                        LieferantenModul.LieferantenFormular f = new LieferantenModul.LieferantenFormular(LieferantenTyp.Beides, false, "");
                        WindowsControlLibrary.Base.MdiHelper.AddChild(f, parent);
                    }
                    parent.Close();
                }
            }
        }


        /// <summary>
        /// Erstellt die Kopie des Datensatzes im gewählten Ziel.
        /// </summary>
        /// <param name="ziel">Ziel der Kopie</param>
        /// <param name="ansprechpartnerHost">Der Geschäftspartner, in den der Datensatz als Ansprechpartner
        /// kopiert werden soll.
        /// </param>        
        void KopieErstellen(KopierZiel ziel, GeschäftspartnerModul.Geschäftspartner ansprechpartnerHost)
        {
            // Dispatches first on the source type and then on the target. A personnel record
            // supports all targets except copying into the current partner; a partner record has
            // no Personal target.
            if (datensatz is PersonalModul.Personal)
            {
                PersonalModul.Personal p = (PersonalModul.Personal)datensatz;
                switch (ziel)
                {
                    case KopierZiel.Kunden:
                        zielGeschäftspartner = DatensatzKopierer.Personal2Geschäftspartner(p, GeschäftspartnerTyp.Kunde);
                        break;
                    case KopierZiel.Lieferanten:
                        zielGeschäftspartner = DatensatzKopierer.Personal2Geschäftspartner(p, GeschäftspartnerTyp.Lieferant);
                        break;
                    case KopierZiel.KundenAnsprechpartner:
                    case KopierZiel.LieferantenAnsprechpartner:
                        // Both contact targets share one conversion; the host partner passed in
                        // decides where the new contact belongs.
                        zielAnsp = DatensatzKopierer.Personal2Ansprechpartner(p, ansprechpartnerHost);
                        break;
                    case KopierZiel.Personal:
                        zielPersonal = DatensatzKopierer.Personal2Personal(p);
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
            else if (datensatz is GeschäftspartnerModul.Geschäftspartner)
            {
                GeschäftspartnerModul.Geschäftspartner g = (GeschäftspartnerModul.Geschäftspartner)datensatz;
                switch (ziel)
                {
                    case KopierZiel.Kunden:
                        zielGeschäftspartner = DatensatzKopierer.Geschäftspartner2Geschäftspartner(g, GeschäftspartnerTyp.Kunde);
                        break;
                    case KopierZiel.Lieferanten:
                        zielGeschäftspartner = DatensatzKopierer.Geschäftspartner2Geschäftspartner(g, GeschäftspartnerTyp.Lieferant);
                        break;
                    case KopierZiel.KundenAnsprechpartner:
                    case KopierZiel.LieferantenAnsprechpartner:
                        zielAnsp = DatensatzKopierer.Geschäftspartner2Ansprechpartner(g, ansprechpartnerHost);
                        break;
                    default:
                        // This is reached for the Personal or current-partner targets; the
                        // exception is caught in OnClosing and shown as a notification.
                        throw new NotImplementedException();
                        
                }
            }
            else if (datensatz is GeschäftspartnerModul.Ansprechpartner)
            {
                GeschäftspartnerModul.Ansprechpartner a = (GeschäftspartnerModul.Ansprechpartner)datensatz;
                switch (ziel)
                {
                    case KopierZiel.Kunden:
                        zielGeschäftspartner = DatensatzKopierer.Ansprechpartner2Geschäftspartner(a, GeschäftspartnerTyp.Kunde);
                        break;
                    case KopierZiel.Lieferanten:
                        zielGeschäftspartner = DatensatzKopierer.Ansprechpartner2Geschäftspartner(a, GeschäftspartnerTyp.Lieferant);
                        break;
                    case KopierZiel.KundenAnsprechpartner:
                        zielAnsp = DatensatzKopierer.Ansprechpartner2Ansprechpartner(a, ansprechpartnerHost); 
                        zielAnsp.Nachname = zielAnsp.Nachname ;
                        break;
                    case KopierZiel.LieferantenAnsprechpartner:
                        zielAnsp = DatensatzKopierer.Ansprechpartner2Ansprechpartner(a, ansprechpartnerHost);
                        zielAnsp.Nachname = zielAnsp.Nachname ;
                        break;
                    case KopierZiel.AnsprechpartnerInAktuellemGeschäftspartner:
                        zielAnsp = DatensatzKopierer.Ansprechpartner2Ansprechpartner(a, ansprechpartnerHost);
                        // The prefix marks the copy inside the same partner; a surname "Berg"
                        // becomes "Kopie von Berg".
                        zielAnsp.Nachname = "Kopie von " + zielAnsp.Nachname;
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Handles the preselection request from an opened partner form. It scans the company's
        /// contacts for one equal to zielAnsp and reports that contact's ID. If there is no match,
        /// AnspID is left unchanged.
        /// </summary>
        void form_AnspVorauswahl(object sender, GeschäftspartnerModul.AnspVorauswahlEventArgs e)
        {
            foreach (GeschäftspartnerModul.Ansprechpartner a in e.Firma.Ansprechpartner)
            {
                if (a == zielAnsp)
                {
                    e.AnspID = a.ID;
                    break;
                }
            }
        }

    }
}
