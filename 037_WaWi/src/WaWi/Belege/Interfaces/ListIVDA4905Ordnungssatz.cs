using System.Collections.Generic;

namespace WaWi.Belege.Interfaces
{
	/// <summary>
	/// Enthält IVDA4905Ordnungssätze und zusätzliche Informationen zur gemeinsamen Versendung an einem Kunden
	/// </summary>
	public class ListIVDA4905Ordnungssatz : List<IVDA4905Ordnungssatz>
	{
		#region Membervariablen

		/// <summary>
		/// ID des Adressaten der Sendung
		/// </summary>
		public int SendungKundenID;

		#endregion

		#region Konstruktor

		/// <summary>
		/// Instanziiert dir Klasse
		/// </summary>
		public ListIVDA4905Ordnungssatz()
			: base()
		{
		}

		#endregion
	}
}
