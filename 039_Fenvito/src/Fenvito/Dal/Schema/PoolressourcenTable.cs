/*
 * Describes the poolressourcen table. The constructor passes the identifier and alias to the base
 * Table, creates eleven TableColumn objects bound to this instance, marks PoolID as the primary
 * key and sets autoInc. The columns are only declared here; reading and writing their values is
 * left to DatabaseLibrary.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PoolressourcenTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn PoolID;
		/// <summary>
		/// RessourcenHeaderID is an ordinary column here. This class registers no relation between
		/// it and any other table.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn RessourcenHeaderID;
		public readonly DatabaseLibrary.Dal.TableColumn eFakturierung;
		public readonly DatabaseLibrary.Dal.TableColumn eVerwendung;
		public readonly DatabaseLibrary.Dal.TableColumn eTyp;
		public readonly DatabaseLibrary.Dal.TableColumn aBemerkung;
		public readonly DatabaseLibrary.Dal.TableColumn eBerechnung;
		public readonly DatabaseLibrary.Dal.TableColumn ePlanung;
		public readonly DatabaseLibrary.Dal.TableColumn eResTyp;
		public readonly DatabaseLibrary.Dal.TableColumn eResUntertyp;
		public readonly DatabaseLibrary.Dal.TableColumn FarbePlantafel;
		
	
	public PoolressourcenTable(String alias) : base(@"poolressourcen", alias)
	{
	
				PoolID = new DatabaseLibrary.Dal.TableColumn(this, "PoolID");
				this.primaryKey = PoolID;
				// Both the key and autoInc are settled before the remaining columns are created,
				// which is the same order PersonenkontoTable uses.
				this.autoInc = true;
				RessourcenHeaderID = new DatabaseLibrary.Dal.TableColumn(this, "RessourcenHeaderID");
				eFakturierung = new DatabaseLibrary.Dal.TableColumn(this, "eFakturierung");
				eVerwendung = new DatabaseLibrary.Dal.TableColumn(this, "eVerwendung");
				eTyp = new DatabaseLibrary.Dal.TableColumn(this, "eTyp");
				aBemerkung = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkung");
				eBerechnung = new DatabaseLibrary.Dal.TableColumn(this, "eBerechnung");
				ePlanung = new DatabaseLibrary.Dal.TableColumn(this, "ePlanung");
				eResTyp = new DatabaseLibrary.Dal.TableColumn(this, "eResTyp");
				eResUntertyp = new DatabaseLibrary.Dal.TableColumn(this, "eResUntertyp");
				// This is the last column registered. By this point all eleven readonly fields are
				// assigned, so none stays null after construction.
				FarbePlantafel = new DatabaseLibrary.Dal.TableColumn(this, "FarbePlantafel");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
