/*
 * Describes the postbuecher table. The base Table receives the identifier and alias, six
 * TableColumn objects are created for this instance, PostbuchID becomes the primary key and
 * autoInc is set.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PostbuecherTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn PostbuchID;
		public readonly DatabaseLibrary.Dal.TableColumn BereichID;
		public readonly DatabaseLibrary.Dal.TableColumn Nummer;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		/// <summary>
		/// Soforteintrag is declared after VersionHash and created in the same order.
		/// PosteintraegeTable has a Soforteintrag column of its own, built as a separate
		/// TableColumn.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn Soforteintrag;
		
	
	public PostbuecherTable(String alias) : base(@"postbuecher", alias)
	{
	
				PostbuchID = new DatabaseLibrary.Dal.TableColumn(this, "PostbuchID");
				this.primaryKey = PostbuchID;
				this.autoInc = true;
				BereichID = new DatabaseLibrary.Dal.TableColumn(this, "BereichID");
				Nummer = new DatabaseLibrary.Dal.TableColumn(this, "Nummer");
				aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
				VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
				Soforteintrag = new DatabaseLibrary.Dal.TableColumn(this, "Soforteintrag");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
