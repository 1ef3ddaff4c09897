/*
 * Represents one row of VariantenOptionsWerte, which ties a variant article to one article option
 * value by their IDs. Two public constructors insert a new row at once and one reads an existing
 * row; the linked Artikel and ArtikelOptionsWert2 objects are loaded lazily from the stored IDs on
 * first access. Save writes the current IDs back, Delete removes the row, and AlleVariantenWerte
 * loads all rows of a variant in option position order.
 */
using System.Collections.Generic;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace WaWi.Artikel.Optionen
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    using WaWi.Artikel.Artikelstamm;

    /// <summary>
    /// Summary description for VariantenOptionsWert2.
    /// </summary>
    public class VariantenOptionsWert2 : IDatensatz, IDatabaseRow
    {
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// Only the two IDs are stored in the row; variante and artikelOptionsWert cache the
        /// objects behind them and may stay null until a getter loads them.
        /// </summary>
        private Artikel variante;
        private ArtikelOptionsWert2 artikelOptionsWert;
        private bool isnew;
        private bool modified;
        private int artikelOptionsWertID;
        private int variantenID;
        private int variantenOptionsID;

        private VariantenOptionsWert2()
        { }

        public VariantenOptionsWert2(User User, int ID)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            variantenOptionsID = ID;
            string strSQL = $"SELECT * FROM VariantenOptionsWerte WHERE VariantenOptionsWerteID={variantenOptionsID}";
            using IDataReaderEx dtwReader = dbConn.getResultReaderEx(strSQL);
            if (dtwReader.Read())
            {
                variantenID = dtwReader.GetInt32("VariantenID");
                artikelOptionsWertID = dtwReader.GetInt32("ArtikelOptionsWerteID");
            }
            else
            {
                // A missing row ends construction with ZephirRecordNotFoundException; the reader
                // is still disposed through the using declaration.
                throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Variantenoptionswert konnte nicht geladen werden. ID:{0}", ID));
            }
        }

        public VariantenOptionsWert2(Artikel VarianteNeu, VariantenOptionsWert2 VOW)
        {
            // Copying onto the same variant is refused, since it would insert a second row linking
            // that variant to the same option value.
            if (VarianteNeu.ID == VOW.variantenID)
            {
                throw new System.InvalidOperationException(Sprachtools.Translate("Die neue Variante ist gleich der Variante des zu kopierenden Variantenoptionswertes. Der Variantenoptionswert kann nur für eine neue Variante kopiert werden."));
            }
            this.user = VOW.user;
            dbConn = VOW.dbConn;
            isnew = false;
            modified = false;
            variante = VarianteNeu;
            variantenID = VarianteNeu.ID;
            artikelOptionsWertID = VOW.artikelOptionsWertID;
            // Reading VOW.ArtikelOptionsWert loads the source's option value if it was not cached
            // yet, and the copy then shares that object with the source.
            artikelOptionsWert = VOW.ArtikelOptionsWert;
            // The new row is inserted right away and its generated key becomes this object's ID,
            // while isnew and modified stay false.
            variantenOptionsID = dbConn.InsertValues_ID("VariantenOptionsWerte", new Parameter("VariantenID", variantenID),
                                                                                    new Parameter("ArtikelOptionsWerteID", artikelOptionsWertID));
        }

        public VariantenOptionsWert2(User User, Artikel Variante, ArtikelOptionsWert2 AOW)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            variantenID = Variante.ID;
            variante = Variante;
            artikelOptionsWertID = AOW.ID;
            artikelOptionsWert = AOW;

            // Like the copy constructor, this inserts the row immediately and takes the returned
            // key as ID.
            variantenOptionsID = dbConn.InsertValues_ID("VariantenOptionsWerte", new Parameter("VariantenID", variantenID),
                                                                                    new Parameter("ArtikelOptionsWerteID", artikelOptionsWertID));
        }

        public ArtikelOptionsWert2 ArtikelOptionsWert
        {
            get
            {
                // Loads the option value once from artikelOptionsWertID and reuses it on later
                // calls.
                if (artikelOptionsWert == null)
                {
                    artikelOptionsWert = new ArtikelOptionsWert2(user, artikelOptionsWertID);
                }
                return artikelOptionsWert;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(Sprachtools.Translate("ArtikelOptionsWert"), Sprachtools.Translate("Der Artikeloptionswert darf nicht null sein."));
                }
                // Object and ID are set together, so the next Save writes the ID of the value
                // assigned here.
                artikelOptionsWert = value;
                artikelOptionsWertID = value.ID;
            }
        }

        public Artikel Variante
        {
            get
            {
                // Artikel.Load runs only while no variant is cached; the setter replaces both the
                // cache and variantenID.
                variante ??= Artikel.Load(variantenID);
                return variante;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(Sprachtools.Translate("Variante"), Sprachtools.Translate("Die Variante darf nicht null sein."));
                }
                variante = value;
                variantenID = value.ID;
            }
        }

        #region IDatensatz Member

        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        public int ID
        {
            get
            {
                return variantenOptionsID;
            }
        }

        public void Delete()
        {
            dbConn.DeleteRow("VariantenOptionsWerte", "VariantenOptionsWerteID=" + variantenOptionsID);
        }

        public void Reject()
        {
            // The row is deleted only when isnew is set; otherwise Reject just clears both flags
            // without touching the database.
            if (isnew) { Delete(); }
            isnew = false;
            modified = false;
        }

        public void SetModified()
        {
            modified = true;
        }

        public void Save()
        {
            // Both IDs are written whether or not modified is set.
            dbConn.UpdateValues("VariantenOptionsWerte", "VariantenOptionsWerteID=" + variantenOptionsID, new Parameter("VariantenID", variantenID),
                                                                                                            new Parameter("ArtikelOptionsWerteID", artikelOptionsWertID));
            modified = false;
            isnew = false;
        }

        #endregion IDatensatz Member

        public static SortedList<int, VariantenOptionsWert2> AlleVariantenWerte(Artikel Variante)
        {
            SortedList<int, VariantenOptionsWert2> lstAlleVOW = new SortedList<int, VariantenOptionsWert2>();
            string strSelect = "vow.*,ao.Position";
            string strFrom = "VariantenOptionsWerte vow JOIN ArtikelOptionsWerte aow ON vow.ArtikelOptionsWerteID=aow.ArtikelOptionsWerteID JOIN ArtikelOption ao ON aow.ArtikelOptionID=ao.ArtikelOptionID";
            // The joins through ArtikelOptionsWerte to ArtikelOption only supply ao.Position for
            // ordering the rows.
            string strWhere = "vow.VariantenID=" + Variante.ID + " ORDER BY ao.Position ASC";
            string strSQL = $"SELECT {strSelect} FROM {strFrom} WHERE {strWhere}";

            using IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(strSQL);

            // Keys are a running counter in read order, so for positions 5, 2 and 9 the list holds
            // key 0 for position 2, 1 for 5 and 2 for 9; the position itself is not kept.
            int i = 0;
            while (reader.Read())
            {
                VariantenOptionsWert2 VOW = new VariantenOptionsWert2();
                VOW.user = User.Current;
                VOW.dbConn = User.Current.Datenbankverbindung;
                VOW.variantenOptionsID = reader.GetInt32("VariantenOptionsWerteID");
                // The Variante setter also sets variantenID; artikelOptionsWert stays null and is
                // loaded on first access.
                VOW.Variante = Variante;
                VOW.artikelOptionsWertID = reader.GetInt32("ArtikelOptionsWerteID");
                lstAlleVOW.Add(i, VOW);
                i++;
            }

            return lstAlleVOW;
        }
    }
}
