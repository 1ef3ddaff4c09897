/*
 * Describes the postdokumenttyp table with two TableColumn objects, PostdokumenttypID as the
 * primary key and aBezeichnung, passing the identifier and alias to the base Table.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PostdokumenttypTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn PostdokumenttypID;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
		
	
	public PostdokumenttypTable(String alias) : base(@"postdokumenttyp", alias)
	{
	
				PostdokumenttypID = new DatabaseLibrary.Dal.TableColumn(this, "PostdokumenttypID");
				// autoInc is not set for this table. PosteintraegeTable holds a column with the
				// same PostdokumenttypID identifier, but there it is a plain column.
				this.primaryKey = PostdokumenttypID;
				aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
