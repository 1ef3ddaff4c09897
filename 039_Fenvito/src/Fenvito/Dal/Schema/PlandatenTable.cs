/*
 * Describes the plandaten table. The constructor passes the table identifier and alias to the base
 * Table and builds five TableColumn objects owned by this instance, with LfdNr as the primary key.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PlandatenTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn LfdNr;
		public readonly DatabaseLibrary.Dal.TableColumn PlanNummer;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
		public readonly DatabaseLibrary.Dal.TableColumn fpWerteSoll;
		public readonly DatabaseLibrary.Dal.TableColumn fpWerteHaben;
		
	
	public PlandatenTable(String alias) : base(@"plandaten", alias)
	{
	
				LfdNr = new DatabaseLibrary.Dal.TableColumn(this, "LfdNr");
				// autoInc is not touched here, unlike in PersonenkontoTable, so this table keeps
				// whatever setting the base Table starts with.
				this.primaryKey = LfdNr;
				PlanNummer = new DatabaseLibrary.Dal.TableColumn(this, "PlanNummer");
				aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
				fpWerteSoll = new DatabaseLibrary.Dal.TableColumn(this, "fpWerteSoll");
				fpWerteHaben = new DatabaseLibrary.Dal.TableColumn(this, "fpWerteHaben");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
