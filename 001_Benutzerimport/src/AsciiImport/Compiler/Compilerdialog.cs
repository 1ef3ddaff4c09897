/*
 * Edits the function code of a profile's current script in a rich text box, next to a list of
 * sample field values for one of six records (indexes 0 to 5). Toolbar buttons compile the text,
 * step between records and open a command overview. Typing '.' opens that overview filtered by the
 * text before the dot, and the chosen command is inserted at the caret. The modified flag links
 * the editor to Speicherabfrage, which writes the text back only when it is set. Verwerfen reloads
 * the stored code. The delete flag, set in ProcessCmdKey, suppresses the popup once after deleting
 * next to a dot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;

using AsciiImport.Base;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;

using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace AsciiImport.Compiler
{
    /// <summary>
    /// Hides the base form's OK, Cancel and extend buttons and replaces its standard toolbar
    /// buttons with its own four.
    /// </summary>
    public class Compilerdialog : ZephirBaseForm2
    {
        private System.Windows.Forms.TabControl tcEditor;
        private System.Windows.Forms.TabPage tbEditor;
        private System.Windows.Forms.RichTextBox tbrt1;
        private System.Windows.Forms.ListView lvIndex;
        private System.Windows.Forms.ColumnHeader chWert;
        private System.Windows.Forms.ColumnHeader chIndex;
        private Label lbInfo;
        private ToolStripButton tsUebersetzten;
        private ToolStripButton tsVor;
        private ToolStripButton tsZurueck;
        private ToolStripButton tsBefehle;

        /// <summary>
        /// Number of rows shown per record, one for each field index starting at 0.
        /// </summary>
        private int Feldanzahl = new int();
        SortedList befehlstypen = new SortedList();
        
        /// <summary>
        /// Sample values indexed as [record, field]; AnzeigeRefresh checks both dimensions before
        /// reading.
        /// </summary>
        private string[,] list = new string[0, 0];
        /// <summary>
        /// Record currently shown; through the buttons it stays between 0 and 5, because
        /// AnzeigeRefresh disables the button that would leave that range.
        /// </summary>
        private int index;
        /// <summary>
        /// Set by ProcessCmdKey before a deletion that may leave a '.' before the caret, and
        /// cleared by the next Eingabe_Refresh.
        /// </summary>
        private bool delete = false;
        private int akt_line = 0;
        /// <summary>
        /// Character just before the caret after the latest text change.
        /// </summary>
        private char akteinagbe = ' ';
        bool modified = false;
        /// <summary>
        /// Backing field of CoursorInZeile; 0 makes the getter recompute it through Line().
        /// </summary>
        int CoursorinZeile = 0;
        private string eingabe;
        private Profil profil;

        /// <summary>
        /// Caret column within its line at the moment a '.' was typed.
        /// </summary>
        int cutindex = new int();
        IContainer components;

        /// <summary>
        /// Initialisiert eine neue Instanz der Compilerdialog-Klasse.
        /// </summary>
        public Compilerdialog(Profil profil, string[,] list, int Feldanzahl)
            : base(default(CallaTia.LizenzTyp), "40")
        {
            this.profil = profil;
            this.Feldanzahl = Feldanzahl;
            // A null list becomes an empty array, whose values AnzeigeRefresh shows empty.
            if (list != null)
                this.list = list;
            else
                this.list = new string[0, 0];
            InitializeComponent();

            // The removed base buttons are replaced by the four dialog buttons at positions 0 to
            // 3.
            tsVerwerfen.Enabled = false;
            toolStripBase.Items.Remove(tsNeu);
            toolStripBase.Items.Remove(tsBearbeiten);
            toolStripBase.Items.Remove(tsLöschen);
            toolStripBase.Items.Remove(tsSpeichern);
            toolStripBase.Items.Insert(0, tsUebersetzten);
            toolStripBase.Items.Insert(1, tsVor);
            toolStripBase.Items.Insert(2, tsZurueck);
            toolStripBase.Items.Insert(3, tsBefehle);
            tsSpeichern.Enabled = false;

            // Fills the list for record 0 and disables the back button.
            AnzeigeRefresh(0);
            this.tbrt1.Text = profil.AktuellesSkript.FunktionsCode;
            // Loading the text raises TextChanged, which sets modified; it is reset so that
            // loading does not count as an edit.
            modified = false;
        }


        #region Eigenschaften
        /// <summary>
        /// Gibt den anzuzeigenden <see cref="IDatensatz"/> zurück.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // The base form gets no data record from this dialog.
            get { return null; }
        }
        #endregion


        #region Events
        /// <summary>
        /// Gibt die Buttons im UI frei oder sperrt sie.
        /// </summary>
        protected override void UpdateButtons()
        {
        }

        /// <summary>
        /// Löst das <see cref="Control.ToolstripItemClick"/>-Event aus.
        /// </summary>
        /// <param name="e">Ereignisdaten.</param>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // The step buttons change index before refreshing, so index always matches the record
            // shown.
            if (e.ClickedItem == tsUebersetzten)
                this.Translate();
            else if (e.ClickedItem == tsVor)
                this.AnzeigeRefresh(++this.index);
            else if (e.ClickedItem == tsZurueck)
                this.AnzeigeRefresh(--this.index);
            else if (e.ClickedItem == tsBefehle)
                Befehle();
            else
                base.OnToolstripItemClick(e);
        }
        #endregion

        /// <summary>
        /// Verwirft die Änderungen am Skript.
        /// </summary>
        protected override void Verwerfen()
        {
            this.profil.AktuellesSkript.Reject();
            this.tbrt1.Text = profil.AktuellesSkript.FunktionsCode;
            // Reloading the text raised TextChanged, so modified is cleared afterwards.
            modified = false;
        }

        /// <summary>
        /// Opens the command overview and inserts the chosen command at the caret; returns true
        /// only after an insertion, and shows any exception in a message box.
        /// </summary>
        bool Befehle()
        {
            using (Befehlsübersicht befehle = new Befehlsübersicht())
            {
                if (befehle.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        Worteinfügen(befehle.Befehl);
                        return true;
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(this, exc.Message.ToString());
                        return false;
                    }
                }
            }
            return false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                // Tab opens the command overview instead of moving focus; the return value reports
                // whether a command was inserted.
                return Befehle();
            }
            else if (keyData == Keys.Delete || keyData == Keys.Back)
            {
                if (this.tbrt1.Focused)
                {
                    // The caret must be at least 2 so both preceding indexes exist. Example: for
                    // "Feld.x" with the caret at 6, Backspace removes 'x', and index 4 holds '.',
                    // so the popup is suppressed.
                    if (CoursorInTextBox > 1)
                    {
                        if ((keyData == Keys.Back || CoursorInTextBox < this.tbrt1.TextLength) &&
                            (this.tbrt1.Text[CoursorInTextBox - 2] == '.' || this.tbrt1.Text[CoursorInTextBox - 1] == '.'))
                            this.delete = true;
                    }
                    // Delete and Backspace in the editor reach the base handler after the check
                    // above; other keys also go to the base handler below.
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Copies the editor text into the script and marks the profile modified only after edits
        /// or a successful translation, then returns true.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            if (modified)
            {
                profil.AktuellesSkript.FunktionsCode = this.tbrt1.Text;
                profil.SetModified();
                modified = false;
            }

            return true;
        }

        /// <summary>
        /// Shows one row per field index with the value of record ind; the toolbar step buttons are
        /// enabled to match the position.
        /// </summary>
        private void AnzeigeRefresh(int ind)
        {
            // Only sample rows 0 to 5 are shown; values the list does not contain are shown
            // empty. An index outside that range leaves the list unchanged.
            if (ind <= 5 && ind >= 0)
            {
                this.lvIndex.Items.Clear();
                for (int i = 0; Feldanzahl > i; i++)
                {
                    ListViewItem lvi = new ListViewItem();
                    this.lvIndex.Items.Add(lvi);
                    lvi.SubItems[0].Text = i.ToString();
                    // Example: with a 3 x 4 list and ind 4, every value is empty because 4 is not
                    // below 3.
                    lvi.SubItems.Add(ind < this.list.GetLength(0) && i < this.list.GetLength(1) ? this.list[ind, i] : "");
                }
            }

            if (ind == 5)
            {
                tsVor.Enabled = false;
                tsZurueck.Enabled = true;
            }
            if (ind == 0)
            {
                tsVor.Enabled = true;
                tsZurueck.Enabled = false;
            }
            if (ind < 5 && ind > 0)
            {
                tsVor.Enabled = true;
                tsZurueck.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a new text from the characters before the caret, the word, and the rest. Example:
        /// "abcd" with the caret at 2 and word "XY" gives "abXYcd" with the caret at 4.
        /// </summary>
        private void Worteinfügen(string wort)
        {
            char[] original = tbrt1.Text.ToCharArray();
            char[] text = original;
            text = new char[original.Length + wort.Length];
            for (int a = 0; a < CoursorInTextBox; a++)
            {
                text[a] = original[a];
            }

            for (int a = 0; a < wort.Length; a++)
            {
                text[a + CoursorInTextBox] = wort[a];
            }

            for (int a = CoursorInTextBox; a < original.Length; a++)
            {
                text[a + wort.Length] = original[a];
            }
            string alltext = "";
            for (int a = 0; a < text.Length; a++)
            {
                alltext += text[a].ToString();
            }

            // The caret is read before Text is replaced and then placed after the inserted word.
            int cursor = CoursorInTextBox;
            this.tbrt1.Text = alltext;
            CoursorInTextBox = cursor + wort.Length;
        }

        private int Line()
        {
            int Zeile = this.tbrt1.GetLineFromCharIndex(this.tbrt1.SelectionStart);

            int länge = 0;
            // All lines before Zeile are summed, so for line 2 lines 0 and 1 are counted; each
            // line adds one for its line break.
            for (int i = 0; i < Zeile; i++)
            {
                länge += this.tbrt1.Lines[i].Length + 1;
            }

            CoursorInZeile = this.tbrt1.SelectionStart - länge;

            return Zeile;
        }

        private int CoursorInTextBox
        {
            get { return this.tbrt1.SelectionStart; }
            set { this.tbrt1.SelectionStart = value; }
        }

        /// <summary>
        /// Returns the last computed column; only a stored 0 makes it recompute through Line(), so
        /// later caret moves are not picked up otherwise.
        /// </summary>
        private int CoursorInZeile
        {
            get
            {
                if (CoursorinZeile == 0)
                    Line();
                return CoursorinZeile;
            }
            set { CoursorinZeile = value; }
        }

        private char Eingabe
        {
            get { return akteinagbe; }
        }

        private void Where_is_coursor()
        {
            akt_line = Line();

            if (akt_line > -1)
            {
                // For every line, including line 0, only the caret line is used for the prefix
                // search.
                if (akt_line > 0)
                    eingabe = this.tbrt1.Lines[akt_line];
                else
                    eingabe = this.tbrt1.Lines[0];
            }
        }

        /// <summary>
        /// Skips exactly one change after a flagged deletion. After a '.', it offers commands
        /// filtered by the text between the last '(' and the dot on the caret line. DialogOeffnen
        /// decides whether the overview is shown.
        /// </summary>
        private void Eingabe_Refresh()
        {
            if (delete)
            {
                delete = false;
                return;
            }

            if (Eingabe == '.')
            {
                Where_is_coursor();
                if (eingabe != null)
                {
                    using (Befehlsübersicht neu = new Befehlsübersicht(this.TeilZeichenketteAbrufen(eingabe, '(', '.'), this.user, this.profil.AktuellesSkript.Importtyp))
                    {
                        if (neu.DialogOeffnen && neu.ShowDialog(this) == DialogResult.OK)
                        {
                            Worteinfügen(neu.Befehl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the characters after the last start character, stopping at the next end
        /// character. Example: "Feld(abc.d" with '(' and '.' gives "abc". Without a start
        /// character, or with nothing after it, the result is null.
        /// </summary>
        private string TeilZeichenketteAbrufen(string zeichenkette, char startzeichen, char endzeichen)
        {
            string substring = null;
            bool startfound = false;

            for (int i = 0; i < zeichenkette.Length; i++)
            {
                if (zeichenkette[i] == endzeichen)
                    startfound = false;
                if (zeichenkette[i] == startzeichen)
                {
                    substring = null;
                    startfound = true;
                }
                else if (startfound)
                    substring += zeichenkette[i].ToString();
            }
            return substring;
        }

        /// <summary>
        /// Every change marks the script modified and enables discarding. Exceptions go to
        /// ZephirEvents.Notification instead of leaving the event handler.
        /// </summary>
        private void tbrt1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                modified = true;
                tsVerwerfen.Enabled = true;

                // A caret at 0 has no preceding character to read.
                if (CoursorInTextBox > 0)
                {
                    akteinagbe = this.tbrt1.Text[CoursorInTextBox - 1];
                    if (akteinagbe == '.')
                        cutindex = CoursorInZeile;

                    Eingabe_Refresh();
                }
            }
            catch (Exception exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        private int CutIndex
        {
            get { return cutindex; }
        }
        #region Compiler
        void Translate()
        {
            // Compiles the current editor lines against the profile's current script.
            Build build = new Build(tbrt1.Lines);
            build.Skript = profil.AktuellesSkript;
            build.TranslateStarten();

            if (build.CompilerFehler)
            {
                Fehler(build.Fehlerzeile, "Es ist ein Fehler aufgetreten.");
                // On a compiler error only the label changes; modified keeps its previous value.
                return;
            }
            else
            {
                lbInfo.Text = Sprachtools.Translate("Übersetzung war erfolgreich");
            }

            // After a successful translation, modified makes Speicherabfrage store the text, and
            // discarding is disabled.
            this.modified = true;
            this.tsVerwerfen.Enabled = false;
        }

        void Fehler(int zeile, string message)
        {
            // Puts the line number and the message into the info text through
            // Sprachtools.Translate.
            lbInfo.Text = Sprachtools.Translate("Fehler in Zeile {0}. {1} vergessen", zeile, message);
        }
        #endregion

        /// <summary>
        /// Gibt ggf. von der Basisklasse verwendete Ressourcen frei.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen, andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only for explicit disposal, before the base form
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden. 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Compilerdialog));
            this.lbInfo = new System.Windows.Forms.Label();
            this.tcEditor = new System.Windows.Forms.TabControl();
            this.tbEditor = new System.Windows.Forms.TabPage();
            this.tbrt1 = new System.Windows.Forms.RichTextBox();
            this.lvIndex = new System.Windows.Forms.ListView();
            this.chIndex = new System.Windows.Forms.ColumnHeader();
            this.chWert = new System.Windows.Forms.ColumnHeader();
            this.tsUebersetzten = new System.Windows.Forms.ToolStripButton();
            this.tsVor = new System.Windows.Forms.ToolStripButton();
            this.tsZurueck = new System.Windows.Forms.ToolStripButton();
            this.tsBefehle = new System.Windows.Forms.ToolStripButton();
            this.tcEditor.SuspendLayout();
            this.tbEditor.SuspendLayout();
            this.SuspendLayout();

            this.tsUebersetzten.AutoSize = false;
            this.tsUebersetzten.Image = global::WindowsControlLibrary.Properties.Resources.ok;
            this.tsUebersetzten.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsUebersetzten.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsUebersetzten.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsUebersetzten.Name = "tsUebersetzten";
            this.tsUebersetzten.Size = new System.Drawing.Size(70, 36);
            this.tsUebersetzten.Text = "Übersetzen";
            this.tsUebersetzten.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsUebersetzten.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsUebersetzten.ToolTipText = "Übersetzt den Quelltext";
            //
            // tsVor
            //
            this.tsVor.AutoSize = false;
            this.tsVor.Image = global::WindowsControlLibrary.Properties.Resources.vor;
            this.tsVor.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsVor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsVor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVor.Name = "tsVor";
            this.tsVor.Size = new System.Drawing.Size(70, 36);
            this.tsVor.Text = "Vor";
            this.tsVor.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsVor.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsVor.ToolTipText = "Zeigt den nächsten Datensatz";
            //
            // tsZurueck
            //
            this.tsZurueck.AutoSize = false;
            this.tsZurueck.Image = global::WindowsControlLibrary.Properties.Resources.zurück;
            this.tsZurueck.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsZurueck.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsZurueck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsZurueck.Name = "tsZurueck";
            this.tsZurueck.Size = new System.Drawing.Size(70, 36);
            this.tsZurueck.Text = "Zurück";
            this.tsZurueck.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsZurueck.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsZurueck.ToolTipText = "Zeigt den letzten Datensatz";
            //
            // tsBefehle
            //
            this.tsBefehle.AutoSize = false;
            this.tsBefehle.Image = global::WindowsControlLibrary.Properties.Resources.info;
            this.tsBefehle.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsBefehle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBefehle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBefehle.Name = "tsBefehle";
            this.tsBefehle.Size = new System.Drawing.Size(70, 36);
            this.tsBefehle.Text = "Befehlsübersicht";
            this.tsBefehle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsBefehle.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsBefehle.ToolTipText = "Zeigt alle verfügbaren Befehle";
            this.buAbbrechen.Visible = false;
            this.buErweitern.Visible = false;
            this.buOK.Visible = false;
            //
            // lbInfo
            //
            this.lbInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lbInfo.Location = new System.Drawing.Point(8, 312);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(336, 24);
            this.lbInfo.TabIndex = 4;
            this.lbInfo.Text = "Keine Übersetzung";
            //
            // tcEditor
            //
            this.tcEditor.Controls.Add(this.tbEditor);
            this.tcEditor.Location = new System.Drawing.Point(256, 48);
            this.tcEditor.Name = "tcEditor";
            this.tcEditor.SelectedIndex = 0;
            this.tcEditor.Size = new System.Drawing.Size(576, 376);
            this.tcEditor.TabIndex = 46;
            //
            // tbEditor
            //
            this.tbEditor.Controls.Add(this.tbrt1);
            this.tbEditor.Controls.Add(this.lbInfo);
            this.tbEditor.Location = new System.Drawing.Point(4, 24);
            this.tbEditor.Name = "tbEditor";
            this.tbEditor.Size = new System.Drawing.Size(568, 348);
            this.tbEditor.TabIndex = 0;
            this.tbEditor.Text = "Editor";
            //
            // tbrt1
            //
            this.tbrt1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbrt1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbrt1.Location = new System.Drawing.Point(0, 0);
            this.tbrt1.Name = "tbrt1";
            this.tbrt1.Size = new System.Drawing.Size(568, 304);
            this.tbrt1.TabIndex = 47;
            this.tbrt1.Text = "";
            this.tbrt1.TextChanged += new System.EventHandler(this.tbrt1_TextChanged);
            //
            // lvIndex
            //
            this.lvIndex.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIndex,
            this.chWert});
            this.lvIndex.FullRowSelect = true;
            this.lvIndex.GridLines = true;
            this.lvIndex.Location = new System.Drawing.Point(0, 48);
            this.lvIndex.Name = "lvIndex";
            this.lvIndex.Size = new System.Drawing.Size(256, 376);
            this.lvIndex.TabIndex = 47;
            this.lvIndex.UseCompatibleStateImageBehavior = false;
            this.lvIndex.View = System.Windows.Forms.View.Details;
            //
            // chIndex
            //
            this.chIndex.Text = "Index";
            this.chIndex.Width = 88;
            //
            // chWert
            //
            this.chWert.Text = "Wert";
            this.chWert.Width = 150;
            //
            // Compilerdialog
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(832, 429);
            this.Controls.Add(this.lvIndex);
            this.Controls.Add(this.tcEditor);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Compilerdialog";
            this.Text = "Funktionen";
            this.Controls.SetChildIndex(this.toolStripBase, 0);
            this.Controls.SetChildIndex(this.tcEditor, 0);
            this.Controls.SetChildIndex(this.lvIndex, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.tcEditor.ResumeLayout(false);
            this.tbEditor.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
