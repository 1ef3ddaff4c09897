/*
 * Holds one row of the EigenleistungRessZuO table, which links an Eigenleistung to a resource
 * together with its cost rates, its roles (Einrichter/Bearbeiter), a resource count and a
 * scheduling flag bit. Instances come from the constructors or from the static Load helper, which
 * fills them from query rows. Save inserts or updates depending on isnew, and Delete and
 * UpdateKosten address the row by zuordnungID. Each writing method runs inside a transaction on
 * dbConn, which is taken from the current user's connection at construction, and rolls back on
 * error. The resource, connection, role and Arbeitsgang fields are marked NonSerialized, so a
 * deserialized copy has them null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Repräsentiert die Eigenleistung im Sinne von "eine Ressource in einem Arbeitsgang"
	/// </summary>
	[Serializable]
	public class EigenleistungRessourcen
	{
		#region statics

        /// <summary>
        /// Bit flag inside eattrib. When it is set, the resource is excluded from scheduling.
        /// BeimTerminierenBerücksichtigen reads and writes only this bit and leaves any other bits
        /// of eattrib unchanged.
        /// </summary>
        const int NICHT_TERMINIEREN = 1;	// zeigt in eAttrib an, ob die Ressource beim Terminieren berücksichtigt werden soll
		
		#endregion
		#region Eigenschaften
		
		public string KurzText
		{
			get { return kurztext; }
			set { kurztext = value; }
		}

        public int AnzahlRessourcen
        {
            get { return anzahlRessourcen; }
            // Validation depends on Ressource.StrukturTyp, so Ressource must be assigned before
            // this setter is used. Pools accept 1 up to the member count: a pool with 3 members
            // accepts 1 to 3, and 4 throws. Tools accept any positive count.
            set 
            {
                // prüfen, ob es sich um einen Pool handelt
                if (Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool
                    || Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
                {
                    if (value > 0)
                    {
                        // The cast to PoolBase is only reached for the two pool structure types,
                        // which is where the member count is available.
                        if (value <= ((PPS.Ressourcen.Pool.PoolBase)Ressource).AnzahlMember)
                        {
                            anzahlRessourcen = value;
                        }
                        else
                        {
                            throw new ApplicationException(Sprachtools.Translate("Die Anzahl der benötigten Ressourcen des Pools übersteigt die Menge seiner Mitglieder."));
                        }
                    }
                    else
                    {
                        throw new ApplicationException(Sprachtools.Translate("Mindestens eine Ressource des Pools muss verwendet werden."));
                    }
                }
                else if (Ressource.StrukturTyp == StrukturTyp.Werkzeuge)
                {
                    if (value > 0)
                    {
                        anzahlRessourcen = value;
                    }
                    else
                    {
                       throw new ApplicationException(Sprachtools.Translate("Die Fachzahl darf nicht kleiner oder gleich 0 sein."));
                    }
                }
                else
                {
                    // For every other structure type the passed value is ignored, so setting 5
                    // stores 1.
                    anzahlRessourcen = 1;
                }

            }
        }

		public bool Einrichter
		{
			get { return einrichter; }
			set { einrichter = value; }
		}

		public bool Bearbeiter
		{
			get { return bearbeiter; }
			set { bearbeiter = value; }
		}

		public decimal KostenTSminLohn
		{
			get { return kostenTSminLohn; }
			set { kostenTSminLohn = value; }
		}

		public decimal KostenTSminMasch
		{
			get { return kostenTSminMasch; }
			set { kostenTSminMasch = value; }
		}

		public decimal KostenTAmin
		{
			get { return kostenTAmin; }
			set { kostenTAmin = value; }
		}

		public decimal KostenFix
		{
			get { return kostenFix; }
			set { kostenFix = value; }
		}

		public PPS.Ressourcen.IRessourcenInterface Ressource
		{
			get { return ressource; }
			set { ressource = value; }
		}

		public bool BeimTerminierenBerücksichtigen
		{
			// True when the bit is clear. For example, eattrib 3 has bit 1 set and returns false,
			// while eattrib 2 returns true.
			get { return !((this.eattrib & NICHT_TERMINIEREN) == NICHT_TERMINIEREN); }
			set 
			{ 
				// Toggles only bit 1. For example, eattrib 2 set to false becomes 3, and setting
				// it back to true returns it to 2.
				if (!value) this.eattrib |= NICHT_TERMINIEREN;	// setze Attrib auf "nicht berücksichtigen"
				else this.eattrib &= ~NICHT_TERMINIEREN;		// reset Attrib auf "berücksichtigen"
			}
		}

        public int EigenleistungID
        {
            get { return eigenleistungID; }
            set { eigenleistungID = value; }
        }

        public Ressourcen.Werkzeug.Verwendungsart Verwendungsart
        {
            get { return verwendungsart; }
            set { verwendungsart = value; }
        }
		
        #endregion
		#region private Member

		private string kurztext = "";
        private int anzahlRessourcen = 1;
        private Ressourcen.Werkzeug.Verwendungsart verwendungsart = Ressourcen.Werkzeug.Verwendungsart.Ohne;

        [NonSerialized]
		private PPS.Ressourcen.IRessourcenInterface ressource;
		/// <summary>
		/// Primary key of the assignment row. It stays 0 until Load reads it or an insert in Save
		/// returns it, and Delete, UpdateKosten and the update branch of Save all address the row
		/// through it.
		/// </summary>
		private int zuordnungID;
		private int eigenleistungID;
		private int ressourcenHeaderID;
		[NonSerialized]
		private DB_Connection dbConn;
		/// <summary>
		/// Bit field stored as eAttrib; bit 1 is NICHT_TERMINIEREN.
		/// </summary>
		public Int16 eattrib;

        /// <summary>
        /// Decides between insert and update in Save. Load and a successful Save clear it.
        /// </summary>
        public bool isnew;
        [NonSerialized]
        public RessourcenRolle ArbeitskraftRolle;
        public bool IsTeam;

        [NonSerialized]
        private Arbeitsgang aktArbeitsgang;
        private decimal kostenTSminLohn;
        private decimal kostenTSminMasch;
        private decimal kostenTAmin;
        private decimal kostenFix;
        /// <summary>
        /// Copied by Copy, but Load and Save do not read or write it.
        /// </summary>
        public decimal FaktorVKP;
        private bool einrichter;
        private bool bearbeiter;
		
		#endregion
		#region	Konstruktor / Destruktor

		/// <summary>
		/// Creates an unsaved assignment for the given Eigenleistung. Because isnew is true, the
		/// first Save inserts a row.
		/// </summary>
		public EigenleistungRessourcen(Arbeitsgang aktArbeitsgang, int eigenleistungID)
		{
			dbConn = User.Current.Datenbankverbindung;
			this.eigenleistungID = eigenleistungID;
			this.isnew = true;
			this.aktArbeitsgang = aktArbeitsgang;
		}

		public EigenleistungRessourcen(Int32 eigenleisungsZuoID, Arbeitsgang aktArbeitsgang)
		{
			this.dbConn = User.Current.Datenbankverbindung;

			// Passes this instance as ctor, so Load fills it from the first matching row. If no
			// row matches, Load throws "Zuordnung nicht gefunden!".
			Load("SELECT * FROM eigenleistungresszuo WHERE EigenLeistZuOID=" + eigenleisungsZuoID.ToString(), aktArbeitsgang, this);
		}

        /// <summary>
        /// Used by Load in list mode, with no Arbeitsgang and no IDs set until Load assigns them.
        /// </summary>
        private EigenleistungRessourcen()
        {
            dbConn = User.Current.Datenbankverbindung;
        }
		#endregion
		#region Laden
		/// <summary>
		/// Works in two modes. With ctor null, it creates one instance per row and returns all of
		/// them, or an empty list if there are none. With ctor given, it fills that instance from
		/// the first row and returns at once, and throws if there is no row. The reader is disposed
		/// on both paths by the using block.
		/// </summary>
		private static List<EigenleistungRessourcen> Load(string query, Arbeitsgang ag, EigenleistungRessourcen ctor)
		{
			List<EigenleistungRessourcen> list = new List<EigenleistungRessourcen>();
			
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
                while (reader.Read())
                {
					EigenleistungRessourcen E = ctor == null ? new EigenleistungRessourcen() : ctor;
					list.Add(E);
                    E.eigenleistungID = reader.GetInt32("eigenleistungID");
                    E.zuordnungID = reader.GetInt32("EigenLeistZuoID");
                    E.kurztext = reader.GetString("akurzText");
                    E.ressourcenHeaderID = reader.GetInt32("RessourcenHeaderID");
                    E.kostenTSminLohn = reader.GetDecimal("fpKostenTSLohn");
                    E.kostenTSminMasch = reader.GetDecimal("fpKostenTSMasch");
                    E.kostenTAmin = reader.GetDecimal("fpKostenTA");
                    E.kostenFix = reader.GetDecimal("fpKostenFix");
                    E.einrichter = reader.GetBoolean("bEinrichter");
                    E.bearbeiter = reader.GetBoolean("bBearbeiter");
                    E.eattrib = reader.GetInt16("eAttrib");
                    E.verwendungsart = Ressourcen.Werkzeug.Verwendungsart.GetByID(reader.GetInt16("eVerwendungsart"));
                    // The resource object is rebuilt through the factory from the header ID, while
                    // ressourcenHeaderID keeps the raw ID.
                    E.ressource = PPS.Ressourcen.RessourcenFactory.CreateRessource(reader.GetInt32("RessourcenHeaderID"));
                    // Written to the field rather than through AnzahlRessourcen, so stored counts
                    // bypass the pool and tool checks.
                    E.anzahlRessourcen = reader.GetInt32("AnzahlRessourcen");
                    E.aktArbeitsgang = ag;
                    E.isnew = false;
					
					// wenn ein Ctor existiert, wird nur eine Ressource erwartet also die erste hier => DONE!
					if (ctor != null)
						return list;
                }

				if (ctor != null)
					throw new ApplicationException(Sprachtools.Translate("Zuordnung nicht gefunden!"));
				
				return list;
			}
		}


        /// <summary>
        /// Lädt die Ressourcen-Zuordnungen einer Eigenleistung
        /// </summary>
        public static List<EigenleistungRessourcen> LadeNachArbeitsgang(Arbeitsgang ag, int eigenleistungID)
        {
            // Returns every assignment row of the given Eigenleistung, each bound to ag.
            return Load("SELECT * FROM eigenleistungresszuo WHERE eigenleistungID=" + eigenleistungID.ToString(), ag, null);
        }
		#endregion
		#region Löschen
		/// <summary>
		/// Löscht eine Zuordnung zwischen Eigenleistung und Ressource
		/// </summary>
		public void Delete()
		{
			// dbConn is NonSerialized, so an instance restored by deserialization reaches this
			// check with no connection.
			if (dbConn == null)
				throw new ApplicationException(Sprachtools.Translate("Keine DB_Verbindung!"));

			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from EigenLeistungRessZuO where EigenLeistZuoID =" + zuordnungID.ToString());
				dbConn.Commit();
			}
			catch(ApplicationException ex)
			{
				dbConn.Rollback();
				// Only ApplicationException is caught here; the original message is appended to
				// the translated text.
				throw new ApplicationException(Sprachtools.Translate("Die Zuordnung konnte nicht gelöscht werden!{0}",
					ex.Message));
			}
		}
		#endregion
		#region INSERT/UPDATE

		/// <summary>
		/// Builds the column parameters and then either inserts the row, storing the generated key
		/// in zuordnungID, or updates it by that key. isnew is cleared only after the commit, so a
		/// failed insert is attempted again as an insert.
		/// </summary>
		public void Save()
		{
			try
			{
                dbConn.BeginTransaction();

				ArrayList values = new ArrayList();
                values.Add(new Parameter("EigenleistungID", eigenleistungID));
                // Requires ressource to be set; otherwise the resulting exception is caught below
                // and reported as the generic failure.
                values.Add(new Parameter("RessourcenheaderID", ressource.RessourcenHeaderID));
                values.Add(new Parameter("fpKostenTSLohn", kostenTSminLohn));
                values.Add(new Parameter("fpKostenTSMasch", kostenTSminMasch));
                values.Add(new Parameter("fpKostenTA", kostenTAmin));
                values.Add(new Parameter("fpKostenFix", kostenFix));
                values.Add(new Parameter("bEinrichter", this.Einrichter));
                values.Add(new Parameter("bBearbeiter", this.Bearbeiter));
                values.Add(new Parameter("AnzahlRessourcen", anzahlRessourcen));
                values.Add(new Parameter("aKurztext", kurztext));
                values.Add(new Parameter("eAttrib", eattrib));
                values.Add(new Parameter("eVerwendungsart", verwendungsart));

				Parameter[] pArray = new Parameter[values.Count];
				values.CopyTo(pArray);

				if(this.isnew)
					zuordnungID = dbConn.InsertValues_ID("EigenleistungRessZUO", pArray);
				else
					dbConn.UpdateValues("EigenleistungRessZUO", "EigenleistZuoID = " + this.zuordnungID, pArray);

		        
				dbConn.Commit();
				this.isnew = false;
			}

			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Ressource konnte nicht hinzugefügt werden sie existiert bereits!"));
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Ressource konnte nicht hinzugefügt werden!"));
			}
		}
		#endregion
		#region Copy
		/// <summary>
		/// Builds a new assignment on the same Arbeitsgang under the given eigenleistungID, copies
		/// the cost, role, count, attribute and usage fields, and saves it immediately as a new
		/// row. The returned object therefore already has its own zuordnungID. The resource object
		/// is shared by reference, not duplicated.
		/// </summary>
		public EigenleistungRessourcen Copy(EigenleistungRessourcen oldValue, int eigenleistungID)
		{
			EigenleistungRessourcen retValue = new PPS.Planung.Arbeitsgänge.EigenleistungRessourcen(oldValue.aktArbeitsgang, eigenleistungID);
			retValue.kostenTSminMasch = oldValue.kostenTSminMasch;
			retValue.kostenTSminLohn = oldValue.kostenTSminLohn;
			retValue.kostenTAmin = oldValue.kostenTAmin;
			retValue.kostenFix = oldValue.kostenFix;
			retValue.FaktorVKP = oldValue.FaktorVKP;
			retValue.KurzText = oldValue.KurzText;
			retValue.ressourcenHeaderID = oldValue.ressourcenHeaderID;
			retValue.ressource = oldValue.ressource;
			retValue.bearbeiter = oldValue.bearbeiter;
			retValue.einrichter = oldValue.einrichter;
			retValue.anzahlRessourcen = oldValue.anzahlRessourcen;
			retValue.eattrib = oldValue.eattrib;			
			retValue.verwendungsart = oldValue.Verwendungsart;
			retValue.isnew = true;
			retValue.Save();
			return retValue;
		}
		#endregion
		#region Update
		/// <summary>
		/// Setzt die neuen Kosten aus den Stammdaten der Ressource in den Arbeitsgang 
		/// </summary>
        public void UpdateKosten()
        {	// Update Kosten
            try
            {
				dbConn.BeginTransaction();

                ressource.GetNeueKostenAusStamm();

                kostenTSminLohn  = Ressource.Kostenobjekt.KostenTPLohn;
                kostenTSminMasch = Ressource.Kostenobjekt.KostenTPMasch;
                kostenTAmin      = Ressource.Kostenobjekt.KostenTS;
                kostenFix        = Ressource.Kostenobjekt.KostenFix;

                string query = "update EigenleistungressZuo set fpKostenTSLohn ="
					+ DB_Connection.DecimalToDBDecimal(kostenTSminLohn) + ",fpKostenTSMasch=" 
					+ DB_Connection.DecimalToDBDecimal(kostenTSminMasch) + ",fpKostenTA=" 
					+ DB_Connection.DecimalToDBDecimal(Ressource.Kostenobjekt.KostenTS)+ ",fpKostenFix=" 
					+ DB_Connection.DecimalToDBDecimal(Ressource.Kostenobjekt.KostenFix)+" where EigenLeistZuOID =" 
					+ zuordnungID;

				dbConn.nonquery(query);
				dbConn.Commit();
            }
            catch(Exception ex)
            {
				dbConn.Rollback();
				// Only the message is kept; the original exception type and stack trace are lost.
				throw new ApplicationException(ex.Message);
            }
        }
		#endregion
		#region ToString

		/// <summary>
		/// Adds a role line only when at least one of Einrichter or Bearbeiter is set, then adds
		/// three cost lines using the configured number of price decimals and the client's currency
		/// code. The TP line shows the Lohn rate when IsLohnTS holds for the resource, and the
		/// Masch rate otherwise. For example, Einrichter only with kostenTAmin 1.5 and 2 decimals
		/// starts with "Einrichter", then "Kosten TS: 1.50 …".
		/// </summary>
		public override string ToString()
        {
            string retString = "";

            if (Einrichter && Bearbeiter)
            {
                retString += Sprachtools.Translate("Einrichter & Bearbeiter") + "\n";
            }
            else if (Einrichter && !Bearbeiter)
            {
                retString += Sprachtools.Translate("Einrichter") + "\n";
            }
            else if (!Einrichter && Bearbeiter)
            {
                retString += Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter") + "\n";
            }

            string wkz = User.Current.Mandant.Währung.WKZ;

            retString += Sprachtools.Translate("Kosten TS: ") 
				+ kostenTAmin.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
				+ " " + wkz + " / min; ";

            retString += Sprachtools.Translate("Kosten TP: ")
				+ (PPS.Einrichtung.PPSEinrichtung.IsLohnTS(Ressource) ? kostenTSminLohn : kostenTSminMasch).
				ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
				+ " " + wkz +" / min; ";

            retString += Sprachtools.Translate("fixe Kosten: ") 
				+ kostenFix.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
				+ " "+ wkz +" / min";

			return retString;
		}
		#endregion
	}

	#region EigenleistungSubRessourcen
	/// <summary>
	/// Plain holder for the four cost values, using the same names as the cost properties above.
	/// </summary>
	public class EigenleistungSubRessourcen
	{
		public decimal KostenTSminLohn;
		public decimal KostenTSminMasch;
		public decimal KostenTAmin;
		public decimal KostenFix;

		public EigenleistungSubRessourcen()
		{
		}
	}
	#endregion
}
