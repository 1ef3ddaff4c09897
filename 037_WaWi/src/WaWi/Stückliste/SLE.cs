/*
 * Enumerates the positions of a Stückliste by moving the cursor of its DataTable, so iterating
 * changes that table's current row. Current wraps the table's current row in a new
 * StücklistenPosition on each call.
 */
using System;
using System.Data;
using System.Collections;

namespace WaWi.Stückliste
{
	public class SLE : IEnumerator
	{
		private Stückliste stklst;
		private bool bInvalid = false;
		private int cursor = -1;

		public SLE( Stückliste Stklst)
		{
			stklst = Stklst;
		}

		public object Current
		{
			get
			{
				if (bInvalid || (cursor<0))
				{
					throw new System.InvalidOperationException();
				}
				return new StücklistenPosition(stklst,stklst.DataTable.CurrentDataRow);
			}
		}

		public bool MoveNext()
		{
			if (bInvalid)
			{
				throw new System.InvalidOperationException();
			}
			// cursor -1 means before the first row and -2 past the end; any other value is the
			// table cursor of the last returned row.
			switch(cursor)
			{
				case -2:
					return false;
				case -1:
					stklst.DataTable.First();
					break;
				default:
					stklst.DataTable.Next();
					break;
			}
			if (stklst.DataTable.EOF)
			{
				cursor = -2;
				return false;
			}
			cursor = stklst.DataTable.Cursor;
			return true;
		}
		public void Reset()
		{
			if (bInvalid)
			{
				throw new System.InvalidOperationException();
			}
			cursor=-1;
		}
	}
}
