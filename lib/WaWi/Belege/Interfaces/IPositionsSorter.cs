using System;

namespace WaWi.Belege.Interfaces
{
	/// <summary>
	/// Die Sortierungen der Belegpositionen: nach der Belegposition (Standard) oder nach der
	/// alternativen (GAEB-)Positionsnummer, Abschnitt für Abschnitt ("01.02.0010").
	/// </summary>
	public static class IPositionsSorter
	{
		public static int Compare(IPosition x, IPosition y)
		{
			return x.BelegPosition.CompareTo(y.BelegPosition);
		}

		/// <summary>
		/// Zahlige Abschnitte werden als Zahl verglichen, andere als Text; bei gleicher Nummer entscheidet die Belegposition.
		/// </summary>
		public static int CompareGaeb(IPosition x, IPosition y)
		{
			string[] xTeile = Nummer(x).Split('.');
			string[] yTeile = Nummer(y).Split('.');
			for (int i = 0; i < Math.Min(xTeile.Length, yTeile.Length); i++)
			{
				long xZahl, yZahl;
				int erg = long.TryParse(xTeile[i].Trim(), out xZahl) && long.TryParse(yTeile[i].Trim(), out yZahl) ? xZahl.CompareTo(yZahl) : string.CompareOrdinal(xTeile[i].Trim(), yTeile[i].Trim());
				if (erg != 0)
					return erg;
			}
			return xTeile.Length != yTeile.Length ? xTeile.Length.CompareTo(yTeile.Length) : Compare(x, y);
		}

		private static string Nummer(IPosition Pos)
		{
			return (Pos is IArtikelPosition ? ((IArtikelPosition)Pos).BelegPositionsNummerAlternativ : Pos is ITextPosition ? ((ITextPosition)Pos).BelegPositionsNummerAlternativ : null) ?? "";
		}
	}
}
