/*
 * Draws and drives an interactive capacity planning board: a resource column on the left, a time
 * axis on top, and bars for resource bookings, absences and shift breaks in a scrollable drawing
 * panel. Every reload goes through LadenStarten, which shows a progress dialog and calls Laden.
 * Laden clears all drawing lists, reads areas, pools and resources from the database into the
 * resource column, then builds a Converter from those rows that turns bookings, absences and
 * calendar data into drawable objects. The mouse handlers on both panels share the scroll offsets,
 * the bar list and the bar last picked by a right click: dragging ends in collision detection or a
 * full replan, and context menu actions reschedule, unplan or recolor before reloading. A 500 ms
 * timer debounces tooltips, and the Goto methods scroll to a bar or date and show an arrow for
 * three seconds.
 */
using System;
using static PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge;
using PPS.Organisationseinheiten;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
    /// <summary>
    /// Summary description for Planungsgrund.
    /// </summary>
    public class PlanGround : BaseDrawGround
    {
        /// <summary>
        /// Resource sort orders for the left column. The values start at 1, so the field's default
        /// of 0 means no order has been picked yet; RessourcenSpalteFüllen then picks a default
        /// based on the display mode.
        /// </summary>
        private enum PlanGroundRessourcenSortiermodus
        {
            /// <summary>
            /// Sorts by resource number, zero-padded in SQL so that shorter numbers sort first.
            /// </summary>
            Nummer = 1,
            Bezeichnung = 2,
            /// <summary>
            /// Only meaningful in pool display mode, because only then does the query join the pool
            /// assignment table; VerifiziereAnzeigeUndSortiermodus falls back to Bezeichnung
            /// otherwise.
            /// </summary>
            Maschinenpools = 3
        }

        #region Felder

        /// <summary>
        /// Resource types to show, stored as boxed StrukturTyp values. WhereStringBilden and Laden
        /// cast each entry back to StrukturTyp, so no other element type may be added.
        /// </summary>
        private ArrayList ressourcenFilter = new ArrayList();
        /// <summary>
        /// Orders whose material disposition was deleted by MaterialDispositionLöschen while this
        /// board was open. An order that is handled twice is added twice.
        /// </summary>
        private List<Fertigungsauftrag> verschobeneFAs = new List<Fertigungsauftrag>();
        /// <summary>
        /// Last mouse position in the coordinates of the panel being moved over. The tooltip timer
        /// reads it after the mouse has rested, and scroll offsets are added only then.
        /// </summary>
        private Point Mausposition;

        /// <summary>
        /// Owning board form. It is optional: every use is null-checked, and without it the
        /// currently edited order is always loaded fresh by ID.
        /// </summary>
        private Plantafel plantafel;
        private Pen redPen;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenu cmRightClick;
        private System.Windows.Forms.MenuItem miFarbe;
        private System.Windows.Forms.MenuItem miAusplanen;
        private System.Windows.Forms.MenuItem miRessourceAusplanen;
        private System.Windows.Forms.MenuItem miVerschieben;
        private System.Windows.Forms.MenuItem miArbeitsgangVerschieben;
        private System.Windows.Forms.MenuItem miZeitübersicht;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem miSortieren;
        private System.Windows.Forms.MenuItem miSortierenNummer;
        private System.Windows.Forms.MenuItem miSortierenBezeichnung;
        private System.Windows.Forms.MenuItem miSortierenPools;
        private System.Windows.Forms.MenuItem miNummeEinAus;
        private bool showtooltips = true;
        /// <summary>
        /// Start date and area of the last load. They are kept so that the parameterless
        /// LadenStarten, used by every menu action, reloads the same range.
        /// </summary>
        private DateTime von;
        /// <summary>
        /// Area filter; 0 or less means no area restriction in WhereStringBilden and in the booking
        /// loader.
        /// </summary>
        private int WerkbereichID;

        /// <summary>
        /// Set by a left click on a bar and cleared only when panelDraw_MouseUp ends the drag.
        /// While it is set, mouse moves drag bars instead of scheduling tooltips.
        /// </summary>
        private bool isDragMode = false;
        private BalkenObjekt balkenObjekt;
        private PfeilObjekt pfeilObjekt;
        bool aufträgeKomplettVerschieben = false;
        /// <summary>
        /// Becomes true on the first mouse move during a drag. It separates a simple click, which
        /// only rotates stacked bars, from a real move, which replans.
        /// </summary>
        bool wurdeVerschoben = false;
        private System.Windows.Forms.Timer timerPfeil;
        /// <summary>
        /// When true, Laden builds shift-break objects through the converter and Paint draws them.
        /// When false, Laden only reads the holiday list for the time axis.
        /// </summary>
        private bool loadSchicht = false;
        private bool loadAbwesenheitenZukunft = false;
        private bool loadAbwesenheitenVergangenheit = false;
        /// <summary>
        /// Record whether the converter has built the future or past absence bars for the current
        /// load. CreateAbwesenheiten checks them to skip repeated work, and Laden resets them so
        /// that a reload rebuilds the bars that were shown.
        /// </summary>
        private bool abwesenheitZukunftObjekteGeladen = false;
        private bool abwesenheitVergangenheitObjekteGeladen = false;
        /// <summary>
        /// The panel that last raised a mouse move event. The tooltip timer uses it to decide which
        /// panel's tooltip to update.
        /// </summary>
        private object activeControl;
        private System.Windows.Forms.Timer moveTimer;
        private PlanGroundRessourcenSortiermodus sortierModus;
        private PlanGroundAnzeigemodus anzeigeModus;
        /// <summary>
        /// Passed to each resource row's Draw call to show or hide the resource number. It is
        /// toggled by the context menu.
        /// </summary>
        private bool nummerEinblenden = false;
        private int cnt;
        #endregion

        /// <summary>
        /// Raised after MaterialDispositionLöschen has deleted an order's disposition, so the owner
        /// can refresh views that show it.
        /// </summary>
        public event EventHandler MaterialDispositionGelöscht;

        #region Konstruktoren, Destruktor

        /// <summary>
        /// Builds the control, translates the menu texts, creates the pens and attaches the panel
        /// mouse handlers. The handlers are attached here, not in the designer code, and
        /// DragAndDropEntfernen detaches two of them again.
        /// </summary>
        public PlanGround()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Has to follow InitializeComponent, because it overwrites the text of the menu items
            // created there.
            SetzeBeschriftungen();


            // grayPen draws the row and column grid lines in Paint; redPen draws the current-time
            // line.
            grayPen = new System.Drawing.Pen(new SolidBrush(Color.LightGray), 1);
            redPen = new System.Drawing.Pen(new SolidBrush(Color.Red), 1);

            panelDraw.MouseUp += new MouseEventHandler(panelDraw_MouseUp);
            panelDraw.MouseMove += new MouseEventHandler(panelsMouseMove);
            panelDraw.MouseDown += new MouseEventHandler(panelDraw_MouseDown);

            panelRessourcen.MouseMove += new MouseEventHandler(panelsMouseMove);
            // The resource panel gets move and down handlers but no up handler, so dragging can
            // only start and end in the drawing panel.
            panelRessourcen.MouseDown += new MouseEventHandler(panelRessourcen_MouseDown);

            Mausposition = new Point(0, 0);

            // Tooltips stay visible for 20000 ms, which is 20 seconds, so long booking texts can
            // be read.
            toolTip.AutoPopDelay = 20000;
        }

        /// <summary>
        /// Gibt die verwendeten Ressourcen frei
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources are released. The container owns both timers created in
            // InitializeComponent.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer setup. The menu texts set here are replaced by translated texts in
        /// SetzeBeschriftungen. Each Index value is the item's position in its parent menu.
        /// timerPfeil hides the search arrow after 3000 ms, and moveTimer sets the 500 ms tooltip
        /// delay.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmRightClick = new System.Windows.Forms.ContextMenu();
            this.miFarbe = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miAusplanen = new System.Windows.Forms.MenuItem();
            this.miRessourceAusplanen = new System.Windows.Forms.MenuItem();
            this.miVerschieben = new System.Windows.Forms.MenuItem();
            this.miArbeitsgangVerschieben = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miSortieren = new System.Windows.Forms.MenuItem();
            this.miSortierenNummer = new System.Windows.Forms.MenuItem();
            this.miSortierenBezeichnung = new System.Windows.Forms.MenuItem();
            this.miSortierenPools = new System.Windows.Forms.MenuItem();
            this.miNummeEinAus = new System.Windows.Forms.MenuItem();
            this.miZeitübersicht = new System.Windows.Forms.MenuItem();
            this.timerPfeil = new System.Windows.Forms.Timer(this.components);
            this.moveTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelZeit
            // 
            this.panelZeit.Size = new System.Drawing.Size(708, 52);
            // 
            // panelDraw
            // 
            this.panelDraw.Location = new System.Drawing.Point(176, 52);
            this.panelDraw.Size = new System.Drawing.Size(708, 532);
            // 
            // panelRessourcen
            // 
            this.panelRessourcen.Location = new System.Drawing.Point(0, 52);
            this.panelRessourcen.Size = new System.Drawing.Size(176, 532);
            // 
            // miFarbe
            // 
            this.miFarbe.Index = 0;
            this.miFarbe.Text = "Farbe auswählen";
            this.miFarbe.Click += new System.EventHandler(this.miFarbe_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // miAusplanen
            // 
            this.miAusplanen.Index = 2;
            this.miAusplanen.Text = "Fertigungsauftrag ausplanen";
            this.miAusplanen.Click += new System.EventHandler(this.miAusplanen_Click);
            // 
            // miRessourceAusplanen
            // 
            this.miRessourceAusplanen.Index = 3;
            this.miRessourceAusplanen.Text = "Ressource ausplanen";
            this.miRessourceAusplanen.Click += new System.EventHandler(this.miRessourceAusplanen_Click);
            // 
            // miVerschieben
            // 
            this.miVerschieben.Index = 4;
            this.miVerschieben.Text = "Fertigungsauftrag neu terminieren";
            this.miVerschieben.Click += new System.EventHandler(this.miVerschieben_Click);
            // 
            // miArbeitsgangVerschieben
            // 
            this.miArbeitsgangVerschieben.Index = 5;
            this.miArbeitsgangVerschieben.Text = "Arbeitsgang verschieben";
            this.miArbeitsgangVerschieben.Click += new System.EventHandler(this.miArbeitsgangVerschieben_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 6;
            this.menuItem2.Text = "-";
            // 
            // miSortierenNummer
            // 
            this.miSortierenNummer.Index = 1;
            this.miSortierenNummer.Text = "Nummer";
            this.miSortierenNummer.Click += new System.EventHandler(this.miSortieren_Click);
            // 
            // miSortierenBezeichnung
            // 
            this.miSortierenBezeichnung.Index = 2;
            this.miSortierenBezeichnung.Text = "Bezeichnung";
            this.miSortierenBezeichnung.Click += new System.EventHandler(this.miSortieren_Click);
            // 
            // miSortierenPools
            // 
            this.miSortierenPools.Index = 3;
            this.miSortierenPools.Text = "Pools";
            this.miSortierenPools.Click += new System.EventHandler(this.miSortieren_Click);
            // 
            // miSortieren
            // 
            this.miSortieren.Index = 1;
            this.miSortieren.Text = "Sortieren nach";
            this.miSortieren.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.miSortierenNummer,
                this.miSortierenBezeichnung,
                this.miSortierenPools});
            // 
            // miNummeEinAus
            // 
            this.miNummeEinAus.Index = 2;
            this.miNummeEinAus.Text = "Nummer einblenden";
            this.miNummeEinAus.Click += new System.EventHandler(this.miNummerEinAus_Click);
            // 
            // miZeitübersicht
            // 
            this.miZeitübersicht.Index = 7;
            this.miZeitübersicht.Text = "Zeitübersicht Fertigungsauftrag";
            this.miZeitübersicht.Click += new System.EventHandler(this.miZeitübersicht_Click);
            // 
            // timerPfeil
            // 
            this.timerPfeil.Interval = 3000;
            this.timerPfeil.Tick += new System.EventHandler(this.timerPfeil_Tick);
            // 
            // moveTimer
            // 
            this.moveTimer.Interval = 500;
            this.moveTimer.Tick += new System.EventHandler(this.moveTimer_Tick);
            // 
            // PlanGround
            // 
            this.Name = "PlanGround";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PlanGround_Paint);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Write-only switch. When true, a click on a bar drags every bar of the same order, and
        /// dropping replans the whole order through Umplaner instead of running collision detection
        /// for a single booking.
        /// </summary>
        public bool AufträgeKomplettVerschieben
        {
            set { aufträgeKomplettVerschieben = value; }
        }

        /// <summary>
        /// Write-only switch read by Laden when it builds the shift-break objects and by Paint when
        /// it draws them. It takes effect on the next load or repaint.
        /// </summary>
        public bool LoadSchicht
        {
            set { loadSchicht = value; }
        }

        /// <summary>
        /// Only controls whether future absence bars are drawn and given tooltips. The bars
        /// themselves are built by CreateAbwesenheiten.
        /// </summary>
        public bool LoadAbwesenheitenZukunft
        {
            set { loadAbwesenheitenZukunft = value; }
        }

        /// <summary>
        /// Only controls whether past absence bars are drawn and given tooltips. The bars
        /// themselves are built by CreateAbwesenheiten with auchVergangenheit set.
        /// </summary>
        public bool LoadAbwesenheitenVergangenheit
        {
            set { loadAbwesenheitenVergangenheit = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see and can change the orders collected so
        /// far.
        /// </summary>
        public List<Fertigungsauftrag> VerschobeneFertigungsaufträge
        {
            get { return verschobeneFAs; }
        }

        public Plantafel Plantafel
        {
            get { return plantafel; }
            set { plantafel = value; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Replaces the designer texts with their translations. miNummeEinAus starts with the
        /// "show" text, which matches nummerEinblenden starting as false.
        /// </summary>
        private void SetzeBeschriftungen()
        {
            miFarbe.Text = Sprachtools.Translate("Farbe auswählen");
            miAusplanen.Text = Sprachtools.Translate("Fertigungsauftrag ausplanen");
            miRessourceAusplanen.Text = Sprachtools.Translate("Ressource ausplanen");
            miVerschieben.Text = Sprachtools.Translate("Fertigungsauftrag neu terminieren");
            miArbeitsgangVerschieben.Text = Sprachtools.Translate("Arbeitsgang verschieben");
            miZeitübersicht.Text = Sprachtools.Translate("Zeitübersicht Fertigungsauftrag");
            miSortieren.Text = Sprachtools.Translate("Sortieren nach");
            miSortierenNummer.Text = Sprachtools.Translate("Nummer");
            miSortierenBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
            miSortierenPools.Text = Sprachtools.Translate("Pools");
            miNummeEinAus.Text = Sprachtools.Translate("Nummer einblenden");
        }

        /// <summary>
        /// Rebuilds the image buffers and the resource column, then places the scrollbars. The
        /// horizontal bar runs along the bottom edge, shortened by the width of the vertical bar,
        /// and the vertical bar runs along the right edge.
        /// </summary>
        private void ÜbersichtLaden()
        {
            // Area caching is switched on only for the length of this load. The finally block
            // switches it off again even when reading the database fails.
            Werkbereich.CacheDataFromDB = true;
            try
            {
                LoadGraphics();
                RessourcenSpalteFüllen();
                hScrollBar.SetBounds(0, panelDraw.Height - hScrollBar.Height, panelDraw.Width - vScrollBar.Width, hScrollBar.Height);
                vScrollBar.SetBounds(panelDraw.Width - vScrollBar.Width, 0, vScrollBar.Width, panelDraw.Height - hScrollBar.Height);
            }
            finally
            {
                Werkbereich.CacheDataFromDB = false;
            }
        }

        /// <summary>
        /// Returns the areas that have at least one resource passing the current filter, keyed by
        /// area ID. The inner join with the resource table and the shared WHERE clause make this
        /// so. Key 0 with a null value is always added first, so resources without an area get a
        /// group without a header row.
        /// </summary>
        private Dictionary<int, PlantafelWerkbereichLightweightObjekt> WerkbereichObjekteAuslesen()
        {
            Dictionary<int, PlantafelWerkbereichLightweightObjekt> dictionary = new Dictionary<int, PlantafelWerkbereichLightweightObjekt>();

            //Lege einen Eintrag für Ressourcen/Maschinenpools ohne Werkbereich an.
            dictionary.Add(0, null);

            string sqlstring = "";
            sqlstring += "SELECT wb.WerkbereichID, wb.aWerkbereichNummer, be.aBez ";
            sqlstring += "FROM Werkbereich wb ";
            sqlstring += "JOIN Bereiche be ON wb.WerkbereichID = be.WerkbereichID ";
            sqlstring += "JOIN RessourcenHeader rh ON wb.WerkbereichID = rh.WerkbereichID ";

            // Uses the same type and area filter as the resource query, so only areas that will
            // actually get rows are listed.
            sqlstring += WhereStringBilden();

            // GROUP BY makes each area ID appear only once even though the join yields one row per
            // resource. Without it, the Add below would throw on the second row of an area.
            sqlstring += "GROUP BY wb.WerkbereichID ";

            switch (sortierModus)
            {
                case PlanGroundRessourcenSortiermodus.Nummer:
                    // LPAD to 10 characters with '0' after lowercasing gives a natural order for
                    // numeric area numbers: "7" becomes "0000000007" and sorts before
                    // "0000000012". Values longer than 10 characters are cut by LPAD.
                    sqlstring += "ORDER BY LPAD(LOWER(wb.aWerkBereichNummer), 10, 0) ASC ";
                    break;
                case PlanGroundRessourcenSortiermodus.Bezeichnung:
                // The pool sort has no meaning for areas, so it orders them by name just like
                // Bezeichnung.
                case PlanGroundRessourcenSortiermodus.Maschinenpools:
                default:
                    sqlstring += "ORDER BY be.aBez ASC ";
                    break;
            }


            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstring))
            {
                while (reader.Read())
                {
                    int werkbereichID = reader.GetInt32("WerkbereichID");
                    string werkbereichnr = reader.GetNullsafeString("aWerkbereichNummer");
                    string werkbererichbez = reader.GetNullsafeString("aBez");

                    PlantafelWerkbereichLightweightObjekt pwlwo = new PlantafelWerkbereichLightweightObjekt(werkbereichID, werkbereichnr, werkbererichbez);

                    dictionary.Add(pwlwo.WerkbereichID, pwlwo);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Reads every resource pool with its board color, keyed by pool ID. No filter is applied,
        /// so all pools are loaded even when only some are shown.
        /// </summary>
        private Dictionary<int, PlantafelRessourcenpoolLightweightObjekt> RessourcenpoolObjekteAuslesen()
        {
            Dictionary<int, PlantafelRessourcenpoolLightweightObjekt> dictionary = new Dictionary<int, PlantafelRessourcenpoolLightweightObjekt>();

            string sqlstring = string.Empty;
            sqlstring += "SELECT pr.PoolID, pr.FarbePlantafel, rh.aNummer, rh.aBezeichnung ";
            sqlstring += "FROM PoolRessourcen pr ";
            sqlstring += "JOIN RessourcenHeader rh ON pr.RessourcenHeaderID = rh.RessourcenHeaderID ";
            
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstring))
            {
                while (reader.Read())
                {
                    // Any failure in a row, such as a duplicate PoolID rejected by Add or a value
                    // that GetInt32 cannot read, stops the whole read with a translated
                    // ApplicationException that carries the original message.
                    try
                    {
                        int poolID = reader.GetInt32("PoolID");
                        int farbeplantafel = reader.GetInt32("FarbePlantafel");
                        string nummer = reader.GetNullsafeString("aNummer");
                        string bezeichnung = reader.GetNullsafeString("aBezeichnung");

                        PlantafelRessourcenpoolLightweightObjekt prpwo = new PlantafelRessourcenpoolLightweightObjekt(poolID, nummer, bezeichnung, farbeplantafel);
                        dictionary.Add(prpwo.PoolID, prpwo);

                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Auslesen der Maschinenpools:\r\n{0}", ex.Message));
                    }
                }
            }


            return dictionary;
        }


        ///<summary>
        /// Listet nacheinander alle Ressourcen auf, gruppiert nach Werkbereichen und sortiert nach Typ und gewähltem Sortiermodus.
        ///</summary>
        private void RessourcenSpalteFüllen()
        {
            // Has to run before the query is built, because the ORDER BY below may refer to
            // pz.PoolID, which only exists when the pool join is added.
            VerifiziereAnzeigeUndSortiermodus();

            Dictionary<int, PlantafelWerkbereichLightweightObjekt> werkbereichdictionary = WerkbereichObjekteAuslesen();
            Dictionary<int, PlantafelRessourcenpoolLightweightObjekt> pooldictionary = RessourcenpoolObjekteAuslesen();


            string sqlstring = "";
            sqlstring += "SELECT rh.RessourcenheaderID, rh.WerkbereichID, rh.TypID, rh.RessourcenID ";

            // In pool mode, the pool assignment is joined with a LEFT JOIN so that resources
            // without a pool are still listed; their PoolID is read null-safe.
            if (anzeigeModus == PlanGroundAnzeigemodus.Ressourcenpools) { sqlstring += ", pz.PoolID "; }

            sqlstring += "FROM Ressourcenheader rh ";

            if (anzeigeModus == PlanGroundAnzeigemodus.Ressourcenpools) { sqlstring += "LEFT JOIN poolzuo pz ON pz.RessourcenheaderID = rh.RessourcenheaderID "; }
                
            sqlstring += WhereStringBilden();

            // Rows are first grouped by resource type; the sort mode only orders them within each
            // type.
            sqlstring += "ORDER BY typID ";

            if (sortierModus == PlanGroundRessourcenSortiermodus.Nummer)
            {
                sqlstring += ", LPAD(LOWER(rh.aNummer), 10, 0) ";
            }
            else if ((sortierModus == 0
                      && anzeigeModus == PlanGroundAnzeigemodus.Normal) || 
                     sortierModus == PlanGroundRessourcenSortiermodus.Bezeichnung)
            {
                sqlstring += ", rh.aBezeichnung ";
            }
            else if ((sortierModus == 0
                      && anzeigeModus == PlanGroundAnzeigemodus.Ressourcenpools) ||
                     sortierModus == PlanGroundRessourcenSortiermodus.Maschinenpools)
            {
                sqlstring += ", pz.PoolID, rh.aBezeichnung ";
            }

            // The single ASC applies only to the last ORDER BY column; the columns before it use
            // the database default direction.
            sqlstring += "ASC ";

            List<PlantafelAnzeigeObjekt> ressourceheaderliste = new List<PlantafelAnzeigeObjekt>();

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstring))
            {
                while (reader.Read())
                {
                    // Errors are handled per row, so one unreadable resource is skipped and the
                    // rest of the column is still filled.
                    try
                    {
                        int rhid = reader.GetInt32("RessourcenheaderID");
                        int typid = reader.GetInt32("TypID");
                        int rid = reader.GetInt32("RessourcenID");
                        int werkbereichID = reader.GetNullsafeInt("WerkbereichID");
                        int poolID = 0;
                        // Outside pool mode, poolID stays 0 and the pool lookup below finds
                        // nothing unless a pool with ID 0 exists.
                        if (anzeigeModus == PlanGroundAnzeigemodus.Ressourcenpools) { poolID = reader.GetNullsafeInt("PoolID"); }

                        PlantafelRessourcenpoolLightweightObjekt prpwo = null;
                        PlantafelWerkbereichLightweightObjekt pwlwo = null;

                        //Nur aktive Arbeitskräfte, ausgeschiedene nicht
                        if (typid == (int) StrukturTyp.Arbeitskraft)
                            if (Arbeitskraft.ArbeitskraftAusgeschieden(rid))
                                continue;
                        // Only the IDs and the resolved area and pool objects are stored. The
                        // RessourcenObjekt built from this object draws the row.
                        PlantafelAnzeigeObjekt plantafelAnzeigeObjekt = new PlantafelAnzeigeObjekt();
                        plantafelAnzeigeObjekt.RessourcenHeaderID = rhid;
                        plantafelAnzeigeObjekt.WerkbereichID = werkbereichID;
                        // A missing pool or area leaves the property unset rather than failing,
                        // for example a resource without a pool in pool mode.
                        if (pooldictionary.TryGetValue(poolID, out prpwo)) { plantafelAnzeigeObjekt.PoolObjekt = prpwo; }
                        if (werkbereichdictionary.TryGetValue(werkbereichID, out pwlwo)) { plantafelAnzeigeObjekt.WerkbereichObjekt = pwlwo; }

                        ressourceheaderliste.Add(plantafelAnzeigeObjekt);
                    }
                    catch (Exception exc)
                    {
                        // Record-not-found exceptions are dropped silently; any other exception is
                        // reported and the row is skipped.
                        if (!(exc is ZephirRecordNotFoundException))
                            ZephirEvents.Notification(exc);
                    }
                }
            }

            // Builds the column group by group in the dictionary's enumeration order, with key 0
            // added first. A resource whose area ID has no key in the dictionary is never added to
            // the column.
            foreach (int werkbereichSchluessel in werkbereichdictionary.Keys)
            {
                //Platzhalter für ggf. vorhandene, beleglose Ressourcen
                if (werkbereichSchluessel != 0)
                {
                    PlantafelWerkbereichLightweightObjekt pwlwo = null;
                    if (werkbereichdictionary.TryGetValue(werkbereichSchluessel, out pwlwo))
                        ressourcenObjekte.Add(new RessourcenObjekt(pwlwo, null, panelRessourcen.Width));
                }

                // Scans the whole list once for each area, keeping the SQL sort order within each
                // group.
                foreach (PlantafelAnzeigeObjekt pao in ressourceheaderliste)
                {
                    if (pao.WerkbereichID == werkbereichSchluessel)
                        ressourcenObjekte.Add(new RessourcenObjekt(null, pao, panelRessourcen.Width));
                }
            }

            // Runs again after the rows exist, presumably so that the image buffers match the new
            // number of rows.
            LoadGraphics();
        }

        /// <summary>
        /// Baut den Where-String zusammen, um Ressourcen nach gewähltem(r) Typ/en, z.B. Maschinen,  zu filtern
        /// </summary>
        private string WhereStringBilden()
        {
            string whereString = "";
            bool whereIstDa = false;

            if (ressourcenFilter.Count > 0)
            {
                // whereIstDa is always false at this point; the check keeps the two blocks alike
                // so either can open the clause.
                if (!whereIstDa)
                {
                    whereString += "WHERE (";
                    whereIstDa = true;
                }

                for (int f = 0; f < ressourcenFilter.Count; f++)
                {
                    // Each entry is cast to StrukturTyp and then to int, so a filter entry of any
                    // other type throws InvalidCastException here.
                    whereString = whereString + "rh.typID = " + ((int) (StrukturTyp) ressourcenFilter[f]).ToString();

                    // OR goes between entries but not after the last one; for one entry the result
                    // is "WHERE (rh.typID = n) ".
                    if (f + 1 != ressourcenFilter.Count)
                        whereString += " OR ";
                }

                whereString += ") ";
            }

            // The area condition is added only for a positive ID. It continues with AND when a
            // type condition already opened the clause.
            if (WerkbereichID > 0)
            {
                if (!whereIstDa)
                {
                    whereString += "WHERE (";
                    whereIstDa = true;
                }
                else whereString += "AND (";

                whereString = whereString + "rh.WerkbereichID = " + WerkbereichID.ToString() + ")";
            }

            return whereString;
        }

        /// <summary>
        /// Erstellt die BalkenObjekte für Abwesenheiten
        /// </summary>
        public void CreateAbwesenheiten(bool auchVergangenheit)
        {
            // Returns early when no converter exists yet or when the requested set is already
            // built. Building with auchVergangenheit also builds the future bars, so a later call
            // without it returns at once. The reverse order builds again, this time with the past
            // bars.
            if (converter == null || auchVergangenheit && abwesenheitVergangenheitObjekteGeladen || !auchVergangenheit && abwesenheitZukunftObjekteGeladen)
                return;

            converter.ConvertAbwesenheiten2BalkenObjekten(zeitachsenModus, auchVergangenheit);

            // Every successful call builds the future bars, so this flag is always set. The past
            // flag follows the argument.
            abwesenheitZukunftObjekteGeladen = true;

            abwesenheitVergangenheitObjekteGeladen = auchVergangenheit;
        }

        /// <summary>
        /// Erstellt die UnterbrechungsObjekte für Einschichtung
        /// </summary>
        public void CreateUnterbrechungen()
        {
            // Builds the shift breaks only once per load, because Laden clears the list. The
            // holiday list that the converter returns is discarded here.
            if (unterbrechungObjekte.Count == 0)
            {
                List<DateTime> feiertage = new List<DateTime>();
                converter.CreateUnterbrechungsobjekte(out feiertage);
                UnterbrechungObjekte = converter.UnterbrechungObjekte;
            }


        }

        /// <summary>
        /// Baut das Kontextmenü
        /// </summary>
        /// <param name="bezugsControl">Control, das das Kontextmenü angefordert hat</param>
        private void UpdateContextMenu(object bezugsControl)
        {
            if (bezugsControl.GetType() != typeof (DoubleBufferingPanel))
                return;

            DoubleBufferingPanel req = (DoubleBufferingPanel) bezugsControl;

            //Menu leeren
            cmRightClick.MenuItems.Clear();
            // A new menu object replaces the old one on every call. The same MenuItem instances
            // are reused, and clearing the old menu first releases them from it before they are
            // added to the new one.
            cmRightClick = new System.Windows.Forms.ContextMenu();

            //Menustring für Plantafel
            if (req == panelDraw)
            {
                //Einträge hinzufügen
                cmRightClick.MenuItems.AddRange(new []{ miFarbe, menuItem1, miAusplanen, miRessourceAusplanen, miVerschieben, miArbeitsgangVerschieben, menuItem2, miZeitübersicht });
            }
            else if (req == panelRessourcen)
            {
                // The pool sort entry has to be added or removed before the submenu is attached,
                // because it depends on the current display mode.
                UpdateSortierenMenuItem();
                cmRightClick.MenuItems.AddRange(new[] {miSortieren, miNummeEinAus});
            }
        }

        /// <summary>
        /// Rebuilds the sort submenu so that "Pools" is offered only in pool display mode, where
        /// the pool join exists.
        /// </summary>
        private void UpdateSortierenMenuItem()
        {
            miSortieren.MenuItems.Clear();
            miSortieren.MenuItems.Add(miSortierenNummer);
            miSortieren.MenuItems.Add(miSortierenBezeichnung);
            if (anzeigeModus == PlanGroundAnzeigemodus.Ressourcenpools)
                miSortieren.MenuItems.Add(miSortierenPools);
        }

        /// <summary>
        /// The only mode combination that gets corrected: pool sorting in normal mode would refer
        /// to pz.PoolID without the join, so it becomes name sorting. The change persists for later
        /// loads.
        /// </summary>
        private void VerifiziereAnzeigeUndSortiermodus()
        {
            if (anzeigeModus == PlanGroundAnzeigemodus.Normal && sortierModus == PlanGroundRessourcenSortiermodus.Maschinenpools)
                sortierModus = PlanGroundRessourcenSortiermodus.Bezeichnung;
        }

        /// <summary>
        /// Prüft, ob Plantafel geladen werden muss; alten Filter löschen; starte LadenStarten
        /// </summary>
        public void LoadPlanGround(Art zeitachsenModus, ArrayList ressourcenFilter, bool loading, DateTime von, int WerkbereichID, PlanGroundAnzeigemodus anzeigemodus)
        {
            this.zeitachsenModus = zeitachsenModus;

            this.anzeigeModus = anzeigemodus;

            // The caller's list is copied into the field, so later changes to the argument do not
            // affect the board.
            this.ressourcenFilter.Clear();
            this.ressourcenFilter.AddRange(ressourcenFilter);

            LadenStarten(von, WerkbereichID);

            if (converter != null)
            {
                // Uses the database server's clock, so every client scrolls to the same point in
                // time. The time is truncated to the hour or day to match the column grid.
                DateTime now = User.Current.Datenbankverbindung.GetDateTime();

                if (this.zeitachsenModus == Art.Stunde)
                    now = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0, 0);
                else if (zeitachsenModus == Art.Tag)
                    now = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0);
                else if (zeitachsenModus == Art.Woche)
                    now = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0);

                // Scrolls only when the current time is not before the display start and the
                // caller asked for it.
                if (converter.AnzeigeStart <= now && loading)
                {
                    // MinValue means the converter has no display range; this happens when no
                    // bookings were loaded, because Laden then skips the time axis.
                    if (converter.AnzeigeStart == DateTime.MinValue) return;

                    // When the display range ends before now, the board scrolls to its end instead
                    // of past it.
                    if (converter.AnzeigeEnde < now) now = converter.AnzeigeEnde;

                    TimeSpan differenz = now - converter.AnzeigeStart;

                    // The board uses 80 pixels per column. Week mode divides days by 7: 14 days
                    // give 14 × 80 / 7 = 160.
                    if (this.zeitachsenModus == Art.Stunde)
                        offsetX = (int)(differenz.TotalHours * 80);
                    else if (zeitachsenModus == Art.Tag)
                        offsetX = (int)(differenz.TotalDays * 80);
                    else if (zeitachsenModus == Art.Woche)
                        offsetX = (int)(differenz.TotalDays * 80 / 7);

                    // A value above the scrollbar's Maximum makes the scrollbar throw, and that
                    // exception is not caught here.
                    hScrollBar.Value = offsetX;

                    Refresh();
                }
            }
        }

        /// <summary>
        /// Plantafel wird gemäß Einstellungen geladen
        /// </summary>
        public void LadenStarten()
        {
            ProgressDialog3 pd = new ProgressDialog3();
            pd.SetText(Sprachtools.Translate("Leitstand wird geladen!"));
            pd.ShowCancelButton = false;
            pd.Show(this);

            Laden(von, pd);

            if (plantafel != null)
            {
                plantafel.UpdateUndoRedoButtons();
                plantafel.UpdateListviews();
            }
        }
        
        /// <summary>
        /// Plantafel wird gemäß Einstellungen geladen
        /// </summary>
        /// <param name="von">Startpunkt</param>
        /// <param name="WerkbereichID"/>
        public void LadenStarten(DateTime von, int WerkbereichID)
        {
            // Both values are stored before the reload, so every later parameterless LadenStarten
            // call reuses them.
            this.WerkbereichID = WerkbereichID;
            this.von = von;
            this.LadenStarten();
        }

        /// <summary>
        /// BalkenObjekte, Zeitachse und RessourcenSpalte werden gezeichnet; durch converter konvertiert
        /// </summary>
        private void Laden(DateTime von, ProgressDialog3 pd)
        {
            try
            {
                if (pd != null)
                {
                    pd.SetMaximum(5);
                }

                // The absence bars that were built before this load are remembered, and the flags
                // are reset so that CreateAbwesenheiten builds them again for the new converter.
                bool abwesZuZeichnen = abwesenheitZukunftObjekteGeladen;
                bool abwesVergZuZeichnen = abwesenheitVergangenheitObjekteGeladen;

                abwesenheitZukunftObjekteGeladen = false;
                abwesenheitVergangenheitObjekteGeladen = false;

                balkenObjekte.Clear();
                ressourcenObjekte.Clear();
                unterbrechungObjekte.Clear();
                zeitObjekte.Clear();
                // Resets the static row counter of RessourcenObjekt before the rows are created
                // again, presumably so that row numbering restarts at zero.
                RessourcenObjekt.Counter = 0;

                ÜbersichtLaden();

                if (pd != null)
                {
                    pd.Increment(1);
                }

                // Paints the resource column once before the slower booking load, so it can
                // already be seen.
                this.Refresh();

                // A new converter replaces the old one, so any state it held for the previous load
                // is lost. It gets the new resource rows and the current drawing width.
                converter = new Converter(RessourcenObjekte, this.PanelDrawWidth);

                if (pd != null)
                {
                    pd.Increment(1); 
                }

                bool cbBetrachteMaschine = false;
                bool cbBetrachteArbeitskraft = false;
                bool cbBetrachtewerkzeug = false;

                // Turns the filter list into the three flags the booking loader expects. Types
                // other than worker, machine and tool are ignored here.
                for (int i = 0; i < ressourcenFilter.Count; i++)
                {
                    if ((StrukturTyp) ressourcenFilter[i] == StrukturTyp.Arbeitskraft)
                    {
                        cbBetrachteArbeitskraft = true;
                    }
                    if ((StrukturTyp) ressourcenFilter[i] == StrukturTyp.Maschine)
                    {
                        cbBetrachteMaschine = true;
                    }
                    if ((StrukturTyp) ressourcenFilter[i] == StrukturTyp.Werkzeuge)
                    {
                        cbBetrachtewerkzeug = true;
                    }
                }

                ArrayList rbelegungen = RessourcenbelegungsLoader.LoadRessourcenbelegung(von, cbBetrachteArbeitskraft, cbBetrachteMaschine, cbBetrachtewerkzeug, WerkbereichID);

                if (pd != null)
                {
                    pd.Increment(1);
                }

                // With no bookings, no bars, absences, breaks or time axis are built. The lists
                // stay empty, AnzeigeStart keeps its last value and the converter's range is
                // MinValue.
                if (rbelegungen.Count != 0)
                {
                    converter.ConvertPositionen2BalkenObjekten(rbelegungen, zeitachsenModus, von);

                    // Absences are only rebuilt when they were shown before this load, keeping the
                    // same choice of including past ones.
                    if (abwesZuZeichnen)
                        CreateAbwesenheiten(abwesVergZuZeichnen);


                    //Balken übernehmen
                    BalkenObjekte = converter.BalkenObjekte;
                    AbwesenheitZukunftObjekte = converter.AbwesenheitZukunftObjekte;
                    AbwesenheitVergangenheitObjekte = converter.AbwesenheitVergangenheitObjekte;

                    List<DateTime> feiertage = new List<DateTime>();

                    // Both branches produce the holiday list that the time axis needs. With
                    // shifts, the converter supplies it along with the breaks; without shifts, the
                    // holiday cache is reset and the holidays in the display range are read for
                    // the client's default region.
                    if (loadSchicht)
                    {
                        converter.CreateUnterbrechungsobjekte(out feiertage);
                        UnterbrechungObjekte = converter.UnterbrechungObjekte;
                    }
                    else
                    {
                        Betriebskalender.Betriebskalendar.Betriebskalendar.ResetFeiertagsCache();
                        feiertage = Betriebskalender.Betriebskalendar.Betriebskalendar.FeiertageList(converter.AnzeigeStart, converter.AnzeigeEnde, User.Current.Mandant.DefaultBundID).Cast<DateTime>().ToList();
                    }

                    // Has to come after the holiday list is filled, because the time axis objects
                    // are built from it.
                    converter.ConvertTimespan2ZeitObjekten(zeitachsenModus, feiertage);
                    ZeitObjekte = converter.ZeitObjekte;
                    AnzeigeStart = converter.AnzeigeStart;
                }

                if (pd != null)
                {
                    pd.Increment(1);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (pd != null)
                {
                    pd.CloseDialog(false);
                }
            }
        }

        /// <summary>
        /// Auftrag wird eingeplant mit Hilfe Einplaners
        /// </summary>
        public bool Einplanen(Art anzeigeModus, ref Fertigungsauftrag fa, Planungstyp pt, Materialplanungstyp mt, ZephirDate datum, bool unteraufträgeTerminieren, bool dispositionAktualisieren, bool alteRBZverwenden)
        {
            DateTime now = DateTime.Now;
            now = now.AddHours(1);

            // The display mode parameter overwrites the board's time axis mode, which later pixel
            // and date conversions use.
            this.zeitachsenModus = anzeigeModus;

            Einplaner einplaner = new Einplaner(ref fa,
                                               (datum == null ?
                                               Planungstyp.keine :
                                               pt),
                                               mt,
                                               (datum == null ?
                                               now :
                                               datum.Date),
                                               false,
                                               unteraufträgeTerminieren,
                                               dispositionAktualisieren,
                                               alteRBZverwenden);
            bool ausgeplant = einplaner.EinplanungStarten();
            ArrayList rbzUndo = einplaner.RessourcenBelegungen;

            if (ausgeplant)
            {
                // The save passes unteraufträgeTerminieren on, so sub-orders are saved with the
                // same setting as in planning.
                fa.Save(false, unteraufträgeTerminieren, true, false);
            }
            return ausgeplant;
        }

        /// <summary>
        /// entfernt Events, Menueinträge im PlanGround (Überprüfung gesteuert von Plantafel)
        /// </summary>
        public void DragAndDropEntfernen()
        {
            miArbeitsgangVerschieben.Enabled = false;
            miAusplanen.Enabled = false;
            miRessourceAusplanen.Enabled = false;
            miVerschieben.Enabled = false;

            this.panelDraw.MouseUp -= new MouseEventHandler(panelDraw_MouseUp);
            this.panelDraw.MouseMove -= new MouseEventHandler(panelsMouseMove);
        }

        /// <summary>
        /// löscht ggf. die Materialdisposition mit Sicherheitsabfrage
        /// </summary>
        public bool MaterialDispositionLöschen(Fertigungsauftrag fa)
        {
            if (fa.Status == FertigungsauftragStatus.Disponiert)
            {
                try
                {
                    if (
                        MessageBox.Show(
                            this.FindForm() ?? ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate(
                                "Fertigungsauftrag {0} besitzt bereits eine Materialdisposition. Wenn Sie den Auftrag umplanen möchten, dann muss er neu disponiert werden.\r\nDie vorhandene Disposition wird in dem Fall gelöscht.\r\n\r\nMöchten Sie fortfahren?",
                                fa.VolleNummer),
                            Sprachtools.Translate("Umplanen"),
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) ==
                        DialogResult.Cancel)
                    {
                        return false;
                    }

                    fa.DispoLöschen();
                    verschobeneFAs.Add(fa);
                    if (MaterialDispositionGelöscht != null)
                        MaterialDispositionGelöscht(this, new EventArgs());
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Materialdisposition für Auftrag {0}:\r\n{1}", fa.VolleNummer, ex.Message));
                }
            }
            return true;
        }

        /// <summary>
        /// Grundmethode - alle anzuzeigenden Objekte werden "gezeichnet"
        /// RessourcenObjekte, BalkenObjekte, AbwesenheitenObjekte, Zeitachse, 
        /// Linie des aktuellen Zeitpunkts, Pfeilobjekt
        /// Die Balken- und Abwesenheitsobjekte werden nur angezeigt, wenn sie auch sichtbar sind.
        /// </summary>
        private void PlanGround_Paint(object sender, PaintEventArgs e)
        {
            //for debug reasons
            if (cnt > 0)
                cnt++;

            // The visible window in board coordinates: its top-left corner is the scroll offset
            // and its size is the drawing panel. Time columns are only shifted horizontally.
            Rectangle drawFenster = new Rectangle(offsetX, offsetY, panelDraw.Width, panelDraw.Height);
            Rectangle zeitFenster = new Rectangle(offsetX, 0, panelZeit.Width, panelZeit.Height);

            if (loadSchicht)
                foreach (UnterbrechungObjekt uo in unterbrechungObjekte)
                {
                    if (drawFenster.IntersectsWith(uo.BoundingRectangle))
                        uo.Draw(graphicsBalken, offsetX, offsetY);
                }

            // Each resource row draws its own label. The gray line at its bottom edge, shifted up
            // by offsetY, is the horizontal grid line across the whole bar image.
            foreach (RessourcenObjekt ro in ressourcenObjekte)
            {
                ro.Draw(graphicsRessourcen, 0, offsetY, this.nummerEinblenden);
    

                graphicsBalken.DrawLine(
                    grayPen,
                    new Point(0, ro.BoundingRectangle.Bottom - offsetY),
                    new Point(imageBalken.Width, ro.BoundingRectangle.Bottom - offsetY));
            }

            //Zeitobjekte werden gezeichnet
            foreach (ZeitObjekt zo in zeitObjekte)
            {
                if (zeitFenster.IntersectsWith(zo.BoundingRectangle))
                {
                    zo.Draw(graphicsZeiten, offsetX, 0);

                    // Each visible time column draws its right edge as a vertical grid line over
                    // the full height of the bar image.
                    graphicsBalken.DrawLine(
                        grayPen,
                        new Point(zo.BoundingRectangle.Right - offsetX, 0),
                        new Point(zo.BoundingRectangle.Right - offsetX, imageBalken.Height));
                }
            }



                if (loadAbwesenheitenZukunft)
                    foreach (BalkenObjekt bo in abwesenheitZukunftObjekte)
                    {
                        if (drawFenster.IntersectsWith(bo.BoundingRectangle))
                            bo.Draw(graphicsBalken, offsetX, offsetY);
                    }
                if (loadAbwesenheitenVergangenheit)
                foreach (BalkenObjekt bo in abwesenheitVergangenheitObjekte)
                {
                    if (drawFenster.IntersectsWith(bo.BoundingRectangle))
                        bo.Draw(graphicsBalken, offsetX, offsetY);
                }

                // Bookings are drawn after the absences, in list order, so the last bar in
                // balkenObjekte lies on top. The hit tests search from the end for the same
                // reason.
                foreach (BalkenObjekt bo in balkenObjekte)
                {
                    if (drawFenster.IntersectsWith(bo.BoundingRectangle))
                        bo.Draw(graphicsBalken, offsetX, offsetY);
                }

            if (converter != null)
            {
                int val = 0;
                // The current-time line is only drawn when the display starts before the database
                // time. It uses the same 80 pixels per column as LoadPlanGround.
                if (converter.AnzeigeStart < User.Current.Datenbankverbindung.GetDateTime())
                {
                    // This return also skips the search arrow below when the converter has no
                    // range.
                    if (converter.AnzeigeStart == DateTime.MinValue)
                        return;

                    TimeSpan differenz = User.Current.Datenbankverbindung.GetDateTime() - converter.AnzeigeStart;
                    if (this.zeitachsenModus == Art.Stunde)
                        val = (int)(differenz.TotalHours * 80);
                    else if (zeitachsenModus == Art.Tag)
                        val = (int)(differenz.TotalDays * 80);
                    else if (zeitachsenModus == Art.Woche)
                        val = (int)(differenz.TotalDays * 80 / 7);

                    graphicsBalken.DrawLine(redPen, val - offsetX, 0, val - offsetX, imageBalken.Height);
                }

            }

            //Pfeilobjekt zeichnen, falls vorhanden
            if (pfeilObjekt != null)
            {
                pfeilObjekt.Draw(graphicsBalken, offsetX, offsetY);
            }
        }

        /// <summary>
        /// Linke Maustaste auf einem Balkenobjekt startet das Verschieben,
        /// rechte Maustaste öffnet das Kontextmenü des Balkenobjektes
        /// </summary>
        private void panelDraw_MouseDown(object sender, MouseEventArgs e)
        {
            int ressbelegID = 0;
            int auftragsID = 0;
            BalkenObjekt selectedObject = null;
            showtooltips = true;

            this.Focus();

            #region linke Maustaste
            if (e.Button == MouseButtons.Left)
            {
                // Searches from the end of the list, the bar drawn last and therefore on top, so
                // overlapping bars pick the visible one.
                for (int i = balkenObjekte.Count - 1; i >= 0; i--)
                {
                    selectedObject = balkenObjekte[i];

                    // Mouse coordinates are panel-relative, so the scroll offsets are added to
                    // compare them with the bars' board coordinates.
                    if (selectedObject.HitTest(new Point(e.X + offsetX, e.Y + offsetY)))
                    {
                        ressbelegID = selectedObject.RessourcenBelegungsID;
                        auftragsID = selectedObject.AuftragID;

                        isDragMode = true;

                        break;
                    }
                }


                if (isDragMode)
                {
                    foreach (BalkenObjekt bo in balkenObjekte)
                    {
                        // All parts of the same booking, for example one booking shown on several
                        // rows, start dragging together. With aufträgeKomplettVerschieben, every
                        // booking of the order joins as well.
                        if (bo.RessourcenBelegungsID == ressbelegID ||
                            (bo.AuftragID == auftragsID && this.aufträgeKomplettVerschieben))
                            bo.BeginDrag(new Point(e.X + offsetX, e.Y + offsetY));
                    }
                }
            }
            #endregion
            #region rechte Maustaste
            else if (e.Button == MouseButtons.Right)
            {
                // The loop does not stop at the first hit, so with overlapping bars the menu is
                // shown once per hit and balkenObjekt ends as the lowest hit bar.
                for (int i = balkenObjekte.Count - 1; i >= 0; i--)
                {
                    selectedObject = balkenObjekte[i];
                    if (selectedObject.HitTest(new Point(e.X + offsetX, e.Y + offsetY)))
                    {
                        // The tooltip is cleared and hidden so it does not cover the context menu.
                        toolTip.SetToolTip(this.panelDraw, "");
                        toolTip.Hide(this);

                        UpdateContextMenu(panelDraw);
                        cmRightClick.Show(panelDraw, new Point(e.X, e.Y));
                        balkenObjekt = selectedObject;
                        ressbelegID = selectedObject.RessourcenBelegungsID;
                        auftragsID = selectedObject.AuftragID;
                    }
                }
            }
            #endregion

            if (plantafel != null)
            {
                // selectedObject is the last bar checked even without a hit, so the board may
                // receive a bar that was not clicked together with order ID 0.
                plantafel.SetAuftragUndResBelegung(auftragsID, selectedObject);
            }
        }

        /// <summary>
        /// Kontextmenü für RessourcenPanel
        /// </summary>
        private void panelRessourcen_MouseDown(object sender, MouseEventArgs e)
        {
            showtooltips = true;

            this.Focus();

            if (e.Button == MouseButtons.Right)
            {
                showtooltips = false;

                UpdateContextMenu(panelRessourcen);
                cmRightClick.Show(panelRessourcen, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Öffnet einen Farbauswahldialog und speichert die gewählte Farbe für den Auftrag
        /// </summary>
        private void miFarbe_Click(object sender, EventArgs e)
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                
                using (ColorDialog cDialog = new ColorDialog())
                {
                    if (balkenObjekt != null)
                    {
                        cDialog.Color = balkenObjekt.Color;
                    }

                    if (cDialog.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
                    {
                        // The color is stored under the booking ID of the selected bar. The reload
                        // then draws every affected bar with it.
                        FarbFactory.SetAuftragColor(balkenObjekt.RessourcenBelegungsID, cDialog.Color);
                        balkenObjekt = null;
                        User.Current.Datenbankverbindung.Commit();
                        LadenStarten(); 
                    }
                }
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Bei der Farbveränderung ist ein Fehler aufgetreten! {0}", ex.Message));
            }
        }

        /// <summary>
        /// hebt die Ressourcenzuordnung auf, 
        /// setzt Zustand des Arbeitsganges wieder in "ohne.."
        /// (Terminezustand des Auftrages ändert sich hier nicht.)
        /// </summary>
        private void miRessourceAusplanen_Click(object sender, EventArgs e)
        {
            Fertigungsauftrag fa = null;
            try
            {
                RessZusammenfassung ressBelegZuordnung = new RessZusammenfassung(balkenObjekt.RessourcenHeaderID, balkenObjekt.RessourcenBelegungsID);

                if (!ressBelegZuordnung.Found)
                {
                    balkenObjekt = null;
                    LadenStarten();
                    return;
                }

                // Reuses the order instance the board already holds, whether it is the current
                // order or the order being planned, so the change and its edit lock act on that
                // same object. Any other order is loaded by ID.
                if (plantafel != null &&
                    plantafel.Fertigungsauftrag != null &&
                    balkenObjekt.AuftragID == plantafel.Fertigungsauftrag.ID)
                {
                    fa = plantafel.Fertigungsauftrag;
                }
                else if (plantafel != null &&
                    plantafel.EinplanAuftrag != null &&
                    balkenObjekt.AuftragID == plantafel.EinplanAuftrag.ID)
                {
                    fa = plantafel.EinplanAuftrag;
                }
                else
                {
                    fa = new Fertigungsauftrag(balkenObjekt.AuftragID);
                }

                fa.QueryEditmode();


                // Workers get different wording from machines and tools: their assignment to the
                // operation is removed rather than the resource being unplanned.
                string question = ressBelegZuordnung.Strukturtyp ==
                                  StrukturTyp.Arbeitskraft ?
                                  Sprachtools.Translate("Soll die Zuweisung des Arbeitsgangs an {0} aufgehoben werden?", ressBelegZuordnung.Bezeichnung) :
                                  Sprachtools.Translate("Soll die Ressource '{0}' aus dem Arbeitsgang ausgeplant werden?", ressBelegZuordnung.Bezeichnung);

                string caption = ressBelegZuordnung.Strukturtyp ==
                                  StrukturTyp.Arbeitskraft ?
                                  Sprachtools.Translate("Arbeitskraft ausplanen") :
                                  Sprachtools.Translate("Ressource ausplanen");

                if (MessageBox.Show(this.FindForm() ?? ZephirBaseForm4.MainWindow,
                                                       question,
                                                       caption,
                                                       MessageBoxButtons.YesNo,
                                                       MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // The undo entry is created before the deletion, so it holds the assignment as it
                // still exists.
                RessourcenZuordnungUndoRedo ressundo = new RessourcenZuordnungUndoRedo(true, ressBelegZuordnung.TechPosID, ressBelegZuordnung.RessourcenHeaderID, ressBelegZuordnung.Bearbeitungstyp);

                //Ressourcenzuordnung löschen
                Ressourcenbelegung.RessourcenzuordnungLöschen(ressBelegZuordnung.RessourcenHeaderID,
                                                              ressBelegZuordnung.RessourcenBelegungsID);

                UndoRedoLog.Log(ressundo, balkenObjekt.AuftragID);

                balkenObjekt = null;
                LadenStarten();
            }
            catch (Exception exc)
            {
                User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Beim Ausplanen ist ein Fehler aufgetreten! {0}", exc.Message),
                    Sprachtools.Translate("Ausplanen"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
            finally
            {
                if (fa != null && !fa.InEditFormGeladen)
                {
                    fa.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// löscht alle Ressourcenzuordnungen eines Auftrages
        /// Statusänderung und Materialdisposition geprüft
        /// </summary>
        private void miAusplanen_Click(object sender, EventArgs e)
        {
            Fertigungsauftrag fa = null;
            try
            {
                if (plantafel != null &&
                    plantafel.Fertigungsauftrag != null &&
                    balkenObjekt.AuftragID == plantafel.Fertigungsauftrag.ID)
                {
                    fa = plantafel.Fertigungsauftrag;
                }
                else if (plantafel != null &&
                    plantafel.EinplanAuftrag != null &&
                    balkenObjekt.AuftragID == plantafel.EinplanAuftrag.ID)
                {
                    fa = plantafel.EinplanAuftrag;
                }
                else
                {
                    fa = new Fertigungsauftrag(balkenObjekt.AuftragID);
                }

                // The disposition prompt comes before the status check and before the unplan
                // confirmation.
                if (!MaterialDispositionLöschen(fa))
                    return;

                // Only Terminiert, Ausgesteuert and Abgeschlossen orders can be unplanned. Any
                // other status throws, and the catch below shows the message.
                if (fa.Status != FertigungsauftragStatus.Terminiert &&
                    fa.Status != FertigungsauftragStatus.Ausgesteuert &&
                    fa.Status != FertigungsauftragStatus.Abgeschlossen)
                {
                    throw new ApplicationException(Sprachtools.Translate("{0} hat den Status {1}.\r\nNur Aufträge mit dem Status 'Terminiert', 'Ausgesteuert' und 'Abgeschlossen' können ausgeplant werden.", fa.VolleNummer, fa.Status.Bezeichnung));
                }

                if (MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Fertigungsauftrag {0} wird ausgeplant. Fortfahren?", fa.VolleNummer),
                                        Sprachtools.Translate("Ausplanen"),
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return;
                }

                User.Current.Datenbankverbindung.BeginTransaction();

                fa.QueryEditmode();


                FertigungsauftragStatus neuerFertigungsauftragStatus;

                //Statuswechsel, falls terminiert
                if (fa.Status == FertigungsauftragStatus.Terminiert)
                {
                    neuerFertigungsauftragStatus = FertigungsauftragStatus.Erstellt;
                }
                else
                {
                    neuerFertigungsauftragStatus = fa.Status;
                }

                //Eintrag ins DB-Log
                ArrayList undo = RessourcenBelegungLöschenUndoRedo.GetUndoRedo(
                                                                                                        Ressourcenbelegung.LoadRessourcenbelegungen(fa.ID),
                                                                                                        fa.Status,
                                                                                                        neuerFertigungsauftragStatus,
                                                                                                        true);
                undo.AddRange(TerminierterArbeitsgangUndoRedo.GetUndoRedo(TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(fa.ID)));


                UndoRedoLog.Log(undo, fa.ID);
                

                Ausplaner.Ausplanen(true, fa);

                balkenObjekt = null;

                User.Current.Datenbankverbindung.Commit();

                LadenStarten();
            }
            catch (FileNotFoundException exc)
            {
                MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}", exc.Message));

                User.Current.Datenbankverbindung.Rollback();
            }
            catch (Exception exc)
            {
                User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Beim Ausplanen ist ein Fehler aufgetreten! {0}", exc.Message),
                    Sprachtools.Translate("Ausplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (fa != null && !fa.InEditFormGeladen)
                {
                    fa.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// startet Fenster dem der User das Datum entnimmt und 
        /// löscht ggf. die Materialdisposition mit Sicherheitsabfrage,
        /// danach wird der Auftrag zum gewählten Datum umgeplant
        /// </summary>
        private void miVerschieben_Click(object sender, EventArgs e)
        {
            // Reads the booking from the database to get its order ID, so the order is found even
            // when the bar's cached order ID is out of date.
            Ressourcenbelegung rb = new Ressourcenbelegung(
                balkenObjekt.RessourcenBelegungsID);

            Fertigungsauftrag fa = null;

            try
            {
                // Unlike the other menu actions, only the order being planned is reused here; the
                // board's current order is loaded again by ID.
                if (plantafel != null &&
                    plantafel.EinplanAuftrag != null &&
                    rb.FeAuID == plantafel.EinplanAuftrag.ID)
                {
                    fa = plantafel.EinplanAuftrag;
                }
                else
                {
                    fa = new Fertigungsauftrag(rb.FeAuID);
                }

                fa.QueryEditmode();

                if (!MaterialDispositionLöschen(fa))
                    return;

                using (EinplanungDialog ed =
                    new EinplanungDialog(fa.WunschStart, fa.WunschFertig, false, false, false))
                {
                    // Marks the owner as unfocused while the modal dialog is open. The finally
                    // block resets it on every path.
                    ParentWindowFocused = false;
                    if (ed.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow) != DialogResult.OK)
                        return;

                    if (ed.Datum == null)
                    {
                        ZephirEvents.Notification(
                            Sprachtools.Translate("Bitte geben Sie ein Datum für die Terminierung an."));
                        return;
                    }

                    //Alle RessBel zusammentragen
                    ArrayList ressBel = new ArrayList();

                    // Collects every visible bar of the order, not just the one clicked, so
                    // Umplaner can move them all.
                    foreach (BalkenObjekt bo in balkenObjekte)
                    {
                        if (bo.AuftragID == fa.ID)
                            ressBel.Add(bo);
                    }

                    Umplaner.Umplanen(fa, ressBel, anzeigeStart, zeitachsenModus, ed.Datum.Date, ed.Typ, ed.MatTyp);
                }

            }
            catch (Exception exc)
            {
                User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Beim Verschieben ist ein Fehler aufgetreten! {0}", exc.Message),
                    Sprachtools.Translate("Umplanen"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
            finally
            {
                ParentWindowFocused = true;
                if (fa != null && !fa.InEditFormGeladen)
                {
                    fa.LeaveEditmode();
                }
            }

            LadenStarten();
        }

        /// <summary>
        /// startet Fenster dem der User das Datum entnimmt
        /// und verschiebt anschließend die Ressourcenbelegung
        /// </summary>
        private void miArbeitsgangVerschieben_Click(object sender, EventArgs e)
        {
            Ressourcenbelegung rb = new Ressourcenbelegung(
                balkenObjekt.RessourcenBelegungsID);

            using (ZeitverschiebungDialog zVerschieben = new ZeitverschiebungDialog(rb.DateVon))
            {
                try
                {
                    ParentWindowFocused = false;
                    if (zVerschieben.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
                    {
                        RessourcenBelegungVerschieben(rb, zVerschieben.Datum, null, true, false);
                    }
                }
                finally
                {
                    ParentWindowFocused = true;
                }
            }
        }

        /// <summary>
        /// Ressourcenbelegung wird verschoben; der CollisionDetector sucht nach kollidierenden
        /// Ressourcenbelegungen und stellt deren Beseitigung sicher.
        /// </summary>
        internal bool RessourcenBelegungVerschieben(Ressourcenbelegung rb, DateTime start, TechPosRessourcenBelegungZuordnung zuordnung, bool reload, bool throwException)
        {
            try
            {
                CollisionDetector cd = new CollisionDetector(rb,
                                                                                        start,
                                                                                        plantafel,
                                                                                        zuordnung);

                ProgressDialog3 pd = new ProgressDialog3();

                pd.Text = Sprachtools.Translate("Umplanung berechnen!");
                pd.ShowCancelButton = false;
                pd.Show(this);

                // The second argument is the opposite of throwException, so callers that handle
                // errors themselves get the detector's other mode.
                if (!cd.StartCollisionDetection(pd, !throwException))
                {
                    // A detection that returns false without throwing is turned into an exception
                    // only for callers that asked for exceptions.
                    if (throwException)
                        throw new ApplicationException(Sprachtools.Translate("Bei der Umplanung ist ein Fehler aufgetreten!"));

                    return false;
                }
            }
            catch (Exception ex)
            {
                if (throwException)
                    throw ex;

                MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Umplanung abgebrochen! {0}", ex.Message),
                    Sprachtools.Translate("Umplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Reload happens only after success, so a failed move keeps the board as it was drawn.
            if (reload)
                LadenStarten();

            return true;
        }

        /// <summary>
        /// startet das Zeitübersicht - Fenster
        /// </summary>
        private void miZeitübersicht_Click(object sender, EventArgs e)
        {
            Fertigungsauftrag fa;

            if (plantafel != null &&
                plantafel.Fertigungsauftrag != null &&
                balkenObjekt.AuftragID == plantafel.Fertigungsauftrag.ID)
            {
                fa = plantafel.Fertigungsauftrag;
            }
            else if (plantafel != null &&
                plantafel.EinplanAuftrag != null &&
                balkenObjekt.AuftragID == plantafel.EinplanAuftrag.ID)
            {
                fa = plantafel.EinplanAuftrag;
            }
            else
            {
                fa = new Fertigungsauftrag(balkenObjekt.AuftragID);
            }

            using (ZeitübersichtDialog zDialog = new ZeitübersichtDialog(fa))
                zDialog.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow);
        }

        /// <summary>
        /// Timer zur Vermeidung häufiger Tooltip-Aktualisierung bei Mausbewegung
        /// </summary>
        private void moveTimer_Tick(object sender, EventArgs e)
        {
            if (!showtooltips)
                return;

            if (activeControl == panelDraw)
                SetToolTipPanelDraw();
            else if (activeControl == panelRessourcen)
                SetToolTipPanelRessourcen();
        }

        /// <summary>
        /// Tooltip des Arbeitsganges bzw. der Abwesenheit unter der Mausposition
        /// </summary>
        private void SetToolTipPanelDraw()
        {
            Point mausposition = this.Mausposition;

            moveTimer.Enabled = false;

            Point mausposition2 = new Point(
                mausposition.X + offsetX,
                mausposition.Y + offsetY);

            // Snaps the board Y to the top of its 20-pixel row. Example: Y 47 gives pos 40 and
            // offset 7, which is only in the bar zone; Y 54 gives offset 14, which is in both
            // zones.
            int pos = (int) (mausposition2.Y/20)*20;
            //BalkenObjektTooltip
            bool cbBalkenObjektTooltip = (mausposition2.Y - pos >= 2) && !((mausposition2.Y - pos) > 16);
            //AbwesenheitObjektTooltip
            bool cbAbwesenheitObjektTooltip = (mausposition2.Y - pos >= 13) && !((mausposition2.Y - pos) > 19);
            string tooltiptext = "";

            if (cbBalkenObjektTooltip)
            {
                for (int i = balkenObjekte.Count - 1; i >= 0; i--)
                {
                    BalkenObjekt balObj = balkenObjekte[i];

                    // The bar must belong to the row under the cursor and be hit. The search runs
                    // from the end and stops at the first hit, so only the top bar's text is
                    // shown.
                    if (pos == balObj.YRessourcenObjekt &&
                        balObj.HitTest(mausposition2))
                    {
                        tooltiptext += tooltiptext == "" ? balObj.ToolTipText : "\r\n----------------------------\r\n\r\n" + balObj.ToolTipText;

                        break;
                    }
                }
            }

            // Absences are only checked when no bar text was found. Future absences stop at the
            // first hit, while every past absence that is hit is added, each separated by a dashed
            // line.
            if (tooltiptext == "" && cbAbwesenheitObjektTooltip)
            {
                if (loadAbwesenheitenZukunft)
                {
                    for (int i = abwesenheitZukunftObjekte.Count - 1; i >= 0; i--)
                    {
                        BalkenObjekt abwesenheit = (BalkenObjekt) abwesenheitZukunftObjekte[i];

                        if (pos == abwesenheit.YRessourcenObjekt &&
                            abwesenheit.HitTest(mausposition2))
                        {
                            tooltiptext += tooltiptext == "" ? abwesenheit.ToolTipText : "\r\n----------------------------\r\n\r\n" + abwesenheit.ToolTipText;

                            break;
                        }
                    }
                }

                if (loadAbwesenheitenVergangenheit)
                {
                    for (int i = abwesenheitVergangenheitObjekte.Count - 1; i >= 0; i--)
                    {
                        BalkenObjekt abwesenheit = (BalkenObjekt) abwesenheitVergangenheitObjekte[i];

                        if (pos == abwesenheit.YRessourcenObjekt &&
                            abwesenheit.HitTest(mausposition2))
                        {
                            tooltiptext += tooltiptext == "" ? abwesenheit.ToolTipText : "\r\n----------------------------\r\n\r\n" + abwesenheit.ToolTipText;
                        }
                    }
                }

                if (tooltiptext != "")
                {
                    toolTip.SetToolTip(this.panelDraw, tooltiptext);
                    toolTip.ShowAlways = true;

                }
            }

            //Kein TooltipText -> kein Tooltip zuweisen
            if (tooltiptext == "")
            {
                toolTip.SetToolTip(this.panelDraw, null);
            }
            else
            {
                toolTip.SetToolTip(this.panelDraw, tooltiptext);
                toolTip.ShowAlways = true;
            }
            // Repaints the whole control after each tooltip update.
            this.Refresh();
        }

        /// <summary>
        /// Tooltip für panelRessourcen
        /// </summary>
        private void SetToolTipPanelRessourcen()
        {
            Point mausposition = this.Mausposition;
            Point mausposition2 = new Point(
                mausposition.X + panelRessourcen.Bounds.X,
                mausposition.Y + offsetY);

            string tooltiptext = string.Empty;

            foreach (RessourcenObjekt ro in RessourcenObjekte)
            {
                if (ro.HitTest(mausposition2))
                {
                    tooltiptext += ro.ToolTipText;
                    break;
                }
            }


            if (tooltiptext == "")
            {
                toolTip.SetToolTip(this.panelRessourcen, null);
            }
            else
            {
                toolTip.SetToolTip(this.panelRessourcen, tooltiptext);
                toolTip.ShowAlways = true;
            }
            this.Refresh();
        }

        /// <summary>
        /// startet den Timer für die Tooltipanzeige bzw. verschiebt die gezogenen Balkenobjekte
        /// </summary>
        private void panelsMouseMove(object sender, MouseEventArgs e)
        {
            activeControl = sender;

            if (!isDragMode)
            {
                moveTimer.Enabled = false;

                Mausposition.X = e.X;
                Mausposition.Y = e.Y;

                moveTimer.Start();
            }
            else if (sender == this.panelDraw)
            {
                wurdeVerschoben = true;

                //Wird über den Rand des Zeichenbereichs hinaus gezogen, wird horizontal weitergescrollt.
                if (e.X <= 0)
                {
                    // Scrolls left only when the new offset stays at or above the scrollbar's
                    // Minimum, so the offset never goes below it.
                    if (offsetX - 30 >= hScrollBar.Minimum)
                    {
                        offsetX -= 30;
                        hScrollBar.Value = offsetX;
                    }
                }
                else if (e.X >= panelDraw.Width)
                {
                    // Moving right is not range-checked beforehand. A value past the scrollbar's
                    // range throws there, and that exception is ignored.
                    try
                    {
                        offsetX += 30;
                        hScrollBar.Value = offsetX;
                    }
                    catch (Exception)
                    {
                    }
                }

                foreach (BalkenObjekt bo in balkenObjekte)
                {
                    if (bo.IsDragging())
                    {
                        // The scroll offset is added after any scrolling above, so the dragged bar
                        // stays under the mouse while the view moves.
                        bo.Drag(new Point(e.X + offsetX, e.Y + offsetY));
                    }
                }
                Refresh();
            }
        }

        /// <summary>
        /// Wechselt die Reihenfolge der übereinanderliegenden Balkenobjekte an der angeklickten Stelle
        /// </summary>
        /// <param name="p"></param>
        private void SwitchBalkenobjekte(Point p)
        {
            int index = -1;
            BalkenObjekt tempObjekt = null;
            ArrayList objekthilfsliste = new ArrayList();

            // Only X gets the scroll offset; the Y passed in is used as given.
            p = new Point(p.X + this.offsetX, p.Y);

            for (int i = balkenObjekte.Count - 1; i >= 0; i--)
            {
                BalkenObjekt selectObjekt = balkenObjekte[i];

                if (selectObjekt.HitTest(p))
                {
                    if (tempObjekt == null)
                    {
                        index = i;
                        tempObjekt = selectObjekt;
                        // The first hit is the highest index. Removing it first does not shift the
                        // lower indices still to be visited, so each later hit can be swapped in
                        // place.
                        balkenObjekte.RemoveAt(i);
                        objekthilfsliste.Add(selectObjekt);
                    }
                    else
                    {
                        BalkenObjekt hilfsObjekt = selectObjekt;

                        balkenObjekte.RemoveAt(i);
                        balkenObjekte.Insert(i, tempObjekt);
                        tempObjekt = hilfsObjekt;

                        objekthilfsliste.Add(selectObjekt);
                    }
                }
            }

            if (tempObjekt != null)
            {
                // The bar still held, the lowest one, goes into the gap left by the first hit.
                // This works because every swap in between removed and inserted one bar, so the
                // list length is back where it was.
                balkenObjekte.Insert(index, tempObjekt);
            }

            // balkenObjekt is set to the first hit and then through the later hits from last to
            // second. With two or more hits it ends as the second hit found; with one hit it is
            // that bar.
            if (objekthilfsliste.Count > 0)
            {
                BalkenObjekt bOh = (BalkenObjekt) objekthilfsliste[0];
                balkenObjekt = bOh;
            }

            for (int i = objekthilfsliste.Count - 1; i >= 1; i--)
            {
                BalkenObjekt bOh = (BalkenObjekt) objekthilfsliste[i];
                balkenObjekt = bOh;
            }
        }

        /// <summary>
        /// Beendet das Ziehen der Balkenobjekte und plant die verschobenen Belegungen um
        /// </summary>
        private void panelDraw_MouseUp(object sender, MouseEventArgs e)
        {
            bool noDragging = true;
            int vergleichswert = 0;
            Fertigungsauftrag fa = null;

            if (!isDragMode)
            {
                SwitchBalkenobjekte(new Point(e.X, e.Y));
                this.Refresh();
                return;
            }
            #region wurdeVerschoben=false
            // A left click without movement ends the drags that BeginDrag started, so no bar is
            // left dragging before the stack is rotated.
            if (!wurdeVerschoben)
            {
                foreach (BalkenObjekt bo in balkenObjekte)
                {
                    if (bo.IsDragging())
                    {
                        bo.EndDrag();
                    }
                }
                SwitchBalkenobjekte(new Point(e.X, e.Y));
                this.Refresh();
                return;
            }
            #endregion
            #region wurdeVerschoben=true
            bool cbAllgemeinverschiebung = false;
            bool cbIndividuelleVerschiebung = false;
            ArrayList objektverschieber = null;
            if (this.aufträgeKomplettVerschieben)
                objektverschieber = new ArrayList();

            try
            {
                // The planning database cache is on for the whole drop and is switched off in the
                // finally block on every path.
                Einplaner.DBCache(true);

                foreach (BalkenObjekt bo in balkenObjekte)
                {
                    // EndDrag runs only for dragging bars; its result decides whether the bar
                    // counts as dropped.
                    if (bo.IsDragging() && bo.EndDrag())
                    {
                        noDragging = false;
                        cbAllgemeinverschiebung = true;
                        bool testcollisiondedectionXtra = true;

                        // The order is resolved and checked again whenever the order ID differs
                        // from the previous dropped bar. Bars of one order that are not next to
                        // each other in the list are therefore checked more than once.
                        if (vergleichswert != bo.AuftragID)
                        {
                            vergleichswert = bo.AuftragID;

                            if (plantafel != null &&
                                plantafel.EinplanAuftrag != null &&
                                vergleichswert == plantafel.EinplanAuftrag.ID)
                            {
                                fa = plantafel.EinplanAuftrag;
                            }
                            else
                            {
                                fa = new Fertigungsauftrag(vergleichswert);
                            }

                            fa.QueryEditmode();

                            // The first bar of each newly met order passes false to collision
                            // detection; later bars of the same order pass true.
                            testcollisiondedectionXtra = false;

                            // A declined disposition deletion ends the drop at once. The finally
                            // block still resets the drag and, because a bar was already dropped,
                            // reloads the board, which puts the bars back.
                            if (!MaterialDispositionLöschen(fa))
                            {
                                Refresh();
                                return;
                            }
                        }

                        if (this.aufträgeKomplettVerschieben)
                            objektverschieber.Add(bo);
                        else if (!cbIndividuelleVerschiebung)
                        {
                            // The bar's new left edge is turned back into a date with the current
                            // axis mode and display start.
                            DateTime start = Umplaner.KoordinatenInDatumUmrechnen(bo.BoundingRectangle.Left,
                                                                                  zeitachsenModus,
                                                                                  anzeigeStart);

                            CollisionDetector cd = new CollisionDetector(new Ressourcenbelegung(bo.RessourcenBelegungsID),
                                                                                            start,
                                                                                            plantafel,
                                                                                            null);
                            ProgressDialog3 pd = new ProgressDialog3();
                            pd.Text = Sprachtools.Translate("Umplanung berechnen!");
                            pd.ShowCancelButton = false;
                            pd.Show(this);

                            cd.StartCollisionDetection(pd, testcollisiondedectionXtra);
                            cbIndividuelleVerschiebung = true;
                        }
                    }
                }

                //Wenn komplett verschoben werden soll, wird der gesamte Auftrag umgeplant
                if (aufträgeKomplettVerschieben && cbAllgemeinverschiebung && objektverschieber.Count > 0)
                {
                    try
                    {
                        Umplaner.Umplanen(fa, objektverschieber, anzeigeStart, zeitachsenModus, default(DateTime), Planungstyp.vorwärts, Materialplanungstyp.aus);
                    }
                    finally
                    {
                        if (fa != null && !fa.InEditFormGeladen)
                        {
                            fa.LeaveEditmode();
                        }
                    }
                }

            }
            catch (FileNotFoundException exc)
            {
                MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}", exc.Message));
            }
            catch (Exception exc)
            {
                MessageBox.Show(
                    this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    exc.Message, 
                    Sprachtools.Translate("Umplanung abgebrochen"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
            finally
            {
                if (fa != null && !fa.InEditFormGeladen)
                {
                    fa.LeaveEditmode();
                }

                Einplaner.DBCache(false);

                // The drag state is reset here, even after errors, so the next mouse move is a
                // hover again.
                wurdeVerschoben = false;
                isDragMode = false;
                if (cbAllgemeinverschiebung)
                {
                    LadenStarten();
                }
                // When no bar reported a drop, the click is treated like a simple click and
                // rotates the stack at the point.
                if (noDragging)
                {
                    SwitchBalkenobjekte(new Point(e.X, e.Y));
                }
            }
            #endregion
        }

        /// <summary>
        /// erlöscht den Pfeil zum aufgefundenen Arbeitsgang
        /// </summary>
        private void timerPfeil_Tick(object sender, EventArgs e)
        {
            pfeilObjekt = null;
            timerPfeil.Enabled = false;
            Refresh();
        }

        /// <summary>
        /// Schalter für die Sortierung der Ressourcen innerhalb der Werkbereiche
        /// </summary>
        private void miSortieren_Click(object sender, EventArgs e)
        {
            if (sender == this.miSortierenNummer)
            {
                this.sortierModus = PlanGroundRessourcenSortiermodus.Nummer;
            }
            else if (sender == this.miSortierenBezeichnung)
            {
                this.sortierModus = PlanGroundRessourcenSortiermodus.Bezeichnung;
            }
            else if (sender == this.miSortierenPools)
            {
                this.sortierModus = PlanGroundRessourcenSortiermodus.Maschinenpools;
            }

            LadenStarten();
            showtooltips = true;
        }

        /// <summary>
        /// Schalter für Anzeige- bzw. Ausblenden der Ressourcennummer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miNummerEinAus_Click(object sender, EventArgs e)
        {
            this.nummerEinblenden = !this.nummerEinblenden;
            this.miNummeEinAus.Text = this.nummerEinblenden ? Sprachtools.Translate("Nummer ausblenden") : Sprachtools.Translate("Nummer einblenden");
            LadenStarten();
        }

        #region Für den planner
        /// <summary>
        /// sucht ein Balkenobjekt anhand Auftragsid
        /// </summary>
        /// <param name="auftragID"></param>
        public BalkenObjekt GotoFA(int auftragID)
        {
            foreach (BalkenObjekt bo in balkenObjekte)
            {
                if (bo.AuftragID == auftragID)
                {
                    offsetX = bo.BoundingRectangle.Left - 50;
                    offsetY = bo.BoundingRectangle.Top - 50;
                    pfeilObjekt = new PfeilObjekt(bo.BoundingRectangle.Location);

                    if (offsetX < 0)
                        offsetX = 0;

                    if (offsetY < 0)
                        offsetY = 0;

                    // Setting Value to an offset larger than the scrollbar's Maximum throws, so a
                    // bar near the far edge depends on the scrollbar range set in the base class.
                    hScrollBar.Value = offsetX;
                    vScrollBar.Value = offsetY;

                    timerPfeil.Enabled = true;

                    Refresh();
                    return bo;
                }
            }

            return null;
        }

        /// <summary>
        /// sucht ein Balkenobjekt anhand Ressourcenbelegungsid
        /// </summary>
        public BalkenObjekt GotoRB(int rbid)
        {
            foreach (BalkenObjekt bo in balkenObjekte)
            {
                if (bo.RessourcenBelegungsID == rbid)
                {
                    offsetX = bo.BoundingRectangle.Left - 50;
                    offsetY = bo.BoundingRectangle.Top - 50;
                    pfeilObjekt = new PfeilObjekt(bo.BoundingRectangle.Location);

                    if (offsetX < 0)
                        offsetX = 0;

                    if (offsetY < 0)
                        offsetY = 0;

                    hScrollBar.Value = offsetX;
                    vScrollBar.Value = offsetY;

                    timerPfeil.Enabled = true;

                    Refresh();
                    return bo;
                }
            }

            return null;
        }

        /// <summary>
        /// sucht ein Balkenobjekt anhand Ressourcenbelegungsid und RessourcenHeaderID
        /// </summary>
        public BalkenObjekt GotoRessource(int rbid, int headerID)
        {
            foreach (BalkenObjekt bo in balkenObjekte)
            {
                if (bo.RessourcenBelegungsID == rbid && bo.RessourcenHeaderID == headerID)
                {
                    offsetX = bo.BoundingRectangle.Left - 50;
                    offsetY = bo.BoundingRectangle.Top - 50;
                    pfeilObjekt = new PfeilObjekt(bo.BoundingRectangle.Location);

                    if (offsetX < 0)
                        offsetX = 0;

                    if (offsetY < 0)
                        offsetY = 0;

                    hScrollBar.Value = offsetX;
                    vScrollBar.Value = offsetY;

                    // Switching the timer off and on restarts the 3000 ms count, so an arrow that
                    // is already showing stays for the full time. GotoFA and GotoRB only switch it
                    // on, which leaves a running count as it is.
                    timerPfeil.Enabled = false;
                    timerPfeil.Enabled = true;

                    Refresh();
                    return bo;
                }
            }

            return null;
        }
        
        /// <summary>
        /// wechselt direkt die Stelle des angezeigten Datums in der Plantafel
        /// </summary>
        public void GotoZeitpunkt(DateTime zielDatum)
        {
            if (zielDatum < converter.AnzeigeStart || zielDatum > converter.AnzeigeEnde)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Das eingegebene Datum liegt nicht im Anzeigezeitraum!"));
                return;
            }

            // Converts the date to pixels with the converter's own mode and start, which match the
            // bars, instead of the control's mode field.
            int val = Umplaner.DatumInKoordinatenUmrechnen(zielDatum, converter.AnzeigeModus, converter.AnzeigeStart) - 50;

            offsetX = (val < 0 ? 0 : val);

            hScrollBar.Value = offsetX;
            Refresh();

        }

        /// <summary>
        /// Setzt den Offset auf den Anfang zurück
        /// </summary>
        public void GotoStart()
        {
            offsetX = 0;
            hScrollBar.Value = 0;

            Refresh();
        }

        /// <summary>
        /// Springt an das Ende der Zeitachse
        /// </summary>
        public void GotoEnd()
        {
            if (zeitObjekte.Count > 0)
            {
                int val = ((ZeitObjekt) zeitObjekte[zeitObjekte.Count - 1]).BoundingRectangle.Right - this.panelDraw.Width;

                if (val < 0)
                {
                    GotoStart();
                }
                else
                {
                    offsetX = val;
                    hScrollBar.Value = val;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Methode zum Inkrementieren Offsets
        /// </summary>
        public void IncrementOffset()
        {
            if (zeitObjekte.Count > 0)
            {
                int val = offsetX + 80;
                if (val <= hScrollBar.Maximum)
                {
                    offsetX = val;
                    hScrollBar.Value = val;
                    Refresh();
                }
                else
                {
                    GotoEnd();
                }
            }
        }
        /// <summary>
        /// methode zum Dekrementieren des Offsets
        /// </summary>
        public void DecrementOffset()
        {
            if (zeitObjekte.Count > 0)
            {
                int val = offsetX - 80;
                if (val < 0)
                {
                    GotoStart();
                }
                else
                {
                    offsetX = val;
                    hScrollBar.Value = val;
                    Refresh();
                }
            }
        }

        #endregion

        #endregion
    }
}
