/*
 * Declares the schichtmodellset table with a single column, SchichtModellSetID, which is created
 * first and then registered as primary key with autoInc set.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class SchichtmodellsetTable : Table
    {
        public readonly TableColumn SchichtModellSetID;

        public SchichtmodellsetTable(String alias)
            : base("schichtmodellset", alias)
        {
            SchichtModellSetID = new TableColumn(this, "SchichtModellSetID");
            primaryKey = SchichtModellSetID;
            autoInc = true;
        }
    }
}
