/*
 * Shows a business partner's contacts in a sortable list with ten columns, one row per contact.
 * AnsprechpartnerListeLaden fills the rows from a partner. UpdateListView writes each contact's
 * fields into its row and keeps the contact object on the name cell, which SelectedAnsprechpartner
 * and AnsprechpartnerListe read back. Setup runs only when a current user exists. Init builds the
 * column types and the archive menu entry. InitSortierung loads the user's saved sort order once,
 * when the control first becomes visible. The archive menu entry hands work to the hosting
 * ZephirBaseForm.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Fenvito;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary.SpecialControls;

namespace WindowsControlLibrary
{
    [DesignerCategory("Form")]
    public class AnsprechpartnerListView : ZephirListView
    {
        /// <summary>
        /// Current user and its database connection, set in the constructor; both stay null when no
        /// user is logged in, for example in the designer.
        /// </summary>
        private User user;
        private DB_Connection dbconn;
        /// <summary>
        /// Cached result of ListViewName, computed on first use.
        /// </summary>
        private String listViewName;

        /// <summary>
        /// Keeps InitSortierung from reading the saved sort order more than once.
        /// </summary>
        private bool userSettingsLoaded = false;
        private bool archivierteAnzeigen;
        private MenuItem miArchivieren;
        /// <summary>
        /// Hosting form, set through BaseForm; the archive menu entry depends on it.
        /// </summary>
        ZephirBaseForm zbf;

        public AnsprechpartnerListView()
        {
            InitializeComponent();
            
            // Without a current user, Init is skipped, so the archive menu item and column types
            // are not set up.
            if (User.Current != null)
            {
                this.user = User.Current;
                this.dbconn = user.Datenbankverbindung;
                this.Init();
            }
        }

        public void Init()
        {
            // Contextmenü
            this.miArchivieren = new MenuItem(Sprachtools.Translate("Archivieren"), new EventHandler(miArchivieren_Click));
            // The item is appended to the inherited ContextMenu, so that menu must already exist
            // when Init runs.
            this.ContextMenu.MenuItems.Add(this.miArchivieren);

            // Standardspalten setzen
            ZephirColumnTypes[] spaltenTypen = new ZephirColumnTypes[this.Columns.Count];

            // Indexes come from the order in InitializeComponent's AddRange: Anrede is 0, Name is
            // 1, and VDA code is 9.
            spaltenTypen[this.chAnrede.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chName.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chVorname.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chTelefon.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chFax.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chEmail.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chHandy.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chFunktion.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chFirma.Index] = ZephirColumnTypes.Text;
            spaltenTypen[this.chVDAcode.Index] = ZephirColumnTypes.Text;

            this.SetColumnTypes(spaltenTypen);
            this.SetListViewColumns();

            // The VDA column is shown only when a VDA license exists and the column is marked
            // visible; otherwise it is hidden, even if it is marked visible.
            if (Lizenzen.GetLicenseCount(LizenzTyp.VDA) > 0
                && this.GetColumnVisibilities()[this.chVDAcode.Index])
            {
                ShowColumn(this.chVDAcode);
            }
            else
            {
                HideColumn(this.chVDAcode);
            }
        }

        public ZephirBaseForm BaseForm { get => zbf; set => zbf = value; }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Recomputed on every mouse-up: archiving is offered only with a selection, a host
            // form, and that form in edit mode.
            this.miArchivieren.Visible = this.SelectedItems.Count > 0 && this.zbf != null && this.zbf.IsEditiermodus;
            base.OnMouseUp(e);
        }

        void miArchivieren_Click(object sender, EventArgs e)
        {
            // The selected rows are not passed on; the host form's Archivieren decides what to
            // archive.
            if (this.SelectedItems.Count == 0)
            {
                return;
            }

            if (this.zbf != null)
            {
                try
                {
                    this.zbf.Archivieren();
                }
                catch (Exception ex)
                {
                    // Failures are traced under the category "ZLV$" and shown to the user instead
                    // of being rethrown.
                    Trace.WriteLine(ex.ToString(), "ZLV$");
                    MessageBox.Show(ex.Message);
                };
            }
        }

        public void InitSortierung()
        {
            if (!userSettingsLoaded)
            {
                // Only the exact type loads the saved order, so subclasses skip it. If no row
                // matches, the current curr_sortColumn and curr_sortDirection are applied
                // unchanged.
                if (this.SortierreihenfolgeAusDB && this.AllowSorting && this.GetType().Equals(typeof(AnsprechpartnerListView)))
                {
                    using (DataReaderEx reader = this.dbconn.getResultReaderEx("SELECT s.SortColumnIdx,s.bAsc FROM listviews l,listviewcolumnsort s WHERE l.aName='" + ListViewName(this) + "' AND l.ListViewID=s.ListViewID AND s.UserID=" + this.user.ID))
                    {
                        if (reader.Read())
                        {
                            this.curr_sortColumn = reader.GetInt32(0);
                            this.curr_sortDirection = reader.GetBoolean(1);
                        }
                    }

                    this.SetSortedColumnImage(this.curr_sortColumn, this.curr_sortDirection);
                    this.SortBy(this.curr_sortColumn, this.curr_sortDirection);
                }

                // Set whether or not a sort order was loaded, so later visibility changes do not
                // query again.
                userSettingsLoaded = true;

                this.ResetUserSettingsLoaded();
            }
        }

        /// <summary>
        /// Returns "." followed by the control name, e.g. ".lvAnsprechpartner", and caches it in
        /// listViewName; the form lookup only logs when no form is found.
        /// </summary>
        string ListViewName(ListView lv)
        {
            if (this.listViewName == null)
            {
                try
                {
                    Form f = lv.FindForm();
                    String fName = f.GetType().FullName;
                }
                catch
                {
                    System.Diagnostics.Trace.WriteLine("Kein Form für '" + lv.Name + " / " + lv.GetType().ToString() + "' gefunden!", "ZLV$");
                }

                this.listViewName = "." + lv.Name;
            }

            return this.listViewName;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // No current user means no connection, so sorting is not initialised.
            if (User.Current != null)
            {
                this.InitSortierung();
            }
            base.OnVisibleChanged(e);
        }

        public bool ArchivierteAnzeigen
        {
            get { return this.archivierteAnzeigen; }
            set { this.archivierteAnzeigen = value; }
        }

        /// <summary>
        /// Rebuilds all rows from firma.Ansprechpartner, skipping archived contacts unless
        /// ArchivierteAnzeigen is set. When kat is given and is not the root category, contacts in
        /// kat or one of its subcategories are shown in bold. The row whose ID equals
        /// selectedAnspID is selected, and the rows are finally sorted by the name column.
        /// </summary>
        public void AnsprechpartnerListeLaden(GeschäftspartnerModul.Geschäftspartner firma, int selectedAnspID, Kategorie kat)
        {
            bool oldCacheValue = EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey;
            // The static caching flag is switched on for the load and restored in the finally
            // block, even if loading throws.
            EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = true;

            try
            {
                this.Items.Clear();

                foreach (GeschäftspartnerModul.Ansprechpartner ansp in firma.Ansprechpartner)
                {
                    // Archivierte nur anzeigen, wenn gewünscht.
                    if (!ansp.Archiviert || this.archivierteAnzeigen)
                    {
                        // One empty text per column, so every SubItems index used by
                        // UpdateListView exists.
                        ListViewItem lvi = new ListViewItem(new String[this.Columns.Count]);

                        // Tag holds the int ID that the comparison below and the single-argument
                        // UpdateListView use for lookup.
                        lvi.Tag = ansp.ID;

                        UpdateListView(ansp, lvi);
                        bool appendKat = false;

                        // With no category or the root category, appendKat is true, but the bold
                        // step below is skipped, so no row is emphasised.
                        if (kat != null && kat.KategorienID != kat.Root)
                            foreach (Kategorie angeschlossenerKat in ansp.KategorienListe.Items)
                            {
                                if (angeschlossenerKat.IstGleichOderUnterKategorieVon(kat))
                                {
                                    appendKat = true;
                                    break;
                                }
                            }
                        else
                            appendKat = true;

                        if (kat != null && kat.KategorienID != kat.Root)
                        {
                            if (appendKat)
                            {
                                lvi.Font = new System.Drawing.Font(lvi.Font, System.Drawing.FontStyle.Bold);
                            }
                        }

                        if ((int)lvi.Tag == selectedAnspID)
                        {
                            lvi.Selected = true;
                        }
                        this.Items.Add(lvi);
                    }
                }
                this.SortBy(this.chName, true);
            }
            finally
            {
                EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = oldCacheValue;
            }
        }

        /// <summary>
        /// Adds a row for a new contact and makes it the visible, selected and focused row.
        /// </summary>
        public void InsertListViewItem(GeschäftspartnerModul.Ansprechpartner ansp)
        {
            // ein neues Listview-Item anlegen
            ListViewItem listViewItem = new ListViewItem(new string[this.Columns.Count]);

            // mit der AnsprechpartnerID füllen
            listViewItem.Tag = ansp.ID;
            // The contact is stored on the name cell, where SelectedAnsprechpartner reads it.
            listViewItem.SubItems[this.chName.Index].Tag = ansp;

            // Eintrag in die Liste einfügen
            this.Items.Add(listViewItem);
            this.EnsureVisible(listViewItem.Index);

            // mit den Informationen befüllen
            this.UpdateListView(ansp);

            listViewItem.Selected = true;
            listViewItem.Focused = true;
        }

        /// <summary>
        /// Does nothing for a null contact or when no row carries its ID.
        /// </summary>
        public void UpdateListView(GeschäftspartnerModul.Ansprechpartner ansp)
        {
            if (ansp == null)
            {
                return;
            }
            ListViewItem lvi = this.FindByTag(ansp.ID);

            if (lvi != null)
            {
                this.UpdateListView(ansp, lvi);
            }
        }

        /// <summary>
        /// Returns the contact of the first selected row, or null when nothing is selected.
        /// </summary>
        public GeschäftspartnerModul.Ansprechpartner SelectedAnsprechpartner
        {
            get
            {
                if (this.SelectedItems.Count > 0)
                    return this.SelectedItems[0].SubItems[this.chName.Index].Tag as GeschäftspartnerModul.Ansprechpartner;
                return null;
            }
        }

        /// <summary>
        /// Returns one entry per row in display order; a row whose name cell holds no contact adds
        /// null.
        /// </summary>
        public List<GeschäftspartnerModul.Ansprechpartner> AnsprechpartnerListe
        {
            get
            {
                List<GeschäftspartnerModul.Ansprechpartner> list = new List<GeschäftspartnerModul.Ansprechpartner>();
                foreach (ListViewItem li in Items)
                {
                    list.Add(li.SubItems[this.chName.Index].Tag as GeschäftspartnerModul.Ansprechpartner);
                }
                return list;
            }
        }

        /// <summary>
        /// Overwrites the row's cells and re-attaches the contact to the name cell, so the row and
        /// the object stay in step. The VDA cell joins plant and unloading code, e.g. "12" and "3"
        /// give "12 - 3", and two empty values give " - ".
        /// </summary>
        public void UpdateListView(GeschäftspartnerModul.Ansprechpartner ansp, ListViewItem lvi)
        {
            lvi.SubItems[this.chName.Index].Tag = ansp;
            lvi.SubItems[this.chName.Index].Text = ansp.Nachname;

            lvi.SubItems[this.chVorname.Index].Text = ansp.Vorname;

            lvi.SubItems[this.chFunktion.Index].Text = ansp.Funktion;

            lvi.SubItems[this.chTelefon.Index].Text = Format.Telefonnummer(ansp.Vorw, ansp.Telefon);

            lvi.SubItems[this.chFax.Index].Text = Format.Telefonnummer(ansp.FaxVorw, ansp.Fax);

            lvi.SubItems[this.chHandy.Index].Text = Format.Telefonnummer(ansp.HandyVorw, ansp.Handy);

            lvi.SubItems[this.chEmail.Index].Text = ansp.EMail;

            lvi.SubItems[this.chFirma.Index].Text = ansp.FirmBez1;

            lvi.SubItems[this.chVDAcode.Index].Text = ansp.VDAwk + " - " + ansp.VDAas;


            lvi.SubItems[this.chAnrede.Index].Text = Sprachtools.Translate("{0} {1}", ansp.Anrede, ansp.Titel);
        }

        #region Windows Form-Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on explicit disposal; the base class
            // is always called.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code generated by the Windows Form Designer

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            this.SuspendLayout();
            // 
            // chName
            // 
            this.chName.Text = "Name";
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
            this.chVDAcode});
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
        #region Windows Form-Designer generated code
        /// <summary>
        /// Column fields are created in InitializeComponent; their Index values depend on the
        /// AddRange order there, not on this declaration order.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chVorname;
        private System.Windows.Forms.ColumnHeader chTelefon;
        private System.Windows.Forms.ColumnHeader chFax;
        private System.Windows.Forms.ColumnHeader chEmail;
        private System.Windows.Forms.ColumnHeader chHandy;
        private System.Windows.Forms.ColumnHeader chFunktion;
        private System.Windows.Forms.ColumnHeader chAnrede;
        private System.Windows.Forms.ColumnHeader chFirma;
        private System.Windows.Forms.ColumnHeader chVDAcode;
        #endregion
    }
}
