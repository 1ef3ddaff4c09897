/*
 * Builds the header data for printing a document: the label for a second due date, a one-row
 * address header table with country and state names in several languages, a DataSet of a final
 * invoice's tax lines followed by the deducted partial invoices, phone and fax numbers of the
 * editor and the account manager, and the printed title of the document type. Several methods read
 * one database row each through dbConn.getSingleRow_Raw and fall back to other values when that
 * row or a value is missing. GeneriereDatenFürABR also adds into abrNetto, abrBrutto and steuern,
 * which are kept outside these methods, so their values after a call depend on what they held
 * before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using DatabaseLibrary;
using PersonalModul;
using ProjektModul;
using Stammdaten;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Base;

public partial class Belegdruck
{
	/// <summary>
	/// Purchase documents get "desired delivery date" when no position is given and "return date"
	/// for a return request confirmation position. Other purchase positions fall through to the
	/// default label. For all other document types Apos must not be null, because its PositionsTyp
	/// is read directly.
	/// </summary>
	private string Fälligkeitsdatum2Label(BelegTyp BelegTyp, IArtikelPosition Apos)
	{
		if (BelegTypen.IsEinkaufbeleg(BelegTyp))
		{
			if (Apos == null)
			{
				return Sprachtools.Translate("Gewünschter Liefertermin: ");
			}
			if (Apos.PositionsTyp == PositionsTyp.Retourenanfragebestätigung)
			{
				return Sprachtools.Translate("Rücksendetermin: ");
			}
		}
		else if (Apos.PositionsTyp == PositionsTyp.Autorisierung)
		{
			return Sprachtools.Translate("Erwarteter Eingang: ");
		}
		return Sprachtools.Translate("Voraussichtlicher Liefertermin: ");
	}

	/// <summary>
	/// Returns a table named AnschriftBelegkopf with exactly one row, combining the given address,
	/// the company and contact lines and the order and invoice numbers with country and state names
	/// looked up by ID.
	/// </summary>
	private DataTable Fülle_Belegkopf_DT(Anschrift Anschrift, string Firma1, string Firma2, string Firma3, string Kontakt, string auftraegeDesBeleg, string rechnungsNrDesBeleg)
	{
		DataTable dataTable = new DataTable("AnschriftBelegkopf");
		DataColumn colAuftragsnummer = dataTable.Columns.Add("Auftragsnummer", typeof(string));
		DataColumn colRechnungsnummer = dataTable.Columns.Add("Rechnungsnummer", typeof(string));
		DataColumn colPlz = dataTable.Columns.Add("PLZ", typeof(string));
		DataColumn colPostfach = dataTable.Columns.Add("Postfach", typeof(string));
		DataColumn colStrasse = dataTable.Columns.Add("Strasse", typeof(string));
		DataColumn colOrt = dataTable.Columns.Add("Ort", typeof(string));
		DataColumn colBundesland = dataTable.Columns.Add("Bundesland", typeof(string));
		DataColumn colBundeslandGer = dataTable.Columns.Add("Bundesland_GER", typeof(string));
		DataColumn colBundeslandEng = dataTable.Columns.Add("Bundesland_ENG", typeof(string));
		DataColumn colBundeslandEsp = dataTable.Columns.Add("Bundesland_ESP", typeof(string));
		DataColumn colBundeslandFre = dataTable.Columns.Add("Bundesland_FRE", typeof(string));
		dataTable.Columns.Add("BundeslandKrzZ", typeof(string));
		DataColumn colLand = dataTable.Columns.Add("Land", typeof(string));
		DataColumn colLandGer = dataTable.Columns.Add("Land_GER", typeof(string));
		DataColumn colLandEng = dataTable.Columns.Add("Land_ENG", typeof(string));
		DataColumn colLandEsp = dataTable.Columns.Add("Land_ESP", typeof(string));
		DataColumn colLandFre = dataTable.Columns.Add("Land_FRE", typeof(string));
		DataColumn colLandArtId = dataTable.Columns.Add("LandArtID", typeof(int));
		DataColumn colLandRegionId = dataTable.Columns.Add("LandRegionID", typeof(int));
		DataColumn colLandIntrastat = dataTable.Columns.Add("LandIntrastatKrzZ", typeof(string));
		dataTable.Columns.Add("Faxnummer", typeof(string));
		dataTable.Columns.Add("Telefonnummer", typeof(string));
		dataTable.Columns.Add("Handynummer", typeof(string));
		DataColumn colFirma1 = dataTable.Columns.Add("Firma1", typeof(string));
		DataColumn colFirma2 = dataTable.Columns.Add("Firma2", typeof(string));
		DataColumn colFirma3 = dataTable.Columns.Add("Firma3", typeof(string));
		DataColumn colKontakt = dataTable.Columns.Add("Kontakt", typeof(string));
		DataRow row = dataTable.NewRow();
		// An empty or null invoice number leaves the column as DBNull instead of an empty string.
		if (!string.IsNullOrEmpty(rechnungsNrDesBeleg))
		{
			row[colRechnungsnummer] = rechnungsNrDesBeleg;
		}
		row[colAuftragsnummer] = auftraegeDesBeleg;
		row[colPlz] = Anschrift.Plz;
		row[colOrt] = Anschrift.Ort;
		row[colStrasse] = Anschrift.Straße;
		row[colPostfach] = Anschrift.Postfach;
		// Land holds the address's own country name upper-cased, while the Land_* columns below
		// come from the land table.
		row[colLand] = Anschrift.Landname.ToUpper();
		// The selected columns map to daten by position: four upper-cased country names in German,
		// English, Spanish and French, then LandArtID, LandRegionID and the Intrastat code. If no
		// row comes back, all seven columns stay DBNull.
		IList daten = dbConn.getSingleRow_Raw("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " UPPER(aLandname),UPPER(aLandnameENG),UPPER(aLandnameSPA),UPPER(aLandnameFRE),LandArtID,LandRegionID,aIntrastatKrzZeichen FROM land WHERE LandID=" + Anschrift.LandID.ToString());
		if (daten != null && daten.Count > 0)
		{
			row[colLandGer] = daten[0] ?? "";
			row[colLandEng] = daten[1] ?? "";
			row[colLandEsp] = daten[2] ?? "";
			row[colLandFre] = daten[3] ?? "";
			row[colLandArtId] = FMath.Convert<int>(daten[4]);
			row[colLandRegionId] = FMath.Convert<int>(daten[5]);
			row[colLandIntrastat] = daten[6] ?? "";
		}
		row[colBundesland] = Anschrift.Bundesland;
		// Same lookup pattern for the state by BundID, but these names are not upper-cased.
		daten = dbConn.getSingleRow_Raw("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aBundname,aBundnameENG,aBundnameSPA,aBundnameFRE FROM bundesland WHERE BundID=" + Anschrift.BundID);
		if (daten != null && daten.Count > 0)
		{
			row[colBundeslandGer] = daten[0] ?? "";
			row[colBundeslandEng] = daten[1] ?? "";
			row[colBundeslandEsp] = daten[2] ?? "";
			row[colBundeslandFre] = daten[3] ?? "";
		}
		row[colFirma1] = Firma1;
		row[colFirma2] = Firma2;
		row[colFirma3] = Firma3;
		row[colKontakt] = Kontakt;
		dataTable.Rows.Add(row);
		return dataTable;
	}

	/// <summary>
	/// Builds the "Rows" table for a final invoice. eFlag marks the kind of row: 1 for the current
	/// document's tax key lines, 0 for the heading line, 2 for deducted documents and 3 for
	/// deducted documents whose eTypSchluessel is 1.
	/// </summary>
	private DataSet GeneriereDatenFürABR(int HauptBelegID, int BelegID, ZephirDate BisDatum)
	{
		DataSet dataSet = new DataSet("ABR");
		DataTable dataTable = dataSet.Tables.Add("Rows");
		dataTable.Columns.Add("aBezeichnung", typeof(string));
		dataTable.Columns.Add("fpNettoWert", typeof(decimal));
		dataTable.Columns.Add("fpSteuerWert", typeof(decimal));
		dataTable.Columns.Add("fpSteuerPrz", typeof(decimal));
		dataTable.Columns.Add("fpBrutto", typeof(decimal));
		dataTable.Columns.Add("eFlag", typeof(byte));
		// The code reads abschlussBelege by index: column 2 is the document name, columns 3 to 5,
		// 6 to 8 and 9 to 11 are net, tax and rate for up to three tax keys, column 12 is net or
		// gross and column 13 receives gross.
		ZephirDataTable abschlussBelege = ABR_Belege_Abschluss(HauptBelegID, BelegID);
		_ = beleg.BruttoGesamtWert;
		_ = beleg.NettoGesamtWert;
		_ = beleg.SteuerBetrag;
		bool ersteZeile = true;
		// Rows with eTypSchluessel 1 are counted here and kept out of the totals and the net/gross
		// fix-up, but they are still listed further down with flag 3.
		int anzahlTypEins = 0;
		abschlussBelege.First();
		while (!abschlussBelege.EOF)
		{
			if (abschlussBelege.GetInt32("eTypSchluessel") == 1)
			{
				anzahlTypEins++;
			}
			else
			{
				if (!abschlussBelege.GetBoolean("eBruttoNetto"))
				{
					// For documents stored as net (eBruttoNetto false), column 12 is net and gross
					// is net plus the three tax amounts in columns 4, 7 and 10. Example: net 100,
					// taxes 19, 0 and 0 give gross 119.
					abschlussBelege[13] = abschlussBelege.GetDecimal(12) + abschlussBelege.GetNullsafeDecimal(4) + abschlussBelege.GetNullsafeDecimal(7) + abschlussBelege.GetNullsafeDecimal(10);
				}
				else
				{
					// For gross-stored documents net is derived by subtracting the three taxes and
					// gross goes to column 13. Example: gross 119 and taxes 19, 0 and 0 give net
					// 100.
					decimal bruttoWert = abschlussBelege.GetDecimal(12);
					abschlussBelege[12] = bruttoWert - abschlussBelege.GetNullsafeDecimal(4) - abschlussBelege.GetNullsafeDecimal(7) - abschlussBelege.GetNullsafeDecimal(10);
					abschlussBelege[13] = bruttoWert;
				}
				// These sums and steuern are added into and never reset here.
				abrNetto += abschlussBelege.GetDecimal(12);
				abrBrutto += abschlussBelege.GetDecimal(13);
				steuern[0] += abschlussBelege.GetNullsafeDecimal(4);
				steuern[1] += abschlussBelege.GetNullsafeDecimal(7);
				steuern[2] += abschlussBelege.GetNullsafeDecimal(10);
			}
			abschlussBelege.Next();
		}
		// One row per tax key present on the current document. Only the first of these rows
		// carries the title, which is "Schlussrechnungsbetrag" for a Schlussrechnung and
		// "Teilschlussrechnungsbetrag" for any other type.
		for (int i = 0; i < 3; i++)
		{
			if (beleg.Steuerschlüssel[i] != null)
			{
				dataTable.Rows.Add(new object[6]
				{
					ersteZeile ? ((beleg.TypSchlüssel != TypSchlüssel.Schlussrechnung) ? Sprachtools.Translate("Teilschlussrechnungsbetrag") : Sprachtools.Translate("Schlussrechnungsbetrag")) : "",
					beleg.SteuerschlüsselGesamtWertNetto[i],
					beleg.SteuerschlüsselSteuerBetrag[i],
					beleg.Steuerschlüssel[i].Steuersatz,
					beleg.SteuerschlüsselGesamtWertBrutto[i],
					1
				});
				ersteZeile = false;
			}
		}
		// The separator row reads "abzüglich" when at least one row is not of type 1. Example:
		// three rows, all of type 1, give 3 - 3 = 0, so the "no partial invoice" text is shown
		// instead.
		dataTable.Rows.Add(new object[6]
		{
			(abschlussBelege.RowCount - anzahlTypEins <= 0) ? Sprachtools.Translate("(keine Abschlagsrechnung vorhanden)") : Sprachtools.Translate("abzüglich"),
			0,
			0,
			0,
			0,
			0
		});
		abschlussBelege.First();
		while (!abschlussBelege.EOF)
		{
			// Reset for each document so that only its first printed tax line shows the document
			// name.
			ersteZeile = true;
			// zeilenFlag is 3 for type-1 documents and 2 for all others.
			int zeilenFlag = ((abschlussBelege.GetInt32("eTypSchluessel") == 1) ? 3 : 2);
			// A tax key block is printed only when its rate column is not DBNull. Amounts are
			// negated because they are deducted: net 100 and tax 19 become -100 and -19, with
			// gross -119.
			if (!abschlussBelege.IsDBNull(5))
			{
				dataTable.Rows.Add(new object[6]
				{
					ersteZeile ? abschlussBelege.GetString(2) : "",
					0m - abschlussBelege.GetDecimal(3),
					0m - abschlussBelege.GetDecimal(4),
					abschlussBelege.GetDecimal(5),
					(0m - abschlussBelege.GetDecimal(3)) - abschlussBelege.GetDecimal(4),
					zeilenFlag
				});
				ersteZeile = false;
			}
			if (!abschlussBelege.IsDBNull(8))
			{
				dataTable.Rows.Add(new object[6]
				{
					ersteZeile ? abschlussBelege.GetString(2) : "",
					0m - abschlussBelege.GetDecimal(6),
					0m - abschlussBelege.GetDecimal(7),
					abschlussBelege.GetDecimal(8),
					(0m - abschlussBelege.GetDecimal(6)) - abschlussBelege.GetDecimal(7),
					zeilenFlag
				});
				ersteZeile = false;
			}
			// The third block is the last for this document, so ersteZeile is not cleared after
			// it.
			if (!abschlussBelege.IsDBNull(11))
			{
				dataTable.Rows.Add(new object[6]
				{
					ersteZeile ? abschlussBelege.GetString(2) : "",
					0m - abschlussBelege.GetDecimal(9),
					0m - abschlussBelege.GetDecimal(10),
					abschlussBelege.GetDecimal(11),
					(0m - abschlussBelege.GetDecimal(9)) - abschlussBelege.GetDecimal(10),
					zeilenFlag
				});
			}
			abschlussBelege.Next();
		}
		return dataSet;
	}

	/// <summary>
	/// The prefix and number come from the personal table for staff, from the leiharbeiter table
	/// (keyed by the same PersID) for external workers, and otherwise from the user object itself.
	/// </summary>
	private string GetBearbeiterTelefon(User Bearbeiter)
	{
		string telefon = "";
		string vorwahl = "";
		if (Bearbeiter.Benutzertyp == Benutzertyp.Personal)
		{
			IList daten = dbConn.getSingleRow_Raw("SELECT aVorw,aTel FROM personal WHERE PersID=" + Bearbeiter.PersID);
			if (daten != null && daten.Count > 0)
			{
				vorwahl = daten[0].ToString();
				telefon = daten[1].ToString();
			}
		}
		else if (Bearbeiter.Benutzertyp == Benutzertyp.Fremdarbeiter)
		{
			IList datenLeiharbeiter = dbConn.getSingleRow_Raw("SELECT aVorw,aTel FROM leiharbeiter WHERE LeihArbID=" + Bearbeiter.PersID);
			if (datenLeiharbeiter != null && datenLeiharbeiter.Count > 0)
			{
				vorwahl = datenLeiharbeiter[0].ToString();
				telefon = datenLeiharbeiter[1].ToString();
			}
		}
		else
		{
			vorwahl = Bearbeiter.VorwahlFestnetz;
			telefon = Bearbeiter.Telefon;
		}
		// When no number is found, both the prefix and the number are replaced by the client
		// company's values, so the pair always comes from the same source.
		if (string.IsNullOrEmpty(telefon))
		{
			vorwahl = User.Current.Mandant.Vorwahl;
			telefon = User.Current.Mandant.Telefon;
		}
		// The chosen prefix and number are passed to GetTelefonnummer together with the user's
		// address.
		return GetTelefonnummer(Bearbeiter.Anschrift, vorwahl, telefon);
	}

	/// <summary>
	/// Mirrors GetBearbeiterTelefon with the fax columns. For other user types the landline prefix
	/// VorwahlFestnetz is paired with the fax number.
	/// </summary>
	private string GetBearbeiterFax(User Bearbeiter)
	{
		string fax = "";
		string vorwahl = "";
		if (Bearbeiter.Benutzertyp == Benutzertyp.Personal)
		{
			IList daten = dbConn.getSingleRow_Raw("SELECT aFaxVorw,aFax FROM personal WHERE PersID=" + Bearbeiter.PersID);
			if (daten != null && daten.Count > 0)
			{
				vorwahl = daten[0].ToString();
				fax = daten[1].ToString();
			}
		}
		else if (Bearbeiter.Benutzertyp == Benutzertyp.Fremdarbeiter)
		{
			IList datenLeiharbeiter = dbConn.getSingleRow_Raw("SELECT aFaxVorw,aFax FROM leiharbeiter WHERE LeihArbID=" + Bearbeiter.PersID);
			if (datenLeiharbeiter != null && datenLeiharbeiter.Count > 0)
			{
				vorwahl = datenLeiharbeiter[0].ToString();
				fax = datenLeiharbeiter[1].ToString();
			}
		}
		else
		{
			vorwahl = Bearbeiter.VorwahlFestnetz;
			fax = Bearbeiter.Fax;
		}
		// An empty fax falls back to the client company's prefix and fax number as a pair.
		if (string.IsNullOrEmpty(fax))
		{
			vorwahl = User.Current.Mandant.Vorwahl;
			fax = User.Current.Mandant.Fax;
		}
		return GetTelefonnummer(Bearbeiter.Anschrift, vorwahl, fax);
	}

	/// <summary>
	/// The order of checks matters. Address labels win first, then a final order confirmation, then
	/// the invoice to credit-note range of TypSchlüssel, and only after that the configured or
	/// translated type name. English titles are used only in the "pelsavia" database, for email
	/// headers, when the recipient language is not German.
	/// </summary>
	private string GetBelegBezeichnung(bool FürEmailHeader, string EmpfängerSprache, BelegTyp Belegtyp)
	{
		string bezeichnung = "";
		if (Aufkleberdruck)
		{
			bezeichnung = Sprachtools.Translate("Adressaufkleber");
		}
		else if ((beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.EndgültigerDruck) != 0 && Belegtyp == BelegTyp.Auftragsbestätigung)
		{
			bezeichnung = Sprachtools.Translate("Auftragsbestätigung");
			// The English title replaces the translated one only in this branch and only when the
			// recipient language string is neither empty nor the translated word for German.
			if (User.Current.Datenbankverbindung.Database == "pelsavia" && FürEmailHeader && !string.IsNullOrEmpty(EmpfängerSprache) && EmpfängerSprache != Sprachtools.Translate("Deutsch"))
			{
				bezeichnung = "Sales Order";
			}
		}
		else if (beleg.TypSchlüssel <= TypSchlüssel.Gutschrift && beleg.TypSchlüssel >= TypSchlüssel.Rechnung)
		{
			bezeichnung = beleg.TypSchlüssel.ToString();
		}
		else
		{
			// The configured print name is used only when the recipient language object
			// empfängerSprache, which is separate from the string parameter EmpfängerSprache,
			// matches the client company's language.
			if (empfängerSprache != null && empfängerSprache.ID == User.Current.Mandant.MandantenspracheID)
			{
				bezeichnung = wawiEinrichtung.GetBelegtypDruckparameter(Belegtyp).Belegdruckbezeichnung;
			}
			// A blank configured name falls back to the translated name of the document type.
			if (bezeichnung.Trim() == "")
			{
				bezeichnung = Sprachtools.TranslateVar(BelegTypenEnum.GetByID(Belegtyp).Bezeichnung);
			}
			// Uses the same condition as the order confirmation branch. Types not listed keep the
			// name chosen above.
			if (User.Current.Datenbankverbindung.Database == "pelsavia" && FürEmailHeader && !string.IsNullOrEmpty(EmpfängerSprache) && EmpfängerSprache != Sprachtools.Translate("Deutsch"))
			{
				if (Belegtyp == BelegTyp.Leihanfrage)
				{
					bezeichnung = "Call Order";
				}
				else if (Belegtyp == BelegTyp.Lieferabruf)
				{
					bezeichnung = "Call-Off Order";
				}
				else if (Belegtyp == BelegTyp.Angebot)
				{
					bezeichnung = "Offer";
				}
				else if (Belegtyp == BelegTyp.Rechnung)
				{
					bezeichnung = "Invoice";
				}
				else if (Belegtyp == BelegTyp.Kundenauftrag)
				{
					bezeichnung = "Order";
				}
				else if (Belegtyp == BelegTypen.Map(BelegTyp.Lieferantenrechnung))
				{
					bezeichnung = "Incoming Invoice";
				}
				else if (Belegtyp == BelegTyp.Lieferantengutschrift)
				{
					bezeichnung = "Incoming Credit";
				}
				else if (Belegtyp == BelegTyp.Gutschrift)
				{
					bezeichnung = "Credit";
				}
				else if (Belegtyp == BelegTyp.Lieferung)
				{
					bezeichnung = "Packing List";
				}
				else if (Belegtyp == BelegTyp.Einkaufsanfrage)
				{
					bezeichnung = "Quote Request";
				}
				else if (Belegtyp == BelegTyp.FreieLieferantenproformarechnung)
				{
					bezeichnung = "Incoming Proforma Invoice";
				}
				else if (Belegtyp == BelegTyp.ProformaUmwandlung)
				{
					bezeichnung = "Proforma Invoice";
				}
				else if (Belegtyp == BelegTyp.Retourenanfragebestätigung || Belegtyp == BelegTyp.Gutschriftanfragebestätigung)
				{
					bezeichnung = "Return Sales Order";
				}
				else if (Belegtyp == BelegTyp.Retoure || Belegtyp == BelegTyp.Firmenretoure)
				{
					bezeichnung = "Return Order";
				}
				else if (Belegtyp == BelegTyp.Wareneingang)
				{
					bezeichnung = "Goods Receipt";
				}
				else if (Belegtyp == BelegTyp.Warenausgang)
				{
					bezeichnung = "Goods Return";
				}
				else if (Belegtyp == BelegTyp.Einlösung)
				{
					bezeichnung = "Goods Redemption";
				}
			}
			// Reached only when the steps above still produced an empty title. Proforma types then
			// win, and after them the email header names for incoming and outgoing invoices.
			if (bezeichnung == "")
			{
				if (BelegTypen.IsProformarechnung(Belegtyp))
				{
					bezeichnung = Sprachtools.Translate("Proformarechnung");
				}
				else if (FürEmailHeader)
				{
					if (Belegtyp == BelegTypen.Map(BelegTyp.Lieferantenrechnung))
					{
						bezeichnung = Sprachtools.Translate("Eingangsrechnung");
					}
					else if (Belegtyp == BelegTyp.Rechnung)
					{
						bezeichnung = Sprachtools.Translate("Ausgangsrechnung");
					}
				}
				if (bezeichnung == "")
				{
					// The last fallback is the untranslated type name.
					bezeichnung = BelegTypenEnum.GetByID(Belegtyp).Bezeichnung;
				}
			}
		}
		return bezeichnung;
	}

	/// <summary>
	/// Uses the same table lookup as GetBearbeiterTelefon, keyed by MitarbeiterTyp, but has no
	/// client company fallback, so an empty number is passed on to GetTelefonnummer as it is.
	/// </summary>
	private string GetBetreuerTelefon(Personal Betreuer)
	{
		string telefon = "";
		string strVorw = "";
		if (Betreuer.MitarbeiterTyp == PersonalModul.Mitarbeiter.MitarbeiterTyp.Personal)
		{
			IList daten = dbConn.getSingleRow_Raw("SELECT aVorw,aTel FROM personal WHERE PersID=" + Betreuer.PersID);
			if (daten != null && daten.Count > 0)
			{
				strVorw = daten[0].ToString();
				telefon = daten[1].ToString();
			}
		}
		else if (Betreuer.MitarbeiterTyp == PersonalModul.Mitarbeiter.MitarbeiterTyp.Fremdpersonal)
		{
			IList datenLeiharbeiter = dbConn.getSingleRow_Raw("SELECT aVorw,aTel FROM leiharbeiter WHERE LeihArbID=" + Betreuer.PersID);
			if (datenLeiharbeiter != null && datenLeiharbeiter.Count > 0)
			{
				strVorw = datenLeiharbeiter[0].ToString();
				telefon = datenLeiharbeiter[1].ToString();
			}
		}
		else
		{
			strVorw = Betreuer.PrivVorw;
			telefon = Betreuer.Tel;
		}
		return GetTelefonnummer(Betreuer.Anschrift, strVorw, telefon);
	}
}
