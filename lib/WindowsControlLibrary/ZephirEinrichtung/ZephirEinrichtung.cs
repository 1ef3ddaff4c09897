using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.ZephirEinrichtung
{
	/// <summary>
	/// Die allgemeinen Einstellungen des Mandanten (Tabelle "zephireinrichtung", eine Zeile):
	/// vor allem die Nachkommastellen, mit denen Mengen, Preise und Beträge angezeigt werden.
	/// GetEinrichtung() liefert die Einstellungen des angemeldeten Benutzers; sie werden einmal
	/// gelesen und mit Reload() neu geladen.
	/// </summary>
	public class ZephirEinrichtung
	{
		/// <summary>
		/// Größter Betrag, den die Mengenspalten der Datenbank aufnehmen (DECIMAL mit 15 Vorkommastellen).
		/// </summary>
		private const decimal MaxMenge = 999999999999999m;

		private static ZephirEinrichtung aktuelle;
		private static DB_Connection aktuelleVerbindung;
		private static readonly object sperre = new object();

		private readonly User user;

		private int mengenangabenNKS = 2;
		private int mengenAnzeigeMinNKS = 0;
		private int einzelpreiseNKS = 2;
		private int währungsangabenNKS = 2;
		private int umrechnungsfaktorMengeNKS = 4;
		private int zeitangabenNKS = 2;
		// Nachkommastellen der Produktion (Mengen, Einzelpreise) und des Verkaufs (Einzelpreise): eigene Einstellungen,
		// ohne Wert (NULL) die allgemeinen Mengen- bzw. Einzelpreis-Nachkommastellen.
		private int? mengenangabenNKS_PPS;
		private int? einzelpreiseNKS_PPS;
		private int? einzelpreiseNKS_VK;
		private int etikettenDruckerDPI = 203;
		private string fernsteuerungsExecutable = "";

		protected ZephirEinrichtung(User user)
		{
			this.user = user;
		}

		#region Laden

		/// <summary>
		/// Die Einstellungen des angemeldeten Benutzers (User.Current).
		/// </summary>
		public static ZephirEinrichtung GetEinrichtung()
		{
			return GetEinrichtung(User.Current);
		}

		/// <summary>
		/// Die Einstellungen des Mandanten, an dem "user" angemeldet ist.
		/// </summary>
		public static ZephirEinrichtung GetEinrichtung(User user)
		{
			if (user == null)
				throw new ArgumentNullException("user");
			lock (sperre)
			{
				DB_Connection verbindung = user.Datenbankverbindung;
				if (aktuelle == null || !ReferenceEquals(aktuelleVerbindung, verbindung))
				{
					ZephirEinrichtung neu = new global::WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung(user);
					neu.Load();
					aktuelle = neu;
					aktuelleVerbindung = verbindung;
				}
				return aktuelle;
			}
		}

		/// <summary>
		/// Liest die Einstellungen aus der Tabelle zephireinrichtung; fehlt die Zeile, bleiben
		/// die Voreinstellungen.
		/// </summary>
		public void Load()
		{
			IList row = user.Datenbankverbindung.getSingleRow(
				"SELECT MengenangabenNKS, MengenAnzeigeMinNKS, EinzelpreiseNKS, WaehrungsangabenNKS, aFernsteuerungsExecutable, UmrechnungsfaktorMengeNKS, EtikettendruckerDPI, " +
				"MengenangabenNKS_PPS, EinzelpreiseNKS_PPS, EinzelpreiseNKS_VK, ZeitangabenNKS FROM zephireinrichtung ORDER BY ZephireinrichtungID LIMIT 1");
			if (row == null || row.Count < 11)
				return;
			mengenangabenNKS = ToInt(row[0], mengenangabenNKS);
			mengenAnzeigeMinNKS = ToInt(row[1], mengenAnzeigeMinNKS);
			einzelpreiseNKS = ToInt(row[2], einzelpreiseNKS);
			währungsangabenNKS = ToInt(row[3], währungsangabenNKS);
			fernsteuerungsExecutable = row[4] == null || row[4] is DBNull ? "" : Convert.ToString(row[4]);
			umrechnungsfaktorMengeNKS = ToInt(row[5], umrechnungsfaktorMengeNKS);
			etikettenDruckerDPI = ToInt(row[6], etikettenDruckerDPI);
			mengenangabenNKS_PPS = row[7] == null || row[7] is DBNull ? null : Convert.ToInt32(row[7]);
			einzelpreiseNKS_PPS = row[8] == null || row[8] is DBNull ? null : Convert.ToInt32(row[8]);
			einzelpreiseNKS_VK = row[9] == null || row[9] is DBNull ? null : Convert.ToInt32(row[9]);
			zeitangabenNKS = ToInt(row[10], 2);
		}

		/// <summary>
		/// Liest die Einstellungen neu (nachdem sie in der Einrichtung geändert wurden).
		/// </summary>
		public void Reload()
		{
			Load();
		}

		private static int ToInt(object wert, int vorgabe)
		{
			if (wert == null || wert is DBNull)
				return vorgabe;
			return Convert.ToInt32(wert);
		}

		#endregion

		#region Nachkommastellen

		/// <summary>
		/// Nachkommastellen von Mengenangaben.
		/// </summary>
		public int MengenangabenNKS
		{
			get { return mengenangabenNKS; }
		}

		/// <summary>
		/// Mindestzahl der angezeigten Nachkommastellen von Mengen.
		/// </summary>
		public int MengenAnzeigeMinNKS
		{
			get { return Math.Min(mengenAnzeigeMinNKS, mengenangabenNKS); }
		}

		/// <summary>
		/// Nachkommastellen von Einzelpreisen.
		/// </summary>
		public int EinzelpreiseNKS
		{
			get { return einzelpreiseNKS; }
		}

		/// <summary>
		/// Nachkommastellen von Währungsbeträgen (Summen, Salden).
		/// </summary>
		public int WährungsangabenNKS
		{
			get { return währungsangabenNKS; }
		}

		/// <summary>
		/// Nachkommastellen von Zeitangaben.
		/// </summary>
		public int ZeitangabenNKS
		{
			get { return zeitangabenNKS; }
		}

		/// <summary>
		/// Nachkommastellen von Mengen der Produktion (ohne eigene Einstellung die der Mengenangaben).
		/// </summary>
		public int MengenAngabenNKS_PPS
		{
			get { return mengenangabenNKS_PPS ?? mengenangabenNKS; }
		}

		/// <summary>
		/// Größte Zahl der Nachkommastellen, die eine Menge haben kann (auch nach dem Umrechnen
		/// zwischen Einheiten).
		/// </summary>
		public int MengenAngabenMaxNKS
		{
			get { return Math.Max(Math.Max(mengenangabenNKS, MengenAngabenNKS_PPS), umrechnungsfaktorMengeNKS); }
		}

		public int MengenAnzeigenMinNKS_PPS
		{
			get { return MengenAnzeigeMinNKS; }
		}

		/// <summary>Nachkommastellen von Einzelpreisen der Produktion (ohne eigene Einstellung die der Einzelpreise).</summary>
		public int EinzelpreiseNKS_PPS
		{
			get { return einzelpreiseNKS_PPS ?? einzelpreiseNKS; }
		}

		/// <summary>Nachkommastellen von Einzelpreisen des Verkaufs (ohne eigene Einstellung die der Einzelpreise).</summary>
		public int EinzelpreiseNKS_VK
		{
			get { return einzelpreiseNKS_VK ?? einzelpreiseNKS; }
		}

		/// <summary>
		/// Formatzeichenfolge für Mengen, z.B. "N3".
		/// </summary>
		public string MengenangabenFormat
		{
			get { return "N" + mengenangabenNKS; }
		}

		public string EinzelpreiseFormat
		{
			get { return "N" + einzelpreiseNKS; }
		}

		public string WährungsangabenFormat
		{
			get { return "N" + währungsangabenNKS; }
		}

		#endregion

		#region Weitere Einstellungen

		/// <summary>
		/// Auflösung des Etikettendruckers (203 oder 300 dpi).
		/// </summary>
		public int EtikettenDruckerDPI
		{
			get { return etikettenDruckerDPI; }
		}

		/// <summary>
		/// Das Programm für die Fernwartung.
		/// </summary>
		public string FernsteuerungsExecutable
		{
			get { return fernsteuerungsExecutable; }
		}

		#endregion

		/// <summary>
		/// Wirft eine ApplicationException, wenn "menge" nicht in eine Mengenspalte der Datenbank
		/// passt (zu groß oder mit mehr Nachkommastellen als eingestellt).
		/// </summary>
		public void TestMengenangabe(decimal menge)
		{
			if (Math.Abs(menge) > MaxMenge)
				throw new ApplicationException(string.Format("Die Menge {0} ist zu groß.", menge));
			if (Math.Round(menge, MengenAngabenMaxNKS) != menge)
				throw new ApplicationException(string.Format("Die Menge {0} hat mehr als {1} Nachkommastellen.", menge, MengenAngabenMaxNKS));
		}
	}
}
