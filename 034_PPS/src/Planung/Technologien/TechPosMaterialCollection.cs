/*
 * Wraps a ZephirDataTable of techPosMatZuordnung rows and exposes them as MaterialPosition
 * objects. The indexer and the enumerator each create a new MaterialPosition around the table row
 * on every access. One constructor loads all rows of a technology position that have no
 * TechnologieID, ordered by posnum, and another loads a single row by its id. A third starts like
 * the first and then copies another collection's materials to the new position and saves. Update
 * stamps TechPosID on every element before writing the table, and Remove deletes a row and writes
 * immediately only on request.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;

using DatabaseLibrary;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using ArtikelModul;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Materialpositionsauflistung einer Technologieposition.
	/// </summary>
	public class TechPosMaterialCollection
	{
		/// <summary>
		/// Every constructor sets this, and Count, the indexer and the enumerator use it without a
		/// null check.
		/// </summary>
		internal ZephirDataTable table = null;
        private Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;
        private DatabaseLibrary.DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
        /// <summary>
        /// Set only by the constructor that takes a TechnologiePosition, so it stays null for a
        /// collection loaded by row id.
        /// </summary>
        TechnologiePosition aktTechPosition = null;
		#region Properties
		public int Count
		{
			get
			{
				return table.RowCount;
			}
		}		

		public ZephirDataTable Table
		{
			get {return table;}
		}
		#endregion

		/// <summary>
		/// Prüft die Table auf Folgerichtigkeit und verschiebt gegebenenfalls Datensätze untereinander.
		/// Ziel: Die Übergabe an die entsprechende Technologie soll in der gewnschten Reihenfolge erfolgen.
		/// </summary>
		public void TableNeuSortieren()
		{
		    // Scans from the end for the first pair where a row has a smaller posnum than the row
		    // before it. That row moves to just after the nearest earlier row whose posnum is not
		    // larger, or to the front if there is none, and then the scan restarts. Posnums 1,3,2
		    // give the move of 2 to index 1, so 1,2,3, and the next pass ends the loop. Equal
		    // posnums keep their order, and each pass moves one row at most.
		    bool nocheinmal = true;
		    do
		    {
		        nocheinmal = false;
		        // von hinten nach vorne durchlaufen und den aktuellen Datensatz (mit der groeren posnum) vor den der Datensaetze, die eine kleinere posnum haben, setzen
		        for (int i = this.table.RowCount - 1; i > 0; i--)
		        {
		            //wenn Position eine kleinere posnum hat als die davor folgende
		            if (this.table.GetDataRow(i).GetNullsafeInt("posnum") < this.table.GetDataRow(i - 1).GetNullsafeInt("posnum"))
		            {
		                nocheinmal = true;
		                ZephirDataRow tmpRow = this.table.GetDataRow(i);
		                bool rowMoved = false;
		                for (int ii = i - 2; ii >= 0; ii--)
		                {
		                    if (tmpRow.GetNullsafeInt("posnum") >= this.table.GetDataRow(ii).GetNullsafeInt("posnum"))
		                    {
		                        this.table.MoveRow(i, ii + 1);
		                        rowMoved = true;
		                        break;
		                    }
		                }
		                //wenn Datensatz nicht verschoben wurde, muss er am Anfang der Liste stehen
		                if (!rowMoved)
		                {
		                    this.table.MoveRow(i, 0);
		                }
		                // nocheinmal is always true at this point, so every move ends the for loop
		                // and the do loop rescans from the end.
		                if (nocheinmal)
		                    break;
		            }
		        }
		    }
		    while (nocheinmal);
		}

		#region Konstruktoren
		public TechPosMaterialCollection(TechnologiePosition aktTechPosition)
		{
		    this.aktTechPosition = aktTechPosition;
			string select = "";
			select += "SELECT TechPosMatZuordnungID," +
                "OberTechnologieID,TechnologieID,VariantenID,TechPosID," +
                "LagerplanungID,fpMengeVar,fpMengeVarWE,"+
                "fpMengeFix,fpMengeFixWE,bEigenfertigung,bLagerentnahme," +
                "eOptionalSelected,eBezug,aBemerkung,fpMaterialFaktor," +
                "bDirektArtikel,aArtikelbezeichnung,LieferantID,"+
                "fpLieferzeit,fpLieferzeitWE,fpEKP,fpEntnommen,fpEntnommenWE,lagerplatzid,bKundenbeistellung,posnum ";
			select += "FROM techPosMatZuordnung ";

		    ColumnDescriptor[] attrs =
		        new ColumnDescriptor[]
		            {
		                new ColumnDescriptor("object"),
		                new ColumnDescriptor("vonAG")
		            };

            // Only rows without a TechnologieID are loaded. The ORDER BY posnum gives the order
            // that TableNeuSortieren keeps.
            this.table =
                new ZephirDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "techPosMatZuordnung",
                    select + "WHERE techPosID=" + Convert.ToString(aktTechPosition.PosID) +
                    " AND TechnologieID is null ORDER BY posnum", attrs, "TechPosMatzuordnungID");
		    this.table.AutoInc = true;
        }


        /// <summary>
        /// TechPosMaterialCollection einer neuen Position bearbeiten. Es wird die Materialliste der alten Position übernommen.
        /// </summary>
        /// <param name="newPos"></param>
        /// <param name="alteMatColl"></param>
        public TechPosMaterialCollection(TechnologiePosition newPos, TechPosMaterialCollection alteMatColl) : this(newPos)
        {
            // The MaterialPosition objects created here are not kept by this collection. Update
            // then writes this collection's table with the new position's id.
            foreach (MaterialPosition mat in alteMatColl)
            {
                 new MaterialPosition(newPos, newPos.ParentTechnologieID, mat);
            }
            Update(newPos.PosID);
        }


        /// <summary>
        /// Materialpositionsauflistung einer Technologieposition
        /// </summary>
        /// <param name="TechPosMatID">ID der Technologieposition</param>
		public TechPosMaterialCollection(int TechPosMatID)
		{
			string select = "";
			// Unlike the position constructor, this select has no posnum column and no ORDER BY.
			select += "SELECT TechPosMatZuordnungID, OberTechnologieID, TechnologieID, VariantenID, TechPosID, LagerplanungID, fpMengeVar, fpMengeVarWE, " +
				"fpMengeFix, fpMengeFixWE, bEigenfertigung, bLagerentnahme, eOptionalSelected, eBezug, aBemerkung, fpMaterialFaktor, bDirektArtikel, aArtikelbezeichnung, LieferantID, fpLieferzeit, fpLieferzeitWE, fpEKP, fpEntnommen, fpEntnommenWE, lagerplatzid, bKundenbeistellung ";
			select += "FROM techPosMatZuordnung ";
			select += "WHERE TechPosMatZuordnungID = " + Convert.ToString(TechPosMatID);

		    ColumnDescriptor[] attrs =
		        new ColumnDescriptor[]
		            {
		                new ColumnDescriptor("object"),
		                new ColumnDescriptor("vonAG")
		            };

            this.table =
                new ZephirDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "techPosMatZuordnung",
                    select, attrs, "TechPosMatzuordnungID");
		    this.table.AutoInc = true;
		}
		#endregion

		#region public Methoden
        public IEnumerator GetEnumerator()
		{
			// Each Current of the returned enumerator wraps the row in a new MaterialPosition.
			return new TechMatEnumerator(table);
		}

		public MaterialPosition this[int index]
		{
			get
			{
				// Valid indexes are 0 to Count-1, and an empty collection rejects every index.
				if (index < 0 || index > Count - 1)
				throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				// Moves the table's current row as a side effect, so CurrentDataRow points at this
				// index afterwards.
				table.MoveTo(index);
				ZephirDataRow zdr = table.CurrentDataRow;
				return new MaterialPosition(zdr);
			}
		}

		/// <summary>
		/// Datentabelle in die Datenbank übertragen (updaten) und techpos setzen
		/// </summary>
		/// <returns>true bei Erfolg</returns>
		public bool Update(int techPosID)
		{
            try
            {
              // A null table returns false without writing anything.
              if (table != null)
                {
                    // TechPosID is set on all elements before the table write, so the write
                    // carries the given position id.
                    SetTechPosIDForElements(techPosID);
                    //1. Datentabelle updaten
                    this.table.Update(true);
                    return true;
                }
              return false;
            }
            catch (Exception ex)
            {
                // Only the message is carried over; the original exception is not attached as an
                // inner exception.
                throw new ApplicationException(ex.Message);
            }
		}

		public void SetTechPosIDForElements(int techPosID)
		{
            // Sets the id on each MaterialPosition wrapper that the enumerator produces over the
            // table rows.
            foreach (MaterialPosition mpos in this) 
            {
                mpos.TechPosID = techPosID;
            }
		}

      	/// <summary>
		/// Materialposition entfernen in der Datentabelle löschen 
		/// </summary>
		/// <returns>true bei Erfolg, sonst false</returns>
		public bool Remove(MaterialPosition matPos, bool removeDirect)
		{
            try
            {
               // Deletes by the row's cursor. With removeDirect false, no table write happens in
               // this method.
               this.table.DeleteRow(matPos.Row.Cursor);
                if (removeDirect)
                {
                    this.Table.Update();
                }
               return true;
            }
            catch (Exception ex)
            {
                // As in Update, the original exception is reduced to its message.
                throw new ApplicationException(ex.Message);
            }
		}

		#endregion
	}

    /// <summary>
    /// Die Schnittstelle für den ZephirDataTable-Enumerator
    /// </summary>
    public class TechMatEnumerator : ZDT_Enumerator
	{
		public TechMatEnumerator(ZephirDataTable zdt) : base(zdt)
		{
			
		}

		public override object Current
		{
			get
			{	            
                ZephirDataRow zdr = (ZephirDataRow) base.Current;
				return new MaterialPosition(zdr);
			}
		}
	}
}
