/*
 * Wraps one row of a position's serials table as a single serial or lot object and exposes its
 * columns as typed properties. Related article, manufacturer and supplier objects are loaded by ID
 * on first read and cached until the matching ID changes. Three constructors either wrap an
 * existing row, add a new row seeded from the previous object or from the position and its
 * document, or copy another object into a new position for a transfer. Each constructor stores the
 * object in the row's object index, so row and object refer to each other. Remaining quantities
 * are read from follow-up purchase documents, and MaxÜberführungsmenge combines them to cap a
 * transfer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;

using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;

using WaWi.Geschäftspartner;

using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary.Globalization;

using Fenvito.Dal.Schema;

#nullable enable
namespace WaWi.Belege.Serials
{
	public class PositionsEinzelObjekt : IPositionsEinzelObjekt_Ex
	{
		/// <summary>
		/// The article, manufacturer and supplier fields cache entities loaded from the row's IDs;
		/// the HerstellerID and LieferantID setters reset their caches.
		/// </summary>
		private IArtikelPosition pos;
		private ZephirDataRow zdr;
		private WaWi.Artikel.Artikelstamm.Artikel artikel;
		private Lieferant hersteller;
		private Lieferant lieferant;
		private Kunden verkaufskonsignationskunde;
		private WaWi.Geschäftspartner.Geschäftspartner geschäftspartner;
		/// <summary>
		/// These three values live only in this object and are not written to the row, so Save does
		/// not persist them.
		/// </summary>
		private bool towerausgelagert;
		private decimal überführungsMenge;
		private int verkaufskonsignationskundeID;

		/// <summary>
		/// When non-empty, this value is returned by HerstellerBezeichnung instead of a database
		/// lookup.
		/// </summary>
		private string herstellerBezeichnung = "";

		private string lieferantBezeichnung = "";

		/// <summary>
		/// This type never has a predecessor object.
		/// </summary>
		public IPositionsEinzelObjekt? VorgängerObjekt => null;

		public IArtikelPosition Position
		{
			[DebuggerStepThrough]
			get
			{
				return pos;
			}
		}

		public LagerPlatz? Lagerplatz
		{
			get
			{
				// The storage place is fetched through LagerManager on every read and is not
				// cached; setting null or an ID of 0 or less clears the column.
				if (zdr.GetNullsafeInt("LagerplatzID").IsValidID())
				{
					return LagerManager.GetLagerPlatz(zdr.GetInt32("LagerplatzID"));
				}
				return null;
			}
			set
			{
				if (value != null && value.ID > 0)
				{
					zdr["LagerplatzID"] = value.ID;
				}
				else
				{
					zdr["LagerplatzID"] = null;
				}
			}
		}

		public Kunden? Verkaufskonsignationskunde
		{
			get
			{
				return verkaufskonsignationskunde;
			}
			set
			{
				verkaufskonsignationskunde = value;
			}
		}

		public WaWi.Geschäftspartner.Geschäftspartner? Geschäftspartner
		{
			get
			{
				// Without a cached partner, the partner is loaded by supplier ID on every read and
				// not stored, so repeated reads may load it again.
				if (geschäftspartner == null && LieferantID != 0)
				{
					return WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(LieferantID);
				}
				return geschäftspartner;
			}
		}

		public Lieferant? Hersteller
		{
			get
			{
				// The setter goes through HerstellerID first, which clears the cache, and only
				// then stores the value; swapping the two lines would leave the cache empty.
				if ((hersteller == null) && (HerstellerID != 0))
				{
					hersteller = new Lieferant(HerstellerID);
				}
				return hersteller;
			}
			set
			{
				HerstellerID = value.GetNullSafeID();
				hersteller = value;
			}
		}

		public Lieferant? Lieferant
		{
			get
			{
				// Same lazy pattern as Hersteller; the setter order matters in the same way.
				if (lieferant == null && LieferantID != 0)
				{
					lieferant = new Lieferant(LieferantID);
				}
				return lieferant;
			}
			set
			{
				LieferantID = value.GetNullSafeID();
				lieferant = value;
			}
		}

		public LagerPlatz? LagerplatzVgPos
		{
			[DebuggerStepThrough]
			get
			{
				return null;
			}
		}

		public WaWi.Artikel.Artikelstamm.Artikel? Artikel
		{
			get
			{
				if (artikel != null)
				{
					return artikel;
				}
				// The article is loaded by variant ID once and kept; the setter needs no reset
				// because the VariantenID setter leaves the cache alone.
				if (VariantenID.IsValidID())
				{
					return artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(VariantenID);
				}
				return null;
			}
			set
			{
				artikel = value;
				VariantenID = value.GetNullSafeID();
			}
		}

		public ZephirDate EinkaufsDatum
		{
			get
			{
				return zdr.GetZephirDate("dateEinkauf");
			}
			set
			{
				zdr["dateEinkauf"] = value;
			}
		}

		public ZephirDate HerstellungsDatum
		{
			get
			{
				return zdr.GetZephirDate("dateHerstellung");
			}
			set
			{
				zdr["dateHerstellung"] = value;
			}
		}

		public ZephirDate VerfallsDatum
		{
			get
			{
				return zdr.GetZephirDate("dateVerfall");
			}
			set
			{
				zdr["dateVerfall"] = value;
			}
		}

		public bool IsNew
		{
			get
			{
				return zdr.IsNew;
			}
		}

		public bool Towerausgelagert
		{
			get
			{
				return towerausgelagert;
			}
			set
			{
				towerausgelagert = value;
			}
		}

		public decimal EKP
		{
			get
			{
				return zdr.GetDecimal("fpEKP");
			}
			set
			{
				zdr["fpEKP"] = value;
			}
		}

		public decimal Menge
		{
			get
			{
				return zdr.GetDecimal("fpMenge");
			}
			set
			{
				zdr["fpMenge"] = value;
			}
		}

		public decimal RestMenge
		{
			get
			{
				// Subtracts from Menge what follow-up purchase objects made directly from this
				// order object (no predecessor) already carry, counting every document type except
				// invoices and credit notes. For example, with Menge 10 and 4 already delivered,
				// the result is 6. Package positions query the package tables instead.
				string queryString = string.Empty;
				if (pos != null && pos.PositionsTyp == PositionsTyp.Gebinde)
				{
					queryString = string.Format("SELECT SUM(ego.fpMenge) FROM einkaufgebindeobjekt ego JOIN einkaufartikelpositionen eap ON ego.EinkaufGebindePositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp NOT IN({0},{1},{2},{3}) WHERE ego.BestellungGebindeObjektID={4} AND ego.VorgaengerGebindeObjektID IS NULL "
						, (int)BelegTyp.Rechnung_MitRabatt, (int)BelegTyp.Gutschrift_MitRabatt, (int)BelegTyp.Rechnung, (int)BelegTyp.Gutschrift, BestellungArtikelObjektID);
				}
				else
				{
					queryString = string.Format("SELECT SUM(eao.fpMenge) FROM einkaufartikelobjekt eao JOIN einkaufartikelpositionen eap ON eao.EinkaufArtikelPositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp NOT IN({0},{1},{2},{3}) WHERE eao.BestellungArtikelObjektID={4} AND eao.VorgaengerArtikelObjektID IS NULL "
						, (int)BelegTyp.Rechnung_MitRabatt, (int)BelegTyp.Gutschrift_MitRabatt, (int)BelegTyp.Rechnung, (int)BelegTyp.Gutschrift, BestellungArtikelObjektID);
				}
				object? scalar = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(queryString);
				if (scalar != null)
				{
					return Menge - Convert.ToDecimal(scalar);
				}
				return Menge;
			}
		}

		public decimal RechnungsrestMenge
		{
			get
			{
				// Mirrors RestMenge but counts only invoice and credit-note documents, so it gives
				// the quantity still to be invoiced.
				string queryString = string.Empty;
				if (pos != null && pos.PositionsTyp == PositionsTyp.Gebinde)
				{
					queryString = string.Format("SELECT SUM(ego.fpMenge) FROM einkaufgebindeobjekt ego JOIN einkaufartikelpositionen eap ON ego.EinkaufGebindePositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp IN({0},{1},{2},{3}) WHERE ego.BestellungGebindeObjektID={4} AND ego.VorgaengerGebindeObjektID IS NULL "
						, (int)BelegTyp.Rechnung_MitRabatt, (int)BelegTyp.Gutschrift_MitRabatt, (int)BelegTyp.Rechnung, (int)BelegTyp.Gutschrift, BestellungArtikelObjektID);
				}
				else
				{
					queryString = string.Format("SELECT SUM(eao.fpMenge) FROM einkaufartikelobjekt eao JOIN einkaufartikelpositionen eap ON eao.EinkaufArtikelPositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp IN({0},{1},{2},{3}) WHERE eao.BestellungArtikelObjektID={4} AND eao.VorgaengerArtikelObjektID IS NULL "
						, (int)BelegTyp.Rechnung_MitRabatt, (int)BelegTyp.Gutschrift_MitRabatt, (int)BelegTyp.Rechnung, (int)BelegTyp.Gutschrift, BestellungArtikelObjektID);
				}
				object? scalar = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(queryString);
				if (scalar != null)
				{
					return Menge - Convert.ToDecimal(scalar);
				}
				return Menge;
			}
		}

		public decimal ÜberführungsMenge
		{
			[DebuggerStepThrough]
			get
			{
				return überführungsMenge;
			}
			set
			{
				überführungsMenge = value;
			}
		}

		public int BestellungArtikelObjektID
		{
			get
			{
				// The ID column depends on the position type; BestellungGebindeObjektID below uses
				// the same logic and returns the same value.
				if (pos != null && pos.PositionsTyp == PositionsTyp.Gebinde)
				{
					return zdr.GetInt32("BestellungGebindeObjektID");
				}
				return zdr.GetInt32("BestellungArtikelObjektID");
			}
		}

		public int BestellungGebindeObjektID
		{
			get
			{
				if (pos != null && pos.PositionsTyp == PositionsTyp.Gebinde)
				{
					return zdr.GetInt32("BestellungGebindeObjektID");
				}
				return zdr.GetInt32("BestellungArtikelObjektID");
			}
		}

		public int EtikettenProCharge
		{
			get
			{
				return zdr.GetInt32("EtikettenProCharge");
			}
			set
			{
				zdr["EtikettenProCharge"] = value;
			}
		}

		public int HerstellerID
		{
			get
			{
				return zdr.GetNullsafeInt("HerstellerID");
			}
			set
			{
				// Invalid IDs are stored as null, and the cache is reset so that the next
				// Hersteller read reloads; callers treat 0 as having no manufacturer.
				zdr["HerstellerID"] = (value.IsValidID() ? value : null);
				hersteller = null;
			}
		}

		public int LagerplatzID
		{
			get
			{
				return zdr.GetNullsafeInt("LagerplatzID");
			}
			set
			{
				// Only 0 is stored as null; any other value, including a negative one, is written
				// as given.
				if (value == 0)
				{
					zdr["LagerplatzID"] = null;
				}
				else
				{
					zdr["LagerplatzID"] = value;
				}
			}
		}

		public int LieferantID
		{
			get
			{
				return zdr.GetNullsafeInt("lieferantID");
			}
			set
			{
				zdr["LieferantID"] = (value.IsValidID() ? value : null);
				lieferant = null;
			}
		}

		private int VariantenID
		{
			get
			{
				return zdr.GetInt32("variantenID");
			}
			set
			{
				zdr["variantenID"] = value;
			}
		}

		public int VerkaufskonsignationskundeID {
			set {
				verkaufskonsignationskundeID = value;
			}
			get {
				return verkaufskonsignationskundeID;
			}
		}

		public string Bemerkungen
		{
			get
			{
				return zdr.GetString("aBemerkungen");
			}
			set
			{
				// Null strings are stored as empty strings; the other text setters do the same.
				zdr["aBemerkungen"] = (value ?? "");
			}
		}

		public string Bezeichnung
		{
			get
			{
				return zdr.GetString("aBezeichnung");
			}
			set
			{
				zdr["aBezeichnung"] = (value ?? "");
			}
		}

		public string Charge
		{
			get
			{
				return zdr.GetString("aCharge");
			}
			set
			{
				zdr["aCharge"] = (value ?? "");
			}
		}

		public string? HerstellerBezeichnung
		{
			get
			{
				// The database is queried on every read when no name is cached and a manufacturer
				// ID exists; the result is not stored.
				if (herstellerBezeichnung != "" || HerstellerID == 0)
				{
					return herstellerBezeichnung;
				}
				return GetKundenBezeichnung(HerstellerID);
			}
		}

		public string? LieferantenBezeichnung
		{
			get
			{
				if (lieferantBezeichnung != "" || LieferantID == 0)
				{
					return lieferantBezeichnung;
				}
				return GetKundenBezeichnung(LieferantID);
			}
		}

		public string Serial
		{
			get
			{
				return zdr.GetString("aSerial");
			}
			set
			{
				zdr["aSerial"] = (value ?? "");
			}
		}

		public string? VerkaufskonsignationKundenBezeichnung
		{
			get
			{
				// Without a consignment customer the name is an empty string, not null.
				if (Verkaufskonsignationskunde != null)
				{
					return verkaufskonsignationskunde.FirmBez1;
				}
				return "";
			}
		}

		public string Version
		{
			get
			{
				return zdr.GetString("aVersion");
			}
			set
			{
				zdr["aVersion"] = (value ?? "");
			}
		}

		public string Zeichnungsnummer
		{
			get
			{
				return zdr.GetString("aZeichnungsnummer");
			}
			set
			{
				zdr["aZeichnungsnummer"] = (value ?? "");
			}
		}

		/// <summary>
		/// Wraps an already loaded row without changing any of its columns.
		/// </summary>
		public PositionsEinzelObjekt(IArtikelPosition Pos, ZephirDataRow ZDR)
		{
			pos = Pos;
			zdr = ZDR;
			zdr[zdr.ObjektIndex] = this;
		}

		public PositionsEinzelObjekt(IArtikelPosition Pos)
		{
			pos = Pos;
			// The position's object collection must be a BasisPositionsObjektCollection, because
			// the new row is added to its serials table.
			BasisPositionsObjektCollection eo = ((BasisPositionsObjektCollection)Pos.EinzelObjekte);
			zdr = eo.SerialsTable.AddDataRow();
			// Package positions link the row through the package column and all others through the
			// article column.
			if(pos != null && pos.PositionsTyp == PositionsTyp.Gebinde)
			{
				zdr["BestellungGebindePositionenID"] = pos.ID;
			}
			else
			{
				zdr["BestellungArtikelPositionenID"] = pos.ID;
			}

			zdr[zdr.ObjektIndex] = this;
			this.Lagerplatz = Pos.ZielLager;
			this.Serial = "";
			this.Charge = "";
			// When object quantities are shown, the default quantity is whatever is still
			// unassigned. For example, 5 units with factor 2 make 10, and with 6 already assigned
			// to objects the result is 4. Otherwise it is 1 or -1, following the sign of the
			// position quantity.
			this.Menge = PositionsToolkit.ObjektMengeAnzeigen(Pos) ? PositionsToolkit.GetArtikelpositionMengeMultipliziert(Pos, Pos.Menge, Pos.FaktorEkZuLagerZurBerechnung) - eo.GesamtMenge : ((Pos.Menge < 0M) ? -1M : 1M);
			this.Zeichnungsnummer = "";
			// The Count check and index Count - 2 treat the new object as the last entry, so its
			// fields are copied from the entry before it.
			if (eo.Count > 1)
			{
				IPositionsEinzelObjekt iPositionsEinzelObjekt = eo[eo.Count - 2];
				this.Hersteller = iPositionsEinzelObjekt.Hersteller;
				if (iPositionsEinzelObjekt.LieferantID != 0)
				{
					try
					{
						// For consignment positions the supplier is reloaded from the provisioning
						// customer's ID; if that fails, the exception is swallowed and the
						// supplier stays unset.
						if (iPositionsEinzelObjekt.Position.PositionsTyp == PositionsTyp.Konsignation)
						{
							this.Lieferant = Lieferant.BeistellKunde_als_Lieferant_laden(iPositionsEinzelObjekt.LieferantID);
						}
						else
						{
							this.Lieferant = iPositionsEinzelObjekt.Lieferant;
						}
					}
					catch
					{
					}
				}
				this.EinkaufsDatum = iPositionsEinzelObjekt.EinkaufsDatum;
				this.VerfallsDatum = iPositionsEinzelObjekt.VerfallsDatum;
				this.HerstellungsDatum = iPositionsEinzelObjekt.HerstellungsDatum;
				this.EKP = iPositionsEinzelObjekt.EKP;
				this.Bezeichnung = iPositionsEinzelObjekt.Bezeichnung;
				this.Bemerkungen = iPositionsEinzelObjekt.Bemerkungen;
				this.Artikel = iPositionsEinzelObjekt.Artikel;
				this.Zeichnungsnummer = iPositionsEinzelObjekt.Zeichnungsnummer;
				this.Version = iPositionsEinzelObjekt.Version;
				// Returning here skips the defaults taken from the position and document below.
				return;
			}
			this.Bezeichnung = Pos.Bezeichnung1;
			this.Bemerkungen = Pos.Bezeichnung2;
			this.EKP = Pos.EKP;
			// On purchase documents the purchase date comes from the document's due date and the
			// supplier from its business partner; otherwise the supplier is taken from the article
			// master, if there is one.
			if (BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp))
			{
				this.EinkaufsDatum = pos.Beleg.FälligkeitsDatum;
				this.Lieferant = (Lieferant)pos.Beleg.Geschäftspartner;
			}
			else if (Pos.Artikel != null)
			{
				this.Lieferant = Pos.Artikel.BasisArtikel.Lieferant;
			}
			if (Pos.Artikel != null)
			{
				this.Hersteller = Pos.Artikel.BasisArtikel.Hersteller;
				this.Artikel = Pos.Artikel;
				this.Zeichnungsnummer = Pos.Artikel.BasisArtikel.Zeichnungsnummer;
				this.Version = Pos.Artikel.BasisArtikel.Version;
			}
			else
			{
				// Zeichnungsnummer was already cleared above, so only Version still needs a
				// default.
				this.Version = "";
			}
		}

		/// <summary>
		/// Builds the object for a transfer into another position; its quantity is the source's
		/// transfer quantity, not the source's Menge.
		/// </summary>
		public PositionsEinzelObjekt(BasisArtikelPosition Pos, PositionsEinzelObjekt Objekt)
		{
			pos = Pos;
			zdr = ((BasisPositionsObjektCollection)Pos.EinzelObjekte).SerialsTable.AddDataRow();
			zdr[zdr.ObjektIndex] = this;
			if (pos != null && pos.PositionsTyp == PositionsTyp.Gebinde)
			{
				zdr["BestellungGebindePositionenID"] = pos.ID;
			}
			else
			{
				zdr["BestellungArtikelPositionenID"] = pos.ID;
			}
			Menge = Objekt.ÜberführungsMenge;
			Serial = Objekt.Serial;
			Charge = Objekt.Charge;
			EtikettenProCharge = Objekt.EtikettenProCharge;
			Zeichnungsnummer = Objekt.Zeichnungsnummer;
			Bemerkungen = Objekt.Bemerkungen;
			Bezeichnung = Objekt.Bezeichnung;
			EinkaufsDatum = Objekt.EinkaufsDatum;
			EKP = Objekt.EKP;
			// IDs are copied instead of entity objects, so manufacturer and supplier load lazily
			// on first read.
			HerstellerID = Objekt.HerstellerID;
			LieferantID = Objekt.LieferantID;
			HerstellungsDatum = Objekt.HerstellungsDatum;
			VerfallsDatum = Objekt.VerfallsDatum;
			EinkaufsDatum = Objekt.EinkaufsDatum;
			VariantenID = Objekt.VariantenID;
			Lagerplatz = Objekt.Lagerplatz;
			Version = Objekt.Version;
		}

		/// <summary>
		/// Returns the objects of artikelposition that are linked to this package object in the
		/// mapping table, in artikelposition's order; a non-package position gives an empty list.
		/// </summary>
		public List<IPositionsEinzelObjekt> LadeArtikelObjekteAusGebindeObjekt(IArtikelPosition artikelposition)
		{
			List<IPositionsEinzelObjekt> liste = new List<IPositionsEinzelObjekt>();
			if(Position.PositionsTyp != PositionsTyp.Gebinde)
			{
				return liste;
			}

			string sql = "SELECT BestellungArtikelObjektID AS ID FROM GebindeBestellungArtikelObjektZuordnung ";
			sql += "WHERE BestellungGebindeObjektID = " + BestellungGebindeObjektID.ToString();

			List<int> ids = new List<int>();
			using (IDataReaderEx dataReader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (dataReader.Read())
				{
					var id = dataReader.GetInt32("ID");
					// Duplicate mapping rows are ignored, so each linked object is matched once.
					if(!ids.Contains(id))
					{
						ids.Add(id);
					}
				}
			}

			foreach(IPositionsEinzelObjekt ob in artikelposition.EinzelObjekte)
			{
				if(ids.Contains(ob.BestellungArtikelObjektID))
				{
					liste.Add(ob);
				}
			}
			return liste;
		}

		public void Save()
		{
			// This writes through the row's whole table rather than through this row alone.
			zdr.Table.Update();
		}

		public void Delete()
		{
			zdr.Delete();
		}

		private string GetKundenBezeichnung(int KundenID)
		{
			// Manufacturer and supplier IDs are both resolved against the customer table, using
			// the first company name column.
			KundenTable kunden = Tables.Kunden;
			SelectQuery query = new SelectQuery();
			query.Select(new TableColumn[] { kunden.aFirm1 });
			query.From(new Table[] { kunden });
			query.Where(kunden.KundenID == KundenID);
			using (IDataReaderEx dataReader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query.QueryString))
			{
				// A customer ID with no matching row gives an empty name.
				if (!dataReader.Read())
				{
					return "";
				}
				return dataReader.GetString(kunden.aFirm1.ColumnName);
			}
		}

		public bool EntsprichtIdentifikationsdaten(IPositionsEinzelObjekt vergleichsobjekt)
		{
			// Two objects match only if all fourteen listed values compare equal with ==;
			// quantities are not compared, and entity values use whatever equality their types
			// define.
			return Charge == vergleichsobjekt.Charge
				&& Artikel == vergleichsobjekt.Artikel
				&& EinkaufsDatum == vergleichsobjekt.EinkaufsDatum
				&& EKP == vergleichsobjekt.EKP
				&& Geschäftspartner == vergleichsobjekt.Geschäftspartner
				&& Hersteller == vergleichsobjekt.Hersteller
				&& HerstellungsDatum == vergleichsobjekt.HerstellungsDatum
				&& Lagerplatz == vergleichsobjekt.Lagerplatz
				&& Lieferant == vergleichsobjekt.Lieferant
				&& Position == vergleichsobjekt.Position
				&& Serial == vergleichsobjekt.Serial
				&& VerfallsDatum == vergleichsobjekt.VerfallsDatum
				&& Version == vergleichsobjekt.Version
				&& Zeichnungsnummer == vergleichsobjekt.Zeichnungsnummer;
		}

		public static decimal MaxÜberführungsmenge(IPositionsEinzelObjekt Obj, BelegTyp ZielbelegTyp)
		{
			// The cap starts at the position's maximum object quantity. A non-zero remainder whose
			// sign differs from it throws.
			decimal Rest = Obj.RestMenge;
			decimal Menge = Obj.Position.GetMaximaleObjektMengeUmrechnung();
			decimal RechnungsMenge = Obj.RechnungsrestMenge;
			if (RechnungsMenge != Decimal.Zero && Math.Sign(RechnungsMenge) != Math.Sign(Menge))
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Restmenge der Serial zu groß"));
			}
			if (Rest != Decimal.Zero && Math.Sign(Rest) != Math.Sign(Menge))
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Restmenge der Serial zu groß"));
			}
			// Each document type in the transfer chain caps the result by magnitude: invoice types
			// by the invoice remainder, others by the order remainder. For example, with Menge 10,
			// Rest 6, RechnungsMenge 8 and a chain holding one of each, the result is 6. A zero
			// remainder caps it to 0, and an empty chain leaves Menge.
			foreach (BelegTyp koppeltyp in BelegBase.Überführungskette(Obj.Position.Beleg, ZielbelegTyp))
			{
				decimal CompareMenge = (BelegTypen.IsRechnungsbeleg(koppeltyp) ? RechnungsMenge : Rest);
				if (Math.Abs(CompareMenge) < Math.Abs(Menge))
				{
					Menge = CompareMenge;
				}
			}
			return Menge;
		}
	}
}
