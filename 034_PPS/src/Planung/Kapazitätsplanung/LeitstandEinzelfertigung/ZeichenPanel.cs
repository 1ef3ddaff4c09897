/*
 * Draws and drives an interactive planning board. It shows a time ruler along the top, resource
 * rows on the left (machines, storage, external suppliers, carriers, workforce overview) and the
 * planned assignments as bars on the main canvas, with drag and drop, context menus, tooltips and
 * link arrows. InitStartUndEndeZeit first fixes the local display range. ZeitleisteZeichnen then
 * builds the ruler segments and the total pixel width, and ZeilenErzeugen loads the rows and
 * assignments into listeZeichenobjekte; AllesNeuLadenUndZeichnen runs one full reload sequence.
 * The Paint handler renders everything from offsetX/offsetY, redoing costly parts only while
 * fullDraw is set. Pixels and times convert at (int)anzeigeModus * 12 pixels per day with a
 * one-hour correction across daylight-saving changes, and drag state is shared with ParentForm
 * through DragDropMode, LEFdragDropItem and AktuelleZuordnung.
 */
using PPS.Ressourcen.Mitarbeiter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using PPS;
using PPS.Fertigungsaufträge;
using PPS.Einrichtung;
using Anzeigemodus = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Anzeigemodus;
using ÜbersichtObjekt = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.ÜbersichtObjekt;
using ZeitleistenObjekt = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.ZeitleistenObjekt;
using ZeichenObjekt = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.ZeichenObjekt;
using ZeichenObjektCollection = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.ZeichenObjektCollection;
using ZeitleistenObjektCollection = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.ZeitleistenObjektCollection;
using BaseDrawPanel = PPS.Planung.Kapazitätsplanung.Einplanung.BasePlantafel;
using ÜberschriftenObjekt = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls.ÜberschriftenObjekt;
using MaschinenObjekt = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.MaschinenObjekt;
using AblageObjekt = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.AblageObjekt;
using ArbeitskraftübersichtObjekt = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls.ArbeitskraftübersichtObjekt;
using Globalization = WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary.BugReporterDialoge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung {
	public partial class ZeichenPanel : BaseDrawPanel, IFertigungsauftragGetter {
		/// <summary>
		/// Passed to ObjekteNeuEinlesen and BerechneHöhe, so a change only takes effect at the next
		/// ZeilenErzeugen or ZeilenHöheBerechnen.
		/// </summary>
		public bool BreiteBalken = true;

		/// <summary>
		/// Local time of the green marker line drawn in Paint; DateTime.MinValue lies before any
		/// valid display range, so no line is drawn until SetGezeigteZeit sets it, and timerGoto
		/// resets it.
		/// </summary>
		private DateTime dtGoto = DateTime.MinValue;
		/// <summary>
		/// Weekend and holiday ranges in absolute canvas pixels, recomputed by Paint only while
		/// fullDraw is set and reused by later partial paints.
		/// </summary>
		private List<KoordinatenFreieTage> drawFT = new List<KoordinatenFreieTage>();
		/// <summary>
		/// Absolute x positions of vertical guide lines: the right end of the ruler plus every line
		/// reported by the visible ruler segments, gathered during a full draw.
		/// </summary>
		private List<int> drawHilfslinien = new List<int>();

		internal LeitstandEinzelfertigungFormular ParentForm;
		private Anzeigemodus.Art anzeigeModus;
		/// <summary>
		/// Workforce availability for the display range; InitStartUndEndeZeit replaces it and
		/// ZeilenErzeugen hands it to the rows, and the resource panel's right-click menu is
		/// suppressed while it is null.
		/// </summary>
		private ArbeitskraftVerfügbarkeitHelper akvh = null;

		private Pen redPen = new Pen(Color.Red);
		private Pen greenPen = new Pen(Color.DarkGreen);

		/// <summary>
		/// Marker arrow set by SetGezeigteZeitPfeil; coordinates are absolute canvas pixels, and
		/// timerPfeil hides the arrow again after its interval.
		/// </summary>
		private bool pfeilAnzeigen;
		/// <summary>
		/// Canvas-local position of the mouse-down on a bar; the drag threshold and the
		/// click-without-move test on release compare against it, and it is reset to (0,0) after
		/// each drag.
		/// </summary>
		private Point dragStartPoint = new Point(0, 0);
		/// <summary>
		/// Last canvas-local mouse position recorded outside a pending drag; the hover timer reads
		/// it to build the tooltip after the mouse rests.
		/// </summary>
		private Point Mausposition = new Point(0, 0);
		private Point pfeilKoordinaten = new Point(0, 0);

		/// <summary>
		/// Position of the previous left press; a second press within 4 pixels of it while
		/// timerDoppelklick still runs counts as a double-click.
		/// </summary>
		private Point letzterKlick = new Point(0, 0);

		/// <summary>
		/// Context captured when a menu is opened or a double-click is detected; the menu item
		/// handlers read it instead of the mouse position, and several of them set it to null when
		/// done.
		/// </summary>
		private ContextMenuObject aktuellerDatensatz;
		private string toolTipCaption = "";

		private ZeichenObjektCollection listeZeichenobjekte;
		private ZeitleistenObjektCollection listeZeitleistenobjekte;

		/// <summary>
		/// Calendar, week rule and first weekday are taken once from the current culture and used
		/// for the calendar-week labels and week boundaries of the ruler.
		/// </summary>
		private Calendar calendar;
		private CalendarWeekRule cwr;
		private DateTime paintOffsetXTime;
		private DayOfWeek dow;
		/// <summary>
		/// Canvas sizes seen by the last paint; setting them to 0 forces Paint to reconfigure both
		/// scrollbars and do a full draw.
		/// </summary>
		private int lastImageDrawWidth;
		private int lastImageDrawHeight;
		private int widthZeitleiste;

		/// <summary>
		/// Polyline points in absolute canvas pixels: pfeilVon runs from the preceding assignment
		/// to the current one, pfeilBis from the current one to the following one; a list with
		/// fewer than two points draws nothing.
		/// </summary>
		private List<Point> pfeilVon = new List<Point>();
		private List<Point> pfeilBis = new List<Point>();

		private LEFarbeitskraftCollection lefac;
		/// <summary>
		/// Bar pressed with the mouse; non-null from mouse-down until SetSelectedLEFzuordnungNull
		/// ends the drag, and while set Paint draws the bar in drag style and skips the link
		/// arrows.
		/// </summary>
		private LEFzuordnung dragdropLEFzuordnung = null;
		/// <summary>
		/// Machine row right-clicked in the resource panel, read by the hide menu item.
		/// </summary>
		private MaschinenObjekt aktMaschObjekt = null;
		/// <summary>
		/// Resource-panel row being dragged to reorder rows; Paint draws its drag image while it is
		/// set.
		/// </summary>
		private ÜbersichtObjekt üoDrag = null;
		/// <summary>
		/// Localised day names indexed by (int)DayOfWeek, used in day labels and the workforce
		/// tooltip.
		/// </summary>
		private string[] tage;
		private IContainer components;
		private Timer timerGoto;
		private Timer timerPfeil;
		private Timer timerMove;
		private Timer timerDoppelklick;

		/// <summary>
		/// Builds the designer parts, then overrides the double-click timer's designer interval of
		/// 300 ms with the system double-click time so detection matches the user's setting. The
		/// culture's calendar rules and day names are copied once here, so later culture changes
		/// are not picked up. The default mode is Woche_groß and fullDraw starts set. Mouse events
		/// of all sub-panels are wired here, while Paint and Resize are wired in
		/// InitializeComponent.
		/// </summary>
		public ZeichenPanel() {
			InitializeComponent();

			this.timerDoppelklick.Interval = SystemInformation.DoubleClickTime;

			CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
			DateTimeFormatInfo dfi = ci.DateTimeFormat;
			this.calendar = ci.Calendar;
			this.cwr = dfi.CalendarWeekRule;
			this.dow = dfi.FirstDayOfWeek;
			this.tage = new string[dfi.DayNames.Length];
			dfi.DayNames.CopyTo(this.tage, 0);
			this.akvh = new ArbeitskraftVerfügbarkeitHelper();
			listeZeichenobjekte = new ZeichenObjektCollection();
			listeZeitleistenobjekte = new ZeitleistenObjektCollection();

			anzeigeModus = Anzeigemodus.Art.Woche_groß;
			fullDraw = true;

			this.panelRessourcen.MouseDown += new MouseEventHandler(panelRessourcen_MouseDown);
			this.panelRessourcen.MouseMove += new MouseEventHandler(panelRessourcen_MouseMove);
			this.panelRessourcen.MouseUp += new MouseEventHandler(panelRessourcen_MouseUp);

			this.panelDraw.MouseDown += new MouseEventHandler(panelDraw_MouseDown);
			this.panelDraw.MouseMove += new MouseEventHandler(panelDraw_MouseMove);
			this.panelDraw.MouseUp += new MouseEventHandler(panelDraw_MouseUp);
			this.panelDraw.MouseLeave += new EventHandler(panelDraw_MouseLeave);

			this.panelZeit.MouseDown += new MouseEventHandler(panelZeit_MouseDown);
			this.panelZeit.MouseMove += new MouseEventHandler(panelZeit_MouseMove);

			this.panelObereEcke.MouseMove += new MouseEventHandler(panelObereEcke_MouseMove);

			this.vScrollBar.MouseHover += new EventHandler(vScrollBar_MouseHover);
			this.hScrollBar.MouseHover += new EventHandler(hScrollBar_MouseHover);

			this.MouseWheel += new MouseEventHandler(ZeichenPanel_MouseWheel);
			this.MouseMove += new MouseEventHandler(ZeichenPanel_MouseMove);
		}

		/// <summary>
		/// Total pixel width of the time ruler, stored on the ruler collection and written by the
		/// InitZeitleiste methods; the horizontal offset and scrollbar are bounded by it.
		/// </summary>
		private int maxOffsetX {
			get {
				return listeZeitleistenobjekte.Width;
			}
			set {
				listeZeitleistenobjekte.Width = value;
			}
		}

		public Anzeigemodus.Art AnzeigeModus {
			get {
				return anzeigeModus;
			}
		}

		[DefaultValue(0)]
		public int OffsetX {
			get {
				return offsetX;
			}
			set {
				int alterOffsetX = offsetX;
				offsetX = Math.Max(0, Math.Min(maxOffsetX - imageDraw.Width + 1, value));
				hScrollBar.Maximum = maxOffsetX;
				hScrollBar.Value = offsetX;
				if (alterOffsetX != offsetX) {
					fullDraw = true;
				}
			}
		}

		[DefaultValue(0)]
		public int OffsetY {
			get {
				return offsetY;
			}
			set {
				int alterOffsetY = offsetY;
				offsetY = Math.Max(0, Math.Min(listeZeichenobjekte.Height - imageDraw.Height + 1, value));
				vScrollBar.Maximum = Math.Max(imageDraw.Height, listeZeichenobjekte.Height);
				vScrollBar.Value = offsetY;
				if (alterOffsetY != offsetY) {
					fullDraw = true;
				}
			}
		}

		public Size SizeZeichenbereich {
			get {
				return new Size(imageDraw.Width, imageDraw.Height);
			}
		}

		/// <summary>
		/// Local time at the left edge as of the last paint.
		/// </summary>
		public DateTime PaintOffsetXTime {
			get {
				return paintOffsetXTime;
			}
		}

		#region paint / resize / timerGoto Eventhandler
		/// <summary>
		/// Renders ruler, overview column and canvas into the base class graphics, in an order that
		/// matters: scrollbar setup, then visible ruler range, then the row backgrounds and bars,
		/// then the overlays. It returns at once without a current user because the "now" line
		/// needs the database time.
		/// </summary>
		private void ZeichenPanel_Paint(object sender, PaintEventArgs e) {
			if (listeZeitleistenobjekte == null || WindowsControlLibrary.Benutzerverwaltung.User.Current == null) {
				return;
			}

			if (ParentForm != null) {
				ParentForm.ResetAutoLoadTimer();
			}

			// After a height change the vertical scrollbar is rebuilt with a small step of one
			// twentieth and a page of one view height, e.g. 600 pixels give 30 and 600.
			if (this.lastImageDrawHeight != imageDraw.Height) {
				this.fullDraw = true;
				this.lastImageDrawHeight = imageDraw.Height;

				int max = imageDraw.Height;
				if (this.listeZeichenobjekte != null) {
					max = Math.Max(max, this.listeZeichenobjekte.Height);
				}

				this.vScrollBar.Minimum = 0;
				this.vScrollBar.SmallChange = imageDraw.Height / 20;
				this.vScrollBar.LargeChange = imageDraw.Height;
				this.vScrollBar.Maximum = max;

				// Pulls the view back when growing the canvas left empty space below the last row;
				// e.g. total 1000, offset 600, view 500 gives 400 < 500, so OffsetY becomes 500.
				if (offsetY > 0 && max - offsetY < imageDraw.Height) {
					this.OffsetY = Math.Max(0, max - imageDraw.Height);
				}
			}
			if (this.lastImageDrawWidth != imageDraw.Width) {
				this.fullDraw = true;
				this.lastImageDrawWidth = imageDraw.Width;
				this.hScrollBar.Minimum = 0;
				this.hScrollBar.SmallChange = imageDraw.Width / 20;
				this.hScrollBar.LargeChange = imageDraw.Width;
				this.hScrollBar.Maximum = maxOffsetX;
			}

			// The overview column width follows its image, but is left unchanged while a bar is
			// being dragged.
			if (this.dragdropLEFzuordnung == null) {
				ÜbersichtObjekt.Width = this.imageÜbersicht.Width;
			}

			if (this.fullDraw) {
				// Returning here leaves fullDraw set, so the next paint retries finding the
				// visible ruler segments.
				if (!listeZeitleistenobjekte.ErmittleAnzeigeBereich(offsetX, this.imageZeiten.Width + 1)) {
					return;
				}
				// Free days are computed only for the visible interval, its right end cut at the
				// ruler end.
				drawFT = ErmittleFreieTage(this.Offset2LokaleZeit(this.offsetX), this.Offset2LokaleZeit(Math.Min(this.offsetX + this.imageDraw.Width, this.maxOffsetX)));

				this.drawHilfslinien.Clear();
				// A guide line at the ruler end is added unless the small week mode is active and
				// the range does not end on a Monday.
				if (this.anzeigeBisLokal.DayOfWeek == DayOfWeek.Monday || this.anzeigeModus != Anzeigemodus.Art.Woche_klein) {
					this.drawHilfslinien.Add(this.maxOffsetX);
				}
			}

			this.paintOffsetXTime = Offset2LokaleZeit(this.offsetX);
			// Only ruler segments in the visible index range are drawn; their guide lines are
			// collected during a full draw only, and the collected list is reused by later partial
			// paints.
			for (int i = listeZeitleistenobjekte.AnzeigeBereichStartIndex; i <= listeZeitleistenobjekte.AnzeigeBereichEndeIndex; i++) {
				ZeitleistenObjekt zto = listeZeitleistenobjekte[i];
				zto.Draw(this.graphicsZeiten, offsetX, imageZeiten.Width);

				if (this.fullDraw) {
					this.drawHilfslinien.AddRange(zto.Hilfslinien);
				}
			}
			this.fullDraw = false;

			this.listeZeichenobjekte.PaintÜbersicht(graphicsÜbersicht, this.offsetY, imageÜbersicht.Height);
			if (this.üoDrag != null) {
				this.üoDrag.DrawDragDrop(graphicsÜbersicht, imageÜbersicht.Height);
			}

			// The canvas is clipped to its own bounds only when neither a bar nor a resource row
			// is being dragged.
			if (this.dragdropLEFzuordnung == null) {
				if (this.üoDrag == null) {
					this.graphicsDraw.SetClip(new Rectangle(0, 0, imageDraw.Width, imageDraw.Height));
				}
			}
			// The row backgrounds with guide lines and free days go first, then each row draws its
			// own bars on top.
			this.listeZeichenobjekte.PaintMain(this.graphicsDraw, this.offsetX, this.offsetY, this.imageDraw.Width, this.imageDraw.Height, this.drawHilfslinien, this.drawFT);
			if (listeZeichenobjekte != null) {
				foreach (ZeichenObjekt zo in listeZeichenobjekte) {
					zo.Draw(this.graphicsDraw, this.offsetX, this.offsetY, this.imageDraw.Width, this.imageDraw.Height, maxOffsetX);
				}
			}
			if (this.dragdropLEFzuordnung != null) { // Los wird von der Maus gezogen (draggedDrop)
				this.dragdropLEFzuordnung.Draw(graphicsDraw, this.offsetX, this.offsetY, true);
			} else { // Falls ein Los in der GUI ausgewählt ist werden hier nun Pfeile gemalt ("DragDrop an welchem Los liegt")
				// Each segment between consecutive points is drawn; a vertical segment (equal X)
				// is extended by one pixel at its upper end and two at its lower end, so it meets
				// the horizontal segments drawn with the thick pen.
				if (this.pfeilVon.Count > 1) {
					for (int i = 1; i < this.pfeilVon.Count; i += 1) {
						if (this.pfeilVon[i - 1].X == this.pfeilVon[i].X) {
							graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, this.pfeilVon[i - 1].X - this.offsetX, this.pfeilVon[i - 1].Y - this.offsetY + (this.pfeilVon[i - 1].Y > this.pfeilVon[i].Y ? 2 : -1), this.pfeilVon[i].X - this.offsetX, this.pfeilVon[i].Y - this.offsetY + (this.pfeilVon[i - 1].Y < this.pfeilVon[i].Y ? 2 : -1));
						} else {
							graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, this.pfeilVon[i - 1].X - this.offsetX, this.pfeilVon[i - 1].Y - this.offsetY, this.pfeilVon[i].X - this.offsetX, this.pfeilVon[i].Y - this.offsetY);
						}
					}

					// Two strokes from the last point back 10 pixels to the left and 9 up or down
					// form a right-pointing arrowhead at the target.
					graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, this.pfeilVon[this.pfeilVon.Count - 1].X - this.offsetX, this.pfeilVon[this.pfeilVon.Count - 1].Y - this.offsetY + 1, this.pfeilVon[this.pfeilVon.Count - 1].X - this.offsetX - 10, this.pfeilVon[this.pfeilVon.Count - 1].Y - this.offsetY - 9);
					graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, this.pfeilVon[this.pfeilVon.Count - 1].X - this.offsetX, this.pfeilVon[this.pfeilVon.Count - 1].Y - this.offsetY - 1, this.pfeilVon[this.pfeilVon.Count - 1].X - this.offsetX - 10, this.pfeilVon[this.pfeilVon.Count - 1].Y - this.offsetY + 9);
				}

				// Same drawing for the arrow from the current assignment to its successor.
				if (this.pfeilBis.Count > 1) {
					for (int i = 1; i < this.pfeilBis.Count; i += 1) {
						if (this.pfeilBis[i - 1].X == this.pfeilBis[i].X) {
							graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, this.pfeilBis[i - 1].X - this.offsetX, this.pfeilBis[i - 1].Y - this.offsetY + (this.pfeilBis[i - 1].Y > this.pfeilBis[i].Y ? 2 : -1), this.pfeilBis[i].X - this.offsetX, this.pfeilBis[i].Y - this.offsetY + (this.pfeilBis[i - 1].Y < this.pfeilBis[i].Y ? 2 : -1));
						} else {
							graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, this.pfeilBis[i - 1].X - this.offsetX, this.pfeilBis[i - 1].Y - this.offsetY, this.pfeilBis[i].X - this.offsetX, this.pfeilBis[i].Y - this.offsetY);
						}
					}

					graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, this.pfeilBis[this.pfeilBis.Count - 1].X - this.offsetX, this.pfeilBis[this.pfeilBis.Count - 1].Y - this.offsetY + 1, this.pfeilBis[this.pfeilBis.Count - 1].X - this.offsetX - 10, this.pfeilBis[this.pfeilBis.Count - 1].Y - this.offsetY - 9);
					graphicsDraw.DrawLine(ZeichenObjekt.penBlueThick, this.pfeilBis[this.pfeilBis.Count - 1].X - this.offsetX, this.pfeilBis[this.pfeilBis.Count - 1].Y - this.offsetY - 1, this.pfeilBis[this.pfeilBis.Count - 1].X - this.offsetX - 10, this.pfeilBis[this.pfeilBis.Count - 1].Y - this.offsetY + 9);
				}
			}

			// The red line marks the database server's current time, shown only when it falls
			// inside the display range.
			DateTime now = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
			if (this.anzeigeVonLokal <= now && this.anzeigeBisLokal > now) {
				int nowX = LokaleZeit2Offset(now);
				this.graphicsDraw.DrawLine(redPen, nowX - this.offsetX, 0, nowX - this.offsetX, imageDraw.Height);
			}
			if (this.anzeigeVonLokal <= dtGoto && this.anzeigeBisLokal > dtGoto) {
				int nowX = LokaleZeit2Offset(dtGoto);
				this.graphicsDraw.DrawLine(greenPen, nowX - this.offsetX, 0, nowX - this.offsetX, imageDraw.Height);
			}
			// The marker arrow is drawn last so it lies on top of all bars.
			if (this.pfeilAnzeigen) {
				ZeichenObjektCollection.ZeichnePfeil(this.graphicsDraw, this.pfeilKoordinaten.X - this.offsetX, this.pfeilKoordinaten.Y - this.offsetY);
			}
		}

		/// <summary>
		/// Invalidating with children makes the sub-panels repaint too, which lets Paint pick up
		/// the new image sizes.
		/// </summary>
		private void ZeichenPanel_Resize(object sender, System.EventArgs e) {
			this.Invalidate(true);
		}

		/// <summary>
		/// One-shot: removes the green goto line once the interval ends.
		/// </summary>
		private void timerGoto_Tick(object sender, System.EventArgs e) {
			dtGoto = DateTime.MinValue;
			timerGoto.Enabled = false;
			this.Refresh();
		}

		/// <summary>
		/// One-shot: hides the marker arrow once the interval ends.
		/// </summary>
		private void timerPfeil_Tick(object sender, EventArgs e) {
			pfeilKoordinaten = new Point(0, 0);
			pfeilAnzeigen = false;
			timerPfeil.Enabled = false;
			this.Refresh();
		}

		/// <summary>
		/// Hover delay for the tooltip, shown from the last recorded mouse position. While a drag
		/// is active the tick does nothing and leaves the timer running, so the tooltip is built on
		/// the first tick after the drag ends.
		/// </summary>
		private void timerMove_Tick(object sender, EventArgs e) {
			if (!ParentForm.DragDropMode) {
				timerMove.Enabled = false;
				GetToolTipCaption();
				if (toolTipCaption == "") {
					toolTip.SetToolTip(panelDraw, null);
				} else {
					toolTip.SetToolTip(panelDraw, toolTipCaption);
					toolTip.ShowAlways = true;
				}
				this.Refresh();
			}
		}

		private void timerDoppelklick_Tick(object sender, EventArgs e) {
			timerDoppelklick.Enabled = false;
		}
		#endregion

		/// <summary>
		/// Builds the tooltip text for the row under Mausposition, converted to canvas coordinates,
		/// and stores non-empty texts in ParentForm.LastToolTip. Heading rows show their title. A
		/// bar in a machine or storage row gives order, article, document and operation details. A
		/// machine row without a bar falls back to the row's own tooltip, and the workforce row
		/// lists availability against need for the day under the cursor. Any other row leaves the
		/// text empty.
		/// </summary>
		private void GetToolTipCaption() {
			ZeichenObjekt zo = listeZeichenobjekte.GetZeichenObjekt(Mausposition.Y + OffsetY);
			toolTipCaption = "";
			if (zo is ÜberschriftenObjekt) {
				toolTipCaption = zo.ÜbersichtObjekt.Bezeichnung;
				return;
			}
			if (zo is MaschinenObjekt || zo is AblageObjekt) {
				bool isMaschine = zo is MaschinenObjekt;
				LEFzuordnung lefz = listeZeichenobjekte.GetLEFzuordnung(Mausposition.X + offsetX, Mausposition.Y + offsetY);
				if (lefz != null) {
					toolTipCaption = lefz.RefBez + " (";
					// An assignment without an operation ID is labelled as an offer; otherwise the
					// order type decides between production offer and production order.
					if (lefz.FapAgID == 0) {
						toolTipCaption += Globalization.Sprachtools.Translate("Angebot");
					} else {
						if (lefz.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Angebot) {
							toolTipCaption += Globalization.Sprachtools.Translate("Fertigungsangebot");
						} else {
							toolTipCaption += Globalization.Sprachtools.Translate("Fertigungsauftrag");
						}
					}
					toolTipCaption += ") " + lefz.ArtikelNummer + " - " + lefz.ArtikelBezeichnung + "\r\n";
					if (lefz.Zeichnungsnummer != "") {
						toolTipCaption += Globalization.Sprachtools.Translate("Zeichnungsnummer") + ": " + lefz.Zeichnungsnummer + "\r\n";
					}
					foreach (LEFbelegZuordnung bz in lefz.BelegZuordnungen) {
						toolTipCaption += bz.BelegName + " " + Globalization.Sprachtools.Translate("Pos.") + " " + bz.BelegPositionsNummer + ": " + bz.Kunde + " " + Globalization.Sprachtools.Translate("Liefertermin: ") + bz.LieferTermin.ToShortDateString() + "\r\n";
					}
					toolTipCaption += "\r\n" + Globalization.Sprachtools.Translate("FA-Pos.") + " " + lefz.PositionAGinFA + " " + lefz.BezeichnungArbeitsgang + " (" + lefz.BearbTypToString + ")\r\n";
					if (isMaschine) {
						toolTipCaption += Globalization.Sprachtools.Translate("Maschine") + ": " + ((MaschinenObjekt)zo).LEFMaschine.MaschBez + "\r\n\r\n";
						// BruttoMinuten and NettoMinuten are multiplied by 60 because Time2String
						// takes seconds; e.g. 90 net minutes become 5400 seconds.
						toolTipCaption += Globalization.Sprachtools.Translate("Planzeit") + "\r\n" + lefz.StartZeitUTC.ToLocalTime() + " - " + lefz.EndeZeitUTC.ToLocalTime() + "\r\n" + Globalization.Sprachtools.Translate("Brutto") + ": " + WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String((uint)(lefz.BruttoMinuten * 60), PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) + "\r\n" + Globalization.Sprachtools.Translate("Netto") + ": " + WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String((uint)(lefz.NettoMinuten * 60), PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);

						if (lefz.FapAgID != 0) {
							toolTipCaption += "\r\n\r\n" + Globalization.Sprachtools.Translate("Istzeiten (gesamter Arbeitsgang)") + "\r\n";
							// Actual times sum all time-recording entries of this operation and
							// machine that have the bar's processing type: a running entry counts
							// up to now, a finished one adds end minus start, and the latest
							// finished end is kept; e.g. finished entries of 30 and 45 minutes
							// give 4500 seconds.
							List<LEFmaschZeiterfassung> li = LEFmaschZeiterfassung.LadeEinträgeSortiert(lefz.FapAgID, lefz.LefMaschineID);
							uint secTotal = 0;
							bool läuft = false;
							DateTime actEnd = DateTime.MinValue;
							DateTime now = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
							foreach (LEFmaschZeiterfassung mz in li) {
								if (lefz.BearbTyp == mz.Bearbeitungstyp) {
									if (mz.Läuft) {
										läuft = true;
										secTotal += mz.SekundenVor(now, true);
									} else {
										if (actEnd < mz.EndeZeitUTC) {
											actEnd = mz.EndeZeitUTC;
										}
										secTotal += (uint)(mz.EndeZeitUTC - mz.StartZeitUTC).TotalSeconds;
									}
								}
							}
							// The "not started" text depends on whether the loaded list has any
							// entry at all, whatever its type, and the shown range starts at the
							// first entry of the sorted list.
							if (li.Count == 0) {
								if (lefz.ZeiterfassungAbgeschlossen) {
									toolTipCaption += Globalization.Sprachtools.Translate("Arbeitsgang abgeschlossen, keine Zeiterfassung");
								} else {
									toolTipCaption += Globalization.Sprachtools.Translate("noch nicht begonnen");
								}
							} else {
								toolTipCaption += li[0].StartZeitUTC.ToLocalTime() + " - " + (!läuft ? actEnd.ToLocalTime().ToString() : Globalization.Sprachtools.Translate("Zeiterfassung läuft")) + "\r\n" + Globalization.Sprachtools.Translate("gemeldete Maschinenzeit") + ": " + WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(secTotal, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
								if (lefz.ZeiterfassungAbgeschlossen) {
									toolTipCaption += "\r\n" + Globalization.Sprachtools.Translate("Arbeitsgang abgeschlossen");
								}
							}
						}
					} else {
						// Storage rows are labelled by their type (external supplier, storage,
						// carrier), followed by the storage name and the planned time.
						if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.FREMDLEISTER) {
							toolTipCaption += Globalization.Sprachtools.Translate("Fremdleister");
						}
						if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.LAGER) {
							toolTipCaption += Globalization.Sprachtools.Translate("Ablage");
						}
						if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.SPEDITION) {
							toolTipCaption += Globalization.Sprachtools.Translate("Spedition");
						}
						toolTipCaption += ": " + ((AblageObjekt)zo).LEFablage.Bezeichnung + "\r\n" + Globalization.Sprachtools.Translate("Planzeit") + ": " + lefz.StartZeitUTC.ToLocalTime() + " - " + lefz.EndeZeitUTC.ToLocalTime();
					}
					ParentForm.LastToolTip = toolTipCaption;
					return;
				}
				if (isMaschine) {
					toolTipCaption = ((MaschinenObjekt)zo).GetToolTip(Mausposition.X + offsetX, Mausposition.Y + offsetY);
					if (toolTipCaption != "") {
						ParentForm.LastToolTip = toolTipCaption;
						return;
					}
				}
			} else if (zo is ArbeitskraftübersichtObjekt) {
				ArbeitskraftübersichtObjekt ao = zo as ArbeitskraftübersichtObjekt;
				DateTime tag = Offset2LokaleZeit(Mausposition.X + OffsetX).Date;
				DateTime von = tag;
				DateTime bis = tag.AddDays(1);
				List<ArbeitskraftVerfügbarkeit> li = ao.Akvh.GetBereich(von, bis);
				List<ArbeitskraftVerfügbarkeit> li2 = ao.AkvhPlan.GetBereich(von, bis);
				// The day under the cursor is a whole local day; the lists show availability from
				// the shift models and the need from the plan, each as time ranges with counts.
				toolTipCaption = tage[(int)tag.DayOfWeek] + ", " + tag.ToShortDateString() + "\r\n\r\n";
				toolTipCaption += Globalization.Sprachtools.Translate("Anwesende Arbeitskräfte nach Schichtmodell:") + "\r\n";
				foreach (ArbeitskraftVerfügbarkeit av in li) {
					toolTipCaption += av.von.ToShortTimeString() + " - " + av.bis.ToShortTimeString() + " : " + av.Anzahl + "\r\n";
				}
				toolTipCaption += "\r\n" + Globalization.Sprachtools.Translate("Benötigte Arbeitskräfte nach Plan:") + "\r\n";
				foreach (ArbeitskraftVerfügbarkeit av in li2) {
					toolTipCaption += av.von.ToShortTimeString() + " - " + av.bis.ToShortTimeString() + " : " + av.Anzahl + "\r\n";
				}
				// Removes the final line break so the tooltip has no empty last line.
				if (toolTipCaption.EndsWith("\r\n")) {
					toolTipCaption = toolTipCaption.Substring(0, toolTipCaption.Length - 2);
				}
				ParentForm.LastToolTip = toolTipCaption;
				return;
			}
			return;
		}

		/// <summary>
		/// Lets the parent form pass keys it receives to this panel's handling.
		/// </summary>
		public bool PublicProcessCmdKey(ref Message msg, Keys keyData) {
			return this.ProcessCmdKey(ref msg, keyData);
		}
		
		/// <summary>
		/// Handles navigation keys: left/right scroll by the mode's step, up/down by 32 pixels,
		/// Page Up/Down by one view height, and Home/End by one view width rather than to the ends.
		/// F5 reloads everything, and F1 and Ctrl+Q go to the base handling. Every other key
		/// returns false without reaching the base implementation, leaving it to normal processing.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if (listeZeichenobjekte == null) {
				return false;
			}
			if (keyData == Keys.Left) {
				OffsetX -= Anzeigemodus.Schrittweite(this.anzeigeModus);
				this.Refresh();
				return true;
			}
			if (keyData == Keys.Right) {
				OffsetX += Anzeigemodus.Schrittweite(this.anzeigeModus);
				this.Refresh();
				return true;
			}
			if (keyData == Keys.Up) {
				OffsetY -= 32;
				this.Refresh();
				return true;
			}
			if (keyData == Keys.Down) {
				OffsetY += 32;
				this.Refresh();
				return true;
			}
			if (keyData == Keys.Prior) {
				OffsetY -= SizeZeichenbereich.Height;
				this.Refresh();
				return true;
			}
			if (keyData == Keys.Next) {
				OffsetY += SizeZeichenbereich.Height;
				this.Refresh();
				return true;
			}
			if (keyData == Keys.Home) {
				OffsetX -= SizeZeichenbereich.Width;
				this.Refresh();
				return true;
			}
			if (keyData == Keys.End) {
				OffsetX += SizeZeichenbereich.Width;
				this.Refresh();
				return true;
			}

			if (keyData == Keys.F5) {
				this.AllesNeuLadenUndZeichnen(true);
				return true;
			}

			if (keyData == Keys.F1 || keyData == (Keys.Control | Keys.Q)) {
				return base.ProcessCmdKey(ref msg, keyData);
			}
			return false;
		}

		/// <summary>
		/// Scrolls by half the wheel delta, e.g. one notch of 120 moves 60 pixels up; ignored until
		/// the form reports it has loaded.
		/// </summary>
		private void ZeichenPanel_MouseWheel(object sender, MouseEventArgs e) {
			if (!ParentForm.Geladen) {
				return;
			}
			OffsetY -= e.Delta / 2;
			this.Refresh();
		}

		/// <summary>
		/// During a drag, hovering the horizontal scrollbar scrolls the rows down by 32 pixels.
		/// </summary>
		private void hScrollBar_MouseHover(object sender, EventArgs e) {
			if (!ParentForm.DragDropMode) {
				return;
			}
			OffsetY += 32;
			this.Refresh();
		}

		/// <summary>
		/// During a drag, hovering the vertical scrollbar scrolls one mode step to the right.
		/// </summary>
		private void vScrollBar_MouseHover(object sender, EventArgs e) {
			if (!ParentForm.DragDropMode) {
				return;
			}
			OffsetX += Anzeigemodus.Schrittweite(this.anzeigeModus);
			this.Refresh();
		}

		/// <summary>
		/// Forwards moves over the ruler to the canvas handler during a drag, translated into
		/// canvas coordinates and reported as a left-button move, so edge scrolling and the drag
		/// preview keep working outside the canvas.
		/// </summary>
		private void panelZeit_MouseMove(object sender, MouseEventArgs e) {
			if (ParentForm.DragDropMode) {
				Point n2 = panelDraw.PointToClient(panelZeit.PointToScreen(e.Location));
				panelDraw_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, n2.X, n2.Y, 0));
			}
		}

		/// <summary>
		/// Same forwarding for the top-left corner panel.
		/// </summary>
		private void panelObereEcke_MouseMove(object sender, MouseEventArgs e) {
			if (ParentForm.DragDropMode) {
				Point n2 = panelDraw.PointToClient(panelObereEcke.PointToScreen(e.Location));
				panelDraw_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, n2.X, n2.Y, 0));
			}
		}

		private void panelZeit_MouseDown(object sender, MouseEventArgs e) {
			//wird benötigt, da timeDraw dadurch den Focus erhält (wichtig für ProcessCmdKey)
			this.Focus();
		}

		/// <summary>
		/// Same forwarding for moves on the panel itself.
		/// </summary>
		private void ZeichenPanel_MouseMove(object sender, MouseEventArgs e) {
			if (ParentForm.DragDropMode) {
				Point n2 = panelDraw.PointToClient(this.PointToScreen(e.Location));
				panelDraw_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, n2.X, n2.Y, 0));
			}
		}

		/// <summary>
		/// Starts a bar interaction or completes a double-click. A second left press within 4
		/// pixels while timerDoppelklick still runs opens the edit dialog for the bar under the
		/// cursor and returns before any drag starts. Otherwise the press becomes the new first
		/// click, any running drag state of the form is reset, and a bar under the cursor becomes
		/// the pending drag item and the form's current assignment. The link arrows are
		/// recalculated on every press.
		/// </summary>
		private void panelDraw_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left && timerDoppelklick.Enabled && Math.Abs(letzterKlick.X - e.X) < 4 && Math.Abs(letzterKlick.Y - e.Y) < 4) {
				ZeichenObjekt zo = listeZeichenobjekte.GetZeichenObjekt(e.Y + offsetY);
				if (zo != null) {
					if (zo is MaschinenObjekt || zo is AblageObjekt) {
						LEFzuordnung lefz = listeZeichenobjekte.GetLEFzuordnung(e.X + offsetX, e.Y + offsetY);
						if (lefz != null) {
							toolTip.SetToolTip(panelDraw, "");
							this.aktuellerDatensatz = new ContextMenuObject();
							this.aktuellerDatensatz.ZeichenObjekt = zo;
							this.aktuellerDatensatz.LefZuordnung = lefz;
							miLEFzuordnungBearbeiten_Click(null, null);
							return;
						}
					}
				}
			}

			this.timerDoppelklick.Enabled = true;
			this.letzterKlick.X = e.X;
			this.letzterKlick.Y = e.Y;

			//wird benötigt, da timeDraw dadurch den Focus erhält (wichtig für ProcessCmdKey)
			this.Focus();

			ParentForm.ResetDragDrop();
			this.Cursor = Cursors.Default;
			if (listeZeichenobjekte == null) {
				return;
			}
			// The repaint runs before the new pressed bar is picked, so it shows the state after
			// the reset.
			this.Refresh();
			//Zusätzlich führen wir hier noch die "Klick-Logik" für die Pfeilfunktionalität aus.
			this.dragdropLEFzuordnung = listeZeichenobjekte.GetLEFzuordnung(e.X + offsetX, e.Y + offsetY);
			if (this.dragdropLEFzuordnung != null) { //Neues resizen
				this.dragStartPoint = e.Location;
				ParentForm.DragDropMode = true; //Initiale Werte für Resize
				ParentForm.AktuelleZuordnung = this.dragdropLEFzuordnung;
			}
			VonBisPfeileBerechnen();
		}

		public void ClearPfeile() {
			this.pfeilVon.Clear();
			this.pfeilBis.Clear();
		}

		/// <summary>
		/// Rebuilds the link arrows for ParentForm.AktuelleZuordnung when the user setting allows
		/// them. All assignments of the same production order, or else of the same offer position,
		/// are loaded and sorted by their belonging. The current assignment is found by ID to get
		/// its direct neighbours, and nothing is drawn unless at least two assignments exist. Each
		/// press on the canvas runs this, so it loads from the database each time.
		/// </summary>
		public void VonBisPfeileBerechnen() {
			IList<LEFzuordnung> lefzs = null;
			ClearPfeile();

			if (ParentForm.NutzerEinstellungen.PfeileAnzeigen && ParentForm.AktuelleZuordnung != null) {
				if (ParentForm.AktuelleZuordnung.FertigungsauftragID != 0) { //Suche FA
					lefzs = LEFzuordnung.LadeEinträgeFA(ParentForm.AktuelleZuordnung.FertigungsauftragID, null, ParentForm, ParentForm.NutzerEinstellungen, true);
					lefzs = LEFzuordnung.QuickSortNachZugehörigkeit(lefzs, LEFzugehörigkeit.AUFTRAG, true, true);
				} else if (ParentForm.AktuelleZuordnung.WaWiAngebotPositionID != 0) { // Suche BelegPosition
					lefzs = LEFzuordnung.LadeEinträgeBelegPosition(ParentForm.AktuelleZuordnung.WaWiAngebotPositionID, null, ParentForm, ParentForm.NutzerEinstellungen, true);
					lefzs = LEFzuordnung.QuickSortNachZugehörigkeit(lefzs, LEFzugehörigkeit.ANGEBOT, true, true);
				}
				if (this.listeZeichenobjekte != null && lefzs != null && lefzs.Count > 1) {
					LEFzuordnung previous = null;
					LEFzuordnung next = null;
					for (int i = 0; i < lefzs.Count; ++i) {
						if (lefzs[i].ID == ParentForm.AktuelleZuordnung.ID) {
							if (i > 0) {
								previous = lefzs[i - 1];
							}
							if (i < lefzs.Count - 1) {
								next = lefzs[i + 1];
							}
							break;
						}
					}
					if (previous != null) {
						// Arrow from the preceding assignment into the current one, stored in
						// pfeilVon.
						this.BerechnePfeile(listeZeichenobjekte.GetPoint(previous, false, this.imageDraw.Width, true, this), listeZeichenobjekte.GetPoint(ParentForm.AktuelleZuordnung, true, LokaleZeit2Offset(anzeigeBisLokal), false, this), pfeilVon);
					}
					if (next != null) {
						// Arrow from the current assignment to the following one, stored in
						// pfeilBis.
						this.BerechnePfeile(listeZeichenobjekte.GetPoint(ParentForm.AktuelleZuordnung, false, this.imageDraw.Width, false, this), listeZeichenobjekte.GetPoint(next, true, LokaleZeit2Offset(anzeigeBisLokal), true, this), pfeilBis);
					}
				}
			}
		}

		/// <summary>
		/// Routes an arrow as a polyline; a negative Y in either point means no usable position,
		/// and no arrow is added. In the same row it is one straight line. Otherwise it steps 14
		/// pixels right of the start and, if the target is more than 32 pixels further right, drops
		/// straight to the target row: (100,50) to (300,150) gives
		/// (100,50),(114,50),(114,150),(300,150). Otherwise it runs along the middle row to 18
		/// pixels left of the target: (100,50) to (90,150) gives
		/// (100,50),(114,50),(114,100),(72,100),(72,150),(90,150).
		/// </summary>
		private void BerechnePfeile(Point start, Point ende, List<Point> liste) {
			if (start.Y < 0 || ende.Y < 0) {
				return;
			}
			liste.Add(start);
			if (start.Y != ende.Y) { //Start und Ende liegen nicht in der gleichen Zeile
				liste.Add(new Point(start.X + 14, start.Y));
				if (start.X < ende.X - 32) { //Ende liegt so weit rechts, das der Link in der gleichen Zeile verlegt werden kann    =>-| |->
					liste.Add(new Point(start.X + 14, ende.Y));
				} else { //Ende liegt zu weit links
					liste.Add(new Point(start.X + 14, (ende.Y + start.Y) / 2));
					liste.Add(new Point(ende.X - 18, (ende.Y + start.Y) / 2));
					liste.Add(new Point(ende.X - 18, ende.Y));
				}
			}
			liste.Add(ende);
		}

		/// <summary>
		/// Drives drags on the canvas in three states. With a pressed bar and no drag item yet, the
		/// move becomes a real drag once it passes the threshold. With an active drag item it
		/// autoscrolls near the edges and sets the cursor. Without a drag it records the mouse
		/// position and restarts the hover timer.
		/// </summary>
		private void panelDraw_MouseMove(object sender, MouseEventArgs e) {
			#region DragDrop
			// A drag starts only after the mouse moves more than LeitstandEF.DRAGPIXEL from the
			// press point on either axis; below that the handler falls through without updating
			// Mausposition.
			if (ParentForm.DragDropMode && ParentForm.EditMode && ParentForm.LEFdragDropItem == null && this.dragdropLEFzuordnung != null) {
				//LEF zuordnungen duplizieren bzw. Startpunkt eines Drags.
				if (Math.Abs(e.X - dragStartPoint.X) > LeitstandEF.DRAGPIXEL || Math.Abs(e.Y - dragStartPoint.Y) > LeitstandEF.DRAGPIXEL) {
					this.Cursor = Cursors.Default;
					List<LEFzuordnung> selectedLefZuordnungen = new List<LEFzuordnung>();
					selectedLefZuordnungen.Add(dragdropLEFzuordnung);

					ZeichenObjekt zo = listeZeichenobjekte.GetZeichenObjekt(dragStartPoint.Y + offsetY);
					if (zo == null) {
						return;
					}
					// The left button moves the bar; the right button asks the bar which drag mode
					// applies at the grab position, so grabbing near an edge can resize instead.
					LEFdragMode ldm = LEFdragMode.NORESIZE;
					if (e.Button == MouseButtons.Right) {
						ldm = dragdropLEFzuordnung.GetDragMode(offsetX + dragStartPoint.X);
					}
					ParentForm.LEFdragDropItem = new LeitstandEFdragDropItem(zo, null, selectedLefZuordnungen, ParentForm, e.Button == MouseButtons.Right, ldm, e.X, e.Y);
					// Drag coordinates are passed in absolute canvas pixels, i.e. panel position
					// plus scroll offset.
					dragdropLEFzuordnung.StartDrag(offsetX + dragStartPoint.X, offsetY + dragStartPoint.Y, ldm, this.anzeigeModus);

					this.Cursor = ldm == LEFdragMode.NORESIZE ? Cursors.Default : Cursors.SizeWE;

					ClearPfeile();
					return;
				}
			} else {
				timerMove.Enabled = false;
				this.Mausposition.X = e.X;
				this.Mausposition.Y = e.Y;
			}

			bool refresh = false;
			if (dragdropLEFzuordnung != null) {
				dragdropLEFzuordnung.Drag(offsetX + e.X, offsetY + e.Y);
				// Only a bar inside the visible area triggers a repaint.
				refresh = dragdropLEFzuordnung.IsVisible(offsetX, OffsetY, panelDraw.Width, panelDraw.Height);
			}
			if (ParentForm.DragDropMode && ParentForm.EditMode && ParentForm.LEFdragDropItem != null) {
				// Within 20 pixels of any canvas edge the view autoscrolls unless the cursor is
				// over the form's list view, with speed multiplied by 2 to the power of the user's
				// ScrollSpeed, e.g. ScrollSpeed 2 gives 4. Horizontally it moves a sixteenth of
				// the mode step times the multiplier inside the canvas and a tenth when the cursor
				// is already outside it; vertically 4 pixels times the multiplier. Left takes
				// precedence over right, and both over bottom and top.
				if (e.X < 20 || e.Y < 20 || e.X >= panelDraw.Width - 20 || e.Y >= panelDraw.Height - 20) {
					this.Cursor = Cursors.SizeAll;
					if (!ParentForm.CursorOverListView(panelDraw.PointToScreen(e.Location))) {
						int multi = 1 << ParentForm.NutzerEinstellungen.ScrollSpeed;
						if (e.X < 20) {
							OffsetX -= e.X < 0 ? ((Anzeigemodus.Schrittweite(this.anzeigeModus) / 10) * multi) : ((Anzeigemodus.Schrittweite(this.anzeigeModus) / 16) * multi);
							refresh = true;
						} else if (e.X >= panelDraw.Width - 20) {
							OffsetX += e.X >= panelDraw.Width ? ((Anzeigemodus.Schrittweite(this.anzeigeModus) / 10) * multi) : ((Anzeigemodus.Schrittweite(this.anzeigeModus) / 16) * multi);
							refresh = true;
						} else if (e.Y >= panelDraw.Height - 20) {
							OffsetY += 4 * multi;
							refresh = true;
						} else if (e.Y <= 20) {
							OffsetY -= 4 * multi;
							refresh = true;
						}
					}
				} else {
					// Without rows nothing can be dropped. A drag that started in this panel shows
					// the move or resize cursor for its mode, and a drag from elsewhere shows a
					// cross when moving.
					if (listeZeichenobjekte == null || listeZeichenobjekte.Count == 0) {
						this.Cursor = Cursors.No;

					} else if (ParentForm.LEFdragDropItem.Source is ZeichenObjekt && listeZeichenobjekte.Contains((ZeichenObjekt)ParentForm.LEFdragDropItem.Source)) {
						if (ParentForm.LEFdragDropItem.Mode == LEFdragMode.NORESIZE) {
							this.Cursor = Cursors.Default;
						} else {
							this.Cursor = Cursors.SizeWE;
						}

					} else if (ParentForm.LEFdragDropItem.Mode == LEFdragMode.NORESIZE) {
						this.Cursor = Cursors.Cross;
					} else {
						this.Cursor = Cursors.SizeWE;
					}
				}
				if (refresh) {
					this.Refresh();
				}
				return;
			}
			#endregion
			// The else branch above stopped the hover timer, so starting it here restarts the
			// delay; the tooltip appears only after the mouse rests for the timer interval.
			timerMove.Start();
			this.Cursor = (ParentForm.LEFdragDropItem == null || ParentForm.LEFdragDropItem.Mode == LEFdragMode.NORESIZE ? Cursors.Default : Cursors.SizeWE);
		}

		/// <summary>
		/// Clears the hover state so no tooltip is built for a mouse that has left.
		/// </summary>
		private void panelDraw_MouseLeave(object sender, EventArgs e) {
			toolTipCaption = "";
			timerMove.Enabled = false;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Finishes a bar drag or handles a plain release. A drag that ends at its press point
		/// inside this panel counts as a click and restores the bar. A drop on the form's list view
		/// is passed there, and a move or resize is applied and saved. A right release without a
		/// drag opens the context menu for the row, and any other release refreshes and shows the
		/// tooltip at once. A drop outside the displayed time range widens the range and then
		/// reloads everything.
		/// </summary>
		private void panelDraw_MouseUp(object sender, MouseEventArgs e) {
			#region EndDrag
			aktuellerDatensatz = null;
			bool hat_sich_etwas_geändert = false;
			bool bool_standby = false;
			this.Cursor = Cursors.Default;
			if (ParentForm.DragDropMode && ParentForm.EditMode && ParentForm.LEFdragDropItem != null) {
				LeitstandEFdragDropItem ldddi = ParentForm.LEFdragDropItem;
				if (listeZeichenobjekte == null || ldddi == null) {
					return;
				}

				if (ldddi.Source is ZeichenObjekt && listeZeichenobjekte.Contains((ZeichenObjekt)ldddi.Source) && dragStartPoint.X == e.X && dragStartPoint.Y == e.Y) {
					ParentForm.ResetDragDrop();
					dragStartPoint = new Point(0, 0);
					SetSelectedLEFzuordnungNull(true);
					return;
				}

				if (ParentForm.CursorOverListView(panelDraw.PointToScreen(e.Location))) {
					ParentForm.DropOnListView(panelDraw.PointToScreen(e.Location));
					dragStartPoint = new Point(0, 0);
					SetSelectedLEFzuordnungNull(true);
					return;
				}

				// A drag item without assignments ends the drag and warns the user.
				if (ldddi.LEFzuordnungen == null || ldddi.LEFzuordnungen.Count == 0) {
					SetSelectedLEFzuordnungNull(true);
					MessageBox.Show(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow, Globalization.Sprachtools.Translate("Es wurde keine Zuordnung ausgewählt."), Globalization.Sprachtools.Translate("Zuordnung verschieben"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Wenn es nicht verschoben wurde, MinDauer setzen
				foreach (LEFzuordnung lefz in ldddi.LEFzuordnungen) {
					// Each dragged assignment gets a net duration of at least one minute before it
					// is dropped.
					if (lefz.NettoMinuten < 1) {
						lefz.NettoMinuten = 1;
					}
				}
				// Eintragsverschiebung außerhalb des Zeitstrahl
				if (ldddi.Mode == LEFdragMode.NORESIZE) {
					// The target row under the release point does the drop itself and returns the
					// changed assignments; its standby output asks for a full reload instead of a
					// local update.
					ZeichenObjekt zob_neu = listeZeichenobjekte.GetZeichenObjekt(e.Y + offsetY);
					if (zob_neu != null) {
						int altesZeilen = zob_neu.Zeilen;
						ZeichenObjekt zob_source = ldddi.Source as ZeichenObjekt;
						int altesZeilenSource = zob_source == null ? 1 : zob_source.Zeilen;
						List<LEFzuordnung> li = null;
						li = zob_neu.ItemDrop(ldddi, e.X, e.Y, offsetX, offsetY, imageDraw.Width, imageDraw.Height, maxOffsetX, e.Button == MouseButtons.Left, out bool_standby);
						if (li != null) {
							foreach (LEFzuordnung lef in li) {
								listeZeichenobjekte.AktualisiereSortierung(lef);
							}
						}
						hat_sich_etwas_geändert = li != null && li.Count > 0;

						if (li != null) {
							// When assignments land outside the shown time range the range is
							// widened: for one assignment by itself, for several by the
							// earliest-starting and the latest-ending one, the latter only if it
							// is a different object.
							if (li.Count == 1) {
								bool_standby |= ZeitstrahlVerschieben(li[0]);
							} else if (li.Count > 1) {
								LEFzuordnung min = li[0];
								LEFzuordnung max = li[0];
								for (int i = 1; i < li.Count; ++i) {
									if (li[i].StartZeitUTC < min.StartZeitUTC) {
										min = li[i];
									}
									if (li[i].EndeZeitUTC > max.EndeZeitUTC) {
										max = li[i];
									}
								}
								bool_standby |= ZeitstrahlVerschieben(min);
								if (!object.ReferenceEquals(min, max)) {
									bool_standby |= ZeitstrahlVerschieben(max);
								}
							}
						}

						// Row heights are recomputed only when the target or source row changed
						// its number of lines and no full reload follows anyway.
						if (bool_standby == false && (altesZeilen != zob_neu.Zeilen || (zob_source != null && altesZeilenSource != zob_source.Zeilen))) {
							ZeilenHöheBerechnen();
						}
					}
				} else {
					//Bei Start/Ende von Auftrag verändern
					ZeichenObjekt zo = null;
					listeZeichenobjekte.GetLEFzuordnung(ldddi.LEFzuordnungen[0], out zo);
					if (zo != null) {
						// The release x becomes the new edge time, clamped so the assignment stays
						// at least one minute long; e.g. dragging the end of an 08:00 start back
						// to 07:30 sets the end to 08:01.
						DateTime loslast = this.Offset2UTC(offsetX + e.X);
						try {
							if (ldddi.Mode == LEFdragMode.DRAGEND) { //Los wird nach rechts verbreitert
								if (loslast < ldddi.LEFzuordnungen[0].StartZeitUTC.AddMinutes(1)) {
									loslast = ldddi.LEFzuordnungen[0].StartZeitUTC.AddMinutes(1);
								}
								ldddi.LEFzuordnungen[0].SetEndeZeitUTCfallsMöglich(loslast);
							} else if (ldddi.Mode == LEFdragMode.DRAGSTART) { //Los wird nach links verbreitert
								if (loslast > ldddi.LEFzuordnungen[0].EndeZeitUTC.AddMinutes(-1)) {
									loslast = ldddi.LEFzuordnungen[0].EndeZeitUTC.AddMinutes(-1);
								}
								ldddi.LEFzuordnungen[0].SetStartZeitUTCfallsMöglich(loslast);
							}
							ldddi.LEFzuordnungen[0].Save();
							// Neighbour assignments moved by the edge change are updated in the
							// row, then the list is emptied so they are not applied twice.
							if (ldddi.LEFzuordnungen[0].NachbarObjekte.Count > 0) {
								zo.AktualisiereNachbarObjekte(ldddi.LEFzuordnungen[0].NachbarObjekte);
								ldddi.LEFzuordnungen[0].NachbarObjekte.Clear();
							}
							zo.AktualisiereLefZuordnung(ldddi.LEFzuordnungen[0]);
							hat_sich_etwas_geändert = true;
							bool_standby = ZeitstrahlVerschieben(ldddi.LEFzuordnungen[0]);
							ZeilenHöheBerechnen();
						} catch {
							bool_standby = true;
						}
					}
				}

				// The bar's drag position is reset only if nothing changed; the second call below
				// then finds the field already null.
				SetSelectedLEFzuordnungNull(!hat_sich_etwas_geändert);
				ParentForm.SucheAktualisieren();
			}
			// Captured before ResetDragDrop clears the form's drag state, so the follow-up work
			// below still knows a drag took place.
			bool IstDragVorgangNochAktiv_oder_eine_Ebene_tiefer = ParentForm.DragDropMode && ParentForm.LEFdragDropItem != null;
			ParentForm.ResetDragDrop(); // DragDragMode = false, LEFdragDropItem = null
			dragStartPoint = new Point(0, 0);
			SetSelectedLEFzuordnungNull(true);
			#endregion
			// After a drag the board is fully reloaded when requested; otherwise only the
			// workforce overview is updated, with row heights recomputed if it changed. In both
			// cases the arrows and the form's messages are refreshed.
			if (IstDragVorgangNochAktiv_oder_eine_Ebene_tiefer) {
				if (bool_standby) {
					ParentForm.ZeichenbereichNeuladen();
				} else {
					if (listeZeichenobjekte.AktualisiereArbeitsübersicht(this)) {
						ZeilenHöheBerechnen();
					}
					this.Refresh();
				}
				VonBisPfeileBerechnen();
				ParentForm.UpdateMeldungen();
			} else if (e.Button == MouseButtons.Right && ParentForm.EditMode) {
				toolTip.SetToolTip(this.panelDraw, "");
				toolTip.Hide(this);
				ZeichenObjekt zo = listeZeichenobjekte.GetZeichenObjekt(e.Y + OffsetY);
				if (zo == null) {
					return;
				}
				this.aktMaschObjekt = null;
				ContextMenu cm = new ContextMenu();
				#region Hier kümmern wir uns um die Punkte des rechten Mausbuttons nach aufziehen eines Contextmenüs
				if (zo is ÜberschriftenObjekt) {
					aktuellerDatensatz = new ContextMenuObject();
					aktuellerDatensatz.GeklickterZeitpunktLokal = this.Offset2LokaleZeit(e.X + this.OffsetX);
					if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.MASCHINE) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Maschinenauslastung"), new EventHandler(this.miMaschinenauslastung_Click)));
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miMaschineBearbeiten_Click)));
					}
					if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.ARBEITSKRAFT) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miArbeitskräfteBearbeiten_Click)));
					} else if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.FREMDLEISTER) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miFremdleisterBearbeiten_Click)));
					} else if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.ABLAGE) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miAblagenBearbeiten_Click)));
					} else if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.SPEDITION) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miSpeditionenBearbeiten_Click)));
					}
				} else if (zo is MaschinenObjekt || zo is AblageObjekt) {
					aktuellerDatensatz = new ContextMenuObject();
					aktuellerDatensatz.ZeichenObjekt = zo;
					aktuellerDatensatz.LefZuordnung = listeZeichenobjekte.GetLEFzuordnung(e.X + offsetX, e.Y + offsetY);
					aktuellerDatensatz.GeklickterZeitpunktLokal = this.Offset2LokaleZeit(e.X + this.OffsetX);
					if (aktuellerDatensatz.LefZuordnung != null) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Bearbeiten"), new EventHandler(this.miLEFzuordnungBearbeiten_Click)));
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Löschen"), new EventHandler(this.miLEFzuordnungLöschen_Click)));
						cm.MenuItems.Add(new MenuItem(aktuellerDatensatz.LefZuordnung.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Angebot ? Globalization.Sprachtools.Translate("Angebot löschen") : Globalization.Sprachtools.Translate("Auftrag löschen"), new EventHandler(this.miLEFauftragLöschen_Click)));
						cm.MenuItems.Add("-");
						cm.MenuItems.Add(new MenuItem(ParentForm.NutzerEinstellungen.MarkierterFAindex == aktuellerDatensatz.LefZuordnung.FAindex ? Globalization.Sprachtools.Translate("Markierung aufheben") : (aktuellerDatensatz.LefZuordnung.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Angebot ? Globalization.Sprachtools.Translate("Angebot markieren") : Globalization.Sprachtools.Translate("Auftrag markieren")), new EventHandler(this.miLEFzuordnungMarkieren_Click)));

						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Aufteilen"), new EventHandler(this.miLEFzuordnungAufteilen_Click)));

						aktuellerDatensatz.VerwandteObjekte = zo.GetVerwandteZuordnungen(aktuellerDatensatz.LefZuordnung);
						MenuItem miLinksAn = null;
						MenuItem miRechtsAn = null;

						foreach (LEFzuordnung verwandt in aktuellerDatensatz.VerwandteObjekte) {
							// The first related assignment that ends exactly at this one's start
							// offers joining on the left, and the first that starts exactly at its
							// end offers joining on the right; with both present the two items get
							// distinct labels.
							if (miLinksAn == null && verwandt.EndeZeitUTC == aktuellerDatensatz.LefZuordnung.StartZeitUTC) {
								miLinksAn = new MenuItem(Globalization.Sprachtools.Translate("Verbinden"), new EventHandler(this.miLEFzuordnungVerbindenLinks_Click));
								cm.MenuItems.Add(miLinksAn);
								aktuellerDatensatz.Vorgänger = verwandt;
							}
							if (miRechtsAn == null && verwandt.StartZeitUTC == aktuellerDatensatz.LefZuordnung.EndeZeitUTC) {
								miRechtsAn = new MenuItem(Globalization.Sprachtools.Translate("Verbinden"), new EventHandler(this.miLEFzuordnungVerbindenRechts_Click));
								cm.MenuItems.Add(miRechtsAn);
								aktuellerDatensatz.Nachfolger = verwandt;
							}
						}

						if (miLinksAn != null && miRechtsAn != null) {
							miLinksAn.Text = Globalization.Sprachtools.Translate("Verbinden mit Zuordnung links");
							miRechtsAn.Text = Globalization.Sprachtools.Translate("Verbinden mit Zuordnung rechts");
						}
					}

					if (zo is MaschinenObjekt) {
						if (aktuellerDatensatz.LefZuordnung == null) {
							// Without a bar under the cursor, a machine row may still offer time
							// recording for the operation at the last recorded mouse position; the
							// call also fills the label and time range into the context.
							long techPosIndex = ((MaschinenObjekt)zo).GetTechPosIndex(Mausposition.X + offsetX, Mausposition.Y + offsetY, out aktuellerDatensatz.Bezeichnung, out aktuellerDatensatz.Von, out aktuellerDatensatz.Bis);
							if (techPosIndex > 0) {
								aktuellerDatensatz.AgFapID = (int)techPosIndex;
								cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Zeiterfassung"), new EventHandler(this.miZeiterfassung_Click)));
							}
						}
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Maschinenauslastung"), new EventHandler(this.miMaschinenauslastung_Click)));
					}
					if (aktuellerDatensatz.LefZuordnung != null) {
						cm.MenuItems.Add("-");
						cm.MenuItems.Add(new MenuItem(aktuellerDatensatz.LefZuordnung.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Angebot ? Globalization.Sprachtools.Translate("Angebot verschieben") : Globalization.Sprachtools.Translate("Auftrag verschieben"), new EventHandler(this.miLEFauftragVerschieben_Click)));
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Links andocken"), new EventHandler(this.miLEFlinksAndocken_Click)));
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Rechts andocken"), new EventHandler(this.miLEFrechtsAndocken_Click)));
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Lagerzeiten ausrichten"), new EventHandler(this.miLEFlagerzeitenAusrichten_Click)));
					}

					if (zo is AblageObjekt || zo is MaschinenObjekt) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Block verschieben"), new EventHandler(this.miBlockVerschieben_Click)));
						if (cm.MenuItems.Count > 0) {
							cm.MenuItems.Add("-");
						}
						if (zo is MaschinenObjekt) {
							cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miMaschineBearbeiten_Click)));
						} else if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.FREMDLEISTER) {
							cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miFremdleisterBearbeiten_Click)));
						} else if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.LAGER) {
							cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miAblagenBearbeiten_Click)));
						} else if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.SPEDITION) {
							cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miSpeditionenBearbeiten_Click)));
						}
					}
				} else if (zo is ArbeitskraftübersichtObjekt) { //Hier wird die Zeitleiste mit den benötigten Arbeitskräften nach einem Rechts-Klick angezeigt
					ArbeitskraftübersichtObjekt ako = zo as ArbeitskraftübersichtObjekt;
					DateTime akt = Offset2LokaleZeit(e.X + this.OffsetX);
					DateTime tag = akt.Date;
					List<ArbeitskraftVerfügbarkeit> li = ako.Akvh.GetBereich(tag, tag.AddDays(1));
					List<ArbeitskraftVerfügbarkeit> li2 = ako.AkvhPlan.GetBereich(tag, tag.AddDays(1));
					IList<LEFzuordnung> li3 = LEFzuordnung.LadeEinträge(tag, tag.AddDays(1), this.listeZeichenobjekte.GetLefMaschinenIDs(), null, true, this.ParentForm, this.ParentForm.NutzerEinstellungen);

					using (LeitstandEFTagesÜbersichtDialog ltd = new LeitstandEFTagesÜbersichtDialog(tag, li, li2, li3)) {
						ltd.Move += RefreshPanel;
						if (ltd.ShowDialog(this) == DialogResult.OK) {
							this.AllesNeuLadenUndZeichnen(true);
						}
						ltd.Move -= RefreshPanel;
					}
					return;
				}
				if (cm.MenuItems.Count > 0) {
					cm.Show(panelDraw, new Point(e.X, e.Y));
				}
				#endregion
			} else {
				// A plain release refreshes and shows the tooltip at once instead of waiting for
				// the hover delay.
				this.Refresh();
				this.timerMove_Tick(null, null);
			}
		}

		/// <summary>
		/// Handed to modal dialogs' Move (and in one case Resize) events so the board repaints the
		/// area a moving dialog uncovers.
		/// </summary>
		private void RefreshPanel(object sender, EventArgs e) {
			this.Refresh();
		}

		/// <summary>
		/// Opens the settings on the machine tab and preselects the machine when the context came
		/// from a machine row; everything reloads after the dialog closes, whatever its result.
		/// </summary>
		private void miMaschineBearbeiten_Click(object sender, EventArgs e) {
			using (LeitstandEFOptionenDialog ltod = new LeitstandEFOptionenDialog()) {
				ltod.Move += RefreshPanel;
				ltod.SetTabMaschinen();
				if (this.aktuellerDatensatz != null && this.aktuellerDatensatz.ZeichenObjekt != null && this.aktuellerDatensatz.ZeichenObjekt is MaschinenObjekt) {
					ltod.SelectMaschineID(((MaschinenObjekt)this.aktuellerDatensatz.ZeichenObjekt).LEFMaschine.ID);
				}
				ltod.ShowDialog(this);
				ltod.Move -= RefreshPanel;
			}
			this.AllesNeuLadenUndZeichnen(true);
		}

		/// <summary>
		/// Opens the settings on the workforce tab and reloads everything afterwards.
		/// </summary>
		private void miArbeitskräfteBearbeiten_Click(object sender, EventArgs e) {
			using (LeitstandEFOptionenDialog ltod = new LeitstandEFOptionenDialog()) {
				ltod.Move += RefreshPanel;
				ltod.SetTabArbeitskräfte();
				ltod.ShowDialog(this);
				ltod.Move -= RefreshPanel;
			}
			this.AllesNeuLadenUndZeichnen(true);
		}

		/// <summary>
		/// Opens the settings on the external-supplier tab and reloads everything afterwards.
		/// </summary>
		private void miFremdleisterBearbeiten_Click(object sender, EventArgs e) {
			using (LeitstandEFOptionenDialog ltod = new LeitstandEFOptionenDialog()) {
				ltod.Move += RefreshPanel;
				ltod.SetTabFremdleister();
				ltod.ShowDialog(this);
				ltod.Move -= RefreshPanel;
			}
			this.AllesNeuLadenUndZeichnen(true);
		}

		/// <summary>
		/// Opens the settings on the storage tab and reloads everything afterwards.
		/// </summary>
		private void miAblagenBearbeiten_Click(object sender, EventArgs e) {
			using (LeitstandEFOptionenDialog ltod = new LeitstandEFOptionenDialog()) {
				ltod.Move += RefreshPanel;
				ltod.SetTabAblagen();
				ltod.ShowDialog(this);
				ltod.Move -= RefreshPanel;
			}
			this.AllesNeuLadenUndZeichnen(true);
		}

		/// <summary>
		/// Opens the settings on the carrier tab and reloads everything afterwards.
		/// </summary>
		private void miSpeditionenBearbeiten_Click(object sender, EventArgs e) {
			using (LeitstandEFOptionenDialog ltod = new LeitstandEFOptionenDialog()) {
				ltod.Move += RefreshPanel;
				ltod.SetTabSpeditionen();
				ltod.ShowDialog(this);
				ltod.Move -= RefreshPanel;
			}
			this.AllesNeuLadenUndZeichnen(true);
		}

		#region Lagerzeit
		/// <summary>
		/// Docks the assignment to the time the assignment reports for its left neighbour. It only
		/// ever moves the assignment earlier, and the end time is the one that is adjusted. Nothing
		/// is saved when the neighbour time is not earlier than the current start, and errors are
		/// shown in a dialog.
		/// </summary>
		private void miLEFlinksAndocken_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null) {
				return;
			}
			try {
				DateTime andockZeitUTC = aktuellerDatensatz.LefZuordnung.NachbarUTC(true);
				if (aktuellerDatensatz.LefZuordnung.StartZeitUTC > andockZeitUTC) {
					aktuellerDatensatz.LefZuordnung.SetStartZeitUTC(andockZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
					aktuellerDatensatz.LefZuordnung.Save();
					this.AllesNeuLadenUndZeichnen(true);
					this.Refresh();
				}
			} catch (Exception exc) {
				using (ErrorDialog ed = new ErrorDialog(exc, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, Globalization.Sprachtools.Translate("Beim Andocken der Zuordnung ist ein Fehler aufgetreten."))) {
					ed.ExitOnButtonClick = false;
					ed.ShowDialog(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow);
				}
			}
		}

		/// <summary>
		/// Mirror of left docking: moves the end only later, to the time reported for the right
		/// neighbour, and adjusts the start time.
		/// </summary>
		private void miLEFrechtsAndocken_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null) {
				return;
			}
			try {
				DateTime andockZeitUTC = aktuellerDatensatz.LefZuordnung.NachbarUTC(false);
				if (aktuellerDatensatz.LefZuordnung.EndeZeitUTC < andockZeitUTC) {
					aktuellerDatensatz.LefZuordnung.SetEndeZeitUTC(andockZeitUTC, LEFzeitberechnung.ÄNDERE_STARTZEIT);
					aktuellerDatensatz.LefZuordnung.Save();
					this.AllesNeuLadenUndZeichnen(true);
					this.Refresh();
				}
			} catch (Exception exc) {
				using (ErrorDialog ed = new ErrorDialog(exc, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, Globalization.Sprachtools.Translate("Beim Andocken der Zuordnung ist ein Fehler aufgetreten."))) {
					ed.ExitOnButtonClick = false;
					ed.ShowDialog(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow);
				}
			}
		}

		/// <summary>
		/// Loads all assignments of the same production order or offer position and opens the
		/// storage-time alignment dialog for them; reloads only when the dialog returns OK.
		/// </summary>
		private void miLEFlagerzeitenAusrichten_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null) {
				return;
			}
			IList<LEFzuordnung> li = null;
			if (aktuellerDatensatz.LefZuordnung.FertigungsauftragID > 0) {
				li = LEFzuordnung.LadeEinträgeFA(aktuellerDatensatz.LefZuordnung.FertigungsauftragID, null, this.ParentForm, ParentForm.NutzerEinstellungen, true);
			} else if (aktuellerDatensatz.LefZuordnung.WaWiAngebotPositionID > 0) {
				li = LEFzuordnung.LadeEinträgeBelegPosition(aktuellerDatensatz.LefZuordnung.WaWiAngebotPositionID, null, this.ParentForm, ParentForm.NutzerEinstellungen, true);
			}

			if (li != null && li.Count > 0) {
				using (LeitstandEFLagerAngleichenDialog ltlad = new LeitstandEFLagerAngleichenDialog(li)) {
					ltlad.Move += RefreshPanel;
					if (ltlad.ShowDialog(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow) == DialogResult.OK) {
						this.AllesNeuLadenUndZeichnen(true);
					}
					ltlad.Move -= RefreshPanel;
				}
			}
		}
		#endregion

		/// <summary>
		/// Shifts all assignments of the clicked machine or storage row from the clicked time
		/// through a dialog. Its result is quick-saved, and a save error is shown before the board
		/// reloads anyway.
		/// </summary>
		private void miBlockVerschieben_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.ZeichenObjekt == null) {
				return;
			}
			bool istMaschine = false;
			int id = 0;
			if (this.aktuellerDatensatz.ZeichenObjekt is MaschinenObjekt) {
				istMaschine = true;
				id = ((MaschinenObjekt)aktuellerDatensatz.ZeichenObjekt).LEFMaschine.ID;
			} else if (this.aktuellerDatensatz.ZeichenObjekt is AblageObjekt) {
				istMaschine = false;
				id = ((AblageObjekt)aktuellerDatensatz.ZeichenObjekt).LEFablage.ID;
			} else {
				return;
			}
			using (LeitstandEFBlockVerschiebenDialog lebvd = new LeitstandEFBlockVerschiebenDialog(this, id, istMaschine, aktuellerDatensatz.GeklickterZeitpunktLokal)) {
				lebvd.Move += RefreshPanel;
				if (lebvd.ShowDialog(this) == DialogResult.OK) {
					try {
						lebvd.Zuordnungen.Schnellspeichern();
					} catch (Exception exc) {
						using (ErrorDialog ed = new ErrorDialog(exc, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, Globalization.Sprachtools.Translate("Beim Verschieben der Zuordnungen ist ein Fehler aufgetreten."))) {
							ed.ExitOnButtonClick = false;
							ed.ShowDialog(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow);
						}
					}
					this.AllesNeuLadenUndZeichnen(true);
				}
				lebvd.Move -= RefreshPanel;
			}
		}

		/// <summary>
		/// Edits the clicked assignment, in edit mode only. If the edited assignment lies outside
		/// the visible time window afterwards, the form scrolls to it and the marker arrow points
		/// at it. The board then reloads, the assignment becomes the current one and the arrows are
		/// recalculated.
		/// </summary>
		private void miLEFzuordnungBearbeiten_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null || !ParentForm.EditMode) {
				return;
			}
			using (LeitstandEFzuordnungBearbeitenDialog lezBed = new LeitstandEFzuordnungBearbeitenDialog(aktuellerDatensatz.LefZuordnung, true)) {
				lezBed.Move += RefreshPanel;
				if (lezBed.ShowDialog(this) != DialogResult.Cancel) {
					if (this.Offset2LokaleZeit(offsetX) > aktuellerDatensatz.LefZuordnung.EndeZeitUTC.ToLocalTime() || Offset2LokaleZeit(offsetX + imageDraw.Width) < aktuellerDatensatz.LefZuordnung.StartZeitUTC.ToLocalTime()) {
						this.ParentForm.ZeigeZuordnung(aktuellerDatensatz.LefZuordnung, false);
						this.PfeilAnzeigen(aktuellerDatensatz.LefZuordnung);
					}
					this.AllesNeuLadenUndZeichnen(false);
					this.ParentForm.AktuelleZuordnung = aktuellerDatensatz.LefZuordnung;
					this.ParentForm.SucheAktualisieren();
					this.ParentForm.UpdateMeldungen();
					this.VonBisPfeileBerechnen();
				}
				lezBed.Move -= RefreshPanel;
			}
		}

		/// <summary>
		/// After confirmation the assignment is removed from its row first, then deleted. The sort
		/// order, row heights and workforce overview are updated locally instead of reloading, and
		/// the current selection is cleared.
		/// </summary>
		private void miLEFzuordnungLöschen_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null || this.aktuellerDatensatz.ZeichenObjekt == null) {
				return;
			}
			if (MessageBox.Show(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow, Globalization.Sprachtools.Translate("Möchten Sie den Eintrag wirklich entfernen?"), Globalization.Sprachtools.Translate("Zuordnung löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				List<LEFzuordnung> li = new List<LEFzuordnung>();
				li.Add(aktuellerDatensatz.LefZuordnung);
				aktuellerDatensatz.ZeichenObjekt.Remove(new LeitstandEFdragDropItem(null, null, li, this.ParentForm, false, LEFdragMode.NORESIZE, 0, 0), null);
				aktuellerDatensatz.LefZuordnung.Delete();
				if (this.listeZeichenobjekte != null) {
					this.listeZeichenobjekte.AktualisiereSortierung(aktuellerDatensatz.LefZuordnung);
				}
				this.ZeilenHöheBerechnen();
				this.AktualisiereArbeitsübersicht();
				this.ParentForm.AktuelleZuordnung = null;
				this.ParentForm.SucheAktualisieren();
				this.ParentForm.UpdateMeldungen();
				this.Refresh();
			}
			aktuellerDatensatz = null;
		}

		/// <summary>
		/// Deletes every assignment of the production order or offer after a warning naming the
		/// order number, or else the first document position, then reloads everything.
		/// </summary>
		private void miLEFauftragLöschen_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null || this.aktuellerDatensatz.ZeichenObjekt == null) {
				return;
			}
			string auftragsstring = "";
			if (aktuellerDatensatz.LefZuordnung.FertigungsauftragID != 0) {
				auftragsstring = aktuellerDatensatz.LefZuordnung.FertigungsauftragVolleNummer + " ";
			} else if (aktuellerDatensatz.LefZuordnung.BelegZuordnungen.Count > 0) {
				auftragsstring = aktuellerDatensatz.LefZuordnung.BelegZuordnungen[0].BelegName + " " + Globalization.Sprachtools.Translate("Pos.") + " " + aktuellerDatensatz.LefZuordnung.BelegZuordnungen[0].BelegPositionsNummer + " ";
			}
			string typ = aktuellerDatensatz.LefZuordnung.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Angebot ? Globalization.Sprachtools.Translate("Angebot") : Globalization.Sprachtools.Translate("Auftrag");
			if (MessageBox.Show(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow, Globalization.Sprachtools.Translate("Alle Zuordnungen zu {0} {1}werden gelöscht.", typ, auftragsstring), Globalization.Sprachtools.Translate("Mehrere Zuordnungen löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
				aktuellerDatensatz.LefZuordnung.AuftragKomplettLöschen();
				this.AllesNeuLadenUndZeichnen(true);
				ClearPfeile();
			}
			aktuellerDatensatz = null;
		}

		private void miLEFzuordnungMarkieren_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null) {
				return;
			}
			// Clicking the marked order again clears the mark by setting the index to 0; otherwise
			// this order becomes the marked one.
			if (ParentForm.NutzerEinstellungen.MarkierterFAindex == aktuellerDatensatz.LefZuordnung.FAindex) {
				ParentForm.NutzerEinstellungen.MarkierterFAindex = 0;
			} else {
				ParentForm.NutzerEinstellungen.MarkierterFAindex = aktuellerDatensatz.LefZuordnung.FAindex;
			}
			this.Refresh();
		}

		/// <summary>
		/// Loads all assignments of the order or offer position for the move dialog and reloads
		/// only when it returns OK.
		/// </summary>
		private void miLEFauftragVerschieben_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null) {
				return;
			}
			IList<LEFzuordnung> li = null;
			if (aktuellerDatensatz.LefZuordnung.FertigungsauftragID > 0) {
				li = LEFzuordnung.LadeEinträgeFA(aktuellerDatensatz.LefZuordnung.FertigungsauftragID, null, this.ParentForm, ParentForm.NutzerEinstellungen, true);
			} else if (aktuellerDatensatz.LefZuordnung.WaWiAngebotPositionID > 0) {
				li = LEFzuordnung.LadeEinträgeBelegPosition(aktuellerDatensatz.LefZuordnung.WaWiAngebotPositionID, null, this.ParentForm, ParentForm.NutzerEinstellungen, true);
			}

			if (li != null && li.Count > 0) {
				using (LeitstandEFverschiebenDialog leverd = new LeitstandEFverschiebenDialog(li)) {
					leverd.Move += RefreshPanel;
					leverd.Resize += RefreshPanel;
					if (leverd.ShowDialog(this) == DialogResult.OK) {
						this.AllesNeuLadenUndZeichnen(true);
					}
					leverd.Resize -= RefreshPanel;
					leverd.Move -= RefreshPanel;
				}
			}
		}

		/// <summary>
		/// Splits the assignment at the dialog's time, with times converted to UTC. Errors during
		/// the split are swallowed and the board reloads either way.
		/// </summary>
		private void miLEFzuordnungAufteilen_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null || this.aktuellerDatensatz.ZeichenObjekt == null) {
				return;
			}
			using (LeitstandEFZuordnungTeilenDialog leueFd = new LeitstandEFZuordnungTeilenDialog(aktuellerDatensatz.LefZuordnung)) {
				leueFd.Move += RefreshPanel;
				if (leueFd.ShowDialog(this) == DialogResult.OK) {
					try {
						aktuellerDatensatz.LefZuordnung.TeilenUndSpeichern(leueFd.Start.ToUniversalTime(), leueFd.TeilenBei.ToUniversalTime(), leueFd.Ende.ToUniversalTime());
					} catch { }
					this.AllesNeuLadenUndZeichnen(false);
					this.ParentForm.AktuelleZuordnung = aktuellerDatensatz.LefZuordnung;
					this.ParentForm.SucheAktualisieren();
					this.ParentForm.UpdateMeldungen();
					ClearPfeile();
				}
				leueFd.Move -= RefreshPanel;
			}
			aktuellerDatensatz = null;
		}

		/// <summary>
		/// Joins the assignment with the predecessor that ends where it starts. If the processing
		/// types differ the user picks the result type: Yes for setup, No for run, and Cancel
		/// aborts before anything changes. The absorbed predecessor is removed from the row. Errors
		/// are swallowed, and the reload runs unless the user cancelled.
		/// </summary>
		private void miLEFzuordnungVerbindenLinks_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null || this.aktuellerDatensatz.ZeichenObjekt == null || this.aktuellerDatensatz.Vorgänger == null) {
				return;
			}
			try {
				if (this.aktuellerDatensatz.LefZuordnung.BearbTyp != this.aktuellerDatensatz.Vorgänger.BearbTyp) {
					DialogResult res = MessageBox.Show(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow, Globalization.Sprachtools.Translate("Es wird versucht eine Rüstzeit mit einer Bearbeitungszeit zu verbinden.") + "\r\n" + Globalization.Sprachtools.Translate("Soll die neue Zuordnung den Typ 'Rüstzeit' erhalten? (Nein für 'Bearbeitungszeit')"), Globalization.Sprachtools.Translate("Zuordnungen verbinden"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (res == DialogResult.Yes) {
						this.aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(this.aktuellerDatensatz.Vorgänger, Einplanung.Datenklassen.Bearbeitungstyp.Rüst);
					} else if (res == DialogResult.No) {
						this.aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(this.aktuellerDatensatz.Vorgänger, Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf);
					} else {
						return;
					}
				} else {
					this.aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(this.aktuellerDatensatz.Vorgänger, this.aktuellerDatensatz.LefZuordnung.BearbTyp);
				}
				List<LEFzuordnung> li = new List<LEFzuordnung>();
				li.Add(this.aktuellerDatensatz.Vorgänger);
				this.aktuellerDatensatz.ZeichenObjekt.Remove(new LeitstandEFdragDropItem(null, null, li, this.ParentForm, false, LEFdragMode.NORESIZE, 0, 0), null);
				this.aktuellerDatensatz.ZeichenObjekt.AktualisiereLefZuordnung(this.aktuellerDatensatz.LefZuordnung);
			} catch {
			}
			this.AllesNeuLadenUndZeichnen(false);
			this.ParentForm.SucheAktualisieren();
			this.ParentForm.AktuelleZuordnung = aktuellerDatensatz.LefZuordnung;
			ClearPfeile();
		}

		/// <summary>
		/// Mirror of the left join for the successor that starts where this assignment ends.
		/// </summary>
		private void miLEFzuordnungVerbindenRechts_Click(object sender, EventArgs e) {
			if (this.aktuellerDatensatz == null || this.aktuellerDatensatz.LefZuordnung == null || this.aktuellerDatensatz.ZeichenObjekt == null || this.aktuellerDatensatz.Nachfolger == null) {
				return;
			}
			try {
				if (this.aktuellerDatensatz.LefZuordnung.BearbTyp != this.aktuellerDatensatz.Nachfolger.BearbTyp) {
					DialogResult res = MessageBox.Show(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow, Globalization.Sprachtools.Translate("Es wird versucht eine Rüstzeit mit einer Bearbeitungszeit zu verbinden.") + "\r\n" + Globalization.Sprachtools.Translate("Soll die neue Zuordnung den Typ 'Rüstzeit' erhalten? (Nein für 'Bearbeitungszeit')"), Globalization.Sprachtools.Translate("Zuordnungen verbinden"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (res == DialogResult.Yes) {
						this.aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(this.aktuellerDatensatz.Nachfolger, Einplanung.Datenklassen.Bearbeitungstyp.Rüst);
					} else if (res == DialogResult.No) {
						this.aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(this.aktuellerDatensatz.Nachfolger, Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf);
					} else {
						return;
					}
				} else {
					this.aktuellerDatensatz.LefZuordnung.VerbindenUndSpeichern(this.aktuellerDatensatz.Nachfolger, this.aktuellerDatensatz.LefZuordnung.BearbTyp);
				}
				List<LEFzuordnung> li = new List<LEFzuordnung>();
				li.Add(this.aktuellerDatensatz.Nachfolger);
				this.aktuellerDatensatz.ZeichenObjekt.Remove(new LeitstandEFdragDropItem(null, null, li, this.ParentForm, false, LEFdragMode.NORESIZE, 0, 0), null);
				this.aktuellerDatensatz.ZeichenObjekt.AktualisiereLefZuordnung(this.aktuellerDatensatz.LefZuordnung);
			} catch {
			}
			this.AllesNeuLadenUndZeichnen(false);
			this.ParentForm.SucheAktualisieren();
			this.ParentForm.AktuelleZuordnung = aktuellerDatensatz.LefZuordnung;
			ClearPfeile();
		}

		/// <summary>
		/// Opens the machine load dialog for the month of the clicked day, e.g. a click on the 17th
		/// goes back 16 days to the 1st. It covers the clicked machine, or all machines in the
		/// panel when the context is not a machine row, and reloads on OK.
		/// </summary>
		private void miMaschinenauslastung_Click(object sender, EventArgs e) {
			if (this.listeZeichenobjekte == null || this.aktuellerDatensatz == null || this.aktuellerDatensatz.GeklickterZeitpunktLokal == DateTime.MinValue) {
				return;
			}
			DateTime start = aktuellerDatensatz.GeklickterZeitpunktLokal.Date;
			start = start.AddDays(-(start.Day - 1));
			using (LeitstandEFMaschAuslastungDialog abd = aktuellerDatensatz.ZeichenObjekt != null && aktuellerDatensatz.ZeichenObjekt is MaschinenObjekt ?
					new LeitstandEFMaschAuslastungDialog(start, ((MaschinenObjekt)aktuellerDatensatz.ZeichenObjekt).LEFMaschine, null) :
					new LeitstandEFMaschAuslastungDialog(start, null, this.listeZeichenobjekte.GetLefMaschinenIDs())) {
				abd.Move += RefreshPanel;
				if (abd != null) {
					if (abd.ShowDialog(this.FindForm() ?? WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow) == DialogResult.OK) {
						this.AllesNeuLadenUndZeichnen(false);
					}
				}
				abd.Move -= RefreshPanel;
			}
		}

		/// <summary>
		/// Opens time recording for the operation found at the clicked position, loading the
		/// recorded entries, net actual times and assignments of that operation on the machine. A
		/// missing label is built from the order number, position and article from the database.
		/// </summary>
		private void miZeiterfassung_Click(object sender, EventArgs e) {
			if (aktuellerDatensatz.AgFapID > 0 && aktuellerDatensatz.ZeichenObjekt != null && aktuellerDatensatz.ZeichenObjekt is MaschinenObjekt) {
				LEFmaschine maschine = ((MaschinenObjekt)aktuellerDatensatz.ZeichenObjekt).LEFMaschine;
				if (maschine == null) {
					return;
				}
				if (aktuellerDatensatz.Bezeichnung == "") {
					string auftragsnummer, position, artikelbezeichnung;
					LEFmaschZeiterfassung.LadeFAbezeichnung(aktuellerDatensatz.AgFapID, out auftragsnummer, out position, out artikelbezeichnung);
					aktuellerDatensatz.Bezeichnung = auftragsnummer + ", " + Globalization.Sprachtools.Translate("Pos.") + " " + position + " - " + artikelbezeichnung;
				}
				using (LeitstandEFZeiterfassungDialog aufrufDialog = new LeitstandEFZeiterfassungDialog(aktuellerDatensatz.Bezeichnung, maschine.MaschNr + " - " + maschine.MaschBez, LEFmaschZeiterfassung.LadeEinträgeSortiert(aktuellerDatensatz.AgFapID, maschine.ID), LEFnettoIstZeit.LadeEinträgeSortiert(aktuellerDatensatz.AgFapID, maschine.ID), LEFzuordnung.LadeEinträgeFapMasch(aktuellerDatensatz.AgFapID, maschine.ID, ParentForm, ParentForm.NutzerEinstellungen), aktuellerDatensatz.AgFapID, maschine.MaschID, maschine.ID, aktuellerDatensatz.Von.ToLocalTime(), aktuellerDatensatz.Bis.ToLocalTime())) {
					aufrufDialog.Move += RefreshPanel;
					DialogResult aufrufDialogBearbeiten = aufrufDialog.ShowDialog(this);
					if (aufrufDialogBearbeiten == DialogResult.OK) {
						this.AllesNeuLadenUndZeichnen(false);
					}
					aufrufDialog.Move -= RefreshPanel;
				}
			}
		}

		internal void AktualisiereSortierung(LEFzuordnung lefz) {
			if (this.listeZeichenobjekte != null) {
				this.listeZeichenobjekte.AktualisiereSortierung(lefz);
			}
		}

		public void AktualisiereArbeitsübersicht() {
			if (this.listeZeichenobjekte != null) {
				this.listeZeichenobjekte.AktualisiereArbeitsübersicht(this);
			}
		}

		/// <summary>
		/// Returns the days in the display range where the planned workforce need exceeds
		/// availability; empty when there is no workforce row.
		/// </summary>
		public IList<DateTime> ÜberschreitungenTage() {
			if (this.listeZeichenobjekte == null || this.listeZeichenobjekte.ArbeitskraftübersichtObjekt == null) {
				return new List<DateTime>();
			}
			return ArbeitskraftVerfügbarkeitHelper.ÜberschreitungenTage(this.listeZeichenobjekte.ArbeitskraftübersichtObjekt.Akvh, this.listeZeichenobjekte.ArbeitskraftübersichtObjekt.AkvhPlan, this.anzeigeVonLokal, this.anzeigeBisLokal);
		}

		/// <summary>
		/// Collects the messages of every row plus the conflicts detected across rows.
		/// </summary>
		public List<LEFagMeldung> Meldungen() {
			List<LEFagMeldung> li = new List<LEFagMeldung>();
			if (this.listeZeichenobjekte != null) {
				foreach (ZeichenObjekt zo in this.listeZeichenobjekte) {
					li.AddRange(zo.Meldungen);
				}
			}
			li.AddRange(this.listeZeichenobjekte.GetKonflikte(this.ParentForm));
			return li;
		}

		/// <summary>
		/// Ends the bar's drag, restoring its old position when reset is true, and forgets the bar.
		/// </summary>
		private void SetSelectedLEFzuordnungNull(bool reset) {
			if (this.dragdropLEFzuordnung != null) {
				this.dragdropLEFzuordnung.EndDrag(reset);
			}
			this.dragdropLEFzuordnung = null;
		}

		/// <summary>
		/// Finishes reordering resource rows by swapping the dragged row with the one under the
		/// cursor; when the swap requires it, the rows are rebuilt from the database.
		/// </summary>
		private void panelRessourcen_MouseUp(object sender, MouseEventArgs e) {
			if (this.üoDrag == null) {
				return;
			}
			ÜbersichtObjekt üoTarget = this.listeZeichenobjekte.GetÜbersichtObjekt(e.Y + this.offsetY);
			this.üoDrag.EndDrag();
			bool reload = this.listeZeichenobjekte.Tauschen(üoDrag, üoTarget);
			this.üoDrag = null;
			if (reload == true) {
				ZeilenErzeugen();
			}
			ClearPfeile();
			this.Refresh();
		}

		/// <summary>
		/// Forwards moves to the canvas during a bar drag. While a resource row is dragged it
		/// autoscrolls 30 pixels when the cursor reaches the top or bottom, writing the scroll
		/// field and scrollbar directly with inline clamping, so the OffsetY setter and its
		/// fullDraw flag are bypassed.
		/// </summary>
		private void panelRessourcen_MouseMove(object sender, MouseEventArgs e) {
			if (ParentForm.DragDropMode) {
				Point n2 = this.panelDraw.PointToClient(this.panelRessourcen.PointToScreen(e.Location));
				this.panelDraw_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 1, n2.X, n2.Y, 0));
				return;
			}

			if (this.üoDrag == null) {
				return;
			}
			if (e.Y <= 0) {
				this.offsetY = Math.Max(0, this.offsetY - 30);
				this.vScrollBar.Value = this.offsetY;
			} else if (e.Y >= this.panelDraw.Height) {
				this.offsetY = Math.Min(Math.Max(this.listeZeichenobjekte.Height - this.panelDraw.Height, 0), this.offsetY + 30);
				this.vScrollBar.Value = this.offsetY;
			}
			this.üoDrag.Drag(new Point(e.X + this.offsetX, e.Y));
			this.Refresh();
		}

		/// <summary>
		/// A left press starts reordering, but only for machine and storage rows. A right press in
		/// edit mode opens the settings menu matching the row type, and machine rows also offer
		/// hiding.
		/// </summary>
		private void panelRessourcen_MouseDown(object sender, MouseEventArgs e) {
			this.Focus();
			if (listeZeichenobjekte == null) {
				return;
			}
			if (e.Button == MouseButtons.Left) {
				üoDrag = listeZeichenobjekte.GetÜbersichtObjekt(e.Y + this.offsetY);
				if (üoDrag != null && üoDrag.ZeichenObjekt != null) {
					if (üoDrag.ZeichenObjekt is MaschinenObjekt || üoDrag.ZeichenObjekt is AblageObjekt) {
						üoDrag.BeginDrag(new Point(e.X + this.offsetX, e.Y + this.offsetY));
					} else {
						üoDrag = null;
					}
				}
				return;
			} else if (e.Button == MouseButtons.Right) {
				if (!this.ParentForm.EditMode) {
					return;
				}
				if (this.akvh == null) {
					return;
				}
				ÜbersichtObjekt üo = this.listeZeichenobjekte.GetÜbersichtObjekt(e.Y + this.offsetY);
				if (üo == null) {
					return;
				}
				ZeichenObjekt zo = üo.ZeichenObjekt;
				if (zo == null) {
					return;
				}
				this.aktMaschObjekt = null;
				this.aktuellerDatensatz = new ContextMenuObject();
				this.aktuellerDatensatz.ZeichenObjekt = zo;
				if (zo is ÜberschriftenObjekt) {
					ContextMenu cm = new ContextMenu();
					if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.ARBEITSKRAFT) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miArbeitskräfteBearbeiten_Click)));
					} else if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.FREMDLEISTER) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miFremdleisterBearbeiten_Click)));
					} else if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.ABLAGE) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miAblagenBearbeiten_Click)));
					} else if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.MASCHINE) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miMaschineBearbeiten_Click)));
					} else if (((ÜberschriftenObjekt)zo).ObjektTyp == LEFzuordnungTyp.SPEDITION) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miSpeditionenBearbeiten_Click)));
					}
					cm.Show(this.panelRessourcen, new Point(e.X, e.Y));
				} else if (zo is MaschinenObjekt) {
					this.aktMaschObjekt = zo as MaschinenObjekt;
					ContextMenu cm = new ContextMenu();
					cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miMaschineBearbeiten_Click)));
					cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Ausblenden"), new EventHandler(this.miMaschineAusblenden_Click)));
					cm.Show(this.panelRessourcen, new Point(e.X, e.Y));
				} else if (zo is AblageObjekt) {
					ContextMenu cm = new ContextMenu();
					if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.FREMDLEISTER) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miFremdleisterBearbeiten_Click)));
					} else if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.LAGER) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miAblagenBearbeiten_Click)));
					} else if (((AblageObjekt)zo).LEFablageTyp == LEFablageTyp.SPEDITION) {
						cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miSpeditionenBearbeiten_Click)));
					}
					cm.Show(this.panelRessourcen, new Point(e.X, e.Y));
				} else if (zo is ArbeitskraftübersichtObjekt) {
					ContextMenu cm = new ContextMenu();
					cm.MenuItems.Add(new MenuItem(Globalization.Sprachtools.Translate("Einstellungen"), new EventHandler(this.miArbeitskräfteBearbeiten_Click)));
					cm.Show(this.panelRessourcen, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Hides the machine for both admin and read-only users by setting both visibilities and
		/// saving, then rebuilds rows and ruler; errors are swallowed.
		/// </summary>
		private void miMaschineAusblenden_Click(object sender, EventArgs e) {
			if (this.aktMaschObjekt != null) {
				try {
					this.aktMaschObjekt.LEFMaschine.SichtbarkeitAdmin = LEFsichtbarkeit.NIE;
					this.aktMaschObjekt.LEFMaschine.SichtbarkeitReadonly = LEFsichtbarkeit.NIE;
					this.aktMaschObjekt.LEFMaschine.Save();
					this.ZeilenErzeugen();
					this.ZeitleisteZeichnen(AnzeigeModus);
					this.Refresh();
				} catch {
				}
			}
			ClearPfeile();
		}

		/// <summary>
		/// Returns the first already loaded production order with the given ID among the displayed
		/// assignments, or null when none is loaded.
		/// </summary>
		public Fertigungsauftrag GetFertigungsauftrag(int faid) {
			if (this.listeZeichenobjekte != null) {
				foreach (ZeichenObjekt zo in this.listeZeichenobjekte) {
					foreach (LEFzuordnung lefz in zo.Zuordnungen) {
						if (lefz.FertigungsauftragID == faid && lefz.FertigungsauftragWennGeladen != null) {
							return lefz.FertigungsauftragWennGeladen;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Widens the display range when an assignment lies outside the ruler and returns true so
		/// the caller reloads. It returns false, leaving the range alone, when the bar fits within
		/// 0 .. maxOffsetX or has more than 1000000 net minutes. A bar too far left moves the start
		/// to the first of its month, but no earlier than 23 months before the currently shown
		/// time. A bar too far right moves the end to the last day of its month, no later than 23
		/// months after it.
		/// </summary>
		private bool ZeitstrahlVerschieben(LEFzuordnung lefZuordnung) {
			if (lefZuordnung == null || ((lefZuordnung.DrawCoordLeft >= 0 && lefZuordnung.DrawCoordRight <= maxOffsetX) || (lefZuordnung.NettoMinuten > 1000000))) {
				return false;
			}
			DateTime gezeigteZeit = GetGezeigteZeit();
			if (lefZuordnung.DrawCoordLeft < 0) {
				DateTime änderdatum_lokal = lefZuordnung.StartZeitUTC.ToLocalTime();
				änderdatum_lokal = new DateTime(änderdatum_lokal.Year, änderdatum_lokal.Month, 1);
				while (änderdatum_lokal < gezeigteZeit.AddMonths(-23)) {
					änderdatum_lokal = änderdatum_lokal.AddMonths(1);
				}
				ParentForm.SetZeitVon(änderdatum_lokal);
			} else {
				DateTime änderdatum_lokal = lefZuordnung.EndeZeitUTC.ToLocalTime();
				änderdatum_lokal = new DateTime(änderdatum_lokal.Year, änderdatum_lokal.Month, 1).AddMonths(1);
				while (änderdatum_lokal > gezeigteZeit.AddMonths(23)) {
					änderdatum_lokal = änderdatum_lokal.AddMonths(-1);
				}
				ParentForm.SetZeitBis(änderdatum_lokal.AddDays(-1));
			}
			return true;
		}

		/// <summary>
		/// Local time at the horizontal centre of the view, clamped to the display range.
		/// </summary>
		public DateTime GetGezeigteZeit() {
			DateTime dt = this.Offset2LokaleZeit(this.offsetX + (this.imageDraw.Width / 2));
			if (dt < this.anzeigeVonLokal) {
				return this.anzeigeVonLokal;
			}
			if (dt > this.anzeigeBisLokal) {
				return this.anzeigeBisLokal;
			}
			return dt;
		}

		/// <summary>
		/// Scrolls so the assignment's row is fully visible and the view is centred on its start
		/// time; false when the assignment is not in the panel or outside the display range.
		/// </summary>
		public bool ZeigeZeichenobjekt(LEFzuordnung lefz) {
			if (listeZeichenobjekte == null) {
				return false;
			}

			ZeichenObjekt zo_neu;
			LEFzuordnung zuordnung_neu = listeZeichenobjekte.GetLEFzuordnung(lefz, out zo_neu);
			if (zuordnung_neu == null || lefz.EndeZeitUTC < this.AnzeigeVonUTC || lefz.StartZeitUTC > this.AnzeigeBisUTC) {
				return false;
			}
			DateTime änderdatum_an = lefz.StartZeitUTC.ToLocalTime();
			if (änderdatum_an < anzeigeVonLokal) {
				änderdatum_an = anzeigeVonLokal;
			}
			if (zo_neu != null) {
				if (OffsetY > zo_neu.LocationY) {
					OffsetY = zo_neu.LocationY;
				} else if (OffsetY + panelDraw.Height < zo_neu.LocationY + zo_neu.GetCurrentHeight()) {
					OffsetY = zo_neu.LocationY + zo_neu.GetCurrentHeight() - panelDraw.Height;
				}
			}
			SetGezeigteZeit(änderdatum_an, false);
			return true;
		}

		/// <summary>
		/// Scrolls the workforce row fully into view and centres on the given time.
		/// </summary>
		public bool ZeigeArbeitskraftObjekt(DateTime anzeigeZeit) {
			if (listeZeichenobjekte == null || listeZeichenobjekte.ArbeitskraftübersichtObjekt == null) {
				return false;
			}

			ZeichenObjekt zo = listeZeichenobjekte.ArbeitskraftübersichtObjekt;
			if (OffsetY > zo.LocationY) {
				OffsetY = zo.LocationY;
			} else if (OffsetY + panelDraw.Height < zo.LocationY + zo.GetCurrentHeight()) {
				OffsetY = zo.LocationY + zo.GetCurrentHeight() - panelDraw.Height;
			}

			SetGezeigteZeit(anzeigeZeit, false);
			return true;
		}

		/// <summary>
		/// Brings the assignment into view and shows the marker arrow at its left edge. The view
		/// scrolls up to the bar's top or down until its bottom is within 20 pixels of the view,
		/// and the arrow is kept at least 10 pixels from the left and 15 above the bottom of all
		/// rows.
		/// </summary>
		public bool PfeilAnzeigen(LEFzuordnung lefz) {
			if (listeZeichenobjekte == null) {
				return false;
			}

			ZeichenObjekt zo_neu;
			LEFzuordnung zuordnung_neu = listeZeichenobjekte.GetLEFzuordnung(lefz, out zo_neu);
			if (zuordnung_neu == null || lefz.EndeZeitUTC < this.AnzeigeVonUTC || lefz.StartZeitUTC > this.AnzeigeBisUTC) {
				return false;
			}
			DateTime änderdatum_an = lefz.StartZeitUTC.ToLocalTime();
			if (änderdatum_an < anzeigeVonLokal) {
				änderdatum_an = anzeigeVonLokal;
			}
			if (OffsetY > zuordnung_neu.DrawCoordTop) {
				OffsetY = zuordnung_neu.DrawCoordTop;
			} else if (zuordnung_neu.DrawCoordBottom > OffsetY + panelDraw.Height + 20) {
				OffsetY = zuordnung_neu.DrawCoordBottom - panelDraw.Height + 20;
			}
			SetGezeigteZeitPfeil(änderdatum_an, Math.Max(zuordnung_neu.DrawCoordLeft, 10), Math.Min(zuordnung_neu.DrawCoordBottom, listeZeichenobjekte.Height - 15));
			return true;
		}

		public bool PfeilAnzeigen(LEFagMeldung meldung) {
			if (listeZeichenobjekte == null) {
				return false;
			}

			ZeichenObjekt zo_neu;
			LEFzuordnung zuordnung_neu = listeZeichenobjekte.GetLEFzuordnung(meldung, out zo_neu);
			if (zuordnung_neu == null || zuordnung_neu.EndeZeitUTC < this.AnzeigeVonUTC || zuordnung_neu.StartZeitUTC > this.AnzeigeBisUTC) {
				return false;
			}
			DateTime änderdatum_an;
			int x = 0;
			// Messages about net time or late finishing point at the assignment's end; all others
			// point at its start.
			if (meldung.Typ == LEFagMeldungTyp.NETTOZEIT || meldung.Typ == LEFagMeldungTyp.NETTOZEIT_MIT_RATE || meldung.Typ == LEFagMeldungTyp.VERSPÄTET_BEENDET || meldung.Typ == LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET) {
				änderdatum_an = zuordnung_neu.EndeZeitUTC.ToLocalTime();
				x = Math.Max(zuordnung_neu.DrawCoordRight, 10);
			} else {
				änderdatum_an = zuordnung_neu.StartZeitUTC.ToLocalTime();
				x = Math.Max(zuordnung_neu.DrawCoordLeft, 10);
			}

			if (änderdatum_an < anzeigeVonLokal) {
				änderdatum_an = anzeigeVonLokal;
			}
			if (OffsetY > zuordnung_neu.DrawCoordTop) {
				OffsetY = zuordnung_neu.DrawCoordTop;
			} else if (zuordnung_neu.DrawCoordBottom > OffsetY + panelDraw.Height + 20) {
				OffsetY = zuordnung_neu.DrawCoordBottom - panelDraw.Height + 20;
			}
			SetGezeigteZeitPfeil(änderdatum_an, x, Math.Min(zuordnung_neu.DrawCoordBottom, listeZeichenobjekte.Height - 15));
			return true;
		}

		/// <summary>
		/// Centres the view on a local time and does nothing for times outside the display range.
		/// When the window would reach past the last pixel it is right-aligned to the ruler end,
		/// then clamped at 0, e.g. time at pixel 1000 with an 800-pixel view gives offset 600. The
		/// field is written directly, bypassing the OffsetX setter, with fullDraw set explicitly.
		/// </summary>
		public void SetGezeigteZeit(DateTime zeit, bool linieAnzeigen) {
			if (zeit < anzeigeVonLokal || zeit > anzeigeBisLokal) {
				return;
			}
			this.fullDraw = true;
			int x = LokaleZeit2Offset(zeit) - imageDraw.Width / 2;
			int m = LokaleZeit2Offset(anzeigeBisLokal) - 1;
			if (x + imageDraw.Width > m) {
				x = maxOffsetX - imageDraw.Width;
			}
			if (x < 0) {
				offsetX = 0;
			} else if (x > m) {
				offsetX = m;
			} else {
				offsetX = x;
			}
			hScrollBar.Maximum = m;
			hScrollBar.Value = offsetX;

			if (linieAnzeigen) {
				dtGoto = zeit;
				// Disabling before enabling restarts the timer, so the green line stays for a full
				// interval after each call.
				timerGoto.Enabled = false;
				timerGoto.Enabled = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// Same centring as SetGezeigteZeit, then shows the marker arrow at the given canvas point
		/// and restarts its hide timer.
		/// </summary>
		private void SetGezeigteZeitPfeil(DateTime zeit, int x, int y) {
			if (zeit < anzeigeVonLokal || zeit > anzeigeBisLokal) {
				return;
			}
			this.fullDraw = true;
			int offset = LokaleZeit2Offset(zeit) - imageDraw.Width / 2;
			int m = LokaleZeit2Offset(anzeigeBisLokal) - 1;
			if (offset + imageDraw.Width > m) {
				offset = maxOffsetX - imageDraw.Width;
			}
			if (offset < 0) {
				offsetX = 0;
			} else if (offset > m) {
				offsetX = m;
			} else {
				offsetX = offset;
			}
			hScrollBar.Maximum = m;
			hScrollBar.Value = offsetX;

			this.pfeilKoordinaten = new Point(x, y);
			this.pfeilAnzeigen = true;
			timerPfeil.Enabled = false;
			timerPfeil.Enabled = true;
			this.Refresh();
		}

		/// <summary>
		/// Converts a local time to a canvas pixel at (int)anzeigeModus * 12 pixels per day, so one
		/// hour is half the mode value. Local differences ignore the daylight-saving hour, so when
		/// start and time differ in DST state the result is corrected by one hour. For a mode value
		/// of 4 and a time 10 days later in summer time from a winter start, this gives 480 - 2 =
		/// 478.
		/// </summary>
		public int LokaleZeit2Offset(DateTime zeit) {
			TimeSpan ts = zeit - anzeigeVonLokal;
			double d = (int)anzeigeModus * 12 * ts.TotalDays;
			if (anzeigeVonLokal.IsDaylightSavingTime() != zeit.IsDaylightSavingTime()) {
				if (zeit.IsDaylightSavingTime() == (d > 0.0)) {
					d -= (int)anzeigeModus / (double)2;
				} else {
					d += (int)anzeigeModus / (double)2;
				}
			}
			return (int)Math.Round(d, MidpointRounding.ToEven);
		}

		/// <summary>
		/// UTC is continuous, so no daylight-saving correction is needed here.
		/// </summary>
		public int UTC2Offset(DateTime utc) {
			TimeSpan ts = utc - AnzeigeVonUTC;
			return (int)Math.Round(((int)anzeigeModus * 12) * ts.TotalDays, MidpointRounding.ToEven);
		}

		/// <summary>
		/// Inverse of LokaleZeit2Offset: pixels become ticks at TicksPerDay / 12 / mode value each,
		/// then the hour is corrected the opposite way when the DST state differs from the range
		/// start.
		/// </summary>
		public DateTime Offset2LokaleZeit(int offset) {
			double d = TimeSpan.TicksPerDay / 12.0d / (int)anzeigeModus;
			TimeSpan ts = new TimeSpan((long)Math.Round(d * offset, MidpointRounding.ToEven));
			DateTime nochnichtstimmzeit = anzeigeVonLokal.Add(ts);
			if (anzeigeVonLokal.IsDaylightSavingTime() != nochnichtstimmzeit.IsDaylightSavingTime()) {
				if (nochnichtstimmzeit.IsDaylightSavingTime() == nochnichtstimmzeit > anzeigeVonLokal) {
					nochnichtstimmzeit = nochnichtstimmzeit.AddHours(1);
				} else {
					nochnichtstimmzeit = nochnichtstimmzeit.AddHours(-1);
				}
			}
			return nochnichtstimmzeit;
		}

		public DateTime Offset2UTC(int offset) {
			double d = TimeSpan.TicksPerDay / 12.0d / (int)anzeigeModus;
			TimeSpan ts = new TimeSpan((long)Math.Round(d * offset, MidpointRounding.ToEven));
			return AnzeigeVonUTC.Add(ts);
		}

		/// <summary>
		/// Full refresh in dependency order: reload the workforce, reset the range and
		/// availability, rebuild rows from the database, rebuild the ruler, then update messages
		/// and repaint.
		/// </summary>
		private void AllesNeuLadenUndZeichnen(bool updateMeldungen) {
			lefac.LadeEinträge(false);
			InitStartUndEndeZeit(this.anzeigeVonLokal, this.anzeigeBisLokal, lefac);
			ZeilenErzeugen();
			ZeitleisteZeichnen(AnzeigeModus);
			this.ParentForm.UpdateMeldungen();
			this.ClearPfeile();
			this.Refresh();
		}

		/// <summary>
		/// Silently ignores an empty or reversed range, dates outside the allowed bounds, or a span
		/// longer than the allowed years plus one day. The range is cut to whole days, while
		/// availability is computed from the arguments as given.
		/// </summary>
		public void InitStartUndEndeZeit(DateTime von, DateTime bis, LEFarbeitskraftCollection lefac) {
			if (von >= bis || von < LeitstandEF.MINDATE || bis > LeitstandEF.MAXDATE || von.AddYears(LeitstandEF.MAXYEARS).AddDays(1) < bis) {
				return;
			}
			this.listeZeitleistenobjekte.Clear();
			this.anzeigeVonLokal = von.Date;
			this.anzeigeBisLokal = bis.Date;
			this.fullDraw = true;

			this.lefac = lefac;
			this.akvh = new ArbeitskraftVerfügbarkeitHelper();
			this.akvh.BerechneVerfügbarkeit(von, bis, lefac.Arbeitskräfte);
			this.ClearPfeile();
		}

		/// <summary>
		/// Rebuilds the ruler for a mode using the same range validation. The centre time is
		/// remembered first and restored at the end, so changing the mode keeps the same moment in
		/// view. Holidays of the range are loaded into the user settings, because the day ruler and
		/// the free-day shading read them from there.
		/// </summary>
		public void ZeitleisteZeichnen(Anzeigemodus.Art anzeigeModus) {
			if (anzeigeVonLokal >= anzeigeBisLokal || anzeigeVonLokal < LeitstandEF.MINDATE || anzeigeBisLokal > LeitstandEF.MAXDATE || anzeigeVonLokal.AddYears(LeitstandEF.MAXYEARS).AddDays(1) < anzeigeBisLokal) {
				return;
			}
			DateTime gezeigteZeit = this.GetGezeigteZeit();
			panelDraw.AllowDrop = ParentForm.EditMode;
			this.anzeigeModus = anzeigeModus;
			fullDraw = true;
			ParentForm.NutzerEinstellungen.Feiertage = new List<DateTime>((DateTime[])Betriebskalender.Betriebskalendar.Betriebskalendar.FeiertageList(anzeigeVonLokal, anzeigeBisLokal, WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.DefaultBundID).ToArray(typeof(DateTime)));
			ParentForm.NutzerEinstellungen.Feiertage.Sort(new Planung.Kapazitätsplanung.Einplanung.DateTimeComparer(false));
			ParentForm.NutzerEinstellungen.FeiertageVonLokal = anzeigeVonLokal.Date;
			ParentForm.NutzerEinstellungen.FeiertageBisLokal = anzeigeBisLokal.Date;
			TimeSpan ts = anzeigeBisLokal - anzeigeVonLokal;
			widthZeitleiste = (int)anzeigeModus * 12 * (int)ts.TotalDays;
			// Half the mode value is the width of one hour, used to add or remove the
			// daylight-saving hour.
			int wsc = (int)anzeigeModus >> 1;
			if ((int)anzeigeModus >= 1) {
				if (anzeigeVonLokal.IsDaylightSavingTime() && !anzeigeBisLokal.IsDaylightSavingTime()) {
					//Winterzeit, also eine Stunde mehr
					widthZeitleiste += wsc;
				} else if (!anzeigeVonLokal.IsDaylightSavingTime() && anzeigeBisLokal.IsDaylightSavingTime()) {
					//Sommerzeit, also eine Stunde weniger
					widthZeitleiste -= wsc;
				}
			}
			listeZeitleistenobjekte.Clear();
			if (anzeigeModus == Anzeigemodus.Art.Woche_klein || anzeigeModus == Anzeigemodus.Art.Woche_mittel || anzeigeModus == Anzeigemodus.Art.Woche_groß) {
				this.InitZeitleisteWochen(anzeigeVonLokal, anzeigeBisLokal, anzeigeModus);
			} else if (anzeigeModus == Anzeigemodus.Art.Tag_klein || anzeigeModus == Anzeigemodus.Art.Tag_groß) {
				this.InitZeitleisteTage(anzeigeVonLokal, anzeigeBisLokal, anzeigeModus);
			} else {
				this.InitZeitleisteStunden(anzeigeVonLokal, anzeigeBisLokal, anzeigeModus);
			}

			// Keeps the offset within the new, possibly shorter, ruler before the scrollbars are
			// rebuilt.
			if (offsetX > maxOffsetX) {
				if (hScrollBar.Maximum >= maxOffsetX) {
					hScrollBar.Value = maxOffsetX;
				}
				offsetX = maxOffsetX;
			}
			// Zeroed sizes make the next paint reconfigure both scrollbars for the new width.
			this.lastImageDrawWidth = 0;
			this.lastImageDrawHeight = 0;

			this.SetGezeigteZeit(gezeigteZeit, false);
		}

		/// <summary>
		/// Builds week segments: a first, possibly partial one up to the next calendar-week start,
		/// then full 7-day weeks, the last cut at the range end. E.g. a Wednesday start with Monday
		/// as first weekday gives a first segment of 5 days. A segment crossing a daylight-saving
		/// change gains or loses an hour of width, except in the small week mode, and the total
		/// becomes maxOffsetX.
		/// </summary>
		private void InitZeitleisteWochen(DateTime anzeigeVonLokal, DateTime anzeigeBisLokal, Anzeigemodus.Art anzeigeModus) {
			string kw = Globalization.Sprachtools.Translate("KW");
			int wb = (int)anzeigeModus * 12;
			int wsw = wb * 7;
			TimeSpan ts;
			int wsc = (int)anzeigeModus >> 1;
			int ys = anzeigeModus == Anzeigemodus.Art.Woche_klein ? 8 : 10;
			DateTime akt = anzeigeVonLokal;
			DateTime naechsteKW = FenvitoDate.GetBeginnNächsteKalenderwoche(anzeigeVonLokal, calendar, cwr, dow);
			if (naechsteKW > anzeigeBisLokal) {
				naechsteKW = anzeigeBisLokal;
			}
			ts = naechsteKW - akt;
			int ws = wb * (int)ts.TotalDays;
			if (anzeigeModus != Anzeigemodus.Art.Woche_klein && akt.IsDaylightSavingTime() != naechsteKW.IsDaylightSavingTime()) {
				if (akt.IsDaylightSavingTime()) {
					//Winterzeit, also eine Stunde mehr
					ws += wsc;
				} else {
					//Sommerzeit, also eine Stunde weniger
					ws -= wsc;
				}
			}
			int x = 0;
			// The first segment is labelled with the week that began seven days before the next
			// week start, i.e. the week containing the range start.
			this.listeZeitleistenobjekte.Add(new ZeitleistenObjekt(x, 0, ws, this.imageZeiten.Height, kw + ZeitleisteWochenString(naechsteKW.AddDays(-7), anzeigeModus), akt, ys, Color.Black, anzeigeModus));
			x = ws;
			while (naechsteKW < anzeigeBisLokal) {
				akt = naechsteKW;
				naechsteKW = akt.AddDays(7);
				if (naechsteKW > anzeigeBisLokal) {
					naechsteKW = anzeigeBisLokal;
					ts = naechsteKW - akt;
					ws = wb * (int)ts.TotalDays;
				} else {
					ws = wsw;
				}
				if (anzeigeModus != Anzeigemodus.Art.Woche_klein && akt.IsDaylightSavingTime() != naechsteKW.IsDaylightSavingTime()) {
					if (akt.IsDaylightSavingTime()) {
						//Winterzeit, also eine Stunde mehr
						ws += wsc;
					} else {
						//Sommerzeit, also eine Stunde weniger
						ws -= wsc;
					}
				}
				this.listeZeitleistenobjekte.Add(new ZeitleistenObjekt(x, 0, ws, this.imageZeiten.Height, kw + ZeitleisteWochenString(akt, anzeigeModus), akt, ys, Color.Black, anzeigeModus));
				x += ws;
			}
			this.maxOffsetX = x;
		}

		/// <summary>
		/// Label is the week number, a line break and the week's date span; the small mode uses
		/// day.month without year.
		/// </summary>
		private string ZeitleisteWochenString(DateTime date, Anzeigemodus.Art anzeigeModus) {
			if (anzeigeModus == Anzeigemodus.Art.Woche_klein) {
				return " " + calendar.GetWeekOfYear(date, cwr, dow).ToString() + "\r\n" + date.Day.ToString() + "." + date.Month.ToString() + ". - " + date.AddDays(6).Day.ToString() + "." + date.AddDays(6).Month.ToString() + ".";
			}
			return " " + calendar.GetWeekOfYear(date, cwr, dow).ToString() + "\r\n" + date.ToShortDateString() + " - " + date.AddDays(6).ToShortDateString();
		}

		/// <summary>
		/// Builds one segment per day, red for holidays and Sundays, with a day's width adjusted by
		/// one hour on daylight-saving change days. The holiday index only moves forward, so the
		/// holiday list has to be in ascending order; it stops at the last entry so the comparison
		/// stays in range.
		/// </summary>
		private void InitZeitleisteTage(DateTime anzeigeVonLokal, DateTime anzeigeBisLokal, Anzeigemodus.Art anzeigeModus) {
			int wsd = (int)anzeigeModus * 12;
			int wsc = (int)anzeigeModus >> 1;
			DateTime date = anzeigeVonLokal;
			int x = 0, ws;
			Color col;
			int feiertagIndex = 0;
			bool feiertag = false;
			List<DateTime> li = ParentForm.NutzerEinstellungen.Feiertage;
			while (date < anzeigeBisLokal) {
				if (li.Count > 0) {
					while (feiertagIndex < li.Count - 1 && li[feiertagIndex] < date) {
						feiertagIndex += 1;
					}
					feiertag = li[feiertagIndex] == date;
				} else {
					feiertag = false;
				}
				col = feiertag || date.DayOfWeek == DayOfWeek.Sunday ? Color.Red : Color.Black;
				ws = wsd;
				if (date.IsDaylightSavingTime() != date.AddDays(1).IsDaylightSavingTime()) {
					if (date.IsDaylightSavingTime()) {
						//Winterzeit, also eine Stunde mehr
						ws += wsc;
					} else {
						//Sommerzeit, also eine Stunde weniger
						ws -= wsc;
					}
				}
				this.listeZeitleistenobjekte.Add(new ZeitleistenObjekt(x, 0, ws, this.imageZeiten.Height, tage[(int)date.DayOfWeek] + (anzeigeModus == Anzeigemodus.Art.Tag_klein ? "\r\n" : ", ") + date.ToShortDateString(), date, 10, col, anzeigeModus));
				x += ws;
				date = date.AddDays(1);
			}
			this.maxOffsetX = x;
		}

		/// <summary>
		/// Builds one segment per hour, each half the mode value wide. On the day daylight saving
		/// ends, hour 2 gets double width for the repeated hour; on the day it starts, hour 2 is
		/// skipped.
		/// </summary>
		private void InitZeitleisteStunden(DateTime anzeigeVonLokal, DateTime anzeigeBisLokal, Anzeigemodus.Art anzeigeModus) {
			int ys = anzeigeModus == Anzeigemodus.Art.Stunde_groß ? 10 : 8;
			int wss = (int)anzeigeModus >> 1;
			DateTime date = anzeigeVonLokal;
			DateTime tsh;
			int x = 0;
			while (date < anzeigeBisLokal) {
				if (date.IsDaylightSavingTime() != date.AddDays(1).IsDaylightSavingTime()) {
					if (date.IsDaylightSavingTime()) { //Winterzeit, also zwei mal 2 Uhr
						for (int i = 0; i < 24; ++i) {
							tsh = date.AddHours(i);
							this.listeZeitleistenobjekte.Add(new ZeitleistenObjekt(x, 0, wss * (tsh.Hour == 2 ? 2 : 1), this.imageZeiten.Height, date.ToShortDateString() + "\r\n" + tsh.ToString("HH:mm"), tsh, ys, Color.Black, anzeigeModus));
							x += wss * (tsh.Hour == 2 ? 2 : 1);
						}
					} else { //Sommerzeit, also kein 2 Uhr
						for (int i = 0; i < 24; ++i) {
							tsh = date.AddHours(i);
							if (tsh.Hour == 2) {
								continue;
							}
							this.listeZeitleistenobjekte.Add(new ZeitleistenObjekt(x, 0, wss, this.imageZeiten.Height, date.ToShortDateString() + "\r\n" + tsh.ToString("HH:mm"), tsh, ys, Color.Black, anzeigeModus));
							x += wss;
						}
					}
				} else {
					for (int i = 0; i < 24; ++i) {
						tsh = date.AddHours(i);
						this.listeZeitleistenobjekte.Add(new ZeitleistenObjekt(x, 0, wss, this.imageZeiten.Height, date.ToShortDateString() + "\r\n" + tsh.ToString("HH:mm"), tsh, ys, Color.Black, anzeigeModus));
						x += wss;
					}
				}
				date = date.AddDays(1);
			}
			this.maxOffsetX = x;
		}

		/// <summary>
		/// Reloads the assignments for the range with the form's current search filters, plus the
		/// machine time recordings, behind a progress bar that is closed even when loading fails.
		/// </summary>
		private void ZeilenErzeugen() {
			try {
				WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(ParentForm, Globalization.Sprachtools.Translate("Lade Leitstand..."));
				this.ZeilenErzeugen(AnzeigeModus, LEFzuordnung.LadeEinträge(this.anzeigeVonLokal, this.anzeigeBisLokal, null, ParentForm.Suchtyp, ParentForm.SuchKundeID, ParentForm.SuchArbeitsgangID, ParentForm.SuchVarianteID, 0, 0, ParentForm, ParentForm.NutzerEinstellungen), LEFmaschZeiterfassung.LadeEinträgeSortiert(this.anzeigeVonLokal, this.anzeigeBisLokal));
			} finally {
				WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
			}
		}

		/// <summary>
		/// Replaces all rows with machines and storages loaded for the current edit mode and the
		/// given assignments and time recordings, then forces the next paint to rebuild scrollbars
		/// and do a full draw.
		/// </summary>
		public void ZeilenErzeugen(Anzeigemodus.Art anzeigeModus, IList<LEFzuordnung> zuordnungen, IList<LEFmaschZeiterfassung> zeiterfassungen) {
			this.anzeigeModus = anzeigeModus;
			listeZeichenobjekte.Clear();
			LEFmaschineCollection lefmas = new LEFmaschineCollection();
			lefmas.LadeEinträge(ParentForm.EditMode, null);
			LEFablageCollection lefabs = new LEFablageCollection();
			lefabs.LadeEinträge(ParentForm.EditMode, null);
			listeZeichenobjekte.ObjekteNeuEinlesen(lefmas, lefabs, zuordnungen, zeiterfassungen, this.BreiteBalken, this, this.akvh);
			lastImageDrawWidth = 0;
			lastImageDrawHeight = 0;
			fullDraw = true;
		}

		/// <summary>
		/// Recomputes row heights and forces the next paint to refit the vertical scrollbar.
		/// </summary>
		public void ZeilenHöheBerechnen() {
			if (this.listeZeichenobjekte != null) {
				this.listeZeichenobjekte.BerechneHöhe(this.BreiteBalken);
			}

			this.lastImageDrawHeight = 0;
			fullDraw = true;
		}

		/// <summary>
		/// Returns pixel ranges of weekends and holidays between two local times. It walks from the
		/// Monday on or before von to the day after bis, adding one day's width and a
		/// daylight-saving hour when the state changes. Adjacent free days merge, e.g. Saturday
		/// 240..288 and Sunday 288..336 become one range 240..336. Days ending left of pixel 0 are
		/// skipped, and the holiday list is again read in ascending order.
		/// </summary>
		public List<KoordinatenFreieTage> ErmittleFreieTage(DateTime von, DateTime bis) {
			List<KoordinatenFreieTage> li = new List<KoordinatenFreieTage>();
			DateTime start = von.Date.AddDays(0 - (int)(von.AddDays(-1).DayOfWeek)), ende = bis.Date.AddDays(1);
			DateTime akt = start;
			bool umgestellt = start.IsDaylightSavingTime();
			int xs = LokaleZeit2Offset(start), xe = LokaleZeit2Offset(start);
			int wb = (int)anzeigeModus * 12;
			int wsc = (int)anzeigeModus >> 1;
			bool freieTage;
			int feiertagNextIndex = 0;
			List<DateTime> li2 = ParentForm.NutzerEinstellungen.Feiertage;
			while (akt <= ende) {
				freieTage = akt.DayOfWeek == DayOfWeek.Saturday || akt.DayOfWeek == DayOfWeek.Sunday;
				if (!freieTage && li2.Count > 0) {
					while (feiertagNextIndex < li2.Count - 1 && li2[feiertagNextIndex] < akt) {
						feiertagNextIndex += 1;
					}
					freieTage = li2[feiertagNextIndex] == akt;
				}
				akt = akt.AddDays(1);
				xe = xs + wb;
				if (akt.IsDaylightSavingTime() != umgestellt) {
					if (umgestellt) {
						//Winterzeit, also eine Stunde mehr
						xe += wsc;
					} else {
						//Sommerzeit, also eine Stunde weniger
						xe -= wsc;
					}
					umgestellt = akt.IsDaylightSavingTime();
				}
				if (freieTage && xe >= 0) {
					KoordinatenFreieTage kft = new KoordinatenFreieTage();
					kft.StartX = xs;
					kft.EndeX = xe;
					if (li.Count > 0 && li[li.Count - 1].EndeX + 1 >= kft.StartX) {
						kft.StartX = li[li.Count - 1].StartX;
						li.RemoveAt(li.Count - 1);
					}
					li.Add(kft);
				}
				xs = xe;
			}
			return li;
		}

		/// <summary>
		/// The row and ruler collections are disposed on every call, the container and pens only
		/// when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing) { 
			if (listeZeichenobjekte != null) {
				listeZeichenobjekte.Dispose();
			}
			if (listeZeitleistenobjekte != null) {
				listeZeitleistenobjekte.Dispose();
			}
			if (disposing && (components != null)) {
				components.Dispose();
			}
			if (disposing) {
				redPen.Dispose();
				greenPen.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer setup: tooltip delays, one-shot intervals of 3.5 seconds for the goto line and
		/// marker arrow, the 620 ms hover delay, and the Paint and Resize handlers.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.timerGoto = new System.Windows.Forms.Timer(this.components);
			this.timerPfeil = new System.Windows.Forms.Timer(this.components);
			this.timerMove = new System.Windows.Forms.Timer(this.components);
			this.timerDoppelklick = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 25000;
			this.toolTip.InitialDelay = 600;
			this.toolTip.ReshowDelay = 250;
			// 
			// timerGoto
			// 
			this.timerGoto.Interval = 3500;
			this.timerGoto.Tick += new System.EventHandler(this.timerGoto_Tick);
			// 
			// timerPfeil
			// 
			this.timerPfeil.Interval = 3500;
			this.timerPfeil.Tick += new System.EventHandler(this.timerPfeil_Tick);
			// 
			// timerMove
			// 
			this.timerMove.Interval = 620;
			this.timerMove.Tick += new System.EventHandler(this.timerMove_Tick);
			// 
			// timerDoppelklick
			// 
			this.timerDoppelklick.Interval = 300;
			this.timerDoppelklick.Tick += new System.EventHandler(this.timerDoppelklick_Tick);
			// 
			// ZeichenPanel
			// 
			this.Name = "ZeichenPanel";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZeichenPanel_Paint);
			this.Resize += new System.EventHandler(this.ZeichenPanel_Resize);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// State captured when a context menu opens or a double-click is handled, read by the menu
		/// item handlers.
		/// </summary>
		private class ContextMenuObject {
			public LEFzuordnung LefZuordnung;
			public ZeichenObjekt ZeichenObjekt;
			/// <summary>
			/// Adjacent assignments found for the join items; only the matching join handler reads
			/// each.
			/// </summary>
			public LEFzuordnung Vorgänger;
			public LEFzuordnung Nachfolger;
			public List<LEFzuordnung> VerwandteObjekte = new List<LEFzuordnung>();
			/// <summary>
			/// DateTime.MinValue means no time was captured; the machine load item returns without
			/// one.
			/// </summary>
			public DateTime GeklickterZeitpunktLokal = DateTime.MinValue;
			/// <summary>
			/// Operation ID found in a machine row without a bar; 0 means none, and the time
			/// recording handler requires it to be positive.
			/// </summary>
			public int AgFapID = 0;
			public DateTime Von = DateTime.MinValue;
			public DateTime Bis = DateTime.MinValue;
			/// <summary>
			/// Empty means the time recording handler builds the label from the database.
			/// </summary>
			public string Bezeichnung = "";
		}

	}
}
