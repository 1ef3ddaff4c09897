/*
 * Renders a calculation object as a tree of cost rows with five columns: cost area, calculation
 * position, quantity, amount and surcharge rate. There are three layouts: by cost area, by work
 * step, and by resource. Each public entry point rejects null, checks the runtime type of the
 * calculation and hands it to the overload for that type. Every overload clears the tree, turns
 * sorting off and appends rows in cost-sheet order, from material and manufacturing through
 * administration and sales to the totals. Numbers use .NET "N" format patterns whose decimal
 * places come from a settings object that is loaded once and cached. The resource layout groups
 * materials, employees and labour pools across work steps in Hashtables keyed by ID through the
 * nested comparers, and pairs each entry with its work step in small holder classes.
 */
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
namespace PPS.Planung.Technologien.Kalkulation{
	/// <summary>
	/// Every row builder reads the Index of the ColumnHeader fields to find the sub-item slot for a
	/// value. The columns must therefore exist before any Set method runs, and the constructor
	/// ensures this by calling InitializeComponent first.
	/// </summary>
	public class KalkulationsTreeView 
		: WindowsControlLibrary.SpecialControls.PPSComponentTreeView
	{
		/// <summary>
		/// Column for the cost area or work-step label of group and step rows.
		/// SetKalkulierteDatenMatRess replaces its header text, and no other method here sets it
		/// back, so the new header stays for later layouts.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chKostenbereich;
		/// <summary>
		/// Column for the name of a single position: a material, employee or labour pool, or in the
		/// resource layout the work step that used the resource. SetKalkulierteDatenMatRess also
		/// renames this header.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chKalkulationsposition;
		/// <summary>
		/// Quantity column, right-aligned. It holds material quantities, working hours and
		/// outsourced quantities, formatted with the anzahlNachkomma pattern.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chMenge;
		/// <summary>
		/// Amount column, right-aligned. Money values are formatted with the anzahlNachkommaGeld
		/// pattern, and the two total rows prefix their value with a translated "= " pattern.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chBetrag;
		/// <summary>
		/// Surcharge rate column. Only overhead rows fill it, with the rate formatted by
		/// anzahlNachkomma and placed into a translated "{0}%" pattern.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chZuschlagssatz;
		/// <summary>
		/// Cache behind aktEinrichtung. It stays null until the first format pattern is requested.
		/// </summary>
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public KalkulationsTreeView()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
			// With no current user the constructor returns before setting ShowPlusMinus, so the
			// control keeps the base class value for that property. The columns are created either
			// way.
			if(Benutzerverwaltung.User.Current==null)return;
			ShowPlusMinus = true;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call. On the finalizer
			// path only the base class cleanup runs.
			if( disposing )
			{
				// The container starts as null and InitializeComponent does not assign it, so this
				// check prevents a null dereference here.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class is disposed on both paths, after this class has released its own
			// components.
			base.Dispose( disposing );
		}

		#region nachkomma

		/// <summary>
		/// Builds the standard .NET numeric pattern for quantities and rates: "N" plus the
		/// configured number of decimals. With MengenAngabenNKS_PPS set to 3 the pattern is "N3",
		/// so 1234.5m prints as 1,234.500 in an English culture. Group and decimal separators
		/// follow the current culture. The same pattern also formats the percentage rates.
		/// </summary>
		private string anzahlNachkomma
		{
			get{return "N"+aktEinrichtung.MengenAngabenNKS_PPS;}
		}

		/// <summary>
		/// Money pattern built the same way from EinzelpreiseNKS_PPS. With 2 decimals the pattern
		/// is "N2", and 99.999m is shown rounded as 100.00. Only the display rounds; the sums
		/// behind it keep full decimal precision.
		/// </summary>
		private string anzahlNachkommaGeld
		{
			get{return "N"+aktEinrichtung.EinzelpreiseNKS_PPS;}
		}

		

		/// <summary>
		/// Loads the settings on first use through GetEinrichtung and returns the stored object on
		/// every later call. Each control instance therefore reads the settings once and does not
		/// see changes made afterwards. If GetEinrichtung returns null, the field stays null, the
		/// next access asks again, and both format properties throw NullReferenceException when
		/// they read from it.
		/// </summary>
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung
		{
			get
			{
				if(einrichtung != null)
					return einrichtung;

				// The assignment expression stores the loaded object in the field and returns it
				// in one step.
				return einrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			}
		}
		#endregion

		/*
		 *  Füllen des TreeViews mit Daten aus den Technologiedaten
		 */
		#region SetKalkulierteDaten

		/// <summary>
		/// Füllen des TreeViews mit Daten aus den Technologiedaten
		/// </summary>
		/// <param name="kalkulationK"> </param>
		public void SetKalkulierteDaten(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.KalkulationK kalkulationK)
		{
			//Prüfen ob null Referenze
			if(kalkulationK == null)
			{
				// A null calculation is reported as an ApplicationException with a translated
				// message, not as ArgumentNullException. Callers must catch that type to handle
				// it.
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Kalkulationsobjekt ist nicht korrekt instanziert"));
			}

			//Prüfen ob kalkulationK in den konkreten Typen castbar ist
			if(kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK)
			{
				// The type tests run in this order and the first match wins. The cast selects the
				// private overload at compile time. An object of none of the four types falls
				// through without any change, so the tree keeps the rows of the previous call.
				SetKalkulierteDaten((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK)kalkulationK);
			}
			else if (kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK)
			{
				SetKalkulierteDaten((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK)kalkulationK);
			}
			else if (kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK)
			{
				// The TK variants are routed in the same way, to overloads of the same name that
				// take the TK type.
				SetKalkulierteDaten((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK)kalkulationK);
			}
			else if (kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationTK)
			{
				SetKalkulierteDaten((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationTK)kalkulationK);
			}
		}
		/// <summary>
		/// Cost-area layout for the multi-stage VK calculation. Material holds one row per work
		/// step with its material items, then the material overhead. Fertigung holds one row per
		/// in-house step with labour detail, then the manufacturing overhead and special direct
		/// costs. Herstellkosten, Verwaltung, Vertrieb and Selbstkosten follow. Group and total
		/// amounts are taken directly from the calculation object. Only the per-step amounts are
		/// summed here from the step's own items, so the step rows need not add up to their group
		/// amount.
		/// </summary>
		private void SetKalkulierteDaten(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK kalkulationK)
		{
			//Alle Kostenstellen in dieser Tabelle löschen
			if(ItemsCount > 0)Items.Clear();

			//Reihenfolge der einzufügenden Nodes wichtig
			Items.Sortable = false;

			//
			//	MaterialNode "Material" anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// font is the shared bold 12-pixel Arial. Group rows and their amount cells use it,
			// while detail rows keep the control's default font.
			materialNode.Font = font;
			materialNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Material");
			materialNode.SubItems[chBetrag.Index].Font = font;
			// The group amount is the calculation's Materialkosten, not a sum of the child rows
			// built below.
			materialNode.SubItems[chBetrag.Index].Text = kalkulationK.Materialkosten.ToString(anzahlNachkommaGeld);
			// Sorting is also turned off on the group's own children, so the material overhead row
			// stays after the work-step rows added in the loop.
			materialNode.Items.Sortable = false;
			Items.Add(materialNode);//einhängen

			//AG.Bs - Knoten einen nach den andern
			foreach(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag in kalkulationK.Technologiegrößen)
			{
                //AG.Bs - AG-Knoten
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem agFremdNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
				// agKosten starts at zero. It becomes either the outsourced total or the sum of
				// the step's material amounts, depending on the outsourcing flag.
				decimal agKosten = 0;
				if(ag.Fremdgefertigt)
				{
					// For an outsourced step the whole external price counts as its material-side
					// cost, and the quantity cell shows the outsourced quantity. No material items
					// are listed for it.
					agKosten = ag.PreisFremdleistungGesamt;
					agFremdNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} [ fremdgefertigt ]",ag.StrArbeitsgangBezeichnung);
					agFremdNode.SubItems[chMenge.Index].Text = ag.MengeFremdfertigungGesamt.ToString(anzahlNachkomma);
					agFremdNode.SubItems[chBetrag.Index].Text = ag.PreisFremdleistungGesamt.ToString(anzahlNachkommaGeld);
					// Tag keeps the source work-step object on the row, so code that holds the row
					// can reach the step's data.
					agFremdNode.Tag = ag;
				}
				else if(!ag.Fremdgefertigt)
				{
					// An in-house step shows its plain name and no quantity. Its amount is the sum
					// of its material items.
					agFremdNode.SubItems[chKostenbereich.Index].Text = ag.StrArbeitsgangBezeichnung;
					agFremdNode.Tag = ag;
					//Material zählen, wenn vorhanden
					for(int i = 0;i < ag.MaterialCollectionProAG.Count;i++)
					{
						// Adds up DecBetrag over the step's materials. With no materials the sum
						// stays 0.
						agKosten += ag.MaterialCollectionProAG[i].DecBetrag;
					}
				}

				//AG.Bs - AG-Knoten - Betrag
				agFremdNode.SubItems[chBetrag.Index].Text = agKosten.ToString(anzahlNachkommaGeld);
                // Every step, in-house or outsourced, gets a row under Material, in the order of
                // Technologiegrößen.
                materialNode.Items.Add(agFremdNode);


                //Wenn Material vorhanden und nicht fremgefertigt ist dann einhängen
				if(ag.MaterialCollectionProAG.Count > 0 && !ag.Fremdgefertigt)
				{
					//AG.Bs - Material-Node
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					materialKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Materialeinzelkosten");
					agFremdNode.Items.Add(materialKostenNode);//einhängen

					//alle Materialien einhängen
					foreach(PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten material in ag.MaterialCollectionProAG)
					{
						// One row per material of the step: its name in the position column, its
						// quantity and its amount. The MaterialDaten object is kept in Tag.
						WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem matNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);//Knoten anlegen
						matNode.SubItems[chKalkulationsposition.Index].Text = material.StrMatBezeichnung;
						matNode.SubItems[chMenge.Index].Text = material.WertEinh.ToString(anzahlNachkomma);
						matNode.SubItems[chBetrag.Index].Text = material.DecBetrag.ToString(anzahlNachkommaGeld);
						matNode.Tag = material;
						materialKostenNode.Items.Add(matNode);//einhängen
					}					
				}
			}
			//
			//	MaterialGemeinkostenNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialgemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// The material overhead amount and rate come from the calculation object, not from the
			// step sums above.
			materialgemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Materialgemeinkosten");
			materialgemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Materialgemeinkosten.ToString(anzahlNachkommaGeld);		
			// A rate of 12.5 with an "N2" pattern becomes "12.50", which is then placed into the
			// translated "{0}%" pattern.
			materialgemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",kalkulationK.Materialgemeinkostenzuschlagssatz.ToString(anzahlNachkomma));
			// Added after the loop, so the overhead is the last child of the Material group.
			materialNode.Items.Add(materialgemeinKostenNode);//einhängen


			//
			//	FertigungNode "Fertigung" anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// Second top-level group. Its amount is the calculation's Fertigungskosten.
			fertigungNode.Font = font;
			fertigungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigung");
			fertigungNode.SubItems[chBetrag.Index].Font = font;
			fertigungNode.SubItems[chBetrag.Index].Text = kalkulationK.Fertigungskosten.ToString(anzahlNachkommaGeld);
			fertigungNode.Items.Sortable = false;
			Items.Add(fertigungNode);//einhängen

			//Alle AG-Knoten mit Fertigungsdaten einrichten
			foreach(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag in kalkulationK.Technologiegrößen)
			{
				// Outsourced steps are skipped here because their whole cost already appears under
				// Material.
				if(!ag.Fremdgefertigt)
				{
					//AG.Fe - AG-Node anlegen
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem AGNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					AGNode.SubItems[chKostenbereich.Index].Text = ag.StrArbeitsgangBezeichnung;
					AGNode.Tag = ag;
					// agKostenFer adds the wage values of both the employee entries and the labour
					// pool entries of this step.
					decimal agKostenFer = 0;

					//AG.Fe - Fertigungsnode und Lohnpoolnode einrichten, wenn vorhanden
					if(ag.FertigungsCollectionProAG.Count > 0 || ag.LohnPoolCollectionProAG.Count > 0)
					{
						//	FertigungNode "Fertigung" anlegen
						WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem agFertigungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
						agFertigungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungseinzelkosten");
						AGNode.Items.Add(agFertigungNode);//einhängen

						//Alle Fertigungsdaten anhängen
						for(int f = 0;f < ag.FertigungsCollectionProAG.Count;f++)
						{
							PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten fertigungsDaten = ag.FertigungsCollectionProAG[f];
							// Lohn.Wert is added to a decimal, so it must convert to decimal. The
							// same value is shown in the row's amount cell.
							agKostenFer += fertigungsDaten.Lohn.Wert;

							WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsposNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
							// Employee entries show the employee name in the position column and
							// the working hours as quantity.
							fertigungsposNode.SubItems[chKalkulationsposition.Index].Text = fertigungsDaten.StrMitarbeiterName;
							fertigungsposNode.SubItems[chMenge.Index].Text = fertigungsDaten.ArbeitsStunden.ToString(anzahlNachkomma);
							fertigungsposNode.SubItems[chBetrag.Index].Text = fertigungsDaten.Lohn.Wert.ToString(anzahlNachkommaGeld);
							// The FertigungsDaten object is kept in Tag for later access from the
							// row.
							fertigungsposNode.Tag = fertigungsDaten;
							agFertigungNode.Items.Add(fertigungsposNode);//einhängen
						}

						//Alle Lohnpooldaten anhängen
						for(int f = 0;f < ag.LohnPoolCollectionProAG.Count;f++)
						{
							PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten lohnpoolDaten = ag.LohnPoolCollectionProAG[f];
							// Labour pool wages go into the same step sum and under the same
							// sub-row as employee wages. They are listed after the employees.
							agKostenFer += lohnpoolDaten.Lohn.Wert;

							WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsposNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
							// Labour pool rows show the pool name where employee rows show a
							// person's name.
							fertigungsposNode.SubItems[chKalkulationsposition.Index].Text = lohnpoolDaten.StrLohnPoolName;
							fertigungsposNode.SubItems[chMenge.Index].Text = lohnpoolDaten.ArbeitsStunden.ToString(anzahlNachkomma);
							fertigungsposNode.SubItems[chBetrag.Index].Text = lohnpoolDaten.Lohn.Wert.ToString(anzahlNachkommaGeld);
							fertigungsposNode.Tag = lohnpoolDaten;
							agFertigungNode.Items.Add(fertigungsposNode);//einhängen
						}
						// The step amount is the sum of all its wage entries. An employee with 120
						// and a pool with 80 give 200.00.
						AGNode.SubItems[chBetrag.Index].Text = agKostenFer.ToString(anzahlNachkommaGeld);
						// The step row is attached to the group only after its children are in
						// place, and only when it has wage entries.
						fertigungNode.Items.Add(AGNode);//einhängen

					}	
				}
			}
			//
			//	FertigungsGemeinkosten anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsgemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// The manufacturing overhead amount and rate come from the calculation object and
			// follow all step rows.
			fertigungsgemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsgemeinkosten");
			fertigungsgemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Fertigungsgemeinkosten.ToString(anzahlNachkommaGeld);
			fertigungsgemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",kalkulationK.Fertigungsgemeinkostenzuschlagssatz.ToString(anzahlNachkomma));
			fertigungNode.Items.Add(fertigungsgemeinKostenNode);//einhängen

			//
			//	FertigungsSondereinzelNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsSondereinzelNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// Special direct costs of manufacturing show an amount but no rate.
			fertigungsSondereinzelNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungssondereinzelkosten");
			fertigungsSondereinzelNode.SubItems[chBetrag.Index].Text = kalkulationK.Fertigungssondereinzelkosten.ToString(anzahlNachkommaGeld);
			fertigungNode.Items.Add(fertigungsSondereinzelNode);//einhängen

			//
			//	HerstellkostenNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem herstellkostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// First total row at top level. Its amount cell is bold and underlined and shows the
			// value after a translated "= " prefix, for example "= 1,234.56".
			herstellkostenNode.Font = font;
			herstellkostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Herstellkosten");
			herstellkostenNode.SubItems[chBetrag.Index].Font = font_underline;
			herstellkostenNode.SubItems[chBetrag.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("= {0}",kalkulationK.Herstellkosten.ToString(anzahlNachkommaGeld));
			Items.Add(herstellkostenNode);//einhängen

			//
			//	VerwaltungNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem verwaltungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// The Verwaltung group is built first, and its overhead child is attached before the
			// group joins the tree.
			verwaltungNode.Font = font;
			verwaltungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwaltung");
			verwaltungNode.SubItems[chBetrag.Index].Font = font;
			verwaltungNode.SubItems[chBetrag.Index].Text = kalkulationK.Verwaltungskosten.ToString(anzahlNachkommaGeld);

			//
			//	VerwaltungsGemeinkosten anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem verwaltungGemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			verwaltungGemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwaltungsgemeinkosten");
			verwaltungGemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Verwaltungsgemeinkosten.ToString(anzahlNachkommaGeld);
			verwaltungGemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",kalkulationK.Verwaltungsgemeinkostenzuschlagssatz.ToString(anzahlNachkomma));		
			// Administration overhead amount and rate both come from the calculation object.
			verwaltungNode.Items.Add(verwaltungGemeinKostenNode);//einhängen
			// Added after Herstellkosten, which keeps the cost-sheet order at top level.
			Items.Add(verwaltungNode);//einhängen

			//
			//	VertriebNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// The sales group is attached right away, and its two children follow.
			vertriebNode.Font = font;
			vertriebNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertrieb");
			vertriebNode.SubItems[chBetrag.Index].Font = font;
			vertriebNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebskosten.ToString(anzahlNachkommaGeld);
			vertriebNode.Items.Sortable = false;
			Items.Add(vertriebNode);//einhängen

			//
			//	VertriebsGemeinkosten anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebsGemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// The sales overhead shows its amount and its rate from the calculation object.
			vertriebsGemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertriebsgemeinkosten");
			vertriebsGemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebsgemeinkosten.ToString(anzahlNachkommaGeld);
			vertriebsGemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",kalkulationK.Vertriebsgemeinkostenzuschlagssatz.ToString(anzahlNachkomma));		
			vertriebNode.Items.Add(vertriebsGemeinKostenNode);//einhängen

			//
			//	VertriebsSondereinzel anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebsSondereinzelKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// Special direct costs of sales show an amount but no rate.
			vertriebsSondereinzelKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertriebssondereinzelkosten");
			vertriebsSondereinzelKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebssondereinzelkosten.ToString(anzahlNachkommaGeld);
			vertriebNode.Items.Add(vertriebsSondereinzelKostenNode);//einhängen

			//
			//	SelbstkostenNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem selbstkostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// Final total row, formatted like Herstellkosten, with Selbstkosten from the
			// calculation object.
			selbstkostenNode.Font = font;
			selbstkostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Selbstkosten");
			selbstkostenNode.SubItems[chBetrag.Index].Font = font_underline;
			selbstkostenNode.SubItems[chBetrag.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("= {0}",kalkulationK.Selbstkosten.ToString(anzahlNachkommaGeld));		
			Items.Add(selbstkostenNode);//einhängen
			
		}
		/// <summary>
		/// Cost-area layout for the differentiated VK calculation. It builds the same group and
		/// total rows as the multi-stage layout but sets only labels and fonts. No amounts, rates
		/// or work-step rows are written, so the value columns stay empty.
		/// </summary>
		private void SetKalkulierteDaten(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK kalkulationK)
		{
			//Alle Kostenstellen in dieser Tabelle löschen
			if(ItemsCount > 0)Items.Clear();

			//Reihenfolge der einzufügenden Knoten wichtig
			Items.Sortable = false;

			//
			//	MaterialNode "Material" anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// The bold font is applied to the group row and its amount cell even though the amount
			// cell stays empty here.
			materialNode.Font = font;
			materialNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Material");
			materialNode.SubItems[chBetrag.Index].Font = font;
			materialNode.Items.Sortable = false;
			Items.Add(materialNode);//einhängen

			//	MaterialGemeinkosten anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialgemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			materialgemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Materialgemeinkosten");
			// The material overhead row has a label only.
			materialNode.Items.Add(materialgemeinKostenNode);//einhängen


			//
			//	FertigungNode "Fertigung" anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			fertigungNode.Font = font;
			fertigungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigung");
			fertigungNode.SubItems[chBetrag.Index].Font = font;
			fertigungNode.Items.Sortable = false;
			// Fertigung gets no child rows in this layout.
			Items.Add(fertigungNode);//einhängen

			//kein Arbeitsgang einrichten weil diese bei der DifferenzeirtenZuschlagsk. nicht gebraucht werden

			//	HerstellkostenNode anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem herstellkostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			herstellkostenNode.Font = font;
			herstellkostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Herstellkosten");
			herstellkostenNode.SubItems[chBetrag.Index].Font = font_underline;
			// The total row keeps the underlined font but receives no value.
			Items.Add(herstellkostenNode);//einhängen

			//
			//	VerwaltungNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem verwaltungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			verwaltungNode.Font = font;
			verwaltungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwaltung");
			verwaltungNode.SubItems[chBetrag.Index].Font = font;

			//	VerwaltungsGemeinkosten anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem verwaltungGemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			verwaltungGemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwaltungsgemeinkosten");
			verwaltungNode.Items.Add(verwaltungGemeinKostenNode);//einhängen
			// As in the multi-stage layout, Verwaltung is attached only after its child.
			Items.Add(verwaltungNode);//einhängen

			//
			//	VertriebNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebNode.Font = font;
			vertriebNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertrieb");
			vertriebNode.SubItems[chBetrag.Index].Font = font;
			vertriebNode.Items.Sortable = false;
			Items.Add(vertriebNode);//einhängen

			//	VertriebsGemeinkosten anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebsGemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebsGemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertriebsgemeinkosten");
			// The sales overhead row has a label only.
			vertriebNode.Items.Add(vertriebsGemeinKostenNode);//einhängen

			//	VertriebsSondereinzel anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebsSondereinzelKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebsSondereinzelKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertriebssondereinzelkosten");
			// The special direct costs row of sales has a label only.
			vertriebNode.Items.Add(vertriebsSondereinzelKostenNode);//einhängen

			//
			//	SelbstkostenNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem selbstkostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			selbstkostenNode.Font = font;
			selbstkostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Selbstkosten");
			selbstkostenNode.SubItems[chBetrag.Index].Font = font_underline;
			// The last top-level row. Its amount cell is formatted but left empty.
			Items.Add(selbstkostenNode);//einhängen
		}
			/// <summary>
		/// Setzt die Kalkulierten Daten
		///
		/// </summary>
		/// <param name="kalkulationK"> </param>
		public void SetKalkulierteDatenArbeitsgänge(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.KalkulationK kalkulationK)
		{
			//Prüfen ob null Referenze
			if(kalkulationK == null)
			{
				// Null is rejected in the same way as in SetKalkulierteDaten, before any row is
				// removed.
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Kalkulationsobjekt ist nicht korrekt instanziert"));
			}

			//Prüfen ob kalkulationK in den konkreten Typen castbar ist
			if(kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK)
			{
				// Dispatches on the runtime type in the same order as SetKalkulierteDaten. An
				// unmatched type leaves the tree as it was.
				SetKalkulierteDatenArbeitsgänge((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK)kalkulationK);
			}
			else if (kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK)
			{
				SetKalkulierteDatenArbeitsgänge((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK)kalkulationK);
			}
			else if (kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK)
			{
				SetKalkulierteDatenArbeitsgänge((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK)kalkulationK);
			}
			else if (kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationTK)
			{
				SetKalkulierteDatenArbeitsgänge((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationTK)kalkulationK);
			}
		}

		/// <summary>
		///  Füllen des TreeViews mit Daten aus den Technologiedaten
		///  Hier wird das Panel nach Arbeitsgängen sortiert
		/// </summary>
		/// <param name="kalkulationK"></param>
		private void SetKalkulierteDatenArbeitsgänge(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK kalkulationK)
		{
			//Alle Kostenstellen in dieser Tabelle löschen
			if(ItemsCount > 0)Items.Clear();
			// With sorting off, the step rows keep the order of Technologiegrößen, and the special
			// direct costs and totals stay below them.
			Items.Sortable = false;

			//AG.Bs - Knoten einen nach den andern
			foreach(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag in kalkulationK.Technologiegrößen)
			{
				//Reihenfolge der Knoten wichtig - leider kann dies bei der Initialisierung des Baumes wegen des 1..*-Verhaältnisses nicht stattfinden, deswegen hier
				decimal agSummeKosten = 0;

				//AG-Knoten anlegen
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem agNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
				// Each work step is a bold top-level row here, and material and manufacturing are
				// nested inside it.
				agNode.Font = font;
				agNode.SubItems[chBetrag.Index].Font = font;

				// An in-house step shows only its name. Its amount is written at the end of the
				// loop body, once material and manufacturing are summed.
				if(!ag.Fremdgefertigt)
				{
					agNode.SubItems[chKostenbereich.Index].Text = ag.StrArbeitsgangBezeichnung;
				}
				else if(ag.Fremdgefertigt)
				{
					agNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} [ fremdgefertigt ]",ag.StrArbeitsgangBezeichnung);
					// An outsourced step gets its quantity and external price directly, and no
					// sub-rows follow for it.
					agNode.SubItems[chMenge.Index].Text = ag.MengeFremdfertigungGesamt.ToString(anzahlNachkomma);
					agNode.SubItems[chBetrag.Index].Text = ag.PreisFremdleistungGesamt.ToString(anzahlNachkommaGeld);
					// For an outsourced step this is the only contribution to agSummeKosten.
					agSummeKosten += ag.PreisFremdleistungGesamt;
				}
				// Only the step row carries a Tag in this layout. The material and wage rows below
				// it have none.
				agNode.Tag = ag;
				agNode.Items.Sortable = false;
				// The step row joins the tree before its children are built. Items added later
				// still appear under it.
				Items.Add(agNode);

				//AG.Bs - Material
				if(!ag.Fremdgefertigt)
				{
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem agMaterialNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					agMaterialNode.Items.Sortable = false;
					agMaterialNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Material");
					agNode.Items.Add(agMaterialNode);//einhängen

					//Material 	- MaterialeinzelKosten
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					materialKostenNode.Items.Sortable = false;
					materialKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Materialeinzelkosten");
					agMaterialNode.Items.Add(materialKostenNode);

					//Betrag ITERIEREN
					decimal agMatPreis = 0;
					// Lists each material under Materialeinzelkosten and adds its amount to
					// agMatPreis.
					for(int j = 0;j < ag.MaterialCollectionProAG.Count;j++)
					{
						PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten material = ag.MaterialCollectionProAG[j];
							
						WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem matNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);//Knoten anlegen
						// Sorting is off down to the leaf rows, so materials stay in collection
						// order.
						matNode.Items.Sortable = false;
						matNode.SubItems[chKalkulationsposition.Index].Text = material.StrMatBezeichnung;
						matNode.SubItems[chMenge.Index].Text = material.WertEinh.ToString(anzahlNachkomma);
						matNode.SubItems[chBetrag.Index].Text = material.DecBetrag.ToString(anzahlNachkommaGeld);
						materialKostenNode.Items.Add(matNode);

						//AG.Bs - Summe der Materialeinzelkosten pro AG
						agMatPreis += material.DecBetrag;
					}
					// The Materialeinzelkosten row shows the step's material sum, for example 100
					// + 50 = 150.00.
					materialKostenNode.SubItems[chBetrag.Index].Text = agMatPreis.ToString(anzahlNachkommaGeld);

					//	MaterialGemeinkosten
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialgemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);				
					materialgemeinKostenNode.Items.Sortable = false;
					materialgemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Materialgemeinkosten");
					materialgemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",kalkulationK.Materialgemeinkostenzuschlagssatz.ToString(anzahlNachkomma));
					// The material overhead is recomputed per step from the step's material sum
					// and the calculation's rate. For example, 150 × 10 / 100 = 15. This differs
					// from the other layouts, which show the calculation's stored overhead total.
					decimal MatgZuschlag = agMatPreis*kalkulationK.Materialgemeinkostenzuschlagssatz/100;
					materialgemeinKostenNode.SubItems[chBetrag.Index].Text = MatgZuschlag.ToString(anzahlNachkommaGeld);
					agMaterialNode.Items.Add(materialgemeinKostenNode);
					// The step's material block is direct material plus overhead: 150 + 15 = 165.
					decimal maWert = agMatPreis + MatgZuschlag;
					agMaterialNode.SubItems[chBetrag.Index].Text = (maWert).ToString(anzahlNachkommaGeld);		
					// The material block is added to the step total before manufacturing.
					agSummeKosten += maWert;
				}

				//AG.Fe - Fertigung
				if(!ag.Fremdgefertigt)
				{
					// The manufacturing block of the step: Fertigungseinzelkosten first, then
					// Fertigungsgemeinkosten.
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem agFertigungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					agFertigungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigung");
					agFertigungNode.Items.Sortable = false;
					agNode.Items.Add(agFertigungNode);//einhängen

					//Fertigung - Fertigungseinzelkosten
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem agFertigungEinzelNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					agFertigungEinzelNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungseinzelkosten");
					agFertigungEinzelNode.Items.Sortable = false;
					agFertigungNode.Items.Add(agFertigungEinzelNode);//einhängen

					//Zuschläge nach Arbeitsgang ermitteln
					decimal fertigungsKostenAG = 0;
					// Employee wage rows come first, then labour pool rows, all under the same
					// Fertigungseinzelkosten row.
					for(int f = 0;f < ag.FertigungsCollectionProAG.Count;f++)
					{
						PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten fertigungsDaten = ag.FertigungsCollectionProAG[f];
						WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsposNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
						fertigungsposNode.Items.Sortable = false;
						fertigungsposNode.SubItems[chKalkulationsposition.Index].Text = fertigungsDaten.StrMitarbeiterName;
						fertigungsposNode.SubItems[chMenge.Index].Text = fertigungsDaten.ArbeitsStunden.ToString(anzahlNachkomma);
						fertigungsposNode.SubItems[chBetrag.Index].Text = fertigungsDaten.Lohn.Wert.ToString(anzahlNachkommaGeld);
						agFertigungEinzelNode.Items.Add(fertigungsposNode);
						// Employee wages and labour pool wages share one sum, fertigungsKostenAG.
						fertigungsKostenAG += fertigungsDaten.Lohn.Wert;
					}
					//Zuschläge nach Arbeitsgang ermitteln
					for(int f = 0;f < ag.LohnPoolCollectionProAG.Count;f++)
					{
						PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten lohnpoolDaten = ag.LohnPoolCollectionProAG[f];
						WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsposNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
						fertigungsposNode.Items.Sortable = false;
						fertigungsposNode.SubItems[chKalkulationsposition.Index].Text = lohnpoolDaten.StrLohnPoolName;
						fertigungsposNode.SubItems[chMenge.Index].Text = lohnpoolDaten.ArbeitsStunden.ToString(anzahlNachkomma);
						fertigungsposNode.SubItems[chBetrag.Index].Text = lohnpoolDaten.Lohn.Wert.ToString(anzahlNachkommaGeld);
						agFertigungEinzelNode.Items.Add(fertigungsposNode);
						// Labour pool wages are added to the same sum, so the overhead below is
						// based on both kinds.
						fertigungsKostenAG += lohnpoolDaten.Lohn.Wert;
					}
					//Betrag setzen
					agFertigungEinzelNode.SubItems[chBetrag.Index].Text = fertigungsKostenAG.ToString(anzahlNachkommaGeld);

					//Fertigung - Fertigungsgemeinkosten
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem agFertigungGkNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					agFertigungGkNode.Items.Sortable = false;
					agFertigungGkNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsgemeinkosten");
					agFertigungGkNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",kalkulationK.Fertigungsgemeinkostenzuschlagssatz.ToString(anzahlNachkomma));
					// Per-step manufacturing overhead from the calculation's rate: 200 × 50 / 100
					// = 100.
					decimal fertigungsgemeinkostenAG = fertigungsKostenAG*kalkulationK.Fertigungsgemeinkostenzuschlagssatz/100;
					agFertigungGkNode.SubItems[chBetrag.Index].Text = fertigungsgemeinkostenAG.ToString(anzahlNachkommaGeld);
					agFertigungNode.Items.Add(agFertigungGkNode);
					// The manufacturing block is direct wages plus overhead: 200 + 100 = 300.
					decimal fertigungsWert = fertigungsKostenAG + fertigungsgemeinkostenAG;
					agFertigungNode.SubItems[chBetrag.Index].Text = fertigungsWert.ToString(anzahlNachkommaGeld);

					//AG.Bs - AGGesamt Fertigung
					agSummeKosten += fertigungsWert;
					//AG.Bs - AGGesamt
					agNode.SubItems[chBetrag.Index].Text = agSummeKosten.ToString(anzahlNachkommaGeld);
				}
			}
			//
			//	FertigungsSondereinzelNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsSondereinzelNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// The special direct costs of manufacturing are not split per step, so they form one
			// top-level row after all steps.
			fertigungsSondereinzelNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungssondereinzelkosten");
			fertigungsSondereinzelNode.SubItems[chBetrag.Index].Text = kalkulationK.Fertigungssondereinzelkosten.ToString(anzahlNachkommaGeld);
			fertigungsSondereinzelNode.Items.Sortable = false;
			// The following rows repeat the cost-sheet tail, with every amount taken from the
			// calculation object.
			Items.Add(fertigungsSondereinzelNode);//einhängen

			//
			//	HerstellkostenNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem herstellkostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			herstellkostenNode.Font = font;
			herstellkostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Herstellkosten");
			herstellkostenNode.SubItems[chBetrag.Index].Font = font_underline;
			herstellkostenNode.SubItems[chBetrag.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("= {0}",kalkulationK.Herstellkosten.ToString(anzahlNachkommaGeld));
			// The Herstellkosten total is the calculation's value and is not derived from the step
			// totals shown above.
			Items.Add(herstellkostenNode);//einhängen

			//
			//	VerwaltungNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem verwaltungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			verwaltungNode.Font = font;
			verwaltungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwaltung");
			verwaltungNode.SubItems[chBetrag.Index].Font = font;
			// The Verwaltung group amount comes from the calculation's Verwaltungskosten.
			verwaltungNode.SubItems[chBetrag.Index].Text = kalkulationK.Verwaltungskosten.ToString(anzahlNachkommaGeld);

			//
			//	VerwaltungsGemeinkosten anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem verwaltungGemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			verwaltungGemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwaltungsgemeinkosten");
			verwaltungGemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Verwaltungsgemeinkosten.ToString(anzahlNachkommaGeld);
			verwaltungGemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",kalkulationK.Verwaltungsgemeinkostenzuschlagssatz.ToString(anzahlNachkomma));
			verwaltungNode.Items.Add(verwaltungGemeinKostenNode);//einhängen
			// Attached after its overhead child, as in the cost-area layout.
			Items.Add(verwaltungNode);//einhängen

			//
			//	VertriebNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebNode.Font = font;
			vertriebNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertrieb");
			vertriebNode.SubItems[chBetrag.Index].Font = font;
			// The Vertrieb group amount comes from the calculation's Vertriebskosten.
			vertriebNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebskosten.ToString(anzahlNachkommaGeld);
			vertriebNode.Items.Sortable = false;
			Items.Add(vertriebNode);//einhängen

			//
			//	VertriebsGemeinkosten anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebsGemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebsGemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertriebsgemeinkosten");
			vertriebsGemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebsgemeinkosten.ToString(anzahlNachkommaGeld);
			vertriebsGemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",kalkulationK.Vertriebsgemeinkostenzuschlagssatz.ToString(anzahlNachkomma));
			vertriebNode.Items.Add(vertriebsGemeinKostenNode);//einhängen

			//
			//	VertriebsSondereinzel anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebsSondereinzelKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebsSondereinzelKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertriebssondereinzelkosten");
			vertriebsSondereinzelKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebssondereinzelkosten.ToString(anzahlNachkommaGeld);
			vertriebNode.Items.Add(vertriebsSondereinzelKostenNode);//einhängen

			//
			//	SelbstkostenNode anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem selbstkostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			selbstkostenNode.Font = font;
			selbstkostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Selbstkosten");
			selbstkostenNode.SubItems[chBetrag.Index].Font = font_underline;
			// The Selbstkosten total comes from the calculation object.
			selbstkostenNode.SubItems[chBetrag.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("= {0}",kalkulationK.Selbstkosten.ToString(anzahlNachkommaGeld));
			Items.Add(selbstkostenNode);//einhängen
		}

		#endregion
		/*
		 *  Füllen des TreeViews mit Daten aus den Technologiedaten
		 */
		#region SetKalkulierteDatenMatRess
		/// <summary>
		/// Füllen des TreeViews mit Daten aus den Technologiedaten
		/// </summary>
		/// <param name="kalkulationK"> </param>
		public void SetKalkulierteDatenMatRess(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.KalkulationK kalkulationK)
		{
			//Prüfen ob null Referenze
			if(kalkulationK == null)
			{
				// Null is rejected before the header texts change and before any row is removed.
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Kalkulationsobjekt ist nicht korrekt instanziert"));
			}

			// Both headers stay renamed after this call, including when the calculation type
			// matches no overload.
			chKostenbereich.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Kostenbereich / Kalkulationsposition");
			chKalkulationsposition.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Technologieposition");

			// Dispatches on the runtime type in the same order as the other entry points.
			if(kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK)
			{
				SetKalkulierteDatenMatRess((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK)kalkulationK);
			}
			else if(kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK)
			{
				SetKalkulierteDatenMatRess((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK)kalkulationK);
			}
			else if(kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK)
			{
				SetKalkulierteDatenMatRess((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationTK)kalkulationK);
			}
			else if (kalkulationK  is PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationTK)
			{
				SetKalkulierteDatenMatRess((PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationTK)kalkulationK);
			}
		}
		/// <summary>
		/// Resource layout. Under Material it shows outsourced steps and one row per distinct
		/// material, each with a child per work step that uses it. Under Fertigung it shows one row
		/// per distinct employee and per distinct labour pool, with per-step children. Grouping
		/// uses three Hashtables whose comparers match keys by ID, so item objects with the same ID
		/// from different steps fall into one group.
		/// </summary>
		private void SetKalkulierteDatenMatRess(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.MehrstufigeZuschlagskalkulationVK kalkulationK)
		{
			//Alle Kostenstellen in dieser Tabelle löschen
			if(ItemsCount > 0)Items.Clear();

			//Reihenfolge der einzufügenden Knoten wichtig
			Items.Sortable = false;

			//
			//	MaterialNode "Material" anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			// The Material group amount is the calculation's Materialkosten.
			materialNode.Font = font;
			materialNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Material");
			materialNode.SubItems[chBetrag.Index].Font = font;
			materialNode.SubItems[chBetrag.Index].Text = kalkulationK.Materialkosten.ToString(anzahlNachkommaGeld);
			materialNode.Items.Sortable = false;
			Items.Add(materialNode);//einhängen

			//AG.Bs - Materialeinzelkosten einhängen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialeinzelNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			materialeinzelNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Materialeinzelkosten");
			// This sub-row receives both the outsourced step rows and the material groups, and its
			// amount is their combined sum.
			materialNode.Items.Add(materialeinzelNode);

			/*
			 *	Ressourcen-Sortierung des Baumes
			 */
			//Sortierer
			KalkulationsTreeView.HashTableCompareMaterial comparer = new KalkulationsTreeView.HashTableCompareMaterial();
			System.Collections.Hashtable ht = new System.Collections.Hashtable(comparer);

			// summeGesMaterial collects the outsourced prices and the amounts of all materials.
			decimal summeGesMaterial = 0;
			//Die Arbeitsgänge durchlaufen
			foreach(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag in kalkulationK.Technologiegrößen)
			{
				if(!ag.Fremdgefertigt)
				{
					//Alle Materialien durchlaufen
					foreach(PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten kalkMatDaten in ag.MaterialCollectionProAG)
					{	//Operationen unterscheiden
						// The Hashtable indexer returns null for a missing key. That marks the
						// first occurrence of a MatID, and a new list with one entry is stored for
						// it. Because Add runs only in this case, no duplicate key is ever added.
						if(ht[kalkMatDaten] == null)
						{
							KalkulationsTreeView.MatertialArbeitsgang matNode = new KalkulationsTreeView.MatertialArbeitsgang();
							// The holder pairs the material entry with the step it belongs to, so
							// the group can list the step name later.
							matNode.kalkMatDaten = kalkMatDaten;
							matNode.ag_mit_Technologiedaten =ag;
							System.Collections.ArrayList a = new System.Collections.ArrayList();
							a.Add(matNode);
							ht.Add(kalkMatDaten,a);
						}
						else
						{
							KalkulationsTreeView.MatertialArbeitsgang matNode = new KalkulationsTreeView.MatertialArbeitsgang();
							matNode.kalkMatDaten = kalkMatDaten;
							matNode.ag_mit_Technologiedaten =ag;
							// The list is a reference object, so adding to the fetched list
							// updates the table entry without storing it again.
							System.Collections.ArrayList a = (System.Collections.ArrayList)ht[kalkMatDaten];
							a.Add(matNode);
						}
					}
				}
				else if(ag.Fremdgefertigt)
				{
					// An outsourced step becomes a row directly under Materialeinzelkosten. Its
					// materials are not grouped.
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem nodeFremd = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					nodeFremd.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} [ fremdgefertigt]",ag.StrArbeitsgangBezeichnung);

					nodeFremd.SubItems[chMenge.Index].Text = ag.MengeFremdfertigungGesamt.ToString(anzahlNachkomma);
					nodeFremd.SubItems[chBetrag.Index].Text = ag.PreisFremdleistungGesamt.ToString(anzahlNachkommaGeld);
					// These rows are added during the loop, before any material group, so they
					// come first under the sub-row.
					materialeinzelNode.Items.Add(nodeFremd);
					// The outsourced price counts toward the direct material sum shown on the
					// sub-row.
					summeGesMaterial += ag.PreisFremdleistungGesamt;
				}
			}
			/*
			 * Jetzte müssen noch eine Ebene für jedes Material angelegt werden - mit Unterknoten für jeden Arbeitsgang
			 */
			foreach(PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten matDaten in ht.Keys)
			{
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem nodeMaterial = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
				// The group label is the name of the first MaterialDaten stored for this MatID.
				nodeMaterial.SubItems[chKostenbereich.Index].Text = matDaten.StrMatBezeichnung;
				materialeinzelNode.Items.Add(nodeMaterial);

				// The quantity sum starts as null and is accumulated with the WertEinheit +
				// operator.
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit summeMengeMaterial = null;
				decimal summeMaterialeinzelNode = 0;

				foreach(KalkulationsTreeView.MatertialArbeitsgang kmd in (System.Collections.ArrayList)ht[matDaten])
				{

					// Each list has at least one entry, because a list is created only together
					// with its first pair.
					summeMengeMaterial += kmd.kalkMatDaten.WertEinh;
					summeMaterialeinzelNode += kmd.kalkMatDaten.DecBetrag;
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem nodeMatAG = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					// In this layout the position column of a child row names the work step, not
					// the material.
					nodeMatAG.SubItems[chKalkulationsposition.Index].Text = kmd.ag_mit_Technologiedaten.StrArbeitsgangBezeichnung;
					nodeMatAG.SubItems[chMenge.Index].Text = kmd.kalkMatDaten.WertEinh.ToString(anzahlNachkomma);
					nodeMatAG.SubItems[chBetrag.Index].Text = kmd.kalkMatDaten.DecBetrag.ToString(anzahlNachkommaGeld);
					nodeMaterial.Items.Add(nodeMatAG);
				}
				// For example, MatID 7 used with 30 in one step and 20 in another gives one group
				// of 50 with two child rows.
				summeGesMaterial += summeMaterialeinzelNode;
				nodeMaterial.SubItems[chMenge.Index].Text = summeMengeMaterial.ToString(anzahlNachkomma);
				// The group row shows the summed quantity and amount over all steps that use the
				// material.
				nodeMaterial.SubItems[chBetrag.Index].Text = summeMaterialeinzelNode.ToString(anzahlNachkommaGeld);
			}
			//gesammelte Summe des DIREK-Materials angeben
			materialeinzelNode.SubItems[chBetrag.Index].Text = summeGesMaterial.ToString(anzahlNachkommaGeld);

			/*
			 * Ende der Material-Sortierung
			 */
			//	MaterialGemeinkosten anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem materialgemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			materialgemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Materialgemeinkosten");
			// The rate and amount of the material overhead come from the calculation object, not
			// from summeGesMaterial.
			decimal matGemeinkosten = kalkulationK.Materialgemeinkostenzuschlagssatz;
			materialgemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",matGemeinkosten.ToString(anzahlNachkomma));
			materialgemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Materialgemeinkosten.ToString(anzahlNachkommaGeld);
			materialgemeinKostenNode.Items.Sortable = false;
			// Added after Materialeinzelkosten, so the overhead is the last child of Material.
			materialNode.Items.Add(materialgemeinKostenNode);//einhängen

			/*
			 *	FertigungsRessourcen-Sortierung des Baumes
			 */
			//Sortierer
			KalkulationsTreeView.HashTableCompareMitarbeiter comparer1 = new KalkulationsTreeView.HashTableCompareMitarbeiter();
			// Groups the employee entries of all steps by MitarbeiterID, in the same way as the
			// materials.
			System.Collections.Hashtable ht1 = new System.Collections.Hashtable(comparer1);
			//Die Arbeitsgänge durchlaufen
			foreach(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag in kalkulationK.Technologiegrößen)
			{
				// Outsourced steps contribute no wage rows in this layout.
				if(!ag.Fremdgefertigt)
				{
					//Alle Fertigungsdaten durchlaufen
					foreach(PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten kalkFertDaten in ag.FertigungsCollectionProAG)
					{
						//Operationen unterscheiden
						if(ht1[kalkFertDaten] == null)
						{
							KalkulationsTreeView.MitarbeiterArbeitsgang matNode = new KalkulationsTreeView.MitarbeiterArbeitsgang();
							matNode.kalkFertDaten = kalkFertDaten;
							matNode.ag_mit_Technologiedaten =ag;
							System.Collections.ArrayList a = new System.Collections.ArrayList();
							a.Add(matNode);
							ht1.Add(kalkFertDaten,a);
						}
						else
						{
							KalkulationsTreeView.MitarbeiterArbeitsgang matNode = new KalkulationsTreeView.MitarbeiterArbeitsgang();
							matNode.kalkFertDaten = kalkFertDaten;
							matNode.ag_mit_Technologiedaten =ag;
							System.Collections.ArrayList a = (System.Collections.ArrayList)ht1[kalkFertDaten];
							a.Add(matNode);
						}
					}
				}
			}

			//
			//	FertigungNode "Fertigung" anlegen
			//
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			fertigungNode.Font = font;
			fertigungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigung");
			fertigungNode.SubItems[chBetrag.Index].Font = font;
			// The Fertigung group amount comes from the calculation's Fertigungskosten, not from
			// the sums below.
			fertigungNode.SubItems[chBetrag.Index].Text = kalkulationK.Fertigungskosten.ToString(anzahlNachkommaGeld);
			fertigungNode.Items.Sortable = false;
			Items.Add(fertigungNode);//einhängen

			//Fertigung - Fertigungseinzelkosten
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem agFertigungEinzelNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			agFertigungEinzelNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungseinzelkosten");
			// Employee groups and labour pool groups share this one sub-row.
			fertigungNode.Items.Add(agFertigungEinzelNode);//einhängen
			// nodeMitarbeiter and nodeAG are reused for every employee group, labour pool group
			// and step row created below.
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem nodeMitarbeiter;
			//Alle Fertigungsknoten mit FertigungsDaten einrichten
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem nodeAG;
			// dsumme_ges_fert collects the wages of all employee groups and all labour pool
			// groups.
			decimal dsumme_ges_fert = 0;
			// Employee groups appear in Hashtable enumeration order.
			foreach(PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten kalkFertDaten in ht1.Keys)
			{
				nodeMitarbeiter = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
				// The label is the name on the first FertigungsDaten stored for this
				// MitarbeiterID.
				nodeMitarbeiter.SubItems[chKostenbereich.Index].Text = kalkFertDaten.StrMitarbeiterName;
				agFertigungEinzelNode.Items.Add(nodeMitarbeiter);

				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit summeArbeitszeitMitarb = null;
				decimal summeFertkostenMitarb = 0;
				foreach(KalkulationsTreeView.MitarbeiterArbeitsgang kmd in (System.Collections.ArrayList)ht1[kalkFertDaten])
				{
					summeArbeitszeitMitarb += kmd.kalkFertDaten.ArbeitsStunden;
					// For example, one employee with 3 hours and 60 in one step and 2 hours and 40
					// in another gives one group with 5 hours and 100.
					summeFertkostenMitarb += kmd.kalkFertDaten.Lohn.Wert;
					nodeAG = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					// Child rows name the work step and show that step's hours and wage for this
					// employee.
					nodeAG.SubItems[chKalkulationsposition.Index].Text = kmd.ag_mit_Technologiedaten.StrArbeitsgangBezeichnung;
					nodeAG.SubItems[chMenge.Index].Text = kmd.kalkFertDaten.ArbeitsStunden.ToString(anzahlNachkomma);
					nodeAG.SubItems[chBetrag.Index].Text = kmd.kalkFertDaten.Lohn.Wert.ToString(anzahlNachkommaGeld);
					nodeMitarbeiter.Items.Add(nodeAG);
				}
				// The employee row shows the summed hours and wages across steps.
				nodeMitarbeiter.SubItems[chMenge.Index].Text = summeArbeitszeitMitarb.ToString(anzahlNachkomma);
				nodeMitarbeiter.SubItems[chBetrag.Index].Text = summeFertkostenMitarb.ToString(anzahlNachkommaGeld);
				dsumme_ges_fert += summeFertkostenMitarb;
			}
			//Knoten für Lohnpool einhängen
			KalkulationsTreeView.HashTableCompareLohnPool comparer2 = new KalkulationsTreeView.HashTableCompareLohnPool();
			// Labour pools are grouped by LohnpoolID in a separate table, so a pool and an
			// employee are never merged.
			System.Collections.Hashtable ht2 = new System.Collections.Hashtable(comparer2);
			//Die Arbeitsgänge durchlaufen
			foreach(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag in kalkulationK.Technologiegrößen)
			{
				// Only in-house steps contribute labour pool rows.
				if(!ag.Fremdgefertigt)
				{
					//Alle Lohnpooldaten durchlaufen
					foreach( PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten kalkLohnPoolDaten in ag.LohnPoolCollectionProAG)
					{
						//Operationen unterscheiden
						if(ht2[kalkLohnPoolDaten] == null)
						{
							KalkulationsTreeView.LohnpoolArbeitsgang lohnpoolNode = new KalkulationsTreeView.LohnpoolArbeitsgang();
							lohnpoolNode.kalkLohnPoolDaten = kalkLohnPoolDaten;
							lohnpoolNode.ag_mit_Technologiedaten =ag;
							System.Collections.ArrayList a = new System.Collections.ArrayList();
							a.Add(lohnpoolNode);
							ht2.Add(kalkLohnPoolDaten,a);
						}
						else
						{
							KalkulationsTreeView.LohnpoolArbeitsgang lohnpoolNode = new KalkulationsTreeView.LohnpoolArbeitsgang();
							lohnpoolNode.kalkLohnPoolDaten = kalkLohnPoolDaten;
							lohnpoolNode.ag_mit_Technologiedaten =ag;
							System.Collections.ArrayList a = (System.Collections.ArrayList)ht2[kalkLohnPoolDaten];
							a.Add(lohnpoolNode);
						}
					}
				}
			}

			// Labour pool groups follow the employee groups under the same sub-row, in Hashtable
			// order.
			foreach(PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten kalkLohnPoolDaten in ht2.Keys)
			{
				nodeMitarbeiter = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
				// The label is the name on the first LohnPoolDaten stored for this LohnpoolID.
				nodeMitarbeiter.SubItems[chKostenbereich.Index].Text = kalkLohnPoolDaten.StrLohnPoolName;
				agFertigungEinzelNode.Items.Add(nodeMitarbeiter);

				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit summeArbeitszeitLohnPool = null;
				decimal summeFertkostenLohnPool = 0;

				foreach(KalkulationsTreeView.LohnpoolArbeitsgang kmd in (System.Collections.ArrayList)ht2[kalkLohnPoolDaten])
				{
					summeArbeitszeitLohnPool += kmd.kalkLohnPoolDaten.ArbeitsStunden;
					summeFertkostenLohnPool += kmd.kalkLohnPoolDaten.Lohn.Wert;
					nodeAG = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
					// The step name goes into the position column, with the step's hours and wage
					// for this pool.
					nodeAG.SubItems[chKalkulationsposition.Index].Text = kmd.ag_mit_Technologiedaten.StrArbeitsgangBezeichnung;
					nodeAG.SubItems[chMenge.Index].Text = kmd.kalkLohnPoolDaten.ArbeitsStunden.ToString(anzahlNachkomma);
					nodeAG.SubItems[chBetrag.Index].Text = kmd.kalkLohnPoolDaten.Lohn.Wert.ToString(anzahlNachkommaGeld);
					nodeMitarbeiter.Items.Add(nodeAG);
				}
				// The pool row shows the summed hours and wages across steps.
				nodeMitarbeiter.SubItems[chMenge.Index].Text = summeArbeitszeitLohnPool.ToString(anzahlNachkomma);
				nodeMitarbeiter.SubItems[chBetrag.Index].Text = summeFertkostenLohnPool.ToString(anzahlNachkommaGeld);
				dsumme_ges_fert += summeFertkostenLohnPool;
			}
			// For example, employee groups of 200 and labour pools of 80 give 280.00 on
			// Fertigungseinzelkosten.
			agFertigungEinzelNode.SubItems[chBetrag.Index].Text = dsumme_ges_fert.ToString(anzahlNachkommaGeld);		

			//	FertigungsGemeinkosten anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsgemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			fertigungsgemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsgemeinkosten");
			// The rate and amount of the manufacturing overhead come from the calculation object,
			// not from dsumme_ges_fert.
			decimal fertGemeinkostensatz = kalkulationK.Fertigungsgemeinkostenzuschlagssatz;
			fertigungsgemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",fertGemeinkostensatz.ToString(anzahlNachkomma));		
			decimal fertGemeinkosten = kalkulationK.Fertigungsgemeinkosten;
			fertigungsgemeinKostenNode.SubItems[chBetrag.Index].Text = fertGemeinkosten.ToString(anzahlNachkommaGeld);
			fertigungsgemeinKostenNode.Items.Sortable = false;
			fertigungNode.Items.Add(fertigungsgemeinKostenNode);//einhängen

			//	FertigungsSondereinzelNode anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem fertigungsSondereinzelNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			fertigungsSondereinzelNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungssondereinzelkosten");
			// The special direct costs of manufacturing come from the calculation object.
			fertigungsSondereinzelNode.SubItems[chBetrag.Index].Text = kalkulationK.Fertigungssondereinzelkosten.ToString(anzahlNachkommaGeld);
			fertigungsSondereinzelNode.Items.Sortable = false;
			fertigungNode.Items.Add(fertigungsSondereinzelNode);//einhängen

			//	HerstellkostenNode anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem herstellkostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			herstellkostenNode.Font = font;
			herstellkostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Herstellkosten");
			herstellkostenNode.SubItems[chBetrag.Index].Font = font_underline;
			// The total row is the calculation's Herstellkosten, shown bold and underlined with
			// the "= " prefix.
			herstellkostenNode.SubItems[chBetrag.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("= {0}",kalkulationK.Herstellkosten.ToString(anzahlNachkommaGeld));
			Items.Add(herstellkostenNode);//einhängen

			//	VerwaltungNode anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem verwaltungNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			verwaltungNode.Font = font;
			verwaltungNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwaltung");
			verwaltungNode.SubItems[chBetrag.Index].Font = font;
			// The Verwaltung group amount is the calculation's Verwaltungskosten.
			verwaltungNode.SubItems[chBetrag.Index].Text = kalkulationK.Verwaltungskosten.ToString(anzahlNachkommaGeld);

			//	VerwaltungsGemeinkosten anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem verwaltungGemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			verwaltungGemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwaltungsgemeinkosten");
			verwaltungGemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Verwaltungsgemeinkosten.ToString(anzahlNachkommaGeld);
			// The administration overhead rate is shown with the quantity pattern inside the
			// "{0}%" pattern.
			decimal verGemeinkostensatz = kalkulationK.Verwaltungsgemeinkostenzuschlagssatz;
			verwaltungGemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",verGemeinkostensatz.ToString(anzahlNachkomma));		
			verwaltungNode.Items.Add(verwaltungGemeinKostenNode);//einhängen
			// Attached after its overhead child, as in the other layouts.
			Items.Add(verwaltungNode);//einhängen

			//	VertriebNode anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebNode.Font = font;
			vertriebNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertrieb");
			vertriebNode.SubItems[chBetrag.Index].Font = font;
			// The Vertrieb group amount is the calculation's Vertriebskosten.
			vertriebNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebskosten.ToString(anzahlNachkommaGeld);
			vertriebNode.Items.Sortable = false;
			Items.Add(vertriebNode);//einhängen

			//	VertriebsGemeinkosten anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebsGemeinKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebsGemeinKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertriebsgemeinkosten");
			vertriebsGemeinKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebsgemeinkosten.ToString(anzahlNachkommaGeld);
			// The sales overhead rate is formatted the same way as the other rates.
			decimal vertGemeinkostensatz = kalkulationK.Vertriebsgemeinkostenzuschlagssatz;
			vertriebsGemeinKostenNode.SubItems[chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}%",vertGemeinkostensatz.ToString(anzahlNachkomma));		
			vertriebNode.Items.Add(vertriebsGemeinKostenNode);//einhängen

			//	VertriebsSondereinzel anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem vertriebsSondereinzelKostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			vertriebsSondereinzelKostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Vertriebssondereinzelkosten");
			// The special direct costs of sales come from the calculation object.
			vertriebsSondereinzelKostenNode.SubItems[chBetrag.Index].Text = kalkulationK.Vertriebssondereinzelkosten.ToString(anzahlNachkommaGeld);
			vertriebNode.Items.Add(vertriebsSondereinzelKostenNode);//einhängen

			//	SelbstkostenNode anlegen
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem selbstkostenNode = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[Columns.Count]);
			selbstkostenNode.Font = font;
			selbstkostenNode.SubItems[chKostenbereich.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Selbstkosten");
			selbstkostenNode.SubItems[chBetrag.Index].Font = font_underline;
			// The closing total row is the calculation's Selbstkosten.
			selbstkostenNode.SubItems[chBetrag.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("= {0}",kalkulationK.Selbstkosten.ToString(anzahlNachkommaGeld));		
			Items.Add(selbstkostenNode);//einhängen
			
		}
		#endregion


		#region Komponenten Konstruktor-Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			chKostenbereich = new System.Windows.Forms.ColumnHeader();
			chKalkulationsposition = new System.Windows.Forms.ColumnHeader();
			chMenge = new System.Windows.Forms.ColumnHeader();
			chBetrag = new System.Windows.Forms.ColumnHeader();
			chZuschlagssatz = new System.Windows.Forms.ColumnHeader();
			chKostenbereich.Text =  "Kostenbereiche / Technologiepositionen";
			chKostenbereich.Width = 238;

			chKalkulationsposition.Text =  "Kalkulationsposition";
			chKalkulationsposition.Width = 128;

			chMenge.Text =  "Menge";
			chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chMenge.Width = 92;

			chBetrag.Text =  "Betrag";
			chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chBetrag.Width = 92;

			chZuschlagssatz.Text =  "Zuschlagssatz";
			chZuschlagssatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chZuschlagssatz.Width = 101;

			Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																		 chKostenbereich,
																		 chKalkulationsposition,
																		 chMenge,
																		 chBetrag,
																		 chZuschlagssatz});
			Size = new System.Drawing.Size(664, 392);
		}
		#endregion

		/// <summary>
		/// A static field shared by all instances. It is bold Arial 12 measured in pixels rather
		/// than points, and is used for group rows and their amount cells.
		/// </summary>
		private static System.Drawing.Font font = new System.Drawing.Font("Arial",12,System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Pixel);
		/// <summary>
		/// The same font with underline added, used only for the amount cells of the Herstellkosten
		/// and Selbstkosten totals.
		/// </summary>
		private static System.Drawing.Font font_underline = new System.Drawing.Font("Arial",12,System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline,System.Drawing.GraphicsUnit.Pixel);

		#region Klasse zur Verwaltung der Arbeitsgänge mit der M:N-Sortierung nach Ressourcen
		/// <summary>
		/// Pairs one material entry with the work step it came from. Lists of these pairs are the
		/// values of the material Hashtable.
		/// </summary>
		private class MatertialArbeitsgang
		{
			/// <summary>
			/// The material entry of the pair. Its quantity and amount feed the group sums and the
			/// child row.
			/// </summary>
			public PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten kalkMatDaten;
			/// <summary>
			/// The step whose name labels the child row under the material group.
			/// </summary>
			public PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag_mit_Technologiedaten;

			/// <summary>
			/// Both fields get fresh default instances here. Every creation site in this class
			/// overwrites both fields right after construction.
			/// </summary>
			public MatertialArbeitsgang()
			{
				kalkMatDaten = new PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten();
				ag_mit_Technologiedaten = new PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten();
			}
		}
		/// <summary>
		/// Pairs one employee wage entry with its work step for the employee Hashtable.
		/// </summary>
		private class MitarbeiterArbeitsgang
		{
			/// <summary>
			/// The wage entry whose hours and wage are shown and summed per employee.
			/// </summary>
			public PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten kalkFertDaten;
			public PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag_mit_Technologiedaten;

			/// <summary>
			/// Both fields are overwritten by every creation site in this class, as in the material
			/// holder.
			/// </summary>
			public MitarbeiterArbeitsgang()
			{
				kalkFertDaten = new PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten();
				ag_mit_Technologiedaten = new PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten();
			}
		}
		/// <summary>
		/// Pairs one labour pool entry with its work step for the labour pool Hashtable.
		/// </summary>
		private class LohnpoolArbeitsgang
		{
			/// <summary>
			/// The pool entry whose hours and wage are shown and summed per pool.
			/// </summary>
			public PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten kalkLohnPoolDaten;
			public PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten ag_mit_Technologiedaten;

			/// <summary>
			/// Both fields are overwritten by every creation site in this class.
			/// </summary>
			public LohnpoolArbeitsgang()
			{
				kalkLohnPoolDaten = new PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten();
				ag_mit_Technologiedaten = new PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.AG_mit_Technologiedaten();
			}
		}
		#endregion
		
		#region Klassen für Hashtable zum Sortieren der Materialien nach Ressourcen
		/// <summary>
		/// Makes a Hashtable treat MaterialDaten objects with the same MatID as one key. Equals and
		/// GetHashCode must both be based on MatID: equal IDs must give equal hash codes, or a
		/// lookup would miss the existing group and hit a new bucket.
		/// </summary>
		private class HashTableCompareMaterial : System.Collections.IEqualityComparer, System.Collections.IComparer
		{
			#region IEqualityComparer Member
			/// <summary>
			/// Both arguments are cast to MaterialDaten, so any other key type throws
			/// InvalidCastException.
			/// </summary>
			public bool Equals(object x, object y)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten)x;
				PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten o2 = (PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten)y;
				// Comparer.Default uses the IComparable of the ID type, so the IDs 5 and 5 compare
				// as 0 and count as equal.
				return (System.Collections.Comparer.Default.Compare(o1.MatID, o2.MatID) == 0);
			}
			public int GetHashCode(object obj)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten)obj; 
				// Uses the same field as Equals, which keeps hash and equality consistent.
				return o1.MatID.GetHashCode() ;
			}

			#endregion
			#region IComparer Member
			/// <summary>
			/// Orders by MatID, returning a negative, zero or positive value as Comparer.Default
			/// does.
			/// </summary>
			public int Compare(object x, object y)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten)x;
				PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten o2 = (PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten)y;
				return System.Collections.Comparer.Default.Compare(o1.MatID, o2.MatID);
			}

			#endregion
		}
		/// <summary>
		/// The same scheme as the material comparer, keyed by MitarbeiterID on FertigungsDaten.
		/// </summary>
		private class HashTableCompareMitarbeiter : System.Collections.IEqualityComparer, System.Collections.IComparer
		{
			#region IEqualityComparer Member
			public bool Equals(object x, object y)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten)x;
				PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten o2 = (PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten)y;
				// Two wage entries with the same MitarbeiterID count as one employee, whatever
				// step they belong to.
				return (System.Collections.Comparer.Default.Compare(o1.MitarbeiterID, o2.MitarbeiterID) == 0);
			}
			public int GetHashCode(object obj)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten)obj; 
				// Hashes the same ID that Equals compares, so matching entries land in the same
				// bucket.
				return o1.MitarbeiterID.GetHashCode() ;
			}

			#endregion
			#region IComparer Member
			/// <summary>
			/// Orders wage entries by MitarbeiterID.
			/// </summary>
			public int Compare(object x, object y)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten)x;
				PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten o2 = (PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten)y;
				return System.Collections.Comparer.Default.Compare(o1.MitarbeiterID, o2.MitarbeiterID);
			}

			#endregion
		}
		/// <summary>
		/// The same scheme keyed by LohnpoolID on LohnPoolDaten.
		/// </summary>
		private class HashTableCompareLohnPool : System.Collections.IEqualityComparer, System.Collections.IComparer
		{
			#region IEqualityComparer Member
			public bool Equals(object x, object y)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten)x;
				PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten o2 = (PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten)y;
				// Two pool entries with the same LohnpoolID count as one labour pool.
				return (System.Collections.Comparer.Default.Compare(o1.LohnpoolID, o2.LohnpoolID) == 0);
			}
			public int GetHashCode(object obj)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten)obj; 
				// Hashes the same ID that Equals compares.
				return o1.LohnpoolID.GetHashCode() ;
			}

			#endregion
			#region IComparer Member
			/// <summary>
			/// Orders pool entries by LohnpoolID.
			/// </summary>
			public int Compare(object x, object y)
			{
				PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten o1 = (PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten)x;
				PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten o2 = (PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten)y;
				return System.Collections.Comparer.Default.Compare(o1.LohnpoolID, o2.LohnpoolID);
			}

			#endregion
		}		
		#endregion
	}
}
