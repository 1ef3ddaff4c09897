/*
 * Describes the poolzuo table with two TableColumn objects, RessourcenHeaderID and PoolID, passing
 * the table identifier and alias to the base Table. autoInc is not set.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PoolzuoTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn RessourcenHeaderID;
		/// <summary>
		/// PoolID uses the same identifier string as the key column of PoolressourcenTable. The two
		/// TableColumn objects still belong to different table instances.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn PoolID;
		
	
	public PoolzuoTable(String alias) : base(@"poolzuo", alias)
	{
	
				RessourcenHeaderID = new DatabaseLibrary.Dal.TableColumn(this, "RessourcenHeaderID");
				this.primaryKey = RessourcenHeaderID;
				PoolID = new DatabaseLibrary.Dal.TableColumn(this, "PoolID");
				this.primaryKey = PoolID;
	
	}
    }
    #endregion
}
#pragma warning restore 1591
