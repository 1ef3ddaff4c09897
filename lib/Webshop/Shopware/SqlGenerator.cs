using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using DatabaseLibrary;

namespace Webshop.Shopware
{
	/// <summary>
	/// Erzeugt aus einem Datensatz (sw_base) das INSERT oder UPDATE seiner Shop-Tabelle
	/// (Tabelle = Klassenname, Spalten = öffentliche Felder, Werte als Parameter) und führt es auf
	/// der Verbindung zur Shop-Datenbank aus. Statements zählt die Zahl der ausgeführten.
	/// </summary>
	public class SqlGenerator
	{
		private readonly DB_Connection dbConn;

		public SqlGenerator(DB_Connection dbConnWebShop)
		{
			dbConn = dbConnWebShop;
		}

		public int Statements { get; private set; }

		/// <summary>
		/// Fügt den Datensatz ein und gibt seine id zurück (die eigene, sonst die vom Server
		/// vergebene).
		/// </summary>
		public int Insert(sw_base datensatz)
		{
			List<FieldInfo> felder = Spalten(datensatz, datensatz.IgnoreOnInsert, null);
			StringBuilder spalten = new StringBuilder();
			StringBuilder werte = new StringBuilder();
			Parameter[] parameter = new Parameter[felder.Count];
			for (int i = 0; i < felder.Count; i++)
			{
				if (i > 0)
				{
					spalten.Append(',');
					werte.Append(',');
				}
				spalten.Append('`').Append(felder[i].Name).Append('`');
				werte.Append("@p").Append(i);
				parameter[i] = new Parameter("p" + i, Wert(felder[i].GetValue(datensatz)));
			}
			dbConn.nonquery("INSERT INTO `" + Tabelle(datensatz) + "` (" + spalten + ") VALUES (" + werte + ")", parameter);
			Statements++;
			if (datensatz.id > 0)
				return datensatz.id;
			return Convert.ToInt32(dbConn.getScalar("SELECT LAST_INSERT_ID()"));
		}

		/// <summary>
		/// Ändert den Datensatz mit seiner id: alle Spalten außer id und denen aus
		/// IgnoreOnInsert/IgnoreOnUpdate, oder nur "nurSpalten".
		/// </summary>
		public int Update(sw_base datensatz, List<string> nurSpalten)
		{
			List<string> weg = new List<string>();
			if (datensatz.IgnoreOnInsert != null)
				weg.AddRange(datensatz.IgnoreOnInsert);
			if (datensatz.IgnoreOnUpdate != null)
				weg.AddRange(datensatz.IgnoreOnUpdate);
			weg.Add("id");
			List<FieldInfo> felder = Spalten(datensatz, weg, nurSpalten);
			if (felder.Count == 0)
				return 0;
			StringBuilder sql = new StringBuilder("UPDATE `").Append(Tabelle(datensatz)).Append("` SET ");
			Parameter[] parameter = new Parameter[felder.Count + 1];
			for (int i = 0; i < felder.Count; i++)
			{
				if (i > 0)
					sql.Append(',');
				sql.Append('`').Append(felder[i].Name).Append("`=@p").Append(i);
				parameter[i] = new Parameter("p" + i, Wert(felder[i].GetValue(datensatz)));
			}
			sql.Append(" WHERE id=@id");
			parameter[felder.Count] = new Parameter("id", datensatz.id);
			Statements++;
			return dbConn.nonquery(sql.ToString(), parameter);
		}

		private static string Tabelle(sw_base datensatz)
		{
			return datensatz.GetType().Name;
		}

		private static List<FieldInfo> Spalten(sw_base datensatz, List<string> ohne, List<string> nur)
		{
			List<FieldInfo> felder = new List<FieldInfo>();
			foreach (FieldInfo f in datensatz.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (ohne != null && ohne.Contains(f.Name))
					continue;
				if (nur != null && !nur.Contains(f.Name))
					continue;
				felder.Add(f);
			}
			return felder;
		}

		private static object Wert(object wert)
		{
			if (wert is ZephirDate)
				return ((ZephirDate)wert).Date;
			if (wert is bool)
				return (bool)wert ? 1 : 0;
			return wert ?? DBNull.Value;
		}
	}
}
