/*
 * Shows a resource's test-run, inspection and maintenance intervals together with its list of
 * Meldungen, and keeps the "next" dates in step with the interval weeks. Init binds a saved
 * record, then Aktualisieren copies its Wartungsdaten into the fields, reloads the list and lets
 * the newest Meldung of each type move a "last" date forward. Each "next" date is then recomputed
 * as the "bis" date plus weeks × 7. Typing a new weeks value recomputes that date, while a change
 * to a "next" date sets its weeks field to 0. SaveWartungValues and LogHistory carry the values
 * back into a Wartung object and into a history log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;

using PPS.Betriebsmittel;
using PPS.Enumerations;
using PPS.Planung.Technologien.Logging;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Werkzeug;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.SpecialControls;
using PPS.Konstanten;

namespace PPS.Ressourcen.Meldungen
{
  public class MeldungControl : UserControl
  {
    /// <summary>
    /// Meldung of the first selected list row, set by the selection handler; it stays on the last
    /// selection when the selection is cleared.
    /// </summary>
    private Meldung aktMeldung;
    /// <summary>
    /// Record whose resource this control shows; null until Init is called, and every loading
    /// method returns early or throws while it is null.
    /// </summary>
    private AbstractDetaildatensatz datensatz;
    private IContainer components;
    private GroupBox gbMeldungen;
    public EditableListView lvMeldungen;
    private ZephirLabel label26;
    private ZephirDatePicker dateZeitBis;
    private ZephirLabel label25;
    private ZephirComboBox cobMeldTyp;
    private ZephirDatePicker dateZeitVon;
    private ZephirLabel label22;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private ColumnHeader columnHeader3;
    private ColumnHeader columnHeader4;
    private ColumnHeader columnHeader5;
    private GroupBox gbIntervalle;
    private ZephirLabel label66;
    private ZephirDatePicker dateWartBis;
    private IntegerTextBox tbWartungWoche;
    private ZephirDatePicker dateNächsteWartung;
    private ZephirLabel label23;
    private ZephirDatePicker dateWartung;
    private ZephirLabel label27;
    private DecimalTextBox tbWartungMenge;
    private ZephirLabel label24;
    private ZephirLabel label21;
    private GroupBox gbInspektion;
    private ZephirLabel label67;
    private ZephirDatePicker dateinspektBis;
    private IntegerTextBox tbInspektWochen;
    private ZephirLabel label39;
    private ZephirDatePicker dateNächsteInspekt;
    private ZephirLabel label32;
    private ZephirLabel label31;
    private DecimalTextBox tbInspektMenge;
    private ZephirLabel label28;
    private ZephirDatePicker dateInspektion;
    private GroupBox groupBox10;
    private ZephirLabel label68;
    private ZephirDatePicker datePrüflaufBis;
    private IntegerTextBox tbPrüfNachWochen;
    private ZephirLabel label40;
    private ZephirDatePicker datePrüflauf;
    private DecimalTextBox tbPrüfNachMenge;
    private ZephirLabel label35;
    private ZephirLabel label34;
    private ZephirLabel label38;
    private ZephirDatePicker dateNächsterPrüf;

    /// <summary>
    /// Casts the record to IRessourcenInterface, so a record type that does not implement it raises
    /// InvalidCastException; without a record the ID is 0, which Init treats as "not yet saved".
    /// </summary>
    private int RessourcenHeaderID
    {
      get
      {
        if (this.datensatz != null)
          return ((IRessourcenInterface) this.datensatz).RessourcenHeaderID;
        else
          return 0;
      }
    }

    public bool IsInited
    {
      get
      {
        if (this.datensatz == null)
          return false;
        else
          return true;
      }
    }

    /// <summary>
    /// Exposes the test-run date fields to the hosting form; all three values come straight from
    /// the pickers, including any change made by LadeInfos.
    /// </summary>
    public ZephirDate LetzterPrüf
    {
      get
      {
        return this.datePrüflauf.ZephirValue;
      }
    }

    public ZephirDate NächsterPrüf
    {
      get
      {
        return this.dateNächsterPrüf.ZephirValue;
      }
    }

    public ZephirDate PrüflaufBis
    {
      get
      {
        return this.datePrüflaufBis.ZephirValue;
      }
    }

    /// <summary>
    /// Builds a standard numeric format string from the configured number of decimal places, e.g. 2
    /// gives "N2"; Init applies it to the three quantity boxes.
    /// </summary>
    private string anzahlNachkomma = "N" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString();

    public MeldungControl()
    {
      this.InitializeComponent();
      // When no user is logged on, setup ends after the layout, so no list or combo handlers,
      // translated header or type list are added.
      if (User.Current == null)
        return;
      this.columnHeader4.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");
      this.lvMeldungen.ItemBearbeiten += new ListViewEditEventHandler(this.lvMeldungen_ItemBearbeiten);
      this.lvMeldungen.ItemHinzufügen += new ListViewEditEventHandler(this.lvMeldungen_ItemHinzufügen);
      this.lvMeldungen.ItemLöschen += new ListViewEditEventHandler(this.lvMeldungen_ItemLöschen);
      this.lvMeldungen.SelectedIndexChanged += new EventHandler(this.lvMeldungen_SelectedIndexChanged);
      this.cobMeldTyp.SelectedIndexChanged += new EventHandler(this.cobMeldTyp_SelectedIndexChanged);
      this.cobMeldTyp.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cobMeldTyp.Items.Clear();
      // The combo holds every MeldungsTyp plus one translated text entry; choosing that entry
      // makes SelectedItem not a MeldungsTyp, so LadeMeldungen passes null as the type filter.
      this.cobMeldTyp.Items.AddRange(MeldungsTyp.GetValues());
      this.cobMeldTyp.Items.Add(Sprachtools.Translate("alle Meldungen"));
      // The date pickers are read-only here; only the quantity and weeks boxes are switched by
      // SetEditable.
      this.dateNächsteInspekt.Protected = true;
      this.dateNächsterPrüf.Protected = true;
      this.dateNächsteWartung.Protected = true;
      this.dateInspektion.Protected = true;
      this.dateWartBis.Protected = true;
      this.dateWartung.Protected = true;
      this.dateinspektBis.Protected = true;
      this.dateWartBis.Protected = true;
    }

    public void Init(AbstractDetaildatensatz datensatz)
    {
      // The record is stored before the check, so it stays assigned and IsInited returns true even
      // when the exception below is thrown.
      this.datensatz = datensatz;
      if (this.RessourcenHeaderID == 0)
        throw new InvalidOperationException(Sprachtools.Translate("Es können keine Meldungen angelegt werden solang der Datensatz noch nicht gespeichert ist!"));
      this.tbInspektMenge.Format = this.anzahlNachkomma;
      this.tbWartungMenge.Format = this.anzahlNachkomma;
      this.tbPrüfNachMenge.Format = this.anzahlNachkomma;
      this.Aktualisieren(true);
    }

    /// <summary>
    /// Order matters: stored values are loaded first, then LadeInfos may replace the "last" dates
    /// with newer Meldungen and recompute the "next" dates from them. If Wartungsdaten is null the
    /// fields keep their previous contents.
    /// </summary>
    private void Aktualisieren(bool initialisierung)
    {
      if (this.datensatz == null)
        return;
      if (this.datensatz.Wartungsdaten != null)
      {
        this.tbInspektMenge.Value = this.datensatz.Wartungsdaten.InspektionNachMenge;
        this.tbInspektWochen.Value = this.datensatz.Wartungsdaten.InspektionNachWochen;
        this.tbWartungMenge.Value = this.datensatz.Wartungsdaten.WartungNachMenge;
        this.tbWartungWoche.Value = this.datensatz.Wartungsdaten.WartungNachWochen;
        this.tbPrüfNachMenge.Value = this.datensatz.Wartungsdaten.PrüflaufNachMenge;
        this.tbPrüfNachWochen.Value = this.datensatz.Wartungsdaten.PrüflaufNachWochen;
        this.dateWartung.ZephirValue = this.datensatz.Wartungsdaten.LetzteWartung;
        this.dateWartBis.ZephirValue = this.datensatz.Wartungsdaten.LetzteWartungBis;
        // Each "next" date is set with its ContentChanged handler detached, so a programmatic load
        // does not reset the matching weeks field to 0.
        this.dateNächsteWartung.ContentChanged -= new EventHandler(this.dateNächsteWartung_ContentChanged);
        this.dateNächsteWartung.ZephirValue = this.datensatz.Wartungsdaten.NächsteWartung;
        this.dateNächsteWartung.ContentChanged += new EventHandler(this.dateNächsteWartung_ContentChanged);
        this.datePrüflauf.ZephirValue = this.datensatz.Wartungsdaten.LetzterPrüflauf;
        this.datePrüflaufBis.ZephirValue = this.datensatz.Wartungsdaten.LetzterPrüflaufBis;
        this.dateNächsterPrüf.ContentChanged -= new EventHandler(this.dateNächsterPrüf_ContentChanged);
        this.dateNächsterPrüf.ZephirValue = this.datensatz.Wartungsdaten.NächsterPrüflauf;
        this.dateNächsterPrüf.ContentChanged += new EventHandler(this.dateNächsterPrüf_ContentChanged);
        this.dateInspektion.ZephirValue = this.datensatz.Wartungsdaten.LetzteInspektion;
        this.dateinspektBis.ZephirValue = this.datensatz.Wartungsdaten.LetzteInspektionBis;
        this.dateNächsteInspekt.ContentChanged -= new EventHandler(this.dateNächsteInspekt_ContentChanged);
        this.dateNächsteInspekt.ZephirValue = this.datensatz.Wartungsdaten.NächsteInspektion;
        this.dateNächsteInspekt.ContentChanged += new EventHandler(this.dateNächsteInspekt_ContentChanged);
      }
      this.LadeMeldungen(this.RessourcenHeaderID);
      this.LadeInfos(this.RessourcenHeaderID);
      // During Init the parent form's status display is not refreshed; later calls after a dialog
      // or deletion do refresh it for machine and tool forms.
      if (initialisierung)
        return;
      if (this.ParentForm is MaschinenFormular)
        ((MaschinenFormular) this.ParentForm).StatusAnzeigeAktualisieren();
      else if (this.ParentForm is WerkzeugeFormular)
        ((WerkzeugeFormular) this.ParentForm).StatusAnzeigeAktualisieren();
    }

    /// <summary>
    /// Applies only to the list and the six interval boxes; the date pickers stay protected either
    /// way.
    /// </summary>
    public void SetEditable(bool editable)
    {
      this.lvMeldungen.Protected = !editable;
      this.tbInspektMenge.Protected = !editable;
      this.tbInspektWochen.Protected = !editable;
      this.tbPrüfNachMenge.Protected = !editable;
      this.tbPrüfNachWochen.Protected = !editable;
      this.tbWartungMenge.Protected = !editable;
      this.tbWartungWoche.Protected = !editable;
    }

    private void lvMeldungen_SelectedIndexChanged(object sender, EventArgs e)
    {
      // With multi-select on, only the first selected row becomes the current Meldung.
      if (this.lvMeldungen.SelectedIndices.Count <= 0)
        return;
      this.aktMeldung = (Meldung) this.lvMeldungen.SelectedItems[0].Tag;
    }

    private void lvMeldungen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
    {
      // Passes the row's Meldung to the dialog for editing; list and intervals are reloaded only
      // when the dialog returns OK.
      if (MeldeDialog.MeldungDialog((IRessourcenInterface) this.datensatz, e.Item.Tag as Meldung) != DialogResult.OK)
        return;
      this.Aktualisieren(false);
    }

    private void lvMeldungen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
    {
      this.MeldungEingeben();
    }

    private void lvMeldungen_ItemLöschen(object sender, ListViewEditEventArgs e)
    {
      // The confirmation is asked first; deletion then goes ahead only on Yes, with the list
      // focused and at least one row selected, and it deletes the row passed in the event
      // arguments.
      if (MessageBox.Show((IWin32Window) this, Sprachtools.Translate("Diese Meldung löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes || (!((Control) this.lvMeldungen).Focused || this.lvMeldungen.SelectedItems.Count <= 0))
        return;
      Meldung tag = e.Item.Tag as Meldung;
      if (tag == null)
        return;
      // The Meldung is deleted before its row is removed, and Aktualisieren then reloads so the
      // "last" dates reflect the remaining Meldungen.
      tag.Delete();
      e.Item.Remove();
      this.Aktualisieren(false);
    }

    /// <summary>
    /// Opens the dialog for a new Meldung of this resource and reloads on OK; it throws when Init
    /// has not supplied a record.
    /// </summary>
    public void MeldungEingeben()
    {
      if (this.datensatz == null)
        throw new NullReferenceException(Sprachtools.Translate("Der die Ressource bestimmenden Datensatz ist nicht zugewiesen!"));
      if (MeldeDialog.MeldungDialog((IRessourcenInterface) this.datensatz) != DialogResult.OK)
        return;
      this.Aktualisieren(false);
    }

    /// <summary>
    /// Copies all six interval values and all nine dates into the given Wartung, mirroring the
    /// field loading in Aktualisieren.
    /// </summary>
    public void SaveWartungValues(Wartung aktWartung)
    {
      aktWartung.InspektionNachMenge = this.tbInspektMenge.Value;
      aktWartung.InspektionNachWochen = this.tbInspektWochen.Value;
      aktWartung.WartungNachMenge = this.tbWartungMenge.Value;
      aktWartung.WartungNachWochen = this.tbWartungWoche.Value;
      aktWartung.PrüflaufNachMenge = this.tbPrüfNachMenge.Value;
      aktWartung.PrüflaufNachWochen = this.tbPrüfNachWochen.Value;
      aktWartung.LetzteInspektion = this.dateInspektion.ZephirValue;
      aktWartung.LetzteInspektionBis = this.dateinspektBis.ZephirValue;
      aktWartung.NächsteInspektion = this.dateNächsteInspekt.ZephirValue;
      aktWartung.LetzterPrüflauf = this.datePrüflauf.ZephirValue;
      aktWartung.LetzterPrüflaufBis = this.datePrüflaufBis.ZephirValue;
      aktWartung.NächsterPrüflauf = this.dateNächsterPrüf.ZephirValue;
      aktWartung.LetzteWartung = this.dateWartung.ZephirValue;
      aktWartung.LetzteWartungBis = this.dateWartBis.ZephirValue;
      aktWartung.NächsteWartung = this.dateNächsteWartung.ZephirValue;
    }

    /// <summary>
    /// Records old values from the Wartung against the current box values for the six interval
    /// settings only, not the dates. It must run before SaveWartungValues, since afterwards both
    /// sides of every entry are equal.
    /// </summary>
    public void LogHistory(Wartung aktWartung, HistoryLogHelper histLogHelper)
    {
      histLogHelper.AddEntry(new HistoryCheckEntry(aktWartung.InspektionNachMenge, this.tbInspektMenge.Value, InformationKonstanten.INSPEKTMENGE_PROPNAME));
      // The weeks values are converted to Decimal so they fit the same HistoryCheckEntry
      // constructor as the quantities.
      histLogHelper.AddEntry(new HistoryCheckEntry((Decimal) aktWartung.InspektionNachWochen, (Decimal) this.tbInspektWochen.Value, InformationKonstanten.INSPEKTWOCHEN_PROPNAME));
      histLogHelper.AddEntry(new HistoryCheckEntry(aktWartung.WartungNachMenge, this.tbWartungMenge.Value, InformationKonstanten.WARTUNGMENGE_PROPNAME));
      histLogHelper.AddEntry(new HistoryCheckEntry((Decimal) aktWartung.WartungNachWochen, (Decimal) this.tbWartungWoche.Value, InformationKonstanten.WARTUNGWOCHEN_PROPNAME));
      histLogHelper.AddEntry(new HistoryCheckEntry(aktWartung.PrüflaufNachMenge, this.tbPrüfNachMenge.Value, InformationKonstanten.PRUEFLAUFMENGE_PROPNAME));
      histLogHelper.AddEntry(new HistoryCheckEntry((Decimal) aktWartung.PrüflaufNachWochen, (Decimal) this.tbPrüfNachWochen.Value, InformationKonstanten.PRUEFLAUFWOCHEN_PROPNAME));
    }

    /// <summary>
    /// Rebuilds the list from the type filter and the von/bis filter dates; it also runs on every
    /// change of the type combo.
    /// </summary>
    public void LadeMeldungen(int ressID)
    {
      ZephirDate zephirValue1 = this.dateZeitVon.ZephirValue;
      ZephirDate zephirValue2 = this.dateZeitBis.ZephirValue;
      this.lvMeldungen.Empty();
      // The end filter is moved to 23:59:59 of its day, so Meldungen later on that day are
      // included; for example 5 May 00:00 becomes 5 May 23:59:59.
      if (zephirValue2 != null)
        zephirValue2 = new ZephirDate(new DateTime(zephirValue2.Date.Year, zephirValue2.Date.Month, zephirValue2.Date.Day, 23, 59, 59));
      foreach (Meldung meldung in Meldung.GetMeldungen(this.cobMeldTyp.SelectedItem as MeldungsTyp, zephirValue1, zephirValue2, ressID))
      {
        string[] strArray = new string[5];
        strArray[0] = meldung.MeldungsTyp.Bezeichnung;
        int index1 = 1;
        string str1 = meldung.DatetimeVon.Date.ToString();
        strArray[index1] = str1;
        int index2 = 2;
        // An open Meldung without an end date shows the translated word "leer" in the Bis column.
        string str2 = !(meldung.DatetimeBis != null) ? Sprachtools.Translate("leer") : meldung.DatetimeBis.Date.ToString();
        strArray[index2] = str2;
        strArray[3] = meldung.Bearbeiter;
        strArray[4] = meldung.Bemerkung;
        ListViewItem listViewItem = new ListViewItem(strArray);
        // The row keeps its Meldung in Tag, which the selection, edit and delete handlers read
        // back.
        listViewItem.Tag = meldung;
        this.lvMeldungen.Items.Add(listViewItem);
      }
    }

    /// <summary>
    /// A "last" date is replaced only when empty or older than the newest Meldung of that type, and
    /// then its "bis" date is taken from the same Meldung. For example a stored last maintenance of
    /// 1 March and a Meldung from 10 March gives 10 March.
    /// </summary>
    private void LadeInfos(int ressID)
    {
      Meldung lastMeldung1 = Meldung.GetLastMeldung(MeldungsTyp.Inspektion, ressID);
      Meldung lastMeldung2 = Meldung.GetLastMeldung(MeldungsTyp.Wartung, ressID);
      Meldung lastMeldung3 = Meldung.GetLastMeldung(MeldungsTyp.Prüflauf, ressID);
      if (lastMeldung2 != null && (this.dateWartung.ZephirValue == null || this.dateWartung.ZephirValue < lastMeldung2.DatetimeVon))
      {
        this.dateWartung.ZephirValue = lastMeldung2.DatetimeVon;
        this.dateWartBis.ZephirValue = lastMeldung2.DatetimeBis;
      }
      if (lastMeldung1 != null && (this.dateInspektion.ZephirValue == null || this.dateInspektion.ZephirValue < lastMeldung1.DatetimeVon))
      {
        this.dateInspektion.ZephirValue = lastMeldung1.DatetimeVon;
        this.dateinspektBis.ZephirValue = lastMeldung1.DatetimeBis;
      }
      if (lastMeldung3 != null && (this.datePrüflauf.ZephirValue == null || this.datePrüflauf.ZephirValue < lastMeldung3.DatetimeVon))
      {
        this.datePrüflauf.ZephirValue = lastMeldung3.DatetimeVon;
        this.datePrüflaufBis.ZephirValue = lastMeldung3.DatetimeBis;
      }
      // The three update methods are called directly so that the "next" dates follow any "bis"
      // date changed above.
      this.dateNächsteInspekt_Update(this, new EventArgs());
      this.dateNächsteWartung_Update(this, new EventArgs());
      this.dateNächsterPrüflauf_Update(this, new EventArgs());
    }

    private void cobMeldTyp_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.LadeMeldungen(this.RessourcenHeaderID);
    }

    private void buMeldungAbschließen_Click(object sender, EventArgs e)
    {
      this.aktMeldung.AktuelleMeldungAbschließen();
      this.LadeMeldungen(this.aktMeldung.RessourcenHeaderID);
    }

    /// <summary>
    /// Next date = "bis" date + weeks × 7 days, computed only when a "bis" date exists and weeks is
    /// at least 1; e.g. bis 12 March with 4 weeks gives 9 April. With 0 weeks the shown date stays
    /// as it is.
    /// </summary>
    private void dateNächsteWartung_Update(object sender, EventArgs e)
    {
      // The reset handler is detached while the date is set from code, so this recomputation does
      // not zero the weeks value it was just computed from.
      this.dateNächsteWartung.ContentChanged -= new EventHandler(this.dateNächsteWartung_ContentChanged);
      if (this.dateWartBis.ZephirValue != null && this.tbWartungWoche.Value >= 1)
        this.dateNächsteWartung.ZephirValue = new ZephirDate(this.dateWartBis.ZephirValue.Date.AddDays(this.tbWartungWoche.Value * 7));
      this.dateNächsteWartung.ContentChanged += new EventHandler(this.dateNächsteWartung_ContentChanged);
    }

    private void dateNächsteInspekt_Update(object sender, EventArgs e)
    {
      this.dateNächsteInspekt.ContentChanged -= new EventHandler(this.dateNächsteInspekt_ContentChanged);
      if (this.dateinspektBis.ZephirValue != null && this.tbInspektWochen.Value >= 1)
        this.dateNächsteInspekt.ZephirValue = new ZephirDate(this.dateinspektBis.ZephirValue.Date.AddDays(this.tbInspektWochen.Value * 7));
      this.dateNächsteInspekt.ContentChanged += new EventHandler(this.dateNächsteInspekt_ContentChanged);
    }

    private void dateNächsterPrüflauf_Update(object sender, EventArgs e)
    {
      this.dateNächsterPrüf.ContentChanged -= new EventHandler(this.dateNächsterPrüf_ContentChanged);
      if (this.datePrüflaufBis.ZephirValue != null && this.tbPrüfNachWochen.Value >= 1)
        this.dateNächsterPrüf.ZephirValue = new ZephirDate(this.datePrüflaufBis.ZephirValue.Date.AddDays(this.tbPrüfNachWochen.Value * 7));
      this.dateNächsterPrüf.ContentChanged += new EventHandler(this.dateNächsterPrüf_ContentChanged);
    }

    /// <summary>
    /// A "next" date that is changed other than through its update method makes the weeks interval
    /// 0, so the date no longer follows a weeks interval. If setting the box raises TextChanged,
    /// the update method sees 0 weeks and leaves the date unchanged.
    /// </summary>
    private void dateNächsterPrüf_ContentChanged(object sender, EventArgs e)
    {
      this.tbPrüfNachWochen.Value = 0;
    }

    private void dateNächsteInspekt_ContentChanged(object sender, EventArgs e)
    {
      this.tbInspektWochen.Value = 0;
    }

    private void dateNächsteWartung_ContentChanged(object sender, EventArgs e)
    {
      this.tbWartungWoche.Value = 0;
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the component container only for an explicit dispose, then lets the base class
      // release the child controls.
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: test run at the top, then inspection, then maintenance, each 88 pixels
    /// high, with the Meldungen box filling the rest. It wires each weeks box's TextChanged to the
    /// matching update method and each "next" date's ContentChanged to the weeks reset. Weeks boxes
    /// accept 0 to 520 with at most three digits, and the header "?" is replaced by a translated
    /// text in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      this.gbMeldungen = new GroupBox();
      this.lvMeldungen = new EditableListView();
      this.columnHeader1 = new ColumnHeader();
      this.columnHeader2 = new ColumnHeader();
      this.columnHeader3 = new ColumnHeader();
      this.columnHeader4 = new ColumnHeader();
      this.columnHeader5 = new ColumnHeader();
      this.label26 = new ZephirLabel();
      this.dateZeitBis = new ZephirDatePicker();
      this.label25 = new ZephirLabel();
      this.cobMeldTyp = new ZephirComboBox();
      this.dateZeitVon = new ZephirDatePicker();
      this.label22 = new ZephirLabel();
      this.gbIntervalle = new GroupBox();
      this.label66 = new ZephirLabel();
      this.dateWartBis = new ZephirDatePicker();
      this.tbWartungWoche = new IntegerTextBox();
      this.dateNächsteWartung = new ZephirDatePicker();
      this.label23 = new ZephirLabel();
      this.dateWartung = new ZephirDatePicker();
      this.label27 = new ZephirLabel();
      this.tbWartungMenge = new DecimalTextBox();
      this.label24 = new ZephirLabel();
      this.label21 = new ZephirLabel();
      this.gbInspektion = new GroupBox();
      this.label67 = new ZephirLabel();
      this.dateinspektBis = new ZephirDatePicker();
      this.tbInspektWochen = new IntegerTextBox();
      this.label39 = new ZephirLabel();
      this.dateNächsteInspekt = new ZephirDatePicker();
      this.label32 = new ZephirLabel();
      this.label31 = new ZephirLabel();
      this.tbInspektMenge = new DecimalTextBox();
      this.label28 = new ZephirLabel();
      this.dateInspektion = new ZephirDatePicker();
      this.groupBox10 = new GroupBox();
      this.label68 = new ZephirLabel();
      this.datePrüflaufBis = new ZephirDatePicker();
      this.tbPrüfNachWochen = new IntegerTextBox();
      this.label40 = new ZephirLabel();
      this.datePrüflauf = new ZephirDatePicker();
      this.tbPrüfNachMenge = new DecimalTextBox();
      this.label35 = new ZephirLabel();
      this.label34 = new ZephirLabel();
      this.label38 = new ZephirLabel();
      this.dateNächsterPrüf = new ZephirDatePicker();
      this.gbMeldungen.SuspendLayout();
      this.gbIntervalle.SuspendLayout();
      this.gbInspektion.SuspendLayout();
      this.groupBox10.SuspendLayout();
      this.SuspendLayout();
      this.gbMeldungen.Controls.Add((Control) this.lvMeldungen);
      this.gbMeldungen.Controls.Add((Control) this.label26);
      this.gbMeldungen.Controls.Add((Control) this.dateZeitBis);
      this.gbMeldungen.Controls.Add((Control) this.label25);
      this.gbMeldungen.Controls.Add((Control) this.cobMeldTyp);
      this.gbMeldungen.Controls.Add((Control) this.dateZeitVon);
      this.gbMeldungen.Controls.Add((Control) this.label22);
      this.gbMeldungen.Dock = DockStyle.Fill;
      this.gbMeldungen.Location = new Point(0, 264);
      this.gbMeldungen.Name = "gbMeldungen";
      this.gbMeldungen.Size = new Size(608, 208);
      this.gbMeldungen.TabIndex = 6;
      this.gbMeldungen.TabStop = false;
      this.gbMeldungen.Text = "Meldungen";
      this.lvMeldungen.AllowColumnReorder = true;
      this.lvMeldungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.lvMeldungen.BackColor = SystemColors.Window;
      this.lvMeldungen.Columns.AddRange(new ColumnHeader[5]{
        this.columnHeader1,
        this.columnHeader2,
        this.columnHeader3,
        this.columnHeader4,
        this.columnHeader5
      });
      this.lvMeldungen.ForeColor = SystemColors.ControlText;
      this.lvMeldungen.FullRowSelect = true;
      this.lvMeldungen.GridLines = true;
      this.lvMeldungen.HideSelection = false;
      this.lvMeldungen.ItemActivateAktion = ItemActivateAktion.Bearbeiten;
      this.lvMeldungen.Location = new Point(3, 57);
      this.lvMeldungen.MultiSelect = true;
      this.lvMeldungen.Name = "lvMeldungen";
      this.lvMeldungen.Protected = false;
      this.lvMeldungen.RecoverBackgroundColor = Color.Empty;
      this.lvMeldungen.RecoverConditions = new bool[5];
      this.lvMeldungen.RecoverIndexes = new int[2]{ -1, -1 };
      this.lvMeldungen.RecoverText = "";
      this.lvMeldungen.Size = new Size(602, 151);
      this.lvMeldungen.SpalteAnpassen = true;
      this.lvMeldungen.SpaltenGeschützt = new int[5];
      this.lvMeldungen.TabIndex = 42;
      this.lvMeldungen.UseCompatibleStateImageBehavior = false;
      this.lvMeldungen.View = View.Details;
      this.columnHeader1.Text = "Meldungstyp";
      this.columnHeader1.Width = 100;
      this.columnHeader2.Text = "Von";
      this.columnHeader2.Width = 130;
      this.columnHeader3.Text = "Bis";
      this.columnHeader3.Width = 130;
      this.columnHeader4.Text = "?";
      this.columnHeader4.Width = 100;
      this.columnHeader5.Text = "Bemerkung";
      this.columnHeader5.Width = 120;
      this.label26.Location = new Point(461, 24);
      this.label26.Name = "label26";
      this.label26.Size = new Size(48, 23);
      this.label26.TabIndex = 41;
      this.label26.Text = "bis";
      this.label26.TextAlign = ContentAlignment.MiddleRight;
      this.dateZeitBis.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateZeitBis.Location = new Point(512, 24);
      this.dateZeitBis.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateZeitBis.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateZeitBis.Name = "dateZeitBis";
      this.dateZeitBis.Protected = true;
      this.dateZeitBis.Size = new Size(88, 21);
      this.dateZeitBis.TabIndex = 4;
      this.dateZeitBis.TabStop = false;
      this.dateZeitBis.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateZeitBis.Uhrzeitmöglich = false;
      this.label25.Location = new Point(281, 24);
      this.label25.Name = "label25";
      this.label25.Size = new Size(80, 23);
      this.label25.TabIndex = 39;
      this.label25.Text = "Zeitraum von";
      this.label25.TextAlign = ContentAlignment.MiddleRight;
      this.cobMeldTyp.Location = new Point(112, 24);
      this.cobMeldTyp.Name = "cobMeldTyp";
      this.cobMeldTyp.SelectedID = 0;
      this.cobMeldTyp.Size = new Size(160, 23);
      this.cobMeldTyp.TabIndex = 2;
      this.cobMeldTyp.Text = "zephirComboBox1";
      this.dateZeitVon.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateZeitVon.Location = new Point(369, 24);
      this.dateZeitVon.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateZeitVon.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateZeitVon.Name = "dateZeitVon";
      this.dateZeitVon.Protected = true;
      this.dateZeitVon.Size = new Size(88, 21);
      this.dateZeitVon.TabIndex = 3;
      this.dateZeitVon.TabStop = false;
      this.dateZeitVon.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateZeitVon.Uhrzeitmöglich = false;
      this.label22.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.label22.Location = new Point(8, 24);
      this.label22.Name = "label22";
      this.label22.Size = new Size(104, 23);
      this.label22.TabIndex = 1;
      this.label22.Text = "nur Typ anzeigen";
      this.label22.TextAlign = ContentAlignment.MiddleLeft;
      this.gbIntervalle.Controls.Add((Control) this.label66);
      this.gbIntervalle.Controls.Add((Control) this.dateWartBis);
      this.gbIntervalle.Controls.Add((Control) this.tbWartungWoche);
      this.gbIntervalle.Controls.Add((Control) this.dateNächsteWartung);
      this.gbIntervalle.Controls.Add((Control) this.label23);
      this.gbIntervalle.Controls.Add((Control) this.dateWartung);
      this.gbIntervalle.Controls.Add((Control) this.label27);
      this.gbIntervalle.Controls.Add((Control) this.tbWartungMenge);
      this.gbIntervalle.Controls.Add((Control) this.label24);
      this.gbIntervalle.Controls.Add((Control) this.label21);
      this.gbIntervalle.Dock = DockStyle.Top;
      this.gbIntervalle.Location = new Point(0, 176);
      this.gbIntervalle.Name = "gbIntervalle";
      this.gbIntervalle.Size = new Size(608, 88);
      this.gbIntervalle.TabIndex = 3;
      this.gbIntervalle.TabStop = false;
      this.gbIntervalle.Text = "Wartungsintervalle";
      this.label66.Location = new Point(213, 24);
      this.label66.Name = "label66";
      this.label66.Size = new Size(80, 23);
      this.label66.TabIndex = 13;
      this.label66.Text = "bis";
      this.label66.TextAlign = ContentAlignment.MiddleRight;
      this.dateWartBis.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateWartBis.Location = new Point(296, 24);
      this.dateWartBis.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateWartBis.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateWartBis.Name = "dateWartBis";
      this.dateWartBis.Protected = true;
      this.dateWartBis.Size = new Size(88, 21);
      this.dateWartBis.TabIndex = 12;
      this.dateWartBis.TabStop = false;
      this.dateWartBis.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateWartBis.Uhrzeitmöglich = false;
      this.tbWartungWoche.BackColor = SystemColors.Window;
      this.tbWartungWoche.ForeColor = SystemColors.ControlText;
      this.tbWartungWoche.Location = new Point(296, 56);
      this.tbWartungWoche.MaxLength = 3;
      this.tbWartungWoche.MaxValue = 520;
      this.tbWartungWoche.MinValue = 0;
      this.tbWartungWoche.Name = "tbWartungWoche";
      this.tbWartungWoche.Size = new Size(88, 21);
      this.tbWartungWoche.TabIndex = 2;
      this.tbWartungWoche.TextChanged += new EventHandler(this.dateNächsteWartung_Update);
      this.dateNächsteWartung.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateNächsteWartung.Location = new Point(512, 24);
      this.dateNächsteWartung.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateNächsteWartung.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateNächsteWartung.Name = "dateNächsteWartung";
      this.dateNächsteWartung.Protected = true;
      this.dateNächsteWartung.Size = new Size(88, 21);
      this.dateNächsteWartung.TabIndex = 11;
      this.dateNächsteWartung.TabStop = false;
      this.dateNächsteWartung.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateNächsteWartung.Uhrzeitmöglich = false;
      this.dateNächsteWartung.ContentChanged += new EventHandler(this.dateNächsteWartung_ContentChanged);
      this.label23.Location = new Point(405, 24);
      this.label23.Name = "label23";
      this.label23.Size = new Size(104, 23);
      this.label23.TabIndex = 10;
      this.label23.Text = "nächste Wartung";
      this.label23.TextAlign = ContentAlignment.MiddleRight;
      this.dateWartung.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateWartung.Location = new Point(112, 24);
      this.dateWartung.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateWartung.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateWartung.Name = "dateWartung";
      this.dateWartung.Protected = true;
      this.dateWartung.Size = new Size(88, 21);
      this.dateWartung.TabIndex = 0;
      this.dateWartung.TabStop = false;
      this.dateWartung.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateWartung.Uhrzeitmöglich = false;
      this.label27.Location = new Point(8, 24);
      this.label27.Name = "label27";
      this.label27.Size = new Size(96, 23);
      this.label27.TabIndex = 6;
      this.label27.Text = "letzte Wartung";
      this.label27.TextAlign = ContentAlignment.MiddleLeft;
      this.tbWartungMenge.BackColor = SystemColors.Window;
      this.tbWartungMenge.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.tbWartungMenge.ForeColor = SystemColors.ControlText;
      this.tbWartungMenge.Location = new Point(112, 56);
      this.tbWartungMenge.MaxValue = new Decimal(new int[4]
      {
        1316134902,
        2328,
        0,
        65536
      });
      this.tbWartungMenge.MinValue = new Decimal(new int[4]
      {
        1316134902,
        2328,
        0,
        -2147418112
      });
      this.tbWartungMenge.Name = "tbWartungMenge";
      this.tbWartungMenge.Size = new Size(88, 21);
      this.tbWartungMenge.TabIndex = 1;
      this.tbWartungMenge.Value = new Decimal(new int[4]);
      this.label24.Location = new Point(209, 56);
      this.label24.Name = "label24";
      this.label24.Size = new Size(84, 23);
      this.label24.TabIndex = 1;
      this.label24.Text = "nach Wochen";
      this.label24.TextAlign = ContentAlignment.MiddleRight;
      this.label21.Location = new Point(8, 56);
      this.label21.Name = "label21";
      this.label21.Size = new Size(80, 23);
      this.label21.TabIndex = 0;
      this.label21.Text = "nach Menge";
      this.label21.TextAlign = ContentAlignment.MiddleLeft;
      this.gbInspektion.Controls.Add((Control) this.label67);
      this.gbInspektion.Controls.Add((Control) this.dateinspektBis);
      this.gbInspektion.Controls.Add((Control) this.tbInspektWochen);
      this.gbInspektion.Controls.Add((Control) this.label39);
      this.gbInspektion.Controls.Add((Control) this.dateNächsteInspekt);
      this.gbInspektion.Controls.Add((Control) this.label32);
      this.gbInspektion.Controls.Add((Control) this.label31);
      this.gbInspektion.Controls.Add((Control) this.tbInspektMenge);
      this.gbInspektion.Controls.Add((Control) this.label28);
      this.gbInspektion.Controls.Add((Control) this.dateInspektion);
      this.gbInspektion.Dock = DockStyle.Top;
      this.gbInspektion.Location = new Point(0, 88);
      this.gbInspektion.Name = "gbInspektion";
      this.gbInspektion.Size = new Size(608, 88);
      this.gbInspektion.TabIndex = 5;
      this.gbInspektion.TabStop = false;
      this.gbInspektion.Text = "Inspektionsintervalle";
      this.label67.Location = new Point(213, 24);
      this.label67.Name = "label67";
      this.label67.Size = new Size(80, 23);
      this.label67.TabIndex = 25;
      this.label67.Text = "bis";
      this.label67.TextAlign = ContentAlignment.MiddleRight;
      this.dateinspektBis.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateinspektBis.Location = new Point(296, 24);
      this.dateinspektBis.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateinspektBis.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateinspektBis.Name = "dateinspektBis";
      this.dateinspektBis.Protected = true;
      this.dateinspektBis.Size = new Size(88, 21);
      this.dateinspektBis.TabIndex = 24;
      this.dateinspektBis.TabStop = false;
      this.dateinspektBis.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateinspektBis.Uhrzeitmöglich = false;
      this.tbInspektWochen.BackColor = SystemColors.Window;
      this.tbInspektWochen.ForeColor = SystemColors.ControlText;
      this.tbInspektWochen.Location = new Point(296, 56);
      this.tbInspektWochen.MaxLength = 3;
      this.tbInspektWochen.MaxValue = 520;
      this.tbInspektWochen.MinValue = 0;
      this.tbInspektWochen.Name = "tbInspektWochen";
      this.tbInspektWochen.Size = new Size(88, 21);
      this.tbInspektWochen.TabIndex = 2;
      this.tbInspektWochen.TextChanged += new EventHandler(this.dateNächsteInspekt_Update);
      this.label39.Location = new Point(387, 26);
      this.label39.Name = "label39";
      this.label39.Size = new Size(122, 21);
      this.label39.TabIndex = 22;
      this.label39.Text = "nächste Inspektion";
      this.label39.TextAlign = ContentAlignment.MiddleRight;
      this.dateNächsteInspekt.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateNächsteInspekt.Location = new Point(512, 24);
      this.dateNächsteInspekt.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateNächsteInspekt.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateNächsteInspekt.Name = "dateNächsteInspekt";
      this.dateNächsteInspekt.Protected = true;
      this.dateNächsteInspekt.Size = new Size(88, 21);
      this.dateNächsteInspekt.TabIndex = 23;
      this.dateNächsteInspekt.TabStop = false;
      this.dateNächsteInspekt.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateNächsteInspekt.Uhrzeitmöglich = false;
      this.dateNächsteInspekt.ContentChanged += new EventHandler(this.dateNächsteInspekt_ContentChanged);
      this.label32.Location = new Point(8, 56);
      this.label32.Name = "label32";
      this.label32.Size = new Size(80, 23);
      this.label32.TabIndex = 10;
      this.label32.Text = "nach Menge";
      this.label32.TextAlign = ContentAlignment.MiddleLeft;
      this.label31.Location = new Point(209, 56);
      this.label31.Name = "label31";
      this.label31.Size = new Size(84, 23);
      this.label31.TabIndex = 11;
      this.label31.Text = "nach Wochen";
      this.label31.TextAlign = ContentAlignment.MiddleRight;
      this.tbInspektMenge.BackColor = SystemColors.Window;
      this.tbInspektMenge.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.tbInspektMenge.ForeColor = SystemColors.ControlText;
      this.tbInspektMenge.Location = new Point(112, 56);
      this.tbInspektMenge.MaxValue = new Decimal(new int[4]
      {
        1316134902,
        2328,
        0,
        65536
      });
      this.tbInspektMenge.MinValue = new Decimal(new int[4]
      {
        1316134902,
        2328,
        0,
        -2147418112
      });
      this.tbInspektMenge.Name = "tbInspektMenge";
      this.tbInspektMenge.Size = new Size(88, 21);
      this.tbInspektMenge.TabIndex = 1;
      this.tbInspektMenge.Value = new Decimal(new int[4]);
      this.label28.Location = new Point(8, 24);
      this.label28.Name = "label28";
      this.label28.Size = new Size(96, 23);
      this.label28.TabIndex = 16;
      this.label28.Text = "letzte Inspektion";
      this.label28.TextAlign = ContentAlignment.MiddleLeft;
      this.dateInspektion.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateInspektion.Location = new Point(112, 24);
      this.dateInspektion.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateInspektion.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateInspektion.Name = "dateInspektion";
      this.dateInspektion.Protected = true;
      this.dateInspektion.Size = new Size(88, 21);
      this.dateInspektion.TabIndex = 0;
      this.dateInspektion.TabStop = false;
      this.dateInspektion.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateInspektion.Uhrzeitmöglich = false;
      this.groupBox10.Controls.Add((Control) this.label68);
      this.groupBox10.Controls.Add((Control) this.datePrüflaufBis);
      this.groupBox10.Controls.Add((Control) this.tbPrüfNachWochen);
      this.groupBox10.Controls.Add((Control) this.label40);
      this.groupBox10.Controls.Add((Control) this.datePrüflauf);
      this.groupBox10.Controls.Add((Control) this.tbPrüfNachMenge);
      this.groupBox10.Controls.Add((Control) this.label35);
      this.groupBox10.Controls.Add((Control) this.label34);
      this.groupBox10.Controls.Add((Control) this.label38);
      this.groupBox10.Controls.Add((Control) this.dateNächsterPrüf);
      this.groupBox10.Dock = DockStyle.Top;
      this.groupBox10.Location = new Point(0, 0);
      this.groupBox10.Name = "groupBox10";
      this.groupBox10.Size = new Size(608, 88);
      this.groupBox10.TabIndex = 4;
      this.groupBox10.TabStop = false;
      this.groupBox10.Text = "Prüflauf";
      this.label68.Location = new Point(213, 24);
      this.label68.Name = "label68";
      this.label68.Size = new Size(80, 23);
      this.label68.TabIndex = 34;
      this.label68.Text = "bis";
      this.label68.TextAlign = ContentAlignment.MiddleRight;
      this.datePrüflaufBis.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.datePrüflaufBis.Location = new Point(296, 24);
      this.datePrüflaufBis.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.datePrüflaufBis.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.datePrüflaufBis.Name = "datePrüflaufBis";
      this.datePrüflaufBis.Protected = true;
      this.datePrüflaufBis.Size = new Size(88, 21);
      this.datePrüflaufBis.TabIndex = 33;
      this.datePrüflaufBis.TabStop = false;
      this.datePrüflaufBis.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.datePrüflaufBis.Uhrzeitmöglich = false;
      this.tbPrüfNachWochen.BackColor = SystemColors.Window;
      this.tbPrüfNachWochen.ForeColor = SystemColors.ControlText;
      this.tbPrüfNachWochen.Location = new Point(296, 56);
      this.tbPrüfNachWochen.MaxLength = 3;
      this.tbPrüfNachWochen.MaxValue = 520;
      this.tbPrüfNachWochen.MinValue = 0;
      this.tbPrüfNachWochen.Name = "tbPrüfNachWochen";
      this.tbPrüfNachWochen.Size = new Size(88, 21);
      this.tbPrüfNachWochen.TabIndex = 2;
      this.tbPrüfNachWochen.TextChanged += new EventHandler(this.dateNächsterPrüflauf_Update);
      this.label40.Location = new Point(405, 24);
      this.label40.Name = "label40";
      this.label40.Size = new Size(104, 23);
      this.label40.TabIndex = 31;
      this.label40.Text = "nächster Prüflauf";
      this.label40.TextAlign = ContentAlignment.MiddleRight;
      this.datePrüflauf.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.datePrüflauf.Location = new Point(112, 24);
      this.datePrüflauf.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.datePrüflauf.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.datePrüflauf.Name = "datePrüflauf";
      this.datePrüflauf.Protected = true;
      this.datePrüflauf.Size = new Size(88, 21);
      this.datePrüflauf.TabIndex = 0;
      this.datePrüflauf.TabStop = false;
      this.datePrüflauf.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.datePrüflauf.Uhrzeitmöglich = false;
      this.tbPrüfNachMenge.BackColor = SystemColors.Window;
      this.tbPrüfNachMenge.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.tbPrüfNachMenge.ForeColor = SystemColors.ControlText;
      this.tbPrüfNachMenge.Location = new Point(112, 56);
      this.tbPrüfNachMenge.MaxValue = new Decimal(new int[4]
      {
        1316134902,
        2328,
        0,
        65536
      });
      this.tbPrüfNachMenge.MinValue = new Decimal(new int[4]
      {
        1316134902,
        2328,
        0,
        -2147418112
      });
      this.tbPrüfNachMenge.Name = "tbPrüfNachMenge";
      this.tbPrüfNachMenge.Size = new Size(88, 21);
      this.tbPrüfNachMenge.TabIndex = 1;
      this.tbPrüfNachMenge.Value = new Decimal(new int[4]);
      this.label35.Location = new Point(209, 56);
      this.label35.Name = "label35";
      this.label35.Size = new Size(84, 23);
      this.label35.TabIndex = 23;
      this.label35.Text = "nach Wochen";
      this.label35.TextAlign = ContentAlignment.MiddleRight;
      this.label34.Location = new Point(8, 56);
      this.label34.Name = "label34";
      this.label34.Size = new Size(80, 23);
      this.label34.TabIndex = 22;
      this.label34.Text = "nach Menge";
      this.label34.TextAlign = ContentAlignment.MiddleLeft;
      this.label38.Location = new Point(8, 24);
      this.label38.Name = "label38";
      this.label38.Size = new Size(88, 23);
      this.label38.TabIndex = 28;
      this.label38.Text = "letzter Prüflauf";
      this.label38.TextAlign = ContentAlignment.MiddleLeft;
      this.dateNächsterPrüf.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.dateNächsterPrüf.Location = new Point(512, 24);
      this.dateNächsterPrüf.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateNächsterPrüf.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
      this.dateNächsterPrüf.Name = "dateNächsterPrüf";
      this.dateNächsterPrüf.Protected = true;
      this.dateNächsterPrüf.Size = new Size(88, 21);
      this.dateNächsterPrüf.TabIndex = 32;
      this.dateNächsterPrüf.TabStop = false;
      this.dateNächsterPrüf.Uhrzeit = TimeSpan.Parse("00:00:00");
      this.dateNächsterPrüf.Uhrzeitmöglich = false;
      this.dateNächsterPrüf.ContentChanged += new EventHandler(this.dateNächsterPrüf_ContentChanged);
      this.Controls.Add((Control) this.gbMeldungen);
      this.Controls.Add((Control) this.gbIntervalle);
      this.Controls.Add((Control) this.gbInspektion);
      this.Controls.Add((Control) this.groupBox10);
      this.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);
      this.Name = "MeldungControl";
      this.Size = new Size(608, 472);
      this.gbMeldungen.ResumeLayout(false);
      this.gbIntervalle.ResumeLayout(false);
      this.gbIntervalle.PerformLayout();
      this.gbInspektion.ResumeLayout(false);
      this.gbInspektion.PerformLayout();
      this.groupBox10.ResumeLayout(false);
      this.groupBox10.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
