using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using Zahlungsverkehr.Bearbeiten;
using WindowsControlLibrary;
using WährungsModul;
using DatabaseLibrary;
using BuchungModul;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Builds the fixed-width records for one open item of a foreign transfer: a 768-position
	/// payment record T, followed by one 256-position V or W record for each reporting row. The
	/// finished text is read through Satz.
	/// </summary>
	public class DatensatzT
	{
		#region Konstanten

		private const String SATZ_ART_T = "T";
		private const String SATZ_ART_V = "V";
		private const String SATZ_ART_W = "W";

		private const String NULL_V = "0000000";

		private const String Ja = "J";
		private const String Nein = "N";

		#endregion
		#region Variablen
		// felder
		private System.Text.StringBuilder T_Datensatz;
		private System.Text.StringBuilder tmpDatensatz;

		private ReWeModul.Buchung.Data.Zahlung aktZahlung;
		private BuchungModul.OffenePosten aktPosition;
		private string überweisungsArt;
		private WährungsModul.Währung währung;
		#endregion
		#region Konstruktor
		public DatensatzT(ReWeModul.Buchung.Data.Zahlung aktZahlung, BuchungModul.OffenePosten aktPosition
			,string art, WährungsModul.Währung währung)
		{
			this.aktZahlung = aktZahlung;
			this.aktPosition = aktPosition;
			this.überweisungsArt = art;
			this.währung = währung;

			T_Datensatz = new StringBuilder();
			// Append copies the builder's current text, so the later methods can replace
			// tmpDatensatz without changing the T record already stored here.
			T_Datensatz.Append(Datensatz_T());
			// V and W records are written only when reporting rows exist. The count at the end of
			// the T record comes from AnzahlMeldedatensätze, not from this row count.
			if (aktPosition.AuslandsZV.Meldedatensätze.RowCount > 0)
			{
				T_Datensatz.Append(Datensatz_V_W());			
			}
		}
		#endregion

		/// <summary>
		/// The field widths add up to the 768 declared at the start: 53 positions up to field 9,
		/// 154 for fields 10-15 in either branch, 213 for fields 16-21, 55 for fields 22-24, 140
		/// for 25-28, 8 for 29, 35 for 34, and 145 for the rest. A width changed in one place needs
		/// a matching change elsewhere.
		/// </summary>
		private System.Text.StringBuilder Datensatz_T()
		{
			System.Decimal hWbetrag = 0.00m;

			tmpDatensatz = new System.Text.StringBuilder();
			// 1. Satzlänge, hier 768
			tmpDatensatz.Append("0768");
			// 2. Satzart, T=Zahlungssatz, V=Verwendungssatz, W=Verwendungssatz bei Aufträgen in fremder Währung
			// hier "T"
			tmpDatensatz.Append(DatensatzT.SATZ_ART_T);
			// 3. Bankleitzahl, es erfolgt keine Längenprüfung, die BLZ wird linksbündig nummerisch ausgefüllt
			DatensatzHelper.NummernFormatieren(tmpDatensatz, aktZahlung.BLZ.ToString(), 8, true);
			// 4. Auftragswährung, die Währung wird mit dem ISO CODE angegeben
			DatensatzHelper.StringFormatieren(tmpDatensatz, währung.Kurzbez, 3);
			// 5. Kontonummer, die Kontonummer wird linksbündig nummerisch ausgefüllt
			DatensatzHelper.NummernFormatieren(tmpDatensatz, aktZahlung.KontoNr.ToString(), 10, false);
			// 6. Fälligkeitsdatum, Datumsformat YYMMDD, für gesplittete Zahlungen wird hier immer
			// das am Zahlsatz hinterlegte Fälligkeitsdatum verwendet
			tmpDatensatz.Append(aktZahlung.DatumFällig.Date.ToString("yyMMdd"));
			// 7. Clearing Code Zahlungsempfänger, die Codenummer wird linksbündig nummerisch ausgefüllt
			if (aktZahlung.BLZ_A != aktZahlung.BLZ)
			{
				DatensatzHelper.NummernFormatieren(tmpDatensatz, aktZahlung.BLZ_A.ToString(), 8, true);
			}
			else
			{
				DatensatzHelper.NummernFormatieren(tmpDatensatz, "0", 8, false); 						
			};
			//8. Kurzbezeichnung der auf Kosten des Auftraggebers zu verkaufenden Fremdwährung
			if (aktZahlung.Währung_A != währung.Kurzbez)
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktZahlung.Währung_A, 3);
			}
			else
			{
				DatensatzHelper.LeerString(tmpDatensatz, 3);
			};
			// 9. Kontonummer Zahlungsempfänger, die Kontonummer wird linksbündig nummerisch ausgefüllt
			if (aktZahlung.KontoNr_A != aktZahlung.KontoNr)
			{
				DatensatzHelper.NummernFormatieren(tmpDatensatz, aktZahlung.KontoNr_A.ToString(), 10, false);
			}
			else
			{
				DatensatzHelper.LeerNullString(tmpDatensatz, 10); 									
			};
			// 10. BIC oder Clearing Code Bank Zahlungsempfänger, Wird der Clearing-Code verwendet, setzen
			// sie / / / ein und füllen den Clearing Code Bank linksbündig nummerisch aus.
			if (überweisungsArt == "allgemeine Zahlungen")
			{
				// Without a SWIFT code, "///" followed by the bank code is written in its place.
				if (aktPosition.Bankverbindung.SWIFT != null && aktPosition.Bankverbindung.SWIFT != "")
					DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Bankverbindung.SWIFT, 11);
				else
					DatensatzHelper.StringFormatieren(tmpDatensatz, "///" + aktPosition.Bankverbindung.Bank.BLZ, 11);
				// 11. Länderkennzeichen Bank Zahlungsempfänger, Das Länderkennzeichen Bank Zahlungsempfänger
				// wird linksbündig alphanummerisch ausgefüllt
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Bankverbindung.Bank.Anschrift.Ländercode, 3);
				// 12.-15. frei
				DatensatzHelper.LeerString(tmpDatensatz, 140);
			}
			else
			{
				// 10. nur BIC erlaubt
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Bankverbindung.SWIFT, 11);
				// 11. Länderkennzeichen Bank Zahlungsempfänger, Das Länderkennzeichen Bank Zahlungsempfänger
				// wird linksbündig alphanummerisch ausgefüllt
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Bankverbindung.Bank.Anschrift.Ländercode, 3);
				// 12.-15. Name und Anschrift der Bank Zahlungsempfänger
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Bankverbindung.Bank.Name, 35);
				// Names longer than 35 characters continue on the second line from position 36.
				// Anything beyond 70 characters is cut off.
				if (aktPosition.Bankverbindung.Bank.Name.Length > 35)
				{
					DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Bankverbindung.Bank.Name.Substring(35), 35);
				}
				else
				{
					DatensatzHelper.LeerString(tmpDatensatz, 35);
				}
				// A PO box takes precedence over the street. If both are empty, "UNBEKANNT" is
				// written so the line is never blank.
				string tmpString = aktPosition.Bankverbindung.Bank.Anschrift.Postfach != "" ? 
							aktPosition.Bankverbindung.Bank.Anschrift.Postfach : 
							aktPosition.Bankverbindung.Bank.Anschrift.Straße; 
				if (tmpString != "")
				{
					DatensatzHelper.StringFormatieren(tmpDatensatz, tmpString, 35);
				}
				else
				{
					DatensatzHelper.StringFormatieren(tmpDatensatz, "UNBEKANNT", 35);
				}
				if (aktPosition.Bankverbindung.Bank.Anschrift.Ort != "")
				{
					DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Bankverbindung.Bank.Anschrift.Ort, 35);
				}
				else
				{
					DatensatzHelper.StringFormatieren(tmpDatensatz, "UNBEKANNT", 35);
				}
			}
			// 16. Länderkennzeichen Geschäftspartner
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Geschäftspartner.Anschrift.Ländercode, 3);
			// 17. Kurzbezeichnung Geschäftspartner 
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Geschäftspartner.FirmBez1, 35);
			// 18. Geschäftspartner Zeile 2
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Geschäftspartner.FirmBez2, 35);
			// 19. Geschäftspartner Zeile 3
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Geschäftspartner.Anschrift.Postfach != "" ? 
									aktPosition.Geschäftspartner.Anschrift.Postfach : 
									aktPosition.Geschäftspartner.Anschrift.Straße, 35);
			// 20. Geschäftspartner Zeile 4
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.Geschäftspartner.Anschrift.Ort, 35);
			// 21. frei
			DatensatzHelper.LeerString(tmpDatensatz, 70);
			// 22. IBAN bzw. Kontonummer Zahlungsempfänger

			if (aktPosition.Bankverbindung.IBAN != null && aktPosition.Bankverbindung.IBAN != "")
			{
				// The IBAN is used when it is present, and otherwise the account number, always
				// preceded by "/".
				DatensatzHelper.StringFormatieren(tmpDatensatz, "/" + aktPosition.Bankverbindung.IBAN, 35);
			}
			else
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, "/" + aktPosition.Bankverbindung.Kontonummer, 35);
			}

			// 23. Auftragswährung, die Währung wird mit dem ISO CODE angegeben
			DatensatzHelper.StringFormatieren(tmpDatensatz, währung.Kurzbez, 3);
			// 24. Wert/Endbetrag, der Wert wird linksbündig nummerisch ausgefüllt, Euro/DM in ct
			if (Benutzerverwaltung.User.Current.Mandant.WährungID != währung.ID && !aktPosition.AuslandsZV.EURO_Gegenwert)
			{
				// When the client's currency differs from the order currency and no euro
				// equivalent is requested, the amount passes through WertAnzeigen with the
				// configured number of currency decimals.
				hWbetrag = aktPosition.WertAnzeigen(aktPosition.ZahlungsBetrag, FenvitoEinrichtung.GetEinrichtung().WährungsangabenNKS, true);
			}
			else
			{
				hWbetrag = aktPosition.ZahlungsBetrag;
			}

			DatensatzHelper.NummernFormatieren(tmpDatensatz, System.Decimal.Truncate(hWbetrag).ToString("F0"), 14, false);

			System.Decimal kommastellen = (hWbetrag-System.Decimal.Truncate(hWbetrag));
			// The fraction keeps three digits, and the comma-decimal culture is expected. For
			// example, 1234.5 gives "1234" in the 14-position field, 0.5 formats as "0,500", and
			// "500" goes into the 3-position field.
			DatensatzHelper.NummernFormatieren(tmpDatensatz, kommastellen.ToString("n3").Replace("0,",""), 3, true);
			// 25. Verwendungszweck Zeile 1
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VerwZweck1, 35);
			// 26. Verwendungszweck Zeile 2
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VerwZweck2, 35);
			// 27. Verwendungszweck Zeile 3
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VerwZweck3, 35);
			// 28. Verwendungszweck Zeile 4
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.VerwZweck4, 35);
			//29. Weisungsschlüssel
			string weiss = "";
			Weisungsschlüssel key = (Weisungsschlüssel)aktPosition.AuslandsZV.Weisungsschlüssel;
			foreach (Weisungsschlüssel key2 in Weisungsschlüssel.GetValues())
			{
				// Every selected flag except WS95 and WS91 is concatenated, in GetValues order,
				// into one 4-position field. WS95 and WS91 each get their own 2-position field
				// below.
				if ( ((int)key & key2.ID) != 0 && key2 != Weisungsschlüssel.WS95 && key2 != Weisungsschlüssel.WS91)
				{
					weiss = weiss + key2.Nummer;
				}
			}
			// With no other key set, the 4 positions are written by LeerNullString instead.
			if (weiss.Length == 0)
			{
				DatensatzHelper.LeerNullString(tmpDatensatz, 4);   			
			}
			else
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, weiss, 4);
			}
			if (((int)key & (int)Weisungsschlüssel.WS95) != 0)
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, Weisungsschlüssel.WS95.Nummer, 2);   			
			}
			else
			{
				DatensatzHelper.LeerNullString(tmpDatensatz, 2);   		
			}
			if (((int)key & (int)Weisungsschlüssel.WS91) != 0)
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, Weisungsschlüssel.WS91.Nummer, 2);
			}
			else
			{
				DatensatzHelper.LeerNullString(tmpDatensatz, 2);   			
			}
			// 30. weitere Informationen
			DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.AuslandsZV.ZusatzInfo, 25);
			// 31. Kostenverrechnungsschlüssel
			DatensatzHelper.NummernFormatieren(tmpDatensatz, aktPosition.AuslandsZV.Kostenverrechnung.Nummer, 2, false);
			// 32. Zahlungsart
			DatensatzHelper.NummernFormatieren(tmpDatensatz, aktPosition.AuslandsZV.Zahlungsartschlüssel, 2, false);
			// 33. frei
			DatensatzHelper.LeerString(tmpDatensatz, 27);
			// 34. Ansprechparter
			if (aktPosition.AuslandsZV.IstZahlungspflichtig)
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.AuslandsZV.Ansprechpartner, 35);
			}
			else
			{
				// Without payment obligation, the 35 positions are split 21 + 4 ("INVF") + 2
				// (Bundesland) + 8 (Firmennummer) = 35.
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.AuslandsZV.Ansprechpartner, 21);
				DatensatzHelper.StringFormatieren(tmpDatensatz, "INVF", 4);
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.AuslandsZV.Bundesland.ToString(), 2);
				DatensatzHelper.StringFormatieren(tmpDatensatz, aktPosition.AuslandsZV.Firmennummer.ToString(), 8);
			}
			// 35. Angaben beschränken ja/nein
			if (aktPosition.AuslandsZV.AngabenBeschränken)
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, "1", 1); 		
			}
			else
			{
				DatensatzHelper.LeerNullString(tmpDatensatz, 1);  		
			}
			// 36. frei
			DatensatzHelper.LeerString(tmpDatensatz, 51);
			// Anzahl Verwendungs und Meldedatensätze
			DatensatzHelper.NummernFormatieren(tmpDatensatz, aktPosition.AuslandsZV.AnzahlMeldedatensätze.ToString(), 2, false);
			return tmpDatensatz;
		}

		private System.Text.StringBuilder Datensatz_V_W()
		{
			StringBuilder VW = new StringBuilder();
			DatabaseLibrary.FenvitoDataTable tmp = aktPosition.AuslandsZV.Meldedatensätze;
			tmp.First();
			while (!tmp.EOF)
			{
				// Each row is reloaded as a Meldedatensatz by its OPMeldedatensatzID.
				BuchungModul.Meldedatensatz satz = new BuchungModul.Meldedatensatz(tmp.GetInt32("OPMeldedatensatzID"));
				// Transit-trade rows produce a V record, and all others produce a W record, in the
				// table's row order.
				if (satz.Transithandel)
				{
					VW.Append(Datensatz_V(satz));
				}
				else
				{
					VW.Append(Datensatz_W(satz));
				}
				tmp.Next();
			}
			return VW;
		}

		/// <summary>
		/// The widths add up to the declared 256: 4+1+27+2+7+7+3+12+4×1+27+2+7+4+7+3+12+40+87.
		/// Fields 13-19 are filled only for sales to non-residents, and field 20 only for sales to
		/// residents.
		/// </summary>
		private System.Text.StringBuilder Datensatz_V(BuchungModul.Meldedatensatz satz)
		{
			tmpDatensatz = new System.Text.StringBuilder();
			//1. Satzlänge, immer 256
			tmpDatensatz.Append("0256");
			//2. Satzart, T=Zahlungssatz, V=Verwendungssatz, W=Verwendungssatz bei Aufträgen in fremder Währung
			//hier "V"
			tmpDatensatz.Append(SATZ_ART_V);
			//3. Bezeichnung der Leistung im E - Fall
			DatensatzHelper.StringFormatieren(tmpDatensatz, satz.BezeichnungE,27);
			//4. Kapitel Nr. des Außenwirtschaftsverkehrs im E - Fall
			DatensatzHelper.NummernFormatieren(tmpDatensatz, satz.KapitelNrE.ToString(), 2, false);
			//5. Konto des Meldepflichtigen […] geht nicht ins AWAPRO!!
			tmpDatensatz.Append(NULL_V);
			//6. Land (1) im E - Fall
			DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Land1,7);
			//7. Ländereschlüßel im E - Fall		
			DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Länderschlüssel1,3);
			//8. Betrag in fremder Währung
			DatensatzHelper.NummernFormatieren(tmpDatensatz, System.Decimal.Truncate(satz.Betrag).ToString("F0"),12, false);
			//9. Verkauf an Fremde
			if (satz.VerkaufAnFremde)
			{
				tmpDatensatz.Append(Ja);			
			}
			else
			{
				tmpDatensatz.Append(Nein);			
			}
			//10. Verkauf an Ansässige
			if (satz.VerkaufAnAnsaessige)
			{
				tmpDatensatz.Append(Ja);
			}
			else
			{
				tmpDatensatz.Append(Nein);			
			}
			//11. frei
			DatensatzHelper.LeerString(tmpDatensatz, 1);
			//12. Lager im Ausland
			if (satz.LagerAusland)
			{
				tmpDatensatz.Append(Ja);			
			}
			else
			{
				tmpDatensatz.Append(Nein);			
			}
			//13. Bezeichnung der Leistung im V- Fall
			if (satz.VerkaufAnFremde)
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, satz.BezeichnungV,27);
			}
			else
			{
				DatensatzHelper.LeerString(tmpDatensatz, 27);
			}
			//14. Kapitel Nr. des Außenwirtschaftsverkehrs im V - Fall
			if (satz.VerkaufAnFremde)
			{				
				DatensatzHelper.NummernFormatieren(tmpDatensatz, satz.KapitelNrV.ToString(), 2, false);
			}
			else
			{
				DatensatzHelper.LeerNullString(tmpDatensatz, 2);
			}
			//15. Konto des Meldepflichtigen […]
			tmpDatensatz.Append(NULL_V);
			//16. Fälligkeitsdatum im V - Fall
			if (satz.VerkaufAnFremde)
			{
				if (satz.Fällig != null)
				{
					tmpDatensatz.Append(satz.Fällig.Date.ToString("yyMM"));
				}
				else
				{
					DatensatzHelper.LeerString(tmpDatensatz, 4);				
				}
			}
			else
			{
				DatensatzHelper.LeerString(tmpDatensatz, 4);				
			}
			//17. Land (2) im V - Fall
			if (satz.VerkaufAnFremde)
			{
				DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Land2,7);
			}
			else
			{
				DatensatzHelper.LeerString(tmpDatensatz, 7);			
			}
			//18. Ländereschlüßel im V - Fall
			if (satz.VerkaufAnFremde)
			{				
				DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Länderschlüssel2,3);
			}
			else
			{
				DatensatzHelper.LeerString(tmpDatensatz, 3);
			}
			//19. Verkaufspreis im V - Fall
			if (satz.VerkaufAnFremde)
			{				
				DatensatzHelper.NummernFormatieren(tmpDatensatz, System.Decimal.Truncate(satz.Verkaufspreis).ToString("F0"),12, false);
			}
			else
			{
				DatensatzHelper.LeerNullString(tmpDatensatz, 12);
			}
			//20. Angaben zum verkauften Artikel
			if (satz.VerkaufAnAnsaessige)
			{				
				DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Angaben, 40);
			}
			else
			{
				DatensatzHelper.LeerString(tmpDatensatz, 40);	
			}
			//21. frei
			DatensatzHelper.LeerString(tmpDatensatz, 87);
			return tmpDatensatz;
		}

		/// <summary>
		/// Field 3 is appended without a width, and every other field adds up to 255. The 256
		/// declared at the start is reached only when Belegart.Nummer is exactly one character.
		/// </summary>
		private System.Text.StringBuilder Datensatz_W(BuchungModul.Meldedatensatz satz)
		{
			tmpDatensatz = new System.Text.StringBuilder();
			//1. Satzlänge, immer 256
			tmpDatensatz.Append("0256");
			//2. Satzart, T=Zahlungssatz, V=Verwendungssatz, W=Verwendungssatz bei Aufträgen in fremder Währung
			//hier "W"
			tmpDatensatz.Append(SATZ_ART_W);
			//3. Geschäftsvorfallschlüssel nach der Außenwirtschaftsstatistikverordnung
			tmpDatensatz.Append(satz.Belegart.Nummer);
			//4. Kennzahl
			DatensatzHelper.NummernFormatieren(tmpDatensatz, satz.Kennzahl.ToString(), 3, false);
			//5. Land (1) im E - Fall
			DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Land1, 7);
			//6. Ländereschlüßel im E - Fall		
			DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Länderschlüssel1,3);
			//7. Land (2) im V - Fall
			DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Land2,7);
			//8. Ländereschlüßel im V - Fall
			DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Länderschlüssel2,3);			
			//9. Betrag in fremder Währung
			DatensatzHelper.NummernFormatieren(tmpDatensatz, System.Decimal.Truncate(satz.Betrag).ToString("F0"),12, false);
			//10. Warenangaben und Begründung
			DatensatzHelper.StringFormatieren(tmpDatensatz, satz.Angaben,140);
			//11. frei
			DatensatzHelper.LeerString(tmpDatensatz, 75);
			return tmpDatensatz;
		}

		/// <summary>
		/// Returns the same builder each time, so changes made by a caller show up in later reads.
		/// </summary>
		public System.Text.StringBuilder Satz
		{
			get
			{
				return T_Datensatz;
			}
		}
	}
}
