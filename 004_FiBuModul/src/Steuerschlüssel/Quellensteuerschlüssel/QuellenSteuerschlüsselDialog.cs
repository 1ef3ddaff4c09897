/*
 * Maintains withholding-tax keys in a master–detail mask. Selecting a row in the search panel
 * reloads that key from the database into aktQuellenSteuerschlüssel and fills both tab pages; for
 * GwSt keys it also shows the location and category list. The toolbar overrides Neu, Kopieren,
 * Bearbeiten, Speichern, Verwerfen and Löschen all read or replace that one record. The
 * editiermodus and inserting flags decide what the selection and field handlers may do. Speichern
 * validates in a fixed order before copying the controls into the record, while category links are
 * saved at once, apart from the key.
 */
namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
    using System;
    using Base;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using FiBuModul.Sachkonto;
    using Stammdaten.Orte;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls;

    /// <summary>
    /// Steuerschlüsselmaske
    /// </summary>
    public class QuellenSteuerschlüsselDialog : ZephirBaseForm3
    {
        /// <summary>
        /// The record shown in the mask, or null when no key is selected. The selection handler,
        /// Neu and Kopieren replace it, and KeinStSchlüsselAusgewählt sets it back to null. Every
        /// toolbar action reads it, and most of them start with a null check.
        /// </summary>
        private Steuerschlüssel aktQuellenSteuerschlüssel;

        /// <summary>
        /// Base article ID from the article-mode constructor. It is only passed on to the search
        /// panel, and the normal constructor passes 0.
        /// </summary>
        private int basisartikelID;

        /// <summary>
        /// Fixed in the constructor. When true, the editing toolbar items are removed and row
        /// activation is not wired to Bearbeiten.
        /// </summary>
        private bool artikelmodus = false;

        /// <summary>
        /// True only while Neu or Kopieren adds the new row to the search list, so that the
        /// selection handler skips the event this raises.
        /// </summary>
        private bool inserting = false;

        #region Windows Forms Designer generated code

        /// <summary>
        /// Owns imageList1 and errorProvider, which are created with it in InitializeComponent and
        /// released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ErrorProvider errorProvider;

        //Tabcontrol & Controls
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ZephirComboBox cobSchlüsselart;
        private ZephirTextBox tbBezeichnung;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private ZephirLabel label14;
        private ZephirLabel label8;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Holds the key number. For a new key the items are the free numbers of the chosen type.
        /// Speichern and EingabenPrüfen parse its text with int.Parse.
        /// </summary>
        private ZephirComboBox cobSchlNummer;
        /// <summary>
        /// Rate entry. The items come from the steuersatz table, the text is parsed with
        /// decimal.Parse, and the designer limits it to 5 characters.
        /// </summary>
        private EditableComboBox cobStSatz;
        /// <summary>
        /// The list on the left. Its rows carry the key ID as Tag, and UpdateListView and the
        /// selection handler rely on that.
        /// </summary>
        private QuellenSteuerschlüsselSuchPanel ucSuchPanel;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        /// <summary>
        /// Sales and purchase accounts are both required for an unlocked key in FelderPrüfen. The
        /// exemption account picker below is optional.
        /// </summary>
        private SachKontoPicker ucVerkaufKonto;
        private SachKontoPicker ucEinkaufKonto;
        /// <summary>
        /// Despite its name, this field is loaded from and saved to the key's MaxBetrag.
        /// </summary>
        private DecimalTextBox tbMaxfaktor;
        private ZephirLabel zephirLabel4;
        private DecimalTextBox tbMinFaktor;
        private ZephirLabel zephirLabel3;
        private DecimalTextBox tbMinBetrag;
        private ZephirLabel zephirLabel2;
        private ZephirComboBox cobBerechnungsbasis;
        private ZephirLabel zephirLabel1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox gbSteuerrestriktionen;
        /// <summary>
        /// Read-only tax rule matrix on the Info page. Each row's Tag holds a
        /// QuellenSteuerschlüsselRestriktion.
        /// </summary>
        private EditableListView lvSteuerrestriktionen;
        private System.Windows.Forms.ColumnHeader chSteuerregelungLieferant;
        private System.Windows.Forms.ColumnHeader chSteuerregelungKunde;
        private System.Windows.Forms.ColumnHeader chQStSchlüssel;
        private System.Windows.Forms.ColumnHeader chLieferantQStBefreit;
        private System.Windows.Forms.ColumnHeader chSteuerart;
        private System.Windows.Forms.GroupBox groupBox5;
        private ZephirRichTextBox rtbBeschreibung;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Category list for GwSt keys. Real rows carry a QuellenSteuerschlüsselKategorie as Tag,
        /// and the list's NeuItem row is removed before a real row is inserted.
        /// </summary>
        private EditableListView lvQStKategorie;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chOrt;
        private System.Windows.Forms.ColumnHeader chDienstleistung;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chSteuersatz;
        private ZephirLabel lOrt;
        /// <summary>
        /// Location of the key. Protection is set in Editiermodus and by the category handlers, and
        /// Speichern copies its OrtID for every key type.
        /// </summary>
        private OrtePicker ucOrt;
        private ColumnHeader chQStNummer;
        /// <summary>
        /// Lock flag. FelderPrüfen may set it, and Speichern copies it into the record's Sperre.
        /// </summary>
        private ZephirCheckBox cbxSperre;
        private SachKontoPicker ucBefreiungsKonto;
        private ZephirLabel zephirLabel5;
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Normal mode for the given user, with no preselected number and no base article.
        /// </summary>
        public QuellenSteuerschlüsselDialog(User User) :
            this(User, false, null, false, 0)
        {
        }

        /// <summary>
        /// Article mode for User.Current. It passes true for the search flag and the given base
        /// article ID on to the main constructor.
        /// </summary>
        public QuellenSteuerschlüsselDialog(int BasisartikelID) :
            this(User.Current, true, null, true, BasisartikelID)
        {
        }

        /// <summary>
        /// Both other constructors chain here. The designer controls must exist before
        /// InitZephirBaseClass, because it receives ucSuchPanel and tcFormular.
        /// </summary>
        public QuellenSteuerschlüsselDialog(User User, bool suche, string nummer, bool Artikelmodus, int BasisArtikelID) :
              base(User, CallaTia.LizenzTyp.FinanzenUndControlling, "29")
        {
            InitializeComponent();

            InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
            // Without a current user the constructor returns here, so the user, tooltips, pickers,
            // combo contents and list handlers all stay unset.
            if (User.Current == null) return;

            basisartikelID = BasisArtikelID;

            this.artikelmodus = Artikelmodus;
            // The user is stored before the search panel and account pickers below receive it.
            this.user = User;
            tsBearbeiten.ToolTipText = Sprachtools.Translate("Bearbeiten des ausgewählten Quellensteuerschlüssels");
            tsDrucken.ToolTipText = Sprachtools.Translate("Ausdrucken des ausgewählten Quellensteuerschlüssels");
            tsKopieren.ToolTipText = Sprachtools.Translate("Erstellt eine Kopie des ausgewählten Quellensteuerschlüssel");
            tsKopieren.Visible = true;
            tsLöschen.ToolTipText = Sprachtools.Translate("Löschen des ausgewählten Quellensteuerschlüssels");
            tsNeu.ToolTipText = Sprachtools.Translate("Erstellen eines neuen Quellensteuerschlüssels");
            tsSpeichern.ToolTipText = Sprachtools.Translate("Speichert den ausgewählten Quellensteuerschlüssel");
            tsVerwerfen.ToolTipText = Sprachtools.Translate("Verwerfen aller Änderungen seit dem letzten Speichern");

            // In article mode the dialog is only for picking keys, so all toolbar actions that
            // change data are removed. Activating a row does not open edit mode either.
            if (artikelmodus)
            {
                this.toolStripBase.Items.Remove(this.tsBearbeiten);
                this.toolStripBase.Items.Remove(this.tsSpeichern);
                this.toolStripBase.Items.Remove(this.tsNeu);
                this.toolStripBase.Items.Remove(this.tsLöschen);
                this.toolStripBase.Items.Remove(this.tsKopieren);
                this.toolStripBase.Items.Remove(this.tsVerwerfen);
            }

            // Selects the manual topic for this dialog in the base form.
            HandBuchTyp = HandBuchTyp.Quellensteuerschluessel;

            // The search panel gets user, mode and base article before VorauswahlSetzen is called
            // at the end of the constructor.
            ucSuchPanel.User = user;
            ucSuchPanel.Artikelmodus = artikelmodus;
            ucSuchPanel.BasisArtikelID = basisartikelID;

            // All three account pickers use the same account function.
            ucVerkaufKonto.User = user;
            ucVerkaufKonto.Funktion = KontoFunktion.Quellensteuer;

            ucEinkaufKonto.User = user;
            ucEinkaufKonto.Funktion = KontoFunktion.Quellensteuer;

            ucBefreiungsKonto.User = user;
            ucBefreiungsKonto.Funktion = KontoFunktion.Quellensteuer;

            // Only the types from Quellensteuerindex upward are listed. This is the base of the
            // index offset used in the rest of the dialog.
            cobSchlüsselart.Items.AddRange(SchlüsselArt.GetValues(SchlüsselArt.NullSchlüssel.ID, SchlüsselArt.Quellensteuerindex));
            // The index of each entry is used as the Berechnungsbasis ID in
            // BemessungsgrundlageSetzen, MaskenLaden and Speichern.
            cobBerechnungsbasis.Items.AddRange(Berechnungsbasis.GetValues());

            // Rates come sorted by value from the query, so the combo's own sorting is turned off.
            this.cobStSatz.Sorted = false;
            // Loads the rates from the steuersatz table with the given columns and the ORDER BY
            // clause, which sorts them by fpSatz ascending.
            this.cobStSatz.SetContent("StSatz", dbConn, "steuersatz", "StSatzID", "fpSatz", " ORDER BY fpSatz ASC");

            ChangedHandlerInstallieren(tcFormular);

            // The selection handler is wired in both modes, so article mode can still pick and
            // display keys.
            ucSuchPanel.SteuerschlüsselListView.SelectedIndexChanged += new EventHandler(SteuerschlüsselListView_SelectedIndexChanged);
            if (!artikelmodus)
                ucSuchPanel.SteuerschlüsselListView.ItemActivate += new EventHandler(SteuerschlüsselListView_ItemActivate);

            // The empty state is set before the preselection, so a given number opens with a clean
            // mask.
            KeinStSchlüsselAusgewählt();
            ucSuchPanel.VorauswahlSetzen(nummer);
            ucSuchPanel.Laden = false;
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Hands the current record to the base form. It returns null when no key is selected.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return aktQuellenSteuerschlüssel; }
        }

        /// <summary>
        /// Write-only. The value goes straight to the search panel and is not stored here.
        /// </summary>
        public SchlüsselArt QuellenSchlüsselart
        {
            set { ucSuchPanel.QuellenSchlüsselart = value; }
        }

        /// <summary>
        /// Read-only access to the current record, or null when no key is selected.
        /// </summary>
        public Steuerschlüssel QuellenSteuerschlüssel
        {
            get { return aktQuellenSteuerschlüssel; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Runs from the toolbar or from row activation. The tsBearbeiten check stops a second call
        /// while edit mode is already on, because UpdateButtons disables the button then.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (!tsBearbeiten.Enabled || aktQuellenSteuerschlüssel == null)
                return;
            // A key with NullSchlüssel is never opened for editing.
            if (aktQuellenSteuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel)
            {
                // Editiermodus calls UpdateButtons, which sets this button again from
                // !editiermodus. The result is the same, but the button is already off before the
                // mode switch.
                tsBearbeiten.Enabled = false;
                Editiermodus(true);
                tbBezeichnung.Focus();
                // The tax rule matrix is shown for information only and is never editable here.
                lvSteuerrestriktionen.Protected = true;
                // A locked key may not get categories, so the category list follows the lock flag.
                lvQStKategorie.Protected = aktQuellenSteuerschlüssel.Sperre;
                // Wenn eine Quellensteuerkategorie existiert, muss dieser Eintrag aus dem ListView entfernt werden, damit die
                // Sachkonto Picker nicht nochmal neu erstellt werden.
                if (lvQStKategorie.Items.Count > 1)
                {
                    lvQStKategorie.NeuItem.Remove();
                }
            }
        }

        /// <summary>
        /// setzt je nach operation die benötigte bemessungsgrundlage.
        /// </summary>
        private void BemessungsgrundlageSetzen()
        {
            // The combo lists key types from Quellensteuerindex upward, so a type's ID is its
            // SelectedIndex plus Quellensteuerindex (index 2 means ID Quellensteuerindex + 2).
            // MaskenLaden subtracts the same offset, so both places must change together.
            if (cobSchlüsselart.SelectedIndex + SchlüsselArt.Quellensteuerindex == SchlüsselArt.QuellensteuerGewinn.ID)
            {
                // Berechnungsbasis IDs are used directly as combo indices here, so the order of
                // Berechnungsbasis.GetValues() must match the IDs.
                cobBerechnungsbasis.SelectedIndex = Berechnungsbasis.Nettobetrag.ID;
                // Gewinn keys use the net amount and hide location and categories. GwSt uses the
                // net amount and shows both, and MwSt uses the tax amount. Any other index leaves
                // base and visibility unchanged.
                groupBox4.Visible = false;
                lOrt.Visible = false;
                ucOrt.Visible = false;

            }
            else if (cobSchlüsselart.SelectedIndex + SchlüsselArt.Quellensteuerindex == SchlüsselArt.QuellensteuerGwSt.ID)
            {
                // Only GwSt keys show the location and category controls, matching the visibility
                // set by the selection handler for stored keys.
                cobBerechnungsbasis.SelectedIndex = Berechnungsbasis.Nettobetrag.ID;
                groupBox4.Visible = true;
                lOrt.Visible = true;
                ucOrt.Visible = true;
            }
            else if (cobSchlüsselart.SelectedIndex + SchlüsselArt.Quellensteuerindex == SchlüsselArt.QuellensteuerMwSt.ID)
            {
                // Example: for a MwSt key, cobBerechnungsbasis moves to index
                // Berechnungsbasis.Steuerbetrag.ID.
                cobBerechnungsbasis.SelectedIndex = Berechnungsbasis.Steuerbetrag.ID;
                groupBox4.Visible = false;
                lOrt.Visible = false;
                ucOrt.Visible = false;
            }
        }

        /// <summary>
        /// Empty override, so the print action has no effect in this dialog.
        /// </summary>
        protected override void Drucken()
        {
        }

        /// <summary>
        /// Switches every tab page between editable and protected and records the flag that the
        /// field handlers check. UpdateButtons runs last, so the toolbar reflects the new flag.
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            editiermodus = editable;
            foreach (TabPage page in tcFormular.TabPages)
            {
                SetEditable(page, editable);
            }
            if (!editable)
            {
                // When edit mode ends, focus goes back to the base form's active list.
                ActiveListView.Focus();
            }

            // Protection is decided only for stored keys in edit mode. New keys keep everything editable;
            // outside edit mode SetEditable has protected the lists.
            if (editable && (aktQuellenSteuerschlüssel != null) && (!aktQuellenSteuerschlüssel.IsNew))
            {
                // Runs a database query each time a stored key enters edit mode. The result holds
                // only for this edit session.
                bool istverwendet = Verwendungabfragen();
                cobSchlüsselart.Protected = istverwendet;
                cobSchlNummer.Protected = istverwendet;
                cobStSatz.Protected = istverwendet;
                cobBerechnungsbasis.Protected = istverwendet;
                // The location is locked while the key is in use, or while exactly one real
                // category (non-null Tag) is assigned, because that category depends on the
                // location.
                ucOrt.Protected = istverwendet || lvQStKategorie.Items.Count == 1 && lvQStKategorie.Items[0].Tag != null;
            }
            // The account pickers simply follow edit mode, whether or not the key is in use.
            if (editable)
            {
                ucVerkaufKonto.Protected = false;
                ucEinkaufKonto.Protected = false;
                ucBefreiungsKonto.Protected = false;
            }
            else
            {
                // Outside edit mode the pickers are locked again, including after
                // cobSchlüsselart_Leave unlocked them for a new key.
                ucVerkaufKonto.Protected = true;
                ucEinkaufKonto.Protected = true;
                ucBefreiungsKonto.Protected = true;
            }
            UpdateButtons();
        }

        /// <summary>
        /// prueft die gemachten Eingaben.
        /// </summary>
        private bool EingabenPrüfen()
        {
            // This parse runs for every save. A non-numeric number is reported and makes the
            // result false, but the checks for new keys below still run.
            bool schlnr;
            try
            {
                // Example: a locked new key with an empty number passes FelderPrüfen, but fails
                // here and in the empty-number check below, so locking does not allow saving
                // without a number.
                aktQuellenSteuerschlüssel.StSchlNr = int.Parse(cobSchlNummer.Text);
                schlnr = true;
            }
            catch (FormatException)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Eingabe hat das falsche Format!"));
                cobSchlNummer.Focus();
                schlnr = false;
            }

            // A non-numeric rate only moves focus here, with no message. The result is still
            // false.
            bool sSatz;
            try
            {
                aktQuellenSteuerschlüssel.Steuersatz = decimal.Parse(cobStSatz.Text);
                sSatz = true;
            }
            catch (FormatException)
            {
                cobStSatz.Focus();
                sSatz = false;
            }

            if (aktQuellenSteuerschlüssel != null && aktQuellenSteuerschlüssel.IsNew)
            {
                try
                {
                    // An empty number gets its own message, because int.Parse would otherwise
                    // report it only as a format error.
                    if (cobSchlNummer.Text == "")
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Diese Schlüsselnummer ist leer!"));
                        cobSchlNummer.Focus();
                        return false;
                    }
                    else
                    {
                        // Parsed again here so that the Vorhanden check sees the number of this
                        // attempt.
                        aktQuellenSteuerschlüssel.StSchlNr = int.Parse(cobSchlNummer.Text);
                        // The type is set before the Vorhanden check, so uniqueness is checked for
                        // the number within the chosen type.
                        aktQuellenSteuerschlüssel.Schlüsselart = SchlüsselArt.GetByID(this.cobSchlüsselart.SelectedIndex + SchlüsselArt.Quellensteuerindex);

                        //Test ob Schlüsselnummer vorhanden ist!
                        if (aktQuellenSteuerschlüssel.Vorhanden)
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Diese Schlüsselnummer {0} ist bereits vorhanden!", aktQuellenSteuerschlüssel.StSchlNr));
                            cobSchlNummer.Focus();
                            return false;
                        }
                    }
                }
                catch (FormatException)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Eingabefehler - Falsches Format!"));
                    cobSchlNummer.Focus();
                    return false;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as one from the Vorhanden lookup, is reported and
                    // blocks the save.
                    ZephirEvents.Notification(ex);
                    cobSchlNummer.Focus();
                    return false;
                }
            }
            return schlnr && sSatz;
        }

        /// <summary>
        /// prueft, ob alle relevanten Felder ausgefüllt sind.
        /// </summary>
        public bool FelderPrüfen()
        {
            // A locked key may be saved incomplete. This is how drafts with missing accounts are
            // kept.
            if (cbxSperre.Checked) return true;

            // Key number, both posting accounts and the rate are required for unlocked keys. The
            // exemption account is optional.
            if (cobSchlNummer.Text.Equals("") || ucVerkaufKonto.Konto == null || ucEinkaufKonto.Konto == null || cobStSatz.Text.Equals(""))
            {
                // Answering Yes locks the key so it can still be saved. Save then goes on with
                // cbxSperre already checked.
                if (MessageBox.Show(this, Sprachtools.Translate("Speichern nicht möglich, da nicht alle relevanten Felder ausgefüllt sind.\n\nUm trotzdem zu speichen, muss der Steuerschlüssel gesperrt werden.\nSoll die Sperre aktiviert werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // The record and the checkbox are both set. Speichern later copies
                    // cbxSperre.Checked into Sperre again. Checking the box raises
                    // cbxSperre_CheckedChanged, which protects the category list in edit mode.
                    this.aktQuellenSteuerschlüssel.Sperre = true;
                    this.cbxSperre.Checked = true;
                    return true;
                }
                return false;
            }

            // The check is skipped when the rate field is protected because the key is in use,
            // since the rate cannot change then anyway.
            if (!cobStSatz.Protected && this.aktQuellenSteuerschlüssel.Quellenkategorie != null)
            {
                // The comparison is on text, so "8" and "8.0" count as different and the user is
                // asked.
                if (aktQuellenSteuerschlüssel.Quellenkategorie.Steuersatz.ToString() != cobStSatz.Text)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Der Steuersatz des Quellensteuerschlüssels unterscheidet sich vom Steuersatz der Quellenkategorie. Soll gespeichert werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fügt einen Eintrag in die Quellenkategorieliste ein
        /// </summary>
        private void InsertListViewItemQStkategorie(QuellenSteuerschlüsselKategorie Kategorie)
        {
            ListViewItem lvi = new ListViewItem(new string[lvQStKategorie.Columns.Count]);
            lvi.Tag = Kategorie;
            UpdateListViewItemQStKategorie(lvi, Kategorie);
            lvQStKategorie.Items.Add(lvi);
            lvi.Selected = true;
            lvi.Focused = true;
        }

        /// <summary>
        /// Resets the mask to the state with no key selected and leaves edit mode. The page flag
        /// keeps the mask when only the tab page changed.
        /// </summary>
        private void KeinStSchlüsselAusgewählt()
        {
            if (!pageflag) LeereMaskeLaden(tcFormular);
            // Index 0 is the first type from Quellensteuerindex upward. Index 0 of the base combo
            // is the Berechnungsbasis with ID 0.
            cobSchlüsselart.SelectedIndex = 0;
            cobBerechnungsbasis.SelectedIndex = 0;
            aktQuellenSteuerschlüssel = null;
            Editiermodus(false);
        }

        /// <summary>
        /// Speicherabfrage comes first, so unsaved changes to the source key are handled before the
        /// record is replaced. A false result cancels the copy.
        /// </summary>
        protected override void Kopieren()
        {
            if (!tsKopieren.Enabled || !Speicherabfrage())
                return;
            try
            {
                // The copy constructor starts from the selected key. IsNew is set at once, so edit
                // mode and the buttons treat the copy as new. Number and Modified are set further
                // down, and categories are cleared, because a category stays assigned to the
                // source key.
                aktQuellenSteuerschlüssel = new Steuerschlüssel(aktQuellenSteuerschlüssel);
                aktQuellenSteuerschlüssel.IsNew = true;

                ListViewItem lvi = new ListViewItem();
                // The Tag holds the copy's ID, so UpdateListView can find this row with FindByTag.
                lvi.Tag = aktQuellenSteuerschlüssel.ID;
                // Setting Selected on the added row raises SelectedIndexChanged. The flag makes
                // the handler ignore it, so the copy is not replaced by a reload.
                inserting = true;
                ucSuchPanel.SteuerschlüsselListView.Items.Add(lvi);
                lvi.Focused = true;
                lvi.Selected = true;
                Editiermodus(true);
                inserting = false;

                // The row and mask are filled from the copy, which still holds the source key's
                // values apart from the fields changed below.
                UpdateListView();
                MaskenLaden();

                // Only numbers still free for this key type are offered, so the copy cannot take
                // over the source key's number.
                cobSchlNummer.Items.Clear();
                foreach (int nummer in aktQuellenSteuerschlüssel.FreieNummernSuchen())
                {
                    object h = nummer;
                    this.cobSchlNummer.Items.Add(h);
                }

                // The category list is emptied because a GwSt category can be assigned to only one
                // key.
                lvQStKategorie.Empty();

                tsSpeichern.Enabled = true;
                tsVerwerfen.Enabled = true;
                aktQuellenSteuerschlüssel.IsNew = true;
                aktQuellenSteuerschlüssel.Modified = true;
                tbBezeichnung.Focus();
            }
            catch (ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        protected override void Löschen()
        {
            // The confirmation below defaults to No, so pressing Enter keeps the key.
            if (!tsLöschen.Enabled || aktQuellenSteuerschlüssel == null)
                return;
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Quellensteuerschlüssel wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    this.aktQuellenSteuerschlüssel.Delete();
                    // The list row is removed by ID after the database delete. If Delete throws,
                    // the row stays.
                    this.ucSuchPanel.SteuerschlüsselListView.DeleteItem(this.aktQuellenSteuerschlüssel.ID);
                    UpdateButtons();
                }
                catch (ApplicationException exc)
                {
                    ZephirEvents.Notification(exc);
                }
            }
        }

        /// <summary>
        /// Loads the current record into the controls. It is called after selection, copy and
        /// discard. With a null record only the isLoading flag is set and reset.
        /// </summary>
        protected override void MaskenLaden()
        {
            // isLoading keeps the Leave handlers, such as the rate check, from reacting to values
            // set here.
            isLoading = true;
            if (aktQuellenSteuerschlüssel != null)
            {
                if (aktQuellenSteuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel)
                {
                    // Reverses the Quellensteuerindex offset used when the type is saved.
                    cobSchlüsselart.SelectedIndex = aktQuellenSteuerschlüssel.Schlüsselart.ID - SchlüsselArt.Quellensteuerindex;
                    tbBezeichnung.Text = aktQuellenSteuerschlüssel.Bezeichnung;
                    cobSchlNummer.Text = aktQuellenSteuerschlüssel.StSchlNr.ToString();
                    cobStSatz.Text = aktQuellenSteuerschlüssel.Steuersatz.ToString();
                    tbMaxfaktor.Value = aktQuellenSteuerschlüssel.MaxBetrag;
                    tbMinBetrag.Value = aktQuellenSteuerschlüssel.MinBetrag;
                    tbMinFaktor.Value = aktQuellenSteuerschlüssel.MinBetragsFaktor;
                    ucVerkaufKonto.Konto = aktQuellenSteuerschlüssel.VerkaufsKonto;
                    ucEinkaufKonto.Konto = aktQuellenSteuerschlüssel.EinkaufsKonto;
                    ucBefreiungsKonto.Konto = aktQuellenSteuerschlüssel.Befreiungskonto;
                    // The Berechnungsbasis ID is used directly as the combo index, mirroring
                    // GetByID(SelectedIndex) in Speichern.
                    cobBerechnungsbasis.SelectedIndex = aktQuellenSteuerschlüssel.Berechnungsbasis.ID;
                    cbxSperre.Checked = aktQuellenSteuerschlüssel.Sperre;
                    // Older descriptions may be plain text, so they are loaded as Text and not as
                    // Rtf.
                    if (Converter.IsRichText(aktQuellenSteuerschlüssel.Beschreibung))
                    {
                        rtbBeschreibung.Rtf = aktQuellenSteuerschlüssel.Beschreibung;
                    }
                    else
                    {
                        rtbBeschreibung.Text = aktQuellenSteuerschlüssel.Beschreibung;
                    }
                }
                else
                {
                    // A key with NullSchlüssel is shown as an empty mask and cannot be edited in
                    // Bearbeiten.
                    LeereMaskeLaden(tcFormular);
                    cobSchlüsselart.SelectedIndex = 0;
                    cobBerechnungsbasis.SelectedIndex = 0;
                }
            }
            isLoading = false;
        }

        /// <summary>
        /// Speicherabfrage handles pending changes first. If it returns false, no new key is
        /// created.
        /// </summary>
        protected override void Neu()
        {
            if (Speicherabfrage())
            {
                try
                {
                    // The new record exists only in memory until Speichern. Verwerfen removes its
                    // list row again.
                    aktQuellenSteuerschlüssel = new Steuerschlüssel(user);
                    aktQuellenSteuerschlüssel.IsNew = true;

                    // Um den Eintrag nicht nachträglich verschieben zu müssen
                    inserting = true;
                    // The row is inserted with the new record's ID as Tag, so UpdateListView and
                    // Verwerfen can find it later.
                    ucSuchPanel.SteuerschlüsselListView.InsertNewItem(aktQuellenSteuerschlüssel.ID);
                    inserting = false;

                    // Edit mode is switched on before the mask is cleared. Because IsNew is
                    // already true, Editiermodus skips the usage query and leaves type, number and
                    // rate editable.
                    Editiermodus(true);
                    LeereMaskeLaden(tcFormular);
                    cobSchlüsselart.SelectedIndex = 0;
                    cobBerechnungsbasis.SelectedIndex = 0;
                    // Defaults for a new key: rate 0, maximum at the field's upper limit, minimum
                    // amount at its lower limit, minimum factor 1.
                    cobStSatz.Text = "0";
                    tbMaxfaktor.Value = tbMaxfaktor.MaxValue;
                    tbMinBetrag.Value = tbMinBetrag.MinValue;
                    tbMinFaktor.Value = 1;
                    aktQuellenSteuerschlüssel.Modified = true;
                    //Quellenkategorien und Ort Felder sind erstmal ausgeblendet, da sie nur für Dienstleistungen zwingend sind.
                    BemessungsgrundlageSetzen();
                    cobSchlüsselart.Focus();
                    lvSteuerrestriktionen.Protected = true;
                }
                catch (Exception exc)
                {
                    ZephirEvents.Notification(exc);
                }
            }
        }

        /// <summary>
        /// Called only from the selection handler for GwSt keys, after the location picker has been
        /// set. It replaces the list contents with the categories stored for the current key.
        /// </summary>
        private void Quellenkategorienladen()
        {
            if (aktQuellenSteuerschlüssel != null)
            {
                lvQStKategorie.Empty();

                // The loaded categories are collected first and added in one AddRange below.
                List<QuellenSteuerschlüsselKategorie> qstKategorien = QuellenSteuerschlüsselKategorie.QuellenkategorienLadenQStSchlüssel(aktQuellenSteuerschlüssel.ID, false, "");
                List<ListViewItem> ValidQStKategorieien = new List<ListViewItem>();

                foreach (QuellenSteuerschlüsselKategorie kategorie in qstKategorien)
                {
                    ListViewItem lvi = new ListViewItem(new string[lvQStKategorie.Columns.Count]);
                    lvi.Tag = kategorie;
                    UpdateListViewItemQStKategorie(lvi, kategorie);
                    ValidQStKategorieien.Add(lvi);
                    // When several categories are loaded, the last one in load order becomes
                    // Quellenkategorie. For GwSt keys only one is expected.
                    aktQuellenSteuerschlüssel.Quellenkategorie = kategorie;

                }
                lvQStKategorie.Items.AddRange(ValidQStKategorieien.ToArray());
                // Sorting after AddRange sorts once for all loaded rows.
                lvQStKategorie.SortBy();


            }
        }

        /// <summary>
        /// Empty override, so quick printing has no effect here.
        /// </summary>
        protected override void Schnelldrucken()
        {
        }

        /// <summary>
        /// Returns true only when the record was written. Every earlier exit returns false and
        /// leaves IsNew and Modified as they were.
        /// </summary>
        protected override bool Speichern()
        {
            // Wenn "tsSpeichern" nicht aktiviert ist soll die Speicherung natuerlich auch nicht ausgeführt werden!
            if (!tsSpeichern.Enabled)
                return false;

            // The order of checks matters. Field validation comes first, then the completeness
            // check, which may set the lock, then parsing, which writes the number and rate into
            // the record.
            if (!ValidateAllControls(tabPage1))
            {
                return false;
            }

            if (!this.FelderPrüfen()) return false;

            // For new keys this also rejects an empty or already used key number for the chosen
            // type.
            if (!this.EingabenPrüfen()) return false;

            try
            {
                // The type ID is the combo index plus Quellensteuerindex. Example: index 1 gives
                // ID Quellensteuerindex + 1.
                aktQuellenSteuerschlüssel.Schlüsselart = SchlüsselArt.GetByID(this.cobSchlüsselart.SelectedIndex + SchlüsselArt.Quellensteuerindex);
                aktQuellenSteuerschlüssel.Berechnungsbasis = Berechnungsbasis.GetByID(this.cobBerechnungsbasis.SelectedIndex);
                aktQuellenSteuerschlüssel.MinBetrag = this.tbMinBetrag.Value;
                aktQuellenSteuerschlüssel.MaxBetrag = this.tbMaxfaktor.Value;
                aktQuellenSteuerschlüssel.MinBetragsFaktor = this.tbMinFaktor.Value;
                // This parse is reached only after EingabenPrüfen has parsed the same text without
                // a FormatException.
                aktQuellenSteuerschlüssel.StSchlNr = int.Parse(this.cobSchlNummer.Text);
                aktQuellenSteuerschlüssel.Bezeichnung = this.tbBezeichnung.Text;
                aktQuellenSteuerschlüssel.Steuersatz = decimal.Parse(this.cobStSatz.Text);
                aktQuellenSteuerschlüssel.VerkaufsKonto = ucVerkaufKonto.Konto;
                aktQuellenSteuerschlüssel.EinkaufsKonto = ucEinkaufKonto.Konto;
                aktQuellenSteuerschlüssel.Befreiungskonto = ucBefreiungsKonto.Konto;

                // An empty description is stored as an empty string instead of an empty RTF
                // document. Anything else is stored as RTF, and MaskenLaden tells the two apart
                // with IsRichText.
                if (string.IsNullOrEmpty(this.rtbBeschreibung.Text))
                {
                    aktQuellenSteuerschlüssel.Beschreibung = "";
                }
                else
                {
                    aktQuellenSteuerschlüssel.Beschreibung = this.rtbBeschreibung.Rtf;
                }
                // The location is taken from the picker for every type, including types where the
                // picker is hidden.
                aktQuellenSteuerschlüssel.OrtID = ucOrt.OrtID;
                aktQuellenSteuerschlüssel.Sperre = cbxSperre.Checked;
                // KontoNummerCheck returning true blocks the save. The message below says the
                // account numbers may not be equal.
                if (!aktQuellenSteuerschlüssel.KontoNummerCheck())
                {
                    aktQuellenSteuerschlüssel.Save();
                    // The list row is refreshed before the flags are cleared, using the values
                    // just saved. Its red marking reads the account pickers.
                    UpdateListView();
                    // The flags are cleared only after a successful Save, so a failed save keeps
                    // the record new or modified for another attempt.
                    aktQuellenSteuerschlüssel.IsNew = false;
                    aktQuellenSteuerschlüssel.Modified = false;

                    // A locked key may not keep a category. The category is detached and saved at
                    // once, the location is unlocked again, and its list row is removed.
                    if (aktQuellenSteuerschlüssel.Sperre)
                    {
                        if (aktQuellenSteuerschlüssel.Quellenkategorie != null)
                        {
                            aktQuellenSteuerschlüssel.Quellenkategorie.QStID = 0;
                            aktQuellenSteuerschlüssel.Quellenkategorie.Speichern();
                            ucOrt.Protected = false;
                            lvQStKategorie.FindByTag(aktQuellenSteuerschlüssel.Quellenkategorie).Remove();
                            ZephirEvents.Notification(Sprachtools.Translate("Durch die Sperre wurde die Zuordnung zur Quellenkategorie entfernt."));
                        }
                    }
                    UpdateButtons();
                    return true;
                }
                else
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Die Kontonummern dürfen nicht gleich sein"));
                    ucVerkaufKonto.Focus();
                    return false;
                }
            }
            catch (ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
                return false;
            }
        }

        /// <summary>
        /// Steuermatrix für Quellensteuerschlüssel laden
        /// </summary>
        private void Steuermatrixladen()
        {
            if (aktQuellenSteuerschlüssel != null)
            {
                lvSteuerrestriktionen.Empty();

                // The matrix depends only on the key type, not on the individual key.
                List<QuellenSteuerschlüsselRestriktion> quellenstRestriktionen = QuellenSteuerschlüsselRestriktion.SteuerrestriktionenLaden(aktQuellenSteuerschlüssel.Schlüsselart);
                foreach (QuellenSteuerschlüsselRestriktion restriktion in quellenstRestriktionen)
                {
                    ListViewItem lvi = new ListViewItem(new string[lvSteuerrestriktionen.Columns.Count]);
                    lvi.Tag = restriktion;
                    UpdateListViewItemSteuerrestriktion(lvi);
                    lvSteuerrestriktionen.Items.Add(lvi);
                    lvSteuerrestriktionen.SortBy();
                }
            }
        }

        /// <summary>
        /// Example: a stored, unchanged key outside edit mode enables Bearbeiten, Löschen and
        /// Kopieren and disables Speichern and Verwerfen. tsNeu is set only in the null branch.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (aktQuellenSteuerschlüssel != null)
            {
                tsBearbeiten.Enabled = !editiermodus;
                // A new, unsaved key can be neither deleted nor copied. Save and discard stay on
                // for it even when it is unchanged.
                tsLöschen.Enabled = !aktQuellenSteuerschlüssel.IsNew;
                tsVerwerfen.Enabled = aktQuellenSteuerschlüssel.Modified || aktQuellenSteuerschlüssel.IsNew;
                tsSpeichern.Enabled = aktQuellenSteuerschlüssel.Modified || aktQuellenSteuerschlüssel.IsNew;
                tsKopieren.Enabled = !aktQuellenSteuerschlüssel.IsNew;
            }
            else
            {
                tsNeu.Enabled = true;
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsSpeichern.Enabled = false;
                tsKopieren.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the current record into its row in the search list. The record must not be null,
        /// because its ID is read at once. If no row has that ID as Tag, nothing changes.
        /// </summary>
        public void UpdateListView()
        {
            ListViewItem stschluessel = ucSuchPanel.SteuerschlüsselListView.FindByTag(aktQuellenSteuerschlüssel.ID);
            if (stschluessel != null)
            {
                // Items added by Neu or Kopieren can have fewer subitems than the search list has
                // columns. Padding first keeps the indexed writes below in range.
                while (stschluessel.SubItems.Count < ucSuchPanel.SteuerschlüsselListView.Columns.Count)
                    stschluessel.SubItems.Add("");

                // && binds tighter than ||, so a locked key is always marked red. An unlocked key
                // is marked red only when it has one of the three withholding types and lacks a
                // purchase or sales account.
                if (aktQuellenSteuerschlüssel.Sperre || (aktQuellenSteuerschlüssel.Schlüsselart == SchlüsselArt.QuellensteuerGewinn || aktQuellenSteuerschlüssel.Schlüsselart == SchlüsselArt.QuellensteuerGwSt || aktQuellenSteuerschlüssel.Schlüsselart == SchlüsselArt.QuellensteuerMwSt) && (ucVerkaufKonto.Konto == null || ucEinkaufKonto.Konto == null))
                {
                    // Example: an unlocked GwSt key with a sales account but no purchase account
                    // in the picker is marked red, and so is any locked key.
                    stschluessel.BackColor = Color.Red;
                    stschluessel.ToolTipText = Sprachtools.Translate("Bitte fügen sie die fehlenden Sachkonten hinzu.");
                }
                else
                {
                    stschluessel.BackColor = System.Drawing.SystemColors.Window;
                    stschluessel.ToolTipText = "";
                }
                // Each cell is addressed through the search panel's column headers, so the result
                // does not depend on the column order.
                stschluessel.SubItems[ucSuchPanel.chStSchlID.Index].Text = aktQuellenSteuerschlüssel.StSchlNr.ToString();
                stschluessel.SubItems[ucSuchPanel.chStSchlBez.Index].Text = aktQuellenSteuerschlüssel.Bezeichnung;
                stschluessel.SubItems[ucSuchPanel.chSteuersatz.Index].Text = aktQuellenSteuerschlüssel.Steuersatz.ToString() + " %";
                stschluessel.SubItems[ucSuchPanel.chSteuerart.Index].Text = aktQuellenSteuerschlüssel.Schlüsselart.Bezeichnung;
                stschluessel.SubItems[ucSuchPanel.chBerechnungsbasis.Index].Text = aktQuellenSteuerschlüssel.Berechnungsbasis.Bezeichnung;
                stschluessel.SubItems[ucSuchPanel.chMinBetrag.Index].Text = aktQuellenSteuerschlüssel.MinBetrag.ToString();
                stschluessel.SubItems[ucSuchPanel.chMinFaktor.Index].Text = aktQuellenSteuerschlüssel.MinBetragsFaktor.ToString();
                stschluessel.SubItems[ucSuchPanel.chMaxFaktor.Index].Text = aktQuellenSteuerschlüssel.MaxBetrag.ToString();
                // A missing account shows as an empty cell instead of a number.
                stschluessel.SubItems[ucSuchPanel.chVerkaufsKonto.Index].Text = aktQuellenSteuerschlüssel.VerkaufsKonto == null ? "" : aktQuellenSteuerschlüssel.VerkaufsKonto.KontoNr.ToString();
                stschluessel.SubItems[ucSuchPanel.chEinkaufsKonto.Index].Text = aktQuellenSteuerschlüssel.EinkaufsKonto == null ? "" : aktQuellenSteuerschlüssel.EinkaufsKonto.KontoNr.ToString();
                stschluessel.SubItems[ucSuchPanel.chBefreiungskonto.Index].Text = aktQuellenSteuerschlüssel.Befreiungskonto == null ? "" : aktQuellenSteuerschlüssel.Befreiungskonto.KontoNr.ToString();
                // A locked key shows a dot in the locked column, and an unlocked key an empty
                // cell.
                stschluessel.SubItems[ucSuchPanel.chGesperrt.Index].Text = aktQuellenSteuerschlüssel.Sperre ? "●" : "";

            }
        }

        /// <summary>
        /// Aktualisiert einen ListViewItem einer Quellensteuerkategorie
        /// </summary>
        private void UpdateListViewItemQStKategorie(ListViewItem lvi, QuellenSteuerschlüsselKategorie Kategorie)
        {
            lvi.SubItems[chBezeichnung.Index].Text = Converter.IsRichText(Kategorie.Bezeichnung) ? Converter.ConvertRtfToText(Kategorie.Bezeichnung) : Kategorie.Bezeichnung;
            lvi.SubItems[chDienstleistung.Index].Text = Kategorie.Dienstleistung ? Sprachtools.S_Ja : Sprachtools.S_Nein;
            lvi.SubItems[chOrt.Index].Text = Kategorie.Ortsbezeichnung;
            if (DatensatzToolkit.IsValidID(Kategorie.QStNummer))
            {
                lvi.SubItems[chQStNummer.Index].Text = Kategorie.QStNummer.ToString();
            }
            lvi.SubItems[chSteuersatz.Index].Text = Kategorie.Steuersatz.ToString() + " %";
            lvi.SubItems[chNummer.Index].Text = Kategorie.Nummer;
        }

        /// <summary>
        /// Aktualisiert einen ListViewItem der Steuermatrix
        /// </summary>
        private void UpdateListViewItemSteuerrestriktion(ListViewItem lvi)
        {
            QuellenSteuerschlüsselRestriktion quellenSteuerRestrikt = (QuellenSteuerschlüsselRestriktion)lvi.Tag;
            lvi.SubItems[chSteuerart.Index].Text = quellenSteuerRestrikt.Schlüsselart.Bezeichnung;
            lvi.SubItems[chSteuerregelungKunde.Index].Text = quellenSteuerRestrikt.SteuerregelungKunde.Bezeichnung;
            lvi.SubItems[chSteuerregelungLieferant.Index].Text = quellenSteuerRestrikt.SteuerregelungLieferant.Bezeichnung;
            // A supplier exempt from withholding tax shows No in the column headed Quellensteuer
            // Lieferant.
            lvi.SubItems[chLieferantQStBefreit.Index].Text = quellenSteuerRestrikt.QStBefreitLieferant ? Sprachtools.S_Nein : Sprachtools.S_Ja;
            // A restriction without a key shows an empty cell.
            lvi.SubItems[chQStSchlüssel.Index].Text = quellenSteuerRestrikt.Qstschlüssel != null ? quellenSteuerRestrikt.Qstschlüssel.Bezeichnung : "";
        }

        /// <summary>
        /// Überprüft ob der aktuelle Steuerschlüssel in einer anderen Tabelle verwendet wird und sperrt bei Bedarf die entsprechenden Felder
        /// </summary>
        /// <returns>true, wenn felder gesperrt sind</returns>
        private bool Verwendungabfragen()
        {
            // Every branch selects a constant, so any matching row in any table gives a non-null
            // scalar. This only answers whether the key is used anywhere, not where.
            string cmd = "SELECT \"Test\" FROM basisartikel WHERE QSTGewinnNatPersID = ?id OR " +
                        "QStGewinnJurPersID = ?id " +
                        "UNION " +
                        "SELECT \"Test\" FROM fibuparameter WHERE QStSchlMwStID = ?id " +
                        "UNION " +
                        "SELECT \"Test\" FROM quellenkategorien WHERE QStID = ?id " +
                        "UNION " +
                        "SELECT \"Test\" FROM qstartikelzuordnung WHERE QStID = ?id " +
                        "UNION " +
                        "SELECT \"Test\" FROM buchungsvorgang WHERE QStGwStID = ?id OR " +
                        "QStGewinnID = ?id OR QStMwStID = ?id " +
                        "UNION " +
                        "SELECT \"Test\" FROM bestellungartikelpositionen WHERE QStGwStID = ?id " +
                        "OR QStGewinnStID = ?id OR QStMwStID = ?id";

            // Null means no table refers to this key. The caller then leaves type, number, rate
            // and base editable.
            return (dbConn.getScalar(cmd, new Parameter("@id", aktQuellenSteuerschlüssel.ID)) != null);
        }

        /// <summary>
        /// Reject is called on the record before the list and mask are updated. For a stored key,
        /// MaskenLaden then shows the values that Reject left in it.
        /// </summary>
        protected override void Verwerfen()
        {
            if (!tsVerwerfen.Enabled || aktQuellenSteuerschlüssel == null)
                return;
            aktQuellenSteuerschlüssel.Reject();
            // An unsaved new key has no database row, so discarding also removes its placeholder
            // from the search list. A stored key is shown again with its stored values.
            if (aktQuellenSteuerschlüssel.IsNew)
                this.ucSuchPanel.SteuerschlüsselListView.DeleteItem(this.aktQuellenSteuerschlüssel.ID);
            else
                MaskenLaden();
        }

        /// <summary>
        /// FelderPrüfen checking the box during a save also passes through here, so the category
        /// list becomes protected while edit mode is on.
        /// </summary>
        private void cbxSperre_CheckedChanged(object sender, EventArgs e)
        {
            // Outside edit mode, Editiermodus and MaskenLaden decide protection, so loading a
            // locked key does not change the list here.
            if (this.editiermodus)
                this.lvQStKategorie.Protected = cbxSperre.Checked;
        }
        /// <summary>
        /// Ändert entweder die Steuermatrix oder die Bemessungsgrundlage
        /// </summary>
        private void cobSchlüsselart_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The edit-mode check keeps the base from being overwritten while a stored key is only
            // being displayed.
            if (this.editiermodus && this.cobSchlüsselart.SelectedIndex >= 0)
            {
                BemessungsgrundlageSetzen();
            }
        }

        /// <summary>
        /// Rebuilding the number list on leave applies only to new keys, so stored keys keep their
        /// number.
        /// </summary>
        private void cobSchlüsselart_Leave(object sender, EventArgs e)
        {
            if ((aktQuellenSteuerschlüssel != null) && (aktQuellenSteuerschlüssel.IsNew))
            {
                // A negative index means no type is chosen, so focus stays on the combo until one
                // is chosen.
                if (this.cobSchlüsselart.SelectedIndex >= 0)
                {
                    // Setting the type on the record first lets FreieNummernSuchen look up free
                    // numbers for that type.
                    aktQuellenSteuerschlüssel.Schlüsselart = SchlüsselArt.GetByID(this.cobSchlüsselart.SelectedIndex + SchlüsselArt.Quellensteuerindex);
                    // The free numbers depend on the type, so the list is rebuilt each time the
                    // type of a new key changes. The first free number is preselected.
                    cobSchlNummer.Items.Clear();
                    foreach (int nummer in aktQuellenSteuerschlüssel.FreieNummernSuchen())
                    {
                        object h = nummer;
                        this.cobSchlNummer.Items.Add(h);
                    }
                    cobSchlNummer.SelectedIndex = 0;
                    // The account pickers are unlocked once a type is chosen.
                    ucVerkaufKonto.Protected = false;
                    ucEinkaufKonto.Protected = false;
                    ucBefreiungsKonto.Protected = false;
                }
                else
                {
                    this.cobSchlüsselart.Focus();
                }
            }
        }

        /// <summary>
        /// The upper limit is checked when focus leaves the rate field. Speichern does not repeat
        /// this limit.
        /// </summary>
        private void cobStSatz_Leave(object sender, EventArgs e)
        {
            // The check runs only for a new row that is being inserted and never while the mask is
            // loading.
            if (!isLoading)
            {
                if (aktQuellenSteuerschlüssel != null && aktQuellenSteuerschlüssel.IsNew)
                {
                    decimal cmpValue = 100;
                    try
                    {
                        cobStSatz.Invalid();
                        // Rates of 100 or more are rejected: 99.99 passes, 100 is refused. The
                        // user is only notified and focus goes back, so the value is not cleared.
                        if (decimal.Parse(cobStSatz.Text.ToString()) >= cmpValue)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Ungültiger Steuersatz"));
                            cobStSatz.Focus();
                        }
                    }
                    catch (FormatException)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Ungültiger Steuersatz bzw. ungültiges Format!"));
                        cobStSatz.Focus();
                    }
                }
            }
        }

        /// <summary>Eine Quellensteuerkategorie wird ersetzt. 
        /// Nur wenn es GwSt-Schlüssel ist wird nur eine Kategorie in der ListView gehalten</summary>
        private void lvQStKategorie_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            // Replacing works only for GwSt keys and exactly one selected row, because a GwSt key
            // holds a single category.
            if (aktQuellenSteuerschlüssel.Schlüsselart.ID == SchlüsselArt.QuellensteuerGwSt.ID && lvQStKategorie.SelectedItems.Count == 1)
            {
                QuellenSteuerschlüsselKategorie akt = new QuellenSteuerschlüsselKategorie();
                using (QuellenSteuerKategorienDialog dialog = new QuellenSteuerKategorienDialog(aktQuellenSteuerschlüssel))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        akt = dialog.AktKategorie;
                        if (akt != null)
                        {

                            // The old category is detached and saved before the new one is
                            // attached. If the user cancels or that save fails, nothing is
                            // attached.
                            if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie die Quellensteuerkategorie ersetzen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                // The first selected row's Tag is used. If it is not a category,
                                // the following lines throw inside the try, the error is shown,
                                // and nothing is replaced.
                                QuellenSteuerschlüsselKategorie Kategorie = (QuellenSteuerschlüsselKategorie)lvQStKategorie.SelectedItems[0].Tag;
                                try
                                {
                                    Kategorie.QStID = 0;
                                    Kategorie.Speichern();
                                    lvQStKategorie.Empty();
                                }
                                catch (Exception exc)
                                {
                                    MessageBox.Show(this, exc.Message, Sprachtools.Translate("Ersetzung fehlgeschlagen"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }


                            }
                            else
                            {
                                return;


                            }

                            // The replacement is linked and saved at once, like a newly added
                            // category, so discarding the key keeps this link.
                            akt.QStID = aktQuellenSteuerschlüssel.ID;
                            akt.Speichern();
                            aktQuellenSteuerschlüssel.Quellenkategorie = akt;
                            // The rate is copied from the category only while the key's rate may
                            // still be changed.
                            if (!cobStSatz.Protected)
                            {
                                ZephirEvents.Notification(Sprachtools.Translate("Der Steuersatz wurde von der Quellenkategorie übernommen."));
                                cobStSatz.Text = akt.Steuersatz.ToString();
                                cobStSatz.Focus();
                            }

                            // The NeuItem row is removed before the real row is inserted, leaving
                            // one category row for the GwSt key.
                            lvQStKategorie.NeuItem.Remove();
                            InsertListViewItemQStkategorie(akt);
                            // With a category assigned, the location stays fixed until ItemLöschen
                            // unlocks it.
                            ucOrt.Protected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Eine Quellensteuerkategorie wird hinzugefügt.
        /// Nur wenn es GwSt-Schlüssel ist, wird pro Schlüssel nur eine Kategorie gehalten.
        /// Die Quellensteuerkategorie ist dann abhängig von einem Ort.
        /// </summary>
        private void lvQStKategorie_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (aktQuellenSteuerschlüssel.Schlüsselart.ID == SchlüsselArt.QuellensteuerGwSt.ID)
            {
                // A real row (non-null Tag) means a category is already assigned. Only the
                // placeholder row may be present.
                if (lvQStKategorie.Items.Count == 1 && lvQStKategorie.Items[0].Tag != null)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Je Quellensteuerschlüssel darf nur eine Kategorie zugeordnet werden."));
                    return;
                }
                // A GwSt category depends on a location, so a valid location must be chosen before
                // the category dialog opens.
                if (!DatensatzToolkit.IsValidID(ucOrt.OrtID))
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Geben Sie zuerst einen Ort ein."));
                    tcFormular.SelectedTab = tabPage1;
                    ucOrt.Focus();
                    return;
                }
                // The key takes the picked location so the category dialog can filter by it.
                if (ucOrt.OrtID != aktQuellenSteuerschlüssel.OrtID)
                {
                    // OrtID is only set on the record here and is stored with the key the next
                    // time Speichern runs.
                    aktQuellenSteuerschlüssel.OrtID = ucOrt.OrtID;
                }

                // This instance is replaced by the dialog's result when OK is chosen.
                QuellenSteuerschlüsselKategorie akt = new QuellenSteuerschlüsselKategorie();
                using (QuellenSteuerKategorienDialog dialog = new QuellenSteuerKategorienDialog(aktQuellenSteuerschlüssel))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        akt = dialog.AktKategorie;
                        if (akt != null)
                        {
                            // The category is linked and saved straight away, not when the key is
                            // saved, so Verwerfen does not undo it.
                            akt.QStID = aktQuellenSteuerschlüssel.ID;
                            akt.Speichern();
                            aktQuellenSteuerschlüssel.Quellenkategorie = akt;
                            if (!cobStSatz.Protected)
                            {
                                ZephirEvents.Notification(Sprachtools.Translate("Der Steuersatz wurde von der Quellenkategorie übernommen."));
                                cobStSatz.Text = akt.Steuersatz.ToString();
                                cobStSatz.Focus();
                            }

                            lvQStKategorie.NeuItem.Remove();
                            InsertListViewItemQStkategorie(akt);
                            // With a category assigned, the location is fixed until the category
                            // is removed.
                            ucOrt.Protected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Eine Quellensteuerkategrie wird gelöscht.
        /// Dabei wird die dazugehörigen Quellustkategorie für den Ort wieder verfügbar gemacht.
        /// </summary>
        private void lvQStKategorie_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (lvQStKategorie.SelectedItems.Count == 0)
                return;

            if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie die Quellensteuerkategorie löschen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Only the first selected category is detached. The list is then emptied, matching
                // the one-category rule for GwSt keys.
                QuellenSteuerschlüsselKategorie Kategorie = (QuellenSteuerschlüsselKategorie)lvQStKategorie.SelectedItems[0].Tag;
                // QStID 0 detaches the category from the key, so the category is free to be
                // assigned again.
                Kategorie.QStID = 0;
                Kategorie.Speichern();
                aktQuellenSteuerschlüssel.Quellenkategorie = null;
                ucOrt.Protected = false;
                lvQStKategorie.Empty();
            }
        }

        /// <summary>
        /// Wired only outside article mode. Bearbeiten applies its own button and null checks.
        /// </summary>
        private void SteuerschlüsselListView_ItemActivate(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        /// <summary>
        /// Reacts to every selection change in the search list. It reloads the selected key, or
        /// resets the mask when nothing is selected, and updates the toolbar in both cases.
        /// </summary>
        private void SteuerschlüsselListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // inserting is set while Neu and Kopieren add their row to the search list. Returning
            // here stops that selection from reloading the key from the database over the new
            // in-memory record.
            if (inserting || !Speicherabfrage())
                return;
            if (ucSuchPanel.SteuerschlüsselListView.SelectedItems.Count != 0)
            {
                if (!pageflag) Editiermodus(false); // Wenn man die Seite wechselt bleibt alles beim alten damit beim erneuten Umschalten kein Problem auftritt!
                // The row Tag holds the key ID, and the key is reloaded fresh from the database
                // for every selection.
                int stsID = (int)ucSuchPanel.SteuerschlüsselListView.Items[ucSuchPanel.SteuerschlüsselListView.SelectedIndices[0]].Tag;
                // A new instance is built for every selection, so unsaved changes left after
                // Speicherabfrage are not carried over.
                aktQuellenSteuerschlüssel = new Steuerschlüssel(user, stsID);
                MaskenLaden();
                Steuermatrixladen();

                // Location and categories are shown and loaded only for GwSt keys. For other types
                // they stay hidden and are not loaded.
                if (this.aktQuellenSteuerschlüssel.Schlüsselart.ID != SchlüsselArt.QuellensteuerGwSt.ID)
                {
                    groupBox4.Visible = false;
                    lOrt.Visible = false;
                    ucOrt.Visible = false;
                }
                else
                {
                    lOrt.Visible = true;
                    ucOrt.Visible = true;
                    groupBox4.Visible = true;
                    // The location is set before the categories are loaded, so the picker matches
                    // the key the categories belong to.
                    ucOrt.OrtID = aktQuellenSteuerschlüssel.OrtID;
                    Quellenkategorienladen();
                }
            }
            else
            {
                KeinStSchlüsselAusgewählt();
            }
            // Runs after both branches, so the toolbar matches the loaded key or the empty state.
            UpdateButtons();
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds imageList1 and errorProvider. The base class disposal runs in every
            // case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds all controls: the search panel on the left and, inside panelDetails, a tab
        /// control with the general page and the Info page. It wires the category list events, the
        /// lock checkbox, the rate Leave handler and both type combo handlers. It must run before
        /// InitZephirBaseClass. The constructor later turns off the Sorted setting made here for
        /// cobStSatz, and tbMinFaktor starts at 1, the same default Neu sets.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuellenSteuerschlüsselDialog));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ucBefreiungsKonto = new FiBuModul.Sachkonto.SachKontoPicker();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucOrt = new Stammdaten.Orte.OrtePicker();
            this.lOrt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucEinkaufKonto = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucVerkaufKonto = new FiBuModul.Sachkonto.SachKontoPicker();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lvQStKategorie = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chOrt = new System.Windows.Forms.ColumnHeader();
            this.chDienstleistung = new System.Windows.Forms.ColumnHeader();
            this.chQStNummer = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.cbxSperre = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbMaxfaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMinFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMinBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBerechnungsbasis = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStSatz = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.cobSchlNummer = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cobSchlüsselart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rtbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gbSteuerrestriktionen = new System.Windows.Forms.GroupBox();
            this.lvSteuerrestriktionen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chSteuerregelungLieferant = new System.Windows.Forms.ColumnHeader();
            this.chSteuerregelungKunde = new System.Windows.Forms.ColumnHeader();
            this.chLieferantQStBefreit = new System.Windows.Forms.ColumnHeader();
            this.chQStSchlüssel = new System.Windows.Forms.ColumnHeader();
            this.chSteuerart = new System.Windows.Forms.ColumnHeader();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ucSuchPanel = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselSuchPanel();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.gbSteuerrestriktionen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDetails
            // 
            this.panelDetails.Controls.Add(this.tcFormular);
            this.panelDetails.Location = new System.Drawing.Point(421, 45);
            this.panelDetails.Size = new System.Drawing.Size(495, 617);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(400, 45);
            this.splitterDetails.MinSize = 513;
            this.splitterDetails.Size = new System.Drawing.Size(21, 617);
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 864);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buttonpanel
            // 
            this.buttonpanel.Location = new System.Drawing.Point(0, 625);
            this.buttonpanel.Size = new System.Drawing.Size(400, 37);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Erlöskonto";
            this.columnHeader1.Width = 72;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "MwSt.Konto";
            this.columnHeader2.Width = 72;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "MwSt NF Konto";
            this.columnHeader3.Width = 72;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(487, 591);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Allgemein";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ucBefreiungsKonto);
            this.groupBox3.Controls.Add(this.zephirLabel5);
            this.groupBox3.Controls.Add(this.ucOrt);
            this.groupBox3.Controls.Add(this.lOrt);
            this.groupBox3.Controls.Add(this.ucEinkaufKonto);
            this.groupBox3.Controls.Add(this.ucVerkaufKonto);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 409);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(487, 182);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Steuerkonten";
            // 
            // ucBefreiungsKonto
            // 
            this.ucBefreiungsKonto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucBefreiungsKonto.BezeichnungVisible = false;
            this.ucBefreiungsKonto.Location = new System.Drawing.Point(405, 56);
            this.ucBefreiungsKonto.Name = "ucBefreiungsKonto";
            this.ucBefreiungsKonto.Size = new System.Drawing.Size(75, 21);
            this.ucBefreiungsKonto.TabIndex = 8;
            this.ucBefreiungsKonto.TextBoxVisible = false;
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Location = new System.Drawing.Point(283, 56);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(119, 21);
            this.zephirLabel5.TabIndex = 9;
            this.zephirLabel5.Text = "Befreiungskonto";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucOrt
            // 
            this.ucOrt.Berechnungsintervall = -1;
            this.ucOrt.Location = new System.Drawing.Point(100, 56);
            this.ucOrt.Name = "ucOrt";
            this.ucOrt.Ort = null;
            this.ucOrt.OrtID = 0;
            this.ucOrt.Size = new System.Drawing.Size(174, 21);
            this.ucOrt.TabIndex = 7;
            // 
            // lOrt
            // 
            this.lOrt.Location = new System.Drawing.Point(10, 56);
            this.lOrt.Name = "lOrt";
            this.lOrt.Size = new System.Drawing.Size(84, 21);
            this.lOrt.TabIndex = 6;
            this.lOrt.Text = "Ort";
            this.lOrt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucEinkaufKonto
            // 
            this.ucEinkaufKonto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucEinkaufKonto.BezeichnungVisible = false;
            this.ucEinkaufKonto.Location = new System.Drawing.Point(100, 28);
            this.ucEinkaufKonto.Name = "ucEinkaufKonto";
            this.ucEinkaufKonto.Size = new System.Drawing.Size(75, 21);
            this.ucEinkaufKonto.TabIndex = 1;
            this.ucEinkaufKonto.TextBoxVisible = false;
            // 
            // ucVerkaufKonto
            // 
            this.ucVerkaufKonto.BezeichnungVisible = false;
            this.ucVerkaufKonto.Location = new System.Drawing.Point(405, 28);
            this.ucVerkaufKonto.Name = "ucVerkaufKonto";
            this.ucVerkaufKonto.Size = new System.Drawing.Size(72, 21);
            this.ucVerkaufKonto.TabIndex = 1;
            this.ucVerkaufKonto.TextBoxVisible = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 21);
            this.label5.TabIndex = 4;
            this.label5.Text = "Konto Einkauf";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(286, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(116, 21);
            this.label8.TabIndex = 4;
            this.label8.Text = "Konto Verkauf";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.cbxSperre);
            this.groupBox1.Controls.Add(this.tbMaxfaktor);
            this.groupBox1.Controls.Add(this.zephirLabel4);
            this.groupBox1.Controls.Add(this.tbMinFaktor);
            this.groupBox1.Controls.Add(this.zephirLabel3);
            this.groupBox1.Controls.Add(this.tbMinBetrag);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.cobBerechnungsbasis);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.cobStSatz);
            this.groupBox1.Controls.Add(this.cobSchlNummer);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 62);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(487, 347);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Allgemeine Eigenschaften";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.lvQStKategorie);
            this.groupBox4.Location = new System.Drawing.Point(3, 252);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(481, 89);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Quellensteuerkategorien";
            // 
            // lvQStKategorie
            // 
            this.lvQStKategorie.AllowColumnReorder = true;
            this.lvQStKategorie.BackColor = System.Drawing.SystemColors.Window;
            this.lvQStKategorie.Columns.AddRange(new ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chOrt,
            this.chDienstleistung,
            this.chQStNummer,
            this.chSteuersatz});
            this.lvQStKategorie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvQStKategorie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvQStKategorie.FullRowSelect = true;
            this.lvQStKategorie.GridLines = true;
            this.lvQStKategorie.HideSelection = false;
            this.lvQStKategorie.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvQStKategorie.Location = new System.Drawing.Point(3, 17);
            this.lvQStKategorie.MultiSelect = true;
            this.lvQStKategorie.Name = "lvQStKategorie";
            this.lvQStKategorie.Protected = false;
            this.lvQStKategorie.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvQStKategorie.RecoverConditions = new bool[5];
            this.lvQStKategorie.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvQStKategorie.RecoverText = "";
            this.lvQStKategorie.Size = new System.Drawing.Size(475, 69);
            this.lvQStKategorie.SpalteAnpassen = true;
            this.lvQStKategorie.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0};
            this.lvQStKategorie.TabIndex = 1;
            this.lvQStKategorie.UseCompatibleStateImageBehavior = false;
            this.lvQStKategorie.View = System.Windows.Forms.View.Details;
            this.lvQStKategorie.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvQStKategorie_ItemLöschen);
            this.lvQStKategorie.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvQStKategorie_ItemBearbeiten);
            this.lvQStKategorie.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvQStKategorie_ItemHinzufügen);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 66;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 189;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            // 
            // chDienstleistung
            // 
            this.chDienstleistung.Text = "Dienstleistung";
            this.chDienstleistung.Width = 94;
            // 
            // chQStNummer
            // 
            this.chQStNummer.Text = "QSt. Nr.";
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "Steuersatz";
            // 
            // cbxSperre
            // 
            this.cbxSperre.Location = new System.Drawing.Point(265, 88);
            this.cbxSperre.Name = "cbxSperre";
            this.cbxSperre.Size = new System.Drawing.Size(152, 19);
            this.cbxSperre.TabIndex = 16;
            this.cbxSperre.Text = "Gesperrt";
            this.cbxSperre.UseVisualStyleBackColor = true;
            this.cbxSperre.CheckedChanged += new System.EventHandler(this.cbxSperre_CheckedChanged);
            // 
            // tbMaxfaktor
            // 
            this.tbMaxfaktor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMaxfaktor.Location = new System.Drawing.Point(152, 223);
            this.tbMaxfaktor.MaxValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            131072});
            this.tbMaxfaktor.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaxfaktor.Name = "tbMaxfaktor";
            this.tbMaxfaktor.Size = new System.Drawing.Size(332, 21);
            this.tbMaxfaktor.TabIndex = 15;
            this.tbMaxfaktor.Value = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            131072});
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Location = new System.Drawing.Point(9, 223);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(136, 23);
            this.zephirLabel4.TabIndex = 14;
            this.zephirLabel4.Text = "Maximumbetrag";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMinFaktor
            // 
            this.tbMinFaktor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMinFaktor.Location = new System.Drawing.Point(152, 188);
            this.tbMinFaktor.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.tbMinFaktor.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMinFaktor.Name = "tbMinFaktor";
            this.tbMinFaktor.Size = new System.Drawing.Size(332, 21);
            this.tbMinFaktor.TabIndex = 13;
            this.tbMinFaktor.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(10, 188);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(136, 23);
            this.zephirLabel3.TabIndex = 12;
            this.zephirLabel3.Text = "Minimumbetragsfaktor";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMinBetrag
            // 
            this.tbMinBetrag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMinBetrag.Location = new System.Drawing.Point(152, 153);
            this.tbMinBetrag.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.tbMinBetrag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMinBetrag.Name = "tbMinBetrag";
            this.tbMinBetrag.Size = new System.Drawing.Size(332, 21);
            this.tbMinBetrag.TabIndex = 11;
            this.tbMinBetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(10, 153);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(136, 23);
            this.zephirLabel2.TabIndex = 10;
            this.zephirLabel2.Text = "Minimumbetrag";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBerechnungsbasis
            // 
            this.cobBerechnungsbasis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cobBerechnungsbasis.BackColor = System.Drawing.SystemColors.Window;
            this.cobBerechnungsbasis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBerechnungsbasis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobBerechnungsbasis.Location = new System.Drawing.Point(152, 118);
            this.cobBerechnungsbasis.Name = "cobBerechnungsbasis";
            this.cobBerechnungsbasis.SelectedID = 0;
            this.cobBerechnungsbasis.Size = new System.Drawing.Size(332, 23);
            this.cobBerechnungsbasis.TabIndex = 8;
            this.cobBerechnungsbasis.Tag = "";
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(9, 118);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(136, 23);
            this.zephirLabel1.TabIndex = 9;
            this.zephirLabel1.Text = "Berechnungsbasis";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStSatz
            // 
            this.cobStSatz.BackColor = System.Drawing.SystemColors.Window;
            this.cobStSatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobStSatz.Location = new System.Drawing.Point(152, 86);
            this.cobStSatz.MaxLength = 5;
            this.cobStSatz.Name = "cobStSatz";
            this.cobStSatz.SelectedID = 0;
            this.cobStSatz.Size = new System.Drawing.Size(96, 23);
            this.cobStSatz.Sorted = true;
            this.cobStSatz.TabIndex = 2;
            this.cobStSatz.Leave += new System.EventHandler(this.cobStSatz_Leave);
            // 
            // cobSchlNummer
            // 
            this.cobSchlNummer.BackColor = System.Drawing.SystemColors.Window;
            this.cobSchlNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSchlNummer.Location = new System.Drawing.Point(152, 17);
            this.cobSchlNummer.Name = "cobSchlNummer";
            this.cobSchlNummer.SelectedID = 0;
            this.cobSchlNummer.Size = new System.Drawing.Size(96, 23);
            this.cobSchlNummer.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 23);
            this.label2.TabIndex = 5;
            this.label2.Text = "Schlüsselnummer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 21);
            this.label1.TabIndex = 6;
            this.label1.Text = "Bezeichnung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(152, 52);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(332, 21);
            this.tbBezeichnung.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(9, 86);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(136, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "Steuersatz";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cobSchlüsselart);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(487, 62);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Quellensteuerart";
            // 
            // cobSchlüsselart
            // 
            this.cobSchlüsselart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cobSchlüsselart.BackColor = System.Drawing.SystemColors.Window;
            this.cobSchlüsselart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSchlüsselart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSchlüsselart.Location = new System.Drawing.Point(152, 19);
            this.cobSchlüsselart.Name = "cobSchlüsselart";
            this.cobSchlüsselart.SelectedID = 0;
            this.cobSchlüsselart.Size = new System.Drawing.Size(332, 23);
            this.cobSchlüsselart.TabIndex = 0;
            this.cobSchlüsselart.Tag = "";
            this.cobSchlüsselart.SelectedIndexChanged += new System.EventHandler(this.cobSchlüsselart_SelectedIndexChanged);
            this.cobSchlüsselart.Leave += new System.EventHandler(this.cobSchlüsselart_Leave);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(10, 19);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(136, 23);
            this.label14.TabIndex = 1;
            this.label14.Text = "Art";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.rtbBeschreibung);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(3, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(481, 180);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Beschreibung";
            // 
            // rtbBeschreibung
            // 
            this.rtbBeschreibung.AcceptsTab = true;
            this.rtbBeschreibung.BilderNichtMöglich = true;
            this.rtbBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbBeschreibung.HideSelection = false;
            this.rtbBeschreibung.IsBeschreibung = true;
            this.rtbBeschreibung.Location = new System.Drawing.Point(3, 17);
            this.rtbBeschreibung.MaxLength = 65000;
            this.rtbBeschreibung.Maxspeicherplatz = 0;
            this.rtbBeschreibung.Name = "rtbBeschreibung";
            this.rtbBeschreibung.Palette = null;
            this.rtbBeschreibung.Protected = false;
            this.rtbBeschreibung.Size = new System.Drawing.Size(475, 160);
            this.rtbBeschreibung.TabIndex = 1;
            this.rtbBeschreibung.TabStop = false;
            this.rtbBeschreibung.Text = "";
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("edb16fbd-da8f-4db2-a1e9-35033851426e");
            this.tcFormular.Controls.Add(this.tabPage1);
            this.tcFormular.Controls.Add(this.tabPage2);
            this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcFormular.ItemSize = new System.Drawing.Size(72, 18);
            this.tcFormular.Location = new System.Drawing.Point(0, 0);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(495, 617);
            this.tcFormular.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.gbSteuerrestriktionen);
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(487, 312);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Info";
            // 
            // gbSteuerrestriktionen
            // 
            this.gbSteuerrestriktionen.Controls.Add(this.lvSteuerrestriktionen);
            this.gbSteuerrestriktionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSteuerrestriktionen.Location = new System.Drawing.Point(3, 183);
            this.gbSteuerrestriktionen.Name = "gbSteuerrestriktionen";
            this.gbSteuerrestriktionen.Size = new System.Drawing.Size(481, 126);
            this.gbSteuerrestriktionen.TabIndex = 0;
            this.gbSteuerrestriktionen.TabStop = false;
            this.gbSteuerrestriktionen.Text = "Steuerabhängigkeiten";
            // 
            // lvSteuerrestriktionen
            // 
            this.lvSteuerrestriktionen.AllowColumnReorder = true;
            this.lvSteuerrestriktionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvSteuerrestriktionen.Columns.AddRange(new ColumnHeader[] {
            this.chSteuerregelungLieferant,
            this.chSteuerregelungKunde,
            this.chLieferantQStBefreit,
            this.chQStSchlüssel,
            this.chSteuerart});
            this.lvSteuerrestriktionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSteuerrestriktionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSteuerrestriktionen.FullRowSelect = true;
            this.lvSteuerrestriktionen.GridLines = true;
            this.lvSteuerrestriktionen.HideSelection = false;
            this.lvSteuerrestriktionen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvSteuerrestriktionen.Location = new System.Drawing.Point(3, 17);
            this.lvSteuerrestriktionen.MultiSelect = true;
            this.lvSteuerrestriktionen.Name = "lvSteuerrestriktionen";
            this.lvSteuerrestriktionen.Protected = false;
            this.lvSteuerrestriktionen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvSteuerrestriktionen.RecoverConditions = new bool[5];
            this.lvSteuerrestriktionen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvSteuerrestriktionen.RecoverText = "";
            this.lvSteuerrestriktionen.Size = new System.Drawing.Size(475, 106);
            this.lvSteuerrestriktionen.SpalteAnpassen = true;
            this.lvSteuerrestriktionen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
            this.lvSteuerrestriktionen.TabIndex = 0;
            this.lvSteuerrestriktionen.UseCompatibleStateImageBehavior = false;
            this.lvSteuerrestriktionen.View = System.Windows.Forms.View.Details;
            // 
            // chSteuerregelungLieferant
            // 
            this.chSteuerregelungLieferant.Text = "Steuerregelung Lieferant";
            this.chSteuerregelungLieferant.Width = 92;
            // 
            // chSteuerregelungKunde
            // 
            this.chSteuerregelungKunde.Text = "Steuerregelung Kunde";
            this.chSteuerregelungKunde.Width = 82;
            // 
            // chLieferantQStBefreit
            // 
            this.chLieferantQStBefreit.Text = "Quellensteuer Lieferant";
            this.chLieferantQStBefreit.Width = 80;
            // 
            // chQStSchlüssel
            // 
            this.chQStSchlüssel.Text = "QSt-Schlüssel";
            this.chQStSchlüssel.Width = 92;
            // 
            // chSteuerart
            // 
            this.chSteuerart.Text = "Steuerart";
            this.chSteuerart.Width = 62;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 5000;
            this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(400, 580);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 1;
            this.ucSuchPanel.TabStop = false;
            // 
            // QuellenSteuerschlüsselDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(916, 662);
            this.Controls.Add(this.ucSuchPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(932, 700);
            this.Name = "QuellenSteuerschlüsselDialog";
            this.Text = "Quellensteuerschlüssel";
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.gbSteuerrestriktionen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
