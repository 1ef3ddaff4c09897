/*
 * Holds the material rows of one technology position, meaning techPosMatZuordnung rows without a
 * TechnologieID, in one ZephirDataTable. They are exposed as MaterialPosition wrappers over the
 * table's rows. The main constructor loads them in PosNum order, and edits made through the
 * wrappers change the shared table. Update stamps every row with the position ID and then writes
 * the table back. The copy constructor loads the new position's rows, adds copies of the old
 * collection's positions, and saves at once.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung
{

	/// <summary>
	/// Summary description for TechPosMaterialCollection.
	/// hält die Materialpositionen
	/// </summary>
	public class TechPosMaterialCollection
	{
		internal ZephirDataTable table;

		TechnologiePosition aktTechPosition;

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
		/// Finds an out-of-order row and moves it, then restarts the scan; this repeats until a
		/// pass finds none. For posnum 1,3,2: row 2 is smaller than 3, and j=0 holds 1 ≤ 2, so
		/// MoveRow(2,1) gives 1,2,3.
		/// </summary>
		public void TableNeuSortieren()
		{


			bool durchLauf = true;
			do
			{
				durchLauf = false;
				for (int i = table.RowCount - 1; i > 0; i--)
				{
					if (table.GetDataRow(i).GetNullsafeInt("posnum") < table.GetDataRow(i - 1).GetNullsafeInt("posnum"))
					{
						durchLauf = true;
						DatabaseLibrary.ZephirDataRow r = table.GetDataRow(i);
						bool endeDerSchleife = false;
						for (int j = i - 2; j >= 0; j--)
						{
							if (r.GetNullsafeInt("posnum") >= table.GetDataRow(j).GetNullsafeInt("posnum"))
							{
								table.MoveRow(i, j + 1);
								endeDerSchleife = true;
								break;
							}
						}
						if (!endeDerSchleife)
						{
							// No earlier row has a posnum ≤ r, so r belongs at the front.
							table.MoveRow(i, 0);
						}
						// After any move the indices have shifted, so the for-loop is left and the
						// do-loop starts a fresh pass.
						if (durchLauf == true)
							break;
					}
				}
			}
			while (durchLauf == true);
		}


		private User user = User.Current;
		DB_Connection dbConn = User.Current.Datenbankverbindung;

		public TechPosMaterialCollection(TechnologiePosition aktTechPosition)
		{
			this.aktTechPosition=aktTechPosition;

			// TechnologieID IS NULL limits this collection to material rows.
			string selStr = "SELECT TechPosMatZuordnungID,OberTechnologieID,TechnologieID,VariantenID,TechPosID,fpMengeVar,fpMengeVarWE,fpMengeFix,fpMengeFixWE,bEigenfertigung,bLagerentnahme,eOptionalSelected,eBezug,aBemerkung,fpMaterialFaktor,bDirektArtikel,aArtikelbezeichnung,LieferantID,fpLieferzeit,fpLieferzeitWE,fpEKP,fpEntnommen,fpEntnommenWE,LagerplatzID,bKundenbeistellung,posnum FROM techPosMatZuordnung WHERE TechPosID=" + aktTechPosition.PosID.ToString() +
				" AND TechnologieID IS NULL ORDER BY PosNum";
			ColumnDescriptor[] columndescriptor = {
													  new ColumnDescriptor("object"),
													  new ColumnDescriptor("vonAG")
												  };
			this.table = new ZephirDataTable(User.Current.Datenbankverbindung,"techPosMatZuordnung",
				selStr,columndescriptor, "TechPosMatzuordnungID");

			table.AutoInc = true;
		}

		public TechPosMaterialCollection(TechnologiePosition newPos, TechPosMaterialCollection alteMatColl)
			: this(newPos)
		{
			foreach (MaterialPosition matPos in alteMatColl)
			{
				new MaterialPosition(newPos, newPos.ParentTechnologieID, matPos);
			}
			this.Update(newPos.PosID);
		}

		/// <summary>
		/// Loads just the single row with that ID and leaves aktTechPosition unset.
		/// </summary>
		public TechPosMaterialCollection(int TechPosMatID)
		{
			string selStr = "SELECT TechPosMatZuordnungID,OberTechnologieID,TechnologieID,VariantenID,TechPosID,fpMengeVar,fpMengeVarWE,fpMengeFix,fpMengeFixWE,bEigenfertigung,bLagerentnahme,eOptionalSelected,eBezug,aBemerkung,fpMaterialFaktor,bDirektArtikel,aArtikelbezeichnung,LieferantID,fpLieferzeit,fpLieferzeitWE,fpEKP,fpEntnommen,fpEntnommenWE,LagerplatzID,bKundenbeistellung FROM techPosMatZuordnung WHERE TechPosMatZuordnungID=" + TechPosMatID.ToString() ;
			ColumnDescriptor[] columndescriptor = {
													  new ColumnDescriptor("object"),
													  new ColumnDescriptor("vonAG")
												  };
			this.table = new ZephirDataTable(User.Current.Datenbankverbindung,"techPosMatZuordnung",
				selStr,columndescriptor, "TechPosMatzuordnungID");

			table.AutoInc = true;
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new TechMatEnumerator(this.table);
		}

		public MaterialPosition this[int index]
		{
			get
			{
				if ( (index<0) || (index>Count-1) )
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				// Moves the table cursor, so CurrentDataRow changes for everyone using Table.
				this.table.MoveTo(index);
				return new MaterialPosition(this.table.CurrentDataRow);
			}
		}

		public bool Update(int techPosID)
		{
			try
			{
				if (this.table!=null)
				{
					// Every row gets the position ID before the write, which includes rows added
					// for a position that was new.
					this.SetTechPosIDForElements(techPosID);

					// PositionenTabelle updaten
					table.Update(true);

					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				// Only the message is kept; the original exception type and stack trace are lost.
				throw new ApplicationException(ex.Message);
			}
		}

		public void SetTechPosIDForElements(int techPosID)
		{
			foreach (MaterialPosition materialposition in this)
			{
				materialposition.TechPosID=techPosID;
			}
		}

		public bool Remove(MaterialPosition matPos, bool removeDirect)
		{
			try
			{
				// Without removeDirect, the deletion reaches the database only on the next Update.
				this.table.DeleteRow(matPos.Row.Cursor);
				if (removeDirect)
				{
					Table.Update();
				}
				return true;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
	}

	public class TechMatEnumerator : ZDT_Enumerator
	{
		public TechMatEnumerator(ZephirDataTable zdt) : base(zdt) {}

		public override object Current
		{
			get
			{
				// Each read of Current creates a new wrapper over the row under the cursor.
				return new MaterialPosition((DatabaseLibrary.ZephirDataRow)base.Current);
			}
		}
	}
}
