/*
 * Shows a modal editor for one text position of a document, with a rich-text tab and a print tab.
 * The print tab holds the print type, line style, label, alternative position number and
 * print-view flags. The constructor copies the position's values into the controls while isLoading
 * holds back the print-type change handler. It then locks every input through IsProtected when the
 * document is not editable, booked or closed. OnClosing is the only method here that writes values
 * back to the position: it asks about unsaved text, checks the RTF length against a limit derived
 * from the database packet size and reports the outcome through DialogResult, where the vor and
 * zurück buttons close with No and Yes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;

namespace WaWi.Belege.BaseGUI
{
    public class PositionsTextDialog : WindowsControlLibrary.Base.ZephirBaseDialog
    {
        /// <summary>
        /// The position being edited; read in the constructor and written back only in OnClosing.
        /// </summary>
        private readonly ITextPosition pos;
        /// <summary>
        /// Decides in ButtonsAktualisieren which of buVor and buZurück may be enabled.
        /// </summary>
        private readonly BelegEditFormularBase.VorundZurückzuStände buttonzustand;
        private readonly int sprachID;
        /// <summary>
        /// Upper bound for the RTF length, set to the connection's MaxPacketSize minus 128; it
        /// stays 0 when no user is logged in, because the constructor then returns early.
        /// </summary>
        private readonly int SIZELIMIT;
        private readonly int textbausteinID;
        /// <summary>
        /// Backing field of IsProtected; the setter pushes a value to the controls only when it
        /// changes.
        /// </summary>
        private bool _isProtected;
        /// <summary>
        /// True only during the constructor's data transfer, so
        /// cobDrucksteuerung_SelectedIndexChanged neither overwrites tbBezeichnung nor toggles the
        /// line layout while the stored print type is being selected.
        /// </summary>
        private readonly bool isLoading;
        /// <summary>
        /// Only for a main document can the alternative position number be edited; see the
        /// IsProtected setter.
        /// </summary>
        private readonly bool hauptbeleg;

        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirButton buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private System.Windows.Forms.TabPage tabAllgemein;
        private System.Windows.Forms.TabPage tabDruckoptionen;
        protected System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.Belege.DruckParameterControl ucArtikelDruckParameter;
        protected System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobDrucksteuerung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
        private Textmodul.RichTextControl ucRtf;
        public System.Windows.Forms.Button buVor;
        public System.Windows.Forms.Button buZurück;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLinieFormat;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbLinieArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAltPosNr;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;

        public PositionsTextDialog(ITextPosition Pos, bool FormatTabZeigen, int SprachID, int TextbausteinID, bool Sichtbar,BelegEditFormularBase.VorundZurückzuStände Zustand)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // Without a current user the dialog keeps its designer defaults: pos stays null and
            // SIZELIMIT stays 0.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            
            SIZELIMIT = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.MaxPacketSize - 128;
            this.pos = Pos;
            this.sprachID = SprachID;
            this.buttonzustand = Zustand;
            this.textbausteinID = TextbausteinID;
            this.hauptbeleg = WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(pos.Beleg.BelegTyp);

            this.buVor.Visible = Sichtbar;
            this.buZurück.Visible = Sichtbar;
            // Button states are computed here only when the navigation buttons are shown;
            // IsProtected recomputes them whenever it changes.
            if(Sichtbar)
            {
                this.ButtonsAktualisieren();
            }

            this.isLoading = true;
            // Form-Daten in Kontrollen übertragen
            this.tbBezeichnung.Text = pos.Bezeichnung;
            this.tbAltPosNr.Text = pos.BelegPositionsNummerAlternativ;

            this.ucRtf.FontVorgabe(SchriftartVoreinstellungen.BelegTextzeilen);
           
            this.ucRtf.sprachID = this.sprachID;
            this.ucRtf.textbausteinID = this.textbausteinID;

            // Outside edit mode the text is read-only and the print settings group is hidden.
            if (!pos.Beleg.Editiermodus)
            {
                this.ucRtf.Protected = true;
                this.groupBox1.Visible = false;
            }
            // The alternative number is editable only in edit mode of a main document.
            tbAltPosNr.Protected = !pos.Beleg.Editiermodus || !hauptbeleg;
            
            // If loading the stored RTF throws ArgumentException, the editor is locked. OnClosing
            // then skips writing text, print type, label and number, so the stored content is kept
            // and only the print-view flags are saved.
            try
            {
                this.ucRtf.Rtf = pos.Rtf;
                this.ucRtf.SetInitialPreviousLength();
            }
            catch (ArgumentException)
            {
                this.ucRtf.Protected = true;
            }

            this.cobDrucksteuerung.Items.AddRange(WindowsControlLibrary.Belege.FormatPositionsTyp.GetValues());
            
            this.ucArtikelDruckParameter.FillTextDruckAnsicht();

            // Because isLoading is true, selecting the stored type here triggers none of the
            // handler's label or layout changes.
            this.cobDrucksteuerung.SelectedItem = pos.FormatPositionsTyp;
            this.ucArtikelDruckParameter.Flags = (int)pos.ArtikelDruckAnsicht;

            // Order matters here. Populate fills the combo (it skips when already filled, so the
            // later Load call adds nothing twice). enableFormatLinie then resets the selection to
            // BreiteMittel, and only after that is the stored style selected, using its ID as the
            // index.
            if (pos.FormatPositionsTyp == WindowsControlLibrary.Belege.FormatPositionsTyp.Linie)
            {
                this.Populate_cbLinieArt(null, null);
                this.enableFormatLinie();
                cbLinieArt.SelectedIndex = pos.FormatLiniePositionsTyp.ID;
            }

            this.tbBezeichnung.Text = pos.Bezeichnung;


            // FormatTabZeigen opens the print tab directly instead of the text tab.
            this.tabControl.SelectedTab = FormatTabZeigen ?
                this.tabDruckoptionen : this.tabAllgemein;

            this.ActiveControl = this.ucRtf;
            this.isLoading = false;

            // The setter acts only on a change, so this turns false into true and locks every
            // input, OK included, when the document is not in edit mode, is booked or is closed.
            IsProtected = IsProtected || !pos.Beleg.Editiermodus || pos.Beleg.Verbucht || pos.Beleg.Abgeschlossen;
        }

        /// <summary>
        /// Locks or unlocks all inputs together; tbAltPosNr stays locked for a non-main document
        /// even when unprotected. The setter ends by recomputing the navigation buttons, since
        /// those depend on buOK.
        /// </summary>
        public bool IsProtected
        {
            get => _isProtected;
            set
            {
                if (_isProtected != value)
                {
                    _isProtected = value;
                    buOK.Protected = value;
                    ucRtf.Protected = value;
                    tbAltPosNr.Protected = value || !hauptbeleg;
                    tbBezeichnung.Protected = value;
                    cobDrucksteuerung.Protected = value;
                    ucArtikelDruckParameter.Protected = value;
                    cbLinieArt.Protected = value;
                    ButtonsAktualisieren();

                }
            }
        }
        
        /// <summary>
        /// buVor is enabled for NichtsGeschützt or GeschütztZurück, buZurück for NichtsGeschützt or
        /// GeschütztVor, and either one only while buOK is enabled.
        /// </summary>
        private void ButtonsAktualisieren()
        {
            this.buVor.Enabled = (this.buttonzustand == BelegEditFormularBase.VorundZurückzuStände.NichtsGeschützt
                   || this.buttonzustand == BelegEditFormularBase.VorundZurückzuStände.GeschütztZurück) && this.buOK.Enabled;
            this.buZurück.Enabled = (this.buttonzustand == BelegEditFormularBase.VorundZurückzuStände.NichtsGeschützt 
                || this.buttonzustand == BelegEditFormularBase.VorundZurückzuStände.GeschütztVor) && this.buOK.Enabled;
        }

        /// <summary>
        /// Narrows the print-type combo from 256 to 100 pixels and moves the line-style label and
        /// combo into the freed space (x 212 and 272 instead of the designer's 368 and 428). It
        /// always preselects BreiteMittel, so a stored style must be set afterwards.
        /// </summary>
        private void enableFormatLinie()
        {
            this.SuspendLayout();
            cobDrucksteuerung.Size = new Size(100, 23);

            cbLinieArt.Size = new Size(109, 23);
            laLinieFormat.Location = new Point(212, 36);
            cbLinieArt.Location = new Point(272, 32);
            cbLinieArt.Visible = true;
            cbLinieArt.Enabled = true;
            laLinieFormat.Visible = true;
            laLinieFormat.Enabled = true;
            cbLinieArt.SelectedIndex = WindowsControlLibrary.Belege.FormatLiniePositionsTyp.BreiteMittel.ID;
            this.ResumeLayout();
        }

        /// <summary>
        /// Restores the full combo width and hides the line-style controls; their positions stay as
        /// enableFormatLinie left them.
        /// </summary>
        private void disableFormatLinie()
        {
            this.SuspendLayout();
            cobDrucksteuerung.Size = new Size(256, 23);
            cbLinieArt.Visible = false;
            cbLinieArt.Enabled = false;
            laLinieFormat.Visible = false;
            this.ResumeLayout();
        }

        /// <summary>
        /// Serves as the Load handler and is also called from the constructor; the empty check
        /// keeps the items from being added twice.
        /// </summary>
        private void Populate_cbLinieArt(object sender, EventArgs e)
        {
            if (cbLinieArt.Items.Count == 0)
            {
                cbLinieArt.Items.AddRange(WindowsControlLibrary.Belege.FormatLiniePositionsTyp.GetValues());
            }
        }

        /// <summary>
        /// After loading, each print-type choice replaces the label with the type's display text.
        /// Line mode is detected by comparing that text with the translated word, whereas the
        /// constructor compares the enum value.
        /// </summary>
        private void cobDrucksteuerung_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!isLoading)
            {
                tbBezeichnung.Text = cobDrucksteuerung.Text;
                if (string.Equals(cobDrucksteuerung.Text,Sprachtools.Translate("Linie")))
                {
                    this.enableFormatLinie();
                }
                else
                {
                    this.disableFormatLinie();
                }
            }
        }

        private void cbLinieArt_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draws each line-style item (the combo is OwnerDrawFixed): a sample line from 65 pixels
        /// right of the left edge to 5 pixels short of the right edge, 6 pixels below the top, with
        /// the style's name at the left.
        /// </summary>
        private void cbLinieArt_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            e.DrawBackground();

            int x1 = e.Bounds.Left + 65;
            int x2 = e.Bounds.Right - 5;
            int y = e.Bounds.Y + 6;

            Point pt1 = new Point(x1, y);
            Point pt2 = new Point(x2, y);



            switch (e.Index)
            {
                // Indexes 0 to 4 choose the pen: width 1, width 2 (1 incremented), width 4 (1 plus
                // 3), dashed, dotted. Any other index, such as -1, draws no line.
                case 0:
                    {
                        using (Pen p = new Pen(e.ForeColor, 1))
                        {
                            e.Graphics.DrawLine(p, pt1, pt2);
                        }
                        break;


                    }
                case 1:
                    {
                        using (Pen p = new Pen(e.ForeColor, 1))
                        {
                            p.Width++;
                            e.Graphics.DrawLine(p, pt1, pt2);
                        }
                        break;
                    }

                case 2:
                    {
                        using (Pen p = new Pen(e.ForeColor, 1))
                        {
                            p.Width += 3;
                            e.Graphics.DrawLine(p, pt1, pt2);
                        }
                        break;
                    }

                case 3:
                    {
                        using (Pen p = new Pen(e.ForeColor, 1))
                        {
                            p.DashStyle = DashStyle.Dash;
                            e.Graphics.DrawLine(p, pt1, pt2);
                        }
                        break;
                    }

                case 4:
                    {
                        using (Pen p = new Pen(e.ForeColor, 1))
                        {
                            p.DashStyle = DashStyle.Dot;
                            e.Graphics.DrawLine(p, pt1, pt2);
                        }
                        break;
                    }

            }
            SolidBrush brush = new SolidBrush(Color.Black);

            string sBezeichnung;
            // The name is found by matching the index against each FormatLiniePositionsTyp ID, the
            // same index-equals-ID rule the constructor uses; no match gives an empty name.
            if (e.Index == WindowsControlLibrary.Belege.FormatLiniePositionsTyp.BreiteDunn.ID)
            {
                sBezeichnung = WindowsControlLibrary.Belege.FormatLiniePositionsTyp.BreiteDunn.Bezeichnung;

            }
            else if (e.Index == WindowsControlLibrary.Belege.FormatLiniePositionsTyp.BreiteMittel.ID)
            {
                sBezeichnung = WindowsControlLibrary.Belege.FormatLiniePositionsTyp.BreiteMittel.Bezeichnung;
            }
            else if (e.Index == WindowsControlLibrary.Belege.FormatLiniePositionsTyp.BreiteStark.ID)
            {
                sBezeichnung = WindowsControlLibrary.Belege.FormatLiniePositionsTyp.BreiteStark.Bezeichnung;
            }
            else if (e.Index == WindowsControlLibrary.Belege.FormatLiniePositionsTyp.Gestrichelt.ID)
            {
                sBezeichnung = WindowsControlLibrary.Belege.FormatLiniePositionsTyp.Gestrichelt.Bezeichnung;
            }
            else if (e.Index == WindowsControlLibrary.Belege.FormatLiniePositionsTyp.Punktiert.ID)
            {
                sBezeichnung = WindowsControlLibrary.Belege.FormatLiniePositionsTyp.Punktiert.Bezeichnung;
            }
            else
            {
                sBezeichnung = "";
            }
            g.DrawString(sBezeichnung, e.Font, brush, e.Bounds.X + 1, e.Bounds.Y + 1);
            brush.Dispose();

        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // No and Yes both differ from OK, so this test holds for every result except OK, such
            // as Cancel or the vor (No) and zurück (Yes) buttons.
            if (DialogResult != DialogResult.OK || DialogResult == DialogResult.No || DialogResult == DialogResult.Yes)
            {
                // Only modified, unprotected text prompts. Cancel keeps the dialog open; Yes turns
                // the result into OK, which is saved below, and No turns it into Cancel, which
                // skips saving. For example, pressing vor after editing and answering Yes closes
                // with OK rather than No.
                if (this.ucRtf.Modified && !IsProtected)
                {
                    DialogResult res = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die vorgenommenen Änderungen speichern?"), Sprachtools.S_Speichern,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    if (res == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        DialogResult = (res == DialogResult.Yes) ? DialogResult.OK : DialogResult.Cancel;
                    }
                }
            }

            // Saving happens for OK, No and Yes alike, but only while unprotected and with the RTF
            // length strictly below SIZELIMIT. For example, a MaxPacketSize of 4096 gives a limit
            // of 3968, so 3968 characters already fail.
            if (DialogResult == DialogResult.OK || DialogResult == DialogResult.No || DialogResult == DialogResult.Yes)
            {
                if (!IsProtected)
                {
                    if (ucRtf.Rtf.Length < SIZELIMIT)
                    {
                        // The print-view flags are saved even when the text editor is locked.
                        pos.ArtikelDruckAnsicht = (WindowsControlLibrary.Belege.ArtikelDruckAnsicht)
                            this.ucArtikelDruckParameter.Flags;
                      
                        // A locked editor (read-only text or unloadable RTF) skips all other
                        // fields, keeping the stored values.
                        if( !ucRtf.Protected)
                        {
                            pos.FormatPositionsTyp = (WindowsControlLibrary.Belege.FormatPositionsTyp)
                            this.cobDrucksteuerung.SelectedItem;

                            if (pos.FormatPositionsTyp == WindowsControlLibrary.Belege.FormatPositionsTyp.Linie)
                            {
                                // The line style is stored only for type Linie; other types keep
                                // the previous value.
                                pos.FormatLiniePositionsTyp = (WindowsControlLibrary.Belege.FormatLiniePositionsTyp)
                                this.cbLinieArt.SelectedItem;
                            }

                            pos.Rtf = ucRtf.Rtf;
                            pos.Bezeichnung = tbBezeichnung.Text;
                            pos.TextBausteinID = this.ucRtf.textbausteinID;
                            pos.BelegPositionsNummerAlternativ = tbAltPosNr.Text;
                            pos.FormatPositionsTyp = (WindowsControlLibrary.Belege.FormatPositionsTyp)
                            cobDrucksteuerung.SelectedItem;

                        }

                        // Returning here skips the size message below.
                        return;
                    }
                }
            }

            // This is reached with a saving result only when the text was too large: the user is
            // shown the limit and the result becomes Cancel. Since e.Cancel is not set, the dialog
            // still closes and nothing is written.
            if (DialogResult == DialogResult.OK || DialogResult == DialogResult.No || DialogResult == DialogResult.Yes)
            {
                if (!IsProtected)
                {
                    System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die maximale zulässige Größe für Textbausteine beträgt {0} Byte.", SIZELIMIT),
                        Sprachtools.Translate("Textbaustein zu groß"), System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Hand);
                    this.DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container before the base class cleans up.
            if (disposing && components != null)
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
            buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
            buAbbrechen = new System.Windows.Forms.Button();
            tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            tabAllgemein = new System.Windows.Forms.TabPage();
            ucRtf = new Textmodul.RichTextControl();
            tabDruckoptionen = new System.Windows.Forms.TabPage();
            groupBox2 = new System.Windows.Forms.GroupBox();
            ucArtikelDruckParameter = new WindowsControlLibrary.Belege.DruckParameterControl();
            groupBox1 = new System.Windows.Forms.GroupBox();
            laLinieFormat = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cbLinieArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            tbAltPosNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cobDrucksteuerung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            buVor = new System.Windows.Forms.Button();
            buZurück = new System.Windows.Forms.Button();
            tabControl.SuspendLayout();
            tabAllgemein.SuspendLayout();
            tabDruckoptionen.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // buOK
            // 
            buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            buOK.Location = new System.Drawing.Point(481, 244);
            buOK.Name = "buOK";
            buOK.Size = new System.Drawing.Size(72, 24);
            buOK.TabIndex = 1;
            buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buAbbrechen.Location = new System.Drawing.Point(565, 244);
            buAbbrechen.Name = "buAbbrechen";
            buAbbrechen.Size = new System.Drawing.Size(76, 24);
            buAbbrechen.TabIndex = 2;
            buAbbrechen.Text = "Abbrechen";
            // 
            // tabControl
            // 
            tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tabControl.ControlGuid = new System.Guid("67a75f80-b4b9-42c6-b724-4cc694b843e9");
            tabControl.Controls.Add(tabAllgemein);
            tabControl.Controls.Add(tabDruckoptionen);
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(645, 241);
            tabControl.TabIndex = 1;
            // 
            // tabAllgemein
            // 
            tabAllgemein.Controls.Add(ucRtf);
            tabAllgemein.Location = new System.Drawing.Point(4, 24);
            tabAllgemein.Name = "tabAllgemein";
            tabAllgemein.Size = new System.Drawing.Size(545, 213);
            tabAllgemein.TabIndex = 0;
            tabAllgemein.Text = "Text";
            // 
            // ucRtf
            // 
            ucRtf.Dock = System.Windows.Forms.DockStyle.Fill;
            ucRtf.Location = new System.Drawing.Point(0, 0);
            ucRtf.Name = "ucRtf";
            ucRtf.Protected = false;
            ucRtf.Size = new System.Drawing.Size(545, 213);
            ucRtf.sprachID = 0;
            ucRtf.TabIndex = 0;
            // 
            // tabDruckoptionen
            // 
            tabDruckoptionen.Controls.Add(groupBox2);
            tabDruckoptionen.Controls.Add(groupBox1);
            tabDruckoptionen.Location = new System.Drawing.Point(4, 24);
            tabDruckoptionen.Name = "tabDruckoptionen";
            tabDruckoptionen.Size = new System.Drawing.Size(637, 213);
            tabDruckoptionen.TabIndex = 1;
            tabDruckoptionen.Text = "Druck";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(ucArtikelDruckParameter);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox2.Location = new System.Drawing.Point(0, 112);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(637, 101);
            groupBox2.TabIndex = 12;
            groupBox2.TabStop = false;
            groupBox2.Text = "Druckanzeige";
            // 
            // ucArtikelDruckParameter
            // 
            ucArtikelDruckParameter.BackColor = System.Drawing.SystemColors.Control;
            ucArtikelDruckParameter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            ucArtikelDruckParameter.CheckOnClick = true;
            ucArtikelDruckParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            ucArtikelDruckParameter.IntegralHeight = false;
            ucArtikelDruckParameter.Location = new System.Drawing.Point(3, 17);
            ucArtikelDruckParameter.MultiColumn = true;
            ucArtikelDruckParameter.Name = "ucArtikelDruckParameter";
            ucArtikelDruckParameter.Protected = false;
            ucArtikelDruckParameter.Size = new System.Drawing.Size(631, 81);
            ucArtikelDruckParameter.TabIndex = 6;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(laLinieFormat);
            groupBox1.Controls.Add(cbLinieArt);
            groupBox1.Controls.Add(zephirLabel1);
            groupBox1.Controls.Add(tbAltPosNr);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(cobDrucksteuerung);
            groupBox1.Controls.Add(tbBezeichnung);
            groupBox1.Controls.Add(label2);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(637, 112);
            groupBox1.TabIndex = 11;
            groupBox1.TabStop = false;
            groupBox1.Text = "Drucksteuerung";
            // 
            // laLinieFormat
            // 
            laLinieFormat.AutoSize = true;
            laLinieFormat.Enabled = false;
            laLinieFormat.Location = new System.Drawing.Point(368, 36);
            laLinieFormat.Name = "laLinieFormat";
            laLinieFormat.Size = new System.Drawing.Size(46, 15);
            laLinieFormat.TabIndex = 16;
            laLinieFormat.Text = "Format";
            laLinieFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            laLinieFormat.Visible = false;
            // 
            // cbLinieArt
            // 
            cbLinieArt.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            cbLinieArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbLinieArt.DropDownWidth = 100;
            cbLinieArt.Enabled = false;
            cbLinieArt.FormattingEnabled = true;
            cbLinieArt.Location = new System.Drawing.Point(428, 32);
            cbLinieArt.Name = "cbLinieArt";
            cbLinieArt.SelectedID = 0;
            cbLinieArt.Size = new System.Drawing.Size(200, 22);
            cbLinieArt.TabIndex = 15;
            cbLinieArt.Visible = false;
            cbLinieArt.DrawItem += cbLinieArt_DrawItem;
            cbLinieArt.SelectedIndexChanged += cbLinieArt_SelectedIndexChanged;
            // 
            // zephirLabel1
            // 
            zephirLabel1.Location = new System.Drawing.Point(466, 64);
            zephirLabel1.Name = "zephirLabel1";
            zephirLabel1.Size = new System.Drawing.Size(79, 23);
            zephirLabel1.TabIndex = 16;
            zephirLabel1.Text = "Alt.Pos.Nr.";
            zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbAltPosNr
            // 
            tbAltPosNr.BackColor = System.Drawing.SystemColors.Window;
            tbAltPosNr.ForeColor = System.Drawing.SystemColors.ControlText;
            tbAltPosNr.Location = new System.Drawing.Point(548, 64);
            tbAltPosNr.MaxLength = 32767;
            tbAltPosNr.Name = "tbAltPosNr";
            tbAltPosNr.Size = new System.Drawing.Size(80, 21);
            tbAltPosNr.TabIndex = 15;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(8, 32);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(64, 23);
            label1.TabIndex = 1;
            label1.Text = "Typ";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobDrucksteuerung
            // 
            cobDrucksteuerung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cobDrucksteuerung.Location = new System.Drawing.Point(96, 32);
            cobDrucksteuerung.Name = "cobDrucksteuerung";
            cobDrucksteuerung.SelectedID = 0;
            cobDrucksteuerung.Size = new System.Drawing.Size(256, 23);
            cobDrucksteuerung.TabIndex = 0;
            cobDrucksteuerung.SelectedIndexChanged += cobDrucksteuerung_SelectedIndexChanged;
            // 
            // tbBezeichnung
            // 
            tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            tbBezeichnung.Location = new System.Drawing.Point(96, 64);
            tbBezeichnung.MaxLength = 32767;
            tbBezeichnung.Name = "tbBezeichnung";
            tbBezeichnung.Size = new System.Drawing.Size(256, 21);
            tbBezeichnung.TabIndex = 13;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(8, 64);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(80, 23);
            label2.TabIndex = 14;
            label2.Text = "Bezeichnung";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buVor
            // 
            buVor.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            buVor.DialogResult = System.Windows.Forms.DialogResult.No;
            buVor.Location = new System.Drawing.Point(306, 244);
            buVor.Name = "buVor";
            buVor.Size = new System.Drawing.Size(75, 24);
            buVor.TabIndex = 62;
            buVor.Text = "vor";
            // 
            // buZurück
            // 
            buZurück.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            buZurück.DialogResult = System.Windows.Forms.DialogResult.Yes;
            buZurück.Location = new System.Drawing.Point(218, 244);
            buZurück.Name = "buZurück";
            buZurück.Size = new System.Drawing.Size(75, 24);
            buZurück.TabIndex = 61;
            buZurück.Text = "zurück";
            // 
            // PositionsTextDialog
            // 
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            CancelButton = buAbbrechen;
            ClientSize = new System.Drawing.Size(645, 273);
            Controls.Add(buVor);
            Controls.Add(buZurück);
            Controls.Add(tabControl);
            Controls.Add(buAbbrechen);
            Controls.Add(buOK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            MinimumSize = new System.Drawing.Size(661, 312);
            Name = "PositionsTextDialog";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            Text = "Text";
            Load += new System.EventHandler(Populate_cbLinieArt);
            tabControl.ResumeLayout(false);
            tabAllgemein.ResumeLayout(false);
            tabDruckoptionen.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);

        }
        #endregion

    }
}
