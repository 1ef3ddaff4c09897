/*
 * Holds one customer's remote-maintenance access data and writes it to the Fernwartung table,
 * matched by KundenID. The bNew flag decides whether Save inserts a row or updates the existing
 * rows. Delete removes every row for the customer. Both methods trace the error message and
 * rethrow it.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Diagnostics;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace GeschäftspartnerModul
{
	public class Fernwartung
	{
		/// <summary>
		/// When true, Save inserts a row; when false, it updates the rows whose KundenID matches.
		/// KundenID defaults to -1 and should be set before saving.
		/// </summary>
		public bool bNew = true;
		public int KundenID = -1;
		public string Typ = "";
		public string Server = "";
		public string Parameter = "";
		public string User = "";
		public string Password = "";
		public ZephirDate Begin;
		public ZephirDate End;
		public bool bDelete;

		public Fernwartung()
		{
			// Begin and End refer to the same ZephirDate object until one of them is reassigned.
			Begin = End = new ZephirDate(System.DateTime.MinValue);
		}

		public void Save()
		{
			try
			{
				DB_Connection con = Benutzerverwaltung.User.Current.Datenbankverbindung;
				if(bNew == true)
				{
					con.InsertValues("Fernwartung",
						new DatabaseLibrary.Parameter("KundenID", KundenID),
						new DatabaseLibrary.Parameter("aServer", Server),
						new DatabaseLibrary.Parameter("aParameter", Parameter),
						new DatabaseLibrary.Parameter("aUser", User),
						new DatabaseLibrary.Parameter("aPassword", Password),
						new DatabaseLibrary.Parameter("dateBegin", Begin),
						new DatabaseLibrary.Parameter("dateEnd", End),
						new DatabaseLibrary.Parameter("aTyp", Typ));
				}
				else
				{
					// KundenID is used only in the filter and is not among the updated columns.
					con.UpdateValues("Fernwartung", "KundenID=" + KundenID.ToString(),
						new DatabaseLibrary.Parameter("aServer", Server),
						new DatabaseLibrary.Parameter("aParameter", Parameter),
						new DatabaseLibrary.Parameter("aUser", User),
						new DatabaseLibrary.Parameter("aPassword", Password),
						new DatabaseLibrary.Parameter("dateBegin", Begin),
						new DatabaseLibrary.Parameter("dateEnd", End),
						new DatabaseLibrary.Parameter("aTyp", Typ));
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message);
				// A bare throw rethrows the original exception with its stack trace intact.
				throw;
			}
		}

		public void Delete()
		{
			try
			{
				DB_Connection con = Benutzerverwaltung.User.Current.Datenbankverbindung;
				con.DeleteMultipleRows("Fernwartung", "KundenID=" + KundenID.ToString());
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message);
				throw;
			}
		}

	}
}
