/*
 * A user control that pairs a non-focusable link label with a text box supplied from outside. It
 * forwards Text and Protected to that box. Clicking the link, or pressing the Enter or ShowDetails
 * key, acts on the box text. Text containing "@" opens an e-mail dialog whose recipient is built
 * by reflection from the record set through Datensatz, together with the earlier values from
 * TeilnehmerTyp, AnspID and Vollname. Any other non-empty text is passed to Toolkit.ExecuteLink.
 * The record and its settings must therefore be set before the click to take effect.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
    /// <summary>
    /// Represents the ZephirLinkControl.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl" />
    /// <seealso cref="WindowsControlLibrary.IProtectableControl" />
    /// <seealso cref="WindowsControlLibrary.Interfaces.IZephirLinkControl" />
    public class ZephirLinkControl : System.Windows.Forms.UserControl, WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.Interfaces.IZephirLinkControl
    {
        #region Membervariablen
        /// <summary>
        /// InitializeComponent does not create this box; it is attached through the TextBox
        /// property. Every member checks it for null, because it is null until then.
        /// </summary>
        private ZephirTextBox textBox2;
        /// <summary>
        /// This is the record the address belongs to. When it is null, the dialog is opened for a
        /// manually entered recipient, with no contact object.
        /// </summary>
        private DatabaseLibrary.Base.IDatensatz datensatz;
        private TeilnehmerTyp teilnehmerTyp;
        /// <summary>
        /// The contact person's ID, passed both to the contact object and to the dialog. It stays 0
        /// unless AnspID is set.
        /// </summary>
        private int anspID;
        /// <summary>
        /// This starts empty. For customers and suppliers, a non-empty value takes precedence over
        /// the record's Firmenname.
        /// </summary>
        private string vollname = "";
        /// <summary>
        /// Copied unchanged into the contact object's DokumentTyp.
        /// </summary>
        private dokumentTyp doktyp;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ZephirLinkControl"/> class.
        /// </summary>
        public ZephirLinkControl()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            // Standard: TabStop soll False sein, damit nicht viele Tabstops generiert werden.
            this.linkLabel.TabStop = false;
        }

        #region Eigenschaften
        #region Protected
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ZephirLinkControl"/> is protected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if protected; otherwise, <c>false</c>.
        /// </value>
        public bool Protected
        {
            get
            {
                // das interne ZephirTextBox übernimmt den Status
                if (this.textBox2 == null)
                {
                    // With no box attached, the control reports itself as unprotected.
                    return false;
                }
                return this.textBox2.Protected;
            }
            set
            {
                // das interne ZephirTextBox übernimmt den Status
                if (this.textBox2 != null && !this.textBox2.ProtectedSperre)
                {
                    // The write is forwarded only when a box exists and its ProtectedSperre is not
                    // set. Otherwise the assignment is silently ignored and the box keeps its
                    // state.
                    this.textBox2.Protected = value;
                }
            }
        }
        #endregion
        #region Datensatz
        /// <summary>
        /// Setzt das <see cref="DatabaseLibrary.Base.IDatensatz"/> zum ZephirLinkControl.
        /// </summary>
        /// <value>
        /// The datensatz.
        /// </value>
        public DatabaseLibrary.Base.IDatensatz Datensatz
        {
            set
            {
                // This is write-only; the record is read only when the link is activated.
                this.datensatz = value;
            }
        }
        #endregion
        #region TeilnehmerTyp
        /// <summary>
        /// Setzt den Typus des Teilnehmers.
        /// </summary>
        /// <value>
        /// The teilnehmer typ.
        /// </value>
        public TeilnehmerTyp TeilnehmerTyp
        {
            set
            {
                // Evaluated at click time to choose the recipient type of the contact object.
                teilnehmerTyp = value;
            }
        }
        #endregion
        #region Vollname
        /// <summary>
        /// Gets or sets the full name of the recipient.
        /// </summary>
        /// <value>
        /// The vollname.
        /// </value>
        [System.ComponentModel.Browsable(false)]
        public string Vollname
        {
            get
            {
                // Read by the e-mail path as the recipient name for manual recipients and as the
                // preferred name for customers and suppliers.
                return vollname;
            }
            set
            {
                vollname = value;
            }
        }
        #endregion
        #region AnspID
        /// <summary>
        /// Setzt die ID des Ansprechpartners.
        /// </summary>
        /// <value>
        /// Die ID des Ansprechpartners.
        /// </value>
        public int AnspID
        {
            set
            {
                // Write-only; it is used only when the link opens the e-mail dialog.
                anspID = value;
            }
        }
        #endregion
        #region Text
        /// <summary>
        /// Gets or sets the text contained in the child <see cref="T:System.Windows.Forms.TextBox"/>.
        /// </summary>
        /// <returns>
        /// The text contained in the child <see cref="T:System.Windows.Forms.TextBox"/>.
        /// </returns>
        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get
            {
                if (this.textBox2 == null)
                {
                    // Returns an empty string instead of failing when no box is attached.
                    return "";
                }
                return this.textBox2.Text;
            }
            set
            {
                if (this.textBox2 != null)
                {
                    // A value set before a box is attached is dropped, not kept for later.
                    this.textBox2.Text = value;
                }
            }
        }
        #endregion
        #region LabelText
        /// <summary>
        /// Gets or sets the label text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string LabelText 
        {
            get
            {
                // Changes only the link caption, which InitializeComponent sets to "E-Mail". The
                // click behaviour still depends only on the box text.
                return this.linkLabel.Text;
            }
            set
            {
                this.linkLabel.Text = value;
            }
        }
        #endregion
        #region TextBox
        /// <summary>
        /// Gets or sets the text box.
        /// </summary>
        /// <value>
        /// The text box.
        /// </value>
        public WindowsControlLibrary.BaseControls.ZephirTextBox TextBox
        {
            get
            {
                return this.textBox2;
            }
            set
            {
                // The assignment only takes effect while a current user exists. Otherwise the
                // previous box, possibly null, stays in place, and Text and Protected keep acting
                // on it.
                if (Benutzerverwaltung.User.Current != null)
                {
                    textBox2 = value;
                }
            }
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// Wird aufgerufen, wenn das Objekt den Fokus erhält.
        /// </summary>
        /// <param name="e">Ein Ereignisargument, das die Ereignisdaten enthält.</param>
        protected override void OnEnter(System.EventArgs e)
        {
            // After the base handling, focus moves on to the text box. Because the link label
            // cannot be selected, tabbing into the control lands in the box.
            base.OnEnter(e);

            if (this.textBox2 != null)
            {
                this.textBox2.Focus();
            }
        }
        /// <summary>
        /// Handles key commands for the current control.
        /// </summary>
        /// <param name="msg">The <see cref="T:System.Windows.Forms.Message"></see> that is passed by reference and represents the Windows message to process.</param>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"></see> values that represents the key to process.</param>
        /// <returns>
        /// A <see cref="T:System.Boolean"></see> that is <c>true</c> if the keystroke was processed and consumed by the control; otherwise, <c>false</c> to allow further processing.
        /// </returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Both keys behave like a click on the link. Passing null event arguments works
            // because linkLabel_LinkClicked never reads them.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Enter) ||
                keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ShowDetails))
            {
                this.linkLabel_LinkClicked(this, null); 
                return true;
            }

            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Next) ||
                keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.NextAlternate))
            { 
                // Focus moves on through Toolkit, and returning true stops the base class from
                // handling the same key.
                Toolkit.Next(this);
                return true;
            }

            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Prev) ||
                keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.PrevAlternate))
            { 
                // The same as the forward case, but moving to the previous control.
                Toolkit.Prev(this);
                return true;
            }

            // Any other key is left to the default processing of the control.
            bool found = base.ProcessCmdKey(ref msg, keyData);
            return found;
        }
        /// <summary>
        /// Handles Clicking of the LinkLabel
        /// </summary>
        /// <param name="sender">The (Link)Label</param>
        /// <param name="e">Click-Event Data</param>
        public void linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // With no box attached, or with an empty box, a click does nothing.
            if (this.textBox2 != null)
            {
                if (this.textBox2.Text.Length == 0)
                {
                    return;
                }
                else if (this.textBox2.Text.IndexOf("@") != -1)
                {
                    var emailDialog = new FormularModul.EMail();

                    var kontaktObjektListe = new List<IKontaktObjekt>();
                    Fenvito.Mailing.MailMessage mail = new Fenvito.Mailing.MailMessage();

                    if (datensatz != null)
                    {
                        // Dynamische Instanzierung des IKontaktObjekt:
                        string typ = datensatz.GetType().FullName;
                        var param = new object[] { datensatz.ID };
                        // Creates a fresh instance of the record's own runtime type through a
                        // constructor that takes its ID. That type needs such a constructor, or
                        // Activator throws.
                        object objobj = Activator.CreateInstance(datensatz.GetType(), param);
                        // The contact object is loaded by type name from the WaWi module and cast
                        // to IKontaktObjekt.
                        var contactObject = (IKontaktObjekt)WindowsControlLibrary.Interfaces.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.WaWi, "AktionenModul.KontaktObjekt");

                        var anschriftIdProperty = objobj.GetType().GetProperty("AnschriftID");
                        // A record type without an AnschriftID property yields -1. If the property
                        // exists, it must hold an int, because the value is unboxed directly.
                        contactObject.AnschriftID = (anschriftIdProperty == null) ? -1 : (int)anschriftIdProperty.GetValue(objobj, null);
                        contactObject.AnsprechpartnerID = this.anspID;
                        contactObject.AnsprechpartnerVollName = this.vollname;
                        contactObject.DokumentTyp = doktyp;
                        contactObject.EMail = this.Text;
                        var idProperty = objobj.GetType().GetProperty("ID");
                        // The record type must expose an int ID property. Its value becomes the
                        // recipient's primary key.
                        contactObject.EmpfängerPrimaryKey = (int)idProperty.GetValue(objobj, null);

                        // KundeInteressent maps to Kunde, LieferantHersteller to Lieferant,
                        // Leiharbeiter to Leiharbeiter and PersonalBewerber to Personal. Every
                        // other value, Manuell included, maps to Unbekannt.
                        if (this.teilnehmerTyp == TeilnehmerTyp.KundeInteressent)
                        {
                            contactObject.EmpfängerTyp = empfängerTyp.Kunde;
                        }
                        else if (this.teilnehmerTyp == TeilnehmerTyp.LieferantHersteller)
                        {
                            contactObject.EmpfängerTyp = empfängerTyp.Lieferant;
                        }
                        else if (this.teilnehmerTyp == TeilnehmerTyp.Leiharbeiter)
                        {
                            contactObject.EmpfängerTyp = empfängerTyp.Leiharbeiter;
                        }
                        else if (this.teilnehmerTyp == TeilnehmerTyp.PersonalBewerber)
                        {
                            contactObject.EmpfängerTyp = empfängerTyp.Personal;
                        }
                        else
                        {
                            contactObject.EmpfängerTyp = empfängerTyp.Unbekannt;
                        }
                        contactObject.VollName = this.vollname;
                        kontaktObjektListe.Add(contactObject);
                        // The dialog always receives a list with this single contact.
                        emailDialog.EmpfängerListe = kontaktObjektListe;

                        // Send-Formular ausfüllen.
                        if (typ == "KundenModul.Kunden")
                        {
                            // For customers, a non-empty Vollname wins; otherwise the record's
                            // Firmenname property is read, and it must exist.
                            if (!String.IsNullOrEmpty(this.vollname))
                            {
                                mail.EmpfängerName = this.Vollname;
                            }
                            else
                            {
                                var firmennameProperty = objobj.GetType().GetProperty("Firmenname");
                                mail.EmpfängerName = (string)firmennameProperty.GetValue(objobj, null);
                            }
                        }
                        else if (typ == "LieferantenModul.Lieferant")
                        {
                            // Suppliers use the same rule as customers.
                            if (!String.IsNullOrEmpty(this.vollname))
                            {
                                mail.EmpfängerName = this.Vollname;
                            }
                            else
                            {
                                var firmennameProperty = objobj.GetType().GetProperty("Firmenname");
                                mail.EmpfängerName = (string)firmennameProperty.GetValue(objobj, null);
                            }
                        }
                        else if (typ == "PersonalModul.Personal")
                        {
                            // For staff, the name is built as Anrede, Titel and VollName, each
                            // followed by a space except the last, and any missing property is
                            // skipped. For example, "Herr", "Dr." and "Name" give "Herr Dr. Name".
                            // For record types other than the four listed, EmpfängerName is left
                            // unset.
                            var vollNameProperty = objobj.GetType().GetProperty("VollName");
                            var titelProperty = objobj.GetType().GetProperty("Titel");
                            var anredeProperty = objobj.GetType().GetProperty("Anrede");

                            if (anredeProperty != null)
                            {
                                mail.EmpfängerName += (string)anredeProperty.GetValue(objobj, null) + " ";
                            }

                            if (titelProperty != null)
                            {
                                mail.EmpfängerName += (string)titelProperty.GetValue(objobj, null) + " ";
                            }

                            if (vollNameProperty != null)
                            {
                                mail.EmpfängerName += (string)vollNameProperty.GetValue(objobj, null);
                            }
                        }
                        else if (typ == "PersonalModul.Leiharbeiter")
                        {
                            // Temporary workers use the same composition as staff.
                            var vollNameProperty = objobj.GetType().GetProperty("VollName");
                            var titelProperty = objobj.GetType().GetProperty("Titel");
                            var anredeProperty = objobj.GetType().GetProperty("Anrede");

                            if (anredeProperty != null)
                            {
                                mail.EmpfängerName += (string)anredeProperty.GetValue(objobj, null) + " ";
                            }

                            if (titelProperty != null)
                            {
                                mail.EmpfängerName += (string)titelProperty.GetValue(objobj, null) + " ";
                            }

                            if (vollNameProperty != null)
                            {
                                mail.EmpfängerName += (string)vollNameProperty.GetValue(objobj, null);
                            }
                        }
                    }
                    else
                    {
                        // Without a record, the recipient name comes from Vollname and the dialog
                        // is marked as a manual recipient.
                        mail.EmpfängerName = this.Vollname;
                        emailDialog.TeilnehmerTyp = TeilnehmerTyp.Manuell;
                    }

                    // The address is always the raw box text, whichever branch ran above.
                    mail.EmpfängerMail = this.textBox2.Text;

                    if (datensatz != null)
                    {
                        // The record ID serves as both EmpfID and TeilnehmerIndex. The dialog also
                        // gets the record, its ID, the participant type and the contact person.
                        mail.EmpfID = datensatz.ID;
                        mail.TeilnehmerIndex = datensatz.ID;
                        emailDialog.Datensatz = datensatz;
                        emailDialog.EmpfID = datensatz.ID;
                        emailDialog.TeilnehmerTyp = teilnehmerTyp;
                        emailDialog.AnspID = this.anspID;
                    }

                    // Called only after every mail field has been filled, so the header reflects
                    // the final recipient data.
                    emailDialog.SetEMailHeader(mail);

                    var parentForm = this.ParentForm as WindowsControlLibrary.ZephirBaseForm;
                    // The archive option is recalculated only when the parent is a base form with
                    // an unspecified HandBuchTyp. In every other case, the static option keeps
                    // whatever value an earlier call left, and that value is shared by all
                    // dialogs.
                    if (parentForm != null && parentForm.HandBuchTyp == HandBuchTyp.Unspecified)
                    {
                        FormularModul.EMail.EmailDialogKontaktOption = 0;
                        // Feature soll aus sein, wenn Feld auf "1" steht.
                        string sql = "SELECT BelegeInKontakteArchivieren FROM wawieinrichtung";
                        // The setting maps to options as follows: "0" gives 2, "2" gives 1, and
                        // null, "1" or any other value leaves 0.
                        string inKontakteArchivieren = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql);
                        if (inKontakteArchivieren != null)
                        {
                            if (inKontakteArchivieren == "0")
                            {
                                FormularModul.EMail.EmailDialogKontaktOption = 2;
                            }
                            else if (inKontakteArchivieren == "2")
                            {
                                FormularModul.EMail.EmailDialogKontaktOption = 1;
                            }
                        }
                    }

                    // The dialog opens as a child window of this control's parent form.
                    MdiHelper.AddChild(emailDialog, this.ParentForm);
                }
                else
                {
                    // Non-empty text without "@", such as a web address, is handed to the link
                    // handler.
                    Toolkit.ExecuteLink(this.textBox2.Text);
                }
            }
        }
        #endregion

        #region ComponentDesigner generierter Code
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent. Its LinkClicked event is the mouse route to
        /// linkLabel_LinkClicked.
        /// </summary>
        private WindowsControlLibrary.ZephirLinkLabel linkLabel;

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.UserControl"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Dies ist die vom Designer zu ändernde Methode. Der darin enthaltene Code kann nicht von einem
        /// Codeeditor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.linkLabel = new WindowsControlLibrary.ZephirLinkLabel();
            this.SuspendLayout();
            // 
            // linkLabel
            // 
            this.linkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel.Location = new System.Drawing.Point(0, 0);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(48, 20);
            this.linkLabel.TabIndex = 0;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "E-Mail";
            this.linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // ZephirLinkControl
            // 
            this.Controls.Add(this.linkLabel);
            this.Name = "ZephirLinkControl";
            this.Size = new System.Drawing.Size(48, 20);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// A link label that cannot receive focus, so keyboard activation goes through the containing
    /// control's ProcessCmdKey instead.
    /// </summary>
    internal class ZephirLinkLabel : System.Windows.Forms.LinkLabel
    {
        public ZephirLinkLabel()
        {
            // Do not allow focus on link label.
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }
}
