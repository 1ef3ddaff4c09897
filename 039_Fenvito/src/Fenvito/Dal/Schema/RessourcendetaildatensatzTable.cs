/*
 * Declares the ressourcendetaildatensatz database table for the DatabaseLibrary data-access layer.
 * The constructor passes the fixed table name and a caller-chosen alias to the Table base. It then
 * creates one TableColumn per column, each bound to this instance, and stores them in public
 * readonly fields so callers can refer to columns without repeating strings. RessourcendetailID is
 * registered as the primary key, and autoInc is switched on right after it. Each instance creates
 * its own column objects, so two instances built with different aliases hold separate columns.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed and with a single constructor whose only parameter is the alias, so every instance
    /// carries the same column set and differs only in alias.
    /// </summary>
    public sealed class RessourcendetaildatensatzTable : Table
    {
        /// <summary>
        /// Primary key column; it is built first in the constructor so that primaryKey receives a
        /// real object.
        /// </summary>
        public readonly TableColumn RessourcendetailID;

        public readonly TableColumn DispositionsartID;

        public readonly TableColumn ZeichungID;

        public readonly TableColumn KostenstelleID;

        public readonly TableColumn KostentraegerID;

        public readonly TableColumn KostenartID;

        public readonly TableColumn fpGewicht;

        public readonly TableColumn fpLaenge;

        public readonly TableColumn fpHoehe;

        public readonly TableColumn fpBreite;

        public readonly TableColumn fpLosgroessemin;

        public readonly TableColumn fpLosgroesseopt;

        public readonly TableColumn fpLosgroessemax;

        public readonly TableColumn dateGueltigvon;

        public readonly TableColumn dateGueltigbis;

        public readonly TableColumn aTeilversion;

        public readonly TableColumn fpDauerts;

        public readonly TableColumn Dauertscode;

        public readonly TableColumn fpLiegezeit;

        public readonly TableColumn fpRuestzeit;

        public readonly TableColumn Liegezeitcode;

        public readonly TableColumn Ruestzeitcode;

        public readonly TableColumn fpRuestkosten;

        public readonly TableColumn fpStueckkosten;

        public readonly TableColumn fpLagerkosten;

        public readonly TableColumn fpEinstandspreis;

        public readonly TableColumn fpKostenfix;

        public readonly TableColumn eStatus;

        /// <summary>
        /// The alias is forwarded unchanged to the base together with the fixed name
        /// "ressourcendetaildatensatz"; no check on a null or empty alias happens here.
        /// </summary>
        public RessourcendetaildatensatzTable(String alias)
            : base("ressourcendetaildatensatz", alias)
        {
            // Must run before the primaryKey assignment below: a readonly reference field is null
            // until assigned, so reversing the two lines would store null as the key.
            RessourcendetailID = new TableColumn(this, "RESSOURCENDETAILID");
            primaryKey = RessourcendetailID;
            autoInc = true;
            DispositionsartID = new TableColumn(this, "DISPOSITIONSARTID");
            // The column string keeps the field's spelling, ZEICHUNGID. Every column string in
            // this table is upper case while the fields are mixed case, so the string passed to
            // TableColumn, not the field name, names the column.
            ZeichungID = new TableColumn(this, "ZEICHUNGID");
            KostenstelleID = new TableColumn(this, "KOSTENSTELLEID");
            KostentraegerID = new TableColumn(this, "KOSTENTRAEGERID");
            KostenartID = new TableColumn(this, "KOSTENARTID");
            fpGewicht = new TableColumn(this, "FPGEWICHT");
            fpLaenge = new TableColumn(this, "FPLAENGE");
            fpHoehe = new TableColumn(this, "FPHOEHE");
            fpBreite = new TableColumn(this, "FPBREITE");
            fpLosgroessemin = new TableColumn(this, "FPLOSGROESSEMIN");
            fpLosgroesseopt = new TableColumn(this, "FPLOSGROESSEOPT");
            fpLosgroessemax = new TableColumn(this, "FPLOSGROESSEMAX");
            dateGueltigvon = new TableColumn(this, "DATEGUELTIGVON");
            dateGueltigbis = new TableColumn(this, "DATEGUELTIGBIS");
            aTeilversion = new TableColumn(this, "ATEILVERSION");
            fpDauerts = new TableColumn(this, "FPDAUERTS");
            Dauertscode = new TableColumn(this, "DAUERTSCODE");
            fpLiegezeit = new TableColumn(this, "FPLIEGEZEIT");
            fpRuestzeit = new TableColumn(this, "FPRUESTZEIT");
            Liegezeitcode = new TableColumn(this, "LIEGEZEITCODE");
            Ruestzeitcode = new TableColumn(this, "RUESTZEITCODE");
            fpRuestkosten = new TableColumn(this, "FPRUESTKOSTEN");
            fpStueckkosten = new TableColumn(this, "FPSTUECKKOSTEN");
            fpLagerkosten = new TableColumn(this, "FPLAGERKOSTEN");
            fpEinstandspreis = new TableColumn(this, "FPEINSTANDSPREIS");
            fpKostenfix = new TableColumn(this, "FPKOSTENFIX");
            eStatus = new TableColumn(this, "ESTATUS");
        }
    }
}
