using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	/// <summary>
	/// Der Datensatz ist durch die Abbildung der Datenbankei in die Klasse bestimmt.
	/// Das Format der Datentabelle und der diese Tabelle enthaltenden Datenbank wird durch
	/// die statischen Methoden dieser Klasse definiert und letztendlich vom Datenbankadministrator bestimmt.
	/// 
	/// Variantenoptionswert
	/// Dieses Objekt repräsentiert einen Eintrag innerhalb der Datenbank. 
	/// Die Datenbank enthält alle notwendigen informationen zu einzelnen Variantenoptionswerten. 
	/// Die Konstruktoren sind öffentlich,
	/// So kann hierrüber direkt auf den Eintrag in der Datenbank zugegriffen werden
	/// </summary>
	public class VariantenOptionsWert2 : IDatensatz, IDatabaseRow
	{
		// Instanz des Systemzugängers
		private Benutzerverwaltung.User user;
		/// <summary>
		/// Taken from the user at construction and used for every later read, insert, update and
		/// delete.
		/// </summary>
		private DB_Connection dbConn;

		// Boolsche Werten ob der Datensatz neu ist oder geägert wurde
		private bool isnew;
		private bool modified;

		// ID-Eintrag der Tabelle
		private int variantenOptionsID;

		private int				variantenID;
		private Artikel variante;

		private int				artikelOptionsWertID;
		private ArtikelOptionsWert2 artikelOptionsWert;	


		/// <summary>
		/// Only for AlleVariantenWerte, which fills the fields straight from its reader.
		/// </summary>
		private VariantenOptionsWert2()
		{
		}

		/// <summary>
		/// Konstruktor von VariantenOptionsWert. Öffentlich
		/// 
		/// Angefordertes Objekt entspricht einem Eintrag in der Datenbank
		/// und wird entsprechend mit den Werten gefüllt
		/// </summary>
		public VariantenOptionsWert2(Benutzerverwaltung.User user, int id)
		{
			this.user = user;
			this.dbConn = this.user.Datenbankverbindung;
			variantenOptionsID = id;

			// Loads only the two foreign keys. Variante and ArtikelOptionsWert are resolved lazily
			// on first access.
			using(IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM VariantenOptionsWerte WHERE VariantenOptionsWerteID=" + variantenOptionsID))
			{
				if(dr.Read())
				{
					variantenID = dr.GetInt32("VariantenID");
					artikelOptionsWertID = dr.GetInt32("ArtikelOptionsWerteID");
				}
				else
				{
					// A missing row throws, so an instance built from an ID always refers to an
					// existing record.
					throw new ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Variantenoptionswert konnte nicht geladen werden. ID:{0}", new object[]{id}));
				}
			}
		}

		/// <summary>
		/// Konstruktor ohne isNew, weil der Neueintrag direkt in diesem Konstruktor erstellt wird
		/// </summary>
		public VariantenOptionsWert2(Benutzerverwaltung.User user, Artikel variante, ArtikelOptionsWert2 aow)
		{
			this.user = user;
			this.dbConn = this.user.Datenbankverbindung;

			variantenID = variante.ID;
			this.variante = variante;

			artikelOptionsWertID = aow.ID;
			this.artikelOptionsWert = aow;

			// The row is written at once and its new ID kept. isnew stays false, so Reject does
			// not remove it.
			this.variantenOptionsID = dbConn.InsertValues_ID("VariantenOptionsWerte", new DatabaseLibrary.Parameter[]{						
			                                                 new DatabaseLibrary.Parameter("VariantenID", variantenID),		
			                                                 new DatabaseLibrary.Parameter("ArtikelOptionsWerteID", artikelOptionsWertID)
			});
		}


		/// <summary>
		/// Copy-Konstruktor
		/// </summary>
		/// <param name="varianteNeu">Die Variante, für die der Variantenoptionswert kopiert werden soll.</param>
		/// <param name="vow">Der zu kopierende Variantenoptionswert.</param>
		public VariantenOptionsWert2(Artikel varianteNeu, VariantenOptionsWert2 vow)
		{
			// Copying onto the same variant would duplicate the option value for it, so it is
			// refused.
			if(varianteNeu.ID == vow.variantenID)
				throw new System.InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die neue Variante ist gleich der Variante des zu kopierenden Variantenoptionswertes. Der Variantenoptionswert kann nur für eine neue Variante kopiert werden."));

			this.user = vow.user;
			this.dbConn = vow.dbConn;

			this.isnew = false;
			this.modified = false;

			this.variante = varianteNeu;
			this.variantenID = varianteNeu.ID;

			this.artikelOptionsWertID = vow.artikelOptionsWertID;
			this.artikelOptionsWert = vow.ArtikelOptionsWert;

			// Inserts a separate row for the new variant; the source record is left unchanged.
			this.variantenOptionsID = dbConn.InsertValues_ID("VariantenOptionsWerte", new DatabaseLibrary.Parameter[]{						
				new DatabaseLibrary.Parameter("VariantenID", variantenID),		
				new DatabaseLibrary.Parameter("ArtikelOptionsWerteID", artikelOptionsWertID)
			});
		}

		public ArtikelOptionsWert2 ArtikelOptionsWert{ 
			get{
				if(artikelOptionsWert == null)
				{
					// Loaded on first access with the stored ID and kept for later calls.
					artikelOptionsWert = new ArtikelOptionsWert2(user, artikelOptionsWertID);
				}
				return artikelOptionsWert;
			}
			set{
				if(value == null)
					throw new System.ArgumentNullException(WindowsControlLibrary.Globalization.Sprachtools.Translate("ArtikelOptionsWert"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Artikeloptionswert darf nicht null sein."));
				artikelOptionsWert = value;
				// The ID is kept in step with the object so that Save writes the chosen option
				// value.
				artikelOptionsWertID = value.ID;
			}
		}

		public Artikel Variante
		{
			get
			{
				if(variante == null)
				{
					variante = Artikel.Load(variantenID);
				}
				return variante;
			}
			set
			{
				if(value == null)
					throw new System.ArgumentNullException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Variante"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Variante darf nicht null sein."));
				variante = value;
				variantenID = value.ID;
			}
		}

		/// <summary>
		/// Funtioniert wie bei IDatensatz-Interface
		/// </summary>
		public bool IsNew{
			get{
				return isnew;}			
		}

		public bool Modified{
			get{
				return modified;}			
		}

		/// <summary>
		/// Funtioniert wie bei IDatensatz-Interface
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		public void Reject()
		{
			// Only a record flagged as new is deleted from the database; the flags are reset in
			// either case.
			if(isnew)
				Delete();
			isnew = false;
			modified = false;
		}

		/// <summary>
		/// Funtioniert wie bei IDatensatz-Interface
		/// </summary>
		public void Delete()
		{
			dbConn.DeleteRow("VariantenOptionsWerte", "VariantenOptionsWerteID=" + variantenOptionsID);
		}

		public void Save()
		{
			// Updates the existing row by its ID; the record must already exist, as Save inserts
			// nothing.
			dbConn.UpdateValues("VariantenOptionsWerte", "VariantenOptionsWerteID=" + variantenOptionsID,
				new DatabaseLibrary.Parameter[]{						
					new DatabaseLibrary.Parameter("VariantenID", variantenID),		
					new DatabaseLibrary.Parameter("ArtikelOptionsWerteID", artikelOptionsWertID)
				});
			this.modified = false;
			this.isnew = false;
		}

		/// <summary>
		/// Funtioniert wie bei IDatabaseRow-Interface
		/// </summary>
		public int ID
		{
			get{return variantenOptionsID;}
		}

		/// <summary>
		/// Gibt alle existierenden VariantenOptionsWerten einer Variante zurück.
		/// </summary>
		public static SortedList AlleVariantenWerte(Artikel variante)
		{
			SortedList vows = new SortedList();

			string fields = "vow.*,ao.Position";
			string tables = "VariantenOptionsWerte vow JOIN ArtikelOptionsWerte aow ON vow.ArtikelOptionsWerteID=aow.ArtikelOptionsWerteID JOIN ArtikelOption ao ON aow.ArtikelOptionID=ao.ArtikelOptionID";
			
			// Sorting by the option's position sets the order in which values are numbered below.
			string where = "vow.VariantenID=" + variante.ID + " ORDER BY ao.Position ASC";

			// Uses the current user's connection, not one passed in.
			using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT "+fields+" FROM "+tables+" WHERE "+where))
			{
				int i = 0;
				while(r.Read())
				{
					VariantenOptionsWert2 vo = new VariantenOptionsWert2();
					vo.user = Benutzerverwaltung.User.Current;
					vo.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

					vo.variantenOptionsID = r.GetInt32("VariantenOptionsWerteID");
					// Goes through the setter, which also sets variantenID from the given variant.
					vo.Variante = variante;

					vo.artikelOptionsWertID = r.GetInt32("ArtikelOptionsWerteID");

					// Keys 0, 1, 2 … keep the position order of the query inside the SortedList.
					vows.Add(i, vo);
					i++;
				}
			}

			return vows;
		}


	}
}
