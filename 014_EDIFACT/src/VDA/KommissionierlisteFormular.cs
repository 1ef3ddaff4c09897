/*
 * Lists open order positions and turns the checked ones into delivery notes. The SQL is built from
 * SelectErstellen, FromErstellen, WhereErstellen and OrderByErstellen, using the customer, article
 * and date pickers, and is read on a thread-pool thread. The filling of the list view is handed
 * back to the UI thread through InvokeIfRequired. The Übergabe dropdown starts a background-worker
 * dialog. For each delivery address it creates one delivery note, or, when the setup asks for it,
 * first a picking slip and then a delivery note. Each checked row is first run through
 * BelegÜberprüfen, and the first failure marks that row and stops the whole run. Afterwards the
 * list is read again.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS;
using Fenvito;
using CallaTia;
using WindowsControlLibrary.Globalization;

using BelegeModul;
using VerkaufsModul;
using KundenModul;
using LieferantenModul;
using EinkaufModul;
using LagerModul;
using WindowsControlLibrary.Benutzerverwaltung;
using Dokumente;
using FiBuModul;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace VDA
{
	/// <summary>
	/// Has no record of its own (Datensatz returns null), so the inherited edit buttons are
	/// switched off. The toolbar is reduced to refresh and the added Übergabe button. The interface
	/// is served by the explicit Show and GetType members at the end.
	/// </summary>
	public class KommissionierlisteFormular : WindowsControlLibrary.ZephirBaseForm,
                    IKommissionierlisteFormular
	{
		#region Attributes

        /// <summary>
        /// Selects the reading mode for every read path. When true, Auslesen runs on the thread
        /// pool and reports to a TimeProgressDialog passed in as its argument. When false, Auslesen
        /// is called directly with null and errors surface as ApplicationException instead of a
        /// message box.
        /// </summary>
        private static readonly bool AUSLESEN_IN_EIGENEM_THREAD = true;

        /// <summary>
        /// Created in Init, not by the designer. Its ImageIndex 21 refers to the image keyed
        /// "Überführen_neu.gif" in imageList.
        /// </summary>
        private System.Windows.Forms.ToolBarButton buÜberführen;
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.FocusableGroupBox gbKommissionierliste;
        /// <summary>
        /// Holds one item per accepted row. Each item's Tag is the position ID as an int, and the
        /// conversion methods reload positions by casting that Tag. The checked items are the only
        /// input to the conversion.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvKommissionierliste;
        private System.Windows.Forms.ColumnHeader chArtikelNr;
        private System.Windows.Forms.ColumnHeader chSachNrBesteller;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chWerk;
        private System.Windows.Forms.ColumnHeader chTermin;
        private System.Windows.Forms.ColumnHeader chBedarf;
        private System.Windows.Forms.ColumnHeader chAuftragsNr;
        private System.Windows.Forms.GroupBox gbKriterien;
        private WindowsControlLibrary.BaseControls.ZephirLabel laKundenNr;
        private WindowsControlLibrary.BaseControls.ZephirLabel laDatumBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laDatumVon;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker pdDatumBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker pdDatumVon;
        private WindowsControlLibrary.FocusableGroupBox gbArtikelNr;
        private WindowsControlLibrary.FocusableGroupBox gbKundenNr;
        private WindowsControlLibrary.FocusableGroupBox gbDatum;
        private System.Windows.Forms.ColumnHeader chKundenNr;
        /// <summary>
        /// A KundenID above 0 adds a customer filter in WhereErstellen; otherwise no customer
        /// condition is written.
        /// </summary>
        private KundenModul.KundenPicker pickKunde;
        /// <summary>
        /// A DatensatzID above 0 adds an article filter in WhereErstellen.
        /// </summary>
        private ArtikelModul.ArtikelPicker pickArtikel;
        /// <summary>
        /// Dropdown menu of buÜberführen. Of its items, only miÜberführungNeuerLS has a click
        /// handler attached.
        /// </summary>
        private System.Windows.Forms.ContextMenu cmÜberführungsMenu;
        private System.Windows.Forms.MenuItem miÜberführungNeuerLS;
        private System.Windows.Forms.MenuItem miÜberführungVorhandenerLS;
        private System.Windows.Forms.MenuItem miTrennItem1;
        private System.Windows.Forms.MenuItem miÜberführungNeuerRS;
        private System.Windows.Forms.ColumnHeader chBereitsGeliefert;
        private System.Windows.Forms.ColumnHeader chRestbedarf;
        private System.Windows.Forms.MenuItem miÜberführungVorhandenerRS;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Delegates with license type 0 and a null role to the main constructor.
        /// </summary>
        public KommissionierlisteFormular()
            : this(0, null)
        {
        }

		/// <summary>
		/// InitializeComponent must run before Init, because Init reads the column header indexes
		/// and hooks up the context menu that the designer code creates.
		/// </summary>
		public KommissionierlisteFormular(LizenzTyp lizenztyp, string rolle)
            : base(lizenztyp, rolle)
        {
			InitializeComponent();
			Init();
        }
        private void Init()
        {
            // Without a current user the form keeps only its designer controls. buÜberführen is
            // then never created and UpdateButtons is not called from here.
            if (Benutzerverwaltung.User.Current == null)
                return;

            // The form edits no record, so New, Edit, Discard, Delete and Save are hidden and
            // disabled. Refresh is relabelled as the "show" action.
            InitZephirBaseClass(null, null, false);
            buNeu.Visible = false;
            buBearbeiten.Visible = false;
            buVerwerfen.Visible = false;
            buLöschen.Visible = false;
            buSpeichern.Visible = false;
            buNeu.Enabled = false;
            buBearbeiten.Enabled = false;
            buVerwerfen.Enabled = false;
            buLöschen.Enabled = false;
            buSpeichern.Enabled = false;
            buRefresh.Visible = true;
            buRefresh.Text = Sprachtools.Translate("Anzeigen");
            // Only the tooltip depends on read permission here. Whether refresh is actually
            // enabled is decided in UpdateButtons.
            if (base.PermSet.Read)
                buRefresh.ToolTipText = Sprachtools.Translate(
                    "Auftragspositionen gemäß eingestellter Kriterien anzeigen - {0}",
                    ZephirTastenBelegung.GetKey(ZephirKeyActions.Refresh));
            else
                buRefresh.ToolTipText = Sprachtools.Translate(
                    "Sie besitzen für das Lesen von Belegpositionen keine Benutzerrechte.");
            // Inserted at toolbar position 1. Because Style is DropDownButton with
            // cmÜberführungsMenu attached, both the arrow and a click (through
            // OnToolbarButtonClick) open the same menu.
            this.buÜberführen = new ToolBarButton("Übergabe");
            this.buÜberführen.ImageIndex = 21;
            toolBar.Buttons.Insert(1, buÜberführen);
            // Conversion needs both New and Edit permission. UpdateButtons checks the same pair
            // before enabling the button.
            if (base.PermSet.New && base.PermSet.Edit)
                this.buÜberführen.ToolTipText = Sprachtools.Translate(
                    "Überführt die ausgewählten Auftragspositionen in einen Lieferschein - {0}",
                    ZephirTastenBelegung.GetKey(ZephirKeyActions.Uberfuhren));
            else
                this.buÜberführen.ToolTipText = Sprachtools.Translate(
                    "Sie besitzen für die Überführung oder Änderung von Belegpositionen keine Benutzerrechte");
            this.buÜberführen.Style = ToolBarButtonStyle.DropDownButton;
            this.buÜberführen.DropDownMenu = this.cmÜberführungsMenu;

            // The type array has one slot per list column and is filled through each header's
            // Index, so the column order chosen in the designer does not matter. All ten columns
            // get a type; quantities use Mengenspalte and the termin uses Datumsspalte.
            ZephirColumnTypes[] colTypes = new ZephirColumnTypes[this.lvKommissionierliste.Columns.Count];
            colTypes[this.chArtikelNr.Index] = ZephirColumnTypes.Textspalte;
            colTypes[this.chSachNrBesteller.Index] = ZephirColumnTypes.Textspalte;
            colTypes[this.chBezeichnung.Index] = ZephirColumnTypes.TextspalteSortCiSens;
            colTypes[this.chKundenNr.Index] = ZephirColumnTypes.Textspalte;
            colTypes[this.chWerk.Index] = ZephirColumnTypes.Textspalte;
            colTypes[this.chTermin.Index] = ZephirColumnTypes.Datumsspalte;
            colTypes[this.chBedarf.Index] = ZephirColumnTypes.Mengenspalte;
            colTypes[this.chBereitsGeliefert.Index] = ZephirColumnTypes.Mengenspalte;
            colTypes[this.chRestbedarf.Index] = ZephirColumnTypes.Mengenspalte;
            colTypes[this.chAuftragsNr.Index] = ZephirColumnTypes.Textspalte;
            this.lvKommissionierliste.SetColumnTypes(colTypes);
            this.chBedarf.TextAlign = HorizontalAlignment.Right;

            // Vorerst sind einige Menuepunkte noch nicht bedienbar
            this.miÜberführungVorhandenerLS.Visible = false;
            this.miÜberführungVorhandenerLS.Enabled = false;
            this.miÜberführungVorhandenerRS.Visible = false;
            this.miÜberführungVorhandenerRS.Enabled = false;
            this.miÜberführungNeuerRS.Visible = false;
            this.miÜberführungNeuerRS.Enabled = false;
            this.miTrennItem1.Visible = false;

            // The list is still empty at this point, so UpdateButtons leaves the Übergabe button
            // disabled.
            this.UpdateButtons();
        }
		#endregion

        #region Properties
        /// <summary>
        /// Returns null because the form is a selection list, not a form bound to one record.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return null; }
        }

        /// <summary>
        /// Refresh stays enabled only if the base left it enabled and the user may read. Übergabe
        /// needs at least one checked row plus New and Edit rights. This is rerun after every fill
        /// and every check toggle.
        /// </summary>
        protected override void UpdateButtons()
        {
            base.PrepareButtons(false);
            buRefresh.Enabled = buRefresh.Enabled && base.PermSet.Read;
            buÜberführen.Enabled = this.lvKommissionierliste.Items.Count > 0
                && this.lvKommissionierliste.CheckedItems.Count > 0
                && base.PermSet.New && base.PermSet.Edit;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Takes an object so it can serve as a WaitCallback. It builds the four SQL parts and runs
        /// a COUNT over the same FROM and WHERE to size the progress bar. It then opens a reader
        /// and has the UI thread drain it into the list. Errors abort the progress dialog, and in
        /// threaded mode they are reported here.
        /// </summary>
        private void Auslesen(object obj)
        {
            // Wenn AUSLESEN_IN_EIGENEM_THREAD gesetzt ist, wird in einem selbstständigen Thread ausgelesen;
            //  der TimeProgressDialog existiert schon (ist übergeben) und er wird aktualisiert.
            // Andernfalls wird kein selbstständiger Thread verwendet.

            TimeProgressDialog dlg = null;
            if (AUSLESEN_IN_EIGENEM_THREAD)
            {
                // In threaded mode a missing or wrongly typed argument makes the method return at
                // once, before any query runs.
                dlg = obj as TimeProgressDialog;
                if (dlg == null)
                    return;
                dlg.SetDescription
                   (
                    Sprachtools.Translate("Auftragspositionen werden ausgelesen")
                    );
            }

            string select = this.SelectErstellen();
            string from = this.FromErstellen();
            string where = this.WhereErstellen();
            string orderby = this.OrderByErstellen();
            string sql = select + from + where + orderby; 

            try
            {
                // The count uses the same joins and filters as the main query. Rows later dropped
                // for an empty Werk are still counted, so the progress maximum can exceed the
                // number of items shown.
                int anzahlds = int.Parse(this.dbConn.gettext("SELECT COUNT(bap.BestellungArtikelPositionenID) "
                                                       + from + where));

                MethodInvoker mi = null;

                // The reader is opened on the calling thread but read on the UI thread inside the
                // delegate. It must stay open until that delegate has finished.
                using (IDataReaderEx rd = dbConn.getResultReaderEx(sql)) // bleibt bis zum Ende der Daten offen
                {
                    if (null == mi)
                        mi = delegate()
                        {
                            ListViewKommissionierlisteFüllen(rd, dlg, anzahlds);
                        };
                    // Control.Invoke is synchronous, so this thread waits here until the list is
                    // filled. Only then does the using block dispose the reader. An exception
                    // thrown during filling comes back here and reaches the catch below.
                    InvokeIfRequired(this, mi);
                }
            }
            catch (Exception ex)
            {
                // In threaded mode the dialog is flagged as aborting so the caller skips further
                // work, and the message box is shown from this pool thread. Without a thread the
                // error is rethrown with the same text.
                string meldung = Sprachtools.Translate("Fehler beim Auslesen der Auftragspositionen\n\n\r") + ex.Message;
                if (AUSLESEN_IN_EIGENEM_THREAD)
                {
                    dlg.IsAborting = true;
                    MessageBox.Show(meldung, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                throw new ApplicationException(meldung);
            }
            finally
            {
                // Closes the dialog the caller is showing, on success as well as after an error.
                if (AUSLESEN_IN_EIGENEM_THREAD)
                    dlg.CloseProgressDialog();
            }
        }

        /// <summary>
        /// Runs on the UI thread. Rows are collected in a temporary list and put into the list view
        /// only after the reader is exhausted. An abort therefore returns before Clear and leaves
        /// the previous content in place. Any exception flags the dialog and is rethrown, so it
        /// travels back through Invoke to Auslesen.
        /// </summary>
        private void ListViewKommissionierlisteFüllen(IDataReaderEx rd, TimeProgressDialog dlg, int anzds)
        {
            try
            {
                ArrayList lvitems = new ArrayList(100);
                // Number of decimal places for quantities from the setup. With 2 the format string
                // becomes "n2", which shows two decimals with the culture's group separators.
                int nks = ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
                int i = 0;

                if (AUSLESEN_IN_EIGENEM_THREAD)
                {
                    // The progress range runs from 0 to the counted rows. Each read row, kept or
                    // dropped, advances it by one.
                    dlg.SetRange(i, anzds);
                    dlg.Reset();
                }

                while (rd.Read())
                {
                    // Möglicherweise muss der Thread abgebrochen werden.
                    if (AUSLESEN_IN_EIGENEM_THREAD && dlg.IsAborting)
                        return;

                    // GetNullsafeString is used before Trim, and the code relies on it to turn a
                    // database null into a string.
                    string werkComplete = rd.GetNullsafeString("Werk");
                    string werkExtension = "";
                    string werk = "";

                    // Das Werk
                    werkComplete = werkComplete.Trim();
                    if (!string.IsNullOrEmpty(werkComplete))
                    {
                        // Looks at no more than the first eight characters of the trimmed code,
                        // and only the first three are appended to werk. Because werk is trimmed
                        // after each step, an inner space is swallowed. For example, "1 23" yields
                        // "12", and "12345" yields "123".
                        for (int ii = 0; ii < 8 && ii < werkComplete.Length; ++ii)
                        {
                            // Die ersten 3 Werte sind das Werk
                            if (ii < 3)
                            {
                                werk = werk + werkComplete[ii];
                            }
                            // Die Folgenden sind die Zusätze
                            else
                            {
                                werkExtension = werkExtension + werkComplete[ii];
                            }
                            werk = werk.Trim();
                            werkExtension = werkComplete.Trim();
                        }
                    }

                    // A row whose code gives an empty werk is not shown, but it still counts
                    // toward i and the progress bar.
                    if (!string.IsNullOrEmpty(werk)) //Sollte keines angegeben sein Datensatz nicht aufnehmen
                    {
                        ListViewItem lvitem = new ListViewItem(new string[this.lvKommissionierliste.Columns.Count]);
                        lvitem.SubItems[this.chArtikelNr.Index].Text = rd.GetNullsafeString("ArtikelNr");
                        lvitem.SubItems[this.chSachNrBesteller.Index].Text = rd.GetNullsafeString("SachNrBesteller");
                        lvitem.SubItems[this.chBezeichnung.Index].Text = rd.GetNullsafeString("Bez1");
                        // A customer number of 0 is shown as an empty cell, not as "0".
                        lvitem.SubItems[this.chKundenNr.Index].Text = rd.GetNullsafeInt("KundenNr") != 0
                                                                          ? rd.GetNullsafeInt("KundenNr").ToString() : "";
                        lvitem.SubItems[this.chWerk.Index].Text = werk;
                        // Null dates and quantities become empty cells. Dates are cut to the day
                        // and shown in the culture's short date format.
                        lvitem.SubItems[this.chTermin.Index].Text = (rd.IsDBNull("Termin") ? "" : rd.GetDateTime("Termin").Date.ToShortDateString());
                        lvitem.SubItems[this.chBedarf.Index].Text = (rd.IsDBNull("Bedarf") ? "" : FMath.Round(rd.GetDecimal("Bedarf"), nks).ToString("n" + nks));
                        lvitem.SubItems[this.chBereitsGeliefert.Index].Text = (rd.IsDBNull("BereitsGeliefert") ? "" : FMath.Round(rd.GetDecimal("BereitsGeliefert"), nks).ToString("n" + nks));
                        lvitem.SubItems[this.chRestbedarf.Index].Text = (rd.IsDBNull("Restbedarf") ? "" : FMath.Round(rd.GetDecimal("Restbedarf"), nks).ToString("n" + nks));
                        lvitem.SubItems[this.chAuftragsNr.Index].Text = rd.GetNullsafeString("AuftragsNr");
                        // The ID alias from SelectErstellen is stored as an int. The conversion
                        // methods rely on this, because they cast Tag back to int.
                        lvitem.Tag = rd.GetInt32("ID");
                        lvitems.Add(lvitem);
                    }

                    i++;
                    if (AUSLESEN_IN_EIGENEM_THREAD)
                    {
                        dlg.Increment(1);
                        dlg.SetDetailDescription
                            (
                                Sprachtools.Translate(i + " von " + anzds + " Auftragspositionen gelesen")
                            );
                    }
                    // Because this loop holds the UI thread, pending window messages (including
                    // those of the progress dialog) are processed here between rows.
                    Application.DoEvents();
                } // while (rd.Read())
                // Clear runs before BeginUpdate, and all items are added in one AddRange. SortBy
                // is then called on the complete list.
                this.lvKommissionierliste.Items.Clear();
                this.lvKommissionierliste.BeginUpdate();
                this.lvKommissionierliste.Items.AddRange((ListViewItem[])lvitems.ToArray(typeof(ListViewItem)));
                this.lvKommissionierliste.EndUpdate();
                this.lvKommissionierliste.SortBy();
                int anz = this.lvKommissionierliste.Items.Count;
                string anzstr = "";
                if (anz == 0)
                    anzstr = @"Keine Auftragspositionen gefunden";
                else if (anz == 1)
                    anzstr = @"Eine Auftragsposition gefunden";
                else
                    anzstr = anz.ToString() + @" Auftragspositionen gefunden";
                // The group box title shows how many rows were kept after filtering, not how many
                // rows the query returned.
                this.gbKommissionierliste.Text = @"Kommissionierliste (" + anzstr + ")";
                this.UpdateButtons();
            }
            catch (Exception ex)
            {
                if (AUSLESEN_IN_EIGENEM_THREAD)
                    dlg.IsAborting = true;
                // The original message is passed through Sprachtools.Translate and wrapped. The
                // original exception type is not kept.
                throw new ApplicationException(Sprachtools.Translate(ex.Message));
            }

        }

        private string SelectErstellen()
        {
            // The aliases are the names the reader looks up in ListViewKommissionierlisteFüllen
            // and the names ORDER BY uses. Restbedarf is computed in SQL, for example fpMenge 100
            // minus fpAbgerufeneMenge 30 gives 70.
            string select = "SELECT bap.BestellungArtikelPositionenID AS ID, bap.aArtikelNummer AS ArtikelNr, bap.aArtikelNummer2 AS SachNrBesteller, bap.aBez1 AS Bez1 , b.Kundennummer AS KundenNr, ansp.aVdaCode AS Werk, bap.dateLieferfrist AS Termin , bap.fpMenge AS Bedarf, bap.fpAbgerufeneMenge AS BereitsGeliefert, (bap.fpMenge-bap.fpAbgerufeneMenge) AS Restbedarf, b.BelegNummer AS AuftragsNr ";
            return select;
        }
        private string FromErstellen()
        {
            // All joins are inner joins. A position without a matching delivery address or contact
            // person is not listed, and Werk comes from that contact's aVdaCode.
            string from = " FROM BestellungArtikelPositionen bap INNER JOIN Einkaufbeleg b ON bap.BestellungID = b.BelegID "
                       + " INNER JOIN BestellungLieferanschriften bla ON bap.LieferanschriftID = bla.BestellungLieferanschriftenID "
                       + " INNER JOIN Ansprechpartner ansp ON ansp.AnspID = bla.AnsprechpartnerID ";
            return from;
        }
        /// <summary>
        /// Each active filter is added with WHERE if it is the first and with AND otherwise. For
        /// example, customer 17 plus a from-date gives " WHERE b.GeschaeftspartnerID = 17 AND
        /// bap.dateLieferfrist &gt;= …" followed by the fixed conditions. The picker IDs are
        /// written into the text as numbers, and dates are written through DbTools.DateToDBValue.
        /// </summary>
        private string WhereErstellen()
        {
            string where = string.Empty;

            if (pickKunde.KundenID > 0)
            {
                if (String.IsNullOrEmpty(where))
                    where = " WHERE b.GeschaeftspartnerID = " + pickKunde.KundenID;
                else
                    where = where + " AND b.GeschaeftspartnerID = " + pickKunde.KundenID;
            }
            if (pickArtikel.DatensatzID > 0)
            {
                if (String.IsNullOrEmpty(where))
                    where = " WHERE bap.ArtikelID = " + pickArtikel.DatensatzID;
                else
                    where = where + " AND bap.ArtikelID = " + pickArtikel.DatensatzID;
            }
            // A null ZephirValue means the date field is empty, so that bound is left open. Both
            // bounds are inclusive.
            if (this.pdDatumVon.ZephirValue != null)
            {
                if (String.IsNullOrEmpty(where))
                    where = " WHERE bap.dateLieferfrist >= " + DbTools.DateToDBValue(this.pdDatumVon.ZephirValue);
                else
                    where = where + " AND bap.dateLieferfrist >= " + DbTools.DateToDBValue(this.pdDatumVon.ZephirValue);
            }
            if (this.pdDatumBis.ZephirValue != null)
            {
                if (String.IsNullOrEmpty(where))
                    where = " WHERE bap.dateLieferfrist <=" + DbTools.DateToDBValue(this.pdDatumBis.ZephirValue);
                else
                    where = where + " AND bap.dateLieferfrist <=" + DbTools.DateToDBValue(this.pdDatumBis.ZephirValue);
            }

            // Always added last. It keeps only order documents whose position is neither fully
            // called off nor fully invoiced, so the query never runs without a WHERE clause.
            if (String.IsNullOrEmpty(where))
                where = " WHERE  BelegTyp = " + (int)BelegTyp.Auftrag + " AND bap.fpAbgerufeneMenge < bap.fpMenge "
                    + " AND bap.fpinRechnung < bap.fpMenge ";
            else
                where = where + " AND BelegTyp = " + (int)BelegTyp.Auftrag + " AND bap.fpAbgerufeneMenge < bap.fpMenge "
                    + " AND bap.fpinRechnung < bap.fpMenge ";

            return where;
        }
        private string OrderByErstellen()
        {
            // Sorts by the select aliases: article number, then order number, then date.
            string orderby = " ORDER BY ArtikelNr, AuftragsNr, Termin";
            return orderby;
        }
        /// <summary>
        /// Does nothing unless the button is enabled and visible, so the shortcut key obeys the
        /// same rules as the button. The menu opens 3 pixels below the button. The mouse cursor is
        /// moved vertically to 10 pixels below that point, keeping its X position.
        /// </summary>
        private void ÜberführungsMenuAnzeigen()
        {
            if (!buÜberführen.Enabled || !buÜberführen.Visible)
                return;

            Rectangle rect;
            Point p;

            rect = buÜberführen.Rectangle;

            p = new Point(rect.X, buÜberführen.Rectangle.Y + buÜberführen.Rectangle.Height + 3);
            Point cursorPos = Cursor.Position;
            // PointToScreen turns the form-relative Y into a screen Y, because Cursor.Position
            // uses screen coordinates.
            Cursor.Position = new Point(cursorPos.X, PointToScreen(new Point(0, p.Y + 10)).Y);

            cmÜberführungsMenu.Show(this, p);
        }
        /// <summary>
        /// Matches the worker signature of ProgressDialogBGW but does its work on the UI thread
        /// through InvokeIfRequired. First every checked row is checked and the rows are grouped by
        /// delivery address. Then one delivery note per address is created and committed in its own
        /// transaction. Finally the list is read again. The timer is switched off for the whole run
        /// and back on in finally.
        /// </summary>
        private void PositionenInNeuenLSÜberführen(ZephirBackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {
            MethodInvoker mi = delegate()
            {
                // Übervorsichtiger hack um zu vermeiden, dass während dieser Aktion
                //  irgendein Re-Read der daten durchgeführt wird,
                //  was zu int_error im IDHanler führenkann.
                TimerThreadManager.DisableTimer();
                worker.SetText("Lieferscheine werden generiert...");
                bool erfolg = false;
                // From this point the run cannot be cancelled through the worker.
                worker.WorkerSupportsCancellation = false;
                Application.DoEvents();
                try
                {
                    try
                    {
                        ArrayList kunden = new ArrayList(1);     // Liste der Kunden (sollte am Ende immer nur 1 Eintrag enthalten
                        ArrayList lieferanschriften = new ArrayList(10); // Lieferanschriftenliste aus den Listenelementen
                        ArrayList belegeErstellt = new ArrayList(10); //Beleg ids um mehrfachüberführung zu erkenne

                        WaWiEinrichtung einrichtung = BelegeModul.WaWiEinrichtung.GetEinrichtung();
                        // When the setup asks for picking slips, the whole job goes to
                        // PositionenInNeuenRSÜberführen, and this method returns right after. Its
                        // finally still re-enables the timer.
                        if (einrichtung.RüstscheinErzeugen)
                        {
                            PositionenInNeuenRSÜberführen(worker);
                            return;
                        }
                        //*****************************************
                        //Kunden und Lieferanschriftenliste füllen
                        foreach (ListViewItem lvi in this.lvKommissionierliste.CheckedItems)
                        {
                            // Every pass reloads the position from the database by the ID kept in
                            // the item's Tag.
                            BelegeModul.BasisArtikelPosition pos = new BelegeModul.BasisArtikelPosition(user, (int)lvi.Tag, true);
                            IBeleg beleg = pos.Beleg;

                            bool schonAbgearbeitet = false;
                            // Order-level checks and the customer count happen only for the first
                            // row of each order. Later rows from the same order pass true to
                            // BelegÜberprüfen, so only the position-level checks run for them.
                            schonAbgearbeitet = BelegSchonAbgearbeitet(beleg, belegeErstellt);
                            if (!schonAbgearbeitet)
                            {
                                belegeErstellt.Add(beleg.ID);
                                if (!kunden.Contains(beleg.GeschäftspartnerID))
                                    kunden.Add(beleg.GeschäftspartnerID);
                                // A second distinct customer stops the run before any document
                                // exists. For example, with orders of customers 5, 5 and 8, the
                                // row from customer 8 is marked and nothing is created.
                                if (kunden.Count > 1)
                                {
                                    Unstimmigkeit(lvi);
                                    MessageBox.Show(Sprachtools.Translate("Es kann kein Lieferschein für mehrere Kunden erstellt werden.\n\rBitte erstellen Sie für jeden Kunden einen eigenen Lieferschein."),
                                        Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }
                            // Every distinct delivery address ID yields one delivery note later,
                            // so three addresses mean three notes.
                            if (!lieferanschriften.Contains(pos.Lieferanschrift.ID))
                                lieferanschriften.Add(pos.Lieferanschrift.ID);

                            // The first row that fails a check aborts the whole conversion.
                            // Nothing has been created at that point, and the list is not
                            // reloaded.
                            if (!BelegÜberprüfen(einrichtung, beleg, pos, lvi, schonAbgearbeitet))
                            {
                                return;
                            }
                        }

                        #region Überführen in Lieferschein
                        //************************************
                        //Überführen in Lieferschein
                        if (kunden.Count == 1) // Nur wenn alle Auftragspositionen zu einem Kunden gehören
                        {
                            int kundenID = (int)kunden[0];
                            Kunden kunde = null;
                            kunde = new Kunden(kundenID);
                            if (kunde == null)
                            {
                                MessageBox.Show("Kein passender Kunde in der Datenbank gefunden. Lieferschein konnte nicht erstellt werden",
                                                "Kein Kunde für Zuordnung gefunden", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            try
                            {
                                string frage = string.Empty;
                                // Builds the confirmation text from the number of delivery
                                // addresses. Answering No returns without creating anything and
                                // without reloading the list.
                                if (lieferanschriften.Count > 0)
                                {
                                    if (lieferanschriften.Count == 1)
                                        frage = "Es wird ein Lieferschein für den Kunden " + kunde.FirmBez1 + " erstellt. Soll der Vorgang fortgesetzt werden?";
                                    else
                                        frage = "Es werden " + lieferanschriften.Count + " Lieferscheine für den Kunden " + kunde.FirmBez1 + " erstellt. Soll der Vorgang fortgesetzt werden?";
                                }
                                else
                                    return;
                                if (MessageBox.Show(frage, "Lieferscheine generieren", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    return;
                                int ii = 1;
                                // Progress starts at 1, with the number of delivery addresses as
                                // the maximum.
                                worker.SetValue(ii);
                                worker.SetMaximum(lieferanschriften.Count);
                                foreach (int id in lieferanschriften)
                                {
                                    worker.SetText("Lieferscheine werden generiert...\n\n\r" + "Lieferschein " + ii + " von " + lieferanschriften.Count);
                                    // Net value for the credit limit test is the sum over this
                                    // address's checked positions that have no follow-up position.
                                    // For example, 100 without and 50 with a follow-up gives 100.
                                    decimal nettowert = 0;
                                    foreach (ListViewItem lvi in this.lvKommissionierliste.CheckedItems)
                                    {
                                        BelegeModul.IArtikelPosition pos = new BelegeModul.BasisArtikelPosition(user, (int)lvi.Tag, true);
                                        if (pos.Lieferanschrift.ID == id)
                                        {
                                            if (!pos.HatFolgeposition)
                                                nettowert += pos.GesamtPreisNetto;
                                        }
                                    }
                                    // One transaction per delivery note. Notes already committed
                                    // for earlier addresses stay when a later address fails.
                                    dbConn.BeginTransaction();

                                    VerkaufsBeleg lieferschein = null;
                                    lieferschein = new VerkaufsBeleg(BelegTyp.Lieferschein); //Lieferschein wird angelegt
                                    // The new document is put into edit mode before its fields are
                                    // set. Save and LeaveEditmode follow once all positions are
                                    // added.
                                    lieferschein.QueryEditmode();
                                    lieferschein.Bearbeiter = Benutzerverwaltung.User.Current;
                                    //**************
                                    // Kreditlimittest
                                    Belege.KreditlimitTest(lieferschein, kunde, nettowert, false);
                                    //**************
                                    lieferschein.Geschäftspartner = kunde;
                                    lieferschein.Ansprechpartner =
                                        Belege.AnspVorauswahl(lieferschein.BelegTyp, kunde, true);
                                    lieferschein.Steuerschlüssel[0] =
                                        Steuerschlüssel.GetStandardSchlüsselVK(lieferschein.Bearbeiter);
                                    lieferschein.FälligkeitsDatumBerechnen();
                                    foreach (ListViewItem lvi in this.lvKommissionierliste.CheckedItems)
                                    {
                                        BelegeModul.BasisArtikelPosition pos = new BelegeModul.BasisArtikelPosition(user, (int)lvi.Tag, true);
                                        if (pos.Lieferanschrift.ID == id)
                                        {
                                            // The quantity moved is the whole remainder, for
                                            // example Menge 100 minus AbgerufeneMenge 30 gives 70,
                                            // the same value as the Restbedarf column.
                                            decimal menge = pos.Menge - pos.AbgerufeneMenge;
                                            try
                                            {
                                                lieferschein.ArtikelPositionsÜberführung(pos, menge);
                                            }
                                            catch (LagerModul.LagerbestandWirdNegativException)
                                            {
                                                Unstimmigkeit(lvi);
                                                MessageBox.Show("Der Lagerbestand des Artikels '" + pos.Artikel.Bezeichnung + "' (" + pos.Artikel.Artikelnummer + ") darf nicht unter Null gehen.",
                                                    "Lagerbestand droht negativ zu werden", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                dbConn.Rollback();
                                                return;
                                            }
                                        }
                                    }
                                    lieferschein.Save();
                                    lieferschein.LeaveEditmode();
                                    // After the commit, each source order linked to the new note
                                    // runs KomplettPrüfung.
                                    dbConn.Commit();
                                    foreach (BelegeModul.IBeleg haupt in lieferschein.HauptBelege.Values)
                                        haupt.KomplettPrüfung();
                                    worker.Increment(1);
                                    ii++;
                                    Application.DoEvents();
                                }
                                erfolg = true;
                                if (erfolg)
                                {
                                    // The success text depends on how many notes were created:
                                    // one, or more than one.
                                    if (lieferanschriften.Count == 1)
                                        MessageBox.Show("Alle ausgewählten Positionen wurden erfolgreich in einen Lieferschein überführt.",
                                                        "Auftragspositionen erfolgreich überführt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    else if (lieferanschriften.Count > 1)
                                        MessageBox.Show("Alle ausgewählten Positionen wurden erfolgreich in entsprechende Lieferscheine überführt.",
                                                        "Auftragspositionen erfolgreich überführt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            catch (Exception ex1)
                            {
                                // Any other error rolls back and is rethrown with context. The
                                // outer catch wraps it once more, so the final message contains
                                // the prefix twice.
                                dbConn.Rollback();
                                throw new ApplicationException(Sprachtools.Translate("Fehler beim Überführen der Auftragspositionen in einen neuen Lieferschein:\n\n\r") + ex1.Message);
                            }
                        } // if (kunden.Count == 1)
                        #endregion

                        #region Übergabe beenden
                        // ********************************************************
                        // Übergabe beenden - Liste neu einlesen

                        using (TimeProgressDialog dlg = new TimeProgressDialog(true, true, true))
                        {
                            if (AUSLESEN_IN_EIGENEM_THREAD)
                            {
                                ThreadPool.QueueUserWorkItem(
                                            new WaitCallback(this.Auslesen), dlg);

                                dlg.ShowProgressDialog();
                            }
                            else
                            {
                                this.Auslesen(null);
                            }
                            if (dlg.IsAborting)
                            {
                                ZephirEvents.ClearCache();
                                ZephirEvents.EndCacheEvents();
                                return;
                            }
                        }
                        #endregion

                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Überführen der Auftragspositionen in einen neuen Lieferschein:\n\n\r") + ex.Message);
                    }
                }
                finally
                {
                    // Runs on every exit path, including the early returns after failed checks and
                    // the handoff to the picking-slip method.
                    TimerThreadManager.EnableTimer();
                }
            }; // MethodInvoker
            // Puts the whole conversion onto the UI thread. The worker thread that called this
            // waits until it finishes.
            InvokeIfRequired(this, mi);
        }
        /// <summary>
        /// Follows the same validation and grouping as the delivery-note path. It first creates and
        /// commits one picking slip per delivery address, keeping them in ruestscheine. Each slip
        /// is then converted completely into a delivery note through Belegüberführung. When called
        /// from the delivery-note delegate it is already on the UI thread, so InvokeIfRequired runs
        /// the delegate directly.
        /// </summary>
        private void PositionenInNeuenRSÜberführen(ZephirBackgroundWorker worker)
        {
            MethodInvoker mi = delegate()
            {

                // Übervorsichtiger hack um zu vermeiden, dass während dieser Aktion
                //  irgendein Re-Read der daten durchgeführt wird,
                //  was zu int_error im IDHanler führenkann.
                TimerThreadManager.DisableTimer();
                worker.SetText("Rüstscheine werden generiert...");
                bool erfolg = false;
                worker.WorkerSupportsCancellation = false;
                Application.DoEvents();
                try
                {
                    try
                    {
                        ArrayList kunden = new ArrayList(1);                // Liste der Kunden (sollte am Ende immer nur 1 Eintrag enthalten
                        ArrayList lieferanschriften = new ArrayList(10);    // Lieferanschriftenliste aus den Listenelementen
                        ArrayList belegeErstellt = new ArrayList(10);       //Beleg ids um mehrfachüberführung zu erkenne
                        // Collects each committed picking slip so the second phase can convert
                        // them in the same order as the delivery addresses.
                        List<VerkaufsBeleg> ruestscheine = new List<VerkaufsBeleg>();

                        BelegeModul.WaWiEinrichtung einrichtung = BelegeModul.WaWiEinrichtung.GetEinrichtung();
                        //*****************************************
                        //Kunden und Lieferanschriftenliste füllen
                        foreach (ListViewItem lvi in this.lvKommissionierliste.CheckedItems)
                        {
                            BelegeModul.BasisArtikelPosition pos = new BelegeModul.BasisArtikelPosition(user, (int)lvi.Tag, true);
                            IBeleg beleg = pos.Beleg;
                            bool schonAbgearbeitet = false;
                            schonAbgearbeitet = BelegSchonAbgearbeitet(beleg, belegeErstellt);
                            if (!schonAbgearbeitet)
                            {
                                belegeErstellt.Add(beleg.ID);
                                if (!kunden.Contains(beleg.GeschäftspartnerID))
                                    kunden.Add(beleg.GeschäftspartnerID);
                                if (kunden.Count > 1)
                                {
                                    Unstimmigkeit(lvi);
                                    MessageBox.Show(Sprachtools.Translate("Es kann kein Lieferschein für mehrere Kunden erstellt werden.\n\rBitte erstellen Sie für jeden Kunden einen eigenen Lieferschein."),
                                        Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }
                            if (!lieferanschriften.Contains(pos.Lieferanschrift.ID))
                                lieferanschriften.Add(pos.Lieferanschrift.ID);

                            if (!BelegÜberprüfen(einrichtung, beleg, pos, lvi, schonAbgearbeitet))
                            {
                                return;
                            }
                        }

                        #region Überführen in Lieferschein
                        //************************************
                        //Überführen in Lieferschein
                        if (kunden.Count == 1) // Nur wenn alle Auftragspositionen zu einem Kunden gehören
                        {
                            int kundenID = (int)kunden[0];
                            Kunden kunde = null;
                            kunde = new Kunden(kundenID);
                            if (kunde == null)
                            {
                                MessageBox.Show("Kein passender Kunde in der Datenbank gefunden. Lieferschein konnte nicht erstellt werden",
                                                "Kein Kunde für Zuordnung gefunden", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            try
                            {
                                //frage nach Lieferscheinerstellung
                                string frage = string.Empty;
                                if (lieferanschriften.Count > 0)
                                {
                                    if (lieferanschriften.Count == 1)
                                        frage = "Es wird ein Lieferschein sowie ein " +
                                                "zugehöriger Rüstschein für den Kunden " + kunde.FirmBez1 +
                                                " erstellt. Soll der Vorgang fortgesetzt werden?";
                                    else
                                        frage = "Es werden " + lieferanschriften.Count + " Lieferscheine sowie " +
                                                "zugehörige Rüstscheine für den Kunden " + kunde.FirmBez1 +
                                                " erstellt. Soll der Vorgang fortgesetzt werden?";
                                }
                                else
                                    return;
                                if (MessageBox.Show(frage, "Lieferscheine generieren", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    return;
                                //Lieferscheine und Rüstscheine generieren
                                int ii = 1;
                                worker.SetValue(ii);
                                worker.SetMaximum(lieferanschriften.Count);
                                foreach (int id in lieferanschriften)
                                {
                                    worker.SetText("Rüstscheine werden generiert...\n\n\r" + "Rüstschein " + ii + " von " + lieferanschriften.Count);
                                    decimal nettowert = 0;
                                    foreach (ListViewItem lvi in this.lvKommissionierliste.CheckedItems)
                                    {
                                        BelegeModul.IArtikelPosition pos = new BelegeModul.BasisArtikelPosition(user, (int)lvi.Tag, true);
                                        if (pos.Lieferanschrift.ID == id)
                                        {
                                            if (!pos.HatFolgeposition)
                                                nettowert += pos.GesamtPreisNetto;
                                        }
                                    }
                                    dbConn.BeginTransaction();

                                    VerkaufsBeleg ruestschein = null;
                                    ruestschein = new VerkaufsBeleg(BelegTyp.Ruestschein); //Rüstschein wird angelegt
                                    // Here Bearbeiter is set before QueryEditmode. The
                                    // delivery-note path sets it after.
                                    ruestschein.Bearbeiter = Benutzerverwaltung.User.Current;
                                    ruestschein.QueryEditmode();
                                    //**************
                                    // Kreditlimittest
                                    Belege.KreditlimitTest(ruestschein, kunde, nettowert, false);
                                    //**************
                                    ruestschein.Geschäftspartner = kunde;
                                    ruestschein.Ansprechpartner =
                                        Belege.AnspVorauswahl(ruestschein.BelegTyp, kunde, true);
                                    ruestschein.Steuerschlüssel[0] =
                                        Steuerschlüssel.GetStandardSchlüsselVK(ruestschein.Bearbeiter);
                                    ruestschein.FälligkeitsDatumBerechnen();
                                    foreach (ListViewItem lvi in this.lvKommissionierliste.CheckedItems)
                                    {
                                        BelegeModul.BasisArtikelPosition pos = new BelegeModul.BasisArtikelPosition(user, (int)lvi.Tag, true);
                                        if (pos.Lieferanschrift.ID == id)
                                        {
                                            decimal menge = pos.Menge - pos.AbgerufeneMenge;
                                            try
                                            {
                                                ruestschein.ArtikelPositionsÜberführung(pos, menge);
                                            }
                                            catch (LagerModul.LagerbestandWirdNegativException)
                                            {
                                                Unstimmigkeit(lvi);
                                                MessageBox.Show("Der Lagerbestand des Artikels '" + pos.Artikel.Bezeichnung + "' (" + pos.Artikel.Artikelnummer + ") darf nicht unter Null gehen.",
                                                    "Lagerbestand droht negatib zu werden", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                dbConn.Rollback();
                                                return;
                                            }
                                        }
                                    }
                                    ruestschein.Save();
                                    ruestschein.LeaveEditmode();
                                    // Commits the picking slip on its own. The following
                                    // Komplettüberführung runs outside any transaction started in
                                    // this method.
                                    dbConn.Commit();
                                    foreach (BelegeModul.IBeleg haupt in ruestschein.HauptBelege.Values)
                                        haupt.KomplettPrüfung();
                                    ruestscheine.Add(ruestschein);
                                    worker.Increment(1);
                                    ii++;
                                    Application.DoEvents();
                                }
                                //Rüstscheine in Lieferschein überführen
                                ii = 1;
                                worker.SetValue(ii);
                                foreach (var rs in ruestscheine)
                                {
                                    BelegeModul.Belegüberführung uebergabe = new Belegüberführung();
                                    IBeleg neuerLieferschein = null;

                                    // Saves the current CacheDataFromDB flag, sets it to true for
                                    // the conversion, and restores it in finally even if the
                                    // conversion throws.
                                    bool artikelAusBackup = WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB;
                                    WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = true; // Vorsichtshalber im Überführen die Artikel neu einlesen
                                    try
                                    {
                                        Toolkit.BeginWait();
                                        worker.SetText("Lieferscheine werden generiert...\n\n\r" + "Lieferschein " + ii + " von " + lieferanschriften.Count);
                                        // Re-read from the setup for each slip and passed on, so
                                        // Komplettüberführung applies the same closed-document
                                        // rule as BelegÜberprüfen.
                                        bool nurAbgeschlosseneBelegeÜberführbar = BelegeModul.WaWiEinrichtung.GetEinrichtung().NurAbgeschlosseneBelegeÜberführbar;
                                        // Converts the whole picking slip into a new delivery note
                                        // with this form as owner. Both documents then leave edit
                                        // mode.
                                        neuerLieferschein = uebergabe.Komplettüberführung(this, rs, BelegTyp.Lieferschein,
                                                                                            nurAbgeschlosseneBelegeÜberführbar, false);
                                        rs.LeaveEditmode();
                                        neuerLieferschein.LeaveEditmode();
                                        worker.Increment(1);
                                        ii++;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A conversion error ends the loop. Slips and notes
                                        // created so far stay, and the outer catch rolls back and
                                        // wraps the message again.
                                        throw new ApplicationException(ex.Message);
                                    }
                                    finally
                                    {
                                        WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = artikelAusBackup;
                                        Toolkit.EndWait();
                                    }
                                    Application.DoEvents();
                                }
                                erfolg = true;
                                if (erfolg)
                                {
                                    if (lieferanschriften.Count == 1)
                                        MessageBox.Show("Alle ausgewählten Positionen wurden erfolgreich in einen Lieferschein sowie einen zugehörigen Rüstschein überführt.",
                                                        "Auftragspositionen erfolgreich überführt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    else if (lieferanschriften.Count > 1)
                                        MessageBox.Show("Alle ausgewählten Positionen wurden erfolgreich in entsprechende Lieferscheine sowie zugehörige Rüstscheine überführt.",
                                                        "Auftragspositionen erfolgreich überführt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            catch (Exception ex1)
                            {
                                dbConn.Rollback();
                                throw new ApplicationException(Sprachtools.Translate("Fehler beim Überführen der Auftragspositionen in einen neuen Lieferschein:\n\n\r") + ex1.Message);
                            }
                        } // if (kunden.Count == 1)
                        #endregion

                        #region Übergabe beenden
                        // ********************************************************
                        // Übergabe beenden - Liste neu einlesen

                        using (TimeProgressDialog dlg = new TimeProgressDialog(true, true, true))
                        {
                            if (AUSLESEN_IN_EIGENEM_THREAD)
                            {
                                ThreadPool.QueueUserWorkItem(
                                            new WaitCallback(this.Auslesen), dlg);

                                dlg.ShowProgressDialog();
                            }
                            else
                            {
                                this.Auslesen(null);
                            }
                            if (dlg.IsAborting)
                            {
                                ZephirEvents.ClearCache();
                                ZephirEvents.EndCacheEvents();
                                return;
                            }
                        }
                        #endregion

                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Überführen der Auftragspositionen in einen neuen Lieferschein:\n\n\r") + ex.Message);
                    }
                }
                finally
                {
                    TimerThreadManager.EnableTimer();
                }
            }; // MethodInvoker
            InvokeIfRequired(this, mi);
        }
        /// <summary>
        /// Looks up the order ID in the list of orders already handled. The boxed int IDs compare
        /// by value, so a repeated order is found.
        /// </summary>
        private bool BelegSchonAbgearbeitet(IBeleg beleg, ArrayList belegidlist)
        {
            return belegidlist.Contains(beleg.ID);
        }
        /// <summary>
        /// Order-level checks run only on the first row of an order: closed state, delivery block,
        /// unpaid pro forma invoices, and the contract due test. The position-level checks (stock,
        /// complete delivery, direct delivery, article block) run for every row. The first failure
        /// marks the row and returns false; true means the row may be converted.
        /// </summary>
        private bool BelegÜberprüfen(BelegeModul.WaWiEinrichtung einrichtung, IBeleg beleg, BelegeModul.IArtikelPosition pos, ListViewItem item, bool belegSchonAbgearbeitet)
        {
            //*********
            //Überprüfung
            var uebergabe = new Belegüberführung();

            if (!belegSchonAbgearbeitet)
            {
                if (einrichtung.NurAbgeschlosseneBelegeÜberführbar && !beleg.Abgeschlossen)
                {
                    // An order that is not closed is rejected unless both the delivery note type
                    // and the order's own type count as main documents.
                    if (!BelegTypen.IsHauptbeleg(BelegTyp.Lieferschein) || !BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                    {
                        MethodInvoker mi = delegate()
                            {
                                Unstimmigkeit(item);
                                MessageBox.Show(Sprachtools.Translate("Überführung von nicht abgeschlossenen Belegen ist nicht zulässig."),
                                        Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }; // MethodInvoker
                        InvokeIfRequired(this, mi);
                        return false;
                    }
                }
                // A delivery block on the customer stops the run, except for cash payment orders.
                if (!beleg.Barzahlung && beleg.Geschäftspartner.Liefersperre) //Achtung: Vertrag
                {
                    MethodInvoker mi = delegate()
                        {
                            Unstimmigkeit(item);
                            MessageBox.Show("Der zugeordnete Kunde " + beleg.Geschäftspartner.FirmBez1 +
                                            " besitzt eine Liefersperre. Lieferscheine können nicht erstellt werden.",
                                            "Kunde hat Liefersperre", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }; // MethodInvoker
                    InvokeIfRequired(this, mi);
                    return false;
                }
                bool hatProForma = false;
                bool hatProFormaVonAbruf = false;
                // Stops at the first article position whose predecessor's document has an unpaid
                // pro forma invoice.
                foreach (IPosition p in beleg.Positionen)
                {
                    if (p is IArtikelPosition)
                    {
                        IArtikelPosition ap = (IArtikelPosition)p;

                        if (ap.VorgängerPosition != null)
                        {
                            // Finds incoming pro forma invoices whose positions point to positions
                            // of the given order and reads their bBezahlt flag. A null result
                            // means no such invoice, and "0" means unpaid.
                            string bez = dbConn.gettext("select bBezahlt from einkaufbeleg b,"
                                                        + "EinkaufArtikelPositionen p,BestellungArtikelPositionen bap where "
                                                            + "p.BelegID=b.BelegID and b.BelegTyp=? and "
                                                            + "bap.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID and bap.BestellungID=?",
                                                            new Parameter("BelegTyp", BelegTyp.EingangsProFormaRechnung),
                                                            new Parameter("BelegID", ap.VorgängerPosition.BelegID));
                            // int.Parse expects the flag as numeric text. A non-numeric value
                            // throws, and the whole conversion fails.
                            if (bez != null && int.Parse(bez) == 0)
                            {
                                hatProFormaVonAbruf = true;
                                break;
                            }
                        }
                    }
                }
                string bez2 = dbConn.gettext("select bBezahlt from einkaufbeleg b,"
                                                        + "EinkaufArtikelPositionen p,BestellungArtikelPositionen bap where "
                                                            + "p.BelegID=b.BelegID and b.BelegTyp=? and "
                                                            + "bap.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID and bap.BestellungID=?",
                                                            new Parameter("BelegTyp", BelegTyp.EingangsProFormaRechnung),
                                                            new Parameter("BelegID", beleg.ID));
                if (bez2 != null && int.Parse(bez2) == 0)
                    hatProForma = true;
                // Although it is computed second, the order's own unpaid pro forma invoice is
                // reported before one found through a predecessor.
                if (hatProForma)
                {
                    MethodInvoker mi = delegate()
                        {
                            Unstimmigkeit(item);
                            MessageBox.Show(Sprachtools.Translate("Zu diesem Auftrag existiert eine unbezahlte Proformarechnung. Lieferschein kann nicht erstellt werden."),
                                Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }; // MethodInvoker
                    InvokeIfRequired(this, mi);
                    return false;
                }
                if (hatProFormaVonAbruf)
                {
                    MethodInvoker mi = delegate()
                        {
                            Unstimmigkeit(item);
                            MessageBox.Show(Sprachtools.Translate("Es existiert eine unbezahlte Proformarechnung die von einem Abrufauftrag erzeugt wurde. Lieferschein kann nicht erstellt werden."),
                                Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }; // MethodInvoker
                    InvokeIfRequired(this, mi);
                    return false;
                }
                // A failed contract due test only marks the row here. Any message has to come from
                // VertragsBelegFälligTest.
                if (!uebergabe.VertragsBelegFälligTest(beleg))
                {
                    MethodInvoker mi = delegate()
                        {
                            Unstimmigkeit(item);
                        }; // MethodInvoker
                    InvokeIfRequired(this, mi);
                    return false;
                }
            }

            // maxmenge ignores stock, while maxÜberführungsMenge takes it into account. Since &&
            // binds tighter than ||, the check fires when the stock-aware maximum is lower, or
            // when the delivery maximum is lower for a real article with a warning flag. For
            // example, maxmenge 10 and maxÜberführungsMenge 6 trigger it in every case.
            decimal maxmenge = BelegeModul.PositionsToolkit.MaxÜberführungsMengeOhneLager(pos, BelegTyp.Lieferschein);
            decimal maxÜberführungsMenge = BelegBase.MaxÜberführungsMenge(BelegTyp.Auftrag, BelegTyp.Lieferschein, pos, false);
            if (maxÜberführungsMenge < maxmenge ||
                ((pos.GetMaxLieferMenge(LieferbarkeitsTyp.Überführung, false, false) < maxmenge))
                 && pos.ArtikelID > 1 && pos.Artikel.BasisArtikel.Negativbestandwarnung)
            {
                if (pos.Artikel != null)
                {
                    // A warning alone does not stop the row. The row's colour is restored after
                    // the message so it does not stay marked.
                    if (pos.Artikel.BasisArtikel.Negativbestandwarnung)
                    {
                        MethodInvoker mi = delegate()
                            {
                                Color colSave = item.BackColor;
                                Unstimmigkeit(item);
                                MessageBox.Show(Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0}\nSollmenge: {1}\n Max. Liefermenge: {2}",
                                                pos.Artikel.Bezeichnung + " (" + pos.Artikel.Artikelnummer + ")",
                                                Format.Menge(maxmenge),
                                                Format.Menge(maxÜberführungsMenge)),
                                    Sprachtools.Translate("Warnung: Negativer Lagerbestand"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                item.BackColor = colSave;
                            }; // MethodInvoker
                        InvokeIfRequired(this, mi);
                    }
                    // Without permission for negative stock the row stays marked and the run
                    // stops. This message is shown directly, not through InvokeIfRequired.
                    if (!pos.Artikel.BasisArtikel.NegativbestandZulassen)
                    {
                        MethodInvoker mi = delegate()
                            {
                                Unstimmigkeit(item);
                            }; // MethodInvoker
                        InvokeIfRequired(this, mi);

                        MessageBox.Show(Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0}\n Sollmenge: {1}\n Max. Liefermenge: {2}",
                                                                    pos.Artikel.Bezeichnung + " (" + pos.Artikel.Artikelnummer + ")",
                                                                    Format.Menge(maxmenge),
                                                                    Format.Menge(maxÜberführungsMenge)),
                                            Sprachtools.Translate("Sperre: Negativer Lagerbestand"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
            }
            // Orders marked for complete delivery ask for confirmation. Yes restores the row
            // colour and continues; No stops the run.
            if (beleg != null && beleg.KomplettLieferung)
            {
                bool abbruch = false;

                MethodInvoker mi = delegate()
                {
                    Color colSave = item.BackColor;
                    Unstimmigkeit(item);
                    if (MessageBox.Show(Sprachtools.Translate("Dieser Beleg ist mit \"Komplettüberführung\" markiert. Möchten Sie trotzdem eine mögliche Teillieferung erstellen?"),
                        Sprachtools.Translate("Achtung"),
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        item.BackColor = colSave;
                        abbruch = false;
                    }
                    else
                        abbruch = true;
                }; // MethodInvoker
                // Because Invoke runs the delegate synchronously, abbruch already holds the user's
                // answer when it is tested below.
                InvokeIfRequired(this, mi);

                if (abbruch)
                    return false;
            }
            // Positions marked as direct delivery are always rejected, whatever the setup says.
            if (pos.Direktlieferung)
            {
                MethodInvoker mi = delegate()
                    {
                        Unstimmigkeit(item);
                        MessageBox.Show(Sprachtools.Translate("Auftragspositionen, die als Direktlieferung markiert sind, dürfen nicht manuell in einen Lieferschein gezogen werden."),
                            Sprachtools.Translate("Auftragsposition als Direktlieferung markiert"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }; // MethodInvoker
                InvokeIfRequired(this, mi);
                return false;
            }
            // The article block is checked only for positions with ArtikelID above 1 and a loaded
            // article.
            if (pos != null && pos.ArtikelID > 1 && pos.Artikel != null && pos.Artikel.BasisArtikel.ArtikelSperreDB)
            {
                MethodInvoker mi = delegate()
                    {
                        Unstimmigkeit(item);
                        MessageBox.Show(Sprachtools.Translate("Artikel '{0} - {1}' kann nicht überführt werden, weil er gesperrt ist.",
                            pos.ArtikelNummer, pos.Bezeichnung1),
                            Sprachtools.Translate("Artikel gesperrt"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }; // MethodInvoker
                InvokeIfRequired(this, mi);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Marks a rejected row in light salmon and scrolls to it. The colour lasts until the row
        /// is checked or unchecked, which resets it, or until the list is read again.
        /// </summary>
        private void Unstimmigkeit(ListViewItem item)
        {
            item.BackColor = Color.LightSalmon;
            lvKommissionierliste.EnsureVisible(item.Index);
        }

        /// <summary>
        /// Validates the criteria controls, then reads the list with ZephirEvents caching switched
        /// on. On abort the cache is cleared and ended at once. Otherwise the finally ends caching.
        /// Any error is rethrown as ApplicationException with only its message, and the buttons are
        /// updated only after a normal finish.
        /// </summary>
        private void OnRefresh()
        {
            bool cacheAktiv = false;
            try
            {
                // If a control fails validation nothing is read, and only UpdateButtons runs.
                if (ValidateAllControls(this))
                {
                    ZephirEvents.BeginCacheEvents();
                    cacheAktiv = true;
                    using (TimeProgressDialog dlg = new TimeProgressDialog(true, true, true))
                    {
                        if (AUSLESEN_IN_EIGENEM_THREAD)
                        {
                            ThreadPool.QueueUserWorkItem(
                                        new WaitCallback(this.Auslesen), dlg);

                            dlg.ShowProgressDialog();
                        }
                        else
                        {
                            this.Auslesen(null);
                        }
                        if (dlg.IsAborting)
                        {
                            ZephirEvents.ClearCache();
                            ZephirEvents.EndCacheEvents();
                            // Cleared so the finally does not call EndCacheEvents a second time
                            // after the abort path already ended it.
                            cacheAktiv = false;
                            return;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (cacheAktiv)
                {
                    ZephirEvents.EndCacheEvents();
                }
            }
            UpdateButtons();
        }
        #endregion

        #region Overrides

        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // The base handler runs first for every button. The button itself also opens the
            // dropdown menu, not only its arrow.
            base.OnToolbarButtonClick(e);

            if (e.Button == buRefresh)
            {
                this.OnRefresh();
                return;
            }
            if (e.Button == this.buÜberführen)
            {
                this.ÜberführungsMenuAnzeigen();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The conversion key is always marked as handled, even when ÜberführungsMenuAnzeigen
            // shows nothing.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Uberfuhren))
            {
                ÜberführungsMenuAnzeigen();
                return true;
            }

            // The refresh key triggers OnRefresh and is still passed on to the base class.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Refresh))
                this.OnRefresh();

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Runs PositionenInNeuenLSÜberführen as the dialog's worker, and shows the dialog as modal
        /// with this form as owner.
        /// </summary>
        private void miÜberführungNeuerLS_Click(object sender, EventArgs e)
        {
            ProgressDialogBGW pd = new ProgressDialogBGW();
            pd.Workerthread = new ProgressDialogBGW.WorkerThread(PositionenInNeuenLSÜberführen);

            InvokeIfRequired(pd, new MethodInvoker(delegate()
            {
                pd.ShowDialog(this);
            }));
        }

        private void cmÜberführungsMenu_Popup(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checked rows turn light green (ARGB 255, 128, 255, 128) and unchecked rows go back to
        /// the window colour. Either way this replaces the salmon mark set by Unstimmigkeit.
        /// </summary>
        private void lvKommissionierliste_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked)
                e.Item.BackColor = Color.FromArgb(255, 128, 255, 128);
            else
                e.Item.BackColor = SystemColors.Window;
            this.UpdateButtons();
        }

        #endregion

        /// <summary>
        /// On a foreign thread it calls Control.Invoke, which waits until the delegate has run on
        /// the control's thread. On the owning thread it calls the delegate directly. The
        /// reflection wrapper is removed so callers see the delegate's own exception.
        /// </summary>
        private void InvokeIfRequired(Control c, Delegate funktion)
        {
            if (c.InvokeRequired)
                // IsInvokeRequired behandelt erl. Cross-Thread-Fehler
                c.Invoke(funktion); // Methode im Kontext des Steuerelement-Handles ausführen
            else
            {
                try
                {
                    funktion.DynamicInvoke(new object[] { }); // Andernfalls Methode direkt aufrufen
                }
                catch (System.Reflection.TargetInvocationException tie)
                {
                    if (tie.InnerException != null)
                        throw tie.InnerException;
                    throw;
                }
            }
        }
        #region Vom Windows Form Designer generierter Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on explicit disposal, and always
            // calls the base.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KommissionierlisteFormular));
            this.gbKommissionierliste = new WindowsControlLibrary.FocusableGroupBox();
            this.lvKommissionierliste = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArtikelNr = new System.Windows.Forms.ColumnHeader();
            this.chSachNrBesteller = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chKundenNr = new System.Windows.Forms.ColumnHeader();
            this.chWerk = new System.Windows.Forms.ColumnHeader();
            this.chTermin = new System.Windows.Forms.ColumnHeader();
            this.chBedarf = new System.Windows.Forms.ColumnHeader();
            this.chBereitsGeliefert = new System.Windows.Forms.ColumnHeader();
            this.chRestbedarf = new System.Windows.Forms.ColumnHeader();
            this.chAuftragsNr = new System.Windows.Forms.ColumnHeader();
            this.gbKriterien = new System.Windows.Forms.GroupBox();
            this.gbArtikelNr = new WindowsControlLibrary.FocusableGroupBox();
            this.pickArtikel = new ArtikelModul.ArtikelPicker();
            this.gbKundenNr = new WindowsControlLibrary.FocusableGroupBox();
            this.pickKunde = new KundenModul.KundenPicker();
            this.laKundenNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbDatum = new WindowsControlLibrary.FocusableGroupBox();
            this.laDatumVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.pdDatumBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laDatumBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.pdDatumVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cmÜberführungsMenu = new System.Windows.Forms.ContextMenu();
            this.miÜberführungNeuerLS = new System.Windows.Forms.MenuItem();
            this.miÜberführungVorhandenerLS = new System.Windows.Forms.MenuItem();
            this.miTrennItem1 = new System.Windows.Forms.MenuItem();
            this.miÜberführungNeuerRS = new System.Windows.Forms.MenuItem();
            this.miÜberführungVorhandenerRS = new System.Windows.Forms.MenuItem();
            this.gbKommissionierliste.SuspendLayout();
            this.gbKriterien.SuspendLayout();
            this.gbArtikelNr.SuspendLayout();
            this.gbKundenNr.SuspendLayout();
            this.gbDatum.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(741, 12);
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
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            this.imageList.Images.SetKeyName(21, "Überführen_neu.gif");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(984, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(896, 12);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(599, 12);
            // 
            // gbKommissionierliste
            // 
            this.gbKommissionierliste.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbKommissionierliste.Controls.Add(this.lvKommissionierliste);
            this.gbKommissionierliste.Location = new System.Drawing.Point(13, 138);
            this.gbKommissionierliste.Name = "gbKommissionierliste";
            this.gbKommissionierliste.Size = new System.Drawing.Size(959, 512);
            this.gbKommissionierliste.TabIndex = 3;
            this.gbKommissionierliste.TabStop = false;
            this.gbKommissionierliste.Text = "Kommissionierliste";
            // 
            // lvKommissionierliste
            // 
            this.lvKommissionierliste.AllowColumnReorder = true;
            this.lvKommissionierliste.BackColor = System.Drawing.SystemColors.Window;
            this.lvKommissionierliste.CheckBoxes = true;
            this.lvKommissionierliste.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelNr,
            this.chSachNrBesteller,
            this.chBezeichnung,
            this.chKundenNr,
            this.chWerk,
            this.chTermin,
            this.chBedarf,
            this.chBereitsGeliefert,
            this.chRestbedarf,
            this.chAuftragsNr});
            this.lvKommissionierliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKommissionierliste.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKommissionierliste.FullRowSelect = true;
            this.lvKommissionierliste.GridLines = true;
            this.lvKommissionierliste.HideSelection = false;
            this.lvKommissionierliste.Location = new System.Drawing.Point(3, 17);
            this.lvKommissionierliste.Name = "lvKommissionierliste";
            this.lvKommissionierliste.Protected = false;
            this.lvKommissionierliste.Size = new System.Drawing.Size(953, 492);
            this.lvKommissionierliste.TabIndex = 0;
            this.lvKommissionierliste.UseCompatibleStateImageBehavior = false;
            this.lvKommissionierliste.View = System.Windows.Forms.View.Details;
            this.lvKommissionierliste.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvKommissionierliste_ItemChecked);
            // 
            // chArtikelNr
            // 
            this.chArtikelNr.Text = "Artikel-Nr";
            this.chArtikelNr.Width = 112;
            // 
            // chSachNrBesteller
            // 
            this.chSachNrBesteller.Text = "Sach-Nr Besteller";
            this.chSachNrBesteller.Width = 117;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 184;
            // 
            // chKundenNr
            // 
            this.chKundenNr.Text = "Kunden-Nr";
            this.chKundenNr.Width = 98;
            // 
            // chWerk
            // 
            this.chWerk.Text = "Werk";
            this.chWerk.Width = 83;
            // 
            // chTermin
            // 
            this.chTermin.Text = "Termin";
            this.chTermin.Width = 89;
            // 
            // chBedarf
            // 
            this.chBedarf.Text = "Bedarf";
            this.chBedarf.Width = 88;
            // 
            // chBereitsGeliefert
            // 
            this.chBereitsGeliefert.Text = "Bereits geliefert";
            this.chBereitsGeliefert.Width = 88;
            // 
            // chRestbedarf
            // 
            this.chRestbedarf.Text = "Restbedarf";
            this.chRestbedarf.Width = 88;
            // 
            // chAuftragsNr
            // 
            this.chAuftragsNr.Text = "Auftrags-Nr";
            this.chAuftragsNr.Width = 79;
            // 
            // gbKriterien
            // 
            this.gbKriterien.Controls.Add(this.gbArtikelNr);
            this.gbKriterien.Controls.Add(this.gbKundenNr);
            this.gbKriterien.Controls.Add(this.laKundenNr);
            this.gbKriterien.Controls.Add(this.gbDatum);
            this.gbKriterien.Location = new System.Drawing.Point(13, 56);
            this.gbKriterien.Name = "gbKriterien";
            this.gbKriterien.Size = new System.Drawing.Size(959, 76);
            this.gbKriterien.TabIndex = 0;
            this.gbKriterien.TabStop = false;
            this.gbKriterien.Text = "Kriterien";
            // 
            // gbArtikelNr
            // 
            this.gbArtikelNr.Controls.Add(this.pickArtikel);
            this.gbArtikelNr.Location = new System.Drawing.Point(368, 20);
            this.gbArtikelNr.Name = "gbArtikelNr";
            this.gbArtikelNr.Size = new System.Drawing.Size(327, 48);
            this.gbArtikelNr.TabIndex = 1;
            this.gbArtikelNr.TabStop = false;
            this.gbArtikelNr.Text = "Artikel";
            // 
            // pickArtikel
            // 
            this.pickArtikel.Artikel = null;
            this.pickArtikel.ArtikelNummer = "";
            this.pickArtikel.ArtikelValidieren = true;
            this.pickArtikel.Location = new System.Drawing.Point(6, 20);
            this.pickArtikel.Name = "pickArtikel";
            this.pickArtikel.Size = new System.Drawing.Size(315, 21);
            this.pickArtikel.TabIndex = 0;
            // 
            // gbKundenNr
            // 
            this.gbKundenNr.Controls.Add(this.pickKunde);
            this.gbKundenNr.Location = new System.Drawing.Point(6, 20);
            this.gbKundenNr.Name = "gbKundenNr";
            this.gbKundenNr.Size = new System.Drawing.Size(356, 48);
            this.gbKundenNr.TabIndex = 0;
            this.gbKundenNr.TabStop = false;
            this.gbKundenNr.Text = "Kunde";
            // 
            // pickKunde
            // 
            this.pickKunde.AnsprechpartnerPflicht = false;
            this.pickKunde.KundenNummer = "";
            this.pickKunde.KundeValidieren = true;
            this.pickKunde.Location = new System.Drawing.Point(6, 20);
            this.pickKunde.Name = "pickKunde";
            this.pickKunde.Size = new System.Drawing.Size(344, 21);
            this.pickKunde.TabIndex = 0;
            // 
            // laKundenNr
            // 
            this.laKundenNr.AutoSize = true;
            this.laKundenNr.Location = new System.Drawing.Point(45, 54);
            this.laKundenNr.Name = "laKundenNr";
            this.laKundenNr.Size = new System.Drawing.Size(69, 15);
            this.laKundenNr.TabIndex = 1;
            this.laKundenNr.Text = "Kunden-Nr.";
            this.laKundenNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbDatum
            // 
            this.gbDatum.Controls.Add(this.laDatumVon);
            this.gbDatum.Controls.Add(this.pdDatumBis);
            this.gbDatum.Controls.Add(this.laDatumBis);
            this.gbDatum.Controls.Add(this.pdDatumVon);
            this.gbDatum.Location = new System.Drawing.Point(701, 20);
            this.gbDatum.Name = "gbDatum";
            this.gbDatum.Size = new System.Drawing.Size(252, 48);
            this.gbDatum.TabIndex = 2;
            this.gbDatum.TabStop = false;
            this.gbDatum.Text = "Datum";
            // 
            // laDatumVon
            // 
            this.laDatumVon.AutoSize = true;
            this.laDatumVon.Location = new System.Drawing.Point(6, 23);
            this.laDatumVon.Name = "laDatumVon";
            this.laDatumVon.Size = new System.Drawing.Size(26, 15);
            this.laDatumVon.TabIndex = 4;
            this.laDatumVon.Text = "von";
            this.laDatumVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pdDatumBis
            // 
            this.pdDatumBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pdDatumBis.Location = new System.Drawing.Point(160, 20);
            this.pdDatumBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.pdDatumBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.pdDatumBis.Name = "pdDatumBis";
            this.pdDatumBis.Size = new System.Drawing.Size(87, 21);
            this.pdDatumBis.TabIndex = 3;
            // 
            // laDatumBis
            // 
            this.laDatumBis.AutoSize = true;
            this.laDatumBis.Location = new System.Drawing.Point(130, 23);
            this.laDatumBis.Name = "laDatumBis";
            this.laDatumBis.Size = new System.Drawing.Size(24, 15);
            this.laDatumBis.TabIndex = 5;
            this.laDatumBis.Text = "bis";
            this.laDatumBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pdDatumVon
            // 
            this.pdDatumVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pdDatumVon.Location = new System.Drawing.Point(38, 20);
            this.pdDatumVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.pdDatumVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.pdDatumVon.Name = "pdDatumVon";
            this.pdDatumVon.Size = new System.Drawing.Size(87, 21);
            this.pdDatumVon.TabIndex = 2;
            // 
            // cmÜberführungsMenu
            // 
            this.cmÜberführungsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miÜberführungNeuerLS,
            this.miÜberführungVorhandenerLS,
            this.miTrennItem1,
            this.miÜberführungNeuerRS,
            this.miÜberführungVorhandenerRS});
            this.cmÜberführungsMenu.Popup += new System.EventHandler(this.cmÜberführungsMenu_Popup);
            // 
            // miÜberführungNeuerLS
            // 
            this.miÜberführungNeuerLS.Index = 0;
            this.miÜberführungNeuerLS.Text = "In Lieferschein(e) überführen";
            this.miÜberführungNeuerLS.Click += new System.EventHandler(this.miÜberführungNeuerLS_Click);
            // 
            // miÜberführungVorhandenerLS
            // 
            this.miÜberführungVorhandenerLS.Index = 1;
            this.miÜberführungVorhandenerLS.Text = "In vorhandenen Lieferschein übernehmen";
            // 
            // miTrennItem1
            // 
            this.miTrennItem1.Index = 2;
            this.miTrennItem1.Text = "-";
            // 
            // miÜberführungNeuerRS
            // 
            this.miÜberführungNeuerRS.Index = 3;
            this.miÜberführungNeuerRS.Text = "In Rüstschein(e) überführen";
            // 
            // miÜberführungVorhandenerRS
            // 
            this.miÜberführungVorhandenerRS.Index = 4;
            this.miÜberführungVorhandenerRS.Text = "In vorhandenen Rüstschein übernehmen";
            // 
            // KommissionierlisteFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.gbKommissionierliste);
            this.Controls.Add(this.gbKriterien);
            this.Name = "KommissionierlisteFormular";
            this.Text = "Kommissionierliste";
            this.Controls.SetChildIndex(this.gbKriterien, 0);
            this.Controls.SetChildIndex(this.gbKommissionierliste, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.gbKommissionierliste.ResumeLayout(false);
            this.gbKriterien.ResumeLayout(false);
            this.gbKriterien.PerformLayout();
            this.gbArtikelNr.ResumeLayout(false);
            this.gbKundenNr.ResumeLayout(false);
            this.gbDatum.ResumeLayout(false);
            this.gbDatum.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region public methods from Interface

        /// <summary>
        /// Explicit interface member that shows the form through the base Show.
        /// </summary>
        void IKommissionierlisteFormular.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Explicit interface member that returns the form's runtime type through base.GetType.
        /// </summary>
        Type IKommissionierlisteFormular.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
