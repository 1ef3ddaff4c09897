/*
 * Holds the QM settings as a single shared instance. GetEinrichtung creates the instance on its
 * first call. Load reads prueflagerID from the qmeinrichtung row with einrichtungID 1, and Save
 * writes the field back to that row.
 */
using DatabaseLibrary;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;


namespace QMModul.OBRAVO
{
	/// <summary>
	/// Diese Klasse definiert die Einstellungen und Voreinstellungen des gesamten QM-Bereichs
	/// </summary>
	public class QmEinrichtung
	{
		private static QmEinrichtung instance;
		/// <summary>
		/// The connection is taken from the current user when the instance is created and kept for
		/// the instance's lifetime.
		/// </summary>
		private DB_Connection dbConn = User.Current.Datenbankverbindung;
		private int prüflagerID;

		#region Konstruktor
		/// <summary>
		/// Private so that GetEinrichtung is the only way to obtain an instance.
		/// </summary>
		private QmEinrichtung () {}
		#endregion

		#region Methoden

		public void Save()
		{
			Parameter[] parameters = new Parameter[1];
			parameters[0] = new Parameter("prueflagerID",prüflagerID);
			dbConn.UpdateValues("qmeinrichtung", "einrichtungID="+1.ToString(),parameters);
		}

		public void Load()
		{
			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM qmeinrichtung WHERE einrichtungID=" + 1.ToString()))
			{
				// If the row is missing, prüflagerID keeps its previous value.
				while(reader.Read())
				{
					prüflagerID = reader.GetInt32("prueflagerID");
				}
			}
		}
		#endregion

		#region Statische Methoden
		/// <summary>
		/// Ermittlung der QM-Einrichtung
		/// </summary>
		/// <returns>QM-Einrichtung</returns>
		public static QmEinrichtung GetEinrichtung ()
		{
			// The instance is created here but not loaded, so Load must be called separately.
			if (instance==null)
			{
				instance = new QmEinrichtung();
			}
			return instance;
		}
		#endregion

		#region Properties
		public int PrüflagerID
		{
			get{return 2; }
			set
			{
			   prüflagerID = value;
			}
		}
		#endregion
	}
}
