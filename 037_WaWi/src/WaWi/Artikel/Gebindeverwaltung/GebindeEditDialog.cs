/*
 * A WinForms dialog for viewing and editing one container unit (Gebinde) of an article: its name,
 * dimensions, picture, archive flag, storage area and its assigned container definition. The
 * constructor loads the unit into the controls through Laden and starts locked unless the unit is
 * new. Bearbeiten unlocks editing, Speichern writes the controls back and saves, and Verwerfen
 * reloads the stored values. The toolbar, the OK button and the configured hotkeys all route to
 * these same methods. FormClosing offers to save pending edits when the dialog is closed with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using Fenvito.Mailing;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using CallaTia;
namespace WaWi.Artikel.Gebindeverwaltung;

public class GebindeEditDialog : ZephirBaseDialog
{
    private WaWi.Artikel.Artikelstamm.Artikel artikel;

    /// <summary>
    /// Permission set for the record, built in Lizenz_und_Rechte and disposed in Dispose.
    /// </summary>
    private DatensatzPermSet dsPermSet = null;

    private Gebinde gebinde;

    private LizenzTyp lizenzTyp;

    /// <summary>
    /// Installation settings; their MengenangabenNKS value supplies the decimal places for the
    /// dimension inputs and the print formatting.
    /// </summary>
    private ZephirEinrichtung ze;

    /// <summary>
    /// Backing value of Protected; it starts locked.
    /// </summary>
    private bool protect = true;

    /// <summary>
    /// Definition chosen with the definition button in this session and not yet saved; null means
    /// the unit's stored definition applies.
    /// </summary>
    private Gebindedefinition? gebdef = null;

    private string rolle;

    private IContainer? components = null;

    private GroupBox gbBeschreibung;

    private ZephirRichTextBox riBeschreibung;

    private GroupBox gbAngaben;

    private ZephirLabel laLager;

    private LagerPicker lpLager;

    private ZephirComboBox cobLagerplatz;

    private ZephirLabel laLagerplatz;

    private ZephirCheckBox cbArchiv;

    private PictureHolder picGebinde;

    private ZephirLabel laMenge;

    private ZephirLabel laMaße;

    private EinheitenControl ucMenge;

    private EinheitenControl ucHöhe;

    private EinheitenControl ucBreite;

    private EinheitenControl ucLänge;

    private ZephirTextBox tbGebindenummer;

    private ZephirTextBox tbBezeichnung;

    private ZephirLabel laGebindenummer;

    private ZephirLabel laBezeichnung;

    private ToolStrip toolStrip;

    private ToolStripButton tsBearbeiten;

    private ToolStripButton tsSpeichern;

    private ToolStripButton tsVerwerfen;

    private ToolStripButton tsDrucken;

    private ToolStripButton tsBeenden;

    private ZephirButton buOK;

    private ZephirButton buAbbrechen;

    private DecimalTextBox tbEKPreisPro;

    private ZephirLabel laEinheitGebinde;

    private EditableComboBox cobEinheitGebinde;

    private ZephirLabel laEKPreis;

    private ZephirLabel laVKPreis;

    private DecimalTextBox tbVKPreisPro;

    private ZephirButton buGebindedefinition;

    private ZephirCheckBox cbÜbermenge;

    private DecimalTextBox tbKapazität;

    private ZephirLabel laKapazität;

    public Gebinde Gebinde => gebinde;

    /// <summary>
    /// Locks or unlocks the editable fields together, with a locked field rejecting input.
    /// </summary>
    private bool Protected
    {
        get
        {
            return protect;
        }
        set
        {
            protect = value;
            // Only these fields follow the lock; the storage picker, quantity and definition
            // fields keep their designer settings.
            tbBezeichnung.Protected = value;
            picGebinde.Protected = value;
            ucBreite.Protected = value;
            ucHöhe.Protected = value;
            ucLänge.Protected = value;
            riBeschreibung.Protected = value;
            cbArchiv.Protected = value;
            // The definition button is usable only while unlocked and while the unit's quantity is
            // zero. For example, quantity 0 and unlocked enables it; quantity 5 keeps it disabled
            // even while editing.
            buGebindedefinition.Enabled = gebinde.Menge.Wert.Equals(decimal.Zero) && !value;
        }
    }

    public GebindeEditDialog()
    {
        InitializeComponent();
        User current = User.Current;
    }

    /// <summary>
    /// Without a current user the dialog keeps only its designer state and gebinde stays unset.
    /// </summary>
    public GebindeEditDialog(LizenzTyp LizenzTyp, string Rolle, Gebinde Gebinde)
    {
        InitializeComponent();
        if (User.Current == null)
        {
            return;
        }

        // gebinde must be assigned before Protected is set further down, because the setter reads
        // gebinde.Menge.
        gebinde = Gebinde;
        Text = Sprachtools.Translate("Gebinde ") + gebinde.Gebindenummer;
        ucLänge.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm");
        ucBreite.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm");
        ucHöhe.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm");
        ze = ZephirEinrichtung.GetEinrichtung();
        ucLänge.MaxNachkommaStellen = ze.MengenangabenNKS;
        ucHöhe.MaxNachkommaStellen = ze.MengenangabenNKS;
        ucBreite.MaxNachkommaStellen = ze.MengenangabenNKS;
        // The quantity always allows four decimal places, independent of the configured setting.
        ucMenge.MaxNachkommaStellen = 4;
        Lizenz_und_Rechte(LizenzTyp, Rolle);
        Protected = true;
        artikel = gebinde.Artikel;
        tbGebindenummer.Text = gebinde.Gebindenummer;
        lpLager.Artikel = artikel;
        lpLager.Artikellagersuche = false;
        // Storage area preselection: the area of the unit's own storage place first, then the area
        // of the first StandardlagerID row from lagereinrichtung.
        if (gebinde.LagerPlatz != null)
        {
            lpLager.LagerBereich = gebinde.LagerPlatz.LagerBereich;
        }
        else if (artikel != null)
        {
            IList singleColumn = User.Current.Datenbankverbindung.getSingleColumn("Select StandardlagerID from lagereinrichtung");
            if (singleColumn.Count > 0)
            {
                lpLager.LagerBereich = LagerManager.GetLagerPlatz(Convert.ToInt32(singleColumn[0])).LagerBereich;
            }
        }

        // Last fallback: the first storage variant of the article, used only when the unit has an
        // article.
        if (lpLager.LagerBereich == null && artikel != null)
        {
            foreach (LagerVariante artikelLagerVariante in artikel.LagerVarianten)
            {
                lpLager.LagerBereich = artikelLagerVariante.LagerBereich;
                break;
            }
        }

        // Loads every field, including the stored definition.
        Laden(gebindedefinitionladen: false);
        // A new unit opens unlocked with save and discard enabled, but it cannot be printed before
        // it has been saved.
        if (gebinde.Istneu)
        {
            Protected = false;
            UpdateButtons();
            tsDrucken.Enabled = false;
        }
    }

    /// <summary>
    /// Unlocks the fields, focuses the name box and switches the toolbar to edit mode.
    /// </summary>
    private void Bearbeiten()
    {
        Protected = false;
        tbBezeichnung.Focus();
        UpdateButtons();
    }

    /// <summary>
    /// Builds a one-table, one-row DataSet named GebindeDruck whose 16 string columns hold the
    /// unit's data, and hands it to the print preview. It returns without action when printing is
    /// disabled or the unit is unsaved.
    /// </summary>
    private void Drucken()
    {
        if (!tsDrucken.Enabled || gebinde.Istneu)
        {
            return;
        }

        try
        {
            using DataSet dataSet = new DataSet("GebindeDruck");
            DataTable dataTable = new DataTable("GebindeDruck");
            DataColumn dataColumn = new DataColumn("Gebindenummer", typeof(string));
            DataColumn dataColumn2 = new DataColumn("Artikelnummer", typeof(string));
            DataColumn dataColumn3 = new DataColumn("Bezeichnung", typeof(string));
            DataColumn dataColumn4 = new DataColumn("Menge", typeof(string));
            DataColumn dataColumn5 = new DataColumn("Länge", typeof(string));
            DataColumn dataColumn6 = new DataColumn("Breite", typeof(string));
            DataColumn dataColumn7 = new DataColumn("Höhe", typeof(string));
            DataColumn dataColumn8 = new DataColumn("Beschreibung", typeof(string));
            DataColumn dataColumn9 = new DataColumn("Lager-Nr.", typeof(string));
            DataColumn dataColumn10 = new DataColumn("Lagerort", typeof(string));
            DataColumn dataColumn11 = new DataColumn("Einheit Gebinde", typeof(string));
            DataColumn dataColumn12 = new DataColumn("Einheit Lager", typeof(string));
            DataColumn dataColumn13 = new DataColumn("EK-Preis pro", typeof(string));
            DataColumn dataColumn14 = new DataColumn("VK-Preis pro", typeof(string));
            DataColumn dataColumn15 = new DataColumn("Kapazität", typeof(string));
            DataColumn dataColumn16 = new DataColumn("Übermenge", typeof(string));
            dataTable.Columns.Add(dataColumn);
            dataTable.Columns.Add(dataColumn2);
            dataTable.Columns.Add(dataColumn3);
            dataTable.Columns.Add(dataColumn4);
            dataTable.Columns.Add(dataColumn5);
            dataTable.Columns.Add(dataColumn6);
            dataTable.Columns.Add(dataColumn7);
            dataTable.Columns.Add(dataColumn8);
            dataTable.Columns.Add(dataColumn9);
            dataTable.Columns.Add(dataColumn10);
            dataTable.Columns.Add(dataColumn11);
            dataTable.Columns.Add(dataColumn12);
            dataTable.Columns.Add(dataColumn13);
            dataTable.Columns.Add(dataColumn14);
            dataTable.Columns.Add(dataColumn15);
            dataTable.Columns.Add(dataColumn16);
            dataSet.Tables.Add(dataTable);
            DataRow dataRow = dataTable.NewRow();
            dataRow[dataColumn] = gebinde.Gebindenummer;
            dataRow[dataColumn2] = gebinde.Artikel.Artikelnummer;
            dataRow[dataColumn3] = gebinde.Bezeichnung;
            // The format string joins "n" with the configured decimal places, so a setting of 3
            // gives "n3" for quantity and dimensions.
            dataRow[dataColumn4] = gebinde.Menge.ToString("n" + ze.MengenangabenNKS);
            dataRow[dataColumn5] = gebinde.Länge.ToString("n" + ze.MengenangabenNKS);
            dataRow[dataColumn6] = gebinde.Breite.ToString("n" + ze.MengenangabenNKS);
            dataRow[dataColumn7] = gebinde.Höhe.ToString("n" + ze.MengenangabenNKS);
            dataRow[dataColumn8] = gebinde.Beschreibung;
            dataRow[dataColumn9] = gebinde.LagerPlatz.FullNumber;
            dataRow[dataColumn10] = gebinde.LagerPlatz.FullName;
            dataRow[dataColumn11] = gebinde.Gebindedefinition.EinheitGebinde;
            dataRow[dataColumn12] = gebinde.Artikel.VKeinheit.Bezeichnung;
            dataRow[dataColumn13] = gebinde.Gebindedefinition.MengeEK;
            dataRow[dataColumn14] = gebinde.Gebindedefinition.MengeVK;
            dataRow[dataColumn15] = gebinde.Gebindedefinition.Kapazität;
            dataRow[dataColumn16] = (gebinde.Gebindedefinition.Übermenge ? Sprachtools.S_Ja : Sprachtools.S_Nein);
            dataTable.Rows.Add(dataRow);
            Drucken(dataSet, FormularModul.ModulNummer.LagerModul, FormularModul.Formular.Maske.Gebinde,
                FormularModul.Formular.SubMaske.Normal, 0);
        }
        catch (Exception ex)
        {
            // Any failure while filling the row is shown only as a notification message, so
            // nothing is printed.
            ZephirEvents.Notification(ex.Message);
        }
    }

    /// <summary>
    /// Opens the modal print preview for the given module, mask, submask and variant, and passes
    /// the unit ID as form parameter GebindeID. Errors from the preview are reported as
    /// notifications.
    /// </summary>
    private void Drucken(DataSet ds, FormularModul.ModulNummer modulID, FormularModul.Formular.Maske maskeID,
        FormularModul.Formular.SubMaske submaskeID, int varianteID)
    {
        var formParameter = new ArrayList
        {
            new FormularModul.FormParam("GebindeID", gebinde.ID)
        };
        try
        {
            using var f = new FormularModul.PreviewForm(User.Current, modulID, maskeID, submaskeID, varianteID, formParameter,
                ds, null, false, null, -1, null);
            var dialogResult = f.ShowDialog(this);
        }
        catch (Exception e)
        {
            ZephirEvents.Notification(e);
        }
    }

    /// <summary>
    /// With gebindedefinitionladen true only the definition fields are refreshed, so record fields
    /// the user has already edited are kept.
    /// </summary>
    private void Laden(bool gebindedefinitionladen)
    {
        if (!gebindedefinitionladen)
        {
            tbBezeichnung.Text = gebinde.Bezeichnung;
            riBeschreibung.Text = gebinde.Beschreibung;
            ucLänge.WertEinheit = gebinde.Länge;
            ucBreite.WertEinheit = gebinde.Breite;
            ucHöhe.WertEinheit = gebinde.Höhe;
            ucMenge.WertEinheit = gebinde.Menge;
            cbArchiv.Checked = gebinde.Archiv;
            picGebinde.ImageData = gebinde.ImageData;
        }

        // A picked definition takes priority over the stored one. If neither exists, the method
        // returns and the definition fields keep their current values.
        if (gebdef == null)
        {
            if (gebinde.Gebindedefinition == null)
            {
                return;
            }

            cbÜbermenge.Checked = gebinde.Gebindedefinition.Übermenge;
            tbKapazität.Value = gebinde.Gebindedefinition.Kapazität;
            tbEKPreisPro.Value = gebinde.Gebindedefinition.MengeEK;
            tbVKPreisPro.Value = gebinde.Gebindedefinition.MengeVK;
            cobEinheitGebinde.Text = gebinde.Gebindedefinition.EinheitGebindeStück;
        }
        else
        {
            cbÜbermenge.Checked = gebdef.Übermenge;
            tbKapazität.Value = gebdef.Kapazität;
            tbEKPreisPro.Value = gebdef.MengeEK;
            tbVKPreisPro.Value = gebdef.MengeVK;
            cobEinheitGebinde.Text = gebdef.EinheitGebindeStück;
        }
    }

    /// <summary>
    /// Stores the licence type and role and builds the permission set from them; it returns true in
    /// every case.
    /// </summary>
    private bool Lizenz_und_Rechte(LizenzTyp LizenzTyp, string Rolle)
    {
        lizenzTyp = LizenzTyp;
        rolle = Rolle;
        dsPermSet = new DatensatzPermSet(rolle, lizenzTyp, proofServerSide: false, this);
        return true;
    }

    /// <summary>
    /// Returns false and changes nothing when validation fails. Quantity and the definition value
    /// fields are not written back here; the definition changes only as a whole object.
    /// </summary>
    private bool Speichern()
    {
        if (!Valierung())
        {
            return false;
        }

        gebinde.Bezeichnung = tbBezeichnung.Text;
        gebinde.Länge = ucLänge.WertEinheit;
        gebinde.Breite = ucBreite.WertEinheit;
        gebinde.Höhe = ucHöhe.WertEinheit;
        gebinde.Archiv = cbArchiv.Checked;
        gebinde.Beschreibung = riBeschreibung.Text;
        gebinde.ImageData = picGebinde.ImageData;
        if (gebdef != null)
        {
            // The stored definition is replaced only when one was picked in this dialog.
            gebinde.Gebindedefinition = gebdef;
        }

        // The storage place is taken from the picker only for new units; existing units keep their
        // place.
        if (gebinde.Istneu)
        {
            gebinde.LagerPlatz = lpLager.Lagerplatz;
        }

        gebinde.Save();
        // After saving, the save and discard buttons are disabled while the fields stay unlocked,
        // so a later content change enables them again.
        tsSpeichern.Enabled = false;
        tsVerwerfen.Enabled = false;
        return true;
    }

    /// <summary>
    /// Print is enabled on every call; edit is offered while locked, save and discard while
    /// unlocked.
    /// </summary>
    private void UpdateButtons()
    {
        tsDrucken.Enabled = true;
        tsBearbeiten.Enabled = Protected;
        tsSpeichern.Enabled = !Protected;
        tsVerwerfen.Enabled = !Protected;
    }

    /// <summary>
    /// The only rule checked is that the unit has a definition, either picked in this dialog or
    /// stored.
    /// </summary>
    private bool Valierung()
    {
        if (gebdef == null && gebinde.Gebindedefinition == null)
        {
            MessageBox.Show(this, Sprachtools.Translate("Dem Gebinde muss noch eine Gebindedefinition zugeordnet werden."), Sprachtools.S_Achtung,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        return true;
    }

    private void Verwerfen()
    {
        // Reloads the stored record fields and drops a definition picked with the button, so the
        // stored definition is shown and kept on the next save.
        gebdef = null;
        Laden(gebindedefinitionladen: false);
        Protected = true;
        UpdateButtons();
    }

    /// <summary>
    /// Setting Cancel before closing means the FormClosing handler never asks about saving.
    /// </summary>
    private void buAbbrechen_Click(object sender, EventArgs e)
    {
        base.DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// Opens the definition list for this article. A definition is accepted only after OK with
    /// exactly one selected item whose Tag is a Gebindedefinition; any other Tag type turns into
    /// null through as and is ignored.
    /// </summary>
    private void buGebindedefinition_Click(object sender, EventArgs e)
    {
        using GebindedefinitionenDialog gebindedefinitionenDialog = new GebindedefinitionenDialog(artikel, true);
        if (DialogResult.OK == gebindedefinitionenDialog.ShowDialog(this) && gebindedefinitionenDialog.lvGebindedefinitionen.SelectedItems.Count == 1 &&
            gebindedefinitionenDialog.lvGebindedefinitionen.SelectedItems[0].Tag != null)
        {
            gebdef = gebindedefinitionenDialog.lvGebindedefinitionen.SelectedItems[0].Tag as Gebindedefinition;
            if (gebdef != null)
            {
                Laden(gebindedefinitionladen: true);
                UpdateButtons();
            }
        }
    }

    /// <summary>
    /// Saves first; the dialog stays open when saving fails. A successful save disables the save
    /// button, so FormClosing then asks nothing.
    /// </summary>
    private void buOK_Click(object sender, EventArgs e)
    {
        if (!Speichern())
        {
            return;
        }

        base.DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Shared change handler of the editable controls. While editing (edit button disabled) it
    /// re-enables save and discard, which matters after a save has disabled them.
    /// </summary>
    private void ContentChanged(object sender, EventArgs e)
    {
        if (!tsBearbeiten.Enabled)
        {
            UpdateButtons();
        }

        // A change in the storage picker resets the storage place list to its first entry when it
        // has any entries.
        if (sender is LagerPicker && cobLagerplatz.Items.Count != 0)
        {
            cobLagerplatz.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Asks only when closing with OK, while unlocked and with save enabled. Yes saves and cancels
    /// the close if saving fails; No closes without saving; Cancel keeps the dialog open.
    /// </summary>
    private void GebindeEditDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (DialogResult == DialogResult.OK && !Protected && tsSpeichern.Enabled)
        {
            switch (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die vorgenommenen Änderungen speichern?"), Sprachtools.S_Speichern,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    if (!Speichern())
                    {
                        e.Cancel = true;
                        return;
                    }

                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    return;
            }
        }
    }

    /// <summary>
    /// Rejects a storage area that none of the article's storage variants uses, compared by area
    /// ID. In that case it shows a message, clears the picker and puts the focus back on it.
    /// </summary>
    private void lpLager_Validated(object sender, EventArgs e)
    {
        if (lpLager.LagerBereich == null)
        {
            return;
        }

        bool flag = false;
        foreach (LagerVariante artikelLagerVariante in artikel.LagerVarianten)
        {
            if (artikelLagerVariante.LagerBereich.ID == lpLager.LagerBereich.ID)
            {
                flag = true;
            }
        }

        if (!flag)
        {
            MessageBox.Show(this, Sprachtools.Translate("Dieses Lager führt den Artikel nicht!"));
            lpLager.LagerBereich = null;
            lpLager.Focus();
        }
    }

    /// <summary>
    /// Maps the configured hotkeys to edit, save, discard and print. Returning true stops further
    /// handling of the key; other keys go to the base class.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Bearbeiten))
        {
            Bearbeiten();
            return true;
        }

        if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Speichern))
        {
            // A failed save returns false without passing the key on to the base class.
            if (!Speichern())
            {
                return false;
            }

            return true;
        }

        // The discard key discards edits while unlocked, but closes the dialog with OK while
        // locked.
        if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verwerfen))
        {
            if (!Protected)
            {
                Verwerfen();
            }
            else
            {
                base.DialogResult = DialogResult.OK;
                Close();
            }

            return true;
        }

        if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucken))
        {
            Drucken();
            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Toolbar dispatch; the result of Speichern is not used here.
    /// </summary>
    private void toolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        if (e.ClickedItem == tsBearbeiten)
        {
            Bearbeiten();
        }
        else if (e.ClickedItem == tsSpeichern)
        {
            Speichern();
        }
        else if (e.ClickedItem == tsVerwerfen)
        {
            Verwerfen();
        }
        else if (e.ClickedItem == tsDrucken)
        {
            Drucken();
        }
        else if (e.ClickedItem == tsBeenden)
        {
            // Closing with OK from the toolbar runs the FormClosing prompt if unsaved edits
            // remain.
            base.DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// The permission set is disposed on every call, whatever the disposing argument is.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        dsPermSet?.Dispose();
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-built layout. It wires ContentChanged to the editable controls, Validated to the
    /// storage picker, ItemClicked to the toolbar and FormClosing to the form, and it starts the
    /// definition, save and discard buttons disabled.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GebindeEditDialog));
        this.gbBeschreibung = new System.Windows.Forms.GroupBox();
        this.riBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
        this.gbAngaben = new System.Windows.Forms.GroupBox();
        this.cbÜbermenge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
        this.tbKapazität = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
        this.laKapazität = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.buGebindedefinition = new WindowsControlLibrary.BaseControls.ZephirButton();
        this.tbEKPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
        this.laEinheitGebinde = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.cobEinheitGebinde = new WindowsControlLibrary.SpecialControls.EditableComboBox();
        this.laEKPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.laVKPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.tbVKPreisPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
        this.laLager = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.lpLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
        this.cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
        this.laLagerplatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
        this.picGebinde = new WindowsControlLibrary.SpecialControls.PictureHolder();
        this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.laMaße = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.ucMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
        this.ucHöhe = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
        this.ucBreite = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
        this.ucLänge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
        this.tbGebindenummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
        this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
        this.laGebindenummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.laBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        this.tsBearbeiten = new System.Windows.Forms.ToolStripButton();
        this.tsSpeichern = new System.Windows.Forms.ToolStripButton();
        this.tsVerwerfen = new System.Windows.Forms.ToolStripButton();
        this.tsDrucken = new System.Windows.Forms.ToolStripButton();
        this.tsBeenden = new System.Windows.Forms.ToolStripButton();
        this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
        this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
        this.gbBeschreibung.SuspendLayout();
        this.gbAngaben.SuspendLayout();
        this.toolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // gbBeschreibung
        // 
        this.gbBeschreibung.Controls.Add(this.riBeschreibung);
        this.gbBeschreibung.Location = new System.Drawing.Point(0, 310);
        this.gbBeschreibung.Name = "gbBeschreibung";
        this.gbBeschreibung.Size = new System.Drawing.Size(681, 211);
        this.gbBeschreibung.TabIndex = 61;
        this.gbBeschreibung.TabStop = false;
        this.gbBeschreibung.Text = "Beschreibung";
        // 
        // riBeschreibung
        // 
        this.riBeschreibung.AcceptsTab = true;
        this.riBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
        this.riBeschreibung.HideSelection = false;
        this.riBeschreibung.IsBeschreibung = true;
        this.riBeschreibung.Location = new System.Drawing.Point(3, 17);
        this.riBeschreibung.MaxLength = 65535;
        this.riBeschreibung.Name = "riBeschreibung";
        this.riBeschreibung.Protected = false;
        this.riBeschreibung.Size = new System.Drawing.Size(675, 191);
        this.riBeschreibung.TabIndex = 11;
        this.riBeschreibung.TabStop = false;
        this.riBeschreibung.Text = "";
        this.riBeschreibung.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // gbAngaben
        // 
        this.gbAngaben.Controls.Add(this.cbÜbermenge);
        this.gbAngaben.Controls.Add(this.tbKapazität);
        this.gbAngaben.Controls.Add(this.laKapazität);
        this.gbAngaben.Controls.Add(this.buGebindedefinition);
        this.gbAngaben.Controls.Add(this.tbEKPreisPro);
        this.gbAngaben.Controls.Add(this.laEinheitGebinde);
        this.gbAngaben.Controls.Add(this.cobEinheitGebinde);
        this.gbAngaben.Controls.Add(this.laEKPreis);
        this.gbAngaben.Controls.Add(this.laVKPreis);
        this.gbAngaben.Controls.Add(this.tbVKPreisPro);
        this.gbAngaben.Controls.Add(this.laLager);
        this.gbAngaben.Controls.Add(this.lpLager);
        this.gbAngaben.Controls.Add(this.cobLagerplatz);
        this.gbAngaben.Controls.Add(this.laLagerplatz);
        this.gbAngaben.Controls.Add(this.cbArchiv);
        this.gbAngaben.Controls.Add(this.picGebinde);
        this.gbAngaben.Controls.Add(this.laMenge);
        this.gbAngaben.Controls.Add(this.laMaße);
        this.gbAngaben.Controls.Add(this.ucMenge);
        this.gbAngaben.Controls.Add(this.ucHöhe);
        this.gbAngaben.Controls.Add(this.ucBreite);
        this.gbAngaben.Controls.Add(this.ucLänge);
        this.gbAngaben.Controls.Add(this.tbGebindenummer);
        this.gbAngaben.Controls.Add(this.tbBezeichnung);
        this.gbAngaben.Controls.Add(this.laGebindenummer);
        this.gbAngaben.Controls.Add(this.laBezeichnung);
        this.gbAngaben.Dock = System.Windows.Forms.DockStyle.Top;
        this.gbAngaben.Location = new System.Drawing.Point(0, 42);
        this.gbAngaben.Name = "gbAngaben";
        this.gbAngaben.Size = new System.Drawing.Size(686, 266);
        this.gbAngaben.TabIndex = 60;
        this.gbAngaben.TabStop = false;
        // 
        // cbÜbermenge
        // 
        this.cbÜbermenge.AutoSize = true;
        this.cbÜbermenge.Location = new System.Drawing.Point(537, 240);
        this.cbÜbermenge.Name = "cbÜbermenge";
        this.cbÜbermenge.Protected = true;
        this.cbÜbermenge.Size = new System.Drawing.Size(92, 19);
        this.cbÜbermenge.TabIndex = 84;
        this.cbÜbermenge.TabStop = false;
        this.cbÜbermenge.Text = "Übermenge";
        this.cbÜbermenge.UseVisualStyleBackColor = true;
        // 
        // tbKapazität
        // 
        this.tbKapazität.AllowEmpty = false;
        this.tbKapazität.AllowZero = false;
        this.tbKapazität.BackColor = System.Drawing.Color.Beige;
        this.tbKapazität.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.tbKapazität.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbKapazität.Format = "n4";
        this.tbKapazität.Location = new System.Drawing.Point(360, 240);
        this.tbKapazität.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
        this.tbKapazität.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
        this.tbKapazität.Name = "tbKapazität";
        this.tbKapazität.Protected = true;
        this.tbKapazität.ReadOnly = true;
        this.tbKapazität.Size = new System.Drawing.Size(158, 21);
        this.tbKapazität.TabIndex = 83;
        this.tbKapazität.TabStop = false;
        this.tbKapazität.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
        // 
        // laKapazität
        // 
        this.laKapazität.Location = new System.Drawing.Point(256, 240);
        this.laKapazität.Name = "laKapazität";
        this.laKapazität.Size = new System.Drawing.Size(57, 15);
        this.laKapazität.TabIndex = 82;
        this.laKapazität.Text = "Kapazität";
        this.laKapazität.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // buGebindedefinition
        // 
        this.buGebindedefinition.Enabled = false;
        this.buGebindedefinition.Location = new System.Drawing.Point(111, 239);
        this.buGebindedefinition.Name = "buGebindedefinition";
        this.buGebindedefinition.Size = new System.Drawing.Size(128, 23);
        this.buGebindedefinition.TabIndex = 0;
        this.buGebindedefinition.Text = "Gebindedefinition";
        this.buGebindedefinition.UseVisualStyleBackColor = true;
        this.buGebindedefinition.Click += new System.EventHandler(this.buGebindedefinition_Click);
        // 
        // tbEKPreisPro
        // 
        this.tbEKPreisPro.BackColor = System.Drawing.Color.Beige;
        this.tbEKPreisPro.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.tbEKPreisPro.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbEKPreisPro.Format = "n4";
        this.tbEKPreisPro.Location = new System.Drawing.Point(111, 212);
        this.tbEKPreisPro.MaxValue = new decimal(9999999999999L);
        this.tbEKPreisPro.MinValue = new decimal(-9999999999999L);
        this.tbEKPreisPro.Name = "tbEKPreisPro";
        this.tbEKPreisPro.Protected = true;
        this.tbEKPreisPro.ReadOnly = true;
        this.tbEKPreisPro.Size = new System.Drawing.Size(128, 21);
        this.tbEKPreisPro.TabIndex = 76;
        this.tbEKPreisPro.TabStop = false;
        this.tbEKPreisPro.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
        // 
        // laEinheitGebinde
        // 
        this.laEinheitGebinde.Location = new System.Drawing.Point(4, 184);
        this.laEinheitGebinde.Name = "laEinheitGebinde";
        this.laEinheitGebinde.Size = new System.Drawing.Size(100, 23);
        this.laEinheitGebinde.TabIndex = 73;
        this.laEinheitGebinde.Text = "Einheit Gebinde";
        this.laEinheitGebinde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // cobEinheitGebinde
        // 
        this.cobEinheitGebinde.BackColor = System.Drawing.Color.Beige;
        this.cobEinheitGebinde.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cobEinheitGebinde.IsReadOnly = false;
        this.cobEinheitGebinde.Location = new System.Drawing.Point(111, 184);
        this.cobEinheitGebinde.Name = "cobEinheitGebinde";
        this.cobEinheitGebinde.Protected = true;
        this.cobEinheitGebinde.Size = new System.Drawing.Size(134, 23);
        this.cobEinheitGebinde.Sorted = true;
        this.cobEinheitGebinde.TabIndex = 74;
        this.cobEinheitGebinde.TabStop = false;
        // 
        // laEKPreis
        // 
        this.laEKPreis.Location = new System.Drawing.Point(4, 212);
        this.laEKPreis.Name = "laEKPreis";
        this.laEKPreis.Size = new System.Drawing.Size(79, 23);
        this.laEKPreis.TabIndex = 75;
        this.laEKPreis.Text = "EK-Preis pro";
        this.laEKPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // laVKPreis
        // 
        this.laVKPreis.Location = new System.Drawing.Point(256, 212);
        this.laVKPreis.Name = "laVKPreis";
        this.laVKPreis.Size = new System.Drawing.Size(100, 23);
        this.laVKPreis.TabIndex = 79;
        this.laVKPreis.Text = "VK-Preis pro";
        this.laVKPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tbVKPreisPro
        // 
        this.tbVKPreisPro.BackColor = System.Drawing.Color.Beige;
        this.tbVKPreisPro.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.tbVKPreisPro.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbVKPreisPro.Format = "n4";
        this.tbVKPreisPro.Location = new System.Drawing.Point(360, 212);
        this.tbVKPreisPro.MaxValue = new decimal(9999999999999L);
        this.tbVKPreisPro.MinValue = new decimal(-9999999999999L);
        this.tbVKPreisPro.Name = "tbVKPreisPro";
        this.tbVKPreisPro.Protected = true;
        this.tbVKPreisPro.ReadOnly = true;
        this.tbVKPreisPro.Size = new System.Drawing.Size(158, 21);
        this.tbVKPreisPro.TabIndex = 80;
        this.tbVKPreisPro.TabStop = false;
        this.tbVKPreisPro.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
        // 
        // laLager
        // 
        this.laLager.Location = new System.Drawing.Point(4, 128);
        this.laLager.Name = "laLager";
        this.laLager.Size = new System.Drawing.Size(79, 22);
        this.laLager.TabIndex = 71;
        this.laLager.Text = "Lager";
        this.laLager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lpLager
        // 
        this.lpLager.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lpLager.LagerAuswahlAusInventur = false;
        this.lpLager.Location = new System.Drawing.Point(111, 128);
        this.lpLager.Name = "lpLager";
        this.lpLager.Protected = true;
        this.lpLager.Size = new System.Drawing.Size(426, 21);
        this.lpLager.TabIndex = 7;
        this.lpLager.TabStop = false;
        this.lpLager.ContentChanged += new System.EventHandler(this.ContentChanged);
        this.lpLager.Validated += new System.EventHandler(this.lpLager_Validated);
        // 
        // cobLagerplatz
        // 
        this.cobLagerplatz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.cobLagerplatz.BackColor = System.Drawing.Color.Beige;
        this.cobLagerplatz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cobLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cobLagerplatz.FormattingEnabled = true;
        this.cobLagerplatz.Location = new System.Drawing.Point(111, 156);
        this.cobLagerplatz.Name = "cobLagerplatz";
        this.cobLagerplatz.Protected = true;
        this.cobLagerplatz.Size = new System.Drawing.Size(426, 23);
        this.cobLagerplatz.TabIndex = 8;
        this.cobLagerplatz.TabStop = false;
        this.cobLagerplatz.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // laLagerplatz
        // 
        this.laLagerplatz.Location = new System.Drawing.Point(4, 156);
        this.laLagerplatz.Name = "laLagerplatz";
        this.laLagerplatz.Size = new System.Drawing.Size(79, 24);
        this.laLagerplatz.TabIndex = 68;
        this.laLagerplatz.Text = "Lagerplatz";
        this.laLagerplatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // cbArchiv
        // 
        this.cbArchiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cbArchiv.Location = new System.Drawing.Point(537, 212);
        this.cbArchiv.Name = "cbArchiv";
        this.cbArchiv.Size = new System.Drawing.Size(104, 22);
        this.cbArchiv.TabIndex = 10;
        this.cbArchiv.Text = "Archiv";
        this.cbArchiv.UseVisualStyleBackColor = true;
        this.cbArchiv.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // picGebinde
        // 
        this.picGebinde.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.picGebinde.BackColor = System.Drawing.SystemColors.Window;
        this.picGebinde.Cursor = System.Windows.Forms.Cursors.Hand;
        this.picGebinde.ForeColor = System.Drawing.SystemColors.ControlText;
        this.picGebinde.ImageData = null;
        this.picGebinde.Location = new System.Drawing.Point(538, 17);
        this.picGebinde.Name = "picGebinde";
        this.picGebinde.Protected = false;
        this.picGebinde.Size = new System.Drawing.Size(143, 184);
        this.picGebinde.TabIndex = 9;
        this.picGebinde.TabStop = false;
        this.picGebinde.Title = "Bild";
        this.picGebinde.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // laMenge
        // 
        this.laMenge.Location = new System.Drawing.Point(4, 100);
        this.laMenge.Name = "laMenge";
        this.laMenge.Size = new System.Drawing.Size(79, 23);
        this.laMenge.TabIndex = 56;
        this.laMenge.Text = "Menge";
        this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // laMaße
        // 
        this.laMaße.Location = new System.Drawing.Point(4, 72);
        this.laMaße.Name = "laMaße";
        this.laMaße.Size = new System.Drawing.Size(79, 23);
        this.laMaße.TabIndex = 55;
        this.laMaße.Text = "L/B/H";
        this.laMaße.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // ucMenge
        // 
        this.ucMenge.ComboboxProtected = true;
        this.ucMenge.EinheitenListe = null;
        this.ucMenge.Location = new System.Drawing.Point(111, 100);
        this.ucMenge.Name = "ucMenge";
        this.ucMenge.Protected = true;
        this.ucMenge.ShowBerechnenButton = false;
        this.ucMenge.Size = new System.Drawing.Size(134, 23);
        this.ucMenge.TabIndex = 6;
        this.ucMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
        this.ucMenge.TextboxProtected = true;
        this.ucMenge.TextboxProtectedSperre = false;
        this.ucMenge.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // ucHöhe
        // 
        this.ucHöhe.ComboboxProtected = false;
        this.ucHöhe.EinheitenListe = null;
        this.ucHöhe.Location = new System.Drawing.Point(391, 71);
        this.ucHöhe.Name = "ucHöhe";
        this.ucHöhe.Protected = false;
        this.ucHöhe.ShowBerechnenButton = false;
        this.ucHöhe.Size = new System.Drawing.Size(134, 23);
        this.ucHöhe.TabIndex = 5;
        this.ucHöhe.TbWertForeColor = System.Drawing.SystemColors.ControlText;
        this.ucHöhe.TextboxProtected = false;
        this.ucHöhe.TextboxProtectedSperre = false;
        this.ucHöhe.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // ucBreite
        // 
        this.ucBreite.ComboboxProtected = false;
        this.ucBreite.EinheitenListe = null;
        this.ucBreite.Location = new System.Drawing.Point(251, 71);
        this.ucBreite.Name = "ucBreite";
        this.ucBreite.Protected = false;
        this.ucBreite.ShowBerechnenButton = false;
        this.ucBreite.Size = new System.Drawing.Size(134, 23);
        this.ucBreite.TabIndex = 4;
        this.ucBreite.TbWertForeColor = System.Drawing.SystemColors.ControlText;
        this.ucBreite.TextboxProtected = false;
        this.ucBreite.TextboxProtectedSperre = false;
        this.ucBreite.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // ucLänge
        // 
        this.ucLänge.ComboboxProtected = false;
        this.ucLänge.EinheitenListe = null;
        this.ucLänge.Location = new System.Drawing.Point(111, 71);
        this.ucLänge.Name = "ucLänge";
        this.ucLänge.Protected = false;
        this.ucLänge.ShowBerechnenButton = false;
        this.ucLänge.Size = new System.Drawing.Size(134, 23);
        this.ucLänge.TabIndex = 3;
        this.ucLänge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
        this.ucLänge.TextboxProtected = false;
        this.ucLänge.TextboxProtectedSperre = false;
        this.ucLänge.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // tbGebindenummer
        // 
        this.tbGebindenummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tbGebindenummer.BackColor = System.Drawing.Color.Beige;
        this.tbGebindenummer.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbGebindenummer.Location = new System.Drawing.Point(111, 16);
        this.tbGebindenummer.Name = "tbGebindenummer";
        this.tbGebindenummer.Protected = true;
        this.tbGebindenummer.ReadOnly = true;
        this.tbGebindenummer.Size = new System.Drawing.Size(426, 21);
        this.tbGebindenummer.TabIndex = 2;
        this.tbGebindenummer.TabStop = false;
        // 
        // tbBezeichnung
        // 
        this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tbBezeichnung.Location = new System.Drawing.Point(111, 44);
        this.tbBezeichnung.Name = "tbBezeichnung";
        this.tbBezeichnung.Size = new System.Drawing.Size(426, 21);
        this.tbBezeichnung.TabIndex = 2;
        this.tbBezeichnung.ContentChanged += new System.EventHandler(this.ContentChanged);
        // 
        // laGebindenummer
        // 
        this.laGebindenummer.Location = new System.Drawing.Point(4, 16);
        this.laGebindenummer.Name = "laGebindenummer";
        this.laGebindenummer.Size = new System.Drawing.Size(79, 21);
        this.laGebindenummer.TabIndex = 48;
        this.laGebindenummer.Text = "Gebindenr.";
        this.laGebindenummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // laBezeichnung
        // 
        this.laBezeichnung.Location = new System.Drawing.Point(4, 44);
        this.laBezeichnung.Name = "laBezeichnung";
        this.laBezeichnung.Size = new System.Drawing.Size(79, 21);
        this.laBezeichnung.TabIndex = 50;
        this.laBezeichnung.Text = "Bezeichnung";
        this.laBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // toolStrip
        // 
        this.toolStrip.AutoSize = false;
        this.toolStrip.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBearbeiten,
            this.tsSpeichern,
            this.tsVerwerfen,
            this.tsDrucken,
            this.tsBeenden});
        this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
        this.toolStrip.Location = new System.Drawing.Point(0, 0);
        this.toolStrip.Name = "toolStrip";
        this.toolStrip.Size = new System.Drawing.Size(686, 42);
        this.toolStrip.TabIndex = 1;
        this.toolStrip.Text = "toolStrip";
        this.toolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip_ItemClicked);
        // 
        // tsBearbeiten
        // 
        this.tsBearbeiten.AutoSize = false;
        this.tsBearbeiten.Image = ((System.Drawing.Image)(resources.GetObject("tsBearbeiten.Image")));
        this.tsBearbeiten.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
        this.tsBearbeiten.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.tsBearbeiten.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsBearbeiten.Name = "tsBearbeiten";
        this.tsBearbeiten.Size = new System.Drawing.Size(70, 36);
        this.tsBearbeiten.Text = "Bearbeiten";
        this.tsBearbeiten.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.tsBearbeiten.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
        this.tsBearbeiten.ToolTipText = "Den ausgewählten Datensatz bearbeiten - F4";
        // 
        // tsSpeichern
        // 
        this.tsSpeichern.AutoSize = false;
        this.tsSpeichern.Enabled = false;
        this.tsSpeichern.Image = ((System.Drawing.Image)(resources.GetObject("tsSpeichern.Image")));
        this.tsSpeichern.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
        this.tsSpeichern.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.tsSpeichern.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsSpeichern.Name = "tsSpeichern";
        this.tsSpeichern.Size = new System.Drawing.Size(70, 36);
        this.tsSpeichern.Text = "Speichern";
        this.tsSpeichern.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.tsSpeichern.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
        this.tsSpeichern.ToolTipText = "Den ausgewählten Datensatz speichern - F2";
        // 
        // tsVerwerfen
        // 
        this.tsVerwerfen.AutoSize = false;
        this.tsVerwerfen.Enabled = false;
        this.tsVerwerfen.Image = ((System.Drawing.Image)(resources.GetObject("tsVerwerfen.Image")));
        this.tsVerwerfen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
        this.tsVerwerfen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.tsVerwerfen.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsVerwerfen.Name = "tsVerwerfen";
        this.tsVerwerfen.Size = new System.Drawing.Size(70, 36);
        this.tsVerwerfen.Text = "Verwerfen";
        this.tsVerwerfen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.tsVerwerfen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
        this.tsVerwerfen.ToolTipText = "Verwirft alle Änderungen seit dem letzten Speichern - Escape";
        // 
        // tsDrucken
        // 
        this.tsDrucken.AutoSize = false;
        this.tsDrucken.Image = ((System.Drawing.Image)(resources.GetObject("tsDrucken.Image")));
        this.tsDrucken.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
        this.tsDrucken.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.tsDrucken.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsDrucken.Name = "tsDrucken";
        this.tsDrucken.Size = new System.Drawing.Size(70, 36);
        this.tsDrucken.Text = "Drucken";
        this.tsDrucken.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.tsDrucken.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
        this.tsDrucken.ToolTipText = "Den ausgewählten Datensatz ausdrucken - F9";
        // 
        // tsBeenden
        // 
        this.tsBeenden.AutoSize = false;
        this.tsBeenden.Image = ((System.Drawing.Image)(resources.GetObject("tsBeenden.Image")));
        this.tsBeenden.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
        this.tsBeenden.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.tsBeenden.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsBeenden.Name = "tsBeenden";
        this.tsBeenden.Size = new System.Drawing.Size(70, 36);
        this.tsBeenden.Text = "Beenden";
        this.tsBeenden.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.tsBeenden.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
        this.tsBeenden.ToolTipText = "Beendet dieses Modul - Escape";
        // 
        // buOK
        // 
        this.buOK.Location = new System.Drawing.Point(509, 527);
        this.buOK.Name = "buOK";
        this.buOK.Size = new System.Drawing.Size(84, 23);
        this.buOK.TabIndex = 62;
        this.buOK.Text = "OK";
        this.buOK.UseVisualStyleBackColor = true;
        this.buOK.Click += new System.EventHandler(this.buOK_Click);
        // 
        // buAbbrechen
        // 
        this.buAbbrechen.Location = new System.Drawing.Point(597, 527);
        this.buAbbrechen.Name = "buAbbrechen";
        this.buAbbrechen.Size = new System.Drawing.Size(84, 23);
        this.buAbbrechen.TabIndex = 63;
        this.buAbbrechen.Text = "Abbrechen";
        this.buAbbrechen.UseVisualStyleBackColor = true;
        this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
        // 
        // GebindeEditDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(686, 556);
        this.Controls.Add(this.buAbbrechen);
        this.Controls.Add(this.buOK);
        this.Controls.Add(this.gbAngaben);
        this.Controls.Add(this.toolStrip);
        this.Controls.Add(this.gbBeschreibung);
        this.Name = "GebindeEditDialog";
        this.Text = "Gebinde";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GebindeEditDialog_FormClosing);
        this.gbBeschreibung.ResumeLayout(false);
        this.gbAngaben.ResumeLayout(false);
        this.gbAngaben.PerformLayout();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.ResumeLayout(false);

    }
}
