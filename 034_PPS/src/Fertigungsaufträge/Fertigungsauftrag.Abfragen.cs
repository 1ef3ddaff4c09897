using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.AccessControl;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;

using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;

using PPS;
using PPS.Einrichtung;
using PPS.Planung;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Enum;


namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag : ILockableDatensatz, IFertigungsauftrag
	{
        /// <summary>
        /// Hole die Volle Fertigungsauftragsnummer(*IA* 123)
        /// </summary>
        /// <param name="FaID">ID der Aktuellen Auftragsposition</param>
        /// <returns></returns>
        public string GetHauptFEAVolleNummer(int FaID)
        {
            //ID der Aktuellen Auftragsposition
            string HauptID = "";
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT root,eArt,aAuftragNummer FROM fertigungsauftrag WHERE AuftragID=" + FaID))
            {
                while (reader.Read())
                {
                    // The parameter is reused to hold the parent order; a valid root means this is
                    // a sub-order, so the search continues upward until an order with no root is
                    // reached.
                    FaID = reader.GetNullsafeInt("root");
                    if (DatensatzToolkit.IsValidID(FaID))
                    {
                        //Rekursion
                        HauptID = GetHauptFEAVolleNummer(FaID);

                    }
                    else
                    {
                        // Only the top order yields the number, built as type abbreviation, a
                        // space and the order number.
                        HauptID = FertigungsauftragArt.GetByID(reader.GetInt32("eArt")).Kürzel + " " + reader.GetString("aAuftragNummer");
                    }
                }
            }
            
            // Returns an empty string when the ID is not found.
            return HauptID;
        }

        /// <summary>
        /// Einträge der Tabelle fertigungsauftragHistory unter historyName, History aller FAP
        /// unter historyNameFAP.
        /// </summary>
        /// <returns>Tabelle historyName, History aller FAP unter historyNameFAP.</returns>
        public ArrayList GetHistory()
        {
            ArrayList results = new ArrayList();
            foreach (FertigungsauftragPosition fap in GetDirekteAGPositionen())
                results.AddRange(fap.History);

            return results;
        }

        /// <summary>
        /// Einträge der Tabelle fertigungsauftragHistory unter historyName, History aller FAP
        /// unter historyNameFAP die der aktuelle Nutzer erstellt hat.
        /// </summary>
        /// <param name="Bde">Bestimmt ob BDE-Einträge zurückgegeben werden. </param>
        /// <returns>Tabelle historyName, History aller FAP unter historyNameFAP.</returns>
        private ArrayList GetHistory(bool Bde)
        {
            ArrayList results = new ArrayList();
            foreach (FertigungsauftragPosition fap in GetAllePositionen())
                results.AddRange(fap.History);

            // Iterates backwards so RemoveAt does not shift entries not yet checked.
            for (int i = results.Count - 1; i >= 0; i--)
            {
                // Keeps only entries whose BDE flag matches the requested one, so
                // GetHistoryNurAuto and GetHistoryNurBDE return disjoint sets.
                if (((FertigungsauftragHistory)results[i]).BDEEingabe != Bde)
                {
                    results.RemoveAt(i);
                }
            }

            return results;
        }

        /// <summary>
        /// Holt die Historyeinträge von Operationen (Arbeitsgängen, Material, etc.) die in diesem FA gestrichen wurden
        /// </summary>
        /// <returns>Liste von FAP-History</returns>
        public ArrayList GetHistoryGelöschteAG()
        {
            ArrayList results = new ArrayList();
            foreach (FertigungsauftragPosition fap in GetGelöschteAGPositionen())
                results.AddRange(fap.History);

            return results;
        }

        public ArrayList GetHistoryNurAuto()
        {
            return GetHistory(false);
        }

        public ArrayList GetHistoryNurBDE()
        {
            return GetHistory(true);
        }

        /// <summary>
        /// Holt die ID(s) der Kunden, deren Bedarfe dieser Fertigungsauftrag ausgelöst hat 
        /// </summary>
        /// <returns></returns>
        public int[] GetKundenIDs()
        {
            //nach Doppelten werden wir filtern
            List<int> rval = new List<int>();
            foreach (BelegZuordnung bz in this.BelegZuordnungCollection)
            {
                // Customers linked both to this order and to its root order are listed once.
                if (!rval.Contains(bz.KundenID))
                    rval.Add(bz.KundenID);
            }

            foreach (BelegZuordnung bz in this.BelegZuordnungCollectionRootauftrag)
            {
                if (!rval.Contains(bz.KundenID))
                    rval.Add(bz.KundenID);
            }
            return rval.ToArray();
        }

        /// <summary>
        /// Anhand der Terminierungsschritte werden wir hier die Positionen herausschreiben und in einer Liste festhalten.
        /// </summary>
        public List<kwTerminierungPosition> GetKwTerminierungPositionen()
        {
            List<kwTerminierungPosition> kwPositionIDList = new List<kwTerminierungPosition>();
            using (var reader =
                User.Current.Datenbankverbindung.getResultReaderEx(
                    $"SELECT * FROM kwterminierungposition WHERE auftragid={auftragID}"))
            {
                while (reader.Read())
                {
                    kwPositionIDList.Add(new kwTerminierungPosition(
                        reader.GetInt32("kwPositionID")));
                }
            }
            return kwPositionIDList;
        }

        /// <summary>
        /// Holt die MaterialEntnahmeschein-ID. Bei Null-Wert wird 0 zurückgegeben.
        /// </summary>
        /// <returns>ID des MAterialEntnahmescheins oder 0</returns>
        private int GetMaterialEntnahmeScheinID()
        {
            object val = dbConn.getScalar("SELECT MaterialEntnahmeScheinID FROM materialentnahmeschein WHERE AuftragID=" + auftragID);
            // No row gives null, so an order without a material withdrawal slip yields 0.
            if (val != null)
            {
                return Convert.ToInt32(val);
            }
            return 0;
        }

        /// <summary>
        /// Nächste verfügbare Positionsnummer holen.
        /// </summary>
        /// <param name="Fap">Hauptposition dieses Fertigungsauftrags.</param>
        /// <returns>Nächste freie Positionsnummer.</returns>
        private int GetNextPosNummerInt(FertigungsauftragPosition Fap)
        {
            if (Fap == null)
            {
                throw new ArgumentNullException("fap");
            }

            int max = 0;
            foreach (FertigungsauftragPosition subFap in Fap.UnterPositionen)
            {
                // The sub-position number is taken from the last dash-separated part; a
                // non-numeric last part makes int.Parse throw.
                string[] temp = subFap.PositionsNummer.Split('-');
                int SubPosNr = int.Parse(temp[temp.Length - 1]);

                if (SubPosNr > max)
                {
                    max = SubPosNr;
                }
            }

            // Positions are numbered in steps of 10, so an empty list gives 10 and a highest
            // number of 30 gives 40.
            return max + 10;
        }

        /// <summary>
        /// generiert die Werte für die Definition der Indexers
        /// </summary>
        /// <returns>Wert1, Wert2 der Indexers Matrix[Wert1][Wert2]</returns>
        private int[] getOmikronKappa()
        {
            //kappa
            int tempZählerAG = 0;
            // omikron
            int tempZählerMatTech = 0;
            //der Liste arbeitsgänge die Arbeitsgänge dieses Fertigungsauftrages hinzufügen
            var temp = new ArrayList();
            temp.Add(FAPositionsTyp.Arbeitsgang);
            // Sizes the array by the number of work step positions, which bounds how many work
            // steps can have sub-positions.
            temp = GetAllePositionen(temp);
            // das Array mit der richtigen Größe initialisieren
            int[] Indeces = new int[temp.Count];


            foreach (FertigungsauftragPosition fap in GetAllePositionen())
            {
                if(fap.Typ == FAPositionsTyp.Arbeitsgang)           // wenn die Position ein Arbeitsgang ist (sie sind vom ersten hierachischen Level)
                {
                    foreach (FertigungsauftragPosition _fap in fap.UnterPositionen)  // die diiesem Arbeitsgang untergeordneten Fap zählen   
                    {
                        tempZählerMatTech += 1;
                    }
                }

                // Work steps without sub-positions get no column, so the first value counts only
                // work steps having sub-positions.
                if (tempZählerMatTech > 0)  // sich einen Spaltenindex merken, wenn er was sinnvolles enthält
                {
                    Indeces[tempZählerAG] = tempZählerMatTech;
                    tempZählerAG +=1;
                    tempZählerMatTech = 0;
                }
            }
            // hier das größte Arbeitsgang-Index ermitteln
                int max = 0;
                for (int i = 0; i < tempZählerAG; i++)
                {
                    if (Indeces[i] > max)
                    {
                        max = Indeces[i];
                    }
                }
            

            // Returns the count of work steps with sub-positions and the largest number of
            // sub-positions under one of them, e.g. steps with 2, 0 and 5 give { 2, 5 }.
            return new[] { tempZählerAG, max };
        }

        /// <summary>
        /// Eine FertigungsauftragsPosition in diesem FertigungsAuftrag holen
        /// </summary>
        /// <param name="FapID">PK der FertigungaAuftragsPosition</param>
        /// <returns>Die gewünschte FAP</returns>
        public FertigungsauftragPosition GetPosition(int FapID)
        {
            foreach (FertigungsauftragPosition fap in GetAllePositionen())
            {
                if (fap.ID == FapID)
                {
                    return fap;
                }
            }
            // Returns null if the ID is not among this order's positions.
            return null;
        }

        /// <summary>
        /// Holt alle Ressourcen-Belegungen für die zugewiesene Technologieposition aus der Tabelle 'ressourcenbelegung' 
        /// zum Zeitpunkt der Auftragserstellung. (Initialdaten)
        /// </summary>
        /// <returns>ArrayList bestehend aus allen vorhandenen Ressourcenbelegungen (wenn keine gefunden wurden, ist sie leer)</returns>
        public ArrayList GetRessourcenBelegungen(TechnologiePosition TechPos)
        {
            if (TechPos == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Technologieposition darf nicht NULL sein."));
            };
            ArrayList results = new ArrayList();
            string SELECTComand = "SELECT ressourcenBelegungsID FROM ressourcenbelegung WHERE FEAUID= " + ID + " AND Posid = " + TechPos.ID;
            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(SELECTComand, null))
            {
                while (reader.Read())
                {
                    Ressourcenbelegung RB = new Ressourcenbelegung(reader.GetInt32("ressourcenBelegungsID"));
                    results.Add(RB);
                };
            }
            return results;
        }

        /// <summary>
        /// Holt alle Ressourcen-Belegungen
        /// </summary>
        /// <param name="RüstBelegungen">Rüstbelegungen berücksichtigen</param>
        /// <param name="BearbeitungsBelegungen">Bearbeitungsbelegungen berücksichtigen</param>
        /// <returns></returns>
        public ArrayList GetRessourcenBelegungen(bool RüstBelegungen, bool BearbeitungsBelegungen)
        {
            // At least one booking type must be selected; otherwise the query would have no type
            // filter.
            if (!RüstBelegungen && !BearbeitungsBelegungen)
            {
                throw new ApplicationException(Sprachtools.Translate("Es muss ein Filter für die Belegungen gewählt werden!"));
            };
            ArrayList results = new ArrayList();
            string SELECTComand = "SELECT ressourcenBelegungsID FROM ressourcenBelegung rb ";
            SELECTComand += "WHERE rb.feauID = " + ID + " ";
            if (RüstBelegungen & BearbeitungsBelegungen)
            {
                SELECTComand += "AND ( rb.eBearbeitungsTyp=" + ((int)Enum.RessourcenbelegungTyp.Rüsten).ToString() + " OR rb.eBearbeitungsTyp=" + ((int)Enum.RessourcenbelegungTyp.Bearbeitung).ToString() + ")";
            }
            else
                if (RüstBelegungen)
            {
                SELECTComand += "AND rb.eBearbeitungsTyp=" + ((int)Enum.RessourcenbelegungTyp.Rüsten).ToString();
            }
            else if (BearbeitungsBelegungen)
            {
                SELECTComand += "AND rb.eBearbeitungsTyp = " + ((int)Enum.RessourcenbelegungTyp.Bearbeitung).ToString();
            }

            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(SELECTComand, null))
            {
                while (reader.Read())
                {
                    Ressourcenbelegung RB = new Ressourcenbelegung(reader.GetInt32("ressourcenBelegungsID"));
                    results.Add(RB);
                };
            }
            return results;
        }

        /// <summary>
        /// Holt den Unterauftrag, der von der angegebenen Materialposition der Technologie ausgelöst wurde.
        /// </summary>
        /// <returns>Den Unterauftrag bzw. NULL</returns>
        public Fertigungsauftrag GetUnterAuftrag(int TechPosMatZuoID)
        {
            foreach (Fertigungsauftrag fa in UnterAufträge)
            {
                if (fa.ParentMatPosID == TechPosMatZuoID)
                {
                    return fa;
                }
            }

            return null;
        }

        /// <summary>
        /// Holt den Unterauftrag, der der angebenen FAP zugeordnet ist
        /// </summary>
        /// <returns>Den Unterauftrag bzw. NULL</returns>
        public Fertigungsauftrag GetUnterAuftrag(FertigungsauftragPosition Fap)
        {
            // Loaded sub-orders are searched first; the database is only queried when none are
            // loaded or none match.
            if (!unterAufträge.IsNullOrEmpty())
            {
                foreach (Fertigungsauftrag fa in this.unterAufträge)
                {
                    // A sub-order matches either by the material assignment of the technology
                    // position or directly by the position ID.
                    if (fa.ParentMatPosID == Fap.TechPosMatZuordnungID || fa.ParentFapID == Fap.ID)
                    {
                        return fa;
                    }
                }
            }

            string SELECTString;
            SELECTString = "SELECT AuftragID FROM Fertigungsauftrag WHERE root=" + ID + " AND (ParentFAPID=" + Fap.TechPosMatZuordnungID + " OR ParentFAP= " + Fap.ID + ")";
            
            using (IDataReaderEx reader = dbConn.getResultReaderEx(SELECTString))
            {
                // Only the first matching sub-order is returned.
                if (reader.Read())
                {
                    return new Fertigungsauftrag(reader.GetNullsafeInt("AuftragID"));
                }
            }

            return null;
         
        }

        /// <summary>
        /// Prüfen, ob Materialien oder Baugruppen vorhanden sind. Nur dann wird ein Entnahmeschein gedruckt.
        /// </summary>
        /// <returns>Wahr, falls es Materialien oder Baugruppen gibt.</returns>
        internal bool HasMaterial()
        {
            foreach (TechnologiePosition tpos in this.Technologie.Positioncollection)
            {
                foreach (MaterialPosition mpos in tpos.MaterialCollection)
                {
                    // Any single material position is enough to need a withdrawal slip.
                    return true;
                }

                foreach (BaugruppenPosition bpos in tpos.BaugruppenCollection)
                {
                    // Subassemblies count only when they can be produced in-house.
                    if (bpos.CanEigenleistung)
                        return true;
                }
            }
            return false;
        }

        //Prüfen ob Unteraufträge vorhanden sind
        internal bool HasUnteraufträge()
        {
            if (!unterAufträge.IsNullOrEmpty())
                return true;

            // Excludes the order itself in case it carries its own ID as root.
            string SC = "SELECT AuftragID FROM Fertigungsauftrag WHERE root=" + ID + " AND auftragid != " + ID;

            using (var reader = dbConn.getResultReaderEx(SC))
            {
                if (reader.Read())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Wurde diese bereits an FA angelegte UP fertiggestellt?
        /// </summary>
        public bool HauptPositionVollständig()
        {
            // Actual equal to or above planned counts as complete.
            if (HauptPosition.IstMenge < HauptPosition.SollMenge)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Vorher lagernde Ressourcen und Material merken, bevor sie nachher in einem BDE FAP oder in der
        /// Technologie editiert wurden.
        /// Diese Methode ist dazu da, um im Datenkontext der bereits 
        /// vorhanden FAP ggf. entfernte Ressourcen und Material merken zu können.
        /// </summary>
        /// <param name="Fap">FAP des bestehenden FAs die zur Editierung geöffnet wurde.</param>
        private void InitHistoryEintragBeiÄnderung(FertigungsauftragPosition Fap)
        {
            // Only work step positions keep a snapshot; for other types the previous lists stay as
            // they were.
            if (Fap.Typ != FAPositionsTyp.Arbeitsgang)
                return;

            oldMat = new List<Unterpositionen>();
            oldBau = new List<Unterpositionen>();
            oldRes = new List<Unterpositionen>();
            oldAG = new Unterpositionen();
            oldAG.Bezeichnung = Fap.Bezeichnung;
            oldAG.Nummer = Fap.KomponentenNummer;
            oldAG.PosNr = Fap.PositionsNummer;
            oldAG.Typ = PosTyp.Arbeitsgang;
            // Resources, material and subassemblies are only recorded for in-house production;
            // otherwise the lists stay empty.
            if (Fap.IstEigenfertigung)
            {
                PPS.Planung.Arbeitsgänge.Arbeitsgang arg = Fap.TechPosition.Arbeitsgang;

                //Ressourcen checken die zu editierende Fertigungsauftragsposition,
                //welche Ressourcenzuordnungen vorhanden waren.
                for (int n = 0; n < arg.Eigenleistung.Ressourcen.Count; n++)
                {
                    EigenleistungRessourcen res = arg.Eigenleistung.Ressourcen[n];

                    unterpos = new Unterpositionen();
                    unterpos.Bezeichnung = res.Ressource.Bezeichnung;
                    unterpos.Nummer = res.Ressource.Nummer;
                    unterpos.PosNr = Fap.PositionsNummer;
                    unterpos.Typ = PosTyp.Ressourcen;
                    oldRes.Add(unterpos);
                }

                //Nach welchen Materialien Baugruppen gibt is in Bezug auf
                //Materialzuordnung die auf die Arbeitsgangzuordnungen zeigen.
                for (int n = 0; n < Fap.UnterPositionen.Count; n++)
                {
                    FertigungsauftragPosition subFap = Fap.UnterPositionen[n] as FertigungsauftragPosition;

                    if (subFap.Typ == FAPositionsTyp.Material)
                    {
                        unterpos = new Unterpositionen();
                        unterpos.Bezeichnung = subFap.Bezeichnung;
                        unterpos.Nummer = subFap.KomponentenNummer;
                        unterpos.PosNr = subFap.PositionsNummer;
                        unterpos.Typ = PosTyp.Material;
                        oldMat.Add(unterpos);
                    }
                    else //Baugruppen sind in der Regel im Fertigungsauftrag mit Typ = Technologie bezeichnet.
                        //"Die Bezeichnung kommt aber aus Baugruppenposition"
                        if (subFap.Typ == FAPositionsTyp.Technologie)
                    {
                        unterpos = new Unterpositionen();
                        unterpos.Bezeichnung = subFap.Bezeichnung;
                        unterpos.Nummer = subFap.KomponentenNummer;
                        unterpos.PosNr = subFap.PositionsNummer;
                        unterpos.Typ = PosTyp.Technologie;
                        oldBau.Add(unterpos);
                    }
                }
            }
            Fap.StammtechnnologieIDauslesen();
        }

        /// <summary>
        /// Ist-/Sollabgleich der Arbeitsgänge
        /// </summary>
        private void IstSollAbgleichArbeitsgänge(ArrayList Meldungen, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ZuProduzierendeMenge, bool Sollist, bool Mitvorhandenenbdedaten, bool Bereitentnommenberücksichtigen)
        {
            //Ermittlung der Arbeitsgang-Fertigungsauftragspositionen ist im Schleifen-Tag
            for (int i = 0; i < HauptPosition.UnterPositionen.Count; i++)
            {
                FertigungsauftragPosition FertigungsauftragPosition = (FertigungsauftragPosition)HauptPosition.UnterPositionen[i];
                if (FertigungsauftragPosition.Typ == FAPositionsTyp.Arbeitsgang)
                {
                    FertigungsauftragPosition.IstSollAbgleich(false, Meldungen, ZuProduzierendeMenge, false, Sollist, Mitvorhandenenbdedaten, Bereitentnommenberücksichtigen, false);
                }
            }
            this.HauptPosition.Save(ID, true);
        }

        /// <summary>
        /// Ist-/Sollabgleich des Ausschusses, wird nur ausgefürht wenn Sollist == true
        /// </summary>
        /// <param name="Sollist"></param>
        private void IstSollAbgleichAusschussRückrechnen(bool Sollist)
        {
            // Scrap is only carried back when actual quantities are taken as planned quantities.
            if (!Sollist)
            {
                return;
            }

            // Work steps are collected in the order returned by GetPositionen; the
            // back-calculation relies on this being the production order.
            List<FertigungsauftragPosition> allAGs = new List<FertigungsauftragPosition>();

            foreach (var FAPos in this.HauptPosition.GetPositionen())
            {
                if (FAPos is FertigungsauftragPosition fertigungsauftragPosition)
                {
                    if (fertigungsauftragPosition.Typ == FAPositionsTyp.Arbeitsgang)
                    {
                        allAGs.Add(fertigungsauftragPosition);
                    }
                }
            }

            //bei i == 0 sind wir fertig
            for (int i = allAGs.Count - 1; i > 0; i--)
            {
                var letzterAG = allAGs[i];

                // Work steps without recorded scrap pass nothing back.
                if (letzterAG.Ausschuss.Wert <= 0)
                {
                    continue;
                }

                // Every earlier work step receives the scrap of this later one, so scrap from
                // several later steps accumulates on the early steps.
                for (int j = i - 1; j >= 0; j--)
                {
                    var vorherigerAG = allAGs[j];

                    // Proportional scrap carry-back: each earlier work step must cover the scrap
                    // of the later one scaled by the ratio of their planned quantities, e.g.
                    // planned 200 before, planned 100 after, scrap 3 gives 200 / 100 * 3 = 6 extra
                    // pieces.
                    var temp = vorherigerAG.SollMenge.Wert / letzterAG.SollMenge.Wert * letzterAG.Ausschuss;

                    // Rounded up because only whole pieces can be produced, so 4.2 extra pieces
                    // becomes 5.
                    temp.Wert = Math.Ceiling(temp.Wert);

                    // Adding the difference (planned + extra − actual) to the actual quantity
                    // makes the actual quantity end up exactly at planned + extra, e.g. actual
                    // 150, planned 200, extra 6 gives actual 206.
                    vorherigerAG.IstMenge += new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(vorherigerAG.SollMenge.Wert + temp.Wert - vorherigerAG.IstMenge.Wert, vorherigerAG.IstMenge.AktEinheit);

                    vorherigerAG.SetModified();
                }
            }

            this.HauptPosition.Save(ID, true);
        }

        /// <summary>
        /// Ist-/Sollabgleich der Hauptposition dieses FAs
        /// </summary>
        public void IstSollAbgleichHauptPosition()
        {
            HauptPosition.IstSollAbgleich(false, null, null, false, true, true, true, false);
            HauptPosition.Save(ID, true);
        }

        /// <summary>
        /// Ist-/Sollabgleich der Baugruppen
        /// </summary>
        private void IstSollAbgleichMaterialBaugruppen(ArrayList Meldungen, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ZuProduzierendeMenge, bool Sollist, bool Mitvorhandenenbdedaten, bool Bereitentnommenberücksichtigen)
        {
            //Ermittlung der Material- und Baugruppenpositionen
            for (int i = 0; i < HauptPosition.UnterPositionen.Count; i++)
            {
                FertigungsauftragPosition FertigungsauftragPosition = (FertigungsauftragPosition)HauptPosition.UnterPositionen[i];
                foreach (FertigungsauftragPosition fap in FertigungsauftragPosition.GetPositionen())
                {
                    // Positions under a finished work step are left unchanged.
                    if (FertigungsauftragPosition.Status != (int)Enum.ArbeitsgangStatus.Fertiggestellt)
                    {
                        if (fap.Typ == FAPositionsTyp.Material || fap.Typ == FAPositionsTyp.Technologie)
                        {
                            // Whether stock is removed automatically is taken from the system
                            // setup, not from the caller.
                            fap.IstSollAbgleich(false, Meldungen, ZuProduzierendeMenge, Einrichtung.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE, Sollist, Mitvorhandenenbdedaten, Bereitentnommenberücksichtigen, false);
                        }
                    }
                }
            }
            HauptPosition.Save(ID, true);
        }

        /// <summary>
        /// Ist-/Sollabgleich der Unterpositionen dieses Fertigungsauftrag
        /// </summary>
        /// <param name="ZuProduzierendeMenge">Die einzutragende Sollmenge wenn kein Sollist-Abgleich (also echter Abgleich) stattfindet.</param>
        /// <param name="Meldungen">Benachrichtigungen zur Ausgabe</param>
        /// <param name="Sollist">True= Istmenge falls vorhanden, = Sollmenge genommen wird.
        /// False= Sollmengen werden auf 'ZuProduzierendeMenge' berechnet</param>
        /// <param name="Mitvorhandenenbdedaten">True= BDE-Daten werden beim Abgleich mitberücksichtigt, False= nicht berücksichtigt</param>
        /// <param name="Bereitentnommenberücksichtigen">True= der Abgleich findet nur bis zum Ausgelagerten Material/Ressourcen-Verbrauch statt, False= der Abgleich erfolgt evtl. ohne Material-/Ressourcenentnahme</param>
        public void IstSollAbgleichUnterpositionen(ArrayList Meldungen, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ZuProduzierendeMenge, 
                                                   bool Sollist, bool Mitvorhandenenbdedaten, bool Bereitentnommenberücksichtigen, 
                                                   bool Materialmengenabgleichen)
        {
            //Abgleich des Arbeitsgangs
            IstSollAbgleichArbeitsgänge(Meldungen, ZuProduzierendeMenge, Sollist, Mitvorhandenenbdedaten, Bereitentnommenberücksichtigen);
            //Ausschuss zurückrechnen
            IstSollAbgleichAusschussRückrechnen(Sollist);
            if (Materialmengenabgleichen)
            {
                //und Abgleich der Material-/Baugruppenpositionen
                IstSollAbgleichMaterialBaugruppen(Meldungen, null, Sollist, Mitvorhandenenbdedaten, Bereitentnommenberücksichtigen);
            }
        }

        /// <summary>
        /// Löscht die Einträge für die Dispo aus der Datenbank in den Tabellen: 
        /// kw_ressourcencalender, kw_arbeitsgang, kw_disposteps, ressourcenbelegung
        /// </summary>
        private void KillDispo()
        {
            //Löschen aus ressourcencalender, kw_arbeitsgang, kw_disposteps, 
            TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(ID);
            //Löschen aus ressourcenbelegung
            Ressourcenbelegung.DeleteTerminierung(this.ID);
            // Disposition is only deleted while the order is in the disposed state.
            if (Status == FertigungsauftragStatus.Disponiert)
                Disposition.Programmgesteuert.DispoLöschen.Löschen(this, false, true);
        }

        /// <summary>
        /// Prüft, ob in den LagerplatzVarianteEinzelobjekten (LEO) für die FAP eine FP-Menge vorhanden ist.
        /// </summary>
        /// <param name="FapID"></param>
        /// <param name="LagerplatzID"></param>
        /// <param name="VariantenID"></param>
        /// <returns></returns>
        private bool KorrigiertLagerPflege(int FapID, int LagerplatzID, int VariantenID)
        {
            DB_Connection dB_Connection = User.Current.Datenbankverbindung;
            decimal[] thisNewBestand = new decimal[3];
            decimal WertRepariertGesamtmenge = decimal.Zero;
            //Menge aus den LEO auslesen
            string SELECTString = "SELECT leo.fpMenge AS WertRepariertGesamtmenge " +
                "FROM `lagereinzelobjekte` leo " +
                "WHERE leo.LagerplatzID=" + LagerplatzID + " AND leo.VariantenID=" + VariantenID +
                " AND leo.FapID=" + FapID;

            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx(SELECTString))
                {
                    while (reader.Read())
                    {
                        WertRepariertGesamtmenge += reader.GetDecimal("WertRepariertGesamtmenge");
                        //wir wollen die Schleife nur einmal pro Result'ten ausnutzen ..ehm ich schreibe besser Schleifenlos..
                        reader.Close();
                    }
                }

                // Any non-zero quantity, including a negative one, counts as present.
                if(WertRepariertGesamtmenge != decimal.Zero)
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                // Errors count as no quantity present.
                dbConn.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Setzt die LagerplatzVarianteEinzelobjekt (LEO) Bestände um FP-Mengen zurück. (Überladung)
        /// Das kann etwa erfolgen wenn man die AG einer FEA nach der FP-Eingabe ändert und
        /// diese vor dieser FP stattfinden.
        //  Wichtig ist dabei vorher den Lagerbestand zu korrigieren.
        /// </summary>
        /// <param name="FapID"></param>
        /// <param name="LagerplatzID"></param>
        /// <param name="VariantenID"></param>
        /// <param name="ReturnStringBuilder">True wenn die Infos der Änderung im StringBuilder zurückgegeben werden soll.<br>
        /// Liefert neuen Lagerbestand.</br></param>
        /// <returns></returns>
        private StringBuilder KorrigiertLagerPflege(int FapID, int LagerplatzID, int VariantenID, bool ReturnStringBuilder)
        {
            StringBuilder korrigiertLagerPflege = new StringBuilder();
            // Both stock updates below are committed together or rolled back together.
            User.Current.Datenbankverbindung.BeginTransaction();

            decimal[] thisNewBestand = new decimal[3];
            decimal WertRepariertGesamtmenge = decimal.Zero;
            //Menge aus den LEO auslesen
            string SELECTString = "SELECT leo.fpMenge AS WertRepariertGesamtmenge " +
                "FROM `lagereinzelobjekte` leo " +
                "WHERE leo.LagerplatzID=" + LagerplatzID + " AND leo.VariantenID=" + VariantenID +
                " AND leo.FapID=" + FapID;

            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx(SELECTString))
                {
                    while (reader.Read())
                    {
                        WertRepariertGesamtmenge += reader.GetDecimal("WertRepariertGesamtmenge");
                        //wir wollen die Schleife nur einmal pro Result'ten ausnutzen ..ehm ich schreibe besser Schleifenlos..
                        reader.Close();
                    }
                }
                //Alten Lagerbestand aus den leer LEO auslesen
                using (IDataReaderEx reader = dbConn.getResultReaderEx(
                    "SELECT leo.fpMenge AS Gesamtmenge " +
                    "FROM `lagereinzelobjekte` leo " +
                    "WHERE leo.LagerplatzID=" + LagerplatzID + " AND leo.VariantenID=" + VariantenID +
                    " AND leo.FapID IS NULL"))
                {
                    while (reader.Read())
                    {
                        thisNewBestand[1] = reader.GetNullsafeDecimal("Gesamtmenge");
                        reader.Close();
                    }
                }
                // Index 0 holds the quantity of this position, 1 the previous free stock, 2 their
                // sum, e.g. 4 booked and 10 free give 14.
                thisNewBestand[0] = WertRepariertGesamtmenge;
                thisNewBestand[2] = thisNewBestand[1] + thisNewBestand[0];

                //Lagereinzelobjekt Anpassung
                string WHERECLAUSE = " LagerplatzID= " + LagerplatzID + " AND VariantenID=" + VariantenID + " AND FapID IS NULL";
                // The summed quantity is written to the free entry with no position assignment,
                // and the same value to the stock overview.
                dbConn.UpdateValues("lagereinzelobjekte", WHERECLAUSE, new Parameter("fpMenge", DB_Connection.DecimalToDBDecimal(thisNewBestand[2])));

                //lagerPflege in Lagerverwaltung - Bestand übersichtstabelle
                WHERECLAUSE = " l.VariantenID =" + VariantenID + " AND l.LagerplatzID =" + LagerplatzID;
                dbConn.UpdateValues("lagervariante l", WHERECLAUSE, new Parameter("fpBestand", DB_Connection.DecimalToDBDecimal(thisNewBestand[2])));

                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                // On error null is returned instead of a text, so callers must check for null.
                return null;
            }
            if (ReturnStringBuilder)
            {
                korrigiertLagerPflege.Append(Environment.NewLine);
                korrigiertLagerPflege.Append(" " + Sprachtools.Translate("Lagerbestand") + ": ");
                // Shows old and new stock, e.g. 10 and 14.
                korrigiertLagerPflege.AppendFormat("{0}\\rightarrow {1} ",thisNewBestand[1], thisNewBestand[2]);

                return korrigiertLagerPflege;
            }
            else
            {
                korrigiertLagerPflege.Append(" " + Sprachtools.Translate("Keine Änderung") + ".");
                return korrigiertLagerPflege; 
            }
        }

        /// <summary>
        /// Lagert die FP-Mengen der LEO des gelöschten Fertigungsauftrags wieder ein.
        /// </summary> 
        private StringBuilder KorrigiertLagerPflege(int FapID, int LagerplatzID, int VariantenID, bool ReturnStringBuilder, string FANr)
        {
            StringBuilder korrigiertLagerPflege = new StringBuilder();
            User.Current.Datenbankverbindung.BeginTransaction();

            decimal[] thisNewBestand = new decimal[3];
            decimal WertRepariertGesamtmenge = decimal.Zero;
            //Menge aus den LEO auslesen
            string SELECTString = "SELECT leo.fpMenge, aSeriennummer, aChargenNummer, aZeichnungsnummer FROM `lagereinzelobjekte` leo " +
                "WHERE leo.LagerplatzID=" + LagerplatzID + " AND leo.VariantenID=" + VariantenID +
                " AND leo.FapID=" + FapID;
            


            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx(SELECTString))
                {
                    // Every entry found for this position is booked back into stock as a return
                    // for the deleted order.
                    while (reader.Read())
                    {
                        WertRepariertGesamtmenge = reader.GetDecimal("fpMenge");
                        string chargenNummer = reader.GetString("aChargenNummer");
                        string seriennummer = reader.GetString("aSeriennummer");
                        string zeichnungsnummer = reader.GetString("aZeichnungsnummer");
                        reader.Close();

                        ArtikelObjekt artikelObjekt = new ArtikelObjekt();
                        artikelObjekt.ArtikelID = VariantenID;
                        artikelObjekt.LagerPlatz = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(LagerplatzID);
                        artikelObjekt.Menge = WertRepariertGesamtmenge;
                        WaWi.Artikel.Inventur.Lao lao = new WaWi.Artikel.Inventur.Lao();

                        // Batch, serial and drawing number are taken over so the returned item
                        // keeps its identity.
                        lao.Charge = chargenNummer;
                        lao.Serial = seriennummer;
                        lao.Zeichnungsnummer = zeichnungsnummer;
                        lao.Version = "";
                        lao.Bemerkungen = "";
                        lao.EKP = artikelObjekt.Artikel.EKP;
                        lao.Hersteller = artikelObjekt.Artikel.BasisArtikel.Hersteller;
                        lao.Lieferant = artikelObjekt.Artikel.BasisArtikel.Lieferant;
                        lao.Bezeichnung = artikelObjekt.Artikel.Bezeichnung;
                        artikelObjekt.LagerObjekt = lao;


                        WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt newBewegungsobjekt = new WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsobjekt("Rückgabe FA gelöscht", FANr , 0,
                                                       0, WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.Lagerkorrektur);

                        WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.inventurmeldunganzeigen = true;

                        // Booking runs with inventory messages enabled and inside the transaction
                        // opened above.
                        WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.Ein_lagern_AO(artikelObjekt, null, newBewegungsobjekt, null, 0, true);
                        
                    }
                }

                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                return null;
            }
            if (ReturnStringBuilder)
            {
                korrigiertLagerPflege.Append(Environment.NewLine);
                korrigiertLagerPflege.Append(" " + Sprachtools.Translate("Lagerbestand") + ": ");
                // The stock array is never filled in this overload, so the text always shows
                // zeros.
                korrigiertLagerPflege.AppendFormat("{0}\\rightarrow {1} ", thisNewBestand[1], thisNewBestand[2]);

                return korrigiertLagerPflege;
            }
            else
            {
                korrigiertLagerPflege.Append(" " + Sprachtools.Translate("Keine Änderung") + ".");
                return korrigiertLagerPflege;
            }
        }

        /// <summary>
        /// Prüfen ob es alle Lagerbereiche korrekterweise gestzt sind.
        /// </summary>
        /// <returns></returns>
        public bool LagerbereicheÜberprüfen()
        {
            // The main position needs a storage location.
            if (this.HauptPosition.Lagerplatz == null)
            {
                return false;
            }

            bool Return = true;

            var temp = new ArrayList();
            temp.Add(FAPositionsTyp.Technologie);
            foreach (FertigungsauftragPosition fertigungsauftragPosition in GetAllePositionen(temp))
            {
                // Only extra production technology positions must have their own storage location;
                // one missing one fails the check.
                if (fertigungsauftragPosition.Zusatzproduktion && fertigungsauftragPosition.Lagerplatz == null)
                {
                    Return = false;
                    break;
                }
            }
            return Return;
        }
    }

}
