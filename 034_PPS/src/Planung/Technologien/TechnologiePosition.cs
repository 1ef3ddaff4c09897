using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using Fenvito.Customizing;
using DatabaseLibrary;
using Fenvito.Dal;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Klasse repräsentiert eine Technologieposition. Sie ist zu Beachten: Diese Technologieposition kann in der DB unter verschiedenen Tabellen in Beziehung stehen:
	/// 
	/// 1. Tabelle techPos
	/// Bei Technologiepositionen dieser Tabelle handelt es sich um herkömmliche Technologiepositionen. Sie gehören zu einer Technologie,
	/// doch besteht in diesem Fall, keine Beziehung zu einem Fertigungsauftrag.
	/// 
	/// 2. Tabelle techPosAuf
	/// Bei Technologiepsotionen dieser Tabelle handelt es sich um eine Technologische Position, die in einem Fertigungsauftrag verwendet wird.
	/// </summary>
	public class TechnologiePosition : IDatabaseRow, ITechnologiePosition, ICustomizedRecord
	{

		#region Attribute

		private bool isnew;					//zeigt ein gerade erstelltes Objekt an
		private bool ismodified;			//zeigt an ob sich das Objekt verändert hat
		private PPS.Planung.Arbeitsgänge.Arbeitsgang aktArbeitsgang;	//der aktuelle Arbeitsgang
		private string posString;			//Position als String, z.B. 1.2.3
		private Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;
		private DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
		private ZephirDataRow zdr;			//Datarow

		private BedingungCollection bedingungCollection;		//Bedingungen
		private TechPosBaugruppenCollection bauGruppenCollection;	//Baugruppen
		private TechPosMaterialCollection materialCollection;		//Material

		private FremdleistungTechPos flTechPos;	//Fremdleistung der TechPos, Typ für die Anzeige
		private int flTechPosID;		//Fremdleistung der TechPos als ID-Ref

		private Technologie tech;				//Technologie, an der diese Technologie Position hängt

		// flags für selektives update
		public bool IsModMengeFix;
		public bool IsModMengeVar;
		public bool IsModPositionsNummer;
		public bool IsModIsOptional;
		public bool IsModBeschreibungRTF;
		public bool IsModBenötigteMenge;
		public bool IsModCanEigenleistung;
		public bool IsModCanFremdleistung;
		public bool IsModKalkulationssperre;
		public bool IsModFremdleistung;
		public bool IsModArbeitsgang;
		public bool IsModBearbeitungsmenge;
		public bool IsModZeitobjekt;
		public bool IsModAusschuss;
		public bool IsModFixeKosten;
		public bool IsModRessourcen;
		public bool IsModMaterialzuordnung;
		public bool IsModBaugruppen;
		public bool IsModFremdleistungsartikel;

		#endregion
		#region Eigenschaften

		/// <summary>
		/// Responsible Technologie der TechPos
		/// </summary>
		public Technologie Technologie
		{
			get
			{
				return tech;
			}
		}


		/// <summary>
		/// Gibt den Status (Flag) an wie die Überführung der Vorgabezeiten realisiert wird.
		/// </summary>
		public int Überführungsflag
		{
			set
			{
				zdr["xUeberfuehrungsflag"] = value;
			}
			get
			{
				return zdr.GetInt32("xUeberfuehrungsflag");
			}
		}
		/// <summary>
		/// Resettet alle IsMod Attribute auf false
		/// </summary>
		public void ResetIsModAttribs()
		{
			this.IsModMengeFix=false;
			this.IsModMengeVar=false;
			this.IsModPositionsNummer=false;
			this.IsModIsOptional=false;
			this.IsModBeschreibungRTF=false;
			this.IsModBenötigteMenge=false;
			this.IsModCanEigenleistung=false;
			this.IsModCanFremdleistung=false;
			this.IsModKalkulationssperre=false;
			this.IsModFremdleistung=false;
			this.IsModArbeitsgang=false;
			this.IsModBearbeitungsmenge=false;	
			this.IsModZeitobjekt=false;	
			this.IsModAusschuss=false;
			this.IsModFixeKosten=false;
			this.IsModRessourcen=false;
			this.IsModMaterialzuordnung=false;
			this.IsModBaugruppen=false;
			this.IsModFremdleistungsartikel =false;
		}
		/// <summary>
		/// Gibt die Fremdleistung dieser TechPos an.
		/// </summary>
		public FremdleistungTechPos FLTechPos
		{
			get
			{
				// Steps that cannot be bought in never report an assignment, even if one is
				// stored.
				if (!CanFremdleistung)
					return null;

				if (flTechPos != null)						//Vorschaucache abfragen
					return flTechPos;					//Fertige zurückgeben

				// A cached id without an object builds the object without a database query.
				if (flTechPosID != 0)						//Vorschaucache ist Null, aber ID-Cache ist nicht 0
					return flTechPos = new FremdleistungTechPos(tech, flTechPosID);

				//Vorschaucache und ID-Cache sind 0, es muß aus der Datenbank gelesen werden
				string sql = string.Empty;
				sql += "SELECT zuordnungID ";
				sql += "FROM fremdleistungTechPosZuo ";
				sql += "WHERE techPosID = " + PosID;
				// An empty result converts to 0, meaning no assignment exists, and the null result
				// is cached only in flTechPos, so the next read queries again.
				flTechPosID = Convert.ToInt32(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql));

				if (flTechPosID != 0)						//Vorschaucache ist Null, ID-Cache ist nicht 0
					return flTechPos = new FremdleistungTechPos(tech, flTechPosID);
				else									//In der Datenbank gibt es keine FLPos
					return flTechPos = null;
			}
			set
			{
				// Setting an assignment requires CanFremdleistung to be true first; setting null
				// also clears the id cache.
				if (!CanFremdleistung)
					throw new ApplicationException(Sprachtools.Translate("Einer nicht fremdfertigbaren Technologieposition kann kein Fremdleistungszuordnung zugewiesen werden!"));

				flTechPos = value;

				if (flTechPos == null)
					flTechPosID = 0;
				else
					flTechPosID = flTechPos.ID;
			}
		}

		public FremdleistungTechPos GetFLTechPosAusDB()
		{
			// Unlike FLTechPos, this ignores CanFremdleistung and never fills the caches.
			if(this.flTechPos != null)
				return this.flTechPos;
			
			int zuordnungID = Convert.ToInt32(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT zuordnungID FROM fremdleistungTechPosZuo WHERE techPosID = " + this.PosID));
			if(zuordnungID!=0)
				return new FremdleistungTechPos(tech, zuordnungID);
			else
				return null;

		}
		/// <summary>
		/// Gibt die ID des ggf. mit dieser Technologieposition verbundenen Standardtextes zurück.
		/// </summary>
		public int TextID
		{
			get
			{
				return zdr.GetNullsafeInt("TextID");
			}
		}
		/// <summary>
		/// Gibt obs. um ein neues Objekt handelt an, oder um ein bereits in der Datenbank gespeichertes Objekt.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isnew;
			}
			set
			{
				isnew = value;
			}
		}
		/// <summary>
		/// IsModified gibt an ob sich der Datensatz geändert hat.
		/// </summary>
		public bool IsModified
		{
			get
			{
				return ismodified;
			}
			set
			{
				ismodified = value;
			}
		}

	    /// <summary>
	    /// Gibt den Arbeitsgang als Ganzes des aktuellen Objektes wieder.
	    /// </summary>
	    public PPS.Planung.Arbeitsgänge.Arbeitsgang Arbeitsgang
	    {
	        get
	        {
	            try
	            {
	                // The work step is loaded once per object and cached; KomponentID 0 means no
	                // work step. Load errors yield null instead of an exception.
	                return aktArbeitsgang ?? (KomponentID != 0
	                                              ? aktArbeitsgang =
	                                                PPS.Planung.Arbeitsgänge.Arbeitsgang.GetArbeitsgangCached(KomponentID)
	                                              : null);
	            }
	            catch(Exception)
            {
                return null;
            }
		    }
		    set 
		    {
		        aktArbeitsgang = value;
		    }
        }


		/// <summary>
		/// Gibt die Positionsummer der Technologieposition an.
		/// </summary>
		public int PositionsNummer
		{
			set
			{
				if (zdr != null)
					zdr ["Posnummer"] = value;
			}
			get
			{
				return zdr.GetInt32 ("Posnummer");
			}
		}	
		
		/// <summary>
		/// Gibt an, ob es sich um eine Optional Position handelt.
		/// </summary>
		public bool IsOptional
		{
			set
			{
				zdr["bIsOptional"] = value;
			}
			get
			{
				return zdr.GetBoolean("bIsOptional");
			}
		}
		/// <summary>
		/// Gibt die Positionsnummer der Technologieposition als String wieder.
		/// </summary>
		public string PositionsString
		{
			set
			{
				posString = value;
			}
			get
			{
				// Falls back to the plain position number, e.g. 3 gives "3", when no path like
				// "1.2.3" was set.
				if (posString == null)
					posString = this.PositionsNummer.ToString();

				return posString;
			}
		} 
		
		/// <summary>
		/// Gibt die benötigte Menge an, die zur Fertigung der Technologieposition notwendig ist.
		/// </summary>
		public WertEinheit BenötigteMenge
		{
			set
			{
				// Negative quantities are rejected; null is stored as 0.
				if( value != null && value.Wert < 0 )
					throw new ApplicationException(Sprachtools.Translate("Es sind keine negativen Mengen zulässig."));	

				//Menge in DB setzen
				if (value == null)
					zdr["fpBenoetigteMenge"] = 0M;
				else
					zdr["fpBenoetigteMenge"] = value.Wert;
				
			}
			get
			{
				// The required quantity takes its unit from the work step's processing quantity,
				// so it is null whenever no work step is assigned.
				if (this.BearbeitungsMenge !=null)
					return new WertEinheit(zdr.GetDecimal("fpBenoetigteMenge"), this.BearbeitungsMenge.AktEinheit);
				return null;

			}
		}
		/// <summary>
		/// Gibt die technologische Bearbeitungsmenge der Technologieposition an.
		/// </summary>
		public WertEinheit BearbeitungsMenge 
		{
			get 
			{
				return (Arbeitsgang==null)?null:Arbeitsgang.Bearbeitungsmenge;
			}
		}
		
		/// <summary>
		/// Gibt den variablen Mengenanteil an der gefertigten Menge an.
		/// </summary>
		public decimal MengeVar 
		{
			get 
			{
				return zdr.GetDecimal("fpMengeVar");
			}
			set 
			{
				if (value < 0)
					throw new ApplicationException(Sprachtools.Translate("Es sind keine negativen Mengen zulässig."));
				zdr["fpMengeVar"] = value;
			}
		}
		
		/// <summary>
		/// Gibt den fixen Mengenanteil an der gefertigten Menge an.
		/// </summary>
		public decimal MengeFix
		{
			get		
			{
				return zdr.GetDecimal("fpMengeFix");
			}
			set		
			{
				if (value < 0)
					throw new ApplicationException(Sprachtools.Translate("Es sind keine negativen Mengen zulässig."));
				zdr["fpMengeFix"] = value;
			}
		}

		/// <summary>
		/// Gibt die Beschreibung als RTF-String der Technologieposition an.
		/// </summary>
		public string BeschreibungRTF
		{
			get
			{
				return zdr.GetString("Bemerkung");
			}
			set
			{
				if (zdr != null)
					zdr ["Bemerkung"] = value;
			}
		}

		/// <summary>
		/// Gibt den Langtext der Technologieposition an.
		/// </summary>
		public string Langtext
		{
			get
			{
				return zdr.GetString("aLangtext");
			}
			set
			{
				if (zdr != null)
					zdr ["aLangtext"] = value;
			}
		}

		/// <summary>
		/// Gibt den Kurztext der Technologieposition an.
		/// </summary>
		public string Kurztext
		{
			get
			{
				return zdr.GetString("aKurztext");
			}
			set
			{
				if (zdr != null)
					zdr ["aKurztext"] = value;
			}
		}

		/// <summary>
		/// Gibt die Identifikationsnummer der Technologieposition an.
		/// </summary>
		public int PosID
		{
			get
			{
				return zdr.GetInt32("PositionID");
			}
		}

		/// <summary>
		/// Gibt die Identifikationsnummer des Arbeitsgangs an, der der Technologieposition zugeordnet worden ist.
		/// </summary>
		public int KomponentID
		{
			set
			{
				zdr ["KomponentID"] = value;
			}
			get
			{
				return zdr.GetNullsafeInt("KomponentID");
			}
		}
		
		/// <summary>
		/// Gibt an, ob die WPN-Position ein Kalkulationssperre zugeordnet worden ist.
		/// </summary>
		public bool Kalkulationssperre 
		{
			set 
			{
				zdr["bKalkSperre"] = value;
			}
			get 
			{
				return zdr.GetBoolean ("bKalksperre");
			}
		}

		/// <summary>
		/// Gibt an, ob die diese WPN-Position für eigenleistungen verwendet werden kann.
		/// </summary>
		public bool CanEigenleistung
		{
			get 
			{
				return zdr.GetBoolean ("bCanEigen");
			}
			set 
			{
				zdr ["bCanEigen"] = value;
			}
		}
		/// <summary>
		/// Gibt an, ob die diese WPN-Position für Fremdleistungen verwendet werden kann.
		/// </summary>
		public bool CanFremdleistung 
		{
			get 
			{
				return zdr.GetBoolean("bCanFremd");
			}
			set 
			{
				zdr ["bCanFremd"] = value;
			}
		}

		/// <summary>
		/// Gibt die DataRow dieser WPN-Position wieder an (nur TechnologiePositionsCollection intern).
		/// </summary>
		public ZephirDataRow Row 
		{
			get 
			{
				return zdr;
			}
			set 
			{
				zdr = value;
			}
		}

		/// <summary>
		/// Gibt die Collection von Bedingungen wieder, die der WPN-Position zugeordnet sind.
		/// </summary>
		public BedingungCollection BedingungCollection
		{
			get 
			{
				if (bedingungCollection != null)
					return bedingungCollection;
				return bedingungCollection = new BedingungCollection(this);
			}
			set 
			{
				bedingungCollection = value;
			}
		}

		/// <summary>
		/// Gibt die Collection von Material wieder.
		/// </summary>
		public TechPosMaterialCollection MaterialCollection
		{
			get 
			{
				if (materialCollection != null)
					return materialCollection;
				return materialCollection = new TechPosMaterialCollection(this);
			}
			set 
			{
				materialCollection = value;
			}
		}

		/// <summary>
		/// Gibt die Collection von Baugruppen-Derivaten wieder.
		/// </summary>
		public TechPosBaugruppenCollection BaugruppenCollection
		{
			get 
			{
				if (bauGruppenCollection != null)
					return bauGruppenCollection;
				return bauGruppenCollection = new TechPosBaugruppenCollection(this);
			}
			set 
			{
				bauGruppenCollection = value;
			}
		}

		/// <summary>
		/// Gibt die ID der Technologie an, zu der diese Technologieposition gehört.
		/// </summary>
		public int ParentTechnologieID
		{
			get 
			{
				return zdr.GetInt32("TechnologieID");
			}
			set 
			{
				zdr["TechnologieID"] = value;
			}
		}
		#endregion

		public class BedingungIDZuordnung
		{
			public int alteTechPosID;
			public int neueTechPosID;
			public int altBedID;

			public BedingungIDZuordnung(int alteTechPosID, int altBedID)
			{
				this.alteTechPosID = alteTechPosID;
				this.altBedID = altBedID;
				// The new position id is filled in once the copied step has been saved.
				this.neueTechPosID = 0; //Noch unbekannt
			}
		}

		#region Konstruktoren

		/// <summary>
		/// Konstruktor für eine leere Technologieposition, die noch nicht in einer Datenbank gespeichert wurde.
		/// </summary>
		/// <param name="techPosColl">Collection, in der diese techPos hinzugefügt werden soll</param>
		/// <param name="tech">Technologie, an der diese TechPos hängt</param>
		public TechnologiePosition(TechnologiepositionCollection techPosColl, Technologie tech)
		{
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.tech = tech;
			// The new row is added to the collection's table and holds a reference back to this
			// object.
			zdr = techPosColl.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;
			ParentTechnologieID = tech.ID;
			this.isnew = true;
			this.ismodified = true;
			this.CanEigenleistung = false;
			this.CanFremdleistung = false;
			zdr["fpMengeFix"] = 0M;
			zdr["fpMengeVar"] = 0M;
			// Defaults for a new step: no quantities, not optional, no calculation lock, neither
			// in-house nor bought-in work.
			zdr["fpBenoetigteMenge"] = 0;
			this.IsOptional = false;
			this.Kalkulationssperre = false;
			this.PositionsNummer = 0;
			// An empty description is stored as valid RTF instead of an empty string.
			this.BeschreibungRTF = Converter.ConvertTextToRtf(string.Empty);
			this.Überführungsflag = 0;
		}
		/// <summary>
		/// Konstruktor für eine bereits vorhandene Technologieposition aus der Datenbank
		/// </summary>
		/// <param name="row">Datarow aus der dann die Tabellenzeile ausgelesen wird</param>
		/// <param name="tech">Technologie, an der diese TechPos hängt</param>
		public TechnologiePosition (ZephirDataRow row, Technologie tech)
		{
			zdr = row;
			// The row keeps a reference back to this object.
			zdr[zdr.ObjektIndex] = this;
			this.tech = tech;
			this.isnew = false;
			this.ismodified = false;
		}

		/// <summary>
		/// Kopierkonstruktor für eine Technologieposition aus einer alten Technologie zur neuen Technologie. 
		/// Sie wird der Technologie neu zugefügt.
		/// </summary>
		/// <param name="copyPos">die zu kopierende Technologieposition</param>
		/// <param name="tech">die Technologie zu der die Technologieposition hinzugefügt werden soll</param>
		public TechnologiePosition(TechnologiePosition copyPos, Technologie tech)
			: this(tech.Positioncollection, tech)
		{
			this.tech = tech;
			this.MengeFix = copyPos.MengeFix;
			this.MengeVar = copyPos.MengeVar;
			this.Arbeitsgang = copyPos.Arbeitsgang;
			this.BeschreibungRTF = copyPos.BeschreibungRTF;
			this.BenötigteMenge = copyPos.BenötigteMenge;
			this.CanEigenleistung = copyPos.CanEigenleistung;
			this.CanFremdleistung = copyPos.CanFremdleistung;
			this.BedingungCollection = copyPos.BedingungCollection;
		}

		#endregion

		/// <summary>
		/// Löscht die Technologieposition
		/// </summary>
		/// <param name="fürAuftrag">Handelt es sich um eine Auftragstechnologie</param>
		public void Delete(bool fürAuftrag)
		{
			try 
			{
				// The row deletion and the work step deletion happen in one transaction; any
				// failure rolls both back and is rethrown with only the message.
				dbConn.BeginTransaction();
				
				// The id is read before the row is deleted, because the row can no longer be read
				// afterwards.
				int komponentID = this.KomponentID;

				// Routing steps go through the data row; order steps are deleted directly in the
				// table.
				if (!fürAuftrag)
				{
					zdr.Delete();
				}
				else
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM techPosition WHERE PositionID = " + this.PosID);
				}
				if(komponentID!=0)
				{
					PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang(komponentID);
					// Edit mode is left before deleting the work step.
					ag.LeaveEditmode();
					ag.Delete();
				}
				dbConn.Commit();
			}
			catch (Exception ex) 
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Löscht alle Material,Baugruppen und Ressourcen aus der Technologieposition.
		/// WICHTIG: Nicht die gleiche Methode aus Technologiepositionbase verwenden sonst guggt man in die .. :-)
		/// </summary>
		public void DeleteMaterialBaugruppenRessourcen()
		{
			// The increment "i--, i++" leaves i at 0, so each pass removes the first remaining
			// entry until Count reaches 0; this keeps working while Remove shrinks the collection.
			for (int i=0; i<this.BaugruppenCollection.Count; i--, i++)
			{
				BaugruppenPosition bgp = this.BaugruppenCollection[i];
				this.BaugruppenCollection.Remove(bgp,true);
			}
			// Same pattern as above: the first material position is removed on every pass until
			// the collection is empty.
			for (int i=0; i<this.MaterialCollection.Count; i--, i++)
			{
				MaterialPosition mp = this.MaterialCollection[i];
				this.MaterialCollection.Remove(mp,true);
			}
			// Same pattern for the work step's in-house resources; Arbeitsgang must not be null
			// here.
			for (int i=0; i<this.Arbeitsgang.Eigenleistung.Ressourcen.Count; i--, i++)
			{
				PPS.Planung.Arbeitsgänge.EigenleistungRessourcen res = (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)this.Arbeitsgang.Eigenleistung.Ressourcen[i];
				this.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(res);
			}
		}

		public TechnologiePosition Copy(TechnologiePosition oldTechPos, TechnologiepositionCollection newCollection, Technologie newTech, bool fürAuftrag)
		{
			//Neue technologische Position
			TechnologiePosition newTechPos = new TechnologiePosition(newCollection, newTech);
			newTechPos.ParentTechnologieID = newTech.ID;

			//Arbeitsgang kopieren

			newTechPos.Arbeitsgang = oldTechPos.Arbeitsgang.CopyForAuftrag();
			newTechPos.KomponentID = newTechPos.Arbeitsgang.ID;

			newTechPos.BeschreibungRTF = oldTechPos.BeschreibungRTF;
			newTechPos.PositionsNummer = oldTechPos.PositionsNummer;
			newTechPos.PositionsString = oldTechPos.PositionsString;
			newTechPos.MengeFix = oldTechPos.MengeFix;
			newTechPos.MengeVar = oldTechPos.MengeVar;
			newTechPos.IsOptional = oldTechPos.IsOptional;
			newTechPos.Kalkulationssperre = oldTechPos.Kalkulationssperre;
			newTechPos.BenötigteMenge = oldTechPos.BenötigteMenge;
			newTechPos.CanEigenleistung = oldTechPos.CanEigenleistung;
			newTechPos.CanFremdleistung = oldTechPos.CanFremdleistung;
			newTechPos.Überführungsflag = oldTechPos.Überführungsflag;
			// The new row is written first so newTechPos.PosID holds its database id for the text,
			// discounts, materials and conditions below.
			newCollection.Update();		//Hier für Technologiepositionen

			// The bought-in assignment and its discounts are copied only when the old step allows
			// bought-in work and has an assignment.
			if (oldTechPos.CanFremdleistung	&& oldTechPos.FLTechPos != null)
			{
				FremdleistungTechPos newFLTechPos =  new FremdleistungTechPos(newTech);
				newFLTechPos.ArtikelNummer =  oldTechPos.FLTechPos.ArtikelNummer;
				newFLTechPos.ArtikelBezeichnung  = oldTechPos.FLTechPos.ArtikelBezeichnung;
				newFLTechPos.ArtikelBemerkung  = oldTechPos.FLTechPos.ArtikelBemerkung;
				newFLTechPos.TechPosID = newTechPos.PosID;
				newFLTechPos.Save();
				
				ArtikelModul.Rabatte.RabattCollection.TechnologiePositionsRabatteKopieren(oldTechPos.PosID, newTechPos.PosID);
			}

			// Text is stored in a separate table and is only inserted when the old step has a long
			// text.
			if (oldTechPos.Langtext != String.Empty || oldTechPos.Kurztext != String.Empty)
			{
				newTechPos.Langtext = oldTechPos.Langtext;
				newTechPos.Kurztext = oldTechPos.Kurztext;
				newTechPos.SaveText(true);
			}

			// A mapping old id to new id is kept only if the new id still exists in the new
			// technology; a stale mapping is removed before adding the current one.
			bool isTrueUeberfuehrung = false;
			if (newCollection.TechPOsIDCopyTable.ContainsKey(oldTechPos.PosID))
			{
				int techPosID = (int)newCollection.TechPOsIDCopyTable[oldTechPos.PosID];
				foreach (TechnologiePosition tempTechPos in newTech.Positioncollection)
				{
					if (tempTechPos.PosID == techPosID)
					{
						isTrueUeberfuehrung = true;
						break;
					}
				}
			}
			if (!isTrueUeberfuehrung)
				newCollection.TechPOsIDCopyTable.Remove(oldTechPos.PosID);
			
			// Add runs only when no existing mapping points to a step of the new technology.
			if (!isTrueUeberfuehrung)
				newCollection.TechPOsIDCopyTable.Add(oldTechPos.PosID, newTechPos.PosID);

			foreach (BaugruppenPosition bgpos in oldTechPos.BaugruppenCollection)
			{
				new BaugruppenPosition(newTechPos, newTechPos.ParentTechnologieID, bgpos);
			}
			newTechPos.BaugruppenCollection.Update(newTechPos.PosID, fürAuftrag);


			foreach (MaterialPosition matPos in oldTechPos.MaterialCollection)
			{
				new MaterialPosition(newTechPos, newTechPos.ParentTechnologieID, matPos);
			}
			newTechPos.MaterialCollection.Update(newTechPos.PosID);

	
			foreach (BedingungPosition bedPos in oldTechPos.BedingungCollection)
			{
				BedingungPosition newBedPos = new BedingungPosition(bedPos, newTechPos.BedingungCollection, newTechPos.PosID);
				// Pairs old and new conditions so that conditions referring to other steps can be
				// rewired after all steps are copied.
				newCollection.BedingungIDsTable.Add(bedPos, newBedPos);
			}
			FremdleistungPreisanfrage.CopyTechposition(oldTechPos.ID, newTechPos.ID);
			return newTechPos;
		}


		#region SaveText,delete, ToString
		/// <summary>
		/// Speichert den Text in die Datenbank.
		/// </summary>
		/// <param name="copy">Kopie des Textes?</param>
		public void SaveText(bool copy)
		{
			if (dbConn == null)
				dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

			try
			{
				dbConn.BeginTransaction();

				//Sicherstellen, daß der Text nicht leer ist.
				if (Langtext == null)
					Langtext = " ";
				if (Kurztext == null)
					Kurztext = " ";

				// A copy or a new step gets a fresh text row; otherwise the existing row for this
				// PositionID is updated.
				if (copy || isnew)
				{
					dbConn.InsertValues_ID("TechPosText", new DatabaseLibrary.Parameter("aLangtext", Langtext),
						new DatabaseLibrary.Parameter("aKurzText", Kurztext), new DatabaseLibrary.Parameter("PositionID", PosID));
				}
				else
				{
					dbConn.UpdateValues("TechPosText", "PositionID =" + PosID, new DatabaseLibrary.Parameter("aLangtext", Langtext), new DatabaseLibrary.Parameter("aKurzText", Kurztext));
				}
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Umwandlung der Technologieposition in String-Format
		/// </summary>
		/// <returns>String mit den wichtigsten Angaben zur Technologieposition (OPTIONAL, variable Menge, fixe Menge, benötigte Menge, Ausbringungsmenge, Eigenleistung, Fremdleistung)</returns>
		public override string ToString()
		{
			string output = string.Empty;
			if (this.IsOptional)
				output += "OPTIONAL, ";

			// All quantities use the configured number of decimals for production planning;
			// BenötigteMenge and Arbeitsgang must not be null here.
			output += "variable Menge: " + this.MengeVar.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; fixe Menge: "+this.MengeFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +"; ben. Menge: "+this.BenötigteMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +"; Ausbr.Menge: "+this.Arbeitsgang.Bearbeitungsmenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			
			if (this.CanEigenleistung)
			{
				output += "\nEIGENLEISTUNG:\n";
				if (this.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					output += "TA: " + this.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; ";
				
				if (this.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
					output += "TS-Masch: " + this.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; ";
				
				if (this.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
					output += "TS-Lohn: " + this.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			}
			// Bought-in details are shown only if the step allows bought-in work and has an
			// assignment.
			if (this.CanFremdleistung && this.FLTechPos != null)
			{
				output += "\nFremdleistung:\n";
				output += "Nummer: " + this.FLTechPos.ArtikelNummer + ", Bezeichnung: " + this.FLTechPos.ArtikelBezeichnung;
				string bemerkung = Converter.ConvertToTextIfNot(this.FLTechPos.ArtikelBemerkung);
				if (bemerkung != string.Empty)
					output += "\nBemerkung: " + bemerkung;
			}

			return output;
		}

		#endregion

		#region ICustomizedRecord-Member

	    public int ID
		{
			get
			{
				return this.PosID;
			}
		}
		public WindowsControlLibrary.Interfaces.IData Data
		{
			get
			{
				// The customizing record is created on first access and then reused.
				if (_customizing == null)
				{
					_customizing = new WindowsControlLibrary.Customizing.Record(this, Schema.Tables.Techposition);
				}

				return _customizing;
			}
		}

		private WindowsControlLibrary.Customizing.Record _customizing;
		#endregion

		#region statische Methoden

		/// <summary>
		/// Statische Methode die den Aufbau des Arbeitsganges als String wiedergibt.
		/// </summary>
		/// <param name="techposID">ID der Technologieposition um die es geht</param>
		/// <returns>Technologienummer und technologieposition im String-Format</returns>
		public static string GetPfad(int techposID)
		{
			string arbeitsgangaufbau = string.Empty;
			// Yields "Tech. <number>, Pos. <position>" followed by the path of the technology; an
			// unknown id yields an empty string.
			using(var rdr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT t.technologieid, t.atechnologienummer, tp.posnummer FROM technologie t JOIN Techposition tp ON tp.technologieid = t.technologieid AND tp.positionid = " +
				techposID))
			{
				if(rdr.Read())
				{
					arbeitsgangaufbau = arbeitsgangaufbau + "Tech. " +  rdr.GetString("aTechnologienummer") + ", Pos. " + rdr.GetString("posnummer");
					PPS.Planung.Technologien.Technologie.GetPfad(rdr.GetInt32("technologieid"), ref arbeitsgangaufbau);
				}
			}
			return arbeitsgangaufbau;
		}

		public bool CheckTechPosaufKBS()
		{
			// A fresh collection is read instead of the cached one, so unsaved changes to the
			// cached materials are not seen.
			TechPosMaterialCollection materialcoll = new TechPosMaterialCollection(this);
			foreach (MaterialPosition matpos in materialcoll)
			{
				if (matpos.IsKundenbeistellung == true)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Material aus abgeschlossenen Fertigungsaufträgen löschen
		/// </summary>
		/// <param name="basisartikelID">das zu löschende Material</param>
		public static void MaterialAusAbgeschlossenenFAlöschen(int basisartikelID)
		{
			string fftext  = Sprachtools.Translate("Der Artikel wird noch von nicht abgeschlossenen Fertigungsaufträgen verwendet.");
			string techtext = Sprachtools.Translate("Der Artikel wird noch in mindestens einer Technologie verwendet.");
			string bgtext  = Sprachtools.Translate("Der Artikel wird noch in mindestens einer Baugruppe verwendet.");

			System.Collections.ArrayList ids = new System.Collections.ArrayList();
			System.Collections.ArrayList entries = new System.Collections.ArrayList();

			using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT t.technologieid,t.dateVeraendertAm,t.kopienummer,f.estatus,tpmz.techposmatzuordnungid FROM techposmatzuordnung tpmz JOIN technologie t ON tpmz.obertechnologieid = t.technologieid LEFT JOIN fertigungsauftrag f ON f.technologieid = t.technologieid WHERE tpmz.variantenid IN (SELECT variantenid FROM varianten WHERE basisartikelid = "+basisartikelID + ") ORDER BY tpmz.obertechnologieid"))
			{
				while(dr.Read())
				{
					// Kopienummer 0 marks a master technology rather than an order copy; any such
					// use blocks the removal.
					if(dr.GetInt32("kopienummer") == 0)
					{
						throw new System.ApplicationException(techtext);
					}

					// A linked order that is not yet finished blocks the removal; rows without an
					// order (estatus NULL) are checked further up the assembly chain.
					if(!dr.IsDBNull("estatus") && dr.GetInt32("estatus")!=(int)(EnumWrapper)PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen)
					{
						throw new System.ApplicationException(fftext);
					}
					
					// The same assignment can appear once per linked order, so ids are kept
					// unique.
					if(!ids.Contains(dr.GetInt32("techposmatzuordnungid")))
						ids.Add(dr.GetInt32("techposmatzuordnungid"));

					// No order on this technology: it may be an assembly embedded elsewhere, so
					// its parents are checked in the loop below.
					if(dr.IsDBNull("estatus"))
						entries.Add(new BaugruppenTechnologieEntry(dr.GetInt32("technologieid"), dr.GetDateTime("dateVeraendertAm")));
				}
			}

			// The article has no assignments; nothing to change.
			if(ids.Count==0)
			{
				return;
			}
			else
			{
				// The article is replaced by variant 1 and flagged as a direct article, for
				// example ids 7 and 9 give "... IN(7,9)".
				string update = "UPDATE techposmatzuordnung SET variantenid=1, bdirektartikel=1 WHERE techposmatzuordnungid IN("+(int)ids[0];
				// Order positions of type 6 that point at the same assignments get component 1 as
				// well.
				string af = "UPDATE fertigungsauftragsposition SET komponentenid = 1 WHERE etyp=6 AND techposmatid IN("+(int)ids[0];

				for (int i = 1; i<ids.Count;i++)
				{
					update += ","+(int)ids[i];
					af += ","+(int)ids[i];
				}
				update += ")";
				af += ")";

				// Walks up the assembly nesting at most 50 levels, one level per pass, so a cyclic
				// embedding cannot loop forever.
				for(int i=0; i<50 && entries.Count>0; i++)
				{
					bool fortsetzung = false;

					using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						"SELECT DISTINCT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid, f.estatus FROM techposmatzuordnung tpmz JOIN technologie t on t.technologieid = tpmz.obertechnologieid AND tpmz.technologieid IN " + LetzteEinbettendeTechnologien(entries) + " LEFT JOIN fertigungsauftrag f ON f.technologieid = t.technologieid JOIN techposition tp on tpmz.techposid = tp.positionId ORDER BY tpmz.technologieid"))
					{
						var bgtenr = 0;

						// Rows come ordered by technologieid, and entries are sorted by
						// LetzteEinbettendeTechnologie, so both lists can be merged in one forward
						// pass.
						while(dr.Read() && bgtenr < entries.Count)
						{
							if(!dr.IsDBNull("estatus") && dr.GetInt32("estatus")!=(int)(EnumWrapper)PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen)
							{
								throw new System.ApplicationException(fftext);
							}

							int techid = dr.GetInt32("technologieid");

							// Entries whose embedding technology has no matching row are no longer
							// embedded anywhere and are dropped from further passes.
							while(techid > ((BaugruppenTechnologieEntry)entries[bgtenr]).LetzteEinbettendeTechnologie)
							{
								entries.RemoveAt(bgtenr);

								if (bgtenr >= entries.Count)
									break;
							}

							if (bgtenr >= entries.Count)
								break;

							BaugruppenTechnologieEntry bgte = (BaugruppenTechnologieEntry)entries[bgtenr];
							// Only a row whose technologieid matches the entry's current level
							// extends that entry's path and moves it one level up.
							if(techid >= bgte.LetzteEinbettendeTechnologie)
							{
								string name = "Tech. " +  dr.GetString("aTechnologienummer") + ", Pos. " + dr.GetString("posnummer");

								if(bgte.Pfad==string.Empty)
									bgte.Pfad = name;
								else
									bgte.Pfad = name + " / " + bgte.Pfad;

								// The next pass searches for technologies that embed this parent
								// technology.
								bgte.LetzteEinbettendeTechnologie = dr.GetInt32("obertechnologieid");
								
								// Kopienummer 0 marks a technology that is not a copy, so the
								// article is still used by a live assembly and must not be taken
								// out.
								if(dr.GetInt32("kopienummer") == 0)
								{
									throw new System.ApplicationException(bgtext);
								}
								bgtenr++;
								fortsetzung = true;
							}
						}
					}
					// Stops when no entry moved up a level in this pass; otherwise entries are
					// re-sorted so the next merge pass sees them in ascending order.
					if(!fortsetzung || entries.Count==0)
						break;
					else
						entries.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
				}

				// Both updates run only after every check has passed, so an exception above leaves
				// the data unchanged. They run without a transaction.
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(update);
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(af);
			}
		}

		private static string LetzteEinbettendeTechnologien(System.Collections.ArrayList bgtes)
		{
			// Returns "(0)" for an empty list so the IN clause stays valid SQL.
			if(bgtes==null || bgtes.Count==0)
				return "(0)";
			else
			{
				// Builds "(a,b,c)" from the current embedding technology of each entry, e.g. 12,
				// 15 gives "(12,15)".
				string erg = "(" + ((BaugruppenTechnologieEntry)bgtes[0]).LetzteEinbettendeTechnologie;

				for(int i=1; i<bgtes.Count;i++)
				{
					erg += "," + ((BaugruppenTechnologieEntry)bgtes[i]).LetzteEinbettendeTechnologie;
				}

				return erg + ")";
			}
		}
		#endregion
	}
}
