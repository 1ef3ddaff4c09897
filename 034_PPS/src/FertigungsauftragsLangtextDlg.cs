/*
 * Dialog for editing a Fertigungsauftrag's multilingual long text in a MehrsprachenTextTab. The
 * constructor gives the tab the current user and the order's LangText, and a click on the OK
 * button makes the tab save through Speichern.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;

namespace PPS
{
	///<summary>Dialog für den Langtext eines Fertigungsauftrags</summary>
	public class FertigungsauftragsLangtextDlg : FenvitoDialog
	{
        /// <summary>Erforderliche Designervariable.</summary>
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabSprachenlangtext;

        ///<summary>Konstruktor</summary>
        public FertigungsauftragsLangtextDlg(Fertigungsaufträge.Fertigungsauftrag fap)
        {
			InitializeComponent();
			// Assigned before InitBase, so the tab already has its user when the text is bound.
			tabSprachenlangtext.User = User.Current;
			InitBase(fap);
		}

        ///<summary>InitBase</summary>
		private void InitBase(Fertigungsaufträge.Fertigungsauftrag aktfertigungsauftrag)
		{
			if(aktfertigungsauftrag.LangText == null)
			{
				tabSprachenlangtext.MehrsprachenText = aktfertigungsauftrag.LangText;
			}
			else
			{
                tabSprachenlangtext.MehrsprachenText = aktfertigungsauftrag.LangText;
			}
			// Saving is tied only to the OK button's Click, so closing the dialog any other way
			// does not call Speichern.
			OkButton.Click += new EventHandler(tmpok_Click);
		}

        ///<summary>tmpok_Click</summary>
		private void tmpok_Click(object sender, EventArgs e)
		{
			tabSprachenlangtext.Speichern();
		}

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Bereinigen der verwendeten Ressourcen.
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

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FertigungsauftragsLangtextDlg));
            this.tabSprachenlangtext = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.SuspendLayout();
            // 
            // tabSprachenlangtext
            // 
            this.tabSprachenlangtext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenlangtext.ControlGuid = new System.Guid("b49c58e5-3b76-4980-a0e6-2f7542a4df9a");
            this.tabSprachenlangtext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenlangtext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenlangtext.Location = new System.Drawing.Point(0, 0);
            this.tabSprachenlangtext.MehrsprachenText = null;
            this.tabSprachenlangtext.Name = "tabSprachenlangtext";
            this.tabSprachenlangtext.Protected = false;
            this.tabSprachenlangtext.SelectedIndex = 0;
            this.tabSprachenlangtext.Size = new System.Drawing.Size(739, 249);
            this.tabSprachenlangtext.TabIndex = 0;
            this.tabSprachenlangtext.Text = "MehrsprachenTextTab";
            this.tabSprachenlangtext.User = null;
            // 
            // FertigungsauftragsLangtextDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(739, 289);
            this.Controls.Add(this.tabSprachenlangtext);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FertigungsauftragsLangtextDlg";
            this.Text = "Bemerkungen";
            this.Controls.SetChildIndex(this.tabSprachenlangtext, 0);
            this.ResumeLayout(false);
        }
        #endregion Vom Windows Form-Designer generierter Code
	}
}
