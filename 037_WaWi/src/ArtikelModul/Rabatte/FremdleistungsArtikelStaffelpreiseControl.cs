/*
 * Lists fixed scale prices in the ListView inherited from RabatteControl. It adds columns for
 * quantity and price converted to PPS units, plus a column for the minimum order value. Setting
 * Artikel or TechnologiePositionsID reloads Rabatte from the matching RabattCollection query, and
 * whichever is set last decides the list. FLArtikel is only stored and passed to the edit dialog.
 * UpdateItem fills the extra cells after the base class fills the row, using conversion factors
 * found as a MengeEinheitDbCache in the Tag of the VK price cell.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WährungsModul;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// Zeigt Staffelpreise eines Artikels f黵 die Bestellung an.
	/// </summary>
	public class FremdleistungsArtikelStaffelpreiseControl : RabatteControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chMengePPSE;
		private System.Windows.Forms.ColumnHeader chPreisProPPSE;
		private System.Windows.Forms.ColumnHeader chMinBestellwert;
		private Artikel artikel;
		private Artikel flArtikel;
		private int techposID;
		/// <summary>
		/// This flag is set from outside through SetChangedByUser. IsChangedByUser ORs it with the
		/// list view's own change flag.
		/// </summary>
		private bool changedByUser = false;

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode f黵 die Designerunterst黷zung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge狑dert werden.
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
			this.chLieferant.DisplayIndex=12;
			// 
			// chLieferzeit
			// 
			this.chLieferzeit.DisplayIndex=10;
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

		public FremdleistungsArtikelStaffelpreiseControl()
		{
			// Dieser Aufruf ist f黵 den Komponenten-Designer erforderlich.
			InitializeComponent();
			
			// The article columns are removed before the column types are built, so the Index
			// values read below refer to the reduced column list.
			lvStaffelpreise.Columns.Remove(this.chArtikel);
			lvStaffelpreise.Columns.Remove(this.chZeichnungsnummer);
			lvStaffelpreise.Columns.Remove(this.chArtikelnummer);

			ZephirColumnTypes[] columnTypes = GetZephirColumnTypes();
			columnTypes[this.chMengePPSE.Index] = ZephirColumnTypes.Double;
			columnTypes[this.chPreisProPPSE.Index] = ZephirColumnTypes.Double;
			columnTypes[this.chMinBestellwert.Index] = ZephirColumnTypes.Double;
			(this.lvStaffelpreise as ZephirListView).SetColumnTypes(columnTypes);

			this.AnzeigeFilter = AnzeigeFilter.Festpreise;

			// Event wird simuliert, immer auf false setzen, so kann der Wert auch richtig übergeben werden
			// es wurde immer der Wert des vorherigen mit übergeben, obwohl der false war
			changedByUser = false;

			// Die EK-Rabatte müssen in jedes Feld den Preis pro Einheit vom Artikel mitgeben
			this.chPreisPro.Text = Sprachtools.Translate("Preis pro");
			this.FaktorVKzuPPSermitteln = true;
		}

		public bool IsChangedByUser()
		{
			return this.lvStaffelpreise.IsChangedByUser() || changedByUser;
		}

		public void SetChangedByUser(bool changed)
		{
			changedByUser = changed;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Artikel Artikel
		{
			get
			{
				return (this.artikel);
			}
			set
			{
				this.artikel = value;

				// A null article clears the list instead of querying.
				if (value != null)
				{
					this.Rabatte = RabattCollection.EinkaufArtikelStaffelpreise(this.artikel);
				}
				else
				{
					this.Rabatte = null;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Artikel FLArtikel
		{
			get
			{
				return (this.flArtikel);
			}
			set
			{
				this.flArtikel = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int TechnologiePositionsID
		{
			get
			{
				return (this.techposID);
			}
			set
			{
				this.techposID = value;

				// An ID that DatensatzToolkit.IsValidID rejects clears the list instead of loading
				// technology position prices.
				if (DatensatzToolkit.IsValidID(value))
					this.Rabatte = RabattCollection.TechnologiePositionStaffelpreise(this.techposID);
				else
					this.Rabatte = null;
			}
		}

		protected override RabattDialogBase GetRabattDialog(Rabatt rabatt)
		{
			return new FremdleistungsArtikelStaffelpreiseDialog(rabatt, this.AnzeigeFilter, this.flArtikel);
		}

		protected override void UpdateItem(ListViewItem lvi)
		{
			base.UpdateItem (lvi);

			MengeEinheitDbCache items = lvi.SubItems[this.chPreisProVK.Index].Tag as MengeEinheitDbCache;
			Rabatt rabatt = lvi.Tag as Rabatt;

			// The PPS cells are written only when the row has a Rabatt and a conversion cache, and
			// the quantity cell's Tag holds a decimal. Otherwise they are not touched here.
			if (rabatt != null && items != null && lvi.SubItems[this.chMenge.Index].Tag != null && lvi.SubItems[this.chMenge.Index].Tag is decimal)
			{
				decimal menge = (decimal)lvi.SubItems[this.chMenge.Index].Tag;
				// Example: quantity 10, faktorZuVKE 2 and faktorVKEzuPPS 0.5 give 10 × 2 × 0.5 =
				// 10 PPS units.
				decimal menge2 = menge * items.faktorZuVKE * items.faktorVKEzuPPS;

				decimal preisPro = rabatt.PreisPro * items.faktorZuVKE * items.faktorVKEzuPPS;
				// A zero product would make the division below fail, so it becomes 1 and the first
				// list price is shown unscaled. Example: PreisPro 100 with the factors above stays
				// 100, and a first list price of 250 gives 2.5 per PPS unit.
				if (preisPro == 0)
					preisPro = 1;

				decimal preis2 = rabatt.Preisliste[0] / preisPro;
				// A price in a foreign currency is divided by that currency's Kurs. Currency 0 and
				// the Mandant's own currency are left as they are, and the result is formatted in
				// the Mandant's currency.
				if (rabatt.Währung != 0 && rabatt.Währung != User.Current.Mandant.WährungID)
				{
					preis2 /= Währung.GetByIDnullSafe(rabatt.Währung).Kurs;
				}

				lvi.SubItems[chMengePPSE.Index].Text = menge2.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				lvi.SubItems[this.chPreisProPPSE.Index].Text = Rabatt.WertFormat(preis2, rabatt.RabattTyp, User.Current.Mandant.WährungID);
			}

			if (rabatt != null)
			{
				// This runs for every row with a Rabatt, whether or not the PPS check above
				// passed, and appends the currency code of the discount's own currency.
				lvi.SubItems[this.chMinBestellwert.Index].Text = Format.NKSMinAnzeige(rabatt.MindestBestellwert) + Währung.GetByID(rabatt.Währung).WKZ;
			}
		}
	}
}
