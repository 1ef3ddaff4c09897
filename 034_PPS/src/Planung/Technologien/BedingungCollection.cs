/*
 * Loads the techpositionbedienung rows of one technology position into a ZephirDataTable and
 * exposes them as BedingungPosition objects. For display, the rows are joined with techposition
 * and arbeitsgang. Conditions are added, changed and removed in the in-memory table through the
 * Virtual methods. They are written to the database with SaveVirtual or Update. The enumerator and
 * the indexer wrap each row in a new BedingungPosition on every access, so callers never get the
 * same wrapper twice.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using PPS.Stammdaten;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassung für BedingungCollection.
	/// </summary>
	public class BedingungCollection
	{
		private ZephirDataTable table; 
		private User user = User.Current;
		private DB_Connection dbConn = User.Current.Datenbankverbindung;
		/// <summary>
		/// The position whose PosID filters the query and is written into AktPositionID on save.
		/// </summary>
		private TechnologiePosition aktTechPosition;
		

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
				return this.table;
			}
		}

		/// <summary>
		/// fuer die Anzeige im FormTechVorgang
		/// </summary>
		/// <param name="aktTechPosition"></param>
		public BedingungCollection(TechnologiePosition aktTechPosition)
		{
			this.aktTechPosition = aktTechPosition;
			// Because arbeitsgang is inner-joined on tp.komponentID, a row appears only if its
			// PositionID matches a techposition with a matching arbeitsgang, despite the LEFT
			// JOIN.
			String sql = "SELECT tb.TPBedienungID, tb.AktPositionID, tb.PositionID, tb.BedienungWert, tb.BedienungWertWE," +
				" tb.UebergabeMenge, tb.UebergabeMengeWE, tb.MaxTransport, tb.MaxTransportWE, tb.eBedienungsTyp, ag.aBezeichnung as Bezeichnung, tp.PosNummer" +
				" FROM techpositionbedienung tb LEFT JOIN techposition tp ON tb.PositionID = tp.positionid" +
				" JOIN arbeitsgang ag ON ag.arbeitsgangID = tp.komponentID " + 
				" WHERE tb.aktpositionid = " + aktTechPosition.PosID;
			table = new ZephirDataTable(User.Current.Datenbankverbindung,
				"techpositionbedienung",
				sql,
				new ColumnDescriptor[] {new ColumnDescriptor("object")},
				new string[]{"TPBedienungID"});
			// PosNummer and Bezeichnung come from the joined tables and are registered as
			// Hilfsfelder; AddVirtual and UpdateVirtual fill them for display.
			Table.Hilfsfelder.Add("PosNummer");
			Table.Hilfsfelder.Add("Bezeichnung");
			Table.SetHilfsfelder(Table.Hilfsfelder);
			table.AutoInc = true;
		}

		public void ReLoad()
		{
			String sql = "SELECT tb.TPBedienungID, tb.AktPositionID, tb.PositionID, tb.BedienungWert, tb.BedienungWertWE," +
				" tb.UebergabeMenge, tb.UebergabeMengeWE, tb.MaxTransport, tb.MaxTransportWE, tb.eBedienungsTyp, ag.aBezeichnung as Bezeichnung, tp.PosNummer" +
				" FROM techpositionbedienung tb LEFT JOIN techposition tp ON tb.PositionID = tp.positionid" +
				" JOIN arbeitsgang ag ON ag.arbeitsgangID = tp.komponentID " + 
				" WHERE tb.aktpositionid = " + aktTechPosition.PosID;

			// Replaces the table object, so unsaved in-memory changes are dropped.
			// BedingungPosition objects created earlier still reference rows of the old table.
			table = new ZephirDataTable(User.Current.Datenbankverbindung,
				"techpositionbedienung",
				sql,
				new ColumnDescriptor[] {new ColumnDescriptor("object")},
				new string[]{"TPBedienungID"});
			Table.Hilfsfelder.Add("PosNummer");
			Table.Hilfsfelder.Add("Bezeichnung");
			Table.SetHilfsfelder(Table.Hilfsfelder);
			table.AutoInc = true;
		}
		
		public void Copy(BedingungCollection aktbc)
		{
			// Each source row is wrapped in a new BedingungPosition, and AddVirtual then repoints
			// that wrapper's Row to the row it creates in this table.
			foreach (BedingungPosition bp in aktbc)
			{
				AddVirtual(bp);
			}
		}

		public void UpdateVirtual(BedingungPosition bp)
		{
			// Writes the wrapper's fields back into its own row; null is ignored. BedienungWert is
			// written only for ProzentFertig, and the quantity columns only when the quantity is
			// set, so a cleared quantity keeps its old column values.
			if (bp == null) return;
			bp.Row["PositionID"] = bp.PositionID;
			bp.Row["Bezeichnung"] = bp.Bezeichnung;
			bp.Row["PosNummer"] = bp.PosNummer;
			bp.Row["eBedienungsTyp"] = bp.BedTyp.ID;
			if (bp.BedTyp == BedingungsTyp.ProzentFertig)
			{
				bp.Row["BedienungWert"] = bp.BedWertProzent;
			}
			if (bp.Übergabemenge != null)
			{
				bp.Row["UebergabeMenge"] = bp.Übergabemenge.Wert;
				bp.Row["UebergabeMengeWE"] = bp.Übergabemenge.AktEinheit.ID;
			}
			if (bp.MaxTransport != null)
			{
				bp.Row["MaxTransport"] = bp.MaxTransport.Wert;
				bp.Row["MaxTransportWE"] = bp.MaxTransport.AktEinheit.ID;
			}
		}
		public void AddVirtual(BedingungPosition bp)
		{
			try 
			{
				// On any failure, the transaction is rolled back and the error is rethrown as a
				// translated ApplicationException with the original as inner exception.
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				ZephirDataRow rw = table.AddDataRow();
				rw["PositionID"] = bp.PositionID;
				rw["Bezeichnung"] = bp.Bezeichnung;
				rw["PosNummer"] = bp.PosNummer;
				rw["eBedienungsTyp"] = bp.BedTyp.ID;
				if (bp.BedTyp == BedingungsTyp.ProzentFertig)
				{
					rw["BedienungWert"] = bp.BedWertProzent;
				}
				if (bp.Übergabemenge != null)
				{
					rw["UebergabeMenge"] = bp.Übergabemenge.Wert;
					rw["UebergabeMengeWE"] = bp.Übergabemenge.AktEinheit.ID;
				}
				if (bp.MaxTransport != null)
				{
					rw["MaxTransport"] = bp.MaxTransport.Wert;
					rw["MaxTransportWE"] = bp.MaxTransport.AktEinheit.ID;
				}
				
				// Links the wrapper and the row both ways: bp points to the new row, and the row
				// stores bp in its object column.
				bp.Row = rw;
				bp.Row[bp.Row.ObjektIndex] = bp;
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Position aufgetreten!"), ex);
			}
		}

		public void SaveVirtual(Hashtable posIDsTable, bool fuerAuftrag)
		{   
			// Every row gets the current PosID as AktPositionID. For an order, PositionID is also
			// mapped through posIDsTable. Example: a row with PositionID 5 and an entry 5→12
			// becomes 12, while an ID without an entry becomes null from the Hashtable lookup.
			if (fuerAuftrag)
			{
				foreach (ZephirDataRow rw in table)
				{
					rw["AktPositionID"] = aktTechPosition.PosID;
					if (posIDsTable != null)
						rw["PositionID"] = posIDsTable[rw["PositionID"]];
				}
				table.Update();
			}
			else
			{
				foreach (ZephirDataRow rw in table)
				{
					rw["AktPositionID"] = aktTechPosition.PosID;
				}
				table.Update(true);
			}
		}

		public void Update()
		{
			// WriteData runs for each condition, and the table is updated once after each one
			// rather than once at the end.
			foreach (BedingungPosition bp in this) 
			{
				bp.WriteData();
				Table.Update();
			}
		}

		public void RemoveVirtual(BedingungPosition bp)
		{
			try 
			{
				table.DeleteRow(bp.Row.Cursor);
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new BedingungEnumerator(table);
		}

		public BedingungPosition this[int index]
		{
			get
			{
				// Valid indices run from 0 to Count-1. Moving to the row also changes the table's
				// current row for other readers.
				if (index < 0 || index > Count-1)
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				table.MoveTo(index);
				ZephirDataRow rw = table.CurrentDataRow;
				return new BedingungPosition(rw);
			}
		}
	}
}
