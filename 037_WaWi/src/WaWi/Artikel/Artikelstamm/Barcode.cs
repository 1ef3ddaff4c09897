/*
 * Holds one row of the barcode table in memory, loaded by barcode ID or by base article ID and
 * written back by Save, which inserts while the object is new and updates afterwards. Each
 * property setter marks the object modified only when the value really changes, and Save skips the
 * database for an existing, unmodified row. The barcode type decides which text column is used:
 * Unknown keeps its text in Code, every other type in Code_Unique, and GTIN types are checked for
 * length and checksum before writing. Editing a stored row goes through a DataRowLocker created
 * once the row has an ID.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
	public class Barcode : ILockableDatensatz
	{
		private BarcodeTyp	barcodeTyp;
		private DataRowLocker rowLocker;
		private DB_Connection	dbConn;
		private bool externerBC;
		private bool	isNew;
		private bool	modified;
		private int	basisartikelID;
		private int herstellerID;
		private int hestellerMandant;
		/// <summary>
		/// Primary key of the row; stays 0 until Loader reads a row or Save inserts one.
		/// </summary>
		private int	id;
		private int	kundenID;
		private string	code;
		private string	code_unique;

		public Barcode()
		{
			id 						= 0;
			this.code 				= "";
			this.code_unique		= "";
			// -1 marks an unset customer, manufacturer or base article; Loader also maps database
			// NULL to -1 for these three IDs.
			this.kundenID			= -1;
			this.herstellerID		= -1;
			this.basisartikelID 	= -1;
			this.barcodeTyp		= BarcodeTyp.Unknown;
			// Every query of this instance runs on the connection of the user current at
			// construction time.
			dbConn					= User.Current.Datenbankverbindung;
			this.hestellerMandant  = 0;
			// A fresh object is both new and modified, so its first Save always inserts.
			isNew					= true;
			modified				= true;
			rowLocker				= null;
			this.externerBC			= false;
		}

		/// <summary>
		/// If no row matches, Loader reads nothing and the object keeps the defaults and stays new.
		/// </summary>
		public Barcode(int BarcodeID) : this()
		{
			using (DataReaderEx DR = dbConn.getResultReaderEx("SELECT * FROM barcode WHERE BarcodeID=" + BarcodeID.ToString()))
				Loader(DR);
		}

		#region Eigenschaften
		public BarcodeTyp BarcodeTyp
		{
			get { return barcodeTyp; }
			set 
			{ 
				if (barcodeTyp != value)
				{
					barcodeTyp = value; 
					modified = true;
				}
			}
		}

		public bool Editiermodus
		{
			// A new object counts as editable without a lock; for a loaded row the locker decides.
			get { return isNew || rowLocker.Editiermodus; }
		}

		public bool Extern
		{
			get	{return this.externerBC;}
			set
			{
				if (this.externerBC != value)
				{
					this.externerBC = value;
					modified = true;
				}
			}
		}

		public bool IsNew
		{
			get { return isNew; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public int BasisartikelID
		{
			get { return basisartikelID; }
			set 
			{ 
				if (basisartikelID != value) 
				{
					basisartikelID = value; 
					modified = true;
				}
			}
		}

		public int HerstellerID
		{
			get { return herstellerID; }
			set 
			{ 
				if (herstellerID != value) 
				{
					herstellerID = value; 
					modified = true;
				}
			}
		}

		public int ID
		{
			get { return id; }
		}

		public int KundenID
		{
			get { return kundenID; }
			set 
			{ 
				if (kundenID != value) 
				{
					kundenID = value; 
					modified = true;
				}
			}
		}

		public int Mandant
		{
			get { return 	this.hestellerMandant; } 
			set 
			{ 
				if (hestellerMandant != value) 
				{
					hestellerMandant = value; 
					this.modified = true;
				}
			}
		}

		/// <summary>
		/// The type picks which of the two text fields is read and written. Example: with type
		/// Unknown, setting "A1" fills code; after switching to GTIN_13, Code returns code_unique,
		/// which is still empty. A null value is stored as "".
		/// </summary>
		public string Code
		{
			get 
			{ 
				if (barcodeTyp == BarcodeTyp.Unknown)
					return this.code;
				else
					return this.code_unique;
			}
			set
			{
				if (this.Code != value)
				{
					if (this.barcodeTyp == BarcodeTyp.Unknown)
						this.code = value == null ? "" : value;
					else
						this.code_unique = value == null ? "" : value;

					this.modified = true;
				}
			}
		}
		/// <summary>
		/// Returns true on the first matching row: "artikel" filters by BasisartikelID, "kunde" by
		/// KundenID, "Barcodetype" by eTyp. Any other Term returns false without a query.
		/// </summary>
		public bool checkDuplicatedInt(string Term, int ID)
		{
			if(Term == "artikel") // check if there is an artikelcode of an customer already applied to this item
			{
				using (DataReaderEx DR = dbConn.getResultReaderEx("SELECT * FROM barcode WHERE BasisartikelID=" + ID.ToString()))
					if(DR.Read() == true)
						return true;
			}
			else if(Term == "kunde") // check if there is already a barcode for this customer
			{
				using (DataReaderEx DR = dbConn.getResultReaderEx("SELECT * FROM barcode WHERE KundenID=" + ID.ToString()))
					if(DR.Read() == true)
						return true;
			}
			else if(Term == "Barcodetype") // check if the ID (type) has already been chosen
			{
				using (DataReaderEx DR = dbConn.getResultReaderEx("SELECT * FROM barcode WHERE  eTyp =" + ID.ToString()))
					if(DR.Read() == true)
						return true;
			}
			return false;
		}

		/// <summary>
		/// Looks for a row with the same Code_Unique and type eTyp = ID. With a non-zero KID, rows
		/// of that customer are excluded, so only other customers' codes count; with KID 0 every
		/// row counts. Any Term other than "Code" returns false.
		/// </summary>
		public bool checkDuplicatedKundenBarcode(string Term, string Code, int ID, int KID)
		{
			// Single quotes are doubled because the code is placed inside a quoted SQL literal; a
			// null code becomes "".
			string safeCode = (Code ?? "").Replace("'", "''");
			if (Term == "Code" && KID != 0) // check if there is a double customer code (for the same customer)
			{
				using (DataReaderEx DR = dbConn.getResultReaderEx("SELECT * FROM barcode WHERE Code_Unique ='" + safeCode + "' AND  eTyp = " + ID.ToString() + " AND KundenID <> " + KID.ToString()))
					if(DR.Read() == true)
						return true;
			}
			else if(Term == "Code" && KID == 0)
			{
				using (DataReaderEx DR = dbConn.getResultReaderEx("SELECT * FROM barcode WHERE Code_Unique ='" + safeCode + "' AND  eTyp = " + ID.ToString()))
					if(DR.Read() == true)
						return true;
			}
			return false;
		}

		public void clearBarcodeBasisArtikel(int ID)
		{
			dbConn.getResultReaderEx("SELECT * FROM barcode WHERE BasisartikelID=" + ID.ToString()).Read();
		}
		#endregion

		/// <summary>
		/// The lock is keyed on the current id, so it is created only once the id is known: in
		/// Loader after reading and in Save after inserting.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "barcode", "BarcodeID", id);
		}

		#region Methoden

		public void Delete()
		{
			dbConn.DeleteRow("barcode", "BarcodeID=" + id.ToString());
		}

		public void LeaveEditmode()
		{
			if (rowLocker != null)
				rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Reads only the first row of the reader; with no row the object is left untouched and
		/// stays new.
		/// </summary>
		private void Loader(DataReaderEx DR)
		{
			if (DR.Read() == true)
			{
				id					= DR.GetInt32("BarcodeID");
				basisartikelID 		= DR.IsDBNull("BasisartikelID")? -1 : DR.GetInt32("BasisartikelID");
				kundenID			= DR.IsDBNull("KundenID")? -1 : DR.GetInt32("KundenID");
				herstellerID		= DR.IsDBNull("HerstellerID")? -1 : DR.GetInt32("HerstellerID");
				this.rowLocker		= CreateDataRowLocker();
				int flags			= DR.GetInt32("Flags");
				this.hestellerMandant = DR.GetInt32("bMandant");
				// Bit 0x01 of Flags is the external marker; Save writes it back the same way.
				this.externerBC		= ((flags & 0x01) == 0x01);

				// On failure a message is shown and barcodeTyp keeps its previous value, which is
				// Unknown for objects from the constructors, so the Code column is then read.
				try
				{
					this.barcodeTyp = FormularModul.BarcodeTyp.GetByID(DR.GetInt32("eTyp")); 
				}
				catch (Exception ee)
				{
					System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, ee.Message);
				}

				if (barcodeTyp == BarcodeTyp.Unknown)
				{
					this.code = DR.GetNullsafeString("Code");
					this.code_unique = "";
				}
				else
				{
					this.code = "";
					this.code_unique = DR.GetNullsafeString("Code_Unique");
				}

				// Both flags are cleared last because the fields above were set directly, not
				// through the setters.
				isNew   	 			= false;
				modified 				= false;
			}
		}

		public void Modify_and_LeaveEditmode()
		{
			if (rowLocker != null)
				rowLocker.Modify_and_LeaveEditmode();
		}

		public bool QueryEditmode()
		{
			// A new object has no lock to request and reports false.
			if (isNew)
				return false;
			else
				return rowLocker.QueryEditmode();
		}

		public void Reject()
		{
			if (isNew==true) Delete();
		}

		public void Save()
		{
			// Only an existing, unmodified row is skipped; a new object is always written.
			if (!isNew && !modified) return;
			this.code_unique = this.barcodeTyp == BarcodeTyp.Unknown ? "" : this.Code;
			this.Code = this.barcodeTyp == BarcodeTyp.Unknown ? this.code :  this.Code;
			// Prüfe Richtigkeit des Codes
			#region
			if (this.code_unique != null)
			{
				// A GTIN value passes only with the exact digit count and when CalcChecksum
				// returns the same string. A 12-character GTIN-13 already fails the length check.
				// Each failure throws ApplicationException before anything is written.
				string s;
				if (barcodeTyp == BarcodeTyp.GTIN_13)
				{
					s = Sprachtools.Translate("GTIN-13-Code (früher EAN-13)");
					if (this.code_unique != null && this.code_unique.Length != 13)
						throw new ApplicationException(Sprachtools.Translate("Ein {0} muss aus 13 Ziffern bestehen.", s));
					if (EAN13.CalcChecksum(this.code_unique) != this.code_unique)
						throw new ApplicationException(Sprachtools.Translate("Der {0} ist fehlerhaft.", s));
				}
				else if (barcodeTyp == BarcodeTyp.GTIN_12)
				{
					s = Sprachtools.Translate("GTIN-12-Code (früher UPC-A)");
					if (this.code_unique != null && this.code_unique.Length != 12)
						throw new ApplicationException(Sprachtools.Translate("Ein {0} muss aus 12 Ziffern bestehen.", s));
					if (EAN12.CalcChecksum(this.code_unique) != this.code_unique)
						throw new ApplicationException(Sprachtools.Translate("Der {0} ist fehlerhaft.", s));
				}
				else if (barcodeTyp == BarcodeTyp.GTIN_8)
				{
					s = Sprachtools.Translate("GTIN-8-Code (früher EAN-8)");
					if (this.code_unique.Length != 8)
						throw new ApplicationException(Sprachtools.Translate("Ein {0} muss aus 8 Ziffern bestehen.", s));
					if (EAN8.CalcChecksum(this.code_unique) != this.code_unique)
						throw new ApplicationException(Sprachtools.Translate("Der {0} ist fehlerhaft.", s));
				}
			}
			#endregion

			int flags = 0;
			// Only bit 0x01 is set, from Extern; Loader reads it back with the same mask.
			flags = flags + (this.externerBC ? 0x01 : 0x00);
			ParameterArray parameter= new ParameterArray();
			parameter.Add(new Parameter("Flags",flags));
			parameter.Add(new Parameter("eTyp",(int)this.barcodeTyp));
			parameter.Add(new Parameter("KundenID",DB_Connection.NullsafeInt(kundenID)));
			parameter.Add(new Parameter("BasisartikelID",DB_Connection.NullsafeInt(basisartikelID)));
			// Exactly one of Code and Code_Unique gets a value and the other is written as null,
			// matching how Loader reads them.
			parameter.Add(new Parameter("Code", this.barcodeTyp== BarcodeTyp.Unknown ? (object)DB_Connection.NullsafeString(code) : null));
			parameter.Add(new Parameter("Code_Unique", this.barcodeTyp == BarcodeTyp.Unknown ? null : (object)DB_Connection.NullsafeString(code_unique)));
			parameter.Add(new Parameter("HerstellerID",DB_Connection.NullsafeInt(herstellerID)));
			// Mandant 0 is written as a literal 0 rather than passed through NullsafeInt.
			parameter.Add(new Parameter("bMandant",this.hestellerMandant == 0 ? 0 : DB_Connection.NullsafeInt(hestellerMandant)));

			if (isNew)
			{
				// The insert returns the new ID, which the row locker needs; clearing isNew makes
				// the next Save an update.
				this.id = dbConn.InsertValues_ID("barcode",parameter.ToArray());
				this.rowLocker = CreateDataRowLocker();
				isNew = false;
			}
			else
			{
				dbConn.UpdateValues("barcode","BarcodeID=" + id.ToString(), parameter.ToArray());
				// Only a row currently in edit mode notifies its locker.
				if(Editiermodus)
					rowLocker.Modify();
			}		  
		}

		public void SetModified()
		{
			modified = true;
		}

		public void SetModified(bool Modifid)
		{
			modified = Modifid;
		}

		/// <summary>
		/// When several rows share the base article, only the first one read is loaded; when none
		/// exists, a new unsaved object is returned.
		/// </summary>
		public static Barcode Load(int BasisartikelID)
		{
			Barcode B = new Barcode();
			using (DataReaderEx DR = B.dbConn.getResultReaderEx("SELECT * FROM barcode WHERE BasisartikelID=" + BasisartikelID.ToString()))
				B.Loader(DR);
			return B;
		}
		#endregion

	}
}
