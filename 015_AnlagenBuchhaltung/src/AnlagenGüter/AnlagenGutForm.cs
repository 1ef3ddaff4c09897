/*
 * Runs a Windows Forms editor for fixed-asset records, with the current record held in
 * aktAnlagengut. The toolbar commands Neu, Kopieren, Bearbeiten and Löschen replace or change that
 * object and keep the search panel's list in step. They then call MaskenLaden, which fills the
 * tabs from the object while isLoading is set. Edit mode relies on bearbeiten being set before
 * MaskenLaden, because only then are all tabs loaded instead of just the selected one. The
 * depreciation helpers derive rates and useful life from each other and from the purchase date,
 * and build monthly plans for the chart and for partial disposals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using AnlagenBuchhaltung.AbuEinrichtung;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AnlageTeile;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Sachkonto;
using PersonalModul;
using PersonalModul.Arbeitsplatz;
using PersonalModul.Leiharbeiter;
using PersonalModul.Unternehmensstruktur;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Properties;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

namespace AnlagenBuchhaltung.AnlagenGüter
{
    public partial class AnlagenGutForm : ZephirBaseForm2
    {
        /// <summary>
        /// The record every load, edit, copy and delete works on; it is null until a record is
        /// chosen or created, and MaskenLaden shows an empty mask in that case.
        /// </summary>
        private Anlagengut aktAnlagengut;
        /// <summary>
        /// Set before MaskenLaden in Bearbeiten and Neu so that every tab is loaded, not only the
        /// one currently selected.
        /// </summary>
        private bool bearbeiten;
        /// <summary>
        /// Set to true after MaskenLaden has run in Bearbeiten and Neu.
        /// </summary>
        private bool geladen;
        /// <summary>
        /// True only while InsertNewItem adds the new or copied record's ID to the search list in
        /// Neu and Kopieren.
        /// </summary>
        private bool inserting;
        private bool preisnachlassTextBoxUpdating;
        /// <summary>
        /// Once ShowNotifications has shown its window, this flag makes later calls return at once,
        /// so the window appears at most once while the flag stays set.
        /// </summary>
        private bool supressNotifyWin;
        private IContainer components;
        private ContextMenu cmDrucken;
        private LieferantenPicker ucLieferant;
        private ZephirLabel label8;
        private TabPage tabKalkulatorisch;
        private GroupBox groupBox1;
        private IntegerTextBox tbNutzungsdauerKalkul;
        private ZephirLabel label7;
        private DecimalTextBox tbSchrottwert;
        private ZephirLabel label6;
        private DecimalTextBox tbWBW;
        private ZephirLabel label2;
        private ZephirLabel label9;
        private ZephirButton zephirButton1;
        private FocusableGroupBox gbAkVeränderungen;
        private EditableListView lvAKVeränderungen;
        private ColumnHeader chDatum;
        private ColumnHeader chBezeichnNAK;
        private ColumnHeader chArtAkVeraenderung;
        private ColumnHeader chEinkaufspreisHK;
        private ColumnHeader chBelegNr;
        private ZephirLabel label10;
        private ZephirTextBox tbSeriennummer;
        private ZephirLabel label11;
        private AnlagenGutSuchPanel ucSuchPanel;
        private TabPage tabAllgemein;
        private TabPage tabAbschreibung;
        private TabPage tabSonderabschr;
        private TabPage tabFaktura;
        private ZephirTextBox tbBelegNr;
        private ZephirLabel laBelegNr;
        private ZephirLabel laKaufdatum;
        private ZephirLabel laANK;
        private ZephirLabel laVerkaufspreis;
        private ZephirLabel laEinkaufspreis;
        private ZephirLabel laVerkaufsdatum;
        private ZephirLabel laHersteller;
        private ZephirLabel laPreisnachlass;
        private ZephirLabel label1;
        private GroupBox gbStammdaten;
        private ZephirLabel laNutzer;
        private ZephirLabel laKategorie;
        private ZephirLabel laKonto;
        private ZephirLabel laBemerkung;
        private ZephirLabel laStandort;
        private ZephirLabel laBezeichnung;
        private ZephirLabel laInventarNr;
        private ZephirTextBox tbBemerkung;
        private ZephirTextBox tbBezeichnung;
        private ZephirTextBox tbInventarNr;
        private GroupBox gbKaufdaten;
        private ContextMenu cmBerichte;
        private FocusableGroupBox gbAbschr;
        private ZephirDatePicker DateKaufdatum;
        private ZephirDatePicker DateVerkaufsdatum;
        private EditableComboBox cobKategorie;
        private ZephirTabControl tcFormular;
        private DecimalTextBox tbEinkaufspreis;
        private DecimalTextBox tbANK;
        private DecimalTextBox tbVerkaufspreis;
        private TabPage tabDokumente;
        private DecimalTextBox tbPreisnachlassProzent;
        private DecimalTextBox tbPreisnachlassBetrag;
        private ZephirLabel label3;
        private ZephirLabel laGWG;
        private PictureHolder foto;
        private FocusableGroupBox gbDokumente;
        private DocControl docControl1;
        private FocusableGroupBox gbBestandteile;
        private ZephirListView lvBestandteile;
        private ColumnHeader chBezeichnung2;
        private ColumnHeader chHersteller2;
        private ColumnHeader chKaufdatum2;
        private ColumnHeader chEinkaufspreis2;
        private ColumnHeader chVerkaufsdatum2;
        private ColumnHeader chVerkaufspreis2;
        private EditableListView lvAbZuschreibung;
        private ColumnHeader chArtAbZu;
        private ColumnHeader chDatumAbZu;
        private ColumnHeader chBetragAbZu;
        private ColumnHeader chGrund;
        private ZephirComboBox cobNutzer;
        private GeschäftspartnerPicker ucGeschäftspartner;
        private LeiharbeiterPicker ucLeiharbeiter;
        private PersonalPicker ucPersonal;
        private UserPicker ucBenutzer;
        private ZephirRadioButton raGrafisch;
        private ZephirRadioButton raTabellarisch;
        private GroupBox gbAbschrPlanDarst;
        private EditableComboBox cobRaum;
        private ZephirLabel label4;
        private SachKontoPicker ucAnlagenkonto;
        private GroupBox gbAbschreibung;
        private DecimalTextBox tbAK;
        private ZephirDatePicker dateAbschrDatum;
        private ZephirLabel laAbschrDatum;
        private ZephirLabel laAK;
        private DecimalTextBox tbLeistungJahr;
        private DecimalTextBox tbGesamtleistung;
        private ZephirLabel laLeistungJahr;
        private ZephirLabel laGesamtleistung;
        private ZephirLabel laAfaSatz;
        private ZephirRadioButton raLinear;
        private ZephirRadioButton raDegressiv;
        private ZephirRadioButton raLeistung;
        private ZephirLabel laAbschrMethode1;
        private ZephirCheckBox cbRWRedBemessung;
        private DecimalTextBox tbErinnerungsRestwert;
        private ZephirLabel laErinnerungsRestwert;
        private SachKontoPicker ucAbschreibungskonto;
        private ZephirLabel laAbschrKonto;
        private IntegerTextBox tbNutzungsd;
        private ZephirLabel laNutzungsd;
        private ZephirButton buAfA_Tabelle;
        private BereichePicker bereichePicker1;
        private ZephirLabel label5;
        private ArbeitplatzPicker ucArbeitsplatz;
        private ZephirDatePicker dateFertiggestellt;
        private ZephirDatePicker dateBegonnen;
        private ZephirLabel laBegonnen;
        private GroupBox gbAbschrPlan;
        private GrafikAbschreibung grafikAbschreibung;
        private AbschreibungsplanControl ucAbschreibungsplan;
        private ZephirSplitter splNotizenUndDokumente;
        private GroupBox gbText;
        private ZephirTextBox tbNotizen;
        private Panel paAbschreibungsmethode;
        private DecimalTextBox tbAfaSatzLinear;
        private Panel paLeistung;
        private ZephirLabel zephirLabel1;
        private DecimalTextBox tbAfaSatzDegressiv;
        private ZephirLabel zephirLabel2;
        private Panel paAfaSätze;
        private ZephirRadioButton raKeineAbschreibung;
        private ZephirRadioButton raSofortabschreibungGWG;
        private ZephirLabel zephirLabel3;
        private IntegerTextBox tbWechselJahr;
        private ZephirLabel laFertiggestellt;
        protected ToolStripButton tsBuchen;
        protected ToolStripButton tsAnlagespiegel;
        protected ToolStripSplitButton tsBerichte;
        protected ToolStripSplitButton tsDruckenDropDown;
        private ToolStripMenuItem miVerschrottungsliste;
        private ToolStripMenuItem miVerschrottungsprotokoll;
        private ToolStripMenuItem miZugänge;
        private ToolStripMenuItem miDruckenDatensatz;
        private ToolStripMenuItem miDruckenListe;
        private ToolStripMenuItem miAbschreibungsplanJ;
        private ToolStripMenuItem miAbschreibungsplanM;
        private ZephirRadioButton raGWGseit2008;
        private ZephirLabel laAbschrMethode2;

        /// <summary>
        /// Delegates to the three-argument constructor with false and an empty string.
        /// </summary>
        public AnlagenGutForm(User User)
            : this(User, false, String.Empty)
        {
        }

        /// <summary>
        /// Delegates to the three-argument constructor, passing an empty string as the third
        /// argument.
        /// </summary>
        public AnlagenGutForm(User User, bool Suche)
            : this(User, Suche, String.Empty)
        {
        }

        /// <summary>Aktuelles Anlagegut.</summary>
        public Anlagengut AktAnlagengut
        {
            get { return aktAnlagengut; }
        }

        /// <summary>
        /// Hands the current asset to the base form as its generic record, so base-class operations
        /// act on the same object as this form.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return aktAnlagengut; }
        }

        /// <summary>Zeichnet die Grafik des Abschreibungsverlaufs neu.</summary>
        private void AfAGrafikAktualisieren()
        {
            // A monthly plan is used so the chart gets one point per month.
            AbschreibungsplanListe abGrafik = new AbschreibungsplanListe(AktAnlagengut, PeriodenTyp.Monatlich);
            // The extra leading point sits one month before depreciation starts; for example, a
            // start in January gives December of the previous year.
            DateTime anschaffung = AktAnlagengut.BeginnAbschreibung.AddMonths(-1);
            AbschreibungsPeriode[] perioden = abGrafik.AbschreibungsPerioden;
            // The array is one slot longer so the plan's periods can be shifted right by one,
            // leaving index 0 for the starting point.
            AbschreibungsPeriode[] newPerioden = new AbschreibungsPeriode[perioden.Length + 1];
            Array.Copy(perioden, 0, newPerioden, 1, perioden.Length);
            newPerioden[0] = new AbschreibungsPeriode();
            newPerioden[0].Jahr = anschaffung.Year;
            newPerioden[0].Monat = anschaffung.Month;
            // The starting point carries the full acquisition cost as book value, so the curve
            // begins at the undepreciated amount before the first depreciation month.
            newPerioden[0].Buchwert = AktAnlagengut.AnschaffungskostenBerechnen();

            grafikAbschreibung.Init(newPerioden);
        }

        /// <summary>Setzt den linearen AfA-Satz; bei Degressiv stattdessen den degressiven Satz.</summary>
        private void AfaSatz_Bestimmen()
        {
            // A useful life of zero would divide by zero below, so both rate boxes are then left
            // unchanged.
            if (aktAnlagengut.Nutzungsdauer == 0)
            {
                return;
            }
            // For example, a useful life of 8 gives 100 / 8 = 12.5 percent linear.
            decimal afaSatzLinear = 100 / (decimal)aktAnlagengut.Nutzungsdauer;

            decimal afaSatzDegressiv = 0;

            if (!raLinear.Checked)
            {
                if (raDegressiv.Checked)
                {
                    // With a useful life of 8 the linear rate is 12.5, which gives min(25, 20) =
                    // 20 up to 2005, min(37.5, 30) = 30 up to 2008, and min(31.25, 25) = 25
                    // otherwise. An empty purchase date also falls through to the last branch.
                    if (DateKaufdatum.ZephirValue != null && DateKaufdatum.ZephirValue.Date.Year <= 2005)
                        afaSatzDegressiv = Math.Min(afaSatzLinear * 2, 20);

                    else if (DateKaufdatum.ZephirValue != null && DateKaufdatum.ZephirValue.Date.Year <= 2008)
                        afaSatzDegressiv = Math.Min(afaSatzLinear * 3, 30);
                    else
                        afaSatzDegressiv = Math.Min(afaSatzLinear * new decimal(2.5), 25);

                    // In the degressive case only the degressive box is written; the return skips
                    // the linear box.
                    tbAfaSatzDegressiv.Value = afaSatzDegressiv;
                    return;
                }
                // Reached when neither linear nor degressive is checked: the degressive factor is
                // cleared and the linear rate is still shown.
                aktAnlagengut.AfaSatzFaktorDegressiv = 0;
            }
            tbAfaSatzLinear.Value = afaSatzLinear;
        }

        /// <summary>Berechnet die Änderung der Anschaffungs-/Herstellungskosten aus den AK-Veränderungen.</summary>
        private decimal AHKÄnderungBerechnen()
        {
            decimal ak;

            ak = 0;

            // Each entry adds to or subtracts from the running total by its kind, and kinds not
            // tested below leave it unchanged. For example, an addition of 1000 + 50 costs − 20
            // discount and a subsidy of 300 give 1030 − 300 = 730.
            foreach (AnlageTeil at in aktAnlagengut.Veränderungen)
            {
                if (at.AkVeränderung == AkVeränderung.Zugang || at.AkVeränderung == AkVeränderung.NachträglicheAk)
                {
                    ak = ak + at.Einkaufspreis + at.Anschaffungsnebenkosten - at.Preisnachlass;
                }
                else if (at.AkVeränderung == AkVeränderung.AkMinderung || at.AkVeränderung == AkVeränderung.Zuschuss)
                {
                    ak = ak - (at.Einkaufspreis + at.Anschaffungsnebenkosten - at.Preisnachlass);
                }
                else if (at.AkVeränderung == AkVeränderung.Teilabgang)
                {
                    decimal anteilszahlbetrag;

                    anteilszahlbetrag = 0;

                    decimal ekNetto = at.Einkaufspreis + at.Anschaffungsnebenkosten - at.Preisnachlass;

                    // A fresh monthly plan is built for each partial disposal to find the book
                    // value at the disposal's start month.
                    AbschreibungsplanListe abschreibung = new AbschreibungsplanListe(aktAnlagengut, PeriodenTyp.Monatlich);

                    foreach (AbschreibungsPeriode periode in abschreibung.AbschreibungsPerioden)
                    {
                        if (periode.Zeitgleich(at.BeginnAbschreibung))
                        {
                            // The cost removed is the disposal's share of book value plus
                            // disposal, times that period's acquisition cost; for example, net 200
                            // against book value 800 and cost 1000 gives 200 / 1000 × 1000 = 200.
                            anteilszahlbetrag = ekNetto / (periode.Buchwert + ekNetto) * periode.Anschaffungskosten;
                            break;
                        }
                    }

                    // If no period matches the start month, the share stays 0 and nothing is
                    // subtracted.
                    ak = ak - anteilszahlbetrag;
                }
            }

            return ak;
        }

        protected override void Bearbeiten()
        {
            // Runs only when the edit button is enabled and a record is present, so keyboard
            // shortcuts or other callers cannot edit a disabled or empty form.
            if (!tsBearbeiten.Enabled || aktAnlagengut == null)
            {
                return;
            }

            try
            {
                // QueryEditmode can throw ApplicationException; in that case bearbeiten stays
                // unchanged, the mask is not reloaded and only a notification is shown.
                aktAnlagengut.QueryEditmode();
                // Must come before MaskenLaden so that every tab is filled for editing.
                bearbeiten = true;
                MaskenLaden();
                geladen = true;
                Editiermodus(true);
                tbInventarNr.Focus();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }

            // Runs whether or not entering edit mode succeeded, so the components list is
            // protected in both outcomes.
            lvBestandteile.Protected = true;
        }

        private void ButtonStart()
        {
            // The item list is cleared and rebuilt so the toolbar holds exactly these items in
            // this order.
            toolStripBase.Items.Clear();
            toolStripBase.Items.AddRange(
                new ToolStripItem[]
                {
                    tsNeu, tsBearbeiten, tsKopieren, tsSpeichern, tsVerwerfen, tsLöschen, tsBuchen, tsAnlagespiegel,
                    tsBerichte, tsDruckenDropDown, tsHilfe, tsBeenden
                });

            // Start state with no record: only new, asset overview, reports, help and exit are
            // enabled; the record-dependent commands stay off until a record exists.
            tsNeu.Enabled = true;
            tsBearbeiten.Enabled = false;
            tsKopieren.Enabled = false;
            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;
            tsLöschen.Enabled = false;
            tsBuchen.Enabled = false;
            tsAnlagespiegel.Enabled = true;
            tsBerichte.Enabled = true;
            tsHilfe.Enabled = true;

            tsBuchen.Image = Resources.ok;
            tsAnlagespiegel.Image = Resources.Grafik;
            tsBerichte.Image = Resources.Bericht;

            tsBeenden.Enabled = true;
        }

        protected override void Drucken()
        {
            // Printing opens the drop-down so the user chooses between printing the record and
            // printing the list.
            tsDruckenDropDown.ShowDropDown();
        }

        protected override void Editiermodus(bool Editable)
        {
            base.Editiermodus(Editable);

            // These controls are protected after the base call, so the base call cannot unlock
            // them; they stay read-only even in edit mode.
            ucAbschreibungskonto.Protected = true;
            ucAnlagenkonto.Protected = true;
            tbAK.Protected = true;
            tbAfaSatzDegressiv.Protected = true;
            tbAfaSatzLinear.Protected = true;
        }

        private void InitForm()
        {
            // The depreciation account picker needs the current user before any record is loaded
            // into it.
            ucAbschreibungskonto.User = User.Current;

            dbConn = User.Current.Datenbankverbindung;

            // The category list is filled from the categories table, and the where clause leaves
            // out the entry with ID 1.
            cobKategorie.SetContent("Kategorie", dbConn, "AnlagenKategorien", "KategorieID", "aKategorieName", "where KategorieID <>1");

            LeereMaskeLaden(tcFormular);

            // Handlers are installed for the whole tab control and then removed for the
            // depreciation tab, so edits there are not handled like edits on the other tabs.
            ChangedHandlerInstallieren(tcFormular);
            ChangedHandlerDeinstallieren(tabAbschreibung);
            // Selecting or activating an entry in the search panel's list is routed to this form's
            // handlers.
            ucSuchPanel.AnlageGutListView.SelectedIndexChanged += AnlageGutListView_SelectedIndexChanged;
            ucSuchPanel.AnlageGutListView.ItemActivate += AnlageGutListView_ItemActivate;
            ButtonStart();

            laGWG.Text = String.Empty;
        }

        protected override void Kopieren()
        {
            if (!tsKopieren.Enabled)
            {
                return;
            }

            // A false answer from the save prompt cancels the copy and leaves the current record
            // untouched.
            if (!Speicherabfrage())
            {
                return;
            }

            try
            {
                // Edit mode for the current record is left before aktAnlagengut is replaced by the
                // copy.
                BearbeitenVerlassen(true);

                // The copy is built from the current record, and the inserting flag is set while
                // its ID goes into the search list.
                aktAnlagengut = new Anlagengut(aktAnlagengut);

                inserting = true;
                ucSuchPanel.AnlageGutListView.InsertNewItem(aktAnlagengut.ID);
                inserting = false;
                MaskenLaden();
                // Called directly with null arguments to update the category-dependent controls
                // for the copy.
                cobKategorie_SelectedIndexChanged(null, null);

                Bearbeiten();

                // Marks the copy as changed, so it has to be saved or discarded.
                DatensatzWurdeVerändert();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        protected override void Löschen()
        {
            if (!tsLöschen.Enabled || aktAnlagengut == null)
            {
                return;
            }

            // The default button is No, so pressing Enter does not delete the record.
            if (
                MessageBox.Show(
                    this, Sprachtools.Translate("Dieses Anlagegut wirklich löschen?"), Sprachtools.S_Achtung,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {
                aktAnlagengut.Delete();

                // Delete can leave the record in place; this flag, not an exception, decides
                // whether the documents and the list entry are removed.
                if (aktAnlagengut.Deleted)
                {
                    // The record's documents are removed before its entry leaves the search list.
                    docControl1.Activate(aktAnlagengut.ID, "");
                    docControl1.KillColumn(aktAnlagengut.ID);
                    ucSuchPanel.AnlageGutListView.DeleteItem(aktAnlagengut.ID);
                    // When removing the entry leaves nothing selected, the mask is cleared so it
                    // does not show the deleted record.
                    if (ucSuchPanel.AnlageGutListView.SelectedIndices.Count == 0)
                    {
                        LeereMaskeLaden(tcFormular);
                    }
                }
                else
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Dieses Anlagegut kann nicht gelöscht werden"));
                }
            }
        }

        protected override void MaskenLaden()
        {
            if (aktAnlagengut == null)
            {
                LeereMaskeLaden(tcFormular);
                // The chart is cleared as well, since LeereMaskeLaden is given only the tab
                // control.
                grafikAbschreibung.Init(null);
                return;
            }

            // While isLoading is true, handlers that check it, such as Nutzungsdauer_Berechnen, do
            // not write back into the record as fields are filled.
            isLoading = true;

            // Outside edit mode only the selected tab is loaded; in edit mode every tab is loaded.
            if (tcFormular.SelectedTab == tabAllgemein || bearbeiten)
            {
                TabAllgemeinLaden();
            }

            if (tcFormular.SelectedTab == tabFaktura || bearbeiten)
            {
                TabFakturaLaden();
            }

            if (tcFormular.SelectedTab == tabAbschreibung || bearbeiten)
            {
                TabAbschreibungLaden();
                if (tcFormular.SelectedTab == tabAbschreibung)
                {
                    // The depreciation tab is made editable only when it is the tab on screen.
                    SetEditable(tabAbschreibung, true);
                }
            }

            // The cost-accounting tab and the three lists are reloaded on every call, whatever tab
            // is selected.
            TabKalkulatorischLaden();

            Update_lvAnlageTeile();
            Update_lvAKVeränderungen();
            Update_lvAbZuschreibungen();

            if (bearbeiten || tcFormular.SelectedTab == tabDokumente)
            {
                TabDokumenteLaden();
            }

            // Runs while isLoading is still true, so the category-dependent controls are updated
            // without counting as a user change.
            cobKategorie_SelectedIndexChanged(this, EventArgs.Empty);

            isLoading = false;
        }

        protected override void Neu()
        {
            if (!tsNeu.Enabled || !Speicherabfrage())
            {
                return;
            }

            try
            {
                // Edit mode for the previous record is left before aktAnlagengut is replaced.
                BearbeitenVerlassen(true);

                tcFormular.SelectedTab = tabAllgemein;
                aktAnlagengut = new Anlagengut();

                inserting = true;
                ucSuchPanel.AnlageGutListView.InsertNewItem(aktAnlagengut.ID);
                inserting = false;
                // The mask is emptied and made editable before bearbeiten is set and MaskenLaden
                // fills every tab from the new object.
                LeereMaskeLaden(tcFormular);
                Editiermodus(true);
                DatensatzWurdeVerändert();

                bearbeiten = true;

                MaskenLaden();
                geladen = true;

                // The constructor arguments give 1.0 when the parameter's Erinnerungswert flag is
                // set and 0.0 otherwise.
                tbErinnerungsRestwert.Value = AbuParameter.GetAbuParameter().Erinnerungswert ? new Decimal(10, 0, 0, false, 1) : new Decimal(0, 0, 0, false, 1);

                tbInventarNr.Focus();
                UpdateButtons();

                // The search result is refreshed once the new record is in edit mode.
                ucSuchPanel.UpdateSearchResult();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Anlegen"));
                // the refused new asset is thrown away
                VerwerfenAusführen();
            }
        }

        /// <summary>Leitet die lineare Nutzungsdauer aus dem AfA-Satz ab.</summary>
        private void Nutzungsdauer_Berechnen()
        {
            // Skipped during loading so that filling the mask does not rewrite the useful life,
            // and skipped for degressive because the degressive rate does not determine it.
            if (isLoading || raDegressiv.Checked)
            {
                return;
            }

            if (tbAfaSatzLinear.Value != Decimal.Zero)
            {
                // Convert.ToInt32 rounds to the nearest integer, with ties going to the even
                // number: 30 percent gives 100 / 30 ≈ 3.33, so 3, and 40 percent gives 2.5, so 2.
                aktAnlagengut.Nutzungsdauer = Convert.ToInt32(100 / tbAfaSatzLinear.Value);
            }
            else
            {
                // An empty or zero rate sets the useful life to 0, which Pflichtfelder_prüfen
                // later rejects.
                aktAnlagengut.Nutzungsdauer = 0;
            }
            tbNutzungsd.Value = aktAnlagengut.Nutzungsdauer;
        }

        public void Pflichtfelder_prüfen()
        {
            // The checks run in a fixed order and stop at the first failure with an
            // ApplicationException carrying a translated message.
            if (cobNutzer.SelectedIndex == -1)
            {
                throw new ApplicationException(Sprachtools.Translate("Bitte Nutzertyp auswählen"));
            }
            if (cobKategorie.SelectedIndex == -1)
            {
                throw new ApplicationException(Sprachtools.Translate("Bitte Kategorie auswählen"));
            }
            if (tbInventarNr.Text == string.Empty)
            {
                throw new ApplicationException(Sprachtools.Translate("Bitte Inventar-Nr. eingeben"));
            }
            if (tbBezeichnung.Text == string.Empty)
            {
                throw new ApplicationException(Sprachtools.Translate("Bitte Bezeichnung eingeben"));
            }
            // Either a purchase date or a completion date is enough; the check fails only when
            // both are empty.
            if (DateKaufdatum.ZephirValue == null && dateFertiggestellt.ZephirValue == null)
            {
                DateKaufdatum.Focus();

                throw new ApplicationException(Sprachtools.Translate("Bitte das Kaufdatum oder das Bauende auswählen"));
            }
            if (tbNutzungsd.Value == 0)
            {
                // The tab is switched before focusing so the user sees the useful-life field the
                // message refers to.
                tcFormular.SelectedTab = tabFaktura;
                tbNutzungsd.Focus();
                throw new ApplicationException(Sprachtools.Translate("Bitte Nutzungsdauer eingeben"));
            }
        }

        /// <summary>Blendet die Degressiv-spezifischen Controls ein/aus.</summary>
        private void ShowDegrsvControls(bool BShow)
        {
            zephirLabel1.Visible = BShow;
            zephirLabel2.Visible = BShow;
            zephirLabel3.Visible = BShow;
            tbWechselJahr.Visible = BShow;
            tbAfaSatzDegressiv.Visible = BShow;
        }

        private void ShowNotifications()
        {
            if (supressNotifyWin)
            {
                return;
            }
            // The collected messages are joined with a line break after each one and shown
            // together in one modal window.
            List<string> notifications = AbschreibungsplanListe.GetNotifications();
            if (notifications.Count > 0)
            {
                string message = string.Empty;
                foreach (string notification in notifications)
                {
                    message += notification + "\r\n";
                }
                using (EventLogWindow evlog = new EventLogWindow(message))
                {
                    evlog.ShowDialog(this);
                }
                supressNotifyWin = true;
            }
        }
    }
}
