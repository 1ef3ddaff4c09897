/*
 * Builds an address table for a marketing action and shows it in a print preview. Drucken wraps
 * the caller's SQL as a subquery to get partner IDs and loads each partner. It adds one row per
 * contact person that has a category matching the given one. If no contact matches, it adds one
 * row from the partner's own data. The filled DataSet is then passed to a preview form shown
 * modally.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;

using WaWi.Geschäftspartner.Ansprechpartner;

namespace WaWi.Geschäftspartner.MarketingModul
{
	public class Addressdruck
	{
		public static void Drucken(string SQL, Kategorie Kategorie)
		{
			DataSet myDataSet = new DataSet("aktionsadressaten");
			DataTable myTable = new DataTable("aktionsadressaten");

			DataColumn column_adressNummer	= myTable.Columns.Add("kundennummer"	,typeof(Int64));
			DataColumn column_firmabez1		= myTable.Columns.Add("kunde1"			,typeof(string));
			DataColumn column_firmabez2		= myTable.Columns.Add("kunde2"			,typeof(string));
			DataColumn column_firmabez3		= myTable.Columns.Add("kunde3"			,typeof(string));
			DataColumn column_vollname		= myTable.Columns.Add("name"			,typeof(string));
			DataColumn column_postleitzahl	= myTable.Columns.Add("plz"				,typeof(string));
			DataColumn column_ort			= myTable.Columns.Add("ort"				,typeof(string));
			DataColumn column_telefon		= myTable.Columns.Add("telefon"			,typeof(string));
			DataColumn column_email			= myTable.Columns.Add("email"			,typeof(string));
			DataColumn column_straße		= myTable.Columns.Add("anschrift"		,typeof(string));

			myDataSet.Tables.Add(myTable);

			string bananasplit = SQL;

			// The caller's SQL becomes a derived table, so it must be a select that yields a
			// k_kundenID column whose values can be cast to int. No result rows leave the table
			// empty, and the preview still opens.
			foreach (int Nummer in User.Current.Datenbankverbindung.getSingleColumn_Raw("select k_kundenID from (" + bananasplit + ")as fubar"))
			{
				Geschäftspartner NP = Geschäftspartner.GeschäftspartnerLaden(Nummer);

				// Set once any contact of this partner gets a row; while false, the partner-level
				// fallback below runs.
				bool gefunden = false;
				foreach(Ansprechpartner.Ansprechpartner MP in NP.Ansprechpartner)
				{
					foreach (Kategorie Kat in MP.KategorienListe.Items)
					{
						if (Kat.IstGleichOderUnterKategorieVon(Kategorie))
						{
							gefunden = true;
							DataRow aktionsrow = myTable.NewRow();
							aktionsrow[column_adressNummer]		= NP.Nummer;
							aktionsrow[column_firmabez1]		= MP.FirmBez1;
							aktionsrow[column_firmabez2]		= MP.FirmBez2;
							aktionsrow[column_firmabez3]		= MP.FirmBez3;
							aktionsrow[column_vollname]			= MP.VollName;
							aktionsrow[column_telefon]			= Format.Telefonnummer(MP.Vorw, MP.Telefon);
							aktionsrow[column_email]			= MP.EMail;
							aktionsrow[column_postleitzahl]		= MP.Anschrift.Plz;
							aktionsrow[column_ort]		 		= MP.Anschrift.Ort;
							string hilfsanschrift = MP.Anschrift.Straße;
							// Example: Straße "Hauptstr. 1" with Postfach "12" gives "Hauptstr. 1,
							// Posfach 12".
							if (MP.Anschrift.Postfach != "")
							{
								hilfsanschrift += ", Posfach " + MP.Anschrift.Postfach;
							}
							aktionsrow[column_straße]			= hilfsanschrift;
							myTable.Rows.Add(aktionsrow);
							// Leaves only the category loop, so a contact with several matching
							// categories gets one row, while the partner's other contacts are
							// still checked.
							break;
				
						}
					}
				}
				if (!gefunden)
				{
					DataRow aktionsrow = myTable.NewRow();
					aktionsrow[column_adressNummer]		= NP.Nummer;
					aktionsrow[column_firmabez1]		= NP.FirmBez1;
					aktionsrow[column_firmabez2]		= NP.FirmBez2;
					aktionsrow[column_firmabez3]		= NP.FirmBez3;
					// No contact person applies, so the name stays blank.
					aktionsrow[column_vollname]			= "";
					
					aktionsrow[column_postleitzahl]		= NP.Anschrift.Plz;
					aktionsrow[column_ort]		 		= NP.Anschrift.Ort;
					aktionsrow[column_telefon]			= Format.Telefonnummer(NP.TelefonVorw, NP.Telefon);
					aktionsrow[column_email]			= NP.Email;
					string hilfsanschrift = NP.Anschrift.Straße;
					if (NP.Anschrift.Postfach != "")
					{
						hilfsanschrift += ", Posfach " + NP.Anschrift.Postfach;
					}
					aktionsrow[column_straße]			= hilfsanschrift;
					myTable.Rows.Add(aktionsrow);
				}
			}		
			ArrayList liste = new ArrayList();
			// Only building and showing the preview is guarded; failures while loading partners
			// above propagate to the caller.
			try
			{
				using (PreviewForm viewer = new PreviewForm(User.Current, ModulNummer.WaWi_Marketing,FormularModul.Formular.Maske.Aktionsadressen_für_Marketingtools
					,FormularModul.Formular.SubMaske.Aktionsadressen,0,liste, null, -1, myDataSet))
				{
					viewer.ShowDialog(ZephirBaseForm4.MainWindow);
				}
			}
			catch(Exception ex)
			{
				// The error is reported instead of rethrown, so Drucken returns normally.
				ZephirEvents.Notification(ex);
			}
		}
	}
}
