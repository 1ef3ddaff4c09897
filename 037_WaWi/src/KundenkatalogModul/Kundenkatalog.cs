using System;
using System.Data;
using System.Collections.Generic;

using WindowsControlLibrary;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using ArtikelModul;

using KundenModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace KundenkatalogModul
{
	/// <summary>
	/// Stellt einen Kundenkatalogartikel bereit.
	/// </summary>
	public class Kundenkatalog : ILockableDatensatz
	{
		/// <summary>
		/// Set by the property setters through SetModified; Save and Reject reset it. It is ignored
		/// once the record is deleted.
		/// </summary>
		private bool modified;
		private DataRowLocker rowLocker;
		private DB_Connection dbConn = User.Current.Datenbankverbindung;
	
		private int id;
		private WaWi.Artikel.Artikelstamm.Artikel variante;	int variantenID;
		private Kunden kunde;					int kundenID;
		private string nummer = string.Empty;
		private string bezeichnung1 = string.Empty;
		private string bezeichnung2 = string.Empty;
		private bool inBelegVorschlagen = true;
		
		private bool deleted;
	
		public Kundenkatalog() {}
		public Kundenkatalog(int id)
		{
			Load(this, "SELECT * FROM kundenartikelstamm WHERE KundenartikelStammID=" + id);
		}
		
	#region Rowlocker

		/// <summary>
		/// Created lazily for records built by id, from the stored VersionHash. It stays null for
		/// new records and when the row is missing, and then Editiermodus reports true.
		/// </summary>
		private DataRowLocker RowLocker
		{
			get
			{
				if(rowLocker == null && id > 0) {
					using(IDataReaderEx dr = dbConn.getResultReaderEx("SELECT VersionHash FROM kundenartikelstamm WHERE KundenartikelStammID=" + id)){
						if(dr.Read())
							rowLocker = CreateDataRowLocker(Convert.ToUInt64(dr.GetInt64("VersionHash")));
					}
				}
				return rowLocker;
			}
		}

		/// <summary>
		/// Gibt zurück, ob für diesen Kundenartikel der Editiermodus aktiv ist.
		/// </summary>
		public bool Editiermodus { get { return RowLocker == null || rowLocker.Editiermodus; } }
	
	#endregion
		
		/// <summary>
		/// ID dieses Kundenartikels.
		/// </summary>
		public int ID { get { return id; } }
		/// <summary>
		/// Der Stammartikel, auf den sich dieser Kundenartikel bezieht.
		/// </summary>
		public Artikel Artikel {
			get
			{
				if(variante != null)
					return variante;
				// The loaded article is cached, so a later VariantenID change alone does not
				// refresh it; the Artikel setter keeps both fields in step.
				if(DatensatzToolkit.IsValidID(variantenID)) // Wenn die ID gültig ist, den Artikel laden und im Cache (member-Variable) ablegen
					return variante = Artikel.Load(variantenID);
				return null;
			}
			set {
				variante = value;
				VariantenID = DatensatzToolkit.GetNullSafeID(value);
			}
		}
		/// <summary>
		/// Die ID des Stammartikels, auf den sich dieser Kundenartikel bezieht.
		/// </summary>
		public int VariantenID {
			get { return variantenID; }
			set {
				if(variantenID != value)
					SetModified();
				variantenID = value;
			}
		}
		/// <summary>
		/// Der Kunde, dem dieser Kundenartikel zugeordnet ist.
		/// </summary>
		public Kunden Kunde {
			get
			{
				if(kunde != null)
					return kunde;
				if(DatensatzToolkit.IsValidID(kundenID)) // Wenn die ID gültig ist, den Kunden laden und im Cache (member-Variable) ablegen
					return kunde = new Kunden(kundenID);
				return null;
			}
			set {
				kunde = value;
				KundenID = DatensatzToolkit.GetNullSafeID(value);
			}
		}
		public int KundenID {
			get { return kundenID; }
			set {
				if(kundenID != value)
					SetModified();
				kundenID = value;
			}
		}
		/// <summary>
		/// Die Artikelnummer beim Kunden.
		/// </summary>
		public string Nummer {
			get { return nummer; }
			set {
				// Null or empty input is stored as an empty string. SetModified is only raised
				// when the stored value was not already empty.
				if(string.IsNullOrEmpty(value)) { // Sicherstellen, dass der Dateibankstring nicht NULL ist, weil NULL nicht in die Datenbank geschrieben werden kann
					if(string.IsNullOrEmpty(nummer))
						return;
					nummer = string.Empty;
					SetModified();
				}
				else {
				// Trimming happens before the comparison, so "A1 " against a stored "A1" does not
				// mark the record modified. Bezeichnung1 and Bezeichnung2 are not trimmed.
				if(nummer != value.Trim())
					SetModified();
				nummer = value.Trim();
				}
			}
		}
		/// <summary>
		/// Die Bezeichnung 1 für diesen Kundenartikel.
		/// </summary>
		public string Bezeichnung1 {
			get { return bezeichnung1; }
			set {
				if(string.IsNullOrEmpty(value)) { // Sicherstellen, dass der Dateibankstring nicht NULL ist, weil NULL nicht in die Datenbank geschrieben werden kann
					if(string.IsNullOrEmpty(bezeichnung1))
						return;
					bezeichnung1 = string.Empty;
					SetModified();
				} else {
				if(bezeichnung1 != value)
					SetModified();
				bezeichnung1 = value;
				}
			}
		}
		/// <summary>
		/// Die Bezeichnung 2 für diesen Kundenartikel.
		/// </summary>
		public string Bezeichnung2 {
			get { return bezeichnung2; }
			set {
				if(string.IsNullOrEmpty(value)) { // Sicherstellen, dass der Dateibankstring nicht NULL ist, weil NULL nicht in die Datenbank geschrieben werden kann
					if(string.IsNullOrEmpty(bezeichnung2))
						return;
					bezeichnung2 = string.Empty;
					SetModified();
				} else {
				if(bezeichnung2 != value)
					SetModified();
				bezeichnung2 = value;
				}
			}
		}
		/// <summary>
		/// Gibt zurück, ob dieser KKA bei der Belegverarbeitung vorgeschlagen werden darf.
		/// </summary>
		public bool InBelegVorschlagen {
			get { return inBelegVorschlagen; }
			set {
				if(inBelegVorschlagen == value)
					return;
				SetModified();
				inBelegVorschlagen = value;
			}
		}
			
		/// <summary>
		/// Gibt zurück, ob der Datensatz geändert wurde und somit gespeichert werden muss.
		/// </summary>
		public bool Modified { get { return !deleted && (modified || IsNew); } }
		/// <summary>
		/// Gibt zurück, ob dieser Datensatz neu ist und noch nicht gespeichert wurde.
		/// </summary>
		public bool IsNew { get { return id == 0; } }
		
	#region Laden

		/// <summary>
		/// Lädt Kundenkatalog anhand der angegebenen Abfrage.
		/// Wenn ein bestehendes Objekt angegeben ist, werden alle Daten in das vorhandene Objekt geladen.
		/// </summary>
		/// <param name="current">Optional: Ein vorhandenes Objekt.</param>
		/// <param name="query">Die vollständige SQL-Abfrage.</param>
		/// <returns>Liste der Suchergebnisse.</returns>
		private static List<Kundenkatalog> Load(Kundenkatalog current, string query)
		{
			// When current is given, every row is written into that same object, so only the last
			// row's values remain. The returned list then holds the same instance several times.
			var result = new List<Kundenkatalog>();
			
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			using (IDataReaderEx dr = dbConn.getResultReaderEx(query)){
				while(dr.Read())
				{
					Kundenkatalog elem = current == null ? new Kundenkatalog() : current;
					elem.id					 = dr.GetInt32("KundenartikelStammID");
					elem.variantenID		 = dr.GetInt32("VariantenID");
					elem.kundenID			 = dr.GetInt32("KundenID");
					elem.nummer				 = dr.GetString("aNummer").Trim();
					elem.bezeichnung1		 = dr.GetString("aBez1");
					elem.bezeichnung2		 = dr.GetString("aBez2");
					elem.inBelegVorschlagen	 = dr.GetInt16("bVorschlagen") == 1;
					elem.rowLocker = elem.CreateDataRowLocker(Convert.ToUInt64(dr.GetInt64("VersionHash")));
					result.Add(elem);
				}
			}
			
			// An empty result only throws when an existing object was meant to be filled. A search
			// with current null simply returns an empty list.
			if(current != null && result.Count == 0)
				throw new ApplicationException(Sprachtools.Translate("Der Katalogartikel wurde nicht gefunden."));
			
			return result;
		}
		
		/// <summary>
		/// Lädt ggf. einen anderen Katalogartikel des Kunden, der den gleichen Stammartikel hat.
		/// </summary>
		public Kundenkatalog LadeKollision()
		{
			// The own row is excluded by id, so an unsaved record (id 0) is compared against every
			// row of the customer and article.
			List<Kundenkatalog> list = Load(null,
				"SELECT * FROM kundenartikelstamm WHERE KundenID=" + kundenID
				+ " AND VariantenID=" + variantenID
				+ " AND NOT KundenartikelStammID=" + id
				);
			
			return list.Count == 0 ? null : list[0];
		}
		
	#endregion
	
	#region Speichern, Löschen, Verwerfen, Ändern

		/// <summary>
		/// Aktuellen Kundenartikel in der Datenbank speichern.
		/// </summary>
		public void Save()
		{
			// Customer and article are both required; their ids are checked before any parameter
			// is built.
			if(kundenID == 0)
				throw new ApplicationException(Sprachtools.Translate("Es muss ein Kunde ausgewählt sein, um den Datensatz speichern zu können."));
			if(variantenID == 0)
				throw new ApplicationException(Sprachtools.Translate("Es muss ein Stammartikel ausgewählt sein, um den Datensatz speichern zu können."));
			
			Parameter[] prms = {
				new Parameter("VariantenID",	variantenID),
				new Parameter("KundenID",		kundenID),
				new Parameter("aNummer",		nummer),
				new Parameter("aBez1",			bezeichnung1),
				new Parameter("aBez2",			bezeichnung2),
				new Parameter("bVorschlagen",	inBelegVorschlagen ? 1 : 0),
			};
			
			if(id == 0) // Datensatz neu speichern, INSERT INTO
			{
				// A freshly inserted row gets a new locker with no version hash and immediately
				// requests edit mode, so the creator holds the lock.
				id = dbConn.InsertValues_ID("kundenartikelstamm", prms);
				rowLocker = new DataRowLocker(User.Current, "kundenartikelstamm", "KundenartikelStammID", ID);
				QueryEditmode();
			} else { // Vorhandenen Datensatz ändern, UPDATE
				dbConn.UpdateValues("kundenartikelstamm", "KundenartikelStammID=" + id, prms);
			}
			
			modified = false;
		}
		
		/// <summary>
		/// Dieses Kundenkatalogartikelobjekt in der Datenbank löschen.
		/// </summary>
		public void Delete()
		{
			// Deleting an unsaved record only flags it. Resetting id to 0 makes IsNew true, but
			// Modified stays false because of the deleted flag.
			if(id > 0) {
				dbConn.nonquery("DELETE FROM kundenartikelstamm WHERE KundenartikelStammID=" + id);
				id = 0;
			}
			deleted = true;
		}
		
		/// <summary>
		/// Alle letzten Änderungen verwerfen.
		/// </summary>
		public void Reject()
		{
			modified = false;
			// Rejecting an unsaved record discards it entirely by flagging it deleted.
			if(IsNew)
				deleted = true;
			else {
				DataRowLocker locker = rowLocker;
				Load(this, "SELECT * FROM kundenartikelstamm WHERE KundenartikelStammID=" + id);
				if(locker != null)
					rowLocker = locker;
				variante = null;
				kunde = null;
			}
		}
		
		/// <summary>
		/// Den Kundenkatalogartikel als zu ändernd markieren.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
		
	#endregion

	#region Rowversion-Locking

		/// <summary>
		/// Editiermodus für diesen Kundenartikel aktivieren oder diesen verweigern, sollte der Kundenartikel von einem anderen Nutzer bearbeitet werden.
		/// </summary>
		/// <returns>true, wenn die Artikeldaten neu geladen wurden, ansonsten false.</returns>
		/// <exception cref="ApplicationException">Wird abgegeben, wenn die Bearbeitung verweigert wird, weil von einem anderen Nutzer bereits der Editiermodus aktiviert wurde.</exception>
		public bool QueryEditmode()
		{
			// New records have no locker and so never report reloaded data.
			if(RowLocker == null)
				return false;
			try {
				return rowLocker.QueryEditmode();
			} catch(EditmodeFailedException ex) {
				throw new ApplicationException(Sprachtools.Translate("Der Kundenartikel kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird.", ex.User.VollName));
			}
		}
		/// <summary>
		/// Den Editiermodus für diesen Kundenartikel verlassen.
		/// </summary>
		public void LeaveEditmode()
		{
			if(rowLocker != null)
				rowLocker.LeaveEditmode();
		}
		private DataRowLocker CreateDataRowLocker(ulong versionHash)
		{
			return new DataRowLocker(User.Current, "kundenartikelstamm", "KundenartikelStammID", ID, versionHash);
		}
		
	#endregion
		
	#region Statische Funktionen

		public static List<Kundenkatalog> LoadKundenkatalogartikel(Kunden kunde, Artikel variante, string nummer, bool nurVorzuschlagende)
		{
			string where = string.Empty;
			if(kunde != null)
				where += " AND KundenID=" + kunde.ID;
			if(variante != null)
				where += " AND VariantenID=" + variante.ID;
			if(!string.IsNullOrEmpty(nummer))
				where += " AND aNummer='" + DbTools.Escape(nummer) + "'";
			if(nurVorzuschlagende)
				where += " AND bVorschlagen=1";
			// The first " AND " is replaced by " WHERE ". With no filters the whole table is
			// loaded.
			if(where.StartsWith(" AND "))
				where = " WHERE " + where.Substring(5);
			
			return Load(null, "SELECT * FROM kundenartikelstamm" + where);
		}
		
	#endregion
	}
}
