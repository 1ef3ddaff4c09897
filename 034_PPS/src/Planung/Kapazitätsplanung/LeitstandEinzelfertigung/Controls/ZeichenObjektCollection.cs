/*
 * Keeps the rows of a planning board in display order: section headers, machine rows, one
 * worker-capacity row, and rows for the three Ablage types. ObjekteNeuEinlesen rebuilds the whole
 * list from machines, Ablagen, assignments and time records. It ends by calling BerechneHöhe,
 * which gives every row its LocationY and records where each header starts. Hit tests, GetPoint
 * and both paint methods read those positions, so BerechneHöhe has to run again whenever row
 * heights or the width mode change. Besides the rows, assignments are grouped by Fertigungsauftrag
 * and by WaWi offer position; GetPoint, AktualisiereSortierung and GetKonflikte work on these
 * groups. The collection owns ten brushes, created in the constructor and released in Dispose, and
 * Clear disposes every row.
 */
using PPS.Ressourcen.Mitarbeiter;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls
{
    /// <summary>
    /// The list order is the display order, and headers come before the rows of their section.
    /// BerechneHöhe and PaintMain both depend on that layout.
    /// </summary>
    public class ZeichenObjektCollection : List<ZeichenObjekt>, IDisposable
    {
        #region Member

        /// <summary>
        /// Set by Dispose so that the brushes are disposed only once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Assignments whose per-resource list was never marked Gelesen during ObjekteNeuEinlesen,
        /// so no row shows them. AktualisiereArbeitsübersicht still counts them for the worker
        /// load.
        /// </summary>
        private List<LEFzuordnung> ausgeblendeteZuordnungen = new List<LEFzuordnung>();
        /// <summary>
        /// The single worker row. It is null until ObjekteNeuEinlesen has run, and PaintMain and
        /// AktualisiereArbeitsübersicht check for that.
        /// </summary>
        private ArbeitskraftübersichtObjekt aküo;
        /// <summary>
        /// Total height in pixels, as summed by the last BerechneHöhe. Clear and ObjekteNeuEinlesen
        /// reset it to 0.
        /// </summary>
        private int Y;
        /// <summary>
        /// Top edge of each ÜberschriftenObjekt, in list order. Index i selects brush pair 2*i and
        /// 2*i+1 in PaintMain, and indices 3 and 4 mark where the Fremdleister and Spedition
        /// sections begin.
        /// </summary>
        private List<int> bereicheStartY;
        /// <summary>
        /// Ten brushes stored as even/odd pairs, one pair per section, in the order Maschinen,
        /// Arbeitskräfte, Lager, Fremdleister, Spedition. Index arithmetic in PaintMain depends on
        /// this order.
        /// </summary>
        private List<Brush> brushes;
        /// <summary>
        /// Taken from panel.ParentForm in ObjekteNeuEinlesen, so it stays null until the first
        /// load.
        /// </summary>
        private LeitstandEFNutzereinstellungen usettings;
        /// <summary>
        /// Assignment groups keyed by FertigungsauftragID. They are built from the full assignment
        /// list, including hidden assignments, and GetKonflikte checks each group.
        /// </summary>
        private SortedList<int, List<LEFzuordnung>> lefzFertigungsaufträge = new SortedList<int, List<LEFzuordnung>>();
        /// <summary>
        /// The same grouping, keyed by WaWiAngebotPositionID.
        /// </summary>
        private SortedList<int, List<LEFzuordnung>> lefzWaWiAngebote = new SortedList<int, List<LEFzuordnung>>();
        /// <summary>
        /// Machines by ID, refilled on every load. GetPoint and GetKonflikte use it to test whether
        /// a resource is loaded and to read its display data.
        /// </summary>
        private SortedList<int, LEFmaschine> lefMaschCol = new SortedList<int, LEFmaschine>();
        // die Daten geordnet nach ID
        private SortedList<int, LEFablage> lefAblageCol = new SortedList<int, LEFablage>();
        /// <summary>
        /// Width mode passed to the last BerechneHöhe. It selects the row heights and the 16 or 8
        /// pixel vertical offset used by GetPoint.
        /// </summary>
        private bool istBreit = true;

        /// <summary>
        /// One even/odd colour pair per section. The odd colour also fills the section header, and
        /// rows alternate starting with the even colour.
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
        #endregion

        /// <summary>
        /// Creates the brushes in the exact pair order that PaintMain indexes into.
        /// </summary>
        public ZeichenObjektCollection()
            : base()
        {
            bereicheStartY = new List<int>();
            brushes = new List<Brush>();

            // Index 0 and 1 are the machine pair; the pairs that follow are at 2/3, 4/5, 6/7 and
            // 8/9.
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

        #region Allgemeine Methoden

        /// <summary>
        /// Valid only after BerechneHöhe or ObjekteNeuEinlesen has run.
        /// </summary>
        public int Height
        {
            get
            {
                return Y;
            }
        }

        public bool IstBreit
        {
            get
            {
                return istBreit;
            }
        }

        /// <summary>
        /// Stacks the rows from the top and stores each row's LocationY. Example: header height 20,
        /// machine rows 40 and 40 give LocationY 0, 20 and 60, and the method returns 100. An empty
        /// list returns 0 after bereicheStartY has been cleared.
        /// </summary>
        public int BerechneHöhe(bool istBreit)
        {
            Y = 0;
            this.istBreit = istBreit;
            bereicheStartY.Clear();

            if (Count == 0)
                return 0;

            for (int i = 0; i < Count; i++)
            {
                this[i].LocationY = Y;

                // Type alone decides whether a start is recorded, so hidden headers also add an
                // entry. The start is stored before the row's height is added, so it is the
                // header's top edge.
                if (this[i] is ÜberschriftenObjekt)
                    bereicheStartY.Add(Y);

                Y += this[i].GetHeight(istBreit);
            }
            return Y;
        }

        /// <summary>
        /// Looks up the row by machine ID or Ablage ID, then returns the instance held by that row
        /// whose ID equals the copy's ID. The search stops at the first matching row: if that row
        /// lacks the ID, both results are null.
        /// </summary>
        public LEFzuordnung GetLEFzuordnung(LEFzuordnung kopie, out ZeichenObjekt zeichenobjekt)
        {
            foreach (ZeichenObjekt z in this)
            {
                // The machine test comes first, so a copy carrying both IDs matches whichever
                // matching row appears first in the list.
                if ((kopie.LefMaschineID > 0 && z is MaschinenObjekt && ((MaschinenObjekt)z).LEFMaschine.ID == kopie.LefMaschineID)
                || (kopie.LefAblageID > 0 && z is AblageObjekt && ((AblageObjekt)z).LEFablage.ID == kopie.LefAblageID))
                {
                    zeichenobjekt = z;
                    foreach (LEFzuordnung lz in z.Zuordnungen)
                        if (lz.ID == kopie.ID) return lz;
                    zeichenobjekt = null;
                    return null;
                }
            }
            zeichenobjekt = null;
            return null;
        }

        /// <summary>
        /// Like the copy-based lookup, but inside the row it matches on FapAgID. For the four
        /// net-time and late-finish report types it scans from the end and returns the last match;
        /// for every other type it returns the first match.
        /// </summary>
        public LEFzuordnung GetLEFzuordnung(LEFagMeldung meldung, out ZeichenObjekt zeichenobjekt)
        {
            foreach (ZeichenObjekt z in this)
            {
                if ((meldung.LefMaschineID > 0 && z is MaschinenObjekt && ((MaschinenObjekt)z).LEFMaschine.ID == meldung.LefMaschineID)
                || (meldung.LefAblageID > 0 && z is AblageObjekt && ((AblageObjekt)z).LEFablage.ID == meldung.LefAblageID))
                {
                    zeichenobjekt = z;
                    List<LEFzuordnung> zlist = z.Zuordnungen;

                    // Abzweigungen wie in AufMaschinenObjekteAufteilen
                    if (meldung.Typ == LEFagMeldungTyp.NETTOZEIT || meldung.Typ == LEFagMeldungTyp.NETTOZEIT_MIT_RATE || meldung.Typ == LEFagMeldungTyp.VERSPÄTET_BEENDET || meldung.Typ == LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET)
                    {
                        for (int i = zlist.Count - 1; i >= 0; i--)
                            if (zlist[i].FapAgID == meldung.FapAgID)
                                return zlist[i];
                    }
                    else
                    {
                        for (int i = 0; i < zlist.Count; i++)
                            if (zlist[i].FapAgID == meldung.FapAgID)
                                return zlist[i];
                    }
                    zeichenobjekt = null;
                    return null;
                }
            }
            zeichenobjekt = null;
            return null;
        }

        /// <summary>
        /// Hit test with strict bounds. Example: a row at LocationY 20 with height 40 matches y
        /// from 21 to 59; y = 20 and y = 60 return null.
        /// </summary>
        public ZeichenObjekt GetZeichenObjekt(int y)
        {
            if (y > 0 || y < this.Y)
            {
                for (int i = 0; i < Count; i++)
                {
                    // GetHeight is evaluated again with the current width mode, so it has to agree
                    // with the heights BerechneHöhe used.
                    if (y > this[i].LocationY && y < this[i].LocationY + this[i].GetHeight(istBreit))
                    {
                        return this[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Machine rows are searched first. If the machine ID is set but no row matches, the search
        /// continues with the Ablage ID.
        /// </summary>
        public ZeichenObjekt GetZeichenObjekt(LEFzuordnung lefz)
        {
            if (lefz.LefMaschineID > 0)
            {
                foreach (ZeichenObjekt zo in this)
                {
                    if (zo is MaschinenObjekt && ((MaschinenObjekt)zo).LEFMaschine.ID == lefz.LefMaschineID)
                    {
                        return zo;
                    }
                }
            }
            if (lefz.LefAblageID > 0)
            {
                foreach (ZeichenObjekt zo in this)
                {
                    if (zo is AblageObjekt && ((AblageObjekt)zo).LEFablage.ID == lefz.LefAblageID)
                    {
                        return zo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same hit test as GetZeichenObjekt, but returns the overview object attached to the row.
        /// </summary>
        public ÜbersichtObjekt GetÜbersichtObjekt(int y)
        {
            if (y > 0 || y < this.Y)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (y > this[i].LocationY && y < this[i].LocationY + this[i].GetHeight(istBreit))
                    {
                        return this[i].übersichtObjekt;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the row from y and leaves the x lookup to that row.
        /// </summary>
        public LEFzuordnung GetLEFzuordnung(int x, int y)
        {
            ZeichenObjekt z = GetZeichenObjekt(y);
            if (z != null)
                return z.GetLEFzuordnung(x, y);
            else
                return null;
        }

        /// <summary>
        /// Runs two passes, one to size the array and one to fill it. The IDs come out in display
        /// order.
        /// </summary>
        public int[] GetLefMaschinenIDs()
        {
            int c = 0, i = 0;
            int[] lefMaschinenIDs;

            foreach (ZeichenObjekt z in this)
            {
                if (z is MaschinenObjekt)
                    c++;
            }
            lefMaschinenIDs = new int[c];
            foreach (ZeichenObjekt z in this)
            {
                if (z is MaschinenObjekt)
                    lefMaschinenIDs[i++] = ((MaschinenObjekt)z).LEFMaschine.ID;
            }
            return lefMaschinenIDs;
        }


        public int[] GetLefAblagenIDs()
        {
            int c = 0, i = 0;
            int[] lefAblagenIDs;

            foreach (ZeichenObjekt z in this)
            {
                if (z is AblageObjekt)
                    c++;
            }
            lefAblagenIDs = new int[c];
            foreach (ZeichenObjekt z in this)
            {
                if (z is AblageObjekt)
                    lefAblagenIDs[i++] = ((AblageObjekt)z).LEFablage.ID;
            }
            return lefAblagenIDs;
        }

        /// <summary>
        /// Exchanges the stored Position values of two rows and saves them; the order of this list
        /// is left unchanged. If a machine is dropped on a non-machine row, it swaps with the last
        /// machine row. An Ablage swaps only within its own type, and a target of a different type
        /// is replaced by the edge row of the source's type section.
        /// </summary>
        public bool Tauschen(ÜbersichtObjekt ü1, ÜbersichtObjekt ü2)
        {
            if (ü1 == null || ü2 == null) return false;
            ZeichenObjekt z1 = ü1.ZeichenObjekt;
            ZeichenObjekt z2 = ü2.ZeichenObjekt;

            if (z1 == z2 || z1 == null || z2 == null) return false;

            if (z1 is MaschinenObjekt)
            {
                // Example: a machine dropped onto the worker row swaps with the bottom machine.
                if (!(z2 is MaschinenObjekt))
                    z2 = GetLastMaschinenObjekt();
                // Checked again because GetLastMaschinenObjekt can return null or z1 itself.
                if (z1 == z2 || z1 == null || z2 == null) return false;

                TauscheMaschinen((MaschinenObjekt)z1, (MaschinenObjekt)z2);
                return true;
            }
            if (z1 is AblageObjekt)
            {
                AblageObjekt a1 = (AblageObjekt)z1;
                AblageObjekt a2;
                if (!(z2 is AblageObjekt))
                    a2 = GetFirstAblageObjekt(a1.LEFablageTyp);
                else
                {
                    a2 = (AblageObjekt)z2;
                    // A target in a later type section is replaced by the last row of the source's
                    // type, and a target in an earlier section by the first row of that type.
                    if (a1.LEFablageTyp < a2.LEFablageTyp)
                        a2 = GetLastAblageObjekt(a1.LEFablageTyp);
                    else if (a1.LEFablageTyp > a2.LEFablageTyp)
                        a2 = GetFirstAblageObjekt(a1.LEFablageTyp);
                }
                // The type test also rejects a null result from the helpers.
                if (a1 == a2 || a1 == null || a2 == null || a1.LEFablageTyp != a2.LEFablageTyp) return false;

                TauschenAblagen(a1, a2);
            }
            return true;
        }

        /// <summary>
        /// Swaps the Position values and saves both machines in one transaction. On any exception
        /// the transaction is rolled back, the in-memory positions are swapped back and the
        /// exception is not passed on.
        /// </summary>
        private void TauscheMaschinen(MaschinenObjekt m1, MaschinenObjekt m2)
        {
            // Finding both indices confirms that both rows belong to this collection before
            // anything is changed or saved.
            int i1 = -1, i2 = -1;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == m1) i1 = i;
                if (this[i] == m2) i2 = i;
            }

            if (i1 != i2 && i1 > -1 && i2 > -1)
            {
                int pos = m1.LEFMaschine.Position;
                m1.LEFMaschine.Position = m2.LEFMaschine.Position;
                m2.LEFMaschine.Position = pos;

                try
                {
                    // in Transaktion
                    User.Current.Datenbankverbindung.BeginTransaction();
                    
                    m1.LEFMaschine.Save();
                    m2.LEFMaschine.Save();

                    User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    User.Current.Datenbankverbindung.Rollback();
                    // At this point m1 holds m2's former value, so that value goes back to m2
                    // before m1 is restored from pos.
                    m2.LEFMaschine.Position = m1.LEFMaschine.Position;
                    m1.LEFMaschine.Position = pos;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as TauscheMaschinen: positions are swapped, both Ablagen are
        /// saved in one transaction, and on any exception the transaction is rolled back and the
        /// positions are restored without rethrowing.
        /// </summary>
        private void TauschenAblagen(AblageObjekt a1, AblageObjekt a2)
        {
            int i1 = -1, i2 = -1;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == a1) i1 = i;
                if (this[i] == a2) i2 = i;
            }

            if (i1 != i2 && i1 > -1 && i2 > -1)
            {
                int pos = a1.LEFablage.Position;
                a1.LEFablage.Position = a2.LEFablage.Position;
                a2.LEFablage.Position = pos;

                try
                {
                    // in Transaktion
                    User.Current.Datenbankverbindung.BeginTransaction();

                    a1.LEFablage.Save();
                    a2.LEFablage.Save();

                    User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    User.Current.Datenbankverbindung.Rollback();
                    // Restores m2's counterpart first, for the same reason as in TauscheMaschinen.
                    a2.LEFablage.Position = a1.LEFablage.Position;
                    a1.LEFablage.Position = pos;
                }
            }
        }

        /// <summary>
        /// Returns the pixel point at the start or the end of an assignment, 16 (wide) or 8 pixels
        /// below its top. It returns (-1,-1) for null or for an assignment whose resource is not
        /// loaded. With berechnen false, the passed object's stored draw coordinates are used.
        /// Otherwise the instance from the FA or offer group supplies the coordinates, and as a
        /// fallback x is taken from the times via panel.UTC2Offset.
        /// </summary>
        public Point GetPoint(LEFzuordnung lefz, bool startZeit, int imageDrawWidth, bool berechnen, ZeichenPanel panel)
        {
            // Only one of the two lookups has to succeed, so an unknown machine ID still passes if
            // the Ablage ID is loaded.
            if (lefz == null || (!lefMaschCol.ContainsKey(lefz.LefMaschineID) && !lefAblageCol.ContainsKey(lefz.LefAblageID))) return new Point(-1, -1);
            if (!berechnen) return new Point(startZeit ? lefz.DrawCoordLeft : lefz.DrawCoordRight, lefz.DrawCoordTop + (istBreit ? 16 : 8));

            if ((lefz.LefMaschineID > 0 || lefz.LefAblageID > 0) && !lefz.IsDeleted)
            {
                List<LEFzuordnung> l;
                // A nonzero FertigungsauftragID takes precedence; the offer group is consulted
                // only when it is 0.
                if (lefz.FertigungsauftragID != 0)
                {
                    if (lefzFertigungsaufträge.TryGetValue(lefz.FertigungsauftragID, out l))
                    {
                        foreach (LEFzuordnung lefzuo in l)
                        {
                            if (lefzuo.ID == lefz.ID)
                            {
                                return new Point(startZeit ? lefzuo.DrawCoordLeft : lefzuo.DrawCoordRight, lefzuo.DrawCoordTop + (istBreit ? 16 : 8));
                            }
                        }
                    }
                }
                else if (lefz.WaWiAngebotPositionID > 0)
                {
                    if (lefzWaWiAngebote.TryGetValue(lefz.WaWiAngebotPositionID, out l))
                    {
                        foreach (LEFzuordnung lefzuo in l)
                        {
                            if (lefzuo.ID == lefz.ID)
                            {
                                return new Point(startZeit ? lefzuo.DrawCoordLeft : lefzuo.DrawCoordRight, lefzuo.DrawCoordTop + (istBreit ? 16 : 8));
                            }
                        }
                    }
                }
            }

            // Fallback when no group holds the assignment. The y value comes from the first slot
            // of the row found by ID, not from the assignment's own stored position.
            if (lefz.LefMaschineID > 0)
            {
                foreach (ZeichenObjekt z in this)
                {
                    if (z is MaschinenObjekt && ((MaschinenObjekt)z).LEFMaschine.ID == lefz.LefMaschineID)
                    {
                        return new Point(startZeit ? panel.UTC2Offset(lefz.StartZeitUTC) : panel.UTC2Offset(lefz.EndeZeitUTC),
                            ((MaschinenObjekt)z).LEFzuordnungCoordTop(1) + (istBreit ? 16 : 8));
                    }
                }
            }
            else
            {
                foreach (ZeichenObjekt z in this)
                {
                    if (z is AblageObjekt && ((AblageObjekt)z).LEFablage.ID == lefz.LefAblageID)
                    {
                        return new Point(startZeit ? panel.UTC2Offset(lefz.StartZeitUTC) : panel.UTC2Offset(lefz.EndeZeitUTC),
                        ((AblageObjekt)z).LEFzuordnungCoordTop(1) + (istBreit ? 16 : 8));
                    }
                }
            }
            return new Point(-1, -1);
        }
        #endregion

        public ArbeitskraftübersichtObjekt ArbeitskraftübersichtObjekt
        {
            get
            {
                return this.aküo;
            }
        }

        /// <summary>
        /// Used by Tauschen to clamp an Ablage swap to the top of its type section.
        /// </summary>
        private AblageObjekt GetFirstAblageObjekt(LEFablageTyp typ)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i] is AblageObjekt && ((AblageObjekt)this[i]).LEFablageTyp == typ)
                    return ((AblageObjekt)this[i]);
            }
            return null;
        }

        /// <summary>
        /// Used by Tauschen as the swap target when a machine is dropped outside the machine rows.
        /// </summary>
        private MaschinenObjekt GetLastMaschinenObjekt()
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i] is MaschinenObjekt)
                    return ((MaschinenObjekt)this[i]);
            }
            return null;
        }

        /// <summary>
        /// Used by Tauschen to clamp an Ablage swap to the bottom of its type section.
        /// </summary>
        private AblageObjekt GetLastAblageObjekt(LEFablageTyp typ)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i] is AblageObjekt && ((AblageObjekt)this[i]).LEFablageTyp == typ)
                    return ((AblageObjekt)this[i]);
            }
            return null;
        }

        #region Einlesen

        /// <summary>
        /// Rebuilds everything in a fixed order: lookups, groupings, then the sections Maschinen,
        /// Arbeitskräfte, Lager, Fremdleister and Spedition, and finally the hidden list and the
        /// positions. All five headers are always added, even when hidden, so bereicheStartY ends
        /// up with five entries matching the brush pairs and the index checks in PaintMain.
        /// </summary>
        public void ObjekteNeuEinlesen(LEFmaschineCollection lefMaschCol, LEFablageCollection lefAblageCol,
            IList<LEFzuordnung> zuordnungen, IList<LEFmaschZeiterfassung> zeiterfassungen,
            bool istBreit, ZeichenPanel panel, ArbeitskraftVerfügbarkeitHelper akvh)
        {
            // Uses the overriding Clear, so the previous rows are disposed before new ones are
            // created.
            this.Clear();
            Y = 0;
            this.lefMaschCol.Clear();
            // Fills from the parameter, which shares its name with the field; the field is the
            // ID-keyed copy.
            foreach (LEFmaschine lm in lefMaschCol)
            {
                this.lefMaschCol.Add(lm.ID, lm);
            }
            this.lefAblageCol.Clear();
            foreach (LEFablage la in lefAblageCol)
            {
                this.lefAblageCol.Add(la.ID, la);
            }

            List<LEFzuordnung> l = null;
            List<LEFmaschZeiterfassung> l2 = null;
            // Time records grouped by machine ID; a machine without an entry gets an empty list
            // below.
            SortedList<int, List<LEFmaschZeiterfassung>> zeiterfassungenByMasch = LEFmaschZeiterfassung.AufMaschinenObjekteAufteilen(zeiterfassungen);
            SortedList<int, ListLEFzuordnung> zuordnungenByMasch, zuordnungenByAblage;
            LEFzuordnung.AufZeichenObjekteAufteilen(zuordnungen, true, out zuordnungenByMasch, out zuordnungenByAblage);

            // Requires panel.ParentForm to be set. The settings read here also decide later what
            // GetKonflikte reports.
            usettings = panel.ParentForm.NutzerEinstellungen;

            // The groupings come from the full input, so assignments on resources without a row
            // are still checked for conflicts.
            this.lefzFertigungsaufträge = LEFzuordnung.AufFertigungsaufträgeAufteilen(zuordnungen);
            this.lefzWaWiAngebote = LEFzuordnung.AufWaWiAngeboteAufteilen(zuordnungen);

            // Alle Maschinenzeuordnungen
            Add(new ÜberschriftenObjekt(Sprachtools.Translate("Maschinen"), colorOddMasch, LEFzuordnungTyp.MASCHINE));
            // Alternation restarts at even for each section, so the first row of every section
            // gets the even colour.
            bool even = true;
            // Iterates the parameter collection, not the ID-sorted field, so machine rows follow
            // the order the caller supplied.
            foreach (LEFmaschine lm in lefMaschCol)
            {
                // Marking a list Gelesen records that a row consumed it. Example: assignments on
                // machine ID 7, when no machine with ID 7 is passed, keep their list unread and
                // later land in ausgeblendeteZuordnungen.
                if (zuordnungenByMasch.ContainsKey(lm.ID))
                {
                    l = zuordnungenByMasch[lm.ID];
                    // per kopie wird das objekt in zuordnungenByMasch auf gelesen gesetzt
                    zuordnungenByMasch[lm.ID].Gelesen = true;
                }
                else
                    l = new List<LEFzuordnung>();

                if (zeiterfassungenByMasch.ContainsKey(lm.ID))
                    l2 = zeiterfassungenByMasch[lm.ID];
                else
                    l2 = new List<LEFmaschZeiterfassung>();
                Add(new MaschinenObjekt(lm, l, l2, (even) ? colorEvenMasch : colorOddMasch, panel, usettings.KommentarInRessourcenÜbersicht));
                even = !even;
            }

            // Alle Arbeitskraftzuordnungen
            aküo = null;
            Add(new ÜberschriftenObjekt(Sprachtools.Translate("Arbeitskräfte"), colorOddAK, LEFzuordnungTyp.ARBEITSKRAFT));
            // The worker row gets availability from akvh and planned load from all input
            // assignments within the panel's displayed local range.
            aküo = new ArbeitskraftübersichtObjekt("", colorEvenAK, panel);
            aküo.Akvh = akvh;
            aküo.AkvhPlan = ArbeitskraftVerfügbarkeitHelper.GetIstWerte(zuordnungen, panel.AnzeigeVonLokal, panel.AnzeigeBisLokal);
            Add(aküo);

            // Alle Ablagenzuordnungen
            ÜberschriftenObjekt überschrift1 = new ÜberschriftenObjekt(Sprachtools.Translate("Ablagen"), colorOddLager, LEFzuordnungTyp.LAGER);
            überschrift1.Visible = false;
            Add(überschrift1);
            even = true;
            // Each of the three Ablage loops scans the whole collection and keeps one type.
            // Ablagen of any other type get no row, and their assignment lists stay unread.
            foreach (LEFablage lm in lefAblageCol)
            {
                if (lm.LEFablageTyp == LEFablageTyp.LAGER)
                {
                    if (zuordnungenByAblage.ContainsKey(lm.ID))
                    {
                        l = zuordnungenByAblage[lm.ID];
                        // per kopie wird das objekt in zuordnungenByAblage auf gelesen gesetzt
                        zuordnungenByAblage[lm.ID].Gelesen = true;
                    }
                    else
                        l = new List<LEFzuordnung>();

                    Add(new AblageObjekt(lm, l, (even) ? colorEvenLager : colorOddLager, panel, usettings.KommentarInRessourcenÜbersicht));
                    even = !even;
                    überschrift1.Visible = true;
                }
            }
            // Alle Fremdleisterzuordnungen
            ÜberschriftenObjekt überschrift2 = new ÜberschriftenObjekt(Sprachtools.Translate("Fremdleister"), colorOddFL, LEFzuordnungTyp.FREMDLEISTER);
            überschrift2.Visible = false;
            Add(überschrift2);
            even = true;
            foreach (LEFablage lm in lefAblageCol)
            {
                if (lm.LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                {
                    if (zuordnungenByAblage.ContainsKey(lm.ID))
                    {
                        l = zuordnungenByAblage[lm.ID];
                        // per kopie wird das objekt in zuordnungenByAblage auf gelesen gesetzt
                        zuordnungenByAblage[lm.ID].Gelesen = true;
                    }
                    else
                        l = new List<LEFzuordnung>();

                    Add(new AblageObjekt(lm, l, (even) ? colorEvenFL : colorOddFL, panel, usettings.KommentarInRessourcenÜbersicht));
                    even = !even;
                    überschrift2.Visible = true;
                }
            }
            // Alle Spedition
            ÜberschriftenObjekt überschrift3 = new ÜberschriftenObjekt(Sprachtools.Translate("Spedition"), colorOddSped, LEFzuordnungTyp.SPEDITION);
            überschrift3.Visible = false;
            Add(überschrift3);
            even = true;
            foreach (LEFablage lm in lefAblageCol)
            {
                if (lm.LEFablageTyp == LEFablageTyp.SPEDITION)
                {
                    if (zuordnungenByAblage.ContainsKey(lm.ID))
                    {
                        l = zuordnungenByAblage[lm.ID];
                        // per kopie wird das objekt in zuordnungenByAblage auf gelesen gesetzt
                        zuordnungenByAblage[lm.ID].Gelesen = true;
                    }
                    else
                        l = new List<LEFzuordnung>();

                    Add(new AblageObjekt(lm, l, (even) ? colorEvenSped : colorOddSped, panel, usettings.KommentarInRessourcenÜbersicht));
                    even = !even;
                    überschrift3.Visible = true;
                }
            }
            // Rebuilt on each load from every per-resource list that no row marked as read.
            ausgeblendeteZuordnungen.Clear();
            // Liste der nicht gelesenen (ausgeblendeten) Zuordnungen
            foreach (ListLEFzuordnung ausgabe in zuordnungenByMasch.Values)
            {
                if (!ausgabe.Gelesen)
                {
                    ausgeblendeteZuordnungen.AddRange(ausgabe);
                }
            }
            foreach (ListLEFzuordnung ausgabe in zuordnungenByAblage.Values)
            {
                if (!ausgabe.Gelesen)
                {
                    ausgeblendeteZuordnungen.AddRange(ausgabe);
                }
            }

            // Positions are computed last, once all rows exist.
            BerechneHöhe(istBreit);
        }

        /// <summary>
        /// Keeps the FA and offer groups in step with a single changed assignment. One that is
        /// assigned to a resource and not deleted is inserted in sorted order into its FA group, or
        /// into its offer group when it has no FA, and a new group is created if needed. Any other
        /// assignment is removed from its group by ID.
        /// </summary>
        public void AktualisiereSortierung(LEFzuordnung lefz)
        {
            if (lefz == null) return;

            List<LEFzuordnung> l;

            if ((lefz.LefMaschineID > 0 || lefz.LefAblageID > 0) && !lefz.IsDeleted)
            {
                if (lefz.FertigungsauftragID != 0)
                {
                    if (this.lefzFertigungsaufträge.TryGetValue(lefz.FertigungsauftragID, out l))
                    {
                        LEFzuordnung.InsertSortiert(l, lefz);
                    }
                    else
                    {
                        l = new List<LEFzuordnung>();
                        l.Add(lefz);
                        lefzFertigungsaufträge.Add(lefz.FertigungsauftragID, l);
                    }
                    return;
                }
                else if (lefz.WaWiAngebotPositionID > 0)
                {
                    if (this.lefzWaWiAngebote.TryGetValue(lefz.WaWiAngebotPositionID, out l))
                    {
                        LEFzuordnung.InsertSortiert(l, lefz);
                    }
                    else
                    {
                        l = new List<LEFzuordnung>();
                        l.Add(lefz);
                        lefzWaWiAngebote.Add(lefz.WaWiAngebotPositionID, l);
                    }
                    return;
                }
            }

            // Removal path. If the FA group exists, the short-circuit skips the offer lookup even
            // when the FA group does not contain the ID. Only the first entry with a matching ID
            // is removed.
            if ((lefz.FertigungsauftragID > 0 && lefzFertigungsaufträge.TryGetValue(lefz.FertigungsauftragID, out l))
                || (lefz.WaWiAngebotPositionID > 0 && lefzWaWiAngebote.TryGetValue(lefz.WaWiAngebotPositionID, out l)))
            {
                for (int i = 0; i < l.Count; i++)
                {
                    if (l[i].ID == lefz.ID)
                    {
                        l.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// With aktualisieren, the group is rebuilt from the assignments shown in machine and
        /// Ablage rows; hidden assignments are not included. The result is sorted by order
        /// membership and stored. Without the flag, the stored list itself is returned, or a new
        /// empty list if there is no group.
        /// </summary>
        public List<LEFzuordnung> GetLefZuordnungenByFA(int fertigungsauftragID, bool aktualisieren)
        {
            if (aktualisieren)
            {
                List<LEFzuordnung> l = new List<LEFzuordnung>();
                foreach (ZeichenObjekt zo in this)
                {
                    if (zo is MaschinenObjekt || zo is AblageObjekt)
                    {
                        foreach (LEFzuordnung lefz in zo.Zuordnungen)
                        {
                            if (lefz.FertigungsauftragID == fertigungsauftragID)
                                l.Add(lefz);
                        }
                    }
                }
                List<LEFzuordnung> l2 = LEFzuordnung.QuickSortNachZugehörigkeit(l, LEFzugehörigkeit.AUFTRAG, true, true);
                if (lefzFertigungsaufträge.ContainsKey(fertigungsauftragID))
                {
                    // Clear and AddRange keep the same list instance, so a reference obtained from
                    // an earlier call sees the new content.
                    lefzFertigungsaufträge[fertigungsauftragID].Clear();
                    lefzFertigungsaufträge[fertigungsauftragID].AddRange(l2);
                }
                else
                    lefzFertigungsaufträge.Add(fertigungsauftragID, l2);
            }
            else if (lefzFertigungsaufträge.ContainsKey(fertigungsauftragID))
            {
                return lefzFertigungsaufträge[fertigungsauftragID];
            }
            return new List<LEFzuordnung>();
        }

        /// <summary>
        /// Same as GetLefZuordnungenByFA, but for an offer position and its group.
        /// </summary>
        public List<LEFzuordnung> GetLefZuordnungenByAngebot(int belegPosID, bool aktualisieren)
        {
            if (aktualisieren)
            {
                List<LEFzuordnung> l = new List<LEFzuordnung>();
                foreach (ZeichenObjekt zo in this)
                {
                    if (zo is MaschinenObjekt || zo is AblageObjekt)
                    {
                        foreach (LEFzuordnung lefz in zo.Zuordnungen)
                        {
                            if (lefz.WaWiAngebotPositionID == belegPosID)
                                l.Add(lefz);
                        }
                    }
                }
                List<LEFzuordnung> l2 = LEFzuordnung.QuickSortNachZugehörigkeit(l, LEFzugehörigkeit.ANGEBOT, true, true);
                if (lefzWaWiAngebote.ContainsKey(belegPosID))
                {
                    lefzWaWiAngebote[belegPosID].Clear();
                    lefzWaWiAngebote[belegPosID].AddRange(l2);
                }
                else
                    lefzWaWiAngebote.Add(belegPosID, l2);
            }
            else if (lefzWaWiAngebote.ContainsKey(belegPosID))
            {
                return lefzWaWiAngebote[belegPosID];
            }
            return new List<LEFzuordnung>();
        }

        /// <summary>
        /// Builds the list of planning messages. Each FA group and then each offer group is checked
        /// for overlapping or out-of-order work steps, own work assigned to an external provider,
        /// shipping before the production end, and late dates. After that, for FA groups only, the
        /// plan costs are compared with the order value. The AlarmFarben flags of the checked
        /// assignments are set along the way.
        /// </summary>
        public List<LEFagMeldung> GetKonflikte(LeitstandEinzelfertigungFormular form)
        {
            List<LEFagMeldung> fehlermeldungen = new List<LEFagMeldung>();
            string wk = User.Current.Mandant.Währung.WKZ;

            for (int typ = 0; typ < 2; typ++)
            {
                // 0 Fertigungsaufträge, 1 WaWiAngebot
                IList<List<LEFzuordnung>> L;
                if (typ == 0)
                {
                    L = this.lefzFertigungsaufträge.Values;
                }
                else
                {
                    L = this.lefzWaWiAngebote.Values;
                }

                // For read-only users, or with no settings loaded, conflicts are still reported
                // but no alarm colours are set.
                bool aufAlarmFarben = false;
                bool fertigungsauftragszeilen_farbig = false;
                if(this.usettings!= null && !this.usettings.IsReadOnlyUser)
                {
                    aufAlarmFarben = this.usettings.KollisionInFertigungsauftrag;
                    fertigungsauftragszeilen_farbig = this.usettings.KollisionInArbeitsgang;
                }

                foreach (List<LEFzuordnung> l in L)
                {
                    // minuture is the end time of left, the assignment reaching furthest so far in
                    // group order. The check therefore relies on the groups being sorted by start
                    // time.
                    DateTime minuture = DateTime.MinValue;
                    LEFzuordnung left = null;
                    string maschl = "", maschr = "";
                    LEFzuordnung fspl = null;
                    LEFzuordnung agl = null;

                    // Farben am Anfang auf false setzen
                    foreach (LEFzuordnung lm in l)
                    {
                        lm.AlarmFarben = false;
                    }

                    // Termin zu FL oder Spedition
                    foreach (LEFzuordnung lm in l)
                    {
                        // fspl ends up as the Spedition entry with the latest start, and agl as
                        // the machine or Fremdleister entry with the latest end.
                        if (lm.LEFzuordnungTyp == LEFzuordnungTyp.SPEDITION)
                        {
                            if (fspl == null || fspl.StartZeitUTC < lm.StartZeitUTC) fspl = lm;
                        }
                        if (lm.LEFzuordnungTyp == LEFzuordnungTyp.MASCHINE || lm.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER)
                        {
                            if (agl == null || agl.EndeZeitUTC < lm.EndeZeitUTC) agl = lm;

                            // Example: A from 8 to 10 sets left = A and minuture = 10. B from 9 to
                            // 11 starts before 10 and is reported; because 11 is later than 10,
                            // left becomes B.
                            if (lm.StartZeitUTC < minuture)   // es gibt einen früheren
                            {
                                // An equal TechPosIndex means the same position overlaps on two
                                // resources, which gives KOLLISION. Different positions give
                                // REIHENFOLGE.
                                if (left.TechPosIndex == lm.TechPosIndex)
                                {
                                    // Reihenfolge gleiche Technologieposition auf verschiedene Maschinen
                                    LEFmaschine lefm = null;
                                    LEFablage lefa = null;
                                    if (left.LefMaschineID > 0)
                                    {
                                        // continue skips the rest of the handling for lm,
                                        // including the left update and the Fremdleister check.
                                        if (!this.lefMaschCol.TryGetValue(left.LefMaschineID, out lefm)) continue;
                                        maschl = Sprachtools.Translate("Maschine") + " " + lefm.MaschNr;
                                    }
                                    else
                                    {
                                        if (!this.lefAblageCol.TryGetValue(left.LefAblageID, out lefa)) continue;
                                        maschl = Sprachtools.Translate("FL") + " " + lefa.Bezeichnung;
                                        break;
                                    }
                                    if (lm.LefMaschineID > 0)
                                    {
                                        if (!this.lefMaschCol.TryGetValue(lm.LefMaschineID, out lefm)) continue;
                                        maschr = Sprachtools.Translate("Maschine") + " " + lefm.MaschNr;
                                    }
                                    else
                                    {
                                        if (!this.lefAblageCol.TryGetValue(lm.LefAblageID, out lefa)) continue;
                                        maschr = Sprachtools.Translate("Ablage") + " " + lefa.Bezeichnung;
                                        break;
                                    }
                                    fehlermeldungen.Add(new LEFagMeldung(LEFagMeldungTyp.KOLLISION,
                                        LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE, lm.FertigungsauftragTyp == FertigungsauftragTyp.EIGENFERTIGUNG ? LEFfehlermeldungenPriorität.KRITISCH : LEFfehlermeldungenPriorität.WARNUNG,
                                        lm, Sprachtools.Translate("Arbeitsgang mehreren Ressourcen zugewiesen ({0}, {1})", maschl, maschr), lm.RefBez + " - " + lm.BezeichnungArbeitsgang));
                                    lm.AlarmFarben = fertigungsauftragszeilen_farbig;
                                    left.AlarmFarben = fertigungsauftragszeilen_farbig;
                                }
                                else
                                {
                                    // Reihenfolge der Technologiepositionen wird geprüft
                                    LEFzuordnung l1 = left.StartZeitUTC <= lm.StartZeitUTC ? left : lm;
                                    LEFzuordnung l2 = left.StartZeitUTC > lm.StartZeitUTC ? left : lm;
                                    fehlermeldungen.Add(new LEFagMeldung(LEFagMeldungTyp.REIHENFOLGE,
                                        LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE, l1.FertigungsauftragTyp == FertigungsauftragTyp.EIGENFERTIGUNG ? LEFfehlermeldungenPriorität.KRITISCH : LEFfehlermeldungenPriorität.WARNUNG,
                                        l1, Sprachtools.Translate("Reihenfolge Technologiepositionen {0} und {1}", left.PositionAGinFA, lm.PositionAGinFA),
                                        l1.RefBez + " - " + l1.BezeichnungArbeitsgang + ", " + l2.RefBez + " - " + l2.BezeichnungArbeitsgang));
                                    // AlarmFarben nur setzen, wenn der Arbeitsgang einer Kollision unterliegt
                                    if (lm.KollidiertMit(left))
                                    {
                                        lm.AlarmFarben = aufAlarmFarben;
                                        left.AlarmFarben = aufAlarmFarben;
                                    }
                                }
                                // left moves forward only when lm ends later, so a short entry
                                // nested inside a long one does not shorten the window.
                                if (left.EndeZeitUTC < lm.EndeZeitUTC)
                                {
                                    left = lm;
                                    minuture = left.EndeZeitUTC;
                                }
                            }
                            else //  nur sortieren
                            {
                                left = lm;
                                minuture = left.EndeZeitUTC;
                            }
                            // Reported as INFO for Fremdfertigung orders and as WARNUNG otherwise.
                            if (lm.IsEigenleistung && lm.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER)
                            {
                                fehlermeldungen.Add(new LEFagMeldung(LEFagMeldungTyp.FL_MASCHINE,
                                        LEFfehlermeldungenTyp.PLANUNG_ELFL, lm.FertigungsauftragTyp == FertigungsauftragTyp.FREMDFERTIGUNG ? LEFfehlermeldungenPriorität.INFO : LEFfehlermeldungenPriorität.WARNUNG,
                                        lm, Sprachtools.Translate("Arbeitsgang in Eigenleistung ist Fremdleister zugeordnet."), lm.RefBez + " - " + lm.BezeichnungArbeitsgang));
                            }
                        }
                    }
                    // Termin zu FL oder Spedition
                    if (agl != null && fspl != null && fspl.StartZeitUTC < agl.EndeZeitUTC)
                        fehlermeldungen.Add(new LEFagMeldung(LEFagMeldungTyp.SPEDITION_VOR_FERTIGUNGSENDE,
                            LEFfehlermeldungenTyp.PLANUNG_TERMIN, fspl.FertigungsauftragTyp == FertigungsauftragTyp.EIGENFERTIGUNG ? LEFfehlermeldungenPriorität.KRITISCH : LEFfehlermeldungenPriorität.WARNUNG,
                            fspl, Sprachtools.Translate("Übergabe an Spedition {0} vor Fertigungsende {1}", new object[] { fspl.StartZeitUTC.ToLocalTime().ToString(), agl.EndeZeitUTC.ToLocalTime().ToString() }),
                            agl.RefBez + " - " + agl.BezeichnungArbeitsgang));
                    // The delivery date is converted to UTC for the comparison. If it falls on the
                    // same local day as the end, the shorter "at delivery date" text is used.
                    if (agl != null && agl.MinLieferTerminAuftrag != DateTime.MinValue && agl.MinLieferTerminAuftrag.ToUniversalTime() < agl.EndeZeitUTC)
                        fehlermeldungen.Add(new LEFagMeldung(LEFagMeldungTyp.AUFTRAGSENDE_NACH_TERMIN,
                            LEFfehlermeldungenTyp.PLANUNG_TERMIN, LEFfehlermeldungenPriorität.WARNUNG,
                            agl, agl.MinLieferTerminAuftrag.Date == agl.EndeZeitUTC.ToLocalTime().Date ? Sprachtools.Translate("Auftragsende an Liefertermin {0}", agl.MinLieferTerminAuftrag.Date.ToShortDateString()) : Sprachtools.Translate("Auftragsende {0} nach Liefertermin {1}", agl.EndeZeitUTC.ToLocalTime().ToString(), agl.MinLieferTerminAuftrag.Date.ToShortDateString()),
                            agl.RefBez + ", " + agl.MinLieferTerminKunde));
                    // Applies only to Fremdfertigung, and only when a requested end is set to
                    // neither DateTime.MinValue nor DateTime.MaxValue.
                    if (agl != null && agl.FaWunschEnde != DateTime.MinValue && agl.FaWunschEnde != DateTime.MaxValue && agl.FertigungsauftragTyp == FertigungsauftragTyp.FREMDFERTIGUNG && agl.FaWunschEnde.ToUniversalTime() < agl.EndeZeitUTC)
                        fehlermeldungen.Add(new LEFagMeldung(LEFagMeldungTyp.SPEDITION_VOR_FERTIGUNGSENDE,
                            LEFfehlermeldungenTyp.PLANUNG_TERMIN, LEFfehlermeldungenPriorität.INFO,
                            agl, Sprachtools.Translate("Arbeitsgangende {0} nach Auftragsende {1}", agl.EndeZeitUTC.ToLocalTime().ToString(), agl.FaWunschEnde.ToString()),
                            agl.RefBez + ", " + agl.MinLieferTerminKunde));
                    // Fires only when the shipping start lies on a later local calendar day than
                    // the delivery date, not on the same day.
                    if (fspl != null && fspl.MinLieferTerminAuftrag != DateTime.MinValue && fspl.MinLieferTerminAuftrag.ToUniversalTime() < fspl.StartZeitUTC)
                        if (fspl.MinLieferTerminAuftrag.Date != fspl.StartZeitUTC.ToLocalTime().Date)
                            fehlermeldungen.Add(new LEFagMeldung(LEFagMeldungTyp.SPEDITION_VOR_FERTIGUNGSENDE,
                                LEFfehlermeldungenTyp.PLANUNG_TERMIN, fspl.FertigungsauftragTyp == FertigungsauftragTyp.EIGENFERTIGUNG ? LEFfehlermeldungenPriorität.KRITISCH : LEFfehlermeldungenPriorität.INFO,
                                fspl, Sprachtools.Translate("Übergabe an Spedition {0} nach festgelegtem Liefertermin {1}", fspl.StartZeitUTC.ToLocalTime().ToString(), fspl.MinLieferTerminAuftrag.Date.ToShortDateString()),
                                fspl.RefBez + ", " + fspl.MinLieferTerminKunde));
                }
            }
            // Kalkulation: Plankosten übersteigen erheblich Auftragswert // Nur Fertigungsaufträge
            if (!this.usettings.IsReadOnlyUser && this.usettings.MeldungKostenZuTeuer && form != null)
            {
                SortedList<int, LEFauftragPlanPreis> faAPreis = new SortedList<int, LEFauftragPlanPreis>();
                foreach (KeyValuePair<int, List<LEFzuordnung>> kvp in lefzFertigungsaufträge)
                {
                    if (kvp.Value.Count != 0)
                    {
                        LEFauftragPlanPreis pr = new LEFauftragPlanPreis();
                        // Every assignment of an order is expected to carry the same order price,
                        // so the first one stands for the group.
                        pr.PreisAuftrag = kvp.Value[0].PreisAuftrag;  // muss von allen Ressourcen gleich sein
                        faAPreis.Add(kvp.Key, pr);
                    }
                }

                // Per-minute machine costs cached per start-time key, so LadeEinträge runs once
                // per distinct key.
                SortedList<DateTime, SortedList<int, decimal>> MaschKostenCache = new SortedList<DateTime, SortedList<int, decimal>>();

                decimal tmp0 = 0;
                foreach (KeyValuePair<int, SortedList<DateTime, SortedList<int, LEFobjektKosten>>> kvp4 in LEFzuordnung.SortiereNachFertigungsaufträgen(
                    LEFzuordnung.ZurAuswertungLaden(faAPreis.Keys, form, this.usettings, false, false)))
                {
                    // für jeden Fertigungsauftrag
                    foreach (KeyValuePair<DateTime, SortedList<int, LEFobjektKosten>> kvp3 in kvp4.Value)
                    {
                        // nach Startzeit sortiert
                        foreach (KeyValuePair<int, LEFobjektKosten> kvp2 in kvp3.Value)
                        {
                            // nach LEFmaschineIDs sortiert und die Kosten geordnet nach StartZeit.
                            if (kvp2.Key < 0)
                            {
                                // Fremdleistung hat direkt die EK-Preise als Kosten
                                faAPreis[kvp4.Key].PreisPlan += kvp2.Value.Kosten;
                                continue;
                            }
                            SortedList<int, decimal> MaschKosten;
                            if (!MaschKostenCache.TryGetValue(kvp3.Key, out MaschKosten))
                            {
                                MaschKosten = new SortedList<int, decimal>();
                                foreach (LEFmaschinenMonat lefmm in LEFmaschinenMonat.LadeEinträge(kvp3.Key, 0))
                                {
                                    // Example: 90 per hour gives 1.5 per minute; a 40-minute entry
                                    // then adds 60 to PreisPlan.
                                    MaschKosten.Add(lefmm.LefMaschineID, lefmm.SollKostenProStunde / 60);
                                }
                                MaschKostenCache.Add(kvp3.Key, MaschKosten);
                            }
                            // A machine with no cost entry for that key counts as 0.
                            if (!MaschKosten.TryGetValue(kvp2.Key, out tmp0))
                                tmp0 = 0;

                            faAPreis[kvp4.Key].PreisPlan += tmp0 * kvp2.Value.DauerInMin;
                        }
                    }
                }
                // Plankosten im Verhältnis zu den Kosten des Auftrages
                foreach (KeyValuePair<int, LEFauftragPlanPreis> kvp in faAPreis)
                {
                    // Only orders with a positive plan cost and a positive order price below it,
                    // and a non-empty group, produce a message.
                    if (kvp.Value.PreisPlan > 0 && kvp.Value.PreisAuftrag > 0 &&
                        kvp.Value.PreisAuftrag < kvp.Value.PreisPlan && lefzFertigungsaufträge[kvp.Key].Count != 0)
                    {
                        LEFfehlermeldungenPriorität priorität;
                        string meldung;
                        // Example: an order price of 1000 with a plan of 1600 exceeds 1500 and is
                        // KRITISCH; a plan of 1200 is WARNUNG.
                        if (kvp.Value.PreisAuftrag * 1.5M < kvp.Value.PreisPlan)
                        {
                            priorität = LEFfehlermeldungenPriorität.KRITISCH;
                            meldung = Sprachtools.Translate("Plankosten ({0} {2}) übersteigen Auftragswert ({1} {3}) erheblich.");
                        }
                        else if (kvp.Value.PreisAuftrag < kvp.Value.PreisPlan)
                        {
                            priorität = LEFfehlermeldungenPriorität.WARNUNG;
                            meldung = Sprachtools.Translate("Plankosten ({0} {2}) übersteigen Auftragswert ({1} {3}).");
                        }
                        else
                        {
                            priorität = LEFfehlermeldungenPriorität.INFO;
                            meldung = Sprachtools.Translate("Plankosten ({0} {2}) unterschreiten Auftragswert ({1} {3}) um über 25%.");
                        }
                        fehlermeldungen.Add(new LEFagMeldung(priorität != LEFfehlermeldungenPriorität.INFO ? LEFagMeldungTyp.PLANKOSTEN_UEBERST : LEFagMeldungTyp.PLANKOSTEN_UNTERB,
                            priorität != LEFfehlermeldungenPriorität.INFO ? LEFfehlermeldungenTyp.PLANUNG_KOSTEN : LEFfehlermeldungenTyp.FAKTURIERUNG_PLANKOSTENUNTERB,
                            priorität,
                            lefzFertigungsaufträge[kvp.Key][0], string.Format(meldung, kvp.Value.PreisPlan.ToString("n2"), kvp.Value.PreisAuftrag.ToString("n2"), wk, wk),
                            lefzFertigungsaufträge[kvp.Key][0].FertigungsauftragVolleNummer));
                    }
                }
            }
            return fehlermeldungen;
        }

        #endregion

        #region Painting

        /// <summary>
        /// Disposes the brushes once, then disposes the rows through Clear and marks the collection
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                foreach (Brush b in brushes)
                {
                    b.Dispose();
                }
            }
            Clear();
            disposed = true;
        }

        /// <summary>
        /// Paints the backgrounds. Each section is first filled with its even brush from its start
        /// to the next start (the last one ends at Height), and the free-day columns in the section
        /// get the odd brush. Then every second row gets the odd brush, then lines in the worker
        /// row, and finally the vertical helper lines.
        /// </summary>
        public void PaintMain(Graphics g, int offsetX, int offsetY, int drawWidth, int drawHeight, List<int> hilfslinien, List<KoordinatenFreieTage> lwk)
        {
            Brush b, b2;
            int ypos, hoehe;

            bool islight = true; // wird gleich true, da colorOdd beginnen müssen

            // erstmal die Hintergründe
            for (int i = 0; i < 5 && i < bereicheStartY.Count; i++)
            {
                b = brushes[2 * i];
                b2 = brushes[2 * i + 1];
                ypos = bereicheStartY[i];
                // Example: sections starting at 0, 200 and 240 with Height 400 give heights 200,
                // 40 and 160.
                hoehe = ((i == bereicheStartY.Count - 1) ? Height : bereicheStartY[i + 1]) - ypos;
                // Sections entirely above or below the visible area are skipped.
                if (ypos - offsetY <= drawHeight && (ypos - offsetY) + hoehe >= 0)
                {
                    g.FillRectangle(b, 0, ypos - offsetY, drawWidth, hoehe);
                    foreach (KoordinatenFreieTage kTage in lwk)
                    {
                        g.FillRectangle(b2, kTage.StartX - offsetX, ypos - offsetY, kTage.EndeX - kTage.StartX, hoehe);
                    }
                }
            }

            foreach (ZeichenObjekt z in this)
            {
                // A header forces islight to false, so the row after it toggles to true and is
                // skipped, keeping the even background. The second row is then painted with the
                // odd brush, which matches the even-first colours set in ObjekteNeuEinlesen.
                islight = !islight;

                if (z is ÜberschriftenObjekt)
                {
                    islight = false; // nach überschrift beginnt es mit ODD
                    continue;
                }

                ypos = z.LocationY;
                hoehe = z.GetCurrentHeight();
                // Skips light rows and rows outside the visible vertical range.
                if (islight || ypos - offsetY > drawHeight || (ypos - offsetY) + hoehe < 0) // nur im Sichtbereich + helle Zeilen rauslassen
                    continue;

                if (z is MaschinenObjekt)
                    b = brushes[1];
                else if (z is ArbeitskraftübersichtObjekt)
                    b = brushes[3];
                else if (z is AblageObjekt) //(Lager)
                {
                    // Which Ablage section a row belongs to follows from its LocationY against the
                    // fourth and fifth header starts, so all five headers must be present.
                    if (bereicheStartY.Count > 4 && bereicheStartY[4] <= z.LocationY) // Spedition
                        b = brushes[9];
                    else if (bereicheStartY.Count > 3 && bereicheStartY[3] <= z.LocationY) // Fremdleister
                        b = brushes[7];
                    else // "normale" Ablagen
                        b = brushes[5];
                }
                else continue;

                g.FillRectangle(b, 0, ypos - offsetY, drawWidth, hoehe);
            }

            #region eine Linie, um einen Überhang in Arbeitskraft zu markieren
            if(this.aküo != null)
            {
                // Bottom pixel row of the worker row.
                int endeA = aküo.GetCurrentHeight() + aküo.LocationY - 1;
                int h = istBreit ? 3 : 2;
                // Lines are spaced 8 pixels (wide) or 4 pixels apart, counted upward from the
                // bottom of the worker row.
                int pow = 1 << h;
                while (pow < aküo.GetCurrentHeight())
                {
                    // Every fifth line, at 40 or 20 pixels, uses the brownish pen.
                    g.DrawLine((pow % 5 == 0) ? ZeichenObjekt.penBrownishGray : ZeichenObjekt.penYellowishGray,
                        0, endeA - pow - offsetY, drawWidth, endeA - pow - offsetY);
                    pow += 1 << h;
                }
            }
            #endregion

            // jetzt noch Hilfslinien
            foreach (int x in hilfslinien)
                g.DrawLine(ZeichenObjekt.penGray, x - offsetX, 0, x - offsetX, Math.Min(drawHeight, Y - 1));
        }

        /// <summary>
        /// Each row's overview object draws itself at the row's LocationY.
        /// </summary>
        public void PaintÜbersicht(Graphics g, int offsetY, int drawHeight)
        {
            foreach (ZeichenObjekt z in this)
            {
                z.übersichtObjekt.Draw(g, offsetY, z.LocationY, drawHeight);
            }
        }


        /// <summary>
        /// Hides List.Clear with new, so rows are disposed only when the call goes through this
        /// type; calling Clear through a List&lt;ZeichenObjekt&gt; reference bypasses the disposal.
        /// </summary>
        public new void Clear()
        {
            foreach (ZeichenObjekt z in this)
                z.Dispose();
            base.Clear();
            Y = 0;
        }

        /// <summary>
        /// Recomputes the worker row's planned load from machine-row assignments and hidden
        /// assignments; Ablage rows are not counted. Only entries with positive duration and at
        /// least one worker count. Returns true when the row's height changed, and the caller must
        /// then call BerechneHöhe again.
        /// </summary>
        public bool AktualisiereArbeitsübersicht(ZeichenPanel panel)
        {
            List<LEFzuordnung> l = new List<LEFzuordnung>();

            if (this.aküo != null)
            {
                // nötige Höhe berechnen
                int height = this.aküo.GetHeight(istBreit);

                // Maschinen zuordnungen sammeln
                foreach (ZeichenObjekt z in this)
                {
                    if (z is MaschinenObjekt)
                    {
                        foreach (LEFzuordnung lz in z.Zuordnungen)
                        {
                            if (lz.StartZeitUTC < lz.EndeZeitUTC && lz.AnzahlMitarbeiter > 0)
                                l.Add(lz);
                        }
                    }
                }
                // Ausgeblendete Zuordnungen // werden auch vollzählig mit beachtet
                foreach (LEFzuordnung lz in ausgeblendeteZuordnungen)
                {
                    if (lz.StartZeitUTC < lz.EndeZeitUTC && lz.AnzahlMitarbeiter > 0)
                        l.Add(lz);
                }

                // Übersicht zeichnen
                this.aküo.AkvhPlan = ArbeitskraftVerfügbarkeitHelper.GetIstWerte(l, panel.AnzeigeVonLokal, panel.AnzeigeBisLokal);

                return !(height == this.aküo.GetHeight(istBreit));
            }
            return false;
        }

        public static void ZeichnePfeil(System.Drawing.Graphics g, int x, int y)
        {
            Point p1 = new Point(x, y + 1);
            Point p2 = new Point(x + 1, y + 2);
            g.DrawLine(ZeichenObjekt.penDarkRedThick, p2, new Point(p2.X - 25, p2.Y + 25));
            g.DrawLine(ZeichenObjekt.penDarkRedThick, p2, new Point(p2.X - 20, p2.Y));
            g.DrawLine(ZeichenObjekt.penDarkRedThick, new Point(p2.X, p2.Y - 1), new Point(p2.X, p2.Y + 20));
            g.DrawLine(ZeichenObjekt.penRedThick, p1, new Point(p1.X - 25, p1.Y + 25));
            g.DrawLine(ZeichenObjekt.penRedThick, p1, new Point(p1.X - 20, p1.Y));
            g.DrawLine(ZeichenObjekt.penRedThick, new Point(p1.X, p1.Y - 1), new Point(p1.X, p1.Y + 20));
        }

        #endregion

    }
}
