/*
 * Describes the postbuchdokumente table. The constructor passes the identifier and alias to the
 * base Table, creates seventeen TableColumn objects owned by this instance, makes Id the primary
 * key and sets autoInc. For most columns the field name and the identifier string differ in letter
 * case, so the literal, not the field name, is the exact text handed to the library.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PostbuchdokumenteTable : DatabaseLibrary.Dal.Table
    {
		public readonly DatabaseLibrary.Dal.TableColumn Id;
		public readonly DatabaseLibrary.Dal.TableColumn DokumentenID;
		public readonly DatabaseLibrary.Dal.TableColumn aPfad;
		public readonly DatabaseLibrary.Dal.TableColumn aDateiname;
		public readonly DatabaseLibrary.Dal.TableColumn aVerzeichnis;
		public readonly DatabaseLibrary.Dal.TableColumn aTyp;
		public readonly DatabaseLibrary.Dal.TableColumn dateErstellt;
		public readonly DatabaseLibrary.Dal.TableColumn dateGeaendert;
		public readonly DatabaseLibrary.Dal.TableColumn fpGroesse;
		public readonly DatabaseLibrary.Dal.TableColumn bMove;
		public readonly DatabaseLibrary.Dal.TableColumn aQuelle;
		public readonly DatabaseLibrary.Dal.TableColumn aBeschreibung;
		public readonly DatabaseLibrary.Dal.TableColumn dateRunat;
		public readonly DatabaseLibrary.Dal.TableColumn dateRunto;
		public readonly DatabaseLibrary.Dal.TableColumn aZielVerzeichnis;
		public readonly DatabaseLibrary.Dal.TableColumn aPcName;
		public readonly DatabaseLibrary.Dal.TableColumn aUser;
		
	
	public PostbuchdokumenteTable(String alias) : base(@"postbuchdokumente", alias)
	{
	
				// The key column is built first so that primaryKey below gets the constructed
				// object. Its identifier is the upper-case form of the field name.
				Id = new DatabaseLibrary.Dal.TableColumn(this, "ID");
				this.primaryKey = Id;
				this.autoInc = true;
				// From here through DATERUNTO, each identifier is its field name written in upper
				// case.
				DokumentenID = new DatabaseLibrary.Dal.TableColumn(this, "DOKUMENTENID");
				aPfad = new DatabaseLibrary.Dal.TableColumn(this, "APFAD");
				aDateiname = new DatabaseLibrary.Dal.TableColumn(this, "ADATEINAME");
				aVerzeichnis = new DatabaseLibrary.Dal.TableColumn(this, "AVERZEICHNIS");
				aTyp = new DatabaseLibrary.Dal.TableColumn(this, "ATYP");
				dateErstellt = new DatabaseLibrary.Dal.TableColumn(this, "DATEERSTELLT");
				dateGeaendert = new DatabaseLibrary.Dal.TableColumn(this, "DATEGEAENDERT");
				fpGroesse = new DatabaseLibrary.Dal.TableColumn(this, "FPGROESSE");
				bMove = new DatabaseLibrary.Dal.TableColumn(this, "BMOVE");
				aQuelle = new DatabaseLibrary.Dal.TableColumn(this, "AQUELLE");
				aBeschreibung = new DatabaseLibrary.Dal.TableColumn(this, "ABESCHREIBUNG");
				dateRunat = new DatabaseLibrary.Dal.TableColumn(this, "DATERUNAT");
				dateRunto = new DatabaseLibrary.Dal.TableColumn(this, "DATERUNTO");
				// The last three identifiers return to the exact mixed case of their field names,
				// unlike the upper-case run before them.
				aZielVerzeichnis = new DatabaseLibrary.Dal.TableColumn(this, "aZielVerzeichnis");
				aPcName = new DatabaseLibrary.Dal.TableColumn(this, "aPcName");
				aUser = new DatabaseLibrary.Dal.TableColumn(this, "aUser");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
