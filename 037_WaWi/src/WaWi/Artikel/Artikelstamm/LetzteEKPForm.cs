/*
 * Shows a dialog with an article's recent purchase prices and its stock values, each in its own
 * tab, and offers price figures the user can copy into a manual purchase price box. The
 * constructor fills both lists through Laden and then calls Updaten, which computes the plain and
 * quantity-weighted averages, minimum and maximum for the active tab only. Selection changes and
 * tab switches call Updaten again. Each copy button writes one computed value into tbEkpManuell,
 * which the caller reads through NeuerEkp. Closing with OK writes only the price tendency and its
 * date back to the article.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.ZephirEinrichtung;
using Misc = WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Zeigt die letzten Einkaufsbelege und Einkaufspreise eines Artikels an. Es kann sowohl der Durchschnitt als auch ein einzelner Preis vom Benutzer übernommen werden.
	/// </summary>
	public class LetzteEKPForm : WindowsControlLibrary.Base.ZephirDialog
	{
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private Artikel artikel;
		private DatabaseLibrary.DB_Connection dbConn;
		private WährungsModul.Währung währung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbTendenz;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMin;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMax;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
		private System.Windows.Forms.TabPage tabPageLetzteEinkaufspreise;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvLagerPreise;
		private System.Windows.Forms.ColumnHeader chEinlagerungsdatum;
		private System.Windows.Forms.ColumnHeader chLagerMenge;
		private ZephirListView lvEKPreise;
		private System.Windows.Forms.ColumnHeader chLieferant;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chEkp;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.TabPage tabPageLagerEKP;
		private System.Windows.Forms.ColumnHeader chLagerEKP;
		/// <summary>
		/// Supplies the number format that Laden applies to every price box.
		/// </summary>
		ZephirEinrichtung zephirEinrichtung = ZephirEinrichtung.GetEinrichtung();
		private System.Windows.Forms.Button buMaxÜbernehmen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEkpManuell;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblWährung;
		private System.Windows.Forms.Button buMinÜbernehmen;
		private System.Windows.Forms.Button buPreistendenzÜbernehmen;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private System.Windows.Forms.Button buDurchschnittAbsolutÜbernehmen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbDurchschnittAbsolut;
		private System.Windows.Forms.Button buAuswahlAbsolutÜbernehmen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAuswahlAbsolut;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ColumnHeader chGesamtpreis;
		private System.Windows.Forms.ColumnHeader chLagerGesamtpreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private System.Windows.Forms.ColumnHeader chEKMenge;
		private System.Windows.Forms.ColumnHeader chEKEinheit;
		private System.Windows.Forms.ColumnHeader chEinzelpreis;
		private System.Windows.Forms.ColumnHeader chHerstellkosten;
		private System.Windows.Forms.ColumnHeader chLagereinheit;
		private System.Windows.Forms.ColumnHeader chLagerEKMenge;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button buDurchschnittÜbernehmen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbDurchschnitt;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateTendenz;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAuswahl;
		private System.Windows.Forms.Button buAuswahlÜbernehmen;
		/// <summary>
		/// True while Laden fills the controls, so tbTendenz_TextChanged does not stamp a new
		/// tendency date for values set by code.
		/// </summary>
		private bool loading;

		public LetzteEKPForm(Artikel Artikel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Without a current user the dialog stays empty: artikel, dbConn and both lists are
			// left unset, and no handlers or averages run.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			artikel = Artikel;
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			währung = user.Mandant.Währung;
			// Shows the currency code (WKZ), or the short name when the code is an empty string.
			lblWährung.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
			dbConn = user.Datenbankverbindung;
			// The type arrays are sized to the column count and indexed by each header's Index, so
			// they stay correct if columns are added or reordered in the designer.
			ZephirColumnTypes[] ct = new ZephirColumnTypes[lvEKPreise.Columns.Count];
			ct[chDatum.Index] = ZephirColumnTypes.DatumZeit;
			ct[chEkp.Index] = ZephirColumnTypes.Zahl;
			ct[chLieferant.Index] = ZephirColumnTypes.String;
			ct[chMenge.Index] = ZephirColumnTypes.Zahl;
			ct[chGesamtpreis.Index] = ZephirColumnTypes.Zahl;
			ct[chEKMenge.Index] = ZephirColumnTypes.NKSZahl;
			ct[chEKEinheit.Index] = ZephirColumnTypes.String;
			lvEKPreise.SetColumnTypes(ct);
			ZephirColumnTypes[] ctl = new ZephirColumnTypes[lvLagerPreise.Columns.Count];
			ctl[chEinlagerungsdatum.Index] = ZephirColumnTypes.DatumZeit;
			ctl[chLagerEKP.Index] = ZephirColumnTypes.Zahl;
			ctl[chLagerEKMenge.Index] = ZephirColumnTypes.NKSZahl;
			ctl[chEinzelpreis.Index] = ZephirColumnTypes.Zahl;
			ctl[chHerstellkosten.Index] = ZephirColumnTypes.Zahl;
			ctl[chLagerMenge.Index] = ZephirColumnTypes.Zahl;
			ctl[chLagereinheit.Index] = ZephirColumnTypes.String;
			ctl[chLagerGesamtpreis.Index] = ZephirColumnTypes.Zahl;
			lvLagerPreise.SetColumnTypes(ctl);
			// Laden must run before the TextChanged subscription, so setting tbTendenz from the
			// article does not change the date.
			this.Laden();
			this.tbTendenz.TextChanged += new System.EventHandler(this.tbTendenz_TextChanged);
			this.Updaten();
		}

		/// <summary>
		/// Returns whatever is in the manual box, whether it was typed or copied with a button. It
		/// is not written to the article here.
		/// </summary>
		public decimal NeuerEkp => this.tbEkpManuell.Value;

		/// <summary>
		/// Fills the plain average over every row, the plain average over the selected rows, and
		/// the minimum and maximum, all from the price column at EkpIndex. Example: prices 10 and
		/// 20 give average 15, min 10 and max 20. Selecting only the 20 row gives a selection
		/// average of 20.
		/// </summary>
		void Durchschnitt(ListView LV, int EkpIndex)
		{
			// With no rows the boxes keep their previous values and are not reset.
			if (LV.Items.Count == 0)
				return;

			decimal avg = 0;
			// Starting from the extreme decimal values makes the first row set both min and max.
			decimal min = decimal.MaxValue;
			decimal max = decimal.MinValue;
			foreach (ListViewItem lvi in LV.Items)
			{
				// The cell text is parsed back to a number, so it must hold a string that
				// decimal.Parse accepts in the current culture.
				avg += decimal.Parse(lvi.SubItems[EkpIndex].Text);
				if (decimal.Parse(lvi.SubItems[EkpIndex].Text) > max)
					max = decimal.Parse(lvi.SubItems[EkpIndex].Text);
				if (decimal.Parse(lvi.SubItems[EkpIndex].Text) < min)
					min = decimal.Parse(lvi.SubItems[EkpIndex].Text);
			}

			tbDurchschnittAbsolut.Value = avg / LV.Items.Count;
			tbMin.Value = min;
			tbMax.Value = max;

			// With no selection the selection average shows 0 rather than a division by zero.
			if (LV.SelectedItems.Count == 0)
			{
				tbAuswahlAbsolut.Value = 0;
				return;
			}
			avg = 0;
			foreach (ListViewItem lvi in LV.SelectedItems)
			{
				avg += decimal.Parse(lvi.SubItems[EkpIndex].Text);
			}
			tbAuswahlAbsolut.Value = avg / (LV.SelectedItems.Count);
		}
		/// <summary>
		/// Fills the quantity-weighted average over all rows and over the selected rows, using the
		/// absolute price and quantity from EkpIndex and MIndex. Example: price 10 with quantity 1
		/// and price 20 with quantity 3 give (10 + 60) / 4 = 17.5.
		/// </summary>
		void DurchschnittGleitend(ListView LV, int EkpIndex, int MIndex)
		{
			if (LV.Items.Count == 0)
				return;

			decimal avg = 0;
			decimal _menge = 0;
			decimal min = decimal.MaxValue;
			decimal max = decimal.MinValue;
			foreach (ListViewItem lvi in LV.Items)
			{
				// The weighting uses absolute values, while min and max below compare the signed
				// prices.
				avg += Math.Abs(decimal.Parse(lvi.SubItems[EkpIndex].Text)) * Math.Abs(decimal.Parse(lvi.SubItems[MIndex].Text));
				_menge += Math.Abs(decimal.Parse(lvi.SubItems[MIndex].Text));

				if (decimal.Parse(lvi.SubItems[EkpIndex].Text) > max)
					max = decimal.Parse(lvi.SubItems[EkpIndex].Text);
				if (decimal.Parse(lvi.SubItems[EkpIndex].Text) < min)
					min = decimal.Parse(lvi.SubItems[EkpIndex].Text);
			}

			// When the total quantity is zero, every product was also zero, so the fallback shows
			// the plain sum, which is 0.
			if (_menge != 0)
				tbDurchschnitt.Value = avg / _menge;
			else
				tbDurchschnitt.Value = avg;
			tbMin.Value = min;
			tbMax.Value = max;

			// The same as the plain average: with nothing selected the weighted selection box
			// shows 0.
			if (LV.SelectedItems.Count == 0)
			{
				tbAuswahl.Value = 0;
				return;
			}
			avg = 0;
			_menge = 0;
			foreach (ListViewItem lvi in LV.SelectedItems)
			{
				avg += Math.Abs(decimal.Parse(lvi.SubItems[EkpIndex].Text)) * Math.Abs(decimal.Parse(lvi.SubItems[MIndex].Text));
				_menge += Math.Abs(decimal.Parse(lvi.SubItems[MIndex].Text));
			}
			if (_menge != 0)
				tbAuswahl.Value = avg / _menge;
			else
				tbAuswahl.Value = avg;
		}

		/// <summary>
		/// Fills the purchase price list from artikel.GetLetzteEKPs and the stock list from a
		/// database query over the stock location. It then sets the box formats and loads the
		/// stored tendency and current price.
		/// </summary>
		void Laden()
		{
			loading = true;
			foreach (Artikel.EkpEintrag eintrag in artikel.GetLetzteEKPs())
			{
				decimal Ekp = eintrag.Preis;
				decimal Menge = eintrag.Menge;

				// Converts an entry only when its purchase factor differs from the article's
				// current one, so every row shows a price per the article's current purchase
				// quantity.
				if (EinkaufsFaktor.GetEinkaufsFaktor(artikel)
					!= EinkaufsFaktor.GetEinkaufsFaktor(eintrag.EKMengeProEKP,
							  eintrag.FaktorEkZuLager, eintrag.EkEinheit.ID, eintrag.bFaktorLagerZuEk))
				{
					// Example: price 50 for EKMengeProEKP 10, with both factors 1 and article
					// EKMenge 1, gives 50 / 10 / 1 * 1 * 1 = 5. A zero divisor throws
					// DivideByZeroException.
					Ekp = Ekp / eintrag.EKMengeProEKP / eintrag.FaktorEkZuLager * artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * artikel.BasisArtikel.EKMenge;
					// Rescales the quantity by the ratio of the entry factor to the article
					// factor. Example: 4 at factor 2 against article factor 1 becomes 8.
					Menge = Menge * eintrag.FaktorEkZuLager / artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;
				}

				// Starting with one empty cell per column lets each cell be addressed by its
				// header Index.
				ListViewItem lvi = new ListViewItem(new string[this.lvEKPreise.Columns.Count]);
				// The total is price times quantity in purchase units. Example: price 5, quantity
				// 20 and EKMenge 1 give 5 * (20 / 1) = 100.
				decimal gesamtEinkaufspreis = Math.Abs(Ekp) * (Math.Abs(Menge) / artikel.BasisArtikel.EKMenge);

				lvi.SubItems[chDatum.Index].Text = eintrag.Datum.ToShortDateString();
				lvi.SubItems[chEkp.Index].Text = Misc.Format.NKSMinAnzeige(Ekp);
				lvi.SubItems[chEKMenge.Index].Text = Misc.Format.NKSMinAnzeige(artikel.BasisArtikel.EKMenge) + " " + artikel.BasisArtikel.EKEinheit;
				lvi.SubItems[chMenge.Index].Text = Misc.Format.NKSMinAnzeige(Menge);
				lvi.SubItems[chEKEinheit.Index].Text = artikel.BasisArtikel.EKEinheit;
				lvi.SubItems[chGesamtpreis.Index].Text = Misc.Format.NKSMinAnzeige(gesamtEinkaufspreis);
				lvi.SubItems[chLieferant.Index].Text = eintrag.LieferantenBez;
				lvEKPreise.Items.AddOptimiert(lvi);
			}

			// Called after the loop to show the rows added with AddOptimiert.
			lvEKPreise.Items.ShowAddedListViewItems();
			// Lagerwerte anzeigen
			Serials.SerialSuchGenerator generator = new Serials.SerialSuchGenerator(new System.Collections.Generic.List<Serials.SerialSuchOrt>()
			{
				Serials.SerialSuchOrt.Lager
			},
			null, null, artikel);
			if (generator != null)
			{
				// The reader is disposed by the using block, even when a column read throws.
				using (DatabaseLibrary.IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(generator.GetQuery()))
				{
					while (reader.Read())
					{
						Serials.SuchergebnisObjekt sO = new Serials.SuchergebnisObjekt();
						// Each result row becomes a LagerEinzelobjekt. Only its EKP, Menge, dates
						// and Einkaufsfaktor feed the displayed row.
						WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leo = new WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt(reader.GetInt32("VariantenID"), reader.GetInt32("Lagerplatz"));
						leo.Set_LeoID(reader.GetInt32("ID"));
						leo.Menge = reader.GetDecimal("Menge");
						leo.EinkaufsDatum = reader.GetZephirDate("Einkauf");
						leo.HerstellungsDatum = reader.GetZephirDate("Herstellung");
						leo.VerfallsDatum = reader.GetZephirDate("Verfall");
						leo.Serial = reader.GetString("aSerial");
						leo.Charge = reader.GetString("Charge");
						leo.Zeichnungsnummer = reader.GetString("ZeichnungNr");
						leo.Version = reader.GetString("aVersion");
						leo.EKP = reader.GetDecimal("Wert");
						leo.Bezeichnung = reader.GetString("Bezeichnung");
						leo.Bemerkungen = reader.GetNullsafeString("Bemerkung");
						leo.LieferantID = reader.GetNullsafeInt("LieferantID");
						leo.IstKBS = reader.GetBoolean("KBS");
						leo.HerstellerID = reader.GetNullsafeInt("HerstellerID");
						leo.FertigungsauftragpositionID = reader.GetNullsafeInt("FapID");
						leo.EinkaufpositionID = reader.GetNullsafeInt("eapID");
						leo.EinkaufsBelegID = reader.GetNullsafeInt("BelegID");
						leo.VerkaufskonsignationskundeID = reader.GetNullsafeInt("KundenID");
						leo.rowLocker = leo.CreateDataRowLocker((ulong)reader.GetInt64("versionhash"));
						leo.EKFaktorID = reader.GetNullsafeInt("FaktorID");
						sO.Leo = leo;
						ListViewItem lvi = new ListViewItem(new string[lvLagerPreise.Columns.Count]);
						decimal _ekp = leo.EKP;
						// The stock total uses the signed price but the absolute quantity.
						// Example: EKP 2.5 and Menge -4 give 10.
						decimal gesamtwert = _ekp * Math.Abs(leo.Menge);
						// A manufacturing date takes precedence, and its price goes under
						// production costs. Otherwise a purchase date puts the price under unit
						// price. With neither date, these cells and the date stay empty.
						if (leo.HerstellungsDatum != null)
						{
							lvi.SubItems[chEinlagerungsdatum.Index].Text = leo.HerstellungsDatum.Date.ToShortDateString();
							lvi.SubItems[chHerstellkosten.Index].Text = Misc.Format.NKSMinAnzeige(_ekp);
						}
						else if (leo.EinkaufsDatum != null)
						{
							lvi.SubItems[chEinlagerungsdatum.Index].Text = leo.EinkaufsDatum.Date.ToShortDateString();
							lvi.SubItems[chEinzelpreis.Index].Text = Misc.Format.NKSMinAnzeige(_ekp);
						}

						// The EK-Preis column is always filled, because Updaten averages this
						// column for the stock tab.
						lvi.SubItems[chLagerEKP.Index].Text = Misc.Format.NKSMinAnzeige(leo.EKP);
						lvi.SubItems[chLagerEKMenge.Index].Text = Misc.Format.NKSMinAnzeige(leo.Einkaufsfaktor.EKMenge) + " " + leo.Einkaufsfaktor.EkEinheit.Bezeichnung;
						lvi.SubItems[chLagerMenge.Index].Text = Misc.Format.NKSMinAnzeige(leo.Menge);
						// The stock unit column shows the article's sales unit.
						lvi.SubItems[chLagereinheit.Index].Text = artikel.BasisArtikel.VKEinheit;
						lvi.SubItems[chLagerGesamtpreis.Index].Text = Misc.Format.NKSMinAnzeige(gesamtwert);
						lvLagerPreise.Items.AddOptimiert(lvi);
					}
				}
			}
			lvLagerPreise.Items.ShowAddedListViewItems();

			// Formats are set after the lists are filled and before any value is assigned to the
			// boxes.
			tbAuswahl.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			tbAuswahlAbsolut.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			tbDurchschnitt.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			tbDurchschnittAbsolut.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			tbEkpManuell.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			tbMax.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			tbMin.Format = this.zephirEinrichtung.EinzelpreiseFormat;
			tbTendenz.Format = this.zephirEinrichtung.EinzelpreiseFormat;

			this.dateTendenz.ZephirValue = artikel.DateTendenz;
			this.tbTendenz.Value = artikel.Tendenz;
			this.tbEkpManuell.Value = artikel.EKP;
			// Updaten decides which of the two overlapping average labels is visible.
			this.zephirLabel2.Visible = false;
			loading = false;
		}

		/// <summary>
		/// Only the active tab's list feeds the shared boxes. Both methods write min and max with
		/// identical results, so the call order does not change them.
		/// </summary>
		private void Updaten()
		{
			if (this.tabControl.SelectedTab == tabPageLetzteEinkaufspreise)
			{
				this.Durchschnitt(this.lvEKPreise, this.chEkp.Index);
				this.DurchschnittGleitend(this.lvEKPreise, this.chEkp.Index, this.chMenge.Index);
				// zephirLabel1 and zephirLabel2 sit at the same position, so exactly one is shown
				// for the tab.
				this.zephirLabel1.Visible = true;
				this.zephirLabel2.Visible = false;
			}
			if (this.tabControl.SelectedTab == tabPageLagerEKP)
			{
				this.Durchschnitt(this.lvLagerPreise, this.chLagerEKP.Index);
				this.DurchschnittGleitend(this.lvLagerPreise, this.chLagerEKP.Index, this.chLagerMenge.Index);
				this.zephirLabel1.Visible = false;
				this.zephirLabel2.Visible = true;
			}
		}

		/// <summary>
		/// Each copy button overwrites the manual price with one computed value. It does not
		/// recompute anything, so the value is as of the last Updaten.
		/// </summary>
		private void buAuswahlAbsolutÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = tbAuswahlAbsolut.Value;
		}

		private void buAuswahlÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = tbAuswahl.Value;
		}

		private void buDurchschnittAbsolutÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = tbDurchschnittAbsolut.Value;
		}

		private void buDurchschnittÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = tbDurchschnitt.Value;
		}

		private void buMaxÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = tbMax.Value;
		}

		private void buMinÜbernehmen_Click(object sender, System.EventArgs e)
		{
			this.tbEkpManuell.Value = tbMin.Value;
		}

		/// <summary>
		/// Selecting rows changes only the selection averages, but Updaten recomputes every box for
		/// the active tab.
		/// </summary>
		private void lvEKPreise_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Updaten();
		}

		private void lvLagerPreise_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Updaten();
		}

		/// <summary>
		/// The tendency and its date are stored on the article only when the dialog result is OK.
		/// Cancel leaves the article unchanged.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				artikel.Tendenz = this.tbTendenz.Value;
				artikel.DateTendenz = this.dateTendenz.ZephirValue;
			}
			base.OnClosing(e);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are disposed only when called from Dispose rather than from a
			// finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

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
			this.buttonPanel.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageLetzteEinkaufspreise.SuspendLayout();
			this.tabPageLagerEKP.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(603, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(515, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 655);
			this.buttonPanel.Size = new System.Drawing.Size(689, 40);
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
			this.buDurchschnittAbsolutÜbernehmen.Location = new System.Drawing.Point(414, 72);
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
			this.tbDurchschnittAbsolut.Location = new System.Drawing.Point(326, 72);
			this.tbDurchschnittAbsolut.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
			this.tbDurchschnittAbsolut.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
			this.tbDurchschnittAbsolut.Name = "tbDurchschnittAbsolut";
			this.tbDurchschnittAbsolut.Protected = true;
			this.tbDurchschnittAbsolut.ReadOnly = true;
			this.tbDurchschnittAbsolut.Size = new System.Drawing.Size(88, 21);
			this.tbDurchschnittAbsolut.TabIndex = 45;
			this.tbDurchschnittAbsolut.TabStop = false;
			this.toolTip.SetToolTip(this.tbDurchschnittAbsolut, "Mittelwert unabhängig von der Menge");
			this.tbDurchschnittAbsolut.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// buAuswahlAbsolutÜbernehmen
			// 
			this.buAuswahlAbsolutÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buAuswahlAbsolutÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buAuswahlAbsolutÜbernehmen.Image")));
			this.buAuswahlAbsolutÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buAuswahlAbsolutÜbernehmen.Location = new System.Drawing.Point(414, 37);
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
			this.tbAuswahlAbsolut.Location = new System.Drawing.Point(326, 37);
			this.tbAuswahlAbsolut.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
			this.tbAuswahlAbsolut.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
			this.tbAuswahlAbsolut.Name = "tbAuswahlAbsolut";
			this.tbAuswahlAbsolut.Protected = true;
			this.tbAuswahlAbsolut.ReadOnly = true;
			this.tbAuswahlAbsolut.Size = new System.Drawing.Size(88, 21);
			this.tbAuswahlAbsolut.TabIndex = 43;
			this.tbAuswahlAbsolut.TabStop = false;
			this.toolTip.SetToolTip(this.tbAuswahlAbsolut, "Mittelwert unabhängig von der Menge");
			this.tbAuswahlAbsolut.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(323, 17);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 15);
			this.label8.TabIndex = 42;
			this.label8.Text = "EK-Preis absolut";
			this.toolTip.SetToolTip(this.label8, "Mittelwert unabhängig von der Menge");
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(178, 17);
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
			this.buDurchschnittÜbernehmen.Location = new System.Drawing.Point(281, 72);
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
			this.tbDurchschnitt.Location = new System.Drawing.Point(181, 72);
			this.tbDurchschnitt.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
			this.tbDurchschnitt.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
			this.tbDurchschnitt.Name = "tbDurchschnitt";
			this.tbDurchschnitt.Protected = true;
			this.tbDurchschnitt.ReadOnly = true;
			this.tbDurchschnitt.Size = new System.Drawing.Size(100, 21);
			this.tbDurchschnitt.TabIndex = 38;
			this.tbDurchschnitt.TabStop = false;
			this.toolTip.SetToolTip(this.tbDurchschnitt, "Mittelwert gewichtet mit der Menge");
			this.tbDurchschnitt.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// tbEkpManuell
			// 
			this.tbEkpManuell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbEkpManuell.Location = new System.Drawing.Point(557, 107);
			this.tbEkpManuell.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
			this.tbEkpManuell.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
			this.tbEkpManuell.Name = "tbEkpManuell";
			this.tbEkpManuell.Size = new System.Drawing.Size(88, 21);
			this.tbEkpManuell.TabIndex = 37;
			this.tbEkpManuell.Value = new decimal(new int[] { 1234567899, 0, 0, 131072 });
			// 
			// buMaxÜbernehmen
			// 
			this.buMaxÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buMaxÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buMaxÜbernehmen.Image")));
			this.buMaxÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buMaxÜbernehmen.Location = new System.Drawing.Point(645, 72);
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
			this.dateTendenz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateTendenz.Location = new System.Drawing.Point(213, 107);
			this.dateTendenz.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateTendenz.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateTendenz.Name = "dateTendenz";
			this.dateTendenz.Size = new System.Drawing.Size(88, 21);
			this.dateTendenz.TabIndex = 30;
			this.toolTip.SetToolTip(this.dateTendenz, "Datum wann die Tendenz zuletzt geändert wurde");
			this.dateTendenz.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateTendenz.Uhrzeitmöglich = false;
			// 
			// label18
			// 
			this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label18.Location = new System.Drawing.Point(178, 110);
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
			this.tbTendenz.Location = new System.Drawing.Point(326, 107);
			this.tbTendenz.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
			this.tbTendenz.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
			this.tbTendenz.Name = "tbTendenz";
			this.tbTendenz.Size = new System.Drawing.Size(88, 21);
			this.tbTendenz.TabIndex = 28;
			this.toolTip.SetToolTip(this.tbTendenz, "Hinterlegen Sie hier einen zukünftigen Einkaufspreis als Information für die Preisentwicklungstendenz mit dem aktuellen Anfragedatum");
			this.tbTendenz.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// tbAuswahl
			// 
			this.tbAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbAuswahl.BackColor = System.Drawing.Color.Beige;
			this.tbAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAuswahl.Location = new System.Drawing.Point(181, 37);
			this.tbAuswahl.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
			this.tbAuswahl.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
			this.tbAuswahl.Name = "tbAuswahl";
			this.tbAuswahl.Protected = true;
			this.tbAuswahl.ReadOnly = true;
			this.tbAuswahl.Size = new System.Drawing.Size(100, 21);
			this.tbAuswahl.TabIndex = 19;
			this.tbAuswahl.TabStop = false;
			this.toolTip.SetToolTip(this.tbAuswahl, "Mittelwert gewichtet mit der Menge");
			this.tbAuswahl.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.Location = new System.Drawing.Point(513, 75);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 17);
			this.label4.TabIndex = 6;
			this.label4.Text = "Max";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbMin
			// 
			this.tbMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbMin.BackColor = System.Drawing.Color.Beige;
			this.tbMin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMin.Location = new System.Drawing.Point(557, 39);
			this.tbMin.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
			this.tbMin.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
			this.tbMin.Name = "tbMin";
			this.tbMin.Protected = true;
			this.tbMin.ReadOnly = true;
			this.tbMin.Size = new System.Drawing.Size(88, 21);
			this.tbMin.TabIndex = 21;
			this.tbMin.TabStop = false;
			this.tbMin.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// tbMax
			// 
			this.tbMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbMax.BackColor = System.Drawing.Color.Beige;
			this.tbMax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMax.Location = new System.Drawing.Point(557, 72);
			this.tbMax.MaxValue = new decimal(new int[] { 1316134911, 2328, 0, 0 });
			this.tbMax.MinValue = new decimal(new int[] { 1316134911, 2328, 0, -2147483648 });
			this.tbMax.Name = "tbMax";
			this.tbMax.Protected = true;
			this.tbMax.ReadOnly = true;
			this.tbMax.Size = new System.Drawing.Size(88, 21);
			this.tbMax.TabIndex = 22;
			this.tbMax.TabStop = false;
			this.tbMax.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.Location = new System.Drawing.Point(508, 41);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 17);
			this.label3.TabIndex = 5;
			this.label3.Text = "Min";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
			this.buMinÜbernehmen.Location = new System.Drawing.Point(645, 39);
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
			this.buAuswahlÜbernehmen.Location = new System.Drawing.Point(281, 37);
			this.buAuswahlÜbernehmen.Name = "buAuswahlÜbernehmen";
			this.buAuswahlÜbernehmen.Size = new System.Drawing.Size(21, 21);
			this.buAuswahlÜbernehmen.TabIndex = 36;
			this.toolTip.SetToolTip(this.buAuswahlÜbernehmen, "Übernimmt diesen Preis als neuen Einkaufspreis.");
			this.buAuswahlÜbernehmen.Click += new System.EventHandler(this.buAuswahlÜbernehmen_Click);
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.Location = new System.Drawing.Point(437, 109);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(117, 17);
			this.label5.TabIndex = 3;
			this.label5.Text = "Preis Übernehmen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblWährung
			// 
			this.lblWährung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblWährung.Location = new System.Drawing.Point(649, 109);
			this.lblWährung.Name = "lblWährung";
			this.lblWährung.Size = new System.Drawing.Size(10, 19);
			this.lblWährung.TabIndex = 3;
			this.lblWährung.Text = "?";
			this.lblWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buPreistendenzÜbernehmen
			// 
			this.buPreistendenzÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buPreistendenzÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buPreistendenzÜbernehmen.Image")));
			this.buPreistendenzÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buPreistendenzÜbernehmen.Location = new System.Drawing.Point(414, 107);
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
			this.lvEKPreise.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvEKPreise.RecoverConditions = new bool[] { false, false, false, false, false };
			this.lvEKPreise.RecoverIndexes = new int[] { -1, -1 };
			this.lvEKPreise.RecoverText = "";
			this.lvEKPreise.Size = new System.Drawing.Size(681, 448);
			this.lvEKPreise.SpalteAnpassen = true;
			this.lvEKPreise.SpaltenGeschützt = new int[] { 0, 0, 0, 0, 0, 0, 0 };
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
			this.lvLagerPreise.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvLagerPreise.RecoverConditions = new bool[] { false, false, false, false, false };
			this.lvLagerPreise.RecoverIndexes = new int[] { -1, -1 };
			this.lvLagerPreise.RecoverText = "";
			this.lvLagerPreise.Size = new System.Drawing.Size(681, 448);
			this.lvLagerPreise.SpalteAnpassen = true;
			this.lvLagerPreise.SpaltenGeschützt = new int[] { 0, 0, 0, 0, 0, 0, 0, 0 };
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
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tabPageLetzteEinkaufspreise.ResumeLayout(false);
			this.tabPageLagerEKP.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Switching tabs recomputes the boxes from the newly visible list.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Updaten();
		}

		/// <summary>
		/// Every user edit of the tendency stamps the tendency date with the time from the
		/// connection's GetDateTime.
		/// </summary>
		private void tbTendenz_TextChanged(object sender, System.EventArgs e)
		{
			if (loading)
				return;
			dateTendenz.ZephirValue = (DatabaseLibrary.ZephirDate)dbConn.GetDateTime();
		}
	}
}
