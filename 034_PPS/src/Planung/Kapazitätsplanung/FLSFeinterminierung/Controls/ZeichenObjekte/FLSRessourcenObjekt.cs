/*
 * Represents one resource as a horizontal row of a scheduling chart and keeps the drawing
 * coordinates of everything in that row in step. Allocations (feinzuordnung) are grouped into
 * containers keyed by TechPosIndex. Time records, interruptions or absences go into the same keyed
 * collection by ObjektID, depending on the panel's display objects fixed at construction. The
 * containers are laid out into sub-rows by start and end time, which sets the sub-row count and so
 * the row height. Moving the row or switching between wide and narrow mode shifts or rescales
 * every stored vertical coordinate. Drawing, hit testing, tooltips and warnings read these
 * containers, while drag and drop moves allocations in and out, saves them and re-runs the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;

using System.Collections;
using System.Windows.Forms;

using PPS.Ressourcen;
using PPS.Enumerations;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;


namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
    /// <summary>
    /// Vertical layout derives from locationY, the sub-row count zeilen and istBreit. The sub-row
    /// pitch is 22 pixels in wide mode and 11 in narrow mode. Each sub-row has a tall allocation
    /// band and, below it, a thin strip for the other objects.
    /// </summary>
    public class FLSRessourcenObjekt : FLSZeichenObjekte, IDisposable
    {
        private bool höheErmittelt = false;         // Flag, das angibt das Höhe und Objektverteilung schon ermittelt wurden
        /// <summary>
        /// Top edge of this row in content coordinates. All stored DrawCoordTop and DrawCoordBottom
        /// values are absolute, so changes go through the LocationY setter, which moves them by the
        /// same difference.
        /// </summary>
        private int locationY = 0;
        private Font textFont;
        private SolidBrush textBrush;
        private StringFormat stringFormat;
        private IRessourcenInterface ressource;

        /// <summary>
        /// Snapshot of the panel's display mode. Draw compares it with the panel's current mode to
        /// know when horizontal coordinates must be recomputed from the times.
        /// </summary>
        private Anzeigemodus.Art anzeigemodus; // trifft nur auf FAs und Zeiterfassung zu, Angabe ist mit dem der Zuordnungen kompatibel
        /// <summary>
        /// Taken once from the panel in the constructor. It decides which of the three object kinds
        /// the container collection fills and which lists the coordinate shifts update. Draw
        /// chooses by its own argument instead.
        /// </summary>
        private FLSAnzeigeObjekte anzeigeobjekte;

        /// <summary>
        /// Containers keyed by TechPosIndex for allocations and by ObjektID for the other objects,
        /// so both kinds of key share one key space.
        /// </summary>
        private BalkenObjektContainerCollection balkenObjekte;

        /// <summary>
        /// Makes Draw recompute horizontal coordinates on its first call even when the display mode
        /// has not changed since construction.
        /// </summary>
        private bool firstDraw = true;

        #region Konstruktor

        /// <summary>
        /// The order of steps matters. Allocations get their level-0 coordinates before the
        /// containers are built, because ZeilenzahlFestlegen shifts them from level 0 to their
        /// sub-row. The other objects are placed only afterwards, once zeilen holds the final
        /// sub-row count. The collection treats zlist as sorted by start time.
        /// </summary>
        public FLSRessourcenObjekt(IRessourcenInterface ressource, List<feinzuordnung> zlist, List<FLSZeitErfassung> zeiterfassungen, List<FLSUnterbrechungObjekt> unterbrechungen, List<FLSAbwesenheitObjekt> abwesenheiten, Color bgColor, ZeichnenPanel panel, bool isBreit, bool kommentar)
        {
            locationY = 0;
            // Start with one sub-row and no height, so the GetHeight call made from
            // ZeilenzahlFestlegen computes the real height.
            zeilen = 1;
            this.istBreit = isBreit;
            höheErmittelt = false;
            height = 0;
            textFont = new Font("Arial", 8);
            textBrush = new SolidBrush(Color.Black);
            stringFormat = new StringFormat();
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            BGBrush = new SolidBrush(bgColor);

            // The overview title is the resource number and name. The status text stays empty
            // while the resource is Frei.
            übersichtObjekt = new ÜbersichtObjekt(ressource.Nummer + " - " + ressource.Bezeichnung,
                                                  ressource.StatusRessource != RessourcenStatus.Frei ? ressource.StatusRessource.ToString() : "",
                                                  new Font("Arial", 10),
                                                  new Font("Arial", 8),
                                                  textBrush,
                                                  this);

            this.panel = panel;

            this.ressource = ressource;
            this.anzeigemodus = panel.AnzeigeModus;
            this.anzeigeobjekte = panel.AnzeigeObjekte;
            foreach (feinzuordnung fz in zlist)
                SetInitialDrawLevel(fz);

            // Current time taken from the database connection. It serves as the reference time for
            // the warning evaluation of every container.
            DateTime nowUTC = User.Current.Datenbankverbindung.GetDateTime();


            // Balkenobjektcontainer-Collection zuordnen und anordnen
            balkenObjekte = new BalkenObjektContainerCollection(zlist, zeiterfassungen, unterbrechungen, abwesenheiten, anzeigeobjekte);
            // Evaluate every container once without a tooltip, so that messages and colours exist
            // before the first draw.
            foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                boc.WerteAus(nowUTC, false);
            // Null means no container is singled out: every container whose sub-row changes is
            // re-evaluated, and the sub-row count and height are fixed here.
            ZeilenzahlFestlegen(null);

            // Placed after the layout because SetInitialDrawLevel for these objects uses the final
            // value of zeilen.
            foreach (FLSZeitErfassung zeiterfassung in zeiterfassungen)
                SetInitialDrawLevel(zeiterfassung);

            foreach (FLSUnterbrechungObjekt unterbrechung in unterbrechungen)
                SetInitialDrawLevel(unterbrechung);

            foreach (FLSAbwesenheitObjekt abwesenheit in abwesenheiten)
                SetInitialDrawLevel(abwesenheit);
        }

        #endregion Konstruktor

        #region öffentlicher Bereich

        /// <summary>
        /// Places an allocation at level 0 in the allocation band of sub-row 1 and binds it to this
        /// resource's header. SetDrawLevel later shifts it from level 0 to its container's level.
        /// Example with locationY 100: wide mode gives top 108 and bottom 170, narrow mode gives
        /// 104 and 135.
        /// </summary>
        internal void SetInitialDrawLevel(feinzuordnung fz)
        {
            fz.DrawCoordLeft = panel.UTC2Offset(fz.StartZeit);
            fz.DrawCoordTop = zuordnungCoordTop(1);
            fz.DrawCoordRight = panel.UTC2Offset(fz.EndeZeit);
            fz.DrawCoordBottom = zuordnungCoordBottom(1);

            fz.DrawLevel = 0;
            fz.RessourcenheaderID = ressource.RessourcenHeaderID;
        }
        /// <summary>
        /// Places a time record, interruption or absence in the object strip of the sub-row
        /// numbered zeilen and resets its level to 0. Example in wide mode, locationY 100 and
        /// zeilen 1: top 172, bottom 176.
        /// </summary>
        internal void SetInitialDrawLevel(IZeichnenObjekt objekt)
        {
            objekt.DrawCoordLeft = panel.UTC2Offset(objekt.StartZeit);
            objekt.DrawCoordTop = ObjektCoordTop(zeilen);
            objekt.DrawCoordRight = panel.UTC2Offset(objekt.EndeZeit);
            objekt.DrawCoordBottom = ObjektCoordBottom(zeilen);

            objekt.DrawLevel = 0;
        }

        /// <summary>
        /// Top of the allocation band of sub-row zeile, counted from 1. In wide mode this
        /// simplifies to locationY + 22·zeile − 14, in narrow mode to locationY + 11·zeile − 7.
        /// </summary>
        public int zuordnungCoordTop(int zeile)
        {
            return istBreit ? locationY + (23 + 22 * zeile) + 35 - 72 : locationY + (11 + 11 * zeile) + 18 - 36;
        }
        /// <summary>
        /// Bottom of the allocation band: wide locationY + 22·zeile + 48, narrow locationY +
        /// 11·zeile + 24. The band is 62 or 31 pixels tall, so the bands of neighbouring sub-rows
        /// overlap.
        /// </summary>
        public int zuordnungCoordBottom(int zeile)
        {
            return istBreit ? locationY + (23 + 22 * zeile) + 35 - 10 : locationY + (11 + 11 * zeile) + 18 - 5;
        }
        /// <summary>
        /// Top of the object strip below the allocations: wide locationY + 22·zeile + 50, narrow
        /// locationY + 11·zeile + 25.
        /// </summary>
        private int ObjektCoordTop(int zeile)
        {
            return istBreit ? locationY + (23 + 22 * zeile) + 35 - 8 : locationY + (11 + 11 * zeile) + 18 - 4;
        }
        /// <summary>
        /// Bottom of the object strip: wide locationY + 22·zeile + 54, narrow locationY + 11·zeile
        /// + 27. For zeilen sub-rows this stays inside the height from GetHeight; one wide sub-row,
        /// for example, ends at 76 of 78 pixels.
        /// </summary>
        private int ObjektCoordBottom(int zeile)
        {
            return istBreit ? locationY + (23 + 22 * zeile) + 35 - 4 : locationY + (11 + 11 * zeile) + 18 - 2;
        }
        public override bool IstBreit { get { return istBreit; } }

        public override int LocationY
        {
            get { return locationY; }
            // Moves every stored vertical coordinate by the difference instead of recomputing it,
            // so the sub-row levels already applied are kept. Besides allocations, only the object
            // list matching anzeigeobjekte is moved. Example: going from 100 to 178 adds 78 to
            // each top and bottom.
            set
            {
                int diff = value - locationY;
                locationY = value;
                if (diff != 0)
                {
                    foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    {
                        foreach (feinzuordnung fz in boc.zuordnungen)
                        {
                            fz.DrawCoordTop += diff;
                            fz.DrawCoordBottom += diff;
                        }
                        if (anzeigeobjekte == FLSAnzeigeObjekte.ZEITERFASSUNGEN)
                        {
                            foreach (FLSZeitErfassung zeiterf in boc.zeiterfassungen)
                            {
                                zeiterf.DrawCoordTop += diff;
                                zeiterf.DrawCoordBottom += diff;
                            }
                        }
                        else if (anzeigeobjekte == FLSAnzeigeObjekte.SCHICHTMODELLE)
                        {
                            foreach (FLSUnterbrechungObjekt unterbr in boc.unterbrechungen)
                            {
                                unterbr.DrawCoordTop += diff;
                                unterbr.DrawCoordBottom += diff;
                            }
                        }
                        else if (anzeigeobjekte == FLSAnzeigeObjekte.ABWESENHEITEN)
                        {
                            foreach (FLSAbwesenheitObjekt abw in boc.abwesenheiten)
                            {
                                abw.DrawCoordTop += diff;
                                abw.DrawCoordBottom += diff;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Builds a new flat list on each call, in the key order of the collection. Changing the
        /// returned list does not alter the containers.
        /// </summary>
        public override List<feinzuordnung> Zuordnungen
        {
            get
            {
                List<feinzuordnung> FAlist = new List<feinzuordnung>();
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    FAlist.AddRange(boc.zuordnungen);
                return FAlist;
            }
        }

        /// <summary>
        /// Returns the other allocations in the container of the given allocation's TechPosIndex,
        /// compared by ID so the allocation itself is left out. An unknown index gives an empty
        /// list.
        /// </summary>
        public override List<feinzuordnung> GetVerwandteZuordnungen(feinzuordnung lefz)
        {
            List<feinzuordnung> FAlist = new List<feinzuordnung>();
            BalkenObjektContainer boc;
            if (balkenObjekte.TryGetValue(lefz.TechPosIndex, out boc))
                foreach (feinzuordnung fz in boc.zuordnungen)
                    if (lefz.ID != fz.ID)
                        FAlist.Add(fz);
            return FAlist;
        }

        /// <summary>
        /// Finds a tooltip by vertical position only. First y must lie in the object strip of some
        /// sub-row. Then the first container whose level matches the strip containing y supplies
        /// the text, whatever x is.
        /// </summary>
        public string GetToolTip(int x, int y)
        {
            bool kein = true;
            for (int i = 1; i <= zeilen; i++)
            {
                if (y >= ObjektCoordTop(i) && y <= ObjektCoordBottom(i))
                {
                    kein = false;
                    break;
                }
            }
            if (!kein) // Tooltips abfragen und zurückgeben (reicht wenn es den BOC gibt, die Zeile mit dem Objekt muss nicht identifiziert werden)
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    if (y >= ObjektCoordTop(boc.DrawLevel + 1) && y <= ObjektCoordBottom(boc.DrawLevel + 1))
                    {
                        DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime();
                        // The container is evaluated with a tooltip and then again without one.
                        // The tooltip pass skips the message checks when time records exist, so
                        // the second pass rebuilds messages and colour. It also clears ToolTip,
                        // which is why the text is read in between.
                        boc.WerteAus(jetzt, true);
                        string toolTip = boc.ToolTip;
                        boc.WerteAus(jetzt, false);
                        return toolTip;
                    }
            // An empty string when y hits no strip or no container.
            return "";
        }

        /// <summary>
        /// Collects the messages the containers produced in their last WerteAus pass; it does not
        /// evaluate them again.
        /// </summary>
        public override List<FLSagMeldung> Meldungen
        {
            get
            {
                List<FLSagMeldung> Meldungen = new List<FLSagMeldung>();
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    Meldungen.AddRange(boc.meldungen);
                return Meldungen;
            }
        }

        /// <summary>
        /// Returns the cached height unless the sub-row count changed, which resets höheErmittelt,
        /// or the requested width mode differs. On a mode change, each stored vertical offset r =
        /// coordinate − locationY is rescaled. Going to wide makes it 2r + 1; going to narrow makes
        /// it r − (r + 1) / 2, rounded by the shift. Example: r = 4 becomes 9 in wide mode, and 9
        /// becomes 4 again in narrow mode.
        /// </summary>
        public override int GetHeight(bool istBreit)
        {
            if (!höheErmittelt || istBreit != this.istBreit)
            {
                if (this.istBreit != istBreit)
                {
                    // muss cross in allen Objekten gemäß Breite der darzustellenden Balken durchgeführt werden (kann sein, dass es negativ wird ...)
                    if (istBreit)
                        foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                        {
                            foreach (feinzuordnung fz in boc.zuordnungen)
                            {
                                // The offset r grows to 2r + 1, so the absolute coordinate rises
                                // by r + 1.
                                fz.DrawCoordTop += fz.DrawCoordTop - locationY + 1;
                                fz.DrawCoordBottom += fz.DrawCoordBottom - locationY + 1;
                            }
                            if (anzeigeobjekte == FLSAnzeigeObjekte.ZEITERFASSUNGEN)
                            {
                                foreach (FLSZeitErfassung zeiterf in boc.zeiterfassungen)
                                {
                                    zeiterf.DrawCoordTop += zeiterf.DrawCoordTop - locationY + 1;
                                    zeiterf.DrawCoordBottom += zeiterf.DrawCoordBottom - locationY + 1;
                                }
                            }
                            else if (anzeigeobjekte == FLSAnzeigeObjekte.SCHICHTMODELLE)
                            {
                                foreach (FLSUnterbrechungObjekt unterbr in boc.unterbrechungen)
                                {
                                    unterbr.DrawCoordTop += unterbr.DrawCoordTop - locationY + 1;
                                    unterbr.DrawCoordBottom += unterbr.DrawCoordBottom - locationY + 1;
                                }
                            }
                            else if (anzeigeobjekte == FLSAnzeigeObjekte.ABWESENHEITEN)
                            {
                                foreach (FLSAbwesenheitObjekt abw in boc.abwesenheiten)
                                {
                                    abw.DrawCoordTop += abw.DrawCoordTop - locationY + 1;
                                    abw.DrawCoordBottom += abw.DrawCoordBottom - locationY + 1;
                                }
                            }

                        }
                    else
                        foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                        {
                            foreach (feinzuordnung fz in boc.zuordnungen)
                            {
                                // The arithmetic shift rounds toward negative infinity, so a
                                // negative offset also moves toward zero; for example, r = −3
                                // becomes −2.
                                fz.DrawCoordTop -= (fz.DrawCoordTop - locationY + 1) >> 1; // div 2
                                fz.DrawCoordBottom -= (fz.DrawCoordBottom - locationY + 1) >> 1; // div 2
                            }
                            if (anzeigeobjekte == FLSAnzeigeObjekte.ZEITERFASSUNGEN)
                            {
                                foreach (FLSZeitErfassung zeiterf in boc.zeiterfassungen)
                                {
                                    zeiterf.DrawCoordTop -= (zeiterf.DrawCoordTop - locationY + 1) >> 1; // div 2
                                    zeiterf.DrawCoordBottom -= (zeiterf.DrawCoordBottom - locationY + 1) >> 1; // div 2
                                }
                            }
                            else if (anzeigeobjekte == FLSAnzeigeObjekte.SCHICHTMODELLE)
                            {
                                foreach (FLSUnterbrechungObjekt unterbr in boc.unterbrechungen)
                                {
                                    unterbr.DrawCoordTop -= (unterbr.DrawCoordTop - locationY + 1) >> 1; // div 2
                                    unterbr.DrawCoordBottom -= (unterbr.DrawCoordBottom - locationY + 1) >> 1; // div 2
                                }
                            }
                            else if (anzeigeobjekte == FLSAnzeigeObjekte.ABWESENHEITEN)
                            {
                                foreach (FLSAbwesenheitObjekt abw in boc.abwesenheiten)
                                {
                                    abw.DrawCoordTop -= (abw.DrawCoordTop - locationY + 1) >> 1; // div 2
                                    abw.DrawCoordBottom -= (abw.DrawCoordBottom - locationY + 1) >> 1; // div 2
                                }
                            }
                        }
                }
                // Height is 78 pixels for the first wide sub-row plus 22 for each further one, or
                // 39 plus 11 in narrow mode. Three wide sub-rows, for example, give 122.
                this.istBreit = istBreit;
                if (istBreit)
                    height = (zeilen - 1) * 22 + 78;
                else
                    height = (zeilen - 1) * 11 + 39;
                höheErmittelt = true;
            }
            return height;
        }

        #endregion öffentlicher Bereich

        #region Eigenschaften / interface

        public IRessourcenInterface Ressource
        {
            get { return ressource; }
        }

        #endregion Eigenschaften

        #region interne interface- Implementierungen (DragDrop)

        /// <summary>
        /// Recomputes horizontal coordinates from the times when the panel's display mode differs
        /// from the snapshot, or on the first call. It then draws only if the height is known and
        /// non-zero and the row overlaps the pane vertically. Allocations are always passed to
        /// their own Draw. The other objects are also skipped when they lie wholly outside the
        /// visible x range.
        /// </summary>
        public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX, FLSAnzeigeObjekte anzeigen)
        {
            if (((int)anzeigemodus != (int)panel.AnzeigeModus) || firstDraw)
            {
                firstDraw = false;
                anzeigemodus = panel.AnzeigeModus;
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                {
                    foreach (feinzuordnung fz in boc.zuordnungen)
                    {
                        fz.DrawCoordLeft = panel.UTC2Offset(fz.StartZeit);
                        fz.DrawCoordRight = panel.UTC2Offset(fz.EndeZeit);
                    }
                    if (anzeigeobjekte == FLSAnzeigeObjekte.ZEITERFASSUNGEN)
                    {
                        foreach (FLSZeitErfassung zeiterf in boc.zeiterfassungen)
                        {
                            zeiterf.DrawCoordLeft = panel.UTC2Offset(zeiterf.StartZeit);
                            zeiterf.DrawCoordRight = panel.UTC2Offset(zeiterf.EndeZeit);
                        }
                    }
                    else if (anzeigeobjekte == FLSAnzeigeObjekte.SCHICHTMODELLE)
                    {
                        foreach (FLSUnterbrechungObjekt unterbrechung in boc.unterbrechungen)
                        {
                            unterbrechung.DrawCoordLeft = panel.UTC2Offset(unterbrechung.StartZeit);
                            unterbrechung.DrawCoordRight = panel.UTC2Offset(unterbrechung.EndeZeit);
                        }
                    }
                    else if (anzeigeobjekte == FLSAnzeigeObjekte.ABWESENHEITEN)
                    {
                        foreach (FLSAbwesenheitObjekt abw in boc.abwesenheiten)
                        {
                            abw.DrawCoordLeft = panel.UTC2Offset(abw.StartZeit);
                            abw.DrawCoordRight = panel.UTC2Offset(abw.EndeZeit);
                        }
                    }
                    // Refreshes the container's start, end and pixel edges from its allocations.
                    // Null skips re-sorting, since only the pixels changed here and not the times.
                    boc.AktualisiereStartUndEndeZeit(null);
                }
            }

            int x = 0;
            // y is the row top in pane coordinates. The row is skipped when it begins below the
            // pane or ends above it.
            int y = locationY - offsetY;
            if (!höheErmittelt || height == 0 || (y > heightDrawPane) || (y + height < 0))
                return;

            // Separator line on the last pixel row of this resource row.
            gDraw.DrawLine(FLSZeichenObjekte.penBlack, x, y + height - 1, x + widthDrawPane, y + height - 1);

            foreach (BalkenObjektContainer boc in balkenObjekte.Values)
            {
                foreach (feinzuordnung fz in boc.zuordnungen)
                    fz.Draw(gDraw, offsetX, offsetY, false);

                // The choice follows the anzeigen argument, not the stored anzeigeobjekte. Any
                // value other than the first two falls to the absence branch.
                if (anzeigen == FLSAnzeigeObjekte.ZEITERFASSUNGEN)
                {
                    // Each object gets the order number and position of the container's first
                    // allocation as labels, or empty strings when the container has no allocation.
                    foreach (FLSZeitErfassung zeiterf in boc.zeiterfassungen)
                        if ((zeiterf.DrawCoordRight >= offsetX) && (zeiterf.DrawCoordLeft <= (offsetX + widthDrawPane)))
                            zeiterf.Draw(gDraw, offsetX, offsetY, boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].Ressourcenbelegung.FertigungsauftragVolleNummer : "", boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].Ressourcenbelegung.PositionAGinFA : "", panel.BreiteBalken);
                }
                else if (anzeigen == FLSAnzeigeObjekte.SCHICHTMODELLE)
                {
                    foreach (FLSUnterbrechungObjekt unterbrechung in boc.unterbrechungen)
                        if ((unterbrechung.DrawCoordRight >= offsetX) && (unterbrechung.DrawCoordLeft <= (offsetX + widthDrawPane)))
                            unterbrechung.Draw(gDraw, offsetX, offsetY, boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].Ressourcenbelegung.FertigungsauftragVolleNummer : "", boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].Ressourcenbelegung.PositionAGinFA : "", panel.BreiteBalken);
                }
                else
                    foreach (FLSAbwesenheitObjekt abw in boc.abwesenheiten)
                        if ((abw.DrawCoordRight >= offsetX) && (abw.DrawCoordLeft <= (offsetX + widthDrawPane)))
                        {
                            abw.Draw(gDraw, offsetX, offsetY, boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].Ressourcenbelegung.FertigungsauftragVolleNummer : "", boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].Ressourcenbelegung.PositionAGinFA : "", panel.BreiteBalken);
                        }
            }
        }

        /// <summary>
        /// Entfernt die per DragDrop verschobenen Zuordnungen
        /// </summary>
        /// <param name="item">Art der verschobenen Zuordnungen</param>
        /// <param name="lefz">Null, wenn alle, bzw. angegebene LefZ-ID, die auch entfern werden soll</param>
        public override void Remove(LeitstanddargDropItem item, feinzuordnung lefz)
        {
            // Nothing to do without a drag item or without its list.
            if (item == null || item.zuordnungen == null) return;

            // Walks the dragged allocations from the end. With lefz null every one is removed from
            // this row; otherwise only the one with the same ID is removed. Each is searched by
            // reference in every container.
            for (int i = item.zuordnungen.Count - 1; i >= 0; i--)
            {
                feinzuordnung fz = item.zuordnungen[i];
                if (lefz == null || lefz.ID == fz.ID)
                {
                    for (int j = 0; j < balkenObjekte.Values.Count; j++)
                    {
                        for (int k = 0; k < balkenObjekte.Values[j].zuordnungen.Count; k++)
                        {
                            BalkenObjektContainer boc = balkenObjekte.Values[j];
                            if (boc.zuordnungen[k] == fz)
                            {
                                // An emptied container leaves the collection through the hiding
                                // Remove, which also drops it from the date-sorted list. Otherwise
                                // its start and end are refreshed and re-sorted. The layout then
                                // runs with this container singled out; a container that was
                                // removed no longer takes part in it.
                                boc.zuordnungen.RemoveAt(k);
                                if (boc.IsEmpty)
                                    balkenObjekte.Remove(fz.TechPosIndex);
                                else
                                    boc.AktualisiereStartUndEndeZeit(balkenObjekte);
                                ZeilenzahlFestlegen(boc);
                                // Stops scanning the current container once the allocation has
                                // been found there.
                                break;
                            }
                        }
                    }
                }
            }
            
        }

        // liefert eine Liste der geänderten und gespeicherten Zuordnungen zurück
        // bedingt Aufbau der Inhaltsliste im anderen Objekt
        public override List<feinzuordnung> ItemDrop(LeitstanddargDropItem item, int x, int y, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX, bool vorwärts, Planungmodus planungsmodus, ref DataSet simulation, out bool exception)
        {
            // Returns null when the drop y lies outside this row in pane coordinates or the item
            // has no list. It returns an empty list for an empty selection, and otherwise the
            // allocations that were saved successfully.
            exception = false;
            List<feinzuordnung> veränderteZuordnungen = new List<feinzuordnung>();
            if (y < locationY - offsetY || y > (locationY - offsetY + height)) return null;
            if (item.zuordnungen == null) return null;
            if (item.zuordnungen.Count == 0) return veränderteZuordnungen;
            if (item.Source != null && item.zuordnungen != null)
            {
                // Sorted by start time, so the allocations are chained one after another from the
                // drop time.
                List<feinzuordnung> lefzs = feinzuordnung.QuickSort(item.zuordnungen, FLSsortierung.STARTZEIT);
                // The start value is the time at the drop position; offsetX + x turns the pane x
                // into a content pixel.
                DateTime datum = panel.Offset2UTC(offsetX + x);
                DateTime nowUTC = User.Current.Datenbankverbindung.GetDateTime();
                foreach (feinzuordnung lefz in lefzs)
                {
                    // When the source is a chart row and an allocation covers the drop pixel with
                    // its current coordinates, the chain restarts there. It restarts at that
                    // allocation's own left edge in forward mode or its right edge in backward
                    // mode.
                    if ((item.Source is FLSZeichenObjekte && lefz.DrawCoordLeft <= (offsetX + x) && lefz.DrawCoordRight >= (offsetX + x))) // erste LefZ der Selektierten Inhalte der Quelle mit der gedröppt wurde
                        datum = vorwärts ? panel.Offset2UTC(lefz.DrawCoordLeft) : panel.Offset2UTC(lefz.DrawCoordRight); // Startwert immer am Anfang / am Ende

                    // Allocations from another row are first removed there. For drops within this
                    // row they stay in their container, and GetInsertBalkenObjektContainer later
                    // finds them already present.
                    if (item.Source != this) // Treffer auf den Contents
                        item.Source.Remove(item, lefz);

                    lefz.SetZeichenObjekt(this);

                    // Forward drops fix the start and let the end follow; backward drops fix the
                    // end and let the start follow.
                    if (vorwärts)
                        lefz.SetstartZeit(datum, FLSzeitberechnung.ÄNDERE_ENDEZEIT); // per vorgabe umgekehrt
                    else
                        lefz.SetendeZeit(datum, FLSzeitberechnung.ÄNDERE_STARTZEIT); // per vorgabe umgekehrt

                    // Coordinates, container and layout are updated before saving, so the row
                    // already shows the new times.
                    AktualisiereLefZuordnungIntern(lefz);

                    try
                    {
                        // Only after a successful save is the allocation reported and the chain
                        // advanced. The next allocation starts where this one ends in forward
                        // mode, or ends where this one starts in backward mode. Neighbour objects
                        // collected on the allocation are handed on and then cleared.
                        lefz.Save();
                        veränderteZuordnungen.Add(lefz);
                        if (lefz.NachbarObjekte.Count > 0)
                        {
                            AktualisiereNachbarObjekte(lefz.NachbarObjekte);
                            lefz.NachbarObjekte.Clear();
                        }
                        datum = vorwärts ? lefz.EndeZeit : lefz.StartZeit;
                    }
                    catch (Exception)
                    {
                        // A failed save only sets the flag. The allocation stays in this row with
                        // its changed times, the chain time is not advanced, and the loop goes on
                        // with the next allocation.
                        exception = true;
                    }
                }
            }
            return veränderteZuordnungen;
        }

        // lefz muss im ZeichenObjekt vorhanden sein, da anders kein DragDrop-move möglich ist
        private void AktualisiereLefZuordnungIntern(feinzuordnung lefz)
        {
            //  FLS: Objekt zum Ressheader verschieben  (Objekte am jeweils anderen ZeichenObjekt erledigt der Drop Event)
            lefz.aktualisiereStartEnde();
            // Resets the allocation to level 0 in sub-row 1, and the layout call below shifts it
            // to its container's level. Passing the container as aktBoc forces SetDrawLevel even
            // when the container's level is unchanged. It also forces the container's evaluation.
            SetInitialDrawLevel(lefz);

            BalkenObjektContainer boc = GetInsertBalkenObjektContainer(lefz);
            // Passing the collection re-sorts the date list if the container's start time moved.
            boc.AktualisiereStartUndEndeZeit(balkenObjekte);
            ZeilenzahlFestlegen(boc);
        }

        /// <summary>
        /// Hit test for allocations. First y must lie in the allocation band of some sub-row. Then
        /// the first allocation whose rectangle contains the point is returned, or null if none
        /// does. Because neighbouring bands overlap, the pre-check covers one span; with two wide
        /// sub-rows, for example, it runs from locationY + 8 to locationY + 92.
        /// </summary>
        public override feinzuordnung GetZuordnung(int x, int y)
        {
            bool kein = true;
            for (int i = 1; i <= zeilen; i++)
            {
                if (y >= FLSObjektCoordTop(i) && y <= FLSObjektCoordBottom(i))
                {
                    kein = false;
                    break;
                }
            }

            if (!kein)
                foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    foreach (feinzuordnung fz in boc.zuordnungen)
                        if ((x >= fz.DrawCoordLeft) && (x <= fz.DrawCoordRight) && (y >= fz.DrawCoordTop) && (y <= fz.DrawCoordBottom))
                            return fz;
            return null;
        }

        // liefert den BOC der Techpos der Zuordnung (wird bei Bedarf angelegt)
        private BalkenObjektContainer GetInsertBalkenObjektContainer(feinzuordnung lefz)
        {
            // The allocation is bound to this resource's header before its container is looked up.
            lefz.RessourcenheaderID = ressource.RessourcenHeaderID;
            long techPosIndex = lefz.TechPosIndex;
            BalkenObjektContainer boc;
            if (!balkenObjekte.TryGetValue(techPosIndex, out boc))
            {
                // A new container still has start time MinValue, so the hiding Add inserts it at
                // the front of the date list. The caller's AktualisiereStartUndEndeZeit then sets
                // the real start and re-sorts. Example: with starts 8:00 and 9:00 in the list, the
                // new container moves from the front to the end once its start becomes 10:00.
                boc = new BalkenObjektContainer();
                boc.zuordnungen.Add(lefz);
                balkenObjekte.Add(techPosIndex, boc);
            }
            // Needed for an existing container. For a new one the allocation was already added
            // above.
            if (!boc.zuordnungen.Contains(lefz))
                boc.zuordnungen.Add(lefz);
            return boc;
        }

        /// <summary>
        /// Same formula as zuordnungCoordTop, the top of the allocation band, used here for hit
        /// testing.
        /// </summary>
        public int FLSObjektCoordTop(int zeile)
        {
            return istBreit ? locationY + (23 + 22 * zeile) + 35 - 72 : locationY + (11 + 11 * zeile) + 18 - 36;
        }
        /// <summary>
        /// Same formula as zuordnungCoordBottom, the bottom of the allocation band, used here for
        /// hit testing.
        /// </summary>
        public int FLSObjektCoordBottom(int zeile)
        {
            return istBreit ? locationY + (23 + 22 * zeile) + 35 - 10 : locationY + (11 + 11 * zeile) + 18 - 5;
        }

        #endregion interne interface- Implementierungen (DragDrop)

        #region privater Bereich

        /// <summary>
        /// Groups the allocations of one key with the objects sharing that key. It carries the
        /// layout level, time span, colours, tooltip and messages derived for them. Its start and
        /// end come from the allocations alone, so a container holding only other objects gets
        /// start MaxValue and end MinValue.
        /// </summary>
        private class BalkenObjektContainer
        {
            public List<feinzuordnung> zuordnungen = new List<feinzuordnung>(2);
            public List<FLSZeitErfassung> zeiterfassungen = new List<FLSZeitErfassung>(10);
            public List<FLSUnterbrechungObjekt> unterbrechungen = new List<FLSUnterbrechungObjekt>();
            public List<FLSAbwesenheitObjekt> abwesenheiten = new List<FLSAbwesenheitObjekt>();

            public List<FLSagMeldung> meldungen = new List<FLSagMeldung>(); // alle Meldungen zu dieser Zuordnung (Balken)

            public DateTime startZeit = DateTime.MinValue, endeZeit = DateTime.MinValue;   // minimale und maximale UTCs der Owner-Zuordnungen
            private int drawLevel;                    // Zeile für die Darstellung auf der RessChart
            public int DrawCoordLeft;                 // cross-Variablen für die SotierungStartzeit der Objekte
            public int DrawCoordRight;                // cross-Variablen für die SotierungStartzeit der Objekte

            private uint DauerInSekundenIst;         // Istdauer der Zeiterfassung

            public Color farbeZeiterfassung = FSLeitstand.Grün;  // Farbe der Zeiterfassung in Bezug auf ihren Zstatus
            public Color farbeSchichtmodelle = FSLeitstand.Orange;// Farbe der Schichtmodelle 

            public string ToolTip = "";

            private string faVolleNummer = "";
            private string fapPosNum = "";
            private string artNum = "";
            private string artBez = "";

            public int DrawLevel { get { return drawLevel; } }
            /// <summary>
            /// Moves every member from its own stored level to the new one. Members already at the
            /// new level are left where they are.
            /// </summary>
            public void SetDrawLevel(int newDrawLevel, bool istBreit)
            {
                foreach (feinzuordnung fz in zuordnungen)
                    if (fz.DrawLevel != newDrawLevel)
                    {
                        // Allocations shift by 18 pixels per level in wide mode and 9 in narrow
                        // mode; going from level 0 to 2 in wide mode, for example, moves them by
                        // 36.
                        fz.DrawCoordTop += (newDrawLevel - fz.DrawLevel) * (istBreit ? 18 : 9);
                        fz.DrawCoordBottom += (newDrawLevel - fz.DrawLevel) * (istBreit ? 18 : 9);
                        fz.DrawLevel = newDrawLevel;
                    }
                foreach (FLSZeitErfassung zeiterf in zeiterfassungen)
                    if (zeiterf.DrawLevel != newDrawLevel)
                    {
                        // With d as the level difference, the shift here also has constant terms:
                        // wide 22·d − 14 on top and 22·d + 22 on the bottom, narrow 11·d + 19 and
                        // 11·d + 24. For example, d = 1 in wide mode raises the top by 8 and the
                        // bottom by 44.
                        zeiterf.DrawCoordTop += istBreit ? 23 + 22 * (newDrawLevel - zeiterf.DrawLevel) + 35 - 72 : 11 + 11 * (newDrawLevel - zeiterf.DrawLevel) + 18 - 10;
                        zeiterf.DrawCoordBottom += istBreit ? 23 + 22 * (newDrawLevel - zeiterf.DrawLevel) + 35 - 36 : 11 + 11 * (newDrawLevel - zeiterf.DrawLevel) + 18 - 5;
                        zeiterf.DrawLevel = newDrawLevel;
                    }
                foreach (FLSUnterbrechungObjekt unterbr in unterbrechungen)
                    if (unterbr.DrawLevel != newDrawLevel)
                    {
                        unterbr.DrawCoordTop += istBreit ? 23 + 22 * (newDrawLevel - unterbr.DrawLevel) + 35 - 72 : 11 + 11 * (newDrawLevel - unterbr.DrawLevel) + 18 - 10;
                        unterbr.DrawCoordBottom += istBreit ? 23 + 22 * (newDrawLevel - unterbr.DrawLevel) + 35 - 36 : 11 + 11 * (newDrawLevel - unterbr.DrawLevel) + 18 - 5;
                        unterbr.DrawLevel = newDrawLevel;
                    }
                foreach (FLSAbwesenheitObjekt abw in abwesenheiten)
                    if (abw.DrawLevel != newDrawLevel)
                    {
                        abw.DrawCoordTop += istBreit ? 23 + 22 * (newDrawLevel - abw.DrawLevel) + 35 - 72 : 11 + 11 * (newDrawLevel - abw.DrawLevel) + 18 - 10;
                        abw.DrawCoordBottom += istBreit ? 23 + 22 * (newDrawLevel - abw.DrawLevel) + 35 - 36 : 11 + 11 * (newDrawLevel - abw.DrawLevel) + 18 - 5;
                        abw.DrawLevel = newDrawLevel;
                    }
                // The container's own level is stored last. ZeilenzahlFestlegen compares it to
                // decide whether the members need to move at all.
                drawLevel = newDrawLevel;
            }

            /// <summary>
            /// Rebuilds colour, tooltip and messages from scratch on every call. With setToolTip,
            /// the first non-empty list among time records, interruptions and absences takes its
            /// tooltip branch and the message checks are skipped. Without setToolTip, or when all
            /// three lists are empty, the allocation checks run and no tooltip is built.
            /// </summary>
            public void WerteAus(DateTime nowUTC, bool setToolTip)
            {
                farbeZeiterfassung = FSLeitstand.Grün;

                ToolTip = "";
                meldungen.Clear();

                uint iNowIst = 0;           // Gesamtdauer der Zeiterfassung im Ist
                bool zeitverbrauchend = false; // flag für den Zeiterfasung-Status

                // Despite the names, istZeitErste collects the latest end and istZeitLetzte the
                // earliest start of the time records.
                DateTime istZeitErste = DateTime.MinValue;
                DateTime istZeitLetzte = DateTime.MaxValue; // weiter zurück

                if (zeiterfassungen.Count > 0 & setToolTip)
                {
                    foreach (FLSZeitErfassung zeiterf in zeiterfassungen)
                        if (zeiterf != null)
                        {
                            FLSZeitErfassung izf = zeiterf;
                            // Seconds come from SekundenVor for the reference time and are summed;
                            // null entries are skipped.
                            iNowIst += izf.SekundenVor(nowUTC, true);

                            if (izf.Läuft)
                                zeitverbrauchend = true;

                            if (istZeitErste < izf.EndeZeit)
                                istZeitErste = izf.EndeZeit;

                            if (istZeitLetzte > izf.StartZeit)
                                istZeitLetzte = izf.StartZeit;
                        }

                    // The order description is loaded once, for the first time record's FapAgID,
                    // and kept in the fields so later tooltips reuse it.
                    if (faVolleNummer == "")
                        FLSZeitErfassung.LadeFAbezeichnung(
                            zeiterfassungen[0].FapAgID,
                            out faVolleNummer,
                            out fapPosNum,
                            out artNum,
                            out artBez);

                    // The tooltip holds the order number, the article and the position. It then
                    // shows the actual span from earliest start to latest end and the summed
                    // duration, formatted by WertEinheit.Time2String.
                    ToolTip = faVolleNummer + " (" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsauftrag") + ") " +
                              artNum + " - " + artBez + " , " + WindowsControlLibrary.Globalization.Sprachtools.Translate("Pos. ") + fapPosNum + "\r\n\r\n" +
                              WindowsControlLibrary.Globalization.Sprachtools.Translate("Istzeit") + ": " +
                              istZeitLetzte.ToString() + " - " +
                              istZeitErste.ToString() + " (" +
                              WertEinheit.Time2String(iNowIst, 14) + ")";
                }
                else if (unterbrechungen.Count > 0 & setToolTip)
                {
                }
                else if (abwesenheiten.Count > 0 & setToolTip)
                {
                    // Each absence overwrites the text, so the last absence in the list is the one
                    // shown.
                    foreach (FLSAbwesenheitObjekt abw in abwesenheiten)
                    {
                        ToolTip = abw.Typ.Bezeichnung +
                            Sprachtools.Translate(" von: ") + abw.StartZeit.ToString() + Sprachtools.Translate(" bis ") +
                            abw.EndeZeit.ToString();
                    }
                }
                else if (zuordnungen.Count > 0)
                {
                    // The first allocation stands for the whole container in every message and in
                    // the order type check.
                    feinzuordnung fz = zuordnungen[0];

                    // The names are reversed here too: bearbeitungZeitErste becomes the latest end
                    // and bearbeitungZeitLetzte the earliest start of all allocations.
                    // durchlaufZeitLetzte becomes the latest end of the Bearbeitung-type
                    // allocations, and durchlaufZeitErste the earliest start of the Durchlauf-type
                    // ones.
                    DateTime bearbeitungZeitLetzte = DateTime.MaxValue;
                    DateTime bearbeitungZeitErste = DateTime.MinValue;
                    DateTime durchlaufZeitErste = DateTime.MaxValue;
                    DateTime durchlaufZeitLetzte = DateTime.MinValue;

                    foreach (feinzuordnung fzz in zuordnungen)
                    {
                        if (bearbeitungZeitErste < fzz.EndeZeit)
                            bearbeitungZeitErste = fzz.EndeZeit;

                        if (fzz.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Bearbeitung && (durchlaufZeitLetzte < fzz.EndeZeit))
                            durchlaufZeitLetzte = fzz.EndeZeit;

                        if (bearbeitungZeitLetzte > fzz.StartZeit)
                            bearbeitungZeitLetzte = fzz.StartZeit;

                        if (fzz.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Durchlauf)
                            if (durchlaufZeitErste > fzz.StartZeit)
                                durchlaufZeitErste = fzz.StartZeit;
                    }

                    // Runs only when a Bearbeitung-type allocation exists. If there is no
                    // Durchlauf-type allocation at all, or a Durchlauf start lies before the
                    // latest Bearbeitung end, one ordering warning is added. Example: Bearbeitung
                    // 8:00–9:00 with Durchlauf from 8:30 gives the second warning.
                    if (durchlaufZeitLetzte != DateTime.MinValue) // Rüstzeit ... Prüfung
                    {
                        if (durchlaufZeitErste == DateTime.MaxValue) // Rüstzeit ohne Bearbeitungszeit
                            meldungen.Add(new FLSagMeldung(FLSagMeldungTyp.RÜSTZEIT, FLSfehlermeldungenTyp.PLANUNG_REIHENFOLGE, FLSfehlermeldungenPriorität.WARNUNG, zuordnungen[0], Sprachtools.Translate("Rüstzeit ohne Bearbeitungszeit."), zuordnungen[0].Ressourcenbelegung.ArtikelBezeichnung + " - " + zuordnungen[0].Ressourcenbelegung.BezeichnungArbeitsgang));
                        else if (durchlaufZeitErste < durchlaufZeitLetzte) // Rüstzeit vor Bearbeitungszeit
                            meldungen.Add(new FLSagMeldung(FLSagMeldungTyp.RÜSTZEIT, FLSfehlermeldungenTyp.PLANUNG_REIHENFOLGE, FLSfehlermeldungenPriorität.WARNUNG, zuordnungen[0], Sprachtools.Translate("Rüstzeit vor Bearbeitungszeit."), zuordnungen[0].Ressourcenbelegung.ArtikelBezeichnung + " - " + zuordnungen[0].Ressourcenbelegung.BezeichnungArbeitsgang));
                    }

                    // Allocations without an order type stop here, keeping the green colour and
                    // only the ordering warnings.
                    if (fz.FaTyp == FertigungsauftragTyp.None) return;

                    // Reached only when there are no time records or setToolTip is false, so the
                    // records are never summed twice in one call.
                    foreach (FLSZeitErfassung zeiterf in zeiterfassungen)
                    {
                        iNowIst += zeiterf.SekundenVor(nowUTC, true);

                        if (zeiterf.Läuft)
                            zeitverbrauchend = true;

                        if (istZeitErste < zeiterf.EndeZeit)
                            istZeitErste = zeiterf.EndeZeit;

                        if (istZeitLetzte > zeiterf.StartZeit)
                            istZeitLetzte = zeiterf.StartZeit;
                    }
                    DauerInSekundenIst = iNowIst;

                    // Without time records, a planned start already in the past adds the
                    // not-started warning when recording is not closed. The colour becomes red
                    // either way.
                    if (zeiterfassungen.Count == 0)
                    {
                        if (bearbeitungZeitLetzte < nowUTC && !fz.ZeiterfassungAbgeschlossen)
                        {
                            meldungen.Add(new FLSagMeldung(FLSagMeldungTyp.NOCH_NICHT_BEGONNEN, FLSfehlermeldungenTyp.TERMINE_VERSPÄTET, FLSfehlermeldungenPriorität.WARNUNG, zuordnungen[0], Sprachtools.Translate("Arbeitsgang noch nicht begonnen."), zuordnungen[0].Ressourcenbelegung.ArtikelBezeichnung + " - " + zuordnungen[0].Ressourcenbelegung.BezeichnungArbeitsgang));
                        }
                        farbeZeiterfassung = FSLeitstand.Rot;
                        return;
                    }

                    // An actual start after the planned start adds the late-start warning, with
                    // yellow unless recording is closed.
                    if (istZeitLetzte > bearbeitungZeitLetzte)
                    {
                        meldungen.Add(new FLSagMeldung(FLSagMeldungTyp.VERSPÄTET_BEGONNEN, FLSfehlermeldungenTyp.TERMINE_VERSPÄTET, FLSfehlermeldungenPriorität.WARNUNG, zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet begonnen."), zuordnungen[0].Ressourcenbelegung.ArtikelBezeichnung + " - " + zuordnungen[0].Ressourcenbelegung.BezeichnungArbeitsgang));
                        if (!fz.ZeiterfassungAbgeschlossen)
                            farbeZeiterfassung = FSLeitstand.Gelb;

                    }
                    // An actual end after the planned end adds a warning that depends on whether a
                    // record is still running, and red overrides any yellow set above. Example:
                    // planned 8:00–10:00 with records 8:15–10:30, none running, gives both
                    // late-start and late-finish warnings and ends red.
                    if (istZeitErste > bearbeitungZeitErste)
                    {
                        if (zeitverbrauchend)
                            meldungen.Add(new FLSagMeldung(FLSagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET, FLSfehlermeldungenTyp.TERMINE_VERSPÄTET, FLSfehlermeldungenPriorität.WARNUNG, zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet, noch nicht beendet."), zuordnungen[0].Ressourcenbelegung.ArtikelBezeichnung + " - " + zuordnungen[0].Ressourcenbelegung.BezeichnungArbeitsgang));
                        else
                            meldungen.Add(new FLSagMeldung(FLSagMeldungTyp.VERSPÄTET_BEENDET, FLSfehlermeldungenTyp.TERMINE_VERSPÄTET, FLSfehlermeldungenPriorität.WARNUNG, zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet beendet."), zuordnungen[0].Ressourcenbelegung.ArtikelBezeichnung + " - " + zuordnungen[0].Ressourcenbelegung.BezeichnungArbeitsgang));

                        farbeZeiterfassung = FSLeitstand.Rot;
                    }
                }
            }

            // Start- und Endezeit des BOC aus den Zuordnungen ermitteln, bei Änderung der Startzeit die Sortierung der Collection nachziehen
            public bool AktualisiereStartUndEndeZeit(BalkenObjektContainerCollection itsCollection)
            {
                // Only allocations set start, end and pixel edges; the other lists only decide the
                // empty case. An empty container gets start MinValue and returns false; otherwise
                // it returns true. When a collection is given, it is re-sorted only if the start
                // time changed.
                DateTime oldStartZeit = startZeit;
                endeZeit = DateTime.MinValue; // weiter zurück für endeZeit
                DrawCoordLeft = 0;
                DrawCoordRight = 0;

                if (zuordnungen.Count == 0 && zeiterfassungen.Count == 0 && unterbrechungen.Count == 0 && abwesenheiten.Count == 0)
                {
                    startZeit = DateTime.MinValue;
                    if (itsCollection != null && oldStartZeit != startZeit)
                        itsCollection.AktualisiereStartZeitSortierung();
                    return false;
                }
                
                // With allocations present, their minimum replaces MaxValue. With only other
                // objects, start stays MaxValue, end stays MinValue and both edges stay 0.
                startZeit = DateTime.MaxValue; // weiter zurück
                foreach (feinzuordnung fz in zuordnungen)
                {
                    if (startZeit > fz.StartZeit)
                    {
                        startZeit = fz.StartZeit;
                        DrawCoordLeft = fz.DrawCoordLeft;
                    }
                    if (endeZeit < fz.EndeZeit)
                    {
                        endeZeit = fz.EndeZeit;
                        DrawCoordRight = fz.DrawCoordRight;
                    }
                }

                if (itsCollection != null && oldStartZeit != startZeit)
                    itsCollection.AktualisiereStartZeitSortierung();
                return true;
            }

            public bool IsEmpty { get { return (zuordnungen.Count == 0 && zeiterfassungen.Count == 0 && unterbrechungen.Count == 0 && abwesenheiten.Count == 0); } }

            // ist eine Kollisionsprüfung (vorher Sortieren!)
            public bool KollidiertMit(BalkenObjektContainer boc)
            {
                // True when the spans overlap, treating each end as open. For example, 8–10 and
                // 9–11 collide, while 8–10 and 10–12 do not.
                return (boc.endeZeit > startZeit && boc.startZeit <= startZeit) || (startZeit <= boc.startZeit && endeZeit > boc.startZeit);
            }
        }

        /// <summary>
        /// Keeps a second list of the same containers ordered by start time. Add, Clear and Remove
        /// hide the base methods with new, so they keep both lists in step only when called through
        /// this type. The constructor writes with base.Add and appends to the date list itself.
        /// </summary>
        private class BalkenObjektContainerCollection : SortedList<long, BalkenObjektContainer>
        {
            /// <summary>
            /// The containers in start-time order, kept alongside the key order of the sorted list.
            /// </summary>
            List<BalkenObjektContainer> datumSortierteListe = new List<BalkenObjektContainer>();

            /// <summary>
            /// Merges the allocations by start time with the list matching the display kind, taking
            /// the allocation when times are equal. Each object goes into the container of its key,
            /// which is created on first sight. The date list takes containers in order of
            /// creation, which is start-time order when both inputs are sorted. With any other
            /// display kind, only allocations are used.
            /// </summary>
            public BalkenObjektContainerCollection(List<feinzuordnung> zuordnungenSortiert, List<FLSZeitErfassung> zeiterfassungen, List<FLSUnterbrechungObjekt> unterbrechungen, List<FLSAbwesenheitObjekt> abwesenheiten, FLSAnzeigeObjekte anzeige)
            {
                if (zuordnungenSortiert.Count == 0 && zeiterfassungen.Count == 0 && unterbrechungen.Count == 0 && abwesenheiten.Count == 0)
                    return;
                int i = 0;
                int zeiterfassungenUnterbrechungenOderAbwesenheitenCount = (anzeige == FLSAnzeigeObjekte.ZEITERFASSUNGEN) ? zeiterfassungen.Count : (anzeige == FLSAnzeigeObjekte.SCHICHTMODELLE) ? unterbrechungen.Count : (anzeige == FLSAnzeigeObjekte.ABWESENHEITEN) ? abwesenheiten.Count : 0;
                int j = 0;
                while (i < zuordnungenSortiert.Count || j < zeiterfassungenUnterbrechungenOderAbwesenheitenCount)
                {
                    bool zuordnung = (zuordnungenSortiert.Count == i) ? false :
                        (zeiterfassungenUnterbrechungenOderAbwesenheitenCount == j) ? true :
                        (anzeige == FLSAnzeigeObjekte.ZEITERFASSUNGEN) ? (zuordnungenSortiert[i].StartZeit <= zeiterfassungen[j].StartZeit) :
                        (anzeige == FLSAnzeigeObjekte.SCHICHTMODELLE) ? (zuordnungenSortiert[i].StartZeit <= unterbrechungen[j].StartZeit) :
                        (zuordnungenSortiert[i].StartZeit <= abwesenheiten[j].StartZeit);

                    if (zuordnung)
                    {
                        feinzuordnung fz = zuordnungenSortiert[i++];
                        BalkenObjektContainer boc;
                        if (!this.TryGetValue(fz.TechPosIndex, out boc))
                        {
                            boc = new BalkenObjektContainer();
                            boc.zuordnungen.Add(fz);
                            base.Add(fz.TechPosIndex, boc);
                            datumSortierteListe.Add(boc);
                            // A fresh container's times are set at once. The loop at the end
                            // refreshes every container after members have been added to existing
                            // ones.
                            boc.AktualisiereStartUndEndeZeit(null);
                        }
                        else
                            if (!boc.zuordnungen.Contains(fz))
                            boc.zuordnungen.Add(fz);
                    }
                    else
                        if (anzeige == FLSAnzeigeObjekte.ZEITERFASSUNGEN)
                        {
                            FLSZeitErfassung zeiterf = zeiterfassungen[j++];
                            BalkenObjektContainer boc;
                            // An ObjektID equal to an allocation's TechPosIndex lands in that
                            // allocation's container.
                            if (!this.TryGetValue(zeiterf.ObjektID, out boc))
                            {
                                boc = new BalkenObjektContainer();
                                boc.zeiterfassungen.Add(zeiterf);
                                base.Add(zeiterf.ObjektID, boc);
                                datumSortierteListe.Add(boc);
                                boc.AktualisiereStartUndEndeZeit(null);
                            }
                            else
                                if (!boc.zeiterfassungen.Contains(zeiterf))
                                    boc.zeiterfassungen.Add(zeiterf);
                        }
                        else if (anzeige == FLSAnzeigeObjekte.SCHICHTMODELLE)
                        {
                            FLSUnterbrechungObjekt unterbrechung = unterbrechungen[j++];
                            BalkenObjektContainer boc;
                            if (!this.TryGetValue(unterbrechung.ObjektID, out boc))
                            {
                                boc = new BalkenObjektContainer();
                                boc.unterbrechungen.Add(unterbrechung);
                                base.Add(unterbrechung.ObjektID, boc); 
                                datumSortierteListe.Add(boc);
                                boc.AktualisiereStartUndEndeZeit(null);
                            }
                            else
                                if (!boc.unterbrechungen.Contains(unterbrechung))
                                    boc.unterbrechungen.Add(unterbrechung);
                        }
                        else if (anzeige == FLSAnzeigeObjekte.ABWESENHEITEN)
                        {
                            FLSAbwesenheitObjekt abwesenheit = abwesenheiten[j++];
                            BalkenObjektContainer boc;
                            if (!this.TryGetValue(abwesenheit.ObjektID, out boc))
                            {
                                boc = new BalkenObjektContainer();
                                boc.abwesenheiten.Add(abwesenheit);
                                base.Add(abwesenheit.ObjektID, boc);
                                datumSortierteListe.Add(boc);
                                boc.AktualisiereStartUndEndeZeit(null);
                            }
                            else
                                if (!boc.abwesenheiten.Contains(abwesenheit))
                                    boc.abwesenheiten.Add(abwesenheit);
                        }
                }

                foreach (BalkenObjektContainer boc in base.Values)
                    boc.AktualisiereStartUndEndeZeit(null);
            }
            /// <summary>
            /// Inserts into the date list by scanning from the end past every container with a
            /// later start, so equal start times keep their insertion order.
            /// </summary>
            new public void Add(long key, BalkenObjektContainer value)
            {
                base.Add(key, value);
                int i = datumSortierteListe.Count;
                while (i > 0 && datumSortierteListe[i - 1].startZeit > value.startZeit) { i--; };
                datumSortierteListe.Insert(i, value);
            }
            new public void Clear()
            {
                base.Clear();
                datumSortierteListe.Clear();
            }
            /// <summary>
            /// Looks the container up first so it can also be dropped from the date list. Returns
            /// the base result, which is false for an unknown key.
            /// </summary>
            new public bool Remove(long key)
            {
                BalkenObjektContainer tobeRemoved;
                if (TryGetValue(key, out tobeRemoved))
                    datumSortierteListe.Remove(tobeRemoved);
                return base.Remove(key);
            }
            new public void RemoveAt(int index)
            {
            }

            // Liste der BalkenObjektContainer nach Startzeit sortiert zurückgeben
            public BalkenObjektContainer[] GetStartZeitSortiertesArray()
            {
                // Copies into an array, so later reordering of the date list does not affect the
                // caller's loop.
                BalkenObjektContainer[] bocs = new BalkenObjektContainer[datumSortierteListe.Count];
                for (int i = 0; i < datumSortierteListe.Count; i++)
                    bocs[i] = datumSortierteListe[i];
                return bocs;
            }

            // stellt wieder die richtige Reihenfolge der Inhaltsliste datumSortierteListe her (nach Änderung des StartDatums in zumindest 1 Element)
            public void AktualisiereStartZeitSortierung()
            {
                // 1. von links nach rechts das am meisten verschobene suchen (erstes das höher ist)
                // und in das der Listenreihenfolge entsprechende (großen) Neuen einsortieren
                int index = -1; // verwendet auch als aktueller Index im For-Loop
                // Pass 1 finds the first element larger than its right neighbour. It moves that
                // element to just before the first later element with a larger start, or to the
                // end, and then stops. For example, starts 1, 5, 3, 7 become 1, 3, 5, 7.
                int insindex = datumSortierteListe.Count; // index für ein- Insert
                for (int i = 0; i < datumSortierteListe.Count - 1; i++)
                    if (datumSortierteListe[i].startZeit > datumSortierteListe[i + 1].startZeit)
                    {
                        index = i; // Index des verstellten von links nach rechts
                        for (int j = index + 1; j < datumSortierteListe.Count; j++)
                        {
                            if (datumSortierteListe[index].startZeit < datumSortierteListe[j].startZeit)
                            {
                                insindex = j;
                                break;
                            }
                        }
                        BalkenObjektContainer bocr = datumSortierteListe[index];
                        datumSortierteListe.RemoveAt(index);
                        // After RemoveAt the target position has shifted left by one, hence
                        // insindex − 1.
                        datumSortierteListe.Insert(insindex - 1, bocr);
                        break;
                    }


                // 2. von rechts nach links das am meisten verschobene suchen (letztes das höher ist)
                // und in das der Listenreihenfolge entsprechende (kleinere) einsortieren
                index = 0;
                // Pass 2 scans from the right and moves every element smaller than its left
                // neighbour to just after the nearest earlier element with a smaller start, or to
                // the front. Example: pass 1 turns 3, 5, 7, 1 into 3, 5, 1, 7, and pass 2 then
                // makes it 1, 3, 5, 7.
                insindex = datumSortierteListe.Count;
                for (int i = datumSortierteListe.Count - 1; i > 0; i--)
                    if (datumSortierteListe[i].startZeit < datumSortierteListe[i - 1].startZeit)
                    {
                        insindex = i;
                        for (int j = insindex - 1; j >= 0; j--)
                        {
                            if (datumSortierteListe[insindex].startZeit > datumSortierteListe[j].startZeit)
                            {
                                index = j + 1;
                                break;
                            }
                        }
                        BalkenObjektContainer bocr = datumSortierteListe[insindex];
                        datumSortierteListe.RemoveAt(insindex);
                        datumSortierteListe.Insert(index, bocr);
                    }
            }
        }

        // muss nach change irgendeiner Zuordnung innerhalb BOC aufgerufen werden können (z.B. DragDrop)
        // im Übrigen: Levels wurden natürlich auch nach wie vor in den BOCs codifziert (BOC-DrawLevels)
        // da liegen dann die Elemente als Liste verzeichnet und in eine große Liste
        private void ZeilenzahlFestlegen(BalkenObjektContainer aktBoc)
        {
            // Greedy sub-row assignment: containers in start order go to the first sub-row whose
            // last end is not after their start, or else open a new sub-row. Example: A 8–10, B
            // 9–11 and C 10–12 give A and C level 0 and B level 1, so two sub-rows.
            BalkenObjektContainer[] bocSortiert = balkenObjekte.GetStartZeitSortiertesArray();
            List<DateTime> endZeiten = new List<DateTime>(); // Liste aller UTC-Endzeiten pro Zeile

            DateTime nowUTC = User.Current.Datenbankverbindung.GetDateTime();
            foreach (BalkenObjektContainer boc in bocSortiert)
            {
                bool eingefügt = false; // boc kann auch in größerem listindex noch eingefügt werden

                for (int i = 0; i < endZeiten.Count; i++)
                {
                    if (endZeiten[i] <= boc.startZeit)
                    {
                        // Members move only when the level changes, or always for aktBoc. When
                        // aktBoc is null, every moved container is re-evaluated; otherwise only
                        // aktBoc is.
                        if ((boc.DrawLevel != i) || boc == aktBoc)
                        {
                            boc.SetDrawLevel(i, istBreit);
                            if (aktBoc == null || boc == aktBoc)
                                boc.WerteAus(nowUTC, false); // hat sich ja ohnehin leicht verändert ...
                        }
                        // A sub-row's end only grows. A container holding only other objects has
                        // end MinValue and never extends it, and with start MaxValue it fits the
                        // first existing sub-row.
                        if (endZeiten[i] < boc.endeZeit)
                            endZeiten[i] = boc.endeZeit;

                        eingefügt = true;
                        break;
                    }
                }
                if (!eingefügt) // an letzter Position anhängen
                {
                    endZeiten.Add(boc.endeZeit);
                    if ((boc.DrawLevel != (endZeiten.Count - 1)) || (boc == aktBoc))
                    {
                        boc.SetDrawLevel(endZeiten.Count - 1, istBreit);
                        if (aktBoc == null || boc == aktBoc)
                            boc.WerteAus(nowUTC, false);
                    }
                }
            }

            // A changed sub-row count invalidates and recomputes the height; the count is at least
            // 1 even with no containers. GetHeight uses the current width mode here, so no
            // rescaling takes place.
            if (endZeiten.Count != zeilen)
            {
                zeilen = Math.Max(1, endZeiten.Count);
                höheErmittelt = false;
                GetHeight(istBreit);
            }
        }
        #endregion privater Bereich
    }
}
