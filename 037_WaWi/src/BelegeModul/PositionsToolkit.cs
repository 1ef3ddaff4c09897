/*
 * Static helpers derive new document positions from an existing article position: follow-up
 * article lines and raw-material surcharge lines. They also compute open transfer quantities,
 * purchase and cost prices, and unit conversions of quantities. The two surcharge routines first
 * delete the position's existing follow-up positions. They then resolve each surcharge's price
 * through the document's temporary price list, asking the user once per new price name. Depending
 * on the RohstoffAufschlägeAusweisen setting, each surcharge becomes its own line right after the
 * original or is added to the original's unit price.
 */
using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using Stammdaten;


using ArtikelModul;
using FiBuModul;
using GeschäftspartnerModul;
using LagerModul;
using LieferantenkatalogModul;
using PersonalModul;
using ProjektModul;
using StücklistenModul;
using Stammdaten.Rohstoffpreise;
using WährungsModul;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul
{
	public class PositionsToolkit
	{
		/// <summary>
		/// The private constructor prevents instances; every member is static.
		/// </summary>
		private PositionsToolkit()
		{
		}

		/// <summary>
		/// True only for article positions whose print view lacks the DruckUnterdrücken flag and
		/// that are not surcharge lines; any other IPosition gives false.
		/// </summary>
		public static bool PositionsnummerAnzeigen(IPosition pos)
		{
			return (pos is IArtikelPosition) && 0 == (((IArtikelPosition)pos).ArtikelDruckAnsicht & ArtikelDruckAnsicht.DruckUnterdrücken) && pos.PositionsTyp != PositionsTyp.Rohstoffaufschlag;
		}

		/// <summary>
		/// Builds a new position in the same document for a follow-up article without inserting or
		/// saving it. In sales documents with KBS it becomes a customer-supplied comment line, in
		/// purchase documents with LBS a supplier-supplied one, otherwise an ordinary article line.
		/// </summary>
		public static IArtikelPosition PosFromFolgeArtikel(IArtikelPosition origPos, Folgeverarbeitung.Folgeartikel fa)
		{
			IBeleg beleg = origPos.Beleg;

			PositionsTyp posTyp = PositionsTyp.Artikel;

			if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) && fa.KBS)
			{
				posTyp = PositionsTyp.Kommentar_Beistell;
			}
			else if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) && fa.LBS)
			{
				posTyp = PositionsTyp.Lieferkommentar_Beistell;
			}

			IArtikelPosition pos = new BasisArtikelPosition(beleg, posTyp);
			Belege.ArtikeldatenInPosÜbernehmen(pos, fa.FolgeArtikel);

			// A fixed quantity is taken as is; otherwise fa.Menge is a per-unit factor, e.g.
			// original quantity 4 and factor 2.5 give 10.
			if (fa.MengeFixiert)
			{
				pos.Menge = fa.Menge;
			}
			else
			{
				pos.Menge = origPos.Menge * fa.Menge;
			}

			// Supplied-material lines carry no tax key, price, discount or ledger account. Stock
			// moves from the article's default store, or the standard store when the article ID is
			// below 2 or has no default, to the consignment store's default location.
			if (posTyp == PositionsTyp.Lieferkommentar_Beistell || posTyp == PositionsTyp.Kommentar_Beistell)
			{
				pos.Steuerschlüssel = null;
				pos.EinzelPreis = 0;
				pos.Rabatt = 0;
				pos.FiBuKonto = null;

				pos.Ausgangslager = pos.ArtikelID < 2 || pos.Artikel.BasisArtikel.DefaultLager == null ? LagerEinrichtung.GetEinrichtung().Standardlager : pos.Artikel.BasisArtikel.DefaultLager;
				pos.ZielLager = posTyp == PositionsTyp.Lieferkommentar_Beistell ? Lager.GetLieferantenbeistellLager().DefaultLagerPlatz : Lager.GetKundenbeistellLager().DefaultLagerPlatz;
			}
			else if (fa.Listenpreis)
			{
				if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
				{
					pos.EinzelPreis = pos.Artikel.GetEK(pos.Artikel.EKP, beleg.BruttoNetto);
				}
				else
				{
					pos.EinzelPreis = pos.Artikel.GetVK(pos.Artikel.PreisListe[beleg.PreisListe], beleg.BruttoNetto);
				}
			}
			else
			{
				if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
				{
					pos.EinzelPreis = fa.FolgeArtikel.GetEK(fa.Einzelpreis, beleg.BruttoNetto);
				}
				else
				{
					pos.EinzelPreis = fa.FolgeArtikel.GetVK(fa.Einzelpreis, beleg.BruttoNetto);
				}
			}

			pos.Skontierbar = fa.Skontierbar;

			return pos;
		}

		/// <summary>
		/// Creates an unsaved surcharge line that copies the original's quantity, unit, called-off
		/// and invoiced quantities and points back to the original's order position. The unit price
		/// is the sales or purchase surcharge and is also written to EKP, so purchase and sales
		/// price are equal.
		/// </summary>
		public static IArtikelPosition PosFromRohstoffAufpreis(IArtikelPosition origPos, Folgeverarbeitung.RohstoffAufpreis ra)
		{
			IArtikelPosition pos = new BasisArtikelPosition(origPos.Beleg, PositionsTyp.Rohstoffaufschlag);

			((BasisArtikelPosition)pos).VorgängerPosition = origPos.BestellungsPosition;
			pos.EinzelPreis = ra.GetRohstoffaufpreis(BelegTypen.IsVerkaufbeleg(pos.Beleg.BelegTyp) ? EinkaufVerkauf.Verkauf : EinkaufVerkauf.Einkauf);
			pos.PreisProMenge = ra.Rohstoffpreis.ProKilogramm;
			pos.EKP = pos.EinzelPreis;
			pos.Menge = origPos.Menge;
			pos.Einheit = origPos.Einheit;
			pos.AbgerufeneMenge = origPos.AbgerufeneMenge;
			pos.InRechnung = origPos.InRechnung;
			pos.Bezeichnung1 = "Aufschlag für " + ra.Rohstoffpreis.Bezeichnung;
			pos.Bezeichnung2 = "Anteil: " + ra.Gewichtsanteil.ToString("n2") + "kg/" + ra.Gewichtsmerker + " " + ra.ParentArtikel.BasisArtikel.VKEinheit + ", ";
			pos.Bezeichnung2 += "Preis: " + ra.Rohstoffpreis.Wert.ToString("n2") + "€/" + ra.Rohstoffpreis.ProKilogramm.ToString("n2") + "kg, ";
			// A basis of 0 prints the word Hohlpreis instead of an amount.
			pos.Bezeichnung2 += "Basis: " + (ra.AnteilBasis == 0 ? "Hohlpreis" : ra.AnteilBasis.ToString("n2") + "€/" + ra.Rohstoffpreis.ProKilogramm.ToString("n2") + "kg");
			// Surcharge lines earn no commission or cash discount and print with the Bezeichnung2
			// view.
			pos.Provisionierbar = false;
			pos.Skontierbar = false;
			pos.ArtikelDruckAnsicht = ArtikelDruckAnsicht.Bezeichnung2;
			
			return pos;
		}

		/// <summary>
		/// Finds a raw-material price by name in the document's temporary list, so surcharges with
		/// the same name in one document share one price object. If none exists, a copy of the
		/// surcharge's price is added to the list and opened in a modal dialog for editing; later
		/// calls with that name find it and show no dialog.
		/// </summary>
		private static Rohstoffpreis RohstoffPreisAktualisieren(IArtikelPosition pos, Folgeverarbeitung.RohstoffAufpreis ra)
		{
			Rohstoffpreis rohstoffpreis = null;

			foreach (Rohstoffpreis rp in pos.Beleg.TempRohstoffpreiseList)
			{
				if (rp.Bezeichnung == ra.Rohstoffpreis.Bezeichnung)
				{
					rohstoffpreis = rp;
					break;
				}
			}

			if (rohstoffpreis == null)
			{
				rohstoffpreis = new Rohstoffpreis();

				rohstoffpreis.ProKilogramm = ra.Rohstoffpreis.ProKilogramm;
				rohstoffpreis.Wert = ra.Rohstoffpreis.Wert;
				rohstoffpreis.Bezeichnung = ra.Rohstoffpreis.Bezeichnung;

				// The copy is added before the dialog, so it stays in the list however the dialog
				// closes.
				pos.Beleg.TempRohstoffpreiseList.Add(rohstoffpreis);

				RohstoffpreiseEingabeDlg dlg = new RohstoffpreiseEingabeDlg(rohstoffpreis);
				dlg.ShowDialog();
				dlg.Dispose();

			}

			return rohstoffpreis;
		}

		/// <summary>
		/// alte Folgepositionen löschen, Rohstoffaufschläge aktualisieren.
		/// </summary>
		public static void FolgeartikelPositionenZuPositionEinfügen(IArtikelPosition pos)
		{
			// Positions without a valid article ID are left unchanged.
			if(!DatensatzToolkit.IsValidID(pos.ArtikelID))
				return;
			foreach (IArtikelPosition p in Belege.GetFolgeartikelPositionen(pos))
				p.Delete();

			// Every surcharge line is inserted at this same index, so a later surcharge ends up
			// above an earlier one.
			int i = 1 + pos.Beleg.Positionen.IndexOf(pos);
			RohstoffAufschlägeAusweisen rohaufausw = WaWiEinrichtung.GetEinrichtung().RohstoffAufschlägeAusweisen;
			BelegTyp zielBelegTyp = pos.Beleg.BelegTyp;


			#region Rohstoffaufschläge
			foreach (ArtikelModul.Folgeverarbeitung.FolgeverarbeitungsObjekt fo in pos.Artikel.FolgeverarbeitungsObjekte)
			{
				Folgeverarbeitung.RohstoffAufpreis ra = fo as Folgeverarbeitung.RohstoffAufpreis;
				if (ra != null)
				{
					// On invoice, credit, debit and unknown document types the surcharge keeps the
					// price it already holds; on all other types it is resolved through the
					// temporary list, possibly opening the dialog.
					if (zielBelegTyp != BelegTyp.Rechnung &&
						zielBelegTyp != BelegTyp.TilgungRechnung &&
						zielBelegTyp != BelegTyp.AnzahlungRechnung &&
						zielBelegTyp != BelegTyp.StornoRechnung &&
						zielBelegTyp != BelegTyp.Eingangsrechnung &&
						zielBelegTyp != BelegTyp.KreditorenRechnung &&
						zielBelegTyp != BelegTyp.Belastung &&
						zielBelegTyp != BelegTyp.Gutschrift &&
						zielBelegTyp != BelegTyp.Unbekannt)
					{

						Rohstoffpreis rp = RohstoffPreisAktualisieren(pos, ra);
						ra.Rohstoffpreis = rp;
					}
					// A separate line is made when the setting covers this document's side.
					// Otherwise the surcharge is added to the original's unit price and the
					// original is saved. For example, setting Einkauf on a sales order adds the
					// sales surcharge to EinzelPreis.
					if (rohaufausw == RohstoffAufschlägeAusweisen.EinkaufUndVerkauf ||
						(rohaufausw == RohstoffAufschlägeAusweisen.Einkauf && BelegTypen.IsEinkaufbeleg(zielBelegTyp)) ||
						(rohaufausw == RohstoffAufschlägeAusweisen.Verkauf && BelegTypen.IsVerkaufbeleg(zielBelegTyp)))
					{
						IArtikelPosition pos2 = PosFromRohstoffAufpreis(pos, ra);
						pos.Beleg.Positionen.Insert(i, pos2);
						pos2.Notizen = String.Format("Rohstoffaufpreis für Art.Nr: {0} / Art.Nr2: {1}", pos.ArtikelNummer, pos.ArtikelNummer2);
						pos2.Save();
					}
					else
					{
						pos.EinzelPreis = pos.EinzelPreis + ra.GetRohstoffaufpreis(BelegTypen.IsVerkaufbeleg(zielBelegTyp) ? EinkaufVerkauf.Verkauf : EinkaufVerkauf.Einkauf);
						pos.Save();
					}
				}
			}
			#endregion Rohstoffaufschläge
		}

		/// <summary>
		/// Parts-list variant; throws ArgumentException when the position has no parts list. The
		/// list is expanded into parts with cumulative quantities at multiplier 1. Each part's
		/// surcharge is weighted by that part's quantity and goes either into one combined
		/// surcharge line or into the original's unit price.
		/// </summary>
		public static void FolgeartikelPositionenZuStücklistenPositionEinfügen(IArtikelPosition pos)
		{
			if (pos.Stückliste == null)
			{
				throw new System.ArgumentException();
			}
			
			foreach (IArtikelPosition p in Belege.GetFolgeartikelPositionen(pos))
				p.Delete();

			int i = 1 + pos.Beleg.Positionen.IndexOf(pos);

			List<decimal> StuecklMengen = new List<decimal>();
			List<StücklistenPosition> stPositionen = new List<StücklistenPosition>();
			Belege.GetStücklistenPositionenMitKumulierterMenge(pos.Stückliste, stPositionen, StuecklMengen, 1);
			IArtikelPosition pos2 = null;
			int posCounter = 0;
			RohstoffAufschlägeAusweisen rohaufausw = WaWiEinrichtung.GetEinrichtung().RohstoffAufschlägeAusweisen;


			#region Rohstoffaufschläge
			Folgeverarbeitung.RohstoffAufpreis vorherigerRa = null;
			foreach (StücklistenPosition stpos in stPositionen)
			{
				// The counter advances before the ID check, so skipped parts still use up their
				// quantity slot.
				int mengenIndex = posCounter++;
				if (!DatensatzToolkit.IsValidID(stpos.ArtikelID))
					continue;
				Artikel art = Artikel.Load(stpos.ArtikelID);
				foreach (ArtikelModul.Folgeverarbeitung.FolgeverarbeitungsObjekt fo in art.FolgeverarbeitungsObjekte)
				{
					Folgeverarbeitung.RohstoffAufpreis ra = fo as Folgeverarbeitung.RohstoffAufpreis;
					if (ra != null)
					{
						// This only notifies; processing goes on and the differing surcharge is
						// still added.
						if (vorherigerRa != null && vorherigerRa.ID != ra.ID)
						{
							FenvitoEvents.Notification(Sprachtools.Translate("Mehrere verschiedene Rohstoffpreise pro Stückliste werden von Ihrer Programmversion noch nicht unterstützt. Bitte kontaktieren Sie Ihren Händler."));
						}
						vorherigerRa = ra;
						Rohstoffpreis rp = RohstoffPreisAktualisieren(pos, ra);
						ra.Rohstoffpreis = rp;

						// The quantity index advances for every part in the list. Each part takes
						// its own cumulative quantity, so the two lists must stay aligned in that
						// order.
						decimal stPosMenge = StuecklMengen[mengenIndex];

						if (rohaufausw == RohstoffAufschlägeAusweisen.EinkaufUndVerkauf ||
							(rohaufausw == RohstoffAufschlägeAusweisen.Einkauf && BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp)) ||
							(rohaufausw == RohstoffAufschlägeAusweisen.Verkauf && BelegTypen.IsVerkaufbeleg(pos.Beleg.BelegTyp)))
						{
							// The first surcharge creates the combined line, scaled by part
							// quantity and carrying the parent's quantity and texts; later ones
							// only add their scaled price. For example, surcharges 0.50 and 0.20
							// on parts with quantities 3 and 2 give 1.50 + 0.40 = 1.90.
							if (pos2 == null)
							{
								pos2 = PosFromRohstoffAufpreis(pos, ra);
								pos2.EinzelPreis = pos2.EinzelPreis * stPosMenge;
								pos2.Menge = pos.Menge;
							}
							else
							{
								IArtikelPosition pos3 = PosFromRohstoffAufpreis(pos, ra);
								pos2.EinzelPreis += pos3.EinzelPreis * stPosMenge;
							}
							pos2.Notizen = String.Format("Rohstoffaufpreis für Art.Nr: {0} / Art.Nr2: {1}", pos.ArtikelNummer, pos.ArtikelNummer2);
						}
						else
						{
							pos.EinzelPreis = pos.EinzelPreis + ra.GetRohstoffaufpreis(BelegTypen.IsVerkaufbeleg(pos.Beleg.BelegTyp) ? EinkaufVerkauf.Verkauf : EinkaufVerkauf.Einkauf) * stPosMenge;
							pos.Save();
						}
					}
				}
			}
			// The combined line is inserted directly after the original and saved once, after all
			// parts are processed.
			if (pos2 != null)
			{
				pos.Beleg.Positionen.Insert(i, pos2);
				pos2.Save();
			}
			#endregion Rohstoffaufschläge
		}

		/// <summary>
		/// Quantity still open for transfer into the target type, ignoring stock. Invoice targets
		/// subtract the invoiced quantity, return targets the returned quantity, and main-to-main
		/// transfers allow the full quantity. Every other case subtracts the called-off quantity.
		/// For example, Menge 10 with InRechnung 4 gives 6 for an invoice.
		/// </summary>
		public static decimal MaxÜberführungsMengeOhneLager(IArtikelPosition pos, BelegTyp zielBelegTyp)
		{
			if (BelegTypen.IsRechnungsbeleg(zielBelegTyp))
			{
				return pos.Menge - pos.InRechnung;
			}
			else if (zielBelegTyp == BelegTyp.Lagerabgang && pos.Beleg.BelegTyp == BelegTyp.Lieferung)
			{
				return pos.Menge - pos.AbgerufeneMenge;
			}
			else if (zielBelegTyp == BelegTyp.Bestellung && pos.Beleg.BelegTyp == BelegTyp.Auftragseingang)
			{
				return pos.Menge - pos.AbgerufeneMenge;
			}
			else if (BelegTypen.IsRetourebeleg(zielBelegTyp))
			{
				return pos.Menge - pos.RetoureMenge;
			}
			else if (BelegTypen.IsHauptbeleg(zielBelegTyp) && BelegTypen.IsHauptbeleg(pos.Beleg.BelegTyp))
			{
				return pos.Menge;
			}
			else
			{
				return pos.Menge - pos.AbgerufeneMenge;
			}
		}

		public static bool HatObjektbehandlung(IArtikelPosition pos)
		{
			return pos.SerialBehandlung != SerialBehandlung.Keine
				|| pos.ChargenBehandlung != ChargenBehandlung.Keine
				|| pos.ZeichnungsnummerBehandlung != ZeichnungsnummerBehandlung.Keine;
		}

		public static bool ObjekteingabeErzwingen(IArtikelPosition pos)
		{
			return pos.SerialBehandlung == SerialBehandlung.EingabeErzwingen
				|| pos.ChargenBehandlung == ChargenBehandlung.EingabeErzwingen
				|| pos.ZeichnungsnummerBehandlung == ZeichnungsnummerBehandlung.EingabeErzwingen;
		}

		/// <summary>
		/// True only when batch or drawing-number handling is active while serial handling is off.
		/// </summary>
		public static bool ObjektMengeAnzeigen(IArtikelPosition pos)
		{
			return HatObjektbehandlung(pos) && pos.SerialBehandlung == SerialBehandlung.Keine;
		}

		/// <summary>
		/// Finds a purchase unit price for the given quantity; Selbstkostenpreis returns EKP at
		/// once. Prices are multiplied by the target rate, that of the document's currency or the
		/// client's when the document has none, and divided by the source currency's rate.
		/// </summary>
		public static decimal GetEinkaufspreis(IArtikelPosition pos, decimal menge, Geschäftspartner gp, PreisbasisEnum preisbasis)
		{
			if (preisbasis == PreisbasisEnum.Selbstkostenpreis)
			{
				return pos.EKP;
			}

			decimal preis = 0;

			Währung mandantenwährung = pos.Beleg.Währung == null ? User.Current.Mandant.Währung : pos.Beleg.Währung;

			if (preisbasis == PreisbasisEnum.Lieferantenkatalog || preisbasis == PreisbasisEnum.Automatisch)
			{
				// A supplier article that suggests its price returns immediately. For example,
				// price 10, target rate 1 and supplier rate 1.25 give 8; without a supplier
				// currency only the target rate applies.
				if (pos.Lieferantenartikel != null && pos.Lieferantenartikel.Preisvorschlagen)
				{
					preis = pos.Lieferantenartikel.Einkaufspreis;

					if (pos.Lieferantenartikel.Währung == null)
					{
						return preis * mandantenwährung.Kurs;
					}
					return preis * mandantenwährung.Kurs / pos.Lieferantenartikel.Währung.Kurs;
				}
			}
			// Base price: the master article's EKP in the target currency, or for automatic basis
			// without an article the position's own EKP.
			if ((preisbasis == PreisbasisEnum.Stammartikel || preisbasis == PreisbasisEnum.Automatisch) && pos.Artikel != null)
			{
				preis = pos.Artikel.EKP * mandantenwährung.Kurs;
			}
			else if (preisbasis == PreisbasisEnum.Automatisch)
			{
				preis = pos.EKP;
			}

			// The catalogue branch also runs under every price basis except master article
			// whenever a supplier article is set.
			if ((preisbasis == PreisbasisEnum.Lieferantenkatalog && gp != null) || (pos.Lieferantenartikel != null && preisbasis != PreisbasisEnum.Stammartikel))
			{
				Rabatte.Rabatt r = null;

				// In this branch gp is non-null, since only the catalogue condition can lead here
				// without a supplier article.
				if (pos.Lieferantenartikel == null)
				{
					Lieferantenkatalog[] lka = Lieferantenkatalog.KatalogartikelLaden(gp.ID, pos.ArtikelID);

					// Katalogartikel Staffelpreise abarbeiten
					for (int i = 0; i < lka.Length; i++)
					{
						// The quantity is divided by each entry's EK-to-VK factor before tiers are
						// looked up, and a fixed-price tier found is divided by it again. A tier
						// currency of 0 or the client's own needs no source-rate division.
						Rabatte.RabattCollection rc = Rabatte.RabattCollection.EinkaufKatalogartikelStaffelpreise(lka[i], menge / lka[i].FaktorEkZuVKZurBerechnung);
						for (int j = 0; j < rc.Rabatte.Length; j++)
						{
							// Preise laden und auf Mandantenwährung umrechnen
							if (rc.Rabatte[j].RabattTyp == Rabatte.RabattTyp.FestpreisAbMenge || rc.Rabatte[j].RabattTyp == Rabatte.RabattTyp.FestpreisBisMenge)
							{
								r = rc.Rabatte[j];
							}

							if (r != null)
							{
								if (rc.Rabatte[j].Währung == 0 || rc.Rabatte[j].Währung == User.Current.Mandant.WährungID)
								{
									return r.Wert * mandantenwährung.Kurs / lka[i].FaktorEkZuVKZurBerechnung;
								}
								else
								{
									return r.Wert * mandantenwährung.Kurs / (lka[i].FaktorEkZuVKZurBerechnung * Währung.GetByIDnullSafe(rc.Rabatte[j].Währung).Kurs);
								}
							}

						}
					}
					// abgestufte Preise prüfen
					for (int i = 0; i < lka.Length && preis == 0; i++)
					{
						if (lka[i].Einkaufspreis > 0)
						{
							if (lka[i].Währung == null || lka[i].Währung.ID == User.Current.Mandant.WährungID)
							{
								return lka[i].Einkaufspreis * mandantenwährung.Kurs / lka[i].FaktorEkZuVKZurBerechnung;
							}
							else
							{
								return lka[i].Einkaufspreis * mandantenwährung.Kurs / (lka[i].FaktorEkZuVKZurBerechnung * lka[i].Währung.Kurs);
							}
						}
					}

					// nichts gefunden
					return 0;
				}
				// The first fixed-price tier of the supplier article wins, converted from its
				// currency when one is set; otherwise its purchase price is taken unconverted.
				// Only a zero result falls through.
				Rabatte.RabattCollection rc2 = Rabatte.RabattCollection.EinkaufKatalogartikelStaffelpreise(pos.Lieferantenartikel, menge);
				// Preise bereits auf Mandant umgerechnet
				for (int j = 0; j < rc2.Rabatte.Length; j++)
				{
					if (rc2.Rabatte[j].RabattTyp == Rabatte.RabattTyp.FestpreisAbMenge || rc2.Rabatte[j].RabattTyp == Rabatte.RabattTyp.FestpreisBisMenge)
					{
						r = rc2.Rabatte[j];
						break;
					}
				}

				if (r == null)
				{
					preis = pos.Lieferantenartikel.Einkaufspreis;
				}
				else
				{
					preis = r.Wert * mandantenwährung.Kurs;
					if (r.Währung != 0)
					{
						preis = preis / Währung.GetByIDnullSafe(r.Währung).Kurs;
					}
				}
				if (preis != 0)
					return preis;
			}

			if (pos.Lieferantenartikel != null && (preisbasis == PreisbasisEnum.Stammartikel || preisbasis == PreisbasisEnum.Automatisch))
			{
				// Staffelpreise des Katalogartikels einbeziehen
				Rabatte.RabattCollection rc3 = Rabatte.RabattCollection.EinkaufKatalogartikelStaffelpreise(pos.Lieferantenartikel, menge);
				Rabatte.Rabatt r = null;
				for (int j = 0; j < rc3.Rabatte.Length; j++)
				{
					if (rc3.Rabatte[j].RabattTyp == Rabatte.RabattTyp.FestpreisAbMenge || rc3.Rabatte[j].RabattTyp == Rabatte.RabattTyp.FestpreisBisMenge)
					{
						r = rc3.Rabatte[j];
						break;
					}
				}

				if (r != null)
				{
					preis = r.Wert * mandantenwährung.Kurs;
					if (r.Währung != 0)
					{
						preis = preis / Währung.GetByIDnullSafe(r.Währung).Kurs;
					}
				}
			}
			// prüfen, ob evt. Rabatte hinzukommen
			else if (pos.Artikel != null)
			{
				DateTime datum = pos.Beleg.BelegDatum == null ? default(DateTime) : pos.Beleg.BelegDatum.Date;

				// alle Rabatte dieser Position einbeziehen
				Rabatte.RabattCollection rc = Rabatte.RabattCollection.BelegPositionsrabatte(pos, menge, gp, WaWiBereich.Einkauf, datum);
				Rabatte.Rabatt r = null;
				for (int j = 0; j < rc.Rabatte.Length; j++)
				{
					if (rc.Rabatte[j].RabattTyp == Rabatte.RabattTyp.FestpreisAbMenge || rc.Rabatte[j].RabattTyp == Rabatte.RabattTyp.FestpreisBisMenge)
					{
						r = rc.Rabatte[j];
						break;
					}
				}

				if (r != null)
				{
					preis = r.Wert * mandantenwährung.Kurs;
					if (r.Währung != 0)
					{
						preis = preis / Währung.GetByIDnullSafe(r.Währung).Kurs;
					}

					if (r.lieferantenartikelID != 0)
					{
						pos.PositionsTyp = PositionsTyp.Katalogartikel;

						Lieferantenkatalog katArtikel = new Lieferantenkatalog(r.lieferantenartikelID);
						preis = preis / katArtikel.FaktorEkZuVKZurBerechnung;
					}
				}
			}

			// The result goes through GetEK and is rescaled from purchase to sales units, then
			// rounded. For example, 12 with EKMenge 10, VKMenge 1 and factor 1 gives 1.2 before
			// rounding.
			if (pos.Artikel != null)
			{
				decimal ek = pos.Artikel.GetEK(preis, pos.Beleg.BruttoNetto);

				ek = FMath.Round(ek / pos.Artikel.BasisArtikel.EKMenge * pos.Artikel.BasisArtikel.VKMenge / pos.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung);

				return ek;
			}
			return preis;
		}

		/// <summary>
		/// Cost per sales unit: EKP without an article; otherwise the manufacturing cost tier for
		/// the quantity, or the article's EP when it has no tiers, converted and rescaled like the
		/// purchase price.
		/// </summary>
		public static decimal GetKosten(IArtikelPosition pos, decimal menge, Geschäftspartner zugeordneterGeschäftspartner)
		{
			if (pos.Artikel == null) return pos.EKP;

			decimal preis = 0;


			#region Kosten aus Herstellungskosten holen
			Fertigungskosten[] fk = pos.Artikel.BasisArtikel.GetKostenHerstellung();
			if (fk.Length > 0)
			{
                // After reversing, the first tier whose MengeAb does not exceed the quantity wins.
                // With tiers stored as 1, 10, 100 and quantity 50, the tier from 10 applies. A
                // quantity below every tier leaves the price at 0.
                Array.Reverse(fk);
				foreach (Fertigungskosten k in fk)
				{
					if (menge >= k.MengeAb)
					{
						preis = k.Selbstkostenpreis;
						break;
					}
				}
			}
			else
			{
				preis = pos.Artikel.EP;
			}

 			#endregion Kosten aus Herstellungskosten holen

			decimal ek = pos.Artikel.GetEK(preis, pos.Beleg.BruttoNetto);
			
			ek = FMath.Round(ek / pos.Artikel.BasisArtikel.EKMenge * pos.Artikel.BasisArtikel.VKMenge / pos.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung);

			return ek;
		}

		/// <summary>
		/// Multiplies by the factor only when the sales unit is not selected, then rounds to the
		/// configured maximum decimals for quantities.
		/// </summary>
		public static decimal GetArtikelpositionMengeMultipliziert(IArtikelPosition pos, decimal menge, decimal faktor)
		{
			FenvitoEinrichtung e = FenvitoEinrichtung.GetEinrichtung();
			if (! pos.bVerkaufseinheitAusgewählt)
				menge *= faktor;
			return Math.Round(menge, e.MengenAngabenMaxNKS);
		}

		/// <summary>
		/// Inverse of the multiplier; a factor of 0 acts as 1, so the quantity is only rounded.
		/// </summary>
		public static decimal GetArtikelpositionMengeDividiert(IArtikelPosition pos, decimal menge, decimal faktor)
		{
			FenvitoEinrichtung e = FenvitoEinrichtung.GetEinrichtung();
			if (faktor == 0)
				faktor = 1; // wg. Division durch 0
			if(! pos.bVerkaufseinheitAusgewählt)
				menge /= faktor;
			return Math.Round(menge, e.MengenAngabenMaxNKS);
		}
	}
}
