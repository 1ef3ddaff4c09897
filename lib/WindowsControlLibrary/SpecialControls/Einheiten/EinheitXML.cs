using System.Data;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Legt Einheiten als Tabelle "PPSEINHEIT" in ein DataSet (Austausch von Belegen und Artikeln als XML).
	/// </summary>
	public class EinheitXML
	{
		public const string TableName = "PPSEINHEIT";

		public int EinheitID;
		public string aEinheitenzeichen = "";

		/// <summary>
		/// Liest die Zeile index einer mit AddEinheit geschriebenen Tabelle.
		/// </summary>
		public EinheitXML(DataTable dt, int index)
		{
			EinheitID = (int)dt.Rows[index]["EINHEITID"];
			aEinheitenzeichen = (string)dt.Rows[index]["AEINHEITENZEICHEN"];
		}

		/// <summary>
		/// Fügt die Einheit als Zeile an, wenn sie nicht schon darin steht; die Tabelle wird bei Bedarf angelegt.
		/// </summary>
		public static void AddEinheit(DataSet ds, Einheit einheit)
		{
			DataTable dt = ds.Tables[TableName];
			if (dt == null)
			{
				dt = ds.Tables.Add(TableName);
				dt.Columns.Add("EINHEITID", typeof(int));
				dt.Columns.Add("AEINHEITENZEICHEN", typeof(string));
				dt.Columns.Add("ABEZ", typeof(string));
				dt.Columns.Add("FPFAKTOR", typeof(decimal));
			}
			if (einheit == null || dt.Select("EINHEITID=" + einheit.ID).Length > 0)
			{
				return;
			}
			DataRow row = dt.NewRow();
			row["EINHEITID"] = einheit.ID;
			row["AEINHEITENZEICHEN"] = einheit.Einheitenzeichen;
			row["ABEZ"] = einheit.Bezeichnung;
			row["FPFAKTOR"] = einheit.Faktor;
			dt.Rows.Add(row);
		}
	}
}
