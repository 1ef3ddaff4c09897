/*
 * Keeps the ordered rows of the fine scheduling chart: section headings plus one row object per
 * machine or worker, with each row's vertical position and the panel's total height.
 * ObjekteNeuEinlesen rebuilds the rows and the lookup lists from freshly loaded data and then
 * calls BerechneHöhe, which assigns every row its LocationY and records where each section starts.
 * The paint, hit-test, swap and point methods rely on those positions, so BerechneHöhe must run
 * again whenever rows change order or height. GetKonflikte walks the per-order lists built at load
 * time and returns overlap and delivery-date messages, setting alarm colours on the affected
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data.SqlClient;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using PPS;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
    public class FLSZeichenObjekteCollection : List<FLSZeichenObjekte>, IDisposable
    {
        /// <summary>
        /// Not read or written anywhere else in this class.
        /// </summary>
        private List<feinzuordnung> ausgeblendeteZuordnungen = new List<feinzuordnung>(); // Zuordnungen, die wegen Zum-ersten-Mal-anzeigen-Einstellung nicht angezeit werden, aber für Konfliktberechnung trotzdem geladen sind
        /// <summary>
        /// Rebuilt on every ObjekteNeuEinlesen. AktualisiereSortierung adds single entries to it,
        /// and GetPoint and GetKonflikte read it.
        /// </summary>
        private SortedList<int, List<feinzuordnung>> fzFertigungsaufträge = new SortedList<int, List<feinzuordnung>>(); // alle Feinzuordnungen, sortiert nach fertigungsauftrag und innerhalb davon Startzeit
        private SortedList<int, List<feinzuordnung>> lefzWaWiAngebote = new SortedList<int, List<feinzuordnung>>();
        private bool disposed;
        /// <summary>
        /// Machines keyed by resource header id, refilled by ObjekteNeuEinlesen. GetPoint and
        /// GetKonflikte only resolve entries whose id is a key here.
        /// </summary>
        private SortedList<int, Maschine> lefMaschCol = new SortedList<int, Maschine>();
        private SortedList<int, Arbeitskraft> lefAKCol = new SortedList<int, Arbeitskraft>();
        /// <summary>
        /// Written only by BerechneHöhe and reset to zero in ObjekteNeuEinlesen. Height exposes it,
        /// and the hit tests and helper lines use it as the lower bound.
        /// </summary>
        private int Y; // gesmate angezeigte höhe des Panels

        /// <summary>
        /// LocationY of each ÜberschriftenObjekt in list order. Entry a marks where section a
        /// starts, and PaintMain picks that section's brush pair by this position, not by the
        /// heading's type.
        /// </summary>
        private List<int> bereicheStartY;
        private static Color colorEvenMasch = Color.White;
        public static Color colorOddMasch = Color.FromArgb(231, 231, 231);
        public static Color colorEvenAK = Color.FromArgb(255, 255, 224);
        public static Color colorOddAK = Color.FromArgb(243, 243, 193);
        public static Color colorEvenLager = Color.FromArgb(237, 237, 255);
        public static Color colorOddLager = Color.FromArgb(217, 217, 243);
        public static Color colorEvenFL = Color.FromArgb(255, 237, 237);
        public static Color colorOddFL = Color.FromArgb(243, 217, 217);
        public static Color colorEvenSped = Color.FromArgb(237, 255, 237);
        public static Color colorOddSped = Color.FromArgb(217, 243, 217);
        /// <summary>
        /// Ten brushes in fixed pairs: index 2a is the background and 2a+1 the free-day shading of
        /// section a. PaintMain depends on this order, so new colours must be added as pairs at the
        /// end.
        /// </summary>
        private List<Brush> brushes;
        /// <summary>
        /// Taken from the panel in ObjekteNeuEinlesen. Until then it is null, and GetKonflikte
        /// falls back to no alarm colours.
        /// </summary>
        private LeitstandNutzereinstellungen usettings;
        private bool istBreit = true;
        /// <summary>
        /// Creates the brushes once per collection, in the pair order PaintMain indexes. They are
        /// released only by Dispose.
        /// </summary>
        public FLSZeichenObjekteCollection()
        {
            bereicheStartY = new List<int>();
            brushes = new List<Brush>();
            brushes.Add(new SolidBrush(colorEvenMasch));
            brushes.Add(new SolidBrush(colorOddMasch));
            brushes.Add(new SolidBrush(colorEvenAK));
            brushes.Add(new SolidBrush(colorOddAK));
            brushes.Add(new SolidBrush(colorEvenLager));
            brushes.Add(new SolidBrush(colorOddLager));
            brushes.Add(new SolidBrush(colorEvenFL));
            brushes.Add(new SolidBrush(colorOddFL));
            brushes.Add(new SolidBrush(colorEvenSped));
            brushes.Add(new SolidBrush(colorOddSped));
        }

        /// <summary>
        /// Brushes are disposed only on the first call. The row list is emptied on every call.
        /// </summary>
        public void Dispose()
        {

            if (!disposed)
                foreach (Brush b in brushes)
                    b.Dispose();
            this.Clear();
            disposed = true;
        }

        /// <summary>
        /// Total height from the last BerechneHöhe run, not recomputed on access.
        /// </summary>
        public int Height
        {
            get { return Y; }
        }

        public bool IstBreit
        {
            get { return istBreit; }
        }

        /// <summary>
        /// Stacks the rows top to bottom using each row's height for the given width mode, and
        /// restarts the section list. Example: a heading of height 20 followed by rows of 40 and 40
        /// gets LocationY 0, 20 and 60. The total is 100 and bereicheStartY holds [0]. With no rows
        /// it returns 0 and the stored mode is still updated.
        /// </summary>
        public int BerechneHöhe(bool istBreit)
        {
            this.Y = 0;
            this.istBreit = istBreit;
            bereicheStartY.Clear();
            if (Count == 0)
                return 0;

            for (int a = 0; a < Count; a++)
            {
                this[a].LocationY = Y;
                if (this[a] is ÜberschriftenObjekt)
                    bereicheStartY.Add(Y);
                Y += this[a].GetHeight(istBreit);
            }
            return Y;
        }

        /// <summary>
        /// gibt die Zuordnung, die bearbeitet werden soll und die zur angegebenen Kopie gehört.
        /// Die Maschine, in der sie enthalten ist, wird in zeichenobjekt gespeichert
        /// </summary>
        /// <param name="kopie"></param>
        /// <param name="zeichenobjekt"></param>
        /// <returns></returns>
        public feinzuordnung GetLEFzuordnung(feinzuordnung kopie, out FLSZeichenObjekte zeichenobjekt)
        {
            // Only the first resource row whose header id matches is examined. If the copy's id is
            // not in that row, the search stops there and both results are null.
            foreach (FLSZeichenObjekte o in this)
            {
                // A copy without a positive resource header id never matches any row.
                if (kopie.RessourcenheaderID > 0 && o is FLSRessourcenObjekt && ((FLSRessourcenObjekt)o).Ressource.RessourcenHeaderID == kopie.RessourcenheaderID)
                {
                    zeichenobjekt = o;
                    foreach (feinzuordnung lefz in o.Zuordnungen)
                        if (lefz.ID == kopie.ID) // vergleich entweder flsressbelegung oder FertigungsauftragID und VgPosID und ArbeitsgangID Alternativer Masch
                            return lefz;
                    zeichenobjekt = null;
                    return null;
                }
            }
            zeichenobjekt = null;
            return null;
        }
        /// <summary>
        /// Finds the row under y and asks it for the entry at x. It returns null when y hits no
        /// row.
        /// </summary>
        public PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung GetZuordnung(int x, int y)
        {
            FLSZeichenObjekte o = GetZeichenObjekt(y);
            if (o != null)
                return o.GetZuordnung(x, y);
            return null;
        }

        /// <summary>
        /// Finds the resource row of the message by RessourcenID and looks up the entry with the
        /// message's FapagID in that row's list.
        /// </summary>
        public PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung GetZuordnung(FLSagMeldung meldung, out FLSZeichenObjekte zeichenobjekt)
        {
            foreach (FLSZeichenObjekte o in this)
            {
                if (meldung.RessourcenID > 0 && o is FLSRessourcenObjekt && ((FLSRessourcenObjekt)o).Ressource.RessourcenHeaderID == meldung.RessourcenID)
                {
                    zeichenobjekt = o;
                    List<feinzuordnung> lst = o.Zuordnungen;
                    // For both late message types the scan runs from the end, so the last matching
                    // entry of the row is returned. Every other type gets the first match.
                    if (meldung.typ == FLSagMeldungTyp.VERSPÄTET_BEENDET || meldung.typ == FLSagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
                    {
                        for (int a = lst.Count - 1; a >= 0; a--)
                            if (lst[a].Ressourcenbelegung.FapAgID == meldung.FapagID)
                                return lst[a];
                    }
                    else
                    {
                        for (int a = 0; a < lst.Count; a++)
                            if (lst[a].Ressourcenbelegung.FapAgID == meldung.FapagID)
                                return lst[a];
                    }
                    // The row matched but holds no entry for this FapAgID, so the outputs are
                    // cleared and no further rows are checked.
                    zeichenobjekt = null;
                    return null;
                }
            }
            zeichenobjekt = null;
            return null;
        }

        /// <summary>
        /// Uses the resource id of the booking's first fine entry to find the row, then returns the
        /// last entry in it with the same FapAgID. Unlike the other lookups, a matched row without
        /// a hit does not end the search: later rows are still tried, and if none hits both outputs
        /// end up null.
        /// </summary>
        public PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung GetZuordnung(flsRessourcenbelegung z, out FLSZeichenObjekte zo)
        {
            foreach (FLSZeichenObjekte o in this)
            {
                // A booking with no fine entries, or whose first entry has no positive resource
                // id, never matches.
                if (z.Feinzuordnungen.Count > 0 && z.Feinzuordnungen[0].RessourcenheaderID > 0 && o is FLSRessourcenObjekt && ((FLSRessourcenObjekt)o).Ressource.RessourcenHeaderID == z.Feinzuordnungen[0].RessourcenheaderID)
                {
                    zo = o;
                    IList<feinzuordnung> lst = o.Zuordnungen;
                    for (int a = lst.Count - 1; a >= 0; a--)
                        if (lst[a].Ressourcenbelegung.FapAgID == z.FapAgID)
                            return lst[a];
                }
            }
            zo = null;
            return null;
        }
        /// <summary>
        /// zeichnet alle ZeichenObjekte in den Graphic-Bereich
        /// </summary>
        /// <param name="g">das Grpahicsobjekt</param>
        /// <param name="offsetX">Der Offset in x-Richtung, d.h. der Abstand der Anzeige nach links/rechts</param>
        /// <param name="offsetY">Der Offset in y-Richtung, d.h. der Abstand der Anzeige nach oben/unten</param>
        /// <param name="drawWidth">Die breite des sichtbaren Bereich des Panels</param>
        /// <param name="drawHeight">Die Höhe des sichtbaren Bereich des Panels</param>
        public void PaintMain(Graphics g, int offsetX, int offsetY, int drawWidth, int drawHeight, List<int> hilfslinien, List<KoordinatenFreieTage> lwk)
        {
            // Paints in three layers: section backgrounds with free-day columns, then stripes on
            // every second resource row, then vertical helper lines.
            Brush brushbg, brushfreieTageBG;
            int START_Y, Height;
            bool evenMaschGeleseh = true;
            // At most five sections are painted, matching the five brush pairs. Sections beyond
            // the recorded headings are skipped.
            for (int a = 0; a < 5 && a < bereicheStartY.Count; a++)
            {
                brushbg = brushes[2 * a];
                brushfreieTageBG = brushes[2 * a + 1];
                START_Y = bereicheStartY[a];
                // A section reaches to the next heading, and the last one reaches to the total
                // height. Example: bereicheStartY [0, 120] with Y 300 gives heights 120 and 180.
                Height = (a == bereicheStartY.Count - 1 ? this.Height : bereicheStartY[a + 1]) - START_Y;

                // Skips sections that lie entirely above or below the visible window after the
                // vertical scroll offset.
                if (START_Y - offsetY <= drawHeight && START_Y - offsetY + Height >= 0)
                {
                    g.FillRectangle(brushbg, 0, START_Y - offsetY, drawWidth, Height);
                    foreach (KoordinatenFreieTage wk in lwk)
                        g.FillRectangle(brushfreieTageBG, wk.StartX - offsetX, START_Y - offsetY, wk.EndeX - wk.StartX, Height);

                }
            }

            foreach (FLSZeichenObjekte o in this)
            {
                // The flag flips for every row and is forced to false at each heading. The first
                // row after a heading is therefore left unstriped, the second is striped, and so
                // on.
                evenMaschGeleseh = !evenMaschGeleseh;
                if (o is ÜberschriftenObjekt)
                {
                    evenMaschGeleseh = false;
                    continue;
                }
                START_Y = o.LocationY - offsetY;
                Height = o.GetCurrentHeight();
                if (!evenMaschGeleseh)
                {
                    if (START_Y <= drawHeight && START_Y + Height >= 0 && o is FLSRessourcenObjekt)
                    {
                        // Stripes use brush index 1 in every section, not the section's own pair.
                        brushfreieTageBG = brushes[1];
                        g.FillRectangle(brushfreieTageBG, 0, START_Y, drawWidth, Height);
                    }
                }
            }
            // Helper lines run from the top down to the visible height or the last content pixel,
            // whichever is smaller.
            foreach (int hl in hilfslinien)
                g.DrawLine(FLSZeichenObjekte.penGray, hl - offsetX, 0, hl - offsetX, Math.Min(drawHeight, this.Y - 1));
        }

        /// <summary>
        /// Each row draws its overview counterpart at its own LocationY, so BerechneHöhe must have
        /// run first.
        /// </summary>
        public void PaintÜbersicht(Graphics g, int offsetY, int drawHeight)
        {
            foreach (FLSZeichenObjekte o in this)
            {
                o.übersichtObjekt.Draw(g, offsetY, o.LocationY, drawHeight);
            }
        }

        /// <summary>
        /// Returns the row whose band contains y, using strict bounds. With LocationY 20 and height
        /// 40, y from 21 to 59 hits, while 20 and 60 return null.
        /// </summary>
        public FLSZeichenObjekte GetZeichenObjekt(int y)
        {
            if (y > 0 || y < this.Y)
            {
                for (int a = 0; a < this.Count; a++)
                {
                    if (y > this[a].LocationY && y < this[a].LocationY + this[a].GetHeight(istBreit))
                        return this[a];
                }
            }
            return null;
        }

        /// <summary>
        /// sortiert die Feinzuordnung innerhalb ihrer Ressoucre nach ihren Fertigungsauftrag
        /// </summary>
        /// <param name="lefz"></param>
        public void AktualisiereSortierung(feinzuordnung lefz)
        {
            if (lefz == null)
                return;
            List<feinzuordnung> list = new List<feinzuordnung>();
            if (lefz.RessourcenheaderID > 0 && !lefz.IsDeleted && lefz.FertigungsauftragID != 0)
            {
                // An existing order list gets the entry inserted through
                // feinzuordnung.InsertSortiert. An unknown order id starts a new one-element list.
                if (fzFertigungsaufträge.TryGetValue(lefz.FertigungsauftragID, out list)) // gibt es schon eine Liste mit Feinzuordnungen zu FA
                {
                    feinzuordnung.InsertSortiert(list, lefz);
                }
                else // gibt es noch keine Liste mit Feinzuordnungen zu FA
                {
                    list = new List<feinzuordnung>();
                    list.Add(lefz);
                    fzFertigungsaufträge.Add(lefz.FertigungsauftragID, list);
                }
            }
        }

        /// <summary>
        /// Same hit test as GetZeichenObjekt but returns the row's overview object.
        /// </summary>
        public ÜbersichtObjekt GetÜbersichtObjekt(int y)
        {
            if (y > 0 || y < this.Y)
            {
                for (int a = 0; a < this.Count; a++)
                {
                    if (y > this[a].LocationY && y < this[a].LocationY + this[a].GetHeight(istBreit))
                        return this[a].übersichtObjekt;
                }
            }
            return null;
        }

        /// <summary>
        /// tauscht FLSZeichenObejkte
        /// </summary>
        /// <param name="ü2">kopie des neuen ÜbersichtObjekt</param>
        public bool Tauschen(ÜbersichtObjekt ü1, ÜbersichtObjekt ü2)
        {
            if (ü1 == null || ü2 == null)
                return false;

            FLSZeichenObjekte r1 = ü1.ZeichenObjekt, r2 = ü2.ZeichenObjekt;
            if (r1 == r2 || r1 == null || r2 == null)
                return false;

            if (r1 is FLSRessourcenObjekt)
            {
                if (r1 == r2 || r1 == null || r2 == null)
                    return false;
                Tausche(r1, r2);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tauscht die beiden FLSZeichenobjekte r1 und r2 in ihrer reihenfolge in der Collection aus
        /// </summary>
        private void Tausche(FLSZeichenObjekte r1, FLSZeichenObjekte r2)
        {
            int a1 = -1, a2 = -1;
            for (int a = 0; a < Count; a++)
            {
                if (this[a] == r1)
                    a1 = a;
                if (this[a] == r2)
                    a2 = a;
            }
            if (a1 != a2 && a1 > -1 && a2 > -1)
            {
                this[a1] = r2;
                this[a2] = r1;
                BerechneHöhe(istBreit);
            }
        }
        /// <summary>
        /// gibt den Punkt am Ende oder beginn einer FLSZeichenobjekte, an der die verbindungslinie angekommen ist
        /// </summary>
        /// <param name="lefz">Die LEFZ, zu der die verbindungreferenz gehört</param>
        /// <param name="berechnen">gibt an, ob das Objekt neu berechnet werden soll, d.h. z.b. "von hinten nach vorne liegt". Wird berehcnen auf false gesetzt, werden die x-werte in den lefz gelesen</param>
        /// <param name="startZeit">gibt an, ob der Punkt am Anfang (true) oder am Ende (false) der LEFZ liegt</param>
        /// <returns></returns>
        public Point GetPoint(PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung lefz, bool startZeit, int imageDrawWidth, bool berechnen, ZeichnenPanel panel)
        {
            if (lefz == null || !lefMaschCol.ContainsKey(lefz.RessourcenheaderID))
                return new Point(-1, -1);
            // Without recalculation the entry's own stored draw coordinates are used. The vertical
            // offset is 16 in wide mode and 8 otherwise.
            if (!berechnen)
                return new Point(startZeit ? lefz.DrawCoordLeft : lefz.DrawCoordRight, lefz.DrawCoordTop + (istBreit ? 16 : 8));

            List<feinzuordnung> list;
            if (lefz.RessourcenheaderID > 0 && !lefz.IsDeleted && lefz.FertigungsauftragID != 0)
            {
                // Prefers the stored coordinates of the instance with the same ID in the order
                // list, which can be a different object than the argument.
                if (fzFertigungsaufträge.TryGetValue(lefz.FertigungsauftragID, out list))
                {
                    foreach (feinzuordnung z in list)
                        if (z.ID == lefz.ID)
                            return new Point(startZeit ? z.DrawCoordLeft : z.DrawCoordRight, z.DrawCoordTop + (istBreit ? 16 : 8));
                }
            }
            if (lefz.RessourcenheaderID > 0)
            {
                // If no order list holds it, X comes from converting the start or end time through
                // the panel, and Y from the matching resource row's top coordinate.
                foreach (FLSZeichenObjekte fz in this)
                {
                    if (fz is FLSRessourcenObjekt && ((FLSRessourcenObjekt)fz).Ressource.RessourcenHeaderID == lefz.RessourcenheaderID)
                    {
                        return new Point(startZeit ? panel.UTC2Offset(lefz.StartZeit) : panel.UTC2Offset(lefz.EndeZeit),
                            ((FLSRessourcenObjekt)fz).FLSObjektCoordTop(1) + (istBreit ? 16 : 8));
                    }
                }
            }
            return new Point(-1, -1);
        }

        /// <summary>
        /// Gibt eine Liste mit allen aktuellen Konflikten in den LEFZ zurück
        /// </summary>
        /// <returns></returns>
        public List<FLSagMeldung> GetKonflikte(FLSFein form)
        {
            List<FLSagMeldung> list = new List<FLSagMeldung>();
            IList<List<feinzuordnung>> fzlsts = fzFertigungsaufträge.Values;
            bool alarmRot = false, alarmGelb = false;
            // The alarm flags follow the user settings: the red one for overlaps across work steps
            // of one order, the yellow one for one work step on several resources.
            if (usettings != null)
            {
                alarmRot = usettings.KollisionInFertigungsauftrag;
                alarmGelb = usettings.KollisionInArbeitsgang;
            }
            foreach (List<feinzuordnung> fzlst in fzlsts)
            {

                DateTime MaxEndDate = DateTime.MinValue;
                feinzuordnung FzPrevious = null;
                string ressBez = "";
                string ressBez2 = "";
                feinzuordnung Endezeit = null;
                // All alarm colours of this order are cleared first, so only conflicts found in
                // this run stay marked.
                foreach (feinzuordnung fz in fzlst)
                {
                    fz.AlarmFarben = false;
                }
                foreach (feinzuordnung fz in fzlst)
                {
                    //Finden Sie den FO mit höchster Endezeit um diese Endezeit mit Liefertermin zu vergleichen
                    if (Endezeit == null || Endezeit.EndeZeit < fz.EndeZeit)
                        Endezeit = fz;

                    // An entry starting before the latest end so far overlaps the run. The first
                    // entry compares against DateTime.MinValue and so always starts a run, which
                    // means FzPrevious is set before it is read.
                    if (fz.StartZeit < MaxEndDate)
                    {
                        // The same TechPosIndex means the same work step planned on two resources.
                        // This is reported as a collision, and both entries get the yellow alarm
                        // setting.
                        if (FzPrevious.TechPosIndex == fz.TechPosIndex) // wenn 2 Feinzuordnungen zu gleichen FA aber unterschiedlichem arbeitsgang gehöen, keine Üerlappung notwendig
                        {
                            Maschine m = null;
                            if (FzPrevious.RessourcenheaderID > 0)
                            {
                               // If either machine is not in the machine list, the rest of this
                               // iteration is skipped, including the message and the reference
                               // update.
                               if(!this.lefMaschCol.TryGetValue(FzPrevious.RessourcenheaderID, out m))
                                    continue;
                                ressBez = Sprachtools.Translate("Maschine") + " " + m.MaschinenNummer;
                            }
                            if (fz.RessourcenheaderID > 0)
                            {
                                if (!this.lefMaschCol.TryGetValue(fz.RessourcenheaderID, out m))
                                    continue;
                                ressBez2 = Sprachtools.Translate("Maschine") + " " + m.MaschinenNummer;
                            }
                            list.Add(new FLSagMeldung(FLSagMeldungTyp.KOLLISION, FLSfehlermeldungenTyp.PLANUNG_REIHENFOLGE, FLSfehlermeldungenPriorität.WARNUNG, fz, Sprachtools.Translate("Arbeitsgang mehreren Ressourcen zugewiesen ({0}, {1})", ressBez, ressBez2), fz.FLSRessBelegungID + " - " + fz.ressouBezeichnungArbeitsgang));
                            fz.AlarmFarben = alarmGelb;
                            FzPrevious.AlarmFarben = alarmGelb;
                        }
                        else
                        {
                            // überprüfe FAs auf Konflikte. Es kann vorkommen, dass ein FA an mehreren Maschinen arbeitet und überlappt,
                            // dies dürfte anders als bei Konflikt von Maschine nicht als fehler gezählt werden, ansonsten ergeben sich kollisionen bei in sich reihenfolgeabhängigen planungen
                            feinzuordnung first = FzPrevious.StartZeit <= fz.StartZeit ? FzPrevious : fz;
                            feinzuordnung second = FzPrevious.StartZeit > fz.StartZeit ? FzPrevious : fz;
                            // Overlapping different steps are reported only when both are of type
                            // Durchlauf. The red colour is set only when KollidiertMit also
                            // reports a collision.
                            if (first.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Durchlauf && second.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Durchlauf)
                            {
                                list.Add(new FLSagMeldung(FLSagMeldungTyp.REIHENFOLGE , FLSfehlermeldungenTyp.PLANUNG_REIHENFOLGE, FLSfehlermeldungenPriorität.WARNUNG, first, Sprachtools.Translate("Reihenfolge Technologiepositionen {0} und {1}", FzPrevious.Ressourcenbelegung.PositionAGinFA, fz.Ressourcenbelegung.PositionAGinFA), first.RessourcenBezeichnung + " - " + first.Ressourcenbelegung.BezeichnungArbeitsgang + ", " + second.RessourcenBezeichnung + " - " + second.Ressourcenbelegung.BezeichnungArbeitsgang));
                                if (fz.KollidiertMit(FzPrevious))
                                {
                                    fz.AlarmFarben = alarmRot;
                                    FzPrevious.AlarmFarben = alarmRot;
                                }
                            }
                        }
                        // The reference moves to the current entry only when it ends later, so a
                        // short entry nested inside a long one does not end the run.
                        if (FzPrevious.EndeZeit < fz.EndeZeit)
                        {
                            FzPrevious = fz;
                            MaxEndDate = FzPrevious.EndeZeit;
                        }
                    }
                    else
                    {
                        // No overlap: the current entry starts a new run.
                        FzPrevious = fz;
                        MaxEndDate = FzPrevious.EndeZeit;
                    }

                }
                // Compares the order's latest end with the delivery date of its booking. A missing
                // date (DateTime.MinValue) is skipped.
                if (Endezeit != null && Endezeit.Ressourcenbelegung.BelegZuoMitMinLieferTermin != null && Endezeit.Ressourcenbelegung.BelegZuoMitMinLieferTermin.LieferTermin != DateTime.MinValue)
                {
                    if (Endezeit.Ressourcenbelegung.BelegZuoMitMinLieferTermin.LieferTermin < Endezeit.EndeZeit)
                    {
                        // The text depends on whether the end falls on the delivery day itself or
                        // on a later day.
                        list.Add(new FLSagMeldung(FLSagMeldungTyp.KOLLISION, FLSfehlermeldungenTyp.LIEFERTERMIN, FLSfehlermeldungenPriorität.WARNUNG, Endezeit,
                            (Endezeit.Ressourcenbelegung.BelegZuoMitMinLieferTermin.LieferTermin.Date == Endezeit.EndeZeit.Date ? Sprachtools.Translate("Auftragsende an Liefertermin {0}", Endezeit.Ressourcenbelegung.BelegZuoMitMinLieferTermin.LieferTermin.ToShortDateString()) : 
                            Sprachtools.Translate("Auftragsende {0} nach Liefertermin {1}", Endezeit.EndeZeit.ToString(), Endezeit.Ressourcenbelegung.BelegZuoMitMinLieferTermin.LieferTermin.ToShortDateString()))
                            , Endezeit.FAVollNummer + ", " + Endezeit.Ressourcenbelegung.FALieferterminKunde));
                    }
                }
                // The desired order end is checked only for orders of type Auftrag and only when
                // it is set to neither MinValue nor MaxValue. An exceeded end is reported with
                // NOTIZ priority.
                if ((Endezeit != null) && (Endezeit.FaWunschEnde != DateTime.MinValue) && (Endezeit.FaWunschEnde != DateTime.MaxValue) && 
                    (Endezeit.FaTyp == FertigungsauftragTyp.Auftrag) && (Endezeit.FaWunschEnde < Endezeit.EndeZeit))
                {
                    list.Add(new FLSagMeldung(FLSagMeldungTyp.KOLLISION, FLSfehlermeldungenTyp.LIEFERTERMIN, FLSfehlermeldungenPriorität.NOTIZ, Endezeit,
                        Sprachtools.Translate("Arbeitsgangende {0} nach Auftragsende {1}", Endezeit.EndeZeit.ToLocalTime().ToString(), Endezeit.FaWunschEnde.ToString()) 
                        , Endezeit.FAVollNummer + ", " + Endezeit.FaWunschEnde.ToString()));
                }
            }
            return list;
        }
        /// <summary>
        /// Fügt neue FLSZeichenobjet ein. Sortiert alle alten für Pannel aus
        /// </summary>
        public void ObjekteNeuEinlesen(MaschinenCollection lefMaschCol, ArbeitskraftCollection lefAKCol, IList<feinzuordnung> zuordnungen,
            IList<FLSZeitErfassung> zeiterfassungen, IList<FLSUnterbrechungObjekt> unterbrechungen, IList<FLSAbwesenheitObjekt> abwesenheiten, bool istBreit, ZeichnenPanel panel, bool alle)
        {
            this.Clear();
            Y = 0;
            // The parameters hide the fields of the same name, so this. is needed. SortedList.Add
            // throws when two resources share a header id.
            this.lefMaschCol.Clear();
            List<feinzuordnung> lst = null;
            List<FLSZeitErfassung> ztelist = null;
            List<FLSUnterbrechungObjekt> unlist = null;
            List<FLSAbwesenheitObjekt> ablist = null;

            foreach (Maschine mw in lefMaschCol)
                this.lefMaschCol.Add(mw.RessourcenHeaderID, mw);
            this.lefAKCol.Clear();
            foreach (Arbeitskraft akw in lefAKCol)
                this.lefAKCol.Add(akw.RessourcenHeaderID, akw);

            SortedList<int, List<FLSZeitErfassung>> ZESortedByRessHeaderID = FLSZeitErfassung.AufMaschinenObjekteAufteilen(zeiterfassungen);
            SortedList<int, List<FLSUnterbrechungObjekt>> unSortedByRessHeaderID = FLSUnterbrechungObjekt.AufRessourcenAufteilen(unterbrechungen);
            SortedList<int, List<FLSAbwesenheitObjekt>> abSortedByRessHeaderID = FLSAbwesenheitObjekt.AufRessourcenAufteilen(abwesenheiten);

            SortedList<int, Listfeinzuordnung> fzMaschinen, fzArbeiter;
            // Splits the entries into per-machine and per-worker lists keyed by resource header
            // id.
            feinzuordnung.AufZeichenObjekteAufteilen(zuordnungen, true, out fzMaschinen, out fzArbeiter);
            // feinzuordnung zu Maschine bzw. Arbeiter
            usettings = panel.Nutzereinstellung;
            this.fzFertigungsaufträge = feinzuordnung.AufFertigungsaufträgeAufteilen(zuordnungen); // alle LEFZ sortieren nach Aufträgen und fülle fzFertigungsaufträge

            #region Maschinen zu LEFz hinzufügen
            // Rows alternate between the even and odd colour of their section, starting with even
            // after each heading.
            bool istZeilenTransparenzGestartet = true;

            if (alle || usettings.AnzeigeMaschinen)
            {
                Add(new ÜberschriftenObjekt(Sprachtools.Translate("Maschinen"), colorOddMasch, FLSzuordnungTyp.MASCHINE));
                // Rows follow the order of the given collection, and resources without entries
                // still get a row with empty lists.
                foreach (Maschine m in lefMaschCol)
                {
                    if (fzMaschinen.ContainsKey(m.RessourcenHeaderID))
                    {
                        lst = fzMaschinen[m.RessourcenHeaderID];
                        fzMaschinen[m.RessourcenHeaderID].Gelesen = true; // die auftragszuordnung wird bei besonderer anzeigeeinstellung zwar gelesen, aber nicht angezuigt. Wenn nun aber bei einer anderen Einstellung die AZ angezeigt werden
                        // soll und gelesen werden soll, könnete sie nicht gelesen werden, da sie sich nicht in listAufträge wiederfindet, also merken wir uns, es wurde schon einmal gelesen.
                    }
                    else
                        lst = new List<feinzuordnung>();
                    ztelist = ZESortedByRessHeaderID.ContainsKey(m.RessourcenHeaderID) ? ZESortedByRessHeaderID[m.RessourcenHeaderID] : new List<FLSZeitErfassung>();
                    unlist = unSortedByRessHeaderID.ContainsKey(m.RessourcenHeaderID) ? unSortedByRessHeaderID[m.RessourcenHeaderID] : new List<FLSUnterbrechungObjekt>();
                    ablist = abSortedByRessHeaderID.ContainsKey(m.RessourcenHeaderID) ? abSortedByRessHeaderID[m.RessourcenHeaderID] : new List<FLSAbwesenheitObjekt>();

                    Add(new FLSRessourcenObjekt(m, lst,ztelist,unlist,ablist, istZeilenTransparenzGestartet ? colorEvenMasch : colorOddMasch, panel, istBreit, usettings.KommentarInRessourcenÜbersicht));
                    istZeilenTransparenzGestartet = !istZeilenTransparenzGestartet;
                }
            }
            #endregion
            #region AK zu LEFz hinzufügen
            istZeilenTransparenzGestartet = true;
            if (alle || usettings.AnzeigeArbeitskraft)
            {
                Add(new ÜberschriftenObjekt(Sprachtools.Translate("Arbeitskräfte"), colorOddAK, FLSzuordnungTyp.ARBEITSKRAFT));
                foreach (Arbeitskraft a in lefAKCol)
                {
                    if (fzArbeiter.ContainsKey(a.RessourcenHeaderID))
                    {
                        lst = fzArbeiter[a.RessourcenHeaderID];
                        fzArbeiter[a.RessourcenHeaderID].Gelesen = true;
                    }
                    else
                        lst = new List<feinzuordnung>();
                    ztelist = ZESortedByRessHeaderID.ContainsKey(a.RessourcenHeaderID) ? ZESortedByRessHeaderID[a.RessourcenHeaderID] : new List<FLSZeitErfassung>();
                    unlist = unSortedByRessHeaderID.ContainsKey(a.RessourcenHeaderID) ? unSortedByRessHeaderID[a.RessourcenHeaderID] : new List<FLSUnterbrechungObjekt>();
                    ablist = abSortedByRessHeaderID.ContainsKey(a.RessourcenHeaderID) ? abSortedByRessHeaderID[a.RessourcenHeaderID] : new List<FLSAbwesenheitObjekt>();

                    Add(new FLSRessourcenObjekt(a, lst,ztelist,unlist,ablist, istZeilenTransparenzGestartet ? colorEvenAK : colorOddAK, panel, istBreit, usettings.KommentarInRessourcenÜbersicht));
                    istZeilenTransparenzGestartet = !istZeilenTransparenzGestartet;
                }
            }
            #endregion



            // Assigns positions and section starts to the new rows so painting and hit tests work
            // right away.
            BerechneHöhe(istBreit);
        }
       

        /// <summary>
        /// Draws a red arrow whose tip is at (x, y+1), with a diagonal stroke 25 down and left, a
        /// horizontal stroke 20 left and a vertical stroke 20 down. The dark red copy is drawn
        /// first, one pixel right and down, so it shows as a shadow under the red strokes.
        /// </summary>
        public static void ZeichnePfeil(Graphics g, int x, int y)
        {
            Point p = new Point(x, y + 1);
            Point p1 = new Point(x + 1, y + 2);
            g.DrawLine(FLSZeichenObjekte.penDarkRedThick, p1, new Point(p1.X - 25, p1.Y + 25));
            g.DrawLine(FLSZeichenObjekte.penDarkRedThick, p1, new Point(p1.X - 20, p1.Y));
            g.DrawLine(FLSZeichenObjekte.penDarkRedThick, new Point(p1.X, p1.Y - 1), new Point(p1.X, p1.Y + 20));

            g.DrawLine(FLSZeichenObjekte.penRedThick, p, new Point(p.X - 25, p.Y + 25));
            g.DrawLine(FLSZeichenObjekte.penRedThick, p, new Point(p.X - 20, p.Y));
            g.DrawLine(FLSZeichenObjekte.penRedThick, new Point(p.X, p.Y - 1), new Point(p.X, p.Y + 20));
        }
    }
}
