/*
 * Provides the sales search panel on top of BelegeSuchPanelBase. It keeps one remembered document
 * type per tab: quotes, orders and all documents. Choosing a type in cobBelegTyp switches to its
 * tab and updates that tab's remembered type. Switching tabs restores the type remembered for the
 * new tab, and shows the three quote columns only on the quotes tab. ZuSendung3Modus narrows the
 * combo to delivery notes and picking slips and removes the quotes and orders tabs.
 */
namespace WaWi.Belege.Verkauf
{
    using FiBuModul.Base;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using WaWi.Belege.BaseGUI;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;

    public class VerkaufBelegeSuchPanel : BelegeSuchPanelBase
    {
        private IContainer components;

        public VerkaufBelegeSuchPanel()
        {
            this.InitializeComponent();
            // Without a current user, the panel keeps only its designer layout: the combo stays
            // empty and none of the remembered types are set here.
            if (User.Current == null)
            {
                return;
            }
            // These are the start values that OnTabControlSelectedIndexChanged restores: 1 for the
            // quotes tab, 2 for the orders tab, 3 for the documents tab.
            base.letzterBelegTyp1 = BelegTypenEnum.Angebot;
            base.letzterBelegTyp2 = BelegTypenEnum.Auftrag;
            base.letzterBelegTyp3 = BelegTypenEnum.AlleBelege;
            // All combo filling and the initial selection happen between BeginNoSuche and
            // EndNoSuche, so the pair must stay matched around these steps.
            this.BeginNoSuche();
            this.ucGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
            base.bereich = FiBuModul.Base.WaWiBereich.Verkauf;
            base.AddBelegTyp(BelegTypenEnum.AlleBelege);
            // Only the sales types are sorted, after the AlleBelege entry is added, so AlleBelege
            // stays at the top of the list.
            object[] items = BelegTypenEnum.QuickSortArrayAlphabetisch(BelegTypenEnum.GetVKBelege());
            base.AddRangeBelegTyp(items);
            base.SetBelegTyp(BelegTypenEnum.Auftrag);
            this.EndNoSuche();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl.SuspendLayout();
            this.tabPagePreisanfragen.SuspendLayout();
            this.tabPageBelege.SuspendLayout();
            base.SuspendLayout();
            // 
            // tabPagePreisanfragen
            // 
            this.tabPagePreisanfragen.Text = "Angebote";
            // 
            // tabPageBestellungen
            // 
            this.tabPageBestellungen.Location = new System.Drawing.Point(4, 24);
            this.tabPageBestellungen.Size = new System.Drawing.Size(998, 348);
            this.tabPageBestellungen.Text = "Aufträge";
            // 
            // tabPageBelege
            // 
            this.tabPageBelege.Location = new System.Drawing.Point(4, 24);
            this.tabPageBelege.Size = new System.Drawing.Size(998, 348);
            // 
            // cobBelegTyp
            // 
            this.cobBelegTyp.Location = new System.Drawing.Point(144, 88);
            this.cobBelegTyp.Size = new System.Drawing.Size(226, 23);
            // 
            // lbFirma
            // 
            this.lbFirma.Size = new System.Drawing.Size(43, 15);
            this.lbFirma.Text = "Kunde";
            // 
            // lvPreisanfragen
            // 
            this.lvPreisanfragen.IsVerkauf = true;
            // 
            // lvBestellungen
            // 
            this.lvBestellungen.IsVerkauf = true;
            this.lvBestellungen.Size = new System.Drawing.Size(992, 213);
            // 
            // lvBelege
            // 
            this.lvBelege.IsVerkauf = true;
            this.lvBelege.Size = new System.Drawing.Size(998, 348);
            // 
            // lvFolgeBelege
            // 
            this.lvFolgeBelege.IsVerkauf = true;
            // 
            // VerkaufBelegeSuchPanel
            // 
            this.Name = "VerkaufBelegeSuchPanel";
            this.tabControl.ResumeLayout(false);
            this.tabPagePreisanfragen.ResumeLayout(false);
            this.tabPageBelege.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected override void OnCobBelegTypSelectedIndexChanged()
        {
            // The field belegTyp is updated before the tab switch, so it already holds the new
            // type when the tab changes.
            BelegTypenEnum selectedItem = base.GetBelegTyp();
            this.belegTyp = selectedItem.BelegTyp;
            switch (this.belegTyp)
            {
                case BelegTyp.Angebot:
                    this.tabControl.SelectedTab = this.tabPagePreisanfragen;
                    base.letzterBelegTyp1 = selectedItem;
                    break;

                case BelegTyp.Auftrag:
                // Orders, picking slips and delivery notes share the orders tab, so they share one
                // remembered type; without that tab (ZuSendung3Modus) they go to the documents tab.
                case BelegTyp.Rüstschein when this.tabControl.TabPages.Contains(this.tabPageBestellungen):
                    this.tabControl.SelectedTab = this.tabPageBestellungen;
                    base.letzterBelegTyp2 = selectedItem;
                    break;

                case BelegTyp.Lieferschein when this.tabControl.TabPages.Contains(this.tabPageBestellungen):
                    this.tabControl.SelectedTab = this.tabPageBestellungen;
                    base.letzterBelegTyp2 = selectedItem;
                    break;

                // Catches AlleBelege and every type not matched above. For example, Lieferschein
                // lands here after ZuSendung3Modus because the orders tab is gone, and it is
                // stored in letzterBelegTyp3.
                default:
                    this.tabControl.SelectedTab = this.tabPageBelege;
                    base.letzterBelegTyp3 = selectedItem;
                    break;
            }
        }

        protected override void OnTabControlSelectedIndexChanged()
        {
            if (this.tabControl.SelectedTab == this.tabPagePreisanfragen)
            {
                base.SetBelegTyp(base.letzterBelegTyp1);
            }
            else if (this.tabControl.SelectedTab == this.tabPageBestellungen)
            {
                base.SetBelegTyp(base.letzterBelegTyp2);
            }
            else
            {
                base.SetBelegTyp(base.letzterBelegTyp3);
            }
            // A SpaltenGeschützt value of 1 marks the quote columns as hidden by this method. Only
            // chWiedervorlage's flag is checked, and it stands for all three columns, so they must
            // be hidden and shown together.
            if (this.tabControl.SelectedTab == this.tabPagePreisanfragen)
            {
                if (this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chWiedervorlage.Index] == 1)
                {
                    this.lvPreisanfragen.ShowColumn(this.lvPreisanfragen.chWiedervorlage);
                    this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chWiedervorlage.Index] = 0;
                    this.lvPreisanfragen.ShowColumn(this.lvPreisanfragen.chAngebotsstatus);
                    this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chAngebotsstatus.Index] = 0;
                    this.lvPreisanfragen.ShowColumn(this.lvPreisanfragen.chAuftragschance);
                    this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chAuftragschance.Index] = 0;
                }
            }
            else
            {
                // This runs on every switch to another tab, even when the columns are already
                // hidden. It resets the flags to 1 so the next return to the quotes tab shows the
                // columns again.
                this.lvPreisanfragen.HideColumn(this.lvPreisanfragen.chWiedervorlage);
                this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chWiedervorlage.Index] = 1;
                this.lvPreisanfragen.HideColumn(this.lvPreisanfragen.chAngebotsstatus);
                this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chAngebotsstatus.Index] = 1;
                this.lvPreisanfragen.HideColumn(this.lvPreisanfragen.chAuftragschance);
                this.lvPreisanfragen.SpaltenGeschützt[this.lvPreisanfragen.chAuftragschance.Index] = 1;
            }
        }

        public WindowsControlLibrary.Belege.BelegTyp BelegeTyp
        {
            get
            {
                if (this.cobBelegTyp.SelectedIndex != -1)
                {
                    return ((BelegTypenEnum) this.cobBelegTyp.SelectedItem).BelegTyp;
                }
                // With no selection the result is the value 0 cast to BelegTyp, whether or not a
                // named member has that value.
                return 0;
            }
        }

        /// <summary>
        /// Restricts the panel to delivery notes and picking slips and removes the quotes and
        /// orders tabs, so only the documents tab stays and lists them.
        /// </summary>
        public void ZuSendung3Modus()
        {
            this.cobBelegTyp.Items.Clear();
            this.cobBelegTyp.Items.Add(BelegTypenEnum.Lieferschein);
            this.cobBelegTyp.Items.Add(BelegTypenEnum.Rüstschein);
            // Index 1 (Rüstschein) is chosen only if the setup enables RüstscheinErzeugen and the
            // user's stored "VÜFrsAusgwählt" flag for VerladungÜberführungFormular is true. The
            // flag defaults to false, so otherwise index 0 (Lieferschein) is chosen.
            this.cobBelegTyp.SelectedIndex = (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().RüstscheinErzeugen && User.Current.GetBoolValue(typeof(VerladungÜberführungFormular), "VÜFrsAusgwählt", false)) ? 1 : 0;
            this.tabControl.Controls.Remove(this.tabPagePreisanfragen);
            this.tabControl.Controls.Remove(this.tabPageBestellungen);
        }
    }
}
