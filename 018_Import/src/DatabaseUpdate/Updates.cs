using Fenvito;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace DatabaseUpdate
{
	/// <summary>
	/// Klasse für die Aktualisierung der Informationen in den Datenbanken 
	/// </summary>
	public class Updates : DatabaseLibrary.Base.IDatensatz, IDatabaseRow
	{
		private bool modified = false;

		/// <summary>
		/// Datensatz speichern
		/// </summary>
		public void Save()
		{
			// Save only clears the flag, because there is no data to write.
			modified = false;
		}


		/// <summary>
		/// Datensatz löschen
		/// </summary>
		public void Delete()
		{
		}

		/// <summary>
		/// Änderungen verwerfen
		/// </summary>
		public void Reject()
		{
			modified = false;
		}

        public void SetModified()
        {
            modified = true;
        }

		#region Eigenschaften

		/// <summary>
		/// Datensatz geändert
		/// </summary>
		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>
		/// neuen Datensatz angelegt
		/// </summary>
		public bool IsNew
		{
			// Never new, so callers always treat it as an existing record.
			get { return false; }
		}

		/// <summary>
		/// ID des Datensatzes
		/// </summary>
		public int ID
		{
			// The ID is always 1, so this is a single fixed record.
			get {	return 1; }
		}
		#endregion
	}


}
