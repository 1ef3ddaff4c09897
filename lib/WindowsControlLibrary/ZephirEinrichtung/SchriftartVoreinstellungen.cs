using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.ZephirEinrichtung
{
	/// <summary>
	/// Die voreingestellten Schriftarten der Textfelder: Textzeilen der Belege, Artikeltexte
	/// und Termintexte. Jeder Benutzer kann sie in der Tabelle "schriftartvoreinstellungen"
	/// (eine Zeile je Voreinstellungstyp und UserID) abweichend einstellen; Zeilen mit UserID 0
	/// gelten für alle Benutzer. Ohne Zeile gilt die eingebaute Vorgabe.
	/// </summary>
	public class SchriftartVoreinstellungen : SchriftartVoreinstellung
	{
		/// <summary>
		/// Die Typen der Voreinstellungen (Spalte SchriftartVoreinstellungsTypID).
		/// </summary>
		public const int TypBelegTextzeilen = 1;
		public const int TypArtikelTexte = 2;
		public const int TypTermine = 3;

		private static readonly object sperre = new object();
		private static readonly Dictionary<int, SchriftartVoreinstellungen> geladen = new Dictionary<int, SchriftartVoreinstellungen>();
		private static User geladenFür;

		private readonly int typ;

		protected SchriftartVoreinstellungen(int typ, string bezeichnung, Font font)
			: base(bezeichnung, font)
		{
			this.typ = typ;
		}

		/// <summary>
		/// Der Typ der Voreinstellung (SchriftartVoreinstellungsTypID).
		/// </summary>
		public int Typ
		{
			get { return typ; }
		}

		/// <summary>
		/// Schrift der Kopf-, Fuß- und Textpositionen der Belege.
		/// </summary>
		public static SchriftartVoreinstellungen BelegTextzeilen
		{
			get { return Get(TypBelegTextzeilen); }
		}

		/// <summary>
		/// Schrift der Kurz- und Langtexte der Artikel.
		/// </summary>
		public static SchriftartVoreinstellungen ArtikelTexte
		{
			get { return Get(TypArtikelTexte); }
		}

		/// <summary>
		/// Schrift der Termintexte.
		/// </summary>
		public static SchriftartVoreinstellungen Termine
		{
			get { return Get(TypTermine); }
		}

		/// <summary>
		/// Verwirft die gelesenen Voreinstellungen; sie werden beim nächsten Zugriff neu gelesen.
		/// </summary>
		public static void Reload()
		{
			lock (sperre)
			{
				geladen.Clear();
				geladenFür = null;
			}
		}

		/// <summary>
		/// Die Voreinstellung "typ" des angemeldeten Benutzers (einmal gelesen, dann gemerkt,
		/// bis sich ein anderer Benutzer anmeldet).
		/// </summary>
		private static SchriftartVoreinstellungen Get(int typ)
		{
			User user = User.Current;
			lock (sperre)
			{
				if (!ReferenceEquals(user, geladenFür))
				{
					geladen.Clear();
					geladenFür = user;
				}
				SchriftartVoreinstellungen voreinstellung;
				if (!geladen.TryGetValue(typ, out voreinstellung))
				{
					voreinstellung = Vorgabe(typ);
					if (user != null && user.Datenbankverbindung != null)
						voreinstellung.Laden(user);
					geladen[typ] = voreinstellung;
				}
				return voreinstellung;
			}
		}

		private static SchriftartVoreinstellungen Vorgabe(int typ)
		{
			switch (typ)
			{
				case TypBelegTextzeilen:
					return new SchriftartVoreinstellungen(typ, "Belegtextzeilen", new Font("Arial", 10f));
				case TypArtikelTexte:
					return new SchriftartVoreinstellungen(typ, "Artikeltexte", new Font("Arial", 10f));
				default:
					return new SchriftartVoreinstellungen(typ, "Termine", new Font("Microsoft Sans Serif", 8.25f));
			}
		}

		/// <summary>
		/// Liest die Zeile des Benutzers (oder, wenn er keine hat, die für alle Benutzer).
		/// </summary>
		private void Laden(User user)
		{
			IList row = user.Datenbankverbindung.getSingleRow_Raw(
				"SELECT aFontFamily, FontSize, SchriftFarbe FROM schriftartvoreinstellungen " +
				"WHERE SchriftartVoreinstellungsTypID=? AND (UserID=? OR UserID=0) ORDER BY UserID DESC LIMIT 1",
				new Parameter("SchriftartVoreinstellungsTypID", typ),
				new Parameter("UserID", user.ID));
			if (row == null || row.Count < 3)
				return;

			string familie = row[0] == null || row[0] is DBNull ? Font.FontFamily.Name : Convert.ToString(row[0]);
			float größe = row[1] == null || row[1] is DBNull ? Font.SizeInPoints : Convert.ToSingle(row[1]);
			if (größe <= 0)
				größe = Font.SizeInPoints;
			Font = new Font(familie, größe);
			if (row[2] != null && !(row[2] is DBNull))
				Farbe = Color.FromArgb(unchecked((int)(0xFF000000 | (uint)Convert.ToInt32(row[2]))));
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

		/// <summary>
		/// Die Schriftgröße in Punkt, gerundet (wie sie die Auswahl der Schriftgröße anbietet).
		/// </summary>
		public int FontSize
		{
			get { return font == null ? 0 : (int)Math.Round(font.SizeInPoints); }
		}

		public Color Farbe
		{
			get { return farbe; }
			set { farbe = value; }
		}

		/// <summary>
		/// Die Schriftfarbe (dasselbe wie Farbe).
		/// </summary>
		public Color SchriftFarbe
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
