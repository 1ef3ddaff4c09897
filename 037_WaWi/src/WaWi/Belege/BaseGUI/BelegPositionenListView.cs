/*
 * Shows the positions of a business document (IBeleg) as list view rows, and lays text positions
 * and serial/batch number lines over the grid as child controls that follow the scroll offset.
 * FillListview builds one item per position through UpdateListViewItem and inserts an empty
 * placeholder row under each position whose serial or batch numbers are listed. UpdateControls
 * then places the overlay controls for the rows currently in view, and scrolling, key and drag
 * handlers call it again. SetAktuellerBeleg shows or hides columns for the document type before
 * filling. Drag-and-drop and Ctrl+Plus/Minus reorder positionsCollection, renumber the document
 * and refill the list.
 */
using WindowsControlLibrary;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;

using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;


using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Serials;
using WaWi.Belege.WaWiEinrichtung;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

using Artikelstamm = WaWi.Artikel.Artikelstamm;

namespace WaWi.Belege.BaseGUI {

 [DesignerCategory("Form")]
 public partial class BelegPositionenListView : ZephirListView {

  /// <summary>
  /// Placeholder text appended to shortened overlay text; also written into quantity cells whose
  /// value is suppressed for the document type.
  /// </summary>
  public static readonly string              Marker = "…";

  /// <summary>
  /// Document whose positions are displayed; set by FillListview and SetAktuellerBeleg and read by
  /// the drag, mouse and key handlers.
  /// </summary>
  protected IBeleg                           beleg;
  /// <summary>
  /// Target document set through SetÜberführungszielBeleg; while it is non-null, text positions get
  /// check boxes instead of labels.
  /// </summary>
  protected IBeleg                           zielBeleg;

  /// <summary>
  /// Three flags per document type, read by UpdateListViewItem: index 0 allows a value in the
  /// Warenrest column, index 1 in the Rechnungsrest column, index 2 in the Retouremenge column. An
  /// entry made with new bool[3] is all false, so all three cells show Marker. A type missing from
  /// the table is treated as all true.
  /// </summary>
  protected static ZDictionary<BelegTyp, bool[]> dictVisiFilter = new ZDictionary<BelegTyp, bool[]>  {
  { BelegTyp.Bestellung,    new bool[] { true,        true,       true }},
  { BelegTyp.Anlieferungsbestätigung, new bool[] { true, true,    false }},
  { BelegTyp.EK_Angebot,    new bool[3] },
  { BelegTyp.EK_Auftrag,    new bool[] { true,        true,       true }},
  { BelegTyp.WA_Wareneingang, new bool[3] },
  { BelegTyp.Lieferschein,  new bool[] { true,        false,      true }},
  { BelegTyp.Retourelieferschein,  new bool[] { true, false,      true }},
  { BelegTyp.Auftrag,       new bool[] { true,        true,       true }},
  { BelegTyp.VK_Anfrage,    new bool[3] },
  { BelegTyp.Serviceauftrag,  new bool[] { false,     true,       true }},
  { BelegTyp.AG_Rechnung,   new bool[] { true,        false,      true }},
  { BelegTyp.Rücklagerungsauftrag,    new bool[] { true,  true,   true }},
  { BelegTyp.Kommissionierschein,  new bool[3] },
  { BelegTyp.Einkaufsretoure,  new bool[3] },
  { BelegTyp.Retourebestätigung,  new bool[] { false, true,       true }},
  { BelegTyp.VK_Angebot,    new bool[3] },
  { BelegTyp.EK_Anfrage,    new bool[3] },
  { BelegTyp.VA_Warenausgang,  new bool[3] },
  { BelegTyp.Inventurliste,    new bool[] { true,      false,     false }},
  { BelegTyp.Rechnung,      new bool[] { true,        false,      true }},
  { BelegTyp.Retourenauftrag,  new bool[] { true,     false,      false }},
  { BelegTyp.Einkaufsrechnung,  new bool[] { true,    false,      true }},
  { BelegTyp.AnlieferungEK, new bool[] { true,        false,      false }},
  { BelegTyp.Auslagerungsschein,    new bool[] { true,    false,  false }},
  { BelegTyp.Einlagerungsschein,    new bool[] { true,   false,   false }},
  { BelegTyp.Umlagerungsbestätigung,  new bool[3] },
  { BelegTyp.Packliste,     new bool[3] },
  { BelegTyp.Umlagerungsschein,  new bool[3] },
  { BelegTyp.Versandschein,  new bool[3] },
  { BelegTyp.Auslagerungsbestätigung,    new bool[] { false, true, false }},
  { BelegTyp.Retourerechnung,  new bool[] { true,     true,       true }},
  { BelegTyp.Einkaufsretourerechnung,  new bool[] { true, true,   true }},
  { BelegTyp.Einlagerungsbestätigung,    new bool[] { true, true, true }},
  { BelegTyp.AG_Retoure,    new bool[] { true,        true,       false }},
  { BelegTyp.Serie,         new bool[] { true,        true,       false }},
 };

  /// <summary>
  /// Hint shown next to the pointer during a drag; hidden on drop, on drag leave and after
  /// Verschieben.
  /// </summary>
  private ToolTip                            posNummer         = new ToolTip();
  /// <summary>
  /// Hover hint for the type area of article rows, set and cleared by OnMouseMove.
  /// </summary>
  private ToolTip                            toolTip           = new ToolTip();
  /// <summary>
  /// Overlay control currently drawn in highlight colours; its colours are reset before another
  /// control is highlighted.
  /// </summary>
  protected Control                          lastItem;
  /// <summary>
  /// Together with strOldtext, remembers the row and text of the last hover hint so the tooltip is
  /// only set again when either changes; -1 and "" mean no hint.
  /// </summary>
  protected int                              iOldIndex         = -1;
  protected string                           strOldtext        = "";
  /// <summary>
  /// Serial/batch labels keyed by display row; rebuilt on every fill and UpdateControls pass after
  /// LabelsNichtSchichtbar has disposed the old ones.
  /// </summary>
  protected ZDictionary<int, ZephirLabel>    serienNrLabel     = new ZDictionary<int, ZephirLabel>();
  /// <summary>
  /// Controls shown by the previous UpdateControls pass; any control left here after the current
  /// pass is hidden.
  /// </summary>
  protected ZDictionary<ITextPosition, Control> visibleLabels  = new ZDictionary<ITextPosition, Control>();
  /// <summary>
  /// Controls placed in the current pass; UpdateLabel adds to it and UpdateControls swaps it into
  /// visibleLabels at the end.
  /// </summary>
  protected ZDictionary<ITextPosition, Control> newVisibleLabels = new ZDictionary<ITextPosition, Control>();
  /// <summary>
  /// One overlay control per text position, created lazily by EnsureLabelInitialized and kept until
  /// ClearAllItems.
  /// </summary>
  protected ZDictionary<ITextPosition, Control> labelPositionsZuordnung = new ZDictionary<ITextPosition, Control>();

  /// <summary>
  /// Last pointer location handled by OnMouseMove; a move event at the same location is ignored. A
  /// negative X is treated as no previous point.
  /// </summary>
  protected System.Drawing.Point             oldMousePoint     = new System.Drawing.Point(-2147450880);
  /// <summary>
  /// Only ever enlarged: OnSizeChanged stores the size when width or height grows.
  /// </summary>
  protected Size                             oldSize;
  /// <summary>
  /// Database date read once in the constructor; due dates and delivery reminders are compared
  /// against it for as long as the control exists.
  /// </summary>
  protected DateTime                         currentDate;
  /// <summary>
  /// When true, the Retouremenge and Warenrest cells show the remaining percentage and quantity of
  /// a partial invoice.
  /// </summary>
  protected bool                             abschlagsModus;
  /// <summary>
  /// True only inside ClearAllItems, so an UpdateControls call triggered by the clearing returns at
  /// once.
  /// </summary>
  protected bool                             isClearing;
  /// <summary>
  /// Passed to the column editor in Spalten_Anpassen.
  /// </summary>
  protected bool                             isVerkaufsbelegelistview;
  /// <summary>
  /// Flag of the last fill, so UpdateControls skips fully transferred positions in the same way
  /// FillListview did.
  /// </summary>
  protected bool                             überführteAusblenden;

  /// <summary>
  /// Scroll offset at the last drag-scroll; Scroll relays the overlays only when the offset
  /// differs.
  /// </summary>
  private int                                letzteScrollposition;
  /// <summary>
  /// Days before the delivery deadline at which LiefererinnerungAnzeigen starts reporting; read in
  /// SetAktuellerBeleg.
  /// </summary>
  protected int                              liefererinnerungVorFrist;
  private int                                vorletzteScrollposition;
  /// <summary>
  /// Counts DragOver events so Scroll acts only on every third one.
  /// </summary>
  protected short                            ScrollCounter = 0;

  /// <summary>
  /// Positions in display order, without placeholder rows; every index computation in this class
  /// starts from it.
  /// </summary>
  public PosViewCollectionEx                 positionsCollection = null;

  private System.ComponentModel.IContainer components = null;

  private ColumnHeader chPos;
  protected ColumnHeader chArt;
  public ColumnHeader chArtikelNr;
  public ColumnHeader chKundenartikelnummer;
  private ColumnHeader chBez1;
  public ColumnHeader chÜberführungsmenge;
  public ColumnHeader chPositionsmenge;
  private ColumnHeader chEinheit;
  private ColumnHeader chEPreis;
  private ColumnHeader chVPreis;
  private ColumnHeader chEntspricht;
  private ColumnHeader chRabatt;
  private ColumnHeader chGPreis;
  private ColumnHeader chBez2;
  private ColumnHeader chProjektNr;
  protected System.Windows.Forms.ColumnHeader chWarenrestMenge;
  private ColumnHeader chLieferadresse;
  private ColumnHeader chRohertrag;
  private ColumnHeader chMarge;
  private ImageList imageList;
  private ColumnHeader chKostenstelle;
  private ColumnHeader chKostenträger;
  private ColumnHeader chSteuerschlüssel;
  private ColumnHeader chFiBuKonto;
  private ColumnHeader chSammelKonto;
  protected ColumnHeader chRetoureMenge;
  protected ColumnHeader chRechnungsrestMenge;
  private ColumnHeader chArtikelNr2;
  private ColumnHeader chLager;
  private ColumnHeader chZeichnungsnummer;
  private ColumnHeader chVersion;
  private ColumnHeader chBestellnummer;
  private ColumnHeader chTeilsummenzugehörigkeit;
  public ColumnHeader chLiefertermin;
  public ColumnHeader chBestTermin;
  private ColumnHeader chRetourePosition;
  private ColumnHeader chPositionIstÜberführt;
  private ColumnHeader chTechNr;

  /// <summary>
  /// Sets click styles and builds the designer columns. Without a current user it returns before
  /// column types, the row colouring switch and currentDate are set.
  /// </summary>
  public BelegPositionenListView() {
   SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
   InitializeComponent();

   if (User.Current == null)
    return;

   EnableColorListView = true;

   // Indexed by column index; columns not assigned here keep the enum's default value.
   ZephirColumnTypes[] types = new ZephirColumnTypes[Columns.Count];
   types[chPos.Index]                = ZephirColumnTypes.Identifier;
   types[chEPreis.Index]             = ZephirColumnTypes.NumberCommaSeperated;
   types[chVPreis.Index]             = ZephirColumnTypes.NumberCommaSeperated;
   types[chGPreis.Index]             = ZephirColumnTypes.NumberCommaSeperated;
   types[chMarge.Index]              = ZephirColumnTypes.NumberCommaSeperated;
   types[chÜberführungsmenge.Index]  = ZephirColumnTypes.NumberCommaSeperated;
   types[chPositionsmenge.Index]     = ZephirColumnTypes.NumberCommaSeperated;
   types[chRabatt.Index]             = ZephirColumnTypes.NumberCommaSeperated;
   types[chRechnungsrestMenge.Index] = ZephirColumnTypes.NumberCommaSeperated;
   types[chRetoureMenge.Index]       = ZephirColumnTypes.NumberCommaSeperated;
   types[chRohertrag.Index]          = ZephirColumnTypes.NumberCommaSeperated;
   types[chLiefertermin.Index]       = ZephirColumnTypes.Date;
   types[chBestTermin.Index]         = ZephirColumnTypes.Date;

   SetColumnTypes(types);
   HeaderStyle = ColumnHeaderStyle.Nonclickable;

   chWarenrestMenge.Name               = "chWarenrestMenge";

   chRetoureMenge.Name                 = "chRetoureMenge";
   
   if (User.Current != null)
    currentDate = User.Current.Datenbankverbindung.GetDate();
   
   // Scroll runs on DragOver in addition to the OnDragOver override, so the list auto-scrolls
   // while something is dragged over its edges.
   DragOver += new DragEventHandler(Scroll);
  }

  /// <summary>
  /// Read by OnDragDrop to compare the document IDs of the source and target lists.
  /// </summary>
  public IBeleg Beleg {
   get { return beleg; }
  }

  public bool IsVerkaufsbelegelistview {
   get { return isVerkaufsbelegelistview; }
   set { isVerkaufsbelegelistview = value; }
  }

  /// <summary>
  /// A transfer target is set; decides the kind of control EnsureLabelInitialized creates.
  /// </summary>
  private bool Überführungsmodus {
   get { return zielBeleg != null; }
  }
  
  /// <summary>
  /// Index der Überführungsmengenspalte
  /// </summary>
  
  public int SpaltenIndexMenge {
   get { return chÜberführungsmenge.Index; }
  }

  /// <summary>
  /// Index der Rechnungsrestmengenspalte
  /// </summary>

  public int SpaltenIndexRechnungsMenge {
   get { return chRechnungsrestMenge.Index; }
  }
  
  /// <summary>
  /// Index der Typspalte
  /// </summary>
  
  public int SpaltenIndexTyp {
   get { return chArt.Index; }
  }

  /// <summary>
  /// Index der Warenmengenspalte
  /// </summary>

  public int SpaltenIndexWarenMenge {
   get { return chWarenrestMenge.Index; }
  }

  /// <summary>
  /// Fits a text into about the list view's width minus 10 pixels. Text of 50 characters or fewer
  /// is set unmeasured. Longer text is first cut to 200 characters plus Marker; then each pass that
  /// measures too wide drops the last 10 characters and appends Marker, a net loss of 9. Example:
  /// 300 characters become 201, then 192, 183 and so on, until the text fits or is no longer than
  /// 50 characters. A measuring error is swallowed and the current text is set.
  /// </summary>
  void AnzeigeText(Control C, string Text) {
   try {
    while (Text.Length > 50) {
     if (Text.Length > 200)
      Text = Text.Substring(0, 200) + Marker;

     Size größe;
     using (Graphics G = C.CreateGraphics())
      größe = G.MeasureString(Text, C.Font).ToSize();

     // Measured against this list view's width, not the control's, because overlay controls span
     // the client width.
     if (größe.Width <= Width - 10) {
      C.Text = Text;
      return;
     }
     Text = Text.Substring(0, Text.Length - 10) + Marker;
    }
   } catch { }
   C.Text = Text;

  }

  /// <summary>
  /// Entfernt alle Items und Labels aus der Darstellung
  /// </summary>

  public virtual void ClearAllItems() {
   // isClearing stops UpdateControls while items go away; Controls.Clear removes every overlay,
   // and both dictionaries are emptied so EnsureLabelInitialized builds new controls on the next
   // fill.
   isClearing = true;
   BeginUpdate();
   Items.Clear();
   Controls.Clear();

   labelPositionsZuordnung.Clear();
   visibleLabels.Clear();

   EndUpdate();
   isClearing = false;
  }


  /// <summary>
  /// Befüllt die Listview anhand des BelegPosition-Objekts und des BelegPosition-Anzeigemodus
  /// </summary>

  public ListViewItem CreateItem(IPosition Position, bool Loading) {
   // One empty sub-item per column, so later code can index SubItems by any column's Index.
   ListViewItem item = new ListViewItem(new string[Columns.Count]);
   item.Tag = Position;

   if (Position is SuperPosition)
    item.BackColor = Color.Aquamarine;

   return item;
  }

  /// <summary>
  /// Empty is routed to ClearAllItems so overlays go with the items.
  /// </summary>
  public override void Empty() {
   ClearAllItems();
  }

  /// <summary>
  /// Creates the overlay for a text position at most once: a check box in transfer mode, otherwise
  /// a label whose mouse handlers forward clicks, double clicks and drags to the list. The control
  /// gets the client width and one row height minus a pixel, goes into both dictionaries with the
  /// position as Tag, and is placed at the current scroll offset through UpdateLabel.
  /// </summary>
  private void EnsureLabelInitialized(int Idx, ITextPosition Tpos) {
   Control L = labelPositionsZuordnung[Tpos];
   // No control is stored for this text position yet, so one is created.
   if (L == null) {
    if (Überführungsmodus) {
     CheckBox cb = new CheckBox();
     cb.CheckedChanged += new EventHandler(cb_CheckedChanged);
     cb.Click += new EventHandler(cb_Click);
     L = cb;
    } else {
     L = new ZephirLabel() { FixedSize = true };

     L.MouseDown += new MouseEventHandler(Label_MouseDown);
     L.MouseMove += new MouseEventHandler(Label_MouseMove);
     L.DoubleClick += new EventHandler(Label_DoubleClick);
    }
    // One pixel shorter than a row so the grid line below stays visible.
    L.Size = new Size(ClientSize.Width, ItemHeight - 1);
    Controls.Add(L);
    visibleLabels[Tpos] = L;
    L.Tag = Tpos;
    labelPositionsZuordnung.Add(Tpos, L);
    UpdateLabel(Idx, Tpos, ScrollBarOffsetY());
   }
  }

  /// <summary>
  /// Befüllt die ListView anhand eines Belegs
  /// </summary>

  public void FillListview(IBeleg Beleg) { FillListview(Beleg, false); }

  /// <summary>
  /// Fills with transferred positions shown and the previous selection restored.
  /// </summary>
  public virtual void FillListview(IBeleg Beleg, bool ProzessAnzeigen) {
   FillListview(Beleg, ProzessAnzeigen, false, true);
  }

  public virtual void FillListview(IBeleg Beleg, bool ProzessAnzeigen, bool ÜberführteAusblenden, bool SelektiertesItemWiederFokussieren) {
   // Wraps the document's positions in a new view collection with argument 0; this replaces
   // positionsCollection for every fill that goes through this overload.
   FillListview(Beleg, new PosViewCollectionEx(Beleg.Positionen, 0), ProzessAnzeigen, ÜberführteAusblenden, SelektiertesItemWiederFokussieren);
  }

  /// <summary>
  /// Rebuilds all rows. Serial labels are discarded, the document's version lock is held for the
  /// fill, and cost centre and tax key lookups are cached. Each position becomes an item through
  /// UpdateListViewItem, followed by a placeholder row when its serial/batch numbers are listed.
  /// The selected position is found again by Tag, and in finally the lock is restored, the overlays
  /// are laid out and the caches are switched off.
  /// </summary>
  public virtual void FillListview(IBeleg Beleg, PosViewCollectionEx Positionen, bool ProzessAnzeigen, bool ÜberführteAusblenden, bool SelektiertesItemWiederFokussieren) {
   if (Beleg == null)
    return;

   // Manual numbering makes the position column editable text; otherwise it is an identifier
   // column.
   if ((Beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0)
    GetColumnTypes()[chPos.Index] = ZephirColumnTypes.TextInput;
   else
    GetColumnTypes()[chPos.Index] = ZephirColumnTypes.Identifier;

   LabelsNichtSchichtbar();
   serienNrLabel.Clear();

   // The previous lock state is kept so finally restores it rather than unlocking a lock held by
   // the caller.
   bool backupVersionLock = Beleg.Belegcontroller.VersionLock;
   überführteAusblenden = ÜberführteAusblenden;
   // Scroll offset before Items.Clear; labels are placed and the overlays laid out against this
   // value.
   int position = ScrollBarOffsetY();

   try {
    Beleg.Belegcontroller.VersionLock = true;

    // The position object, not the row index, is remembered because rows shift when the list is
    // rebuilt.
    object selectedObject = null;
     if (SelectedItems != null && SelectedItems.Count > 0)  {
         selectedObject = SelectedItems[0].Tag;
     }

    Kostenstelle.CacheDataFromDB_Kostenstelle = true;
    Steuerschlüssel.CacheDataFromDB = true;

    // The progress dialog is only shown for 250 or more positions; the same test in finally closes
    // it.
    if (ProzessAnzeigen && Positionen.Count >= 250)
     ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Beleg wird geladen."));

    this.beleg = Beleg;
    this.positionsCollection = Positionen;
    Items.Clear();

    //Gibt an wie viele Chargen- oder Seriennummer-Items eingefügt wurden
    int Counter = 0;

    for (int i = 0; i < Positionen.Count; ++i) {
     ListViewItem Lvi = new ListViewItem(new string[Columns.Count]);

     // A false result (null position or hidden transferred position) adds no row, so Counter is
     // decremented to keep later text-position indices in line with the rows actually added.
     // Example: A with listed serials, then hidden B, then text T: after A Counter is 1, B brings
     // it to 0, and T gets index 2 + 0 = 2, directly below A's placeholder.
     if (!UpdateListViewItem(Lvi, Positionen[i], Counter, ÜberführteAusblenden)) {
      Counter--;
      continue;
     }

     Items.AddOptimiert(Lvi);

     IArtikelPosition Ap = Lvi.Tag as IArtikelPosition;
     if (Ap != null) {
      if (Ap.IstSuperPosition) {
       Lvi.BackColor = Color.LightSkyBlue;
       Lvi.UseItemStyleForSubItems = true;
      }

      // A placeholder row is added when serial or batch numbers are kept for stock and sale, or
      // for sale only in a sales document; UpdateListViewItem adds "!" to the type for the same
      // cases.
      if (Ap.SerienNrVerwOhneArtikelLaden == Artikelstamm.SerienNrVerw.LagerPlusVerkauf ||
          Ap.ChargenNrVerwOhneArtikelLaden == Artikelstamm.ChargenNrVerw.LagerPlusVerkauf ||
          (BelegTypen.IsVerkaufbeleg(this.beleg.BelegTyp) && (
             Ap.SerienNrVerwOhneArtikelLaden == Artikelstamm.SerienNrVerw.Verkauf ||
             Ap.ChargenNrVerwOhneArtikelLaden == Artikelstamm.ChargenNrVerw.Verkauf))
         ) {
       ++Counter;
       ListViewItem platzhalter = new ListViewItem();
       // Counter is already incremented, so the label lands on the row right under the article:
       // article at index 0 with Counter 1 gives row 1.
       this.Labelbauen(Ap, Counter, 0, position);
       Items.AddOptimiert(platzhalter);
      }
     }
    }

    // AddOptimiert and ShowAddedListViewItems are used as a pair; the latter runs once after all
    // rows are added.
    Items.ShowAddedListViewItems();

    if (SelektiertesItemWiederFokussieren && selectedObject != null) {
     ListViewItem item = FindByTag(selectedObject);
     if (item != null) {
      item.Selected = true;
      item.Focused = true;
     }
    }

   } catch (Exception Ex) {
    ZephirEvents.Notification(Ex.Message);
   } finally {
    Beleg.Belegcontroller.VersionLock = backupVersionLock;
    // When transferred positions are hidden, the overlay layout is not run at the end of the fill.
    if (!ÜberführteAusblenden)
     UpdateControls(position);

    if (ProzessAnzeigen && Positionen.Count >= 250)
     ProgressDialogAsync.DisposeProgressbar();

    Kostenstelle.CacheDataFromDB_Kostenstelle = false;
    Steuerschlüssel.CacheDataFromDB = false;
   }
  }

  /// <summary>
  /// Returns null when no overlay exists yet for this text position.
  /// </summary>
  protected Control GetLabelFromPosition(ITextPosition Tpos) {
   return labelPositionsZuordnung[Tpos];
  }

  /// <summary>
  /// Creates the overlay at the given row first if it is missing.
  /// </summary>
  protected Control GetLabelFromPosition(ITextPosition Tpos, int Index) {
   EnsureLabelInitialized(Index, Tpos);
   return labelPositionsZuordnung[Tpos];
  }

  /// <summary>
  /// Used for the hover hint. Overdue means the confirmed due date (or, without it, the due date)
  /// lies before currentDate, the document is a Bestellung or Auftrag, and the quantity is not
  /// fully invoiced (invoice documents) or not fully transferred (all others). FälligkeitsDatum
  /// must be set even when a confirmed date exists. UpdateListViewItem applies the same test for
  /// its icon.
  /// </summary>
  bool IsFällig(IArtikelPosition Ap) {
   ZephirDate Datum = Ap.bestFälligkeitsDatum == null ? Ap.FälligkeitsDatum : Ap.bestFälligkeitsDatum;

   if (Ap.FälligkeitsDatum != null) {
    if (currentDate > Datum.Date) {
     if (Ap.Beleg.BelegTyp == BelegTyp.Bestellung ||
         Ap.Beleg.BelegTyp == BelegTyp.Auftrag) {
      if ((BelegTypen.IsRechnungsbeleg(Ap.Beleg.BelegTyp) && Ap.Menge != Ap.InRechnung) ||
          (!BelegTypen.IsRechnungsbeleg(Ap.Beleg.BelegTyp) && Ap.Menge != Ap.AbgerufeneMenge))
       return true;
     }
    }
   }
   return false;
  }

  /// <summary>
  /// Creates one new label with the serial/batch text of Ap and adds it to the list's controls.
  /// Text wider than the client area is replaced by a fixed translated hint. The row is the
  /// collection index plus Counter minus hidden transferred positions, and y is HeaderHeight plus
  /// (row − pos) row heights. Example: index 4, Counter 2, one hidden, pos 3 give row 5 and y =
  /// HeaderHeight + 2 × ItemHeight. Rows above the scroll offset are hidden.
  /// </summary>
  public void Labelbauen(IArtikelPosition Ap, int Counter, int ÜberführtePositionen, int pos) {
   ZephirLabel serNrLabel = new ZephirLabel();
   serNrLabel.FixedSize = true;
   serNrLabel.Size = new Size(ClientSize.Width, (ItemHeight) - 1);

   Controls.Add(serNrLabel);

   string LabelText = Stringbauen(Ap);

   using (Graphics G = this.CreateGraphics()) {
    Size size = G.MeasureString(LabelText, this.Font).ToSize();

    if (size.Width > ClientSize.Width)
     LabelText = "▼ " + Sprachtools.Translate("Nummernobjekte in der Artikelposition sichtbar.");
   }

   serNrLabel.Text = LabelText;
   int Posx = 0;
   int Index = positionsCollection.IndexOf(Ap) + Counter - ÜberführtePositionen;
   int Posy = HeaderHeight + (Index - pos) * ItemHeight;

   if (serNrLabel != null) {
    if (Posy >= HeaderHeight) {
     serNrLabel.Location = new Point(Posx, Posy);
     serNrLabel.Visible = true;
    }
    else
     serNrLabel.Visible = false;

    // Stored by row so LabelsNichtSchichtbar can dispose it before the next layout pass.
    serienNrLabel.Add(Index, serNrLabel);
   }
  }

  /// <summary>
  /// Hides, removes and disposes every serial/batch label; callers clear serienNrLabel right after.
  /// </summary>
  private void LabelsNichtSchichtbar() {
   foreach (ZephirLabel lbl in serienNrLabel.Values) {
    lbl.Visible = false;
    Controls.Remove(lbl);
    lbl.Dispose();
   }
  }

  /// <summary>
  /// Delivery reminder, only for an open Bestellung or AnlieferungEK. The date is the confirmed due
  /// date, otherwise the mapped delivery deadline. The reminder applies when currentDate plus
  /// liefererinnerungVorFrist days reaches that date and the quantity is not fully transferred.
  /// Example: today the 10th, 3 days, deadline the 12th: the 13th ≥ the 12th, so it is shown. The
  /// type test uses this list's document, not the position's.
  /// </summary>
  bool LiefererinnerungAnzeigen(IArtikelPosition Pos) {
   ZephirDate Datum = Pos.bestFälligkeitsDatum == null ? Pos.MappedLieferfrist : Pos.bestFälligkeitsDatum;

   if (Beleg.BelegTyp == BelegTyp.Bestellung || Beleg.BelegTyp == BelegTyp.AnlieferungEK) {
    if (Datum != null) {
     if (!Beleg.VorgangAbgeschlossen) {
      if (Util.AddDays(currentDate, liefererinnerungVorFrist) >= Datum.Date) {
       return (Pos.Menge != Pos.AbgerufeneMenge);

      }
     }
    }
   }
   return false;
  }

  /// <summary>
  /// True for stock-managed positions with an open quantity in a Bestellung or EK_Angebot; the
  /// hover hint then asks how much is deliverable.
  /// </summary>
  bool MaxLiefermengeAnzeigen(IArtikelPosition Ap) {
   if (Beleg.BelegTyp == BelegTyp.Bestellung || Beleg.BelegTyp == BelegTyp.EK_Angebot) {
    if (Ap.Bestandsführung) {
     return Ap.Menge != Ap.AbgerufeneMenge;
    }
   }
   return false;
  }

  /// <summary>
  /// Overridable text for the quantity column.
  /// </summary>
  protected virtual string Positionsmengenanzeige(IArtikelPosition Pos) {
   return Format.Menge(Pos.Menge);
  }

  /// <summary>
  /// Overridable text for the transfer quantity column; in transfer mode the check boxes set this
  /// value to 1 or 0.
  /// </summary>
  protected virtual string Überführungsmengenanzeige(IArtikelPosition Pos) {
   return Format.Menge(Pos.TempÜberführungsMenge);
  }

  public override void Refresh() {
   base.Refresh();
  }

  /// <summary>
  /// Before any document is set the column count is not yet known, so only a repaint is done;
  /// otherwise the current document is filled again.
  /// </summary>
  public void RefreshItems() {
   if (this.beleg == null) {   // ist nur initial null, dann ist die Spaltenzahl noch unbekannt
    Refresh();
    return;
   }

   FillListview(this.beleg, false);
  }

  /// <summary>
  /// Setzt den aktuellen Beleg
  /// </summary>
  public void SetAktuellerBeleg(IBeleg Beleg) {
   BelegTyp Typ = Beleg.BelegTyp;
   this.beleg = Beleg;
   this.positionsCollection = new PosViewCollectionEx(Beleg.Positionen, 1);
   this.ClearAllItems();
   int Ausgegraut;
   // Margin, gross profit and customer article number appear only in sales documents.
   if (BelegTypen.IsVerkaufbeleg(Typ)) {
    ShowColumn(chMarge);
    ShowColumn(chRohertrag);
    ShowColumn(this.chKundenartikelnummer);
    Ausgegraut = 0;
   } else {
    HideColumn(chMarge);
    HideColumn(chRohertrag);
    HideColumn(this.chKundenartikelnummer);
    Ausgegraut = 1;
   }

   SpaltenGeschützt[chMarge.Index] = Ausgegraut;
   SpaltenGeschützt[chRohertrag.Index] = Ausgegraut;
   SpaltenGeschützt[chKundenartikelnummer.Index] = Ausgegraut;

   // The confirmed-date column is shown only for the four listed order types.
   if (Typ == BelegTyp.Auftrag || Typ == BelegTyp.Kundenauftrag || Typ == BelegTyp.EK_Auftrag || Typ == BelegTyp.Bestellung) {
    ShowColumn(chBestTermin);
    SpaltenGeschützt[chBestTermin.Index] = 0;
   } else {
    HideColumn(chBestTermin);
    SpaltenGeschützt[chBestTermin.Index] = 1;
   }

   // The invoice remainder column is shown only for types that are not invoice, main or
   // return-order documents and not one of the four listed types.
   if ((!BelegTypen.IsRechnungsbeleg(Typ)) && (!BelegTypen.IsHauptbeleg(Typ)) && (!BelegTypen.IstRetoureauftrag(Typ)) &&
            Typ != BelegTyp.EK_Angebot && Typ != BelegTyp.VK_Angebot && Typ != BelegTyp.Bestellung && Typ != BelegTyp.Kundenauftrag) {
    ShowColumn(chRechnungsrestMenge);
    SpaltenGeschützt[chRechnungsrestMenge.Index] = 0;
   } else {
    HideColumn(chRechnungsrestMenge);
    SpaltenGeschützt[chRechnungsrestMenge.Index] = 1;
   }

   // The goods remainder column is hidden for invoices, VK_Angebot, Retourebestätigung and for
   // Einlagerungsbestätigung when no Einlagerungsschein is to be created; its header text is
   // changed even while hidden.
   if (BelegTypen.IsRechnungsbeleg(Typ) || Typ == BelegTyp.VK_Angebot ||
        (Typ == BelegTyp.Einlagerungsbestätigung && !BelegBase.Prüfe_ob_EinlagerungsscheinErzeugen(this.beleg)) || Typ == BelegTyp.Retourebestätigung) {
    HideColumn(chWarenrestMenge);
    SpaltenGeschützt[chWarenrestMenge.Index] = 1;
    if (Typ == BelegTyp.Retourebestätigung)
     chWarenrestMenge.Text = Sprachtools.Translate("mgl. Rücknahmemenge");
    else
     if (Typ == BelegTyp.Einlagerungsbestätigung)
     chWarenrestMenge.Text = Sprachtools.Translate("mgl. Rückgabemenge");
    else
     chWarenrestMenge.Text = Sprachtools.Translate("Warenrest");
   }
   else {
    ShowColumn(chWarenrestMenge);
    SpaltenGeschützt[chWarenrestMenge.Index] = 0;
    if (Typ == BelegTyp.EK_Angebot)
     chWarenrestMenge.Text = Sprachtools.Translate("Warenmenge");
    else
     chWarenrestMenge.Text = Sprachtools.Translate("Warenrest");
   }

   // Read again each time a document is set, so a changed setting applies from the next document
   // on.
   liefererinnerungVorFrist = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().LiefererinnerungVorFristEinkauf;

   // Lieferschein and Retourelieferschein hide prices and, for Lieferschein, also accounting and
   // date columns, overriding whatever the rules above showed.
   if (Typ == BelegTyp.Lieferschein) {
    HideColumn(chMarge);
    HideColumn(chEPreis);
    HideColumn(chVPreis);
    HideColumn(chGPreis);
    HideColumn(chRabatt);
    HideColumn(chFiBuKonto);
    HideColumn(chSammelKonto);
    HideColumn(chRohertrag);
    HideColumn(chBestTermin);
    HideColumn(chKostenstelle);
    HideColumn(chKostenträger);
    HideColumn(chBestellnummer);
    HideColumn(chSteuerschlüssel);
    HideColumn(chRechnungsrestMenge);
    HideColumn(chTeilsummenzugehörigkeit);
    SpaltenGeschützt[chMarge.Index] = 1;
    SpaltenGeschützt[chEPreis.Index] = 1;
    SpaltenGeschützt[chVPreis.Index] = 1;
    SpaltenGeschützt[chGPreis.Index] = 1;
    SpaltenGeschützt[chRabatt.Index] = 1;
    SpaltenGeschützt[chFiBuKonto.Index] = 1;
    SpaltenGeschützt[chSammelKonto.Index] = 1;
    SpaltenGeschützt[chRohertrag.Index] = 1;
    SpaltenGeschützt[chBestTermin.Index] = 1;
    SpaltenGeschützt[chKostenstelle.Index] = 1;
    SpaltenGeschützt[chKostenträger.Index] = 1;
    SpaltenGeschützt[chBestellnummer.Index] = 1;
    SpaltenGeschützt[chSteuerschlüssel.Index] = 1;
    SpaltenGeschützt[chRechnungsrestMenge.Index] = 1;
    SpaltenGeschützt[chTeilsummenzugehörigkeit.Index] = 1;
   }

   else if (Typ == BelegTyp.Retourelieferschein) {
    HideColumn(chEPreis);
    HideColumn(chVPreis);
    HideColumn(chGPreis);
    HideColumn(chRabatt);
    HideColumn(chRohertrag);
    HideColumn(chRechnungsrestMenge);
    HideColumn(chTeilsummenzugehörigkeit);
    SpaltenGeschützt[chEPreis.Index] = 1;
    SpaltenGeschützt[chVPreis.Index] = 1;
    SpaltenGeschützt[chGPreis.Index] = 1;
    SpaltenGeschützt[chRabatt.Index] = 1;
    SpaltenGeschützt[chRohertrag.Index] = 1;
    SpaltenGeschützt[chRechnungsrestMenge.Index] = 1;
    SpaltenGeschützt[chTeilsummenzugehörigkeit.Index] = 1;
   }
   FillListview(this.beleg, false);
  }

  public void SetPosNummernAutoSize() {
   // A width of -1 makes the column fit its longest entry.
   chPos.Width = -1;
  }

  /// <summary>
  /// Setzt einen Zielbeleg
  /// </summary>
  public void SetÜberführungszielBeleg(IBeleg ZielBeleg) {
   zielBeleg = ZielBeleg;
  }

  /// <summary>
  /// Befüllt die Labellisten und wirft alle nicht mehr benötigten Elemente raus
  /// </summary>
  public virtual void UpdateControls(int position) {
   if (isClearing)
    return;

   // With no items every remaining overlay is hidden and no layout is done.
   if (Items.Count == 0) {
    foreach (Control L in visibleLabels.Values)
     L.Visible = false;
    return;
   }

   BeginUpdate();
   newVisibleLabels = new ZDictionary<ITextPosition, Control>();

   //Positionen von wo bis wo angezeigt werden sollen

   int from = position;
   int to = Math.Min(from + Height / ItemHeight, Items.Count - 1);
   to = Math.Min(to, positionsCollection.Count - 1);

   LabelsNichtSchichtbar();
   serienNrLabel.Clear();

   //Gibt an wie viele Chargen- oder Seriennummer-Items eingefügt wurden
   int Counter = 0;
   int ÜberführtePositionen = 0;

   // Article data caching is on for the pass and restored to its previous value in finally.
   bool artikelCacheVorher = Artikelstamm.Artikel.CacheDataFromDB;
   Artikelstamm.Artikel.CacheDataFromDB = true;

   try {
    for (int i = 0; i < this.positionsCollection.Count; ++i) {
     IPosition Pos = this.positionsCollection[i];

     if (überführteAusblenden) {
      IArtikelPosition Apos = Pos as IArtikelPosition;
      if (Apos != null) {
       // Same hiding rule as in UpdateListViewItem, so the row count here matches the rows
       // FillListview added.
       if (Apos.Menge == Apos.AbgerufeneMenge) {
        ÜberführtePositionen++;
        continue;
       }
      }
     }

     if (Pos is IArtikelPosition) {
      IArtikelPosition Ap = (IArtikelPosition)Pos;
      if (Ap.ChargenBehandlung != ChargenBehandlung.Keine ||
          Ap.SerialBehandlung != SerialBehandlung.Keine) {
       Counter++;
       // Display row = collection index − hidden positions before it + placeholders so far; the
       // upper bound grows by Counter because placeholders push rows down.
       int anzeigezeile = positionsCollection.IndexOf(Pos) - ÜberführtePositionen + Counter;
       if (anzeigezeile >= from && anzeigezeile <= to + Counter) {
        Labelbauen(Ap, Counter, ÜberführtePositionen, position);
       }
      }
     }
     else {
      int anzeigezeile = positionsCollection.IndexOf(Pos) - ÜberführtePositionen + Counter;
      if (anzeigezeile >= from && anzeigezeile <= to + Counter) {
       if (Pos.PositionsTyp == PositionsTyp.Text) {
        ITextPosition Tpos = Pos as ITextPosition;
        // Removing the position from visibleLabels keeps its control from being hidden at the end
        // of the pass.
        UpdateLabel(i - ÜberführtePositionen + Counter, Tpos, position);
        visibleLabels.Remove(Tpos);
       }
      }
     }
    }
   }
   finally {
    Artikelstamm.Artikel.CacheDataFromDB = artikelCacheVorher;
   }

   foreach (Control L in visibleLabels.Values)
    L.Visible = false;
   visibleLabels = newVisibleLabels;

   EndUpdate();
  }

  /// <summary>
  /// Sucht ein Item-Objekt anhand eines Positionsobjektes
  /// </summary>

  public void UpdateItem(IPosition Pos) {
   int index = positionsCollection.IndexOf(Pos);

   if (index == -1 && Pos is FolgeArtikelPosition) {
    FolgeArtikelPosition FolgeArtpos = Pos as FolgeArtikelPosition;
    index = FolgeArtpos.GehörtZuSuperPosition?.IndexOf(FolgeArtpos) ?? -1;
   }

   for (int i = index; i < Items.Count; i++) {
    if (i>-1)
    {
     ListViewItem Lvi = Items[i];
     if (Lvi.Tag != null) {
      IDatabaseRow Row = Lvi.Tag as IDatabaseRow;
      if (Row != null && Row.ID == Pos.ID) {
       if (Lvi.Tag is IArtikelPosition) {
        UpdateListViewItem(Lvi, Pos, 0);
        break;
       } else if (Lvi.Tag is ITextPosition) {
        UpdateLabel(Lvi.Index, Lvi.Tag as ITextPosition, 0);
        break;
       }
      }
     }
    }

   }

   Refresh();
  }

  /// <summary>
  /// Moves an existing overlay to its row relative to the scroll position and sets its shortened
  /// text. A row above the header is hidden and not recorded in newVisibleLabels; otherwise it is
  /// recorded and shown. Returns null when the text position has no control.
  /// </summary>
  Control UpdateLabel(int Index, ITextPosition Tpos, int position) {

   Control L = labelPositionsZuordnung[Tpos];
   if (L != null) {

    int Posx = 0;
    int Posy = HeaderHeight + (Index - position) * ItemHeight;

    if (Posy >= HeaderHeight) {
     newVisibleLabels[Tpos] = L;
     L.Location = new Point(Posx, Posy);
     L.Visible = true;
    }
    else
     L.Visible = false;

    AnzeigeText(L, Tpos.Text);
   }

   return L;
  }

  /// <summary>
  /// Aktualisiert alle Items zur Positionsliste in der gleichen Reihenfolge
  /// </summary>

  public virtual void UpdateListViewItems(PositionsCollection positionen) {
   if (positionen.Count != Items.Count)
    return;

   for (int i = 0; i < Items.Count; i++)
    UpdateListViewItem(Items[i], positionen[i], 0);
  }

  /// <summary>
  /// Aktualisiert ein Item bezüglich der Daten eines Positionsobjektes
  /// </summary>

  public virtual bool UpdateListViewItem(ListViewItem Lvi, IPosition Pos, int Counter) {
   return UpdateListViewItem(Lvi, Pos, Counter, false);
  }

  /// <summary>
  /// Writes one position into an item. It returns false for a null position or a fully transferred
  /// position that is to be hidden, and true otherwise, also after a NullReferenceException has
  /// been shown in the error dialog. Article positions fill every column. Text positions get their
  /// index and overlay control. The row colouring switch is turned off on every call and stays off.
  /// </summary>
  public virtual bool UpdateListViewItem(ListViewItem Lvi, IPosition Pos, int Counter, bool ÜberführteAusblenden) {
   // The Tag is set before the null check, so a rejected item still carries its position.
   Lvi.Tag = Pos;
   this.EnableColorListView = false;

   if (Pos == null)
    return false;

   if (Pos is IArtikelPosition) {
    IBeleg Bel = Pos.Beleg;
    BelegTyp Bt = Bel.BelegTyp;
    int funktionsbereich = 0;

    try {
     IArtikelPosition BAp = Pos as IArtikelPosition;
     if (ÜberführteAusblenden && BAp.Menge == BAp.AbgerufeneMenge)
      return false;

     ZephirDate Datum = BAp.bestFälligkeitsDatum == null ? BAp.FälligkeitsDatum : BAp.bestFälligkeitsDatum;

     // Fully invoiced (invoice documents) or fully transferred (others) positions get no status
     // icon.
     if ((BelegTypen.IsRechnungsbeleg(Bt) && BAp.Menge == BAp.InRechnung) ||
      (!BelegTypen.IsRechnungsbeleg(Bt) && BAp.Menge == BAp.AbgerufeneMenge))
      Lvi.ImageIndex = -1;
     else {
      bool keineWarnung = true;

      bool liefererinnerung = false;
      bool fälligkeit = false;
      bool abgerufen = false;

      if (BAp.FälligkeitsDatum != null) {
       if (currentDate > Datum.Date) {
        //Fälligkeitswarnung
        if (Bt == BelegTyp.Bestellung || Bt == BelegTyp.Auftrag) {
         if ((BelegTypen.IsRechnungsbeleg(Bt) && BAp.Menge != BAp.InRechnung) ||
         (!BelegTypen.IsRechnungsbeleg(Bt) && BAp.Menge != BAp.AbgerufeneMenge)) {
          fälligkeit = true;
          keineWarnung = false;
         }
        }
       }
      }
      //Lieferbereitschaft bestätigen und Liefererinnerung
      if (Bt == BelegTyp.Bestellung || Bt == BelegTyp.EK_Angebot) {
       if (BAp.Bestandsführung && BAp.Menge != BAp.AbgerufeneMenge) {
        decimal LieferbareMenge = BAp.GetMaxLieferMenge(LieferbarkeitsTyp.Total);
        if (LieferbareMenge >= BAp.Menge) {
         abgerufen = true;
         keineWarnung = false;
        }
       }
      }

      if (LiefererinnerungAnzeigen(BAp)) {
       liefererinnerung = true;
       keineWarnung = false;
      }

      // For these types a stock-managed position not yet booked to stock raises the same flag as
      // an overdue date.
      if (Bt == BelegTyp.Einlagerungsbestätigung || Bt == BelegTyp.Retourebestätigung || (Bt == BelegTyp.AnlieferungEK) || (Bt == BelegTyp.AG_Retoure) || (Bt == BelegTyp.Serie)) {
       if (BAp.Bestandsführung && !BAp.Lagerbebucht) {
        fälligkeit = true;
        keineWarnung = false;
       }
      }

      if (keineWarnung) {
       Lvi.ImageIndex = -1;
      }
      else {
       // Icon choice from the flags: overdue plus reminder gives 3, overdue plus deliverable 2,
       // reminder plus deliverable 7, then overdue alone 4, reminder alone 1 and deliverable alone
       // 0. Example: an overdue Bestellung position whose stock covers the full quantity gets icon
       // 2.
       if ((fälligkeit && liefererinnerung))
        abgerufen = false;

       if ((fälligkeit && liefererinnerung))
        Lvi.ImageIndex = 3;
       else
        if ((fälligkeit && abgerufen))
        Lvi.ImageIndex = 2;
       else
        if ((liefererinnerung && abgerufen))
        Lvi.ImageIndex = 7;
       else
        if (fälligkeit)
        Lvi.ImageIndex = 4;
       else
        if (liefererinnerung)
        Lvi.ImageIndex = 1;
       else if (abgerufen)
        Lvi.ImageIndex = 0;
      }
     }
     // funktionsbereich records how far the fill has got, so the NullReferenceException dialog at the end
     // can report the section that failed.
     funktionsbereich = 1;

     bool druckUnterdrückt = (BAp.ArtikelDruckAnsicht & ArtikelDruckAnsicht.DruckUnterdrücken) != 0;

     // In these document groups the position number comes from BelegPositionsNummer when the
     // database name contains the fixed substring. It comes from the alternative number when
     // manual numbering is on and that number is not empty. Otherwise the cell is cleared, unless
     // printing is suppressed, in which case it is left unchanged.
     if (Bel.TypSchlüssel == TypSchlüssel.Fakturabeleg || Bel.TypSchlüssel == TypSchlüssel.Lieferbeleg || Bel.TypSchlüssel == TypSchlüssel.Einkaufsbeleg) {
      if (User.Current.Datenbankverbindung.Database.IndexOf("hema") >= 0)
       Lvi.SubItems[this.chPos.Index].Text = BAp.BelegPositionsNummer;
      else if ((Bel.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0 && BAp.BelegPositionsNummerAlternativ != "")
       Lvi.SubItems[this.chPos.Index].Text = BAp.BelegPositionsNummerAlternativ;
      else if (!druckUnterdrückt)
       Lvi.SubItems[this.chPos.Index].Text = "";
     }
     else {
      // In all other groups manual numbering uses the alternative number, and otherwise the
      // regular number is written unless printing is suppressed.
      if ((Bel.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0)
       Lvi.SubItems[this.chPos.Index].Text = BAp.BelegPositionsNummerAlternativ;
      else if (!druckUnterdrückt)
       Lvi.SubItems[this.chPos.Index].Text = BAp.BelegPositionsNummer;
     }

     // Suffixes are added in a fixed order: "!" for listed serial/batch numbers, "*" for
     // alternative positions, parentheses for suppressed printing, then " (K)", " (FL)" and,
     // further down, " #". Example: an alternative position with suppressed printing and
     // consignment reads "(…*) (K)".
     String typKürzel = BelegeToolkit.PositionsTypKürzel(Pos.PositionsTyp);
     if (BAp.SerienNrVerwOhneArtikelLaden == Artikelstamm.SerienNrVerw.LagerPlusVerkauf ||
      BAp.ChargenNrVerwOhneArtikelLaden == Artikelstamm.ChargenNrVerw.LagerPlusVerkauf ||
      (BelegTypen.IsVerkaufbeleg(Bel.BelegTyp) && (
        BAp.SerienNrVerwOhneArtikelLaden == Artikelstamm.SerienNrVerw.Verkauf ||
        BAp.ChargenNrVerwOhneArtikelLaden == Artikelstamm.ChargenNrVerw.Verkauf)
      ))
      typKürzel += "!";
     if (BAp.AlternativPosition != AlternativPosition.Normal)
      typKürzel += "*";
     if (druckUnterdrückt)
      typKürzel = "(" + typKürzel + ")";

     // Sales documents test the sales consignment flag, all other documents the purchase flag.
     if (BelegTypen.IsVerkaufbeleg(Bel.BelegTyp)) {
      if (((Pos as BasisArtikelPosition) != null && (Pos as BasisArtikelPosition).VerkaufKonsignation)
       || ((Pos as FolgeArtikelPosition) != null && (Pos as FolgeArtikelPosition).VerkaufKonsignation)) {
       typKürzel += Sprachtools.Translate(" (K)");
      }
     }
     else
     if (((Pos as BasisArtikelPosition) != null && (Pos as BasisArtikelPosition).EinkaufKonsignation)
      || ((Pos as FolgeArtikelPosition) != null && (Pos as FolgeArtikelPosition).EinkaufKonsignation))
      typKürzel += Sprachtools.Translate(" (K)");

     if(BelegTypen.IsEinkaufbeleg(Bel.BelegTyp))
     {
         // External-service purchase positions also get their technical position number, which
         // only a BasisArtikelPosition supplies.
         if (Pos.ConstraintFremdleistungID() != 0 || Pos.ConstraintPreisanfrageFremdleistungID() != 0) 
         {
            typKürzel += Sprachtools.Translate(" (FL)");
            string techPosNr = Pos is BasisArtikelPosition ? ((BasisArtikelPosition)Pos).GetTechPosNrFromBasisArtikelPositionID() : string.Empty;
            Lvi.SubItems[this.chTechNr.Index].Text = techPosNr;
         }
     }

     Lvi.SubItems[this.chArt.Index].Text = typKürzel;

     funktionsbereich = 2;

     if (Pos.PositionsTyp == PositionsTyp.Artikelpositionaltern) {
      // An alternative article position without an article shows "*".
      Lvi.SubItems[this.chArtikelNr.Index].Text = BAp.Artikel != null ? BAp.Artikel.Artikelnummer : "*";
     }
     else {
       Lvi.SubItems[this.chArtikelNr.Index].Text = BAp.ArtikelNummer;
     }

     Lvi.SubItems[this.chArtikelNr2.Index].Text = BAp.ArtikelNummer2;
     Lvi.SubItems[this.chKundenartikelnummer.Index].Text = BAp.Kundenartikelnummer;

     // The storage column is only filled for stock-managed base or follow-up positions that are
     // not delivery-info positions and have a target store.
     if (BAp.Bestandsführung && Pos.PositionsTyp != PositionsTyp.LieferinfoPosition) {
      if (BAp is BasisArtikelPosition || BAp is FolgeArtikelPosition) {
       if (BAp.ZielLager != null)
        Lvi.SubItems[this.chLager.Index].Text = BAp.ZielLager.FullName;
      }
     }

     string zeichnungsnummer = BAp.Zeichnungsnummer;
     string version = BAp.Version;
     // With single objects, drawing number and version come from the first object; ",..." marks
     // further objects.
     if (BAp.EinzelObjekte.Count != 0) {
      zeichnungsnummer = BAp.EinzelObjekte[0].Zeichnungsnummer;
      version = BAp.EinzelObjekte[0].Version;
      if (BAp.EinzelObjekte.Count > 1) {
       zeichnungsnummer += ",...";
       version += ",...";
      }
     }

     funktionsbereich = 3;

     Lvi.SubItems[this.chZeichnungsnummer.Index].Text = zeichnungsnummer;
     Lvi.SubItems[this.chVersion.Index].Text = version;

     char[] teilsummenZiffern = new char[9];

     // One character per bit of the first nine subtotal bits: the digit i + 1 when set, otherwise
     // a dot. Example: value 5 (bits 0 and 2) gives "1.3......".
     for (int i = 0; i < 9; ++i) {
      if ((BAp.TeilsummenZugehörigkeit & (1 << i)) != 0)
       teilsummenZiffern[i] = (char)(0x31 + i);
      else
       teilsummenZiffern[i] = '.';
     }
     Lvi.SubItems[this.chTeilsummenzugehörigkeit.Index].Text = new string(teilsummenZiffern);

     funktionsbereich = 4;

     Lvi.SubItems[this.chBestellnummer.Index].Text = BAp.Bestellnummer;
     // The language-variant description is used when its plain text is not empty; otherwise the
     // base description.
     if (Converter.ConvertRtfToText(BAp.ArtikelbezeichnungSprachvariante) == "")
      Lvi.SubItems[this.chBez1.Index].Text = BAp.Bezeichnung1;
     else
      Lvi.SubItems[this.chBez1.Index].Text = Converter.ConvertRtfToText(BAp.ArtikelbezeichnungSprachvariante);
     if (Converter.ConvertRtfToText(BAp.Artikelbezeichnung2Sprachvariante) == "")
      Lvi.SubItems[this.chBez2.Index].Text = BAp.Bezeichnung2;
     else
      Lvi.SubItems[this.chBez2.Index].Text = Converter.ConvertRtfToText(BAp.Artikelbezeichnung2Sprachvariante);

     Lvi.SubItems[this.chEinheit.Index].Text = BAp.EinheitBezeichnung;

     bool[] sichtbarkeit;

     if (!dictVisiFilter.TryGetValue(Bt, out sichtbarkeit))
      sichtbarkeit = new bool[] { true, true, true };

     // The invoice remainder is shown only if the table allows it and the row is neither a return
     // position in a Retourebestätigung nor a subtotal or page break.
     bool Mengenwarnung =
      sichtbarkeit[1] && !(Bt == BelegTyp.Retourebestätigung && BAp.IstRetourePos) &&
       BAp.PositionsTyp != PositionsTyp.Teilsumme &&
       BAp.PositionsTyp != PositionsTyp.Seitenumbruch;

     String rechnungsrest;
     // For an incoming-goods delivery document the remainder is the quantity minus the amount
     // already passed to invoicing, but only for follow-up positions with one of the two flags;
     // other rows show Marker. A position that is not a follow-up position ends in the
     // NullReferenceException dialog.
     if (Bt == BelegTyp.WA_Wareneingang && Bel.TypSchlüssel == TypSchlüssel.Lieferbeleg) {
      FolgeArtikelPosition FolgeArtpos = Pos as FolgeArtikelPosition;
      if (FolgeArtpos.LS2ABR || FolgeArtpos.ABR2ABR) {
       rechnungsrest = Format.Menge(FolgeArtpos.Menge - FolgeArtpos.Ab2ReMenge);
      }
      else {
       rechnungsrest = Marker;
      }
     }
     else {
      rechnungsrest = Mengenwarnung ? Format.Menge(BAp.Menge - BAp.InRechnung) : Marker;
     }

     Lvi.SubItems[this.chRechnungsrestMenge.Index].Text = rechnungsrest;

     if (BelegBase.IsAbschlagsrechnung(Bel) || abschlagsModus) {
      // For partial-invoice documents, amenge becomes the share already covered, as a percentage
      // of PosMengeImHB. abgerechneteMenge is whichever is larger, the partial-invoice quantity or the
      // invoiced quantity. For example, Menge 10, AbschlagsMenge 3, InRechnung 4 and PosMengeImHB
      // 10 give 40, so 60 is shown in partial-invoice mode. When Menge or PosMengeImHB is 0 the
      // division is skipped and amenge is 0.
      decimal amenge = BAp.Menge, abgerechneteMenge = Math.Max(BAp.AbschlagsMenge, BAp.InRechnung);

      if (amenge != 0) {
       amenge = BAp.PosMengeImHB != 0 ? FMath.Round((abgerechneteMenge * 100) / BAp.PosMengeImHB) : 0;
      }

      // A partial-invoice document outside partial-invoice mode shows Marker in both cells.
      if (abschlagsModus) {
       amenge = 100 - amenge;
       Lvi.SubItems[this.chRetoureMenge.Index].Text = amenge.ToString("n2");
       Lvi.SubItems[this.chWarenrestMenge.Index].Text = Format.Menge(BAp.Menge - abgerechneteMenge);
      }
      else {
       Lvi.SubItems[this.chRetoureMenge.Index].Text = Marker;
       Lvi.SubItems[this.chWarenrestMenge.Index].Text = Marker;
      }
     }
     else {
      // Normal documents show returned and transferred remainders only where the table flags
      // allow.
      Lvi.SubItems[this.chRetoureMenge.Index].Text = sichtbarkeit[2] ? Format.Menge(BAp.Menge - BAp.RetoureMenge) : Marker;
      Lvi.SubItems[this.chWarenrestMenge.Index].Text = sichtbarkeit[0] ? Format.Menge(BAp.Menge - BAp.AbgerufeneMenge) : Marker;
     }

     Lvi.SubItems[this.chPositionsmenge.Index].Text = this.Positionsmengenanzeige(BAp);
     Lvi.SubItems[this.chÜberführungsmenge.Index].Text = this.Überführungsmengenanzeige(BAp);

     Lvi.SubItems[this.chRabatt.Index].Text = Format.NKSMinAnzeige(BAp.Rabatt) + "%";

     funktionsbereich = 5;
     // The delivery date falls back from the due date to the mapped deadline to empty; fixed dates
     // get red text.
     Lvi.SubItems[this.chLiefertermin.Index].Text = BAp.FälligkeitsDatum != null ? BAp.FälligkeitsDatum.Date.ToShortDateString() : (BAp.MappedLieferfrist != null ? BAp.MappedLieferfrist.Date.ToShortDateString() : "");
     if (BAp.IstFix)
      Lvi.SubItems[this.chLiefertermin.Index].ForeColor = Color.Red;
     // The confirmed date prefers FälligkeitsDatum2 over bestFälligkeitsDatum.
     Lvi.SubItems[this.chBestTermin.Index].Text = BAp.FälligkeitsDatum2 != null ? BAp.FälligkeitsDatum2.Date.ToShortDateString() : (BAp.bestFälligkeitsDatum != null ? BAp.bestFälligkeitsDatum.Date.ToShortDateString() : "");
     // Purchase documents use the purchase price format, all others the sales format, both with
     // the document's price decimals.
     Lvi.SubItems[this.chEPreis.Index].Text = BelegTypen.IsEinkaufbeleg(Bt) ? Format.Einzelpreis(BAp.EinzelPreis, Bel.NksPreise) : Format.EinzelpreisVK(BAp.EinzelPreis, Bel.NksPreise);
     Lvi.SubItems[this.chVPreis.Index].Text = BelegTypen.IsEinkaufbeleg(Bt) ? Format.Einzelpreis(BAp.VKpreis, Bel.NksPreise) : Format.EinzelpreisVK(BAp.VKpreis, Bel.NksPreise);

     // Only normal positions get a total; a calculation error is reported and the cell shows "0";
     // alternative positions stay empty.
     if (BAp.AlternativPosition == AlternativPosition.Normal) {
      try {
       Lvi.SubItems[this.chGPreis.Index].Text = Format.Währung(Beleg.WertAnzeigen(Base.Belege.PositionsGesamtpreisBerechnen(BAp.VKpreis, BAp.MengeProPreis, BAp.Menge, 0m, 12, BAp.bVerkaufseinheitAusgewählt), Bel.NksBelegwährung));
      }
      catch (Exception Ex) {
       ZephirEvents.Notification(Ex.Message, Sprachtools.Translate("Fehler bei der Berechnung des Gesamtpreises."));
       Lvi.SubItems[this.chGPreis.Index].Text = "0";
      }
     }
     else
      Lvi.SubItems[this.chGPreis.Index].Text = "";

     // Purchase positions entered in the sales unit show the equivalent in purchase units: the
     // quantity divided by the conversion factor, the unit name, and the price times factor times
     // price quantity with the currency code, plus "pro" and the price quantity when that is not
     // 1. Example: quantity 20 and factor 10 give "2 <unit> (<price×10> <currency>)". The unit
     // comes from the supplier article, or else from the base article's purchase unit.
     if (
      BelegTypen.IsEinkaufbeleg(Bt) &&
      BAp.bEkVkEinheitenUnterschiedlich &&
      BAp.bVerkaufseinheitAusgewählt &&
      BAp.EinheitUmrechnungsFaktorZurAnzeige != 0
       )
     {
      string entsprichtText = string.Empty;

      entsprichtText += Format.Menge(FMath.Round(BAp.Menge / BAp.EinheitUmrechnungsFaktorZurBerechnung));
      entsprichtText += String.IsNullOrEmpty(entsprichtText) ? "" : " ";
      entsprichtText += (BAp.Lieferantenartikel == null ? BAp.Artikel.BasisArtikel.EkEinheit : BAp.Lieferantenartikel.WaWiEinheit).Bezeichnung;
      entsprichtText += String.IsNullOrEmpty(entsprichtText) ? "" : " ";
      entsprichtText += "(" + Format.Währung(BAp.EinzelPreis * BAp.EinheitUmrechnungsFaktorZurBerechnung * BAp.MengeProPreis);
      entsprichtText += String.IsNullOrEmpty(entsprichtText) ? "" : " ";
      entsprichtText += Bel.Währung.WKZ;
      if (BAp.MengeProPreis != 1) {
       entsprichtText += String.IsNullOrEmpty(entsprichtText) ? "" : " ";
       entsprichtText += Sprachtools.Translate(" pro ");
       entsprichtText += Format.Menge(BAp.MengeProPreis);
       entsprichtText += " ";
       entsprichtText += (BAp.Lieferantenartikel == null ? BAp.Artikel.BasisArtikel.EkEinheit : BAp.Lieferantenartikel.WaWiEinheit).Bezeichnung;
      }
      entsprichtText += ")";

      Lvi.SubItems[this.chEntspricht.Index].Text = entsprichtText;
     }

     funktionsbereich = 6;
     if (BAp.Lieferanschrift != null)
      Lvi.SubItems[this.chLieferadresse.Index].Text = BAp.Lieferanschrift.ToString();
     // For non-sales documents the gross profit, margin and customer number columns are hidden
     // again on every row.
     if (BelegTypen.IsVerkaufbeleg(Bt))
      Lvi.SubItems[this.chRohertrag.Index].Text = Format.Währung(BAp.Rohertrag);
     else {
      HideColumn(this.chRohertrag);
      SpaltenGeschützt[chRohertrag.Index] = 1;
     }
     if (BelegTypen.IsVerkaufbeleg(Bt))
      Lvi.SubItems[this.chMarge.Index].Text = Format.NKSMinAnzeige(BAp.Marge) + "%";
     else {
      HideColumn(this.chMarge);
      SpaltenGeschützt[chMarge.Index] = 1;
     }

     if (BelegTypen.IsVerkaufbeleg(Bt))
      Lvi.SubItems[this.chKundenartikelnummer.Index].Text = BAp.Kundenartikelnummer;
     else {
      HideColumn(this.chKundenartikelnummer);
      SpaltenGeschützt[chKundenartikelnummer.Index] = 1;
     }

     Lvi.SubItems[this.chSteuerschlüssel.Index].Text = BAp.Steuerschlüssel == null ? "" : BAp.Steuerschlüssel.StSchlNr.ToString();
     Lvi.SubItems[this.chKostenstelle.Index].Text = BAp.Kostenstelle == null ? "" : BAp.Kostenstelle.Bezeichnung;
     Lvi.SubItems[this.chKostenträger.Index].Text = BAp.Kostenträger == null ? "" : BAp.Kostenträger.Bezeichnung;
     Lvi.SubItems[this.chFiBuKonto.Index].Text = BAp.FiBuKonto == null ? "" : BAp.FiBuKonto.KontoNr.ToString();
     Lvi.SubItems[this.chSammelKonto.Index].Text = BAp.Sammelkonto == null ? "" : BAp.Sammelkonto.KontoNr.ToString();
     Lvi.SubItems[this.chProjektNr.Index].Text = BAp.Projekt == null ? "" : BAp.Projekt.Nummer.ToString();
     funktionsbereich = 7;

     // Flag 2 or 3 appends " X" to the position number, 1 or 3 appends " #" to the type, so 3 gets
     // both.
     if (BAp.FremdleistungFlag == 2 || BAp.FremdleistungFlag == 3) {
      Lvi.SubItems[chPos.Index].Text += " X";
     }
     if (BAp.FremdleistungFlag == 1 || BAp.FremdleistungFlag == 3) {
      Lvi.SubItems[chArt.Index].Text += " #";
     }
     // Bullets mark return positions and positions taken over from a predecessor.
     Lvi.SubItems[chRetourePosition.Index].Text = BAp.IstRetourePos ? "•" : "";
     Lvi.SubItems[chPositionIstÜberführt.Index].Text = BAp.VorgängerPositionID > 0 ? "•" : "";
    }
    catch (NullReferenceException Ex) {
     using (ErrorDialog ED = new ErrorDialog(Ex, Sprachtools.Translate("Funktionsbereich: ") + funktionsbereich.ToString())) {
      ED.ExitOnButtonClick = false;
      ED.ShowDialog(this);
     }
    }
   }
   else
    if (Pos is ITextPosition) {
    ITextPosition Tp = Pos as ITextPosition;
    Tp.Index = positionsCollection.IndexOf(Pos) + Counter;
    if (Tp.Index < 0) {
     Tp.Index = positionsCollection.IndexOf(Pos);
     if (Tp.Index < 0)
      ZephirEvents.Notification(Sprachtools.Translate("Position konnte nicht gefunden werden."));
    }
    Control L = GetLabelFromPosition(Tp, Tp.Index);
    if (L != null) {
     int Posx = 0;
     int Posy = HeaderHeight + (Tp.Index - ScrollBarOffsetY()) * ItemHeight;
     {
      L.Location = new Point(Posx, Posy);
      L.Width = this.ClientSize.Width;
      L.Tag = Tp;
     }
    }
   }
   return true;
  }

  /// <summary>
  /// Checking a text position's box sets its transfer quantity to 1, clearing it sets 0.
  /// </summary>
  private void cb_CheckedChanged(object sender, EventArgs e) {
   CheckBox cb = sender as CheckBox;
   (cb.Tag as IPosition).TempÜberführungsMenge = cb.Checked ? 1 : 0;
  }

  /// <summary>
  /// Focus goes back to the list so keyboard handling stays with the list after a check box click.
  /// </summary>
  private void cb_Click(object sender, EventArgs e) {
   this.Focus();
  }

  /// <summary>
  /// A double click on an overlay behaves like one on a row: it raises the list's DoubleClick and
  /// ItemActivate.
  /// </summary>
  void Label_DoubleClick(object sender, EventArgs e) {
   try {
    this.OnDoubleClick(EventArgs.Empty);
    OnItemActivate(EventArgs.Empty);
   } catch (Exception Ex) {
    ZephirEvents.Notification(Ex.Message);
   }
  }

  /// <summary>
  /// Clicking an overlay selects its row. The row is the text position's stored index, or the
  /// collection index for other positions. The clicked text overlay is highlighted and the previous
  /// one reset. An index outside the items falls back to the last row. If the row is not selected
  /// yet, it is selected and focused and Click is raised. MultiSelect is switched off around the
  /// selection when several rows were selected and restored afterwards. A right click opens the
  /// context menu at the pointer.
  /// </summary>
  void Label_MouseDown(object sender, MouseEventArgs e) {
   try {
    IPosition Pos = (IPosition)((Control)sender).Tag;
    ITextPosition Tp = Pos as ITextPosition;
    int index = Tp == null ? positionsCollection.IndexOf(Pos) : Tp.Index;

    if (lastItem != null) {
     lastItem.ForeColor = this.ForeColor;
     lastItem.BackColor = this.BackColor;
    }
    if (Tp != null) {
     lastItem = labelPositionsZuordnung[Tp];
     lastItem.BackColor = SystemColors.Highlight;
     lastItem.ForeColor = SystemColors.HighlightText;
    }

    try {
     ListViewItem geklicktesItem = Items[index];
    } catch {
     index = Items.Count - 1;
    }

    if (SelectedIndices.Count == 0 || SelectedIndices[0] != index) {
      Focus();
      if (SelectedIndices.Count <= 1) {
       if (SelectedIndices.Count > 0)
        Items[SelectedIndices[0]].Selected = false;
       Items[index].Selected = true;
       Items[index].Focused = true;
      }
      else {
       bool multiSelectVorher = MultiSelect;
       MultiSelect = false;
       Items[index].Selected = true;
       Items[index].Focused = true;
       MultiSelect = multiSelectVorher;
      }

      this.OnClick(EventArgs.Empty);
    }
    if (e.Button == MouseButtons.Right)
     ContextMenu.Show(this, this.PointToClient(Cursor.Position));
   } catch (Exception Ex) {
    ZephirEvents.Notification(Ex.Message);
   }
  }


  /// <summary>
  /// Moving over an overlay with any button held starts dragging the row whose Tag matches; GAEB
  /// documents allow no drop effect.
  /// </summary>
  void Label_MouseMove(object sender, MouseEventArgs e) {
   try {
    if (e.Button != MouseButtons.None)
     this.DoDragDrop(FindByTag(((Control)sender).Tag), beleg.IstGaebBeleg ? DragDropEffects.None : DragDropEffects.Move);
   } catch (Exception Ex) {
    ZephirEvents.Notification(Ex.Message);
   }
  }

  /// <summary>
  /// Row drags use the same rule: GAEB documents cannot be reordered.
  /// </summary>
  protected override void OnItemDrag(ItemDragEventArgs e) {
   base.OnItemDrag(e);
   DoDragDrop(e.Item, beleg.IstGaebBeleg ? DragDropEffects.None : DragDropEffects.Move);
  }

  /// <summary>
  /// Scrolls so that the row aktPos plus the visible row count minus 3 is in view, capped at the
  /// last row, which keeps rows of context below the top. Example: aktPos 10 with 25 rows that fit
  /// targets row 32. If the first selected item is the last row, that item itself is brought into
  /// view.
  /// </summary>
  public void EnsureVisible2(int aktPos = 0) {
   if (SelectedItems?.Count > 0) {
    int lastVisible = aktPos + Height / ItemHeight - 3;
    if (lastVisible > Items.Count - 1)
     lastVisible = Items.Count - 1;

    if ((lastVisible < 0) || (lastVisible > Items.Count - 1) ||
     SelectedItems[0].Index == Items.Count - 1)
     SelectedItems[0].EnsureVisible();
    else
     Items[lastVisible].EnsureVisible();
   }
  }

  /// <summary>
  /// A row from a list that shows a document with another ID is refused. Otherwise the row under
  /// the drop point becomes the insert target, with -1 (above the first row) mapped to 0, and
  /// Verschieben does the move.
  /// </summary>
  protected override void OnDragDrop(DragEventArgs e) {
   var gezogenesItem = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
   if (this.Beleg != null)
    if (gezogenesItem != null && gezogenesItem.ListView != null && ((BelegPositionenListView)gezogenesItem.ListView).Beleg.ID != this.Beleg.ID) // verhindert übergreifendes Verschieben in andere Belege
     e.Effect = DragDropEffects.None;
   base.OnDragDrop(e);
   if (e.Effect != DragDropEffects.None) {
    int beforeindex = GetItemIndexAt(this.PointToClient(new Point(e.X, e.Y)));   // dahinter wird eingefügt
    if (beforeindex < 0) // bei Einfügung an erster Stelle wird beforeindex=-1 !
     beforeindex = 0;
    Verschieben(e.Data.GetData(typeof(ListViewItem)) as ListViewItem, beforeindex);   // dahinter wird eingefügt
   }
   else {
    posNummer.Hide(this);
   }
  }

  /// <summary>
  /// Moves the selected rows of LVI's list to a display row. Display rows are turned into a
  /// collection index by subtracting one for each position with serial/batch handling before it.
  /// Example: target row 5 with one such position at index 1 gives index 4. If the loop ends
  /// without reaching the target, the last index is used. Afterwards the document is renumbered,
  /// the list refilled, the selection restored by position object and the list scrolled.
  /// </summary>
  public void Verschieben(ListViewItem LVI, int Addatindex, bool onScreen = true) {
   int scrollposition = ScrollBarOffsetY();

   int posindex = 0;
   for (int i = 0; i < positionsCollection.Count; i++) {
    posindex = i;
    if (i >= Addatindex)
     break;
    if (positionsCollection[i] is IArtikelPosition) {
     var ap = positionsCollection[i] as IArtikelPosition;
     if (ap.ChargenBehandlung != ChargenBehandlung.Keine ||
      ap.SerialBehandlung != SerialBehandlung.Keine) {
      Addatindex--;    // Chargen/Serials einfügen die verschoben werden auf der Anzeige irritiert die Neueingabeposition jedesmal um eine Position nach vorne
     }
    }
   }

   IPosition firstAfterMoveTarget = null;

   // The position currently at the target index is the insert anchor; it is null only when the
   // collection is empty, and then moved positions are appended.
   if (posindex < positionsCollection.Count)
    firstAfterMoveTarget = positionsCollection[posindex];

   ListViewItem item = LVI;
   if (item == null) {
    posNummer.Hide(this);
    return;
   }

   // Reihenfolge der Selection herausfinden
   ListView list = item.ListView;
   List<ListViewItem> ausgewählteItems = list.SelectedItems.Cast<ListViewItem>().ToList();
   // When the last selected row is at or after the target, the selection is processed in reverse
   // so repeated inserts at the same index keep the selected positions in their original order.
   if (list.SelectedItems[list.SelectedItems.Count - 1].Index >= Addatindex) {
    ausgewählteItems.Reverse();
   }

   List<IPosition> ausgewähltePositionen = new List<IPosition>();
   foreach (ListViewItem lvitem in ausgewählteItems) {
    if (lvitem.Index > -1) {
     // Die einzelnen items verschieben
     IPosition pos = (IPosition)lvitem.Tag;
     // The anchor itself is not moved but is still reselected afterwards.
     if (pos != firstAfterMoveTarget) {
      positionsCollection.Remove(pos);
      if (firstAfterMoveTarget != null)
       positionsCollection.Insert(posindex, pos);
      else
       positionsCollection.Add(pos);

      pos.SetPosition();
      UpdateControls(this.ScrollBarOffsetY());
     }
     ausgewähltePositionen.Add(pos);
    }
   }

   // positionsnummern neu setzen ... dummerweise auch die der anderen Positionen
   if (ausgewähltePositionen[0].Beleg.Ausgedruckt)
    Base.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.NurIndex);
   else
    Base.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);

   FillListview(this.beleg, false);
   // selection des Items bzw. der Items wiederherstellen
   foreach (IPosition pos in ausgewähltePositionen) {
    ListViewItem lvitem = FindByTag(pos);
    if (lvitem != null) {
     lvitem.Selected = true;
     lvitem.Focused = true;
    }
   }

   if (SelectedItems?.Count > 0) {
    // With onScreen the view is kept near the old scroll offset; otherwise it follows the first
    // selected row.
    if (onScreen)
     EnsureVisible2(scrollposition);
    else
     EnsureVisible2(SelectedItems[0].Index);

    UpdateControls(this.ScrollBarOffsetY());
   }

   posNummer.Hide(this);
  }

  /// <summary>
  /// Always offers Move, and shows the position number and displayed number of the row under a
  /// point shifted by 20 and 2 pixels. Only the displayed number is used when the number is blank.
  /// A text row shows its text, and any other row its first cell.
  /// </summary>
  protected override void OnDragOver(DragEventArgs e) {
   e.Effect = DragDropEffects.Move;
   base.OnDragOver(e);

   Point pt = this.PointToClient(new Point(e.X + 20, e.Y + 2));
   ListViewItem Item = this.GetItemAt(pt.X, pt.Y);
   if (Item != null) {
    string hinweis;
    IArtikelPosition pos = Item.Tag as IArtikelPosition;
    if (pos != null)
     hinweis = String.IsNullOrWhiteSpace(pos.BelegPositionsNummer) ? pos.BelegPositionsNummerAngezeigt : pos.BelegPositionsNummer + ": " + pos.BelegPositionsNummerAngezeigt;
    else {
     ITextPosition tpos = Item.Tag as ITextPosition;
     if (tpos != null)
      hinweis = tpos.Text;
     else
      hinweis = Item.SubItems[0].Text; // Null für Überschrift einer Superposition
    }

    posNummer.Show(hinweis, this, pt.X + 15, pt.Y + 2);
   }
   else
    posNummer.Hide(this);
  }

  private void BelegPositionenListView_DragLeave(object sender, EventArgs e) {
   posNummer.Hide(this);
  }

  /// <summary>
  /// Arrow and page keys can scroll, so the overlays are laid out again after them.
  /// </summary>
  protected override void OnKeyUp(KeyEventArgs e) {
   base.OnKeyUp(e);

   if (e.KeyData == Keys.Left || e.KeyData == Keys.Right || e.KeyData == Keys.Up || e.KeyData == Keys.Down || e.KeyData == Keys.Next || e.KeyData == Keys.Prior)
    UpdateControls(ScrollBarOffsetY());
  }

  /// <summary>
  /// Wird aufgerufen wenn die Maus über der ListView bewegt wird
  /// </summary>

  protected override void OnMouseMove(MouseEventArgs e) {
   try {
    int zeile = ScrollBarOffsetY() + (e.Y - HeaderHeight) / ItemHeight;
    if ((zeile < 0) || (zeile >= Items.Count) || this.beleg == null) {
     toolTip.SetToolTip(this, null);
     toolTip.ShowAlways = false;
     this.strOldtext = "";
     this.iOldIndex = -1;
     return;
    }

    // The first event seeds the stored point one pixel off, so it is not dropped by the equality
    // test below.
    if (oldMousePoint.X < 0)
     oldMousePoint = new Point(e.X - 1, e.Y - 1);

    if (oldMousePoint == e.Location)
     return;

    oldMousePoint = new Point(e.X, e.Y);

    IArtikelPosition Apos = Items[zeile].Tag as IArtikelPosition;
    if (Apos != null && e.X < 34) {
     string hinweis = BelegeToolkit.PositionsTypBezeichnung(Apos.PositionsTyp) + "\r\n";
     if (this.IsFällig(Apos))
      hinweis += Sprachtools.Translate("Das Fälligkeitsdatum wurde überschritten\r\n");
     if (this.LiefererinnerungAnzeigen(Apos))
      hinweis += Sprachtools.Translate("Liefererinnerung. Die Ware sollte bald geliefert werden\r\n");
     if (this.MaxLiefermengeAnzeigen(Apos)) {
      decimal LieferbareMenge = Apos.GetMaxLieferMenge(LieferbarkeitsTyp.Total);
      if (LieferbareMenge >= Apos.Menge)
       hinweis += Sprachtools.Translate("Die Position ist komplett lieferbar\r\n");
       else {
        // A partly deliverable position names the deliverable quantity and unit, with a pointer to
        // the delivery details for delivery-info positions.
        hinweis += Sprachtools.Translate("Es sind {0} {1} lieferbar", LieferbareMenge, Apos.EinheitBezeichnung);
        if (Apos.PositionsTyp == PositionsTyp.LieferinfoPosition)
         hinweis += Sprachtools.Translate(" (siehe Lieferdetails)");
        hinweis += "\r\n";
       }
     }
     // The confirmed date is preferred over the mapped deadline; it is labelled as deadline in
     // purchase documents and as delivery date in orders and quotes, and left out for other types.
     ZephirDate Datum = Apos.bestFälligkeitsDatum == null ? Apos.MappedLieferfrist : Apos.bestFälligkeitsDatum;
     if (Apos.MappedLieferfrist != null) {
      if (Beleg.BelegTyp == BelegTyp.Bestellung || Beleg.BelegTyp == BelegTyp.EK_Angebot)
       hinweis += Sprachtools.Translate("Lieferfrist: ") + Datum.Date.ToShortDateString() + "\r\n";
      else
       if (Beleg.BelegTyp == BelegTyp.Auftrag || Beleg.BelegTyp == BelegTyp.VK_Angebot)
       hinweis += Sprachtools.Translate("Liefertermin: ") + Datum.Date.ToShortDateString() + "\r\n";
     }
     if (Apos.InRechnung == Apos.Menge)
      hinweis += Sprachtools.Translate("Position komplett in Rechnung überführt\r\n");
     if (Apos.AbgerufeneMenge == Apos.Menge)
      hinweis += Sprachtools.Translate("Position komplett in Folgebeleg überführt\r\n");
     if (Apos.AlternativPosition != AlternativPosition.Normal)
      hinweis += Sprachtools.Translate("Die Position ist eine {0}-Position\r\n", Apos.AlternativPosition.Bezeichnung);
     if (Apos.Direktlieferung)
      hinweis += Sprachtools.Translate("Die Position ist als Direktlieferung markiert\r\n");
     if (Apos.PositionReservieren)
      hinweis += Sprachtools.Translate("Die Position ist als Reserviert markiert\r\n");
     if (Apos.ChargenNrVerw != Artikelstamm.ChargenNrVerw.Keine)
      hinweis += Sprachtools.Translate("Die Position hat Chargennummernpflicht\r\n");
     if (Apos.SerienNrVerw != Artikelstamm.SerienNrVerw.Keine)
      hinweis += Sprachtools.Translate("Die Position hat Seriennummernpflicht\r\n");
     if (Apos.ZeichnungsNrVerw != Artikelstamm.ZeichnungsNrVerw.Keine)
      hinweis += Sprachtools.Translate("Die Position hat Zeichnungsnummernpflicht\r\n");
     if (Apos.HatObjektbehandlung()) {
      hinweis += Sprachtools.Translate("Serien- Chargennummern:\r\n");
      // One line per single object, choosing the first that applies: quantity and unit, serial,
      // batch with label count, drawing number, or version; the trailing " : " is trimmed off.
      if (Apos.EinzelObjekte.Count != 0)
       foreach (IPositionsEinzelObjekt einzelObjekt in Apos.EinzelObjekte) {
        if (Apos.ObjektMengeAnzeigen())
         hinweis += einzelObjekt.Menge.ToString() + " " + Apos.EinheitBezeichnung + " : ";
        else
         if (Apos.SerienNrVerw != Artikelstamm.SerienNrVerw.Keine)
         hinweis += einzelObjekt.Serial + " : ";
        else
         if (Apos.ChargenNrVerw != Artikelstamm.ChargenNrVerw.Keine) {
         hinweis += einzelObjekt.Charge + " : ";
         hinweis += einzelObjekt.EtikettenProCharge.ToString() + " : ";
        }
        else
         if (Apos.ZeichnungsNrVerw != Artikelstamm.ZeichnungsNrVerw.Keine)
         hinweis += einzelObjekt.Zeichnungsnummer + " : ";
        else
         if (einzelObjekt.Version != "")
         hinweis += einzelObjekt.Version;
        hinweis = hinweis.TrimEnd(new char[] { ' ', ':' }) + "\r\n";
       }
     }

     // The tooltip is only set again when the row or the text has changed, so it is not restarted
     // on every small move.
     if (hinweis != null && hinweis.Length > 0 && (this.iOldIndex != zeile || hinweis != this.strOldtext)) {
      toolTip.SetToolTip(this, hinweis);
      toolTip.ShowAlways = true;
      this.strOldtext = hinweis;
      this.iOldIndex = zeile;
     }
    }
    else {
     toolTip.SetToolTip(this, null);
     toolTip.ShowAlways = false;
     this.strOldtext = "";
     this.iOldIndex = -1;
     oldMousePoint = new Point(e.X, e.Y);
    }
   } catch (Exception Ex) {
    ZephirEvents.Notification(Ex.Message);
   }
  }

  /// <summary>
  /// Moves the highlight to the overlay of the selected text row, resetting the previous one,
  /// before the base event runs.
  /// </summary>
  protected override void OnSelectedIndexChanged(EventArgs e) {
   try {
    if (lastItem != null) {
     lastItem.ForeColor = this.ForeColor;
     lastItem.BackColor = this.BackColor;
    }
    if (SelectedIndices.Count != 0) {
     ITextPosition Tp = Items[SelectedIndices[0]].Tag as ITextPosition;
     if (Tp != null) {
      lastItem = labelPositionsZuordnung[Tp];
      if (lastItem != null) {
       lastItem.BackColor = SystemColors.Highlight;
       lastItem.ForeColor = SystemColors.HighlightText;
      }
     }
    }

    base.OnSelectedIndexChanged(e);
   } catch (Exception Ex) {
    ZephirEvents.Notification(Ex.Message);
   }
  }

  protected override void OnSizeChanged(EventArgs e) {
   base.OnSizeChanged(e);
   if (this.Size.Width > this.oldSize.Width || this.Size.Height > this.oldSize.Height)
    this.oldSize = this.Size;
  }

  /// <summary>
  /// Ctrl+Plus moves the selected position one place down, Ctrl+Minus one place up, and the key is
  /// then consumed. When placeholder rows make the items outnumber the positions, the collection
  /// index comes from BelegPosition − 1. After the move the document is renumbered and the list
  /// refilled; renumbering also runs when nothing moved. A selected row whose Tag is not a position
  /// returns false.
  /// </summary>
  protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
   if (!this.Protected && this.Enabled && this.SelectedItems.Count > 0) {
    int selidx = this.SelectedIndices[0];
    int fromindex = selidx;
    IPosition pos = Items[selidx].Tag as IPosition;
    if (pos == null)
     return false;

    if ((keyData == (Keys.Control | Keys.Oemplus))
      || (keyData == (Keys.Control | Keys.Add))) {
     if (this.positionsCollection.Count < this.Items.Count)
      selidx = pos.BelegPosition - 1;

     if (selidx < this.positionsCollection.Count - 1) {   // letztes Item eine Ebene weggerückt
      this.positionsCollection.MoveTo(pos, ++selidx);
      selidx = fromindex + 1;
      pos.SetPosition();
      this.UnselectAll();
     }
     Base.Belege.PositionenNeuNummerieren(this.Beleg, PosNummerierungsOptionen.Alle);
     this.FillListview(this.Beleg, false);

     // A null Tag marks a placeholder row, so the selection goes one row further to the moved
     // position. Example: row 3 moved down lands on row 4, or on row 5 if row 4 is a placeholder.
     if (this.Items[selidx].Tag == null) {
      this.Items[selidx + 1].Selected = true;
      this.Items[selidx + 1].Focused = true;
     }
     else {
      this.Items[selidx].Selected = true;
      this.Items[selidx].Focused = true;
     }
     return true;
    }

    if ((keyData == (Keys.Control | Keys.OemMinus))
      || (keyData == (Keys.Control | Keys.Subtract))) {
     // The first row cannot move up; the document is still renumbered and refilled.
     if (selidx != 0) {
      if (this.positionsCollection.Count < this.Items.Count)
       selidx = pos.BelegPosition - 1;

      this.positionsCollection.MoveTo(pos, --selidx);
      pos.SetPosition();
      this.UnselectAll();
     }
     Base.Belege.PositionenNeuNummerieren(this.Beleg, PosNummerierungsOptionen.Alle);
     this.FillListview(this.Beleg, false);

     // After moving up, the selection goes to the row above the old one, or two rows up if the old
     // row is now a placeholder, and never above row 0.
     if (selidx - 1 < 0) {
      this.Items[0].Selected = true;
      this.Items[0].Focused = true;
     }
     else
      // letztes Item eine Ebene weggerückt
      if (Items[fromindex].Tag == null && fromindex - 2 >= 0) {
      this.Items[fromindex - 2].Selected = true;
      this.Items[fromindex - 2].Focused = true;
     }
     else {
      this.Items[fromindex - 1].Selected = true;
      this.Items[fromindex - 1].Focused = true;
     }
     return true;
    }
   }

   return base.ProcessCmdKey(ref msg, keyData);
  }

  /// <summary>
  /// Auto-scrolls during a drag, once every three DragOver events. A pointer within two font
  /// heights of the top shows the row above, and near the bottom the row below; over the last row,
  /// that row is shown. Example: a 13-pixel font gives a 26-pixel margin. When the scroll offset
  /// changed, the overlays are laid out again, and errors there are ignored.
  /// </summary>
  protected void Scroll(object sender, DragEventArgs e) {
   ScrollCounter++;
   if (ScrollCounter != 3)
    return;
   ScrollCounter = 0;

   ListView lv = (ListView)sender;
   Point cp = lv.PointToClient(new Point(e.X, e.Y));
   ListViewItem dragToItem = lv.GetItemAt(cp.X, cp.Y);
   if (dragToItem == null)
    return;
   int dragIndex = dragToItem.Index;
   int listItemCount = lv.Items.Count - 1;
   int randHöhe = lv.Font.Height * 2;


   if (dragIndex > 0 && cp.Y < randHöhe) {   // top of list view
    lv.Items[dragIndex - 1].EnsureVisible();
   }
   else if (dragIndex < listItemCount && cp.Y > lv.Height - randHöhe) {  // bottom of list view
    lv.Items[dragIndex + 1].EnsureVisible();
   }
   else if (dragIndex == listItemCount) {      // nach unten scrollen bis zum letzten item
    lv.Items[dragIndex].EnsureVisible();
   }


   if (letzteScrollposition != ScrollBarOffsetY()) {
    try {
     UpdateControls(ScrollBarOffsetY());
    }
    catch { }
    letzteScrollposition = ScrollBarOffsetY();
   }
  }

  /// <summary>
  /// Opens the column editor with the current widths; on OK the chosen order and visibility are
  /// applied, the change is flagged and the column order event is raised.
  /// </summary>
  protected override void Spalten_Anpassen(object sender, EventArgs e) {
   GetColumnWidths();

   using (var LVCE = new ListViewColumnEditor(this, isVerkaufsbelegelistview)) {
    if (LVCE.ShowDialog(this) == DialogResult.OK) {
     this.SetColumnOrder(columnWidths, LVCE.ColumnOrderArray, LVCE.ColumnVisibilityArray);
     bColumnWasChanged = true;
     this.OnColumnOrderChanged();
    }
   }
  }


  /// <summary>
  /// String für das SerienNr-/ChargenNr-Label bauen
  /// </summary>
  public static String Stringbauen(IArtikelPosition Apos) {
   string seriennummer = "";
   string chargennummer = "";
   bool addSeriennummer = false, addChargennummer = false;
   bool addCharge = false;

   try {
    foreach (PositionsEinzelObjekt peo in Apos.EinzelObjekte) {
     if (peo.Charge != "") {
      if (!addChargennummer) {
       chargennummer += Sprachtools.Translate("C/N: ");
       addChargennummer = true;
      }
      chargennummer += peo.Charge + "; ";
      addCharge = true;
     }
     if (peo.Serial != "") {
      if (!addSeriennummer) {
       if (addCharge) {
        seriennummer += " | ";
        addCharge = false;
       }
       seriennummer += Sprachtools.Translate("S/N: ");
       addSeriennummer = true;
      }
      seriennummer += peo.Serial + "; ";
     }
    }
   } catch (Exception) {  // Es kann auch eine FolgePosition sein
    foreach (FolgePositionsObjekt peo in Apos.EinzelObjekte) {
     if (peo.Charge != "") {
      if (!addChargennummer) {
       chargennummer += Sprachtools.Translate("C/N: ");
       addChargennummer = true;
      }
      chargennummer += peo.Charge + "; ";
      addCharge = true;
     }
     if (peo.Serial != "") {
      if (!addSeriennummer) {
       if (addCharge) {
        seriennummer += " | ";
        addCharge = false;
       }
       seriennummer += Sprachtools.Translate("S/N: ");
       addSeriennummer = true;
      }
      seriennummer += peo.Serial + "; ";
     }
    }
   }
   return (chargennummer + seriennummer).TrimEnd(new char[] { ';', ' ' });
  }


  #region Vom Komponenten-Designer generierter Code

  /// <summary>
  /// Verwendete Ressourcen bereinigen.
  /// </summary>
  protected override void Dispose(bool disposing) {
   // Disposes the designer container, which owns the image list.
   if (disposing && components != null)
    components.Dispose();
   base.Dispose(disposing);
  }

  /// <summary>
  /// Designer setup. The order of Columns.AddRange sets each column's Index; the rest of the class
  /// reads Index instead of fixed numbers. The image list supplies the status icons chosen by
  /// ImageIndex in UpdateListViewItem.
  /// </summary>
  private void InitializeComponent() {
   this.components = new System.ComponentModel.Container();
   System.ComponentModel.ComponentResourceManager resources =
    new System.ComponentModel.ComponentResourceManager(typeof(BelegPositionenListView));
   this.chPos = new System.Windows.Forms.ColumnHeader();
   this.chArt = new System.Windows.Forms.ColumnHeader();
   this.chArtikelNr = new System.Windows.Forms.ColumnHeader();
   this.chKundenartikelnummer = new System.Windows.Forms.ColumnHeader();
   this.chBez1 = new System.Windows.Forms.ColumnHeader();
   this.chÜberführungsmenge = new System.Windows.Forms.ColumnHeader();
   this.chPositionsmenge = new System.Windows.Forms.ColumnHeader();
   this.chEinheit = new System.Windows.Forms.ColumnHeader();
   this.chEPreis = new System.Windows.Forms.ColumnHeader();
   this.chVPreis = new System.Windows.Forms.ColumnHeader();
   this.chEntspricht = new System.Windows.Forms.ColumnHeader();
   this.chRabatt = new System.Windows.Forms.ColumnHeader();
   this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
   this.chBestTermin = new System.Windows.Forms.ColumnHeader();
   this.chGPreis = new System.Windows.Forms.ColumnHeader();
   this.chProjektNr = new System.Windows.Forms.ColumnHeader();
   this.chLieferadresse = new System.Windows.Forms.ColumnHeader();
   this.chBez2 = new System.Windows.Forms.ColumnHeader();
   this.chWarenrestMenge = new System.Windows.Forms.ColumnHeader();
   this.chRetoureMenge = new System.Windows.Forms.ColumnHeader();
   this.chRechnungsrestMenge = new System.Windows.Forms.ColumnHeader();
   this.chRohertrag = new System.Windows.Forms.ColumnHeader();
   this.chMarge = new System.Windows.Forms.ColumnHeader();
   this.imageList = new System.Windows.Forms.ImageList(this.components);
   this.chKostenstelle = new System.Windows.Forms.ColumnHeader();
   this.chKostenträger = new System.Windows.Forms.ColumnHeader();
   this.chSteuerschlüssel = new System.Windows.Forms.ColumnHeader();
   this.chFiBuKonto = new System.Windows.Forms.ColumnHeader();
   this.chSammelKonto = new System.Windows.Forms.ColumnHeader();
   this.chArtikelNr2 = new System.Windows.Forms.ColumnHeader();
   this.chLager = new System.Windows.Forms.ColumnHeader();
   this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
   this.chVersion = new System.Windows.Forms.ColumnHeader();
   this.chTeilsummenzugehörigkeit = new System.Windows.Forms.ColumnHeader();
   this.chBestellnummer = new System.Windows.Forms.ColumnHeader();
   this.chRetourePosition = new System.Windows.Forms.ColumnHeader();
   this.chPositionIstÜberführt = new System.Windows.Forms.ColumnHeader();
   this.chTechNr = new System.Windows.Forms.ColumnHeader();
   this.SuspendLayout();
   // 
   // chPos
   // 
   this.chPos.Text = "Pos";
   this.chPos.Width = 40;
   // 
   // chArt
   // 
   this.chArt.Text = "Typ";
   this.chArt.Width = 40;
   // 
   // chArtikelNr
   // 
   this.chArtikelNr.Text = "Art. Nr.";
   this.chArtikelNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chArtikelNr.Width = 100;
   // 
   // chKundenartikelnummer
   // 
   this.chKundenartikelnummer.Text = "Kunden Art. Nr.";
   this.chKundenartikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chKundenartikelnummer.Width = 100;
   // 
   // chBez1
   // 
   this.chBez1.Text = "Bez. 1";
   this.chBez1.Width = 100;
   // 
   // chÜberführungsmenge
   // 
   this.chÜberführungsmenge.Text = "Überführungsmenge";
   this.chÜberführungsmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chÜberführungsmenge.Width = 50;
   // 
   // chPositionsmenge
   // 
   this.chPositionsmenge.Text = "Menge";
   this.chPositionsmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chPositionsmenge.Width = 50;
   // 
   // chEinheit
   // 
   this.chEinheit.Text = "Einheit";
   this.chEinheit.Width = 50;
   // 
   // chEPreis
   // 
   this.chEPreis.Text = "Einzelpreis";
   this.chEPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chEPreis.Width = 80;
   // 
   // chVPreis
   // 
   this.chVPreis.Text = "Einzelpreis rabattiert";
   this.chVPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chVPreis.Width = 80;
   // 
   // chEntspricht
   // 
   this.chEntspricht.Text = "Entspricht";
   this.chEntspricht.Width = 0;
   // 
   // chRabatt
   // 
   this.chRabatt.Text = "Rabatt";
   this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   // 
   // chLiefertermin
   // 
   this.chLiefertermin.Text = "Liefertermin";
   this.chLiefertermin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   // 
   // chBestTermin
   // 
   this.chBestTermin.Text = "bestätigt zum";
   this.chBestTermin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chBestTermin.Width = 85;
   // 
   // chGPreis
   // 
   this.chGPreis.Text = "Gesamtpreis";
   this.chGPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chGPreis.Width = 100;
   // 
   // chProjektNr
   // 
   this.chProjektNr.Text = "Projekt-Nr";
   // 
   // chLieferadresse
   // 
   this.chLieferadresse.Text = "Lieferanschrift";
   this.chLieferadresse.Width = 120;
   // 
   // chBez2
   // 
   this.chBez2.Text = "Bez. 2";
   // 
   // chWarenrestMenge
   // 
   this.chWarenrestMenge.Text = "Warenrest";
   this.chWarenrestMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chWarenrestMenge.Width = 50;
   // 
   // chRetoureMenge
   // 
   this.chRetoureMenge.Text = "Retouremenge";
   this.chRetoureMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chRetoureMenge.Width = 50;
   // 
   // chRechnungsrestMenge
   // 
   this.chRechnungsrestMenge.Text = "Rechnungsrest";
   this.chRechnungsrestMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.chRechnungsrestMenge.Width = 50;
   // 
   // chRohertrag
   // 
   this.chRohertrag.Text = "Rohertrag";
   this.chRohertrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   // 
   // chMarge
   // 
   this.chMarge.Text = "Marge";
   this.chMarge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   // 
   // imageList
   // 
   this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
   this.imageList.TransparentColor = System.Drawing.Color.Transparent;
   this.imageList.Images.SetKeyName(0, "");
   this.imageList.Images.SetKeyName(1, "");
   this.imageList.Images.SetKeyName(2, "");
   this.imageList.Images.SetKeyName(3, "");
   this.imageList.Images.SetKeyName(4, "");
   this.imageList.Images.SetKeyName(5, "");
   this.imageList.Images.SetKeyName(6, "");
   this.imageList.Images.SetKeyName(7, "");
   // 
   // chKostenstelle
   // 
   this.chKostenstelle.Text = "KST";
   // 
   // chKostenträger
   // 
   this.chKostenträger.Text = "KTR";
   // 
   // chSteuerschlüssel
   // 
   this.chSteuerschlüssel.Text = "StSchl";
   this.chSteuerschlüssel.Width = 50;
   // 
   // chFiBuKonto
   // 
   this.chFiBuKonto.Text = "Konto";
   this.chFiBuKonto.Width = 50;
   // 
   // chSammelKonto
   // 
   this.chSammelKonto.Text = "SammelKonto";
   this.chSammelKonto.Width = 50;
   // 
   // chArtikelNr2
   // 
   this.chArtikelNr2.Text = "Art. Nr. 2";
   this.chArtikelNr2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   // 
   // chLager
   // 
   this.chLager.Text = "Lager";
   this.chLager.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   // 
   // chZeichnungsnummer
   // 
   this.chZeichnungsnummer.Text = "Zeichnungsnummer";
   this.chZeichnungsnummer.Width = 100;
   // 
   // chVersion
   // 
   this.chVersion.Text = "Version";
   // 
   // chTeilsummenzugehörigkeit
   // 
   this.chTeilsummenzugehörigkeit.Text = "Teilsummen";
   this.chTeilsummenzugehörigkeit.Width = 80;
   // 
   // chBestellnummer
   // 
   this.chBestellnummer.Text = "Bestellnummer";
   // 
   // chRetourePosition
   // 
   this.chRetourePosition.Text = "R";
   this.chRetourePosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   this.chRetourePosition.Width = 25;
   // 
   // chPositionIstÜberführt
   // 
   this.chPositionIstÜberführt.Text = "Ü";
   this.chPositionIstÜberführt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   this.chPositionIstÜberführt.Width = 25;
   //
   // chTechNr
   //
   this.chTechNr.Text = "Tech. Nr.";
   // 
   // BelegPositionenListView
   // 
   this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
      this.chPos,
      this.chArt,
      this.chArtikelNr,
      this.chArtikelNr2,
      this.chTechNr,
      this.chKundenartikelnummer,
      this.chBestellnummer,
      this.chZeichnungsnummer,
      this.chVersion,
      this.chLager,
      this.chBez1,
      this.chBez2,
      this.chRechnungsrestMenge,
      this.chWarenrestMenge,
      this.chRetoureMenge,
      this.chÜberführungsmenge,
      this.chPositionsmenge,
      this.chEinheit,
      this.chEPreis,
      this.chEntspricht,
      this.chRabatt,
      this.chLiefertermin,
      this.chBestTermin,
      this.chGPreis,
      this.chTeilsummenzugehörigkeit,
      this.chProjektNr,
      this.chLieferadresse,
      this.chRohertrag,
      this.chMarge,
      this.chKostenstelle,
      this.chKostenträger,
      this.chSteuerschlüssel,
      this.chFiBuKonto,
      this.chRetourePosition,
      this.chSammelKonto,
      this.chPositionIstÜberführt,
      this.chVPreis});
   this.SmallImageList = this.imageList;
   this.DragLeave += new System.EventHandler(this.BelegPositionenListView_DragLeave);
   this.ResumeLayout(false);

  }
  #endregion

 }
}
