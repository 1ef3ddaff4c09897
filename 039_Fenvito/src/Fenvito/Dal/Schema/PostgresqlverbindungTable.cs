/*
 * Describes the postgresqlverbindung table. The constructor gives the identifier and alias to the
 * base Table, creates thirteen TableColumn objects owned by this instance, makes
 * PostgresqlverbindungID the primary key and sets autoInc. Only column definitions are kept here;
 * this class opens no connection and reads no stored value.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PostgresqlverbindungTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn PostgresqlverbindungID;
		public readonly DatabaseLibrary.Dal.TableColumn aServerIP;
		public readonly DatabaseLibrary.Dal.TableColumn aDatenbank;
		public readonly DatabaseLibrary.Dal.TableColumn aUser;
		public readonly DatabaseLibrary.Dal.TableColumn aPasswort;
		/// <summary>
		/// Port, ZeitZephirImport and ZeitZephirExport have no lower-case prefix, unlike their
		/// neighbours, yet each identifier still matches its field name exactly.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn Port;
		public readonly DatabaseLibrary.Dal.TableColumn aNetzwerkpfad;
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		public readonly DatabaseLibrary.Dal.TableColumn ZeitZephirImport;
		public readonly DatabaseLibrary.Dal.TableColumn ZeitZephirExport;
		public readonly DatabaseLibrary.Dal.TableColumn bZephirImportAutomatisch;
		public readonly DatabaseLibrary.Dal.TableColumn bZephirExportAutomatisch;
		public readonly DatabaseLibrary.Dal.TableColumn LagerplatzID;
		
	
	public PostgresqlverbindungTable(String alias) : base(@"postgresqlverbindung", alias)
	{
	
				PostgresqlverbindungID = new DatabaseLibrary.Dal.TableColumn(this, "PostgresqlverbindungID");
				this.primaryKey = PostgresqlverbindungID;
				this.autoInc = true;
				aServerIP = new DatabaseLibrary.Dal.TableColumn(this, "aServerIP");
				aDatenbank = new DatabaseLibrary.Dal.TableColumn(this, "aDatenbank");
				aUser = new DatabaseLibrary.Dal.TableColumn(this, "aUser");
				aPasswort = new DatabaseLibrary.Dal.TableColumn(this, "aPasswort");
				Port = new DatabaseLibrary.Dal.TableColumn(this, "Port");
				aNetzwerkpfad = new DatabaseLibrary.Dal.TableColumn(this, "aNetzwerkpfad");
				VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
				// Import and export each have a time column and a matching flag column. These are
				// registered as four separate TableColumn objects, and this class declares no link
				// between them.
				ZeitZephirImport = new DatabaseLibrary.Dal.TableColumn(this, "ZeitZephirImport");
				ZeitZephirExport = new DatabaseLibrary.Dal.TableColumn(this, "ZeitZephirExport");
				bZephirImportAutomatisch = new DatabaseLibrary.Dal.TableColumn(this, "bZephirImportAutomatisch");
				bZephirExportAutomatisch = new DatabaseLibrary.Dal.TableColumn(this, "bZephirExportAutomatisch");
				// LagerplatzID is registered last as an ordinary column. This class declares no
				// table that it refers to.
				LagerplatzID = new DatabaseLibrary.Dal.TableColumn(this, "LagerplatzID");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
