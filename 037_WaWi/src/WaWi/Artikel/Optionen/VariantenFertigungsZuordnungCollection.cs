/*
 * Holds the links of one option value in memory and writes them back together. The load method
 * queries every row for an option value and builds each link through the constructor that takes an
 * option value and an object ID, which runs its own query per row. Save passes the call on to
 * every item in index order. A separate static lookup goes the other way and finds the option
 * value for a given PPS object and type.
 */
using System;
using System.Data;
using System.Collections;
using CrystalDecisions.CrystalReports.Engine;

using WindowsControlLibrary;

using DatabaseLibrary;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Optionen
{
    public class VariantenFertigungsZuordnungCollection
    {
        /// <summary>
        /// Also exposed through Liste, so items can be added there without going through Add.
        /// </summary>
        private ArrayList list;

        public VariantenFertigungsZuordnungCollection()
        {
            this.list = new ArrayList();
        }

        public ArrayList Liste
        {
            get { return this.list; }
        }

        public VariantenFertigungZuordnung this[int Index]
        {
            get
            {
                // With Count 3, only indexes 0 to 2 pass this check.
                if (Index < 0 || Index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag au\u00dferhalb des g\u00fcltigen Bereichs"));
                }

                return (VariantenFertigungZuordnung)this.list[Index];
            }
        }

        public int Count
        {
            get
            {
                return this.list.Count;
            }
        }

        public void Add(VariantenFertigungZuordnung ZUO)
        {
            this.list.Add(ZUO);
        }

        public IEnumerator GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        /// <summary>
        /// Contains and Remove use the link's Equals, so a saved link matches any instance with the
        /// same ID, while an unsaved one matches only itself.
        /// </summary>
        public void Remove(VariantenFertigungZuordnung ZUO)
        {
            if (this.list != null && this.list.Contains(ZUO))
            {
                this.list.Remove(ZUO);
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Zuordnung ist nicht in der Liste enthalten."));
            }
        }

        public void Save()
        {
            if (this.Count != 0)
            {
                // Every item is saved whether or not it was modified; new items are inserted and
                // the rest are updated.
                for (int i = 0; i < this.Count; i++)
                {
                    this[i].Save();
                }
            }
        }

        public static VariantenFertigungsZuordnungCollection VariantenFertigungsZuordnungCollectionLoad(ArtikelOptionsWert2 AOW)
        {
            // Any failure in the query or while building a link is replaced by a generic
            // translated message.
            try
            {
                VariantenFertigungsZuordnungCollection zuos = new VariantenFertigungsZuordnungCollection();

                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM variantenppszuordnung WHERE ArtikelOptionsWerteID=" + AOW.ID.ToString()))
                {
                    while (reader.Read())
                    {
                        VariantenFertigungZuordnung zuo = new VariantenFertigungZuordnung(AOW, reader.GetInt32("PPSObjektID"));
                        zuos.Add(zuo);
                    }
                }

                return zuos;
            }
            catch
            {
                throw new Exception(Sprachtools.Translate("Fehler beim Laden der PPS-Zuordungen."));
            }
        }

        /// <summary>
        /// Returns the option value of the first row matching the object and type, or null if there
        /// is none.
        /// </summary>
        public static ArtikelOptionsWert2 VariantenFertigungZuordnungVorhanden(int PPSObjekt, int TypID)
        {
            ArtikelOptionsWert2 thisAOW = null;       

            string sql = "SELECT * FROM variantenppszuordnung WHERE PPSObjektID=" + PPSObjekt.ToString() + " AND eTyp=" + TypID.ToString();
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                if (reader.Read())
                {
                    thisAOW = new ArtikelOptionsWert2(User.Current, reader.GetInt32("ArtikelOptionsWerteID"));
                }
            }

            return thisAOW;
        }
    }
}
