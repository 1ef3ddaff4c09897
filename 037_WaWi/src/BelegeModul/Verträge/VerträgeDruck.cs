/*
 * Builds an in-memory DataSet for printing one contract and shows it in a preview window. The
 * constructor fills one header row in the "Verträge" table from the contract, then runs a query
 * and adds one "Belege" row for each result. Both tables go into the DataSet and are joined by a
 * relation on VertragID. The DataSet is then handed to a PreviewForm, which loads a Faktura form
 * and is added as an MDI child.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

namespace BelegeModul.Verträge
{
	public class VerträgeDruck
	{
		/// <summary>
		/// Creating the object does all the work, so it needs the current user's database
		/// connection. Bearbeiter, PeriodenTyp and VorlageBeleg are read without null checks, so
		/// they must be set.
		/// </summary>
		public VerträgeDruck(Vertrag vertrag)
		{
			/*
			 * Vertrag
			 *    EL1  : Belege

			 */
			//Zieltabelle Übertragen aus Formskonfiguration
			System.Data.DataSet datensatz=new DataSet();
			
			DataTable VERTRÄGE = new DataTable("Verträge");
			DataTable BELEGE = new DataTable("Belege");
			
			// VertragID is 1 in the header row and in every document row; the relation below
			// links the two tables through this column.
			DataColumn VERTRÄGE_VertragID  = VERTRÄGE.Columns.Add("VertragID",typeof(int));
			
			// Verträge - Vertragsstamm
			DataColumn VERTRÄGE_VertragsNr = VERTRÄGE.Columns.Add("Nummer",typeof(string));
			DataColumn VERTRÄGE_Bezeichnung= VERTRÄGE.Columns.Add("Bezeichnung",typeof(string));
			DataColumn VERTRÄGE_Notizen = VERTRÄGE.Columns.Add("Notizen",typeof(string));
			DataColumn VERTRÄGE_Bearbeiter = VERTRÄGE.Columns.Add("Bearbeiter",typeof(string));
			DataColumn VERTRÄGE_StartDatum = VERTRÄGE.Columns.Add("StartDatum",typeof(DateTime));
			// EndeDatum and NächsterTermin are string columns, so they can hold placeholder texts
			// such as "<kein Ende>" and "<kein>" instead of a date.
			DataColumn VERTRÄGE_Endedatum = VERTRÄGE.Columns.Add("EndeDatum",typeof(string));
			DataColumn VERTRÄGE_KündbarAb = VERTRÄGE.Columns.Add("KündbarAb",typeof(DateTime));

			DataColumn VERTRÄGE_PeriodenAnfang = VERTRÄGE.Columns.Add("PeriodenAnfang",typeof(string));
			DataColumn VERTRÄGE_Periode= VERTRÄGE.Columns.Add("Periode",typeof(string));
			DataColumn VERTRÄGE_NächsterTermin= VERTRÄGE.Columns.Add("NächsterTermin",typeof(string));

			DataColumn VERTRÄGE_PartnerBez = VERTRÄGE.Columns.Add("GeschäftspartnerBez",typeof(string));
			DataColumn VERTRÄGE_PartnerNrBez = VERTRÄGE.Columns.Add("GeschäftspartnerNummerBez",typeof(string));
			DataColumn VERTRÄGE_PartnerName = VERTRÄGE.Columns.Add("Geschäftspartner",typeof(string));
			DataColumn VERTRÄGE_PartnerNr= VERTRÄGE.Columns.Add("GeschäftspartnerNummer",typeof(int));

			// eine Zeile in der Tabelle "Verträge"
			DataRow REIHE = VERTRÄGE.NewRow();

			REIHE[VERTRÄGE_VertragID] = 1;
			REIHE[VERTRÄGE_VertragsNr] = vertrag.Vertragsnummer;
			REIHE[VERTRÄGE_Bezeichnung] = vertrag.Bezeichnung;
			REIHE[VERTRÄGE_Notizen] = vertrag.Notizen;
			REIHE[VERTRÄGE_Bearbeiter] = vertrag.Bearbeiter.VollName;
			REIHE[VERTRÄGE_StartDatum]= vertrag.StartDatum;
			REIHE[VERTRÄGE_Endedatum] = (DatabaseLibrary.FenvitoDate.IsMaxDate(vertrag.EndeDatum)) ?"<kein Ende>":vertrag.EndeDatum.ToShortDateString();
			REIHE[VERTRÄGE_KündbarAb] = vertrag.KündbarAb;
			REIHE[VERTRÄGE_PeriodenAnfang] = ((vertrag.BelegeAmPeriodenanfangErstellen) ? "Belege am Periodenanfang erstellen" : "Belege am Periodenende erstellen");
			REIHE[VERTRÄGE_Periode] = vertrag.PeriodenDauer.ToString() + " "+ vertrag.PeriodenTyp.Bezeichnung;
			REIHE[VERTRÄGE_NächsterTermin] = 
			
			(vertrag.NächsterTermin != null) 
				? vertrag.NächsterTermin.Date.ToShortDateString() 
				: "<kein>";
							
			REIHE[VERTRÄGE_PartnerBez] = vertrag.VorlageBeleg.GeschäftspartnerBez;
			// Sales document types get the label "Kunden-Nr.", and every other target type gets
			// "Lieferanten-Nr.".
			REIHE[VERTRÄGE_PartnerNrBez] = (BelegTypen.IsVerkaufbeleg(vertrag.ZielBelegTyp)? "Kunden-Nr.": "Lieferanten-Nr.");
			REIHE[VERTRÄGE_PartnerName]= vertrag.VorlageBeleg.LieferantenBez;
			REIHE[VERTRÄGE_PartnerNr]=vertrag.VorlageBeleg.Lieferantennummer;

			VERTRÄGE.Rows.Add(REIHE);
			
			
			//EL1 Tabelle verknüpfen
			//Zeilen: AB's
			
			string query;
			
			BELEGE.Columns.Add("VertragID",typeof(int));
			DataColumn BELEGE_Nummer = BELEGE.Columns.Add("BelegNummer",typeof(long));
			DataColumn BELEGE_AusgangsDatum = BELEGE.Columns.Add("BelegDatum",typeof(DateTime));
			DataColumn BELEGE_Betrag = BELEGE.Columns.Add("Betrag",typeof(decimal));

			//Where
			query= Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegTyp.ColumnName+"="+((uint)BelegTypen.Auftragsbestätigung);
			query = BelegSuche.FolgeBelegeQuery(vertrag.HauptBeleg==null?0:vertrag.HauptBeleg.ID,true,query);

			using (DatabaseLibrary.IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{

				while (reader.Read())
				{
					REIHE = BELEGE.NewRow();
					REIHE["VertragID"] = 1;

					// The reader returns strings here, and the DataRow converts them to the long,
					// DateTime and decimal column types. A value that cannot be converted throws
					// out of the constructor.
					REIHE[BELEGE_Nummer] = reader.GetString(Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegNummer.ColumnName);
					REIHE[BELEGE_AusgangsDatum] = reader.GetString(Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateAusgang.ColumnName);
					REIHE[BELEGE_Betrag] = reader.GetString(Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpGesamtwert.ColumnName);

					BELEGE.Rows.Add(REIHE);
				}
			}
			
			datensatz.Tables.Add(VERTRÄGE);
			datensatz.Tables.Add(BELEGE);
			
			// The tables must already be in the DataSet for this to work. The child column is
			// found by VERTRÄGE_VertragID.Ordinal because VertragID is column 0 in both tables.
			// Passing true creates constraints, so every document row's VertragID must equal the
			// header's 1.
			datensatz.Relations.Add("VerträgeBelegeReferenz", VERTRÄGE.Columns[VERTRÄGE_VertragID.Ordinal], BELEGE.Columns[VERTRÄGE_VertragID.Ordinal], true);
			//Preview-Module öffnen
			ArrayList aliase = new System.Collections.ArrayList();
			PreviewForm cPreViewForm;
			cPreViewForm = new PreviewForm();
			cPreViewForm.DataSet= datensatz;
			cPreViewForm.DatenbankAnmeldung = true; //Datenbankanmeldung ausführen (ist eine fremde DB);
			cPreViewForm.KomplettesDataSet= true;//Das Dataset enthält die vollen Datenmengen, somit muss nach unten gefiltert werden;
			cPreViewForm.Laden(ModulNummer.Einkauf, (int) Formulare.Faktura, (int) subFormulareFakturaRechnung.Normal,0,aliase);
			MdiHelper.AddChild(cPreViewForm);
			
		}
	}
}
