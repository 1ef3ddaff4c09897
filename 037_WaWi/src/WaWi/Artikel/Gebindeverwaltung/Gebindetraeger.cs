/*
 * A container-carrier follow-up article of a parent article, stored as one row of the folgeartikel
 * table with the Gebindeträger type. An instance is created new for an article, read from a reader
 * already positioned on a row, or loaded by row ID; Save then inserts or updates that row, and
 * Delete removes it. The proposal mode and two flags are packed into the single eVorschlagen
 * column. Gebindeträgerladen finds the carrier that links a part article to a carrier article
 * number.
 */
using System;
using DatabaseLibrary;
using System.Data;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Artikelstamm;
using FiBuModul.Base;

namespace WaWi.Artikel.Gebindeverwaltung
{
	public class Gebindeträger : FolgeverarbeitungsObjekt
	{
		#region Constructors

		public Gebindeträger(WaWi.Artikel.Artikelstamm.Artikel artikel)
			: base(artikel, FolgeverarbeitungsTyp.Gebindeträger)
		{
		}

		/// <summary>
		/// The reader must already point to a folgeartikel row, and the base constructor takes the
		/// row ID from FolgeArtikel. eVorschlagen is unpacked into the mode (value % 4) and the
		/// flags for bit values 4 and 8. For example, 13 gives mode 1 with KBS and LBS both true.
		/// </summary>
		public Gebindeträger(WaWi.Artikel.Artikelstamm.Artikel artikel, IDataReaderEx rd)
			: base(artikel, FolgeverarbeitungsTyp.Gebindeträger, rd.GetInt32("FolgeArtikel"))
		{
			int e = rd.GetInt32("eVorschlagen");

			listenpreis = rd.GetBoolean("bListenpreis");
			skontierbar = rd.GetBoolean("bSkontierbar");
			mengeFixiert = rd.GetBoolean("bMengeFixiert");
			gültigkeitsBereich = WaWiBereich.GetByID(rd.GetInt32("eWaWiBereich"));

			try
			{
				fbaa = (FolgeartikelAnwendung)(e % 4);
			}
			catch
			{
			}
			kbs = (e & 4) == 4;
			lbs = (e & 8) == 8;
			menge = rd.GetDecimal("fpMenge");
			einzelpreis = rd.GetDecimal("fpEinzelpreis");
			gebindeträgerartikelID = rd.GetInt32("FolgeArtikelID");
		}

		/// <summary>
		/// Unpacks eVorschlagen the same way as the reader constructor. When parentartikel is null,
		/// the parent is loaded from the row's ArtikelID. If no row is found, the object keeps its
		/// field defaults and no ID is set.
		/// </summary>
		public Gebindeträger(int GebindeträgerID, WaWi.Artikel.Artikelstamm.Artikel parentartikel)
		{
			this.dbConn = User.Current.Datenbankverbindung;

			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM folgeartikel WHERE FolgeArtikel=" + GebindeträgerID.ToString()))
			{
				if (rd.Read())
				{
					int eVor = rd.GetInt32("eVorschlagen");
					gebindeträgerartikelID = rd.GetInt32("FolgeArtikelID");
					listenpreis = rd.GetBoolean("bListenpreis");
					skontierbar = rd.GetBoolean("bSkontierbar");
					mengeFixiert = rd.GetBoolean("bMengeFixiert");
					gültigkeitsBereich = WaWiBereich.GetByID(rd.GetInt32("eWaWiBereich"));
					try
					{
						fbaa = (FolgeartikelAnwendung)(eVor % 4);
					}
					catch
					{
					}
					kbs = (eVor & 4) == 4;
					lbs = (eVor & 8) == 8;
					menge = rd.GetDecimal("fpMenge");
					einzelpreis = rd.GetDecimal("fpEinzelpreis");

					if (parentartikel == null)
					{
						this.ParentArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(rd.GetInt32("ArtikelID"));
					}
					else
					{
						this.ParentArtikel = parentartikel;
					}

					this.ID = GebindeträgerID;
					this.FolgeverarbeitungsTyp = FolgeverarbeitungsTyp.Gebindeträger;
				}
			}

		}

		#endregion

		#region Variablen

		/// <summary>
		/// 0 means no carrier article. The GebindeträgerArtikel getter loads the article once from
		/// this ID and caches it, and the setter keeps the ID and the object in step.
		/// </summary>
		private int gebindeträgerartikelID = 0;
		private WaWi.Artikel.Artikelstamm.Artikel gebindeträgerArtikel;
		private DB_Connection dbConn;

		#endregion

		#region Properties

		public override string Beschreibung
		{
			get
			{
				// Requires a carrier article. With Menge 2 the text is "2", the translated " mal
				// ", then the carrier article's name.
				return this.Menge.ToString() + Sprachtools.Translate(" mal ") + this.GebindeträgerArtikel.Bezeichnung;
			}
		}

		public WaWi.Artikel.Artikelstamm.Artikel GebindeträgerArtikel
		{
			get
			{
				if (DatensatzToolkit.IsValidID(gebindeträgerartikelID) && gebindeträgerArtikel == null)
				{
					gebindeträgerArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(gebindeträgerartikelID);
				}
				return gebindeträgerArtikel;
			}
			set
			{
				gebindeträgerArtikel = value;
				gebindeträgerartikelID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		private FolgeartikelAnwendung fbaa;

		public FolgeartikelAnwendung FolgeartikelAnwendung
		{
			get { return fbaa; }
			set { fbaa = value; }
		}


		private bool kbs;

		public bool KBS
		{
			get { return kbs; }
			set { kbs = value; }
		}

		private bool lbs;

		public bool LBS
		{
			get { return lbs; }
			set { lbs = value; }
		}

		private WaWiBereich gültigkeitsBereich = WaWiBereich.EinkaufUndVerkauf;

		public WaWiBereich GültigkeitsBereich
		{
			get { return gültigkeitsBereich; }
			set { gültigkeitsBereich = value; }
		}

		private decimal einzelpreis;

		public decimal Einzelpreis
		{
			get
			{
				// When Listenpreis is set and a carrier article exists, the first price-list entry
				// replaces the stored value. Save writes whatever this getter returns into
				// fpEinzelpreis.
				if (this.Listenpreis && this.GebindeträgerArtikel != null)
				{
					return this.GebindeträgerArtikel.PreisListe[0];
				}
				else
				{
					return einzelpreis;
				}
			}
			set { einzelpreis = value; }
		}

		/// <summary>
		/// New carriers default to list price, Menge 1 and the EinkaufUndVerkauf area; both reading
		/// constructors overwrite these values from the row.
		/// </summary>
		private bool listenpreis = true;

		public bool Listenpreis
		{
			get { return listenpreis; }
			set { listenpreis = value; }
		}

		private decimal menge = 1;

		public decimal Menge
		{
			get { return menge; }
			set { menge = value; }
		}

		private bool mengeFixiert;

		public bool MengeFixiert
		{
			get { return mengeFixiert; }
			set { mengeFixiert = value; }
		}

		private bool skontierbar;

		public bool Skontierbar
		{
			get { return skontierbar; }
			set { skontierbar = value; }
		}
		#endregion

		public override void Delete()
		{
			User.Current.Datenbankverbindung.DeleteRow("folgeartikel", "FolgeArtikel=" + id.ToString());
		}

		/// <summary>
		/// Throws without a parent article. eVorschlagen is packed as mode + 4 for KBS + 8 for LBS,
		/// which reverses the constructors' unpacking while the mode stays below 4. IsNew chooses
		/// between an insert, which stores the new row ID, and an update of the existing row.
		/// </summary>
		public override void Save()
		{
			if (ParentArtikel == null)
			{
				throw new ZephirIllegalOperationException();
			}

			Parameter[] para = new Parameter[]{
				new Parameter("eTyp", FolgeverarbeitungsTyp.Gebindeträger.ID), 
				new Parameter("bListenpreis", Listenpreis), 
				new Parameter("bSkontierbar", Skontierbar), 
				new Parameter("bMengeFixiert", MengeFixiert), 
				new Parameter("fpEinzelpreis", Einzelpreis), 
				new Parameter("eWaWiBereich", GültigkeitsBereich), 
				new Parameter("eVorschlagen", (short)fbaa + (this.kbs ? (short)4 : (short)0) + (this.lbs ? (short)8 : (short)0)), 
				new Parameter("fpMenge", Menge), 
				new Parameter("FolgeArtikelID", GebindeträgerArtikel), 
				new Parameter("ArtikelID", ParentArtikel)
			};

			if (this.IsNew)
			{
				id = User.Current.Datenbankverbindung.InsertValues_ID("folgeartikel", para);
			}
			else
			{
				User.Current.Datenbankverbindung.UpdateValues("folgeartikel", "FolgeArtikel=" + id.ToString(), para);
			}
		}

		/// <summary>
		/// Returns null when no carrier article has that number, or when no folgeartikel row of the
		/// carrier type links the part article to it. A failure inside TryLoad is rethrown as
		/// ZephirRecordNotFoundException with a translated message.
		/// </summary>
		public static Gebindeträger Gebindeträgerladen(string artikelnummer, int artikelid)
		{
			Gebindeträger gebträger = null;
			WaWi.Artikel.Artikelstamm.Artikel teilartikel = WaWi.Artikel.Artikelstamm.Artikel.Load(artikelid);
			WaWi.Artikel.Artikelstamm.Artikel gebträgerartikel = null;

			try
			{
				gebträgerartikel = WaWi.Artikel.Artikelstamm.Artikel.TryLoad(artikelnummer);
			}
			catch (Exception ex)
			{
				throw new ZephirRecordNotFoundException(Sprachtools.Translate(
								"Der von Ihnen gesuchte Gebindeträger existiert nicht.") + "\r\n" + ex);
			}
			if (gebträgerartikel != null)
			{
                int folid = Convert.ToInt32(User.Current.Datenbankverbindung.gettext("SELECT FolgeArtikel FROM folgeartikel " +
                                                                                     "WHERE ArtikelID = " + teilartikel.ID + " AND FolgeArtikelID = " + gebträgerartikel.ID + " AND eTyp = " + FolgeverarbeitungsTyp.Gebindeträger.ID));

				if (folid > 0)
				{
					gebträger = new Gebindeträger(folid, teilartikel);
				}
				
			}
			return gebträger;
		}
	}
}
