/*
 * Enumerates the rows of a ZephirDataTable, wrapping each table entry in a ZephirDataRow;
 * ZephirEnumerator instead yields the value at each row's ObjektIndex. The table's ref_count is
 * captured at construction, and MoveNext or Reset throw InvalidOperationException once it differs.
 */
using System;
using System.Collections;

namespace DatabaseLibrary
{
    public class ZDT_Enumerator : IEnumerator
    {
        protected ZephirDataTable zdt;
        readonly int counter_ref;

        int cursor = -1;

        public ZDT_Enumerator(ZephirDataTable ZDT)
        {
            zdt = ZDT;
            counter_ref = ZDT.ref_count;
        }

        public virtual object Current
        {
            get
            {
                if (cursor == -1) throw new InvalidOperationException();
                return new ZephirDataRow(zdt, zdt.table[cursor]);
            }
        }

        public bool MoveNext()
        {
            // The cursor test makes a MoveNext after one that returned false throw instead of
            // advancing further.
            if (counter_ref != zdt.ref_count || cursor >= zdt.RowCount) throw new InvalidOperationException();
            cursor += 1;
            return cursor != zdt.RowCount;
        }

        public void Reset()
        {
            if (counter_ref != zdt.ref_count) throw new InvalidOperationException();
            cursor = -1;
        }
    }

    public class ZephirEnumerator : ZDT_Enumerator
    {
        public ZephirEnumerator(ZephirDataTable ZDT) : base(ZDT) { }

        public override object Current
        {
            get
            {
                ZephirDataRow row = (ZephirDataRow)base.Current;
                return row[row.ObjektIndex];
            }
        }
    }
}
