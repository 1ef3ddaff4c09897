using System;
using System.Collections;
using System.Data;
using AnlagenBuchhaltung.AnlagenGüter;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.Berichte
{
	/// <summary>
	/// Liste der Anlagegüter, die im Zeitraum verschrottet wurden (Ab-/Zuschreibung der Art Verschrottung), nach dem
	/// Muster des Zugängedrucks: Datenquelle "Anlagespiegel", Kopf mit Zeitraum, Mandant und Sprache.
	/// </summary>
	public static class VerschrottungslisteDruck
	{
		public static void Verschrottungsliste(DateTime von, DateTime bis)
		{
			DataSet ds = Daten("SELECT a.anlagegutID FROM anlagegut a JOIN abzuschreibung z ON z.anlagegutID = a.anlagegutID "
				+ "WHERE z.AbZuschrArtID = @art AND z.dateAbZuschreibung >= @von AND z.dateAbZuschreibung <= @bis ORDER BY z.dateAbZuschreibung",
				new Parameter("art", AbZuschreibungsArt.Verschrottung.ID), new Parameter("von", von.Date), new Parameter("bis", bis.Date));
			ArrayList liste = new ArrayList();
			liste.Add(new FormParam("Periode", Sprachtools.Translate("von ") + von.Date.ToShortDateString() + Sprachtools.Translate(" bis ") + bis.Date.ToShortDateString()));
			Zeigen(ds, FormularModul.Formular.SubMaske.Verschrottungsliste, liste);
		}

		internal static DataSet Daten(string Query, params Parameter[] Parameter)
		{
			DataSet ds = new DataSet("Anlagespiegel");
			DataTable dt = ds.Tables.Add("Anlagespiegel");
			dt.Columns.Add("Inventarnummer", typeof(string));
			dt.Columns.Add("Bezeichnung", typeof(string));
			dt.Columns.Add("Anschaffungsdatum", typeof(DateTime));
			dt.Columns.Add("Anschaffungskosten", typeof(decimal));
			dt.Columns.Add("Verschrottungsdatum", typeof(DateTime));
			dt.Columns.Add("Restbuchwert", typeof(decimal));
			using (DataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(Query, Parameter))
			{
				while (r.Read())
				{
					Anlagengut gut = new Anlagengut(r.GetInt32("anlagegutID"));
					DataRow row = dt.NewRow();
					row["Inventarnummer"] = gut.InventarNr;
					row["Bezeichnung"] = gut.Bezeichnung;
					if (gut.DateKaufdatum != null)
						row["Anschaffungsdatum"] = gut.DateKaufdatum.Date;
					row["Anschaffungskosten"] = gut.AnschaffungskostenBerechnen();
					foreach (AbZuschreibungen.AbZuschreibung abzu in gut.AbZuschreibungen)
						if (abzu.AbZuschrArt.ID == AbZuschreibungsArt.Verschrottung.ID && abzu.AbZuschrDate != null)
							row["Verschrottungsdatum"] = abzu.AbZuschrDate.Date;
					row["Restbuchwert"] = gut.Restwert;
					dt.Rows.Add(row);
				}
			}
			return ds;
		}

		internal static void Zeigen(DataSet ds, FormularModul.Formular.SubMaske SubMaske, ArrayList liste)
		{
			liste.Add(new FormParam("Mandant", User.Current.Mandant.Firma1));
			liste.Add(new FormParam("iso_sprache", User.Current.Sprache.ISO639_2B));
			PreviewForm pf = new PreviewForm();
			pf.DataSet = ds;
			pf.DatenbankAnmeldung = true;
			pf.KomplettesDataSet = true;
			pf.Laden(FormularModul.ModulNummer.Rechnungswesen, FormularModul.Formular.Maske.AfaÜbersicht, SubMaske, 0, null, -1, liste);
			MdiHelper.AddChild(pf);
		}
	}

	/// <summary>
	/// Protokoll der Verschrottung der Anlagegüter einer Bezeichnung (wie die Verschrottungsliste, ohne Zeitraum).
	/// </summary>
	public static class VerschrottungsprotokollDruck
	{
		public static void Verschrottungsprotokoll(string Bezeichnung)
		{
			DataSet ds = VerschrottungslisteDruck.Daten("SELECT DISTINCT a.anlagegutID FROM anlagegut a JOIN abzuschreibung z ON z.anlagegutID = a.anlagegutID "
				+ "WHERE z.AbZuschrArtID = @art AND a.aBezeichnung = @bez",
				new Parameter("art", AbZuschreibungsArt.Verschrottung.ID), new Parameter("bez", Bezeichnung));
			VerschrottungslisteDruck.Zeigen(ds, FormularModul.Formular.SubMaske.Verschrottungsprotokoll, new ArrayList());
		}
	}
}
