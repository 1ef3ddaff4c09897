/*
 * Shows a business partner's contact persons in a list view, one row per person, with salutation,
 * names, phone numbers, email, function, three company lines and an optional VDA code column.
 * AnsprechpartnerListeLaden rebuilds all rows from the partner and UpdateListView writes one
 * person's values into a row. Each row's Tag holds the person's ID, which FindByTag uses, while
 * the Tag of the name subitem holds the object, which AnsprechpartnerListe and
 * SelectedAnsprechpartner read back. The saved sort order is loaded once from the database when
 * the control becomes visible. The context menu's archive entry passes the action on to the
 * assigned base form.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using System.Drawing;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
    [DesignerCategory("Form")]
	public class AnsprechpartnerListView : ZephirListView
    {
        #region --------------------- Membervariablen ---------------------

        /// <summary>
        /// Set by InitSortierung so the sort settings are read from the database at most once per
        /// control.
        /// </summary>
        bool userSettingsLoaded;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chVorname;
        private System.Windows.Forms.ColumnHeader chTelefon;
        private System.Windows.Forms.ColumnHeader chFax;
        private System.Windows.Forms.ColumnHeader chEmail;
        private System.Windows.Forms.ColumnHeader chHandy;
        private System.Windows.Forms.ColumnHeader chFunktion;
        private System.Windows.Forms.ColumnHeader chAnrede;
        private System.Windows.Forms.ColumnHeader chFirma;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader chVDAcode;
        private System.Windows.Forms.ColumnHeader chFirma2;
        private System.Windows.Forms.ColumnHeader chFirma3;
        /// <summary>
        /// Only read by AnsprechpartnerListeLaden, so changing it takes effect on the next load.
        /// </summary>
        private bool archivierteAnzeigen = false;

        private MenuItem miArchivieren;
        /// <summary>
        /// Target of the archive action; while it is null the menu entry is hidden and a click does
        /// nothing.
        /// </summary>
        private ZephirBaseForm3 zbf;

        #endregion #region --------------------- Membervariablen ---------------------

        #region --------------------- Konstruktor ---------------------

        public AnsprechpartnerListView()
        {
            InitializeComponent();
            // Without a logged-in user the constructor stops after creating the columns, leaving
            // user, dbConn and the archive menu entry unset and Init not run.
            if (User.Current == null)
                return;
            this.user = User.Current;
            this.dbConn = User.Current.Datenbankverbindung;
            Init();
        }

        #endregion #region --------------------- Konstruktor ---------------------

        #region --------------------- Eigenschaften ---------------------

        public ZephirBaseForm3 BaseForm
        {
            get { return zbf; }
            set { zbf = value; }
        }

        public List<WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner> AnsprechpartnerListe
        {
            get
            {
                List<WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner> list = new List<WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner>();
                // The as-cast yields a null entry for any row whose name subitem carries no
                // Ansprechpartner object.
                foreach (ListViewItem lvi in this.Items)
                    list.Add(lvi.SubItems[chName.Index].Tag as WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner);
                return list;
            }
        }

        public WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner SelectedAnsprechpartner
        {
            get
            {
                if (this.SelectedItems.Count > 0)          
                    return this.SelectedItems[0].SubItems[chName.Index].Tag as WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner;
                return null;
            }
        }

        public Boolean ArchivierteAnzeigen
        {
            get { return archivierteAnzeigen; }
            set { archivierteAnzeigen = value; }
        }

        #endregion #region --------------------- Eigenschaften ---------------------

        #region --------------------- Methoden ---------------------

        public void AnsprechpartnerListeLaden(Geschäftspartner Firma, Int32 SelectedAnspID, Kategorie Kat)
        {
            // The static caching flag of EditableComboBox is switched on while the rows are built,
            // and the finally block restores the previous value even if loading throws.
            Boolean b = WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey;
            WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = true;
            try
            {
                Items.Clear();
                foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansp in Firma.Ansprechpartner)
                {
                    if (Ansp.Archiviert == true && archivierteAnzeigen == false)
                        continue;
                    // One subitem slot per column, so UpdateListView can index every column
                    // through its header's Index.
                    ListViewItem lvi = new ListViewItem(new String[Columns.Count]);
                    lvi.Tag = Ansp.ID;
                    UpdateListView(Ansp, lvi);

                    bool kategorieZugeordnet = false;
                    // With no category or the root category, every row counts as assigned and none
                    // is bolded. Otherwise a row is bold when any of its categories equals Kat or
                    // lies below it, for example a person filed under a subcategory of the chosen
                    // category.
                    if (Kat != null && Kat.KategorienID != Kat.Root)    
                    {
                        foreach (Kategorie k in Ansp.KategorienListe.Items)
                        {
                            if (k.IstGleichOderUnterKategorieVon(Kat))
                            {
                                kategorieZugeordnet = true;
                                break;
                            }
                        }
                    }
                    else
                        kategorieZugeordnet = true;

                    if (Kat != null && Kat.KategorienID != Kat.Root)
                        if (kategorieZugeordnet)
                            lvi.Font = new Font(lvi.Font, FontStyle.Bold);
                    // Unboxes the ID stored above. The row whose ID equals SelectedAnspID starts
                    // out selected.
                    if ((Int32)lvi.Tag == SelectedAnspID)
                        lvi.Selected = true;
                    Items.Add(lvi);
                }
                // Sorts once, after all rows are in, rather than on each insert.
                SortBy();
            }
            finally
            {
                WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = b;
            }
        }

        public void Init()
        {
            // Init runs twice (constructor and search panel): the entry is added once
            if (miArchivieren == null)
            {
                miArchivieren = new MenuItem(Sprachtools.Translate("Archivieren"), new EventHandler(miArchivieren_Click));
                ContextMenu.MenuItems.Add(miArchivieren);
            }

            // The array is indexed by each header's Index, so its order follows the AddRange order
            // in InitializeComponent (Anrede first, VDA code last) and not the order of these
            // lines.
            ZephirColumnTypes[] cols = new ZephirColumnTypes[this.Columns.Count];
            cols[chAnrede.Index] = ZephirColumnTypes.Text;
            cols[chName.Index] = ZephirColumnTypes.Text;
            cols[chVorname.Index] = ZephirColumnTypes.Text;
            cols[chTelefon.Index] = ZephirColumnTypes.Text;
            cols[chFax.Index] = ZephirColumnTypes.Text;
            cols[chEmail.Index] = ZephirColumnTypes.Text;
            cols[chHandy.Index] = ZephirColumnTypes.Text;
            cols[chFunktion.Index] = ZephirColumnTypes.Text;
            cols[chFirma.Index] = ZephirColumnTypes.Text;
            cols[chVDAcode.Index] = ZephirColumnTypes.Text;
            cols[chFirma2.Index] = ZephirColumnTypes.Text;
            cols[chFirma3.Index] = ZephirColumnTypes.Text;
            SetColumnTypes(cols);

            SetListViewColumns();

            // The VDA column is shown only when at least one VDA licence exists and the stored
            // visibility for that column is true. In every other case it is hidden and its
            // SpaltenGeschützt entry is set to 1.
            if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.VDA) > 0)
                if (GetColumnVisibilities()[chVDAcode.Index])
                {
                    ShowColumn(chVDAcode);
                    SpaltenGeschützt[chVDAcode.Index] = 0;
                }
                else
                {
                    HideColumn(chVDAcode);
                    SpaltenGeschützt[chVDAcode.Index] = 1;
                }
            else
            {
                HideColumn(chVDAcode);
                SpaltenGeschützt[chVDAcode.Index] = 1;
            }
        }

        public void InitSortierung()
        {
            if (!this.userSettingsLoaded)
            {
                // The query runs only when sorting from the database is enabled, sorting is
                // allowed and the control is exactly this type, not a subclass. Otherwise only the
                // flag below is set.
                if (this.SortierreihenfolgeAusDB && this.AllowSorting && this.GetType().Equals(typeof(AnsprechpartnerListView)))
                {
                    // Looks up the saved sort column index and direction for this list view's name
                    // and the current user's profile.
                    DataReaderEx reader = this.dbConn.getResultReaderEx("SELECT s.SortColumnIdx,s.bAsc FROM listviews l,listviewcolumnsort s WHERE l.aName='" + this.ListViewName(this) + "' AND l.ListViewID=s.ListViewID AND s.ProfileID=" + this.user.Profile.ID.ToString());
                    try
                    {
                        // Only the first result row is used. If there is none, the current column
                        // and direction stay as they are and are still applied below.
                        if (reader.Read())
                        {
                            this.AusgewählteSpalte = reader.GetInt32(0);
                            this.curr_sortDirection = reader.GetSByte(1);
                        }
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Dispose();
                    }
                    this.SetSortedColumnImage(this.AusgewählteSpalte, this.curr_sortDirection, false);
                    this.SortBy(this.AusgewählteSpalte, this.curr_sortDirection);
                }
                this.userSettingsLoaded = true;
                ResetUserSettingsLoaded();
            }
        }

        /// <summary>
        /// The row must be added with its ID Tag before UpdateListView(Ansp), because that overload
        /// finds the row through FindByTag and fills in its text.
        /// </summary>
        public void InsertListViewItem(WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansp)
        {
            ListViewItem lvi = new ListViewItem(new String[Columns.Count]);
            lvi.Tag = Ansp.ID;
            lvi.SubItems[chName.Index].Tag = Ansp;
            Items.Add(lvi);
            EnsureVisible(lvi.Index);
            UpdateListView(Ansp);
            lvi.Selected = true;
            lvi.Focused = true;
        }

        /// <summary>
        /// Cached in listViewName after the first call. The form lookup only writes a trace line
        /// when no form is found, for example when FindForm returns null. The cached name is a dot
        /// followed by the control's Name, for example ".lvAnsp".
        /// </summary>
        private String ListViewName(ListView LV)
        {
            if (listViewName == null)
            {
                try
                {
                    LV.FindForm().GetType().FullName.ToString();
                }
                catch
                {
                    System.Diagnostics.Trace.WriteLine("Kein Form für '" + LV.Name + " / " + LV.GetType().ToString() + "' gefunden!", "ZLV$");
                }

                this.listViewName = "." + LV.Name;
            }
            return this.listViewName;
        }

        public void UpdateListView(WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansp)
        {
            if (Ansp == null)
                return;
            // A person without a row in the list is ignored.
            ListViewItem lvi = this.FindByTag(Ansp.ID);
            if (lvi != null)
                UpdateListView(Ansp, lvi);
        }

        /// <summary>
        /// Also stores the object in the name subitem's Tag, which the selection and list
        /// properties read back.
        /// </summary>
        public void UpdateListView(WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansp, ListViewItem Lvi)
        {
            Lvi.SubItems[chName.Index].Tag = Ansp;
            Lvi.SubItems[chName.Index].Text = Ansp.Nachname;
            Lvi.SubItems[chVorname.Index].Text = Ansp.Vorname;
            Lvi.SubItems[chFunktion.Index].Text = Ansp.Funktion;

            Lvi.SubItems[chTelefon.Index].Text = global::WindowsControlLibrary.Misc.Format.Telefonnummer(Ansp.Vorw, Ansp.Telefon);
            Lvi.SubItems[chFax.Index].Text = global::WindowsControlLibrary.Misc.Format.Telefonnummer(Ansp.FaxVorw, Ansp.Fax);
            Lvi.SubItems[chHandy.Index].Text = global::WindowsControlLibrary.Misc.Format.Telefonnummer(Ansp.HandyVorw, Ansp.Handy);
            Lvi.SubItems[chEmail.Index].Text = Ansp.EMail;                        

            // Without an own address, KundenID 1 or 2 fills all three company columns with a
            // translated default label; KundenID 2, for example, shows "Lieferanten
            // Voreinstellungen" three times. Any other KundenID, and every person with an own
            // address, shows FirmBez1 to FirmBez3.
            if (!Ansp.EigeneAnschrift)
            {
                if ((Ansp.KundenID == 1) || (Ansp.KundenID == 2))
                {
                    if (Ansp.KundenID == 1)
                    {
                        Lvi.SubItems[chFirma.Index].Text = Sprachtools.Translate("Kunden Voreinstellungen");
                        Lvi.SubItems[chFirma2.Index].Text = Sprachtools.Translate("Kunden Voreinstellungen");
                        Lvi.SubItems[chFirma3.Index].Text = Sprachtools.Translate("Kunden Voreinstellungen");
                    }
                    else
                    {
                        Lvi.SubItems[chFirma.Index].Text = Sprachtools.Translate("Lieferanten Voreinstellungen");
                        Lvi.SubItems[chFirma2.Index].Text = Sprachtools.Translate("Lieferanten Voreinstellungen");
                        Lvi.SubItems[chFirma3.Index].Text = Sprachtools.Translate("Lieferanten Voreinstellungen");
                    }
                }
                else
                {
                    Lvi.SubItems[chFirma.Index].Text = Ansp.FirmBez1;
                    Lvi.SubItems[chFirma2.Index].Text = Ansp.FirmBez2;
                    Lvi.SubItems[chFirma3.Index].Text = Ansp.FirmBez3;
                }
            }
            else
            {
                Lvi.SubItems[chFirma.Index].Text = Ansp.FirmBez1;
                Lvi.SubItems[chFirma2.Index].Text = Ansp.FirmBez2;
                Lvi.SubItems[chFirma3.Index].Text = Ansp.FirmBez3;
            }
            // The separator is always added, so a person without VDA values still shows " - ".
            Lvi.SubItems[chVDAcode.Index].Text = Ansp.VDAwk + " - " + Ansp.VDAas;
            // Salutation and title are passed through Translate with the format "{0} {1}".
            Lvi.SubItems[chAnrede.Index].Text = Sprachtools.Translate("{0} {1}", Ansp.Anrede, Ansp.Titel);
        }

        #endregion #region --------------------- Methoden ---------------------

        #region --------------------- Handler ---------------------

        /// <summary>
        /// A failed archive leaves the list as it was and shows the error message.
        /// </summary>
        private void miArchivieren_Click(object sender, EventArgs e)
        {
            // The selection is only checked here, not passed on; Archivieren is called on the base
            // form without arguments.
            if (SelectedItems.Count == 0)
                return;
            if (zbf != null)
            {
                try
                {
                    zbf.Archivieren();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Sprachtools.Translate("Archivieren"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Recomputed on every mouse-up, before the base handling, so the context menu offers
            // the entry only when a row is selected and a base form is assigned.
            miArchivieren.Visible = SelectedItems.Count != 0 && zbf != null;
            base.OnMouseUp(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // This can fire many times, but the userSettingsLoaded flag limits the database read
            // to the first call.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
                this.InitSortierung();
            base.OnVisibleChanged(e);
        }

        #endregion #region --------------------- Handler ---------------------

        #region Component Designer generierter Code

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
        /// The AddRange order below sets the column indexes that every chX.Index lookup in this
        /// class depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chVorname = new System.Windows.Forms.ColumnHeader();
            this.chTelefon = new System.Windows.Forms.ColumnHeader();
            this.chFax = new System.Windows.Forms.ColumnHeader();
            this.chEmail = new System.Windows.Forms.ColumnHeader();
            this.chHandy = new System.Windows.Forms.ColumnHeader();
            this.chFunktion = new System.Windows.Forms.ColumnHeader();
            this.chAnrede = new System.Windows.Forms.ColumnHeader();
            this.chFirma = new System.Windows.Forms.ColumnHeader();
            this.chVDAcode = new System.Windows.Forms.ColumnHeader();
            this.chFirma2 = new System.Windows.Forms.ColumnHeader();
            this.chFirma3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // chName
            // 
            this.chName.Text = "Nachname";
            // 
            // chVorname
            // 
            this.chVorname.Text = "Vorname";
            // 
            // chTelefon
            // 
            this.chTelefon.Text = "Telefon";
            // 
            // chFax
            // 
            this.chFax.Text = "Fax";
            // 
            // chEmail
            // 
            this.chEmail.Text = "E-Mail";
            // 
            // chHandy
            // 
            this.chHandy.Text = "Mobil";
            // 
            // chFunktion
            // 
            this.chFunktion.Text = "Funktion";
            // 
            // chAnrede
            // 
            this.chAnrede.Text = "Anrede";
            // 
            // chFirma
            // 
            this.chFirma.Text = "Firma";
            // 
            // chVDAcode
            // 
            this.chVDAcode.Text = "Code Werk / Abl.";
            // 
            // chFirma2
            // 
            this.chFirma2.Text = "Firma 2";
            // 
            // chFirma3
            // 
            this.chFirma3.Text = "Firma 3";
            // 
            // AnsprechpartnerListView
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAnrede,
            this.chName,
            this.chVorname,
            this.chTelefon,
            this.chFax,
            this.chEmail,
            this.chHandy,
            this.chFunktion,
            this.chFirma,
            this.chFirma2,
            this.chFirma3,
            this.chVDAcode});
            this.ResumeLayout(false);

        }
        #endregion
    }
}
