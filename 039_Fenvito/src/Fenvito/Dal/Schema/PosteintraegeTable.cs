/*
 * Describes the posteintraege table. The constructor hands the identifier and alias to the base
 * Table, creates twenty TableColumn objects bound to this instance, makes PosteintragID the
 * primary key and sets autoInc. PostbuchID and PostdokumenttypID reuse the identifiers of the key
 * columns of PostbuecherTable and PostdokumenttypTable, but here they are registered as ordinary
 * columns with no declared relation.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PosteintraegeTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn PosteintragID;
		public readonly DatabaseLibrary.Dal.TableColumn PostbuchID;
		public readonly DatabaseLibrary.Dal.TableColumn bBestaetigt;
		public readonly DatabaseLibrary.Dal.TableColumn ePosttyp;
		public readonly DatabaseLibrary.Dal.TableColumn dateDatum;
		public readonly DatabaseLibrary.Dal.TableColumn aAnsprechpartner;
		public readonly DatabaseLibrary.Dal.TableColumn eAdresstyp;
		public readonly DatabaseLibrary.Dal.TableColumn aFirma;
		public readonly DatabaseLibrary.Dal.TableColumn AnschriftID;
		public readonly DatabaseLibrary.Dal.TableColumn PostdokumenttypID;
		public readonly DatabaseLibrary.Dal.TableColumn aIhrZeichen;
		public readonly DatabaseLibrary.Dal.TableColumn aUnserZeichen;
		public readonly DatabaseLibrary.Dal.TableColumn aBetreff;
		public readonly DatabaseLibrary.Dal.TableColumn aInhalt;
		public readonly DatabaseLibrary.Dal.TableColumn bArchiv;
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		public readonly DatabaseLibrary.Dal.TableColumn Soforteintrag;
		public readonly DatabaseLibrary.Dal.TableColumn bSichtbar;
		public readonly DatabaseLibrary.Dal.TableColumn aEmail;
		public readonly DatabaseLibrary.Dal.TableColumn KontaktID;
		
	
	public PosteintraegeTable(String alias) : base(@"posteintraege", alias)
	{
	
				PosteintragID = new DatabaseLibrary.Dal.TableColumn(this, "PosteintragID");
				this.primaryKey = PosteintragID;
				// autoInc applies to the table as a whole, and PosteintragID is the only column
				// this class makes the key.
				this.autoInc = true;
				PostbuchID = new DatabaseLibrary.Dal.TableColumn(this, "PostbuchID");
				bBestaetigt = new DatabaseLibrary.Dal.TableColumn(this, "bBestaetigt");
				ePosttyp = new DatabaseLibrary.Dal.TableColumn(this, "ePosttyp");
				dateDatum = new DatabaseLibrary.Dal.TableColumn(this, "dateDatum");
				aAnsprechpartner = new DatabaseLibrary.Dal.TableColumn(this, "aAnsprechpartner");
				eAdresstyp = new DatabaseLibrary.Dal.TableColumn(this, "eAdresstyp");
				aFirma = new DatabaseLibrary.Dal.TableColumn(this, "aFirma");
				// AnschriftID and PostdokumenttypID are created in declaration order, as every
				// column here is, so a newly added field is easy to match to its line in the
				// constructor.
				AnschriftID = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftID");
				PostdokumenttypID = new DatabaseLibrary.Dal.TableColumn(this, "PostdokumenttypID");
				aIhrZeichen = new DatabaseLibrary.Dal.TableColumn(this, "aIhrZeichen");
				aUnserZeichen = new DatabaseLibrary.Dal.TableColumn(this, "aUnserZeichen");
				aBetreff = new DatabaseLibrary.Dal.TableColumn(this, "aBetreff");
				aInhalt = new DatabaseLibrary.Dal.TableColumn(this, "aInhalt");
				bArchiv = new DatabaseLibrary.Dal.TableColumn(this, "bArchiv");
				VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
				Soforteintrag = new DatabaseLibrary.Dal.TableColumn(this, "Soforteintrag");
				bSichtbar = new DatabaseLibrary.Dal.TableColumn(this, "bSichtbar");
				aEmail = new DatabaseLibrary.Dal.TableColumn(this, "aEmail");
				// KontaktID is created last, matching its position as the last declared field. It
				// is registered as a plain column.
				KontaktID = new DatabaseLibrary.Dal.TableColumn(this, "KontaktID");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
