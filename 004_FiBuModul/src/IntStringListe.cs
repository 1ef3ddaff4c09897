/*
 * Provides a shared two-way id/name cache over one database table for the lookup subclasses. Each
 * subclass passes its own table name, column names and static maps by ref. The first lookup loads
 * the whole table; later misses query a single row and add it to both maps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
	public abstract class IntStringListe
	{
		/// <summary>
		/// Static members are not virtual, so these defaults, which return "" and 0, apply only
		/// when called through this type; subclasses hide them with new.
		/// </summary>
		public static string GetBezeichnung(int id)
		{
			return "";
		}

		public static int GetID(string bezeichnung)
		{
			return 0;
		}

		protected static string getBezeichung(string table, string idrow, string bezeichnungrow, int id, ref SortedList<int,string> int2string, ref SortedList<string,int> string2int)
		{
			// A null map means neither map is filled yet, since Init always creates both together.
			if (int2string == null)
			{
				Init(table, idrow, bezeichnungrow, out int2string, out string2int);
			}

			if (int2string.ContainsKey(id))
				return int2string[id];

			// A miss after the initial load queries that single id, so rows added later are found
			// and cached; an unknown id returns "" and caches nothing.
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + idrow + "," + bezeichnungrow + " FROM " + table + " WHERE " + idrow + "=" + id))
			{
				if (reader.Read())
				{
					int2string.Add(reader.GetInt32(idrow), reader.GetString(bezeichnungrow));
					// When two ids share a name, the name keeps pointing to the id seen first.
					if (!string2int.ContainsKey(reader.GetString(bezeichnungrow)))
						string2int.Add(reader.GetString(bezeichnungrow), reader.GetInt32(idrow));
					return reader.GetString(bezeichnungrow);
				}
			}

			return "";
		}

		protected static int getID(string table, string idrow, string bezeichnungrow, string bezeichnung, ref SortedList<int,string> int2string, ref SortedList<string,int> string2int)
		{
			if (string2int == null)
			{
				Init(table, idrow, bezeichnungrow, out int2string, out string2int);
			}

			if (string2int.ContainsKey(bezeichnung))
				return string2int[bezeichnung];

			// The translated no-information text maps to 0 without a database query.
			if (bezeichnung.Trim() == "keine Angaben".Translate().Trim())
				return 0;

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + idrow + "," + bezeichnungrow + " FROM " + table + " WHERE " + bezeichnungrow + "='" + DbTools.Escape(bezeichnung) + "'"))
			{
				if (reader.Read())
				{
					if (!int2string.ContainsKey(reader.GetInt32(idrow)))
						int2string.Add(reader.GetInt32(idrow), reader.GetString(bezeichnungrow));
					if (!string2int.ContainsKey(reader.GetString(bezeichnungrow)))
						string2int.Add(reader.GetString(bezeichnungrow), reader.GetInt32(idrow));
					return reader.GetInt32(idrow);
				}
			}

			return 0;
		}

		/// <summary>
		/// Replaces both maps with new ones that hold every row; SortedList.Add throws if an id
		/// appears twice.
		/// </summary>
		private static void Init(string table, string idrow, string bezeichnungrow, out SortedList<int,string> int2string, out SortedList<string,int> string2int)
		{
			int2string = new SortedList<int,string>();
			string2int = new SortedList<string,int>();
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + idrow + "," + bezeichnungrow + " FROM " + table))
			{
				while (reader.Read())
				{
					int2string.Add(reader.GetInt32(idrow), reader.GetString(bezeichnungrow));
					if (!string2int.ContainsKey(reader.GetString(bezeichnungrow)))
						string2int.Add(reader.GetString(bezeichnungrow), reader.GetInt32(idrow));
				}
			}
		}
	}
}
