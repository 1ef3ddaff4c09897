/*
 * Sets up the purchasing document search panel for suppliers. The panel offers an all-documents
 * entry and every purchase document type in alphabetical order, with Bestellung selected by
 * default. Each of three tabs remembers the last type chosen for it. Choosing a type switches to
 * its tab, and switching tabs restores that tab's type. The Wiedervorlage column of the
 * price-request list shows only on its own tab, and a hidden button moves focus to the current
 * tab's list.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using WindowsControlLibrary.BaseControls.ListViewControl;

using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;



namespace WaWi.Belege.Einkauf
{
	public class EinkaufsBelegeSuchPanel : BaseGUI.BelegeSuchPanelBase
	{
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button1;

		public EinkaufsBelegeSuchPanel()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
           
            // Without a current user, the panel keeps only its designer layout and none of the
            // setup below runs.
            if (User.Current == null)
                return;              
            // These are the starting types for each tab: price requests, orders, and all documents
            // on the general tab.
            letzterBelegTyp1 = BelegTypenEnum.Preisanfrage;
            letzterBelegTyp2 = BelegTypenEnum.Bestellung;
            letzterBelegTyp3 = BelegTypenEnum.AlleBelege;
            // The type list and the default selection are changed only between BeginNoSuche and
            // EndNoSuche, which stay paired around this setup.
            BeginNoSuche();
            this.ucGeschäftspartner.GeschäftspartnerTyp=GeschäftspartnerTyp.Lieferant;            
            this.bereich = WaWiBereich.Einkauf;
            AddBelegTyp(BelegTypenEnum.AlleBelege);
            this.AddRangeBelegTyp(BelegTypenEnum.QuickSortArrayAlphabetisch(BelegTypenEnum.GetEKBelege()));
            SetBelegTyp(BelegTypenEnum.Bestellung);//legt fest welche Belege standardmäßig gesucht werden

            
            EndNoSuche();
        }

        

        /// <summary>
        /// Stores the chosen type in the slot of its tab: EK_Preisanfrage goes to the price-request
        /// tab, EK_Bestellung, EK_Auftragsbestätigung and EK_Aviso go to the orders tab, and all
        /// other types go to the general tab.
        /// </summary>
        protected override void OnCobBelegTypSelectedIndexChanged()
        {
            BelegTypenEnum bet=this.GetBelegTyp();
            this.belegTyp = bet.BelegTyp;
            switch (this.belegTyp)
            {
                case BelegTyp.EK_Preisanfrage:
                    this.tabControl.SelectedTab = this.tabPagePreisanfragen;
                    letzterBelegTyp1 = bet;
                    break;

                case BelegTyp.EK_Bestellung:
                case BelegTyp.EK_Auftragsbestätigung:
                    this.tabControl.SelectedTab = this.tabPageBestellungen;
                    letzterBelegTyp2 = bet;
                    break;
                case BelegTyp.EK_Aviso:
                    this.tabControl.SelectedTab = this.tabPageBestellungen;
                    letzterBelegTyp2 = bet;
                    break;
                default:
                    this.tabControl.SelectedTab = this.tabPageBelege;
                    letzterBelegTyp3 = bet;
                    break;
            }
            
            
        }
        /// <summary>
        /// Restores the type last remembered for the newly selected tab, then shows or hides the
        /// Wiedervorlage column.
        /// </summary>
        protected override void OnTabControlSelectedIndexChanged()
        {
            
            if (this.tabControl.SelectedTab == this.tabPagePreisanfragen)
            {
                SetBelegTyp(letzterBelegTyp1);                                    
            }
            else if (this.tabControl.SelectedTab == this.tabPageBestellungen)
            {
                SetBelegTyp(letzterBelegTyp2);  
            }
            else
            {
                SetBelegTyp(letzterBelegTyp3);
            }
            
            
            if (this.tabControl.SelectedTab == this.tabPagePreisanfragen)
            {
                // A flag of 1 marks a column this handler hid, so the column is shown again only
                // after being hidden here, and the flag is then cleared.
                if (this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chWiedervorlage.Index] == 1)
                {
                    this.lvPreisanfragen.ShowColumn(this.lvPreisanfragen.chWiedervorlage);
                    this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chWiedervorlage.Index] = 0;
                }                
            }
            else
            {
                this.lvPreisanfragen.HideColumn(this.lvPreisanfragen.chWiedervorlage);
                this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chWiedervorlage.Index] = 1;
            }
            
        }

        /// <summary>
        /// On the orders tab, the follow-up list keeps focus only if it has a selection and is
        /// already active; otherwise the orders list gets focus. Every branch selects the list's
        /// first item.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            if (this.tabControl.SelectedTab == this.tabPagePreisanfragen)
            {
                //set focus to ListView
                this.lvPreisanfragen.Focus();
                this.lvPreisanfragen.Items[0].Selected = true;
                this.lvPreisanfragen.Select();
            }
            else if (this.tabControl.SelectedTab == this.tabPageBestellungen)
            {
                if (this.lvFolgeBelege.SelectedItems.Count != 0 && this.ActiveControl == this.lvFolgeBelege)
                {
                    this.lvFolgeBelege.Focus();
                    this.lvFolgeBelege.Items[0].Selected = true;
                    this.lvFolgeBelege.Select();
                }
                else
                {
                    //set focus to ListView
                    this.lvBestellungen.Focus();
                    this.lvBestellungen.Items[0].Selected = true;
                    this.lvBestellungen.Select();
                }
               
            }
            else
            {
                //set focus to ListView
                this.lvBelege.Focus();
                this.lvBelege.Items[0].Selected = true;
                this.lvBelege.Select();
            }
        }
#region Vom Designer_Hier_Abfall
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit dispose, and the base class
			// runs in both cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.button1 = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();            
            this.tabPagePreisanfragen.SuspendLayout();
            this.tabPageBelege.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPagePreisanfragen
            // 
            this.tabPagePreisanfragen.Controls.Add(this.button1);
            this.tabPagePreisanfragen.Controls.SetChildIndex(this.lvPreisanfragen, 0);
            this.tabPagePreisanfragen.Controls.SetChildIndex(this.button1, 0);
            // 
            // cobBelegTyp
            // 
            this.cobBelegTyp.Size = new System.Drawing.Size(227, 23);

            // 
            // lbFirma
            // 
            this.lbFirma.Size = new System.Drawing.Size(55, 15);
            this.lbFirma.Text = "Lieferant";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(903, 301);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // EinkaufsBelegeSuchPanel
            // 
            this.Name = "EinkaufsBelegeSuchPanel";
            this.tabControl.ResumeLayout(false);            
            this.tabPagePreisanfragen.ResumeLayout(false);
            this.tabPageBelege.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
#endregion
    }
}
