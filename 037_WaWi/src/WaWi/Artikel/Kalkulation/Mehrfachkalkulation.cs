/*
 * Stores a bulk purchase-price (EKP) adjustment, previews its effect on the rows a user report
 * selects, and writes the adjusted prices back. The rule, amount, optional calculation schema,
 * schema mode and catalog flag are saved through GetSaveFields and restored by LoadFields.
 * GetVorschauListe runs the report's query and computes old and new EKP per row. Übernehmen calls
 * it again inside one database transaction, then updates either supplier catalog items with their
 * graduated prices, or articles with a manual EKP and a schema-derived sale price list. A failure
 * anywhere rolls the whole run back.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Berichtsgenerator;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using ArtikelModul.Kalkulation;

namespace WaWi.Artikel.Kalkulation
{
	public class Mehrfachkalkulation : ZephirLockableDatenklasse
	{
		#region Members

		/// <summary>
		/// Rule applied to every selected price. It is tested in three separate if-chains (both
		/// preview branches and the catalog graduated prices), and each chain throws
		/// NotImplementedException for any rule it does not handle.
		/// </summary>
		private EkpKalkulationsArt ekpKalkulationsArt=EkpKalkulationsArt.ProzentAufschlagen ;
		private decimal ekpKalkulationsWert;
		private Kalkulationsschema schema;
		/// <summary>
		/// Decides in Übernehmen whether the configured schema, the article's own schema, or
		/// neither sets the sale price list.
		/// </summary>
		private KalkulationsSchemaAnwendung kalkulationsSchemaAnwendung = KalkulationsSchemaAnwendung.NurVorgabeWennKeinEigenes ;
		/// <summary>
		/// Used only by GetSaveFields. GetVorschauListe and Übernehmen take their own report
		/// parameter of the same name, which hides this field inside them.
		/// </summary>
		private BenutzerReport bericht;
		/// <summary>
		/// Chooses the catalog branch in both GetVorschauListe and Übernehmen, so it also decides
		/// which tables the report must join.
		/// </summary>
		private bool iskatalog;

		#endregion //Members

		#region Properties

		public EkpKalkulationsArt EkpKalkulationsArt{get{return ekpKalkulationsArt;}set{ekpKalkulationsArt=value;}}
		public decimal EkpKalkulationsWert{get{return ekpKalkulationsWert;}set{ekpKalkulationsWert=value;}}
		public Kalkulationsschema Kalkulationsschema{get{return schema;}set{schema=value;}}
		public bool IsKatalog{get{return iskatalog;}set{iskatalog=value;}}

		public KalkulationsSchemaAnwendung KalkulationsSchemaAnwendung{get{return kalkulationsSchemaAnwendung;}set{kalkulationsSchemaAnwendung=value;}}

		#endregion //Properties

		#region Constructor

		public Mehrfachkalkulation(BenutzerReport bericht):base()
		{
			this.bericht=bericht;
		}

		/// <summary>
		/// The report field stays null here, so a later save of an instance built this way leaves
		/// the Bericht column out of the save fields.
		/// </summary>
		public Mehrfachkalkulation(int id):base(id)
		{
		}

		/// <summary>
		/// Copies the settings into a new entity tied to another report. The base constructor
		/// without an ID is called implicitly, so the source's ID is not copied.
		/// </summary>
		public Mehrfachkalkulation(Mehrfachkalkulation mehrfachkalk,BenutzerReport bericht)
		{
			this.bericht=bericht;

			this.EkpKalkulationsArt=mehrfachkalk.EkpKalkulationsArt;
			this.EkpKalkulationsWert=mehrfachkalk.EkpKalkulationsWert;
			this.KalkulationsSchemaAnwendung=mehrfachkalk.KalkulationsSchemaAnwendung;
			this.Kalkulationsschema=mehrfachkalk.Kalkulationsschema;
			this.IsKatalog=mehrfachkalk.IsKatalog;

		}

		#endregion //Constructor

		#region Overrides

		protected override void CreateEntityParameter(WindowsControlLibrary.Base.Helper.EntityParams parms)
		{
			parms.Tabelle=Fenvito.Dal.Schema.Tables.Mehrfachkalkulation;
			parms.EntityBezeichnung="Mehrfachkalkulation";
			parms.EntityGeschlecht=WindowsControlLibrary.Base.Helper.Geschlecht.Neutrum;

		}
		

		protected override Parameter[] GetSaveFields()
		{
			// -1 stands for "no schema". LoadFields maps it back to null, so the pair must use the
			// same value.
			int schemaid =-1;
			if (this.Kalkulationsschema!=null)
			{
				schemaid=this.Kalkulationsschema.ID;
			}

			// The two arrays differ only in the leading Bericht parameter.
			if(bericht!=null)
			return new Parameter[]
				{
					new Parameter("Bericht",bericht.ID),
					new Parameter("EkpKalkulationsArt", EkpKalkulationsArt),
					new Parameter("EkpKalkulationsWert", this.EkpKalkulationsWert),
					new Parameter("KalkulationsSchema", schemaid),
					new Parameter("KalkulationsAnwendung",this.KalkulationsSchemaAnwendung),
					new Parameter("bKatalogArtikel",IsKatalog)
				};
			else 
				return new Parameter[]
				{
					new Parameter("EkpKalkulationsArt", EkpKalkulationsArt),
					new Parameter("EkpKalkulationsWert", this.EkpKalkulationsWert),
					new Parameter("KalkulationsSchema", schemaid),
					new Parameter("KalkulationsAnwendung",this.KalkulationsSchemaAnwendung),
					new Parameter("bKatalogArtikel",IsKatalog)
				};
		}
		
		protected override void LoadFields(IDataReaderEx rd)
		{
			// Restores each enum-like setting from the stored integer through its GetByID lookup.
			this.ekpKalkulationsArt = EkpKalkulationsArt.GetByID(rd.GetInt32("EkpKalkulationsArt"));
			this.ekpKalkulationsWert = rd.GetDecimal("EkpKalkulationsWert");

			// The schema object is looked up again by its stored ID rather than restored from the
			// row.
			KalkulationsschemenCollection col =new KalkulationsschemenCollection();
			if (rd.GetInt32("KalkulationsSchema")==-1)
			{
				this.schema=null;
			}
			else
			{
				this.schema = col.GetByID(rd.GetInt32("KalkulationsSchema"));
			}
			this.kalkulationsSchemaAnwendung = KalkulationsSchemaAnwendung.GetByID(rd.GetInt32("KalkulationsAnwendung"));
	
			this.iskatalog=rd.GetBoolean("bKatalogArtikel");
		}
	

		#endregion //Overrides

		#region Methods

		/// <summary>
		/// Builds one Ergebnis per row of the report's query; no data is changed. The report must
		/// join tables under the aliases "var" and "las" when islas is true, or "var" and "ba"
		/// otherwise. NewEkp is rounded to two decimals, but it is not clamped at zero; Übernehmen
		/// applies that clamp.
		/// </summary>
		public Ergebnis[] GetVorschauListe(BenutzerReport bericht,bool islas)
		{
			List<BoundBenutzerlistenFeld> feldliste = new List<BoundBenutzerlistenFeld>();
			VariantenTable variantendaten = new VariantenTable("var");
			if(islas)
			{
				LieferantenartikelstammTable ladaten = new LieferantenartikelstammTable("las");
				// Requested so the query includes it, but it is never read; ArtikelID in this
				// branch comes from the supplier article field.
				BoundBenutzerlistenFeld felditem=bericht.TableJoins[variantendaten.Alias].GetBoundBenutzerlistenFeld(variantendaten.VariantenID );

				BoundBenutzerlistenFeld uebersetz=bericht.TableJoins[ladaten.Alias].GetBoundBenutzerlistenFeld(ladaten.aBezeichnung1 );

				BoundBenutzerlistenFeld felditem2=bericht.TableJoins[ladaten.Alias].GetBoundBenutzerlistenFeld(ladaten.LieferantenArtikelstammID );

				BoundBenutzerlistenFeld ablaufzeit3=bericht.TableJoins[ladaten.Alias].GetBoundBenutzerlistenFeld(ladaten.fpPreis );
				feldliste.Add(felditem);
				feldliste.Add(uebersetz);
				feldliste.Add(ablaufzeit3);

				feldliste.Add(felditem2);
			
				// Only the fields added to feldliste are selected. Each value is later read back
				// by its field alias, so every field read below must be in this list.
				Querygenerator g = new Querygenerator(bericht,feldliste,new List<string>(),0,SortOrder.None);
				List<Ergebnis> list= new List<Ergebnis>();
				using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(g.QueryString))
				{
					while(rd.Read())
					{
						Ergebnis erg = new Ergebnis();
						erg.ArtikelBezeichnung= rd.GetString(uebersetz.Alias);
						erg.Kalkulationsschema="";
						// In catalog mode the ID is the supplier article's ID. Übernehmen passes
						// it to the Lieferantenkatalog constructor.
						erg.ArtikelID=rd.GetInt32(felditem2.Alias);
						erg.OldEkp=rd.GetDecimal(ablaufzeit3.Alias);
						// Worked case: OldEkp 12.30 with EuroAbschlagen and amount 15 gives NewEkp
						// -2.70.
						if(this.EkpKalkulationsArt==EkpKalkulationsArt.ProzentAufschlagen)
						{
							erg.NewEkp=FMath.ProzentAufschlagen(erg.OldEkp,this.ekpKalkulationsWert);
						}
						else if (this.EkpKalkulationsArt==EkpKalkulationsArt.ProzentAbschlagen)
						{
							erg.NewEkp=FMath.ProzentAbschlagen(erg.OldEkp,this.ekpKalkulationsWert);
						}
						else if (this.EkpKalkulationsArt==EkpKalkulationsArt.EuroAufschlagen)
						{
							erg.NewEkp=erg.OldEkp+this.ekpKalkulationsWert;
						}
						else if (this.EkpKalkulationsArt==EkpKalkulationsArt.EuroAbschlagen)
						{
							erg.NewEkp=erg.OldEkp-this.ekpKalkulationsWert;
						}
						else
							throw new NotImplementedException(Sprachtools.Translate("Kalkulationsart nicht unterstützt."));

						// Rounding affects only the preview value and the price written from it;
						// the graduated prices in Übernehmen are not rounded.
						erg.NewEkp = FMath.Round(erg.NewEkp,2);

						list.Add(erg);
					}
				}
				return list.ToArray();
				
			}
			else
			{
				BasisartikelTable bData = new BasisartikelTable("ba");
				
				// Article branch: the old EKP is taken from one of three price columns, chosen by
				// the item's EKP type.
				BoundBenutzerlistenFeld  felditem=bericht.TableJoins[variantendaten.Alias].GetBoundBenutzerlistenFeld(variantendaten.VariantenID );

				BoundBenutzerlistenFeld  uebersetz=bericht.TableJoins[variantendaten.Alias].GetBoundBenutzerlistenFeld(variantendaten.aBez );
				
				BoundBenutzerlistenFeld  ablaufzeit3=bericht.TableJoins[variantendaten.Alias].GetBoundBenutzerlistenFeld(variantendaten.fpEKPManuell );

				BoundBenutzerlistenFeld ablaufzeit4=bericht.TableJoins[variantendaten.Alias].GetBoundBenutzerlistenFeld(variantendaten.fpLetzterEKP );

				BoundBenutzerlistenFeld ablaufzeit5=bericht.TableJoins[variantendaten.Alias].GetBoundBenutzerlistenFeld(variantendaten.fpLetzterEKPHauptlief );

				BoundBenutzerlistenFeld ablaufzeit40=bericht.TableJoins[bData.Alias].GetBoundBenutzerlistenFeld( bData.eEKPSchema );

				BoundBenutzerlistenFeld ablaufzeit41=bericht.TableJoins[bData.Alias].GetBoundBenutzerlistenFeld( bData.aLetztesKalkulationsschema );
			
				feldliste.Add(felditem);
				feldliste.Add(uebersetz);
				feldliste.Add(ablaufzeit3);
				feldliste.Add(ablaufzeit4);
				feldliste.Add(ablaufzeit5);
				feldliste.Add(ablaufzeit40);
				feldliste.Add(ablaufzeit41);

				Querygenerator g = new Querygenerator(bericht,feldliste,new List<string>(),0,SortOrder.None);
				List<Ergebnis> list= new List<Ergebnis>();
				using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(g.QueryString))
				{
					while(rd.Read())
					{
						Ergebnis erg = new Ergebnis();
						erg.ArtikelBezeichnung=rd.GetString(uebersetz.Alias);
						// Shows the name of the schema last applied to the item, which
						// KalkSchemaInArtikelÜbernehmen records.
						erg.Kalkulationsschema=rd.GetString(ablaufzeit41.Alias);
						erg.ArtikelID=rd.GetInt32(felditem.Alias);

						// The EKP type arrives as text and is compared with the ToString form of
						// each EkpSchema member. An unmatched value throws and aborts the whole
						// preview.
						string str = rd.GetString(ablaufzeit40.Alias);

						// Example: text equal to EkpSchema.ImmerLetzter.ToString() takes OldEkp
						// from fpLetzterEKP.
						if (str== EkpSchema.EkpManuell.ToString())
						{
							erg.OldEkp=rd.GetDecimal(ablaufzeit3.Alias);
						}
						else if (str==EkpSchema.ImmerEkpHauptlieferant.ToString())
						{
							erg.OldEkp=rd.GetDecimal(ablaufzeit5.Alias);
						}
						else if (str==EkpSchema.ImmerLetzter.ToString())
						{
							erg.OldEkp=rd.GetDecimal(ablaufzeit4.Alias);
						}
						else if (str==EkpSchema.ImmerDurchschnitt.ToString())
						{
							// For the three unsupported types OldEkp stays at its default 0 and
							// the warning replaces the schema name. NewEkp is still computed from
							// 0, so EuroAufschlagen 2 shows 2.00. Übernehmen skips these items.
							erg.Kalkulationsschema="Achtung! EKP-Typ 'Durchschnittswert' wird nicht unterstützt!";
						}
						else if (str==EkpSchema.ImmerDurchschnittAllerEKP.ToString())
						{
							erg.Kalkulationsschema="Achtung! EKP-Typ 'Durchschnittswert Aller EKP' wird nicht unterstützt!";
						}
						else if (str==EkpSchema.ImmerHerstellungskosten.ToString())
						{
							erg.Kalkulationsschema="Achtung! EKP-Typ 'Kalkulierte Herstellungskosten' wird nicht unterstützt!";
						}
						else
							throw new NotImplementedException(Sprachtools.Translate("EKP Schema nicht unterstützt."));


						if(this.EkpKalkulationsArt==EkpKalkulationsArt.ProzentAufschlagen)
						{
							erg.NewEkp=FMath.ProzentAufschlagen(erg.OldEkp,this.ekpKalkulationsWert);
						}
						else if (this.EkpKalkulationsArt==EkpKalkulationsArt.ProzentAbschlagen)
						{
							erg.NewEkp=FMath.ProzentAbschlagen(erg.OldEkp,this.ekpKalkulationsWert);
						}
						else if (this.EkpKalkulationsArt==EkpKalkulationsArt.EuroAufschlagen)
						{
							erg.NewEkp=erg.OldEkp+this.ekpKalkulationsWert;
						}
						else if (this.EkpKalkulationsArt==EkpKalkulationsArt.EuroAbschlagen)
						{
							erg.NewEkp=erg.OldEkp-this.ekpKalkulationsWert;
						}
						else
							throw new NotImplementedException(Sprachtools.Translate("Kalkulationsart nicht unterstützt."));

						erg.NewEkp = FMath.Round(erg.NewEkp,2);

						list.Add(erg);
					}
				}
				return list.ToArray();
			}
		}


		/// <summary>
		/// Order: schema check first, then transaction, preview query, per-row updates and commit.
		/// Any exception, including one from Commit, triggers the rollback in finally and then
		/// propagates.
		/// </summary>
		public void Übernehmen(BenutzerReport bericht)
		{
			// The check runs before the transaction starts, so nothing needs rolling back. Only
			// ImmerEigenes may run without a schema. The catalog branch never reads the schema but
			// is still subject to this check.
			if (this.Kalkulationsschema==null)
				if (this.kalkulationsSchemaAnwendung==KalkulationsSchemaAnwendung.ImmerVorgabe ||this.kalkulationsSchemaAnwendung==KalkulationsSchemaAnwendung.NurVorgabeWennKeinEigenes)
				throw new DatabaseLibrary.Base.ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen ein Kalkulationsschema auswählen"));
			

			bool success=false;
			
			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				// Reuses the preview query, so the rows changed match what the preview showed for
				// the same report and data.
				Ergebnis[] liste = this.GetVorschauListe(bericht,this.IsKatalog);

				if (this.IsKatalog)
				{
					foreach (Ergebnis erg in liste)
					{
						Lieferantenkatalog.Lieferantenkatalog katalog = new Lieferantenkatalog.Lieferantenkatalog(erg.ArtikelID);
						katalog.QueryEditmode();
						// Negative results are stored as 0. For example, -2.70 becomes 0.
						if(erg.NewEkp>=0)
						{
							katalog.Listenpreis=erg.NewEkp;
						}
						else
						{
							katalog.Listenpreis=0;
						}
						// The graduated prices get the same rule as the list price, applied to
						// their stored values. They are not rounded and not clamped at zero.
						RabattCollection col = RabattCollection.EinkaufKatalogartikelStaffelpreise(katalog); 
						foreach(Rabatt r in col.Rabatte)
						{
							if (r.RabattTyp.ID==1 || r.RabattTyp.ID==4)
							{
								// Exactly six entries are adjusted; Preisliste must hold at least
								// six.
								for (int i=0;i<6;i++)
								{
									if (this.EkpKalkulationsArt==EkpKalkulationsArt.ProzentAufschlagen)
									{
										r.Preisliste[i] = FMath.ProzentAufschlagen(r.Preisliste[i],this.ekpKalkulationsWert);
									}
									else if (this.EkpKalkulationsArt==EkpKalkulationsArt.ProzentAbschlagen)
									{
										r.Preisliste[i] = FMath.ProzentAbschlagen(r.Preisliste[i],this.ekpKalkulationsWert);
									}
									else if (this.EkpKalkulationsArt==EkpKalkulationsArt.EuroAufschlagen)
									{
										r.Preisliste[i] = r.Preisliste[i] +this.ekpKalkulationsWert;
									}
									else if (this.EkpKalkulationsArt==EkpKalkulationsArt.EuroAbschlagen)
									{
										r.Preisliste[i] = r.Preisliste[i] -this.ekpKalkulationsWert;
									}
									else
										throw new NotImplementedException(Sprachtools.Translate("Kalkulationsart nicht unterstützt."));

					
								}
								
							}
							// Every discount is saved, including those whose type ID matched
							// neither 1 nor 4 and were left unchanged.
							r.Save();
						}
						katalog.Save();
						katalog.LeaveEditmode();
					}

				}
				else
				{
					foreach (Ergebnis erg in liste)
					{

						Artikelstamm.Artikel artikel = Artikelstamm.Artikel.Load(erg.ArtikelID);
						// These items show only a warning in the preview and have no usable old
						// EKP, so they are left untouched.
						if ((artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerDurchschnitt) ||
						    (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerDurchschnittAllerEKP) ||
						    (artikel.BasisArtikel.EkpSchema == EkpSchema.ImmerHerstellungskosten))
						{
							continue;
						}
						artikel.BasisArtikel.QueryEditmode();
						// The new price is written as the manual purchase price. Switching the
						// item to EkpManuell makes that value the one in effect, whichever
						// supported EKP type it had before.
						artikel.BasisArtikel.EkpSchema=EkpSchema.EkpManuell;

						if(erg.NewEkp>=0)
						{
							artikel.EKPmanuell=erg.NewEkp;
						}
						else
						{
							artikel.EKPmanuell=0;
						}

						// Any mode value outside the three handled here changes the EKP but not
						// the sale price list.
						if(this.kalkulationsSchemaAnwendung==KalkulationsSchemaAnwendung.ImmerVorgabe) 
						{
							this.KalkSchemaInArtikelÜbernehmen(artikel, this.Kalkulationsschema);
						}
						else if(this.kalkulationsSchemaAnwendung==KalkulationsSchemaAnwendung.NurVorgabeWennKeinEigenes)
						{
							// The article's own schema takes precedence; this.Kalkulationsschema
							// is used only when the article has none.
							if (artikel.BasisArtikel.KalkulationsSchema!=null)
							{
								this.KalkSchemaInArtikelÜbernehmen(artikel, artikel.BasisArtikel.KalkulationsSchema);
							}
							else 
							{
								this.KalkSchemaInArtikelÜbernehmen(artikel, this.Kalkulationsschema);
							}
						}
						else if(this.kalkulationsSchemaAnwendung==KalkulationsSchemaAnwendung.ImmerEigenes)
						{
							// Without an own schema the article keeps its current sale price list.
							if (artikel.BasisArtikel.KalkulationsSchema!=null)
							{
								this.KalkSchemaInArtikelÜbernehmen(artikel, artikel.BasisArtikel.KalkulationsSchema);
							}
						}
						// The article is saved before its base article, and UpdateWerkzeug is
						// cleared just before the base article save.
						artikel.Save();
						artikel.BasisArtikel.UpdateWerkzeug=false;
						artikel.BasisArtikel.Save();
						artikel.BasisArtikel.LeaveEditmode();
					}
				}
				User.Current.Datenbankverbindung.Commit();
				success =true;
			}
			finally
			{
				// success is set only after Commit returns, so the rollback runs only when
				// something threw.
				if(success==false)
				{
					User.Current.Datenbankverbindung.Rollback();
				}
			}
		}

		/// <summary>
		/// Computes the article's sale price list from a schema and records which schema was used.
		/// </summary>
		private void KalkSchemaInArtikelÜbernehmen(Artikelstamm.Artikel artikel, Kalkulationsschema schema)
		{
			// The first six schema values are copied, so Werte must have at least six entries.
			decimal[] values = new decimal[6];
			for(int i=0; i<values.Length; i++) 
			{
				values[i] = schema.Werte[i];
			}
			// The returned array is copied index by index, so artikel.PreisListe must be at least
			// as long as it.
			decimal[] preisliste = schema.KalkulationsArt.Anwenden(artikel.BasisArtikel, values);
			for(int i=0; i<preisliste.Length; i++) 
			{
				artikel.PreisListe[i] = preisliste[i];
			}
			// GetVorschauListe shows this name in later previews.
			artikel.BasisArtikel.LetztesKalkulationsSchema = schema.Bezeichnung;
		}

		#endregion //Methods
	}

	/// <summary>
	/// One preview row. Übernehmen uses ArtikelID and NewEkp; the other fields are for display.
	/// </summary>
	public class Ergebnis
	{
		#region Members

		/// <summary>
		/// Supplier catalog item ID in catalog mode, variant ID otherwise.
		/// </summary>
		public int ArtikelID;
		public string ArtikelBezeichnung;
		/// <summary>
		/// Name of the schema last applied, empty in catalog mode, or a warning for unsupported EKP
		/// types.
		/// </summary>
		public string Kalkulationsschema;
		/// <summary>
		/// 0 for the unsupported EKP types.
		/// </summary>
		public decimal OldEkp;
		public decimal NewEkp;
		#endregion Members
	}
}
