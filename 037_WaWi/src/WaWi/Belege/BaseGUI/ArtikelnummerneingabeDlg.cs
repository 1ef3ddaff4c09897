/*
 * Asks the user for one or two article numbers and hands them back through the Artikelnummer and
 * Artikelnummer2 properties, which read the two text boxes. The first constructor builds the
 * layout with InitializeComponent and can add a note that the number is already taken. The second
 * constructor builds the same layout with InitializeComponent2 and turns the dialog into a yes/no
 * question: it puts a caller-supplied text before the prompt, names the old number in the title
 * and relabels the buttons. A search button beside each box opens an article form and writes the
 * picked variant's number into the box that belongs to that button. A swap button exchanges the
 * two boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WaWi.Belege.BaseGUI
{
    public class ArtikelnummerneingabeDlg : WindowsControlLibrary.Base.ZephirDialog
    {
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        /// <summary>
        /// First article number; the first search button and the swap button write into it, and
        /// Artikelnummer reads it.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbArtikelnummer;
        private WindowsControlLibrary.BaseControls.ZephirButton buSuchen;
        /// <summary>
        /// Second article number; the second search button and the swap button write into it, and
        /// Artikelnummer2 reads it.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbArtikelnummer2;
        private WindowsControlLibrary.BaseControls.ZephirButton buSuchen2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private Button buXchange;

        /// <summary>
        /// The Wiederholung flag marks a repeated prompt, after a number was rejected as already
        /// assigned.
        /// </summary>
        public ArtikelnummerneingabeDlg(string Artikelnummer, string Artikelnummer2, bool Wiederholung)
        {
            InitializeComponent();

            // Without a logged-in user the constructor stops here, so the label keeps its designer
            // text and both text boxes stay empty.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                // nicht eingeloggt?
                return;

            if (Wiederholung)
            {
                // The current label text is passed as the argument for the {0} placeholder, so the
                // "already assigned" note comes before the original prompt.
                label1.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Artikelnummer ist bereits vergeben.\r\n{0}", label1.Text);
            }

            tbArtikelnummer.Text = Artikelnummer;
            tbArtikelnummer2.Text = Artikelnummer2;
        }

        /// <summary>
        /// This overload uses InitializeComponent2 instead of InitializeComponent. It has the same
        /// early return when no user is logged in.
        /// </summary>
        public ArtikelnummerneingabeDlg(string AlteNummer, string AlteNummer2, bool Wiederholung, string Label)
        {
            InitializeComponent2();

            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                // nicht eingeloggt?
                return;

            // On a repeat, the designer prompt is replaced rather than extended, and the caller's
            // label is then put in front of it below.
            if (Wiederholung)
                label1.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate(@"Die Nummer ist bereits vergeben. Bitte neue Nummer eingeben:");


            // The caller's label is placed on its own line above the prompt in both cases, e.g.
            // "Label\r\nBitte neue Artikelnummer eingeben:" when not repeated.
            label1.Text = Label + "\r\n" + label1.Text;

            tbArtikelnummer.Text = AlteNummer;
            tbArtikelnummer2.Text = AlteNummer2;
            this.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikel ") + AlteNummer;
            OkButton.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ja (Benutzereingabe verwenden)");
            // The button grows 200 pixels wider and moves 200 pixels left, so its right edge stays
            // put. For example, width 75 at X 200 becomes width 275 at X 0, with the right edge
            // still at 275.
            OkButton.Size = new Size(OkButton.Size.Width + 200, OkButton.Size.Height);
            OkButton.Location = new Point(OkButton.Location.X - 200, OkButton.Location.Y);
            // The cancel button serves as the "no" answer, so DialogResult.OK means the user's
            // input should be used.
            AbbrechenButton.Text = WindowsControlLibrary.Globalization.Sprachtools.S_Nein;
        }

        /// <summary>
        /// Reads the box when called, so after closing it returns what the user left there, an
        /// empty string if the box is blank.
        /// </summary>
        public string Artikelnummer
        {
            get
            {
                return tbArtikelnummer.Text;
            }
        }
        public string Artikelnummer2
        {
            get
            {
                return tbArtikelnummer2.Text;
            }
        }

        /// <summary>
        /// Creates the same controls, positions and event hookups as InitializeComponent. It is the
        /// only layout call used by the four-argument constructor.
        /// </summary>
        private void InitializeComponent2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelnummerneingabeDlg));
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbArtikelnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbArtikelnummer2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buSuchen2 = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buXchange = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(54, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 48);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bitte neue Artikelnummer eingeben:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbArtikelnummer
            // 
            this.tbArtikelnummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtikelnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelnummer.Location = new System.Drawing.Point(56, 64);
            this.tbArtikelnummer.Name = "tbArtikelnummer";
            this.tbArtikelnummer.Size = new System.Drawing.Size(208, 21);
            this.tbArtikelnummer.TabIndex = 1;
            // 
            // buSuchen
            // 
            this.buSuchen.CausesValidation = false;
            // The search icons come from the form's resource file under the control's name.
            this.buSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen.Image")));
            this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSuchen.Location = new System.Drawing.Point(264, 64);
            this.buSuchen.Name = "buSuchen";
            this.buSuchen.Size = new System.Drawing.Size(19, 21);
            this.buSuchen.TabIndex = 2;
            this.buSuchen.TabStop = false;
            // The Tag value "1" tells buSuchen_Click to write into the first text box.
            this.buSuchen.Tag = "1";
            this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
            // 
            // tbArtikelnummer2
            // 
            this.tbArtikelnummer2.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtikelnummer2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelnummer2.Location = new System.Drawing.Point(56, 91);
            this.tbArtikelnummer2.Name = "tbArtikelnummer2";
            this.tbArtikelnummer2.Size = new System.Drawing.Size(208, 21);
            this.tbArtikelnummer2.TabIndex = 2;
            // 
            // buSuchen2
            // 
            this.buSuchen2.CausesValidation = false;
            this.buSuchen2.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen2.Image")));
            this.buSuchen2.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSuchen2.Location = new System.Drawing.Point(264, 91);
            this.buSuchen2.Name = "buSuchen2";
            this.buSuchen2.Size = new System.Drawing.Size(19, 21);
            this.buSuchen2.TabIndex = 1002;
            this.buSuchen2.TabStop = false;
            // With Tag "2", the shared click handler writes the result into the second text box.
            this.buSuchen2.Tag = "2";
            // Both search buttons share one handler and differ only by their Tag.
            this.buSuchen2.Click += new System.EventHandler(this.buSuchen_Click);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(5, 64);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(48, 21);
            this.zephirLabel1.TabIndex = 1003;
            this.zephirLabel1.Text = "Art.Nr.1";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(5, 91);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(48, 21);
            this.zephirLabel2.TabIndex = 1004;
            this.zephirLabel2.Text = "Art.Nr.2";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buXchange
            // 
            this.buXchange.Image = global::WaWi.Properties.Resources.Xchg;
            this.buXchange.Location = new System.Drawing.Point(56, 138);
            this.buXchange.Name = "buXchange";
            this.buXchange.Size = new System.Drawing.Size(23, 23);
            this.buXchange.TabIndex = 3;
            // toolTip is not declared in this class and comes from the ZephirDialog base.
            this.toolTip.SetToolTip(this.buXchange, "Artikelnummern austauschen");
            this.buXchange.UseVisualStyleBackColor = true;
            this.buXchange.Click += new System.EventHandler(this.buXchange_Click);
            // 
            // ArtikelnummerneingabeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(296, 170);
            this.Controls.Add(this.buXchange);
            this.Controls.Add(this.zephirLabel2);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.buSuchen2);
            this.Controls.Add(this.tbArtikelnummer2);
            this.Controls.Add(this.buSuchen);
            this.Controls.Add(this.tbArtikelnummer);
            this.Controls.Add(this.label1);
            this.Name = "ArtikelnummerneingabeDlg";
            this.Text = "Artikelnummer";
            // Each SetChildIndex(…, 0) brings that control to the front, so buXchange, moved last,
            // ends up frontmost in the z-order.
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbArtikelnummer, 0);
            this.Controls.SetChildIndex(this.buSuchen, 0);
            this.Controls.SetChildIndex(this.tbArtikelnummer2, 0);
            this.Controls.SetChildIndex(this.buSuchen2, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.zephirLabel2, 0);
            this.Controls.SetChildIndex(this.buXchange, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void buSuchen_Click(object sender, EventArgs e)
        {
            // The article form opens modally with this dialog as owner and is prefilled with the
            // first box's text. The using block disposes it once a result has been taken.
            using (Artikel.Artikelstamm.ArtikelFormular af = new WaWi.Artikel.Artikelstamm.ArtikelFormular(true, tbArtikelnummer.Text, "", false, true, 0, null))
            {
                // Nothing changes unless the form is closed with OK and a variant was chosen.
                if (af.ShowDialog(this) == DialogResult.OK)
                {
                    if (af.GewählteVariante != null)
                    {
                        Control c = sender as Control;
                        // A sender that is not a control, or a control tagged "1", fills the first
                        // box; any other tag fills the second.
                        if (c == null || c.Tag.ToString() == "1")
                            tbArtikelnummer.Text = af.GewählteVariante.Artikelnummer;
                        else
                            tbArtikelnummer2.Text = af.GewählteVariante.Artikelnummer;
                    }
                }
            }
        }

        /// <summary>
        /// Exchanges the two boxes through a temporary copy of the first, so neither value is lost.
        /// </summary>
        private void buXchange_Click(object sender, EventArgs e)
        {
            string s = tbArtikelnummer.Text;
            tbArtikelnummer.Text = tbArtikelnummer2.Text;
            tbArtikelnummer2.Text = s;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the component container; the base class handles
            // the rest in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generiert

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelnummerneingabeDlg));
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbArtikelnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbArtikelnummer2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buSuchen2 = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buXchange = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(54, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 48);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bitte neue Artikelnummer eingeben:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbArtikelnummer
            // 
            this.tbArtikelnummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtikelnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelnummer.Location = new System.Drawing.Point(56, 64);
            this.tbArtikelnummer.Name = "tbArtikelnummer";
            this.tbArtikelnummer.Size = new System.Drawing.Size(208, 21);
            this.tbArtikelnummer.TabIndex = 1;
            // 
            // buSuchen
            // 
            this.buSuchen.CausesValidation = false;
            this.buSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen.Image")));
            this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSuchen.Location = new System.Drawing.Point(264, 64);
            this.buSuchen.Name = "buSuchen";
            this.buSuchen.Size = new System.Drawing.Size(19, 21);
            this.buSuchen.TabIndex = 2;
            this.buSuchen.TabStop = false;
            this.buSuchen.Tag = "1";
            this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
            // 
            // tbArtikelnummer2
            // 
            this.tbArtikelnummer2.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtikelnummer2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelnummer2.Location = new System.Drawing.Point(56, 91);
            this.tbArtikelnummer2.Name = "tbArtikelnummer2";
            this.tbArtikelnummer2.Size = new System.Drawing.Size(208, 21);
            this.tbArtikelnummer2.TabIndex = 2;
            // 
            // buSuchen2
            // 
            this.buSuchen2.CausesValidation = false;
            this.buSuchen2.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen2.Image")));
            this.buSuchen2.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSuchen2.Location = new System.Drawing.Point(264, 91);
            this.buSuchen2.Name = "buSuchen2";
            this.buSuchen2.Size = new System.Drawing.Size(19, 21);
            this.buSuchen2.TabIndex = 1002;
            this.buSuchen2.TabStop = false;
            this.buSuchen2.Tag = "2";
            this.buSuchen2.Click += new System.EventHandler(this.buSuchen_Click);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(5, 64);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(48, 21);
            this.zephirLabel1.TabIndex = 1003;
            this.zephirLabel1.Text = "Art.Nr.1";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(5, 91);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(48, 21);
            this.zephirLabel2.TabIndex = 1004;
            this.zephirLabel2.Text = "Art.Nr.2";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buXchange
            // 
            this.buXchange.Image = global::WaWi.Properties.Resources.Xchg;
            this.buXchange.Location = new System.Drawing.Point(56, 138);
            this.buXchange.Name = "buXchange";
            this.buXchange.Size = new System.Drawing.Size(23, 23);
            this.buXchange.TabIndex = 3;
            this.toolTip.SetToolTip(this.buXchange, "Artikelnummern austauschen");
            this.buXchange.UseVisualStyleBackColor = true;
            this.buXchange.Click += new System.EventHandler(this.buXchange_Click);
            // 
            // ArtikelnummerneingabeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(296, 170);
            this.Controls.Add(this.buXchange);
            this.Controls.Add(this.zephirLabel2);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.buSuchen2);
            this.Controls.Add(this.tbArtikelnummer2);
            this.Controls.Add(this.buSuchen);
            this.Controls.Add(this.tbArtikelnummer);
            this.Controls.Add(this.label1);
            this.Name = "ArtikelnummerneingabeDlg";
            this.Text = "Artikelnummer";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbArtikelnummer, 0);
            this.Controls.SetChildIndex(this.buSuchen, 0);
            this.Controls.SetChildIndex(this.tbArtikelnummer2, 0);
            this.Controls.SetChildIndex(this.buSuchen2, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.zephirLabel2, 0);
            this.Controls.SetChildIndex(this.buXchange, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
