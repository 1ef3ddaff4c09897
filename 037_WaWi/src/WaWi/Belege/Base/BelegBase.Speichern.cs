/*
 * Recomputes a purchasing document's due dates from its positions, locks the document and its
 * related main documents for editing, and writes header changes to the einkaufbeleg table. Save
 * and QuickSave both need edit mode and the admin role for the document type. Each runs its writes
 * in one transaction that also saves the address when modified, marks the row locker as modified
 * and saves History before committing. QuickSave writes only the columns picked by its flag bits.
 * QueryEditmode locks the related main documents first, sharing one token and one pool of locked
 * IDs passed by ref, and then locks and reloads this document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base.Helper;

namespace WaWi.Belege.Base
{
	public abstract partial class BelegBase : BelegExt, WaWi.Belege.Interfaces.IBeleg, DatabaseLibrary.Base.IDatensatzExt, DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow, DatabaseLibrary.Base.ILockableDatensatz2, DatabaseLibrary.Base.ILockableDatensatz, WaWi.Artikel.Lagerverwaltung.Lagerhistory.ILagerbewegung, IDisposable
	{
		/// <summary>
		/// Uses Override false, so only main document types are recomputed and only positions with
		/// quantity still open are considered.
		/// </summary>
		public bool NeueLieferfristBerechnen()
		{
			return this.NeueLieferfristBerechnen(false);
		}

		/// <summary>
		/// Returns true when the due date or the confirmed due date differs from its value before
		/// the call. Both are rebuilt as the earliest date over the eligible positions. For
		/// example, positions due on the 5th and the 3rd give the 3rd.
		/// </summary>
		public bool NeueLieferfristBerechnen(bool Override)
		{
			// History is switched off so that clearing and re-deriving the dates is not logged as
			// user edits. It is switched back on at the end, also when an exception occurs in
			// between.
			this.History.Enabled = false;
			// The previous values serve as fallbacks and as the baseline for the return value.
			ZephirDate zephirDate = this.FälligkeitsDatum;
			ZephirDate zephirDate2 = this.fälligkeitsDatumBestätigt;
			try
			{
			// Recomputation needs a main document type or Override, at least one article position,
			// and a document that is not a cash receipt.
			if ((WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(this.belegTyp) || Override) && this.ArtikelPositionen.Count != 0 && !this.IstKassenbeleg)
			{
				this.FälligkeitsDatum = null;
				this.FälligkeitsDatumBestätigt = null;
				foreach (IArtikelPosition artikelPosition in this.ArtikelPositionen)
				{
					// Heading and copy positions never count. Without Override, a position counts
					// only while its order position has AbgerufeneMenge below Menge.
					if (artikelPosition.PositionsTyp != PositionsTyp.Überschrift && artikelPosition.PositionsTyp != PositionsTyp.Kopierposition && (Override || artikelPosition.BestellungsPosition.AbgerufeneMenge < artikelPosition.BestellungsPosition.Menge))
					{
						// The first eligible position sets the date even when its own date is
						// null. Later positions replace it only with a non-null, earlier date.
						if (this.FälligkeitsDatum == null || (artikelPosition.FälligkeitsDatum != null && artikelPosition.FälligkeitsDatum.Date < this.FälligkeitsDatum.Date))
						{
							this.FälligkeitsDatum = artikelPosition.FälligkeitsDatum;
						}
						// Only non-null confirmed dates are taken, and the earliest one wins.
						if ((this.FälligkeitsDatumBestätigt == null && artikelPosition.bestFälligkeitsDatum != null) || (artikelPosition.bestFälligkeitsDatum != null && artikelPosition.bestFälligkeitsDatum.Date < this.FälligkeitsDatumBestätigt.Date))
						{
							this.FälligkeitsDatumBestätigt = artikelPosition.bestFälligkeitsDatum;
						}
					}
				}
			}
			// If no position supplied a date, the previous due date is restored. If there was
			// none, the database's current date is used.
			if (this.FälligkeitsDatum == null)
			{
				this.FälligkeitsDatum = (zephirDate ?? new ZephirDate(this.dbConn.GetDate()));
			}
			// No confirmed date came from the positions, but one existed before. num counts
			// positions that have no confirmed date or nothing left open. num starts at -1 when
			// the type condition fails, and then the old value is always kept.
			if (this.FälligkeitsDatumBestätigt == null && zephirDate2 != null)
			{
				int count = this.ArtikelPositionen.Count;
				int num = -1;
				if ((WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(this.belegTyp) || Override) && count != 0 && !this.IstKassenbeleg)
				{
					num = 0;
					foreach (IArtikelPosition artikelPosition2 in this.ArtikelPositionen)
					{
						if (artikelPosition2.bestFälligkeitsDatum == null)
						{
							num++;
						}
						else
						{
							decimal value = 0m;
							// For a down-payment invoice, the open quantity is Menge minus the
							// larger of AbschlagsMenge and InRechnung. Menge 10, AbschlagsMenge 4
							// and InRechnung 6 leave 4 open.
							if (BelegBase.IsAbschlagsrechnung(this))
							{
								decimal d = artikelPosition2.Menge;
								decimal d2 = Math.Max(artikelPosition2.AbschlagsMenge, artikelPosition2.InRechnung);
								if (artikelPosition2.PosMengeImHB != 0m)
								{
									d = FMath.Round(d2 * 100m / artikelPosition2.PosMengeImHB);
								}
								d = 100m - d;
								value = artikelPosition2.Menge - d2;
							}
							else
							{
								// For other types, the open quantity is Menge minus the quantity
								// already called off.
								value = artikelPosition2.Menge - artikelPosition2.AbgerufeneMenge;
							}
							if (value <= 0m)
							{
								num++;
							}
						}
					}
				}
				// The confirmed date stays null only when every position was counted. With 3
				// positions and num 3 it is cleared; with num 2 the old date returns.
				this.FälligkeitsDatumBestätigt = ((num > 0 && num == count) ? null : zephirDate2);
			}
			}
			finally
			{
				// The finally block turns History back on even when the recalculation throws.
				this.History.Enabled = true;
			}
			return zephirDate != this.FälligkeitsDatum || this.FälligkeitsDatumBestätigt != zephirDate2;
		}

		/// <summary>
		/// Assigns the three supplier description fields directly rather than through properties.
		/// </summary>
		public void Only4Import(string L1, string L2, string L3)
		{
			this.lieferantenBez = L1;
			this.lieferantenBez2 = L2;
			this.lieferantenBez3 = L3;
		}

		/// <summary>
		/// Delegates the lookup for the whole document to the static helper.
		/// </summary>
		public bool ProformarechnungFinden(out bool IstBezahlt, out decimal GezahlterBetrag)
		{
			return BelegBase.Finde_Proformarechnungen(this, out IstBezahlt, out GezahlterBetrag);
		}

		/// <summary>
		/// Finds the proforma and down-payment invoices linked to one position through the shared
		/// order position ID. IstBezahlt is true only when every invoice found is paid, and
		/// GezahlterBetrag sums their fpBezahlt values. When none is found, the method returns
		/// false, with false and 0.
		/// </summary>
		public bool ProformarechnungFinden(out bool IstBezahlt, out decimal GezahlterBetrag, int PosID)
		{
			// Throws for a proforma document, because only follow-up documents may call this
			// overload.
			if (WindowsControlLibrary.Belege.BelegTypen.IsProformarechnung(this.belegTyp))
			{
				throw new InvalidOperationException(Sprachtools.Translate("Diese Methode ist nur für Folgebelege gültig, die selbst keine Proformarechnungen sind."));
			}
			string commandText;
			// For a main document, PosID is matched against the order positions table. For a
			// follow-up document it is matched against the purchasing positions table. Both then
			// join other positions through BestellungArtikelPositionenID.
			if (WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(this.belegTyp))
			{
				commandText = "SELECT pr.fpBezahlt,pr.BelegID AS ID,pr.bBezahlt FROM bestellungartikelpositionen rpos,einkaufartikelpositionen prpos,einkaufbeleg pr WHERE rpos.BestellungID=? AND rpos.BestellungArtikelPositionenID=? AND rpos.BestellungArtikelPositionenID=prpos.BestellungArtikelPositionenID AND (pr.BelegTyp=? OR pr.BelegTyp=?) AND prpos.BelegID=pr.BelegID GROUP by pr.BelegID";
			}
			else
			{
				commandText = "SELECT pr.fpBezahlt,pr.BelegID AS ID,pr.bBezahlt FROM einkaufartikelpositionen rpos,einkaufartikelpositionen prpos,einkaufbeleg pr WHERE rpos.BelegID=? AND rpos.EinkaufArtikelPositionenID=? AND rpos.BestellungArtikelPositionenID=prpos.BestellungArtikelPositionenID AND (pr.BelegTyp=? OR pr.BelegTyp=?) AND prpos.BelegID=pr.BelegID GROUP by pr.BelegID";
			}
			// The four parameters follow the order of the placeholders: document ID, position ID,
			// then the two document types.
			IDataReaderEx resultReaderEx = this.dbConn.getResultReaderEx(commandText, new Parameter[]
			{
				new Parameter("BelegID", this.ID),
				new Parameter("ArtikelID", PosID),
				new Parameter("BelegTyp", BelegTyp.Proformarechnung),
				new Parameter("BelegTyp", BelegTyp.Abschlagsrechnung)
			});
			bool result;
			using (resultReaderEx)
			{
				if (resultReaderEx.Read())
				{
					IstBezahlt = resultReaderEx.GetBoolean("bBezahlt");
					GezahlterBetrag = resultReaderEx.GetNullsafeDecimal("fpBezahlt");
					// Example: a paid invoice with 100 and an unpaid one with 50 give IstBezahlt
					// false and GezahlterBetrag 150.
					while (resultReaderEx.Read())
					{
						if (!resultReaderEx.GetBoolean("bBezahlt"))
						{
							IstBezahlt = false;
						}
						GezahlterBetrag += resultReaderEx.GetNullsafeDecimal("fpBezahlt");
					}
					result = true;
				}
				else
				{
					IstBezahlt = false;
					GezahlterBetrag = 0m;
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Each shorter overload builds a fresh HauptbelegeHelper from this document and any
		/// already locked transfer IDs, then calls the ref overload. The first two pass the
		/// locker's current token.
		/// </summary>
		public bool QueryEditmode()
		{
			HauptbelegeHelper hauptbelegeHelper = new HauptbelegeHelper(null, this);
			return this.QueryEditmode(true, this.rowLocker.Token, ref hauptbelegeHelper);
		}

		public bool QueryEditmode(bool HauptbelegeSperren)
		{
			HauptbelegeHelper hauptbelegeHelper = new HauptbelegeHelper(null, this);
			return this.QueryEditmode(HauptbelegeSperren, this.rowLocker.Token, ref hauptbelegeHelper);
		}

		public bool QueryEditmode(bool HauptbelegeSperren, WindowsControlLibrary.Base.Helper.Token Token)
		{
			HauptbelegeHelper hauptbelegeHelper = new HauptbelegeHelper(null, this);
			return this.QueryEditmode(HauptbelegeSperren, Token, ref hauptbelegeHelper);
		}

		public bool QueryEditmode(bool HauptbelegeSperren, WindowsControlLibrary.Base.Helper.Token Token, ReadOnlyCollection<int> GesperrteÜberführungsBelegIDs)
		{
			HauptbelegeHelper hauptbelegeHelper = new HauptbelegeHelper(GesperrteÜberführungsBelegIDs, this);
			return this.QueryEditmode(HauptbelegeSperren, Token, ref hauptbelegeHelper);
		}

		/// <summary>
		/// Returns false when the document is disposed, or when it is already recorded as locked
		/// but the locker reports Locked. Returns true only when the row locker grants edit mode.
		/// Lock conflicts surface as ApplicationException.
		/// </summary>
		public bool QueryEditmode(bool HauptbelegeSperren, WindowsControlLibrary.Base.Helper.Token Token, ref HauptbelegeHelper gesperrteHauptbelegePool)
		{
			if (this.disposed)
			{
				return false;
			}
			// A null token falls back to the locker's token, which is created first if the locker
			// has none.
			if (Token == null)
			{
				if (this.RowLockerToken == null)
				{
					this.rowLocker.SetToken(new WindowsControlLibrary.Base.Helper.Token());
				}
				Token = this.rowLocker.Token;
			}
			// Related main documents are locked before this row. They are locked with
			// HauptbelegeSperren false, so the recursion goes one level deep, and all share Token
			// and the pool.
			if (HauptbelegeSperren)
			{
				bool flag = false;
				// For return documents, main-document status comes from IstRetoureHauptbeleg
				// rather than from the type alone.
				if (WindowsControlLibrary.Belege.BelegTypen.IsRetourebeleg(this.belegTyp))
				{
					flag = (this.IstRetoureHauptbeleg() == RetoureTyp.Hauptbeleg);
				}
				else
				{
					flag = WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(this.belegTyp);
				}
				if (flag)
				{
					try
					{
						// A main document skips IDs already held by the controller or the pool.
						// Each newly locked ID goes into the controller's list, HauptBelege and
						// the pool, so a duplicate ID is locked once.
						foreach (int num in this.HauptbelegeIDs_Komplett)
						{
							if (!this.belegController.HatGesperrtenBeleg(num) && !gesperrteHauptbelegePool.ContainsKey(num))
							{
								IBeleg beleg = Belegcontroller.Lade_Beleg(num);
								beleg.QueryEditmode(false, Token, ref gesperrteHauptbelegePool);
								this.AddGesperrtenBeleg(num);
								this.HauptBelege.Add(num);
								gesperrteHauptbelegePool.Add(num);
							}
						}
					}
					catch (ApplicationException ex)
					{
						// The nested QueryEditmode wraps an EditmodeFailedException in an
						// ApplicationException, as the catch at the end of this method does. The
						// inner exception supplies the user holding the lock.
						EditmodeFailedException ex2 = (EditmodeFailedException)ex.InnerException;
						throw new ApplicationException(Sprachtools.Translate("Der Beleg {0} kann nicht bearbeitet werden, da ein dazugehöriger Hauptbeleg bereits von {1} bearbeitet wird bzw. gesperrt wurde.", new object[]
						{
							this.VolleNummer,
							ex2.User.VollName
						}), ex2);
					}
				}
				else
				{
					try
					{
						// A follow-up document loads every main document. It locks one unless that
						// document is in edit mode and already in this document's own locked list.
						// These IDs are not added to HauptBelege.
						foreach (int num2 in this.HauptbelegeIDs_Komplett)
						{
							IBeleg beleg2 = Belegcontroller.Lade_Beleg(num2);
							if (!beleg2.Editiermodus || !this.gesperrteHauptBelege.ContainsKey(num2))
							{
								beleg2.QueryEditmode(false, Token, ref gesperrteHauptbelegePool);
								this.AddGesperrtenBeleg(num2);
								gesperrteHauptbelegePool.Add(num2);
							}
						}
					}
					catch (ApplicationException ex3)
					{
						EditmodeFailedException ex4 = (EditmodeFailedException)ex3.InnerException;
						throw new ApplicationException(Sprachtools.Translate("Der Beleg {0} kann nicht bearbeitet werden, da ein dazugehöriger Hauptbeleg bereits von {1} bearbeitet wird bzw. gesperrt wurde.", new object[]
						{
							this.VolleNummer,
							ex4.User.VollName
						}), ex4);
					}
				}
			}
			try
			{
				// A document already registered as locked but reported Locked by the locker gets
				// temporary edit mode and returns false without throwing.
				if (gesperrteHauptbelegePool.ContainsKey(this.belegID) || this.belegController.HatGesperrtenBeleg(this.belegID))
				{
					if (this.rowLocker.CheckEditmode(this.belegID) == LockStatus.Locked)
					{
						this.rowLocker.SetTempEditiermodus(true, -1);
						return false;
					}
				}
				bool result = false;
				// When positions are already loaded, the header is loaded without positions. The
				// linked IDs and positions are then synchronised; otherwise the header load also
				// loads positions.
				if (this.rowLocker.QueryEditmode(Token))
				{
					bool flag2 = this.positionen != null && this.positionen.Count > 0;
					this.LadeBelegkopf(!flag2);
					if (flag2)
					{
						this.FindeVerknüpfteBelegIDs(false);
						this.Sync_Belegpositionen_Intern();
					}
					result = true;
				}
				// The document is registered as locked even when the locker refused edit mode.
				this.AddGesperrtenBeleg(this.belegID);
				if (WindowsControlLibrary.Belege.BelegTypen.IsRechnungsbeleg(this.belegTyp))
				{
					// For invoice documents, the catalogue IDs are prepared here. Save adds to
					// them and updates their timestamps after committing.
					this.LfKatIDs = Lieferantenkatalog.PrepareEKVK_Timestamp(this, this.BsArtIDs);
				}
				return result;
			}
			catch (EditmodeFailedException ex5)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Beleg {0} kann nicht bearbeitet werden, da er bereits von {1} bearbeitet wird bzw. gesperrt wurde.", new object[]
				{
					this.VolleNummer,
					ex5.User.VollName
				}), ex5);
			}
		}

		/// <summary>
		/// Loads the main document and its position through the controller, fills the position's
		/// document-dependent values, and records the main document ID.
		/// </summary>
		public BasisArtikelPosition QueryHauptBelegPos(int BestellungID, int BestellungsPositionID)
		{
			IBeleg beleg = this.belegController.Lade_Beleg(BestellungID);
			BasisArtikelPosition basisArtikelPosition = this.belegController.Lade_HauptbelegArtikelPosition(beleg, BestellungsPositionID);
			basisArtikelPosition.BelegAbhängigeWerteLaden(beleg);
			this.AddHauptBeleg(BestellungID);
			return basisArtikelPosition;
		}

		/// <summary>
		/// A new document always goes through the full Save. Otherwise edit mode is taken
		/// temporarily if missing, and flag makes sure it is released again in finally.
		/// </summary>
		public void QuickSave(QuickSaveEnumBeleg Param)
		{
			if (this.isnew)
			{
				this.Save();
				return;
			}
			bool flag = false;
			if (!this.Editiermodus)
			{
				this.QueryEditmode(false);
				if (!this.Editiermodus)
				{
					throw new ApplicationException(Sprachtools.Translate("Der Beleg kann nicht gespeichert werden, da er nicht im Bearbeitungsmodus ist."));
				}
				flag = true;
			}
			// Without admin rights on the role for this document type, the method returns
			// silently. Any lock taken above is released before returning.
			if (!User.Current.RolePermission(WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(this.belegTyp) ? "0B" : "11", RoleAccess.admin))
			{
				if (flag)
				{
					this.LeaveEditmode(false, this);
				}
				return;
			}
			// DummyTransaction gives the catch block an object to roll back until a real
			// transaction starts.
			IDbTransaction dbTransaction = DummyTransaction.Instance;
			try
			{
				ParameterArray parameterArray = new ParameterArray();
				// Walks the 32 bits from low to high, handling each set bit and then clearing it,
				// and stops once none remain. For Param 5, bit 0 is handled, bit 1 is skipped, and
				// bit 2 is handled before the loop ends.
				uint num = (uint)Param;
				uint num2 = 1U;
				for (int i = 0; i < 32; i++)
				{
					if ((num2 & num) != 0U)
					{
						// A set bit with no matching case is cleared without adding a column.
						switch ((QuickSaveEnumBeleg)num2)
						{
						case QuickSaveEnumBeleg.ArchivFlag:
							parameterArray.Add(new Parameter("bArchiv", this.archiv));
							break;
						case QuickSaveEnumBeleg.Ausgedruckt:
							// For a cash receipt printed as an order confirmation, printing also
							// sets the confirmed flag and the current database time.
							if (this.belegTyp == BelegTyp.Kassenbeleg && this.DruckAsAUBestätigung)
							{
								if (this.ausgedruckt)
								{
									this.Bestätigt = true;
									this.AUbestätigtAm = new ZephirDate(this.dbConn.GetDateTime());
								}
								parameterArray.Add(new Parameter("bBestaetigt", this.bestätigt));
								parameterArray.Add(new Parameter("dateAUbestAm", this.aUBestätigtAm));
							}
							parameterArray.Add(new Parameter("Druckstatus", this.ausgedruckt));
							break;
						case QuickSaveEnumBeleg.BelegTyp:
							parameterArray.Add(new Parameter("BelegTyp", (int)this.belegTyp));
							break;
						case QuickSaveEnumBeleg.TypSchluessel:
							parameterArray.Add(new Parameter("eTypSchluessel", (int)this.typSchlüssel));
							break;
						case QuickSaveEnumBeleg.Bezahlt:
							parameterArray.Add(new Parameter("bBezahlt", this.bezahlt));
							break;
						case QuickSaveEnumBeleg.Wechselgeld:
							// Zero amounts for change and already paid are not written, so the
							// stored column keeps its value.
							if (this.wechselgeld != 0m)
							{
								parameterArray.Add(new Parameter("fpRueckgeld", this.wechselgeld));
							}
							break;
						case QuickSaveEnumBeleg.BereitsBezahlt:
							if (this.bereitsBezahlt != 0m)
							{
								parameterArray.Add(new Parameter("fpBezahlt", this.bereitsBezahlt));
							}
							break;
						case QuickSaveEnumBeleg.dateFaellig:
							parameterArray.Add(new Parameter("dateBestFaellig", this.fälligkeitsDatumBestätigt));
							parameterArray.Add(new Parameter("dateFaellig", this.fälligkeitsDatum));
							break;
						case QuickSaveEnumBeleg.IstFix:
							parameterArray.Add(new Parameter("bFix", this.istFix));
							break;
						case QuickSaveEnumBeleg.Preisliste:
							parameterArray.Add(new Parameter("Preisliste", this.preisliste));
							break;
						case QuickSaveEnumBeleg.StatusFlags:
							parameterArray.AddRange(new Parameter[]
							{
								new Parameter("bRechnungErhalten", this.rechnungErhalten),
								new Parameter("bVorgangAbgeschlossen", this.vorgangAbgeschlossen),
								new Parameter("bWareErhalten", this.wareErhalten)
							});
							break;
						case QuickSaveEnumBeleg.LetzteZahlung:
							parameterArray.Add(new Parameter("dateLetzteZahlung", this.letzteZahlung));
							break;
						}
						num &= (uint.MaxValue ^ num2);
					}
					if (num == 0U)
					{
						break;
					}
					num2 <<= 1;
				}
				// A transaction is opened only when at least one column was collected. The
				// modified flag is cleared only after commit.
				if (parameterArray.Count > 0)
				{
					dbTransaction = this.dbConn.BeginTransaction();
					this.dbConn.UpdateValues("einkaufbeleg", "BelegID=" + this.ID.ToString(), parameterArray.ToArray());
					if (this.modified)
					{
						this.Anschrift.Save();
					}
					this.rowLocker.Modify();
					this.History.Save();
					dbTransaction.Commit();
					this.modified = false;
				}
			}
			catch
			{
				dbTransaction.Rollback();
				throw;
			}
			finally
			{
				// Errors while leaving edit mode are swallowed, so they cannot hide the save
				// outcome or the original exception.
				if (flag)
				{
					try
					{
						this.LeaveEditmode(false, this);
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Sets the invoice partner, contact and contact description on every listed document in
		/// one UPDATE on the connection's transaction. An invalid ID is written as NULL. The IDs
		/// are joined with commas, so [3, 8, 9] becomes "3,8,9".
		/// </summary>
		public void RechnungsadressenAktualisieren(List<int> IDListe)
		{
			try
			{
				this.dbConn.BeginTransaction();
				string commandText = "";
				string text = "";
				if (IDListe.Count == 1)
				{
					text = IDListe[0].ToString();
				}
				else
				{
					int num = 0;
					foreach (int num2 in IDListe)
					{
						num++;
						text += num2.ToString();
						if (num != IDListe.Count)
						{
							text += ",";
						}
					}
				}
				commandText = string.Concat(new string[]
				{
					"UPDATE einkaufbeleg SET RechnungGeschaeftspartnerID=",
					DatensatzToolkit.IsValidID(this.rechnunggeschäftspartnerID) ? this.rechnunggeschäftspartnerID.ToString() : "NULL",
					",RechnungAnsprechID=",
					DatensatzToolkit.IsValidID(this.rechnungansprID) ? this.rechnungansprID.ToString() : "NULL",
					",aRechnungAnspBez=?",
					" WHERE BelegID IN (",
					text,
					")"
				});
				this.dbConn.nonquery(commandText, new Parameter[]
				{
					new Parameter("aRechnungAnspBez", this.RechnungAnspBezeichnung)
				});
				this.dbConn.Commit();
			}
			catch (Exception)
			{
				this.dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Counts the distinct purchasing documents of the listed types whose positions refer to
		/// this document's order positions. Returns 0 when the query yields no row.
		/// </summary>
		public int RechnungsbelegeAusgeben()
		{
			IList singleColumn_Int = this.dbConn.getSingleColumn_Int32("SELECT COUNT(DISTINCT eb.belegid) FROM bestellungartikelpositionen bap" + string.Format(" JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID AND bap.BestellungID={0}", this.ID) + " JOIN einkaufbeleg eb ON eb.BelegID=eap.BelegID" + string.Format(" WHERE eb.belegtyp IN({0},{1},{2},{3},{4},{5})", new object[]
			{
				536870917,
				1610612741,
				(int)BelegTyp.Proformarechnung,
				(int)BelegTyp.Abschlagsrechnung,
				(int)BelegTyp.Gutschrift,
				7
			}), Array.Empty<Parameter>());
			if (singleColumn_Int != null && singleColumn_Int.Count > 0)
			{
				return Convert.ToInt32(singleColumn_Int[0]);
			}
			return 0;
		}

		public void RegisterArtikelPosition(IArtikelPosition Pos)
		{
			this.ArtikelPositionen.Register(Pos);
		}

		/// <summary>
		/// Reloads the header, then the positions, then recomputes statistics.
		/// </summary>
		public void Reload()
		{
			this.LadeBelegkopf(true);
			this.LadePositionen();
			this.UpdateStats(false);
		}

		/// <summary>
		/// A disposed document drops its controller reference before the controller removes it. A
		/// live document is moved into a new weak controller instead.
		/// </summary>
		internal void RemoveBelegController3()
		{
			if (this.belegController != null)
			{
				Trace.WriteLine("REMOVE " + this.TRACE_Kennung() + " aus " + this.belegController.TRACE_Kennung(), "><<°>");
				if (this.disposed)
				{
					BelegController belegController = this.belegController;
					this.belegController = null;
					belegController.Remove_Beleg(this.belegID, true);
					return;
				}
				this.belegController.TransferBeleg_Q2Z(BelegController.CreateBelegControllerWeak(), this, true, false);
			}
		}

		/// <summary>
		/// Removes the ID from the controller's and this document's lists. Returns whether this
		/// document's own list held it.
		/// </summary>
		public bool RemoveGesperrtenBeleg(int BelegID)
		{
			if (this.belegController != null)
			{
				this.belegController.RemoveGesperrtenBeleg(BelegID);
			}
			return this.gesperrteHauptBelege.Remove(BelegID);
		}

		/// <summary>
		/// Only a modified document reverts History and clears the flag.
		/// </summary>
		public void Reject()
		{
			if (this.modified)
			{
				this.History.Reject();
				this.modified = false;
			}
		}

		/// <summary>
		/// Clears the statistics and modified flags without notifying the row locker.
		/// </summary>
		public void ResetModified()
		{
			this.needStatsUpdate = false;
			this.modified = false;
		}

		public void ResetTempEditiermodus()
		{
			this.rowLocker.SetTempEditiermodus(false, -1);
		}

		public void Save()
		{
			this.Save(null);
		}

		/// <summary>
		/// Throws outside edit mode, and returns silently without the admin role. Every write,
		/// including the number pool delete, runs in one transaction.
		/// </summary>
		private void Save(WindowsControlLibrary.Base.Helper.Token Token)
		{
			if (!this.Editiermodus)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Beleg kann nicht gespeichert werden, da er nicht im Bearbeitungsmodus ist."));
			}
			if (!User.Current.RolePermission(WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(this.belegTyp) ? "0B" : "11", RoleAccess.admin))
			{
				return;
			}
			IDbTransaction dbTransaction = DummyTransaction.Instance;
			try
			{
				dbTransaction = this.dbConn.BeginTransaction();
				// The document number is removed from the number pool inside the transaction, so a
				// rollback restores the entry.
				this.dbConn.nonquery("DELETE FROM belegnummern_pool" + string.Format(" WHERE BelegTyp={0} AND Belegnummer={1}", (int)this.belegTyp, this.belegnummer.ToString()), Array.Empty<Parameter>());
				if (this.isnew)
				{
					// isnew is cleared only after the insert has succeeded.
					this.belegID = this.dbConn.InsertValues_ID("einkaufbeleg", this.GetParams());
					this.isnew = false;
					// After the insert the document has an ID, so a new row locker is created.
					// Edit mode is then taken with a token, which also locks the main documents.
					this.rowLocker = this.CreateDataRowLocker();
					if (Token == null)
					{
						Token = new WindowsControlLibrary.Base.Helper.Token();
					}
					this.QueryEditmode(true, Token);
				}
				else
				{
					// Positions are numbered from 1 before their texts are saved.
					int num = 1;
					if (this.Positionen != null)
					{
						this.BelegPositionSetzen(num);
						Dictionary<int, object> dictionary = new Dictionary<int, object>();
						foreach (IPosition position in this.Positionen)
						{
							if (!position.IstSuperPosition)
							{
								dictionary.Add(position.BelegPosition, null);
							}
						}
					}
					if (this.ArtikelPositionen != null)
					{
						foreach (IArtikelPosition artikelPosition in this.ArtikelPositionen)
						{
							// Texts are saved only for the two concrete position classes; other
							// implementations are skipped.
							if (artikelPosition is BasisArtikelPosition)
							{
								(artikelPosition as BasisArtikelPosition).SaveTexte(true, false);
							}
							else if (artikelPosition is FolgeArtikelPosition)
							{
								(artikelPosition as FolgeArtikelPosition).SaveTexte(true, false);
							}
						}
					}
					// Only a modified document updates statistics, the change timestamp and its
					// address. The version is raised only while wasChanged is false, so repeated
					// saves raise it once. A missing address aborts the save.
					if (this.modified)
					{
						this.UpdateStats(false);
						this.geändert = new ZephirDate(this.dbConn.GetDateTime());
						if (!this.wasChanged)
						{
							this.version++;
							this.wasChanged = true;
						}
						if (this.Anschrift == null)
						{
							throw new Exception(Sprachtools.Translate("Die Anschrift ist leer."));
						}
						this.Anschrift.Save();
					}
					// After the checks, the due dates are recomputed. The document date is used
					// when no due date results.
					this.KomplettPrüfung();
					this.NeueLieferfristBerechnen();
					if (this.fälligkeitsDatum == null)
					{
						this.FälligkeitsDatum = this.BelegDatum;
					}
					// Return and take-back orders check their number for uniqueness. A clash goes
					// to the duplicate handler below, which reports the number as taken.
					if (WindowsControlLibrary.Belege.BelegTypen.IstRückgabeauftrag(this.belegTyp) || WindowsControlLibrary.Belege.BelegTypen.IstRücknahmeauftrag(this.belegTyp))
					{
						if (!this.ÜberprüfeBelegnummer())
						{
							throw new ZephirDuplicateEntryException();
						}
					}
					try
					{
						this.dbConn.UpdateValues("einkaufbeleg", "BelegID=" + this.ID.ToString(), this.GetParams());
					}
					catch (ZephirConstraintException)
					{
						// On a constraint violation, a contact that no longer exists in the
						// database is cleared and the update retried once. A second failure
						// reaches the general catch.
						if (this.anspID != 0 && !Ansprechpartner.ConfirmInDB(this.anspID))
						{
							this.ansp = null;
							this.anspID = 0;
						}
						this.dbConn.UpdateValues("einkaufbeleg", "BelegID=" + this.belegID.ToString(), this.GetParams());
					}
				}
				// When the number came from the running counter, the counter is set to the next
				// value, so 1005 stores "1006". Resetting orignummer to 0 stops it from advancing
				// twice.
				if (this.belegnummer == this.orignummer && this.orignummer != 0L)
				{
					Laufnummer.SetNummer((this.belegnummer + 1L).ToString(), this.GetNummernBez());
					this.orignummer = 0L;
				}
				if (this.rowLocker != null)
				{
					this.rowLocker.Modify();
				}
				this.History.Save();
				dbTransaction.Commit();
				this.modified = false;
				// Catalogue timestamps are updated after commit, outside the transaction.
				if (WindowsControlLibrary.Belege.BelegTypen.IsRechnungsbeleg(this.belegTyp) && this.LfKatIDs != null)
				{
					this.LfKatIDs.TryAddRange(Lieferantenkatalog.PrepareEKVK_Timestamp(this, this.BsArtIDs));
					Lieferantenkatalog.UpdateEKVK_Timestamp(this.dbConn, this.belegTyp, this.LfKatIDs, this.BsArtIDs);
				}
			}
			catch (ZephirDuplicateEntryException)
			{
				dbTransaction.Rollback();
				if (this.belegnummer > 0L)
				{
					// This runs after the rollback, outside the transaction, so the delete is
					// kept.
					this.dbConn.nonquery("DELETE FROM belegnummern_pool WHERE BelegTyp=" + ((int)this.belegTyp).ToString() + " AND Belegnummer=" + this.belegnummer.ToString(), Array.Empty<Parameter>());
				}
				throw new ApplicationException(Sprachtools.Translate("Die Belegnummer ist bereits vergeben."));
			}
			catch (Exception)
			{
				dbTransaction.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Does nothing when the status is unchanged. In edit mode it writes the columns directly
		/// without a transaction. Otherwise it uses QuickSave, and a failure becomes a user
		/// notification instead of an exception.
		/// </summary>
		public void SetGedruckt(bool Gedruckt)
		{
			if (this.ausgedruckt == Gedruckt)
			{
				return;
			}
			if (this.Editiermodus)
			{
				this.Ausgedruckt = Gedruckt;
				ParameterArray parameterArray = new ParameterArray();
				if (this.belegTyp == BelegTyp.Kassenbeleg && this.DruckAsAUBestätigung)
				{
					if (this.ausgedruckt)
					{
						this.Bestätigt = true;
						this.AUbestätigtAm = new ZephirDate(this.dbConn.GetDateTime());
					}
					parameterArray.AddRange(new Parameter[]
					{
						new Parameter("bBestaetigt", this.bestätigt),
						new Parameter("dateAUbestAm", this.aUBestätigtAm)
					});
				}
				parameterArray.Add(new Parameter("Druckstatus", this.ausgedruckt));
				this.dbConn.UpdateValues("einkaufbeleg", "BelegID=" + this.ID.ToString(), parameterArray.ToArray());
				this.rowLocker.Modify();
				return;
			}
			try
			{
				this.QuickSave(QuickSaveEnumBeleg.Ausgedruckt);
			}
			catch (Exception ex)
			{
				string arg = (this.belegTyp == BelegTyp.Kassenbeleg && this.DruckAsAUBestätigung) ? Sprachtools.Translate("'Ausgedruckt' und 'Bestätigt'") : Sprachtools.Translate("'Ausgedruckt'");
				string str = Sprachtools.Translate("Der Status für {0} konnte nicht gesetzt werden, da der Beleg bereits durch einen anderen Nutzer bearbeitet wird bzw. gesperrt wurde.", new object[]
				{
					arg
				});
				ZephirEvents.Notification(str + "\n\n(" + Sprachtools.S_Ereignis + ":\n" + ex.Message + ")", Sprachtools.S_Achtung, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Notifies the row locker only on the first change from unmodified. SetModifiedExt
		/// notifies it on every call.
		/// </summary>
		public void SetModified()
		{
			this.needStatsUpdate = true;
			if (!this.modified)
			{
				this.modified = true;
				this.rowLocker.Modify();
			}
		}

		public void SetModifiedExt()
		{
			this.needStatsUpdate = true;
			this.modified = true;
			this.rowLocker.Modify();
		}

		/// <summary>
		/// Notifies the row locker without changing either flag.
		/// </summary>
		public void SetModifiedFinal()
		{
			this.rowLocker.Modify();
		}

		public bool SetRowLockerToken(WindowsControlLibrary.Base.Helper.Token Token)
		{
			return this.SetRowLockerToken(this.rowLocker.Token, Token);
		}

		/// <summary>
		/// Replaces the token only when the document is in edit mode or its row is free, and the
		/// current token equals TokenOld. The controller receives the new token even when SetToken
		/// returns false.
		/// </summary>
		public bool SetRowLockerToken(WindowsControlLibrary.Base.Helper.Token TokenOld, WindowsControlLibrary.Base.Helper.Token TokenNew)
		{
			if (!this.Editiermodus && this.rowLocker.CheckEditmode(this.belegID) != LockStatus.Free)
			{
				Trace.WriteLine("SetRowLockerToken: CheckEditmode() FAIL!");
				return false;
			}
			if (!object.Equals(this.rowLocker.Token, TokenOld))
			{
				Trace.WriteLine("SetRowLockerToken: Token sind abweichend!");
				return false;
			}
			bool result = this.rowLocker.SetToken(TokenNew);
			this.belegController.SetRowLockerToken(this.belegID, TokenNew);
			return result;
		}

		/// <summary>
		/// Sets the token only when the locker has none, and returns whether it did.
		/// </summary>
		internal bool SetRowLockerToken_ISNULL(WindowsControlLibrary.Base.Helper.Token Token)
		{
			if (this.rowLocker.Token == null)
			{
				this.rowLocker.SetToken(Token);
				this.belegController.SetRowLockerToken(this.belegID, Token);
				return true;
			}
			return false;
		}
	}
}
