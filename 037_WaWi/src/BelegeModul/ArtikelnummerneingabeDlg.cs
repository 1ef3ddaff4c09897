/*
 * Shows a small modal dialog that asks for an article number, prefilled with a given value, and
 * reads the result back through Artikelnummer after it closes. A small search button opens the
 * article form and copies the number of the chosen variant into the text field. The constructors
 * build two different layouts. The first uses InitializeComponent, which gives a narrow window.
 * The second uses InitializeComponent2, which gives a wider window with a caller-supplied label,
 * and it relabels the base dialog's OK and cancel buttons as a yes/no question. Both constructors
 * must build the controls before they touch label1 or tbArtikelnummer, because those fields are
 * only created inside the init methods.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;


namespace BelegeModul 
{	
	/// <summary>
	/// Eingabefenster für eine Artikelnummer.
	/// </summary>
    public class ArtikelnummerneingabeDlg : ZephirDialog
    {
        #region Windows Form Designer generated code    
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ZephirLabel label1;
        private ZephirTextBox tbArtikelnummer;
        private ZephirButton buSuchen;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the narrow layout. The search button starts at x=224, which is 16+208, so it sits
        /// flush against the right edge of the text box. CausesValidation=false means clicking it
        /// does not first validate the text box, and TabStop=false keeps it out of the tab order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelnummerneingabeDlg));
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbArtikelnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(272, 48);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bitte neue Artikelnummer eingeben:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbArtikelnummer
            // 
            this.tbArtikelnummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtikelnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelnummer.Location = new System.Drawing.Point(16, 64);
            this.tbArtikelnummer.Name = "tbArtikelnummer";
            this.tbArtikelnummer.Size = new System.Drawing.Size(208, 21);
            this.tbArtikelnummer.TabIndex = 1;
            // 
            // buSuchen
            // 
            this.buSuchen.CausesValidation = false;
            this.buSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen.Image")));
            this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSuchen.Location = new System.Drawing.Point(224, 64);
            this.buSuchen.Name = "buSuchen";
            this.buSuchen.Size = new System.Drawing.Size(19, 21);
            this.buSuchen.TabIndex = 2;
            this.buSuchen.TabStop = false;
            this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
            // 
            // ArtikelnummerneingabeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(290, 135);
            this.Controls.Add(this.buSuchen);
            this.Controls.Add(this.tbArtikelnummer);
            this.Controls.Add(this.label1);
            this.Name = "ArtikelnummerneingabeDlg";
            this.Text = "Artikelnummer";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbArtikelnummer, 0);
            this.Controls.SetChildIndex(this.buSuchen, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Gibt die in das Textfeld eingegebene Artikelnummer zurück.
        /// </summary>
        /// <returns></returns>
        public string Artikelnummer
        {
            get
            {
                // Returns the raw text as typed, which may be empty and is not trimmed.
                return tbArtikelnummer.Text;
            }
        }

        /// <summary>
        /// Konstruktor für Aufruf im Standardmodus.
        /// </summary>
        /// <param name="artikelnummer">Artikelnummer.</param>
        public ArtikelnummerneingabeDlg(string artikelnummer, bool wiederholung) 
        {
            InitializeComponent();
        
            if (wiederholung)
            {
                // Prefixes a notice and passes the designer prompt as the argument for {0}, so the
                // original request stays on the second line of the label.
                label1.Text=Sprachtools.Translate("Die Artikelnummer war bereits vergeben.\r\n{0}", label1.Text);
            }

            tbArtikelnummer.Text=artikelnummer;
        }

        /// <summary>
        /// Builds the wide yes/no variant of the dialog, which asks whether the user's entry should
        /// replace alteNummer.
        /// </summary>
        public ArtikelnummerneingabeDlg(string alteNummer, bool wiederholung, string label)
        {
            InitializeComponent2();

            if (wiederholung)
            {
                // Unlike the first constructor, this replaces the default prompt entirely instead
                // of prefixing it.
                label1.Text = Sprachtools.Translate("Die Nummer war bereits vergeben. Bitte neue Nummer eingeben:");
            }

            // Puts the caller's text on top: with label "X" and no repetition, the result is
            // "X\r\nBitte neue Artikelnummer eingeben:".
            label1.Text = label + "\r\n" + label1.Text;
            tbArtikelnummer.Text = alteNummer;
            this.Text = "Artikel " + alteNummer;

            base.OkButton.Text = "Ja (Benutzereingabe verwenden)";
            // Widens the OK button by 200 px and moves it 200 px left, so its right edge stays
            // put: at X=300 and width 75 it becomes X=100 and width 275, still ending at 375.
            base.OkButton.Size = new Size(base.OkButton.Size.Width + 200, base.OkButton.Size.Height);
            base.OkButton.Location = new Point(base.OkButton.Location.X - 200, base.OkButton.Location.Y);
            base.AbbrechenButton.Text = "Nein";

        }

        /// <summary>
        /// Builds the same controls as InitializeComponent on a 440-pixel-wide window. The taller
        /// label leaves room for the caller's line plus the prompt.
        /// </summary>
        private void InitializeComponent2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelnummerneingabeDlg));
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbArtikelnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(432, 72);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bitte neue Artikelnummer eingeben:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbArtikelnummer
            // 
            this.tbArtikelnummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtikelnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelnummer.Location = new System.Drawing.Point(8, 88);
            this.tbArtikelnummer.Name = "tbArtikelnummer";
            // The 408-pixel width ends at 8+408=416, where the search button begins.
            this.tbArtikelnummer.Size = new System.Drawing.Size(408, 21);
            this.tbArtikelnummer.TabIndex = 1;
            // 
            // buSuchen
            // 
            this.buSuchen.CausesValidation = false;
            this.buSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen.Image")));
            this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSuchen.Location = new System.Drawing.Point(416, 88);
            this.buSuchen.Name = "buSuchen";
            this.buSuchen.Size = new System.Drawing.Size(19, 21);
            this.buSuchen.TabIndex = 2;
            this.buSuchen.TabStop = false;
            this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
            // 
            // ArtikelnummerneingabeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(440, 155);
            this.Controls.Add(this.buSuchen);
            this.Controls.Add(this.tbArtikelnummer);
            this.Controls.Add(this.label1);
            this.Name = "ArtikelnummerneingabeDlg";
            this.Text = "Artikelnummer";
            // Each call moves its control to the front, so after the three calls buSuchen is
            // frontmost, then tbArtikelnummer, then label1.
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbArtikelnummer, 0);
            this.Controls.SetChildIndex(this.buSuchen, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        } 

        /// <summary>
        /// Startet die Artikelsuche.
        /// </summary>
        private void buSuchen_Click(object sender, System.EventArgs e)
        {
            // Opens the article form using the current text as the search value.
            ArtikelModul.ArtikelFormular dlg=new ArtikelModul.ArtikelFormular(true, tbArtikelnummer.Text, "", false, true, 0, null);
            // The field is overwritten only when the form closed with OK and a variant was
            // actually chosen; otherwise the typed text stays.
            if (dlg.ShowDialog()==DialogResult.OK && dlg.GewählteVariante!=null)
            {
                tbArtikelnummer.Text=dlg.GewählteVariante.Artikelnummer;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released here.
            dlg.Dispose();
        }
	}
}
