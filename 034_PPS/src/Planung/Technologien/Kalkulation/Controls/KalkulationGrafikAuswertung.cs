/*
 * Draws a per-unit cost chart for one calculation on an NPlot surface. The constructor reads the
 * current user once and keeps it for the currency unit of the Y axis. Init clears the surface and
 * turns each quantity tier of the given Kalkulation into per-unit costs. It then adds six line
 * plots over the tier quantities, together with a grid, a legend and two linear axes with labels.
 * Because Init starts by clearing, the owning dialog can call it again for another calculation.
 */
using PPS.Ressourcen.Maschinen;
namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using NPlot.Windows;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	/// <summary>
	/// Zusammenfassung für KalkulationGrafikAuswertung.
	/// </summary>
	public class KalkulationGrafikAuswertung : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Current user, taken in the constructor; Init reads this user's client currency for the Y
		/// axis unit.
		/// </summary>
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		// Required designer variable.
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private NPlot.Windows.PlotSurface2D ucGrafik;

		public KalkulationGrafikAuswertung()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Without a logged-in user the constructor stops here, so user stays null and the
			// surface keeps its designer defaults, such as the "?" Y unit.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			user = User.Current;
			
			// The Y unit is the currency code WKZ, or the short name Kurzbez when WKZ is empty.
			ucGrafik.EinheitYAxis = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
		
			ucGrafik.Formular = this;
		}

		public void Init(Kalkulation Kalkulation)
		{
			// Clearing first stops a repeated call from drawing new curves on top of earlier ones;
			// a null calculation therefore leaves an empty surface.
			ucGrafik.Clear();
			if (Kalkulation == null) return;
			// X values are tier quantities, so the X unit is the unit sign of the lot size's
			// current unit.
			ucGrafik.EinheitXAxis = Kalkulation.Losgröße.AktEinheit.Einheitenzeichen;
			ucGrafik.EinheitYAxis = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;

			// Create a new grid
			NPlot.Grid myGrid = new NPlot.Grid();
			// Set the type of line for the vertical lines
			myGrid.VerticalGridType = NPlot.Grid.GridType.Fine;
			// Set the type of line for the horizontal lines
			myGrid.HorizontalGridType = NPlot.Grid.GridType.Fine;
			
			ucGrafik.BackColor = Color.FromKnownColor(KnownColor.Control);

			// These settings replace the designer's defaults: a null context menu, coordinates
			// shown and selection off.
			ucGrafik.RightMenu = new PlotSurface2D.PlotContextMenu();
			ucGrafik.ShowCoordinates = false;
			ucGrafik.AllowSelection = true;
			ucGrafik.PlotBackColor = Color.Beige;
			ucGrafik.Title = Sprachtools.Translate("Kostenkurve");

			ucGrafik.Add(myGrid);

			ucGrafik.Legend = new NPlot.Legend();

			// The six curves are, in order: Selbstkosten, SelbstkostenMitZuschlag, material, Lohn,
			// Maschine and Fremdleistung, each divided by the tier quantity.
			NPlot.LinePlot linePlot1 = new NPlot.LinePlot();
			NPlot.LinePlot linePlot2 = new NPlot.LinePlot();
			NPlot.LinePlot linePlot3 = new NPlot.LinePlot();
			NPlot.LinePlot linePlot4 = new NPlot.LinePlot();
			NPlot.LinePlot linePlot5 = new NPlot.LinePlot();
			NPlot.LinePlot linePlot6 = new NPlot.LinePlot();
			
			// One pair of arrays per curve, each sized to the tier count and later trimmed to the
			// tiers with a non-zero starting quantity, kept in collection order.
			Decimal[] mengeStck = new Decimal[Kalkulation.KalkulationCollection.Count];
			Decimal[] kostenStck = new Decimal[Kalkulation.KalkulationCollection.Count];

			Decimal[] mengeStck1 = new Decimal[Kalkulation.KalkulationCollection.Count];
			Decimal[] kostenStck1 = new Decimal[Kalkulation.KalkulationCollection.Count];

			Decimal[] mengeStck2 = new Decimal[Kalkulation.KalkulationCollection.Count];
			Decimal[] kostenStck2 = new Decimal[Kalkulation.KalkulationCollection.Count];

			Decimal[] mengeStck3 = new Decimal[Kalkulation.KalkulationCollection.Count];
			Decimal[] kostenStck3 = new Decimal[Kalkulation.KalkulationCollection.Count];

			Decimal[] mengeStck4 = new Decimal[Kalkulation.KalkulationCollection.Count];
			Decimal[] kostenStck4 = new Decimal[Kalkulation.KalkulationCollection.Count];

			Decimal[] mengeStck5 = new Decimal[Kalkulation.KalkulationCollection.Count];
			Decimal[] kostenStck5 = new Decimal[Kalkulation.KalkulationCollection.Count];

			// n counts the kept tiers and is also the next free slot, so kept tiers stay packed at
			// the front. For example, tiers with MengeAb 0, 100 and 500 end with n = 2 and entries
			// for 100 and 500.
			int n = 0;
			for (int i=0;i< Kalkulation.KalkulationCollection.Count;i++)
			{
				if (Kalkulation.KalkulationCollection[i].MengeAb.Wert == 0) continue;
				mengeStck[n] = Kalkulation.KalkulationCollection[i].MengeAb.Wert;
				// Per-unit cost is the tier's total divided by its starting quantity. For example,
				// a tier starting at 100 with Selbstkosten 250 gives 2.50. Tiers whose
				// MengeAb.Wert is zero are skipped, since this decimal division would throw.
				kostenStck[n] = Kalkulation.KalkulationCollection[i].Selbstkosten / Kalkulation.KalkulationCollection[i].MengeAb.Wert;
				
				// Every quantity array gets the same values; each curve still receives its own
				// array.
				mengeStck1[n] = Kalkulation.KalkulationCollection[i].MengeAb.Wert;
				kostenStck1[n] = Kalkulation.KalkulationCollection[i].SelbstkostenMitZuschlag / Kalkulation.KalkulationCollection[i].MengeAb.Wert;
				
				mengeStck2[n] = Kalkulation.KalkulationCollection[i].MengeAb.Wert;
				kostenStck2[n] = Kalkulation.KalkulationCollection[i].GesamtKostenMaterial / Kalkulation.KalkulationCollection[i].MengeAb.Wert; // Material

				mengeStck3[n] = Kalkulation.KalkulationCollection[i].MengeAb.Wert;
				kostenStck3[n] = Kalkulation.KalkulationCollection[i].GesamtKostenLohn / Kalkulation.KalkulationCollection[i].MengeAb.Wert; // Lohn

				mengeStck4[n] = Kalkulation.KalkulationCollection[i].MengeAb.Wert;
				kostenStck4[n] = Kalkulation.KalkulationCollection[i].GesamtKostenMaschine / Kalkulation.KalkulationCollection[i].MengeAb.Wert; // Maschine

				mengeStck5[n] = Kalkulation.KalkulationCollection[i].MengeAb.Wert;
				kostenStck5[n] = Kalkulation.KalkulationCollection[i].GesamtKostenFremdleistung / Kalkulation.KalkulationCollection[i].MengeAb.Wert; // Fremdleistung
				n++;
			}
			// Resizing to n cuts off the unused tail, which would otherwise stay zero and be
			// plotted as extra points at quantity 0 and cost 0; the loop keeps all twelve arrays
			// at the same length n.
			Array.Resize(ref mengeStck, n);
			Array.Resize(ref kostenStck, n);
			Array.Resize(ref mengeStck1, n);
			Array.Resize(ref kostenStck1, n);
			Array.Resize(ref mengeStck2, n);
			Array.Resize(ref kostenStck2, n);
			Array.Resize(ref mengeStck3, n);
			Array.Resize(ref kostenStck3, n);
			Array.Resize(ref mengeStck4, n);
			Array.Resize(ref kostenStck4, n);
			Array.Resize(ref mengeStck5, n);
			Array.Resize(ref kostenStck5, n);

			linePlot1.AbscissaData = mengeStck;
			linePlot1.OrdinateData = kostenStck;
			linePlot1.Color = Color.SteelBlue;
			linePlot1.Label = Sprachtools.Translate("Gesamtstückkosten o.F.");
			linePlot1.ShowInLegend = true;
			linePlot2.AbscissaData = mengeStck1;
			linePlot2.OrdinateData = kostenStck1;
			linePlot2.Color = Color.Red;
			linePlot2.Label = Sprachtools.Translate("Gesamtstückkosten m.F.");
			linePlot2.ShowInLegend = true;
			linePlot3.AbscissaData = mengeStck2;
			linePlot3.OrdinateData = kostenStck2;
			linePlot3.Color = Color.Blue;
			linePlot3.Label = Sprachtools.Translate("Materialkosten o.F.");
			linePlot3.ShowInLegend = true;
			linePlot4.AbscissaData = mengeStck3;
			linePlot4.OrdinateData = kostenStck3;
			linePlot4.Color = Color.Green;
			linePlot4.Label = Sprachtools.Translate("Lohnkosten o.F");
			linePlot4.ShowInLegend = true;
			linePlot5.AbscissaData = mengeStck4;
			linePlot5.OrdinateData = kostenStck4;
			linePlot5.Color = Color.Orange;
			linePlot5.Label = Sprachtools.Translate("Maschinenkosten o.F");
			linePlot5.ShowInLegend = true;
			linePlot6.AbscissaData = mengeStck5;
			linePlot6.OrdinateData = kostenStck5;
			linePlot6.Color = Color.Black;
			linePlot6.Label = Sprachtools.Translate("Fremdleistungkosten o.F");
			linePlot6.ShowInLegend = true;

			ucGrafik.Add(linePlot1);
			ucGrafik.Add(linePlot2);
			ucGrafik.Add(linePlot3);
			ucGrafik.Add(linePlot4);
			ucGrafik.Add(linePlot5);
			ucGrafik.Add(linePlot6);

			// Each new LinearAxis is built from the surface's current axis, then gets two decimal
			// places and a translated label before it replaces that axis.
			NPlot.LinearAxis xLabel = new NPlot.LinearAxis(ucGrafik.XAxis1);
			xLabel.NumberFormat = "{0:n2}";
			xLabel.Label = Sprachtools.Translate("Menge in {0}",  Kalkulation.Losgröße.AktEinheit.Einheitenzeichen);
			ucGrafik.XAxis1 = xLabel;

			NPlot.LinearAxis yLabel = new NPlot.LinearAxis(ucGrafik.YAxis1);
			yLabel.NumberFormat = "{0:n2}";
			// Unlike the unit set above, this label uses WKZ alone with no Kurzbez fallback, and
			// it reads User.Current directly rather than the user field.
			yLabel.Label = Sprachtools.Translate("Stückkosten in {0}", WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Währung.WKZ); 
			ucGrafik.YAxis1 = yLabel;

			// Redraws the surface so the new grid, curves and axes appear.
			ucGrafik.Refresh();
		}
		#region Component Designer generated code
		/// <summary>
		/// Disposes the designer container only when called with disposing true, then lets the base
		/// class release the control itself.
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
		#endregion
		
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucGrafik = new NPlot.Windows.PlotSurface2D();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucGrafik);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 216);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Grafik";
			// 
			// ucGrafik
			// 
			this.ucGrafik.AllowSelection = false;
			this.ucGrafik.AutoScaleAutoGeneratedAxes = false;
			this.ucGrafik.AutoScaleTitle = false;
			this.ucGrafik.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ucGrafik.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucGrafik.EinheitXAxis = null;
			this.ucGrafik.EinheitYAxis = "?";
			this.ucGrafik.Legend = null;
			this.ucGrafik.Location = new System.Drawing.Point(3, 16);
			this.ucGrafik.Name = "ucGrafik";
			this.ucGrafik.NksXLabel = 2;
			this.ucGrafik.NksYLabel = 2;
			this.ucGrafik.RightMenu = null;
			this.ucGrafik.ShowCoordinates = true;
			this.ucGrafik.Size = new System.Drawing.Size(426, 197);
			this.ucGrafik.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.ucGrafik.TabIndex = 0;
			this.ucGrafik.Title = "";
			this.ucGrafik.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucGrafik.XAxis1 = null;
			this.ucGrafik.XAxis2 = null;
			this.ucGrafik.YAxis1 = null;
			this.ucGrafik.YAxis2 = null;
			// 
			// KalkulationGrafikAuswertung
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "KalkulationGrafikAuswertung";
			this.Size = new System.Drawing.Size(432, 216);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
