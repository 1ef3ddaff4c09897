/*
 * Draws the fine-scheduling plan board: resource rows with their scheduled work steps along a
 * horizontal time axis, plus resource list, timeline header, free-day shading, order arrows and
 * the current-time line. A reload must run in order: set the display range, fill the row
 * collection from the database, then build the timeline, which also loads the holidays read by
 * shading and day labels. Pixels and local times convert through the display mode's integer value
 * (value*12 pixels per day), with a one-hour correction across daylight-saving changes. Mouse, key
 * and timer handlers share the scroll offsets, the fullDraw flag, the picked-up assignment and the
 * host form's drag state, and repaint through Paint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Interfaces;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls
{
  /// <summary>
  /// The scroll offsets offsetX and offsetY, the fullDraw flag, the board, time and resource panels
  /// with their images and Graphics objects, the scrollbars and the tooltip are not declared here
  /// and come from BasePlantafel; this class fills and drives them.
  /// </summary>
  public class ZeichnenPanel : BasePlantafel
  {
    /// <summary>
    /// Host form: most handlers call into it without a null check, guarding only with ParentForm is
    /// FLSFein, so it has to be assigned before the board is loaded or receives mouse input.
    /// </summary>
    internal FLSFein parentForm;
    /// <summary>
    /// Holds the holiday list that ZeitLeisteZeichnen fills for the display range and that
    /// ErmittleFreieTage and InitZeitleisteTage read; it has to be assigned before the first
    /// ZeitLeisteZeichnen call.
    /// </summary>
    internal LeitstandNutzereinstellungen Nutzereinstellung;

    private DateTime paintOffsetXTime;

    /// <summary>
    /// Rows of the board (headings and resource rows) with their assignments; its Height is the
    /// scrollable content height used by OffsetY and the vertical scrollbar.
    /// </summary>
    private FLSZeichenObjekteCollection listeZeichenObjekte;
    /// <summary>
    /// Timeline header objects; the collection's width is the total timeline width in pixels and
    /// the upper bound for horizontal scrolling.
    /// </summary>
    private ZeitObjekteCollection listeZeitleistenobjekte;
    /// <summary>
    /// Assignment picked up by the last press on the board; while it is set, Paint draws it on top,
    /// skips the clipping rectangle and the order arrows, and the move handlers drag it. Cleared
    /// through SetSelectedZuordnungNull.
    /// </summary>
    private feinzuordnung dragDropZuordnung = null;

    /// <summary>
    /// The integer value of this mode is the horizontal scale used by every conversion here:
    /// value*12 pixels per day and value&gt;&gt;1 pixels per hour, so a value of 4 gives 48 pixels
    /// per day and 2 per hour.
    /// </summary>
    private Anzeigemodus.Art anzeigemodus;
    private RessourcenSortierModus sortiermodus;
    private FLSAnzeigeObjekte anzeigeobjekte;
    private Planungmodus planungsmodus;

    /// <summary>
    /// Die aktuelle Auswahl in der Ressourcenliste
    /// </summary>
    private ÜbersichtObjekt üoDrag;

    /// <summary>
    /// Target of the open context menu: the mouse handlers fill it (row, assignment, clicked local
    /// time) right before showing the menu, and the mi*_Click handlers read it when an item is
    /// chosen.
    /// </summary>
    private ContextMenuObject aktuellerDatensatz = null;

    /// <summary>
    /// Resource row last right-clicked in the resource panel, used by the hide and utilization
    /// items; a right-click on the board sets it back to null.
    /// </summary>
    private FLSRessourcenObjekt aktRessource;

    #region Zeichnen

    private PfeilObjekt PfeilObj;
    private Calendar calendar;
    private CalendarWeekRule cwr;
    private DayOfWeek dow;
    /// <summary>
    /// Bitmap of the whole control, created only in printDoc_PrintPage; CopyToClipboard does
    /// nothing until a page has been printed or previewed.
    /// </summary>
    private Bitmap tempImage;
    private ArrayList ressFilter = new ArrayList();
    public bool BreiteBalken;

    /// <summary>
    /// Time of the green search line; DateTime.MinValue lies before any accepted display range, so
    /// Paint draws no line while the field holds it.
    /// </summary>
    private DateTime dtGoto = DateTime.MinValue;
    private bool isDragMode;

    #endregion Zeichnen

    /// <summary>
    /// Tracks the Control key from KeyDown and KeyUp so the mouse wheel can zoom instead of scroll.
    /// </summary>
    private bool keyControlGedrückt = false;

    /// <summary>
    /// Liste mit den Hilfslinien, die gezeichnet werden sollen
    /// </summary>
    private List<int> drawHilfslinien = new List<int>();

    private bool loadAbwesenheiten;
    private bool loadSchicht;
    private bool loadZeiterfassung;

    private Pen redPen = new Pen(new SolidBrush(Color.Red));

    /// <summary>
    /// Image height for which the vertical scrollbar was last set up; Paint compares it with the
    /// current height, and setting it to 0 forces the scrollbar to be recalculated on the next
    /// paint.
    /// </summary>
    private int lastImageDrawHeight;

    /// <summary>
    /// Same for the image width and the horizontal scrollbar.
    /// </summary>
    private int lastImageDrawWidth;

    /// <summary>
    /// Board position of the press that picked up an assignment; movement beyond
    /// FSLeitstand.DRAGPIXEL from here starts a drag, and a release at exactly this point counts as
    /// a plain click. Reset to (0,0) after each release.
    /// </summary>
    private Point dragStartPoint = new Point(0, 0);

    /// <summary>
    /// Position of the previous press; a second left press within 4 pixels while timerDoppelklick
    /// runs counts as a double click.
    /// </summary>
    private Point letzterKlick = new Point(0, 0);
    /// <summary>
    /// Pixel spans of weekends and holidays in the visible area, recalculated only on full redraws
    /// and passed to PaintMain for shading.
    /// </summary>
    private List<KoordinatenFreieTage> drawFT = new List<KoordinatenFreieTage>();

    /// <summary>
    /// Last pointer position on the board outside drag mode; timerMove_Tick builds the tooltip for
    /// this point once the pointer has rested.
    /// </summary>
    private Point Mausposition = new Point(0, 0);

    /// <summary>
    /// Position of the marker set by PfeilAnzeigen, in content coordinates; shown while
    /// pfeilAnzeigen is true and cleared by timerPfeil after its interval.
    /// </summary>
    private Point pfeilKoordinaten = new Point(0, 0);
    private bool pfeilAnzeigen = false;
    /// <summary>
    /// Polyline points, in content coordinates, from the current assignment to its successor
    /// (pfeilBis) and from its predecessor to it (pfeilVon); Paint draws a list only when it has at
    /// least two points.
    /// </summary>
    private List<Point> pfeilBis = new List<Point>();
    private List<Point> pfeilVon = new List<Point>();

    /// <summary>
    /// Guck ob die Ressourcen seit dem letzten mal wirklich anders geordnet wurden
    /// </summary>
    private bool wurdeVerschoben = false;

    private Pen greenPen = new Pen(new SolidBrush(Color.DarkGreen));
    private string toolTipCaption = "";
    /// <summary>
    /// Width of the display range in pixels, including the one-hour correction when the range
    /// crosses a daylight-saving change; set in ZeitLeisteZeichnen.
    /// </summary>
    private int widthZeitleiste = 0;

    /// <summary>
    /// Tage in aktueller Kultur
    /// </summary>
    private string[] tage;

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Intervals are set in InitializeComponent: 3000 ms for the arrow marker, 3500 ms for the
    /// search line, 620 ms of pointer rest before the tooltip and a 300 ms double-click window.
    /// </summary>
    private System.Windows.Forms.Timer timerPfeil;
    private System.Windows.Forms.Timer timerGoto;
    private System.Windows.Forms.Timer timerMove;
    private System.Windows.Forms.Timer timerDoppelklick;
    private ZephirButton buEnde;
    private ZephirButton buZurück;
    private ZephirButton buVor;
    private ZephirButton buAnfang;
    public ZephirButton buAuswahlFinden;

    /// <summary>
    /// Erzeugt eine neue Instanz
    /// </summary>
    public ZeichnenPanel()
    {
      // InitializeComponent has to run first because it creates the timers and buttons; the early
      // return when no user is logged in leaves the collections and calendar unset, and Paint then
      // returns at once because listeZeitleistenobjekte is null.
      InitializeComponent();
      if (User.Current == null)
        return;

      CultureInfo ci = CultureInfo.CurrentCulture;
      DateTimeFormatInfo format = ci.DateTimeFormat;
      // Calendar, week rule and first day of week of the current culture are used later for the
      // week numbers in the week timeline and its labels.
      this.calendar = ci.Calendar;
      this.cwr = format.CalendarWeekRule;
      this.dow = format.FirstDayOfWeek;
      this.tage = new string[format.DayNames.Length];
      format.DayNames.CopyTo(this.tage, 0);

      this.listeZeitleistenobjekte = new ZeitObjekteCollection();
      this.listeZeichenObjekte = new FLSZeichenObjekteCollection();

      // The board starts in Woche_groß, and fullDraw makes the first Paint compute the visible
      // timeline range.
      anzeigemodus = Anzeigemodus.Art.Woche_groß;
      fullDraw = true;

      // RessourceDrag-Events anhängen
      panelRessource.MouseDown += new MouseEventHandler(panelRessource_MouseDown);
      panelRessource.MouseMove += new MouseEventHandler(panelRessource_MouseMove);
      panelRessource.MouseUp += new MouseEventHandler(panelRessource_MouseUp);

      // ZeichnenPanel-Events anhängen
      panelTafel.MouseDown += new MouseEventHandler(panelTafel_MouseDown);
      panelTafel.MouseMove += new MouseEventHandler(panelTafel_MouseMove);
      panelTafel.MouseUp += new MouseEventHandler(panelTafel_MouseUp);
      panelTafel.MouseLeave += new EventHandler(panelTafel_MouseLeave);

      // Zeitleiste-Events anhängen
      panelZeit.MouseDown += new MouseEventHandler(panelZeit_MouseDown);
      panelZeit.MouseMove += new MouseEventHandler(panelZeit_MouseMove);

      // The corner panel, the time panel, the resource panel and the control itself forward their
      // pointer moves to panelTafel_MouseMove during drag-and-drop, so edge scrolling keeps
      // working when the pointer leaves the board.
      panelEcke.MouseMove += new MouseEventHandler(panelEcke_MouseMove);
      // Hovering over a scrollbar during drag-and-drop scrolls the board; see the two MouseHover
      // handlers.
      vScrollBar.MouseHover += new EventHandler(vScrollBar_MouseHover);
      hScrollBar.MouseHover += new EventHandler(hScrollBar_MouseHover);

      this.MouseWheel += new MouseEventHandler(ZeichnenPanel_MouseWheel);

      this.MouseMove += new MouseEventHandler(ZeichnenPanel_MouseMove);

      this.KeyUp += new KeyEventHandler(ZeichnenPanel_KeyUp);
      this.KeyDown += new KeyEventHandler(ZeichnenPanel_KeyDown);
    }

    public Planungmodus Planungsmodus
    {
      get { return this.planungsmodus; }
      set { this.planungsmodus = value; }
    }

    public Anzeigemodus.Art AnzeigeModus
    {
      get { return anzeigemodus; }
    }

    public FLSZeichenObjekteCollection Objekte
    {
      get { return listeZeichenObjekte; }
    }

    /// <summary>
    /// Visible board size in pixels, used by PageUp/PageDown and Home/End as the scroll step.
    /// </summary>
    public Size SizeZeichenbereich
    {
      get { return new Size(this.imageTafel.Width, this.imageTafel.Height); }
    }

    public FLSAnzeigeObjekte AnzeigeObjekte
    {
      get { return anzeigeobjekte; }
      set { anzeigeobjekte = value; }
    }

    /// <summary>
    /// Total timeline width in pixels, stored in the timeline collection and set at the end of each
    /// InitZeitleiste method; MaxOffSetX below reads and writes the same value.
    /// </summary>
    private int maxOffsetX
    {
      get { return listeZeitleistenobjekte.width; }
      set
      {
        listeZeitleistenobjekte.width = value;
      }
    }

    private int MaxOffSetX
    {
      get { return listeZeitleistenobjekte.width; }
      set
      {
        listeZeitleistenobjekte.width = value;
      }
    }

    /// <summary>
    /// Der offsetX gibt an,
    /// wie weit links außerhalb des Bildes der erste sichtbare Abschnitt des Bildes liegt.
    /// (Wie ein Vorhang, der ein Bild verdeckt, den man immer mehr aufzieht.)
    /// </summary>
    /// <value>Setzt/liest den offsetX</value>
    [DefaultValue(0)]
    public int OffsetX
    {
      get { return offsetX; }
      set
      {
        int oldValue = offsetX;
        // Clamps to the range 0 to timeline width minus visible width plus 1; Math.Max runs last,
        // so a timeline narrower than the view gives 0. Example: width 2000 and view 800 allow 0
        // to 1201, so 1500 becomes 1201 and -50 becomes 0.
        offsetX = Math.Max(0, Math.Min(this.MaxOffSetX - this.imageTafel.Width + 1, value));
        // Maximum is set before Value so the scrollbar accepts the new value, which lies between 0
        // and Maximum.
        this.hScrollBar.Maximum = this.MaxOffSetX;
        this.hScrollBar.Value = offsetX;
        // Only a real change sets fullDraw, which makes the next Paint recompute the visible
        // timeline range, free days and guide lines.
        if (oldValue != offsetX)
          this.fullDraw = true;
      }
    }

    /// <summary>
    /// Der offsetY gibt an,
    /// wie weit das Bild nach oben verschoben wird.
    /// (Wie ein Vorhang, der ein Bild verdeckt, den man immer mehr aufzieht.)
    /// </summary>
    /// <value>Setzt/liest den offsetY</value>
    [DefaultValue(0)]
    public int OffsetY
    {
      get { return offsetY; }
      set
      {
        int oldValue = offsetY;
        // Same clamping vertically against the content height of the rows; the scrollbar Maximum
        // is at least the view height so it stays valid when the content is shorter than the view.
        offsetY = Math.Max(0, Math.Min(this.listeZeichenObjekte.Height - this.imageTafel.Height + 1, value));
        this.vScrollBar.Maximum = Math.Max(this.imageTafel.Height, this.listeZeichenObjekte.Height);
        this.vScrollBar.Value = offsetY;
        if (oldValue != offsetY)
          this.fullDraw = true;
      }
    }

    /// <summary>
    /// Gibt den Intervall der Zeit das verschoben wird, wenn der nutzer auf die buttons zum
    /// verschieben der Plantafel drückt zurück.
    /// </summary>
    public int SprungIntervalInMin
    {
      get
      {
        // Step for the forward and back buttons: one hour for Stunde_groß, two hours for
        // Stunde_klein, six hours for Tag_groß, one day for Tag_klein, 5040 minutes (three and a
        // half days) for Woche_groß and 10080 minutes (one week) for every other mode.
        switch (AnzeigeModus)
        {
          case Anzeigemodus.Art.Stunde_groß: return 1 * 60;
          case Anzeigemodus.Art.Stunde_klein: return 2 * 60;
          case Anzeigemodus.Art.Tag_groß: return 6 * 60;
          case Anzeigemodus.Art.Tag_klein: return 24 * 60;
          case Anzeigemodus.Art.Woche_groß: return 7 * 12 * 60;
          default: return 7 * 24 * 60;
        }
      }
    }

    /// <summary>
    /// Aktuallisiert die Sortierung der Datenklassen nach Einstellung
    /// </summary>
    internal void AktualisiereSortierung(feinzuordnung Lefz)
    {
      // Sorting is left to the row collection; without a collection the call does nothing.
      if (listeZeichenObjekte != null)
        listeZeichenObjekte.AktualisiereSortierung(Lefz);
    }

    /// <summary>
    /// Lädt die Einträge für den angezeigten Zeitraum neu die neuen
    /// Einplanungen kommen auch in den Zeichenbereich.
    /// </summary>
    /// <param name="UpdateMeldungen"></param>
    public void AllesNeuLadenUndZeichnen(bool UpdateMeldungen)
    {
      // Order matters: the range reset clears the timeline and arrows, rows are then reloaded from
      // the database for the new range, and only after that is the timeline rebuilt, which also
      // reloads holidays and restores the shown time; Refresh finally repaints.
      InitStartUndEndeZeit(AnzeigeVonLokal, AnzeigeBisLokal);
      ZeilenErzeugen();
      ZeitLeisteZeichnen(AnzeigeModus);
      parentForm.UpdateMeldungen();
      ClearPfeile();
      this.Refresh();
    }

    /// <summary>
    /// Builds an arrow path from Start to Ende as corner points in content coordinates. On the same
    /// row it is a straight line; otherwise it leaves Start 14 px to the right and, if Ende is far
    /// enough right (Start.X &lt; Ende.X - 39), runs straight to Ende's row, else detours through
    /// the vertical midpoint to 18 px left of Ende. Example: (100,50) to (200,120) gives
    /// (100,50),(114,50),(114,120),(200,120); (300,50) to (200,120) gives
    /// (300,50),(314,50),(314,85),(182,85),(182,120),(200,120).
    /// </summary>
    private void BerechnePfeile(Point Start, Point Ende, List<Point> Liste)
    {
      // A negative Y on either end leaves the list unchanged, so no arrow is drawn for that pair.
      if (Start.Y < 0 || Ende.Y < 0)
        return;
      Liste.Add(Start);
      if (Start.Y != Ende.Y)
      {
        Liste.Add(new Point(Start.X + 14, Start.Y));
        if (Start.X < Ende.X - 39)
        {
          Liste.Add(new Point(Start.X + 14, Ende.Y));
        }
        else
        {
          Liste.Add(new Point(Start.X + 14, (Ende.Y + Start.Y) / 2));
          Liste.Add(new Point(Ende.X - 18, (Ende.Y + Start.Y) / 2));
          Liste.Add(new Point(Ende.X - 18, Ende.Y));
        }
      }
      Liste.Add(Ende);
    }

    /// <summary>
    /// Empties both polylines; Paint then draws no order arrows until VonBisPfeileBerechnen fills
    /// them again.
    /// </summary>
    public void ClearPfeile()
    {
      pfeilVon.Clear();
      pfeilBis.Clear();
    }

    /// <summary>
    /// Setzt das Bild in die Zwischenablage
    /// </summary>
    public void CopyToClipboard()
    {
      // tempImage only exists after printDoc_PrintPage has rendered a page.
      if (tempImage == null)
        return;
      using (var g = Graphics.FromImage(tempImage))
        g.DrawImage(tempImage, 0, 0);

      Clipboard.SetDataObject(tempImage);
    }

    /// <summary>
    /// Ermittelt den Bereich zwischen zwei Datumsangaben, der nicht als Arbeitstag
    /// ausgenutzt werden kann (z.B. ein Wochenende)
    /// </summary>
    /// <param name="Von"></param>
    /// <param name="Bis"></param>
    /// <returns></returns>
    public List<KoordinatenFreieTage> ErmittleFreieTage(DateTime Von, DateTime Bis)
    {
      List<KoordinatenFreieTage> ktList = new List<KoordinatenFreieTage>();
      // Steps back to the Monday on or before Von: (int)DayOfWeek of the previous day counts
      // Sunday as 0, so a Monday goes back 0 days, a Wednesday 2 and a Sunday 6. Starting on a
      // Monday keeps a weekend span whole.
      DateTime dennStart = Von.Date.AddDays(-(int)Von.AddDays(-1).DayOfWeek);
      // The end lies one day past Bis so the last day's span is included.
      DateTime dennEnd = Bis.Date.AddDays(1);
      DateTime dennTime = dennStart;
      bool dst = dennStart.IsDaylightSavingTime();
      // Offsets are measured from AnzeigeVonLokal, not from Von, so they are content coordinates
      // and may start negative when the Monday lies before the display range.
      int currOffset = LokaleZeit2Offset(dennStart), nextOffset = LokaleZeit2Offset(dennStart);
      // Since the loop advances one day per step, this is the width of one day in pixels
      // (value*12); value>>1 below is one hour, the amount a daylight-saving change adds or
      // removes.
      int stdBreite = (int)anzeigemodus * 12; //1 Stunde in Pixel
      int stdBreiteHalb = (int)anzeigemodus >> 1;
      int fPos = 0;
      bool ft;
      List<DateTime> ftList = Nutzereinstellung.Feiertage;
      KoordinatenFreieTage nekt;
      while (dennTime <= dennEnd)
      {
        ft = dennTime.DayOfWeek == DayOfWeek.Saturday || dennTime.DayOfWeek == DayOfWeek.Sunday;
        // Weekdays are checked against the holiday list; fPos only moves forward, so the list must
        // be in ascending order, and a holiday matches only when it equals the midnight date
        // exactly.
        if (!ft && ftList.Count > 0)
        {
          while (fPos < ftList.Count - 1 && ftList[fPos] < dennTime)
            ++fPos;
          ft = ftList[fPos] == dennTime;
        }
        dennTime = dennTime.AddDays(1);
        nextOffset = currOffset + stdBreite;
        // A day that contains a daylight-saving change is one hour wider (leaving summer time) or
        // narrower (entering it), the same widths the timeline uses.
        if (dennTime.IsDaylightSavingTime() != dst)
        {
          //Zeitumstellung
          nextOffset += dst ? stdBreiteHalb : -stdBreiteHalb;
          dst = dennTime.IsDaylightSavingTime();
        }
        // Days that end before the start of the timeline are dropped; a day lying only partly
        // before it keeps its negative StartX.
        if (ft && nextOffset >= 0)
        {
          nekt = new KoordinatenFreieTage();
          nekt.StartX = currOffset;
          nekt.EndeX = nextOffset;
          // Touching spans are merged so a weekend becomes one range. Example at 24 px per day:
          // Saturday gives [96,120], Sunday starts at 120, and 120+1 >= 120 replaces both with
          // [96,144]; a holiday on the Monday would extend it to 168.
          if (ktList.Count > 0 && ktList[ktList.Count - 1].EndeX + 1 >= nekt.StartX)
          {
            // ggf. bestehenden Eintrag umschreiben
            nekt.StartX = ktList[ktList.Count - 1].StartX;
            ktList.RemoveAt(ktList.Count - 1);
          }
          ktList.Add(nekt);
        }
        currOffset = nextOffset;
      }
      return ktList;
    }

    /// <summary>
    /// Gibt den mittleren Zeitpunkt des sichtbaren Bereich zurück
    /// </summary>
    /// <returns></returns>
    public DateTime GetGezeigteZeit()
    {
      // Converts the middle pixel of the visible area back to local time and clamps it to the
      // display range, so ZeitLeisteZeichnen can restore the same position after rebuilding.
      DateTime Zeit = Offset2LokaleZeit(offsetX + this.imageTafel.Width / 2);

      if (Zeit < AnzeigeVonLokal)
        return AnzeigeVonLokal;

      if (Zeit > AnzeigeBisLokal)
        return AnzeigeBisLokal;

      return Zeit;
    }

    /// <summary>
    /// Ermittelt den Tooltip-Text an der aktuellen Mausposition
    /// </summary>
    private void GetToolTipCaption()
    {
      // The row is found by content Y (pointer Y plus vertical offset); headings show their title,
      // resource rows the assignment under the pointer, and other rows produce no text.
      FLSZeichenObjekte zo = listeZeichenObjekte.GetZeichenObjekt(this.Mausposition.Y + OffsetY);

      toolTipCaption = "";
      if (zo is PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte.ÜberschriftenObjekt)
      {
        toolTipCaption = zo.ÜbersichtObjekt.Bezeichnung;
        return;
      }
      if (zo is PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte.FLSRessourcenObjekt)
      {
        bool ra = zo is PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte.FLSRessourcenObjekt;
        // Looks for an assignment at the content point; with one, the text lists order, quantity,
        // operation, resource, planned times and recorded times, otherwise the row's own tooltip
        // is used.
        feinzuordnung lefz = listeZeichenObjekte.GetZuordnung(this.Mausposition.X + offsetX, this.Mausposition.Y + offsetY);
        if (lefz != null)
        {
          toolTipCaption += Sprachtools.Translate("Fertigungsauftrag: ");

          toolTipCaption = toolTipCaption + lefz.Ressourcenbelegung.FertigungsauftragVolleNummer + " - " + lefz.Ressourcenbelegung.Fertigungsauftrag.Technologie.Bezeichnung + "\r\n";
          // The quantity is formatted with the number of decimals configured in the setup, e.g.
          // "n2" for two places.
          toolTipCaption = toolTipCaption + Sprachtools.Translate("Menge: ") +
            lefz.Ressourcenbelegung.Sollmenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
          toolTipCaption = toolTipCaption + "\r\n" + Sprachtools.Translate("FA-Pos.: ") +
            lefz.Ressourcenbelegung.PositionAGinFA + " " +
            lefz.Ressourcenbelegung.BezeichnungArbeitsgang +
            " (" + lefz.BearbTypToString + ")\r\n";

          if (ra)
          {
            toolTipCaption = toolTipCaption + (((FLSRessourcenObjekt)zo).Ressource.IsHumanRessource
                ? Sprachtools.Translate("Arbeitskraft: ")
                : Sprachtools.Translate("Maschine: "))
              + ((FLSRessourcenObjekt)zo).Ressource.Bezeichnung + "\r\n";
            toolTipCaption = toolTipCaption + "\r\n" + Sprachtools.Translate("Planzeit: ") + lefz.StartZeit.ToString() + "-" + lefz.EndeZeit.ToString() + "\r\n\r\n";

            // Recorded times are loaded only when the booking has a work step ID; entries for that
            // work step and this resource come back sorted.
            if (lefz.Ressourcenbelegung.FapAgID != 0)
            {
              List<Datenklassen.FLSZeitErfassung> lszeList = Datenklassen.FLSZeitErfassung.LadeEinträgeSortiert(
                    lefz.Ressourcenbelegung.FapAgID, ((FLSRessourcenObjekt)zo).Ressource.ID);

              // Zeiterfassung verarbeiten
              uint zeitSummeSekunden = 0;
              bool zeitErfassungLäuft = false;
              DateTime zeitMax = DateTime.MinValue;
              // Running entries are measured against the database server's clock, not the local
              // one.
              DateTime time = User.Current.Datenbankverbindung.GetDateTime();
              if (lszeList.Count == 0)
              {
                if (lefz.ZeiterfassungAbgeschlossen)
                  toolTipCaption += Sprachtools.Translate("Arbeitsgang abgeschlossen, keine Zeiterfassung");
                else
                  toolTipCaption += Sprachtools.Translate("noch nicht begonnen");
              }
              else
              {
                toolTipCaption = toolTipCaption + "\r\n\r\n" + Sprachtools.Translate("Istzeiten (gesamter Arbeitsgang)") + "\r\n";
                foreach (Datenklassen.FLSZeitErfassung lsze in lszeList)
                {
                  // Only entries of the same processing type as the booking count. Finished
                  // entries add end minus start in whole seconds and raise the latest end; a
                  // running entry adds its seconds up to now and switches the end text to the
                  // running notice. Example: finished entries of 30 and 45 minutes sum to 4500
                  // seconds.
                  if (lefz.Ressourcenbelegung.BearbTyp == lsze.BarbTyp)
                  {
                    if (lsze.Läuft)
                    {
                      zeitErfassungLäuft = true;
                      zeitSummeSekunden += lsze.SekundenVor(time, true);
                    }
                    else
                    {
                      if (zeitMax < lsze.EndeZeit) zeitMax = lsze.EndeZeit;
                      zeitSummeSekunden += (uint)(lsze.EndeZeit - lsze.StartZeit).TotalSeconds;
                    }
                  }
                }
                bool x = lefz.Ressourcenbelegung.BearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Rüst ? true : false;

                // The start shown is that of the first loaded entry, the end is the latest
                // finished end; the sum is formatted in the largest time unit configured in
                // PPSEinrichtung.
                toolTipCaption = toolTipCaption + ((x) ? Sprachtools.Translate("gemeldete Rüstzeit")
                  : Sprachtools.Translate("gemeldete Bearbeitungszeit"))
                + ": " + lszeList[0].StartZeit.ToString() + " - "
                + ((zeitErfassungLäuft) ? Sprachtools.Translate("Zeiterfassung läuft")
                  : zeitMax.ToString())
                + "\r\n" + Sprachtools.Translate("gemeldete Maschinenzeit") + ": "
                  + WertEinheit.Time2String(zeitSummeSekunden, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                if (lefz.ZeiterfassungAbgeschlossen)
                  toolTipCaption +=
                    "\r\n" + Sprachtools.Translate("Arbeitsgang abgeschlossen");
              }
            }
          }
          // The host form keeps the last text shown.
          parentForm.LastToolTip = toolTipCaption;
          return;
        }
        if (ra)
        {
          // With no assignment under the pointer, the resource row supplies its own text; an empty
          // result leaves LastToolTip unchanged.
          toolTipCaption = ((FLSRessourcenObjekt)zo).GetToolTip(this.Mausposition.X + offsetX, this.Mausposition.Y + offsetY);
          if (toolTipCaption != String.Empty)
            parentForm.LastToolTip = toolTipCaption;
        }
      }
    }

    /// <summary>
    /// Setzt den Anfangs- und Endzeitpunkt der Anzeige und löscht die Liste der Zuordnungen
    /// </summary>
    /// <param name="Von"></param>
    /// <param name="Bis"></param>
    public void InitStartUndEndeZeit(DateTime Von, DateTime Bis)
    {
      // Invalid ranges (empty, reversed or outside FSLeitstand.MINDATE to MAXDATE) are ignored
      // without changing anything.
      if (Von >= Bis || Von < FSLeitstand.MINDATE || Bis > FSLeitstand.MAXDATE)
        return;

      listeZeitleistenobjekte.Clear();
      AnzeigeVonLokal = Von.Date;
      // Von is cut to midnight; the end is Bis cut to midnight unless Bis lies beyond Von plus
      // FSLeitstand.MAXYEARS years and a day, which then becomes the end. Example: Von a Wednesday
      // 08:00 and Bis a later Tuesday 17:30 give Wednesday 00:00 to Tuesday 00:00.
      AnzeigeBisLokal = Von.AddYears(FSLeitstand.MAXYEARS).AddDays(1) < Bis ? Von.AddYears(FSLeitstand.MAXYEARS).AddDays(1) : Bis.Date;
      fullDraw = true;
      // Arrow points are pixel positions in the old range, so they are dropped.
      ClearPfeile();
    }

    /// <summary>
    /// Setzt den Anfangs- und Endzeitpunkt der Anzeige ohne die Liste neuzuladen
    /// </summary>
    /// <param name="Von"></param>
    /// <param name="Bis"></param>
    public void InitStartUndEndZeit(DateTime Von, DateTime Bis)
    {
      if (Von >= Bis || Von < FSLeitstand.MINDATE || Bis > FSLeitstand.MAXDATE)
        return;

      // Same as InitStartUndEndeZeit, but the order arrows are kept.
      listeZeitleistenobjekte.Clear();
      AnzeigeVonLokal = Von.Date;
      AnzeigeBisLokal = Von.AddYears(FSLeitstand.MAXYEARS).AddDays(1) < Bis ? Von.AddYears(FSLeitstand.MAXYEARS).AddDays(1) : Bis.Date;
      fullDraw = true;
    }

    /// <summary>
    /// Erstellt die Zeitleiste mit Stunden die gerade angezeigt
    /// </summary>
    /// <param name="AnzeigeVonLokal">Standzeitpunkt in Lokaler Zeit</param>
    /// <param name="AnzeigeBisLokal">Endzeitpunkt in Lokaler Zeit</param>
    /// <param name="AnzeigeModus">Modus des Leitstands</param>
    private void InitZeitleisteStunden(DateTime AnzeigeVonLokal, DateTime AnzeigeBisLokal, Anzeigemodus.Art AnzeigeModus)
    {
      int fontsize = AnzeigeModus == PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Anzeigemodus.Art.Stunde_groß ? 10 : 8;
      // bHalb, value>>1, is the width of one hour. Example value 4: 2 px per hour, 48 px for a
      // normal day.
      int bHalb = (int)AnzeigeModus >> 1;

      DateTime curDate = AnzeigeVonLokal;
      int X = 0;
      while (curDate < AnzeigeBisLokal)
      {
        // Detects a daylight-saving change between this midnight and the next one.
        if (curDate.IsDaylightSavingTime() != curDate.AddDays(1).IsDaylightSavingTime())
        {
          if (curDate.IsDaylightSavingTime())
          { // Sommerzeit -> Winterzeit = Ein zusätzlicher Stunden Eintrag.
            for (int i = 0; i < 24; i++)
            {
              DateTime dt = curDate.AddHours(i);
              // AddHours works on the wall clock, so the day still yields 24 labels; the 02:00
              // label gets double width for the repeated hour, making the day 25 hours wide (50 px
              // with value 4).
              listeZeitleistenobjekte.Add(new FLSZeitObjekt(X, 0, bHalb * (dt.Hour == 2 ? 2 : 1),
                this.imageZeit.Height, curDate.ToShortDateString() + "\r\n" + dt.ToString("HH:mm"), dt, fontsize, Color.Black, AnzeigeModus));
              X += bHalb * (dt.Hour == 2 ? 2 : 1);
            }
          }
          else
          { // Winterzeit -> Sommerzeit = Ein Stunden Eintrag fällt weg.
            for (int i = 0; i < 24; i++)
            {
              DateTime dt = curDate.AddHours(i);
              // On the day summer time starts, the 02:00 label is skipped, leaving 23 labels (46
              // px with value 4).
              if (dt.Hour == 2) continue; // Vorspringen auf 3 Uhr.
              listeZeitleistenobjekte.Add(new FLSZeitObjekt(X, 0, bHalb, this.imageZeit.Height,
                curDate.ToShortDateString() + "\r\n" + dt.ToString("HH:mm"), dt, fontsize, Color.Black, AnzeigeModus));
              X += bHalb;
            }
          }
        }
        else
        {
          for (int i = 0; i < 24; i++)
          {
            DateTime dt = curDate.AddHours(i);
            listeZeitleistenobjekte.Add(new FLSZeitObjekt(X, 0, bHalb, this.imageZeit.Height,
              curDate.ToShortDateString() + "\r\n" + dt.ToString("HH:mm"), dt, fontsize, Color.Black, AnzeigeModus));
            X += bHalb;
          }
        }
        curDate = curDate.AddDays(1);
      }
      // The accumulated X is the full timeline width and the limit for horizontal scrolling.
      MaxOffSetX = X;
    }

    /// <summary>
    /// Erstellt die Zeitleiste mit Tagen die gerade angezeigt
    /// </summary>
    /// <param name="AnzeigeVonLokal">Standzeitpunkt in Lokaler Zeit</param>
    /// <param name="AnzeigeBisLokal">Endzeitpunkt in Lokaler Zeit</param>
    /// <param name="AnzeigeModus">Modus des Leitstands</param>
    private void InitZeitleisteTage(DateTime AnzeigeVonLokal, DateTime AnzeigeBisLokal, Anzeigemodus.Art AnzeigeModus)
    {

      // bTag is one day in pixels and bHalb one hour; a day with a daylight-saving change gets
      // bHalb more or less.
      int bTag = (int)AnzeigeModus * 12;
      int bHalb = (int)AnzeigeModus >> 1;
      DateTime curDate = AnzeigeVonLokal;
      int X = 0;
      int w = 0;
      Color backColor;
      int ftpos = 0;
      bool ft = false;
      List<DateTime> ftList = Nutzereinstellung.Feiertage;
      while (curDate < AnzeigeBisLokal)
      {
        // Same forward-only holiday scan as in ErmittleFreieTage, relying on the sorted list
        // loaded by ZeitLeisteZeichnen.
        if (ftList.Count > 0)
        {
          while (ftpos < ftList.Count - 1 && ftList[ftpos] < curDate)
            ++ftpos;
          ft = ftList[ftpos] == curDate;
        }
        else ft = false;
        // Holidays and Sundays get a red label, all other days black.
        backColor = (ft || curDate.DayOfWeek == DayOfWeek.Sunday) ? Color.Red : Color.Black;
        w = bTag;
        if (curDate.IsDaylightSavingTime() != curDate.AddDays(1).IsDaylightSavingTime())
        {
          if (curDate.IsDaylightSavingTime()) w += bHalb; // Sommerzeit -> Winterzeit
          else w -= bHalb; // Winterzeit -> Sommerzeit
        }
        // The label is the day name indexed by DayOfWeek plus the short date; Tag_klein puts the
        // date on a second line, the other day mode after a comma.
        listeZeitleistenobjekte.Add(new FLSZeitObjekt(X, 0, w, this.imageZeit.Height,
          tage[(int)curDate.DayOfWeek] + (AnzeigeModus == PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Anzeigemodus.Art.Tag_klein ? "\r\n" : ", ") + curDate.ToShortDateString(), curDate, 10, backColor, AnzeigeModus));
        X += w;
        curDate = curDate.AddDays(1);
      }
      MaxOffSetX = X;
    }

    /// <summary>
    /// Erstellt die Zeitleiste mit Wochen die gerade angezeigt
    /// </summary>
    /// <param name="AnzeigeVonLokal">Standzeitpunkt in Lokaler Zeit</param>
    /// <param name="AnzeigeBisLokal">Endzeitpunkt in Lokaler Zeit</param>
    /// <param name="AnzeigeModus">Modus des Leitstands</param>
    private void InitZeitleisteWochen(DateTime AnzeigeVonLokal, DateTime AnzeigeBisLokal, Anzeigemodus.Art AnzeigeModus)
    {
      string ZephirKW = Sprachtools.Translate("KW");

      int bTag = (int)AnzeigeModus * 12;           // 1 Tag = 12 Pixel bei klein, 24 Pixel bei mittel, 48 Pixel bei groß
      int bWoche = bTag * 7;      // 1 Woche = 7 Tage
      int bHalb = (int)AnzeigeModus >> 1;     // Zeitumstellung = 1/2 Stunde -> 6 Pixel bei klein, 12 Pixel bei mittel, 24 Pixel bei groß
      int fontsize = AnzeigeModus == Anzeigemodus.Art.Woche_klein ? 8 : 10;

      int w = calendar.GetWeekOfYear(AnzeigeVonLokal, this.cwr, this.dow);

      DateTime curDate = AnzeigeVonLokal;
      // The first segment runs from the range start to the start of the next calendar week, capped
      // at the range end, so it can be shorter than a week.
      DateTime nextDate = DatabaseLibrary.ZephirDate.GetBeginnNächsteKalenderwoche(AnzeigeVonLokal, calendar, cwr, dow);
      if (nextDate > AnzeigeBisLokal)
        nextDate = AnzeigeBisLokal;
      TimeSpan ts = nextDate - curDate;
      // Width is the whole days of the segment times bTag; if the next week begins four days
      // later, the segment is 4*bTag pixels wide.
      w = bTag * (int)ts.TotalDays;
      // Woche_klein skips the one-hour daylight-saving correction; the other week modes add bHalb
      // when leaving summer time and subtract it when entering it.
      if (AnzeigeModus != Anzeigemodus.Art.Woche_klein && curDate.IsDaylightSavingTime() != nextDate.IsDaylightSavingTime())
      {
        if (curDate.IsDaylightSavingTime()) w += bHalb; // Sommerzeit -> Winterzeit
        else w -= bHalb; // Winterzeit -> Sommerzeit
      }

      int X = 0;

      // The label of the first segment is built from nextDate minus seven days, the start of the
      // week that contains the range start.
      listeZeitleistenobjekte.Add(new FLSZeitObjekt(X, 0, w, this.imageZeit.Height, ZephirKW + ZeitleisteWochenString(nextDate.AddDays(-7), AnzeigeModus),
        curDate, fontsize, Color.Black, AnzeigeModus));
      X = w;
      // Each further segment is a full week (bWoche) except the last, which is cut at the range
      // end and sized by its whole days.
      while (nextDate < AnzeigeBisLokal)
      {
        curDate = nextDate;
        nextDate = curDate.AddDays(7);
        if (nextDate > AnzeigeBisLokal)
        {
          nextDate = AnzeigeBisLokal;
          ts = nextDate - curDate;
          w = bTag * (int)ts.TotalDays;
        }
        else
          w = bWoche;
        if (AnzeigeModus != Anzeigemodus.Art.Woche_klein && curDate.IsDaylightSavingTime() != nextDate.IsDaylightSavingTime())
        {
          if (curDate.IsDaylightSavingTime()) w += bHalb; // Sommerzeit -> Winterzeit
          else w -= bHalb; // Winterzeit -> Sommerzeit
        }

        listeZeitleistenobjekte.Add(new FLSZeitObjekt(X, 0, w, this.imageZeit.Height, ZephirKW + ZeitleisteWochenString(curDate, AnzeigeModus),
          curDate, fontsize, Color.Black, AnzeigeModus));
        X += w;
      }
      MaxOffSetX = X;
    }

    /// <summary>
    /// Lädt und zeichnet den neuen Plan.
    /// </summary>
    public void LoadPlan()
    {
    }

    /// <summary>
    /// Rechnet Ortsangaben in Zeit um. Der Offset wird von Mitternacht in Lokaler Zeit aus berechnet.
    /// Also die beinhaltet Sommerzeit.
    /// </summary>
    /// <param name="Zeit">Zeitpunkt in 'Local Time'</param>
    /// <returns></returns>
    public int LokaleZeit2Offset(DateTime Zeit)
    {
      // DateTime subtraction works on the wall clock, so the raw result ignores the hour gained or
      // lost at a daylight-saving change; the correction below adds or removes one hour of pixels
      // (value/2).
      TimeSpan ts = Zeit - AnzeigeVonLokal;
      double retVal = (int)anzeigemodus * 12d * ts.TotalDays;
      if (AnzeigeVonLokal.IsDaylightSavingTime() != Zeit.IsDaylightSavingTime())
      {
        // Example with value 4 (48 px per day, 2 per hour): range start in winter time, Zeit 31
        // days later in summer time gives 1488; Zeit is in summer time and the result is positive,
        // so 2 is subtracted, giving 1486. Across the autumn change the hour is added instead.
        if (Zeit.IsDaylightSavingTime() == retVal > 0)
          retVal -= (int)anzeigemodus / 2d;
        else
          retVal += (int)anzeigemodus / 2d;
      }
      // Rounds half to even, so 12.5 becomes 12 and 13.5 becomes 14.
      return (int)Math.Round(retVal, MidpointRounding.ToEven);
    }

    /// <summary>
    /// Collects the messages of every row and then adds the conflicts the row collection finds for
    /// the host form.
    /// </summary>
    public List<FLSagMeldung> Meldungen()
    {
      List<FLSagMeldung> list = new List<FLSagMeldung>();

      if (this.listeZeichenObjekte != null)
        foreach (FLSZeichenObjekte zo in this.listeZeichenObjekte)
          list.AddRange(zo.Meldungen);

      list.AddRange(this.listeZeichenObjekte.GetKonflikte(parentForm));

      return list;
    }

    /// <summary>
    /// Rechnet Ortsangaben wieder in Zeit um
    /// Wegen Zeitumstellung kann es vorkommen, dass eine Stunde mehr angezeigt wird.
    /// </summary>
    /// <param name="Offset">Offset</param>
    /// <returns></returns>
    public DateTime Offset2LokaleZeit(int Offset)
    {
      // Ticks per pixel: 7.2e10 divided by the mode value matches value*12 pixels per day, since a
      // day has 8.64e11 ticks. Example value 4: 1.8e10 ticks, half an hour per pixel.
      double offset_ticks = 7.2e10 / (int)anzeigemodus;
      TimeSpan ts = new TimeSpan((long)Math.Round(offset_ticks * Offset, MidpointRounding.ToEven));
      DateTime retVal = AnzeigeVonLokal.Add(ts);
      // Reverses the correction of LokaleZeit2Offset. Example value 4: pixel 1486 gives 743 hours,
      // a wall-clock 23:00 on the previous day; that time is in summer time and later than the
      // range start, so one hour is added and the result is midnight, matching the
      // LokaleZeit2Offset example.
      if (AnzeigeVonLokal.IsDaylightSavingTime() != retVal.IsDaylightSavingTime())
      {
        if (retVal.IsDaylightSavingTime() == retVal > AnzeigeVonLokal)
          retVal = retVal.AddHours(1);
        else
          retVal = retVal.AddHours(-1);
      }
      return retVal;
    }

    /// <summary>
    /// Rechnet ein Offset im Leitstand ohne Berücksichtigung der Zeitumstellung in Zeit um.
    /// </summary>
    /// <param name="Offset">X-Offset im Leitstand</param>
    /// <returns></returns>
    public DateTime Offset2UTC(int Offset)
    {
      // Linear conversion without daylight-saving correction, the inverse of UTC2Offset; the drop
      // handler uses it for start and end resizing.
      double offset_ticks = 7.2e10 / (int)AnzeigeModus;
      TimeSpan ts = new TimeSpan((long)Math.Round(offset_ticks * Offset, MidpointRounding.ToEven));
      return AnzeigeVonLokal.Add(ts);
    }

    #region Pfeile anzeigen

    /// <summary>
    /// Zeigt das Pfeil-Image am angebenen Zeitpunkt an, indem die Zeitleiste ans den Zeitpunkt verschoben wird.
    /// Außerdem wird der Pfeil sofort gezeichnet.
    /// </summary>
    /// <param name="Z">Die RessBelegung deren anfangs/Endzeitpunkt der Pfeil zeign soll</param>
    /// <returns></returns>
    public bool PfeilAnzeigen(flsRessourcenbelegung Z)
    {
      if (listeZeichenObjekte == null)
        return false;

      FLSZeichenObjekte OutparamterAngeziegtesObject = null;
      // Finds the assignment for the booking and the row that shows it; an assignment missing from
      // the board or lying fully outside the display range returns false and nothing moves.
      feinzuordnung lefz = listeZeichenObjekte.GetZuordnung(Z, out OutparamterAngeziegtesObject);
      if (lefz == null || lefz.EndeZeit < AnzeigeVonLokal || lefz.StartZeit > AnzeigeBisLokal)
        return false;
      DateTime zeigazeit = lefz.StartZeit;
      // The marker's X is the assignment's left edge in content coordinates, at least 10 px.
      // Before the call the view scrolls vertically: up to the assignment's top if that is above
      // the view, or down if its bottom lies more than 20 px below the panel.
      int y = Math.Max(lefz.DrawCoordLeft, 10);
      if (zeigazeit < AnzeigeVonLokal)
        zeigazeit = AnzeigeVonLokal;
      // Y-Koordinate von Zuordnung Maßgebend
      if (OffsetY > lefz.DrawCoordTop)
        OffsetY = lefz.DrawCoordTop;
      else if (lefz.DrawCoordBottom > OffsetY + panelTafel.Height + 20)
        OffsetY = lefz.DrawCoordBottom - panelTafel.Height + 20;

      // Centres the start time (clamped to the range start) horizontally and shows the marker at
      // the assignment's bottom, kept at least 15 px above the end of the content.
      SetGezeigteZeitPfeil(zeigazeit, y, Math.Min(lefz.DrawCoordBottom, this.listeZeichenObjekte.Height - 15));
      return true;
    }

    /// <summary>
    /// Zeigt das Pfeil-Image am angebenen Zeitpunkt an, indem die Zeitleiste ans den Zeitpunkt verschoben wird.
    /// Außerdem wird der Pfeil sofort gezeichnet.
    /// </summary>
    /// <param name="Meldung">Meldung deren Zeitpunkt gezeigt werden soll</param>
    /// <returns></returns>
    public bool PfeilAnzeigen(FLSagMeldung Meldung)
    {
      if (listeZeichenObjekte == null)
        return false;

      FLSZeichenObjekte OutparamterAngeziegtesObject = null;
      feinzuordnung lefz = listeZeichenObjekte.GetZuordnung(Meldung, out OutparamterAngeziegtesObject);
      if (lefz == null || lefz.EndeZeit < AnzeigeVonLokal || lefz.StartZeit > AnzeigeBisLokal)
        return false;
      DateTime zeigazeit;
      int y = 0;
      // Late-finish messages point at the assignment's end (right edge), all other message types
      // at its start.
      if (Meldung.typ == FLSagMeldungTyp.VERSPÄTET_BEENDET || Meldung.typ == FLSagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
      {
        zeigazeit = lefz.EndeZeit;
        y = Math.Max(lefz.DrawCoordRight, 10);
      }
      else
      {
        zeigazeit = lefz.StartZeit;
        y = Math.Max(lefz.DrawCoordLeft, 10);
      }

      if (zeigazeit < AnzeigeVonLokal)
        zeigazeit = AnzeigeVonLokal;
      // Y-Koordinate von Zuordnung Maßgebend
      if (OffsetY > lefz.DrawCoordTop)
        OffsetY = lefz.DrawCoordTop;
      else if (lefz.DrawCoordBottom > OffsetY + this.panelTafel.Height + 20)
        OffsetY = lefz.DrawCoordBottom - this.panelTafel.Height + 20;

      SetGezeigteZeitPfeil(zeigazeit, y, Math.Min(lefz.DrawCoordBottom, this.listeZeichenObjekte.Height - 15));
      return true;
    }

    #endregion Pfeile anzeigen

    #region Drucken
    // Drucken

    public void Print(bool Preview)
    {
      // Each page is produced by printDoc_PrintPage, which renders the whole control.
      PrintDocument pd = new PrintDocument();
      pd.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);
      pd.DocumentName = Sprachtools.Translate("Fertigungsleitstand");
      pd.DefaultPageSettings.Margins = new Margins(20, 20, 20, 20);
      // Landscape follows the control's aspect; the paper size is named A3 but uses the control's
      // height and width, which PaperSize takes in hundredths of an inch.
      pd.DefaultPageSettings.Landscape = (this.Width > this.Height);
      pd.DefaultPageSettings.PaperSize = new PaperSize("A3", this.Height, this.Width);

      DialogResult r;
      // Without preview the print dialog is shown, with preview the preview dialog; either way the
      // document is printed only when the dialog returns OK.
      if (!Preview)
      {
        using (PrintDialog dlg = new PrintDialog())
        {
          dlg.Document = pd;
          r = dlg.ShowDialog(this);
        }
      }
      else
      {
        using (PrintPreviewDialog ppd = new PrintPreviewDialog())
        {
          ppd.Document = pd;
          r = ppd.ShowDialog(this);
        }
      }
      // if print button pressed in dlg, then print
      if (r == DialogResult.OK)
      {
        try
        {
          // Print errors are reported through ZephirEvents instead of propagating.
          pd.Print();
        }
        catch (Exception ex)
        {
          Trace.WriteLine("Exception");
          ZephirEvents.Notification(ex);
        }
      }
    }
    #endregion

    /// <summary>
    /// Verschiebt die Zeitleiste an die angegebene Zeit.
    /// </summary>
    /// <param name="Zeit">zu zeigende Zeit</param>
    public void SetGezeigteZeit(DateTime Zeit, bool LinieAnzeigen)
    {
      int a, b; //a = OffsetX

      if (Zeit < AnzeigeVonLokal || Zeit > AnzeigeBisLokal)
        return;

      this.fullDraw = true;
      // a is the left edge that centres Zeit; b is the last pixel of the range. Example: view 800
      // px wide, Zeit at pixel 1000, range end at 2000: a = 600, b = 1999, and 600+800 <= 1999
      // keeps 600.
      a = LokaleZeit2Offset(Zeit) - (this.imageTafel.Width >> 1);
      b = LokaleZeit2Offset(AnzeigeBisLokal) - 1;

      // If centring would pass the range end, the view is aligned to the right end of the timeline
      // instead; the clamp below keeps the result between 0 and b, so near the range start the
      // view begins at 0.
      if (a + this.imageTafel.Width > b)
        a = this.MaxOffSetX - this.imageTafel.Width;

      if (a < 0)
        this.offsetX = 0;
      else if (a > b)
        this.offsetX = b;
      else
        this.offsetX = a;
      // offsetX is written directly here, bypassing the OffsetX setter, and the scrollbar is set
      // to match; fullDraw was already set above.
      this.hScrollBar.Maximum = b;
      this.hScrollBar.Value = this.offsetX;

      // Suchstrahl anzeigen
      if (LinieAnzeigen)
      {
        this.dtGoto = Zeit;
        // Disabling and enabling restarts the timer, so the green line stays for the full interval
        // even if a previous search line was still shown.
        this.timerGoto.Enabled = false;
        this.timerGoto.Enabled = true;
        this.Refresh();
      }
    }

    /// <summary>
    /// Setzt die gezeigte Zeit und zeichnet einen Pfeil an die gegebenen Koordinaten
    /// </summary>
    /// <param name="Zeit"></param>
    private void SetGezeigteZeitPfeil(DateTime Zeit, int X, int Y)
    {
      int a, b;

      if (Zeit < AnzeigeVonLokal || Zeit > AnzeigeBisLokal)
        return;

      this.fullDraw = true;
      // Same horizontal positioning as SetGezeigteZeit.
      a = LokaleZeit2Offset(Zeit) - (this.imageTafel.Width >> 1);
      b = LokaleZeit2Offset(AnzeigeBisLokal) - 1;

      if (a + this.imageTafel.Width > b)
      {
        a = this.maxOffsetX - this.imageTafel.Width;
      }

      if (a < 0)
        this.offsetX = 0;
      else if (a > b)
        this.offsetX = b;
      else
        this.offsetX = a;
      this.hScrollBar.Maximum = b;
      this.hScrollBar.Value = this.offsetX;

      // Pfeil
      this.pfeilKoordinaten = new Point(X, Y);
      // Restarting the timer keeps the marker for its full interval; timerPfeil_Tick hides it
      // again.
      this.pfeilAnzeigen = true;
      this.timerPfeil.Enabled = false;
      this.timerPfeil.Enabled = true;
      this.Refresh();
    }

    private void SetSelectedZuordnungNull(bool reset)
    {
      // EndDrag receives the reset flag; the drop handler passes true unless the drop produced new
      // planning. The field is cleared in both cases.
      if (dragDropZuordnung != null)
        dragDropZuordnung.EndDrag(reset);
      dragDropZuordnung = null;
    }

    /// <summary>
    /// Rechnet UTC-Ortsangaben in Zeit um. Der Offset wird von 'AnzeigeVon' in Lokaler Zeit aus berechnet. 
    /// </summary>
    /// <param name="UTC">Zeitpunkt</param>
    /// <returns></returns>
    public int UTC2Offset(DateTime UTC)
    {
      TimeSpan ts = UTC - AnzeigeVonLokal;
      return (int)Math.Round((int)AnzeigeModus * 12 * ts.TotalDays, MidpointRounding.ToEven);
    }

    /// <summary>
    /// Zeichnet die Pfeile auf dem ZeichnenPanel und rechnet sie dazu erstmal aus
    /// </summary>
    public void VonBisPfeileBerechnen()
    {
      List<feinzuordnung> auftragsZuordnungen = null;

      ClearPfeile();
      // Arrows are built only when enabled in the user settings and an assignment is selected;
      // otherwise both lists stay empty after ClearPfeile.
      if (parentForm.NutzerEinstellungen.PfeileAnzeigen && parentForm.AktuelleZuordnung != null)
      {
        if (parentForm.AktuelleZuordnung.FertigungsauftragID != 0)
        {
          Fertigungsauftrag fa = new Fertigungsauftrag(this.parentForm.AktuelleZuordnung.FertigungsauftragID);
          List<int> faIds = new List<int>();
          faIds.Add(fa.ID);
          // All assignments of the selected order are loaded and sorted by start time, so
          // neighbours in the list are the preceding and following work steps in time.
          auftragsZuordnungen = feinzuordnung.QuickSort(feinzuordnung.LadeEinträgeFA(faIds, null,
            parentForm.NutzerEinstellungen), FLSsortierung.STARTZEIT);
        }
        // An order with a single assignment has no neighbours to connect.
        if (listeZeichenObjekte != null && auftragsZuordnungen != null && auftragsZuordnungen.Count > 1)
        {
          feinzuordnung zuordVorher = null, zuordNachher = null;
          // The selected assignment is found by ID; its neighbours in the sorted list are taken,
          // with none before the first or after the last.
          for (int i = 0; i < auftragsZuordnungen.Count; ++i)
          {
            if (auftragsZuordnungen[i].ID == parentForm.AktuelleZuordnung.ID)
            {
              if (i > 0) zuordVorher = auftragsZuordnungen[i - 1];
              if (i >= auftragsZuordnungen.Count - 1) break;
              zuordNachher = auftragsZuordnungen[i + 1];
              break;
            }
          }
          // The predecessor's end point connects to the selected assignment's start point
          // (pfeilVon), and the selected end to the successor's start (pfeilBis); BerechnePfeile
          // drops a pair when either point has a negative Y.
          if (zuordVorher != null)
            BerechnePfeile(listeZeichenObjekte.GetPoint(zuordVorher, false, imageTafel.Width, true, this),
              listeZeichenObjekte.GetPoint(parentForm.AktuelleZuordnung,
              true, LokaleZeit2Offset(AnzeigeBisLokal), false, this), pfeilVon);
          if (zuordNachher != null)
            BerechnePfeile(listeZeichenObjekte.GetPoint(parentForm.AktuelleZuordnung, false, imageTafel.Width, false, this),
              listeZeichenObjekte.GetPoint(zuordNachher, true, LokaleZeit2Offset(AnzeigeBisLokal)
              , true, this), pfeilBis);
        }
      }
    }

    #region ZeichenObjektCollection füllen

    private void ZeilenErzeugen()
    {
      try
      {
        // The progress dialog is closed in finally, also when a load throws.
        ProgressDialogAsync.StartProgressbar(parentForm,
          Sprachtools.Translate("Lade Leitstand..."));

        // Arguments are evaluated before the call, so the loaders for interruptions and absences
        // still see the old rows in this.Objekte, which the called overload clears afterwards.
        this.ZeilenErzeugen(this.AnzeigeModus, parentForm.WerkbereichID,
          feinzuordnung.LadeEinträge(this.AnzeigeVonLokal, this.AnzeigeBisLokal, null,
            parentForm.Suchtyp, parentForm.WerkbereichID, ZuordnungStatus.FEINTERMINIERT,
            parentForm.NutzerEinstellungen),
          FLSZeitErfassung.LadeEinträgeSortiert(this.AnzeigeVonLokal, this.AnzeigeBisLokal),
          FLSUnterbrechungObjekt.LadeUnterbrechungen(this.AnzeigeVonLokal, this.AnzeigeBisLokal, this.Objekte),
          FLSAbwesenheitObjekt.LadeAbwesenheiten(this.AnzeigeVonLokal, this.AnzeigeBisLokal, this.Objekte),
          null, LeitstandNutzereinstellungen.GetNutzereinstellungen(User.Current.ID));
      }
      finally
      {
        ProgressDialogAsync.DisposeProgressbar();
      }
    }

    /// <summary>
    /// Lädt die Einträge aus der Datenbank, die zum gesuchten Fertigungsauftrag gehören.
    /// </summary>
    /// <param name="Auftrag">Der Auftrag dessen Zuordnungen geladen werden sollen</param>
    public void ZeilenErzeugen(Fertigungsauftrag Auftrag)
    {
      // Without an order, the normal range-based reload runs.
      if (Auftrag == null)
      {
        this.ZeilenErzeugen();
        return;
      }

      // The timeline objects are cleared here, so ZeitLeisteZeichnen has to rebuild them before
      // the timeline shows again.
      this.listeZeitleistenobjekte.Clear();
      IList<int> flsIds = new List<int>();
      flsIds.Add(Auftrag.ID);

      MaschinenCollection mColl = new MaschinenCollection();
      mColl.Ladeeinträge(flsIds);
      ArbeitskraftCollection aColl = new ArbeitskraftCollection();
      aColl.Ladeeinträge(flsIds);

      // Resources, assignments and recorded times are loaded for this order only, while
      // interruptions and absences still use the display range; the bar-width argument is passed
      // as false and the last flag marks an order-based load.
      this.listeZeichenObjekte.ObjekteNeuEinlesen(mColl, aColl,
       feinzuordnung.LadeEinträgeFA(flsIds, null, null), FLSZeitErfassung.LadeEinträgeFA(flsIds),
        FLSUnterbrechungObjekt.LadeUnterbrechungen(this.AnzeigeVonLokal, this.AnzeigeBisLokal, Objekte),
        FLSAbwesenheitObjekt.LadeAbwesenheiten(this.AnzeigeVonLokal, this.AnzeigeBisLokal, Objekte), false, this, true);
      // Zero widths force Paint to redo both scrollbars for the new content.
      lastImageDrawWidth = 0;
      lastImageDrawHeight = 0;

      this.fullDraw = true;
    }

    /// <summary>
    /// Erstellt die Zeilen im Leitstand.
    /// Zuvor müssen wichtigen Eigenschaften geladen werden.
    /// </summary>
    /// <param name="AnzeigeModus"></param>
    /// <param name="Werkbereich"></param>
    /// <param name="Zuordnungen"></param>
    /// <param name="Zeiterfassungen"></param>
    /// <param name="Objekte"></param>
    /// <param name="Abwesenheiten"></param>
    /// <param name="UserSettings"></param>
    public void ZeilenErzeugen(Anzeigemodus.Art AnzeigeModus, int Werkbereich, IList<feinzuordnung> Zuordnungen,
      IList<FLSZeitErfassung> Zeiterfassungen, IList<FLSUnterbrechungObjekt> Objekte, IList<FLSAbwesenheitObjekt> Abwesenheiten,
      IList<int> Auftragids, LeitstandNutzereinstellungen UserSettings)
    {
      // The passed mode becomes the board scale before any rows are built.
      anzeigemodus = AnzeigeModus;
      listeZeichenObjekte.Clear();
      MaschinenCollection mColl = new MaschinenCollection();
      ArbeitskraftCollection aColl = new ArbeitskraftCollection();
      // With order IDs only the machines and workers of those orders are loaded; otherwise those
      // of the work area, filtered by the user settings.
      if (Auftragids != null && Auftragids.Count != 0)
      {
        mColl.Ladeeinträge(Auftragids);
        aColl.Ladeeinträge(Auftragids);
      }
      else
      {
        mColl.Ladeeinträge(Werkbereich, UserSettings);
        aColl.Ladeeinträge(Werkbereich, UserSettings);
      }

      this.listeZeichenObjekte.ObjekteNeuEinlesen(mColl, aColl,
        Zuordnungen, Zeiterfassungen, Objekte, Abwesenheiten, BreiteBalken, this, Auftragids != null && Auftragids.Count != 0);
      // Zeroing both widths makes the next Paint recalculate the scrollbars for the new rows.
      lastImageDrawWidth = 0;
      lastImageDrawHeight = 0;

      this.fullDraw = true;
    }

    /// <summary>
    /// Berechnet die Koordinaten.
    /// Zuvor müssen wichtigen Eigenschaften geladen werden.
    /// </summary>
    public void ZeilenHöheBerechnen()
    {
      if (listeZeichenObjekte != null)
        listeZeichenObjekte.BerechneHöhe(BreiteBalken);
      // Only the height changes, so only the vertical scrollbar is recalculated on the next paint.
      lastImageDrawHeight = 0;
      this.fullDraw = true;
    }

    #endregion ZeichenObjektCollection füllen

    #region Zeitleiste

    private string ZeitleisteWochenString(DateTime Date, Anzeigemodus.Art AnzeigeModus)
    {
      // The label is the week number on the first line and the week's dates on the second: day and
      // month only in Woche_klein, short dates otherwise, spanning Date to Date plus six days.
      if (AnzeigeModus == Anzeigemodus.Art.Woche_klein)
        return " " + calendar.GetWeekOfYear(Date, cwr, dow).ToString() + "\r\n" + Date.Day.ToString() + "." + Date.Month.ToString() + ". - " + Date.AddDays(6).Day.ToString() + "." + Date.AddDays(6).Month.ToString() + '.';
      else
        return " " + calendar.GetWeekOfYear(Date, cwr, dow).ToString() + "\r\n" + Date.ToShortDateString() + " - " + Date.AddDays(6).ToShortDateString();
    }

    /// <summary>
    /// Zeichnet bzw. berechnet die Zeitleiste neu.
    /// </summary>
    public void ZeitLeisteZeichnen(Anzeigemodus.Art AnzeigeModus)
    {
      // Ranges that are reversed or longer than two years and a day are refused without any
      // change.
      if (AnzeigeVonLokal > AnzeigeBisLokal || AnzeigeVonLokal.AddYears(2).AddDays(1) < AnzeigeBisLokal)
        return;

      // Speichere die aktuell gezeigte Zeit, füge die Einstellungen in den Prozess ein, lade die Plantafel
      DateTime time = GetGezeigteZeit();

      // The middle time of the view, taken just before, is restored at the end through
      // SetGezeigteZeit, so a mode change keeps the position. Drops onto the board are allowed
      // only in edit mode.
      panelTafel.AllowDrop = parentForm != null && parentForm.EditMode;
      fullDraw = true;

      anzeigemodus = AnzeigeModus;

      // Holidays of the display range for the mandant's DefaultBundID are loaded and sorted here;
      // ErmittleFreieTage and InitZeitleisteTage read this list, so the timeline has to be built
      // after this step.
      Nutzereinstellung.Feiertage = Betriebskalender.Betriebskalendar.Betriebskalendar.FeiertageList(AnzeigeVonLokal, AnzeigeBisLokal, User.Current.Mandant.DefaultBundID).Cast<DateTime>().ToList();
      Nutzereinstellung.Feiertage.Sort(new PPS.Planung.Kapazitätsplanung.Einplanung.DateTimeComparer(false));
      Nutzereinstellung.FeiertageVonLokal = AnzeigeVonLokal.Date;
      Nutzereinstellung.FeiertageBisLokal = AnzeigeBisLokal.Date;

      TimeSpan ts = AnzeigeBisLokal - AnzeigeVonLokal;
      // Example with value 4 over 30 days: 1440 px, plus 2 when the range starts in summer time
      // and ends in winter time, minus 2 the other way round.
      widthZeitleiste = (int)anzeigemodus * 12 * (int)ts.TotalDays;
      int bSommer = (int)anzeigemodus >> 1;
      if ((int)anzeigemodus >= 1)
      {
        if (AnzeigeVonLokal.IsDaylightSavingTime() && !AnzeigeBisLokal.IsDaylightSavingTime())
          widthZeitleiste += bSommer;
        else if (!AnzeigeVonLokal.IsDaylightSavingTime() && AnzeigeBisLokal.IsDaylightSavingTime())
          widthZeitleiste -= bSommer;
      }

      listeZeitleistenobjekte.Clear();
      // Week modes build weekly segments, Tag_klein and Tag_groß daily ones, and every other mode
      // hourly ones.
      if (AnzeigeModus == PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Anzeigemodus.Art.Woche_klein
        || AnzeigeModus == PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Anzeigemodus.Art.Woche_mittel
        || AnzeigeModus == PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Anzeigemodus.Art.Woche_groß)
        InitZeitleisteWochen(AnzeigeVonLokal, AnzeigeBisLokal, AnzeigeModus);
      else if (AnzeigeModus == PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Anzeigemodus.Art.Tag_klein
        || AnzeigeModus == PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Anzeigemodus.Art.Tag_groß)
        InitZeitleisteTage(AnzeigeVonLokal, AnzeigeBisLokal, AnzeigeModus);
      else InitZeitleisteStunden(AnzeigeVonLokal, AnzeigeBisLokal, AnzeigeModus);

      // A shorter new timeline can leave the offset past its end; it is pulled back, and the
      // scrollbar is only set when its Maximum allows the value.
      if (offsetX > MaxOffSetX)
      {
        if (hScrollBar.Maximum >= MaxOffSetX)
          hScrollBar.Value = MaxOffSetX;
        offsetX = MaxOffSetX;
      }
      // Zeroing forces Paint to redo both scrollbars for the new width.
      lastImageDrawWidth = 0;
      lastImageDrawHeight = 0;
      SetGezeigteZeit(time, false);
    }

    /// <summary>
    /// Verschiebt den angezeigten Zeitraum, falls die Zuordnung außerhalb der Zeitleiste liegt.
    /// </summary>
    /// <param name="LefZuordnung">Die zu prüfende Zuordnung</param>
    /// <returns>true, falls der Zeitraum verschoben wurde</returns>
    private bool ZeitstrahlVerschieben(feinzuordnung LefZuordnung)
    {
      // Nothing happens when the assignment lies between pixel 0 and the timeline end.
      if (LefZuordnung == null || (LefZuordnung.DrawCoordLeft >= 0 && LefZuordnung.DrawCoordRight <= maxOffsetX))
        return false;

      DateTime gezeigteZeit = GetGezeigteZeit();
      if (LefZuordnung.DrawCoordLeft < 0)
      {
        // Starting at the first of the assignment's start month, the new range start moves forward
        // month by month until it is no more than 23 months before the shown time; the host form
        // then applies it.
        DateTime neuVon = new DateTime(LefZuordnung.StartZeit.Year, LefZuordnung.StartZeit.Month, 1);
        while (neuVon < gezeigteZeit.AddMonths(-23))
          neuVon = neuVon.AddMonths(1);
        parentForm.SetZeitVon(neuVon);
      }
      else
      {
        // The new range end is the first of the month after the assignment ends, pulled back month
        // by month to at most 23 months after the shown time; one day is subtracted so the range
        // ends on the last day of that month.
        DateTime neuBis = new DateTime(LefZuordnung.EndeZeit.Year, LefZuordnung.EndeZeit.Month, 1).AddMonths(1);
        while (neuBis > gezeigteZeit.AddMonths(23))
          neuBis = neuBis.AddMonths(-1);
        parentForm.SetZeitBis(neuBis.AddDays(-1));
      }
      return true;
    }

    #endregion Zeitleiste

    #region Eventhandler/Eventmethoden

    /// <summary>
    /// Prüft ob die angegebene Man-Power zu diesem Zeitpunkt enthalten ist, sprich, ob diese
    /// Resource zu diese Zeit im Dienst/Schicht ist.
    /// </summary>
    /// <param name="ResObj">Die Ressource</param>
    /// <param name="Time">Die Zeit für die gefragt wird</param>
    /// <returns>true falls die Zeit (Time) in den Schichten der Ressource(ResObj) enthalten ist, andernfalls: false</returns>
    public static bool InSchicht(FLSRessourcenObjekt ResObj, DateTime Time)
    {
      // Builds the shift data for this one resource and discards the shift end.
      SchichtKapazitätBuilder SKB = new SchichtKapazitätBuilder(new ArrayList() { ResObj });
      DateTime Schichtende = new DateTime();
      return InSchicht(SKB, Time, ref Schichtende);
    }

    /// <summary>
    /// Prüft ob die angegebene Man-Power zu diesem Zeitpunkt enthalten ist, sprich, ob diese
    /// Resource zu diese Zeit im Dienst/Schicht ist.
    /// </summary>
    /// <param name="SKB">Die Schichten der Ressource</param>
    /// <param name="Time">Die Zeit für die gefragt wird</param>
    /// <returns>true falls die Zeit (Time) in den Schichten der Ressource enthalten ist, andernfalls: false</returns>
    private static bool InSchicht(SchichtKapazitätBuilder SKB, DateTime Time)
    {
      DateTime Schichtende = new DateTime();
      return InSchicht(SKB, Time, ref Schichtende);
    }

    /// <summary>
    /// Prüft ob die angegebene Man-Power zu diesem Zeitpunkt enthalten ist, sprich, ob diese
    /// Resource zu diese Zeit im Dienst/Schicht ist.
    /// </summary>
    /// <param name="SKB">Die Schichten der Ressource</param>
    /// <param name="Time">Die Zeit für die gefragt wird</param>
    /// <returns>true falls die Zeit (Time) in den Schichten der Ressource enthalten ist, andernfalls: false</returns>
    private static bool InSchicht(SchichtKapazitätBuilder SKB, DateTime Time, ref DateTime Schichtende)
    {
      return InSchicht(SKB, Time, ref Schichtende, false);
    }

    /// <summary>
    /// Prüft ob die angegebene Man-Power zu diesem Zeitpunkt enthalten ist, sprich, ob diese
    /// Resource zu diese Zeit im Dienst/Schicht ist.
    /// </summary>
    /// <param name="SKB">Die Schichten der Ressource</param>
    /// <param name="Time">Die Zeit für die gefragt wird</param>
    /// <returns>true falls die Zeit (Time) in den Schichten der Ressource enthalten ist, andernfalls: false</returns>
    private static bool InSchicht(SchichtKapazitätBuilder SKB, DateTime Time, ref DateTime Schichtende, bool RekursiverAufruf)
    {
      // Holiday status is looked up for the day of Time only; a non-empty list means the day is a
      // holiday.
      List<DateTime> Ftage = Betriebskalender.Betriebskalendar.Betriebskalendar.FeiertageList(Time, Time, User.Current.Mandant.DefaultBundID).Cast<DateTime>().ToList();
      return InSchicht(SKB, Time, ref Schichtende, RekursiverAufruf, Ftage.Count > 0);
    }

    public static bool InSchicht(SchichtKapazitätBuilder SKB, DateTime Time, ref DateTime Schichtende, bool RekursiverAufruf, bool IstFeiertag)
    {
      // Schichtende is cleared first and set to the end of the first matching shift.
      Schichtende = new DateTime();
      // Only the first resource of the builder is examined; with no shift models the result is
      // false.
      if (SKB.RessSchichtmodellZuordnung[0].sez.Length == 0)
        return false;
      // Schleife für alle Ressources einer Bereiches (Bereich->1 Ressource->*Zeitmodelle->*Ewiger Zeitplan->*Einsatzplanungsobjekt)
      for (int j = 0; j < SKB.RessSchichtmodellZuordnung[0].sez.Length; ++j)
      {
        bool ResSchichModell = false;
        Zeitmodell zm = SKB.RessSchichtmodellZuordnung[0].sez[j].zm;
        // Models that are not valid at Time are skipped.
        if (zm.IsAktuell(Time))
        {
          ResSchichModell = true;
          // Weekday as 1 to 7 with Monday 1 and Sunday 7, matching epo.WoTag, and via wota-1 the
          // zero-based shift time arrays.
          int wota = (int)Time.DayOfWeek;
          if (wota == 0)
            wota = 7;
          // AktWoNummer maps the week distance from the model's start to the week number that the
          // planning objects carry.
          int awn = zm.AktWoNummer(zm.AbstandWochen(Time.Date, zm.Beginn));  // AnzahlWochen zwischen Datum und Zeitmodell Beginn
          for (int i = 0; i < SKB.RessSchichtmodellZuordnung[0].sez[j].epo.Length; ++i)
          {
            EinsatzplanungObjekt epo = SKB.RessSchichtmodellZuordnung[0].sez[j].epo[i];
            // The first planning object for this weekday and week number decides for this model.
            if (epo.WoTag == wota && epo.WoNr == awn)
            { // ein Objekt führt zur Zuordnung, nimm das erste heraus
              Betriebskalender.Betriebskalendar.Betriebskalendar bk = epo.AktSchicht;
              // A shift not marked for holidays ends the check with false on a holiday.
              if (!epo.ArbeitAnFeiertage & IstFeiertag)
                return false;
              else
              {
                // Times are stored as text with hours in the first two characters and minutes in
                // the fourth and fifth, e.g. "06:30".
                DateTime Schichtstart = new DateTime(Time.Year, Time.Month, Time.Day,
                                      Convert.ToInt32(bk.Von_k[wota - 1].Substring(0, 2)),
                                      Convert.ToInt32(bk.Von_k[wota - 1].Substring(3, 2)),
                                      0);
                DateTime Schichtende2 = new DateTime(Time.Year, Time.Month, Time.Day,
                        Convert.ToInt32(bk.Bis_k[wota - 1].Substring(0, 2)),
                        Convert.ToInt32(bk.Bis_k[wota - 1].Substring(3, 2)),
                        0);
                // A start after the end means the shift runs past midnight, so its end moves to
                // the next day: a 22:00 to 06:00 shift ends at 06:00 the following day.
                if (Schichtstart > Schichtende2) Schichtende2 = Schichtende2.AddDays(1);
                Schichtende = Schichtende2;
                // Time is on shift when it lies from start up to, but not including, the end; if
                // the shift starts later that day, the next model is checked.
                if (Schichtstart <= Time)
                  return Schichtende2 > Time;
                else
                  break;
              }
            }
          }

        }
        // This model does not apply at Time, so the next model is checked.
        if (!ResSchichModell)
          continue;
      }
      // The recursive call stops here so the previous-day check runs only once.
      if (RekursiverAufruf)
        return false;

      // Wenn der Code bis hier her kommt, hört die Schicht evtl. am Vortag auf
      // Test also einen Minute vor dem Tagesbeginn
      DateTime KorrigierterStart = new DateTime();
      // Checks 23:59 of the previous day to find an overnight shift that started yesterday; it
      // counts only if its end lies after Time. Example: shift 22:00 to 06:00 and Time 03:00:
      // today's shift starts later, the previous day at 23:59 is on shift with end 06:00 today,
      // after 03:00, so the result is true.
      DateTime Time2 = Time.Date.AddMinutes(-1);
      return InSchicht(SKB, Time2, ref KorrigierterStart, true) && KorrigierterStart > Time;
    }

    public void hScrollBar_MouseHover(object sender, EventArgs e)
    {
      // Without a host form or during drag-and-drop, hovering over the horizontal scrollbar
      // scrolls down by 39 px; otherwise nothing happens.
      if (parentForm != null && !parentForm.DragDropMode)
        return;
      OffsetY += 39;
      this.Refresh();
    }

    /// <summary>
    /// Teilt die angeklickte Belegung am Datum 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miAufteilen_Click(object sender, EventArgs e)
    {
      if (aktuellerDatensatz == null || aktuellerDatensatz.Zuordnung == null) return;
      try
      {
        using (FLSBelegungAufteilen faaSendGUI = new FLSBelegungAufteilen(aktuellerDatensatz.Zuordnung))
        {
          // Repaints the board while the dialog is moved over it; the handler is removed
          // afterwards, which works because delegates compare equal by target and method.
          faaSendGUI.Move += new EventHandler(RefreshPanel);
          if (faaSendGUI.ShowDialog((this.FindForm()) ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
          {
            try
            { // Zerstörung vermeiden, falls beim Aufteilen eine Exception geworfen wird
              aktuellerDatensatz.Zuordnung.Aufteilen(faaSendGUI.TrennDate);
            }
            catch { }
            // After OK the board is reloaded and the booking stays the selected assignment for
            // search, messages and arrows.
            AllesNeuLadenUndZeichnen(false);
            parentForm.AktuelleZuordnung = aktuellerDatensatz.Zuordnung;
            parentForm.SucheAktualisieren();
            parentForm.UpdateMeldungen();
            ClearPfeile();
          }
          faaSendGUI.Move -= new EventHandler(RefreshPanel);
        }
      }
      catch (Exception exception)
      {
        ZephirEvents.Notification(Sprachtools.Translate("Beim Aufteilen ist es ein Fehler aufgetreten! {0}", exception.Message));
      }
    }

    private void miCopyToClipboard_Click(object sender, EventArgs e)
    {
      CopyToClipboard();
    }

    private void miDrucken_Click(object sender, EventArgs e)
    {
      this.Print(false);
    }

    /// <summary>
    /// Öffnet den Nutzereinstellungsdialog
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miEinstellung_Click(object sender, EventArgs e)
    {
      // Settings can only be changed in edit mode; after OK the board repaints once the host form
      // has finished loading.
      if (!parentForm.EditMode) return;
      using (FLSNutzerEinstellungDialog neuerdialog = new FLSNutzerEinstellungDialog())
      {
        neuerdialog.Move += new EventHandler(RefreshPanel);
        if (neuerdialog.ShowDialog(this) == DialogResult.OK)
        {
          if (parentForm.Geladen)
          {
            this.Refresh();
          }
        }

        neuerdialog.Move -= new EventHandler(RefreshPanel);
      }
    }

    /// <summary>
    /// Ändert die Farbe der aktuellen Belegung
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miFarbe_Click(object sender, EventArgs e)
    {
      try
      {
        // The transaction is opened before the dialog, so a cancelled dialog rolls it back.
        User.Current.Datenbankverbindung.BeginTransaction();
        using (ColorDialog dialog = new ColorDialog())
        {
          // The dialog starts with the color for this booking's ID; the chosen color is stored
          // against the production order ID and committed, then the board is reloaded to show it.
          Color color = FarbFactory.GetAuftragColor(aktuellerDatensatz.Zuordnung.FLSRessBelegungID);
          dialog.Color = color;

          if (dialog.ShowDialog((this.FindForm()) ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
          {
            FarbFactory.SetAuftragColorLeitstand(aktuellerDatensatz.Zuordnung.FertigungsauftragID, dialog.Color);
            User.Current.Datenbankverbindung.Commit();
            AllesNeuLadenUndZeichnen(false);
          }
          else
            User.Current.Datenbankverbindung.Rollback();
        }
      }
      catch (Exception ex)
      {
        User.Current.Datenbankverbindung.Rollback();
        MessageBox.Show((this.FindForm()) ?? ZephirBaseForm4.MainWindow,
          Sprachtools.Translate("Bei der Farbveränderung ist ein Fehler aufgetreten! {0}", ex.Message));
      }
    }

    private void mifixieren_Click(object sender, EventArgs e)
    {
      if (aktuellerDatensatz == null || aktuellerDatensatz.Zuordnung == null) return;
      try
      {
        User.Current.Datenbankverbindung.BeginTransaction();
        // Writes one of two status codes depending on whether the booking is currently FIXIERT,
        // inside a transaction that is rolled back on any exception; the menu text uses the same
        // test. Then everything is reloaded.
        User.Current.Datenbankverbindung.nonquery("UPDATE flsfeinterminiert SET " +
          "eStatus=" + (aktuellerDatensatz.Zuordnung.Status == ZuordnungStatus.FIXIERT ?
          2 : 4).ToString() +
          " WHERE RessBelegungID=" + aktuellerDatensatz.Zuordnung.FLSRessBelegungID.ToString());
        User.Current.Datenbankverbindung.Commit();
        AllesNeuLadenUndZeichnen(true);
        this.Refresh();
      }
      catch (Exception ex)
      {
        User.Current.Datenbankverbindung.Rollback();
        ZephirEvents.Notification(Sprachtools.Translate("Bei der Fixierung ist ein Fehler aufgetreten! {0}", ex.Message));
      }
    }

    private void miFLSauftragAusplanen_Click(object sender, EventArgs e)
    {
      if (aktuellerDatensatz == null || aktuellerDatensatz.Zuordnung == null) return;
      // Closed or in-progress work steps are refused with a warning naming the status.
      if (aktuellerDatensatz.Zuordnung.Status == ZuordnungStatus.ABGESCHLOßEN ||
        aktuellerDatensatz.Zuordnung.Status == ZuordnungStatus.INBEARBEITUNG)
      {
        MessageBox.Show(this, Sprachtools.Translate("Der Arbeitsgang kann nicht ausgeplant werden, " +
          "da er {0} ist.", aktuellerDatensatz.Zuordnung.Status), Sprachtools.Translate("Arbeitsgang ausplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      try
      {
        User.Current.Datenbankverbindung.BeginTransaction();
        // Sets the booking's status code in flsfeinterminiert within a transaction and reloads the
        // board on success.
        User.Current.Datenbankverbindung.nonquery("UPDATE flsfeinterminiert SET " +
          "eStatus=" + 1.ToString() + " WHERE RessBelegungID=" +
          aktuellerDatensatz.Zuordnung.FLSRessBelegungID.ToString());
        User.Current.Datenbankverbindung.Commit();
        AllesNeuLadenUndZeichnen(true);
        this.Refresh();
      }
      catch (Exception ex)
      {
        User.Current.Datenbankverbindung.Rollback();
        ZephirEvents.Notification(Sprachtools.Translate("Bei der Ausplanung ist ein Fehler aufgetreten! {0}", ex.Message));
      }
    }

    private void miFLSzuordnungBearbeiten_Click(object sender, EventArgs e)
    {
      if (aktuellerDatensatz == null || aktuellerDatensatz.Zuordnung == null
        || !parentForm.EditMode)
        return;
      using (ZuordnungBearbeitenDialog dialog =
        new ZuordnungBearbeitenDialog(aktuellerDatensatz.Zuordnung.Ressourcenbelegung))
      {
        dialog.Move += new EventHandler(RefreshPanel);
        // Any result other than Cancel reloads the board and reselects the edited assignment so
        // search, messages and arrows follow it.
        if (dialog.ShowDialog(this) != DialogResult.Cancel)
        {
          if (Offset2LokaleZeit(offsetX) > aktuellerDatensatz.Zuordnung.EndeZeit || Offset2LokaleZeit(offsetX + this.imageTafel.Width) < aktuellerDatensatz.Zuordnung.StartZeit)
          { //nicht mehr im sichtbaren Bereich
            AllesNeuLadenUndZeichnen(false);
          }
          else
          {
            AllesNeuLadenUndZeichnen(false);
          }
          parentForm.AktuelleZuordnung = aktuellerDatensatz.Zuordnung;
          parentForm.SucheAktualisieren();
          parentForm.UpdateMeldungen();
          VonBisPfeileBerechnen();
        }

        dialog.Move -= new EventHandler(RefreshPanel);
      }
    }

    private void miFLSzuordnungLöschen_Click(object sender, EventArgs e)
    {
      if (aktuellerDatensatz == null || aktuellerDatensatz.Zuordnung == null || aktuellerDatensatz.ZeichenObjekt == null)
        return;

      if (MessageBox.Show(this.FindForm() ?? ZephirBaseForm4.MainWindow, Sprachtools.Translate("Möchten Sie den Eintrag wirklich entfernen?"),
          Sprachtools.Translate("Zuordnung löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        List<feinzuordnung> auftrag = new List<feinzuordnung>();
        auftrag.Add(aktuellerDatensatz.Zuordnung);
        // After deletion the row's sort is refreshed and heights are recalculated, since the row
        // may need fewer lines; the selection is then cleared.
        aktuellerDatensatz.Zuordnung.Delete();
        if (listeZeichenObjekte != null)
          listeZeichenObjekte.AktualisiereSortierung(aktuellerDatensatz.Zuordnung);

        this.ZeilenHöheBerechnen();

        parentForm.AktuelleZuordnung = null;
        parentForm.SucheAktualisieren();
        parentForm.UpdateMeldungen();
        this.Refresh();
      }

      // The context target is dropped whether or not the user confirmed.
      aktuellerDatensatz = null;
    }

    /// <summary>
    /// markiert die Aktuelle Zuordnung         
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miFLSzuordnungMarkieren_Click(object sender, EventArgs e)
    {
      // Toggles: choosing the marked order again sets the index to 0, which clears the mark;
      // otherwise this order's index becomes the marked one.
      if (aktuellerDatensatz == null || aktuellerDatensatz.Zuordnung == null) return;

      // Aktualisierung des neu gewählten FA und Aktuallisierung des ZeichnenPanel (für farbliche Markierung)
      if (parentForm.NutzerEinstellungen.MarkierterFAindex == aktuellerDatensatz.Zuordnung.FAindex)
      {
        parentForm.NutzerEinstellungen.MarkierterFAindex = 0;
      }
      else
      {
        parentForm.NutzerEinstellungen.MarkierterFAindex = aktuellerDatensatz.Zuordnung.FAindex;
      }
      // Zeichnepanel aktuallisieren
      this.Refresh();
    }

    /// <summary>
    /// Links Andocken
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void milinksAndocken_Click(object sender, EventArgs e)
    {
      if (aktuellerDatensatz == null || aktuellerDatensatz.Zuordnung == null) return;

      try
      {
        // Nachbar(true) gives the time the assignment can dock to on the left; the start moves
        // there only when it is later than that time, and ÄNDERE_ENDEZEIT is passed to the change.
        DateTime datTime = aktuellerDatensatz.Zuordnung.Nachbar(true);
        if (aktuellerDatensatz.Zuordnung.StartZeit > datTime)
        {
          aktuellerDatensatz.Zuordnung.SetstartZeit(datTime, FLSzeitberechnung.ÄNDERE_ENDEZEIT);
          AllesNeuLadenUndZeichnen(true);
          this.Refresh();
        }
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// rechts andocken
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void mirechtsAndocken_Click(object sender, EventArgs e)
    {
      if (aktuellerDatensatz == null || aktuellerDatensatz.Zuordnung == null) return;

      try
      {
        // Mirror of left docking: the end moves to the time from Nachbar(false) only when it is
        // earlier than that time, passing ÄNDERE_STARTZEIT.
        DateTime datTime = aktuellerDatensatz.Zuordnung.Nachbar(false);
        if (aktuellerDatensatz.Zuordnung.EndeZeit < datTime)
        {
          aktuellerDatensatz.Zuordnung.SetendeZeit(datTime, FLSzeitberechnung.ÄNDERE_STARTZEIT);
          AllesNeuLadenUndZeichnen(true);
          this.Refresh();
        }
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Blendet die Maschine/Arbeitskraft aus der Ressourcenleiste des Leitstands aus
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miRessourceAusblenden_Click(object sender, EventArgs e)
    {
      if (aktuellerDatensatz != null && aktRessource != null)
      {
        try
        {
          IRessourcenInterface res = aktRessource.Ressource;

          String strSql = "";
          // Clears the bLeitstand flag of the machine or worker, then rebuilds rows and timeline
          // so the row disappears; errors roll back and are reported.
          if (res.StrukturTyp == StrukturTyp.Maschine)
            strSql += "UPDATE maschine SET bLeitstand=0 WHERE Maschinenid=" + res.ID.ToString();
          else if (res.StrukturTyp == StrukturTyp.Arbeitskraft)
            strSql += "UPDATE arbeitskraft SET bLeitstand=0 WHERE arbeitskraftid=" + res.ID.ToString();

          User.Current.Datenbankverbindung.BeginTransaction();
          User.Current.Datenbankverbindung.nonquery(strSql);
          User.Current.Datenbankverbindung.Commit();

          ZeilenErzeugen();
          ZeitLeisteZeichnen(AnzeigeModus);
          this.Refresh();
        }
        catch (Exception ex)
        {
          User.Current.Datenbankverbindung.Rollback();
          ZephirEvents.Notification(ex);
        }
      }
      // Arrows are cleared in every case.
      ClearPfeile();
    }

    private void mmiPrintPreview_Click(object sender, EventArgs e)
    {
      this.Print(true);
    }

    private void panelRessource_MouseDown(object sender, MouseEventArgs e)
    {
      // Only active when the control sits on an FLSFein form, the same guard as in the other mouse
      // handlers.
      if (!(this.ParentForm is FLSFein)) return;
      this.Focus();
      if (listeZeichenObjekte == null) return;
      if (e.Button == MouseButtons.Left)
      {
        // A left press on a resource row starts moving that row in the list; headings cannot be
        // moved, so üoDrag is dropped for them.
        üoDrag = listeZeichenObjekte.GetÜbersichtObjekt(e.Y + offsetY);
        if (üoDrag != null && üoDrag.ZeichenObjekt != null)
        {
          if (üoDrag.ZeichenObjekt is FLSRessourcenObjekt)
            üoDrag.BeginDrag(new Point(e.X + offsetX, e.Y + offsetY));
          else
            // nur Ressourcenobjekte können verschoben werden
            üoDrag = null;
        }
      }
      else if (e.Button == MouseButtons.Right)
      {
        // The right-click menu appears only in edit mode and only for resource rows.
        if (parentForm.EditMode)
        {
          ÜbersichtObjekt uo = listeZeichenObjekte.GetÜbersichtObjekt(e.Y + offsetY);
          if (uo == null) return;

          FLSZeichenObjekte zo = uo.ZeichenObjekt;
          if (zo == null) return;

          if (!(zo is ÜberschriftenObjekt))
          { // Menü mit rechts auf FLSRessourcenObjekt
            if (zo is FLSRessourcenObjekt)
            {
              aktRessource = (FLSRessourcenObjekt)zo;
              ContextMenu contextMenu = new ContextMenu();
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Ausblenden"), new EventHandler(miRessourceAusblenden_Click)));
              aktuellerDatensatz = new ContextMenuObject();
              // The clicked time is used by miRessourcenauslastung to pick the month; the click's
              // X is converted as if it lay on the board.
              aktuellerDatensatz.GeklickterZeitpunktLokal = Offset2LokaleZeit(e.X + this.OffsetX);
              if (aktRessource.Ressource.StrukturTyp == StrukturTyp.Maschine)
              {
                contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Maschinenauslastung"), new EventHandler(miRessourcenauslastung_Click)));
              }
              else if (aktRessource.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
              {
                contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Beschäftigungsgrad"), new EventHandler(miRessourcenauslastung_Click)));
              }
              contextMenu.MenuItems.Add(new MenuItem("-"));
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einstellungen"), new EventHandler(miEinstellung_Click)));
              contextMenu.Show(this.panelRessource, new Point(e.X, e.Y));
            }
          }
        }
      }
    }

    /// <summary>
    /// Zeigt die aktuelle Auslastung der Ressource an
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miRessourcenauslastung_Click(object sender, EventArgs e)
    {
      if (listeZeichenObjekte == null || aktuellerDatensatz == null || aktuellerDatensatz.GeklickterZeitpunktLokal == DateTime.MinValue) return;
      DateTime datum = aktuellerDatensatz.GeklickterZeitpunktLokal.Date;
      // Moves back to the first of the month: the 17th goes back 16 days.
      datum = datum.AddDays(1 - datum.Day);
      try
      {
        using (FLSRessourcenAuslastung rad = new FLSRessourcenAuslastung(datum, aktRessource.Ressource))
        {
          rad.ShowDialog(this);
        }
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    public void panelEcke_MouseMove(object sender, MouseEventArgs e)
    {
      if (parentForm != null && parentForm.DragDropMode)
      {
        // Converts the corner-panel position to board coordinates via screen coordinates and
        // forwards it as a left-button move, so edge scrolling works while dragging over the
        // corner.
        Point p = panelTafel.PointToClient(panelEcke.PointToScreen(e.Location));
        panelTafel_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
      }
    }

    private void panelRessource_MouseMove(object sender, MouseEventArgs e)
    {
      if (!(this.ParentForm is FLSFein)) return;
      // During an assignment drag the move is forwarded to the board; otherwise a row move is in
      // progress when üoDrag is set.
      if (parentForm.DragDropMode)
      {
        Point p = panelTafel.PointToClient(panelRessource.PointToScreen(e.Location));
        panelTafel_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
      }
      else
      {
        if (üoDrag == null) return;

        // Dragging a row to the top or bottom edge scrolls 30 px at a time, clamped to the content
        // height; field and scrollbar are set directly, without fullDraw.
        if (e.Y <= 0)
        {
          offsetY = Math.Max(0, offsetY - 30);
          this.vScrollBar.Value = offsetY;
        }
        else if (e.Y >= panelTafel.Height)
        {
          offsetY = Math.Min(Math.Max(this.listeZeichenObjekte.Height - panelTafel.Height, 0), offsetY + 30);
          this.vScrollBar.Value = offsetY;
        }
        üoDrag.Drag(new Point(e.X + offsetX, e.Y));
        this.Refresh();
      }
    }

    public void panelRessource_MouseUp(object sender, MouseEventArgs e)
    {
      if (!(this.ParentForm is FLSFein)) return;
      if (üoDrag == null) return;
      // The row under the release point is the swap target; rows are rebuilt only if the swap took
      // place.
      ÜbersichtObjekt uo = listeZeichenObjekte.GetÜbersichtObjekt(e.Y + offsetY);
      üoDrag.EndDrag();
      bool b = listeZeichenObjekte.Tauschen(üoDrag, uo);
      üoDrag = null;
      if (b)
      {
        ZeilenErzeugen();
      }
      ClearPfeile();
      this.Refresh();
    }

    public void panelTafel_MouseDown(object sender, MouseEventArgs e)
    {
      if (!(this.ParentForm is FLSFein)) return;
      // A second left press within the 300 ms window and 4 px of the previous one on an assignment
      // opens the edit dialog and ends handling.
      if (e.Button == MouseButtons.Left && timerDoppelklick.Enabled && Math.Abs(letzterKlick.X - e.X) < 4 && Math.Abs(letzterKlick.Y - e.Y) < 4)
      {
        FLSZeichenObjekte zo = listeZeichenObjekte.GetZeichenObjekt(e.Y + OffsetY);
        if (zo != null && zo is FLSRessourcenObjekt)
        {
          feinzuordnung lefz = listeZeichenObjekte.GetZuordnung(e.X + offsetX, e.Y + offsetY);
          if (lefz != null)
          {
            toolTip.SetToolTip(panelTafel, "");
            aktuellerDatensatz = new ContextMenuObject();
            aktuellerDatensatz.ZeichenObjekt = zo;
            aktuellerDatensatz.Zuordnung = lefz;
            miFLSzuordnungBearbeiten_Click(null, null);
            return;
          }
        }
      }
      // Every other press restarts the double-click window and records the position.
      this.timerDoppelklick.Enabled = true;
      this.letzterKlick.X = e.X;
      this.letzterKlick.Y = e.Y;
      this.Focus();
      // Clears any previous drag state of the host form before a new assignment is picked up.
      parentForm.ResetDragDrop();
      this.Cursor = Cursors.Default;
      if (listeZeichenObjekte == null) return;
      this.Refresh();
      // The assignment under the press becomes the drag candidate and the selection, and drag mode
      // is switched on; a press on empty space clears the selected order and booking. The drag
      // itself only starts in panelTafel_MouseMove once the pointer has moved far enough.
      this.dragDropZuordnung = listeZeichenObjekte.GetZuordnung(e.X + offsetX, e.Y + offsetY);
      if (this.dragDropZuordnung != null)
      {
        this.dragStartPoint = e.Location;
        parentForm.DragDropMode = true;
        parentForm.AktuelleZuordnung = this.dragDropZuordnung;
        parentForm.SetAuftragUndBelegung(this.dragDropZuordnung.FertigungsauftragID, parentForm.AktuelleZuordnung);
      }
      else parentForm.SetAuftragUndBelegung(0, null);

      // Arrows are recalculated for the new selection.
      VonBisPfeileBerechnen();
    }

    public void panelTafel_MouseLeave(object sender, EventArgs e)
    {
      toolTipCaption = "";
      // Stops the pending tooltip so it does not appear after the pointer has left.
      timerMove.Enabled = false;

      this.Cursor = Cursors.Default;
    }

    public void panelTafel_MouseMove(object sender, MouseEventArgs e)
    {
      if (!(this.ParentForm is FLSFein)) return;

      // Phase one: a pressed assignment becomes a drag item once the pointer moves more than
      // DRAGPIXEL in either direction from the press point.
      if (parentForm.DragDropMode && parentForm.EditMode && parentForm.dragDropItem == null && dragDropZuordnung != null)
      {
        try
        {
          if (Math.Abs(e.X - this.dragStartPoint.X) > FSLeitstand.DRAGPIXEL ||
            Math.Abs(e.Y - this.dragStartPoint.Y) > FSLeitstand.DRAGPIXEL)
          {
            // Verhindern, dass der Mauszeiger sofort leer aussieht!
            this.Cursor = Cursors.Default;
            List<feinzuordnung> auftrag = new List<feinzuordnung>();
            auftrag.Add(this.dragDropZuordnung);
            // The source row is taken from the press point, not the current one.
            FLSZeichenObjekte drsrc = listeZeichenObjekte.GetZeichenObjekt(this.dragStartPoint.Y + OffsetY);
            if (drsrc == null) return;
            // Work steps that are in progress or closed cannot be moved. The message reads the
            // status from the dragged assignment.
            if (this.dragDropZuordnung.Status == ZuordnungStatus.INBEARBEITUNG ||
              this.dragDropZuordnung.Status == ZuordnungStatus.ABGESCHLOßEN)
            {
              ZephirEvents.Notification(Sprachtools.Translate("Der Arbeitsgang ist {0}. Damit kann er nicht verschoben werden.", this.dragDropZuordnung.Status));
              return;
            }
            else
            {
              // With the right button the grab position decides the drag mode (GetDragMode at the
              // press X), which can select start or end resizing and the SizeWE cursor; the left
              // button always moves the whole assignment.
              dragMode d =
                e.Button == MouseButtons.Right ? this.dragDropZuordnung.GetDragMode(offsetX + this.dragStartPoint.X) : dragMode.NORMAL;
              parentForm.dragDropItem = new LeitstanddargDropItem(drsrc, null, auftrag, parentForm, e.Button == MouseButtons.Right, d, e.X, e.Y);
              // Once the item exists the method returns; later moves go through the drag branch
              // below.
              dragDropZuordnung.StartDrag(this.offsetX + this.dragStartPoint.X, this.OffsetY + this.dragStartPoint.Y, d, this.anzeigemodus);
              this.Cursor = d == dragMode.NORMAL ? Cursors.Default : Cursors.SizeWE;
              ClearPfeile();
              return;
            }
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(this.FindForm() ?? ZephirBaseForm4.MainWindow, ex.Message, Sprachtools.Translate("Umplanung abgebrochen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          parentForm.DragDropMode = false;
        }
      }
      else
      {
        // Outside drag mode the tooltip timer is stopped here and restarted at the end, so the
        // tooltip appears only after the pointer rests for 620 ms at the stored position.
        this.timerMove.Enabled = false;
        Mausposition.X = e.X;
        Mausposition.Y = e.Y;
      }
      bool needRepaint = false;
      // The dragged assignment follows the pointer in content coordinates; a repaint is needed
      // only while it is visible.
      if (dragDropZuordnung != null)
      {
        dragDropZuordnung.Drag(this.offsetX + e.X, this.OffsetY + e.Y);
        needRepaint = this.dragDropZuordnung.IsVisible(this.offsetX, this.OffsetY, this.panelTafel.Width, this.panelTafel.Height);
      }
      if (parentForm.DragDropMode && parentForm.EditMode)
      {
        if (parentForm.dragDropItem != null)
        {
          // Inside a 20 px inner margin the cursor shows what a drop would do: No without rows,
          // the move or resize cursor for a board source, Cross for a source from elsewhere.
          if (e.X >= 20 && e.Y >= 20 && e.X < panelTafel.Width - 20 && e.Y < panelTafel.Height - 20)
          {
            if (listeZeichenObjekte == null || listeZeichenObjekte.Count == 0)
              this.Cursor = Cursors.No;
            else if ((parentForm.dragDropItem.Source is FLSZeichenObjekte) && listeZeichenObjekte.Contains((FLSZeichenObjekte)parentForm.dragDropItem.Source))
              this.Cursor = parentForm.dragDropItem.Mode == dragMode.NORMAL ? Cursors.Default : Cursors.SizeWE;
            else
              this.Cursor = parentForm.dragDropItem.Mode == dragMode.NORMAL ? Cursors.Cross : Cursors.SizeWE;
          }
          else
          {
            this.Cursor = Cursors.SizeAll;
            // In the margin the board scrolls in the pointer's direction unless the pointer is
            // over the host form's list view; horizontal edges take precedence over vertical ones.
            if (!parentForm.CursorOverListView(panelTafel.PointToScreen(e.Location)))
            {
              // Speed doubles per setting step: 1 << ScrollSpeed.
              int mySpeed = 1 << parentForm.NutzerEinstellungen.ScrollSpeed;
              if (e.X < 20)
              {
                // Beyond the panel edge the step is a tenth of the mode's step width, inside the
                // margin a sixteenth, each times the speed. Example: step 160 and ScrollSpeed 1
                // give 160/16*2 = 20 px or 160/10*2 = 32 px; integer division happens first.
                this.OffsetX -= (e.X < 0 ? Anzeigemodus.Schrittweite(AnzeigeModus) / 10 * mySpeed : Anzeigemodus.Schrittweite(AnzeigeModus) / 16 * mySpeed);
                needRepaint = true;
              }
              else if (e.X >= panelTafel.Width - 20)
              {
                this.OffsetX += (e.X >= panelTafel.Width ? Anzeigemodus.Schrittweite(AnzeigeModus) / 10 * mySpeed : Anzeigemodus.Schrittweite(AnzeigeModus) / 16 * mySpeed);
                needRepaint = true;
              }
              else if (e.Y >= panelTafel.Height - 20)
              {
                this.OffsetY += (4 * mySpeed);
                needRepaint = true;
              }
              else if (e.Y <= 20)
              {
                this.OffsetY -= (4 * mySpeed);
                needRepaint = true;
              }
            }
          }

          if (needRepaint) this.Refresh();
          return;
        }
      }
      // Restarts the tooltip timer from zero.
      timerMove.Start();
      this.Cursor = parentForm.dragDropItem == null || parentForm.dragDropItem.Mode == dragMode.NORMAL ? Cursors.Default : Cursors.SizeWE;
    }

    /// <summary>
    /// Wird aufgerufen, wenn die Maustaste losgelassen wird und 
    /// regelt das Ablegen der Auftragszuordnung
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void panelTafel_MouseUp(object sender, MouseEventArgs e)
    {
      if (!(this.ParentForm is FLSFein)) return;
      bool neuePlanung = false;
      bool scroll = false;
      this.Cursor = Cursors.Default;

      // Drop handling happens only in drag and edit mode with an active drag item.
      if (parentForm.DragDropMode && parentForm.EditMode)
      {
        if (parentForm.dragDropItem != null)
        {
          LeitstanddargDropItem ldI = parentForm.dragDropItem;
          if (listeZeichenObjekte == null || ldI == null) return;

          // A release at exactly the press point on a board source is only a click; the drag is
          // cancelled and the assignment reset.
          if ((ldI.Source is FLSZeichenObjekte) && listeZeichenObjekte.Contains((FLSZeichenObjekte)ldI.Source) &&
            dragStartPoint.X == e.X && dragStartPoint.Y == e.Y)
          {// der auftrag soll nur von einer Ressource gelöst werden
            parentForm.ResetDragDrop();
            this.dragStartPoint = new Point(0, 0);
            this.SetSelectedZuordnungNull(true);
            return;
          }

          // Dropping over the host form's list view hands the drop to it and resets the
          // assignment.
          if (parentForm.CursorOverListView(this.panelTafel.PointToScreen(e.Location)))
          {
            parentForm.DropOnListView(this.panelTafel.PointToScreen(e.Location));

            this.dragStartPoint = new Point(0, 0);
            this.SetSelectedZuordnungNull(true);
            return;
          }

          if (ldI.zuordnungen == null || ldI.zuordnungen.Count == 0)
          {
            SetSelectedZuordnungNull(true);
            MessageBox.Show(this.FindForm() ?? ZephirBaseForm4.MainWindow, Sprachtools.Translate("Es wurde keine Zuordnung ausgewählt."),
              Sprachtools.Translate("Zuordnung verschieben"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }

          // Normal mode places the dragged assignments on the row under the pointer; the other
          // modes resize start or end of the first assignment.
          if (ldI.Mode == dragMode.NORMAL)
          {
            // der auftrag soll verschoben / auf hintergrund gelegt werden
            int oldSize, tmpSize = 0;
            FLSZeichenObjekte zo = this.listeZeichenObjekte.GetZeichenObjekt(e.Y + offsetY);
            if (zo != null)
            {
              // Line counts of target and source rows are noted so heights are recalculated only
              // when the drop changed them.
              oldSize = zo.Zeilen;
              FLSZeichenObjekte source = ldI.Source as FLSZeichenObjekte;
              if (source != null)
                tmpSize = source.Zeilen;

              // ItemDrop returns the assignments it changed and reports through scroll whether the
              // view must move; in simulation it works with the host form's simulated assignments.
              List<PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung> changedZuo
                  = zo.ItemDrop(ldI, e.X, e.Y,
                  this.offsetX, this.offsetY, this.imageTafel.Width, this.imageTafel.Height, this.maxOffsetX,
                  e.Button == MouseButtons.Left,
                  parentForm.Planungsmodus == Planungmodus.Simulation ? ZeichenObjekte.Planungmodus.Simulation : ZeichenObjekte.Planungmodus.Normal,
                  ref parentForm.zuordungensimuliert,
                  out scroll);
              if (changedZuo != null)
              {
                foreach (var item in changedZuo)
                {
                  listeZeichenObjekte.AktualisiereSortierung(item);
                }
              }
              // New planning exists as soon as any assignment changed; this decides the reset flag
              // passed to SetSelectedZuordnungNull below.
              neuePlanung = changedZuo != null && changedZuo.Count > 0;
              if (changedZuo != null)
              {
                // The display range is extended if a changed assignment lies outside the timeline;
                // with several, only the one with the earliest start and the one with the latest
                // end are checked, the second only if it is a different assignment.
                if (changedZuo.Count == 1)
                  scroll |= ZeitstrahlVerschieben(changedZuo[0]);
                else if (changedZuo.Count > 1)
                {
                  feinzuordnung lefzAnfang = changedZuo[0], lefzEnde = changedZuo[0];
                  for (int i = 1; i < changedZuo.Count; ++i)
                  {
                    if (changedZuo[i].StartZeit < lefzAnfang.StartZeit) lefzAnfang = changedZuo[i];
                    if (changedZuo[i].EndeZeit > lefzEnde.EndeZeit) lefzEnde = changedZuo[i];
                  }
                  scroll |= ZeitstrahlVerschieben(lefzAnfang);
                  if (lefzAnfang != lefzEnde)
                    scroll |= ZeitstrahlVerschieben(lefzEnde);
                }
              }

              // Heights are recalculated only without a range shift and only when a line count
              // changed.
              if (!scroll)
              {
                if (oldSize != zo.Zeilen || (source != null && tmpSize != source.Zeilen))
                {
                  this.ZeilenHöheBerechnen();
                }
              }
            }
          }
          else
          {
            // The row showing the first assignment is looked up; without it nothing is saved.
            FLSZeichenObjekte zo;
            this.listeZeichenObjekte.GetLEFzuordnung(ldI.zuordnungen[0], out zo);
            if (zo != null)
            {
              // The drop X is converted without daylight-saving correction and limited to one
              // minute after the start for end resizing or one minute before the end for start
              // resizing.
              DateTime dragTime = Offset2UTC(this.offsetX + e.X);

              try
              {
                if (ldI.Mode == dragMode.DRAGEND)
                {
                  if (dragTime < ldI.zuordnungen[0].StartZeit.AddMinutes(1))
                    dragTime = ldI.zuordnungen[0].StartZeit.AddMinutes(1);
                }
                else if (ldI.Mode == dragMode.DRAGSTART)
                {
                  if (dragTime > ldI.zuordnungen[0].EndeZeit.AddMinutes(-1))
                    dragTime = ldI.zuordnungen[0].EndeZeit.AddMinutes(-1);
                }

                // The assignment is saved, neighbour assignments stored on it are applied to the
                // row and the list is cleared, the row is refreshed and the range shifted if
                // needed; any error is reported and treated like a range shift.
                ldI.zuordnungen[0].Save();
                if (ldI.zuordnungen[0].NachbarObjekte.Count > 0)
                {
                  zo.AktualisiereNachbarObjekte(ldI.zuordnungen[0].NachbarObjekte);
                  ldI.zuordnungen[0].NachbarObjekte.Clear();
                }
                if (zo != null)
                {
                  zo.AktualisiereLefZuordnung(ldI.zuordnungen[0]);
                  neuePlanung = true;
                }
                scroll = ZeitstrahlVerschieben(ldI.zuordnungen[0]);

                this.ZeilenHöheBerechnen();
              }
              catch (Exception ex) { scroll = true; ZephirEvents.Notification(ex); }
            }
          }
          // The dragged assignment is reset only when no new planning resulted.
          SetSelectedZuordnungNull(!neuePlanung);
          parentForm.SucheAktualisieren();
        } // if (parentForm.dragDropItem != null) {
      } // if (parentForm.DragDropMode && parentForm.EditMode) {

      // Taken before ResetDragDrop clears the host form's drag state.
      var dragDropMode = parentForm.DragDropMode && parentForm.dragDropItem != null;
      this.parentForm.ResetDragDrop();
      this.dragStartPoint = new Point(0, 0);
      // Runs for every release, also without a drag, so no assignment stays picked up.
      this.SetSelectedZuordnungNull(true);

      // After a drag the host form reloads the board, arrows are rebuilt, the data is marked as
      // changed and messages refresh; otherwise a right-click opens the context menu and a left
      // click shows the tooltip at once.
      if (dragDropMode)
      {
        parentForm.ZeichenbereichNeuladen();
        VonBisPfeileBerechnen();
        parentForm.DatensatzWurdeVerändert(null, null);
        parentForm.UpdateMeldungen();
      }
      else
      {
        if (e.Button == MouseButtons.Right)
        {
          #region Kontextmenü

          toolTip.SetToolTip(panelTafel, "");
          toolTip.Hide(this);
          FLSZeichenObjekte zo = listeZeichenObjekte.GetZeichenObjekt(e.Y + OffsetY);
          if (zo == null)
          {
            return;
          }

          // A right-click on the board clears the resource chosen in the resource panel.
          aktRessource = null;
          ContextMenu contextMenu = new ContextMenu();
          // Rechtsklick auf der Überschrift ergibt das Menü für die Auslastung
          if (zo is ÜberschriftenObjekt)
          {
            aktuellerDatensatz = new ContextMenuObject();
            aktuellerDatensatz.GeklickterZeitpunktLokal = Offset2LokaleZeit(e.X + this.OffsetX);
            if (((ÜberschriftenObjekt)zo).ObjektTyp == FLSzuordnungTyp.MASCHINE)
            {
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Maschinenauslastung"), new EventHandler(miRessourcenauslastung_Click)));
            }
            if (((ÜberschriftenObjekt)zo).ObjektTyp == FLSzuordnungTyp.ARBEITSKRAFT)
            {
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Beschäftigungsgrad"), new EventHandler(miRessourcenauslastung_Click)));
            }
          }

          // Rechtsklick auf der FLSRessourcenObjekt ergibt das Menü für Umplanung, und Ausplanung
          if (zo is FLSRessourcenObjekt)
          {
            aktuellerDatensatz = new ContextMenuObject();
            aktuellerDatensatz.Zuordnung = this.listeZeichenObjekte.GetZuordnung(e.X + offsetX, e.Y + offsetY);
            aktuellerDatensatz.ZeichenObjekt = zo;
            aktuellerDatensatz.GeklickterZeitpunktLokal = Offset2LokaleZeit(e.X + this.OffsetX);
            // Editing items need an assignment under the pointer and edit mode; print, preview and
            // clipboard are offered on every resource row.
            if (aktuellerDatensatz.Zuordnung != null && parentForm.EditMode)
            {
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Bearbeiten"), new EventHandler(miFLSzuordnungBearbeiten_Click)));
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(miFLSzuordnungLöschen_Click)));
              contextMenu.MenuItems.Add(new MenuItem("-"));
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Farbe auswählen"), new EventHandler(miFarbe_Click)));
              contextMenu.MenuItems.Add("-");
              string auftragArt = "";
              if (aktuellerDatensatz.Zuordnung.FaTyp == FertigungsauftragTyp.Angebot)
                auftragArt = Sprachtools.Translate("Angebot ausplanen");
              else auftragArt = Sprachtools.Translate("Auftrag ausplanen");

              contextMenu.MenuItems.Add(new MenuItem(auftragArt,
                new EventHandler(miFLSauftragAusplanen_Click)));
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Links andocken"), new EventHandler(milinksAndocken_Click)));
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Rechts andocken"), new EventHandler(mirechtsAndocken_Click)));
              contextMenu.MenuItems.Add("-");
              contextMenu.MenuItems.Add(new MenuItem(parentForm.NutzerEinstellungen.MarkierterFAindex == aktuellerDatensatz.Zuordnung.FAindex ? Sprachtools.Translate("Markierung aufheben") : (aktuellerDatensatz.Zuordnung.FaTyp == FertigungsauftragTyp.Angebot ? Sprachtools.Translate("Angebot markieren") : Sprachtools.Translate("Auftrag markieren")), new EventHandler(miFLSzuordnungMarkieren_Click)));
              contextMenu.MenuItems.Add(new MenuItem(aktuellerDatensatz.Zuordnung.Status == ZuordnungStatus.FIXIERT ? Sprachtools.Translate("Fixierung aufheben") : Sprachtools.Translate("Belegung fixieren"), new EventHandler(mifixieren_Click)));
              contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Belegung aufteilen"), new EventHandler(miAufteilen_Click)));
              contextMenu.MenuItems.Add("-");
            }
            contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Drucken"), new EventHandler(miDrucken_Click)));
            contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Druckvorschau"), new EventHandler(mmiPrintPreview_Click)));
            contextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Bild in Clipboard kopieren"), new EventHandler(miCopyToClipboard_Click)));
          }

          // A row that yields no items, such as a heading of another type, shows no menu.
          if (contextMenu.MenuItems.Count > 0)
          {
            contextMenu.Show(this.panelTafel, new Point(e.X, e.Y));
          }
          #endregion
        }
        else timerMove_Tick(null, null);
      }
    }

    public void panelZeit_MouseDown(object sender, MouseEventArgs e)
    {
      this.Focus();
    }

    public void panelZeit_MouseMove(object sender, MouseEventArgs e)
    {
      // Forwards time-panel moves to the board during drag-and-drop, as for the corner panel.
      if (this.ParentForm is FLSFein && parentForm.DragDropMode)
      {
        Point p = panelTafel.PointToClient(panelZeit.PointToScreen(e.Location));
        panelTafel_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
      }
    }

    /// <summary>
    /// Erstellt das Bild, das gedruckt werden soll, und gibt die entsprechenden Eventargs weiter.
    /// Also wo zu drucken ist.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
    {
      // The whole control, including scrollbars and side panels, is rendered into a new bitmap of
      // the control's size and drawn at the page origin; the bitmap is kept for CopyToClipboard.
      tempImage = new Bitmap(this.Width, this.Height);
      this.DrawToBitmap(tempImage, new Rectangle(0, 0, tempImage.Width, tempImage.Height));
      Rectangle grac = new Rectangle(0, 0, tempImage.Width, tempImage.Height);
      e.Graphics.DrawImage(tempImage, grac);
      // Printing always produces a single page.
      e.HasMorePages = false;
    }

    /// <summary>
    /// Verarbeitet die Tastenkürzel des Leitstands
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="keyData"></param>
    /// <returns></returns>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Returning true consumes the key; navigation keys scroll and repaint, zoom and other
      // shortcuts go to the host form.
      if (listeZeichenObjekte == null) return false;
      if (keyData == Keys.Left)
      {
        // Left and Right move by the mode's step width, Up and Down by 39 px, PageUp and PageDown
        // by the view height.
        OffsetX -= Anzeigemodus.Schrittweite(AnzeigeModus);
        this.Refresh();
        return true;
      }
      else if (keyData == Keys.Right)
      {
        OffsetX += Anzeigemodus.Schrittweite(AnzeigeModus);
        this.Refresh();
        return true;
      }
      else if (keyData == Keys.Up)
      {
        OffsetY -= 39; // aktuelle FA Arbeitsgang Höhe
        this.Refresh();
        return true;
      }
      else if (keyData == Keys.Down)
      {
        OffsetY += 39; // aktuelle FA Arbeitsgang Höhe
        this.Refresh();
        return true;
      }
      else if (keyData == Keys.PageUp)
      {
        this.OffsetY -= this.SizeZeichenbereich.Height;
        this.Refresh();
        return true;
      }
      else if (keyData == Keys.PageDown)
      {
        this.OffsetY += this.SizeZeichenbereich.Height;
        this.Refresh();
        return true;
      }
      else if (keyData == Keys.Home)
      {
        // Home and End move one view width, not to the range start or end; the setter clamps at
        // both ends.
        this.OffsetX -= this.SizeZeichenbereich.Width;
        this.Refresh();
        return true;
      }
      else if (keyData == Keys.End)
      {
        this.OffsetX += this.SizeZeichenbereich.Width;
        this.Refresh();
        return true;
      }
      else if (keyData == Keys.F5)
      {
        parentForm.MaskeNeuladen();
        return true;
      }
      else if (keyData == (Keys.Control | Keys.Oemplus) || keyData == (Keys.Control | Keys.Add))
      {
        parentForm.ZeitVergrößern();
        return true;
      }
      else if (keyData == (Keys.Control | Keys.OemMinus) || keyData == (Keys.Control | Keys.Subtract))
      {
        parentForm.ZeitVerkleinern();
        return true;
      }
      else if (keyData == (Keys.Control | Keys.Shift | Keys.Oemplus) || keyData == (Keys.Control | Keys.Shift | Keys.Add))
      {
        parentForm.RessourcenBreitenÄndern(true);
        return true;
      }
      else if (keyData == (Keys.Control | Keys.Shift | Keys.OemMinus) || keyData == (Keys.Control | Keys.Shift | Keys.Subtract))
      {
        parentForm.RessourcenBreitenÄndern(false);
        return true;
      }
      else if (keyData == Keys.F11 && !parentForm.Lesemodus)
      {
        // F11 is handled only outside read-only mode; otherwise it falls through and returns
        // false.
        parentForm.PanelFullScreen();
        return true;
      }
      else if (keyData == Keys.F1 || keyData == (Keys.Control | Keys.Q))
      {
        // F1 and Ctrl+Q go to the base handling; every other key is left unhandled.
        return base.ProcessCmdKey(ref msg, keyData);
      }
      else
      {
        return false;
      }
    }

    public bool PublicProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Lets the host form forward key presses to the board's shortcut handling.
      return ProcessCmdKey(ref msg, keyData);
    }

    private void RefreshPanel(object sender, EventArgs e)
    {
      this.Refresh();
    }

    /// <summary>
    /// Zeitnachmesser um Doppelklicks zu Erkennen
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void timerDoppelklick_Tick(object sender, EventArgs e)
    {
      // Ends the double-click window.
      this.timerDoppelklick.Enabled = false;
    }

    private void timerGoto_Tick(object sender, EventArgs e)
    {
      // Hides the green search line after 3.5 s.
      this.dtGoto = DateTime.MinValue;
      this.timerGoto.Enabled = false;
      this.Refresh();
    }

    private void timerMove_Tick(object sender, EventArgs e)
    {
      // The tooltip is built only outside drag mode; the timer stops itself so the text is
      // computed once per rest.
      if (!parentForm.DragDropMode)
      {
        this.timerMove.Enabled = false;
        GetToolTipCaption();
        // An empty text removes the tooltip from the board.
        if (toolTipCaption == "")
        {
          this.toolTip.SetToolTip(this.panelTafel, null);
        }
        else
        {
          this.toolTip.SetToolTip(this.panelTafel, toolTipCaption);
          this.toolTip.ShowAlways = true;
        }
        this.Refresh();
      }
    }

    private void timerPfeil_Tick(object sender, EventArgs e)
    {
      // Hides the marker after 3 s.
      this.pfeilKoordinaten = new Point(0, 0);
      this.pfeilAnzeigen = false;
      this.timerPfeil.Enabled = false;
      this.Refresh(); // Fenster neu zeichnen
    }

    public void vScrollBar_MouseHover(object sender, EventArgs e)
    {
      // Without a host form or during drag-and-drop, hovering over the vertical scrollbar scrolls
      // right by one step; otherwise nothing happens.
      if (parentForm != null && !parentForm.DragDropMode)
      {
        return;
      }
      this.OffsetX += Anzeigemodus.Schrittweite(AnzeigeModus);
      this.Refresh();
    }

    private void ZeichnenPanel_KeyDown(object sender, KeyEventArgs e)
    {
      // KeyDown and KeyUp store whether Control is held.
      this.keyControlGedrückt = e.Control;
    }

    private void ZeichnenPanel_KeyUp(object sender, KeyEventArgs e)
    {
      this.keyControlGedrückt = e.Control;
    }

    public void ZeichnenPanel_MouseMove(object sender, MouseEventArgs e)
    {
      if (parentForm != null && parentForm.DragDropMode)
      {
        // Forwards moves over the control itself, outside the board, so dragging past the board
        // edge keeps scrolling.
        Point p = panelTafel.PointToClient(this.PointToScreen(e.Location));
        panelTafel_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
      }
    }

    /// <summary>
    /// Handelt das MouseWheel-Event ab
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ZeichnenPanel_MouseWheel(object sender, MouseEventArgs e)
    {
      // The wheel is ignored until the host form has loaded.
      if (parentForm == null || !parentForm.Geladen)
        return;
      // With Control held, a turn toward the user (negative Delta) calls ZeitVergrößern and a turn
      // away calls ZeitVerkleinern.
      if (keyControlGedrückt)
      {
        if (e.Delta < 0)
          parentForm.ZeitVergrößern();
        else
          parentForm.ZeitVerkleinern();
      }
      else
      {
        // Without Control the board scrolls by half the wheel delta: one notch of 120 scrolls 60
        // px.
        this.OffsetY -= e.Delta / 2;
        this.Refresh();
      }
    }

    /// <summary>
    /// Testet/Berechnet ob der sichtbare Bereich geändert wurde bzw. eine neuer geladen werden
    /// muss.
    /// Muss eigentlich nur beim ersten mal aufgerufen werden, oder wenn sich die Höhe oder
    /// die Breite ändert (z.B. durch vergrößern des Fensters).
    /// Außerdem wird die Größe und Darstellung der Zeitbalken angepasst.
    /// Anschließend werden die Hilfslinien wieder neu gesammelt.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ZeichnenPanel_Paint(object sender, PaintEventArgs e)
    {
      // Nothing is drawn without a user or timeline collection, see the constructor's early
      // return.
      if (listeZeitleistenobjekte == null || User.Current == null)
        return;
      // timerAutoLoad bei jedem Zeichnen zurücksetzen
      if (this.parentForm != null)
        this.parentForm.ResetAutoLoadTimer();

      // Höhe des Bildschirmes geändert? Nein:(lastImageDrawHeight == this.imageTafel.Height)
      if (lastImageDrawHeight != this.imageTafel.Height)
      {
        // A height change redoes the vertical scrollbar with a twentieth of the view as small step
        // and the full view as large step, and pulls the offset back when the view would end past
        // the content.
        fullDraw = true;
        // Höhe des Zeichenbereiches aktualisieren.
        lastImageDrawHeight = this.imageTafel.Height;
        int ymax = this.imageTafel.Height;
        if (listeZeichenObjekte != null) ymax = Math.Max(ymax, listeZeichenObjekte.Height);

        // Vertikale Scrollbar anpassen an neue Werte:
        this.vScrollBar.Minimum = 0;
        this.vScrollBar.SmallChange = imageTafel.Height / 20;
        this.vScrollBar.LargeChange = imageTafel.Height;
        this.vScrollBar.Maximum = ymax;
        // nicht besonders elegant aber es wird nur selten aufgerufen
        if (this.offsetY > 0 && ymax - this.offsetY < this.imageTafel.Height)
          this.OffsetY = Math.Max(0, ymax - this.imageTafel.Height);
      }
      // Breite des Bildschirmes geändert? Nein:(lastImageDrawWidth == this.imageTafel.Width)
      if (lastImageDrawWidth != this.imageTafel.Width)
      {
        fullDraw = true;
        // A width change redoes the horizontal scrollbar against the timeline width.
        lastImageDrawWidth = this.imageTafel.Width;
        // Horizontale Scrollbar anpassen an neue Werte:
        this.hScrollBar.Minimum = 0;
        this.hScrollBar.SmallChange = imageTafel.Width / 20;
        this.hScrollBar.LargeChange = imageTafel.Width;
        this.hScrollBar.Maximum = MaxOffSetX;
      }
      // Breite der Balken in der Übersicht setzen
      if (dragDropZuordnung == null)
      {
        // The overview bar width follows the resource panel except during an assignment drag.
        ÜbersichtObjekt.Width = imageRessource.Width;
      }

      if (fullDraw)
      {
        // On a full redraw the visible range of timeline objects is determined first; if that
        // fails, painting stops here.
        if (!listeZeitleistenobjekte.ErmittleAnzeigeBereich(offsetX, imageZeit.Width + 1)) return;
        // Free-day spans cover the visible span, at most up to the timeline end.
        drawFT = this.ErmittleFreieTage(this.Offset2LokaleZeit(offsetX),
          this.Offset2LokaleZeit(Math.Min(offsetX + imageTafel.Width, MaxOffSetX)));
        drawHilfslinien.Clear();
        // A guide line at the timeline end is added in every mode except Woche_klein, where it is
        // added only when the range ends on a Monday.
        if (AnzeigeBisLokal.DayOfWeek == DayOfWeek.Monday || AnzeigeModus != Anzeigemodus.Art.Woche_klein)
          drawHilfslinien.Add(maxOffsetX);
      }
      paintOffsetXTime = Offset2LokaleZeit(offsetX);
      // Only timeline objects in the visible range are drawn; on a full redraw their guide lines
      // are collected for PaintMain.
      for (int i = listeZeitleistenobjekte.AnzeigeBereichStartIndex;
        i <= listeZeitleistenobjekte.AnzeigeBereichEndeIndex; ++i)
      {
        listeZeitleistenobjekte[i].Draw(graphicsZeit, offsetX, imageZeit.Width);
        if (fullDraw)
        {
          // Hilfslinien erstellen
          drawHilfslinien.AddRange(listeZeitleistenobjekte[i].Hilfslinien);
        }
      }
      // Later paints reuse free days and guide lines until an offset, size or data change sets
      // fullDraw again.
      fullDraw = false;

      // zeichnen der Übersicht
      this.listeZeichenObjekte.PaintÜbersicht(graphicsRessource, this.offsetY, this.imageRessource.Height);
      // A moved row is drawn over the resource list while it is dragged.
      if (üoDrag != null) üoDrag.DrawDragDrop(graphicsRessource, this.imageRessource.Height);

      // Zeichnen des Plans
      if (dragDropZuordnung == null && üoDrag == null)
        graphicsTafel.SetClip(new Rectangle(0, 0, this.imageTafel.Width, this.imageTafel.Height));

      // Background, guide lines and free-day shading come first, then each row's contents on top.
      this.listeZeichenObjekte.PaintMain(this.graphicsTafel, this.offsetX, this.offsetY, this.imageTafel.Width, this.imageTafel.Height,
        drawHilfslinien, drawFT);

      if (this.listeZeichenObjekte != null)
        foreach (FLSZeichenObjekte zo in this.listeZeichenObjekte)
        {
          zo.Draw(graphicsTafel, this.offsetX, this.offsetY, this.imageTafel.Width, this.imageTafel.Height,
            this.maxOffsetX, this.AnzeigeObjekte);
        }

      // das zu bewegende Objekt ebenfalls zeichnen
      if (dragDropZuordnung != null)
      {
        // A dragged assignment is drawn on top; the order arrows are drawn only when nothing is
        // being dragged.
        dragDropZuordnung.Draw(graphicsTafel, this.offsetX, this.offsetY, true);
      }
      else
      {
        // die Pfeile zeichnen
        if (pfeilVon.Count > 1)
        {
          // Points are content coordinates, so the offsets are subtracted; vertical segments are
          // extended by 1 px at their start and 2 px at their end so they close the corners with
          // the horizontal segments.
          for (int i = 1; i < pfeilVon.Count; i++)
          {
            if (pfeilVon[i - 1].X == pfeilVon[i].X)
            {
              // Verlängern um 1, wenn nach unten/oben gezeichnet werden soll,
              // kürzen um 1, wenn nach oben/unten gezeichnet werden soll.
              graphicsTafel.DrawLine(FLSZeichenObjekte.penBlueThick,
              pfeilVon[i - 1].X - offsetX, pfeilVon[i - 1].Y - offsetY + ((pfeilVon[i - 1].Y > pfeilVon[i].Y) ? 2 : -1),
              pfeilVon[i].X - offsetX, pfeilVon[i].Y - offsetY + ((pfeilVon[i - 1].Y < pfeilVon[i].Y) ? 2 : -1)
              );
            }
            else
            {
              graphicsTafel.DrawLine(FLSZeichenObjekte.penBlueThick,
              pfeilVon[i - 1].X - offsetX, pfeilVon[i - 1].Y - offsetY,
              pfeilVon[i].X - offsetX, pfeilVon[i].Y - offsetY);
            }
          }
          // das Ende(Pfeilspitze) Block
          graphicsTafel.DrawLine(FLSZeichenObjekte.penBlueThick,
           pfeilVon[pfeilVon.Count - 1].X - offsetX, pfeilVon[pfeilVon.Count - 1].Y - offsetY + 1,
           pfeilVon[pfeilVon.Count - 1].X - offsetX - 10, pfeilVon[pfeilVon.Count - 1].Y - offsetY - 9
           );
          // With the line above it forms a head pointing right at the end point, its two strokes
          // 10 px long horizontally and 9 px up or down.
          graphicsTafel.DrawLine(FLSZeichenObjekte.penBlueThick,
           pfeilVon[pfeilVon.Count - 1].X - offsetX, pfeilVon[pfeilVon.Count - 1].Y - offsetY - 1,
           pfeilVon[pfeilVon.Count - 1].X - offsetX - 10, pfeilVon[pfeilVon.Count - 1].Y - offsetY + 9
           );
        }
        // pfeilBis is drawn the same way as pfeilVon.
        if (pfeilBis.Count > 1)
        {
          for (int i = 1; i < pfeilBis.Count; i++)
          {
            if (pfeilBis[i - 1].X == pfeilBis[i].X)
            {
              // Verlängern um 1, wenn nach unten/oben gezeichnet werden soll,
              // kürzen um 1, wenn nach oben/unten gezeichnet werden soll.
              graphicsTafel.DrawLine(FLSZeichenObjekte.penBlueThick,
              pfeilBis[i - 1].X - offsetX, pfeilBis[i - 1].Y - offsetY + ((pfeilBis[i - 1].Y > pfeilBis[i].Y) ? 2 : -1),
              pfeilBis[i].X - offsetX, pfeilBis[i].Y - offsetY + ((pfeilBis[i - 1].Y < pfeilBis[i].Y) ? 2 : -1)
              );
            }
            else
            {
              graphicsTafel.DrawLine(FLSZeichenObjekte.penBlueThick,
              pfeilBis[i - 1].X - offsetX, pfeilBis[i - 1].Y - offsetY,
              pfeilBis[i].X - offsetX, pfeilBis[i].Y - offsetY);
            }
          }
          // das Ende(Pfeilspitze) Block
          graphicsTafel.DrawLine(FLSZeichenObjekte.penBlueThick,
           pfeilBis[pfeilBis.Count - 1].X - offsetX, pfeilBis[pfeilBis.Count - 1].Y - offsetY + 1,
           pfeilBis[pfeilBis.Count - 1].X - offsetX - 10, pfeilBis[pfeilBis.Count - 1].Y - offsetY - 9
           );
          graphicsTafel.DrawLine(FLSZeichenObjekte.penBlueThick,
           pfeilBis[pfeilBis.Count - 1].X - offsetX, pfeilBis[pfeilBis.Count - 1].Y - offsetY - 1,
           pfeilBis[pfeilBis.Count - 1].X - offsetX - 10, pfeilBis[pfeilBis.Count - 1].Y - offsetY + 9
           );
        }
      }

      // The current time comes from the database server, so the red line follows the server clock.
      DateTime dbTime = User.Current.Datenbankverbindung.GetDateTime();

      // rote Linie einzeichnen an der Stelle des heutigen Datums
      if (AnzeigeVonLokal <= dbTime && AnzeigeBisLokal > dbTime)
      {
        int x = LokaleZeit2Offset(dbTime);
        graphicsTafel.DrawLine(redPen, x - offsetX, 0, x - offsetX, this.imageTafel.Height);
      }

      // The green search line is drawn while dtGoto lies in the range.
      if (AnzeigeVonLokal <= dtGoto && AnzeigeBisLokal > dtGoto)
      {
        int gotox = LokaleZeit2Offset(dtGoto);
        graphicsTafel.DrawLine(greenPen, gotox - offsetX, 0, gotox - offsetX, this.imageTafel.Height);
      }

      // Pfeil am angegebenen Zeitpunkt einzeichnen
      if (this.pfeilAnzeigen)
      {
        // The marker position is converted from content to view coordinates.
        FLSZeichenObjekteCollection.ZeichnePfeil(this.graphicsTafel, this.pfeilKoordinaten.X - this.offsetX, this.pfeilKoordinaten.Y - this.offsetY);
      }
    }

    private void ZeichnenPanel_Resize(object sender, EventArgs e)
    {
      // Invalidating with children makes Paint run with the new size and redo the scrollbars.
      this.Invalidate(true);
    }

    #endregion Eventhandler/Eventmethoden

    private void buAnfang_Click(object sender, EventArgs e)
    {
      // Centring the range start clamps the view to offset 0.
      this.SetGezeigteZeit(AnzeigeVonLokal, false);
      this.Refresh();
    }

    private void buAuswahlFinden_Click(object sender, EventArgs e)
    {
      if (this.parentForm != null)
        parentForm.GotoTime(true);
    }

    private void buEnde_Click(object sender, EventArgs e)
    {
      // Centring the range end aligns the view to the right end of the timeline.
      this.SetGezeigteZeit(AnzeigeBisLokal, false);
      this.Refresh();
    }

    private void buVor_Click(object sender, EventArgs e)
    {
      // If the new centre lies outside the range, SetGezeigteZeit returns and the view does not
      // move.
      this.SetGezeigteZeit(this.GetGezeigteZeit().AddMinutes(this.SprungIntervalInMin), false);
      this.Refresh();
    }

    private void buZurück_Click(object sender, EventArgs e)
    {
      this.SetGezeigteZeit(this.GetGezeigteZeit().AddMinutes(-this.SprungIntervalInMin), false);
      this.Refresh();
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the timers owned by components before the base cleanup.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the four timers, wires their intervals and handlers, and places the five navigation
    /// buttons in the corner panel.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZeichnenPanel));
      this.timerPfeil = new System.Windows.Forms.Timer(this.components);
      this.timerGoto = new System.Windows.Forms.Timer(this.components);
      this.timerMove = new System.Windows.Forms.Timer(this.components);
      this.timerDoppelklick = new System.Windows.Forms.Timer(this.components);
      this.buEnde = new ZephirButton();
      this.buZurück = new ZephirButton();
      this.buVor = new ZephirButton();
      this.buAnfang = new ZephirButton();
      this.buAuswahlFinden = new ZephirButton();
      this.panelEcke.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelEcke
      // 
      this.panelEcke.Controls.Add(this.buAuswahlFinden);
      this.panelEcke.Controls.Add(this.buEnde);
      this.panelEcke.Controls.Add(this.buZurück);
      this.panelEcke.Controls.Add(this.buVor);
      this.panelEcke.Controls.Add(this.buAnfang);
      // 
      // timerPfeil
      // 
      this.timerPfeil.Interval = 3000;
      this.timerPfeil.Tick += new EventHandler(this.timerPfeil_Tick);
      // 
      // timerGoto
      // 
      this.timerGoto.Interval = 3500;
      this.timerGoto.Tick += new EventHandler(this.timerGoto_Tick);
      // 
      // timerMove
      // 
      this.timerMove.Interval = 620;
      this.timerMove.Tick += new EventHandler(this.timerMove_Tick);
      // 
      // timerDoppelklick
      // 
      this.timerDoppelklick.Interval = 300;
      this.timerDoppelklick.Tick += new EventHandler(this.timerDoppelklick_Tick);
      // 
      // buEnde
      // 
      this.buEnde.FlatStyle = FlatStyle.Popup;
      this.buEnde.Image = ((Image)(resources.GetObject("buEnde.Image")));
      this.buEnde.Location = new Point(114, 3);
      this.buEnde.Name = "buEnde";
      this.buEnde.Size = new Size(34, 32);
      this.buEnde.TabIndex = 8;
      this.toolTip.SetToolTip(this.buEnde, "springt bis zum Ende des Zeitstrahls");
      this.buEnde.UseVisualStyleBackColor = true;
      this.buEnde.Click += new EventHandler(this.buEnde_Click);
      // 
      // buZurück
      // 
      this.buZurück.FlatStyle = FlatStyle.Popup;
      this.buZurück.Image = ((Image)(resources.GetObject("buZurück.Image")));
      this.buZurück.Location = new Point(42, 3);
      this.buZurück.Name = "buZurück";
      this.buZurück.Size = new Size(34, 32);
      this.buZurück.TabIndex = 10;
      this.toolTip.SetToolTip(this.buZurück, "bewegt Ansicht auf dem Zeitstrahl nach links");
      this.buZurück.UseVisualStyleBackColor = true;
      this.buZurück.Click += new EventHandler(this.buZurück_Click);
      // 
      // buVor
      // 
      this.buVor.FlatStyle = FlatStyle.Popup;
      this.buVor.Image = ((Image)(resources.GetObject("buVor.Image")));
      this.buVor.Location = new Point(78, 3);
      this.buVor.Name = "buVor";
      this.buVor.Size = new Size(34, 32);
      this.buVor.TabIndex = 9;
      this.toolTip.SetToolTip(this.buVor, "bewegt Ansicht auf dem Zeitstrahl nach rechts");
      this.buVor.UseVisualStyleBackColor = true;
      this.buVor.Click += new EventHandler(this.buVor_Click);
      // 
      // buAnfang
      // 
      this.buAnfang.FlatStyle = FlatStyle.Popup;
      this.buAnfang.Image = ((Image)(resources.GetObject("buAnfang.Image")));
      this.buAnfang.Location = new Point(6, 3);
      this.buAnfang.Name = "buAnfang";
      this.buAnfang.Size = new Size(34, 32);
      this.buAnfang.TabIndex = 11;
      this.toolTip.SetToolTip(this.buAnfang, "springt bis zum Anfang des Zeitstrahls");
      this.buAnfang.UseVisualStyleBackColor = true;
      this.buAnfang.Click += new EventHandler(this.buAnfang_Click);
      // 
      // buAuswahlFinden
      // 
      this.buAuswahlFinden.FlatStyle = FlatStyle.Popup;
      this.buAuswahlFinden.Image = ((Image)(resources.GetObject("buAuswahlFinden.Image")));
      this.buAuswahlFinden.Location = new Point(150, 3);
      this.buAuswahlFinden.Name = "buAuswahlFinden";
      this.buAuswahlFinden.Size = new Size(34, 32);
      this.buAuswahlFinden.TabIndex = 54;
      this.toolTip.SetToolTip(this.buAuswahlFinden, "zeigt den aktuellen Zeitpunkt");
      this.buAuswahlFinden.Click += new EventHandler(this.buAuswahlFinden_Click);
      // 
      // ZeichnenPanel
      // 
      this.Name = "ZeichnenPanel";
      this.Paint += new PaintEventHandler(this.ZeichnenPanel_Paint);
      this.Resize += new EventHandler(this.ZeichnenPanel_Resize);
      this.panelEcke.ResumeLayout(false);
      this.ResumeLayout(false);
    }

  }
}
