/*
 * Declares the stringkeysourcefiles table: an auto-increment FileID key and a single Filepath
 * column.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StringkeysourcefilesTable : Table
    {
        public readonly TableColumn FileID;
        public readonly TableColumn Filepath;

        public StringkeysourcefilesTable(string alias)
            : base("stringkeysourcefiles", alias)
        {
            FileID = new TableColumn(this, "FileID");
            primaryKey = FileID;
            autoInc = true;
            Filepath= new TableColumn(this, "Filepath");
        }
    }
}
