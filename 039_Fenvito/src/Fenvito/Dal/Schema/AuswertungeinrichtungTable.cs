/*
 * Describes the auswertungeinrichtung table under a given alias as thirty column objects, the
 * largest set in this document. AuswertungEinrichtungID is the primaryKey with autoInc set, and
 * the remaining twenty-nine columns get no key settings. Every column is created in the
 * constructor in the same order as the field declarations and is bound to this instance. Because
 * the fields are readonly, an instance's columns are fixed once it is built.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AuswertungeinrichtungTable : Table
	{
		public readonly TableColumn AuswertungEinrichtungID;
		public readonly TableColumn bDruckdatum;
		public readonly TableColumn bDruckzeit;
		public readonly TableColumn bNullUnterdruecken;
		public readonly TableColumn bFortlaufendeNummern;
		public readonly TableColumn eAuswertungsArt;
		public readonly TableColumn eAuswertungsBereich;
		public readonly TableColumn bSummenSaldenListe;
		public readonly TableColumn bOPListe;
		public readonly TableColumn bBWA;
		public readonly TableColumn bDeckblatt;
		public readonly TableColumn bSchlussbemerkung;
		public readonly TableColumn bUStVA;
		public readonly TableColumn bPersonenkonten;
		public readonly TableColumn bKontennachweis;
		public readonly TableColumn bBilanz;
		public readonly TableColumn bGuV;
		public readonly TableColumn bKstKtr;
		public readonly TableColumn bKumuliert;
		public readonly TableColumn bNullKonten;
		public readonly TableColumn bSeiteJeKonto;
		public readonly TableColumn bSortiertBelegdatumK;
		public readonly TableColumn bSortiertKontenNrK;
		public readonly TableColumn bSortiertKontenBezK;
		public readonly TableColumn bSeiteJeFirma;
		public readonly TableColumn bSortiertBelegdatumOP;
		public readonly TableColumn bSortiertKontenNrOP;
		public readonly TableColumn bSortiertKontenBezOP;
		public readonly TableColumn bBuchungsjournal;
		public readonly TableColumn VersionHash;

		/// <summary>
		/// The table name is fixed and only the alias comes from the caller. Several instances with
		/// different aliases can therefore coexist for this table without sharing any column
		/// objects.
		/// </summary>
		public AuswertungeinrichtungTable(string alias) : base("auswertungeinrichtung", alias)
		{
			AuswertungEinrichtungID = new TableColumn(this, "AuswertungEinrichtungID");
			this.primaryKey = AuswertungEinrichtungID;
			this.autoInc = true;

			bDruckdatum = new TableColumn(this, "bDruckdatum");

			bDruckzeit = new TableColumn(this, "bDruckzeit");

			bNullUnterdruecken = new TableColumn(this, "bNullUnterdruecken");

			bFortlaufendeNummern = new TableColumn(this, "bFortlaufendeNummern");

			// eAuswertungsArt and eAuswertungsBereich are plain columns like the rest. This class
			// gives no column a type or a value range.
			eAuswertungsArt = new TableColumn(this, "eAuswertungsArt");

			eAuswertungsBereich = new TableColumn(this, "eAuswertungsBereich");

			bSummenSaldenListe = new TableColumn(this, "bSummenSaldenListe");

			bOPListe = new TableColumn(this, "bOPListe");

			bBWA = new TableColumn(this, "bBWA");

			bDeckblatt = new TableColumn(this, "bDeckblatt");

			bSchlussbemerkung = new TableColumn(this, "bSchlussbemerkung");

			bUStVA = new TableColumn(this, "bUStVA");

			bPersonenkonten = new TableColumn(this, "bPersonenkonten");

			bKontennachweis = new TableColumn(this, "bKontennachweis");

			bBilanz = new TableColumn(this, "bBilanz");

			bGuV = new TableColumn(this, "bGuV");

			bKstKtr = new TableColumn(this, "bKstKtr");

			bKumuliert = new TableColumn(this, "bKumuliert");

			bNullKonten = new TableColumn(this, "bNullKonten");

			bSeiteJeKonto = new TableColumn(this, "bSeiteJeKonto");

			// The three sort columns ending in K and the three ending in OP, created further down,
			// are six separate columns. This class defines them only as columns and sets no
			// relation between them.
			bSortiertBelegdatumK = new TableColumn(this, "bSortiertBelegdatumK");

			bSortiertKontenNrK = new TableColumn(this, "bSortiertKontenNrK");

			bSortiertKontenBezK = new TableColumn(this, "bSortiertKontenBezK");

			bSeiteJeFirma = new TableColumn(this, "bSeiteJeFirma");

			bSortiertBelegdatumOP = new TableColumn(this, "bSortiertBelegdatumOP");

			bSortiertKontenNrOP = new TableColumn(this, "bSortiertKontenNrOP");

			bSortiertKontenBezOP = new TableColumn(this, "bSortiertKontenBezOP");

			bBuchungsjournal = new TableColumn(this, "bBuchungsjournal");

			// VersionHash is created last, matching its place in the field list. Its string uses
			// an upper-case H, as in AusstattungTable, while AufgabenTable uses Versionhash.
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}
}
