/*
 * Shows how an article's purchase price is built up, with a fixed-price list on top and a checkbox
 * list of discounts and surcharges below. Both lists are filled from the RabattCollection given to
 * Laden, which must be called before any price can be computed. PreisBerechnen takes a base price,
 * adds the checked fixed amounts and multiplies by the checked percentages, then writes the
 * results to read-only boxes and two cached totals. It runs when the fixed-price selection
 * changes, on each timer tick once a collection is loaded, and on every read of GesamtEinzelpreis
 * or Gesamtrabatt.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;

using WaWi.Bedarfsliste;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
	public class PreisfindungsControl : WindowsControlLibrary.Base.ZephirUserControl, IEmptyableControl, IProtectableControl
	{
		/// <summary>
		/// Backing delegate for SelectedIndexChanged; it is raised only from
		/// lvPreise_SelectedIndexChanged, after the price has been recalculated.
		/// </summary>
		private System.EventHandler selectedIndexChanged;
		public event System.EventHandler SelectedIndexChanged
		{
			// Synchronized on an instance accessor locks the control instance, so concurrent
			// subscribe and unsubscribe calls do not lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { selectedIndexChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { selectedIndexChanged -= value; }
		}

		/// <summary>
		/// Both fields are assigned only by Laden and stay null until then; the timer tick checks
		/// rc to avoid calculating before that.
		/// </summary>
		private Artikel artikel;
		private RabattCollection rc;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRabatt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEinzelpreis;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEndpreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private EinkaufKatalogartikelStaffelpreiseControl lvPreise;
		private EinkaufKatalogartikelStaffelpreiseControl lvZuschläge;
		private System.Windows.Forms.ColumnHeader chPreisRabatt;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chArtikelWarengruppe;
		private System.Windows.Forms.ColumnHeader chKundeKundengruppe;
		private System.Windows.Forms.ColumnHeader chBemerkung;
		private System.Windows.Forms.ColumnHeader chLieferant;
		private System.Windows.Forms.ColumnHeader chHersteller;
		private System.Windows.Forms.ColumnHeader chProjekt;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laRabatt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAufschlag;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAufschlag;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;

		public PreisfindungsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Without a logged-in user the currency labels keep their designer text, no selection
			// handler is attached and no list filters are set.
			if( Benutzerverwaltung.User.Current == null )
				return;

			label7.Text = Benutzerverwaltung.User.Current.Mandant.Währung.WKZ;
			label8.Text = label7.Text;
			label9.Text = label7.Text;

			this.lvPreise.SelectedIndexChanged += new System.EventHandler( this.lvPreise_SelectedIndexChanged );
			this.lvPreise.AnzeigeFilter = AnzeigeFilter.Festpreise;
			this.lvZuschläge.AnzeigeFilter = AnzeigeFilter.RabatteUndAufschläge;
		}

		public void Laden( RabattCollection rc, Artikel artikel )
		{
			if( rc == null )
				throw new ArgumentNullException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "rc" ) );
			if( artikel == null )
				throw new ArgumentNullException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "artikel" ) );

			this.rc = rc;
			this.artikel = artikel;

			tbEinzelpreis.Value = artikel.EKP;

			lvZuschläge.ShowCheckBoxes = true;

			this.FillListViews();
		}

		/// <summary>
		/// Same as the other overload, except that the lists are filled with the order-quantity
		/// proposal in view.
		/// </summary>
		public void Laden( RabattCollection rc, Artikel artikel, Einkaufsvorschlag vorschlag )
		{
			if( rc == null )
				throw new ArgumentNullException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "rc" ) );
			if( artikel == null )
				throw new ArgumentNullException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "artikel" ) );

			this.rc = rc;
			this.artikel = artikel;

			tbEinzelpreis.Value = artikel.EKP;

			lvZuschläge.ShowCheckBoxes = true;
		
			this.FillListViews( vorschlag );
		}

		/// <summary>
		/// A ZephirIllegalOperationException from the calculation is shown as a notification and
		/// not passed on, so subscribers are still notified with the original sender and args.
		/// </summary>
		private void lvPreise_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.PreisBerechnen();
			}
			catch( ZephirIllegalOperationException ex )
			{
				ZephirEvents.Notification( ex );
			}

			if( selectedIndexChanged != null )
				selectedIndexChanged( sender, e );
		}

		private void lvZuschläge_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.PreisBerechnen();
			}
			catch( ZephirIllegalOperationException ex )
			{
				ZephirEvents.Notification( ex );
			}
		}

		private decimal gesamtEinzelpreis = 0;
		/// <summary>
		/// Both totals recalculate before returning, so they match the current selection at the
		/// moment they are read.
		/// </summary>
		public decimal GesamtEinzelpreis
		{
			get
			{
				this.PreisBerechnen();

				return gesamtEinzelpreis;
			}
		}

		private decimal gesamtrabatt = 0;
		public decimal Gesamtrabatt
		{
			get
			{
				this.PreisBerechnen();

				return gesamtrabatt;
			}
		}

		public Rabatt AusgewählterStaffelpreis
		{
			get
			{
				return lvPreise.AusgewählterRabatt;
			}
		}

		/// <summary>
		/// Applies only when the selected fixed price has a supplier; every checked surcharge or
		/// discount must then compare equal to that supplier, else the first mismatch throws.
		/// </summary>
		public void ValidateAuswahl()
		{
			if( lvPreise.AusgewählterRabatt != null
				&& lvPreise.AusgewählterRabatt.Lieferant != null )
			{
				foreach( Rabatt r in lvZuschläge.AusgewählteRabatte )
				{
					if( !DatabaseLibrary.Base.DatensatzToolkit.Vergleich( lvPreise.AusgewählterRabatt.Lieferant, r.Lieferant ) )
						throw new ZephirIllegalOperationException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Sie dürfen nicht Rabatte unterschiedlicher Lieferanten auswählen!" ) );
				}
			}
		}

		private void PreisBerechnen()
		{
			if( Benutzerverwaltung.User.Current == null )
				return;

			Decimal einzelpreis;
			Decimal aufschlag = 0;
			// rabatt is a multiplicative factor where 1 means unchanged; percentage entries
			// multiply into it rather than being summed.
			Decimal rabatt = 1.0m;

			// Base price priority: the selected fixed price, then the catalogue article's price if
			// it is set to be proposed, else the article's EKP.
			if( lvPreise.AusgewählterRabatt != null )
				einzelpreis = lvPreise.AusgewählterRabatt.Wert;
			else if( rc.DefaultWerte.Katalogartikel != null && rc.DefaultWerte.Katalogartikel.Preisvorschlagen )
			{
				einzelpreis = rc.DefaultWerte.Katalogartikel.Einkaufspreis;
				// A Rabattgruppe of 10 turns the factor into 0.9.
				rabatt		*= ( 1.0m - ( rc.DefaultWerte.Katalogartikel.Rabattgruppe / 100.0m ) );
			}
			else
				einzelpreis = artikel.EKP;

			// Fixed-amount types go into aufschlag and percentage types into the factor.
			// Reductions (NachlassFestAbMenge, RabattAbMenge) count only if the base article
			// allows position discounts, while surcharges always count. Example: RabattAbMenge 10
			// and AufschlagProzentBisMenge 5 give 0.9 × 1.05 = 0.945.
			foreach( Rabatt r in lvZuschläge.AusgewählteRabatte )
			{
				if( r.RabattTyp == RabattTyp.NachlassFestAbMenge
					|| r.RabattTyp == RabattTyp.AufschlagFestBisMenge )
				{
					if( r.RabattTyp == RabattTyp.NachlassFestAbMenge
						&& this.artikel.BasisArtikel.PositionsRabatt )
						aufschlag -= r.Wert;
					else if( r.RabattTyp == RabattTyp.AufschlagFestBisMenge )
						aufschlag += r.Wert;
				}
				else if( r.RabattTyp == RabattTyp.AufschlagProzentBisMenge
					|| r.RabattTyp == RabattTyp.RabattAbMenge )
				{
					if( r.RabattTyp == RabattTyp.RabattAbMenge
						&& this.artikel.BasisArtikel.PositionsRabatt )
						rabatt *= ( 1.0m - ( r.Wert / 100.0m ) );
					else if( r.RabattTyp == RabattTyp.AufschlagProzentBisMenge )
						rabatt *= (r.Wert / 100.0m + 1.0m);
				}
			}

			tbEinzelpreis.Value = einzelpreis;

			// A zero or negative sum is labelled as reductions; the box shows the absolute amount.
			laAufschlag.Text = aufschlag > 0.0m ? "Aufschläge" : "Nachlässe";
			tbAufschlag.Value = Math.Abs( aufschlag );
			
			laRabatt.Text = rabatt > 1.0m ? "Aufschläge" : "Rabatte";
			// A factor of 0.945 shows "Rabatte" and 5.5; a factor of 1.05 shows "Aufschläge" and
			// 5.
			tbRabatt.Value = Math.Abs( 100.0m * ( 1.0m - rabatt ) );
			
			// Fixed amounts are applied before the factor: price 100, fixed −5 and factor 0.945
			// give 95 × 0.945 = 89.775.
			tbEndpreis.Value = ( einzelpreis + aufschlag ) * rabatt;

			// Kept signed, so a net percentage surcharge yields a negative value, such as −5 for a
			// factor of 1.05.
			gesamtrabatt = 100.0m * ( 1.0m - rabatt );
			gesamtEinzelpreis = einzelpreis + aufschlag;
		}

		/// <summary>
		/// The timer is enabled in InitializeComponent and runs at its default interval, so the
		/// display follows changes to the checked entries without an explicit event.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if( rc != null )
				this.PreisBerechnen();
		}

		/// <summary>
		/// The upper list receives rc itself. The lower list receives a fresh collection that
		/// copies rc's defaults, with the default type forced to RabattAbMenge, and holds one new
		/// Rabatt per entry of rc. The new objects are not kept here and reach the lower list only
		/// through that collection.
		/// </summary>
		private void FillListViews()
		{
			this.Empty();

			this.lvPreise.Rabatte = this.rc;
			this.lvZuschläge.Empty();

			RabattCollection rabatte = new RabattCollection();
			rabatte.DefaultWerte.DatenKopieren( rc.DefaultWerte );
			rabatte.DefaultWerte.RabattTyp = RabattTyp.RabattAbMenge;

			foreach( Rabatt r in this.rc.Rabatte )
				new Rabatt( rabatte, r );

			this.lvZuschläge.Rabatte = rabatte;
		}


		/// <summary>
		/// Looks for a fixed price that fits the proposed order quantity, comparing Menge ×
		/// PreisPro with the proposal. For example, Menge 10 and PreisPro 5 give 50, which against
		/// a proposal of 40 matches a FestpreisBisMenge entry. Without a catalogue article the
		/// product is 0, and each later match overwrites an earlier one.
		/// </summary>
		private void FillListViews(Einkaufsvorschlag vorschlag)
		{
			this.Empty();

			this.lvPreise.Rabatte = this.rc;

			Rabatt r = null;

			if( lvPreise.AusgewählteRabatte.Length > 0 )
			{
				foreach( Rabatt i in lvPreise.AusgewählteRabatte )
				{
					decimal pro = 0;
					if( i.Katalogartikel != null )
						pro = i.Katalogartikel.PreisPro; //Pack-menge
					if( i.RabattTyp == RabattTyp.FestpreisBisMenge && i.Menge * pro > vorschlag.BestellMengenVorschlagBerechnen(true,true) )
					{
						// Wenn Festpreis bis Menge x und i.Menge > vorschlag.BestellMenge dann den Festpreis wählen!
						r = i;
					}
					if( i.RabattTyp == RabattTyp.FestpreisAbMenge && i.Menge * pro <vorschlag.BestellMengenVorschlagBerechnen(true,true) )
					{
						// Wenn Festpreis ab Menge y und i.Menge < vorschlag.BestellMenge dann den Festpreis wählen!
						r = i;
					}
				}
				if( r!= null ) {
					System.Console.WriteLine("Rabatttyp: "+r.RabattTyp+" Menge: "+r.Menge+" Bestellmengenvorschlag: "+vorschlag.BestellMengenVorschlagBerechnen(true,true));
				}
			}

			this.lvZuschläge.Empty();

			RabattCollection rabatte = new RabattCollection();
			rabatte.DefaultWerte.DatenKopieren( rc.DefaultWerte );
			rabatte.DefaultWerte.RabattTyp = RabattTyp.RabattAbMenge;

			foreach( Rabatt i in rc.Rabatte )
				new Rabatt( rabatte, i );

			this.lvZuschläge.Rabatte = rabatte;
		}


		/// <summary>
		/// Called at the start of each fill, so a repeated Laden starts from empty lists.
		/// </summary>
		public void Empty()
		{
			lvPreise.Empty();
			lvZuschläge.Empty();
		}

		#region IProtectableControl Members
		public bool Protected
		{
			// The getter reads only lvPreise, while the setter applies the value to both lists.
			get { return lvPreise.Protected; }
			set 
			{
				lvPreise.Protected = value;
				lvZuschläge.Protected = value;
			}
		}
		#endregion

		/// <summary>
		/// components owns timer1, so disposing it also stops the ticks.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Layout: the result boxes dock at the bottom, the fixed-price list at the top, a splitter
		/// below it, and the surcharge list fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laRabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAufschlag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAufschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbEndpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.chPreisRabatt = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chArtikelWarengruppe = new System.Windows.Forms.ColumnHeader();
			this.chKundeKundengruppe = new System.Windows.Forms.ColumnHeader();
			this.chBemerkung = new System.Windows.Forms.ColumnHeader();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.chHersteller = new System.Windows.Forms.ColumnHeader();
			this.chProjekt = new System.Windows.Forms.ColumnHeader();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvPreise = new EinkaufKatalogartikelStaffelpreiseControl();
			this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
			this.lvZuschläge = new EinkaufKatalogartikelStaffelpreiseControl();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.focusableGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.laRabatt);
			this.groupBox1.Controls.Add(this.laAufschlag);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbRabatt);
			this.groupBox1.Controls.Add(this.tbAufschlag);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.tbEinzelpreis);
			this.groupBox1.Controls.Add(this.tbEndpreis);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(0, 360);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(658, 64);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(424, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 21);
			this.label4.TabIndex = 3;
			this.label4.Text = "Endpreis";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laRabatt
			// 
			this.laRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.laRabatt.Location = new System.Drawing.Point(280, 8);
			this.laRabatt.Name = "laRabatt";
			this.laRabatt.Size = new System.Drawing.Size(104, 21);
			this.laRabatt.TabIndex = 2;
			this.laRabatt.Text = "Rabatt";
			this.laRabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAufschlag
			// 
			this.laAufschlag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.laAufschlag.Location = new System.Drawing.Point(144, 8);
			this.laAufschlag.Name = "laAufschlag";
			this.laAufschlag.Size = new System.Drawing.Size(120, 21);
			this.laAufschlag.TabIndex = 1;
			this.laAufschlag.Text = "Aufschlag";
			this.laAufschlag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Preis";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbRabatt
			// 
			this.tbRabatt.BackColor = System.Drawing.Color.Beige;
			this.tbRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRabatt.Location = new System.Drawing.Point(280, 32);
			this.tbRabatt.MaxValue = new System.Decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbRabatt.MinValue = new System.Decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbRabatt.Name = "tbRabatt";
			this.tbRabatt.Protected = true;
			this.tbRabatt.ReadOnly = true;
			this.tbRabatt.Size = new System.Drawing.Size(88, 21);
			this.tbRabatt.TabIndex = 9;
			this.tbRabatt.TabStop = false;
			this.tbRabatt.Value = new System.Decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbAufschlag
			// 
			this.tbAufschlag.BackColor = System.Drawing.Color.Beige;
			this.tbAufschlag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbAufschlag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAufschlag.Location = new System.Drawing.Point(144, 32);
			this.tbAufschlag.MaxValue = new System.Decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbAufschlag.MinValue = new System.Decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbAufschlag.Name = "tbAufschlag";
			this.tbAufschlag.Protected = true;
			this.tbAufschlag.ReadOnly = true;
			this.tbAufschlag.Size = new System.Drawing.Size(88, 21);
			this.tbAufschlag.TabIndex = 7;
			this.tbAufschlag.TabStop = false;
			this.tbAufschlag.Value = new System.Decimal(new int[] {0, 0, 0, 131072});
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(232, 32);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(12, 21);
			this.label8.TabIndex = 8;
			this.label8.Text = "€";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEinzelpreis
			// 
			this.tbEinzelpreis.BackColor = System.Drawing.Color.Beige;
			this.tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinzelpreis.Location = new System.Drawing.Point(16, 32);
			this.tbEinzelpreis.MaxValue = new System.Decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbEinzelpreis.MinValue = new System.Decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbEinzelpreis.Name = "tbEinzelpreis";
			this.tbEinzelpreis.Protected = true;
			this.tbEinzelpreis.ReadOnly = true;
			this.tbEinzelpreis.Size = new System.Drawing.Size(88, 21);
			this.tbEinzelpreis.TabIndex = 4;
			this.tbEinzelpreis.TabStop = false;
			this.tbEinzelpreis.Value = new System.Decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbEndpreis
			// 
			this.tbEndpreis.BackColor = System.Drawing.Color.Beige;
			this.tbEndpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbEndpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEndpreis.Location = new System.Drawing.Point(424, 32);
			this.tbEndpreis.MaxValue = new System.Decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbEndpreis.MinValue = new System.Decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbEndpreis.Name = "tbEndpreis";
			this.tbEndpreis.Protected = true;
			this.tbEndpreis.ReadOnly = true;
			this.tbEndpreis.Size = new System.Drawing.Size(88, 21);
			this.tbEndpreis.TabIndex = 12;
			this.tbEndpreis.TabStop = false;
			this.tbEndpreis.Value = new System.Decimal(new int[] {0, 0, 0, 131072});
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(512, 32);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(12, 21);
			this.label9.TabIndex = 13;
			this.label9.Text = "€";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(368, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 21);
			this.label5.TabIndex = 10;
			this.label5.Text = "%";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(104, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(12, 21);
			this.label7.TabIndex = 5;
			this.label7.Text = "€";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chPreisRabatt
			// 
			this.chPreisRabatt.Text = "Preis";
			this.chPreisRabatt.Width = 65;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 70;
			// 
			// chArtikelWarengruppe
			// 
			this.chArtikelWarengruppe.Text = "Artikel / -gruppe";
			this.chArtikelWarengruppe.Width = 116;
			// 
			// chKundeKundengruppe
			// 
			this.chKundeKundengruppe.Text = "Kunde / -gruppe";
			this.chKundeKundengruppe.Width = 117;
			// 
			// chBemerkung
			// 
			this.chBemerkung.Text = "Bezeichnung";
			this.chBemerkung.Width = 86;
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Lieferant";
			// 
			// chHersteller
			// 
			this.chHersteller.Text = "Hersteller";
			this.chHersteller.Width = 70;
			// 
			// chProjekt
			// 
			this.chProjekt.Text = "Projekt";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvPreise);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(658, 216);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Preise";
			// 
			// lvPreise
			// 
			this.lvPreise.BackColor = System.Drawing.SystemColors.Window;
			this.lvPreise.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPreise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPreise.Location = new System.Drawing.Point(3, 17);
			this.lvPreise.Name = "lvPreise";
			this.lvPreise.Protected = false;
			this.lvPreise.Rabatte = null;
			this.lvPreise.Size = new System.Drawing.Size(652, 196);
			this.lvPreise.StaffelImportierenMöglich = false;
			this.lvPreise.TabIndex = 7;
			// 
			// zephirSplitter1
			// 
			this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.zephirSplitter1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.zephirSplitter1.Location = new System.Drawing.Point(0, 216);
			this.zephirSplitter1.MinExtra = 50;
			this.zephirSplitter1.MinSize = 50;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new System.Drawing.Size(658, 16);
			this.zephirSplitter1.TabIndex = 9;
			this.zephirSplitter1.TabStop = false;
			// 
			// focusableGroupBox1
			// 
			this.focusableGroupBox1.Controls.Add(this.lvZuschläge);
			this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
			this.focusableGroupBox1.Location = new System.Drawing.Point(0, 232);
			this.focusableGroupBox1.Name = "focusableGroupBox1";
			this.focusableGroupBox1.Size = new System.Drawing.Size(658, 128);
			this.focusableGroupBox1.TabIndex = 14;
			this.focusableGroupBox1.TabStop = false;
			this.focusableGroupBox1.Text = "Nachlässe / Aufschläge";
			// 
			// lvZuschläge
			// 
			this.lvZuschläge.BackColor = System.Drawing.SystemColors.Window;
			this.lvZuschläge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvZuschläge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvZuschläge.Location = new System.Drawing.Point(3, 17);
			this.lvZuschläge.Name = "lvZuschläge";
			this.lvZuschläge.Protected = false;
			this.lvZuschläge.Rabatte = null;
			this.lvZuschläge.Size = new System.Drawing.Size(652, 108);
			this.lvZuschläge.StaffelImportierenMöglich = false;
			this.lvZuschläge.TabIndex = 0;
			// 
			// PreisfindungsControl
			// 
			this.Controls.Add(this.focusableGroupBox1);
			this.Controls.Add(this.zephirSplitter1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "PreisfindungsControl";
			this.Size = new System.Drawing.Size(658, 424);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.focusableGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
