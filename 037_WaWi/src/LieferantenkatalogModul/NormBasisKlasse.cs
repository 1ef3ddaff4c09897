using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;


namespace LieferantenkatalogModul
{
	public abstract class NormBasisklasse
	{
		private Klasse_Daten struktur;							// Strukturvariable für die einzelnen Artikel

		private IList DatenListe = new ArrayList();				// Datenliste für die Struktur

		protected uint		anzahlArtikel;						// Anzahl der im Katalog enthaltenen Artikel
		protected byte		version = 0;						// Versionsnummer des Artikelstamms
		protected string	datum = null;						// Datum der Aktualisierung
		protected string	währung = null;						// Währung
		protected string	info = null;						// Zusätzliche Informationen
		public	  string	Rabattdatum;						// Datum TT.MM.JJJJ, ab dem importierte Preise als Rabatt gelten
		public	  Data		Daten;								// Daten der einzelnen ausgewählten Artikel
		public	  ArrayList Error = new ArrayList();			// Fehlerarray zum Prüfen des Lieferantenartikelstamms auf Richtigkeit
		protected	ProgressBar progressbar = new ProgressBar();// Progressbar für den Ladevorgang

		public abstract bool FileName(string FileName);
		protected abstract void delete_all();
		protected abstract void TestAufZahl(ref string text, byte Meldung);
		public NormBasisklasse()
		{
			Daten = new Data(this);
			struktur = new Klasse_Daten();
		}

		/// <summary>
		/// getter-Attribute, die von der Klasse zurückgegeben werden können
		/// </summary>
		public uint AnzahlArtikel
		{
			get
			{
				return anzahlArtikel;
			}
		}

		/// <summary>
		/// getter- und setter- Attribute; Versionsnummer
		/// </summary>
		public byte Version
		{
			get
			{
				return version;
			}
			set 
			{
				version = value;
			}
		}

		/// <summary>
		/// getter-Attribute, die von der Klasse zurückgegeben werden können
		/// </summary>
		public string Datum
		{
			get
			{
				return datum;
			}
		}

		public string Währung
		{
			get
			{
				return währung;
			}
		}

		public string Info
		{
			get
			{
				return info;
			}
		}

		/// <summary>
		/// Speicherung der einzelnen Artikel in einer Liste über eine Strukturvariable
		/// wenn einzelner Artikel und alle anderen Artikeldaten verwaltet werden sollen
		/// </summary>
		/// <param name="objekt">Struktur mit allen benötigten Daten</param>
		protected void Add(Klasse_Daten objekt)
		{
			DatenListe.Add(objekt);
		}

		/// <summary>
		/// selektieren und durchparsen eines einzelnen Artikels
		/// alle Datenfelder müssen erst geparst werden!!
		/// </summary>
		/// <param name="index">Value der gewünschten Datenstruktur</param>
		public bool Index(int index)
		{
			if (index >= DatenListe.Count || index < 0)
			{
				return false;
			}
			struktur = (Klasse_Daten)DatenListe[index];
			return true;
		}

		/// <summary>
		/// löscht einzelne Datensätze von Artikeln aus dem Artikelkatalog 
		/// </summary>
		/// <param name="index">Value, das gelöscht werden soll</param>
		public bool Delete(int index)
		{
			if (index < 0 || index >= DatenListe.Count)
			{
				return false;
			}
			DatenListe.RemoveAt(index);
			return true;
		}

		/// <summary>
		/// löscht alle Daten, die von der Klasse erzeugt wurden
		/// </summary>
		public void Delete_All()
		{
			anzahlArtikel = 0;
			version = 0;
			datum = null;
			währung = null;
			info = null;
			Error.Clear();
			DatenListe.Clear();
			delete_all();
		}

		/// <param name="Anzahl"> der Maximalwert für die Progressbar</param>
		protected	ProgressBar progress(string Fenstername, int Anzahl )
		{
			Form Progress = new Form();
			Progress.Size = new Size(213,43);
			ProgressBar progressbar = new ProgressBar();
			progressbar.Parent = Progress;
			progressbar.Width = 207;
			progressbar.Height = 20;
			progressbar.Location = new Point(0,0);
			progressbar.Maximum = Anzahl;
			progressbar.Visible = true;
			Progress.Text = Fenstername;
			Progress.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Progress.StartPosition = FormStartPosition.CenterScreen;
			Progress.ControlBox = false;
			Progress.Show();
			return progressbar;
		}

		/// <summary>
		/// Eigenschaften (zum Prüfen auf Updates) aus der Quellartikelstammdatei werden in
		/// eine andere neu zusammengestellte Array aus der gleichen Klasse (hier alt!) kopiert und zurückgegeben (
		/// die zurückgegebene soll nur zum Prüfen auf Updates dienen, daher nur Artikel-nr. und verschiedene Attribute)
		/// </summary>
		/// <param name="alt">Struktur-Daten, die zurückgegeben werden sollen</param>
		/// <param name="neu">Struktur-Daten, die anhand von alt gefiltert werden sollen</param>
		public virtual void get_S_Daten(ArrayList alt, ArrayList neu)
		{
		}

		public virtual bool laden_S_Daten(string fileName)
		{
			return false;
		}


		/// <summary>
		/// lädt Quellartikelstammdateien. Dabei wird, wenn Referenznr und Artikelnr vorhanden sind,
		/// ein weiteres Array angelegt, mit dem umgekehrten Verweis auf die jeweils andere Artikelnummer im Bereich
		/// artikel.referenznummer. Im Artikelstamm der eigenen Firma muss dazu der Verweisdatensatz auf immer
		/// auf die Referenznummer zeigen, ansonsten funktioniert die Datensynchronisation nicht
		/// </summary>
		/// <param name="fileName">Dateiname der R-Datei (z.B. P10000041.C999)</param>
		/// <returns>richtig oder falsch</returns>
		public virtual bool laden_R_Daten( string fileName )
		{
			return false;
		}

		/// <summary>
		/// testet, ob bereits S-Daten im Speicher vorhanden sind
		/// </summary>
		public virtual bool S_Daten_vorhanden
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// testet, ob bereits R-Daten im Speicher vorhanden sind
		/// </summary>
		public virtual bool R_Daten_vorhanden
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// löscht die Daten in der Source-Datenstruktur (quelle)
		/// </summary>
		public virtual void Delete_S_Daten()
		{

		}

		/// <summary>
		/// Daten für den Textblock im Formular
		/// </summary>
		public virtual bool T_DatenWarnung
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// Daten für den Textblock im Formular
		/// </summary>
		public virtual char KennungVerweis
		{
			get
			{
				return (char)0;
			}
		}

		public virtual char KennungKürzel
		{
			get
			{
				return (char)0;
			}
		}

		public virtual char KennungSatztyp
		{
			get
			{
				return (char)0;
			}
		}

		public virtual char Trennzeichen
		{
			get
			{
				return (char)0;
			}
			set
			{
			}
		}

		public virtual bool SatztypenVerwenden
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public virtual ArrayList getKürzelList()
		{
			return null;
		}

		public virtual void setAllListen(bool[] einfachMehrfach, string[] sätze, bool preisformat, bool rabattformat)
		{
		}

		public virtual bool TestSatzdefinition(string zeile, bool vorkommen, WindowsControlLibrary.BaseControls.ZephirRichTextBox rt, char trennzeichen, bool satztypenverwenden, bool fehlermeldung)
		{
			return false;
		}

		public virtual bool TestSatzdefinition(ArrayList zeilen, WindowsControlLibrary.BaseControls.ZephirRichTextBox rt, char trennzeichen, bool satztypenverwenden)
		{
			return false;
		}

		public class Data
		{
			NormBasisklasse struktur;
			public Data(NormBasisklasse normbasis)
			{
				struktur = normbasis;
			}

			/// <summary>
			/// getter-Attribute, die von der Klasse zurückgegeben werden können, wenn der Artikel eines
			/// Mappings ausgewählt wurden
			/// </summary>
			public string TopBaum
			{
				get
				{
					return struktur.struktur.topBaum;
				}
			}

			public string Baum
			{
				get
				{
					return struktur.struktur.baum;
				}
			}

			public string Artikelnummer
			{
				get
				{
					return struktur.struktur.artikelnummer;
				}
			}

			public string AArtikelnummer
			{
				get
				{
					return struktur.struktur.aartikelnummer;
				}
			}

			public string Kurztext1
			{
				get
				{
					return struktur.struktur.kurztext1;
				}
			}

			public string Kurztext2
			{
				get
				{
					return struktur.struktur.kurztext2;
				}
			}

			public string Langtext
			{
				get
				{
					return struktur.struktur.langtext;
				}
			}

			public string Matchcode
			{
				get
				{
					return struktur.struktur.matchcode;
				}
			}

			public string Referenznummer
			{
				get
				{
					return struktur.struktur.referenznummer;
				}
			}

			public string Kürzel_Referenznummer
			{
				get
				{
					return struktur.struktur.kürzel_referenznummer;
				}
			}

			public string EAN_Nummer
			{
				get
				{
					return struktur.struktur.eanNummer;
				}
			}

			public string Katalogseite
			{
				get
				{
					return struktur.struktur.katalogseite;
				}
			}

			public string Preiskennzeichen
			{
				get
				{
					return struktur.struktur.preiskennzeichen;
				}
			}

			public string Einheit
			{
				get
				{
					return struktur.struktur.einheit;
				}
			}

			public string RabattInfotext
			{
				get
				{
					return struktur.struktur.rabattInfotext;
				}
			}

			public int Kostenart
			{
				get
				{
					return struktur.struktur.kostenart;
				}
			}

			public int Verpackungsmenge
			{
				get
				{
					return struktur.struktur.verpackungsmenge;
				}
			}

			public int Preiseinheit
			{
				get
				{
					return struktur.struktur.preiseinheit;
				}
			}

			public decimal Preis_Brutto
			{
				get
				{
					return struktur.struktur.preis_brutto;
				}
			}

			public decimal Preis_Netto
			{
				get
				{
					return struktur.struktur.preis_netto;
				}
			}

			public decimal Rabattfaktor
			{
				get
				{
					return struktur.struktur.rabattfaktor;
				}
			}
		}

		protected class Klasse_Daten
		{
			public string topBaum;
			public string baum;
			public string artikelnummer;
			public string aartikelnummer;
			public string kürzel_referenznummer;
			public string eanNummer;
			public string matchcode;
			public string kurztext1;
			public string kurztext2;
			public string langtext;
			public string einheit;
			public string rabattInfotext;
			public string referenznummer;
			public string katalogseite;
			public string preiskennzeichen;
			public decimal preis_brutto;
			public decimal preis_netto;
			public decimal rabattfaktor;
			public int verpackungsmenge;
			public int kostenart;
			public int preiseinheit;
		}
	}
}
