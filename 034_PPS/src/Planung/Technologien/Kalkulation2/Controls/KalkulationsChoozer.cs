/*
 * Provides a two-pane selection control for deciding how a Technologie is calculated.
 * tlvKalkulation shows the work steps, materials, assemblies and external-service articles as a
 * nested tree with numbers, quantities and stock. The narrow tlvMaske beside it holds one row per
 * tree row and shows status images. Initialize builds the tree recursively from the technology,
 * derives a KalkulationStatus for every row, and then OrganizeMask copies the rows depth-first
 * into the flat mask list. A left click in the first 64 pixels of a mask row picks one of four
 * 16-pixel boxes, moves the row's status through a fixed transition table, and rebuilds that row's
 * children and then the whole mask. The scroll handlers keep both views at the same row offset,
 * and Validate checks every mask status before the caller goes on.
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;

using PPS.Enumerations;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    /// <summary>
    /// Keeps two views that must agree: each tree row and the mask row copied from it share the
    /// same Tag object and KalkulationStatus, and the mouse handler finds the tree row again
    /// through that Tag.
    /// </summary>
    public class KalkulationsChoozer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Collects warnings appended by FindKalkulationStatusForBgPos. Initialize resets it to
        /// empty, but later subtree rebuilds after clicks run the same method again and can append
        /// more text without a reset.
        /// </summary>
        public string MeldungsText = "";

        /// <summary>
        /// Die zu Kalkulierende Technologie
        /// </summary>
        private Technologie technologie = null;
        /// <summary>
        /// Set by the host control. While it is null, UpdateStatusText returns at once, so the
        /// multiple-optional-material warning is not shown anywhere.
        /// </summary>
        public Label LaStatusText;

        /// <summary>
        /// Lagerbestand zum Zeitpunkt der Einrichtung
        /// </summary>
        private System.Collections.Hashtable htLagerbestand = new System.Collections.Hashtable();

        /// <summary>
        /// Designer container; the image list is created with it, so Dispose releases the images
        /// together with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Detail tree whose rows carry the model position in Tag; child rows are created only
        /// where the row's status calls for them.
        /// </summary>
        private KalkulationTreeView tlvKalkulation;
        /// <summary>
        /// Flat list with one row per detail row in the same depth-first order, used only to show
        /// and change statuses.
        /// </summary>
        private KalkulationmaskeTreeView tlvMaske;
        private System.Windows.Forms.ColumnHeader chMaske;
        private System.Windows.Forms.ColumnHeader chTree;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chTyp;
        /// <summary>
        /// Set as the mask's SmallImageList in the constructor; its images are loaded from the
        /// designer resources.
        /// </summary>
        private System.Windows.Forms.ImageList ilRaster;
        private System.Windows.Forms.ColumnHeader chMengeVar;
        private System.Windows.Forms.ColumnHeader chMengeFix;
        private WindowsControlLibrary.FenvitoLabel lbEL;
        private WindowsControlLibrary.FenvitoLabel lbLAG;
        private WindowsControlLibrary.FenvitoLabel lbFL;
        private System.Windows.Forms.ColumnHeader chMengeLager;
        private WindowsControlLibrary.FenvitoLabel lbOpt;
        private System.Windows.Forms.ColumnHeader chMengeKBS;

        #region Konstruktor

        /// <summary>
        /// Construktor
        /// </summary>
        public KalkulationsChoozer()
        {
            // Diese Methode ist für die Designerunterstützung erforderlich.
            //
            InitializeComponent();

            // Assigned after InitializeComponent, because the designer code creates the image list
            // but does not link it to the mask.
            tlvMaske.SmallImageList = ilRaster;

            // Each header label above the mask gets a translated tooltip. The labels sit over the
            // four 16-pixel click boxes, OPT at x 8, EL at 24, FL at 40 and LAG at 56, which
            // matches boxes 0 to 3 in GetClickedBoxByX.
            ToolTip toolTipEL = new ToolTip();
            toolTipEL.SetToolTip(this.lbEL, Sprachtools.Translate("Eigenleistung"));

            ToolTip toolTipFL = new ToolTip();
            toolTipFL.SetToolTip(this.lbFL, Sprachtools.Translate("Fremdleistung"));

            ToolTip toolTipOPT = new ToolTip();
            toolTipOPT.SetToolTip(this.lbOpt, Sprachtools.Translate("Optionalität"));

            ToolTip toolTipLag = new ToolTip();
            toolTipLag.SetToolTip(this.lbLAG, Sprachtools.Translate("Lagerentnahme - Einkauf"));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Exposes the mask view so a caller can read its rows and their statuses.
        /// </summary>
        public KalkulationmaskeTreeView KalkulationMaskeTreeView
        {
            get
            {
                return tlvMaske;
            }
        }
        /// <summary>
        /// Exposes the detail tree. Clicks clear and recreate child rows, so references to single
        /// items below a clicked row do not survive a selection change.
        /// </summary>
        public KalkulationTreeView KalkulationTreeView
        {
            get
            {
                return tlvKalkulation;
            }
        }
        #endregion

        #region Public Methoden
        /// <summary>
        /// Initialisiert die Auswahl für die zu kalkulierende Technologie
        /// </summary>
        /// <param name="tech"></param>
        /// <returns></returns>
        public bool Initialize(Technologie tech)
        {
            // A null technology is rejected before any state is touched, so both views keep their
            // previous content.
            if (tech == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Die zu kalkulierende Technologie ist nicht initialisiert!"));
            }
            // Resets the messages for this build. The stock cache htLagerbestand is not cleared
            // here, so stock values read for a variant in an earlier call are reused.
            MeldungsText = "";
            this.technologie = tech;
            this.tlvKalkulation.Items.Clear();
            this.tlvMaske.Items.Clear();
            // Sorting is switched off so rows stay in insertion order; the mask lines up with the
            // tree row by row, and any reordering would misalign the two views.
            this.tlvKalkulation.Items.Sortable = false;
            this.tlvMaske.Items.Sortable = false;

            // Starts the recursion with no parent, so the technology's own positions become
            // top-level rows.
            this.InsertTechnologie(this.technologie, null);

            // The mask must be built after the tree, because it copies tags and statuses from the
            // tree rows; the status text is then recomputed from the finished mask.
            OrganizeMask();
            UpdateStatusText();

            // Tells the caller whether any mask row has a status for which
            // KalkulationStatus.HasItemMorePossibilities is true. An empty mask gives false.
            return MustShowDialog(this.tlvMaske.Items);
        }

        /// <summary>
        /// Depth-first search over the mask rows and their child collections that returns at the
        /// first row with more possibilities. An empty collection gives false.
        /// </summary>
        private static bool MustShowDialog(TreeListViewItemCollection tlvic)
        {
            foreach (KalkulationMaskeTreeViewItem ktmvi in tlvic)
            {
                if (KalkulationStatus.HasItemMorePossibilities(ktmvi.KalkulationStatus))
                {
                    return true;
                }
                else if (MustShowDialog(ktmvi.Items))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds one row per TechnologiePosition under ktlviParent, or at top level when ktlviParent
        /// is null. Depending on the row's status, it then adds the position's materials,
        /// assemblies and external-service article. InsertBaugruppen calls back into this method
        /// for each assembly's own technology, so the whole nesting is built by this mutual
        /// recursion.
        /// </summary>
        private void InsertTechnologie(Technologie tech, KalkulationTreeViewItem ktlviParent)
        {
            KalkulationTreeViewItem ktlvi;
            KalkulationStatus ks;
            foreach (TechnologiePosition techPos in tech.Positioncollection)
            {
                ks = this.FindKalkulationStatusForTechPos(techPos);
                // The string array sized to the column count creates one subitem per column, so
                // the SubItems lookups by each ColumnHeader's Index below stay in range.
                ktlvi = new KalkulationTreeViewItem(new string[this.tlvKalkulation.Columns.Count]);
                ktlvi.Items.Sortable = false;
                ktlvi.SubItems[this.chNummer.Index].Text = techPos.Arbeitsgang.ArbeitsgangNummer;
                ktlvi.SubItems[this.chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
                ktlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Arbeitsgang.Bezeichnung;
                // The format string is "n" plus the configured number of decimals. With a setting
                // of 2, a quantity of 1234.5 is shown with group separators and two decimals, for
                // example 1,234.50 in an English culture.
                ktlvi.SubItems[this.chMengeVar.Index].Text = techPos.MengeVar.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                ktlvi.SubItems[this.chMengeFix.Index].Text = techPos.MengeFix.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                // The position object stored in Tag is what the status lookups, the Update methods
                // and the link to the mask row work with.
                ktlvi.Tag = techPos;
                ktlvi.KalkulationStatus = ks;
				
                // A null parent only comes from the top-level call in Initialize; every recursive
                // call passes the row the new one belongs under.
                if (ktlviParent == null)
                {
                    this.tlvKalkulation.Items.Add(ktlvi);
                }
                else
                {
                    ktlviParent.Items.Add(ktlvi);
                }

                // Materials and assemblies are added only when the status allows it. After a
                // click, UpdateTechPos reruns the same check with the new status.
                if (KalkulationStatus.MustShowMaterialUndBaugruppen(ks))
                {
                    InsertMaterialien(techPos, ktlvi);
                    InsertBaugruppen(techPos, ktlvi);
                }
				
                // The external-service article row is likewise added only for statuses that call
                // for it. InsertFremdleistungArtikel throws if the position has no such article.
                if (KalkulationStatus.MustShowFremdleistung(ks))
                {
                    this.InsertFremdleistungArtikel(techPos, ktlvi);
                }
            }
			
            // Also runs at the end of every nested call. During Initialize it still reads the old
            // or empty mask, because OrganizeMask has not run yet; Initialize therefore calls it
            // again afterwards.
            UpdateStatusText();
        }

        /// <summary>
        /// Rebuilds the children of a step row after its status changed. All existing children are
        /// removed and recreated, so their statuses are derived again from the position objects
        /// rather than kept from earlier clicks.
        /// </summary>
        private void UpdateTechPos(KalkulationTreeViewItem ktlvi)
        {
            // The mouse handler calls this only for TechnologiePosition tags, so this exception
            // signals a mismatched caller.
            if (!(ktlvi.Tag is TechnologiePosition))
            {
                throw new ApplicationException(Sprachtools.Translate("Der Tag des KalkulationTreeViewItem ist keine Technologieposition!"));
            }

            ktlvi.Items.Clear();

            if (KalkulationStatus.MustShowMaterialUndBaugruppen(ktlvi.KalkulationStatus))
            {
                InsertMaterialien((TechnologiePosition)ktlvi.Tag, ktlvi);
                InsertBaugruppen((TechnologiePosition)ktlvi.Tag, ktlvi);
            }
			

            if (KalkulationStatus.MustShowFremdleistung(ktlvi.KalkulationStatus))
            {
                this.InsertFremdleistungArtikel((TechnologiePosition)ktlvi.Tag, ktlvi);
            }
        }

        /// <summary>
        /// The same rebuild for an assembly row: its sub-technology rows are removed and, if the
        /// new status allows, recreated through InsertTechnologie with all their nested children.
        /// </summary>
        private void UpdateBaugruppe(KalkulationTreeViewItem ktlvi)
        {
            if (!(ktlvi.Tag is BaugruppenPosition))
            {
                throw new ApplicationException(Sprachtools.Translate("Der Tag des KalkulationTreeViewItem ist keine BaugruppenPosition!"));
            }

            ktlvi.Items.Clear();

            if (KalkulationStatus.MustShowBaugruppenPositionen(ktlvi.KalkulationStatus))
            {
                this.InsertTechnologie(((BaugruppenPosition)ktlvi.Tag).Technologie, ktlvi);
            }
        }

        /// <summary>
        /// Adds one row per material of the step. The stock and KBS columns are filled only for
        /// variants with an ID above 1; IDs of 1 or less leave those two cells empty.
        /// </summary>
        private void InsertMaterialien(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
        {
            KalkulationTreeViewItem ktlvi;
            KalkulationStatus ks;
            LagerMenge lMenge;
            
            foreach (MaterialPosition matPos in techPos.MaterialCollection)
            {
                ks = this.FindKalkulationStatusForMatPos(matPos);
                ktlvi = new KalkulationTreeViewItem(new string[this.tlvKalkulation.Columns.Count]);
                ktlvi.Items.Sortable = false;
                if ( matPos.VariantenID > 1 )
                {
                    // Stock is fetched once per VariantenID and kept in htLagerbestand, so a
                    // variant used in several places, or again after a rebuild, needs one lookup
                    // only. GetBestandUndKBS fills the three fields through ref parameters.
                    if ( !htLagerbestand.ContainsKey(matPos.VariantenID) )
                    {
                        lMenge = new LagerMenge();
                        LagerModul.LagerInfo.GetBestandUndKBS(matPos.VariantenID, true, ref lMenge.Bestand, ref lMenge.KBS, ref lMenge.Einheit);
                        htLagerbestand.Add(matPos.VariantenID, lMenge);
                    }
                    else
                    {
                        lMenge = (LagerMenge)htLagerbestand[matPos.VariantenID];
                    }
                    // Stock and KBS use the same decimal setting as the quantities, with the unit
                    // appended after a space.
                    ktlvi.SubItems[this.chMengeLager.Index].Text = lMenge.Bestand.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + lMenge.Einheit;
                    ktlvi.SubItems[this.chMengeKBS.Index].Text = lMenge.KBS.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + lMenge.Einheit;
				
                }
                ktlvi.SubItems[this.chNummer.Index].Text = matPos.PrintNummer;
                ktlvi.SubItems[this.chBezeichnung.Index].Text = matPos.PrintBezeichnung;
                ktlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
                // Each quantity cell stays empty when its value is null.
                if (matPos.GetMengeVar() != null)
                {
                    ktlvi.SubItems[this.chMengeVar.Index].Text = matPos.GetMengeVar().ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                }
                if (matPos.MengeFix != null)
                {
                    ktlvi.SubItems[this.chMengeFix.Index].Text = matPos.MengeFix.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                }
                ktlvi.Tag = matPos;
                ktlvi.KalkulationStatus = ks;

                ktlviParent.Items.Add(ktlvi);
            }
            // IsLoading is set only around ExpandAll and reset straight after. Expanding keeps
            // every child row visible, so the detail tree shows as many rows as the flat mask
            // holds.
            this.tlvKalkulation.IsLoading = true;
            ktlviParent.ExpandAll();
            this.tlvKalkulation.IsLoading = false;
        }

        /// <summary>
        /// Works like InsertMaterialien for assemblies, with one extra step: an assembly whose
        /// status allows it receives its own technology's steps as children, and these can again
        /// contain assemblies at any depth.
        /// </summary>
        private void InsertBaugruppen(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
        {
            KalkulationTreeViewItem ktlvi;
            KalkulationStatus ks;
            LagerMenge lMenge;

            foreach (BaugruppenPosition bgPos in techPos.BaugruppenCollection)
            {
                // The status is determined before the row is built. FindKalkulationStatusForBgPos
                // may append to MeldungsText, or throw for an uncertified or inconsistent
                // assembly, in which case no row for it is added.
                ks = this.FindKalkulationStatusForBgPos(bgPos);
                ktlvi = new KalkulationTreeViewItem(new string[this.tlvKalkulation.Columns.Count]);
                ktlvi.Items.Sortable = false;
                ktlvi.SubItems[this.chNummer.Index].Text = bgPos.Nummer;
                ktlvi.SubItems[this.chBezeichnung.Index].Text = bgPos.Bezeichnung;
                // Assembly rows are labelled with the type name of a technology position.
                ktlvi.SubItems[this.chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
                // Uses the same cache as the materials, so a variant that occurs both as material
                // and as assembly is looked up only once.
                if ( bgPos.VariantenID > 1 )
                {
                    if ( !htLagerbestand.ContainsKey(bgPos.VariantenID) )
                    {
                        lMenge = new LagerMenge();
                        LagerModul.LagerInfo.GetBestandUndKBS(bgPos.VariantenID, true, ref lMenge.Bestand, ref lMenge.KBS, ref lMenge.Einheit);
                        htLagerbestand.Add(bgPos.VariantenID, lMenge);
                    }
                    else
                    {
                        lMenge = (LagerMenge)htLagerbestand[bgPos.VariantenID];
                    }
                    ktlvi.SubItems[this.chMengeLager.Index].Text = lMenge.Bestand.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + lMenge.Einheit;
                    ktlvi.SubItems[this.chMengeKBS.Index].Text = lMenge.KBS.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + lMenge.Einheit;
				
                }
                if (bgPos.GetMengeVar() != null)
                {
                    ktlvi.SubItems[this.chMengeVar.Index].Text = bgPos.GetMengeVar().ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                }
                if (bgPos.MengeFix != null)
                {
                    ktlvi.SubItems[this.chMengeFix.Index].Text = bgPos.MengeFix.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                }
                ktlvi.Tag = bgPos;
                ktlvi.KalkulationStatus = ks;

                // The row is attached before the recursive call, so its nested steps are added
                // below it and keep the depth-first order.
                ktlviParent.Items.Add(ktlvi);

                if (KalkulationStatus.MustShowBaugruppenPositionen(ks))
                {
                    this.InsertTechnologie(bgPos.Technologie, ktlvi);
                }
            }
            this.tlvKalkulation.IsLoading = true;
            ktlviParent.ExpandAll();
            this.tlvKalkulation.IsLoading = false;
        }

        /// <summary>
        /// Adds the single external-service article row of a step. Its status is always
        /// FL_selected, and clicks never change it.
        /// </summary>
        private void InsertFremdleistungArtikel(TechnologiePosition techPos, KalkulationTreeViewItem ktlviParent)
        {
            KalkulationTreeViewItem ktlvi = new KalkulationTreeViewItem(new string[this.tlvKalkulation.Columns.Count]);
            ktlvi.Items.Sortable = false;
            // Without an article the method throws, naming the step's position number, before the
            // new row is attached to the parent.
            if (techPos.FLTechPos != null)
            {
                ktlvi.SubItems[this.chNummer.Index].Text = techPos.FLTechPos.ArtikelNummer;
                ktlvi.SubItems[this.chBezeichnung.Index].Text = techPos.FLTechPos.ArtikelBezeichnung;
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Die Fremdleistung für die Technologieposition: '{0}' ist nicht initialisiert! Bitte bearbeiten Sie dieses Technologieposition im Menü 'Technologie' !", techPos.PositionsNummer));
            }
            ktlvi.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Fremdleistung");
            ktlvi.Tag = techPos.FLTechPos;
            ktlvi.KalkulationStatus = this.FindKalkulationStatusForFremdleistung(techPos.FLTechPos);

            ktlviParent.Items.Add(ktlvi);

            this.tlvKalkulation.IsLoading = true;
            ktlviParent.ExpandAll();
            this.tlvKalkulation.IsLoading = false;

        }

        /// <summary>
        /// Maps a step's optional flag and its two production options to a starting status. A
        /// non-optional step with both EL and FL starts undecided, a non-optional step with a
        /// single option starts with that option chosen, and an optional step starts unselected. A
        /// step that allows neither option throws.
        /// </summary>
        private KalkulationStatus FindKalkulationStatusForTechPos(TechnologiePosition techPos)
        {
            if (!techPos.IsOptional)
            {
                // nicht optional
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
                    throw new ApplicationException(Sprachtools.Translate("Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!", techPos.Arbeitsgang.Bezeichnung));
                }
            }
            else
            {
                // optional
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
                    throw new ApplicationException(Sprachtools.Translate("Die Technologieposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent (Eigenleistung, Fremdleistung)!", techPos.Arbeitsgang.Bezeichnung));
                }
            }
        }

        /// <summary>
        /// Maps the three OptionalSelected values of a material one to one; any other value throws.
        /// </summary>
        private KalkulationStatus FindKalkulationStatusForMatPos(MaterialPosition matPos)
        {
            if (matPos.OptionalSelected == OptionalSelected.NonOptional)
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
                throw new ApplicationException(Sprachtools.Translate("Die Materialposition '{0}' ist hinsichtlich ihrer Optionalität inkonsistent (nicht optional, optional + nicht selektiert, optional + selektiert)!", matPos.Bezeichnung));
            }
        }

        /// <summary>
        /// Derives an assembly's starting status from its optionality, CanEigenleistung, CanEinkauf
        /// and whether its technology is certified. In-house production only counts when the
        /// technology is certified.
        /// </summary>
        private KalkulationStatus FindKalkulationStatusForBgPos(BaugruppenPosition bgPos)
        {
            // Called with true before Status is read, so the certification check below sees the
            // status that results from this call.
            bgPos.Technologie.SetStatusVonStammtechnologieÜbernehmen(true);
            bool bIsCertified = bgPos.Technologie.Status == TechnologieStatus.Zertifiziert;
            // Because CanEigenleistung must also be true, the inequality holds only when the
            // technology is not certified. So with EL and EK both allowed but no certificate, a
            // message is added, and the branches below fall back to purchasing.
            if (bgPos.CanEigenleistung != bIsCertified && bgPos.CanEinkauf && bgPos.CanEigenleistung)
                MeldungsText += Sprachtools.Translate("Die Baugruppentechnologie '{0}' ist nicht zertifiziert. Die Fertigungsart Eigenleistung kann nicht gewählt werden.", bgPos.Bezeichnung);

            // Example: a non-optional assembly with EL and EK allowed whose technology is not
            // certified. The first two checks fail on bIsCertified, the third matches, and the
            // result is BG_nonOptional_ek_ekSelected.
            if (bgPos.OptionalSelected == OptionalSelected.NonOptional)
            {
                if (bgPos.CanEigenleistung && bIsCertified && bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_nonOptional_el_ek;
                }
                if (bgPos.CanEigenleistung && bIsCertified && !bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_nonOptional_el_elSelected;
                }
                if ((!bgPos.CanEigenleistung || !bIsCertified) && bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_nonOptional_ek_ekSelected;
                }
            }
            else if (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
            {
                if (bgPos.CanEigenleistung && bIsCertified && bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_optional_nonSelected_el_ek;
                }
                if (bgPos.CanEigenleistung && bIsCertified && !bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_optional_nonSelected_el;
                }
                if ((!bgPos.CanEigenleistung || !bIsCertified) && bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_optional_nonSelected_ek;
                }
            }
            else if (bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
            {
                if (bgPos.CanEigenleistung && bIsCertified && bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_optional_selected_el_ek;
                }
                if (bgPos.CanEigenleistung && bIsCertified && !bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_optional_selected_el_elSelected;
                }
                if ((!bgPos.CanEigenleistung || !bIsCertified) && bgPos.CanEinkauf)
                {
                    return KalkulationStatus.BG_optional_selected_ek_ekSelected;
                }
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Die Baugruppenposition '{0}' ist hinsichtlich ihrer Optionalität inkonsistent (nicht optional, optional + nicht selektiert, optional + selektiert)!", bgPos.Bezeichnung));
            }

            // Reached only when no branch matched, for example EL allowed without a certificate
            // and EK not allowed, or neither option allowed. A missing certificate is reported in
            // preference to the inconsistency message.
            if (!bIsCertified)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Baugruppentechnologie '{0}' ist nicht zertifiziert!", bgPos.Bezeichnung));
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Die Baugruppenposition '{0}' ist hinsichtlich ihrer Fertigungsart inkonsistent. (Eigenleistung, Einkauf(Lager))!", bgPos.Bezeichnung));
            }
        }

        /// <summary>
        /// Every external-service row gets the same fixed status; the argument is not read.
        /// </summary>
        private KalkulationStatus FindKalkulationStatusForFremdleistung(FremdleistungTechPos flTechPos)
        {
            return KalkulationStatus.FL_selected;
        }

        /// <summary>
        /// beschickt die Auswahlmaskentreeview anhand der Kalkulationstreeview
        /// </summary>
        private void OrganizeMask()
        {
            // The mask's row offset is saved before the mask is cleared and refilled, so the view
            // can be returned to the same row afterwards.
            int offsetY = tlvMaske.ScrollBarOffsetY();
            this.tlvMaske.Items.Clear();
            KalkulationMaskeTreeViewItem ktmvi;
            // Only top-level detail rows are iterated here, and OrganizeMaskSubItems walks their
            // children. Every mask row, at any depth, is added to the mask's top-level collection,
            // which gives a flat list in the same depth-first order as the expanded tree.
            foreach (KalkulationTreeViewItem ktvi in this.tlvKalkulation.Items)
            {
                ktmvi = new KalkulationMaskeTreeViewItem(new string[this.tlvMaske.Columns.Count]);
                ktmvi.Items.Sortable = false;
                ktmvi.KalkulationStatus = ktvi.KalkulationStatus;
                ktmvi.Tag = ktvi.Tag;
                this.tlvMaske.Items.Add(ktmvi);
                OrganizeMaskSubItems(ktvi);
            }
            // Takes the row height from the first top-level detail row, so it assumes the
            // technology produced at least one row.
            tlvMaske.Scroll(0, offsetY * tlvKalkulation.Items[0].Bounds.Height);
            // Calling the scroll handler directly brings the detail tree to the same offset as the
            // restored mask.
            tlvMaske_IsScrolled(null, null);
        }

        /// <summary>
        /// Recursive helper that adds each child before that child's own children, which reproduces
        /// the display order of a fully expanded tree.
        /// </summary>
        private void OrganizeMaskSubItems(KalkulationTreeViewItem ktviParent)
        {
            KalkulationMaskeTreeViewItem ktmvi;
            foreach (KalkulationTreeViewItem ktvi in ktviParent.Items)
            {
                ktmvi = new KalkulationMaskeTreeViewItem(new string[this.tlvMaske.Columns.Count]);
                ktmvi.Items.Sortable = false;
                ktmvi.KalkulationStatus = ktvi.KalkulationStatus;
                ktmvi.Tag = ktvi.Tag;
                this.tlvMaske.Items.Add(ktmvi);
                OrganizeMaskSubItems(ktvi);
            }
        }

        /// <summary>
        /// Handles a click in the mask. Only a left click within the first 64 pixels, on one of the
        /// four boxes and while a row is selected, changes anything; the status text is updated in
        /// every case.
        /// </summary>
        private void tlvMaske_MouseUp(object sender, System.Windows.Forms.MouseEventArgs mev)
        {
            // get the selcted rows and corresponding rows from the donwside
            if (this.tlvMaske.SelectedItems.Count > 0 && mev.Button == MouseButtons.Left && mev.X < 64)
            {
                // When no row lies under the pointer, the click is ignored.
                KalkulationMaskeTreeViewItem ktmvi = (KalkulationMaskeTreeViewItem)this.tlvMaske.GetItemAt(mev.X, mev.Y);
                if (ktmvi == null)
                {
                    return;
                }
                // The mask row is tied to its detail row only through the shared Tag object, so
                // both rows must carry the same reference.
                KalkulationTreeViewItem ktlvi = (KalkulationTreeViewItem)this.tlvKalkulation.FindByTag(ktmvi.Tag);
                if (ktlvi == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Das KalkulationTreeViewItem konnte anhand des Tags nicht gefunden werden!"));
                }
                // Example: a click at x 20 hits box 1 (EL). On a step with status
                // AG_nonOptional_el_fl, this yields AG_nonOptional_el_fl_elSelected.
                int clickedBox = GetClickedBoxByX(mev.X);
                KalkulationStatus ksNew = GetNewKalkualtionStati(ktlvi, clickedBox);
                // Both rows receive the new status before the children are rebuilt, because the
                // Update methods read it from the detail row.
                ktlvi.KalkulationStatus = ksNew;
                ktmvi.KalkulationStatus = ksNew;
                if (ktlvi.Tag is TechnologiePosition)
                {
                    this.UpdateTechPos(ktlvi);
                }
                if (ktlvi.Tag is BaugruppenPosition)
                {
                    this.UpdateBaugruppe(ktlvi);
                }

                // The whole mask is rebuilt, since a rebuild can change the number of rows below
                // the clicked one.
                this.OrganizeMask();
            }			

            UpdateStatusText();
        }

        /// <summary>
        /// Walks the flat mask and warns when two material rows with MAT_optional_selected occur in
        /// one unbroken run of material rows; any non-material row ends the run. Example: step,
        /// selected material, unselected material, selected material gives the warning, while step,
        /// selected material, step, selected material does not.
        /// </summary>
        private void UpdateStatusText()
        {
            if (LaStatusText == null) return;
            bool bMatItemOptSelected = false;
            bool bShowWarning = false;
            foreach (KalkulationMaskeTreeViewItem ktmvi in tlvMaske.Items)
            {

                if (ktmvi.Tag is MaterialPosition)
                {
                    if (ktmvi.KalkulationStatus == KalkulationStatus.MAT_optional_selected)
                    {
                        if (bMatItemOptSelected)
                        {
                            bShowWarning = true;
                            break;
                        }
                        bMatItemOptSelected = true;
                    }
                }
                else bMatItemOptSelected = false;
            }
            // Setting an empty text clears a warning shown earlier.
            LaStatusText.Text = bShowWarning ? Sprachtools.Translate("Mindestens einem Arbeitsgang sind mehrere optionale Materialen zugeordnet.") : "";
        }

        /// <summary>
        /// Dispatches on the Tag type to the transition table for that kind of row; an unknown type
        /// throws.
        /// </summary>
        private KalkulationStatus GetNewKalkualtionStati(KalkulationTreeViewItem ktlvi, int clickedBox)
        {
            if (ktlvi.Tag is TechnologiePosition)
            {
                return GetNewKalkulationStatiTechPos(ktlvi, clickedBox);
            }
            else if (ktlvi.Tag is BaugruppenPosition)
            {
                return GetNewKalkulationStatiBgPos(ktlvi, clickedBox);
            }
            else if (ktlvi.Tag is MaterialPosition)
            {
                return GetNewKalkulationStatiMatPos(ktlvi, clickedBox);
            }
            else if (ktlvi.Tag is FremdleistungTechPos)
            {
                return GetNewKalkulationStatiFremdleistung(ktlvi, clickedBox);
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Ungültiger Tagtyp!"));
            }
        }

        /// <summary>
        /// Transition table for steps. Box 0 toggles an optional step. Boxes 1 and 2 choose EL or
        /// FL, but only where both are allowed and, for optional steps, only once the step is
        /// selected. Steps with a single fixed option ignore every click, and a status not listed
        /// here throws.
        /// </summary>
        private KalkulationStatus GetNewKalkulationStatiTechPos(KalkulationTreeViewItem ktlvi, int clickedBox)
        {
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_elSelected) return ktlvi.KalkulationStatus;
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_fl_flSelected) return ktlvi.KalkulationStatus;
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl)
            {
                if (clickedBox == 1) return KalkulationStatus.AG_nonOptional_el_fl_elSelected;
                if (clickedBox == 2) return KalkulationStatus.AG_nonOptional_el_fl_flSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl_elSelected)
            {
                if (clickedBox == 2) return KalkulationStatus.AG_nonOptional_el_fl_flSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_nonOptional_el_fl_flSelected)
            {
                if (clickedBox == 1) return KalkulationStatus.AG_nonOptional_el_fl_elSelected;
                return ktlvi.KalkulationStatus;
            }
            // An optional step with one option is selected together with that option in one click.
            // A step allowing both becomes selected with no option chosen yet
            // (AG_optional_selected_el_fl) and needs a second click on box 1 or 2.
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el)
            {
                if (clickedBox == 0) return KalkulationStatus.AG_optional_selected_el_elSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_fl)
            {
                if (clickedBox == 0) return KalkulationStatus.AG_optional_selected_fl_flSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_elSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.AG_optional_nonSelected_el;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_fl_flSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.AG_optional_nonSelected_fl;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_nonSelected_el_fl)
            {
                if (clickedBox == 0) return KalkulationStatus.AG_optional_selected_el_fl;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl)
            {
                // Deselecting always returns to the plain unselected state, so an EL or FL choice
                // made earlier is dropped.
                if (clickedBox == 0) return KalkulationStatus.AG_optional_nonSelected_el_fl;
                if (clickedBox == 1) return KalkulationStatus.AG_optional_selected_el_fl_elSelected;
                if (clickedBox == 2) return KalkulationStatus.AG_optional_selected_el_fl_flSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_elSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.AG_optional_nonSelected_el_fl;
                if (clickedBox == 2) return KalkulationStatus.AG_optional_selected_el_fl_flSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.AG_optional_selected_el_fl_flSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.AG_optional_nonSelected_el_fl;
                if (clickedBox == 1) return KalkulationStatus.AG_optional_selected_el_fl_elSelected;
                return ktlvi.KalkulationStatus;
            }
			
            throw new ApplicationException(Sprachtools.Translate("Es heerscht eine Inkonsitenz hinsichtlich der gewählten Parameter!"));
        }

        /// <summary>
        /// Same scheme for assemblies, with box 3 (LAG) for purchasing in place of box 2. A click
        /// on box 2 leaves an assembly's status unchanged.
        /// </summary>
        private KalkulationStatus GetNewKalkulationStatiBgPos(KalkulationTreeViewItem ktlvi, int clickedBox)
        {
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_elSelected) return ktlvi.KalkulationStatus;
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_ek_ekSelected) return ktlvi.KalkulationStatus;
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek)
            {
                if (clickedBox == 1) return KalkulationStatus.BG_nonOptional_el_ek_elSelected;
                if (clickedBox == 3) return KalkulationStatus.BG_nonOptional_el_ek_ekSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek_elSelected)
            {
                if (clickedBox == 3) return KalkulationStatus.BG_nonOptional_el_ek_ekSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_nonOptional_el_ek_ekSelected)
            {
                if (clickedBox == 1) return KalkulationStatus.BG_nonOptional_el_ek_elSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el)
            {
                if (clickedBox == 0) return KalkulationStatus.BG_optional_selected_el_elSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_ek)
            {
                if (clickedBox == 0) return KalkulationStatus.BG_optional_selected_ek_ekSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_elSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.BG_optional_nonSelected_el;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_ek_ekSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.BG_optional_nonSelected_ek;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_nonSelected_el_ek)
            {
                if (clickedBox == 0) return KalkulationStatus.BG_optional_selected_el_ek;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek)
            {
                if (clickedBox == 0) return KalkulationStatus.BG_optional_nonSelected_el_ek;
                if (clickedBox == 1) return KalkulationStatus.BG_optional_selected_el_ek_elSelected;
                if (clickedBox == 3) return KalkulationStatus.BG_optional_selected_el_ek_ekSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_elSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.BG_optional_nonSelected_el_ek;
                if (clickedBox == 3) return KalkulationStatus.BG_optional_selected_el_ek_ekSelected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.BG_optional_selected_el_ek_ekSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.BG_optional_nonSelected_el_ek;
                if (clickedBox == 1) return KalkulationStatus.BG_optional_selected_el_ek_elSelected;
                return ktlvi.KalkulationStatus;
            }
            throw new ApplicationException(Sprachtools.Translate("Es heerscht eine Inkonsitenz hinsichtlich der gewählten Parameter!"));
        }

        /// <summary>
        /// Non-optional materials ignore clicks; optional ones toggle between selected and
        /// unselected on box 0 only.
        /// </summary>
        private KalkulationStatus GetNewKalkulationStatiMatPos(KalkulationTreeViewItem ktlvi, int clickedBox)
        {
            if (ktlvi.KalkulationStatus == KalkulationStatus.MAT_nonOptional) return ktlvi.KalkulationStatus;
            if (ktlvi.KalkulationStatus == KalkulationStatus.MAT_optional_nonSelected)
            {
                if (clickedBox == 0) return KalkulationStatus.MAT_optional_selected;
                return ktlvi.KalkulationStatus;
            }
            if (ktlvi.KalkulationStatus == KalkulationStatus.MAT_optional_selected)
            {
                if (clickedBox == 0) return KalkulationStatus.MAT_optional_nonSelected;
                return ktlvi.KalkulationStatus;
            }
            throw new ApplicationException(Sprachtools.Translate("Es heerscht eine Inkonsitenz hinsichtlich der gewählten Parameter!"));
        }

        /// <summary>
        /// External-service rows are fixed: every click returns the current status.
        /// </summary>
        private KalkulationStatus GetNewKalkulationStatiFremdleistung(KalkulationTreeViewItem ktlvi, int clickedBox)
        {
            return ktlvi.KalkulationStatus;
        }

        /// <summary>
        /// ermittelt anhand der x - Koordinate, welche Checkbox angeklickt wurde
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private int GetClickedBoxByX(int x)
        {
            // Boxes are 16 pixels wide: x 0 to 15 gives 0, 16 to 31 gives 1, 32 to 47 gives 2 and
            // 48 to 63 gives 3, and a negative x also gives 0. The mouse handler calls this only
            // for x below 64, so the exception at the end is not reached from there.
            if (x < 16)
            {
                return 0;
            }
            if (x > 15 && x < 32)
            {
                return 1;
            }
            if (x > 31 && x < 48)
            {
                return 2;
            }
            if (x > 47 && x < 64)
            {
                return 3;
            }
            throw new ApplicationException(Sprachtools.Translate("X - Wert kann keinen Checkbox - Image zugeordnet werden!"));
        }

        /// <summary>
        /// Überprüft ob die Technologie-, Material-, Baugruppen- und Fremdleisungs-Positionen in der 
        /// Auswahlmaske in einem gültigen Zustand vorliegen
        /// </summary>
        /// <returns>zeigt eine Fehlermeldung an und gibt false zurück, wenn eine Position in einem ungültigen Zustand ist</returns>
        public bool Validate()
        {
            // Stops at the first row whose status fails the check for its type, shows one message
            // and returns false. A row with an unknown Tag type throws instead, and an empty mask
            // counts as valid.
            bool bungültig = false;
            foreach (KalkulationMaskeTreeViewItem ktmvi in this.tlvMaske.Items)
            {
                
                if (ktmvi.Tag is TechnologiePosition)
                {
                    if (KalkulationStatus.HasTechPosKonsistentStatus(ktmvi.KalkulationStatus))
                    {
                        continue;
                    }
                    else
                    {
                        bungültig = true;
                        break;
                    }
                }
                else if (ktmvi.Tag is MaterialPosition)
                {
                    if (KalkulationStatus.HasMatPosKonsitentStatus(ktmvi.KalkulationStatus))
                    {
                        continue;
                    }
                    else
                    {
                        bungültig = true;
                        break;
                    }
                }
                else if (ktmvi.Tag is BaugruppenPosition)
                {
                    if (KalkulationStatus.HasBaugruppeKonsitentStatus(ktmvi.KalkulationStatus))
                    {
                        continue;
                    }
                    else
                    {
                        bungültig = true;
                        break;
                    }
                }
                else if (ktmvi.Tag is FremdleistungTechPos)
                {
                    if (KalkulationStatus.HasFremdleistungKonsitentStatus(ktmvi.KalkulationStatus))
                    {
                        continue;
                    }
                    else
                    {
                        bungültig = true;
                        break;
                    }
                }
                else
                {
                    throw new ApplicationException(Sprachtools.Translate("Unbekannter Tag in der Auswahlmaske!"));
                }
            }
			
            if (bungültig)
            {
                MessageBox.Show(Sprachtools.Translate("Bitte setzen Sie ihre Auswahl der zu kalkulierenden Positionen in einen gültigen Zustand!"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;

        }

        #endregion

        /// <summary>
        /// Keeps the detail tree at the mask's row offset by scrolling it by the difference. If the
        /// detail tree cannot follow all the way, the mask is scrolled back by the remainder.
        /// Example: mask at row 5 and detail at row 2 scrolls the detail tree by 3 rows; if it
        /// stops at row 4, the mask is moved back 1 row to row 4.
        /// </summary>
        private void tlvMaske_IsScrolled(object sender, FenvitoListView.ScrollEventArgs e)
        {
            int offsetY = tlvMaske.ScrollBarOffsetY() - tlvKalkulation.ScrollBarOffsetY();
            tlvKalkulation.Scroll(0, offsetY * tlvKalkulation.Items[0].Bounds.Height);
            if (tlvMaske.ScrollBarOffsetY() != tlvKalkulation.ScrollBarOffsetY())
            {
                offsetY = -(tlvMaske.ScrollBarOffsetY() - tlvKalkulation.ScrollBarOffsetY()); 
                tlvMaske.Scroll(0, offsetY * tlvMaske.Items[0].Bounds.Height);
			
            }
        }

        /// <summary>
        /// Mirror of the handler above for scrolling in the detail tree. Here the detail tree's row
        /// height is used for both views.
        /// </summary>
        private void tlvKalkulation_IsScrolled(object sender, FenvitoListView.ScrollEventArgs e)
        {
            int offsetY = tlvKalkulation.ScrollBarOffsetY() - tlvMaske.ScrollBarOffsetY();
            tlvMaske.Scroll(0, offsetY * tlvKalkulation.Items[0].Bounds.Height);
            if (tlvKalkulation.ScrollBarOffsetY() != tlvMaske.ScrollBarOffsetY())
            {
                offsetY = -(tlvKalkulation.ScrollBarOffsetY() - tlvMaske.ScrollBarOffsetY()); 
                tlvKalkulation.Scroll(0, offsetY * tlvKalkulation.Items[0].Bounds.Height);
            }
        }

        /// <summary>
        /// When a column width changes while both views are scrolled down, both are moved up by one
        /// row, each with its own row height, so their offsets stay equal.
        /// </summary>
        private void tlvMaske_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (tlvMaske.ScrollBarOffsetY() > 0 && tlvKalkulation.ScrollBarOffsetY() > 0)
            {
                tlvMaske.Scroll(0, -1 * tlvMaske.Items[0].Bounds.Height);
                tlvKalkulation.Scroll(0, -1 * tlvKalkulation.Items[0].Bounds.Height);
            }
        }

        /// <summary>
        /// Same adjustment when a column of the detail tree changes width.
        /// </summary>
        private void tlvKalkulation_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (tlvMaske.ScrollBarOffsetY() > 0 && tlvKalkulation.ScrollBarOffsetY() > 0)
            {
                tlvMaske.Scroll(0, -1 * tlvMaske.Items[0].Bounds.Height);
                tlvKalkulation.Scroll(0, -1 * tlvKalkulation.Items[0].Bounds.Height);
            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container, and with it the image list, is released only on explicit
            // disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Designer code. The detail tree gets eight columns with the empty tree column first, and
        /// the mask gets one 68-pixel column without plus/minus signs. Sorting is off in both
        /// views. The mask sits at x 0 to the left of the detail tree at x 88, with the four header
        /// labels above it, and only the mask handles MouseUp.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KalkulationsChoozer));
            this.tlvKalkulation = new KalkulationTreeView();
            this.chTree = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chMengeVar = new System.Windows.Forms.ColumnHeader();
            this.chMengeFix = new System.Windows.Forms.ColumnHeader();
            this.chMengeLager = new System.Windows.Forms.ColumnHeader();
            this.chMengeKBS = new System.Windows.Forms.ColumnHeader();
            this.tlvMaske = new KalkulationmaskeTreeView();
            this.chMaske = new System.Windows.Forms.ColumnHeader();
            this.ilRaster = new System.Windows.Forms.ImageList(this.components);
            this.lbLAG = new WindowsControlLibrary.FenvitoLabel();
            this.lbFL = new WindowsControlLibrary.FenvitoLabel();
            this.lbEL = new WindowsControlLibrary.FenvitoLabel();
            this.lbOpt = new WindowsControlLibrary.FenvitoLabel();
            this.SuspendLayout();
            // 
            // tlvKalkulation
            // 
            this.tlvKalkulation.AllowColumnReorder = true;
            this.tlvKalkulation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvKalkulation.Comparer = treeListViewItemCollectionComparer1;
            this.tlvKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvKalkulation.GridLines = true;
            this.tlvKalkulation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvKalkulation.HideSelection = false;
            this.tlvKalkulation.IsLoading = false;
            this.tlvKalkulation.IsSortable = false;
            this.tlvKalkulation.Location = new System.Drawing.Point(88, 56);
            this.tlvKalkulation.Name = "tlvKalkulation";
            this.tlvKalkulation.Protected = true;
            this.tlvKalkulation.Size = new System.Drawing.Size(528, 451);
            this.tlvKalkulation.SucheErmöglichen = false;
            this.tlvKalkulation.TabIndex = 1;
            this.tlvKalkulation.UseCompatibleStateImageBehavior = false;
            this.tlvKalkulation.IsScrolled += new WindowsControlLibrary.FenvitoListView.ScrollEventHandler(this.tlvKalkulation_IsScrolled);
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
            this.chMengeKBS.Text = "Lager KBS";
            this.chMengeKBS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeKBS.Width = 100;
            // 
            // tlvMaske
            // 
            this.tlvMaske.AllowColumnReorder = true;
            this.tlvMaske.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tlvMaske.AutoSaveUserSettings = false;
            this.tlvMaske.BackColor = System.Drawing.SystemColors.Window;
            this.tlvMaske.CollapseOnDblClick = true;
            this.tlvMaske.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMaske});
            treeListViewItemCollectionComparer2.Column = 0;
            treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvMaske.Comparer = treeListViewItemCollectionComparer2;
            this.tlvMaske.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvMaske.GridLines = true;
            this.tlvMaske.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvMaske.HideSelection = false;
            this.tlvMaske.IsSortable = false;
            this.tlvMaske.Location = new System.Drawing.Point(0, 56);
            this.tlvMaske.Name = "tlvMaske";
            this.tlvMaske.Protected = false;
            this.tlvMaske.ShowPlusMinus = false;
            this.tlvMaske.Size = new System.Drawing.Size(88, 451);
            this.tlvMaske.SucheErmöglichen = false;
            this.tlvMaske.TabIndex = 2;
            this.tlvMaske.UseCompatibleStateImageBehavior = false;
            this.tlvMaske.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tlvMaske_MouseUp);
            this.tlvMaske.IsScrolled += new WindowsControlLibrary.FenvitoListView.ScrollEventHandler(this.tlvMaske_IsScrolled);
            this.tlvMaske.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.tlvMaske_ColumnWidthChanged);
            // 
            // chMaske
            // 
            this.chMaske.Text = "";
            this.chMaske.Width = 68;
            // 
            // ilRaster
            // 
            this.ilRaster.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("ilRaster.ImageStream");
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
            this.lbLAG.Location = new System.Drawing.Point(56, 8);
            this.lbLAG.Name = "lbLAG";
            this.lbLAG.Size = new System.Drawing.Size(8, 40);
            this.lbLAG.TabIndex = 21;
            this.lbLAG.Text = "LAG";
            this.lbLAG.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lbFL
            // 
            this.lbFL.Location = new System.Drawing.Point(40, 16);
            this.lbFL.Name = "lbFL";
            this.lbFL.Size = new System.Drawing.Size(8, 32);
            this.lbFL.TabIndex = 20;
            this.lbFL.Text = "FL";
            this.lbFL.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lbEL
            // 
            this.lbEL.Location = new System.Drawing.Point(24, 16);
            this.lbEL.Name = "lbEL";
            this.lbEL.Size = new System.Drawing.Size(8, 32);
            this.lbEL.TabIndex = 19;
            this.lbEL.Text = "EL";
            this.lbEL.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lbOpt
            // 
            this.lbOpt.Location = new System.Drawing.Point(8, 8);
            this.lbOpt.Name = "lbOpt";
            this.lbOpt.Size = new System.Drawing.Size(8, 40);
            this.lbOpt.TabIndex = 18;
            this.lbOpt.Text = "OPT";
            this.lbOpt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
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
        /// Stock snapshot for one variant, filled through ref parameters by GetBestandUndKBS and
        /// cached in htLagerbestand under its VariantenID.
        /// </summary>
        private class LagerMenge
        {
            public decimal Bestand;
            public decimal KBS;
            public string Einheit;
        }
    }
}
