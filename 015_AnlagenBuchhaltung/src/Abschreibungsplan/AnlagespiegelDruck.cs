/*
 * Builds report data for fixed assets and hands it to a print preview. It produces either a
 * per-period depreciation schedule for one asset or an asset ledger (Anlagespiegel) across many
 * assets. Each method creates a DataSet with a single table and fills it from the periods of an
 * AbschreibungsplanListe built for an Anlagengut. It then collects FormParam values such as the
 * period caption, client name and language code, loads a PreviewForm with them and opens that form
 * as an MDI child. The ledger methods read asset IDs and account numbers through a database
 * reader, construct each Anlagengut from its ID, and walk its periods in order to derive
 * additions, disposals, depreciation and book values. NormMonat cuts dates to the first of their
 * month so that period bounds can be compared by month.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Text;
using FormularModul;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using AnlagenBuchhaltung.AnlagenGüter;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
	/// <summary>
	/// Holds static report builders only; no state is kept between calls, and each method takes the
	/// database connection, client and language from User.Current.
	/// </summary>
	public class AnlagespiegelDruck
	{
		/// <summary>
		/// Shows the depreciation schedule of one asset as one table row per period of its
		/// AbschreibungsplanListe, with monthly periods when Monatlich is true and yearly ones
		/// otherwise, and loads the matching monthly or yearly sub-form.
		/// </summary>
		public static void Abschreibungsplan(Anlagengut anlagengut, bool Monatlich) 
		{
			DataSet datenset = new DataSet("Abschreibungsplan");
			#region Tabellen erstellen
			DataTable tabelle = new DataTable("Abschreibungsplan");
			
			// Column names and types form the table the preview receives as its data; the
			// DataColumn references returned by Add are reused as row indexers below, so a renamed
			// column needs no second change there.
			DataColumn spaltePeriode				= tabelle.Columns.Add("Periode", typeof(string));
			DataColumn spalteAnschaffungskosten		= tabelle.Columns.Add("Anschaffungskosten", typeof(decimal));
			DataColumn spalteAfaArt					= tabelle.Columns.Add("AfaArt", typeof(string));
			DataColumn spalteZugänge				= tabelle.Columns.Add("Zugänge", typeof(decimal));
			DataColumn spalteAbgänge				= tabelle.Columns.Add("Abgänge", typeof(decimal));
			DataColumn spalteZuschreibungen			= tabelle.Columns.Add("Zuschreibungen", typeof(decimal));
			DataColumn spalteSonderafa				= tabelle.Columns.Add("Sonder-Afa", typeof(decimal));
			DataColumn spalteAußerPlanAbschreibung	= tabelle.Columns.Add("Außerplanmäßig", typeof(decimal));
			DataColumn spalteAbschreibung			= tabelle.Columns.Add("Abschreibungen", typeof(decimal));
			DataColumn spalteBuchWert				= tabelle.Columns.Add("Restbuchwert", typeof(decimal));
			#endregion
			datenset.Tables.Add(tabelle);

			// All amounts come from the plan list; this method only copies each period's values
			// into a row without further calculation.
			AbschreibungsplanListe planliste = new AbschreibungsplanListe(anlagengut, Monatlich ? PeriodenTyp.Monatlich : PeriodenTyp.Jährlich);

			// Remains keineAbschreibung when the plan yields no periods, which sends the Afa-Satz
			// parameter to its 0 branch below.
			AbschreibungsMethode ersteMethode = AbschreibungsMethode.keineAbschreibung;
			int index = 0;

			foreach (AbschreibungsPeriode abschreibungsPeriode in planliste.AbschreibungsPerioden) 
			{
				DataRow neueZeile = tabelle.NewRow();
				
				// Period label is the month padded to two digits, a slash and the year padded to
				// four digits, so month 3 is written as 03 in front of the year.
				neueZeile[spaltePeriode] = abschreibungsPeriode.Monat.ToString ("00") + "/" + abschreibungsPeriode.Jahr.ToString("0000");
				neueZeile[spalteAnschaffungskosten] = abschreibungsPeriode.Anschaffungskosten;
				// A period whose regular depreciation amount is 0 gets an empty method label, so
				// the method name appears only where depreciation was booked.
				neueZeile[spalteAfaArt] = (abschreibungsPeriode.Abschreibungsbetrag == 0)? "": abschreibungsPeriode.Methode.Bezeichnung;
				neueZeile[spalteZugänge] = abschreibungsPeriode.Zugänge;
				neueZeile[spalteAbgänge] = abschreibungsPeriode.Abgänge;
				neueZeile[spalteZuschreibungen] = abschreibungsPeriode.Zuschreibungen;
				neueZeile[spalteAbschreibung] = abschreibungsPeriode.Abschreibungsbetrag;
				neueZeile[spalteAußerPlanAbschreibung] = abschreibungsPeriode.AußerplanmäßgigeAbschreibungen;
				neueZeile[spalteSonderafa] = abschreibungsPeriode.Sonderabschreibungen;
				neueZeile[spalteBuchWert] = abschreibungsPeriode.Buchwert;
                
				tabelle.Rows.Add(neueZeile);

				// Only the first period's method is kept; it alone decides which rate the form
				// header receives.
				if(index == 0) 
				{
					ersteMethode = abschreibungsPeriode.Methode;
				}

				index++;
			}

			ArrayList parameterliste = new ArrayList();

			parameterliste.Add(new FormParam("Inventarnummer", anlagengut.InventarNr));
			parameterliste.Add(new FormParam("Bezeichnung", anlagengut.Bezeichnung));
			parameterliste.Add(new FormParam("Laufzeit", anlagengut.Nutzungsdauer));
			parameterliste.Add(new FormParam("iso_sprache", User.Current.Sprache.ISO639_2B));
			
			// The rate shown depends on the first period's method: the asset's declining-balance
			// rate for degressiv, a straight-line percentage for linear, and 0 for anything else.
			if(ersteMethode == AbschreibungsMethode.degressiv)
			{
				parameterliste.Add(new FormParam("Afa-Satz", anlagengut.AfaSatzDegressiv));
			} 
			else if(ersteMethode == AbschreibungsMethode.linear && anlagengut.Nutzungsdauer != 0) 
			{
				// Straight-line yearly percentage from the useful life in months, 1200 divided by
				// months, i.e. 100 percent times 12 months: 60 months give 20, and 36 months give
				// 33.33 after rounding to two decimals.
				parameterliste.Add(new FormParam("Afa-Satz", Math.Round(1200.0 / anlagengut.NutzungsdauerMonate,2)));
			} 
			else 
			{
				parameterliste.Add(new FormParam("Afa-Satz", 0));
			}

            // The preview receives the in-memory DataSet built above; its properties are set in
            // the initializer, before Laden is called with the parameter list.
            var frm = new PreviewForm
                      {
                          DataSet = datenset,
                          DatenbankAnmeldung = true,
                          KomplettesDataSet = true
                      };
            
            // The sub-form follows the same Monatlich flag as the plan's period type, so the
            // layout matches the granularity of the rows.
            Formular.SubMaske submaske = (Monatlich ? Formular.SubMaske.Abschreibungsplan_Monatlich : Formular.SubMaske.Abschreibungsplan_Jhrlich);

            frm.Laden(ModulNummer.Rechnungswesen,
						   Formular.Maske.Anlagenbuchhaltung,
						   submaske,
						   0,
						   null,
						   -1,
						   parameterliste);
            MdiHelper.AddChild(frm);
		}

		/// <summary>
		/// Probleme verursachen Anlagengüter, bei welchen Abschreibungsbeginn nicht zwangsweise im Jahr Kaufdatums sein muß
		/// </summary>
		public static void Anlagespiegel(DateTime von, DateTime bis, string query, bool verschrottungBerücksichtigen) 
		{
			// Asset ledger for assets bought between von and bis. For each asset it sums
			// additions, disposals and depreciation over the years of the range and takes
			// cumulative depreciation and book values at bis. It then adds a row unless the asset
			// had Restwert 0 and its depreciation ended before bis's month. With
			// verschrottungBerücksichtigen, assets that have a scrapping entry outside von..bis
			// are left out.
			DataSet datenset = new DataSet("Anlagespiegel");
			#region Tabellen erstellen
			DataTable tabelle = new DataTable("Anlagespiegel");
			
			// Restbuchwert and RestbuchwertVorperiode hold the book value at bis's period and at
			// the period before it; Abschreibungen is cumulative up to bis, while
			// AbschreibungenPeriode covers only the periods inside the range.
			DataColumn spalteInventarnummer			= tabelle.Columns.Add("Inventarnummer", typeof(string));
			DataColumn spalteBezeichnung			= tabelle.Columns.Add("Bezeichnung", typeof(string));
			DataColumn spalteAnschaffungsdatum		= tabelle.Columns.Add("Anschaffungsdatum", typeof(DateTime));
			DataColumn spalteAnschaffungskosten		= tabelle.Columns.Add("Anschaffungskosten", typeof(decimal));
			DataColumn spalteLaufzeit				= tabelle.Columns.Add("Laufzeit", typeof(int));
			DataColumn spalteAfaSatz				= tabelle.Columns.Add("AfaSatz", typeof(decimal));
			DataColumn spalteAfaArt					= tabelle.Columns.Add("AfaArt", typeof(string));
			DataColumn spalteZugänge				= tabelle.Columns.Add("Zugänge", typeof(decimal));
			DataColumn spalteAbgänge				= tabelle.Columns.Add("Abgänge", typeof(decimal));
			DataColumn spalteVollabgang				= tabelle.Columns.Add("Vollabgang", typeof(bool));
			DataColumn spalteZuschreibungen			= tabelle.Columns.Add("Zuschreibungen", typeof(decimal));
			DataColumn spalteAbschreibungen			= tabelle.Columns.Add("Abschreibungen", typeof(decimal));
			DataColumn spalteBuchWertAlt			= tabelle.Columns.Add("RestbuchwertVorperiode", typeof(decimal));	// Buchwert der Vorperiode
			DataColumn spalteBuchWert				= tabelle.Columns.Add("Restbuchwert", typeof(decimal));				// Buchwert der Keyperiode
			DataColumn spalteAbschreibungPeriode	= tabelle.Columns.Add("AbschreibungenPeriode", typeof(decimal));
			DataColumn spalteKonto					= tabelle.Columns.Add("Anlagekonto", typeof(int));
			DataColumn spalteKategorie				= tabelle.Columns.Add("Kategorie", typeof(string));
			DataColumn spalteUnterKategorie			= tabelle.Columns.Add("Unterkategorie", typeof(string));
			#endregion
			datenset.Tables.Add(tabelle);

			// Keeps the caller's statement from " FROM " onward and replaces its select list, so
			// that part must define the aliases a and sk and contain " FROM " in upper case with
			// spaces; otherwise IndexOf returns -1 and Substring throws. The appended ORDER BY
			// sorts by account number, then purchase date, so the kept part must not carry its own
			// ORDER BY.
			query = new StringBuilder()
				.Append("SELECT a.AnlagegutID, sk.Nummer ")
				.Append(query.Substring(query.IndexOf(" FROM ")))
				.Append(" ORDER BY sk.Nummer ASC, dateKaufdatum ASC")
				.ToString();

			// The reader stays open for the whole loop and is disposed when the loop ends or
			// throws.
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while(reader.Read()) 
				{
					Anlagengut anlagenGut = new Anlagengut(reader.GetInt32("AnlagegutID"));

					// True only when the option is on and at least one Verschrottung entry lies
					// outside von..bis as Between decides; such an asset produces no row at all.
					bool diesesJahrVerschrottet = verschrottungBerücksichtigen && anlagenGut.AbZuschreibungen.Any(
							abzu => abzu.AbZuschrArt == AbZuschreibungsArt.Verschrottung
								&& !abzu.AbZuschrDate.Between(von, bis));

					// The purchase date must lie within von..bis inclusive, so assets bought
					// before von never appear in this ledger.
					if(anlagenGut.DateKaufdatum >= von 
						&& anlagenGut.DateKaufdatum <= bis
						&& !diesesJahrVerschrottet)
					{
						AbschreibungsplanListe abschreibungsPlan = 
							new AbschreibungsplanListe(anlagenGut, bis.Month == 0 ? PeriodenTyp.Jährlich : PeriodenTyp.Monatlich);

						// Each Verkauf or Verschrottung entry overwrites VollabgangDatum in list
						// order, so the last such entry wins; a disposal period found in the walk
						// below replaces it with the first of that month.
						foreach(AbZuschreibungen.AbZuschreibung abzu in anlagenGut.AbZuschreibungen)
						{
							if(abzu.AbZuschrArt == AbZuschreibungsArt.Verkauf
								|| abzu.AbZuschrArt == AbZuschreibungsArt.Verschrottung)
							{
								anlagenGut.VollabgangDatum = abzu.dateAbZuschr;
							}
						}

						// Per-asset accumulators, started fresh for every reader row.
						decimal zugänge					= 0;
						decimal abgänge					= 0;
						decimal zuschreibungen			= 0;
						decimal abschreibung			= 0;
						decimal abschreibungGesamt		= 0;
						decimal buchwert				= 0;
						decimal buchwert_vor			= 0;
						decimal anschaffungskosten		= 0;
						bool vollabgang					= false;

						foreach(AbschreibungsPeriode peroTest in abschreibungsPlan.AbschreibungsPerioden)
						{


							// For von only the year is compared, so every month of von's year
							// counts, while in bis's year only months up to bis.Month are taken.
							if( (peroTest.Jahr >= von.Year) &&
								(peroTest.Jahr <= bis.Year)  )
							{
								if(peroTest.Jahr == bis.Year)
								{
									if(peroTest.Monat <= bis.Month)
									{
										// A period with Verschrottung or Verkauf ends the walk:
										// the cost reverts to the full Anschaffungskosten, the row
										// is marked Vollabgang, and this period's own amounts are
										// not added.
										if(peroTest.Verschrottung > 0 || peroTest.Verkauf > 0)
										{
											anschaffungskosten = anlagenGut.Anschaffungskosten;
											vollabgang = true;
											anlagenGut.VollabgangDatum = new DateTime (peroTest.Jahr, peroTest.Monat, 1);
											//keine weiteren Aktionen. Das Anlagengut war mal da.
											break;
										}

										abgänge += peroTest.Abgänge;
										zugänge += peroTest.Zugänge;
										abschreibung += peroTest.Abschreibungsbetrag;
										// Overwritten by each counted period, so after the walk it
										// holds the cost of the last counted period, or 0 when
										// none fell in the range.
										anschaffungskosten = peroTest.Anschaffungskosten;
									}
								} 
								else
								{
									// Same disposal handling for periods in years before bis's
									// year.
									if(peroTest.Verschrottung > 0 || peroTest.Verkauf > 0)
									{
										anschaffungskosten = anlagenGut.Anschaffungskosten;
										vollabgang = true;
										anlagenGut.VollabgangDatum = new DateTime (peroTest.Jahr, peroTest.Monat, 1);
										//keine weiteren Aktionen. Das Anlagengut war mal da.
										break;
									}
									
									abgänge += peroTest.Abgänge;
									zugänge += peroTest.Zugänge;
									abschreibung += peroTest.Abschreibungsbetrag;
									anschaffungskosten = peroTest.Anschaffungskosten;
								}
							}
						}

						// Second walk, for values at bis. Cumulative depreciation counts every
						// period up to bis's month regardless of von. buchwert follows each
						// period, and the walk stops at the period of bis's year and month, taking
						// its Zuschreibungen.
						foreach(AbschreibungsPeriode Q in abschreibungsPlan.AbschreibungsPerioden)
						{
							if(Q.Jahr < bis.Year)
							{
								abschreibungGesamt += Q.Abschreibungsbetrag;
							}
							else if(Q.Jahr == bis.Year)
							{
								if(Q.Monat <= bis.Month)
								{
									abschreibungGesamt += Q.Abschreibungsbetrag;
								}
							}

							buchwert = Q.Buchwert;

							if(Q.Jahr == bis.Year && Q.Monat == bis.Month)
							{
								zuschreibungen = Q.Zuschreibungen;
								break;
							}

							// Assigned only after the break test, so it ends as the book value of
							// the period directly before bis; when no period matches bis, both
							// book values end at the last period's value and zuschreibungen stays
							// 0.
							buchwert_vor = Q.Buchwert;
						}

						// In the year depreciation begins, the full acquisition cost counts as an
						// addition on top of the summed period Zugänge.
						if(bis.Year == anlagenGut.BeginnAbschreibung.Year)
						{
							zugänge += anlagenGut.Anschaffungskosten;
						}

						bool berücksichtigen = true;

						/* wenn restwert == 0 dann kann abschreibungsplan.buchwert == buchwert_vor sein.
						 * daher wird geprüft, ob das anlagegut im bestimmten zeitraum abgeschrieben wird
						 * - das ergibt sich aus inventarnr & verschrottung bzw. verkauf
						 */
						if(anlagenGut.Restwert == 0)
						{
							/* wert kann schon 0, aber ablaufdatum ist noch nicht fällig!
							 * in diesem Fall wird der Wert trotzdem angezeigt */
							if(anlagenGut.EndeAbschreibung.Year < bis.Year)
							{
								berücksichtigen = false;
							}
						}
						if(anlagenGut.Restwert == 0)
						{
							if(anlagenGut.EndeAbschreibung.Year == bis.Year)
							{
								if(anlagenGut.EndeAbschreibung.Month < bis.Month)
								{
									berücksichtigen = false;
								}
							}
						}

						// Both dates are cut to the first of their month, so a disposal on any day
						// up to bis's month counts; the row then shows book value 0 and
						// Vollabgang.
						DateTime VollabgangsMonat = (anlagenGut.VollabgangDatum != null
							? NormMonat(anlagenGut.VollabgangDatum.Date)
							: DateTime.MaxValue);
						if(VollabgangsMonat <= NormMonat(bis))
						{
							buchwert = 0;
							vollabgang = true;
						}


						// When the asset is excluded, its accumulated values are simply discarded
						// and the reader moves to the next asset.
						if(berücksichtigen)
						{
							DataRow neuZeile = tabelle.NewRow();

							neuZeile[spalteInventarnummer]			= anlagenGut.InventarNr;
							neuZeile[spalteBezeichnung]				= anlagenGut.Bezeichnung;
							// The Anschaffungsdatum column carries the depreciation start date,
							// not the DateKaufdatum used for the range filter above.
							neuZeile[spalteAnschaffungsdatum]		= anlagenGut.BeginnAbschreibung;
							neuZeile[spalteAnschaffungskosten]		= anschaffungskosten;
							neuZeile[spalteLaufzeit]				= anlagenGut.Nutzungsdauer;
							// Rate and method are both looked up for bis's year, not for von's
							// year.
							neuZeile[spalteAfaSatz]					= anlagenGut.GetAfaSatz(bis.Year);
							neuZeile[spalteZugänge]					= zugänge;
							neuZeile[spalteAbgänge]					= abgänge;
							neuZeile[spalteVollabgang]				= vollabgang;
							neuZeile[spalteZuschreibungen]			= zuschreibungen;
							neuZeile[spalteAbschreibungen]			= abschreibungGesamt;
							neuZeile[spalteAbschreibungPeriode]		= abschreibung;
							neuZeile[spalteBuchWert]				= buchwert;
							neuZeile[spalteBuchWertAlt]				= buchwert_vor;
							neuZeile[spalteKonto]					= reader.GetNullsafeInt("Nummer");
							// Kategorie shows the parent category's name and Unterkategorie the
							// asset's own category name.
							neuZeile[spalteKategorie]				= anlagenGut.Kategorie.GetParent().KategorieName;
							neuZeile[spalteUnterKategorie]			= anlagenGut.Kategorie.KategorieName;

							string methodenName = "";

							// IDs 0, 1, 2, 4 and 5 get the translation of their label text; ID 3
							// and any ID not listed leave the label empty.
							switch(anlagenGut.GetAbschreibungsMethode(bis.Year).ID)
							{
								case 0:
									methodenName = Sprachtools.Translate("linear"); break;
								case 1:
									methodenName = Sprachtools.Translate("degressiv"); break;
								case 2:
									methodenName = Sprachtools.Translate("nach Leist."); break;
								case 3:
									methodenName = ""; break;
								case 4:
									methodenName = Sprachtools.Translate("GWG sofort"); break;
								case 5:
									methodenName = Sprachtools.Translate("GWG-Pool"); break;
							}

							neuZeile[spalteAfaArt] = methodenName;


							tabelle.Rows.Add(neuZeile);
						}
					}
				}
			}
			ArrayList	parameterliste = new ArrayList();


			// Caption: translated "bis", a space, the month padded to two digits and a dot, then
			// the year; for month 6 the text reads bis 06. followed by the year.
			parameterliste.Add(new FormParam("Periode", 
				(bis.Month==0 
						? "" 
						: Sprachtools.Translate("bis") + " " + bis.Month.ToString("00") + ".")
					+ bis.Year.ToString() 
				)
			);
			// The client's Firma1 is passed as the header's client name.
			parameterliste.Add(new FormParam("Mandant", User.Current.Mandant.Firma1));

			parameterliste.Add(new FormParam("iso_sprache", User.Current.Sprache.ISO639_2B));

			PreviewForm frm = new PreviewForm
            {
                DataSet = datenset,
                DatenbankAnmeldung = true,
                KomplettesDataSet = true
            };
            
            // The other Anlagespiegel overload and AnlageJahresSpiegel load this same form and
            // sub-form, but the overload taking jahr and monat builds its table without the
            // Vollabgang column.
            frm.Laden(ModulNummer.Rechnungswesen, Formular.Maske.Anlagenspiegel,
				Formular.SubMaske.AnlagenSpiegel, 0, null, -1, parameterliste);

            MdiHelper.AddChild(frm);
		}


		/// <summary>
		/// Point-in-time ledger for jahr and monat. Every asset returned by the query gets a row,
		/// with no date filter and no disposal handling. Period values come from the single period
		/// matching jahr and monat, and cumulative depreciation from all periods up to it.
		/// </summary>
		public static void Anlagespiegel(int jahr, int monat, string query) 
		{
			DataSet datenset = new DataSet("Anlagespiegel");

			#region Tabellen erstellen
			DataTable tabelle = new DataTable("Anlagespiegel");
			
			DataColumn spalteInventarnummer			= tabelle.Columns.Add("Inventarnummer", typeof(string));
			DataColumn spalteBezeichnung			= tabelle.Columns.Add("Bezeichnung", typeof(string));
			DataColumn spalteAnschaffungsdatum		= tabelle.Columns.Add("Anschaffungsdatum", typeof(DateTime));
			DataColumn spalteAnschaffungskosten		= tabelle.Columns.Add("Anschaffungskosten", typeof(decimal));
			DataColumn spalteLaufzeit				= tabelle.Columns.Add("Laufzeit", typeof(int));
			DataColumn spalteAfaSatz				= tabelle.Columns.Add("AfaSatz", typeof(decimal));
			DataColumn spalteAfaArt					= tabelle.Columns.Add("AfaArt", typeof(string));
			DataColumn spalteZugänge				= tabelle.Columns.Add("Zugänge", typeof(decimal));
			DataColumn spalteAbgänge				= tabelle.Columns.Add("Abgänge", typeof(decimal));
			DataColumn spalteZuschreibungen			= tabelle.Columns.Add("Zuschreibungen", typeof(decimal));
			DataColumn spalteAbschreibungen			= tabelle.Columns.Add("Abschreibungen", typeof(decimal));
			DataColumn spalteBuchWertAlt			= tabelle.Columns.Add("RestbuchwertVorperiode", typeof(decimal));	// Buchwert der Vorperiode
			DataColumn spalteBuchWert				= tabelle.Columns.Add("Restbuchwert", typeof(decimal));				// Buchwert der Keyperiode
			DataColumn spalteAbschreibungPeriode	= tabelle.Columns.Add("AbschreibungenPeriode", typeof(decimal));
			DataColumn spalteKonto					= tabelle.Columns.Add("Anlagekonto", typeof(int));
			DataColumn spalteKategorie				= tabelle.Columns.Add("Kategorie", typeof(string));
			DataColumn spalteUnterKategorie			= tabelle.Columns.Add("Unterkategorie", typeof(string));
			#endregion
			datenset.Tables.Add(tabelle);

			// Unlike the other overload, this one searches for lowercase " from " and selects an
			// unaliased anlagegutID; the same IndexOf and Substring precondition applies, and the
			// kept part must still define sk.
			query = new StringBuilder()
				.Append("SELECT anlagegutID, sk.Nummer ")
				.Append(query.Substring(query.IndexOf(" from ")))
				.Append(" ORDER BY sk.Nummer ASC, dateKaufdatum ASC")
				.ToString();

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while(reader.Read()) 
				{
					Anlagengut anlagenGut = new Anlagengut(reader.GetInt32("anlagegutID"));

					// A monat of 0 chooses yearly periods; any other value chooses monthly ones.
					AbschreibungsplanListe abschreibungsPlan = new AbschreibungsplanListe(anlagenGut, monat == 0 ? PeriodenTyp.Jährlich : PeriodenTyp.Monatlich);

					decimal zugänge		= 0;
					decimal abgänge		= 0;
					decimal abschreibungGesamt		= 0;	// alte Buchung bis anzuzeigende Periode
					decimal buchwert_vor   = 0;	// Buchung der Vorperiode
					decimal zuschreibungen	= 0;
					decimal abschreibung	= 0;	// Abschreibung/Zuschreibung des Buchungsmonats
					decimal buchwert	 = 0;	// Buchwert der Buchungsperiode

					// Depreciation is summed up to and including jahr and monat. At the matching
					// period, that period's Zugänge, Abgänge, depreciation and Zuschreibungen are
					// taken and the walk stops, so buchwert is that period's value and
					// buchwert_vor the one before it. Without a match all four amounts stay 0 and
					// both book values end at the last period's value.
					foreach(AbschreibungsPeriode peroTest in abschreibungsPlan.AbschreibungsPerioden)
					{
						if(peroTest.Jahr < jahr || 
							(peroTest.Jahr == jahr && peroTest.Monat <= monat)) 
						{
							abschreibungGesamt += peroTest.Abschreibungsbetrag;
						}

						buchwert   = peroTest.Buchwert;

						if(peroTest.Jahr == jahr && peroTest.Monat == monat) 
						{
							zugänge		   = peroTest.Zugänge;
							abgänge		   = peroTest.Abgänge;
							abschreibung   = peroTest.Abschreibungsbetrag;
							zuschreibungen = peroTest.Zuschreibungen;
							break;
						}

						buchwert_vor = peroTest.Buchwert;

					}

					DataRow row = tabelle.NewRow();

					row[spalteInventarnummer]			= anlagenGut.InventarNr;
					row[spalteBezeichnung]				= anlagenGut.Bezeichnung;
					row[spalteAnschaffungsdatum]		= anlagenGut.BeginnAbschreibung;
					// Shows the asset's full acquisition cost rather than a period value.
					row[spalteAnschaffungskosten]		= anlagenGut.Anschaffungskosten;
					row[spalteLaufzeit]					= anlagenGut.Nutzungsdauer;
					row[spalteAfaSatz]					= anlagenGut.GetAfaSatz(jahr);
					row[spalteZugänge]					= zugänge;
					row[spalteAbgänge]					= abgänge;
					row[spalteZuschreibungen]			= zuschreibungen;
					row[spalteAbschreibungen]			= abschreibungGesamt;
					row[spalteAbschreibungPeriode]		= abschreibung;
					row[spalteBuchWert]					= buchwert;
					row[spalteBuchWertAlt]				= buchwert_vor;
					row[spalteKonto]					= reader.GetNullsafeInt("Nummer");
					row[spalteKategorie]				= anlagenGut.Kategorie.GetParent().KategorieName;
					row[spalteUnterKategorie]			= anlagenGut.Kategorie.KategorieName;

					string methodenName = "";
					// Same ID-to-label mapping as in the other ledger methods, evaluated for jahr.
					switch(anlagenGut.GetAbschreibungsMethode(jahr).ID)
					{
						case 0:
							methodenName = Sprachtools.Translate("linear"); break;
						case 1:
							methodenName = Sprachtools.Translate("degressiv"); break;
						case 2:
							methodenName = Sprachtools.Translate("nach Leist."); break;
						case 3:
							methodenName = ""; break;
						case 4:
							methodenName = Sprachtools.Translate("GWG sofort"); break;
						case 5:
							methodenName = Sprachtools.Translate("GWG-Pool"); break;
					}

					row[spalteAfaArt] = methodenName;


					tabelle.Rows.Add(row);
				}
			}

			ArrayList	parameterliste = new ArrayList();

			// Caption with an untranslated "bis ": monat 0 gives just the year, and monat 6 gives
			// bis 06. followed by the year.
			parameterliste.Add(new FormParam("Periode", ((monat == 0 ? "" : "bis " + monat.ToString("00") + ".") + jahr.ToString())));
			parameterliste.Add(new FormParam("Mandant", User.Current.Mandant.Firma1));


			parameterliste.Add(new FormParam("iso_sprache", User.Current.Sprache.ISO639_2B));

			PreviewForm vorschau = new PreviewForm
            {
                DataSet = datenset,
                DatenbankAnmeldung = true,
                KomplettesDataSet = true
            };


			vorschau.Laden(ModulNummer.Rechnungswesen, Formular.Maske.Anlagenspiegel,
				Formular.SubMaske.AnlagenSpiegel, 0, null, -1, parameterliste);

            MdiHelper.AddChild(vorschau);
		}

        /// <summary>
        /// Ledger for any von..bis range over all assets. It computes the book value before von,
        /// depreciation within the range including unscheduled and special write-downs, additions
        /// and disposals within the range, and cumulative depreciation and book value at bis.
        /// Assets without movement or relevance to the range are skipped, unless
        /// alleAnlagegüterAnzeigen is set; then every asset whose depreciation started by bis's
        /// month is shown.
        /// </summary>
        public static void AnlageJahresSpiegel(DateTime von, DateTime bis, string query, 
                                               bool alleAnlagegüterAnzeigen)
        {
          // Month starts of von and bis, so that later comparisons go by month and ignore day and
          // time.
          DateTime normVon = NormMonat(von);
          DateTime normBis = NormMonat(bis);   

          DataSet datenset = new DataSet("Anlagespiegel");
          #region Tabellen erstellen
          DataTable tabelle = new DataTable("Anlagespiegel");

          DataColumn spalteInventarnummer         = tabelle.Columns.Add("Inventarnummer", typeof(string));
          DataColumn spalteBezeichnung            = tabelle.Columns.Add("Bezeichnung", typeof(string));
          DataColumn spalteAnschaffungsdatum      = tabelle.Columns.Add("Anschaffungsdatum", typeof(DateTime));
          DataColumn spalteAnschaffungskosten     = tabelle.Columns.Add("Anschaffungskosten", typeof(decimal));
          DataColumn spalteLaufzeit               = tabelle.Columns.Add("Laufzeit", typeof(int));
          DataColumn spalteAfaSatz                = tabelle.Columns.Add("AfaSatz", typeof(decimal));
          DataColumn spalteAfaArt                 = tabelle.Columns.Add("AfaArt", typeof(string));
          DataColumn spalteZugänge                = tabelle.Columns.Add("Zugänge", typeof(decimal));
          DataColumn spalteAbgänge                = tabelle.Columns.Add("Abgänge", typeof(decimal));
          DataColumn spalteVollabgang             = tabelle.Columns.Add("Vollabgang", typeof(bool));
          DataColumn spalteZuschreibungen         = tabelle.Columns.Add("Zuschreibungen", typeof(decimal));
          DataColumn spalteAbschreibungen         = tabelle.Columns.Add("Abschreibungen", typeof(decimal));
          DataColumn spalteBuchWertAlt            = tabelle.Columns.Add("RestbuchwertVorperiode", typeof(decimal));  // Buchwert der Vorperiode
          DataColumn spalteBuchWert               = tabelle.Columns.Add("Restbuchwert", typeof(decimal));            // Buchwert der Keyperiode
          DataColumn spalteAbschreibungPeriode    = tabelle.Columns.Add("AbschreibungenPeriode", typeof(decimal));
          DataColumn spalteKonto                  = tabelle.Columns.Add("Anlagekonto", typeof(int));
          DataColumn spalteKategorie              = tabelle.Columns.Add("Kategorie", typeof(string));
          DataColumn spalteUnterKategorie         = tabelle.Columns.Add("Unterkategorie", typeof(string));
          #endregion
          datenset.Tables.Add(tabelle);

          // Fixed statement over all assets; the LEFT JOINs keep assets without a category or
          // account, whose Nummer is then null and is read through GetNullsafeInt. Rows are
          // ordered by account number, then by purchase date.
          query =
            "SELECT a.anlagegutID, sk.Nummer " +
            "FROM anlagegut a " +
            "LEFT JOIN anlagenkategorien k ON a.KategorieID = k.KategorieID " +
            "LEFT JOIN sachkonto sk ON k.AnlageKontoID = sk.SachkontoID " +
            "ORDER BY sk.Nummer ASC, dateKaufdatum ASC";

          using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
          {
            while (reader.Read())
            {
              Anlagengut anlagenGut = new Anlagengut(reader.GetInt32("anlagegutID"));

              AbschreibungsplanListe abschreibungsPlan =
                new AbschreibungsplanListe(
                  anlagenGut, bis.Month == 0 ? PeriodenTyp.Jährlich : PeriodenTyp.Monatlich);


              // The last Verkauf or Verschrottung entry in list order sets VollabgangDatum; a
              // disposal period found in the second walk replaces it with the first of that month.
              foreach (AbZuschreibungen.AbZuschreibung abzu in anlagenGut.AbZuschreibungen)
              {
                if (abzu.AbZuschrArt == AbZuschreibungsArt.Verkauf
                  || abzu.AbZuschrArt == AbZuschreibungsArt.Verschrottung)
                {
                  anlagenGut.VollabgangDatum = abzu.dateAbZuschr;
                }
              }
              decimal zugänge               = 0;
              decimal abgänge               = 0;
              decimal zuschreibungen        = 0;
              decimal abschreibung          = 0;
              decimal abschreibungGesamt    = 0;
              decimal buchwert              = 0;
              decimal buchwert_vor          = 0;
              decimal anschaffungskosten    = 0;
              bool vollabgang               = false;

              foreach (AbschreibungsPeriode peroTest in abschreibungsPlan.AbschreibungsPerioden)
              {
                // Takes the book value of the month just before von: December of the previous year
                // when von is in January, otherwise the month before von in von's year.
                if (von.Month == 1 && peroTest.Jahr == von.Year - 1 && peroTest.Monat == 12)
                {
                  buchwert_vor = peroTest.Buchwert;
                }
                else if (von.Month > 1 && peroTest.Jahr == von.Year && peroTest.Monat == von.Month - 1)
                {
                  buchwert_vor = peroTest.Buchwert;
                }
                else if (von.Year > anlagenGut.EndeAbschreibung.Year && anlagenGut.Restwert > 0)
                {
                  buchwert_vor = abschreibungsPlan.AbschreibungsPerioden[abschreibungsPlan.AbschreibungsPerioden.GetLength(0) - 1].Buchwert;
                }

                // A one-month range assigns that month's regular, unscheduled and special
                // write-downs and then skips the range branch below, so they are not added a
                // second time.
                if (von.Year == bis.Year && von.Month == bis.Month &&
                    peroTest.Jahr == von.Year && peroTest.Monat == von.Month)
                {
                  abschreibung = peroTest.Abschreibungsbetrag
                                  + peroTest.AußerplanmäßgigeAbschreibungen
                                  + peroTest.Sonderabschreibungen;
                  
                  continue;
                }

                // For ranges spanning different years, the sum runs from von.Month in von's year,
                // through all months of the years in between, up to bis.Month in bis's year, each
                // time adding regular, unscheduled and special amounts.
                if (peroTest.Jahr >= von.Year &&
                    peroTest.Jahr <= bis.Year)
                {
                  if (peroTest.Jahr == bis.Year)
                  {
                    if (peroTest.Monat <= bis.Month)
                    {
                      abschreibung += peroTest.Abschreibungsbetrag
                                      + peroTest.AußerplanmäßgigeAbschreibungen
                                      + peroTest.Sonderabschreibungen;
                    }
                  }
                  else if (peroTest.Jahr == von.Year)
                  {
                    if (peroTest.Monat >= von.Month)
                    {
                      abschreibung += peroTest.Abschreibungsbetrag
                                      + peroTest.AußerplanmäßgigeAbschreibungen
                                      + peroTest.Sonderabschreibungen;
                    }
                  }
                  else
                  {
                    abschreibung += peroTest.Abschreibungsbetrag
                                    + peroTest.AußerplanmäßgigeAbschreibungen
                                    + peroTest.Sonderabschreibungen;
                  }
                }              
              }

              // Second walk for additions, disposals and acquisition cost. In a one-month range
              // only that month counts. Across different years, von's year counts from von.Month
              // and bis's year up to bis.Month. Within one year, only months between the two
              // bounds count. A disposal period ends the walk with the full cost and Vollabgang
              // set.
              foreach (AbschreibungsPeriode peroTest in abschreibungsPlan.AbschreibungsPerioden)
              {
                if (von.Year == bis.Year
                    && von.Month == bis.Month && peroTest.Jahr == von.Year 
                    && peroTest.Monat == von.Month)
                {
                  if (peroTest.Verschrottung > 0 || peroTest.Verkauf > 0)
                  {
                    anschaffungskosten = anlagenGut.Anschaffungskosten;
                    vollabgang = true;
                    anlagenGut.VollabgangDatum = new DateTime(peroTest.Jahr, peroTest.Monat, 1);
                    //keine weiteren Aktionen. Das Anlagengut war mal da.
                    break;
                  }

                  abgänge += peroTest.Abgänge;
                  zugänge += peroTest.Zugänge;
                  anschaffungskosten = peroTest.Anschaffungskosten;
                }
                else if (peroTest.Jahr >= von.Year &&
                         peroTest.Jahr <= bis.Year)
                {
                  if (peroTest.Jahr == bis.Year && bis.Year != von.Year)
                  {
                    if (peroTest.Monat <= bis.Month)
                    {
                      if (peroTest.Verschrottung > 0 || peroTest.Verkauf > 0)
                      {
                        anschaffungskosten = anlagenGut.Anschaffungskosten;
                        vollabgang = true;
                        anlagenGut.VollabgangDatum = new DateTime(peroTest.Jahr, peroTest.Monat, 1);
                        //keine weiteren Aktionen. Das Anlagengut war mal da.
                        break;
                      }

                      abgänge += peroTest.Abgänge;
                      zugänge += peroTest.Zugänge;
                      anschaffungskosten = peroTest.Anschaffungskosten;
                    }
                  }
                  else if (peroTest.Jahr == von.Year && von.Year != bis.Year)
                  {
                    if (peroTest.Monat >= von.Month)
                    {
                      if (peroTest.Verschrottung > 0 || peroTest.Verkauf > 0)
                      {
                        anschaffungskosten = anlagenGut.Anschaffungskosten;
                        vollabgang = true;
                        anlagenGut.VollabgangDatum = new DateTime(peroTest.Jahr, peroTest.Monat, 1);
                        //keine weiteren Aktionen. Das Anlagengut war mal da.
                        break;
                      }

                      abgänge += peroTest.Abgänge;
                      zugänge += peroTest.Zugänge;
                      anschaffungskosten = peroTest.Anschaffungskosten;
                    }
                  }
                  else if (peroTest.Jahr == von.Year && von.Year == bis.Year
                          && peroTest.Monat >= von.Month && peroTest.Monat <= bis.Month)
                  {
                    if (peroTest.Verschrottung > 0 || peroTest.Verkauf > 0)
                    {
                      anschaffungskosten = anlagenGut.Anschaffungskosten;
                      vollabgang = true;
                      anlagenGut.VollabgangDatum = new DateTime(peroTest.Jahr, peroTest.Monat, 1);
                      //keine weiteren Aktionen. Das Anlagengut war mal da.
                      break;
                    }

                    abgänge += peroTest.Abgänge;
                    zugänge += peroTest.Zugänge;
                    anschaffungskosten = peroTest.Anschaffungskosten;
                  }
                }
                else if (peroTest.Jahr < von.Year && peroTest.Jahr < bis.Year)
                {
                  anschaffungskosten = peroTest.Anschaffungskosten;
                }
              }

              // Third walk: cumulative depreciation counts every period whose month start is at
              // most normBis, and the walk stops at bis's period, taking its Zuschreibungen.
              foreach (AbschreibungsPeriode Q in abschreibungsPlan.AbschreibungsPerioden)
              {
                DateTime test = new DateTime(Q.Jahr, Q.Monat, 1);
                
                if (test <= normBis)
                {
                  abschreibungGesamt += Q.Abschreibungsbetrag;
                }

                buchwert = Q.Buchwert;

                if (Q.Jahr == bis.Year && Q.Monat == bis.Month)
                {
                  zuschreibungen = Q.Zuschreibungen;
                  break;
                }

                // Each period before the bis period overwrites buchwert_vor, so after a match it
                // holds the book value of the period directly before bis.
                buchwert_vor = Q.Buchwert;
              }

              // In the year depreciation begins, the full cost counts as an addition once bis has
              // reached the start month.
              if (bis.Year == anlagenGut.BeginnAbschreibung.Year
                 && bis.Month >= anlagenGut.BeginnAbschreibung.Date.Month)
              {
                zugänge += anlagenGut.Anschaffungskosten;
              }

              DateTime normAbschrStart = NormMonat(anlagenGut.BeginnAbschreibung);
              DateTime normAbschrEnde = NormMonat(anlagenGut.EndeAbschreibung);
              DateTime vollabgangsMonat = (anlagenGut.VollabgangDatum != null
                    ? NormMonat(anlagenGut.VollabgangDatum.Date)
                    : DateTime.MaxValue);

              // A disposal in or before bis's month sets the book value to 0 and marks the row as
              // Vollabgang.
              if (vollabgangsMonat <= normBis)
              {
                buchwert = 0;
                vollabgang = true;
              }

              // Skips the asset only when alleAnlagegüterAnzeigen is false and all of these hold:
              // no additions and no disposals; depreciation neither starts within von's to bis's
              // years nor runs from von's year or earlier to bis's year or later; and the asset
              // neither started by bis with a book value above 0 nor was disposed between normVon
              // and normBis.
              if (zugänge <= 0 && abgänge <= 0 && !alleAnlagegüterAnzeigen
                   && !((anlagenGut.BeginnAbschreibung.Date.Year >= von.Year
                         && anlagenGut.BeginnAbschreibung.Date.Year <= bis.Year)
                         || (anlagenGut.BeginnAbschreibung.Date.Year <= von.Year
                             && anlagenGut.EndeAbschreibung.Year >= bis.Year))
                   && !(normAbschrStart <= normBis && buchwert > 0 || (vollabgangsMonat >= normVon && vollabgangsMonat <= normBis))
                )
              {
                continue;
              }

              bool zeileAnzeigen = false;

              // With alleAnlagegüterAnzeigen the skip test never applies; instead, a row is shown
              // only once the depreciation start month is at or before bis's month.
              if (alleAnlagegüterAnzeigen)
              {
                if (normAbschrStart <= normBis)
                {
                  zeileAnzeigen = true;
                }
              }
              else
              {
                zeileAnzeigen = true;
              }

              if (zeileAnzeigen)
              {
                DataRow neuZeile = tabelle.NewRow();

                neuZeile[spalteInventarnummer] = anlagenGut.InventarNr;
                neuZeile[spalteBezeichnung] = anlagenGut.Bezeichnung;
                neuZeile[spalteAnschaffungsdatum] = anlagenGut.BeginnAbschreibung;
                neuZeile[spalteAnschaffungskosten] = anschaffungskosten;
                neuZeile[spalteLaufzeit] = anlagenGut.Nutzungsdauer;
                neuZeile[spalteAfaSatz] = anlagenGut.GetAfaSatz(bis.Year);
                neuZeile[spalteZugänge] = zugänge;
                neuZeile[spalteAbgänge] = abgänge;
                neuZeile[spalteVollabgang] = vollabgang;
                neuZeile[spalteZuschreibungen] = zuschreibungen;
                neuZeile[spalteAbschreibungen] = abschreibungGesamt;
                // AbschreibungenPeriode holds the range sum including unscheduled and special
                // write-downs, while Abschreibungen holds only the regular amounts cumulated up to
                // bis.
                neuZeile[spalteAbschreibungPeriode] = abschreibung;
                neuZeile[spalteBuchWert] = buchwert;
                neuZeile[spalteBuchWertAlt] = buchwert_vor;
                neuZeile[spalteKonto] = reader.GetNullsafeInt("Nummer");
                neuZeile[spalteKategorie] = anlagenGut.Kategorie.GetParent().KategorieName;
                neuZeile[spalteUnterKategorie] = anlagenGut.Kategorie.KategorieName;

                string methodenName = "";

                // Same ID-to-label mapping as in the other ledger methods, evaluated for bis's
                // year.
                switch (anlagenGut.GetAbschreibungsMethode(bis.Year).ID)
                {
                  case 0:
                    methodenName = Sprachtools.Translate("linear"); break;
                  case 1:
                    methodenName = Sprachtools.Translate("degressiv"); break;
                  case 2:
                    methodenName = Sprachtools.Translate("nach Leist."); break;
                  case 3:
                    methodenName = ""; break;
                  case 4:
                    methodenName = Sprachtools.Translate("GWG sofort"); break;
                  case 5:
                    methodenName = Sprachtools.Translate("GWG-Pool"); break;
                }

                neuZeile[spalteAfaArt] = methodenName;

                tabelle.Rows.Add(neuZeile);
              }
            }
          }

          ArrayList parameterliste = new ArrayList();

          // Caption of translated "von" and "bis" with both dates in the current culture's short
          // date format.
          parameterliste.Add(new FormParam("Periode",
            Sprachtools.Translate("von") + " " + von.Date.ToShortDateString() + " " +
            Sprachtools.Translate("bis") + " " + bis.Date.ToShortDateString()
            ));
          parameterliste.Add(new FormParam("Mandant", User.Current.Mandant.Firma1));

          parameterliste.Add(new FormParam("iso_sprache", User.Current.Sprache.ISO639_2B));

          PreviewForm vorschau = new PreviewForm
          {
              DataSet = datenset,
              DatenbankAnmeldung = true,
              KomplettesDataSet = true
          };

          vorschau.Laden(ModulNummer.Rechnungswesen, Formular.Maske.Anlagenspiegel,
                         Formular.SubMaske.AnlagenSpiegel, 0, null, -1, parameterliste);

          MdiHelper.AddChild(vorschau);
        }

        /// <summary>
        /// Returns midnight on the first day of DT's month, so any day of a month maps to its 1st
        /// and comparisons between results go by month only.
        /// </summary>
        public static DateTime NormMonat(DateTime DT)
        {
            return new DateTime(DT.Year, DT.Month, 1);
        }
	}
}
