/*
 * Builds read-only display rows for the scheduling assignments of a document or a production
 * order. Both factory methods load every storage location up front to look up names, and they
 * collect machine ids. They then load those machines in one batch and fill in the names. GetInfo
 * can also add operation positions that have no assignment yet, read from the database. Fields
 * left unfilled keep their defaults, such as -1 minutes and DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	public class LEFfertigungsauftragInfo
	{
		/// <summary>
		/// Instances come only from the factory methods below.
		/// </summary>
		private LEFfertigungsauftragInfo()
		{}

        /// <summary>
        /// Returns rows only for assignments placed on a machine or in storage; unplaced
        /// assignments are dropped.
        /// </summary>
        public static List<LEFfertigungsauftragInfo> GetInfoBeleg(int belegID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            List<LEFfertigungsauftragInfo> res = new List<LEFfertigungsauftragInfo>();
            List<int> maschIDs = new List<int>();

            LEFablageCollection ablagen = new LEFablageCollection();
            // All storage entries are loaded once so each name lookup below is a scan in memory.
            ablagen.LadeEinträge();

            foreach (LEFzuordnung z in LEFzuordnung.LadeEinträgeBeleg(belegID, null, faGetter, nutzerEinstellungen, false))
            {
                LEFfertigungsauftragInfo info = new LEFfertigungsauftragInfo();
                if (z.LefMaschineID > 0 || z.LefAblageID > 0)
                {
                    // Stored times are UTC and converted to local time for display.
                    info.start = z.StartZeitUTC.ToLocalTime();
                    info.ende = z.EndeZeitUTC.ToLocalTime();
                    res.Add(info);

                    info.fapNummer = z.PositionAGinFA;
                    info.agBezeichnung = z.BezeichnungArbeitsgang;
                    info.agTyp = z.BearbTypToString;

                    if (z.LefMaschineID > 0)
                    {
                        maschIDs.Add(z.LefMaschineID);
                        info.lefMaschID = z.LefMaschineID;
                    }
                    else if (z.LefAblageID != 0)
                    {
                        // Linear scan by id; the name stays empty when no entry matches.
                        foreach (LEFablage ablage in ablagen)
                        {
                            if (ablage.ID == z.LefAblageID)
                            {
                                info.zuordnungBezeichnung = ablage.Bezeichnung;
                                break;
                            }
                        }
                    }

                    info.zuordnungsTyp = ZuordnungTyp2String(z.LEFzuordnungTyp);

                    info.bruttoMinuten = z.BruttoMinuten;
                    info.nettoMinuten = z.NettoMinuten;
                    info.anzahlAK = z.AnzahlMitarbeiter;

                    info.lefzBezeichnung = z.Bezeichnung;

                    info.lefZuordnung = z;
                }
            }

            // Machines are loaded in one call for all collected ids, then matched per row by a
            // linear scan.
            if (maschIDs.Count > 0)
            {
                LEFmaschineCollection masch = new LEFmaschineCollection();
                masch.LadeEinträge(maschIDs);
                foreach (LEFfertigungsauftragInfo info in res)
                {
                    if (info.lefMaschID != 0)
                    {
                        foreach (LEFmaschine m in masch)
                        {
                            if (m.ID == info.lefMaschID)
                            {
                                info.zuordnungBezeichnung = m.MaschBez;
                                break;
                            }
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns one row per assignment of the order. With nurEingeplant true, unplaced
        /// assignments are skipped. With false, they are kept with default times, and order
        /// positions without any assignment are added as well.
        /// </summary>
        public static List<LEFfertigungsauftragInfo> GetInfo(int faid, IFertigungsauftragGetter faGetter, bool nurEingeplant, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            List<LEFfertigungsauftragInfo> res = new List<LEFfertigungsauftragInfo>();
            List<int> maschIDs = new List<int>();

            LEFablageCollection ablagen = new LEFablageCollection();
            ablagen.LadeEinträge();

            foreach (LEFzuordnung z in LEFzuordnung.LadeEinträgeFA(faid, null, faGetter, nutzerEinstellungen, false))
            {
                LEFfertigungsauftragInfo info = new LEFfertigungsauftragInfo();
                // Only placed assignments get times; unplaced ones keep DateTime.MinValue.
                if (z.LefMaschineID > 0 || z.LefAblageID > 0)
                {
                    info.start = z.StartZeitUTC.ToLocalTime();
                    info.ende = z.EndeZeitUTC.ToLocalTime();
                }
                else
                {
                    if (nurEingeplant == true)
                        continue;
                }

                res.Add(info);

                info.fapNummer = z.PositionAGinFA;
                info.agBezeichnung = z.BezeichnungArbeitsgang;
                info.agTyp = z.BearbTypToString;

                if (z.LefMaschineID > 0)
                {
                    maschIDs.Add(z.LefMaschineID);
                    info.lefMaschID = z.LefMaschineID;
                }
                else if (z.LefAblageID != 0)
                {
                    foreach (LEFablage ablage in ablagen)
                    {
                        if (ablage.ID == z.LefAblageID)
                        {
                            info.zuordnungBezeichnung = ablage.Bezeichnung;
                            break;
                        }
                    }
                }

                info.zuordnungsTyp = ZuordnungTyp2String(z.LEFzuordnungTyp);

                info.bruttoMinuten = z.BruttoMinuten;
                info.nettoMinuten = z.NettoMinuten;
                info.anzahlAK = z.AnzahlMitarbeiter;

                info.lefzBezeichnung = z.Bezeichnung;

                info.lefZuordnung = z;
            }

            if (maschIDs.Count > 0)
            {
                LEFmaschineCollection masch = new LEFmaschineCollection();
                masch.LadeEinträge(maschIDs);
                foreach (LEFfertigungsauftragInfo info in res)
                {
                    if (info.lefMaschID != 0)
                    {
                        foreach (LEFmaschine m in masch)
                        {
                            if(m.ID == info.lefMaschID)
                            {
                                info.zuordnungBezeichnung = m.MaschBez;
                                break;
                            }
                        }
                    }
                }
            }

            // The query reads the order's undeleted positions of type 1 together with their
            // operation and technology position.
            if (nurEingeplant == false)
            {
                string sql = "SELECT fap.apositionsnummer, ag.abezeichnung, tp.bcaneigen" +
                    " FROM fertigungsauftragsposition fap" +
                    " JOIN arbeitsgang ag ON fap.auftragid=" + faid.ToString() + " AND fap.etyp=1 AND fap.komponentenid=ag.arbeitsgangid" +
                    " AND fap.fapgeloeschtid IS NULL" +
                    " JOIN techposition tp ON fap.techposid = tp.positionid";

                using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                {
                    while (dr.Read())
                    {
                        bool found = false;
                        foreach (LEFfertigungsauftragInfo info in res)
                        {
                            // A position already covered by an assignment row is matched by
                            // position number and not added again.
                            if (info.fapNummer == dr.GetString("apositionsnummer"))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found == false)
                        {
                            // These rows have no assignment, so minutes, worker count and the
                            // assignment object keep their defaults.
                            LEFfertigungsauftragInfo info = new LEFfertigungsauftragInfo();
                            res.Add(info);

                            info.fapNummer = dr.GetString("apositionsnummer");
                            info.agBezeichnung = dr.GetString("abezeichnung");
                            // The own-work flag of the technology position decides the translated
                            // type text.
                            info.agTyp = dr.GetInt16("bcaneigen") == 1 ? Sprachtools.Translate("Eigenleistung") : Sprachtools.Translate("Fremdleistung");
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Any type not listed, including values outside the named cases, maps to "Liste".
        /// </summary>
        private static string ZuordnungTyp2String(LEFzuordnungTyp typ)
        {
            switch (typ)
            {
                case LEFzuordnungTyp.MASCHINE:
                    return Sprachtools.Translate("Maschine");
                case LEFzuordnungTyp.LAGER:
                    return Sprachtools.Translate("Ablage");
                case LEFzuordnungTyp.FREMDLEISTER:
                    return Sprachtools.Translate("Fremdleister");
                case LEFzuordnungTyp.SPEDITION:
                    return Sprachtools.Translate("Spedition");
                default:
                    return Sprachtools.Translate("Liste");
            }
        }

        public string FapNummer
        {
            get { return fapNummer; }
        }

        public string AgBezeichnung
        {
            get { return agBezeichnung; }
        }

        public string AgTyp
        {
            get { return agTyp; }
        }

        public string ZuordnungBezeichnung
        {
            get { return zuordnungBezeichnung; }
        }

        public string ZuordnungsTyp
        {
            get { return zuordnungsTyp; }
        }

        public DateTime Start
        {
            get { return start; }
        }

        public DateTime Ende
        {
            get { return ende; }
        }

        public int BruttoMinuten
        {
            get { return bruttoMinuten; }
        }

        public int NettoMinuten
        {
            get { return nettoMinuten; }
        }

        public int AnzahlAK
        {
            get { return anzahlAK; }
        }

        public string LefzBezeichnung
        {
            get { return lefzBezeichnung; }
        }

        public LEFzuordnung LefZuordnung
        {
            get { return lefZuordnung; }
        }

        /// <summary>
        /// Defaults for rows that are never filled: -1 means no minutes or worker count was set,
        /// and 0 for lefMaschID means no machine to look up.
        /// </summary>
        private string fapNummer = "0";
        private string agBezeichnung = "";
        private string agTyp = "";
        private string zuordnungBezeichnung = "";
        /// <summary>
        /// Translated once for each new instance, when it is constructed.
        /// </summary>
        private string zuordnungsTyp = Sprachtools.Translate("keine");
        private DateTime start = DateTime.MinValue;
        private DateTime ende = DateTime.MinValue;
        private int bruttoMinuten = -1;
        private int nettoMinuten = -1;
        private int anzahlAK = -1;
        private string lefzBezeichnung = "";
        private int lefMaschID = 0;
        private LEFzuordnung lefZuordnung = null;
    }
}
