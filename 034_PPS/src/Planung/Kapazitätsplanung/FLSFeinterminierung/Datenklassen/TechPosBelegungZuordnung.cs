/*
 * Groups fine-scheduling assignments by processing type (setup or run-through) and keys them by
 * technology position ID. For each type it keeps two maps: position ID to its distinct resource
 * header IDs, and position ID to the first assignment seen. The constructors fill both maps.
 * SetTechposResHeader and RemoveTechposResHeaders change only the header ID maps. The getters read
 * the maps and return null for unknown positions, and GetStartFrühesteRessourcenBelegung scans the
 * stored assignments of both types for the earliest start.
 */
using System;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    /// <summary>
    /// Klasse zum Zusammenstallen der Resource-Header des Fertigungsauftrags für den Ressourcenanlegemanager
    /// </summary>
    public class TechPosBelegungZuordnung
    {

        /// <summary>
        /// Setup position ID mapped to the resource header IDs assigned to it, kept without
        /// duplicates.
        /// </summary>
        private Dictionary<int, List<int>> ht_techPosRüst;
        /// <summary>
        /// Run-through counterpart of the setup header ID map.
        /// </summary>
        private Dictionary<int, List<int>> ht_techPosBearb;
        /// <summary>
        /// Setup position ID mapped to the first assignment added for it; later assignments with
        /// the same key are not stored.
        /// </summary>
        private Dictionary<int, feinzuordnung> ht_rbTechPosRüst;
        private Dictionary<int, feinzuordnung> ht_rbTechPosBearb;
        /// <summary>
        /// Set from the BgColor of the last assignment passed to a constructor, whatever its
        /// processing type; stays white for an empty list.
        /// </summary>
        public Color Farbe = Color.White;
                    
        public TechPosBelegungZuordnung()
        {
            this.ht_techPosRüst = new Dictionary<int, List<int>>();
            this.ht_techPosBearb = new Dictionary<int, List<int>>();
            this.ht_rbTechPosRüst = new Dictionary<int, feinzuordnung>();
            this.ht_rbTechPosBearb = new Dictionary<int, feinzuordnung>();
        }

        public TechPosBelegungZuordnung(List<feinzuordnung> feinzuordnungen)
            : this()
        {
            foreach (feinzuordnung feinz in feinzuordnungen)
            {
                this.Farbe = feinz.Ressourcenbelegung.BgColor;
                // Assignments whose type is neither Rüsten nor Durchlauf only change Farbe and are
                // otherwise dropped.
                if (feinz.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Rüsten)
                {
                    this.AddToDictionary(feinz, ht_techPosRüst, ht_rbTechPosRüst);
                }
                else if (feinz.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Durchlauf)
                {
                    this.AddToDictionary(feinz, ht_techPosBearb, ht_rbTechPosBearb);
                }
            }
        }

        public TechPosBelegungZuordnung(feinzuordnung fz)
            : this()
        {
            this.Farbe = fz.Ressourcenbelegung.BgColor;
            if (fz.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Rüsten)
            {
                this.AddToDictionary(fz, ht_techPosRüst, ht_rbTechPosRüst);
            }
            else if (fz.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Durchlauf)
            {
                this.AddToDictionary(fz, ht_techPosBearb, ht_rbTechPosBearb);
            }
        }

        /// <summary>
        /// Methode setzt eine Zuordnung von Ressournenheader und techpos
        /// </summary>
        public void SetTechposResHeader(int techPosID, int resHeaderID, Bearbeitungstyp bearbTyp)
        {
            // Every type other than Durchlauf, not just Rüsten, goes to the setup map here,
            // whereas the constructors ignore such types.
            Dictionary<int, List<int>> htTechPos = bearbTyp == Bearbeitungstyp.Durchlauf ? ht_techPosBearb : ht_techPosRüst;
            
            List<int> ressourcenHeaderIDs = null;
            if (!htTechPos.ContainsKey(techPosID))
            {
                ressourcenHeaderIDs = new List<int>();
                htTechPos.Add(techPosID, ressourcenHeaderIDs);
            }
            else
            {
                ressourcenHeaderIDs = htTechPos[techPosID];
            }

            // Duplicates are skipped, so repeating a call with the same IDs leaves a single entry.
            if (!ressourcenHeaderIDs.Contains(resHeaderID))
            {
                ressourcenHeaderIDs.Add(resHeaderID);
            }
        }

        /// <summary>
        /// Methode die die zugeordneten Ressourcenheader löscht
        /// </summary>
        public void RemoveTechposResHeaders(int techPosID, Bearbeitungstyp bearbTyp)
        {
            Dictionary<int, List<int>> htTechPos = bearbTyp == Bearbeitungstyp.Durchlauf ? ht_techPosBearb : ht_techPosRüst;

            // Only the header ID list is removed; the stored assignment for this position remains,
            // so RessourcenbelegungRüsten or RessourcenbelegungDurchlauf still return it.
            if (htTechPos.ContainsKey(techPosID))
            {
                htTechPos.Remove(techPosID);
            }
        }

        private void AddToDictionary(feinzuordnung fz, Dictionary<int, List<int>> ht, Dictionary<int, feinzuordnung> htRBs)
        {
            List<int> resHeaders = null;
            // The key is the FapAgID of the resource booking, which the getters look up as the
            // technology position ID.
            if (!ht.ContainsKey(fz.Ressourcenbelegung.FapAgID))
            {
                resHeaders = new List<int>();
                ht.Add(fz.Ressourcenbelegung.FapAgID, resHeaders); 
            }
            else
            {
                resHeaders = ht[fz.Ressourcenbelegung.FapAgID];
            }

            if (!resHeaders.Contains(fz.RessourcenheaderID))
            {
                resHeaders.Add(fz.RessourcenheaderID);
            }

            // First assignment per position wins; a later one with the same FapAgID only
            // contributes its header ID above.
            if (!htRBs.ContainsKey(fz.Ressourcenbelegung.FapAgID))
            {
                htRBs.Add(fz.Ressourcenbelegung.FapAgID, fz); 
            }
        }

        public List<int> RessourcenHeaderIDsRüsten(int techPosID)
        {
            // Returns the stored list object itself, so changes made by the caller alter this
            // object's state.
            if (this.ht_techPosRüst.ContainsKey(techPosID))
            {
                return this.ht_techPosRüst[techPosID];
            }
            return null;
        }

        public List<int> RessourcenHeaderIDsDurchlauf(int techPosID)
        {
            if (this.ht_techPosBearb.ContainsKey(techPosID))
            {
                return this.ht_techPosBearb[techPosID];
            }
            return null;
        }

        public feinzuordnung RessourcenbelegungRüsten(int techPosID)
        {
            if (this.ht_rbTechPosRüst.ContainsKey(techPosID))
            {
                return this.ht_rbTechPosRüst[techPosID];
            }
            return null;
        }

        public feinzuordnung RessourcenbelegungDurchlauf(int techPosID)
        {
            if (this.ht_rbTechPosBearb.ContainsKey(techPosID))
            {
                return this.ht_rbTechPosBearb[techPosID];
            }
            return null;
        }

        /// <summary>
        /// die Methode holt von allen Resourcenbelegungen des zugehörigen Vorgangs die Startzeit der eingeplanten Resourcenbelegungen
        /// </summary>
        public DateTime GetStartFrühesteRessourcenBelegung()
        {
            // Returned unchanged when neither map holds an assignment with a usable start time.
            DateTime tempStartVorgang = DateTime.MaxValue;
            DateTime tempStart = DateTime.MinValue;
            // tempStart2 is never reassigned, so the comparison excludes assignments whose
            // StartZeit is DateTime.MinValue. Example: starts of 08:00, MinValue and 07:30 yield
            // 07:30.
            DateTime tempStart2 = DateTime.MinValue;

            foreach (KeyValuePair<int, feinzuordnung> ht_kv in this.ht_rbTechPosRüst)
            {
                tempStart = ht_kv.Value.StartZeit;
                if (tempStart != tempStart2 && tempStart < tempStartVorgang)
                {
                    tempStartVorgang = tempStart;
                }
            }

            // Run-through starts are compared against the minimum already found among setup
            // starts, so the result is the earliest across both types.
            foreach (KeyValuePair<int, feinzuordnung> ht_kv in this.ht_rbTechPosBearb)
            {
                tempStart = ht_kv.Value.StartZeit;
                if (tempStart != tempStart2 && tempStart < tempStartVorgang)
                {
                    tempStartVorgang = tempStart;
                }
            }
            return tempStartVorgang;
        }

    }
}
