/*
 * Lets the user edit the import script of the current profile in a rich text box and compile it,
 * with a list beside it showing the field values of up to six sample records. The constructor
 * replaces several base toolbar buttons with compile, next, previous and command-overview buttons,
 * shows record 0 and loads the script code. When a dot is typed, the text-changed handler takes
 * the word before the dot on the current line and opens a command overview filtered by it; the
 * chosen command is inserted at the cursor. Edits set the modified flag, which Speicherabfrage
 * uses to write the text back into the script and mark the profile modified, while Verwerfen
 * rejects the script and reloads it. Compiling runs Build over the editor's lines and shows either
 * success or the error line in the info label.
 */
namespace Benutzerimport.Compiler
{
	using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using WindowsControlLibrary;
	
    /// <summary>
	/// Dialog zum Bearbeiten und Übersetzen des Importskripts
	/// </summary>
    public class Compilerdialog : FenvitoBaseForm
    {
        #region Komponenten: Skriptübersetzer

        private System.Windows.Forms.TabControl tcEditor;
        private System.Windows.Forms.TabPage tbEditor;
        private System.Windows.Forms.RichTextBox tbrt1;
        private ToolBarButton buUebersetzten;
        private ToolBarButton buVor;
        private ToolBarButton buZurueck;
        private ToolBarButton buBefehle;
        private SortedList befehlstypen = new SortedList();

        /// <summary>
        /// Shows one row per field of the selected sample record: the field index and the field's
        /// value.
        /// </summary>
        ListView lvIndex;
        ColumnHeader chWert;
        ColumnHeader chIndex;
        
        #endregion

        #region Membervariablen

        /// <summary>
        /// Number of rows AnzeigeRefresh creates per record, independent of the dimensions of list.
        /// </summary>
        private int Feldanzahl;
        /// <summary>
        /// Sample records: the first dimension is the record, the second the field. After the
        /// constructor it is never null, because a missing list is replaced by an empty 0x0 array.
        /// </summary>
        private string[,] list;
        /// <summary>
        /// Index of the displayed record. The Vor and Zurück buttons change it by one, and
        /// AnzeigeRefresh disables them at 5 and 0, so clicks keep it within 0 to 5.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// Set by ProcessCmdKey when Delete or Backspace acts next to a dot. The next
        /// Eingabe_Refresh then clears it and returns early, so removing text does not open the
        /// command overview.
        /// </summary>
        private bool delete = false;
        private Label lbInfo;

        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Zero-based line of the cursor, as last determined by Where_is_coursor.
        /// </summary>
        int akt_line=0;
        /// <summary>
        /// True after an edit or a successful compile. Speicherabfrage writes the editor text into
        /// the script only while this is set.
        /// </summary>
        bool modified=false;
        /// <summary>
        /// Cached column of the cursor within its line. The value 0 makes the CoursorInZeile getter
        /// recompute it through Line.
        /// </summary>
        int CoursorinZeile=0;
        /// <summary>
        /// Text of the cursor's line, from which the filter word for the command overview is cut.
        /// </summary>
        string eingabe=null;
        /// <summary>
        /// Character just before the cursor after the last text change. Eingabe_Refresh reacts to
        /// it only when it is a dot.
        /// </summary>
        char akteinagbe=' ';
        Benutzerimport.Base.Profil profil;
        /// <summary>
        /// Column of the cursor at the moment a dot was typed. It is only read through CutIndex.
        /// </summary>
        int cutindex;
        private ImageList imageList1;

        #endregion

        #region Konstruktoren

            /// <summary>
		    /// Konstruktor
		    /// </summary>
		    public Compilerdialog( Benutzerimport.Base.Profil profil, string[,] list, int Feldanzahl)
                : base(CallaTia.LizenzTyp.KeinPruefung, "40")
            {
                // Aktuelles Profil laden
                this.profil = profil;

                // aktuelle Feldanzahl der Tabelle 
                this.Feldanzahl = Feldanzahl;

                // Wenn eine Liste mitgegeben wird, soll diese angezeigt werden
                if (list != null)
			        this.list = list;
                else
                    this.list = new string[0, 0];

                // Initialisierung der Komponenten
                InitializeComponent();

                // Discarding has no effect until the first edit, so the button starts disabled.
                buVerwerfen.Enabled = false;
                buVerwerfen.ImageIndex = 3;

                // Nicht benötigte Buttons entfernen
                toolBar.Buttons.Remove(buNeu);
                toolBar.Buttons.Remove(buBearbeiten);
                toolBar.Buttons.Remove(buLöschen);
                toolBar.Buttons.Remove(buSpeichern);

                // Übersetzen-, Vor-, Zurück- und Befehle-Button erzeugen und einfügen

                buUebersetzten = new ToolBarButton();
                buUebersetzten.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Übersetzten");
                buUebersetzten.ToolTipText = "Übersetzt den Quelltext";
                buUebersetzten.ImageIndex = 6;
                // The insert positions 0 to 3 put the new buttons in front of the remaining base
                // buttons. Their ImageIndex values refer to imageList1, which InitializeComponent
                // assigns to the toolbar.
                toolBar.Buttons.Insert(0, buUebersetzten);

                buVor = new ToolBarButton();
                buVor.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vor");
                buVor.ToolTipText = "Zeigt den nächsten Datensatz";
                buVor.ImageIndex = 0;
                toolBar.Buttons.Insert(1, buVor);

                buZurueck = new ToolBarButton();
                buZurueck.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zurück");
                buZurueck.ToolTipText = "Zeigt den letzten Datensatz";
                buZurueck.ImageIndex = 1;
                toolBar.Buttons.Insert(2, buZurueck);

                buBefehle = new ToolBarButton();
                buBefehle.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Befehlsübersicht");
                buBefehle.ToolTipText = "Zeigt alle verfügbaren Befehle";
                buBefehle.ImageIndex = 2;
                toolBar.Buttons.Insert(3, buBefehle);


                // Speichern-Button ersteinmal deaktiveren
                buSpeichern.Enabled = false;

                // die Anzeige aktuallisieren
                AnzeigeRefresh(0);

                // den Skriptcode in die tbrt's laden
                tbrt1.Text = this.profil.AktuellesSkript.FunktionsCode;
                // Assigning Text raised TextChanged, which set modified and enabled buVerwerfen.
                // These two lines undo that, so loading the script does not count as an edit.
                modified = false;
                buVerwerfen.Enabled = false;
            }
        #endregion

        #region geerbte Methoden

            /// <summary>
            /// The dialog edits the script through the profile and not through a base-class record,
            /// so no record is supplied.
            /// </summary>
            protected override DatabaseLibrary.Base.IDatensatz Datensatz
            {
                get { return null; }
            }

            /// <summary>
            /// Schaltet die Buttons je nach aktuellem Kontext; hier ohne Funktion
            /// </summary>
            protected override void UpdateButtons()
            {
            }

            /// <summary>
            /// Handles the four added buttons here and passes every other button, such as discard
            /// or exit, to the base form.
            /// </summary>
            protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
            {
                // ist es unser Button
                if (e.Button == buUebersetzten)
                {
                    // dann übersetzen
                    Translate();
                }
                // ist es unser Button
                else if (e.Button == buVor)
                {
                    // nächsten Datensatz anzeigen
                    AnzeigeRefresh(++index);
                }
                // ist es unser Button
                else if (e.Button == buZurueck)
                {
                    // vorherigen Datensatz anzeigen
                    AnzeigeRefresh(--index);
                }
                else if (e.Button == buBefehle)
                {
                    // Befehlsübersicht anzeigen
                    Befehle();
                }
                    // wenn nicht, dan Ereignis von eine höheren Stufe (von der Basisklasse) bearbeiten lassen
                else
                {
                    base.OnToolbarButtonClick(e);
                }
            }

            /// <summary>
            /// Methode, die die Benutzeränderungen zurücksetzt
            /// </summary>
            protected override void Verwerfen()
            {
                // den alten Skriptcode in die tbrt's laden
                this.profil.AktuellesSkript.Reject();
                // This assignment raises TextChanged, which sets modified again. That is why
                // modified is cleared afterwards.
                tbrt1.Text = this.profil.AktuellesSkript.FunktionsCode;

                // modified auf false setzen, damit nicht gespeichert wird
                modified = false;
            }


            #region Befehle
                /// <summary>
                /// Opens the unfiltered command overview and inserts the chosen command at the
                /// cursor. Returns true only if the user confirmed and the insertion did not throw;
                /// an exception is shown in a message box.
                /// </summary>
                bool Befehle()
                {
                    using (Befehlsübersicht newForm = new Befehlsübersicht())
                    {
                        if (newForm.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                Worteinfügen(newForm.Befehl);
                                return true;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message.ToString());
                                return false;
                            }
                        }
                        else
                            return false;
                    }
                }
            #endregion

            /// <summary>
            /// Intercepts keys before the rich text box handles them.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
            {
                if (keyData == Keys.Tab)
                {
                    // Tab opens the command overview instead of moving the focus. If the dialog is
                    // cancelled, the false result lets the key continue its normal processing.
                    return Befehle();
                }
                if (keyData == Keys.Delete || keyData == Keys.Back)
                {
                    if (tbrt1.Focused)
                    {
                        // Requiring at least two characters before the cursor keeps the index
                        // CoursorInTextBox - 2 valid. For Delete, the added check cursor <
                        // TextLength keeps the character after the cursor inside the text.
                        if (CoursorInTextBox > 1)
                        {
                            if ((keyData == Keys.Back || CoursorInTextBox < tbrt1.TextLength) &&
                                ((tbrt1.Text[CoursorInTextBox - 2] == '.') ||
                                (tbrt1.Text[CoursorInTextBox - 1] == '.')))
                            {
                                // Example: text "a.b" with the cursor after 'b' (position 3) and
                                // Backspace pressed: Text[1] is '.', so the flag is set.
                                delete = true;
                            }
                        }
                        return base.ProcessCmdKey(ref msg, keyData);
                    }
                }
                // Other keys, and Delete/Backspace outside the editor, go to the base handler, so
                // the form's shortcuts still work.
                return base.ProcessCmdKey(ref msg, keyData);
            }

            
            /// <summary>
            /// Called by the base form before closing or discarding. It always returns true, so it
            /// never blocks that step; it only saves pending edits.
            /// </summary>
            protected override bool Speicherabfrage()
            {
                if (modified)
                {
                    // Den neune Skriptcode Datensatz uebergeben
                    profil.AktuellesSkript.FunktionsCode = tbrt1.Text;
                    profil.SetModified();
                    modified = false;
                }
                return true;
            }

        #endregion

        #region Anzeigen/Listview

            #region Refresh

                /// <summary>
                /// aktuallisiert die Anzeige um das im Triboxen angezeigte Element
                /// </summary>
                private void AnzeigeRefresh(int ind)
                {
                    // Only record indices 0 to 5 are shown, so the dialog handles at most six
                    // sample rows. Values that the list passed in does not contain are shown
                    // empty.
                    if (ind <= 5 && ind >=0)
                    {
                        // The list is rebuilt from scratch for each valid index.
                        lvIndex.Items.Clear();
                        for (int i = 0; i < Feldanzahl; i++)
                        {
                            ListViewItem newItem = new ListViewItem();
                            lvIndex.Items.Add(newItem);
                            newItem.SubItems[0].Text = i.ToString();
                            // Example: list is 2x3, Feldanzahl is 4 and ind is 1. Fields 0 to 2
                            // show list[1, i] and field 3 stays empty; for ind 3 every value is
                            // empty.
                            newItem.SubItems.Add(ind < list.GetLength(0) && i < list.GetLength(1) ? list[ind, i] : "");
                        }
                    }
                    // Button states depend only on ind, so the ends 0 and 5 disable one direction
                    // each.
                    if (ind == 5)
                    {
                        buVor.Enabled = false;
                        buZurueck.Enabled = true;
                    }
                    else if (ind == 0)
                    {
                        buVor.Enabled = true;
                        buZurueck.Enabled = false;
                    }
                    else if (ind > 0 && ind < 5)
                    {
                        buVor.Enabled = true;
                        buZurueck.Enabled = true;
                    }
                }

            #endregion
                #region Wort einfügen

                    /// <summary>
                    /// Inserts wort at the cursor by copying the text before the cursor, then the
                    /// word, then the rest into a new array. Example: text "ab", cursor 1, word
                    /// "xy" gives "axyb" with the cursor at 3.
                    /// </summary>
                    void Worteinfügen(string wort)
                    {
                        char[] text1 = tbrt1.Text.ToCharArray();
                        char[] helptextarray;
                        helptextarray = text1;
                        text1 = new Char[helptextarray.Length + wort.Length];
                        // vor Courser
                        for (int i = 0; i < CoursorInTextBox; i++)
                        {
                            text1[i] = helptextarray[i];
                        }
                        // Wort
                        for (int i = 0; i < wort.Length; i++)
                        {
                            text1[i + CoursorInTextBox] = wort[i];
                        }
                        // nach Courser
                        for (int i = CoursorInTextBox; i < helptextarray.Length; i++)
                        {
                            text1[i + wort.Length] = helptextarray[i];
                        }
                        string text11="";
                        for (int i = 0; i < text1.Length; i++)
                        {
                            text11 = text11+text1[i];
                        }
                        // The cursor position is saved first because assigning Text moves the
                        // selection.
                        int help = CoursorInTextBox;
                        tbrt1.Text = text11;
                        CoursorInTextBox=help+wort.Length;  // letzten index+ länge des befehls
                    }

                #endregion

            #region Courser in Textbox

                int Line()
                {
                    int zeile = tbrt1.GetLineFromCharIndex(tbrt1.SelectionStart);
                    int help = 0;
                    // The loop sums all lines before zeile, so the column is counted relative to
                    // the start of the current line. GetLineFromCharIndex is zero-based.
                    for (int i = 0; i < zeile; i++)
                    {
                        help = help + tbrt1.Lines[i].Length + 1;
                    }
                    CoursorInZeile = tbrt1.SelectionStart - help;
                    return zeile;

                }

                private int CoursorInTextBox
                {
                    get { return tbrt1.SelectionStart; }
                    set { tbrt1.SelectionStart = value; }
                }
                private int CoursorInZeile
                {
                    // Because 0 also marks "not computed", a cursor at the start of a line causes
                    // a recomputation on every read.
                    get { if (CoursorinZeile == 0) Line(); return CoursorinZeile; }
                    set { CoursorinZeile = value; }
                }
                private char Eingabe
                {
                    get { return akteinagbe; }
                }
                /// <summary>
                /// Stores the cursor line in akt_line and that line's text in eingabe, for use by
                /// Eingabe_Refresh.
                /// </summary>
                private void Where_is_coursor()
                {
                    akt_line = Line();
                    if (akt_line > -1)
                    {
                        // The current line is searched; the whole text is only used if the line
                        // is not contained in Lines.
                        if (akt_line < tbrt1.Lines.Length)
                            eingabe = tbrt1.Lines[akt_line];
                        else
                            eingabe = tbrt1.Text;
                    }
                }
            #endregion

            /// <summary>
            /// Runs after every text change with the cursor past the first character. It skips
            /// exactly one call after a flagged delete and otherwise opens the filtered command
            /// overview only when the typed character is a dot.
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
                        // The filter is the text between the last '(' and the following '.' of the
                        // cursor line. The base form's user and the script's import type are
                        // passed along as well.
                        using (Befehlsübersicht newForm = new Befehlsübersicht(TeilZeichenketteAbrufen(eingabe, '(', '.'), user, profil.AktuellesSkript.Importtyp))
                        {
                            
                            // The overview itself reports through DialogOeffnen whether it should
                            // be shown at all.
                            if (newForm.DialogOeffnen && newForm.ShowDialog() == DialogResult.OK)
                            {
                                Worteinfügen(newForm.Befehl);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the characters after the last occurrence of startzeichen, up to the next
            /// endzeichen. It returns null if startzeichen never occurs or nothing follows it.
            /// Example: "f(a.b(c." yields "c", because the second '(' discards the "a" collected
            /// before.
            /// </summary>
            string TeilZeichenketteAbrufen(string zeichenkette, char startzeichen, char endzeichen)
            {
                string zeichenkettehelp=null;
                bool bearbeiten = false;
                for (int i = 0; i < zeichenkette.Length; i++)
                {
                    if (zeichenkette[i] == endzeichen)
                    {
                        bearbeiten = false;
                    }
                    if (zeichenkette[i] == startzeichen)
                    {
                        zeichenkettehelp = null;
                        bearbeiten = true;
                    }
                    else if (bearbeiten)
                        zeichenkettehelp += zeichenkette[i];
                }
                return zeichenkettehelp;
            }

        #endregion

        #region Events

            /// <summary>
            /// der Quelltext wird geändert
            /// </summary>
            private void tbrt1_TextChanged(object sender, System.EventArgs e)
            {
                // Errors from the cursor handling are passed to the base notification instead of
                // escaping the event handler.
                try
                {
                    // es wurden Elemente geändert 
                    modified = true;

                    // den Verwerfen-Button enablen
                    buVerwerfen.Enabled = true;

                    // auf änderungen prüfen
                    if (CoursorInTextBox > 0)
                    {
                        // Right after typing, the character before the cursor is the one just
                        // entered.
                        akteinagbe = tbrt1.Text[CoursorInTextBox - 1];
                        if (akteinagbe == '.')
                            cutindex = CoursorInZeile;
                        Eingabe_Refresh();
                    }
                }
                catch (Exception ex)
                {
                    FenvitoEvents.Notification(ex);
                }
            }


            private int CutIndex
            {
                get { return cutindex; }
            }
            #region Ds-Compiler

            /// <summary>
            /// übersetzt den Quelltext
            /// </summary>
            private void Translate()
            {
                // Build gets the editor's current lines and the profile's script object, then
                // compiles them in TranslateStarten.
                Build skriptbuildr = new Build(tbrt1.Lines);
                skriptbuildr.Skript = profil.AktuellesSkript;
                skriptbuildr.TranslateStarten();
                if (skriptbuildr.CompilerFehler)
                    Fehler(skriptbuildr.Fehlerzeile, "Es ist ein Fehler aufgetreten.");
                else
                {
                    lbInfo.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Übersetzung war erfolgreich");
                    // Setting modified after a successful compile makes Speicherabfrage store the
                    // compiled text.
                    modified = true;
                    buVerwerfen.Enabled = false;
                }
            }

            #endregion

            private void Fehler( int zeile, string message)
            {
                // The translated template receives the line number as {0} and the message as {1}.
                lbInfo.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler in Zeile {0}. {1} vergessen", zeile, message);
            }

        #endregion

        #region ausgeblendete Komponenten

            /// <summary>
            /// Die verwendeten Ressourcen bereingen.
            /// </summary>
            /// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen; ansonsten False.</param>
            protected override void Dispose( bool disposing )
            {
                // Only on explicit disposal are the designer components, such as imageList1,
                // released before the base form disposes itself.
                if( disposing )
                {
                    if ( components != null )
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

        #endregion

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
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tcEditor.SuspendLayout();
            this.tbEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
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
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // toolBar
            // 
            this.toolBar.ImageList = this.imageList1;
            this.toolBar.Size = new System.Drawing.Size(832, 50);
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.ImageIndex = 0;
            // 
            // buBeenden
            // 
            this.buBeenden.ImageIndex = 5;
            // 
            // buHilfe
            // 
            this.buHilfe.ImageIndex = 4;
            // 
            // buLöschen
            // 
            this.buLöschen.ImageIndex = 2;
            // 
            // buNeu
            // 
            this.buNeu.ImageIndex = 6;
            // 
            // buSpeichern
            // 
            this.buSpeichern.ImageIndex = 1;
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.ImageIndex = 3;
            // 
            // buErweitern
            // 
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Visible = false;
            // 
            // lbInfo
            // 
            this.lbInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lbInfo.Location = new System.Drawing.Point(8, 312);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(336, 24);
            this.lbInfo.TabIndex = 4;
            this.lbInfo.Text = "Keine Übersetztung";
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
            this.tbrt1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            // 
            // Compilerdialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(832, 429);
            this.Controls.Add(this.lvIndex);
            this.Controls.Add(this.tcEditor);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Compilerdialog";
            this.Text = "Funktionen";
            this.Controls.SetChildIndex(this.tcEditor, 0);
            this.Controls.SetChildIndex(this.lvIndex, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcEditor.ResumeLayout(false);
            this.tbEditor.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
