/*
 * Keeps one row of the GebindeBestellungArtikelObjektZuordnung table, which assigns a quantity of
 * an ordered article object to an ordered container object. A new instance starts empty and Save
 * inserts it. The ID constructor reads its row at once through Refresh, after which Save updates
 * it. Static helpers list the assignments of a container object, sum their quantities and find the
 * assignment of an article object. Reject reverts unsaved state by deleting a new row or reloading
 * a stored one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using PersonalModul;
using ProjektModul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Gebindeverwaltung;


namespace WaWi.Artikel.Gebindeverwaltung
{

    public class GebindeBestellungArtikelObjektZuordnung : IDatensatz, IDatabaseRow
	{
        #region Membervariables

        /// <summary>
        /// Stays true until a row has been read or inserted, and Save chooses between insert and
        /// update by it.
        /// </summary>
        private bool						isNew;
        /// <summary>
        /// Set only through SetModified; the property setters do not touch it.
        /// </summary>
        private bool						isModified;
        private int							gebindeBestellungArtikelObjektZuordnungID;
        private int							bestellungGebindeObjektID;
        private int							bestellungArtikelObjektID;
        private decimal						menge;

        private User						user;
        private DB_Connection				dbConn;

        #endregion

        #region Constructors
        public GebindeBestellungArtikelObjektZuordnung()
        {
            CreateNew();

            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;
        }

        /// <summary>
        /// The connection must be set before Load, because Refresh queries through it. A missing
        /// row throws ApplicationException.
        /// </summary>
        public GebindeBestellungArtikelObjektZuordnung(int id)
        {
            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;

            this.GebindeBestellungArtikelObjektZuordnungID = id;
            this.Load();
        }
        #endregion
 
        #region IDatensatz member
        private void CreateNew()
        {
            isNew = true;
            gebindeBestellungArtikelObjektZuordnungID = 0;
            bestellungGebindeObjektID = 0;
            bestellungArtikelObjektID = 0;
            menge = 0;
        }

        public void Load()
        {
            this.Refresh();
        }
   
        /// <summary>
        /// Overwrites all fields from the row with the current ID and clears both flags. Any error,
        /// including the not-found case, is rethrown as ApplicationException carrying only the
        /// original message.
        /// </summary>
        public void Refresh()
        {
            try
            {
                using (IDataReaderEx Reader = dbConn.getResultReaderEx("SELECT * FROM GebindeBestellungArtikelObjektZuordnung WHERE GebindeBestellungArtikelObjektZuordnungID = " + GebindeBestellungArtikelObjektZuordnungID.ToString()))
                {
                    if (!Reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("Die Gebindezuordnung konnte nicht gefunden werden."));
				
                    gebindeBestellungArtikelObjektZuordnungID = Reader.GetInt32("GebindeBestellungArtikelObjektZuordnungID");
                    bestellungGebindeObjektID = Reader.GetInt32("BestellungGebindeObjektID");
                    bestellungArtikelObjektID = Reader.GetInt32("BestellungArtikelObjektID");
                    menge = Reader.GetDecimal("fpMenge");
                }

                isNew     = false;
                isModified = false;

            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// The key column is part of the set, so insert and update both write it alongside the two
        /// object IDs and the quantity.
        /// </summary>
        private Parameter[] ParameterFestlegen()
        {            
             return	new Parameter[]
                        {
                            new Parameter("GebindeBestellungArtikelObjektZuordnungID", this.GebindeBestellungArtikelObjektZuordnungID),
                            new Parameter("BestellungGebindeObjektID", this.BestellungGebindeObjektID),
                            new Parameter("BestellungArtikelObjektID", this.bestellungArtikelObjektID),
                            new Parameter("fpMenge", this.Menge)
                        };
        }
        #endregion
        
        #region Verschiedene Methoden
        /// <summary>
        /// IDs are collected and the reader disposed before any record is loaded, so each per-ID
        /// constructor runs its own query with no reader open. No match yields an empty list.
        /// </summary>
        public static List<GebindeBestellungArtikelObjektZuordnung> GetZugeordneteArtikelZuordnungen(int bestellunggebindeobjektID)
        {
            List<GebindeBestellungArtikelObjektZuordnung> GebindeBestellung_Artikelzuordnungen = new List<GebindeBestellungArtikelObjektZuordnung>();
            List<int> GebindeBestellung_Artikelzuordnung_IDs = new List<int>();
            using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT GebindeBestellungArtikelObjektZuordnungID FROM GebindeBestellungArtikelObjektZuordnung WHERE BestellungGebindeObjektID = " + bestellunggebindeobjektID.ToString()))
            {
                while (Reader.Read())
                {
                    int ID = Reader.GetInt32("GebindeBestellungArtikelObjektZuordnungID");
                    GebindeBestellung_Artikelzuordnung_IDs.Add(ID);
                }
            }
            foreach (int ID in GebindeBestellung_Artikelzuordnung_IDs)
            {
                GebindeBestellungArtikelObjektZuordnung GArtikelZuordnung = new GebindeBestellungArtikelObjektZuordnung(ID);
                GebindeBestellung_Artikelzuordnungen.Add(GArtikelZuordnung);               
            }
            return GebindeBestellung_Artikelzuordnungen;
        }

        /// <summary>
        /// Adds up fpMenge over all assignments of the container object; for example, 2.5 and 1.5
        /// give 4.0. With no rows the result is 0.
        /// </summary>
        public static decimal GetGebindeObjektBelegteMenge(int bestellunggebindeobjektID)
        {
            decimal summe = 0;
            using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fpMenge FROM GebindeBestellungArtikelObjektZuordnung WHERE BestellungGebindeObjektID = " + bestellunggebindeobjektID.ToString()))
            {
                while (Reader.Read())
                {
                    decimal menge = Reader.GetDecimal("fpMenge");
                    summe += menge;
                }
            }
                return summe;
        }

        /// <summary>
        /// Returns only the first matching row, loaded while the reader is still open, or null when
        /// the article object has no assignment. The query sets no row order.
        /// </summary>
        public static GebindeBestellungArtikelObjektZuordnung GetZugeordneteGebindeZuordnungen(int bestellungartikelobjektID)
        {
            using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT GebindeBestellungArtikelObjektZuordnungID FROM GebindeBestellungArtikelObjektZuordnung WHERE BestellungArtikelObjektID = " + bestellungartikelobjektID.ToString()))
            {
                while (Reader.Read())
                {
                    int ID = Reader.GetInt32("GebindeBestellungArtikelObjektZuordnungID");
                    return new GebindeBestellungArtikelObjektZuordnung(ID);
                }
            }
            return null;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Shares its field with GebindeBestellungArtikelObjektZuordnungID, so either property
        /// changes the record that Save, Refresh and Delete address.
        /// </summary>
        public int ID
        {
            get { return this.gebindeBestellungArtikelObjektZuordnungID; }
            set { this.gebindeBestellungArtikelObjektZuordnungID = value; }
        }

        public int GebindeBestellungArtikelObjektZuordnungID
        {
            get { return this.gebindeBestellungArtikelObjektZuordnungID; }
            set { this.gebindeBestellungArtikelObjektZuordnungID = value; }
        }
        
        public int BestellungGebindeObjektID
        {
            get { return this.bestellungGebindeObjektID; }
            set { this.bestellungGebindeObjektID = value; }
        }

        public int BestellungArtikelObjektID
        {
            get { return this.bestellungArtikelObjektID; }
            set { this.bestellungArtikelObjektID = value; }
        }

        public decimal Menge
        {
            get { return  this.menge; }
            set { this.menge = value; }
        }
       #endregion

        #region Speichern, Löschen, usw.

        public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				Parameter[] parameter = ParameterFestlegen();

                if (isNew)
                {
                    // Storing the generated ID makes later saves update this row and lets Delete
                    // target it.
                    this.GebindeBestellungArtikelObjektZuordnungID = dbConn.InsertValues_ID("GebindeBestellungArtikelObjektZuordnung", parameter);
                }
                else
                {
                    dbConn.UpdateValues("GebindeBestellungArtikelObjektZuordnung", "GebindeBestellungArtikelObjektZuordnungID = " + GebindeBestellungArtikelObjektZuordnungID.ToString(), parameter);

                }
          
  				isNew     = false;
				isModified = false;

				dbConn.Commit();
			}
			catch (Exception ex)
			{
				// Undoes the insert or update, then rethrows the original exception.
				dbConn.Rollback();
				throw ex;
			}	
		}
		
		/// <summary>
		/// Runs in its own transaction. A failure is rolled back and rethrown as
		/// ApplicationException with the full exception text.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();

				dbConn.DeleteRow("GebindeBestellungArtikelObjektZuordnung",	"GebindeBestellungArtikelObjektZuordnungID = " + GebindeBestellungArtikelObjektZuordnungID.ToString());
		
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.ToString());
			}
		}
	
    	/// <summary>
    	/// A new record is removed through Delete, while a stored one is read back from the
    	/// database, discarding changes in memory. Modified is false afterwards.
    	/// </summary>
    	public void Reject()
		{
			if (isNew)
				this.Delete();
			else
				this.Refresh();

			isModified = false;
		}
	
    	/// <summary>
    	/// Lets callers mark the record as changed, since assigning properties does not.
    	/// </summary>
    	public void SetModified()
		{
			isModified = true;
		}
		
		public bool Modified
		{
			get { return isModified; }
        }
        	
		public bool IsNew
		{
			get { return isNew; }
		}
		
        #endregion
    }
}
