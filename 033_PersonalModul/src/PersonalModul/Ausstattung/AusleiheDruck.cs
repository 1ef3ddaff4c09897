/*
 * Prints a loan certificate: Drucken turns one Ausleihe and its parent Ausstattung into a
 * single-row table named "Ausleihe" inside a DataSet, hands that set to a PreviewForm loaded with
 * the Ausleihbescheinigung master mask, and opens the preview as an MDI child. The loan's
 * Ausstattung must be set, since three columns read from it.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using FormularModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace PersonalModul.Ausstattung
{
	public class AusleiheDruck {
		public void Drucken(Ausleihe Ausleihe) {
			DataSet dsErgebnis = new DataSet();

			DataTable datTableExt = new DataTable("Ausleihe");

			DataColumn clAusleiheID= datTableExt.Columns.Add("AusleiheID", typeof(int));
			DataColumn clNummer = datTableExt.Columns.Add("Nummer", typeof(int));
			DataColumn clBezeichnung = datTableExt.Columns.Add("Bezeichnung", typeof(string));
			DataColumn clInventarnummer = datTableExt.Columns.Add("Inventarnummer", typeof(string));
			DataColumn clSeriennummer = datTableExt.Columns.Add("Seriennummer", typeof(string));
			DataColumn clAusgeliehenAm = datTableExt.Columns.Add("AusgeliehenAm",typeof(DateTime));
			DataColumn clZurueckgebenBis= datTableExt.Columns.Add("ZurückgebenBis", typeof(DateTime));
			DataColumn clBemerkungen= datTableExt.Columns.Add("Bemerkungen", typeof(string));
			DataColumn clPerson= datTableExt.Columns.Add("Person", typeof(string));
			DataColumn clPersonalnummerBez= datTableExt.Columns.Add("PersonalnummerBez", typeof(string));
			DataColumn clPersonalnummer= datTableExt.Columns.Add("Personalnummer", typeof(string));
			DataColumn clMenge = datTableExt.Columns.Add("Menge", typeof(decimal));
			
			dsErgebnis.Tables.Add(datTableExt);
			DataRow				ExtRow = datTableExt.NewRow();

			ExtRow[clAusleiheID]		= Ausleihe.AusleiheID;
			// Nummer repeats the loan ID; the row carries no separate loan number.
			ExtRow[clNummer]			= Ausleihe.AusleiheID;
			ExtRow[clBezeichnung]		= Ausleihe.Ausstattung.Bezeichnung;
			ExtRow[clInventarnummer]	= Ausleihe.Ausstattung.Inventarnummer;
			ExtRow[clSeriennummer]		= Ausleihe.Ausstattung.Seriennummer;
			// A null ZephirDate becomes DBNull, so the DateTime column stays empty; otherwise its
			// Date value is stored.
			ExtRow[clAusgeliehenAm]		= Ausleihe.dateAusleihe==null? System.DBNull.Value:(object)Ausleihe.dateAusleihe.Date;
			ExtRow[clZurueckgebenBis]	= Ausleihe.dateRückgabefrist==null? System.DBNull.Value:(object)Ausleihe.dateRückgabefrist.Date;
			ExtRow[clBemerkungen]		= Ausleihe.Bemerkungen;
			ExtRow[clPerson]			= Ausleihe.Vorname+" "+Ausleihe.Nachname;
			// Label and number follow the same IsValidID check on PersID: when it passes, the row
			// reads "Personalnummer" with PersNummer, otherwise "Fremdarbeiternummer" with
			// LeiharbNummer.
			ExtRow[clPersonalnummerBez]	= DatensatzToolkit.IsValidID(Ausleihe.PersID)? "Personalnummer": "Fremdarbeiternummer";
			ExtRow[clPersonalnummer]	= DatensatzToolkit.IsValidID(Ausleihe.PersID)? Ausleihe.PersNummer: Ausleihe.LeiharbNummer;
			// The printed quantity is Restmenge, the amount the parent's Lagermenge counts as lent
			// out, not Gesamtmenge.
			ExtRow[clMenge]				= Ausleihe.Restmenge;            
			datTableExt.Rows.Add(ExtRow);
			ArrayList liste=new ArrayList();
			PreviewForm vorschau = new PreviewForm();

			vorschau.DataSet = dsErgebnis;
			vorschau.DatenbankAnmeldung=true;
			vorschau.KomplettesDataSet = true;
			// The preview works from the prepared DataSet, and Laden gets an empty list.
			vorschau.Laden(ModulNummer.PersonalModul, Formular.Maske.Ausleihbescheinigung, Formular.SubMaske.Master, 0, null, -1, liste);
			MdiHelper.AddChild(vorschau);
		}
	}
}
