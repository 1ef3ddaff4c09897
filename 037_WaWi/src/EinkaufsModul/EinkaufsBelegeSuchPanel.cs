/*
 * Sets up a purchasing document search panel that only offers suppliers as business partners and
 * lists purchasing document types. It then keeps the selected document type and the selected tab
 * in step, in both directions. The resubmission column of the price-inquiry list view is present
 * only while the price-inquiry tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EinkaufsModul
{
    public partial class EinkaufsBelegeSuchPanel : BelegeModul.BelegeSuchPanelBase
    {
        #region Konstruktor
        public EinkaufsBelegeSuchPanel()
        {
            InitializeComponent();
            // The setup steps sit between BeginNoSuche and EndNoSuche, which are called as a pair,
            // so any new initialisation belongs inside that pair.
            this.BeginNoSuche();
            // Nur Lieferant kann gewählt werden.
            this.ucGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
            // Welcher Bereich in Beziehung mit der Komponente steht.
            this.bereich = FiBuModul.Base.WaWiBereich.Einkauf;
            // Belegttyp
            this.AddBelegTyp(BelegeModul.BelegTypenEnum.AlleBelege);
            // Added after the all-documents entry, so that entry comes before the alphabetically
            // sorted purchasing types.
            this.AddRangeBelegTyp(BelegeModul.BelegTypenEnum.QuickSortArrayAlphabetisch(BelegeModul.BelegTypenEnum.GetEKBelege()));
            // Orders are the initial selection, matching the orders tab in the tab handler.
            this.SetBelegTyp(BelegeModul.BelegTypenEnum.Bestellung);
            this.EndNoSuche();
        }
        #endregion

        #region Implementierung: SuchPanelBase
        /// <summary>
        /// Setzt den Belegtyp passend zur gewählten Registerkarte.
        /// </summary>
        protected override void OnTabControlSelectedIndexChanged()
        {
            if (this.tabControl.SelectedTab == this.tabPageBestellungen)
            {
                this.SetBelegTyp(BelegeModul.BelegTypenEnum.Bestellung);
            }
            else if (this.tabControl.SelectedTab == this.tabPagePreisanfragen)
            {
                this.SetBelegTyp(BelegeModul.BelegTypenEnum.Preisanfrage);
            }
            else
            {
                // Any other tab, such as the general documents tab, falls back to all documents.
                this.SetBelegTyp(BelegeModul.BelegTypenEnum.AlleBelege);
            }
            if (this.tabControl.SelectedTab == this.tabPagePreisanfragen)
            {
                // An Index of -1 means the column is not in the list view yet, so the check keeps
                // it from being added twice.
                if (this.lvPreisanfragen.chWiedervorlage.Index == -1)
                {
                    this.lvPreisanfragen.Columns.Add(this.lvPreisanfragen.chWiedervorlage);
                }
            }
            else
            {
                this.lvPreisanfragen.Columns.Remove(this.lvPreisanfragen.chWiedervorlage);
            }
        }
        /// <summary>
        /// Diese Methode wird aufgerufen, wenn der Belegtyp gewechselt worden ist.
        /// </summary>
        protected override void OnCobBelegTypSelectedIndexChanged()
        {
            // The type is stored in the field before the matching tab is selected.
            this.belegTyp = GetBelegTyp().BelegTyp;
            switch (GetBelegTyp().BelegTyp)
            {
                case BelegeModul.BelegTyp.Preisanfrage:
                    {
                        this.tabControl.SelectedTab = this.tabPagePreisanfragen;
                        break;
                    }
                // All three order variants open the same orders tab, so BestellungPackliste also
                // lands on tabPageBestellungen.
                case BelegeModul.BelegTyp.Bestellung:
                case BelegeModul.BelegTyp.BestellungMuster:
                case BelegeModul.BelegTyp.BestellungPackliste:
                    {
                        this.tabControl.SelectedTab = this.tabPageBestellungen;
                        break;
                    }
                // Every other type, including AlleBelege, shows the general documents tab.
                default:
                    {
                        this.tabControl.SelectedTab = tabPageBelege;
                        break;
                    }
            }
        }
        #endregion
    }
}
