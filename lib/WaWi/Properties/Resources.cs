using System.Collections.Generic;
using System.Drawing;

namespace WaWi.Properties
{
	/// <summary>
	/// Die Bilder der Warenwirtschaft für Knöpfe. Die Bilddateien fehlen im Quelltext; jede
	/// Eigenschaft liefert deshalb einen leeren, durchsichtigen Platzhalter von 16x16 Punkten
	/// (einmal je Name erzeugt), wie WindowsControlLibrary.Properties.Resources.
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

		/// <summary>Programmsymbol der Hilfsdienste für Artikel: die Bilddatei fehlt, die Maske behält das Standardsymbol.</summary>
		public static Icon Logo_32_32
		{
			get { return null; }
		}

		/// <summary>Zwei Pfeile gegeneinander (Werte tauschen).</summary>
		public static Bitmap Xchg
		{
			get { return Platzhalter("Xchg"); }
		}

		/// <summary>Fernglas (Suchen, GoBD-Export des Berichtsgenerators).</summary>
		public static Bitmap Fernglas
		{
			get { return Platzhalter("Fernglas"); }
		}

		/// <summary>Import (Spezialberichtslizenz verwalten).</summary>
		public static Bitmap import
		{
			get { return Platzhalter("import"); }
		}

		/// <summary>Neu laden (Artikel-/Stücklistenauskunft).</summary>
		public static Bitmap reload
		{
			get { return Platzhalter("reload"); }
		}

		/// <summary>Drucken (Artikel-/Stücklistenauskunft).</summary>
		public static Bitmap drucker
		{
			get { return Platzhalter("drucker"); }
		}

		/// <summary>Hilfe (Artikel-/Stücklistenauskunft).</summary>
		public static Bitmap help
		{
			get { return Platzhalter("help"); }
		}

		/// <summary>Beenden (Artikel-/Stücklistenauskunft).</summary>
		public static Bitmap exit
		{
			get { return Platzhalter("exit"); }
		}
	}
}
