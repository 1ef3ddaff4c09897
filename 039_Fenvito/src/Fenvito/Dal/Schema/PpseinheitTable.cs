/*
 * Describes the ppseinheit table. The constructor passes the identifier and alias to the base
 * Table, builds eleven TableColumn objects for this instance, makes EinheitID the primary key and
 * sets autoInc. Columns such as fpFaktor and bDefault are only declared; nothing here applies a
 * factor or picks a default row.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PpseinheitTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn EinheitID;
		/// <summary>
		/// KategorieID is an ordinary column. This class declares no category table or relation.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn KategorieID;
		public readonly DatabaseLibrary.Dal.TableColumn fpFaktor;
		public readonly DatabaseLibrary.Dal.TableColumn bDefault;
		public readonly DatabaseLibrary.Dal.TableColumn bSystem;
		public readonly DatabaseLibrary.Dal.TableColumn aBez;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnungMZ;
		public readonly DatabaseLibrary.Dal.TableColumn aEinheitenzeichen;
		public readonly DatabaseLibrary.Dal.TableColumn bGesperrt;
		public readonly DatabaseLibrary.Dal.TableColumn aERechnungKolumbienCode;
		public readonly DatabaseLibrary.Dal.TableColumn aERechnungUNN20N21Code;
		
	
	public PpseinheitTable(String alias) : base(@"ppseinheit", alias)
	{
	
				EinheitID = new DatabaseLibrary.Dal.TableColumn(this, "EinheitID");
				this.primaryKey = EinheitID;
				// The key and autoInc are fixed before the other ten columns are created, the same
				// order the other autoInc tables here follow.
				this.autoInc = true;
				KategorieID = new DatabaseLibrary.Dal.TableColumn(this, "KategorieID");
				fpFaktor = new DatabaseLibrary.Dal.TableColumn(this, "fpFaktor");
				bDefault = new DatabaseLibrary.Dal.TableColumn(this, "bDefault");
				bSystem = new DatabaseLibrary.Dal.TableColumn(this, "bSystem");
				aBez = new DatabaseLibrary.Dal.TableColumn(this, "aBez");
				aBezeichnungMZ = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnungMZ");
				aEinheitenzeichen = new DatabaseLibrary.Dal.TableColumn(this, "aEinheitenzeichen");
				bGesperrt = new DatabaseLibrary.Dal.TableColumn(this, "bGesperrt");
				// The two aERechnung columns are registered last. Their identifier strings match
				// the field names exactly, including the digits and capitals.
				aERechnungKolumbienCode = new DatabaseLibrary.Dal.TableColumn(this, "aERechnungKolumbienCode");
				aERechnungUNN20N21Code = new DatabaseLibrary.Dal.TableColumn(this, "aERechnungUNN20N21Code");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
