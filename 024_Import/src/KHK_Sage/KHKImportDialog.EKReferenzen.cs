/*
 * Imports purchase-document references from the KHKEK tables into the application's purchase
 * documents, plus two button-driven runs for the article and bill-of-materials imports.
 * EK_Referenz_Abarbeiter reads reference rows that link a target position to a predecessor
 * position. It resolves both through two ID maps stored as XML files on the desktop, then creates
 * follow-up article positions, creating goods-receipt or return documents where needed. The maps
 * live in the shared fields dsBelege/dtBelege and dsBelegPos/dtBelegPos. Load_DS_Belege and
 * Create_DS_BelegPos must fill them before any row is processed. The position map is written back
 * to its file when the run ends.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WacFi = WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;
using FiBu = FiBuModul;
using Pers = PersonalModul;
using Projekt = ProjektModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using Font = System.Drawing.Font;

using System.Linq;
#endregion

namespace Import.KHK_Sage
{
	public partial class KHKImportDialog : System.Windows.Forms.Form
	{
		Dictionary<int, int> artikelGruppenKHK = new Dictionary<int,int>();
		#region private GlobalStuff-Member

		Dictionary<int, int> dictLagerplatzIDs = new Dictionary<int, int>();
		Dictionary<int, string> dictLagerplätze = new Dictionary<int, string>();
		Dictionary<string, int> dictZahlungsKondKHK = new Dictionary<string, int>();
		Dictionary<string, WaWi.Geschäftspartner.Geschäftspartner> dictGP = new Dictionary<string, WaWi.Geschäftspartner.Geschäftspartner>();
		Dictionary<int, FiBu.Zahlungsbedingungen.Zahlungsbedingung> dictZahlungsKond = new Dictionary<int, FiBu.Zahlungsbedingungen.Zahlungsbedingung>();
		Dictionary<short, FiBu.Steuerschlüssel.Steuerschlüssel> dictSteuerschlüssel = new Dictionary<short, FiBu.Steuerschlüssel.Steuerschlüssel>();

		/// <summary>
		/// Read once, when the dialog is constructed, not on each import.
		/// </summary>
		FiBu.FiBuEinrichtung.FiBuParameter fibuParam = FiBu.FiBuEinrichtung.FiBuParameter.GetFibuParameter( );

		int dummyKHKBelegID = -1;
		int dummyKHKBelegPosID = -1;
		ZSortedList<int> slOffeneBelegPos = new ZSortedList<int>();
		Dictionary<int, string> dictOffeneBelege = new Dictionary<int, string>();

		#endregion
		/// <summary>
		/// Controls are translated only after InitializeComponent has created them.
		/// </summary>
		public KHKImportDialog()
		{
			InitializeComponent();
			Sprachtools.ControlÜbersetzen(this);
		}

		/// <summary>
		/// Chaining to this() keeps the translation step; dbConn is the connection every query in
		/// this dialog uses.
		/// </summary>
		public KHKImportDialog(DB_Connection DbConn)
			: this()
		{
			dbConn = DbConn;
		}

        private void KHKImportDialog_Load(object sender, EventArgs e)
        {
			tbAnmeldung.Text = Import.Properties.Settings.Default["hemaConnectionString"].ToString();
		}
		/// <summary>
		/// Reads lagerort once, then creates each of the three named stores only when no row has
		/// that aBez. Because the table is read before any save, the checks reflect the state
		/// before this call. Each new store goes through QueryEditmode, Save and LeaveEditmode in
		/// that order.
		/// </summary>
		void LagerMaker()
		{
			DatabaseLibrary.ZephirDataTable dt;
			WaWi.Artikel.Lagerverwaltung.Lager lag;

			dt = new DatabaseLibrary.ZephirDataTable(dbConn, @"SELECT * FROM lagerort");

			if (!dt.Locate("aBez", "Spritzerei"))
			{
				lag = new WaWi.Artikel.Lagerverwaltung.Lager();
				lag.QueryEditmode();
				lag.Bezeichnung = "Spritzerei";
				lag.Nummer = "S";
				lag.Save();
				lag.LeaveEditmode();
			}
			if (!dt.Locate("aBez", "Werkzeug"))
			{
				lag = new WaWi.Artikel.Lagerverwaltung.Lager();
				lag.QueryEditmode();
				lag.Bezeichnung = "Werkzeug";
				lag.Nummer = "W";
				lag.Save();
				lag.LeaveEditmode();
			}
			if (!dt.Locate("aBez", "Dosimetrie"))
			{
				lag = new WaWi.Artikel.Lagerverwaltung.Lager();
				lag.QueryEditmode();
				lag.Bezeichnung = "Dosimetrie";
				lag.Nummer = "D";
				lag.Save();
				lag.LeaveEditmode();
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Button2 makes "No" the default, so pressing Enter does not start the import.
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Artikel-Import starten"), "", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				ww = new WarteWin(Sprachtools.Translate("Artikel-Import..."));
				ww.progressBar1.Maximum = 3960;
				ww.progressBar1.Step = 1;
				try
				{
					// Discounts and stock movements are emptied first, so a repeated run starts
					// from empty tables.
					dbConn.nonquery("DELETE FROM rabatte");
					dbConn.nonquery("DELETE FROM lagerbewegung");

					ww.Show();
					// Paired with EndCacheEvents in the finally block, so cached events are
					// released even when an import step throws.
					ZephirEvents.BeginCacheEvents();

					// Stores are created before the article and stock imports, which can then
					// refer to them.
					LagerMaker();
					 
					Do_Artikel_Import();
					LagerBestand_Import();

					// Handles variants that ended up with more than one storage-place row; column
					// 1 of each result row is VariantenID.
					ZephirDataTable dtVarLag = new ZephirDataTable(dbConn, @"SELECT COUNT(*) AS Cnt,VariantenID
 FROM lagervariante
 GROUP BY VariantenID
 HAVING Cnt>1");
					dtVarLag.First();
					while (!dtVarLag.EOF)
					{
						// Picks the place with the largest absolute stock as the default. For
						// places A (0), B (-5) and C (3), B wins because 5 > 3. Row A is then
						// deleted, while C stays because its stock is not zero.
						string lagID = dbConn.getScalar(@"SELECT LagerplatzID FROM lagervariante WHERE VariantenID=" + dtVarLag.GetString(1) + " ORDER BY ABS(fpBestand) DESC").ToString();
						dbConn.nonquery("UPDATE varianten SET DefaultLagerplatzID=" + lagID + " WHERE VariantenID=" + dtVarLag.GetString(1));
						dbConn.nonquery("DELETE FROM lagervariante WHERE fpBestand=0 AND VariantenID=" + dtVarLag.GetString(1) + " AND LagerplatzID<>" + lagID);
						dtVarLag.Next();
					}
				}
				finally
				{
					ww.Close();
					ww = null;
					ZephirEvents.EndCacheEvents(this);
				}
			}
		}
		private void button6_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Stücklisten-Import starten"), "", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Same pattern as the article import, but without a fixed progress maximum, and it
				// uses the current user's connection instead of dbConn.
				ww = new WarteWin(Sprachtools.Translate("Artikelstücklisten-Import..."));
				ww.progressBar1.Step = 1;
				try
				{
					ww.Show();
					ZephirEvents.BeginCacheEvents();

					Create_ArtikelStücklisten(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung);
				}
				finally
				{
					ww.Close();
					ww = null;
					ZephirEvents.EndCacheEvents(this);
				}
			}
		}

        #region EK-Referenz-Import
		// Referenzauftragspositionen holen
		private bool EK_Referenz_Abarbeiter(string VorbelegTyp, string ZielbelegTyp, bool Ref2, bool Ref3, int VorgangID)
		{
			#region Belege holen + DataTable initialisieren
			// Cleared so Load_DS_Belege always reads the document map fresh from its file. The
			// method returns false only when that load fails; it returns true otherwise, including
			// when there are no reference rows.
			dsBelege = null;
			dtBelege = null;
			if (!Load_DS_Belege(true))
			{
				return false;
			}
			#endregion
			string fn = null;

			try
			{
				// These static flags let follow-up positions accept zero quantities and ignore
				// proforma quantities during this run. The outer finally resets them, so they do
				// not outlast the method.
				WaWi.Belege.Base.FolgeArtikelPosition.Only4Import_0_Menge_zulassen = true;
				WaWi.Belege.Base.FolgeArtikelPosition.Only4Import_Ignore_ProformaMenge = true;
				Create_DS_Artikel();
				Create_DS_LfArtikel();
				// Returns the file path whenever it does not throw; a non-null fn makes the
				// finally block write the position map back.
				fn = Create_DS_BelegPos(true);
					
				#region 1. select Auftragspos
				// Each reference row is joined to its target document (bg) and to the document of
				// the referenced position (bg1). Only the first six columns are read, by index;
				// the trailing bpr.* columns are not used.
				string cmdText =
(@"SELECT 
bpr.BelPosID,bpr.Referenz1,bpr.BelID,bg1.BelID,
bg.Belegkennzeichen,bg1.Belegkennzeichen as VorBelegKnz,bpr.*
 FROM KHKEKBelegePositionenReferenz bpr
 JOIN KHKEKBelege bg ON bpr.BelID=bg.BelID
 JOIN KHKEKBelegePositionen bp ON bpr.BelPosID=bp.BelPosID
 JOIN KHKEKBelegePositionen bp1 ON bpr.Referenz1=bp1.BelPosID
 JOIN KHKEKBelege bg1 ON bp1.BelID=bg1.BelID
 JOIN KHKEKVorgaengePositionen vp ON vp.VorPosID=bp.VorPosID
 WHERE bg.Belegkennzeichen=@ZielbelegTyp");

				// VorgangID 0 selects every process from document year 2010 on; any other value
				// restricts the rows to that one process.
				cmdText += 
					(VorgangID == 0 ?
					@"
 AND bg.Belegjahr>=2010 /* AND GGErfuellt=0 AND (GGBestellt>GGGeliefert OR GGGeliefert>GGBerechnet) */" :
					@"
 AND bg.Belegjahr>=2010 AND bpr.VorID=" + VorgangID.ToString());

				// With Ref2 false, Referenz2=0 is appended. With Ref2 true and Ref3
				// false, Referenz3=0 is required as well.
				if (!Ref2)
				{
					cmdText += @" AND bpr.Referenz2=0";
				}
				else if (!Ref3)
				{
					cmdText += @" AND bpr.Referenz3=0";
				}
				#endregion
				#region 2. query und erstelle ReferenzTabelle
				List<Referenzator> tRef = new List<Referenzator>();

				#region query: select
				SqlCommand cmd = GetCommand(kHKEKBelegeTableAdapter.Connection, cmdText);
				// A null ZielbelegTyp is passed as DBNull; the equality test then matches no row.
				cmd.Parameters.AddWithValue("@ZielbelegTyp", (object)ZielbelegTyp ?? DBNull.Value);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						// GetString throws on a NULL Belegkennzeichen, so both document codes must
						// be set in the source tables.
						Referenzator r = default(Referenzator);

						r.belPosID = reader.GetInt32(0);
						r.referenz1 = reader.GetInt32(1);
						r.belID = reader.GetInt32(2);
						r.bel1ID = reader.GetInt32(3);
						r.BelegKnz = reader.GetString(4);
						r.VorBelegKnz = reader.GetString(5);
						tRef.Add(r);
					}
				}
				#endregion
                #endregion

				#region 3. Referenzen erstellen
				// With no rows, the finally block still resets the flags and writes the position
				// map.
				if (tRef.Count == 0)
				{
					return true;
				}

				// One token is shared by every document created in this run.
				Token t = new Token();
				BelegController bcCTRL = WaWi.Belege.Base.BelegController.CreateBelegControllerStrong("EK");

				// Caches receipts by predecessor document ID, so all positions coming from the
				// same source document land in one receipt.
				Dictionary<int, WaWi.Belege.Base.BelegBase> updBelege = new Dictionary<int, WaWi.Belege.Base.BelegBase>();
				foreach (Referenzator r in tRef)
				{
					bool b, b1;
					// The non-short-circuit & makes sure b and b1 are always assigned before the
					// XOR. The row goes on only when both documents are in dtBelege. Neither
					// mapped (false, false) skips on the first test, and exactly one mapped skips
					// on the XOR.
					if ((!(b = dtBelege.Rows.Contains(r.belID))) & (!(b1 = dtBelege.Rows.Contains(r.bel1ID))) || (b ^ b1))
					{
						continue;
					}
					// Both positions already mapped means this reference was handled in an earlier
					// run.
					if ((dtBelegPos.Rows.Contains(r.belPosID) && dtBelegPos.Rows.Contains(r.referenz1)))
					{
						continue;
					}

					if (r.VorBelegKnz != VorbelegTyp)
						continue;

					// When the predecessor position is not mapped, only EBB predecessors are
					// repaired. Their positions are imported for bel1ID, and the lookup is retried
					// once.
					DataRow drRef = dtBelegPos.Rows.Find(r.referenz1);
					if (drRef == null)
					{
						if (VorbelegTyp != "EBB")
							continue;

						// hat irgendwer falsch erstellt - wir korrigieren
						if (r.VorBelegKnz == VorbelegTyp)
						{
							EKBelegPositionen_Import_HB(r.bel1ID);
							drRef = dtBelegPos.Rows.Find(r.referenz1);
							if (drRef == null)
							{
								continue;
							}
						}
					}
					// A target position that is already mapped is never created twice.
					if (dtBelegPos.Rows.Find(r.belPosID) != null)
						continue;

					// This row exists because the check above requires both documents to be
					// mapped; vBase is the application document for the target.
					DataRow drBel = dtBelege.Rows.Find(r.belID);
					WaWi.Belege.Base.BelegBase vBase = bcCTRL.Lade_Beleg((int)drBel["ZpAvBelegID"]);

					kHKEKBelegePositionenTableAdapter.FillBy(privoTor.KHKEKBelegePositionen, r.belID);
					// Reloads the positions of the target document and finds this one by a
					// composite key whose second part is 1.
					privoTor.KHKEKBelegePositionenRow KHKPos = privoTor.KHKEKBelegePositionen.Rows.Find(new object[] { r.belPosID, 1 }) as privoTor.KHKEKBelegePositionenRow;
					WaWi.Belege.Interfaces.IArtikelPosition KHKposBase;
					WaWi.Belege.Interfaces.IBeleg beleg = null;
					if (r.VorBelegKnz == "EBB")  // nur WE haben keinen Beleg, der als Vorgänger dienen könnte
					{
						KHKposBase = bcCTRL.Lade_HauptbelegArtikelPosition((int)drRef["ZpAvBelegPosID"]);
						#region Eingangslieferschein
						// For an ELR target, the receipt is taken from the cache if present.
						// Otherwise an existing receipt with the same document number is reused.
						// Failing that, a new one is created with its header copied from vBase,
						// and explanatory text positions are added to both documents.
						if (ZielbelegTyp == "ELR")
						{
							BelegBase bel;
							if (!updBelege.TryGetValue(r.bel1ID, out bel))
							{
								object bOBJ = dbConn.getScalar("SELECT BelegID FROM einkaufbeleg WHERE " +
									"BelegTyp=" + ((int)WindowsControlLibrary.Belege.BelegTyp.Eingangslieferschein).ToString() +
									" AND BelegNummer=" + vBase.BelegNummer.ToString());
								if (bOBJ != null)
								{
									bel = bcCTRL.Lade_Beleg(Convert.ToInt32(bOBJ));
									updBelege.Add(r.bel1ID, bel);
									if (!bel.Editiermodus)
									{
										bel.QueryEditmode();
									}
								}
								else
								{
									bel = bcCTRL.Erzeuge_Beleg(WindowsControlLibrary.Belege.BelegTyp.Eingangslieferschein, t);
									bel.Geschäftspartner = vBase.Geschäftspartner;
									bel.BelegDatum = vBase.BelegDatum;
									bel.BelegNummer = vBase.BelegNummer;
									bel.BelegNummer2 = vBase.BelegNummer2;
									bel.FälligkeitsDatum = vBase.FälligkeitsDatum;
									bel.FälligkeitsDatum2 = vBase.FälligkeitsDatum2;
									bel.Zahlungsbedingung = vBase.Zahlungsbedingung;
									#region BestellungTextposition
									updBelege.Add(r.bel1ID, bel);
									BestellungTextPosition btPos = new WaWi.Belege.Base.BestellungTextPosition(bel);
									btPos.Rtf = WindowsControlLibrary.Misc.Converter.ConvertTextToRtf("Das ist ein automatisch erstellter Beleg, da mindestens 1 Pos. des RA " + vBase.BelegNummer.ToString() + " keinem Wareneingang zugeordnet ist!",
										WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
									btPos.Save();
									#endregion
									#region Rechnung TextPosition
									if(!vBase.Editiermodus)
									{
										vBase.QueryEditmode();
									}
									BestellungTextPosition czTxt = new WaWi.Belege.Base.BestellungTextPosition(vBase);
									czTxt.Rtf = WindowsControlLibrary.Misc.Converter.ConvertTextToRtf("Da mindestens 1 Pos. der RE " + vBase.BelegNummer.ToString() + " keinem Wareneingang zugeordnet ist, wurde(n) diese in einen Wareneingang mit gleicher Belegnummer überführt!",
										WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
									czTxt.Save();
									vBase.Save();
									vBase.LeaveEditmode();
									#endregion
								}
							}
							else if (!bel.Editiermodus)
							{
								bel.QueryEditmode();
							}

							// The new receipt position follows the predecessor's main-document
							// position, carrying the source quantity, discount and delivery date.
							FolgeArtikelPosition newPos = new WaWi.Belege.Base.FolgeArtikelPosition(bel,KHKposBase,KHKPos.Menge);
							newPos.Rabatt = KHKPos.Rabatt;
							newPos.FälligkeitsDatum = (DatabaseLibrary.ZephirDate)KHKPos.Liefertermin;
							newPos.Save();
							bel.Save();

							int bbID = -1;
							// A receipt already mapped in dtBelege keeps its key. Otherwise picks
							// the first negative key not yet used in dtBelege, because
							// KHKBelegID is the primary key. With -1 and -2 taken, bbID becomes
							// -3.
							DataRow[] bbRows = dtBelege.Select("ZpAvBelegID=" + bel.ID.ToString());
							for (; bbRows.Length == 0 && dtBelege.Rows.Contains(bbID); bbID--)
							{ }
							if (bbRows.Length > 0)
								bbID = (int)bbRows[0]["KHKBelegID"];
							// dtBelegPos is keyed on KHKBelegPosID, so adding the same ID again
							// would throw a ConstraintException; 'F' marks a follow-up position.
							if (!dtBelegPos.Rows.Contains(KHKPos.BelPosID))
							{
								DataRow KHKBelPosRow = dtBelegPos.NewRow();
								KHKBelPosRow["KHKBelegID"] = bbID;
								KHKBelPosRow["KHKBelegPosID"] = KHKPos.BelPosID;
								KHKBelPosRow["ZpAvBelegID"] = bel.ID;
								KHKBelPosRow["ZpAvBelegPosID"] = newPos.ID;
								KHKBelPosRow["ZpAvBelegPosTyp"] = 'F'; // Folgepositionen
								dtBelegPos.Rows.Add(KHKBelPosRow);
							}
							// Netto is derived as gross minus tax: a gross of 119 with 19 tax
							// stores 100.
							if (!dtBelege.Rows.Contains(bbID))
							{
								DataRow dr = dtBelege.NewRow();
								dr["KHKBelegID"] = bbID;
								dr["KHKBelegTyp"] = "-";
								dr["KHKBelegVorID"] = 0;
								dr["ZpAvBelegID"] = bel.ID;
								dr["ZpAvBelegTyp"] = bel.BelegTyp.TypName();
								dr["BruttoNetto"] = (bel.BruttoNetto == WindowsControlLibrary.Belege.BruttoNetto.Brutto);
								dr["Netto"] = bel.BruttoGesamtWert - bel.SteuerBetrag;
								dr["Tax"] = bel.SteuerBetrag;
								dtBelege.Rows.Add(dr);
							}
							// The receipt and its new position become the document and predecessor
							// for the shared step below, so the target position follows the
							// receipt position.
							beleg = bel;
							KHKposBase = newPos;
						}
						#endregion
					}
					else
					{
						// For other predecessors, the mapped follow-up position is loaded. If that
						// fails and the predecessor document has exactly one article position, the
						// position whose VorgaengerPositionID points to it is used instead.
						KHKposBase = bcCTRL.Lade_FolgebelegArtikelPosition((int)drRef["ZpAvBelegPosID"]);
						if (KHKposBase == null)
						{
							WaWi.Belege.Base.BelegBase fbel;
							// schon in den Belegen nachgesehen - wir wollen dann direkt in die Folgepos springen
							fbel = bcCTRL.Lade_Beleg((int)drRef["ZpAvBelegID"]);
							if (fbel != null && fbel.ArtikelPositionen.Count == 1)
							{
								object oo = dbConn.getScalar(@"SELECT EinkaufArtikelPositionenID FROM einkaufartikelpositionen WHERE " +
									"VorgaengerPositionID=" + fbel.ArtikelPositionen[0].ID.ToString());
								if (oo != null)
								{
									KHKposBase = bcCTRL.Lade_FolgebelegArtikelPosition(Convert.ToInt32(oo));
								}
							}
						}
					}

					// When no predecessor position was found, nothing is created for this row.
					if (KHKposBase != null)
					{
						if (beleg == null)
							beleg = KHKposBase.Beleg;
						try
						{
							// Both documents are put in edit mode, with history off and Barzahlung
							// set, before the follow-up position is built in vBase.
							if (!vBase.Editiermodus)
							{
								vBase.QueryEditmode();
							}
							if (!((ILockableDatensatz)beleg).Editiermodus)
							{
								((ILockableDatensatz)beleg).QueryEditmode();
							}
							beleg.History.Enabled = false;
							beleg.Barzahlung = true;
							vBase.History.Enabled = false;
							vBase.Barzahlung = true;
							FolgeArtikelPosition newPos = Create_FAP_EK(bcCTRL, vBase, KHKposBase, KHKPos);

							#region Belegfix

							// For return orders, a return document with the same document number
							// is looked up by a fixed type value. It is created when missing, and
							// receives a follow-up of the new position before it is saved and
							// leaves edit mode.
							if (WindowsControlLibrary.Belege.BelegTypen.IstRückgabeauftrag(vBase.BelegTyp))
							{
								int rmID = 0;
								WaWi.Belege.Base.BelegBase BelegRMZ;
								WaWi.Belege.Base.BelegBase bRA = vBase;

								object bOBJa = dbConn.getScalar("SELECT BelegID FROM einkaufbeleg WHERE " +
								"BelegTyp=1073741830" +
								" AND BelegNummer=" + bRA.BelegNummer.ToString());
								rmID = bOBJa == null ? 0 : Convert.ToInt32(bOBJa);
								if (rmID == 0)
								{
									BelegRMZ = bcCTRL.Erzeuge_Beleg(WindowsControlLibrary.Belege.BelegTyp.Rücknahmeauftrag, t);
									BelegRMZ.Geschäftspartner = bRA.Geschäftspartner;
									BelegRMZ.BelegNummer = bRA.BelegNummer;
									BelegRMZ.BelegNummer2 = bRA.BelegNummer2;
									BelegRMZ.History.Enabled = false;
									BelegRMZ.Barzahlung = true;
								}
								else
								{
									BelegRMZ = bcCTRL.Lade_Beleg(rmID);
									if(!BelegRMZ.Editiermodus)
										BelegRMZ.QueryEditmode();
								}
								Create_FAP_EK(bcCTRL, BelegRMZ, newPos, KHKPos);
								
								BelegRMZ.Save();
								if(BelegRMZ.Editiermodus)
									BelegRMZ.LeaveEditmode();

							}
							#endregion
						}
						catch (Exception ex)
						{
							throw ex;
						}
						finally
						{
							// Runs whether or not the steps above succeed, so neither document is
							// left in edit mode.
							if (vBase != null)
							{
								if (vBase.Editiermodus)
								{
									vBase.LeaveEditmode();
								}
							}
							if (beleg != null)
							{
								if (((ILockableDatensatz)beleg).Editiermodus)
								{
									((ILockableDatensatz)beleg).LeaveEditmode();
								}
							}
						}

						// Copies the source delivery terms and shipping method onto the first
						// delivery address of the target document.
						string cmdText1 = @"SELECT Lieferbedingung,Versand FROM KHKEKBelege WHERE BelID=" + r.belID.ToString();
						using (SqlDataReader reader1 = GetCommand(kHKEKBelegeTableAdapter.Connection, cmdText1).ExecuteReader())
						{
							while (reader1.Read())
							{
								bool wasChanged = false;
								string dd;

								// Lieferbedingung
								if (!reader1.IsDBNull(0))
								{
									dd = reader1.GetString(0);
									// The comparison uses ToUpper, so "Freihaus" and "FREIHAUS"
									// both become FCA, and "abwerk" becomes EXW; any other text is
									// used as the code unchanged.
									if (dd.ToUpper() == "FREIHAUS")
									{
										dd = "FCA";
									}
									else if (dd.ToUpper() == "ABWERK")
									{
										dd = "EXW";
									}
									if (vBase.Lieferanschriften[0].Lieferbedingung == null || vBase.Lieferanschriften[0].Lieferbedingung.Code != dd)
									{
										vBase.Lieferanschriften[0].Lieferbedingung = Logistik.Lieferbedingungen.Lieferbedingung.LadenFromMatchcode(WindowsControlLibrary.Benutzerverwaltung.User.Current, dd);
										wasChanged = true;
									}
								}

								// Transportart
								if (!reader1.IsDBNull(1))
								{
									Logistik.Transportdienste.Transportdienst u;
									// dictVersand maps the shipping text to a transport service,
									// whose first transport type is applied.
									if (dictVersand.TryGetValue(reader1.GetString(1), out u))
									{
										if (u.Transportarten.Count > 0 && vBase.Lieferanschriften[0].Transportart != u.Transportarten[0])
										{
											vBase.Lieferanschriften[0].Transportart = u.Transportarten[0];
											wasChanged = true;
										}
									}
								}

								// The address is saved only when a value actually differed.
								if (wasChanged)
								{
									vBase.Lieferanschriften[0].Save();
								}
							}
						}
					}
				}
				#endregion

			}
			finally
			{
				// WriteSchema stores columns and keys, so the ReadSchema load in
				// Create_DS_BelegPos restores the primary key on the next run.
				WaWi.Belege.Base.FolgeArtikelPosition.Only4Import_0_Menge_zulassen = false;
				WaWi.Belege.Base.FolgeArtikelPosition.Only4Import_Ignore_ProformaMenge = false;
				if (fn != null)
				{
					dsBelegPos.WriteXml(fn, XmlWriteMode.WriteSchema);
				}
			}

			return true;
		}
		#endregion

		#region XML-Dateien
		#region Belege
		/// <summary>
		/// Reads EK_Belege.xml or VK_Belege.xml from the desktop. Returns true only when the file
		/// reads and contains the table of that name. Any read error clears both fields and returns
		/// false, and unlike Create_DS_Belege this method never builds an empty table.
		/// </summary>
		private bool Load_DS_Belege(bool EKBelege)
		{
			string fn = null;
			string tName = (EKBelege ? "EK_Belege" : "VK_Belege");

			dsBelege = new DataSet(tName);
			try
			{
				fn = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
					+ @"\" + tName + ".xml";
				dsBelege.ReadXml(fn, XmlReadMode.ReadSchema);
				if (dsBelege.Tables.Contains(tName))
				{
					dtBelege = dsBelege.Tables[tName];
					return true;
				}
				else
					dtBelege = null;
			}
			catch
			{
				dsBelege = null;
				dtBelege = null;
			}
			return false;
		}
		/// <summary>
		/// Reuses an already loaded set, then tries the file, and only then builds an empty table.
		/// KHKBelegID is the primary key and ZpAvBelegID must be unique. A file that exists but
		/// cannot be read throws, so it is never replaced by an empty table; other errors are
		/// swallowed, and the path is returned.
		/// </summary>
		private string Create_DS_Belege(bool EKBelege)
		{
			string fn = null;
			string tName = (EKBelege ? "EK_Belege" : "VK_Belege");

			try
			{
				fn = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
					+ @"\" + tName + ".xml";

				if (dsBelege == null)
				{
					dsBelege = new DataSet(tName);
					try
					{
						dsBelege.ReadXml(fn, XmlReadMode.ReadSchema);
						if (dsBelege.Tables.Contains(tName))
						{
							dtBelege = dsBelege.Tables[tName];
						}
					}
					catch
					{
						if (System.IO.File.Exists(fn))
						{
							dsBelege = null;
							throw;
						}
					}
				}
				if (dtBelege == null)
				{
					dtBelege = new DataTable(tName);
					dsBelege.Tables.Add(dtBelege);

					DataColumn drBelID = new DataColumn("KHKBelegID", typeof(int));
					DataColumn drBelTyp = new DataColumn("KHKBelegTyp", typeof(string));
					DataColumn drBelVor = new DataColumn("KHKBelegVorID", typeof(int));
					DataColumn zAvBelID = new DataColumn("ZpAvBelegID", typeof(int));
					DataColumn zAvBelTyp = new DataColumn("ZpAvBelegTyp", typeof(string));
					DataColumn bNet = new DataColumn("BruttoNetto", typeof(bool));
					DataColumn belNetto = new DataColumn("Netto", typeof(decimal));
					DataColumn belTax = new DataColumn("Tax", typeof(decimal));

					dtBelege.Columns.AddRange(new DataColumn[] { drBelID, drBelTyp, drBelVor, zAvBelID, zAvBelTyp, 
					bNet,belNetto,belTax});

					// The true flag makes KHKBelegID the primary key. The unique ZpAvBelegID means
					// the Select by application document ID returns at most one row.
					dtBelege.Constraints.Add("Constraint1", drBelID, true);
					dtBelege.Constraints.Add("Constraint2", zAvBelID, false);
				}
			}
			catch (Exception ex)
			{
				string cText = ex.Message;
				if (dsBelege == null)
					throw;
			}

			return fn;
		}

		#endregion
		#region BelegPos
		/// <summary>
		/// Works like Create_DS_Belege but keeps a second table for unmatched positions. The path
		/// is built outside the try, so it is returned whenever the method does not throw.
		/// </summary>
		private string Create_DS_BelegPos(bool EKBelege)
		{

			string tName = (EKBelege ? "EK_BelegPos" : "VK_BelegPos");
			string fn = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + tName + ".xml";

			try
			{
				if (dsBelegPos == null)
				{
					dsBelegPos = new DataSet(tName);
					try
					{
						dsBelegPos.ReadXml(fn, XmlReadMode.ReadSchema);
						if (dsBelegPos.Tables.Contains(tName))
						{
							dtBelegPos = dsBelegPos.Tables[tName];
						}
						// The two tables load independently, so a file holding only the main table
						// gets a new, empty _Missing table.
						if (dsBelegPos.Tables.Contains(tName + "_Missing"))
						{
							dtBelegPosMis = dsBelegPos.Tables[tName + "_Missing"];
						}
					}
					catch
					{
						if (System.IO.File.Exists(fn))
						{
							dsBelegPos = null;
							throw;
						}
					}
				}

				if (dtBelegPos == null)
				{
					dtBelegPos = new DataTable(tName);
					dsBelegPos.Tables.Add(dtBelegPos);

					DataColumn belID = new DataColumn("KHKBelegID", typeof(int));
					DataColumn belPosID = new DataColumn("KHKBelegPosID", typeof(int));
					DataColumn zAvBelID = new DataColumn("ZpAvBelegID", typeof(int));
					DataColumn zAvBelPosID = new DataColumn("ZpAvBelegPosID", typeof(int));
					DataColumn aPosTyp = new DataColumn("ZpAvBelegPosTyp", typeof(char));

					dtBelegPos.Columns.AddRange(new DataColumn[] { belID, belPosID, zAvBelID, zAvBelPosID, aPosTyp });

					// Rows.Contains and Rows.Find in EK_Referenz_Abarbeiter search this key
					// column.
					dtBelegPos.Constraints.Add("Constraint1", belPosID, true);
				}

				if (dtBelegPosMis == null)
				{
					dtBelegPosMis = new DataTable(tName + "_Missing");
					dsBelegPos.Tables.Add(dtBelegPosMis);

					DataColumn belPosID = new DataColumn("KHKBelegPosID", typeof(int));
					DataColumn zAvBelID = new DataColumn("ZpAvBelegPosID", typeof(int));
					DataColumn aPosTyp = new DataColumn("ZpAvBelegPosTyp", typeof(char));

					dtBelegPosMis.Columns.AddRange(new DataColumn[] { belPosID, zAvBelID, aPosTyp });

					// The _Missing table is keyed on KHKBelegPosID as well, so each source
					// position appears in it at most once.
					dtBelegPosMis.Constraints.Add("Constraint1", belPosID, true);
				}
			}
			catch (Exception ex)
			{
				string cText = ex.Message;
				// Errors are swallowed while dsBelegPos still exists; they are rethrown only when
				// it was cleared because an existing file could not be read.
				if (dsBelegPos == null)
					throw;
			}

			return fn;
		}
		#endregion

		#endregion
	}
}
