/*
 * Holds the rows drawn on the single-part production control board in drawing order: a heading for
 * each section, one row per machine, a workforce summary row, and rows for storage areas, external
 * contractors and shipping. ObjekteNeuEinlesen rebuilds the rows from machine, storage and
 * assignment data and ends with BerechneHöhe, which stacks the rows vertically and records where
 * each heading section starts. The hit tests by y coordinate and the section backgrounds in
 * PaintMain both depend on those offsets. Alongside the rows, assignments are grouped by
 * production order and by quote position; GetPoint, AktualisiereSortierung and GetKonflikte use
 * these groups for coordinates, ordering and conflict messages. Position swaps between two rows
 * are saved in one database transaction.
 */
using PPS.Ressourcen.Mitarbeiter;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Deriving from List of ZeichenObjekt makes list order the vertical drawing order. Disposing
    /// releases the brushes created in the constructor and disposes every row it still holds.
    /// </summary>
    public class ZeichenObjektCollection : List<ZeichenObjekt>, IDisposable
    {
        /// <summary>
        /// Set by Dispose so that a second call does not dispose the brushes again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Each section has an even and an odd colour. The constructor turns them into brushes in
        /// the order machine, workforce, storage, external contractor, shipping, so PaintMain finds
        /// section i at brush indices 2*i and 2*i+1. Only the even machine colour is private; the
        /// others are public and static.
        /// </summary>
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
        /// Assignments whose machine or storage group got no row in ObjekteNeuEinlesen. They are
        /// not drawn, but AktualisiereArbeitsübersicht still counts them in the workforce plan.
        /// </summary>
        private List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> ausgeblendeteZuordnungen = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
        /// <summary>
        /// The workforce summary row. It stays null until ObjekteNeuEinlesen creates it, and
        /// PaintMain and AktualisiereArbeitsübersicht skip their workforce steps while it is null.
        /// </summary>
        private ArbeitskraftübersichtObjekt aküo;
        /// <summary>
        /// Total height of all stacked rows, computed by BerechneHöhe and reset to 0 by Clear. It
        /// is the upper bound used by the hit tests and the helper-line length in PaintMain.
        /// </summary>
        private int Y;
        /// <summary>
        /// Y offset of every heading in list order. Given the order in which ObjekteNeuEinlesen
        /// adds headings, index 0 is machines, 1 workforce, 2 storage, 3 external contractors and 4
        /// shipping. PaintMain relies on this mapping to pick brushes.
        /// </summary>
        private List<int> bereicheStartY;
        /// <summary>
        /// Ten brushes in the order described above. They belong to this collection and are
        /// disposed only by Dispose.
        /// </summary>
        private List<Brush> brushes;
        /// <summary>
        /// User settings taken from the panel's parent form in ObjekteNeuEinlesen. GetKonflikte
        /// reads the collision, cost and read-only flags from it.
        /// </summary>
        private LeitstandEFNutzereinstellungen usettings;
        /// <summary>
        /// Assignments grouped by production order ID. Each list is kept in the order produced by
        /// InsertSortiert or QuickSortNachZugehörigkeit, and GetKonflikte relies on that order when
        /// it walks a group.
        /// </summary>
        private SortedList<int,List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>> lefzFertigungsaufträge = new SortedList<int,List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>>();
        /// <summary>
        /// Same grouping as the field above, keyed by quote position ID instead of production order
        /// ID.
        /// </summary>
        private SortedList<int,List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>> lefzWaWiAngebote = new SortedList<int,List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>>();
        /// <summary>
        /// Machines and storage areas by ID, refilled in ObjekteNeuEinlesen. GetPoint uses them to
        /// reject assignments on unknown resources, and GetKonflikte uses them to build the
        /// resource names in its messages.
        /// </summary>
        private SortedList<int,PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine> lefMaschCol = new SortedList<int,PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine>();
        private SortedList<int,PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage> lefAblageCol = new SortedList<int,PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage>();
        /// <summary>
        /// Layout mode from the last BerechneHöhe call. Wide mode adds 16 pixels instead of 8 to
        /// the y values returned by GetPoint, and uses wider grid spacing in the workforce row.
        /// </summary>
        private bool istBreit = true;
        #region Konstruktoren
        /// <summary>
        /// Creates exactly one brush per colour, in the fixed index order that PaintMain expects.
        /// </summary>
        public ZeichenObjektCollection()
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
        #endregion
        #region Dispose
        /// <summary>
        /// Brushes are disposed only on the first call. Clear still runs on every call: it disposes
        /// each row still held and empties the list.
        /// </summary>
        public void Dispose()
        {
            if(!disposed)
            {
                foreach(Brush b in brushes)
                {
                    b.Dispose();
                }
            }
            Clear();
            disposed = true;
        }
        #endregion
        #region Eigenschaften
        /// <summary>
        /// Valid only after BerechneHöhe has run; ObjekteNeuEinlesen calls it as its last step.
        /// </summary>
        public int Height
        {
            get { return Y; }
        }
        public bool IstBreit
        {
            get { return istBreit; }
        }
        #endregion
        #region Berechnung
        /// <summary>
        /// Walks the rows in list order, gives each row the running offset as its LocationY, then
        /// adds the row's height for the given mode. Example: a heading of height 20 followed by
        /// two rows of height 30 gets offsets 0, 20 and 50, the method returns 80, and
        /// bereicheStartY becomes [0].
        /// </summary>
        public int BerechneHöhe(bool istBreit)
        {
            Y = 0;
            this.istBreit = istBreit;
            bereicheStartY.Clear();
            // With no rows, the height is 0 and there are no section starts, so PaintMain paints
            // no section backgrounds.
            if(Count == 0)
            {
                return 0;
            }
            for(int i = 0; i < Count; i++)
            {
                this[i].LocationY = Y;
                // Every heading is recorded regardless of its Visible flag. This keeps section
                // indices stable while ObjekteNeuEinlesen always adds the same five headings.
                if(this[i] is ÜberschriftenObjekt)
                {
                    bereicheStartY.Add(Y);
                }
                Y += this[i].GetHeight(istBreit);
            }
            return Y;
        }
        /// <summary>
        /// Finds the row of the assignment's machine, or failing that its storage area, and returns
        /// that row's live assignment with the same ID. The search stops at the first matching row:
        /// if that row does not hold the ID, the result is null and the out row is null. The out
        /// row is set only when an assignment is found.
        /// </summary>
        public PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung GetLEFzuordnung(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung kopie, out ZeichenObjekt zeichenobjekt)
        {
            foreach(ZeichenObjekt z in this)
            {
                // A resource ID of 0 or below never matches, so an assignment with both IDs at 0
                // always yields null.
                if((kopie.LefMaschineID > 0 && z is MaschinenObjekt && ((MaschinenObjekt)z).LEFMaschine.ID == kopie.LefMaschineID) || 
                   (kopie.LefAblageID > 0 && z is AblageObjekt && ((AblageObjekt)z).LEFablage.ID == kopie.LefAblageID))
                {
                    zeichenobjekt = z;
                    foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lz in z.Zuordnungen)
                    {
                        if(lz.ID == kopie.ID)
                        {
                            return lz;
                        }
                    }
                    zeichenobjekt = null;
                    return null;
                }
            }
            zeichenobjekt = null;
            return null;
        }
        /// <summary>
        /// Looks up by operation ID (FapAgID) rather than by assignment ID. For the net-time and
        /// late message types the row is searched from its end, so the last matching assignment
        /// wins; every other type takes the first. Example: matches at indices 1, 4 and 6 give
        /// index 6 for NETTOZEIT and index 1 for any other type.
        /// </summary>
        public PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung GetLEFzuordnung(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung meldung, out ZeichenObjekt zeichenobjekt)
        {
            foreach(ZeichenObjekt z in this)
            {
                if((meldung.LefMaschineID > 0 && z is MaschinenObjekt && ((MaschinenObjekt)z).LEFMaschine.ID == meldung.LefMaschineID) || 
                   (meldung.LefAblageID > 0 && z is AblageObjekt && ((AblageObjekt)z).LEFablage.ID == meldung.LefAblageID))
                {
                    zeichenobjekt = z;
                    List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> lzs = z.Zuordnungen;
                    if(meldung.Typ == LEFagMeldungTyp.NETTOZEIT || meldung.Typ == LEFagMeldungTyp.NETTOZEIT_MIT_RATE ||
                        meldung.Typ == LEFagMeldungTyp.VERSPÄTET_BEENDET || meldung.Typ == LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
                    {
                        for(int v = lzs.Count - 1; v >= 0; v--)
                        {
                            if(lzs[v].FapAgID == meldung.FapAgID)
                            {
                                return lzs[v];
                            }
                        }
                    }
                    else
                    {
                        for(int v = 0; v < lzs.Count; v++)
                        {
                            if(lzs[v].FapAgID == meldung.FapAgID)
                            {
                                return lzs[v];
                            }
                        }
                    }
                    zeichenobjekt = null;
                    return null;
                }
            }
            zeichenobjekt = null;
            return null;
        }
        /// <summary>
        /// The comparisons are strict, so a y exactly on a row's top or bottom edge matches no row.
        /// Example: a row at LocationY 20 with height 30 matches y from 21 to 49, but not 20 or 50.
        /// Heights are taken in the layout mode of the last BerechneHöhe call.
        /// </summary>
        public ZeichenObjekt GetZeichenObjekt(int y)
        {
            if(y > 0 || y < Y)
            {
                for(int i = 0; i < Count; i++)
                {
                    if(y > this[i].LocationY && y < this[i].LocationY + this[i].GetHeight(istBreit))
                    {
                        return this[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Machine rows are searched first. If the machine ID is set but no machine row matches,
        /// the search falls through to the storage ID when that is set too.
        /// </summary>
        public ZeichenObjekt GetZeichenObjekt(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefz)
        {
            if(lefz.LefMaschineID > 0)
            {
                foreach(ZeichenObjekt zo in this)
                {
                    if(zo is MaschinenObjekt && ((MaschinenObjekt)zo).LEFMaschine.ID == lefz.LefMaschineID)
                    {
                        return zo;
                    }
                }
            }
            if(lefz.LefAblageID > 0)
            {
                foreach(ZeichenObjekt zo in this)
                {
                    if(zo is AblageObjekt && ((AblageObjekt)zo).LEFablage.ID == lefz.LefAblageID)
                    {
                        return zo;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same hit test as GetZeichenObjekt by y, but returns the overview object attached to the
        /// hit row.
        /// </summary>
        public ÜbersichtObjekt GetÜbersichtObjekt(int y)
        {
            if(y > 0 || y < Y)
            {
                for(int i = 0; i < Count; i++)
                {
                    if(y > this[i].LocationY && y < this[i].LocationY + this[i].GetHeight(istBreit))
                    {
                        return this[i].übersichtObjekt;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The row is found by y, and the horizontal position is resolved by that row itself.
        /// </summary>
        public PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung GetLEFzuordnung(int x, int y)
        {
            ZeichenObjekt zo = GetZeichenObjekt(y);
            if(zo != null)
            {
                return zo.GetLEFzuordnung(x, y);
            }
            return null;
        }
        /// <summary>
        /// The first pass counts machine rows so that the array has exact size; the second pass
        /// fills it. IDs come out in list order, which is the display order.
        /// </summary>
        public int[] GetLefMaschinenIDs()
        {
            int count = 0;
            int ipos = 0;
            foreach(ZeichenObjekt zo in this)
            {
                if(zo is MaschinenObjekt)
                {
                    count++;
                }
            }
            int[] ids = new int[count];
            foreach(ZeichenObjekt zo in this)
            {
                if(zo is MaschinenObjekt)
                {
                    ids[ipos++] = ((MaschinenObjekt)zo).LEFMaschine.ID;
                }
            }
            return ids;
        }
        /// <summary>
        /// Same two-pass scheme as GetLefMaschinenIDs, applied to storage rows of every type.
        /// </summary>
        public int[] GetLefAblagenIDs()
        {
            int count = 0;
            int ipos = 0;
            foreach(ZeichenObjekt zo in this)
            {
                if(zo is AblageObjekt)
                {
                    count++;
                }
            }
            int[] ids = new int[count];
            foreach(ZeichenObjekt zo in this)
            {
                if(zo is AblageObjekt)
                {
                    ids[ipos++] = ((AblageObjekt)zo).LEFablage.ID;
                }
            }
            return ids;
        }
        /// <summary>
        /// Swaps the stored positions of two rows picked through their overview objects. A true
        /// result means a swap was attempted; a failed save is not reported to the caller. If the
        /// first row is neither a machine nor a storage row, nothing is swapped and the result is
        /// still true.
        /// </summary>
        public bool Tauschen(ÜbersichtObjekt ü1, ÜbersichtObjekt ü2)
        {
            if(ü1 == null || ü2 == null)
            {
                return false;
            }
            ZeichenObjekt z1 = ü1.ZeichenObjekt;
            ZeichenObjekt z2 = ü2.ZeichenObjekt;
            if(z1 == z2 || z1 == null || z2 == null)
            {
                return false;
            }
            if(z1 is MaschinenObjekt)
            {
                if(!(z2 is MaschinenObjekt))
                {
                    // A machine dropped on a non-machine row, such as a heading, is swapped with
                    // the last machine row instead.
                    z2 = GetLastMaschinenObjekt();
                }
                if(z1 == z2 || z1 == null || z2 == null)
                {
                    return false;
                }
                TauscheMaschinen((MaschinenObjekt)z1, (MaschinenObjekt)z2);
            }
            else if(z1 is AblageObjekt)
            {
                AblageObjekt a1 = (AblageObjekt)z1;
                AblageObjekt a2;
                if(!(z2 is AblageObjekt))
                {
                    a2 = GetFirstAblageObjekt(a1.LEFablageTyp);
                }
                else
                {
                    a2 = (AblageObjekt)z2;
                    // The storage types are compared by their enum values. If the target lies in a
                    // later type's section, the last row of the source's own type is used; if it
                    // lies in an earlier one, the first row of the source's own type is used.
                    if(a1.LEFablageTyp < a2.LEFablageTyp)
                    {
                        a2 = GetLastAblageObjekt(a1.LEFablageTyp);
                    }
                    else if(a1.LEFablageTyp > a2.LEFablageTyp)
                    {
                        a2 = GetFirstAblageObjekt(a1.LEFablageTyp);
                    }
                }
                // A swap across storage types is always refused, which also covers the case where
                // the replacement lookup found nothing.
                if(a1 == a2 || a1 == null || a2 == null || a1.LEFablageTyp != a2.LEFablageTyp)
                {
                    return false;
                }
                TauschenAblagen(a1, a2);
            }
            return true;
        }
        /// <summary>
        /// The index search only confirms that both rows belong to this collection. Only the
        /// machines' Position values are exchanged; the list entries themselves stay in place, so
        /// display order changes only after the rows are rebuilt.
        /// </summary>
        private void TauscheMaschinen(MaschinenObjekt m1, MaschinenObjekt m2)
        {
            int m1pos = -1;
            int m2pos = -1;
            for(int i = 0; i < Count; i++)
            {
                if(this[i] == m1)
                {
                    m1pos = i;
                }
                if(this[i] == m2)
                {
                    m2pos = i;
                }
            }
            if(m1pos != m2pos && m1pos > -1 && m2pos > -1)
            {
                // Keeps m1's old position, which is needed for both the swap and the restore in
                // the catch block.
                int pos = m1.LEFMaschine.Position;
                m1.LEFMaschine.Position = m2.LEFMaschine.Position;
                m2.LEFMaschine.Position = pos;
                // Both saves share one transaction. If either fails, it is rolled back and the
                // exception is swallowed, and the Position values swapped in memory are set back.
                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    m1.LEFMaschine.Save();
                    m2.LEFMaschine.Save();
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    m2.LEFMaschine.Position = m1.LEFMaschine.Position;
                    m1.LEFMaschine.Position = pos;
                }
            }
        }
        /// <summary>
        /// Same scheme as TauscheMaschinen, applied to the Position values of two storage areas.
        /// </summary>
        private void TauschenAblagen(AblageObjekt a1, AblageObjekt a2)
        {
            int a1pos = -1;
            int a2pos = -1;
            for(int i = 0; i < Count; i++)
            {
                if(this[i] == a1)
                {
                    a1pos = i;
                }
                if(this[i] == a2)
                {
                    a2pos = i;
                }
            }
            if(a1pos != a2pos && a1pos > -1 && a2pos > -1)
            {
                int pos = a1.LEFablage.Position;
                a1.LEFablage.Position = a2.LEFablage.Position;
                a2.LEFablage.Position = pos;
                // Same shared transaction as for machines. On failure the transaction is rolled
                // back and both positions are restored from pos.
                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    a1.LEFablage.Save();
                    a2.LEFablage.Save();
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    a2.LEFablage.Position = a1.LEFablage.Position;
                    a1.LEFablage.Position = pos;
                }
            }
        }
        #endregion
        #region LefZuordnungen und ihre Koordinaten
        /// <summary>
        /// Returns the point where an assignment's bar starts or ends: x is its left or right
        /// drawing coordinate, and y is its top plus 16 in wide mode or 8 otherwise. When berechnen
        /// is true, the method first looks for the instance with the same ID in the order or quote
        /// group, whose stored coordinates are the ones drawn. Only if none is found does it
        /// compute x from the panel's time conversion and y from the resource row. Point (-1, -1)
        /// means no point could be found.
        /// </summary>
        public Point GetPoint(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefz, bool startZeit, int imageDrawWidth, bool berechnen, ZeichenPanel panel)
        {
            // Rejects null, and rejects assignments whose machine ID and storage ID are both
            // missing from the ID maps filled by ObjekteNeuEinlesen.
            if(lefz == null || (!lefMaschCol.ContainsKey(lefz.LefMaschineID) && !lefAblageCol.ContainsKey(lefz.LefAblageID)))
            {
                return new Point(-1, -1);
            }
            // With berechnen false, the coordinates stored on the given object are used as they
            // are.
            if(!berechnen)
            {
                return new Point(startZeit ? lefz.DrawCoordLeft : lefz.DrawCoordRight, lefz.DrawCoordTop + (istBreit ? 16 : 8));
            }
            if(lefz.LefMaschineID > 0 || lefz.LefAblageID > 0)
            {
                // Deleted assignments skip the group lookup, because AktualisiereSortierung
                // removes them from their groups.
                if(!lefz.IsDeleted)
                {
                    // A production order ID takes precedence; the quote grouping is consulted only
                    // when the order ID is 0.
                    if(lefz.FertigungsauftragID != 0)
                    {
                        List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> faN;
                        if(lefzFertigungsaufträge.TryGetValue(lefz.FertigungsauftragID, out faN))
                        {
                            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung zuN in faN)
                            {
                                if(zuN.ID == lefz.ID)
                                {
                                    return new Point(startZeit ? zuN.DrawCoordLeft : zuN.DrawCoordRight, zuN.DrawCoordTop + (istBreit ? 16 : 8));
                                }
                            }
                        }
                    }
                    else if(lefz.WaWiAngebotPositionID > 0)
                    {
                        List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> angN;
                        if(lefzWaWiAngebote.TryGetValue(lefz.WaWiAngebotPositionID, out angN))
                        {
                            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung zuN in angN)
                            {
                                if(zuN.ID == lefz.ID)
                                {
                                    return new Point(startZeit ? zuN.DrawCoordLeft : zuN.DrawCoordRight, zuN.DrawCoordTop + (istBreit ? 16 : 8));
                                }
                            }
                        }
                    }
                }
            }
            // Fallback: x comes from converting the start or end time through the panel. With a
            // machine ID above 0 only machine rows are searched, otherwise only storage rows.
            if(lefz.LefMaschineID > 0)
            {
                foreach(ZeichenObjekt z in this)
                {
                    if(z is MaschinenObjekt && ((MaschinenObjekt)z).LEFMaschine.ID == lefz.LefMaschineID)
                    {
                        return new Point(startZeit ? panel.UTC2Offset(lefz.StartZeitUTC) : panel.UTC2Offset(lefz.EndeZeitUTC), ((MaschinenObjekt)z).LEFzuordnungCoordTop(1) + (istBreit ? 16 : 8));
                    }
                }
            }
            else
            {
                foreach(ZeichenObjekt z in this)
                {
                    if(z is AblageObjekt && ((AblageObjekt)z).LEFablage.ID == lefz.LefAblageID)
                    {
                        return new Point(startZeit ? panel.UTC2Offset(lefz.StartZeitUTC) : panel.UTC2Offset(lefz.EndeZeitUTC), ((AblageObjekt)z).LEFzuordnungCoordTop(1) + (istBreit ? 16 : 8));
                    }
                }
            }
            return new Point(-1, -1);
        }
        #endregion
        #region Eigenschaften
        public ArbeitskraftübersichtObjekt ArbeitskraftübersichtObjekt
        {
            get
            {
                return aküo;
            }
        }
        #endregion
        #region Hilfsmethode
        /// <summary>
        /// Returns the first storage row of the given type in list order, or null if there is none.
        /// </summary>
        private AblageObjekt GetFirstAblageObjekt(LEFablageTyp typ)
        {
            for(int i = 0; i < Count; i++)
            {
                if(this[i] is AblageObjekt && ((AblageObjekt)this[i]).LEFablageTyp == typ)
                {
                    return (AblageObjekt)this[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the machine row nearest the end of the list, or null if there are no machines.
        /// </summary>
        private MaschinenObjekt GetLastMaschinenObjekt()
        {
            for(int i = Count - 1; i >= 0; i--)
            {
                if(this[i] is MaschinenObjekt)
                {
                    return (MaschinenObjekt)this[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the storage row of the given type nearest the end of the list, or null.
        /// </summary>
        private AblageObjekt GetLastAblageObjekt(LEFablageTyp typ)
        {
            for(int i = Count - 1; i >= 0; i--)
            {
                if(this[i] is AblageObjekt && ((AblageObjekt)this[i]).LEFablageTyp == typ)
                {
                    return (AblageObjekt)this[i];
                }
            }
            return null;
        }
        #endregion
        #region Objekte und ihre lefzs aus der DB Neu einlesen
        /// <summary>
        /// Rebuilds all rows. The step order matters: Clear disposes the old rows, the ID maps are
        /// refilled, assignments and time records are split per resource, and the order and quote
        /// groups are rebuilt. Then headings and rows are added in the fixed section order that
        /// bereicheStartY and PaintMain depend on. Ungrouped leftovers are collected, and
        /// BerechneHöhe sets the final offsets.
        /// </summary>
        public void ObjekteNeuEinlesen(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschineCollection lefMaschCol, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablageCollection lefAblageCol, IList<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> zuordnungen, IList<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschZeiterfassung> zeiterfassungen, bool istBreit, ZeichenPanel panel, ArbeitskraftVerfügbarkeitHelper akvh)
        {
            Clear();
            Y = 0;
            this.lefMaschCol.Clear();
            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine c in lefMaschCol)
            {
                // SortedList.Add throws on a duplicate key, so two machines with the same ID stop
                // the rebuild with an exception.
                this.lefMaschCol.Add(c.ID, c);
            }
            this.lefAblageCol.Clear();
            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage a in lefAblageCol)
            {
                this.lefAblageCol.Add(a.ID, a);
            }
            // Aufteilungen auf die Zeichenobjekte
            SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ListLEFzuordnung> maschinenZuordnungen;
            SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ListLEFzuordnung> ablagenZuordnungen;
            SortedList<int,List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschZeiterfassung>> maschinenZeiterfassungen = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschZeiterfassung.AufMaschinenObjekteAufteilen(zeiterfassungen);
            PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.AufZeichenObjekteAufteilen(zuordnungen, true, out maschinenZuordnungen, out ablagenZuordnungen);
            // Einstellungen laden
            usettings = panel.ParentForm.NutzerEinstellungen;
            // FA und Angebote aufteilen zur Markierung, Sortierung und schnellen Suche
            lefzFertigungsaufträge = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.AufFertigungsaufträgeAufteilen(zuordnungen);
            lefzWaWiAngebote = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.AufWaWiAngeboteAufteilen(zuordnungen);

            Add(new ÜberschriftenObjekt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschinen"), colorOddMasch, LEFzuordnungTyp.MASCHINE));
            List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> lzn;
            List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschZeiterfassung> lseN;
            // The flag starts true, so the first machine row gets the even colour, and the colours
            // then alternate row by row.
            bool odd = true;
            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine lm in lefMaschCol)
            {
                if(maschinenZuordnungen.ContainsKey(lm.ID))
                {
                    lzn = maschinenZuordnungen[lm.ID];
                    // Marks the group as shown so that it is not collected into
                    // ausgeblendeteZuordnungen at the end.
                    maschinenZuordnungen[lm.ID].Gelesen = true;
                }
                else
                {
                    // A machine without assignments still gets a row, with an empty list.
                    lzn = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                }
                lseN = (maschinenZeiterfassungen.ContainsKey(lm.ID)) ? maschinenZeiterfassungen[lm.ID] : new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschZeiterfassung>();
                Add(new MaschinenObjekt(lm, lzn, lseN, odd ? colorEvenMasch : colorOddMasch, panel, usettings.KommentarInRessourcenÜbersicht));
                odd = !odd;
            }
            aküo = null;
            Add(new ÜberschriftenObjekt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitskräfte"), colorOddAK, LEFzuordnungTyp.ARBEITSKRAFT));
            aküo = new ArbeitskraftübersichtObjekt("", colorEvenAK, panel);
            aküo.Akvh = akvh;
            // Initial plan values come from all assignments, including those without a row,
            // limited to the panel's visible time range.
            aküo.AkvhPlan = ArbeitskraftVerfügbarkeitHelper.GetIstWerte(zuordnungen, panel.AnzeigeVonLokal, panel.AnzeigeBisLokal);
            Add(aküo);

            bool lagerodd = true;
            ÜberschriftenObjekt lager = new ÜberschriftenObjekt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ablagen"), colorOddLager, LEFzuordnungTyp.LAGER);
            // Each storage-type heading starts hidden and becomes visible only once a row of its
            // type is added. BerechneHöhe still records its offset either way.
            lager.Visible = false;
            Add(lager);
            // The storage areas are scanned three times, once per type, so rows are grouped by
            // type in collection order. Storage areas of any other type get no row, and their
            // assignment groups end up in ausgeblendeteZuordnungen.
            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage a in lefAblageCol)
            {
                if(a.LEFablageTyp == LEFablageTyp.NORMAL)
                {
                    if(ablagenZuordnungen.ContainsKey(a.ID))
                    {
                        lzn = ablagenZuordnungen[a.ID];
                        ablagenZuordnungen[a.ID].Gelesen = true;
                    }
                    else
                    {
                        lzn = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                    }
                    Add(new AblageObjekt(a, lzn, lagerodd ? colorEvenLager : colorOddLager, panel, usettings.KommentarInRessourcenÜbersicht));
                    lagerodd = !lagerodd;
                    lager.Visible = true;
                }
            }

            bool flodd = true;
            ÜberschriftenObjekt fremdleister = new ÜberschriftenObjekt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fremdleister"), colorOddFL, LEFzuordnungTyp.FREMDLEISTER);
            fremdleister.Visible = false;
            Add(fremdleister);
            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage a in lefAblageCol)
            {
                if(a.LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                {
                    if(ablagenZuordnungen.ContainsKey(a.ID))
                    {
                        lzn = ablagenZuordnungen[a.ID];
                        ablagenZuordnungen[a.ID].Gelesen = true;
                    }
                    else
                    {
                        lzn = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                    }
                    Add(new AblageObjekt(a, lzn, flodd ? colorEvenFL : colorOddFL, panel, usettings.KommentarInRessourcenÜbersicht));
                    flodd = !flodd;
                    fremdleister.Visible = true;
                }
            }

            bool spedodd = true;
            ÜberschriftenObjekt spedition = new ÜberschriftenObjekt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Spedition"), colorOddSped, LEFzuordnungTyp.SPEDITION);
            spedition.Visible = false;
            Add(spedition);
            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage a in lefAblageCol)
            {
                if(a.LEFablageTyp == LEFablageTyp.SPEDITION)
                {
                    if(ablagenZuordnungen.ContainsKey(a.ID))
                    {
                        lzn = ablagenZuordnungen[a.ID];
                        ablagenZuordnungen[a.ID].Gelesen = true;
                    }
                    else
                    {
                        lzn = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                    }
                    Add(new AblageObjekt(a, lzn, spedodd ? colorEvenSped : colorOddSped, panel, usettings.KommentarInRessourcenÜbersicht));
                    spedodd = !spedodd;
                    spedition.Visible = true;
                }
            }
            // ausgeblendete Zuordnungen sammeln
            ausgeblendeteZuordnungen.Clear();
            // Only groups whose resource got no row still have Gelesen false.
            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ListLEFzuordnung lzn2 in maschinenZuordnungen.Values)
            {
                if(!lzn2.Gelesen)
                {
                    ausgeblendeteZuordnungen.AddRange(lzn2);
                }
            }
            foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ListLEFzuordnung lzn2 in ablagenZuordnungen.Values)
            {
                if(!lzn2.Gelesen)
                {
                    ausgeblendeteZuordnungen.AddRange(lzn2);
                }
            }
            // Must come last, because every row's LocationY and the section starts are derived
            // from the final list.
            BerechneHöhe(istBreit);
        }
        #endregion
        #region Auswertung
        /// <summary>
        /// Keeps the order and quote groups in step after an assignment changed. A live assignment
        /// that has a resource is inserted sorted into its existing group, or starts a new
        /// one-element group. A deleted assignment, or one with no resource, is removed from its
        /// group by ID. The production order ID is checked before the quote ID.
        /// </summary>
        public void AktualisiereSortierung(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefz)
        {
            if(lefz == null)
            {
                return;
            }
            List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> liste;
            // Both resource IDs must be checked, since storage assignments have a machine ID of 0.
            if(lefz.LefAblageID > 0 || lefz.LefMaschineID > 0)
            {
                if(!lefz.IsDeleted)
                {
                    if(lefz.FertigungsauftragID != 0)
                    {
                        if(lefzFertigungsaufträge.TryGetValue(lefz.FertigungsauftragID, out liste))
                        {
                            // nach eingefügt wird immer sortiert, daher an der richtigen Stelle einfügen
                            PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.InsertSortiert(liste, lefz);
                            return;
                        }
                        else
                        {
                            liste = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                            liste.Add(lefz);
                            lefzFertigungsaufträge.Add(lefz.FertigungsauftragID, liste);
                        }
                    }
                    else if(lefz.WaWiAngebotPositionID > 0)
                    {
                        if(lefzWaWiAngebote.TryGetValue(lefz.WaWiAngebotPositionID, out liste))
                        {
                            // nach eingefügt wird immer sortiert, daher an der richtigen Stelle einfügen
                            PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.InsertSortiert(liste, lefz);
                            return;
                        }
                        else
                        {
                            liste = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                            liste.Add(lefz);
                            lefzWaWiAngebote.Add(lefz.WaWiAngebotPositionID, liste);
                        }
                    }
                    // A live assignment with neither an order ID nor a quote ID is not grouped at
                    // all.
                    return;
                }
            }
            // Removal takes only the first entry with the same ID. The group itself stays, even
            // when it becomes empty; the cost check in GetKonflikte skips empty groups.
            if(lefz.FertigungsauftragID > 0 && lefzFertigungsaufträge.TryGetValue(lefz.FertigungsauftragID, out liste))
            {
                for(int i = 0; i < liste.Count; i++)
                {
                    if(liste[i].ID == lefz.ID)
                    {
                        liste.RemoveAt(i);
                        return;
                    }
                }
            }
            else if(lefz.WaWiAngebotPositionID > 0 && lefzWaWiAngebote.TryGetValue(lefz.WaWiAngebotPositionID, out liste))
            {
                for(int i = 0; i < liste.Count; i++)
                {
                    if(liste[i].ID == lefz.ID)
                    {
                        liste.RemoveAt(i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// With aktualisieren true, the group is rebuilt from the assignments currently held by
        /// machine and storage rows, so assignments without a row are left out. The result is
        /// sorted and stored. With false, the cached list itself is returned if there is one;
        /// otherwise a new empty list is returned that is not stored.
        /// </summary>
        public List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> GetLefZuordnungenByFA(int fertigungsauftragID, 
            bool aktualisieren)
        {
            if(aktualisieren)
            {
                List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> zus = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                foreach(ZeichenObjekt z in this)
                {
                    if(z is MaschinenObjekt || z is AblageObjekt)
                    {
                        foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lz in z.Zuordnungen)
                        {
                            if(lz.FertigungsauftragID == fertigungsauftragID)
                            {
                                zus.Add(lz);
                            }
                        }
                    }
                }
                List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> zuordnungen = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.QuickSortNachZugehörigkeit(zus, LEFzugehörigkeit.AUFTRAG, true, true);
                if(lefzFertigungsaufträge.ContainsKey(fertigungsauftragID))
                {
                    lefzFertigungsaufträge[fertigungsauftragID].Clear();
                    // The existing list is refilled in place, so other holders of that list see
                    // the new contents.
                    lefzFertigungsaufträge[fertigungsauftragID].AddRange(zuordnungen);
                }
                else
                {
                    lefzFertigungsaufträge.Add(fertigungsauftragID, zuordnungen);
                }
                return zuordnungen;
            }
            else if(lefzFertigungsaufträge.ContainsKey(fertigungsauftragID))
            {
                return lefzFertigungsaufträge[fertigungsauftragID];
            }
            return new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
        }
        /// <summary>
        /// Same as GetLefZuordnungenByFA, keyed by quote position ID and sorted as quote
        /// assignments.
        /// </summary>
        public List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> GetLefZuordnungenByAngebot(int belegPosID, 
            bool aktualisieren)
        {
            if(aktualisieren)
            {
                List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> zus = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                foreach(ZeichenObjekt z in this)
                {
                    if(z is MaschinenObjekt || z is AblageObjekt)
                    {
                        foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lz in z.Zuordnungen)
                        {
                            if(lz.WaWiAngebotPositionID == belegPosID)
                            {
                                zus.Add(lz);
                            }
                        }
                    }
                }
                List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> angebote = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.QuickSortNachZugehörigkeit(zus, LEFzugehörigkeit.ANGEBOT, true, true);
                if(lefzWaWiAngebote.ContainsKey(belegPosID))
                {
                    lefzWaWiAngebote[belegPosID].Clear();
                    // The cached list is refilled in place rather than replaced, as for production
                    // orders.
                    lefzWaWiAngebote[belegPosID].AddRange(angebote);
                }
                else
                {
                    lefzWaWiAngebote.Add(belegPosID, angebote);
                }
                return angebote;
            }
            else if(lefzWaWiAngebote.ContainsKey(belegPosID))
            {
                return lefzWaWiAngebote[belegPosID];
            }
            return new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
        }
        // gibt die Konflikte als List<LEFagMeldung> zurück
        public List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung> GetKonflikte(LeitstandEinzelfertigungFormular form)
        {
            List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung> konflikte = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung>();
            string wkz = Benutzerverwaltung.User.Current.Mandant.Währung.WKZ;
            for(int typ = 0; typ < 2; typ++)
            {
                IList<List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>> lefzs;
                if(typ == 0)
                {
                    lefzs = lefzFertigungsaufträge.Values;
                }
                else
                {
                    lefzs = lefzWaWiAngebote.Values;
                }
                bool alarmFA = false;
                bool alarmAG = false;
                // Alarm colours are turned on only for users who may edit; for read-only users or
                // missing settings they stay off.
                if(usettings != null && !usettings.IsReadOnlyUser)
                {
                    alarmFA = usettings.KollisionInFertigungsauftrag;
                    alarmAG = usettings.KollisionInArbeitsgang;
                }
                foreach(List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> lefz in lefzs)
                {
                    // basisEnde starts at DateTime.MinValue, so the first assignment never counts
                    // as an overlap. As a result, basis is always set before it is used.
                    DateTime basisEnde = DateTime.MinValue;
                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung basis = null;
                    string s1 = "";
                    string s2 = "";
                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung versand = null;
                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung faende = null;
                    foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung zu in lefz)
                    {
                        // Every group's colours are reset first, so only the conflicts found in
                        // this call leave colours on.
                        zu.AlarmFarben = false;
                    }
                    foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung zu in lefz)
                    {
                        if(zu.LEFzuordnungTyp == LEFzuordnungTyp.SPEDITION)
                        {
                            // Tracks the shipping assignment with the latest start.
                            if(versand == null || versand.StartZeitUTC < zu.StartZeitUTC)
                            {
                                versand = zu;
                            }
                        }
                        if(zu.LEFzuordnungTyp == LEFzuordnungTyp.MASCHINE || zu.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER)
                        {
                            // Tracks the machine or contractor assignment with the latest end as
                            // the order's finish.
                            if(faende == null || faende.EndeZeitUTC < zu.EndeZeitUTC)
                            {
                                faende = zu;
                            }
                            if(zu.StartZeitUTC < basisEnde)
                            {
                                // nur überlappende Technologiepositionen sind als Kollision anzusehen
                                if(basis.TechPosIndex == zu.TechPosIndex)
                                {
                                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine m1 = null;
                                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage a1 = null;
                                    if(basis.LefMaschineID > 0)
                                    {
                                        // A resource missing from the ID maps skips the rest of
                                        // this assignment's handling, including the basis update
                                        // further down.
                                        if(!lefMaschCol.TryGetValue(basis.LefMaschineID, out m1))
                                        {
                                            continue;
                                        }
                                        s1 = WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschine")  + " " + m1.MaschNr;
                                    }
                                    else
                                    {
                                        if(!lefAblageCol.TryGetValue(basis.LefAblageID, out a1))
                                        {
                                            continue;
                                        }
                                        s1 = WindowsControlLibrary.Globalization.Sprachtools.Translate("FL")  + " " + a1.Bezeichnung;
                                        break;
                                    }
                                    if(zu.LefMaschineID > 0)
                                    {
                                        if(!lefMaschCol.TryGetValue(zu.LefMaschineID, out m1))
                                        {
                                            continue;
                                        }
                                        s2 = WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschine")  + " " + m1.MaschNr;
                                    }
                                    else
                                    {
                                        if(!lefAblageCol.TryGetValue(zu.LefAblageID, out a1))
                                        {
                                            continue;
                                        }
                                        s2 = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ablage")  + " " + a1.Bezeichnung;
                                        break;
                                    }
                                    // The message names both resources. Priority is INFO when the
                                    // order type is Auftrag and WARNUNG otherwise.
                                    konflikte.Add(new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung(LEFagMeldungTyp.MEHRFACH_BELEGUNG, LEFfehlermeldungenTyp.PLANUNG_ELFL, zu.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Auftrag ? LEFfehlermeldungenPriorität.INFO : LEFfehlermeldungenPriorität.WARNUNG, zu, WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgang mehreren Ressourcen zugewiesen ({0}, {1})", s1, s2), zu.RefBez + " - " + zu.BezeichnungArbeitsgang));
                                    zu.AlarmFarben = alarmAG;
                                    basis.AlarmFarben = alarmAG;
                                }
                                else
                                {
                                    // maschinenunabhängige Überlappung wird als Fehler gewertet.
                                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung basis1 = basis.StartZeitUTC <= zu.StartZeitUTC ? basis : zu;
                                    // basis1 is the one that starts earlier; on equal start times
                                    // it is basis. The message is attached to basis1 and names
                                    // both operations.
                                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung basis2 = basis.StartZeitUTC > zu.StartZeitUTC ? basis : zu;
                                    konflikte.Add(new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung(LEFagMeldungTyp.UEBERLAPPUNG_TECHPOS, LEFfehlermeldungenTyp.PLANUNG_ELFL, basis1.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Auftrag ? LEFfehlermeldungenPriorität.INFO : LEFfehlermeldungenPriorität.WARNUNG, basis1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Reihenfolge Technologiepositionen {0} und {1}", basis.PositionAGinFA, zu.PositionAGinFA), basis1.RefBez + " - " + basis1.BezeichnungArbeitsgang + ", " + basis2.RefBez + " - " + basis2.BezeichnungArbeitsgang));
                                    // The message is added in every case, but colours are set only
                                    // when KollidiertMit confirms the two assignments collide.
                                    if(zu.KollidiertMit(basis))
                                    {
                                        zu.AlarmFarben = alarmFA;
                                        basis.AlarmFarben = alarmFA;
                                    }
                                }
                                // basis moves forward only when the new assignment ends later, so
                                // basis always ends latest among the assignments seen so far.
                                // Example: basis ends at 11 and zu runs 9 to 10, so basis stays.
                                if(basis.EndeZeitUTC < zu.EndeZeitUTC)
                                {
                                    basis = zu;
                                    basisEnde = basis.EndeZeitUTC;
                                }
                            }
                            else
                            {
                                basis = zu;
                                basisEnde = basis.EndeZeitUTC;
                            }
                            // An own-work operation placed on a contractor is reported as KRITISCH
                            // for production orders and as WARNUNG otherwise.
                            if(zu.IsEigenleistung && zu.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER)
                            {
                                konflikte.Add(new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung(LEFagMeldungTyp.FL_MASCHINE, LEFfehlermeldungenTyp.PLANUNG_ELFL, zu.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Fertigungsauftrag ? LEFfehlermeldungenPriorität.KRITISCH : LEFfehlermeldungenPriorität.WARNUNG, zu, WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgang in Eigenleistung ist Fremdleister zugeordnet."), zu.RefBez + " - " + zu.BezeichnungArbeitsgang));
                            }
                        }
                    }
                    // bei Beendigung vor Übergabe an Spedition Hinweis einfügen
                    if(faende != null && versand != null && versand.StartZeitUTC < faende.EndeZeitUTC)
                    {
                        konflikte.Add(new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung(LEFagMeldungTyp.SPED_FAENDE, LEFfehlermeldungenTyp.PLANUNG_ELFL, versand.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Auftrag ? LEFfehlermeldungenPriorität.INFO : LEFfehlermeldungenPriorität.WARNUNG, versand, WindowsControlLibrary.Globalization.Sprachtools.Translate("Übergabe an Spedition {0} vor Fertigungsende {1}", versand.StartZeitUTC.ToLocalTime().ToString(), faende.EndeZeitUTC.ToLocalTime().ToString()), faende.RefBez + " - " + faende.BezeichnungArbeitsgang));
                    }
                    // The delivery date is converted with ToUniversalTime before the comparison.
                    // If the last operation ends on the delivery day itself, the softer message is
                    // chosen. Example: delivery day at 00:00 and an end at 14:00 that day give the
                    // message about ending on the delivery date.
                    if(faende != null && faende.MinLieferTerminAuftrag != DateTime.MinValue)
                    {
                        DateTime d = faende.MinLieferTerminAuftrag;
                        if(d.ToUniversalTime() < faende.EndeZeitUTC)
                        {
                            konflikte.Add(new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung(LEFagMeldungTyp.TERMINUEBERTRETUNG_AF_LT, LEFfehlermeldungenTyp.PLANUNG_ELFL, LEFfehlermeldungenPriorität.WARNUNG, faende, faende.MinLieferTerminAuftrag.Date == faende.EndeZeitUTC.ToLocalTime().Date ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Auftragsende an Liefertermin {0}", faende.MinLieferTerminAuftrag.Date.ToShortDateString()) : WindowsControlLibrary.Globalization.Sprachtools.Translate("Auftragsende {0} nach Liefertermin {1}", faende.EndeZeitUTC.ToLocalTime().ToString(), faende.MinLieferTerminAuftrag.Date.ToShortDateString()), faende.RefBez + ", " + faende.MinLieferTerminKunde));
                        }
                    }
                    // A planned end equal to DateTime.MinValue or DateTime.MaxValue counts as
                    // unset, and the check applies only to production orders.
                    if(faende != null && faende.FaWunschEnde != DateTime.MinValue && faende.FaWunschEnde != DateTime.MaxValue && faende.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Fertigungsauftrag)
                    {
                        DateTime d = faende.FaWunschEnde;
                        if(d.ToUniversalTime() < faende.EndeZeitUTC)
                        {
                            konflikte.Add(new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung(LEFagMeldungTyp.SPED_FAENDE, LEFfehlermeldungenTyp.PLANUNG_ELFL, LEFfehlermeldungenPriorität.KRITISCH, faende, WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgangende {0} nach Auftragsende {1}", faende.EndeZeitUTC.ToLocalTime().ToString(), faende.FaWunschEnde.ToString()), faende.RefBez + ", " + faende.MinLieferTerminKunde));
                        }
                    }
                    if(versand != null && versand.StartZeitUTC != DateTime.MinValue && versand.MinLieferTerminAuftrag != DateTime.MinValue)
                    {
                        // Shipping after the delivery date is reported only when it falls on a
                        // different local calendar day.
                        if(versand.MinLieferTerminAuftrag.ToUniversalTime() < versand.StartZeitUTC && versand.MinLieferTerminAuftrag.Date != versand.StartZeitUTC.ToLocalTime().Date)
                        {
                            konflikte.Add(new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung(LEFagMeldungTyp.SPED_FAENDE, LEFfehlermeldungenTyp.PLANUNG_ELFL, versand.FertigungsauftragTyp == WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Auftrag ? LEFfehlermeldungenPriorität.INFO : LEFfehlermeldungenPriorität.KRITISCH, versand, WindowsControlLibrary.Globalization.Sprachtools.Translate("Übergabe an Spedition {0} nach festgelegtem Liefertermin {1}", versand.StartZeitUTC.ToLocalTime().ToString(), versand.MinLieferTerminAuftrag.Date.ToShortDateString()), versand.RefBez + ", " + versand.MinLieferTerminKunde));
                        }
                    }
                }
            }
            // Cost check. The order value is taken from the first assignment of each non-empty
            // order group. For every loaded cost entry, negative keys are contractor costs and are
            // added directly. Other keys are machine IDs, charged at that month's target rate per
            // minute times the duration in minutes. Example: 90 per hour gives 1.5 per minute, so
            // 120 minutes add 180.
            if(!usettings.IsReadOnlyUser && usettings.MeldungKostenZuTeuer && form != null)
            {
                SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFauftragPlanPreis> av = new SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFauftragPlanPreis>();
                foreach(KeyValuePair<int, List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>> kvp in lefzFertigungsaufträge)
                {
                    if(kvp.Value.Count != 0)
                    {
                        PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFauftragPlanPreis pp = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFauftragPlanPreis();
                        pp.PreisAuftrag = kvp.Value[0].PreisAuftrag;
                        av.Add(kvp.Key, pp);
                    }
                }
                SortedList<DateTime, SortedList<int, decimal>> monatsPreise = new SortedList<DateTime, SortedList<int, decimal>>();
                SortedList<int, decimal> m;
                decimal d;
                foreach(KeyValuePair<int, SortedList<DateTime, SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFobjektKosten>>> kvp in
                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.SortiereNachFertigungsaufträgen(
                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung.ZurAuswertungLaden(av.Keys, form, usettings, false, false)))
                {
                    foreach(KeyValuePair<DateTime, SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFobjektKosten>> kvp2 in kvp.Value)
                    {
                        foreach(KeyValuePair<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFobjektKosten> kvp3 in kvp2.Value)
                        {
                            // FL - Berechnung
                            if(kvp3.Key < 0)
                            {
                                av[kvp.Key].PreisPlan += kvp3.Value.Kosten;
                            }
                            else
                            {
                                // Monthly machine rates are loaded once per month key and then
                                // reused for all later orders.
                                if(!monatsPreise.TryGetValue(kvp2.Key, out m))
                                {
                                    m = new SortedList<int, decimal>();
                                    foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat lm in PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat.LadeEinträge(kvp2.Key, 0))
                                    {
                                        // The hourly target cost is divided by 60 to get a rate
                                        // per minute. A repeated machine ID in one month makes
                                        // SortedList.Add throw.
                                        m.Add(lm.LefMaschineID, lm.SollKostenProStunde / 60);
                                    }
                                    monatsPreise.Add(kvp2.Key, m);
                                }
                                // A machine missing from the month's list is charged at 0.
                                if(!m.TryGetValue(kvp3.Key, out d))
                                {
                                    d = 0;
                                }
                                av[kvp.Key].PreisPlan += d * kvp3.Value.DauerInMin;
                            }
                        }
                    }
                }
                foreach(KeyValuePair<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFauftragPlanPreis> kvp in av)
                {
                    // A message is raised only when the plan and the order value are both positive
                    // and the plan exceeds the order value.
                    if(kvp.Value.PreisPlan > 0 && kvp.Value.PreisAuftrag > 0 && kvp.Value.PreisAuftrag < kvp.Value.PreisPlan && lefzFertigungsaufträge[kvp.Key].Count != 0)
                    {
                        LEFfehlermeldungenPriorität mp;
                        string s;
                        // A plan above 1.5 times the order value is KRITISCH. Example: with an
                        // order value of 1000, a plan of 1600 is critical and a plan of 1200 is a
                        // warning.
                        if(kvp.Value.PreisAuftrag * new decimal(1.5) < kvp.Value.PreisPlan)
                        {
                            mp = LEFfehlermeldungenPriorität.KRITISCH;
                            s = "Plankosten ({0} {2}) übersteigen Auftragswert ({1} {3}) erheblich.";
                        }
                        else if(kvp.Value.PreisAuftrag < kvp.Value.PreisPlan)
                        {
                            mp = LEFfehlermeldungenPriorität.WARNUNG;
                            s = "Plankosten ({0} {2}) übersteigen Auftragswert ({1} {3}).";
                        }
                        else
                        {
                            mp = LEFfehlermeldungenPriorität.INFO;
                            s = "Plankosten ({0} {2}) unterschreiten Auftragswert ({1} {3}) um über 25%.";
                        }
                        // The message type and category follow the chosen priority. The text
                        // receives the plan cost, the order value and the currency code twice, and
                        // the message is attached to the group's first assignment.
                        konflikte.Add(new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFagMeldung(mp == LEFfehlermeldungenPriorität.INFO ? LEFagMeldungTyp.KosteplanLowerKostenauftrag : LEFagMeldungTyp.KosteplanHigerKostenauftrag,
                            mp == LEFfehlermeldungenPriorität.INFO ? LEFfehlermeldungenTyp.WIRT_KONTO_ELFL : LEFfehlermeldungenTyp.KOSTEN_ELFL,
                            mp,
                            lefzFertigungsaufträge[kvp.Key][0],
                            WindowsControlLibrary.Globalization.Sprachtools.Translate(s, kvp.Value.PreisPlan.ToString("n2"), kvp.Value.PreisAuftrag.ToString("n2"), wkz, wkz),
                            lefzFertigungsaufträge[kvp.Key][0].FertigungsauftragVolleNummer));
                    }
                }
            }
            return konflikte;
        }
        #endregion
        #region Zeichne die Zeichenobjekt-Liste
        // Ruft die Zeichnemethode jedes Objektes auf
        public void PaintMain(System.Drawing.Graphics g, int offsetX, int offsetY, int drawWidth, int drawHeight,
            List<int> hilfslinien, List<KoordinatenFreieTage> lwk)
        {
            // Hintergrund
            Brush even;
            Brush odd;
            // These locals hide the field Y, so the total height below is read through Height or
            // this.Y.
            int Y, H;
            bool zeichne = true;
            for(int i = 0; i < 5 && i < bereicheStartY.Count; i++)
            {
                // Section i fills its rows with brush 2*i and its free-day bands with brush 2*i+1.
                even = brushes[2 * i];
                odd = brushes[2 * i + 1];
                Y = bereicheStartY[i];
                // A section reaches the next section's start, and the last one reaches the total
                // height. Example: starts at 0, 200 and 260 with a height of 400 give heights of
                // 200, 60 and 140.
                H = (i == bereicheStartY.Count - 1 ? Height : bereicheStartY[i + 1]) - Y;
                if(Y - offsetY <= drawHeight && Y - offsetY + H >= 0)
                {
                    // alle Zeilen einfärben
                    g.FillRectangle(even, 0, Y - offsetY, drawWidth, H);
                    // Wochenende einfärben
                    foreach(KoordinatenFreieTage kft in lwk)
                    {
                        g.FillRectangle(odd, kft.StartX - offsetX, Y - offsetY, kft.EndeX - kft.StartX, H);
                    }
                }
            }
            // zeilenweise einfärben
            foreach(ZeichenObjekt z in this)
            {
                // The flag flips on every row and is cleared at each heading. So the first row
                // after a heading is left in the section colour and the second is striped, which
                // matches the even/odd colours in ObjekteNeuEinlesen.
                zeichne = !zeichne;
                if(z is ÜberschriftenObjekt)
                {
                    zeichne = false;
                }
                else
                {
                    Y = z.LocationY;
                    H = z.GetCurrentHeight();
                    if(!zeichne && Y - offsetY <= drawHeight && Y - offsetY + H >= 0)
                    {
                        if(z is MaschinenObjekt)
                        {
                            odd = brushes[1];
                        }
                        else if(z is ArbeitskraftübersichtObjekt)
                        {
                            odd = brushes[3];
                        }
                        else if(z is AblageObjekt)
                        {
                            // The storage-type section is found from the section starts: at or
                            // below the shipping heading uses brush 9, at or below the contractor
                            // heading uses brush 7, and anything else uses brush 5.
                            if(bereicheStartY.Count > 4 && bereicheStartY[4] <= z.LocationY)
                            {
                                odd = brushes[9];
                            }
                            else if(bereicheStartY.Count > 3 && bereicheStartY[3] <= z.LocationY)
                            {
                                odd = brushes[7];
                            }
                            else
                            {
                                odd = brushes[5];
                            }
                        }
                        else
                        {
                            // Any other row type gets no stripe.
                            continue;
                        }
                        g.FillRectangle(odd, 0, Y - offsetY, drawWidth, H);
                    }
                }
            }
            if(aküo != null)
            {
                // Grid lines are drawn from the bottom pixel row of the workforce row upward,
                // every 8 pixels in wide mode and every 4 otherwise. Every line whose distance is
                // a multiple of 5 uses the brownish pen. Example in wide mode: distances 8, 16,
                // 24, 32 and 40, where only 40 is brownish.
                int Yakm = aküo.GetCurrentHeight() + aküo.LocationY - 1;
                int ipow = istBreit ? 3 : 2;
                int i = 1 << ipow;
                while(i < aküo.GetCurrentHeight())
                {
                    g.DrawLine(i % 5 == 0 ? ZeichenObjekt.penBrownishGray : ZeichenObjekt.penYellowishGray, 0, Yakm - i - offsetY, drawWidth, Yakm - i - offsetY);
                    i += 1 << ipow;
                }
            }
            // Hilfslinien
            foreach(int x in hilfslinien)
            {
                // The lines end at the visible height or at the last pixel row of all rows,
                // whichever is smaller.
                g.DrawLine(ZeichenObjekt.penGray, x - offsetX, 0, x - offsetX, Math.Min(drawHeight, this.Y - 1));
            }
        }
        /// <summary>
        /// Each row's overview object draws itself at that row's offset.
        /// </summary>
        public void PaintÜbersicht(System.Drawing.Graphics g, int offsetY, int drawHeight)
        {
            foreach(ZeichenObjekt z in this)
            {
                z.übersichtObjekt.Draw(g, offsetY, z.LocationY, drawHeight);
            }
        }
        #endregion

        /// <summary>
        /// Hides List.Clear so that each row is disposed before removal and the height is reset. A
        /// call made through a List of ZeichenObjekt reference reaches the base method, which does
        /// not dispose the rows.
        /// </summary>
        public new void Clear()
        {
            foreach(ZeichenObjekt z in this)
            {
                z.Dispose();
            }
            base.Clear();
            Y = 0;
        }
        /// <summary>
        /// Recomputes the workforce plan from machine-row assignments and from assignments without
        /// a row, counting only those with a positive duration and at least one worker. It returns
        /// true when the workforce row's height changed, which means the offsets from BerechneHöhe
        /// no longer fit. Without a workforce row it returns false.
        /// </summary>
        public bool AktualisiereArbeitsübersicht(ZeichenPanel panel)
        {
            List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> zus = new List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
            if(aküo != null)
            {
                // The height is captured before the update so that the change can be detected
                // afterwards.
                int H = aküo.GetHeight(istBreit);
                foreach(ZeichenObjekt z in this)
                {
                    if(z is MaschinenObjekt)
                    {
                        foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lz in z.Zuordnungen)
                        {
                            if(lz.StartZeitUTC < lz.EndeZeitUTC && lz.AnzahlMitarbeiter > 0)
                            {
                                zus.Add(lz);
                            }
                        }
                    }
                }
                foreach(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lz in ausgeblendeteZuordnungen)
                {
                    if(lz.StartZeitUTC < lz.EndeZeitUTC && lz.AnzahlMitarbeiter > 0)
                    {
                        zus.Add(lz);
                    }
                }
                // AKVH mit Plan-Daten updaten
                aküo.AkvhPlan = ArbeitskraftVerfügbarkeitHelper.GetIstWerte(zus, panel.AnzeigeVonLokal, panel.AnzeigeBisLokal);
                return H != aküo.GetHeight(istBreit);
            }
            return false;
        }
        /// <summary>
        /// Draws a red arrow whose tip is near (x, y), with strokes going left, down-left and down
        /// from the tip. A dark red copy shifted one pixel right and down is drawn first, so the
        /// red strokes sit on top of it like a shadow.
        /// </summary>
        public static void ZeichnePfeil(Graphics g, int x, int y)
        {
            Point p1 = new Point(x, y + 1);
            Point p2 = new Point(x + 1, y + 2);
            g.DrawLine(ZeichenObjekt.penDarkRedThick, p2, new Point(p2.X - 25, p2.Y + 25));
            g.DrawLine(ZeichenObjekt.penDarkRedThick, p2, new Point(p2.X - 20, p2.Y         ));
            g.DrawLine(ZeichenObjekt.penDarkRedThick, new Point(p2.X, p2.Y - 1), new Point(p2.X, p2.Y + 20));
            g.DrawLine(ZeichenObjekt.penRedThick, p1, new Point(p1.X - 25, p1.Y + 25));
            g.DrawLine(ZeichenObjekt.penRedThick, p1, new Point(p1.X - 20, p1.Y));
            g.DrawLine(ZeichenObjekt.penRedThick, new Point(p1.X, p1.Y - 1), new Point(p1.X, p1.Y + 20));
        }
    }
}
