/*
 * Holds the calculation basis for one work step of a technology position: time values as
 * value-with-unit objects, fixed and variable quantities, scrap data, and links to a calculation
 * or an assembly basis. CreateEntityParameter, GetSaveFields and LoadFields feed the base class,
 * and the last two must name the same columns. Child resource, material, assembly and
 * external-service bases are read from the database on first access and then cached, while
 * Ausbringmenge and FLartikelLaden query the work step on every call. The static
 * GetKalkAGGrundlagenID climbs the assembly hierarchy to find which basis of a technology position
 * belongs to a current calculation, and memoises results in hashtables supplied by the caller.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using DatabaseLibrary;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using ArtikelModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
    /// <summary>
    /// Summary description for KalkAGGrundlagen.
    /// </summary>
	public class KalkAGGrundlagen : ZephirDatenklasse
	{
		/// <summary>
		/// Id of the technology position; the Ausbringmenge and FLartikelLaden queries match it
		/// against techposition.positionid to reach the work step row, and it is saved as
		/// TechPosID.
		/// </summary>
		private int techPosID;
		private string bezeichnung = "";
		private string nummer = "";
        /// <summary>
        /// The five time values that follow accept, through their property setters, only null or
        /// units of the time category.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ta;       //Rüstzeit
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit tsLohn;       //Lohnabhängige ts
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit tsMaschine;       //Maschinenabhängige ts
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wartezeit;
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit transportzeit;
        /// <summary>
        /// Unlike the time values, the scrap value has no unit check in its setter.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ausschuss;
        private decimal ausschussquote;
        /// <summary>
        /// Variable and fixed quantity used by the Ausbringmenge formula; a variable quantity of
        /// zero makes Ausbringmenge return 0.
        /// </summary>
        private decimal mengeVar;
        private decimal mengeFix;
        private int kalkulationID;
        private int kalkulationBgGrundlagenID;
        private bool kalkulationssperre;

		/// <summary>
		/// Lazily filled caches: each stays null until its property is first read, and then keeps
		/// that list for the object's lifetime.
		/// </summary>
		private ArrayList kalkRessourcen;
		private ArrayList kalkBaugruppen;
		private ArrayList kalkMaterialien;
		
		/// <summary>
		/// Fremdleitungsdaten
		/// </summary>
		private KalkFLGrundlagen kalkFremdleistung;

        public decimal Ausbringmenge
        {
            // Runs a query on every read and multiplies the work step's fpBearbeitungmenge by
            // (MengeAGSoll - MengeFix) / MengeVar; for example 10 target runs, fixed 2, variable 4
            // and a step quantity of 5 give (10 - 2) / 4 * 5 = 10.
            get
            {
                string cmd = "";
                cmd += "SELECT fpBearbeitungmenge ";
                cmd += "FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid=" + techPosID;

                decimal rvm;
                // Any failure of the query or of the conversion sets the factor to 1, so the
                // result falls back to the bare quantity ratio.
                try
                {
                    rvm = Convert.ToDecimal(User.Current.Datenbankverbindung.gettext(cmd));
                }
                catch
                {
                    rvm = 1;
                }

                decimal ams = 0;
                // This guards the division: with MengeVar zero the ratio stays 0, and the whole
                // result is 0 whatever the step quantity is.
                if (mengeVar != 0)
                {
                    ams = (mengeAGSoll - mengeFix) / mengeVar;
                }
                return rvm * ams;
            }
        }

        /// <summary>
        /// Reads the external-service article id of the work step behind techPosID and loads that
        /// article. When no row exists, artid stays 0; any id below 2 returns null instead of
        /// loading an article.
        /// </summary>
        public WaWi.Artikel.Artikelstamm.Artikel FLartikelLaden()
        {
            string cmd = "";
            cmd = cmd + "SELECT a.fremdleistungArtikelID FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid=" + techPosID;
            int artid = 0;
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
            {
                if (rd.Read())
                {
                    artid = rd.GetNullsafeInt("fremdleistungArtikelID");
                }
            }
            if (artid < 2)
            {
                return null;
            }
            return WaWi.Artikel.Artikelstamm.Artikel.Load(artid);
        }

        public decimal FixeKosten
        {
            get
            {
                return fixeKosten;
            }
            set
            {
                fixeKosten = value;
            }
        }

        public decimal MengeAGSoll
        {
            get
            {
                return mengeAGSoll;
            }
            set
            {
                mengeAGSoll = value;
            }
        }

        public decimal Kosten
        {
            get
            {
                return kosten;
            }
            set
            {
                kosten = value;
            }
        }

        public string Position
        {
            get
            {
                // Without a position number the text is empty. Otherwise it is a translated
                // heading with the position number, Nummer and Bezeichnung, ending in a line break
                // so that several can be concatenated.
                if (AGPositionsnummer == "")
                {
                    return "";
                }
                return Sprachtools.Translate("Position {0}: Arbeitsgang '{1} - {2}'\r\n", AGPositionsnummer, Nummer, Bezeichnung);
            }
        }

        public ArrayList KalkRessourcen
        {
            get
            {
                // Loads the resource bases whose kalkAGGrundlagenID equals this object's ID,
                // ordered by their own id, with this object as parent. The list is assigned before
                // the query runs, so later reads return the same list, including any changes
                // callers make to it, and never query again.
                if (kalkRessourcen == null)
                {
                    kalkRessourcen = new ArrayList();
                    string cmd = "SELECT * FROM kalkResGrundlagen WHERE kalkAGGrundlagenID = " + ID + " ORDER BY kalkResGrundlagenID ASC";
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
                    {
                        while (rd.Read())
                        {
                            kalkRessourcen.Add(new KalkResGrundlagen(this, rd.GetInt32("kalkResGrundlagenID"), rd));
                        }
                    }
                }
                return kalkRessourcen;
            }
        }

        public ArrayList KalkMaterialien
        {
            get
            {
                // Same lazy pattern as KalkRessourcen, applied to the material bases of this work
                // step basis.
                if (kalkMaterialien == null)
                {
                    kalkMaterialien = new ArrayList();
                    string cmd = "SELECT * FROM kalkMatGrundlagen WHERE kalkAGGrundlagenID = " + ID + " ORDER BY kalkMatGrundlagenID ASC";
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
                    {
                        while (rd.Read())
                        {
                            kalkMaterialien.Add(new KalkMatGrundlagen(this, rd.GetInt32("kalkMatGrundlagenID"), rd));
                        }
                    }
                }
                return kalkMaterialien;
            }
        }

        public ArrayList KalkBaugruppen
        {
            get
            {
                // Same lazy pattern, applied to the assembly bases; each one is created with this
                // work step basis as its parent.
                if (kalkBaugruppen == null)
                {
                    kalkBaugruppen = new ArrayList();
                    string cmd = "SELECT * FROM kalkBGGrundlagen WHERE kalkAGGrundlagenID = " + ID + " ORDER BY kalkBGGrundlagenID ASC";
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
                    {
                        while (rd.Read())
                        {
                            kalkBaugruppen.Add(new KalkBgGrundlagen(this, rd.GetInt32("kalkBGGrundlagenID"), rd));
                        }
                    }
                }
                return kalkBaugruppen;
            }
        }

        public KalkFLGrundlagen KalkFremdleistung
        {
            get
            {
                // Only the first matching row is used. When no row exists the field stays null, so
                // every read repeats the query until a row appears.
                if (kalkFremdleistung == null)
                {
                    string cmd = "SELECT * FROM kalkFLGrundlagen WHERE kalkAGGrundlagenID = " + ID;
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
                    {
                        if (rd.Read())
                        {
                            kalkFremdleistung = new KalkFLGrundlagen(this, rd.GetInt32("kalkFLGrundlagenID"), rd);
                        }
                    }
                }
                return kalkFremdleistung;
            }
        }
		/// <summary>
		/// P R O P E R T I E S
		/// </summary>
		#region Properties
		public int TechnologiePositionID
		{
			get
			{
				return this.techPosID;
			}
			set
			{
				this.techPosID = value;
			}
		}

        public string Bezeichnung
		{
			get
			{
				return this.bezeichnung;
			}
			set
			{
				this.bezeichnung = value;
			}
		}

        public string Nummer
		{
			get
			{
				return this.nummer;
			}
			set
			{
				this.nummer = value;
			}
		}

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit TA
        {
            get
            {
                return ta;
            }
            set
            {
                // A non-null value whose current unit is not a time unit throws an
                // ApplicationException and keeps the old value; null clears the field. The other
                // time setters follow the same rule.
                if (value!=null)
                {
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Für Rüstzeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
                    }
                }
                this.ta = value;
            }
         }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit TSLohn
        {
            get
            {
                return tsLohn;
            }
            set
            {
                if (value != null)
                {
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Für Bearbeitungzeiten(Lohn) können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
                    }
                }
                this.tsLohn = value;
            }
        }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit TSMaschine
        {
            get
            {
                return tsMaschine;
            }
            set
            {
                if (value != null)
                {
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Für Bearbeitungzeiten(Maschine) können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
                    }
                }
                this.tsMaschine = value;
            }
        }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Wartezeit
        {
            get
            {
                return wartezeit;
            }
            set
            {
                if (value != null)
                {
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Für Wartezeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
                    }
                }
                this.wartezeit = value;
            }
        }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Transportzeit
        {
                get
                {
                    return transportzeit;
                }
                set
                {
                    if (value != null)
                    {
                        if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Für Übergangszeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
                        }
                    }
                    this.transportzeit = value;
                }
        }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Ausschuss
        {
            get
            {
                return ausschuss;
            }
            // No category check here, so any unit, or null, is accepted.
            set
            {
                this.ausschuss = value;
            }
        }

        public decimal AusschussQuote
        {
            get
            {
                return ausschussquote;
            }
            set
            {
                ausschussquote = value;
            }
        }

        public bool Kalkulationssperre
        {
            get
            {
                return kalkulationssperre;
            }
            set
            {
                kalkulationssperre = value;
            }
        }

        public decimal MengeVar
        {
            get
            {
                return mengeVar;
            }
            set
            {
                mengeVar = value;
            }
        }

        public decimal MengeFix
        {
            get
            {
                return mengeFix;
            }
            set
            {
                mengeFix = value;
            }
        }

        public int KalkulationID
        {
            get
            {
                return kalkulationID;
            }
            set
            {
                kalkulationID = value;
            }
        }

        public int KalkulationBgGrundlagenID
        {
            get
            {
                return kalkulationBgGrundlagenID;
            }
            set
            {
                kalkulationBgGrundlagenID = value;
            }
        }

        #endregion

        /// <summary>
        /// Public field: an empty value makes Position return an empty string. It is saved and
        /// loaded as aPositionsnummer.
        /// </summary>
        public string AGPositionsnummer = "";

        #region Konstruktoren

        /// <summary>
        /// A basis can hang directly under a calculation or under an assembly basis; the overloads
        /// that take an ID hand it to the base class.
        /// </summary>
        public KalkAGGrundlagen(PPS.Planung.Technologien.Kalkulation.Kalkulation parent) : base(parent)
        {
        }
        public KalkAGGrundlagen(PPS.Planung.Technologien.Kalkulation.Kalkulation parent, int ID) : base(parent, ID)
        {
        }
        public KalkAGGrundlagen(KalkBgGrundlagen parent) : base(parent)
        {
        }
        public KalkAGGrundlagen(KalkBgGrundlagen parent, int ID) : base(parent, ID)
        {
        }

		#endregion

	
        protected override void CreateEntityParameter(EntityParams parms)
        {
            // Binds the entity to the kalkaggrundlagen table and supplies its display name and
            // grammatical gender to the base class.
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Kalkaggrundlagen;
            parms.EntityBezeichnung = "Arbeitsgangkalkulationgrundlage";
            parms.EntityGeschlecht = Geschlecht.Männlich;
        }

        /// <summary>
        /// Kosten and MengeAGSoll are neither written by GetSaveFields nor read by LoadFields, so
        /// they exist only in memory; fixeKosten is stored as fpFixeKosten.
        /// </summary>
        private decimal kosten;
        private decimal mengeAGSoll;
        private decimal fixeKosten;
        /// <summary>
        /// Also not stored, so it stays false after loading unless a caller sets it.
        /// </summary>
        public bool Nachkalkuliert  = false;

        protected override DatabaseLibrary.Parameter[] GetSaveFields()
        {
            // Each value-with-unit object is passed twice: once as WertParameter, and once as
            // EinheitParameter under the same name with a WE suffix. The names must match the
            // columns that LoadFields reads.
            return new DatabaseLibrary.Parameter[] 
            {
                new Parameter("TechPosID",techPosID),
                new Parameter("aBezeichnung", bezeichnung),
                new Parameter("aNummer", nummer),
                new WertParameter("ta", ta),
                new EinheitParameter("taWE", ta),
                new WertParameter("tsLohn", tsLohn),
                new EinheitParameter("tsLohnWE", tsLohn),
                new WertParameter("tsMasch", tsMaschine),
                new EinheitParameter("tsMaschWE", tsMaschine),
                new WertParameter("wartezeit", wartezeit),
                new EinheitParameter("wartezeitWE", wartezeit),
                new WertParameter("transportzeit", transportzeit),
                new EinheitParameter("transportzeitWE", transportzeit),
                new Parameter("mengeVar", mengeVar),
                new Parameter("mengeFix", mengeFix),
                new WertParameter("ausschuss", ausschuss),
                new EinheitParameter("ausschussWE", ausschuss),
                new Parameter("ausschussquote", ausschussquote),
                new Parameter("kalkulationID", DB_Connection.NullsafeInt(kalkulationID)),
                new Parameter("kalkBgGrundlagenID", DB_Connection.NullsafeInt(kalkulationBgGrundlagenID)),
                new Parameter("fpFixeKosten", fixeKosten),
                new Parameter("Kalkulationssperre", kalkulationssperre),
                new Parameter("aPositionsnummer", AGPositionsnummer)
            };
        }

        protected override void LoadFields(IDataReaderEx rd)
        {
            // Assigns through the properties rather than the fields, so a stored time value whose
            // unit is not of the time category makes loading throw from the setter.
            TechnologiePositionID = rd.GetInt32("TechPosID");
            Bezeichnung = rd.GetString("aBezeichnung");
            Nummer = rd.GetString("aNummer");
            TA = WindowsControlLibrary.Misc.WE.GetWertEinheit(rd, "ta");
            TSLohn = WindowsControlLibrary.Misc.WE.GetWertEinheit(rd, "tsLohn");
            TSMaschine = WindowsControlLibrary.Misc.WE.GetWertEinheit(rd, "tsMasch");
            Wartezeit = WindowsControlLibrary.Misc.WE.GetWertEinheit(rd, "wartezeit");
            Transportzeit = WindowsControlLibrary.Misc.WE.GetWertEinheit(rd, "transportzeit");
            MengeVar = rd.GetDecimal("mengeVar");
            MengeFix = rd.GetDecimal("mengeFix");
            Ausschuss = WindowsControlLibrary.Misc.WE.GetWertEinheit(rd, "ausschuss");
            AusschussQuote = rd.GetDecimal("ausschussquote");
            KalkulationID = rd.GetNullsafeInt("kalkulationID");
            KalkulationBgGrundlagenID = rd.GetNullsafeInt("kalkBgGrundlagenID");
            FixeKosten = rd.GetDecimal("fpFixeKosten");
            Kalkulationssperre = rd.GetBoolean("Kalkulationssperre");
            AGPositionsnummer = rd.GetString("aPositionsnummer");
        }

        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
        }

        public override string ToString()
        {
            // Formats the target run count with the configured number of decimals; a setting of 2
            // yields the format "n2", which shows 12.5 as 12.50 in an English culture.
            return MengeAGSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " Durchläufe";
        }
        /// <summary>
        /// ermittelt die einem TechPosition zugeordnete Kalkulation
        /// (bezieht die Hauptaufträge mit in die Suche ein)
        /// </summary>
        /// <param name="techPos"></param>
        /// <returns></returns>
        public static int GetKalkAGGrundlagenID(
            TechnologiePosition techPos,
            bool hauptAuftragZuerst,
            Hashtable ht_AGGrundlagenIDs,
            Hashtable ht_BGGrundlagenIDs
            )
        {
            // Both hashtables must be non-null. ht_AGGrundlagenIDs maps a technology position id
            // to the basis id found for it and is filled on every exit path, so a later call for
            // the same position returns at once.
            if (ht_AGGrundlagenIDs.ContainsKey(techPos.ID))
            {
                // A cached -1 is returned the same way; it records that an earlier search found no
                // basis of a current calculation.
                int id = (int)ht_AGGrundlagenIDs[techPos.ID];
                return id;
            }

            ArrayList aktKalkIDs = new ArrayList();

            // Komponenten-AGGrundlagen, die direkter oder indirekter Parent des aktuell gesuchten Strukturkalkulationsparents sind
            ArrayList ag_bg__ag = new ArrayList();

            // When the caller already knows the assembly basis for this position's technology, the
            // basis of this position inside that assembly is returned without any further search.
            if (ht_BGGrundlagenIDs.ContainsKey(techPos.Technologie.ID))
            {
                using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(@"SELECT kalkaggrundlagenid FROM kalkaggrundlagen WHERE kalkbggrundlagenid = " + (int)ht_BGGrundlagenIDs[techPos.Technologie.ID] + " AND techposid = " + techPos.ID))
                {
                    if (rd.Read())
                    {
                        int agid = rd.GetInt32("kalkaggrundlagenid");
                        ht_AGGrundlagenIDs.Add(techPos.ID, agid);
                        return agid;
                    }
                }
            }


            // The LEFT JOIN on kalkulation with baktuell = 1 leaves kalkulationsid null unless the
            // basis belongs to a current calculation. parentid is the work step basis that owns
            // the row's assembly basis, one level up.
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(@"SELECT a.kalkaggrundlagenid, k.kalkulationsid, ap.kalkaggrundlagenid AS parentid " +
                        "FROM kalkaggrundlagen a " +
                        "LEFT JOIN kalkulation k ON k.kalkulationsid = a.kalkulationid AND k.baktuell = 1 " +
                        "LEFT JOIN kalkbggrundlagen b ON b.kalkbggrundlagenid = a.kalkbggrundlagenid " +
                        "LEFT JOIN kalkaggrundlagen ap ON b.kalkaggrundlagenid = ap.kalkaggrundlagenid " +
                        "WHERE a.techposid = " + techPos.ID))
            {
                while (rd.Read())
                {
                    // A basis of a current calculation counts as a hit. Without hauptAuftragZuerst
                    // the first hit is cached and returned; with it, every hit is collected and
                    // the search continues upward.
                    if (!rd.IsDBNull("kalkulationsid"))
                    {
                        int agid = rd.GetInt32("kalkaggrundlagenid");
                        aktKalkIDs.Add(agid);
                        if (!hauptAuftragZuerst)
                        {
                            ht_AGGrundlagenIDs.Add(techPos.ID, agid);
                            return agid;
                        }
                    }
                    // Each basis that sits inside an assembly starts a chain [parent id, own id].
                    // The own id stays the last element while further ancestors are inserted in
                    // front of it.
                    if (!rd.IsDBNull("parentid"))
                    {
                        ArrayList l = new ArrayList();
                        l.Add(rd.GetInt32("parentid"));
                        l.Add(rd.GetInt32("kalkaggrundlagenid"));
                        ag_bg__ag.Add(l);
                    }
                }
                // Chains are sorted by their head so that the merge walk below can step through
                // them together with the query rows, which are ordered by id.
                ag_bg__ag.Sort(new ArrayListComparerFirstElementAsc());
            }

            // Jetzt sind alle Grundlagen, die direkter Parent der aktuell gesuchten TechPosition sind und deren Techposition KomponentenID ≠ TechPos ist 
            // in der ArrayList 'ag_bg__ag' = Arraylist[0='ParentKalkAGGrundlagenID'], [1='KompKalkAGGrundlagenID']
            // Jetzt werden alle kalkulierten KalkAGGrundlagens gesucht, die soweit indirekter Parent von der gesuchten TechPosisiton sind,
            // bis ein Kalkulationsparent gefunden wurde

            for (int i = 0; i < 50 && ag_bg__ag.Count > 0; i++)
            {
                // Each pass climbs one level for every surviving chain, with at most 50 passes.
                // The head ids are joined into an IN list, which may contain duplicates.
                ArrayList l = (ArrayList)ag_bg__ag[0];
                string cmd = "" + (int)l[0];
                for (int j = 1; j < ag_bg__ag.Count; j++)
                {
                    l = (ArrayList)ag_bg__ag[j];
                    cmd += "," + (int)l[0];
                }

                // i3 is never reset between rows and only moves forward, which relies on both the
                // rows and the chains being ascending by head id. Each row therefore updates only
                // the first chain whose head equals its id.
                int i3 = 0;
                //Suchen nach ID, makieren-Subselect-Parent bei evtl. vorhandener Technologie
                using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(@"SELECT a.kalkaggrundlagenid, k.kalkulationsid, ap.kalkaggrundlagenid AS parentid " +
                        "FROM kalkaggrundlagen a " +
                        "LEFT JOIN kalkulation k ON k.kalkulationsid = a.kalkulationid AND k.baktuell = 1 " +
                        "LEFT JOIN kalkbggrundlagen b ON b.kalkbggrundlagenid = a.kalkbggrundlagenid " +
                        "LEFT JOIN kalkaggrundlagen ap ON b.kalkaggrundlagenid = ap.kalkaggrundlagenid " +
                        "WHERE a.kalkaggrundlagenid IN (" + cmd + ") " +
                        "ORDER BY a.kalkaggrundlagenid"))
                {
                    while (rd.Read())
                    {
                        int id = rd.GetInt32("kalkaggrundlagenid");
                        l = (ArrayList)ag_bg__ag[i3];
                        while ((int)l[0] < id && i3 < ag_bg__ag.Count - 1)
                            l = (ArrayList)ag_bg__ag[++i3];
                        if ((int)l[0] == id)
                        {
                            // An ancestor in a current calculation counts as a hit for the chain's
                            // last element, the basis of the searched position, and not for the
                            // ancestor itself.
                            if (!rd.IsDBNull("kalkulationsid"))
                            {
                                int id2 = (int)l[l.Count - 1];
                                aktKalkIDs.Add(id2);
                                if (!hauptAuftragZuerst)
                                {
                                    ht_AGGrundlagenIDs.Add(techPos.ID, id2);
                                    return id2;
                                }
                            }
                            // Inserting the next ancestor at the front lengthens this chain to i +
                            // 3 elements, which keeps it through the pruning below.
                            if (!rd.IsDBNull("parentid"))
                            {
                                l.Insert(0, rd.GetInt32("parentid"));
                            }
                        }
                    }
                }
                // After pass i, only chains extended during that pass have at least i + 3
                // elements, and chains whose ancestry ended are dropped. For example, with chains
                // [5,10] and [7,11] where only 5 has parent 3, [3,5,10] survives pass 0 and [7,11]
                // is removed.
                for (int j = ag_bg__ag.Count - 1; j >= 0; j--)
                    if (((ArrayList)ag_bg__ag[j]).Count < i + 3)
                        ag_bg__ag.RemoveAt(j);
                ag_bg__ag.Sort(new ArrayListComparerFirstElementAsc());
            }

            // With hauptAuftragZuerst the last collected hit is returned, which comes from the
            // latest pass that produced one, so it is found highest in the hierarchy. With no hit
            // the result is -1, and that is cached too.
            int ret = aktKalkIDs.Count > 0 ? (int)aktKalkIDs[aktKalkIDs.Count - 1] : -1;
            ht_AGGrundlagenIDs.Add(techPos.ID, ret);
            return ret;
        }

        private class ArrayListComparerFirstElementAsc : IComparer
        {
            /// <summary>
            /// Orders chains ascending by their first element; both arguments must be ArrayLists
            /// holding an int at index 0.
            /// </summary>
            public int Compare(object x, object y)
            {
                ArrayList x1 = x as ArrayList;
                ArrayList y1 = y as ArrayList;

                if ((int)x1[0] < (int)y1[0]) return -1;
                if ((int)x1[0] > (int)y1[0]) return 1;
                return 0;
            }
        }
    }
}
