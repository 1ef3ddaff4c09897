/*
 * Fills a technology tree list view from either a collection of assembly positions or a list of
 * own-work assemblies, clearing the view first, numbering the shown rows 10, 20, 30 and so on, and
 * sorting by the position column. The assembly overload skips entries whose StammtechnologieID is
 * a key of the hide dictionary and rewrites PosNum on the kept entries so that it keeps rising.
 * The setup object is loaded on first use and then cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Arbeitsgänge;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Planung.Technologien.Controls
{
    [DesignerCategory("Form")]
    public class EditableTechnologieTreeView : TechnologieTreeView
    {
        #region Fields
        private TechPosBaugruppenCollection bgColl;
        private IContainer components;
        private ZephirEinrichtung aktEinrichtung;
        #endregion

        #region Properties

        /// <summary>
        /// Calls GetEinrichtung on first access and caches the result in aktEinrichtung; if that
        /// call returns null, the next access calls it again.
        /// </summary>
        private ZephirEinrichtung Einrichtung
        {
            get
            {
                if (this.aktEinrichtung != null)
                    return this.aktEinrichtung;
                return this.aktEinrichtung = ZephirEinrichtung.GetEinrichtung();
            }
        }


        #endregion

        public EditableTechnologieTreeView()
        {
            this.InitializeComponent();
            // NeuItemActivated is switched on only when no user is logged in; with a current user
            // the constructor returns early and leaves it unchanged.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
                return;
            this.NeuItemActivated = true;
        }

        public void Refresh(PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.TechPosBaugruppenCollection baugruppenListe, System.Collections.Generic.Dictionary<int, PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition> ausblenden)
        {
            this.bgColl = baugruppenListe;
            this.Empty();
            int num1 = 0;
            // num2 holds the PosNum of the last entry kept, and -1 means none has been kept yet;
            // num1 is the shown position number.
            int num2 = -1;
            if (this.bgColl != null && this.bgColl.Count > 0)
            {
                foreach (BaugruppenPosition baugruppenPosition in this.bgColl)
                {
                    if (ausblenden == null || ausblenden.Count <= 0 || !ausblenden.ContainsKey(baugruppenPosition.StammtechnologieID))
                    {
                        // A PosNum that is not above the previous one is raised to previous plus
                        // one, and the change is written into the passed objects. For example,
                        // PosNums 5, 5, 3 become 5, 6, 7: 5 is stored, 5<=5 gives 6, then 3<=6
                        // gives 7.
                        if (num2 > -1 && baugruppenPosition.PosNum <= num2)
                        {
                            ++num2;
                            baugruppenPosition.PosNum = num2;
                        }
                        else
                            num2 = baugruppenPosition.PosNum;
                        // The shown number counts kept rows only and ignores PosNum, so hidden
                        // entries leave no gaps: three kept rows show 10, 20, 30.
                        num1 += 10;
                        TechnologieTreeListViewItem lvi = this.PositionAnfügen(baugruppenPosition);
                        lvi.PositionsString = num1.ToString();
                        lvi.SubItems[this.chPosition.Index].Text = num1.ToString();
                        this.Items.Add(lvi);
                    }
                }
            }
            // Runs even when nothing was added, for example when the collection is null or empty.
            this.SortBy(this.chPosition.Index, true);
        }

        /// <summary>
        /// The list must not be null, because the foreach has no null check; rows are numbered 10,
        /// 20, 30 with no filtering or PosNum changes.
        /// </summary>
        public void Refresh(System.Collections.Generic.List<EigenleistungBaugruppe> eigenLeistungBaugruppen)
        {
            this.Empty();
            int num = 0;
            foreach (EigenleistungBaugruppe eigenleistungBaugruppe in eigenLeistungBaugruppen)
            {
                num += 10;
                TechnologieTreeListViewItem lvi = this.PositionAnfügen(eigenleistungBaugruppe);
                lvi.PositionsString = num.ToString();
                lvi.SubItems[this.chPosition.Index].Text = num.ToString();
                this.Items.Add(lvi);
            }
            this.SortBy(this.chPosition.Index, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
