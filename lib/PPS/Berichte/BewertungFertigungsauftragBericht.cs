using System;
using System.Collections.Generic;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Ressourcen.Mitarbeiter;
using WaWi.Berichtsgenerator.SpezialBerichte;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Berichte
{
	/// <summary>
	/// Spezialbericht "Bewertung von Fertigungsaufträgen": die Rückmeldungen (arbeitsgangstatus) der Arbeitsgänge
	/// im Zeitraum, wahlweise eines Fertigungsauftrags und/oder eines Mitarbeiters. Die Auswahl steht in
	/// fertigungsauftragbewertungbericht (0: ohne Auftrag bzw. Mitarbeiter).
	/// </summary>
	public class BewertungFertigungsauftragBericht : SpezialBericht
	{
		public Fertigungsauftrag fertigungsauftrag;
		public Arbeitskraft Mitarbeiter;
		public ZephirDate VonDatum;
		public ZephirDate BisDatum;

		public BewertungFertigungsauftragBericht(ZephirDate von, ZephirDate bis, Fertigungsauftrag fertigungsauftrag, Arbeitskraft mitarbeiter)
			: base(SpezialBerichtTyp.FertigungsuafträgeBewertungBericht)
		{
			VonDatum = von;
			BisDatum = bis;
			this.fertigungsauftrag = fertigungsauftrag;
			Mitarbeiter = mitarbeiter;
		}

		public BewertungFertigungsauftragBericht(int berichtID)
			: base(berichtID)
		{
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM fertigungsauftragbewertungbericht WHERE BerichtID=@id", new Parameter("id", berichtID)))
			{
				if (!dr.Read())
					throw new ApplicationException("Datensatz nicht gefunden.");
				int faID = dr.GetInt32("FertigungsauftragID");
				int maID = dr.GetInt32("MitarbeiterID");
				fertigungsauftrag = faID != 0 ? new Fertigungsauftrag(faID) : null;
				Mitarbeiter = maID != 0 ? new Arbeitskraft(maID) : null;
				if (!dr.IsDBNull("DateVon"))
					VonDatum = (ZephirDate)dr.GetDateTime("DateVon");
				if (!dr.IsDBNull("DateBis"))
					BisDatum = (ZephirDate)dr.GetDateTime("DateBis");
			}
		}

		/// <summary>
		/// Die Rückmeldungen der Arbeitsgangpositionen, nach Arbeitsgangnummer geordnet (das Panel fasst
		/// aufeinanderfolgende Einträge eines Arbeitsgangs zusammen).
		/// </summary>
		internal List<LightWeightArbeitsgang> RÜckmeldungenLaden()
		{
			string sql = "SELECT ag.ArbeitsgangID, ag.aArbeitsgangnummer, ag.aBezeichnung, fap.PositionID, fap.TechPosID, fap.aPositionsNummer, " +
				"fa.aAuftragNummer, fa.eArt, fa.TechnologieID, t.aBezeichnung AS TechnologieBez, ast.ArbeitskraftID, " +
				"ast.Sollmenge, ast.SollmengeWE, ast.Istmenge, ast.IstmengeWE, ast.Ausschuss, ast.AusschussWE " +
				"FROM arbeitsgangstatus ast " +
				"JOIN fertigungsauftragsposition fap ON fap.PositionID=ast.PositionID AND fap.eTyp=" + FAPositionsTyp.Arbeitsgang.ID + " " +
				"JOIN arbeitsgang ag ON ag.ArbeitsgangID=fap.KomponentenID " +
				"JOIN fertigungsauftrag fa ON fa.AuftragID=fap.AuftragID " +
				"LEFT JOIN technologie t ON t.TechnologieID=fa.TechnologieID " +
				"WHERE DATE(ast.dateEintrag) BETWEEN @von AND @bis";
			List<Parameter> parameter = new List<Parameter>();
			parameter.Add(new Parameter("von", VonDatum != null ? VonDatum.Date : DateTime.MinValue));
			parameter.Add(new Parameter("bis", BisDatum != null ? BisDatum.Date : DateTime.MaxValue.Date));
			if (fertigungsauftrag != null)
			{
				sql += " AND fa.AuftragID=@fa";
				parameter.Add(new Parameter("fa", fertigungsauftrag.ID));
			}
			if (Mitarbeiter != null)
			{
				sql += " AND ast.ArbeitskraftID=@ma";
				parameter.Add(new Parameter("ma", Mitarbeiter.ID));
			}
			sql += " ORDER BY ag.aArbeitsgangnummer, fa.aAuftragNummer, fap.aPositionsNummer, ast.dateEintrag";

			List<LightWeightArbeitsgang> liste = new List<LightWeightArbeitsgang>();
			Dictionary<int, string> namen = new Dictionary<int, string>();
			using (IDataReaderEx dr = dbConn.getResultReaderEx(sql, parameter.ToArray()))
			{
				while (dr.Read())
				{
					LightWeightArbeitsgang ag = new LightWeightArbeitsgang(dr.GetInt32("ArbeitsgangID"));
					ag.TechnologieID = dr.GetInt32("TechnologieID");
					ag.TechposID = dr.GetInt32("TechPosID");
					ag.fapID = dr.GetInt32("PositionID");
					ag.Sollmenge = WE.GetWertEinheit(dr, "Sollmenge");
					ag.IstMenge = WE.GetWertEinheit(dr, "Istmenge");
					ag.Ausschuss = WE.GetWertEinheit(dr, "Ausschuss");
					ag.AgNummer = dr.GetString("aArbeitsgangnummer");
					ag.AgBezeichnung = dr.GetString("aBezeichnung");
					ag.PositionsNr = dr.GetString("aPositionsNummer");
					ag.auftragNr = dr.GetString("aAuftragNummer");
					ag.TechnologieBez = dr.IsDBNull("TechnologieBez") ? "" : dr.GetString("TechnologieBez");
					ag.Kürzel = FertigungsauftragArt.GetAuftragArtKürzel(dr.GetInt32("eArt"));
					int maID = dr.GetInt32("ArbeitskraftID");
					if (maID != 0 && !namen.ContainsKey(maID))
					{
						Arbeitskraft ak = new Arbeitskraft(maID);
						namen[maID] = ak.Personal != null ? ak.Personal.VollName : "";
					}
					ag.gemeldetVon = maID != 0 ? namen[maID] : "";
					liste.Add(ag);
				}
			}
			return liste;
		}

		protected override void SaveReport()
		{
			dbConn.InsertValues("fertigungsauftragbewertungbericht", new Parameter("BerichtID", id),
				new Parameter("FertigungsauftragID", fertigungsauftrag != null ? fertigungsauftrag.ID : 0),
				new Parameter("MitarbeiterID", Mitarbeiter != null ? Mitarbeiter.ID : 0),
				new Parameter("DateVon", VonDatum != null ? VonDatum.Date : DBNull.Value),
				new Parameter("DateBis", BisDatum != null ? BisDatum.Date : DBNull.Value));
		}

		protected override void DeleteReport()
		{
			dbConn.nonquery("DELETE FROM fertigungsauftragbewertungbericht WHERE BerichtID=@id", new Parameter("id", id));
		}
	}
}
