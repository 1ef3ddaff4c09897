/*
 * Builds the asset additions report for a date range and opens it in a print preview. For every
 * asset row, ordered by asset account number and then purchase date, it loads the depreciation
 * schedule and makes three passes over its periods. The first pass finds the prior book value and
 * the depreciation within the range. The second finds additions, disposals and acquisition cost,
 * and the third finds cumulative depreciation, book value and write-ups at the end date.
 * Qualifying assets become rows of an in-memory table, which is handed with header parameters to a
 * preview form shown as an MDI child.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;


using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.Abschreibungsplan;
using System.Windows.Forms;


namespace AnlagenBuchhaltung.Berichte
{
	/// <summary>
	/// Holds no state; the report comes entirely from the static Zugänge method.
	/// </summary>
	public class ZugängeDruck
	{
		public ZugängeDruck()
		{
		}

		/// <summary>
		/// Zugänge im Zeitraum zeigen
		/// </summary>
		public static void Zugänge(DateTime von, DateTime bis, string query, bool nurNeuzugänge)
		{
			// zuerst Data-Source erzeugen
			DataSet dsAnlagen = new DataSet("Anlagespiegel");
			// Filled with one row per qualifying asset below; amounts are decimal, while useful
			// life and account number are integers.
			DataTable dtAnlagen = new DataTable("Anlagespiegel");
			DataColumn dcInventarnummer = dtAnlagen.Columns.Add("Inventarnummer", System.Type.GetType("System.String"));
			DataColumn dcBezeichnung = dtAnlagen.Columns.Add("Bezeichnung", System.Type.GetType("System.String"));
			DataColumn dcAnschaffungsdatum = dtAnlagen.Columns.Add("Anschaffungsdatum", System.Type.GetType("System.DateTime"));
			DataColumn dcAnschaffungskosten = dtAnlagen.Columns.Add("Anschaffungskosten", System.Type.GetType("System.Decimal"));
			DataColumn dcLaufzeit = dtAnlagen.Columns.Add("Laufzeit", System.Type.GetType("System.Int32"));
			DataColumn dcAfaSatz = dtAnlagen.Columns.Add("AfaSatz", System.Type.GetType("System.Decimal"));
			DataColumn dcAfaArt = dtAnlagen.Columns.Add("AfaArt", System.Type.GetType("System.String"));
			DataColumn dcZugänge = dtAnlagen.Columns.Add("Zugänge", System.Type.GetType("System.Decimal"));
			DataColumn dcAbgänge = dtAnlagen.Columns.Add("Abgänge", System.Type.GetType("System.Decimal"));
			DataColumn dcZuschreibungen = dtAnlagen.Columns.Add("Zuschreibungen", System.Type.GetType("System.Decimal"));
			DataColumn dcAbschreibungen = dtAnlagen.Columns.Add("Abschreibungen", System.Type.GetType("System.Decimal"));
			DataColumn dcRestwertVorperiode = dtAnlagen.Columns.Add("RestbuchwertVorperiode", System.Type.GetType("System.Decimal"));
			DataColumn dcRestwert = dtAnlagen.Columns.Add("Restbuchwert", System.Type.GetType("System.Decimal"));
			DataColumn dcAbschreibungenPeriode = dtAnlagen.Columns.Add("AbschreibungenPeriode", System.Type.GetType("System.Decimal"));
			DataColumn dcAnlagekonto = dtAnlagen.Columns.Add("Anlagekonto", System.Type.GetType("System.Int32"));
			DataColumn dcKategorie = dtAnlagen.Columns.Add("Kategorie", System.Type.GetType("System.String"));
			DataColumn dcUnterkategorie = dtAnlagen.Columns.Add("Unterkategorie", System.Type.GetType("System.String"));

			dsAnlagen.Tables.Add(dtAnlagen);

			// Selects all assets with no date filter, because the range check happens per asset
			// further down. The LEFT JOINs keep assets without a category or account, whose Nummer
			// is then null.
			query = new StringBuilder()
				.Append("SELECT a.anlagegutID, sk.Nummer ")
				.Append("FROM anlagegut a ")
				.Append("LEFT JOIN anlagenkategorien k ON a.KategorieID = k.KategorieID ")
				.Append("LEFT JOIN sachkonto sk ON k.AnlageKontoID = sk.SachkontoID ")
				.Append("ORDER BY sk.Nummer ASC, dateKaufdatum ASC")
				.ToString();

			// The reader stays open while each asset and its schedule are loaded inside the loop,
			// and is disposed when the using block ends.
			using (IDataReaderEx dtrAnlagen = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (dtrAnlagen.Read())
				{
					Anlagengut aug = new Anlagengut(dtrAnlagen.GetInt32("anlagegutID"));
					AbschreibungsplanListe apl = new AbschreibungsplanListe(aug, 
							bis.Month == 0 ? PeriodenTyp.Jährlich : PeriodenTyp.Monatlich);

					/* für jedes Anlagengut in der Abfrage folgendes
						 * wenn abgänge oder zugänge im zeitraum dann zeilen bauen
						 * 
						 */
					decimal abgänge = 0M, zugänge = 0M, zuschreibung = 0M, restvorperiode = 0M;
					// The si-prefixed values describe the state at the end date, the others
					// describe movements within the range.
					decimal siAbschreibung = 0M, siRestwert = 0M, abschreibungPeriode = 0M, siAnschaffungskosten = 0M;

					foreach (AbschreibungsPeriode ap in apl.AbschreibungsPerioden)
					{
						// Book value carried into the range comes from the period just before von,
						// which for a January start is December of the prior year. For example,
						// von 2021-01 reads 2020-12 and von 2021-05 reads 2021-04.
						if (von.Month == 1 && ap.Jahr == (von.Year-1) && ap.Monat == 12)
						{
							restvorperiode = ap.Buchwert;
						}
						else
						{
							if (von.Month > 1 && ap.Jahr == von.Year && ap.Monat == (von.Month - 1))
							{
								restvorperiode = ap.Buchwert;
							}
							else if (von.Year > aug.EndeAbschreibung.Year && aug.Restwert > 0M)
							{
								// If the range starts after the year depreciation ends and a
								// residual value remains, this takes the last schedule entry's
								// book value. It is reassigned on every period that is not the one
								// before von.
								restvorperiode = apl.AbschreibungsPerioden[apl.AbschreibungsPerioden.GetLength(0) - 1].Buchwert;
							}
						}
						// Range depreciation sums planned, unplanned and special depreciation. A
						// single-month range assigns that month directly. Otherwise, von 2020-11
						// to bis 2021-02 sums 2020-11, 2020-12, 2021-01 and 2021-02, plus every
						// month of any year in between.
						if ((von.Year == bis.Year && von.Month == bis.Month) && 
							(ap.Jahr == von.Year && ap.Monat == von.Month))
						{
							abschreibungPeriode = 
								ap.Abschreibungsbetrag+
								ap.AußerplanmäßgigeAbschreibungen+
								ap.Sonderabschreibungen;
						}
						else if (ap.Jahr >= von.Year && ap.Jahr <= bis.Year)
						{
							if (ap.Jahr == bis.Year)
							{
								// When von and bis share a year, this branch also enforces the
								// lower month bound.
								if (ap.Monat <= bis.Month && (ap.Jahr != von.Year || ap.Monat >= von.Month))
								{
									abschreibungPeriode +=
										ap.Abschreibungsbetrag+
										ap.AußerplanmäßgigeAbschreibungen+
										ap.Sonderabschreibungen;
								}
							}
							else if (ap.Jahr == von.Year)
							{
								if (ap.Monat >= von.Month)
								{
									abschreibungPeriode +=
										ap.Abschreibungsbetrag+
										ap.AußerplanmäßgigeAbschreibungen+
										ap.Sonderabschreibungen;
								}
							} 
							else
							{
								abschreibungPeriode +=
									ap.Abschreibungsbetrag+
									ap.AußerplanmäßgigeAbschreibungen+
									ap.Sonderabschreibungen;
							}
						}
					}

					// Second pass, using the same year and month range checks as the first.
					foreach (AbschreibungsPeriode ap in apl.AbschreibungsPerioden)
					{ 
						if ((von.Year == bis.Year && von.Month == bis.Month) && 
							(ap.Jahr == von.Year && ap.Monat == von.Month))
						{
							// A scrapping or sale in the range counts the asset's full acquisition
							// cost as disposal, replacing any partial disposals summed so far. It
							// then stops the pass, so later periods add nothing while additions
							// already summed are kept.
							if (ap.Verschrottung > 0M )
							{
								abgänge = aug.Anschaffungskosten;
								break;
							}
							else if (ap.Verkauf > 0M )
							{
								abgänge = aug.Anschaffungskosten;
								break;
							}
							else
							{
								abgänge += ap.Abgänge;
								zugänge += ap.Zugänge;
								// Acquisition cost ends as the value of the last in-range period
								// visited.
								siAnschaffungskosten = ap.Anschaffungskosten;
							}
						}
						else if (ap.Jahr >= von.Year && ap.Jahr <= bis.Year)
						{
							if (ap.Jahr == bis.Year && bis.Year != von.Year)
							{
								if (ap.Monat <= bis.Month)
								{
									if (ap.Verschrottung > 0M )
									{
										abgänge = aug.Anschaffungskosten;
										break;
									}
									else if (ap.Verkauf > 0M)
									{
										abgänge = aug.Anschaffungskosten;
										break;
									}
									else
									{
										abgänge += ap.Abgänge;
										zugänge += ap.Zugänge;
										siAnschaffungskosten = ap.Anschaffungskosten;
									}
								}
							}
							else if (ap.Jahr == von.Year && von.Year != bis.Year)
							{
								if (ap.Monat >= von.Month)
								{
									if (ap.Verschrottung > 0M )
									{
										abgänge = aug.Anschaffungskosten;
										break;
									}
									else if (ap.Verkauf > 0M)
									{
										abgänge = aug.Anschaffungskosten;
										break;
									}
									else
									{
										abgänge += ap.Abgänge;
										zugänge += ap.Zugänge;
										siAnschaffungskosten = ap.Anschaffungskosten;
									}
								}
							}
							else if (ap.Jahr == von.Year && von.Year == bis.Year &&
								ap.Monat >= von.Month && ap.Monat <= bis.Month)
							{
								if (ap.Verschrottung > 0M )
								{
									abgänge = aug.Anschaffungskosten;
									break;
								}
								else if (ap.Verkauf > 0M)
								{
									abgänge = aug.Anschaffungskosten;
									break;
								}
								else
								{
									abgänge += ap.Abgänge;
									zugänge += ap.Zugänge;
									siAnschaffungskosten = ap.Anschaffungskosten;
								}
							}
						}
						else if (ap.Jahr < von.Year && ap.Jahr < bis.Year)
						{
							// Periods from years before von only update acquisition cost, so an
							// asset with no in-range period keeps the cost of its last earlier
							// period.
							siAnschaffungskosten = ap.Anschaffungskosten;
						}
					}
					// Third pass: planned depreciation is accumulated through the bis month, and
					// the book value of the last period reached is kept. The loop stops at the bis
					// month, whose write-ups alone are reported. If no such period exists, the
					// last period's book value is used and write-ups stay 0.
					foreach (AbschreibungsPeriode ap in apl.AbschreibungsPerioden)
					{
						if (ap.Jahr < bis.Year)
						{
							siAbschreibung += ap.Abschreibungsbetrag;
						}
						else if (ap.Jahr == bis.Year && ap.Monat <= bis.Month)
						{
							siAbschreibung += ap.Abschreibungsbetrag;
						}
						siRestwert = ap.Buchwert;
						if (ap.Jahr == bis.Year && ap.Monat == bis.Month)
						{
							zuschreibung = ap.Zuschreibungen;
							break;
						}
					}


					// An asset whose depreciation starts in the bis year adds its full acquisition
					// cost as an addition once bis reaches the purchase month, e.g. a March
					// purchase with bis in June.
					if (bis.Year == aug.BeginnAbschreibung.Year)
					{
						if (bis.Month >= aug.DateKaufdatum.Date.Month)
						{
							zugänge += aug.Anschaffungskosten;
						}
					}

					// nach Kaufmannsregeln runden
					abschreibungPeriode = Math.Round(abschreibungPeriode, 0, MidpointRounding.AwayFromZero);
					// Only these four values are rounded to whole units, e.g. 1234.5 to 1235.
					// Additions, disposals, write-ups and acquisition cost keep their decimals.
					restvorperiode = Math.Round(restvorperiode, 0, MidpointRounding.AwayFromZero);
					siAbschreibung = Math.Round(siAbschreibung, 0, MidpointRounding.AwayFromZero);
					siRestwert = Math.Round(siRestwert, 0, MidpointRounding.AwayFromZero);
					
					// Neuabgang oder -zugang innerhalb der Periode
					bool addierung= false;
					// Both bounds are inclusive and compare full DateTime values. With
					// nurNeuzugänge set, only the asset's own purchase date counts; otherwise a
					// component bought within the range also qualifies it.
					if (aug.DateKaufdatum>=von && aug.DateKaufdatum<=bis)
					{
						addierung = true;
					}
					else
					{
						addierung=false;
						if (!nurNeuzugänge)
						{
							foreach (AnlageTeil at in aug.Bestandteile)
							{
								if(at.DateKaufdatum>=von && at.DateKaufdatum<=bis)
								{
									addierung= true;
								}

							}
						}
					}
					if (addierung) 
					{
						DataRow drAnlagen = dtAnlagen.NewRow();
							drAnlagen[dcInventarnummer] = aug.InventarNr;
							drAnlagen[dcBezeichnung] = aug.Bezeichnung;
							// The acquisition date column is filled from the start of
							// depreciation, not from the purchase date.
							drAnlagen[dcAnschaffungsdatum] = aug.BeginnAbschreibung;
							drAnlagen[dcAnschaffungskosten] = siAnschaffungskosten;
							drAnlagen[dcLaufzeit] = aug.Nutzungsdauer;
							// Rate and method are both taken for the bis year.
							drAnlagen[dcAfaSatz] = aug.GetAfaSatz(bis.Year);
							drAnlagen[dcZugänge] = zugänge;
							drAnlagen[dcAbgänge] = abgänge;
							drAnlagen[dcZuschreibungen] = zuschreibung;
							drAnlagen[dcAbschreibungen] = siAbschreibung;
							drAnlagen[dcAbschreibungenPeriode] = abschreibungPeriode;
							drAnlagen[dcRestwert] = siRestwert;
							drAnlagen[dcRestwertVorperiode] = restvorperiode;
							drAnlagen[dcAnlagekonto] = dtrAnlagen.GetNullsafeInt("Nummer");
							// Kategorie holds the parent category's name and Unterkategorie the
							// asset's own category name.
							drAnlagen[dcKategorie] = aug.Kategorie.GetParent().KategorieName;
							drAnlagen[dcUnterkategorie] = aug.Kategorie.KategorieName;
							string afaart = "";
							// Maps the method ID to a translated label; ID 3 and any ID outside 0
							// to 5 leave the column empty.
							switch (aug.GetAbschreibungsMethode(bis.Year).ID)
							{
								case 0:	afaart = Sprachtools.Translate("linear");break;
								case 1:	afaart = Sprachtools.Translate("degressiv");break;
								case 2:	afaart = Sprachtools.Translate("nach Leist.");break;
								case 3:	afaart = "";break;
								case 4:	afaart = Sprachtools.Translate("GWG sofort");break;
								case 5:	afaart = Sprachtools.Translate("GWG-Pool");break;
								default: break;
							}
							drAnlagen[dcAfaArt] = afaart;
							dtAnlagen.Rows.Add(drAnlagen);
					}				
				}
			}

			// jetzt Druck übergeben
			ArrayList liste = new ArrayList();
			// Header parameters: the period as culture-dependent short dates, the client's company
			// name and the user's language code.
			liste.Add(new FormParam("Periode", Sprachtools.Translate("von ")+von.Date.ToShortDateString()+Sprachtools.Translate(" bis ")+bis.Date.ToShortDateString()));
			liste.Add(new FormParam("Mandant", User.Current.Mandant.Firma1));
			liste.Add(new FormParam("iso_sprache", User.Current.Sprache.ISO639_2B));

			PreviewForm pf = new PreviewForm();
			pf.DataSet = dsAnlagen;
			pf.DatenbankAnmeldung = true;
			pf.KomplettesDataSet = true;
			// Loads the Zugänge sub-layout of the AfaÜbersicht form in the accounting module with
			// the complete dataset and the parameters, then opens the preview as an MDI child.
			pf.Laden(FormularModul.ModulNummer.Rechnungswesen, FormularModul.Formular.Maske.AfaÜbersicht, FormularModul.Formular.SubMaske.Zugänge, 0, null, -1, liste);
			MdiHelper.AddChild(pf);			
 		}
	}
}
