/*
 * Declares the stklstbild table: a StklstBildID key, with no autoInc setting, and a column whose
 * string is blBild.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StklstbildTable : Table
    {
        public readonly TableColumn StklstBildID;
        public readonly TableColumn BlBild;

        public StklstbildTable(string alias)
            : base("stklstbild", alias)
        {
            StklstBildID = new TableColumn(this, "StklstBildID");
            primaryKey = StklstBildID;
            BlBild= new TableColumn(this, "blBild");
        }
    }
}
