using System;
using WindowsControlLibrary.Globalization;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Was die Sprachverwaltung von einem Fachgebiet (Domain) zeigt: Schlüssel häufiger Texte eines Gebiets
	/// beginnen mit dessen Präfixzeichen und dem Absatzzeichen (Sprachtools.pilcrow). Das Präfix ist der erste
	/// Buchstabe des Namens (Groß-/Kleinschreibung zählt, so bleiben Fibu/fibu und PPS/personal getrennt);
	/// Domain.System (ID 0) hat keins (' ').
	/// </summary>
	public static class DomainInfo
	{
		extension(Domain d)
		{
			public int ID
			{
				get { return (int)d; }
			}

			public char Prefix
			{
				get { return d == Domain.System ? ' ' : d.ToString()[0]; }
			}

			public string Bezeichnung
			{
				get { return d.ToString(); }
			}
		}

		extension(Domain)
		{
			public static Domain[] GetValues()
			{
				return (Domain[])Enum.GetValues(typeof(Domain));
			}
		}
	}
}
