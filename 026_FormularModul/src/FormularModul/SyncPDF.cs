/*
 * Holds a named system mutex: GetMutex returns true only when its call creates and so owns the
 * mutex, counting each success. FreeMutex releases once per count, then closes the mutex and
 * resets the fields.
 */
using System;
using System.Diagnostics;
using System.Threading;
using WindowsControlLibrary;

namespace FormularModul
{
	public class SyncPDF
	{
		public SyncPDF()
		{
		}

		public static Mutex mtx;
		public static int mtx_counter;
		public static bool bMtxOwner;

		public static bool GetMutex()
		{
			try
			{
				mtx = new Mutex(true,"fenvito_syncpdf",out bMtxOwner);
				if( bMtxOwner )
				{
					++mtx_counter;
					return true;
				}
			}
			catch( Exception ex )
			{
				Trace.WriteLine(ex.Message);
			}
			return false;
		}

		public static void FreeMutex()
		{
			if( mtx != null )
			{
				try
				{
					while( mtx_counter > 0 )
					{
						mtx.ReleaseMutex();
						--mtx_counter;
					}
					mtx.Close();
					mtx = null;
					bMtxOwner = false;
				}
				catch{}
			}
		}
	}
}
