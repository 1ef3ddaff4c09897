/*
 * Describes the lagerort table for the DatabaseLibrary data layer. LagerortTable passes the fixed
 * table name and a caller-chosen alias to Table, then builds one TableColumn per column, each
 * bound to this instance through `this`. Callers reach the columns through the public readonly
 * fields, which can only be given values in the constructor. LagerOrtID is made the primaryKey,
 * and autoInc is switched on.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LagerortTable : Table
  {
    public readonly TableColumn LagerOrtID;
    public readonly TableColumn PersIDSachbearbeiter;
    public readonly TableColumn AnschriftID;
    public readonly TableColumn aNummer;
    public readonly TableColumn aBez;
    public readonly TableColumn aNotizen;
    public readonly TableColumn Durchlaufzeit;
    public readonly TableColumn LetzteLagerBewegung;
    public readonly TableColumn AngelegtAm;
    public readonly TableColumn bLagerSperre;
    public readonly TableColumn LagerWert;
    public readonly TableColumn aPostfach;
    public readonly TableColumn aEmail;
    public readonly TableColumn aFax;
    public readonly TableColumn aTel;
    public readonly TableColumn aVorw;
    public readonly TableColumn aMobil;
    public readonly TableColumn aMobilvorw;
    public readonly TableColumn VersionHash;
    public readonly TableColumn eTyp;

    public LagerortTable(string alias)
      : base("lagerort", alias)
    {
      LagerOrtID = new TableColumn(this, "LagerOrtID");
      // The key column has to be built before this assignment. Before that the readonly field is
      // still null, so primaryKey would receive null.
      this.primaryKey = LagerOrtID;
      this.autoInc = true;
      PersIDSachbearbeiter = new TableColumn(this, "PersIDSachbearbeiter");
      AnschriftID = new TableColumn(this, "AnschriftID");
      aNummer = new TableColumn(this, "aNummer");
      aBez = new TableColumn(this, "aBez");
      aNotizen = new TableColumn(this, "aNotizen");
      Durchlaufzeit = new TableColumn(this, "Durchlaufzeit");
      // The column name is passed as a string and differs in case from the field name, here and
      // for angelegtAm. Renaming the field leaves the column name unchanged.
      LetzteLagerBewegung = new TableColumn(this, "letzteLagerBewegung");
      AngelegtAm = new TableColumn(this, "angelegtAm");
      bLagerSperre = new TableColumn(this, "bLagerSperre");
      LagerWert = new TableColumn(this, "LagerWert");
      aPostfach = new TableColumn(this, "aPostfach");
      aEmail = new TableColumn(this, "aEmail");
      aFax = new TableColumn(this, "aFax");
      aTel = new TableColumn(this, "aTel");
      aVorw = new TableColumn(this, "aVorw");
      aMobil = new TableColumn(this, "aMobil");
      aMobilvorw = new TableColumn(this, "aMobilvorw");
      VersionHash = new TableColumn(this, "VersionHash");
      eTyp = new TableColumn(this, "eTyp");
    }
  }
}
