/*
 * A WinForms user control in which the user chooses, for a technology being costed, which work
 * steps, materials, subassemblies and external services go into the calculation, and how each one
 * is produced. Initialize walks the technology recursively and builds tlvKalkulation as a tree.
 * Each tree item carries a KalkulationStatus and holds the domain object in Tag. OrganizeMask then
 * rebuilds tlvMaske as a flat list, in the same depth-first order, whose items share those Tags
 * and statuses. A left click in the first 64 pixels of a mask row picks one of four 16-pixel
 * boxes; a per-type state table computes the new status, the affected children are rebuilt and the
 * mask is regenerated, while scroll handlers keep both views on the same row offset and Validate
 * checks every mask row.
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using MaterialZuordnung = PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PPS.Enumerations;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Interfaces;
using WaWi.Artikel.Lagerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	/// <summary>
	/// Zusammenfassung für KalkulationsChoozer.
	/// </summary>
	public class KalkulationsChoozer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Collects the warnings that FindKalkulationStatusForBgPos appends when own production is
		/// allowed but the subassembly technology is not certified. Initialize resets it to empty.
		/// Later rebuilds of subassembly rows after a click append to it again without clearing it.
		/// </summary>
		public string MeldungsText = "";

		private Technologie technologie;
		/// <summary>
		/// This label is not created in InitializeComponent. UpdateStatusText does no work while it
		/// is null, so the multiple-material hint only appears once a label has been assigned to
		/// this public field.
		/// </summary>
		public System.Windows.Forms.Label LaStatusText;
		System.ComponentModel.IContainer components;
		/// <summary>
		/// The tree on the right shows number, description, type, quantities and stock for each
		/// row. It is the source from which the mask is rebuilt, and it is where the status
		/// produced by a click is stored.
		/// </summary>
		private KalkulationTreeView tlvKalkulation;
		/// <summary>
		/// The narrow list on the left that draws the selection boxes. Its rows correspond one to
		/// one, in order, with the depth-first rows of tlvKalkulation, so the two views must always
		/// be rebuilt together.
		/// </summary>
		private KalkulationmaskeTreeView tlvMaske;
		private System.Windows.Forms.ColumnHeader chMaske;
		private System.Windows.Forms.ColumnHeader chTree;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ImageList ilRaster;
		private System.Windows.Forms.ColumnHeader chMengeVar;
		private System.Windows.Forms.ColumnHeader chMengeFix;
		/// <summary>
		/// These labels sit above the mask at x 8, 23, 41 and 56 (lbOpt, lbEL, lbFL, lbLAG). Each
		/// falls inside one of the 16-pixel ranges of GetClickedBoxByX, so box 0 is optionality,
		/// box 1 own production, box 2 external service and box 3 stock or purchase.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirLabel lbEL;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbLAG;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbFL;
		private System.Windows.Forms.ColumnHeader chMengeLager;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbOpt;
		private System.Windows.Forms.ColumnHeader chMengeKBS;
		/// <summary>
		/// Comparers assigned to the two views. Both are set to column 0 with SortOrder.None, which
		/// matches the switched-off sorting.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
		private WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Zwischenspeicher der Lagerbestände je Variante
		/// </summary>
		private System.Collections.Generic.Dictionary<int, LagerMenge> htLagerbestand = new System.Collections.Generic.Dictionary<int, LagerMenge>();

		/// <summary>
		/// The designer controls are always built first. The mask's image list and the translated
		/// tooltips for the four box labels are only attached when User.Current is not null;
		/// otherwise the constructor returns before that setup.
		/// </summary>
		public KalkulationsChoozer()
		{
			// 
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			//
			// ZephirListView Properties
			//
			if( User.Current == null )
				return;
			
			this.tlvMaske.SmallImageList = this.ilRaster;

			this.toolTip1.SetToolTip(this.lbEL, Sprachtools.Translate("Eigenleistung"));
			this.toolTip1.SetToolTip(this.lbFL, Sprachtools.Translate("Fremdleistung"));
			this.toolTip1.SetToolTip(this.lbOpt, Sprachtools.Translate("Optionalität"));
			this.toolTip1.SetToolTip(this.lbLAG, Sprachtools.Translate("Lagerentnahme - Einkauf"));
		}

		/// <summary>
		/// Gibt die TreeView der Maske zurück
		/// </summary>
		public KalkulationmaskeTreeView KalkulationMaskeTreeView
		{
			get{ return this.tlvMaske; }
		}

		/// <summary>
		/// Gibt die TreeView der Kalkulation zurück
		/// </summary>
		public KalkulationTreeView KalkulationTreeView
		{
			get{ return this.tlvKalkulation; }
		}

		/// <summary>
		/// Initialsiert die Maske
		/// </summary>
		/// <param name="tech">Die zu kalkulierende Technologie</param>
		/// <returns>True, wenn der Kalkulationsdialog zu Auswahl bedarf</returns>
		public bool Initialize(Technologie tech)
		{
			// The method throws on null instead of building an empty tree. After this guard it
			// discards the message text and both views, so the control can be initialized again
			// with another technology. The htLagerbestand stock cache is not cleared here, so
			// stock figures fetched for a variant in an earlier call are reused.
			if(tech == null)
				throw new ApplicationException(Sprachtools.Translate("Die zu kalkulierende Technologie ist nicht initialisiert!"));
			
			this.MeldungsText = "";
			this.technologie = tech;

			//Liste säubern
			this.tlvKalkulation.Items.Clear();
			this.tlvMaske.Items.Clear();

			//Sortierbarkeit
			this.tlvKalkulation.Items.Sortable = false;
			// Sorting is off for both top-level collections, and every item created later turns it
			// off for its own children as well. Mask row n has to stay next to tree row n.
			this.tlvMaske.Items.Sortable = false;

			//Kalkulationsmaske bzw. Kalkulationsbaum füllen
			InsertTechnologie(this.technologie, null);
			OrganizeMask(); 
			UpdateStatusText();

			//Anzeige des Kalkulationsdialogs?
			return MustShowDialog(this.tlvMaske.Items);
		}

		/// <summary>
		/// Prüft ob die Kalkulationsmaske angezeigt werden muss
		/// </summary>
		/// <param name="tlvic">Die entsprechende Maskenzeile</param>
		/// <returns></returns>
		private static bool MustShowDialog(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection tlvic)
		{
			// Goes depth first over the given collection and each item's children. It returns true
			// at the first item whose status offers the user more than one possibility, as decided
			// by KalkulationStatus.HasItemMorePossibilities. An empty collection returns false, so
			// Initialize then reports that the dialog does not need to be shown.
			foreach(KalkulationMaskeTreeViewItem ktlvi in tlvic)
			{
				if(KalkulationStatus.HasItemMorePossibilities(ktlvi.KalkulationStatus))
					return true;

				if(MustShowDialog(ktlvi.Items))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Prüft ob bereits eine Zuordnung des übergebenen KalkulationTreeViewItem vorhanden ist.
		/// </summary>
		/// <param name="ktlvi">Das zu prüfende KalkulationTreeViewItem</param>
		/// <returns>true, wenn bereits zugeordnet</returns>
		private bool SchonZugeordnet(KalkulationTreeViewItem ktlvi)
		{
			//PositionsID oder Matzuordnungsid ermitteln
			int posID = 0;
			if(ktlvi.Tag is TechnologiePosition)
				posID = (ktlvi.Tag as TechnologiePosition).ID;
			else if(ktlvi.Tag is MaterialZuordnung.BaugruppenPosition)
				posID = (ktlvi.Tag as MaterialZuordnung.BaugruppenPosition).MatZuOrdnungID;
			else if(ktlvi.Tag is MaterialZuordnung.MaterialPosition)
				posID = (ktlvi.Tag as MaterialZuordnung.MaterialPosition).MatZuOrdnungID;

			//Durchlaufen
			foreach(WaWi.Artikel.Optionen.ArtikelOption2 ao in this.technologie.BasisArtikel.Optionen.Values)
			{
				foreach(WaWi.Artikel.GlobaleOptionen.GlobalerWert glob in ao.OptionsWerte)
				{
					foreach(WaWi.Artikel.Optionen.VariantenFertigungZuordnung objectType in ((WaWi.Artikel.Optionen.ArtikelOptionsWert2)glob).VariantenPPSCollection)
					{
						if(objectType.PPSObjektID == posID)
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Setzt die Grundauswahl für das übergebenen KalkulationTreeViewItem
		/// </summary>
		/// <param name="ktlvi">Das KalkulationTreeViewItem, dessen Basisselektion gefunden werden soll</param>
		private void SetItemNonOptional(KalkulationTreeViewItem ktlvi)
		{
			KalkulationStatus status = this.GetNewKalkualtionStati(ktlvi, 0);
			ktlvi.KalkulationStatus = status;
		}

		/// <summary>
		/// Baut die PlanungsTreeView auf.
		/// </summary>
		/// <param name="tech">Die aufzubauende Technologie</param>
		/// <param name="ktlviParent">Das zu erweiternde KalkulationTreeViewItem</param>
		private void InsertTechnologie(Technologie tech, KalkulationTreeViewItem ktlviParent)
		{
			KalkulationTreeViewItem ktlvi;
			KalkulationStatus status;

			//Liste der vorhandenen Optionalen Selektierten Posis, welche nur in Varianten verwendet werden
			System.Collections.Generic.Dictionary<int, TechnologiePosition> htAnzuzeigendeOptionsPosis = new System.Collections.Generic.Dictionary<int,TechnologiePosition>();

			//Normale TechPos
			foreach(TechnologiePosition techPos in tech.Positioncollection)
			{
				//Suche den dargestellten Status
				status = this.FindKalkulationStatusForTechPos(techPos);

				//Überspringen
				if(status == KalkulationStatus.AG_optional_nonselectedVariante)
				{
					// A position with status AG_optional_nonselectedVariante gets no row. It is
					// recorded by PosID and removed from the technology after the loop, because
					// removing it inside this foreach would change the collection being
					// enumerated. Two such positions with the same PosID would make Add throw.
					htAnzuzeigendeOptionsPosis.Add(techPos.PosID, techPos);
					continue;
				}

				//Darstellung in tlvKalkulation
				ktlvi = new KalkulationTreeViewItem(new string[this.tlvKalkulation.Columns.Count]);
				ktlvi.Items.Sortable = false;

				// Subitem slots are addressed by each header's Index. The string array was created
				// with one entry per column of tlvKalkulation, so every index used here exists.
				ktlvi.SubItems[this.chNummer.Index].Text		= techPos.Arbeitsgang.ArbeitsgangNummer;
				ktlvi.SubItems[this.chBezeichnung.Index].Text	= techPos.Arbeitsgang.Bezeichnung;
				ktlvi.SubItems[this.chTyp.Index].Text			= FAPositionsTyp.Arbeitsgang.Bezeichnung;
                // Quantities use the standard numeric format "n" followed by the PPS decimal
                // places from the setup. For example, with 3 places, 12.5 becomes "12.500". Group
                // and decimal separators follow the current culture.
                ktlvi.SubItems[this.chMengeVar.Index].Text = techPos.MengeVar.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
                ktlvi.SubItems[this.chMengeFix.Index].Text		= techPos.MengeFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
				// The Tag holds the TechnologiePosition object itself. The mask copy, the click
				// lookup through FindByTag, the status dispatch and Validate all identify rows by
				// this object and by its type.
				ktlvi.Tag										= techPos;

				//Set Status
				ktlvi.KalkulationStatus = status;

				//Zeile einfügen
				if(ktlviParent == null)
					this.tlvKalkulation.Items.Add(ktlvi);
				else
					ktlviParent.Items.Add(ktlvi);

				//Teilpositionen einfügen
				if(KalkulationStatus.MustShowMaterialUndBaugruppen(status))
				{
					// Children are only built when the status calls for them. UpdateTechPos
					// repeats the same two checks after a click changes the status, so the initial
					// build and a rebuild produce the same kind of subtree.
					InsertMaterialien(techPos, ktlvi);
					InsertBaugruppen(techPos, ktlvi);
				}

				// An external-service row is added whenever MustShowFremdleistung holds for the
				// status. InsertFremdleistungArtikel throws if the position has no FLTechPos.
				if(KalkulationStatus.MustShowFremdleistung(status))
					InsertFremdleistungArtikel(techPos, ktlvi);
			}

			//Technologivariante nochmals durchlaufen und gefunde optionale NichtVarianten Posis löschen
			if(htAnzuzeigendeOptionsPosis.Keys.Count > 0)
			{
				// The loop runs backwards so that removing the item at index i does not shift the
				// indexes still to be visited. The removal changes the technology object itself,
				// so these positions are also gone for every later use of it, including rebuilds
				// after clicks.
				for(int i = tech.Positioncollection.Count - 1; i >= 0; i--)
				{
					TechnologiePosition techPos = tech.Positioncollection[i];
					if(htAnzuzeigendeOptionsPosis.ContainsKey(techPos.PosID))
						tech.Positioncollection.Remove(techPos);
				}
			}


			//LabelMeldung
			UpdateStatusText();
		}

		/// <summary>
		/// Aktualisiert die übergebene KalkulationTreeViewItem, wenn sich der KalkulationStati des übergebenen KalkulationTreeViewItem ändert
		/// ausgehend von einer TechnologiePosition
		/// </summary>
		/// <param name="ktlvi"></param>
		private void UpdateTechPos(KalkulationTreeViewItem ktlvi)
		{
			// Called after a click has changed the status of a work-step row. The old children are
			// dropped and rebuilt from the new status. Deselecting an optional step removes its
			// material, subassembly and service rows; reselecting it recreates them with statuses
			// freshly derived from the model, so choices made earlier on those children are not
			// kept.
			if(!(ktlvi.Tag is TechnologiePosition))
				throw new ApplicationException(Sprachtools.Translate("Der Tag des KalkulationTreeViewItem ist keine Technologieposition!"));
			
			ktlvi.Items.Clear();

			if(KalkulationStatus.MustShowMaterialUndBaugruppen(ktlvi.KalkulationStatus))
			{
				InsertMaterialien((TechnologiePosition)ktlvi.Tag, ktlvi);
				InsertBaugruppen((TechnologiePosition)ktlvi.Tag, ktlvi);
			}

			if(KalkulationStatus.MustShowFremdleistung(ktlvi.KalkulationStatus))
				InsertFremdleistungArtikel((TechnologiePosition)ktlvi.Tag, ktlvi);
		}

		/// <summary>
		/// Aktualisiert die übergebene KalkulationTreeViewItem, wenn sich der KalkulationStati des übergebenen KalkulationTreeViewItem ändert
		/// ausgehend von einer BaugruppenPosition
		/// </summary>
		/// <param name="ktlvi"></param>
		private void UpdateBaugruppe(KalkulationTreeViewItem ktlvi)
		{
			// Same approach for a subassembly row. Its children are the positions of the
			// subassembly's own technology. They are rebuilt through InsertTechnologie only while
			// MustShowBaugruppenPositionen holds for the new status, so the recursion can go as
			// deep as the nested technologies go.
			if(!(ktlvi.Tag is MaterialZuordnung.BaugruppenPosition))
				throw new ApplicationException(Sprachtools.Translate("Der Tag des KalkulationTreeViewItem ist keine BaugruppenPosition!"));

			ktlvi.Items.Clear();

			if(KalkulationStatus.MustShowBaugruppenPositionen(ktlvi.KalkulationStatus))
				InsertTechnologie(((MaterialZuordnung.BaugruppenPosition)ktlvi.Tag).Technologie, ktlvi);
		}

		/// <summary>
		/// Baut zu einer einer übergebenen Technologieposition die Materialenliste auf.
		/// </summary>
		/// <param name="techPos">Die Technologieposition</param>
		/// <param name="ktlviParent">Das zu erweiternde KalkulationTreeViewItem</param>
		private void InsertMaterialien(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
		{
			KalkulationTreeViewItem ktlvi;
			KalkulationStatus status;

			//Liste der vorhandenen Optionalen Selektierten Posis, welche nur in Varianten verwendet werden
			System.Collections.Generic.Dictionary<int, MaterialZuordnung.MatZuordnungBaseDaten> htAnzuzeigendeOptionsPosis = new System.Collections.Generic.Dictionary<int, MaterialZuordnung.MatZuordnungBaseDaten>();

			//Materialen
			foreach(MaterialZuordnung.MaterialPosition matPos in techPos.MaterialCollection)
			{
				//status finden
				status = FindKalkulationStatusForMatPos(matPos);

				//Überspringen
				if(status == KalkulationStatus.MAT_optional_nonSelectedVariante)
				{
					// Deferred removal as for work steps, keyed by MatZuOrdnungID. The stored
					// MatZuordnungBaseDaten values are kept in the dictionary, but the removal
					// loop below only tests the key.
					htAnzuzeigendeOptionsPosis.Add(matPos.MatZuOrdnungID, matPos.GetMatZuordnungBaseDaten());
					continue;
				}

				//Darstellung in tlvKalkulation
				ktlvi = new KalkulationTreeViewItem(new string[this.tlvKalkulation.Columns.Count]);
				ktlvi.Items.Sortable = false;

				//Set Status
				ktlvi.KalkulationStatus = status;

				//Lagermenge, wenn vorhanden
				if(matPos.VariantenID > 1)
				{
					// Only rows with a VariantenID above 1 get stock figures; the others leave the
					// two stock columns empty.
					LagerMenge lagerMenge;
					// The stock and KBS figures for a variant are fetched once through
					// LagerInfo.GetBestandUndKBS, filled by ref into a new LagerMenge and cached
					// in htLagerbestand. A variant used by several material or subassembly rows
					// therefore costs one lookup. The cache is never cleared while the control
					// lives.
					if(!htLagerbestand.ContainsKey(matPos.VariantenID))
					{
						lagerMenge = new LagerMenge();
						LagerInfo.GetBestandUndKBS(matPos.VariantenID, true, ref lagerMenge.Bestand, ref lagerMenge.KBS, ref lagerMenge.Einheit);
						htLagerbestand.Add(matPos.VariantenID, lagerMenge);
					}
					else
						lagerMenge = htLagerbestand[matPos.VariantenID];
					
					// Both stock cells append the unit after the formatted number. For example,
					// Bestand 40 with 2 places and Einheit "kg" shows "40.00 kg" under an English
					// culture.
					ktlvi.SubItems[this.chMengeLager.Index].Text		= lagerMenge.Bestand.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " " + lagerMenge.Einheit;
					ktlvi.SubItems[this.chMengeKBS.Index].Text			= lagerMenge.KBS.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " " + lagerMenge.Einheit;
				}

				//Darstellung in tlvKalkulation weiter
				ktlvi.SubItems[this.chNummer.Index].Text		= matPos.PrintNummer;
				ktlvi.SubItems[this.chBezeichnung.Index].Text	= matPos.PrintBezeichnung;
				ktlvi.SubItems[this.chTyp.Index].Text			= FAPositionsTyp.Material.Bezeichnung;

                // GetMengeVar and MengeFix are only written when they are not null; otherwise the
                // quantity cells stay empty. GetMengeVar is called twice, once for the test and
                // once for the text.
                if (matPos.GetMengeVar() != null)
                    ktlvi.SubItems[this.chMengeVar.Index].Text = matPos.GetMengeVar().ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());

                if (matPos.MengeFix != null)
                    ktlvi.SubItems[this.chMengeFix.Index].Text = matPos.MengeFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());

				ktlvi.Tag										= matPos;

				//Zeile einfügen
				ktlviParent.Items.Add(ktlvi);
			}

			//Technologivariante nochmals durchlaufen und gefunde optionale NichtVarianten Posis löschen
			if(htAnzuzeigendeOptionsPosis.Keys.Count > 0)
			{
				// The loop runs backwards for the same index reason as in InsertTechnologie.
				// TableNeuSortieren is only called when at least one material was removed.
				for(int i = techPos.MaterialCollection.Count - 1; i >= 0; i--)
				{
					MaterialZuordnung.MaterialPosition matPos = techPos.MaterialCollection[i];
					if(htAnzuzeigendeOptionsPosis.ContainsKey(matPos.MatZuOrdnungID))
						techPos.MaterialCollection.Remove(matPos, true);
				}

				techPos.MaterialCollection.TableNeuSortieren();
			}

			//TreeViewItem ausklappen
			tlvKalkulation.IsLoading = true; // no Update Screenpos while expanding.
			// Every child-building method expands its parent when it finishes, so each subtree
			// appears fully opened. The mask is a flat list, and it relies on all tree rows being
			// visible to stay aligned with them.
			ktlviParent.ExpandAll();
			tlvKalkulation.IsLoading = false;
		}

		/// <summary>
		/// Baut zu einer einer übergebenen Technologieposition die Baugruppenliste auf.
		/// </summary>
		/// <param name="techPos">Die Technologieposition</param>
		/// <param name="ktlviParent">Das zu erweiternde KalkulationTreeViewItem</param>
		private void InsertBaugruppen(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
		{
			KalkulationTreeViewItem ktlvi;
			KalkulationStatus status;

			//Liste der vorhandenen Optionalen Selektierten Posis, welche nur in Varianten verwendet werden
			System.Collections.Generic.Dictionary<int, MaterialZuordnung.MatZuordnungBaseDaten> htAnzuzeigendeOptionsPosis = new System.Collections.Generic.Dictionary<int, MaterialZuordnung.MatZuordnungBaseDaten>();

			//Baugruppen
			foreach(MaterialZuordnung.BaugruppenPosition bgPos in techPos.BaugruppenCollection)
			{
				//status finden
				status = FindKalkulationStatusForBgPos(bgPos);

				//Überspringen
				if(status == KalkulationStatus.BG_optional_nonSelectedVariante)
				{
					// Same deferred removal for subassemblies, keyed by MatZuOrdnungID.
					htAnzuzeigendeOptionsPosis.Add(bgPos.MatZuOrdnungID, bgPos.GetMatZuordnungBaseDaten());
					continue;
				}

				//Darstellung in tlvKalkulation
				ktlvi = new KalkulationTreeViewItem(new string[this.tlvKalkulation.Columns.Count]);
				ktlvi.Items.Sortable = false;

				//Darstellung in tlvKalkulation
				ktlvi.SubItems[this.chNummer.Index].Text		= bgPos.Nummer;
				ktlvi.SubItems[this.chBezeichnung.Index].Text	= bgPos.Bezeichnung; 
				// Subassembly rows use the technology type's Bezeichnung in the type column, which
				// sets them apart from work steps and materials.
				ktlvi.SubItems[this.chTyp.Index].Text			= FAPositionsTyp.Technologie.Bezeichnung;

				//Lagermenge, wenn vorhanden
				if(bgPos.VariantenID > 1)
				{
					LagerMenge lagerMenge;
					if(!htLagerbestand.ContainsKey(bgPos.VariantenID))
					{
						lagerMenge = new LagerMenge();
						LagerInfo.GetBestandUndKBS(bgPos.VariantenID, true, ref lagerMenge.Bestand, ref lagerMenge.KBS, ref lagerMenge.Einheit);
						htLagerbestand.Add(bgPos.VariantenID, lagerMenge);
					}
					else
						lagerMenge = htLagerbestand[bgPos.VariantenID];
					
					ktlvi.SubItems[this.chMengeLager.Index].Text		= lagerMenge.Bestand.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " " + lagerMenge.Einheit;
					ktlvi.SubItems[this.chMengeKBS.Index].Text			= lagerMenge.KBS.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " " + lagerMenge.Einheit;
				}

                if (bgPos.GetMengeVar() != null)
                    ktlvi.SubItems[this.chMengeVar.Index].Text = bgPos.GetMengeVar().ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());

                if (bgPos.MengeFix != null)
                    ktlvi.SubItems[this.chMengeFix.Index].Text = bgPos.MengeFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());

				// The Tag and status are set, and the row is added, before the recursion below.
				// The nested InsertTechnologie call therefore builds the subassembly's own
				// positions as children of this row.
				ktlvi.Tag										= bgPos;

				//Set Status
				ktlvi.KalkulationStatus = status;

				//Zeile einfügen
				ktlviParent.Items.Add(ktlvi);

				//Teilpositionen der Subtechnologien einfügen
				if(KalkulationStatus.MustShowBaugruppenPositionen(status))
					InsertTechnologie(bgPos.Technologie, ktlvi);
			}

			//Technologivariante nochmals durchlaufen und gefunde optionale NichtVarianten Posis löschen
			if(htAnzuzeigendeOptionsPosis.Keys.Count > 0)
			{
				// Backwards removal loop, followed by TableNeuSortieren on the collection, only
				// when something was removed.
				for(int i = techPos.BaugruppenCollection.Count - 1; i >= 0; i--)
				{
					MaterialZuordnung.BaugruppenPosition bgPos = techPos.BaugruppenCollection[i];
					if(htAnzuzeigendeOptionsPosis.ContainsKey(bgPos.MatZuOrdnungID))
						techPos.BaugruppenCollection.Remove(bgPos, true);
				}

				techPos.BaugruppenCollection.TableNeuSortieren();
			}

			//TreeViewItem ausklappen
			tlvKalkulation.IsLoading = true; // no Update Screenpos while expanding.
			ktlviParent.ExpandAll();
			tlvKalkulation.IsLoading = false;
		}

		/// <summary>
		/// Baut zu einer einer übergebenen Technologieposition die Fremdleistung auf.
		/// </summary>
		/// <param name="techPos">Die Technologieposition</param>
		/// <param name="ktlviParent">Das zu erweiternde KalkulationTreeViewItem</param>
		private void InsertFremdleistungArtikel(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
		{
			//Darstellung in tlvKalkulation
			KalkulationTreeViewItem ktlvi = new KalkulationTreeViewItem(new string[this.tlvKalkulation.Columns.Count]);
			ktlvi.Items.Sortable = false;

			// A null FLTechPos throws, with the position number in the message so the user can
			// correct that position. The row's Tag is the FLTechPos rather than the work step,
			// which is how GetNewKalkualtionStati and Validate recognise service rows.
			if(techPos.FLTechPos != null)
			{
				ktlvi.SubItems[this.chNummer.Index].Text		= techPos.FLTechPos.ArtikelNummer;
				ktlvi.SubItems[this.chBezeichnung.Index].Text	= techPos.FLTechPos.ArtikelBezeichnung;
			}
			else
				throw new ApplicationException(Sprachtools.Translate("Die Fremdleistung für die Technologieposition: '{0}' ist nicht initialisiert! Bitte bearbeiten Sie dieses Technologieposition im Menü 'Technologie' !", techPos.PositionsNummer));

			ktlvi.SubItems[this.chTyp.Index].Text			= Sprachtools.Translate("Fremdleistung");
			ktlvi.Tag										= techPos.FLTechPos;
				
			//Set Status
			ktlvi.KalkulationStatus = FindKalkulationStatusForFremdleistung(techPos.FLTechPos);

			//Zeile einfügen
			ktlviParent.Items.Add(ktlvi);

			//TreeViewItem ausklappen
			tlvKalkulation.IsLoading = true; // no Update Screenpos while expanding.
			ktlviParent.ExpandAll();
			tlvKalkulation.IsLoading = false;
		}

		/// <summary>
		/// Findet den anzuzeigende KalkulationStatus für die entsprechende Technologieposition
		/// </summary>
		/// <param name="techPos"></param>
		/// <returns></returns>
		private KalkulationStatus FindKalkulationStatusForTechPos(TechnologiePosition techPos)
		{
			//"TechPos ist nicht optional und kann nur eigenleistet bzw. fremdleistet werden"
			if(techPos.OptionalSelected == OptionalSelected.NonOptional) 
			{
				// Each optionality maps to three statuses according to the two capabilities: both,
				// own production only, or external only. Having neither throws. For example,
				// OptionalAndSelected with CanEigenleistung true and CanFremdleistung false gives
				// AG_optional_selected_el_elSelected. The throw inside the conditional expression
				// requires C# 7.
				return (techPos.CanEigenleistung && techPos.CanFremdleistung) ? KalkulationStatus.AG_nonOptional_el_fl :
						(techPos.CanEigenleistung && !techPos.CanFremdleistung) ? KalkulationStatus.AG_nonOptional_el_elSelected : 
						(!techPos.CanEigenleistung && techPos.CanFremdleistung) ? KalkulationStatus.AG_nonOptional_fl_flSelected :
					throw new ApplicationException(Sprachtools.Translate( "Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!", techPos.Arbeitsgang.Bezeichnung));
			}
				//"TechPos ist optional und selektiert"
			else if(techPos.OptionalSelected == OptionalSelected.OptionalAndSelected)  
			{
				return (techPos.CanEigenleistung && techPos.CanFremdleistung) ? KalkulationStatus.AG_optional_selected_el_fl :
						(techPos.CanEigenleistung && !techPos.CanFremdleistung) ? KalkulationStatus.AG_optional_selected_el_elSelected :
						(!techPos.CanEigenleistung && techPos.CanFremdleistung) ? KalkulationStatus.AG_optional_selected_fl_flSelected :
					throw new ApplicationException(Sprachtools.Translate( "Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!", techPos.Arbeitsgang.Bezeichnung));
			}
			else if(techPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)  
			{
				return (techPos.CanEigenleistung && techPos.CanFremdleistung) ? KalkulationStatus.AG_optional_nonSelected_el_fl :
						(techPos.CanEigenleistung && !techPos.CanFremdleistung) ? KalkulationStatus.AG_optional_nonSelected_el :
						(!techPos.CanEigenleistung && techPos.CanFremdleistung) ? KalkulationStatus.AG_optional_nonSelected_fl :
					throw new ApplicationException(Sprachtools.Translate( "Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!", techPos.Arbeitsgang.Bezeichnung));
			}
			// Any other OptionalSelected value falls through to AG_optional_nonselectedVariante,
			// the status that InsertTechnologie hides and removes.
			return KalkulationStatus.AG_optional_nonselectedVariante;
		}

		/// <summary>
		/// Findet den anzuzeigende KalkulationStatus für die entsprechende Materialposition
		/// </summary>
		/// <param name="matPos"></param>
		/// <returns></returns>
		private KalkulationStatus FindKalkulationStatusForMatPos(MaterialZuordnung.MaterialPosition matPos)
		{
			//"MatPos ist nicht optional"
			if(matPos.OptionalSelected == OptionalSelected.NonOptional) 
			{
				// Material rows carry no choice of production method, so their status only mirrors
				// the four optionality values. Any other value throws.
				return KalkulationStatus.MAT_nonOptional;
			}
				//"MatPos ist optional, aber nicht selektiert"
			else if(matPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
			{
				return KalkulationStatus.MAT_optional_nonSelected;
			}
				//"MatPos ist optional und selektiert"
			else if(matPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
			{
				return KalkulationStatus.MAT_optional_selected;
			}
			else if(matPos.OptionalSelected == OptionalSelected.OptionalAndNonSelectedVariante)
			{
				// This is the status that InsertMaterialien skips and removes from the position.
				return KalkulationStatus.MAT_optional_nonSelectedVariante;
			}
				//Fehlermeldung, wenn Status undefiniert
			else
				throw new ApplicationException(Sprachtools.Translate("Die Materialposition '{0}' ist hinsichtlich ihrer Optionalität inkonsistent (nicht optional, optional + nicht selektiert, optional + selektiert)!", matPos.Bezeichnung));
		}

		/// <summary>
		/// Findet den anzuzeigende KalkulationStatus für die entsprechende Baugruppen
		/// </summary>
		/// <param name="bgPos"></param>
		/// <returns></returns>
		private KalkulationStatus FindKalkulationStatusForBgPos(MaterialZuordnung.BaugruppenPosition bgPos)
		{
			//Zertifiziert?
			bgPos.Technologie.SetStatusVonStammtechnologieÜbernehmen(true);
			// The subassembly's technology is first told to take its status from its master
			// technology. After that, only a certified technology allows own production, and
			// isZert gates every el status below.
			bool isZert = bgPos.Technologie.Status == TechnologieStatus.Zertifiziert;

			// The condition reduces to: own production possible, purchase possible, and technology
			// not certified. In that case a warning is appended, and the tests below fall back to
			// a purchase-only status.
			if(bgPos.CanEigenleistung != isZert && bgPos.CanEinkauf && bgPos.CanEigenleistung)
				this.MeldungsText += Sprachtools.Translate("Die Baugruppentechnologie '{0}' ist nicht zertifiziert. Die Fertigungsart Eigenleistung kann nicht gewählt werden.", bgPos.Bezeichnung);

			//"BgPos ist nicht optional"
			if(bgPos.OptionalSelected == OptionalSelected.NonOptional) 
			{
				// Within each optionality, own production counts only when the technology is
				// certified. For example, NonOptional with CanEigenleistung true, not certified
				// and CanEinkauf true fails the first two tests, and the third gives
				// BG_nonOptional_ek_ekSelected.
				if(bgPos.CanEigenleistung && isZert && bgPos.CanEinkauf)
					return KalkulationStatus.BG_nonOptional_el_ek;
				if(bgPos.CanEigenleistung && isZert && !bgPos.CanEinkauf)
					return KalkulationStatus.BG_nonOptional_el_elSelected;
				if(!(bgPos.CanEigenleistung && isZert) && bgPos.CanEinkauf)
					return KalkulationStatus.BG_nonOptional_ek_ekSelected;
			}
				//"BgPos ist optional, aber und nicht selektiert"
			else if(bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)  
			{
				if(bgPos.CanEigenleistung && isZert && bgPos.CanEinkauf)
					return KalkulationStatus.BG_optional_nonSelected_el_ek;
				if(bgPos.CanEigenleistung && isZert && !bgPos.CanEinkauf)
					return KalkulationStatus.BG_optional_nonSelected_el;
				if(!(bgPos.CanEigenleistung && isZert) && bgPos.CanEinkauf)
					return KalkulationStatus.BG_optional_nonSelected_ek;
			}
				//"BgPos ist optional und selektiert"
			else if(bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected) 
			{
				if(bgPos.CanEigenleistung && isZert && bgPos.CanEinkauf)
					return KalkulationStatus.BG_optional_selected_el_ek;
				if(bgPos.CanEigenleistung && isZert && !bgPos.CanEinkauf)
					return KalkulationStatus.BG_optional_selected_el_elSelected;
				if(!(bgPos.CanEigenleistung && isZert) && bgPos.CanEinkauf)
					return KalkulationStatus.BG_optional_selected_ek_ekSelected;
			}
			else if(bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelectedVariante)
			{
				// The status that InsertBaugruppen hides and removes.
				return KalkulationStatus.BG_optional_nonSelectedVariante;
			}
				//Fehlermeldung, wenn Status undefiniert
			else
				throw new ApplicationException(Sprachtools.Translate("Die Baugruppenposition '{0}' ist hinsichtlich ihrer Optionalität inkonsistent (nicht optional, optional + nicht selektiert, optional + selektiert)!", bgPos.Bezeichnung));

			//Fehlermeldung, wenn Fertigungsart undefiniert
			if(!isZert)
				throw new ApplicationException(Sprachtools.Translate("Die Baugruppentechnologie '{0}' ist nicht zertifiziert!", bgPos.Bezeichnung));

			// Reached only when an optionality branch matched but none of its three tests did.
			// That means CanEinkauf is false and own production is either impossible or not
			// certified. The uncertified case throws just before this line with its own message.
			throw new ApplicationException(Sprachtools.Translate("Die Baugruppenposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent. (Eigenleistung, Einkauf(Lager))!", bgPos.Bezeichnung));
		}

		/// <summary>
		/// Findet den anzuzeigende KalkulationStatus für die entsprechende Fremdleistung
		/// </summary>
		/// <param name="flTechPos"></param>
		/// <returns></returns>
		private KalkulationStatus FindKalkulationStatusForFremdleistung(FremdleistungTechPos flTechPos)
		{
			// Service rows have a single state. Every service row starts as FL_selected, and
			// GetNewKalkulationStatiFremdleistung never changes it.
			return KalkulationStatus.FL_selected;
		}

		/// <summary>
		/// Organisiert die Darstellung der Kalkulationsmaske
		/// </summary>
		private void OrganizeMask()
		{
			// The mask's current row offset is saved before the rebuild so that the mask can be
			// scrolled back to the same row afterwards.
			int iScrollOffsetY = this.tlvMaske.ScrollBarOffsetY();

			//Maske leeren
			this.tlvMaske.Items.Clear();

			//Kalkulationsbaum durchlaufen und Darstellung der Maske organisieren
			KalkulationMaskeTreeViewItem ktlviMaske;
			// Only top-level tree rows are iterated here. OrganizeMaskSubItems adds every
			// descendant right after its parent, depth first, to the same flat mask collection.
			// This matches the tree's display order as long as all tree rows are expanded.
			foreach(KalkulationTreeViewItem ktlvi in this.tlvKalkulation.Items)
			{
				ktlviMaske = new KalkulationMaskeTreeViewItem(new string[this.tlvMaske.Columns.Count]);
				ktlviMaske.Items.Sortable = false;
				ktlviMaske.KalkulationStatus = ktlvi.KalkulationStatus;
				// Sharing the Tag object is what lets tlvMaske_MouseUp find the matching tree row
				// through FindByTag. The status is copied so the mask can draw the same state.
				ktlviMaske.Tag = ktlvi.Tag;

                this.tlvMaske.Items.Add(ktlviMaske);

				OrganizeMaskSubItems(ktlvi);
			}

			//Korrespondierend zum Kalkulationsbaum scrollen
			if(this.tlvKalkulation.Items.Count > 0)
			{
				// Scroll takes pixels, so the saved row offset is multiplied by a tree row height.
				// For example, offset 4 with 17-pixel rows scrolls 68 pixels. tlvMaske_IsScrolled
				// then brings the tree to the same row.
				this.tlvMaske.Scroll(0, iScrollOffsetY * this.tlvKalkulation.Items[0].Bounds.Height);
				tlvMaske_IsScrolled(null,null);
			}
		}

		/// <summary>
		/// Organisiert rekursiv die Darstellung der Kalkulationsmaske
		/// </summary>
		/// <param name="ktviParent"></param>
		private void OrganizeMaskSubItems(KalkulationTreeViewItem ktviParent)
		{
			KalkulationMaskeTreeViewItem ktlviMaske;
			// Recursion over the tree's children. Mask items themselves never get children; every
			// row goes straight into tlvMaske.Items.
			foreach(KalkulationTreeViewItem ktlvi in ktviParent.Items)
			{
				ktlviMaske = new KalkulationMaskeTreeViewItem(new string[this.tlvMaske.Columns.Count]);
				ktlviMaske.Items.Sortable = false;
				ktlviMaske.KalkulationStatus = ktlvi.KalkulationStatus;
				ktlviMaske.Tag = ktlvi.Tag;

                this.tlvMaske.Items.Add(ktlviMaske);
				
				OrganizeMaskSubItems(ktlvi);
			}
		}

		/// <summary>
		/// Ein Element in der Kalkulationsmaske wird angeklick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="mev"></param>
		private void tlvMaske_MouseUp(object sender, MouseEventArgs mev)
		{
			// Only acts on a left click inside the first 64 pixels, which are the four 16-pixel
			// box columns, and only while some mask row is selected. The row that gets changed is
			// taken from the mouse position, not from the selection.
			if(this.tlvMaske.SelectedItems.Count > 0) 
			{
				//Angeklickte Zeile sowie die Spalte ermitteln
				if(mev.Button == System.Windows.Forms.MouseButtons.Left)
				{
					if(mev.X < 64)
					{
						KalkulationMaskeTreeViewItem ktlviMaske = (KalkulationMaskeTreeViewItem)this.tlvMaske.GetItemAt(mev.X, mev.Y);

						if(ktlviMaske == null)
							return;

						//Das dazu passende SpeziesÜbergeordnete KalkulationTreeViewItem gemäß Tag suchen.
						KalkulationTreeViewItem ktlvi = (KalkulationTreeViewItem)this.tlvKalkulation.FindByTag(ktlviMaske.Tag);
						if(ktlvi == null)
							throw new ApplicationException(Sprachtools.Translate("Das KalkulationTreeViewItem konnte anhand des Tags nicht gefunden werden!"));

						int clickedBox = this.GetClickedBoxByX(mev.X);

						//Ermitteln der neuen SelektionsKodierung für die KalkulationTreeViewItem sowie beide Objekt entsprechend auszeichnen
						KalkulationStatus status = this.GetNewKalkualtionStati(ktlvi, clickedBox);
						ktlvi.KalkulationStatus = status;
						// Next, the children of work-step and subassembly rows are rebuilt;
						// material and service rows have no children to rebuild. The mask is
						// regenerated afterwards, because rebuilding children can add or remove
						// tree rows, and the flat mask must match them again.
						ktlviMaske.KalkulationStatus = status;

						//Je nach Objektyp die ChildNodes in tlvKalkulation anpassen, tlvMaske wird auch aktualisert!
						if(ktlvi.Tag is TechnologiePosition)
							UpdateTechPos(ktlvi);
						else if(ktlvi.Tag is MaterialZuordnung.BaugruppenPosition)
							UpdateBaugruppe(ktlvi);

						//Maske anpassen
						OrganizeMask();
					}
				}
			}

			// Runs after every mouse-up, including clicks outside the boxes that changed nothing.
			UpdateStatusText();
		}
			
		/// <summary>
		/// Es wird geprüft, ob zumindest einer Materialposition mehrere optionale auszuwählende Materialen zugeordnet ist. Wenn ja,
		/// erfolgt per Hinweis eine Meldung an den Anwender.
		/// </summary>
		private void UpdateStatusText()
		{
			if(this.LaStatusText == null)
				return;

			//Prüfen, ob zumindest einer Materialposition mehrere optionale auszuwählende Materialen zugeordnet ist
			bool hasOptionalSelected = false, hasMoreOptionalSelected = false;
			// The two flags detect two material rows with MAT_optional_selected that follow each
			// other in mask order with only material rows between them. Any non-material row
			// resets hasOptionalSelected, so materials under different work steps are not
			// combined. For example, work step, selected material, selected material shows the
			// hint; selected material, work step, selected material does not.
			foreach(KalkulationMaskeTreeViewItem ktlviMaske in this.tlvMaske.Items)
			{
				if(ktlviMaske.Tag is MaterialZuordnung.MaterialPosition)
				{
					if(ktlviMaske.KalkulationStatus == KalkulationStatus.MAT_optional_selected)
					{
						if(hasOptionalSelected)
						{
							hasMoreOptionalSelected = true;
							break;
						}
						else
							hasOptionalSelected = true;
					}
				}
				else
					hasOptionalSelected = false;
			}

			this.LaStatusText.Text = (hasMoreOptionalSelected)? Sprachtools.Translate("Mindestens einem Arbeitsgang sind mehrere optionale Materialen zugeordnet."): "";
		}

		/// <summary>
		/// Findet den passenden neuen KalkulationStatus in Abhängigkeit der Kalkulationsmaske
		/// </summary>
		/// <param name="ktlvi"></param>
		/// <param name="clickedBox"></param>
		/// <returns></returns>
		private KalkulationStatus GetNewKalkualtionStati(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			// Dispatches by Tag type to the per-type state tables. Box 0 toggles the optional
			// selection, box 1 picks own production, box 2 picks external service for work steps,
			// and box 3 picks purchase for subassemblies. Boxes a status does not offer leave it
			// unchanged, and statuses with a single fixed production method ignore every click.
			// For example, AG_nonOptional_el_fl becomes AG_nonOptional_el_fl_elSelected with box
			// 1, then flSelected with box 2.
			if(ktlvi.Tag is TechnologiePosition)
				return GetNewKalkulationStatiTechPos(ktlvi, clickedBox);

			else if(ktlvi.Tag is MaterialZuordnung.BaugruppenPosition)
				return GetNewKalkulationStatiBgPos(ktlvi, clickedBox);

			else if(ktlvi.Tag is MaterialZuordnung.MaterialPosition)
				return GetNewKalkulationStatiMatPos(ktlvi, clickedBox);

			else if(ktlvi.Tag is FremdleistungTechPos)
				return GetNewKalkulationStatiFremdleistung(ktlvi, clickedBox);
			else
				throw new ApplicationException(Sprachtools.Translate("Ungültiger Tagtyp!"));
		}

		/// <summary>
		/// Neuen KalkulationStatus für die TechnologiePosition finden
		/// </summary>
		/// <param name="ktlvi"></param>
		/// <param name="clickedBox"></param>
		/// <returns></returns>
		private KalkulationStatus GetNewKalkulationStatiTechPos(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			/** Statechart **/

			//Fertigungsart nicht optional - Basisauswahl der Fertigungsart eigenleistung , nichts anklicken
			if(ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_elSelected)
				return ktlvi.KalkulationStatus;
				//Fertigungsart nicht optional - Basisauswahl der Fertigungsart fremdleistung , nichts anklicken
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_fl_flSelected)
				return ktlvi.KalkulationStatus;

				//Fertigungsart nicht optional - Wahl zwischen Eigenleistung und Fremdleistung
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl)
				return (clickedBox == 1) ? KalkulationStatus.AG_nonOptional_el_fl_elSelected : 
					(clickedBox == 2) ? KalkulationStatus.AG_nonOptional_el_fl_flSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl_elSelected)
				return (clickedBox == 2) ? KalkulationStatus.AG_nonOptional_el_fl_flSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl_flSelected)
				return (clickedBox == 1) ? KalkulationStatus.AG_nonOptional_el_fl_elSelected : ktlvi.KalkulationStatus;

				//Fertigungsart optional, aber nicht selektiert
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el)
				return (clickedBox == 0) ? KalkulationStatus.AG_optional_selected_el_elSelected : ktlvi.KalkulationStatus;

			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_fl)
				return (clickedBox == 0) ? KalkulationStatus.AG_optional_selected_fl_flSelected : ktlvi.KalkulationStatus;

				//Fertigungsart optional und selektiert
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_elSelected)
				return (clickedBox == 0) ? KalkulationStatus.AG_optional_nonSelected_el : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_fl_flSelected)
				return (clickedBox == 0) ? KalkulationStatus.AG_optional_nonSelected_fl : ktlvi.KalkulationStatus;

				//Fertigungsart optional, aber nicht selektiert - Wahl zwischen Eigenleistung und Fremdleistung
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el_fl)
				return (clickedBox == 0) ? KalkulationStatus.AG_optional_selected_el_fl : ktlvi.KalkulationStatus;
				//Fertigungsart optional und selektiert - Wahl zwischen Eigenleistung und Fremdleistung
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl)
				return (clickedBox == 0) ? KalkulationStatus.AG_optional_nonSelected_el_fl : 
					(clickedBox == 1) ? KalkulationStatus.AG_optional_selected_el_fl_elSelected :
					(clickedBox == 2) ? KalkulationStatus.AG_optional_selected_el_fl_flSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_elSelected)
				return (clickedBox == 0) ? KalkulationStatus.AG_optional_nonSelected_el_fl : 
					(clickedBox == 2) ? KalkulationStatus.AG_optional_selected_el_fl_flSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_flSelected)
				return (clickedBox == 0) ? KalkulationStatus.AG_optional_nonSelected_el_fl :
					(clickedBox == 1) ? KalkulationStatus.AG_optional_selected_el_fl_elSelected : ktlvi.KalkulationStatus;

			else
				throw new ApplicationException(Sprachtools.Translate("Es besteht eine Inkonsistenz hinsichtlich der gewählten Parameter!"));
		}

		/// <summary>
		/// Neuen KalkulationStatus für die BaugruppePosition finden
		/// </summary>
		/// <param name="ktlvi"></param>
		/// <param name="clickedBox"></param>
		/// <returns></returns>
		private KalkulationStatus GetNewKalkulationStatiBgPos(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			/** Statechart **/

			//Baugruppe nicht Optional auswählen - nix anklicken
			if(ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_elSelected)
				return ktlvi.KalkulationStatus;

				//Baugruppe nicht Optional auswählen - nix anklicken
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_ek_ekSelected)
				return ktlvi.KalkulationStatus;

				//auswahl Eigenleistung und Einkauf gegeben
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek)
				return (clickedBox == 1) ? KalkulationStatus.BG_nonOptional_el_ek_elSelected : 
					(clickedBox == 3) ? KalkulationStatus.BG_nonOptional_el_ek_ekSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek_elSelected)
				return (clickedBox == 3) ? KalkulationStatus.BG_nonOptional_el_ek_ekSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek_ekSelected)
				return (clickedBox == 1) ? KalkulationStatus.BG_nonOptional_el_ek_elSelected : ktlvi.KalkulationStatus;

				//Baugruppe optional nicht selektiert - nur Eigenleistung bzw. nur Einkauf ist möglich
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el)
				return (clickedBox == 0) ? KalkulationStatus.BG_optional_selected_el_elSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_ek)
				return (clickedBox == 0) ? KalkulationStatus.BG_optional_selected_ek_ekSelected : ktlvi.KalkulationStatus;

				//Baugruppe optional selektiert - nur Eigenleistung bzw. nur Einkauf ist möglich
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_elSelected)
				return (clickedBox == 0) ? KalkulationStatus.BG_optional_nonSelected_el : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_ek_ekSelected)
				return (clickedBox == 0) ? KalkulationStatus.BG_optional_nonSelected_ek : ktlvi.KalkulationStatus;

				//Baugruppe optional nicht selektiert - volle Auswahl ist gegeben
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el_ek)
				return (clickedBox == 0) ? KalkulationStatus.BG_optional_selected_el_ek : ktlvi.KalkulationStatus;

				//Baugruppe optional selektiert - volle Auswahl ist gegeben
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek)
				return (clickedBox == 0) ? KalkulationStatus.BG_optional_nonSelected_el_ek : 
					(clickedBox == 1) ? KalkulationStatus.BG_optional_selected_el_ek_elSelected :
					(clickedBox == 3) ? KalkulationStatus.BG_optional_selected_el_ek_ekSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_elSelected)
				return (clickedBox == 0) ? KalkulationStatus.BG_optional_nonSelected_el_ek : 
					(clickedBox == 3) ? KalkulationStatus.BG_optional_selected_el_ek_ekSelected : ktlvi.KalkulationStatus;
			else if(ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_ekSelected)
				return (clickedBox == 0) ? KalkulationStatus.BG_optional_nonSelected_el_ek :
					(clickedBox == 1) ? KalkulationStatus.BG_optional_selected_el_ek_elSelected : ktlvi.KalkulationStatus;

			else
				throw new ApplicationException(Sprachtools.Translate("Es besteht eine Inkonsistenz hinsichtlich der gewählten Parameter!"));
		}

		/// <summary>
		/// Neuen KalkulationStatus für die MaterialPosition finden
		/// </summary>
		/// <param name="ktlvi"></param>
		/// <param name="clickedBox"></param>
		/// <returns></returns>
		private KalkulationStatus GetNewKalkulationStatiMatPos(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			/** Statechart **/

			//Materialposition nicht optional
			if(ktlvi.KalkulationStatus == KalkulationStatus.MAT_nonOptional)
				return ktlvi.KalkulationStatus;

				//Materialposition optional nicht selektiert
			else if(ktlvi.KalkulationStatus == KalkulationStatus.MAT_optional_nonSelected)
				return (clickedBox == 0) ? KalkulationStatus.MAT_optional_selected : ktlvi.KalkulationStatus;
		
				//Materialposition optional selektiert
			else if(ktlvi.KalkulationStatus == KalkulationStatus.MAT_optional_selected)
				return (clickedBox == 0) ? KalkulationStatus.MAT_optional_nonSelected : ktlvi.KalkulationStatus;

				//Fehlermeldung, wenn Fall undefiniert
			else
				throw new ApplicationException(Sprachtools.Translate("Es besteht eine Inkonsistenz hinsichtlich der gewählten Parameter!"));
		}

		/// <summary>
		/// Neuen KalkulationStatus für Fremdleistung finden
		/// </summary>
		/// <param name="ktlvi"></param>
		/// <param name="clickedBox"></param>
		/// <returns></returns>
		private KalkulationStatus GetNewKalkulationStatiFremdleistung(KalkulationTreeViewItem ktlvi, int clickedBox)
		{
			// Any box leaves a service row unchanged. Unlike the other three tables, this one
			// never throws for an unexpected status.
			return ktlvi.KalkulationStatus;
		}

		/// <summary>
		/// Findet die angeklickte Checkbox gemäß X-Wert
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		private int GetClickedBoxByX(int x)
		{
			// Maps x to four 16-pixel boxes: 0 to 15 gives 0, 16 to 31 gives 1, 32 to 47 gives 2,
			// and 48 to 63 gives 3. For example, x 37 gives 2. Negative values also give 0. Values
			// of 64 and above throw, which tlvMaske_MouseUp avoids by testing x below 64 first.
			if(x < 16)
				return 0;
			if(x > 15 && x < 32)
				return 1;
			if(x > 31 && x < 48)
				return 2;
			if(x > 47 && x < 64)
				return 3;

			throw new ApplicationException(Sprachtools.Translate("X - Wert kann keinen Checkbox - Image zugeordnet werden!"));
		}

		/// <summary>
		/// Prüft, ob alle Vorraussetzungen für die Übernahme in die Auftragsposition erfüllt sind.
		/// </summary>
		/// <returns></returns>
		public bool Validate()
		{
			//Prüfung, ob Maske in einem gültigen Status versetzt wurde
			bool isInvalid = false;
			// Checks each mask row with the consistency test for its Tag type and stops at the
			// first failure. A row with an unknown Tag type throws instead of counting as invalid.
			// An empty mask passes.
			foreach(KalkulationMaskeTreeViewItem ktlvi in this.tlvMaske.Items)
			{
				//TechPos abprüfen
				if(ktlvi.Tag is TechnologiePosition)
				{
					if(!KalkulationStatus.HasTechPosKonsistentStatus(ktlvi.KalkulationStatus))
					{
						isInvalid = true;
						break;
					}
				}
					// Mat abprüfen
				else if(ktlvi.Tag is MaterialZuordnung.MaterialPosition)
				{
					if(!KalkulationStatus.HasMatPosKonsitentStatus(ktlvi.KalkulationStatus))
					{
						isInvalid = true;
						break;
					}
				}
					//Baugr abprüfen
				else if(ktlvi.Tag is MaterialZuordnung.BaugruppenPosition)
				{
					if(!KalkulationStatus.HasBaugruppeKonsitentStatus(ktlvi.KalkulationStatus))
					{
						isInvalid = true;
						break;
					}
				}
					//Fl abprüfen
				else if(ktlvi.Tag is FremdleistungTechPos)
				{
					if(!KalkulationStatus.HasFremdleistungKonsitentStatus(ktlvi.KalkulationStatus))
					{
						isInvalid = true;
						break;
					}
				}
				else
					throw new ApplicationException(Sprachtools.Translate("Unbekannter Tag in der Auswahlmaske!"));
			}

			if(isInvalid)
			{
				// The user is asked to put the selection into a valid state, and false tells the
				// caller that the selection must not be taken over yet.
				MessageBox.Show(this, Sprachtools.Translate("Bitte setzen Sie ihre Auswahl der zu kalkulierenden Positionen in einen gültigen Zustand!"), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			return true;
		}

		#region tlvMaske_UserScroll
		/// <summary>
		/// Sobald ein Benutzer scollt, werden entsprechend die beiden TreeView anzugleichen
		/// Scrolling TreeView Kalkulationsmaske scrollt die TreeView Kalkulation
		/// </summary>
		/// <param name="sender"></param>
		private void tlvMaske_IsScrolled(object sender, WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView.ScrollEventArgs e)
		{
			// Difference in rows between the two views, converted to pixels with the tree's row
			// height. For example, mask at row 5 and tree at row 3 scrolls the tree down by 2
			// rows.
			int iScrollOffsetY = this.tlvMaske.ScrollBarOffsetY() - this.tlvKalkulation.ScrollBarOffsetY();

			this.tlvKalkulation.Scroll(0, iScrollOffsetY * this.tlvKalkulation.Items[0].Bounds.Height);

			//Kann die Kalkulation nicht weit genug scrollen, wird die Maske zurückgesetzt
			if(this.tlvMaske.ScrollBarOffsetY() != this.tlvKalkulation.ScrollBarOffsetY())
			{
				// If the tree did not reach the mask's row, the mask is scrolled back by the
				// remaining difference so both end on the same row. For example, with the mask at
				// 5 and the tree stopping at 4, the mask moves back 1 row.
				iScrollOffsetY = -(this.tlvMaske.ScrollBarOffsetY() - this.tlvKalkulation.ScrollBarOffsetY());
				this.tlvMaske.Scroll(0, iScrollOffsetY * this.tlvMaske.Items[0].Bounds.Height);
			}
		}

		/// <summary>
		/// Sobald ein Benutzer scollt, werden entsprechend die beiden TreeView anzugleichen
		/// Scrolling TreeView Kalkulation scrollt die TreeView Kalkulationsmaske 
		/// </summary>
		/// <param name="sender"></param>
		private void tlvKalkulation_IsScrolled(object sender, WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView.ScrollEventArgs e)
		{
			//Feststellung, wieviel gescrollt wurde
			int iScrollOffsetY = this.tlvKalkulation.ScrollBarOffsetY() - this.tlvMaske.ScrollBarOffsetY();

			// Mirror of tlvMaske_IsScrolled with the roles swapped. The mask is scrolled using the
			// tree's row height.
			this.tlvMaske.Scroll(0, iScrollOffsetY * this.tlvKalkulation.Items[0].Bounds.Height);

			//Kann die Maske nicht weit genug scrollen, wird die Kalkulation zurückgesetzt
			if(this.tlvKalkulation.ScrollBarOffsetY() != this.tlvMaske.ScrollBarOffsetY())
			{
				iScrollOffsetY = -(this.tlvKalkulation.ScrollBarOffsetY() - this.tlvMaske.ScrollBarOffsetY());
				this.tlvKalkulation.Scroll(0, iScrollOffsetY * this.tlvKalkulation.Items[0].Bounds.Height);
			}
		}

		/// <summary>
		/// Sobald in tlvKalkulation die Spaltenweite geändert wird, muss "gescrollt" werden, damit tlvMaske Bild hält
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tlvMaske_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
			//Nur wenn gescrollt ist, muss gescrollt werden.
			if(this.tlvMaske.ScrollBarOffsetY() > 0 && this.tlvKalkulation.ScrollBarOffsetY() > 0)
			{
				// Both views step back one row each, and only while both are scrolled down. This
				// keeps their offsets equal after a column width change.
				this.tlvMaske.Scroll(0, -1 * this.tlvMaske.Items[0].Bounds.Height);
				this.tlvKalkulation.Scroll(0, -1 * this.tlvKalkulation.Items[0].Bounds.Height);
			}
		}

		/// <summary>
		/// Sobald in tlvMaske die Spaltenweite geändert wird, muss "gescrollt" werden, damit tlvMaske Bild hält
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tlvKalkulation_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
			//Nur wenn gescrollt ist, muss gescrollt werden.
			if(this.tlvMaske.ScrollBarOffsetY() > 0 && this.tlvKalkulation.ScrollBarOffsetY() > 0)
			{
				// Same one-row step for both views when a tree column changes width.
				this.tlvMaske.Scroll(0, -1 * this.tlvMaske.Items[0].Bounds.Height);
				this.tlvKalkulation.Scroll(0, -1 * this.tlvKalkulation.Items[0].Bounds.Height);
			}
		}

		/// <summary>
		/// Ggf. wird die Auftragsposition unmittelbar nach dem Scrolling neu gelayoutet. Hier wird die ColumnSize von 
		/// Maske auf einen Default erzwungen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tlvMaske_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
		{
			// Any resize of a mask column is cancelled, and the width stays as it is.
			// tlvMaske_MouseUp locates the boxes by fixed pixel ranges, independent of column
			// widths.
			e.Cancel = true;
			e.NewWidth = this.tlvMaske.Columns[e.ColumnIndex].Width;
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			// Disposing the designer container also disposes the image list and the tooltip, which
			// were created with it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KalkulationsChoozer));
            this.treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.treeListViewItemCollectionComparer2 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.ilRaster = new System.Windows.Forms.ImageList(this.components);
            this.lbLAG = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbFL = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbEL = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbOpt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tlvKalkulation = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationTreeView();
            this.chTree = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chMengeVar = new System.Windows.Forms.ColumnHeader();
            this.chMengeFix = new System.Windows.Forms.ColumnHeader();
            this.chMengeLager = new System.Windows.Forms.ColumnHeader();
            this.chMengeKBS = new System.Windows.Forms.ColumnHeader();
            this.tlvMaske = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationmaskeTreeView();
            this.chMaske = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // treeListViewItemCollectionComparer1
            // 
            this.treeListViewItemCollectionComparer1.Column = 0;
            this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // treeListViewItemCollectionComparer2
            // 
            this.treeListViewItemCollectionComparer2.Column = 0;
            this.treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // ilRaster
            // 
            this.ilRaster.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRaster.ImageStream")));
            this.ilRaster.TransparentColor = System.Drawing.Color.Transparent;
            this.ilRaster.Images.SetKeyName(0, "");
            this.ilRaster.Images.SetKeyName(1, "");
            this.ilRaster.Images.SetKeyName(2, "");
            this.ilRaster.Images.SetKeyName(3, "");
            this.ilRaster.Images.SetKeyName(4, "");
            this.ilRaster.Images.SetKeyName(5, "");
            this.ilRaster.Images.SetKeyName(6, "");
            this.ilRaster.Images.SetKeyName(7, "");
            this.ilRaster.Images.SetKeyName(8, "");
            this.ilRaster.Images.SetKeyName(9, "");
            this.ilRaster.Images.SetKeyName(10, "");
            this.ilRaster.Images.SetKeyName(11, "");
            this.ilRaster.Images.SetKeyName(12, "");
            this.ilRaster.Images.SetKeyName(13, "");
            this.ilRaster.Images.SetKeyName(14, "");
            this.ilRaster.Images.SetKeyName(15, "");
            this.ilRaster.Images.SetKeyName(16, "");
            this.ilRaster.Images.SetKeyName(17, "");
            this.ilRaster.Images.SetKeyName(18, "");
            this.ilRaster.Images.SetKeyName(19, "");
            this.ilRaster.Images.SetKeyName(20, "");
            this.ilRaster.Images.SetKeyName(21, "");
            this.ilRaster.Images.SetKeyName(22, "");
            this.ilRaster.Images.SetKeyName(23, "");
            this.ilRaster.Images.SetKeyName(24, "");
            this.ilRaster.Images.SetKeyName(25, "");
            this.ilRaster.Images.SetKeyName(26, "");
            this.ilRaster.Images.SetKeyName(27, "");
            this.ilRaster.Images.SetKeyName(28, "");
            this.ilRaster.Images.SetKeyName(29, "");
            this.ilRaster.Images.SetKeyName(30, "altes Bild 3");
            // 
            // lbLAG
            // 
            this.lbLAG.Location = new System.Drawing.Point(56, 4);
            this.lbLAG.Name = "lbLAG";
            this.lbLAG.Size = new System.Drawing.Size(9, 46);
            this.lbLAG.TabIndex = 21;
            this.lbLAG.Text = "LAG";
            this.lbLAG.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lbFL
            // 
            this.lbFL.Location = new System.Drawing.Point(41, 4);
            this.lbFL.Name = "lbFL";
            this.lbFL.Size = new System.Drawing.Size(9, 46);
            this.lbFL.TabIndex = 20;
            this.lbFL.Text = "FL";
            this.lbFL.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lbEL
            // 
            this.lbEL.Location = new System.Drawing.Point(23, 4);
            this.lbEL.Name = "lbEL";
            this.lbEL.Size = new System.Drawing.Size(9, 46);
            this.lbEL.TabIndex = 19;
            this.lbEL.Text = "EL";
            this.lbEL.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lbOpt
            // 
            this.lbOpt.Location = new System.Drawing.Point(8, 4);
            this.lbOpt.Name = "lbOpt";
            this.lbOpt.Size = new System.Drawing.Size(9, 46);
            this.lbOpt.TabIndex = 18;
            this.lbOpt.Text = "OPT";
            this.lbOpt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // tlvKalkulation
            // 
            this.tlvKalkulation.AllowColumnReorder = true;
            this.tlvKalkulation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlvKalkulation.BackColor = System.Drawing.Color.Beige;
            this.tlvKalkulation.CollapseOnDblClick = true;
            this.tlvKalkulation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTree,
            this.chNummer,
            this.chBezeichnung,
            this.chTyp,
            this.chMengeVar,
            this.chMengeFix,
            this.chMengeLager,
            this.chMengeKBS});
            this.tlvKalkulation.Comparer = this.treeListViewItemCollectionComparer1;
            this.tlvKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvKalkulation.FullRowSelect = false;
            this.tlvKalkulation.GridLines = true;
            this.tlvKalkulation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvKalkulation.HideSelection = false;
            this.tlvKalkulation.IsLoading = false;
            this.tlvKalkulation.IsSortable = false;
            this.tlvKalkulation.Location = new System.Drawing.Point(70, 56);
            this.tlvKalkulation.MultiSelect = true;
            this.tlvKalkulation.Name = "tlvKalkulation";
            this.tlvKalkulation.Protected = true;
            this.tlvKalkulation.Size = new System.Drawing.Size(546, 451);
            this.tlvKalkulation.SpalteAnpassen = true;
            this.tlvKalkulation.SpaltenGeschützt = new int[8];
            this.tlvKalkulation.SucheErmöglichen = false;
            this.tlvKalkulation.TabIndex = 1;
            this.tlvKalkulation.UseCompatibleStateImageBehavior = false;
            this.tlvKalkulation.IsScrolled += new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView.ScrollEventHandler(this.tlvKalkulation_IsScrolled);
            this.tlvKalkulation.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.tlvKalkulation_ColumnWidthChanged);
            // 
            // chTree
            // 
            this.chTree.Text = "";
            this.chTree.Width = 71;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 80;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 86;
            // 
            // chMengeVar
            // 
            this.chMengeVar.Text = "variable Menge";
            this.chMengeVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeVar.Width = 101;
            // 
            // chMengeFix
            // 
            this.chMengeFix.Text = "fixe Menge";
            this.chMengeFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeFix.Width = 100;
            // 
            // chMengeLager
            // 
            this.chMengeLager.Text = "Lagerbestand";
            this.chMengeLager.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeLager.Width = 100;
            // 
            // chMengeKBS
            // 
            this.chMengeKBS.Text = "Lager KB";
            this.chMengeKBS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeKBS.Width = 100;
            // 
            // tlvMaske
            // 
            this.tlvMaske.AllowColumnReorder = true;
            this.tlvMaske.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tlvMaske.AutoSaveUserSettings = false;
            this.tlvMaske.BackColor = System.Drawing.SystemColors.Window;
            this.tlvMaske.CollapseOnDblClick = true;
            this.tlvMaske.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMaske});
            this.tlvMaske.Comparer = this.treeListViewItemCollectionComparer2;
            this.tlvMaske.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvMaske.FullRowSelect = false;
            this.tlvMaske.GridLines = true;
            this.tlvMaske.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvMaske.HideSelection = false;
            this.tlvMaske.IsSortable = false;
            this.tlvMaske.Location = new System.Drawing.Point(0, 56);
            this.tlvMaske.MultiSelect = true;
            this.tlvMaske.Name = "tlvMaske";
            this.tlvMaske.Protected = false;
            this.tlvMaske.ShowPlusMinus = false;
            this.tlvMaske.Size = new System.Drawing.Size(110, 451);
            this.tlvMaske.SpalteAnpassen = true;
            this.tlvMaske.SpaltenGeschützt = new int[] {
        0};
            this.tlvMaske.SucheErmöglichen = false;
            this.tlvMaske.TabIndex = 2;
            this.tlvMaske.UseCompatibleStateImageBehavior = false;
            this.tlvMaske.IsScrolled += new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView.ScrollEventHandler(this.tlvMaske_IsScrolled);
            this.tlvMaske.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.tlvMaske_ColumnWidthChanged);
            this.tlvMaske.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.tlvMaske_ColumnWidthChanging);
            this.tlvMaske.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tlvMaske_MouseUp);
            // 
            // chMaske
            // 
            this.chMaske.Text = "";
            this.chMaske.Width = 82;
            // 
            // KalkulationsChoozer
            // 
            this.Controls.Add(this.lbLAG);
            this.Controls.Add(this.lbFL);
            this.Controls.Add(this.lbEL);
            this.Controls.Add(this.lbOpt);
            this.Controls.Add(this.tlvKalkulation);
            this.Controls.Add(this.tlvMaske);
            this.Name = "KalkulationsChoozer";
            this.Size = new System.Drawing.Size(616, 520);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Speichert die Lagerdaten zu einer Variante.
		/// </summary>
		private class LagerMenge
		{
			/// <summary>
			/// Filled by ref, together with KBS and Einheit, through LagerInfo.GetBestandUndKBS. It
			/// is shown in the Lagerbestand column followed by the unit.
			/// </summary>
			public decimal Bestand;
			/// <summary>
			/// Shown in the Lager KB column with the same unit as Bestand.
			/// </summary>
			public decimal KBS;
			public string Einheit;
			public LagerMenge(){}
		}
	}
}
