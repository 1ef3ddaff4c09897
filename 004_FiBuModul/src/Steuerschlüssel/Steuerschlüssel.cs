using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using Stammdaten.Orte;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;

namespace FiBuModul.Steuerschlüssel
{
	/// <summary>
	/// Klasse für Steuerschlüssel.
	/// </summary>
	public class Steuerschlüssel : DatabaseLibrary.Base.IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Standard-Konstruktor für einen neuen Steuerschlüssel
		/// </summary>
		public Steuerschlüssel() { }

		/// <summary>
		/// Konstruktor für einen neuen Steuerschlüssel
		/// </summary>
		/// <param name="User">Aktueller Benutzer</param>
		public Steuerschlüssel(User User)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			// A new key always starts as a stored placeholder row. Reject removes that row again
			// while IsNew is true.
			InsertNew();
		}

		/// <summary>
		/// Kopiert alle Werte des übergebenen Steuerschlüssels als neuen Steuerschlüssel.
		/// </summary>
		/// <param name="AktSteuerschlüssel">Zu kopierender Steuerschlüssel</param>
		public Steuerschlüssel(Steuerschlüssel AktSteuerschlüssel)
		{
			// This constructor creates a new database row and keeps only the field values of the
			// template. It never reuses the template's ID.
			user = AktSteuerschlüssel.user;
			dbConn = AktSteuerschlüssel.dbConn;
			Bezeichnung = AktSteuerschlüssel.Bezeichnung;
			Beschreibung = AktSteuerschlüssel.Beschreibung;
			Steuersatz = AktSteuerschlüssel.Steuersatz;
			Schlüsselart = AktSteuerschlüssel.Schlüsselart;
			Berechnungsbasis = AktSteuerschlüssel.Berechnungsbasis;
			MinBetrag = AktSteuerschlüssel.MinBetrag;
			MinBetragsFaktor = AktSteuerschlüssel.MinBetragsFaktor;
			MaxBetrag = AktSteuerschlüssel.MaxBetrag;
			DatevID = AktSteuerschlüssel.DatevID;
			OrtID = AktSteuerschlüssel.OrtID;
			Ortsbezeichnung = AktSteuerschlüssel.Ortsbezeichnung;
			Erlöskonto = AktSteuerschlüssel.Erlöskonto;
			MwStKonto = AktSteuerschlüssel.MwStKonto;
			MwStNFKonto = AktSteuerschlüssel.MwStNFKonto;
			SkontoKonto = AktSteuerschlüssel.SkontoKonto;
			Kostenkonto = AktSteuerschlüssel.Kostenkonto;
			VstKonto = AktSteuerschlüssel.VstKonto;
			VerkaufsKonto = AktSteuerschlüssel.VerkaufsKonto;
			EinkaufsKonto = AktSteuerschlüssel.EinkaufsKonto;
			Befreiungskonto = AktSteuerschlüssel.Befreiungskonto;
			// Cost centre, cost unit and accounts go through the property setters. The setters
			// copy the template's objects and their IDs together.
			Kostenstelle = AktSteuerschlüssel.Kostenstelle;
			Kostenträger = AktSteuerschlüssel.Kostenträger;
			skrNummer = AktSteuerschlüssel.SKRNummer;
			// InsertNew must run first, because it supplies stSchlID and the number counter. Only
			// after that can the free number below be assigned.
			InsertNew();
			// The free numbers come from the template's key type and SKR. Example: taken VAT
			// numbers 1, 2 and 5 make 3 the first candidate.
			List<int> freieNummern = AktSteuerschlüssel.FreieNummernSuchen();
			// If the range has no free number left, the list is empty and indexing it throws; the
			// row InsertNew made is deleted again.
			try {
				StSchlNr = freieNummern[0];
			} catch {
				Delete();
				throw;
			}
		}

		/// <summary>
		/// Konstruktor für einen bestehenden Steuerschlüssel
		/// </summary>
		/// <param name="User">Aktueller Benutzer</param>
		/// <param name="StSchlID">ID des Schlüssels</param>
		public Steuerschlüssel(User User, int StSchlID)
		{
			user = User;
			dbConn = user.Datenbankverbindung;

			stSchlID = StSchlID;

			// The number is appended to the SQL text directly, so stSchlID must already be an int
			// key. A missing row throws instead of giving an empty object.
			string query = "SELECT s.*, o.aOrt FROM steuerschluessel s LEFT JOIN ort o ON o.OrtID = s.OrtID WHERE " +
			        "s.SteuerschluesselID=" + stSchlID;
			using (IDataReaderEx reader = dbConn.getResultReaderEx(query)) {
				if (!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Steuerschlüssel für die ID={0} existiert nicht!", stSchlID));

				schlNr = reader.GetInt32("Nummer");

				bezeichnung = reader.GetString("aBezeichnung");
				beschreibung = reader.GetNullsafeString("aBeschreibung");
				steuersatz = reader.GetDecimal("fpSteuersatz");
				minBetrag = reader.GetDecimal("fpMinBetrag");
				minBetragsFaktor = reader.GetDecimal("fpMinBetragsFaktor");
				maxBetrag = reader.GetDecimal("fpMaxBetrag");
				schlüsselart = SchlüsselArt.GetByID(reader.GetInt32("eSchluesselart"));
				berechnungsbasis = Berechnungsbasis.GetByID(reader.GetNullsafeInt("eBerechnungsbasis"));

				erlöskontoID = reader.GetNullsafeInt("Erloeskonto");
				mwStKontoID = reader.GetNullsafeInt("MwStKonto");
				mwStNFKontoID = reader.GetNullsafeInt("MwStNFKonto");
				kostenkontoID = reader.GetNullsafeInt("KostenKonto");
				vstKontoID = reader.GetNullsafeInt("VStKonto");
				skontoKontoID = reader.GetNullsafeInt("SkontoKonto");
				verkaufsKontoID = reader.GetNullsafeInt("SteuerVerkaufskonto");
				einkaufsKontoID = reader.GetNullsafeInt("SteuerEinkaufskonto");
				befreiungsKontoID = reader.GetNullsafeInt("Befreiungskonto");

				datevID = reader.GetNullsafeInt("Datev");
				ortID = reader.GetNullsafeInt("OrtID");
				ortsbezeichnung = reader.GetNullsafeString("aOrt");
				// A missing or non-numeric NummerOriginal still produces an object here.
				// StSchlNrOriginal then reports -1.
				stSchlNrOriginal = new LaufendeNummer(reader["NummerOriginal"].ToString());
				kostenstelleID = reader.GetNullsafeInt("KostenstelleID");
				kostenträgerID = reader.GetNullsafeInt("KostentraegerID");
				skrNummer = reader.GetInt32("SKRNummer");
				// The table stores an "active" flag, and this object keeps its inverse as the
				// lock.
				sperre = !reader.GetBoolean("bAktiv");
			}
		}

		#region Properties

		/// <summary>
		/// Gibt den Null-Steuerschlüssel für den aktuellen SKR aus.
		/// </summary>
		public static Steuerschlüssel NullSchlüssel
		{
			get
			{
				// The cached null key belongs to one SKR. When the configured SKR changes, the
				// next read reloads it.
				int tempSKR = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID;
				// The key is loaded only when User.Current exists. Without a user, whatever was
				// cached before is returned, possibly null.
				if (User.Current != null && nullSchlüsselSKR != tempSKR)
				{
					try
					{
						nullSchlüssel = NullSteuerschlüsselLaden(User.Current);
						// The SKR is recorded only after a successful load. After a failure the
						// SKR stays unchanged, so the next access tries again.
						nullSchlüsselSKR = tempSKR;
					}
					catch
					{
						// A failed load returns null rather than throwing. Callers that read
						// NullSchlüssel.ID must allow for that.
						nullSchlüssel = null;
					}
				}
				return nullSchlüssel;
			}
		}

		/// <summary>
		/// Gibt die betreffende Kategorie für die hoheitlich gelieferte Ware aus.
		/// </summary>
		/// <value>
		/// Die Quellensteuerschlüsselkategorie die dem Basisartikel zugeordnet wurde.
		/// </value>
		public QuellenSteuerschlüsselKategorie Quellenkategorie
		{
			get { return quellenkategorie; }
			set { quellenkategorie = value; }
		}

		/// <summary>
		/// Diese Eigenschaft hält das Kostenstelle-Objekt für den Steuerschlüssel. 
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public Kostenstelle.Kostenstelle Kostenstelle
		{
			get
			{
				if (kostenstelle == null
				        && DatensatzToolkit.IsValidID(kostenstelleID)) {
					kostenstelle = new Kostenstelle.Kostenstelle(user, kostenstelleID);
				}
				return kostenstelle;
			}
			set
			{
				// Setting null stores ID 0, which counts as "no cost centre" and prevents a lazy
				// reload.
				kostenstelleID = (value == null ? 0 : value.ID);
				kostenstelle = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Kostenträger ("Kostenstelle") für den Steuerschlüssel. 
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public Kostenstelle.Kostenstelle Kostenträger
		{
			get
			{
				if (kostenträger == null
				        && DatensatzToolkit.IsValidID(kostenträgerID)) {
					// The cost unit uses the same Kostenstelle type as the cost centre and is
					// loaded by its own ID.
					kostenträger = new Kostenstelle.Kostenstelle(user, kostenträgerID);
				}
				return kostenträger;
			}
			set
			{
				kostenträgerID = (value == null ? 0 : value.ID);
				kostenträger = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für die Mehrwertsteuerbefreiung.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface Befreiungskonto
		{
			get
			{
				if (befreiungsKonto == null
				    && DatensatzToolkit.IsValidID(befreiungsKontoID)) {
					// Accounts load lazily on first read. A missing object with a valid ID is
					// created once and then reused.
					befreiungsKonto = new SachKonto(befreiungsKontoID);
				}
				return befreiungsKonto;
			}
			set
			{
				befreiungsKontoID = (value == null ? 0 : value.ID);
				befreiungsKonto = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für den Einkauf.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface EinkaufsKonto
		{
			get
			{
				if (einkaufsKonto == null
				    && DatensatzToolkit.IsValidID(einkaufsKontoID)) {
					einkaufsKonto = new SachKonto(einkaufsKontoID);
				}
				return einkaufsKonto;
			}
			set
			{
				einkaufsKontoID = (value == null ? 0 : value.ID);
				einkaufsKonto = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für den Erlös.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface Erlöskonto
		{
			get
			{
				if (erlöskonto == null
				        && DatensatzToolkit.IsValidID(erlöskontoID)) {
					erlöskonto = new SachKonto(erlöskontoID);
				}
				return erlöskonto;
			}
			set
			{
				erlöskontoID = (value == null ? 0 : value.ID);
				erlöskonto = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für die Kosten.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface Kostenkonto
		{
			get
			{
				if (kostenkonto == null
				        && DatensatzToolkit.IsValidID(kostenkontoID)) {
					kostenkonto = new SachKonto(kostenkontoID);
				}
				return kostenkonto;
			}
			set
			{
				kostenkontoID = (value == null ? 0 : value.ID);
				kostenkonto = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für die Umsatzsteuer.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface MwStKonto
		{
			get
			{
				if (mwStKonto == null
				    && DatensatzToolkit.IsValidID(mwStKontoID)) {
					mwStKonto = new SachKonto(mwStKontoID);
				}
				return mwStKonto;
			}
			set
			{
				mwStKontoID = (value == null ? 0 : value.ID);
				mwStKonto = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für die Umsatzsteuer ohne Vorsteuerabzug.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface MwStNFKonto
		{
			get
			{
				if (mwStNFKonto == null
				    && DatensatzToolkit.IsValidID(mwStNFKontoID)) {
					mwStNFKonto = new SachKonto(mwStNFKontoID);
				}
				return mwStNFKonto;
			}
			set
			{
				mwStNFKontoID = (value == null ? 0 : value.ID);
				mwStNFKonto = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für den Skonto.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface SkontoKonto
		{
			get
			{
				if (skontoKonto == null
				        && DatensatzToolkit.IsValidID(skontoKontoID)) {
					skontoKonto = new SachKonto(skontoKontoID);
				}
				return skontoKonto;
			}
			set
			{
				skontoKontoID = (value == null ? 0 : value.ID);
				skontoKonto = value;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für den Verkauf.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface VerkaufsKonto
		{
			get
			{
				if (verkaufsKonto == null
				        && DatensatzToolkit.IsValidID(verkaufsKontoID)) {
					verkaufsKonto = new SachKonto(verkaufsKontoID);
				}
				return verkaufsKonto;
			}
			set
			{
				verkaufsKontoID = (value == null ? 0 : value.ID);
				verkaufsKonto = value;
			}
		}

		/// <summary>
		/// liefert das Verkaufskonto für den Steuerschlüssel in Abhängigkeit von der Steuerbefreiung des Mandanten.
		/// </summary>
		public IKontoInterface VerkaufsKontozumBuchen
		{
			get
			{
				IKontoInterface retvalue = null;

				// Only the three withholding-tax types pick an account. Every other type returns
				// null.
				if (Schlüsselart.ID == SchlüsselArt.QuellensteuerGewinn.ID) {
					// The exemption account is used only if the client is exempt for this tax and
					// the key has one. Otherwise the sales account is used.
					if (user.Mandant.QStGewinnBefreit && Befreiungskonto != null) {
						retvalue = Befreiungskonto;
					} else {
						retvalue = VerkaufsKonto;
					}
				} else if (Schlüsselart.ID == SchlüsselArt.QuellensteuerMwSt.ID) {
					if (user.Mandant.QStMwStBefreit && Befreiungskonto != null) {
						retvalue = Befreiungskonto;
					} else {
						retvalue = VerkaufsKonto;
					}
				} else if (Schlüsselart.ID == SchlüsselArt.QuellensteuerGwSt.ID) {
					if (user.Mandant.QStGwStBefreit && Befreiungskonto != null) {
						retvalue = Befreiungskonto;
					} else {
						retvalue = VerkaufsKonto;
					}
				}

				return retvalue;
			}
		}

		/// <summary>
		/// Diese Eigenschaft hält das Sachkonto-Objekt für die Vorsteuer.
		/// Wird dieses gesetzt, wird auch die entsprechende ID gesetzt. Wird die ID 
		/// gesetzt geht diese Änderung aber im Objekt verloren.
		/// </summary>
		public IKontoInterface VstKonto
		{
			get
			{
				if (vstKonto == null
				        && DatensatzToolkit.IsValidID(vstKontoID)) {
					vstKonto = new SachKonto(vstKontoID);
				}
				return vstKonto;
			}
			set
			{
				vstKontoID = (value == null ? 0 : value.ID);
				vstKonto = value;
			}
		}

		/// <summary>
		/// Berechnungsbasis
		/// siehe stammdaten.xml
		/// </summary>
		public Berechnungsbasis Berechnungsbasis
		{
			get { return berechnungsbasis; }
			set { berechnungsbasis = value; }
		}

		/// <summary>
		/// Die Schlüsselart des Steuerschlüssels
		/// </summary>
		public SchlüsselArt Schlüsselart
		{
			get { return schlüsselart; }
			set { schlüsselart = value; }
		}

		/// <summary>
		/// Bestimmt ob die Datenbankdaten gecached werden sollen.
		/// </summary>
		public static bool CacheDataFromDB
		{
			get { return dictCacheStSchl != null; }
			set
			{
				// Turning caching off discards every cached key. Turning it on again starts from
				// empty.
				if ((!value) && (dictCacheStSchl != null)) { dictCacheStSchl = null; return; }
				if ((value) && (dictCacheStSchl == null)) { dictCacheStSchl = new ZDictionary<int, Steuerschlüssel>(); }
			}
		}

		/// <summary>
		/// gibt an ob es eine Folgebuchung ist
		/// </summary>
		public bool Folgebuchung
		{
			get
			{
				bool retvalue = false;
				// The follow-up flag comes from the revenue account for VAT and from the cost
				// account for input tax. Other types always return false.
				if (Schlüsselart == SchlüsselArt.Mehrwertsteuer) {
					// The cast assumes the account is a SachKonto, which the lazy getter creates.
					if (Erlöskonto != null && ((SachKonto)Erlöskonto).Folgebuchung)
					{ retvalue = true; }
				} else if (Schlüsselart == SchlüsselArt.Vorsteuer) {
					if (Kostenkonto != null && ((SachKonto)Kostenkonto).Folgebuchung)
					{ retvalue = true; }
				}
				return retvalue;
			}
		}

		/// <summary>
		/// Zeigt ob der Steuerschlüssel in der Datenbank bisher noch nicht angelegt (true) oder
		/// ob dieser bereits angelegt wurde (false)
		/// </summary>
		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		/// <summary>
		/// gibt an ob der gewählte SChlüssel ein Quellensteuerschlüssel ist
		/// </summary>
		public bool IstQuellensteuerschlüssel
		{
			get
			{
				// These three types are the withholding-tax keys. Number checks and account checks
				// branch on this set.
				return schlüsselart == SchlüsselArt.QuellensteuerGewinn || schlüsselart == SchlüsselArt.QuellensteuerGwSt ||
					schlüsselart == SchlüsselArt.QuellensteuerMwSt;
			}
		}

		/// <summary>
		/// Zeigt ob der Steuerschlüssel in der Datenbank bisher nicht verändert wurde (false) bzw. verändert wurde (true)
		/// </summary>
		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}

		/// <summary>
		/// Sperre der Id im Datensatz
		/// </summary>
		public bool Sperre
		{
			get { return sperre; }
			set { sperre = value; }
		}

		/// <summary>
		/// wird eingesetzt, wenn Steuerschlüssel nur gültig sind für Nachkommastellen größer als 2:
		/// 	z. B. 0,0,2585 €
		/// </summary>
		public decimal MaxBetrag
		{
			get { return maxBetrag; }
			set { maxBetrag = value; }
		}

		/// <summary>
		/// wird eingesetzt, wenn Steuerschlüssel nur gültig sind für Nachkommastellen größer als 2:
		/// 	z. B. 0,0,2585 €
		/// </summary>
		public decimal MinBetrag
		{
			get { return minBetrag; }
			set { minBetrag = value; }
		}

		/// <summary>
		/// wird eingesetzt, wenn Steuerschlüssel nur gültig sind für Nachkommastellen größer als 2:
		/// 	z. B. 0,0,2585 €
		/// </summary>
		public decimal MinBetragsFaktor
		{
			get { return minBetragsFaktor; }
			set { minBetragsFaktor = value; }
		}

		/// <summary>
		/// Der Steuersatz in Prozent
		/// </summary>
		public decimal Steuersatz
		{
			get { return steuersatz; }
			set { steuersatz = value; }
		}

		/// <summary>
		/// der DATEV-Steuerschlüssel
		/// siehe stammdaten.xml
		/// </summary>
		public int DatevID
		{
			get { return datevID; }
			set { datevID = value; }
		}

		/// <summary>
		/// Der Steuerschlüssel-Primärschlüssel
		/// </summary>
		public int ID
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return stSchlID; }
		}

		/// <summary>
		/// die eindeutige ID des zu diesem Steuerschlüssel gehörenden Ortes
		/// </summary>
		public int OrtID
		{
			get { return ortID; }
			set
			{
				ortID = value;
				if (DatensatzToolkit.IsValidID(ortID))
				{
					// Setting a valid place also loads its name, so OrtID and Ortsbezeichnung stay
					// in step.
					ortsbezeichnung = new Ort(ortID).Ortsname;
				}
			}
		}

		/// <summary>
		/// die Nummer des betreffenden SKR in der DB
		/// </summary>
		public int SKRNummer
		{
			get
			{
				// 0 means "not yet set". The SKR currently configured is taken on first read and
				// then kept.
				if (skrNummer == 0)
				{
					skrNummer = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID;
				}
				return skrNummer;
			}
		}

		/// <summary>
		/// Steuerschlüssel-Nummer
		/// </summary>
		public int StSchlNr
		{
			get
			{
				// The lazy query runs only when the number is still 0 and the key is not the null
				// key. Number 0 is a valid stored value for the null key.
				if (schlNr == 0 && stSchlID != NullSchlüssel.ID)
				{
					try
					{
						object o = User.Current.Datenbankverbindung.getScalar(
							"SELECT Nummer FROM steuerschluessel WHERE SteuerschluesselID=" + stSchlID);
						if (o != null)
							schlNr = Convert.ToInt32(o);
					}
					catch (Exception ex)
					{
						throw new ApplicationException(Sprachtools.Translate("Die Nummer des Steuerschlüssels für die ID={0} konnte nicht geladen werden!", stSchlID), ex);
					}
				}
				return schlNr;
			}
			set { schlNr = value; }
		}

		/// <summary>
		/// Ursprünglicher Steuerschlüssel, falls importierte Anpassungen erstellt werden
		/// </summary>
		public int StSchlNrOriginal
		{
			get
			{
				try
				{
					// Returns -1 when there is no original number. The same holds when the stored
					// text is not a plain integer.
					return stSchlNrOriginal != null
					    ? Int32.Parse(stSchlNrOriginal.Nummer)
					    : -1;
				}
				catch (FormatException)
				{
					// Wenn bis hierher gekommen, dann Laufende Nummer hat NICHT anzupassende Nummer .. deswegen -1
					return -1;
				}
			}
			set { stSchlNrOriginal = new LaufendeNummer(value.ToString()); }
		}

		/// <summary>
		/// Beschreibung des Steuerschlüssels
		/// </summary>
		public string Beschreibung
		{
			get { return beschreibung; }
			set { beschreibung = value; }
		}

		/// <summary>
		/// Bezeichnung des Steuerschlüssels
		/// </summary>
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		/// <summary>
		/// Name des Ortes für den gilt dieser Steuerschlüssel
		/// </summary>
		public string Ortsbezeichnung
		{
			get { return ortsbezeichnung; }
			set { ortsbezeichnung = value; }
		}

		/// <summary>
		/// prüft den Steuerschlüssel ob er bereits vorhanden ist
		/// Fehler: bei neuen Steuerschlüsseln und neu angelegter SKR-Datei wird nach -1 gesucht. 
		/// Alle Steuerschlüssel überschreiben sich untereinander. 
		/// </summary>
		/// <returns>
		/// 	<c>true</c> wenn Steuerschlüssel bereits vorhanden ist sonst <c>false</c>
		/// </returns>
		public bool Vorhanden
		{
			get
			{
				// Existence is checked by number, SKR and key type together. The same number can
				// exist under another type or SKR.
				return dbConn.getScalar("SELECT Nummer FROM steuerschluessel " +
				                        "WHERE Nummer=" + StSchlNr +
				                        " AND SKRNummer=" + SKRNummer +
				                        " AND eSchluesselart =" + schlüsselart.ID) != null;
			}
		}

		#endregion

		#region Methoden

		/// <summary>
		/// validiert das übergebene Konto für die Systemkonten des Steuerschlüssels
		/// </summary>
		/// <param name="Konto"></param>
		public void AbweichendesKontoValidieren(IKontoInterface Konto) {
			// A null account, an account without a key, or an account with key number 0 is
			// rejected before any type checks.
			if (Konto == null || Konto.Steuerschlüssel == null || Konto.Steuerschlüssel.StSchlNr == 0)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Konten mit Nullschlüssel sind für diesen Steuerschlüssel nicht zulässig."));
			// A VAT key accepts only VAT accounts and an input-tax key only input-tax accounts.
			// Other key types get no function check.
			if (Schlüsselart == SchlüsselArt.Mehrwertsteuer && Konto.Funktion != KontoFunktion.Mehrwertst)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Für diesen Schlüssel sind nur Mehrwertsteuerkonten zulässig."));
			if (Schlüsselart == SchlüsselArt.Vorsteuer && Konto.Funktion != KontoFunktion.Vorst)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Für diesen Schlüssel sind nur Vorsteuerkonten zulässig."));
		}

		/// <summary>
		/// Löscht einen Steuerschlüssel in der Datenbank
		/// </summary>
		public void Delete()
		{
			try
			{
				// Accounts that point to this key are switched to the null key in the same
				// transaction as the delete. The key is never removed while accounts still
				// reference it.
				dbConn.BeginTransaction();
				// This needs NullSchlüssel to be loaded. Its ID is written into the accounts.
				dbConn.nonquery("UPDATE sachkonto SET StSchl=" + NullSchlüssel.ID + " WHERE StSchl=" + stSchlID);
				dbConn.nonquery("DELETE FROM steuerschluessel WHERE SteuerschluesselID=" + stSchlID);
				dbConn.Commit();
			}
			catch (ZephirConstraintException ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(
					Sprachtools.Translate("Der Steuerschlüssel kann nicht gelöscht werden, da er bereits verwendet wird."), ex);
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// gibt die optimalen, sortierten freien Nummern für den Steuerschlüssel aus
		/// </summary>
		/// <returns></returns>
		public List<int> FreieNummernSuchen()
		{
			int kleinste;
			int groesste;
			List<int> IDliste = new List<int>();

			// Number ranges: VAT 1..MwStMax, input tax VStMin..VStMax, all other types 1..VStMax.
			if (schlüsselart == SchlüsselArt.Mehrwertsteuer)
			{
				kleinste = 1;
				groesste = MwStMax;
			}
			else if (schlüsselart == SchlüsselArt.Vorsteuer)
			{
				kleinste = VStMin;
				groesste = VStMax;
			}
			else
			{
				kleinste = 1;
				groesste = VStMax;
			}

			// The type filter applies only to withholding-tax keys. For the other types, every key
			// in the range and SKR counts as taken.
			List<int> vorhandeneIDs = dbConn.getSingleColumn_Int32("SELECT Nummer FROM steuerschluessel " +
			                                                       "WHERE Nummer>=" +
			                                                       kleinste +
			                                                       " AND Nummer<=" +
			                                                       groesste +
			                                                       " AND SKRNummer=" +
			                                                       SKRNummer +
			                                                       ((IstQuellensteuerschlüssel) ? " AND eSchluesselart =" + schlüsselart.ID : "") +
			                                                       " ORDER BY Nummer");
			// i walks the sorted existing numbers while zaehler walks the range. Every value
			// skipped before the next existing number is free. Example: existing 1, 2, 5 in 1..499
			// gives 3, 4, 6, 7 and so on.
			int i = 0;
			int zaehler;

			for (zaehler = kleinste; zaehler <= groesste && i < vorhandeneIDs.Count; zaehler++)
			{
				// The inner loop assumes vorhandeneIDs is sorted ascending, which the ORDER BY
				// guarantees. Duplicates advance i without adding anything.
				while (zaehler < vorhandeneIDs[i])
				{
					IDliste.Add(zaehler);
					zaehler++;
				}
				i++;
			}

			// Once all existing numbers are used up, every remaining value from zaehler upward is
			// free.
			for (; zaehler <= groesste; zaehler++)
			{
				IDliste.Add(zaehler);
			}

			return IDliste;
		}

		/// <summary>
		/// gibt die nächste freie Nummer rückwärts für die de Schlüsselart Vor- oder Mehrwertsteuer aus
		/// </summary>
		/// <param name="Typ"></param>
		/// <returns></returns>
		public int GetFreiNummerBackwards(int Typ) {
			// This finds the highest number above the range start whose predecessor is missing, that
			// is the start of the top block. It returns the number just below it. Example: taken
			// 1..10 and 20..25 gives 19.
			object erg = User.Current.Datenbankverbindung.getScalar(
				"SELECT t1.Nummer FROM steuerschluessel AS t1 " +
				" LEFT JOIN Steuerschluessel t2 ON t2.Nummer=t1.Nummer-1 " +
				"WHERE t1.Nummer>" + (Typ == SchlüsselArt.Mehrwertsteuer.ID ? 1 : VStMin) +
				" AND t1.eSchluesselart=" + Typ +
				" AND t2.Nummer IS NULL AND t1.SKRNummer=" + SKRNummer +
				" ORDER BY t1.nummer DESC LIMIT 1");
			// With no match the result is -1. Callers must treat that as "no number found".
			return (erg == null ? 0 : Convert.ToInt32(erg)) - 1;
		}

		/// <summary>
		/// Fügt einen neuen Steuerschlüssel in die Datenbank ein
		/// </summary>
		public void InsertNew()
		{
			try
			{
				dbConn.BeginTransaction();

				// The row is written at once as a null key named "Nullschlüssel" with rate 0. The
				// caller must later overwrite it with Save.
				modified = true;
				// The number is taken from the shared counter for "Mehrwertsteuer", so numbers
				// stay unique in the Nummer column.
				stSchlNr = new FreieLaufendeNummer("Mehrwertsteuer", "steuerschluessel", "Nummer");
				stSchlID = dbConn.InsertValues_ID("steuerschluessel",
					new Parameter("Nummer", stSchlNr.Nummer),
					new Parameter("NummerOriginal", null),
					new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel),
					new Parameter("aBezeichnung", "Nullschlüssel"),
					new Parameter("fpSteuersatz", 0),
					new Parameter("Kostenkonto", null),
					new Parameter("Erloeskonto", null),
					new Parameter("MwStkonto", null),
					new Parameter("Vstkonto", null),
					new Parameter("Skontokonto", null),
					new Parameter("MwStNFkonto", null),
					new Parameter("KostenstelleID", null),
					new Parameter("KostentraegerID", null),
					new Parameter("DATEV", null),
					new Parameter("SKRNummer", SKRNummer));
				// Writing through the property syncs schlNr with the reserved counter value.
				// StSchlNr getters then return it without a database query.
				StSchlNr = (int)stSchlNr.Nummer;
				dbConn.Commit();

				// isNew is set only after the commit, so a failed insert never marks the object as
				// new.
				isNew = true;
			}
			catch (ZephirDuplicateEntryException) {
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate(
					"Achtung! Die Steuerschlüsselnummer ist bereits vergeben."
					+ " Bitte wählen Sie eine andere Nummer."));
			}
			catch (Exception ex) {
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// prüft ob dem Steuerschlüssel dasselbe Konto für verschiedene Zwecke zugeordnet ist
		/// </summary>
		/// <returns><c>true</c> wenn ein Konto doppelt zugeordnet ist, sonst <c>false</c></returns>
		public bool KontoNummerCheck()
		{
			// Only the account pairs of the key's own type are compared. A missing account never
			// counts as a duplicate.
			if (schlüsselart == SchlüsselArt.Mehrwertsteuer)
			{
				return MwStKonto != null && Erlöskonto != null && MwStKonto.ID == Erlöskonto.ID;
			}
			if (schlüsselart == SchlüsselArt.Vorsteuer)
			{
				return Kostenkonto != null && VstKonto != null && Kostenkonto.ID == VstKonto.ID;
			}
			if (IstQuellensteuerschlüssel)
			{
				// For withholding-tax keys, any two of sales, purchase and exemption account with
				// the same ID count as a duplicate.
				return (VerkaufsKonto != null && EinkaufsKonto != null && VerkaufsKonto.ID == EinkaufsKonto.ID)
				    || (VerkaufsKonto != null && Befreiungskonto != null && VerkaufsKonto.ID == Befreiungskonto.ID)
				    || (EinkaufsKonto != null && Befreiungskonto != null && EinkaufsKonto.ID == Befreiungskonto.ID);
			}
			return false;
		}

		/// <summary>
		/// Mehrwert bzw. Vorsteuerschlüssel überschreiben oder das Originalkonto wiederherstellen
		/// </summary>
        /// <param name="Konto">Zu verwendendes Konto</param>
		public void KontoÜberschreiben(IKontoInterface Konto) {
			// Validation comes first, so an invalid account never replaces the current one.
			AbweichendesKontoValidieren(Konto);

			// Every type other than VAT writes the cost account, including input tax and
			// withholding-tax types.
			if (Schlüsselart == SchlüsselArt.Mehrwertsteuer)
				Erlöskonto = Konto;
			else
				Kostenkonto = Konto;
		}

		/// <summary>Undo changes</summary>
		public void Reject() {
			// A new key already has a database row from InsertNew, so undoing it means deleting
			// that row.
			if (isNew)
				Delete();
			modified = false;
		}

		/// <summary>
		/// Speichert den Steuerschlüssel in die Datenbank
		/// </summary>
		public void Save()
		{
			try
			{
				// Problem mit der Nummerngenerierung im Nullschlüssel .. deswegen per Hardcode 0 
				if (StSchlNr == 0) {
					throw new ZephirIllegalOperationException(
						Sprachtools.Translate("Der Steuerschlüssel '0' ist schreibgeschützt und kann nicht gespeichert werden."));
				}
				// SchlüsselCheck also sets schlüsselart from the number range as a side effect.
				// For any key except withholding-tax ones, the stored type therefore always
				// follows the number.
				if (!IstQuellensteuerschlüssel && schlüsselart != SchlüsselCheck())
				{
					throw new ZephirIllegalOperationException(
						Sprachtools.Translate("Die Schlüsselnummer passt nicht zur Schlüsselart."));
				}

				// A place belongs only to trade-tax withholding keys. Every other type is saved
				// with no place.
				if (Schlüsselart.ID != SchlüsselArt.QuellensteuerGwSt.ID) {
					// OrtID 0 is not a valid ID, so the setter keeps the name. The name is cleared
					// on the next line.
					OrtID = 0;
					Ortsbezeichnung = "";
				}

				dbConn.UpdateValues("steuerschluessel", "SteuerschluesselID = " + stSchlID,
					new Parameter("Nummer", StSchlNr),
					new Parameter("NummerOriginal", (stSchlNrOriginal != null && !String.IsNullOrEmpty(stSchlNrOriginal.Nummer)
						? stSchlNrOriginal : null)),
					new Parameter("eSchluesselart", Schlüsselart),
					new Parameter("eBerechnungsbasis", Berechnungsbasis),
					new Parameter("aBezeichnung", Bezeichnung),
					new Parameter("aBeschreibung", DB_Connection.NullsafeString(Beschreibung)),
					new Parameter("fpSteuersatz", Steuersatz),
					new Parameter("fpMaxBetrag", MaxBetrag),
					new Parameter("fpMinBetrag", MinBetrag),
					new Parameter("fpMinBetragsFaktor", MinBetragsFaktor),
					new Parameter("Kostenkonto", Kostenkonto),
					new Parameter("Erloeskonto", Erlöskonto),
					new Parameter("MwStkonto", MwStKonto),
					new Parameter("Vstkonto", VstKonto),
					new Parameter("Skontokonto", SkontoKonto),
					new Parameter("MwStNFkonto", MwStNFKonto),
					new Parameter("SteuerVerkaufskonto", VerkaufsKonto),
					new Parameter("SteuerEinkaufskonto", EinkaufsKonto),
					new Parameter("Befreiungskonto", Befreiungskonto),
					new Parameter("KostenstelleID", Kostenstelle),
					new Parameter("KostentraegerID", Kostenträger),
					new Parameter("DATEV", DB_Connection.NullsafeInt(DatevID)),
					new Parameter("OrtID", DB_Connection.NullsafeInt(OrtID)),
					new Parameter("SKRNummer", skrNummer),
					new Parameter("bAktiv", !sperre)
          );
				// The counter is saved only after the row update succeeds, so a failed update does
				// not consume the number.
				if (stSchlNr != null) stSchlNr.Save();
			}
			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Achtung die Steuerschlüsselnummer ist bereits vergeben. Bitte wählen Sie eine andere Nummer."));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// ermittelt die Schlüsselart anhand der Steuerschlüssel-Nummer
		/// </summary>
		/// <returns></returns>
		public SchlüsselArt SchlüsselCheck()
		{
			int tempStSchlNr = StSchlNr;
			// Ranges: 1..499 is VAT and 500..999 is input tax. Everything else, including 0,
			// negatives and numbers above 999, counts as null key. Example: 520 gives input tax.
			if (tempStSchlNr >= MwStMin && tempStSchlNr <= MwStMax)
			{
				schlüsselart = SchlüsselArt.Mehrwertsteuer;
			}
			else if (tempStSchlNr >= VStMin && tempStSchlNr <= VStMax)
			{
				schlüsselart = SchlüsselArt.Vorsteuer;
			}
			else
			{
				schlüsselart = SchlüsselArt.NullSchlüssel;
			}
			return schlüsselart;
		}

		///<summary>
		///Setzt den Modified-Status aufgrund von Änderungen beim Steuerschlüssel auf modified
		///</summary>
		public void SetModified()
		{
			modified = true;
		}

		///<summary>
		///Überschreibt die ToString-Methode
		///</summary>
		public override string ToString()
		{
			return StSchlNr.ToString();
		}

		/// <summary>
		/// Löscht die Zuordnung des Artikels von der Quellensteuer
		/// </summary>
		/// <param name="QStID">Eindeutiger Primärschlüssel des Quellensteuerschluessels</param>
		/// <param name="BasisArtikelID">Eindeutiger Primärschlüssel des Basisartikels</param>
		public static void ArtikelzuordnungLöschen(int QStID, int BasisArtikelID)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			try
			{
				db.BeginTransaction();
				// Only the one assignment of this key to this article is removed.
				db.nonquery("DELETE FROM qstartikelzuordnung WHERE QStID = " + QStID + " AND BasisArtikelID = " + BasisArtikelID);
				db.Commit();
			}
			catch (Exception ex)
			{
				db.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Zuordnen der Quellenkategorie aufgetreten.") + "\r\n\r\n" + ex.Message);
			}
		}

		/// <summary>
		/// Erzeugt eine Zuordnung zwischen dem <see cref="QuellenSteuerschlüsselKategorie"/> und dem Basisartikel
		/// </summary>
		/// <param name="QStID">Eindeutiger Primärschlüssel des Quellensteuerschluessels</param>
		/// <param name="BasisArtikelID">Eindeutiger Primärschlüssel des Basisartikels</param>
		public static void ArtikelzuordnungSpeichern(int QStID, int BasisArtikelID)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			try
			{
				db.BeginTransaction();
				// A second insert of the same pair is handled by the table's constraints and
				// surfaces as the wrapped error.
				db.InsertValues("qstartikelzuordnung", new Parameter("QStID", QStID),
				                                       new Parameter("BasisArtikelID", BasisArtikelID));
				db.Commit();
			}
			catch (Exception ex)
			{
				db.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Zuordnen der Quellenkategorie aufgetreten.") + "\r\n\r\n" + ex.Message);
			}
		}

		/// <param name="SchlüsselID"></param>
		/// <param name="StSatz"></param>
		/// <returns></returns>
		public static Steuerschlüssel CreateImportSchlüssel(int SchlüsselID, decimal StSatz) {
			Steuerschlüssel temp = null;
			try {
				// Steuerschlüssel laden
				Steuerschlüssel schlüssel = new Steuerschlüssel(User.Current, SchlüsselID);
				// neuen Steuerschlüssel erzeugen
				temp = new Steuerschlüssel(schlüssel);
				temp.Bezeichnung = "Importschlüssel " + schlüssel.Steuersatz + "% aus Originalschlüssel " + schlüssel.StSchlNr;
				// The import key takes the number just below the top number block of the
				// original's type, which keeps it clear of regular forward numbering.
				temp.StSchlNr = schlüssel.GetFreiNummerBackwards((int)schlüssel.Schlüsselart);
				// The original number is kept so the import key can be traced back to its source.
				temp.StSchlNrOriginal = schlüssel.StSchlNr;
				temp.Steuersatz = StSatz;
				temp.Save();
				return temp;
			} catch (Exception e) {
				if (temp != null)
					temp.Reject();
				throw new ApplicationException(Sprachtools.Translate("Importschlüssel konnte nicht erzeugt werden!"), e);
			}
		}

		/// <summary>
		/// Klonen des aktuelle Steuerschlüssels
		/// </summary>
		/// <param name="AktSteuerschlüssel">Kopiervorlage</param>
		/// <returns></returns>
		public static Steuerschlüssel Clone(Steuerschlüssel AktSteuerschlüssel) {
			// The clone keeps ID, number counter and original number, so saving it updates the
			// same row. It is marked neither new nor modified.
			return new Steuerschlüssel {
				user = AktSteuerschlüssel.user,
				dbConn = AktSteuerschlüssel.dbConn,
				Bezeichnung = AktSteuerschlüssel.Bezeichnung,
				Beschreibung = AktSteuerschlüssel.Beschreibung,
				Steuersatz = AktSteuerschlüssel.Steuersatz,
				Schlüsselart = AktSteuerschlüssel.Schlüsselart,
				Berechnungsbasis = AktSteuerschlüssel.Berechnungsbasis,
				MinBetrag = AktSteuerschlüssel.MinBetrag,
				MinBetragsFaktor = AktSteuerschlüssel.MinBetragsFaktor,
				MaxBetrag = AktSteuerschlüssel.MaxBetrag,
				DatevID = AktSteuerschlüssel.DatevID,
				OrtID = AktSteuerschlüssel.OrtID,
				Ortsbezeichnung = AktSteuerschlüssel.Ortsbezeichnung,
				erlöskontoID = AktSteuerschlüssel.erlöskontoID,
				mwStKontoID = AktSteuerschlüssel.mwStKontoID,
				mwStNFKontoID = AktSteuerschlüssel.mwStNFKontoID,
				skontoKontoID = AktSteuerschlüssel.skontoKontoID,
				kostenkontoID = AktSteuerschlüssel.kostenkontoID,
				vstKontoID = AktSteuerschlüssel.vstKontoID,
				verkaufsKontoID = AktSteuerschlüssel.verkaufsKontoID,
				einkaufsKontoID = AktSteuerschlüssel.einkaufsKontoID,
				befreiungsKontoID = AktSteuerschlüssel.befreiungsKontoID,
				befreiungsKonto = AktSteuerschlüssel.befreiungsKonto,
				kostenstelleID = AktSteuerschlüssel.kostenstelleID,
				kostenträgerID = AktSteuerschlüssel.kostenträgerID,
				stSchlNr = AktSteuerschlüssel.stSchlNr,
				stSchlID = AktSteuerschlüssel.stSchlID,
				stSchlNrOriginal = AktSteuerschlüssel.stSchlNrOriginal,
				skrNummer = AktSteuerschlüssel.SKRNummer,
				sperre = AktSteuerschlüssel.sperre,
				isNew = false,
				modified = false
			};
		}

		/// <summary>
		/// gibt den Steuerschlüssel der Standardschlüsselparameter-Klasse aus
		/// </summary>
		/// <param name="User">aktueller Benutzer</param>
		/// <returns>ISteuerschlüssel - Standardsteuerschlüsselobjekt für Einkauf</returns>
		public static Steuerschlüssel GetStandardSchlüsselEK(User User) {
			try {
				Steuerschlüssel temp = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter(User).SteuerschlüsselEinkauf;
				// A locked default key is rejected here and never returned to the booking.
				if (temp.Sperre) {
					throw new ApplicationException(
						Sprachtools.Translate("Der Steuerschlüssel Einkauf in der FiBu-Einrichtung ist gesperrt!"));
				}
				return temp;
			} catch (ApplicationException ex) { throw ex; }
		}

		/// <summary>
		/// gibt den Steuerschlüssel der Standardschlüsselparameter-Klasse aus
		/// </summary>
		/// <param name="User">aktueller Benutzer</param>
		/// <returns>ISteuerschlüssel - Standardsteuerschlüsselobjekt für Verkauf</returns>
		public static Steuerschlüssel GetStandardSchlüsselVK(User User) {
			try {
				Steuerschlüssel temp = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter(User).SteuerschlüsselVerkauf;
				if (temp.Sperre) {
					throw new ApplicationException(
						Sprachtools.Translate("Der Steuerschlüssel Verkauf in der FiBu-Einrichtung ist gesperrt!"));
				}
				return temp;
			} catch (ApplicationException ex) { throw ex; }
		}

		/// <summary>
		/// l;dt ein Steuerschüsselspeicherobjekt oder verwendet das Cache
		/// </summary>
		/// <param name="ID"></param>
		/// <returns>Steuerschüssel</returns>
		public static Steuerschlüssel LoadSpeicherobjekt(int ID) {
			// Without caching, every call reads the database.
			if (!CacheDataFromDB) {
				return new Steuerschlüssel(User.Current, ID);
			} else {
				// A key not cached yet is expected to come back as null from this lookup.
				var temp = dictCacheStSchl[ID];
				if (temp == null) {
					temp = new Steuerschlüssel(User.Current, ID);
					// The first loaded instance goes into the cache as is and is returned
					// directly. Later calls get clones.
					if (!dictCacheStSchl.ContainsKey(ID)) { dictCacheStSchl.Add(ID, temp); }
					return temp;
				} else {
					// A clone keeps the cached instance apart from edits. Most accounts are copied
					// as IDs and reload lazily on first access.
					return Clone(temp);
				}
			}
		}

		/// <summary>
		/// l;dt den Null-Steuerschlüssel für den eingestellten SKR
		/// </summary>
		/// <param name="User"></param>
		/// <returns></returns>
		static Steuerschlüssel NullSteuerschlüsselLaden(User User) {
			var result = User.Datenbankverbindung.getScalar("SELECT s.SteuerschluesselID FROM steuerschluessel s " +
				"JOIN fibuparameter fb ON s.SKRNummer=fb.eSKR AND fb.FiBuParameterID=1 " +
				"WHERE Nummer=0");
			// With no such key, the ID -1 is loaded, and the constructor throws if that row does
			// not exist.
			return result == null ? new Steuerschlüssel(User, -1) : new Steuerschlüssel(User, Convert.ToInt32(result));
		}

		/// <summary>
		/// lädt eine Quellensteuerzuordnung für einen bestimmten Artikel.
		/// </summary>
		/// <param name="BasisartikelID">ID des Basisartikels aus der Mandantendatenbank</param>
		/// <returns>Quellensteuerschlüsselzuordnung für den gegebenen Basisartikel</returns>
		public static List<Steuerschlüssel> QuellensteuerschlüsselLadenArtikel(int BasisartikelID) {
			DB_Connection db = User.Current.Datenbankverbindung;
			List<Steuerschlüssel> result = new List<Steuerschlüssel>();
			try {
				string query;
				query = query = "SELECT ss.SteuerschluesselID FROM steuerschluessel ss " +
				                          "JOIN qstartikelzuordnung qka " +
				                          "ON qka.QStID = ss.SteuerschluesselID " +
				                          "WHERE qka.BasisArtikelID = " + BasisartikelID;
				using (IDataReaderEx reader = db.getResultReaderEx(query)) {
					while (reader.Read()) {
						// Each assigned key is loaded on its own with a separate query.
						Steuerschlüssel temp = new Steuerschlüssel(User.Current, reader.GetInt32("SteuerschluesselID"));
						result.Add(temp);
					}
				}
			} catch (Exception) {
				throw new ApplicationException(
					Sprachtools.Translate("Fehler beim Laden des Steuerschlüssels ist aufgetreten."));
			}
			return result;
		}

		/// <summary>
		/// gibt den gesuchten Steuerschlüssel zurück, ist er nicht definiert wird null zurückgegeben
		/// </summary>
		/// <param name="Steuersatz">gesuchter Steuersatz</param>
		/// <param name="Verkauf">gibt an ob ein Verkaufsschlüssel gesucht wird</param>
		/// <returns></returns>
		public static Steuerschlüssel SteuerschlüsselSuchenNachSteuersatz(decimal Steuersatz, bool Verkauf) {
			var tempSKR = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID;
			// Only the first key with this rate in the current SKR is used. eSchluesselart 1 or 2
			// is chosen by Verkauf.
			var result = User.Current.Datenbankverbindung.getScalar("SELECT s.SteuerschluesselID FROM steuerschluessel s " +
				"WHERE SKRNummer = " + tempSKR + " AND eSchluesselart = " + (Verkauf ? "1" : "2") + " " +
				"AND fpSteuersatz = " + DbTools.ValueToDBValue(Steuersatz) + " LIMIT 1");
			// No match returns null here, unlike SteuerschlüsselLaden.
			return result == null ? null : new Steuerschlüssel(User.Current, Convert.ToInt32(result));
		}

		/// <summary>
		/// Lädt i.d.R. einen Steuerschlüssel aus der Tabelle "Steuerschlüssel". Wenn die Schlüsselnummer nicht
		/// gefunden werden kann, wird ein Objekt für die ID -1 geladen, bei Nummer=0
		/// der Null-Steuerschlüssel.
		/// </summary>
		/// <param name="User">Aktueller Benutzer</param>
		/// <param name="Nummer">Schlüsselnummer</param>
		/// <returns></returns>
		public static Steuerschlüssel SteuerschlüsselLaden(User User, int Nummer) {
			var result = User.Datenbankverbindung.getScalar("SELECT s.SteuerschluesselID FROM steuerschluessel s " +
				"JOIN fibuparameter fb ON s.SKRNummer=fb.eSKR AND fb.FiBuParameterID=1 " +
				"WHERE Nummer=" + Nummer);
			// An unknown number falls back to loading ID -1 and does not return null.
			if (result == null)
				return new Steuerschlüssel(User, -1);
			// Number 0 returns the shared cached NullSchlüssel instance. Changes to it affect
			// every user of that instance.
			return Nummer != 0 ? new Steuerschlüssel(User, Convert.ToInt32(result)) : NullSchlüssel;
		}

		/// <summary>
		/// lädt einen Steuerschlüssel anhand der übergebenen Nummer und Schlüsselart.
		/// Bei Nummer=0 wird der Null-Steuerschlüssel zurückgegeben.
		/// </summary>
		/// <param name="User">Benutzerobjekt</param>
		/// <param name="Nummer">eindeutige Nummer aus ISteuerschlüssel</param>
		/// <param name="Art">gibt an welche Art der Schlüssel ist</param>
		/// <returns>ISteuerschlüssel - Steuerschlüsselobjekt</returns>
		public static Steuerschlüssel SteuerschlüsselLaden(User User, int Nummer, SchlüsselArt Art) {
			string query = "SELECT s.SteuerschluesselID FROM steuerschluessel s " +
				"JOIN fibuparameter fb ON s.SKRNummer=fb.eSKR AND fb.FiBuParameterID=1" +
				" AND s.eSchluesselart =" + Art.ID + " WHERE Nummer=" + Nummer;
			var result = User.Datenbankverbindung.getScalar(query);
			if (result == null)
				return new Steuerschlüssel(User, -1);
			return Nummer != 0 ? new Steuerschlüssel(User, Convert.ToInt32(result)) : NullSchlüssel;
		}

		#endregion

		#region Membervariablen

		/// <summary>
		/// Datenbankverbindung des Benutzers
		/// </summary>
		DB_Connection dbConn;

		/// <summary>
		/// aktueller Benutzer
		/// </summary>
		User user;

		/// <summary>
		/// laufende Nummer des Steuerschlüssels
		/// </summary>
		FreieLaufendeNummer stSchlNr;

		/// <summary>
		/// Konto für Gutschriften steuerbefreiter Geschäfte
		/// </summary>
		IKontoInterface befreiungsKonto;
		int befreiungsKontoID;

		/// <summary>
		/// ist der Steuerschlüssel nur im aktuellen Kontext zu bearbeiten oder steht er für aller anlegenden Mandanten und
		/// kann nicht bearbeitet werden
		/// </summary>
		bool sperre;

		/// <summary>
		/// wird eingesetzt, wenn Steuerschlüssel nur gültig sind für Nachkommastellen größer als 2:
		/// 	z. B. 0,0,2585 €
		/// </summary>
		decimal maxBetrag;

		/// <summary>
		/// wird eingesetzt, wenn Steuerschlüssel nur gültig sind für Nachkommastellen größer als 2:
		/// 	z. B. 0,0,2585 €
		/// </summary>
		decimal minBetrag;

		/// <summary>
		/// wird eingesetzt, wenn Steuerschlüssel nur gültig sind für Nachkommastellen größer als 2:
		/// 	z. B. 0,0,2585 €
		/// </summary>
		decimal minBetragsFaktor;

		/// <summary>
		/// der DATEV-Steuerschlüssel
		/// siehe stammdaten.xml
		/// </summary>
		int datevID;

		/// <summary>
		/// Beschreibung des Steuerschlüssels
		/// </summary>
		string beschreibung;

		/// <summary>
		/// Bezeichnung des Steuerschlüssels
		/// </summary>
		string bezeichnung;

		/// <summary>
		/// Berechnungsbasis
		/// siehe stammdaten.xml
		/// </summary>
		Berechnungsbasis berechnungsbasis;

		/// <summary>
		/// Sachkonto für den Umsatzerlös
		/// </summary>
		IKontoInterface erlöskonto;

		/// <summary>
		/// die eindeutige ID des Sachkontos für den Umsatzerlös
		/// </summary>
		int erlöskontoID;

		/// <summary>
		/// Sachkonto für den Einkaufskonto
		/// </summary>
		IKontoInterface einkaufsKonto;

		/// <summary>
		/// die eindeutige ID des Sachkontos für den Einkauf
		/// </summary>
		int einkaufsKontoID;

		/// <summary>
		/// Zeigt an ob der Steuerschlüssel in der Datenbank bisher noch nicht angelegt (true) oder
		/// ob dieser bereits angelegt wurde (false)
		/// </summary>
		bool isNew;

		/// <summary>
		/// Sachkonto für den Kosten
		/// </summary>
		IKontoInterface kostenkonto;

		/// <summary>
		/// Kostenstelle für den Steuerschlüssel
		/// </summary>
		FiBuModul.Kostenstelle.Kostenstelle kostenstelle;

		/// <summary>
		/// die eindeutige ID des Kostenkontos
		/// </summary>
		int kostenkontoID;

		/// <summary>
		/// Kostenträger für den Steuerschlüssel
		/// </summary>
		FiBuModul.Kostenstelle.Kostenstelle kostenträger;

		/// <summary>
		/// Zeigt an ob der Steuerschlüssel in der Datenbank bisher nicht verändert wurde (false) bzw. verändert wurde (true)
		/// </summary>
		bool modified;

		/// <summary>
		/// Die größte Steuerschlüssel-Nummer
		/// </summary>
		public const int Max = 999;

		/// <summary>
		/// Die kleinste Steuerschlüssel-Nummer
		/// </summary>
		public const int Min = 1;

		/// <summary>
		/// Die maximal im SKR45Mwst classe vorkommende USt Tabellennummer für Mehrwertsteuer-Sachkonten
		/// </summary>
		public const int MwStMax = 499;

		/// <summary>
		/// Die minimal im SKR45Mwst class vorkommende USt Tabellennummer für Mehrwertsteuer-Sachkonten
		/// </summary>
		public const int MwStMin = 1;

		/// <summary>
		/// Sachkonto für den Umsatzsteuer
		/// </summary>
		IKontoInterface mwStKonto;

		/// <summary>
		/// die eindeutige ID des Umsatzsteuersachkontos
		/// </summary>
		int mwStKontoID;

		/// <summary>
		/// Sachkonto für den Umsatzsteuer ohne Vorsteuerabzug
		/// </summary>
		IKontoInterface mwStNFKonto;

		/// <summary>
		/// die eindeutige ID des Umsatzsteuersachkontos ohne Vorsteuerabzug
		/// </summary>
		int mwStNFKontoID;

		/// <summary>
		/// die eindeutige ID des zu diesem Steuerschlüssel gehörenden Ortes
		/// </summary>
		int ortID;

		/// <summary>
		/// Ortsname des zu diesem Steuerschlüssel gehörenden Ortes
		/// </summary>
		string ortsbezeichnung;

		/// <summary>
		/// Steuerschlüssel-ID im Steuerschlüssel-Tabelle
		/// tabelle: steuerschluessel
		/// feld: SteuerschluesselID
		/// </summary>
		int stSchlID;

		/// <summary>
		/// Steuerschlüssel-Nummer
		/// </summary>
		int schlNr;

		/// <summary>
		/// Ursprünglicher Steuerschlüsseln
		/// </summary>
		LaufendeNummer stSchlNrOriginal;

		/// <summary>
		/// aktuelle Mandantendateinummer des SKR
		/// </summary>
		int skrNummer;

		/// <summary>
		/// Sachkonto für den Skonto
		/// </summary>
		IKontoInterface skontoKonto;

		/// <summary>
		/// die eindeutige ID des Sachkontos für Skonto
		/// </summary>
		int skontoKontoID;

		/// <summary>
		/// Der Steuersatz in Prozent
		/// </summary>
		decimal steuersatz;

		/// <summary>
		/// Die Schlüsselart des Steuerschlüssels
		/// </summary>
		SchlüsselArt schlüsselart;

		/// <summary>
		/// Sachkonto für den Verkauf
		/// </summary>
		IKontoInterface verkaufsKonto;

		/// <summary>
		/// Die eindeutige ID des Verkaufssachkontos
		/// </summary>
		int verkaufsKontoID;

		/// <summary>
		/// Die minimal im SKR45Mwst classe vorkommende USt Tabellennummer für Vorsteuer-Sachkonten
		/// </summary>
		public const int VStMin = 500;

		/// <summary>
		/// Die maximal im SKR45Mwst classe vorkommende USt Tabellennummer für Vorsteuer-Sachkonten
		/// </summary>
		public const int VStMax = 999;

		/// <summary>
		/// Sachkonto für die Vorsteuer
		/// </summary>
		IKontoInterface vstKonto;

		/// <summary>
		/// die eindeutige ID des Vorsteuersachkontos
		/// </summary>
		int vstKontoID;

		/// <summary>
		/// Kategorie für die hoheitlich gelieferte Ware
		/// </summary>
		QuellenSteuerschlüsselKategorie quellenkategorie;

		/// <summary>
		/// The initial -1 differs from the 0 the setters store for null. Both mean "not assigned".
		/// </summary>
		int kostenstelleID = -1;
		int kostenträgerID = -1;

		#endregion

		#region Mitglieder

		static Steuerschlüssel nullSchlüssel = null;
		static ZDictionary<int, Steuerschlüssel> dictCacheStSchl = null;
		/// <summary>
		/// -1 means no null key has been loaded yet, so the first access always loads.
		/// </summary>
		static int nullSchlüsselSKR = -1;

		public static int NullSchlüsselNummer = 0;

		#endregion

	}
}
