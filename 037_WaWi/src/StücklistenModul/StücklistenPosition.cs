/*
 * Wraps a single row of a bill-of-materials table as a position object, with typed properties that
 * read and write the row's columns. Setting price or quantity values makes the owning list
 * recompute its derived columns. Two yes/no flags are packed as bits into the same integer column
 * that also holds the print control value. Stock-planning entries for the position are loaded from
 * the database on first access and cached. Lagerplanen then finds, creates or adjusts one of these
 * entries and saves it.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using DatabaseLibrary;
using LagerModul;
using WindowsControlLibrary;


namespace StücklistenModul
{
	/// <summary>
	/// Every property goes straight to dataRow, so the object keeps no copies of column values. The
	/// parent list must stay alive for setters that call its CalcAuxColumns.
	/// </summary>
	public class StücklistenPosition : IDatabaseRow, ILagerplanung
	{
		#region Fields (3) 

		private ZephirDataRow dataRow;
		/// <summary>
		/// Cache filled lazily by Lagerplanungen; null until that getter first runs.
		/// </summary>
		private List<Lagerplanung> lagerPlanungen;
		private Stückliste stklist;

		#endregion Fields 

		#region Constructors (3) 

		/// <summary>
		/// Wraps a row that already exists; nothing in the row is changed.
		/// </summary>
		public StücklistenPosition(Stückliste stklist, ZephirDataRow dataRow)
		{
			this.stklist = stklist;
			this.dataRow = dataRow;

		}

		/// <summary>
		/// Appends a new row to the parent's table and links it to the list by writing the list's
		/// SL_ID into it.
		/// </summary>
		public StücklistenPosition(Stückliste stklist)
		{
			this.stklist = stklist;
			this.dataRow = this.stklist.DataTable.AddDataRow();
			this.dataRow[Stückliste.iStuecklistenID] = this.stklist.SL_ID;
		}

		/// <summary>
		/// Relies on InsertRow leaving the inserted row as the table's CurrentDataRow; that row is
		/// then taken and linked to the list like in the other constructor.
		/// </summary>
		public StücklistenPosition(Stückliste stklist, int pos)
		{
			this.stklist = stklist;
			this.stklist.DataTable.InsertRow(pos);
			this.dataRow = this.stklist.DataTable.CurrentDataRow;
			this.dataRow[Stückliste.iStuecklistenID] = this.stklist.SL_ID;
		}

		#endregion Constructors 

		
		#region Methods 

		// Public Methods 
		public void Delete()
		{
			// Sub-list positions record their article ID in the parent's del_table before the row
			// is deleted, so the parent keeps track of which nested list was removed.
			if (this.dataRow.GetInt32(Stückliste.iArt) == (int)PositionsTyp.wwStkSl)
			{

				this.stklist.del_table.Add(this.dataRow.GetInt32(Stückliste.iArtikelID));
			}

			this.dataRow.Delete();

		}

		#region ILagerplanung Members

		public void Lagerplanen(LagerModul.LagerplanungsTyp Planungstyp, decimal Menge, DateTime Datum, BelegeModul.IBeleg Beleg, int PosID, LagerModul.LagerPlatz Lager, LagerModul.Option Option, bool RelativeMenge, bool Abschluß)
		{
			// Forwards to the seven-argument overload; RelativeMenge and Abschluß are not passed
			// on.
			Lagerplanen(Planungstyp, Menge, Datum, Beleg, PosID, Lager, Option);
		}
		public void Lagerplanen(LagerModul.LagerplanungsTyp Planungstyp, decimal Menge, DateTime Datum, BelegeModul.IBeleg beleg, int PosID, LagerModul.LagerPlatz Lagerplatz, LagerModul.Option Option)
		{
			Lagerplanung Lp = null;

			// Reading Lagerplanungen here also fills the cache that CreateLagerplanung appends to
			// further down. The first entry on the same storage place that fits wins. A Verfügt
			// request accepts an entry of type Verfügt, Reserviert or Bestellt. Any other request
			// accepts an entry of the same type or of its negated type.
			foreach (Lagerplanung l in Lagerplanungen)
			{
				if (l.LagerPlatz == Lagerplatz)
				{
					if (Planungstyp == LagerModul.LagerplanungsTyp.Verfügt)
					{
						if (l.LagerplanungsTyp != LagerModul.LagerplanungsTyp.Verfügt &&
							l.LagerplanungsTyp != LagerModul.LagerplanungsTyp.Reserviert &&
							l.LagerplanungsTyp != LagerModul.LagerplanungsTyp.Bestellt)
						{ continue; }

						Lp = l;
						break;
					}
					else if (l.LagerplanungsTyp == Planungstyp ||
							 l.LagerplanungsTyp == Planungstyp.Negate())
					{
						Lp = l;
						break;
					}
				}
			}

			// With no matching entry, removal does nothing at all; only adding creates a new
			// entry.
			if (Lp == null)
			{
				if (Option == LagerModul.Option.WareHinzufügen)
				{
					Lp = CreateLagerplanung(Planungstyp);
					Lp.ArtikelID = ArtikelID;
				}
				else
				{
					return;
				}
			}

			{

				// m is the signed change: +Menge when adding, −Menge when removing.
				decimal m = Option == LagerModul.Option.WareHinzufügen ? Menge : decimal.Negate(Menge);

				// Adding replaces the stored amount rather than summing with it. Removing
				// subtracts Menge: removing 2 from a stored 5 gives m = −2 and 5 + (−2) = 3 in the
				// else branch.
				if (m >= 0)
				{
					if (Option == LagerModul.Option.WareHinzufügen)
					{ Lp.Menge = m; }
					else
					{ Lp.Menge -= m; };
				}
				else
				{
					// When adding, a negative m flips the entry's type to its negated form, so the stored
					// amount stays positive when adding. Example: adding -3 stores 3 under the
					// negated type.
					if (Option == LagerModul.Option.WareHinzufügen)
					{ Lp.LagerplanungsTyp = Lp.LagerplanungsTyp.Negate(); Lp.Menge = decimal.Negate(m); }
					else
					{ Lp.Menge += m; }
				}

				// Only an add refreshes the entry's place, date, business partner, document number
				// and the document, document position and bill-of-materials position IDs. A
				// removal keeps the earlier values.
				if (Option == LagerModul.Option.WareHinzufügen)
				{
					Lp.LagerPlatz = Lagerplatz;
					Lp.Termin = Datum;
					Lp.Geschäftspartner = beleg.Geschäftspartner == null ? "" : beleg.Geschäftspartner.Firmenname;
					Lp.Belegnummer = beleg.VolleNummer;
					Lp.WaWiBelegID = ((IDatabaseRow)beleg).ID;
					Lp.WaWiBelegPosID = PosID;
					Lp.StklstPosID = ID;
				}

				Lp.Save();
			}
		}
		#endregion

		/// <summary>
		/// Resets the row to blank defaults: quantity 1, price unit 1, unit "Stück", zero prices,
		/// and −1 for cost unit, cost centre and tax key. TextPos is not read.
		/// </summary>
		public void SetInitValues(bool TextPos)
		{
			this.ArtikelID = 0;
			this.Artikelnummer = "";
			this.Bezeichnung = "";
			this.Beschreibung = "";
			this.Beschreibung2 = "";
			this.ZeichnungsNummer = "";
			this.ZeichnungsVersion = "";
			this.ZeichnungsDatum = null;
			this.PreisProMenge = 1;
			this.EkPreis = 0;
			this.Einzelpreis = 0;
			this.Gesamtpreis = 0;
			this.Rabatt = 0;
			this.Menge = 1;
			this.EzLohnminuten = 0;
			this.Einheit = "Stück";
			this.LagerplatzID = 0;
			this.SerialChargenType = 0;
			this.KostentraegerID = -1;
			this.KostenstelleID = -1;
			this.StSchl_VK = -1;
			this.DSZ = 0;
		}
		#endregion

		#region Properties 

		// Public Properties 

		public PositionsTyp Art
		{
			get
			{
				// Read as a signed byte, so the column holds small type codes; Positionstyp reads
				// the same column.
				return (PositionsTyp)this.dataRow.GetSByte(Stückliste.iArt);
			}
			set
			{
				this.dataRow[Stückliste.iArt] = value;
			}
		}

		public int ArtikelID
		{
			get
			{
				return this.dataRow.GetNullsafeInt(Stückliste.iArtikelID);
			}
			set
			{
				this.dataRow[Stückliste.iArtikelID] = value;
			}
		}

		public string Artikelnummer
		{
			get
			{
				return this.dataRow.GetString(Stückliste.iArtikelnummer);
			}
			set
			{
				this.dataRow[Stückliste.iArtikelnummer] = value;
			}
		}

		public int SerialChargenType
		{
			get
			{
				return this.dataRow.GetNullsafeInt(Stückliste.iSerialChargenType);
			}
			set
			{
				this.dataRow[Stückliste.iSerialChargenType] = value;
			}
		}

		public ArtikelModul.SerienNrVerw SerienNrVerw
		{
			get
			{
				// SerialChargenType packs three 2-bit settings: bits 0–1 serial numbers, bits 2–3
				// drawing numbers, bits 4–5 batch numbers. Example: 22 (binary 010110) gives
				// serial 2, drawing 1, batch 1.
				return ArtikelModul.SerienNrVerw.GetByID(SerialChargenType & 3);
			}
		}

		public ArtikelModul.ZeichnungsNrVerw ZeichnungsNrVerw
		{
			get
			{
				return ArtikelModul.ZeichnungsNrVerw.GetByID((SerialChargenType >> 2) & 3);
			}
		}

		public ArtikelModul.ChargenNrVerw ChargenNrVerw
		{
			get
			{
				return ArtikelModul.ChargenNrVerw.GetByID((SerialChargenType >> 4) & 3);
			}
		}

		public SingleObjects Objekte
		{
			get
			{
				// Read by column name, not by index; the "as" cast yields null if the cell holds
				// anything other than SingleObjects.
				return this.dataRow["Objekte"] as SingleObjects;
			}
			set
			{
				this.dataRow["Objekte"] = value;
			}
		}
		public string Bezeichnung
		{
			get
			{
				return this.dataRow.GetString(Stückliste.iBezeichnung);
			}
			set
			{
				this.dataRow[Stückliste.iBezeichnung] = value;
			}
		}
		public string Bezeichnung_mit_Marker
		{
			get
			{
				string richText = RichText;
				// Empty or whitespace-only rich text gives "" without calling the converter.
				if (richText == null || richText.Trim() == "")
				{
					return "";
				}
				else { return WindowsControlLibrary.Misc.Converter.VorschauText(richText); }
			}
		}
		public string Beschreibung
		{
			get
			{
				return this.dataRow.GetString(Stückliste.iBeschreibung);
			}
			set
			{
				this.dataRow[Stückliste.iBeschreibung] = value;
			}
		}

		public string Beschreibung2
		{
			get
			{
				return this.dataRow.GetNullsafeString(Stückliste.iBeschreibung2);
			}
			set
			{
				this.dataRow[Stückliste.iBeschreibung2] = value;
			}
		}

		public string ZeichnungsNummer
		{
			get
			{
				return this.dataRow.GetString(Stückliste.iZeichnNummer);
			}
			set
			{
				this.dataRow[Stückliste.iZeichnNummer] = value;
			}
		}

		public string ZeichnungsVersion
		{
			get
			{
				return this.dataRow.GetString(Stückliste.iZeichnVersion);
			}
			set
			{
				this.dataRow[Stückliste.iZeichnVersion] = value;
			}
		}

		public ZephirDate ZeichnungsDatum
		{
			get
			{
				return this.dataRow.GetZephirDate(Stückliste.iZeichnDatum);
			}
			set
			{
				this.dataRow[Stückliste.iZeichnDatum] = value;
			}
		}

		public string _DSZ
		{
			get
			{
				// Text form of the raw DSZ value. It includes the Markiert and KalkulationsSperre
				// bits, because they are stored in the same column.
				return Stückliste.GetDruckSteuerzeichen(this.dataRow.GetInt32(Stückliste.iDSZ));
			}
		}

		public int DSZ
		{
			get
			{
				return this.dataRow.GetInt32(Stückliste.iDSZ);
			}
			set
			{
				this.dataRow[Stückliste.iDSZ] = value;
			}
		}

		public decimal Rabatt
		{
			get
			{
				return this.dataRow.GetDecimal(Stückliste.iRabatt);
			}
			set
			{
				this.dataRow[Stückliste.iRabatt] = value;
			}
		}

		public string Einheit
		{
			get
			{
				return this.dataRow.GetString(Stückliste.iEinheitID);
			}
			set
			{
				this.dataRow[Stückliste.iEinheitID] = value;
			}
		}

		public int ID
		{
			get
			{
				return this.dataRow.GetInt32(Stückliste.iStklst_PosID);
			}
			set
			{
				this.dataRow[Stückliste.iStklst_PosID] = value;
			}
		}

		public int StuecklistenID
		{
			get
			{
				return this.dataRow.GetInt32(Stückliste.iStuecklistenID);
			}
			set
			{
				this.dataRow[Stückliste.iStuecklistenID] = value;
			}
		}

		public decimal EkPreis
		{
			get
			{
				return this.dataRow.GetDecimal(Stückliste.iEK);
			}
			set
			{
				this.dataRow[Stückliste.iEK] = value;
				// Each price or quantity setter triggers CalcAuxColumns on the whole list. Rabatt,
				// for example, does not, so derived values stay stale until one of these setters
				// runs.
				this.stklist.CalcAuxColumns(false);
			}
		}

		public decimal Einzelpreis
		{
			get
			{
				return this.dataRow.GetDecimal(Stückliste.iEinzelpreis);
			}
			set
			{
				this.dataRow[Stückliste.iEinzelpreis] = value;
				this.stklist.CalcAuxColumns(false);
			}
		}

		public decimal Gesamtpreis
		{
			get
			{
				return this.dataRow.GetDecimal(Stückliste.iGesamtpreis);
			}
			set
			{
				this.dataRow[Stückliste.iGesamtpreis] = value;
				this.stklist.CalcAuxColumns(false);
			}
		}
		public decimal Marge
		{
			get
			{
				return this.dataRow.GetDecimal(Stückliste.iMarge);
			}
		}

		public decimal Ertrag
		{
			get
			{
				return this.dataRow.GetDecimal(Stückliste.iErtrag);
			}
		}

		public decimal Menge
		{
			get
			{
				// A null quantity reads as 0, so SumLohnminuten is 0 for such rows.
				if (this.dataRow.IsDBNull(Stückliste.iMenge))
				{
					return 0;
				}
				return this.dataRow.GetDecimal(Stückliste.iMenge);
			}
			set
			{
				this.dataRow[Stückliste.iMenge] = value;
				this.stklist.CalcAuxColumns(false);
			}
		}

		public decimal EzLohnminuten
		{
			get
			{
				// Labour minutes are stored in tenths: a stored 25 reads as 2.5 minutes.
				decimal d = this.dataRow.GetDecimal(Stückliste.iDeziLohnminuten) / 10M;
				return d;
			}
			set
			{
				// Convert.ToUInt16 rounds to a whole number of tenths. It throws OverflowException
				// for negative values or values above 6553.5 minutes.
				this.dataRow[Stückliste.iDeziLohnminuten] = System.Convert.ToUInt16(value * 10M);
			}
		}

		public decimal SumLohnminuten
		{
			get
			{
				// Per-unit minutes times quantity, e.g. 2.5 × 4 = 10.
				return EzLohnminuten * Menge;
			}
		}

		public decimal PreisProMenge
		{
			get
			{
				// A zero or negative price unit is corrected to 1 and written back into the row,
				// so reading this property can modify the row.
				if (this.dataRow.GetDecimal(Stückliste.iEPMenge) <= 0)
				{
					this.dataRow[Stückliste.iEPMenge] = 1M;
				}
				return this.dataRow.GetDecimal(Stückliste.iEPMenge);
			}
			set
			{
				this.dataRow[Stückliste.iEPMenge] = value;
				this.stklist.CalcAuxColumns(false);
			}
		}

		public int Position
		{
			get
			{
				return this.dataRow.GetInt32(Stückliste.iPosition);
			}
			set
			{
				this.dataRow[Stückliste.iPosition] = value;
			}
		}

		public string RichText
		{
			get
			{
				return this.dataRow.GetString(Stückliste.iRichText);
			}
			set
			{
				this.dataRow[Stückliste.iRichText] = value;
			}
		}
		public int KostentraegerID
		{
			get
			{
				return this.dataRow.GetNullsafeInt(Stückliste.iKostenträgerID);
			}
			set
			{
				// Integer key columns are written through DB_Connection.NullsafeInt instead of
				// directly.
				this.dataRow[Stückliste.iKostenträgerID] = DB_Connection.NullsafeInt(value);
			}
		}

		public int KostenstelleID
		{
			get
			{
				return this.dataRow.GetNullsafeInt(Stückliste.iKostenstelleID);
			}
			set
			{
				this.dataRow[Stückliste.iKostenstelleID] = DB_Connection.NullsafeInt(value);
			}
		}

		public int StSchl_VK
		{
			get
			{
				return this.dataRow.GetNullsafeInt(Stückliste.iStSchl_VK);
			}
			set
			{
				this.dataRow[Stückliste.iStSchl_VK] = DB_Connection.NullsafeInt(value);
			}
		}
		public int LagerplatzID
		{
			get
			{
				return this.dataRow.GetNullsafeInt(Stückliste.iLagerplatzID);
			}
			set
			{
				this.dataRow[Stückliste.iLagerplatzID] = DB_Connection.NullsafeInt(value);
			}
		}
		#endregion
		public PositionsTyp Positionstyp { get { return (PositionsTyp)dataRow.GetSByte(Stückliste.iArt); } }
		public Stückliste Stückliste { get { return stklist; } }
		/// <summary>
		/// Bit mask 262144 (bit 18) of the DSZ column.
		/// </summary>
		public bool Markiert { get { return CheckDszTag(262144); } set { ModifyDszTag(262144, value); } }
		public bool KalkulationsSperre
		{
			get { return CheckDszTag(524288); }
			set 
			{ 
				// Zwischensumme positions silently ignore the setter and keep their current flag.
				if(Art != PositionsTyp.Zwischensumme)
				{
					ModifyDszTag(524288, value); 
				}
			}
		}
		/// <summary>
		/// Display forms of the two flags: "*" when set, "" otherwise.
		/// </summary>
		public string _KalkulationsSperre { get { return CheckDszTag(524288) ? "*" : ""; } }
        public string _Markiert { get { return CheckDszTag(262144) ? "*" : ""; } }

		public bool IsNew { get { return this.dataRow.IsNew; } }

		// Private Methods 
		private bool CheckDszTag(int i)
		{
			// BitVector32 indexed by an int mask returns true only if all bits of the mask are
			// set.
			BitVector32 d = new BitVector32(dataRow.GetInt32(Stückliste.iDSZ));

			return d[i];

		}
		private void ModifyDszTag(int i, bool bSet)
		{
			Int32 DSZ = Stückliste.iDSZ;
			// Read, change one bit, write back: the other DSZ bits, including the print control
			// value, stay unchanged.
			BitVector32 d = new BitVector32(this.dataRow.GetInt32(DSZ));
			d[i] = bSet;
			this.dataRow[DSZ] = d.Data;
		}

		private Lagerplanung Lagerplanung(LagerModul.LagerplanungsTyp Planungstyp)
		{
			// Looks up the planning entry of the given type for this position. If there is none,
			// it returns a new entry of that type that has not been saved.
			object o = User.Current.Datenbankverbindung.getScalar("SELECT LagerplanungID FROM lagerplanung WHERE ePlanungstyp=" + (int)(EnumWrapper)Planungstyp + " AND StklstPosID=" + ID, new Parameter[] { });

			if (o == null)
			{ return new Lagerplanung(Planungstyp); }

			return new Lagerplanung(Convert.ToInt32(o));
		}

		public ReadOnlyCollection<Lagerplanung> Lagerplanungen
		{
			get
			{
				if (lagerPlanungen == null)
				{
					// Loaded only once per object; later database changes are not seen, and
					// entries added through CreateLagerplanung appear only in this cache.
					var lpids = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT LagerplanungID FROM lagerplanung WHERE StklstPosID=" + ID, new Parameter[] { });

					if (lpids != null)
					{
						lagerPlanungen = new List<Lagerplanung>();
						foreach (int id in lpids)
						{
							lagerPlanungen.Add(new Lagerplanung(id));
						}
					}
				}

				return lagerPlanungen.AsReadOnly();
			}
		}

		/// <summary>
		/// Appends to the cached list, so Lagerplanungen must already have been read; Lagerplanen
		/// ensures that by iterating it first. The new entry is not saved here.
		/// </summary>
		private Lagerplanung CreateLagerplanung(LagerModul.LagerplanungsTyp Typ)
		{
			Lagerplanung l = new Lagerplanung(Typ);

			lagerPlanungen.Add(l);

			return l;
		}
	} // END class StücklistenPosition

}
