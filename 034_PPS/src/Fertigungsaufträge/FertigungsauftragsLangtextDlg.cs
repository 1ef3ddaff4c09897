/*
 * Shows a dialog for editing the multilingual long text of a production order in a language tab
 * control. The constructor builds the controls, sets the article-text font and the current user,
 * and loads the order's text. Clicking OK saves the tab's contents.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragsLangtextDlg : ZephirDialog
	{
        private MehrsprachenTextTab tabSprachenlangtext;
        private IContainer components;

		public FertigungsauftragsLangtextDlg(Fertigungsauftrag fap)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            tabSprachenlangtext.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
			tabSprachenlangtext.User = User.Current;
            InitBase(fap);
        }

        private void InitBase(Fertigungsauftrag aktfertigungsauftrag)
        {
            if (aktfertigungsauftrag.LangText == null)
            {
                // The property is read only for its getter's effect, and the result is discarded.
                // LangText is then read again in the next line.
                _ = aktfertigungsauftrag.Technologie;
                tabSprachenlangtext.MehrsprachenText = aktfertigungsauftrag.LangText;
            }
            else
            {
                tabSprachenlangtext.MehrsprachenText = aktfertigungsauftrag.LangText;
            }

            // The handler is attached once per dialog instance, when the text is loaded.
            OkButton.Click += tmpok_Click;
        }

        private void tmpok_Click(object sender, System.EventArgs e)
        {
            // Saving happens here through the tab control itself, not through the order object
            // passed to the constructor.
            tabSprachenlangtext.Speichern();
        }

        protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FertigungsauftragsLangtextDlg));
            tabSprachenlangtext = new MehrsprachenTextTab();
            SuspendLayout();
            // 
            // tabSprachenlangtext
            // 
            tabSprachenlangtext.Appearance = TabAppearance.FlatButtons;
            tabSprachenlangtext.ControlGuid = new System.Guid("b49c58e5-3b76-4980-a0e6-2f7542a4df9a");
            tabSprachenlangtext.Dock = DockStyle.Fill;
            tabSprachenlangtext.ItemSize = new System.Drawing.Size(52, 18);
            tabSprachenlangtext.Location = new System.Drawing.Point(0, 0);
            tabSprachenlangtext.MehrsprachenText = null;
            tabSprachenlangtext.Name = "tabSprachenlangtext";
            tabSprachenlangtext.Protected = false;
            tabSprachenlangtext.SelectedIndex = 0;
            tabSprachenlangtext.Size = new System.Drawing.Size(739, 249);
            tabSprachenlangtext.TabIndex = 0;
            tabSprachenlangtext.Text = "MehrsprachenTextTab";
            tabSprachenlangtext.User = null;
            // 
            // FertigungsauftragsLangtextDlg
            // 
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(739, 289);
            Controls.Add(tabSprachenlangtext);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FertigungsauftragsLangtextDlg";
            this.Text = "Bemerkungen";
            Controls.SetChildIndex(tabSprachenlangtext, 0);
            ResumeLayout(false);

        }
        #endregion
    }
}
