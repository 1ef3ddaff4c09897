/*
 * Shows an article's earlier purchase prices and the purchase values of its stock lots, one list
 * per tab, and lets the user pick a new purchase price from statistics computed over them. The
 * constructor fills both lists through Laden, then attaches the tendency text handler, then runs
 * Updaten. Selection changes and tab switches rerun Updaten, which recomputes mean, weighted mean,
 * minimum and maximum for the visible list only. Buttons copy one of those figures into the manual
 * price box, which the caller reads through NeuerEkp. On closing with OK, the tendency price and
 * its date are written back to the article.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using LagerModul;
using WindowsControlLibrary;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
public class LetzteEKPForm : WindowsControlLibrary.Base.ZephirDialog
	{
		#region private Variablen
		private User user;
		private ZephirEinrichtung zephirEinrichtung = ZephirEinrichtung.GetEinrichtung();
		private Artikel artikel;
		private DB_Connection dbConn;
		/// <summary>
		/// True while Laden assigns control values, so tbTendenz_TextChanged does not stamp the
		/// tendency date during setup.
		/// </summary>
		private bool loading;
		private WährungsModul.Währung währung;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateTendenz;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbTendenz;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAuswahl;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMin;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMax;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
		private System.Windows.Forms.TabPage tabPageLetzteEinkaufspreise;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvLagerPreise;
		private System.Windows.Forms.ColumnHeader chEinlagerungsdatum;
		private System.Windows.Forms.ColumnHeader chLagerMenge;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvEKPreise;
		private System.Windows.Forms.ColumnHeader chLieferant;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chEkp;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.TabPage tabPageLagerEKP;
		private System.Windows.Forms.ColumnHeader chLagerEKP;
		private System.Windows.Forms.Button buMaxÜbernehmen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEkpManuell;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblWährung;
		private System.Windows.Forms.Button buMinÜbernehmen;
		private System.Windows.Forms.Button buAuswahlÜbernehmen;
		private System.Windows.Forms.Button buPreistendenzÜbernehmen;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private System.Windows.Forms.Button buDurchschnittÜbernehmen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbDurchschnitt;
		private System.Windows.Forms.Button buDurchschnittAbsolutÜbernehmen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbDurchschnittAbsolut;
		private System.Windows.Forms.Button buAuswahlAbsolutÜbernehmen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAuswahlAbsolut;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ColumnHeader chGesamtpreis;
		private System.Windows.Forms.ColumnHeader chLagerGesamtpreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private System.Windows.Forms.ColumnHeader chEKMenge;
		private System.Windows.Forms.ColumnHeader chEKEinheit;
		private System.Windows.Forms.ColumnHeader chEinzelpreis;
		private System.Windows.Forms.ColumnHeader chHerstellkosten;
		private System.Windows.Forms.ColumnHeader chLagereinheit;
		private System.Windows.Forms.ColumnHeader chLagerEKMenge;
		#endregion

		/// <summary>
		/// Order matters: Laden runs before the TextChanged handler is attached, so assigning the
		/// stored tendency does not overwrite its stored date. Updaten runs last, so the statistics
		/// for the first tab are filled on opening.
		/// </summary>
		public LetzteEKPForm(Artikel artikel)
		{
			InitializeComponent();
			this.artikel = artikel;

			user = User.Current;
			this.währung = user.Mandant.Währung;
			lblWährung.Text = währung.WKZ;
			dbConn = user.Datenbankverbindung;
			// One type per column, in the same order the columns are added to lvEKPreise in
			// InitializeComponent (seven entries for seven columns).
			lvEKPreise.SetColumnTypes(new ZephirColumnTypes[] {ZephirColumnTypes.String,
																  ZephirColumnTypes.Date,
																  ZephirColumnTypes.Price,
																  ZephirColumnTypes.Num,
																  ZephirColumnTypes.Price,
																  ZephirColumnTypes.String,
																  ZephirColumnTypes.Price});
			// Eight entries for the eight lvLagerPreise columns, again in their
			// InitializeComponent order.
			lvLagerPreise.SetColumnTypes(new ZephirColumnTypes[] {  ZephirColumnTypes.Date,
																	  ZephirColumnTypes.Price,
																	  ZephirColumnTypes.Num,
																	  ZephirColumnTypes.Price,
																	  ZephirColumnTypes.Price,
																	  ZephirColumnTypes.Price,
																	  ZephirColumnTypes.String,
																	  ZephirColumnTypes.Price});

			//Startwerte setzen
			Laden();
			this.tbTendenz.TextChanged += new System.EventHandler(this.tbTendenz_TextChanged);
			Updaten();
		}

		#region Protected Methoden
		/// <summary>
		/// Only an OK result copies the tendency back into the article, so cancelling leaves it
		/// unchanged. The chosen price is not stored here; the caller reads NeuerEkp.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult == DialogResult.OK)
			{

				artikel.Tendenz = tbTendenz.Value;
				artikel.DateTendenz = dateTendenz.ZephirValue;

			}
			base.OnClosing (e);
		}
		#endregion
		#region Private Methoden
		private void Laden()
		{
			loading = true;
			// Stock lots are listed further down in a second pass, and the loading flag is cleared
			// only at the end of the method.
			Artikel.EkpEintrag[] ekpEintraege = artikel.GetLetzteEKPs();
			decimal ekpv;
			foreach(Artikel.EkpEintrag e in ekpEintraege)
			{
				decimal Ekp = e.Preis;
				decimal Menge = e.Menge;
				EinkaufFaktor ef = new EinkaufFaktor(artikel);
				//EKP sollte in der Einheit vom Basisartikel angezeigt werden

				if(ef!= new EinkaufFaktor( e.EKMengeProEKP, e.FaktorEkZuVk, e.EKEinheit, e.bFaktorVkZuEk))
				{
					Ekp = Ekp/e.EKMengeProEKP/e.FaktorEkZuVk*artikel.BasisArtikel.FaktorEkZuVKZurBerechnung*artikel.BasisArtikel.EKMenge;
					Menge = Menge*e.FaktorEkZuVk/artikel.BasisArtikel.FaktorEkZuVKZurBerechnung;
				}


				ListViewItem item = new ListViewItem(new string[lvEKPreise.Columns.Count]);
				// Row total from absolute values, so negative quantities still show a positive
				// total. Example: Ekp 12 per base EKMenge 100 and Menge 250 gives 12 * 2.5 = 30.
				ekpv = Math.Abs(Ekp) * (Math.Abs(Menge)/artikel.BasisArtikel.EKMenge);
				item.SubItems[this.chDatum.Index].Text = e.Datum.ToShortDateString();
				// Price and quantity cells are later read back with decimal.Parse in the
				// statistics methods, so this formatting must stay parseable in the current
				// culture.
				item.SubItems[this.chEkp.Index].Text = Fenvito.Format.NKSMinAnzeige(Ekp);
				item.SubItems[this.chEKMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(artikel.BasisArtikel.EKMenge)+" "+artikel.BasisArtikel.EKEinheit;
				item.SubItems[this.chMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(Menge);
				item.SubItems[this.chEKEinheit.Index].Text = artikel.BasisArtikel.EKEinheit;
				item.SubItems[this.chGesamtpreis.Index].Text = Fenvito.Format.NKSMinAnzeige(ekpv);
				item.SubItems[this.chLieferant.Index].Text = e.LieferantenBez;

				// Both loops add rows with AddOptimiert and finish with ShowAddedListViewItems;
				// keep that pairing when adding rows.
				lvEKPreise.Items.AddOptimiert(item);
			}
			lvEKPreise.Items.ShowAddedListViewItems();

			SerialSuchGenerator sg = new SerialSuchGenerator(SerialSuchOrt.Lager, null, null,artikel);



			// Each search result is cast to LagerObjekt, then reloaded as a LagerEinzelobjekt by
			// its ID to get price, factor and dates.
			foreach(LagerModul.SuchergebnisObjekt so in sg.SuchergebnisObjekte)
			{
				LagerModul.LagerObjekt lo= (LagerModul.LagerObjekt)so;
				//Serialnr Benutzen nicht Lagereinkaufsdatum
				LagerEinzelobjekt leo = new LagerEinzelobjekt(lo.LagerObjektID);
				ListViewItem item = new ListViewItem(new string[lvLagerPreise.Columns.Count]);
				// Per-unit value: EKP divided by the lot's EKMenge and by its calculation factor.
				// The total uses the absolute quantity. Example: EKP 50 per EKMenge 10, factor 1,
				// Menge -3 gives 5 per unit and a total of 15.
				decimal ekp = (leo.EKP / leo.Einkauffaktor.EKMenge)/leo.Einkauffaktor.FaktorEkZuVkZurBerechnung;
				decimal EKP =  ekp * Math.Abs(leo.Menge);
				// A production date wins: its unit value goes to the production-cost column.
				// Otherwise the purchase date is used and the unit value goes to the unit-price
				// column. If neither applies, both of those cells and the date stay empty.
				if(leo.HerstellungsDatum != null)
				{
					item.SubItems[this.chEinlagerungsdatum.Index].Text = leo.HerstellungsDatum.Date.ToShortDateString();
					item.SubItems[this.chHerstellkosten.Index].Text =Fenvito.Format.NKSMinAnzeige(ekp);
				}
				else if(leo.EinkaufsDatum != null)
				{
					item.SubItems[this.chEinlagerungsdatum.Index].Text = leo.EinkaufsDatum.Date.ToShortDateString();
					item.SubItems[this.chEinzelpreis.Index].Text = Fenvito.Format.NKSMinAnzeige(ekp);
				}

				// This column holds the raw lot EKP, not the per-unit value, and it is the column
				// Updaten averages for this tab.
				item.SubItems[this.chLagerEKP.Index].Text = Fenvito.Format.NKSMinAnzeige(leo.EKP);
				item.SubItems[this.chLagerEKMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(leo.Einkauffaktor.EKMenge)+" "+leo.Einkauffaktor.EKEinheit;
				item.SubItems[this.chLagerMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(leo.Menge);
				item.SubItems[this.chLagereinheit.Index].Text = artikel.BasisArtikel.VKEinheit;
				item.SubItems[this.chLagerGesamtpreis.Index].Text = Fenvito.Format.NKSMinAnzeige(EKP);

				lvLagerPreise.Items.AddOptimiert(item);
			}
			lvLagerPreise.Items.ShowAddedListViewItems();



			// Every price box uses the configured unit-price format.
			this.tbAuswahl.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			this.tbAuswahlAbsolut.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			this.tbDurchschnitt.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			this.tbDurchschnittAbsolut.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			this.tbEkpManuell.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			this.tbMax.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			this.tbMin.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			this.tbTendenz.Format = this.zephirEinrichtung.EinzelpreiseFormat;


			this.dateTendenz.ZephirValue = this.artikel.DateTendenz;
			this.tbTendenz.Value = this.artikel.Tendenz;
			this.tbEkpManuell.Value = this.artikel.EKP;
			// zephirLabel1 and zephirLabel2 sit at the same position; Updaten shows one of them
			// depending on the tab.
			this.zephirLabel2.Visible = false;

			loading = false;
		}

		/// <summary>
		/// Diese Methode bestimmt im übergebenen Listview die Durchschnitte und setzt sie in die Textboxen "tbDurchschnitt" und "tbAuswahl".
		/// </summary>
		private void DurchschnittGleitend(ListView lv, int ekpIndex, int mIndex)
		{
			// The weighted mean is sum(|price|*|quantity|) / sum(|quantity|). Example: rows
			// 2.00×10 and 4.00×30 give (20+120)/40 = 3.50. If every quantity is 0, the sum of
			// products is 0 as well, so 0 is shown.
			if(lv.Items.Count == 0)
				return;

			decimal ekp = 0;
			decimal menge = 0;

			//Gesamtpreis und Menge über alle Items addieren
			// + Min und Max bestimmen
			decimal min = decimal.MaxValue;
			// Starting bounds are the extreme decimal values, so the first row always replaces
			// both. Minimum and maximum compare signed prices, unlike the absolute values in the
			// sums.
			decimal max = -decimal.MaxValue;
			foreach (ListViewItem item in lv.Items)
			{
				// Cells are parsed from their display text; an empty or non-numeric cell makes
				// decimal.Parse throw.
				ekp = ekp + (Math.Abs(decimal.Parse(item.SubItems[ekpIndex].Text)) * Math.Abs(decimal.Parse(item.SubItems[mIndex].Text)));
				menge = menge + Math.Abs(decimal.Parse(item.SubItems[mIndex].Text));

				if(decimal.Parse(item.SubItems[ekpIndex].Text) > max)
					max = decimal.Parse(item.SubItems[ekpIndex].Text);

				if(decimal.Parse(item.SubItems[ekpIndex].Text) < min)
					min = decimal.Parse(item.SubItems[ekpIndex].Text);
			}

			//Durchschnitt berechnen
			if(menge != 0)
				this.tbDurchschnitt.Value = ekp/menge;
			else
				this.tbDurchschnitt.Value = ekp;

			this.tbMin.Value = min;
			this.tbMax.Value = max;

			//tbAuswahl vorbelegen mit "Null"
			this.tbAuswahl.Value = 0;

			//Auswahlitems bestimmen
			if(lv.SelectedItems.Count == 0)
				return;

			// Selected rows only. tbAuswahl was already set to 0, so an empty selection shows 0.
			ekp = 0;
			menge = 0;
			foreach (ListViewItem item in lv.SelectedItems)
			{
				ekp = ekp + (Math.Abs(decimal.Parse(item.SubItems[ekpIndex].Text)) * Math.Abs(decimal.Parse(item.SubItems[mIndex].Text)));
				menge = menge + Math.Abs(decimal.Parse(item.SubItems[mIndex].Text));
			}

			if(menge != 0)
				this.tbAuswahl.Value = ekp/menge;
			else
				this.tbAuswahl.Value = ekp;
		}

		/// <summary>
		/// Plain mean of the price column: the signed sum divided by the row count. Example: 2.00,
		/// 4.00 and 6.00 give 4.00. Both divisions are guarded by count checks, so they never
		/// divide by zero. It writes tbMin and tbMax as DurchschnittGleitend does.
		/// </summary>
		private void Durchschnitt(ListView lv, int ekpIndex)
		{
			if(lv.Items.Count == 0)
				return;

			decimal ekp = 0;

			//Gesamtpreis über alle Items addieren
			// + Min und Max bestimmen
			decimal min = decimal.MaxValue;
			decimal max = -decimal.MaxValue;
			foreach (ListViewItem item in lv.Items)
			{
				ekp = ekp + decimal.Parse(item.SubItems[ekpIndex].Text);

				if(decimal.Parse(item.SubItems[ekpIndex].Text) > max)
					max = decimal.Parse(item.SubItems[ekpIndex].Text);

				if(decimal.Parse(item.SubItems[ekpIndex].Text) < min)
					min = decimal.Parse(item.SubItems[ekpIndex].Text);
			}

			//Durchschnitt berechnen
			this.tbDurchschnittAbsolut.Value = ekp/lv.Items.Count;

			this.tbMin.Value = min;
			this.tbMax.Value = max;

			//tbAuswahl vorbelegen mit "Null"
			this.tbAuswahlAbsolut.Value = 0;

			//Auswahlitems bestimmen
			if(lv.SelectedItems.Count == 0)
				return;

			ekp = 0;
			foreach (ListViewItem item in lv.SelectedItems)
			{
				ekp = ekp + decimal.Parse(item.SubItems[ekpIndex].Text);
			}

			this.tbAuswahlAbsolut.Value = ekp/lv.SelectedItems.Count;
		}

		/// <summary>
		/// A user edit of the tendency sets its date to the time returned by the database
		/// connection. Changes made while loading is true are ignored.
		/// </summary>
		private void tbTendenz_TextChanged(object sender, System.EventArgs e)
		{
			if(this.loading)
				return;

			//wenn ein neuer eingegeben wird, dann gleichzeitig das Datum aktualisieren.
			this.dateTendenz.Value = dbConn.GetDateTime();
		}
		#endregion

		/// <summary>
		/// Any selection change recomputes the statistics, including the selection averages.
		/// </summary>
		private void lvLagerPreise_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Updaten ();

		}

		private void lvEKPreise_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Updaten ();
		}


		/// <summary>
		/// Only the list on the visible tab is evaluated. Durchschnitt runs before
		/// DurchschnittGleitend, and both set the same min and max. If the selected tab is neither
		/// page, nothing is recomputed.
		/// </summary>
		private void Updaten()
		{
			if(this.tabControl.SelectedTab == tabPageLetzteEinkaufspreise)
			{
				this.Durchschnitt(this.lvEKPreise, this.chEkp.Index);
				this.DurchschnittGleitend(this.lvEKPreise, this.chEkp.Index, this.chMenge.Index);
				zephirLabel1.Visible = true;				
				zephirLabel2.Visible = false;				
			}
			if(this.tabControl.SelectedTab == tabPageLagerEKP)
			{
				this.Durchschnitt(this.lvLagerPreise, this.chLagerEKP.Index);
				this.DurchschnittGleitend(this.lvLagerPreise, this.chLagerEKP.Index, this.chLagerMenge.Index);
				zephirLabel1.Visible = false;				
				zephirLabel2.Visible = true;				
			}
		}

		/// <summary>
		/// Starts as the article's EKP (set in Laden) and changes only by typing or by the transfer
		/// buttons.
		/// </summary>
		public decimal NeuerEkp
		{
			get
			{
				return this.tbEkpManuell.Value;
			}
		}

		/// <summary>
		/// Each transfer button copies its read-only figure into the manual price box, overwriting
		/// any typed value.
		/// </summary>
		private void buAuswahlÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = this.tbAuswahl.Value;
		}

		private void buDurchschnittÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = this.tbDurchschnitt.Value;
		}

		private void buAuswahlAbsolutÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = this.tbAuswahlAbsolut.Value;
		}

		private void buDurchschnittAbsolutÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = this.tbDurchschnittAbsolut.Value;
		}

		private void buMinÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = this.tbMin.Value;
		}

		private void buMaxÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = this.tbMax.Value;
		}

		/// <summary>
		/// Switching tabs swaps the statistics to the other list.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Updaten ();
		}


        #region Vom Windows-Formular-Designer generierter Code
		/// <summary>
		/// components is disposed only when disposing is true, then the base dialog cleans up.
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

		/// <summary>
		/// The order in which columns are added here fixes the ch*.Index values used by Laden and
		/// Updaten.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LetzteEKPForm));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buDurchschnittAbsolutÜbernehmen = new System.Windows.Forms.Button();
			this.tbDurchschnittAbsolut = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.buAuswahlAbsolutÜbernehmen = new System.Windows.Forms.Button();
			this.tbAuswahlAbsolut = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.buDurchschnittÜbernehmen = new System.Windows.Forms.Button();
			this.tbDurchschnitt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbEkpManuell = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.buMaxÜbernehmen = new System.Windows.Forms.Button();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateTendenz = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbTendenz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAuswahl = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMin = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbMax = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buMinÜbernehmen = new System.Windows.Forms.Button();
			this.buAuswahlÜbernehmen = new System.Windows.Forms.Button();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lblWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buPreistendenzÜbernehmen = new System.Windows.Forms.Button();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageLetzteEinkaufspreise = new System.Windows.Forms.TabPage();
			this.lvEKPreise = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chEkp = new System.Windows.Forms.ColumnHeader();
			this.chEKMenge = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chEKEinheit = new System.Windows.Forms.ColumnHeader();
			this.chGesamtpreis = new System.Windows.Forms.ColumnHeader();
			this.tabPageLagerEKP = new System.Windows.Forms.TabPage();
			this.lvLagerPreise = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chEinlagerungsdatum = new System.Windows.Forms.ColumnHeader();
			this.chLagerEKP = new System.Windows.Forms.ColumnHeader();
			this.chLagerEKMenge = new System.Windows.Forms.ColumnHeader();
			this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
			this.chHerstellkosten = new System.Windows.Forms.ColumnHeader();
			this.chLagerMenge = new System.Windows.Forms.ColumnHeader();
			this.chLagereinheit = new System.Windows.Forms.ColumnHeader();
			this.chLagerGesamtpreis = new System.Windows.Forms.ColumnHeader();
			this.groupBox2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageLetzteEinkaufspreise.SuspendLayout();
			this.tabPageLagerEKP.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buDurchschnittAbsolutÜbernehmen);
			this.groupBox2.Controls.Add(this.tbDurchschnittAbsolut);
			this.groupBox2.Controls.Add(this.buAuswahlAbsolutÜbernehmen);
			this.groupBox2.Controls.Add(this.tbAuswahlAbsolut);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.buDurchschnittÜbernehmen);
			this.groupBox2.Controls.Add(this.tbDurchschnitt);
			this.groupBox2.Controls.Add(this.tbEkpManuell);
			this.groupBox2.Controls.Add(this.buMaxÜbernehmen);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Controls.Add(this.dateTendenz);
			this.groupBox2.Controls.Add(this.label18);
			this.groupBox2.Controls.Add(this.tbTendenz);
			this.groupBox2.Controls.Add(this.tbAuswahl);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.tbMin);
			this.groupBox2.Controls.Add(this.tbMax);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.buMinÜbernehmen);
			this.groupBox2.Controls.Add(this.buAuswahlÜbernehmen);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.lblWährung);
			this.groupBox2.Controls.Add(this.buPreistendenzÜbernehmen);
			this.groupBox2.Controls.Add(this.zephirLabel1);
			this.groupBox2.Controls.Add(this.zephirLabel2);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox2.Location = new System.Drawing.Point(0, 476);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(689, 179);
			this.groupBox2.TabIndex = 1004;
			this.groupBox2.TabStop = false;
			// 
			// buDurchschnittAbsolutÜbernehmen
			// 
			this.buDurchschnittAbsolutÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buDurchschnittAbsolutÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buDurchschnittAbsolutÜbernehmen.Image")));
			this.buDurchschnittAbsolutÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buDurchschnittAbsolutÜbernehmen.Location = new System.Drawing.Point(394, 72);
			this.buDurchschnittAbsolutÜbernehmen.Name = "buDurchschnittAbsolutÜbernehmen";
			this.buDurchschnittAbsolutÜbernehmen.Size = new System.Drawing.Size(21, 21);
			this.buDurchschnittAbsolutÜbernehmen.TabIndex = 46;
			this.toolTip.SetToolTip(this.buDurchschnittAbsolutÜbernehmen, "Übernimmt diesen Preis als neuen Einkaufspreis.");
			this.buDurchschnittAbsolutÜbernehmen.Click += new System.EventHandler(this.buDurchschnittAbsolutÜbernehmen_Click);
			// 
			// tbDurchschnittAbsolut
			// 
			this.tbDurchschnittAbsolut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbDurchschnittAbsolut.BackColor = System.Drawing.Color.Beige;
			this.tbDurchschnittAbsolut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDurchschnittAbsolut.Location = new System.Drawing.Point(306, 72);
			this.tbDurchschnittAbsolut.MaxValue = new decimal(new int[] {
																			1316134902,
																			2328,
																			0,
																			65536});
			this.tbDurchschnittAbsolut.MinValue = new decimal(new int[] {
																			1316134902,
																			2328,
																			0,
																			-2147418112});
			this.tbDurchschnittAbsolut.Name = "tbDurchschnittAbsolut";
			this.tbDurchschnittAbsolut.Protected = true;
			this.tbDurchschnittAbsolut.ReadOnly = true;
			this.tbDurchschnittAbsolut.Size = new System.Drawing.Size(88, 21);
			this.tbDurchschnittAbsolut.TabIndex = 45;
			this.tbDurchschnittAbsolut.TabStop = false;
			this.toolTip.SetToolTip(this.tbDurchschnittAbsolut, "Mittelwert unabhängig von der Menge");
			this.tbDurchschnittAbsolut.Value = new decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 131072});
			// 
			// buAuswahlAbsolutÜbernehmen
			// 
			this.buAuswahlAbsolutÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buAuswahlAbsolutÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buAuswahlAbsolutÜbernehmen.Image")));
			this.buAuswahlAbsolutÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buAuswahlAbsolutÜbernehmen.Location = new System.Drawing.Point(394, 37);
			this.buAuswahlAbsolutÜbernehmen.Name = "buAuswahlAbsolutÜbernehmen";
			this.buAuswahlAbsolutÜbernehmen.Size = new System.Drawing.Size(21, 21);
			this.buAuswahlAbsolutÜbernehmen.TabIndex = 44;
			this.toolTip.SetToolTip(this.buAuswahlAbsolutÜbernehmen, "Übernimmt diesen Preis als neuen Einkaufspreis.");
			this.buAuswahlAbsolutÜbernehmen.Click += new System.EventHandler(this.buAuswahlAbsolutÜbernehmen_Click);
			// 
			// tbAuswahlAbsolut
			// 
			this.tbAuswahlAbsolut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbAuswahlAbsolut.BackColor = System.Drawing.Color.Beige;
			this.tbAuswahlAbsolut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAuswahlAbsolut.Location = new System.Drawing.Point(306, 37);
			this.tbAuswahlAbsolut.MaxValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   65536});
			this.tbAuswahlAbsolut.MinValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   -2147418112});
			this.tbAuswahlAbsolut.Name = "tbAuswahlAbsolut";
			this.tbAuswahlAbsolut.Protected = true;
			this.tbAuswahlAbsolut.ReadOnly = true;
			this.tbAuswahlAbsolut.Size = new System.Drawing.Size(88, 21);
			this.tbAuswahlAbsolut.TabIndex = 43;
			this.tbAuswahlAbsolut.TabStop = false;
			this.toolTip.SetToolTip(this.tbAuswahlAbsolut, "Mittelwert unabhängig von der Menge");
			this.tbAuswahlAbsolut.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(303, 17);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 15);
			this.label8.TabIndex = 42;
			this.label8.Text = "EK-Preis absolut";
			this.toolTip.SetToolTip(this.label8, "Mittelwert unabhängig von der Menge");
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(173, 17);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(103, 15);
			this.label7.TabIndex = 41;
			this.label7.Text = "EK-Preis gleitend";
			this.toolTip.SetToolTip(this.label7, "Mittelwert gewichtet mit der Menge");
			// 
			// buDurchschnittÜbernehmen
			// 
			this.buDurchschnittÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buDurchschnittÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buDurchschnittÜbernehmen.Image")));
			this.buDurchschnittÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buDurchschnittÜbernehmen.Location = new System.Drawing.Point(264, 72);
			this.buDurchschnittÜbernehmen.Name = "buDurchschnittÜbernehmen";
			this.buDurchschnittÜbernehmen.Size = new System.Drawing.Size(21, 21);
			this.buDurchschnittÜbernehmen.TabIndex = 39;
			this.toolTip.SetToolTip(this.buDurchschnittÜbernehmen, "Übernimmt diesen Preis als neuen Einkaufspreis.");
			this.buDurchschnittÜbernehmen.Click += new System.EventHandler(this.buDurchschnittÜbernehmen_Click);
			// 
			// tbDurchschnitt
			// 
			this.tbDurchschnitt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbDurchschnitt.BackColor = System.Drawing.Color.Beige;
			this.tbDurchschnitt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDurchschnitt.Location = new System.Drawing.Point(176, 72);
			this.tbDurchschnitt.MaxValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 65536});
			this.tbDurchschnitt.MinValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 -2147418112});
			this.tbDurchschnitt.Name = "tbDurchschnitt";
			this.tbDurchschnitt.Protected = true;
			this.tbDurchschnitt.ReadOnly = true;
			this.tbDurchschnitt.Size = new System.Drawing.Size(88, 21);
			this.tbDurchschnitt.TabIndex = 38;
			this.tbDurchschnitt.TabStop = false;
			this.toolTip.SetToolTip(this.tbDurchschnitt, "Mittelwert gewichtet mit der Menge");
			this.tbDurchschnitt.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			// 
			// tbEkpManuell
			// 
			this.tbEkpManuell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbEkpManuell.Location = new System.Drawing.Point(550, 107);
			this.tbEkpManuell.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbEkpManuell.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.tbEkpManuell.Name = "tbEkpManuell";
			this.tbEkpManuell.Size = new System.Drawing.Size(88, 21);
			this.tbEkpManuell.TabIndex = 37;
			this.tbEkpManuell.Value = new decimal(new int[] {
															   1234567899,
															   0,
															   0,
															   131072});
			// 
			// buMaxÜbernehmen
			// 
			this.buMaxÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buMaxÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buMaxÜbernehmen.Image")));
			this.buMaxÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buMaxÜbernehmen.Location = new System.Drawing.Point(638, 72);
			this.buMaxÜbernehmen.Name = "buMaxÜbernehmen";
			this.buMaxÜbernehmen.Size = new System.Drawing.Size(21, 21);
			this.buMaxÜbernehmen.TabIndex = 36;
			this.toolTip.SetToolTip(this.buMaxÜbernehmen, "Übernimmt diesen Preis als neuen Einkaufspreis.");
			this.buMaxÜbernehmen.Click += new System.EventHandler(this.buMaxÜbernehmen_Click);
			// 
			// label16
			// 
			this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label16.Location = new System.Drawing.Point(4, 110);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(81, 18);
			this.label16.TabIndex = 27;
			this.label16.Text = "Preistendenz";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateTendenz
			// 
			this.dateTendenz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dateTendenz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateTendenz.Location = new System.Drawing.Point(198, 107);
			this.dateTendenz.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateTendenz.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateTendenz.Name = "dateTendenz";
			this.dateTendenz.Size = new System.Drawing.Size(87, 26);
			this.dateTendenz.TabIndex = 30;
			this.toolTip.SetToolTip(this.dateTendenz, "Datum wann die Tendenz zuletzt geändert wurde");
			// 
			// label18
			// 
			this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label18.Location = new System.Drawing.Point(173, 110);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(32, 18);
			this.label18.TabIndex = 29;
			this.label18.Text = "ab";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTendenz
			// 
			this.tbTendenz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbTendenz.BackColor = System.Drawing.SystemColors.Window;
			this.tbTendenz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTendenz.Location = new System.Drawing.Point(306, 107);
			this.tbTendenz.MaxValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																65536});
			this.tbTendenz.MinValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																-2147418112});
			this.tbTendenz.Name = "tbTendenz";
			this.tbTendenz.Size = new System.Drawing.Size(88, 21);
			this.tbTendenz.TabIndex = 28;
			this.toolTip.SetToolTip(this.tbTendenz, "Hinterlegen Sie hier einen zukünftigen Einkaufspreis als Information für die Prei" +
				"sentwicklungstendenz mit dem aktuellen Anfragedatum");
			this.tbTendenz.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 131072});
			// 
			// tbAuswahl
			// 
			this.tbAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbAuswahl.BackColor = System.Drawing.Color.Beige;
			this.tbAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAuswahl.Location = new System.Drawing.Point(176, 37);
			this.tbAuswahl.MaxValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																65536});
			this.tbAuswahl.MinValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																-2147418112});
			this.tbAuswahl.Name = "tbAuswahl";
			this.tbAuswahl.Protected = true;
			this.tbAuswahl.ReadOnly = true;
			this.tbAuswahl.Size = new System.Drawing.Size(88, 21);
			this.tbAuswahl.TabIndex = 19;
			this.tbAuswahl.TabStop = false;
			this.toolTip.SetToolTip(this.tbAuswahl, "Mittelwert gewichtet mit der Menge");
			this.tbAuswahl.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 131072});
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.Location = new System.Drawing.Point(439, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 17);
			this.label4.TabIndex = 6;
			this.label4.Text = "Max";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMin
			// 
			this.tbMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbMin.BackColor = System.Drawing.Color.Beige;
			this.tbMin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMin.Location = new System.Drawing.Point(550, 39);
			this.tbMin.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbMin.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbMin.Name = "tbMin";
			this.tbMin.Protected = true;
			this.tbMin.ReadOnly = true;
			this.tbMin.Size = new System.Drawing.Size(88, 21);
			this.tbMin.TabIndex = 21;
			this.tbMin.TabStop = false;
			this.tbMin.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 131072});
			// 
			// tbMax
			// 
			this.tbMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbMax.BackColor = System.Drawing.Color.Beige;
			this.tbMax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMax.Location = new System.Drawing.Point(550, 72);
			this.tbMax.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.tbMax.MinValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															-2147418112});
			this.tbMax.Name = "tbMax";
			this.tbMax.Protected = true;
			this.tbMax.ReadOnly = true;
			this.tbMax.Size = new System.Drawing.Size(88, 21);
			this.tbMax.TabIndex = 22;
			this.tbMax.TabStop = false;
			this.tbMax.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 131072});
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.Location = new System.Drawing.Point(439, 39);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 17);
			this.label3.TabIndex = 5;
			this.label3.Text = "Min";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(4, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(149, 17);
			this.label1.TabIndex = 3;
			this.label1.Text = "Durchschnitt Auswahl";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buMinÜbernehmen
			// 
			this.buMinÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buMinÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buMinÜbernehmen.Image")));
			this.buMinÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buMinÜbernehmen.Location = new System.Drawing.Point(638, 39);
			this.buMinÜbernehmen.Name = "buMinÜbernehmen";
			this.buMinÜbernehmen.Size = new System.Drawing.Size(21, 21);
			this.buMinÜbernehmen.TabIndex = 36;
			this.toolTip.SetToolTip(this.buMinÜbernehmen, "Übernimmt diesen Preis als neuen Einkaufspreis.");
			this.buMinÜbernehmen.Click += new System.EventHandler(this.buMinÜbernehmen_Click);
			// 
			// buAuswahlÜbernehmen
			// 
			this.buAuswahlÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buAuswahlÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buAuswahlÜbernehmen.Image")));
			this.buAuswahlÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buAuswahlÜbernehmen.Location = new System.Drawing.Point(264, 37);
			this.buAuswahlÜbernehmen.Name = "buAuswahlÜbernehmen";
			this.buAuswahlÜbernehmen.Size = new System.Drawing.Size(21, 21);
			this.buAuswahlÜbernehmen.TabIndex = 36;
			this.toolTip.SetToolTip(this.buAuswahlÜbernehmen, "Übernimmt diesen Preis als neuen Einkaufspreis.");
			this.buAuswahlÜbernehmen.Click += new System.EventHandler(this.buAuswahlÜbernehmen_Click);
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label5.Location = new System.Drawing.Point(439, 109);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 17);
			this.label5.TabIndex = 3;
			this.label5.Text = "Preis Übernehmen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblWährung
			// 
			this.lblWährung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblWährung.Location = new System.Drawing.Point(642, 109);
			this.lblWährung.Name = "lblWährung";
			this.lblWährung.Size = new System.Drawing.Size(10, 19);
			this.lblWährung.TabIndex = 3;
			this.lblWährung.Text = "€";
			this.lblWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buPreistendenzÜbernehmen
			// 
			this.buPreistendenzÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buPreistendenzÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buPreistendenzÜbernehmen.Image")));
			this.buPreistendenzÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buPreistendenzÜbernehmen.Location = new System.Drawing.Point(394, 107);
			this.buPreistendenzÜbernehmen.Name = "buPreistendenzÜbernehmen";
			this.buPreistendenzÜbernehmen.Size = new System.Drawing.Size(21, 21);
			this.buPreistendenzÜbernehmen.TabIndex = 36;
			this.toolTip.SetToolTip(this.buPreistendenzÜbernehmen, "Übernimmt diesen Preis als neuen Einkaufspreis.");
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.zephirLabel1.Location = new System.Drawing.Point(4, 72);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(166, 17);
			this.zephirLabel1.TabIndex = 40;
			this.zephirLabel1.Text = "Durchschnitt aller EK-Preise";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.zephirLabel2.Location = new System.Drawing.Point(4, 72);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(166, 17);
			this.zephirLabel2.TabIndex = 47;
			this.zephirLabel2.Text = "Durchschnitt Lagerwerte";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl
			// 
			this.tabControl.ControlGuid = new System.Guid("753a8da7-fc8b-4bfe-8cc0-20b1bf853eb8");
			this.tabControl.Controls.Add(this.tabPageLetzteEinkaufspreise);
			this.tabControl.Controls.Add(this.tabPageLagerEKP);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(689, 476);
			this.tabControl.TabIndex = 1005;
			this.toolTip.SetToolTip(this.tabControl, "s");
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPageLetzteEinkaufspreise
			// 
			this.tabPageLetzteEinkaufspreise.Controls.Add(this.lvEKPreise);
			this.tabPageLetzteEinkaufspreise.Location = new System.Drawing.Point(4, 24);
			this.tabPageLetzteEinkaufspreise.Name = "tabPageLetzteEinkaufspreise";
			this.tabPageLetzteEinkaufspreise.Size = new System.Drawing.Size(681, 448);
			this.tabPageLetzteEinkaufspreise.TabIndex = 0;
			this.tabPageLetzteEinkaufspreise.Text = "Alle Einkaufspreise";
			// 
			// lvEKPreise
			// 
			this.lvEKPreise.AllowColumnReorder = true;
			this.lvEKPreise.BackColor = System.Drawing.SystemColors.Window;
			this.lvEKPreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chLieferant,
																						 this.chDatum,
																						 this.chEkp,
																						 this.chEKMenge,
																						 this.chMenge,
																						 this.chEKEinheit,
																						 this.chGesamtpreis});
			this.lvEKPreise.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvEKPreise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEKPreise.FullRowSelect = true;
			this.lvEKPreise.GridLines = true;
			this.lvEKPreise.HideSelection = false;
			this.lvEKPreise.Location = new System.Drawing.Point(0, 0);
			this.lvEKPreise.MultiSelect = true;
			this.lvEKPreise.Name = "lvEKPreise";
			this.lvEKPreise.Protected = false;
			this.lvEKPreise.Size = new System.Drawing.Size(681, 448);
			this.lvEKPreise.TabIndex = 19;
			this.lvEKPreise.UseCompatibleStateImageBehavior = false;
			this.lvEKPreise.View = System.Windows.Forms.View.Details;
			this.lvEKPreise.SelectedIndexChanged += new System.EventHandler(this.lvEKPreise_SelectedIndexChanged);
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Lieferant";
			this.chLieferant.Width = 234;
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 79;
			// 
			// chEkp
			// 
			this.chEkp.Text = "Einkaufspreis";
			this.chEkp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEkp.Width = 111;
			// 
			// chEKMenge
			// 
			this.chEKMenge.Text = "pro Menge";
			this.chEKMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 71;
			// 
			// chEKEinheit
			// 
			this.chEKEinheit.Text = "EK-Einheit";
			// 
			// chGesamtpreis
			// 
			this.chGesamtpreis.Text = "Gesamtpreis";
			this.chGesamtpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chGesamtpreis.Width = 87;
			// 
			// tabPageLagerEKP
			// 
			this.tabPageLagerEKP.Controls.Add(this.lvLagerPreise);
			this.tabPageLagerEKP.Location = new System.Drawing.Point(4, 24);
			this.tabPageLagerEKP.Name = "tabPageLagerEKP";
			this.tabPageLagerEKP.Size = new System.Drawing.Size(681, 448);
			this.tabPageLagerEKP.TabIndex = 1;
			this.tabPageLagerEKP.Text = "Lagerwerte";
			this.tabPageLagerEKP.Visible = false;
			// 
			// lvLagerPreise
			// 
			this.lvLagerPreise.AllowColumnReorder = true;
			this.lvLagerPreise.BackColor = System.Drawing.SystemColors.Window;
			this.lvLagerPreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chEinlagerungsdatum,
																							 this.chLagerEKP,
																							 this.chLagerEKMenge,
																							 this.chEinzelpreis,
																							 this.chHerstellkosten,
																							 this.chLagerMenge,
																							 this.chLagereinheit,
																							 this.chLagerGesamtpreis});
			this.lvLagerPreise.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvLagerPreise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvLagerPreise.FullRowSelect = true;
			this.lvLagerPreise.GridLines = true;
			this.lvLagerPreise.HideSelection = false;
			this.lvLagerPreise.Location = new System.Drawing.Point(0, 0);
			this.lvLagerPreise.MultiSelect = true;
			this.lvLagerPreise.Name = "lvLagerPreise";
			this.lvLagerPreise.Protected = false;
			this.lvLagerPreise.Size = new System.Drawing.Size(681, 448);
			this.lvLagerPreise.TabIndex = 19;
			this.lvLagerPreise.UseCompatibleStateImageBehavior = false;
			this.lvLagerPreise.View = System.Windows.Forms.View.Details;
			this.lvLagerPreise.SelectedIndexChanged += new System.EventHandler(this.lvLagerPreise_SelectedIndexChanged);
			// 
			// chEinlagerungsdatum
			// 
			this.chEinlagerungsdatum.Text = "Datum";
			this.chEinlagerungsdatum.Width = 79;
			// 
			// chLagerEKP
			// 
			this.chLagerEKP.Text = "EK-Preis";
			this.chLagerEKP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chLagerEKP.Width = 154;
			// 
			// chLagerEKMenge
			// 
			this.chLagerEKMenge.Text = "pro Menge";
			this.chLagerEKMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chEinzelpreis
			// 
			this.chEinzelpreis.Text = "Einzelpreis";
			this.chEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chHerstellkosten
			// 
			this.chHerstellkosten.Text = "Herstellkosten";
			this.chHerstellkosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chLagerMenge
			// 
			this.chLagerMenge.Text = "Menge";
			this.chLagerMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chLagerMenge.Width = 110;
			// 
			// chLagereinheit
			// 
			this.chLagereinheit.Text = "Lagereinheit";
			// 
			// chLagerGesamtpreis
			// 
			this.chLagerGesamtpreis.Text = "Gesamtpreis";
			this.chLagerGesamtpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chLagerGesamtpreis.Width = 90;
			// 
			// LetzteEKPForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(689, 695);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.groupBox2);
			this.Name = "LetzteEKPForm";
			this.Text = "Preisentwicklung";
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tabPageLetzteEinkaufspreise.ResumeLayout(false);
			this.tabPageLagerEKP.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
