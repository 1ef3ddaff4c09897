using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.EinsatzPlanung
{
	/// <summary>
	/// Die Ansicht des Einsatzplans: je Ressource (Mitarbeiter, Maschine, Arbeitsplatz) eine Zeile, in der
	/// Wochenansicht acht Tage ab "date" mit dem Kürzel der Schicht je Tag, in der Tagesansicht die Schicht
	/// des Tages mit Beginn und Ende. Die Daten gibt der Aufrufer: "ArrEinsatzObj" (je Ressource eine Liste
	/// von EinsatzplanungObj, wie EinsatzplanungListe.AbfrageBeginnen sie liefert) und "ArrEinsatzHilfsObj"
	/// (je nicht leerer Liste ein EinsatzHilfsObj mit Historie und Abwesenheiten).
	/// </summary>
	public partial class TimeTableControl
	{
		private const int anzahlTage = 8;

		public ListView lvTag;
		public bool werkbereich;
		public bool schichtmodelle;
		public int selectedindex = -1;

		private DateTime aktDate = DateTime.Today;
		private ArrayList arrEinsatzObj = new ArrayList();
		private ArrayList arrEinsatzHilfsObj = new ArrayList();
		private Label laKW;
		private Label laMonat;
		private CheckBox cbTagesansicht;
		private int druckVersatz;
		private int druckTage = anzahlTage;

		private void PlanAufbauen()
		{
			lvTag = new ListView();
			lvTag.View = View.Details;
			lvTag.FullRowSelect = true;
			lvTag.GridLines = true;
			lvTag.HideSelection = false;
			lvTag.MultiSelect = false;
			lvTag.Dock = DockStyle.Fill;
			lvTag.ContextMenu = new ContextMenu();

			Panel kopf = new Panel();
			kopf.Dock = DockStyle.Top;
			kopf.Height = 28;
			Button buZurück = new Button();
			buZurück.Text = "<";
			buZurück.Bounds = new Rectangle(2, 2, 30, 24);
			buZurück.Click += (s, e) => Blättern(-1);
			Button buHeute = new Button();
			buHeute.Text = Sprachtools.Translate("Heute");
			buHeute.Bounds = new Rectangle(34, 2, 60, 24);
			buHeute.Click += (s, e) => AktDate = DateTime.Today;
			Button buVor = new Button();
			buVor.Text = ">";
			buVor.Bounds = new Rectangle(96, 2, 30, 24);
			buVor.Click += (s, e) => Blättern(1);
			laKW = new Label();
			laKW.Bounds = new Rectangle(134, 6, 90, 18);
			laMonat = new Label();
			laMonat.Bounds = new Rectangle(226, 6, 150, 18);
			cbTagesansicht = new CheckBox();
			cbTagesansicht.Text = Sprachtools.Translate("Tagesansicht");
			cbTagesansicht.Bounds = new Rectangle(380, 4, 120, 20);
			cbTagesansicht.CheckedChanged += (s, e) => Aktualisieren();
			kopf.Controls.AddRange(new Control[] { buZurück, buHeute, buVor, laKW, laMonat, cbTagesansicht });

			Controls.Add(lvTag);
			Controls.Add(kopf);
		}

		/// <summary>
		/// Der gewählte Tag; die Ansicht beginnt mit ihm und wird bei jeder Änderung neu gefüllt.
		/// </summary>
		public DateTime AktDate
		{
			get { return aktDate; }
			set
			{
				aktDate = value;
				Aktualisieren();
			}
		}

		/// <summary>
		/// Der erste Tag der Ansicht.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime date
		{
			get { return aktDate.Date; }
		}

		[Browsable(false)]
		public ListView LVTag
		{
			get { return lvTag; }
		}

		public ArrayList ArrEinsatzObj
		{
			get { return arrEinsatzObj; }
			set { arrEinsatzObj = value ?? new ArrayList(); }
		}

		public ArrayList ArrEinsatzHilfsObj
		{
			get { return arrEinsatzHilfsObj; }
			set { arrEinsatzHilfsObj = value ?? new ArrayList(); }
		}

		/// <summary>
		/// Die Farbe der gewählten Zeile (die des Schichtmodells der Ressource); Color.Empty, wenn keine
		/// Ressourcenzeile gewählt ist.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color PointColor
		{
			get
			{
				if (lvTag.SelectedItems.Count == 0 || lvTag.SelectedItems[0].Tag == null)
					return Color.Empty;
				return lvTag.SelectedItems[0].BackColor;
			}
		}

		private void Blättern(int Richtung)
		{
			AktDate = aktDate.AddDays(Richtung * (cbTagesansicht.Checked ? 1 : 7));
		}

		private void Aktualisieren()
		{
			if (lvTag == null)
				return;
			KWHeadAusfuellung(aktDate);
			MonatHeadAusfuellung(aktDate);
			TagHeadAusfuellung(aktDate);
			TagAusfuellung(arrEinsatzObj, arrEinsatzHilfsObj, aktDate.Date);
		}

		public void KWHeadAusfuellung(DateTime Datum)
		{
			laKW.Text = KWDruck(Datum);
		}

		public void MonatHeadAusfuellung(DateTime Datum)
		{
			laMonat.Text = Datum.ToString("MMMM yyyy");
		}

		/// <summary>
		/// Die Spalten der Ansicht ab "Datum": Bezeichnung und acht Tage, in der Tagesansicht Schicht, Beginn, Ende.
		/// </summary>
		public void TagHeadAusfuellung(DateTime Datum)
		{
			lvTag.BeginUpdate();
			lvTag.Columns.Clear();
			lvTag.Columns.Add(Sprachtools.Translate("Bezeichnung"), 200);
			if (cbTagesansicht.Checked)
			{
				lvTag.Columns.Add(Datum.ToString("ddd dd.MM.yyyy"), 160);
				lvTag.Columns.Add(Sprachtools.Translate("Beginn"), 70);
				lvTag.Columns.Add(Sprachtools.Translate("Ende"), 70);
			}
			else
			{
				for (int i = 0; i < anzahlTage; i++)
					lvTag.Columns.Add(Datum.Date.AddDays(i).ToString("ddd dd.MM."), 90, HorizontalAlignment.Center);
			}
			lvTag.EndUpdate();
		}

		/// <summary>
		/// Füllt die Zeilen ab "Datum": je Ressource eine Zeile in der Farbe ihres Schichtmodells, davor
		/// (wenn gewünscht) Kopfzeilen für Werkbereich und Schichtmodell. "selectedindex" (>= 0) wird wieder gewählt.
		/// </summary>
		public void TagAusfuellung(ArrayList ArrObj, ArrayList ArrHilfsObj, DateTime Datum)
		{
			lvTag.BeginUpdate();
			lvTag.Items.Clear();
			foreach (string[] zeile in Zeilen(ArrObj, ArrHilfsObj, Datum, cbTagesansicht.Checked ? 1 : anzahlTage, cbTagesansicht.Checked))
			{
				ListViewItem lvi = new ListViewItem(zeile[0]);
				for (int i = 1; i < zeile.Length - 2; i++)
					lvi.SubItems.Add(zeile[i] ?? "");
				lvi.Tag = zeile[zeile.Length - 2];
				if (lvi.Tag == null)
					lvi.Font = new Font(lvTag.Font, FontStyle.Bold);
				else
					lvi.BackColor = Color.FromArgb(int.Parse(zeile[zeile.Length - 1]));
				lvi.UseItemStyleForSubItems = true;
				lvTag.Items.Add(lvi);
			}
			if (selectedindex >= 0 && selectedindex < lvTag.Items.Count)
				lvTag.Items[selectedindex].Selected = true;
			lvTag.EndUpdate();
		}

		/// <summary>
		/// Kalenderwoche (Montag bis Sonntag, erste Woche mit vier Tagen) von "Datum", z.B. "KW 25/2006".
		/// </summary>
		public string KWDruck(DateTime Datum)
		{
			Calendar kalender = CultureInfo.InvariantCulture.Calendar;
			DateTime donnerstag = Datum.Date.AddDays(3 - ((int)Datum.DayOfWeek + 6) % 7);
			int kw = kalender.GetWeekOfYear(donnerstag, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
			return Sprachtools.Translate("KW {0}/{1}", kw, donnerstag.Year);
		}

		/// <summary>
		/// Kopf der Druckliste: Zeile 0 die Wochentage, Zeile 1 die Daten. Der ganze Plan druckt acht Tage ab
		/// "Datum", die Wochen (Datum ist der Sonntag davor) Montag bis Sonntag; die achte Spalte bleibt dann leer.
		/// </summary>
		public string[,] TagHeadDruck(string[,] Wochentage, DateTime Datum, bool GanzerPlan)
		{
			if (Wochentage == null)
				Wochentage = new string[2, anzahlTage + 1];
			druckVersatz = GanzerPlan ? 0 : 1;
			druckTage = GanzerPlan ? anzahlTage : 7;
			Wochentage[0, 0] = KWDruck(Datum.AddDays(druckVersatz));
			Wochentage[1, 0] = Sprachtools.Translate("Bezeichnung");
			for (int i = 0; i < druckTage; i++)
			{
				DateTime tag = Datum.Date.AddDays(druckVersatz + i);
				Wochentage[0, i + 1] = tag.ToString("dddd");
				Wochentage[1, i + 1] = tag.ToShortDateString();
			}
			return Wochentage;
		}

		/// <summary>
		/// Zeilen der Druckliste zu den Tagen des letzten TagHeadDruck: [0,0] Bezeichnung, [0,1..8] Schichtkürzel,
		/// [0,9] die Farbe der Zeile (ARGB; leer bei Kopfzeilen).
		/// </summary>
		public List<string[,]> TagAusfuellungDruck(ArrayList ArrObj, ArrayList ArrHilfsObj, DateTime Datum, List<string[,]> Datenliste)
		{
			if (Datenliste == null)
				Datenliste = new List<string[,]>();
			foreach (string[] zeile in Zeilen(ArrObj, ArrHilfsObj, Datum.Date.AddDays(druckVersatz), druckTage, false))
			{
				string[,] datensatz = new string[1, anzahlTage + 2];
				datensatz[0, 0] = zeile[0];
				for (int i = 1; i <= druckTage; i++)
					datensatz[0, i] = zeile[i];
				if (zeile[zeile.Length - 2] != null)
					datensatz[0, anzahlTage + 1] = zeile[zeile.Length - 1];
				Datenliste.Add(datensatz);
			}
			return Datenliste;
		}

		/// <summary>
		/// Die Zeilen des Plans: [0] Bezeichnung, [1..] je Tag der Eintrag (Tagesansicht: Schicht, Beginn, Ende),
		/// vorletzter Eintrag der Tag der Zeile ("Art*RessourcenID*SchichtModellSetID", null bei Kopfzeilen),
		/// letzter die Farbe (ARGB).
		/// </summary>
		private List<string[]> Zeilen(ArrayList ArrObj, ArrayList ArrHilfsObj, DateTime Datum, int Tage, bool Tagesansicht)
		{
			List<string[]> zeilen = new List<string[]>();
			int spalten = Tagesansicht ? 3 : Tage;
			int hilfsIndex = 0;
			if (ArrObj == null)
				return zeilen;
			foreach (object eintrag in ArrObj)
			{
				ArrayList liste = eintrag as ArrayList;
				if (liste == null || liste.Count == 0)
					continue;
				// AbfrageBeginnen legt nur zu nicht leeren Listen ein Hilfsobjekt an.
				EinsatzHilfsObj hilfs = ArrHilfsObj != null && hilfsIndex < ArrHilfsObj.Count ? ArrHilfsObj[hilfsIndex] as EinsatzHilfsObj : null;
				hilfsIndex++;

				EinsatzplanungObj erstes = (EinsatzplanungObj)liste[0];
				if (!string.IsNullOrEmpty(erstes.Art))
					zeilen.Add(Kopfzeile(erstes.Art, spalten));
				if (werkbereich && erstes.LeerZeileWerkbereich)
					zeilen.Add(Kopfzeile(" " + erstes.Werkbereichbzeichnung, spalten));
				if (schichtmodelle && erstes.LeerZeileSchichtmodell)
					zeilen.Add(Kopfzeile((werkbereich ? "  " : " ") + erstes.Schichtmodellbzeichnung, spalten));

				string[] zeile = new string[spalten + 3];
				zeile[0] = "   " + erstes.Bezeichnung;
				EinsatzplanungObj farbObj = erstes;
				for (int i = 0; i < Tage; i++)
				{
					EinsatzplanungObj obj;
					string text = Tageseintrag(liste, hilfs, Datum.Date.AddDays(i), out obj);
					if (obj != null && (i == 0 || farbObj == erstes))
						farbObj = obj;
					if (!Tagesansicht)
						zeile[i + 1] = text;
					else
					{
						zeile[1] = obj != null ? obj.SchichtVollBezeichnung : text;
						zeile[2] = obj != null ? obj.ZeitVon.ToShortTimeString() : "";
						zeile[3] = obj != null ? obj.ZeitBis.ToShortTimeString() : "";
					}
				}
				zeile[spalten + 1] = erstes.ArtDruck + "*" + erstes.ID + "*" + farbObj.SchichtModellSetID;
				zeile[spalten + 2] = farbObj.Color.ToArgb().ToString();
				zeilen.Add(zeile);
			}
			return zeilen;
		}

		private static string[] Kopfzeile(string Text, int Spalten)
		{
			string[] zeile = new string[Spalten + 3];
			zeile[0] = Text;
			return zeile;
		}

		/// <summary>
		/// Der Eintrag einer Ressource an "Tag": leer vor Eintritt und nach Austritt, die Art einer Abwesenheit,
		/// sonst das Kürzel der Schicht, die das am Tag geltende Schichtmodell für Woche und Wochentag vorsieht
		/// ("Obj" ist dann dessen EinsatzplanungObj).
		/// </summary>
		private static string Tageseintrag(ArrayList Liste, EinsatzHilfsObj Hilfs, DateTime Tag, out EinsatzplanungObj Obj)
		{
			Obj = null;
			if (Hilfs == null)
				return "";
			if (Hilfs.RessEintrittsdatum != null && Tag < Hilfs.RessEintrittsdatum.Date)
				return "";
			if (Hilfs.RessAustrittsdatum != null && Tag > Hilfs.RessAustrittsdatum.Date)
				return "";
			foreach (AbwesenheitObj abw in Hilfs.ArrAbwesenheit)
			{
				if (abw.AbwesenheitVon != null && Tag >= abw.AbwesenheitVon.Date && (abw.AbwesenheitBis == null || Tag <= abw.AbwesenheitBis.Date))
					return abw.AbwesenheitArt != null ? abw.AbwesenheitArt.ToString() : Sprachtools.Translate("abwesend");
			}
			int historyID = 0;
			int index = 0;
			SearchAktSchichtModell(ref historyID, ref index, Hilfs.ArrHistorySet, Tag);
			if (historyID == 0)
				return "";
			ErsteDatensatzHistory erste = ErsteDatensatzHistory(index, Liste, Hilfs, Tag);
			if (erste.ZeileNr < 0)
				return "";
			Obj = (EinsatzplanungObj)Liste[erste.ZeileNr];
			return Obj.SchichtBezeichnung;
		}
	}
}
