/*
 * Shows the cost figures and the remark of one technology position in a small read-only panel.
 * DisplayData first blanks the group box through ClearContent and then, for a non-null position,
 * lets InitArbeitsgang fill two labels with machine and labour costs and the rich text box with
 * the position's description. The cost number format is built once in the constructor from the
 * configured decimal places for unit prices.
 */
namespace PPS.Planung.Technologien
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    using DatabaseLibrary;

    using WindowsControlLibrary;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Globalization;
    using PPS;

	public class TechPosDetailInfoPanel : System.Windows.Forms.UserControl
	{
		private PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition pos;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox riBeschreibung;
		private WindowsControlLibrary.BaseControls.ZephirLabel lb1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laBeschreibung;
        private WindowsControlLibrary.BaseControls.ZephirLabel lb2;
        /// <summary>
        /// .NET numeric format string such as "n2", built in the constructor; with 2 decimal
        /// places, 1234.5 is rendered as 1,234.50 (grouping and separators follow the current
        /// culture).
        /// </summary>
        string format = string.Empty;

		public TechPosDetailInfoPanel()
		{
			InitializeComponent();
            // Runs after InitializeComponent, so the format exists before any DisplayData call.
            format = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString();
		}

		public TechPosDetailInfoPanel(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition pos) : this()
		{
			this.pos = pos;
            // Only stores the position and blanks the fields; the values appear once DisplayData
            // is called.
            ClearContent(groupBox1);
		}
		#region Initialisieren 
        /// <summary>
        /// Zu Beginn alle Felder löschen
        /// </summary>
        /// <param name="container"></param>
        public void ClearContent(Control container)
        {
            foreach (Control cont in container.Controls)
            {
                // Labels are blanked except the one named laBeschreibung, which keeps its caption;
                // renaming that control would make its caption disappear. Every other control,
                // including laBeschreibung itself, is searched recursively for children.
                if(cont is ComboBox || cont is TextBox || cont is RichTextBox || (cont is Label && cont.Name != "laBeschreibung"))
                {
                    cont.Text = String.Empty;
                }
                else
                {
                    ClearContent(cont);
                }
            }
        }

        public void DisplayData(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition pos)
        {
            ClearContent(groupBox1);
            if (pos != null)
                InitArbeitsgang(pos);
            else
                ClearContent(groupBox1); 
        }

        private void InitArbeitsgang(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition pos)
        {
            if (pos != null && pos.Arbeitsgang != null)
            {
                // Dereferences Arbeitsgang.Kostenobjekt without a null check, so a work step
                // without a cost object throws here. The currency code is appended directly after
                // the number, with no space between them.
                this.lb1.Text = Sprachtools.Translate("Maschinenkosten") + ": " + pos.Arbeitsgang.Kostenobjekt.KostenTPMasch.ToString(format) + User.Current.Mandant.Währung.WKZ;
                this.lb2.Text = Sprachtools.Translate("Lohnkosten") + ": " + pos.Arbeitsgang.Kostenobjekt.KostenTPLohn.ToString(format) + User.Current.Mandant.Währung.WKZ;
                // BeschreibungRTF may hold plain text, so it is converted first; assigning non-RTF
                // text to the Rtf property would fail.
                this.riBeschreibung.Rtf = Converter.ConvertToRtfIfNot(pos.BeschreibungRTF);
            }
            else
            {
                this.lb1.Text = String.Empty;
                this.lb2.Text = String.Empty;
                this.riBeschreibung.Text = String.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null) 
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Vom Designer generierte Methode
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.riBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.laBeschreibung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lb1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lb2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top 
                | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.lb2);
            this.groupBox1.Controls.Add(this.riBeschreibung);
            this.groupBox1.Controls.Add(this.laBeschreibung);
            this.groupBox1.Controls.Add(this.lb1);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(928, 70);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Information";
            // 
            // riBeschreibung
            // 
            this.riBeschreibung.AcceptsTab = true;
            this.riBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles.Top 
                | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.riBeschreibung.BackColor = System.Drawing.Color.Beige;
            this.riBeschreibung.BilderNichtMöglich = true;
            this.riBeschreibung.HideSelection = false;
            this.riBeschreibung.IsBeschreibung = true;
            this.riBeschreibung.Location = new System.Drawing.Point(410, 16);
            this.riBeschreibung.Maxspeicherplatz = 0;
            this.riBeschreibung.Name = "riBeschreibung";
            this.riBeschreibung.Palette = null;
            this.riBeschreibung.Protected = true;
            this.riBeschreibung.ProtectedSperre = true;
            this.riBeschreibung.ReadOnly = true;
            this.riBeschreibung.Size = new System.Drawing.Size(512, 48);
            this.riBeschreibung.TabIndex = 5;
            this.riBeschreibung.TabStop = false;
            this.riBeschreibung.Text = "";
            // 
            // laBeschreibung
            // 
            this.laBeschreibung.Location = new System.Drawing.Point(320, 16);
            this.laBeschreibung.Name = "laBeschreibung";
            this.laBeschreibung.Size = new System.Drawing.Size(84, 19);
            this.laBeschreibung.TabIndex = 6;
            this.laBeschreibung.Text = "Bemerkung:";
            this.laBeschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lb1
            // 
            this.lb1.Location = new System.Drawing.Point(6, 16);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(308, 19);
            this.lb1.TabIndex = 3;
            this.lb1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb2
            // 
            this.lb2.Location = new System.Drawing.Point(6, 41);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(308, 19);
            this.lb2.TabIndex = 7;
            this.lb2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TechPosDetailInfoPanel
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "TechPosDetailInfoPanel";
            this.Size = new System.Drawing.Size(928, 73);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
