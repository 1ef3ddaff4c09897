/*
 * Shows a technology's positions, materials, assemblies and external services as a tree in a
 * KalkulationsChoozer, and turns the user's choices into either cost-calculation base records or a
 * trimmed technology for a production order. Closing with OK does the work: the closing handler
 * validates the choice. It then either writes AG, material, assembly, resource and
 * external-service base records for the given Kalkulation, or deletes unselected entries from the
 * technology, sets the own/external and own/stock flags, and saves it. Static fields remember the
 * last original and resulting technology, so the next dialog for the same unchanged technology can
 * reuse that result without showing when UseLastSettings is set. A static helper runs the dialog
 * only to collect the chosen status per position and material assignment. The tree walks recurse
 * through positions and assemblies, and the walks that write roll back and rethrow on failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using PPS.Einrichtung;
using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using Control = System.Windows.Forms.Control;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
    /// <summary>
    /// Summary description for TechnologieChoozerDialog.
    /// </summary>
    public class TechnologieChoozerDialog : ZephirDialog
    {
        /// <summary>
        /// Set only by the Kalkulation constructor; in the closing handler a non-null value selects
        /// the calculation path instead of the production-order path.
        /// </summary>
        private Kalkulation kalkulation;

        /// <summary>
        /// When false, a non-OK, non-Cancel close is refused and the edited technology is kept
        /// instead of deleted; it is cleared only when a technology is taken without copying and
        /// the selection must be shown.
        /// </summary>
        bool allowCancel = true;

        /// <summary>
        /// False means no user choice is needed: the VisibleChanged handler then sets DialogResult
        /// to OK, so a modal show closes at once as accepted.
        /// </summary>
        bool mustShow = true;

        /// <summary>
        /// The technology the tree edits: a copy made for the order, the passed technology itself,
        /// or a copy of the previous result when last settings are reused.
        /// </summary>
        private Technologie tech;

        /// <summary>
        /// Shared across instances: the technology the last copy was made from (or the master
        /// technology when no copy was made), compared by ID and change time to decide whether
        /// lastTech can be reused.
        /// </summary>
        private static Technologie lastOriginalTechnologie;
        /// <summary>
        /// The technology accepted with OK in the last dialog; a copy of it replaces the selection
        /// when UseLastSettings matches.
        /// </summary>
        private static Technologie lastTech;

        /// <summary>
        /// Status per MatZuOrdnungID for materials and assemblies, filled only by
        /// SimuliereFertigungsauftrag; stays null until then.
        /// </summary>
        Dictionary<int, KalkulationStatus> ht_materialZuordnungen = null;

        /// <summary>
        /// Status per TechnologiePosition.ID, filled only by SimuliereFertigungsauftrag; stays null
        /// until then.
        /// </summary>
        Dictionary<int, KalkulationStatus> ht_techPositionen = null;

        /// <summary>
        /// One-shot switch: the Technologie constructor clears it in both branches, so it affects
        /// only the next dialog built for a technology.
        /// </summary>
        public static bool UseLastSettings = false;

        private GroupBox gbChoozer;
        private KalkulationsChoozer ucKalkulationsChoozer;
        private ZephirLabel labelStatus;

        /// <summary>
        /// Benötigt für Visual Studio -Designer-Unterstützung
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Used only by ErmittleOptionenFürSimuliertenFA; it registers no closing handler, so
        /// closing a dialog built this way never writes to the database.
        /// </summary>
        private TechnologieChoozerDialog()
        {
            // Erforderlich für die Windows Form-Designerunterstützung
            InitializeComponent();
            // Without a current user the dialog is left uninitialized.
            if (User.Current == null) { return; }
            
        }

        /// <summary>
        /// Builds the dialog for creating calculation base data from the current technology of the
        /// given Kalkulation.
        /// </summary>
        public TechnologieChoozerDialog(Kalkulation Kalkulation)
        {
            // Erforderlich für die Windows Form-Designerunterstützung
            InitializeComponent();
		    // Without a current user no handler, title or tree is set up.
		    if (User.Current == null) { return; }
		    // Lets the choozer write its status text into the label below the tree.
		    ucKalkulationsChoozer.LaStatusText=labelStatus;
            this.Closing += new CancelEventHandler(KalkulationChoozerDialog_Closing);
            kalkulation = Kalkulation;
            this.Text = Sprachtools.Translate("Auswahl zur Kalkulation");
            // Initialize fills the tree and reports whether the user has to choose anything; false
            // leads to the automatic OK in VisibleChanged.
            this.mustShow = ucKalkulationsChoozer.Initialize(kalkulation.AktuelleTechnologie);
            // Clears the shared copy messages so ShowMessages reports only what this dialog run
            // adds.
            Technologie.MessagesFürAuftragKopierenReset();
        }


        /// <summary>
        /// Defaults to copying the technology for the order.
        /// </summary>
        public TechnologieChoozerDialog(Technologie Tech) : this(Tech, true) { }

        /// <summary>
        /// Builds the dialog for transferring a technology into a production order. With
        /// TechnologieKopieren true a copy is made for the order's variant; otherwise the passed
        /// technology is edited directly.
        /// </summary>
        public TechnologieChoozerDialog(Technologie Tech, bool TechnologieKopieren)
        {
            // Erforderlich für die Windows Form-Designerunterstützung
            InitializeComponent();

            // Without a current user the dialog stays empty and tech remains null.
            if (User.Current == null) { return; }

            ucKalkulationsChoozer.LaStatusText = labelStatus;
            this.Closing += new CancelEventHandler(KalkulationChoozerDialog_Closing);

            Technologie.MessagesFürAuftragKopierenReset();

            this.Text = Sprachtools.Translate("Auswahl zur Übernahme");
            // A null technology leaves tech null, so the closing handler skips all technology
            // work.
            if (Tech == null) return;

            // Reuse needs the switch, a stored earlier result, the same technology ID and change
            // time as last time, and an unchanged master technology; for example, a second order
            // for an unmodified technology gets a copy of the earlier result and no dialog.
            if (UseLastSettings && lastTech != null && lastOriginalTechnologie != null && lastOriginalTechnologie.ID == Tech.ID &&
                lastOriginalTechnologie.GeändertAm == Tech.GeändertAm && lastTech.GetStammtechnologieID() == lastOriginalTechnologie.GetStammtechnologieID())
            {
                // Cleared before copying so the reuse happens only once.
                UseLastSettings = false;
                // Copies the earlier accepted result rather than the passed technology, keeping
                // the earlier choices, but with the variant of the technology passed now.
                tech = lastTech.CopyForAuftrag(Tech.Variante);
                // Nothing to choose; VisibleChanged will accept the dialog automatically.
                mustShow = false;
            }
            else
            {
                // Cleared on this path too, so a stale switch cannot apply to a later, unrelated
                // dialog.
                UseLastSettings = false;
                if (TechnologieKopieren)
                {
                    // Remembers the source, not the copy, because later reuse checks compare
                    // against the passed technology's ID and change time.
                    lastOriginalTechnologie = Tech;
                    tech = Tech.CopyForAuftrag(Tech.Variante);
                }
                else
                {
                    // Without a copy the master technology is stored for the reuse check instead.
                    lastOriginalTechnologie = Tech.GetStammtechnologie();
                    tech = Tech;
                }

                // The tree is built from the technology that will be edited, so its tags point at
                // objects of tech.
                mustShow = ucKalkulationsChoozer.Initialize(tech);
                // Editing the passed technology in place cannot be abandoned: Cancel is hidden,
                // allowCancel is cleared, and OK moves 90 pixels to the right.
                if (mustShow && !TechnologieKopieren)
                {
                    AbbrechenButton.Enabled = false;
                    AbbrechenButton.Visible = false;
                    allowCancel = false;
                    OkButton.Location = new Point(OkButton.Location.X + 90, OkButton.Location.Y);
                }
            }

           
        }

        /// <summary>
        /// The resulting technology; null when no technology was passed, no user was set, or the
        /// Kalkulation constructor was used.
        /// </summary>
        public Technologie Technologie { get { return tech; } }

        /// <summary>
        /// False when the dialog needs no user input and closes itself as OK when shown.
        /// </summary>
        public bool MustShow { get { return mustShow; } }

        /// <summary>
        /// Writes calculation base records from the whole tree at top level (parent ID 0, empty
        /// position prefix); requires the Kalkulation constructor, since it reads kalkulation.ID.
        /// </summary>
        public void CreateKalkulationGrundlagenFromKalkulationTreeView()
        {
            CreateKalkulationGrundlagenFromKalkulationTreeView(this.ucKalkulationsChoozer.KalkulationTreeView.Items, 0, this.kalkulation.ID, null, "");
        }

        /// <summary>
        /// Applies the tree choices to tech inside an edit-mode bracket and saves it; does nothing
        /// when tech is null.
        /// </summary>
        public void CreateTechnologieForFertigungsauftragFromKalkulationTreeView()
        {
            if (tech != null)
            {
                tech.QueryEditmode();
                this.CreateTechnologieForFertigungsauftragFromKalkulationTreeView(this.ucKalkulationsChoozer.KalkulationTreeView.Items);
                tech.Save(Sprachtools.Translate("Überführung in Fertigungsauftrag."), false);
                tech.LeaveEditmode();
            }
        }

        /// <summary>
        /// Recursively applies the tree to tech: selected positions get their own/external and
        /// own/stock flags, and unselected positions, materials and assemblies are deleted. A
        /// failure rolls back this level's transaction wrapper and rethrows, so enclosing levels
        /// roll back as well.
        /// </summary>
        private void CreateTechnologieForFertigungsauftragFromKalkulationTreeView(TreeListViewItemCollection LVic)
        {
            using (TransactionWrapper tw = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
            {
                try
                {
                    // Thrown inside the try, so it also triggers the rollback.
                    if (LVic == null) { throw new ApplicationException(Sprachtools.Translate("TreeListViewItemCollection nicht initialisiert.")); }

                    foreach (KalkulationTreeViewItem item in LVic)
                    {
                        if (item.Tag is TechnologiePosition)
                        {
                            // Only selected positions are kept and descended into; the children of
                            // an unselected position go away with it.
                            if (KalkulationStatus.IsTechPosSelected(item.KalkulationStatus))
                            {
                                // Changes both the tree's position object and the matching
                                // position in tech, and marks it selected or non-optional.
                                SetTechPosEigenOrFremd(KalkulationStatus.IsTechPosEigenOrFremd(item.KalkulationStatus),
                                    (TechnologiePosition)item.Tag, this.tech);

                                // After the call above CanFremdleistung reflects the user's
                                // choice, so a position chosen as external loses its materials,
                                // assemblies and resources before its children are visited.
                                if (((TechnologiePosition)item.Tag).CanFremdleistung)
                                {
                                    ((TechnologiePosition)item.Tag).DeleteMaterialBaugruppenRessourcen();
                                }
                                // Recurses into the children that remain after the possible
                                // deletion above.
                                this.CreateTechnologieForFertigungsauftragFromKalkulationTreeView(item.Items);
                            }
                            else
                            {
                                // Searched by PosID through tech and all nested assembly
                                // technologies.
                                DeleteTechPos(((TechnologiePosition)item.Tag).PosID, this.tech);
                            }
                        }
                        else if (item.Tag is MaterialPosition)
                        {
                            // Selected materials need no change; only unselected ones are removed,
                            // searched by their material assignment ID.
                            if (!KalkulationStatus.IsMatPosSelected(item.KalkulationStatus))
                            {
                                DeleteMatPos(((MaterialPosition)item.Tag).MatZuOrdnungID, tech);
                            }
                        }
                        else if (item.Tag is BaugruppenPosition)
                        {
                            // A selected assembly is flagged as own production or stock issue, and
                            // its content is visited recursively.
                            if (KalkulationStatus.IsBgPosSelected(item.KalkulationStatus))
                            {
                                SetBgPosEigenOrLager(KalkulationStatus.IsBgPosEigenOrLager(item.KalkulationStatus),
                                    ((BaugruppenPosition)item.Tag).MatZuOrdnungID, this.tech);
                                this.CreateTechnologieForFertigungsauftragFromKalkulationTreeView(item.Items);
                            }
                            else
                            {
                                // Removing an unselected assembly also drops its subtree, so its
                                // children are not visited.
                                DeleteBgPos(((BaugruppenPosition)item.Tag).MatZuOrdnungID, tech);
                            }
                        }
                        else if (item.Tag is FremdleistungTechPos)
                        {
                        }
                        else { throw new ApplicationException(Sprachtools.Translate("Unbekannter Tag - Typ beim Abgleich der Controldaten mit der Technologie.")); }
                    }
                }
                catch
                {
                    // Undoes this level's changes before the exception continues to the caller.
                    tw.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// True when the choozer or the shared copy step has collected messages; false when the
        /// choozer is null.
        /// </summary>
        public bool MustShowMessages()
        {
            return this.ucKalkulationsChoozer != null &&
              (this.ucKalkulationsChoozer.MeldungsText.Length > 0 || Technologie.MessagesFürAuftragKopieren.Length > 0);
        }

        /// <summary>
        /// Joins the choozer messages and the copy messages with a line break (just one of them
        /// when the other is empty), shows them in a modal log window, and then always clears the
        /// copy messages, even when nothing was shown.
        /// </summary>
        public void ShowMessages()
        {
            if (this.ucKalkulationsChoozer != null)
                if (this.ucKalkulationsChoozer.MeldungsText.Length > 0 || Technologie.MessagesFürAuftragKopieren.Length > 0)
                {
                    string s = this.ucKalkulationsChoozer.MeldungsText;
                    if (Technologie.MessagesFürAuftragKopieren.Length > 0)
                    {
                        // For example, choozer text "A" and copy text "B" give "A", a line break,
                        // then "B".
                        if (s.Length > 0) { s += "\r\n" + Technologie.MessagesFürAuftragKopieren; } else { s = Technologie.MessagesFürAuftragKopieren; }
                    }
                    using (EventLogWindow ew = new EventLogWindow(s))
                    {
                        ew.ShowDialog(ZephirBaseForm4.MainWindow);
                    }

                }

            Technologie.MessagesFürAuftragKopierenReset();
        }

        /// <summary>
        /// Starts with new dictionaries each time, so a repeated call does not keep entries from an
        /// earlier run.
        /// </summary>
        private void SimuliereFertigungsauftrag()
        {
            this.ht_techPositionen = new Dictionary<int, KalkulationStatus>();
            this.ht_materialZuordnungen = new Dictionary<int, KalkulationStatus>();
            this.SimuliereFertigungsauftragAusKalkulationTreeView(this.ucKalkulationsChoozer.KalkulationTreeView.Items);
        }

        /// <summary>
        /// Records the status of every tree item without changing anything. When an ID occurs
        /// twice, the first status found is kept. Positions and assemblies are descended into
        /// whatever their status; materials are leaves, and tags of other types are ignored rather
        /// than rejected.
        /// </summary>
        private void SimuliereFertigungsauftragAusKalkulationTreeView(TreeListViewItemCollection LVic)
        {
            // Unlike the database walks there is no transaction here, so the exception simply
            // propagates.
            if (LVic == null) { throw new ApplicationException(Sprachtools.Translate("TreeListViewItemCollection nicht initialisiert.")); }
            foreach (KalkulationTreeViewItem item in LVic)
            {
                if (item.Tag is TechnologiePosition)
                {
                    if (!this.ht_techPositionen.ContainsKey(((TechnologiePosition)item.Tag).ID))
                    {
                        this.ht_techPositionen.Add(((TechnologiePosition)item.Tag).ID, item.KalkulationStatus);
                    }
                    this.SimuliereFertigungsauftragAusKalkulationTreeView(item.Items);
                }
                else if (item.Tag is MatZuordnungBase)
                {
                    if (!this.ht_materialZuordnungen.ContainsKey(
                      ((MatZuordnungBase)item.Tag).MatZuOrdnungID))
                    {
                        this.ht_materialZuordnungen.Add(
                          ((MatZuordnungBase)item.Tag).MatZuOrdnungID, item.KalkulationStatus);
                    }
                    if (item.Tag is BaugruppenPosition)
                    {
                        this.SimuliereFertigungsauftragAusKalkulationTreeView(item.Items);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the selected assemblies whose technology is not certified, one per line, each
        /// preceded by a line break; returns an empty string when there are none.
        /// </summary>
        public string UnZertifiziert()
        {
            return UnZertifiziert(this.ucKalkulationsChoozer.KalkulationTreeView.Items, "");
        }

        /// <summary>
        /// Does the actual work of the dialog when it closes. Cancel leaves everything as it is.
        /// Other non-OK results discard or keep the technology depending on allowCancel. OK
        /// validates the choice, then writes either the calculation data or the production-order
        /// technology.
        /// </summary>
        private void KalkulationChoozerDialog_Closing(object sender, CancelEventArgs e)
        {
            // With Cancel no edit lock is taken and tech is neither deleted nor saved.
            if (DialogResult == DialogResult.Cancel)
            { }
            else
            {
                // Takes the edit lock before any change; each early-return path below releases it
                // again or deletes the technology.
                if (tech != null) { tech.RowLocker.QueryEditmode(); }

                if (DialogResult == DialogResult.OK)
                {
                    // Stored before validation, so a reuse check later refers to this technology
                    // even if the dialog stays open.
                    lastTech = tech;
                    if (tech != null)
                    {
                        // Marks every material, including those in own-production assemblies, as
                        // non-optional before the tree choices are applied.
                        SetMatPosNonOptional(tech);     
                    }
                }
                else
                {
                    // Any result other than OK or Cancel lands here.
                    if (!this.allowCancel)
                    {
                        // Keeps the dialog open because the in-place technology must not be
                        // abandoned.
                        e.Cancel = true;
                        if (tech != null) { tech.RowLocker.LeaveEditmode(); }
                    }
                    else
                    {
                        // The discarded technology is deleted, which removes the order copy made
                        // in the constructor.
                        if (tech != null) { tech.Delete(); }
                    }
                    return;
                }

                // An invalid choice keeps the dialog open and releases the lock taken above, so
                // the user can correct it and press OK again.
                if (!this.ucKalkulationsChoozer.Validate())
                {
                    e.Cancel = true;
                    if (tech != null) { tech.RowLocker.LeaveEditmode(); }
                    return;
                }

                if (this.kalkulation != null)
                { // Kalkulation wird angelegt.
                    try
                    {
                        // Uses this dialog's own tree and the Kalkulation ID at top level.
                        CreateKalkulationGrundlagenFromKalkulationTreeView(this.ucKalkulationsChoozer.KalkulationTreeView.Items, 0, this.kalkulation.ID, null, "");
                    }
                    catch (ApplicationException)
                    {
                        // The writing walk has already rolled back; Abort tells the caller that no
                        // calculation data were written. Other exception types propagate
                        // unchanged.
                        this.DialogResult = DialogResult.Abort;
                    }
                }
                else if (this.tech != null)
                {  // Überführung in Fertigungsauftrag
                    // Applies the choices to tech; on failure the exception propagates, and
                    // neither the save nor the release of the lock runs.
                    this.CreateTechnologieForFertigungsauftragFromKalkulationTreeView(this.ucKalkulationsChoozer.KalkulationTreeView.Items);
                    this.tech.Save(Sprachtools.Translate("Überführung in Fertigungsauftrag."), false);
                    this.tech.RowLocker.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Runs each time the visibility changes; when no choice is needed, showing the dialog
        /// accepts it at once, and mustShow is reset so a later show behaves normally.
        /// </summary>
        private void TechnologieChoozerDialog_VisibleChanged(object sender, EventArgs e)
        {
            if (this.mustShow == false)
            {
                this.DialogResult = DialogResult.OK;
                this.mustShow = true;
            }
        }

        #region Allgemeine static Methoden

        /// <summary>
        /// Recursively writes calculation base records for the selected tree items. At top level
        /// (ParentID 0) an AG record belongs to the Kalkulation; below that it belongs to the
        /// assembly record passed as Parent. Materials, assemblies and external services always
        /// take the enclosing AG record as parent. Each level opens its own transaction wrapper,
        /// rolls back on failure and rethrows.
        /// </summary>
        private static void CreateKalkulationGrundlagenFromKalkulationTreeView(TreeListViewItemCollection LVic, int ParentID, int KalkulationID, object Parent, string Positionspräfix)
        {
            using (TransactionWrapper tw = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
            {
                try
                {

                    PPSEinrichtung pe = PPSEinrichtung.GetEinrichtung();

                    if (LVic == null) { throw new ApplicationException(Sprachtools.Translate("TreeListViewItemCollection nicht initialisiert.")); }
                    foreach (KalkulationTreeViewItem item in LVic)
                    {
                        if (item.Tag is TechnologiePosition)
                        {
                            TechnologiePosition techPos = ((TechnologiePosition)item.Tag);
                            // Only a selected position produces records; an unselected one is
                            // skipped together with its whole subtree.
                            if (KalkulationStatus.IsTechPosSelected(item.KalkulationStatus))
                            {
                                KalkAGGrundlagen k;
                                // ParentID 0 means top level, where the Kalkulation is loaded by
                                // ID; deeper levels attach to the enclosing assembly record.
                                if (ParentID == 0)
                                {
                                    k = new KalkAGGrundlagen(new Kalkulation(KalkulationID));
                                }
                                else
                                {
                                    k = new KalkAGGrundlagen(((KalkBgGrundlagen)Parent));
                                }
                                // Exactly one of the two parent keys is set, depending on the
                                // level.
                                if (ParentID == 0) k.KalkulationID = KalkulationID; else k.KalkulationBgGrundlagenID = ParentID;
                                k.TechnologiePositionID = techPos.ID;
                                k.Bezeichnung = techPos.Arbeitsgang.Bezeichnung;
                                k.Nummer = techPos.Arbeitsgang.Nummer;
                                k.MengeVar = techPos.MengeVar;
                                k.MengeFix = techPos.MengeFix;
                                k.FixeKosten = techPos.Arbeitsgang.FixeKosten;
                                k.Kalkulationssperre = techPos.Kalkulationssperre;
                                k.Ausschuss = techPos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
                                k.AusschussQuote = techPos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;
                                // Builds hierarchical position numbers: position 3 at top level
                                // gives "3"; under prefix "1-B7" it gives "1-B7-3".
                                k.AGPositionsnummer = Positionspräfix == "" ? techPos.PositionsNummer.ToString() : Positionspräfix + "-" + techPos.PositionsNummer.ToString();
                                // Each time value is converted to unit 11, or becomes zero in that
                                // unit when missing, so every AG record carries all five times in
                                // the same unit.
                                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
                                {
                                    k.TA = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(11));
                                }
                                else
                                {
                                    k.TA = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
                                }
                                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null)
                                {
                                    k.TSLohn = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.Convert(EinheitenTabelle.GetEinheitByID(11));
                                }
                                else
                                {
                                    k.TSLohn = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
                                }
                                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
                                {
                                    k.TSMaschine = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.Convert(EinheitenTabelle.GetEinheitByID(11));
                                }
                                else
                                {
                                    k.TSMaschine = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
                                }
                                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                                {
                                    k.Wartezeit = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(11));
                                }
                                else
                                {
                                    k.Wartezeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
                                }
                                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                                {
                                    k.Transportzeit = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(11));
                                }
                                else
                                {
                                    k.Transportzeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
                                }
                                
                                // Saved before the resources and children, because they store k.ID
                                // as their parent key.
                                k.Save();
                                // Resource records are written only when the position is not shown
                                // as an external service and its materials and assemblies are
                                // shown.
                                if (!KalkulationStatus.MustShowFremdleistung(item.KalkulationStatus)
                                    && KalkulationStatus.MustShowMaterialUndBaugruppen(item.KalkulationStatus))
                                {
                                    foreach (EigenleistungRessourcen er in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
                                    {

                                        KalkResGrundlagen kr = new KalkResGrundlagen(k);
                                        kr.Bezeichnung = er.Ressource.Bezeichnung;
                                        kr.Nummer = er.Ressource.Nummer;
                                        kr.RessourcenTyp = er.Ressource.StrukturTyp;
                                        kr.IsRüster = er.Einrichter;
                                        kr.IsBearbeiter = er.Bearbeiter;
                                        kr.KostenTA = er.KostenTAmin;
                                        // Human resources take the wage cost rate per minute, all
                                        // others the machine cost rate.
                                        if (er.Ressource.IsHumanRessource)
                                        {
                                            kr.KostenTS = er.KostenTSminLohn;
                                        }
                                        else
                                        {
                                            kr.KostenTS = er.KostenTSminMasch;
                                        }
                                        kr.KostenFix = er.KostenFix;
                                        kr.KalkAGGrundlagenID = k.ID;
                                        kr.Save();
                                    }
                                }
                                // Children get this record as parent and its position number as
                                // prefix.
                                CreateKalkulationGrundlagenFromKalkulationTreeView(item.Items, k.ID, 0, k, k.AGPositionsnummer);
                            }
                        }
                        else if (item.Tag is MaterialPosition)
                        {
                            // Unselected materials produce no record.
                            if (KalkulationStatus.IsMatPosSelected(item.KalkulationStatus))
                            {
                                MaterialPosition matPos = (MaterialPosition)item.Tag;
                                // Materials supplied by the customer are left out of the
                                // calculation.
                                if (!matPos.IsKundenbeistellung)
                                {
                                    Technologie techMaterial = new Technologie(matPos.ObertechnologieID);
                                    int ID = 0;
                                    // MatPositionID stores the Eigenleistung ID of the owning
                                    // position's Arbeitsgang in the material's parent technology,
                                    // or 0 when that position is not found there.
                                    if (techMaterial != null && techMaterial.Positioncollection.PositionByID(matPos.TechPosID) != null)
                                    {
                                        ID = techMaterial.Positioncollection.PositionByID(matPos.TechPosID).Arbeitsgang.Eigenleistung.EigenleistungID;
                                    }
                                    KalkMatGrundlagen km = new KalkMatGrundlagen((KalkAGGrundlagen)Parent);
                                    km.Bezeichnung = matPos.PrintBezeichnung;
                                    km.Nummer = matPos.PrintNummer;
                                    km.MaterialFaktor = matPos.MaterialFaktor;
                                    km.TechPosID = matPos.TechPosID;
                                    km.MatPositionID = ID;
                                    // Direct articles keep their quantities as they are and use
                                    // variant ID 1; articles with a base article are converted to
                                    // its PPS unit, use its default variant, and store that unit's
                                    // ID.
                                    if (matPos.IsDirektArtikel)
                                    {
                                        km.MengeVar = matPos.GetMengeVar();
                                        km.MengeFix = matPos.MengeFix;
                                        km.EK = matPos.EKP;
                                        km.VariantenID = 1;
                                    }
                                    else
                                    {
                                        Einheit basisArtikelEinheit = matPos.Artikel.BasisArtikel.PPSEinheit;
                                        km.MengeVar = matPos.GetMengeVar().Convert(basisArtikelEinheit);
                                        km.MengeFix = matPos.MengeFix.Convert(basisArtikelEinheit);
                                        km.EK = matPos.EKP;
                                        km.VariantenID = matPos.Artikel.BasisArtikel.DefaultVariante.ID;
                                        // A calculation lock on the base article zeroes both
                                        // purchase price and cost.
                                        if (matPos.Artikel.BasisArtikel.Kalkulationssperre)
                                        {
                                            km.EK = 0;
                                            km.Kosten = 0;
                                        }
                                        km.PPSEinheitID = basisArtikelEinheit.ID;
                                    }

                                    // ParentID is the ID of the enclosing AG record, which is
                                    // always an AG at this point.
                                    km.KalkAGGrundlagenID = ParentID;
                                    km.MaterialBezug = matPos.MaterialBaugruppenBezug;
                                    km.Save();
                                }
                            }
                        }
                        else if (item.Tag is BaugruppenPosition)
                        {
                            // Unselected assemblies produce no record.
                            if (KalkulationStatus.IsBgPosSelected(item.KalkulationStatus))
                            {
                                BaugruppenPosition bgPos = (BaugruppenPosition)item.Tag;
                                // A non-certified assembly technology is reported and skipped,
                                // including its subtree. The progress bar is paused so the message
                                // can be shown.
                                if (bgPos.Technologie.Status != TechnologieStatus.Zertifiziert)
                                {
                                    ProgressDialogAsync.SuspendProgressbar();
                                    ZephirEvents.Notification(Sprachtools.Translate("Technoglogie {0} - {1} ist nicht zertifiziert! Sie wurde nicht mit in die Kalkulation aufgenommen.", bgPos.Nummer, bgPos.Bezeichnung));
                                    ProgressDialogAsync.ResumeProgressbar(null);
                                }
                                else
                                {
                                    KalkBgGrundlagen kb = new KalkBgGrundlagen((KalkAGGrundlagen)Parent);
                                    // Lot size and both quantities are converted to the base
                                    // article's PPS unit.
                                    kb.Losgroesse = bgPos.Technologie.Losgröße.Convert(bgPos.Technologie.BasisArtikel.PPSEinheit);
                                    kb.Bezeichnung = bgPos.Bezeichnung;
                                    // A null or empty drawing number is stored as an empty string.
                                    if (
                                      (bgPos.Technologie.BasisArtikel.Zeichnungsnummer != null) &&
                                      (bgPos.Technologie.BasisArtikel.Zeichnungsnummer != ""))
                                    {
                                        kb.Zeichnungsnummer = bgPos.Technologie.BasisArtikel.Zeichnungsnummer;
                                    }
                                    else
                                    {
                                        kb.Zeichnungsnummer = "";
                                    }
                                    kb.Nummer = bgPos.Nummer;
                                    kb.MengeVar = bgPos.GetMengeVar().Convert(bgPos.Technologie.BasisArtikel.PPSEinheit);
                                    kb.MengeFix = bgPos.MengeFix.Convert(bgPos.Technologie.BasisArtikel.PPSEinheit);
                                    kb.VariantenID = bgPos.Technologie.BasisArtikel.DefaultVariante.ID;
                                    // The assembly's status decides how it is supplied: with its
                                    // positions shown it is own production, otherwise it is taken
                                    // from stock.
                                    if (KalkulationStatus.MustShowBaugruppenPositionen(item.KalkulationStatus))
                                    {
                                        kb.Baugruppenbezugsart = BaugruppenBezugsArt.Eigenfertigung;
                                    }
                                    else
                                    {
                                        kb.Baugruppenbezugsart = BaugruppenBezugsArt.Lagerentnahme;
                                    }
                                    kb.KalkAGGrundlagenID = ParentID;
                                    kb.BaugruppenBezug = bgPos.MaterialBaugruppenBezug;
                                    kb.TechPosMatZuOrdnungID = bgPos.MatZuOrdnungID;
                                    // As with materials, a calculation lock on the base article
                                    // zeroes purchase price and cost.
                                    if (bgPos.Technologie.BasisArtikel.Kalkulationssperre)
                                    {
                                        kb.EK = 0;
                                        kb.Kosten = 0;
                                    }
                                    // Saved before recursing, because the children use kb.ID as
                                    // ParentID.
                                    kb.Save();
                                    // The prefix adds the assembly number: under AG "1", assembly
                                    // "B7" gives "1-B7" for its positions.
                                    CreateKalkulationGrundlagenFromKalkulationTreeView(item.Items, kb.ID, 0, kb, Positionspräfix + "-" + kb.Nummer);
                                }
                            }
                        }
                        else if (item.Tag is FremdleistungTechPos)
                        {
                            FremdleistungTechPos flTechPos = (FremdleistungTechPos) item.Tag;

                            KalkFLGrundlagen kfl = new KalkFLGrundlagen((KalkAGGrundlagen)Parent);
                            kfl.ArtikelNummer = flTechPos.ArtikelNummer;
                            kfl.ArtikelBezeichnung = flTechPos.ArtikelBezeichnung;
                            kfl.TechPosID = flTechPos.TechPosID;
                            kfl.KalkAGGrundlagenID = ParentID;
                            kfl.WertBeistellungen = flTechPos.Beistellwert;

                            // Loads the graduated prices for this technology position from all
                            // suppliers.
                            RabattCollection rabatte = RabattCollection.TechnologiePositionStaffelpreise(flTechPos.TechPosID, false);

                            List<Rabatt> aktuelleRabatte = new List<Rabatt>();
                            // Keeps only prices from suppliers that are not blocked for orders.
                            for (int i = 0; i < rabatte.Rabatte.Length; i++)
                            {
                                if (!rabatte.Rabatte[i].Lieferant.Auftragssperre)
                                {
                                    aktuelleRabatte.Add(rabatte.Rabatte[i]);
                                }
                            }
                            // A supplier is set only if at least one unblocked price exists and
                            // the full price list has exactly one entry, and it is taken from that
                            // entry; otherwise LieferantenID is left unset.
                            if (aktuelleRabatte.Count > 0)
                            {
                                if (rabatte != null && rabatte.Rabatte != null && rabatte.Rabatte.Length == 1)
                                {
                                    kfl.LieferantenID = rabatte.Rabatte[0].Lieferant.ID;

                                }
                            }
                            kfl.Save();
                        }
                        else { throw new ApplicationException(Sprachtools.Translate("Unbekannter Tag - Typ bei der Überführung der Controldaten in Datenklassen.")); }
                    }
                }
                catch
                {
                    tw.Rollback();
                    throw;
                }
            }
        }


        /// <summary>
        /// Searches depth-first through the technology's positions and the technologies of their
        /// assemblies for the assembly with this material assignment ID, removes it, and returns
        /// true; it returns false when nothing matches.
        /// </summary>
        private static bool DeleteBgPos(int BGPosID, Technologie Tech)
        {
            foreach (TechnologiePosition techPos in Tech.Positioncollection)
            {
                foreach (BaugruppenPosition bgPos in techPos.BaugruppenCollection)
                {
                    if (bgPos.MatZuOrdnungID == BGPosID)
                    {
                        techPos.BaugruppenCollection.Remove(bgPos, true);
                        // Returning at once ends the loops over the collection that was just
                        // changed.
                        return true;
                    }
                    else
                    {
                        foreach (BaugruppenPosition bgPosUP in techPos.BaugruppenCollection)
                        {
                            if (DeleteBgPos(BGPosID, bgPosUP.Technologie))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the material with this assignment ID from the first position holding it,
        /// searching nested assembly technologies after each position's own materials. Returns true
        /// once it is removed.
        /// </summary>
        private static bool DeleteMatPos(int MatPosID, Technologie Tech)
        {
            foreach (TechnologiePosition techPos in Tech.Positioncollection)
            {
                foreach (MaterialPosition matPos in techPos.MaterialCollection)
                {
                    if (matPos.MatZuOrdnungID == MatPosID)
                    {
                        // The article is read before removal because it is needed to find the
                        // matching Arbeitsgang material afterwards.
                        Artikel artikel = matPos.Artikel;
                        techPos.MaterialCollection.Remove(matPos, true);
                        if (artikel != null && techPos.Arbeitsgang.Eigenleistung != null)
                        {
                            // Walks backwards and removes only the first match: same variant ID
                            // and, for variant IDs of 1 or less, the same direct-article name.
                            for (int i = techPos.Arbeitsgang.Eigenleistung.Materialien.Count - 1; i >= 0; i--)
                            {
                                EigenleistungMaterial eigenleistungMaterial = techPos.Arbeitsgang.Eigenleistung.Materialien[i];
                                if (eigenleistungMaterial.VariantenID == artikel.VariantenID)
                                {
                                    if (artikel.VariantenID > 1 || artikel.Bezeichnung == eigenleistungMaterial.DirektArtikelBezeichnung)
                                    {
                                        techPos.Arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(eigenleistungMaterial);
                                        eigenleistungMaterial.Delete();
                                        break;
                                    }
                                }
                            }
                        }
                        // Returns true even when no matching Arbeitsgang material was found.
                        return true;
                    }
                }
                foreach (BaugruppenPosition bgPosUP in techPos.BaugruppenCollection)
                {
                    if (DeleteMatPos(MatPosID, bgPosUP.Technologie))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the first position with this PosID, checking each position before descending
        /// into its assemblies' technologies. Returning right after the removal stops the
        /// enumeration of the changed collection.
        /// </summary>
        private static bool DeleteTechPos(int TechPosID, Technologie Tech)
        {
            foreach (TechnologiePosition techPos in Tech.Positioncollection)
            {
                if (techPos.PosID == TechPosID)
                {
                    Tech.Positioncollection.Remove(techPos);
                    return true;
                }
                foreach (BaugruppenPosition bg in techPos.BaugruppenCollection)
                {
                    if (DeleteTechPos(TechPosID, bg.Technologie))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the dialog only to collect the chosen options for a simulated production order: the
        /// out dictionaries map position IDs and material assignment IDs to their status. When the
        /// user declines, the method returns false and both stay null. The technology itself is not
        /// changed, because this constructor registers no closing handler.
        /// </summary>
        public static bool ErmittleOptionenFürSimuliertenFA(Technologie Tech,
          out Dictionary<int, KalkulationStatus> TechPositionen,
          out Dictionary<int, KalkulationStatus> MaterialZuordnung)
        {
            using (TechnologieChoozerDialog tcd = new TechnologieChoozerDialog())
            {
                tcd.Text = Sprachtools.Translate("Auswahl der Fertigungsoptionen für Technologie {0}", Tech.Nummer);
                tcd.tech = Tech;
                // The tree is built on Tech itself, since this path makes no copy.
                tcd.mustShow = tcd.ucKalkulationsChoozer.Initialize(tcd.tech);
                // When nothing needs choosing the options are taken as accepted without showing;
                // otherwise only OK counts.
                bool vergleich = !tcd.mustShow ? true : tcd.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK;
                if (vergleich)
                {
                    tcd.SimuliereFertigungsauftrag();
                }
                TechPositionen = tcd.ht_techPositionen;
                MaterialZuordnung = tcd.ht_materialZuordnungen;
                return vergleich;
            }
        }

        /// <summary>
        /// Finds the assembly with this assignment ID, depth-first through nested assembly
        /// technologies. It sets own production or purchase as exact opposites, makes the assembly
        /// non-optional, and writes the collection.
        /// </summary>
        private static bool SetBgPosEigenOrLager(bool Eigen, int BGPosID, Technologie Tech)
        {
            foreach (TechnologiePosition techPos in Tech.Positioncollection)
            {
                foreach (BaugruppenPosition bgPos in techPos.BaugruppenCollection)
                {
                    if (BGPosID == bgPos.MatZuOrdnungID)
                    {
                        bgPos.CanEigenleistung = Eigen;
                        bgPos.CanEinkauf = !Eigen;
                        bgPos.OptionalSelected = OptionalSelected.NonOptional;
                        techPos.BaugruppenCollection.Update(techPos.PosID, true);
                        return true;
                    }
                    // The recursion runs for each assembly that does not match, before the next
                    // sibling is checked.
                    if (SetBgPosEigenOrLager(Eigen, BGPosID, bgPos.Technologie))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Marks every material non-optional, position by position, and writes each position's
        /// material collection. The same is done inside assemblies built in-house; purchased
        /// assemblies are left as they are. Failures roll back and rethrow.
        /// </summary>
        private static void SetMatPosNonOptional(Technologie Tech)
        {
            using (TransactionWrapper tw = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
            {
                try
                {                  
                    foreach (TechnologiePosition techPos in Tech.Positioncollection)
                    {
                        foreach (MaterialPosition matPos in techPos.MaterialCollection)
                        {
                            matPos.OptionalSelected = OptionalSelected.NonOptional;
                        }
                        techPos.MaterialCollection.Update(techPos.PosID);

                        // und auch die Baugruppen entsprechend bearbeiten
                        foreach (BaugruppenPosition bg in techPos.BaugruppenCollection)
                        {
                            if (bg.CanEigenleistung)
                            {
                                SetMatPosNonOptional(bg.Technologie);
                            }
                        }
                    }

                }
                catch
                {
                    tw.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets the own/external choice on both the tree's position object and the position with
        /// the same PosID in Tech, since the two can be different objects. It then writes that
        /// single position. The search goes depth-first into assembly technologies.
        /// </summary>
        private static bool SetTechPosEigenOrFremd(bool Eigen, TechnologiePosition TechPos, Technologie Tech)
        {
            foreach (TechnologiePosition techPos in Tech.Positioncollection)
            {
                if (TechPos.PosID == techPos.PosID)
                {
                    TechPos.CanEigenleistung = Eigen;
                    techPos.CanEigenleistung = Eigen;
                    TechPos.CanFremdleistung = !Eigen;
                    techPos.CanFremdleistung = !Eigen;
                    // Called only for selected positions, so an optional position the user picked
                    // becomes optional-and-selected; every other state becomes non-optional.
                    if (TechPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
                    {
                        TechPos.OptionalSelected = OptionalSelected.OptionalAndSelected;
                        techPos.OptionalSelected = OptionalSelected.OptionalAndSelected;
                    }
                    else
                    {
                        TechPos.OptionalSelected = OptionalSelected.NonOptional;
                        techPos.OptionalSelected = OptionalSelected.NonOptional;
                    }
                    Tech.Positioncollection.UpdateSinglePosition(techPos, true);
                    return true;
                }
                foreach (BaugruppenPosition bg in techPos.BaugruppenCollection)
                {
                    if (SetTechPosEigenOrFremd(Eigen, TechPos, bg.Technologie))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects selected, non-certified assemblies as text lines. Positions are always
        /// descended into, selected assemblies are descended into even when not certified, and
        /// unselected assemblies and material entries are skipped. For example, two hits give a
        /// line break, "B1 - X", a line break, then "B2 - Y".
        /// </summary>
        private static string UnZertifiziert(TreeListViewItemCollection LVic, string Str)
        {
            foreach (KalkulationTreeViewItem item in LVic)
            {
                if (item.Tag is TechnologiePosition)
                {
                    Str = UnZertifiziert(item.Items, Str);
                }
                else if (item.Tag is BaugruppenPosition)
                {
                    if (KalkulationStatus.IsBgPosSelected(item.KalkulationStatus))
                    {
                        BaugruppenPosition bg = (BaugruppenPosition)item.Tag;
                        if (bg.Technologie.Status != TechnologieStatus.Zertifiziert)
                        {
                            Str += "\r\n" + bg.Nummer + " - " + bg.Bezeichnung;
                        }
                        Str = UnZertifiziert(item.Items, Str);
                    }
                }
            }
            return Str;
        }
        #endregion

        #region Vom Komponentendesigner generierter Code
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released here; base.Dispose handles the
            // rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbChoozer = new System.Windows.Forms.GroupBox();
            this.labelStatus = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucKalkulationsChoozer = new PPS.Planung.Technologien.Kalkulation.Controls.KalkulationsChoozer();
            this.buttonPanel.SuspendLayout();
            this.gbChoozer.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(820, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(732, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 535);
            this.buttonPanel.Size = new System.Drawing.Size(906, 40);
            // 
            // gbChoozer
            // 
            this.gbChoozer.Controls.Add(this.ucKalkulationsChoozer);
            this.gbChoozer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbChoozer.Location = new System.Drawing.Point(0, 0);
            this.gbChoozer.Name = "gbChoozer";
            this.gbChoozer.Size = new System.Drawing.Size(906, 535);
            this.gbChoozer.TabIndex = 1001;
            this.gbChoozer.TabStop = false;
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.Location = new System.Drawing.Point(8, 537);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(718, 34);
            this.labelStatus.TabIndex = 1002;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKalkulationsChoozer
            // 
            this.ucKalkulationsChoozer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkulationsChoozer.Location = new System.Drawing.Point(3, 17);
            this.ucKalkulationsChoozer.Name = "ucKalkulationsChoozer";
            this.ucKalkulationsChoozer.Size = new System.Drawing.Size(900, 515);
            this.ucKalkulationsChoozer.TabIndex = 0;
            // 
            // TechnologieChoozerDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(906, 575);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.gbChoozer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(922, 613);
            this.Name = "TechnologieChoozerDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Kalkulationsauswahl";
            this.VisibleChanged += new System.EventHandler(this.TechnologieChoozerDialog_VisibleChanged);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbChoozer, 0);
            this.Controls.SetChildIndex(this.labelStatus, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbChoozer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
