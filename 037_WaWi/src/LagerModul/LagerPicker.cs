/*
 * A Windows Forms picker for choosing a store area (LagerBereich) and, optionally, a storage place
 * (LagerPlatz) within it. A value can arrive in four ways: the search dialog in Suchen, typed
 * numbers resolved in PickerValidating, a database ID through DatensatzID, or direct assignment.
 * All of these except Suchen go through the LagerBereich setter. That setter checks the area's
 * type against the allowed list whenever an article is set, fills the store number, area number
 * and name boxes, and raises the selection change. The selection change refills an optional
 * external place combo box, and the Lagerplatz getter reads that combo box first.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using DatabaseLibrary.Base;
using System.ComponentModel;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
    using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    /// <summary>
    /// Summary description for LagerPicker.
    /// </summary>

    public class LagerPicker : BasePicker
    {
        private System.ComponentModel.IContainer components=null;

        private ZephirComboBox cobLagerplatz;

        /// <summary>
        /// The current area. Suchen writes this field directly, bypassing the setter's type check.
        /// </summary>
        private LagerBereich lagerBereich;

        /// <summary>
        /// A place chosen explicitly. The Lagerplatz getter returns it only while it still belongs
        /// to the current area.
        /// </summary>
        private LagerPlatz lagerPlatz;

        /// <summary>
        /// When true, the LagerBereich setter skips the store-type check.
        /// </summary>
        private bool LpAusInventur;


        private bool allowHilfslager;
        private ZephirTextBox tbBereich;

        private Artikel artikel;

        /// <summary>False: die Suche zeigt alle Lagerplätze, nicht nur die, die den Artikel aufnehmen können.</summary>
        public bool Artikellagersuche = true;

        /// <summary>
        /// Consulted only when an article is set. The constructor seeds it with Normal.
        /// </summary>
        private List<LagerTyp> zulässigeLagerTypen = new List<LagerTyp>();
    
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // LagerPicker
            // 
            this.Name = "LagerPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Default ctor. Initializes the LagerPicker.
        /// </summary>
        public LagerPicker() : base(true)
        {
            // The handler is attached before the early return, so the combo refill also works when
            // no user is logged in.
            InitializeComponent();

            this.AuswahlGeändert += LagerPicker_AuswahlGeändert;

            // Without a current user, the area box is never created. That is why the other members
            // check tbBereich for null.
            if (User.Current == null)
                return;
            
            tbBereich = new ZephirTextBox();
            tbBereich.TextAlign = HorizontalAlignment.Right;
            tbBereich.TabIndex = 1;
            this.Controls.Add(tbBereich);

            //also adjust the width settings for proper usage on layout window
            // BasePicker places its boxes side by side without docking: the search button and the
            // name move right by the area box, which stands beside the store's number.
            SetTextboxNummerSize(60);
            tbNummer.Width = 20;
            tbBereich.Bounds = new System.Drawing.Rectangle(20, 0, 40, tbNummer.Height);


            tbBereich.TextChanged += new EventHandler(OnContentChanged);

            // By default only normal stores pass the check in the LagerBereich setter.
            ZulässigeLagerTypen.Add(LagerTyp.Normal);
        }

        public override bool Protected
        {
            get
            {
                return base.Protected;
            }
            set
            {
                base.Protected = value;
                // tbBereich exists only when the constructor found a current user.
                if (User.Current == null)
                    return;
                tbBereich.Protected = base.Protected;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowHilfslager
        {
            [DebuggerStepThrough]
            get
            {
                return this.allowHilfslager;
            }
            set
            {
                this.allowHilfslager = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<LagerTyp> ZulässigeLagerTypen
        {
            [DebuggerStepThrough]
            get
            {
                return this.zulässigeLagerTypen;
            }
        }
         
        public bool LagerAuswahlAusInventur
        {
            get
            {
                return this.LpAusInventur;
            }
            set
            {
                this.LpAusInventur = value;
            }
        }
        

        /// <summary>
        /// LagerBereich ist die Property des <see cref="LagerModul.Lager"/> Datenbankobjektes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LagerBereich LagerBereich
        {
            [DebuggerStepThrough]
            get
            {
                return this.lagerBereich;
            }

            set
            {
                // The check runs only when both an area and an article are given, so assigning
                // null is always accepted.
                if (value != null && this.artikel != null)
                {
                    // For example, with the default list [Normal] and an area of another type,
                    // this throws the first message. Because the throw comes before the
                    // assignment, the previous selection stays.
                    if ((this.ZulässigeLagerTypen.IndexOf(value.LagerTyp) == -1) && (this.LpAusInventur != true))
                    {
                        if (this.ZulässigeLagerTypen.Contains(LagerTyp.Normal) == true &&
                            this.ZulässigeLagerTypen.Contains(LagerTyp.Kundenbeistelllager) == false)
                        {
                            throw new InvalidOperationException(Sprachtools.Translate("Hilfslager dürfen nicht verwendet werden."));
                        }
                        else if (this.ZulässigeLagerTypen.Contains(LagerTyp.Kundenbeistelllager) == true)
                        {
                            throw new InvalidOperationException(Sprachtools.Translate("Es darf nur aus dem Kundenbeistelllager entnommen werden."));
                        }
                        else
                        {
                            throw new InvalidOperationException(Sprachtools.Translate("Dieses Lager darf nicht verwendet werden."));
                        }
                    }
                }
                       

                this.lagerBereich = value;
                // The selection change is raised before the text boxes below are updated.
                this.OnAuswahlGeändert();
                
                if (value != null)
                {
                    this.tbNummer.Text = value.Lager.Nummer.ToString();

                    // A default area stands for the store itself, so the name box shows the
                    // store's name and the area box stays empty.
                    if (value.IsDefault)
                    {
                        this.tbBezeichnung.Text = value.Lager.Bezeichnung;
                        if (this.tbBereich != null)
                            this.tbBereich.Text = "";
                    }
                    else
                    {
                        this.tbBezeichnung.Text = value.FullName;
                        if (this.tbBereich != null)
                            this.tbBereich.Text = value.Nummer.ToString();
                    }
                }
                else
                {
                    if (this.tbBereich != null)
                        this.tbBereich.Text = "";
                    this.tbNummer.Text = "";
                    this.tbBezeichnung.Text = "";
                    this.Text = "";
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LagerPlatz Lagerplatz
        {
            get { 
                // The combo box takes priority. If its selected item is not a LagerPlatz, the cast
                // yields null.
                if(this.cobLagerplatz != null && this.cobLagerplatz.SelectedItem!=null)
                    return this.cobLagerplatz.SelectedItem as LagerPlatz;

                // A place remembered from another area is ignored, for example after
                // PickerValidating resolved new numbers.
                if (this.lagerPlatz !=null && this.lagerPlatz.LagerBereich == this.lagerBereich)
                    return this.lagerPlatz;

                // When there is no explicit place, the area's default place is returned.
                return (this.LagerBereich == null) ? null :
                    this.lagerBereich.DefaultLagerPlatz;       
            }
            set
            {
                // This runs the area setter first. If the type check throws there, lagerPlatz is
                // left unchanged.
                this.LagerBereich = ((value == null) ? null : value.LagerBereich);
                this.lagerPlatz = value;
                // The place shows its own name, as a place chosen by the search shows it.
                if (value != null)
                    this.tbBezeichnung.Text = value.FullName;
            }
            
        }
     
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Artikel Artikel
        {
            get
            {
                return this.artikel;
            }
            set
            {
                this.artikel = value;
            }

        }

        protected override bool Suchen()
        {
            // When Artikellagersuche is false, no article is passed, so the dialog does not narrow
            // the list to stores that can hold it.
            LagerFormular lf = new LagerFormular(true, Artikellagersuche ? this.Artikel : null);
            if (lf.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Both fields are cleared first, so a place from an earlier choice cannot
                    // survive a new choice.
                    lagerBereich = null;
                    lagerPlatz = null;
                    lagerBereich = lf.GewählterLagerBereich;

                    if (lf.GewählterLagerPlatz != null)
                    {
                        tbBezeichnung.Text = lf.GewählterLagerPlatz.FullName;
                        // A default place is not stored. The Lagerplatz getter returns it anyway
                        // through the area's DefaultLagerPlatz.
                        if (!lf.GewählterLagerPlatz.IsDefault)
                        {
                            lagerPlatz = lf.GewählterLagerPlatz;
                        }
                    }
                    else
                    {
                        // a store (its default area) or an area: its name, as the LagerBereich setter shows it
                        tbBezeichnung.Text = lagerBereich == null ? "" : lagerBereich.FullName;
                    }
                    if (lf.GewählterLagerBereich != null)
                    {
                        tbNummer.Text = lf.GewählterLagerBereich.Lager.Nummer;
                        // Unlike the LagerBereich setter, this fills the area box even for a
                        // default area.
                        this.tbBereich.Text = lf.GewählterLagerBereich.Nummer;
                    }
                    else
                    {
                        tbNummer.Text = "";
                        this.tbBereich.Text = "";
                    }
                    // The selection change is raised once, after all fields and boxes are set.
                    OnAuswahlGeändert();
                }
                catch (Exception exc)
                {
                    ZephirEvents.Notification(exc);
                    // If any step fails, the setter clears the whole selection. The method still
                    // returns true, because the dialog was confirmed.
                    LagerBereich = null;
                }
                return true;
            }
            // Returned when the dialog is not confirmed. The previous selection is kept.
            return false;
        }       

        protected override void PickerValidating()
        {
            // An empty store number clears the selection. Otherwise the area is looked up by the
            // user, the store number and the area number, and assigned through the setter, so the
            // type check applies.
            this.LagerBereich = this.tbNummer.Text == "" ? null : this.LagerBereich = LagerBereich.GetLagerBereich(this.User, this.tbNummer.Text, this.tbBereich.Text);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ZephirComboBox LagerplatzCombo
        {
            get { 
                return this.cobLagerplatz;
            }
            set
            {
                this.cobLagerplatz = value;
            }
        }

        private void LagerPicker_AuswahlGeändert(object sender, EventArgs e)
        {
            if (this.cobLagerplatz != null)
            {
                // Clearing the items also clears the selection, so Lagerplatz falls back to the
                // remembered or default place.
                this.cobLagerplatz.Items.Clear();
                if (this.LagerBereich != null)
                {
                    foreach (LagerPlatz l in this.LagerBereich.Lagerplätze)
                    {
                        // Default places are left out. Choosing none of the listed places means
                        // the area's default place.
                        if (!l.IsDefault)
                            this.cobLagerplatz.Items.Add(l);
                    }
                }
            }
        }
        #region IDatensatzPicker-Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int DatensatzID
        {
            get
            {
                // 0 means that no area is selected.
                return (this.LagerBereich == null) ? 0 : this.LagerBereich.ID;
            }
            set
            {
                // Invalid IDs clear the selection. Valid ones go through the setter and its type
                // check.
                this.LagerBereich = DatensatzToolkit.IsValidID(value) ? LagerManager.GetLagerBereich(value) : null;
            }
        }
        #endregion

        public void ChangeText(string text)
        {
            // This changes only the displayed name. The selected area and place stay as they are.
            tbBezeichnung.Text = text;
        }
    }
    
}
