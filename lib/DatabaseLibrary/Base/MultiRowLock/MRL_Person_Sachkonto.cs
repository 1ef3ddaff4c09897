using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;

namespace DatabaseLibrary.Base.MultiRowLock
{
	/// <summary>
	/// Sperrt die Personenkonten (Tabelle personenkonto) und Sachkonten (Tabelle sachkonto) einer
	/// Buchung in einem Zug.
	/// </summary>
	public class MRL_Person_Sachkonto : MRL_Base
	{
		public MRL_Person_Sachkonto(User user)
			: base(user)
		{
		}

		/// <summary>
		/// Legt die zu sperrenden Konten fest (Schlüssel = Konto-ID); null: keine dieser Art.
		/// </summary>
		public void Init(Dictionary<int, ILockableDatensatz3> Personenkonten, Dictionary<int, ILockableDatensatz3> Sachkonten)
		{
			SetDatensätze("personenkonto", "PersonenKontoID", Personenkonten);
			SetDatensätze("sachkonto", "SachKontoID", Sachkonten);
		}
	}
}
