/*
 * Shows, read-only, a document parsed from an import file before it is imported, and lets the user
 * pick the business partner it is filed under. The constructor labels the dialog by document type,
 * then copies header data, dates, currency and payment terms from the HauptBelegImport object. It
 * lists each article position and sums net, gross and tax, then asks the import for a matching
 * partner. ucGeschäftspartner_AuswahlGeändert runs on every partner change and sets beleg, the
 * info text and the OK button. The caller reads the result through Geschäftspartner and ZielBeleg.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Xml.Serialization;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;

using DatabaseLibrary;
using WährungsModul;
using WindowsControlLibrary.Globalization;
using FiBuModul.Zahlungsbedingungen;

using WindowsControlLibrary.AnschriftControls;

namespace WaWi.Belege.ImportExport
{
    /// <summary>
    /// Import dialog whose OK button stays disabled until the chosen partner passes the checks in
    /// ucGeschäftspartner_AuswahlGeändert.
    /// </summary>
    public class BelegImportDialog : ZephirDialog
    {

        /// <summary>
        /// Source of all displayed data; set once in the constructor and used again on every
        /// partner change to look up an existing document.
        /// </summary>
        HauptBelegImport import;

        /// <summary>
        /// Existing document found for the chosen partner, or null; ZielBeleg returns it.
        /// </summary>
        Belege.Interfaces.IBeleg beleg;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegnummer2;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBestFällig;
        private WindowsControlLibrary.BaseControls.ZephirLabel labestFällig;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFällig2;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFällig2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegnummer;
        private Geschäftspartner.GeschäftspartnerPicker ucGeschäftspartner;
        private WindowsControlLibrary.BaseControls.ZephirLabel label19;
        private FiBuModul.Zahlungsbedingungen.ZahlungsbedingungenPicker ucZahlungbedingungen;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFirmenname;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBelegnummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbGeschäftspartner;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFällig;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbFällig;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBeleg;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirLabel label28;
        private AnschriftsFeld ucAnschrift;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBelegnummer2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbZielbeleg;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbNettoGesamtwert;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuer;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBruttoGesamtwert;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVersion;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbWährung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label26;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel label33;
        private WindowsControlLibrary.BaseControls.ZephirLabel label35;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelInfo;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvDaten;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chArtNr;
        private System.Windows.Forms.ColumnHeader chArtNr2;
        private System.Windows.Forms.ColumnHeader chBez1;
        private System.Windows.Forms.ColumnHeader chBez2;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chEinheit;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chEinzelpreis;
        private System.Windows.Forms.ColumnHeader chLiefertermin;
        private System.Windows.Forms.ColumnHeader chGesamtpreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFirmenbez;

        /// <summary>
        /// Everything is filled in here, so the import must already hold its parsed document,
        /// positions and header data when the dialog is built.
        /// </summary>
        public BelegImportDialog(WaWi.Belege.ImportExport.HauptBelegImport import, 
                                                string fileName)
        {
        
            InitializeComponent();
            
            // Without a current user the dialog keeps only its designer layout; no import data is
            // shown and the import field stays unset.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            // Must be stored before any partner change, because the change handler calls
            // FindeBeleg on it.
            this.import = import;

            // Beim Start der Dialogs den Button sperren, da noch kein Geschäftspartner ausgewählt wurde
            this.OkButton.Enabled = false;

            // Abhängig von der Art des Beleges die Label passend beschriften
            if (import.Beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Preisanfrage)
            {
                // Only Preisanfrage and Bestellung relabel the date fields; any other type keeps
                // the designer placeholders such as "<Fällig>" and the title "Beleg importieren".
                lbFällig.Text = Sprachtools.Translate("Gültig bis");
                // A price request has no confirmed date, so its picker and label are hidden
                // instead of relabelled.
                dateBestFällig.Visible = false;
                labestFällig.Visible = false;
                laFällig2.Text = Sprachtools.Translate("Wiedervorlage");
                
                // Wenn der neue Beleg als Vk-Beleg angelegt werden soll, dann wird auch der Titel passend angepasst
                if (import.ImportAlsVKBeleg == false)
                {
                    this.Text = Sprachtools.Translate("Preisanfrage importieren");
                }
                else 
                {
                    this.Text = Sprachtools.Translate("Preisanfrage als Angebot importieren");
                }

            }
            else if (import.Beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Bestellung)
            {
                lbFällig.Text = Sprachtools.Translate("Liefertermin");
                labestFällig.Text = Sprachtools.Translate("bestätigt zum");
                laFällig2.Text = Sprachtools.Translate("AB bis");

                // Wenn der neue Beleg als Vk-Beleg angelegt werden soll, dann wird auch der Titel passend angepasst
                if (import.ImportAlsVKBeleg == false)
                {
                    this.Text = Sprachtools.Translate("Bestellung importieren");
                }
                else
                {
                    this.Text = Sprachtools.Translate("Bestellung als Auftrag importieren");
                }
            }
           

            // Wenn es sich um einen Kunden handelt, dann muss der entsprechende Gpart gesucht werden:
            if (import.ImportAlsVKBeleg == true) 
            {
                // The partner type set here also decides which prompt the change handler shows
                // when no partner is chosen.
                lbGeschäftspartner.Text = Sprachtools.Translate("Kunde");
                ucGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
            } 
            else 
            {
                lbGeschäftspartner.Text = Sprachtools.Translate("Lieferant");
                ucGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
            }
                 
            

            // Dateiname angefügen
            groupBox.Text = Sprachtools.Translate("Datei") + " " + fileName + " "
                + Sprachtools.Translate("erstellt am") + " " + import.ExportErstellt.ToString();

            // Infos des import-Auftraggebers eruieren:
            tbFirmenname.Text = import.GeschäftspartnerName;
            // This address and the name above come from the import file; tbFirmenbez later shows
            // the name of the partner chosen in this system.
            ucAnschrift.Anschrift = import.MandantAnschrift;

            //Variablen aus der Beleg-Klasse holen:
            tbBelegnummer.Text = WindowsControlLibrary.Belege.BelegeToolkit.BelegTypKurzzeichen(import.Beleg.BelegTyp) + import.Beleg.BelegNummer.ToString();
            tbBelegnummer2.Text = import.Beleg.BelegNummer2;
            // DateTime.MinValue means "not set": the picker keeps its default instead of showing
            // that date; a Version of 0 is handled the same way.
            if (import.Beleg.dateFaellig != DateTime.MinValue) dateFällig.ZephirValue = (ZephirDate)import.Beleg.dateFaellig;
            if (import.Beleg.dateFaellig2 != DateTime.MinValue) dateFällig2.ZephirValue = (ZephirDate)import.Beleg.dateFaellig2;
            if (import.Beleg.dateBestFaellig != DateTime.MinValue) dateBestFällig.ZephirValue = (ZephirDate)import.Beleg.dateBestFaellig;
            if (import.Beleg.dateErstellung != DateTime.MinValue) dateBeleg.ZephirValue = (ZephirDate)import.Beleg.dateErstellung;
            if (import.Beleg.Version != 0) tbVersion.Value = import.Beleg.Version;

            // Nachkommastellen holen:
            WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung zep = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
            // Supplies the step between position numbers.
            WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung einr = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
            
            ucZahlungbedingungen.Zahlungsbedingung = Zahlungsbedingung.LadenOderErstellen(import.Zbed);
            // Tag keeps the currency object itself, while Text shows only its short code, which
            // the change handler compares with the partner's currency.
            tbWährung.Tag = import.Beleg.Waehrung;
            tbWährung.Text = import.Beleg.Waehrung.Kurzbez;

            // Variablen erzeugen, um Gesamtpreise zu berechnen:
            decimal gesamtpreis = 0;
            // Both sums start at zero, so a document without article positions shows 0 for net,
            // tax and gross.
            decimal nettopreis = 0;

            // Wird der Beleg mit Netto oder Brutto-Positionen einbezahlt?
            bool bNettoNettoGesamtpreise = (import.Beleg.eBruttoNetto == WindowsControlLibrary.Belege.BruttoNetto.Netto);
            
            // Only positions of type BasisArtikelPositionXML are listed and summed; any other
            // position is skipped entirely and uses no position number.
            BasisArtikelPositionXML pos = null;

            int _iLaufendePositionsnummer = 0;
            foreach (IPositionXML posIntf in import.Positionen)
            {
                if (posIntf is BasisArtikelPositionXML)
                {
                    pos = (posIntf as BasisArtikelPositionXML);

                    // Net entry: fpGesamtPreis 100 with StSchl 19 adds 100 to net and 100 × 1.19 =
                    // 119 to gross.
                    if (bNettoNettoGesamtpreise == true)
                    {
                        //Berechnunng für NettoNettoPreise
                        nettopreis = nettopreis + pos.fpGesamtPreis;
                        gesamtpreis = gesamtpreis + (1 + ((decimal)0.01 * pos.StSchl)) * pos.fpGesamtPreis;
                    }
                    else
                    {
                        // Berechnunng für NettoBruttoPreise. Hier wird der Nettopreis ermittelt:
                        if (1 + (decimal)0.01 * pos.StSchl == 0) // Ist der MwSt, dann gibt es keinen Nettpreis
                        {
                            nettopreis = nettopreis + pos.fpGesamtPreis;
                        }
                        else
                        {
                            nettopreis = nettopreis + pos.fpGesamtPreis / (1 + (decimal)0.01 * pos.StSchl);
                        }

                        // Berechnunng für NettoBruttoPreise. Hier wird der Gesamtpreis ermittelt;
                        gesamtpreis = gesamtpreis + pos.fpGesamtPreis;
                    }

                    // Numbers grow by the configured step, e.g. step 10 gives 10, 20, 30 for three
                    // article positions.
                    _iLaufendePositionsnummer = _iLaufendePositionsnummer + einr.PositionsnummernSchrittweite;

                    // One empty string per column creates a subitem for every column, so the
                    // subitems can be addressed by each header's Index; that follows the Columns
                    // order, where chTyp is second, not the order of the fields.
                    ListViewItem listviewitem = new ListViewItem
                                    (new string[lvDaten.Columns.Count]);

                    listviewitem.SubItems[chPos.Index].Text = _iLaufendePositionsnummer.ToString();
                    listviewitem.SubItems[chArtNr.Index].Text = pos.aArtikelNummer;
                    listviewitem.SubItems[chArtNr2.Index].Text = pos.aArtikelNummer2;
                    listviewitem.SubItems[chBez1.Index].Text = pos.aBez1;
                    listviewitem.SubItems[chBez2.Index].Text = pos.aBez2;
                    listviewitem.SubItems[chEinheit.Index].Text = pos.Einheit;
                    // Format strings are built from the setting, e.g. 3 decimal places gives "n3"
                    // and current-culture digit grouping.
                    listviewitem.SubItems[chMenge.Index].Text = pos.fpMenge.ToString("n" + zep.MengenangabenNKS.ToString());
                    listviewitem.SubItems[chEinzelpreis.Index].Text = pos.fpEinzelPreis.ToString("n" + zep.EinzelpreiseNKS_VK.ToString());
                    listviewitem.SubItems[chGesamtpreis.Index].Text = pos.fpGesamtPreis.ToString("n" + zep.WährungsangabenNKS.ToString());
                    listviewitem.SubItems[chLiefertermin.Index].Text = pos.dateLieferfrist.ToShortDateString();
                    listviewitem.SubItems[chTyp.Index].Text = WindowsControlLibrary.Belege.BelegeToolkit.PositionsTypKürzel(pos.ePositionsTyp);

                    // A trailing "!" on the type code marks positions that carry single objects to
                    // be imported with them.
                    if (pos.EinzelObjekte.Count > 0)
                    {
                        // Gibt es noch externe Objekte, die mit imporiert werden, dann eine "!" ranzeigen:
                        listviewitem.SubItems[chTyp.Index].Text = listviewitem.SubItems[chTyp.Index].Text + "!";
                    }

                    lvDaten.Items.AddOptimiert(listviewitem);

                }
            }

            // Called once after the loop, so the items gathered with AddOptimiert are shown
            // together.
            lvDaten.Items.ShowAddedListViewItems();
            
            //1. Berechnung für VP und aller Steuern:
            tbBruttoGesamtwert.Value = gesamtpreis;
            tbNettoGesamtwert.Value = nettopreis;
            // Tax is not summed per position but taken as gross minus net, e.g. 119 − 100 = 19.
            tbSteuer.Value = gesamtpreis - nettopreis;

            // 2. Schauen, ob es einen passenden GPart gibt
            ucGeschäftspartner.Geschäftspartner = import.FindeGeschäftspartner();
            // The direct call puts the info text, OK button and target fields into the "no
            // partner" state when the lookup finds nobody.
            if (ucGeschäftspartner.Geschäftspartner == null)
            {
                ucGeschäftspartner_AuswahlGeändert(null, null);
            }
        }

        /// <summary>
        /// Runs on each change of the picker and once from the constructor; it is the only place
        /// that enables the OK button.
        /// </summary>
        private void ucGeschäftspartner_AuswahlGeändert(object sender, EventArgs e)
        {

            if (ucGeschäftspartner.Geschäftspartner == null)
            {
                if (ucGeschäftspartner.GeschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
                {
                    labelInfo.Text = Sprachtools.Translate("Bitte geben Sie einen Kunden an.");
                }
                else 
                {
                    labelInfo.Text = Sprachtools.Translate("Bitte geben Sie einen Lieferanten an.");
                }
                
                // Clearing beleg here makes ZielBeleg return null while no partner is chosen.
                tbZielbeleg.Text = "";
                OkButton.Enabled = false;
                tbFirmenbez.Text = "";
                this.beleg = null;
                return; // Nun muss der Anwender einen Geschätspartner auswählen
            }

            // Neuen, passenden Beleg zum Geschäftspartner suchen
            this.beleg = import.FindeBeleg(ucGeschäftspartner.Geschäftspartner);

            // OK is enabled only when no document exists yet for this partner, so whenever OK is
            // enabled ZielBeleg is null; an existing document, closed or not, always blocks the
            // import.
            if (this.beleg == null)
            {
                // Alles in Ordung, neuer Beleg kann importiert werden          
                labelInfo.Text = "";
                tbZielbeleg.Text = "";
                OkButton.Enabled = true;
            }
            else
            {
                // Wenn der Beleg abgeschlossen ist, kann auf keinen Fall ein
                // Import durchgeführt werden
                if (this.beleg.Abgeschlossen)
                {
                    labelInfo.Text = Sprachtools.Translate("Beleg {0} ist abgeschlossen und kann nicht überschrieben werden.", this.beleg.VolleNummer);
                    OkButton.Enabled = false;
                    tbZielbeleg.Text = beleg.VolleNummer;
                }
                else
                {
                    // As in the closed case, tbZielbeleg shows the number of the found document.
                    labelInfo.Text = Sprachtools.Translate("Beleg {0} besteht bereits und kann nicht überschrieben werden.", this.beleg.VolleNummer);
                    OkButton.Enabled = false;
                    tbZielbeleg.Text = beleg.VolleNummer;
                }
            }
            
            // Runs after the document checks, so a currency mismatch replaces their message and
            // also disables OK when no existing document was found. The two are compared by short
            // code only.
            if (Währung.GetByIDnullSafe(ucGeschäftspartner.Geschäftspartner.WaehrungID).Kurzbez != import.Beleg.Waehrung.Kurzbez)
            {
                // Anderes Kürzel => Sperren, da andere Währung nötig
                labelInfo.Text = Sprachtools.Translate("Die Währung des Geschäftspartners stimmt nicht mit der des zu importierenden Beleges überein.");
                OkButton.Enabled = false;
            }

            // Name übernehmen
            tbFirmenbez.Text = ucGeschäftspartner.Geschäftspartner.FirmBez1;
        }

        /// <summary>
        /// Partner currently chosen in the picker; null if none was chosen.
        /// </summary>
        public Geschäftspartner.Geschäftspartner Geschäftspartner
        {
            get { return ucGeschäftspartner.Geschäftspartner; }
        }
        /// <summary>
        /// Existing document found for the chosen partner; null when none exists or no partner is
        /// chosen.
        /// </summary>
        public WaWi.Belege.Interfaces.IBeleg ZielBeleg
        {
            get { return this.beleg; }
        }


        /// <summary>
        /// Disposes the designer's component container only on explicit disposal, then lets the
        /// base dialog release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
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


        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.lvDaten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chArtNr = new System.Windows.Forms.ColumnHeader();
            this.chArtNr2 = new System.Windows.Forms.ColumnHeader();
            this.chBez1 = new System.Windows.Forms.ColumnHeader();
            this.chBez2 = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
            this.chGesamtpreis = new System.Windows.Forms.ColumnHeader();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZielbeleg = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNettoGesamtwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbBruttoGesamtwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbVersion = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbWährung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegnummer2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.dateBestFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.labestFällig = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateFällig2 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laFällig2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbFirmenbez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBelegnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucGeschäftspartner = new WaWi.Geschäftspartner.GeschäftspartnerPicker();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucZahlungbedingungen = new FiBuModul.Zahlungsbedingungen.ZahlungsbedingungenPicker();
            this.tbFirmenname = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laBelegnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lbFällig = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBeleg = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
            this.laBelegnummer2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labelInfo = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.lvDaten);
            this.groupBox.Controls.Add(this.zephirLabel2);
            this.groupBox.Controls.Add(this.tbZielbeleg);
            this.groupBox.Controls.Add(this.zephirLabel1);
            this.groupBox.Controls.Add(this.tbNettoGesamtwert);
            this.groupBox.Controls.Add(this.tbSteuer);
            this.groupBox.Controls.Add(this.tbBruttoGesamtwert);
            this.groupBox.Controls.Add(this.tbVersion);
            this.groupBox.Controls.Add(this.tbWährung);
            this.groupBox.Controls.Add(this.label26);
            this.groupBox.Controls.Add(this.label10);
            this.groupBox.Controls.Add(this.label9);
            this.groupBox.Controls.Add(this.label33);
            this.groupBox.Controls.Add(this.label35);
            this.groupBox.Controls.Add(this.tbBelegnummer2);
            this.groupBox.Controls.Add(this.dateBestFällig);
            this.groupBox.Controls.Add(this.labestFällig);
            this.groupBox.Controls.Add(this.dateFällig2);
            this.groupBox.Controls.Add(this.laFällig2);
            this.groupBox.Controls.Add(this.tbFirmenbez);
            this.groupBox.Controls.Add(this.tbBelegnummer);
            this.groupBox.Controls.Add(this.ucGeschäftspartner);
            this.groupBox.Controls.Add(this.label19);
            this.groupBox.Controls.Add(this.ucZahlungbedingungen);
            this.groupBox.Controls.Add(this.tbFirmenname);
            this.groupBox.Controls.Add(this.laBelegnummer);
            this.groupBox.Controls.Add(this.lbGeschäftspartner);
            this.groupBox.Controls.Add(this.dateFällig);
            this.groupBox.Controls.Add(this.lbFällig);
            this.groupBox.Controls.Add(this.dateBeleg);
            this.groupBox.Controls.Add(this.label12);
            this.groupBox.Controls.Add(this.label28);
            this.groupBox.Controls.Add(this.ucAnschrift);
            this.groupBox.Controls.Add(this.laBelegnummer2);
            this.groupBox.Location = new System.Drawing.Point(2, 4);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(983, 444);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Datei ABC.XML, erstellt am 01.02.2012 12:00:00";
            // 
            // lvDaten
            // 
            this.lvDaten.AllowColumnReorder = true;
            this.lvDaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDaten.BackColor = System.Drawing.SystemColors.Window;
            this.lvDaten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chTyp,
            this.chArtNr,
            this.chArtNr2,
            this.chBez1,
            this.chBez2,
            this.chMenge,
            this.chEinheit,
            this.chEinzelpreis,
            this.chLiefertermin,
            this.chGesamtpreis});
            this.lvDaten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvDaten.FullRowSelect = true;
            this.lvDaten.GridLines = true;
            this.lvDaten.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvDaten.HideSelection = false;
            this.lvDaten.Location = new System.Drawing.Point(8, 208);
            this.lvDaten.Name = "lvDaten";
            this.lvDaten.Protected = false;
            this.lvDaten.Size = new System.Drawing.Size(967, 228);
            this.lvDaten.TabIndex = 57;
            this.lvDaten.UseCompatibleStateImageBehavior = false;
            this.lvDaten.View = System.Windows.Forms.View.Details;
            // 
            // chPos
            // 
            this.chPos.Text = "Pos.";
            this.chPos.Width = 50;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 40;
            // 
            // chArtNr
            // 
            this.chArtNr.Text = "Artikelnummer 1";
            this.chArtNr.Width = 110;
            // 
            // chArtNr2
            // 
            this.chArtNr2.Text = "Artikelnummer 2";
            this.chArtNr2.Width = 110;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bezeichnung 1";
            this.chBez1.Width = 140;
            // 
            // chBez2
            // 
            this.chBez2.Text = "Bezeichnung 2";
            this.chBez2.Width = 140;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 100;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            this.chEinheit.Width = 90;
            // 
            // chEinzelpreis
            // 
            this.chEinzelpreis.Text = "Einzelpreis";
            this.chEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinzelpreis.Width = 100;
            // 
            // chLiefertermin
            // 
            this.chLiefertermin.Text = "Liefertermin";
            this.chLiefertermin.Width = 90;
            // 
            // chGesamtpreis
            // 
            this.chGesamtpreis.Text = "Gesamtpreis";
            this.chGesamtpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGesamtpreis.Width = 100;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(4, 184);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(380, 21);
            this.zephirLabel2.TabIndex = 58;
            this.zephirLabel2.Text = "Positionen im Quellbeleg";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZielbeleg
            // 
            this.tbZielbeleg.AcceptsReturn = true;
            this.tbZielbeleg.AcceptsTab = true;
            this.tbZielbeleg.BackColor = System.Drawing.Color.Beige;
            this.tbZielbeleg.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZielbeleg.Location = new System.Drawing.Point(736, 148);
            this.tbZielbeleg.Name = "tbZielbeleg";
            this.tbZielbeleg.Protected = true;
            this.tbZielbeleg.ReadOnly = true;
            this.tbZielbeleg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbZielbeleg.Size = new System.Drawing.Size(92, 21);
            this.tbZielbeleg.TabIndex = 56;
            this.tbZielbeleg.TabStop = false;
            this.toolTip.SetToolTip(this.tbZielbeleg, "Sie können hier die Belegnummer des Geschäftspartners hinterlegen");
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(632, 148);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(112, 21);
            this.zephirLabel1.TabIndex = 55;
            this.zephirLabel1.Text = "Verknüpfter Beleg";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNettoGesamtwert
            // 
            this.tbNettoGesamtwert.BackColor = System.Drawing.Color.Beige;
            this.tbNettoGesamtwert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNettoGesamtwert.Location = new System.Drawing.Point(736, 116);
            this.tbNettoGesamtwert.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbNettoGesamtwert.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbNettoGesamtwert.Name = "tbNettoGesamtwert";
            this.tbNettoGesamtwert.Protected = true;
            this.tbNettoGesamtwert.ReadOnly = true;
            this.tbNettoGesamtwert.Size = new System.Drawing.Size(92, 21);
            this.tbNettoGesamtwert.TabIndex = 48;
            this.tbNettoGesamtwert.TabStop = false;
            this.tbNettoGesamtwert.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbSteuer
            // 
            this.tbSteuer.BackColor = System.Drawing.Color.Beige;
            this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSteuer.Location = new System.Drawing.Point(884, 84);
            this.tbSteuer.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbSteuer.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbSteuer.Name = "tbSteuer";
            this.tbSteuer.Protected = true;
            this.tbSteuer.ReadOnly = true;
            this.tbSteuer.Size = new System.Drawing.Size(92, 21);
            this.tbSteuer.TabIndex = 52;
            this.tbSteuer.TabStop = false;
            this.tbSteuer.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbBruttoGesamtwert
            // 
            this.tbBruttoGesamtwert.BackColor = System.Drawing.Color.Beige;
            this.tbBruttoGesamtwert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBruttoGesamtwert.Location = new System.Drawing.Point(884, 116);
            this.tbBruttoGesamtwert.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbBruttoGesamtwert.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbBruttoGesamtwert.Name = "tbBruttoGesamtwert";
            this.tbBruttoGesamtwert.Protected = true;
            this.tbBruttoGesamtwert.ReadOnly = true;
            this.tbBruttoGesamtwert.Size = new System.Drawing.Size(92, 21);
            this.tbBruttoGesamtwert.TabIndex = 54;
            this.tbBruttoGesamtwert.TabStop = false;
            this.tbBruttoGesamtwert.Value = new decimal(new int[] {
            1215752092,
            23,
            0,
            131072});
            // 
            // tbVersion
            // 
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(884, 20);
            this.tbVersion.MaxLength = 5;
            this.tbVersion.MaxValue = 10000;
            this.tbVersion.MinValue = 0;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ProtectedSperre = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(92, 21);
            this.tbVersion.TabIndex = 51;
            this.tbVersion.TabStop = false;
            this.toolTip.SetToolTip(this.tbVersion, "Die Version dieses Belegs. Die Version wird bei jeder Änderung des Beleges automa" +
                    "tisch erhöht.");
            // 
            // tbWährung
            // 
            this.tbWährung.BackColor = System.Drawing.Color.Beige;
            this.tbWährung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWährung.Location = new System.Drawing.Point(736, 84);
            this.tbWährung.Name = "tbWährung";
            this.tbWährung.Protected = true;
            this.tbWährung.ReadOnly = true;
            this.tbWährung.Size = new System.Drawing.Size(92, 21);
            this.tbWährung.TabIndex = 46;
            this.tbWährung.TabStop = false;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(834, 20);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(52, 21);
            this.label26.TabIndex = 50;
            this.label26.Text = "Version";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(632, 84);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 21);
            this.label10.TabIndex = 45;
            this.label10.Text = "Währung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(844, 84);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 21);
            this.label9.TabIndex = 49;
            this.label9.Text = "MwSt";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(844, 116);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(45, 21);
            this.label33.TabIndex = 53;
            this.label33.Text = "Brutto";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(632, 116);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(43, 21);
            this.label35.TabIndex = 47;
            this.label35.Text = "Netto";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegnummer2
            // 
            this.tbBelegnummer2.AcceptsReturn = true;
            this.tbBelegnummer2.AcceptsTab = true;
            this.tbBelegnummer2.BackColor = System.Drawing.Color.Beige;
            this.tbBelegnummer2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegnummer2.Location = new System.Drawing.Point(736, 20);
            this.tbBelegnummer2.Name = "tbBelegnummer2";
            this.tbBelegnummer2.Protected = true;
            this.tbBelegnummer2.ReadOnly = true;
            this.tbBelegnummer2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBelegnummer2.Size = new System.Drawing.Size(92, 21);
            this.tbBelegnummer2.TabIndex = 34;
            this.tbBelegnummer2.TabStop = false;
            this.toolTip.SetToolTip(this.tbBelegnummer2, "Sie können hier die Belegnummer des Geschäftspartners hinterlegen");
            // 
            // dateBestFällig
            // 
            this.dateBestFällig.Location = new System.Drawing.Point(532, 116);
            this.dateBestFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBestFällig.MinDate = new System.DateTime(((long)(0)));
            this.dateBestFällig.Name = "dateBestFällig";
            this.dateBestFällig.Protected = true;
            this.dateBestFällig.Size = new System.Drawing.Size(88, 21);
            this.dateBestFällig.TabIndex = 40;
            this.dateBestFällig.TabStop = false;
            // 
            // labestFällig
            // 
            this.labestFällig.Location = new System.Drawing.Point(436, 116);
            this.labestFällig.Name = "labestFällig";
            this.labestFällig.Size = new System.Drawing.Size(96, 21);
            this.labestFällig.TabIndex = 39;
            this.labestFällig.Text = "<bestFällig>";
            this.labestFällig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig2
            // 
            this.dateFällig2.Location = new System.Drawing.Point(532, 148);
            this.dateFällig2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig2.Name = "dateFällig2";
            this.dateFällig2.Protected = true;
            this.dateFällig2.Size = new System.Drawing.Size(88, 21);
            this.dateFällig2.TabIndex = 42;
            this.dateFällig2.TabStop = false;
            // 
            // laFällig2
            // 
            this.laFällig2.Location = new System.Drawing.Point(436, 148);
            this.laFällig2.Name = "laFällig2";
            this.laFällig2.Size = new System.Drawing.Size(96, 21);
            this.laFällig2.TabIndex = 41;
            this.laFällig2.Text = "<Fällig2>";
            this.laFällig2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFirmenbez
            // 
            this.tbFirmenbez.BackColor = System.Drawing.Color.Beige;
            this.tbFirmenbez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFirmenbez.Location = new System.Drawing.Point(164, 20);
            this.tbFirmenbez.Name = "tbFirmenbez";
            this.tbFirmenbez.Protected = true;
            this.tbFirmenbez.ProtectedSperre = true;
            this.tbFirmenbez.ReadOnly = true;
            this.tbFirmenbez.Size = new System.Drawing.Size(264, 21);
            this.tbFirmenbez.TabIndex = 27;
            this.tbFirmenbez.TabStop = false;
            // 
            // tbBelegnummer
            // 
            this.tbBelegnummer.BackColor = System.Drawing.Color.Beige;
            this.tbBelegnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegnummer.Location = new System.Drawing.Point(532, 20);
            this.tbBelegnummer.MaxLength = 19;
            this.tbBelegnummer.Name = "tbBelegnummer";
            this.tbBelegnummer.Protected = true;
            this.tbBelegnummer.ReadOnly = true;
            this.tbBelegnummer.Size = new System.Drawing.Size(86, 21);
            this.tbBelegnummer.TabIndex = 32;
            this.tbBelegnummer.TabStop = false;
            // 
            // ucGeschäftspartner
            // 
            this.ucGeschäftspartner.BezeichnungVisible = false;
            this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            this.ucGeschäftspartner.Location = new System.Drawing.Point(92, 20);
            this.ucGeschäftspartner.Name = "ucGeschäftspartner";
            this.ucGeschäftspartner.NummerValidieren = true;
            this.ucGeschäftspartner.Size = new System.Drawing.Size(292, 21);
            this.ucGeschäftspartner.TabIndex = 26;
            this.ucGeschäftspartner.AuswahlGeändert += new System.EventHandler(this.ucGeschäftspartner_AuswahlGeändert);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(632, 52);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(86, 21);
            this.label19.TabIndex = 43;
            this.label19.Text = "Zahlungsbed.";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZahlungbedingungen
            // 
            this.ucZahlungbedingungen.Location = new System.Drawing.Point(736, 52);
            this.ucZahlungbedingungen.Name = "ucZahlungbedingungen";
            this.ucZahlungbedingungen.Protected = true;
            this.ucZahlungbedingungen.Size = new System.Drawing.Size(240, 21);
            this.ucZahlungbedingungen.TabIndex = 44;
            this.ucZahlungbedingungen.TabStop = false;
            // 
            // tbFirmenname
            // 
            this.tbFirmenname.BackColor = System.Drawing.Color.Beige;
            this.tbFirmenname.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFirmenname.Location = new System.Drawing.Point(92, 52);
            this.tbFirmenname.Name = "tbFirmenname";
            this.tbFirmenname.Protected = true;
            this.tbFirmenname.ReadOnly = true;
            this.tbFirmenname.Size = new System.Drawing.Size(336, 21);
            this.tbFirmenname.TabIndex = 29;
            this.tbFirmenname.TabStop = false;
            // 
            // laBelegnummer
            // 
            this.laBelegnummer.Location = new System.Drawing.Point(436, 20);
            this.laBelegnummer.Name = "laBelegnummer";
            this.laBelegnummer.Size = new System.Drawing.Size(96, 21);
            this.laBelegnummer.TabIndex = 31;
            this.laBelegnummer.Text = "Belegnummer";
            this.laBelegnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbGeschäftspartner
            // 
            this.lbGeschäftspartner.Location = new System.Drawing.Point(4, 20);
            this.lbGeschäftspartner.Name = "lbGeschäftspartner";
            this.lbGeschäftspartner.Size = new System.Drawing.Size(82, 21);
            this.lbGeschäftspartner.TabIndex = 25;
            this.lbGeschäftspartner.Text = "<Firma>";
            this.lbGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig
            // 
            this.dateFällig.Location = new System.Drawing.Point(532, 84);
            this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig.Name = "dateFällig";
            this.dateFällig.Protected = true;
            this.dateFällig.Size = new System.Drawing.Size(88, 21);
            this.dateFällig.TabIndex = 38;
            this.dateFällig.TabStop = false;
            // 
            // lbFällig
            // 
            this.lbFällig.Location = new System.Drawing.Point(436, 84);
            this.lbFällig.Name = "lbFällig";
            this.lbFällig.Size = new System.Drawing.Size(96, 21);
            this.lbFällig.TabIndex = 37;
            this.lbFällig.Text = "<Fällig>";
            this.lbFällig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBeleg
            // 
            this.dateBeleg.Location = new System.Drawing.Point(532, 52);
            this.dateBeleg.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBeleg.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateBeleg.Name = "dateBeleg";
            this.dateBeleg.Protected = true;
            this.dateBeleg.Size = new System.Drawing.Size(88, 21);
            this.dateBeleg.TabIndex = 36;
            this.dateBeleg.TabStop = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(436, 52);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 21);
            this.label12.TabIndex = 35;
            this.label12.Text = "Datum";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(4, 52);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(88, 21);
            this.label28.TabIndex = 28;
            this.label28.Text = "Firmenname";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new System.Drawing.Point(4, 84);
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Protected = true;
            this.ucAnschrift.Size = new System.Drawing.Size(424, 88);
            this.ucAnschrift.TabIndex = 30;
            // 
            // laBelegnummer2
            // 
            this.laBelegnummer2.Location = new System.Drawing.Point(632, 20);
            this.laBelegnummer2.Name = "laBelegnummer2";
            this.laBelegnummer2.Size = new System.Drawing.Size(112, 21);
            this.laBelegnummer2.TabIndex = 33;
            this.laBelegnummer2.Text = "Belegnummer 2";
            this.laBelegnummer2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfo.Location = new System.Drawing.Point(16, 462);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(744, 21);
            this.labelInfo.TabIndex = 57;
            this.labelInfo.Text = "Bitte geben Sie einen Kunden an.";
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BelegImportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(987, 491);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(993, 416);
            this.Name = "BelegImportDialog";
            this.Text = "Beleg importieren";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.Controls.SetChildIndex(this.labelInfo, 0);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
