/*
 * Adds more members to the document article position: forcing its stock-in and set-up sheet flags,
 * finding linked raw-material surcharge positions and the main position of a follow article, and
 * working out quantity limits. The quantity methods read the position's own fields, or aggregate
 * bestellungartikelpositionen rows through dbConn, keyed by this position's ID or its
 * predecessor's.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using Folgeverarbeitung = WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
// ReSharper disable SuggestBaseTypeForParameter

namespace WaWi.Belege.Base
{
    public partial class BasisArtikelPosition
    {
        internal void Force_ELRS(Boolean EL, Boolean RS)
        {
            einlagerungErzeugen = EL;
            rüstscheinErzeugen = RS;
        }

        /// <summary>
        /// A raw-material surcharge position itself always gets an empty list. Otherwise, surcharge
        /// positions of the same document are returned when their predecessor, parent or
        /// follow-processing predecessor ID equals this ID.
        /// </summary>
        public List<BasisArtikelPosition> GetFolgeverarbeitungsPositionen()
        {
            var fvl = new List<BasisArtikelPosition>();
            if (folgeverarbeitungsTyp == Folgeverarbeitung.FolgeverarbeitungsTyp.Rohstoffaufpreis) return fvl;
            foreach (var ap in beleg.ArtikelPositionen)
                if (ap is BasisArtikelPosition basisPos
                    && basisPos.folgeverarbeitungsTyp == Folgeverarbeitung.FolgeverarbeitungsTyp.Rohstoffaufpreis
                    && (basisPos.vorgängerPositionID == id || basisPos.folgeverarbeitungsParentID == id || basisPos.vorgaengerFolgeVerarbeitungsID == id))
                    fvl.Add(basisPos);
            return fvl;
        }

        /// <summary>
        /// Uses only the first assignment row and looks for its main position among the document's
        /// positions. On a match, it sets isFolgeArtikelPosition and returns whether eParam is 1,
        /// also stored in IsFolgeArtikelPositionAktiv. With no row or no match it returns false and
        /// leaves HauptartikelPosition unchanged.
        /// </summary>
        public bool GetHauptartikelpositionZuFolgeartikelPosition(ref IArtikelPosition HauptartikelPosition)
        {
            isFolgeArtikelPosition = false;

            using (DataReaderEx dataRead = dbConn.getResultReaderEx("SELECT DISTINCT BestellPosID,eParam FROM folgeartikelbelegzuordnung WHERE FolgeartikelPosID=" + id))
            {
                if (dataRead.Read())
                {
                    Int32 BestellbelegID = dataRead.GetInt32("BestellPosID");
                    foreach (IPosition position in beleg.Positionen)
                    {
                        if (position is IArtikelPosition && BestellbelegID == position.ID)
                        {
                            HauptartikelPosition = position as IArtikelPosition;
                            isFolgeArtikelPosition = true;
                            return IsFolgeArtikelPositionAktiv = dataRead.GetInt16("eParam") == 1 ? true : false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Ermittelt die maximal mögliche Menge bei der Berücksichtigung eines Objektes kaufmännsicher auf allen Ebenen der Umrechnung.
        /// </summary>
        public decimal GetMaximaleObjektMengeUmrechnung()
        {
            // Without the sales unit selected, the quantity is converted to stock units by the
            // factor; for example, 2.5 × 2 gives 5. Serial-number positions round to whole units
            // (decimal Math.Round rounds halves to even), all others to the configured decimals.
            var m = bVerkaufseinheitAusgewählt ? Menge : Menge * FaktorEkZuLagerZurBerechnung;
            m = PositionsToolkit.RundungsMengeEkZuLagerKorrigiert(this, m);
            if (SerialBehandlung != WaWi.Belege.Serials.SerialBehandlung.Keine)
                return Math.Round(m);
            return Math.Round(m, einr.MengenangabenNKS);
        }

        /// <summary>
        /// The reference row is this position on call-off documents and its predecessor otherwise.
        /// The return value is the reference row's absolute quantity with a sign applied.
        /// AbrufIstMenge sums the other rows linked to it. Type 0 counts only rows without a
        /// follow-processing type, and type 3 counts all of them. Other types, or no result row,
        /// give zero for both.
        /// </summary>
        public decimal GetMaximusAbrufus(out decimal AbrufIstMenge)
        {
            string strSql;
            switch (folgeverarbeitungsTyp.ID)
            {
                case 0:
                    strSql =
                        $"SELECT MAX(IF(BestellungartikelpositionenID={(WindowsControlLibrary.Belege.BelegTypen.IsAbrufbeleg(beleg.BelegTyp) ? this.id : this.vorgängerPositionID)},ABS(fpMenge),0))*SIGN(fpMenge) AS fpMaxAbrufMenge, SUM(IF(BestellungartikelpositionenID={(WindowsControlLibrary.Belege.BelegTypen.IsAbrufbeleg(beleg.BelegTyp) ? this.id : this.vorgängerPositionID)},0,fpMenge)) AS fpAbrufIstMenge FROM bestellungartikelpositionen WHERE {(WindowsControlLibrary.Belege.BelegTypen.IsAbrufbeleg(beleg.BelegTyp) ? this.id : this.vorgängerPositionID)} IN(VorgaengerartikelpositionenID,BestellungartikelpositionenID) AND IFNULL(eFolgeverarbeitungsTyp,0)=0";
                    break;
                case 3:
                    strSql =
                        $"SELECT MAX(IF(BestellungartikelpositionenID={(WindowsControlLibrary.Belege.BelegTypen.IsAbrufbeleg(beleg.BelegTyp) ? this.id : this.vorgängerPositionID)},ABS(fpMenge),0))*SIGN(fpMenge) AS fpMaxAbrufMenge, SUM(IF(BestellungartikelpositionenID={(WindowsControlLibrary.Belege.BelegTypen.IsAbrufbeleg(beleg.BelegTyp) ? this.id : this.vorgängerPositionID)} AND eFolgeverarbeitungsTyp=3,0,fpMenge)) AS fpAbrufIstMenge FROM bestellungartikelpositionen WHERE {(WindowsControlLibrary.Belege.BelegTypen.IsAbrufbeleg(beleg.BelegTyp) ? this.id : this.vorgängerPositionID)} IN(VorgaengerartikelpositionenID,BestellungartikelpositionenID)";
                    break;
                default:
                    Trace.WriteLine("Achtung! Der Typ " + folgeverarbeitungsTyp.Bezeichnung + " wird noch nicht berücksichtigt, Fragen bitte an torderio richten.");
                    AbrufIstMenge = default(Decimal);
                    return Decimal.Zero;
            }
            using (var dataRead = dbConn.getResultReaderEx(strSql))
            {
                if (dataRead.Read())
                {
                    AbrufIstMenge = dataRead.GetNullsafeDecimal("fpAbrufIstMenge");

                    return dataRead.GetNullsafeDecimal("fpMaxAbrufMenge");
                }
            }
            AbrufIstMenge = default(Decimal);

            return Decimal.Zero;
        }

        /// <summary>
        /// function wrapper.
        /// </summary>
        public Decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ)
        {
            // Passes false and true as the defaults for the two further parameters.
            return GetMaxLieferMenge(Typ, false, true);
        }

    }
}
