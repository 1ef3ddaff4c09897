using System.Collections.Generic;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Was FolgeArtikelPosition zur Lagerbuchung fragt: ob Einlagerungen bzw. Rüstscheine erzeugt werden
	/// (Position oder Einrichtung) und die eigene Lagerplanung.
	/// </summary>
	public partial class FolgeArtikelPosition
	{
		public bool Einlagerung
		{
			get { return WawiEinrichtung.EinlagerungErzeugen; }
		}

		public bool Rüstschein
		{
			get { return WawiEinrichtung.RüstscheinErzeugen; }
		}

		/// <summary>
		/// Beim Löschen zählt nur das Kennzeichen der Position: die Buchung wird so zurückgenommen,
		/// wie sie gebucht wurde, nicht wie die Einrichtung jetzt buchen würde.
		/// </summary>
		internal bool einlagerung_Erzeugen
		{
			get
			{
				if (wirdGelöscht) return EinlagerungErzeugen;
				return EinlagerungErzeugen || WawiEinrichtung.EinlagerungErzeugen;
			}
		}

		internal bool rüstschein_Erzeugen
		{
			get
			{
				if (wirdGelöscht) return RüstscheinErzeugen;
				return RüstscheinErzeugen || WawiEinrichtung.RüstscheinErzeugen;
			}
		}

		/// <summary>
		/// Die eigene Lagerplanung der Position (nach ihrer ID geladen; Retoureaufträge planen hier statt
		/// in der Auftragsposition). Eine leere Liste gilt als nicht geladen.
		/// </summary>
		private List<Lagerplanung> LagerplanungsListe
		{
			get
			{
				if (lagerPlanungen == null || lagerPlanungen.Count == 0)
					lagerPlanungen = Lagerplanung.GetLagerplanungen2(id, false);
				return lagerPlanungen;
			}
		}
	}
}
