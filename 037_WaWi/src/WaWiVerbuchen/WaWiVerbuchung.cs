/*
 * Closes accounting documents (sets their Abgeschlossen flag) one at a time or for a whole period,
 * reopens them, records payments on invoice documents, and builds the SQL that selects the
 * candidate documents. Each single-document operation wraps QueryEditmode, the change and Save in
 * a database transaction on the user's connection, rolling back on any exception. The bulk methods
 * build a period range, count the matching documents, open a reader into the shared rd field and
 * set the verbuchen flag. They then show a ProgressDialog whose StartThread handler walks rd and
 * calls Verbuchen or ResetVerbucht for each row. The count and errorCount fields carry results
 * between the bulk methods and that handler.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data.SqlClient;

using Microsoft.Office.Interop.Word;

using Betriebskalender;



using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Benutzerverwaltung;

using BelegeModul;


using ProjektModul;

using Textmodul;




using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;


using WindowsControlLibrary.Globalization;

using Logistik;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WaWi.Rechnungsbücher;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Misc;


namespace WaWiVerbuchen
{
	public class WaWiVerbuchung
	{		
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;

		/// <summary>
		/// Reader opened by the bulk methods and consumed by AlleVerbuchenStarten; it is only valid
		/// while the using block around ShowDialog is open.
		/// </summary>
		private IDataReaderEx rd;
		/// <summary>
		/// Chooses the handler's action: true closes each document, false reopens it.
		/// </summary>
		private bool verbuchen;
		/// <summary>
		/// Number of distinct document IDs the bulk query returns, used as the progress maximum.
		/// </summary>
		private int count;
		/// <summary>
		/// Number of documents whose single operation threw during the last bulk run.
		/// </summary>
		private int errorCount;

		public WaWiAuswertungsPeriode Periode;
				
		public WaWiVerbuchung(Benutzerverwaltung.User user, WaWiAuswertungsPeriode periode)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			this.Periode = periode;
		}

		/// <summary>
		/// Aus der WaWi-Einrichtung (mit dem Token der Maske): die Belege sperrt jeder Schritt einzeln über
		/// ihr QueryEditmode.
		/// </summary>
		public WaWiVerbuchung(Benutzerverwaltung.User user, WaWiAuswertungsPeriode periode, WindowsControlLibrary.Base.Helper.Token token)
			: this(user, periode)
		{
		}

		public void Verbuchen(IBeleg beleg)
		{
			try
			{
				// The transaction is opened before QueryEditmode, so a failure to get edit mode
				// also rolls back.
				this.dbConn.BeginTransaction();

				beleg.QueryEditmode();

				// An already closed document raises instead of being saved again; in a bulk run
				// this counts as one error.
				if(beleg.Abgeschlossen)
					throw new ApplicationException(Sprachtools.Translate("Der Beleg {0} wurde bereits abgeschlossen.",beleg.BelegNummer));

				beleg.Abgeschlossen = true;
				
				beleg.Save();

				this.dbConn.Commit();
			}
			catch(Exception)
			{
				this.dbConn.Rollback();

				throw;
			}
			finally
			{
				// Edit mode is left in every case, including after a rollback.
				beleg.LeaveEditmode();
			}
		}
		
		public void ResetVerbucht(IBeleg beleg)
		{	
			try
			{
				this.dbConn.BeginTransaction();

				beleg.QueryEditmode();

				// When the condition is false nothing is saved, the empty transaction is committed
				// and no exception is raised, so a bulk reset counts such a document as done.
				if(beleg.Abgeschlossen&&(!beleg.Verbucht)) //Ein Beleg darf nur mit dieser Methode freigegeben werden wenn er nur abgeschlossen ist und nicht verbucht wurde
				{
					beleg.Abgeschlossen = false;

					beleg.Save();
				}
				
				this.dbConn.Commit();
			}
			catch
			{
				this.dbConn.Rollback();

				throw;
			}
			finally
			{
				beleg.LeaveEditmode();
			}
		}

		public void AlleVerbuchen(VerbuchungsTyp typ)
		{
			// The period must exist and pass PeriodeOK before any date is built.
			if(this.Periode==null||(!this.Periode.PeriodeOK()))
				throw new ApplicationException(Sprachtools.Translate("Es wurde keine oder eine falsche Periode zum Buchen ausgewählt."));

			try
            {
                // The range covers whole months: from day 1 of the start month to the last day of
                // the end month, e.g. an end month with 30 days gives the 30th as bis.
                ZephirDate von = new ZephirDate(new DateTime(Periode.JahrAnfang, Periode.MonatAnfang, 1));
                ZephirDate bis = new ZephirDate(new DateTime(Periode.JahrEnde, Periode.MonatEnde, DateTime.DaysInMonth(Periode.JahrEnde, Periode.MonatEnde)));

			    // true restricts the query to rows with bGebucht=0.
			    string sqlStatement = VerbuchungsBelegeSuchen(typ, von, bis, true);
                // Wraps the selection query and counts distinct belegID values, so the progress
                // maximum matches the number of documents.
                this.count = int.Parse(this.dbConn.gettext("SELECT COUNT(DISTINCT c.belegID) FROM (" + sqlStatement + ") AS c"));

			    // With nothing to close, the method raises before opening a reader or dialog.
			    if (this.count == 0)
			        throw new ApplicationException(Sprachtools.Translate("Es existieren keine zu buchenden {0} im Auswertungszeitraum {1}.",
			                                                             typ == null ? "Belege" : typ.Bezeichnung, Periode.Bezeichnung));

			    this.verbuchen = true;
				this.errorCount = 0;

			    // The reader is disposed once ShowDialog returns, after the handler has read it to
			    // the end or stopped.
			    using (this.rd = this.dbConn.getResultReaderEx(sqlStatement))
			    {
			        ProgressDialog pd = new ProgressDialog();
			        pd.Text = (typ == null ? "Belege " : typ.Bezeichnung) + " werden abgeschlossen...";
			        pd.StartThread += AlleVerbuchenStarten;
			        pd.ShowCancelButton = true;
			        pd.ShowDialog();
			    }

			    // Errors from single documents are collected during the run and reported together
			    // only after the dialog has closed.
			    if (this.errorCount > 0)
					throw new ApplicationException(Sprachtools.Translate("{0} Beleg(e) konnte(n) nicht abgeschlossen werden.\n\nBitte wiederholen Sie diesen Vorgang und stellen Sie dabei sicher dass die zu abschließenden Belege nicht bearbeitet werden.",this.errorCount));											
			}
            catch
			{
				throw;
			}
		}


		public void ResetAlleVerbucht(VerbuchungsTyp typ)
		{
			if(this.Periode==null||(!this.Periode.PeriodeOK()))
				throw new ApplicationException(Sprachtools.Translate("Es wurde keine oder eine falsche Periode zum Abschließen ausgewählt."));

			try
			{
                ZephirDate von = new ZephirDate(new DateTime(Periode.JahrAnfang, Periode.MonatAnfang, 1));
                ZephirDate bis = new ZephirDate(new DateTime(Periode.JahrEnde, Periode.MonatEnde, DateTime.DaysInMonth(Periode.JahrEnde, Periode.MonatEnde)));

                // false leaves out the bGebucht filter, so documents in every state of the period
                // are selected for reopening.
                string sqlStatement = VerbuchungsBelegeSuchen(typ, von, bis, false);
                count = int.Parse(this.dbConn.gettext("SELECT COUNT(DISTINCT c.belegID) FROM (" + sqlStatement + ") AS c"));
				
				if(this.count==0)
					throw new ApplicationException(Sprachtools.Translate("Es existieren keine {0} im Auswertungszeitraum {1}.",typ == null ? "Belege" : typ.Bezeichnung,Periode.Bezeichnung));

				this.verbuchen = false;
				this.errorCount = 0;
				
                using (this.rd = this.dbConn.getResultReaderEx(sqlStatement))
			    {
			        ProgressDialog pd = new ProgressDialog();
			        pd.Text = (typ == null ? "Belege " : typ.Bezeichnung) + " werden abgeschlossen...";
			        pd.StartThread += AlleVerbuchenStarten;
			        pd.ShowCancelButton = true;
			        pd.ShowDialog();
			    }

			    if (errorCount > 0)
					throw new ApplicationException(Sprachtools.Translate("Das Abschließen von {0} Belege(n) konnte nicht aufgehoben werden.\n\nBitte wiederholen Sie diesen Vorgang und stellen Sie dabei sicher dass die zu abschießenden Belege nicht bearbeitet werden.",errorCount));											
			}
            catch
			{
				throw;
			}
		}

		/// <summary>
		/// Runs as the dialog's StartThread handler and relies on rd, count and verbuchen being set
		/// beforehand by AlleVerbuchen or ResetAlleVerbucht.
		/// </summary>
		private void AlleVerbuchenStarten(object sender, ProgressDialogStartEvent pdse)
		{		
			try
			{
				// The timer stays disabled for the whole run and is enabled again in finally.
				TimerThreadManager.DisableTimer();
			
				pdse.IProgressDialog.SetMaximum(this.count);
				pdse.IProgressDialog.SetMinimum(0);
				pdse.IProgressDialog.SetStep(1);
				
				// idx counts only successful documents; it and the progress step advance only when
				// the operation did not throw.
				int idx = 1;

				while(this.rd.Read())
				{					
					// The abort check is outside the inner try, so cancelling ends the whole loop
					// instead of being counted as an error.
					if(pdse.IProgressDialog.Aborted)				
						throw new ApplicationException(Sprachtools.Translate("Das Abschließen wurde vom Benutzer abgebrochen."));
					
					try
					{
						if(this.verbuchen)
							Verbuchen(WaWi.Belege.Base.BelegController.BelegLaden(this.rd.GetInt32("belegID")));
						else
							ResetVerbucht(WaWi.Belege.Base.BelegController.BelegLaden(this.rd.GetInt32("belegID")));
						
						pdse.IProgressDialog.SetText(idx+" von "+this.count+" abgeschlossen");
				
						pdse.IProgressDialog.PerformStep();	
				
						idx++;
					}
					catch(Exception) //Evtl. wurde der Beleg bereits bearbeitet oder gelöscht
					{
						this.errorCount++;
					}				
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				// Closing here ends the modal wait in the caller, whether the loop finished, was
				// aborted or failed.
				pdse.IProgressDialog.CloseDialog(false);
				TimerThreadManager.EnableTimer();
			}		
		}

		public bool AlleVerbucht(VerbuchungsTyp typ)
		{
			// A missing period is reported as fully booked.
			if(this.Periode==null)
				return true;
		
			ZephirDate von;
			ZephirDate bis;

			try
			{
                // Unlike the bulk methods, PeriodeOK is not checked; if the year and month values
                // cannot form a DateTime, the catch below returns true.
                von = new ZephirDate(new DateTime(Periode.JahrAnfang, Periode.MonatAnfang, 1));
                bis = new ZephirDate(new DateTime(Periode.JahrEnde, Periode.MonatEnde, DateTime.DaysInMonth(Periode.JahrEnde, Periode.MonatEnde)));
			}
            catch(Exception)
			{
				return true;
			}

			string sqlStatement = VerbuchungsBelegeSuchen(typ, von, bis, true);

            int count = int.Parse(this.dbConn.gettext("SELECT COUNT(DISTINCT c.belegID) FROM (" + sqlStatement + ") AS c"));

			// True when no document of the type in the period still has bGebucht=0.
			return count == 0;		
		}
		

		public void AlsBezahltVerbuchen(IBeleg beleg, decimal betrag, DateTime letzteZahlung)
		{
			// Documents that are not invoice documents are ignored without an error.
			if(!BelegTypen.IsRechnungsbeleg(beleg.BelegTyp))
				return;

			try
			{
				this.dbConn.BeginTransaction();

				beleg.QueryEditmode();

				// The payment adds to the amount already paid, so repeated calls accumulate
				// partial payments.
				beleg.BereitsBezahlt += betrag;
				beleg.LetzteZahlung = (ZephirDate)letzteZahlung;

                // Pro forma documents compare against ProformarechnungBetrag; all others compare
                // against Gesamtwert plus SteuerBetrag, e.g. 100 + 19 with 50 already paid and a
                // new payment of 69 gives 119 >= 119, so Bezahlt becomes true.
                if (beleg.BelegTyp == BelegTyp.CO_AR_PROFORMA || beleg.BelegTyp == BelegTyp.CO_AP_PROFORMA)
                    beleg.Bezahlt = beleg.BereitsBezahlt >= beleg.ProformarechnungBetrag;
                else
                {
                    beleg.Bezahlt = beleg.BereitsBezahlt >= beleg.Gesamtwert + beleg.SteuerBetrag;
                }

			    beleg.Save();

				this.dbConn.Commit();
			}
			catch(Exception)
			{
				this.dbConn.Rollback();
				
				throw;
			}
			finally
			{
				beleg.LeaveEditmode();
			}
		}

	    /// <summary>
	    /// Without dates and without the booked filter, the query returns every document of the
	    /// type.
	    /// </summary>
	    public static string VerbuchungsBelegeSuchen(VerbuchungsTyp typ)
	    {
	        return VerbuchungsBelegeSuchen(typ, null, null, false);
	    }

        public static string VerbuchungsBelegeSuchen(VerbuchungsTyp typ, ZephirDate von, ZephirDate bis, bool nurNichtVerbucht)
	    {
	        string sqlStatement = @"SELECT 
					e.belegNummer,e.belegTyp,e.dateAusgang,e.kundenNummer,k.aFirm1,e.fpGesamtwert,
					e.bGebucht,e.bBezahlt,e.dateLetzteZahlung,e.eZahlungsart,e.fpBezahlt,e.fpSteuerBetrag,e.belegID,e.bWareErhalten,e.bRechnungErhalten
					FROM einkaufbeleg e
					JOIN kunden k ON k.kundenID = e.geschaeftspartnerID WHERE ";

	        // Incoming and outgoing invoices each include their invoice, pro forma and credit
	        // types; VKAuftrag selects only sales orders, and a null type selects all seven types.
	        if (typ == VerbuchungsTyp.REEingang)
                sqlStatement += "(BelegTyp=" + (int)BelegTyp.CO_AP_INVOICE + " OR BelegTyp=" + (int)BelegTyp.CO_AP_PROFORMA + " OR BelegTyp=" + (int)BelegTyp.CO_AP_CREDIT + ")";
	        else if (typ == VerbuchungsTyp.REAusgang)
                sqlStatement += "(BelegTyp=" + (int)BelegTyp.CO_AR_INVOICE + " OR BelegTyp=" + (int)BelegTyp.CO_AR_PROFORMA + " OR BelegTyp=" + (int)BelegTyp.CO_AR_CREDIT + ")";
	        else if (typ == VerbuchungsTyp.VKAuftrag)
	            sqlStatement += "BelegTyp=" + (int)BelegTyp.CO_AR_ORDER;
			else if(typ == null)
			{
                sqlStatement += "(BelegTyp=" + (int)BelegTyp.CO_AP_INVOICE + " OR BelegTyp=" + (int)BelegTyp.CO_AP_PROFORMA + " OR BelegTyp=" + (int)BelegTyp.CO_AR_INVOICE + " OR BelegTyp=" + (int)BelegTyp.CO_AR_PROFORMA + " OR BelegTyp=" + (int)BelegTyp.CO_AR_ORDER + " OR BelegTyp=" + (int)BelegTyp.CO_AR_CREDIT + " OR BelegTyp=" + (int)BelegTyp.CO_AP_CREDIT + ")";
			}

            // Both date bounds are inclusive and compare against e.dateAusgang.
            if(von!=null)
                sqlStatement += " AND e.dateAusgang >= '" + DB_Connection.DateToDBString(von.Date) + "'";

            if(bis!=null)
                sqlStatement += " AND e.dateAusgang <= '" + DB_Connection.DateToDBString(bis.Date) + "'";

			if(nurNichtVerbucht)
				sqlStatement += " AND e.bGebucht=0";

			return sqlStatement;
	    }
	}	
}
