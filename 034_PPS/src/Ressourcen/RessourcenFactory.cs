/*
 * Builds a resource object from its Ressourcenheader row, choosing the concrete class by the row's
 * type ID, with an optional static cache keyed by header ID. CacheDataFromDB turns caching on by
 * creating an empty dictionary and off by discarding it, so switching it off and on again empties
 * the cache. CreateRessource checks the cache first, otherwise reads typID and ressourcenID, and
 * stores the new object only while caching is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Fabrik für Ressource.
	/// </summary>
	public abstract class RessourcenFactory
	{
		#region Private Memberfelder

		/// <summary>
		/// A null dictionary means caching is off, so the field's existence is the on/off switch
		/// read by CacheDataFromDB.
		/// </summary>
		private static Dictionary<int, IRessourcenInterface> ht_cacheRessourcen = null;
		#endregion Private Memberfelder

		#region Properties

		/// <summary>
		/// Datencaching der Ressourcen.
		///<para>Getter/Setter:<see cref="bool"/></para>
		/// </summary>
		public static bool CacheDataFromDB
		{
			get { return ht_cacheRessourcen != null; }
			set
			{
				if ((!value) && (ht_cacheRessourcen != null))
				{
					ht_cacheRessourcen = null;
				}
				else if (value && (ht_cacheRessourcen == null))
				{
					ht_cacheRessourcen = new Dictionary<int,IRessourcenInterface>();
				}
			}
		}
		#endregion Properties

		#region Ressourcenfactory

		/// <summary>
		/// Erzeugt eine neue Ressource und gibt diese zurück.
		/// </summary>
		public static IRessourcenInterface CreateRessource(int ressourcenHeadID)
		{
			// On a cache hit the same instance is returned for every call with this header ID, and
			// no query runs.
			if ((ht_cacheRessourcen != null) && (ht_cacheRessourcen.ContainsKey(ressourcenHeadID)))
			{
				return ht_cacheRessourcen[ressourcenHeadID];
			}

			IRessourcenInterface ress = null;
			StrukturTyp typ;
			try
			{
				using (IDataReaderEx reader = User.Current.Datenbankverbindung.
					getResultReaderEx("SELECT typID, ressourcenID " +
									  " FROM Ressourcenheader" +
									  " WHERE " +
									  " RessourcenHeaderID=" + ressourcenHeadID.ToString()))
				{
					if (reader.Read()) 
					{
						//typID und ressourcenID werden getestet.

						typ = StrukturTyp.GetByID(reader.GetInt32("TypID"));

						if (typ == StrukturTyp.Maschine)
						{
							ress = new Maschine(reader.GetInt32("RessourcenID"));
						}
						else if (typ == StrukturTyp.Werkzeuge)
						{
							ress = new Werkzeug.Werkzeug(reader.GetInt32("RessourcenID"));
						}
						else if (typ == StrukturTyp.Arbeitskraft)
						{
							ress = new Arbeitskraft(reader.GetInt32("RessourcenID"));
						}
						else if (typ == StrukturTyp.Arbeitskraftgruppe)
						{
							ress = new ArbeitskraftGruppe(reader.GetInt32("RessourcenID"));
						}
						else if (typ == StrukturTyp.Maschinenpool)
						{
							// Machine pools and worker pools both go through
							// PoolManager.CreatePool with the resource ID.
							ress = PoolManager.CreatePool(reader.GetInt32("RessourcenID"));
						}
						else if (typ == StrukturTyp.Arbeitskraftpool)
						{
							ress = PoolManager.CreatePool(reader.GetInt32("RessourcenID"));
						}
						else
						{
							// An unrecognised type returns null straight away, so that result is
							// never cached.
							return null;
						}
					}
					else
					{
						// A missing row throws, while null-reference and format exceptions below
						// are turned into a null result.
						throw new ApplicationException(Sprachtools.Translate("Ressource nicht gefunden!"));
					}
				}
			}
			catch (NullReferenceException)
			{
				return null;
			}
			catch (FormatException)
			{
				return null;
			}
			// The key check keeps Dictionary.Add from throwing on a duplicate header ID.
			if ((ht_cacheRessourcen != null) && (! ht_cacheRessourcen.ContainsKey(ressourcenHeadID)))
			{
				ht_cacheRessourcen.Add(ressourcenHeadID, ress);				
			}
			return ress;
		}
		
		#endregion Ressourcenfactory
	}
}
