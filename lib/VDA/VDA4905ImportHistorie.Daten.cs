using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace VDA
{
	/// <summary>
	/// One row of vda4905importhistorie: what a VDA 4905 call-off import did to one order line (the
	/// quantity before and after, the delivery date, the transfer the call-off came with). The
	/// imports collect the rows and store them together with Save.
	/// </summary>
	public partial class VDA4905ImportHistorie
	{
		private int id;
		private int kundenID;
		private int variantenID;
		private int positionID;
		private string sachnummer;
		private string bestNr;
		private decimal mengeAlt;
		private int mengeAltEinheit;
		private decimal mengeNeu;
		private int mengeNeuEinheit;
		private DateTime lieferdatum;
		private DateTime importdatum;
		private DateTime dfüDatum;
		private int dfüNummer;
		private bool geändert;
		private string werk;
		private string abladestelle;

		public VDA4905ImportHistorie(int kundenID, int variantenID, int positionID, string sachnummer, string bestNr, WertEinheit mengeAlt,
			WertEinheit mengeNeu, DateTime lieferdatum, DateTime importdatum, DateTime dfüDatum, int dfüNummer, bool geändert, string werk, string abladestelle)
		{
			this.kundenID = kundenID;
			this.variantenID = variantenID;
			this.positionID = positionID;
			this.sachnummer = sachnummer ?? "";
			this.bestNr = bestNr ?? "";
			this.mengeAlt = mengeAlt == null ? 0M : mengeAlt.Wert;
			this.mengeAltEinheit = mengeAlt == null || mengeAlt.AktEinheit == null ? 0 : mengeAlt.AktEinheit.ID;
			this.mengeNeu = mengeNeu == null ? 0M : mengeNeu.Wert;
			this.mengeNeuEinheit = mengeNeu == null || mengeNeu.AktEinheit == null ? 0 : mengeNeu.AktEinheit.ID;
			this.lieferdatum = lieferdatum;
			this.importdatum = importdatum;
			this.dfüDatum = dfüDatum;
			this.dfüNummer = dfüNummer;
			this.geändert = geändert;
			this.werk = werk ?? "";
			this.abladestelle = abladestelle ?? "";
		}

		public int ID { get { return id; } }
		public int KundenID { get { return kundenID; } }
		public int VariantenID { get { return variantenID; } }
		public int PositionID { get { return positionID; } }
		public string Sachnummer { get { return sachnummer; } }
		public string BestNr { get { return bestNr; } }
		public decimal MengeAlt { get { return mengeAlt; } }
		public decimal MengeNeu { get { return mengeNeu; } }
		public DateTime Lieferdatum { get { return lieferdatum; } }
		public DateTime Importdatum { get { return importdatum; } }
		public DateTime DFÜDatum { get { return dfüDatum; } }
		public int DFÜNummer { get { return dfüNummer; } }

		/// <summary>
		/// eTyp 1: the call-off changed an existing line; 0: it added one.
		/// </summary>
		public bool Geändert { get { return geändert; } }
		public string Werk { get { return werk; } }
		public string Abladestelle { get { return abladestelle; } }

		/// <summary>
		/// Stores all rows in one transaction of the current user's connection.
		/// </summary>
		public static void Save(List<VDA4905ImportHistorie> historie)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			db.BeginTransaction();
			try
			{
				foreach (VDA4905ImportHistorie h in historie)
					h.id = db.InsertValues_ID("vda4905importhistorie",
						new Parameter("KundenID", h.kundenID),
						new Parameter("VariantenID", h.variantenID),
						new Parameter("BestellungartikelPositionenID", h.positionID),
						new Parameter("aSachnummer", h.sachnummer),
						new Parameter("fpMengeNeu", h.mengeNeu),
						new Parameter("fpMengeNeuWE", h.mengeNeuEinheit),
						new Parameter("fpMengeAlt", h.mengeAlt),
						new Parameter("fpMengeAltWE", h.mengeAltEinheit),
						new Parameter("eTyp", h.geändert ? 1 : 0),
						new Parameter("aBestNr", h.bestNr),
						new Parameter("dateLiefer", h.lieferdatum),
						new Parameter("dateImport", h.importdatum),
						new Parameter("dateDFUe", h.dfüDatum),
						new Parameter("DFUeNr", h.dfüNummer),
						new Parameter("aWerk", h.werk),
						new Parameter("aAblst", h.abladestelle));
				db.Commit();
			}
			catch
			{
				db.Rollback();
				throw;
			}
		}

		/// <summary>
		/// The rows imported from <paramref name="von"/> to <paramref name="bis"/> (import date, both
		/// days included), newest first; a customer ID above 0 keeps that customer's rows only.
		/// </summary>
		public static List<VDA4905ImportHistorie> Laden(DateTime von, DateTime bis, int kundenID)
		{
			List<VDA4905ImportHistorie> liste = new List<VDA4905ImportHistorie>();
			string sql = "SELECT * FROM vda4905importhistorie WHERE dateImport >= @von AND dateImport < @bis";
			if (kundenID > 0)
				sql += " AND KundenID = @KundenID";
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql + " ORDER BY dateImport DESC, ImportHistorieID DESC",
				new Parameter("von", von.Date), new Parameter("bis", bis.Date.AddDays(1)), new Parameter("KundenID", kundenID)))
			{
				while (rd.Read())
				{
					VDA4905ImportHistorie h = new VDA4905ImportHistorie(rd.GetInt32("KundenID"), rd.GetInt32("VariantenID"),
						rd.GetInt32("BestellungartikelPositionenID"), rd.GetString("aSachnummer"), rd.GetString("aBestNr"),
						null, null,
						rd.GetDateTime("dateLiefer"), rd.GetDateTime("dateImport"), rd.GetDateTime("dateDFUe"), rd.GetInt32("DFUeNr"),
						rd.GetInt32("eTyp") == 1, rd.GetString("aWerk"), rd.GetString("aAblst"));
					h.id = rd.GetInt32("ImportHistorieID");
					h.mengeAlt = rd.GetDecimal("fpMengeAlt");
					h.mengeAltEinheit = rd.GetInt32("fpMengeAltWE");
					h.mengeNeu = rd.GetDecimal("fpMengeNeu");
					h.mengeNeuEinheit = rd.GetInt32("fpMengeNeuWE");
					liste.Add(h);
				}
			}
			return liste;
		}
	}
}
