/*
 * Shows the Gebinde rows of one article: a top panel holds a hidden archive checkbox and a button
 * that opens GebindedefinitionenDialog, and a GebindeAnzeigeListView fills the rest. Init() builds
 * the list's columns and must run before Init(Artikel), which stores the article, rereads the
 * decimal format and loads the rows. Toggling the checkbox reloads the list, and the list's
 * ItemChecked events are passed on to this control's subscribers.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Gebindeverwaltung
{
    using Artikel = WaWi.Artikel.Artikelstamm.Artikel;

    public partial class GebindeAnzeigeControl : UserControl
    {
        #region Felder

        Artikel artikel;
        string format;
        
        #endregion Felder

        #region Events

        public event EventHandler<ItemCheckedEventArgs> ItemChecked;

        #endregion Events

        #region Konstruktor

        /// <summary>
        /// Without a current user, InitializeComponent is skipped and lvGebinde stays null, so
        /// every later call that touches the list would throw.
        /// </summary>
        public GebindeAnzeigeControl()
        {
            if (User.Current == null) return;
            InitializeComponent();
            InitAnzeigeNKS();
        }

        #endregion Konstruktor

        #region Properties

        public Artikel Artikel
        {
            get { return artikel; }
            set { artikel = value; }
        }

        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        #endregion Properties

        #region Methoden

        public void Init()
        {
            // Shrinks the top panel to end just below the checkbox: 3 + 18 + 2 = 23 pixels instead
            // of the designed 82.
            plAnzeige.Height = cbArchiv.Location.Y + cbArchiv.Height + 2;
            this.lvGebinde.Init();
        }

        private void InitAnzeigeNKS()
        {
            // A setting of 2 gives "n2", a standard .NET numeric format with two decimals.
            Format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();
        }

        private void SetAnzeigeNKS(string format)
        {
            Format = format;
        }

        public void Init(Artikel artikel)
        {
            this.artikel = artikel;
            plAnzeige.Height = cbArchiv.Location.Y + cbArchiv.Height + 2;
            InitAnzeigeNKS();
            // This uses the list's Menge column, so Init() must already have created the columns.
            this.lvGebinde.Init(artikel);
            this.lvGebinde.FillListView();
        }

        private void buGebindedefinitionen_Click(object sender, EventArgs e)
        {
            using (GebindedefinitionenDialog dlg = new GebindedefinitionenDialog(this.artikel, false))
            {
                dlg.ShowDialog(this);
            }
        }

        #endregion Methoden

        private void CheckedChanged(object sender, EventArgs e)
        {
            lvGebinde.Archiv = cbArchiv.Checked;
            lvGebinde.FillListView();
        }

        private void lvGebinde_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Forwards the list view as sender, not this control.
            if (ItemChecked != null) ItemChecked(sender, e);
        }
    }
}
