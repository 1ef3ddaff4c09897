/*
 * Declares the schriftarten table with two columns. FontID is created first and then made primary
 * key with autoInc set, and aFontname follows.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class SchriftartenTable : Table
    {
        public readonly TableColumn FontID;

        public readonly TableColumn aFontname;

        public SchriftartenTable(String alias)
            : base("schriftarten", alias)
        {
            FontID = new TableColumn(this, "FontID");
            primaryKey = FontID;
            autoInc = true;
            aFontname = new TableColumn(this, "aFontname");
        }
    }
}
