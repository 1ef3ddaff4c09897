/*
 * Lets the user edit a business partner's tax regulation and taxpayer type and, for partners that
 * are not customers, three withholding-tax exemption flags. The constructor fills both combo boxes
 * and the list from the partner, tagging each row with its SchlüsselArt. OnClosing blocks an OK
 * close when validation fails, and OnClosed then writes the edited values back into the partner
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Geschäftspartner
{
    public partial class QuellenSteuerGeschäftspartnerDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Partner being edited; OnClosed changes it in place, so the caller sees the edits through
        /// its own reference.
        /// </summary>
        public Geschäftspartner gp;
        private User user;
        private bool istLoading;
        private bool istVerkauf;

        public QuellenSteuerGeschäftspartnerDialog(Geschäftspartner GP)
        {
            InitializeComponent();

            // Without a current user the constructor stops after designer setup, so the combo
            // boxes and the list stay empty and gp stays null.
            if (User.Current == null)
                return;

            this.istLoading = true;

            gp = GP;
            user = User.Current;

            this.cobSteuerregelung.Items.AddRange(Steuerregelung.GetValues());
            this.cobSteuerzahlerTyp.Items.AddRange(SteuerzahlerTyp.GetValues());

            // The selected index is taken directly from the ID, so the order of GetValues must
            // match the IDs: a regulation with ID 2 selects the third entry. OnClosed uses the
            // same mapping in reverse.
            this.cobSteuerregelung.SelectedIndex = gp.Steuerregelung.ID;
            this.cobSteuerzahlerTyp.SelectedIndex = gp.SteuerzahlerTyp.ID;

            // Customers (Kunden) get a read-only list; every other partner type gets editable
            // exemption checkboxes.
            this.istVerkauf = gp is Kunden;

            List<ListViewItem> its = new List<ListViewItem>();

            if (istVerkauf)
            {
                // Without checkboxes, customer rows cannot be ticked; the three withholding-tax
                // kinds show Ø instead.
                lvBefreiung.Protected = true;
                lvBefreiung.CheckBoxes = false;

                foreach (SchlüsselArt sa in SchlüsselArt.GetValues(SchlüsselArt.NullSchlüssel.ID, SchlüsselArt.Quellensteuerindex))
                {
                    // One empty string per column creates every subitem up front, so both column
                    // indexes used below are valid.
                    ListViewItem lvi = new ListViewItem(new string[lvBefreiung.Columns.Count]);
                    lvi.SubItems[this.chQStArt.Index].Text = sa.Bezeichnung;

                    if (sa.ID == SchlüsselArt.QuellensteuerGewinn.ID)
                        lvi.SubItems[this.chBefreit.Index].Text = "Ø";
                    else if (sa.ID == SchlüsselArt.QuellensteuerMwSt.ID)
                        lvi.SubItems[this.chBefreit.Index].Text = "Ø";
                    else if (sa.ID == SchlüsselArt.QuellensteuerGwSt.ID)
                        lvi.SubItems[this.chBefreit.Index].Text = "Ø";

                    // The tag lets OnClosed map each row back to its tax kind, whatever the row
                    // order.
                    lvi.Tag = sa;

                    its.Add(lvi);
                }
            }
            else
            {
                foreach (SchlüsselArt sa in SchlüsselArt.GetValues(SchlüsselArt.NullSchlüssel.ID, SchlüsselArt.Quellensteuerindex))
                {
                    ListViewItem lvi = new ListViewItem(new string[lvBefreiung.Columns.Count]);
                    lvi.SubItems[this.chQStArt.Index].Text = sa.Bezeichnung;

                    // Only these three kinds have a flag on the partner; other kinds stay
                    // unchecked and are ignored on save.
                    if (sa.ID == SchlüsselArt.QuellensteuerGewinn.ID)
                        lvi.Checked = gp.QStGewinnBefreit;
                    else if (sa.ID == SchlüsselArt.QuellensteuerMwSt.ID)
                        lvi.Checked = gp.QStMwStBefreit;
                    else if (sa.ID == SchlüsselArt.QuellensteuerGwSt.ID)
                        lvi.Checked = gp.QStGwStBefreit;

                    lvi.Tag = sa;

                    its.Add(lvi);
                }
            }

            this.lvBefreiung.Items.AddRange(its.ToArray());

            this.istLoading = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (this.DialogResult == DialogResult.OK)
            {
                gp.Steuerregelung = Steuerregelung.GetByID(this.cobSteuerregelung.SelectedIndex);
                gp.SteuerzahlerTyp = SteuerzahlerTyp.GetByID(this.cobSteuerzahlerTyp.SelectedIndex);

                // Customers keep their exemption flags untouched, because their list is
                // display-only.
                if (!istVerkauf)
                {
                    foreach (ListViewItem lvi in this.lvBefreiung.Items)
                    {
                        if (((SchlüsselArt)lvi.Tag).ID == SchlüsselArt.QuellensteuerGewinn.ID)
                            gp.QStGewinnBefreit = lvi.Checked;
                        else if (((SchlüsselArt)lvi.Tag).ID == SchlüsselArt.QuellensteuerMwSt.ID)
                            gp.QStMwStBefreit = lvi.Checked;
                        else if (((SchlüsselArt)lvi.Tag).ID == SchlüsselArt.QuellensteuerGwSt.ID)
                            gp.QStGwStBefreit = lvi.Checked;
                    }
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps the dialog open on invalid input, so OnClosed never writes values
            // that failed validation; base.OnClosing is skipped in that case.
            if (this.DialogResult == DialogResult.OK)
                if (!this.ValidateAllControls(this))
                {
                    e.Cancel = true;
                    return;
                }
            base.OnClosing(e);
        }
    }
}
