using DatabaseLibrary;
using DatabaseLibrary.Base;
using System;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner
{
	///<summary>Enthält die Informationen über die einzelnen Kundenkonditionen</summary>
	public class KundenKondition : IDatensatz, IDatabaseRow
	{
    #region Felder
    private DB_Connection dbConn;
    private User user;

		private ZephirDate ablaufdatum;
		private Kunden kunde;
		private Lieferant lieferant;
		private bool isNew;
		private int id;
		private int kundenID;
		private int lieferantenID;
		private int preisliste;
		public decimal ekRabatt;
		public decimal vkRabatt;
    #endregion

    #region Properties
    ///<summary>Gibt die Kundenreferenz der Kundenkonditionen zurück, ist der KundenID kleiner als 0 wird null zurück gegeben.</summary>
    public Kunden Kunde
		{
			get
			{
				// Loads lazily and only once; if the ID is not valid the getter returns null and
				// caches nothing.
				if (this.kunde == null && this.kundenID.IsValidID())
					this.kunde = new Kunden(this.kundenID);
				return this.kunde;
			}
			set
			{
				// Keeps the ID in sync with the reference, and a null reference resets the ID to
				// 0.
				this.kunde = value;
				if (value != null)
					this.kundenID = value.ID;
				else
					this.kundenID = 0;
			}
		}

		///<summary>Gibt die Lieferantenreferenz der Kundenkonditionen zurück, ist der Lieferanten kleiner als 0 wird null zurück gegeben.</summary>
		public Lieferant Lieferant
		{
			get
			{
				if (this.lieferant == null && this.lieferantenID.IsValidID())
					this.lieferant = new Lieferant(this.lieferantenID);
				return this.lieferant;
			}
			set
			{
				// Keeps the ID in sync with the reference, and a null reference resets the ID to
				// 0.
				this.lieferant = value;
				if (value != null)
					this.lieferantenID = value.ID;
				else
					this.lieferantenID = 0;
			}
		}
		
    ///<summary>gibt die Ablaufzeit der Kundenkondition zurück.</summary>
		public ZephirDate Ablaufdatum { get => ablaufdatum; set => ablaufdatum = value; }

    ///<summary>gibt an ob die Kundenkondition neu ist.</summary>
    public bool IsNew => this.isNew;

		///<summary>nein es wird nicht verändert</summary>
		public bool Modified { get { return false; } }

		///<summary>gibt die ID des Datensatzes zurück.</summary>
		public int ID => this.id;

		///<summary>gibt die KundenID des Datensatzes zurück.</summary>
		public int KundenID
		{
			get { return this.kundenID; }
			set
			{
				// Setting a valid ID builds a new Kunden at once, which replaces any cached
				// reference even if the ID is unchanged.
				this.kundenID = value;
				if (this.kundenID.IsValidID())
					this.kunde = new Kunden(this.kundenID);
				else
					this.kunde = null;
			}
		}

		///<summary>gibt die LieferantenID des Datensatzes zurück.</summary>
		public int LieferantenID
		{
			get { return this.lieferantenID; }
			set
			{
				// Setting a valid ID builds a new Lieferant at once, which replaces any cached
				// reference even if the ID is unchanged.
				this.lieferantenID = value;
				if (this.lieferantenID.IsValidID())
					this.lieferant = new Lieferant(this.lieferantenID);
				else
					this.lieferant = null;
			}
		}

    ///<summary>gibt die Preisliste des Datensatzes zurück.</summary>
		public int Preisliste { get { return this.preisliste; } set { this.preisliste = value; } }

    ///<summary>gibt den Ekrabatte des Datensatzes zurück.</summary>
		public decimal EKRabatt { get { return this.ekRabatt; } set { this.ekRabatt = value; } }

    ///<summary>gibt den Vkrabatte des Datensatzes zurück.</summary>
		public decimal VKRabatt { get { return this.vkRabatt; } set { this.vkRabatt = value; } }
    #endregion

    #region Konstruktoren
    ///<summary>Erzeugt eine Kundenkondition </summary>
    public KundenKondition()
    {
      this.user = User.Current;
      this.dbConn = this.user.Datenbankverbindung;

      // Only this constructor marks the record as new, so only records built here are inserted by
      // Save.
      isNew = true;
    }

    ///<summary>lädt die Kondition mit der übergebenen ID.</summary>
    ///<param name="ID">enthält die ID der zuladenden Kondition.</param>
    public KundenKondition(int ID)
    {
			this.user = User.Current;
      this.dbConn = this.user.Datenbankverbindung;
      id = ID;
			// Throws if no row has this ID, so no instance is ever returned for a missing
			// condition.
			Load();
    }
    #endregion

   	#region Methoden
    ///<summary>löscht eine Kundenkondition.</summary>
    public void Delete()
    {
      try
      {
        this.dbConn.nonquery("DELETE FROM kundenkonditionen WHERE kundenkonditionenID=" + this.id);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    private void Load()
		{
			string cmd = "SELECT * FROM kundenkonditionen WHERE kundenkonditionenID=" + this.id;

      using (IDataReaderEx reader = dbConn.getResultReaderEx(cmd))
      {
        if (!reader.Read())
          throw new ApplicationException(Sprachtools.Translate("Die Kundenkondition wurden nicht gefunden."));

        // Goes through the property setters on purpose, so loading a condition also loads the
        // referenced customer and supplier.
        this.KundenID		= reader.GetNullsafeInt("KundenID");
        this.LieferantenID	= reader.GetNullsafeInt("LieferantID");						
        this.EKRabatt = reader.GetDecimal("fpEKRabatt");
        this.VKRabatt = reader.GetDecimal("fpVKRabatt");
        // Assigned to the field directly, with the same effect as the property.
        this.preisliste = reader.GetInt32("ePreislistenTyp");
				this.Ablaufdatum  = reader.GetZephirDate("datePreis");
      }
    }

		///<summary>noch nicht implementiert</summary>
		public void Reject()
		{
		}

		///<summary>speichert die Kundenkondition.</summary>
		public void Save()
		{
      Parameter[] p = new Parameter[]         {
        new Parameter("KundenID",				DB_Connection.NullsafeInt(this.KundenID)),
        new Parameter("LieferantID",			DB_Connection.NullsafeInt(this.LieferantenID)),						
        new Parameter("fpEKRabatt",				this.EKRabatt),
        new Parameter("fpVKRabatt",				this.VKRabatt),
        new Parameter("ePreislistenTyp",		 this.Preisliste),
				new Parameter("datePreis",				this.Ablaufdatum)
      };
				
      // An insert is chosen only for records built by the parameterless constructor; a loaded
      // record is always updated by its ID.
      if (isNew)
      {
        // After the insert, id holds the key returned by the database, so later Save and Delete
        // calls address this row.
        id = dbConn.InsertValues_ID("kundenkonditionen", p);
      }
      else
      {
        dbConn.UpdateValues("kundenkonditionen", "kundenkonditionenID=" + id, p);
      }

      // Reached only if the insert or update did not throw, so a failed insert leaves the record
      // new and a later Save inserts again.
      isNew = false;
		}

		///<summary>noch nicht implementiert</summary>
		public void SetModified()
		{
		}
    #endregion

    #region statische Methoden
    ///<summary>Lädt alle Kundenkondition einen Kunden oder Lieferanten.</summary>
    ///<param name="GeschäftspartnerID">enthält die ID des zu ladenden Kunden oder Lieferanten.</param>
    ///<param name="Einkauf">true wenn eine EK-Konditionen geladen werden sollen, ansonsten false.</param>
    public static List<KundenKondition> KundenkonditionenLaden(int GeschäftspartnerID, bool Einkauf)
    {
			List<KundenKondition> lstKonditionen = new List<KundenKondition>();
      // Einkauf picks the filter column; for example (5, true) gives "WHERE LieferantID=5" and (5,
      // false) gives "WHERE KundenID=5".
      string cmd =
          "SELECT kundenkonditionenID " +
          "FROM kundenkonditionen " +
          "WHERE " + (Einkauf ? "LieferantID" : "KundenID") + "=" + GeschäftspartnerID;

      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
      {
        while (reader.Read())
				{
        	// Each row is loaded again by its own query, which also loads the linked customer and
        	// supplier.
        	KundenKondition kond = new KundenKondition(reader.GetInt32("kundenkonditionenID"));
					lstKonditionen.Add(kond);
				}
      }

      return lstKonditionen;
    }
    #endregion
	}

}
