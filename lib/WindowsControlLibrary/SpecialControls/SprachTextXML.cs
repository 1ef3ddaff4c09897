using System;
using System.Data;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Ein Text eines MehrsprachenText im XML-Austausch (Artikelexport/-import): die Tabelle
	/// TableName des DataSet hat eine Zeile je Text und Sprache (TexteID, Sprache = Sprachkürzel,
	/// aText = Inhalt als RTF). AddSprachtext schreibt eine Zeile, der Konstruktor liest eine.
	/// </summary>
	public class SprachTextXML
	{
		public const string TableName = "SprachText";

		private const string SpalteTexteID = "TexteID";
		private const string SpalteSprache = "Sprache";
		private const string SpalteText = "aText";

		private readonly int texteID;
		private readonly string sprache;
		private readonly string text;

		/// <summary>
		/// Liest die Zeile "zeile" der Tabelle "tabelle".
		/// </summary>
		public SprachTextXML(DataTable tabelle, int zeile)
		{
			DataRow row = tabelle.Rows[zeile];
			texteID = Wert(row, SpalteTexteID) == null ? 0 : Convert.ToInt32(Wert(row, SpalteTexteID));
			sprache = Convert.ToString(Wert(row, SpalteSprache)) ?? "";
			text = Convert.ToString(Wert(row, SpalteText)) ?? "";
		}

		/// <summary>Die ID des MehrsprachenText, zu dem der Text gehört.</summary>
		public int TexteID
		{
			get { return texteID; }
		}

		/// <summary>Das Kürzel der Sprache (Spalte aSprache der Tabelle sprache).</summary>
		public string Sprache
		{
			get { return sprache; }
		}

		/// <summary>Der Text (RTF).</summary>
		public string aText
		{
			get { return text; }
		}

		/// <summary>
		/// Hängt den Text "rtf" der Sprache "sprache" zum MehrsprachenText "texteID" an die Tabelle
		/// TableName von "ds" an; fehlt die Tabelle, wird sie angelegt.
		/// </summary>
		public static void AddSprachtext(DataSet ds, string rtf, int texteID, string sprache)
		{
			if (ds == null)
				throw new ArgumentNullException("ds");
			DataTable tabelle = ds.Tables[TableName];
			if (tabelle == null)
			{
				tabelle = new DataTable(TableName);
				tabelle.Columns.Add(SpalteTexteID, typeof(int));
				tabelle.Columns.Add(SpalteSprache, typeof(string));
				tabelle.Columns.Add(SpalteText, typeof(string));
				ds.Tables.Add(tabelle);
			}
			DataRow row = tabelle.NewRow();
			row[SpalteTexteID] = texteID;
			row[SpalteSprache] = sprache ?? "";
			row[SpalteText] = rtf ?? "";
			tabelle.Rows.Add(row);
		}

		private static object Wert(DataRow row, string spalte)
		{
			if (!row.Table.Columns.Contains(spalte) || row.IsNull(spalte))
				return null;
			return row[spalte];
		}
	}
}
