/*
 * Describes the fapgeloescht table as a Table subclass with forty-five readonly TableColumn
 * fields, each built in the constructor with this instance as owner and a column name string. The
 * caller's alias goes to the base constructor together with the fixed table name. PositionID
 * becomes the primary key and the constructor also sets autoInc to true. All column fields are
 * ready once the constructor returns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed, so no subclass can add columns, and because the fields are readonly each column
    /// object is fixed once the constructor finishes.
    /// </summary>
    public sealed class FapgeloeschtTable : Table
    {
    /// <summary>
    /// The fields have no initializers, so they hold null until the constructor body runs, which
    /// happens only after the base constructor has returned.
    /// </summary>
    public readonly TableColumn PositionID;
    public readonly TableColumn AuftragID;
    public readonly TableColumn ArbeitsgangID;
    public readonly TableColumn RessourcenHeaderID;
    public readonly TableColumn VariantenID;
    public readonly TableColumn TechnologieID;
    public readonly TableColumn LieferantID;
    public readonly TableColumn aNummer;
    public readonly TableColumn aBezeichnung1;
    public readonly TableColumn aBezeichnung2;
    public readonly TableColumn EigenleistungTAinSekunden;
    public readonly TableColumn EigenleistungTSBearbInSekunden;
    public readonly TableColumn EigenleistungTSMaschInSekunden;
    public readonly TableColumn EigenleistungTTinSekunden;
    public readonly TableColumn EigenleistungTWinSekunden;
    public readonly TableColumn ResPoolFaktor;
    public readonly TableColumn ReseIstPersonal;
    public readonly TableColumn ReseIstEinrichter;
    public readonly TableColumn ReseIstBearbeiter;
    public readonly TableColumn fpKostenVarBearb;
    public readonly TableColumn fpKostenVarRuest;
    public readonly TableColumn fpKostenFix;
    public readonly TableColumn AgeIstEL;
    public readonly TableColumn eAttrib;
    public readonly TableColumn MatEKPproPPSEinheit;
    public readonly TableColumn MateIstBaugruppe;
    public readonly TableColumn MatBgBezug;
    public readonly TableColumn fpMaterialfaktor;
    public readonly TableColumn fpAG;
    /// <summary>
    /// Several columns come in pairs where the second name adds WE, such as fpAG and fpAGWE; each
    /// one of a pair is its own separate TableColumn.
    /// </summary>
    public readonly TableColumn fpAGWE;
    public readonly TableColumn fpAusschuss;
    public readonly TableColumn fpAusschussFix;
    public readonly TableColumn fpAusschussFixWE;
    public readonly TableColumn fpLieferzeit;
    public readonly TableColumn fpLieferzeitWE;
    public readonly TableColumn fpMengeVar;
    public readonly TableColumn fpMengeVarWE;
    public readonly TableColumn fpMengeFix;
    public readonly TableColumn fpMengeFixWE;
    public readonly TableColumn aKurztext;
    public readonly TableColumn LagerplatzID;
    public readonly TableColumn TsMaschNettoRatioWerktag;
    public readonly TableColumn TsMaschNettoRatioSamstag;
    public readonly TableColumn TsMaschNettoRatioSonntag;
    public readonly TableColumn TsMaschNettoRatioFeiertag;

       /// <summary>
       /// The table name fapgeloescht is fixed here and only the alias comes from the caller.
       /// </summary>
       public FapgeloeschtTable(string alias) : base("fapgeloescht", alias)
       {

       // PositionID is created first because the next line stores it as primaryKey; assigning
       // primaryKey before this line would store null.
       this.PositionID = new TableColumn(this, "PositionID");
       this.primaryKey = this.PositionID;
       // Besides creating columns, the constructor writes only two base fields, primaryKey and
       // autoInc, both right after the key column exists.
       this.autoInc = true;

       this.AuftragID = new TableColumn(this, "AuftragID");

       this.ArbeitsgangID = new TableColumn(this, "ArbeitsgangID");

       this.RessourcenHeaderID = new TableColumn(this, "RessourcenHeaderID");

       this.VariantenID = new TableColumn(this, "VariantenID");

       this.TechnologieID = new TableColumn(this, "TechnologieID");

       this.LieferantID = new TableColumn(this, "LieferantID");

       this.aNummer = new TableColumn(this, "aNummer");

       this.aBezeichnung1 = new TableColumn(this, "aBezeichnung1");

       this.aBezeichnung2 = new TableColumn(this, "aBezeichnung2");

       this.EigenleistungTAinSekunden = new TableColumn(this, "EigenleistungTAinSekunden");

       this.EigenleistungTSBearbInSekunden = new TableColumn(this, "EigenleistungTSBearbInSekunden");

       this.EigenleistungTSMaschInSekunden = new TableColumn(this, "EigenleistungTSMaschInSekunden");

       this.EigenleistungTTinSekunden = new TableColumn(this, "EigenleistungTTinSekunden");

       this.EigenleistungTWinSekunden = new TableColumn(this, "EigenleistungTWinSekunden");

       this.ResPoolFaktor = new TableColumn(this, "ResPoolFaktor");

       this.ReseIstPersonal = new TableColumn(this, "ReseIstPersonal");

       this.ReseIstEinrichter = new TableColumn(this, "ReseIstEinrichter");

       this.ReseIstBearbeiter = new TableColumn(this, "ReseIstBearbeiter");

       this.fpKostenVarBearb = new TableColumn(this, "fpKostenVarBearb");

       this.fpKostenVarRuest = new TableColumn(this, "fpKostenVarRuest");

       this.fpKostenFix = new TableColumn(this, "fpKostenFix");

       // The field is named AgeIstEL but the column string is ageIstEL; the TableColumn receives
       // the string, not the field name, so renaming the field leaves the column name unchanged.
       this.AgeIstEL = new TableColumn(this, "ageIstEL");

       this.eAttrib = new TableColumn(this, "eAttrib");

       this.MatEKPproPPSEinheit = new TableColumn(this, "MatEKPproPPSEinheit");

       this.MateIstBaugruppe = new TableColumn(this, "MateIstBaugruppe");

       this.MatBgBezug = new TableColumn(this, "MatBgBezug");

       this.fpMaterialfaktor = new TableColumn(this, "fpMaterialfaktor");

       this.fpAG = new TableColumn(this, "fpAG");

       this.fpAGWE = new TableColumn(this, "fpAGWE");

       this.fpAusschuss = new TableColumn(this, "fpAusschuss");

       this.fpAusschussFix = new TableColumn(this, "fpAusschussFix");

       this.fpAusschussFixWE = new TableColumn(this, "fpAusschussFixWE");

       this.fpLieferzeit = new TableColumn(this, "fpLieferzeit");

       this.fpLieferzeitWE = new TableColumn(this, "fpLieferzeitWE");

       this.fpMengeVar = new TableColumn(this, "fpMengeVar");

       this.fpMengeVarWE = new TableColumn(this, "fpMengeVarWE");

       this.fpMengeFix = new TableColumn(this, "fpMengeFix");

       this.fpMengeFixWE = new TableColumn(this, "fpMengeFixWE");

       this.aKurztext = new TableColumn(this, "aKurztext");

       this.LagerplatzID = new TableColumn(this, "LagerplatzID");

       // The same holds for the four TsMaschNettoRatio fields: the field names start with
       // upper-case Ts, the column names with lower-case ts, one column each for Werktag, Samstag,
       // Sonntag and Feiertag.
       this.TsMaschNettoRatioWerktag = new TableColumn(this, "tsMaschNettoRatioWerktag");

       this.TsMaschNettoRatioSamstag = new TableColumn(this, "tsMaschNettoRatioSamstag");

       this.TsMaschNettoRatioSonntag = new TableColumn(this, "tsMaschNettoRatioSonntag");

       this.TsMaschNettoRatioFeiertag = new TableColumn(this, "tsMaschNettoRatioFeiertag");
       }
    }
}
