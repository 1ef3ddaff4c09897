/*
 * Imports not yet settled invoices and credit notes of the current calculation period for agent
 * commission settlement, and is meant to run on a separate import thread. The filter is built once
 * and used twice: first to count the documents, and in FiBu mode to warn about those not finally
 * booked, then to load them. After the user confirms, each document's commission positions are
 * loaded inside one database transaction and passed with the document row to bi.Belege_zuordnen.
 * The fields abbrechen and signal let Abbrechen stop or pause the loop, and importthreadaufruf
 * tells DoCheapGuiAccess which toolbar buttons to enable.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	public partial class VertreterFormular : ZephirBaseForm2
	{
		#region guicrationallycheapaccess
		/// <summary>
		/// When called off the UI thread, the method re-queues itself with BeginInvoke and returns
		/// at once. The value 1 enables cancel, 2 enables import again, and any other value leaves
		/// the buttons unchanged.
		/// </summary>
		private void DoCheapGuiAccess()
		{
			if (this.toolStripBase.InvokeRequired)
			{
				this.toolStripBase.BeginInvoke(new MethodInvoker(DoCheapGuiAccess));
			}
			else
			{
				if (importthreadaufruf == 1)
				{
					tsImportAbbrechen.Enabled = true;
					tsImport.Enabled = false;
				}
				else if (importthreadaufruf == 2)
				{
					tsImportAbbrechen.Enabled = false;
					tsImport.Enabled = true;
				}
			}
		}
		#endregion

		private void BelegeImportieren()
		{
			int belegID;
			string belegkurz = "";
			try
			{
				// Type number of credit notes, whose amounts are negated further down.
				int belegtypgutschrift = 7;
				int aktpos = 0;
				string felder = "BelegID, GeschaeftspartnerID, Belegnummer, fpGesamtwert, fpRohgewinn, BelegTyp, dateAusgang, dateLetzteZahlung";

				var einr = WaWiEinrichtung.GetEinrichtung();
				var quelle = einr.Abrechnungsquelle;

				// The shared FROM/WHERE text is reused by both queries, so the count and the
				// imported rows use the same filter.
				System.Text.StringBuilder innerer_query = new System.Text.StringBuilder(" FROM einkaufbeleg eb");
				if (quelle == Abrechnungsquelle.FiBu)
				{
					innerer_query.Append(",buchung b");
				}

				innerer_query.Append(" WHERE eb.bGeschuetzt=0");
				if (quelle == Abrechnungsquelle.FiBu)
				{
					innerer_query.Append(" AND b.urBelegID=eb.BelegID");
				}

				innerer_query.AppendFormat(" AND bVertreterAbgerechnet=0 AND BelegTyp IN({0},{1})", 536870917, belegtypgutschrift);
				// The Verkauf source filters on bGebucht, every other source on bVerbucht.
				innerer_query.AppendFormat(" AND {0}=1", quelle == Abrechnungsquelle.Verkauf ? "bGebucht" : "bVerbucht");

				if (einr.BezahlteBelegeImportieren)
				{
					innerer_query.Append(" AND bBezahlt=1");
				}

				var aktperiode = einr.AktBerechnungPeriode;
				DateTime enddatum;

				// The end date is the last day of the end month: month 4 gives the first of month
				// 5 minus one day, the 30th.
				var anfang = new DateTime(aktperiode.JahrEnde, aktperiode.MonatEnde, 1);
				anfang = anfang.AddMonths(1);
				enddatum = anfang.AddDays(-1);

				if (einr.BezahlteBelegeImportieren)
				{
					innerer_query.AppendFormat(" AND dateLetzteZahlung BETWEEN '{0}-{1}-01' AND '{2}'", aktperiode.JahrAnfang, aktperiode.MonatAnfang, enddatum.ToString("yyyy-MM-dd"));

				}
				else
				{
					// The time 23:59:59 is appended so that documents issued during the last day
					// still fall inside the range.
					innerer_query.AppendFormat(" AND dateAusgang BETWEEN '{0}-{1}-01 00:00:00' AND '{2}'", aktperiode.JahrAnfang, aktperiode.MonatAnfang, enddatum.ToString("yyyy-MM-dd") + " 23:59:59");
				}

				if (quelle == Abrechnungsquelle.FiBu)
				{
					innerer_query.Append(" AND b.eHerkunft IN (2,3)");
				}

				string select_from_part = "SELECT COUNT(*) AS Anzahl ";

				if (quelle == Abrechnungsquelle.FiBu)
				{
					select_from_part += " , b.eStapelKennzeichen AS SKZ ";
				}
				string group = "";
				if (quelle == Abrechnungsquelle.FiBu)
				{
					group = " GROUP BY b.eStapelKennzeichen ORDER BY 2";
				}

				// In FiBu mode there is one count row per eStapelKennzeichen; otherwise there is a
				// single total.
				zdt = new ZephirDataTable(dbConn, select_from_part + innerer_query.ToString() + group);

				if (quelle == Abrechnungsquelle.FiBu)
				{
					if (zdt.RowCount > 0)
					{
						int endgeb_anzahl = 0;
						int gesamt = 0;
						zdt.First();
						while (!zdt.EOF)
						{
							// The SKZ 1 count is the set that is imported, and all other counts
							// are summed as not finally booked. For example, SKZ 1 with 8 and SKZ
							// 2 with 2 shows "2 von 10".
							if (zdt.GetInt32("SKZ") == 1)
							{
								gesamt = zdt.GetInt32("Anzahl");
							}
							else
							{
								endgeb_anzahl += zdt.GetInt32("Anzahl");
							}
							zdt.Next();
						}
						if (endgeb_anzahl != 0)
						{
							MessageBox.Show(this, Sprachtools.Translate("{0} von {1} Belegen sind noch nicht endgültig verbucht.\rDie Ursache kann z.Bsp. ein noch offener Jahreswechsel sein.", endgeb_anzahl, gesamt + endgeb_anzahl), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
				}

				string stapvorschlags = "";
				if (quelle == Abrechnungsquelle.FiBu)
				{
					// This limits the FiBu import to SKZ 1, which matches the count read above.
					stapvorschlags = " AND b.eStapelKennzeichen=1";
				}

				zdt = new ZephirDataTable(dbConn, "SELECT " + felder + innerer_query.ToString() + stapvorschlags);

				DialogResult res;
				if (zdt.RowCount == 0)
				{
					// An empty result is reported by throwing, so the outer catch rolls back and
					// rethrows to the caller.
					throw new ApplicationException(Sprachtools.Translate("Keine zu importierende Belege vorhanden!"));
				}
				else if (zdt.RowCount == 1)
				{
					res = MessageBox.Show(this, Sprachtools.Translate("Es steht ein neuer Beleg für {0} zur Zuordnung bereit!\nMöchten Sie jetzt importieren?", einr.AktBerechnungPeriode.Name), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				}
				else
				{
					res = MessageBox.Show(this, Sprachtools.Translate("Es stehen {0} neue Belege für {1} zur Zuordnung bereit!\nMöchten Sie jetzt importieren?", zdt.RowCount, einr.AktBerechnungPeriode.Name), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				}
				// No is the default button, and any answer but Yes returns before a transaction is
				// opened.
				if (res != DialogResult.Yes)
				{
					return;
				}

				// The reset and every assignment share this transaction, which is committed only
				// after the whole loop finishes.
				User.Current.Datenbankverbindung.BeginTransaction();
				bi.Belege_zurücksetzen();
				stat = new VertreterControls.Statusdialog();
				stat.Show(this);
				stat.UpdateTextBox("Belege");
				stat.ProgressbarWerteSetzen(zdt.RowCount);

				zdt.First();
				while (!zdt.EOF)
				{
					try
					{
						// Returning here skips the commit, so the finally block rolls the
						// transaction back. WaitOne blocks while the signal is reset, which pauses
						// the import.
						if (abbrechen) return;
						signal.WaitOne();
						aktpos++;
						belegID = zdt.GetNullsafeInt("BelegID");
						belegkurz = BelegeToolkit.BelegTypKurzzeichen((BelegTyp)zdt.GetInt32("BelegTyp")) + zdt.GetString("Belegnummer");
						ZephirDataTable dtPos = new ZephirDataTable(dbConn, "SELECT a.BestellungArtikelPositionenID, a.BelegPosition, a.fpRohertrag, b.aBez1, b.aArtikelnummer, b.ArtikelID, a.fpGesamtpreis, b.ePositionsTyp, a.VertreterID1, a.VertreterID2, a.ProzentFuerVertreter2, b.KostenstelleID, kst.nummer AS Kst, b.ProjektID, p.Nummer AS Projekt FROM einkaufartikelpositionen a LEFT JOIN bestellungartikelpositionen b ON b.BestellungartikelpositionenID=a.BestellungartikelpositionenID LEFT JOIN kostenstelle kst ON b.KostenstelleID=kst.KostenstelleID LEFT JOIN projekte p ON b.ProjektID=p.ProjektID WHERE b.bProvision=1 AND a.BelegID=" + belegID);
						// Positions and header amounts of credit notes are negated in memory
						// before assignment.
						if (zdt.GetInt32("BelegTyp") == belegtypgutschrift)
						{
							while (!dtPos.EOF)
							{
								dtPos["fpGesamtpreis"] = Decimal.Negate(dtPos.GetDecimal("fpGesamtpreis"));
								dtPos["fpRohertrag"] = Decimal.Negate(dtPos.GetDecimal("fpRohertrag"));
								dtPos.Next();
							}
							zdt["fpGesamtwert"] = Decimal.Negate(zdt.GetDecimal("fpGesamtwert"));
							zdt["fpRohgewinn"] = Decimal.Negate(zdt.GetDecimal("fpRohgewinn"));
						}
						// The negation loop leaves the position cursor at EOF, so it is rewound
						// before assignment.
						dtPos.First();
						if (abbrechen) return;
						signal.WaitOne();
						// A false result sets abbrechen, and the next cancel check then returns
						// and the work is rolled back.
						if (!bi.Belege_zuordnen(dtPos, zdt.CurrentDataRow))
						{
							abbrechen = true;
						}
					}
					catch
					{
						// A failing document is counted and reported but does not stop the loop.
						exceptions++;
						stat.UpdateTextBox(belegkurz + " verursacht einen Fehler!");
					}
					stat.UpdateTextBox(aktpos + " (" + belegkurz + ") von " + zdt.RowCount);
					stat.Schritt();
					// This counter also advances for documents that raised an error.
					zugeordnet++;
					zdt.Next();
				}
				User.Current.Datenbankverbindung.Commit();
				stat.Close();
			}
			catch (Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
			finally
			{
				// This runs on every exit, including No, cancel and errors. It re-enables the
				// import button and rolls back a transaction left open by a return.
				importthreadaufruf = 2;
				DoCheapGuiAccess();
				if (User.Current.Datenbankverbindung.InTransaction)
				{
					User.Current.Datenbankverbindung.Rollback();
				}
			}
		}

		/// <summary>
		/// Join blocks the caller until the import thread has ended, so UpdateButtons runs only
		/// after the import is over.
		/// </summary>
		private void Abbrechen()
		{
			abbrechen = true;
			if(stat != null) stat.Close();
			if (importthread != null && importthread.IsAlive) 
			{
				// Waits for the import thread to reach a cancel check; the signal is set first so
				// a paused thread can get there.
				signal.Set();
				importthread.Join();
			}
			UpdateButtons();
		}

		private void cbAlle_CheckedChanged(object sender, EventArgs e)
		{
			this.Historie_Auflisten();
		}

		private void buBelege_Click(object sender, EventArgs e)
		{
			BelegeAnzeigen();
		}

		private void dateAustritt_ContentChanged(object sender, EventArgs e)
		{
			// The calculation date follows the exit date only during editing and not while the
			// form loads data.
			if (!editiermodus || isLoading) return;
			this.dateBerechnen.ZephirValue = this.dateAustritt.ZephirValue;
		}

		#region components
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer's components are released only on explicit disposal, not from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
