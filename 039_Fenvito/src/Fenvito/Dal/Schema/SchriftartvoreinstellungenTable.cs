/*
 * Declares the schriftartvoreinstellungen table with five TableColumn objects bound to this
 * instance. It is the only table in this group that assigns neither primaryKey nor autoInc, so
 * both keep whatever the Table base gives them.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class SchriftartvoreinstellungenTable : Table
    {
        public readonly TableColumn SchriftartVoreinstellungsTypID;

        public readonly TableColumn UserID;

        public readonly TableColumn aFontFamily;

        public readonly TableColumn FontSize;

        public readonly TableColumn SchriftFarbe;

        public SchriftartvoreinstellungenTable(String alias)
            : base("schriftartvoreinstellungen", alias)
        {
            SchriftartVoreinstellungsTypID = new TableColumn(this, "SchriftartVoreinstellungsTypID");
            UserID = new TableColumn(this, "UserID");
            aFontFamily = new TableColumn(this, "aFontFamily");
            FontSize = new TableColumn(this, "FontSize");
            SchriftFarbe = new TableColumn(this, "SchriftFarbe");
        }
    }
}
