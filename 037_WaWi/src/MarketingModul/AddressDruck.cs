/*
 * Builds a table of address rows for the customers that a caller's SQL query selects, then opens a
 * print preview on it. Each customer ID from the query is loaded as a Geschäftspartner, and its
 * contacts are checked against the given category. Each contact in that category adds one row from
 * its own data. A customer with no such contact adds one row from its master data. Exceptions from
 * the preview dialog are passed to ZephirEvents.Notification instead of being rethrown, while
 * errors during loading still reach the caller.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using FormularModul;
using DatabaseLibrary;
using GeschäftspartnerModul;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;

namespace MarketingModul
{
	public class Addressdruck
	{
        public static void Drucken(string sql, Kategorie kategorie)
        {
            DataSet ds = new DataSet("aktionsadressaten");
            DataTable dt = new DataTable("aktionsadressaten");
            DataColumn kdnrCol = dt.Columns.Add("kundennummer", typeof(long));
            DataColumn kunde1Col = dt.Columns.Add("kunde1", typeof(string));
            DataColumn kunde2Col = dt.Columns.Add("kunde2", typeof(string));
            DataColumn nameCol = dt.Columns.Add("name", typeof(string));
            DataColumn plzCol = dt.Columns.Add("plz", typeof(string));
            DataColumn ortCol = dt.Columns.Add("ort", typeof(string));
            DataColumn telCol = dt.Columns.Add("telefon", typeof(string));
            DataColumn emailCol = dt.Columns.Add("email", typeof(string));
            DataColumn anschriftCol = dt.Columns.Add("anschrift", typeof(string));

            ds.Tables.Add(dt);
				
            DB_Connection conn = User.Current.Datenbankverbindung;

            string t = @sql;

            // The caller's query is wrapped as a derived table so that only its k_kundenID column
            // is read, so the query must expose a column of that name.
            IList kundenIDs = conn.getSingleColumn_Raw("select k_kundenID from (" + t + ")as fubar");

            // The foreach unboxes each element to int, so the returned list must hold int values.
            foreach (int kundenID in kundenIDs)
            {

                Geschäftspartner kunde = Geschäftspartner.GeschäftspartnerLaden(kundenID);
				bool hasValueInKategory = false;
				foreach(Ansprechpartner vKontakt in kunde.Ansprechpartner)
				{
					foreach(Kategorie kat in vKontakt.KategorienListe.Items)
					{
						// A match is the category itself or any of its subcategories.
						if(kat.IstGleichOderUnterKategorieVon(kategorie))
						{
							hasValueInKategory = true;
							DataRow row = dt.NewRow();

							row[kdnrCol] = kunde.Nummer;
							row[kunde1Col] = vKontakt.FirmBez1;
							row[kunde2Col] = vKontakt.FirmBez2;
							row[nameCol] = vKontakt.VollName;
							row[telCol] = Fenvito.Format.Telefonnummer(vKontakt.Vorw, vKontakt.Telefon);
							row[emailCol] = vKontakt.EMail;
							row[plzCol] = vKontakt.Anschrift.Plz;
							row[ortCol] = vKontakt.Anschrift.Ort;
							string anschrift = vKontakt.Anschrift.Straße;
							// A non-empty Postfach is appended to the street after a comma, giving
							// a single address line.
							if(vKontakt.Anschrift.Postfach != "")
							{
								anschrift += ", Posfach " + vKontakt.Anschrift.Postfach;
							}
							row[anschriftCol] = anschrift;
							dt.Rows.Add(row);
							// This break only leaves the category loop, so each contact adds at
							// most one row, but several contacts of one customer can each add a
							// row. For example, contacts A and B both in the category give two
							// rows for the same customer number.
							break;
						}
					}			
				}
				// This fallback keeps every selected customer in the output. The name column stays
				// empty because no contact applies.
				if( !hasValueInKategory)
				{
					DataRow row = dt.NewRow();
					row[kdnrCol]		= kunde.Nummer;
					row[kunde1Col]		= kunde.FirmBez1;
					row[kunde2Col]		= kunde.FirmBez2;
					row[nameCol]		= "";
					row[plzCol]			= kunde.Anschrift.Plz;
					row[ortCol]			= kunde.Anschrift.Ort;
					row[telCol]			= Fenvito.Format.Telefonnummer(kunde.TelefonVorw, kunde.Telefon);
					row[emailCol]		= kunde.Email;
					string anschrift	= kunde.Anschrift.Straße;
					if(kunde.Anschrift.Postfach != "")
					{
						anschrift += ", Posfach " + kunde.Anschrift.Postfach;
					}
					row[anschriftCol]	= anschrift;
					dt.Rows.Add(row);
				}
				
            }

            {
                ArrayList erzeugteFormulare = new ArrayList();
                {
                    try
                    {
                        //Umschlagdruck
                        using (PreviewForm f2 = new PreviewForm(User.Current, 8, 1, 3, 0, erzeugteFormulare, ds))
                        {
                            f2.ShowDialog();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ZephirEvents.Notification(ex);
                    }
                }
            }
        }
	}

	
}
