using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Pakete
{
	/// <summary>
	/// Was aus einem Beleg in eine Sendung verladen werden soll: die eingegebenen Mengen und die gewählten Serien-
	/// oder Chargennummern je Position, dazu was von den Positionen schon in Sendungen steht (Tabellen
	/// sendung3position und sendung3position2nummer). Mengen in Sendungen sind Lagereinheiten.
	/// </summary>
	public class BelegVerladungÜbernahme
	{
		private readonly IBeleg beleg;
		private readonly IVersendungPosition ziel;
		private readonly SortedList<int, decimal> zuÜberführendeMengen = new SortedList<int, decimal>();
		private readonly SortedList<int, List<Sendung3Position2Nummer>> zuÜberführendeNummern = new SortedList<int, List<Sendung3Position2Nummer>>();
		private SortedList<int, decimal> mengenInSendungen;

		public BelegVerladungÜbernahme(IBeleg Beleg, IVersendungPosition Ziel)
		{
			beleg = Beleg;
			ziel = Ziel;
		}

		public IBeleg Beleg { get { return beleg; } }

		public IVersendungPosition Ziel { get { return ziel; } }

		/// <summary>Die eingegebenen Mengen je Positions-ID.</summary>
		public SortedList<int, decimal> ZuÜberführendeMengen { get { return zuÜberführendeMengen; } }

		public void SetZuÜberführendeMenge(int PositionID, decimal Menge)
		{
			zuÜberführendeMengen[PositionID] = Menge;
		}

		/// <summary>Die für die Position eingegebene Menge, wenn schon eine eingegeben ist.</summary>
		public bool TryGetValue(int PositionID, out decimal Menge)
		{
			return zuÜberführendeMengen.TryGetValue(PositionID, out Menge);
		}

		/// <summary>
		/// Die Menge der Position, die schon in Sendungen verladen ist (Lagereinheiten); einmal je Beleg gelesen.
		/// </summary>
		public decimal MengeInSendungenVKE(FolgeArtikelPosition Pos)
		{
			if (mengenInSendungen == null)
				mengenInSendungen = MengenZuordnungen.InVerladungÜberführteMengenVKE(beleg.ID);
			decimal menge;
			return mengenInSendungen.TryGetValue(Pos.ID, out menge) ? menge : decimal.Zero;
		}

		/// <summary>Faktor von Einkaufs- zu Lagereinheiten des Lieferantenartikels.</summary>
		public decimal GetFaktorEkZuLager(int LieferantenartikelID)
		{
			return WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog.GetFaktorEkZuLager(LieferantenartikelID);
		}

		/// <summary>
		/// Die für die Position gewählten Nummern; die Liste gehört zu diesem Objekt, Änderungen an ihr gelten.
		/// </summary>
		public List<Sendung3Position2Nummer> ZuÜberführendeNummern(FolgeArtikelPosition Pos)
		{
			List<Sendung3Position2Nummer> nummern;
			if (!zuÜberführendeNummern.TryGetValue(Pos.ID, out nummern))
			{
				nummern = new List<Sendung3Position2Nummer>();
				zuÜberführendeNummern.Add(Pos.ID, nummern);
			}
			return nummern;
		}

		/// <summary>
		/// Die Nummern der Position, die schon in Sendungen verladen sind, mit ihren Mengen.
		/// </summary>
		public List<Sendung3Position2Nummer> SchonÜberführteNummern(FolgeArtikelPosition Pos)
		{
			List<Sendung3Position2Nummer> nummern = new List<Sendung3Position2Nummer>();
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT n.sendung3positionid, IFNULL(n.aseriennummer,'') AS aseriennummer, IFNULL(n.achargennummer,'') AS achargennummer, " +
				"IFNULL(n.azeichnungsnummer,'') AS azeichnungsnummer, IFNULL(n.fpmenge,0) AS fpmenge FROM sendung3position2nummer n " +
				"JOIN sendung3position sp ON sp.sendung3positionid=n.sendung3positionid WHERE sp.einkaufartikelpositionenid=?",
				new Parameter("posid", Pos.ID)))
			{
				while (reader.Read())
					nummern.Add(new Sendung3Position2Nummer(reader.GetValue("aseriennummer").ToString(), reader.GetValue("achargennummer").ToString(),
						reader.GetValue("azeichnungsnummer").ToString(), Convert.ToDecimal(reader.GetValue("fpmenge")), Convert.ToInt32(reader.GetValue("sendung3positionid"))));
			}
			return nummern;
		}
	}
}
