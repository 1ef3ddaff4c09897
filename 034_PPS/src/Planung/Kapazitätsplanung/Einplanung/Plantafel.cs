/*
 * Shows a capacity planning board of resource bookings for production orders, drawn by a
 * PlanGround control, with three tabs above it for display options, the selected order's
 * operations and resources, and the order's material overview. Laden passes the resource filter,
 * the time-axis start from ZeitstrahlAb, the plant area and the display mode to
 * PlanGround.LoadPlanGround, then adds absences and shifts again. An order chosen by number, by
 * search, from the order list or from a bar goes through SetAuftragUndResBelegung, which fills the
 * header fields, the operations list and the material overview. Undo, redo and resource changes
 * run in database transactions and then reload the board. The fields aktAuftrag, einplanAuftrag
 * and aktAuftragID decide which order object is reused and which one leaves edit mode, and the
 * init flag keeps radio button handlers from reloading while settings are being applied.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Einrichtung;
using PPS.Enumerations;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Organisationseinheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Strukturen;
using CallaTia;

namespace PPS.Planung.Kapazitätsplanung.Einplanung {
  /// <summary>
  /// Summary description for Plantafel.
  /// </summary>
  public class Plantafel : ZephirBaseForm2 {
    #region Felder
    /// <summary>
    /// Starts true. The scheduling constructor sets it to false only when planning fails, and
    /// FrameAnzeigen exposes it.
    /// </summary>
    private bool frameAnzeigen = true;
    /// <summary>
    /// Created in Init rather than in InitializeComponent, and placed on the material tab beside
    /// the four overview radio buttons.
    /// </summary>
    private MengenAuswertControl ucMengen;
    /// <summary>
    /// The three preset flags start true, so Init adds every resource type to ressourcenFilter.
    /// BenutzereinstellungenSpeichern recomputes them from the filter list before saving them.
    /// </summary>
    private bool presetFilterMa = true;
    private bool presetFilterAK = true;
    private bool presetFilterWk = true;
    /// <summary>
    /// Holds the axis start that ZeitstrahlAb computed last. The order list dialog also receives
    /// it, so that dialog sees the same range as the last load.
    /// </summary>
    private DateTime zeitstrahlAb;
    /// <summary>
    /// Time-axis scale used by every Laden call. The view menu items change it,
    /// BenutzereinstellungenLaden restores it, and the scheduling constructor forces it to Tag.
    /// </summary>
    private Anzeigemodus.Art zeitachsenModus = Anzeigemodus.Art.Woche;
    /// <summary>
    /// Copy of the combo box selection. Laden and UndoChanges refresh it before loading, and
    /// BenutzereinstellungenSpeichern saves its ID.
    /// </summary>
    private PlanGroundAnzeigemodus anzeigeModus = PlanGroundAnzeigemodus.Normal;
    /// <summary>
    /// Holds the objects chosen in the resource filter dialog; only StrukturTyp values count when
    /// the presets are saved. The toolbar filter clears and refills this same list, so the board
    /// keeps the same list instance between loads.
    /// </summary>
    private ArrayList ressourcenFilter = new ArrayList();
    /// <summary>
    /// The order handed to the scheduling constructor, or null. Other methods reuse this object
    /// when the IDs match, instead of loading a new copy, and they never take it out of edit mode.
    /// </summary>
    private Fertigungsauftrag einplanAuftrag;
    /// <summary>
    /// Cached object for the selected order. It can lag behind aktAuftragID until
    /// SetAuftragUndResBelegung or buÄndern_Click loads the matching order.
    /// </summary>
    private Fertigungsauftrag aktAuftrag;
    /// <summary>
    /// Bar on the board that matches the current selection. SetAuftragUndResBelegung uses it to
    /// highlight the matching operation row and resource row.
    /// </summary>
    private BalkenObjekt aktBalkenObjekt;
    /// <summary>
    /// ID of the order shown on the planning tab. 0 means no order.
    /// </summary>
    private int aktAuftragID;
    /// <summary>
    /// Set to true by every load path and never reset in this class. UpdateButtons uses it to
    /// enable navigation, absences, shifts and undo or redo.
    /// </summary>
    private bool ÜbersichtGeladen;
    /// <summary>
    /// While true, the time-range radio handlers and dtZeitAb_Leave do nothing. Init sets it to
    /// false at the end, and BenutzereinstellungenLaden sets it again only while it restores
    /// values.
    /// </summary>
    private bool init = true;
    /// <summary>
    /// Date for the "from date" option. It is restored and saved with the user settings and updated
    /// when the date picker loses focus.
    /// </summary>
    private DateTime AnzeigenVon;
    /// <summary>
    /// Becomes true when Laden starts, even if loading then fails. tbFA_Leave uses it to load the
    /// board once before it looks up a typed order.
    /// </summary>
    private bool geladen;
    private bool tbFA_Leave_active = true;
    /// <summary>
    /// Formatted order number that SetAuftragUndResBelegung showed last. tbFA_Leave compares
    /// against it and puts it back when an entry is rejected.
    /// </summary>
    private string volleNummer = "";

    private IContainer components;
    private GroupBox gbPlanGround;
    /// <summary>
    /// The board control. It draws bookings, navigates the time axis and carries out scheduling,
    /// moves, absences and shifts for this form.
    /// </summary>
    private PlanGround planGround;
    private ImageList ilButton;
    private RadioButton rbKomplett;
    private RadioButton rbEinzeln;
    private Button buGoto;
    private ZephirDateTimePicker dtGoto;
    private CheckBox cbSchicht;
    private ZephirButton buAnfang;
    private ZephirButton buZurück;
    private ZephirButton buVor;
    private RadioButton rbJahr;
    private RadioButton rbDatum;
    private RadioButton rbAlle;
    private ZephirDatePicker dtZeitAb;
    private ZephirLabel zephirLabel1;
    private Panel panel1;
    private RadioButton rbAbwZukunft;
    private RadioButton rbAbwAlle;
    private RadioButton rbAbwKein;
    private ZephirLabel laWerkbereich;
    private OrganisationseinheitPicker ucWerkbereich;
    private ZephirTabControl tabControl;
    private TabPage tabAnzeige;
    private TabPage tabPlanung;
    private TabPage tabMaterialübersicht;
    /// <summary>
    /// Split button whose button part reloads with the current axis and whose drop-down picks the
    /// axis. The read-only constructor removes it.
    /// </summary>
    private ToolStripSplitButton tsLaden;
    private ToolStripMenuItem miStundenansicht;
    private ToolStripMenuItem miTagesansicht;
    private ToolStripMenuItem miWochenansicht;
    private ToolStripMenuItem miMonatsansicht;
    private ToolStripMenuItem miJahresansicht;

    private ToolStripButton tsUndo;
    private ToolStripButton tsRedo;
    private ToolStripButton tsDisponieren;
    private ToolStripButton tsFiltern;
    private ToolStripButton tsÜbersicht;
    private ToolStripButton tsÄndern;

    private RadioButton rbStrukturstückliste;
    private Button buGroßansicht;
    private RadioButton rbLagerstrukturübersicht;
    private RadioButton rbLagerübersicht;
    private RadioButton rbMengenstückliste;
    private ZephirButton buEnde;
    /// <summary>
    /// Each row's Tag holds the resource header ID as an int, which buAuswahlFinden_Click and the
    /// bar highlighting compare against.
    /// </summary>
    private ZephirListView lvRessourcen;
    /// <summary>
    /// The list's own Tag holds the ID of the order whose rows are shown, or null to force a
    /// rebuild. Each row's Tag holds its FertigungsauftragPositionZusammenfassung.
    /// </summary>
    private ZephirListView lvArbeitsgänge;
    private ZephirLabel laFA_;
    private Button buAuswahlFinden;
    private ZephirLabel laVonBis_;
    private ZephirLabel laFAvon_;
    private ZephirLabel laTech_;
    private ColumnHeader chRessource;
    private ColumnHeader chName;
    private ColumnHeader chPos;
    private ColumnHeader chArbeitsgangnummer;
    private ColumnHeader chArbeitsgang;
    /// <summary>
    /// Sub-items of this column carry the start DateTime in their Tag, which buÄndernEnabled
    /// compares with the database time.
    /// </summary>
    private ColumnHeader chVon;
    private ColumnHeader chBis;
    private ColumnHeader chSollmenge;
    private ColumnHeader chIstmenge;
    private ColumnHeader chEL;
    private Panel panel2;
    private ZephirLabel zephirLabel3;
    private ZephirLabel zephirLabel2;
    /// <summary>
    /// The read-only text boxes from tbFAvon to tbFAstatus are filled from GetFABasisInformationen.
    /// tbFA is the only one where the user can type.
    /// </summary>
    private ZephirTextBox tbFAvon;
    private ZephirTextBox tbKunde;
    private ZephirTextBox tbTech;
    private ZephirTextBox tbFA;
    private ZephirTextBox tbFAstatus;
    private ZephirSuchButton buAuftragSuchen;
    private ZephirTextBox tbFAbis;
    private RadioButton rbQuartal;
    /// <summary>
    /// These three buttons exist in every instance, but only the read-only constructor places them
    /// on the toolbar. Their Click events use the same handlers as the view menu items.
    /// </summary>
    private ToolStripButton tsStundenansicht;
    private ToolStripButton tsTagesansicht;
    private ToolStripButton tsWochenansicht;
    private ZephirLabel laAnzeigeModus;
    private ZephirComboBox cobAnzeigeModus;
    #endregion

    /// <summary>
    /// Only the first selected row counts. UpdateButtons, SetAuftragUndResBelegung and the row
    /// selection handler use this value to switch tsÄndern.
    /// </summary>
    private bool buÄndernEnabled {
      get {
        if (lvArbeitsgänge.SelectedItems.Count == 0) {
          return false;
        }

        // Every row that SetAuftragUndResBelegung adds carries this object in its Tag, so the cast
        // holds for rows built there.
        FertigungsauftragPositionZusammenfassung fapz = (FertigungsauftragPositionZusammenfassung)lvArbeitsgänge.SelectedItems[0].Tag;

        // Changing resources needs all of the following: an own-work operation, a status other
        // than Eingesteuert, and a known start that is still in the future by database time.
        // Operations that already started cannot be changed.
        return chVon.Index > -1 && fapz.CanEigen && fapz.Status != FertigungsauftragStatus.Eingesteuert && lvArbeitsgänge.SelectedItems[0].SubItems[chVon.Index].Tag != null && (DateTime)lvArbeitsgänge.SelectedItems[0].SubItems[chVon.Index].Tag > User.Current.Datenbankverbindung.GetDateTime();
      }
    }

    /// <summary>
    /// The setter only stores the value. Init sets it to null, and the scheduling constructor
    /// assigns the order after Init.
    /// </summary>
    internal Fertigungsauftrag EinplanAuftrag {
      get => einplanAuftrag;
      set {
        einplanAuftrag = value;
      }
    }

    /// <summary>
    /// False only after planning in the scheduling constructor returned false and the window was
    /// closed.
    /// </summary>
    public bool FrameAnzeigen {
      get => frameAnzeigen;
    }

    /// <summary>
    /// Returns the cached selected order, which is null until an order has been chosen or loaded.
    /// </summary>
    public Fertigungsauftrag Fertigungsauftrag {
      get => aktAuftrag;
    }

    /// <summary>
    /// This is the read-only view. Drag and drop and all editing toolbar items are removed, and the
    /// time axis buttons replace the load drop-down.
    /// </summary>
    public Plantafel (bool OnlyRead) : base(User.Current, CallaTia.LizenzTyp.PPS, "53") {
      InitializeComponent();
      Init();

      // Runs after Init, so the toolbar items that Init inserted are present and can be removed
      // here.
      planGround.DragAndDropEntfernen();

      toolStripBase.Items.Remove(tsLaden);
      toolStripBase.Items.Remove(tsRedo);
      toolStripBase.Items.Remove(tsDisponieren);
      toolStripBase.Items.Remove(tsUndo);
      toolStripBase.Items.Remove(tsÄndern);

      #region SmartClient - DropDown ersetzen
      this.tsStundenansicht.Text = Sprachtools.Translate("Stunden");
      this.tsStundenansicht.ToolTipText = Sprachtools.Translate("Lädt die Ressourcenplanung in der Stundenansicht");
      this.tsTagesansicht.Text = Sprachtools.Translate("Tage");
      this.tsTagesansicht.ToolTipText = Sprachtools.Translate("Lädt die Ressourcenplanung in der Tagesansicht");
      this.tsWochenansicht.Text = Sprachtools.Translate("Wochen");
      this.tsWochenansicht.ToolTipText = Sprachtools.Translate("Lädt die Ressourcenplanung in der Wochenansicht");

      // Each button is inserted at index 0 in reverse order, so the toolbar ends up starting with
      // hours, days, weeks.
      this.toolStripBase.Items.Insert(0, this.tsWochenansicht);
      this.toolStripBase.Items.Insert(0, this.tsTagesansicht);
      this.toolStripBase.Items.Insert(0, this.tsStundenansicht);

      #endregion

      // Choosing an order through search and changing the drag mode are locked. The order number
      // box and the list selection still work.
      buAuftragSuchen.Enabled = false;
      rbEinzeln.Enabled = false;
      rbKomplett.Enabled = false;
      MainWindow.MinimizeBox = false;
    }

    #region Constructor
    /// <summary>
    /// The board stays empty until the user loads a view. Until then, every navigation control
    /// stays disabled.
    /// </summary>
    public Plantafel () : base(User.Current, CallaTia.LizenzTyp.PPS, "53") {
      InitializeComponent();
      Init();
    }

    /// <summary>
    /// Plans the given order right away and opens the board on it. The planning options are passed
    /// unchanged to planGround.Einplanen.
    /// </summary>
    public Plantafel (bool neuTerminieren, ref Fertigungsauftrag fa, Planungstyp pt, Materialplanungstyp mt, ZephirDate datum, bool unteraufträgeTerminieren, bool dispositionAktualisieren, bool alteRBZverwenden) : base(User.Current, CallaTia.LizenzTyp.PPS, "53") {
      InitializeComponent();
      Init();
      // The holiday cache is cleared before planning, so scheduling uses the current calendar.
      Betriebskalender.Betriebskalendar.Betriebskalendar.ResetFeiertagsCache();
      // Stored before planning, because Einplanen receives the einplanAuftrag field by reference.
      EinplanAuftrag = fa;
      try {
        // Planning runs only for orders that are not simulated, unless rescheduling is forced. If
        // planning fails, the window closes and FrameAnzeigen tells the caller not to show it.
        if ((!fa.Simuliert | neuTerminieren) && (planGround.Einplanen(zeitachsenModus, ref einplanAuftrag, pt, mt, datum, unteraufträgeTerminieren, dispositionAktualisieren, alteRBZverwenden) == false)) {
          Close();
          frameAnzeigen = false;
          return;
        }
      } catch (Exception ex) {
        ZephirEvents.Notification(ex);
      }

      // Anzeigen des Plantafel
      zeitachsenModus = Anzeigemodus.Art.Tag;
      // The order passed in becomes the current order before the load, so SetAuftragUndResBelegung
      // and the material overview can reuse it.
      aktAuftrag = fa;
      aktAuftragID = fa.ID;
      this.Laden(zeitachsenModus);
      // Scrolls the freshly loaded board to the bars of this order.
      planGround.GotoFA(fa.ID);
      UpdateButtons();
    }
    #endregion

    #region Einstellungen laden und setzen
    /// <summary>
    /// Restores the time axis, display mode, time range and absence option from the user settings.
    /// The values become visible when Init applies them.
    /// </summary>
    protected override void BenutzereinstellungenLaden () {
      base.BenutzereinstellungenLaden();
      PPSEinrichtung.GetEinrichtung();

      #region AnzeigeModus
      // Stored codes: 2 = hour, 1 = day, any other value = week. BenutzereinstellungenSpeichern
      // must write the same codes.
      int tmp = User.Current.GetIntValue(this.GetType(), "Pt_AnzeigeModus", (int)Anzeigemodus.Art.Stunde);
      if (tmp == 2)
        zeitachsenModus = Anzeigemodus.Art.Stunde;
      else if (tmp == 1)
        zeitachsenModus = Anzeigemodus.Art.Tag;
      else
        zeitachsenModus = Anzeigemodus.Art.Woche;
      #endregion

      #region AnzeigeModus
      // The saved ID is turned back into a display mode object with GetByID, and Init selects that
      // object in the combo box.
      int tmpint = User.Current.GetIntValue(this.GetType(), "Pt_ZeitachsenModus", 0);
      this.anzeigeModus = PlanGroundAnzeigemodus.GetByID(tmpint);
      #endregion

      // init blocks the CheckedChanged handlers of the radio buttons, so restoring the settings
      // does not trigger a reload. The previous value is put back afterwards.
      bool initAlt = init;
      init = true;
      AnzeigenVon = User.Current.GetDateValue(this.GetType(), "Pt_ZeitstrahlAb", DateTime.MinValue);
      // A missing start date, or one in the future, falls back to one year before today, by
      // database date. The year check keeps AddYears from going below DateTime.MinValue.
      if (AnzeigenVon == DateTime.MinValue || AnzeigenVon > User.Current.Datenbankverbindung.GetDate()) {
        AnzeigenVon = User.Current.Datenbankverbindung.GetDate();
        if (AnzeigenVon.Year > 1900) {
          AnzeigenVon = AnzeigenVon.AddYears(-1);
        }
      }
      // Stored codes: 0 = all, 1 = from date, 2 = quarter, 3 or more = year. Negative values are
      // clamped to 0.
      int tmperg = Math.Max(0, User.Current.GetIntValue(this.GetType(), "Pt_ZeitstrahlOption", 0));
      if (tmperg == 0) {
        rbAlle.Checked = true;
      } else if (tmperg == 1) {
        rbDatum.Checked = true;
      } else if (tmperg == 2) {
        rbQuartal.Checked = true;
      } else {
        rbJahr.Checked = true;
      }

      #region rbAbw...
      // Stored codes: 0 = none, 1 = future, 2 or more = all absences.
      tmperg = Math.Max(0, User.Current.GetIntValue(this.GetType(), "Pt_AbwesenheitOption", 0));
      if (tmperg == 0) {
        rbAbwKein.Checked = true;
      } else if (tmperg == 1) {
        rbAbwZukunft.Checked = true;
      } else {
        rbAbwAlle.Checked = true;
      }
      #endregion
      init = initAlt;
    }

    /// <summary>
    /// Writes the same settings that BenutzereinstellungenLaden reads, with the same integer codes,
    /// plus view and filter flags when the setup allows them.
    /// </summary>
    protected override void BenutzereinstellungenSpeichern () {
      base.BenutzereinstellungenSpeichern();
      PPSEinrichtung e = PPSEinrichtung.GetEinrichtung();
      // AnzeigeModus
      int tmp = 0;
      if (this.zeitachsenModus == Anzeigemodus.Art.Stunde)
        tmp = 2;
      else if (this.zeitachsenModus == Anzeigemodus.Art.Tag)
        tmp = 1;
      User.Current.SetIntValue(this.GetType(), "Pt_AnzeigeModus", tmp);
      User.Current.SetIntValue(this.GetType(), "Pt_ZeitachsenModus", this.anzeigeModus.ID);

      // The move-mode and shift flags are saved only when the setup enables per-user board views.
      if (e.PlantafelAnsichtNutzer) {
        User.Current.SetBoolValue(this.GetType(), "Pt_Anzeige_FAver", rbKomplett.Checked);
        User.Current.SetBoolValue(this.GetType(), "Pt_Anzeige_Schicht", cbSchicht.Checked);
      }

      // The saved filter flags are rebuilt from the current filter list. A resource type is saved
      // as selected only when it appears in the list.
      if (e.FilterNutzer && this.ressourcenFilter != null) {
        presetFilterMa = false;
        presetFilterAK = false;
        presetFilterWk = false;
        foreach (object o in this.ressourcenFilter) {
          // The is check skips list entries that are not StrukturTyp values. Example: a list
          // holding only Maschine saves Masch as true and AK and Wk as false.
          presetFilterMa = presetFilterMa || ((o is StrukturTyp) && ((StrukturTyp)o == StrukturTyp.Maschine));
          presetFilterAK = presetFilterAK || ((o is StrukturTyp) && ((StrukturTyp)o == StrukturTyp.Arbeitskraft));
          presetFilterWk = presetFilterWk || ((o is StrukturTyp) && ((StrukturTyp)o == StrukturTyp.Werkzeuge));
        }

        User.Current.SetBoolValue(this.GetType(), "Pt_Filter_AK", presetFilterAK);
        User.Current.SetBoolValue(this.GetType(), "Pt_Filter_Masch", presetFilterMa);
        User.Current.SetBoolValue(this.GetType(), "Pt_Filter_Wk", presetFilterWk);
      }
      // The start date is saved whatever time-range option is checked, so switching back to "from
      // date" later finds it again.
      User.Current.SetDateValue(this.GetType(), "Pt_ZeitstrahlAb", AnzeigenVon);
      // The code defaults to 3 (year) when no other option is checked, to match the load order.
      int outint = 3;
      if (rbAlle.Checked) {
        outint = 0;
      } else if (rbDatum.Checked) {
        outint = 1;
      } else if (rbQuartal.Checked) {
        outint = 2;
      }
      User.Current.SetIntValue(this.GetType(), "Pt_ZeitstrahlOption", outint);

      #region rbAbw...
      // The code defaults to 2 (all) when neither of the other two options is checked.
      outint = 2;
      if (rbAbwKein.Checked) {
        outint = 0;
      } else if (rbAbwZukunft.Checked) {
        outint = 1;
      }
      User.Current.SetIntValue(this.GetType(), "Pt_AbwesenheitOption", outint);
      #endregion
    }
    #endregion

    /// <summary>
    /// Sets up tabs, toolbar, filter, event handlers and initial control values. Each constructor
    /// calls it right after InitializeComponent.
    /// </summary>
    private void Init () {
      // Init runs inside the constructor; InitZephirBaseClass loads the saved settings, which the
      // rest of Init shows. init stays true, so no handler reloads the view during setup.
      InitZephirBaseClass(null, this.tabControl, false);
      // The plant area picker gets the initial focus, since it is the first choice on the display
      // tab.
      ActiveControl = ucWerkbereich;

      // Terminal users cannot minimise this window.
      if (User.Current.Benutzertyp == Benutzertyp.Terminal_PPS) {
        this.MinimizeBox = false;
      }

      #region Mengenübersicht
      // Placed at x 280 on the material tab, to the right of the four radio buttons, and anchored
      // to stretch with the tab's width.
      ucMengen = new MengenAuswertControl();
      this.tabMaterialübersicht.Controls.Add(ucMengen);
      ucMengen.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));

      ucMengen.Location = new System.Drawing.Point(280, 4);
      ucMengen.Name = "ucMengen";
      ucMengen.Protected = false;
      ucMengen.Size = new System.Drawing.Size(716, 116);
      ucMengen.TabIndex = 7;
      #endregion

      // Gives the board a reference back to this form. It stays null from InitializeComponent
      // until this line.
      planGround.Plantafel = this;

      // The base form's record buttons for new, edit, save, discard and delete are removed from
      // this window.
      this.toolStripBase.Items.Remove(tsNeu);
      this.toolStripBase.Items.Remove(tsBearbeiten);
      this.toolStripBase.Items.Remove(tsSpeichern);
      this.toolStripBase.Items.Remove(tsVerwerfen);
      this.toolStripBase.Items.Remove(tsLöschen);

      // Month and year views are disabled, and these menu items have no Click handler.
      this.miMonatsansicht.Enabled = false;
      this.miJahresansicht.Enabled = false;

      // The insert positions depend on the toolbar state left after the removals above. The
      // read-only constructor later removes some of these items again.
      this.toolStripBase.Items.Insert(0, this.tsLaden);
      this.toolStripBase.Items.Insert(1, this.tsUndo);
      this.toolStripBase.Items.Insert(2, this.tsRedo);

      this.toolStripBase.Items.Insert(4, this.tsFiltern);
      this.toolStripBase.Items.Insert(5, this.tsÄndern);
      this.toolStripBase.Items.Insert(6, this.tsDisponieren);
      this.toolStripBase.Items.Insert(7, this.tsÜbersicht);

      // Cleared here. The scheduling constructor assigns its order only after Init returns.
      EinplanAuftrag = null;
      PPSEinrichtung.GetEinrichtung();
      // The preset flags are still at their field defaults here (all true), so the filter starts
      // with all three resource types.
      if (presetFilterAK) {
        ressourcenFilter.Add(StrukturTyp.Arbeitskraft);
      }
      if (presetFilterMa) {
        ressourcenFilter.Add(StrukturTyp.Maschine);
      }
      if (presetFilterWk) {
        ressourcenFilter.Add(StrukturTyp.Werkzeuge);
      }
      // Brings the board in line with the move-mode radio buttons. Their CheckedChanged handlers
      // only run on later changes.
      planGround.AufträgeKomplettVerschieben = rbKomplett.Checked;

      // When the board deletes a material disposition, the toolbar is refreshed, because
      // tsDisponieren depends on the list of moved orders.
      planGround.MaterialDispositionGelöscht += new EventHandler(Planground_MaterialdispositionGelöscht);

      // The jump-to picker starts at the current database time.
      dtGoto.ZephirValue = User.Current.Datenbankverbindung.GetDateTime();

      // Shows the start date that BenutzereinstellungenLaden restored or derived.
      dtZeitAb.ZephirValue = AnzeigenVon;
      // ÜbersichtGeladen is still false at this point, so every navigation, shift and absence
      // control is disabled until the first load.
      UpdateButtons();
      ucWerkbereich.StrukturTyp = StrukturTyp.Werkbereich;
      ucWerkbereich.AllowNullSelect = true;
      // From here on, the radio button handlers may reload the board.
      init = false;
      Deactivate += new EventHandler(Plantafel_Deactivate);
      Activated += new EventHandler(Plantafel_Activated);
      // The combo box has no change handler. Its selection is read only when a load, undo or redo
      // runs.
      cobAnzeigeModus.Items.AddRange(PlanGroundAnzeigemodus.GetValues());
      // The saved mode object has to match one of the items from GetValues for it to become
      // selected.
      cobAnzeigeModus.SelectedItem = anzeigeModus;
    }

    /// <summary>
    /// Lädt die Planübersicht
    /// </summary>
    private void Laden (Anzeigemodus.Art anzeigeModus) {
      try {
        // Set before loading, so a failed first load still counts as loaded for tbFA_Leave.
        geladen = true;
        // With no plant area selected, ID 0 is passed, which loads all plant areas.
        int werkbereichID = ((Werkbereich)ucWerkbereich.Organisationseinheit)?.ID ?? 0;
        this.anzeigeModus = (PlanGroundAnzeigemodus)cobAnzeigeModus.SelectedItem;
        // Normal loads pass true as the third argument, while undo and redo pass false.
        planGround.LoadPlanGround(anzeigeModus, ressourcenFilter, true, ZeitstrahlAb(), werkbereichID, this.anzeigeModus);
        ÜbersichtGeladen = true;
        // Tooltips of the step buttons follow the scale that was just loaded.
        SetButtonToolTips(anzeigeModus);

        // Absences and shifts are created again after every load, because LoadPlanGround rebuilds
        // the board without them.
        if (!rbAbwKein.Checked) {
          planGround.CreateAbwesenheiten(rbAbwAlle.Checked);
          planGround.LoadAbwesenheitenVergangenheit = rbAbwAlle.Checked;
          planGround.LoadAbwesenheitenZukunft = true;
        }

        if (cbSchicht.Checked) {
          planGround.CreateUnterbrechungen();
          planGround.LoadSchicht = true;
          // Refresh is called only in the shift branch.
          planGround.Refresh();
        } else {
          planGround.LoadSchicht = false;
        }
      } catch (Exception ex) {
        // Any error is only shown to the user. ÜbersichtGeladen keeps its previous value, so after
        // a failed first load the controls stay disabled.
        MessageBox.Show(this, Sprachtools.Translate("Es ist ein schwerer Fehler beim Laden der übersicht aufgetreten! {0}", ex.Message));
      }
    }

    /// <summary>
    /// Describes what one forward or back step moves for the given scale. Any scale other than
    /// week, day or hour gets empty tooltips.
    /// </summary>
    private void SetButtonToolTips (Anzeigemodus.Art anzeigeModus) {
      if (anzeigeModus == Anzeigemodus.Art.Woche) {
        toolTip.SetToolTip(buVor, Sprachtools.Translate("Geht eine Woche nach vorn"));
        toolTip.SetToolTip(buZurück, Sprachtools.Translate("Geht eine Woche zurück"));
      } else if (anzeigeModus == Anzeigemodus.Art.Tag) {
        toolTip.SetToolTip(buVor, Sprachtools.Translate("Geht einen Tag nach vorn"));
        toolTip.SetToolTip(buZurück, Sprachtools.Translate("Geht einen Tag zurück"));
      } else if (anzeigeModus == Anzeigemodus.Art.Stunde) {
        toolTip.SetToolTip(buVor, Sprachtools.Translate("Geht eine Stunde nach vorn"));
        toolTip.SetToolTip(buZurück, Sprachtools.Translate("Geht eine Stunde zurück"));
      } else {
        toolTip.SetToolTip(buVor, "");
        toolTip.SetToolTip(buZurück, "");
      }
    }

    /// <summary>
    /// This returns the start of the time axis. For "all" it returns default(DateTime), meaning no
    /// lower bound. Otherwise it returns the database time, moved back by the chosen option, then
    /// cut to the full hour (hour view) or to midnight. Example: 14:37 on a day view with "quarter"
    /// gives 00:00 three months earlier.
    /// </summary>
    private DateTime ZeitstrahlAb () {
      // Reset on every call, and the result is also stored in the field for the order list dialog.
      zeitstrahlAb = default;
      if (!rbAlle.Checked) {
        zeitstrahlAb = User.Current.Datenbankverbindung.GetDateTime();
        // A date from the picker is used only when it is earlier than now, so the axis never
        // starts in the future.
        if (rbDatum.Checked && dtZeitAb.ZephirValue != null && dtZeitAb.ZephirValue < zeitstrahlAb) {
          zeitstrahlAb = dtZeitAb.ZephirValue.Date;
        }
        // The year check avoids going below DateTime.MinValue on a default date.
        if (rbJahr.Checked && zeitstrahlAb.Year > 1900) {
          zeitstrahlAb = zeitstrahlAb.AddYears(-1);
        }
        if (rbQuartal.Checked && zeitstrahlAb.Year > 1900) {
          zeitstrahlAb = zeitstrahlAb.AddMonths(-3);
        }
        // Minutes and seconds are removed. Example: 14:37:20 becomes 14:00:20 minus 20 seconds,
        // which is 14:00.
        zeitstrahlAb = zeitstrahlAb.AddMinutes(0 - zeitstrahlAb.Minute).AddSeconds(0 - zeitstrahlAb.Second);
        // In every view other than hours, the hour is removed as well, so the axis starts at
        // midnight. Example: 14:00 becomes 00:00 on the same day.
        if (zeitachsenModus != Anzeigemodus.Art.Stunde) {
          zeitstrahlAb = zeitstrahlAb.AddHours(0 - zeitstrahlAb.Hour);
        }
      }
      return zeitstrahlAb;
    }

    #region EventHandling
    /// <summary>
    /// Of this radio pair only the button that became checked acts. It switches dragging between
    /// single operations and moving the whole order.
    /// </summary>
    private void rbEinzeln_CheckedChanged (object sender, System.EventArgs e) {
      if (rbEinzeln.Checked) {
        planGround.AufträgeKomplettVerschieben = false;
      }
    }

    private void rbKomplett_CheckedChanged (object sender, System.EventArgs e) {
      if (rbKomplett.Checked) {
        planGround.AufträgeKomplettVerschieben = true;
      }
    }

    /// <summary>
    /// Jumps to midnight of the chosen day. The time part of the picker is dropped by .Date.
    /// </summary>
    private void buGoto_Click (object sender, System.EventArgs e) {
      if (dtGoto.ZephirValue == null) {
        return;
      }
      planGround.GotoZeitpunkt(dtGoto.ZephirValue.Date);
    }

    private void cbSchicht_CheckedChanged (object sender, System.EventArgs e) {
      // While the board is not loaded the checkbox is disabled. Changes made during setup are then
      // ignored.
      if (!cbSchicht.Enabled) {
        return;
      }
      // Shift breaks are created each time the box is checked. Unchecking only hides them.
      if (cbSchicht.Checked) {
        planGround.CreateUnterbrechungen();
        planGround.LoadSchicht = true;
      } else {
        planGround.LoadSchicht = false;
      }
      planGround.Refresh();
    }

    /// <summary>
    /// The four navigation buttons delegate to the board. The size of a step depends on the board's
    /// current axis, as SetButtonToolTips describes.
    /// </summary>
    private void buAnfang_Click (object sender, System.EventArgs e) {
      planGround.GotoStart();
    }

    private void buEnde_Click (object sender, System.EventArgs e) {
      planGround.GotoEnd();
    }

    private void buZurück_Click (object sender, System.EventArgs e) {
      planGround.DecrementOffset();
    }

    private void buVor_Click (object sender, System.EventArgs e) {
      planGround.IncrementOffset();
    }

    /// <summary>
    /// Each time-range handler reloads only for the button that became checked, so switching
    /// options causes one reload and not two.
    /// </summary>
    private void rbDatum_CheckedChanged (object sender, EventArgs e) {
      if (!init && rbDatum.Checked) {
        Laden();
      }
    }

    private void rbAlle_CheckedChanged (object sender, EventArgs e) {
      if (!init && rbAlle.Checked) {
        Laden();
      }
    }

    private void rbJahr_CheckedChanged (object sender, EventArgs e) {
      if (!init && rbJahr.Checked) {
        Laden();
      }
    }

    private void rbQuartal_CheckedChanged (object sender, EventArgs e) {
      if (!init && rbQuartal.Checked) {
        Laden();
      }
    }

    /// <summary>
    /// A date in the future is pulled back to now. The board reloads only when the "from date"
    /// option is active.
    /// </summary>
    private void dtZeitAb_Leave (object sender, System.EventArgs e) {
      // Skipped during setup and when the picker is empty.
      if (init || dtZeitAb.ZephirValue == null) {
        return;
      }

      if (dtZeitAb.ZephirValue != AnzeigenVon) {
        // Example: choosing tomorrow sets the picker back to now, and AnzeigenVon then stores
        // today's date without a time.
        if (dtZeitAb.ZephirValue.Date > User.Current.Datenbankverbindung.GetDateTime()) {
          dtZeitAb.ZephirValue = User.Current.Datenbankverbindung.GetDateTime();
        }
        AnzeigenVon = dtZeitAb.ZephirValue.Date;
        // With another time-range option active, the date is only remembered and the board stays
        // as it is.
        if (rbDatum.Checked) {
          Laden(zeitachsenModus);
        }
      }
    }

    private void Planground_MaterialdispositionGelöscht (object sender, System.EventArgs e)
      => UpdateButtons();

    /// <summary>
    /// Reloads with the current axis and refreshes every button. The radio, menu and selection
    /// handlers use this overload.
    /// </summary>
    private void Laden () {
      Laden(zeitachsenModus);
      ÜbersichtGeladen = true;
      UpdateButtons();
    }

    /// <summary>
    /// The axis is set before the reload, so ZeitstrahlAb already cuts the start to the full hour
    /// or to midnight for the new scale.
    /// </summary>
    private void miStundenansicht_Click (object sender, System.EventArgs e) {
      zeitachsenModus = Anzeigemodus.Art.Stunde;
      Laden();
    }

    private void miTagesansicht_Click (object sender, System.EventArgs e) {
      zeitachsenModus = Anzeigemodus.Art.Tag;
      Laden();
    }

    private void miWochenansicht_Click (object sender, System.EventArgs e) {
      zeitachsenModus = Anzeigemodus.Art.Woche;
      Laden();
    }

    private void rbAbwKein_CheckedChanged (object sender, EventArgs e) {
      // The handler only acts on the button that became checked, and only while the board is
      // loaded.
      if (!rbAbwKein.Checked || !rbAbwKein.Enabled) {
        return;
      }

      // Only the display flags change here. Absences that were already created stay on the board,
      // hidden.
      planGround.LoadAbwesenheitenVergangenheit = false;
      planGround.LoadAbwesenheitenZukunft = false;
      planGround.Refresh();
    }

    private void rbAbwZukunft_CheckedChanged (object sender, EventArgs e) {
      if (!rbAbwZukunft.Checked || !rbAbwZukunft.Enabled) {
        return;
      }

      // false creates only future absences. The "all" handler passes true, which includes past
      // ones.
      planGround.CreateAbwesenheiten(false);
      planGround.LoadAbwesenheitenVergangenheit = false;
      planGround.LoadAbwesenheitenZukunft = true;
      planGround.Refresh();
    }

    private void rbAbwAlle_CheckedChanged (object sender, EventArgs e) {
      if (!rbAbwAlle.Checked || !rbAbwAlle.Enabled) {
        return;
      }

      planGround.CreateAbwesenheiten(true);
      planGround.LoadAbwesenheitenVergangenheit = true;
      planGround.LoadAbwesenheitenZukunft = true;
      planGround.Refresh();
    }
    private void tabControl_Resize (object sender, EventArgs e) {
      this.tabControl.SuspendLayout();
      // The extra width beyond the 928-pixel design width is split 3:1 between the operations list
      // and the resources list. Example: a width of 1328 gives 400 extra, so 300 go to the
      // operations list and 100 to the resources list. The resources list is shifted right by the
      // operations list's share.
      int diff = this.tabControl.Width - 928;
      // C# integer division truncates toward zero. Example: a width of 828 gives diff -100, so
      // diffZweite is -25 and diffErste is -75, and both lists shrink.
      int diffZweite = diff / 4;
      int diffErste = diff - diffZweite;

      this.lvRessourcen.Size = new Size(diffZweite + 278, 116);
      this.lvArbeitsgänge.Size = new Size(diffErste + 350, 116);

      this.lvRessourcen.Location = new Point(638 + diffErste, 4);

      this.tabControl.ResumeLayout();
    }

    /// <summary>
    /// After a tab switch, an empty entry field gets focus, and the lists and the material overview
    /// are refreshed for the current order.
    /// </summary>
    private void tabControl_SelectedIndexChanged (object sender, EventArgs e) {
      if (tabControl.SelectedTab == tabAnzeige && ucWerkbereich.Text == string.Empty) {
        ucWerkbereich.Focus();
      }
      if (tabControl.SelectedTab == this.tabPlanung && this.tbFA.Text == string.Empty) {
        tbFA.Focus();
      }
      // When the material tab is showing with no order loaded, this call loads the overview for
      // aktAuftragID.
      SetAuftragUndResBelegung(aktAuftragID, aktBalkenObjekt);
    }

    /// <summary>
    /// All four material overview handlers work the same way: they clear the control, because
    /// MengenÜbersichtAnzeigen loads only into a cleared control, and then load the chosen kind
    /// with a progress bar.
    /// </summary>
    private void rbStrukturstückliste_CheckedChanged (object sender, EventArgs e) {
      if (!rbStrukturstückliste.Checked) {
        return;
      }

      ucMengen.Clear();
      MengenÜbersichtAnzeigen(true);
    }

    private void rbMengenstückliste_CheckedChanged (object sender, EventArgs e) {
      if (!rbMengenstückliste.Checked) {
        return;
      }

      ucMengen.Clear();
      MengenÜbersichtAnzeigen(true);
    }

    private void rbLagerübersicht_CheckedChanged (object sender, EventArgs e) {
      if (!rbLagerübersicht.Checked) {
        return;
      }

      ucMengen.Clear();
      MengenÜbersichtAnzeigen(true);
    }

    private void rbLagerstrukturübersicht_CheckedChanged (object sender, EventArgs e) {
      if (!rbLagerstrukturübersicht.Checked) {
        return;
      }

      ucMengen.Clear();
      MengenÜbersichtAnzeigen(true);
    }
    #endregion EventHandling

    /// <summary>
    /// This returns the cached current order or the order being scheduled when the ID matches, so
    /// their edit state is reused. It returns null for ID 0 or when loading fails.
    /// </summary>
    private Fertigungsauftrag GetFertigungsauftrag (int auftragID) {
      if (auftragID == 0) {
        return null;
      }

      if (aktAuftrag != null && auftragID == aktAuftrag.ID) {
        return aktAuftrag;
      }

      if (einplanAuftrag != null && auftragID == einplanAuftrag.ID) {
        return einplanAuftrag;
      }

      // Any exception while loading gives null, and undo and redo then do nothing.
      try {
        return new Fertigungsauftrag(auftragID);
      } catch {
        return null;
      }
    }

    /// <summary>
    /// Only the digits of the input are compared with the number shown before, so a reformatted
    /// entry of the same order does nothing.
    /// </summary>
    private void tbFA_Leave (object sender, EventArgs e) {
      if (!tbFA_Leave_active) {
        return;
      }

      // Example: "FA-00123" and "123" both parse to 123, so leaving the box unchanged only
      // restores the formatted text.
      int nummer = Parse(tbFA.Text);
      int vorigerWert = Parse(volleNummer);

      if (nummer == vorigerWert) {
        tbFA.Text = volleNummer;
        return;
      }

      // The board is loaded once before the first lookup, so the bars for the order can be found.
      if (!geladen) {
        Laden();
      }
      int fa_id = 0;
      // Clearing the box while an order is shown clears the selection. The header fields then show
      // the values for order 0.
      if (tbFA.Text == "" && aktAuftragID > 0) {
        SetAuftragUndResBelegung(0, null);
      } else {
        fa_id = Fertigungsauftrag.GetFertigungsauftragID(nummer);
        // An order is accepted only if it has bookings and its status is Disponiert, Terminiert or
        // Eingesteuert. In every other case the previous number is shown again.
        if (fa_id > 0 && Ressourcenbelegung.LoadRessourcenbelegungen(fa_id).Count > 0) {
          FertigungsauftragStatus st = Fertigungsauftrag.Status_DB(fa_id);
          if (st == FertigungsauftragStatus.Disponiert ||
              st == FertigungsauftragStatus.Terminiert ||
              st == FertigungsauftragStatus.Eingesteuert) {
            SetAuftragUndResBelegung(fa_id, null);
            // Highlights the new order's bars on the board, just as the find button does.
            buAuswahlFinden_Click(null, null);
            return;
          }
        }
      }
      tbFA.Text = volleNummer;
    }

    /// <summary>
    /// This keeps only the digits 0 to 9 and parses them. Empty or overflowing input gives 0.
    /// Example: "FA-00123/1" gives 1231.
    /// </summary>
    private int Parse (string str) {
      int outint = 0;
      string s = "";
      for (int i = 0; i < str.Length; i++) {
        if (str[i] >= '0' && str[i] <= '9') {
          s += str[i].ToString();
        }
      }
      Int32.TryParse(s, out outint);
      return outint;
    }

    /// <summary>
    /// The search dialog starts with the text from the order box and offers only orders that are
    /// Disponiert, Eingesteuert or Terminiert.
    /// </summary>
    private void buAuftragSuchen_Click (object sender, EventArgs e) {
      using (FertigungsauftragFormular ff = new FertigungsauftragFormular(true, tbFA.Text, new int[] {
        FertigungsauftragStatus.Disponiert.ID,
        FertigungsauftragStatus.Eingesteuert.ID,
        FertigungsauftragStatus.Terminiert.ID })) {
        // The board is told it has no focus while the modal dialog is open, and gets it back after
        // the dialog closes.
        this.Plantafel_Deactivate(null, null);
        if (ff.ShowDialog(this) == DialogResult.OK) {
          // A new order from the search is taken over only when no order is loaded yet, or when it
          // has bookings and a plannable status. Otherwise the current order stays.
          if (einplanAuftrag != null && ff.GewählterAuftrag != null && einplanAuftrag.ID == ff.GewählterAuftrag.ID) {
            aktAuftrag = einplanAuftrag;
          } else if (aktAuftrag == null || (Ressourcenbelegung.LoadRessourcenbelegungen(ff.GewählterAuftrag.ID).Count > 0 &&
              (ff.GewählterAuftrag.Status == FertigungsauftragStatus.Disponiert
              || ff.GewählterAuftrag.Status == FertigungsauftragStatus.Terminiert
              || ff.GewählterAuftrag.Status == FertigungsauftragStatus.Eingesteuert))) {
            aktAuftrag = ff.GewählterAuftrag;
          }
          // If the current order did not change, the lists are not rebuilt, because the list Tag
          // still holds its ID.
          SetAuftragUndResBelegung(aktAuftrag != null ? aktAuftrag.ID : 0, null);
        }
      }
      // Focus goes back to the board whether the dialog was confirmed or cancelled.
      this.Plantafel_Activated(null, null);
    }

    /// <summary>
    /// The redo runs in one transaction together with the reload of the board. If it fails, both
    /// are rolled back.
    /// </summary>
    private void RedoChanges () {
      // Auftrag holen
      Fertigungsauftrag auftrag = GetFertigungsauftrag(UndoRedoLog.NextRedoAuftragID);
      if (auftrag != null) {
        try {
          User.Current.Datenbankverbindung.BeginTransaction();
          // The order must be in edit mode before the log can change it.
          auftrag.QueryEditmode();
          UndoRedoLog.Redo(auftrag);

          int WERK_ID = ((Werkbereich)ucWerkbereich.Organisationseinheit)?.ID ?? 0;
          // Reloads with the axis the board currently uses, not with the zeitachsenModus field.
          planGround.LoadPlanGround(planGround.ZeitAchsenModus, ressourcenFilter, false, ZeitstrahlAb(), WERK_ID, (PlanGroundAnzeigemodus)cobAnzeigeModus.SelectedItem);
          User.Current.Datenbankverbindung.Commit();
        } catch (FileNotFoundException fnfe) {
          MessageBox.Show(this, Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}", fnfe.Message));
          User.Current.Datenbankverbindung.Rollback();
        } catch (Exception ex) {
          ZephirEvents.Notification(ex);
          User.Current.Datenbankverbindung.Rollback();
        } finally {
          // An order that an edit form holds stays in edit mode.
          if (!auftrag.InEditFormGeladen) {
            auftrag.LeaveEditmode();
          }
        }
      }
    }

    /// <summary>
    /// Works like RedoChanges, with the order named by the undo log. In addition, the order's
    /// material disposition must be deleted first.
    /// </summary>
    private void UndoChanges () {
      // Auftrag holen
      Fertigungsauftrag auftrag = GetFertigungsauftrag(UndoRedoLog.NextUndoAuftragID);
      if (auftrag != null) {
        try {
          User.Current.Datenbankverbindung.BeginTransaction();
          auftrag.QueryEditmode();
          // Undo runs only after the material disposition of the order has been deleted. If that
          // deletion is refused, nothing is committed.
          if (planGround.MaterialDispositionLöschen(auftrag)) {
            UndoRedoLog.Undo(auftrag);

            int WERK_ID = ((Werkbereich)ucWerkbereich.Organisationseinheit)?.ID ?? 0;
            // The display mode field is refreshed from the combo box before the reload.
            anzeigeModus = (PlanGroundAnzeigemodus)cobAnzeigeModus.SelectedItem;
            planGround.LoadPlanGround(planGround.ZeitAchsenModus, ressourcenFilter, false, ZeitstrahlAb(), WERK_ID, anzeigeModus);
            User.Current.Datenbankverbindung.Commit();
          } else {
            User.Current.Datenbankverbindung.Rollback();
          }
        } catch (FileNotFoundException fnfe) {
          MessageBox.Show(this, Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}", fnfe.Message));
          User.Current.Datenbankverbindung.Rollback();
        } catch (Exception ex) {
          ZephirEvents.Notification(ex);
          User.Current.Datenbankverbindung.Rollback();
        } finally {
          // The order being scheduled keeps its edit mode, because the scheduling constructor owns
          // it.
          if (auftrag != einplanAuftrag) {
            auftrag.LeaveEditmode();
          }
        }
      }
    }

    /// <summary>
    /// Dispatches the form's own toolbar items. Everything else is left to the base class.
    /// </summary>
    protected override void OnToolstripItemClick (ToolStripItemClickedEventArgs e) {
      if (e.ClickedItem == tsUndo) {
        UndoChanges();
      } else if (e.ClickedItem == tsRedo) {
        RedoChanges();
      } else if (e.ClickedItem == this.tsLaden) {
        // Only a click on the button part reloads the board. The drop-down items handle their own
        // clicks.
        if (tsLaden.ButtonPressed) {
          Laden(zeitachsenModus);
          ÜbersichtGeladen = true;
          UpdateButtons();
        }
      } else if (e.ClickedItem == this.tsFiltern) {
        // The filter list changes only when the dialog is confirmed. The board is not reloaded
        // here, so the new filter takes effect with the next load.
        using (Ressourcenfilter r = new Ressourcenfilter(ressourcenFilter)) {
          if (r.ShowDialog(this) == DialogResult.OK) {
            ressourcenFilter.Clear();
            ressourcenFilter.AddRange(r.Ressourcen);
          }
        }
      } else if (e.ClickedItem == tsÜbersicht) {
        // The board is told it lost focus while the order list dialog is open. The dialog receives
        // the last computed axis start.
        using (FASuchenDialog fs = new FASuchenDialog()) {
          Plantafel_Deactivate(null, null);
          // If the order is not on the loaded board, the board is reloaded once, since the current
          // time range or filter may have hidden it.
          if (fs.ShowDialog(zeitstrahlAb) == DialogResult.OK) {
            BalkenObjekt bo = null;
            if ((bo = planGround.GotoFA(fs.SelectedID)) == null) {
              Laden();
              if ((bo = planGround.GotoFA(fs.SelectedID)) == null) {
                MessageBox.Show(this, Sprachtools.Translate("Es wurden keine Ressourcenplanungen zum Fertigungsauftrag gefunden."), Sprachtools.Translate("FA-Übersicht"),
                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
              }
            }
            // Even when no bars were found, the lists show the chosen order, with no bar selected.
            SetAuftragUndResBelegung(fs.SelectedID, bo);
          }
        }
        Plantafel_Activated(null, null);
      } else if (e.ClickedItem == this.tsÄndern) {
        buÄndern_Click(null, null);
      } else if (e.ClickedItem == this.tsDisponieren) {
        buDisponieren_Click(null, null);
      }
      // The buttons are updated after every toolbar action, because undo, redo, filter and
      // rescheduling change what is available.
      base.OnToolstripItemClick(e);
      UpdateButtons();
    }

    /// <summary>
    /// Opens a large material overview for the current order. Without an order, the button does
    /// nothing.
    /// </summary>
    private void buGroßansicht_Click (object sender, EventArgs e) {
      if (aktAuftrag != null) {
        Plantafel_Deactivate(null, null);
        using (MengenAuswertDialog mad = new MengenAuswertDialog(aktAuftrag)) {
          mad.ShowDialog(this);
        }
        Plantafel_Activated(null, null);
      }
    }

    /// <summary>
    /// Lets the user choose new resources and times for the selected own-work operation, then moves
    /// its setup and run bookings, logs the steps as one undo entry and saves the order.
    /// </summary>
    private void buÄndern_Click (object sender, EventArgs e) {
      TechnologiePosition tp = null;
      Eigenleistung el = null;
      // The selected row's order becomes the current order, reusing the scheduling order or the
      // cached one where the IDs match.
      if (this.tsÄndern.Enabled && lvArbeitsgänge.SelectedItems.Count > 0) {
        FertigungsauftragPositionZusammenfassung fapz = (FertigungsauftragPositionZusammenfassung)lvArbeitsgänge.SelectedItems[0].Tag;
        aktAuftragID = fapz.AuftragID;
        if (einplanAuftrag != null && einplanAuftrag.ID == aktAuftragID) {
          aktAuftrag = einplanAuftrag;
        } else if (aktAuftrag == null || aktAuftrag.ID != aktAuftragID) {
          aktAuftrag = new Fertigungsauftrag(aktAuftragID);
        }

        if (aktAuftrag != null) {
          // The technology position is looked up by the ID stored in the selected row.
          foreach (TechnologiePosition pos in aktAuftrag.Technologie.Positioncollection) {
            if (pos.ID == fapz.TechPosID) {
              tp = pos;
              break;
            }
          }
        }
      }
      // Only own-work positions can get new resources. Otherwise the button is switched off.
      if (tp != null && aktAuftrag != null && tp.CanEigenleistung) {
        try {
          // An ApplicationException from here up to the end of the dialog, outside the inner
          // transaction, is shown as a warning and ends the change.
          aktAuftrag.QueryEditmode();

          using (RessourcenTauschenDialog dialog = new RessourcenTauschenDialog(aktAuftrag, tp)) {
            this.Plantafel_Deactivate(null, null);
            if (dialog.ShowDialog(this) == DialogResult.OK) {
              try {
                // Everything from here to Commit runs in one database transaction. Any exception
                // rolls back all booking, log and order changes together.
                User.Current.Datenbankverbindung.BeginTransaction();

                tp.Arbeitsgang = null;
                el = tp.Arbeitsgang.Eigenleistung;

                // Existing setup and run bookings of the position are loaded by type. Either can
                // be missing, and both are created below when absent.
                Ressourcenbelegung rbRüst = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Rüst, tp.ID);
                Ressourcenbelegung rbDurchlauf = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Durchlauf, tp.ID);

                // When no setup booking exists, a zero-length one is created. Its colour is taken
                // from the run booking first, then from the order's colour, then from a new light
                // colour, with White meaning "not yet chosen".
                if (rbRüst == null) {
                  Color c = Color.White;
                  if (rbDurchlauf != null) {
                    c = rbDurchlauf.Farbe;
                  }
                  if (c == Color.White) {
                    c = Ressourcenbelegung.GetFarbe(aktAuftrag.ID);
                  }
                  if (c == Color.White) {
                    c = Hilfsklassen.FarbFactory.CreateHelleFarbe();
                  }
                  rbRüst = new Ressourcenbelegung(
                     aktAuftrag.ID,
                     tp.ID,
                     c,
                     Bearbeitungstyp.Rüst,
                     aktAuftrag.Fertigungsauftragtyp,
                     aktAuftrag.Status,
                     0);
                  rbRüst.DateVon = dialog.StartDatum;
                  // The new setup starts no later than an existing run booking, so setup never
                  // begins after the run it comes before.
                  if (rbDurchlauf != null && rbDurchlauf.DateVon < dialog.StartDatum) {
                    rbRüst.DateVon = rbDurchlauf.DateVon;
                  }
                  // A zero-length booking; its real duration comes from moving it afterwards.
                  rbRüst.DateBis = rbRüst.DateVon;
                  rbRüst.BezeichnungBauen(aktAuftrag, tp);
                  rbRüst.Save();
                }
                // A missing run booking is created with the colour of the setup booking, which now
                // always exists.
                if (rbDurchlauf == null) {
                  rbDurchlauf = new Ressourcenbelegung(
                    aktAuftrag.ID,
                    tp.ID,
                    rbRüst.Farbe,
                    Bearbeitungstyp.Durchlauf,
                    aktAuftrag.Fertigungsauftragtyp,
                    aktAuftrag.Status,
                    0);
                  rbDurchlauf.DateVon = dialog.StartDatum;
                  // The new run booking starts no earlier than the end of setup.
                  if (rbRüst != null && rbRüst.DateBis > dialog.StartDatum) {
                    rbDurchlauf.DateVon = rbRüst.DateBis;
                  }
                  rbDurchlauf.DateBis = rbDurchlauf.DateVon;
                  rbDurchlauf.BezeichnungBauen(aktAuftrag, tp);
                  rbDurchlauf.Save();
                }

                // Ressourcentausch jetzt erzeugen
                Int32[] neueRüstRessIDs = dialog.RessourcenHeaderIDsRüst;
                Int32[] neueDurchlaufRessIDs = dialog.RessourcenHeaderIDsDurchlauf;

                TechPosRessourcenBelegungZuordnung neuRüstZu = null;
                // A new assignment is built only when the chosen IDs differ from the booking's
                // current ones. null means the resources stay as they are.
                if (!rbRüst.RessourcenHeaderIDsIdentisch(neueRüstRessIDs)) {
                  neuRüstZu = new TechPosRessourcenBelegungZuordnung();
                  foreach (Int32 headerID in dialog.RessourcenHeaderIDsRüst) {
                    neuRüstZu.SetTechposResHeader(tp.ID, headerID, Bearbeitungstyp.Rüst);
                  }
                }

                TechPosRessourcenBelegungZuordnung neuDurchlaufZu = null;
                if (!rbDurchlauf.RessourcenHeaderIDsIdentisch(neueDurchlaufRessIDs)) {
                  neuDurchlaufZu = new TechPosRessourcenBelegungZuordnung();
                  foreach (Int32 headerID in dialog.RessourcenHeaderIDsDurchlauf) {
                    neuDurchlaufZu.SetTechposResHeader(tp.ID, headerID, Bearbeitungstyp.Durchlauf);
                  }
                }

                // The setup booking has to move if its start differs from the chosen start, if its
                // resources are reassigned, or if the setup time TS changes.
                Boolean rüstBelegungVerschobeb = (rbRüst.DateVon != dialog.StartDatum || neuRüstZu != null);
                rüstBelegungVerschobeb |= dialog.Zeitobjekt.TS != el.Zeitobjekt.TS;
                // The run booking follows the setup booking. It also moves on its own when its
                // resources change or when the labour or machine time changes.
                Boolean durchlaufBelegungVerschoben = (rüstBelegungVerschobeb || neuDurchlaufZu != null) |
                                                    (dialog.Zeitobjekt.TPLohn != el.Zeitobjekt.TPLohn | dialog.Zeitobjekt.TPMasch != el.Zeitobjekt.TPMasch);

                // Compares the dialog's time values with the stored ones. Only a difference writes
                // a log entry and saves the own-work record.
                Boolean eigenleistungGeändert = !el.Zeitobjekt.IsIdentical(dialog.Zeitobjekt);

                // Log!  
                if (eigenleistungGeändert) {
                  // The log entry is written before the values are overwritten, so it keeps both
                  // the old and the new time object.
                  UndoRedoLog.Log(new EigenleistungZeitobjektUndoRedo(el.Zeitobjekt, dialog.Zeitobjekt, tp.Arbeitsgang.ID), aktAuftrag.ID);
                  el.Zeitobjekt = dialog.Zeitobjekt;
                  el.Save();
                }

                if (rüstBelegungVerschobeb) {
                  planGround.RessourcenBelegungVerschieben(rbRüst, dialog.StartDatum, neuRüstZu, false, true);
                }

                // The bookings are reloaded after the setup move, because moving it can change its
                // end. The run booking is then placed at the new setup end.
                rbRüst = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Rüst, tp.ID);
                rbDurchlauf = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Durchlauf, tp.ID);

                if (durchlaufBelegungVerschoben) {
                  // The run is moved to start exactly at the reloaded end of the setup booking.
                  planGround.RessourcenBelegungVerschieben(rbDurchlauf, rbRüst.DateBis, neuDurchlaufZu, false, true);
                }

                // The count must equal the number of log entries written in this change, so
                // JoinUndo merges exactly those entries into one undo step. Example: moving setup
                // and run without a time change gives 2.
                int anzUndoRedo = 0;

                // Example: when only the run resources change, setup is not moved, the run is
                // moved and the times stay the same, so the count is 1.
                if (rüstBelegungVerschobeb) {
                  anzUndoRedo++; //BelegungsUndoRedo
                }

                if (durchlaufBelegungVerschoben) {
                  anzUndoRedo++; //BelegungsUndoRedo
                }

                if (eigenleistungGeändert) {
                  anzUndoRedo++; //EigenleistungZeitobjektUndoRedo
                }

                // Every move through RessourcenBelegungVerschieben and the time change counts as
                // one entry. If a new log call is added above, the counter must grow with it, or
                // undo will split or swallow steps.
                UndoRedoLog.JoinUndo(anzUndoRedo);

                // neue Liste der zu synchronisierenden Ressourcen bauen
                System.Collections.Generic.List<Int32> synchronResIDs = new System.Collections.Generic.List<int>();
                // Merges both ID lists without duplicates, keeping the first occurrence. Example:
                // [5, 7] and [7, 9] give [5, 7, 9].
                foreach (Int32 nri in neueRüstRessIDs) {
                  if (!synchronResIDs.Contains(nri)) {
                    synchronResIDs.Add(nri);
                  }
                }
                foreach (Int32 ndi in neueDurchlaufRessIDs) {
                  if (!synchronResIDs.Contains(ndi)) {
                    synchronResIDs.Add(ndi);
                  }
                }

                // fap finden
                FertigungsauftragPosition fap = aktAuftrag.FindFapByTechPosID(tp.ID);
                // The own-work record and the order position are brought in line with the new
                // resources before the order is saved inside the same transaction.
                el.GleicheGeänderteRessourcenAb(synchronResIDs);
                aktAuftrag.UpdateFertigungsauftragsPositionOnÄnderung(fap, tp, null);
                aktAuftrag.Save(false, false, false, false);
                User.Current.Datenbankverbindung.Commit();
              } catch (Exception ex) {
                User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(this, Sprachtools.Translate("Umplanung abgebrochen! {0}", ex.Message), Sprachtools.Translate("Ressourcen ändern"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
              }
              // The board and lists are reloaded whether the change succeeded or was rolled back,
              // so the display matches the database.
              Laden();
              lvArbeitsgänge.Tag = null;
              SetAuftragUndResBelegung(aktAuftrag.ID, aktBalkenObjekt);
              // Selects the changed operation's bars on the board again.
              buAuswahlFinden_Click(null, null);
            }
          }
        } catch (ApplicationException errorEx) {
          MessageBox.Show(this, errorEx.Message, Sprachtools.Translate("Ressourcen ändern"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        } finally {
          Plantafel_Activated(null, null);
          // The order being scheduled stays in edit mode, because the scheduling constructor owns
          // it. Only orders that were loaded here leave edit mode.
          if (aktAuftrag != einplanAuftrag) {
            aktAuftrag.LeaveEditmode();
          }
        }
      } else {
        // Without an own-work position, the change cannot run, so the button is disabled.
        tsÄndern.Enabled = false;
      }
    }

    /// <summary>
    /// Offers the orders whose disposition was lost by moving them for re-dispatch. The toolbar is
    /// refreshed afterwards, because the dialog can shrink that list.
    /// </summary>
    private void buDisponieren_Click (object sender, EventArgs e) {
      if (planGround.VerschobeneFertigungsaufträge.Count > 0) {

        Plantafel_Deactivate(null, null);
        using (DisponierbareFertigungsaufträgeDialog dialog = new DisponierbareFertigungsaufträgeDialog(planGround.VerschobeneFertigungsaufträge)) {
          dialog.ShowDialog(this);
        }
        Plantafel_Activated(null, null);
        UpdateButtons();
      }
    }

    /// <summary>
    /// The search goes from most to least specific: the booking on the selected resource, then the
    /// booking alone, then the order. The first hit wins. A miss on the first level reloads the
    /// board once.
    /// </summary>
    private void buAuswahlFinden_Click (object sender, EventArgs e) {
      aktBalkenObjekt = null;
      int ressourcenBelegungID = 0;
      int ressourcenHeaderID = 0;
      int fa_id = aktAuftragID;
      if (lvRessourcen.SelectedItems.Count > 0) {
        // The resource row Tag holds the header ID as an int.
        ressourcenHeaderID = (int)(lvRessourcen.SelectedItems[0].Tag);
      }
      if (lvArbeitsgänge.SelectedItems.Count > 0) {
        ressourcenBelegungID = ((FertigungsauftragPositionZusammenfassung)lvArbeitsgänge.SelectedItems[0].Tag).RessourcenbelegungID;
      }
      // A loaded current order takes precedence over aktAuftragID.
      if (aktAuftrag != null) {
        fa_id = aktAuftrag.ID;
      }

      if (ressourcenBelegungID > 0 && ressourcenHeaderID > 0) {
        aktBalkenObjekt = planGround.GotoRessource(ressourcenBelegungID, ressourcenHeaderID);
        if (aktBalkenObjekt == null) {
          // The reload rebuilds the bars, and SetAuftragUndResBelegung fills the lists again
          // before the second attempt.
          Laden();
          SetAuftragUndResBelegung(fa_id, null);
          aktBalkenObjekt = planGround.GotoRessource(ressourcenBelegungID, ressourcenHeaderID);
        }
        if (aktBalkenObjekt != null) {
          return;
        }
      }

      if (ressourcenBelegungID > 0) {
        aktBalkenObjekt = planGround.GotoRB(ressourcenBelegungID);
        if (aktBalkenObjekt != null) {
          return;
        }
      }

      if (fa_id > 0) {
        aktBalkenObjekt = planGround.GotoFA(aktAuftragID);
        if (aktBalkenObjekt != null) {
          return;
        }
      }

      // When no level finds a bar, the find and change buttons are disabled until another order is
      // chosen.
      buAuswahlFinden.Enabled = false;
      tsÄndern.Enabled = false;
      MessageBox.Show(this, Sprachtools.Translate("Auswahl nicht gefunden."), Sprachtools.Translate("Leitstand"),
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Handles the keys for refresh, new, redo and undo, and passes everything else to the base
    /// form.
    /// </summary>
    protected override bool ProcessCmdKey (ref Message msg, Keys keyData) {
      // The refresh key reloads the board with the current time axis and handles the key itself.
      if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Aktualisieren)) {
        Laden(zeitachsenModus);
        ÜbersichtGeladen = true;
        UpdateButtons();

        return true;
      }

      // Returning false leaves the "new" keys unhandled, because this window has no new-record
      // action.
      if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu) ||
          keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.GehezuNeu)) {
        return false;
      }

      // Undo and redo keys are not consumed, so the base form also sees them.
      if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Wiederherstellen)) {
        RedoChanges();
      }

      if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Rückgängig)) {
        UndoChanges();
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// The base form works on the scheduling order, and on null when the board was opened without
    /// one.
    /// </summary>
    protected override IDatensatz Datensatz {
      get => einplanAuftrag;
    }

    /// <summary>
    /// This is empty on purpose, so leaving edit mode automatically does not close the planning
    /// board.
    /// </summary>
    protected override void OnAutoLeaveEditmode () {
      //nicht schließen.
    }

    /// <summary>
    /// Uses the same rule as the first two lines of UpdateButtons, but refreshes only the undo and
    /// redo buttons.
    /// </summary>
    public void UpdateUndoRedoButtons () {
      tsUndo.Enabled = (ÜbersichtGeladen) && (UndoRedoLog.CanUndo);
      tsRedo.Enabled = (ÜbersichtGeladen) && (UndoRedoLog.CanRedo);
    }

    /// <summary>
    /// Clearing the list Tag forces the operations list to be rebuilt for the current order.
    /// </summary>
    internal void UpdateListviews () {
      lvArbeitsgänge.Tag = null;
      SetAuftragUndResBelegung(aktAuftragID, aktBalkenObjekt);
    }

    /// <summary>
    /// The board's focus flag is also toggled by hand around every modal dialog opened from this
    /// form.
    /// </summary>
    private void Plantafel_Activated (object sender, EventArgs e) => planGround.ParentWindowFocused = true;

    private void Plantafel_Deactivate (object sender, EventArgs e) => planGround.ParentWindowFocused = false;

    /// <summary>
    /// The handlers for the shift box and the absence radio buttons read the Enabled state set
    /// here, so they act only after a load.
    /// </summary>
    protected override void UpdateButtons () {
      this.tsUndo.Enabled = this.ÜbersichtGeladen && UndoRedoLog.CanUndo;
      this.tsRedo.Enabled = this.ÜbersichtGeladen && UndoRedoLog.CanRedo;

      this.tsDisponieren.Enabled = planGround.VerschobeneFertigungsaufträge.Count > 0;

      this.tsÜbersicht.Enabled = this.ÜbersichtGeladen;


      this.buGoto.Enabled = this.ÜbersichtGeladen;
      this.cbSchicht.Enabled = this.ÜbersichtGeladen;
      this.buAnfang.Enabled = this.ÜbersichtGeladen;
      this.buEnde.Enabled = this.ÜbersichtGeladen;
      this.buVor.Enabled = this.ÜbersichtGeladen;
      this.buZurück.Enabled = this.ÜbersichtGeladen;

      this.rbAbwAlle.Enabled = this.ÜbersichtGeladen;
      this.rbAbwZukunft.Enabled = this.ÜbersichtGeladen;
      this.rbAbwKein.Enabled = this.ÜbersichtGeladen;

      this.tsÄndern.Enabled = this.buÄndernEnabled;
    }

    #region Setter
    /// <summary>
    /// AuftragsID und Ressourcen des Arbeitsganges werden im Tafelpanel angezeigt
    /// </summary>
    internal void SetAuftragUndResBelegung (int faID, BalkenObjekt bo) {
      aktAuftragID = faID;
      aktBalkenObjekt = bo;
      // The lists are rebuilt only when the order changes. Setting Tag to null first, as
      // UpdateListviews and buÄndern_Click do, forces a rebuild for the same order, which is
      // needed after its bookings change in the database.
      if (lvArbeitsgänge.Tag == null || (int)lvArbeitsgänge.Tag != faID) {
        lvArbeitsgänge.Tag = faID;
        lvArbeitsgänge.Items.Clear();
        lvRessourcen.Items.Clear();

        // The six entries map in order to number, technology, start, end, customer and status.
        string[] basisFAStr = FertigungsauftragPositionZusammenfassung.GetFABasisInformationen(faID);

        tbFA.Text = basisFAStr[0];
        tbTech.Text = basisFAStr[1];
        tbFAvon.Text = basisFAStr[2];
        tbFAbis.Text = basisFAStr[3];
        tbKunde.Text = basisFAStr[4];
        tbFAstatus.Text = basisFAStr[5];
        volleNummer = tbFA.Text;

        // Order 0 clears the header fields and lists, and disables the search and change buttons.
        buAuswahlFinden.Enabled = (faID != 0);
        // This can only switch the change button off. The line at the end of the method computes
        // it again from the selection.
        tsÄndern.Enabled &= buAuswahlFinden.Enabled;

        if (faID == 0) {
          return;
        }

        System.Collections.ArrayList fapzs = FertigungsauftragPositionZusammenfassung.GetZusammenfassungByFA(faID);
        foreach (FertigungsauftragPositionZusammenfassung fapz in fapzs) {

          // The sub-item array has one entry per column, so every column index below exists.
          ListViewItem lvi = new ListViewItem(new string[lvArbeitsgänge.Columns.Count]);
          lvi.Tag = fapz;

          lvi.SubItems[chArbeitsgangnummer.Index].Text = fapz.AGNummer;
          lvi.SubItems[chArbeitsgang.Index].Text = fapz.AGBezeichnung;
          lvi.SubItems[chPos.Index].Text = fapz.Positionsnummer;
          // Example: a minimum of 2 decimal places gives the format "n2", which shows 1234.5 with
          // group separators and two decimals, following the current culture.
          lvi.SubItems[chSollmenge.Index].Text = fapz.Sollmenge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS.ToString());
          lvi.SubItems[chIstmenge.Index].Text = fapz.Istmenge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS.ToString());
          // The type column shows EL for own work and FL for other operations.
          lvi.SubItems[chEL.Index].Text = (fapz.CanEigen ? Sprachtools.Translate("EL") : Sprachtools.Translate("FL"));

          // A summary of type TA gets a setup suffix, and one of type TS gets a processing suffix.
          // NONE leaves the name unchanged.
          if (fapz.Bearbeitungstyp != FertigungsauftragPositionZusammenfassung.NONE) {
            if (fapz.Bearbeitungstyp == FertigungsauftragPositionZusammenfassung.TA) {
              lvi.SubItems[chArbeitsgang.Index].Text += " (" + Sprachtools.Translate("Rüsten") + ")";
            }
            if (fapz.Bearbeitungstyp == FertigungsauftragPositionZusammenfassung.TS) {
              lvi.SubItems[chArbeitsgang.Index].Text += " (" + Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten") + ")";
            }
          }
          // When there is no planned booking, the date from the scheduled operation is used. The
          // Tag keeps the DateTime for the buÄndernEnabled check.
          if (fapz.Von != DateTime.MinValue) {
            lvi.SubItems[chVon.Index].Text = fapz.Von.ToString();
            lvi.SubItems[chVon.Index].Tag = fapz.Von;
          } else if (fapz.VonTermAG != DateTime.MinValue) {
            lvi.SubItems[chVon.Index].Text = fapz.VonTermAG.ToString();
            lvi.SubItems[chVon.Index].Tag = fapz.VonTermAG;
          }

          if (fapz.Bis != DateTime.MinValue) {
            lvi.SubItems[chBis.Index].Text = fapz.Bis.ToString();
            lvi.SubItems[chBis.Index].Tag = fapz.Bis;
          } else if (fapz.VonTermAG != DateTime.MinValue) {
            lvi.SubItems[chBis.Index].Text = fapz.BisTermAG.ToString();
            lvi.SubItems[chBis.Index].Tag = fapz.BisTermAG;
          }

          // Operations done by others are grey and cannot be changed.
          if (!fapz.CanEigen) {
            // Mid-grey, RGB 144 in each channel.
            lvi.ForeColor = Color.FromArgb(144, 144, 144);
          }

          lvArbeitsgänge.Items.Add(lvi);
        }
      }
      // The row and resource of the selected bar are selected in the lists. The resource list is
      // filled by the selection change event of the operations list.
      if (aktBalkenObjekt != null) {
        // The matching row is found by booking ID. Selecting it fills the resource list before the
        // inner loop searches that list.
        foreach (ListViewItem lvi in lvArbeitsgänge.Items) {
          if (((FertigungsauftragPositionZusammenfassung)lvi.Tag).RessourcenbelegungID == aktBalkenObjekt.RessourcenBelegungsID) {
            lvi.Selected = true;
            lvi.EnsureVisible();
            foreach (ListViewItem lvi2 in lvRessourcen.Items) {
              if ((int)lvi2.Tag == aktBalkenObjekt.RessourcenHeaderID) {
                lvi2.Selected = true;
                lvi2.EnsureVisible();
                break;
              }
            }
            break;
          }
        }
      }
      // The material overview is reloaded in two cases: the material tab is showing with no order
      // loaded, or the cached order no longer matches aktAuftragID. Otherwise the loaded overview
      // is kept.
      if ((tabControl.SelectedTab == tabMaterialübersicht && aktAuftrag == null) ||
          (aktAuftrag != null && aktAuftrag.ID != aktAuftragID)) {
        ucMengen.Clear();
        if (aktAuftragID == 0) {
          aktAuftrag = null;
        } else {
          // Loading the order and its overview can take time, so a progress bar runs, and the
          // finally block always closes it.
          ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lade Materialübersicht..."));
          try {
            // The order being scheduled is reused instead of being reloaded, so its unsaved planning
            // state and edit mode are shared with the planning board.
            if (einplanAuftrag != null && aktAuftragID == einplanAuftrag.ID) {
              aktAuftrag = einplanAuftrag;
            } else {
              aktAuftrag = new Fertigungsauftrag(aktAuftragID);
            }
            // false, because the progress bar is already running here.
            MengenÜbersichtAnzeigen(false);
          } finally {
            ProgressDialogAsync.DisposeProgressbar();
          }
        }
      }
      // The large view is available only when an overview is loaded.
      buGroßansicht.Enabled = !ucMengen.IsCleared;
      tsÄndern.Enabled = buÄndernEnabled;
    }

    /// <summary>
    /// Fills the material control with the order's overview in the kind chosen by the checked radio
    /// button, optionally with its own progress bar.
    /// </summary>
    private void MengenÜbersichtAnzeigen (bool progressbar) {
      // The overview loads only when the material tab is showing, nothing is loaded yet, and an
      // order exists. The radio button handlers clear it first to force a new load.
      if (tabControl.SelectedTab == this.tabMaterialübersicht && ucMengen.IsCleared && aktAuftrag != null) {
        if (progressbar) {
          ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lade Materialübersicht..."));
        }
        if (rbStrukturstückliste.Checked) {
          ucMengen.FertigungsauftragAnzeigen(aktAuftrag, MengenAuswertArt.StrukturStückliste);
        } else if (rbMengenstückliste.Checked) {
          ucMengen.FertigungsauftragAnzeigen(aktAuftrag, MengenAuswertArt.MengenStückliste);
        } else if (rbLagerübersicht.Checked) {
          ucMengen.FertigungsauftragAnzeigen(aktAuftrag, MengenAuswertArt.LagerÜbersicht);
        } else if (rbLagerstrukturübersicht.Checked) {
          ucMengen.FertigungsauftragAnzeigen(aktAuftrag, MengenAuswertArt.LagerStrukturÜbersicht);
        }
        if (progressbar) {
          ProgressDialogAsync.DisposeProgressbar();
        }
      }
      buGroßansicht.Enabled = !ucMengen.IsCleared;
    }
    #endregion Setter

    /// <summary>
    /// Rebuilds the resource list for the booking of the first selected operation and refreshes the
    /// change button on every selection change.
    /// </summary>
    private void lvArbeitsgänge_SelectedIndexChanged (object sender, EventArgs e) {
      lvRessourcen.Items.Clear();
      tsÄndern.Enabled = buÄndernEnabled;

      if (lvArbeitsgänge.SelectedItems.Count == 0) {
        return;
      }

      // Resource summaries are loaded by the booking ID of the selected row.
      System.Collections.ArrayList rzs = RessZusammenfassung.GetRessZusammenfassung(((FertigungsauftragPositionZusammenfassung)lvArbeitsgänge.SelectedItems[0].Tag).RessourcenbelegungID);

      foreach (RessZusammenfassung rz in rzs) {
        ListViewItem lvi = new ListViewItem(new string[lvRessourcen.Columns.Count]);
        lvi.Tag = rz.RessourcenHeaderID;
        lvi.SubItems[chName.Index].Text = rz.Bezeichnung;
        lvi.SubItems[chRessource.Index].Text = rz.Nummer;
        // Resources that are not labour, such as machines or tools, are drawn in dark blue.
        if (rz.Strukturtyp != StrukturTyp.Arbeitskraft) {
          lvi.ForeColor = Color.DarkBlue;
        }
        lvRessourcen.Items.Add(lvi);
      }

      // Growing the width by one pixel and shrinking it back forces the list view to lay out
      // again, so the new rows and column sizes are painted right away. The net size does not
      // change.
      lvRessourcen.Size = new System.Drawing.Size(lvRessourcen.Size.Width + 1, lvRessourcen.Size.Height);
      lvRessourcen.Size = new System.Drawing.Size(lvRessourcen.Size.Width - 1, lvRessourcen.Size.Height);
    }

    /// <summary>
    /// Asks before closing when moved orders are waiting for re-dispatch. Answering no closes the
    /// window without re-dispatching.
    /// </summary>
    protected override void OnClosing (System.ComponentModel.CancelEventArgs e) {
      // If moved orders have lost their disposition, the user may choose to re-dispatch them.
      // Answering yes cancels closing and opens the dispatch dialog.
      if (planGround.VerschobeneFertigungsaufträge.Count > 0) {
        string text = "";
        if (planGround.VerschobeneFertigungsaufträge.Count == 1) {
          Fertigungsauftrag fa = planGround.VerschobeneFertigungsaufträge[0];
          text = Sprachtools.Translate("Sie haben einen bereits disponierten Fertigungsauftrag {0} verschoben und dessen Disposition gelöscht. Möchten Sie den verschobenen Auftrag neu disponieren?", fa.VolleNummer);
        } else {
          text = Sprachtools.Translate("Sie haben bereits disponierte Fertigungsaufträge verschoben und deren Disposition gelöscht. Möchten Sie die verschobenen Aufträge neu disponieren?");
        }
        if (MessageBox.Show(this, text, Sprachtools.Translate("Neu disponieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
          e.Cancel = true;
          buDisponieren_Click(null, null);
        }
      }

      // The base class runs in both cases, with Cancel already set when the user chose to
      // re-dispatch.
      base.OnClosing(e);
    }

    #region Vom Form Designer generierter Code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose (bool disposing) {
      if (disposing && components != null) {
        // components owns ilButton, which was created with this container.
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent () {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Plantafel));
      this.gbPlanGround = new System.Windows.Forms.GroupBox();
      this.planGround = new PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround();
      this.ilButton = new System.Windows.Forms.ImageList(this.components);
      this.rbKomplett = new System.Windows.Forms.RadioButton();
      this.rbEinzeln = new System.Windows.Forms.RadioButton();
      this.buEnde = new WindowsControlLibrary.BaseControls.ZephirButton();
      this.buVor = new WindowsControlLibrary.BaseControls.ZephirButton();
      this.buZurück = new WindowsControlLibrary.BaseControls.ZephirButton();
      this.buAnfang = new WindowsControlLibrary.BaseControls.ZephirButton();
      this.cbSchicht = new System.Windows.Forms.CheckBox();
      this.buGoto = new System.Windows.Forms.Button();
      this.dtGoto = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
      this.panel1 = new System.Windows.Forms.Panel();
      this.rbAbwZukunft = new System.Windows.Forms.RadioButton();
      this.rbAbwAlle = new System.Windows.Forms.RadioButton();
      this.rbAbwKein = new System.Windows.Forms.RadioButton();
      this.laWerkbereich = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dtZeitAb = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.rbQuartal = new System.Windows.Forms.RadioButton();
      this.rbAlle = new System.Windows.Forms.RadioButton();
      this.rbJahr = new System.Windows.Forms.RadioButton();
      this.rbDatum = new System.Windows.Forms.RadioButton();
      this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabAnzeige = new System.Windows.Forms.TabPage();
      this.laAnzeigeModus = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.cobAnzeigeModus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.ucWerkbereich = new PPS.Organisationseinheiten.OrganisationseinheitPicker();
      this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.tabPlanung = new System.Windows.Forms.TabPage();
      this.buAuftragSuchen = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
      this.tbFAstatus = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbFAbis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbFAvon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbKunde = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbTech = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbFA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.laVonBis_ = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laFAvon_ = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laTech_ = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laFA_ = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.buAuswahlFinden = new System.Windows.Forms.Button();
      this.lvRessourcen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chRessource = new System.Windows.Forms.ColumnHeader();
      this.chName = new System.Windows.Forms.ColumnHeader();
      this.lvArbeitsgänge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chPos = new System.Windows.Forms.ColumnHeader();
      this.chArbeitsgangnummer = new System.Windows.Forms.ColumnHeader();
      this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
      this.chVon = new System.Windows.Forms.ColumnHeader();
      this.chBis = new System.Windows.Forms.ColumnHeader();
      this.chSollmenge = new System.Windows.Forms.ColumnHeader();
      this.chIstmenge = new System.Windows.Forms.ColumnHeader();
      this.chEL = new System.Windows.Forms.ColumnHeader();
      this.tabMaterialübersicht = new System.Windows.Forms.TabPage();
      this.buGroßansicht = new System.Windows.Forms.Button();
      this.rbLagerstrukturübersicht = new System.Windows.Forms.RadioButton();
      this.rbLagerübersicht = new System.Windows.Forms.RadioButton();
      this.rbMengenstückliste = new System.Windows.Forms.RadioButton();
      this.rbStrukturstückliste = new System.Windows.Forms.RadioButton();
      this.tsLaden = new System.Windows.Forms.ToolStripSplitButton();
      this.miStundenansicht = new System.Windows.Forms.ToolStripMenuItem();
      this.miTagesansicht = new System.Windows.Forms.ToolStripMenuItem();
      this.miWochenansicht = new System.Windows.Forms.ToolStripMenuItem();
      this.miMonatsansicht = new System.Windows.Forms.ToolStripMenuItem();
      this.miJahresansicht = new System.Windows.Forms.ToolStripMenuItem();
      this.tsStundenansicht = new System.Windows.Forms.ToolStripButton();
      this.tsTagesansicht = new System.Windows.Forms.ToolStripButton();
      this.tsWochenansicht = new System.Windows.Forms.ToolStripButton();
      this.tsUndo = new System.Windows.Forms.ToolStripButton();
      this.tsRedo = new System.Windows.Forms.ToolStripButton();
      this.tsDisponieren = new System.Windows.Forms.ToolStripButton();
      this.tsFiltern = new System.Windows.Forms.ToolStripButton();
      this.tsÜbersicht = new System.Windows.Forms.ToolStripButton();
      this.tsÄndern = new System.Windows.Forms.ToolStripButton();
      this.gbPlanGround.SuspendLayout();
      this.panel1.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.tabAnzeige.SuspendLayout();
      this.panel2.SuspendLayout();
      this.tabPlanung.SuspendLayout();
      this.tabMaterialübersicht.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
      this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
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
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(317, 379);
      this.buErweitern.Size = new System.Drawing.Size(38, 25);
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(125, 379);
      this.buOK.Size = new System.Drawing.Size(86, 25);
      // 
      // gbPlanGround
      // 
      this.gbPlanGround.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gbPlanGround.Controls.Add(this.planGround);
      // The tab control starts at y 48 and is 152 high, so it ends at 200, where the board's group
      // box starts. 200 + 472 = 672 fits within the client height of 677.
      this.gbPlanGround.Location = new System.Drawing.Point(0, 200);
      this.gbPlanGround.Name = "gbPlanGround";
      this.gbPlanGround.Size = new System.Drawing.Size(1008, 472);
      this.gbPlanGround.TabIndex = 4;
      this.gbPlanGround.TabStop = false;
      this.gbPlanGround.Text = "Leitstand";
      // 
      // planGround
      // 
      this.planGround.Dock = System.Windows.Forms.DockStyle.Fill;
      this.planGround.Location = new System.Drawing.Point(3, 17);
      this.planGround.Name = "planGround";
      // The board starts out as focused. Plantafel_Deactivate and Plantafel_Activated change this
      // later.
      this.planGround.ParentWindowFocused = true;
      // Stays null until Init sets the back-reference to this form.
      this.planGround.Plantafel = null;
      this.planGround.Size = new System.Drawing.Size(1002, 452);
      this.planGround.TabIndex = 3;
      // The board's own default axis is hours. Every load passes the axis explicitly.
      this.planGround.ZeitAchsenModus = PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art.Stunde;
      // 
      // ilButton
      // 
      this.ilButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButton.ImageStream")));
      this.ilButton.TransparentColor = System.Drawing.Color.Transparent;
      this.ilButton.Images.SetKeyName(0, "Neu.gif");
      this.ilButton.Images.SetKeyName(1, "4.gif");
      this.ilButton.Images.SetKeyName(2, "5.gif");
      this.ilButton.Images.SetKeyName(3, "");
      this.ilButton.Images.SetKeyName(4, "");
      this.ilButton.Images.SetKeyName(5, "6.gif");
      this.ilButton.Images.SetKeyName(6, "");
      // 
      // rbKomplett
      // 
      this.rbKomplett.Location = new System.Drawing.Point(8, 30);
      this.rbKomplett.Name = "rbKomplett";
      this.rbKomplett.Size = new System.Drawing.Size(260, 17);
      this.rbKomplett.TabIndex = 3;
      this.rbKomplett.Text = "Fertigungsauftrag komplett verschieben";
      this.rbKomplett.CheckedChanged += new System.EventHandler(this.rbKomplett_CheckedChanged);
      // 
      // rbEinzeln
      // 
      this.rbEinzeln.Checked = true;
      this.rbEinzeln.Location = new System.Drawing.Point(8, 2);
      this.rbEinzeln.Name = "rbEinzeln";
      this.rbEinzeln.Size = new System.Drawing.Size(260, 17);
      this.rbEinzeln.TabIndex = 2;
      this.rbEinzeln.TabStop = true;
      this.rbEinzeln.Text = "Arbeitsgänge einzeln verschieben";
      this.rbEinzeln.CheckedChanged += new System.EventHandler(this.rbEinzeln_CheckedChanged);
      // 
      // buEnde
      // 
      this.buEnde.Enabled = false;
      this.buEnde.Image = ((System.Drawing.Image)(resources.GetObject("buEnde.Image")));
      this.buEnde.Location = new System.Drawing.Point(430, 88);
      this.buEnde.Name = "buEnde";
      this.buEnde.Size = new System.Drawing.Size(50, 32);
      this.buEnde.TabIndex = 11;
      this.toolTip.SetToolTip(this.buEnde, "Sprung bis zum Ende des Zeitstrahls");
      this.buEnde.Click += new System.EventHandler(this.buEnde_Click);
      // 
      // buVor
      // 
      this.buVor.Enabled = false;
      this.buVor.Image = ((System.Drawing.Image)(resources.GetObject("buVor.Image")));
      this.buVor.Location = new System.Drawing.Point(380, 88);
      this.buVor.Name = "buVor";
      this.buVor.Size = new System.Drawing.Size(50, 32);
      this.buVor.TabIndex = 10;
      this.buVor.Click += new System.EventHandler(this.buVor_Click);
      // 
      // buZurück
      // 
      this.buZurück.Enabled = false;
      this.buZurück.Image = ((System.Drawing.Image)(resources.GetObject("buZurück.Image")));
      this.buZurück.Location = new System.Drawing.Point(330, 88);
      this.buZurück.Name = "buZurück";
      this.buZurück.Size = new System.Drawing.Size(50, 32);
      this.buZurück.TabIndex = 9;
      this.buZurück.Click += new System.EventHandler(this.buZurück_Click);
      // 
      // buAnfang
      // 
      this.buAnfang.Enabled = false;
      this.buAnfang.Image = ((System.Drawing.Image)(resources.GetObject("buAnfang.Image")));
      this.buAnfang.Location = new System.Drawing.Point(280, 88);
      this.buAnfang.Name = "buAnfang";
      this.buAnfang.Size = new System.Drawing.Size(51, 32);
      this.buAnfang.TabIndex = 8;
      this.toolTip.SetToolTip(this.buAnfang, "Sprung bis zum Anfang des Zeitstrahls");
      this.buAnfang.Click += new System.EventHandler(this.buAnfang_Click);
      // 
      // cbSchicht
      // 
      this.cbSchicht.Enabled = false;
      this.cbSchicht.Location = new System.Drawing.Point(729, 29);
      this.cbSchicht.Name = "cbSchicht";
      this.cbSchicht.Size = new System.Drawing.Size(260, 20);
      this.cbSchicht.TabIndex = 18;
      this.cbSchicht.Text = "Schichtmodelle anzeigen";
      this.cbSchicht.CheckedChanged += new System.EventHandler(this.cbSchicht_CheckedChanged);
      // 
      // buGoto
      // 
      this.buGoto.Enabled = false;
      this.buGoto.Location = new System.Drawing.Point(280, 55);
      this.buGoto.Name = "buGoto";
      this.buGoto.Size = new System.Drawing.Size(72, 23);
      this.buGoto.TabIndex = 6;
      this.buGoto.Text = "Gehe zu....";
      this.buGoto.Click += new System.EventHandler(this.buGoto_Click);
      // 
      // dtGoto
      // 
      this.dtGoto.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
      this.dtGoto.CustomFormat = null;
      this.dtGoto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dtGoto.LeftAllign = false;
      this.dtGoto.Location = new System.Drawing.Point(360, 55);
      // Both date pickers accept dates from 1900 to 9999.
      this.dtGoto.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dtGoto.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dtGoto.Name = "dtGoto";
      this.dtGoto.Protected = false;
      this.dtGoto.Size = new System.Drawing.Size(120, 24);
      this.dtGoto.TabIndex = 7;
      this.dtGoto.TopAllign = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.rbAbwZukunft);
      this.panel1.Controls.Add(this.rbAbwAlle);
      this.panel1.Controls.Add(this.rbAbwKein);
      this.panel1.Location = new System.Drawing.Point(721, 50);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(271, 68);
      this.panel1.TabIndex = 19;
      // 
      // rbAbwZukunft
      // 
      this.rbAbwZukunft.Location = new System.Drawing.Point(8, 25);
      this.rbAbwZukunft.Name = "rbAbwZukunft";
      this.rbAbwZukunft.Size = new System.Drawing.Size(260, 20);
      this.rbAbwZukunft.TabIndex = 21;
      this.rbAbwZukunft.Text = "zukünftige Abwesenheiten anzeigen";
      this.rbAbwZukunft.CheckedChanged += new System.EventHandler(this.rbAbwZukunft_CheckedChanged);
      // 
      // rbAbwAlle
      // 
      this.rbAbwAlle.Location = new System.Drawing.Point(8, 48);
      this.rbAbwAlle.Name = "rbAbwAlle";
      this.rbAbwAlle.Size = new System.Drawing.Size(260, 20);
      this.rbAbwAlle.TabIndex = 22;
      this.rbAbwAlle.Text = "alle Abwesenheiten anzeigen";
      this.rbAbwAlle.CheckedChanged += new System.EventHandler(this.rbAbwAlle_CheckedChanged);
      // 
      // rbAbwKein
      // 
      this.rbAbwKein.Checked = true;
      this.rbAbwKein.Location = new System.Drawing.Point(8, 2);
      this.rbAbwKein.Name = "rbAbwKein";
      this.rbAbwKein.Size = new System.Drawing.Size(260, 20);
      this.rbAbwKein.TabIndex = 20;
      this.rbAbwKein.TabStop = true;
      this.rbAbwKein.Text = "alle Abwesenheiten ausblenden";
      this.rbAbwKein.CheckedChanged += new System.EventHandler(this.rbAbwKein_CheckedChanged);
      // 
      // laWerkbereich
      // 
      this.laWerkbereich.Location = new System.Drawing.Point(272, 4);
      this.laWerkbereich.Name = "laWerkbereich";
      this.laWerkbereich.Size = new System.Drawing.Size(208, 18);
      this.laWerkbereich.TabIndex = 19;
      this.laWerkbereich.Text = "Werkbereich";
      this.laWerkbereich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel1
      // 
      this.zephirLabel1.Location = new System.Drawing.Point(492, 5);
      this.zephirLabel1.Name = "zephirLabel1";
      this.zephirLabel1.Size = new System.Drawing.Size(221, 18);
      this.zephirLabel1.TabIndex = 20;
      this.zephirLabel1.Text = "Planungsobjekte";
      this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dtZeitAb
      // 
      this.dtZeitAb.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dtZeitAb.Location = new System.Drawing.Point(577, 52);
      this.dtZeitAb.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dtZeitAb.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dtZeitAb.Name = "dtZeitAb";
      this.dtZeitAb.Size = new System.Drawing.Size(88, 21);
      this.dtZeitAb.TabIndex = 14;
      this.dtZeitAb.Leave += new System.EventHandler(this.dtZeitAb_Leave);
      // 
      // rbQuartal
      // 
      this.rbQuartal.Location = new System.Drawing.Point(500, 75);
      this.rbQuartal.Name = "rbQuartal";
      this.rbQuartal.Size = new System.Drawing.Size(215, 20);
      this.rbQuartal.TabIndex = 16;
      this.rbQuartal.Text = "alle, jünger als 3 Monate";
      this.rbQuartal.CheckedChanged += new System.EventHandler(this.rbQuartal_CheckedChanged);
      // 
      // rbAlle
      // 
      this.rbAlle.Checked = true;
      this.rbAlle.Location = new System.Drawing.Point(500, 29);
      this.rbAlle.Name = "rbAlle";
      this.rbAlle.Size = new System.Drawing.Size(215, 20);
      this.rbAlle.TabIndex = 12;
      this.rbAlle.TabStop = true;
      this.rbAlle.Text = "alle";
      this.rbAlle.CheckedChanged += new System.EventHandler(this.rbAlle_CheckedChanged);
      // 
      // rbJahr
      // 
      this.rbJahr.Location = new System.Drawing.Point(500, 98);
      this.rbJahr.Name = "rbJahr";
      this.rbJahr.Size = new System.Drawing.Size(215, 20);
      this.rbJahr.TabIndex = 17;
      this.rbJahr.Text = "alle, jünger als 1 Jahr";
      this.rbJahr.CheckedChanged += new System.EventHandler(this.rbJahr_CheckedChanged);
      // 
      // rbDatum
      // 
      this.rbDatum.Location = new System.Drawing.Point(500, 52);
      this.rbDatum.Name = "rbDatum";
      this.rbDatum.Size = new System.Drawing.Size(71, 20);
      this.rbDatum.TabIndex = 13;
      this.rbDatum.Text = "alle ab";
      this.rbDatum.CheckedChanged += new System.EventHandler(this.rbDatum_CheckedChanged);
      // 
      // tabControl
      // 
      this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl.ControlGuid = new System.Guid("8126d643-7db5-48ff-9786-51284ecb8c1c");
      this.tabControl.Controls.Add(this.tabAnzeige);
      this.tabControl.Controls.Add(this.tabPlanung);
      this.tabControl.Controls.Add(this.tabMaterialübersicht);
      this.tabControl.Location = new System.Drawing.Point(0, 48);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(1006, 152);
      this.tabControl.TabIndex = 47;
      // A tab switch refreshes the selection, and a resize divides the width between the two
      // lists.
      this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
      this.tabControl.Resize += new System.EventHandler(this.tabControl_Resize);
      // 
      // tabAnzeige
      // 
      this.tabAnzeige.Controls.Add(this.laAnzeigeModus);
      this.tabAnzeige.Controls.Add(this.zephirLabel2);
      this.tabAnzeige.Controls.Add(this.cobAnzeigeModus);
      this.tabAnzeige.Controls.Add(this.ucWerkbereich);
      this.tabAnzeige.Controls.Add(this.buAnfang);
      this.tabAnzeige.Controls.Add(this.zephirLabel3);
      this.tabAnzeige.Controls.Add(this.cbSchicht);
      this.tabAnzeige.Controls.Add(this.rbDatum);
      this.tabAnzeige.Controls.Add(this.panel1);
      this.tabAnzeige.Controls.Add(this.panel2);
      this.tabAnzeige.Controls.Add(this.rbJahr);
      this.tabAnzeige.Controls.Add(this.laWerkbereich);
      this.tabAnzeige.Controls.Add(this.buZurück);
      this.tabAnzeige.Controls.Add(this.zephirLabel1);
      this.tabAnzeige.Controls.Add(this.rbAlle);
      this.tabAnzeige.Controls.Add(this.buEnde);
      this.tabAnzeige.Controls.Add(this.dtGoto);
      this.tabAnzeige.Controls.Add(this.buGoto);
      this.tabAnzeige.Controls.Add(this.rbQuartal);
      this.tabAnzeige.Controls.Add(this.dtZeitAb);
      this.tabAnzeige.Controls.Add(this.buVor);
      this.tabAnzeige.Location = new System.Drawing.Point(4, 24);
      this.tabAnzeige.Name = "tabAnzeige";
      this.tabAnzeige.Padding = new System.Windows.Forms.Padding(3);
      this.tabAnzeige.Size = new System.Drawing.Size(998, 124);
      this.tabAnzeige.TabIndex = 0;
      this.tabAnzeige.Text = "Anzeige";
      // 
      // laAnzeigeModus
      // 
      this.laAnzeigeModus.Location = new System.Drawing.Point(11, 88);
      this.laAnzeigeModus.Name = "laAnzeigeModus";
      this.laAnzeigeModus.Size = new System.Drawing.Size(102, 23);
      this.laAnzeigeModus.TabIndex = 26;
      this.laAnzeigeModus.Text = "Anzeigemodus";
      this.laAnzeigeModus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel2
      // 
      this.zephirLabel2.Location = new System.Drawing.Point(719, 5);
      this.zephirLabel2.Name = "zephirLabel2";
      this.zephirLabel2.Size = new System.Drawing.Size(270, 17);
      this.zephirLabel2.TabIndex = 23;
      this.zephirLabel2.Text = "Schichtmodelle und Abwesenheiten";
      this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cobAnzeigeModus
      // 
      this.cobAnzeigeModus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobAnzeigeModus.FormattingEnabled = true;
      this.cobAnzeigeModus.Location = new System.Drawing.Point(119, 88);
      this.cobAnzeigeModus.Name = "cobAnzeigeModus";
      this.cobAnzeigeModus.SelectedID = 0;
      this.cobAnzeigeModus.Size = new System.Drawing.Size(152, 23);
      this.cobAnzeigeModus.TabIndex = 25;
      // 
      // ucWerkbereich
      // 
      this.ucWerkbereich.Location = new System.Drawing.Point(280, 25);
      this.ucWerkbereich.Name = "ucWerkbereich";
      this.ucWerkbereich.Size = new System.Drawing.Size(200, 22);
      this.ucWerkbereich.TabIndex = 5;
      this.ucWerkbereich.TabStop = false;
      // 
      // zephirLabel3
      // 
      this.zephirLabel3.Location = new System.Drawing.Point(1, 3);
      this.zephirLabel3.Name = "zephirLabel3";
      this.zephirLabel3.Size = new System.Drawing.Size(248, 19);
      this.zephirLabel3.TabIndex = 24;
      this.zephirLabel3.Text = "Drag && Drop - Optionen";
      this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.rbKomplett);
      this.panel2.Controls.Add(this.rbEinzeln);
      this.panel2.Location = new System.Drawing.Point(6, 25);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(268, 54);
      this.panel2.TabIndex = 1;
      // 
      // tabPlanung
      // 
      this.tabPlanung.Controls.Add(this.buAuftragSuchen);
      this.tabPlanung.Controls.Add(this.tbFAstatus);
      this.tabPlanung.Controls.Add(this.tbFAbis);
      this.tabPlanung.Controls.Add(this.tbFAvon);
      this.tabPlanung.Controls.Add(this.tbKunde);
      this.tabPlanung.Controls.Add(this.tbTech);
      this.tabPlanung.Controls.Add(this.tbFA);
      this.tabPlanung.Controls.Add(this.laVonBis_);
      this.tabPlanung.Controls.Add(this.laFAvon_);
      this.tabPlanung.Controls.Add(this.laTech_);
      this.tabPlanung.Controls.Add(this.laFA_);
      this.tabPlanung.Controls.Add(this.buAuswahlFinden);
      this.tabPlanung.Controls.Add(this.lvRessourcen);
      this.tabPlanung.Controls.Add(this.lvArbeitsgänge);
      this.tabPlanung.Location = new System.Drawing.Point(4, 24);
      this.tabPlanung.Name = "tabPlanung";
      this.tabPlanung.Padding = new System.Windows.Forms.Padding(3);
      this.tabPlanung.Size = new System.Drawing.Size(998, 124);
      this.tabPlanung.TabIndex = 1;
      this.tabPlanung.Text = "Planung";
      // 
      // buAuftragSuchen
      // 
      this.buAuftragSuchen.Location = new System.Drawing.Point(148, 4);
      this.buAuftragSuchen.Name = "buAuftragSuchen";
      this.buAuftragSuchen.Size = new System.Drawing.Size(19, 21);
      this.buAuftragSuchen.TabIndex = 35;
      this.buAuftragSuchen.UseVisualStyleBackColor = true;
      this.buAuftragSuchen.Click += new System.EventHandler(this.buAuftragSuchen_Click);
      // 
      // tbFAstatus
      // 
      this.tbFAstatus.BackColor = System.Drawing.Color.Beige;
      this.tbFAstatus.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbFAstatus.Location = new System.Drawing.Point(166, 5);
      this.tbFAstatus.Name = "tbFAstatus";
      this.tbFAstatus.Protected = true;
      this.tbFAstatus.ReadOnly = true;
      this.tbFAstatus.Size = new System.Drawing.Size(159, 21);
      this.tbFAstatus.TabIndex = 34;
      this.tbFAstatus.TabStop = false;
      this.toolTip.SetToolTip(this.tbFAstatus, "Fertigungsauftrag oder -angebot");
      // 
      // tbFAbis
      // 
      this.tbFAbis.BackColor = System.Drawing.Color.Beige;
      this.tbFAbis.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbFAbis.Location = new System.Drawing.Point(166, 68);
      this.tbFAbis.Name = "tbFAbis";
      this.tbFAbis.Protected = true;
      this.tbFAbis.ReadOnly = true;
      this.tbFAbis.Size = new System.Drawing.Size(159, 21);
      this.tbFAbis.TabIndex = 33;
      this.tbFAbis.TabStop = false;
      this.toolTip.SetToolTip(this.tbFAbis, "geplantes Ende des Fertigungsauftrags");
      // 
      // tbFAvon
      // 
      this.tbFAvon.BackColor = System.Drawing.Color.Beige;
      this.tbFAvon.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbFAvon.Location = new System.Drawing.Point(54, 68);
      this.tbFAvon.Name = "tbFAvon";
      this.tbFAvon.Protected = true;
      this.tbFAvon.ReadOnly = true;
      this.tbFAvon.Size = new System.Drawing.Size(112, 21);
      this.tbFAvon.TabIndex = 32;
      this.tbFAvon.TabStop = false;
      this.toolTip.SetToolTip(this.tbFAvon, "geplanter Anfang des Fertigungsauftrags");
      // 
      // tbKunde
      // 
      this.tbKunde.BackColor = System.Drawing.Color.Beige;
      this.tbKunde.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbKunde.Location = new System.Drawing.Point(54, 47);
      this.tbKunde.Name = "tbKunde";
      this.tbKunde.Protected = true;
      this.tbKunde.ReadOnly = true;
      this.tbKunde.Size = new System.Drawing.Size(271, 21);
      this.tbKunde.TabIndex = 31;
      this.tbKunde.TabStop = false;
      this.toolTip.SetToolTip(this.tbKunde, "Kunde(n) für den Fertigungsauftrag");
      // 
      // tbTech
      // 
      this.tbTech.BackColor = System.Drawing.Color.Beige;
      this.tbTech.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbTech.Location = new System.Drawing.Point(54, 26);
      this.tbTech.Name = "tbTech";
      this.tbTech.Protected = true;
      this.tbTech.ReadOnly = true;
      this.tbTech.Size = new System.Drawing.Size(271, 21);
      this.tbTech.TabIndex = 30;
      this.tbTech.TabStop = false;
      this.toolTip.SetToolTip(this.tbTech, "Technologienummer und -bezeichnung");
      // 
      // tbFA
      // 
      this.tbFA.BackColor = System.Drawing.SystemColors.Window;
      this.tbFA.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbFA.Location = new System.Drawing.Point(54, 5);
      this.tbFA.Name = "tbFA";
      this.tbFA.Size = new System.Drawing.Size(94, 21);
      this.tbFA.TabIndex = 29;
      this.toolTip.SetToolTip(this.tbFA, "Fertigungsauftrag oder -angebot");
      this.tbFA.Leave += new System.EventHandler(this.tbFA_Leave);
      // 
      // laVonBis_
      // 
      this.laVonBis_.Location = new System.Drawing.Point(4, 69);
      this.laVonBis_.Name = "laVonBis_";
      this.laVonBis_.Size = new System.Drawing.Size(48, 20);
      this.laVonBis_.TabIndex = 23;
      this.laVonBis_.Text = "Zeit";
      this.laVonBis_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.toolTip.SetToolTip(this.laVonBis_, "Anfang und Ende des Fertigungsauftrags");
      // 
      // laFAvon_
      // 
      this.laFAvon_.Location = new System.Drawing.Point(4, 48);
      this.laFAvon_.Name = "laFAvon_";
      this.laFAvon_.Size = new System.Drawing.Size(48, 20);
      this.laFAvon_.TabIndex = 22;
      this.laFAvon_.Text = "Kunde";
      this.laFAvon_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laTech_
      // 
      this.laTech_.Location = new System.Drawing.Point(4, 27);
      this.laTech_.Name = "laTech_";
      this.laTech_.Size = new System.Drawing.Size(48, 20);
      this.laTech_.TabIndex = 21;
      this.laTech_.Text = "Tech.";
      this.laTech_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laFA_
      // 
      this.laFA_.Location = new System.Drawing.Point(4, 6);
      this.laFA_.Name = "laFA_";
      this.laFA_.Size = new System.Drawing.Size(48, 20);
      this.laFA_.TabIndex = 20;
      this.laFA_.Text = "FA";
      this.laFA_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // buAuswahlFinden
      // 
      this.buAuswahlFinden.Enabled = false;
      this.buAuswahlFinden.Location = new System.Drawing.Point(54, 96);
      this.buAuswahlFinden.Name = "buAuswahlFinden";
      this.buAuswahlFinden.Size = new System.Drawing.Size(271, 24);
      this.buAuswahlFinden.TabIndex = 1;
      this.buAuswahlFinden.Text = "Arbeitsgang / Fertigungsauftrag finden";
      this.toolTip.SetToolTip(this.buAuswahlFinden, "zeigt ausgewählten Arbeitsgang in der grafischen Übersicht");
      this.buAuswahlFinden.Click += new System.EventHandler(this.buAuswahlFinden_Click);
      // 
      // lvRessourcen
      // 
      this.lvRessourcen.AllowColumnReorder = true;
      this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
      this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chRessource,
            this.chName});
      this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvRessourcen.FullRowSelect = true;
      this.lvRessourcen.GridLines = true;
      this.lvRessourcen.HideSelection = false;
      this.lvRessourcen.Location = new System.Drawing.Point(684, 4);
      this.lvRessourcen.Name = "lvRessourcen";
      this.lvRessourcen.Protected = false;
      this.lvRessourcen.Size = new System.Drawing.Size(308, 116);
      this.lvRessourcen.SpalteAnpassen = true;
      // Both arrays have one entry per column, 2 for resources and 8 for operations.
      this.lvRessourcen.SpaltenGeschützt = new int[2];
      this.lvRessourcen.TabIndex = 5;
      this.lvRessourcen.UseCompatibleStateImageBehavior = false;
      this.lvRessourcen.View = System.Windows.Forms.View.Details;
      // 
      // chRessource
      // 
      this.chRessource.Text = "Ressource";
      this.chRessource.Width = 113;
      // 
      // chName
      // 
      this.chName.Text = "Name / Bezeichnung";
      this.chName.Width = 175;
      // 
      // lvArbeitsgänge
      // 
      this.lvArbeitsgänge.AllowColumnReorder = true;
      this.lvArbeitsgänge.BackColor = System.Drawing.SystemColors.Window;
      this.lvArbeitsgänge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chArbeitsgangnummer,
            this.chArbeitsgang,
            this.chVon,
            this.chBis,
            this.chSollmenge,
            this.chIstmenge,
            this.chEL});
      this.lvArbeitsgänge.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvArbeitsgänge.FullRowSelect = true;
      this.lvArbeitsgänge.GridLines = true;
      this.lvArbeitsgänge.HideSelection = false;
      this.lvArbeitsgänge.Location = new System.Drawing.Point(331, 4);
      this.lvArbeitsgänge.Name = "lvArbeitsgänge";
      this.lvArbeitsgänge.Protected = false;
      this.lvArbeitsgänge.Size = new System.Drawing.Size(347, 116);
      this.lvArbeitsgänge.SpalteAnpassen = true;
      this.lvArbeitsgänge.SpaltenGeschützt = new int[8];
      this.lvArbeitsgänge.TabIndex = 4;
      this.lvArbeitsgänge.UseCompatibleStateImageBehavior = false;
      this.lvArbeitsgänge.View = System.Windows.Forms.View.Details;
      // The selection change fills the resource list and switches the change button.
      this.lvArbeitsgänge.SelectedIndexChanged += new System.EventHandler(this.lvArbeitsgänge_SelectedIndexChanged);
      // 
      // chPos
      // 
      this.chPos.Text = "Pos.";
      this.chPos.Width = 50;
      // 
      // chArbeitsgangnummer
      // 
      this.chArbeitsgangnummer.Text = "Nr.";
      this.chArbeitsgangnummer.Width = 80;
      // 
      // chArbeitsgang
      // 
      this.chArbeitsgang.Text = "Arbeitsgang";
      this.chArbeitsgang.Width = 200;
      // 
      // chVon
      // 
      this.chVon.Text = "von";
      this.chVon.Width = 100;
      // 
      // chBis
      // 
      this.chBis.Text = "bis";
      this.chBis.Width = 100;
      // 
      // chSollmenge
      // 
      this.chSollmenge.Text = "Sollmenge";
      this.chSollmenge.Width = 120;
      // 
      // chIstmenge
      // 
      this.chIstmenge.Text = "Istmenge";
      this.chIstmenge.Width = 120;
      // 
      // chEL
      // 
      this.chEL.Text = "Typ";
      this.chEL.Width = 50;
      // 
      // tabMaterialübersicht
      // 
      this.tabMaterialübersicht.Controls.Add(this.buGroßansicht);
      this.tabMaterialübersicht.Controls.Add(this.rbLagerstrukturübersicht);
      this.tabMaterialübersicht.Controls.Add(this.rbLagerübersicht);
      this.tabMaterialübersicht.Controls.Add(this.rbMengenstückliste);
      this.tabMaterialübersicht.Controls.Add(this.rbStrukturstückliste);
      this.tabMaterialübersicht.Location = new System.Drawing.Point(4, 24);
      this.tabMaterialübersicht.Name = "tabMaterialübersicht";
      this.tabMaterialübersicht.Size = new System.Drawing.Size(998, 124);
      this.tabMaterialübersicht.TabIndex = 2;
      this.tabMaterialübersicht.Text = "Mengenübersicht FA";
      // 
      // buGroßansicht
      // 
      this.buGroßansicht.Enabled = false;
      this.buGroßansicht.Location = new System.Drawing.Point(4, 96);
      this.buGroßansicht.Name = "buGroßansicht";
      this.buGroßansicht.Size = new System.Drawing.Size(148, 24);
      this.buGroßansicht.TabIndex = 6;
      this.buGroßansicht.Text = "Großansicht";
      this.buGroßansicht.Click += new System.EventHandler(this.buGroßansicht_Click);
      // 
      // rbLagerstrukturübersicht
      // 
      this.rbLagerstrukturübersicht.Location = new System.Drawing.Point(8, 71);
      this.rbLagerstrukturübersicht.Name = "rbLagerstrukturübersicht";
      this.rbLagerstrukturübersicht.Size = new System.Drawing.Size(267, 20);
      this.rbLagerstrukturübersicht.TabIndex = 5;
      this.rbLagerstrukturübersicht.Text = "Lagerstrukturübersicht";
      this.rbLagerstrukturübersicht.CheckedChanged += new System.EventHandler(this.rbLagerstrukturübersicht_CheckedChanged);
      // 
      // rbLagerübersicht
      // 
      this.rbLagerübersicht.Location = new System.Drawing.Point(8, 49);
      this.rbLagerübersicht.Name = "rbLagerübersicht";
      this.rbLagerübersicht.Size = new System.Drawing.Size(267, 23);
      this.rbLagerübersicht.TabIndex = 4;
      this.rbLagerübersicht.Text = "Lagerübersicht";
      this.rbLagerübersicht.CheckedChanged += new System.EventHandler(this.rbLagerübersicht_CheckedChanged);
      // 
      // rbMengenstückliste
      // 
      this.rbMengenstückliste.Location = new System.Drawing.Point(8, 28);
      this.rbMengenstückliste.Name = "rbMengenstückliste";
      this.rbMengenstückliste.Size = new System.Drawing.Size(267, 24);
      this.rbMengenstückliste.TabIndex = 3;
      this.rbMengenstückliste.Text = "Mengenstückliste";
      this.rbMengenstückliste.CheckedChanged += new System.EventHandler(this.rbMengenstückliste_CheckedChanged);
      // 
      // rbStrukturstückliste
      // 
      this.rbStrukturstückliste.Checked = true;
      this.rbStrukturstückliste.Location = new System.Drawing.Point(8, 8);
      this.rbStrukturstückliste.Name = "rbStrukturstückliste";
      this.rbStrukturstückliste.Size = new System.Drawing.Size(267, 24);
      this.rbStrukturstückliste.TabIndex = 2;
      this.rbStrukturstückliste.TabStop = true;
      this.rbStrukturstückliste.Text = "Strukturstückliste";
      this.rbStrukturstückliste.CheckedChanged += new System.EventHandler(this.rbStrukturstückliste_CheckedChanged);
      // 
      // tsLaden
      // 
      this.tsLaden.AutoSize = false;
      // The month and year items get no Click handler, and Init also disables them.
      this.tsLaden.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miStundenansicht,
            this.miTagesansicht,
            this.miWochenansicht,
            this.miMonatsansicht,
            this.miJahresansicht});
      this.tsLaden.Image = ((System.Drawing.Image)(resources.GetObject("tsLaden.Image")));
      this.tsLaden.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsLaden.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsLaden.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsLaden.Name = "tsLaden";
      this.tsLaden.Size = new System.Drawing.Size(81, 36);
      this.tsLaden.Text = "Laden";
      this.tsLaden.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsLaden.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsLaden.ToolTipText = "Lädt die Ressourcenplanung";
      // 
      // miStundenansicht
      // 
      this.miStundenansicht.Name = "miStundenansicht";
      this.miStundenansicht.Size = new System.Drawing.Size(156, 22);
      this.miStundenansicht.Text = "Stundenansicht";
      this.miStundenansicht.Click += new System.EventHandler(this.miStundenansicht_Click);
      // 
      // miTagesansicht
      // 
      this.miTagesansicht.Name = "miTagesansicht";
      this.miTagesansicht.Size = new System.Drawing.Size(156, 22);
      this.miTagesansicht.Text = "Tagesansicht";
      this.miTagesansicht.Click += new System.EventHandler(this.miTagesansicht_Click);
      // 
      // miWochenansicht
      // 
      this.miWochenansicht.Name = "miWochenansicht";
      this.miWochenansicht.Size = new System.Drawing.Size(156, 22);
      this.miWochenansicht.Text = "Wochenansicht";
      this.miWochenansicht.Click += new System.EventHandler(this.miWochenansicht_Click);
      // 
      // miMonatsansicht
      // 
      this.miMonatsansicht.Name = "miMonatsansicht";
      this.miMonatsansicht.Size = new System.Drawing.Size(156, 22);
      this.miMonatsansicht.Text = "Monatsansicht";
      // 
      // miJahresansicht
      // 
      this.miJahresansicht.Name = "miJahresansicht";
      this.miJahresansicht.Size = new System.Drawing.Size(156, 22);
      this.miJahresansicht.Text = "Jahresansicht";
      // 
      // tsStundenansicht
      // 
      this.tsStundenansicht.AutoSize = false;
      this.tsStundenansicht.Image = ((System.Drawing.Image)(resources.GetObject("tsStundenansicht.Image")));
      this.tsStundenansicht.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsStundenansicht.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsStundenansicht.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsStundenansicht.Name = "tsStundenansicht";
      this.tsStundenansicht.Size = new System.Drawing.Size(70, 36);
      this.tsStundenansicht.Text = "Stundenansicht";
      this.tsStundenansicht.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsStundenansicht.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsStundenansicht.ToolTipText = "Lädt die Ressourcenplanung in der Stundenansicht";
      // This button and the matching view menu item share one handler.
      this.tsStundenansicht.Click += new System.EventHandler(this.miStundenansicht_Click);
      // 
      // tsTagesansicht
      // 
      this.tsTagesansicht.AutoSize = false;
      this.tsTagesansicht.Image = ((System.Drawing.Image)(resources.GetObject("tsTagesansicht.Image")));
      this.tsTagesansicht.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsTagesansicht.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsTagesansicht.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsTagesansicht.Name = "tsTagesansicht";
      this.tsTagesansicht.Size = new System.Drawing.Size(70, 36);
      this.tsTagesansicht.Text = "Tagesansicht";
      this.tsTagesansicht.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsTagesansicht.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsTagesansicht.ToolTipText = "Lädt die Ressourcenplanung in der Tagesansicht";
      this.tsTagesansicht.Click += new System.EventHandler(this.miTagesansicht_Click);
      // 
      // tsWochenansicht
      // 
      this.tsWochenansicht.AutoSize = false;
      this.tsWochenansicht.Image = ((System.Drawing.Image)(resources.GetObject("tsWochenansicht.Image")));
      this.tsWochenansicht.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsWochenansicht.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsWochenansicht.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsWochenansicht.Name = "tsWochenansicht";
      this.tsWochenansicht.Size = new System.Drawing.Size(70, 36);
      this.tsWochenansicht.Text = "Wochenansicht";
      this.tsWochenansicht.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsWochenansicht.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsWochenansicht.ToolTipText = "Lädt die Ressourcenplanung in der Wochenansicht";
      this.tsWochenansicht.Click += new System.EventHandler(this.miWochenansicht_Click);
      // 
      // tsUndo
      // 
      this.tsUndo.AutoSize = false;
      this.tsUndo.Image = ((System.Drawing.Image)(resources.GetObject("tsUndo.Image")));
      this.tsUndo.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsUndo.Name = "tsUndo";
      this.tsUndo.Size = new System.Drawing.Size(70, 36);
      this.tsUndo.Text = "Rückg.";
      this.tsUndo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsUndo.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsUndo.ToolTipText = "Macht die letzte Änderung bzw. das letzte Redo rückgängig - Strg.+Z";
      // 
      // tsRedo
      // 
      this.tsRedo.AutoSize = false;
      this.tsRedo.Image = ((System.Drawing.Image)(resources.GetObject("tsRedo.Image")));
      this.tsRedo.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsRedo.Name = "tsRedo";
      this.tsRedo.Size = new System.Drawing.Size(70, 36);
      this.tsRedo.Text = "Wiederh.";
      this.tsRedo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsRedo.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsRedo.ToolTipText = "Macht das letzte Undo rückgängig - Strg.+Y";
      // 
      // tsDisponieren
      // 
      this.tsDisponieren.AutoSize = false;
      this.tsDisponieren.Image = ((System.Drawing.Image)(resources.GetObject("tsDisponieren.Image")));
      this.tsDisponieren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsDisponieren.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsDisponieren.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsDisponieren.Name = "tsDisponieren";
      this.tsDisponieren.Size = new System.Drawing.Size(70, 36);
      this.tsDisponieren.Text = "Dispon.";
      this.tsDisponieren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsDisponieren.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsDisponieren.ToolTipText = "Verschobene Aufträge neu disponieren";
      // 
      // tsFiltern
      // 
      this.tsFiltern.AutoSize = false;
      this.tsFiltern.Image = ((System.Drawing.Image)(resources.GetObject("tsFiltern.Image")));
      this.tsFiltern.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsFiltern.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsFiltern.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsFiltern.Name = "tsFiltern";
      this.tsFiltern.Size = new System.Drawing.Size(70, 36);
      this.tsFiltern.Text = "Filter";
      this.tsFiltern.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsFiltern.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsFiltern.ToolTipText = "Filtert die angezeigten Ressourcen nach selbst gewählten Kriterien";
      // 
      // tsÜbersicht
      // 
      this.tsÜbersicht.AutoSize = false;
      this.tsÜbersicht.Image = ((System.Drawing.Image)(resources.GetObject("tsÜbersicht.Image")));
      this.tsÜbersicht.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsÜbersicht.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsÜbersicht.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsÜbersicht.Name = "tsÜbersicht";
      this.tsÜbersicht.Size = new System.Drawing.Size(70, 36);
      this.tsÜbersicht.Text = "FA-Liste";
      this.tsÜbersicht.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsÜbersicht.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsÜbersicht.ToolTipText = "Übersicht über eingeplante Fertigungsaufträge \nund Suche von eingeplanten Fertig" +
    "ungsaufträge";
      // 
      // tsÄndern
      // 
      this.tsÄndern.AutoSize = false;
      this.tsÄndern.Image = ((System.Drawing.Image)(resources.GetObject("tsÄndern.Image")));
      this.tsÄndern.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsÄndern.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsÄndern.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsÄndern.Name = "tsÄndern";
      this.tsÄndern.Size = new System.Drawing.Size(70, 36);
      this.tsÄndern.Text = "Ressource";
      this.tsÄndern.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsÄndern.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      this.tsÄndern.ToolTipText = "Erlaubt die Zuweisung der Ressourcen des Arbeitsganges zu ändern";
      // 
      // Plantafel
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(1008, 677);
      this.Controls.Add(this.gbPlanGround);
      this.Controls.Add(this.tabControl);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "Plantafel";
      this.Text = "Leitstand";
      // Each call moves the control to the front, so the last one called ends up on top. Stacking
      // order from front to back: buAbbrechen, buOK, buErweitern, gbPlanGround, tabControl.
      this.Controls.SetChildIndex(this.tabControl, 0);
      this.Controls.SetChildIndex(this.gbPlanGround, 0);
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.gbPlanGround.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.tabAnzeige.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.tabPlanung.ResumeLayout(false);
      this.tabPlanung.PerformLayout();
      this.tabMaterialübersicht.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
