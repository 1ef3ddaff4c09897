using System;

namespace DatabaseLibrary
{
	/// <summary>
	/// Ordnet in einer Nachschlagetabelle (z.B. Bundesland: BundID, aBundName) Namen und IDs
	/// einander zu, über die Verbindung des angemeldeten Benutzers.
	/// </summary>
	public class DataTableMap
	{
		private readonly string tabelle;
		private readonly string idSpalte;
		private readonly string nameSpalte;

		public DataTableMap(string Tabelle, string IDSpalte, string NameSpalte)
		{
			this.tabelle = Tabelle;
			this.idSpalte = IDSpalte;
			this.nameSpalte = NameSpalte;
		}

		/// <summary>
		/// Die ID der Zeile mit dem Namen; 0, wenn der Name leer ist oder keine Zeile ihn hat.
		/// </summary>
		public int GetID(string Name)
		{
			if (string.IsNullOrEmpty(Name))
				return 0;
			string id = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT " + idSpalte + " FROM " + tabelle + " WHERE " + nameSpalte + "=?", new Parameter("Name", Name));
			return string.IsNullOrEmpty(id) ? 0 : Convert.ToInt32(id);
		}

		/// <summary>
		/// Der Name der Zeile mit der ID; "" wenn keine Zeile sie hat.
		/// </summary>
		public string GetName(int ID)
		{
			string name = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT " + nameSpalte + " FROM " + tabelle + " WHERE " + idSpalte + "=?", new Parameter("ID", ID));
			return name ?? "";
		}
	}
}
