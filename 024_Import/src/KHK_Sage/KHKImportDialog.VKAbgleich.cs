/*
 * Reconciles sales documents imported from KHK with the documents of this system, using the
 * mapping tables dtBelege (KHK document ID to ZpAv document) and dtBelegPos (KHK position ID to
 * ZpAv position). Lonely_LS_Helper reads delivery-note positions from a caller-supplied command
 * and gives each one an automatic order, linked to the delivery note through a base position and a
 * follow position, with mapping rows under placeholder IDs. TextImporterVK, started by
 * button11_Click while events are cached, first deletes orders that have no article positions
 * although KHK lists exactly one and no reference row names them. It then walks the KHK positions
 * of every mapped document to add missing positions, align position numbers and order, and compare
 * totals with the stored KHK net and tax. Every document is put into edit mode before it is
 * changed and is left again in a finally block; both mapping datasets are written back as XML with
 * schema at the end.
 */
using DatabaseLibrary;
using FiBuModul.Steuerschlüssel;
using Import.KHK_Sage.privoTorTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace Import.KHK_Sage
{
	public partial class KHKImportDialog : Form
	{
		/// <summary>
		/// Called with an open command whose rows are KHK delivery-note positions, and a dictAU
		/// shared across calls, so that positions with the same KHK document ID land in one
		/// automatic order. Only rows with PosType 1 are used. A row whose delivery note has no
		/// dtBelege entry is skipped, and a Steuercode other than 0, 10 or 101 throws, ending the
		/// loop. When SaveDS is true, the mapping datasets are written afterwards.
		/// </summary>
		private void Lonely_LS_Helper(Token token, BelegController bc, Dictionary<int, BelegBase> dictAU, SqlCommand command, string filenameBlg, string filenameBlgPos, bool SaveDS)
		{
			// Holds the packed (BelID, BelPosID) pairs already handled, so a position that the
			// query returns more than once is imported only once.
			List<long> processedKeys = new List<long>();
			using (SqlDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					if (reader.GetInt16(reader.GetOrdinal("PosType")) == 1)
					{
						int belID = reader.GetInt32(reader.GetOrdinal("BelID"));
						int belPosID = reader.GetInt32(reader.GetOrdinal("BelPosID"));
						// BelID goes into the upper 32 bits and BelPosID into the lower ones, e.g.
						// BelID 5, BelPosID 7 gives 5·2^32 + 7 = 21474836487. The cast to uint
						// keeps a negative BelPosID from sign-extending over the BelID bits.
						long key = ((long)belID << 32) | (uint)belPosID;
						if (processedKeys.Contains(key))
						{
							continue;
						}
						processedKeys.Add(key);
						BelegBase auftrag = null;
						BelegBase lieferschein = null;
						try
						{
							// Column 0 of the caller's query is taken as the KHK document ID; it
							// must be a key of dtBelege, whose ZpAvBelegID names the delivery note
							// to load.
							int khkBelegID = reader.GetInt32(0);
							DataRow belegRow = dtBelege.Rows.Find(khkBelegID);
							if (belegRow == null)
							{
								continue;
							}
							// The delivery note is loaded and switched to edit mode before any
							// position is added to it; the finally block below leaves edit mode
							// again.
							lieferschein = bc.Lade_Beleg((int)belegRow["ZpAvBelegID"]);
							lieferschein.History.Enabled = false;
							lieferschein.Barzahlung = true;
							if (!lieferschein.Editiermodus)
							{
								lieferschein.QueryEditmode();
							}
							bool auftragExists;
							// The first position of a delivery note creates the automatic order
							// and copies partner, numbers, due dates and payment terms from the
							// delivery note. Later positions reuse the order from dictAU and only
							// reopen edit mode.
							if (!dictAU.TryGetValue(khkBelegID, out auftrag))
							{
								auftragExists = false;
								auftrag = bc.Erzeuge_Beleg(BelegTyp.AutomatischerAuftrag, token, TypSchlüssel.Let_System_Decide);
								auftrag.Geschäftspartner = lieferschein.Geschäftspartner;
								auftrag.BelegNummer = lieferschein.BelegNummer;
								auftrag.BelegNummer2 = lieferschein.BelegNummer2;
								auftrag.FälligkeitsDatum = lieferschein.FälligkeitsDatum;
								auftrag.FälligkeitsDatum2 = lieferschein.FälligkeitsDatum2;
								auftrag.Zahlungsbedingung = lieferschein.Zahlungsbedingung;
								dictAU.Add(khkBelegID, auftrag);
								// Each new automatic order gets a text line naming the delivery
								// note, so it can be recognised as generated.
								BestellungTextPosition hinweis = new BestellungTextPosition(auftrag);
								hinweis.Rtf = Converter.ConvertTextToRtf("Das ist ein automatisch erstellter Beleg, da mindestens 1 Pos. des LS " + lieferschein.BelegNummer.ToString() + " keinem Auftrag zugeordnet ist!", WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
								hinweis.Save();
							}
							else
							{
								auftragExists = true;
								if (!auftrag.Editiermodus)
								{
									auftrag.QueryEditmode();
								}
							}
							auftrag.History.Enabled = false;
							auftrag.Barzahlung = true;
							BasisArtikelPosition basisPosition = new BasisArtikelPosition(auftrag, PositionsTyp.eigene_Position);
							basisPosition.ArtikelNummer = reader.GetString(reader.GetOrdinal("Artikelnummer"));
							// dtArtikel is keyed by article number; without a match the position
							// keeps its article number but gets no ArtikelID.
							DataRow artikelRow = dtArtikel.Rows.Find(basisPosition.ArtikelNummer);
							if (artikelRow != null)
							{
								basisPosition.ArtikelID = (int)artikelRow["ZpAvVariantenID"];
							}
							basisPosition.Menge = reader.GetDecimal(reader.GetOrdinal("Menge"));
							basisPosition.Rabatt = reader.GetDecimal(reader.GetOrdinal("Rabatt"));
							basisPosition.EinzelPreis = reader.GetDecimal(reader.GetOrdinal("Einzelpreis"));
							basisPosition.Bezeichnung1 = reader.GetString(reader.GetOrdinal("Bezeichnung1"));
							int bezeichnung2Ordinal = reader.GetOrdinal("Bezeichnung2");
							basisPosition.Bezeichnung2 = (reader.IsDBNull(bezeichnung2Ordinal) ? "" : reader.GetString(bezeichnung2Ordinal));
							basisPosition.Rabatt = reader.GetDecimal(reader.GetOrdinal("Rabatt"));
							basisPosition.WaWiEinheit = new WaWiEinheit(reader.GetString(reader.GetOrdinal("Mengeneinheit")));
							basisPosition.FälligkeitsDatum = (ZephirDate)reader.GetDateTime(reader.GetOrdinal("Liefertermin"));
							_ = basisPosition.GesamtPreisBrutto != reader.GetDecimal(reader.GetOrdinal("GesamtpreisInternBrutto"));
							// Tax keys are cached by Steuercode in dictSteuerschlüssel, so the
							// database query below runs at most once per code.
							if (!dictSteuerschlüssel.TryGetValue(Convert.ToInt16(reader.GetValue(reader.GetOrdinal("Steuercode"))), out Steuerschlüssel steuerschlüssel))
							{
								short steuercode = Convert.ToInt16(reader.GetValue(reader.GetOrdinal("Steuercode")));
								// Codes 0 and 10 map to the first active zero-rate key of type 1
								// with a VAT account, and code 101 maps to the standard sales key.
								// Any other code throws, which ends the whole import run.
								if (steuercode == 0 || steuercode == 10)
								{
									object steuerschlüsselID = dbConn.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE bAktiv=1 AND fpSteuersatz=0 AND eSchluesselart=1 AND MwStKonto IS NOT NULL");
									steuerschlüssel = new Steuerschlüssel(WindowsControlLibrary.Benutzerverwaltung.User.Current, Convert.ToInt32(steuerschlüsselID));
								}
								else if (steuercode == 101)
								{
									steuerschlüssel = Steuerschlüssel.GetStandardSchlüsselVK(WindowsControlLibrary.Benutzerverwaltung.User.Current);
								}
								else
								{
									ArgumentException ex = new ArgumentException("Create_BAP_VK: Steuercode=" + steuercode.ToString());
									throw ex;
								}
								dictSteuerschlüssel.Add(steuercode, steuerschlüssel);
							}
							basisPosition.Steuerschlüssel = steuerschlüssel;
							auftrag.SteuerschlüsselTest(steuerschlüssel.ID);
							basisPosition.Save();
							basisPosition.Only4Import_SetData(true, null, null, null, null);
							auftrag.Save();
							// A new order has no KHK counterpart, so it takes the current
							// dummyKHKBelegID, lowered until no dtBelege row uses it. The row
							// added below then occupies that value, so the next call moves on to a
							// lower one.
							var auftragKHKBelegID = dummyKHKBelegID;
							if (!auftragExists)
							{
								while (dtBelege.Rows.Contains(dummyKHKBelegID))
								{
									dummyKHKBelegID--;
								}
								auftragKHKBelegID = dummyKHKBelegID;
							}
							else
							{
								// An existing order takes the KHKBelegID of its dtBelege row. If
								// no row points to the order, the current dummyKHKBelegID is kept.
								foreach (DataRow auftragRow in dtBelege.Rows)
								{
									if ((int)auftragRow["ZpAvBelegID"] == auftrag.ID)
									{
										auftragKHKBelegID = (int)auftragRow["KHKBelegID"];
										break;
									}
								}
							}
							// The order's base position also has no KHK position, so it takes the
							// next dummyKHKBelegPosID not yet present in dtBelegPos, found the
							// same way.
							while (dtBelegPos.Rows.Contains(dummyKHKBelegPosID))
							{
								dummyKHKBelegPosID--;
							}
							DataRow newRow = dtBelegPos.NewRow();
							newRow["KHKBelegID"] = auftragKHKBelegID;
							newRow["KHKBelegPosID"] = dummyKHKBelegPosID;
							newRow["ZpAvBelegID"] = auftrag.ID;
							newRow["ZpAvBelegPosID"] = basisPosition.ID;
							// 'B' marks a base article position in the mapping; 'F' below marks a
							// follow position and 'T' a text position.
							newRow["ZpAvBelegPosTyp"] = 'B';
							dtBelegPos.Rows.Add(newRow);
							// A mapping row for the order is added only once, with type "-" and no
							// predecessor, and net computed as gross total minus tax.
							if (!auftragExists)
							{
								newRow = dtBelege.NewRow();
								newRow["KHKBelegID"] = auftragKHKBelegID;
								newRow["KHKBelegTyp"] = "-";
								newRow["KHKBelegVorID"] = 0;
								newRow["ZpAvBelegID"] = auftrag.ID;
								newRow["ZpAvBelegTyp"] = auftrag.BelegTyp.TypName();
								newRow["BruttoNetto"] = auftrag.BruttoNetto == BruttoNetto.Brutto;
								newRow["Netto"] = auftrag.BruttoGesamtWert - auftrag.SteuerBetrag;
								newRow["Tax"] = auftrag.SteuerBetrag;
								dtBelege.Rows.Add(newRow);
							}
							// The follow position ties the delivery-note line to the new order
							// line with the same quantity. Its real KHK position ID is mapped to
							// it unless that ID is already in dtBelegPos.
							FolgeArtikelPosition folgePosition = new FolgeArtikelPosition(lieferschein, basisPosition, basisPosition.Menge);
							folgePosition.Rabatt = reader.GetDecimal(reader.GetOrdinal("Rabatt"));
							_ = folgePosition.GesamtPreisBrutto != reader.GetDecimal(reader.GetOrdinal("GesamtpreisInternBrutto"));
							folgePosition.Save();
							lieferschein.Save();
							int khkBelegPosID = reader.GetInt32(reader.GetOrdinal("BelPosID"));
							if (!dtBelegPos.Rows.Contains(khkBelegPosID))
							{
								newRow = dtBelegPos.NewRow();
								newRow["KHKBelegID"] = khkBelegID;
								newRow["KHKBelegPosID"] = khkBelegPosID;
								newRow["ZpAvBelegID"] = lieferschein.ID;
								newRow["ZpAvBelegPosID"] = folgePosition.ID;
								newRow["ZpAvBelegPosTyp"] = 'F';
								dtBelegPos.Rows.Add(newRow);
							}
							if (!dtBelege.Rows.Contains(khkBelegID))
							{
								newRow = dtBelege.NewRow();
								newRow["KHKBelegID"] = khkBelegID;
								newRow["KHKBelegTyp"] = "VVL";
								newRow["KHKBelegVorID"] = reader.GetInt32(reader.GetOrdinal("VorID"));
								newRow["ZpAvBelegID"] = lieferschein.ID;
								newRow["ZpAvBelegTyp"] = lieferschein.BelegTyp.TypName();
								newRow["BruttoNetto"] = lieferschein.BruttoNetto == BruttoNetto.Brutto;
								newRow["Netto"] = lieferschein.BruttoGesamtWert - lieferschein.SteuerBetrag;
								newRow["Tax"] = lieferschein.SteuerBetrag;
								dtBelege.Rows.Add(newRow);
							}
						}
						finally
						{
							// Runs even when an exception, such as one for an unknown Steuercode,
							// leaves the loop, so neither document stays in edit mode.
							if (auftrag != null && auftrag.Editiermodus)
							{
								auftrag.LeaveEditmode();
							}
							if (lieferschein != null && lieferschein.Editiermodus)
							{
								lieferschein.LeaveEditmode();
							}
						}
					}
				}
			}
			// The dataset is written only when both the dataset and its file name are set.
			if (SaveDS)
			{
				if (dsBelege != null && filenameBlg != null)
				{
					dsBelege.WriteXml(filenameBlg, XmlWriteMode.WriteSchema);
				}
				if (dsBelegPos != null && filenameBlgPos != null)
				{
					dsBelegPos.WriteXml(filenameBlgPos, XmlWriteMode.WriteSchema);
				}
			}
		}

		/// <summary>
		/// Events are cached during the import and released in finally. An exception is shown
		/// to the user instead of "OK".
		/// </summary>
		private void button11_Click(object sender, EventArgs e)
		{
			ZephirEvents.BeginCacheEvents();
			try
			{
				TextImporterVK();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message);
				// The finally block still runs before this return, so the event cache is always
				// released and "OK" is shown only after a successful run.
				return;
			}
			finally
			{
				ZephirEvents.EndCacheEvents(ZephirBaseForm4.MainWindow);
			}
			MessageBox.Show(this, "OK");
		}

		private void TextImporterVK()
		{
			// Create_DS_Belege and Create_DS_BelegPos return the file names used at the end to
			// write the datasets; a null name skips that write.
			Token token = new Token();
			BelegController belegController = BelegController.CreateBelegControllerStrong("Beleg-Checker");
			dsBelege = null;
			dsBelegPos = null;
			string filenameBlg = Create_DS_Belege(false);
			string filenameBlgPos = Create_DS_BelegPos(false);
			// Counts the article positions (PosType 1) of one KHK document. With no positions the
			// grouped query returns no row, and the count stays 0.
			string query = "SELECT p.BelID,COUNT(*)\r\n  FROM KHKVKBelegePositionen p\r\n  JOIN KHKVKBelege b ON p.BelID=b.BelID\r\n  WHERE p.BelID={0} AND p.PosType=1\r\n  GROUP BY p.BelID";
			// Finds any reference row that names the document as BelID or as one of the five
			// references.
			string sqlText = "SELECT BelID\r\n  FROM KHKVKBelegePositionenReferenz\r\n  WHERE {0} IN (BelID,Referenz1,Referenz2,Referenz3,Referenz4,Referenz5)";
			List<int> deletedBelegIDs = new List<int>();
			try
			{
				foreach (DataRow row in dtBelege.Rows)
				{
					int khkBelegID = (int)row["KHKBelegID"];
					// The mapping row with KHKBelegID -1 is not a KHK document and is skipped.
					if (khkBelegID == -1)
					{
						continue;
					}
					int positionCount = 0;
					using (SqlDataReader reader = GetCommand(kHKVKBelegeTableAdapter.Connection, string.Format(query, khkBelegID)).ExecuteReader())
					{
						if (reader.Read())
						{
							positionCount = reader.GetInt32(1);
						}
					}
					BelegBase beleg = null;
					try
					{
						beleg = belegController.Lade_Beleg((int)row["ZpAvBelegID"]);
					}
					catch (Exception)
					{
						_ = (string)row.ItemArray[4];
						continue;
					}
					// Passes on only when the loaded document has no article positions while KHK
					// lists exactly one, e.g. 0 positions here and 1 in KHK.
					if (beleg == null || beleg.ArtikelPositionen.Count == positionCount || beleg.ArtikelPositionen.Count != 0 || positionCount != 1)
					{
						continue;
					}
					if (beleg.BelegTyp != BelegTyp.AutomatischerAuftrag && beleg.BelegTyp != BelegTyp.Auftrag)
					{
						continue;
					}
					// Such an order is deleted only when no reference row mentions its KHK ID; its
					// ID is kept so that its mapping row can be removed.
					using (SqlDataReader referenzReader = GetCommand(kHKVKBelegeTableAdapter.Connection, string.Format(sqlText, khkBelegID)).ExecuteReader())
					{
						if (!referenzReader.Read())
						{
							if (!beleg.Editiermodus)
							{
								beleg.QueryEditmode();
							}
							beleg.Delete();
							deletedBelegIDs.Add(beleg.ID);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception ends this cleanup loop early. Orders already deleted still have
				// their mapping rows removed below.
				_ = ex.Message;
			}
			// Rows are removed after the loop because dtBelege.Rows cannot be changed while it is
			// being enumerated with foreach.
			foreach (int belegID in deletedBelegIDs)
			{
				DataRow rowToRemove = null;
				foreach (DataRow candidate in dtBelege.Rows)
				{
					if ((int)candidate["ZpAvBelegID"] == belegID)
					{
						rowToRemove = candidate;
						break;
					}
				}
				if (rowToRemove != null)
				{
					dtBelege.Rows.Remove(rowToRemove);
				}
			}
			// Columns are read by position below: 0 BelPosID, 1 Index, 2 Position, 3 PosType, 4
			// Artikelnummer, 5 Bezeichnung1, 7 Einzelpreis, 9 GesamtpreisInternBrutto, 10
			// Langtext, 11 Menge. Changing the select list means changing those ordinals.
			query = "SELECT\r\nBelPosID,[Index],Position,PosType,Artikelnummer,\r\nBezeichnung1,Bezeichnung2,Einzelpreis,Gesamtpreis,GesamtpreisInternBrutto,\r\nLangtext,Menge\r\n FROM KHKVKBelegePositionen\r\n WHERE Mandant=1 AND BelID={0}\r\n ORDER BY [Index]";
			foreach (DataRow belegRow in dtBelege.Rows)
			{
				int zpAvBelegID = (int)belegRow["ZpAvBelegID"];
				BelegBase beleg = null;
				try
				{
					beleg = belegController.Lade_Beleg(zpAvBelegID);
				}
				catch (ApplicationException)
				{
					// Only ApplicationException skips a document here; any other load error
					// propagates out of TextImporterVK.
					continue;
				}
				try
				{
					if (!beleg.Editiermodus)
					{
						beleg.QueryEditmode();
					}
					decimal sollNetto = 0m;
					decimal sollSteuer = 0m;
					bool firstRow = true;
					int khkBelegID = (int)belegRow["KHKBelegID"];
					// Documents under a negative KHK ID have no KHK positions to read. The finally
					// block still leaves the edit mode entered above.
					if (khkBelegID < 0)
					{
						continue;
					}
					using (SqlDataReader reader = GetCommand(kHKVKBelegeTableAdapter.Connection, string.Format(query, khkBelegID)).ExecuteReader())
					{
						while (reader.Read())
						{
							// Positions with this fixed article number become
							// MaschinenFremdstunden positions when they are missing; other missing
							// positions only raise a notification.
							bool isFremdstunden = !reader.IsDBNull(4) && reader.GetString(4) == "10000292";
							if (firstRow)
							{
								firstRow = false;
								// The target net and tax are read from the document's dtBelege row
								// on the first position row. A KHK document without positions
								// keeps both at 0.
								DataRow sollRow = dtBelege.Rows.Find(khkBelegID);
								if (sollRow != null)
								{
									sollNetto = Convert.ToDecimal(sollRow["Netto"]);
									sollSteuer = Convert.ToDecimal(sollRow["Tax"]);
								}
							}
							bool textFound = false;
							int index = reader.GetInt32(1);
							int belPosID = reader.GetInt32(0);
							short posType = (short)reader.GetValue(3);
							if (posType == 1)
							{
								// A missing mapping means the KHK position was never imported into
								// this document.
								DataRow posRow = dtBelegPos.Rows.Find(belPosID);
								if (posRow == null)
								{
									if (isFremdstunden)
									{
										BasisArtikelPosition fremdPosition = new BasisArtikelPosition(beleg, PositionsTyp.MaschinenFremdstunden);
										fremdPosition.BelegPositionsNummer = reader.GetString(2);
										fremdPosition.BelegPosition = index;
										fremdPosition.ArtikelNummer = reader.GetString(4);
										// A net document takes the KHK unit price as it is; a
										// gross document multiplies it by the sales tax rate from
										// fibuParam.
										fremdPosition.EinzelPreis = ((beleg.BruttoNetto == BruttoNetto.Netto) ? reader.GetDecimal(7) : (reader.GetDecimal(7) * fibuParam.SteuerschlüsselVerkauf.Steuersatz));
										fremdPosition.Menge = reader.GetDecimal(11);
										fremdPosition.Bezeichnung1 = reader.GetString(5);
										_ = fremdPosition.GesamtPreisBrutto != reader.GetDecimal(9);
										// The new position is linked, as a raw-material parameter,
										// to the first article position with a different article
										// number and no follow position.
										if (beleg.ArtikelPositionen.Count > 0)
										{
											foreach (IArtikelPosition otherPosition in beleg.ArtikelPositionen)
											{
												if (!(otherPosition.ArtikelNummer == fremdPosition.ArtikelNummer) && !otherPosition.HatFolgeposition)
												{
													fremdPosition.Only4Import_SetzeParameterFürRohstoffPosition(otherPosition.ID);
													break;
												}
											}
										}
										fremdPosition.Only4Import_SetData(true, fremdPosition.Menge, fremdPosition.Menge, fremdPosition.Menge, null);
										fremdPosition.Save();
										if (!dtBelegPos.Rows.Contains(belPosID))
										{
											DataRow newRow = dtBelegPos.NewRow();
											newRow["KHKBelegID"] = khkBelegID;
											newRow["KHKBelegPosID"] = belPosID;
											newRow["ZpAvBelegID"] = beleg.ID;
											newRow["ZpAvBelegPosID"] = fremdPosition.ID;
											newRow["ZpAvBelegPosTyp"] = 'B';
											dtBelegPos.Rows.Add(newRow);
										}
									}
									else
									{
										DataRow khkBelegRow = dtBelege.Rows.Find(khkBelegID);
										if (khkBelegRow != null)
										{
											// A missing position is reported for every type except the
											// delivery notes ("VLL" from the header import, "VVL" from Lonely_LS_Helper).
											if ((string)khkBelegRow["KHKBelegTyp"] != "VLL" && (string)khkBelegRow["KHKBelegTyp"] != "VVL")
											{
												ZephirEvents.Notification("Beleg " + khkBelegRow["KHKBelegTyp"].ToString() + " KHKID=" + khkBelegID + " fehlt Pos.");
											}
										}
										else
										{
											ZephirEvents.Notification("Beleg ??? KHKID=" + khkBelegID + " fehlt Pos.");
										}
									}
								}
								else
								{
									bool changed = false;
									int zpAvBelegPosID = (int)posRow["ZpAvBelegPosID"];
									// The 'B' flag chooses between base and follow positions. If
									// that lookup fails, the other kind is tried, so a mapping row
									// with the wrong type still finds its position.
									IArtikelPosition existingPosition = beleg.ArtikelPositionen.GetByID(zpAvBelegPosID, (char)posRow["ZpAvBelegPosTyp"] == 'B');
									if (existingPosition == null)
									{
										existingPosition = beleg.ArtikelPositionen.GetByID(zpAvBelegPosID, (char)posRow["ZpAvBelegPosTyp"] != 'B');
									}
									if (existingPosition != null)
									{
										// Index and position number are copied from KHK, and the
										// position is saved once only if either of them changed.
										if (existingPosition.BelegPosition != index)
										{
											existingPosition.BelegPosition = index;
											changed = true;
										}
										string positionsNummer = reader.GetString(2);
										if (existingPosition.BelegPositionsNummer != positionsNummer)
										{
											existingPosition.BelegPositionsNummer = positionsNummer;
											changed = true;
										}
										if (changed)
										{
											existingPosition.Save();
										}
									}
								}
							}
							else if (posType == 2)
							{
								// Type 2 text positions are matched by their Text property. An
								// existing match gets the KHK index; otherwise a new text position
								// is created and mapped as 'T'.
								if (!reader.IsDBNull(10))
								{
									string langtext = reader.GetString(10);
									if (langtext != null)
									{
										foreach (IPosition position in beleg.Positionen)
										{
											if (position.PositionsTyp == PositionsTyp.Textposition && position is ITextPosition textPosition && textPosition.Text == langtext)
											{
												if (textPosition.BelegPosition != index)
												{
													textPosition.BelegPosition = index;
													textPosition.Save();
												}
												textFound = true;
												break;
											}
										}
										if (!textFound)
										{
											BestellungTextPosition newTextPosition = new BestellungTextPosition(beleg);
											newTextPosition.Rtf = Converter.ConvertTextToRtf(langtext, WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
											newTextPosition.BelegPosition = index;
											newTextPosition.Save();
											if (!dtBelegPos.Rows.Contains(belPosID))
											{
												DataRow newRow = dtBelegPos.NewRow();
												newRow["KHKBelegID"] = khkBelegID;
												newRow["KHKBelegPosID"] = belPosID;
												newRow["ZpAvBelegID"] = beleg.ID;
												newRow["ZpAvBelegPosID"] = newTextPosition.ID;
												newRow["ZpAvBelegPosTyp"] = 'T';
												dtBelegPos.Rows.Add(newRow);
											}
										}
									}
								}
							}
							else if (posType == 3 && !reader.IsDBNull(10))
							{
								// Type 3 positions are matched on the plain text converted from
								// each text position's RTF instead of the Text property; the rest
								// follows type 2.
								string langtext = reader.GetString(10);
								if (langtext != null)
								{
									foreach (IPosition position2 in beleg.Positionen)
									{
										if (position2.PositionsTyp == PositionsTyp.Textposition && position2 is ITextPosition textPosition2 && Converter.ConvertRtfToText(textPosition2.Rtf) == langtext)
										{
											if (textPosition2.BelegPosition != index)
											{
												textPosition2.BelegPosition = index;
												textPosition2.Save();
											}
											textFound = true;
											break;
										}
									}
									if (!textFound)
									{
										BestellungTextPosition newTextPosition = new BestellungTextPosition(beleg);
										newTextPosition.Rtf = Converter.ConvertTextToRtf(langtext, WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
										newTextPosition.BelegPosition = index;
										newTextPosition.Save();
										if (!dtBelegPos.Rows.Contains(belPosID))
										{
											DataRow newRow = dtBelegPos.NewRow();
											newRow["KHKBelegID"] = khkBelegID;
											newRow["KHKBelegPosID"] = belPosID;
											newRow["ZpAvBelegID"] = beleg.ID;
											newRow["ZpAvBelegPosID"] = newTextPosition.ID;
											newRow["ZpAvBelegPosTyp"] = 'T';
											dtBelegPos.Rows.Add(newRow);
										}
									}
								}
							}
						}
					}
					// Position numbers are made unique in a sorted map: article positions first,
					// then all other positions. Any position whose number is already taken goes to
					// the duplicates list.
					if (beleg.Modified)
					{
						List<IPosition> duplicates = new List<IPosition>();
						SortedDictionary<int, IPosition> byPosition = new SortedDictionary<int, IPosition>();
						foreach (IArtikelPosition artikelPosition in beleg.ArtikelPositionen)
						{
							if (byPosition.ContainsKey(artikelPosition.BelegPosition))
							{
								duplicates.Add(artikelPosition);
							}
							else
							{
								byPosition.Add(artikelPosition.BelegPosition, artikelPosition);
							}
						}
						foreach (IPosition position in beleg.Positionen)
						{
							if (!(position is IArtikelPosition))
							{
								if (byPosition.ContainsKey(position.BelegPosition))
								{
									duplicates.Add(position);
								}
								else
								{
									byPosition.Add(position.BelegPosition, position);
								}
							}
						}
						// Each duplicate gets the lowest number still free, counting up from 1
						// across all duplicates, e.g. numbers 1, 1, 1, 3 become 1, 2, 4, 3.
						int freePosition = 1;
						if (duplicates.Count > 0)
						{
							foreach (IPosition duplicate in duplicates)
							{
								while (byPosition.ContainsKey(freePosition))
								{
									freePosition++;
								}
								duplicate.BelegPosition = freePosition;
								byPosition.Add(freePosition, duplicate);
								duplicate.Save();
							}
						}
						// The position list is rebuilt in ascending number order before the
						// document is saved.
						beleg.Positionen.Clear();
						foreach (int key in byPosition.Keys)
						{
							beleg.Positionen.Add(byPosition[key]);
						}
						beleg.Save();
					}
					decimal nettoGesamtWert = beleg.NettoGesamtWert;
					decimal steuerBetrag = beleg.SteuerBetrag;
					// The check runs when either the net total or the tax differs from the KHK
					// values.
					if (!(sollNetto == nettoGesamtWert) || !(sollSteuer == steuerBetrag))
					{
						_ = beleg.ArtikelPositionen.Count;
						// A net total equal to twice the KHK net after rounding to two decimals,
						// e.g. 200.00 against 100.00, is treated as doubled positions. Only orders
						// are handled this way; other document types get no notification in this
						// case.
						if (Math.Round(nettoGesamtWert / 2.0000m, 2) == sollNetto)
						{
							if (beleg.BelegTyp == BelegTyp.AutomatischerAuftrag || beleg.BelegTyp == BelegTyp.Auftrag)
							{
								// Positions are split by whether InRechnung is zero. The
								// correction below runs only when the two counts are equal or one
								// of them is zero.
								int ohneRechnung = 0;
								int mitRechnung = 0;
								foreach (IArtikelPosition artikelPosition in beleg.ArtikelPositionen)
								{
									if (artikelPosition.InRechnung == 0.00m)
									{
										ohneRechnung++;
									}
									else
									{
										mitRechnung++;
									}
								}
								Dictionary<int, decimal> originalRabatt = new Dictionary<int, decimal>();
								// With equal nonzero counts, every invoiced position gets a 100 %
								// discount. When one group is empty, positions are discounted from
								// the start until the counter, lowered by 2 each time, reaches
								// zero or less: 4 positions give 2 discounted, 3 give 2.
								if (ohneRechnung == mitRechnung || ohneRechnung == 0 || mitRechnung == 0)
								{
									foreach (IArtikelPosition artikelPosition in beleg.ArtikelPositionen)
									{
										if (artikelPosition.InRechnung != 0.00m || ohneRechnung == 0 || mitRechnung == 0)
										{
											originalRabatt.Add(artikelPosition.ID, artikelPosition.Rabatt);
											artikelPosition.Rabatt = 100.00m;
											artikelPosition.Save();
										}
										if (ohneRechnung == 0)
										{
											mitRechnung -= 2;
											if (mitRechnung > 0)
											{
												continue;
											}
											break;
										}
										if (mitRechnung == 0)
										{
											ohneRechnung -= 2;
											if (ohneRechnung <= 0)
											{
												break;
											}
										}
									}
									// If the discounted totals now match the KHK net or tax, the
									// discounted positions are deleted; otherwise their original
									// discounts are restored.
									decimal nettoGesamtWert2 = beleg.NettoGesamtWert;
									decimal steuerBetrag2 = beleg.SteuerBetrag;
									if (sollNetto == nettoGesamtWert2 || sollSteuer == steuerBetrag2)
									{
										foreach (int id in originalRabatt.Keys)
										{
											// The follow-position lookup is tried first and the
											// base-position lookup second, since the saved IDs do
											// not record which kind each position is.
											IArtikelPosition artikelPosition = beleg.ArtikelPositionen.GetByID(id, IstBasisArtikelPosition: false);
											if (artikelPosition == null)
											{
												artikelPosition = beleg.ArtikelPositionen.GetByID(id, IstBasisArtikelPosition: true);
											}
											if (artikelPosition != null)
											{
												artikelPosition.Delete();
											}
										}
									}
									else
									{
										foreach (int id in originalRabatt.Keys)
										{
											IArtikelPosition artikelPosition = beleg.ArtikelPositionen.GetByID(id, IstBasisArtikelPosition: false);
											if (artikelPosition == null)
											{
												artikelPosition = beleg.ArtikelPositionen.GetByID(id, IstBasisArtikelPosition: true);
											}
											if (artikelPosition != null)
											{
												artikelPosition.Rabatt = originalRabatt[id];
												artikelPosition.Save();
											}
										}
									}
								}
							}
						}
						else
						{
							// Outside the doubled case, any net difference is reported unless it
							// is explained.
							decimal differenz = sollNetto - nettoGesamtWert;
							if (differenz != 0.00m)
							{
								// A zero net is replaced by a tiny value to avoid dividing by
								// zero; the huge ratio this gives never equals the tax rate.
								if (nettoGesamtWert == 0.00m)
								{
									nettoGesamtWert = 0.000000001m;
								}
								// No notification is raised when the KHK net equals this net
								// multiplied by the sales tax rate, compared to three decimals, or
								// when the first article position's Bezeichnung2 contains "MTZ".
								if (!(Math.Round(sollNetto / nettoGesamtWert, 3) == fibuParam.SteuerschlüsselVerkauf.Steuersatz) && (beleg.ArtikelPositionen.Count <= 0 || !beleg.ArtikelPositionen[0].Bezeichnung2.Contains("MTZ")))
								{
									ZephirEvents.Notification(Sprachtools.Translate("Beleg {0} {1} mit {2} Differenz.\r\n    Soll: {3} Steuer: {4}", beleg.BelegTyp.TypName(), beleg.BelegNummer, differenz, sollNetto, sollSteuer));
								}
							}
						}
					}
				}
				finally
				{
					// Runs for every document loaded, including those skipped by the continue
					// above, so none stays in edit mode.
					if (beleg.Editiermodus)
					{
						beleg.LeaveEditmode();
					}
				}
			}
			// The mapping datasets are written back with schema, so the added and removed mapping
			// rows are kept after the run.
			if (filenameBlg != null && dsBelege != null)
			{
				dsBelege.WriteXml(filenameBlg, XmlWriteMode.WriteSchema);
			}
			if (filenameBlgPos != null && dsBelegPos != null)
			{
				dsBelegPos.WriteXml(filenameBlgPos, XmlWriteMode.WriteSchema);
			}
		}
	}
}
