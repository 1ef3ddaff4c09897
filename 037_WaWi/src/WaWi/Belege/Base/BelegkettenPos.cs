/*
 * Walks the position chain of one Hauptbeleg position and raises or lowers the invoiced quantity
 * along it. GetPosList queries the database and fills dictFB with the Folgebeleg positions, from
 * the given one back through its predecessors. For invoices it also fills dictHB with the
 * Hauptbeleg position and its direct successors. Remove_HBPos and Remove_FBPos can drop entries
 * afterwards. Update_InRechnung then loads each remaining position through the Beleg's
 * BelegController and writes the new value to the database in one transaction, so GetPosList must
 * run first.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using DatabaseLibrary;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Base
{
	public class BelegkettenPos
	{
		/// <summary>
		/// Holds the BelegID passed to the last GetPosList call.
		/// </summary>
		public int belegID;
		readonly DB_Connection dbConn;
		readonly IBeleg beleg;
		/// <summary>
		/// Maps a Hauptbeleg position ID (BestellungArtikelPositionenID) to its BestellungID.
		/// </summary>
		public Dictionary<int, int> dictHB	= new Dictionary<int, int>();
		/// <summary>
		/// Maps a Folgebeleg position ID (EinkaufArtikelPositionenID) to the BelegID of the Beleg
		/// that holds it.
		/// </summary>
		public Dictionary<int, int> dictFB	= new Dictionary<int, int>();

		public BelegkettenPos(DB_Connection DbConn, IBeleg Beleg)
		{
			this.dbConn = DbConn;
			this.beleg = Beleg;
		}

		internal void GetPosList(int BelegID, int HBPositionID, int FBPositionID, bool FürRechnung)
		{
			this.belegID = BelegID;
			// Each row pairs a Folgebeleg position that points to the Hauptbeleg position with any
			// Hauptbeleg position inside that same Folgebeleg that follows it (LEFT JOIN, so
			// FAB_BAPID may be null).
			var positionen = new FenvitoDataTable(dbConn, "SELECT " +
				"e.EinkaufArtikelPositionenID AS E_APosID," +
				"e.VorgaengerPositionID AS E_VPosID," +
				"e.BelegID, " +
				"b2.BestellungArtikelPositionenID AS FAB_BAPID," +
				"b2.BestellungID AS BelegID2," +
				"g.BelegTyp " +
				"FROM bestellungartikelpositionen b " +
				"JOIN einkaufartikelpositionen e ON b.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID " +
				"JOIN einkaufbeleg g ON g.BelegID=e.BelegID " +
				"LEFT JOIN bestellungartikelpositionen b2 ON b2.VorgaengerArtikelPositionenID=e.BestellungArtikelPositionenID " +
				"AND e.BelegID=b2.BestellungID " +
				"WHERE b.BestellungID=" + BelegID + " AND b.BestellungArtikelPositionenID=" + HBPositionID);

			// When not for an invoice, rows are removed while the current row's BelegTyp is not a
			// return order; the loop stops at the first return-order row.
			if (!FürRechnung)
			{
				positionen.First();
				while (!positionen.EOF)
				{
					if (WindowsControlLibrary.Belege.BelegTypen.IstRetoureauftrag((WindowsControlLibrary.Belege.BelegTyp) positionen.GetInt32("BelegTyp")))
						break;

					positionen.RemoveRow();
				}
			}

			dictFB.Clear();
			int posID = FBPositionID;
			// Follows the predecessor links. For example, FBPositionID 50 with predecessor 40,
			// whose predecessor is 0, yields {50: its BelegID, 40: its BelegID}. The walk ends
			// when a position isn't in the result or has no predecessor.
			while (positionen.Locate("E_APosID", posID.ToString()))
			{
				dictFB.Add(posID, positionen.GetInt32("BelegID"));
				posID = positionen.GetNullsafeInt("E_VPosID");
				if (posID == 0)
					break;
			}

			dictHB.Clear();
			if (FürRechnung)
			{
				FenvitoDataTable hbPositionen = new FenvitoDataTable(dbConn, "SELECT b.BestellungArtikelPositionenID AS E_APosID,b.BestellungID AS BelegID " +
					"FROM einkaufbeleg g " +
					"JOIN bestellungartikelpositionen b ON b.BestellungID=g.BelegID " +
					"WHERE g.BelegID=" + BelegID + " AND (b.BestellungArtikelPositionenID=" + HBPositionID +
					" OR b.VorgaengerArtikelPositionenID=" + HBPositionID + ")");

				hbPositionen.First();
				while (!hbPositionen.EOF)
				{
					dictHB.Add(hbPositionen.GetInt32("E_APosID"), hbPositionen.GetInt32("BelegID"));
					hbPositionen.Next();
				}
			}
		}

		internal void Remove_HBPos(int HBPositionID)
		{
			dictHB.Remove(HBPositionID);
		}

		internal void Remove_FBPos(int FBPositionID)
		{
			dictFB.Remove(FBPositionID);
		}

		/// <summary>
		/// Adds Menge (negative to reduce) to InRechnung of every collected position, clamped to
		/// 0..Menge. For example, 3 of 10 plus 9 gives 10, and 3 minus 5 gives 0. Returns false
		/// after rolling back if anything throws.
		/// </summary>
		internal bool Update_InRechnung(decimal Menge)
		{
			// Starting with the dummy lets the catch block call Rollback even if BeginTransaction
			// itself fails.
			IDbTransaction transaction = DummyTransaction.Instance;

			try
			{
				BelegController bc = beleg.Belegcontroller;
				transaction = this.dbConn.BeginTransaction();
                if (this.dictHB.Count > 0)
				{
					foreach (int num in this.dictHB.Keys)
					{
						IArtikelPosition apos = bc.Lade_HauptbelegArtikelPosition(this.dictHB[num], num);
						if (apos != null)
						{
							apos.InRechnung = FMath.Clamp(apos.InRechnung + Menge, decimal.Zero, apos.Menge);

							BelegBase currentBeleg = (BelegBase)apos.Beleg;
							currentBeleg.SetRowLockerToken_ISNULL(this.beleg.RowLockerToken);
							// A Beleg already in edit mode is only flagged as modified; otherwise
							// it is put into temporary edit mode for this position first.
							if (currentBeleg.Editiermodus)
							{
								currentBeleg.SetModified();
							}
							else
							{
								currentBeleg.SetTempEditiermodus(apos);
								currentBeleg.SetModifiedExt();
							}

							// Rows with fpMenge 0 are left unchanged in the database, although the
							// in-memory value was already set.
							this.dbConn.nonquery("UPDATE bestellungartikelpositionen SET fpInRechnung=" + DbTools.ValueToDBValue(apos.InRechnung) + 
								string.Format(" WHERE fpMenge<>0 AND BestellungArtikelPositionenID={0}", num), new Parameter[0]);
						}
					}
				}
				if (this.dictFB.Count > 0)
				{
					foreach (int num in this.dictFB.Keys)
					{
						// Unlike the Hauptbeleg branch, only the position ID is passed; the
						// controller finds the Beleg itself, loading it from the database if
						// needed.
						var apos = bc.Lade_FolgebelegArtikelPosition(num);
						if (apos != null)
						{
							BelegBase currentBeleg = (BelegBase) apos.Beleg;
							currentBeleg.SetRowLockerToken_ISNULL(this.beleg.RowLockerToken);
							apos.InRechnung = FMath.Clamp(apos.InRechnung + Menge, decimal.Zero, apos.Menge);
							
							if (currentBeleg.Editiermodus)
							{
								currentBeleg.SetModified();
							}
							else
							{
								currentBeleg.SetTempEditiermodus(apos);
								currentBeleg.SetModifiedExt();
							}

							this.dbConn.nonquery("UPDATE einkaufartikelpositionen " +
							 " SET fpInRechnung=" + DbTools.ValueToDBValue(apos.InRechnung) +
							 string.Format(" WHERE fpMenge<>0 AND EinkaufArtikelPositionenID={0}", num), new Parameter[0]);
						}
					}
				}
				transaction.Commit();
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				transaction.Rollback();
				return false;
			}
		}//------------------------------------------end of method Update_InRechnung
	}
}
