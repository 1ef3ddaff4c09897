/*
 * Lets the user pick one of four data sets ("Kunden", "Lieferanten", "Artikel", "Lieferanten
 * Kataloge"), move fields from an available list into a chosen list, set a match threshold between
 * 60 and 100 percent, and run a duplicate check. Choosing a set in cobTabelle creates a search
 * object in QueryTask, subscribes the form to its progress, list-building and exit events, and
 * fills the available list from its column tables. StartClick copies the chosen field keys into
 * suchfelder and calls the object's Testen method by reflection. CancelClick and closing the form
 * call SetExit, and the exit event calls ShowForm. The running flag is set on start and cleared on
 * exit or failure, and it decides which toolbar click is acted on.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DublettenModul {
    public class DublettenFormular:WindowsControlLibrary.Base.ZephirFormular2 {
        /// <summary>
        /// Column keys (the Tag of each chosen list item) handed to Testen. It is filled fresh on
        /// every start, in the sorted order of lvGewählteFelder. It stays null if the constructor
        /// returns early for a missing user.
        /// </summary>
        private System.Collections.Generic.List<string> suchfelder;
        /// <summary>
        /// Start time of the current run. fortgeschritten subtracts it from the current time to
        /// show the elapsed search time.
        /// </summary>
        private DateTime zeit;
        /// <summary>
        /// Schema handles that supply table and column names for the record-count queries. las is
        /// used for the catalog count and for the supplier filter clause. ktab serves both the
        /// "Kunden" and "Lieferanten" counts, split by its eTyp column. batab is used for the
        /// "Artikel" count.
        /// </summary>
        private Fenvito.Dal.Schema.LieferantenartikelstammTable las;
        private Fenvito.Dal.Schema.KundenTable ktab;
        private Fenvito.Dal.Schema.BasisartikelTable batab;

        /// <summary>
        /// True from just before Testen is invoked until the exit event has been handled, or until
        /// Testen fails. It gates the toolbar Start and Cancel buttons and the SetExit call when
        /// the form closes.
        /// </summary>
        private bool running;
        /// <summary>
        /// Permission set built in InitZephirBaseClass from the form's role and license type.
        /// Dispose releases it.
        /// </summary>
        private WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet dsPermSet;

        /// <summary>
        /// The license type and the "1E" argument go to the base form unchanged.
        /// InitializeComponent runs before the user check, so the controls exist even when the rest
        /// of the setup is skipped.
        /// </summary>
        public DublettenFormular (): base(CallaTia.LizenzTyp.Duplikatpruefung,"1E") {
			// The table handles are taken before InitializeComponent, so they are already set when
			// any designer-wired handler fires.
			las = Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm;
			ktab = Fenvito.Dal.Schema.Tables.Kunden;
			batab = Fenvito.Dal.Schema.Tables.Basisartikel;
			InitializeComponent();

            // Without a logged-in user, the form keeps only its designer state. The combo box
            // stays empty, no table can be chosen, and suchfelder stays null.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) {
                return;
            }

            // Calls the override below with no search panel or tab control. Only the permission
            // set and aktRolle are set up.
            this.InitZephirBaseClass(null, null,false);
            suchfelder = new System.Collections.Generic.List<string>();
            // This overrides the designer value of 60 within the 60 to 100 range. The ValueChanged
            // handler then fires, so lbÜberWert reads "90 %" when the form first appears.
            trackBar1.Value = 90;
            // The four entries are translated with the same calls that
            // cobTabelle_SelectedIndexChanged uses for its comparisons. An entry must be
            // translated identically in both places, or selecting it does nothing.
            cobTabelle.Items.Add(WindowsControlLibrary.Globalization.Sprachtools.Translate("Kunden"));
            cobTabelle.Items.Add(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanten"));
            cobTabelle.Items.Add(WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikel"));
            cobTabelle.Items.Add(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanten Kataloge"));
            // Restricts the picker to suppliers. It is shown only while "Lieferanten Kataloge" is
            // selected.
            this.picklieferant.Typ = FiBuModul.Base.LieferantenTyp.Lieferant;
			// Removing the two buttons and inserting them at indexes 0 and 1 places Start first
			// and Cancel second in the base toolbar.
			this.toolStripBase.Items.Remove(this.tsStart);
			this.toolStripBase.Items.Remove(this.tsCancel);

			this.toolStripBase.Items.Insert(0,this.tsStart);
			this.toolStripBase.Items.Insert(1,this.tsCancel);
            // The designer creates both buttons disabled. Both are enabled here, and running
            // decides which button click is acted on.
            this.tsStart.Enabled = true;
            this.tsCancel.Enabled = true;
			// The form only searches and never edits, so the base toolbar's edit, delete, new,
			// save and discard buttons are hidden. Only the exit and help buttons get new
			// tooltips.
			tsBearbeiten.Visible = false;
			tsBeenden.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Beendet dieses Modul - Escape");
			tsHilfe.ToolTipText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ruft die Hilfe zu diesem Modul auf - F1");
			tsLöschen.Visible = false;
			tsNeu.Visible = false;
			tsSpeichern.Visible = false;
			tsVerwerfen.Visible = false;
		}

        #region Methods

        /// <summary>
        /// Replaces the base setup without calling it, so the search panel, tab control and search
        /// flag are ignored. Only the permission set is created and the current role is copied into
        /// aktRolle. The permission set is disposed in Dispose.
        /// </summary>
        protected override void InitZephirBaseClass (WindowsControlLibrary.SuchPanel SuchPanel, TabControl TabControl, bool Suche) {
            dsPermSet = new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(Rolle, LizenzTyp, false, this);
            aktRolle = Rolle;
		}

        /// <summary>
        /// Table, supplier and fields choose what the search reads (this form has no edit mode): they stay open after the
        /// base has protected the fields on load.
        /// </summary>
        protected override void OnLoad (EventArgs e) {
            base.OnLoad(e);
            SetEditable(this, true);
        }
        #endregion

        /// <summary>
        /// Each of the four branches follows the same steps. It creates a new search object in
        /// QueryTask and shows the supplier picker only for catalogs. It resets the progress
        /// labels, then shows the record count. It empties both field lists and subscribes to the
        /// object's three events. Finally it lists the object's columns as available fields. Column
        /// table 1 holds the display names, which are translated for the list text. Column table 0
        /// holds the keys stored in Tag, matched by index. Selecting a new table replaces the
        /// previous QueryTask, and any fields already chosen are lost.
        /// </summary>
        private void cobTabelle_SelectedIndexChanged (object sender, EventArgs e) {
            if (cobTabelle.Text == WindowsControlLibrary.Globalization.Sprachtools.Translate("Kunden")) {
                QueryTask = new Kunden.DubletteKunden();
                lblieferant.Visible = false;
                picklieferant.Visible = false;
                // ClearProgress writes "Datensatz:" into lbFortschritt, but the next line
                // overwrites it with the record count. Only the other labels and the progress bar
                // keep the reset.
                ClearProgress();
                // gettext returns the single COUNT value as text. Customers are the Kunden rows
                // whose eTyp equals 1.
                lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: ") + dbConn.gettext("SELECT COUNT(*) FROM " + ktab.TableName + " WHERE " + ktab.eTyp.ColumnName + " = 1");
                lvVerfügbareFelder.Items.Clear();
                lvGewählteFelder.Items.Clear();
                ((Kunden.DubletteKunden)QueryTask).fortgeschritten += new Base.Basis.fortschEH(this.fortgeschritten);
                ((Kunden.DubletteKunden)QueryTask).objerstellt += new Kunden.DubletteKunden.listeEH(this.DublettenFormular_objerstellt);
                ((Kunden.DubletteKunden)QueryTask).thexit += new Kunden.DubletteKunden.thexeh(this.DublettenFormular_thexit);
                // Index i pairs entry i of column table 1 (display name) with entry i of column
                // table 0 (key). Both tables must have the same length, or the key lookup goes out
                // of range.
                for (int i = 0; i < ((Kunden.DubletteKunden)QueryTask).textColumns[1].Count; i++) {
                    // The string array gives the item one subitem per column, so the indexing by
                    // chAlleFeldname.Index on the next line is valid.
                    ListViewItem it = new ListViewItem(new string[lvVerfügbareFelder.Columns.Count]);
                    it.SubItems[chAlleFeldname.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(((Kunden.DubletteKunden)QueryTask).textColumns[1][i].ToString());
                    it.Tag = ((Kunden.DubletteKunden)QueryTask).textColumns[0][i].ToString();
                    lvVerfügbareFelder.Items.Add(it);
                }
                // Sorting by the display-name column keeps the available list alphabetical, as
                // btneinzeln_Click does after every move.
                lvVerfügbareFelder.SortBy(0);
            } else if (cobTabelle.Text == WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanten")) {
                QueryTask = new LieferantenDubl.DubletteLieferanten();
                lblieferant.Visible = false;
                picklieferant.Visible = false;
                ClearProgress();
                // Suppliers are counted from the same Kunden table as customers, but with eTyp
                // equal to 2.
                lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: ") + dbConn.gettext("SELECT COUNT(*) FROM " + ktab.TableName + " WHERE " + ktab.eTyp.ColumnName + " = 2");
                lvVerfügbareFelder.Items.Clear();
                lvGewählteFelder.Items.Clear();
                ((LieferantenDubl.DubletteLieferanten)QueryTask).fortgeschritten += new Base.Basis.fortschEH(this.fortgeschritten);
                ((LieferantenDubl.DubletteLieferanten)QueryTask).objerstellt += new LieferantenDubl.DubletteLieferanten.listeEH(this.DublettenFormular_objerstellt);
                ((LieferantenDubl.DubletteLieferanten)QueryTask).thexit += new LieferantenDubl.DubletteLieferanten.thexeh(this.DublettenFormular_thexit);
                for (int i = 0; i < ((LieferantenDubl.DubletteLieferanten)QueryTask).textColumns[1].Count; i++) {
                    ListViewItem it = new ListViewItem(new string[lvVerfügbareFelder.Columns.Count]);
                    it.SubItems[chAlleFeldname.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(((LieferantenDubl.DubletteLieferanten)QueryTask).textColumns[1][i].ToString());
                    it.Tag = ((LieferantenDubl.DubletteLieferanten)QueryTask).textColumns[0][i].ToString();
                    lvVerfügbareFelder.Items.Add(it);
                }
                lvVerfügbareFelder.SortBy(0);
            } else if (cobTabelle.Text == WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikel")) {
                QueryTask = new ArtikelDubl.DubletteArtikel();
                lblieferant.Visible = false;
                picklieferant.Visible = false;
                ClearProgress();
                // Articles are counted over the whole Basisartikel table, without a filter.
                lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: ") + dbConn.gettext("select count(*) from " + batab.TableName);
                lvVerfügbareFelder.Items.Clear();
                lvGewählteFelder.Items.Clear();
                ((ArtikelDubl.DubletteArtikel)QueryTask).fortgeschritten += new Base.Basis.fortschEH(this.fortgeschritten);
                ((ArtikelDubl.DubletteArtikel)QueryTask).objerstellt += new ArtikelDubl.DubletteArtikel.listeEH(this.DublettenFormular_objerstellt);
                ((ArtikelDubl.DubletteArtikel)QueryTask).thexit += new ArtikelDubl.DubletteArtikel.thexeh(this.DublettenFormular_thexit);
                for (int i = 0; i < ((ArtikelDubl.DubletteArtikel)QueryTask).textColumns[1].Count; i++) {
                    ListViewItem it = new ListViewItem(new string[lvVerfügbareFelder.Columns.Count]);
                    it.SubItems[chAlleFeldname.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(((ArtikelDubl.DubletteArtikel)QueryTask).textColumns[1][i].ToString());
                    it.Tag = ((ArtikelDubl.DubletteArtikel)QueryTask).textColumns[0][i].ToString();
                    lvVerfügbareFelder.Items.Add(it);
                }
                lvVerfügbareFelder.SortBy(0);
            } else if (cobTabelle.Text == WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanten Kataloge")) {
                QueryTask = new LieferantenKatalogDubl.DubletteLieferantenKatalog();
                // Only this branch shows the supplier picker. StartClick checks its visibility to
                // know that QueryTask is a catalog search and can be cast to that type.
                lblieferant.Visible = true;
                picklieferant.Visible = true;
                ClearProgress();
                // The initial count covers all catalogs. picklieferant_ContentChanged narrows it
                // to one supplier once one is picked.
                lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: ") + dbConn.gettext("SELECT COUNT(*) FROM " + las.TableName);
                lvVerfügbareFelder.Items.Clear();
                lvGewählteFelder.Items.Clear();
                ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).fortgeschritten += new Base.Basis.fortschEH(this.fortgeschritten);
                ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).objerstellt += new LieferantenKatalogDubl.DubletteLieferantenKatalog.listeEH(this.DublettenFormular_objerstellt);
                ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).thexit += new LieferantenKatalogDubl.DubletteLieferantenKatalog.thexeh(this.DublettenFormular_thexit);
                // The catalog type exposes its columns as TextColumns with a capital T. The row
                // layout is the same as in the other branches: table 1 holds names and table 0
                // holds keys.
                for (int i = 0; i < ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).TextColumns[1].Count; i++) {
                    ListViewItem it = new ListViewItem(new string[lvVerfügbareFelder.Columns.Count]);
                    it.SubItems[chAlleFeldname.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).TextColumns[1][i].ToString());
                    it.Tag = ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).TextColumns[0][i].ToString();
                    lvVerfügbareFelder.Items.Add(it);
                }
                lvVerfügbareFelder.SortBy(0);
            }
        }

        /// <summary>
        /// Called by the Start toolbar button and by F5. Any failure, including the
        /// missing-selection check and errors from Testen, ends in the catch block. There it is
        /// shown through ZephirEvents.Notification instead of propagating.
        /// </summary>
        private void StartClick () {
            try {
                // A start needs a table (QueryTask set by the combo box) and at least one chosen
                // field. Otherwise the ArgumentException carries the translated message to the
                // notification below.
                if (QueryTask == null || lvGewählteFelder.Items.Count == 0) {
                    throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Tabelle oder kein Feld zur Überprüfung gewählt."));
                }

                // The list is rebuilt from the chosen items' Tag keys on every start. Removing a
                // field between runs therefore also removes it from the next search.
                suchfelder.Clear();
                for (int i = 0; i < lvGewählteFelder.Items.Count; i++) {
                    suchfelder.Add(lvGewählteFelder.Items[i].Tag.ToString());
                }

                // The first assignment is overwritten at once; only DateTime.Now matters as the
                // start point for the elapsed time.
                zeit = new System.DateTime();
                zeit = System.DateTime.Now;
                // The picker is visible only for "Lieferanten Kataloge", so the cast to the
                // catalog type below matches the object created in that branch.
                if (picklieferant.Visible) {
                    // A LieferantID of -1 means no supplier is picked. Then Append and
                    // LieferantenName are set to empty strings, and the catalog search gets no
                    // supplier filter. For a picked supplier with ID 42, Append becomes " WHERE "
                    // followed by the LieferantID column name, " = 42".
                    if (picklieferant.LieferantID != -1) {
                        ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).Append = " WHERE " + las.LieferantID.ColumnName + " = " + picklieferant.LieferantID.ToString();
                        ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).LieferantenName = picklieferant.Bezeichnung;
                    } else {
                        ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).Append = "";
                        ((LieferantenKatalogDubl.DubletteLieferantenKatalog)QueryTask).LieferantenName = "";
                    }
                }

                // running is set before the call, so a progress or exit event raised during Testen
                // already sees a running search. getTestMethod resets it if the call fails.
                running = true;
                getTestMethod(QueryTask);
            } catch (Exception ex) {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Blanks the duplicate count and search time, resets the progress bar and sets the
        /// progress label to the translated "Datensatz:".
        /// </summary>
        private void ClearProgress () {
            lbDubletten.Text = "";
            lbSuchzeit.Text = "";
            lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensatz:");
            progressBar1.Value = 0;
        }

        /// <summary>
        /// Finds the public method "Testen" on the runtime type of O and invokes it with the
        /// trackbar value (60 to 100) and suchfelder. If no such method exists, GetMethod returns
        /// null and Invoke throws. Errors thrown inside Testen arrive wrapped in a
        /// TargetInvocationException. Either way, running is cleared and the error is rethrown as
        /// an ApplicationException for StartClick to report.
        /// </summary>
        private void getTestMethod (object O) {
            try {
                System.Reflection.MethodInfo mtest = O.GetType().GetMethod("Testen");
                mtest.Invoke(O,new object[] {this.trackBar1.Value,suchfelder});
            } catch (Exception e) {
                running = false;
                throw new ApplicationException("getTestMethod",e);
            }
        }

        /// <summary>
        /// Called by the Cancel toolbar button and by F8. It calls the search object's
        /// parameterless SetExit by reflection. It does nothing before a table has been chosen.
        /// Whether the search actually stops is left to that method.
        /// </summary>
        private void CancelClick () {
            if (QueryTask == null) {
                return;
            }

            QueryTask.GetType().GetMethod("SetExit").Invoke(QueryTask,null);
        }

        /// <summary>
        /// Progress event handler. The bar value is an integer percentage: Fortschritt 37 of
        /// AnzahlTests 200 gives 3700 / 200 = 18. AnzahlTests must be above zero, and Fortschritt
        /// must not exceed it. The bar keeps its default maximum of 100, and a higher value is
        /// rejected. The elapsed time since zeit is shown as hours, minutes and seconds. The hours
        /// component leaves out whole days.
        /// </summary>
        public void fortgeschritten (int Fortschritt,int AnzahlTests,int AnzahlDubletten) {
            progressBar1.Value = Convert.ToInt32(Fortschritt * 100 / AnzahlTests);
            lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensatz: {0} / {1}", new object[] { Fortschritt.ToString(), AnzahlTests.ToString() });
            System.DateTime fEnde = System.DateTime.Now;
            TimeSpan diff = fEnde - zeit;
            lbSuchzeit.Text = string.Format("{0:00}:{1:00}:{2:00}",diff.Hours, diff.Minutes, diff.Seconds);
            lbDubletten.Text = AnzahlDubletten.ToString();
            // Update repaints each label at once instead of waiting for the message loop to handle
            // paint messages, so the counts show while the search keeps going.
            lbDubletten.Update();
            lbFortschritt.Update();
            lbSuchzeit.Update();
        }

        //Thread Handler

        public void DublettenFormular_objerstellt (int Aktuell,int Gesamt) {
            // Shown while the search object reports list building, as the current and total count,
            // for example "Liste erstellen: 5 / 120".
            lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Liste erstellen: {0} / {1}", new object[] { Aktuell.ToString(), Gesamt.ToString() });
            lbFortschritt.Update();
        }

        /// <summary>
        /// Exit event handler. ShowForm runs first, then the bar resets and running is cleared.
        /// Until ShowForm returns, the toolbar still treats the search as running.
        /// </summary>
        private void DublettenFormular_thexit () {
            ShowDialogMethod(QueryTask);
            progressBar1.Value = 0;
            running = false;
        }

        /// <summary>
        /// Calls the parameterless ShowForm of the search object's runtime type by reflection.
        /// Presenting the results is left to that object.
        /// </summary>
        private void ShowDialogMethod (object O) {

            O.GetType().GetMethod("ShowForm").Invoke(O,null);
        }

        /// <summary>
        /// Closing is never cancelled here. A running search is only told to stop through SetExit,
        /// and the form closes anyway.
        /// </summary>
        private void DublettenFormular_Closing (object sender,CancelEventArgs e) {
            if (running == true) {
                QueryTask.GetType().GetMethod("SetExit").Invoke(QueryTask,null);
            }
        }

        /// <summary>
        /// KeyPreview is set on the form, so F5 and F8 reach this handler even when a child control
        /// has focus. Unlike the toolbar, these keys do not check running before calling StartClick
        /// or CancelClick.
        /// </summary>
        private void DublettenFormular_KeyDown (object sender,KeyEventArgs e) {
            if (e.KeyData == Keys.F5) {
                this.StartClick();
            } else if (e.KeyData == Keys.F8) {
                this.CancelClick();
            }
        }

        /// <summary>
        /// Start is acted on only while no search runs, and Cancel only while one does. Any other
        /// click goes to the base toolbar handling, including a Start click during a run or a
        /// Cancel click when idle.
        /// </summary>
        protected override void OnToolstripItemClick (ToolStripItemClickedEventArgs e) {
            if (e.ClickedItem == tsStart && running == false) {
                this.StartClick();
            } else if (e.ClickedItem == tsCancel && running == true) {
                this.CancelClick();
            } else {
                base.OnToolstripItemClick(e);
            }
        }

        /// <summary>
        /// Also wired to the list's Enter event. The Focused check ignores selection changes made
        /// from code, such as when the other list's handler clears this list's selection. The two
        /// buttons then get images 1 and 3 instead of 0 and 2. Clearing the other list's selection
        /// makes btneinzeln_Click move items out of this list.
        /// </summary>
        private void lvGewählteFelder_SelectedIndexChanged (object sender,EventArgs e) {
            if (!lvGewählteFelder.Focused) {
                return;
            }

            btneinzeln.Image = imageList1.Images[1];
            btnAlle.Image = imageList1.Images[3];
            // btneinzeln_Click checks the available list first, so its selection must be cleared.
            // Otherwise a click would move items into the chosen list instead of out of it.
            if (lvVerfügbareFelder.SelectedItems.Count > 0) {
                lvVerfügbareFelder.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Activating an item, for example by double-click or Enter, moves it the same way as the
        /// single-move button.
        /// </summary>
        private void lvGewählteFelder_ItemActivate (object sender,EventArgs e) {
            btneinzeln_Click(sender,e);
        }

        private void lvVerfügbareFelder_ItemActivate (object sender,EventArgs e) {
            btneinzeln_Click(sender,e);
        }

        /// <summary>
        /// Mirror of the chosen-list handler. It sets images 0 and 2 and deselects the first
        /// selected item of the chosen list. With several selected there, the rest stay selected,
        /// but the available list takes priority in btneinzeln_Click.
        /// </summary>
        private void lvVerfügbareFelder_SelectedIndexChanged (object sender,EventArgs e) {
            if (!lvVerfügbareFelder.Focused) {
                return;
            }

            btneinzeln.Image = imageList1.Images[0];
            btnAlle.Image = imageList1.Images[2];
            if (lvGewählteFelder.SelectedItems.Count > 0) {
                lvGewählteFelder.SelectedItems[0].Selected = false;
            }
        }

        #region btneinzeln_Click, btnAlle_Click

        /// <summary>
        /// Moves the selected items from the available list to the chosen list. Only when nothing
        /// is selected there does it move the chosen list's selection back. The loop runs from the
        /// last selected index down to 0, because each Remove shrinks SelectedItems. Counting
        /// upward would skip items. Each item is cloned before removal, so the copy keeps its text
        /// and its Tag, which holds the column key that StartClick reads. Both lists are sorted by
        /// display name afterwards.
        /// </summary>
        private void btneinzeln_Click (object sender,EventArgs e) {
            if (lvVerfügbareFelder.SelectedItems.Count > 0) {
                for (int n = lvVerfügbareFelder.SelectedItems.Count - 1; n >= 0; n--) {
                    // This new item is replaced by the clone on the next line. Only the clone is
                    // added.
                    var it = new ListViewItem(new string[lvGewählteFelder.Columns.Count]);
                    it = (ListViewItem)lvVerfügbareFelder.SelectedItems[n].Clone();
                    lvGewählteFelder.Items.Add(it);
                    lvVerfügbareFelder.SelectedItems[n].Remove();
                }

                lvVerfügbareFelder.SortBy(0);
                lvGewählteFelder.SortBy(0);
            } else if (lvGewählteFelder.SelectedItems.Count > 0) {
                // Same backward removal for the move from the chosen list back to the available
                // list.
                for (int n = lvGewählteFelder.SelectedItems.Count - 1; n >= 0; n--) {
                    var it = new ListViewItem(new string[lvVerfügbareFelder.Columns.Count]);
                    it = (ListViewItem)lvGewählteFelder.SelectedItems[n].Clone();
                    lvVerfügbareFelder.Items.Add(it);
                    lvGewählteFelder.SelectedItems[n].Remove();
                }

                lvVerfügbareFelder.SortBy(0);
                lvGewählteFelder.SortBy(0);
            }
        }

        /// <summary>
        /// Moves every item of a list, but only if exactly one item in it is selected. With no
        /// selection or several selected items nothing happens. The available list is checked
        /// first. Items are cloned in a forward loop and the source list is cleared only
        /// afterwards, so no index shifts while copying. Unlike btneinzeln_Click, the target list
        /// is not sorted afterwards.
        /// </summary>
        private void btnAlle_Click (object sender,EventArgs e) {
            if (lvVerfügbareFelder.SelectedItems.Count == 1) {
                for (int i = 0; i < lvVerfügbareFelder.Items.Count; i++) {
                    var it = new ListViewItem(new string[lvGewählteFelder.Columns.Count]);
                    it = (ListViewItem)lvVerfügbareFelder.Items[i].Clone();
                    lvGewählteFelder.Items.Add(it);
                }
                lvVerfügbareFelder.Items.Clear();
            } else if (lvGewählteFelder.SelectedItems.Count == 1) {
                for (int i = 0; i < lvGewählteFelder.Items.Count; i++) {
                    var it = new ListViewItem(new string[lvVerfügbareFelder.Columns.Count]);
                    it = (ListViewItem)lvGewählteFelder.Items[i].Clone();
                    lvVerfügbareFelder.Items.Add(it);
                }
                lvGewählteFelder.Items.Clear();
            }
        }
        #endregion btneinzeln_Click, btnAlle_Click

        /// <summary>
        /// Shows the threshold that StartClick passes to Testen, for example 75 as "75 %". The
        /// designer range keeps it between 60 and 100.
        /// </summary>
        private void trackBar1_ValueChanged (object sender,EventArgs e) {
            lbÜberWert.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", new object[] { trackBar1.Value.ToString() });
        }

        /// <summary>
        /// Keeps the record count in step with the catalog filter that StartClick builds. A
        /// supplier ID counts only that supplier's catalog rows, and -1 (no supplier) counts the
        /// whole table.
        /// </summary>
        private void picklieferant_ContentChanged (object sender,EventArgs e) {
            if (picklieferant.LieferantID != -1) {
                lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: ") + dbConn.gettext("select count(*) from " + las.TableName + " where " + las.LieferantID.ColumnName + " = " + picklieferant.LieferantID.ToString());
            } else {
                lbFortschritt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: ") + dbConn.gettext("select count(*) from " + las.TableName);
            }
        }

        #region Dispose
        /// <summary>
        /// The permission set is disposed on both the dispose and the finalizer path and then set
        /// to null, so a second call skips it. Designer components are released only when disposing
        /// is true, before the base form cleans up.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (dsPermSet != null) {
                dsPermSet.Dispose();
                dsPermSet = null;
            }

            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvVerfügbareFelder;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvGewählteFelder;
        private WindowsControlLibrary.BaseControls.ZephirButton btneinzeln;
        private WindowsControlLibrary.BaseControls.ZephirButton btnAlle;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobTabelle;
        private System.Windows.Forms.ColumnHeader chAlleFeldname;
        private System.Windows.Forms.ColumnHeader chGewältFeldname;
        /// <summary>
        /// Current search object, created by cobTabelle_SelectedIndexChanged. Its type is one of
        /// the four search classes. It is held as object, so the form reaches Testen, SetExit and
        /// ShowForm by reflection and the Append and LieferantenName settings by casting. It is
        /// null until a table is chosen.
        /// </summary>
        private object QueryTask;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbFortschritt;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Match threshold, passed as the first argument to Testen.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBar1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbÜberWert;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbSuchzeit;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbDubletten;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        /// <summary>
        /// Supplier filter for catalog searches. Its LieferantID is -1 when no supplier is picked,
        /// which both StartClick and picklieferant_ContentChanged check.
        /// </summary>
        private WaWi.Geschäftspartner.LieferantenPicker picklieferant;
        private WindowsControlLibrary.BaseControls.ZephirLabel lblieferant;
        private ToolStripButton tsStart;
        private ToolStripButton tsCancel;
        /// <summary>
        /// Four arrow images for btneinzeln and btnAlle. The selection handlers swap between
        /// indexes 0/2 and 1/3 depending on which list is active.
        /// </summary>
        private ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent () {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DublettenFormular));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbÜberWert = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblieferant = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.picklieferant = new WaWi.Geschäftspartner.LieferantenPicker();
            this.btnAlle = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.btneinzeln = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.lvGewählteFelder = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chGewältFeldname = new System.Windows.Forms.ColumnHeader();
            this.lvVerfügbareFelder = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAlleFeldname = new System.Windows.Forms.ColumnHeader();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobTabelle = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbDubletten = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbSuchzeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbFortschritt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tsStart = new System.Windows.Forms.ToolStripButton();
            this.tsCancel = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(120, 574);
            this.buAbbrechen.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(200, 574);
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(40, 574);
            this.buOK.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lbÜberWert);
            this.groupBox3.Controls.Add(this.trackBar1);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new System.Drawing.Point(0, 416);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(879, 105);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Übereinstimmung ";
            // 
            // lbÜberWert
            // 
            this.lbÜberWert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbÜberWert.Location = new System.Drawing.Point(827, 49);
            this.lbÜberWert.Name = "lbÜberWert";
            this.lbÜberWert.Size = new System.Drawing.Size(43, 21);
            this.lbÜberWert.TabIndex = 1;
            this.lbÜberWert.Text = "label3";
            this.lbÜberWert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar1.Location = new System.Drawing.Point(16, 51);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Minimum = 60;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(804, 45);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.Value = 60;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.Location = new System.Drawing.Point(626, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(66, 21);
            this.label8.TabIndex = 5;
            this.label8.Text = "Hoch";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.Location = new System.Drawing.Point(490, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 21);
            this.label7.TabIndex = 4;
            this.label7.Text = "Mittel";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(751, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 21);
            this.label5.TabIndex = 3;
            this.label5.Text = "Sehr Hoch";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(8, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(409, 21);
            this.label4.TabIndex = 2;
            this.label4.Text = "Gering";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lblieferant);
            this.groupBox2.Controls.Add(this.picklieferant);
            this.groupBox2.Controls.Add(this.btnAlle);
            this.groupBox2.Controls.Add(this.btneinzeln);
            this.groupBox2.Controls.Add(this.lvGewählteFelder);
            this.groupBox2.Controls.Add(this.lvVerfügbareFelder);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cobTabelle);
            this.groupBox2.Location = new System.Drawing.Point(0, 48);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(879, 364);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Vergleichsfelder ";
            // 
            // lblieferant
            // 
            this.lblieferant.Location = new System.Drawing.Point(220, 37);
            this.lblieferant.Name = "lblieferant";
            this.lblieferant.Size = new System.Drawing.Size(113, 21);
            this.lblieferant.TabIndex = 10;
            this.lblieferant.Text = "Lieferant";
            this.lblieferant.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblieferant.Visible = false;
            // 
            // picklieferant
            // 
            this.picklieferant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // The picker starts hidden. Only the "Lieferanten Kataloge" branch shows it, and its
            // ContentChanged event refreshes the record count.
            this.picklieferant.InStaffelpreiseRabatte = false;
            this.picklieferant.Location = new System.Drawing.Point(336, 37);
            this.picklieferant.Name = "picklieferant";
            this.picklieferant.Size = new System.Drawing.Size(535, 21);
            this.picklieferant.TabIndex = 9;
            this.picklieferant.Visible = false;
            this.picklieferant.ContentChanged += new System.EventHandler(this.picklieferant_ContentChanged);
            // 
            // btnAlle
            // 
            this.btnAlle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAlle.Image = ((System.Drawing.Image)(resources.GetObject("btnAlle.Image")));
            this.btnAlle.Location = new System.Drawing.Point(419, 182);
            this.btnAlle.Name = "btnAlle";
            this.btnAlle.Size = new System.Drawing.Size(40, 56);
            this.btnAlle.TabIndex = 3;
            // The tooltip is set through the base form's shared toolTip component. btneinzeln gets
            // the same text.
            this.toolTip.SetToolTip(this.btnAlle, "Leertaste drücken, um den Button zu aktivieren");
            this.btnAlle.Click += new System.EventHandler(this.btnAlle_Click);
            // 
            // btneinzeln
            // 
            this.btneinzeln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btneinzeln.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btneinzeln.Image = ((System.Drawing.Image)(resources.GetObject("btneinzeln.Image")));
            this.btneinzeln.Location = new System.Drawing.Point(419, 124);
            this.btneinzeln.Name = "btneinzeln";
            this.btneinzeln.Size = new System.Drawing.Size(40, 56);
            this.btneinzeln.TabIndex = 2;
            this.toolTip.SetToolTip(this.btneinzeln, "Leertaste drücken, um den Button zu aktivieren");
            this.btneinzeln.Click += new System.EventHandler(this.btneinzeln_Click);
            // 
            // lvGewählteFelder
            // 
            this.lvGewählteFelder.AllowColumnReorder = true;
            this.lvGewählteFelder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvGewählteFelder.BackColor = System.Drawing.SystemColors.Window;
            this.lvGewählteFelder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chGewältFeldname});
            this.lvGewählteFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGewählteFelder.FullRowSelect = true;
            this.lvGewählteFelder.GridLines = true;
            this.lvGewählteFelder.HideSelection = false;
            this.lvGewählteFelder.Location = new System.Drawing.Point(490, 100);
            this.lvGewählteFelder.Name = "lvGewählteFelder";
            // Protected is false, as for the available list, so the base form's field protection
            // leaves both lists usable.
            this.lvGewählteFelder.Protected = false;
            this.lvGewählteFelder.Size = new System.Drawing.Size(381, 256);
            this.lvGewählteFelder.SpalteAnpassen = true;
            this.lvGewählteFelder.SpaltenGeschützt = new int[1];
            this.lvGewählteFelder.TabIndex = 1;
            this.lvGewählteFelder.UseCompatibleStateImageBehavior = false;
            this.lvGewählteFelder.View = System.Windows.Forms.View.Details;
            this.lvGewählteFelder.ItemActivate += new System.EventHandler(this.lvGewählteFelder_ItemActivate);
            this.lvGewählteFelder.SelectedIndexChanged += new System.EventHandler(this.lvGewählteFelder_SelectedIndexChanged);
            // Enter is routed to the selection handler, so focusing the list by Tab also sets the
            // button images. Only the Focused check in that handler applies.
            this.lvGewählteFelder.Enter += new System.EventHandler(this.lvGewählteFelder_SelectedIndexChanged);
            // 
            // chGewältFeldname
            // 
            this.chGewältFeldname.Text = "Gewählte Felder";
            this.chGewältFeldname.Width = 204;
            // 
            // lvVerfügbareFelder
            // 
            this.lvVerfügbareFelder.AllowColumnReorder = true;
            this.lvVerfügbareFelder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvVerfügbareFelder.BackColor = System.Drawing.SystemColors.Window;
            this.lvVerfügbareFelder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAlleFeldname});
            this.lvVerfügbareFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVerfügbareFelder.FullRowSelect = true;
            this.lvVerfügbareFelder.GridLines = true;
            this.lvVerfügbareFelder.HideSelection = false;
            this.lvVerfügbareFelder.Location = new System.Drawing.Point(8, 100);
            this.lvVerfügbareFelder.Name = "lvVerfügbareFelder";
            this.lvVerfügbareFelder.Protected = false;
            this.lvVerfügbareFelder.Size = new System.Drawing.Size(381, 256);
            this.lvVerfügbareFelder.SpalteAnpassen = true;
            this.lvVerfügbareFelder.SpaltenGeschützt = new int[1];
            this.lvVerfügbareFelder.TabIndex = 0;
            this.lvVerfügbareFelder.UseCompatibleStateImageBehavior = false;
            this.lvVerfügbareFelder.View = System.Windows.Forms.View.Details;
            this.lvVerfügbareFelder.ItemActivate += new System.EventHandler(this.lvVerfügbareFelder_ItemActivate);
            this.lvVerfügbareFelder.SelectedIndexChanged += new System.EventHandler(this.lvVerfügbareFelder_SelectedIndexChanged);
            // As for the chosen list, entering the available list by keyboard sets the images and
            // clears the other list's selection.
            this.lvVerfügbareFelder.Enter += new System.EventHandler(this.lvVerfügbareFelder_SelectedIndexChanged);
            // 
            // chAlleFeldname
            // 
            this.chAlleFeldname.Text = "Verfügbare Felder";
            this.chAlleFeldname.Width = 204;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "Tabelle";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobTabelle
            // 
            this.cobTabelle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTabelle.Location = new System.Drawing.Point(64, 37);
            this.cobTabelle.Name = "cobTabelle";
            this.cobTabelle.SelectedID = 0;
            this.cobTabelle.Size = new System.Drawing.Size(152, 23);
            this.cobTabelle.TabIndex = 4;
            this.cobTabelle.SelectedIndexChanged += new System.EventHandler(this.cobTabelle_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lbDubletten);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lbSuchzeit);
            this.groupBox1.Controls.Add(this.lbFortschritt);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(0, 521);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(879, 79);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Fortschritt ";
            // 
            // lbDubletten
            // 
            this.lbDubletten.Location = new System.Drawing.Point(779, 24);
            this.lbDubletten.Name = "lbDubletten";
            this.lbDubletten.Size = new System.Drawing.Size(91, 21);
            this.lbDubletten.TabIndex = 14;
            this.lbDubletten.Text = "0";
            this.lbDubletten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(566, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(210, 21);
            this.label6.TabIndex = 13;
            this.label6.Text = "Gefundene Duplikate:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbSuchzeit
            // 
            this.lbSuchzeit.Location = new System.Drawing.Point(455, 24);
            this.lbSuchzeit.Name = "lbSuchzeit";
            this.lbSuchzeit.Size = new System.Drawing.Size(105, 21);
            this.lbSuchzeit.TabIndex = 12;
            this.lbSuchzeit.Text = "00:00:00";
            this.lbSuchzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbFortschritt
            // 
            this.lbFortschritt.Location = new System.Drawing.Point(8, 24);
            this.lbFortschritt.Name = "lbFortschritt";
            this.lbFortschritt.Size = new System.Drawing.Size(300, 21);
            this.lbFortschritt.TabIndex = 11;
            this.lbFortschritt.Text = "0";
            this.lbFortschritt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(8, 50);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(863, 24);
            // Maximum is left at its default of 100, matching the percentage that fortgeschritten
            // computes.
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(314, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 21);
            this.label3.TabIndex = 9;
            this.label3.Text = "Suchzeit:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tsStart
            // 
            this.tsStart.AutoSize = false;
            // The designer creates Start and Cancel disabled. The constructor enables both after
            // moving them to the front of the base toolbar.
            this.tsStart.Enabled = false;
            this.tsStart.Image = ((System.Drawing.Image)(resources.GetObject("tsStart.Image")));
            this.tsStart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsStart.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStart.Name = "tsStart";
            this.tsStart.Size = new System.Drawing.Size(70, 36);
            this.tsStart.Text = "Start";
            this.tsStart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsStart.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsStart.ToolTipText = "Startet die Duplikatsprüfung - F5";
            // 
            // tsCancel
            // 
            this.tsCancel.AutoSize = false;
            this.tsCancel.Enabled = false;
            this.tsCancel.Image = ((System.Drawing.Image)(resources.GetObject("tsCancel.Image")));
            this.tsCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsCancel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCancel.Name = "tsCancel";
            this.tsCancel.Size = new System.Drawing.Size(70, 36);
            this.tsCancel.Text = "Abbrechen";
            this.tsCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsCancel.ToolTipText = "Bricht den Suchvorgang ab - F8";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // DublettenFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(884, 612);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            // Lets the form see F5 and F8 before the focused control, which
            // DublettenFormular_KeyDown relies on.
            this.KeyPreview = true;
            // The minimum size keeps the three group boxes from overlapping. They are placed at
            // fixed vertical positions: 48, 416 and 521.
            this.MinimumSize = new System.Drawing.Size(900, 650);
            this.Name = "DublettenFormular";
            this.Text = "Duplikatsprüfung";
            // Closing routes to the handler that calls SetExit on a running search.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DublettenFormular_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DublettenFormular_KeyDown);
            // Each SetChildIndex call with 0 puts the control in front of the ones before it. The
            // last, buAbbrechen, ends up in front.
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
