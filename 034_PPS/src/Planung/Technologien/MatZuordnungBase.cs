/*
 * Wraps one database row that assigns a material or assembly to a technology position, and exposes
 * its columns as typed properties. Quantities are read and written as value-and-unit pairs. A
 * stock location falls back to the customer-supplied store, the article's default store or the
 * standard store. GetMengeVar derives a required quantity from the position and the number of
 * executions, rounding it up to the material factor when that factor is set. The cumulative
 * quantities are held in memory only, and Update saves through the row's table.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Data;
using ArtikelModul;
using LagerModul;
using PPS.Enumerations;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace PPS.Planung.Technologien
{
	public abstract class MatZuordnungBase
	{
		/// <summary>
		/// This row backs nearly every property. It is set by the constructor or the Row setter,
		/// and Update saves through its table.
		/// </summary>
		protected ZephirDataRow zdr;
		public ZephirDataRow Row
		{
			get
			{
				return zdr;
			}
			set
			{
				zdr = value;
			}
		}
		public MatBgBezug MaterialBaugruppenBezug
		{
			get
			{
				// A stored lot-size reference is reported as an output-size reference, and the
				// setter stores it the same way, so callers only ever see the latter.
				MatBgBezug m = MatBgBezug.GetByID(zdr.GetInt32("eBezug"));
				if(m.ID == MatBgBezug.BezugAufLosgröße.ID)
					return MatBgBezug.BezugAufAusbringgröße;
				else
					return m;
			}
			set
			{
				if(value.ID == MatBgBezug.BezugAufLosgröße.ID)
					zdr["eBezug"] = MatBgBezug.BezugAufAusbringgröße.ID;
				else
					zdr["eBezug"] = value.ID;
			}
		}
		public string Bemerkung
		{
			get
			{
				return zdr.GetString("aBemerkung");
			}
			set
			{
				zdr["aBemerkung"] = value;
			}
		}
		public OptionalSelected OptionalSelected
		{
			get
			{
				return (OptionalSelected)zdr.GetInt32("eOptionalSelected");
			}
			set
			{
				zdr["eOptionalSelected"] = value;
			}
		}


	
		public bool IsKundenbeistellung
		{
			get{return zdr.GetInt16("bKundenbeistellung") == 1;}
			// Stored as 1 or 0 and read as a 16-bit value, so any other stored number reads as
			// false.
			set{zdr["bKundenbeistellung"] = value ? 1 : 0;}
		}

		/// <summary>
		/// Repräsentiert die editierbare .posnum der MatZuordnung
		/// </summary>
		public int PosNum
		{
			get{return zdr.GetNullsafeInt("posnum");}
			set{zdr["posnum"] = value;}
		}

		public bool IsNew
		{
			get
			{
				// IsNew is the only property that checks for a missing row and gives a translated
				// message instead of failing inside the row access.
				if(zdr == null)
					throw new InvalidOperationException(Sprachtools.Translate("DataRow nicht zugewiesen!"));
				return zdr.IsNew;
			}
		}
		public int TechPosID
		{
			get
			{
				return zdr.GetInt32("TechPosID");
			}
			set
			{
				zdr["TechPosID"] = value;
			}
		}
		/// <summary>
		/// Repräsentiert die LagerplatzID, die im Zephir_DataRow enthalten ist.
		/// </summary>
		public int LagerplatzID
		{
			get
			{
				return zdr.GetNullsafeInt("LagerplatzID");
			}
			set
			{
				// Zero or negative IDs are written as database null instead of a number.
				if(value>0)
					zdr["LagerplatzID"] = value;
				else
					zdr["LagerplatzID"] = DBNull.Value;
			}
		}

		public WertEinheit MengeFix
		{
			get
			{
				return  WE.GetWertEinheit(zdr, "fpMengeFix");
			}
			set
			{
				// A null value is ignored, which leaves the stored quantity and unit unchanged.
				if(value != null)
				{
					zdr["fpMengeFix"] = value.Wert;
					zdr["fpMengeFixWE"] = value.AktEinheit.ID;
				}
			}
		}

		public WertEinheit GetMengeVar()
		{
			return  WE.GetWertEinheit(zdr, "fpMengeVar");
		}

		


		/// <summary>
		/// Keeps the stored location when it is set up for this variant and store type. Otherwise
		/// it returns the customer-supplied store's default place, then the article's default
		/// store, and last the standard store from the store setup.
		/// </summary>
		public int LagerplatzIDVerifizieren()
		{
			if (!LagerVariante.LagerEingerichtet(VariantenID, LagerplatzID, IsKundenbeistellung ? LagerTyp.Kundenbeistelllager : LagerTyp.Normal))
			{
				if (IsKundenbeistellung)
				{
					return LagerModul.Lager.GetKundenbeistellLager().DefaultLagerPlatz.ID;
				}
				else if ((thisArtikel != null) && (thisArtikel.DefaultLager != null))
				{
					return thisArtikel.DefaultLager.ID;
				}
				return LagerEinrichtung.GetEinrichtung().Standardlager.ID;
			}
			else
			{
				return LagerplatzID;
			}
		}


		public LagerBereich GetLagerBereich()
		{
			// Location 0 means none, so the lookup is skipped. As in LagerplatzIDVerifizieren,
			// thisArtikel is checked for null here.
			LagerBereich lb = LagerplatzID == 0 ? null : LagerManager.GetLagerBereichByLagerplatzID(LagerplatzID);
			if(lb != null)
				return lb;
			else if (IsKundenbeistellung)
				return LagerModul.Lager.GetKundenbeistellLager();
			else if(thisArtikel != null && thisArtikel.DefaultLager != null)
				return thisArtikel.DefaultLager.LagerBereich;
			else
				return LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich;
		}

		public bool Lagerführung
		{
			get
			{
				// Any exception, for example a null article or base article, makes the item count
				// as not stock-managed.
				try
				{
					return thisArtikel.BasisArtikel.Bestandführung;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Returns null when no position is given. agDurchführungen scales the row's variable
		/// quantity in a way that depends on the material reference.
		/// </summary>
		public WertEinheit GetMengeVar(TechnologiePosition techPos, decimal agDurchführungen)
		{
			if(techPos == null)
				return null;
			Technologie tech = techPos.Technologie;
			if(MaterialBaugruppenBezug == MatBgBezug.BezugAufLosgröße)
			{
				WertEinheit mengeVar = agDurchführungen * WE.GetWertEinheit(zdr, "fpMengeVar");
				if((decimal)zdr["fpMaterialFaktor"] != 0.0m)
				{
					WertEinheit materialFaktor = new WertEinheit((decimal)zdr["fpMaterialFaktor"], mengeVar.AktEinheit);
					if(mengeVar.Wert < materialFaktor.Wert)
						mengeVar = materialFaktor;
					else
					{
						decimal wert = materialFaktor.Wert;
						while(mengeVar.Wert > wert)
							wert += materialFaktor.Wert;
						mengeVar.Wert = wert;
					}						
					return mengeVar;
				}
				else
					return agDurchführungen * WE.GetWertEinheit(zdr, "fpMengeVar");
			}
			else if(MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße)
			{
				// For example, 2 executions × 0.5 per piece × a processing quantity of 10 gives
				// 10, in the unit of the row's variable quantity.
				WertEinheit mengeVar = agDurchführungen * WE.GetWertEinheit(zdr, "fpMengeVar") * techPos.BearbeitungsMenge.Wert;
				// A nonzero material factor rounds the quantity up to a multiple of it, with the
				// factor itself as the minimum. With a factor of 3, the value 2 becomes 3, 7
				// becomes 9 (steps 3, 6, 9), and 6 stays 6.
				if((decimal)zdr["fpMaterialFaktor"] != 0.0m)
				{
					WertEinheit materialFaktor = new WertEinheit((decimal)zdr["fpMaterialFaktor"], mengeVar.AktEinheit);
					if(mengeVar.Wert < materialFaktor.Wert)
						mengeVar = materialFaktor;
					else
					{
						decimal wert = materialFaktor.Wert;
						while(mengeVar.Wert > wert)
							wert += materialFaktor.Wert;
						// Only the value of the computed quantity is replaced, so its unit is
						// kept.
						mengeVar.Wert = wert;
					}						
					return mengeVar;
				}
				else
					return agDurchführungen * WE.GetWertEinheit(zdr, "fpMengeVar") * techPos.BearbeitungsMenge.Wert;
			}
			else if(MaterialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen)
			{
				// The variable part of the position is scaled by the executions and the fixed part
				// is added once, and both are multiplied by the row's variable quantity. For
				// example, 4 × 2 × 1.5 + 3 × 1.5 gives 16.5.
				WertEinheit mengeVar = agDurchführungen * techPos.MengeVar * WE.GetWertEinheit(zdr, "fpMengeVar") + techPos.MengeFix * WE.GetWertEinheit(zdr, "fpMengeVar");				
				if((decimal)zdr["fpMaterialFaktor"] != 0.0m)
				{		
					WertEinheit materialFaktor = new WertEinheit((decimal)zdr["fpMaterialFaktor"], mengeVar.AktEinheit);
					if(mengeVar.Wert < materialFaktor.Wert)
						mengeVar = materialFaktor;
					else
					{
						decimal wert = materialFaktor.Wert;
						while(mengeVar.Wert > wert)
							wert += materialFaktor.Wert;
						mengeVar.Wert = wert;
					}						
					return mengeVar;
				}
				else
					return agDurchführungen * techPos.MengeVar * WE.GetWertEinheit(zdr, "fpMengeVar") + techPos.MengeFix * WE.GetWertEinheit(zdr, "fpMengeVar");
			}
			else
				throw new ApplicationException(Sprachtools.Translate("Unbekannter Material- bzw. Baugruppenbezug"));
		}

		public WertEinheit MengeVar
		{
			get
			{
				// The unit is looked up by the ID stored in fpMengeVarWE, unlike GetMengeVar(),
				// which reads through WE.GetWertEinheit.
				return new WertEinheit(zdr.GetDecimal("fpMengeVar"), EinheitenTabelle.GetEinheitByID(zdr.GetInt16("fpMengeVarWE")));
			}
			set
			{
				if(value != null)
				{
					zdr["fpMengeVar"] = value.Wert;
					zdr["fpMengeVarWE"] = value.AktEinheit.ID;
				}
			}
		}

		public int ObertechnologieID
		{
			get
			{
				return zdr.GetInt32("ObertechnologieID");
			}
			set
			{
				zdr["ObertechnologieID"] = value;
			}
		}

		public int MatZuOrdnungID
		{
			get
			{
				return zdr.GetInt32("TechPosMatZuordnungID");
			}
		}

		/// <summary>
		/// These cumulative values have no column in the row. They stay null until a caller assigns
		/// them and are never saved by Update.
		/// </summary>
		private WertEinheit tmpVarKumuliert = null, tmpKumuliert = null, tmpEntnommen = null;
		public WertEinheit MengeVarKummuliert
		{
			get
			{
				return tmpVarKumuliert;
			}
			set
			{
				tmpVarKumuliert = value;
			}
		}

		/// <summary>
		/// Speichert die insgesamt benötigte Menge eines Artikels. Muss im Vorfeld berechnet werden. Wird dann automatisch übergeben.
		/// </summary>
		public WertEinheit MengeKummuliert
		{
			get
			{
				return tmpKumuliert;
			}
			set
			{
				tmpKumuliert = value;
			}
		}

		public WertEinheit EntnommenKummuliert
		{
			get
			{
				return tmpEntnommen;
			}
			set
			{
				tmpEntnommen = value;
			}
		}

		public WertEinheit EntnommeneMenge
		{
			get
			{
				decimal wert = zdr.GetDecimal("fpEntnommen");
				int einheit = zdr.GetInt32("fpEntnommenWE");
				// A unit ID of 0 is read as the standard quantity unit, so a row with no unit
				// still yields a usable value.
				if (einheit == 0)
					einheit = EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge).ID;
				return WertEinheit.GetWertEinheit(wert,einheit);
			}
			set
			{
				if(value != null)
				{
					zdr["fpEntnommen"] = value.Wert;
					zdr["fpEntnommenWE"] = value.AktEinheit.ID;
				}
				else
				{
					// Null clears both value and unit to 0, which the getter reads back as zero in
					// the standard quantity unit.
					zdr["fpEntnommen"] = 0;
					zdr["fpEntnommenWE"] = 0;
				}
			}
		}

		public abstract int VariantenID
		{
			get;
			set;
		}
		public abstract string Nummer
		{
			get;
		}
		public abstract string Bezeichnung
		{
			get;
		}
		/// <summary>
		/// Supplies the article for the store fallbacks and for Lagerführung. It may be null, which
		/// those members handle.
		/// </summary>
		protected abstract Artikel thisArtikel
		{
			get;
		}
		public abstract bool IsDirektArtikel
		{
			get;
			set;
		}

		public MatZuordnungBase(ZephirDataRow zdr)
		{
			this.zdr = zdr;
		}

		public abstract MatZuordnungBaseDaten GetMatZuordnungBaseDaten();




		/// <summary>
		/// Saves through the table that owns the row. It is virtual, so subclasses can add their
		/// own saving steps.
		/// </summary>
		public virtual void Update()
		{
			zdr.Table.Update();
		}

	}
}
