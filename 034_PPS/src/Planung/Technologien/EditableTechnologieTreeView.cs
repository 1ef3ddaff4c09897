using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Listview mit Techpositionen, die so eingestellt werden kann, dass die Items editiert werden können
    /// </summary>
    [DesignerCategory("Form")]
    public class EditableTechnologieTreeView : TechnologieTreeView
    {
        #region Felder
        /// <summary>
        /// Designer-Komponenten
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Baugruppenposition, die der Baum anzeigen soll
        /// </summary>
        private TechPosBaugruppenCollection bgColl;
        #endregion

        #region Methoden
        /// <summary>
        /// löscht alle alten Komponenten
        /// </summary>
        /// <param name="disposing">true falls Komponente gelöscht werden soll</param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed-dispose path releases the designer container, and only if it was
            // ever created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung;
        /// <summary>
        /// Fetched on first access and then reused for the lifetime of the control.
        /// </summary>
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung Einrichtung
        {
            get
            {
                if (aktEinrichtung != null)
                {
                    return aktEinrichtung;
                }
                return aktEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
            }
        }

        #endregion
        /// <summary>
        /// Konstruktor
        /// </summary>
        public EditableTechnologieTreeView()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            if (!this.DesignMode)
            {
                return;
            }
            // Diese Eigenschaft muss für den DesignTime true sein, ansonsten werden die IsXXXXXActivated nicht ausgewertet.
            this.NeuItemActivated = true;
        }

        /// <summary>
        /// Trägt Baugruppenteile und Nebenprodukte oder Grundstoffe in einen Baum ein
        /// </summary>
        /// <param name="baugruppenListe"></param>
        /// <param name="ausblenden">Stammtechnoloien, die nicht in der Liste angezeigt werden.</param>
        public void Refresh(TechPosBaugruppenCollection baugruppenListe, System.Collections.Hashtable ausblenden)
        {
            // The collection is kept, and the PosNum values of its shown items are rewritten
            // below.
            this.bgColl = baugruppenListe;
            this.Empty();
            int sum = 0;
            int fpp = -1;
            if (bgColl != null && bgColl.Count > 0)
            {
                foreach (BaugruppenPosition bg in bgColl)
                {
                    // A null or empty table hides nothing.
                    if (ausblenden == null ||
                        !(ausblenden.Count > 0 && ausblenden.ContainsKey(bg.StammtechnologieID)))
                    {
                        // Keeps PosNum strictly rising over the shown items. An item not above the
                        // previous one becomes previous + 1, so 3, 3, 2 turns into 3, 4, 5. Hidden
                        // items are neither counted nor changed.
                        if (fpp > -1 && bg.PosNum <= fpp)
                        {
                            fpp = fpp + 1;
                            bg.PosNum = fpp;
                        }
                        else
                        {
                            fpp = bg.PosNum;
                        }
                        // The displayed position does not depend on PosNum: the n-th shown item
                        // gets n × 10, giving 10, 20, 30.
                        sum = sum + 10;
                    TechnologieTreeListViewItem tlvi = null;
                     
                     tlvi = PositionAnfügen(bg);
                        tlvi.PositionsString = sum.ToString();
                        tlvi.SubItems[this.chPosition.Index].Text = sum.ToString();
                        base.Items.Add(tlvi);
                     }
                }
            }
            this.SortBy(this.chPosition.Index, true);
        }

        /// <summary>
        /// Trägt Eigenleistungsbaugruppen-Postionen in einen Baum ein
        /// </summary>
        /// <param name="eigenLeistungBaugruppen"></param>
        public void Refresh(System.Collections.ArrayList eigenLeistungBaugruppen)
        {
            this.Empty();
            int sum = 0;
            // A null list throws here, and every element must be an EigenleistungBaugruppe or the
            // cast fails.
            foreach (PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe bg in eigenLeistungBaugruppen)
            {
                // Same numbering as the other overload: 10, 20, 30 in list order.
                sum = sum + 10;
                TechnologieTreeListViewItem tlvi = null;

                tlvi = PositionAnfügen(bg);
                tlvi.PositionsString = sum.ToString();
                tlvi.SubItems[this.chPosition.Index].Text = sum.ToString();
                base.Items.Add(tlvi);

            }
            this.SortBy(this.chPosition.Index, true);
        }
        #endregion
    }
}
