/*
 * Describes the aufgaben table under an alias the caller chooses as twenty-five column objects,
 * created one by one in the constructor and exposed as readonly fields. AufgabenID is the
 * primaryKey with autoInc set, and no other column gets key settings. Because the fields are
 * readonly, an instance's columns cannot be replaced after construction. Each column holds a
 * reference to this instance, so all of them belong to the same aliased table.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AufgabenTable : Table
	{
		public readonly TableColumn AufgabenID;
		public readonly TableColumn HauptAufgabenID;
		public readonly TableColumn ProjektID;
		public readonly TableColumn BearbeiterID;
		public readonly TableColumn AuftraggeberID;
		public readonly TableColumn AufgabenNummer;
		public readonly TableColumn aBeschreibung;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn ePrioritaet;
		public readonly TableColumn eStatus;
		public readonly TableColumn Fortschritt;
		public readonly TableColumn fpStundenSoll;
		public readonly TableColumn Versionhash;
		public readonly TableColumn dateStart;
		public readonly TableColumn dateAbschluss;
		public readonly TableColumn KategorienID;
		public readonly TableColumn dateBestaetigt;
		public readonly TableColumn dateStartGewuenscht;
		public readonly TableColumn dateAbschlussGewuenscht;
		public readonly TableColumn dateStartFruehester;
		public readonly TableColumn dateAbschlussFruehester;
		public readonly TableColumn dateStartSpaetester;
		public readonly TableColumn dateAbschlussSpaetester;
		public readonly TableColumn dateAngelegtAm;
		public readonly TableColumn dateAufgabeErteiltVon;

		/// <summary>
		/// The alias goes to the base constructor together with the fixed table name. Each column
		/// below then gets a reference to this instance, which carries that alias.
		/// </summary>
		public AufgabenTable(string alias) : base("aufgaben", alias)
		{
			AufgabenID = new TableColumn(this, "AufgabenID");
			// primaryKey and autoInc are inherited members. They are set right after the key
			// column is created, because primaryKey needs the finished object.
			this.primaryKey = AufgabenID;
			this.autoInc = true;

			// HauptAufgabenID is a separate column of this same table, and its name mirrors
			// AufgabenID. Nothing in this class links the two.
			HauptAufgabenID = new TableColumn(this, "HauptAufgabenID");

			ProjektID = new TableColumn(this, "ProjektID");

			BearbeiterID = new TableColumn(this, "BearbeiterID");

			AuftraggeberID = new TableColumn(this, "AuftraggeberID");

			AufgabenNummer = new TableColumn(this, "AufgabenNummer");

			aBeschreibung = new TableColumn(this, "aBeschreibung");

			aBezeichnung = new TableColumn(this, "aBezeichnung");

			ePrioritaet = new TableColumn(this, "ePrioritaet");

			eStatus = new TableColumn(this, "eStatus");

			Fortschritt = new TableColumn(this, "Fortschritt");

			fpStundenSoll = new TableColumn(this, "fpStundenSoll");

			// The string keeps the lower-case h of the field name, while other tables in this
			// document use VersionHash.
			Versionhash = new TableColumn(this, "Versionhash");

			dateStart = new TableColumn(this, "dateStart");

			dateAbschluss = new TableColumn(this, "dateAbschluss");

			KategorienID = new TableColumn(this, "KategorienID");

			dateBestaetigt = new TableColumn(this, "dateBestaetigt");

			dateStartGewuenscht = new TableColumn(this, "dateStartGewuenscht");

			dateAbschlussGewuenscht = new TableColumn(this, "dateAbschlussGewuenscht");

			dateStartFruehester = new TableColumn(this, "dateStartFruehester");

			dateAbschlussFruehester = new TableColumn(this, "dateAbschlussFruehester");

			dateStartSpaetester = new TableColumn(this, "dateStartSpaetester");

			dateAbschlussSpaetester = new TableColumn(this, "dateAbschlussSpaetester");

			dateAngelegtAm = new TableColumn(this, "dateAngelegtAm");

			dateAufgabeErteiltVon = new TableColumn(this, "dateAufgabeErteiltVon");
		}
	}
}
