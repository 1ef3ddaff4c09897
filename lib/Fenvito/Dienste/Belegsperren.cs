using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito.Dienste
{
	/// <summary>
	/// Eine Bearbeitungssperre eines Belegs: die oberen 32 Bit von einkaufbeleg.VersionHash nennen den Benutzer,
	/// der den Beleg bearbeitet (DataRowLocker).
	/// </summary>
	public class Belegsperre
	{
		public int BelegID;
		public BelegTyp BelegTyp;
		public int BelegNummer;
		public int BenutzerID;
		public string Benutzer;
	}

	/// <summary>
	/// Die Belegsperren der Ein- und Verkaufsbelege (Tabelle einkaufbeleg): welche Belege gesperrt sind und von wem,
	/// und das Freigeben einer Sperre, gleich wer sie hält (nach einem Absturz bleibt sie sonst stehen).
	/// </summary>
	public class Belegsperren
	{
		private readonly User user;

		public Belegsperren(User User)
		{
			user = User;
		}

		public List<Belegsperre> Lesen()
		{
			List<Belegsperre> liste = new List<Belegsperre>();
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT b.BelegID, b.BelegTyp, b.BelegNummer, (b.VersionHash >> 32) AS Sperrer, u.aUserName FROM einkaufbeleg b"
				+ " LEFT JOIN user u ON u.UserID = (b.VersionHash >> 32) WHERE (b.VersionHash >> 32) <> @frei ORDER BY b.BelegID",
				new Parameter("frei", 0)))
			{
				while (rd.Read())
				{
					liste.Add(new Belegsperre
					{
						BelegID = rd.GetInt32("BelegID"),
						BelegTyp = (BelegTyp)rd.GetInt32("BelegTyp"),
						BelegNummer = rd.GetInt32("BelegNummer"),
						BenutzerID = Convert.ToInt32(rd["Sperrer"]),
						Benutzer = rd.GetNullsafeString("aUserName") ?? "",
					});
				}
			}
			return liste;
		}

		/// <summary>Gibt die Sperre des Belegs frei, gleich wer sie hält; seine Version bleibt.</summary>
		public void Freigeben(int BelegID)
		{
			new DataRowLocker2(user, "einkaufbeleg", "BelegID", BelegID).ForceLeaveEditmode_DIRTY_();
		}
	}

	/// <summary>
	/// Datei > Dienste > Belegsperren freigeben: die gesperrten Belege mit dem Benutzer, der sie hält; die abgehakten
	/// werden freigegeben.
	/// </summary>
	public class BelegsperrenFormular : DiensteListe
	{
		private readonly Belegsperren sperren;

		public BelegsperrenFormular(User User)
			: base(User, "Belegsperren freigeben", "Diese Belege sind zur Bearbeitung gesperrt. Geben Sie nur Sperren frei, deren Benutzer den Beleg nicht mehr bearbeitet.",
				"Freigeben", "Beleg-ID", "Belegtyp", "Belegnummer", "Gesperrt von")
		{
			sperren = new Belegsperren(User);
			Laden();
		}

		protected override IEnumerable<object[]> Zeilen()
		{
			foreach (Belegsperre s in sperren.Lesen())
				yield return new object[] { s.BelegID, s.BelegID, s.BelegTyp, s.BelegNummer, s.Benutzer != "" ? s.Benutzer : s.BenutzerID.ToString() };
		}

		protected override void Ausführen(IList<int> IDs)
		{
			foreach (int id in IDs)
				sperren.Freigeben(id);
		}
	}
}
