/*
 * Holds the settings for recalculating the purchase prices (EKP) of all articles that a user
 * report selects, persists them as a lockable data record, previews the new prices and writes them
 * back. GetVorschauListe runs the report's query with a fixed set of columns and turns each row
 * into an Ergebnis with the old and new EKP. Übernehmen rebuilds that same list inside one
 * database transaction. It then saves either catalog entries with their graduated prices or stock
 * articles with their manual EKP and, optionally, a calculation schema. The report stored by the
 * constructors is used only for saving; both public methods take their report as an argument.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using LieferantenkatalogModul;
using Fenvito.Berichtsgenerator;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Globalization;
using static WindowsControlLibrary.FMath;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Kalkulation
{
	public class Mehrfachkalkulation : ZephirLockableDatenklasse
	{
		public EkpKalkulationsArt EkpKalkulationsArt
		{
			get => ekpKalkulationsArt;
		    set => ekpKalkulationsArt = value;
		}

		public decimal EkpKalkulationsWert
		{
			get => ekpKalkulationsWert;
		    set => ekpKalkulationsWert = value;
		}

		public Kalkulationsschema Kalkulationsschema
		{
			get => schema;
		    set => schema = value;
		}

		public bool IsKatalog
		{
			get => iskatalog;
		    set => iskatalog = value;
		}

		public KalkulationsSchemaAnwendung KalkulationsSchemaAnwendung
		{
			get => kalkulationsSchemaAnwendung;
		    set => kalkulationsSchemaAnwendung = value;
		}

		/// <summary>
		/// Binds the settings to a report, so that GetSaveFields writes the report's ID into the
		/// Bericht column.
		/// </summary>
		public Mehrfachkalkulation (BenutzerReport bericht)
		{
			this.bericht = bericht;
		}

		/// <summary>
		/// Loads an existing record through the base class; neither this constructor nor LoadFields
		/// sets a report, so saving this instance leaves out the Bericht column.
		/// </summary>
		public Mehrfachkalkulation(int id) : base(id)
		{}

		/// <summary>
		/// Copies all five settings from another instance but binds the copy to the given report,
		/// so the same calculation can be stored for another report.
		/// </summary>
		public Mehrfachkalkulation(Mehrfachkalkulation mehrfachkalk, BenutzerReport bericht)
		{
			this.bericht = bericht;
			EkpKalkulationsArt = mehrfachkalk.EkpKalkulationsArt;
			EkpKalkulationsWert = mehrfachkalk.EkpKalkulationsWert;
			KalkulationsSchemaAnwendung = mehrfachkalk.KalkulationsSchemaAnwendung;
			Kalkulationsschema = mehrfachkalk.Kalkulationsschema;
			IsKatalog = mehrfachkalk.IsKatalog;
		}

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Mehrfachkalkulation;
			parms.EntityBezeichnung = "Mehrfachkalkulation";
			parms.EntityGeschlecht = Geschlecht.mann;
		}

		protected override Parameter[] GetSaveFields()
		{
			// -1 stands for no schema; LoadFields maps -1 back to null, so both methods must keep
			// the same marker.
			var kalkschemaid = -1;
			if( Kalkulationsschema != null)
			{
				kalkschemaid = Kalkulationsschema.ID;
			}

			// The two arrays differ only in the Bericht column, which is written only when a
			// report is bound.
			if (bericht != null)
			{
				return new []
				{
					new Parameter("Bericht", bericht.ID),					
					new Parameter("EkpKalkulationsArt", EkpKalkulationsArt),
					new Parameter("EkpKalkulationsWert", EkpKalkulationsWert),
					new Parameter("KalkulationsSchema", kalkschemaid),
					new Parameter("KalkulationsAnwendung", KalkulationsSchemaAnwendung),
					new Parameter("bKatalogArtikel", IsKatalog)
				};
			}
			return new []
			{
				new Parameter("EkpKalkulationsArt", EkpKalkulationsArt),
				new Parameter("EkpKalkulationsWert", EkpKalkulationsWert),
				new Parameter("KalkulationsSchema", kalkschemaid),
				new Parameter("KalkulationsAnwendung", KalkulationsSchemaAnwendung),
				new Parameter("bKatalogArtikel", IsKatalog)
			};
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			ekpKalkulationsArt = EkpKalkulationsArt.GetByID(rd.GetInt32("EkpKalkulationsArt"));
			ekpKalkulationsWert = rd.GetDecimal("EkpKalkulationsWert");
			// A new collection is built on each load, and the stored schema ID is resolved against
			// it.
			var kalkschemen = new KalkulationsschemenCollection();
			if (rd.GetInt32("KalkulationsSchema") == -1)
			{
				schema = null;
			}
			else
			{
				schema = kalkschemen.GetByID(rd.GetInt32("KalkulationsSchema"));
			}
			// The stored ID from 1 to 4 is turned back into one of the KalkulationsSchemaAnwendung
			// values.
			kalkulationsSchemaAnwendung = KalkulationsSchemaAnwendung.GetByID(rd.GetInt32("KalkulationsAnwendung"));
			iskatalog = rd.GetBoolean("bKatalogArtikel");
		}

		public Ergebnis[] GetVorschauListe(BenutzerReport bericht, bool islas)
		{
			// The fields are taken from the report's own table joins, so the report must define
			// the alias "var" and, depending on islas, also "las" or "ba".
			var feldliste = new List<BoundBenutzerlistenFeld>();
			var tabvar = new VariantenTable("var");
			if (islas)
			{
				var taball = new LieferantenartikelstammTable("las");
				var feldid = bericht.TableJoins["var"].GetBoundBenutzerlistenFeld(tabvar.VariantenID);
				var feldartname = bericht.TableJoins["las"].GetBoundBenutzerlistenFeld(taball.aBezeichnung1);
				var feldartid = bericht.TableJoins["las"].GetBoundBenutzerlistenFeld(taball.LieferantenArtikelstammID);
				var feldhaupther = bericht.TableJoins["las"].GetBoundBenutzerlistenFeld(taball.fpPreis);
				feldliste.Add(feldid);
				feldliste.Add(feldartname);
				feldliste.Add(feldhaupther);
				feldliste.Add(feldartid);
				// No sort order is given, so the preview rows follow the order in which the
				// database returns them.
				var qg = new Querygenerator(bericht,
					feldliste,
					new List<string>(),
					0,
					SortOrder.None);
				var erg = new ArrayList();
				using (var q = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(qg.QueryString))
				{
					while (q.Read())
					{
						var item = new Ergebnis();
						// In catalog mode the row's ID is the supplier catalog entry ID, which
						// Übernehmen passes to Lieferantenkatalog, and the old EKP is its fpPreis;
						// no schema name is shown.
						item.ArtikelBezeichnung = q.GetString(feldartname.Alias);
						item.Kalkulationsschema = "";
						item.ArtikelID = q.GetInt32(feldartid.Alias);
						item.OldEkp = q.GetDecimal(feldhaupther.Alias);
						// The euro variants add or subtract a fixed amount. For example, 10.00
						// with EuroAbschlagen 2.50 gives 7.50, and 2.00 gives -0.50. Negative
						// results stay in the preview and are set to 0 only in Übernehmen. The
						// percent variants use the FMath extensions.
						if (EkpKalkulationsArt == EkpKalkulationsArt.ProzentAufschlagen)
						{
							item.NewEkp = item.OldEkp.ProzentAufschlagen(ekpKalkulationsWert);
						}
						else if (EkpKalkulationsArt == EkpKalkulationsArt.ProzentAbschlagen)
						{
							item.NewEkp = item.OldEkp.ProzentAbschlagen(ekpKalkulationsWert);
						}
						else if (EkpKalkulationsArt == EkpKalkulationsArt.EuroAufschlagen)
						{
							item.NewEkp = item.OldEkp + ekpKalkulationsWert;
						}
						else if (EkpKalkulationsArt == EkpKalkulationsArt.EuroAbschlagen)
						{
							item.NewEkp = item.OldEkp - ekpKalkulationsWert;
						}
						else
						{
							// Any other calculation type ends the whole preview, not only this
							// row.
							throw new NotImplementedException(Sprachtools.Translate("Kalkulationsart nicht unterstützt."));
						}
						// Only the new EKP is rounded to two places, after the calculation; OldEkp
						// keeps the value read from the database.
						item.NewEkp = item.NewEkp.Round(2);
						erg.Add(item);
					}
				}

				return (Ergebnis[]) erg.ToArray(typeof(Ergebnis));
			}

			else
			{
				var tabba = new BasisartikelTable("ba");

				var feldid = bericht.TableJoins["var"].GetBoundBenutzerlistenFeld(tabvar.VariantenID);
				var feldname = bericht.TableJoins["var"].GetBoundBenutzerlistenFeld(tabvar.aBez);
				var feldman = bericht.TableJoins["var"].GetBoundBenutzerlistenFeld(tabvar.fpEKPManuell);
				var feldlast = bericht.TableJoins["var"].GetBoundBenutzerlistenFeld(tabvar.fpLetzterEKP);
				var feldhaupt = bericht.TableJoins["var"].GetBoundBenutzerlistenFeld(tabvar.fpLetzterEKPHauptlief);
				var feldschema = bericht.TableJoins["ba"].GetBoundBenutzerlistenFeld(tabba.eEKPSchema);
				var feldletzterschema =
					bericht.TableJoins["ba"].GetBoundBenutzerlistenFeld(tabba.aLetztesKalkulationsschema);

				feldliste.Add(feldid);
				feldliste.Add(feldname);
				feldliste.Add(feldman);
				feldliste.Add(feldlast);
				feldliste.Add(feldhaupt);
				feldliste.Add(feldschema);
				feldliste.Add(feldletzterschema);

				var qg = new Querygenerator(bericht,
					feldliste,
					new List<string>(),
					0,
					SortOrder.None);

				var ergebnis = new List<Ergebnis>();
				using (var q = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(qg.QueryString))
				{
					while (q.Read())
					{
						var item = new Ergebnis();
						item.ArtikelBezeichnung = q.GetString(feldname.Alias);
						item.Kalkulationsschema = q.GetString(feldletzterschema.Alias);
						// Here the ID is the variant ID, which Übernehmen loads with Artikel.Load.
						item.ArtikelID = q.GetInt32(feldid.Alias);
						// The old EKP comes from the column that the article's EKP schema points
						// to: the manual EKP, the last EKP from the main supplier, or the last
						// EKP.
						var currEKPSchema = EkpSchema.GetByID(q.GetInt32(feldschema.Alias));

						if (currEKPSchema == EkpSchema.EkpManuell)
						{
							item.OldEkp = q.GetDecimal(feldman.Alias);
						}
						else if (currEKPSchema == EkpSchema.ImmerEkpHauptlieferant)
						{
							item.OldEkp = q.GetDecimal(feldhaupt.Alias);
						}
						else if (currEKPSchema == EkpSchema.ImmerLetzter)
						{
							item.OldEkp = q.GetDecimal(feldlast.Alias);
						}
						else if (currEKPSchema == EkpSchema.ImmerDurchschnitt)
						{
							item.Kalkulationsschema = "Achtung! EKP-Typ 'Durchschnittswert' wird nicht unterstützt!";
						}
						else if (currEKPSchema == EkpSchema.ImmerDurchschnittAllerEKP)
						{
							item.Kalkulationsschema = "Achtung! EKP-Typ 'Durchschnittswert Aller EKP' wird nicht unterstützt!";
						}
						else
						{
							// An unknown EKP schema throws and ends the whole preview.
							throw new NotImplementedException(Sprachtools.Translate("EKP Schema nicht unterstützt."));
						}

						if (EkpKalkulationsArt == EkpKalkulationsArt.ProzentAufschlagen)
						{
							item.NewEkp = item.OldEkp.ProzentAufschlagen(ekpKalkulationsWert);
						}
						else if (EkpKalkulationsArt == EkpKalkulationsArt.ProzentAbschlagen)
						{
							item.NewEkp = item.OldEkp.ProzentAbschlagen(ekpKalkulationsWert);
						}
						else if (EkpKalkulationsArt == EkpKalkulationsArt.EuroAufschlagen)
						{
							item.NewEkp = item.OldEkp + ekpKalkulationsWert;
						}
						else if (EkpKalkulationsArt == EkpKalkulationsArt.EuroAbschlagen)
						{
							item.NewEkp = item.OldEkp - ekpKalkulationsWert;
						}
						else
						{
							throw new NotImplementedException(Sprachtools.Translate("Kalkulationsart nicht unterstützt."));
						}

						item.NewEkp = item.NewEkp.Round(2);
						ergebnis.Add(item);
					}
				}

				return ergebnis.ToArray();
			}
		}

		public void Übernehmen(BenutzerReport bericht)
		{
			// Only the two modes that may fall back to the chosen schema need one; NichtAnwenden
			// and ImmerEigenes pass without a schema.
			if( Kalkulationsschema == null)
				if( (kalkulationsSchemaAnwendung == KalkulationsSchemaAnwendung.ImmerVorgabe) ||
				    (kalkulationsSchemaAnwendung == KalkulationsSchemaAnwendung.NurVorgabeWennKeinEigenes) )
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen ein Kalkulationsschema auswählen"));
				}

			// success is set only after Commit. Any exception while loading, saving or committing
			// therefore rolls the transaction back in finally and then passes on to the caller.
			var success = false;
			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				// The list is built again here, not taken from an earlier preview, so it reflects
				// the data at the time of writing; the mode comes from IsKatalog.
				var liste = GetVorschauListe(bericht, IsKatalog);

				if (IsKatalog)
				{
					foreach (var item in liste)
					{
						var kat = new Lieferantenkatalog(item.ArtikelID);
						kat.QueryEditmode();
						// Negative results are written as 0; for example, -0.50 becomes 0.
						if (item.NewEkp >= 0)
						{
							kat.Einkaufspreis = item.NewEkp;
						}
						else
						{
							kat.Einkaufspreis = 0;
						}

						// Only graduated prices with rabatt type ID 1 or 4 are changed. Each of
						// their six price slots follows the same rule as the EKP, but without
						// rounding and without the floor at 0. Every graduated price is saved,
						// whether it was changed or not.
						var staffeln = Rabatte.RabattCollection.EinkaufKatalogartikelStaffelpreise(kat);
						foreach (var staffel in staffeln.Rabatte)
						{
							if( (staffel.RabattTyp.ID == 1 ) || (staffel.RabattTyp.ID == 4 ))
							{
								for (var i = 0; i < 6; i++)
								{
									if (EkpKalkulationsArt == EkpKalkulationsArt.ProzentAufschlagen)
									{
										staffel.Preisliste[i] =
											staffel.Preisliste[i].ProzentAufschlagen(ekpKalkulationsWert);
									}
									else if (EkpKalkulationsArt == EkpKalkulationsArt.ProzentAbschlagen)
									{
										staffel.Preisliste[i] =
											staffel.Preisliste[i].ProzentAbschlagen(ekpKalkulationsWert);
									}
									else if (EkpKalkulationsArt == EkpKalkulationsArt.EuroAufschlagen)
									{
										staffel.Preisliste[i] = staffel.Preisliste[i] + ekpKalkulationsWert;
									}
									else if (EkpKalkulationsArt == EkpKalkulationsArt.EuroAbschlagen)
									{
										staffel.Preisliste[i] = staffel.Preisliste[i] - ekpKalkulationsWert;
									}
									else
									{
										throw new NotImplementedException(Sprachtools.Translate("Kalkulationsart nicht unterstützt."));
									}
								}
							}
							staffel.Save();
						}
						kat.Save();
						kat.LeaveEditmode();
					}
				}
				else
				{
					foreach (var item in liste)
					{
						var art = Artikel.Load(item.ArtikelID);
						// Articles on an average EKP schema are left untouched, matching the
						// warning rows in the preview.
						if ((art.BasisArtikel.EkpSchema == EkpSchema.ImmerDurchschnitt) ||
						    (art.BasisArtikel.EkpSchema == EkpSchema.ImmerDurchschnittAllerEKP))
						{
							continue;
						}
						art.BasisArtikel.QueryEditmode();
						// The article is switched to the manual EKP schema, so the stored
						// EKPmanuell is the value that the next preview reads as OldEkp.
						art.BasisArtikel.EkpSchema = EkpSchema.EkpManuell;
						if (item.NewEkp >= 0)
						{
							art.EKPmanuell = item.NewEkp;
						}
						else
						{
							art.EKPmanuell = 0;
						}

						// NichtAnwenden matches no branch, so only the EKP changes; ImmerEigenes
						// also leaves the sales prices unchanged when the article has no schema of
						// its own.
						if (kalkulationsSchemaAnwendung == KalkulationsSchemaAnwendung.ImmerVorgabe)
						{
							KalkSchemaInArtikelÜbernehmen(art, Kalkulationsschema);
						}
						else if (kalkulationsSchemaAnwendung == KalkulationsSchemaAnwendung.NurVorgabeWennKeinEigenes)
						{
							if (art.BasisArtikel.KalkulationsSchema != null)
							{
								KalkSchemaInArtikelÜbernehmen(art, art.BasisArtikel.KalkulationsSchema);
							}
							else
							{
								// Falls back to the chosen schema, which the check at the start
								// guarantees is set.
								KalkSchemaInArtikelÜbernehmen(art, Kalkulationsschema);
							}
						}
						else if (kalkulationsSchemaAnwendung == KalkulationsSchemaAnwendung.ImmerEigenes)
						{
							if (art.BasisArtikel.KalkulationsSchema != null)
							{
								KalkSchemaInArtikelÜbernehmen(art, art.BasisArtikel.KalkulationsSchema);
							}
						}

						// The variant is saved before its base article, and then the base article
						// leaves edit mode; only the base article entered edit mode.
						art.Save();
						art.BasisArtikel.Save();
						art.BasisArtikel.LeaveEditmode();
					}
				}

				User.Current.Datenbankverbindung.Commit();
				success = true;
			}
			finally
			{
				if (!success)
				{
					User.Current.Datenbankverbindung.Rollback();
				}
			}
		}

		/// <summary>
		/// Applies a schema to an article. It passes the schema's first six Werte and the base
		/// article to the schema's KalkulationsArt, then copies each returned price into the
		/// article's PreisListe at the same index. Werte therefore needs at least six entries, and
		/// PreisListe needs at least as many slots as there are results. The schema name is kept as
		/// the last one used, which the preview shows.
		/// </summary>
		private void KalkSchemaInArtikelÜbernehmen(Artikel artikel, Kalkulationsschema schema)
		{
			var parameter = new decimal[6];
			for (var i = 0; i < parameter.Length; i++)
			{
				parameter[i] = schema.Werte[i];
			}

			var preise = schema.KalkulationsArt.Anwenden(artikel.BasisArtikel, parameter);
			for(var j=0; j < preise.Length; j++)
			{
				artikel.PreisListe[j] = preise[j];
			}
			artikel.BasisArtikel.LetztesKalkulationsSchema = schema.Bezeichnung;
		}

		private BenutzerReport bericht;
		private decimal ekpKalkulationsWert;
		/// <summary>
		/// Reading this default initialises EkpKalkulationsArt, whose two currency labels are read
		/// from the database, so creating an instance needs User.Current with a connection.
		/// </summary>
		private EkpKalkulationsArt ekpKalkulationsArt = EkpKalkulationsArt.ProzentAufschlagen;
		private Kalkulationsschema schema;
		private bool iskatalog;
		/// <summary>
		/// The default mode uses the article's own schema and otherwise the chosen one.
		/// </summary>
		private KalkulationsSchemaAnwendung kalkulationsSchemaAnwendung = KalkulationsSchemaAnwendung.NurVorgabeWennKeinEigenes;
	}
}
