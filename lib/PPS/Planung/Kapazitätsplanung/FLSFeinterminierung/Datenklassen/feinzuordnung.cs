using System;
using System.Collections.Generic;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
	/// <summary>
	/// Ein feinterminierter Abschnitt einer Ressourcenbelegung der Feinterminierung (Tabelle
	/// flsfeinterminiert, Zeiten in UTC; RessBelegungID zeigt auf flsressourcenbelegung), über
	/// flsfeinzuordnung den Ressourcen zugeordnet, auf denen er liegt. Die Art des
	/// Fertigungsauftrags kommt aus dem Auftrag der Belegung (bFertigungsauftragTyp).
	/// </summary>
	public partial class feinzuordnung
	{
		private const string SELECT = "SELECT ff.*, fa.bFertigungsauftragTyp FROM flsfeinterminiert ff " +
			"LEFT JOIN flsressourcenbelegung rb ON rb.FlsRessbelegungID = ff.RessBelegungID " +
			"LEFT JOIN fertigungsauftrag fa ON fa.AuftragID = rb.FaID ";

		private int id;
		private int ressBelegungID;
		private DateTime startZeitUTC;
		private DateTime endeZeitUTC;
		private int nettoMinuten;
		private Bearbeitungstyp bearbTyp;
		private FertigungsauftragTyp faTyp;
		private int ressourcenheaderID;
		private ZuordnungStatus status;
		private string bezeichnung = "";
		private string kommentar = "";

		private feinzuordnung()
		{
		}

		public feinzuordnung(int id)
		{
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(SELECT + "WHERE ff.FLSfeinID = @id", new Parameter("id", id)))
			{
				if (dr.Read())
					this.Lesen(dr);
			}
		}

		public int ID { get { return id; } }
		public int RessBelegungID { get { return ressBelegungID; } }
		public DateTime StartZeitUTC { get { return startZeitUTC; } }
		public DateTime EndeZeitUTC { get { return endeZeitUTC; } }
		public int NettoMinuten { get { return nettoMinuten; } }
		public Bearbeitungstyp BearbTyp { get { return bearbTyp; } }
		public FertigungsauftragTyp FaTyp { get { return faTyp; } }

		/// <summary>
		/// Feinterminiert werden nur die Eigenleistungsressourcen eines Arbeitsgangs (FLSFein legt
		/// die Abschnitte aus Arbeitsgang.Eigenleistung.Ressourcen an): ein Abschnitt, der zu einer
		/// Belegung der Feinterminierung gehört, ist Eigenleistung.
		/// </summary>
		public bool IsEigenleistung { get { return ressBelegungID != 0; } }

		/// <summary>
		/// Die Minuten des Abschnitts, die in [utcVon, utcBis) liegen.
		/// </summary>
		public int BruttoMinutenVonBis(DateTime utcVon, DateTime utcBis)
		{
			if (startZeitUTC >= utcBis || endeZeitUTC <= utcVon)
				return 0;
			DateTime von = utcVon < startZeitUTC ? startZeitUTC : utcVon;
			DateTime bis = utcBis > endeZeitUTC ? endeZeitUTC : utcBis;
			return (int)Math.Round((bis - von).TotalMinutes);
		}

		/// <summary>
		/// Alle Abschnitte der Ressource, deren Zeitraum den lokalen Zeitraum vonLokal...bisLokal
		/// berührt, nach Beginn sortiert.
		/// </summary>
		public static IList<feinzuordnung> LadeEinträgeProRessource(DateTime vonLokal, DateTime bisLokal, int ressourcenHeaderID, LeitstandNutzereinstellungen nutzerEinstellungen)
		{
			List<feinzuordnung> liste = new List<feinzuordnung>();
			string sql = SELECT + "JOIN flsfeinzuordnung fz ON fz.FEINID = ff.FLSfeinID " +
				"WHERE fz.RESSOURCENHEADERID = @ress AND ff.FLSDateVon <= @bis AND ff.FLSDateBis >= @von ORDER BY ff.FLSDateVon";
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql,
				new Parameter("ress", ressourcenHeaderID),
				new Parameter("von", vonLokal.ToUniversalTime()),
				new Parameter("bis", bisLokal.ToUniversalTime())))
			{
				while (dr.Read())
				{
					feinzuordnung f = new feinzuordnung();
					f.Lesen(dr);
					liste.Add(f);
				}
			}
			return liste;
		}

		private void Lesen(DataReaderEx dr)
		{
			this.id = dr.GetInt32("FLSfeinID");
			this.ressBelegungID = dr.IsDBNull("RessBelegungID") ? 0 : dr.GetInt32("RessBelegungID");
			this.startZeitUTC = dr.IsDBNull("FLSDateVon") ? DateTime.MinValue : dr.GetDateTime("FLSDateVon");
			this.endeZeitUTC = dr.IsDBNull("FLSDateBis") ? DateTime.MinValue : dr.GetDateTime("FLSDateBis");
			this.nettoMinuten = dr.IsDBNull("dauerNettoAG") ? 0 : (int)Math.Round(dr.GetDecimal("dauerNettoAG"));
			this.bearbTyp = dr.IsDBNull("eBearbeitungstyp") ? Bearbeitungstyp.Rüst : (Bearbeitungstyp)dr.GetInt32("eBearbeitungstyp");
			this.faTyp = dr.IsDBNull("bFertigungsauftragTyp") ? FertigungsauftragTyp.Fertigungsauftrag : (FertigungsauftragTyp)dr.GetInt32("bFertigungsauftragTyp");
			this.ressourcenheaderID = dr.IsDBNull("RessourcenheaderID") ? 0 : dr.GetInt32("RessourcenheaderID");
			this.status = dr.IsDBNull("eStatus") ? ZuordnungStatus.KEINE : (ZuordnungStatus)dr.GetInt32("eStatus");
			this.bezeichnung = dr.IsDBNull("aBezeichnung") ? "" : dr.GetString("aBezeichnung");
			this.kommentar = dr.IsDBNull("aKommentar") ? "" : dr.GetString("aKommentar");
		}
	}
}
