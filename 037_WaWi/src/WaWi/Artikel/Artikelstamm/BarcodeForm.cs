/*
 * Maintains the barcode records of articles in a window that pairs a search list panel with a
 * detail mask. Picking a list entry loads a Barcode record, MaskeNeuladen copies its fields into
 * the controls, and the isLoading flag keeps the change handlers from marking the record modified
 * while controls are filled by code. Saving runs the duplicate checks in Validierung first, then
 * the length and check digit test in CotrollBarcode, copies the controls back into the record and
 * also writes the code onto the linked base article. A preview label draws the code in barcode
 * fonts that are loaded once, cached and disposed with the form, and two buttons export the same
 * graphic to the clipboard or to a PNG file. The index of the type combo box doubles as the
 * BarcodeTyp ID, so the combo list order must match those IDs.
 */
#region Using

using FiBuModul.Base;
using FormularModul;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Customizing;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

#endregion Using

namespace WaWi.Artikel.Artikelstamm {
    /// <summary>
    /// Detailliertes Fenster für Barcodes (Bearbeiten, Suche, Neuanlage).
    /// </summary>
    public class BarcodeForm : WindowsControlLibrary.Base.ZephirBaseForm3 {

        #region Attribute

        /// <summary>
        /// Record currently shown in the mask; null while nothing is selected, after a delete and
        /// after a discard.
        /// </summary>
        private Barcode barcode = null;
        /// <summary>
        /// Cached preview fonts, created on first use by the PrepareFont methods and disposed in
        /// Dispose.
        /// </summary>
        private Font ean13Font = null;
        private Font code39 = null;
        private Font code128 = null;
        private Font codaber = null;

        /// <summary>
        /// True when the window was opened as a search; in that mode the article picker stays
        /// protected whatever the edit mode is.
        /// </summary>
        public bool suche;    // Suche oder Menupunkt Barcode?

        #endregion Attribute

        #region WindowsControls-Deklaration

        private System.ComponentModel.IContainer components;
        private ZephirTabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        internal WindowsControlLibrary.BaseControls.ZephirComboBox cobBarcodeTyp;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private ZephirButton btGraphic2File;
        private ZephirButton btGraphic2Clipboard;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        internal WindowsControlLibrary.BaseControls.ZephirTextBox tbBarcode;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        internal WaWi.Geschäftspartner.KundenPicker ucKundenPicker;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbBarcode;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
        internal WaWi.Geschäftspartner.LieferantenPicker ucHerstellerPicker;

        #endregion WindowsControls-Deklaration

        #region Konstruktor

        /// <summary>
        /// Erstellt ein neues Detailfenster.
        /// </summary>
        /// <param name="Suche">Suchemodus aktiv?</param>
        /// <param name="Barcode">EAN Tabelleninhalt</param>
        public BarcodeForm(bool Suche, string Barcode) : base(CallaTia.LizenzTyp.Basis, "02") {
            // Controls must exist before anything below touches them; without a current user the
            // form stays empty and unwired.
            InitializeComponent();                                                            // WindowsControls initialisieren
            if (User.Current == null) return;                                                // ohne Benutzmanager abbrechen
            suche = Suche;                                                              // Suchemodus?

            // Set while the combo box and list are filled so the TextChanged and
            // SelectedIndexChanged handlers do nothing.
            isLoading = true;

            lbBarcode.Text = "";

            ucHerstellerPicker.Typ = LieferantenTyp.Hersteller;

            // Position i becomes the combo index and is passed as the enum value, so this order
            // must match the BarcodeTyp IDs that GetByID(SelectedIndex) reads back.
            string[] s = new string[] { "Unknown", "Code_39", "Code_128", "GTIN_8", "GTIN_12", "GTIN_13" };
            EnumWrapper4DataSource[] enb = new EnumWrapper4DataSource[s.Length];
            for (int i = 0; i < s.Length; i++) {
                if (i == 0) {
                    enb[0] = new EnumWrapper4DataSource("-", BarcodeTyp.Unknown);
                    continue;
                }
                // Display names are built from the raw names: "GTIN_8" becomes "GTIN_8 / EAN_8"
                // and after the underscore replace "GTIN-8 / EAN-8"; "GTIN_13" ends as "GTIN-13 /
                // EAN-13"; "GTIN_12" is set directly to "GTIN-12 / UPC-A"; "Code_39" becomes
                // "Code-39".
                if (s[i].StartsWith("GTIN")) {
                    if (s[i].EndsWith("12")) {
                        s[i] = "GTIN-12 / UPC-A";
                    } else {
                        s[i] += " / " + s[i].Replace("GTIN", "EAN");
                    }
                }
                // Entry 0 was filled above with "-" for Unknown, so the loop only builds entries 1
                // to 5 here.
                enb[i] = new EnumWrapper4DataSource(s[i].Replace("_", "-"), typeof(BarcodeTyp), i);
            }

            // The base class needs the search panel and tab control before the list events are
            // wired, because Editiermodus and the search calls below go through it.
            InitZephirBaseClass(bcSuchePanel, tabControl1, suche);                             // ZephirBaseClass abspeichern
            bcSuchePanel.BarcodeListView.SelectedIndexChanged += new EventHandler(this.BarcodeListViewHandlingMethod);   // Eventhandling für Listview-Klick
            bcSuchePanel.vlvBarcode.ItemActivate += new EventHandler(this.lvBarcodeActiveMethod);    // Eventhandling für Listview-Doppelklick

            // Binding the data source happens while isLoading is still true, so the
            // SelectedIndexChanged it may raise does not redraw the preview.
            cobBarcodeTyp.DataSource = enb;
            cobBarcodeTyp.ValueMember = "ValueMember";
            cobBarcodeTyp.DisplayMember = "DisplayMember";

            // The form opens read only; a search run fills the list, and in search mode the passed
            // code is placed in the search box first.
            this.Editiermodus(false);                                                       // Auge öffnen
            if (suche) {
                bcSuchePanel.tbSuche.Text = Barcode;
                bcSuchePanel.SucheBeginnenBeiAutoSuche();
            } else {
                bcSuchePanel.SucheBeginnenBeimStart();
            }
            UpdateButtons();
            isLoading = false;
        }               // Konstruktor

        #endregion Konstruktor

        #region Eigenschaften

        /// <summary>
        /// Übergibt IDatensatz.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz {
            // Hands the current record to the base form; null when nothing is loaded.
            get {
                return barcode;
            }
        }

        /// <summary>
        /// Gibt die aktuell gewählte Barcode Klasse zurück.
        /// </summary>
        public Barcode Barcode {
            get {
                return barcode;
            }
            // A null value only drops the reference and leaves the controls as they are; otherwise
            // the fields are copied under isLoading so no handler flags the record as changed.
            set {
                if (value == null) {                                    // Barcode zu null gesetzt?
                    barcode = null;
                    return;                                             // raus
                }

                // The preview is redrawn only after isLoading is cleared, once text and type are
                // both in place.
                this.isLoading = true;                                  // für die Datenauslese-Methoden
                barcode = value;
                this.tbBarcode.Text = barcode.Code;                      // den Barcode eintragen
                chMandant.Checked = barcode.Mandant == 1;                  // Checkbox auf Mandant setzen
                ucKundenPicker.KundenID = barcode.KundenID;            // den oder die Kunden eintragen
                ucHerstellerPicker.LieferantID = barcode.HerstellerID;
                this.cobBarcodeTyp.SelectedValue = barcode.BarcodeTyp;      // den Barcodetyp eintragen
                this.isLoading = false;
                // Redraws the preview from the text and type just written.
                Update_Barcodelabel();
            }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Wählt einen Barcode aus.
        /// </summary>
        /// <param name="ID">ID des Barcodesdatensatzes</param>
        private void barcodeAusgewählt(int ID) {
            // Replaces the current record without asking; the single click handler runs
            // Speicherabfrage before calling this.
            barcode = new Barcode(ID);
            MaskeNeuladen();
        }

        /// <summary>
        /// The Editfunction for the Class, used to verify, if the user has the rights to edit and to set
        /// the Barcode class.
        /// </summary>
        protected override void Bearbeiten() {
            // Does nothing when the toolbar button is off, no record is loaded or the user may not
            // edit.
            if (!tsBearbeiten.Enabled || barcode == null || !PermSet.Edit) return;
            try {
                // The mask is reloaded when the record enters edit mode, so the controls show the
                // values as they stand when editing begins.
                if (barcode.QueryEditmode()) {                            // kann der Barcode in den Editiermodus versetzt?
                    this.MaskenLaden();                                     // ja, die Maske laden
                }
                this.Editiermodus(true);
                this.MaskeNeuladen();
                tbBarcode.Select();
            } catch (System.ApplicationException e) {
                ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Bearbeiten."));
                // After a failed edit attempt a lock already taken is given back.
                barcode.LeaveEditmode();
            }
            // Runs after success and failure alike so the toolbar matches the resulting state.
            UpdateButtons();
        }

        /// <summary>
        /// The Controllfunction for the Class.
        /// Überprüfung der Barcodeeingabe. Der Barcode in der Listview wird auch kontrolliert.
        /// </summary>
        private bool CotrollBarcode() {
            // Reads the type from the combo index, which equals the BarcodeTyp ID.
            BarcodeTyp barcodeTyp = BarcodeTyp.GetByID(cobBarcodeTyp.SelectedIndex);
            string barcode = tbBarcode.Text;
            try {
                if (barcode != null) {
                    string bc;
                    // Only GTIN types are tested; Code 39, Code 128 and Unknown pass unchecked,
                    // and for GTIN the letter test rejects letters but lets other non digit
                    // characters through to the length and checksum tests.
                    if (barcodeTyp == BarcodeTyp.GTIN_13) {                      // Kontrolle der gültigen EAN13Zeichenkette
                        if (System.Text.RegularExpressions.Regex.Matches(barcode, @"[a-zA-Z]").Count > 0) {
                            throw new System.ApplicationException(Sprachtools.Translate("Die Zeichenkette darf nur Ziffern enthalten"));
                        }
                        bc = Sprachtools.Translate("GTIN-13-Code (früher EAN-13)");
                        // Example: "123456789012" has 12 characters and is rejected here before
                        // the checksum is computed.
                        if (barcode != null && barcode.Length != 13) {
                            throw new System.ApplicationException(Sprachtools.Translate("Ein {0} muss aus 13 Ziffern bestehen.", new object[] { bc }));
                        }
                        // The input is accepted only when the string returned by CalcChecksum for
                        // it equals it exactly.
                        if (EAN13.CalcChecksum(barcode) != barcode) {
                            throw new System.ApplicationException(Sprachtools.Translate("Der {0} ist fehlerhaft.", new object[] { bc }));
                        }
                    } else if (barcodeTyp == BarcodeTyp.GTIN_12) {              // Kontrolle der gültigen UPCZeichenkette
                        if (System.Text.RegularExpressions.Regex.Matches(barcode, @"[a-zA-Z]").Count > 0) {
                            throw new System.ApplicationException(Sprachtools.Translate("Die Zeichenkette darf nur Ziffern enthalten"));
                        }
                        bc = Sprachtools.Translate("GTIN-12-Code (früher UPC-A)");
                        if (barcode != null && barcode.Length != 12) {
                            throw new System.ApplicationException(Sprachtools.Translate("Ein {0} muss aus 12 Ziffern bestehen.", new object[] { bc }));
                        }
                        if (EAN12.CalcChecksum(barcode) != barcode) {
                            throw new System.ApplicationException(Sprachtools.Translate("Der {0} ist fehlerhaft.", new object[] { bc }));
                        }
                    } else if (barcodeTyp == BarcodeTyp.GTIN_8) {               // Kontrolle der gültigen EAN8Zeichenkette
                        bc = Sprachtools.Translate("GTIN-8-Code (früher EAN-8)");
                        if (System.Text.RegularExpressions.Regex.Matches(barcode, @"[a-zA-Z]").Count > 0) {
                            throw new System.ApplicationException(Sprachtools.Translate("Die Zeichenkette darf nur Ziffern enthalten"));
                        }
                        // Example: "1234567" has 7 characters and fails here.
                        if (barcode.Length != 8) {
                            throw new System.ApplicationException(Sprachtools.Translate("Ein {0} muss aus 8 Ziffern bestehen.", new object[] { bc }));
                        }
                        if (EAN8.CalcChecksum(barcode) != barcode) {
                            throw new System.ApplicationException(Sprachtools.Translate("Der {0} ist fehlerhaft.", new object[] { bc }));
                        }
                    }
                }
            } catch (System.Exception e) {
                // Every failure is shown to the user and turned into false, so Speichern stops
                // without saving.
                MessageBox.Show(this, e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Verändert die Anzeigesituation in Abhängigkeit von einem Editiervorgang.
        /// </summary>
        protected override void Editiermodus(bool Editable) {
            // Every mode change also clears the record's modified flag, so callers that want the
            // record marked changed call SetModified after Editiermodus(true).
            base.Editiermodus(Editable);
            // In search mode the article picker stays protected; otherwise it is editable exactly
            // when the mask is.
            ucArtikelPicker.Protected = suche ? suche : !Editable;
            if (barcode != null) {
                barcode.SetModified(false);
            }
        }

        /// <summary>
        /// Füllt ggf. mit Nullen auf. Schneidet ggf. ab.
        /// </summary>
        private string LängenCheck(int Len, string Str) {
            // Pads with zeros on the right or cuts to length: (8, "12345") gives "12345000", (8,
            // "1234567890") gives "12345678"; a null string throws.
            if (Str.Length < Len) {
                return Str.PadRight(Len, '0');
            } else if (Str.Length > Len) {
                return Str.Substring(0, Len);
            } else {
                return Str;
            }
        }

        /// <summary>
        /// Alle Textboxen leeren
        /// </summary>
        protected override void LeereMaskeLaden(System.Windows.Forms.Control Container) {
            // The edit flag is turned off while the helper clears the controls and restored
            // afterwards.
            isLoading = true;
            bool tempEditiermodus = editiermodus;
            editiermodus = false;
            bcSuchePanel.tbSuche.Focus();
            WindowsControlLibrary.Misc.ZephirDialogHelper.LeereMaskeLaden(this);
            editiermodus = tempEditiermodus;
            // Tells the customizing layer that the shown record is gone.
            if (Customizing != null) {
                Customizing.RecordVoided();
            }
            // isLoading is cleared before the reset below; the empty text is ignored by the
            // TextChanged handler, and index 0 is Unknown, for which the preview is just emptied.
            isLoading = false;
            tbBarcode.Text = "";
            cobBarcodeTyp.SelectedIndex = 0;
            Update_Barcodelabel();
        }

        /// <summary>
        /// Löscht einen Barcode, if permitted ;-)
        /// </summary>
        protected override void Löschen() {
            // Needs an enabled delete button, a loaded record and delete permission.
            if (!tsLöschen.Enabled || barcode == null || !PermSet.Delete) return;
            try {
                // The second button, No, is the default, so pressing Enter does not delete.
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Barcode wirklich löschen?"),
                     Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                     MessageBoxDefaultButton.Button2) == DialogResult.No) {

                    return;
                }
                // Leaves edit mode with saving before the record is deleted.
                BearbeitenVerlassen(true);                                          // den aktuellen Datensatz speichern, wenn in Editiermodus
                Editiermodus(false);
                // The list item ID is read before Delete; with no list selection this throws and
                // the catch below reports it.
                int id = Convert.ToInt32(bcSuchePanel.BarcodeListView.SelectedItems[0].Tag); // listview-Item merken
                barcode.Delete();                                                   // ansonsten löschen
                bcSuchePanel.BarcodeListView.DeleteItem(id);                                    // und entfernen
                // After deleting, the mask keeps its values but no record is bound, which turns
                // off edit, save and discard.
                barcode = null;
                UpdateButtons();
            } catch (Exception e) {
                ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Löschen."));
            }
        }

        /// <summary>
        /// Aktualisiert die Anzeige der Textboxen (nach Neudefinition von Barcode// )
        /// </summary>
        public override void MaskeNeuladen() {
            // Requires a loaded record; isLoading keeps the control writes from marking it
            // modified.
            isLoading = true;
            cobBarcodeTyp.SelectedIndex = barcode.BarcodeTyp.ID;     // den Barcodetyp eintragen
            tbBarcode.Text = barcode.Code;                  // den Barcode eintragen
            ucKundenPicker.KundenID = barcode.KundenID;      // den Kunden eintragen, per Kunden-ID
            // A stored HerstellerID of 0 means no manufacturer and is shown as -1 in the picker;
            // Speichern writes 0 back for that case.
            ucHerstellerPicker.LieferantID = barcode.HerstellerID == 0 ? -1 : barcode.HerstellerID;
            chMandant.Checked = barcode.Mandant == 1; // Mandantencheckbox anpassen
            // The manufacturer can only be chosen while the owner is not the Mandant.
            ucHerstellerPicker.Enabled = barcode.Mandant == 0;
            // A BasisartikelID of -1 means no linked article, and the picker is cleared.
            if (barcode.BasisartikelID != -1) {
                ucArtikelPicker.Artikel = new Artikel(new BasisArtikel(User.Current, barcode.BasisartikelID));
            } else {
                ucArtikelPicker.Artikel = null;
            }
            Update_Barcodelabel();
            isLoading = false;
        }

        /// <summary>
        /// Lädt die Textbox o.ä. Controls. Keine andere Aufgabe.
        /// Maske wird durch MaskeNeuladen gefüllt
        /// </summary>
        protected override void MaskenLaden() {
            // Loading and refreshing the mask share one path.
            this.MaskeNeuladen();
        }

        /// <summary>
        /// Erstelle einen neuen Datensatz
        /// </summary>
        protected override void Neu() {
            // Stops when creating is off or not permitted, or when the user cancels the prompt
            // about unsaved changes.
            if (!tsNeu.Enabled || !PermSet.New || !this.Speicherabfrage()) return;
            barcode = new Barcode();                                    // neues Barcode anlegen
            Editiermodus(true);                                        // editiermodus setzen (set-part)
            // Called after Editiermodus(true), which clears the flag, so save and discard light up
            // for the new record.
            barcode.SetModified();
            this.MaskenLaden();                                         // und die Maske neu laden
            tbBarcode.Focus();
            UpdateButtons();                                            // Button neu setzen
        }

        /// <summary>
        /// Creates the font once and keeps it; if the family is not installed, .NET substitutes
        /// another font and Name no longer matches, so the font is dropped and false is returned.
        /// </summary>
        private bool PrepareFont_Codaber() {
            if (codaber == null) {
                codaber = new Font("CodabarMedium", 65, GraphicsUnit.Pixel);
                // The name check is what tells a missing font from an installed one; the failed
                // font is disposed and the field reset so a later call tries again.
                if (codaber.Name != "CodabarMedium") {
                    codaber.Dispose(); codaber = null;
                    return false;
                }
            }
            // Reassigns the label font only when it differs, avoiding a relayout on each
            // keystroke.
            if (lbBarcode.Font != codaber) lbBarcode.Font = codaber;
            return true;
        }

        /// <summary>
        /// Same lazy load and name check as the other font helpers, for the Code 128 font.
        /// </summary>
        private bool PrepareFont_Code128() {
            if (code128 == null) {
                code128 = new Font("Code 128", 65, GraphicsUnit.Pixel);
                if (code128.Name != "Code 128") {
                    code128.Dispose(); code128 = null;
                    return false;
                }
            }
            if (lbBarcode.Font != code128) lbBarcode.Font = code128;
            return true;
        }

        /// <summary>
        /// Same lazy load and name check, for the Code 39 font.
        /// </summary>
        private bool PrepareFont_Code39() {
            if (code39 == null) {
                code39 = new Font("Code 3 de 9", 65, GraphicsUnit.Pixel);
                if (code39.Name != "Code 3 de 9") {
                    code39.Dispose(); code39 = null;
                    return false;
                }
            }
            if (lbBarcode.Font != code39) lbBarcode.Font = code39;
            return true;
        }

        /// <summary>
        /// The GTIN-8, GTIN-12 and GTIN-13 previews all use this one font.
        /// </summary>
        private bool PrepareFont_EAN13() {
            if (ean13Font == null) {
                ean13Font = new Font("Code EAN13", 65, GraphicsUnit.Pixel);
                if (ean13Font.Name != "Code EAN13") {
                    ean13Font.Dispose(); ean13Font = null;
                    return false;
                }
            }
            if (lbBarcode.Font != ean13Font) lbBarcode.Font = ean13Font;
            return true;
        }

        /// <summary>
        /// Speichert die Eingaben.
        /// </summary>
        /// <returns>bool für erfolgreich</returns>
        protected override bool Speichern() {
            // Returns false without saving when the save button is off or the user may not edit.
            if (!tsSpeichern.Enabled || !PermSet.Edit) return false;
            // Duplicate checks run before the format checks and before any field is written into
            // the record.
            if (Validierung()) {
                if (barcode != null) {
                    // Makes sure the record is in edit mode before it is changed.
                    if (!barcode.Editiermodus) barcode.QueryEditmode();
                    // A failed format check returns false and leaves the record in edit mode.
                    if (!CotrollBarcode()) return false;
                    // Keeps the article linked before this save, so its barcode can be cleared if
                    // the link is removed below.
                    Artikel artikel2 = barcode.BasisartikelID == -1 ? null : new Artikel(new BasisArtikel(User.Current, barcode.BasisartikelID));
                    // With no selected value the type is Unknown, which the next step rejects.
                    barcode.BarcodeTyp = cobBarcodeTyp.SelectedValue == null ? BarcodeTyp.GetByID(0) : BarcodeTyp.GetByID(cobBarcodeTyp.SelectedIndex);
                    // Unknown may not be stored, so the user is told and nothing is saved.
                    if (barcode.BarcodeTyp == BarcodeTyp.Unknown) {
                        MessageBox.Show(this, Sprachtools.Translate("Sie haben keinen Barcode ausgewählt. Die Zeichenfolge wird nicht gespeichert"));
                        return false;
                    }
                    barcode.Code = tbBarcode.Text;
                    // A missing customer is stored as 0 and a missing manufacturer likewise; a
                    // Mandant owned code never keeps a manufacturer.
                    barcode.KundenID = ucKundenPicker.Kunde == null ? 0 : ucKundenPicker.KundenID;
                    barcode.HerstellerID = ucHerstellerPicker.Lieferant == null || chMandant.Checked ? 0 : ucHerstellerPicker.LieferantID;
                    // No chosen article is stored as -1, matching the test in MaskeNeuladen.
                    barcode.BasisartikelID = ucArtikelPicker.Artikel == null ? -1 : ucArtikelPicker.Artikel.BasisArtikel.ID;
                    barcode.Mandant = chMandant.Checked ? 1 : 0;
                    // The barcode record is saved first; the article updates below follow only
                    // when this did not throw.
                    barcode.Save();
                    // Example: the code was linked to article 17 and the picker now shows article
                    // 20, so article 20's default variant gets this code; if the picker is cleared
                    // instead, the else branch removes the code from article 17.
                    if (barcode.BasisartikelID != -1) {
                        artikel2 = ucArtikelPicker.Artikel;
                        artikel2.BasisArtikel.DefaultVariante.Barcode = tbBarcode.Text;
                        artikel2.BasisArtikel.QueryEditmode();
                        artikel2.BasisArtikel.Save();
                        artikel2.BasisArtikel.LeaveEditmode();
                    } else {
                        // When the article link was removed, the previous article loses its
                        // barcode; failures here are reported, but the barcode save still counts as
                        // done.
                        if (artikel2 != null) {
                            // The old article is put into edit mode, its default variant saved and
                            // edit mode left again.
                            try {
                                artikel2.BasisArtikel.DefaultVariante.Barcode = null;
                                artikel2.BasisArtikel.QueryEditmode();
                                artikel2.BasisArtikel.DefaultVariante.Save();
                                artikel2.BasisArtikel.LeaveEditmode();
                            }
                            catch (Exception ex) {
                                ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Entfernen des Barcodes am Artikel."));
                                // Tries to give the edit lock back after a failure and ignores any
                                // error from that.
                                try { artikel2.BasisArtikel.LeaveEditmode(); } catch (Exception) { }
                            }
                        }
                    }
                }
                // Clears the modified flag, runs the search again so the list shows the saved
                // values, and ends edit mode.
                UpdateButtons();
                barcode.SetModified(false);
                bcSuchePanel.SucheBeginnen();
                barcode.LeaveEditmode();
                return true;
            }
            return false;
        }

        private void Update_Barcodelabel() {
            editiermodus = true;
            // The combo index is taken as the type ID.
            BarcodeTyp barcodeTyp = BarcodeTyp.GetByID(cobBarcodeTyp.SelectedIndex);
            // With no text or type Unknown the preview is emptied and nothing else in this method
            // runs.
            if (tbBarcode.Text == "" || barcodeTyp == BarcodeTyp.Unknown) {
                lbBarcode.Text = ""; return;
            }
            bool blnErfolg = false;
            try {
                // Each branch first needs its font; when a font is missing the branch is skipped
                // and the fallback text below is shown.
                if (barcodeTyp == BarcodeTyp.Code_39 && PrepareFont_Code39()) {
                    // Code 39 text is drawn between asterisks, its start and stop characters:
                    // "ABC" is shown as "*ABC*".
                    lbBarcode.Text = "*" + tbBarcode.Text + "*";
                    blnErfolg = true;
                } else if (barcodeTyp == BarcodeTyp.GTIN_8 && PrepareFont_EAN13() && tbBarcode.Text.Length == 8) {
                    // Letters are tolerated only on a new record; for a stored record containing
                    // letters nothing is drawn.
                    if (System.Text.RegularExpressions.Regex.Matches(tbBarcode.Text, @"[a-zA-Z]").Count <= 0 || barcode.IsNew) {
                        if (tbBarcode.Text.Length == 8) {
                            lbBarcode.Text = " " + EAN8.Encode(LängenCheck(8, tbBarcode.Text));
                            blnErfolg = true;
                        }
                    }
                } else if (barcodeTyp == BarcodeTyp.GTIN_12 && PrepareFont_EAN13() && tbBarcode.Text.Length == 12) {
                    if (System.Text.RegularExpressions.Regex.Matches(tbBarcode.Text, @"[a-zA-Z]").Count <= 0 || barcode.IsNew) {
                        if (tbBarcode.Text.Length == 12) {
                            lbBarcode.Text = " " + EAN12.Encode(LängenCheck(12, tbBarcode.Text));
                            blnErfolg = true;
                        }
                    }
                } else if (barcodeTyp == BarcodeTyp.GTIN_13 && PrepareFont_EAN13() && tbBarcode.Text.Length == 13) {
                    // For GTIN-13 hyphens also block the preview, and the text is not prefixed
                    // with a space as in the 8 and 12 digit cases.
                    if (System.Text.RegularExpressions.Regex.Matches(tbBarcode.Text, @"[a-zA-Z\-]").Count <= 0 || barcode.IsNew) {
                        lbBarcode.Text = EAN13.Encode(LängenCheck(13, tbBarcode.Text));
                        blnErfolg = true;
                    }
                } else if (barcodeTyp == BarcodeTyp.Code_128 && PrepareFont_Code128()) {
                    // Code 128 has no length or character test here; whatever the encoder returns
                    // is shown.
                    lbBarcode.Text = Code128.Encode(tbBarcode.Text);
                    blnErfolg = true;
                }
            }
            catch (Exception exception) {
                // Encoder errors are shown and then also lead to the fallback text.
                MessageBox.Show(this, exception.Message);
            }
            // Without a drawn code the label returns to the form font and shows a note instead of
            // a barcode.
            if (!blnErfolg) {
                this.lbBarcode.Font = Font;
                this.lbBarcode.Text = Sprachtools.Translate(" z.Z. nicht verfügbar");
            }
            barcode.SetModified();
            this.UpdateButtons();
        }

        /// <summary>
        /// Aktiviert bzw. Deaktiviert Buttons in Abhängigkeit vom Status.
        /// </summary>
        protected override void UpdateButtons() {
            // With no record loaded only Bearbeiten can be on, and only while not editing and with
            // a list item selected; delete, discard and save stay off.
            if (barcode == null) {
                tsBearbeiten.Enabled = editiermodus == false && bcSuchePanel.BarcodeListView.SelectedItems.Count > 0;
                // Inside this branch barcode is null, so this always yields false.
                tsLöschen.Enabled = barcode != null && !barcode.IsNew;
                tsVerwerfen.Enabled = false;
                tsSpeichern.Enabled = false;
            } else {
                tsBearbeiten.Enabled = editiermodus == false && !barcode.IsNew && bcSuchePanel.BarcodeListView.SelectedItems.Count > 0;
                tsLöschen.Enabled = barcode != null && !barcode.IsNew;
                // && binds tighter than ||: a new record can always be saved or discarded, a
                // stored one only while editing and modified.
                tsVerwerfen.Enabled = editiermodus && barcode.Modified || barcode.IsNew;
                tsSpeichern.Enabled = editiermodus && barcode.Modified || barcode.IsNew;
            }
        }

        private bool Validierung() {
            // Checks are done in order: the article first, then the code against the customer
            // assignment; the first failure shows a message and returns false.
            if (ucArtikelPicker.Artikel != null) {
                // An article that is already assigned to a barcode is rejected unless this record
                // is already linked to that same article.
                if (Barcode.checkDuplicatedInt("artikel", ucArtikelPicker.Artikel.BasisArtikel.ID) == true && barcode.BasisartikelID != ucArtikelPicker.Artikel.BasisArtikel.ID) {
                    MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie einen anderen Artikel aus. Dieser Artikel ist einem Barcode zugeordnet."));
                    return false;
                }
            }
            // KundenID -1 means no customer is chosen, so the code is internal and is checked
            // against customer 0.
            if (ucKundenPicker.KundenID == -1 && tbBarcode.Text != "") {                                                                      // der Barcode ist nicht an einen Kunden vergeben sondern nur Intern
                if (barcode.IsNew) {                                                                         // wenn der Barcode neu ist dann Prüfen ob Barcode schon vorhanden
                    // The combo index is passed as the type ID for the duplicate lookup.
                    if (Barcode.checkDuplicatedKundenBarcode("Code", tbBarcode.Text, cobBarcodeTyp.SelectedIndex, 0) == true) {
                        MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie einen anderen Barcode aus. Dieser Barcode ist einem Kunden zugeordnet."));
                        return false;
                    }
                } else {
                    // A stored record is checked only when its saved customer differs from the
                    // picker.
                    if (barcode.KundenID != ucKundenPicker.KundenID) {                                                                                    // wenn der Barcode vorhanden ist, Prüfen ob die Kundennummer gleich ist
                        if (Barcode.checkDuplicatedKundenBarcode("Code", tbBarcode.Text, cobBarcodeTyp.SelectedIndex, 0) == true) {    // wenn der Barcode nicht zuzordnet ist, hat es keine Serie und sie kann gleich sein.
                            MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie einen anderen Barcode aus. Dieser Barcode ist einem Kunden zugeordnet."));
                            return false;
                        }
                    }
                }
            } else if (ucKundenPicker.KundenID != -1) {                                                                                        // der Barcode wird auf jeden Fall einem Kunden zugeordnet
                // A customer is chosen: when it differs from the stored one, the code is checked
                // for that customer.
                if (barcode.KundenID != ucKundenPicker.KundenID && tbBarcode.Text != "") {                                                                  // neuer Barcode
                    if (Barcode.checkDuplicatedKundenBarcode("Code", tbBarcode.Text, cobBarcodeTyp.SelectedIndex, ucKundenPicker.KundenID) == true) {
                        MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie einen anderen Barcode aus. Dieser Barcode ist einem Kunden zugeordnet."));
                        return false;
                    }
                } else if (barcode.KundenID != -1 && tbBarcode.Text != "") {                                                                        // änderung bei dem Kunden unter Berücksichtigung das der Barcode nur 1 Kunde ein mal haben kann
                    // Same customer as stored: the code is checked again for that customer.
                    if (Barcode.checkDuplicatedKundenBarcode("Code", tbBarcode.Text, cobBarcodeTyp.SelectedIndex, ucKundenPicker.KundenID) == true) {
                        MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie einen anderen Barcode aus. Dieser Barcode ist einem Kunden zugeordnet."));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Lässt nach einer Eingabe das Datenfeld in Ausgangslage zurücksetzen.
        /// </summary>
        protected override void Verwerfen() {
            // Needs an enabled discard button and a loaded record.
            if (!tsVerwerfen.Enabled || barcode == null) {
                return;
            }
            // A stored record gets its edits rejected and its lock released; a new one is deleted
            // and removed from the list by its ID.
            if (!barcode.IsNew) {                       //Wenn es eine vorhandene Datei ist
                barcode.Reject();                         //verwirf die Änderungen
                barcode.LeaveEditmode();
                Editiermodus(false);
                MaskeNeuladen();
                barcode.SetModified(false);
            } else {                                    //In Neuanlage
                // The new record and its list entry are removed.
                barcode.Delete();
                bcSuchePanel.BarcodeListView.DeleteItem(barcode.ID);
                Editiermodus(false);
                MaskeNeuladen();
                barcode.SetModified(false);
            }
            // In both cases the record is then dropped and focus goes to the search box.
            barcode = null;
            Editiermodus(false);
            UpdateButtons();
            bcSuchePanel.tbSuche.Focus();
            bcSuchePanel.tbSuche.Select();
        }

        #endregion Methoden

        #region EventHandling

        private void BarcodeForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Only an OK close writes back a record still in edit mode; any other close leaves it
            // as is.
            if (DialogResult == DialogResult.OK) {
                // Ends edit mode on the record before the form goes away.
                if (barcode != null && barcode.Editiermodus) barcode.Modify_and_LeaveEditmode();
                if (ean13Font != null) ean13Font.Dispose();
            }
        }

        private void BarcodeForm_Load(object sender, EventArgs e) {
            // An empty search box gets "*" when the form loads.
            if (!isLoading) {
                if (bcSuchePanel.tbSuche.Text == null || bcSuchePanel.tbSuche.Text == "") {
                    bcSuchePanel.tbSuche.Text = "*";
                }
                // Pending window messages are processed before and after the search box is
                // focused.
                Application.DoEvents();
                bcSuchePanel.tbSuche.Select();
                bcSuchePanel.tbSuche.Focus();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// EventHandling für die ListView.
        /// Linksklick mit Maus: Barcodedaten zum Item der Listview werden angezeigt.
        /// </summary>
        private void BarcodeListViewHandlingMethod(object sender, EventArgs e) {
            // Without read permission the click is ignored; if the user cancels the unsaved
            // changes prompt the selection change is not acted on.
            if (!PermSet.Query_Read) return;        // Keine Berechtigung für diese Liste
            if (!Speicherabfrage()) return;         // Speichern, wenn der aktuelle Eintrag verändert wurde, sonst Änderung zurückweisen
            try {
                if (bcSuchePanel.vlvBarcode.SelectedItems.Count > 0) {                                      // und ein item in der Listview-Trefferliste?
                    // pageflag is a base class field used as it stands; edit mode is ended again
                    // after the record is loaded.
                    if (!pageflag || barcode != null) Editiermodus(false);

                    // The list item's Tag carries the record ID.
                    int id = Convert.ToInt32(bcSuchePanel.BarcodeListView.SelectedItems[0].Tag);                    // ja: getag-tes item auslesen
                    barcodeAusgewählt(id);                                                              // und den Barcodedatensatz auslesen
                    Editiermodus(false);
                } else if (bcSuchePanel.vlvBarcode.SelectedItems.Count == 0) {                              // kein item markiert: last entry am Anfang
                    Editiermodus(false);                                                                // also: Editiermodus ist ausgeschaltet (vorher war ein Item in der Listview ausgewählt)
                    // No item is selected: the record is dropped, the mask cleared and the preview
                    // shows a placeholder or is redrawn from leftover text.
                    barcode = null;
                    LeereMaskeLaden(this);
                    if (tbBarcode.Text == "" || tbBarcode.Text == null) {
                        lbBarcode.Font = Font;
                        lbBarcode.Text = Sprachtools.Translate("< Barcode >");
                    } else {
                        Update_Barcodelabel();
                    }
                    UpdateButtons();
                }
                UpdateButtons();
            } catch (System.ApplicationException exception) {
                ZephirEvents.Notification(exception, Sprachtools.Translate("Fehler beim Laden."));
            }
        }

        /// <summary>
        /// Validierung runs first; the graphic is drawn in the same font the preview uses for the
        /// combo's type, and nothing happens for Unknown.
        /// </summary>
        private void btGraphic2Clipboard_Click(object sender, System.EventArgs e) {
            try {
                if (Validierung()) {
                    BarcodeTyp barcodeTyp = BarcodeTyp.GetByID(cobBarcodeTyp.SelectedIndex);
                    // Type tests go by the combo, not by the stored record, so unsaved changes are
                    // what gets exported.
                    if (barcodeTyp.Equals(BarcodeTyp.Code_39)) {
                        BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code 3 de 9", 100, true, false);
                    }
                    else if (barcodeTyp.Equals(BarcodeTyp.Code_128)) {
                        BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code 128", 100, true, false);
                    }
                    else if (barcodeTyp.Equals(BarcodeTyp.GTIN_8)) {
                        // All three GTIN types are drawn with the EAN13 font.
                        BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code EAN13", 100, true, false);
                    }
                    else if (barcodeTyp.Equals(BarcodeTyp.GTIN_12)) {
                        BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code EAN13", 100, true, false);
                    }
                    else if (barcodeTyp.Equals(BarcodeTyp.GTIN_13)) {
                        BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code EAN13", 100, true, false);
                    }
                }
            }
            catch (Exception ex) {
                // Any error is reported as a notification and not rethrown.
                ZephirEvents.Notification(ex.Message);
            }
        }

        private void btGraphic2File_Click(object sender, EventArgs e) {
            string fileNameBmp = null;
            // Cancelling the folder dialog ends the handler without writing anything.
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()) {
                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                    return;
                fileNameBmp = folderBrowserDialog.SelectedPath;
            }
            // Example: folder D:\Export, code 1234567890128 and type name X give
            // "D:\Export//1234567890128(X).png"; the name uses the stored record's type while
            // drawing uses the combo's type, and the path is passed by ref to the helper.
            fileNameBmp += "//" + tbBarcode.Text + "(" + barcode.BarcodeTyp.Bezeichnung + ")" + ".png";
            // Unlike the clipboard export, no Validierung runs and no exception is caught here.
            BarcodeTyp barcodeTyp = BarcodeTyp.GetByID(cobBarcodeTyp.SelectedIndex);
            if (barcodeTyp.Equals(BarcodeTyp.Code_39)) {
                BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code 3 de 9", 100, false, true, 0, 10, ref fileNameBmp);
            }
            else if (barcodeTyp.Equals(BarcodeTyp.Code_128)) {
                BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code 128", 100, false, true, 0, 10, ref fileNameBmp);
            }
            else if (barcodeTyp.Equals(BarcodeTyp.GTIN_8)) {
                BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code EAN13", 100, false, true, 0, 10, ref fileNameBmp);
            }
            else if (barcodeTyp.Equals(BarcodeTyp.GTIN_12)) {
                BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code EAN13", 100, false, true, 0, 10, ref fileNameBmp);
            }
            else if (barcodeTyp.Equals(BarcodeTyp.GTIN_13)) {
                BarcodeHelper.Barcode2Grafik(barcodeTyp, tbBarcode.Text, "Code EAN13", 100, false, true, 0, 10, ref fileNameBmp);
            }
        }

        private void chMandant_CheckedChanged(object sender, EventArgs e) {
            // Runs before Enabled is changed: a picker that was disabled, because the Mandant box
            // was checked, gets the stored manufacturer back, otherwise it is cleared to -1.
            ucHerstellerPicker.LieferantID = !ucHerstellerPicker.Enabled && barcode != null && barcode.HerstellerID != 0 ? barcode.HerstellerID : -1;
            // The manufacturer can be picked only when the owner is not the Mandant.
            ucHerstellerPicker.Enabled = !chMandant.Checked;
            if (barcode != null) {
                // A loaded record is put into edit mode and then marked modified, since
                // Editiermodus clears that flag.
                Editiermodus(true);
                barcode.SetModified();
            }
            UpdateButtons();
        }

        private void cobBarcodeTyp_SelectedIndexChanged(object sender, EventArgs e) {
            // Programmatic changes during loading do not redraw the preview.
            if (!isLoading) {
                Update_Barcodelabel();
            }
        }

        /// <summary>
        /// EventHandling für die ListView.
        /// Auswahl mit Doppelklick: Barcodedaten zum Item der Listview werden angezeigt.
        /// </summary>
        private void lvBarcodeActiveMethod(object sender, EventArgs e) {
            // Uses a direct cast, so the Tag must hold a boxed int; the single click handler uses
            // Convert.ToInt32.
            int id = (int)bcSuchePanel.BarcodeListView.SelectedItems[0].Tag;               // getaggtes item auslesen
            barcodeAusgewählt(id);                                                      // und den Barcode einlesen

            // A Mandant owned code gets its manufacturer picker disabled and cleared.
            if (chMandant.Checked) {                                                     // Wenn der Barcode Mandant Unternehmensweit ist
                ucHerstellerPicker.Enabled = false;                                                // die gewählte Lieferantennummer löschen
                ucHerstellerPicker.Lieferant = null;
            }

            // Only when the mask was already in edit mode is editing restarted on the new record
            // and the modified flag cleared.
            if (barcode == null || !editiermodus) return;
            Editiermodus(false);
            Bearbeiten();
            barcode.SetModified(false);
        }

        private void tbBarcode_TextChanged(object sender, System.EventArgs e) {
            // Typing redraws the preview and marks the record changed; an emptied box is ignored
            // and does not touch the record.
            if (!isLoading && tbBarcode.Text != "") {
                Update_Barcodelabel();
                Editiermodus(true);
                barcode.SetModified();
            }
        }

        private void ucArtikelPicker_Load(object sender, EventArgs e) {
            // Hooked to the article picker's AuswahlGeändert event; outside loading, a new
            // selection puts a loaded record into edit mode and marks it modified.
            if (!isLoading && barcode != null) {
                Editiermodus(true);
                barcode.SetModified();
            }
            this.UpdateButtons();
        }
        
        private void ucHerstellerPicker_Load(object sender, System.EventArgs e) {
            if (!isLoading && barcode != null) {
                Editiermodus(true);
                barcode.SetModified();
            }
            this.UpdateButtons();
        }

        private void ucKundenPicker_Load(object sender, EventArgs e) {
            // Hooked to the AuswahlGeändert event of both the customer picker and the manufacturer
            // picker.
            if (!isLoading && barcode != null) {
                Editiermodus(true);
                barcode.SetModified();
            }
            this.UpdateButtons();
        }

        #endregion EventHandling

        #region Designer generated code

        private WindowsControlLibrary.BaseControls.ZephirLabel lb;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox chMandant;
        /// <summary>
        /// Search list panel whose list selection and item activation drive which record is loaded.
        /// </summary>
        public BarcodeSuchePanel bcSuchePanel;
        public ArtikelPicker ucArtikelPicker;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The designer container is disposed, then the base form, then the cached preview
            // fonts.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing) {
                // Only fonts that were actually created are disposed.
                if (ean13Font != null) ean13Font.Dispose();
                if (code39 != null) code39.Dispose();
                if (code128 != null) code128.Dispose();
                if (codaber != null) codaber.Dispose();
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        ///
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeForm));
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chMandant = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucArtikelPicker = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.lb = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbBarcode = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucKundenPicker = new WaWi.Geschäftspartner.KundenPicker();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBarcodeTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucHerstellerPicker = new WaWi.Geschäftspartner.LieferantenPicker();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.btGraphic2File = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.btGraphic2Clipboard = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbBarcode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.bcSuchePanel = new WaWi.Artikel.Artikelstamm.BarcodeSuchePanel();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDetails
            // 
            this.panelDetails.Controls.Add(this.tabControl1);
            this.panelDetails.Location = new System.Drawing.Point(487, 45);
            this.panelDetails.Size = new System.Drawing.Size(639, 504);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(466, 45);
            this.splitterDetails.MinExtra = 368;
            this.splitterDetails.MinSize = 659;
            this.splitterDetails.Size = new System.Drawing.Size(21, 504);
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 472);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(125, 6);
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
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(24, 6);
            // 
            // buttonpanel
            // 
            this.buttonpanel.Location = new System.Drawing.Point(0, 512);
            this.buttonpanel.MinimumSize = new System.Drawing.Size(358, 37);
            this.buttonpanel.Size = new System.Drawing.Size(466, 37);
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("198d0519-2ba6-4df4-ae4e-81d20008b935");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(639, 504);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(631, 476);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Allgemein";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.chMandant);
            this.groupBox1.Controls.Add(this.ucArtikelPicker);
            this.groupBox1.Controls.Add(this.lb);
            this.groupBox1.Controls.Add(this.zephirLabel6);
            this.groupBox1.Controls.Add(this.lbBarcode);
            this.groupBox1.Controls.Add(this.ucKundenPicker);
            this.groupBox1.Controls.Add(this.zephirLabel3);
            this.groupBox1.Controls.Add(this.cobBarcodeTyp);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.ucHerstellerPicker);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.btGraphic2File);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.btGraphic2Clipboard);
            this.groupBox1.Controls.Add(this.tbBarcode);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(625, 424);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            // 
            // chMandant
            // 
            this.chMandant.AutoSize = true;
            this.chMandant.Location = new System.Drawing.Point(433, 91);
            this.chMandant.Name = "chMandant";
            this.chMandant.Size = new System.Drawing.Size(156, 19);
            this.chMandant.TabIndex = 44;
            this.chMandant.Text = "Eigentümer ist Mandant";
            this.chMandant.UseVisualStyleBackColor = true;
            this.chMandant.CheckedChanged += new System.EventHandler(this.chMandant_CheckedChanged);
            // 
            // ucArtikelPicker
            // 
            this.ucArtikelPicker.Artikel = null;
            this.ucArtikelPicker.ArtikelNummer = "";
            this.ucArtikelPicker.ArtikelValidieren = true;
            this.ucArtikelPicker.Location = new System.Drawing.Point(93, 153);
            this.ucArtikelPicker.Name = "ucArtikelPicker";
            this.ucArtikelPicker.Size = new System.Drawing.Size(331, 21);
            this.ucArtikelPicker.Suchmodus = false;
            this.ucArtikelPicker.TabIndex = 43;
            this.ucArtikelPicker.AuswahlGeändert += new System.EventHandler(this.ucArtikelPicker_Load);
            // 
            // lb
            // 
            this.lb.Location = new System.Drawing.Point(4, 154);
            this.lb.Name = "lb";
            this.lb.Size = new System.Drawing.Size(84, 21);
            this.lb.TabIndex = 42;
            this.lb.Text = "Artikel";
            this.lb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Location = new System.Drawing.Point(7, 208);
            this.zephirLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(79, 17);
            this.zephirLabel6.TabIndex = 41;
            this.zephirLabel6.Text = "Grafik";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbBarcode
            // 
            this.lbBarcode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbBarcode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbBarcode.Location = new System.Drawing.Point(93, 208);
            this.lbBarcode.Name = "lbBarcode";
            this.lbBarcode.Size = new System.Drawing.Size(522, 120);
            this.lbBarcode.TabIndex = 40;
            this.lbBarcode.Text = "<BARCODE>";
            this.lbBarcode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ucKundenPicker
            // 
            this.ucKundenPicker.AnsprechpartnerPflicht = false;
            this.ucKundenPicker.KundenNummer = "";
            this.ucKundenPicker.KundeValidieren = true;
            this.ucKundenPicker.Location = new System.Drawing.Point(93, 121);
            this.ucKundenPicker.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ucKundenPicker.Name = "ucKundenPicker";
            this.ucKundenPicker.Size = new System.Drawing.Size(331, 21);
            this.ucKundenPicker.TabIndex = 36;
            this.ucKundenPicker.TabStop = false;
            this.ucKundenPicker.AuswahlGeändert += new System.EventHandler(this.ucKundenPicker_Load);
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(4, 122);
            this.zephirLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(84, 21);
            this.zephirLabel3.TabIndex = 35;
            this.zephirLabel3.Text = "Kunde";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBarcodeTyp
            // 
            this.cobBarcodeTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBarcodeTyp.Location = new System.Drawing.Point(93, 57);
            this.cobBarcodeTyp.Name = "cobBarcodeTyp";
            this.cobBarcodeTyp.SelectedID = 0;
            this.cobBarcodeTyp.Size = new System.Drawing.Size(128, 23);
            this.cobBarcodeTyp.TabIndex = 33;
            this.cobBarcodeTyp.SelectedIndexChanged += new System.EventHandler(this.cobBarcodeTyp_SelectedIndexChanged);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(4, 57);
            this.zephirLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(84, 21);
            this.zephirLabel2.TabIndex = 34;
            this.zephirLabel2.Text = "Codetyp";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucHerstellerPicker
            // 
            this.ucHerstellerPicker.InStaffelpreiseRabatte = false;
            this.ucHerstellerPicker.Location = new System.Drawing.Point(93, 89);
            this.ucHerstellerPicker.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ucHerstellerPicker.Name = "ucHerstellerPicker";
            this.ucHerstellerPicker.Size = new System.Drawing.Size(331, 21);
            this.ucHerstellerPicker.TabIndex = 2;
            this.ucHerstellerPicker.AuswahlGeändert += new System.EventHandler(this.ucKundenPicker_Load);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(4, 89);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(84, 21);
            this.label11.TabIndex = 3;
            this.label11.Text = "Eigentümer";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btGraphic2File
            // 
            this.btGraphic2File.Enabled = false;
            this.btGraphic2File.Location = new System.Drawing.Point(433, 57);
            this.btGraphic2File.Name = "btGraphic2File";
            this.btGraphic2File.Size = new System.Drawing.Size(182, 23);
            this.btGraphic2File.TabIndex = 32;
            this.btGraphic2File.Text = "Grafik -> Datei";
            this.btGraphic2File.UseVisualStyleBackColor = true;
            this.btGraphic2File.Click += new System.EventHandler(this.btGraphic2File_Click);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(4, 25);
            this.zephirLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(84, 21);
            this.zephirLabel1.TabIndex = 4;
            this.zephirLabel1.Text = "Zeichenfolge";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btGraphic2Clipboard
            // 
            this.btGraphic2Clipboard.Location = new System.Drawing.Point(433, 26);
            this.btGraphic2Clipboard.Name = "btGraphic2Clipboard";
            this.btGraphic2Clipboard.Size = new System.Drawing.Size(182, 23);
            this.btGraphic2Clipboard.TabIndex = 31;
            this.btGraphic2Clipboard.Text = "Grafik -> Zwischenablage";
            this.btGraphic2Clipboard.UseVisualStyleBackColor = true;
            this.btGraphic2Clipboard.Click += new System.EventHandler(this.btGraphic2Clipboard_Click);
            // 
            // tbBarcode
            // 
            this.tbBarcode.BackColor = System.Drawing.SystemColors.Window;
            this.tbBarcode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBarcode.Location = new System.Drawing.Point(93, 27);
            this.tbBarcode.MaxLength = 32767;
            this.tbBarcode.Name = "tbBarcode";
            this.tbBarcode.Size = new System.Drawing.Size(331, 21);
            this.tbBarcode.TabIndex = 7;
            this.tbBarcode.TextChanged += new System.EventHandler(this.tbBarcode_TextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // bcSuchePanel
            // 
            this.bcSuchePanel.AutomatischeSuche = true;
            this.bcSuchePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bcSuchePanel.Location = new System.Drawing.Point(0, 45);
            this.bcSuchePanel.MinimumSize = new System.Drawing.Size(358, 371);
            this.bcSuchePanel.Name = "bcSuchePanel";
            this.bcSuchePanel.ProtectedSperre = true;
            this.bcSuchePanel.Size = new System.Drawing.Size(466, 467);
            this.bcSuchePanel.SucheBeimStart = true;
            this.bcSuchePanel.TabIndex = 48;
            // 
            // BarcodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1126, 549);
            this.Controls.Add(this.bcSuchePanel);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MinimumSize = new System.Drawing.Size(1132, 577);
            this.Name = "BarcodeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Barcodes für Artikel";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BarcodeForm_FormClosed);
            this.Load += new System.EventHandler(this.BarcodeForm_Load);
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.bcSuchePanel, 0);
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer generated code
    }    // class BarcodeForm
}          // namespace
