using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;

namespace DatevModul
{
	/// <summary>
	/// Was das DATEV-Formular (Datev.DatevFormular) seinem Auslagerungs-Thread mitgibt und von ihm zurückbekommt: die
	/// Auswahl (Datenart, Wiederholung, gebuchte Stapel, Splitbuchungen, Zeitraum), die erzeugten Dateiinhalte mit dem
	/// Dateinamen, die ausgelagerten Sätze (deren Quellen danach als ausgelagert gelten) und die Fehler.
	/// </summary>
	public class ThreadSteuerelementDaten
	{
		public Datev.DatevFormular.datenart datenart;
		/// <summary>Die Datenart als Zahl (eDatenTyp der Zwischentabellen).</summary>
		public int datenartzahl;
		/// <summary>1: bereits ausgelagerte Sätze noch einmal auslagern.</summary>
		public int wiederholung;
		/// <summary>1: auch Buchungen mit Stapelkennzeichen (gebuchte Stapel).</summary>
		public int gebucht;
		/// <summary>1: auch Splitbuchungen.</summary>
		public int splitbuchungen;
		public bool periodeausgewählt;
		public ZephirDate datumvon;
		public ZephirDate datumbis;
		public int anzahldaten;
		/// <summary>Eine Datei je Eintrag (z.B. eine je Wirtschaftsjahr).</summary>
		public List<StringBuilder> dateiinhalt = new List<StringBuilder>();
		public string dateiname = "";
		public List<Datev.DatevBewegungsdaten> bewegungsdaten = new List<Datev.DatevBewegungsdaten>();
		public int[] stammdatenDebKreIDs;
		public int[] SachkontenIDs;
		public bool fehler;
		public List<string> meldungen = new List<string>();
	}
}
