using System;
using System.Data;

namespace WindowsControlLibrary.AnschriftControls
{
	/// <summary>Legt Anschriften als Tabelle "Anschrift" in ein DataSet (Datenquelle für Formulare und Berichte).</summary>
	public static class AnschriftXML
	{
		public const string TabellenName = "Anschrift";

		/// <summary>Fügt die Anschrift als Zeile der Tabelle "Anschrift" an; die Tabelle wird bei Bedarf angelegt.</summary>
		public static DataRow AddAnschrift(DataSet ds, Anschrift anschrift)
		{
			DataTable dt = ds.Tables[TabellenName];
			if (dt == null) {
				dt = ds.Tables.Add(TabellenName);
				dt.Columns.Add("AnschriftID", typeof(int));
				dt.Columns.Add("aStrasse", typeof(string));
				dt.Columns.Add("aPostfach", typeof(string));
				dt.Columns.Add("aPLZ", typeof(string));
				dt.Columns.Add("aOrt", typeof(string));
				dt.Columns.Add("aBundesland", typeof(string));
				dt.Columns.Add("Land", typeof(string));
				dt.Columns.Add("Laendercode", typeof(string));
			}
			DataRow row = dt.NewRow();
			if (anschrift != null) {
				row["AnschriftID"] = anschrift.AnschriftID;
				row["aStrasse"] = anschrift.Straße;
				row["aPostfach"] = anschrift.Postfach;
				row["aPLZ"] = anschrift.Plz;
				row["aOrt"] = anschrift.Ort;
				row["aBundesland"] = anschrift.Bundesland;
				row["Land"] = anschrift.Landname;
				row["Laendercode"] = anschrift.Ländercode;
			}
			dt.Rows.Add(row);
			return row;
		}
	}
}
