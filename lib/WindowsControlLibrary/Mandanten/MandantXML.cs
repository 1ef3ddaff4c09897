using System;
using System.Data;

namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Der Mandant als Tabelle "Mandant" eines Export-DataSets (Beleg- und Artikelaustausch als XML):
	/// AddMandant schreibt den eigenen Mandanten hinein, der Konstruktor liest eine Zeile eines
	/// importierten DataSets (der Mandant, von dem der Export stammt).
	/// </summary>
	public class MandantXML
	{
		public const string TableName = "Mandant";
		public const string ColName_aZephirVersion = "aZephirVersion";

		public string aFirm1 = "";
		public string aFirm2 = "";
		public string aUmstID = "";
		public string aSteuerNr = "";
		public string aZephirVersion = "";
		/// <summary>Die Nummer, unter der der exportierende Mandant beim Empfänger geführt wird.</summary>
		public string EigeneNummer = "";
		/// <summary>Die AnschriftID des Mandanten in der Tabelle "Anschrift" desselben DataSets.</summary>
		public int AnschriftID;
		/// <summary>Der Kontenrahmen (SKR) des exportierenden Mandanten, 0 wenn nicht angegeben.</summary>
		public int SKR;
		/// <summary>Zeitpunkt des Exports.</summary>
		public DateTime TimeStamp = DateTime.MinValue;

		/// <summary>
		/// Liest die Zeile Zeile der Tabelle (fehlende Spalten bleiben leer).
		/// </summary>
		public MandantXML(DataTable dt, int Zeile)
		{
			DataRow row = dt.Rows[Zeile];
			aFirm1 = Text(row, "aFirm1");
			aFirm2 = Text(row, "aFirm2");
			aUmstID = Text(row, "aUmstID");
			aSteuerNr = Text(row, "aSteuerNr");
			aZephirVersion = Text(row, ColName_aZephirVersion);
			EigeneNummer = Text(row, "EigeneNummer");
			AnschriftID = Zahl(row, "AnschriftID");
			SKR = Zahl(row, "SKR");
			if (dt.Columns.Contains("TimeStamp") && row["TimeStamp"] is DateTime)
				TimeStamp = (DateTime)row["TimeStamp"];
		}

		/// <summary>
		/// Fügt den Mandanten als Zeile der Tabelle "Mandant" an (die Tabelle wird bei Bedarf angelegt),
		/// mit der Nummer, unter der der Empfänger ihn führt, und dem Zeitpunkt des Exports.
		/// </summary>
		public static DataRow AddMandant(DataSet ds, Mandant mandant, string EigeneNummer)
		{
			return AddMandant(ds, mandant, EigeneNummer, 0);
		}

		/// <summary>
		/// Wie AddMandant, dazu der Kontenrahmen (SKR) des Mandanten.
		/// </summary>
		public static DataRow AddMandant(DataSet ds, Mandant mandant, string EigeneNummer, int SKR)
		{
			DataTable dt = ds.Tables[TableName];
			if (dt == null) {
				dt = ds.Tables.Add(TableName);
				dt.Columns.Add("MandID", typeof(int));
				dt.Columns.Add("aFirm1", typeof(string));
				dt.Columns.Add("aFirm2", typeof(string));
				dt.Columns.Add("AnschriftID", typeof(int));
				dt.Columns.Add("aUmstID", typeof(string));
				dt.Columns.Add("aSteuerNr", typeof(string));
				dt.Columns.Add(ColName_aZephirVersion, typeof(string));
				dt.Columns.Add("EigeneNummer", typeof(string));
				dt.Columns.Add("SKR", typeof(int));
				dt.Columns.Add("TimeStamp", typeof(DateTime));
			}
			DataRow row = dt.NewRow();
			if (mandant != null) {
				row["MandID"] = mandant.ID;
				row["aFirm1"] = mandant.Firma1;
				row["aFirm2"] = mandant.Firma2;
				row["AnschriftID"] = mandant.AnschriftID;
				row["aUmstID"] = mandant.UST_ID;
				row["aSteuerNr"] = mandant.SteuerNr;
				row[ColName_aZephirVersion] = mandant.ZephirFullVersion;
			}
			row["EigeneNummer"] = EigeneNummer ?? "";
			row["SKR"] = SKR;
			row["TimeStamp"] = DateTime.Now;
			dt.Rows.Add(row);
			return row;
		}

		private static string Text(DataRow row, string Spalte)
		{
			if (!row.Table.Columns.Contains(Spalte) || row.IsNull(Spalte))
				return "";
			return Convert.ToString(row[Spalte]);
		}

		private static int Zahl(DataRow row, string Spalte)
		{
			if (!row.Table.Columns.Contains(Spalte) || row.IsNull(Spalte))
				return 0;
			return Convert.ToInt32(row[Spalte]);
		}
	}
}
