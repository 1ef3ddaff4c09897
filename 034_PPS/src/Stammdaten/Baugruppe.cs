/*
 * Wraps a Technologie object as a Baugruppe, exposing its number and designation through
 * IBaugruppenInterface by reading them from the wrapped instance on every access, so later changes
 * to that Technologie show through.
 */
namespace PPS.Stammdaten {

	using System;
	using System.Windows.Forms;
	
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary;
	using PPS.Planung.Technologien;
	using PPS.Planung.Technologien.Logging;

	public class Baugruppe : IBaugruppenInterface {
		#region Attribute

		private Technologie technologie;

		#endregion

		#region AbstraktProperties

		public string Nummer {
			get {
				return technologie.Nummer;
			}
		}

		public string Bezeichnung {
			get {
				return technologie.Bezeichnung;
			}
		}

		#endregion

		/// <summary>
		/// Nur für das ArtikelControl!
		/// </summary>
		public Technologie Technologie {
			get {
				return technologie;
			}
		}

		#region Konstruktor
		public Baugruppe(Technologie technologie) {
			this.technologie = technologie;
		}

		public Baugruppe(int technologieID) {
			// Loading by ID leaves the lookup to the Technologie constructor, so any failure for
			// an unknown ID comes from there.
			this.technologie = new Technologie(technologieID);
		}

		#endregion

	}
}
