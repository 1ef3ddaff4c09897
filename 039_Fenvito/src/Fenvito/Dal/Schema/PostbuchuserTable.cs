/*
 * Describes the postbuchuser table. The constructor passes the identifier and alias to the base
 * Table, creates seven TableColumn objects owned by this instance, makes PBUserID the primary key
 * and sets autoInc. Leserecht, Schreibrecht and Loeschrecht are plain columns, and this class
 * holds no logic that acts on their values.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PostbuchuserTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn PBUserID;
		public readonly DatabaseLibrary.Dal.TableColumn PostbuchID;
		public readonly DatabaseLibrary.Dal.TableColumn UserID;
		public readonly DatabaseLibrary.Dal.TableColumn Leserecht;
		public readonly DatabaseLibrary.Dal.TableColumn Schreibrecht;
		public readonly DatabaseLibrary.Dal.TableColumn Loeschrecht;
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		
	
	public PostbuchuserTable(String alias) : base(@"postbuchuser", alias)
	{
	
				PBUserID = new DatabaseLibrary.Dal.TableColumn(this, "PBUserID");
				this.primaryKey = PBUserID;
				this.autoInc = true;
				// PostbuchID and UserID are registered as ordinary columns. No link to the
				// PostbuchID key column of PostbuecherTable is declared here.
				PostbuchID = new DatabaseLibrary.Dal.TableColumn(this, "PostbuchID");
				UserID = new DatabaseLibrary.Dal.TableColumn(this, "UserID");
				Leserecht = new DatabaseLibrary.Dal.TableColumn(this, "Leserecht");
				Schreibrecht = new DatabaseLibrary.Dal.TableColumn(this, "Schreibrecht");
				Loeschrecht = new DatabaseLibrary.Dal.TableColumn(this, "Loeschrecht");
				VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
