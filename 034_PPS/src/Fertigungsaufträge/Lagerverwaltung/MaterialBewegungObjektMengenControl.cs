/*
 * Wraps a MaterialBewegungObjektMengenListView in a docked panel and exposes it as a user control
 * for material movements on a production order position. Init validates the order, position,
 * article, material slip and material assignment, stores the mode and context, then hands the same
 * arguments to the list view. The selected individual objects, the quantity, the pending movements
 * and the checked flag are all read straight from the list view, so they reflect its current
 * state. Quantity changes and item checks in the list view are re-raised as this control's own
 * events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using DatabaseLibrary.Base;

using WindowsControlLibrary.BaseControls.ListViewControl;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    public class MaterialBewegungObjektMengenControl : UserControl
    {
        #region EVENTS
        public event System.EventHandler MengeInListviewGeändert;
        public event System.EventHandler<ItemCheckedEventArgs> ItemChecked;

        #endregion



        #region PUBLIC PROPERTIES

        public EditableListView LVMaterialEntnahmeMengen
        {
            get { return this.lvMaterialEntnahmeMengen; }
        }
        public bool LeereLEOanzeigen = true;
        public WertEinheit EntnahmeRückgabeMenge
        {
            get { return this.lvMaterialEntnahmeMengen.EntnahmeRückgabeMenge; }
        }
        public List<LagerEinzelobjekt> AusgewählteEinzelobjekte
        {
            get { return lvMaterialEntnahmeMengen.AusgewählteEinzelobjekte; }
        }
        public List<EntnahmeEinlagerungZuo> DurchzuführendeMaterialbewegungen
        {
            get { return lvMaterialEntnahmeMengen.DurchzuführendeMaterialbewegungen; }
        }
        public bool NummernObjekteAngehakt
        {
            get { return lvMaterialEntnahmeMengen.NummernObjekteAngehakt; }
        }
        #endregion

        #region MEMBERVARIABLEN
        private Artikel aktArtikel;
        private Fertigungsauftrag aktAuftrag;
        private FertigungsauftragPosition aktFertigungsauftragposition;
        private MaterialEntnahmeObjektModus verwendung;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel plListview;
        private MaterialBewegungObjektMengenListView lvMaterialEntnahmeMengen;
        #endregion


        #region KONSTRUKTOR
        public MaterialBewegungObjektMengenControl()
        {
            InitializeComponent();
        }

        #endregion

        #region ÖFFENTLICHE METHODEN

        public void Init(MaterialEntnahmeObjektModus modus, Fertigungsauftrag auftrag, FertigungsauftragPosition fap, Artikel artikel, Materialentnahmeschein materialschein, MatZuordnungBase matpos)
        {
            // Without a current user, Init returns before any validation and leaves the fields and
            // the list view uninitialised, without throwing.
            if (User.Current == null)
            {
                return;
            }
            // Each of the five context arguments must be non-null. The first null found throws,
            // and nothing has been stored at that point.
            if (auftrag == null)
            {
                throw new ZephirIllegalOperationException("Initialisierung Materialbewegungscontrol: Kein gültiger Auftrag wurde übergeben.");
            }
            if (fap == null)
            {
                throw new ZephirIllegalOperationException("Initialisierung Materialbewegungscontrol: Keine gültige Auftragsposition wurde übergeben.");
            }
            if (artikel == null)
            {
                throw new ZephirIllegalOperationException("Initialisierung Materialbewegungscontrol: Kein gültiger Artikel wurde übergeben.");
            }
            if (materialschein == null)
            {
                throw new ZephirIllegalOperationException("Initialisierung Materialbewegungscontrol: Kein gültiger Materialschein wurde übergeben.");
            }
            if (matpos == null)
            {
                throw new ZephirIllegalOperationException("Initialisierung Materialbewegungscontrol: Keine gültige Materialposition wurde übergeben.");
            }
            verwendung = modus;
            this.aktArtikel = artikel;
            this.aktAuftrag = auftrag;
            aktFertigungsauftragposition = fap;
            // The handler is attached before the list view's Init, so quantity changes raised
            // during that initialisation already reach MengeInListviewGeändert.
            lvMaterialEntnahmeMengen.MengeGeändert += lvMaterialEntnahmeMengen_MengeGeändert;
            this.lvMaterialEntnahmeMengen.Init(modus, auftrag, fap, artikel, materialschein, matpos);

        }

        /// <summary>
        /// Passes the lagerplatzID straight to the list view. This control holds no storage state
        /// of its own.
        /// </summary>
        public void Aktualisieren(int lagerplatzID)
        {
            lvMaterialEntnahmeMengen.Aktualisieren(lagerplatzID);
        }

        /// <summary>
        /// Sets Protected on the list view. No member here sets it back to false.
        /// </summary>
        public void ProtectListView()
        {
            this.lvMaterialEntnahmeMengen.Protected = true;
        }

        /// <summary>
        /// In Materialrückgabe mode the list is left as it is. In every other mode the list view is
        /// refilled.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            if (verwendung == MaterialEntnahmeObjektModus.Materialrückgabe)
            {
                return;
            }
            lvMaterialEntnahmeMengen.FillListView();
        }


        #endregion

        #region EREIGNISROUTINEN

        private void lvMaterialEntnahmeMengen_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (ItemChecked != null)
            {
                // The list view's sender and event args are passed on unchanged.
                ItemChecked(sender, e);
            }
        }

        private void lvMaterialEntnahmeMengen_MengeGeändert(object sender, EventArgs e)
        {
            if (MengeInListviewGeändert != null)
            {
                // Unlike ItemChecked, this event is raised with the control as sender and null
                // event args, so handlers must not read e.
                MengeInListviewGeändert(this, null);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list view fills the panel, and the panel fills the control, so the list resizes with
        /// its host. Only ItemChecked is wired here. MengeGeändert is wired in Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.plListview = new System.Windows.Forms.Panel();
            this.lvMaterialEntnahmeMengen = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialBewegungObjektMengenListView();
            plListview.SuspendLayout();
            this.SuspendLayout();
            // 
            // plListview
            // 
            this.plListview.Controls.Add(this.lvMaterialEntnahmeMengen);
            this.plListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plListview.Location = new System.Drawing.Point(0, 0);
            this.plListview.Name = "plListview";
            this.plListview.Size = new System.Drawing.Size(689, 187);
            this.plListview.TabIndex = 9;
            // 
            // lvMaterialEntnahmeMengen
            // 
            this.lvMaterialEntnahmeMengen.AllowColumnReorder = true;
            this.lvMaterialEntnahmeMengen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterialEntnahmeMengen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMaterialEntnahmeMengen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterialEntnahmeMengen.FullRowSelect = true;
            this.lvMaterialEntnahmeMengen.GridLines = true;
            this.lvMaterialEntnahmeMengen.HideSelection = false;
            this.lvMaterialEntnahmeMengen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Change;
            this.lvMaterialEntnahmeMengen.LeereLeoAnzeigen = false;
            this.lvMaterialEntnahmeMengen.Location = new System.Drawing.Point(0, 0);
            this.lvMaterialEntnahmeMengen.Name = "lvMaterialEntnahmeMengen";
            this.lvMaterialEntnahmeMengen.Protected = false;
            this.lvMaterialEntnahmeMengen.Size = new System.Drawing.Size(689, 187);
            this.lvMaterialEntnahmeMengen.TabIndex = 9;
            this.lvMaterialEntnahmeMengen.UseCompatibleStateImageBehavior = false;
            this.lvMaterialEntnahmeMengen.View = System.Windows.Forms.View.Details;
            this.lvMaterialEntnahmeMengen.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvMaterialEntnahmeMengen_ItemChecked);
            // 
            // MaterialBewegungObjektMengenControl
            // 
            this.Controls.Add(this.plListview);
            this.Name = "MaterialBewegungObjektMengenControl";
            this.Size = new System.Drawing.Size(689, 187);
            plListview.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
