using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
    /// <summary>
    /// Ordnet einer TechPos (im Wert der Dictionaries, da die TechPosID dort utnerschiedlich viele male mehrfach vorkommen kann.
    /// </summary>
    public class TechPosRessourcenBelegungZuordnung
    {
        /// <summary>
        /// Maps a TechPosID to the resource header IDs it occupies during setup; each list holds
        /// every ID at most once.
        /// </summary>
        Dictionary<int, List<int>> ht_techPosRüst = null;
        Dictionary<int, List<int>> ht_techPosBearb = null;
        /// <summary>
        /// Only the first occupation seen per TechPosID is kept here; later ones for the same
        /// TechPosID still add their resources to the ID lists but are not stored.
        /// </summary>
        Dictionary<int, Ressourcenbelegung> ht_rbTechPosRüst = null;
        Dictionary<int, Ressourcenbelegung> ht_rbTechPosBearb = null;

        /// <summary>
        /// Stays white until an occupation is added; with several occupations the last one's colour
        /// wins.
        /// </summary>
        public Color Farbe = Color.White;

        #region " Public Methoden "
        public TechPosRessourcenBelegungZuordnung()
        {
            //alle Dictionarys neu

            ht_techPosRüst = new Dictionary<int, List<int>>();
            ht_techPosBearb = new Dictionary<int, List<int>>();

            ht_rbTechPosRüst = new Dictionary<int, Ressourcenbelegung>();
            ht_rbTechPosBearb = new Dictionary<int, Ressourcenbelegung>();
        }

        public TechPosRessourcenBelegungZuordnung(ArrayList ressourcenbelegungen)
            : this()
        {
            // Occupations whose type is neither Rüsten nor Durchlauf are skipped, apart from still
            // setting the colour.
            foreach (Ressourcenbelegung rb in ressourcenbelegungen)
            {
                Farbe = rb.Farbe;
                if (rb.BearbeitungsTyp == Bearbeitungstyp.Rüst)
                    AddToDictionary(rb, ht_techPosRüst, ht_rbTechPosRüst);
                else if (rb.BearbeitungsTyp == Bearbeitungstyp.Durchlauf)
                    AddToDictionary(rb, ht_techPosBearb, ht_rbTechPosBearb);
            }
        }

        public TechPosRessourcenBelegungZuordnung(Ressourcenbelegung rb)
            : this()
        {
            Farbe = rb.Farbe;
            if (rb.BearbeitungsTyp == Bearbeitungstyp.Rüst)
                AddToDictionary(rb, ht_techPosRüst, ht_rbTechPosRüst);
            else if (rb.BearbeitungsTyp == Bearbeitungstyp.Durchlauf)
                AddToDictionary(rb, ht_techPosBearb, ht_rbTechPosBearb);
        }


        /// <summary>
        /// Der TechPosID den Eintrag im ResHeader zuordnen einer Liste
        /// </summary>
        /// <param name="resHeaderID"> z. B. 123456 </param>
        /// <param name="bearbTyp"> z. B. Rüsten/Durchlauf </param>
        public void SetTechposResHeader(int techPosID, int resHeaderID, Bearbeitungstyp bearbTyp)
        {
            Dictionary<int, List<int>> dict;
            // Every type other than Durchlauf, not only Rüsten, is filed under setup.
            if (bearbTyp == Bearbeitungstyp.Durchlauf)
                dict = ht_techPosBearb;
            else
                dict = ht_techPosRüst;

            List<int> lRessourceen;
            if (!dict.ContainsKey(techPosID))
            {
                lRessourceen = new List<int>();
                dict.Add(techPosID, lRessourceen);
            }
            else
                lRessourceen = dict[techPosID];
            
            // Keeps the list free of duplicates, so calling this twice with the same IDs changes
            // nothing.
            if (!lRessourceen.Contains(resHeaderID))
                lRessourceen.Add(resHeaderID);
        }

        public void RemoveTechposResHeaders(int techPosID, Bearbeitungstyp bearbTyp)
        {
            Dictionary<int, List<int>> dict;
            if (bearbTyp == Bearbeitungstyp.Durchlauf)
                dict = ht_techPosBearb;
            else
                dict = ht_techPosRüst;

            // Only drops the ID list; the stored occupation for this TechPosID stays and is still
            // used by GetStartFrühesteRessourcenBelegung.
            if (dict.ContainsKey(techPosID))
                dict.Remove(techPosID);
        }

        #endregion

        #region " Private Methoden "

        /// <summary>
        /// Hilfsfunktion zum hinzufügen der HT einer RB
        /// </summary>
        private void AddToDictionary(Ressourcenbelegung rb, Dictionary<int, List<int>> dict, Dictionary<int, Ressourcenbelegung> dictRBs)
        {
            List<int> lRessourceen;
            if (!dict.ContainsKey(rb.TechPosID))
            {
                //noch nicht vorhanden => anlegen
                lRessourceen = new List<int>();
                dict.Add(rb.TechPosID, lRessourceen);
            }
            else
                lRessourceen = dict[rb.TechPosID];

            //die Ressourcen der RB hinzufügen.
            foreach (int i in rb.InvolvedRessourcen)
            {
                // Contains is a linear scan, which is acceptable because the lists hold a handful
                // of resources.
                if (!lRessourceen.Contains(i))
                    lRessourceen.Add(i);
            }

            //Jetzt noch die RB hinzufügen, damit wir im SPZ die schwammigen Zeitgrenzen (Rest von STück oder graue Fläche) nachträglich korrigieren können
            if (!dictRBs.ContainsKey(rb.TechPosID))
                dictRBs.Add(rb.TechPosID, rb);
        }
        #endregion

        /// <summary>
        /// Returns the live list, so changes by the caller alter this mapping; null when the
        /// TechPosID has no setup entry.
        /// </summary>
        public List<int> RessourcenHeaderIDsRüsten(int techPosID)
        {
            if (!ht_techPosRüst.ContainsKey(techPosID)) return null;
            return ht_techPosRüst[techPosID];
        }

        public List<int> RessourcenHeaderIDsDurchlauf(int techPosID)
        {
            if (!ht_techPosBearb.ContainsKey(techPosID)) return null;
            return ht_techPosBearb[techPosID];
        }

        #region " Ressourcenbelegung "
        /// <summary>
        /// Wird für den Aufbau des SPZ benötigt, damit die Belegung richtig auf die Zeiten (graue Flächen, Rest von Stück) aufgezogen werden kann
        /// </summary>
        public Ressourcenbelegung RessourcenbelegungRüsten(int techPosID)
        {
            if (!ht_rbTechPosRüst.ContainsKey(techPosID)) return null;
            return ht_rbTechPosRüst[techPosID];
        }

        /// <summary>
        /// Wird für den Aufbau des SPZ benötigt, damit die Belegung richtig auf die Zeiten (graue Flächen, Rest von Stück) aufgezogen werden kann
        /// </summary>
        public Ressourcenbelegung RessourcenbelegungDurchlauf(int techPosID)
        {
            if (!ht_rbTechPosBearb.ContainsKey(techPosID)) return null;
            return ht_rbTechPosBearb[techPosID];
        }

        /// <summary>
        /// Earliest DateVon over the stored setup and processing occupations. Occupations with
        /// DateVon at DateTime.MinValue count as unset and are ignored; if none is set, or there
        /// are none, DateTime.MaxValue is returned.
        /// </summary>
        public DateTime GetStartFrühesteRessourcenBelegung()
        {
            DateTime früh = DateTime.MaxValue;
            DateTime dt = DateTime.MinValue;
            DateTime def = DateTime.MinValue;

            foreach (KeyValuePair<int, Ressourcenbelegung> kvp in ht_rbTechPosRüst)
            {
                dt = kvp.Value.DateVon;
                if (dt != def)
                {
                    if (dt < früh)
                        früh = dt;
                }

            }
            foreach (KeyValuePair<int, Ressourcenbelegung> kvp in ht_rbTechPosBearb)
            {
                dt = kvp.Value.DateVon;
                if (dt != def)
                {
                    if (dt < früh)
                        früh = dt;
                }
            }
            return früh;
        }
        #endregion
    }
}
