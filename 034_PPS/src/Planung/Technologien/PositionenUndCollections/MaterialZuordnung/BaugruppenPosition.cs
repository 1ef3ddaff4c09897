using System;
using System.Collections;
using System.Data;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Enumerations;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;

namespace PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung
{
	/// <summary>
	/// Enthält alle relevanten Daten für die Materialzuordnung einer Technologie.
	/// </summary>
	[Table("TechPosMatZuordnung",new string[]{"TechPosMatZuordnungID"}, true)]
	[TableFKReference(new string[]{"TechPosID"},typeof(TechnologiePosition), new string[]{"TechPosID"})]
	[TableFKReference(new string[]{"BasisartikelID"},typeof(WaWi.Artikel.Artikelstamm.BasisArtikel), new string[]{"BasisartikelID"})]
	[TableFKReference_Readonly(new string[]{"LagerplatzID"},typeof(WaWi.Artikel.Artikelstamm.NvEintrag), new string[]{"ID"}, Where="pfeil_id = 54583")]
	[TableFKReference_Readonly(new string[]{"TechnologieID"},typeof(PPS.Planung.Technologien.Technologie), new string[]{"TechnologieID"})]
	public class BaugruppenPosition : MatZuordnungBase, IBaugruppenPosition
	{
		private Technologie aktTechnologie;

		/// <summary>
		/// Property returns artikel of technologie.
		/// </summary>
		public override WaWi.Artikel.Artikelstamm.Artikel Artikel{
			get{
				return Technologie.Variante;
			}
		}
		/// <summary>
		/// Returns Nummer of the Technologie, which belongs to this BaugruppenPosition.
		/// </summary>
		public override string Nummer{
			get{
				return Technologie.Nummer;
			}
		}
		/// <summary>
		/// Returns Bezeichnung of the Technologie, which belongs to this BaugruppenPosition.
		/// </summary>
		public override string Bezeichnung{
			get{
				return Technologie.Bezeichnung;
			}
		}
		/// <summary>
		/// Returns Bezeichnung2 of the Technologie, which belongs to this BaugruppenPosition.
		/// </summary>
		public string  Bezeichnung2{
			get{
				return Technologie.Variante.Beschreibung;
			}
		}
		
		private int variantenIDcache;

		/// <summary>
		/// Returns the VariantenID of the referenced Technologie. Assigning a value throws an exception.
		/// </summary>
		public override int VariantenID{
			get{
				// Without a loaded routing the variant is looked up by SQL once and cached; the
				// cache is reset whenever TechnologieID or Technologie is assigned.
				if (aktTechnologie == null && TechnologieID > 0) 
				{
					// A cached 0 counts as empty, so a result of 0 would be looked up again each
					// time.
					if (variantenIDcache != 0) 
					{
						return variantenIDcache;
					}
					IList ergebnis = User.Current.Datenbankverbindung.getSingleColumn("SELECT v.variantenid FROM varianten v JOIN technologie t ON t.atechnologienummer=v.aartikelnummer AND t.technologieid=" + TechnologieID.ToString(), null);
					if (ergebnis != null && ergebnis.Count > 0) 
					{
						// The value comes back as a string from getSingleColumn and is parsed
						// here.
						variantenIDcache = int.Parse((string)ergebnis[0]);
						return variantenIDcache;
					}
				}
				// Falls back to loading the full routing when the query returns nothing or a
				// routing object is already held.
				return this.Technologie.Variante.ID;
			}
			set{
				#pragma warning disable 162
				throw new NotImplementedException(Sprachtools.Translate("Einer Baugruppenposition darf keine VariantenID zugewiesen werden!"));
				#pragma warning restore 162
			}
		}
		/// <summary>
		/// IsDirektArtikel of BaugruppenPosition is always false.
		/// </summary>
		public override bool IsDirektArtikel{
			get{
				return false;
			}
			set{
			}
		}

		/// <summary>
		/// Gibt die TechnologieID zurück. Wird die zuweisung geändert, landet die alte TechnologieID in zuLöschendeTechnologien.
		/// </summary>
		public int TechnologieID
		{
			get{
				return zdr.GetInt32("TechnologieID");
			}
			set{
				variantenIDcache = 0;
				// The old value is read null-safe because a new row may not yet hold a
				// TechnologieID.
				int alterWert = zdr.GetNullsafeInt("TechnologieID");
				zdr["TechnologieID"] = value;

				// Reassigning the same ID must not queue it for deletion.
				if (value == alterWert)
					return;
				
				if (zuLöschendeTechnologien == null) 
				{
					zuLöschendeTechnologien = new Hashtable();
				}

				// The replaced routing is queued; the new one is removed from the queue in case it
				// was replaced earlier and is now back in use.
				if (!zuLöschendeTechnologien.ContainsKey(alterWert)) 
				{
					zuLöschendeTechnologien.Add(alterWert, alterWert);
				}

				if (zuLöschendeTechnologien.ContainsKey(TechnologieID)) 
				{
					zuLöschendeTechnologien.Remove(TechnologieID);
				}
			}
		}

		public void TechnologieIDSpeichern()
		{
			// Writes only the TechnologieID column for this row, outside the table update.
			User.Current.Datenbankverbindung.nonquery("UPDATE techposmatzuordnung SET Technologieid = " + TechnologieID.ToString() + " WHERE techposmatzuordnungid = " + MatZuOrdnungID.ToString());
		}

		/// <summary>
		/// StammtechnologieID.
		/// </summary>
		public int StammtechnologieID
		{
			get
			{
				// Non-positive IDs yield 0 without touching the database.
				if (TechnologieID <= 0)
					 return 0;
				return PPS.Planung.Technologien.Technologie.StammtechnologieID_DBCached(TechnologieID);
			}
		}

		/// <summary>
		/// Technologie, die von dieser Baugruppe referenziert wird. Achtung bei der Zuweisung einer anderen Technologie oder null wird die vorher zugewiesene Technologie zum Löschen vorgemerkt; das Löschen erfolgt in ÜberschriebeneBGTechnologienLöschen().
		/// </summary>
		public Technologie Technologie
		{
			get
			{
				// The cached object is reused only while its ID still matches TechnologieID; an ID
				// of 0 throws rather than returning null.
				if(aktTechnologie!=null && aktTechnologie.ID==TechnologieID)
					return aktTechnologie;
				else if(TechnologieID!=0)
					return aktTechnologie = new Technologie(TechnologieID);
				else
					throw new ApplicationException(Sprachtools.Translate("Die zugewiesen Technologie existiert nicht!"));
			}
			set{
				variantenIDcache = 0;
				if(aktTechnologie!=null && aktTechnologie!=value)
				{
					if (zuLöschendeTechnologien == null) 
					{
						zuLöschendeTechnologien = new Hashtable();
					}
					// A different routing, or null, queues the previous one unless it is already
					// queued.
					if ((value == null || value.ID != aktTechnologie.ID) && !zuLöschendeTechnologien.ContainsKey(aktTechnologie.ID)) 
					{
						zuLöschendeTechnologien.Add(aktTechnologie.ID, aktTechnologie.ID);	
					}
				}

				// Clearing to null leaves TechnologieID unchanged, so the getter would rebuild a
				// routing from the old ID.
				aktTechnologie = value;

				if(value!=null)
				{
					if(zuLöschendeTechnologien != null && zuLöschendeTechnologien.ContainsKey(value.ID))
					{
						zuLöschendeTechnologien.Remove(value.ID);	
					}
					// Setting the ID afterwards also runs the queue bookkeeping of the
					// TechnologieID setter.
					TechnologieID = value.ID;
				}
			}
		}

		/// <summary>
		/// hashtable mit technologieIDs
		/// </summary>
		private static Hashtable zuLöschendeTechnologien;
		
		/// <summary>
		/// Method runs through zuLöschendeTechnologien and removes technologies, which are not needed anymore.
		/// </summary>
		public static void ÜberschriebeneBGTechnologienLöschen()
		{
			if (zuLöschendeTechnologien == null || zuLöschendeTechnologien.Count == 0) 
			{
				return;
			}

			// The leading 0 keeps the IN list valid when entries are appended; routings still
			// referenced by a production order or by any material line, and master routings
			// (kopienummer 0), are never deleted.
			string zuLöschen = "SELECT technologieID FROM technologie WHERE kopienummer > 0 AND technologieID IN (0";
			foreach (DictionaryEntry de in zuLöschendeTechnologien) 
			{
				zuLöschen += "," + de.Key;
			}
			zuLöschen += ") AND technologieID NOT IN (SELECT DISTINCT technologieID FROM Fertigungsauftrag WHERE technologieID IS NOT NULL)";
			zuLöschen += " AND technologieID NOT IN (SELECT DISTINCT technologieID FROM TechPosMatZuordnung WHERE technologieID IS NOT NULL)";
			
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(zuLöschen)) 
			{
				while (reader.Read()) 
				{
					// A failing delete is swallowed so the remaining candidates are still
					// processed; the whole set is cleared afterwards either way.
					try
					{// Stammtechnologien die noch gebraucht werden können nicht gelöscht werden
						Technologie tech = new Technologie(reader.GetInt32("technologieID"));
						tech.Delete();
					}
					catch {}
				}
			}

			zuLöschendeTechnologien = new Hashtable();
		}

		/// <summary>
		/// Eigenfertigung erlaubt.
		/// </summary>
		public bool CanEigenleistung{
			get{
				return zdr.GetBoolean("bEigenfertigung");
			}
			set{
				zdr["bEigenfertigung"]=value;
			}
		}
		/// <summary>
		/// Lagerentnahme erlaubt.
		/// </summary>
		public bool CanEinkauf{
			get{
				return zdr.GetBoolean("bLagerentnahme");
			}
			set{
				zdr["bLagerentnahme"]=value;
			}
		}

		public bool VonAG { get; set; } = true;
		
		/// <summary>
		/// Parameterloser Konstruktor.
		/// </summary>
		public BaugruppenPosition() : base(null)
		{	}
		
		/// <summary>
		/// Konstruiert eine Baugruppe für die angegebene TechPosition
		/// <br/>Attribute wie Mengen, tote und variable BGBezug werden mit Standardwerten initialisiert.
		/// </summary>
		public BaugruppenPosition(TechnologiePosition techPos, int technologieID) : base(null)
		{
			// The new row is registered in the collection's table first and linked back to this
			// object before any property writes into zdr.
			zdr = techPos.BaugruppenCollection.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;
			TechPosID = techPos.PosID;
			// Assigning through the property queues the row's previous ID (0 for a new row) for
			// deletion.
			TechnologieID = technologieID;
			ObertechnologieID = techPos.ParentTechnologieID;
			
			zdr["fpMengeFix"] = 0;
			zdr["fpMengeVar"] = 0;

			zdr["fpMaterialFaktor"] = 0.00;

			this.CanEigenleistung = true;
			this.CanEinkauf = true;
			OptionalSelected = OptionalSelected.NonOptional;
			this.MaterialBaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
			this.Bemerkung = "";
			zdr["fpEntnommen"] = 0;
			zdr["fpEntnommenWE"] = EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge).ID;
			// Disables the save-time diagnosis on the table for rows built here.
			zdr.Table.Fehlerdiagnose_SpeichernErlauben = false;
			zdr["bKundenbeistellung"] = 0;
			zdr["LagerplatzID"] = DBNull.Value;
		}
		
		// Quantities, flags, storage place and remark from the sub-assembly override the defaults
		// set by the chained constructor.
		internal BaugruppenPosition(TechnologiePosition techPos, EigenleistungBaugruppe elb) : this(techPos, elb.Baugruppe.Technologie.ID)
		{
			zdr["fpMengeFix"] = elb.MengeFix.Wert;
			zdr["fpMengeFixWE"] = elb.MengeFix.AktEinheit.ID;
			zdr["fpMengeVar"] = elb.MengeVar.Wert;
			zdr["fpMengeVarWE"] = elb.MengeVar.AktEinheit.ID;
			
			zdr["bEigenfertigung"] = elb.CanEigen?1:0;
			zdr["bLagerentnahme"] = elb.CanLager?1:0;

			zdr["fpMaterialFaktor"] = 0;

			zdr["bKundenbeistellung"] = 0;

			// A storage place of 0 is stored as database null.
			if (elb.LagerplatzID == 0) 
			{
				zdr["LagerPlatzID"] = DBNull.Value;	
			}
			else 
			{
				zdr["LagerPlatzID"] = elb.LagerplatzID;
			}

			OptionalSelected = (OptionalSelected) (elb.IsOptional ? 1 : 0);
			MaterialBaugruppenBezug = elb.MaterialBaugruppenBezug;
			this.Bemerkung = elb.Bemerkung == null ? "" : elb.Bemerkung;
		}

		/// <summary>
		/// Konstruiert eine Baugruppe für die angegebene TechPosition
		/// <br/>Die Attribute Mengen (fix/var), tote BGBezug, variable BGBezug, Bemerkung, Optional ausgewählt und Vini Vcni werden von der Referenz kopiert.
		/// </summary>
		/// <param name="techPos">Techpos für die die neue Baugruppe im ersten Schritt angelegt wird.</param>
		/// <param name="technologieID">Technologie mit der die neue Baugruppe verküpft werden soll.</param>
		/// <param name="oldPos">Von der alten Baugruppe werden ausgewählte Attribute kopiert.</param>
		public BaugruppenPosition(TechnologiePosition techPos, int technologieID, BaugruppenPosition oldPos)  : base(null)
		{
			zdr = techPos.BaugruppenCollection.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;

			TechPosID = techPos.PosID;

			// The sub-assembly routing is taken from oldPos; the technologieID argument becomes
			// the parent routing instead.
			TechnologieID = oldPos.TechnologieID;
			ObertechnologieID = technologieID;

			MengeFix = oldPos.MengeFix;
			MengeVar = oldPos.GetMengeVar();

			this.CanEigenleistung = oldPos.CanEigenleistung;
			this.CanEinkauf = oldPos.CanEinkauf;
			this.OptionalSelected = oldPos.OptionalSelected;
			this.MaterialBaugruppenBezug = oldPos.MaterialBaugruppenBezug;
			this.Bemerkung = oldPos.Bemerkung;
			
			// Material factor and storage place are copied raw from the row, so database nulls are
			// kept.
			zdr["fpMaterialFaktor"] = oldPos.zdr["fpMaterialFaktor"];

			zdr["bKundenbeistellung"] = oldPos.IsKundenbeistellung ? 1 : 0;

			zdr["LagerPlatzID"] = oldPos.zdr["LagerPlatzID"];

			this.EntnommeneMenge = oldPos.EntnommeneMenge;

			zdr.Table.Fehlerdiagnose_SpeichernErlauben = false;
		}

		public BaugruppenPosition(ZephirDataRow zdr):base(zdr)
		{
			// Rows without a routing are left as loaded.
			if(TechnologieID!=0)
			{
				// Missing fixed or variable quantities are filled with the article's production
				// unit.
				string sql = "SELECT ba.ppseinheitID FROM technologie t JOIN varianten v ON v.aartikelnummer = t.atechnologienummer JOIN basisartikel ba ON v.BasisartikelID = ba.BasisartikelID WHERE t.technologieid = " + TechnologieID;
				if(this.MengeFix == null)
				{
					using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) 
					{
						if (reader.Read()) 
						{
							MengeFix = new WertEinheit(EinheitenTabelle.GetEinheitByID(reader.GetInt32("ppseinheitID")));
						}
					}
				}
				
				if(GetMengeVar() == null)
				{
					using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) 
					{
						if (reader.Read()) 
						{
							// Example: fixed quantity 0 gives variable quantity 1; any nonzero
							// fixed quantity gives variable quantity 0.
							this.zdr["fpMengeVar"] = MengeFix.Wert == 0 ? 1 : 0;
							this.zdr["fpMengeVarWE"] = reader.GetInt32("ppseinheitID");
						}
					}
				}
			}
		}

		/// <summary>
		/// Markiert das Objekt zum löschen. Das tatsächliche Löschen erfogt dann wenn hierzu ein Update füür die Klasse aufgerufen wird.
		/// </summary>
		public void Delete()
		{
			// Only marks the row; it is removed from the database when the table is updated.
			zdr.Delete();
		}

		/// <summary>
		/// Returns a new instance of MatZuordnungBaseDaten with initialized MatZuordnungID, Nummer, Type and Bezeichnung.
		/// </summary>
		/// <returns>Returns MatZuordnungBaseDaten.</returns>
		public override MatZuordnungBaseDaten GetMatZuordnungBaseDaten()
		{
			MatZuordnungBaseDaten daten = new MatZuordnungBaseDaten();
			daten.TechPosMatZuordungID = this.MatZuOrdnungID;
			
			daten.EKP = 0.0m;
			daten.Lieferzeit = null;
			daten.TechnologieID = TechnologieID;
			// VariantenID stays 0 here; the row is identified by TechnologieID instead.
			daten.VariantenID = 0;
			daten.IstTechPosition = true;
			daten.Bezeichnung = Bezeichnung;
			daten.Bemerkung = Bemerkung;

			daten.MengeFix = MengeFix;
			daten.MengeVar = MengeVar;
			daten.Bezug = MaterialBaugruppenBezug;

			daten.OberTechnologieID = ObertechnologieID;
			daten.IsKundenbeistellung = IsKundenbeistellung;
			daten.LagerplatzID = LagerplatzID;
			return daten;
		}

		public override string ToString()
		{
			string text = "";

			if (OptionalSelected == OptionalSelected.OptionalAndNonSelected || OptionalSelected == OptionalSelected.OptionalAndSelected) 
			{
				text = text + Sprachtools.Translate("OPTIONAL") + ", ";
			}
			// With neither in-house nor purchase allowed no label is added.
			if (CanEigenleistung && CanEinkauf) 
			{
				text = text + Sprachtools.Translate("EIGENLEISTUNG & EINKAUF") + ", ";
			}
			else if (CanEigenleistung && !CanEinkauf) 
			{
				text = text + Sprachtools.Translate("EIGENLEISTUNG") + ", ";
			}
			else if (!CanEigenleistung && CanEinkauf) 
			{
				text = text + Sprachtools.Translate("EINKAUF") + ", ";
			}

			// Quantities use the configured number of decimal places for production quantities.
			text = text + Sprachtools.Translate("variable Menge") + ": " + GetMengeVar().ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + "; " +
				Sprachtools.Translate("fixe Menge") + ": " + MengeFix.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + "; " +
				Sprachtools.Translate("Losgröße") + ": " + Technologie.Losgröße.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());

			return text;
		}


		/// <summary>
		/// Zurückgegeben werden sortierte Varianten-IDs all jener Artikel, die direkt oder rekursiv der Technologie für den angegebenen baugruppenArtikel als BaugruppenPosition zugewiesen wurden.
		/// Bereits selektierte Varianten werden hierbei nicht beachtet.
		/// </summary>
		/// <param name="baugruppenArtikelID">VariantenID des Artikel, dessen Baugruppenzuweisung überprüft werden soll. </param>
		/// <param name="rekursiv">Wahrheitswert der zurückgegebn wird, falls das erzeugen des Resultsets für die von der Baugruppe betroffenen Artikel längerer Entscheidungsunterstüzung bedarf.</param>
		/// <returns>Returns varianten-ids (sorted).</returns>
		public static ArrayList GetOberArtikelIDs(int baugruppenArtikelID, bool rekursiv)
		{
			ArrayList oberTechnologieIDs = BaugruppenPosition.GetOberTechnologieIDs(baugruppenArtikelID, rekursiv, false);
			if (oberTechnologieIDs.Count == 0) 
			{
				return new ArrayList();
			}
			
			// Sammeln der VariantenIDs
			string getVarIDsSQL = "SELECT VariantenID FROM varianten WHERE technologieID in (" + (int)oberTechnologieIDs[0];
			for (int i = 1; i < oberTechnologieIDs.Count; i++) 
			{
				getVarIDsSQL += ", " + oberTechnologieIDs[i];
			}
			getVarIDsSQL += ")";

			ArrayList result = new ArrayList();			
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(getVarIDsSQL)) 
			{
				while (reader.Read()) 
				{
					result.Add(reader.GetInt32("VariantenID"));
				}
			}

			return result.SortUsingPigeonhole();
		}		

		/// <summary>
		/// Retourniert (sortiert) alle übergeordneten TechnologieIDs der zu überprüfenden Baugruppe.
		/// </summary>
		/// <param name="baugruppenArtikelID">Variante.Artikelnummer, für die die Technologie bestimmt werden soll.</param>
		/// <param name="rekursiv">if set to <c>true</c> [rekursiv].</param>
		/// <param name="fertigigungsaufträge">if set to <c>true</c> [fertigigungsaufträge].</param>
		/// <returns>Returns ArrayList.</returns>
		public static ArrayList GetOberTechnologieIDs(int baugruppenArtikelID, bool rekursiv, bool fertigigungsaufträge)
		{
			// Firstly reading out technologiesIDs for the baugruppenArtikelID
			ArrayList technologyIDsToCheck = new ArrayList();
			using (IDataReaderEx readerArtikel = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT t.TechnologieID FROM varianten v JOIN technologie t ON t.aTechnologienummer = v.aArtikelnummer WHERE v.VariantenID = " + baugruppenArtikelID.ToString())) 
			{
				while (readerArtikel.Read()) 
				{
					if (!readerArtikel.IsDBNull("TechnologieID")) 
					{
						technologyIDsToCheck.Add(readerArtikel.GetInt32("TechnologieID"));
					}
				}
			}

			// No technologyIDs found.
			if (technologyIDsToCheck.Count < 1) 
			{
				return new ArrayList();
			}

			ArrayList itemsToSave = new ArrayList();
			ArrayList newItemsToCheck = new ArrayList();
			// The walk climbs at most 50 levels; each pass queries only the parents found in the
			// previous pass, and a pass that finds nothing stops the loop.
			for (int i = 0; i < 50; i++) 
			{// 50 ist SQL max. Subquery Levels + 1
				// abbruch wenn keine techIDs zum checken mehr da sind
				if (i > 0 && newItemsToCheck.Count < 1) 
					break;
				string sql = "SELECT DISTINCT tpmz.OberTechnologieID FROM Technologie t JOIN techposmatzuordnung tpmz ON tpmz.TechnologieID = t.TechnologieID WHERE t.TechnologieID IN (";
				if (i == 0) 
				{// IDs der Artikel
					sql += technologyIDsToCheck[0];
					for (int y = 1; y < technologyIDsToCheck.Count; y++) 
					{
						sql += ", " + (int)technologyIDsToCheck[y];
					}
				}
				else 
				{// IDs der neuen Techs/Artikel
					sql += newItemsToCheck[0];
					for (int y = 1; y < newItemsToCheck.Count; y++) 
					{
						sql += ", " + (int)newItemsToCheck[y];
					}
				}
				// Parents already collected, and the starting routings themselves, are excluded,
				// so a cycle in the routing tree cannot be revisited and each ID enters
				// itemsToSave once.
				sql += ") AND (tpmz.OberTechnologieID NOT IN (" + technologyIDsToCheck[0];
				for (int j = 1; j < technologyIDsToCheck.Count; j++) 
				{
					sql += ", " + ((int)technologyIDsToCheck[j]);
				}
				for (int j = 0; j < itemsToSave.Count; j++) 
				{
					sql += ", " + ((int)itemsToSave[j]);
				}
				sql += "))";
				bool found = false;
				newItemsToCheck.Clear();
				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) 
				{
					while (reader.Read()) 
					{
						newItemsToCheck.Add(reader.GetInt32("OberTechnologieID"));
						itemsToSave.Add(reader.GetInt32("OberTechnologieID"));
						found = true;
					}
				}

				// With rekursiv false only the first level of direct parents is returned.
				if (!rekursiv || !found) 
				{
					break;
				}
			}
			// kein ergebnis
			if (itemsToSave.Count == 0) 
			{
				return new ArrayList();
			}

			// For production orders every parent routing is returned, copies included; otherwise
			// only routings with Kopienummer 0 are kept.
			if (fertigigungsaufträge) 
			{
				int[] temp = new int[itemsToSave.Count];
				for (int y = 0; y < itemsToSave.Count; y++) 
				{
					temp[y] = (int)itemsToSave[y];
				}

                return new ArrayList(temp).SortUsingPigeonhole();
			}
			//Nur Stammtechnologien können von Baugruppenpositionen konfiguriert werden:
			string sql2 = "SELECT TechnologieID FROM Technologie WHERE TechnologieID in (" + itemsToSave[0];
			for (int i = 1; i < itemsToSave.Count; i++) 
			{
				sql2 += ", " + (int) itemsToSave[i];
			}
			sql2 += ") AND Kopienummer = 0";

			itemsToSave.Clear();
			using (IDataReaderEx reader2 = User.Current.Datenbankverbindung.getResultReaderEx(sql2)) 
			{
				while (reader2.Read()) 
				{
					itemsToSave.Add(reader2.GetInt32("TechnologieID"));
				}
			}
			// The ArrayList is copied through an int array before sorting.
			int[] temp2 = new int[itemsToSave.Count];
			for (int y = 0; y < itemsToSave.Count; y++) 
			{
				temp2[y] = (int)itemsToSave[y];
			}

            return new ArrayList(temp2).SortUsingPigeonhole();
		}

		public override void Update()
		{
			// New rows and rows pointing to a master routing (KopieNummer 0) are refused; saving
			// writes the whole table, not just this row.
			if(IsNew || Technologie.KopieNummer == 0)
				throw new ZephirException(Sprachtools.Translate("Eine Baugruppe darf keine Stammtechnologie referenzieren"));
			
			zdr.Table.Update();
		}

		public ArrayList GetOberTechIds(int BAGArtID, bool FA)
		{
			return BaugruppenPosition.GetOberTechnologieIDs(BAGArtID, true, FA);
		}

		public LightELB LightELB
		{
			get
			{
				return new LightELB() 
					{
						MengeFix			= MengeFix,
						MengeVar			= MengeVar,
						EntnommeneMenge		= EntnommeneMenge,
						CanEigen			= CanEigenleistung,
						CanLager			= CanEinkauf,
						MaterialFaktor		= zdr.IsDBNull("fpMaterialFaktor") ? 0.0m : (decimal)zdr["fpMaterialFaktor"],
						IsOptional			= OptionalSelected == OptionalSelected.OptionalAndNonSelected || OptionalSelected == OptionalSelected.OptionalAndSelected,
						MaterialBaugruppenBezug = MaterialBaugruppenBezug,
						Bemerkung			= Bemerkung
					};
			}
			set
			{
				// MengeFix and MengeVar must be non-null, since their value and unit are read
				// directly.
				zdr["fpMengeFix"] = value.MengeFix.Wert;
				zdr["fpMengeFixWE"] = value.MengeFix.AktEinheit.ID;
				zdr["fpMengeVar"] = value.MengeVar.Wert;
				zdr["fpMengeVarWE"] = value.MengeVar.AktEinheit.ID;			
				zdr["bEigenfertigung"] = value.CanEigen ? 1 : 0;
				zdr["bLagerentnahme"] = value.CanLager ? 1 : 0;
				zdr["fpMaterialFaktor"] = value.MaterialFaktor;
				// IsOptional true sets OptionalAndNonSelected, so a selected optional state is not
				// restored.
				OptionalSelected = value.IsOptional ? OptionalSelected.OptionalAndNonSelected : OptionalSelected.NonOptional;
				MaterialBaugruppenBezug = value.MaterialBaugruppenBezug;
				this.Bemerkung = value.Bemerkung;
				this.EntnommeneMenge = value.EntnommeneMenge;
			}
		}
	}

	public class LightELB
	{
		/// <summary>
		/// FixMenge of EinleistungsBaugruppe.
		/// </summary>
		internal WertEinheit MengeFix;
		/// <summary>
		/// VarMenge of EinleistungsBaugruppe.
		/// </summary>
		internal WertEinheit MengeVar;
		/// <summary>
		/// Entnommene Menge
		/// </summary>
		internal WertEinheit EntnommeneMenge;
		/// <summary>
		/// If true, can eigenleistung.
		/// </summary>
		internal bool CanEigen;
		/// <summary>
		/// If true, can lager.
		/// </summary>
		internal bool CanLager;
		
		/// <summary>
		/// MaterialFaktor.
		/// </summary>
		internal decimal MaterialFaktor;
		/// <summary>
		/// If true, is optional.
		/// </summary>
		internal bool IsOptional;
		/// <summary>
		/// MatBgBezug
		/// </summary>
		internal MatBgBezug MaterialBaugruppenBezug;

		internal string Bemerkung;

	}
}
