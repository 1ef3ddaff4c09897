/*
 * Loads shift-planning data from the database and wraps the resulting rows in objects.
 * EinsatzplanungCollection reads the week and day entries of one shift model, joined with their
 * operating-calendar shift, and returns them as EinsatzplanungObjekt through its indexer or
 * enumerator. ZeitmodellCollection reads the shift-model history of one shift-model set, ordered
 * by entry date, and passes a cleaned absence list to every Zeitmodell it creates.
 * ZeitPlanungObjekt builds a resource's ZeitmodellCollection on first access and can share it
 * through a static cache keyed by the resource header ID.
 */
using System;
using System.Collections;
using DatabaseLibrary;
using PPS.Ressourcen;
using WindowsControlLibrary.Globalization;
using Betriebskalender.EinsatzPlanung;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using PPS;

namespace PPS.Planung.Technologien.Zeitplanung
{
	public class EinsatzplanungCollection
	{
		#region Members
		private ZephirDataTable  table;
		#endregion

		#region Properties
		public int Count
		{
			get { return table.RowCount; }
		}

		public ZephirDataTable Table
		{
			get{ return table;}
		}
		#endregion
		public EinsatzplanungCollection(int schichtmodellID)
		{
			ColumnDescriptor cd	= new ColumnDescriptor("object");

            // The LEFT JOINs still return a row for a shift model that has no ModellAufbau or
            // calendar entries; its week, day and shift columns are then null, and the properties
            // read them as 0. The ID is an int, so only digits are added to the SQL text.
            string selectStr = "SELECT Schichtmodell.SchichtmodellID, ModellAufbau.Wochennummer, ModellAufbau.Wochentag, ModellAufbau.Schichtid, Betriebskalender.* "
                              + "FROM Schichtmodell LEFT JOIN ModellAufbau ON Schichtmodell.SchichtmodellID = ModellAufbau.SchichtmodellID "
                              + "LEFT JOIN Betriebskalender ON ModellAufbau.Schichtid = Betriebskalender.BetriebskalendarID "
                              + "WHERE Schichtmodell.SchichtmodellID = " + schichtmodellID.ToString() + " ORDER BY ModellAufbau.Wochentag, ModellAufbau.Wochennummer";

			table = new ZephirDataTable(User.Current.Datenbankverbindung,
										"Schichtmodell",
										selectStr, 
										new ColumnDescriptor[]{cd},
										new string[]{"SchichtModellID"}
									   );		
			this.table.AutoInc = true;
		}

		public IEnumerator GetEnumerator()
		{
			return new ZeitPlanungObjektEnumerator(this.table);
		}

		/// <summary>
		/// return EinsatzplanungObjekt[index]
		/// </summary>
		public EinsatzplanungObjekt this[int index]
		{
			get 
			{
				// Valid indexes run from 0 to Count-1; on an empty table every index throws.
				if (index < 0 || index > this.Count-1)
					throw new IndexOutOfRangeException	(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				// Moves the table's current row, so each indexer call changes the row position
				// that other users of Table see.
				this.table.MoveTo(index);
				// Each call wraps the row in a new object, and that object stores itself back into
				// the row.
				return new EinsatzplanungObjekt (this.table.CurrentDataRow);
			}
		}


	}//end of class

	/// <summary>
	/// Yields a new EinsatzplanungObjekt for each row while the base enumerator walks the table.
	/// </summary>
	public class ZeitPlanungObjektEnumerator : ZDT_Enumerator
	{
		public ZeitPlanungObjektEnumerator(ZephirDataTable zdt) : base(zdt)
		{
		}

		public override object Current
		{
			get { return new EinsatzplanungObjekt((ZephirDataRow)base.Current); }
		}

	}//end of ZeitPlanungObjektEnumerator

	public class EinsatzplanungObjekt 
	{
        private DB_Connection dbConn;
		private ZephirDataRow zdr;
        private Betriebskalendar bk;

        public int WoNr
        {
            get { return this.zdr.IsDBNull("Wochennummer") ? 0 : this.zdr.GetInt32("Wochennummer"); }
        }

        public int WoTag
        {
            get { return this.zdr.IsDBNull("WochenTag") ? 0 : this.zdr.GetInt32("WochenTag"); }
        }

        public int SchichtID
        {
            get
            {
                // The shift ID is taken from the joined Betriebskalender row, not from
                // ModellAufbau.Schichtid, so it is 0 whenever no calendar row matched.
                if (this.zdr.IsDBNull("BetriebskalendarID"))
                    return 0;
                else
                    return this.zdr.GetInt32("BetriebskalendarID");
            }
        }

        public Betriebskalendar AktSchicht
        {
            get
            {
                // A loaded calendar is kept and returned on later calls. With SchichtID 0 the
                // getter returns null without caching, so every call checks again.
                if (bk != null)
                    return bk;
                else
                {
                    if (SchichtID != 0)
                    {
                        bk = Betriebskalendar.GetBetriebskalender(SchichtID);
                        return bk;
                    }
                    else
                        return null;
                }
            }
        }

        public bool ArbeitAnFeiertage
        {
            // A null database value counts as not working on holidays.
            get { return zdr.IsDBNull("ArbeitFeiertag") ? false : zdr.GetBoolean("ArbeitFeiertag"); }
        }

		public EinsatzplanungObjekt(ZephirDataRow zdr)
		{
            dbConn = User.Current.Datenbankverbindung;

            this.zdr = zdr;
            // The row's object slot now refers to the latest wrapper, replacing any earlier one.
            this.zdr[this.zdr.ObjektIndex] = this;
		}

        private void GetSchichtModellFürTag(DateTime aktDatum)
        {
        }
	}

    /// <summary>
    /// Kapselt die SchichtModellCollection der jeweiligen Ressource
    /// </summary>
    public class ZeitmodellCollection
    {
        private ZephirDataTable table;

        /// <summary>
        /// Liste mit globalen Abwesenheiten (nicht Urlaub, Krank)
        /// </summary>
        private List<AbwesenheitObj> abwListe;

        public int Count
        {
            get { return table.RowCount; }
        }

        public ZephirDataTable Table
        {
            get { return table; }
        }

        public List<AbwesenheitObj> AbwesenheitsListe
        {
            get { return abwListe; }
        }

        public ZeitmodellCollection(int schichtmodellsetID, List<AbwesenheitObj> abwliste)
        {
            ColumnDescriptor cd = new ColumnDescriptor("object");

            // Ordered by entry date, so index 0 is the history entry that started earliest; a set
            // with no history rows still yields one row with null history columns.
            string selectStr = "SELECT SchichtModellSet.SchichtModellSetID, SchichtModellHistorySet.Eintrittsdatum, "
                             + "SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.AnfangsschichtID, "
                             + "SchichtModell.WoAnzahl, SchichtModell.aBezeichnung, Schichtmodell.SchichtmodellID "
                             + "FROM SchichtmodellSet LEFT JOIN SchichtModellHistorySet ON Schichtmodellset.Schichtmodellsetid = Schichtmodellhistoryset.Schichtmodellsetid "
                             + "LEFT JOIN SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID "
                             + "WHERE Schichtmodellset.Schichtmodellsetid = " + schichtmodellsetID.ToString()
                             + " ORDER BY SchichtModellHistorySet.Eintrittsdatum";


            table = new ZephirDataTable(User.Current.Datenbankverbindung,
                                        "Schichtmodell",
                                        selectStr,
                                        new ColumnDescriptor[] { cd },
                                        new string[] { "SchichtModellID" }
                                       );
            this.table.AutoInc = true;

            //Übergabe Abwesenheitsliste ohne Urlaub und Krank
            abwListe = new List<AbwesenheitObj>();
            // The list passed in must not be null; foreach over null throws. Only entries kept by
            // the checks below reach abwListe.
            foreach (AbwesenheitObj aObj in abwliste)
            {
                // Entries whose start lies after their end are dropped; entries with start equal
                // to end are kept.
                if (aObj.AbwZeitVon <= aObj.AbwZeitBis)
                {
                    // If either time has seconds, a copy with whole minutes is stored and the
                    // caller's object stays untouched. For example, 08:15:30 to 12:00:00 becomes
                    // 08:15:00 to 12:00:00. Only the Second component is removed; milliseconds are
                    // left unchanged.
                    if ((aObj.AbwZeitVon.Second > 0) || (aObj.AbwZeitBis.Second > 0)) //+24h-Format beachten
                    {
                        //Kopie mit nach Minuten runden
                        AbwesenheitObj aCopy = new AbwesenheitObj();
                        aCopy.PersonalID = aObj.PersonalID;
                        aCopy.AbwesenheitArt = aObj.AbwesenheitArt;
                        aCopy.AbwZeitVon = aObj.AbwZeitVon.AddSeconds(0 - aObj.AbwZeitVon.Second);
                        aCopy.AbwZeitBis = aObj.AbwZeitBis.AddSeconds(0 - aObj.AbwZeitBis.Second);
                        // The date fields are rebuilt from the rounded times so they match
                        // AbwZeitVon and AbwZeitBis.
                        aCopy.AbwesenheitVon = new ZephirDate(aCopy.AbwZeitVon);
                        aCopy.AbwesenheitBis = new ZephirDate(aCopy.AbwZeitBis);
                        abwListe.Add(aCopy);
                    }
                    else
                        abwListe.Add(aObj);
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            // Every Zeitmodell, whether from the enumerator or the indexer, receives the same list
            // instance.
            return new ZeitmodellEnumerator(this.table, abwListe);
        }

        /// <summary>
        /// return Zeitmodell[index]
        /// </summary>
        public Zeitmodell this[int index]
        {
            get
            {
                if (index < 0 || index > this.Count - 1)
                    throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
                this.table.MoveTo(index);
                return new Zeitmodell(this.table.CurrentDataRow, abwListe);
            }
        }
    }//end of class

    public class ZeitmodellEnumerator : ZDT_Enumerator
    {
        private List<AbwesenheitObj> abwListe;

        public ZeitmodellEnumerator(ZephirDataTable zdt, List<AbwesenheitObj> abwListe)
            : base(zdt)
        {
            this.abwListe = abwListe;
        }

        public override object Current
        {
            get { return new Zeitmodell((ZephirDataRow)base.Current, abwListe); }
        }

    }//end of ZeitmodellEnumerator

    public class ZeitPlanungObjekt
    {
        private IRessourcenInterface ressource;
        private DateTime zeitraumVon;
        private DateTime zeitraumBis;
        private ZeitmodellCollection zmColl;

        /// <summary>
        /// Shared by all instances and keyed by RessourcenHeaderID; null means caching is switched
        /// off.
        /// </summary>
        static private Dictionary<int, ZeitmodellCollection> ht_cacheZeitmodellCollection;


        public IRessourcenInterface Ressource
        {
            get { return ressource; }
        }

        public DateTime ZeitraumVon
        {
            get { return zeitraumVon; }
            set { zeitraumVon = value; }
        }

        public DateTime ZeitraumBis
        {
            get { return zeitraumBis; }
            set { zeitraumBis = value; }
        }

        static public bool CacheDataFromDB_ZeitmodellCollection
        {
            get { return ht_cacheZeitmodellCollection != null; }
            set
            {
                // Switching off discards every cached collection; setting the current state again
                // changes nothing.
                if (!value && ht_cacheZeitmodellCollection != null)
                    ht_cacheZeitmodellCollection = null;
                else if (value && ht_cacheZeitmodellCollection == null)
                    ht_cacheZeitmodellCollection = new Dictionary<int, ZeitmodellCollection>();
            }
        }

        public ZeitmodellCollection ZeitmodellCollection
        {
            get
            {
                // An instance that already holds a collection returns it without looking at the
                // cache. For example, a collection built while caching was off is never added to
                // the cache later.
                if (this.ressource != null && this.zmColl != null)
                    return this.zmColl;
                else if (ht_cacheZeitmodellCollection != null)
                {
                    if (this.ressource == null)
                        return null;

                    // With caching on, resources that share a RessourcenHeaderID get the same
                    // collection. That collection keeps the absences of the resource that created
                    // it until the cache is switched off.
                    if (!ht_cacheZeitmodellCollection.ContainsKey(this.ressource.RessourcenHeaderID))
                    {
                        this.zmColl = new ZeitmodellCollection(this.ressource.SchichtModellSetID, this.ressource.AbwesenheitListe);
                        ht_cacheZeitmodellCollection.Add(this.ressource.RessourcenHeaderID, this.zmColl);
                    }
                    else
                        this.zmColl = ht_cacheZeitmodellCollection[this.ressource.RessourcenHeaderID];
                    return this.zmColl;
                }
                else if (this.ressource != null)
                    return this.zmColl = new ZeitmodellCollection(this.ressource.SchichtModellSetID, this.ressource.AbwesenheitListe);
                else
                    return null;
            }
        }

        /// <summary>
        /// Nothing is loaded here; the database is queried only when ZeitmodellCollection is first
        /// read.
        /// </summary>
        public ZeitPlanungObjekt(IRessourcenInterface ressource)
        {
            this.ressource = ressource;
        }

    }//end of class
}
