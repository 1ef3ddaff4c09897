/*
 * Computes the cost breakdown of a technology for one quantity tier and saves it on the tier
 * object. KalkulationMatrix first derives the quantity of every work step. If requested, a
 * purchase price record is then built and saved for each material, stock assembly and external
 * service, using the calculation's pricing scheme and its fallbacks. Kalkulieren then walks all
 * unblocked work steps, recursing into assemblies, and writes the cost of each node, and the
 * category totals sum those stored values. The price records must exist before Kalkulieren runs,
 * because KalkAG reads them back from kms.KalkEKPCollection. The two static currency fields are
 * reset at the start of every run.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Artikelstamm;
using PPS.Einrichtung;
namespace PPS.Planung.Technologien.Kalkulation2
{
	using ArtikelModul;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using ArtikelModul.Rabatte;
	using GeschäftspartnerModul;
	using LieferantenkatalogModul;
	using WaWi.Artikel.Lieferantenkatalog;
	using WaWi.Artikel.Rabatte;
	using PPS;
	using PPS.PPSUtils;
	using PPS.Enumerations;
	using PPS.Planung.Technologien.Kalkulation;
	using PPS.Planung.Technologien.Kalkulation.Datenklassen;
	using KalkEinkaufspreisGrundlagen = PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen;
	using PPS.Ressourcen.Hilfsklassen;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using System.Windows.Forms;
	using WährungsModul;
	using WindowsControlLibrary;
	using WindowsControlLibrary.SpecialControls;
	using WindowsControlLibrary.Globalization;

	/// <summary>
	/// All members are static, so concurrent runs share WKZ and währMand. Every price lookup writes
	/// into a KalkEKP record that was created by the caller.
	/// </summary>
	public class Kalkulator
	{
		/// <summary>
		/// Currency code used only inside user messages. It starts as "€" and is replaced by the
		/// mandant's code at the start of each run.
		/// </summary>
		private static string WKZ = "€";
		/// <summary>
		/// Currency of the current user's mandant. It stays null until the first run.
		/// FindLieferantenKandidaten compares catalog currencies against it to decide whether a
		/// price must be divided by the catalog's exchange rate.
		/// </summary>
		private static Währung währMand = null;

		/// <summary>
		/// Numeric format string for quantities in messages, built from the configured number of
		/// decimals. It is a static initializer, so it is evaluated once per process, and later
		/// changes to the setting are not picked up.
		/// </summary>
		private static string nks = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

		/// <summary>
		/// Clears the supplier catalog cache and then runs the full calculation, so catalog data is
		/// reread. Callers that compute several tiers in a row can use KalkulierenOptionalMitCache
		/// directly and keep the cached lookups.
		/// </summary>
		public static bool KalkulierenOptional(KalkMengenStaffel kms, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, bool initEKPs, KalkulationMatrix km, StringBuilder error_messages, bool nurKosten)
		{
			KalkulationLieferantenCache.ClearCache();
			return KalkulierenOptionalMitCache(kms, kalkulation, initEKPs, km, error_messages, nurKosten);
		}

		/// <summary>
		/// Returns false only when the quantity calculation reports failure or throws. In that case
		/// nothing on kms is changed or saved. Otherwise it sets prices, costs, totals and
		/// surcharges on kms, optionally sets lead times, saves kms and returns true. Exceptions
		/// raised after the quantity step, such as an unknown assembly type in InitEKPs or
		/// KostenBaugruppe, are not caught here and reach the caller.
		/// </summary>
		public static bool KalkulierenOptionalMitCache(KalkMengenStaffel kms, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, bool initEKPs, KalkulationMatrix km, StringBuilder error_messages, bool nurKosten)
		{
			// Both statics are refreshed on every run so that messages and currency comparisons
			// follow the mandant of the current user.
			Kalkulator.währMand = Benutzerverwaltung.User.Current.Mandant.Währung;
			Kalkulator.WKZ = Kalkulator.währMand.WKZ;
			// Without a matrix supplied by the caller, a new one is built from the calculation.
			// BerechneMengen below fills it.
			if (km == null)
			{
				km = new KalkulationMatrix(kalkulation);
			}
			try
			{
				// Computes all work-step quantities for the tier's lower quantity bound. The flag
				// passes the calculation's setting for scrap relative to the production quantity.
				if (!km.BerechneMengen(kalkulation, kms.MengeAb, kalkulation.AusschussNachProduktionsmenge))
				{
					if (error_messages != null)
					{
						// Only two failure causes get a message: a matrix without nodes, and a
						// last work step whose output quantity is 0. Any other false result
						// returns without a message.
						if (km.Nodes <= 0)
						{
							error_messages.Append(Sprachtools.Translate("Die Technologie hat keine Positionen.") + "\r\n");
						}
						else if (km.LetzteAusbringmenge0)
						{
							error_messages.Append(Sprachtools.Translate("Die Ausbringmenge des letzten Arbeitsgangs ist 0.") + "\r\n");
						}
					}
					return false;
				}
			}
			catch (Exception exception)
			{
				// Exceptions from the quantity step become a message (when a builder was given)
				// plus a false return. They are not rethrown.
				if (error_messages != null)
				{
					error_messages.Append(exception.Message);
				}
				return false;
			}
			// Price records are rebuilt only on request. Otherwise KalkAG uses whatever records
			// kms.KalkEKPCollection already holds.
			if (initEKPs)
			{
				// InitEKPs and its helpers append to the builder without null checks, so a local
				// builder is created. Messages written to it are not visible to the caller.
				if (error_messages == null)
				{
					error_messages = new StringBuilder();
				}
				Kalkulator.InitEKPs(kms, kalkulation, km, kalkulation.GetPPSKalkulationsSchema(), error_messages);
			}
			// The four category totals are reset so that a disabled category stays 0 and does not
			// keep the value of an earlier run.
			kms.Selbstkosten = 0;
			kms.GesamtKostenMaterial = 0;
			kms.GesamtKostenLohn = 0;
			kms.GesamtKostenMaschine = 0;
			kms.GesamtKostenFremdleistung = 0;
			// Kalkulieren stores the cost on every node. The category totals below sum those
			// stored values, so this call must come first.
			kms.Selbstkosten = Kalkulator.Kalkulieren(kms, kalkulation, km);
			if (kalkulation.MaterialKosten)
			{
				kms.GesamtKostenMaterial = Kalkulator.MaterialGesamtKosten(kalkulation);
			}
			if (kalkulation.LohnKosten)
			{
				kms.GesamtKostenLohn = Kalkulator.LohnKostenGesamt(kalkulation);
			}
			if (kalkulation.MaschinenKosten)
			{
				kms.GesamtKostenMaschine = Kalkulator.MaschinenKostenGesamt(kalkulation);
			}
			if (kalkulation.FremdleistungsKosten)
			{
				kms.GesamtKostenFremdleistung = Kalkulator.FremdleistungKostenGesamt(kalkulation);
			}
			// Remainder of the cost that falls into none of the four categories, mainly the fixed
			// costs per work step (MengeAGSoll × FixeKosten) at every level. It is added back
			// without surcharge.
			decimal defaultKosten = kms.Selbstkosten - (kms.GesamtKostenMaterial + kms.GesamtKostenLohn + kms.GesamtKostenMaschine + kms.GesamtKostenFremdleistung);
			// Example: self-cost 1000, material 400, labour 300, machine 200, external 0 gives a
			// remainder of 100. With a material factor of 10 and all other factors 0, the result
			// is 440 + 300 + 200 + 0 + 100 = 1040.
			kms.SelbstkostenMitZuschlag = Kalkulator.FaktorenAufschlagen(kms, kalkulation) + defaultKosten;
			// Lead times are computed only together with a price rebuild and only when the
			// lead-time setting is on. Otherwise the tier keeps its previous values.
			if (initEKPs && PPSEinrichtung.GetEinrichtung().Durchlaufzeit)
			{
				// The flag selects between the total lead time and the share of external services.
				kms.GesamtDurchlaufzeit = km.BerechneDurchlaufzeit(false);
				kms.DurchlaufzeitAnteilFL = km.BerechneDurchlaufzeit(true);
				kms.GesamtDurchlaufzeitNetto = km.BerechneDurchlaufzeitNetto();
			}
			// The tier is saved only on the success path. The early returns above leave it
			// unsaved.
			kms.Save();
			return true;
		}

		/// <summary>
		/// Prepares the top-level work steps the same way Kalkulieren does (blocked steps and steps
		/// without a matrix node are skipped) and starts the price search for each one. The work
		/// step's position is the first part of the path used in error messages.
		/// </summary>
		private static void InitEKPs(KalkMengenStaffel kms, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, KalkulationMatrix km, PPSEinrichtungKalkSchema kalkulationsSchema, StringBuilder error_messages)
		{
			// ConvertTo is called on the tier's own MengeAb instance, so the tier quantity is
			// expressed in the unit of the lot size from here on.
			kms.MengeAb.ConvertTo(kalkulation.Losgröße.AktEinheit);
			foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
			{
				if (grundlage.Kalkulationssperre)
				{
					continue;
				}
				KalkNode kalkNode = km.GetKalkNode(grundlage.ID);
				if (kalkNode == null)
				{
					continue;
				}
				// MengeAGSoll must be set before InitEKPsSub because quantities of materials based
				// on the work-step quantity are derived from it.
				grundlage.MengeAGSoll = kalkNode.Arbeitsgänge;
				Kalkulator.InitEKPsSub(kms, kms.MengeAb, kalkulation.Losgröße, grundlage, km, grundlage.Position, kalkulationsSchema, error_messages);
			}
		}

		/// <summary>
		/// Creates, saves and registers one price record for each material line, each stock
		/// assembly and the external service of one work step. Assemblies of type Baugruppe do not
		/// get a record themselves. Instead the method recurses into their unblocked sub-steps and
		/// extends technologiepfad with each sub-step position.
		/// </summary>
		private static void InitEKPsSub(KalkMengenStaffel kms, WertEinheit oberMenge, WertEinheit losgroesse, KalkAGGrundlagen kalkAGGrundl, KalkulationMatrix km, string technologiepfad, PPSEinrichtungKalkSchema kalkulationsSchema, StringBuilder error_messages)
		{
			PPSEinrichtung einrichtung = PPSEinrichtung.GetEinrichtung();
			// A work step without a matrix node gets no price records. This also applies to
			// sub-steps reached by recursion.
			KalkNode kalkNode = km.GetKalkNode(kalkAGGrundl.ID);
			if (kalkNode == null)
			{
				return;
			}
			foreach (KalkMatGrundlagen kalkMaterialien in kalkAGGrundl.KalkMaterialien)
			{
				// The material factor defaults to 0 in the unit of MengeVar. It is replaced by the
				// line's MaterialFactor in the variant's PPS unit only when GetPPSEinheitID
				// returns something other than -1.
				WertEinheit materialFaktor = new WertEinheit(0, kalkMaterialien.MengeVar.AktEinheit);
				int ppsEinheitID = KalkulationMatrix.GetPPSEinheitID(kalkMaterialien.VariantenID);
				if (ppsEinheitID != -1)
				{
					materialFaktor = new WertEinheit(kalkMaterialien.MaterialFaktor, EinheitenTabelle.GetEinheitByID(ppsEinheitID));
				}
				// The material reference decides the base quantity: the output quantity of the
				// work step, or its target quantity MengeAGSoll.
				WertEinheit materialMenge = (kalkMaterialien.MaterialBezug == MatBgBezug.BezugAufAusbringgröße ? KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge, kalkMaterialien.MengeVar, kalkMaterialien.MengeFix, materialFaktor) : KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kalkMaterialien.MengeVar, kalkMaterialien.MengeFix, materialFaktor));
				KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP = new KalkEinkaufspreisGrundlagen.KalkEKP(kms);
				// A variant ID of 0 or 1 means the line has no article. Its price is copied
				// unchanged from the material line, and no scheme is used.
				if (kalkMaterialien.VariantenID <= 1)
				{
					kalkEKP.EK = kalkMaterialien.EK;
					kalkEKP.KalkMatGrundlagenID = kalkMaterialien.ID;
					kalkEKP.KalkMengenStaffelID = kms.ID;
					kalkEKP.Save();
				}
				else
				{
					Artikel artikel = Artikel.Load(kalkMaterialien.VariantenID);
					// Quantity in the article's purchase unit. The supplier lookups use it to
					// select quantity-dependent tier prices.
					decimal mengeEK = Kalkulator.PPS2EKEinheit(artikel, materialMenge);
					// A calculation lock on the base article forces price 0 and produces a
					// message. No pricing scheme is consulted in that case.
					if (artikel.BasisArtikel.Kalkulationssperre)
					{
						kalkEKP.EK = 0;
						object[] args = new object[1];
						args[0] = string.Concat(artikel.Artikelnummer, " - ", artikel.Bezeichnung, ":");
						error_messages.Append(Sprachtools.Translate("{0} wird aufgrund der Kalkulationssperre preislich ignoriert.", args) + "\r\n");
					}
					else
					{
						// Each helper first resets EK and the supplier name and then fills them. A
						// scheme value without a case calls no helper.
						switch (kalkulationsSchema)
						{
							case PPSEinrichtungKalkSchema.BilligsterAnbieter:
							{
								Kalkulator.ErmittleBilligstenAnbieter(kalkMaterialien.VariantenID, mengeEK, kalkEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.FesterAnbieter:
							{
								Kalkulator.ErmittleFestenAnbieter(kalkMaterialien.VariantenID, kalkMaterialien.LieferantID, kalkMaterialien.RabattID, kalkMaterialien.KatalogartikelID, mengeEK, kalkEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.Lagerdurchschnitt:
							{
								Kalkulator.ErmittleLagerDurchschnitt(kalkMaterialien.VariantenID, kalkEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.Hauptlieferant:
							{
								Kalkulator.ErmittleHauptLieferanten(kalkMaterialien.VariantenID, mengeEK, kalkEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.MinimaleLieferzeit:
							{
								Kalkulator.ErmittleMinimaleLieferzeit(kalkMaterialien.VariantenID, mengeEK, kalkEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.EKPDurchschnitt:
							{
								Kalkulator.ErmittleEkpDurchschnitt(kalkMaterialien.VariantenID, kalkEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.EKPManuell:
							{
								Kalkulator.ErmittleEkpManuell(kalkMaterialien.VariantenID, kalkEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.EKP:
							{
								Kalkulator.ErmittleEkp(kalkMaterialien.VariantenID, mengeEK, kalkEKP, error_messages);
								break;
							}
						}
						// The fallback applies only when the price is still 0 and the
						// calculation's scheme differs from the global PPS setting. If both
						// schemes match, a price of 0 is kept.
						if (kalkEKP.EK == 0 && kalkulationsSchema != einrichtung.GetPPSKalkulationsSchema())
						{
							// The global default setting decides the fallback: the article master
							// price (ErmittleEkp) or the manual price. Either way a message shows
							// the value rounded to 2 decimals.
							if (einrichtung.KalkDefaultEinstellungen)
							{
								Kalkulator.ErmittleEkp(kalkMaterialien.VariantenID, mengeEK, kalkEKP, error_messages);
								object[] args = new object[3];
								args[0] = kalkMaterialien.Nummer + " - " + kalkMaterialien.Bezeichnung;
								args[1] = Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero);
								args[2] = Kalkulator.WKZ;
								error_messages.Append(Sprachtools.Translate("Material") + ": " + Sprachtools.Translate("{0}: EKP aus Artikelstamm {1} {2} herangezogen", args) + "\r\n");
							}
							else
							{
								Kalkulator.ErmittleEkpManuell(kalkMaterialien.VariantenID, kalkEKP, error_messages);
								object[] args = new object[3];
								args[0] = kalkMaterialien.Nummer + " - " + kalkMaterialien.Bezeichnung;
								args[1] = Math.Round(kalkEKP.EK, 2, MidpointRounding.AwayFromZero);
								args[2] = Kalkulator.WKZ;
								error_messages.Append(Sprachtools.Translate("Material") + ": " + Sprachtools.Translate(" {0}: EKP manuell {1} {2} herangezogen", args) + "\r\n");
							}
						}
					}
					// IDs link the record to the material line and the tier. KalkAG later finds it
					// by KalkMatGrundlagenID.
					kalkEKP.KalkMatGrundlagenID = kalkMaterialien.ID;
					kalkEKP.KalkMengenStaffelID = kms.ID;
					kalkEKP.Save();
				}
				// Records are added even when their price is 0, so KalkAG always finds one for
				// each processed line.
				kms.KalkEKPCollection.Add(kalkEKP);
			}
			foreach (KalkBgGrundlagen kalkBaugruppen in kalkAGGrundl.KalkBaugruppen)
			{
				// Assemblies use a zero factor instead of the per-variant material factor that
				// materials use.
				WertEinheit mengeFaktor = new WertEinheit(0, kalkBaugruppen.MengeVar.AktEinheit);
				WertEinheit baugruppenMenge = (kalkBaugruppen.BaugruppenBezug == MatBgBezug.BezugAufAusbringgröße ? KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.Ausbringmenge, kalkBaugruppen.MengeVar, kalkBaugruppen.MengeFix, mengeFaktor) : KalkulationMatrix.BerechneMaterialMenge(kalkAGGrundl.MengeAGSoll, kalkBaugruppen.MengeVar, kalkBaugruppen.MengeFix, mengeFaktor));
				// The article is loaded and converted for every assembly, although only stock
				// assemblies use mengeEK.
				Artikel artikel = Artikel.Load(kalkBaugruppen.VariantenID);
				decimal mengeEK = Kalkulator.PPS2EKEinheit(artikel, baugruppenMenge);
				decimal baugruppenAnzahl = 0;
				// For assemblies produced in-house, the number of lots is the required quantity
				// divided by the assembly lot size. Each sub-step's target quantity is lots ×
				// MengeVar + MengeFix. Example: 3 lots, MengeVar 2, MengeFix 1 gives 7.
				if (kalkBaugruppen.Baugruppenbezugsart == BaugruppenBezugsArt.Baugruppe)
				{
					baugruppenAnzahl = WertEinheit.Dividieren(baugruppenMenge, kalkBaugruppen.Losgroesse, false, false);
					foreach (KalkAGGrundlagen kalkArbeitsgänge in kalkBaugruppen.KalkArbeitsgänge)
					{
						if (kalkArbeitsgänge.Kalkulationssperre)
						{
							continue;
						}
						kalkArbeitsgänge.MengeAGSoll = (baugruppenAnzahl * kalkArbeitsgänge.MengeVar) + kalkArbeitsgänge.MengeFix;
						// The path is extended by plain string concatenation of positions, with no
						// separator.
						Kalkulator.InitEKPsSub(kms, baugruppenMenge, kalkBaugruppen.Losgroesse, kalkArbeitsgänge, km, technologiepfad + kalkArbeitsgänge.Position, kalkulationsSchema, error_messages);
					}
				}
				else if (kalkBaugruppen.Baugruppenbezugsart != BaugruppenBezugsArt.Lagerentnahme)
				{
					error_messages.Append(Sprachtools.Translate("Unbekannte Bezugsart einer Baugruppe!") + "\r\n");
					object[] args = new object[1];
					args[0] = technologiepfad;
					throw new ApplicationException(Sprachtools.Translate("Unbekannte Bezugsart einer Baugruppe!\r\n\r\n{0}", args));
				}
				else
				{
					KalkEinkaufspreisGrundlagen.KalkEKP baugruppenEKP = new KalkEinkaufspreisGrundlagen.KalkEKP(kms);
					// With the calculated-assembly setting, the assembly's own manufacturing cost
					// is tried first. If it is 0, the assembly scheme setting chooses the master
					// price (EKPEingestellt) or, for every other value, the manual price.
					if (einrichtung.KalkBGkalkuliert)
					{
						Kalkulator.ErmittleKalkPreis(kalkBaugruppen.VariantenID, mengeEK, baugruppenEKP, error_messages);
						if (baugruppenEKP.EK == 0)
						{
							if (einrichtung.BGkalkschema == BGKalkschema.EKPEingestellt)
							{
								Kalkulator.ErmittleEkp(kalkBaugruppen.VariantenID, mengeEK, baugruppenEKP, error_messages);
								object[] args = new object[3];
								args[0] = kalkBaugruppen.Nummer + " - " + kalkBaugruppen.Bezeichnung;
								args[1] = Math.Round(baugruppenEKP.EK, 2, MidpointRounding.AwayFromZero);
								args[2] = Kalkulator.WKZ;
								error_messages.Append(Sprachtools.Translate("Baugruppe") + ": " + Sprachtools.Translate("{0}: EKP aus Artikelstamm {1} {2} herangezogen", args) + "\r\n");
							}
							else
							{
								Kalkulator.ErmittleEkpManuell(kalkBaugruppen.VariantenID, baugruppenEKP, error_messages);
								object[] args = new object[3];
								args[0] = kalkBaugruppen.Nummer + " - " + kalkBaugruppen.Bezeichnung;
								args[1] = Math.Round(baugruppenEKP.EK, 2, MidpointRounding.AwayFromZero);
								args[2] = Kalkulator.WKZ;
								error_messages.Append(Sprachtools.Translate("Baugruppe") + ": " + Sprachtools.Translate("{0}: EKP manuell {1} {2} herangezogen", args) + "\r\n");
							}
						}
					}
					else
					{
						// Without that setting, stock assemblies are priced like materials through
						// the calculation's scheme.
						switch (kalkulationsSchema)
						{
							case PPSEinrichtungKalkSchema.BilligsterAnbieter:
							{
								Kalkulator.ErmittleBilligstenAnbieter(kalkBaugruppen.VariantenID, mengeEK, baugruppenEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.FesterAnbieter:
							{
								Kalkulator.ErmittleFestenAnbieter(kalkBaugruppen.VariantenID, kalkBaugruppen.LieferantID, kalkBaugruppen.RabattID, kalkBaugruppen.KatalogartikelID, mengeEK, baugruppenEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.Lagerdurchschnitt:
							{
								Kalkulator.ErmittleLagerDurchschnitt(kalkBaugruppen.VariantenID, baugruppenEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.Hauptlieferant:
							{
								Kalkulator.ErmittleHauptLieferanten(kalkBaugruppen.VariantenID, mengeEK, baugruppenEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.MinimaleLieferzeit:
							{
								Kalkulator.ErmittleMinimaleLieferzeit(kalkBaugruppen.VariantenID, mengeEK, baugruppenEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.EKPDurchschnitt:
							{
								Kalkulator.ErmittleEkpDurchschnitt(kalkBaugruppen.VariantenID, baugruppenEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.EKPManuell:
							{
								Kalkulator.ErmittleEkpManuell(kalkBaugruppen.VariantenID, baugruppenEKP, error_messages);
								break;
							}
							case PPSEinrichtungKalkSchema.EKP:
							{
								Kalkulator.ErmittleEkp(kalkBaugruppen.VariantenID, mengeEK, baugruppenEKP, error_messages);
								break;
							}
						}
						// Same condition as for materials. Here the assembly scheme chooses among
						// three fallbacks: master price, manual price, or the calculated
						// manufacturing cost for any other value.
						if (baugruppenEKP.EK == 0 && kalkulationsSchema != einrichtung.GetPPSKalkulationsSchema())
						{
							if (einrichtung.BGkalkschema == BGKalkschema.EKPEingestellt)
							{
								Kalkulator.ErmittleEkp(kalkBaugruppen.VariantenID, mengeEK, baugruppenEKP, error_messages);
								object[] args = new object[3];
								args[0] = kalkBaugruppen.Nummer + " - " + kalkBaugruppen.Bezeichnung;
								args[1] = Math.Round(baugruppenEKP.EK, 2, MidpointRounding.AwayFromZero);
								args[2] = Kalkulator.WKZ;
								error_messages.Append(Sprachtools.Translate("Material") + ": " + Sprachtools.Translate("{0}: EKP aus Artikelstamm {1} {2} herangezogen", args) + "\r\n");
							}
							else if (einrichtung.BGkalkschema == BGKalkschema.EKPManuell)
							{
								Kalkulator.ErmittleEkpManuell(kalkBaugruppen.VariantenID, baugruppenEKP, error_messages);
								object[] args = new object[3];
								args[0] = kalkBaugruppen.Nummer + " - " + kalkBaugruppen.Bezeichnung;
								args[1] = Math.Round(baugruppenEKP.EK, 2, MidpointRounding.AwayFromZero);
								args[2] = Kalkulator.WKZ;
								error_messages.Append(Sprachtools.Translate("Baugruppe") + ": " + Sprachtools.Translate("{0}: EKP manuell {1} {2} herangezogen", args) + "\r\n");
							}
							else
							{
								Kalkulator.ErmittleKalkPreis(kalkBaugruppen.VariantenID, mengeEK, baugruppenEKP, error_messages);
								object[] args = new object[3];
								args[0] = kalkBaugruppen.Nummer + " - " + kalkBaugruppen.Bezeichnung;
								args[1] = Math.Round(baugruppenEKP.EK, 2, MidpointRounding.AwayFromZero);
								args[2] = Kalkulator.WKZ;
								error_messages.Append(Sprachtools.Translate("Baugruppe") + ": " + Sprachtools.Translate("{0}: kalkulierter Preis {1} {2} herangezogen", args) + "\r\n");
							}
						}
					}
					// The record is linked by KalkBGGundlagenID. KalkAG and KostenBaugruppe look
					// it up through that ID.
					baugruppenEKP.KalkBGGundlagenID = kalkBaugruppen.ID;
					baugruppenEKP.KalkMengenStaffelID = kms.ID;
					baugruppenEKP.Save();
					kms.KalkEKPCollection.Add(baugruppenEKP);
				}
			}
			// External service pricing has three stages in this order: valid tier prices, then
			// sorted-out catalog prices of the fixed supplier, then the article master price of
			// sorted-out or linked articles.
			if (kalkAGGrundl.KalkFremdleistung != null)
			{
				bool gefunden = false;
				// A stored RabattID reloads exactly that price entry. Otherwise the tier prices of
				// the technology position are queried for the work-step quantity in the PPS
				// reference, limited to the stored supplier.
				RabattCollection rabattCollection = (kalkAGGrundl.KalkFremdleistung.RabattID != 0 ? RabattCollection.EinkaufArtikelAnhandVonRabattID(kalkAGGrundl.KalkFremdleistung.RabattID, kalkAGGrundl.KalkFremdleistung.TechPosID) : RabattCollection.EinkaufArtikelStaffelpreiseNachTechpos(kalkAGGrundl.KalkFremdleistung.TechPosID, kalkAGGrundl.MengeAGSoll, MengenBezug.PPS, false, kalkAGGrundl.KalkFremdleistung.LieferantenID));
				List<Rabatt> rabatts = new List<Rabatt>();
				rabatts.AddRange(rabattCollection.Rabatte);
				KalkEinkaufspreisGrundlagen.KalkEKP flEKP = new KalkEinkaufspreisGrundlagen.KalkEKP(kms);
				if (rabatts.Count > 0)
				{
					Rabatt lieferantenRabatt = null;
					// A minPreis of 0 works as "nothing seen yet", so the first entry always sets
					// the minimum.
					decimal minPreis = 0;
					for (int i = 0; i < rabatts.Count; i++)
					{
						Rabatt kandidat = rabatts[i];
						ArtikelfaktorenInfo info = kandidat.ArtikelfaktorenInfo(false);
						decimal preis = 0;
						if (info.KatalogartikelID != 0)
						{
							// Normalized price per PPS unit: the entry value divided by the price
							// unit, the unit factors and, for catalog entries, the exchange rate.
							// Entries without a catalog article use the stock price unit and
							// factors.
							preis = kandidat.Wert / (info.PreisProKat * info.FaktorEkZuVkKatZurBerechnung * info.FaktorVkZuPPS * info.WährungKat.Kurs);
						}
						else
						{
							preis = kandidat.Wert / (info.PreisProEkStamm * info.FaktorEkZuVkStammZurBerechnung * info.FaktorVkZuPPS);
						}
						// Only entries with a supplier article are remembered. The result is the
						// last such entry that lowered or matched the running minimum. Cheaper
						// entries without a supplier article lower the minimum but are not chosen.
						// If no supplier-article entry qualified, the first entry is used.
						if (minPreis == 0 || preis < minPreis || (preis <= minPreis && kandidat.lieferantenartikelID > 0))
						{
							minPreis = preis;
							if (kandidat.lieferantenartikelID > 0)
							{
								lieferantenRabatt = kandidat;
							}
						}
					}
					Rabatt bestRabatt = lieferantenRabatt;
					if (bestRabatt == null)
					{
						bestRabatt = rabatts[0];
					}
					ArtikelfaktorenInfo bestInfo = bestRabatt.ArtikelfaktorenInfo(false);
					if (bestInfo.KatalogartikelID != 0)
					{
						// The record stores the price per price unit (for catalog entries also
						// divided by the exchange rate). The unit conversion goes separately into
						// FaktorZuPPSeinheit, which KostenFremdleistung divides by. Example: value
						// 50, price unit 10, rate 1 gives EK 5. Factors 2 × 1 give 2, so 100 units
						// cost 100 × 5 / 2 = 250.
						flEKP.EK = bestRabatt.Wert / (bestInfo.PreisProKat * bestInfo.WährungKat.Kurs);
						kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit = bestInfo.FaktorEkZuVkKatZurBerechnung * bestInfo.FaktorVkZuPPS;
					}
					else
					{
						flEKP.EK = bestRabatt.Wert / bestInfo.PreisProEkStamm;
						kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit = bestInfo.FaktorEkZuVkStammZurBerechnung * bestInfo.FaktorVkZuPPS;
					}
					// The chosen entry ID is written back and saved below, so the next run takes
					// the direct RabattID branch of the query.
					kalkAGGrundl.KalkFremdleistung.RabattID = bestRabatt.ID;
					flEKP.Lieferzeit = bestRabatt.Lieferzeit;
					flEKP.MindestBestellwert = bestRabatt.MindestBestellwert;
					// A missing or zero lead time falls back first to the cached lead time of the
					// supplier article. Failing that, it falls back to the article's order lead
					// time, provided the entry references a real article (ID above 1).
					if (flEKP.Lieferzeit == null || flEKP.Lieferzeit.Wert == 0)
					{
						if (bestRabatt.lieferantenartikelID > 0)
						{
							flEKP.Lieferzeit = KalkulationLieferantenCache.GetLieferzeit(bestRabatt.lieferantenartikelID);
						}
						else if (bestRabatt.ArtikelID > 1)
						{
							WertEinheit vorlaufBestellung = Artikel.Load(bestRabatt.ArtikelID).VorlaufBestellung;
							if (vorlaufBestellung != null)
							{
								flEKP.Lieferzeit = vorlaufBestellung;
							}
						}
					}
					if (bestRabatt.Lieferant != null)
					{
						flEKP.Lieferantenbezeichnung = bestRabatt.Lieferant.FirmBez1;
					}
					flEKP.KatalogartikelID = bestRabatt.KatalogartikelID;
					// For foreign currency, EK is already in mandant currency. The foreign amount
					// is rebuilt as rate × EK.
					if (bestInfo.Fremdwährung)
					{
						flEKP.Fremdwährungskurs = bestInfo.WährungKat.Kurs;
						flEKP.EKinFremdwährung = flEKP.Fremdwährungskurs * flEKP.EK;
						flEKP.FremdwährungID = bestInfo.WährungKat.ID;
					}
					gefunden = true;
				}
				else
				{
					// No valid tier matched the quantity. With a fixed supplier, entries sorted
					// out for the wrong quantity are checked for catalog articles with a non-zero
					// purchase price.
					if (kalkAGGrundl.KalkFremdleistung.LieferantenID > 0)
					{
						List<int> geprüfteKatalogartikel = new List<int>();
						ArtikelfaktorenInfo bestInfo = null;
						Lieferantenkatalog bestKatalog = null;
						Rabatt bestKatalogRabatt = null;
						foreach (Rabatt aussortiert in rabattCollection.AussortiertePreiseMitFalscherMenge)
						{
							// Each supplier article is checked once. Entries without a positive
							// supplier article ID are ignored.
							if (geprüfteKatalogartikel.Contains(aussortiert.lieferantenartikelID) || aussortiert.lieferantenartikelID <= 0)
							{
								continue;
							}
							geprüfteKatalogartikel.Add(aussortiert.lieferantenartikelID);
							Lieferantenkatalog katalog = new Lieferantenkatalog(aussortiert.lieferantenartikelID);
							if (katalog.Einkaufspreis == 0)
							{
								continue;
							}
							ArtikelfaktorenInfo info = aussortiert.ArtikelfaktorenInfo(false);
							// Once the best catalog article has the price-suggestion flag, catalog
							// articles without it are skipped. A flagged candidate can replace an
							// unflagged best regardless of price.
							if (bestKatalog != null && bestKatalog.Preisvorschlagen && !katalog.Preisvorschlagen)
							{
								continue;
							}
							decimal preis = katalog.Einkaufspreis / (info.PreisProKat * info.FaktorEkZuVkKatZurBerechnung * info.FaktorVkZuPPS * info.WährungKat.Kurs);
							// The current best is kept when it is at least as preferred by the
							// flag and its normalized price is not higher. On equal prices the
							// earlier catalog article therefore stays.
							if (bestInfo != null && (bestKatalog.Preisvorschlagen || !katalog.Preisvorschlagen) && bestKatalog.Einkaufspreis / (info.PreisProKat * info.FaktorEkZuVkKatZurBerechnung * info.FaktorVkZuPPS * info.WährungKat.Kurs) <= preis)
							{
								continue;
							}
							bestInfo = info;
							bestKatalog = katalog;
							bestKatalogRabatt = aussortiert;
						}
						if (bestKatalog != null)
						{
							object[] args = new object[3];
							args[0] = kalkAGGrundl.Bezeichnung + " - " + bestKatalog.Bestellnummer + " " + bestKatalog.Bezeichnung1;
							// The message shows the catalog price per price quantity with two
							// decimals, in the catalog's currency code, or in the mandant code
							// when the catalog has no currency.
							args[1] = (bestKatalog.Einkaufspreis / bestKatalog.MengeProPreis).ToString("n2");
							args[2] = (bestKatalog.Währung == null ? Kalkulator.WKZ : bestKatalog.Währung.WKZ);
							error_messages.Append(Sprachtools.Translate("Fremdleistung") + ": " + Sprachtools.Translate("{0}: Einkaufspreis {1} {2} aus Katalogartikel herangezogen", args) + "\r\n");
							flEKP.Lieferzeit = KalkulationLieferantenCache.GetLieferzeit(bestKatalog.ID);
							flEKP.Lieferantenbezeichnung = bestKatalog.Lieferant.FirmBez1;
							flEKP.KatalogartikelID = bestKatalog.ID;
							// As in the tier branch, the price per price unit is stored and the
							// unit conversion goes into FaktorZuPPSeinheit.
							flEKP.EK = bestKatalog.Einkaufspreis / bestInfo.PreisProKat;
							kalkAGGrundl.KalkFremdleistung.RabattID = bestKatalogRabatt.ID;
							kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit = bestInfo.FaktorEkZuVkKatZurBerechnung * bestInfo.FaktorVkZuPPS;
							gefunden = true;
						}
					}
					// Last stage: among articles referenced by the sorted-out entries, the
					// cheapest article master price per PPS unit is chosen. Locked articles,
					// articles with ID 1 or below, articles with price 0 and duplicates are
					// skipped.
					if (!gefunden)
					{
						List<int> geprüfteArtikel = new List<int>();
						Artikel bestArtikel = null;
						Rabatt bestArtikelRabatt = null;
						foreach (Rabatt aussortiert in rabattCollection.AussortiertePreiseMitFalscherMenge)
						{
							// The article ID comes from the entry itself, or from its factor info
							// when the entry has none.
							int artikelID = (aussortiert.ArtikelID != 0 ? aussortiert.ArtikelID : aussortiert.ArtikelfaktorenInfo(false).VariantenID);
							if (geprüfteArtikel.Contains(artikelID) || artikelID <= 1)
							{
								continue;
							}
							geprüfteArtikel.Add(artikelID);
							Artikel kandidat = Artikel.Load(artikelID);
							if (kandidat.BasisArtikel.Kalkulationssperre)
							{
								continue;
							}
							// The caching flag is set before EKP is read, both here and in the
							// comparison below.
							kandidat.BasisArtikel.CacheEKP = true;
							if (kandidat.EKP == 0)
							{
								continue;
							}
							// On equal prices the later candidate replaces the earlier one,
							// because only a strictly cheaper current best is kept.
							decimal preis = kandidat.EKP / (kandidat.BasisArtikel.EKMenge * kandidat.BasisArtikel.FaktorEkZuLagerZurBerechnung * kandidat.BasisArtikel.FaktorLagerZuPPS);
							if (bestArtikel != null)
							{
								decimal bestPreis = bestArtikel.EKP / (bestArtikel.BasisArtikel.EKMenge * bestArtikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * bestArtikel.BasisArtikel.FaktorLagerZuPPS);
								if (bestPreis < preis)
								{
									continue;
								}
							}
							bestArtikel = kandidat;
							bestArtikelRabatt = aussortiert;
						}
						if (bestArtikel == null)
						{
							// Without a usable candidate, the article linked to the
							// external-service basis is loaded instead. A null result leaves
							// gefunden false.
							bestArtikel = kalkAGGrundl.FLartikelLaden();
						}
						if (bestArtikel != null)
						{
							// ErmittleEkp runs with the quantity converted by the article's
							// factors, and its price appears in the message. EK and the supplier
							// name are then overwritten below with the plain master price per
							// purchase quantity.
							Kalkulator.ErmittleEkp(bestArtikel.ID, kalkAGGrundl.MengeAGSoll / (bestArtikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * bestArtikel.BasisArtikel.FaktorLagerZuPPS), flEKP, error_messages);
							object[] args = new object[3];
							args[0] = kalkAGGrundl.Bezeichnung + " - " + bestArtikel.Bezeichnung;
							args[1] = Math.Round(flEKP.EK, 2, MidpointRounding.AwayFromZero);
							args[2] = Kalkulator.WKZ;
							error_messages.Append(Sprachtools.Translate("Fremdleistung") + ": " + Sprachtools.Translate("{0}: EKP aus Artikelstamm {1} {2} herangezogen", args) + "\r\n");
							WertEinheit liefertermin = bestArtikel.VorlaufBestellung;
							if (liefertermin != null)
							{
								flEKP.Lieferzeit = liefertermin;
							}
							if (bestArtikel.BasisArtikel.Lieferant != null)
							{
								flEKP.Lieferantenbezeichnung = bestArtikel.BasisArtikel.Lieferant.FirmBez1;
							}
							flEKP.EK = bestArtikel.EKP / bestArtikel.BasisArtikel.EKMenge;
							// RabattID 0 is stored when the article came from the basis link, so
							// the next run queries the tier prices again.
							kalkAGGrundl.KalkFremdleistung.RabattID = (bestArtikelRabatt == null ? 0 : bestArtikelRabatt.ID);
							kalkAGGrundl.KalkFremdleistung.FaktorZuPPSeinheit = bestArtikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * bestArtikel.BasisArtikel.FaktorLagerZuPPS;
							gefunden = true;
						}
					}
				}
				// Even without a supplier the record is still saved and registered, with the price
				// it was created with.
				if (!gefunden)
				{
					error_messages.Append(Sprachtools.Translate("Fremdleistung") + " " + kalkAGGrundl.Bezeichnung + " - " + Sprachtools.Translate("kein geeigneter Lieferant gefunden") + "\r\n");
				}
				flEKP.KalkFLGrundlagenID = kalkAGGrundl.KalkFremdleistung.ID;
				flEKP.KalkMengenStaffelID = kms.ID;
				// The external-service basis is saved before the record, which persists the chosen
				// RabattID and FaktorZuPPSeinheit for later runs and for KostenFremdleistung.
				kalkAGGrundl.KalkFremdleistung.Save();
				flEKP.Save();
				kms.KalkEKPCollection.Add(flEKP);
			}
		}

		/// <summary>
		/// Picks the lowest positive mandant-currency price among all supplier candidates.
		/// decimal.MaxValue marks "none yet", and only strictly lower prices replace, so the first
		/// of several equal prices wins. If no candidate qualifies, EK becomes 0 and a message is
		/// written, labelled as a material or, when the article has a technology, as an assembly.
		/// </summary>
		private static void ErmittleBilligstenAnbieter(int VariantenID, decimal gesamtMengeEK, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = decimal.MaxValue;
			kalkEKP.Lieferantenbezeichnung = string.Empty;
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel != null)
			{
				List<Kalkulator.LieferantenData> kandidaten = Kalkulator.FindLieferantenKandidaten(artikel, gesamtMengeEK);
				foreach (Kalkulator.LieferantenData kandidat in kandidaten)
				{
					decimal preis = kandidat.EKPmandWährung;
					if (preis >= kalkEKP.EK || preis <= 0)
					{
						continue;
					}
					kalkEKP.EK = preis;
					kalkEKP.EKinFremdwährung = kandidat.EKPliefWährung;
					// A candidate in mandant currency has no currency, so its currency ID is
					// stored as 0 and its rate as 1.
					kalkEKP.FremdwährungID = (kandidat.LiefWährung == null ? 0 : kandidat.LiefWährung.ID);
					kalkEKP.Fremdwährungskurs = (kandidat.LiefWährung == null ? 1 : kandidat.LiefWährung.Kurs);
					kalkEKP.Lieferantenbezeichnung = kandidat.LieferantenBezeichnung;
					kalkEKP.Lieferzeit = kandidat.Lieferzeit;
					kalkEKP.KatalogartikelID = kandidat.KatalogartikelID;
				}
				if (kalkEKP.Lieferantenbezeichnung.Length == 0 || kalkEKP.EK == decimal.MaxValue)
				{
					kalkEKP.EK = 0;
					string typ = Sprachtools.Translate("Material") + ": ";
					if (artikel.TechnologieID != 0)
					{
						typ = Sprachtools.Translate("Baugruppe") + ": ";
					}
					object[] args = new object[3];
					args[0] = artikel.Bezeichnung;
					// The quantity is printed with the configured decimals and the article's
					// purchase unit.
					args[1] = string.Concat(gesamtMengeEK.ToString(Kalkulator.nks), " ", artikel.BasisArtikel.EKEinheit);
					args[2] = typ;
					error_messages.Append(string.Concat(Sprachtools.Translate("{2} {0} {1}", args), " - ", Sprachtools.Translate("kein geeigneter Lieferant gefunden"), "\r\n"));
				}
			}
		}

		/// <summary>
		/// Resolves the fixed supplier through the cached catalog entries of the variant and hands
		/// off to FesterLieferant with the supplier of the first entry, together with the stored
		/// price entry and catalog article. Without catalog entries, EK stays 0 with supplier
		/// "Unbekannt", and a message is written when the article loads.
		/// </summary>
		private static void ErmittleFestenAnbieter(int VariantenID, int LieferantID, int RabattID, int KatalogartikelID, decimal gesamtMengeEK, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Unbekannt");
			Lieferantenkatalog[] lieferantenkatalogArray = KalkulationLieferantenCache.GetLieferantenkatalog(VariantenID, LieferantID);
			if (lieferantenkatalogArray.Length <= 0)
			{
				Artikel artikel = Artikel.Load(VariantenID);
				if (artikel != null)
				{
					string typ = Sprachtools.Translate("Material") + ": ";
					if (artikel.TechnologieID != 0)
					{
						typ = Sprachtools.Translate("Baugruppe") + ": ";
					}
					object[] args = new object[3];
					args[0] = artikel.Bezeichnung;
					args[1] = string.Concat(gesamtMengeEK.ToString(Kalkulator.nks), " ", artikel.BasisArtikel.EKEinheit);
					args[2] = typ;
					error_messages.Append(string.Concat(Sprachtools.Translate("{2} {0} {1}", args), " - ", Sprachtools.Translate("kein geeigneter Lieferant gefunden"), "\r\n"));
				}
			}
			else
			{
				Kalkulator.FesterLieferant(VariantenID, gesamtMengeEK, kalkEKP, lieferantenkatalogArray[0].Lieferant, RabattID, KatalogartikelID, error_messages);
			}
		}

		/// <summary>
		/// Average stock price per purchase unit. Example: average 12 for a purchase quantity of
		/// 100 gives 0.12.
		/// </summary>
		private static void ErmittleLagerDurchschnitt(int VariantenID, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Unbekannt");
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel != null)
			{
				kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Lagerdurchschnitt");
				kalkEKP.EK = artikel.DurchschnittEKP / artikel.BasisArtikel.EKMenge;
			}
		}

		/// <summary>
		/// Uses the base article's main supplier through FesterLieferant, without a preset price
		/// entry or catalog article. Without a main supplier, EK stays 0 and a message is written.
		/// </summary>
		private static void ErmittleHauptLieferanten(int VariantenID, decimal gesamtMengeEK, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Unbekannt");
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel != null)
			{
				Lieferant lieferant = artikel.BasisArtikel.Lieferant;
				if (lieferant != null)
				{
					Kalkulator.FesterLieferant(VariantenID, gesamtMengeEK, kalkEKP, lieferant, 0, 0, error_messages);
				}
				else
				{
					string typ = Sprachtools.Translate("Material") + ": ";
					if (artikel.TechnologieID != 0)
					{
						typ = Sprachtools.Translate("Baugruppe") + ": ";
					}
					object[] args = new object[3];
					args[0] = artikel.Bezeichnung;
					args[1] = string.Concat(gesamtMengeEK.ToString(Kalkulator.nks), " ", artikel.BasisArtikel.EKEinheit);
					args[2] = typ;
					error_messages.Append(string.Concat(Sprachtools.Translate("{2} {0} {1}", args), " - ", Sprachtools.Translate("kein geeigneter Lieferant gefunden"), "\r\n"));
				}
			}
		}

		/// <summary>
		/// Gathers price candidates from two sources. The first is valid tier prices that have a
		/// supplier article and whose quantity range fits; one supplier can contribute several of
		/// these. The second is the plain catalog entries of suppliers not yet seen and without an
		/// order lock, at most one per supplier. The hashtable records which suppliers are already
		/// covered.
		/// </summary>
		private static List<Kalkulator.LieferantenData> FindLieferantenKandidaten(Artikel artikel, decimal mengeEK)
		{
			Hashtable lieferanten = new Hashtable();
			List<Kalkulator.LieferantenData> kandidaten = new List<Kalkulator.LieferantenData>();
			RabattCollection rabattCollection = RabattCollection.EinkaufArtikelMitLieferantenStaffelpreise(artikel);
			if (rabattCollection != null && rabattCollection.Rabatte != null)
			{
				foreach (Rabatt rabatt in rabattCollection.Rabatte)
				{
					if (!rabatt.IsGültig() || rabatt.lieferantenartikelID == 0)
					{
						continue;
					}
					Lieferantenkatalog katalog = KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, rabatt.LieferantID, rabatt.KatalogartikelID);
					if (katalog == null)
					{
						continue;
					}
					// Converts the quantity from the article's purchase unit to the catalog unit.
					// Example: 10 units, article factor 1, catalog factor 5 gives 2.
					decimal mengeKatalog = mengeEK * artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung / katalog.FaktorEkZuLagerZurBerechnung;
					// "From quantity" tiers apply only when their quantity does not exceed the
					// required quantity, and "up to" tiers only when it is not below. Example: for
					// a quantity of 2, a tier from 5 and a tier up to 1 are both skipped.
					if (rabatt.RabattTypMengeAb && rabatt.Menge > mengeKatalog)
					{
						continue;
					}
					if (!rabatt.RabattTypMengeAb && rabatt.Menge < mengeKatalog)
					{
						continue;
					}
					int id = rabatt.Lieferant.ID;
					Kalkulator.LieferantenData lieferantenDatum = new Kalkulator.LieferantenData();
					lieferantenDatum.LieferantenID = rabatt.Lieferant.ID;
					lieferantenDatum.LieferantenBezeichnung = rabatt.Lieferantenbezeichnung;
					lieferantenDatum.Lieferzeit = rabatt.Lieferzeit;
					lieferantenDatum.KatalogartikelID = katalog.ID;
					lieferantenDatum.Menge = rabatt.Menge;
					// Only the first price list value is used. It is converted to the article's
					// purchase unit and divided by the catalog's price quantity.
					lieferantenDatum.EKPliefWährung = rabatt.Preisliste[0] * artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung / katalog.FaktorEkZuLagerZurBerechnung / katalog.MengeProPreis;
					// The foreign currency is kept only when the catalog currency differs from the
					// mandant currency. Otherwise LiefWährung stays null.
					if (katalog.Währung != Kalkulator.währMand)
					{
						lieferantenDatum.EKPmandWährung = lieferantenDatum.EKPliefWährung / katalog.Währung.Kurs;
						lieferantenDatum.LiefWährung = katalog.Währung;
					}
					else
					{
						lieferantenDatum.EKPmandWährung = lieferantenDatum.EKPliefWährung;
					}
					kandidaten.Add(lieferantenDatum);
					if (!lieferanten.ContainsKey(id))
					{
						lieferanten[id] = lieferantenDatum;
					}
				}
			}
			foreach (Lieferantenkatalog katalog in KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID))
			{
				if (lieferanten.ContainsKey(katalog.LieferantenID) || katalog.Lieferant.Auftragssperre)
				{
					continue;
				}
				Kalkulator.LieferantenData lieferantenDatum = new Kalkulator.LieferantenData();
				lieferantenDatum.LieferantenID = katalog.LieferantenID;
				lieferantenDatum.LieferantenBezeichnung = katalog.Lieferant.FirmBez1;
				lieferantenDatum.Lieferzeit = katalog.Lieferzeit;
				lieferantenDatum.KatalogartikelID = katalog.ID;
				lieferantenDatum.Menge = 1;
				// List price per unit less the catalog's discount group percentage. Example: 200
				// per 100 with 10 % gives 2 × 0.9 = 1.8.
				lieferantenDatum.EKPliefWährung = katalog.Einkaufspreis / katalog.MengeProPreis * (1 - katalog.Rabattgruppe / 100);
				if (katalog.Währung != Kalkulator.währMand)
				{
					lieferantenDatum.EKPmandWährung = lieferantenDatum.EKPliefWährung / katalog.Währung.Kurs;
					lieferantenDatum.LiefWährung = katalog.Währung;
				}
				else
				{
					lieferantenDatum.EKPmandWährung = lieferantenDatum.EKPliefWährung;
				}
				// The supplier is recorded here as well, so further catalog entries of the same
				// supplier are skipped.
				lieferanten[katalog.LieferantenID] = lieferantenDatum;
				kandidaten.Add(lieferantenDatum);
			}
			return kandidaten;
		}

		/// <summary>
		/// Picks the candidate with the shortest lead time and, among equal lead times, the lowest
		/// price. The lead time starts at decimal.MaxValue in the unit with ID 14, and the price at
		/// decimal.MaxValue. Unlike the cheapest-supplier scheme, prices of 0 or below are not
		/// filtered. Without a candidate, EK becomes 0 and a message is written.
		/// </summary>
		private static void ErmittleMinimaleLieferzeit(int VariantenID, decimal gesamtMengeEK, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = string.Empty;
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel != null)
			{
				kalkEKP.EK = decimal.MaxValue;
				WertEinheit lieferzeit = new WertEinheit(decimal.MaxValue, EinheitenTabelle.GetEinheitByID(14));
				List<Kalkulator.LieferantenData> kandidaten = Kalkulator.FindLieferantenKandidaten(artikel, gesamtMengeEK);
				foreach (Kalkulator.LieferantenData kandidat in kandidaten)
				{
					decimal preis = kandidat.EKPmandWährung;
					// A candidate is skipped when its lead time is longer, or equal and not
					// cheaper.
					if (kandidat.Lieferzeit >= lieferzeit && (kandidat.Lieferzeit != lieferzeit || preis >= kalkEKP.EK))
					{
						continue;
					}
					lieferzeit = kandidat.Lieferzeit;
					kalkEKP.Lieferzeit = kandidat.Lieferzeit;
					kalkEKP.EK = preis;
					kalkEKP.EKinFremdwährung = kandidat.EKPliefWährung;
					kalkEKP.FremdwährungID = (kandidat.LiefWährung == null ? 0 : kandidat.LiefWährung.ID);
					kalkEKP.Fremdwährungskurs = (kandidat.LiefWährung == null ? 1 : kandidat.LiefWährung.Kurs);
					kalkEKP.Lieferantenbezeichnung = kandidat.LieferantenBezeichnung;
					kalkEKP.KatalogartikelID = kandidat.KatalogartikelID;
				}
				if (kalkEKP.Lieferantenbezeichnung.Length == 0 || kalkEKP.EK == decimal.MaxValue)
				{
					kalkEKP.EK = 0;
					string typ = Sprachtools.Translate("Material") + ": ";
					if (artikel.TechnologieID != 0)
					{
						typ = Sprachtools.Translate("Baugruppe") + ": ";
					}
					object[] args = new object[3];
					args[0] = artikel.Bezeichnung;
					args[1] = string.Concat(gesamtMengeEK.ToString(Kalkulator.nks), " ", artikel.BasisArtikel.EKEinheit);
					args[2] = typ;
					error_messages.Append(string.Concat(Sprachtools.Translate("{2} {0} {1}", args), " - ", Sprachtools.Translate("kein geeigneter Lieferant gefunden"), "\r\n"));
				}
			}
		}

		/// <summary>
		/// Average of all purchase prices per purchase unit. Without an article, EK stays 0 with
		/// supplier "Unbekannt".
		/// </summary>
		private static void ErmittleEkpDurchschnitt(int VariantenID, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Unbekannt");
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel != null)
			{
				kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("EKP-Durchschnitt");
				kalkEKP.EK = artikel.DurchschnittAllerEKP / artikel.BasisArtikel.EKMenge;
			}
		}

		/// <summary>
		/// Manual price per purchase unit, raised by the article's purchase surcharge percentage.
		/// Example: manual price 50 for 10 units with a 20 % surcharge gives 1.2 × 5 = 6.
		/// </summary>
		private static void ErmittleEkpManuell(int VariantenID, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Unbekannt");
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel != null)
			{
				decimal ekZuschlag = artikel.EkZuschlag;
				kalkEKP.EK = ((decimal.Divide(ekZuschlag, new decimal(100)) + 1) * (artikel.EKPmanuell / artikel.BasisArtikel.EKMenge));
				kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("EKP - manuell");
			}
		}

		/// <summary>
		/// Follows the article's own price scheme. A missing base article or the manual scheme uses
		/// the manual price, the main-supplier scheme delegates to ErmittleHauptLieferanten, and
		/// every other scheme takes the master price per purchase unit without surcharge.
		/// </summary>
		private static void ErmittleEkp(int VariantenID, decimal mengeEK, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Unbekannt");
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel != null)
			{
				if (artikel.BasisArtikel == null || artikel.BasisArtikel.EkpSchema == EkpSchema.EkpManuell)
				{
					Kalkulator.ErmittleEkpManuell(VariantenID, kalkEKP, error_messages);
					return;
				}
				if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerEkpHauptlieferant)
				{
					Kalkulator.ErmittleHauptLieferanten(VariantenID, mengeEK, kalkEKP, error_messages);
					return;
				}
				kalkEKP.EK = artikel.EKP / artikel.BasisArtikel.EKMenge;
				kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("EKP aus Artikelstamm");
			}
		}

		/// <summary>
		/// Takes the manufacturing cost per piece from the first entry, in array order, whose lower
		/// quantity bound is at most mengeEK. If no entry qualifies, EK stays 0 with supplier
		/// "Unbekannt".
		/// </summary>
		private static void ErmittleKalkPreis(int VariantenID, decimal mengeEK, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Unbekannt");
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel != null && artikel.BasisArtikel != null)
			{
				Fertigungskosten[] kostenHerstellung = artikel.BasisArtikel.GetKostenHerstellung();
				for (int i = 0; i < kostenHerstellung.Length; i++)
				{
					if (kostenHerstellung[i].MengeAb <= mengeEK)
					{
						kalkEKP.EK = kostenHerstellung[i].KostenHerstellungStück;
						kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("kalkulierter Preis");
						return;
					}
				}
			}
		}

		/// <summary>
		/// Prices one article at one supplier. Each catalog entry of that supplier (only the given
		/// one when KatalogartikelID &gt; 0) becomes either a tier candidate, when matching
		/// discount entries exist, or a plain catalog candidate. Any tier candidate beats all
		/// catalog candidates. Within a group, the lowest price after dividing by each currency's
		/// rate wins. Without a supplier or without catalog entries, the article's own price scheme
		/// is used.
		/// </summary>
		private static void FesterLieferant(int VariantenID, decimal wawiMengeEK, KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP, Lieferant lieferant, int RabattID, int KatalogartikelID, StringBuilder error_messages)
		{
			kalkEKP.EK = 0;
			kalkEKP.Lieferantenbezeichnung = Sprachtools.Translate("Unbekannt");
			Artikel artikel = Artikel.Load(VariantenID);
			if (artikel == null)
			{
				return;
			}
			// The purchase surcharge applies only in the fallback at the end, not to catalog or
			// tier prices.
			decimal ekZuschlag = artikel.EkZuschlag;
			if (lieferant != null)
			{
				// The supplier name is set before the search and stays even when the fallback at
				// the end supplies the price.
				kalkEKP.Lieferantenbezeichnung = lieferant.FirmBez1;
				Lieferantenkatalog[] kataloge = KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferant.ID);
				ArrayList staffelKandidaten = new ArrayList();
				ArrayList katalogKandidaten = new ArrayList();
				foreach (Lieferantenkatalog katalog in kataloge)
				{
					if (KatalogartikelID > 0 && katalog.ID != KatalogartikelID)
					{
						continue;
					}
					decimal preis = 0;
					decimal rabattProzent = 0;
					decimal nachlassFest = 0;
					bool staffelGefunden = false;
					bool festpreis = false;
					// A missing or zero catalog lead time falls back to the article's order lead
					// time.
					WertEinheit lieferzeit = (katalog.Lieferzeit == null || katalog.Lieferzeit.Wert == 0 ? artikel.VorlaufBestellung : katalog.Lieferzeit);
					decimal mengeKatalog = wawiMengeEK * artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung / katalog.FaktorEkZuLagerZurBerechnung;
					ArrayList rabatte = new ArrayList();
					RabattCollection rabattCollection = null;
					// A given RabattID loads that discount. Without a catalog filter, the tier
					// prices of this catalog entry are loaded for the quantity. With a catalog
					// filter and no RabattID, no discounts are loaded, so the entry can only
					// become a catalog candidate.
					if (RabattID > 0)
					{
						rabattCollection = RabattCollection.EinkaufArtikelAnhandVonRabattID(artikel, RabattID);
					}
					else if (KatalogartikelID == 0)
					{
						rabattCollection = RabattCollection.EinkaufArtikelStaffelpreiseByKatalogartikel(artikel, mengeKatalog, false, katalog.ID);
					}
					if (rabattCollection != null)
					{
						foreach (Rabatt rabatt in rabattCollection.Rabatte)
						{
							rabatte.Add(rabatt);
						}
					}
					if (rabatte.Count != 0)
					{
						// Only discounts with the same quantity as the first entry are combined,
						// which is one tier. The first fixed price found becomes the base price.
						// Percentage discounts add and percentage surcharges subtract, and fixed
						// reductions and fixed surcharges are handled the same way.
						Rabatt ersterRabatt = rabatte[0] as Rabatt;
						foreach (Rabatt rabatt in rabatte)
						{
							if (rabatt.Menge != ersterRabatt.Menge)
							{
								continue;
							}
							staffelGefunden = true;
							if ((rabatt.RabattTyp == RabattTyp.FestpreisAbMenge || rabatt.RabattTyp == RabattTyp.FestpreisBisMenge) && !festpreis)
							{
								preis = rabatt.Wert;
								festpreis = true;
							}
							else if (rabatt.RabattTyp == RabattTyp.RabattAbMenge)
							{
								rabattProzent = rabattProzent + rabatt.Wert;
							}
							else if (rabatt.RabattTyp == RabattTyp.AufschlagProzentBisMenge)
							{
								rabattProzent = rabattProzent - rabatt.Wert;
							}
							else if (rabatt.RabattTyp == RabattTyp.NachlassFestAbMenge)
							{
								nachlassFest = nachlassFest + rabatt.Wert;
							}
							else if (rabatt.RabattTyp == RabattTyp.AufschlagFestBisMenge)
							{
								nachlassFest = nachlassFest - rabatt.Wert;
							}
							// Until a fixed price is found, the base price is taken again from
							// each discount's catalog article list price less its discount group.
							if (!festpreis)
							{
								preis = rabatt.Katalogartikel.Einkaufspreis * (1 - rabatt.Katalogartikel.Rabattgruppe / 100);
							}
							if (rabatt.Lieferzeit != null && rabatt.Lieferzeit.Wert != 0)
							{
								lieferzeit = rabatt.Lieferzeit;
							}
						}
					}
					if (staffelGefunden)
					{
						staffelKandidaten.Add(katalog.ID);
						// Tier price in catalog currency: (base − fixed reductions) × (1 − percent
						// / 100) / price quantity. Example: 100, 5 off, 10 % and price quantity 10
						// gives 95 × 0.9 / 10 = 8.55.
						staffelKandidaten.Add((preis - nachlassFest) * (1 - rabattProzent / 100) / katalog.MengeProPreis);
						// Each candidate takes four consecutive list slots in this order: catalog
						// ID, price in catalog currency, lead time and currency. The casts below
						// rely on that layout. A missing lead time becomes an empty value in unit
						// 14.
						staffelKandidaten.Add(lieferzeit == null ? new WertEinheit(EinheitenTabelle.GetEinheitByID(14)) : lieferzeit);
						staffelKandidaten.Add(katalog.Währung);
					}
					else
					{
						katalogKandidaten.Add(katalog.ID);
						katalogKandidaten.Add(katalog.Einkaufspreis / katalog.MengeProPreis * (1 - katalog.Rabattgruppe / 100));
						katalogKandidaten.Add(lieferzeit == null ? new WertEinheit(EinheitenTabelle.GetEinheitByID(14)) : lieferzeit);
						katalogKandidaten.Add(katalog.Währung);
					}
				}
				// The first candidate is taken, and a later one replaces it only when strictly
				// cheaper after dividing by its rate. The currency ID, rate and mandant price come
				// from the winning candidate.
				if (staffelKandidaten.Count > 0)
				{
					kalkEKP.KatalogartikelID = (int)staffelKandidaten[0];
					kalkEKP.EKinFremdwährung = (decimal)staffelKandidaten[1];
					kalkEKP.Lieferzeit = (WertEinheit)staffelKandidaten[2];
					kalkEKP.FremdwährungID = ((Währung)staffelKandidaten[3]).ID;
					kalkEKP.EK = kalkEKP.EKinFremdwährung / ((Währung)staffelKandidaten[3]).Kurs;
					kalkEKP.Fremdwährungskurs = ((Währung)staffelKandidaten[3]).Kurs;
					for (int j = 4; j < staffelKandidaten.Count; j += 4)
					{
						decimal kandidatPreis = (decimal)staffelKandidaten[j + 1];
						if (kandidatPreis / ((Währung)staffelKandidaten[j + 3]).Kurs >= kalkEKP.EK)
						{
							continue;
						}
						kalkEKP.KatalogartikelID = (int)staffelKandidaten[j];
						kalkEKP.EKinFremdwährung = kandidatPreis;
						kalkEKP.Lieferzeit = (WertEinheit)staffelKandidaten[j + 2];
						kalkEKP.FremdwährungID = ((Währung)staffelKandidaten[j + 3]).ID;
						kalkEKP.EK = kalkEKP.EKinFremdwährung / ((Währung)staffelKandidaten[j + 3]).Kurs;
						kalkEKP.Fremdwährungskurs = ((Währung)staffelKandidaten[j + 3]).Kurs;
					}
					return;
				}
				if (katalogKandidaten.Count > 0)
				{
					kalkEKP.KatalogartikelID = (int)katalogKandidaten[0];
					kalkEKP.EKinFremdwährung = (decimal)katalogKandidaten[1];
					kalkEKP.Lieferzeit = (WertEinheit)katalogKandidaten[2];
					kalkEKP.FremdwährungID = ((Währung)katalogKandidaten[3]).ID;
					kalkEKP.EK = kalkEKP.EKinFremdwährung / ((Währung)katalogKandidaten[3]).Kurs;
					kalkEKP.Fremdwährungskurs = ((Währung)katalogKandidaten[3]).Kurs;
					for (int k = 4; k < katalogKandidaten.Count; k += 4)
					{
						decimal kandidatPreis = (decimal)katalogKandidaten[k + 1];
						if (kandidatPreis / ((Währung)katalogKandidaten[k + 3]).Kurs >= kalkEKP.EK)
						{
							continue;
						}
						kalkEKP.KatalogartikelID = (int)katalogKandidaten[k];
						kalkEKP.EKinFremdwährung = kandidatPreis;
						kalkEKP.Lieferzeit = (WertEinheit)katalogKandidaten[k + 2];
						kalkEKP.FremdwährungID = ((Währung)katalogKandidaten[k + 3]).ID;
						kalkEKP.EK = kalkEKP.EKinFremdwährung / ((Währung)katalogKandidaten[k + 3]).Kurs;
						kalkEKP.Fremdwährungskurs = ((Währung)katalogKandidaten[k + 3]).Kurs;
					}
					// When the plain catalog price is used without a catalog filter, or despite a
					// given RabattID, a message reports that no suitable tier exists. The quantity
					// is rounded to 4 decimals before formatting.
					if (KatalogartikelID == 0 || RabattID > 0)
					{
						object[] args = new object[4];
						args[0] = artikel.Bezeichnung;
						args[1] = lieferant.FirmBez1;
						args[2] = Math.Round(wawiMengeEK, 4, MidpointRounding.AwayFromZero).ToString(Kalkulator.nks);
						args[3] = artikel.BasisArtikel.EKEinheit;
						error_messages.Append(string.Concat(Sprachtools.Translate("Material") + ": ", Sprachtools.Translate("{0} {2} {3} ({1}) - keine geeigneten Staffeln definiert", args)));
						object[] preisArgs = new object[2];
						preisArgs[0] = kalkEKP.EK.ToString(Kalkulator.nks);
						preisArgs[1] = Kalkulator.WKZ;
						error_messages.Append(string.Concat(" - ", Sprachtools.Translate("Katalogpreis {0} {1} herangezogen", preisArgs), "\r\n"));
					}
					return;
				}
			}
			// Fallback by the article's own price scheme, always per purchase unit and with a
			// message. The surcharge is applied for the manual, last, main-supplier and
			// all-average prices but not for the stock average. Any other scheme leaves EK at 0
			// without a message.
			string bezeichnung = string.Concat(artikel.Artikelnummer, " - ", artikel.Bezeichnung);
			if (artikel.BasisArtikel.EkpSchema == EkpSchema.EkpManuell)
			{
				kalkEKP.EK = artikel.EKPmanuell / artikel.BasisArtikel.EKMenge;
				kalkEKP.EK = kalkEKP.EK * (ekZuschlag / 100 + 1);
				object[] args = new object[3];
				args[0] = bezeichnung;
				args[1] = kalkEKP.EK.ToString(Kalkulator.nks);
				args[2] = Kalkulator.WKZ;
				error_messages.Append(string.Concat(Sprachtools.Translate("Material") + ": ", Sprachtools.Translate("{0}: EKP manuell {1} {2} herangezogen", args), "\r\n"));
			}
			else if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerLetzter)
			{
				kalkEKP.EK = artikel.LetzterEKP / artikel.BasisArtikel.EKMenge;
				kalkEKP.EK = kalkEKP.EK * (ekZuschlag / 100 + 1);
				object[] args = new object[3];
				args[0] = bezeichnung;
				args[1] = kalkEKP.EK.ToString(Kalkulator.nks);
				args[2] = Kalkulator.WKZ;
				error_messages.Append(string.Concat(Sprachtools.Translate("Material") + ": ", Sprachtools.Translate("{0}: letzten Einkaufspreis {1} {2} herangezogen", args), "\r\n"));
			}
			else if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerDurchschnitt)
			{
				kalkEKP.EK = artikel.DurchschnittEKP / artikel.BasisArtikel.EKMenge;
				object[] args = new object[3];
				args[0] = bezeichnung;
				args[1] = kalkEKP.EK.ToString(Kalkulator.nks);
				args[2] = Kalkulator.WKZ;
				error_messages.Append(string.Concat(Sprachtools.Translate("Material") + ": ", Sprachtools.Translate("{0}: Lagerdurchschnittspreis {1} {2} herangezogen", args), "\r\n"));
			}
			else if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerEkpHauptlieferant)
			{
				kalkEKP.EK = artikel.LetzterEKPHauptlief / artikel.BasisArtikel.EKMenge;
				kalkEKP.EK = kalkEKP.EK * (ekZuschlag / 100 + 1);
				object[] args = new object[3];
				args[0] = bezeichnung;
				args[1] = kalkEKP.EK.ToString(Kalkulator.nks);
				args[2] = Kalkulator.WKZ;
				error_messages.Append(string.Concat(Sprachtools.Translate("Material") + ": ", Sprachtools.Translate("{0}: EKP des Hauptlieferanten {1} {2} herangezogen", args), "\r\n"));
			}
			else if (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerDurchschnittAllerEKP)
			{
				kalkEKP.EK = artikel.DurchschnittAllerEKP / artikel.BasisArtikel.EKMenge;
				kalkEKP.EK = kalkEKP.EK * (ekZuschlag / 100 + 1);
				object[] args = new object[3];
				args[0] = bezeichnung;
				args[1] = kalkEKP.EK.ToString(Kalkulator.nks);
				args[2] = Kalkulator.WKZ;
				error_messages.Append(string.Concat(Sprachtools.Translate("Material") + ": ", Sprachtools.Translate("{0}: EKP-Durchschnitt {1} {2} herangezogen", args), "\r\n"));
			}
		}

		private static decimal GetEKForPPSEinheit(decimal ekInEKEinheit, BasisArtikel ba)
		{
			decimal ekProVkEinheit = ekInEKEinheit * (1 / ba.FaktorEkZuLagerZurBerechnung) / ba.EKMenge;
			decimal ekProPpsEinheit = ekProVkEinheit / ba.FaktorLagerZuPPS;
			return ekProPpsEinheit;
		}

		/// <summary>
		/// ConvertTo is called on the caller's instance, not a copy, so the passed quantity is left
		/// in the article's PPS unit. The base article then converts the value to its purchase
		/// unit.
		/// </summary>
		public static decimal PPS2EKEinheit(Artikel artikel, WertEinheit mengePPS)
		{
			mengePPS.ConvertTo(artikel.BasisArtikel.PPSEinheit);
			return artikel.BasisArtikel.PpsEinheitZuEkEinheit(mengePPS.Wert);
		}

		/// <summary>
		/// Like PPS2EKEinheit, then rescales to the unit of one catalog entry. With checkCache, the
		/// entry comes from the cache, by catalog article ID when one is given and otherwise the
		/// first entry of the supplier. Without checkCache, the catalog entries are loaded
		/// directly, and the first is used only when no ID is given or it has that ID. Example: 10
		/// purchase units, article factor 1, catalog factor 4 gives 2.5.
		/// </summary>
		public static decimal PPS2EKEinheitKatalogartikel(Artikel artikel, WertEinheit mengePPS, int lieferantid, int katalogartikelID, bool checkCache)
		{
			mengePPS.ConvertTo(artikel.BasisArtikel.PPSEinheit);
			decimal wert = artikel.BasisArtikel.PpsEinheitZuEkEinheit(mengePPS.Wert);
			Lieferantenkatalog[] lieferantenkatalogArray = new Lieferantenkatalog[1];
			if (checkCache)
			{
				// The one-element array starts with a null slot, so without checkCache the cache
				// branch is skipped and the direct load below decides.
				lieferantenkatalogArray = (katalogartikelID <= 0 ? KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferantid) : new Lieferantenkatalog[] { KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferantid, katalogartikelID) });
			}
			if (lieferantenkatalogArray.Length > 0 && lieferantenkatalogArray[0] != null)
			{
				wert = wert * artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung / lieferantenkatalogArray[0].FaktorEkZuLagerZurBerechnung;
			}
			if (!checkCache)
			{
				Lieferantenkatalog[] kataloge = Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikel.ID, lieferantid);
				if (kataloge.Length > 0 && (katalogartikelID == 0 || katalogartikelID == kataloge[0].ID))
				{
					wert = wert * artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung / kataloge[0].FaktorEkZuLagerZurBerechnung;
				}
			}
			return wert;
		}

		/// <summary>
		/// Picks the catalog entry by the same rules as PPS2EKEinheitKatalogartikel and returns its
		/// unit name. When no entry applies, it returns the article's purchase unit.
		/// </summary>
		public static string GetEinheitKatalogartikel(Artikel artikel, int lieferantid, int katalogartikelID, bool checkCache)
		{
			string einheit = artikel.BasisArtikel.EKEinheit;
			Lieferantenkatalog[] lieferantenkatalogArray = new Lieferantenkatalog[1];
			if (checkCache)
			{
				lieferantenkatalogArray = (katalogartikelID <= 0 ? KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferantid) : new Lieferantenkatalog[] { KalkulationLieferantenCache.GetLieferantenkatalog(artikel.ID, lieferantid, katalogartikelID) });
			}
			if (lieferantenkatalogArray.Length > 0 && lieferantenkatalogArray[0] != null)
			{
				einheit = lieferantenkatalogArray[0].WaWiEinheit.Bezeichnung;
			}
			if (!checkCache)
			{
				Lieferantenkatalog[] kataloge = Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikel.ID, lieferantid);
				if (kataloge.Length > 0 && (katalogartikelID == 0 || katalogartikelID == kataloge[0].ID))
				{
					einheit = kataloge[0].WaWiEinheit.Bezeichnung;
				}
			}
			return einheit;
		}

		/// <summary>
		/// Each category total is raised by its percentage factor, (factor + 100) / 100. Example:
		/// material 400 with factor 10 gives 440. The caller adds the uncategorized remainder
		/// separately.
		/// </summary>
		private static decimal FaktorenAufschlagen(KalkMengenStaffel kms, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal selbstkosten = 0.0m;
			selbstkosten = selbstkosten + (kms.GesamtKostenMaterial * ((kalkulation.FaktorMaterial + 100) / 100));
			selbstkosten = selbstkosten + (kms.GesamtKostenLohn * ((kalkulation.FaktorPersonal + 100) / 100));
			selbstkosten = selbstkosten + (kms.GesamtKostenMaschine * ((kalkulation.FaktorRessourcen + 100) / 100));
			selbstkosten = selbstkosten + (kms.GesamtKostenFremdleistung * ((kalkulation.FaktorFremdleistung + 100) / 100));
			return selbstkosten;
		}

		/// <summary>
		/// Walks the same top-level work steps as InitEKPs, sets each target quantity from the
		/// matrix node, stores each step's cost from KalkAG on the step and returns the sum.
		/// </summary>
		private static decimal Kalkulieren(KalkMengenStaffel kms, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, KalkulationMatrix km)
		{
			decimal kosten = 0;
			kms.MengeAb.ConvertTo(kalkulation.Losgröße.AktEinheit);
			foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
			{
				if (grundlage.Kalkulationssperre)
				{
					continue;
				}
				KalkNode kalkNode = km.GetKalkNode(grundlage.ID);
				if (kalkNode == null)
				{
					continue;
				}
				grundlage.MengeAGSoll = kalkNode.Arbeitsgänge;
				grundlage.Kosten = Kalkulator.KalkAG(grundlage, kms, kalkulation.Losgröße, kms.MengeAb, kalkulation, km);
				kosten = kosten + grundlage.Kosten;
			}
			return kosten;
		}

		private static void GetBestLieferanten(int VariantenID)
		{
			RabattCollection rabattCollection = RabattCollection.EinkaufArtikelStaffelpreise(Artikel.Load(VariantenID), 0, false);
			foreach (Rabatt rabatte in rabattCollection.Rabatte)
			{
			}
		}

		/// <summary>
		/// Cost of one work step: setup and processing cost of its resources, material lines,
		/// assemblies, the external service (at least its minimum order value) and the fixed cost
		/// per unit of the target quantity. A null calculation enables all categories. Per-line
		/// results are stored on the lines, so the category totals can later add them up.
		/// </summary>
		private static decimal KalkAG(KalkAGGrundlagen kalkAGGrundl, KalkMengenStaffel kms, WertEinheit losgroesse, WertEinheit oberMenge, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, KalkulationMatrix km)
		{
			decimal kosten = 0;
			foreach (KalkResGrundlagen kalkRessourcen in kalkAGGrundl.KalkRessourcen)
			{
				// A resource can be both setup and processing resource, and then it contributes
				// both costs.
				if (kalkRessourcen.IsRüster)
				{
					kalkRessourcen.KostenRüsten = Kalkulator.KostenRessourceRüsten(kalkAGGrundl, kalkRessourcen, kalkulation);
					kosten = kosten + kalkRessourcen.KostenRüsten;
				}
				if (!kalkRessourcen.IsBearbeiter)
				{
					continue;
				}
				kalkRessourcen.KostenBearbeiten = Kalkulator.KostenRessourceBearbeiten(kalkAGGrundl, kalkRessourcen, kalkAGGrundl.MengeAGSoll, kalkulation);
				kosten = kosten + kalkRessourcen.KostenBearbeiten;
			}
			bool materialKosten = (kalkulation == null ? true : kalkulation.MaterialKosten);
			foreach (KalkMatGrundlagen kalkMaterialien in kalkAGGrundl.KalkMaterialien)
			{
				// Price and supplier are reset first, so a line without a price record shows no
				// stale values.
				kalkMaterialien.EK = 0;
				kalkMaterialien.Lieferant = string.Empty;
				KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP = kms.KalkEKPCollection.FindEKByKalkMatGrundlagenID(kalkMaterialien.ID);
				if (kalkEKP != null)
				{
					kalkMaterialien.Lieferant = kalkEKP.Lieferantenbezeichnung;
				}
				kalkMaterialien.Kosten = 0;
				// With material costs disabled, the supplier name is still copied but cost and
				// price stay 0.
				if (materialKosten)
				{
					if (kalkEKP != null)
					{
						kalkMaterialien.EK = kalkEKP.EK;
						kalkMaterialien.EKP = kalkEKP;
					}
					kalkMaterialien.Kosten = Kalkulator.KostenMaterial(kalkMaterialien, kalkAGGrundl.MengeAGSoll, losgroesse, oberMenge, kalkulation);
				}
				kosten = kosten + kalkMaterialien.Kosten;
			}
			foreach (KalkBgGrundlagen kalkBaugruppen in kalkAGGrundl.KalkBaugruppen)
			{
				kalkBaugruppen.Kosten = 0;
				if (materialKosten)
				{
					kalkBaugruppen.Kosten = Kalkulator.KostenBaugruppe(kalkBaugruppen, kalkAGGrundl.MengeAGSoll, kms, losgroesse, oberMenge, kalkulation, km);
				}
				// The supplier and price record are copied only for stock assemblies. Assemblies
				// produced in-house carry their cost through their sub-steps.
				if (kalkBaugruppen.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
				{
					KalkEinkaufspreisGrundlagen.KalkEKP baugruppenEKP = kms.KalkEKPCollection.FindEKByKalkBGGrundlagenID(kalkBaugruppen.ID);
					if (baugruppenEKP != null)
					{
						kalkBaugruppen.Lieferant = baugruppenEKP.Lieferantenbezeichnung;
						kalkBaugruppen.EKP = baugruppenEKP;
					}
				}
				kosten = kosten + kalkBaugruppen.Kosten;
			}
			bool fremdleistungsKosten = (kalkulation == null ? true : kalkulation.FremdleistungsKosten);
			if (fremdleistungsKosten && kalkAGGrundl.KalkFremdleistung != null)
			{
				kalkAGGrundl.KalkFremdleistung.EK = 0.0m;
				kalkAGGrundl.KalkFremdleistung.Lieferant = string.Empty;
				KalkEinkaufspreisGrundlagen.KalkEKP flEKP = kms.KalkEKPCollection.FindEKByKalkFLGrundlagenID(kalkAGGrundl.KalkFremdleistung.ID);
				if (flEKP != null)
				{
					kalkAGGrundl.KalkFremdleistung.EK = flEKP.EK;
					kalkAGGrundl.KalkFremdleistung.Lieferant = flEKP.Lieferantenbezeichnung;
					kalkAGGrundl.KalkFremdleistung.Lieferzeit = flEKP.Lieferzeit;
					kalkAGGrundl.KalkFremdleistung.EKP = flEKP;
				}
				// The computed cost is raised to the record's minimum order value when it is
				// lower. Example: a computed 80 with a minimum of 100 gives 100.
				kalkAGGrundl.KalkFremdleistung.Kosten = Math.Max(Kalkulator.KostenFremdleistung(kalkAGGrundl.KalkFremdleistung, kalkAGGrundl.MengeAGSoll, kalkulation), (flEKP != null ? flEKP.MindestBestellwert : 0));
				kosten = kosten + kalkAGGrundl.KalkFremdleistung.Kosten;
			}
			// Fixed costs scale with the work step's target quantity and are counted in no
			// category.
			kosten = kosten + (kalkAGGrundl.MengeAGSoll * kalkAGGrundl.FixeKosten);
			return kosten;
		}

		/// <summary>
		/// Setup time is converted to the unit with ID 11 and multiplied by the resource's setup
		/// rate divided by 60. The resource type decides whether the labour or the machine switch
		/// applies. Unknown types throw, and like any other error this is shown in a message box
		/// and yields 0. Example: time 30 and rate 60 give 30.
		/// </summary>
		private static decimal KostenRessourceRüsten(KalkAGGrundlagen kalkAGGrundl, KalkResGrundlagen kalkResGrundl, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal kosten;
			try
			{
				decimal rüstzeit = kalkAGGrundl.TA.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				decimal kostenProMinute = kalkResGrundl.KostenTA / 60;
				bool lohnKosten = (kalkulation == null ? true : kalkulation.LohnKosten);
				bool maschinenKosten = (kalkulation == null ? true : kalkulation.MaschinenKosten);
				if (kalkResGrundl.RessourcenTyp == StrukturTyp.Spontanperson)
				{
					kosten = (lohnKosten ? kostenProMinute * rüstzeit : 0);
				}
				else if (kalkResGrundl.RessourcenTyp == StrukturTyp.Spontanmaschine)
				{
					kosten = (maschinenKosten ? kostenProMinute * rüstzeit : 0);
				}
				else if (kalkResGrundl.RessourcenTyp == StrukturTyp.Springer)
				{
					kosten = (maschinenKosten ? kostenProMinute * rüstzeit : 0);
				}
				else if (kalkResGrundl.RessourcenTyp == StrukturTyp.GenaueMaschine)
				{
					kosten = (lohnKosten ? kostenProMinute * rüstzeit : 0);
				}
				else if (kalkResGrundl.RessourcenTyp == StrukturTyp.GenauerSpringer)
				{
					kosten = (maschinenKosten ? kostenProMinute * rüstzeit : 0);
				}
				else
				{
					// The person type is checked last. Every type not handled before it throws.
					if (kalkResGrundl.RessourcenTyp != StrukturTyp.GenauePerson)
					{
						object[] position = new object[1];
						position[0] = kalkAGGrundl.Position;
						throw new ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp in der Rüstkostenberechnung!\r\n\r\n{0}", position));
					}
					kosten = (lohnKosten ? kostenProMinute * rüstzeit : 0);
				}
			}
			catch (Exception exception)
			{
				object[] message = new object[1];
				message[0] = exception.Message;
				MessageBox.Show(Sprachtools.Translate("Fehler bei der Rüstkostenberechnung! {0}", message));
				kosten = 0;
			}
			return kosten;
		}

		/// <summary>
		/// Processing cost is the target quantity × time per unit (labour or machine time, by
		/// resource type) × rate / 60, plus the resource's fixed cost, all only when the matching
		/// category is enabled. Example: 100 units × 0.5 = 50, at rate 120 this is 2 per unit, so
		/// 100 plus a fixed cost of 10 gives 110. Errors are shown in a message box and yield 0.
		/// </summary>
		private static decimal KostenRessourceBearbeiten(KalkAGGrundlagen kalkAGGrundl, KalkResGrundlagen kalkResGrundl, decimal mengeAGSoll, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal kosten;
			try
			{
				decimal zeitLohn = (mengeAGSoll * kalkAGGrundl.TSLohn.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert);
				decimal zeitMaschine = (mengeAGSoll * kalkAGGrundl.TSMaschine.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert);
				decimal kostenProMinute = kalkResGrundl.KostenTS / 60;
				bool lohnKosten = (kalkulation == null ? true : kalkulation.LohnKosten);
				bool maschinenKosten = (kalkulation == null ? true : kalkulation.MaschinenKosten);
				if (kalkResGrundl.RessourcenTyp == StrukturTyp.Spontanperson)
				{
					kosten = (lohnKosten ? (kostenProMinute * zeitLohn) + kalkResGrundl.KostenFix : 0);
				}
				else if (kalkResGrundl.RessourcenTyp == StrukturTyp.Spontanmaschine)
				{
					kosten = (maschinenKosten ? (kostenProMinute * zeitMaschine) + kalkResGrundl.KostenFix : 0);
				}
				else if (kalkResGrundl.RessourcenTyp == StrukturTyp.Springer)
				{
					kosten = (maschinenKosten ? (kostenProMinute * zeitMaschine) + kalkResGrundl.KostenFix : 0);
				}
				else if (kalkResGrundl.RessourcenTyp == StrukturTyp.GenaueMaschine)
				{
					kosten = (lohnKosten ? (kostenProMinute * zeitLohn) + kalkResGrundl.KostenFix : 0);
				}
				else if (kalkResGrundl.RessourcenTyp == StrukturTyp.GenauerSpringer)
				{
					kosten = (maschinenKosten ? (kostenProMinute * zeitMaschine) + kalkResGrundl.KostenFix : 0);
				}
				else
				{
					if (kalkResGrundl.RessourcenTyp != StrukturTyp.GenauePerson)
					{
						object[] position = new object[1];
						position[0] = kalkAGGrundl.Position;
						throw new ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp in der Rüstkostenberechnung!\r\n\r\n{0}", position));
					}
					kosten = (lohnKosten ? (kostenProMinute * zeitLohn) + kalkResGrundl.KostenFix : 0);
				}
			}
			catch (Exception exception)
			{
				object[] message = new object[1];
				message[0] = exception.Message;
				MessageBox.Show(Sprachtools.Translate("Fehler bei der Durchlaufkostenberechnung! {0}", message));
				kosten = 0;
			}
			return kosten;
		}

		/// <summary>
		/// Depth-first search for the work step that owns the material line (matching both step ID
		/// and line ID). The quantity is computed there into gesamtMengePPS. Otherwise the search
		/// descends into the unblocked sub-steps of assemblies produced in-house and stops at the
		/// first branch that yields a positive quantity.
		/// </summary>
		private static void KostenMaterialRekursiv(KalkMatGrundlagen kalkMatGrundl, KalkAGGrundlagen kag, WertEinheit MaterialFaktor, ref WertEinheit gesamtMengePPS, WertEinheit oberMenge)
		{
			foreach (KalkMatGrundlagen kalkMaterialien in kag.KalkMaterialien)
			{
				if (kalkMaterialien.KalkAGGrundlagenID != kag.ID || kalkMaterialien.ID != kalkMatGrundl.ID)
				{
					continue;
				}
				if (kalkMatGrundl.MaterialBezug == MatBgBezug.BezugAufAusbringgröße)
				{
					// An output quantity of 0 falls back to the value of the enclosing quantity.
					if (kag.Ausbringmenge != 0)
					{
						gesamtMengePPS = KalkulationMatrix.BerechneMaterialMenge(kag.Ausbringmenge, kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, MaterialFaktor);
					}
					else
					{
						gesamtMengePPS = KalkulationMatrix.BerechneMaterialMenge(oberMenge.Wert, kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, MaterialFaktor);
					}
				}
				else
				{
					gesamtMengePPS = KalkulationMatrix.BerechneMaterialMenge(kag.MengeAGSoll, kalkMatGrundl.MengeVar, kalkMatGrundl.MengeFix, MaterialFaktor);
				}
				// The owner has been found, so the search returns even with a quantity of 0, and
				// the caller then keeps searching its remaining steps.
				return;
			}
			foreach (KalkBgGrundlagen kalkBaugruppen in kag.KalkBaugruppen)
			{
				if (kalkBaugruppen.Baugruppenbezugsart != BaugruppenBezugsArt.Baugruppe)
				{
					continue;
				}
				foreach (KalkAGGrundlagen kalkArbeitsgänge in kalkBaugruppen.KalkArbeitsgänge)
				{
					if (kalkArbeitsgänge.Kalkulationssperre)
					{
						continue;
					}
					Kalkulator.KostenMaterialRekursiv(kalkMatGrundl, kalkArbeitsgänge, MaterialFaktor, ref gesamtMengePPS, oberMenge);
					if (gesamtMengePPS.Wert <= 0)
					{
						continue;
					}
					return;
				}
			}
		}

		/// <summary>
		/// Finds the line's quantity by searching from every unblocked top-level step. Without an
		/// article, the quantity is multiplied by the line's price. Otherwise the quantity is
		/// converted to the catalog purchase unit of the line's supplier and catalog article before
		/// multiplying. Errors are shown in a message box and yield 0.
		/// </summary>
		private static decimal KostenMaterial(KalkMatGrundlagen kalkMatGrundl, decimal mengeAGSoll, WertEinheit losgroesse, WertEinheit oberMenge, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal kosten;
			try
			{
				// The factor is derived the same way as in InitEKPsSub, so quantity and price are
				// based on the same material factor.
				WertEinheit materialFaktor = new WertEinheit(0, kalkMatGrundl.MengeVar.AktEinheit);
				int ppsEinheitID = KalkulationMatrix.GetPPSEinheitID(kalkMatGrundl.VariantenID);
				if (ppsEinheitID != -1)
				{
					materialFaktor = new WertEinheit(kalkMatGrundl.MaterialFaktor, EinheitenTabelle.GetEinheitByID(ppsEinheitID));
				}
				WertEinheit gesamtMenge = new WertEinheit(0, kalkMatGrundl.MengeVar.AktEinheit);
				foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
				{
					if (grundlage.Kalkulationssperre)
					{
						continue;
					}
					Kalkulator.KostenMaterialRekursiv(kalkMatGrundl, grundlage, materialFaktor, ref gesamtMenge, oberMenge);
					if (gesamtMenge.Wert <= 0)
					{
						continue;
					}
					break;
				}
				if (kalkMatGrundl.VariantenID <= 1)
				{
					kosten = gesamtMenge.Wert * kalkMatGrundl.EK;
				}
				else
				{
					Artikel artikel = Artikel.Load(kalkMatGrundl.VariantenID);
					kosten = (Kalkulator.PPS2EKEinheitKatalogartikel(artikel, gesamtMenge, kalkMatGrundl.LieferantID, kalkMatGrundl.KatalogartikelID, true) * kalkMatGrundl.EK);
				}
			}
			catch (Exception exception)
			{
				object[] message = new object[1];
				message[0] = exception.Message;
				MessageBox.Show(Sprachtools.Translate("Fehler bei der Materialkostenberechnung! {0}", message));
				kosten = 0;
			}
			return kosten;
		}

		/// <summary>
		/// For assemblies produced in-house, the required quantity is target × MengeVar + MengeFix.
		/// Each unblocked sub-step gets ceil(node quantity / lot size) as its target quantity and
		/// is costed through KalkAG with the assembly lot size and the required quantity. Example:
		/// node 250, lot size 100 gives 3. Stock assemblies are priced from their record, and
		/// unknown types throw, with no local catch.
		/// </summary>
		private static decimal KostenBaugruppe(KalkBgGrundlagen kalkBGGrundl, decimal mengeAGSoll, KalkMengenStaffel kms, WertEinheit losgroesse, WertEinheit oberMenge, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, KalkulationMatrix km)
		{
			decimal kosten = 0;
			decimal baugruppenAnzahl = 0;
			WertEinheit bedarf = (mengeAGSoll * kalkBGGrundl.MengeVar) + kalkBGGrundl.MengeFix;
			if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.Baugruppe)
			{
				baugruppenAnzahl = WertEinheit.Dividieren(bedarf, kalkBGGrundl.Losgroesse, false, false);
				foreach (KalkAGGrundlagen kalkArbeitsgänge in kalkBGGrundl.KalkArbeitsgänge)
				{
					if (kalkArbeitsgänge.Kalkulationssperre)
					{
						continue;
					}
					KalkNode kalkNode = km.GetKalkNode(kalkArbeitsgänge.ID);
					// The matrix node of each sub-step is read without a null check.
					kalkArbeitsgänge.MengeAGSoll = Math.Ceiling(kalkNode.Arbeitsgänge / kalkBGGrundl.Losgroesse.Wert);
					kalkArbeitsgänge.Kosten = Kalkulator.KalkAG(kalkArbeitsgänge, kms, kalkBGGrundl.Losgroesse, bedarf, kalkulation, km);
					kosten = kosten + kalkArbeitsgänge.Kosten;
				}
				return kosten;
			}
			if (kalkBGGrundl.Baugruppenbezugsart != BaugruppenBezugsArt.Lagerentnahme)
			{
				throw new ApplicationException(Sprachtools.Translate("Unbekannte Bezugsart einer Baugruppe!"));
			}
			// The price comes from the record created in InitEKPsSub. Without a record it is 0.
			kalkBGGrundl.EK = 0.0m;
			KalkEinkaufspreisGrundlagen.KalkEKP kalkEKP = kms.KalkEKPCollection.FindEKByKalkBGGrundlagenID(kalkBGGrundl.ID);
			if (kalkEKP != null)
			{
				kalkBGGrundl.EK = kalkEKP.EK;
			}
			WertEinheit menge = new WertEinheit(0, kalkBGGrundl.MengeVar.AktEinheit);
			// Only top-level steps are searched for the owning step, and the last match sets the
			// quantity. An assembly inside a nested step keeps a quantity of 0.
			foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
			{
				if (grundlage.Kalkulationssperre)
				{
					continue;
				}
				foreach (KalkBgGrundlagen kalkBaugruppen in grundlage.KalkBaugruppen)
				{
					if (kalkBaugruppen.KalkAGGrundlagenID != grundlage.ID || kalkBaugruppen.ID != kalkBGGrundl.ID)
					{
						continue;
					}
					if (kalkBGGrundl.BaugruppenBezug == MatBgBezug.BezugAufAusbringgröße)
					{
						if (grundlage.Ausbringmenge != 0)
						{
							menge = KalkulationMatrix.BerechneMaterialMenge(grundlage.Ausbringmenge, kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, null);
						}
						else
						{
							menge = KalkulationMatrix.BerechneMaterialMenge(oberMenge.Wert, kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, null);
						}
					}
					else
					{
						menge = KalkulationMatrix.BerechneMaterialMenge(grundlage.MengeAGSoll, kalkBGGrundl.MengeVar, kalkBGGrundl.MengeFix, null);
					}
				}
			}
			// Without an article, no price is applied and the cost stays 0.
			if (kalkBGGrundl.VariantenID <= 1)
			{
				return kosten;
			}
			Artikel artikel = Artikel.Load(kalkBGGrundl.VariantenID);
			kosten = Kalkulator.PPS2EKEinheitKatalogartikel(artikel, menge, kalkBGGrundl.LieferantID, kalkBGGrundl.KatalogartikelID, true) * kalkBGGrundl.EK;
			return kosten;
		}

		/// <summary>
		/// Cost is target quantity × (price / FaktorZuPPSeinheit), plus the per-unit value of
		/// supplied parts when that value is positive. A factor of 0 throws, which is shown in a
		/// message box and yields 0.
		/// </summary>
		private static decimal KostenFremdleistung(KalkFLGrundlagen kalkFLGrundl, decimal mengeAGSoll, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal kosten;
			try
			{
				bool fremdleistungsKosten = (kalkulation == null ? true : kalkulation.FremdleistungsKosten);
				if (kalkFLGrundl.WertBeistellungen <= 0)
				{
					kosten = (fremdleistungsKosten ? mengeAGSoll * (kalkFLGrundl.EK / kalkFLGrundl.FaktorZuPPSeinheit) : 0);
				}
				else
				{
					kosten = (fremdleistungsKosten ? mengeAGSoll * (kalkFLGrundl.EK / kalkFLGrundl.FaktorZuPPSeinheit + kalkFLGrundl.WertBeistellungen) : 0);
				}
			}
			catch (Exception exception)
			{
				object[] message = new object[1];
				message[0] = exception.Message;
				MessageBox.Show(Sprachtools.Translate("Fehler bei der Fremdleistungskostenberechnung! {0}", message));
				kosten = 0;
			}
			return kosten;
		}

		/// <summary>
		/// Sums costs already stored by KalkAG, so Kalkulieren must run first.
		/// </summary>
		private static decimal MaterialGesamtKosten(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal kosten = 0.0m;
			if (kalkulation.MaterialKosten)
			{
				foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
				{
					if (grundlage.Kalkulationssperre)
					{
						continue;
					}
					kosten = kosten + Kalkulator.MaterialKostenPosition(grundlage);
				}
			}
			return kosten;
		}

		/// <summary>
		/// Stock assemblies count with their own cost. Assemblies produced in-house count only with
		/// the material cost of their sub-steps, because their own cost also includes labour,
		/// machine and fixed costs.
		/// </summary>
		private static decimal MaterialKostenPosition(KalkAGGrundlagen kalkAgGrundl)
		{
			decimal kosten = 0.0m;
			foreach (KalkMatGrundlagen kalkMaterialien in kalkAgGrundl.KalkMaterialien)
			{
				kosten = kosten + kalkMaterialien.Kosten;
			}
			foreach (KalkBgGrundlagen kalkBaugruppen in kalkAgGrundl.KalkBaugruppen)
			{
				if (kalkBaugruppen.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
				{
					kosten = kosten + kalkBaugruppen.Kosten;
				}
				else
				{
					foreach (KalkAGGrundlagen kalkArbeitsgänge in kalkBaugruppen.KalkArbeitsgänge)
					{
						if (kalkArbeitsgänge.Kalkulationssperre)
						{
							continue;
						}
						kosten = kosten + Kalkulator.MaterialKostenPosition(kalkArbeitsgänge);
					}
				}
			}
			return kosten;
		}

		/// <summary>
		/// Sums stored labour cost over the unblocked top-level steps when labour costs are
		/// enabled.
		/// </summary>
		private static decimal LohnKostenGesamt(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal kosten = 0.0m;
			if (kalkulation.LohnKosten)
			{
				foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
				{
					if (grundlage.Kalkulationssperre)
					{
						continue;
					}
					kosten = kosten + Kalkulator.LohnKostenPosition(grundlage);
				}
			}
			return kosten;
		}

		/// <summary>
		/// Human resources, as classified by RessourcenHilfsklasse, contribute setup and processing
		/// cost. The method recurses into sub-steps of assemblies produced in-house.
		/// </summary>
		private static decimal LohnKostenPosition(KalkAGGrundlagen kalkAGGrundl)
		{
			decimal kosten = 0.0m;
			foreach (KalkResGrundlagen kalkRessourcen in kalkAGGrundl.KalkRessourcen)
			{
				if (!RessourcenHilfsklasse.IsHumanRessource(kalkRessourcen.RessourcenTyp))
				{
					continue;
				}
				kosten = kosten + kalkRessourcen.KostenRüsten;
				kosten = kosten + kalkRessourcen.KostenBearbeiten;
			}
			foreach (KalkBgGrundlagen kalkBaugruppen in kalkAGGrundl.KalkBaugruppen)
			{
				if (kalkBaugruppen.Baugruppenbezugsart != BaugruppenBezugsArt.Baugruppe)
				{
					continue;
				}
				foreach (KalkAGGrundlagen kalkArbeitsgänge in kalkBaugruppen.KalkArbeitsgänge)
				{
					if (kalkArbeitsgänge.Kalkulationssperre)
					{
						continue;
					}
					kosten = kosten + Kalkulator.LohnKostenPosition(kalkArbeitsgänge);
				}
			}
			return kosten;
		}

		/// <summary>
		/// Sums stored machine cost over the unblocked top-level steps when machine costs are
		/// enabled.
		/// </summary>
		private static decimal MaschinenKostenGesamt(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal kosten = 0.0m;
			if (kalkulation.MaschinenKosten)
			{
				foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
				{
					if (grundlage.Kalkulationssperre)
					{
						continue;
					}
					kosten = kosten + Kalkulator.MaschinenKostenPosition(grundlage);
				}
			}
			return kosten;
		}

		/// <summary>
		/// Exact complement of LohnKostenPosition: every resource that is not human counts as a
		/// machine.
		/// </summary>
		private static decimal MaschinenKostenPosition(KalkAGGrundlagen kalkAGGrundl)
		{
			decimal kosten = 0.0m;
			foreach (KalkResGrundlagen kalkRessourcen in kalkAGGrundl.KalkRessourcen)
			{
				if (RessourcenHilfsklasse.IsHumanRessource(kalkRessourcen.RessourcenTyp))
				{
					continue;
				}
				kosten = kosten + kalkRessourcen.KostenRüsten;
				kosten = kosten + kalkRessourcen.KostenBearbeiten;
			}
			foreach (KalkBgGrundlagen kalkBaugruppen in kalkAGGrundl.KalkBaugruppen)
			{
				if (kalkBaugruppen.Baugruppenbezugsart != BaugruppenBezugsArt.Baugruppe)
				{
					continue;
				}
				foreach (KalkAGGrundlagen kalkArbeitsgänge in kalkBaugruppen.KalkArbeitsgänge)
				{
					if (kalkArbeitsgänge.Kalkulationssperre)
					{
						continue;
					}
					kosten = kosten + Kalkulator.MaschinenKostenPosition(kalkArbeitsgänge);
				}
			}
			return kosten;
		}

		/// <summary>
		/// Sums stored external-service cost over the unblocked top-level steps when
		/// external-service costs are enabled.
		/// </summary>
		private static decimal FremdleistungKostenGesamt(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			decimal kosten = 0.0m;
			if (kalkulation.FremdleistungsKosten)
			{
				foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
				{
					if (grundlage.Kalkulationssperre)
					{
						continue;
					}
					kosten = kosten + Kalkulator.FremdleistungKostenPosition(grundlage);
				}
			}
			return kosten;
		}

		/// <summary>
		/// Adds the step's own external-service cost, including the minimum-order raise, and
		/// recurses into sub-steps of assemblies produced in-house.
		/// </summary>
		private static decimal FremdleistungKostenPosition(KalkAGGrundlagen kalkAGGrundl)
		{
			decimal kosten = 0.0m;
			if (kalkAGGrundl.KalkFremdleistung != null)
			{
				kosten = kosten + kalkAGGrundl.KalkFremdleistung.Kosten;
			}
			foreach (KalkBgGrundlagen kalkBaugruppen in kalkAGGrundl.KalkBaugruppen)
			{
				if (kalkBaugruppen.Baugruppenbezugsart != BaugruppenBezugsArt.Baugruppe)
				{
					continue;
				}
				foreach (KalkAGGrundlagen kalkArbeitsgänge in kalkBaugruppen.KalkArbeitsgänge)
				{
					if (kalkArbeitsgänge.Kalkulationssperre)
					{
						continue;
					}
					kosten = kosten + Kalkulator.FremdleistungKostenPosition(kalkArbeitsgänge);
				}
			}
			return kosten;
		}

		private static TechnologiePosition GetTechnologiePosition(int TechPosID, TechnologiepositionCollection coll)
		{
			foreach (TechnologiePosition technologiePosition in coll)
			{
				if (technologiePosition.ID != TechPosID)
				{
					continue;
				}
				return technologiePosition;
			}
			return null;
		}

		private static uint GesamtDurchlaufzeit(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			TechnologiePositionGraph technologiePositionGraph = new TechnologiePositionGraph();
			foreach (KalkAGGrundlagen grundlage in kalkulation.KalkulationsGrundlagen)
			{
				if (grundlage.Kalkulationssperre)
				{
					continue;
				}
				TechnologiePosition technologiePosition = Kalkulator.GetTechnologiePosition(grundlage.TechnologiePositionID, kalkulation.AktuelleTechnologie.Positioncollection);
				technologiePositionGraph.AddTechnologiePosition(grundlage.MengeAGSoll, technologiePosition);
			}
			return technologiePositionGraph.CalcDurationInSeconds();
		}

		/// <summary>
		/// One supplier price candidate built by FindLieferantenKandidaten. The comparisons use
		/// EKPmandWährung.
		/// </summary>
		private class LieferantenData
		{
			public int LieferantenID;

			public string LieferantenBezeichnung;

			public WertEinheit Lieferzeit;

			public decimal Menge;

			/// <summary>
			/// Price per purchase unit in mandant currency. It equals EKPliefWährung when the
			/// catalog uses the mandant currency.
			/// </summary>
			public decimal EKPmandWährung;

			public decimal EKPliefWährung;

			public int KatalogartikelID;

			/// <summary>
			/// Stays null when the catalog uses the mandant currency. Callers then store currency
			/// ID 0 and rate 1.
			/// </summary>
			public Währung LiefWährung;

			public LieferantenData()
			{
			}
		}
	}
}
