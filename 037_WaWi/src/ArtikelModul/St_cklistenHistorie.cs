/*
 * Prints the history rows of a Stückliste form. The overridden DatasetDrucken runs the given
 * query, copies each result row into a table made only of string columns and opens a print preview
 * on it. When more than 25 rows would be printed, it asks for confirmation first. Whether the
 * result has an aArtikelNummer column decides where the article number comes from and whether the
 * Stückliste position, prices and descriptions are filled. Both constructors pass the current user
 * and false to the base history form, and only the second passes a Stückliste.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using StücklistenModul;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Benutzerverwaltung;
using Stammdaten;
using LieferantenModul;
using FormularModul;

using System.Data;
using Belege;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul
{
	public class StücklistenHistorieFormular : ArtikelModul.HistorieFormular
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Passes null to the base form where the other constructor passes the Stückliste.
		/// </summary>
		public StücklistenHistorieFormular() : base(User.Current,null,null,false)
		{
			InitializeComponent();
		}
		public StücklistenHistorieFormular(Stückliste stklst) : base(User.Current,null,stklst,false)
		{
			InitializeComponent();
		}

		protected override void DatasetDrucken(string querry)
		{
			// Every column is typed as string, so dates and numbers are stored as text, with dates
			// in short date form.
			DataSet ds = new DataSet("DataSetEinkauf");
			DataTable tbähnlich = new DataTable("DataTableEinkauf");
			DataColumn dcIndex = tbähnlich.Columns.Add("Index", typeof(System.String));
			DataColumn dcDatum = tbähnlich.Columns.Add("Datum", typeof(System.String));
			DataColumn dcBelegNr1 = tbähnlich.Columns.Add("BelegNr1", typeof(System.String));
			DataColumn dcBelegNr2 = tbähnlich.Columns.Add("BelegNr2", typeof(System.String));
			DataColumn dcPosition = tbähnlich.Columns.Add("Position", typeof(System.String));
			DataColumn dcArtikelNr = tbähnlich.Columns.Add("ArtikelNr", typeof(System.String));
			DataColumn dcZeichnungsNr = tbähnlich.Columns.Add("ZeichnungsNr", typeof(System.String));
			DataColumn dcMenge = tbähnlich.Columns.Add("Menge", typeof(System.String));
			DataColumn dcEinheit = tbähnlich.Columns.Add("Einheit", typeof(System.String));
			DataColumn dcLieferantNr = tbähnlich.Columns.Add("LieferantNr", typeof(System.String));
			DataColumn dcName = tbähnlich.Columns.Add("Name", typeof(System.String));
			DataColumn dcGesamtpreis = tbähnlich.Columns.Add("Gesamtpreis", typeof(System.String));
			DataColumn dcEinzelpreis = tbähnlich.Columns.Add("Einzelpreis", typeof(System.String));
			DataColumn dcRabatt = tbähnlich.Columns.Add("Rabatt", typeof(System.String));
			DataColumn dcStlNr = tbähnlich.Columns.Add("StlNr", typeof(System.String));
			DataColumn dcAusAuZuUeberfuehren = tbähnlich.Columns.Add("AusAuZuUeberfuehren", typeof(System.String));
			DataColumn dcBruttoNetto = tbähnlich.Columns.Add("BruttoNetto", typeof(System.String));
			DataColumn dcStlPos = tbähnlich.Columns.Add("StlPos", typeof(System.String));
			DataColumn dcStlEinzelpreis = tbähnlich.Columns.Add("StlEinzelpreis", typeof(System.String));
			DataColumn dcStlGesamtpreis = tbähnlich.Columns.Add("StlGesamtpreis", typeof(System.String));
			DataColumn dcBezeichnung1 = tbähnlich.Columns.Add("Bezeichnung1", typeof(System.String));
			DataColumn dcBezeichnung2 = tbähnlich.Columns.Add("Bezeichnung2", typeof(System.String));
			ds.Tables.Add(tbähnlich);
			DataRow drow;
			// Running row number starting at 1, written to Index.
			int i = 0;
			// The reader is disposed when the using block ends, including on the early return
			// after the question.
			using(DataReaderEx rdEx = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(querry)) {
                // At 26 rows or more the user is asked; answering No returns before any row is
                // read, and no preview opens. At 25 rows or fewer no question appears.
                if(rdEx.Rows > 25 && MessageBox.Show(Sprachtools.Translate("Sie möchten " + rdEx.Rows + " Datensätze Drucken, dieser Vorgang dauert eventuell einige Minuten. \n\r Möchten sie dies dennoch tun?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
    			while(rdEx.Read()) 				{
					drow = tbähnlich.NewRow();
					i++;
					drow[dcIndex] = i.ToString();
					drow[dcDatum] = rdEx.GetDateTime("dateAusgang").ToShortDateString();
					drow[dcBelegNr1] = rdEx.GetNullsafeString("BelegNummer");
					drow[dcBelegNr2] = rdEx.GetNullsafeString("BelegNummer2");
					drow[dcPosition] = rdEx.GetNullsafeString("aBelegPositionsNummer");
                    // When the query has no aArtikelNummer column, TryGetOrdinal returns -1 and
                    // StlNummer is used as the article number.
                    if(rdEx.TryGetOrdinal("aArtikelNummer")==-1)
                        drow[dcArtikelNr] = rdEx.GetNullsafeString("StlNummer");
                    else
						drow[dcArtikelNr] = rdEx.GetNullsafeString("aArtikelNummer");
				    drow[dcZeichnungsNr] = rdEx.GetNullsafeString("aZeichnungsnummer");
					drow[dcMenge] = rdEx.GetNullsafeString("fpMenge");
					drow[dcEinheit] = rdEx.GetNullsafeString("aEKEinheit");
					drow[dcLieferantNr] = rdEx.GetNullsafeString("Kundennummer");
					drow[dcName] = rdEx.GetNullsafeString("aLieferantenBez");
					drow[dcGesamtpreis] = rdEx.GetNullsafeString("fpGesamtPreis");
					drow[dcEinzelpreis] = rdEx.GetNullsafeString("fpEinzelpreis");
					drow[dcRabatt] = rdEx.GetNullsafeString("fpRabatt");
					drow[dcStlNr] = rdEx.GetNullsafeString("StlNummer");
					drow[dcAusAuZuUeberfuehren] = rdEx.GetNullsafeString("Warenrest");
					// An ebruttonetto of 1 prints as Netto; any other value prints as Brutto.
					if(rdEx.GetNullsafeInt("ebruttonetto")==1)
						drow[dcBruttoNetto] = "Netto";
					else
						drow[dcBruttoNetto] = "Brutto";

					// Stückliste position, prices and descriptions are read only when the result
					// has aArtikelNummer; otherwise these cells are left unset.
					if(rdEx.TryGetOrdinal("aArtikelNummer")>-1) {
						drow[dcStlPos] = rdEx.GetNullsafeString("StlPos");
						drow[dcStlEinzelpreis] = rdEx.GetNullsafeString("StlEP");
						drow[dcStlGesamtpreis] = rdEx.GetNullsafeString("StlGP");
						drow[dcBezeichnung1] = rdEx.GetNullsafeString("aBez1");
						drow[dcBezeichnung2] = rdEx.GetNullsafeString("aBez2");
					}
					tbähnlich.Rows.Add(drow);
				}
			}
			if(ds!=null) {
				// The preview is shown modal to this form and disposed once it closes.
				using(PreviewForm vorschau = new PreviewForm(User.Current,4,4,17, 0, true, ds)) {
					vorschau.ShowDialog(this);
				}
			}
		}

		#region Vom Windows Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Frees the designer components only on explicit disposal, then lets the base form
			// release its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.tcFormular.SuspendLayout();
			this.tabEinkauf.SuspendLayout();
			this.tabVerkauf.SuspendLayout();
			this.SuspendLayout();
			// 
			// StücklistenHistorieFormular
			// 
			this.ClientSize = new System.Drawing.Size(984, 653);
			this.Name = "StücklistenHistorieFormular";
			this.tcFormular.ResumeLayout(false);
			this.tabEinkauf.ResumeLayout(false);
			this.tabVerkauf.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
