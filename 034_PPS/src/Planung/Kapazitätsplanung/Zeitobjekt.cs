using System.Drawing;


namespace PPS.Planung.Kapazitätsplanung

{
	#region Zeichenobjekt
	/// <summary>
	/// Zeitobjekt. Ein Zeitobjekt, wie es zB die Fertigungsauftragsplanung benötigt.
	/// </summary>
	public class Zeitobjekt : IZeichenobjekt
	{
		/// <summary>
		/// Der Rahmen.
		/// </summary>
		private Rectangle rect;

		/// <summary>
		/// Die Beschriftung.
		/// </summary>
		private string beschriftung;

		/// <summary>
		/// Der ToolTip.
		/// </summary>
		private string toolTip;

		/// <summary>
		/// Ein Brush.
		/// </summary>
		private static readonly SolidBrush SharedBrush = new SolidBrush(Color.Black);

		/// <summary>
		/// Der gemeinsame Stift.
		/// </summary>
		private static readonly Pen SharedPen = new Pen(SharedBrush, 1.0f);

		/// <summary>
		/// Die gemeinsame Schriftart.
		/// </summary>
		private static readonly Font SharedFont = new Font("Arial", 7f);

		/// <summary>
		/// Das gemeinsame StringFormat.
		/// </summary>
		private static readonly StringFormat SharedFormat = new StringFormat();

		/// <summary>
		/// Ein Brush.
		/// </summary>
		private SolidBrush sb = SharedBrush;

		/// <summary>
		/// Der Stift.
		/// </summary>
		private Pen blackPen;

		/// <summary>
		/// Die Schriftart.
		/// </summary>
		private Font font = SharedFont;

		/// <summary>
		/// Das StringFormat.
		/// </summary>
		private StringFormat sf = SharedFormat;

		/// <summary>
		/// Initializes a new instance of the Zeitobjekt class.
		/// </summary>
		/// <param name="rect">Der Rahmen.</param>
		/// <param name="beschriftung">Die Beschriftung.</param>
		public Zeitobjekt(Rectangle rect, string beschriftung)
		{
			// The pen and the label share one black brush, so frame and text always have the same
			// colour.
			this.blackPen = SharedPen;
			this.rect = rect;
			this.beschriftung = beschriftung;
			this.sf.Alignment = StringAlignment.Center;
			this.sf.LineAlignment = StringAlignment.Center;
			// The short constructor sets an empty tooltip rather than null.
			this.toolTip = "";
		}

		/// <summary>
		/// Initializes a new instance of the Zeitobjekt class.
		/// </summary>
		/// <param name="rect">Der Rahmen.</param>
		/// <param name="beschriftung">Die Beschriftung.</param>
		/// <param name="toolTip">Der ToolTip.</param>
		public Zeitobjekt(Rectangle rect, string beschriftung, string toolTip)
		{
			this.blackPen = SharedPen;
			this.rect = rect;
			this.beschriftung = beschriftung;
			this.sf.Alignment = StringAlignment.Center;
			this.sf.LineAlignment = StringAlignment.Center;
			this.toolTip = toolTip;
		}

		/// <summary>
		/// Gibt den Rahmen zurück. Nur lesbar.
		/// </summary>
		public Rectangle Rect
		{
			get
			{
				return this.rect;
			}
		}

		/// <summary>
		/// Zeichnet das Objekt.
		/// </summary>
		/// <param name="g">Das Grafikobjekt.</param>
		/// <param name="x">X-Koordinate.</param>
		/// <param name="y">Y-Koordinate.</param>
		public void Draw(Graphics g, int x, int y)
		{
			// x and y are not used; the box is always drawn at its own rectangle.
			g.DrawRectangle(this.blackPen, this.rect);

			// The label is centred in both directions inside the frame and clipped to it.
			g.DrawString(
				this.beschriftung,
				this.font,
				this.sb,
				this.rect,
				this.sf);
		}
	}
	#endregion
}
