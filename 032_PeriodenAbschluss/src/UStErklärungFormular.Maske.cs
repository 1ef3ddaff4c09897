/*
 * Drives a Windows Forms screen for an annual VAT return (UStErklärung) for one calendar year,
 * picked from the distinct years in the buchungsperiode table. Neu builds the UStErklärung for
 * that year and lists its positions in lvPositionen. Each row's Tag holds its ElsterPosition, so
 * Bearbeiten and the validation handler can edit the value in place through a floating TextBox.
 * Speichern saves the return first and then rebuilds its position list from the rows that have a
 * value. ElsterTeleModul runs Speichern and opens the ELSTER dialog only if saving succeeded. The
 * fields UStE, editiermodus, lastSelectedItem and wawi are shared state that decides which buttons
 * are enabled and what each handler does.
 */
#region ***************************** using Anweisungen ****************************

using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using System.Collections;
using WindowsControlLibrary;
using DatabaseLibrary.Base;
using CallaTia;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Mandanten;
using FiBuModul;
using WindowsControlLibrary.SpecialControls;
using PeriodenAbschluss.Elster;

#endregion

namespace PeriodenAbschluss
{
    public partial class UStErklärungFormular : ZephirBaseForm
    {
        #region ************************ Konstruktoren und so *********************
        
        public UStErklärungFormular(Benutzerverwaltung.User user)
            : this(user, false)
        {
        }

        /// <summary>
        /// Builds the form without loading a return. The order matters: the overlay TextBox and the
        /// toolbar button must exist before LoadDefaultButtons and UpdateButtons use them, and the
        /// year combo is cleared at the end so Neu insists on an explicit choice.
        /// </summary>
        public UStErklärungFormular(Benutzerverwaltung.User user, bool suche)
            : base(user, LizenzTyp.UMSATZSTEUERERKL, "20")
        {
            InitializeComponent();

            InitZephirBaseClass(null, tcFormular, suche);

            this.WindowState = FormWindowState.Maximized;
            // A single TextBox is hidden inside the list view and used as an in-place editor for
            // the Wert column. Bearbeiten positions and shows it; OnTextBoxValidating checks and
            // commits its text.
            textBox = new TextBox();
            textBox.Hide();
            textBox.TextAlign = HorizontalAlignment.Right;
            lvPositionen.Controls.Add(textBox);
            textBox.Validating += OnTextBoxValidating;
            buAktualisieren = new ToolBarButton("Aktualisieren");
            buAktualisieren.ToolTipText = "Aktualisiert die Übersicht (F12)";
            // The toolbar image comes from imageList1 at index 9 and is registered with the base
            // form, which returns the index the button must use.
            buAktualisieren.ImageIndex = base.AddImageToImageList(imageList1.Images[9]);
            toolBar.Buttons.Insert(0, buAktualisieren);

            // Offers every year that has at least one booking period, each year once, in the order
            // the query returns them.
            IList l = user.Datenbankverbindung.getSingleColumn("SELECT DISTINCT(Jahr) FROM buchungsperiode");

            foreach (string s in l)

                cobKalenderjahr.Items.Add(s);
            

            //Positionenansicht
            lvPositionen.SetColumnTypes(
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Number,
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Number,
                ZephirColumnTypes.Number,
                ZephirColumnTypes.Text);
            // The UR1 and UR2 tab pages are taken out of the tab control, so the user sees only
            // the remaining tabs. Their controls still exist and MaskenLaden still reads the group
            // boxes.
            tcFormular.TabPages.Remove(tabAnlageUR1);
            tcFormular.TabPages.Remove(tabAnlageUR2);

            ChangedHandlerInstallieren(tcFormular);
            Editiermodus(true);
            LeereMaskeLaden(tcFormular);
            // Defaultbuttons initialisieren
            LoadDefaultButtons();

            // Buttons updaten
            UpdateButtons();
            // No year is preselected, so Neu shows its notification until the user picks or types
            // one.
            cobKalenderjahr.SelectedIndex = -1;
            tcFormular.SelectedTab = tabUStErklärung;
        }

        #endregion ******************* Konstruktoren und so *********************

        #region ********************* Eigenschaften ***********************
        /// <summary>
        /// Hands the base form no record object. The data of this form lives in the UStE field
        /// instead.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region ******************** Methoden an sich *************************
        /// <summary>
        /// Works out button states from the loaded return. Printing needs a return, and the ELSTER
        /// button also requires a year no later than 2005. Discard and Save are enabled only while
        /// the return is new, and Edit only in edit mode with a selected row that carries a
        /// position in its Tag. When UStE is null, only Print and ELSTER are updated and the other
        /// buttons keep their current state.
        /// </summary>
        protected override void UpdateButtons()
        {
            buDrucken.Enabled = (this.UStE != null);
            buElster.Enabled = (this.UStE != null && this.UStE.Jahr <= 2005);
            if (UStE != null)
            {
                buVerwerfen.Enabled = this.UStE.IsNew;
                buSpeichern.Enabled = this.UStE.IsNew;
                buBearbeiten.Enabled = false;
                if (editiermodus && lvPositionen.SelectedItems.Count > 0)
                {
                    buBearbeiten.Enabled = (lvPositionen.SelectedItems[0].Tag != null);
                }
            }
        }

        /// <summary>
        /// Lädt die Buttons der Toolbar
        /// </summary>
        private void LoadDefaultButtons()
        {
            // Replaces whatever the toolbar holds with exactly these four buttons, so the earlier
            // Insert of buAktualisieren does not lead to a duplicate.
            toolBar.Buttons.Clear();
            toolBar.Buttons.AddRange(
                new ToolBarButton[]
				{
					this.buAktualisieren,
					this.buElster,
					this.buHilfe,
					this.buBeenden
				});
        } //Ende LoadDefaultButtons

        /// <summary>
        /// Berechnet den UStE aus den eingegebenen Werten zum Teil automatisch
        /// </summary>
        private void AusrechnenUStE()
        {
            tbAURZ013_2.Value = tb797Z009_2.Value + tb793Z010_2.Value + tb799Z011_2.Value + tb796Z012_2.Value;
            tbBURZ020_2.Value = tb743Z017_2.Value + tb746Z018_2.Value + tb748Z019_2.Value;
            tbCURZ027_2.Value = tb872Z022_2.Value + tb874Z023_2.Value + tb876Z024_2.Value + tb878Z025_2.Value + tb884Z026_2.Value;
            tbAURZ036_1.Value = tb741Z033_1.Value + tb744Z034_1.Value + tb749Z035_1.Value;
            tb237Z042_1.Value = tbAURZ038_1.Value + tbAURZ039_1.Value + tbAURZ040_1.Value + tbAURZ041_1.Value;
            tbAURZ046_1.Value = tb286Z044_1.Value + tb287Z045_1.Value;
            tb240Z050_1.Value = tbAURZ048_1.Value + tbAURZ049_1.Value;
        } //Ende AusrechnenUStE

        /// <summary>
        /// Walks a control tree recursively and writes the amounts of matching positions of UStE
        /// into text boxes. A box counts when the sixth character of its name is 'Z'. In
        /// tb797Z009_2 the characters 6–8 ("009") give row 9 and character 10 ("2") gives column 2.
        /// A position matches by exact name in Bezeichnung, or else by row and column. Names that
        /// have a 'Z' there but not this layout make int.Parse throw. UStE must not be null.
        /// </summary>
        protected void MaskenLaden(Control c)
        {
            foreach (Control ctrl in c.Controls)
            {
                if (ctrl is TextBox)
                {
                    // Text boxes without the 'Z' marker are skipped and are not searched further.
                    if (ctrl.Name.Length > 5 && ctrl.Name.Substring(5, 1).IndexOf("Z") >= 0)
                    {
                        foreach (UStVoranmeldungpositionen pos in UStE.UStEListPos)
                        {
                            // The name comparison is checked first, so the row and column are
                            // parsed from the name only when Bezeichnung does not equal it.
                            if (pos.Bezeichnung == ctrl.Name || (pos.UStZeile == int.Parse(ctrl.Name.Substring(6, 3)) && pos.UStSpalte == int.Parse(ctrl.Name.Substring(10, 1))))
                            {

                                decimal Betrag = decimal.Round(0.00M, 2);
                                // Only DecimalTextBox controls contribute their current value. For
                                // any other text box the start value is zero, so the written text
                                // is just the position amount.
                                if (ctrl is DecimalTextBox)
                                {
                                    var dt = new DecimalTextBox();
                                    dt = (DecimalTextBox)ctrl;
                                    Betrag = dt.Value;
                                }
                                int round;
                                // A name ending in 1 marks a whole-number column and is rounded to
                                // 0 decimals; any other final digit rounds to 2. For example,
                                // 12.345 shows as 12 in column 1 and as 12.35 in column 2.
                                if (int.Parse(ctrl.Name.Substring(ctrl.Name.Length - 1, 1)) == 1)
                                {
                                    round = 0;
                                }
                                else
                                {
                                    round = 2;
                                }

                                // The box shows its existing value plus this position's amount. If
                                // several positions match the same box, each one adds its amount
                                // in turn.
                                ctrl.Text = Math.Round(Betrag + pos.Betrag, round).ToString();
                            }
                        }
                    }
                }
                else
                    if (!(ctrl is UserControl))
                        MaskenLaden(ctrl);
            }
        }

        /// <summary>
        /// Loads the entry form from UStE: without a return it clears the form, otherwise it fills
        /// the six Anlage group boxes and then recomputes the totals, which depend on those values.
        /// </summary>
        protected override void MaskenLaden()
        {  
            if (this.UStE == null)
            {
                LeereMaskeLaden(tcFormular);
                return;
            }
            MaskenLaden(gbAnlageUR1);
            MaskenLaden(gbAnlageUR2);
            MaskenLaden(gbAnlageUR3);
            MaskenLaden(gbAnlageUR4);
            MaskenLaden(gbAnlageUR5);
            MaskenLaden(gbAnlageUR6);
            AusrechnenUStE();
        } //Ende Maskenladen

        /// <summary>
        /// Stores the mode in editiermodus, which UpdateButtons and Escape read. It first makes the
        /// whole form editable or read-only, then locks the first three Anlage group boxes so they
        /// stay read-only even in edit mode.
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            editiermodus = editable;
            SetEditable(this, editable);
            SetEditable(gbAnlageUR1, false);
            SetEditable(gbAnlageUR2, false);
            SetEditable(gbAnlageUR3, false);

            UpdateButtons();
        }

        /// <summary>
        /// Creates a fresh return for the chosen year and lists its positions. It stops with a
        /// notification when no year has been entered. Any exception is caught and shown as a
        /// notification, including a FormatException when the combo text is not a number.
        /// </summary>
        protected override void Neu()
        {
            System.Windows.Forms.Cursor oldcursor = this.Cursor;
            if (cobKalenderjahr.Text == "")
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie ein Kalenderjahr ein"));
                return;
            }
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Shows a wait window with a running timer. Application.DoEvents lets it paint
                // before the form blocks on loading the data.
                wawi = new warteWin("Die Daten werden  geladen ...");
                wawi.timer1.Interval = 33;
                wawi.timer1.Start();
                wawi.Show();
                Application.DoEvents();

                LeereMaskeLaden(tabAnlageUR1);
                LeereMaskeLaden(tabAnlageUR1);
                LeereMaskeLaden(fgbPositionen);

                // Builds the return from the user's connection and the year. The form state,
                // buttons and list all follow from this new UStE object.
                UStE = new UStErklärung(user, int.Parse(cobKalenderjahr.Text));

                Editiermodus(true);
                PositionenAuflisten();

                cobKalenderjahr.Focus();
                UpdateButtons();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
            finally
            {
                // Runs even after a failure. It clears bDenyClosing so the wait window may close,
                // then closes it and restores the cursor saved on entry.
                if (wawi != null)
                {
                    this.wawi.bDenyClosing = false;
                    this.wawi.Close();
                }
                this.Cursor = oldcursor;
            }
            
        } //Ende Neu

        /// <summary>
        /// Listet die Positionen des aktuellen UStE auf
        /// </summary>
        private void PositionenAuflisten()
        {
            try
            {
                if (UStE == null)
                    return;

                this.lvPositionen.BeginUpdate();
                this.lvPositionen.Items.Clear();

                int z = 0;
                foreach (ElsterPosition pos in UStE.UStEListPos)
                {
                    ++z;
                    // Each row starts with one empty sub-item per column, so the assignments below
                    // can address cells by the column headers' Index and not by position.
                    ListViewItem lvi = new ListViewItem(new string[this.lvPositionen.Columns.Count]);
                    lvi.SubItems[chNr.Index].Text = z.ToString();
                    lvi.SubItems[chBezeichnung.Index].Text = pos.Bezeichnung;
                    lvi.SubItems[chElsterNr.Index].Text = pos.ID.ToString();
                    lvi.SubItems[chFormat.Index].Text = pos.Format;
                    lvi.SubItems[chKZ.Index].Text = pos.KZ;
                    lvi.SubItems[chSpalte.Index].Text = pos.Spalte.ToString();
                    lvi.SubItems[chWert.Index].Text = pos.Umsatz;
                    lvi.SubItems[chZeile.Index].Text = pos.Zeile.ToString();
                    // The position object is kept in Tag. UpdateButtons, Bearbeiten, SetToolTip
                    // and OnTextBoxValidating all rely on it.
                    lvi.Tag = pos;
                    lvPositionen.Items.Add(lvi);
                    // Steps the wait window's progress bar once per row and wraps it back to 0 at
                    // its maximum, so long lists keep it moving.
                    if (wawi != null)
                        if (wawi.progressBar1.Value == wawi.progressBar1.Maximum)
                            wawi.progressBar1.Value = 0;
                        else
                            wawi.progressBar1.Value++;
                }
                this.lvPositionen.EndUpdate();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Opens the in-place editor over the Wert cell of the selected row. It needs at least one
        /// selected item, which the Edit button and item activation provide. Positions with a valid
        /// UstPositionID are refused with a notification. The row is kept in lastSelectedItem, so
        /// the validation handler writes to the right row even if the selection changes.
        /// </summary>
        protected override void Bearbeiten()
        {
            object o = lvPositionen.SelectedItems[0].Tag;
            if (!(o is ElsterPosition))
                return;

            ElsterPosition pos = (ElsterPosition)o;

            if (pos.UstPositionID.IsValidID())
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die Position kann nicht bearbeitet werden da sie automatisch verwaltet wird"));
                return;
            }

            lvPositionen.Controls.Add(textBox);
            UpdateTextBoxLocation();
            lastSelectedItem = lvPositionen.SelectedItems[0];
            textBox.Show();
            // Starts from the cell's current text and selects all of it, so typing replaces the
            // old value.
            textBox.Text = lvPositionen.SelectedItems[0].SubItems[chWert.Index].Text;
            textBox.SelectAll();
            textBox.Focus();
        } //Ende bearbeiten

        /// <summary>
        /// Die Maske wird wieder mit Datensätzen gefüllt
        /// </summary>
        protected override void Verwerfen()
        {
            if (!buVerwerfen.Enabled)
                return;
        } //Ende Verwerfen
        /// <summary>
        /// Speichert alle Positionen des Ust.E 
        /// </summary>
        /// <returns></returns>
        protected override bool Speichern()
        {
            try
            {
                if (UStE == null)
                    throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum aus"));

                // The return is saved before the positions, because each new position is created
                // with this.UStE.ID.
                UStE.Save();

                // The in-memory list is cleared and refilled from the UI. Rows with an empty Wert
                // are left out of it.
                this.UStE.UStEListPos.Clear();
                UStVoranmeldungpositionen usp;
                foreach (ListViewItem lv in lvPositionen.Items)
                {
                    if (lv.SubItems[chWert.Index].Text != "")
                    {
                        usp = new UStVoranmeldungpositionen(this.UStE.ID);
                        // The ELSTER number column becomes the Kennzahl. The entered value text
                        // itself is stored in Bezeichnung.
                        usp.Kennzahl = int.Parse(lv.SubItems[chElsterNr.Index].Text);
                        usp.UStSpalte = int.Parse(lv.SubItems[chSpalte.Index].Text);
                        usp.UStZeile = int.Parse(lv.SubItems[chZeile.Index].Text);
                        usp.Bezeichnung = lv.SubItems[chWert.Index].Text;
                        usp.Save();
                        this.UStE.UStEListPos.Add(usp);
                    }
                }
                return true;
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
        }//Ende Speichern

        protected override void Drucken()
        {
        } //Ende Drucken

        protected override void Schnelldrucken()
        {
        } //Ende Schnelldrucken

        protected override void Kopieren()
        {
        } //Ende kopieren
        #endregion ******************** Methoden an sich *************************

        #region *********************** Ereignisbehandlung ************************
        /// <summary>
        /// Handles the Elster and Aktualisieren buttons here. The base class is still called for
        /// every button, so buttons such as Hilfe and Beenden work through it.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            if (e.Button == buElster)
            {
                ElsterTeleModul();
            }
            else if (e.Button == buAktualisieren)
            {
                Neu();
            }
            base.OnToolbarButtonClick(e);
        }

        /// <summary>
        /// Sends the current return to the ELSTER dialog. It does nothing without a return. It
        /// always saves first and opens the modal ElsterFormular only when Speichern returns true,
        /// so the dialog gets the just-saved positions.
        /// </summary>
        public void ElsterTeleModul()
        {
            if (UStE == null)
                return;

            if (Speichern())
            {
                try
                {
                    ElsterFormular ef = new ElsterFormular(user, null, UStE, null);
                    ef.ShowDialog();
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                    return;
                }
            } //Endeif speichern
        } //Ende ElsterTeleModul

        /// <summary>
        /// In edit mode it asks through Speicherabfrage and leaves edit mode only when that returns
        /// true. Outside edit mode it closes the form.
        /// </summary>
        public void Escape()
        {
            if (editiermodus)
            {
                if (Speicherabfrage())
                {
                    Editiermodus(false);
                    UpdateButtons();
                }
            }
            else
                Close();
        }

        /// <summary>
        /// Berechnet den Wert in Pixel, den man nach links gescrollt ist
        /// </summary>
        /// <returns></returns>
        private int ScrollBarOffsetX()
        {
            return WindowsControlLibrary.Interop.Win32.GetScrollPos(lvPositionen.Handle, 0);
        }

        /// <summary>
        /// Aktualisiert den Ort von der TextBox, um sie unter dem neu ausgewählten Element anzuzeigen
        /// </summary>
        private void UpdateTextBoxLocation()
        {
            if (lvPositionen.SelectedItems.Count == 0)
                return;

            int labelX = 0;
            for (int i = 0; i < lvPositionen.Columns.Count && lvPositionen.Columns[i] != chWert; i++)
            {
                labelX += lvPositionen.Columns[i].Width;
            }
            textBox.Location = new System.Drawing.Point(labelX - ScrollBarOffsetX(), lvPositionen.SelectedItems[0].Bounds.Y - 2);
            textBox.Width = chWert.Width;
        }

        /// <summary>
        /// Validierung der TextBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (lastSelectedItem == null)
                return;
            if (lastSelectedItem.SubItems[chWert.Index].Text == textBox.Text || textBox.Text.Trim() == "")
            {
                textBox.Hide();
                return;
            }

            // Validierung der Formate
            ElsterPosition pos = (ElsterPosition)lastSelectedItem.Tag;
            if (FormatPrüfen(pos, textBox.Text))
            {
                lastSelectedItem.SubItems[chWert.Index].Text = textBox.Text;
                textBox.Hide();
            }
            else
            {
                e.Cancel = true;
                textBox.Focus();
                return;
            }
        }

        /// <summary>
        /// Checks text against the position's ELSTER format code, taken from the first character of
        /// pos.Format. It returns true for empty text and for codes without a case here, such as C,
        /// F, K, M and V. Each failed check throws an ApplicationException. The outer catch turns
        /// that, and any other exception, into a notification and a false result. An empty Format
        /// string also ends there, through the index exception.
        /// </summary>
        private bool FormatPrüfen(ElsterPosition pos, string text)
        {
            if (text == null || text == "")
                return true;
            try
            {
                switch (pos.Format[0])
                {
                    case 'Z':
                        //"Z"	=>	"Zeitraum im Format TT.MM.JJJJ-TT.MM.JJJJ"
                        try
                        {
                            // Checks only the length and the digits. "01.01.2005-31.12.2005" has
                            // 21 characters and becomes "0101200531122005", which fits a long. The
                            // positions of the separators and the date values are not checked.
                            if (text.Length != 21 || long.Parse(text.Replace(".", "").Replace("-", "")) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM.JJJJ-TT.MM.JJJJ"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : TT.MM.JJJJ-TT.MM.JJJJ");
                        }
                        break;
                    case 'B':
                        //"B"	=>	"Angabe eines Datumsbereichs der Form TT.MM-TT.MM"
                        try
                        {
                            // "01.01-31.12" has 11 characters and becomes "01013112", which
                            // int.Parse accepts.
                            if (text.Length != 11 || int.Parse(text.Replace(".", "").Replace("-", "")) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM-TT.MM"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : TT.MM-TT.MM");
                        }
                        break;
                    case 'T':
                        //"T"	=>	"Datum in Form TT.MM. (keine Jahresangabe, Jahr ist der Veranlagungszeitraum)"
                        try
                        {
                            // "01.05" has 5 characters and becomes "0105". A trailing dot as in
                            // "01.05." makes the length 6 and is rejected.
                            if (text.Length != 5 || int.Parse(text.Replace(".", "")) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : TT.MM");
                        }
                        break;
                    case 'D':
                        //"D"	=>	"Datum in Form TT.MM.JJJJ"
                        try
                        {
                            // "31.12.2005" has 10 characters and becomes "31122005", which is
                            // still below int.MaxValue.
                            if (text.Length != 10 || int.Parse(text.Replace(".", "")) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM.JJJJ"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : TT.MM.JJJJ");
                        }
                        break;
                    case 'X':
                        //"X"	=>	"Ankreuzfeld (1 Zeichen)"
                        try
                        {
                            // Only an uppercase "X" is accepted. A lowercase "x" or any other text
                            // fails.
                            if (text.Length != 1 || text != "X")
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : 'X'"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : 'X'");
                        }
                        break;
                    case 'U':
                        //"U"	=>	"Positiver, numerischer Wert ohne Vorzeichen (unsigned)"
                        try
                        {
                            // Whole numbers of zero or more pass. Text with decimals fails in
                            // long.Parse with a FormatException. Values too large for a long throw
                            // an OverflowException, which reaches the outer catch with its own
                            // message.
                            if (long.Parse(text) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer ganzzahliger Wert"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : Positiver, numerischer, ganzzahliger Wert");
                        }
                        break;
                    case 'G':
                        //"G"	=>	"Positiver, numerischer Wert ohne Vorzeichen und ohne 0"
                        try
                        {
                            // Like U, but zero is rejected too: "0" fails and "1" passes.
                            if (long.Parse(text) <= 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer ganzzahliger Wert > 0"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : Positiver, numerischer, ganzzahliger Wert > 0");
                        }
                        break;
                    case 'N':
                        //"N"	=>	"Positiver oder negativer numerischer Wert (z.B. 123)"
                        try
                        {
                            // Accepts any nonzero whole number, negative ones included. "0" is
                            // rejected.
                            if (long.Parse(text) == 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Numerischer ganzzahliger nicht gleicher 0 Wert"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : Numerischer, ganzzahliger, nicht gleicher 0 Wert");
                        }
                        break;
                    case 'O':
                        //"O"	=>	"n-stellige PLZ zu einem Ort, numerisch, ohne Vorzeichen; auch anstelle Format U verwendet, wenn keine Tausendertrennpunkte im Druck"
                        try
                        {
                            if (long.Parse(text) <0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer ganzzahliger Wert"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : Positiver, numerischer, ganzzahliger Wert");
                        }
                        break;
                    case '%':
                        //"%"	=>	"Wert mit zwei Nachkommastellen ohne Vorzeichen in Form 12,34"
                        try
                        {
                            // decimal.Parse uses the current culture, so the decimal separator
                            // follows the user's settings. Negative values are rejected and zero
                            // passes.
                            if (decimal.Parse(text) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer Wert.\nBeispiel: 1245 für 1245"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : Positiver, numerischer Wert.\nBeispiel:  1245 für 12,45");
                        }
                        break;
                    case 'P':
                        //"P"	=>	"Beträge in Form -123,45"
                        try
                        {
                            // The value is parsed only to prove the text is a number. Any sign and
                            // any size that fits a decimal pass.
                            decimal d = decimal.Parse(text);
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : numerischer Wert.\nBeispiel:  12345 für 123,45 oder -12345 für -123,45");
                        }
                        break;
                    case 'R':
                        //"R"	=>	"Wert mit zwei Nachkommastellen ohne Vorzeichen und ohne 0 in Form 12,34"
                        try
                        {
                            // Accepts only decimals greater than zero. "0" and "-1,5" fail.
                            if (decimal.Parse(text) <= 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer nicht gleicher 0 Wert.\nBeispiel: 12345 für 12345"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : Positiver, numerischer, nicht gleicher 0 Wert.\nBeispiel:  12345 für 123,45");
                        }
                        break;
                    case 'S':
                        //"S"	=>	"Positiver oder negativer Wert mit zwei Nachkommastellen und ohne 0 in Form -12,34"
                        try
                        {
                            // Accepts any nonzero decimal, negative ones included.
                            if (decimal.Parse(text) == 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Numerischer nicht gleicher 0 Wert.\nBeispiel: 12345 für 12345 oder -12345 für -12345"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException("Erwartetes Format : Positiver, numerischer, nicht gleicher 0 Wert.\nBeispiel:  12345 für 123,45 oder -12345 für -123,45");
                        }
                        break;
                    default:
                        return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
        } //Ende FormatPrüfen

        /// <summary>
        /// A new selection changes which buttons apply and which format hint fits, so both are
        /// refreshed.
        /// </summary>
        private void lvPositionen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
            SetToolTip();
        } //Ende lvPositionen_SelectedIndexChanged

        /// <summary>
        /// Activating a row (e.g. by double-click or Enter) opens the in-place editor, exactly as
        /// the Edit button does.
        /// </summary>
        private void lvPositionen_ItemActivate(object sender, System.EventArgs e)
        {
            Bearbeiten();
        } //Ende lvPositionen_ItemActivate

        /// <summary>
        /// Sets the list view's tooltip to a description of the selected row's format code. The
        /// text is looked up from the Format column, not from the position object. Codes with no
        /// entry leave an empty tooltip. Without a selected row that has a position in its Tag, the
        /// tooltip is removed.
        /// </summary>
        private void SetToolTip()
        {
            if (lvPositionen.SelectedItems.Count > 0 && lvPositionen.SelectedItems[0].Tag != null)
            { 
                ListViewItem lv = lvPositionen.SelectedItems[0];
                string s = "";
                if (lv.SubItems[chFormat.Index].Text == "%")
                    s += "Wert mit zwei Nachkommastellen ohne Vorzeichen in Form 12,34\r\n";
                if (lv.SubItems[chFormat.Index].Text == "B")
                    s += "Angabe eines Datumsbereichs der Form TT.MM-TT.MM\r\n";
                if (lv.SubItems[chFormat.Index].Text == "C")
                    s += "Character-Wert (Zeichenfolge)\r\n";
                if (lv.SubItems[chFormat.Index].Text == "D")
                    s += "Datum in Form TT.MM.JJJJ\r\n";
                if (lv.SubItems[chFormat.Index].Text == "F")
                    s += "Vorzeichenlose Fließkommazahl mit 0 bis 4 Nachkommastellen z.B. 1,1234 oder 1,12 oder auch 1\r\n";
                if (lv.SubItems[chFormat.Index].Text == "G")
                    s += "Positiver, numerischer Wert ohne Vorzeichen und ohne 0\r\n";
                if (lv.SubItems[chFormat.Index].Text == "K")
                    s += "Monatsangabe in Form MM (keine Jahresangabe, Jahr ist der Veranlagungszeitraum)\r\n";
                if (lv.SubItems[chFormat.Index].Text == "M")
                    s += "Positiver oder negativer numerischer Wert ohne 0 (z.B. -123)\r\n";
                if (lv.SubItems[chFormat.Index].Text == "N")
                    s += "Positiver oder negativer numerischer Wert (z.B. 123)\r\n";
                if (lv.SubItems[chFormat.Index].Text == "O")
                    s += "n-stellige PLZ zu einem Ort, numerisch, ohne Vorzeichen; auch anstelle Format U verwendet, wenn keine Tausendertrennpunkte im Druck\r\n";
                if (lv.SubItems[chFormat.Index].Text == "P")
                    s += "Beträge in Form -123,45\r\n";
                if (lv.SubItems[chFormat.Index].Text == "R")
                    s += "Wert mit zwei Nachkommastellen ohne Vorzeichen und ohne 0 in Form 12,34\r\n";
                if (lv.SubItems[chFormat.Index].Text == "S")
                    s += "Positiver oder negativer Wert mit zwei Nachkommastellen und ohne 0 in Form -12,34\r\n";
                if (lv.SubItems[chFormat.Index].Text == "T")
                    s += "Datum in Form TT.MM. (keine Jahresangabe, Jahr ist der Veranlagungszeitraum)\r\n";
                if (lv.SubItems[chFormat.Index].Text == "U")
                    s += "Positiver, numerischer Wert ohne Vorzeichen (unsigned)\r\n";
                if (lv.SubItems[chFormat.Index].Text == "V")
                    s += "Fließkommazahl mit 0 bis 4 Nachkommastellen z.B. 1,1234 oder 1,12 oder auch 1 z.B. -1,123\r\n";
                if (lv.SubItems[chFormat.Index].Text == "X")
                    s += "Ankreuzfeld (1 Zeichen)\r\n";
                if (lv.SubItems[chFormat.Index].Text == "Z")
                    s += "Zeitraum im Format TT.MM.JJJJ-TT.MM.JJJJ\r\n";

                toolTip.SetToolTip(lvPositionen, s);
            }
            else
                toolTip.SetToolTip(lvPositionen, null);
        } //Ende
        /// <summary>
        /// Pressing Enter in the year box loads the return for that year, the same as the
        /// Aktualisieren button.
        /// </summary>
        private void cobKalenderjahr_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Return)
                Neu();
        }
        #endregion *********************** Ereignisbehandlung ************************
    } //Ende Klasse
} //Ende Namespace
