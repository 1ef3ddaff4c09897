/*
 * Describes the pmonatsabschluss table with three TableColumn objects, using PMonatsabschlussID as
 * the primary key and passing the table identifier and alias to the base Table.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PmonatsabschlussTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn PMonatsabschlussID;
		public readonly DatabaseLibrary.Dal.TableColumn Monat;
		public readonly DatabaseLibrary.Dal.TableColumn Jahr;
		
	
	public PmonatsabschlussTable(String alias) : base(@"pmonatsabschluss", alias)
	{
	
				PMonatsabschlussID = new DatabaseLibrary.Dal.TableColumn(this, "PMonatsabschlussID");
				// No autoInc assignment follows, so the key is the only table-level setting this
				// constructor changes.
				this.primaryKey = PMonatsabschlussID;
				Monat = new DatabaseLibrary.Dal.TableColumn(this, "Monat");
				Jahr = new DatabaseLibrary.Dal.TableColumn(this, "Jahr");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
