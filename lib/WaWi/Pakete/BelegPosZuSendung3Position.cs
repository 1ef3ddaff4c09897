using System.Collections.Generic;
using WaWi.Belege.Base;

namespace WaWi.Pakete
{
	/// <summary>
	/// Eine Belegposition, die in einen Knoten einer Sendung verladen wird: mit der Menge (Lagereinheiten) und,
	/// bei Positionen mit Serien- oder Chargennummern, den Nummern dieser Menge (sonst null).
	/// </summary>
	public class BelegPosZuSendung3Position
	{
		private readonly FolgeArtikelPosition position;
		private readonly IVersendungPosition ziel;
		private readonly decimal menge;
		private readonly IList<Sendung3Position2Nummer> nummern;

		public BelegPosZuSendung3Position(FolgeArtikelPosition Position, IVersendungPosition Ziel, decimal Menge, IList<Sendung3Position2Nummer> Nummern)
		{
			position = Position;
			ziel = Ziel;
			menge = Menge;
			nummern = Nummern;
		}

		public FolgeArtikelPosition Position { get { return position; } }

		public IVersendungPosition Ziel { get { return ziel; } }

		public decimal Menge { get { return menge; } }

		public IList<Sendung3Position2Nummer> Nummern { get { return nummern; } }
	}
}
