/*
 * Holds one supplied article line that belongs to a work step and stores it in the table
 * fremdleistungsbeistellungen. GetBeistellartikelZuArbeitsgang reads every row of a work step and
 * builds the objects through the private constructor, loading the article and both storage places.
 * Save inserts a row when the ID is 0 or a new work step is flagged, and otherwise updates the row
 * with that positionid. Clone and SetNew both reset the ID to 0, so the next Save inserts a new
 * row. The article and storage places are NonSerialized, so they are null after binary
 * deserialization.
 */
using System;
using System.Collections.Generic;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Artikelstamm
{
	[Serializable()]
	public class BeistellartikelObjekt
	{
		#region Felder
		[NonSerialized()]
		private Artikel artikel = null;
		[NonSerialized()]
		private LagerPlatz ziellagerplatz;
		[NonSerialized()]
		private LagerPlatz ausgangslagerplatz;
		/// <summary>
		/// Stored as etyp; on load, 0 becomes Werkslieferung and any other value becomes
		/// Eigenbeistellung.
		/// </summary>
		private BeistellartikelObjektTyp typ;
		/// <summary>
		/// No constructor sets this except through Clone, so loaded objects have no unit until the
		/// property is assigned.
		/// </summary>
		private WaWiEinheit wawiEinheit;
		private bool mengeFix;

		private decimal menge;
		private decimal zuschlag;
		private int arbeitsgangID;
		/// <summary>
		/// The row's positionid; 0 means the line has not been stored yet, which is what IsNew
		/// checks.
		/// </summary>
		private int id;
		private int zuschlageinheit;

		private string artikelnummer2;
		private string bezeichnung;
		private string einheit;
		#endregion

		#region Konstruktoren
		public BeistellartikelObjekt()
		{
		}

		/// <summary>
		/// Used only by the loader and by Clone, and it stores the values as given without checking
		/// them.
		/// </summary>
		private BeistellartikelObjekt(int ID,Artikel Artikel,int ArbeitsgangID,LagerPlatz Ziellagerplatz,LagerPlatz Ausgangslagerplatz,
			decimal Menge,decimal Zuschlag,string Einheit,string Bezeichnung,string Artikelnummer2,int Zuschlageinheit,
			BeistellartikelObjektTyp Typ,bool MengeFix)
		{
			this.id = ID;
			this.artikel = Artikel;
			this.arbeitsgangID = ArbeitsgangID;
			this.ziellagerplatz = Ziellagerplatz;
			this.ausgangslagerplatz = Ausgangslagerplatz;
			this.menge = Menge;
			this.zuschlag = Zuschlag;
			this.einheit = Einheit;
			this.bezeichnung = Bezeichnung;
			this.artikelnummer2 = Artikelnummer2;
			this.zuschlageinheit = Zuschlageinheit;
			this.typ = Typ;
			this.mengeFix = MengeFix;
		}
		#endregion

		#region Eigenschaften
		public Artikel Artikel
		{
			set { artikel = value; }
			get { return artikel; }
		}

		public LagerPlatz Ausgangslagerplatz
		{
			set { ausgangslagerplatz = value; }
			get { return ausgangslagerplatz; }
		}

		public LagerPlatz Ziellagerplatz
		{
			set{ziellagerplatz = value;}
			get{return ziellagerplatz;}
		}

		public BeistellartikelObjektTyp Typ
		{
			set{typ = value;}
			get{return typ;}
		}

		/// <summary>
		/// Throws ArgumentNullException on a null set, and also on a get before any value was set.
		/// </summary>
		public WaWiEinheit WaWiEinheit
		{
			set
			{
				if (value == null)
					throw new ArgumentNullException("set BeistellartikelObjekt.WaWiEinheit");

				wawiEinheit = value;
			}
			get
			{
				if (wawiEinheit == null)
					throw new ArgumentNullException("get BeistellartikelObjekt.WaWiEinheit");

				return wawiEinheit;
			}
		}

		public bool IsNew
		{
			get{return id==0;}
		}

		public bool MengeFix
		{
			set{mengeFix=value;}
			get{return mengeFix;}
		}

		/// <summary>
		/// EP is rounded to two places before it is multiplied, and the product is rounded again
		/// with the default banker's rounding. For example, EP 2.345 rounds to 2.34, and with Menge
		/// 3 the cost is 7.02; with no article the cost is 0.
		/// </summary>
		public decimal Kosten
		{
			get
			{
				if (this.artikel == null)
					return decimal.Zero;
				
				return Math.Round(Math.Round(this.artikel.EP,2)*this.menge,2);
			}
		}

		public decimal Menge
		{
			set{menge=value;}
			get{return menge;}
		}

		public decimal Zuschlag
		{
			set{zuschlag=value;}
			get{return zuschlag;}
		}

		public int ArbeitsgangID
		{
			set{arbeitsgangID=value;}
			get{return arbeitsgangID;}
		}

		/// <summary>
		/// Without an article this returns 1, the same value Save writes as variantenID.
		/// </summary>
		public int ArtikelID
		{
			get
			{
				if (artikel != null)
					return artikel.ID;
				else
					return 1;
			}
		}

		public int ID
		{
			get{return id;}
		}

		public int ZuschlagEinheit
		{
			set{zuschlageinheit=value;}
			get{return zuschlageinheit;}
		}

		public string Artikelnummer2
		{
			set{artikelnummer2=value;}
			get{return artikelnummer2;}
		}

		public string Bezeichnung
		{
			set{bezeichnung=value;}
			get{return bezeichnung;}
		}

		public string Einheit
		{
			set{einheit=value;}
			get{return einheit;}
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Removes the row by positionid. Only an ApplicationException is rewrapped with a
		/// translated message that keeps the original text; other exceptions pass through
		/// unchanged.
		/// </summary>
		public void Delete()
		{
			try
			{
				User.Current.Datenbankverbindung.DeleteRow("fremdleistungsbeistellungen","positionid="+ID);
			}
			catch (ApplicationException adoex)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gelöscht werden!\r\n({0})",adoex.Message));
			}
		}

		/// <summary>
		/// The ArbeitsGangID argument replaces the stored one. NeuerAG forces an insert even for a
		/// stored line, so the line becomes a new row under that work step and id takes the new
		/// key.
		/// </summary>
		public void Save(int ArbeitsGangID,bool NeuerAG)
		{
			try
			{
				int artikelID;
				
				if (artikel == null)
					artikelID = 1;
				else
					artikelID = artikel.ID;

				// A storage place that is not set is written as 0, the ID that loads back as none.
				Parameter[] arParam =
								{
									new Parameter("arbeitsgangID",ArbeitsGangID),
									new Parameter("variantenID",artikelID),
									new Parameter("ziellagerplatzID",ziellagerplatz==null?0:ziellagerplatz.ID),
									new Parameter("ausgangslagerplatzID",ausgangslagerplatz==null?0:ausgangslagerplatz.ID),
									new Parameter("artikelnummer2",artikelnummer2),
									new Parameter("menge",menge),
									new Parameter("zuschlag",zuschlag),
									new Parameter("einheit",einheit),
									new Parameter("bezeichnung",bezeichnung),
									new Parameter("zuschlageinheit",zuschlageinheit),
									new Parameter("etyp",typ),
									new Parameter("emengefix",mengeFix?1:0)
								};
				// The field is set before the write, so it keeps the new work step even if the
				// write fails.
				this.arbeitsgangID = ArbeitsGangID;
				if (IsNew || NeuerAG)
					id = User.Current.Datenbankverbindung.InsertValues_ID("fremdleistungsbeistellungen",arParam);
				else
					User.Current.Datenbankverbindung.UpdateValues("fremdleistungsbeistellungen","positionid="+id,arParam);
			}
			catch(ApplicationException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden! ({0})",ex.Message));
			}
		}

		public void SetNew()
		{
			id = 0;
		}

		/// <summary>
		/// Copies every value with ID 0. The new object refers to the same Artikel and LagerPlatz
		/// instances as the source.
		/// </summary>
		public static BeistellartikelObjekt Clone(BeistellartikelObjekt Source)
		{
			BeistellartikelObjekt clone = new BeistellartikelObjekt(0,Source.artikel,Source.arbeitsgangID,Source.ziellagerplatz,Source.ausgangslagerplatz,Source.menge,Source.zuschlag,Source.einheit,Source.bezeichnung,Source.artikelnummer2,Source.zuschlageinheit,Source.typ,Source.mengeFix);
			clone.wawiEinheit = Source.wawiEinheit;
			return clone;
		}

		public static List<BeistellartikelObjekt> GetBeistellartikelZuArbeitsgang(int Arbeitsgangid)
		{
			List<BeistellartikelObjekt> arBeistellartikel = new List<BeistellartikelObjekt>();
			// Ordering by etyp puts all type-0 lines first. Each row also triggers Artikel.Load
			// and two storage place lookups.
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM fremdleistungsbeistellungen WHERE arbeitsgangid="+Arbeitsgangid+" ORDER BY etyp"))
			{
				while(dr.Read())
				{
					arBeistellartikel.Add(new BeistellartikelObjekt(dr.GetInt32("positionid"),
						Artikel.Load(dr.GetInt32("variantenid")),
						dr.GetInt32("arbeitsgangid"),
						LagerManager.GetLagerPlatz( dr.GetInt32("ziellagerplatzid") ),
						LagerManager.GetLagerPlatz( dr.GetInt32("ausgangslagerplatzid") ),
						dr.GetDecimal("menge"),
						dr.GetDecimal("zuschlag"),
						dr.GetNullsafeString("einheit"),
						dr.GetNullsafeString("bezeichnung"),
						dr.GetNullsafeString("artikelnummer2"),
						dr.GetInt16("zuschlageinheit"),
						dr.GetInt16("etyp")==0?BeistellartikelObjektTyp.Werkslieferung:BeistellartikelObjektTyp.Eigenbeistellung,
						dr.GetInt16("emengefix")==1?true:false));
				}
			}
			return arBeistellartikel;	
		}
		#endregion

	}
}
