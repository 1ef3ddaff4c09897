/*
 * Maps the "belegdruckeinstellungen" table to ten TableColumn fields, built in the constructor
 * after the base has taken the table name and alias. DruckAnsichtsOptionenID is set as primaryKey
 * with autoInc on, and the remaining nine columns follow in declaration order.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BelegdruckeinstellungenTable : Table
    {
        /// <summary>
        /// This is the key column, assigned to primaryKey right after it is created. Its field name
        /// and string are identical, as they are for every column in this class.
        /// </summary>
        public readonly TableColumn DruckAnsichtsOptionenID;
        public readonly TableColumn BelegTyp;
        public readonly TableColumn DruckParameter;
        public readonly TableColumn Belegfuss;
        public readonly TableColumn ArtikelDruckAnsicht;
        public readonly TableColumn ArtikelDruckAnsichtVorbeleg;
        public readonly TableColumn Belegdruckbezeichnung;
        public readonly TableColumn aAbsenderName;
        public readonly TableColumn aAbsenderEMail;
        public readonly TableColumn BelegfussTextID;

        public BelegdruckeinstellungenTable(string alias) : base("belegdruckeinstellungen", alias)
        {
            DruckAnsichtsOptionenID = new TableColumn(this, "DruckAnsichtsOptionenID");
            primaryKey = DruckAnsichtsOptionenID;
            autoInc = true;
            BelegTyp = new TableColumn(this, "BelegTyp");
            DruckParameter = new TableColumn(this, "DruckParameter");
            Belegfuss = new TableColumn(this, "Belegfuss");
            ArtikelDruckAnsicht = new TableColumn(this, "ArtikelDruckAnsicht");
            ArtikelDruckAnsichtVorbeleg = new TableColumn(this, "ArtikelDruckAnsichtVorbeleg");
            Belegdruckbezeichnung = new TableColumn(this, "Belegdruckbezeichnung");
            aAbsenderName = new TableColumn(this, "aAbsenderName");
            aAbsenderEMail = new TableColumn(this, "aAbsenderEMail");
            // This is the last column. Adding a column requires both a readonly declaration and an
            // assignment in this constructor; otherwise the field stays null.
            BelegfussTextID = new TableColumn(this, "BelegfussTextID");
        }
    }
}
