/*
 * Shows a list of LagerEinzelobjekt entries, lets the user pick one and returns the pick through
 * Selected. The constructor hands the form to the current user's GetWindowValuesEx, adjusts the
 * header label, fills one list row per object and defaults the choice to the first object.
 * Changing the list selection updates that choice, and closing the form calls SetWindowValuesEx.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;

namespace LagerModul {
    public partial class LeoPopupForm : Form {
        public LeoPopupForm(LEOList leos, bool showLabel) {
            InitializeComponent();

            // With no current user the form stays empty and Selected returns null.
            if (Benutzerverwaltung.User.Current == null)
                return;

            bool noMaximizeBox = false;
            bool noMinimizeBox = false;
            bool noControlBox = false;

            Benutzerverwaltung.User.Current.GetWindowValuesEx(this.GetType().FullName, this, true, ref noMaximizeBox, ref noMinimizeBox, ref noControlBox);
            
            // The label shows the real count, such as "Es wurden 3 Lagerobjekte …".
            if (showLabel) {
                label2.Text = "Es wurden " + leos.Count + " Lagerobjekte mit den gleichen Werten gefunden. Bitte wählen Sie ein Objekt zur Anzeige aus!";
            } else {
                label2.Visible = false;
                // The list is moved up to take the hidden label's space while its bottom edge
                // stays put: with Top 27 and Height 309, newTop is 22, Top becomes 5 and Height
                // becomes 331.
                int newTop = lvLeos.Top - 5;
                lvLeos.Top = 5;
                lvLeos.Height = lvLeos.Height + newTop;
            }

            Leos = leos;

            SetLvItems();
            lvLeos.Focus();
            // Expects leos to hold at least one element; the first one is the result unless the
            // user selects another row.
            Leo = Leos[0];
            lvLeos.SelectPrevItem();
        }

        private void SetLvItems() {
            DatabaseLibrary.DB_Connection VBConnection = Benutzerverwaltung.User.Current.Datenbankverbindung;

            foreach (LagerEinzelobjekt leo in Leos) {
                ListViewItem item = new ListViewItem();
                item.SubItems.Clear();
                // An empty storage-place name falls back to the name of the storage location that
                // the place belongs to.
                if (VBConnection.gettext("SELECT aBez FROM lagerplatz WHERE LagerplatzID=" + leo.LagerplatzID) == "") {
                    item.SubItems[0].Text = VBConnection.gettext("SELECT lo.aBez FROM lagerort lo JOIN lagerplatz lp ON lp.LagerortID = lo.LagerortID WHERE LagerplatzID=" + leo.LagerplatzID);
                } else {
                    item.SubItems[0].Text = VBConnection.gettext("SELECT aBez FROM lagerplatz WHERE LagerplatzID=" + leo.LagerplatzID);
                }
                // The cells are added in the same order as the fifteen designer columns, so a new
                // column needs a cell at the matching position.
                item.SubItems.Add(VBConnection.gettext("SELECT aArtikelNummer FROM varianten WHERE VariantenID=" + leo.VariantenID));
                item.SubItems.Add(leo.Serial);
                item.SubItems.Add(leo.Charge);
                item.SubItems.Add(leo.Zeichnungsnummer);
                item.SubItems.Add(leo.Version);
                item.SubItems.Add(leo.Menge.ToString());
                item.SubItems.Add(leo.HerstellungsDatum == null ? "" : leo.HerstellungsDatum.ToString());
                item.SubItems.Add(leo.VerfallsDatum == null ? "" : leo.VerfallsDatum.ToString());
                item.SubItems.Add(leo.EinkaufsDatum == null ? "" : leo.EinkaufsDatum.ToString());
                item.SubItems.Add(leo.EKP.ToString());
                item.SubItems.Add(leo.Bezeichnung);
                item.SubItems.Add(leo.Bemerkungen);
                item.SubItems.Add(leo.Lieferant == null ? "" : leo.Lieferant.Nummer + " " + leo.Lieferant.FirmBez1);
                item.SubItems.Add(leo.Hersteller == null ? "" : leo.Hersteller.Nummer + " " + leo.Hersteller.FirmBez1);
                item.ToolTipText = leo.Bemerkungen;
                // The Tag lets the selection handler map a row back to its object.
                item.Tag = leo;
                lvLeos.Items.Add(item);
            }
        }

        private LEOList Leos = new LEOList();
        public LagerEinzelobjekt Selected {
            get { return Leo; }
        }
        LagerEinzelobjekt Leo = null;
        private void lvLeos_SelectedIndexChanged(object sender, EventArgs e) {
            // When the selection is cleared, Leo keeps the last chosen object.
            if (lvLeos.SelectedItems.Count > 0 && lvLeos.SelectedItems[0].Tag != null) {
                Leo = (LagerEinzelobjekt)lvLeos.SelectedItems[0].Tag;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // Setting DialogResult closes the modal dialog, and returning true stops the key from
            // reaching the focused control.
            if (keyData == Keys.Return) {
                DialogResult = DialogResult.OK;
                return true;
            } else if (keyData == Keys.Escape) {
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void LeoPopupForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (Benutzerverwaltung.User.Current != null)
                Benutzerverwaltung.User.Current.SetWindowValuesEx(this.GetType().FullName, this, false, false, false);
        }
    }
}
