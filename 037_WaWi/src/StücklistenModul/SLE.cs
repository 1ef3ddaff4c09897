/*
 * Enumerates the positions of a Stückliste by driving the cursor of the list's own DataTable, so
 * enumerating moves that shared cursor. cursor is -1 before the first MoveNext and -2 after the
 * end. Current wraps the table's current row in a new StücklistenPosition on each read.
 */
using System;
using System.Collections;
using System.Data;

namespace StücklistenModul
{
    public class SLE : IEnumerator
    {
        Stückliste stklst;
        bool bInvalid;
        int cursor = -1;

        public SLE(Stückliste stklst)
        {
            this.stklst = stklst;
        }

        public void Reset()
        {
            if (bInvalid)
                throw new InvalidOperationException();
            cursor = -1;
        }

        public object Current
        {
            get
            {
                if (bInvalid || cursor < 0)
                    throw new InvalidOperationException();
                return new StücklistenPosition(stklst, stklst.DataTable.CurrentDataRow);
            }
        }

        public bool MoveNext()
        {
            if (bInvalid)
                throw new InvalidOperationException();
            // -2 keeps returning false after the end, and -1 starts at the first row.
            switch (cursor)
            {
                case -2: return false;
                case -1: stklst.DataTable.First(); break;
                default: stklst.DataTable.Next(); break;
            }
            if (stklst.DataTable.EOF)
            {
                cursor = -2;
                return false;
            }
            cursor = stklst.DataTable.Cursor;
            return true;
        }
    }
}
