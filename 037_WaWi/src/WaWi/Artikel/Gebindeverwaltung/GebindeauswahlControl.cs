/*
 * Wraps a GebindeauswahlListView that fills a panel and offers it as one user control for choosing
 * container objects and their article objects. Nearly all public methods and properties pass
 * straight through to the list view, so all selection and quantity state lives there. Three list
 * view events are passed on to subscribers. ItemChecked keeps the list view as sender and forwards
 * its arguments. Quantity and selection changes are raised again with this control as sender and
 * null arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Artikel.Gebindeverwaltung
{
    /// <summary>
    ///   Klasse für das GebindeauswahlControl
    /// </summary>
    public class GebindeauswahlControl : System.Windows.Forms.UserControl 
    {
        private Artikelstamm.Artikel aktArtikel;
        private IContainer components;
        private Panel plListview;
        private GebindeauswahlListView lvGebindeAuswahl;
        
        /// <summary>
        /// Raised with this control as sender and null arguments each time the list view reports
        /// MengeGeändert.
        /// </summary>
        public event EventHandler MengeInListviewGeändert;
        /// <summary>
        /// Passes on the list view's ItemChecked unchanged, so handlers see the list view, not this
        /// control, as sender.
        /// </summary>
        public event EventHandler<ItemCheckedEventArgs> ItemChecked;
        public event EventHandler GebindeObjektAuswahlGeändert;

        #region Konstruktoren

        /// <summary>
        ///   Klasse für das GebindeauswahlControl
        /// </summary>
        public GebindeauswahlControl()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            // These subscriptions must follow InitializeComponent, because lvGebindeAuswahl is
            // null until that method creates it.
            lvGebindeAuswahl.GebindeObjektAuswahlGeändert += lvGebindeAuswahl_GebindeObjektAuswahlGeändert;
            lvGebindeAuswahl.MengeGeändert += lvGebindeAuswahl_MengeGeändert;
        }

        #endregion

        #region Allgemeine Funktionen

        public void Init(IArtikelPosition artpos, IArtikelPosition gebindepos, GebindeModus modus, bool selectable)
        {
            // The call is dropped only when both positions are null; if just one of them is null
            // it is still handed to the list view.
            if ((artpos == null) && (gebindepos == null))
            {
                return;
            }

            lvGebindeAuswahl.Init(artpos, gebindepos, modus, selectable);
        }

        public void InitAlleGebindeobjekte()
        {
            lvGebindeAuswahl.InitAlleGebindeobjekte();
        }

        public void InitGebindeobjekte(List<Gebindeträger> collection)
        {
            this.lvGebindeAuswahl.InitGebindeobjekte(collection);
        }

        public void FillListView()
        {
            this.lvGebindeAuswahl.FillListView();
        }

        /// <summary>
        /// Repaints the list view by processing pending paint messages with Update and then
        /// invalidating and redrawing with Refresh; the list's items are not touched here.
        /// </summary>
        public void Clear()
        {
            this.lvGebindeAuswahl.Update();
            this.lvGebindeAuswahl.Refresh();
        }

        /// <summary>
        /// Lädt alle ArtikelObjekte die mit der ID des gebindeobjektes übereinstimmen 
        /// und setzt sie als Children zum entsprechenden ListViewItem hinzu
        /// </summary>
        /// <param name="gebindeobjekt"></param>
        public void LadeArtikelObjekteFürGebindeObjekt(IPositionsEinzelObjekt gebindeobjekt)
        {
            this.lvGebindeAuswahl.InsertArtikelObjekteFürGebindeObjekt(gebindeobjekt);
        }

        public void InsertBewegungsMengeObjekt()
        {
            this.LVGebindeauswahl.InsertBewegungsMengeObjekt();
        }

        public void InsertGebindeObjekt(IPositionsEinzelObjekt gebindeobjekt)
        {
            this.LVGebindeauswahl.InsertGebindeObjekt(gebindeobjekt, false);
        }

        /// <summary>
        /// Despite sharing the name InsertGebindeObjekt, this overload adds an article object under
        /// the given article position via InsertArtikelObjekt, passing false as the single-argument
        /// overload does.
        /// </summary>
        public void InsertGebindeObjekt(IArtikelPosition artikelposition, IPositionsEinzelObjekt artikelobjekt)
        {
            this.LVGebindeauswahl.InsertArtikelObjekt(artikelposition, artikelobjekt, false);
        }

        public void RemoveBewegungsMengeObjekt()
        {
            this.LVGebindeauswahl.RemoveBewegungsMengeObjekt();
        }

        public void MarkiereGebindeObjekte(decimal menge)
        {
            this.LVGebindeauswahl.MarkiereGebindeObjekte(menge);
        }

        /// <summary>
        ///   wenn in der LV das Häkchen geändert wird
        /// </summary>
        /// <param name = "sender"></param>
        /// <param name = "e"></param>
        private void CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///   Wird ausgelöst wenn ein Häkchen verändert wird.
        ///   ruft den Event ItemChecked im Hauptfenster auf, der auf Änderungen reagiert
        /// </summary>
        /// <param name = "sender"></param>
        /// <param name = "e"></param>
        private void lvGebindeauswahl_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // The null check avoids a NullReferenceException when no handler is subscribed.
            if (this.ItemChecked != null)
            {
                this.ItemChecked(sender, e);
            }
        }

        private void lvGebindeAuswahl_MengeGeändert(object sender, EventArgs e)
        {
            if (this.MengeInListviewGeändert != null)
            {
                // Handlers receive null instead of EventArgs.Empty, so they must not dereference
                // e.
                this.MengeInListviewGeändert(this, null);
            }
        }

        void lvGebindeAuswahl_GebindeObjektAuswahlGeändert(object sender, EventArgs e)
        {
            if (this.GebindeObjektAuswahlGeändert != null)
            {
                this.GebindeObjektAuswahlGeändert(this, null);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the inner list view itself, so callers can also reach members that this control
        /// does not wrap.
        /// </summary>
        public GebindeauswahlListView LVGebindeauswahl
        {
            get { return lvGebindeAuswahl; }
        }

        /// <summary>
        ///   gibt ein ausgewähltes Artikelobjekt zurück, falls ein ArtikelObjekt ausgewählt ist
        ///   falls nur ein Gebindeobjekt ausgewählt wird, wird null zurückgegeben
        /// </summary>
        public IPositionsEinzelObjekt AusgewähltesEinzelObjekt
        {
            get
            {
                // Only the first selected item is considered; any further selected rows are
                // ignored.
                if (lvGebindeAuswahl.SelectedItems.Count == 0)
                {
                    return null;
                }

                ListViewItem lvi = lvGebindeAuswahl.SelectedItems[0];
                // A row whose Tag is not a BewegungsMengeObjekt yields null instead of failing on
                // the cast below.
                if ((lvi.Tag == null) || (!(lvi.Tag is BewegungsMengeObjekt)))
                {
                    return null;
                }

                return ((BewegungsMengeObjekt) lvi.Tag).PositionEinzelObjekt;
            }
        }

        /// <summary>
        /// gibt ein ausgewählten BewegungsmengeObjekt zurück, egal ob Artikel oder Gebindeobjekt
        /// </summary>
        internal BewegungsMengeObjekt AusgewähltesBewegungsMengeObjekt
        {
            get
            {
                if (lvGebindeAuswahl.SelectedItems.Count == 0)
                {
                    return null;
                }

                ListViewItem lvi = lvGebindeAuswahl.SelectedItems[0];
                if ((lvi.Tag == null) || (!(lvi.Tag is BewegungsMengeObjekt)))
                {
                    return null;
                }

                // Uses the same first-item and tag-type checks as AusgewähltesEinzelObjekt, but
                // returns the tag itself instead of its PositionEinzelObjekt.
                return (BewegungsMengeObjekt)lvi.Tag;
            }
        }

        /// <summary>
        /// Read-only; the quantity is computed by the list view, not by this control.
        /// </summary>
        public decimal ÜbertragungsMenge
        {
            get
            {
                return this.LVGebindeauswahl.ÜbertragungsMenge;
            }
        }

        public decimal MaxÜbertragungsMenge
        {
            get
            {
                return this.LVGebindeauswahl.MaxÜbertragungsMenge;
            }
        }

        internal List<BewegungsMengeObjekt> AusgewählteBewegungsMengeObjekte
        {
            get
            {
                return lvGebindeAuswahl.AusgewählteBewegungsMengeObjekte;
            }
        }

        public bool NummernObjekteAngehakt
        {
            get
            {
                return lvGebindeAuswahl.NummernObjekteAngehakt;
            }
        }

        #endregion

        #region Vom Komponenten-Designer generierter Code

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, where disposing is true,
            // and only if it was ever created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel and list view both fill their parent at the control's own 689 by 187 size, so the
        /// list always covers the whole control. SuspendLayout and ResumeLayout hold back layout
        /// until all properties are set. ItemChecked is wired here, while the other two list view
        /// events are wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.plListview = new System.Windows.Forms.Panel();
            this.lvGebindeAuswahl = new GebindeauswahlListView();
            this.plListview.SuspendLayout();
            this.SuspendLayout();
            // 
            // plListview
            // 
            this.plListview.Controls.Add(this.lvGebindeAuswahl);
            this.plListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plListview.Location = new System.Drawing.Point(0, 0);
            this.plListview.Name = "plListview";
            this.plListview.Size = new System.Drawing.Size(689, 187);
            this.plListview.TabIndex = 9;
            // 
            // lvGebindeAuswahl
            // 
            this.lvGebindeAuswahl.AllowColumnReorder = true;
            this.lvGebindeAuswahl.BackColor = System.Drawing.SystemColors.Window;
            this.lvGebindeAuswahl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvGebindeAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGebindeAuswahl.FullRowSelect = true;
            this.lvGebindeAuswahl.GridLines = true;
            this.lvGebindeAuswahl.HideSelection = false;
            this.lvGebindeAuswahl.ItemActivateAktion = ItemActivateAktion.Bearbeiten;
            this.lvGebindeAuswahl.Location = new System.Drawing.Point(0, 0);
            this.lvGebindeAuswahl.Name = "lvGebindeAuswahl";
            this.lvGebindeAuswahl.Protected = false;
            this.lvGebindeAuswahl.Size = new System.Drawing.Size(689, 187);
            this.lvGebindeAuswahl.TabIndex = 9;
            this.lvGebindeAuswahl.UseCompatibleStateImageBehavior = false;
            this.lvGebindeAuswahl.View = System.Windows.Forms.View.Details;
            this.lvGebindeAuswahl.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvGebindeauswahl_ItemChecked);
            // 
            // GebindeauswahlControl
            // 
            this.Controls.Add(this.plListview);
            this.Name = "GebindeauswahlControl";
            this.Size = new System.Drawing.Size(689, 187);
            this.plListview.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
