using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
	/// <summary>
	/// Verlauf des Buchwerts über die Perioden eines Abschreibungsplans als Linie (x: Perioden, y: Buchwert von 0
	/// bis zum höchsten Wert); Init(null) leert die Grafik.
	/// </summary>
	public class GrafikAbschreibung : Control
	{
		private AbschreibungsPeriode[] perioden;

		public GrafikAbschreibung()
		{
			this.DoubleBuffered = true;
			this.BackColor = Color.White;
			this.ResizeRedraw = true;
		}

		public void Init(AbschreibungsPeriode[] Perioden)
		{
			this.perioden = Perioden;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.perioden == null || this.perioden.Length < 2)
				return;
			decimal max = 0;
			foreach (AbschreibungsPeriode p in this.perioden)
				max = Math.Max(max, p.Buchwert);
			if (max <= 0)
				return;
			const int rand = 30;
			float breite = Math.Max(1, this.ClientSize.Width - 2 * rand);
			float höhe = Math.Max(1, this.ClientSize.Height - 2 * rand);
			PointF[] punkte = new PointF[this.perioden.Length];
			for (int i = 0; i < this.perioden.Length; i++)
				punkte[i] = new PointF(rand + breite * i / (this.perioden.Length - 1), rand + höhe * (1 - (float)(this.perioden[i].Buchwert / max)));
			e.Graphics.DrawLine(Pens.Gray, rand, rand + höhe, rand + breite, rand + höhe);
			e.Graphics.DrawLine(Pens.Gray, rand, rand, rand, rand + höhe);
			e.Graphics.DrawLines(Pens.RoyalBlue, punkte);
			e.Graphics.DrawString(max.ToString("N2"), this.Font, Brushes.Black, 0, 0);
			AbschreibungsPeriode erste = this.perioden[0], letzte = this.perioden[this.perioden.Length - 1];
			e.Graphics.DrawString(erste.Monat + "/" + erste.Jahr, this.Font, Brushes.Black, rand, rand + höhe + 2);
			e.Graphics.DrawString(letzte.Monat + "/" + letzte.Jahr, this.Font, Brushes.Black, rand + breite - 40, rand + höhe + 2);
		}
	}
}
