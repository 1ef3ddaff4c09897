using System;
using System.Data;

namespace Import.DataSetKlassen
{
	/// <summary>
	/// Base of the typed tables of the import data sets: the import classes collect the records of an
	/// import file as rows of such a table (NewXRow, Rows.Add), the ImportFactorys then write them to
	/// the client database. Column i of the table is the target field with index i of an import rule
	/// (FeldinhaltUndIndex.ZielIndex).
	/// </summary>
	public abstract class ImportTabelle<TRow> : DataTable where TRow : ImportZeile
	{
		private readonly Func<DataRowBuilder, TRow> neueZeile;

		protected ImportTabelle(string name, Func<DataRowBuilder, TRow> neueZeile, params object[] spalten)
			: base(name)
		{
			this.neueZeile = neueZeile;
			// spalten: name, type, name, type …
			for (int i = 0; i + 1 < spalten.Length; i += 2)
				Columns.Add((string)spalten[i], (Type)spalten[i + 1]);
		}

		public TRow this[int index]
		{
			get { return (TRow)Rows[index]; }
		}

		public int Count
		{
			get { return Rows.Count; }
		}

		protected TRow NeueZeile()
		{
			return (TRow)NewRow();
		}

		protected override Type GetRowType()
		{
			return typeof(TRow);
		}

		protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
		{
			return neueZeile(builder);
		}
	}

	/// <summary>
	/// Base of the typed rows: a column read while it holds DBNull throws StrongTypingException, as
	/// in generated typed data sets (a text column reads as ""); IsXNull tells beforehand.
	/// </summary>
	public abstract class ImportZeile : DataRow
	{
		protected ImportZeile(DataRowBuilder builder)
			: base(builder)
		{
		}

		protected T Wert<T>(string spalte)
		{
			object wert = this[spalte];
			// ein leeres Textfeld liest sich als "" (die WaWi-Importe prüfen Text mit ?.Trim() != ""), die übrigen Typen werfen
			if (wert is DBNull && typeof(T) == typeof(string))
				return (T)(object)"";
			if (wert is DBNull)
				throw new StrongTypingException("Der Wert für Spalte '" + spalte + "' in Tabelle '" + Table.TableName + "' ist DBNull.", null);
			return (T)wert;
		}
	}
}
