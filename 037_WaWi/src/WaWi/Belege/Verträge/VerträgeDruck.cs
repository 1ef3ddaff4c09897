/*
 * Builds an in-memory DataSet for printing a contract and opens it in a preview window. The
 * constructor does all the work, so creating an instance shows the preview. A single header row
 * holds the contract's fields, already formatted as display text where needed. Position rows come
 * from the contract's follow-up documents of the FolgeAbo type. A relation on VertragID links the
 * two tables before the set is handed to a PreviewForm, which is loaded and added as an MDI child.
 */
using WindowsControlLibrary.Belege;
using System;
using System.Data;
using System.Collections;
using FormularModul;

namespace WaWi.Belege.Verträge
{
    public class VerträgeDruck
    {
        public VerträgeDruck(Vertrag vertrag)
        {
            // The table and column names make up the data the preview form receives, so renaming
            // any of them changes what the loaded form sees.
            DataSet ds = new DataSet();
            DataTable tableVerträge = new DataTable("Verträge");
			DataTable tablePositionen = new DataTable("Belege");

            System.Data.DataColumn dc1 = tableVerträge.Columns.Add("VertragID", typeof (int));
			DataColumn dc2 = tableVerträge.Columns.Add("Nummer",                typeof(string));	
			DataColumn dc4 = tableVerträge.Columns.Add("Bezeichnung",           typeof(string));
			DataColumn dc19 = tableVerträge.Columns.Add("Notizen",              typeof(string));	
			DataColumn dc3 = tableVerträge.Columns.Add("Bearbeiter",            typeof(string));
			DataColumn dc5 = tableVerträge.Columns.Add("StartDatum",            typeof(DateTime)); 
            DataColumn dc6 = tableVerträge.Columns.Add("EndeDatum",             typeof (string));
            DataColumn dc7 = tableVerträge.Columns.Add("KündbarAb",             typeof (DateTime));
			DataColumn dc21 = tableVerträge.Columns.Add("PeriodenAnfang",       typeof(string));
            DataColumn dc8 = tableVerträge.Columns.Add("Periode",               typeof (string));
            DataColumn dc9 = tableVerträge.Columns.Add("NächsterTermin",        typeof (string));
			DataColumn dc20 = tableVerträge.Columns.Add("GeschäftspartnerBez",       typeof(string));
			DataColumn dc18 = tableVerträge.Columns.Add("GeschäftspartnerNummerBez", typeof(string));
			DataColumn dc17 = tableVerträge.Columns.Add("Geschäftspartner",          typeof(string));
			DataColumn dc16 = tableVerträge.Columns.Add("GeschäftspartnerNummer",    typeof(int));

			DataRow drVerträge = tableVerträge.NewRow();

			// VertragID is fixed at 1 because the set holds exactly one contract. Every position
			// row copies this value so that the relation joins it to this header.
			drVerträge[dc1]  = 1;
			drVerträge[dc2]  = vertrag.Vertragsnummer;
			drVerträge[dc4]  = vertrag.Bezeichnung;
			drVerträge[dc19] = vertrag.Notizen;
			drVerträge[dc3]  = vertrag.Bearbeiter.VollName;
			drVerträge[dc5]  = vertrag.StartDatum;
			// An end date equal to the maximum date marks an open-ended contract and is printed as
			// "<kein Ende>". For that reason the column is a string, not a DateTime.
			drVerträge[dc6]  = DatabaseLibrary.FenvitoDate.IsMaxDate( vertrag.EndeDatum ) ? "<kein Ende>" : vertrag.EndeDatum.ToShortDateString();
			drVerträge[dc7]  = vertrag.KündbarAb;
			drVerträge[dc21] = vertrag.BelegeAmPeriodenanfangErstellen ? "Belege am Periodenanfang erstellen" : "Belege am Periodenende erstellen";
			drVerträge[dc8]  = vertrag.PeriodenDauer.ToString() + " " + vertrag.PeriodenTyp.Bezeichnung;
			drVerträge[dc9]  = vertrag.NächsterTermin == null ? "<kein>" : vertrag.NächsterTermin.Date.ToShortDateString();
			drVerträge[dc20] = vertrag.VorlageBeleg.GeschäftspartnerBez;
			// The label depends on the target document type: sales documents get the
			// customer-number label, and all others get the supplier-number label.
			drVerträge[dc18] = BelegTypen.IsVerkaufbeleg( vertrag.ZielBelegTyp ) ? "Kunden-Nr." : "Lieferanten-Nr.";
			drVerträge[dc17] = vertrag.VorlageBeleg.LieferantenBez;
			drVerträge[dc16] = vertrag.VorlageBeleg.Lieferantennummer;
			
			tableVerträge.Rows.Add(drVerträge);

			tablePositionen.Columns.Add("VertragID", typeof(int));
			System.Data.DataColumn dc10 = tablePositionen.Columns.Add("BelegNummer",       typeof (long));
			DataColumn dc11 = tablePositionen.Columns.Add("BelegDatum",         typeof (DateTime));
			DataColumn dc12 = tablePositionen.Columns.Add("Betrag",             typeof (decimal));

			// Restricts the follow-up documents to those whose type column equals the numeric
			// value of FolgeAbo.
			string where = Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegTyp.ColumnName + "=" + ((int)BelegTypen.FolgeAbo).ToString();
			// If there is no main document, ID 0 is passed instead of dereferencing null.
			string query = WaWi.Belege.Allgemein.BelegSuche.FolgeBelegeQuery( vertrag.HauptBeleg == null ? 0 : vertrag.HauptBeleg.ID, true, where );

			// The using block disposes the reader after the last row is read.
			using( var r = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx( query ) )
			{
				while( r.Read() )
				{
					DataRow drPositionen = tablePositionen.NewRow();
					drPositionen["VertragID"] = drVerträge[dc1];

					drPositionen[dc10] = r.GetString(  Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegNummer.ColumnName );
					drPositionen[dc11] = r.GetDateTime(Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateAusgang.ColumnName );
					drPositionen[dc12] = r.GetString(  Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpGesamtwert.ColumnName );

					tablePositionen.Rows.Add( drPositionen );
				}
			}

			ds.Tables.Add(tableVerträge);
			ds.Tables.Add(tablePositionen);

			// VertragID is the first column in both tables, so dc1.Ordinal (0) addresses the key
			// column in each. Passing true adds a unique constraint on the header and a foreign
			// key on the positions.
			ds.Relations.Add("VerträgeBelegeReferenz", tableVerträge.Columns[dc1.Ordinal], tablePositionen.Columns[dc1.Ordinal], true);

			// The parameter list is passed to Laden empty.
			var pars = new ArrayList();
			
			PreviewForm f = new PreviewForm();
            f.DataSet = ds;
			f.DatenbankAnmeldung = true;
			f.KomplettesDataSet  = true;
			f.Laden( ModulNummer.WaWiBelegeModul, FormularModul.Formular.Maske.Ansprechpartner, FormularModul.Formular.SubMaske.Allg, 0, null, -1, pars );
			// No reference to the form is kept after it is handed to the MDI parent.
			WindowsControlLibrary.Base.MdiHelper.AddChild(f);
		}
    }
}
