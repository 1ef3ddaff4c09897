using System.Collections.Generic;
using DatabaseLibrary;

namespace Webshop.Shopware
{
	/// <summary>
	/// Zustand eines Datensatzes der Shop-Datenbank: neu (noch nicht im Shop), geladen,
	/// gespeichert, gelöscht.
	/// </summary>
	public enum swStatus
	{
		New,
		Loaded,
		Saved,
		Deleted
	}

	/// <summary>
	/// Was der Export in den Shop schreibt: alles, nur Lagerbestände, nur Preise (auch die der
	/// eBay-Preisgruppe) oder nur Bilder und Downloads.
	/// </summary>
	public enum swModus
	{
		alle,
		Lagerbestand,
		Preis,
		eBay_Preis,
		Medium
	}

	/// <summary>
	/// Basis der Datensätze der Shop-Tabellen (Tabellenname = Klassenname, Spalten = die
	/// öffentlichen Felder, Schlüssel "id"). Neue Datensätze nehmen ihre id selbst (der Zähler
	/// jeder Klasse beginnt bei der höchsten id der Tabelle).
	/// </summary>
	public abstract class sw_base
	{
		public int id;
		protected swStatus _status_ = swStatus.New;

		public swStatus Status
		{
			get { return _status_; }
		}

		/// <summary>
		/// Die Felder, die kein INSERT schreibt (Verweise auf andere Objekte, Hilfsfelder).
		/// </summary>
		public virtual List<string> IgnoreOnInsert
		{
			get { return null; }
		}

		/// <summary>
		/// Die Spalten, die ein UPDATE nicht überschreibt.
		/// </summary>
		public virtual List<string> IgnoreOnUpdate
		{
			get { return null; }
		}

		/// <summary>
		/// Die höchste id der Tabelle "tabelle" (0, wenn sie leer ist).
		/// </summary>
		protected static int MaxID(DB_Connection dbConn, string tabelle)
		{
			object max = dbConn.getScalar("SELECT IFNULL(MAX(id), 0) FROM `" + tabelle.Replace("`", "") + "`");
			return System.Convert.ToInt32(max);
		}

		/// <summary>
		/// Schreibt den Datensatz, wie der Exportmodus es verlangt.
		/// </summary>
		public abstract void Save(SqlGenerator SqlGen);

		/// <summary>
		/// Fügt einen neuen Datensatz ein oder ändert einen vorhandenen; "nurSpalten" (nicht
		/// null): nur diese Spalten ändern.
		/// </summary>
		protected void Save(SqlGenerator SqlGen, List<string> nurSpalten)
		{
			if (_status_ == swStatus.New)
				id = SqlGen.Insert(this);
			else if (_status_ != swStatus.Deleted)
				SqlGen.Update(this, nurSpalten);
		}
	}
}
