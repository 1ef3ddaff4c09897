/*
 * Holds one follow-up article rule for a parent article: which article is added, in what quantity,
 * at what price, in which trade area and with which insertion mode. The second constructor reads a
 * row from an IDataReaderEx. Save inserts that row when IsNew and otherwise updates the
 * FolgeArtikel row matching ID, and Delete removes it. The follow-up article is kept as an ID plus
 * a lazily loaded Artikel, and the FolgeArtikel setter keeps the two in step.
 */
using DatabaseLibrary;
using System;
using System.Data;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Folgeverarbeitung
{
	/// <summary>
	/// Insertion mode, stored as an int in eVorschlagen; the editor control maps it to its immer,
	/// auf Nachfrage and manuell radio buttons.
	/// </summary>
	[Flags]
	public enum FolgeBeistellArtikelAnwendung
	{
		ImmerVerwenden=0,
		ImmerVorschlagen=1,
		NieVorschlagen=2
	}

	public class Beistellartikel : FolgeverarbeitungsObjekt
	{

		bool mengeFixiert;
		bool skontierbar;
		decimal einzelpreis;

		int folgeArtikelID;
		bool listenpreis=true;
		/// <summary>
		/// Combines quantity and the follow-up article's name, e.g. Menge 2 gives "2 mal " followed
		/// by its Bezeichnung.
		/// </summary>
		public override string Beschreibung
		{
			get
			{
				return Menge+" mal "+FolgeArtikel.Bezeichnung;
			}
		}

		public bool MengeFixiert
		{
			get
			{
				return mengeFixiert;
			}
			set
			{
				mengeFixiert=value;
			}
		}

		private WaWiBereich gültigkeitsBereich=WaWiBereich.EinkaufUndVerkauf;

		public bool Listenpreis{get{return listenpreis;}set{listenpreis=value;}}
		public WaWiBereich GültigkeitsBereich
		{
			get
			{
				return gültigkeitsBereich;
			}
			set
			{
				gültigkeitsBereich=value;
			}
		}

		private decimal menge=1;
		public decimal Menge
		{
			get
			{
				return menge;
			}
			set
			{
				menge=value;
			}
		}

		public bool Skontierbar
		{
			get
			{
				return skontierbar;
			}
			set
			{
				skontierbar=value;
			}
		}

		public decimal Einzelpreis
		{
			get
			{
				return einzelpreis;
			}
			set
			{
				einzelpreis=value;
			}
		}

		FolgeBeistellArtikelAnwendung fbaa;
		public FolgeBeistellArtikelAnwendung FolgeBeistellArtikelAnwendung
		{
			get
			{
				return fbaa;
			}
			set
			{
				fbaa=value;
			}
		}

		Artikel folgeArtikel;
		public Artikel FolgeArtikel
		{
			get
			{
				// Loads the article only on first access with a valid ID and no cached object;
				// later reads return the cached instance.
				if(DatensatzToolkit.IsValidID(folgeArtikelID)&&folgeArtikel==null)
					folgeArtikel=Artikel.Load(folgeArtikelID);
				return folgeArtikel;
			}
			set
			{
				folgeArtikel=value;
				// Keeps the ID in step with the object, so a later lazy load or Save uses the
				// newly assigned article.
				this.folgeArtikelID=DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public Beistellartikel(Artikel artikel):base(artikel,FolgeverarbeitungsTyp.BeistellArtikel)
		{
		}

		public Beistellartikel(Artikel artikel,IDataReaderEx rd):base(artikel,FolgeverarbeitungsTyp.BeistellArtikel,rd.GetInt32("folgeartikel"))
		{
			this.Listenpreis=(bool)rd.GetBoolean("bListenpreis");
			this.MengeFixiert=(bool)rd.GetBoolean("bMengeFixiert");
			this.Skontierbar=(bool)rd.GetBoolean("bSkontierbar");
			this.GültigkeitsBereich=WaWiBereich.GetByID(rd.GetInt32("eWaWiBereich"));
			try //wg. alter templates / alter datenbankdefinition
			{
				// If this column can't be read, fbaa keeps its default 0, which is ImmerVerwenden.
				fbaa=(FolgeBeistellArtikelAnwendung)rd.GetInt32("eVorschlagen");
			}
			catch
			{
			}
			this.Einzelpreis=(decimal)rd.GetDecimal("fpEinzelpreis");
			this.Menge=(decimal)rd.GetDecimal("fpMenge");
			// Sets only the ID; the Artikel itself is loaded on the first read of FolgeArtikel.
			folgeArtikelID=rd.GetInt32("FolgeArtikelID");
		}

		public override void Save()
		{
			// Saving needs the parent article, because it fills the ArtikelID column.
			if(ParentArtikel==null)
				throw new ZephirIllegalOperationException();
			Parameter[] p=new Parameter[]
								{
									new Parameter("eTyp",FolgeverarbeitungsTyp.BeistellArtikel),
									new Parameter("bListenpreis",Listenpreis),
									new Parameter("bMengeFixiert",MengeFixiert),
									new Parameter("bSkontierbar",Skontierbar),
									new Parameter("eWaWiBereich",GültigkeitsBereich),
									new Parameter("fpEinzelpreis",Einzelpreis),
									new Parameter("eVorschlagen",(int)fbaa),
									new Parameter("fpMenge",Menge),
									new Parameter("FolgeArtikelID",FolgeArtikel),
									new Parameter("ArtikelID",ParentArtikel),
								};
			if(IsNew)
				id=User.Current.Datenbankverbindung.InsertValues_ID("FolgeArtikel",p);
			else
				User.Current.Datenbankverbindung.UpdateValues("FolgeArtikel","FolgeArtikel="+ID,p);
		}

		public override void Delete()
		{
			User.Current.Datenbankverbindung.DeleteRow("FolgeArtikel","FolgeArtikel="+ID);
		}
	}
}
