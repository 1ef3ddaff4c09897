using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Grundfläche der Feinterminierung (ZeichnenPanel): Ecke mit den Sprungknöpfen, Zeitleiste, Ressourcenspalte,
	/// Plantafel und die beiden Rollbalken. Die abgeleitete Tafel zeichnet in ihrem Paint in die drei Bilder,
	/// die Panels kopieren sie auf den Bildschirm.
	/// </summary>
	public class BasePlantafel : UserControl
	{
		protected Graphics graphicsTafel;
		protected Image imageTafel;
		protected Graphics graphicsZeit;
		protected Image imageZeit;
		protected Graphics graphicsRessource;
		protected Image imageRessource;

		protected int offsetX;
		protected int offsetY;
		protected bool fullDraw = true;
		protected bool parentWindowFocused = true;

		private DateTime anzeigeVonLokal = DateTime.Today;
		private DateTime anzeigeBisLokal = DateTime.Today.AddDays(28);

		protected Panel panelEcke;
		protected Panel panelOben;
		protected DoubleBufferingPanel panelZeit;
		protected DoubleBufferingPanel panelRessource;
		protected DoubleBufferingPanel panelTafel;
		protected HScrollBar hScrollBar;
		protected VScrollBar vScrollBar;
		protected ToolTip toolTip;
		private System.ComponentModel.IContainer basisComponents;

		public BasePlantafel()
		{
			this.basisComponents = new System.ComponentModel.Container();
			this.panelEcke = new Panel();
			this.panelOben = new Panel();
			this.panelZeit = new DoubleBufferingPanel();
			this.panelRessource = new DoubleBufferingPanel();
			this.panelTafel = new DoubleBufferingPanel();
			this.hScrollBar = new HScrollBar();
			this.vScrollBar = new VScrollBar();
			this.toolTip = new ToolTip(this.basisComponents);
			this.SuspendLayout();

			this.panelEcke.Dock = DockStyle.Left;
			this.panelEcke.Width = 190;
			this.panelEcke.Name = "panelEcke";
			this.panelZeit.Dock = DockStyle.Fill;
			this.panelZeit.Name = "panelZeit";
			this.panelOben.Dock = DockStyle.Top;
			this.panelOben.Height = 40;
			this.panelOben.Controls.Add(this.panelZeit);
			this.panelOben.Controls.Add(this.panelEcke);
			this.panelRessource.Dock = DockStyle.Left;
			this.panelRessource.Width = 190;
			this.panelRessource.Name = "panelRessource";
			this.panelTafel.Dock = DockStyle.Fill;
			this.panelTafel.Name = "panelTafel";
			this.hScrollBar.Dock = DockStyle.Bottom;
			this.vScrollBar.Dock = DockStyle.Right;

			this.Controls.Add(this.panelTafel);
			this.Controls.Add(this.panelRessource);
			this.Controls.Add(this.panelOben);
			this.Controls.Add(this.hScrollBar);
			this.Controls.Add(this.vScrollBar);

			this.panelTafel.Paint += new PaintEventHandler(panelTafel_Paint);
			this.panelZeit.Paint += new PaintEventHandler(panelZeit_Paint);
			this.panelRessource.Paint += new PaintEventHandler(panelRessource_Paint);
			this.panelTafel.Resize += new EventHandler(Flächen_Resize);
			this.panelZeit.Resize += new EventHandler(Flächen_Resize);
			this.panelRessource.Resize += new EventHandler(Flächen_Resize);
			this.hScrollBar.Scroll += new ScrollEventHandler(hScrollBar_Scroll);
			this.vScrollBar.Scroll += new ScrollEventHandler(vScrollBar_Scroll);
			this.Size = new Size(900, 600);
			this.ResumeLayout(false);
			BilderAnlegen();
		}

		/// <summary>
		/// Erster angezeigter Tag (lokale Zeit)
		/// </summary>
		public DateTime AnzeigeVonLokal
		{
			get { return anzeigeVonLokal; }
			set { anzeigeVonLokal = value; }
		}

		/// <summary>
		/// Ende der Anzeige (lokale Zeit)
		/// </summary>
		public DateTime AnzeigeBisLokal
		{
			get { return anzeigeBisLokal; }
			set { anzeigeBisLokal = value; }
		}

		public bool ParentWindowFocused
		{
			get { return parentWindowFocused; }
			set { parentWindowFocused = value; }
		}

		/// <summary>
		/// Legt die drei Bilder in der Größe ihrer Panels neu an (bei Breite oder Höhe 0 bleiben die alten).
		/// </summary>
		protected void BilderAnlegen()
		{
			imageTafel = NeuesBild(panelTafel, imageTafel, ref graphicsTafel);
			imageZeit = NeuesBild(panelZeit, imageZeit, ref graphicsZeit);
			imageRessource = NeuesBild(panelRessource, imageRessource, ref graphicsRessource);
			fullDraw = true;
		}

		private static Image NeuesBild(Panel panel, Image alt, ref Graphics graphics)
		{
			if (panel.Width <= 0 || panel.Height <= 0)
			{
				if (alt != null)
					return alt;
				Bitmap leer = new Bitmap(1, 1);
				graphics = Graphics.FromImage(leer);
				return leer;
			}
			Bitmap bild = new Bitmap(panel.Width, panel.Height);
			graphics = Graphics.FromImage(bild);
			graphics.Clear(Color.White);
			return bild;
		}

		private void Flächen_Resize(object sender, EventArgs e)
		{
			BilderAnlegen();
			this.Invalidate(true);
		}

		private static void BildZeigen(PaintEventArgs e, Image bild, Graphics graphics, Panel panel, bool löschen)
		{
			if (bild == null)
				return;
			e.Graphics.DrawImageUnscaled(bild, 0, 0, panel.Width, panel.Height);
			// nach dem Kopieren wird das Bild für den nächsten Durchgang geleert
			if (löschen && graphics != null)
				graphics.Clear(Color.White);
		}

		private void panelTafel_Paint(object sender, PaintEventArgs e)
		{
			BildZeigen(e, imageTafel, graphicsTafel, panelTafel, parentWindowFocused);
		}

		private void panelZeit_Paint(object sender, PaintEventArgs e)
		{
			BildZeigen(e, imageZeit, graphicsZeit, panelZeit, parentWindowFocused);
		}

		private void panelRessource_Paint(object sender, PaintEventArgs e)
		{
			BildZeigen(e, imageRessource, graphicsRessource, panelRessource, parentWindowFocused);
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			if (e.NewValue < 0)
				return;
			offsetX = e.NewValue;
			fullDraw = true;
			this.Invalidate(true);
		}

		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			if (e.NewValue < 0)
				return;
			offsetY = e.NewValue;
			fullDraw = true;
			this.Invalidate(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && basisComponents != null)
				basisComponents.Dispose();
			base.Dispose(disposing);
		}
	}
}
