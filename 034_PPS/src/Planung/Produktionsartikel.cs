/*
 * Builds production base articles from technologies, keeps them in step with their technology,
 * finds the variant that references a technology, and computes per-unit manufacturing costs.
 * BasisArtikelAnlegen fills a new BasisArtikel from the technology without saving it, while
 * BasisArtikelMitTechAbgleichen copies the fields, logs a unit change to the history and saves.
 * Both loaders first call HasTechVariantenZuO to make sure a matching variant exists, then take
 * the first variantenID from the same join. VerkaufsPreisKalkulation builds a temporary
 * Kalkulation, lets the user confirm any warnings, and inside a transaction turns the first
 * quantity tier into per-unit costs before deleting the calculation.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Text;
using System.Windows.Forms;
using PPS.Enumerations;
using Betriebskalender;
using PPS.Fertigungsaufträge;
using PPS.Planung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Globalization;
using CallaTia;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using WaWi.Artikel.Artikelstamm;
namespace PPS.Produktionsartikel
{
	/// <summary>
	/// Funktionen für Produktionsartikel.
	/// </summary>
	public class Produktionsartikel

	{
		
		/// <summary>
		/// Erstellt einen Basisartikel anhand einer Technologie.
		/// </summary>
		/// <param name="tech">Die Technologie</param>
		public static BasisArtikel BasisArtikelAnlegen(Technologie tech)
		{		
			// Only ZephirDuplicateEntryException becomes a translated user message; every other
			// exception is rethrown.
			try
			{
				// The article is created for the current user, but it is not saved here, so the
				// caller must persist it.
				BasisArtikel artikel = new BasisArtikel(User.Current);
				artikel.Matchcode = tech.Suchbegriff;
				artikel.DefaultVariante.Bezeichnung = tech.Bezeichnung;
				artikel.BruttoNetto = BruttoNetto.Netto;
				artikel.DefaultVariante.GültigAb = tech.GültigAb;
				artikel.DefaultVariante.GültigBis = tech.GültigBis;
				// This link from the default variant to the technology ID is what the variant
				// queries below join on.
				artikel.DefaultVariante.SaveTechnologieID(tech.ID);
				// Without a lot size, the PPS unit keeps the article's default.
				if(tech.Losgröße!=null)
					artikel.PPSEinheit = tech.Losgröße.AktEinheit;
				artikel.Version = tech.Version.ToString();
				artikel.Bestandführung = true;
				artikel.ArtikelTyp = ArtikelTyp.Produktionsartikel;
				artikel.UpdateTechnologie = false;
				// If the new variant already has an article number, the technology takes that
				// number; if the number is empty, the technology keeps its own.
				if(artikel.DefaultVariante.Artikelnummer!="")
					tech.TechnologieNummer = artikel.DefaultVariante.Artikelnummer;
				
				return artikel;
			}
			catch(ZephirDuplicateEntryException)
			{
				throw new ApplicationException(Sprachtools.Translate("Zu dieser Nummer exisitiert bereits ein Datensatz eines Produktionsartikels!\nBitte wählen Sie eine andere Nummer aus!"));
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// gleicht einen Basisartikel aufgrund einer Technologie wieder ab
		/// </summary>
		/// <param name="ba">der Basisartikel</param>
		/// <param name="tech">die Technologie</param>
		public static void BasisArtikelMitTechAbgleichen(BasisArtikel ba, Technologie tech)
		{
			// Unlike BasisArtikelAnlegen, this also overwrites the article number from tech.Nummer
			// and saves at the end.
			ba.DefaultVariante.Bezeichnung = tech.Bezeichnung;
            ba.Matchcode = tech.Suchbegriff;
			ba.DefaultVariante.Artikelnummer = tech.Nummer;
			ba.UpdateTechnologie = false;
			if(tech.Losgröße!=null)
			{
				// The entry is written before the unit is assigned so that it holds both the old
				// and the new unit. It is written only when they differ, and it is logged against
				// the technology.
				if(ba.PPSEinheit != tech.Losgröße.AktEinheit)
					History.SaveLogInfo("Messgröße von "+ba.PPSEinheit+" in "+tech.Losgröße.AktEinheit+" geändert",tech,HistoryTables.Technologie);
				ba.PPSEinheit = tech.Losgröße.AktEinheit;
			}
			
			ba.Save();
		}

		/// <summary>
		/// gibt zurück, ob es unter einer Technologie mindestens eine Technologievariante gibt
		/// </summary>
		/// <param name="tech">die Technologie</param>
		/// <returns>true oder false</returns>
		public static bool HasTechVariantenZuO(Technologie tech)
		{
			// A null technology counts as having no variants.
			if(tech==null) return false;
			// Counts variants whose technology row has kopienummer 0 and the given
			// atechnologienummer. For example, two matching variants give 2, which yields true.
			string sql = "SELECT COUNT(*) FROM varianten v, technologie t WHERE t.kopienummer = 0 AND t.atechnologienummer = ? AND t.technologieID = v.technologieID";
			if(Convert.ToInt32(User.Current.Datenbankverbindung.gettext(sql,new Parameter("atechnologienummer",tech.TechnologieNummer)))>0)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Lädt den Basisartikel anhand einer Technologie
		/// </summary>
		/// <param name="tech">Die Technologie</param>
		/// <returns>Der Basisartikel</returns>
		public static BasisArtikel LoadBasisArtikelByTech(Technologie tech)
		{
			// The precondition checks throw translated errors before any variant ID is read, so
			// lst[0] below always has a row.
			if(tech==null)
				throw new ApplicationException(Sprachtools.Translate("Technologie nicht initialisiert!"));
			if(!HasTechVariantenZuO(tech))
				throw new ApplicationException(Sprachtools.Translate("Technologie wird nicht von einem Basisartikel referenziert!"));
			// This is the same join as the count. Only the first returned ID is used, and with no
			// ORDER BY the row order is left to the database.
			string sql = "SELECT v.variantenID FROM varianten v, technologie t WHERE t.kopienummer = 0 AND t.atechnologienummer = ? AND t.technologieID = v.technologieID";
			System.Collections.IList lst;
			lst = User.Current.Datenbankverbindung.getSingleColumn(sql, new DatabaseLibrary.Parameter("atechnologienummer", tech.TechnologieNummer));
			return Artikel.Load(Convert.ToInt32(lst[0])).BasisArtikel;
		}

		/// <summary>
		/// Lädt die Variante (den Artikel), die die Technologie referenziert (bei mehreren die erste, wie LoadBasisArtikelByTech).
		/// </summary>
		public static Artikel LoadVarianteByTech(Technologie tech)
		{
			if(tech==null)
				throw new ApplicationException(Sprachtools.Translate("Technologie nicht initialisiert!"));
			if(!HasTechVariantenZuO(tech))
				throw new ApplicationException(Sprachtools.Translate("Technologie wird nicht von einem Basisartikel referenziert!"));
			string sql = "SELECT v.variantenID FROM varianten v, technologie t WHERE t.kopienummer = 0 AND t.atechnologienummer = ? AND t.technologieID = v.technologieID";
			System.Collections.IList lst = User.Current.Datenbankverbindung.getSingleColumn(sql, new DatabaseLibrary.Parameter("atechnologienummer", tech.TechnologieNummer));
			// Returns the variant itself rather than its base article.
			return Artikel.Load(Convert.ToInt32(lst[0]));
		}

		/// <summary>
		/// kalkulieren
		/// </summary>
		/// <returns>die Kalkulation</returns>
		public static Fertigungskosten VerkaufsPreisKalkulation(BasisArtikel artikel, decimal menge)
		{
			Fertigungskosten result = null;
			Technologie tech = new Technologie(artikel.DefaultVariante.TechnologieID);
			// Requires the technology to have a lot size; without one the user is told and null
			// is returned.
			if (tech.Losgröße == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Technologie hat keine Losgröße."), Sprachtools.Translate("Fehler beim Kalkulieren aufgetreten!"));
				return result;
			}
			// The quantity is taken in the lot size's current unit.
			WertEinheit wertEinheit = new WertEinheit(menge, tech.Losgröße.AktEinheit);
			
			Kalkulation kalk = null;
			StringBuilder userinfo = new StringBuilder();

			// Warnings collect in userinfo. CreateKalkulation also receives it and may append
			// more.
			if (tech.Status!=TechnologieStatus.Zertifiziert)
				userinfo.Append(Sprachtools.Translate("Technologie ist nicht zertifiziert (Status \"{0}\").\r\n", Sprachtools.Translate(tech.Status.ToString())));

			if (tech.Positioncollection.Count==0)
				userinfo.Append(Sprachtools.Translate("Technologie hat keine Arbeitsgänge.\r\n"));
			else
				kalk = KalkulationForm.CreateKalkulation(null, wertEinheit, tech, false, userinfo);

			// If a calculation exists but there are warnings, OK continues and Abbrechen returns
			// null. If there is no calculation, an error is shown and null is returned.
			if (userinfo.Length>0 || kalk == null)
			{
				if (kalk != null)
				{
					TerminalEventLogWindow dlg = new TerminalEventLogWindow(userinfo.ToString(), "OK", "Abbrechen");
					dlg.Text = "Kalkulation - Warnung";
					if (dlg.ShowDialog() != DialogResult.OK)
						return result;
				}
				else
				{
					TerminalEventLogWindow dlg = new TerminalEventLogWindow(userinfo.ToString());
					dlg.Text = "Fehler beim Kalkulieren aufgetreten. Kalkulation abgebrochen.";
					dlg.ShowDialog();
					return result;
				}
			}

			try
			{
				if(kalk!=null && kalk.ID.IsValidID())
				{
					// All steps up to Commit share one transaction, so the rollback in the catch
					// undoes them.
					User.Current.Datenbankverbindung.BeginTransaction();
					kalk.CheckPositionZumKalkulieren();
					kalk.Status = false;
					kalk.SaveDateLastKalk();
					// With no quantity tiers there is nothing to price, so the changes are rolled
					// back and null is returned.
					if(kalk.KalkulationCollection.Count==0)
					{
						User.Current.Datenbankverbindung.Rollback();
						return null;
					}
					KalkMengenStaffel kms = kalk.KalkulationCollection[0];
					// Each total is divided by the tier's starting quantity. For example,
					// Selbstkosten of 500 at MengeAb 100 gives 5 per unit.
					result = new Fertigungskosten(kms.MengeAb.Wert, kms.Faktor, kms.SelbstkostenMitZuschlag / kms.MengeAb.Wert, kms.GesamtKostenMaterialMitZuschlag / kms.MengeAb.Wert, kms.GesamtKostenLohnMitZuschlag / kms.MengeAb.Wert, kms.GesamtKostenMaschineMitZuschlag / kms.MengeAb.Wert, kms.GesamtKostenFremdleistungMitZuschlag / kms.MengeAb.Wert, artikel.DefaultVariante.ID, kalk.ID );
					kalk.SaveDateLastWaWiÜbernahme();
					kalk.LeaveEditmode();
					// The calculation exists only for this pricing run and is deleted after its
					// values are copied. The result still carries its ID.
					kalk.Delete();
					User.Current.Datenbankverbindung.Commit();
					return result;
				}
				else
					return result;
			}
			catch (Exception ex)
			{
                // A failure returns whatever result holds: null if it came before the cost object
                // was built at the tier step, otherwise that object, even though the changes were
                // rolled back.
                User.Current.Datenbankverbindung.Rollback();
				ZephirEvents.Notification(ex.Message, Sprachtools.Translate("Fehler beim Kalkulieren aufgetreten!"));
				return result;
			}
		}
	}
}
