/*
 * Dialog for viewing or editing the long text (Langtext) of a technology position in a rich text
 * editor. The constructor that takes a position applies the article-text font preset, stores the
 * position and loads its Langtext into the editor. When the dialog closes with OK, the editor's
 * RTF is written back into that same position object, which callers can read back through TechPos.
 * SetReadOnly locks the editor and disables OK, so nothing can be written back.
 */
namespace PPS.Planung.Technologien
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using WindowsControlLibrary.Base;
    using Textmodul;
    using WindowsControlLibrary.ZephirEinrichtung;
    using WindowsControlLibrary.Globalization;

    using PPS.Planung.Technologien.PositionenUndCollections;
    using PPS;

	public class TechPosTextAddDlg : WindowsControlLibrary.Base.ZephirDialog
	{
        #region Members

        private GroupBox gbBemerkung;
        private RichTextControl ucRTControl;

        private PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos;

        #endregion

        private System.ComponentModel.IContainer components;

        #region Properties

        /// <summary>
        /// Setzt Control in Read-Only-Modus
        /// </summary>
        public void SetReadOnly()
        {
            // Protecting the editor alone would still let OK write the text back; disabling OK as
            // well prevents any write-back.
            ucRTControl.Protected = true;
            OkButton.Enabled = false;
        }

        /// <summary>
        /// Returns the object passed to the constructor; after OK its Langtext has been changed in
        /// place.
        /// </summary>
        public PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition TechPos
        {
            get { return techPos; }
        }

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Builds only the UI: techPos stays null, so an OK close is cancelled in
        /// TechPosTextAddDlg_Closing.
        /// </summary>
        public TechPosTextAddDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="techPos">Techpos mit bzw. ohne Langtext</param>
        public TechPosTextAddDlg(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos)
        {
            InitializeComponent();

            // The font preset is applied before Init assigns the stored text.
            InitializeSchriftartRTB();
            this.techPos = techPos;
            Init();
        }

        #endregion

        #region Initialisierung

        private void Init()
        {
            this.Text = Sprachtools.Translate("Technologieposition: Langtext");

            // A null or whitespace-only Langtext leaves the editor empty; otherwise the value is
            // assigned as RTF.
            if(techPos.Langtext != null && techPos.Langtext.Trim() != "")
                ucRTControl.Rtf = techPos.Langtext;
            else
                ucRTControl.Rtf = "";
        }

        #region Initialisierung Schriftart
        /// <summary>
        /// Schriftart und -größe wird aus Vorgaben in der Datenbank gesetzt
        /// </summary>
        private void InitializeSchriftartRTB()
        {
            ucRTControl.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
        }

        #endregion

        #endregion

        /// <summary>
        /// Übernimmt bei OK den Langtext in die Technologieposition
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TechPosTextAddDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only OK writes back; any other result leaves the position's Langtext unchanged.
            if (this.DialogResult == DialogResult.OK)
            {
                // Without a position there is nowhere to store the text, so setting e.Cancel keeps
                // the dialog open.
                if(techPos != null)
                    techPos.Langtext = this.ucRTControl.Rtf;
                else
                    e.Cancel = true;
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(TechPosTextAddDlg));

            this.gbBemerkung = new GroupBox();
            this.ucRTControl = new Textmodul.RichTextControl();
            this.gbBemerkung.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBemerkung
            // 
            this.gbBemerkung.Controls.Add(this.ucRTControl);
            this.gbBemerkung.Dock = DockStyle.Fill;
            this.gbBemerkung.Location = new System.Drawing.Point(0, 0);
            this.gbBemerkung.Name = "gbBemerkung";
            this.gbBemerkung.Size = new System.Drawing.Size(777, 335);
            this.gbBemerkung.TabIndex = 1;
            this.gbBemerkung.TabStop = false;
            // 
            // ucRTControl
            // 
            this.ucRTControl.Dock = DockStyle.Fill;
            this.ucRTControl.Location = new System.Drawing.Point(3, 17);
            this.ucRTControl.Name = "ucRTControl";
            this.ucRTControl.Protected = false;
            this.ucRTControl.Size = new System.Drawing.Size(771, 315);
            this.ucRTControl.TabIndex = 0;
            // 
            // TechPosTextAddDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(777, 375);
            this.Controls.Add(this.gbBemerkung);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(783, 400);
            this.Name = "TechPosTextAddDlg";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TechPosTextAddDlg_Closing);
            this.Controls.SetChildIndex(this.gbBemerkung, 0);
            this.gbBemerkung.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
	}
}
