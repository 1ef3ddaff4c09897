/*
 * Describes the personenkonto table to DatabaseLibrary. The constructor hands a fixed table
 * identifier and the caller's alias to the base Table, then creates one TableColumn per field with
 * this instance as its owner. It marks PersonenKontoID as the primary key and sets autoInc. The
 * readonly fields can only be assigned in the constructor, so each column object lives as long as
 * the table instance. The only order callers need is to construct the instance before reading its
 * columns.
 */
using System;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema
{
    #region Table Structure
    public sealed partial class PersonenkontoTable : DatabaseLibrary.Dal.Table
    {
		/// <summary>
		/// Key column. It is created first so that the primaryKey assignment below receives a
		/// constructed object rather than a null field.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn PersonenKontoID;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzSollAktPeriode;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzHabenAktPeriode;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzSollVorjahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzHabenVorjahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzSollJahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzHabenJahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzHaben2Vorjahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzSoll2Vorjahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpVortrag;
		public readonly DatabaseLibrary.Dal.TableColumn fpVortragVorjahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpVortrag2VorJahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzSollVorperiode;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzHabenVorperiode;
		public readonly DatabaseLibrary.Dal.TableColumn fpSaldo2Vorjahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzSollFolgeperiode;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzHabenFolgeperiode;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzSollLMVorjahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzHabenLMVorjahr;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzSollGesamt;
		public readonly DatabaseLibrary.Dal.TableColumn fpUmsatzHabenGesamt;
		/// <summary>
		/// VersionHash is registered like every other column. Nothing in this class computes or
		/// compares it.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		
	
	/// <summary>
	/// The alias is passed through unchanged, while the table identifier is a fixed verbatim
	/// literal, so two instances of this class differ only by alias.
	/// </summary>
	public PersonenkontoTable(String alias) : base(@"personenkonto", alias)
	{
	
				PersonenKontoID = new DatabaseLibrary.Dal.TableColumn(this, "PersonenKontoID");
				// This must follow the construction of the column above. If it were assigned
				// earlier, the field would still be null and null would be stored as the key.
				this.primaryKey = PersonenKontoID;
				// autoInc is set on the table itself, not on a column, right after the key is
				// chosen.
				this.autoInc = true;
				// The string passed to each column, not the C# field name, is the text handed to
				// the library. Here the two match letter for letter, including the capital J in
				// fpVortrag2VorJahr, so renaming a field alone leaves the column identifier
				// unchanged.
				fpUmsatzSollAktPeriode = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzSollAktPeriode");
				fpUmsatzHabenAktPeriode = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzHabenAktPeriode");
				fpUmsatzSollVorjahr = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzSollVorjahr");
				fpUmsatzHabenVorjahr = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzHabenVorjahr");
				fpUmsatzSollJahr = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzSollJahr");
				fpUmsatzHabenJahr = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzHabenJahr");
				fpUmsatzHaben2Vorjahr = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzHaben2Vorjahr");
				fpUmsatzSoll2Vorjahr = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzSoll2Vorjahr");
				fpVortrag = new DatabaseLibrary.Dal.TableColumn(this, "fpVortrag");
				fpVortragVorjahr = new DatabaseLibrary.Dal.TableColumn(this, "fpVortragVorjahr");
				fpVortrag2VorJahr = new DatabaseLibrary.Dal.TableColumn(this, "fpVortrag2VorJahr");
				fpUmsatzSollVorperiode = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzSollVorperiode");
				fpUmsatzHabenVorperiode = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzHabenVorperiode");
				fpSaldo2Vorjahr = new DatabaseLibrary.Dal.TableColumn(this, "fpSaldo2Vorjahr");
				fpUmsatzSollFolgeperiode = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzSollFolgeperiode");
				fpUmsatzHabenFolgeperiode = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzHabenFolgeperiode");
				fpUmsatzSollLMVorjahr = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzSollLMVorjahr");
				fpUmsatzHabenLMVorjahr = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzHabenLMVorjahr");
				fpUmsatzSollGesamt = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzSollGesamt");
				fpUmsatzHabenGesamt = new DatabaseLibrary.Dal.TableColumn(this, "fpUmsatzHabenGesamt");
				// Every readonly field declared above is assigned in this constructor. A new field
				// left out here would remain null for the life of the instance.
				VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
	
	}
    }
    #endregion
}
#pragma warning restore 1591
