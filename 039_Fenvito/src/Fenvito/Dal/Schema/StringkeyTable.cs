/*
 * Declares the stringkey table. The constructor passes the name and alias to Table, makes
 * StringKeyID the auto-increment key, and then creates five more columns.
 */
namespace Fenvito.Dal.Schema
{
    using System;
    using DatabaseLibrary.Dal;

    public sealed class StringkeyTable : Table
    {
        public readonly TableColumn StringKeyID;
        public readonly TableColumn aKey;
        public readonly TableColumn MaxPixelBreite;
        public readonly TableColumn Version;
        public readonly TableColumn ZpAvVersion;
        public readonly TableColumn HCRC32;

        public StringkeyTable(string alias)
            : base("stringkey", alias)
        {
            StringKeyID = new TableColumn(this, "StringKeyID");
            primaryKey = StringKeyID;
            autoInc = true;
            aKey = new TableColumn(this, "aKey");
            MaxPixelBreite= new TableColumn(this, "MaxPixelBreite");
            Version= new TableColumn(this, "Version");
            // ZpAvVersion maps to the string ZpAv_Version, and on the next line HCRC32 maps to
            // hCRC32. The strings keep the underscore and the lower-case h that the field names
            // drop.
            ZpAvVersion= new TableColumn(this, "ZpAv_Version");
            HCRC32 = new TableColumn(this, "hCRC32");
        }
    }
}
