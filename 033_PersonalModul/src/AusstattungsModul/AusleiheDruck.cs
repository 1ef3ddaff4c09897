/*
 * Turns one loan (Ausleihe) into a single-row "Ausleihe" table inside a new DataSet and opens it
 * in a PreviewForm. Drucken copies the equipment fields, dates, remarks, the borrower's name and
 * number, and the remaining quantity into that row. It then gives the whole DataSet to the preview
 * and passes the preview to MdiHelper.AddChild.
 */
namespace AusstattungsModul {
	using WindowsControlLibrary.Base;
	using System;
	using System.Data;
	using System.Collections;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary;
	using FormularModul;

	public class AusleiheDruck {
		public void Drucken(Ausleihe ausleihe) {
			DataSet dataset = new DataSet();
			DataTable table = new DataTable("Ausleihe");

			DataColumn dcAusleiheID = table.Columns.Add("AusleiheID", typeof(Int32));
			DataColumn dcNummer = table.Columns.Add("Nummer", typeof(Int32));
			DataColumn dcBezeichnung = table.Columns.Add("Bezeichnung", typeof(String));
			DataColumn dcInventarnummer = table.Columns.Add("Inventarnummer", typeof(String));
			DataColumn dcSeriennummer = table.Columns.Add("Seriennummer", typeof(String));
			DataColumn dcAusgeliehenAm = table.Columns.Add("AusgeliehenAm", typeof(DateTime));
			DataColumn dcZurückgebenBis = table.Columns.Add("ZurückgebenBis", typeof(DateTime));
			DataColumn dcBemerkungen = table.Columns.Add("Bemerkungen", typeof(String));

			DataColumn dcPerson = table.Columns.Add("Person", typeof(String));
			DataColumn dcPersonalnummerBez = table.Columns.Add("PersonalnummerBez", typeof(String));
			DataColumn dcPersonalnummer = table.Columns.Add("Personalnummer", typeof(String));
			DataColumn dcMenge = table.Columns.Add("Menge", typeof(decimal));
			dataset.Tables.Add(table);
			DataRow row = table.NewRow();
			row[dcAusleiheID] = ausleihe.AusleiheID;
			row[dcNummer] = ausleihe.AusleiheID;
			row[dcBezeichnung] = ausleihe.Ausstattung.Bezeichnung;
			row[dcInventarnummer] = ausleihe.Ausstattung.Inventarnummer;
			row[dcSeriennummer] = ausleihe.Ausstattung.Seriennummer;
			// A null date is stored as DBNull so the column stays empty; otherwise only the date
			// part is kept and the time of day is dropped.
			row[dcAusgeliehenAm] = ausleihe.dateAusleihe == null ? DBNull.Value : (object)(ausleihe.dateAusleihe.Date);
			row[dcZurückgebenBis] = ausleihe.dateRückgabefrist == null ? DBNull.Value : (object)(ausleihe.dateRückgabefrist.Date);
			row[dcBemerkungen] = ausleihe.Bemerkungen;
			
			row[dcPerson] = ausleihe.Vorname + " " + ausleihe.Nachname;
			// This label and the number on the next line come from the same IsValidID check on
			// PersID. If it passes, the row gets "Personalnummer" with PersNummer; otherwise it
			// gets "Fremdarbeiternummer" with LeiharbNummer.
			row[dcPersonalnummerBez] = DatensatzToolkit.IsValidID(ausleihe.PersID) ? "Personalnummer" : "Fremdarbeiternummer";
			row[dcPersonalnummer] = DatensatzToolkit.IsValidID(ausleihe.PersID) ? ausleihe.PersNummer : ausleihe.LeiharbNummer;
			row[dcMenge] = ausleihe.Restmenge;

			// NewRow only creates a detached row with the table's columns, and the row is not part
			// of the table until this Add.
			table.Rows.Add(row);

			ArrayList selForm = new ArrayList();
			PreviewForm preview = new PreviewForm();
			preview.DataSet = dataset;
			preview.DatenbankAnmeldung = true;
			preview.KomplettesDataSet = true;
			preview.Laden(ModulNummer.PERSOBERFLAECHE, 2, 1, 0, selForm);
			MdiHelper.AddChild(preview);
		}
	}
}
