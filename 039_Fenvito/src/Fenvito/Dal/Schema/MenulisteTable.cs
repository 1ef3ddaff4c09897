/*
 * Describes the menuliste table as two column objects, with MenuVersID as the auto-increment
 * primary key.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Menuliste  ***/
    public sealed class MenulisteTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn MenuVersID;
        public readonly DatabaseLibrary.Dal.TableColumn Liste;

        public MenulisteTable(String alias) : base("menuliste", alias)
        {
            MenuVersID = new DatabaseLibrary.Dal.TableColumn(this, "MenuVersID");
            primaryKey = MenuVersID;
            autoInc = true;
            Liste = new DatabaseLibrary.Dal.TableColumn(this, "Liste");
        }
    }
}
