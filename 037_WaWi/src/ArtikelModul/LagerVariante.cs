/*
 * Models one stock record that links an article variant to a storage place, backed by one row of
 * the lagervariante table. The constructors either load a row by its ID or find or insert the row
 * for a variant and place pair. All loading goes through the private static Load, which also
 * builds the list for GetByArtikel. Stock figures are taken from the row when it loads, while the
 * real production quantities are computed from open production orders on first access.
 * BestandAnpassen2 books stock changes in a transaction, Save writes the editable fields back, and
 * the static helpers work on rows without building an object.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using BelegeModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using LagerModul;
using System;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using StammDatenModul;
using ppem = PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using System.Linq;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	/// <summary>
	/// Lagerinfos für einen Artikel i.e. Variante
	/// </summary>
	public class LagerVariante : IDatabaseRow
	{
		/// <summary>
		/// Every public constructor chains here. The static Load also uses it to create empty
		/// instances, which it then fills field by field from the reader.
		/// </summary>
		private LagerVariante(User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>Load</summary>
		public LagerVariante(User user, int lagerVarianteID) : this(user)
		{
			this.lagerVarianteID = lagerVarianteID;
			// No Artikel is given here, so Load loads the article itself from the row's
			// VariantenID.
			Load();
		}

		public LagerVariante(Artikel Artikel, int LagerVarianteID) : this(User.Current)
		{
			lagerVarianteID = LagerVarianteID;
			artikel = Artikel;
			basisArtikel = artikel.BasisArtikel;

			// Because artikel is already set, Load keeps this Artikel and does not load it again.
			Load();
		}

		/// <summary>Konstruktor, erstellt neuen LagerVarianteEintrag</summary>
		public LagerVariante(Artikel Variante, LagerPlatz Lagerplatz) : this(User.Current)
		{
			#region Checks
			if (Variante == null)
				throw new ArgumentNullException("Variante");
			if (Lagerplatz == null)
				throw new ArgumentNullException("Lagerplatz");
			#endregion

			artikel = Variante;
			basisArtikel = artikel.BasisArtikel;

			if (Lagerplatz == null)
				throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen ein Lager/einen Lagerplatz angeben."));

			// The place becomes the base article's default when the variant has no storage
			// variants yet or when no default exists.
			if (artikel.LagerVarianten.Count == 0 || basisArtikel.DefaultLager == null)
				basisArtikel.DefaultLager = Lagerplatz;

			lagerPlatz = Lagerplatz;

			// The pair is looked up first, so an existing row is reused and no second row is
			// inserted for the same variant and place.
			string sql = "SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + artikel.VariantenID + " AND LagerplatzID=" + lagerPlatz.ID;

			var r = dbConn.gettext(sql);
			if (r == null)
			{
				// Only the two keys are written. Min, Max, Norm and the stock figures keep their
				// field defaults. Only this branch marks the object as new and adds it to the
				// article's LagerVarianten list.
				lagerVarianteID = dbConn.InsertValues_ID("lagervariante",
					new Parameter("LagerplatzID", lagerPlatz.ID),
					new Parameter("VariantenID", artikel.VariantenID));

				isnew = true;

				artikel.LagerVarianten.Add(this);
			}
			else
			{
				// gettext returns the ID as text, so it is parsed here before Load fills the
				// fields from the row. IsNew stays false.
				lagerVarianteID = int.Parse(r);
				Load();
			}
		}

		/// <summary>
		/// Ob die vorliegende LV die Default-LV ist (1:n-Beziehung, da geht das real nur über 
		/// Property des Artikels)
		/// </summary>
		public bool IsDefault
		{
			get { return artikel.DefaultLager.Vergleich(this.lagerPlatz); }
			set
			{
				// Setting false clears the default only when this place is the current default, so
				// another variant's default is left alone.
				if(value)
					artikel.DefaultLager = this.lagerPlatz;
				else if(IsDefault)
					artikel.DefaultLager = null;
			}
		}

		/// <summary>
		/// stellt fest, ob für die Angegebene variante ein Lager eingerichtet ist
		/// </summary>
		public static bool LagerEingerichtet(int variantenid, int lagerplatzid, LagerTyp typ)
		{
			// Variant IDs below 2 and place IDs below 1 return false without running a query.
			if (variantenid < 2  || lagerplatzid < 1)
			{
				return false;
			}
			// Counts rows for this variant and place whose storage area has the given etyp. A row
			// in an area of another type yields "0" and therefore false.
			string sql = "SELECT COUNT(lv.lagervarianteid) FROM lagervariante lv "
				+ "JOIN lagerplatz lp ON lv.lagerplatzid =" + lagerplatzid + " AND lv.variantenid="
				+ variantenid + " AND lv.lagerplatzid=lp.lagerplatzid"
				+ " JOIN lagerbereich lb ON lp.lagerbereichid = lb.lagerbereichid AND lb.etyp=" + (int)typ;
			return "0" != User.Current.Datenbankverbindung.gettext(sql);
		}

		public static int EnsureLagerVarianteExist(int VariantenID, LagerPlatz Lagerplatz)
		{
			// A null place returns 0 instead of a row ID.
			if(Lagerplatz == null)
				return 0;
			return EnsureLagerVarianteExist(VariantenID, Lagerplatz.ID);
		}

		/// <summary>
		/// Returns the ID of the row for the pair and inserts the row if it is missing. Unlike the
		/// constructor, it leaves the in-memory article list and the default place untouched.
		/// </summary>
		public static int EnsureLagerVarianteExist(int VariantenID, int LagerPlatzID)
		{
			var conn = User.Current.Datenbankverbindung;
			object o = conn.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + VariantenID + " AND LagerplatzID=" + LagerPlatzID);
			if (o == null)
			{
				return conn.InsertValues_ID("lagervariante",
					new Parameter("LagerplatzID", LagerPlatzID),
					new Parameter("VariantenID", VariantenID));
			}
			return Convert.ToInt32(o);
		}
		#region Klassen-Variablen

		private User user;
		private DB_Connection dbConn;

		private int lagerVarianteID; // ID der LagerVariante
		private bool isnew;
		private bool gesperrt;
		private LagerPlatz lagerPlatz;
		private Artikel artikel;
		private BasisArtikel basisArtikel;
		/// <summary>
		/// Loaded from fpMinbestand, fpMaxbestand and fpNormbestand, and written back by Save.
		/// </summary>
		public decimal Min, Max, Norm;
		public string Bemerkung = "";
		public bool Inventursperre;
		/// <summary>
		/// These quantities are a snapshot taken at load time. Of them, only bestand is changed
		/// later, by BestandAnpassen2 after a commit.
		/// </summary>
		private decimal bestand;
		private decimal bestellt;
		private decimal retoureEK;
		private decimal retoureVK;
		private decimal verfügt;
		private decimal inProduktionAlt;

		// ursprüngliche berechnung ohne postionseitige kontrolle
		private decimal inProduktionReal;

		// neue berechnung mit positionswerten
		private decimal inProduktionRealNurEing;

		/// <summary>
		/// Set once by RealeProduktionsmengeBestimmen so that both LoadOnDemand properties run the
		/// query a single time. Load does not reset it.
		/// </summary>
		private bool realeProduktionsmengenGeladen;
		private decimal reserviert;

		#endregion //Deklarationen 


		#region Eigenschaften

		/// <summary>
		/// LoadOnDemand. Menge für gegebene Auftragsanzahl verfügbar machen.
		/// Wird die über Lagervariantenobjekt gerufen, bezieht sich die Abfrage
		/// auf die variante und den lagerplatz
		/// </summary>
		public Dictionary<int, decimal> auftrag2eingelagert = new Dictionary<int, decimal>();

		/// <summary>
		/// ID der Lagervariante (nicht etwa des Artikels!)
		/// </summary>
		public int ID { get { return lagerVarianteID; } }

		/// <summary>Getter</summary>
		public bool IsNew { get { return isnew; } }

		#endregion

		#region Methoden
		public void Load()
		{
			// Reloads this instance by its own ID and passes its article along, so the article is
			// reused when the IDs match.
			Load(this, null, artikel);
		}

		public static List<LagerVariante> GetByArtikel(Artikel artikel)
		{
			// The article's ID is compared with the row's VariantenID. The result holds a new
			// instance per row and is empty when no row matches.
			return Load(null, "WHERE l.VariantenID=" + artikel.ID, artikel);
		}

		/// <summary>
		/// With lv set, only that row is read, lv is filled in place, the loop stops after the
		/// first row, and a missing row throws. Otherwise the where text is appended as given and
		/// must start with WHERE or be empty.
		/// </summary>
		private static List<LagerVariante> Load(LagerVariante lv, string where, Artikel artikel)
		{
			List<LagerVariante> ret = new List<LagerVariante>();
			string sql = "SELECT l.* FROM lagervariante l " +
				"JOIN varianten v USING (VariantenID) ";
			if(lv != null)
				sql += "WHERE l.LagerVarianteID="+lv.ID;
			else
				sql += where;

			using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				bool found = false;
				while (r.Read())
				{
					LagerVariante l = (lv == null) ? new LagerVariante(User.Current) : lv;
					found = true;

					int artikelID =- 1, lagerPlatzID = -1;

					l.lagerVarianteID = r.GetInt32("LagerVarianteID");
					l.Min = r.GetDecimal("fpMinbestand");
					l.Max = r.GetDecimal("fpMaxbestand");
					l.Norm = r.GetDecimal("fpNormbestand");
					l.Bemerkung = r.GetString("aBemerkung");
					l.Gesperrt = r.GetBoolean("bGesperrt");
					l.Inventursperre = r.GetBoolean("bInventur");

					l.bestand = r.GetDecimal("fpBestand");
					l.verfügt = r.GetDecimal("fpVerfuegt");
					l.bestellt = r.GetDecimal("fpBestellt");
					// The nullable columns use the null-safe getters, while all other columns are
					// read with the plain getters.
					l.retoureEK = r.GetNullsafeDecimal("fpRetoureEK");
					l.retoureVK = r.GetNullsafeDecimal("fpRetoureVK");
					l.reserviert = r.GetNullsafeDecimal("fpReserviert");
					l.inProduktionAlt = r.GetDecimal("fpInProduktion");
					lagerPlatzID = r.GetNullsafeInt("LagerplatzID");
					artikelID = r.GetInt32("VariantenID");

					ret.Add(l);

					// Place and article are resolved only while unset, so reloading an existing
					// instance keeps the references it already has.
					if (l.lagerPlatz == null)
						l.lagerPlatz = LagerManager.GetLagerPlatz(lagerPlatzID);
					if (l.artikel == null)
					{
						// The passed article is reused only when its ID equals the row's
						// VariantenID. Otherwise the article is loaded by that ID.
						l.artikel = ((artikel != null) && (artikel.ID == artikelID)) ?
							artikel : WaWi.Artikel.Artikelstamm.Artikel.Load( artikelID);
						l.basisArtikel = l.artikel.BasisArtikel;
					}
					if (lv != null)
						break;
				}
				if (!found && lv != null)
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lagervariante wurde nicht gefunden"));
			}
			return ret;
		}

		/// <summary>
		/// Reads every top-level, unarchived position at this place whose production order is not
		/// archived, not completed and has type 1. For each position, the open quantity is Soll
		/// plus Zusatz minus Eingelagert in PPS units. Positive values are added to the total, and
		/// also to the eingesteuert total when the order has that status.
		/// </summary>
		private void RealeProduktionsmengeBestimmen(int VariantenID, int LagerplatzID)
		{
			var abgeschlossen = (int) ppem.FertigungsauftragStatus.Abgeschlossen;
			var eingesteuert = (int) ppem.FertigungsauftragStatus.Eingesteuert;

			string sql = @"SELECT fe.AuftragID AS FEAuftragID, ba.fpFaktorVKzuPPS, ba.ppsEinheitID, fe.eStatus, 
 fe.fpSollMenge AS FASollMenge, fe.fpSollMengeWE AS FASollMengeWE, 
 fe.fpZusatzMenge AS FAZusatzMenge, fe.fpZusatzMengeWE AS FAZusatzMengeWE, 
 fap.fpEingelagert, fap.fpEingelagertWE FROM varianten v 
JOIN fertigungsauftrag fe ON fe.barchiv=0 AND v.TechnologieID=fe.OriginalTechnologieID 
JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND fe.AuftragID=fap.AuftragID 
JOIN Basisartikel ba ON v.BasisartikelID=ba.BasisartikelID 
WHERE v.VariantenID=" + VariantenID + @" AND fe.eStatus<>" + abgeschlossen
			 + @" AND fe.bFertigungsauftragTyp=1"
			 + @" AND fap.OberpositionID IS NULL AND fap.LagerplatzID=" + LagerplatzID;

			using (IDataReaderEx r = dbConn.getResultReaderEx(sql))
			{
				WertEinheit menge = null;
				// The dictionary is cleared so it holds only this query's orders. Add throws if
				// two returned rows carry the same order ID.
				auftrag2eingelagert.Clear();
				WertEinheit mengeEingesteuert = null;
				decimal PPSToVKFaktor = 0;

				while (r.Read())
				{
					// The factor and the unit come from the first row. Every row joins the same
					// base article through the variant, so later rows carry the same values.
					if (PPSToVKFaktor == 0)
						PPSToVKFaktor = r.GetDecimal("fpFaktorVKzuPPS");

					if (menge == null)
						menge = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(r.GetInt32("ppsEinheitID")));

					WertEinheit feMenge = WE.GetWertEinheit(r, "FASollMenge");
					if (feMenge != null)
						feMenge = feMenge + WE.GetWertEinheit(r, "FAZusatzMenge");
					if (feMenge != null)
						feMenge = feMenge - WE.GetWertEinheit(r, "fpEingelagert");
					// Rows with no positive open quantity are recorded with 0. Example: with
					// factor 10 and 50 PPS units already stored, the dictionary gets 5 sales
					// units.
					decimal eingelagertVkE = 0;
					if (feMenge != null && feMenge.Wert > 0)
					{

						if (r.GetInt16("eStatus") == eingesteuert)
							mengeEingesteuert = mengeEingesteuert + feMenge;
						menge = menge + feMenge;
						WertEinheit wert = WE.GetWertEinheit(r, "fpEingelagert");
						// umrechnung ppse auf vke 
						if (PPSToVKFaktor != 0 && PPSToVKFaktor != 1)
							eingelagertVkE = wert.Wert / PPSToVKFaktor;
						else
							eingelagertVkE = wert.Wert;
					}
					if (!r.IsDBNull("FEAuftragID"))
						auftrag2eingelagert.Add(r.GetInt32("FEAuftragID"), eingelagertVkE);
				}
				// When no rows are found, the totals keep their previous values, which are 0 on a
				// fresh object. Example: an open 120 PPS units with factor 12 gives 10 sales
				// units. Factors 0 and 1 take the value unchanged.
				if (menge != null)
				{
					if (PPSToVKFaktor != 0 && PPSToVKFaktor != 1)
					{
						inProduktionReal = menge.Wert / PPSToVKFaktor;
						if (mengeEingesteuert != null)
							inProduktionRealNurEing = (mengeEingesteuert.Wert / PPSToVKFaktor);
					}
					else
					{
						inProduktionReal = menge.Wert;
						if (mengeEingesteuert != null)
							inProduktionRealNurEing = (mengeEingesteuert.Wert);
					}
				}
			}

			realeProduktionsmengenGeladen = true;
		}

		public void Save()
		{
			// Writes only the master fields. The quantities and Inventursperre are not written
			// here.
			dbConn.UpdateValues("lagervariante", "LagerVarianteID=" + lagerVarianteID,
				new Parameter("fpMinbestand", Min),
				new Parameter("fpMaxbestand", Max),
				new Parameter("fpNormbestand", Norm),
				new Parameter("aBemerkung", Bemerkung),
				new Parameter("bGesperrt", gesperrt),
				new Parameter("LagerplatzID", lagerPlatz)
				);
		}

		/// <summary>
		/// Bucht die angegebene Menge auf den Lagervarianten-Bestand.
		/// Basisartikel-Bestände werden ebenfalls aktualisiert.
		/// </summary>
		internal bool BestandAnpassen(decimal Menge)
		{
			// Always asks for the base article stock to be updated as well.
			return BestandAnpassen2(Menge, true);
		}

		/// <summary>
		/// Bucht die angegebene Menge auf den Lagervarianten-Bestand.
		/// Basisartikel-Bestände werden optional ebenfalls aktualisiert.
		/// </summary>
		internal bool BestandAnpassen2(decimal Menge, bool BasisartikelAnpassen)
		{
			// Without stock management, nothing is booked and the method returns false.
			if (!basisArtikel.Bestandführung)
				return false;

			bool ret = false;
			System.Data.IDbTransaction t = null;
			try
			{
				t = dbConn.BeginTransaction();

				// The resulting quantity is checked against the cached stock before any update. An
				// exception from this check ends in the rollback below.
				ZephirEinrichtung.GetEinrichtung().TestMengenangabe(bestand + Menge);
				// The value returned here becomes the cached stock once the transaction commits.
				decimal lagerVar_neu = dbConn.Select_Update("fpBestand", "lagervariante", "LagerVarianteID=" + lagerVarianteID, Menge);

				// Bestand anpassen
				if (BasisartikelAnpassen)
				{
					string sql = "UPDATE basisartikel SET fpBestand=fpBestand+" + DbTools.ValueToDBValue(Menge)
						+ " WHERE BasisArtikelID=" + basisArtikel.ID;
					dbConn.nonquery(sql);
					// The method returns true only when the base article was updated too. A
					// successful call with false therefore still returns false.
					ret = true;
				}

				t.Commit();
				// The cached stock is updated only after the commit, so a failed booking leaves it
				// unchanged.
				bestand = lagerVar_neu;
			}
			catch (Exception ex)
			{
				// Rolls back when a transaction was started, then passes the exception on.
				if (t != null)
					t.Rollback();
				throw ex;
			}

			return ret;
		}

		private bool LagerInfoInBasisartikelUpdaten()
		{ // Wareneingang und Normallager steuern Basisartikelbestand!
			return LagerBereich.LagerTyp == LagerTyp.Normal || LagerBereich.LagerTyp == LagerTyp.Wareneingangslager;
		}

		/// <summary>
		/// Löscht die Variante und - ggf - den zugehörigen Basisartikel
		/// </summary>
		public void Delete()
		{
			if (artikel != null)
				artikel.LagerVarianten.Remove(this);

			// Bestand is the cached value from the last load or booking, not a fresh read from the
			// database.
			if (Bestand != 0)
				throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Lagervariante kann nicht gelöscht werden da noch ein Bestand vorliegt."));

			// Clears the base article's default so that it does not point to the deleted place.
			if (IsDefault)
				basisArtikel.DefaultLager = null;

			dbConn.nonquery("delete from LagerVariante where LagerVarianteID=" + lagerVarianteID);
		}

		/// <summary>
		/// setze inventurflag
		/// 
		/// </summary>
		public static void SetzeInventurflag(User user, int lagervarID)
		{
			// Sets the inventory flag directly in the database. Instances already loaded keep
			// their old Inventursperre until they are reloaded.
			user.Datenbankverbindung.UpdateValues(
					"LagerVariante",
					"LagerVarianteID=" + lagervarID,
					new Parameter("bInventur", 1));
		}
		#endregion //Methoden
		#region properties
		public decimal Rücknahme
		{
			// Rücknahme returns the sales-side return quantity, fpRetoureVK.
			get { return retoureVK; }
		}

		public decimal Rückgabe
		{
			// Rückgabe returns the purchase-side return quantity, fpRetoureEK.
			get { return retoureEK; }
		}

		public decimal InProduktion
		{
			// Returns the stored fpInProduktion value from load time, not the computed real
			// quantity.
			get { return inProduktionAlt; }
		}

		/// <summary>
		/// Die Menge die von dieser Lagervariante in der Produktion eingelagert werden soll
		/// </summary>
		public decimal InProduktionReal_LoadOnDemand
		{
			get
			{
				// The first access to either LoadOnDemand property computes both values, and later
				// accesses return the cached results.
				if (!realeProduktionsmengenGeladen)
					RealeProduktionsmengeBestimmen(artikel.ID, lagerPlatz.ID);

				return inProduktionReal;
			}
		}

		/// <summary>
		/// Die Menge die von dieser Lagervariante in der Produktion eingelagert werden soll,
		/// also nurn - nicht angelegte/geplante auftrage
		/// </summary>
		public decimal InProduktionRealNurEingesteuert_LoadOnDemand
		{
			get
			{
				if (!realeProduktionsmengenGeladen)
					RealeProduktionsmengeBestimmen(artikel.ID, lagerPlatz.ID);

				return inProduktionRealNurEing;
			}
		}

		public decimal Reserviert
		{
			get { return reserviert; }
		}

		public decimal Bestand
		{
			get { return bestand; }
		}

		public decimal Bestellt
		{
			get { return bestellt; }
		}

		public decimal Verfügt
		{
			get { return verfügt; }
		}

		public Artikel Artikel
		{
			get { return artikel; }
		}

		public LagerBereich LagerBereich
		{
			get { return lagerPlatz.LagerBereich; }
		}

		public LagerPlatz LagerPlatz
		{
			get { return lagerPlatz; }
			// Changes the place only in memory. Save writes it to the row.
			set { lagerPlatz = value; }
		}

		public bool Gesperrt
		{
			get { return gesperrt; }
			set { gesperrt = value; }
		}
		#endregion
	}

	// für die Anzeige der einzelnen LV aber jeweils additiv, kommen auch andere angaben aus der
	// datenbank als die der aktuellen LV
	internal class LPExtraInfo
	{
		public ZephirDate Fällig2;
		public BelegTyp BelegTyp;
	}
}
