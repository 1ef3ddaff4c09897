/*
 * Shows the annual VAT return for a year chosen in a combo box, lists its ELSTER positions in a
 * list view and fills the form's text boxes from the return's line items. Neu builds the
 * UStErklärung object for that year and correction flag and switches the form into edit mode.
 * Later steps depend on that object: Bearbeiten edits a list position inline, ElsterEric saves and
 * then opens the ELSTER dialog, and the MaskenLaden overload walks the control tree to fill
 * amounts. FormatPrüfen checks a typed value against the position's format code, and Escape leaves
 * edit mode or closes the form.
 */
using DatabaseLibrary.Base;
using FiBuModul;
using FiBuModul.AuswertungsAufbau.Umsatzsteuer;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using PeriodenAbschluss.Elster;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace PeriodenAbschluss.Umsatzsteuer
{
    public partial class UStErklärungFormular : ZephirBaseForm2
    {
        #region Exportmethoden

        /// <summary>
        /// Delegates to the three-argument constructor with false as the middle argument and passes
        /// the user and FiBu parameters through unchanged.
        /// </summary>
        public UStErklärungFormular(User User, FiBuParameter FibuParam) : this(User, false, FibuParam) { }

        /// <summary>
        /// The form exposes no record through Datensatz, so this getter always returns null; the
        /// current declaration lives in the UStE field instead.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Starts inline editing of the selected position by overlaying the shared textBox on the
        /// list view, prefilled with the value column.
        /// </summary>
        protected override void Bearbeiten()
        {
            // SelectedItems[0] requires a selected item. A null tag casts to null, and the
            // is-check then returns early without editing.
            ElsterPosition P = ((ElsterPosition)lvPositionen.SelectedItems[0].Tag);
            if (!(P is ElsterPosition))
                return;

            // A valid UstPositionID marks a position the declaration fills itself. The user is
            // only warned, and editing still goes ahead.
            if (DatensatzToolkit.IsValidID(P.UstPositionID))
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die Position sollte nicht bearbeitet werden da sie automatisch verwaltet wird") );
            }

            // The textbox is added as a child of the list view so it can sit on top of the
            // selected row; its position is set right after it is added.
            this.lvPositionen.Controls.Add(this.textBox);
            this.UpdateTextboxLocation();
            // Remembers which list item the open textbox belongs to, so the edited text can be
            // matched to that row after the selection changes.
            lastSelectedItem = lvPositionen.SelectedItems[0];
            this.textBox.Show();
            // Prefills the editor with the text in the value column (chWert) of the selected row,
            // then selects it all so typing replaces it.
            textBox.Text = lvPositionen.SelectedItems[0].SubItems[this.chWert.Index].Text;
            this.textBox.SelectAll();
            this.textBox.Focus();
        }

        /// <summary>
        /// Printing does nothing on this form.
        /// </summary>
        protected override void Drucken()
        {
            return;
        }

        /// <summary>
        /// Stores the edit flag for Escape and applies it to every control on the form.
        /// </summary>
        protected override void Editiermodus(bool Editable)
        {
            editiermodus = Editable;
            SetEditable(this, Editable);
            // Runs after the form-wide call, so the UR3 group box stays read-only whatever
            // Editable is; swapping the two calls would make it editable again.
            SetEditable(gbAnlageUR3, false);
        }

        /// <summary>
        /// Does nothing without a loaded declaration. The ELSTER dialog opens only when Speichern
        /// returns true, and the saved declaration is passed in.
        /// </summary>
        public void ElsterEric()
        {
            if (UStE == null)
                return;

            if ( Speichern())
                try
                {
                    // The using block disposes the modal dialog after it closes. Exceptions thrown
                    // while creating or showing it are reported through ZephirEvents instead of
                    // reaching the caller.
                    using (ElsterFormular EF = new ElsterFormular(user,null,UStE,null))
                    {
                        EF.ShowDialog(this);
                    }

                }
                catch (Exception exc)
                {
                    ZephirEvents.Notification(exc);
                }

        }

        /// <summary>
        /// In edit mode, a true result from Speicherabfrage ends edit mode, and false keeps the
        /// form in edit mode. Outside edit mode the form closes. The inner else binds to the
        /// Speicherabfrage check and the outer else to the editiermodus check.
        /// </summary>
        public void Escape()
        {
            if (editiermodus)
                if (Speicherabfrage())
                    Editiermodus(false);
                else return;
            else Close();
        }

        /// <summary>
        /// Returns true when Text fits the format code in the first character of Pos.Format. On a
        /// mismatch it shows the message and returns false. Null or empty text is always accepted,
        /// and unknown codes fall through to the default branch and are accepted.
        /// </summary>
        private bool FormatPrüfen(ElsterPosition Pos, string Text)
        {
            if (string.IsNullOrEmpty(Text))
            {
                return true;
            }

            // Every ApplicationException raised below ends in this method's catch, which notifies
            // the user and returns false. So do other errors, such as an OverflowException from a
            // too-long number or an empty Format string, and their own message is shown.
            try
            {
                switch (Pos.Format[0])
                {
                    // Z expects a date range of 10 + 1 + 10 = 21 characters. Once the dots and the
                    // dash are removed, the 16 remaining digits must parse as a non-negative long.
                    // Only the length and the digit content are checked.
                    case 'Z':
                        try
                        {
                            if (Text.Length != 21 || long.Parse(Text.Replace(".", "").Replace("-", "")) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM.JJJJ-TT.MM.JJJJ"));
                        }
                        catch (FormatException)
                        {
                           throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM.JJJJ-TT.MM.JJJJ"));
                        }
                        break;

                    // B expects day and month twice: 5 + 1 + 5 = 11 characters, leaving 8 digits
                    // after the dots and the dash are removed, which still fits an int.
                    case 'B':
                        try
                        {
                            if (Text.Length != 11 || int.Parse(Text.Replace(".", "").Replace("-", "")) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM-TT.MM"));
                        }
                        catch (FormatException)
                        {
                           throw new ApplicationException("Erwartetes Format : TT.MM-TT.MM");
                        }
                        break;

                    // T expects day and month as 5 characters. With the dot removed, the 4
                    // remaining characters must parse as a non-negative int.
                    case 'T':
                        try
                        {
                            if (Text.Length != 5 || int.Parse(Text.Replace(".", "")) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM"));
                        }
                        break;

                    // D expects a full date of 10 characters. Only the dots are removed, so the 8
                    // remaining digits must parse as a non-negative int.
                    case 'D':
                        try
                        {
                            if (Text.Length != 10 || int.Parse(Text.Replace(".", "")) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM.JJJJ"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : TT.MM.JJJJ"));
                        }
                        break;

                    // X accepts only the single character "X". The comparison cannot throw a
                    // FormatException, so the catch below is never reached.
                    case 'X':
                        try
                        {
                            if (Text.Length != 1 || Text != "X")
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : 'X'"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : 'X'"));
                        }
                        break;

                    // J accepts only the single character "1".
                    case 'J':
                        try
                        {
                            if (Text.Length != 1 || Text != "1")
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : '1'"));

                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : 'J'"));
                        }
                        break;

                    // U accepts any whole number of zero or more; a decimal point or other
                    // non-digit text fails long.Parse.
                    case 'U':
                        try
                        {
                            if (long.Parse(Text) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer ganzzahliger Wert"));

                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver, numerischer, ganzzahliger Wert"));
                        }
                        break;

                    // G requires a whole number strictly greater than zero, so "0" is rejected
                    // here although U accepts it.
                    case 'G':
                        try
                        {
                            if (long.Parse(Text) <= 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer ganzzahliger Wert > 0"));

                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver, numerischer, ganzzahliger Wert > 0"));
                        }
                        break;

                    // N accepts any whole number except zero, negative numbers included.
                    case 'N':
                        try
                        {
                            if (long.Parse(Text) == 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Numerischer ganzzahliger nicht gleicher 0 Wert"));

                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Numerischer, ganzzahliger, nicht gleicher 0 Wert"));
                        }
                        break;

                    // O accepts the same input as U: a whole number of zero or more.
                    case 'O':
                        try
                        {
                            if (long.Parse(Text) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer ganzzahliger Wert"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver, numerischer, ganzzahliger Wert"));
                        }
                        break;

                    // Percent values go through decimal.Parse with the current culture's number
                    // format and must not be negative.
                    case '%':
                        try
                        {
                            if (decimal.Parse(Text) < 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer Wert.\nBeispiel: 1245 für 1245"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver, numerischer Wert.\nBeispiel:  1245 für 12,45"));
                        }
                        break;

                    // P accepts any value decimal.Parse can read, negative values and zero
                    // included.
                    case 'P':
                        try
                        {
                            decimal.Parse(Text);
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : numerischer Wert.\nBeispiel:  12345 für 123,45 oder -12345 für -123,45"));
                        }
                        break;

                    // R requires a decimal value strictly greater than zero.
                    case 'R':
                        try
                        {
                            if (decimal.Parse(Text) <= 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver numerischer nicht gleicher 0 Wert.\nBeispiel: 12345 für 12345"));

                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver, numerischer, nicht gleicher 0 Wert.\nBeispiel:  12345 für 123,45"));
                        }
                        break;

                    // S accepts any decimal value except zero, whatever its sign.
                    case 'S':
                        try
                        {
                            if (decimal.Parse(Text) == 0)
                                throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Numerischer nicht gleicher 0 Wert.\nBeispiel: 12345 für 12345 oder -12345 für -12345"));
                        }
                        catch (FormatException)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Erwartetes Format : Positiver, numerischer, nicht gleicher 0 Wert.\nBeispiel:  12345 für 123,45 oder -12345 für -123,45"));
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                ZephirEvents.Notification(exc);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copying does nothing on this form.
        /// </summary>
        protected override void Kopieren()
        {
            return;
        }

        /// <summary>
        /// Rebuilds the toolbar with exactly five buttons, in this order: save, refresh, ELSTER,
        /// help and exit.
        /// </summary>
        private void LoadDefaultButtons()
        {
            this.toolStripBase.Items.Clear();
            this.toolStripBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            tsSpeichern, tsAktualisieren,
            tsElster,
            tsHilfe,
            tsBeenden});

            tsAktualisieren.Image = global::WindowsControlLibrary.Properties.Resources.reload;
            tsElster.Image = global::WindowsControlLibrary.Properties.Resources.elster2;
            // Images are set on the overview and corrected buttons as well, although this method
            // does not add those two buttons to the toolbar.
            tsÜbersicht.Image = global::WindowsControlLibrary.Properties.Resources.Haken;
            tsBerichtigt.Image = global::WindowsControlLibrary.Properties.Resources.Haken;
        }

        /// <summary>
        /// Without a declaration the tab control is reset to an empty mask. With one loaded, this
        /// override does nothing further.
        /// </summary>
        protected override void MaskenLaden()
        {
            if (UStE == null)
            {
                LeereMaskeLaden(this.tcFormular);
                return;
            }
        }

        /// <summary>
        /// Walks the control tree recursively and writes each matching declaration amount into its
        /// text box. UStE must be set before this is called. UserControls are not descended into.
        /// </summary>
        protected void MaskenLaden(Control C)
        {
            foreach (Control i in C.Controls)
            {
                Control Ctrl = i;

                TextBox TB = Ctrl as TextBox;

                if (TB is TextBox)
                {
                    // Only boxes whose sixth name character is Z are filled. For tb748Z019_2,
                    // characters 6 to 8 give row 19 and character 10 gives column 2. Any name with
                    // Z at that position must carry numbers there, or int.Parse throws.
                    if (Ctrl.Name.Length > 5 && Ctrl.Name.Substring(5, 1).IndexOf("Z") >= 0)
                    {
                        foreach (UStVoranmeldungpositionen Stelle in UStE.UStEListPos)
                        {
                            // Because && binds tighter than ||, a position matches either by its
                            // Bezeichnung equal to the control name or by both row and column. A
                            // name match skips parsing the name.
                            if (Stelle.Bezeichnung == Ctrl.Name ||
                                    Stelle.UStZeile == int.Parse(Ctrl.Name.Substring(6, 3)) &&
                                    Stelle.UStSpalte == int.Parse(Ctrl.Name.Substring(10, 1))
                                    )
                            {
                                decimal Dbetrag = decimal.Round(0.00m, 2);

                                // The position's amount is added to the value the box already
                                // holds, so several matching positions add up in one box instead
                                // of overwriting each other.
                                if (TB is DecimalTextBox)
                                {
                                    Dbetrag = ((DecimalTextBox)TB).Value;
                                } 
                                int intstellen = 0;

                                // The last name character picks the rounding: column 1 rounds to
                                // whole units, and any other column rounds to 2 decimals. For
                                // example, tb747Z019_1 shows a whole number and tb748Z019_2 shows
                                // cents.
                                if (int.Parse(Ctrl.Name.Substring(Ctrl.Name.Length - 1, 1)) == 1)
                                {
                                    intstellen = 0;
                                }
                                else intstellen = 2;

                                TB.Text =  decimal.Round(Dbetrag + Stelle.Betrag, intstellen).ToString();
                            }
                        }
                    }

                }
                else if (!(Ctrl is UserControl))
                {
                    // Containers such as group boxes and tab pages are searched recursively for
                    // more text boxes.
                    this.MaskenLaden(Ctrl);
                }
            }
        }

        /// <summary>
        /// Loads or creates the annual declaration for the entered year. Neuvorrang true forces a
        /// new one. Otherwise a database lookup decides whether an existing record is loaded.
        /// </summary>
        protected void Neu(bool Neuvorrang)
        {
            bool Neuanlage;
            Cursor SC;

            // An empty year stops here with a message. A non-numeric year throws from int.Parse
            // below, which runs before the try block.
            if (zcobJahr.Text == "")
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie ein Kalenderjahr ein"));
                return;
            }

            if (Neuvorrang)
                Neuanlage = Neuvorrang;
            else
            {
                // Looks for an existing yearly VAT record with the same correction flag. The bool
                // is concatenated as its text "True" or "False".
                string strSql = "select UStVAID from ustva where jahr="
                + int.Parse(zcobJahr.Text) +
                " and etyp= " + ((int)Abrechnungsintervall.Jährliche) + " AND eSteuerart =" +
                ((int)UStVoranmeldungSteuerart.Umsatzsteuer) + " and bBerichtigt =" + cbBerichtigung.Checked;
                System.Collections.IList retVal;

                retVal = dbConn.getSingleRow(strSql);

                // A row that is found means the existing record is loaded (Neuanlage false). No
                // row, or a null result, means a new declaration is created.
                if ( retVal != null && retVal.Count > 0)
                {
                    Neuanlage = false;
                }
                else Neuanlage = true;
            }

            SC = Cursor;

            try
            {
                Cursor = Cursors.WaitCursor;

                // The wait window's timer runs every 33 ms. DoEvents lets the window paint before
                // the slow construction below blocks the UI thread.
                wawi = new WarteWin(Sprachtools.Translate("Die Daten werden geladen..."));

                wawi.timer1.Interval = 33;
                wawi.timer1.Start();
                wawi.Show();
                System.Windows.Forms.Application.DoEvents();

                LeereMaskeLaden(this.fgbPositionen);

                // Any exception from building the declaration skips the edit-mode and toolbar
                // steps below, so ELSTER and save stay in their previous state.
                UStE = new UStErklärung(user,int.Parse(zcobJahr.Text),cbBerichtigung.Checked,Neuanlage, fibuparameter.SKR);
                Editiermodus(true);
                tsElster.Enabled = true;
                tsSpeichern.Enabled = true;
                // The positions are listed only after edit mode is set and the buttons are
                // enabled, so the list always belongs to the UStE just assigned.
                PositionenAuflisten();

                zcobJahr.Focus();
            }
            catch (Exception exc)
            {
                // The field is nulled after closing so the finally block does not close the same
                // wait window a second time.
                if (wawi != null)
                {
                    wawi.bDenyClosing = false;
                    wawi.Close();
                    wawi = null;
                }
                ZephirEvents.Notification(exc);
            }
            finally
            {
                // On success the wait window is closed only here. The original cursor is restored
                // on every path.
                if (wawi != null)
                {
                    wawi.bDenyClosing = false;
                    wawi.Close();
                }
                Cursor = SC;
            }
        }

        #endregion Exportmethoden

        #region Attribute

        /// <summary>
        /// The current declaration: null until Neu succeeds. Bearbeiten's callers, ElsterEric and
        /// both MaskenLaden methods depend on it.
        /// </summary>
        UStErklärung UStE;
        /// <summary>
        /// The single inline editor that Bearbeiten moves over the selected list row.
        /// </summary>
        private TextBox textBox;
        /// <summary>
        /// The list item the inline editor was opened for, set in Bearbeiten.
        /// </summary>
        System.Windows.Forms.ListViewItem lastSelectedItem;
        /// <summary>
        /// The wait window is live only during a Neu call and is closed again there on both success
        /// and failure.
        /// </summary>
        WarteWin wawi = null;
        /// <summary>
        /// Default-constructed here. Neu passes its SKR into each new declaration.
        /// </summary>
        private FiBuParameter fibuparameter = new FiBuParameter();
        #endregion Attribute

        #region Komponenten

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Komponenten
        private ContextMenu contextMenu1;
        private MenuItem neueBuchung;
        private MenuItem neuePeriode;
        private ImageList imageList1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private ZephirTabControl tcFormular;
        private ToolStripButton tsAktualisieren;
        private ToolStripButton tsÜbersicht;
        private ToolStripButton tsBerichtigt;
        private ToolStripButton tsElster;
        private BuchPeriodePicker ucBuchPeriode;
        private GroupBox gbAnlageUR1;
        private ZephirLabel label137;
        private ZephirLabel label144;
        private ZephirLabel label147;
        private ZephirLabel label148;
        private ZephirLabel label155;
        private ZephirLabel label156;
        private ZephirLabel label157;
        private ZephirLabel label158;
        private ZephirLabel label165;
        private ZephirLabel label166;
        private ZephirLabel label167;
        private ZephirLabel label168;
        private ZephirLabel label170;
        private ZephirLabel label163;
        private ZephirLabel label160;
        private ZephirLabel label145;
        private ZephirLabel label146;
        private GroupBox gbAnlageUR2;
        private ZephirLabel label125;
        private ZephirLabel label126;
        private ZephirLabel label127;
        private ZephirLabel label128;
        private ZephirLabel label132;
        private ZephirLabel label133;
        private ZephirLabel label136;
        private ZephirLabel label141;
        private ZephirLabel label142;
        private ZephirLabel label143;
        private ZephirLabel label149;
        private GroupBox gbAnlageUR3;
        private ZephirLabel label130;
        private ZephirLabel label152;
        private ZephirLabel label153;
        private ZephirLabel label159;
        private ZephirLabel label215;
        private ZephirLabel label216;
        private ZephirLabel label217;
        private ZephirLabel label150;
        private ZephirLabel label169;
        private ZephirLabel label218;
        private ZephirLabel label219;
        /// <summary>
        /// The numbers in these text box names are read by MaskenLaden: characters 6 to 8 give the
        /// row, and the last character gives the column and the rounding.
        /// </summary>
        private DecimalTextBox tb748Z019_2;
        private DecimalTextBox tb746Z018_2;
        private DecimalTextBox tb743Z017_2;
        private DecimalTextBox tb747Z019_1;
        private DecimalTextBox tb746Z018_1;
        private DecimalTextBox tb743Z017_1;
        private DecimalTextBox tb742Z015_1;
        private DecimalTextBox tbAURZ013_2;
        private DecimalTextBox tb796Z012_2;
        private DecimalTextBox tb799Z011_2;
        private DecimalTextBox tb793Z010_2;
        private DecimalTextBox tb797Z009_2;
        private DecimalTextBox tb794Z012_1;
        private DecimalTextBox tb798Z011_1;
        private DecimalTextBox tb793Z010_1;
        private DecimalTextBox tb797Z009_1;
        private DecimalTextBox tb791Z007_1;
        private TabPage tabUStErklärung;
        private GroupBox groupBox1;
        private ZephirLabel label12;
        private FocusableGroupBox fgbPositionen;
        /// <summary>
        /// Each item's Tag holds its ElsterPosition, and Bearbeiten relies on that when it casts
        /// the Tag.
        /// </summary>
        private ZephirListView lvPositionen;
        private ColumnHeader chElsterNr;
        private ColumnHeader chKZ;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chZeile;
        private ColumnHeader chSpalte;
        private ColumnHeader chFormat;
        /// <summary>
        /// The column Bearbeiten reads as the editable value of a position.
        /// </summary>
        private ColumnHeader chWert;
        private ColumnHeader chNr;
        private TabPage tabAnlageUR1;
        private TabPage tabAnlageUR2;
        private ZephirLabel label201;
        private ZephirTextBox tbParZ048_0;
        private ZephirLabel label202;
        private ZephirLabel label188;
        private ZephirTextBox tbParZ049_0;
        private ZephirLabel label191;
        private ZephirLabel label192;
        private ZephirLabel label193;
        private DecimalTextBox tb240Z050_1;
        private DecimalTextBox tbAURZ049_1;
        private ZephirLabel label197;
        private DecimalTextBox tbAURZ048_1;
        private ZephirLabel label183;
        private ZephirTextBox tbParZ045_0;
        private ZephirLabel label190;
        private ZephirLabel label194;
        private ZephirLabel label195;
        private ZephirLabel label196;
        private DecimalTextBox tbAURZ046_1;
        private DecimalTextBox tb287Z045_1;
        private ZephirLabel label199;
        private DecimalTextBox tb286Z044_1;
        private ZephirLabel label200;
        private ZephirLabel label181;
        private ZephirLabel label189;
        private ZephirTextBox tbParZ039_0;
        private ZephirLabel label184;
        private DecimalTextBox tbAURZ038_1;
        private ZephirLabel label173;
        private ZephirLabel label175;
        private ZephirLabel label176;
        private ZephirLabel label177;
        private DecimalTextBox tb237Z042_1;
        private DecimalTextBox tbAURZ041_1;
        private ZephirLabel label178;
        private DecimalTextBox tbAURZ040_1;
        private DecimalTextBox tbAURZ039_1;
        private ZephirLabel label174;
        private ZephirLabel label171;
        private ZephirLabel label172;
        private ZephirLabel label179;
        private ZephirLabel label180;
        private ZephirLabel label182;
        private DecimalTextBox tbAURZ036_1;
        private DecimalTextBox tb749Z035_1;
        private ZephirLabel label185;
        private DecimalTextBox tb744Z034_1;
        private ZephirLabel label186;
        private DecimalTextBox tb741Z033_1;
        private ZephirLabel label187;
        private ZephirLabel label11;
        private ZephirLabel label13;
        private ZephirLabel label14;
        private ZephirLabel label15;
        private ZephirLabel label16;
        private ZephirLabel label17;
        private ZephirLabel label19;
        private ZephirLabel label21;
        private ZephirLabel label22;
        private ZephirLabel label23;
        private ZephirLabel label24;
        private ZephirLabel label25;
        private ZephirLabel label26;
        private ZephirLabel label27;
        private ZephirLabel label29;
        private DecimalTextBox tb884Z026_2;
        private DecimalTextBox tbCURZ027_2;
        private DecimalTextBox tb883Z026_1;
        private DecimalTextBox tb874Z023_2;
        private DecimalTextBox tb878Z025_2;
        private DecimalTextBox tb876Z024_2;
        private DecimalTextBox tb877Z025_1;
        private DecimalTextBox tb875Z024_1;
        private DecimalTextBox tb873Z023_1;
        private DecimalTextBox tbBURZ020_2;
        private DecimalTextBox tb871Z022_1;
        private ZephirLabel label30;
        private ZephirLabel label31;
        private ZephirLabel label32;
        private ZephirLabel label33;
        private ZephirLabel label34;
        private ZephirLabel label40;
        private DecimalTextBox tb852Z029_2;
        private DecimalTextBox tbDURZ029_1;
        private DecimalTextBox tb852Z029_1;
        private ZephirLabel label42;
        private ZephirLabel label43;
        private ZephirLabel label44;
        private GroupBox gbAnlageUR4;
        private GroupBox gbAnlageUR6;
        private GroupBox gbAnlageUR5;
        private DecimalTextBox tb872Z022_2;
        private DecimalTextBox tb208Z060_1;
        private DecimalTextBox tb208Z055_1;
        private DecimalTextBox tb204Z059_1;
        private DecimalTextBox tb205Z058_1;
        private DecimalTextBox tb207Z057_1;
        private DecimalTextBox tb206Z056_1;
        private DecimalTextBox tb209Z053_1;
        private DecimalTextBox tb000Z052_1;
        /// <summary>
        /// Neu parses this text as the calendar year, for both the database lookup and the new
        /// declaration.
        /// </summary>
        private ZephirComboBox zcobJahr;
        /// <summary>
        /// The correction flag takes part in the lookup of an existing record and is passed to the
        /// declaration, so corrected and original returns for one year are kept apart.
        /// </summary>
        private ZephirCheckBox cbBerichtigung;
        private ColumnHeader chDatenart;
    }
}
