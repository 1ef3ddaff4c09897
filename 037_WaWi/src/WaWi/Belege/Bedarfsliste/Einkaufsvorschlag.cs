/*
 * Represents one purchase-proposal row of the bedarfsliste table: it loads, saves and deletes that
 * row, lazily resolves the related article, supplier, customer and supplier catalogue entry, and
 * computes a suggested order quantity. The ID constructor reads the row and, when the article
 * resolves, fills the stock fields through UpdateLagerInformationen.
 * BestellMengenVorschlagBerechnen combines those stock fields with MinBestand, NormBestand or
 * MaxBestand, chosen by the ArtikelBedarfsAlgorithmus, and with the Aufträge and Bestellungen
 * lists, either as plain sums or as a date-ordered running balance read from the lagerplanung
 * table. Save writes the row inside a transaction, inserting it first when it is new, or removes
 * it when the proposal is not Permanent.
 */
namespace WaWi.Belege.Bedarfsliste
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    using WindowsControlLibrary;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Artikel.Lagerverwaltung;
    using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
    using WaWi.Artikel.Lieferantenkatalog;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using WaWi.Geschäftspartner;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls.Einheiten;

    using static System.Math;

    public class Einkaufsvorschlag : IDatabaseRow
    {
        /// <summary>
        /// BelegTyp values matched against einkaufbeleg.BelegTyp by LetzteBestellung (this one) and
        /// LetztePreisanfrage (the next one).
        /// </summary>
        private const int BelegTypBestellung = -1073741822;
        private const int BelegTypPreisanfrage = -1073741823;

        public int ArtikelID;
        /// <summary>
        /// Demand conditions that are filled from outside; they are summed by VerfügtMenge and feed
        /// both modes of BestellMengenVorschlagBerechnen.
        /// </summary>
        private List<ArtikelBestandsbedingung> aufträge = new List<ArtikelBestandsbedingung>();
        /// <summary>
        /// Chooses which stock target BestellMengenVorschlagBerechnen uses; with the default
        /// NullBestand the target quantity stays zero.
        /// </summary>
        private ArtikelBedarfsAlgorithmus alg = ArtikelBedarfsAlgorithmus.NullBestand;
        public decimal Bestand;
        public decimal Bestellt;
        private List<ArtikelBestandsbedingung> bestellungen = new List<ArtikelBestandsbedingung>();
        public decimal MengeVK;
        public decimal MengeVKMitSchranke;
        /// <summary>
        /// Separate cache flags and values for the two calculation modes; a call with Cached
        /// returns a stored value only when the flag for the requested mode is set.
        /// </summary>
        private bool bestellMengenVorschlag_mitNullSchranke_cached;
        private bool bestellMengenVorschlag_summiert_cached;
        private decimal bestellMengenVorschlag_mitNullSchranke;
        private decimal bestellMengenVorschlag_summiert;
        public bool BestellungErstellt;
        public bool Ausgegraut;
        public int FremdleistungFAPID;
        public int lagerplanungid;

        public WaWiEinheit WaWiEinheit;

        #region Artikel
        private Artikel artikel;

        public string Artikelnummer = "";

        #endregion

        public List<ArtikelBestandsbedingung> Aufträge
        {
            get { return aufträge; }
        }

        public ArtikelBedarfsAlgorithmus ArtikelBedarfsAlgorithmus
        {
            get => alg;
            set => alg = value;
        }

        public PositionsTyp postyp;
        private bool preisanfrageErstellt;

        public bool PreisanfrageErstellt
        {
            // Both dates default to DateTime.MinValue when no document exists, so with no history
            // the comparison is false and only the stored flag decides; either getter may run a
            // database query on first use.
            get => (LetztePreisanfrage.Date > LetzteBestellung.Date) || preisanfrageErstellt;
            set
            {
                preisanfrageErstellt = value;
            }
        }

        private ZephirDate letztePreisanfrage;

        private ZephirDate letzteBestellung;
        private decimal ekp;
        public LagerPlatz Lager;
        public string Bemerkungen = "";
        public string Bez1 = "";
        public string Bez2 = "";
        public string Einheit = "";
        public decimal Rabatt;
        public ZephirDate Lieferfrist;

        public ZephirDate LetzteBestellung
        {
            get
            {
                // The result is cached, including the MinValue placeholder, so each instance
                // queries at most once; later changes to ArtikelID or Lager do not trigger a new
                // query unless the setter clears the field.
                if (letzteBestellung == null)
                {
                    if (ArtikelID != 0)
                    {
                        // Takes the newest change date of any order document containing this
                        // article, restricted to the proposal's warehouse only when lagersplitten
                        // is set and Lager is not null.
                        using (IDataReaderEx hit = dbConn.getResultReaderEx("SELECT MAX(b.dateLetzteAenderung) AS dateLetzteAenderung FROM bestellungartikelpositionen p JOIN einkaufbeleg b ON p.BestellungID=b.BelegID WHERE b.BelegTyp=" + BelegTypBestellung.ToString() +
                            " AND p.ArtikelID=" + ArtikelID.ToString() + ((lagersplitten && Lager != null) ? " AND p.LagerplatzID=" + Lager.ID.ToString() : "")))
                        {
                            if (hit.Read())
                            {
                                if (!hit.IsDBNull("dateLetzteAenderung")) letzteBestellung = new ZephirDate(hit.GetDateTime("dateLetzteAenderung"));
                            }
                        }
                    }
                }
                return letzteBestellung ?? (letzteBestellung = new ZephirDate(DateTime.MinValue));
            }
            set => letzteBestellung = value;
        }

        public ZephirDate LetztePreisanfrage
        {
            get
            {
                // Same lazy lookup as LetzteBestellung, but for documents of the price-request
                // type; ArtikelID 0 skips the query and yields DateTime.MinValue.
                if (letztePreisanfrage == null)
                {
                    if (ArtikelID != 0)
                    {
                        using (IDataReaderEx hit = dbConn.getResultReaderEx("SELECT MAX(b.dateLetzteAenderung) AS dateLetzteAenderung FROM bestellungartikelpositionen p JOIN einkaufbeleg b ON p.BestellungID = b.BelegID WHERE b.BelegTyp = " + BelegTypPreisanfrage.ToString() +
                            " AND p.ArtikelID = " + ArtikelID.ToString() + ((lagersplitten && Lager != null) ? " AND p.LagerplatzID=" + Lager.ID.ToString() : "")))
                        {
                            if (hit.Read())
                            {
                                if (!hit.IsDBNull("dateLetzteAenderung")) letztePreisanfrage = new ZephirDate(hit.GetDateTime("dateLetzteAenderung"));
                            }
                        }
                    }
                }
                if (letztePreisanfrage == null) letztePreisanfrage = new ZephirDate(DateTime.MinValue);
                return letztePreisanfrage;
            }
            set => letztePreisanfrage = value;
        }

        public decimal NormBestand;
        public decimal MinBestand;
        public decimal MaxBestand;

        public decimal Reserviert;

        /// <summary>
        /// Gibt die verfügte Menge des Artikels in der Lagereinheit an
        /// </summary>
        public decimal Verfügt;

        /// <summary>
        /// Sums Menge over the Aufträge list, giving zero for an empty list; unlike the Verfügt
        /// field it is computed on every access.
        /// </summary>
        public decimal VerfügtMenge
        {
            get
            {
                decimal menge = new decimal();
                foreach (ArtikelBestandsbedingung b in aufträge)
                {
                    menge += b.Menge;
                }
                return menge;
            }
        }

        public decimal InProduktion;
        public decimal InFAaberEingelagert;
        public decimal Produziert;

        public List<ArtikelBestandsbedingung> Bestellungen
        {
            get { return bestellungen; }
        }

        private List<ArtikelBestandsbedingung> fertigungsaufträge = new List<ArtikelBestandsbedingung>();

        public List<ArtikelBestandsbedingung> Fertigungsaufträge
        {
            get { return fertigungsaufträge; }
        }

        #region Liefermengen

        /// <summary>
        /// One dated quantity from the lagerplanung table, used to build a running stock balance
        /// ordered by Liefertermin.
        /// </summary>
        private class Liefermenge
        {
            public decimal Menge;
            public DateTime Liefertermin;
            public LagerplanungsTyp Lagerplanungstyp;

            public Liefermenge(decimal Menge, DateTime Liefertermin, LagerplanungsTyp Typ)
            {
                // Entries whose planning type has ID 1 are stored with the opposite sign, so every
                // entry can later simply be added to the running balance.
                this.Menge = (Typ.ID == 1) ? -Menge : Menge;
                this.Liefertermin = Liefertermin;
                this.Lagerplanungstyp = Typ;
            }

            /// <summary>
            /// Sorts by Liefertermin in ascending order and collapses entries with the same date
            /// into one. Example: dates 3,1,3,2 give pivot 3 (middle index 2), a lower list with 1
            /// and 2 and one merged entry for 3; the recursion on the lower list then yields 1,2,3.
            /// </summary>
            public static List<Liefermenge> QuickSortAndMerge(List<Liefermenge> Liste)
            {
                // Lists of zero or one entry are returned as the same instance without copying.
                if (Liste.Count < 2) return Liste;

                List<Liefermenge> SubListe1 = new List<Liefermenge>(Liste.Count >> 1);
                List<Liefermenge> SubListe2 = new List<Liefermenge>(Liste.Count >> 1);
                List<Liefermenge> Merge = new List<Liefermenge>(1);

                //pivot-element wählen
                DateTime pivot = Liste[Liste.Count >> 1].Liefertermin;

                foreach (Liefermenge Test in Liste)
                {
                    if (Test.Liefertermin < pivot) SubListe1.Add(Test);
                    else if (Test.Liefertermin > pivot) SubListe2.Add(Test);
                    else
                    {
                        // The first entry with the pivot date is kept and mutated: the quantities
                        // of later entries with that date are added to its Menge, so the caller's
                        // objects change too.
                        if (Merge.Count == 0) Merge.Add(Test);//erstes Element mit diesem Liefertermin
                        else Merge[0].Menge += Test.Menge;//weitere Elemente mit diesem Liefertermin
                    }
                }

                if (SubListe1.Count > 1) SubListe1 = QuickSortAndMerge(SubListe1);

                if (SubListe2.Count > 1) SubListe2 = QuickSortAndMerge(SubListe2);

                // Concatenating lower part, merged pivot entry and upper part keeps the ascending
                // order; because equal dates always land in the same partition, each date appears
                // only once in the result.
                SubListe1.AddRange(Merge);
                if (SubListe2.Count > 0) SubListe1.AddRange(SubListe2);

                return SubListe1;
            }
        }

        #endregion

        /// <summary>
        /// Returns the suggested order quantity in the sign convention of the local bestand:
        /// positive means more is needed. With MitNullSchranke and a positive ArtikelID it uses the
        /// date-ordered planning entries; in every other case it sums Aufträge minus Bestellungen,
        /// and then stores the result in the summed cache even if MitNullSchranke was requested.
        /// </summary>
        public decimal BestellMengenVorschlagBerechnen(bool MitNullSchranke, bool Cached)
        {
            if (Cached)
            {
                if (bestellMengenVorschlag_summiert_cached && !MitNullSchranke) return bestellMengenVorschlag_summiert;
                if (bestellMengenVorschlag_mitNullSchranke_cached && MitNullSchranke) return bestellMengenVorschlag_mitNullSchranke;
            }

            // Starts as negated free stock: for example Bestand 40, InProduktion 10 and
            // InFAaberEingelagert 5 give 5 - 10 - 40 = -45.
            decimal bestand = InFAaberEingelagert - InProduktion - Bestand;
            decimal liefermenge = new decimal();
            // Starts at -Bestand and, under MinMaxBestand, accumulates further quantities; it
            // becomes the base of the MinMax result.
            decimal bestellmenge_nullschranke = -Bestand;

            #region Liefermenge aus einkaufsvorschlag bestimmen

            // Target quantity added to the need: MinBestand for MinBestand and MinMaxBestand, the
            // larger of MinBestand and NormBestand for NormBestand, and zero otherwise.
            if (alg == ArtikelBedarfsAlgorithmus.MinBestand || alg == ArtikelBedarfsAlgorithmus.MinMaxBestand)
            {
                liefermenge = MinBestand;
            }
            else if (alg == ArtikelBedarfsAlgorithmus.NormBestand)
            {
                liefermenge = Max(MinBestand, NormBestand);
            }
            #endregion

            // Upper limit for MinMaxBestand; it starts at MaxBestand and grows by Verfügt and
            // Reserviert quantities.
            decimal maximumverfügung = MaxBestand;

            #region Nullschranke Überlaufprüfung

            if (MitNullSchranke && ArtikelID > 0)
            {
                //Template-Methode: wir sammeln alle relevanten Lieferungen und Sortieren sie nach Liefertermin
                List<Liefermenge> LiefermengenListe = new List<Liefermenge>();
                List<Liefermenge> LiefermengenMaxListe = new List<Liefermenge>();
                // The query prefix ends with " AND " so that either an ID filter on documents or
                // on production orders can be appended in the loops below.
                string parametrisierteabfrage = "SELECT dateTermin,ePlanungstyp,fpMenge FROM lagerplanung l WHERE VariantenID=" + ArtikelID.ToString() + " AND ePlanungstyp IN(1,2,3) AND ";
                if (lagersplitten && Lager != null)
                {
                    parametrisierteabfrage += "l.LagerplatzID =" + Lager.ID.ToString() + " AND ";
                }
                string helpstring = "";

                List<int> belegids = new List<int>();
                List<int> favids = new List<int>();

                // belegids and favids are filled here from both lists and then drive the
                // wawibelegid and FertigungsauftragID filters below.
                ArtikelBestandsbedingung.GetBelegUndFAids(Bestellungen, belegids, favids);
                ArtikelBestandsbedingung.GetBelegUndFAids(Aufträge, belegids, favids); // Dies ist unschön aber spart sehr viel Zeit

                for (int i = 0; i < belegids.Count; i++)
                {
                    helpstring += "," + belegids[i].ToString();
                    // Queries in batches of at most 500 IDs: 1200 IDs trigger queries at i = 499,
                    // 999 and 1199 with 500, 500 and 200 IDs. An empty ID list runs no query.
                    if (i == belegids.Count - 1 || i % 500 == 499)
                    {//temporäre Datenbankabfrage starten
                        // helpstring always begins with a comma, so Substring(1) drops the leading
                        // one.
                        using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(parametrisierteabfrage + "l.wawibelegid IN (" + helpstring.Substring(1) + ")"))
                        {
                            while (reader.Read())
                            {
                                LagerplanungsTyp Testtyp = LagerplanungsTyp.GetByID(reader.GetInt16("ePlanungstyp"));
                                // Under MinMaxBestand, Verfügt and Reserviert entries go to a
                                // separate list that is processed after all other entries;
                                // otherwise every entry goes to the main list.
                                if ((Testtyp.ID == LagerplanungsTyp.Verfügt.ID || Testtyp.ID == LagerplanungsTyp.Reserviert.ID) && alg == ArtikelBedarfsAlgorithmus.MinMaxBestand)
                                {
                                    LiefermengenMaxListe.Add(new Liefermenge(reader.GetDecimal("fpMenge"), reader.GetDateTime("dateTermin"), Testtyp));
                                }
                                else
                                {
                                    LiefermengenListe.Add(new Liefermenge(reader.GetDecimal("fpMenge"), reader.GetDateTime("dateTermin"), Testtyp));
                                }
                            }
                        }
                        helpstring = ""; //RAM aufwand reduzieren
                    }
                }
                for (int i = 0; i < favids.Count; i++)
                {
                    helpstring += "," + favids[i].ToString();
                    if (i == favids.Count - 1 || i % 500 == 499)
                    {//temporäre Datenbankabfrage starten
                        using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(parametrisierteabfrage + "l.FertigungsauftragID IN(" + helpstring.Substring(1) + ")"))
                        {
                            while (reader.Read())
                            {
                                LagerplanungsTyp Testtyp = LagerplanungsTyp.GetByID(reader.GetInt16("ePlanungstyp"));
                                if ((Testtyp.ID == LagerplanungsTyp.Verfügt.ID || Testtyp.ID == LagerplanungsTyp.Reserviert.ID) && alg == ArtikelBedarfsAlgorithmus.MinMaxBestand)
                                {
                                    LiefermengenMaxListe.Add(new Liefermenge(reader.GetDecimal("fpMenge"), reader.GetDateTime("dateTermin"), Testtyp));
                                }
                                else
                                {
                                    LiefermengenListe.Add(new Liefermenge(reader.GetDecimal("fpMenge"), reader.GetDateTime("dateTermin"), Testtyp));
                                }
                            }
                        }
                        helpstring = ""; //RAM aufwand reduzieren
                    }
                }

                // Sorting also merges entries with the same date, so the balance below moves in
                // one step per date.
                LiefermengenListe = Liefermenge.QuickSortAndMerge(LiefermengenListe);
                LiefermengenMaxListe = Liefermenge.QuickSortAndMerge(LiefermengenMaxListe);

                //setze Startreferenz
                bestand += liefermenge;
                decimal NullschrankenOverflow = new decimal();

                //prüfe ob die Nullschranke verletzt ist           
                for (int i = 0; i < LiefermengenListe.Count; i++)
                {
                    bestand += LiefermengenListe[i].Menge;
                    // Only entries dated after the time returned by the database connection can
                    // raise the peak, so the result is the largest need reached at a future date,
                    // and never below zero.
                    if ((LiefermengenListe[i].Liefertermin > User.Current.Datenbankverbindung.GetDateTime()) && (NullschrankenOverflow < bestand)) NullschrankenOverflow = bestand;
                    // ...vermindere das Maximum wenn auf Lager gelegt und ist im Sollbestand enthalten (minmax check für summe aufträge, die gelegt werden basiert auf Sollbestand)
                    if (alg == ArtikelBedarfsAlgorithmus.MinMaxBestand)
                    {
                        // Under MinMaxBestand this list holds only entries that are neither
                        // Verfügt nor Reserviert, so in practice their quantities accumulate in
                        // bestellmenge_nullschranke.
                        if (LiefermengenListe[i].Lagerplanungstyp.ID == LagerplanungsTyp.Verfügt.ID || LiefermengenListe[i].Lagerplanungstyp.ID == LagerplanungsTyp.Reserviert.ID)
                            maximumverfügung += LiefermengenListe[i].Menge;
                        else bestellmenge_nullschranke += LiefermengenListe[i].Menge;
                    }
                }

                if (alg == ArtikelBedarfsAlgorithmus.MinMaxBestand)
                {
                    //prüfe ob die Nullschranke verletzt ist           
                    for (int i = 0; i < LiefermengenMaxListe.Count; i++)
                    {
                        // The balance continues from the end of the main list, so these entries
                        // are added on top of all other planning entries regardless of their
                        // dates.
                        bestand += LiefermengenMaxListe[i].Menge;
                        if ((LiefermengenMaxListe[i].Liefertermin > User.Current.Datenbankverbindung.GetDateTime()) && (NullschrankenOverflow < bestand)) NullschrankenOverflow = bestand;
                        // ...vermindere das Maximum wenn auf Lager gelegt und ist im Sollbestand enthalten
                        if (LiefermengenMaxListe[i].Lagerplanungstyp.ID == LagerplanungsTyp.Verfügt.ID || LiefermengenMaxListe[i].Lagerplanungstyp.ID == LagerplanungsTyp.Reserviert.ID)
                            maximumverfügung += LiefermengenMaxListe[i].Menge;
                    }
                }

                // The final balance counts even when the last entries are not in the future.
                if (NullschrankenOverflow < bestand) NullschrankenOverflow = bestand;

                bestellMengenVorschlag_mitNullSchranke_cached = true;
                // Under MinMaxBestand a non-zero peak is replaced by the limit plus
                // bestellmenge_nullschranke, capped at the limit minus Bestand. Example:
                // MaxBestand 100 plus Reserviert 5 gives 105, Bestand 30 and other entries 10 give
                // -20, so 85 is capped to 105 - 30 = 75.
                if (alg == ArtikelBedarfsAlgorithmus.MinMaxBestand && maximumverfügung != decimal.Zero && NullschrankenOverflow != decimal.Zero)
                {
                    NullschrankenOverflow = maximumverfügung + bestellmenge_nullschranke;
                    if (NullschrankenOverflow + Bestand > maximumverfügung) NullschrankenOverflow = maximumverfügung - Bestand;
                }
                // Stores the value in the cache for this mode while returning it.
                return bestellMengenVorschlag_mitNullSchranke = NullschrankenOverflow;
            }
            #endregion
            #region Liefermenge nun aus Aufträgen bestimmen

            else // Nullschranke ignoriert
            {
                // Net demand of the lists plus the target quantity; under MinMaxBestand a zero
                // total skips the limit calculation below.
                decimal auftragssumme = new decimal();
                //Summiert Bestand nach Lieferterminen gestaffelt
                foreach (ArtikelBestandsbedingung be in Aufträge)
                {
                    // Under MinMaxBestand every order quantity also raises the upper limit.
                    if (alg == ArtikelBedarfsAlgorithmus.MinMaxBestand)
                    {
                        maximumverfügung += be.Menge;
                        bestand += be.Menge;
                    }
                    else bestand += be.Menge;
                    auftragssumme += be.Menge;
                }
                foreach (ArtikelBestandsbedingung be in Bestellungen)
                {
                    // Existing orders reduce the need; under MinMaxBestand they also reduce the
                    // base for the limit.
                    bestand -= be.Menge;
                    auftragssumme -= be.Menge;
                    if (alg == ArtikelBedarfsAlgorithmus.MinMaxBestand) bestellmenge_nullschranke -= be.Menge;
                }

                bestellMengenVorschlag_summiert_cached = true;
                auftragssumme += liefermenge;
                // This result is not floored at zero. Example: Bestand 10, Aufträge 25,
                // Bestellungen 5 and NormBestand with Min 5 and Norm 8 give -10 + 25 - 5 + 8 = 18;
                // a Bestand of 50 with no lists under NullBestand gives -50.
                decimal vorschlag = bestand + liefermenge;
                // The limit formula only replaces a positive proposal; as in the other branch the
                // result is capped so that it plus Bestand does not exceed maximumverfügung.
                if (alg == ArtikelBedarfsAlgorithmus.MinMaxBestand && maximumverfügung != decimal.Zero && auftragssumme != decimal.Zero && vorschlag > decimal.Zero)
                {
                    vorschlag = maximumverfügung + bestellmenge_nullschranke;
                    if (vorschlag + Bestand > maximumverfügung) vorschlag = maximumverfügung - Bestand;
                }
                return bestellMengenVorschlag_summiert = vorschlag;
            }
            #endregion
        }

        #region Init/Delete
        /// <summary>
        /// Connection taken from the current user at construction; used for the row operations and
        /// the lazy date lookups.
        /// </summary>
        private DB_Connection dbConn;

        /// <summary>
        /// Creates a new proposal that is not yet in the database, with the default warehouse from
        /// LagerEinrichtung; Save inserts it only if Permanent is true.
        /// </summary>
        public Einkaufsvorschlag(bool Permanent, bool Lagersplitten = false)
        {
            dbConn = User.Current.Datenbankverbindung;
            permanent = Permanent;
            Ausgegraut = false;
            isnew = true;
            LagerEinrichtung E = LagerEinrichtung.GetEinrichtung();
            Lager = E.Standardlager;
            lagersplitten = Lagersplitten;
        }

        /// <summary>
        /// Loads an existing row; the joins supply the supplier order number and the article number
        /// used for Artikelnummer. No matching row throws InvalidOperationException.
        /// </summary>
        public Einkaufsvorschlag(int ID, bool Lagersplitten = false)
        {
            dbConn = User.Current.Datenbankverbindung;
            permanent = true;
            id = ID;
            lagersplitten = Lagersplitten;
            using (IDataReaderEx erg =
                dbConn.getResultReaderEx("SELECT b.*,l.abestellnummer,v.aartikelnummer " +
                "FROM bedarfsliste b LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=b.lieferantenartikelstammid " +
                "LEFT JOIN varianten v ON v.variantenid=b.variantenid " +
                "WHERE b.bedarfslisteid=" + this.ID.ToString()))
            {
                if (!erg.Read())
                {
                    throw new InvalidOperationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));
                }

                ArtikelID = erg.GetNullsafeInt("VariantenID");
                LieferantID = erg.GetNullsafeInt("LieferantID");
                LieferantenartikelID = erg.GetNullsafeInt("lieferantenartikelstammid");
                KundenID = erg.GetNullsafeInt("KundenID");
                MengeVK = erg.GetDecimal("fpMenge");
                EKP = erg.GetDecimal("fpEKP");
                Rabatt = erg.GetDecimal("fpRabatt");
                Bemerkungen = erg.GetString("aBemerkungen");
                Lieferfrist = erg.GetZephirDate("dateLieferfrist");

                // A NULL warehouse column falls back to the default warehouse, so Lager is set
                // whenever LagerEinrichtung provides one.
                Lager = erg.IsDBNull("LagerplatzID") ? LagerEinrichtung.GetEinrichtung().Standardlager : LagerManager.GetLagerPlatz(erg.GetInt32("LagerplatzID"));
                PreisanfrageErstellt = erg.GetBoolean("bPreisanfrageErstellt");
                Bez1 = erg.GetString("aBez1");
                Bez2 = erg.GetString("aBez2");
                Einheit = erg.GetString("aEinheit");
                FremdleistungFAPID = erg.GetNullsafeInt("fremdleistungfapid");

                // The article number from varianten takes precedence; without it the supplier's
                // order number is used.
                Artikelnummer = erg.IsDBNull("aArtikelnummer") ? erg.GetNullsafeString("aBestellnummer") : Artikelnummer = erg.GetString("aArtikelnummer");
            }

            // Reading Artikel loads the article when ArtikelID is valid, so stock figures are only
            // filled for rows with a loadable article.
            if (Artikel != null)
            {
                UpdateLagerInformationen();
            }

            // Rows linked neither to a supplier article nor to an article show "*" as their
            // number.
            if (!DatensatzToolkit.IsValidID(LieferantenartikelID) && !DatensatzToolkit.IsValidID(ArtikelID))
            {
                Artikelnummer = "*";
            }

            // Marks the row as stored, so Delete and a non-permanent Save will remove it.
            inDbAngelegt = true;
            Ausgegraut = false;
        }
        List<ExtendedLagerInfo> extendedLagerInfos = new List<ExtendedLagerInfo>();
        /// <summary>
        /// When true and Lager is set, the date lookups and the planning query are restricted to
        /// that warehouse.
        /// </summary>
        bool lagersplitten;
        public List<ExtendedLagerInfo> ExtendedLagerInfos { get => extendedLagerInfos; }

        private Lieferant lieferant;

        /// <summary>
        /// Loads the supplier on first access and reloads it whenever LieferantID no longer matches
        /// the cached supplier; LieferantID 0 then clears it. Each load also updates
        /// Lieferantenbez.
        /// </summary>
        public Lieferant Lieferant
        {
            get
            {
                if (DatensatzToolkit.IsValidID(LieferantID) && lieferant == null)
                {
                    lieferant = new Lieferant(LieferantID);
                    Lieferantenbez = lieferant.FirmBez1;
                }
                if (lieferant != null && lieferant.ID != LieferantID)
                    if (LieferantID == 0) lieferant = null;
                    else
                    {
                        lieferant = new Lieferant(LieferantID);
                        Lieferantenbez = lieferant.FirmBez1;
                    }
                return lieferant;
            }
            set
            {
                LieferantID = value.GetNullSafeID();
                lieferant = value;
                Lieferantenbez = lieferant == null ? "" : lieferant.FirmBez1;
            }
        }

        /// <summary>
        /// Same lazy loading and resynchronisation with KundenID as Lieferant, without a cached
        /// name.
        /// </summary>
        public Kunden Kunde
        {
            get
            {
                if (DatensatzToolkit.IsValidID(KundenID) && kunde == null)
                {
                    kunde = new Kunden(KundenID);
                }
                if (kunde != null && kunde.ID != KundenID)
                    if (KundenID == 0) kunde = null;
                    else kunde = new Kunden(KundenID);
                return kunde;
            }
            set
            {
                KundenID = value.GetNullSafeID();
                kunde = value;
            }
        }

        private Kunden kunde;

        /// <summary>
        /// Loaded once when ArtikelID is valid; unlike Lieferant and Kunde, a cached article is not
        /// reloaded when ArtikelID changes later. The setter also copies the article number.
        /// </summary>
        public Artikel Artikel
        {
            get
            {
                if (DatensatzToolkit.IsValidID(ArtikelID) && artikel == null)
                {
                    artikel = Artikel.Load(ArtikelID);
                }

                return artikel;
            }
            set
            {
                ArtikelID = value.GetNullSafeID();
                artikel = value;
                if (value != null) Artikelnummer = value.Artikelnummer;
            }
        }

        private Lieferantenkatalog lieferantenartikel;

        /// <summary>
        /// Loaded once when LieferantenartikelID is valid; the setter replaces Artikelnummer with
        /// the supplier's order number.
        /// </summary>
        public Lieferantenkatalog Lieferantenartikel
        {
            get
            {
                if (DatensatzToolkit.IsValidID(LieferantenartikelID) && lieferantenartikel == null)
                {
                    lieferantenartikel = new Lieferantenkatalog(LieferantenartikelID);
                }
                return lieferantenartikel;
            }
            set
            {
                LieferantenartikelID = value.GetNullSafeID();
                lieferantenartikel = value;
                if (value != null) Artikelnummer = value.Bestellnummer;
            }
        }

        /// <summary>
        /// Prefers the supplier article's unit, then the base article's purchase unit, and is null
        /// when neither exists.
        /// </summary>
        public WaWiEinheit EkEinheit => Lieferantenartikel != null ? Lieferantenartikel.WaWiEinheit : Artikel != null ? Artikel.BasisArtikel.EkEinheit : null;

        public bool IsFremdleistung => FremdleistungFAPID > 0;

        public bool Permanent
        {
            get => permanent;
            set => permanent = value;
        }

        private bool inDbAngelegt;
        private bool isnew;
        private bool permanent;
        public int LieferantenartikelID;
        public int LieferantID;
        public int KundenID;
        public decimal EKP
        {
            get => ekp;
            set => ekp = value;
        }

        /// <summary>
        /// Gibt den Preis pro VK-Einheit, angegeben in der Hauptwährung, zurück
        /// </summary>
        public decimal EKPvkEinheitInMW
        {
            get
            {
                // Without a supplier article the stored price is returned unchanged; otherwise it
                // is divided by the conversion factor and, for a foreign currency, by the exchange
                // rate. Example: 12 / 4 / 1.2 = 2.5. A factor or rate of zero makes the decimal
                // division throw.
                if (Lieferantenartikel == null) return ekp;
                decimal ekpinMW = ekp / lieferantenartikel.FaktorEkZuLagerZurBerechnung;
                if (Lieferantenartikel.Währung != null && Lieferantenartikel.Währung.ID != User.Current.Mandant.WährungID) ekpinMW /= Lieferantenartikel.Währung.FremdwährungsKurs;
                return ekpinMW;
            }
        }

        /// <summary>
        /// Both factors use the same order of sources as EkEinheit and fall back to 1.
        /// </summary>
        public decimal FaktorEkZuLagerZurAnzeige => Lieferantenartikel != null ? Lieferantenartikel.FaktorEkZuLagerZurAnzeige : Artikel != null ? Artikel.BasisArtikel.FaktorEkZuLagerZurAnzeige : decimal.One;

        public decimal FaktorEkZuLagerZurBerechnung => Lieferantenartikel != null ? Lieferantenartikel.FaktorEkZuLagerZurBerechnung : Artikel != null ? Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung : decimal.One;

        public decimal GesamtwertVkEinheitInMW => FMath.ProzentAbschlagen(EKPvkEinheitInMW * MengeVK, Rabatt);

        public int ID => id;

        public string EKEinheit
        {
            get { return Lieferantenartikel != null ? Lieferantenartikel.WaWiEinheit.Bezeichnung : (Artikel != null) ? Artikel.BasisArtikel.EKEinheit : ""; }
        }

        private string lieferantenbez = "";

        /// <summary>
        /// Reading Lieferant here may reload or clear the supplier when LieferantID has changed, so
        /// the returned name follows the current ID; without a cached supplier the stored text is
        /// returned.
        /// </summary>
        public string Lieferantenbez
        {
            get
            {
                if (lieferant != null && Lieferant != null) return lieferant.FirmBez1;
                return lieferantenbez;
            }
            set => lieferantenbez = value;
        }
        private int id;
        public string währungskürzel = "";
        #endregion

        #region Hilfsmethoden

        public static bool BelegExistiertIDinDB(int EvID)
        {
            // True only when the row exists and the linked fremdleistung row points back to the
            // same proposal ID.
            if (User.Current.Datenbankverbindung.getScalar("SELECT b.BedarfslisteID FROM bedarfsliste b JOIN fremdleistung f ON f.fapid=b.fremdleistungfapid WHERE b.BedarfslisteID=" + EvID.ToString() + " AND f.EinkaufvorschlagID=" + EvID.ToString()) != null)
                return true;
            return false;
        }
        public static bool ExistiertIDinDB(int EvID)
        {
            if (User.Current.Datenbankverbindung.getScalar("SELECT BedarfslisteID FROM bedarfsliste WHERE BedarfslisteID=" + EvID.ToString()) != null)
                return true;
            return false;
        }

        public static void FremdleistungAusBedarfslisteLöschen(int Fapid)
        {
            // Removes every proposal row linked to this production-order position, not just one.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM bedarfsliste WHERE FremdleistungFapID=" + Fapid.ToString());
        }
        public static bool FremdleistungFAPIDinDB(int Fapid)
        {
            if (User.Current.Datenbankverbindung.getScalar("SELECT FremdleistungFapID FROM bedarfsliste WHERE FremdleistungFapID=" + Fapid.ToString()) != null)
                return true;
            return false;
        }

        /// <summary>
        /// Two proposals are equal when they refer to the same article and warehouse; quantities,
        /// supplier and customer are not compared.
        /// </summary>
        public override bool Equals(object Obj)
        {
            Einkaufsvorschlag obj = (Einkaufsvorschlag)Obj;
            return DatensatzToolkit.Vergleich(Artikel, obj.Artikel) && DatensatzToolkit.Vergleich(Lager, obj.Lager);
        }

        public override int GetHashCode()
        {
            // XOR of the article ID and the warehouse ID, for example 5 and 3 give 6.
            return ArtikelID ^ DatensatzToolkit.GetNullSafeID(Lager);
        }

        /// <summary>
        /// Reserves the next free key and inserts a row holding only that key; Save fills the
        /// remaining columns in the same transaction.
        /// </summary>
        private void Insert()
        {
            id = dbConn.NextAvailableID("BedarfsListe", "BedarfsListeID");
            dbConn.nonquery("INSERT INTO BedarfsListe (BedarfsListeID) VALUES(" + ID.ToString() + ")");
        }

        public string LoadFAnummer()
        {
            // Looks up the production order that contains the position FremdleistungFAPID and
            // joins the kind's Kürzel with the order number; with no match it returns "".
            using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT eArt,aAuftragnummer FROM fertigungsauftrag f JOIN fertigungsauftragsposition fap ON fap.auftragid=f.auftragid AND fap.positionid=" + FremdleistungFAPID.ToString()))
            {
                if (r.Read())
                {
                    string kz = FertigungsauftragArt.GetByID(r.GetInt32("eArt")).Kürzel;
                    int i = r.GetInt32("aAuftragnummer");
                    return kz + i.ToString();
                }
            }

            return "";
        }

        public void Delete()
        {
            // Does nothing for rows that were never stored; if the deletion fails on a constraint
            // the flag stays set and an ApplicationException with a translated message is raised.
            if (inDbAngelegt)
            {
                try
                {
                    dbConn.DeleteRow("BedarfsListe", "BedarfsListeID=" + ID.ToString());
                    inDbAngelegt = false;
                }
                catch (ZephirConstraintException)
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gelöscht werden"));
                }
            }
        }

        public void Save()
        {
            // A non-permanent proposal is never written: saving removes its stored row, if any.
            if (!Permanent)
            {
                if (inDbAngelegt) Delete();
                return;
            }

            bool eingefügt = false;
            try
            {
                dbConn.BeginTransaction();

                // The key row must exist before UpdateValues can target it, so insertion happens
                // first within the transaction.
                if (isnew)
                {
                    Insert();
                    isnew = false;
                    eingefügt = true;
                }

                ParameterArray pa = new ParameterArray(
                    new Parameter("LieferantenartikelstammID", Lieferantenartikel),
                    new Parameter("aBemerkungen", Bemerkungen),
                    new Parameter("fpMenge", MengeVK),
                    new Parameter("fpEKP", EKP),
                    new Parameter("fpRabatt", Rabatt),
                    new Parameter("LagerplatzID", Lager),
                    new Parameter("bPreisanfrageErstellt", PreisanfrageErstellt),
                    new Parameter("aBez1", Bez1),
                    new Parameter("aBez2", Bez2),
                    new Parameter("aEinheit", Einheit)
                    );

                // An ID of 0 is written as NULL in each of these foreign-key columns.
                if (ArtikelID == 0)
                {
                    pa.Add(new Parameter("VariantenID", null));
                }
                else
                {
                    pa.Add(new Parameter("VariantenID", ArtikelID));
                }

                if (LieferantID == 0)
                {
                    pa.Add(new Parameter("LieferantID", null));
                }
                else
                {
                    pa.Add(new Parameter("LieferantID", LieferantID));
                }

                if (KundenID == 0)
                {
                    pa.Add(new Parameter("KundenID", null));
                }
                else
                {
                    pa.Add(new Parameter("KundenID", KundenID));
                }

                if (FremdleistungFAPID == 0)
                {
                    pa.Add(new Parameter("fremdleistungfapid", null));
                }
                else
                {
                    pa.Add(new Parameter("fremdleistungfapid", FremdleistungFAPID));
                }

                // A null Lieferfrist adds no parameter, so the stored delivery date is left as it
                // is.
                if (Lieferfrist != null)
                {
                    pa.Add(new Parameter("dateLieferfrist", Lieferfrist));
                }

                dbConn.UpdateValues("bedarfsliste", "BedarfsListeID=" + this.ID.ToString(), pa);
                dbConn.Commit();

                this.inDbAngelegt = true;
            }
            catch (Exception)
            {
                dbConn.Rollback();
                // The rollback also undoes the insert, so isnew is restored and a retry inserts
                // again with a freshly reserved key.
                if (eingefügt) isnew = true;
                throw;
            }
        }

        /// <summary>
        /// Bestimmt die Lagerstandinformationen dieser Position.
        /// </summary>
        public void UpdateLagerInformationen()
        {
            // Stock figures come from the article's stock in Lager only for articles with stock
            // keeping; in all other cases they are set to zero. InProduktion and
            // InFAaberEingelagert are not changed here.
            if (Lager != null && Artikel != null && Artikel.BasisArtikel.Bestandführung)
            {
                LagerVariante L = new LagerVariante(Artikel, Lager);
                Bestand = L.Bestand;
                Bestellt = L.Bestellt;
                Verfügt = L.Verfügt;
                Reserviert = L.Reserviert;
                // The production quantity of LagerVariante goes into Produziert, not into the
                // InProduktion field read by BestellMengenVorschlagBerechnen.
                Produziert = L.InProduktion;
                NormBestand = L.Norm;
                MinBestand = L.Min;
                MaxBestand = L.Max;
            }
            else
            {
                Bestand = 0;
                Bestellt = 0;
                Verfügt = 0;
                Produziert = 0;
                Reserviert = 0;
                NormBestand = 0;
                MinBestand = 0;
                MaxBestand = 0;
            }
        }
        #endregion
    }
}
