/*
 * Turns a rough plan into the objects a bar chart needs: header time labels, one column object per
 * plan position listing its resources, one DrawObject bar per position, and dependency arrows
 * between positions. ConvertToGraphicObjects drives the sequence. SpaltenbreiteBerechnen first
 * fixes the displayed range, the time unit (viewMode) and the pixels per unit (spaltenbreite),
 * which every later step reads. Convert then stores each bar on its position, and PfeileErzeugen
 * reads those bars, so it must follow Convert.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Stellt alle öffentlichen Attribute und Methoden zur Verfügung, die zum Zeichnen einer 
	/// Grobplanung im Balkendiagramm notwendig sind.
	/// </summary>
	public class GraphicsConverter
	{
		private GrobplanungDK planung;
		/// <summary>
		/// Whole-day bounds of the display, set by SpaltenbreiteBerechnen; every x coordinate is
		/// measured from anzeigestart.
		/// </summary>
		private DateTime anzeigestart=new DateTime(0);
		private DateTime anzeigeende=new DateTime(0);
		private Size imageDrawSize;
		private ArrayList zeitobjekte=new ArrayList();
		private ArrayList spaltenobjekte=new ArrayList();
		private ArrayList pfeilobjekte=new ArrayList();
		private ArrayList unterbrechungsobjekte=new ArrayList();
		private ViewMode viewMode;
		/// <summary>
		/// Pixels per time unit of viewMode: one hour for Minute, three hours for Hour, and one
		/// day, one week, 30 days or 365 days for the others, matching getFaktor.
		/// </summary>
		private int spaltenbreite;

		public GraphicsConverter(GrobplanungDK planung)
		{
			this.planung=planung;
		}

		public ArrayList Zeitobjekte
		{
			get
			{
				return zeitobjekte;
			}
		}

		public GrobplanungDK Planung
		{
			get
			{
				return planung;
			}
		}

		public ArrayList Spaltenobjekte
		{
			get
			{
				return spaltenobjekte;
			}
		}

		public ArrayList Unterbrechungsobjekte
		{
			get
			{
				return unterbrechungsobjekte;
			}
		}

		public ArrayList Pfeilobjekte
		{
			get
			{
				return pfeilobjekte;
			}
		}

		public void ConvertToGraphicObjects(Size imageDrawSize, bool reload)
		{
			// A missing or empty plan leaves every list and setting as it was.
			if (planung == null || planung.Positionen.Count == 0) return;
			this.imageDrawSize=imageDrawSize;
			SpaltenbreiteBerechnen(); 
			ZeitobjekteErzeugen();
			// On reload only the time header and the bars are rebuilt; the column and arrow
			// objects are kept.
			if (!reload) SpaltenobjekteErzeugen();
			Convert(); 
			if (!reload) PfeileErzeugen();
		}

		/// <summary>
		/// Berechnet die einzelnen Spaltenbreiten und die Anzeigestart- und Endzeiten
		/// </summary>
		public void SpaltenbreiteBerechnen()
		{	
			// Starting at the opposite extremes lets the first position set both bounds.
			anzeigestart=DateTime.MaxValue;
			anzeigeende=DateTime.MinValue;

			// Ermittlung Anzeigestart und Anzeigeende
			foreach (GrobplanungPosition gp in planung.Positionen)
			{
				if (anzeigestart > gp.Start) anzeigestart = gp.Start;
				if (anzeigeende < gp.Ende) anzeigeende = gp.Ende; 
			}

			// Anzeigeende und Anzeigestart auf ganzen Tag runden
			anzeigestart = new DateTime(anzeigestart.Year, anzeigestart.Month, anzeigestart.Day ,0,0,0,0);
			// The end moves to midnight of the following day, even when it is already midnight, so
			// the span covers at least one day. A single calendar day gives exactly 1.0, which is
			// the only case that reaches the Minute branch.
			anzeigeende = new DateTime(anzeigeende.AddDays(1).Year, anzeigeende.AddDays(1).Month, anzeigeende.AddDays(1).Day ,0,0,0,0);

			// Berechnung Spaltenabstand
			TimeSpan dauer = anzeigeende - anzeigestart;

			double golbalFactor = dauer.TotalDays;

			// Minuten
			if (golbalFactor <= 1)
			{
				viewMode = ViewMode.Minute;
				// Example: 960 px for one day gives 960 / 24 = 40 px per hour.
				spaltenbreite = (int) Math.Floor(imageDrawSize.Width / (dauer.TotalDays * 24));
			}
				// Stunden
			else if (golbalFactor < 3)
			{
				viewMode = ViewMode.Hour;
				// Eight three-hour columns per day with one extra day; a two-day span on 960 px
				// gives 960 / 24 = 40 px.
				spaltenbreite = (int)Math.Floor(imageDrawSize.Width / ((dauer.TotalDays+1) * 8));
			}
				// Tage
			else if (golbalFactor < 30)
			{
				viewMode = ViewMode.Day;
				spaltenbreite = (int) Math.Floor(imageDrawSize.Width / (dauer.TotalDays + 1));
			}
				// Wochen
			else if (golbalFactor < 150)
			{
				viewMode = ViewMode.Week;
				// Example: 70 days on 710 px gives 710 / (71 / 7) = 70 px per week.
				spaltenbreite = (int) Math.Floor(imageDrawSize.Width / ((dauer.TotalDays + 1) / 7));
			}
				// Monate
			else if (golbalFactor < 600)
			{
				viewMode = ViewMode.Month;
				spaltenbreite =  (int) Math.Floor( imageDrawSize.Width / ((dauer.TotalDays + 1) / 30));
			}
			else
			{
				viewMode = ViewMode.Year;
				// Unlike the other branches, no extra day is added here.
				spaltenbreite =  (int) Math.Floor( imageDrawSize.Width / ((dauer.TotalDays) / 365));
			}
		}

		private void ZeitobjekteErzeugen()
		{
			Calendar myCal = CultureInfo.CurrentCulture.Calendar;
			DateTime time = this.anzeigestart;
			string zeit = "";
			string weekNo = "";
			Rectangle r = new Rectangle(0,0,0,0);

			// A width of 0 would leave x at 0, and the loop below would never end.
			if (spaltenbreite == 0) return;

			for (int x = 0; x < imageDrawSize.Width; x = x + spaltenbreite)
			{
				if (viewMode == ViewMode.Minute)
				{
					Zeitobjekt  to = new Zeitobjekt(new Rectangle(new Point(x, 15), new Size(spaltenbreite, 19)), time.ToShortTimeString());
					this.zeitobjekte.Add(to);
			
					if (x + spaltenbreite >= imageDrawSize.Width)
					{
						// Adds the date band for the hourly view. The date shown is the display
						// start, which is the displayed day.
						this.zeitobjekte.Add(new Zeitobjekt(new Rectangle(new Point(0,0), new Size(imageDrawSize.Width,15)), 
							anzeigestart.ToShortDateString()));
					}
					time = time.AddHours(1);
				}
				else if (viewMode == ViewMode.Hour)
				{
					// Hour labels are centred on the column boundary, so the first one starts half
					// a column left of 0. A date band eight columns wide, which is one day, is
					// added whenever the date changes, and because zeit starts empty the first
					// column always adds one.
					Zeitobjekt  to = new Zeitobjekt(new Rectangle(new Point(x - spaltenbreite/2, 20), new Size(spaltenbreite, 19)), 
						time.ToShortTimeString());
					this.zeitobjekte.Add(to);

					if (zeit != time.ToShortDateString())
					{
						zeit = time.ToShortDateString();
						to = new Zeitobjekt(new Rectangle(new Point(x, 0), new Size(8*spaltenbreite, 19)), zeit);
						this.zeitobjekte.Add(to);
					}

					time = time.AddHours(3);
				}
				else if (viewMode == ViewMode.Day)
				{
					Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(x, 15), new Size(spaltenbreite, 24)), time.ToShortDateString());
					this.zeitobjekte.Add(to);

					// Week bands in Day mode use FirstFourDayWeek with weeks starting on Monday.
					// When the week number changes, the open band is closed at x and added with
					// the date range of the previous day's week, and then a new band opens at x.
					if (weekNo != myCal.GetWeekOfYear(time, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString())
					{
						if (weekNo != "") r.Size=new Size((x - r.X), 15);
						to = new Zeitobjekt(r, "KW " + weekNo, WochenEckdaten(time.AddDays(-1)));
						this.zeitobjekte.Add(to);
						weekNo = myCal.GetWeekOfYear(time, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();
						r.Location = new Point(x, 0);
					}

					time = time.AddDays(1);

					// The last column closes the open week band at the image's right edge.
					if (x + spaltenbreite >= imageDrawSize.Width)
					{
						r.Size=new Size((imageDrawSize.Width - r.X), 15);
						this.zeitobjekte.Add(new Zeitobjekt(r, "KW " + weekNo, WochenEckdaten(time.AddDays(-1))));
					}
				}
				else if (viewMode == ViewMode.Week)
				{
					// The first column may cover a partial week. Days are counted until the week
					// number changes, which leaves time on the first day with a new number, and
					// the width is scaled by days / 7: starting on a Thursday with 70 px columns
					// gives 4 days and 70 * 4 / 7 = 40 px.
					if (x == 0)
					{
						string angezeigteKW=myCal.GetWeekOfYear(time,CalendarWeekRule.FirstFourDayWeek,DayOfWeek.Monday).ToString();
						string woche=WochenEckdaten(time);
						int anzahlTage=0;
						while (myCal.GetWeekOfYear(time,CalendarWeekRule.FirstFourDayWeek,DayOfWeek.Monday).ToString()==angezeigteKW)
						{
							anzahlTage++;
							time=time.AddDays(1);
						}

						Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(x, 0), new Size(spaltenbreite * anzahlTage / 7, 39)), "KW " + angezeigteKW, woche);
						this.zeitobjekte.Add(to);
					}
					else
					{
						string angezeigteKW=myCal.GetWeekOfYear(time,CalendarWeekRule.FirstFourDayWeek,DayOfWeek.Monday).ToString();
						string woche=WochenEckdaten(time);
						// Each later week starts at the right edge of the previous label and is a
						// full column wide.
						Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(((Zeitobjekt)zeitobjekte[zeitobjekte.Count - 1]).Rect.Right, 0), 
							new Size(spaltenbreite, 39)), "KW " + angezeigteKW, woche);
						this.zeitobjekte.Add(to);
						time=time.AddDays(7);
					}
				}
				else if (viewMode == ViewMode.Month)
				{
					if (x == 0)
					{
						string angezeigterMonat=time.ToString("MMM");
						int anzahlTage=0;
						while (time.ToString("MMM")==angezeigterMonat)
						{
							anzahlTage++;
							time=time.AddDays(1);
						}

						// The loop leaves time on the first day of the next month, so going one
						// day back gives the month just counted; 11 days left in a 30-day month
						// give a width of spaltenbreite * 11 / 30.
						int anzahlTageVonMonat=myCal.GetDaysInMonth(time.AddDays(-1).Year,time.AddDays(-1).Month);
						Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(x, 0), new Size(spaltenbreite * anzahlTage / anzahlTageVonMonat, 39)), angezeigterMonat);
						this.zeitobjekte.Add(to);
					}
					else
					{
						string monat=time.ToString("MMM");
						// Later months get a full column regardless of their length.
						Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(((Zeitobjekt)zeitobjekte[zeitobjekte.Count - 1]).Rect.Right, 0), new Size(spaltenbreite, 39)), monat);
						this.zeitobjekte.Add(to);
						time = time.AddMonths(1);
					}

					// The last column is followed by a filler that reaches the image's right edge.
					// It is labelled with the full name of the month time has reached, which is
					// the month after the last column's.
					if (x + spaltenbreite >= imageDrawSize.Width)
					{
						string monat=time.ToString("MMMM");
						Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(((Zeitobjekt)zeitobjekte[zeitobjekte.Count - 1]).Rect.Right, 0), 
							new Size(imageDrawSize.Width -((Zeitobjekt)zeitobjekte[zeitobjekte.Count - 1]).Rect.Right, 39)), monat);
						this.zeitobjekte.Add(to);
					}
				}
				else if (viewMode == ViewMode.Year)
				{
					if (x == 0)
					{
						string angezeigtesJahr=time.ToString("yyyy");
						int anzahlTage=0;
						while (time.ToString("yyyy")==angezeigtesJahr)
						{
							anzahlTage++;
							time=time.AddDays(1);
						}

						// Uses the same partial-first-column scaling as for months, based on the
						// number of days in the year just counted.
						int anzahlTageVonJahr=myCal.GetDaysInYear(time.AddDays(-1).Year);
						Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(x, 0), new Size(spaltenbreite * anzahlTage / anzahlTageVonJahr, 39)), angezeigtesJahr);
						this.zeitobjekte.Add(to);
					}
					else
					{
						string jahr=time.ToString("yyyy");
						Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(((Zeitobjekt)zeitobjekte[zeitobjekte.Count - 1]).Rect.Right, 0), new Size(spaltenbreite, 39)), jahr);
						this.zeitobjekte.Add(to);
						time = time.AddYears(1);
					}

					if (x + spaltenbreite >= imageDrawSize.Width)
					{
						string jahr=time.ToString("yyyy");
						Zeitobjekt to = new Zeitobjekt(new Rectangle(new Point(((Zeitobjekt)zeitobjekte[zeitobjekte.Count - 1]).Rect.Right, 0), 
							new Size(imageDrawSize.Width -((Zeitobjekt)zeitobjekte[zeitobjekte.Count - 1]).Rect.Right, 39)), jahr);
						this.zeitobjekte.Add(to);
					}
				}
			}
		}


		/// <summary>
		/// Returns the Monday-to-Sunday range of time's week. Sunday counts as day 7, so a Sunday
		/// steps back 6 days and a Wednesday steps back 2. Times within the first seven days after
		/// DateTime(0) yield an empty string, since stepping back could fall below
		/// DateTime.MinValue.
		/// </summary>
		private static string WochenEckdaten(DateTime time)
		{
			string woche = "";

			if (time > new DateTime(0).AddDays(7))
			{
				DateTime montag = time.AddDays(1 - (int) ((time.DayOfWeek == 0) ? (DayOfWeek)7 : time.DayOfWeek));
				DateTime sonntag = montag.AddDays(6);
				woche = montag.ToShortDateString() + " - " + sonntag.ToShortDateString();
			}
			return woche;
		}


		/// <summary>
		/// Creates one column object per position, listing the names and IDs of the resources of
		/// its work step. Machines, workers and tools add themselves, a worker group adds every
		/// member, a pool adds only its first member, and an empty pool adds nothing. Any other
		/// resource type adds whatever col last held, together with its own ID.
		/// </summary>
		private void SpaltenobjekteErzeugen()
		{
			foreach (GrobplanungPosition gp in planung.Positionen)
			{
				string col = "";
				System.Collections.ArrayList lst = new System.Collections.ArrayList();
				System.Collections.ArrayList lstID = new System.Collections.ArrayList();

				PPS.Planung.Arbeitsgänge.Arbeitsgang ag=new PPS.Planung.Arbeitsgänge.Arbeitsgang(gp.TechPosKomponentenID);
				foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen ergg in ag.Eigenleistung.Ressourcen)
				{
					if (ergg.Ressource.StrukturTyp == StrukturTyp.Maschine) 
					{
						col = (ergg.Ressource as PPS.Ressourcen.Maschinen.Maschine).Bezeichnung;
					}
					else if (ergg.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft) 
					{
						col = (ergg.Ressource as PPS.Ressourcen.Mitarbeiter.Arbeitskraft).Bezeichnung;
					}
					else if (ergg.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe) 
					{
						foreach (PPS.Ressourcen.Mitarbeiter.Arbeitskraft kr in ((PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe) ergg.Ressource).ArbeitskraftListe)
						{
							lst.Add(kr.Bezeichnung);
							lstID.Add(kr.ID);
						}
						continue;
					}
					else if (ergg.Ressource.StrukturTyp == StrukturTyp.Maschinenpool||ergg.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
					{
						if (((PPS.Ressourcen.Pool.PoolBase)ergg.Ressource).MemberList.Count == 0) continue;

						lstID.Add(((PPS.Ressourcen.IRessourcenInterface) ((PPS.Ressourcen.Pool.PoolBase) ergg.Ressource).MemberList[0]).ID);
						lst.Add(((PPS.Ressourcen.IRessourcenInterface) ((PPS.Ressourcen.Pool.PoolBase) ergg.Ressource).MemberList[0]).Bezeichnung);
						continue;
					}
					else if (ergg.Ressource.StrukturTyp == StrukturTyp.Werkzeuge) 
					{
						col = (ergg.Ressource as PPS.Ressourcen.Werkzeug.Werkzeug).Bezeichnung;
					}
					lst.Add(col);
					lstID.Add(ergg.Ressource.ID);
				}
				spaltenobjekte.Add(new Spaltenobjekt(lst, lstID, ag.Bezeichnung, 149, (gp.ID)));	
			}
		}

		/// <summary>
		/// Checks all pairs of positions and adds an arrow from gp to gp2 for each entry in gp2's
		/// condition list that equals gp's TechPosID, so repeated entries give repeated arrows. The
		/// arrows get no segments here; CreatePfeil has to run on them before they can be drawn.
		/// </summary>
		private void PfeileErzeugen()
		{
			foreach (GrobplanungPosition gp in planung.Positionen)
			{
				foreach (GrobplanungPosition gp2 in planung.Positionen)
				{
					foreach (int tpkid in gp2.Bedingungspositionen)
					{
						if (gp.TechPosID == tpkid)
						{
							pfeilobjekte.Add(new Bedingungspfeile(gp.DrawObject, gp2.DrawObject));
						}
					}
				}
			}
		}

		private void Convert()
		{
			double faktor=getFaktor();
			System.TimeSpan diff; 

			foreach (GrobplanungPosition gp in planung.Positionen)
			{
				// Balke berechnen
				diff = (gp.Start - anzeigestart); 
				// Days since the display start, times pixels per unit, divided by days per unit;
				// in Day mode with 40 px columns, a start 1.5 days in gives x = 60.
				int x = (int) (diff.TotalDays*spaltenbreite/faktor);
				diff = (gp.Ende - anzeigestart);  
				int widthEndbearbeitung = (int) (diff.TotalDays*spaltenbreite/faktor);
				DrawObject o = new DrawObject(new Point(x, 0), 
					new Size(widthEndbearbeitung - x, 10), gp.TechPosKomponentenBez, Color.Chocolate, 10, 
					null, null, StringFormat.GenericTypographic);

				// RZRect runs from the bar start to RZEnde, and DZRect from there to the bar's
				// right edge; with x = 60, a bar ending at 120 px and RZEnde at 80 px, they are 20
				// and 40 px wide.
				diff = (gp.RZEnde - anzeigestart);
				widthEndbearbeitung = (int) (diff.TotalDays*spaltenbreite/faktor);
				o.RZRect = new Rectangle(new Point(x, o.boundingRect.Location.Y), new Size(widthEndbearbeitung - x, 10));
				o.DZRect =  new Rectangle(new Point(widthEndbearbeitung, o.boundingRect.Location.Y), new 
					Size(o.boundingRect.Right - widthEndbearbeitung, 10));
				gp.DrawObject = o;
			}
		}

		/// <summary>
		/// Returns the days per column unit for the current viewMode, which Convert uses as the
		/// divisor to turn days into columns; any other mode gives 0.
		/// </summary>
		private double getFaktor()
		{
			// Minuten
			if (viewMode == ViewMode.Minute) return (24.0 / 24.0 / 24.0); // 1/24
				// Stunden
			else if (viewMode == ViewMode.Hour) return (3.0 / 24.0); // 3/24
				// Tage
			else if (viewMode == ViewMode.Day) return (24.0 / 24.0); // 24/24
				// Wochen
			else if (viewMode == ViewMode.Week) return (24.0 * 7.0 / 24.0); // 24*7/24
				//Monate
			else if (viewMode == ViewMode.Month) return (24.0 * 30.0 / 24.0);
			    // Jahre
			else if (viewMode == ViewMode.Year) return (24.0 * 365.0 / 24.0);
			else return 0;
		}
	}
}
