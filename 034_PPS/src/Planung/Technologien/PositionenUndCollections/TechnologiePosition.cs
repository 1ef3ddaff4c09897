/*
 * Models one position of a technology as a wrapper around a ZephirDataRow: most properties read
 * and write that row's columns directly, while the work step (Arbeitsgang), the external-service
 * assignment and the condition, material and assembly collections are loaded on first access and
 * then cached. A position either creates a new row in its collection's table or wraps an existing
 * one, and in both cases stores itself in the row's ObjektIndex column. Copy rebuilds a position
 * inside another technology within one transaction, including its work step, texts,
 * external-service data, materials, assemblies, conditions and discounts. Delete and SaveText run
 * their own transactions. The static members build a readable path for a position and replace an
 * article in materials of closed production orders with a direct article, after walking up the
 * chain of embedding technologies.
 */
using System;
using Fenvito.Dal;
using System.Data;
using System.Collections.Generic;
using Fenvito.Dal.Schema;

using DatabaseLibrary;

using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Optionen;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;

using WindowsControlLibrary.Customizing;

namespace PPS.Planung.Technologien.PositionenUndCollections
{
	public class TechnologiePosition: IDatabaseRow, WindowsControlLibrary.Interfaces.ITechnologiePosition, WindowsControlLibrary.Interfaces.ICustomizedRecord
	{
		/// <summary>
		/// Taken from the current user when the object is created, not looked up again on each use.
		/// </summary>
		private WindowsControlLibrary.Benutzerverwaltung.User user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		/// <summary>
		/// The constructor for new rows fetches this again, and SaveText fetches it again if it is
		/// null.
		/// </summary>
		private DB_Connection dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

		private bool isnew;  //gibt an, ob dieses Objekt neu erzeugt wurde
		private bool ismodified;  //gibt an, ob dieses Objekt verändert wurde

		private Technologie tech; 
		private Arbeitsgang aktArbeitsgang;
		private string posString;

		/// <summary>
		/// Per-field change markers that callers set. Nothing in this class sets them, and
		/// ResetIsModAttribs clears all twenty of them together.
		/// </summary>
		public bool IsModMengeFix ;
		public bool IsModMengeVar ;
		public bool IsModPositionsNummer ;
		public bool IsModIsOptional ;
		public bool IsModBeschreibungRTF ;
		public bool IsModBenötigteMenge ;
		public bool IsModCanEigenleistung ;
		public bool IsModCanFremdleistung ;
		public bool IsModKalkulationssperre;
		public bool IsModFremdleistung;
		public bool IsModArbeitsgang ;
		public bool IsModBearbeitungsmenge;
		public bool IsModZeitobjekt;
		public bool IsModAusschuss ;
		public bool IsModFixeKosten;
		public bool IsModRessourcen;
		public bool IsModMaterialzuordnung;
		public bool IsModBaugruppen;
		public bool IsModFremdleistungsartikel;
		public bool IsModFertigungskonzept;

		public Technologie Technologie {
			get{ return tech; }
		}

		/// <summary>
		/// Stored in xUeberfuehrungsflag; the constructor for new rows sets it to 0.
		/// </summary>
		public int Überführungsflag
		{
			get { return zdr.GetInt32("xUeberfuehrungsflag");}
			set { zdr["xUeberfuehrungsflag"] = value; }
		}

		/// <summary>
		/// Clears only the twenty IsMod flags; IsNew and IsModified keep their values.
		/// </summary>
		public void ResetIsModAttribs()
		{
			IsModMengeFix = false;
			IsModMengeVar = false;
			IsModPositionsNummer = false;
			IsModIsOptional = false;
			IsModBeschreibungRTF = false;
			IsModBenötigteMenge = false;
			IsModCanEigenleistung = false;
			IsModCanFremdleistung = false;
			IsModKalkulationssperre = false;
			IsModFremdleistung = false;
			IsModArbeitsgang = false;
			IsModBearbeitungsmenge = false;
			IsModZeitobjekt = false;
			IsModAusschuss = false;
			IsModFixeKosten = false;
			IsModRessourcen = false;
			IsModMaterialzuordnung = false;
			IsModBaugruppen = false;
			IsModFremdleistungsartikel = false;
			IsModFertigungskonzept = false;
		}

		/// <summary>
		/// Cached external-service assignment; flTechPosID 0 means no assignment is known yet.
		/// </summary>
		private FremdleistungTechPos flTechPos;
		private int flTechPosID;
		public FremdleistungTechPos FLTechPos
		{
			get 
			{
				// This check comes before the cache, so a cached assignment is hidden as soon as
				// CanFremdleistung becomes false.
				if (!this.CanFremdleistung) return null;
				if (flTechPos != null) return flTechPos;
				if (flTechPosID != 0) return flTechPos = new FremdleistungTechPos (tech, flTechPosID);
				else // auch in DB nachsehen
				{
					//im Updatefall muss der letzte Zuordnungsdatensatz vorhanden sein					
					string sql = string.Empty;
					sql += "SELECT zuordnungID ";
					sql += "FROM fremdleistungTechPosZuo ";
					sql += "WHERE techPosID = " + this.PosID.ToString();
					// A found ID is stored, so later reads build the object without querying; a
					// result of 0 is stored too, and the query then runs again on the next read.
					this.flTechPosID = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(sql));
					if (flTechPosID != 0) return flTechPos = new FremdleistungTechPos(tech, flTechPosID);
					else return this.flTechPos = null;					
				}				
			}
			set
			{
				// CanFremdleistung must be set to true before an assignment is given; assigning
				// null resets the stored ID to 0.
				if (!this.CanFremdleistung) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate ("Einer nicht fremdfertigbaren Technologieposition kann kein Fremdleistungszuordnung zugewiesen werden!"));
				this.flTechPos = value;				
				if (flTechPos == null) flTechPosID = 0;
				else flTechPosID = flTechPos.ID;
			}
		}

		/// <summary>
		/// Unlike FLTechPos, this skips the CanFremdleistung check and never caches what it loads,
		/// so each call without a cached object runs the query again.
		/// </summary>
		public FremdleistungTechPos GetFLTechPosAusDB()
		{
			if (this.flTechPos != null) return flTechPos;
			int id = Convert.ToInt32(User.Current.Datenbankverbindung.gettext (
				"SELECT zuordnungID FROM fremdleistungTechPosZuo WHERE techPosID = " + this.PosID.ToString()));
			if (id != 0) return new FremdleistungTechPos(tech, id);
			else return null;
		}
		public int TextID 
		{ 
			get {return zdr.GetNullsafeInt ("TextID");}
		}

		//wurde dieses Objekt neu erzeugt?
		[Customizable(false)]
		public bool IsNew
		{
			get{ return isnew;}
			set{ isnew = value;}
		}
		//wurde dieses Objekt modifiziert?
		[Customizable(false)]
		public bool IsModified
		{
			get{ return ismodified; }
			set{ ismodified = value; }
		}		
		
		/// <summary>
		/// Backing row for nearly every property; those reads fail while it is unset, and only the
		/// setters of PositionsNummer, BeschreibungRTF, Langtext and Kurztext skip the write when
		/// it is null.
		/// </summary>
		DatabaseLibrary.ZephirDataRow zdr;
		
		//Der aktuelle Arbeitsgang
		public Arbeitsgang Arbeitsgang
		{
			get
			{
				try
				{
					// The loaded work step is kept, so later changes to KomponentID do not reload
					// it.
					if (aktArbeitsgang != null) return aktArbeitsgang;
					if (this.KomponentID != 0) 
						return aktArbeitsgang = Arbeitsgang.GetArbeitsgangCached(KomponentID);
					else return null;
				}
				catch(Exception) { return null; /*notwendig, da bei Neuanlegen noch keine KomponentID für TechPos verfügbar sein kann*/}
			}
            // Only replaces the cached object and leaves KomponentID unchanged, which is why Copy
            // writes KomponentID separately.
            set { aktArbeitsgang = value; }
		}

		///<summary>wichtige Datenfelder, die dieses Objekt verwaltet</summary>
		public int PositionsNummer 
		{
			get{ return zdr.GetInt32 ("Posnummer");}
			set{ if (zdr != null) zdr["Posnummer"] = value;}
		}

		private BedingungCollection bedingungCollection;
		public bool IsOptional 
		{ 
			// True only for OptionalAndNonSelected; OptionalAndSelected and
			// OptionalAndNonSelectedVariante both give false here.
			get {return this.OptionalSelected == PPS.Planung.Technologien.OptionalSelected.OptionalAndNonSelected;}
		}		
		
		public string PositionsString
		{
			get
			{
				// Built once from PositionsNummer and then kept: with Posnummer 30 this yields
				// "30" and still returns "30" after Posnummer is changed to 40, unless a string is
				// assigned.
				if (posString == null) posString = this.PositionsNummer.ToString();
				return posString;
			}
			set { posString = value; }
		}

		public WertEinheit BenötigteMenge 
		{ 
			get 
			{
                if (this.BearbeitungsMenge != null)
                {
                    // The stored number is paired with the unit of the work step's processing
                    // quantity, so with no work step or no processing quantity the getter returns
                    // null even if a value is stored.
                    return new WertEinheit(zdr.GetDecimal("fpBenoetigteMenge"), this.BearbeitungsMenge.AktEinheit);
                }
                else return null;
			}
			set 
			{
				// Negative values throw, and null is stored as 0, so reading back after assigning
				// null gives 0 in the current unit rather than null.
				if (value != null && value.Wert < 0m) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate ("Es sind keine negativen Mengen zulässig."));
				if (value == null) zdr["fpBenoetigteMenge"] = 0m;
				else zdr["fpBenoetigteMenge"] = value.Wert;
			} 
		}

		///<summary>Bearbeitungsmenge (aus Arbeitsgang geholt)</summary>
		public WertEinheit BearbeitungsMenge 
		{ 
			get{
                if (this.Arbeitsgang != null) return this.Arbeitsgang.Bearbeitungsmenge;
                else return null; } 
		}

		public decimal MengeVar
		{ 
			get { return zdr.GetDecimal ("fpMengeVar"); }
			set
			{ 
				// Zero is accepted; only values below zero are rejected, and the same rule holds
				// for MengeFix.
				if (value < 0) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate ("Es sind keine negativen Mengen zulässig."));
				else zdr["fpMengeVar"] = value;
			}
		}

		public decimal MengeFix
		{ 
			get { return zdr.GetDecimal ("fpMengeFix"); }
			set
			{ 
				if (value < 0) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate ("Es sind keine negativen Mengen zulässig."));
				else zdr["fpMengeFix"] = value;
			}
		}
		public string BeschreibungRTF 
		{ 
			// The RTF description lives in the Bemerkung column.
			get {return zdr.GetString ("Bemerkung");}
			set { if (zdr != null) zdr["Bemerkung"] = value;}
		}

		public string Langtext 
		{ 
			// Long and short text are held in the row but are written to TechPosText only by
			// SaveText.
			get {return zdr.GetString ("aLangtext");}
			set { if (zdr != null) zdr["aLangtext"] = value;}
		}
		public string Kurztext 
		{ 
			get {return zdr.GetString ("aKurztext");}
			set { if (zdr != null) zdr["aKurztext"] = value;}
		}
		public int PosID 
		{ 
			// Read-only here; ID returns this same value.
			get{return zdr.GetInt32 ("PositionID");}
		}
		public int KomponentID 
		{ 
			// ID of the work step; Arbeitsgang and Delete both treat 0 as having no work step.
			get{return zdr.GetNullsafeInt ("KomponentID");}
			set{ zdr["KomponentID"] = value;}
		}
		public bool Kalkulationssperre 
		{ 
			get{return zdr.GetBoolean ("bKalksperre");}
			set{ zdr["bKalkSperre"] = value;}
		}
		public bool CanEigenleistung 
		{ 
			get{return zdr.GetBoolean ("bCanEigen");}
			set{ zdr["bCanEigen"] = value;}
		}
		public bool CanFremdleistung 
		{ 
			get{return zdr.GetBoolean ("bCanFremd");}
			set{ zdr["bCanFremd"] = value;}
		}
		public PPS.Planung.Technologien.OptionalSelected OptionalSelected
		{
			// Read as a 16-bit integer and cast to the enum.
			get{return (PPS.Planung.Technologien.OptionalSelected)zdr.GetInt16 ("eOptional");}
			set{zdr["eOptional"] = value;}
		}
		
		public DatabaseLibrary.ZephirDataRow Row
		{
			// Assigning another row does not write this object into that row's ObjektIndex and
			// does not clear any cached work step or collection.
			get{ return zdr;}
			set{ zdr=value;}
		}
		public BedingungCollection BedingungCollection
		{
			// Created once for this position and then reused until replaced through the setter.
			get{ if (bedingungCollection != null) return bedingungCollection;
				 return bedingungCollection = new BedingungCollection(this);}
			set { bedingungCollection = value;}
		}
		
		private MaterialZuordnung.TechPosMaterialCollection materialCollection;   
		
		public MaterialZuordnung.TechPosMaterialCollection MaterialCollection
		{
			// Same lazy pattern as the condition collection; CheckTechPosaufKBS builds its own
			// collection instead of using this one.
			get{ if (materialCollection != null) return materialCollection;
                return materialCollection = new MaterialZuordnung.TechPosMaterialCollection(this);}
			set { materialCollection = value;}
		}

		private MaterialZuordnung.TechPosBaugruppenCollection bauGruppenCollection;
		public MaterialZuordnung.TechPosBaugruppenCollection BaugruppenCollection
		{
			get{ if (bauGruppenCollection != null) return bauGruppenCollection;
                else return bauGruppenCollection = new MaterialZuordnung.TechPosBaugruppenCollection (this);}
			set { bauGruppenCollection = value;}
		}
		
		public int ParentTechnologieID
		{
			get{return zdr.GetInt32 ("TechnologieID");}
			set{zdr["TechnologieID"] = value;}
		}

		public TechnologiePosition(TechnologiepositionCollection techPosColl, Technologie tech)
		{
            dbConn = User.Current.Datenbankverbindung;
			this.tech = tech;
			// The new row is added to the collection's table, and the object is stored in it so
			// that the row can be mapped back to this position.
			zdr = techPosColl.Table.AddDataRow();
			zdr[zdr.ObjektIndex] = this;
			ParentTechnologieID = tech.ID;
			// Both flags start true, marking the position as not yet stored.
			isnew = true;
			ismodified = true;
			// Defaults for a new position: neither in-house nor external service, zero quantities,
			// not optional, position number 0 and an empty RTF description.
			this.CanEigenleistung = false;
			this.CanFremdleistung = false;
			zdr["fpMengeFix"] = 0m; zdr["fpMengeVar"] = 0m; zdr["fpBenoetigteMenge"] = 0;
			this.OptionalSelected = OptionalSelected.NonOptional;
			this.Kalkulationssperre=false; this.PositionsNummer = 0; this.BeschreibungRTF = Converter.ConvertTextToRtf (string.Empty);
			this.Überführungsflag = 0;
		}
		public TechnologiePosition(ZephirDataRow row, Technologie tech)
		{
			// Wraps a row that already exists and marks it as unchanged; the connection comes from
			// the field initializer.
			zdr = row;
			zdr[zdr.ObjektIndex] = this;
			this.tech = tech;
			isnew = false;
			ismodified = false;
		}

		/// <summary>
		/// Kopierkonstruktor
		/// </summary>
		/// <param name="copyPos"></param>
		/// <param name="tech"></param>
		public TechnologiePosition(TechnologiePosition copyPos, Technologie tech)
			: this(tech.Positioncollection, tech)
		{
			this.tech = tech;
			// Only these fields are copied, so PositionsNummer, Kalkulationssperre,
			// OptionalSelected and Überführungsflag keep the defaults from the new-row
			// constructor, and KomponentID stays unset because only the cached work step is
			// assigned.
			this.MengeFix = copyPos.MengeFix;
			this.MengeVar = copyPos.MengeVar;
			this.Arbeitsgang = copyPos.Arbeitsgang;
			this.BeschreibungRTF = copyPos.BeschreibungRTF;
			// If the source has no work step its required quantity reads as null and is stored
			// here as 0.
			this.BenötigteMenge = copyPos.BenötigteMenge;
			this.CanEigenleistung = copyPos.CanEigenleistung;
			this.CanFremdleistung = copyPos.CanFremdleistung;
			// The source's condition collection object is shared between the two positions, not
			// duplicated.
			this.BedingungCollection = copyPos.BedingungCollection;
		}		
		
		/// <summary>
		/// Diese Technologieposition mit allem, was daran hängt, aus der DB löschen
		/// </summary>
		public void Delete(bool fürAuftrag)
		{
			try 
			{
				// Deleting the row and the work step happens in one transaction, so a failure in
				// either undoes both.
				dbConn.BeginTransaction();
				// Read before the row is deleted, because KomponentID comes from the row.
				int arbgangID = this.KomponentID;
				// Without fürAuftrag only the data row is marked as deleted; with fürAuftrag the
				// techPosition record is deleted at once by SQL.
				if (!fürAuftrag) zdr.Delete();
				else 
				{
					//Falls die Technologie zu einem Fertigungsauftrag gehört, DARF NICHT GELÖSCHT werden!
					//TechPos löschen
					User.Current.Datenbankverbindung.nonquery ("DELETE FROM techPosition WHERE PositionID = " + this.PosID.ToString());
				}
				if (arbgangID != 0) 
				{
					// The work step is loaded again by ID and taken out of edit mode before it is
					// deleted.
					Arbeitsgang arbg = new Arbeitsgang(arbgangID);
					arbg.LeaveEditmode();
					arbg.Delete();
				}
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				// Rethrown as ApplicationException with only the message, so the original
				// exception type and stack trace are not passed on.
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Löscht alle hierarchisch untergeordneten Daten.
		/// Wird z.B. bei der Technologieprüfung verwendet 
		/// (ganzer Positionen löschen --> nicht statthaft)
		/// </summary>
		public void DeleteMaterialBaugruppenRessourcen()
		{
			//Baugruppen
			for (int i=0; i < this.BaugruppenCollection.Count; i--, i++)
			{
				// The update "i--, i++" keeps the index at 0, so each pass takes the first
				// remaining entry and removes it, and the loop ends once Count reaches zero.
				MaterialZuordnung.BaugruppenPosition bgp = this.BaugruppenCollection[i];
				this.BaugruppenCollection.Remove(bgp, true);
			}
			//Material
			for (int j=0; j < this.MaterialCollection.Count; j--, j++)
			{
				// Same first-entry removal as for the assemblies, here for material positions.
				MaterialZuordnung.MaterialPosition matPos = this.MaterialCollection[j];
				this.MaterialCollection.Remove(matPos, true);
			}
			//Ressourcen
			for (int i = 0; i < this.Arbeitsgang.Eigenleistung.Ressourcen.Count; i--, i++)
			{
                // Same pattern for resources; it needs a work step with an in-house part, since
                // Arbeitsgang is used without a null check.
                EigenleistungRessourcen ressource = this.Arbeitsgang.Eigenleistung.Ressourcen[i];
				this.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource (ressource);
			}
		}
		/// <summary>
		/// Kopiert diese Technologieposition.
		/// Also alle damit verbundenen Daten
		/// Diese Methode wird aus TechnologiepositionCollection heraus aufgerufen
		/// </summary>
		/// <param name="oldTechPos">Die Position, von welcher kopiert werden soll</param>
		/// <param name="newCollection">Die neue Technologiepositionencollection.</param>
		/// <param name="newTech">Die neue Technologie, in welche diese neue Position kommt</param>
        /// <param name="variante">Die Variante des neuen Auftrags.</param>
		/// <returns>die neue Technologieposition</returns>
		public TechnologiePosition Copy(TechnologiePosition oldTechPos, TechnologiepositionCollection newCollection, Technologie newTech, bool fürAuftrag, Artikel variante)
		{
			// Works only from oldTechPos and the given collection and technology, not from this
			// instance; any exception rolls the wrapped transaction back and is rethrown.
			using (TransactionWrapper tw = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
			{
				try
				{
					TechnologiePosition newPos = new TechnologiePosition(newCollection, newTech);
					newPos.ParentTechnologieID = newTech.ID;
					// Turns off work-step caching for the copy; the flag is still false when the
					// method returns.
					Arbeitsgang.CacheDataFromDB_Arbeitsgänge = false;
					// The source must have a work step, and it is always copied with
					// CopyForAuftrag, whatever fürAuftrag is.
					newPos.Arbeitsgang = oldTechPos.Arbeitsgang.CopyForAuftrag();
					// Needed because the Arbeitsgang setter only sets the cache and does not write
					// the ID into the row.
					newPos.KomponentID = newPos.Arbeitsgang.ID;
					newPos.BeschreibungRTF = oldTechPos.BeschreibungRTF; newPos.PositionsNummer = oldTechPos.PositionsNummer;
					newPos.PositionsString = oldTechPos.PositionsString;
					newPos.MengeFix = oldTechPos.MengeFix; newPos.MengeVar = oldTechPos.MengeVar;
					newPos.OptionalSelected = oldTechPos.OptionalSelected;
					newPos.Kalkulationssperre = oldTechPos.Kalkulationssperre;
					newPos.BenötigteMenge = oldTechPos.BenötigteMenge;
					newPos.CanEigenleistung = oldTechPos.CanEigenleistung; newPos.CanFremdleistung = oldTechPos.CanFremdleistung;
					newPos.Überführungsflag = oldTechPos.Überführungsflag;
					// Only for a non-default variant and a source that is OptionalAndNonSelected:
					// if a variant option value exists for the old position and the new
					// technology's variant has its AddOn, the copy becomes OptionalAndSelected;
					// otherwise it becomes OptionalAndNonSelectedVariante.
					if (!variante.IsDefault && newPos.IsOptional)
					{
						ArtikelOptionsWert2 aow = VariantenFertigungsZuordnungCollection.VariantenFertigungZuordnungVorhanden(oldTechPos.PosID, FAPositionsTyp.Arbeitsgang.ID);
						if (aow != null && newTech.Variante.AddOnVorhanden(aow.AddOn))
							newPos.OptionalSelected = OptionalSelected.OptionalAndSelected;
						else newPos.OptionalSelected = OptionalSelected.OptionalAndNonSelectedVariante;
					}
					// Sent before the following steps, which all use newPos.PosID to link their
					// records to the new position.
					newCollection.Update();  //Neuen oder geänderten Datensatz an DB senden
					//FremdleistungTechPos
					if (oldTechPos.CanFremdleistung)
						if (oldTechPos.FLTechPos != null)
						{
							FremdleistungTechPos ftp = new FremdleistungTechPos (newTech);
							ftp.ArtikelNummer = oldTechPos.FLTechPos.ArtikelNummer; 
							ftp.ArtikelBezeichnung = oldTechPos.FLTechPos.ArtikelBezeichnung;
							ftp.ArtikelBezeichnung2 = oldTechPos.FLTechPos.ArtikelBezeichnung2;
							ftp.ArtikelBemerkung = oldTechPos.FLTechPos.ArtikelBemerkung;
							ftp.Beistellwert = oldTechPos.FLTechPos.Beistellwert;
							ftp.TechPosID = newPos.PosID;
							ftp.Save ();
							//auch die Artikelrabatte kopieren --> RabattSysteme!
							WaWi.Artikel.Rabatte.RabattCollection.TechnologiePositionsRabatteKopieren (oldTechPos.PosID, newPos.PosID); 
						}
					// A separate TechPosText row is written only when the source has a long or short
					// text. SaveText(true) forces an insert even though newPos is no longer new at
					// this point.
					if (oldTechPos.Langtext != string.Empty || oldTechPos.Kurztext != string.Empty)
					{
						newPos.Langtext = oldTechPos.Langtext;
						newPos.Kurztext = oldTechPos.Kurztext;
						newPos.SaveText (true);
					}

					//Westentasche eintragen (um das Parametermapping beim Kopieren sonderbehandeln zu können)
					{
						bool check = false;
						// The copy table maps each old PosID to its new PosID, so parameter
						// mapping can be handled specially during copying. An existing entry is
						// dropped only when its target position is not found in newTech's
						// positions, and only then is the new pair added.
						if (newCollection.TechPosIDCopyTable.ContainsKey (oldTechPos.PosID))
						{
							int checkID = newCollection.TechPosIDCopyTable[oldTechPos.PosID];
							foreach (TechnologiePosition tp in newTech.Positioncollection)
								if (tp.PosID == checkID)
								{
									check = true;
									break;
								}
						}
						// Example: if the table holds 12 -> 57 but no position in newTech has
						// PosID 57, that entry is replaced by 12 -> the new PosID; if 57 is found,
						// the existing entry stays.
						if (!check)
						{
							newCollection.TechPosIDCopyTable.Remove (oldTechPos.PosID);
							newCollection.TechPosIDCopyTable.Add (oldTechPos.PosID, newPos.PosID);	
						}
					}
					//Baugruppen und Materialpositionen neu zuordnen
					foreach (MaterialZuordnung.BaugruppenPosition bgp in oldTechPos.BaugruppenCollection)
					{
						MaterialZuordnung.BaugruppenPosition nBgp = new MaterialZuordnung.BaugruppenPosition (
							newPos, 
							newPos.ParentTechnologieID, 
							bgp);
						// Assemblies are matched against variant assignments with the material
						// type ID. An optional assembly whose AddOn the variant has becomes
						// NonOptional, not OptionalAndSelected as a position would; any other
						// optional assembly becomes OptionalAndNonSelectedVariante.
						if (!variante.IsDefault)
						{
							ArtikelOptionsWert2 aow = VariantenFertigungsZuordnungCollection.VariantenFertigungZuordnungVorhanden(bgp.MatZuOrdnungID, FAPositionsTyp.Material.ID);
							if (nBgp.IsOptional)
							{
								if (aow != null && newTech.Variante.AddOnVorhanden(aow.AddOn))
									nBgp.OptionalSelected = OptionalSelected.NonOptional;
								else nBgp.OptionalSelected = OptionalSelected.OptionalAndNonSelectedVariante;
							}
						}
					}
					// Stores the assembly positions under the new position ID, passing fürAuftrag
					// on.
					newPos.BaugruppenCollection.Update (newPos.PosID, fürAuftrag);
					foreach (MaterialZuordnung.MaterialPosition matPos in oldTechPos.MaterialCollection)
					{
						MaterialZuordnung.MaterialPosition newMatPos = new MaterialZuordnung.MaterialPosition (
							newPos, 
							newPos.ParentTechnologieID, 
							matPos);
						// Same variant rule as for assemblies, using the material assignment ID of
						// the source material position.
						if (!variante.IsDefault)
						{
							ArtikelOptionsWert2 aow = VariantenFertigungsZuordnungCollection.VariantenFertigungZuordnungVorhanden(matPos.MatZuOrdnungID, FAPositionsTyp.Material.ID);
							if (newMatPos.IsOptional)
							{
								if (aow != null && newTech.Variante.AddOnVorhanden(aow.AddOn))
									newMatPos.OptionalSelected = OptionalSelected.NonOptional;
								else newMatPos.OptionalSelected = OptionalSelected.OptionalAndNonSelectedVariante;
							}
						}
						//auch die Artikelrabatte kopieren --> RabattSysteme!
						WaWi.Artikel.Rabatte.RabattCollection.ArtikelRabatteZuMaterialPositionKopieren (
							matPos.IsDirektArtikel ? 0 : newMatPos.VariantenID, //Direktartikel haben gar keine VariantenID.
							newMatPos.DirektArtikelBezeichnung,
							newPos.Arbeitsgang.Eigenleistung.EigenleistungID, 
							oldTechPos.Arbeitsgang.Eigenleistung.EigenleistungID);
					}
					newPos.MaterialCollection.Update (newPos.PosID);
					foreach(BedingungPosition bp in oldTechPos.BedingungCollection)
					{
						// Each source condition gets a copy in the new position's collection, and
						// the old-to-new pair is recorded so that links between conditions can be
						// mapped afterwards.
						BedingungPosition newBp = new BedingungPosition (bp, newPos.BedingungCollection, newPos.PosID);
						newCollection.BedingungIDsTable.Add (bp, newBp);
					}

					// Price inquiries are copied by position ID, since ID returns PosID.
					FremdleistungPreisanfrage.CopyTechposition(oldTechPos.ID, newPos.ID);

					return newPos;
				}
				catch
				{					
					// Rolls back and rethrows the same exception, so callers see the original
					// error.
					tw.Rollback();
					throw;
				}
			}
		}
		/// <summary>
		/// Einen (neuen) Text zu dieser Position ablegen
		/// </summary>
		/// <param name="copy"></param>
		public void SaveText (bool copy)
		{
			if (dbConn == null) dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				// Null texts are replaced by a single space before writing; this assignment also
				// changes the values in the row.
				if (Langtext == null) Langtext = " ";
				if (Kurztext == null) Kurztext = " ";
					// Inserts a TechPosText record for new positions or when copy is true,
					// otherwise updates the record found by PositionID.
					if (this.isnew || copy)
					{
						dbConn.InsertValues_ID ("TechPosText", 
							new Parameter ("aLangtext", Langtext),
							new Parameter ("aKurzText", Kurztext),
							new Parameter ("PositionID", this.PosID));
					}
					else
					{
						dbConn.UpdateValues ("TechPosText", "PositionID =" + PosID.ToString(),
							new Parameter ("aLangtext",Langtext),
							new Parameter ("aKurzText", Kurztext));
					}
					dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				// As in Delete, only the message of the original exception is passed on.
				throw new ApplicationException (ex.Message);
			}			
		}

		public override string ToString()
		{
			// Starts with "OPTIONAL, " only when IsOptional is true, then adds variable, fixed,
			// required and processing quantities; required and processing quantities stay empty
			// when they are null.
			string strRet = string.Empty;
			if (IsOptional) strRet += Sprachtools.Translate ("OPTIONAL") + ", ";
			// The format is "n" plus the configured number of decimals: a setting of 2 gives "n2",
			// so 1234.5 is shown with two decimals and group separators.
			strRet +=  Sprachtools.Translate ("variable Menge: " ) + MengeVar.ToString ("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) 
						+ "; " + Sprachtools.Translate ("fixe Menge") + ": " + MengeFix.ToString ("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
						+ "; " + Sprachtools.Translate ("ben. Menge: ") + (this.BenötigteMenge != null ? this.BenötigteMenge.ToString ("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) : string.Empty)
                        + "; " + Sprachtools.Translate("Ausbr.Menge: ") + (this.BearbeitungsMenge != null ? this.BearbeitungsMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) : string.Empty);
			// With in-house service a work step with an in-house part is needed; each time value
			// is added only when it is not null.
			if (this.CanEigenleistung)
			{
				strRet += "\n" + Sprachtools.Translate ("EIGENLEISTUNG") + ":\n";
				if (Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null) strRet += Sprachtools.Translate ("TS") + ": " + Arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString ("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; ";
				if (Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null) strRet += Sprachtools.Translate ("TMP-Masch: ") + Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.ToString ("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; ";
				if (Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn !=null) strRet += Sprachtools.Translate ("TWP-Lohn: ") + Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.ToString ("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			}
			if (this.CanFremdleistung && this.FLTechPos != null)
			{
				strRet += "\n" + Sprachtools.Translate("FREMDLEISTUNG") + ":\n";
				strRet += Sprachtools.Translate ("Nummer: ") + this.FLTechPos.ArtikelNummer + ", " + Sprachtools.Translate ("Bezeichnung: ") + this.FLTechPos.ArtikelBezeichnung ;
				// Bezeichnung 2 is added only when it is not blank after trimming, so it must not
				// be null here.
				if (!string.IsNullOrEmpty(this.FLTechPos.ArtikelBezeichnung2.Trim()))
				{
					strRet += ", " + Sprachtools.Translate("Bezeichnung 2: ") + this.FLTechPos.ArtikelBezeichnung2;
				}
				// The remark is converted to plain text and shown only when the result is not
				// empty.
				string bem = Converter.ConvertToTextIfNot(this.FLTechPos.ArtikelBemerkung);
				if (bem != string.Empty) 
					strRet += "\n" +  Sprachtools.Translate ("Bemerkung: ") + bem;
			}
			return strRet;
		}
		
		public int ID
		{
			get { return this.PosID; }
		}

		WindowsControlLibrary.Customizing.Record _customizing = null;
		public IData Data
		{
			get
			{
				// The customizing record for the Techposition table is created on first access and
				// then reused.
				if (_customizing == null) _customizing = new WindowsControlLibrary.Customizing.Record(this, Fenvito.Dal.Schema.Tables.Techposition);
				return _customizing;
			}
		}

        public static string GetPfad(int techposID)
        {
            string erg = string.Empty;
            // Joins the position to its technology by position ID; if no row is found, the result
            // stays empty.
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx (
                       "SELECT t.technologieid, t.atechnologienummer, tp.posnummer FROM technologie t " +
                       "JOIN Techposition tp ON tp.technologieid = t.technologieid " +
                       "AND tp.positionid = " + techposID.ToString ()))
            {
                if (reader.Read ())
                {
                    // Starts the path with "Tech. <number>, Pos. <position number>" and lets
                    // Technologie.GetPfad extend it through the ref parameter.
                    erg += Sprachtools.Translate ("Tech. ") + reader.GetString ("aTechnologienummer") + ", " + Sprachtools.Translate ("Pos. ") + reader.GetString ("posnummer");
                    Technologie.GetPfad (reader.GetInt32 ("technologieid"), ref erg);
                }
            }
            return erg;
        }

        /// <summary>
        /// Prüft ob eine Position KBS Material enthält.
        /// </summary>
        /// <returns></returns>
        public bool CheckTechPosaufKBS()
        {
            // Builds a new collection for this position instead of using the cached
            // MaterialCollection, and returns true at the first customer-supplied material.
            MaterialZuordnung.TechPosMaterialCollection mc = new MaterialZuordnung.TechPosMaterialCollection(this);
            foreach (MaterialZuordnung.MaterialPosition mp in mc)
            {
                if (mp.IsKundenbeistellung)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ersetzt den angegebenen Artikel in den Materialzuordnungen abgeschlossener Fertigungsaufträge durch einen Direktartikel.
        /// Wird der Artikel noch in einer Technologie, einer Baugruppe oder einem nicht abgeschlossenen
        /// Fertigungsauftrag verwendet, wird eine Ausnahme ausgelöst.
        /// </summary>
        /// <param name="basisartikelID">Artikel-ID</param>
        public static void MaterialAusAbgeschlossenenFAlöschen (int basisartikelID)
        {
            // Each check below aborts with one of these translated messages before anything is
            // changed.
            string zuneu = WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Artikel wird noch von nicht abgeschlossenen Fertigungsaufträgen verwendet.");
            string tech = WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Artikel wird noch in mindestens einer Technologie verwendet.");
            string bg = WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Artikel wird noch in mindestens einer Baugruppe verwendet.");

            // IDs of the material assignments to rewrite, added without duplicates.
            List<int> materialZuordnungen = new List<int>(); //es werden die techposmatzuordnungID's abgelegt
            // Technologies without a production order; they are followed upward to find where they
            // are embedded.
            List<BaugruppenTechnologieEntry> baugruppenTul = new List<BaugruppenTechnologieEntry>(); //enthält Technologie-ID + datumModifiziertAm

            //prüfen ob alle Tech.-Positionen von Tech.'s + Fertigungsaufträgen geändert werden können
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT t.technologieid,t.dateVeraendertAm,t.kopienummer,f.estatus,tpmz.techposmatzuordnungid " +
                "FROM techposmatzuordnung tpmz " +
                "JOIN technologie t ON tpmz.obertechnologieid = t.technologieid " +
                "LEFT JOIN fertigungsauftrag f ON f.technologieid = t.technologieid " +
                "WHERE tpmz.variantenid IN (SELECT variantenid FROM varianten WHERE basisartikelid = " + basisartikelID.ToString() + ") " +
                "ORDER BY tpmz.obertechnologieid"))
            {
                while (dr.Read())
                {
                    // A copy number of 0 aborts with the message about use in a technology.
                    if (dr.GetInt32("kopienummer") == 0) //=Baugruppe
                    {
                        throw new ApplicationException(tech);
                    }
                    // A linked production order that is not closed aborts the whole operation.
                    if (!dr.IsDBNull("estatus") && dr.GetInt32("estatus") != (int)(FertigungsauftragStatus.Abgeschlossen))
                    {
                        throw new ApplicationException(zuneu);
                    }

                    if (!materialZuordnungen.Contains(dr.GetInt32("techposmatzuordnungid"))) materialZuordnungen.Add(dr.GetInt32("techposmatzuordnungid"));

                    // Rows without a production order record their technology and change date for
                    // the upward walk.
                    if (dr.IsDBNull("estatus"))
                    {
                        BaugruppenTechnologieEntry bte = new BaugruppenTechnologieEntry(dr.GetInt32("technologieid"), dr.GetDateTime("dateVeraendertAm"));
                        baugruppenTul.Add(bte);
                    }
                }
            }

            // Returns without any update when no material assignment uses the article.
            if (materialZuordnungen.Count == 0) return;

            //Datensätze nicht löschen, sondern auf variantenid = 1 und bdirektartikel = 1 setzen
            string updateTP = "UPDATE techposmatzuordnung SET variantenid=1, bdirektartikel=1 WHERE techposmatzuordnungid IN(" + materialZuordnungen[0].ToString();
            string sqlupdate_FAPOS = "UPDATE fertigungsauftragsposition SET komponentenid = 1 WHERE etyp=6 AND techposmatid IN(" + materialZuordnungen[0].ToString();
            for (int i = 1; i < materialZuordnungen.Count; i++)
            {
                updateTP += "," + materialZuordnungen[i].ToString();
                sqlupdate_FAPOS += "," + materialZuordnungen[i].ToString();
            }
            updateTP += ")";
            sqlupdate_FAPOS += ")";

            const int maxIterations = 50;
            // Each round looks up where the current top technologies are embedded and moves every
            // entry found one level up, for at most 50 rounds.
            for (int counter = 0; counter < maxIterations && baugruppenTul.Count > 0; counter++)
            {
                bool ok = false;

                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT DISTINCT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid, f.estatus " +
                    "FROM techposmatzuordnung tpmz " +
                    "JOIN technologie t on t.technologieid = tpmz.obertechnologieid " +
                    "AND tpmz.technologieid IN " + LetzteEinbettendeTechnologien(baugruppenTul) + " " +
                    "LEFT JOIN fertigungsauftrag f ON f.technologieid = t.technologieid " +
                    "JOIN techposition tp on tpmz.techposid = tp.positionId " +
                    "ORDER BY tpmz.technologieid"))
                {
                    int i = 0;
                    // Merges reader rows, sorted by technologieid, with the entries, which must be
                    // sorted ascending by their last embedding technology.
                    while (dr.Read() && i < baugruppenTul.Count)
                    {
                        if (!dr.IsDBNull("estatus") && dr.GetInt32("estatus") != (int)(FertigungsauftragStatus.Abgeschlossen))
                        {
                            throw new ApplicationException(zuneu);
                        }

                        int techID = dr.GetInt32("technologieid");
                        // Entries whose technology has a lower ID than the current row have no
                        // embedding row and are dropped.
                        while (techID > baugruppenTul[i].LetzteEinbettendeTechnologie)
                        {
                            baugruppenTul.RemoveAt(i);
                            if (i >= baugruppenTul.Count) break;
                        }
                        if (i >= baugruppenTul.Count) break;
                        BaugruppenTechnologieEntry bte = baugruppenTul[i];
                        // On a match the embedding position is placed in front of the path, for
                        // example "Tech. T25, Pos. 3 / " plus the older path, and the entry moves
                        // up to the embedding technology.
                        if (techID >= bte.LetzteEinbettendeTechnologie)
                        {
                            string sqlPfad = WindowsControlLibrary.Globalization.Sprachtools.Translate("Tech. ") + dr.GetString("aTechnologienummer") + ", " +
                                WindowsControlLibrary.Globalization.Sprachtools.Translate("Pos. ") + dr.GetString("posnummer");
                            if (bte.Pfad == string.Empty) bte.Pfad = sqlPfad;
                            else bte.Pfad = sqlPfad + " / " + bte.Pfad;
                            bte.LetzteEinbettendeTechnologie = dr.GetInt32("obertechnologieid");
                            if (dr.GetInt32("kopienummer") == 0) //=Baugruppe
                            {
                                // Use inside an assembly aborts the operation.
                                throw new ApplicationException(bg);
                            }
                            i++;
                            ok = true;
                        }
                    }
                }
                {
                    // Stops when no entry moved up in this round or none is left; otherwise the
                    // entries are sorted again for the next merge.
                    if (!ok || baugruppenTul.Count == 0) break;
                    baugruppenTul.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
                }
            }

            //letzten Schritt durchführen
            User.Current.Datenbankverbindung.nonquery(updateTP);
            User.Current.Datenbankverbindung.nonquery(sqlupdate_FAPOS);
        }

        private static string LetzteEinbettendeTechnologien(List<BaugruppenTechnologieEntry> bgtes)
        {
            // Returns "(0)" for an empty list so the IN clause stays valid; otherwise, for
            // example, "(25,40)".
            if (bgtes == null || bgtes.Count == 0) return "(0)";
            string temp = "(" + bgtes[0].LetzteEinbettendeTechnologie.ToString();
            for (int i = 1; i < bgtes.Count; i++)
            {
                temp += "," + bgtes[i].LetzteEinbettendeTechnologie.ToString();
            }
            return temp + ")";
        }

        /// <summary>
        /// Links an old position ID and old condition ID to a new position ID, which stays 0 until
        /// it is set.
        /// </summary>
        public class BedingungIDZuordnung
        {
            public int alteTechPosID;
            public int neueTechPosID;
            public int altBedID;

            public BedingungIDZuordnung(int alteTechPosID, int altBedID)
            {
                this.alteTechPosID = alteTechPosID;
                this.altBedID = altBedID;
                this.neueTechPosID = 0;
            }
        }
    }
}
