using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung
{	
	/// <summary>
	/// Summary description for TechPosBaugruppenCollection.
	/// hält die Technologiepositionen
	/// </summary>
	public class TechPosBaugruppenCollection
	{
		private ZephirDataTable table;

		private TechnologiePosition aktTechPosition;

		private User user = User.Current;
		DB_Connection dbConn = User.Current.Datenbankverbindung;

		private List<int> DeletedTechnologies = new List<int>();

		/// <summary>
		/// Runs KorrigiereZuordnung before the table is loaded, so the SELECT below already sees
		/// the rows repointed to fresh copies.
		/// </summary>
		public TechPosBaugruppenCollection(TechnologiePosition aktTechPosition)
		{
			//Wegen Buttons "Ersetzend" und "Zusatz" in Technologie-Baugruppen-Bearbeitungsform
			//bei denen Technologien jeweils vom gemeinsamen Ursprung abgespalten werden und DB-mäßig
			//die gleiche OberTechnologieID haben und nur die TechnologieID eigenständig sein soll, 
			//korrigieren wir hier sicherheitshalber, da die TechPosBaugruppenCollection vor allen anderen Funktionen 
			//in einer TechnologiePosition instanziiert wird.
			KorrigiereZuordnung(aktTechPosition);

			this.aktTechPosition=aktTechPosition;

			string selStr = "SELECT TechPosMatZuordnungID,OberTechnologieID,TechnologieID,VariantenID,TechPosID,fpMengeVar,fpMengeVarWE,lagerplatzid,fpMengeFix,fpMengeFixWE,bEigenfertigung,bLagerentnahme,eOptionalSelected,eBezug,fpMaterialFaktor,aBemerkung,fpEntnommen,fpEntnommenWE,bKundenbeistellung,posnum FROM techPosMatZuordnung WHERE techPosID=" + aktTechPosition.PosID.ToString() +
				" AND VariantenID IS NULL ORDER BY PosNum";
			ColumnDescriptor[] columndescriptor = {
					new ColumnDescriptor("object")
					};
			this.table = new ZephirDataTable(User.Current.Datenbankverbindung,"techPosMatZuordnung",
				selStr,columndescriptor, "TechPosMatzuordnungID");

			table.AutoInc = true;
		}

		public static void KorrigiereZuordnung(TechnologiePosition aktTechPosition)
		{
			// Picks only sub-assembly rows of this position whose linked routing still has
			// kopienummer 0, meaning it is not yet a copy of its own.
			string selstr = "SELECT m.TechPosMatZuordnungID, m.OberTechnologieID, m.TechnologieID, m.TechPosID " +
				"FROM techPosMatZuordnung m JOIN technologie t ON t.technologieid = m.TechnologieID AND t.kopienummer = 0 " +
				"WHERE techPosID = " + aktTechPosition.PosID.ToString() + " AND VariantenID IS NULL";

			using (IDataReaderEx rv = User.Current.Datenbankverbindung.getResultReaderEx(selstr))
			{
				while (rv.Read())
				{
					// Each row gets its own transaction, so a failed copy rolls back only that row
					// and the loop goes on with the next one.
					Technologie Vater = new Technologie(rv.GetInt32("TechnologieID"));
					//hier vorsichtig vorgehen, ein Rest könnte auf der DB hängen
					User.Current.Datenbankverbindung.BeginTransaction();
					//Von dieser Technologie eine Kopie machen
					try
					{
						Technologie kopie = Vater.CopyForTechnologie(false);
						kopie.LeaveEditmode();
						// A copy with ID 0 was not saved; the throw sends control to the catch so
						// the transaction is rolled back and the row keeps its old link.
						if (kopie.ID == 0)
						{
							throw new ApplicationException("goto catch-Block und rolle zurück");
						}
						//und diese Kopie nun der Technologieposition zuordnen
						User.Current.Datenbankverbindung.nonquery("UPDATE techposmatzuordnung SET technologieid = " + kopie.ID +
							" WHERE techposmatzuordnungid = " + rv.GetInt32("techposmatzuordnungid"));
						User.Current.Datenbankverbindung.Commit();
					}
					catch
					{
						User.Current.Datenbankverbindung.Rollback();
					}
				}
			}
		}

		/// <summary>
		/// Gibt die Anzahl der Baugruppenpositionen zurück, welche
		/// von der aktuellen Technologieposition angehängt werden.
		/// </summary>
		public int Count
		{
			get
			{
				return table.RowCount;
			}
		}

		public ZephirDataTable Table
		{
			get
			{
				return table;
			}
		}

		/// <summary>
		/// Sorts the rows in place by PosNum by moving each out-of-order row back behind the last
		/// earlier row with a PosNum that is not greater, then starting over. A null PosNum is read
		/// as 0 by GetNullsafeInt.
		/// </summary>
		public void TableNeuSortieren()
		{


			bool durchLauf = true;
			do
			{
				durchLauf = false;
				// Scans from the end. It stops at the first row that is smaller than its
				// predecessor, moves it, and then breaks out to rescan from the end.
				for (int i = table.RowCount - 1; i > 0; i--)
				{
					if (table.GetDataRow(i).GetNullsafeInt("PosNum") < table.GetDataRow(i - 1).GetNullsafeInt("PosNum"))
					{
						durchLauf = true;
						DatabaseLibrary.ZephirDataRow r = table.GetDataRow(i);
						bool endeDerSchleife = false;
						// The search starts at i - 2 because row i - 1 is already known to be
						// larger. Example: PosNum 1,3,5,2 moves the 2 to index 1, giving 1,2,3,5.
						for (int j = i - 2; j >= 0; j--)
						{
							if (r.GetNullsafeInt("PosNum") >= table.GetDataRow(j).GetNullsafeInt("PosNum"))
							{
								table.MoveRow(i, j + 1);
								endeDerSchleife = true;
								break;
							}
						}
						if (!endeDerSchleife)
						{
							table.MoveRow(i, 0);
						}
						if (durchLauf == true)
							break;
					}
				}
			}
			while (durchLauf == true);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new TechBaugruppeEnumerator(this.table);
		}

		public BaugruppenPosition this[int index]
		{
			get
			{
				// Valid indices run from 0 to Count - 1. Accessing an item moves the table cursor,
				// so it changes CurrentDataRow for any other caller.
				if ( (index<0) || (index>Count-1) )
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				this.table.MoveTo(index);
				return new BaugruppenPosition(this.table.CurrentDataRow);
			}
		}

		public void SetTechPosIDForElements(int techPosID)
		{
			foreach (BaugruppenPosition baugruppenposition in this)
			{
				baugruppenposition.TechPosID=techPosID;
			}
		}

		/// <summary>
		/// Order matters here. The position ID is set first, then linked routings are copied, and
		/// only then are the rows saved. The routings marked for deletion are removed from the tree
		/// only after the save succeeds.
		/// </summary>
		public bool Update(int techPosID, bool fürAuftrag)
		{
			try
			{
				if (this.table!=null)
				{
					this.SetTechPosIDForElements(techPosID);

					EnsureTechnologienKopiert(fürAuftrag);

					// PositionenTabelle updaten
					table.Update(true);

					if (DeletedTechnologies != null && DeletedTechnologies.Count > 0)
					{
						Technologie.DeleteFromTechnologiebaum(DeletedTechnologies);
						DeletedTechnologies.Clear();
					}

					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				// Only the message is passed on; the original exception type and stack trace are
				// lost.
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Copies each sub-assembly of the old collection into the new position and saves at once.
		/// Routings are copied as non-order routings (fürAuftrag false).
		/// </summary>
		public TechPosBaugruppenCollection(TechnologiePosition newPos, TechPosBaugruppenCollection alteBGColl)
			: this(newPos)
		{
			foreach (BaugruppenPosition abgPos in alteBGColl)
			{
				// The object is not stored; only its effect of adding a row to this collection's
				// table is needed.
				new BaugruppenPosition(newPos, newPos.ParentTechnologieID, abgPos);
			}
			this.Update(newPos.PosID, false);
		}


		/// <summary>
		/// New rows and rows still pointing at an original routing (KopieNummer 0) get their own
		/// copy, so each position always saves a link to a copy of its own.
		/// </summary>
		private void EnsureTechnologienKopiert(bool fürAuftrag)
		{
			foreach (BaugruppenPosition bgpos in this)
			{
				if (bgpos.IsNew || bgpos.Technologie.KopieNummer == 0)
				{
					bgpos.Technologie = bgpos.Technologie.CopyForTechnologie(fürAuftrag);
					bgpos.Technologie.LeaveEditmode();
				}
			}

			this.table.Fehlerdiagnose_SpeichernErlauben = true;
		}

		/// <summary>
		/// Soll eine Baugruppenposition entfernt werden, so funktioniert dies bei der TechPosBaugruppenCollection so,
		/// dass hier einfach die Zeile, i.e. der DataRow, in welchem sich die Baugruppenposition befindet, gelöscht wird.
		/// </summary>
		/// <param name="bgPos">Die zu löschende Baugruppenposition</param>
		/// <param name="removeDirect">Wenn der boolsche Parameter gesetzt ist, so wird sofort (also direkt) in der
		/// Datenbank alles entsprechend gespeichert. Ansonsten wird nur das Delete in der Methode durchgeführt.</param>
		public bool Remove(BaugruppenPosition bgPos, bool removeDirect)
		{
			try
			{
				if (DeletedTechnologies == null)
				{
					DeletedTechnologies = new List<int>();
				}
				// Only rows that are already saved have a routing in the tree that needs deleting;
				// a new row's routing is not added to the list.
				if (!bgPos.IsNew)
				{
					DeletedTechnologies.Add(bgPos.Technologie.ID);
				}
				table.DeleteRow(bgPos.Row.Cursor);
				// Without removeDirect, the deletion and the routing removal wait for the next
				// Update call.
				if (removeDirect)
				{
					EnsureTechnologienKopiert(false);

					table.Update();

					if (DeletedTechnologies != null && DeletedTechnologies.Count > 0)
					{
						Technologie.DeleteFromTechnologiebaum(DeletedTechnologies);
						DeletedTechnologies.Clear();
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
	}

	public class TechBaugruppeEnumerator : ZDT_Enumerator
	{
		public TechBaugruppeEnumerator(ZephirDataTable zdt) : base(zdt) {}

		public override object Current
		{
			get
			{
				// Each access builds a new BaugruppenPosition wrapper around the current row.
				return new BaugruppenPosition((DatabaseLibrary.ZephirDataRow)base.Current);
			}
		}
	}
}
