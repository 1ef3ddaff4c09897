/*
 * Builds a dialog that shows a production article's stock figures and its assignment history, and
 * lets the current user change the assignment between purchasing, production list and standard.
 * The constructor checks the article type and the logged-in user, selects the radio button for the
 * stored assignment, wires the handlers and loads the stock info and history once. FormFüllen
 * turns those loaded records into display values, and runs again whenever the unit selection
 * changes. The radio handlers and the reason box decide whether saving is allowed. OK writes the
 * chosen assignment, reason and current unit data into the loaded stock record and passes it to
 * the article to persist.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using WaWi.Artikel.Artikelstamm;
namespace ArtikelModul
{
    public partial class ProduktionsartikelDelegierenDialog : ZephirBaseDialog
    {
        /// <summary>
        /// Assignment stored when the dialog opened (0, 1 or 2); the radio handlers compare against
        /// it to detect a real change.
        /// </summary>
        int alterStatus = 0;
        /// <summary>
        /// Current stock record for the article; it is displayed and is also the object filled in
        /// and handed back to the article on OK.
        /// </summary>
        ProduktionsartikelLagerInfo info;
        /// <summary>
        /// History records loaded once in the constructor; switching the unit re-renders them
        /// without loading them again.
        /// </summary>
        ProduktionsartikelLagerInfos historie;
        Artikel produktionsArtikel;

        /// <summary>
        /// Only builds the controls; no handlers are wired and no article data is loaded.
        /// </summary>
        public ProduktionsartikelDelegierenDialog()
        {
            InitializeComponent();
        }

        public ProduktionsartikelDelegierenDialog(Artikel produktionsArtikel, bool inPPSEinheit) : base()
        {
            this.produktionsArtikel = produktionsArtikel;
            // Either failed check returns before InitializeComponent, with the result already set
            // to Cancel.
            if (produktionsArtikel.BasisArtikel.ArtikelTyp != ArtikelTyp.Produktionsartikel)
            {
                MessageBox.Show(Sprachtools.Translate("Der angegebene Artikel ist kein Produktionsartikel."),
                    Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
                return;
            }
            if (Benutzerverwaltung.User.Current == null)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler in der Benutzerverwaltung - kein Benutzer angegeben."),
                    Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
                return;
            }

            InitializeComponent();

            // Reset after the controls are built so the dialog starts without a result.
            DialogResult = DialogResult.None;
            alterStatus = produktionsArtikel.GetZuordnung();
            // A stored value outside 0..2 leaves every radio button unselected, and saving from
            // that state records 2 unless another button is picked.
            switch (alterStatus)
            {
                case 0:
                    rbEinkauf.Select();
                    break;
                case 1:
                    rbProduktion.Select();
                    break;
                case 2:
                    rbStandard.Select();
                    break;
            }

            ZephirEinrichtung einrichtung = ZephirEinrichtung.GetEinrichtung();
            // "n" plus the configured number of decimal places, e.g. 3 places gives "n3" and shows
            // 1234.5 as 1.234,500 in German culture.
            tbBestand.Format = "n" + einrichtung.MengenangabenNKS;
            tbBestellt.Format = "n" + einrichtung.MengenangabenNKS;
            tbBestelltAbruf.Format = "n" + einrichtung.MengenangabenNKS;
            tbInProduktion.Format = "n" + einrichtung.MengenangabenNKS;
            tbMaximum.Format = "n" + einrichtung.MengenangabenNKS;
            tbMinimum.Format = "n" + einrichtung.MengenangabenNKS;
            tbNorm.Format = "n" + einrichtung.MengenangabenNKS;
            tbReserviert.Format = "n" + einrichtung.MengenangabenNKS;
            tbVerfügt.Format = "n" + einrichtung.MengenangabenNKS;
            tbVerfügtAbruf.Format = "n" + einrichtung.MengenangabenNKS;
            // Saving starts disabled until a different assignment is chosen and a reason is
            // entered.
            laÄndern.Visible = false;
            buOK.Enabled = false;
            buOK.Click += buOK_Click;
            buCancel.Click += buCancel_Click;
            rbEinkauf.Click += rbEinkauf_Click;
            rbProduktion.Click += rbProduktion_Click;
            rbStandard.Click += rbStandard_Click;
            tbGrund1.ContentChanged += tbGrund1_ContentChanged;
            lvHistorie.SelectedIndexChanged += lvHistorie_SelectedIndexChanged;

            // The array is indexed by each column's position in the Columns collection, not by its
            // DisplayIndex, which the layout sets differently for several columns.
            ZephirColumnTypes[] spaltenTypen = new ZephirColumnTypes[lvHistorie.Columns.Count];
            spaltenTypen[chDatum.Index] = ZephirColumnTypes.Datum;
            spaltenTypen[chNutzer.Index] = ZephirColumnTypes.Text;
            spaltenTypen[chZuweisung.Index] = ZephirColumnTypes.Text;
            spaltenTypen[chBedarf.Index] = ZephirColumnTypes.Numerisch;
            spaltenTypen[chBestand.Index] = ZephirColumnTypes.Numerisch;
            spaltenTypen[chLagerInfo.Index] = ZephirColumnTypes.Numerisch;
            spaltenTypen[chBestellt.Index] = ZephirColumnTypes.Numerisch;
            spaltenTypen[chInProduktion.Index] = ZephirColumnTypes.Numerisch;
            spaltenTypen[chVerfügt.Index] = ZephirColumnTypes.Numerisch;
            spaltenTypen[chReserviert.Index] = ZephirColumnTypes.Numerisch;
            spaltenTypen[chEinheit.Index] = ZephirColumnTypes.Text;
            lvHistorie.SetColumnTypes(spaltenTypen);

            // LagerInfo initialisieren
            info = new ProduktionsartikelLagerInfo(produktionsArtikel.ID);
            // The index is set before the change handler is attached and before the history is
            // loaded; attached earlier, this assignment would run FormFüllen while historie is
            // still null.
            if (inPPSEinheit)
                cobEinheit.SelectedIndex = 0;
            else
                cobEinheit.SelectedIndex = 1;
            cobEinheit.SelectedValueChanged += cobEinheit_SelectedValueChanged;
            historie = produktionsArtikel.GetZuordnungshistorie();

            // Selecting the first history row here raises SelectedIndexChanged, which is already
            // wired, so that row's reason appears in the lower box.
            FormFüllen();
            tbNutzer.Text = Benutzerverwaltung.User.Current.VollName;
            Text = Sprachtools.Translate("Zuständigkeit für Produktionsartikel: ") + produktionsArtikel.Artikelnummer + " - " + produktionsArtikel.Bezeichnung;
        }

        private void FormFüllen()
        {
            // Quantities are stored in the sales unit and multiplied only for the PPS unit. For
            // example, with FaktorLagerZuPPS 12 a stock of 3 shows as 36; the sales unit keeps factor
            // 1.
            decimal mult = new decimal(1);
            if (cobEinheit.SelectedIndex == 0)
            {
                mult = produktionsArtikel.BasisArtikel.FaktorLagerZuPPS;
                tbEinheit.Text = produktionsArtikel.BasisArtikel.PPSEinheit.ToString();
            }
            else
            {
                tbEinheit.Text = produktionsArtikel.BasisArtikel.VKEinheit.ToString();
            }
            tbBestand.Value = info.Bestand * mult;
            tbBestellt.Value = info.Bestellt * mult;
            tbBestelltAbruf.Value = info.BestelltAbruf * mult;
            tbInProduktion.Value = info.InProduktionGesamt * mult;
            tbMaximum.Value = info.Max * mult;
            tbMinimum.Value = info.Min * mult;
            tbNorm.Value = info.Norm * mult;
            tbReserviert.Value = info.Reserviert * mult;
            tbVerfügt.Value = info.Verfügt * mult;
            tbVerfügtAbruf.Value = info.VerfügtAbruf * mult;

            // The label names where the standard assignment leads, according to the PPS setting.
            if (Artikel.PPSEinrichtungProduktionsartikelInProduktionsliste())
                laStandard.Text = "(Produktionsliste)";
            else
                laStandard.Text = "(Einkauf)";

            // The selected row position is remembered before the list is cleared, so e.g. row 2
            // stays selected after a unit switch if the list still has at least three rows.
            int index = 0;
            if (lvHistorie.SelectedItems.Count > 0)
            {
                index = lvHistorie.SelectedItems[0].Index;
            }
            lvHistorie.Items.Clear();

            System.Windows.Forms.ListViewItem lvi;
            decimal zahl;
            string str, str2;
            // Each history entry in the PPS unit uses the factor stored with it, matching its stored
            // unit name. A negative demand value is shown as "--" rather than a
            // number, so "-5 / 3 / 8" never appears; a row reads e.g. "-- / 12,00 / 40,00".
            foreach (ProduktionsartikelLagerInfo curInfo in historie)
            {
                // Each row starts with one empty subitem per column, so subitems can be set by
                // column index in any order.
                lvi = new System.Windows.Forms.ListViewItem(new string[lvHistorie.Columns.Count]);
                str = "";
                if (cobEinheit.SelectedIndex == 0)
                {
                    lvi.SubItems[chEinheit.Index].Text = curInfo.PPSEinheitString;
                    mult = curInfo.FaktorLagerZuPPS;
                }
                else
                {
                    lvi.SubItems[chEinheit.Index].Text = curInfo.VKEinheitString;
                }
                if (curInfo.BedarfNullbestand < 0)
                    str = str + "-- / ";
                else
                {
                    zahl = curInfo.BedarfNullbestand * mult;
                    str = str + zahl.ToString("n2") + " / ";
                }
                if (curInfo.BedarfMindestbestand < 0)
                    str = str + "-- / ";
                else
                {
                    zahl = curInfo.BedarfMindestbestand * mult;
                    str = str + zahl.ToString("n2") + " / ";
                }
                if (curInfo.BedarfNormbestand < 0)
                    str = str + "--";
                else
                {
                    zahl = curInfo.BedarfNormbestand * mult;
                    str = str + zahl.ToString("n2");
                }
                // Stock levels are always shown as "Min / Norm / Max" with two decimals,
                // regardless of the decimal places configured for the upper fields.
                zahl = curInfo.Min * mult;
                str2 = zahl.ToString("n2") + " / ";
                zahl = curInfo.Norm * mult;
                str2 = str2 + zahl.ToString("n2") + " / ";
                zahl = curInfo.Max * mult;
                str2 = str2 + zahl.ToString("n2");
                lvi.SubItems[chDatum.Index].Text = curInfo.DateErstellt.ToString();
                lvi.SubItems[chNutzer.Index].Text = curInfo.Nutzer;
                // Any value other than 0 or 1 is shown as the standard assignment.
                if (curInfo.Zuordnung == 0)
                    lvi.SubItems[chZuweisung.Index].Text = "Einkauf";
                else if (curInfo.Zuordnung == 1)
                    lvi.SubItems[chZuweisung.Index].Text = "Produktion";
                else
                    lvi.SubItems[chZuweisung.Index].Text = "Standard";
                lvi.SubItems[chBedarf.Index].Text = str;
                zahl = curInfo.Bestand * mult;
                lvi.SubItems[chBestand.Index].Text = zahl.ToString("n2");
                lvi.SubItems[chLagerInfo.Index].Text = str2;
                zahl = curInfo.Bestellt * mult;
                lvi.SubItems[chBestellt.Index].Text = zahl.ToString("n2");
                zahl = curInfo.InProduktionGesamt * mult;
                lvi.SubItems[chInProduktion.Index].Text = zahl.ToString("n2");
                zahl = curInfo.Verfügt * mult;
                lvi.SubItems[chVerfügt.Index].Text = zahl.ToString("n2");
                zahl = curInfo.Reserviert * mult;
                lvi.SubItems[chReserviert.Index].Text = zahl.ToString("n2");

                // The record is kept on the row so the selection handler can show its reason.
                lvi.Tag = curInfo;
                lvHistorie.Items.Add(lvi);
            }

            if (lvHistorie.Items.Count > index)
                lvHistorie.Items[index].Selected = true;
        }

        /// <summary>
        /// Restores the state for an unchanged assignment: the reason box is protected again and
        /// saving is off.
        /// </summary>
        private void GUIkeineÄnderung()
        {
            tbGrund1.Protected = true;
            buOK.Enabled = false;
            laÄndern.Visible = false;
        }

        /// <summary>
        /// Saving needs a non-empty reason; the hint is shown exactly while the reason is empty.
        /// </summary>
        private void GUIÄnderung()
        {
            buOK.Enabled = (tbGrund1.Text != "");
            laÄndern.Visible = (tbGrund1.Text == "");
        }

        private void buCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            // Disposing closes the dialog immediately after the result is set.
            Dispose();
        }

        /// <summary>
        /// The current unit names and factor are stored with the new record so later history rows
        /// can be converted with the values valid at save time.
        /// </summary>
        private void buOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            info.Nutzer = tbNutzer.Text;
            info.Begründung = tbGrund1.Text;
            info.PPSEinheitString = produktionsArtikel.BasisArtikel.PPSEinheit.ToString();
            info.VKEinheitString = produktionsArtikel.BasisArtikel.VKEinheit.ToString();
            info.FaktorLagerZuPPS = produktionsArtikel.BasisArtikel.FaktorLagerZuPPS;

            // An unchecked production or purchasing button falls through to 2, the standard
            // assignment.
            if (rbProduktion.Checked)
                info.Zuordnung = 1;
            else if (rbEinkauf.Checked)
                info.Zuordnung = 0;
            else
                info.Zuordnung = 2;
            // The article persists the filled record; the dialog then closes with the result OK.
            produktionsArtikel.SetZuordung(info);

            Dispose();
        }

        private void cobEinheit_SelectedValueChanged(object sender, EventArgs e)
        {
            FormFüllen();
        }

        /// <summary>
        /// Choosing the assignment that was stored at open reverts to the no-change state; any
        /// other choice unlocks the reason box and re-checks whether saving is possible.
        /// </summary>
        private void rbProduktion_Click(object sender, EventArgs e)
        {
            if (alterStatus == 1)
            {
                GUIkeineÄnderung();
                return;
            }
            tbGrund1.Protected = false;
            GUIÄnderung();
        }

        private void rbEinkauf_Click(object sender, EventArgs e)
        {
            if (alterStatus == 0)
            {
                GUIkeineÄnderung();
                return;
            }
            tbGrund1.Protected = false;
            GUIÄnderung();
        }

        private void rbStandard_Click(object sender, EventArgs e)
        {
            if (alterStatus == 2)
            {
                GUIkeineÄnderung();
                return;
            }
            tbGrund1.Protected = false;
            GUIÄnderung();
        }

        /// <summary>
        /// Typing in the reason box re-evaluates the save button and the hint on every change.
        /// </summary>
        private void tbGrund1_ContentChanged(object sender, EventArgs e)
        {
            GUIÄnderung();
        }

        private void lvHistorie_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The lower reason box mirrors the first selected history row and is cleared when
            // nothing is selected.
            if (lvHistorie.SelectedItems.Count > 0)
                tbGrund2.Text = ((ProduktionsartikelLagerInfo)lvHistorie.SelectedItems[0].Tag).Begründung;
            else
                tbGrund2.Text = "";
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // The configured cancel key runs the cancel button, and returning true keeps the key
            // from being processed further.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.dlgCancel))
            {
                buCancel.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
