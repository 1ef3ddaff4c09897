/*
 * Lets the user pick, in a KalkulationsChoozer tree, which technology positions, materials,
 * assemblies and outsourced services to take over. It then turns that choice either into
 * calculation basis records or into an edited technology for a production order. Each constructor
 * calls Initialize on the tree, whose result decides whether the dialog must be shown at all; when
 * it need not, VisibleChanged sets DialogResult to OK at once. On closing with OK the Closing
 * handler validates the tree and walks it recursively. With a calculation it saves KalkAG,
 * KalkRes, KalkMat, KalkBg and KalkFL records; otherwise it removes deselected positions from the
 * technology, sets own-production or outsourcing flags and saves. The static fields lastTech and
 * lastOriginalTechnologie let the next dialog reuse the previous result when UseLastSettings is
 * set, and a static helper only collects each item's status into two hashtables.
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

using ArtikelModul;
using ArtikelModul.Rabatte;
using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    /// <summary>
    /// Dialog zur Anzeige des KalkulationChoozerUserControls
    /// </summary>
    public class TechnologieChoozerDialog : ZephirDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbChoozer;
        /// <summary>
        /// The tree control whose KalkulationTreeView.Items is the root collection walked by every
        /// recursive method here; each item's Tag holds the domain position and its
        /// KalkulationStatus holds the user's choice for it.
        /// </summary>
        private KalkulationsChoozer ucKalkulationsChoozer;
        /// <summary>
        /// The public constructors hand this label to the tree control as LaStatusText; the private
        /// constructor does not.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel labelStatus;
        #region Variablen
        /// <summary>
        /// Only the calculation constructor sets this field; when it is not null, Closing writes
        /// calculation basis records instead of changing a technology.
        /// </summary>
        private PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation;
        /// <summary>
        /// Either a CopyForAuftrag copy or, in non-copy mode, the caller's own technology; it stays
        /// null in the calculation constructor.
        /// </summary>
        private Technologie tech;
        /// <summary>
        /// Becomes false only in non-copy mode when the tree must be shown; Closing then refuses
        /// every result other than OK.
        /// </summary>
        private bool allowCancel = true;
        /// <summary>
        /// Holds the result of Initialize; false means there is nothing to choose, and
        /// VisibleChanged then confirms the dialog automatically.
        /// </summary>
        private bool mustShow = true;
        /// <summary>
        /// Works as a one-shot flag: the technology constructor clears it whenever it is given a
        /// non-null technology, whether or not the last result was reused.
        /// </summary>
        public static bool UseLastSettings;
        /// <summary>
        /// Set by Closing on OK to the technology that was edited, and used as the copy source when
        /// the last settings are reused.
        /// </summary>
        static Technologie lastTech;
        /// <summary>
        /// The technology the last copy was made from, or its Stammtechnologie in non-copy mode;
        /// the next constructor compares it by ID and GeändertAm.
        /// </summary>
        static Technologie lastOriginalTechnologie;
        /// <summary>
        /// Filled only by SimuliereFertigungsauftrag, with TechnologiePosition IDs as keys and
        /// KalkulationStatus values; it stays null until then.
        /// </summary>
        private System.Collections.Hashtable ht_techPositionen;
        /// <summary>
        /// Filled only by SimuliereFertigungsauftrag, keyed by MatZuOrdnungID with the item's
        /// KalkulationStatus as value.
        /// </summary>
        private System.Collections.Hashtable ht_materialZuordnungen;
        #endregion

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Components are only disposed when disposing is true, that is from an explicit
            // Dispose call and not from finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region "Vom Windows Form Designer generierter Code"
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			this.gbChoozer = new System.Windows.Forms.GroupBox();
			this.ucKalkulationsChoozer = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationsChoozer();
			this.labelStatus = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbChoozer.SuspendLayout();
			this.SuspendLayout();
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
			// ucKalkulationsChoozer
			// 
			this.ucKalkulationsChoozer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkulationsChoozer.Location = new System.Drawing.Point(3, 17);
			this.ucKalkulationsChoozer.Name = "ucKalkulationsChoozer";
			this.ucKalkulationsChoozer.Size = new System.Drawing.Size(900, 515);
			this.ucKalkulationsChoozer.TabIndex = 0;

			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelStatus.Location = new System.Drawing.Point(8, 537);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(728, 34);
			this.labelStatus.TabIndex = 1002;
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TechnologieChoozerDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(906, 575);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.gbChoozer);
			this.Name = "TechnologieChoozerDialog";
			this.Text = "Kalkulationsauswahl";
			this.VisibleChanged += new System.EventHandler(this.TechnologieChoozerDialog_VisibleChanged);

			this.Controls.SetChildIndex(this.gbChoozer, 0);
			this.Controls.SetChildIndex(this.labelStatus, 0);
			this.gbChoozer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
							
        #region Properties
        /// <summary>
        /// geführter Tech - Baum
        /// </summary>
        public Technologie Technologie
        {
            get
            {
                // Null after the calculation constructor or when the technology constructor got a
                // null technology.
                return this.tech;
            }
        }
        /// <summary>
        /// MustShow
        /// wird der Dialog benötigt oder kann es auch direkt weitergehen
        /// </summary>
        public bool MustShow
        {
            get
            {
                // Stays true, its initial value, when the technology constructor gets null,
                // because Initialize is then never called.
                return mustShow;
            }
        }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        private TechnologieChoozerDialog()
        {
            //
            // Windows Form-Designer Unterstützung
            //
			this.InitializeComponent();
        }
        /// <summary>
        /// Konstruktor für die Kalkulation
        /// </summary>
        /// <param name="kalkulation">Nachzukalkulierende Kalkulation</param>
        public TechnologieChoozerDialog(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
        {
            //
            // Windows Form-Designer Unterstützung
            //
			this.InitializeComponent();

			// Lets the tree control write its status messages into the label below the tree.
			this.ucKalkulationsChoozer.LaStatusText = this.labelStatus;

            // Without this handler, confirming the dialog would persist nothing; the private
            // constructor does not subscribe it.
            this.Closing += new CancelEventHandler(this.KalkulationChoozerDialog_Closing);

            this.kalkulation = kalkulation;

            this.Text = Sprachtools.Translate("Auswahl zur Kalkulation");

            // Initialize runs on the calculation's current technology, but the tech field stays
            // null, so Closing neither locks nor deletes a technology on this path.
            mustShow = this.ucKalkulationsChoozer.Initialize(this.kalkulation.AktuelleTechnologie);
            // Clears the static copy messages, so a later ShowMessages reports only messages
            // produced during this dialog.
            Technologie.MessagesFürAuftragKopierenReset();
        }
        /// <summary>
        /// Konstruktor für die Übernahme eines einfachen Tech
        /// </summary>
        /// <param name="tech">zu übernehmender Baum</param>
        public TechnologieChoozerDialog(Technologie tech)
            : this(tech, true)
        {
        }
        /// <summary>
        /// Konstruktor für die Übernahme eines einfachen Tech
        /// </summary>
        /// <param name="tech">zu übernehmender Baum</param>
        /// <param name="technologieKopieren">Die Technologie muss kopiert werden(kann beim überführen von 
        /// Technologien auf Aufträge unterbunden werden)</param>
        public TechnologieChoozerDialog(Technologie tech, bool technologieKopieren)
        {
            //
            // Windows Form-Designer Unterstützung
            //
			this.InitializeComponent();

			this.ucKalkulationsChoozer.LaStatusText = this.labelStatus;

            this.Closing += new CancelEventHandler(this.KalkulationChoozerDialog_Closing);
            // Clears the static copy messages before CopyForAuftrag below can add new ones.
            Technologie.MessagesFürAuftragKopierenReset();

            this.Text = Sprachtools.Translate("Auswahl zur Übernahme");

            // With a null technology nothing is initialized, mustShow stays true and the tree
            // stays empty.
            if (tech != null)
            {
                // Reuse needs all conditions. Example: the last dialog copied technology 42
                // changed at time T, and the new call passes technology 42 still changed at T,
                // while lastTech has the same Stammtechnologie ID as the stored original. The
                // previous result is then copied and the tree is skipped. If technology 42 was
                // saved since, GeändertAm differs and the tree is shown again.
                if (UseLastSettings
                    && lastTech != null
                    && lastOriginalTechnologie != null
                    && lastOriginalTechnologie.ID == tech.ID
                    && lastOriginalTechnologie.GeändertAm == tech.GeändertAm
                    && lastTech.GetStammtechnologieID() == lastOriginalTechnologie.GetStammtechnologieID())
                {
                    // Cleared before returning, so the reuse applies to this one construction
                    // only.
                    UseLastSettings = false;
                    // Copies the previously confirmed technology, so its earlier selections carry
                    // over; the tree control is not initialized in this branch.
                    this.tech = lastTech.CopyForAuftrag();
                    // With mustShow false, VisibleChanged confirms the dialog as soon as it
                    // becomes visible.
                    mustShow = false;
                    return;
                }
                // Cleared here as well, so a failed match does not leave the flag set for a later
                // dialog.
                UseLastSettings = false;
                if (technologieKopieren)
                {
                    // Remembers the source of the copy for the reuse check of the next
                    // construction.
                    lastOriginalTechnologie = tech;
                    this.tech = tech.CopyForAuftrag();
                }
                else
                {
                    // In non-copy mode the Stammtechnologie is stored instead, so the next check
                    // compares its ID and GeändertAm with the next technology passed in.
                    lastOriginalTechnologie = tech.GetStammtechnologie();
                    this.tech = tech;
                }

                // The tree is built from the copy, or from the caller's technology itself in
                // non-copy mode, so all later changes land on that object.
                mustShow = this.ucKalkulationsChoozer.Initialize(this.tech);

                // In non-copy mode, cancelling would make Closing delete the caller's own
                // technology, so cancelling is switched off whenever the tree is shown.
                if (mustShow && !technologieKopieren)
                {
                    this.AbbrechenButton.Enabled = false;
                    this.AbbrechenButton.Visible = false;
                    this.allowCancel = false;
                    // Moves the OK button 90 pixels to the right once the cancel button is hidden.
                    this.OkButton.Location = new System.Drawing.Point(this.OkButton.Location.X + 90, this.OkButton.Location.Y);
                }
            }
        }

        /// <summary>
        /// Dialog, der ausschließlich den Status anzeigt. Oder per Oberfläche beeinflussbar
        /// ist.
        /// </summary>
        /// <param name="tech">zu uberprüfende Technologie</param>
        /// <param name="techPositionen">techPositionen als Hashtable technologieposID, Status</param>
        /// <param name="materialZuordnung">materialZuordnung als Hashtable matzuordnungID, Status</param>
        /// <returns>true OK, false Abgebrochen</returns>
        public static bool ErmittleOptionenFürSimuliertenFA(Technologie tech, out System.Collections.Hashtable techPositionen, 
            out System.Collections.Hashtable materialZuordnung)
        {
            // The private constructor subscribes no Closing handler and sets no status label, so
            // closing this dialog writes nothing; the result is read from the tree afterwards.
            TechnologieChoozerDialog d = new TechnologieChoozerDialog();

            d.InitializeComponent();

            // Formats the title with tech.Nummer, so tech must not be null here.
            d.Text = Sprachtools.Translate("Auswahl der Fertigungsoptionen für Technologie {0}", tech.Nummer);
            d.tech = tech;
            // The field is set directly, without copying, so the tree shows the passed technology
            // itself.
            d.mustShow = d.ucKalkulationsChoozer.Initialize(d.tech);

            bool lbOk;
            // Short-circuits: when nothing has to be chosen, the dialog is never shown and the
            // call counts as OK.
            lbOk = !d.mustShow || d.ShowDialog(WindowsControlLibrary.ZephirBaseForm.MainWindow) == DialogResult.OK;
            if (lbOk)
            {
                // The hashtables are filled only on OK; on cancel both out parameters receive
                // null.
                d.SimuliereFertigungsauftrag();
            }

            // The hashtables are read before Dispose; they are plain collections that do not
            // depend on the form staying alive.
            techPositionen = d.ht_techPositionen;
            materialZuordnung = d.ht_materialZuordnungen;
            d.Dispose();

            return lbOk;
        }
        #endregion
        #region allgemeine Methoden
        /// <summary>
        /// Sind Meldungen vorhanden, die zur Info angezeit werden müssen
        /// </summary>
        /// <returns></returns>
        public bool MustShowMessages()
        {
            // True when the tree control exists and either its own message text or the static copy
            // messages are not empty.
            return (this.ucKalkulationsChoozer != null)
                && (this.ucKalkulationsChoozer.MeldungsText.Length > 0 
                || PPS.Planung.Technologien.Technologie.MessagesFürAuftragKopieren.Length > 0);
        }
        /// <summary>
        /// Meldungen verfügbar, dann anzeigen
        /// </summary>
        public void ShowMessages()
        {
            if (this.ucKalkulationsChoozer != null)
            {
                if (this.ucKalkulationsChoozer.MeldungsText.Length > 0
                    || PPS.Planung.Technologien.Technologie.MessagesFürAuftragKopieren.Length > 0)
                {
                    // Merges both sources. Example: control text "A" and copy messages "B" give
                    // "A\r\nB"; with an empty control text the result is just "B".
                    string message= this.ucKalkulationsChoozer.MeldungsText;
                    if (PPS.Planung.Technologien.Technologie.MessagesFürAuftragKopieren.Length > 0)
                    {
                        if (message.Length > 0)
                        {
                            message = message + "\r\n" + PPS.Planung.Technologien.Technologie.MessagesFürAuftragKopieren;
                        }
                        else
                        {
                            message = PPS.Planung.Technologien.Technologie.MessagesFürAuftragKopieren;
                        }
                    }
                    // The log window is shown modally and disposed by the using block after it
                    // closes.
                    using (EventLogWindow log = new EventLogWindow(message))
                    {
                        log.ShowDialog(WindowsControlLibrary.ZephirBaseForm.MainWindow);
                    }
                }
            }
            // The static messages are cleared on every call, even when nothing was shown or the
            // tree control is null.
            PPS.Planung.Technologien.Technologie.MessagesFürAuftragKopierenReset();
        }
        /// <summary>
        /// Prüft die Baumansicht auf nicht zertifizierte angekickte Baugruppen
        /// </summary>
        /// <returns></returns>
        public string UnZertifiziert()
        {
            // Starts with an empty accumulator; each entry adds "\r\n" plus number and
            // designation, so an empty result means every selected assembly is certified.
            return TechnologieChoozerDialog.UnZertifiziert(this.ucKalkulationsChoozer.KalkulationTreeView.Items, "");
        }
        
        /// <summary>
        /// Recursive walk. Technology positions are always descended into whatever their selection,
        /// assembly items only when selected, and items with other tags are skipped. Every item
        /// must be a KalkulationTreeViewItem, otherwise the foreach cast throws.
        /// </summary>
        private static string UnZertifiziert(TreeListViewItemCollection lvic, string str)
        {
            foreach (KalkulationTreeViewItem kalkTVIt in lvic)
            {
                if (kalkTVIt.Tag is TechnologiePosition)
                {
                    str = TechnologieChoozerDialog.UnZertifiziert(kalkTVIt.Items, str);
                }
                else if (kalkTVIt.Tag is BaugruppenPosition && KalkulationStatus.IsBgPosSelected(kalkTVIt.KalkulationStatus))
                {
                    BaugruppenPosition baugruppenPosition = (BaugruppenPosition)kalkTVIt.Tag;
                    if (baugruppenPosition.Technologie.Status != PPS.Enumerations.TechnologieStatus.Zertifiziert)
                    {
                        // Example: an uncertified assembly with number "B1" and designation
                        // "Rahmen" appends "\r\nB1 - Rahmen".
                        str = str + "\r\n" + baugruppenPosition.Nummer + " - " + baugruppenPosition.Bezeichnung;
                    }
                    // Assemblies below an uncertified assembly are still checked and listed.
                    str = TechnologieChoozerDialog.UnZertifiziert(kalkTVIt.Items, str);
                }
            }
            return str;
        }
        /// <summary>
        /// Erzeugt für die angegebene KalkulationsID die Kalkulationsgrundlagen
        /// </summary>
        public void CreateKalkulationGrundlagenFromKalkulationTreeView()
        {
            // Starts at the root with parentID 0 and no parent; it needs the calculation
            // constructor, since kalkulation.ID is read here.
            TechnologieChoozerDialog.CreateKalkulationGrundlagenFromKalkulationTreeView(
                this.ucKalkulationsChoozer.KalkulationTreeView.Items, 0, 
                this.kalkulation.ID, null, "");
        }

        /// <summary>
        /// Recursive writer. At the root, parentID 0 ties records to kalkulationID. Deeper down,
        /// parent is the enclosing saved record and parentID its ID, while children get
        /// kalkulationID 0. positionspräfix builds hierarchical position numbers.
        /// </summary>
        static void CreateKalkulationGrundlagenFromKalkulationTreeView(
            TreeListViewItemCollection lvic, int parentID, int kalkulationID, object parent, string positionspräfix)
        {
            PPSEinrichtung.GetEinrichtung();

            // The ApplicationException is caught by Closing, which then sets DialogResult to
            // Abort.
            if (lvic == null)
            {
                throw new System.ApplicationException(Sprachtools.Translate("TreeListViewItemCollection nicht initialisiert!"));
            }
            
            foreach (KalkulationTreeViewItem kalkTVIt in lvic)
            {
                if (kalkTVIt.Tag is TechnologiePosition)
                {
                    // Technologieposition
                    TechnologiePosition tp = (TechnologiePosition)kalkTVIt.Tag;

                    // An unselected technology position is skipped together with its whole
                    // subtree.
                    if (KalkulationStatus.IsTechPosSelected(kalkTVIt.KalkulationStatus))
                    {
                        Kalkulation2.Datenklassen.KalkAGGrundlagen grundlagen;
                        // At the root the record is built from a calculation loaded by ID; deeper
                        // down it is built from the enclosing assembly record, so parent must then
                        // be a KalkBgGrundlagen.
                        if (parentID == 0)
                        {
                            grundlagen = new Kalkulation2.Datenklassen.KalkAGGrundlagen(new Kalkulation.Kalkulation(kalkulationID));
                        }
                        else
                        {
                            grundlagen = new Kalkulation2.Datenklassen.KalkAGGrundlagen ((Kalkulation2.Datenklassen.KalkBgGrundlagen)parent);
                        }
                        
                        // The link field matches the constructor choice above: KalkulationID at
                        // the root, KalkulationBgGrundlagenID below an assembly.
                        if (parentID == 0)
                        {
                            grundlagen.KalkulationID = kalkulationID;
                        }
                        else
                        {
                            grundlagen.KalkulationBgGrundlagenID = (int)parentID;
                        }
                        grundlagen.TechnologiePositionID = tp.ID;
                        grundlagen.Bezeichnung = tp.Arbeitsgang.Bezeichnung;
                        grundlagen.Nummer = tp.Arbeitsgang.Nummer;
                        grundlagen.MengeVar = tp.MengeVar;
                        grundlagen.MengeFix = tp.MengeFix;
                        grundlagen.FixeKosten = tp.Arbeitsgang.FixeKosten;
                        grundlagen.Kalkulationssperre = tp.Kalkulationssperre;
                        grundlagen.Ausschuss = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
                        grundlagen.AusschussQuote = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;
                        // Example: position 3 at the root gives "3". Under an assembly reached
                        // with the prefix "3-X", position 1 gives "3-X-1".
                        grundlagen.AGPositionsnummer = positionspräfix == "" ? tp.PositionsNummer.ToString() : positionspräfix + "-" + tp.PositionsNummer;
                        // All five times are converted to the unit with ID 11. A missing time is
                        // stored as zero in that same unit, so every record carries all five times
                        // in one unit.
                        if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                        {
                            grundlagen.TA = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.Convert(EinheitenTabelle.GetEinheitByID(11));
                        }
                        else
                        {
                            grundlagen.TA = new WertEinheit(0M, EinheitenTabelle.GetEinheitByID(11));
                        }
                        if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
                        {
                            grundlagen.TSLohn = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.Convert(EinheitenTabelle.GetEinheitByID(11));
                        }
                        else
                        {
                            grundlagen.TSLohn = new WertEinheit(0M, EinheitenTabelle.GetEinheitByID(11));
                        }
                        if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
                        {
                            grundlagen.TSMaschine = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.Convert(EinheitenTabelle.GetEinheitByID(11));
                        }
                        else
                        {
                            grundlagen.TSMaschine = new WertEinheit(0M, EinheitenTabelle.GetEinheitByID(11));
                        }
                        if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                        {
                            grundlagen.Wartezeit = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(11));
                        }
                        else
                        {
                            grundlagen.Wartezeit = new WertEinheit(0M, EinheitenTabelle.GetEinheitByID(11));
                        }
                        if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                        {
                            grundlagen.Transportzeit = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(11));
                        }
                        else
                        {
                            grundlagen.Transportzeit = new WertEinheit(0M, EinheitenTabelle.GetEinheitByID(11));
                        }
                        // Saved before the resources and children, because they need grundlagen.ID
                        // as their parent key.
                        grundlagen.Save();
                        
                        // Materialien und Resourcen einer Eigenleistung
                        if (!KalkulationStatus.MustShowFremdleistung(kalkTVIt.KalkulationStatus)
                            && KalkulationStatus.MustShowMaterialUndBaugruppen(kalkTVIt.KalkulationStatus))
                        {
                            foreach (EigenleistungRessourcen ressource in tp.Arbeitsgang.Eigenleistung.Ressourcen)
                            {
                                // Each resource becomes one record tied to this operation record
                                // through the constructor and through KalkAGGrundlagenID below.
                                Kalkulation2.Datenklassen.KalkResGrundlagen kResGrundSave = new Kalkulation2.Datenklassen.KalkResGrundlagen(grundlagen);

                                kResGrundSave.Bezeichnung = ressource.Ressource.Bezeichnung;
                                kResGrundSave.Nummer = ressource.Ressource.Nummer;
                                kResGrundSave.RessourcenTyp = ressource.Ressource.StrukturTyp;
                                kResGrundSave.IsRüster = ressource.Einrichter;
                                kResGrundSave.IsBearbeiter = ressource.Bearbeiter;
                                // kalkulatorische Kosten
                                kResGrundSave.KostenTA = ressource.KostenTAmin;
                                // Human resources take the wage run-time cost, all others the
                                // machine run-time cost.
                                if (ressource.Ressource.IsHumanRessource)
                                {
                                    kResGrundSave.KostenTS = ressource.KostenTSminLohn;
                                }
                                else
                                {
                                    kResGrundSave.KostenTS = ressource.KostenTSminMasch;
                                }
                                kResGrundSave.KostenFix = ressource.KostenFix;

                                kResGrundSave.KalkAGGrundlagenID = grundlagen.ID;
                                kResGrundSave.Save();
                            }
                        }
                        // ggf. Postionen einer Baugruppe
                        TechnologieChoozerDialog.CreateKalkulationGrundlagenFromKalkulationTreeView(kalkTVIt.Items, grundlagen.ID, 0, grundlagen, grundlagen.AGPositionsnummer);
                    }
                }
                else if (kalkTVIt.Tag is MaterialPosition)
                {
                    // Materialposition
                    if (KalkulationStatus.IsMatPosSelected(kalkTVIt.KalkulationStatus))
                    {
                        MaterialPosition mp = (MaterialPosition)kalkTVIt.Tag;

                        // Customer-supplied materials are skipped, so they produce no material
                        // record.
                        if (!mp.IsKundenbeistellung)
                        {
                            // The parent is cast to an operation record, so material items are
                            // expected directly below a technology position.
                            Kalkulation2.Datenklassen.KalkMatGrundlagen materialSave = new Kalkulation2.Datenklassen.KalkMatGrundlagen((Kalkulation2.Datenklassen.KalkAGGrundlagen)parent);
                            materialSave.Bezeichnung = mp.PrintBezeichnung;
                            materialSave.Nummer = mp.PrintNummer;
                            materialSave.MaterialFaktor = mp.MaterialFaktor;
                            materialSave.TechPosID = mp.TechPosID;
                            // Direct articles keep their quantities unchanged and get variant ID
                            // 1. Stock articles have their quantities converted to the base
                            // article's PPS unit and take its default variant.
                            if (mp.IsDirektArtikel)
                            {
                                materialSave.MengeVar = mp.GetMengeVar();
                                materialSave.MengeFix = mp.MengeFix;
                                materialSave.EK = mp.EKP;
                                materialSave.VariantenID = 1;
                            }
                            else
                            {
                                // EinheitenUmrechnung
                                materialSave.MengeVar = mp.GetMengeVar().Convert(mp.Artikel.BasisArtikel.PPSEinheit);
                                materialSave.MengeFix = mp.MengeFix.Convert(mp.Artikel.BasisArtikel.PPSEinheit);
                                materialSave.EK = mp.EKP;
                                materialSave.VariantenID = mp.Artikel.BasisArtikel.DefaultVariante.ID;
                                // A calculation lock on the base article overrides the purchase
                                // price assigned just above and sets the cost to zero.
                                if (mp.Artikel.BasisArtikel.Kalkulationssperre)
                                {
                                    materialSave.EK = 0;
                                    materialSave.Kosten = 0;
                                }
                            }

                            // At this level parentID is the ID of the enclosing operation record.
                            materialSave.KalkAGGrundlagenID = parentID;
                            materialSave.MaterialBezug = mp.MaterialBaugruppenBezug;
                            materialSave.Save();
                        }
                    }
                }
                else if (kalkTVIt.Tag is BaugruppenPosition)
                {
                    // Baugruppenposition
                    if (KalkulationStatus.IsBgPosSelected(kalkTVIt.KalkulationStatus))
                    {

                        BaugruppenPosition bp = (BaugruppenPosition)kalkTVIt.Tag;
                        // An uncertified assembly gets only a notification, with the progress bar
                        // suspended around it; no record is written and its subtree is not
                        // visited.
                        if (bp.Technologie.Status != PPS.Enumerations.TechnologieStatus.Zertifiziert)
                        {
                            ProgressDialogAsync.SuspendProgressbar();
                            ZephirEvents.Notification(Sprachtools.Translate("Technoglogie {0} - {1} ist nicht zertifiziert! Sie wurde nicht mit in die Kalkulation aufgenommen.", bp.Nummer, bp.Bezeichnung));
                            ProgressDialogAsync.ResumeProgressbar();
                        }
                        else
                        {
                            Kalkulation2.Datenklassen.KalkBgGrundlagen grundlagen =
                                new Kalkulation2.Datenklassen.KalkBgGrundlagen((Kalkulation2.Datenklassen.KalkAGGrundlagen)parent);
                            // The lot size and both quantities are converted into the base
                            // article's PPS unit.
                            grundlagen.Losgroesse = bp.Technologie.Losgröße.Convert(bp.Technologie.BasisArtikel.PPSEinheit);
                            grundlagen.Bezeichnung = bp.Bezeichnung;
                            // A null or empty drawing number is stored as an empty string.
                            if (bp.Technologie.BasisArtikel.Zeichnungsnummer != null
                                && bp.Technologie.BasisArtikel.Zeichnungsnummer != "")
                                grundlagen.Zeichnungsnummer = bp.Technologie.BasisArtikel.Zeichnungsnummer;
                            else
                                grundlagen.Zeichnungsnummer = "";
                            grundlagen.Nummer = bp.Nummer;
                            grundlagen.MengeVar = bp.GetMengeVar().Convert(bp.Technologie.BasisArtikel.PPSEinheit);
                            grundlagen.MengeFix = bp.MengeFix.Convert(bp.Technologie.BasisArtikel.PPSEinheit);
                            grundlagen.VariantenID = bp.Technologie.BasisArtikel.DefaultVariante.ID;
                            // The status decides between Eigenfertigung and Lagerentnahme; the
                            // assembly's children are visited in both cases.
                            if (KalkulationStatus.MustShowBaugruppenPositionen(kalkTVIt.KalkulationStatus))
                                grundlagen.Baugruppenbezugsart = PPS.Planung.Technologien.Kalkulation2.Datenklassen.BaugruppenBezugsArt.Eigenfertigung;
                            else
                                grundlagen.Baugruppenbezugsart = PPS.Planung.Technologien.Kalkulation2.Datenklassen.BaugruppenBezugsArt.Lagerentnahme;

                            grundlagen.KalkAGGrundlagenID = parentID;
                            grundlagen.BaugruppenBezug = bp.MaterialBaugruppenBezug;
                            grundlagen.TechPosMatZuOrdnungID = bp.MatZuOrdnungID;
                            // Purchase price and cost are zeroed when the base article has a
                            // calculation lock.
                            if (bp.Technologie.BasisArtikel.Kalkulationssperre)
                            {
                                grundlagen.EK = 0;
                                grundlagen.Kosten = 0;
                            }

                            // Saved before recursing, so grundlagen.ID exists as the parent key of
                            // the children.
                            grundlagen.Save();

                            // ggf. Postionen einer Baugruppe
                            TechnologieChoozerDialog.CreateKalkulationGrundlagenFromKalkulationTreeView(kalkTVIt.Items, grundlagen.ID, 0, grundlagen, positionspräfix + "-" + grundlagen.Nummer);
                        }
                    }
                }
                else if (kalkTVIt.Tag is FremdleistungTechPos)
                {
                    // Fremdleistungen
                    FremdleistungTechPos flP = (FremdleistungTechPos)kalkTVIt.Tag;
                        // Outsourced service items are written whatever their selection status,
                        // and their children are not visited.
                        Kalkulation2.Datenklassen.KalkFLGrundlagen flg =
                            new Kalkulation2.Datenklassen.KalkFLGrundlagen((Kalkulation2.Datenklassen.KalkAGGrundlagen)parent);
                        flg.ArtikelNummer = flP.ArtikelNummer;
                        flg.ArtikelBezeichnung = flP.ArtikelBezeichnung;
                        flg.TechPosID = flP.TechPosID;
                        flg.KalkAGGrundlagenID = parentID;
                        flg.WertBeistellungen = flP.Beistellwert;
                        // Suppliers of tiered prices that carry an order block are filtered out
                        // into alRabatt.
                        RabattCollection staffelpreise = RabattCollection.TechnologiePositionStaffelpreise(flP.TechPosID);
                        System.Collections.ArrayList alRabatt = new System.Collections.ArrayList();
                        for (int i = 0; i < staffelpreise.Rabatte.Length; i++)
                        {
                            if (!staffelpreise.Rabatte[i].Lieferant.Auftragssperre)
                            {
                                alRabatt.Add(staffelpreise.Rabatte[i]);
                            }
                        }
                        // A supplier is set only when at least one unblocked entry exists and
                        // there is exactly one entry in total. Example: one unblocked entry sets
                        // it; two entries with one blocked do not.
                        if (alRabatt.Count > 0)
                        {
                            if (staffelpreise != null && staffelpreise.Rabatte != null && staffelpreise.Rabatte.Length == 1) // nur wenn genau ein Lieferant vorhanden ist
                            {
                                flg.LieferantenID = staffelpreise.Rabatte[0].Lieferant.ID;
                            }
                        }
                        flg.Save();
                }
                else
                {
                    // Any other tag type stops the walk with an exception, which Closing catches.
                    throw new System.ApplicationException(Sprachtools.Translate("Unbekannter Tag - Typ bei der Überführung der Controldaten in Datenklassen!"));
                }
            }
        }
        /// <summary>
        /// Erzeugt für die angegebene Technologie den Fertigungsauftrag mit allen
        /// notwendigen Abhängigkeiten.
        /// </summary>
        public void CreateTechnologieForFertigungsauftragFromKalkulationTreeView()
        {
            // Does nothing when no technology is held, as in the calculation constructor.
            if (this.tech != null)
            {
                // Edit mode is requested before changing positions and left after saving.
                this.tech.QueryEditmode();
                this.CreateTechnologieForFertigungsauftragFromKalkulationTreeView(this.ucKalkulationsChoozer.KalkulationTreeView.Items);
                this.tech.Save("Überführung in Fertigungsauftrag!", false);
                this.tech.LeaveEditmode();
            }
        }
        /// <summary>
        /// Erstellt die gleiche Ansichtsstruktur wie die Fertigungsvorbereitung, abet nur mit
        /// den Indexen und Status der Eigen - Fremdfertigungsauswahl.
        /// </summary>
        /// <param name="lvic"></param>
        private void SimuliereFertigungsauftragAusKalkulationTreeView(TreeListViewItemCollection lvic)
        {
            // Throws the same ApplicationException as the other tree walks when the collection is
            // null.
            if (lvic == null)
            {
                throw new System.ApplicationException(Sprachtools.Translate("TreeListViewItemCollection nicht initialisiert!"));
            }

            // Unlike the writers, this walk records every item whatever its selection, keeping the
            // first status seen for a duplicate ID.
            foreach (KalkulationTreeViewItem kalkTVIt in lvic)
            {
                if (kalkTVIt.Tag is TechnologiePosition)
                {
                    if (!this.ht_techPositionen.ContainsKey(((TechnologiePosition)kalkTVIt.Tag).ID))
                    {
                        this.ht_techPositionen.Add(((TechnologiePosition)kalkTVIt.Tag).ID, kalkTVIt.KalkulationStatus);
                    }
                    // Children of every technology position are visited.
                    this.SimuliereFertigungsauftragAusKalkulationTreeView(kalkTVIt.Items);
                }
                else if (kalkTVIt.Tag is MatZuordnungBase)
                {
                    // Material and assembly items are keyed by MatZuOrdnungID; items with other
                    // tags are ignored without an exception.
                    if (!this.ht_materialZuordnungen.ContainsKey(((MatZuordnungBase)kalkTVIt.Tag).MatZuOrdnungID))
                    {
                        this.ht_materialZuordnungen.Add(((MatZuordnungBase)kalkTVIt.Tag).MatZuOrdnungID, kalkTVIt.KalkulationStatus);
                    }
                    if (kalkTVIt.Tag is BaugruppenPosition)
                    {
                        // Only assemblies are descended into, because material items have no
                        // children to record.
                        this.SimuliereFertigungsauftragAusKalkulationTreeView(kalkTVIt.Items);
                    }
                }
            }
        }
        /// <summary>
        /// Erzeugt die Technologie für einen Fertigungsauftrag nach dem Abgleich mit der 
        /// Ansichtsstruktur.
        /// </summary>
        /// <param name="lvic"></param>
        private void CreateTechnologieForFertigungsauftragFromKalkulationTreeView(TreeListViewItemCollection lvic)
        {
            // Changes this.tech in place to match the tree; the caller handles edit mode and
            // saving.
            if (lvic == null)
            {
                throw new System.ApplicationException(Sprachtools.Translate("TreeListViewItemCollection nicht initialisiert!"));
            }

            foreach (KalkulationTreeViewItem kalkTVIt in lvic)
            {
                if (kalkTVIt.Tag is TechnologiePosition)
                {
                    // A selected position gets its own-production or outsourcing flag. An
                    // outsourced one loses its materials, assemblies and resources, and then its
                    // children are processed.
                    if (KalkulationStatus.IsTechPosSelected(kalkTVIt.KalkulationStatus))
                    {
                        TechnologieChoozerDialog.SetTechPosEigenOrFremd(
                            KalkulationStatus.IsTechPosEigenOrFremd(kalkTVIt.KalkulationStatus),
                            (TechnologiePosition)kalkTVIt.Tag, this.tech);
                        if (((TechnologiePosition)kalkTVIt.Tag).CanFremdleistung)
                        {
                            ((TechnologiePosition)kalkTVIt.Tag).DeleteMaterialBaugruppenRessourcen();
                        }
                        this.CreateTechnologieForFertigungsauftragFromKalkulationTreeView(kalkTVIt.Items);
                    }
                    else
                    {
                        // A deselected position is removed by PosID together with everything below
                        // it; its children are not visited.
                        TechnologieChoozerDialog.DeleteTechPos(
                            ((TechnologiePosition)kalkTVIt.Tag).PosID, this.tech);
                    }
                }
                else if (kalkTVIt.Tag is MaterialPosition)
                {
                    // Selected materials stay unchanged; only deselected ones are removed.
                    if (!KalkulationStatus.IsMatPosSelected(kalkTVIt.KalkulationStatus))
                    {
                        TechnologieChoozerDialog.DeleteMatPos(
                            ((MaterialPosition)kalkTVIt.Tag).MatZuOrdnungID, this.tech);
                    }
                }
                else if (kalkTVIt.Tag is BaugruppenPosition)
                {
                    // A selected assembly is set to own production or stock withdrawal and its
                    // subtree is processed; a deselected one is removed.
                    if (KalkulationStatus.IsBgPosSelected(kalkTVIt.KalkulationStatus))
                    {
                        TechnologieChoozerDialog.SetBgPosEigenOrLager(
                            KalkulationStatus.IsBgPosEigenOrLager(kalkTVIt.KalkulationStatus),
                            ((BaugruppenPosition)kalkTVIt.Tag).MatZuOrdnungID, this.tech);
                        this.CreateTechnologieForFertigungsauftragFromKalkulationTreeView(kalkTVIt.Items);
                    }
                    else
                    {
                        TechnologieChoozerDialog.DeleteBgPos(
                            ((BaugruppenPosition)kalkTVIt.Tag).MatZuOrdnungID, this.tech);
                    }
                }
                else if (kalkTVIt.Tag is FremdleistungTechPos)
                {
                    // Fremdleistungen bleiben unverändert
                }
                else
                {
                    throw new System.ApplicationException(Sprachtools.Translate("Unbekannter Tag - Typ beim Abgleich der Controldaten mit der Technologie!"));
                }
            }
        }

        /// <summary>
        /// Depth-first search by PosID through the positions and the assembly technologies. It
        /// returns true at the first match, after removing it from the collection that holds it, so
        /// the enumeration does not continue over the changed collection.
        /// </summary>
        private static bool DeleteTechPos(int techPosID, Technologie tech)
        {
            foreach (TechnologiePosition tp in tech.Positioncollection)
            {
                if (tp.PosID == techPosID)
                {
                    tech.Positioncollection.Remove(tp);
                    return true;
                }
                else
                {
                    foreach (BaugruppenPosition bp in tp.BaugruppenCollection)
                    {
                        if (TechnologieChoozerDialog.DeleteTechPos(techPosID, bp.Technologie))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Searches by MatZuOrdnungID through all positions and assembly technologies, removes the
        /// first match, and also removes the matching material from the position's Eigenleistung.
        /// </summary>
        private static bool DeleteMatPos(int matPosID, Technologie tech)
        {
            foreach (TechnologiePosition tp in tech.Positioncollection)
            {
                foreach (MaterialPosition mp in tp.MaterialCollection)
                {
                    if (mp.MatZuOrdnungID == matPosID)
                    {
                        // The article is read before removing the material, so it can still be
                        // matched against the Eigenleistung materials.
                        Artikel artikel = mp.Artikel;                        
                        tp.MaterialCollection.Remove(mp, true);
                        if (artikel != null && tp.Arbeitsgang.Eigenleistung!=null)
                        {
                            // EigenleistungMaterial anpassen
                            for (int i = tp.Arbeitsgang.Eigenleistung.Materialien.Count - 1; i >= 0; i--)
                            {
                                EigenleistungMaterial elM = (EigenleistungMaterial)tp.Arbeitsgang.Eigenleistung.Materialien[i];
                                if (elM.VariantenID == artikel.VariantenID 
                                    && (artikel.VariantenID > 1 || artikel.Bezeichnung == elM.DirektArtikelBezeichnung))
                                {
                                    // The material is taken out of the Eigenleistung and then
                                    // deleted itself.
                                    tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(elM);
                                    elM.Delete();
                                    break;
                                }
                            }
                        }
                        return true;
                    }
                }
                foreach (BaugruppenPosition bp in tp.BaugruppenCollection)
                {
                    if (TechnologieChoozerDialog.DeleteMatPos(matPosID, bp.Technologie))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Searches by MatZuOrdnungID and removes the first matching assembly from its position's
        /// collection; otherwise it searches the technologies of the assemblies at that level.
        /// </summary>
        private static bool DeleteBgPos(int bgPosID, Technologie tech)
        {
            foreach (TechnologiePosition tp in tech.Positioncollection)
            {
                foreach (BaugruppenPosition bp in tp.BaugruppenCollection)
                {
                    if (bp.MatZuOrdnungID == bgPosID)
                    {
                        tp.BaugruppenCollection.Remove(bp, true);
                        return true;
                    }
                    else
                    {
                        foreach (BaugruppenPosition bpTmp in tp.BaugruppenCollection)
                        {
                            if (TechnologieChoozerDialog.DeleteBgPos(bgPosID, bpTmp.Technologie))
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
        /// Finds the position by PosID in tech or any assembly technology and sets the same flags
        /// on the tree's object and on the found one. Own production and outsourcing always exclude
        /// each other, and IsOptional is cleared, so the choice is fixed.
        /// </summary>
        private static bool SetTechPosEigenOrFremd(bool eigen, TechnologiePosition techPos, Technologie tech)
        {
            foreach (TechnologiePosition tp in tech.Positioncollection)
            {
                if (techPos.PosID == tp.PosID)
                {
                    techPos.CanEigenleistung = eigen;
                    tp.CanEigenleistung = eigen;
                    techPos.CanFremdleistung = !eigen;
                    tp.CanFremdleistung = !eigen;
                    techPos.IsOptional = false;
                    tp.IsOptional = false;
                    // Writes the changed position back into its collection.
                    tech.Positioncollection.UpdateSinglePosition(tp, true);
                    return true;
                }
                else
                {
                    foreach (BaugruppenPosition bp in tp.BaugruppenCollection)
                    {
                        if (TechnologieChoozerDialog.SetTechPosEigenOrFremd(eigen, techPos, bp.Technologie))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the assembly by MatZuOrdnungID at any depth. It makes own production and purchase
        /// mutually exclusive, marks the assembly non-optional and updates the collection through
        /// the owning position's PosID.
        /// </summary>
        private static bool SetBgPosEigenOrLager(bool eigen, int bgPosID, Technologie tech)
        {
            foreach (TechnologiePosition tp in tech.Positioncollection)
            {
                foreach (BaugruppenPosition bp in tp.BaugruppenCollection)
                {
                    if (bgPosID == bp.MatZuOrdnungID)
                    {
                        bp.CanEigenleistung = eigen;
                        bp.CanEinkauf = !eigen;
                        bp.OptionalSelected = OptionalSelected.NonOptional;
                        tp.BaugruppenCollection.Update(tp.PosID, true);
                        return true;
                    }
                    else
                    {
                        if (TechnologieChoozerDialog.SetBgPosEigenOrLager(eigen, bgPosID, bp.Technologie))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Marks every material of every position non-optional and updates each collection. It
        /// recurses only into assemblies made in-house, whose materials are then used.
        /// </summary>
        private static void SetMatPosNonOptional(Technologie tech)
        {
            foreach (TechnologiePosition tp in tech.Positioncollection)
            {
                foreach (MaterialPosition mp in tp.MaterialCollection)
                {
                    mp.OptionalSelected = OptionalSelected.NonOptional;
                }
                tp.MaterialCollection.Update(tp.PosID);

                foreach (BaugruppenPosition bp in tp.BaugruppenCollection)
                {
                    if (bp.CanEigenleistung)
                    {
                        TechnologieChoozerDialog.SetMatPosNonOptional(bp.Technologie);
                    }
                }
            }
        }
        #endregion
        #region Window Events
        /// <summary>
        /// Überführt beim Schließen mit OK die Auswahl in die Kalkulationsgrundlagen bzw.
        /// in die Technologie für den Fertigungsauftrag. Bei Abbruch wird die kopierte
        /// Technologie wieder gelöscht.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KalkulationChoozerDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Edit mode is requested before any branch, so both deleting on cancel and saving on
            // OK run in edit mode.
            if (this.tech != null)
            {
                tech.QueryEditmode();
            }

            if (this.DialogResult == DialogResult.OK)
            {
                // Stored before validation, so it is set even when validation then keeps the
                // dialog open.
                lastTech = tech;
                if (this.tech != null)
                    TechnologieChoozerDialog.SetMatPosNonOptional(this.tech);
            }
            else
            {
                // Cancel is refused, so for example closing the window keeps the dialog open until
                // OK is chosen.
                if (!this.allowCancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    if (this.tech != null)
                    {
                        // A cancelled copy is deleted; in non-copy mode this branch is not reached
                        // while the tree is shown.
                        this.tech.Delete();
                    }
                }
                return;
            }

            // A failed validation keeps the dialog open and writes nothing.
            if (!this.ucKalkulationsChoozer.Validate())
            {
                e.Cancel = true;
                return;
            }

            // A calculation takes priority; the technology path runs only without one.
            if (this.kalkulation != null)
            {
                try
                {
                    TechnologieChoozerDialog.CreateKalkulationGrundlagenFromKalkulationTreeView(
                        this.ucKalkulationsChoozer.KalkulationTreeView.Items, 0,
                        this.kalkulation.ID, null, "");
                }
                catch (System.ApplicationException)
                {
                    // A bad tree ends the dialog with Abort instead of OK; other exception types
                    // are not caught here.
                    this.DialogResult = DialogResult.Abort;
                }
            }
            else if (this.tech != null)
            {
                // Applies the tree to the technology, saves it and leaves edit mode, which was
                // entered at the start of this handler.
                this.CreateTechnologieForFertigungsauftragFromKalkulationTreeView(this.ucKalkulationsChoozer.KalkulationTreeView.Items);
                this.tech.Save("Überführung in Fertigungsauftrag!", false);
                this.tech.LeaveEditmode();
            }
        }

        private void SimuliereFertigungsauftrag()
        {
            // New tables on each call, so repeated calls do not mix results.
            this.ht_techPositionen = new System.Collections.Hashtable();
            this.ht_materialZuordnungen = new System.Collections.Hashtable();
            SimuliereFertigungsauftragAusKalkulationTreeView(this.ucKalkulationsChoozer.KalkulationTreeView.Items);
        }

        #endregion

        /// <summary>
        /// When nothing has to be chosen, setting DialogResult closes the shown dialog right away,
        /// which runs Closing with OK. mustShow is reset so that later visibility changes do not
        /// repeat this.
        /// </summary>
        private void TechnologieChoozerDialog_VisibleChanged(object sender, System.EventArgs e)
        {
            if (!this.mustShow)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.mustShow = true;
            }
        }
    }
}
