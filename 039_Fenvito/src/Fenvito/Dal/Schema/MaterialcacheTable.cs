/*
 * Describes the materialcache table as three column objects owned by this instance.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Materialcache  ***/
    public sealed class MaterialcacheTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn UserID;
        public readonly DatabaseLibrary.Dal.TableColumn LieferantID;
        public readonly DatabaseLibrary.Dal.TableColumn VariantenID;

        /// <summary>
        /// This is the only constructor in this document that never sets primaryKey or autoInc. The
        /// table is built with just its three columns and no key marked.
        /// </summary>
        public MaterialcacheTable(String alias) : base("materialcache", alias)
        {
            UserID = new DatabaseLibrary.Dal.TableColumn(this, "UserID");
            LieferantID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantID");
            VariantenID = new DatabaseLibrary.Dal.TableColumn(this, "VariantenID");
        }
    }
}
