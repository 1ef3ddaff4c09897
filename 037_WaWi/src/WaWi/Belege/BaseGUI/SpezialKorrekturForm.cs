/*
 * Offers two one-click correction routines, one for documents and one for article texts, and keeps
 * no state of its own. The document correction runs three BelegKorrektur steps around a temporary
 * table: create it, evaluate, drop it. The article-text button calls
 * ArtikelTextKorrektur.Duplikator directly.
 */
using System;
using System.ComponentModel;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;

namespace WaWi.Belege.BaseGUI
{
    /// <summary>
    /// Summary description for SpezialKorrekturForm.
    /// </summary>
    public class SpezialKorrekturForm : ZephirBaseWindow
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buLS_RE_Korrektur;
        private Button buArtikelText;

        public SpezialKorrekturForm(HandBuchTyp handBuchTyp)
            : base(handBuchTyp)
        {
            InitializeComponent();
        }

        private void buLS_RE_Korrektur_Click(object sender, EventArgs e)
        {
            // Auswertung needs the temporary table, so the steps must stay in this order; a -1
            // from creating it ends the click before Auswertung and before the drop.
            if (BelegKorrektur.CreateTempTable_Belege() == -1)
                return;

            BelegKorrektur.Auswertung();

            BelegKorrektur.DropTempTable_Belege();
        }

        private void buArtikelText_Click(object sender, EventArgs e)
        {
            ArtikelTextKorrektur.Duplikator();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            buLS_RE_Korrektur = new Button();
            buArtikelText = new Button();
            SuspendLayout();
            // 
            // buLS_RE_Korrektur
            // 
            buLS_RE_Korrektur.Location = new System.Drawing.Point(26, 36);
            buLS_RE_Korrektur.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            buLS_RE_Korrektur.Name = "buLS_RE_Korrektur";
            buLS_RE_Korrektur.Size = new System.Drawing.Size(533, 27);
            buLS_RE_Korrektur.TabIndex = 0;
            buLS_RE_Korrektur.Text = "Komplett in RE überführte LS korrigieren";
            buLS_RE_Korrektur.UseVisualStyleBackColor = true;
            buLS_RE_Korrektur.Click += buLS_RE_Korrektur_Click;
            // 
            // buArtikelText
            // 
            buArtikelText.Location = new System.Drawing.Point(26, 69);
            buArtikelText.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            buArtikelText.Name = "buArtikelText";
            buArtikelText.Size = new System.Drawing.Size(533, 27);
            buArtikelText.TabIndex = 1;
            buArtikelText.Text = "Mehrfache Kurz- und Langtext-Referenzen für Artikel auflösen";
            buArtikelText.UseVisualStyleBackColor = true;
            buArtikelText.Click += buArtikelText_Click;
            // 
            // SpezialKorrekturForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(584, 362);
            Controls.Add(buArtikelText);
            Controls.Add(buLS_RE_Korrektur);
            Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            MinimumSize = new System.Drawing.Size(600, 400);
            Name = "SpezialKorrekturForm";
            Text = "Spezialkorrekturformular";
            ResumeLayout(false);
        }
        #endregion
    }
}
