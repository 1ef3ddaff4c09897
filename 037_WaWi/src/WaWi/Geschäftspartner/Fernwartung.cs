/*
 * Reads, writes and deletes the remote-maintenance row for one customer ID through the current
 * user's database connection. The constructor loads the row if there is one and decrypts its
 * password. Save encrypts the password again and inserts or updates depending on bNew. Delete
 * removes the rows matching KundenID.
 */
using System;
using DatabaseLibrary;

namespace WaWi.Geschäftspartner
{
	public class Fernwartung
	{
		public string Typ = "";
		public string Server = "";
		public string Parameter = "";
		public string Password = "";
		public string User="";
		public bool bDelete;

		/// <summary>
		/// Stays -1 when the constructor finds no row; Save then inserts whatever value this field
		/// holds.
		/// </summary>
		public int KundenID=-1;

		public bool bNew=true;

		public ZephirDate Begin;
		public ZephirDate End;

		public Fernwartung(int ID)
		{
			string encrypted = "";

			using (IDataReaderEx ter = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM fernwartung WHERE KundenID=" + ID.ToString()))
			{
				// Only the first matching row is read; with no row, bNew stays true and the fields
				// keep their defaults.
				if (ter.Read())
				{
					this.bNew = false;
					this.KundenID = ID;
					this.Typ = ter.GetString("aTyp");
					this.Server = ter.GetString("aServer");
					this.Parameter = ter.GetString("aParameter");
					this.User = ter.GetString("aUser");
					encrypted = ter.GetString("aPassword");
					Begin = ter.GetZephirDate("dateBegin");
					End = ter.GetZephirDate("dateEnd");
				}
			}

			// When decryption yields null, the stored text is kept unchanged as the password.
			Password = CallaTia.PublicCryptoClass.DecryptString2(encrypted, null, 0x1);

			if (Password == null)
			{
				Password = encrypted;
			}

		}

		public void Save()
		{
			ParameterArray parr;

			try
			{
				DB_Connection Database = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

				// A null result from CryptString2 is stored as an empty string.
				parr = new ParameterArray(
					new Parameter("aServer", this.Server),
					new Parameter("aParameter", this.Parameter),
					new Parameter("aUser", this.User),
					new Parameter("aPassword", CallaTia.PublicCryptoClass.CryptString2(this.Password, null, 0x1)??""),
					new Parameter("dateBegin", Begin),
					new Parameter("dateEnd", End),
					new Parameter("aTyp", this.Typ)
				);

				// bNew is cleared after the insert, so a later save of the same object updates
				// the row.
				if (this.bNew)
				{
					parr.Add(new Parameter("KundenID", KundenID));
					Database.InsertValues("fernwartung", parr);
					this.bNew = false;
				}
				else
				{
					Database.UpdateValues("fernwartung", "KundenID=" + KundenID.ToString(), parr);
				}
			}
			catch (Exception e)
			{
				// Exceptions are traced and rethrown, so callers still see the failure.
				System.Diagnostics.Trace.WriteLine(e.Message);
				throw;
			}
		}

		public void Delete()
		{
			try
			{
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteMultipleRows("fernwartung", "KundenID=" + KundenID.ToString());
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
				throw;
			}
		}
	}
}
