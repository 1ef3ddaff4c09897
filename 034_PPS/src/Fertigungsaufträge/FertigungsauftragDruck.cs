/*
 * Turns one production order into a DataSet of related report tables and passes it to the form
 * printing kernel, either as a direct print or as a preview window. Each public print method
 * creates a DataSet with its own name, fills it through AlleTablesDrucken with its own flags and
 * filters, and then calls Drucken with the sub-mask that picks the form. AlleTablesDrucken first
 * adds every table from the table-building helpers and only then links them with DataRelations
 * through shared ID columns. The table and column name constants are the keys those lookups use.
 * The static Werkbereich.CacheDataFromDB flag is switched on while the tables are built and
 * restored afterwards.
 */
using System;
using System.Collections;
using System.Data;

using FormularModul;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Organisationseinheiten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using Fenvito.Mailing;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Die Klasse konvertiert ein DataSet mit den Daten des übergebenen Fertigungsauftrags in ein Crystal-kompatibles DataSet und druckt dieses aus.
    /// </summary>
    public abstract partial class FertigungsauftragDruck
    {
        #region Konstanten für den Druck

        /// <summary>
        /// Table and column names for the report DataSet. AlleTablesDrucken finds tables and
        /// columns by these strings, so a table or column created under a different name makes the
        /// name indexer return null and the relation setup fail with a NullReferenceException.
        /// </summary>
        private const string AuftragBarcode = "AuftragBarcode";
        private const string AuftragBearbeiter = "FEA_Bearbeiter";
        private const string AuftragErstelltAm = "FEA_ErstelltAm";
        private const string AuftragFAEnde = "FEA_AuftragFAEnde";
        private const string AuftragFAStart = "FEA_AuftragFAStart";
        private const string AuftragFirmenBez1 = "FEA_FirmenBez1";
        private const string AuftragFirmenBez2 = "FEA_FirmenBez2";
        private const string AuftragFirmenStadt = "FEA_FirmenStadt";
        private const string AuftragFirmenStraße = "FEA_FirmenStrasse";
        private const string AuftragGewicht = "FEA_TechnologieGewicht";
        private const string AuftragGewichtWE = "FEA_TechnologieGewichtWE";
        private const string AuftragID = "FEA_ID";
        private const string AuftragKundenABC = "FEA_KundenABC";
        private const string AuftragKundenBez = "FEA_KundenBez";
        private const string AuftragKundennr = "FEA_Kundennummer";
        private const string AuftragKundenLieferAdresse = "FEA_KundenLieferadresse";
        private const string AuftragMatchCode = "FEA_TechMatchCode";
        private const string AuftragNummer = "FEA_Nummer";
        private const string AuftragSollmenge = "FEA_Sollmenge";
        private const string AuftragSollmengeWE = "FEA_SollmengeWE";
        private const string AuftragTabelle = "Fertigungsauftrag";
        private const string AuftragTechBezeichnung = "FEA_TechBezeichnung";
        private const string AuftragTechNummer = "FEA_TechNummer";
        private const string AuftragTelefax = "FEA_Telefax";
        private const string AuftragTelefon = "FEA_Telefon";
        private const string AuftragVersion = "FEA_Version";
        private const string AuftragVersionVom = "FEA_VersionVom";
        private const string AuftragWerkbereichID = "FEA_WerkbereichID";
        private const string AuftragZeichnungsNr = "FEA_Zeichnungsnummer";
        private const string AuftragZeichnungsNrVersion = "FEA_ZeichnungsnummerVersion";
        private const string AuftragZeichnungsNrVom = "FEA_ZeichnungsnummerVom";
        private const string AuftragZusatzmenge = "FEA_Zusatzmenge";
        private const string AuftragZusatzmengeWE = "FEA_ZusatzmengeWE";
        private const string Bearbeiter = "Bearbeiter";
        private const string ChargenNr = "ChargenNr";
        private const string Einkaufdatum = "Einkaufdatum";
        private const string Einrichter = "Einrichter";
        private const string FLArtikelTabelle = "FLArtikel";
        private const string FLFapID = "FapId";
        private const string HauptFertigungsauftrag = "HauptFEA";
        private const string LagerplatzID = "LagerplatzID";
        private const string LeoFAPID = "LeoFAPID";
        private const string Lieferant = "Lieferant";
        private const string LohnAusschuss = "Ausschuss";
        private const string LohnBemerkung = "Bemerkung";
        private const string LohnMenge = "LohnMenge";
        private const string LohnNacharbeit = "NachArbeit";
        private const string LohnPosBarcode = "LohnPosBarcode";
        private const string LohnPosBez = "LohnPosBez";
        private const string LohnPosAuftragID = "LohnPos_AuftragID";
        private const string LohnPosID = "LohnPosID";
        private const string LohnPosTabelle = "LohnPos";
        private const string LohnPosWerkbereichID = "LohnPos_WerkbereichID";
        private const string LohnReferenzdaten = "LohnReferenzdaten";
        private const string LohnResBez = "ResBez";
        private const string LohnResPosID = "LohnPosResID";
        private const string LohnTS = "TS";
        private const string LohnTWP = "TWP";
        private const string LohnTMP = "TMP";
        private const string LohResNr = "ResNr";
        private const string MatAGBemerkung = "MA_AGBemerkung";
        private const string MatArbeitsgangBezeichnung = "MA_ArbeitsgangBezeichnung";
        private const string MatArbeitsgangID = "MA_ArbeitsgangID";
        private const string MatArt = "MA_Art";
        private const string MatAuftragID = "MA_AuftragID";
        private const string MatAusschussmenge = "MA_Ausschussmenge";
        private const string MatAusschussmengeWE = "MA_AusschussmengeWE";
        private const string MatBezeichnung = "MA_Bezeichnung";
        private const string MatBezeichnung2 = "MA_Bezeichnung2";
        private const string MatEigenFremd = "MA_EigenFremdLeistung";
        private const string MaterialID = "MaterialID";
        private const string MaterialLagerobjekteTabelle = "MaterialLagerobjekte";
        private const string MaterialTabelle = "Material";
        private const string MatFAPID = "MAFAP_ID";
        private const string MatGewicht = "MA_Gewicht";
        private const string MatGewichtWE = "MA_GewichtWE";
        private const string MatID = "MA_ID";
        private const string MatKurztext = "MatKurztext";
        private const string MatLager = "MA_Lager";
        private const string MatLagerbereich = "MA_Lagerbereich";
        private const string MatLagerbereichNummer = "MA_LagerbereichNummer";
        private const string MatLagerNummer = "MA_Lagernummer";
        private const string MatLieferant = "MA_Lieferant";
        private const string MatMengeFix = "MA_MengeFix";
        private const string MatMengeFixWE = "MA_MengeFixWE";
        private const string MatMengeVar = "MA_MengeVar";
        private const string MatMengeVarEinheitkategorie = "MA_MengeVarEinheitKategorie";
        private const string MatMengeVarWE = "MA_MengeVarWE";
        private const string MatNummer = "MA_Nummer";
        private const string MatPosNr = "MA_PosNr";
        private const string MatReferenzdaten = "MA_Referenzdaten";
        private const string MatSollmenge = "MA_Sollmenge";
        private const string MatSollmengeWE = "MA_SollmengeWE";
        private const string MatTS = "MA_TS";
        private const string MatTSWE = "MA_TSWE";
        private const string MatTransportzeit = "MA_Transportzeit";
        private const string MatTransportzeitWE = "MA_TransportzeitWE";
        private const string MatTWP = "MA_TWP";
        private const string MatTWPWE = "MA_TWPWE";
        private const string MatTMP = "MA_TMP";
        private const string MatTMPWE = "MA_TMPWE";
        private const string MatWartezeit = "MA_Wartezeit";
        private const string MatWartezeitWE = "MA_WartezeitWE";
        private const string MatWerkbereichID = "MA_WerkbereichID";
        private const string Menge = "Menge";
        private const string PosDetailsTabelle = "PosDetails";
        private const string SerienNr = "SerienNr";
        private const string UnterAufträge = "FEA_UnterAuftraege";
        private const string WerkbereichBezeichnung = "WerkbereichBezeichnung";
        private const string WerkbereichID = "WerkbereichID";
        private const string WerkbereichTable = "Werkbereich";
        private const string ZeichnungNr = "ZeichnungsNr";

        #endregion

        /// <summary>
        /// The current settings object is fetched again through GetEinrichtung on every access;
        /// this property keeps no copy of its own.
        /// </summary>
        private static WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung AktEinrichtungen
        {
            get { return WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung(); }
        }

        private static string format
        {
            // Builds a .NET numeric format string from the configured number of decimal places for
            // quantities. For example, a setting of 2 gives "N2", which formats 1234.5 as
            // "1,234.50" under an English culture.
            get { return "N" + AktEinrichtungen.MengenAngabenNKS_PPS.ToString(); }
        }

        #region TableToDataSetConverter und Sonstiges

        /// <summary>
        /// Adds all report tables for FEAuftrag to DS, links them and returns the same DS instance.
        /// IstGesamtMat chooses which material table is built, IstLohnschein is passed only to the
        /// wage position builder, and the three filter IDs reach only the BDE history table. Any
        /// exception from a table builder or from a relation that breaks its constraints propagates
        /// to the caller.
        /// </summary>
        private static DataSet AlleTablesDrucken(DataSet DS, Fertigungsauftrag FEAuftrag, int FilterFapID, int FilterArbeitskraftID, int FilterMaschinenID, bool IstLohnschein, bool IstGesamtMat)
        {
            // The caller's cache setting is saved so that the finally block can put it back, even
            // when a table builder or relation throws.
            bool LocalCache = Werkbereich.CacheDataFromDB;

            try
            {
                Werkbereich.CacheDataFromDB = true;

                // These position types are used only by the non-total material branch below.
                ArrayList mat = new ArrayList();
                mat.Add(FAPositionsTyp.Material);
                mat.Add(FAPositionsTyp.Arbeitsgang);

                // Every table must be in DS before the relations are created, because
                // DataRelationCollection.Add requires the parent and child columns to belong to
                // tables of the same DataSet.
                DS.Tables.Add(AuftragInDataTable(FEAuftrag));

                // The normal material table is built from the order's material and work step
                // positions. In total-material mode, the positions come from
                // GetGesamtMaterial(true) instead.
                if (!IstGesamtMat)
                    DS.Tables.Add(MaterialienInDataTable(FEAuftrag, mat));
                else
                {
                    DS.Tables.Add(MaterialienInDataTablePositionen(FEAuftrag, FEAuftrag.GetGesamtMaterial(true)));
                }

                DS.Tables.Add(WerkbereicheInDataTable(FEAuftrag));
                DS.Tables.Add(KundenInDataTable(FEAuftrag));
                // The wage position builder returns several tables at once. The lookups below
                // expect the LohnPos and PosDetails tables to be among them.
                DS.Tables.AddRange(LohnPosInDataTable(FEAuftrag, IstLohnschein));
                DS.Tables.Add(HistoryInDataTable(FEAuftrag, FilterFapID, FilterArbeitskraftID, FilterMaschinenID));
                DS.Tables.Add(TextfelderInDataTable(FEAuftrag));
                DS.Tables.Add(FremdleistungArtikelDataTable(FEAuftrag));
                // The storage object table is always built from GetGesamtMaterial(false),
                // whichever material variant was chosen above.
                DS.Tables.Add(MaterialienLagerObjekte(FEAuftrag, FEAuftrag.GetGesamtMaterial(false)));

                // The tables "Kunden", "HistroyBDE" and "Arbeitsgang" are looked up by literal
                // strings, not constants, so the builders must create them with exactly this
                // spelling.
                DataColumn c1 = DS.Tables[AuftragTabelle].Columns[AuftragID];
                DataColumn c2 = DS.Tables["Kunden"].Columns["AuftragID"];
                DataColumn c3 = DS.Tables["HistroyBDE"].Columns["AuftragID"];
                DataColumn c4 = DS.Tables["Arbeitsgang"].Columns["AuftragID"];
                DataColumn c5 = DS.Tables[MaterialTabelle].Columns[MatAuftragID];
                DataColumn c6 = DS.Tables[MaterialTabelle].Columns[MatID];
                DataColumn c7 = DS.Tables[MaterialLagerobjekteTabelle].Columns[MaterialID];
                // c8 is the same column as c1. The wage position relation therefore also uses the
                // order ID as its parent key.
                DataColumn c8 = DS.Tables[AuftragTabelle].Columns[AuftragID];
                DataColumn c9 = DS.Tables[LohnPosTabelle].Columns[LohnPosAuftragID];
                DataColumn c10 = DS.Tables[LohnPosTabelle].Columns[LohnPosID];
                DataColumn c11 = DS.Tables[PosDetailsTabelle].Columns[LohnResPosID];
                DataColumn c12 = DS.Tables[WerkbereichTable].Columns[WerkbereichID];
                DataColumn c13 = DS.Tables[AuftragTabelle].Columns[AuftragWerkbereichID];
                DataColumn c14 = DS.Tables[MaterialTabelle].Columns[MatWerkbereichID];
                DataColumn c15 = DS.Tables[LohnPosTabelle].Columns[LohnPosWerkbereichID];
                DataColumn c16 = DS.Tables[FLArtikelTabelle].Columns[FLFapID];
                DataColumn c17 = DS.Tables[MaterialTabelle].Columns[MatFAPID];

                // This DataRelation constructor creates constraints by default. The order ID gets
                // a unique constraint, and each child AuftragID must match an order row or be
                // DBNull, otherwise Add throws. Because the order table holds a single row, every
                // child row has to carry that order's ID.
                DataRelation R1 = new DataRelation("Auftrag-Kunden", c1, c2);
                DS.Relations.Add(R1);

                DataRelation R2 = new DataRelation("Auftrag-Histroie", c1, c3);
                DS.Relations.Add(R2);

                DataRelation R3 = new DataRelation("Auftrag-Arbeitsgänge", c1, c4);
                DS.Relations.Add(R3);

                DataRelation R4 = new DataRelation("Auftrag-Material", c1, c5);
                DS.Relations.Add(R4);

                // Built with createConstraints false, so material IDs may repeat and storage
                // object rows may point to material IDs that are missing from the material table
                // without Add throwing.
                DataRelation R5 = new DataRelation("Material-Lagerobjekt", c6, c7, false);
                DS.Relations.Add(R5);

                DS.Relations.Add(new DataRelation("PosZuAU", c8, c9));
                // With constraints, LohnPosID must be unique in the LohnPos table, and every
                // PosDetails row must refer to an existing wage position.
                DS.Relations.Add(new DataRelation("PosZuRESS", c10, c11));
                // The work area table is the parent of three relations. Its WerkbereichID must be
                // unique, and every non-null work area ID in the order, material and wage position
                // tables must occur in it.
                DS.Relations.Add(new DataRelation("AuftragZuWerkbereich", c12, c13));
                DS.Relations.Add(new DataRelation("MaterialZuWerkbereich", c12, c14));
                DS.Relations.Add(new DataRelation("LohnPosZuWerkbereich", c12, c15));
                // The external-service article table is the parent here, keyed by FapId, and the
                // material rows are the children through MAFAP_ID. No constraints are created, so
                // FAP IDs may repeat or be missing on either side.
                DS.Relations.Add(new DataRelation("FLPositionZuFAP", c16, c17, false));

                return DS;
            }
            finally
            {
                Werkbereich.CacheDataFromDB = LocalCache;
            }
        }

        /// <summary>
        /// Builds the order table with exactly one row. The number suffixes of the column variables
        /// do not follow the order of the Columns.Add calls; the Add order alone decides the column
        /// order of the table. The helper methods receive the row together with the column objects
        /// and write the values into those cells.
        /// </summary>
        private static DataTable AuftragInDataTable(Fertigungsauftrag FEAuftrag)
        {
            DataTable t = new DataTable(AuftragTabelle);

            DataColumn c14 = new DataColumn(AuftragID, typeof(int));
            DataColumn c15 = new DataColumn(AuftragWerkbereichID, typeof(int));
            DataColumn c16 = new DataColumn(AuftragNummer, typeof(string));
            DataColumn c17 = new DataColumn(HauptFertigungsauftrag, typeof(string));
            DataColumn c18 = new DataColumn(UnterAufträge, typeof(string));
            DataColumn c19 = new DataColumn(AuftragBarcode, typeof(string));
            DataColumn c20 = new DataColumn(AuftragTechNummer, typeof(string));
            DataColumn c21 = new DataColumn(AuftragTechBezeichnung, typeof(string));
            DataColumn c22 = new DataColumn(AuftragSollmenge, typeof(decimal));
            DataColumn c23 = new DataColumn(AuftragSollmengeWE, typeof(string));
            DataColumn c24 = new DataColumn(AuftragZusatzmenge, typeof(decimal));
            DataColumn c25 = new DataColumn(AuftragZusatzmengeWE, typeof(string));
            DataColumn c26 = new DataColumn(AuftragBearbeiter, typeof(string));
            DataColumn c27 = new DataColumn(AuftragKundennr, typeof(string));
            DataColumn c27_2 = new DataColumn(AuftragKundenLieferAdresse, typeof(string));
            DataColumn c28 = new DataColumn(AuftragKundenBez, typeof(string));
            DataColumn c29 = new DataColumn(AuftragKundenABC, typeof(string));
            DataColumn c30 = new DataColumn(AuftragFirmenBez1, typeof(string));
            DataColumn c31 = new DataColumn(AuftragFirmenBez2, typeof(string));
            DataColumn c32 = new DataColumn(AuftragFirmenStraße, typeof(string));
            DataColumn c33 = new DataColumn(AuftragFirmenStadt, typeof(string));
            DataColumn c34 = new DataColumn(AuftragErstelltAm, typeof(string));
            DataColumn c35 = new DataColumn(AuftragTelefon, typeof(string));
            DataColumn c36 = new DataColumn(AuftragTelefax, typeof(string));
            DataColumn c37 = new DataColumn(AuftragFAStart, typeof(DateTime));
            DataColumn c38 = new DataColumn(AuftragFAEnde, typeof(DateTime));
            DataColumn c43 = new DataColumn(AuftragGewicht, typeof(decimal));
            DataColumn c44 = new DataColumn(AuftragGewichtWE, typeof(string));
            DataColumn c50 = new DataColumn("User", typeof(string));
            DataColumn c52 = new DataColumn("Termin", typeof(DateTime));
            DataColumn c53 = new DataColumn("TechBarcode", typeof(string));
            DataColumn c55 = new DataColumn("FaBarcode", typeof(string));
            DataColumn c56 = new DataColumn("ArtNummer", typeof(string));
            DataColumn c57 = new DataColumn("ArtNummer2", typeof(string));
            DataColumn c58 = new DataColumn("AuftragWaWiAuftrNr", typeof(string));
            DataColumn c59 = new DataColumn("AuftragWaWiBestellNr", typeof(string));
            DataColumn c60 = new DataColumn("LieferDatum", typeof(DateTime));
            DataColumn c61 = new DataColumn("TechBemerkung", typeof(string));
            DataColumn c62 = new DataColumn(AuftragZeichnungsNr, typeof(string));
            DataColumn c63 = new DataColumn(AuftragVersion, typeof(string));
            DataColumn c64 = new DataColumn(AuftragVersionVom, typeof(DateTime));
            DataColumn c65 = new DataColumn(AuftragZeichnungsNrVersion, typeof(string));
            DataColumn c66 = new DataColumn(AuftragZeichnungsNrVom, typeof(DateTime));
            DataColumn c71 = new DataColumn("feLangtext", typeof(string));
            DataColumn c72 = new DataColumn("TechLangtext", typeof(string));
            DataColumn c73 = new DataColumn("KW", typeof(string));
            DataColumn c77 = new DataColumn("Eingelagert", typeof(string));
            DataColumn c78 = new DataColumn("Istmenge", typeof(string));
            DataColumn c89 = new DataColumn("ArtBez1", typeof(string));
            DataColumn c90 = new DataColumn("ArtBez2", typeof(string));
            DataColumn cIstMuster = new DataColumn("IstMuster", typeof(bool));
            DataColumn cIstSummarisch = new DataColumn("IstFix", typeof(bool));
            DataColumn c91 = new DataColumn("AU_Bearbeiter", typeof(string));
            DataColumn c92 = new DataColumn("ArtikelBez", typeof(string));
            DataColumn c93 = new DataColumn("Transportdienst", typeof(string));
            DataColumn c94 = new DataColumn("Transportart", typeof(string));
            DataColumn c95 = new DataColumn("Versandinfo", typeof(string));
            DataColumn c96 = new DataColumn("Lagerplatz", typeof(string));

            t.Columns.Add(c14);
            t.Columns.Add(c15);
            t.Columns.Add(c16);
            t.Columns.Add(c17);
            t.Columns.Add(c18);
            t.Columns.Add(c19);
            t.Columns.Add(c20);
            t.Columns.Add(c21);
            t.Columns.Add(c22);
            t.Columns.Add(c23);
            t.Columns.Add(c24);
            t.Columns.Add(c25);
            t.Columns.Add(c26);
            t.Columns.Add(c27);
            t.Columns.Add(c27_2);
            t.Columns.Add(c28);
            t.Columns.Add(c29);
            t.Columns.Add(c30);
            t.Columns.Add(c31);
            t.Columns.Add(c32);
            t.Columns.Add(c33);
            t.Columns.Add(c34);
            t.Columns.Add(c35);
            t.Columns.Add(c36);
            t.Columns.Add(c50);
            t.Columns.Add(c52);
            t.Columns.Add(c53);
            t.Columns.Add(c55);
            t.Columns.Add(c37);
            t.Columns.Add(c38);
            t.Columns.Add(c43);
            t.Columns.Add(c44);
            t.Columns.Add(c56);
            t.Columns.Add(c57);
            t.Columns.Add(c58);
            t.Columns.Add(c59);
            t.Columns.Add(c60);
            t.Columns.Add(c61);
            t.Columns.Add(c62);
            t.Columns.Add(c63);
            t.Columns.Add(c64);
            t.Columns.Add(c65);
            t.Columns.Add(c66);
            t.Columns.Add(c71);
            t.Columns.Add(c72);
            t.Columns.Add(c73);
            t.Columns.Add(c77);
            t.Columns.Add(c78);
            t.Columns.Add(c89);
            t.Columns.Add(c90);
            t.Columns.Add(cIstMuster);
            t.Columns.Add(cIstSummarisch);
            t.Columns.Add(c91);
            t.Columns.Add(c95);
            t.Columns.Add(c93);
            t.Columns.Add(c94);
            t.Columns.Add(c92);
            t.Columns.Add(c96);

            // The row is created from the table schema, filled by the helpers, and added to the
            // table only at the end.
            DataRow r = t.NewRow();
            GetFertigungsauftragAllgemeineDaten(FEAuftrag, r, c14, c15, c16, c17, c18, c50, cIstMuster, c26, c96);
            GetFertigungsauftragNummernUndBezeichnungen(FEAuftrag, r, c20, c21, c62, c63, c64, c65, c66, c56, c57, c89, c90);
            GetFertigungsauftragBarcodeDaten(FEAuftrag, r, c55, c19, c53);
            GetFertigungsauftragMengenDaten(FEAuftrag, r, c22, c23, c24, c25, c78, c77);
            GetFertigungsauftragTermindaten(FEAuftrag, r, c34, c37, c38, c52, c73);

            // A positive ParentFAID marks a sub-order. LoadAbsoluteRootID resolves that parent ID
            // to a root order, and the document assignments of the root are loaded. An order whose
            // ParentFAID is zero or negative uses its own BelegZuordnungCollection.
            if (FEAuftrag.ParentFAID > 0)
            {
                //Überordnung -> WaWi-Daten werden vom Hauptfertigungsauftrag gezogen
                BelegZuordnungCollection zList =
                    BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(
                        PPS.Fertigungsaufträge.Fertigungsauftrag.LoadAbsoluteRootID(FEAuftrag.ParentFAID));
                // Both branches fill the same customer, order number, delivery and shipping
                // columns and the IstFix flag. They differ only in which assignment collection
                // they read.
                WaWiDaten_Ermitteln(FEAuftrag, zList, c27, c27_2, c28, c58, c59, c60, c91, c95, c93, c94, c92, cIstSummarisch, c29, ref r);
            }
            else
            {
                WaWiDaten_Ermitteln(FEAuftrag, FEAuftrag.BelegZuordnungCollection, c27, c27_2, c28, c58, c59, c60, c91, c95, c93, c94, c92, cIstSummarisch, c29, ref r);
            }

            // Short and long texts and the technology weight are written after the document data,
            // still into the same row.
            GetFertigungsauftragKurzUndLangtexte(FEAuftrag, r, c71, c72, c61);
            GetFertigungsauftragTechnologieGewicht(FEAuftrag, r, c43, c44);

            // Adding the row here checks it against the column types. A helper that wrote a value
            // of the wrong type would already have failed when it set the cell.
            t.Rows.Add(r);
            return t;
        }

        /// <summary>
        /// Druck der Arbeitsgänge.
        /// </summary>
        public static void BDEListenDrucken(Fertigungsauftrag FEAuftrag, System.Windows.Forms.Form Parent, bool Quick, int FilterFap, int FilterArbeitskraftID, int FilterMaschinenID)
        {
            // A null order returns without any message, unlike DruckLohn.
            if (FEAuftrag == null)
                return;

            DataSet DS = new DataSet("BDE-Liste");
            // The BDE list uses the normal material table and no wage slip mode, and it passes on
            // all three history filters.
            AlleTablesDrucken(DS, FEAuftrag, FilterFap, FilterArbeitskraftID, FilterMaschinenID, false, false);
            Drucken(DS, ModulNummer.PPSModul, Formular.Maske.Produktionssteuerung, Formular.SubMaske.AG_BDEErfassung, 0, Parent, Quick, null);
            // The DataSet is disposed right after Drucken returns. Drucken catches its own
            // exceptions, so a print error does not skip this line.
            DS.Dispose();
        }

        /// <summary>
        /// Sends DS to the form kernel together with the parameter list DP. A null DP is replaced
        /// by a new list, and the company short name of the current client is always appended to
        /// whichever list is used.
        /// </summary>
        private static void Drucken(DataSet DS, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubmaskeID, int VarianteID, System.Windows.Forms.Form Parent, bool Quick, ArrayList DP)
        {
            if (DP == null)
                DP = new ArrayList();

            DP.Add(new FormParam("MandantKurzBez", User.Current.Mandant.Firmenkurzbez));

            try
            {
                if (Quick)
                {
                    // The form ID for the direct print is encoded from the PPS module, the mask,
                    // the sub-mask and the variant.
                    int formID = Tools.EncodeID(ModulNummer.PPSModul, MaskeID, SubmaskeID, VarianteID);
                    FormularModul.KernelBase.CreateKernel(User.Current).QuickPrint(formID, null, DP, true, true, null, DS, null, "");
                }
                else
                {
                    // Without Quick, a preview form that gets the DataSet and the parameters is
                    // opened as an MDI child of Parent.
                    MdiHelper.AddChild(new PreviewForm(User.Current, ModulID, MaskeID, SubmaskeID, VarianteID, DP, DS, null, false), Parent);
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Prints the wage slip. The IstLohnschein flag is true, and FilterID is passed as the FAP
        /// filter of the history table. A null order shows a translated error box on the main
        /// window instead of printing.
        /// </summary>
        public static void DruckLohn(Fertigungsauftrag FEAuftrag, System.Windows.Forms.Form Parent, bool Quick, int FilterID, int FilterArbeitskraftID, int FilterMaschinenID)
        {
            if (FEAuftrag == null)
            {
                System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der übergebene Fertigungsauftrag hat den Wert null.\n"), "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            DataSet DS = new DataSet("Lohnschein");
            AlleTablesDrucken(DS, FEAuftrag, FilterID, FilterArbeitskraftID, FilterMaschinenID, true, false);
            Drucken(DS, ModulNummer.PPSModul, Formular.Maske.Produktionssteuerung, Formular.SubMaske.LohnKalkulation, 0, Parent, Quick, null);
        }

        /// <summary>
        /// Prints labels from the total material variant, with no history filters. The number of
        /// labels is passed twice: once as a form parameter and once as the special Copies
        /// parameter, which controls the printed copies.
        /// </summary>
        public static void EtikettenDruck(Fertigungsauftrag Auftrag, int AnzahlEtiketten, decimal Mengepro, System.Windows.Forms.Form Parent, bool Quick)
        {
            DataSet DS = new DataSet("Etikettendruck");
            ArrayList DP = new ArrayList
            {
                new FormParam("MengeProEtikett", Mengepro),
                new FormParam("AnzahlEtiketten", AnzahlEtiketten),
                new FormParam("MandantKurzBez", User.Current.Mandant.Firmenkurzbez),
                new FormParam(FormParam.SpecialParam.Copies, "Kopien", AnzahlEtiketten)
            };

            try
            {
                // Building the tables sits inside the try block, so a failure there is also
                // reported through the notification and not thrown to the caller. The finally
                // block disposes the DataSet in every case.
                AlleTablesDrucken(DS, Auftrag, 0, 0, 0, false, true);
                Drucken(DS, ModulNummer.PPSModul, Formular.Maske.Produktionssteuerung, Formular.SubMaske.Etikettendruck, 0, Parent, Quick, DP);
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e);
            }
            finally
            {
                DS.Dispose();
            }
        }

        /// <summary>
        /// Baut ein DataTable aus den FAP des Fertigungsauftrags eines Materialentnahmescheins
        /// </summary>
        /// <param name="MS">Materialentnahmeschein</param>
        private static DataTable FAPsInDataTable(Materialentnahmeschein MS)
        {
            // Builds one row per position of the order linked to the entry slip. The columns are
            // added in the order FAPID, Bezeichnung, AuftragID, which differs from the order in
            // which they are declared.
            DataTable RetVal = new DataTable("FAPTabelle");

            DataColumn c1 = new DataColumn("FAPID", typeof(int));
            DataColumn c2 = new DataColumn("AuftragID", typeof(int));
            DataColumn c3 = new DataColumn("Bezeichnung", typeof(string));

            RetVal.Columns.Add(c1);
            RetVal.Columns.Add(c3);
            RetVal.Columns.Add(c2);

            foreach (FertigungsauftragPosition fap in MS.Fertigungsauftrag.GetAllePositionen())
            {
                DataRow t = RetVal.NewRow();
                t[c1] = fap.ID;
                t[c2] = fap.AuftragID;
                // Only material positions get a description, namely the work step name of their
                // upper position's technology position. Rows of all other position types keep
                // DBNull in Bezeichnung.
                if (fap.Typ == FAPositionsTyp.Material)
                    t[c3] = fap.OberPosition.TechPosition.Arbeitsgang.Bezeichnung;

                RetVal.Rows.Add(t);
            }

            return RetVal;
        }

        /// <summary>
        /// Prints the defect collection card. The data build matches the BDE list, and only the
        /// sub-mask differs. A null order returns silently.
        /// </summary>
        public static void FehlerSammelDruck(Fertigungsauftrag FA, System.Windows.Forms.Form Parent, bool Quick, int FilterID, int FilterArbeitskraftID, int FilterMaschinenID)
        {
            if (FA == null)
            {
                return;
            }

            DataSet DS = new DataSet("Fehlersammelkarte");
            AlleTablesDrucken(DS, FA, FilterID, FilterArbeitskraftID, FilterMaschinenID, false, false);
            Drucken(DS, ModulNummer.PPSModul, Formular.Maske.Produktionssteuerung, Formular.SubMaske.FehlerSammelKarte, 0, Parent, Quick, null);
        }

        /// <summary>
        /// Builds the external-service article table from the order's direct work step positions.
        /// Its FapId column is the parent of the FLPositionZuFAP relation in AlleTablesDrucken.
        /// </summary>
        private static DataTable FremdleistungArtikelDataTable(Fertigungsauftrag FEAuftrag)
        {
            // A null order is rejected here with an exception, while the print entry points check
            // for null themselves before calling.
            if (FEAuftrag == null)
                throw new ArgumentNullException("Methode FremdleistungArtikelDataTable:\nAuftrag darf nicht leer sein.");

            DataTable t = new DataTable(FLArtikelTabelle);

            DataColumn FapId = new DataColumn(FLFapID, typeof(int));
            DataColumn FLPositionNr = new DataColumn("FLPositionNr", typeof(string));
            DataColumn FLArtikelNr = new DataColumn("FLArtikelNr", typeof(string));
            DataColumn FLArtikelBez = new DataColumn("FLArtikelBez", typeof(string));
            DataColumn FLArtikelBez2 = new DataColumn("FLArtikelBez2", typeof(string));
            DataColumn PositionArt = new DataColumn("PositionArt", typeof(string));
            DataColumn KalkLieferant = new DataColumn("FLKalkulierterLieferantBezeichnung", typeof(string));

            t.Columns.Add(FapId);
            t.Columns.Add(FLPositionNr);
            t.Columns.Add(PositionArt);
            t.Columns.Add(FLArtikelNr);
            t.Columns.Add(FLArtikelBez);
            t.Columns.Add(FLArtikelBez2);
            t.Columns.Add(KalkLieferant);

            // Only positions flagged as external production produce a row. An order without such
            // positions yields an empty table that still has all columns, so the relation lookups
            // find the FapId column.
            foreach (FertigungsauftragPosition fap in FEAuftrag.GetDirekteAGPositionen())
            {
                if (fap.IstFremdfertigung)
                {
                    DataRow r = t.NewRow();
                    // The helper fills the position number, the article number and descriptions,
                    // the position kind and the calculated supplier name into the new row through
                    // the passed column objects.
                    GetFremdleistungsInformationen(fap, r, FapId, FLPositionNr, FLArtikelNr, FLArtikelBez, FLArtikelBez2,
                        PositionArt, KalkLieferant);

                    t.Rows.Add(r);
                }
            }

            return t;
        }

        #endregion TableToDataSetConverter und Sonstiges
    }
}
