/*
 * Lets the user pick a valuation basis and fills in missing target values for the variants of a
 * count list. Init collects each distinct variant ID whose target value is zero into ListVarID and
 * shows one row per ID. The confirm handler then switches the inventory's valuation basis for the
 * duration of the run, computes the values, and leaves in ListVarID only the IDs that received
 * one. Init must run before OK is clicked, because it supplies the count list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
    public partial class SollwertDialog : Form
    {
        /// <summary>
        /// Maps variant ID to its computed target value; cancelling or answering No leaves it
        /// empty.
        /// </summary>
        public SortedList<int, decimal> ListVarID = new SortedList<int, decimal>();

        public SollwertDialog()
        {
            InitializeComponent();            
        }

        public void Init(Zählliste Zählliste)
        {
            comboBox1.SelectedIndex = 0;
            this.zählliste = Zählliste;

            ListVarID.Clear();
            lvUmlagerungsListe.BeginUpdate();
            ListViewItem listViewItem;
            foreach (InventurVariante Variante in zählliste.Inventurvarianten)
            {   
                // Variants sharing an ID appear once, so IDs 7, 7 and 9, all at zero, yield two
                // rows.
                if (Variante.SollWert == 0 && !ListVarID.ContainsKey(Variante.VariantenID))
                {
                    ListVarID.Add(Variante.VariantenID, 0);

                    listViewItem = lvUmlagerungsListe.Items.Add(Variante.VariantenNummer);
                    listViewItem.SubItems.Add(Variante.VarBezeichnung);
                }
            }
            lvUmlagerungsListe.EndUpdate();
            // OK stays disabled without such a variant, which also ensures Inventurvarianten[0]
            // exists in the handler.
            buOK.Enabled = ListVarID.Count > 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Button2 is the default, so Enter answers No; since buOK carries DialogResult.OK, a
            // modal dialog still closes on No, with ListVarID cleared.
            if (System.Windows.Forms.MessageBox.Show(this, (Sprachtools.Translate("Möchten sie die Inverturwerte wirklich mit der gewählen Methode initialisieren?")), Sprachtools.Translate("Sollwerte initialisieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                Inventur inv = zählliste.Inventurvarianten[0].aktInventur;
                Wertbasis Wertbasis = inv.Wertbasis;
                try
                {
                // Combo index 0 maps to Wertbasis value 1; finally restores the old basis even if
                // a computation throws.
                inv.Wertbasis = (Wertbasis)(comboBox1.SelectedIndex + 1);
                ListVarID.Clear();
                decimal sollwert;
                foreach (InventurVariante Variante in zählliste.Inventurvarianten)
                {
                    if (Variante.SollWert == 0)
                    {
                        if (!ListVarID.ContainsKey(Variante.VariantenID))
                        {
                            sollwert = Variante.SollWert;
                            // Only the first variant per ID computes; an unchanged zero is marked
                            // with decimal.MaxValue, otherwise later zero-valued variants with
                            // that ID copy the result, e.g. 12.5 for ID 7.
                            Variante.ErmittleWertbasis(false);
                            if (sollwert == Variante.SollWert)
                                ListVarID.Add(Variante.VariantenID, decimal.MaxValue);//Markierung, damit es nicht erneut versucht wird
                            else
                                ListVarID.Add(Variante.VariantenID, Variante.SollWert);
                        }
                        else
                        {
                            sollwert = ListVarID[Variante.VariantenID];
                            if (sollwert != decimal.MaxValue)
                                Variante.SollWert = sollwert;
                        }
                    }                    
                }
                // Iterating backwards keeps RemoveAt from shifting entries not yet checked.
                for (int i = ListVarID.Count - 1; i >= 0; i--)
                {
                    if (ListVarID.Values[i] == decimal.MaxValue)
                    {
                        ListVarID.RemoveAt(i);
                    }
                }
                }
                finally { inv.Wertbasis = Wertbasis; }

            }
            else             
                ListVarID.Clear();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ListVarID.Clear();
        }
    }
}
