using System;
using System.Collections.Generic;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Eine Technologie(-kopie), die eine andere als Baugruppe verwendet: Technologie.GetVerwandeBaugruppen
	/// verfolgt von ihr aus die Einbettungen nach oben und schreibt dabei den Pfad mit.
	/// </summary>
	public class BaugruppenTechnologieEntry
	{
		/// <summary>
		/// Sortiert nach der zuletzt erreichten einbettenden Technologie (so liest die Suche die Zeilen).
		/// </summary>
		public static readonly Comparison<BaugruppenTechnologieEntry> ComparerEinbettendeTechnologie =
			(a, b) => a.LetzteEinbettendeTechnologie.CompareTo(b.LetzteEinbettendeTechnologie);

		/// <summary>
		/// Sortiert das Ergebnis nach der verwendeten Technologie.
		/// </summary>
		public static readonly Comparison<BaugruppenTechnologieEntry> Comparer =
			(a, b) => a.TechnologieID.CompareTo(b.TechnologieID);

		public BaugruppenTechnologieEntry(int TechnologieID, DateTime GeändertAm)
		{
			this.TechnologieID = TechnologieID;
			this.GeändertAm = GeändertAm;
			// die Suche beginnt bei der Technologie selbst
			this.LetzteEinbettendeTechnologie = TechnologieID;
			this.Pfad = string.Empty;
		}

		public int TechnologieID { get; private set; }
		public DateTime GeändertAm { get; private set; }
		public int LetzteEinbettendeTechnologie { get; set; }
		public string Pfad { get; set; }
	}
}
