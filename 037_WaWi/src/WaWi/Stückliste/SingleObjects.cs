/*
 * Wraps rows of the stklst_posobj table as individual stock objects of one bill-of-materials
 * position. Each object holds quantity, batch, serial, version, drawing number, storage location
 * and supplier data. SingleObject reads and writes its values straight through its ZephirDataRow,
 * so changes land in the table and reach the database only when that table is updated by Save.
 * SingleObjects loads or receives the rows of a position and creates one SingleObject per row. It
 * stores that object back in the row's SObject column, so rows can be matched to objects, and
 * keeps a list parallel to those rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using DatabaseLibrary;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;

using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Stückliste
{
	/// <summary>
	/// Most values live in the row, but the consignment customer, its ID and the tower flag are
	/// plain fields that are never written to the row and so are never saved.
	/// </summary>
	public class SingleObject : ILagerObjektEx
	{
		#region internals
		/// <summary>
		/// Cached objects, built on first access from LieferantID and HerstellerID by the matching
		/// properties.
		/// </summary>
		Lieferant	lieferant	;
		Lieferant	hersteller	;
		internal ZephirDataRow	zdr;
		public WaWi.Artikel.Artikelstamm.Artikel artikel;
		private Kunden	verkaufskonsignationskunde;
		private bool	towerausgelagert;
		private int		verkaufskonsignationskundeID;
		#endregion

		#region Constructors / Setup
		/// <summary>
		/// Artikel may be null, which is how SingleObjects loads existing rows; the stored EKP,
		/// EKFaktorID and Bezeichnung then stay as they are. With an article, these three columns
		/// are overwritten from it, so building an object over an existing row changes that row.
		/// </summary>
		internal	SingleObject(ZephirDataRow Zdr, WaWi.Artikel.Artikelstamm.Artikel Artikel)
		{
			zdr			= Zdr;
			artikel		= Artikel;

			if (artikel != null)
			{
				EKP			= artikel.EKP;
				EKFaktorID	= artikel.BasisArtikel.EKFaktorID;
				Bezeichnung	= artikel.Bezeichnung;
			}
		}
		#endregion

		#region Properties

		public WaWi.Geschäftspartner.Geschäftspartner	Geschäftspartner
		{
			get
			{
				return null;
			}

		}
		public	Kunden		Verkaufskonsignationskunde
		{
			get	{	return	verkaufskonsignationskunde;		}
			set	{	verkaufskonsignationskunde = value;		}
		}
		/// <summary>
		/// The getter builds and caches a Lieferant from HerstellerID; setting HerstellerID
		/// directly leaves an already cached object in place. The setter keeps the ID in step: null
		/// clears a nonzero ID to 0, and any other value writes its ID only when it differs.
		/// </summary>
		public	Lieferant	Hersteller
		{
			get
			{
				if (hersteller == null && HerstellerID != 0)
				{
					hersteller = new Lieferant(HerstellerID);
				}

				return	hersteller;
			}
			set
			{
				hersteller	= value;

				if (value == null && HerstellerID != 0)
				{
					HerstellerID	= 0;					
					return;
				}
				if ( value != null && HerstellerID != value.ID)					
				{
					HerstellerID	= value.ID;
				}
			}
		}
		/// <summary>
		/// Same caching and ID syncing as Hersteller, based on LieferantID.
		/// </summary>
		public	Lieferant	Lieferant
		{
			get
			{
				if (lieferant == null && LieferantID != 0)
				{
					lieferant = new Lieferant(LieferantID);
				}

				return	lieferant;
			}
			set
			{
				lieferant	= value;

				if (value == null && LieferantID != 0)
				{
					LieferantID	= 0;					
					return;
				}
				if ( value != null && LieferantID != value.ID)					
				{
					LieferantID	= value.ID;
				}
			}
		}
		#region Zeitbasierte Werte
		public ZephirDate	EinkaufsDatum
		{
			get	{	return	zdr.GetZephirDate("dateEinkauf");			}
			set	{			zdr["dateEinkauf"] = value;					}
		}
		public ZephirDate	HerstellungsDatum
		{
			get	{	return	zdr.GetZephirDate("dateHerstellung");		}
			set	{			zdr["dateHerstellung"] = value;				}
		}

		public ZephirDate	VerfallsDatum
		{
			get	{	return	zdr.GetZephirDate("dateVerfall");			}
			set	{			zdr["dateVerfall"] = value;					}
		}
		#endregion

		/// <summary>
		/// Looked up through LagerManager on every get, with no cache; ID 0 yields null. Setting
		/// null writes null into the column.
		/// </summary>
		public LagerPlatz	Lagerplatz
		{
			get
			{
				int ID = LagerplatzID;

				if (ID != 0)
				{
					return	LagerManager.GetLagerPlatz(ID);
				}
				return	null;
			}

			set
			{
				if (value == null)
				{
					zdr["LagerplatzID"] = value;
					return;
				}

				if (LagerplatzID != value.ID)
				{
					zdr["LagerplatzID"] = value.ID;
				}
			}
		}
		public	bool Towerausgelagert
		{
			get	{	return	towerausgelagert;	}
			set {	towerausgelagert = value;	}
		}
		#endregion

		#region int

		public	decimal	EKP
		{
			get	{	return zdr.GetNullsafeDecimal("fpEKP");	}
			set	{	zdr["fpEKP"]	= value;				}
		}
		/// <summary>
		/// Both directions take the absolute value, so a stored -2 reads as 2 and setting -2 stores
		/// 2.
		/// </summary>
		public	decimal	Menge
		{
			get	{	return Math.Abs(zdr.GetDecimal("fpMenge"));			}
			set	{	zdr["fpMenge"]	= Math.Abs(value);			}	// Math.Abs - weil in Rechnungsbeleg (posobj) negativ angezeigt wird
		}

		public int	EKFaktorID
		{
			get	{	return  zdr.GetNullsafeInt("EKFaktorID");	}
			set	{	zdr["EKFaktorID"] = DbTools.NullSafeID(value);	}
		}

		/// <summary>
		/// Writes only when the value changes, so setting the same number leaves the row untouched.
		/// </summary>
		public int EtikettenProCharge
		{
			get { return zdr.GetInt32("EtikettenProCharge"); }
			set { if (zdr.GetInt32("EtikettenProCharge") != value) zdr["EtikettenProCharge"] = value; }
		}
		public	int	HerstellerID
		{
			get	{	return  zdr.GetNullsafeInt("HerstellerID");	}
			set
			{	zdr["HerstellerID"] = DatabaseLibrary.Base.DatensatzToolkit.IsValidID(value) ? value : null;	}
		}

		public int	LagerplatzID
		{
			get	{	return zdr.GetNullsafeInt("LagerplatzID");	}
			set
			{
				if (zdr.GetNullsafeInt("LagerplatzID") != value)
				{
					zdr["LagerplatzID"] = value;
				}
			}
		}

		public int	LieferantID
		{
			get	{	return zdr.GetNullsafeInt("lieferantID");	}
			set	{	zdr["LieferantID"] = DatabaseLibrary.Base.DatensatzToolkit.IsValidID(value) ? value : null;	}
		}
		public	int		VerkaufskonsignationskundeID
		{
			get	{	return	verkaufskonsignationskundeID;		}
			set	{	verkaufskonsignationskundeID = value;		}
		}


		#endregion

		#region string
		public	string	Bemerkungen
		{
			get														  {	return null;							}
			set {}
		}
		public	string	Bezeichnung
		{
			get	{	return	zdr.GetString("aBezeichnung");						}
			set	{	zdr["aBezeichnung"] = value;							}
		}
		/// <summary>
		/// An empty string becomes null before the comparison, so "" and null are stored the same
		/// way, and the write happens only when the stored text differs. Serial, Version and
		/// Zeichnungsnummer follow the same rule.
		/// </summary>
		public	string	Charge
		{
			get	{	return	zdr.GetNullsafeString("aCharge");					}
			set
			{
				if (value == "")	value = null;
				if (zdr.GetString("aCharge") != value) zdr["aCharge"] = value;
			}
		}
		public	string	Serial
		{
			get	{	return	zdr.GetNullsafeString("aSerial");					}
			set
			{
				if (value == "")	value = null;
				if (zdr.GetString("aSerial") != value) zdr["aSerial"] = value;
			}
		}
		public	string	Version
		{
			get	{	return	zdr.GetNullsafeString("aVersion");					}
			set
			{
				if (value == "")	value = null;
				if (zdr.GetString("aVersion") != value) zdr["aVersion"] = value;
			}
		}
		public	string	Zeichnungsnummer
		{
			get	{	return	zdr.GetNullsafeString("aZeichnungsnummer");			}
			set
			{
				if (value == "")	value = null;
				if (zdr.GetString("aZeichnungsnummer") != value) zdr["aZeichnungsnummer"] = value;
			}
		}
		#endregion

		/// <summary>
		/// Updates the whole table the row belongs to, so pending changes in sibling rows are saved
		/// as well.
		/// </summary>
		public	void	Save()
		{	zdr.Table.Update();		}
	}

	public class SingleObjects : IEnumerable
	{
		#region internals
		/// <summary>
		/// Enumeration, Count, FirstObject, LastObject and the validity tests use this list, not
		/// the table.
		/// </summary>
		internal List<SingleObject> al_so = new List<SingleObject>();
		/// <summary>
		/// May belong to the caller and hold other positions when passed to the second constructor.
		/// That is why GesamtMenge filters by StklstPosID and Clear deletes only the listed rows.
		/// </summary>
		internal   ZephirDataTable	zdt;
		LagerPlatz					lagerplatz;
		WaWi.Artikel.Artikelstamm.Artikel	artikel;

		public SerialBehandlung				SerialBehandlung;
		public ChargenBehandlung			ChargenBehandlung;
		public ZeichnungsnummerBehandlung	ZeichnungsnummerBehandlung;

		decimal	menge;
		/// <summary>
		/// Ordinal of the SObject column, looked up once so each row can point back to its object.
		/// </summary>
		int	iSObject;

		int	lagerplatzID;
		int	stklstPosID;
		int	stücklistenID;
		#endregion

		/// <summary>
		/// Used only by Clone, which sets every field itself.
		/// </summary>
		SingleObjects()
		{
		}

		/// <summary>
		/// Loads every posobj row of one position into a new table that has an extra SObject
		/// column. Each object is built with a null article, and the article is attached
		/// afterwards, so the stored EKP, EKFaktorID and Bezeichnung are kept.
		/// </summary>
		public	SingleObjects(int StklstID, int StklstPosID, WaWi.Artikel.Artikelstamm.Artikel Artikel, decimal Menge)
		{
			stücklistenID	= StklstID;
			stklstPosID		= StklstPosID;
			artikel			= Artikel;
			menge			= Math.Abs(Menge);

			zdt = new ZephirDataTable(User.Current.Datenbankverbindung, "stklst_posobj", "SELECT * FROM stklst_posobj WHERE StklstPosID=" + StklstPosID.ToString(), new ColumnDescriptor[]{new ColumnDescriptor("SObject")}, new string[]{"ObjID"});
			iSObject = zdt.GetOrdinal("SObject");
			zdt.First();
			while (!zdt.EOF)
			{
				SingleObject so = new SingleObject(zdt.CurrentDataRow, null);
				so.artikel = artikel;
				al_so.Add(so);

				// The table indexer writes into the current row, so this has to happen before Next
				// moves on.
				zdt[iSObject] = so;
				zdt.Next();
			}
		}

		/// <summary>
		/// Wraps one existing row of a table supplied by the caller; nothing is loaded, and the
		/// article stays null until Artikel is set.
		/// </summary>
		public	SingleObjects(int StklstID, int StklstPosID, ZephirDataRow Zdr, ZephirDataTable Zdt, decimal Menge)
		{
			zdt = Zdt;
			artikel			= null;
			stücklistenID	= StklstID;
			stklstPosID		= StklstPosID;
			menge			= Math.Abs(Menge);

			iSObject		= zdt.GetOrdinal("SObject");

			SingleObject so = new SingleObject(Zdr, artikel);

			Zdr[iSObject] = so;
			al_so.Add(so);
		}

		#region Properties

		/// <summary>
		/// Passes the article to every wrapped object, but unlike the SingleObject constructor it
		/// does not copy EKP or Bezeichnung into the rows.
		/// </summary>
		public	WaWi.Artikel.Artikelstamm.Artikel	Artikel
		{
			get	{	return artikel;	}
			set
			{
				artikel = value;

				foreach (SingleObject so in al_so)
				{
					so.artikel = value;
				}
			}
		}

		/// <summary>
		/// Walks the whole table and sums the absolute fpMenge of the rows carrying this position's
		/// ID; rows of 2, -3 and 1 give 6. It leaves the table cursor at EOF.
		/// </summary>
		public	decimal	GesamtMenge
		{	get
			{
				int iStklstPosID = zdt.GetOrdinal("StklstPosID");
				decimal	ergebnis = 0;

				zdt.First();
				while (!zdt.EOF)
				{
					if (zdt.GetInt32(iStklstPosID) == stklstPosID)
						ergebnis += Math.Abs(zdt.GetDecimal("fpMenge"));

					zdt.Next();
				}

				return	ergebnis;
			}
		}
		public	decimal	Menge
		{	get	{	return	Math.Abs(menge);	}
			set {	menge = Math.Abs(value);	}
		}
		public	int	Count
		{	get	{	return	al_so.Count;	}
		}
		/// <summary>
		/// This setter and the StücklistenID setter store the value and push it into each wrapped
		/// row whose column differs; table rows not in the list are left alone.
		/// </summary>
		public	int	PosID
		{	get	{	return	stklstPosID;		}
			set
			{
				stklstPosID = value;

				ZephirDataRow	zdr;
				int temp = zdt.GetOrdinal("StklstPosID");

				foreach (SingleObject so in al_so)
				{
					zdr = so.zdr;
					if (zdr.GetInt32(temp) != value)
						zdr[temp] = value;
				}
			}
		}
		public	int	StücklistenID
		{	get	{	return		stücklistenID;		}
			set
			{
				stücklistenID = value;

				ZephirDataRow	zdr;
				int temp = zdt.GetOrdinal("StuecklistenID");

				foreach (SingleObject so in al_so)
				{
					zdr = so.zdr;
					if (zdr.GetInt32(temp) != value)
						zdr[temp] = value;
				}
			}
		}
		#endregion

		/// <summary>
		/// Wraps a row that is already in the table, links it through SObject and stamps the bill
		/// ID but not StklstPosID, which New sets. With a non-null article, the constructor
		/// overwrites EKP, EKFaktorID and Bezeichnung from it.
		/// </summary>
		public	SingleObject	Add(ZephirDataRow Zdr)
		{
			SingleObject so = new SingleObject(Zdr, artikel);

			Zdr[iSObject]		= so;
			Zdr["StuecklistenID"] = stücklistenID;
			al_so.Add(so);
			return so;
		}

		public	void	Clear()
		{
			// Deletes only the rows of this collection, so rows of other positions in a shared
			// table stay.
			for (int i = al_so.Count - 1; i >= 0; i--)
				zdt.DeleteRow(al_so[i].zdr.Cursor);
			al_so.Clear();
		}

		/// <summary>
		/// Clones the table and rewraps each row by moving the clone's cursor to the original row's
		/// cursor position. This relies on the cloned table keeping its rows at the same positions.
		/// The treatment settings are shared by reference.
		/// </summary>
		SingleObjects	Clone()
		{
			SingleObjects	sos = new SingleObjects();

			sos.stücklistenID		= stücklistenID;
			sos.stklstPosID			= stklstPosID;
			sos.artikel				= artikel;
			sos.menge				= menge;
			sos.lagerplatz			= lagerplatz;
			sos.lagerplatzID		= lagerplatzID;

			sos.zdt					= zdt.Clone();
			sos.iSObject			= iSObject;

			sos.SerialBehandlung			= SerialBehandlung;
			sos.ChargenBehandlung			= ChargenBehandlung;
			sos.ZeichnungsnummerBehandlung	= ZeichnungsnummerBehandlung;

			foreach (SingleObject so in al_so)
			{
				sos.zdt.MoveTo(so.zdr.Cursor);
				SingleObject so2 = new SingleObject(sos.zdt.CurrentDataRow, artikel);
				sos.al_so.Add(so2);

				sos.zdt[iSObject] = so2;
			}
			return	sos;
		}

		/// <summary>
		/// Finds the row whose SObject value equals the object, deletes it and removes the object
		/// from the list, stopping at the first match. Returns false when no row refers to the
		/// object.
		/// </summary>
		public	bool	Delete(SingleObject Obj)
		{
			foreach (ZephirDataRow r in zdt)
			{
				if (r[iSObject].Equals(Obj))
				{
					zdt.DeleteRow(r.Cursor);

					al_so.Remove(Obj);
					return true;
				}
			}
			return false;
		}

		public SingleObject	FirstObject()
		{
			if (al_so.Count <= 0)
				return null;

			return al_so[0];
		}

		public	IEnumerator	GetEnumerator()
		{
			return al_so.GetEnumerator();
		}

		public SingleObject	LastObject()
		{
			if (al_so.Count <= 0)
				return null;

			return	al_so[al_so.Count-1];
		}

		/// <summary>
		/// Appends a row with quantity 1, zero labels per batch and empty texts. The zdt indexer
		/// writes into the new current row, which is the same row as z. These direct writes store
		/// "" rather than null, unlike the setters; the validity tests reject both.
		/// </summary>
		public SingleObject	New(int LagerPlatzID)
		{
			ZephirDataRow	z = zdt.AddDataRow();

			zdt["fpMenge"]						= 1;
			zdt["aCharge"]						= "";
			zdt["EtikettenProCharge"]			= 0;
			zdt["aSerial"]						= "";
			zdt["aVersion"]						= "";
			zdt["aZeichnungsnummer"]			= "";

			zdt["StklstPosID"]					= stklstPosID;
			z["StuecklistenID"]					= stücklistenID;
			zdt["LagerplatzID"]					= LagerPlatzID;

			return Add(z);
		}
    
		/// <summary>
		/// Writes every pending change in the table, including rows of other positions when the
		/// table is shared.
		/// </summary>
		public	bool	Save()
		{	return	zdt.Update();	}

		/// <summary>
		/// True only when every object has a non-blank batch number; an empty collection passes.
		/// </summary>
		public	bool	Teste_CNr_Gültigkeit()
		{
			foreach (SingleObject so in al_so)
			{
				if (so.Charge == null || so.Charge.Trim() == "")
					return false;
			}
			return true;
		}

		/// <summary>
		/// Same rule as the batch test, applied to serial numbers.
		/// </summary>
		public	bool	Teste_SNr_Gültigkeit()
		{
			foreach (SingleObject so in al_so)
			{
				if (so.Serial == null || so.Serial.Trim() == "")
					return false;
			}
			return true;
		}
	}
}
