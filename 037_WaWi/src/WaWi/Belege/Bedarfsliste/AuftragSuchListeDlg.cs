/*
 * A search dialog that lists requirement entries from three sources as rows and filters them by a
 * search text. Laden stores the sources and rebuilds the list: one row per entry from each of the
 * two arrays, plus one combined row per dictionary key. Typing restarts a timer whose tick calls
 * Laden again, while Tab and F5 reload at once. The public properties read the selected row after
 * the dialog closes, and activating a row opens the production order or sales document behind its
 * first entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Bedarfsliste
{
    public class AuftragSuchListeDlg : ZephirDialog
    {
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvSuche;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chKunde;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private System.Windows.Forms.ColumnHeader chLieferfrist;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        /// <summary>
        /// Sources kept from the last Laden call, so that timer, Tab and F5 reloads can rebuild the
        /// list from the same data.
        /// </summary>
        private ArtikelBestandsbedingung[] wawibedListe;
        private ArtikelBestandsbedingung[] ppsbedListe;
        /// <summary>
        /// Keyed by production order ID. Each key becomes one list row that combines all of its
        /// entries.
        /// </summary>
        private ZDictionary<int, List<ArtikelBestandsbedingung>> wawippsbedListe;
        /// <summary>
        /// Stays true when no user is logged in. OnBenutzereingabe then ignores input, because it
        /// would otherwise read the current user's profile.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// When true, the next keystroke keeps whatever interval the timer already has instead of
        /// the profile delay. The flag then resets itself.
        /// </summary>
        public bool Intervallsetzen = false;

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Delays the reload after typing. It is created in components, so it is disposed together
        /// with them in Dispose.
        /// </summary>
        protected System.Windows.Forms.Timer suchTimer;

        public AuftragSuchListeDlg()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            isLoading = false;
        }

        /// <summary>
        /// Returns the entry list stored in the selected row's Tag, or null when nothing is
        /// selected. Single-source rows hold one entry, and combined rows hold every entry of their
        /// production order.
        /// </summary>
        public List<ArtikelBestandsbedingung> Auftrag
        {
            get
            {
                if (lvSuche.SelectedItems.Count == 0)
                    return null;
                else
                    return lvSuche.SelectedItems[0].Tag as List<ArtikelBestandsbedingung>;
            }
        }

        /// <summary>
        /// Returns the displayed text rather than a single field, so a combined row yields the
        /// joined string. Returns "" when nothing is selected.
        /// </summary>
        public string Auftragsnummer
        {
            get
            {
                if (lvSuche.SelectedItems.Count == 0)
                    return "";
                else
                    return lvSuche.SelectedItems[0].SubItems[chNummer.Index].Text;
            }
        }

        public string Geschäftspartner
        {
            get
            {
                if (lvSuche.SelectedItems.Count == 0)
                    return "";
                else
                    return lvSuche.SelectedItems[0].SubItems[chKunde.Index].Text;
            }
        }

        /// <summary>
        /// Clears and refills the list, applying the current search text to every row.
        /// </summary>
        public void Laden(ArtikelBestandsbedingung[] WaWibedListe,
                               ArtikelBestandsbedingung[] PPSbedListe,
                               ZDictionary<int, List<ArtikelBestandsbedingung>> WaWiPPSbedListe)
        {
            lvSuche.Empty();

            wawibedListe = WaWibedListe;
            ppsbedListe = PPSbedListe;
            wawippsbedListe = WaWiPPSbedListe;

            foreach (ArtikelBestandsbedingung bd in wawibedListe)
            {
                List<ArtikelBestandsbedingung> item = new List<ArtikelBestandsbedingung>();
                item.Add(bd);
                // An empty search text shows every entry. Otherwise the entry's own
                // SucheErfolgreich decides whether it is shown.
                if ((tbSuche.Text == "") || bd.SucheErfolgreich(tbSuche.Text))
                {
                    ListViewItem lvi = lvSuche.CreateNewItem(item);
                    lvi.SubItems[chNummer.Index].Text = bd.BelegTyp + " " + bd.Belegnummer;
                    lvi.SubItems[chKunde.Index].Text = bd.GeschäftspartnerBez;
                    lvi.SubItems[chLieferfrist.Index].Text = bd.Lieferfrist == null? "": Format.Date(bd.Lieferfrist);
                }
            }
            foreach (ArtikelBestandsbedingung bd in ppsbedListe)
            {
                if ((tbSuche.Text == "") || bd.SucheErfolgreich(tbSuche.Text))
                {
                    List<ArtikelBestandsbedingung> item = new List<ArtikelBestandsbedingung>();
                    item.Add(bd);
                    ListViewItem lvi = lvSuche.CreateNewItem(item);
                    lvi.SubItems[chNummer.Index].Text = bd.BelegTyp + " " + bd.Belegnummer;
                    lvi.SubItems[chKunde.Index].Text = bd.GeschäftspartnerBez;
                    lvi.SubItems[chLieferfrist.Index].Text = bd.Lieferfrist == null ? "" : Format.Date(bd.Lieferfrist);
                }
            }
            // Builds one row per production order, whose text is assembled from all of its entries
            // before the search filter is applied.
            foreach (int fertigungsauftragID in WaWiPPSbedListe.Keys)
            {
                List<ArtikelBestandsbedingung> FAbedarfsliste = wawippsbedListe[fertigungsauftragID];
                string Auftragsnummer = ""; 
                string Geschäftspartnerbezeichnung = "";
                DatabaseLibrary.ZephirDate Lieferfrist = null;
                bool erster = true;
                List<ArtikelBestandsbedingung> pAbol = new List<ArtikelBestandsbedingung>();
                for (int i = 0; i < FAbedarfsliste.Count; i++)
                {
                    ArtikelBestandsbedingung bd = FAbedarfsliste[i];
                    pAbol.Add(bd);
                    if (erster)
                    {
                        erster = false;
                        // Only the first entry contributes its customer order number. For example,
                        // entries AB 100 and AB 101 with customer order K1 give "K1; AB 100; AB
                        // 101".
                        Auftragsnummer += bd.Kundenauftragsnummer + "; " + bd.BelegTyp + " " + bd.Belegnummer;
                        Geschäftspartnerbezeichnung += bd.Kundenbezeichnung;
                        // Appends a partner name only if the text so far does not already contain
                        // it, ignoring case, so repeated partners appear once.
                        if (Geschäftspartnerbezeichnung.IndexOf(bd.GeschäftspartnerBez, System.StringComparison.OrdinalIgnoreCase) == -1)
                            Geschäftspartnerbezeichnung += "; " + bd.GeschäftspartnerBez;
                        Lieferfrist = bd.Lieferfrist;
                    }
                    else
                    {
                        Auftragsnummer += "; " + bd.BelegTyp + " " + bd.Belegnummer;
                        if (Geschäftspartnerbezeichnung.IndexOf(bd.GeschäftspartnerBez, System.StringComparison.OrdinalIgnoreCase) == -1)
                            Geschäftspartnerbezeichnung += "; " + bd.GeschäftspartnerBez;
                        // Keeps the earliest date seen. A null current value is replaced by
                        // whatever the next entry has. For example, 05.03 followed by 01.03 gives
                        // 01.03, while a null date leaves 05.03 in place.
                        if (Lieferfrist == null || bd.Lieferfrist != null && bd.Lieferfrist <= Lieferfrist)
                            Lieferfrist = bd.Lieferfrist;
                    }
                }
                // The combined row is matched against its joined texts, not against each entry
                // separately. An order with no entries yields empty texts and is shown only when
                // the search text is empty.
                if ((tbSuche.Text == "") || SucheErfolgreich(tbSuche.Text, Auftragsnummer, Geschäftspartnerbezeichnung))
                {
                    ListViewItem lvi = lvSuche.CreateNewItem(pAbol);
                    lvi.SubItems[chNummer.Index].Text = Auftragsnummer;
                    lvi.SubItems[chKunde.Index].Text = Geschäftspartnerbezeichnung;
                    lvi.SubItems[chLieferfrist.Index].Text = Lieferfrist == null ? "" : Format.Date(Lieferfrist);
                }
            }
            // Sorting runs after all three loops, so rows from every source are ordered together.
            lvSuche.SortBy();
        }

        /// <summary>
        /// Case-insensitive substring match on either column text. For example, "müller" matches
        /// "Müller GmbH".
        /// </summary>
        private bool SucheErfolgreich(string Suchstring, string Auftragsnummer, string Geschäftspartnerbezeichnung)
        {
            return Geschäftspartnerbezeichnung.ToLower().IndexOf(Suchstring,System.StringComparison.OrdinalIgnoreCase) != -1 || Auftragsnummer.ToLower().IndexOf(Suchstring, System.StringComparison.OrdinalIgnoreCase) != -1;
        }

        /// <summary>
        /// Only the first entry of the selected row decides what opens. A production order ID takes
        /// precedence over a document ID.
        /// </summary>
        private void lvSuche_ItemActivate(object sender, System.EventArgs e)
        {
            if (lvSuche.SelectedItems.Count != 0)
            {
                List<ArtikelBestandsbedingung> bedingungen = lvSuche.SelectedItems[0].Tag as List<ArtikelBestandsbedingung>;

                // This skips rows whose Tag holds no list or an empty list, such as a production
                // order without entries.
                if (bedingungen?.Count > 0)
                {
                    ArtikelBestandsbedingung bedingung = bedingungen[0];
                    if (bedingung != null)
                    {
                        if (bedingung.FaID.IsValidID())
                        {
                            // Without edit permission for record type "50" under the PPS licence,
                            // activation silently does nothing.
                            if (!new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("50", CallaTia.LizenzTyp.PPS, false).Edit)
                                return;
                            try
                            {
                                // The production order form is called by type and method name
                                // through the PPS library. Any exception is reported as a
                                // notification instead of escaping the event handler.
                                WindowsControlLibrary.Interfaces.ObjectSupport.InvokeStaticMethod(WindowsControlLibrary.Interfaces.Dlls.PPS,
                                     "PPS.Fertigungsaufträge.FertigungsauftragEditForm",
                                     "ShowFertigungsauftragEditFormFromWaWi", new object[] { bedingung.FaID, true, null });
                            }
                            catch (System.Exception Ex)
                            {
                                ZephirEvents.Notification(Ex);
                            }
                        }
                        else if (bedingung.BelegID.IsValidID())
                        {
                            // Loads the document by ID and shows its edit form modally. The using
                            // block disposes the form once it closes.
                            using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular beForm = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(WaWi.Belege.Base.BelegController.BelegLaden(bedingung.BelegID)))
                            {
                                beForm.ShowDialog(this);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Debounces typing. Each text change stops a running timer and starts it again, so Laden
        /// runs only after a pause. Any other sender reloads immediately.
        /// </summary>
        protected void OnBenutzereingabe(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;

            if (suchTimer.Enabled)
                suchTimer.Stop();

            if (sender is TextBox)
            {
                if (!Intervallsetzen)
                    suchTimer.Interval = WindowsControlLibrary.Benutzerverwaltung.User.Current.Profile.Suchverzögerung;
                else
                    Intervallsetzen = false;

                suchTimer.Start();
            }
            else
                Laden(wawibedListe, ppsbedListe, wawippsbedListe);
        }

        protected override bool ProcessDialogKey(Keys KeyData)
        {
            if (KeyData == Keys.Tab) //wegen ZListView mit deaktivierter Abfrage
            {
                Control aktiv = ActiveControl;
                // A list with items but no selection gets its first item selected and focused, so
                // keyboard navigation has a starting point.
                if (aktiv is ListView)
                {
                    ListView lv = (ListView)aktiv;
                    if (lv.Items.Count > 0 && lv.SelectedItems.Count == 0)
                    {
                        lv.Items[0].Selected = true;
                        lv.Items[0].Focused = true;
                    }
                }
                else if (aktiv is TextBox && (!(aktiv is WindowsControlLibrary.FenvitoTextBox) || (aktiv as WindowsControlLibrary.FenvitoTextBox).SucheNachÄnderung))
                {
                    // The pending delayed reload is cancelled, so the list is not built twice.
                    suchTimer.Stop();
                    Laden(wawibedListe, ppsbedListe, wawippsbedListe);
                }

            }
            else if (KeyData == Keys.F5)
            {
                suchTimer.Stop();
                Laden(wawibedListe, ppsbedListe, wawippsbedListe);
            }

            // The base call still runs after a reload, so Tab moves focus as usual.
            return base.ProcessDialogKey(KeyData);
        }

        private void suchTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each pause trigger exactly one reload.
            suchTimer.Stop();
            Laden(wawibedListe, ppsbedListe, wawippsbedListe);
        }

        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }


        /// <summary>
        /// Verwendete Ressourcen bereinigen.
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

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lvSuche = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chLieferfrist = new System.Windows.Forms.ColumnHeader();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.components = new System.ComponentModel.Container();
            this.suchTimer = new System.Windows.Forms.Timer(this.components);
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(763, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(675, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 468);
            this.buttonPanel.Size = new System.Drawing.Size(845, 40);
            // 
            // tbSuche
            // 
            this.tbSuche.Location = new System.Drawing.Point(80, 9);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(264, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // lvSuche
            // 
            this.lvSuche.AllowColumnReorder = true;
            this.lvSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSuche.BackColor = System.Drawing.SystemColors.Window;
            this.lvSuche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chKunde,
            this.chLieferfrist});
            this.lvSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSuche.FullRowSelect = true;
            this.lvSuche.GridLines = true;
            this.lvSuche.HideSelection = false;
            this.lvSuche.Location = new System.Drawing.Point(0, 40);
            this.lvSuche.Name = "lvSuche";
            this.lvSuche.Protected = false;
            this.lvSuche.Size = new System.Drawing.Size(842, 407);
            this.lvSuche.SpalteAnpassen = true;
            this.lvSuche.SpaltenGeschützt = new int[] {
        0,
        0,
        0};
            this.lvSuche.TabIndex = 1;
            this.lvSuche.UseCompatibleStateImageBehavior = false;
            this.lvSuche.View = System.Windows.Forms.View.Details;
            this.lvSuche.ItemActivate += new System.EventHandler(this.lvSuche_ItemActivate);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 398;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 351;
            // 
            // chLieferfrist
            // 
            this.chLieferfrist.Text = "Lieferfrist";
            this.chLieferfrist.Width = 89;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Suchtext:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel1.Location = new System.Drawing.Point(6, 449);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(480, 15);
            this.zephirLabel1.TabIndex = 1001;
            this.zephirLabel1.Text = "Um die Auswahl zu löschen, wählen Sie einen leeren Eintrag aus.";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // suchTimer
            // 
            this.suchTimer.Tick += new System.EventHandler(this.suchTimer_Tick);
            // 
            // AuftragSuchListeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(845, 508);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvSuche);
            this.Controls.Add(this.tbSuche);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "AuftragSuchListeDlg";
            this.Text = "Auftragssuche";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.tbSuche, 0);
            this.Controls.SetChildIndex(this.lvSuche, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
