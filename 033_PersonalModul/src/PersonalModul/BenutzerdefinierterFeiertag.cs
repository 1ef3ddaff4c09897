/*
 * Wraps one row of the Feiertage table. The ID constructor reads an existing row. The state-name
 * constructor only resolves the state ID; the caller fills the other fields and then calls
 * InsertNew. InsertNew takes the next free ID, inserts the row in a transaction, and marks the
 * record new and modified. Save updates the row by ID and clears both flags. Reject deletes the
 * row only while it is still new.
 */
using DatabaseLibrary;
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Data;

namespace PersonalModul
{
    public class BenutzerdefinierterFeiertag
    {
        public DB_Connection dbConn;
        public string AndererFeiertag;
        public int Tage;
        public String Bezeichnung;
        public int FeiertagID;
        public int BLandID;
        public FenvitoDate dateFeiertag;
        public bool benutzerdef, basiertauf;
        private PersonalEinrichtung pe;
        public User user;
        /// <summary>
        /// Track the edit state. InsertNew sets isnew, Save clears it, and Delete sets deleted
        /// without touching the other two flags.
        /// </summary>
        private bool isnew, modified, deleted;
        /// <summary>
        /// Loads an existing row and marks it modified; it does not count as new, so Reject keeps
        /// the stored row.
        /// </summary>
        public BenutzerdefinierterFeiertag(User user, int ID, int year)
			{
				this.user = user;
				dbConn=user.Datenbankverbindung;
				pe = PersonalEinrichtung.GetPersonalEinrichtung(user);

				FeiertagID=ID;
				try
				{
					// Only the first row read is used; the ID is matched against FeiertagID.
					using (IDataReaderEx reader=dbConn.getResultReaderEx("select * from Feiertage p where FeiertagID="+FeiertagID.ToString()))
					{
						if (!reader.Read())
						{
							throw new ApplicationException("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator.".Translate());
						}
						Bezeichnung = (String)reader["aFeiertage"];
						dateFeiertag = reader.GetFenvitoDate("dateFeiertag");
						Tage = reader.GetInt32("Tage");
                        BLandID = reader.GetInt32("BLandID");
						benutzerdef = reader.GetBoolean("bbenutzerdef");
                        basiertauf= reader.GetBoolean("bbasiertauf");
					}
                }
				catch (Exception ) 
				{
					// Every failure is replaced by this message, including the not-found exception
					// thrown above.
					throw new ApplicationException("Fehler beim Laden der Feiertage aufgetreten.".Translate());
				}

				isnew = false;
				modified = true;
			}
			public BenutzerdefinierterFeiertag(User user, String BLand)
			{
				this.user = user;
				dbConn=user.Datenbankverbindung;
				pe = PersonalEinrichtung.GetPersonalEinrichtung(user);

                DataTableMap bundLaenderMap = new DataTableMap("Bundesland", "BundID", "aBundName");
                // Looks up the state name in the Bundesland table to get BundID; the remaining
                // fields keep their defaults until set.
                BLandID = bundLaenderMap.GetID(BLand);
            }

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
			
			public bool Deleted
			{
				get 
				{ 
					return deleted;
				}
			}

			public void Reject()
			{
				// A record is new only after InsertNew and before Save, so Reject undoes the
				// insert by deleting the row.
				if (isnew)			
				{
					Delete();
				}
				modified = false;
			}

			public void Delete()
			{
				dbConn.nonquery("delete from feiertage where feiertagID="+FeiertagID);
				deleted = true;
			}

			public void Save()
			{
				// Writes bBenutzerdef as true whatever the field holds, and does not write
				// BLandID.
				dbConn.UpdateValues("Feiertage","FeiertagID="+FeiertagID,
					new Parameter("aFeiertage",Bezeichnung), 
					new Parameter("Tage",Tage), 
					new Parameter("dateFeiertag",dateFeiertag), 
					new Parameter("bBenutzerdef",true),
                    new Parameter("bbasiertauf", basiertauf));
				isnew = false;
				modified = false;
			}

			public void InsertNew()
			{
				dbConn.BeginTransaction();
				try
				{
				// The ID is read and inserted within the same transaction, and the rollback covers
				// both steps.
				FeiertagID=dbConn.NextAvailableID("Feiertage","FeiertagID");
				dbConn.InsertValues("Feiertage",
                    new Parameter("FeiertagID", FeiertagID),
                    new Parameter("BLandID", BLandID),
					new Parameter("aFeiertage",Bezeichnung), 
					new Parameter("Tage",Tage), 
					new Parameter("dateFeiertag",dateFeiertag), 
                    new Parameter("bBenutzerdef",benutzerdef),
                    new Parameter("bbasiertauf", basiertauf));
				}
				catch
				{
					dbConn.Rollback();
					throw;
				}
				// Reached only if the insert succeeded; on failure the flags keep their earlier
				// values.
				modified = true;
				isnew = true;

				dbConn.Commit();
			}

			override public String ToString()
			{
				return Bezeichnung;
			}

			public void SetModified()
			{
				modified = true;
			}

		}
}
