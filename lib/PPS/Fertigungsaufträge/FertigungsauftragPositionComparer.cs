using System.Collections;
using System.Collections.Generic;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Ordnet Fertigungsauftragspositionen nach ihrer Positionsnummer (für ArrayList.Sort).
	/// </summary>
	public class FertigungsauftragPositionComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return new GenericFertigungsauftragPositionComparer().Compare(x as FertigungsauftragPosition, y as FertigungsauftragPosition);
		}
	}

	/// <summary>
	/// Ordnet Fertigungsauftragspositionen nach ihrer Positionsnummer; null kommt zuerst.
	/// </summary>
	public class GenericFertigungsauftragPositionComparer : IComparer<FertigungsauftragPosition>
	{
		public int Compare(FertigungsauftragPosition x, FertigungsauftragPosition y)
		{
			if (ReferenceEquals(x, y))
				return 0;
			if (x == null)
				return -1;
			if (y == null)
				return 1;
			return PositionsnummernComparer.Compare(x.PositionsNummer, y.PositionsNummer);
		}
	}
}
