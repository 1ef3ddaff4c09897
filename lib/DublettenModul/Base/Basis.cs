using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace DublettenModul.Base
{
	/// <summary>
	/// Die Suche nach Dubletten einer Tabelle (Datei > Dienste > Duplikatsprüfung): Testen liest die
	/// Datensätze mit den gewählten Feldern und vergleicht jedes Paar; ein Paar ist eine Dublette, wenn
	/// die mittlere Ähnlichkeit seiner Felder (in Prozent, nach der Editierdistanz, ohne Groß-/
	/// Kleinschreibung) die Schwelle erreicht. Die Suche läuft in einem eigenen Thread; fortgeschritten
	/// meldet jeden geprüften Datensatz, objerstellt den Aufbau der Liste, thexit das Ende (auch nach
	/// SetExit). ShowForm zeigt die gefundenen Gruppen.
	/// </summary>
	public abstract class Basis
	{
		public delegate void fortschEH(int Fortschritt, int AnzahlTests, int AnzahlDubletten);
		public delegate void listeEH(int Aktuell, int Gesamt);
		public delegate void thexeh();

		public event fortschEH fortgeschritten;
		public event listeEH objerstellt;
		public event thexeh thexit;

		/// <summary>
		/// [0] die Spalten (Schlüssel der Felder), [1] ihre Anzeigenamen, je am selben Index.
		/// </summary>
		public ArrayList[] textColumns;

		/// <summary>
		/// Bedingung, die an die Abfrage angehängt wird (z.B. " WHERE LieferantID = 5"); leer: alle.
		/// </summary>
		public string Append = "";

		private volatile bool exit;
		private SynchronizationContext kontext;
		private List<string> felder = new List<string>();
		private List<List<Datensatz>> dubletten = new List<List<Datensatz>>();

		/// <summary>
		/// Ein gelesener Datensatz: ID und die Werte der gewählten Felder.
		/// </summary>
		public class Datensatz
		{
			public int ID;
			public string[] Werte;
		}

		protected Basis(string[] spalten, string[] namen)
		{
			textColumns = new ArrayList[] { new ArrayList(spalten), new ArrayList(namen) };
		}

		/// <summary>
		/// Die Tabelle(n) der Abfrage mit Alias (FROM-Teil).
		/// </summary>
		protected abstract string Quelle { get; }

		/// <summary>
		/// Die ID-Spalte der Abfrage.
		/// </summary>
		protected abstract string IDSpalte { get; }

		/// <summary>
		/// Die feste Bedingung der Tabelle (z.B. nur Kunden), ohne WHERE; leer: keine.
		/// </summary>
		protected virtual string Bedingung
		{
			get { return ""; }
		}

		/// <summary>
		/// Titel der Ergebnisliste.
		/// </summary>
		protected abstract string Titel { get; }

		/// <summary>
		/// Die gefundenen Gruppen von Dubletten (nach dem Ende der Suche).
		/// </summary>
		public List<List<Datensatz>> Dubletten
		{
			get { return dubletten; }
		}

		public List<string> Felder
		{
			get { return felder; }
		}

		/// <summary>
		/// Startet die Suche mit der Schwelle (Prozent) über die Felder (Schlüssel aus textColumns[0]).
		/// </summary>
		public void Testen(int Schwelle, List<string> Suchfelder)
		{
			foreach (string feld in Suchfelder)
			{
				if (!textColumns[0].Contains(feld))
					throw new ArgumentException(Sprachtools.Translate("Unbekanntes Feld: ") + feld);
			}
			felder = new List<string>(Suchfelder);
			exit = false;
			kontext = SynchronizationContext.Current;
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			List<Datensatz> daten = Lesen(dbConn);
			Thread thread = new Thread(delegate() { Suchen(Schwelle, daten); });
			thread.IsBackground = true;
			thread.Start();
		}

		public void SetExit()
		{
			exit = true;
		}

		private List<Datensatz> Lesen(DB_Connection dbConn)
		{
			string where = Bedingung;
			string anhang = Append ?? "";
			if (where.Length > 0)
			{
				if (anhang.Trim().StartsWith("WHERE", StringComparison.OrdinalIgnoreCase))
					anhang = " AND " + anhang.Trim().Substring(5);
				where = " WHERE " + where;
			}
			List<Datensatz> daten = new List<Datensatz>();
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT " + IDSpalte + "," + string.Join(",", felder.ToArray()) + " FROM " + Quelle + where + anhang + " ORDER BY " + IDSpalte))
			{
				while (dr.Read())
				{
					Datensatz d = new Datensatz();
					d.ID = Convert.ToInt32(dr.GetValue(0));
					d.Werte = new string[felder.Count];
					for (int i = 0; i < felder.Count; i++)
						d.Werte[i] = dr.IsDBNull(i + 1) ? "" : Convert.ToString(dr.GetValue(i + 1)).Trim();
					daten.Add(d);
				}
			}
			return daten;
		}

		private void Suchen(int schwelle, List<Datensatz> daten)
		{
			try
			{
				dubletten = new List<List<Datensatz>>();
				int[] gruppe = new int[daten.Count];
				for (int i = 0; i < gruppe.Length; i++)
					gruppe[i] = -1;
				int anzahl = 0;
				for (int i = 0; i < daten.Count && !exit; i++)
				{
					if (!Leer(daten[i]))
					{
						for (int j = i + 1; j < daten.Count && !exit; j++)
						{
							if (gruppe[j] >= 0 || Leer(daten[j]) || Ähnlichkeit(daten[i], daten[j]) < schwelle)
								continue;
							if (gruppe[i] < 0)
							{
								gruppe[i] = dubletten.Count;
								dubletten.Add(new List<Datensatz> { daten[i] });
							}
							gruppe[j] = gruppe[i];
							dubletten[gruppe[i]].Add(daten[j]);
							anzahl++;
						}
					}
					int fortschritt = i + 1;
					int dubl = anzahl;
					Melden(delegate { if (fortgeschritten != null) fortgeschritten(fortschritt, daten.Count, dubl); });
				}
				for (int i = 0; i < dubletten.Count && !exit; i++)
				{
					int aktuell = i + 1;
					Melden(delegate { if (objerstellt != null) objerstellt(aktuell, dubletten.Count); });
				}
			}
			finally
			{
				Melden(delegate { if (thexit != null) thexit(); });
			}
		}

		private void Melden(SendOrPostCallback aufruf)
		{
			if (kontext != null)
				kontext.Post(aufruf, null);
			else
				aufruf(null);
		}

		private static bool Leer(Datensatz d)
		{
			foreach (string wert in d.Werte)
			{
				if (wert.Length > 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Die mittlere Ähnlichkeit (0 bis 100) der Felder zweier Datensätze.
		/// </summary>
		public static int Ähnlichkeit(Datensatz a, Datensatz b)
		{
			if (a.Werte.Length == 0)
				return 0;
			int summe = 0;
			for (int i = 0; i < a.Werte.Length; i++)
				summe += Ähnlichkeit(a.Werte[i], b.Werte[i]);
			return summe / a.Werte.Length;
		}

		/// <summary>
		/// Die Ähnlichkeit zweier Texte in Prozent: 100 weniger der Anteil der Editierdistanz an der
		/// Länge des längeren Textes (ohne Groß-/Kleinschreibung; zwei leere Texte sind gleich).
		/// </summary>
		public static int Ähnlichkeit(string a, string b)
		{
			a = (a ?? "").Trim().ToLowerInvariant();
			b = (b ?? "").Trim().ToLowerInvariant();
			int länge = Math.Max(a.Length, b.Length);
			if (länge == 0)
				return 100;
			int[] vorher = new int[b.Length + 1];
			int[] aktuell = new int[b.Length + 1];
			for (int j = 0; j <= b.Length; j++)
				vorher[j] = j;
			for (int i = 1; i <= a.Length; i++)
			{
				aktuell[0] = i;
				for (int j = 1; j <= b.Length; j++)
				{
					int kosten = a[i - 1] == b[j - 1] ? 0 : 1;
					aktuell[j] = Math.Min(Math.Min(aktuell[j - 1] + 1, vorher[j] + 1), vorher[j - 1] + kosten);
				}
				int[] t = vorher;
				vorher = aktuell;
				aktuell = t;
			}
			return (länge - vorher[b.Length]) * 100 / länge;
		}

		/// <summary>
		/// Zeigt die gefundenen Gruppen: je Gruppe die Datensätze mit ihrer ID und den Feldern.
		/// </summary>
		public void ShowForm()
		{
			Form form = new Form();
			form.Text = Titel + " - " + Sprachtools.Translate("Dubletten: ") + dubletten.Count.ToString();
			form.Size = new Size(700, 450);
			ListView lv = new ListView();
			lv.Dock = DockStyle.Fill;
			lv.View = View.Details;
			lv.FullRowSelect = true;
			lv.Columns.Add(Sprachtools.Translate("Gruppe"), 60);
			lv.Columns.Add("ID", 60);
			foreach (string feld in felder)
				lv.Columns.Add(Sprachtools.TranslateVar((string)textColumns[1][textColumns[0].IndexOf(feld)]), 140);
			for (int g = 0; g < dubletten.Count; g++)
			{
				foreach (Datensatz d in dubletten[g])
				{
					ListViewItem lvi = new ListViewItem((g + 1).ToString());
					lvi.SubItems.Add(d.ID.ToString());
					foreach (string wert in d.Werte)
						lvi.SubItems.Add(wert);
					lvi.Tag = d.ID;
					lv.Items.Add(lvi);
				}
			}
			form.Controls.Add(lv);
			form.Show();
		}
	}
}
