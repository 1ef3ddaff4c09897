using System.Drawing;

namespace WindowsControlLibrary.ZephirEinrichtung
{
	/// <summary>
	/// Die voreingestellten Schriftarten der Textfelder: Textzeilen der Belege, Artikeltexte
	/// und Termintexte.
	/// </summary>
	public static class SchriftartVoreinstellungen
	{
		private static readonly SchriftartVoreinstellung belegTextzeilen = new SchriftartVoreinstellung("Belegtextzeilen", new Font("Arial", 10f));
		private static readonly SchriftartVoreinstellung artikelTexte = new SchriftartVoreinstellung("Artikeltexte", new Font("Arial", 10f));
		private static readonly SchriftartVoreinstellung termine = new SchriftartVoreinstellung("Termine", new Font("Microsoft Sans Serif", 8.25f));

		/// <summary>
		/// Schrift der Kopf-, Fuß- und Textpositionen der Belege.
		/// </summary>
		public static SchriftartVoreinstellung BelegTextzeilen
		{
			get { return belegTextzeilen; }
		}

		/// <summary>
		/// Schrift der Kurz- und Langtexte der Artikel.
		/// </summary>
		public static SchriftartVoreinstellung ArtikelTexte
		{
			get { return artikelTexte; }
		}

		/// <summary>
		/// Schrift der Termintexte.
		/// </summary>
		public static SchriftartVoreinstellung Termine
		{
			get { return termine; }
		}
	}

	/// <summary>
	/// Eine voreingestellte Schrift: Schriftart, -größe und -stil sowie die Farbe.
	/// </summary>
	public class SchriftartVoreinstellung
	{
		private readonly string bezeichnung;
		private Font font;
		private Color farbe = Color.Black;

		public SchriftartVoreinstellung(string bezeichnung, Font font)
		{
			this.bezeichnung = bezeichnung;
			this.font = font;
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
		}

		public Font Font
		{
			get { return font; }
			set { if (value != null) font = value; }
		}

		public Color Farbe
		{
			get { return farbe; }
			set { farbe = value; }
		}

		public override string ToString()
		{
			return bezeichnung;
		}
	}
}
