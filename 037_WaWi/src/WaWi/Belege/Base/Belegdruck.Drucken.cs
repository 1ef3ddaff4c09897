/*
 * Prints or previews one business document and builds the mail header used when that output is
 * sent on. The print routine picks the recipient language, switches translation and culture to it,
 * works out flags from the article positions, and fills a dataset through
 * DataSetAusPositionenErstellen and DataSetAusBelegstammErweitern. It then writes temporary print
 * rows and assembles form parameters and subreport sources. From there it either exports an
 * electronic invoice without a window, runs a quick print (optionally as email or fax) and deletes
 * the temporary rows, or opens the preview as an MDI child. State is shared through fields such as
 * beleg, parent, empfängerSprache, sprachID, hauptBelegID, lagerDruck and druckBelegID, which
 * EmailHeaderBauen also reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Belege;
using Fenvito.Mailing;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;

using WaWi.Pakete;
using WaWi.Belege.Allgemein;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Artikel;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using FormularModul.CRXI_R2;

using FiBuModul.Zahlungsbedingungen;
using FiBuModul.Base;

using Textmodul;

using CrystalDecisions.CrystalReports.Engine;


using WaWi.Belege.Interfaces;
using WaWi.Postbuch;



namespace WaWi.Belege.Base
{
	/// <summary>
	/// Zentrale Klasse für Belegdruck bzw. -vorschau.
	/// Mittels der mehrfach überladenen Methode <c>Drucken</c> kann diese Klasse für den Druck
	/// sämtlicher Belegtypen verwendet werden.
	/// </summary>
	public partial class Belegdruck
	{
		/// <summary>
		/// Decides whether a position needs its own confirmed delivery date printed.
		/// </summary>
		private bool DruckeBestätigtenLiefertermin(IBeleg Beleg, IArtikelPosition Apos)
		{
			// True only when the position has a confirmed date and the document has none or a
			// different one. Example: position 12.05., document 10.05. gives true; position null
			// gives false whatever the document holds.
			return (Apos.bestFälligkeitsDatum != null && (Beleg.FälligkeitsDatumBestätigt == null
				|| Apos.bestFälligkeitsDatum != Beleg.FälligkeitsDatumBestätigt));
		}

		/// <summary>
		/// Führt den Druck bzw. die Vorschau eines Beleges aus.
		/// </summary>
		/// <param name="Parent">Das übergeordnete Formular.</param>
		/// <param name="Beleg"></param>
		/// <param name="Schnelldruck">Kennzeichnet, ob ein Schnelldruck durchgeführt werden soll,
		/// also ohne Angabe eines Belegtyps.</param>
		public void Drucken(Form Parent, IBeleg Beleg, bool Schnelldruck)
		{
			// Sets the field before delegating; the full overload assigns it again.
			beleg = Beleg;
			// The printed change and payment type come from beleg.Wechselgeld and
			// beleg.Zahlungsart further down, not from the zero and ZahlungsArt.Kein passed here.
			Drucken(Parent, beleg, Schnelldruck, 0, ZahlungsArt.Kein);
		}

		/// <summary>
		/// Führt den Druck bzw. die Vorschau eines Beleges aus.
		/// </summary>
		/// <param name="Parent">Das übergeordnete Formular.</param>
		/// <param name="Beleg"></param>
		/// <param name="Schnelldruck">Kennzeichnet, ob ein Schnelldruck durchgeführt werden soll,
		/// also ohne Angabe eines Belegtyps.</param>
		/// <param name="Wechselgeld">Wenn der Beleg bzw. die Position per Barverkauf erstellt worden ist, muss das
		/// Wechselgeld angegeben werden, damit dieses auf dem Kassen-Bon oder der Quittung vorkommt.</param>
		/// <param name="Zahlungsart">Bei Barzahlung muss zusätzlich angegeben werden, ob mit Bar-Maestro, (Visa-)Card oder sonstigen.</param>
		public void Drucken(Form Parent, IBeleg Beleg, bool Schnelldruck, decimal Wechselgeld, ZahlungsArt Zahlungsart)
		{
			// The loaded setup is passed to both language lookups below.
			ze = ZephirEinrichtung.GetEinrichtung();

			parent = Parent;
			User user = User.Current;
			beleg = Beleg;
			BelegTyp belegTyp = beleg.BelegTyp;
			beleg.BelegVerifizieren();

			Mandant mandant = User.Current.Mandant;

			int sp = 0;
			// Default language source is the document partner's country and the contact's
			// language; without a contact the ID is 0 and the ISO code is empty.
			int landID = beleg.Geschäftspartner.Anschrift.LandID;
			int spID = (beleg.Ansprechpartner != null) ? beleg.Ansprechpartner.SprachID : 0;
			string spISO = (beleg.Ansprechpartner != null) ? beleg.Ansprechpartner.Sprachkürzeliso : "";

			// For customer delivery notes, the first delivery address flagged IsDefault replaces
			// the defaults. If none is flagged, the partner values stay.
			if (belegTyp == BelegTyp.LieferscheinKunde && beleg.Lieferanschriften != null && beleg.Lieferanschriften.Count > 0)
			{
				foreach (Lieferanschrift la in beleg.Lieferanschriften)
				{
					if (la.IsDefault)
					{
						landID = la.Geschäftspartner.Anschrift.LandID;
						spID = (la.Ansprechpartner != null) ? la.Ansprechpartner.SprachID : 0;
						spISO = (la.Ansprechpartner != null) ? la.Ansprechpartner.Sprachkürzeliso : "";
						break;
					}
				}
			}
			else if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp))
			{
				//Bei Rechnungsbelegen ist die Rechnungsanschrift maßgeblich.
				if (beleg.RechnungGeschäftspartner != null)
				{
					// Invoice documents switch to the invoice partner and invoice contact, but
					// only when an invoice partner is set.
					landID = beleg.RechnungGeschäftspartner.Anschrift.LandID;
					spID = (beleg.RechnungAnsp != null) ? beleg.RechnungAnsp.SprachID : 0;
					spISO = (beleg.RechnungAnsp != null) ? beleg.RechnungAnsp.Sprachkürzeliso : "";
				}
			}

			// Runs after the address-based choices and overrides all of them with the tenant's
			// country and language.
			if (BelegTypen.IsMandantenSprachBeleg(beleg.BelegTyp))
			{
				// drucke mandantenbezogene Belege immer in der Ausgangssprache
				//  (auch wenn mal ein Besteller anderweitigen Geschäftspartners (neuer oder bereits hinterlegt) manuell gesetzt worden sein sollte
				//  (mit nichtmandantenbezogenen Belegen gab es schon wieder Probleme)

				landID = User.Current.Mandant.LandID;
				spID = User.Current.Mandant.SprachID;
				spISO = "";
			}

			// Both lookups take the same inputs and differ only in the last flag. sp builds the
			// Sprache used for texts and culture, while sprachID is kept in the field for the
			// form.
			sp = Sprache.SpracheSuchen(landID, spID, spISO, ze, false);
			this.sprachID = Sprache.SpracheSuchen(landID, spID, spISO, ze, true);

			empfängerSprache = new Sprache(sp);
			// Sets the translation language globally; the early returns and the finally block
			// reset it with null.
			Sprachtools.Setze_Sprache(empfängerSprache);

			string sprachISO = empfängerSprache.CSVkürzel;
			if (empfängerSprache == null || empfängerSprache.BezeichnungDeutsch == null)
			{
				throw new ArgumentNullException(Sprachtools.Translate("parameter"));
			}

			empfängerSpracheIsoCode = empfängerSprache.ISOcode;


			// Captured before the culture switch so the user's culture can be restored on exit.
			string benutzerISO = User.Current.Sprache.CSVkürzel;

			// From here on, formatting follows the recipient's culture code.
			DbTools.Update_CurrentCulture(sprachISO);

			if (BelegTypen.IsHauptbeleg(belegTyp))
			{
				// A main document is its own reference.
				hauptBelegID = beleg.ID;
			}
			else
			{
				// Only the first ID is taken. With no linked main documents, hauptBelegID keeps
				// whatever value the field already had.
				foreach (int belegid in beleg.HauptBelege.BelegIDs)
				{
					hauptBelegID = belegid;
					break;
				}

				// The performance recipient is resolved only for FVausAU invoices that have linked
				// orders and the LeistungsempfängerDrucken setting.
				if (belegTyp == BelegTyp.FVausAU && beleg.HauptBelege.BelegIDs.Count > 0
					&& (beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.LeistungsempfängerDrucken) != 0)
				{
					try
					{
						int pos = 0;
						int geschäftspartnerID = -1;
						long auBelegNummer = 0;
						string ansprechpartner = null;
						Anschrift anschrift = null;

						// Copying and sorting makes the lowest order ID the reference, independent
						// of the enumeration order of BelegIDs.
						List<int> alleAufträge = new List<int>();
						foreach (int aubelegid in beleg.HauptBelege.BelegIDs)
						{
							alleAufträge.Add(aubelegid);
						}

						alleAufträge.Sort();
						foreach (int aubelegid in alleAufträge)
						{
							IBeleg belegAU = new Beleg_aus_DB(aubelegid);
							// The post-increment compares the old value, so only the first loaded
							// order sets the reference values.
							if (pos++ == 0)
							{
								geschäftspartnerID = belegAU.GeschäftspartnerID;
								Geschäftspartner.Geschäftspartner gp = belegAU.Geschäftspartner;
								Ansprechpartner ansp = belegAU.Ansprechpartner;
								ansprechpartner = belegAU.LieferantenAnsp;
								anschrift = belegAU.Anschrift;
								auBelegNummer = belegAU.BelegNummer;

								// The contact's company lines are used when the order has a
								// contact; otherwise the partner's company lines are used.
								leistungsEmpfänger = (ansp != null)
									? anschrift.Formatierte_Komplettanschrift(ansp.FirmBez1, ansp.FirmBez2, ansp.FirmBez3, ansprechpartner)
									: anschrift.Formatierte_Komplettanschrift(gp.FirmBez1, gp.FirmBez2, gp.FirmBez3, ansprechpartner);
							}
							else if (ansprechpartner != belegAU.LieferantenAnsp
								|| geschäftspartnerID != belegAU.GeschäftspartnerID
								|| !anschrift.IstGleich(belegAU.Anschrift))
							{
								// The first later order with a different contact text, partner ID
								// or address shows one notice, and the loop stops. The first
								// order's recipient is still printed.
								MessageBox.Show(
									(parent == null) ? ZephirBaseForm4.MainWindow : parent,
									Sprachtools.Translate("Diese Rechnung basiert auf mehrenen Aufträgen mit verschiedenen Leistungsempfängern, es kann aber nur der Leistungsempfänger des ersten Auftrages (AU {0}) gedruckt werden.", auBelegNummer),
									Sprachtools.S_Hinweis,
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
								break;
							}
						}
					}
					catch (Exception ex)
					{
						// Failures are only traced, and printing continues; leistungsEmpfänger
						// then keeps its previous value.
						Trace.WriteLine(ex.Message);
					}
				}
			}

			LieferanschriftenVergleichen();

			if (belegTyp == BelegTyp.LieferscheinKunde)
			{
				// Collects the distinct delivery addresses referenced by positions, using Contains
				// for the duplicate check.
				List<Lieferanschrift> positionsLieferanschriften = new List<Lieferanschrift>();
				foreach (IArtikelPosition apos in beleg.ArtikelPositionen)
				{
					Lieferanschrift posLiefer = apos.Lieferanschrift;
					if (posLiefer != null)
					{
						if (!positionsLieferanschriften.Contains(posLiefer))
						{
							positionsLieferanschriften.Add(posLiefer);
						}
					}
				}

				// The first referenced document address becomes the reference, and every later
				// referenced one is compared with it. Example: if addresses 1 and 3 are used and 3
				// differs, the prompt names the 3rd address (IndexOf + 1). Answering Yes aborts
				// after restoring language and culture; No continues with the remaining addresses.
				Lieferanschrift default2 = null;
				foreach (Lieferanschrift lieferanschrift in beleg.Lieferanschriften)
				{
					if (positionsLieferanschriften.Contains(lieferanschrift))
					{
						if (default2 == null)
						{
							default2 = lieferanschrift;
						}
						else if (!default2.LieferanschriftenGleich(lieferanschrift))
						{
							if (MessageBox.Show(
								(parent == null) ? ZephirBaseForm4.MainWindow : parent,
								Sprachtools.Translate("Die {0}. Lieferanschrift weicht von der Beleglieferanschrift ab!\rMöchten sie den Druck abbrechen?",
								beleg.Lieferanschriften.IndexOf(lieferanschrift) + 1),
								Sprachtools.S_Achtung,
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Warning) == DialogResult.Yes)
							{
								Sprachtools.Setze_Sprache(null);
								DbTools.Update_CurrentCulture(benutzerISO);
								return;
							}
						}
					}
				}
			}

			// True only for a non-foreign-currency document that has a currency, is set to print
			// in document currency, and whose currency differs from the tenant's.
			bool wechselInWährung = (((!beleg.IsFremdwährung && beleg.Währung != null && beleg.DruckInBelegwährung) && beleg.Währung.ID != mandant.WährungID));
			if (wechselInWährung)
			{
				// Replaces the field with a freshly loaded instance, so all later reads use it.
				// belegTyp still holds the type read before the reload.
				beleg = BelegController.BelegLaden(beleg.ID);
			}

			ZephirDate artPosLieferfrist = null;
			bool lieferfristDiffers = false;

			bool artRabatt = false;

			bool printFälligkeitsDat = false;
			// Starting reference for the due-date comparison is the document's confirmed date; the
			// branches below may replace it.
			ZephirDate fälligkeitsDatum = beleg.FälligkeitsDatumBestätigt;

			if (belegTyp == BelegTyp.AuftragsBestätigungKunde)
			{
				// For order confirmations, the first position's confirmed date replaces the
				// reference, so the flag reports positions that differ among themselves. Discounts
				// are not checked in this branch, so artRabatt stays false.
				bool first = true;
				foreach (IArtikelPosition apos in beleg.ArtikelPositionen)
				{
					if (first)
					{
						fälligkeitsDatum = apos.bestFälligkeitsDatum;
					}

					if (artPosLieferfrist == null)
					{
						// A null lead time is replaced by the next position's value, so positions
						// before the first non-null one are not compared.
						artPosLieferfrist = apos.MappedLieferfrist;
					}
					else if (artPosLieferfrist != apos.MappedLieferfrist)
					{
						lieferfristDiffers = true;
					}

					if (!printFälligkeitsDat)
					{
						// Sets the flag when the reference is null and the position has a date, or
						// when both are set and differ. Positions without a date never set it.
						if ((fälligkeitsDatum == null && apos.bestFälligkeitsDatum != null)
							|| (fälligkeitsDatum != null && apos.bestFälligkeitsDatum != null && fälligkeitsDatum != apos.bestFälligkeitsDatum))
						{
							printFälligkeitsDat = true;
						}
					}

					first = false;
				}
			}
			else if (belegTyp == BelegTyp.StormInvoice)
			{
				// StormInvoice uses FälligkeitsDatum for the lead-time check and FälligkeitsDatum2
				// for the due-date check, and also tracks discounts.
				bool first = true;
				foreach (IArtikelPosition apos in beleg.ArtikelPositionen)
				{
					if (artPosLieferfrist == null)
					{
						artPosLieferfrist = apos.FälligkeitsDatum;
					}
					else if (artPosLieferfrist != apos.FälligkeitsDatum)
					{
						lieferfristDiffers = true;
					}

					if (first)
					{
						fälligkeitsDatum = apos.FälligkeitsDatum2;
					}

					if (!printFälligkeitsDat)
					{
						if ((fälligkeitsDatum == null && apos.FälligkeitsDatum2 != null) || (fälligkeitsDatum != null && apos.FälligkeitsDatum2 != null && fälligkeitsDatum != apos.FälligkeitsDatum2))
						{
							printFälligkeitsDat = true;
						}
					}

					first = false;
					if (apos.Rabatt != 0)
					{
						artRabatt = true;
					}
				}
			}
			else
			{
				// All other types skip null positions and Anzahlung2 positions. The reference
				// stays the document's confirmed date, so the flag follows the same rule as
				// DruckeBestätigtenLiefertermin.
				foreach (IArtikelPosition apos in beleg.ArtikelPositionen)
				{
					if (apos == null || apos.PositionsTyp == PositionsTyp.Anzahlung2)
					{
						continue;
					}

					if (artPosLieferfrist == null)
					{
						artPosLieferfrist = apos.MappedLieferfrist;
					}
					else if (artPosLieferfrist != apos.MappedLieferfrist)
					{
						lieferfristDiffers = true;
					}

					if (!printFälligkeitsDat)
					{
						if ((fälligkeitsDatum == null && apos.bestFälligkeitsDatum != null) || (fälligkeitsDatum != null && apos.bestFälligkeitsDatum != null && fälligkeitsDatum != apos.bestFälligkeitsDatum))
						{
							printFälligkeitsDat = true;
						}
					}

					if (apos.Rabatt != 0)
					{
						artRabatt = true;
					}
				}
			}

			// Bit test on the print settings; the block below can still force it to true.
			bool ohnePreise = ((beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.OhnePreise) == BelegDruckeinstellungen.OhnePreise);

			// Stock-related types, and delivery notes with LagerDrucken, switch to stock printing
			// and suppress prices.
			if (belegTyp == BelegTyp.Abgangsmeldung
				|| belegTyp == BelegTyp.Zugangsmeldung
				|| belegTyp == BelegTyp.AuftragsBestätigungKunde
				|| belegTyp == BelegTyp.AufwandKunde
				|| belegTyp == BelegTyp.BestätigungskontrolleKunde
				|| ((belegTyp == BelegTyp.LieferscheinKunde) && (beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.LagerDrucken) != 0))
			{
				lagerDruck = true;
				ohnePreise = true;
			}

			// The flags computed above shape the dataset; the header data is added to the same
			// dataset afterwards.
			DataSet serialNumberDataSet = DataSetAusPositionenErstellen(user, beleg, wechselInWährung, lieferfristDiffers, printFälligkeitsDat, artRabatt, lagerDruck);
			DataSetAusBelegstammErweitern(serialNumberDataSet);
			try
			{
				// The returned session ID is used to delete the temporary rows after a quick
				// print.
				druckBelegID = TempDruckBelegErstellen(serialNumberDataSet, beleg);

				// An empty table with the expected columns is the default. Partial and final
				// invoices replace it; a final invoice passes null instead of the document date.
				DataSet ds4Bericht = new DataSet();
				DataTable dt4Bericht = ds4Bericht.Tables.Add("Rows");
				dt4Bericht.Columns.Add("aBezeichnung", typeof(string));
				dt4Bericht.Columns.Add("fpNettoWert", typeof(decimal));
				dt4Bericht.Columns.Add("fpSteuerWert", typeof(decimal));
				dt4Bericht.Columns.Add("fpSteuerPrz", typeof(decimal));
				dt4Bericht.Columns.Add("fpBrutto", typeof(decimal));
				dt4Bericht.Columns.Add("eFlag", typeof(byte));

				if (beleg.TypSchlüssel == TypSchlüssel.Teilrechnung || beleg.TypSchlüssel == TypSchlüssel.EndRechnung)
				{
					ds4Bericht = GeneriereDatenFürABR(hauptBelegID, beleg.ID, (beleg.TypSchlüssel == TypSchlüssel.EndRechnung) ? null : beleg.BelegDatum);
				}

				// "Rueckgeld", "Zahlungsart", "MandantUStID" - wird hier gesetzt, muss aber im Formular verwendet werden
				List<FormularModul.FormParam> formParams = GetFormularParameter(beleg, lieferfristDiffers, printFälligkeitsDat, artRabatt, ohnePreise, beleg.KomplettLieferung);
				formParams.Add(new FormularModul.FormParam("Rueckgeld", beleg.Wechselgeld));
				formParams.Add(new FormularModul.FormParam("Zahlungsart", beleg.Zahlungsart.Bezeichnung));
				formParams.Add(new FormularModul.FormParam("ZahlungsartID", beleg.Zahlungsart.ID));
				formParams.Add(new FormularModul.FormParam("MandantUStID", mandant.UST_ID));

				// The second discount amount wins when it is non-zero, and the rate follows the
				// same choice. Example: Skontobetrag1 12.50 and Skontobetrag2 0 give -12.50 with
				// SkontoSatz.
				formParams.Add(new FormularModul.FormParam("SkontoBetrag", beleg.Skontobetrag2 == 0 ? beleg.Skontobetrag1 * -1 : beleg.Skontobetrag2 * -1));
				Zahlungsbedingung zahlungsB = beleg.Zahlungsbedingung;
				formParams.Add(new FormularModul.FormParam("SkontoSatz", beleg.Skontobetrag2 == 0 ? zahlungsB.SkontoSatz : zahlungsB.SkontoSatz2));

				formParams.Add(new FormularModul.FormParam("Abgeschlossen", beleg.Abgeschlossen));
				formParams.Add(new FormularModul.FormParam("Ausgedruck", beleg.Ausgedruckt));
				// The Rohs bit becomes 1 or 0, read from the Beleg parameter.
				formParams.Add(new FormularModul.FormParam("Konformität", (Beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.Rohs) == BelegDruckeinstellungen.Rohs ? 1 : 0));

				#region VDA-Lieferschein
				DataSet dsVda = null;
				if (belegTyp == BelegTyp.LieferscheinKunde)
				{
					// VDA lines are fetched only for customer delivery notes, keyed by the
					// document number as text.
					dsVda = Verladung.Get_VDA_DataSet_für_LS(beleg.BelegNummer.ToString());
				}

				// True only when the first VDA table has rows.
				formParams.Add(new FormularModul.FormParam("VDAdruck", dsVda != null && dsVda.Tables.Count > 0 && dsVda.Tables[0].Rows.Count > 0));
				#endregion

				// For these invoice kinds, the entry with this document's ID cuts the
				// Belegbezeichnung parameter off after the translated type key. Example: "X
				// Teilrechnung Y" with suffix "Teilrechnung" becomes "X Teilrechnung".
				if (beleg.TypSchlüssel == TypSchlüssel.Abschlagsrechnung || beleg.TypSchlüssel == TypSchlüssel.Teilrechnung)
				{
					foreach (DictionaryEntry entry in ABR_Belege(beleg, hauptBelegID, beleg.BelegDatum))
					{
						if ((int)entry.Key == beleg.ID)
						{
							foreach (FormularModul.FormParam belegBez in formParams)
							{
								if (belegBez.name == "Belegbezeichnung")
								{
									string content = entry.Value as string;
									string suffix = Sprachtools.TranslateVar(beleg.TypSchlüssel.ToString());
									belegBez.val = content.Substring(0, content.IndexOf(suffix) + suffix.Length);
									break;
								}
							}
							break;
						}
					}
				}

				// The header goes to the preview form, which uses it for mail and fax sending.
				MailMessage mailMessage = EmailHeaderBauen(beleg);
				mailMessage.ausBelegGeöffnet = true;

				// Maps subreport names to tables; most names receive the same position table.
				SubreportDataSource[] subrDS =
				{
					new SubreportDataSource("SerialsReport",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("BelegAnschrift_SR",dtAnschriftBelegkopf),
							new SubreportDataSource("BelegAnschrift",dtAnschriftBelegkopf),
							new SubreportDataSource("ABR_Report",  (ds4Bericht==null) ? null : ds4Bericht.Tables[0]),
							new SubreportDataSource("VDALieferscheinZeile", (dsVda==null) ? null : dsVda.Tables[0]),
							new SubreportDataSource("SK_GR_01",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("SF_GR_01",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("Unterbericht Anschrift",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("SK_GR_01_SAS",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("SF_GR_1_SAS #3",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("TCE_Belegkopf",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("Fuß_TCE",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("SerialUB",serialNumberDataSet.Tables[0]),
							new SubreportDataSource("SF_GR_02",serialNumberDataSet.Tables[0]),
				};

				// The ReportDocumentErzeugt handler is attached only for stock prints.
				ReportDocumentErzeugtHandler al = null;
				if (lagerDruck)
				{
					al = new ReportDocumentErzeugtHandler(OnReportDocumentErzeugt);
				}

				ArrayList formParams4Belegbezeichnung = new ArrayList(formParams);

				//Hier passiert der druck ohne die Vorschau
				if (DruckohneFormular && ElektronischeRechnungMöglich && this.Zugferd != null)
				{
					// Exports the electronic invoice without a window and returns after restoring
					// language and culture.
					ToolbarBase.ExportZugferdOhneGUI(this.Zugferd.WE.DokPfadERechnungExport, this.Zugferd.PDFName, this.Zugferd.XML, this.Zugferd.WE.ERechnungFormularID,
															GetBelegBezeichnung(false, empfängerSprache.BezeichnungDeutsch, beleg.BelegTyp), al, serialNumberDataSet, subrDS, formParams4Belegbezeichnung);

					Sprachtools.Setze_Sprache(null);
					DbTools.Update_CurrentCulture(benutzerISO);
					return;
				}

				// Static flag, so it is visible to the form classes.
				ZephirBaseForm4.Schnelldruck = Schnelldruck;

				bool schnelldruckdurchführen = true;

				if (Schnelldruck)
				{
					// FVausAU invoices of partners whose quick-print kind is not Drucken are not
					// printed physically; the email or fax branch below handles them.
					if (belegTyp == BelegTyp.FVausAU && beleg.Geschäftspartner.Rechnungsschnelldruckart != FiBuModul.Base.RechnungsSchnelldruck.Drucken)
					{
						//dann Brief erstellen
						schnelldruckdurchführen = false;
					}
				}
				Sprachtools.Setze_Sprache(null); //muss hier sein sonst Exception bei delete multiple rows

				int formularSprache = (empfängerSprache != null) ? this.sprachID : -1;
				string belegBezeichnung;
				// Cash-receipt printing uses a fixed name instead of the translated document
				// label.
				if (Kassenbondruck == false)
				{
					belegBezeichnung = GetBelegBezeichnung(false, empfängerSprache.BezeichnungDeutsch, beleg.BelegTyp);
				}
				else
				{
					belegBezeichnung = "Kassenbon";
				}

				// The sub-mask selects the cash-receipt, label or normal document layout, checked
				// in that order.
				PreviewForm previewForm = new PreviewForm(user,
						(int)ModulNummer.WaWiBelegeModul,
						(int)Formular.Maske.RechnungForm,
						(int)(Kassenbondruck ? Formular.SubMaske.WaWi_XRDruckKassenbeleg : Aufkleberdruck ? Formular.SubMaske.WaWi_XRDruckAufkleber : Formular.SubMaske.WaWi_XRDruckBeleg), 0, formParams4Belegbezeichnung,
						belegBezeichnung,
						serialNumberDataSet, mailMessage, false, false, schnelldruckdurchführen, al, subrDS);

				if (previewForm.ipvf != null)
				{
					// The form is view-only when CheckEditmode returns -1.
					previewForm.ipvf.NurAnsichtMöglich = (beleg.CheckEditmode() == -1);

					Formularansicht2 frmAns2 = previewForm.ipvf as Formularansicht2;
					if (frmAns2 != null)
					{
						frmAns2.ToolbarBase.ElektronischeRechnungMöglich = ElektronischeRechnungMöglich;
						frmAns2.NurAnsichtMöglich = (beleg.CheckEditmode() == -1);

						if (ElektronischeRechnungMöglich)
						{
							frmAns2.ToolbarBase.XML = this.Zugferd.XML;
							frmAns2.ToolbarBase.XMLPDFName = this.Zugferd.PDFName;
							frmAns2.ToolbarBase.DokPfadERechnungExport = this.Zugferd.WE.DokPfadERechnungExport;

						}
					}

				}
				// Quick-print path: sending, status update, closing the form and cleaning up the
				// temporary rows all happen here.
				if (previewForm.Schnelldruck)
				{
					//hier gibts noch einen Ausschluss
					bool druckDurchgeführt = true;


					if (!schnelldruckdurchführen)
					{
						// Email sending first turns off WaWiSchnelldruck on the toolbar, then
						// sends the PDF. The printed status comes from the view's Ausgedruckt.
						if (beleg.Geschäftspartner.Rechnungsschnelldruckart == FiBuModul.Base.RechnungsSchnelldruck.Email)
						{
							Formularansicht2 frmAns2 = previewForm.ipvf as Formularansicht2;
							if (frmAns2 != null)
							{
								ToolbarBase cr = frmAns2.ToolbarBase;		//Bei einem schnelldruck ist aber die GUI sichtbar!
								cr.WaWiSchnelldruck = false;				//Für den Email-Versand vom Einstellungswert abhängig >> wird per befehl angesteuert
								cr.Do_EMailPDF();
								cr.Dispose();
							}

							druckDurchgeführt = previewForm.ipvf.Ausgedruckt;
						}
						else if (beleg.Geschäftspartner.Rechnungsschnelldruckart == FiBuModul.Base.RechnungsSchnelldruck.Fax)
						{
							Formularansicht2 frmAns2 = previewForm.ipvf as Formularansicht2;
							if (frmAns2 != null)
							{
								ToolbarBase cr = frmAns2.ToolbarBase;		//Bei einem schnelldruck ist aber die GUI sichtbar!
								cr.WaWiSchnelldruck = false;		//Für den FAX-Versand vom Einstellungswert abhängig >> wird per befehl angesteuert
								// Fax is sent only when the mail header carries a fax number;
								// Ausgedruckt is read either way.
								if (cr.EmailHeader != null && !string.IsNullOrEmpty(cr.EmailHeader.Fax))
								{
									cr.Do_Fax();
								}

								cr.Dispose();
							}
							druckDurchgeführt = previewForm.ipvf.Ausgedruckt;
						}
					}



					// Stores the result on the document; ausdruckInOrdnung is only ever set to
					// true here.
					beleg.SetGedruckt(druckDurchgeführt);
					if (druckDurchgeführt)
					{
						ausdruckInOrdnung = true;
					}

					// Listeners are notified before the form is closed and disposed.
					if (Closed != null)
					{
						Closed(this, EventArgs.Empty);
					}

					try
					{
						// Errors while closing are swallowed, so disposal and row deletion still
						// run.
						previewForm.NativeForm.Close();
					}
					catch { }

					previewForm.Dispose();

					// Removes the temporary position and header rows by their session IDs.
					dbConn.DeleteMultipleRows("druckbeleg", "DruckBelegSessionID=" + druckBelegID.ToString());
					dbConn.DeleteMultipleRows("druckbelegstamm", "DruckBelegSessionID=" + druckBelegStammID.ToString());
				}
				else
				{
					// Preview path: the temporary rows stay for the open preview, and the
					// FormClosed handler is subscribed before the form is shown as an MDI child.
					if (parent != null)
						parent.WindowState = FormWindowState.Maximized;
					previewForm.Caption = GetBelegBezeichnung(false, empfängerSprache.BezeichnungDeutsch, beleg.BelegTyp) + " #" + beleg.BelegNummer;
					previewForm.PreviewClosed += new EventHandler(previewForm_FormClosed);
					MdiHelper.AddChild(previewForm, parent);
				}
			}
			catch (Exception ex)
			{
				// Errors are reported rather than thrown; the finally block then restores language
				// and culture.
				ZephirEvents.Notification(ex);
			}
			finally
			{
				Sprachtools.Setze_Sprache(null);
				DbTools.Update_CurrentCulture(benutzerISO);
			}
		}


		/// <summary>
		/// Builds the mail header: sender from the per-type print parameters, recipient from the
		/// first delivery address (delivery notes) or from the document contact or partner, plus
		/// attachment name and subject.
		/// </summary>
		private MailMessage EmailHeaderBauen(IBeleg Beleg)
		{
			beleg = Beleg;

			// Mail-Message
			MailMessage mailMessage = new MailMessage();

			IKontaktObjekt kontakt = new Aktionen.KontaktObjekt();

			Lieferanschrift lieferanschrift = null;
			BelegtypDruckparameter druckParameter = wawiEinrichtung.GetBelegtypDruckparameter(beleg.BelegTyp);
			string absenderName = druckParameter.AbsenderName;
			string absenderMail = druckParameter.AbsenderEMail;
			if (!String.IsNullOrEmpty(absenderName))
			{
				mailMessage.AbsenderName = absenderName;
			}

			if (!String.IsNullOrEmpty(absenderMail))
			{
				mailMessage.AbsenderMail = absenderMail;

				string absender2 = absenderMail.Trim();
				// A sender value wrapped in @@ on both ends is also placed in the prolog, followed
				// by CRLF.
				if (absender2.StartsWith("@@") && absender2.EndsWith("@@"))
				{
					mailMessage.Prolog = absender2 + "\r\n";
				}
			}

			if (beleg.BelegTyp == BelegTyp.LieferscheinKunde && beleg.Lieferanschriften.Count != 0)
			{
				// Only the first delivery address is used, not the default-flagged one.
				lieferanschrift = beleg.Lieferanschriften[0];
			}

			// Kontaktobjekt für Speicherung der Email
			// Belegbezogen
			if (beleg != null)
			{
				kontakt.BelegID = beleg.ID;
			}

			mailMessage.Kontaktobj = kontakt;

			// Ansprechpartner- oder Firmentyp
			if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
			{
				// Purchase documents address the supplier; all other types address the customer.
				kontakt.EmpfängerTyp = empfängerTyp.LieferantenGeschäftspartner;
				mailMessage.TeilnehmerIndex = PostAdresstyp.LieferantHersteller.ID;
			}
			else
			{
				kontakt.EmpfängerTyp = empfängerTyp.KundenGeschäftspartner;
				mailMessage.TeilnehmerIndex = PostAdresstyp.KundeInteressent.ID;
			}

			// Empfänger-Name
			if (lieferanschrift != null)
			{
				// Uses the contact name when the delivery address has a contact, otherwise the
				// company name.
				mailMessage.EmpfängerName = (lieferanschrift.Ansprechpartner == null) ? lieferanschrift.Geschäftspartner.Firmenname : lieferanschrift.AnsprechpartnerName;
			}
			else
			{
				// An empty contact text falls back to the document's partner label.
				mailMessage.EmpfängerName = (beleg.LieferantenAnsp == "") ? beleg.LieferantenBez : beleg.LieferantenAnsp;
			}

			Geschäftspartner.Geschäftspartner gp = (lieferanschrift != null) ? lieferanschrift.Geschäftspartner : beleg.Geschäftspartner;
			if (lieferanschrift != null)
			{
				// A contact with a non-empty email is preferred. Otherwise the partner's email is
				// used, and the name is reset to the company name.
				if (lieferanschrift.Ansprechpartner != null && lieferanschrift.Ansprechpartner.EMail != "")
				{
					// Empfänger via Ansprechpartner
					mailMessage.EmpfID = lieferanschrift.Ansprechpartner.ID;
					mailMessage.EmpfängerMail = lieferanschrift.Ansprechpartner.EMail;

					kontakt.AnsprechpartnerID = lieferanschrift.Ansprechpartner.ID;
					kontakt.AnsprechpartnerVollName = lieferanschrift.Ansprechpartner.VollName;
				}
				else if (gp != null)
				{
					// Empfänger ohne Ansprechpartner (Firma hat nur eine ihrer Emailadressen angegeben)
					mailMessage.EmpfID = gp.ID;
					mailMessage.EmpfängerMail = gp.Email;
					mailMessage.EmpfängerName = lieferanschrift.Geschäftspartner.Firmenname;
				}
			}
			else if (beleg.Ansprechpartner != null && beleg.Ansprechpartner.EMail != "")
			{
				// Empfänger via Ansprechpartner
				mailMessage.EmpfID = beleg.Ansprechpartner.ID;
				mailMessage.EmpfängerMail = beleg.Ansprechpartner.EMail;

				kontakt.AnsprechpartnerID = beleg.Ansprechpartner.ID;
				kontakt.AnsprechpartnerVollName = beleg.Ansprechpartner.VollName;
			}
			else if (gp != null)
			{
				// Empfänger ohne Ansprechpartner (Firma hat nur eine ihrer Emailadressen angegeben)
				mailMessage.EmpfID = gp.ID;
				mailMessage.EmpfängerMail = gp.Email;
				mailMessage.EmpfängerName = beleg.LieferantenBez;
			}

			// The contact record copies the final recipient chosen above.
			kontakt.EMail = mailMessage.EmpfängerMail;
			kontakt.VollName = mailMessage.EmpfängerName;

			// Belegbezogen
			if (beleg != null)
			{
				kontakt.BelegID = beleg.ID;
			}

			// Geschäftspartnerbezogen
			if (gp != null)
			{
				kontakt.EmpfängerPrimaryKey = gp.ID;
			}

			// The label language is the delivery contact's language (empty without a contact) or
			// the recipient language name.
			string sBelegTyp = GetBelegBezeichnung(true, lieferanschrift != null ? lieferanschrift.Ansprechpartner != null ? lieferanschrift.Ansprechpartner.Sprache : "" : empfängerSprache.BezeichnungDeutsch, beleg.BelegTyp);
			// The tenant short name is prefixed unless it is empty or one of the three listed
			// names. Example: "ABC", "Rechnung", 1001 gives "ABC Rechnung 1001".
			if (!String.IsNullOrWhiteSpace(User.Current.Mandant.Firmenkurzbez)
				&& User.Current.Mandant.Firmenkurzbez != "Nordwind Handels AG"
				&& User.Current.Mandant.Firmenkurzbez != "Lindenhof Metallbau KG"
				&& User.Current.Mandant.Firmenkurzbez != "Talblick OHG")
			{
				mailMessage.Anhang = User.Current.Mandant.Firmenkurzbez + " " + sBelegTyp + " " + beleg.BelegNummer;
			}
			else
			{
				mailMessage.Anhang = sBelegTyp + " " + beleg.BelegNummer;
			}

			// A non-empty second document number is appended in parentheses to the subject only.
			mailMessage.Betreff = (beleg.BelegNummer2 == "") ? mailMessage.Anhang : mailMessage.Anhang + " ( " + beleg.BelegNummer2 + " )";
			// For FVaAU documents printed as order confirmations, the type label is replaced with
			// the translated "Auftragsbestätigung" in both subject and attachment name.
			if (beleg.DruckAsAUBestätigung && beleg.BelegTyp == BelegTyp.FVaAU && sBelegTyp.Contains(Sprachtools.Translate("Auftragsbestätigung")))
			{
				mailMessage.Betreff = mailMessage.Betreff.Replace(sBelegTyp, Sprachtools.Translate("Auftragsbestätigung"));
				mailMessage.Anhang = mailMessage.Anhang.Replace(sBelegTyp, Sprachtools.Translate("Auftragsbestätigung"));
			}

			return mailMessage;
		}
	}
}
