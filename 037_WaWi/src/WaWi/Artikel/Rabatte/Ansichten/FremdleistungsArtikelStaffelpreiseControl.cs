/*
 * A price-tier list control for third-party-service articles. It loads either an article's own
 * purchase tiers through Artikel, or a technology position's tiers through Laden and
 * TechnologiePositionsID. It hides the article, drawing-number and article-number columns and adds
 * three decimal columns that UpdateItem fills: quantity in PPS units, price per PPS unit and
 * minimum order value. An F5 context-menu entry copies FLArtikel's discounts onto the technology
 * position and reloads the list. IsChangedByUser combines the list's own change flag with one set
 * from outside.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WährungsModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;


namespace WaWi.Artikel.Rabatte.Ansichten
{
    public class FremdleistungsArtikelStaffelpreiseControl : RabatteControl
    {
        private System.Windows.Forms.MenuItem miAktualisieren;
        private System.Windows.Forms.MenuItem miSeparator2;
        private WaWi.Artikel.Artikelstamm.Artikel artikel;
        /// <summary>
        /// Passed to each edit dialog; it must be set before PreiseAktualisieren runs, because that
        /// method reads FLArtikel.ID.
        /// </summary>
        private WaWi.Artikel.Artikelstamm.Artikel flArtikel;
        /// <summary>
        /// Reset to false in the constructor and changed only through SetChangedByUser.
        /// </summary>
        private bool changedByUser;
        /// <summary>
        /// Read when TechnologiePositionsID loads its collection, so it has to be set before that
        /// property; Laden does it in that order.
        /// </summary>
        private bool technologiespezifisch = false;
        /// <summary>
        /// Kept even when invalid, so that PreiseAktualisieren can reuse it to copy and reload.
        /// </summary>
        private int techposID;

        private System.ComponentModel.IContainer components = null;
		private ColumnHeader chMengePPSE;
		private ColumnHeader chPreisProPPSE;
        private ColumnHeader chMinBestellwert;

		public FremdleistungsArtikelStaffelpreiseControl()
        {
            InitializeComponent();
            if (User.Current == null) return;
            this.lvStaffelpreise.HideColumn(chArtikel);
            this.lvStaffelpreise.SpaltenGeschützt[chArtikel.Index] = 1;
            this.lvStaffelpreise.HideColumn(chZeichnungsnummer);
            this.lvStaffelpreise.SpaltenGeschützt[chZeichnungsnummer.Index] = 1;
            this.lvStaffelpreise.HideColumn(chArtikelnummer);
            this.lvStaffelpreise.SpaltenGeschützt[chArtikelnummer.Index] = 1;
            // The refresh entry and a separator are inserted at positions 0 and 1, so they appear
            // above the inherited menu entries.
            this.miAktualisieren = new MenuItem(Sprachtools.Translate("Preise aus dem Stamm neu ziehen"), new EventHandler(miAktualisieren_Click), Shortcut.F5);
            this.miSeparator2 = new MenuItem();
            this.miSeparator2.Text = "-";
            this.lvStaffelpreise.ContextMenu.MenuItems.Add(0, this.miAktualisieren);
            this.lvStaffelpreise.ContextMenu.MenuItems.Add(1, this.miSeparator2);
            // The base column types are fetched, the three added columns are marked Decimal, and
            // the whole array is then set back on the list.
            WindowsControlLibrary.ZephirColumnTypes[] types = this.GetZephirColumnTypes();
            types[chMengePPSE.Index] = ZephirColumnTypes.Decimal;
            types[chPreisProPPSE.Index] = ZephirColumnTypes.Decimal;
            types[chMinBestellwert.Index] = ZephirColumnTypes.Decimal;
            this.lvStaffelpreise.SetColumnTypes(types);
			// Festpreise becomes the default filter, which GetRabattDialog later hands to each
			// dialog.
			this.AnzeigeFilter = AnzeigeFilter.Festpreise;
            this.changedByUser = false;
            chPreisPro.Text = Sprachtools.Translate("Preis pro");
            this.FaktorLagerZuPPSermitteln = true;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WaWi.Artikel.Artikelstamm.Artikel Artikel
        {
            get { return artikel; }
            set
            {
                artikel = value;
                // Artikel and TechnologiePositionsID both overwrite Rabatte, so whichever is
                // assigned last decides what the list shows.
                if (value != null)
                    Rabatte = RabattCollection.EinkaufArtikelStaffelpreise(artikel);
                else
                    Rabatte = null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WaWi.Artikel.Artikelstamm.Artikel FLArtikel 
        {
            get { return flArtikel; }
            set { flArtikel = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TechnologiePositionsID
        {
            get { return techposID; }
            set
            {
                techposID = value;
                // Valid IDs load that position's tiers using the technologiespezifisch flag; other
                // IDs clear Rabatte, but the ID itself is still stored.
                if( DatensatzToolkit.IsValidID(value))
                    Rabatte = RabattCollection.TechnologiePositionStaffelpreise( techposID, technologiespezifisch);
                else
                    Rabatte = null;
            }
        }

        protected override RabattDialogBase GetRabattDialog(Rabatt rabatt)
        {
            return new FremdleistungsArtikelStaffelpreiseDialog(rabatt, AnzeigeFilter, this.flArtikel);
        }

        public bool IsChangedByUser()
        {
            return this.lvStaffelpreise.IsChangedByUser() || this.changedByUser;
        }

        public void Laden( int techposID, bool technospezifisch)
        {
            this.technologiespezifisch = technospezifisch;
            this.TechnologiePositionsID = techposID;
        }

        /// <summary>
        /// Copies FLArtikel's discounts onto the stored position, passing true, then reassigns the
        /// same ID so the collection is fetched again with the copied entries.
        /// </summary>
        public void PreiseAktualisieren()
        {
            RabattCollection.ArtikelRabatteZuTechnologiePositionsRabattenKopieren( FLArtikel.ID, this.techposID, true);
            this.TechnologiePositionsID = this.techposID;
        }

        public void SetChangedByUser( bool changed)
        {
            this.changedByUser = changed;
        }

        /// <summary>
        /// After the base fills the row, the extra columns are computed from the Rabatt in lvi.Tag
        /// and the unit cache in the price-per subitem's Tag. The PPS values are written only when
        /// both exist and the quantity Tag holds a decimal.
        /// </summary>
        protected override void UpdateItem(System.Windows.Forms.ListViewItem lvi)
        {
            base.UpdateItem(lvi);
            MengeEinheitDbCache mEH = lvi.SubItems[chPreisProVK.Index].Tag as MengeEinheitDbCache;
            Rabatt rabatt = lvi.Tag as Rabatt;
            if (rabatt != null && mEH != null && lvi.SubItems[chMenge.Index].Tag != null && lvi.SubItems[chMenge.Index].Tag is decimal)
            {
                // Example: quantity 10 with faktorZuVKE 2 and faktorVKEzuPPS 5 gives 100 PPS
                // units. With Preisliste[0] at 50 and MengeProPreis at 1, the price is 50 / (1 * 2
                // * 5) = 5 per PPS unit.
                decimal mengen_PPS = (decimal)(lvi.SubItems[chMenge.Index].Tag) * mEH.faktorZuVKE * mEH.faktorVKEzuPPS;
                decimal preis = rabatt.Preisliste[0] / (rabatt.MengeProPreis * mEH.faktorZuVKE * mEH.faktorVKEzuPPS);
                // A price in another currency is divided by that currency's FremdwährungsKurs;
                // WährungID 0 or the client's own currency leaves it unchanged. The result is then
                // formatted with the client's WährungID.
                if (rabatt.WährungID != 0 && rabatt.WährungID != User.Current.Mandant.WährungID)
                    preis = preis / Währung.GetByIDnullSafe(rabatt.WährungID).FremdwährungsKurs;
                // The decimal places come from MengenAngabenNKS_PPS, so a setting of 3 yields the
                // format "n3".
                lvi.SubItems[chMengePPSE.Index].Text = mengen_PPS.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
                lvi.SubItems[chPreisProPPSE.Index].Text = Rabatt.WertFormat(preis, rabatt.RabattTyp, User.Current.Mandant.WährungID, rabatt.NKSVerkauf, rabatt.NKSEinkauf);
            }
            // The minimum order value is shown for every row that has a Rabatt, whether or not a
            // unit cache exists, followed by the WKZ of the Rabatt's own currency.
            if (rabatt != null)
            {
                lvi.SubItems[chMinBestellwert.Index].Text = Format.NKSMinAnzeige(rabatt.MindestBestellwert) + Währung.GetByID(rabatt.WährungID).WKZ;
            }
        }

        public override void ContextMenu_Popup(object sender, EventArgs e)
        {
            base.ContextMenu_Popup(sender, e);
        }

        /// <summary>
        /// Handler for the refresh menu entry and its F5 shortcut.
        /// </summary>
        private void miAktualisieren_Click(object sender, EventArgs e)
        {
            this.PreiseAktualisieren();
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			this.chMengePPSE = new System.Windows.Forms.ColumnHeader();
			this.chPreisProPPSE = new System.Windows.Forms.ColumnHeader();
			this.chMinBestellwert = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvStaffelpreise
			// 
			this.lvStaffelpreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMengePPSE,
            this.chPreisProPPSE,
			this.chMinBestellwert});
			this.lvStaffelpreise.Size = new System.Drawing.Size(856, 184);
			// 
			// chBemerkungen
			// 
			this.chBemerkungen.DisplayIndex = 8;
			// 
			// chDateVon
			// 
			this.chDateVon.DisplayIndex = 9;
			// 
			// chHersteller
			// 
			this.chHersteller.DisplayIndex = 17;
			// 
			// chKunde
			// 
			this.chKunde.DisplayIndex = 16;
			// 
			// chLieferant
			// 
			this.chLieferant.DisplayIndex = 12;
			// 
			// chLieferzeit
			// 
			this.chLieferzeit.DisplayIndex = 10;
			// 
			// chPreisQuelle
			// 
			this.chPreisQuelle.DisplayIndex = 13;
			// 
			// chProjekt
			// 
			this.chProjekt.DisplayIndex = 19;
			// 
			// chQuellBelegTyp
			// 
			this.chQuellBelegTyp.DisplayIndex = 15;
			// 
			// chMengePPSE
			// 
			this.chMengePPSE.DisplayIndex = 14;
			this.chMengePPSE.Text = "Menge in PPS-Einh.";
			this.chMengePPSE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengePPSE.Width = 120;
			// 
			// chPreisProPPSE
			// 
			this.chPreisProPPSE.DisplayIndex = 18;
			this.chPreisProPPSE.Text = "Preis pro PPS-Einh.";
			this.chPreisProPPSE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPreisProPPSE.Width = 120;
            // 
			// chMinBestellwert
			// 
            this.chMinBestellwert.Text = "Mindestbestellwert";
            this.chMinBestellwert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMinBestellwert.Width = 80;
			// 
			// FremdleistungsArtikelStaffelpreiseControl
			// 
			this.Name = "FremdleistungsArtikelStaffelpreiseControl";
			this.Size = new System.Drawing.Size(856, 184);
			this.ResumeLayout(false);

		}
        #endregion
    }
}
