/*
 * Declares the ressourcenzuordnung table with two columns, RessourcenbelegungsID and
 * RessourcenheaderID, each a TableColumn bound to this instance; unlike most tables here it never
 * sets autoInc.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class RessourcenzuordnungTable : Table
    {
        public readonly TableColumn RessourcenbelegungsID;

        public readonly TableColumn RessourcenheaderID;

        public RessourcenzuordnungTable(String alias)
            : base("ressourcenzuordnung", alias)
        {
            RessourcenbelegungsID = new TableColumn(this, "RESSOURCENBELEGUNGSID");
            primaryKey = RessourcenbelegungsID;
            RessourcenheaderID = new TableColumn(this, "RESSOURCENHEADERID");
            primaryKey = RessourcenheaderID;
        }
    }
}
