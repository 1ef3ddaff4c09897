using System.Collections.Generic;
using System.Drawing;

namespace WindowsControlLibrary.Properties
{
	/// <summary>
	/// Die Bilder der WindowsControlLibrary für Knöpfe und Menüs. Die Bilddateien fehlen im
	/// Quelltext; jede Eigenschaft liefert deshalb einen leeren, durchsichtigen Platzhalter
	/// von 16x16 Punkten (einmal je Name erzeugt).
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Bitmap> bilder = new Dictionary<string, Bitmap>();

		private static Bitmap Platzhalter(string name)
		{
			lock (bilder)
			{
				Bitmap bild;
				if (!bilder.TryGetValue(name, out bild))
				{
					bild = new Bitmap(16, 16);
					using (Graphics g = Graphics.FromImage(bild))
						g.Clear(Color.Transparent);
					bilder[name] = bild;
				}
				return bild;
			}
		}

		private static Icon symbol;

		private static Icon Symbol(int größe)
		{
			lock (bilder)
			{
				if (symbol == null)
				{
					using (Bitmap bild = new Bitmap(größe, größe))
					{
						using (Graphics g = Graphics.FromImage(bild))
							g.Clear(Color.Transparent);
						using (Icon tmp = Icon.FromHandle(bild.GetHicon()))
							symbol = (Icon)tmp.Clone();
					}
				}
				return symbol;
			}
		}

		public static Bitmap abschliessen
		{
			get { return Platzhalter("abschliessen"); }
		}

		public static Bitmap Artikeldaten
		{
			get { return Platzhalter("Artikeldaten"); }
		}

		public static Bitmap Bericht
		{
			get { return Platzhalter("Bericht"); }
		}

		public static Bitmap Grafik
		{
			get { return Platzhalter("Grafik"); }
		}

		public static Bitmap beleg
		{
			get { return Platzhalter("beleg"); }
		}

		public static Bitmap berichtigt
		{
			get { return Platzhalter("berichtigt"); }
		}

		public static Bitmap Brieferstellen
		{
			get { return Platzhalter("Brieferstellen"); }
		}

		public static Bitmap Buch
		{
			get { return Platzhalter("Buch"); }
		}

		public static Bitmap Diskette_grau
		{
			get { return Platzhalter("Diskette_grau"); }
		}

		public static Bitmap drucker
		{
			get { return Platzhalter("drucker"); }
		}

		public static Bitmap elster2
		{
			get { return Platzhalter("elster2"); }
		}

		public static Bitmap Funktionen
		{
			get { return Platzhalter("Funktionen"); }
		}

		public static Bitmap Haken
		{
			get { return Platzhalter("Haken"); }
		}

		public static Bitmap import
		{
			get { return Platzhalter("import"); }
		}

		public static Bitmap info
		{
			get { return Platzhalter("info"); }
		}

		public static Bitmap ok
		{
			get { return Platzhalter("ok"); }
		}

		public static Bitmap open_folder
		{
			get { return Platzhalter("open_folder"); }
		}

		public static Bitmap reload
		{
			get { return Platzhalter("reload"); }
		}

		public static Bitmap reparieren
		{
			get { return Platzhalter("reparieren"); }
		}

		public static Bitmap vor
		{
			get { return Platzhalter("vor"); }
		}

		public static Bitmap Vortrag
		{
			get { return Platzhalter("Vortrag"); }
		}

		/// <summary>
		/// Das Programmsymbol (Platzhalter: das Bild fehlt im Quelltext).
		/// </summary>
		public static Icon ZephirIcon_32_32
		{
			get { return Symbol(32); }
		}

		public static Bitmap zurück
		{
			get { return Platzhalter("zurück"); }
		}

		public static Bitmap überführen
		{
			get { return Platzhalter("überführen"); }
		}

		public static Bitmap Überführen_neu
		{
			get { return Platzhalter("Überführen_neu"); }
		}
	}
}
