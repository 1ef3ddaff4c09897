using System;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Zeichenfläche des Leitstands Einzelfertigung, soweit die Zeichenobjekte (MaschinenObjekt, AblageObjekt) sie brauchen:
	/// Anzeigemodus, Balkenbreite und die Umrechnung zwischen Pixeln und UTC-Zeit ((int)Anzeigemodus * 12 Pixel je Tag,
	/// gezählt ab dem ersten angezeigten Tag). Die volle Tafel (034 ZeichenPanel.cs) braucht das Leitstandformular und
	/// dessen Dialoge und bleibt außerhalb des Builds (README).
	/// </summary>
	public class ZeichenPanel : UserControl
	{
		public bool BreiteBalken = true;

		private Anzeigemodus.Art anzeigeModus = Anzeigemodus.Art.Woche_groß;
		private DateTime anzeigeVonLokal = DateTime.Today;
		private DateTime anzeigeBisLokal = DateTime.Today.AddDays(28);

		public Anzeigemodus.Art AnzeigeModus
		{
			get { return anzeigeModus; }
			set { anzeigeModus = value; }
		}

		/// <summary>
		/// Erster angezeigter Tag (lokale Zeit, ganze Tage)
		/// </summary>
		public DateTime AnzeigeVonLokal
		{
			get { return anzeigeVonLokal; }
			set { anzeigeVonLokal = value.Date; }
		}

		public DateTime AnzeigeBisLokal
		{
			get { return anzeigeBisLokal; }
			set { anzeigeBisLokal = value.Date; }
		}

		public DateTime AnzeigeVonUTC
		{
			get { return anzeigeVonLokal.ToUniversalTime(); }
		}

		public DateTime AnzeigeBisUTC
		{
			get { return anzeigeBisLokal.ToUniversalTime(); }
		}

		public int UTC2Offset(DateTime utc)
		{
			TimeSpan ts = utc - AnzeigeVonUTC;
			return (int)Math.Round(((int)anzeigeModus * 12) * ts.TotalDays, MidpointRounding.ToEven);
		}

		public DateTime Offset2UTC(int offset)
		{
			double d = TimeSpan.TicksPerDay / 12.0d / (int)anzeigeModus;
			TimeSpan ts = new TimeSpan((long)Math.Round(d * offset, MidpointRounding.ToEven));
			return AnzeigeVonUTC.Add(ts);
		}
	}
}
