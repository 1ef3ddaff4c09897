/*
 * Shows a technology's work steps, their materials and sub-assemblies as a tree next to a narrow
 * list of option check boxes, and turns clicks on those boxes into new calculation statuses. Load
 * takes an option value object and fills the tree recursively: work steps first, then their
 * materials and assemblies, then each assembly's own technology. OrganizeMask then rebuilds the
 * option list as one row per tree node in depth-first order, and each row shares its node's Tag. A
 * left click in the option list maps the x position to a box, finds the tree node by Tag and runs
 * the status state machine for that node's position type. It then rebuilds that node's children
 * and the whole option list, while two scroll handlers keep the list and the tree at the same row
 * offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PPS.Enumerations;
using PPS.Planung.Technologien.Kalkulation.Controls;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Optionen;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;
using Color=System.Drawing.Color;

namespace PPS.Planung.Technologien.Controls
{
   /// <summary>
   /// The option list (lvOpt) is docked left and the tree (tvKalkulation) fills the rest of panel1;
   /// OrganizeMask and the two scroll handlers keep their rows lined up.
   /// </summary>
   public class PPSOptionenControl:UserControl
   {
      /// <summary>
      /// Article whose default variant supplies the technology; Load does nothing while it is null.
      /// </summary>
      private BasisArtikel basisartikel;
      /// <summary>
      /// When set, the Technologie property returns it instead of building one from the article.
      /// </summary>
      private Technologie tech; // fürs Optionsfenster

      /// <summary>
      /// Collects messages from FindKalkulationStatusForBgPos about uncertified assembly
      /// technologies; each is appended with no separator, and the initial null is treated as empty
      /// by string concatenation.
      /// </summary>
      private string MeldungsText;

      /// <summary>
      /// Set in Load before the tree is filled, because SchonZugeordnet reads its
      /// VariantenPPSCollection for every optional row inserted.
      /// </summary>
      private ArtikelOptionsWert2 aow; // wird mit den Projektstückzahlen erzeugt
      /// <summary>
      /// Created empty in the constructor and exposed through Zuordnungen.
      /// </summary>
      private Dictionary<int, ArrayList> zuordnungen;
      private IContainer components;
      /// <summary>
      /// Tree of work steps, materials and assemblies; each item's Tag holds the
      /// TechnologiePosition, MaterialPosition or BaugruppenPosition it shows.
      /// </summary>
      private KalkulationTreeView tvKalkulation;
      private ColumnHeader chStruktur;
      private ColumnHeader chTyp;
      private ColumnHeader chNr;
      private ColumnHeader chBez;
      /// <summary>
      /// Narrow check-box list whose rows mirror the tree's nodes in depth-first order and carry
      /// the same Tag objects.
      /// </summary>
      private OptionenListView lvOpt;
      private ColumnHeader chTree;
      private Panel panel1;

      public BasisArtikel Basisartikel
      {
         get { return this.basisartikel; }
         set { this.basisartikel = value; }
      }

      /// <summary>
      /// Returns tech when set; otherwise it builds a new Technologie from the default variant's
      /// TechnologieID on every read, so two reads give two separate objects.
      /// </summary>
      public Technologie Technologie
      {
         get
         {
            if (this.tech != null)
               return this.tech;

            else
               return new Technologie(this.basisartikel.DefaultVariante.TechnologieID);
         }
      }

      public FenvitoListView ListViewOpt
      {
         get { return this.lvOpt; }
      }

      /// <summary>
      /// Returns the tree typed as FenvitoListView, the same type ListViewOpt uses.
      /// </summary>
      public FenvitoListView ListKalkulation
      {
         get { return this.tvKalkulation; }
      }

      public Dictionary<int, ArrayList> Zuordnungen
      {
         get { return this.zuordnungen; }
      }

      public PPSOptionenControl()
      {
         InitializeComponent();
         // Created after InitializeComponent, so Zuordnungen is not null once construction
         // finishes.
         this.zuordnungen = new Dictionary<int, ArrayList>();
      }

      /// <summary>
      /// A null argument empties both lists. Otherwise the guard below must pass: an article is
      /// set, its default variant's TechnologieID is not 1, and the technology has positions. The
      /// tree is then rebuilt from scratch, followed by the option list. When the guard fails the
      /// method returns without clearing, so rows from an earlier call stay visible.
      /// </summary>
      public void Load(ArtikelOptionsWert2 aow)
      {
         if (aow == null)
         {
            this.tvKalkulation.Items.Clear();
            this.lvOpt.Items.Clear();
            return;
         }

         if (this.basisartikel == null || this.basisartikel.DefaultVariante.TechnologieID == 1 ||
             this.Technologie.Positioncollection.Count == 0)
            return;

         this.tvKalkulation.Items.Clear();
         this.lvOpt.Items.Clear();

         // With sorting off, the displayed order stays the collection order, which is also the
         // order OrganizeMask walks when it builds the option rows.
         this.tvKalkulation.Items.Sortable = false;

         // Must be assigned before insertTechnologie, since SchonZugeordnet reads it for every
         // optional row.
         this.aow = aow;

         // Top-level call with no parent, so the work steps become root items.
         this.insertTechnologie(this.Technologie, null);

         this.OrganizeMask();
      }

      /// <summary>
      /// Adds one tree item per work step of tech, under ktlviParent or at the root when it is
      /// null. Steps whose status shows them also get their materials and then their assemblies.
      /// InsertBaugruppen calls back here for each assembly's technology, so the tree depth follows
      /// the assembly nesting.
      /// </summary>
      public void insertTechnologie(Technologie tech, KalkulationTreeViewItem ktlviParent)
      {
         TechnologiePosition techPos;

         KalkulationTreeViewItem item;

         KalkulationStatus kalkulationStatus;

         foreach (TechnologiePosition techPosition in tech.Positioncollection)
         {
            techPos = (TechnologiePosition) techPosition;

            // Throws for a step that allows neither production kind, which aborts the whole load.
            kalkulationStatus = this.FindKalkulationStatusForTechPos(techPos);

            // One empty cell per tree column; only number, name and type are filled in.
            item = new KalkulationTreeViewItem(
               new string[this.tvKalkulation.Columns.Count]);

            // Sorting is switched off per item as well, so child rows keep collection order.
            item.Items.Sortable = false;

            item.SubItems[this.chNr.Index].Text = techPos.Arbeitsgang.ArbeitsgangNummer;
            item.SubItems[this.chBez.Index].Text = techPos.Arbeitsgang.Bezeichnung;
            item.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Arbeitsgang.Bezeichnung;

            // The Tag ties the row to its position; SchonZugeordnet, the state machines and
            // FindByTag in lvOpt_MouseUp all go through it.
            item.Tag = techPos;

            item.KalkulationStatus = kalkulationStatus;

            // An optional row whose position ID already appears in the option value's variant
            // assignments is switched as if box 0 had been clicked.
            if (item.Optional && this.SchonZugeordnet(item))
            {
               this.SetItemNonOptional(item);
            }

            // Items are attached before their children are inserted below them.
            if (ktlviParent == null)
            {
               this.tvKalkulation.Items.Add(item);
            }
            else
            {
               ktlviParent.Items.Add(item);
            }

            // Material, Baugruppen und Ressourcenzuordnung
            if (KalkulationStatus.MustShowMaterialUndBaugruppen(kalkulationStatus))
            {
               // Materials go in before assemblies, so under each step all material rows come
               // before the assembly rows.
               this.InsertMaterialien(techPos, item);
               this.InsertBaugruppen(techPos, item);
            }
         }
      }

      /// <summary>
      /// Picks the ID for the row's position: the work step ID, or the material assignment ID for
      /// assemblies and materials. It reports whether any entry of aow.VariantenPPSCollection has
      /// that PPSObjektID. For a Tag of another type the ID stays 0 and is compared as 0.
      /// </summary>
      private Boolean SchonZugeordnet(KalkulationTreeViewItem ktlvi)
      {
         var id = 0;
         if (ktlvi.Tag is TechnologiePosition)
         {
            id = (ktlvi.Tag as TechnologiePosition).ID;
         }
         else if (ktlvi.Tag is BaugruppenPosition)
         {
            id = (ktlvi.Tag as BaugruppenPosition).MatZuOrdnungID; // hack wenn eine Bg mehreremale enthalten ist funzts nimmer
         }
         else if (ktlvi.Tag is MaterialPosition)
         {
            id = (ktlvi.Tag as MaterialPosition).MatZuOrdnungID;
         }
         foreach (VariantenFertigungZuordnung variante in this.aow.VariantenPPSCollection)
         {
            if (variante.PPSObjektID == id)
               return true;
         }

         return false;
      }

      /// <summary>
      /// Runs the same transition as a click on box 0, which turns a non-selected optional status
      /// into its selected counterpart. For example, MAT_optional_nonSelected becomes
      /// MAT_optional_selected and AG_optional_nonSelected_el becomes
      /// AG_optional_selected_el_elSelected.
      /// </summary>
      private void SetItemNonOptional(KalkulationTreeViewItem ktlvi)
      {
         KalkulationStatus neuerStatus = this.GetNewKalkualtionStati(ktlvi, 0);
         ktlvi.KalkulationStatus = neuerStatus;
      }

      /// <summary>
      /// Maps IsOptional, CanEigenleistung and CanFremdleistung to a start status. A mandatory step
      /// allowing both kinds gets AG_nonOptional_el_fl, and one allowing a single kind gets the
      /// status with that kind already selected. Optional steps always start non-selected. A step
      /// allowing neither kind throws in both branches.
      /// </summary>
      private KalkulationStatus FindKalkulationStatusForTechPos(TechnologiePosition techPos)
      {
         if (!techPos.IsOptional)
         {
            if (techPos.CanEigenleistung && techPos.CanFremdleistung)
            {
               return KalkulationStatus.AG_nonOptional_el_fl;
            }
            else if (techPos.CanEigenleistung && !techPos.CanFremdleistung)
            {
               return KalkulationStatus.AG_nonOptional_el_elSelected;
            }
            else if (!techPos.CanEigenleistung && techPos.CanFremdleistung)
            {
               return KalkulationStatus.AG_nonOptional_fl_flSelected;
            }
            else
            {
               throw new ApplicationException(
                  Sprachtools.Translate("Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!",
                                        techPos.Arbeitsgang.Bezeichnung));
            }
         }
         else
         {
            if (techPos.CanEigenleistung && techPos.CanFremdleistung)
            {
               return KalkulationStatus.AG_optional_nonSelected_el_fl;
            }
            else if (techPos.CanEigenleistung && !techPos.CanFremdleistung)
            {
               return KalkulationStatus.AG_optional_nonSelected_el;
            }
            else if (!techPos.CanEigenleistung && techPos.CanFremdleistung)
            {
               return KalkulationStatus.AG_optional_nonSelected_fl;
            }
            else
            {
               throw new ApplicationException(
                  Sprachtools.Translate("Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!",
                                        techPos.Arbeitsgang.Bezeichnung));
            }
         }
      }

      /// <summary>
      /// Adds one child per material of the work step, using its start status and the same box-0
      /// switch for already assigned optional materials, then expands the parent.
      /// </summary>
      private void InsertMaterialien(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
      {
         MaterialPosition matPos;

         KalkulationTreeViewItem item;

         KalkulationStatus kalkulationStatus;

         foreach (MaterialPosition matPosition in techPos.MaterialCollection)
         {
            matPos = (MaterialPosition) matPosition;

            kalkulationStatus = this.FindKalkulationStatusForMatPos(matPos);

            item = new KalkulationTreeViewItem(new string[this.tvKalkulation.Columns.Count]);

            item.Items.Sortable = false;

            item.SubItems[this.chNr.Index].Text = matPos.PrintNummer;
            item.SubItems[this.chBez.Index].Text = matPos.PrintBezeichnung;
            item.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;

            item.KalkulationStatus = kalkulationStatus;

            item.Tag = matPos;

            if (item.Optional && this.SchonZugeordnet(item))
            {
               this.SetItemNonOptional(item);
            }

            ktlviParent.Items.Add(item);
         }

         // IsLoading is raised only around ExpandAll and lowered again right after.
         this.tvKalkulation.IsLoading = true;
         ktlviParent.ExpandAll();
         this.tvKalkulation.IsLoading = false;
      }

      /// <summary>
      /// Adds one child per assembly of the work step whose VariantenID is above 1. Assemblies at 1
      /// or below get no row, but their status is still computed first, so its checks, exceptions
      /// and messages still run.
      /// </summary>
      private void InsertBaugruppen(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
      {
         BaugruppenPosition bgPos;

         KalkulationTreeViewItem item;

         KalkulationStatus kalkulationStatus;

         foreach (BaugruppenPosition bgPosition in techPos.BaugruppenCollection)
         {
            bgPos = (BaugruppenPosition) bgPosition;

            kalkulationStatus = this.FindKalkulationStatusForBgPos(bgPos);

            item = new KalkulationTreeViewItem(new string[this.tvKalkulation.Columns.Count]);

            item.Items.Sortable = false;

            item.SubItems[this.chNr.Index].Text = bgPos.Nummer;
            item.SubItems[this.chBez.Index].Text = bgPos.Bezeichnung;
            item.SubItems[this.chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;

            // die eigene Technologie nicht zulassen
            if (bgPos.VariantenID > 1)
            {
               item.Tag = bgPos; // Baugruppenpos einhängen

               item.KalkulationStatus = kalkulationStatus;

               if (item.Optional && this.SchonZugeordnet(item))
               {
                  this.SetItemNonOptional(item);
               }

               ktlviParent.Items.Add(item);

               // Positionen der Bg´s
               if (KalkulationStatus.MustShowBaugruppenPositionen(kalkulationStatus))
               {
                  // Recurses into the assembly's technology, so its work steps appear beneath the
                  // assembly row.
                  this.insertTechnologie(bgPos.Technologie, item);
               }
            }
            // The parent is expanded after each assembly pass, whether or not that assembly got a
            // row.
            this.tvKalkulation.IsLoading = true;
            ktlviParent.ExpandAll();
            this.tvKalkulation.IsLoading = false;
         }
      }

      /// <summary>
      /// Maps the three OptionalSelected values one to one onto MAT statuses; any other value
      /// throws.
      /// </summary>
      private KalkulationStatus FindKalkulationStatusForMatPos(MaterialPosition matPos)
      {
         if (matPos.OptionalSelected == OptionalSelected.NotOptional)
         {
            return KalkulationStatus.MAT_nonOptional;
         }
         else if (matPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
         {
            return KalkulationStatus.MAT_optional_nonSelected;
         }
         else if (matPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
         {
            return KalkulationStatus.MAT_optional_selected;
         }
         else
         {
            throw new ApplicationException(
               Sprachtools.Translate("Die Materialposition '{0}' ist hinsichtlich ihrer Optionalität inkonsistent (nicht optional, optional + nicht selektiert, optional + selektiert)!",
                                     matPos.Bezeichnung));
         }
      }

      /// <summary>
      /// Derives the assembly's start status from OptionalSelected, CanEinkauf and whether own
      /// production is usable, which needs both CanEigenleistung and a certified master technology.
      /// Example: not optional, CanEigenleistung true, not certified and CanEinkauf true gives
      /// BG_nonOptional_ek_ekSelected plus a message. With CanEinkauf false instead, no branch
      /// matches and the not-certified error is thrown.
      /// </summary>
      private KalkulationStatus FindKalkulationStatusForBgPos(BaugruppenPosition bgPos)
      {
         //der Baugruppenstammtechnologiestatus wird aus der Eigenliste, nicht aus der 
         // Lieferantenliste rausgesucht
         bgPos.Technologie.SetStatusVonStammtechnologieÜbernehmen(true);
         //!!! Status gilt für Bg Stammtechnologie,
         //ist nicht richtig für die aus der Lieferantenliste

         // Wir reichen den Status für Strukturbaugruppen und normale Bg´s durch
         //die Stammtechnologie

         var zertifiziert = bgPos.Technologie.Status == TechnologieStatus.Zertifiziert;

         // A message is added only when own production is allowed, the technology is uncertified
         // and purchase is possible, which is exactly when the status below falls back to purchase
         // despite CanEigenleistung.
         if (bgPos.CanEigenleistung != zertifiziert && bgPos.CanEinkauf)
         {
            if (bgPos.CanEigenleistung)
            {
               this.MeldungsText += Sprachtools.Translate("Die Baugruppentechnologie '{0}' ist nicht zertifiziert. Die Fertigungsart Eigenleistung kann nicht gewählt werden.", bgPos.Bezeichnung);
            }
         }

         if (bgPos.OptionalSelected == OptionalSelected.NotOptional)
         {
            if (bgPos.CanEigenleistung && zertifiziert && bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_nonOptional_el_ek;
            }
            else if (bgPos.CanEigenleistung && zertifiziert && !bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_nonOptional_el_elSelected;
            }
            else if (!(bgPos.CanEigenleistung && zertifiziert) && bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_nonOptional_ek_ekSelected;
            }
         }
         else if (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
         {
            if (bgPos.CanEigenleistung && zertifiziert && bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_optional_nonSelected_el_ek;
            }
            else if (bgPos.CanEigenleistung && zertifiziert && !bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_optional_nonSelected_el;
            }
            else if (!(bgPos.CanEigenleistung && zertifiziert) && bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_optional_nonSelected_ek;
            }
         }
         else if (bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
         {
            if (bgPos.CanEigenleistung && zertifiziert && bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_optional_selected_el_ek;
            }
            else if (bgPos.CanEigenleistung && zertifiziert && !bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_optional_selected_el_elSelected;
            }
            else if (!(bgPos.CanEigenleistung && zertifiziert) && bgPos.CanEinkauf)
            {
               return KalkulationStatus.BG_optional_selected_ek_ekSelected;
            }
         }
         else
         {
            throw new ApplicationException(
               Sprachtools.Translate("Die Baugruppenposition '{0}' ist hinsichtlich ihrer Optionalität inkonsistent (nicht optional, optional + nicht selektiert, optional + selektiert)!", bgPos.Bezeichnung));
         }

         // Reached when no branch matched, meaning there is neither usable own production nor
         // purchase. The error names the missing certification first; otherwise it reports the
         // inconsistent production kinds.
         if (!zertifiziert)
         {
            throw new ApplicationException(
               Sprachtools.Translate("Die Baugruppentechnologie '{0}' ist nicht zertifiziert!", bgPos.Bezeichnung));
         }
         else
         {
            throw new ApplicationException(
               Sprachtools.Translate("Die Baugruppenposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent. (Eigenleistung, Einkauf(Lager))!", bgPos.Bezeichnung));
         }
      }

      /// <summary>
      /// Rebuilds the option list from the tree with one row per tree node in depth-first order,
      /// copying status and Tag and including children whatever the node's expansion state. The
      /// list's row offset is saved first, restored afterwards, and then the scroll handler aligns
      /// the tree to it. The row height comes from the first root item of the tree, so the tree
      /// needs at least one root row here.
      /// </summary>
      private void OrganizeMask()
      {
         Int32 verschiebung = this.lvOpt.ScrollBarOffsetY();
         this.lvOpt.Items.Clear();

         OptionenListViewItem item;

         foreach (KalkulationTreeViewItem ktlvi in this.tvKalkulation.Items)
         {
            item = new OptionenListViewItem(
               new string[this.lvOpt.Columns.Count]);

            item.KalkulationStatus = ktlvi.KalkulationStatus;
            item.Tag = ktlvi.Tag;

            this.lvOpt.Items.Add(item);

            this.OrganizeMaskSubItems(ktlvi);
         }
         // The saved offset counts rows, so it is multiplied by a row height to get the distance
         // Scroll takes; for example, an offset of 3 and a row height of 17 gives 51.
         this.lvOpt.Scroll(0, verschiebung * this.tvKalkulation.Items[0].Bounds.Height);
         // Called directly with null arguments, which the handler does not use.
         this.lvOpt_IsScrolled(null, null);
      }

      /// <summary>
      /// Recursive helper of OrganizeMask that appends each child row and then that child's own
      /// children.
      /// </summary>
      private void OrganizeMaskSubItems(KalkulationTreeViewItem ktviParent)
      {
         OptionenListViewItem item;

         foreach (KalkulationTreeViewItem ktlvi in ktviParent.Items)
         {
             item = new OptionenListViewItem(
                new string[this.lvOpt.Columns.Count]);

             item.KalkulationStatus = ktlvi.KalkulationStatus;
             item.Tag = ktlvi.Tag;

             this.lvOpt.Items.Add(item);

             this.OrganizeMaskSubItems(ktlvi);
          }
      }

      /// <summary>
      /// Brings the tree to the option list's row offset, then moves the list back by any
      /// difference the tree could not follow. Example: list at 5 and tree at 2 scrolls the tree by
      /// 3 rows; if the tree only reaches 4, the list is scrolled by -1 row to 4.
      /// </summary>
      private void lvOpt_IsScrolled(object sender, FenvitoListView.ScrollEventArgs e)
      {
         if (this.tvKalkulation.Items.Count == 0)
            return;

         var zuverschiebendeHöhe = this.lvOpt.ScrollBarOffsetY() - this.tvKalkulation.ScrollBarOffsetY();
         this.tvKalkulation.Scroll(0, zuverschiebendeHöhe * this.tvKalkulation.Items[0].Bounds.Height);

         if (this.lvOpt.ScrollBarOffsetY() != this.tvKalkulation.ScrollBarOffsetY())
         {
            zuverschiebendeHöhe = -(this.lvOpt.ScrollBarOffsetY() - this.tvKalkulation.ScrollBarOffsetY());
            this.lvOpt.Scroll(0, zuverschiebendeHöhe * this.lvOpt.Items[0].Bounds.Height);
         }
      }

      /// <summary>
      /// Mirror image of lvOpt_IsScrolled: the list follows the tree, and the tree is moved back by
      /// any difference that remains. Both distances use the tree's first row height.
      /// </summary>
      private void tvKalkulation_IsScrolled(object sender, FenvitoListView.ScrollEventArgs e)
      {
         if (this.tvKalkulation.Items.Count == 0)
            return;

         var zuverschiebendeHöhe = this.tvKalkulation.ScrollBarOffsetY() - this.lvOpt.ScrollBarOffsetY();
         this.lvOpt.Scroll(0, zuverschiebendeHöhe * this.tvKalkulation.Items[0].Bounds.Height);

         if (this.tvKalkulation.ScrollBarOffsetY() != this.lvOpt.ScrollBarOffsetY())
         {
            zuverschiebendeHöhe = -(this.tvKalkulation.ScrollBarOffsetY() - this.lvOpt.ScrollBarOffsetY());
            this.tvKalkulation.Scroll(0, zuverschiebendeHöhe * this.tvKalkulation.Items[0].Bounds.Height);
         }
      }

      /// <summary>
      /// Cancels every width change and reports the current width, so the user cannot resize the
      /// option column.
      /// </summary>
      private void lvOpt_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
      {
         e.Cancel = true;
         e.NewWidth = this.lvOpt.Columns[e.ColumnIndex].Width;
      }

      /// <summary>
      /// Handles left clicks in the first 64 units of the option list while an item is selected.
      /// The row under the pointer is mapped back to its tree node through the shared Tag, the x
      /// position picks the box, and both the node and the row get the new status. A work step or
      /// assembly then has its children rebuilt, and the whole option list is rebuilt so that added
      /// or removed rows stay aligned.
      /// </summary>
      private void lvOpt_MouseUp(object sender, MouseEventArgs e)
      {
         if (this.lvOpt.SelectedItems.Count == 0)
            return;

         if (e.Button == MouseButtons.Left)
         {
            if (e.X < 64)
            {
               OptionenListViewItem item =
                  (OptionenListViewItem) this.lvOpt.GetItemAt(e.X, e.Y);
               if (item == null)
                  return;

               // hole KalkulationsTreeViewItem
               KalkulationTreeViewItem ktlvi = (KalkulationTreeViewItem) this.tvKalkulation.FindByTag(item.Tag);
               this.GetIDFromKalkulationTreeViewItem(ktlvi);

               // FindByTag yields null when no tree node carries this Tag, and the click then ends
               // in an exception.
               if (ktlvi == null)
                  throw new ApplicationException(
                     Sprachtools.Translate("Das KalkulationTreeViewItem konnte anhand des Tags nicht gefunden werden."));

               // welche Checkbox wurde geklickt
               Int32 _ClickedBox = this.GetClickedBoxByX(e.X);

               // welcher KalkulationStatus wurde ausgewählt
               KalkulationStatus newStatus = this.GetNewKalkualtionStati(ktlvi, _ClickedBox);

               ktlvi.KalkulationStatus = newStatus;
               item.KalkulationStatus = newStatus;

               if (!ktlvi.Selected) // nur einmal setzen sonst wird D immer wieder zurückgesetzt
                  ktlvi.SelectedToNonSelected = true;

               // Unterknoten aktualiesieren, wenn Tag Technologie oder Baugruppe ist(neues Auf-,Zuklappen)
               if (ktlvi.Tag is TechnologiePosition)
               {
                  this.UpdateTechPos(ktlvi);
               }
               // wg. Baugruppe, Materialien und Ressourcen

               if (ktlvi.Tag is BaugruppenPosition)
               {
                  this.UpdateBaugruppe(ktlvi);
               }
               // Runs after the children have been rebuilt, so the option list includes the new
               // rows.
               this.OrganizeMask();

            }
         }
      }

      /// <summary>
      /// Drops the step's children and reinserts materials and assemblies only if the new status
      /// shows them, so switching a step off hides its subtree. Rebuilt children start from their
      /// positions' statuses and the aow assignment check, as on first load.
      /// </summary>
      private void UpdateTechPos(KalkulationTreeViewItem ktlvi)
      {
         if (!(ktlvi.Tag is TechnologiePosition))
            throw new ApplicationException(
               Sprachtools.Translate("Der Tag des KalkulationTreeViewItem ist keine Technologieposition!"));

         ktlvi.Items.Clear(); // löschen und aufbauen für übersichtlichkeit

         // Operationen setzen
         if (KalkulationStatus.MustShowMaterialUndBaugruppen(ktlvi.KalkulationStatus))
         {
             this.InsertMaterialien((TechnologiePosition)ktlvi.Tag, ktlvi);

            // Baugruppenstrukt einhängen 
             this.InsertBaugruppen((TechnologiePosition)ktlvi.Tag, ktlvi);
         }
         
      } 

      /// <summary>
      /// Removes the assembly's children and reinserts its technology's steps when
      /// MustShowBaugruppenPositionen allows it for the new status.
      /// </summary>
      private void UpdateBaugruppe(KalkulationTreeViewItem ktlvi)
      {
         if (!(ktlvi.Tag is BaugruppenPosition))
            throw new ApplicationException(
               Sprachtools.Translate("Der Tag des KalkulationTreeViewItem ist keine BaugruppenPosition!"));

         ktlvi.Items.Clear();

         // Technologie - Position wieder einhängen 
         if (KalkulationStatus.MustShowBaugruppenPositionen(ktlvi.KalkulationStatus))
         {
            this.insertTechnologie(((BaugruppenPosition)ktlvi.Tag).Technologie, ktlvi);
         }
      }

      /// <summary>
      /// Uses the same ID choice as SchonZugeordnet: the work step ID, otherwise the material
      /// assignment ID, and 0 for any other Tag.
      /// </summary>
      private Int32 GetIDFromKalkulationTreeViewItem(KalkulationTreeViewItem ktlvi)
      {
         if (ktlvi.Tag is TechnologiePosition)
         {
            return ((TechnologiePosition)ktlvi.Tag).ID;
         }
         if (ktlvi.Tag is MaterialPosition)
         {
            return ((MaterialPosition)ktlvi.Tag).MatZuOrdnungID;
         }
         if (ktlvi.Tag is BaugruppenPosition)
         {
            return ((BaugruppenPosition)ktlvi.Tag).MatZuOrdnungID;
         }
         return 0;
      }

      /// <summary>
      /// Splits x into 16-wide bands: 0-15 is box 0, 16-31 box 1, 32-47 box 2 and 48-63 box 3, so x
      /// 40 gives box 2. Negative values also give 0, and 64 or more throws, which lvOpt_MouseUp
      /// avoids by checking for x below 64 first.
      /// </summary>
      private Int32 GetClickedBoxByX(Int32 x)
      {
         if (x < 16)
         {
            return 0;
         }
         else if (x > 15 && x < 32)
         {
            return 1;
         }
         else if (x > 31 && x < 48)
         {
            return 2;
         }
         else if (x > 47 && x < 64)
         {
            return 3;
         }
         else
         {
            throw new ApplicationException(
               Sprachtools.Translate("X - Wert kann keinen Checkbox - Image zugeordnet werden!"));
         }
      }

      /// <summary>
      /// Dispatches on the Tag type; box numbers come from GetClickedBoxByX, and SetItemNonOptional
      /// passes box 0.
      /// </summary>
      private KalkulationStatus GetNewKalkualtionStati(KalkulationTreeViewItem ktlvi, Int32 clickedBox)
      {
         if (ktlvi.Tag is TechnologiePosition)
         {
            return this.GetNewKalkulationStatiTechPos(ktlvi, clickedBox);
         }
         else if (ktlvi.Tag is BaugruppenPosition)
         {
            return this.GetNewKalkulationStatiBgPos(ktlvi, clickedBox);
         }
         else if (ktlvi.Tag is MaterialPosition)
         {
            return this.GetNewKalkulationStatiMatPos(ktlvi, clickedBox);
         }
         else
         {
            throw new ApplicationException(
               Sprachtools.Translate("Ungültiger Tagtyp!"));
         }
      }

      /// <summary>
      /// State machine for work steps; single-kind mandatory steps ignore clicks. For a mandatory
      /// step with both kinds, box 1 picks the _elSelected status and box 2 the _flSelected one,
      /// and after that they only swap between those two. For optional steps box 0 toggles
      /// selection, and a selected step with both kinds takes box 1 or 2 the same way. Deselecting
      /// it with box 0 returns AG_optional_nonSelected_el_fl and drops that choice. Box 3 changes
      /// nothing, and a status outside these cases throws.
      /// </summary>
      private KalkulationStatus GetNewKalkulationStatiTechPos(KalkulationTreeViewItem ktlvi, Int32 clickedBox)
      {
         if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_elSelected)
         {
            return ktlvi.KalkulationStatus;
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_fl_flSelected)
         {
            return ktlvi.KalkulationStatus;
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl)
         {
            if (clickedBox == 1)
            {
               return KalkulationStatus.AG_nonOptional_el_fl_elSelected;
            }
            else if (clickedBox == 2)
            {
               return KalkulationStatus.AG_nonOptional_el_fl_flSelected;
            }
            return ktlvi.KalkulationStatus;
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl_elSelected)
         {
            if (clickedBox == 2)
            {
               return KalkulationStatus.AG_nonOptional_el_fl_flSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl_flSelected)
         {
            if (clickedBox == 1)
            {
               return KalkulationStatus.AG_nonOptional_el_fl_elSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.AG_optional_selected_el_elSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_fl)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.AG_optional_selected_fl_flSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_elSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.AG_optional_nonSelected_el;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_fl_flSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.AG_optional_nonSelected_fl;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el_fl)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.AG_optional_selected_el_fl;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.AG_optional_nonSelected_el_fl;
            }
            else if (clickedBox == 1)
            {
               return KalkulationStatus.AG_optional_selected_el_fl_elSelected;
            }
            else if (clickedBox == 2)
            {
               return KalkulationStatus.AG_optional_selected_el_fl_flSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_elSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.AG_optional_nonSelected_el_fl;
            }
            else if (clickedBox == 2)
            {
               return KalkulationStatus.AG_optional_selected_el_fl_flSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_flSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.AG_optional_nonSelected_el_fl;
            }
            else if (clickedBox == 1)
            {
               return KalkulationStatus.AG_optional_selected_el_fl_elSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else
         {
            throw new ApplicationException(
               Sprachtools.Translate("Es besteht eine Inkonsistenz hinsichtlich der gewählten Parameter!"));
         }
      }

      /// <summary>
      /// Same pattern for assemblies, with box 3 taking the role box 2 has for work steps: box 1
      /// picks _elSelected, box 3 picks _ekSelected and box 2 changes nothing. Example:
      /// BG_optional_selected_el_ek with box 3 becomes BG_optional_selected_el_ek_ekSelected, and
      /// box 0 then returns BG_optional_nonSelected_el_ek.
      /// </summary>
      private KalkulationStatus GetNewKalkulationStatiBgPos(KalkulationTreeViewItem ktlvi, Int32 clickedBox)
      {
         if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_elSelected)
         {
            return ktlvi.KalkulationStatus;
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_ek_ekSelected)
         {
            return ktlvi.KalkulationStatus;
         } 
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek)
         {
            if (clickedBox == 1)
            {
               return KalkulationStatus.BG_nonOptional_el_ek_elSelected;
            }
            else if (clickedBox == 3)
            {
               return KalkulationStatus.BG_nonOptional_el_ek_ekSelected;
            }
            return ktlvi.KalkulationStatus;
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek_elSelected)
         {
            if (clickedBox == 3)
            {
               return KalkulationStatus.BG_nonOptional_el_ek_ekSelected;
            }

            return ktlvi.KalkulationStatus;
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek_ekSelected)
         {
            if (clickedBox == 1)
            {
               return KalkulationStatus.BG_nonOptional_el_ek_elSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.BG_optional_selected_el_elSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_ek)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.BG_optional_selected_ek_ekSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_elSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.BG_optional_nonSelected_el;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_ek_ekSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.BG_optional_nonSelected_ek;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el_ek)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.BG_optional_selected_el_ek;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.BG_optional_nonSelected_el_ek;
            }
            else if (clickedBox == 1)
            {
               return KalkulationStatus.BG_optional_selected_el_ek_elSelected;
            }
            else if (clickedBox == 3)
            {
               return KalkulationStatus.BG_optional_selected_el_ek_ekSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_elSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.BG_optional_nonSelected_el_ek;
            }
            else if (clickedBox == 3)
            {
               return KalkulationStatus.BG_optional_selected_el_ek_ekSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_ekSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.BG_optional_nonSelected_el_ek;
            }
            else if (clickedBox == 1)
            {
               return KalkulationStatus.BG_optional_selected_el_ek_elSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else
         {
            throw new ApplicationException(
               Sprachtools.Translate("Es besteht eine Inkonsistenz hinsichtlich der gewählten Parameter!"));
         }
      }

      /// <summary>
      /// Materials react only to box 0, which toggles between MAT_optional_nonSelected and
      /// MAT_optional_selected; MAT_nonOptional stays as it is, and any other status throws.
      /// </summary>
      private KalkulationStatus GetNewKalkulationStatiMatPos(KalkulationTreeViewItem ktlvi, Int32 clickedBox)
      {
         if (ktlvi.KalkulationStatus == KalkulationStatus.MAT_nonOptional)
         {
            return ktlvi.KalkulationStatus;
         } 
         else if (ktlvi.KalkulationStatus == KalkulationStatus.MAT_optional_nonSelected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.MAT_optional_selected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         } 
         else if (ktlvi.KalkulationStatus == KalkulationStatus.MAT_optional_selected)
         {
            if (clickedBox == 0)
            {
               return KalkulationStatus.MAT_optional_nonSelected;
            }
            else
            {
               return ktlvi.KalkulationStatus;
            }
         }
         else
         {
            throw new ApplicationException(
               Sprachtools.Translate("Es besteht eine Inkonsistenz hinsichtlich der gewählten Parameter!"));
         }
      }

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // The designer container is disposed only on an explicit dispose; the base class is
         // called in both cases.
         if( disposing && this.components != null )
         {
            this.components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Windows.Forms-Designer generierter Code

      /// <summary>
      /// lvOpt is docked left at 48 wide with one 20-wide column, and the tree fills the rest of
      /// panel1 from x 48. Each list's IsScrolled event is wired to the handler that makes the
      /// other list follow. The tree's sorting is disabled through IsSortable and a comparer with
      /// SortOrder None.
      /// </summary>
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer5 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
          this.lvOpt = new WindowsControlLibrary.Varianten.OptionenListView();
          this.chTree = new System.Windows.Forms.ColumnHeader();
          this.panel1 = new System.Windows.Forms.Panel();
          this.tvKalkulation = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationTreeView();
          this.chStruktur = new System.Windows.Forms.ColumnHeader();
          this.chTyp = new System.Windows.Forms.ColumnHeader();
          this.chNr = new System.Windows.Forms.ColumnHeader();
          this.chBez = new System.Windows.Forms.ColumnHeader();
          this.panel1.SuspendLayout();
          this.SuspendLayout();
          // 
          // lvOpt
          // 
          this.lvOpt.AllowColumnReorder = true;
          this.lvOpt.BackColor = System.Drawing.SystemColors.Window;
          this.lvOpt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTree});
          this.lvOpt.Dock = System.Windows.Forms.DockStyle.Left;
          this.lvOpt.ForeColor = System.Drawing.SystemColors.ControlText;
          this.lvOpt.FullRowSelect = true;
          this.lvOpt.GridLines = true;
          this.lvOpt.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
          this.lvOpt.HideSelection = false;
          this.lvOpt.Location = new System.Drawing.Point(0, 0);
          this.lvOpt.Name = "lvOpt";
          this.lvOpt.Protected = false;
          this.lvOpt.Size = new System.Drawing.Size(48, 523);
          this.lvOpt.SpalteAnpassen = false;
          this.lvOpt.TabIndex = 3;
          this.lvOpt.UseCompatibleStateImageBehavior = false;
          this.lvOpt.View = System.Windows.Forms.View.Details;
          this.lvOpt.IsScrolled += new WindowsControlLibrary.FenvitoListView.ScrollEventHandler(this.lvOpt_IsScrolled);
          this.lvOpt.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lvOpt_ColumnWidthChanging);
          this.lvOpt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvOpt_MouseUp);
          // 
          // chTree
          // 
          this.chTree.Text = "";
          this.chTree.Width = 20;
          // 
          // panel1
          // 
          this.panel1.Controls.Add(this.tvKalkulation);
          this.panel1.Controls.Add(this.lvOpt);
          this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.panel1.Location = new System.Drawing.Point(0, 0);
          this.panel1.Name = "panel1";
          this.panel1.Size = new System.Drawing.Size(684, 523);
          this.panel1.TabIndex = 4;
          // 
          // tvKalkulation
          // 
          this.tvKalkulation.AllowColumnReorder = true;
          this.tvKalkulation.BackColor = System.Drawing.Color.Beige;
          this.tvKalkulation.CollapseOnDblClick = true;
          this.tvKalkulation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chStruktur,
            this.chTyp,
            this.chNr,
            this.chBez});
          treeListViewItemCollectionComparer5.Column = 0;
          treeListViewItemCollectionComparer5.SortOrder = System.Windows.Forms.SortOrder.None;
          this.tvKalkulation.Comparer = treeListViewItemCollectionComparer5;
          this.tvKalkulation.Dock = System.Windows.Forms.DockStyle.Fill;
          this.tvKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
          this.tvKalkulation.GridLines = true;
          this.tvKalkulation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
          this.tvKalkulation.HideSelection = false;
          this.tvKalkulation.IsLoading = false;
          this.tvKalkulation.IsSortable = false;
          this.tvKalkulation.Location = new System.Drawing.Point(48, 0);
          this.tvKalkulation.Name = "tvKalkulation";
          this.tvKalkulation.Protected = true;
          this.tvKalkulation.Size = new System.Drawing.Size(636, 523);
          this.tvKalkulation.SpalteAnpassen = true;
          this.tvKalkulation.SucheErmöglichen = false;
          this.tvKalkulation.TabIndex = 1;
          this.tvKalkulation.UseCompatibleStateImageBehavior = false;
          this.tvKalkulation.IsScrolled += new WindowsControlLibrary.FenvitoListView.ScrollEventHandler(this.tvKalkulation_IsScrolled);
          // 
          // chStruktur
          // 
          this.chStruktur.Text = "";
          this.chStruktur.Width = 82;
          // 
          // chTyp
          // 
          this.chTyp.Text = "Typ";
          this.chTyp.Width = 131;
          // 
          // chNr
          // 
          this.chNr.Text = "Nummer";
          this.chNr.Width = 73;
          // 
          // chBez
          // 
          this.chBez.Text = "Bezeichnung";
          this.chBez.Width = 242;
          // 
          // PPSOptionenControl
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.panel1);
          this.Name = "PPSOptionenControl";
          this.Size = new System.Drawing.Size(684, 523);
          this.panel1.ResumeLayout(false);
          this.ResumeLayout(false);

      }

      #endregion
   }
}
