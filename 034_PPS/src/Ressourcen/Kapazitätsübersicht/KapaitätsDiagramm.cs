/*
 * Draws a weekly capacity bar chart in a WinForms user control, with one stacked column per day
 * from Monday to Sunday. InitKapaitätsDiagramm receives a week's capacity entries and sets a text
 * and colour for each day's free-time bar. For machines it also appends entries built from machine
 * messages that overlap each day's shift. It then stores the list, rounds the scale and repaints.
 * The Paint handler draws axes, day names and a grid, builds the DiagrammKomponenten rectangles on
 * the first paint after a reset, and the MouseMove handler hit-tests those rectangles to show
 * tooltips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DatabaseLibrary;
using PPS.Enumerations;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;
using Betriebskalender.EinsatzPlanung;

[assembly: TranslatableMemberAttribute(AspectType.Text)]
[assembly: TranslatableMemberAttribute(AspectType.ToolTip)]

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	/// <summary>
	/// A user control whose state is set by InitKapaitätsDiagramm and read by the Paint and
	/// MouseMove handlers; bars are cached in grafikobjekte between paints.
	/// </summary>
	public class KapaitätsDiagramm : System.Windows.Forms.UserControl
	{

		#region Variablendeklarationen

		/// <summary>
		/// Holds the span of one weekday's shifts and the machine outages that fall inside it.
		/// </summary>
		public struct Schicht_ung
		{
			/// <summary>
			/// Earliest shift start seen for the weekday; DateTime.MinValue marks a weekday with no
			/// shift.
			/// </summary>
			public System.DateTime Start;
			/// <summary>
			/// Latest shift end seen for the weekday.
			/// </summary>
			public System.DateTime Ende;
			public List<Auszeit> list;
			/// <summary>
			/// Ende minus Start; it is zero for weekdays without a shift because both values are
			/// DateTime.MinValue.
			/// </summary>
			public System.TimeSpan Dauer;
		}

		/// <summary>
		/// One outage interval, clipped to the shift, with the message type's description.
		/// </summary>
		public struct Auszeit
		{
			public string Bezeichnung;
			public System.TimeSpan Dauer;
			public System.DateTime Start;
			public System.DateTime Ende;
		}

		/// <summary>
		/// The list last passed to InitKapaitätsDiagramm; for machines it includes the appended
		/// outage entries.
		/// </summary>
		private List<PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte> tmparraylist;
		/// <summary>
		/// Week start of the last call; InitGrafikobjekte walks seven days from this date.
		/// </summary>
		private System.DateTime tmpWochenbeginn;
		/// <summary>
		/// Top of the vertical scale: the maximum weekly capacity rounded up to a multiple of 100.
		/// </summary>
		private int höchsteWochenkapa = 0;
		private string toolTiptext;
		private string grafikText;

		/// <summary>
		/// Merged outage per weekday, keyed by a Monday-based index (0 = Monday, 6 = Sunday).
		/// </summary>
		private Dictionary<int, Auszeit> dictTagesText = new Dictionary<int, Auszeit>();

		/// <summary>
		/// Cached bar rectangles; they are rebuilt on paint only when the list is empty.
		/// </summary>
		private List<DiagrammKomponenten> grafikobjekte = new List<DiagrammKomponenten>();

		private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();

		/// <summary>
		/// Text, tooltip and colour for each day's free-capacity bar, indexed Monday-based.
		/// </summary>
		private stcTagesText[] tagesText = new stcTagesText[7];
		public struct stcTagesText
		{
			public string GrafikText;
			public string TooltipText;
			public Color Color;
		}

		private Random rand = new Random();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		 
		#endregion

		#region Konstruktoren und Destruktoren
		/// <summary>
		/// Only designer setup runs here; the chart stays empty until InitKapaitätsDiagramm
		/// supplies data.
		/// </summary>
		public KapaitätsDiagramm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		} 
		#endregion

		#region Methoden

		/// <summary>
		/// The caller's tmparray is modified for machines, because outage entries are appended to
		/// it. MaxWoKapa is used both as a day's total capacity and as the cap for outage minutes.
		/// </summary>
		public void InitKapaitätsDiagramm(List<PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte> tmparray, System.DateTime tmpDate, int MaxWoKapa, IRessourcenInterface ressourcenInterface)
		{
			// Defaults used by the Arbeitskraft branch; they are reset for each free day.
			toolTiptext = "Frei".Translate();
			grafikText = "Frei".Translate();
			// With a null interface, the day texts and colours from an earlier call are left
			// unchanged.
			if (!(ressourcenInterface == null))
			{
				DB_Connection DB = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
				if (ressourcenInterface.StrukturTyp == StrukturTyp.Maschine)
				{
					try
					{
						// Every day starts as green "Frei"; nothing in the machine branch changes
						// these texts afterwards.
						for (int i = 0; i <= 6; i++)
						{
							tagesText[i].GrafikText = "Frei".Translate();
							tagesText[i].TooltipText = "Frei".Translate();
							tagesText[i].Color = System.Drawing.Color.FromArgb(0, 192, 100);
						}
						
						// int.Parse throws on non-numeric text, and the empty catch at the end of
						// this branch ends processing without appending outages.
						int MaschinenStatus = int.Parse(DB.gettext("SELECT eStatus FROM ressourcenheader WHERE RessourcenHeaderID=" + ressourcenInterface.RessourcenHeaderID.ToString()));
						using (DataReaderEx tmpReder1 = DB.getResultReaderEx("SELECT dateStillgelegt FROM maschine WHERE RessourcenHeaderID=" + ressourcenInterface.RessourcenHeaderID.ToString()))
						{
							if (tmpReder1.Read())
							{
								tmpReder1.GetZephirDate("dateStillgelegt");
							}
						}

						// Arbeitszeiten der Maschinen aufsetzen
						var schichtUnterbrechungs = new Schicht_ung[7];
						// Collapses all of a weekday's entries into one span, from the earliest
						// shift start to the latest shift end.
						foreach (PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte k in tmparray)
						{
							if (!(k.schichtbeginn_org == DateTime.MinValue))
							{
								// DayOfWeek counts Sunday as 0, so subtracting 1 and mapping -1 to
								// 6 gives a Monday-based index: Sunday becomes 6 and Monday
								// becomes 0.
								int aktDay = (int)k.schichtbeginn_org.DayOfWeek - 1;
								if (aktDay == -1) { aktDay = 6; }
								if (schichtUnterbrechungs[aktDay].Start.Equals(DateTime.MinValue)) // Array-Element leer ?
								{
									schichtUnterbrechungs[aktDay].Start = k.schichtbeginn_org;
									schichtUnterbrechungs[aktDay].Ende = k.schichtende_org;
								}
								else
								{
									if (schichtUnterbrechungs[aktDay].Start > k.schichtbeginn_org) { schichtUnterbrechungs[aktDay].Start = k.schichtbeginn_org; }
									if (schichtUnterbrechungs[aktDay].Ende < k.schichtende_org) { schichtUnterbrechungs[aktDay].Ende = k.schichtende_org; }
								}
							}
						}
						for (int i = 0; i <= 6; i++) { schichtUnterbrechungs[i].Dauer = schichtUnterbrechungs[i].Ende.Subtract(schichtUnterbrechungs[i].Start); }

						// Maschinenmeldungen: Wenn n Meldungen pro Tag gemeldet wurden, werden die daraus resultierenden Tagesunterbrechungen zu einer Tagesauszeit vereinigt. 
						string sql = "SELECT * FROM maschinenmeldung mm " +
							"JOIN ressourcenheader rh ON mm.RessourcenHeaderID=rh.RessourcenHeaderID " +
							"WHERE mm.RessourcenHeaderID=" + ressourcenInterface.RessourcenHeaderID.ToString() +
							" AND datetimeVon < {0} AND datetimeBis > {1}";

						// Outages grouped by raw DayOfWeek (Sunday = 0), used for the merge below.
						Dictionary<int, List<Auszeit>> dictAllWeekDays = new Dictionary<int, List<Auszeit>>();
						for (int i = 0; i <= 6; i++)
						{
							if (!schichtUnterbrechungs[i].Start.Equals(DateTime.MinValue))
							{
								// For a shift within one calendar day, a single query finds
								// messages overlapping it: {0} is the shift end and {1} the shift
								// start.
								if (schichtUnterbrechungs[i].Start.Date == schichtUnterbrechungs[i].Ende.Date)
								{
									using (var tmpReder = DB.getResultReaderEx(string.Format(sql, DbTools.DateTimeToDBValueApostr(schichtUnterbrechungs[i].Ende), DbTools.DateTimeToDBValueApostr(schichtUnterbrechungs[i].Start))))
									{
										while (tmpReder.Read())
										{
											Auszeit tmpAuszeit = new Auszeit();
											tmpAuszeit.Bezeichnung = MeldungsTyp.GetByID(tmpReder.GetInt32("eTyp")).Bezeichnung;
											tmpAuszeit.Start = tmpReder.GetDateTime("datetimeVon");
											// Clips the message interval to the shift; for
											// example, 05:00–09:00 against a 06:00–14:00 shift
											// becomes 06:00–09:00.
											if (tmpAuszeit.Start < schichtUnterbrechungs[i].Start) { tmpAuszeit.Start = schichtUnterbrechungs[i].Start; }
											tmpAuszeit.Ende = tmpReder.GetDateTime("datetimeBis");
											if (tmpAuszeit.Ende > schichtUnterbrechungs[i].Ende) { tmpAuszeit.Ende = schichtUnterbrechungs[i].Ende; }
											// Liste Pro Wochentag füllen
											if (schichtUnterbrechungs[i].list == null) { schichtUnterbrechungs[i].list = new List<Auszeit>(); }
											schichtUnterbrechungs[i].list.Add(tmpAuszeit);
											// Liste über alle Wochentage
											int myWochenDay = (int)tmpAuszeit.Start.DayOfWeek;
											List<Auszeit> lstWochenTag;
											if (!dictAllWeekDays.TryGetValue(myWochenDay, out lstWochenTag))
											{
												lstWochenTag = new List<Auszeit>();
												dictAllWeekDays.Add(myWochenDay, lstWochenTag);
											}
											lstWochenTag.Add(tmpAuszeit);
										}
									} // using
								}
								else  // Schicht über mehrere Tage
								{
									// Für jeden Tag ermitteln wann eine Meldung oder mehrere vorliegen
									DateTime dtStart = schichtUnterbrechungs[i].Start;
									// A shift that crosses midnight is split. First the part from
									// its start to 23:59:59 of the same day is queried, then the
									// part on the end day. Days in between are not queried.
									DateTime dtEnde = schichtUnterbrechungs[i].Start.Date.AddDays(1).AddSeconds(-1);
									using (var tmpReder = DB.getResultReaderEx(string.Format(sql, DbTools.DateTimeToDBValueApostr(dtEnde), DbTools.DateTimeToDBValueApostr(dtStart))))
									{
										// After the query the clip limit moves to the following
										// midnight, so clipped outages end exactly at 00:00.
										dtEnde = dtEnde.AddSeconds(1);
										while (tmpReder.Read())
										{
											Auszeit tmpAuszeit = new Auszeit();
											tmpAuszeit.Bezeichnung = MeldungsTyp.GetByID(tmpReder.GetInt32("eTyp")).Bezeichnung;
											tmpAuszeit.Start = tmpReder.GetDateTime("datetimeVon");
											if (tmpAuszeit.Start < dtStart) { tmpAuszeit.Start = dtStart; }
											tmpAuszeit.Ende = tmpReder.GetDateTime("datetimeBis");
											if (tmpAuszeit.Ende > dtEnde) { tmpAuszeit.Ende = dtEnde; }
											// Liste Pro Wochentag füllen
											if (schichtUnterbrechungs[i].list == null) { schichtUnterbrechungs[i].list = new List<Auszeit>(); }
											schichtUnterbrechungs[i].list.Add(tmpAuszeit);
											// Liste über alle Wochentage
											int myWochenDay = (int)tmpAuszeit.Start.DayOfWeek;
											List<Auszeit> lstWochenTag;
											if (!dictAllWeekDays.TryGetValue(myWochenDay, out lstWochenTag))
											{
												lstWochenTag = new List<Auszeit>();
												dictAllWeekDays.Add(myWochenDay, lstWochenTag);
											}
											lstWochenTag.Add(tmpAuszeit);
										}
									} // using
									// The second part runs from midnight of the end day to the
									// shift end.
									dtStart = schichtUnterbrechungs[i].Ende.Date;
									dtEnde = schichtUnterbrechungs[i].Ende;
									using (var tmpReder = DB.getResultReaderEx(string.Format(sql, DbTools.DateTimeToDBValueApostr(dtEnde), DbTools.DateTimeToDBValueApostr(dtStart))))
									{
										while (tmpReder.Read())
										{
											Auszeit tmpAuszeit = new Auszeit();
											tmpAuszeit.Bezeichnung = MeldungsTyp.GetByID(tmpReder.GetInt32("eTyp")).Bezeichnung;
											tmpAuszeit.Start = tmpReder.GetDateTime("datetimeVon");
											if (tmpAuszeit.Start < dtStart) { tmpAuszeit.Start = dtStart; }
											tmpAuszeit.Ende = tmpReder.GetDateTime("datetimeBis");
											if (tmpAuszeit.Ende > dtEnde) { tmpAuszeit.Ende = dtEnde; }
											// Liste Pro Wochentag füllen
											if (schichtUnterbrechungs[i].list == null) { schichtUnterbrechungs[i].list = new List<Auszeit>(); }
											schichtUnterbrechungs[i].list.Add(tmpAuszeit);
											// Liste über alle Wochentage
											int myWochenDay = (int)tmpAuszeit.Start.DayOfWeek;
											List<Auszeit> lstWochenTag;
											if (!dictAllWeekDays.TryGetValue(myWochenDay, out lstWochenTag))
											{
												lstWochenTag = new List<Auszeit>();
												dictAllWeekDays.Add(myWochenDay, lstWochenTag);
											}
											lstWochenTag.Add(tmpAuszeit);
										}
									} // using
								} // Schicht über mehrere Tage
							}
						}
						/* Jetzt ist für die Ressource x pro Tag ein Array (schichtUnterbrechungs[]) vorhanden mit folgendem Inhalt:
						 * Start, Ende	: Schichtbegin und Ende für diesen Tag
						 * Dauer		: Schichtdauer
						 * Array list	: Liste der Auszeiten für diesen Tag 
						 * 
						 * Zuerst müssen Sonderfälle behandelt werden:
						 * - Ein Tag kann mehrere 'list-Einträge' haben, da diese unterschiedliche Bezeichnungen haben.
						 *   Folglich kann die Liste nicht für den nachträglichen Summenbildungsprozess herangezogen werden.
						 * 
						 * Diese unteren Dict-Einträge dienen dazu diese 'Unterbrechungsgruppen zu bilden und diese wiederum in
						 * neue Listen mit Bezeug auf eine bestimmte Meldung abzubilden.
						 * Der einzige Unterschied zu den oberen Arrays schichtUnterbrechungs[].list sind die Listen verschieden bezeichneter Einträge.
						 */
						dictTagesText.Clear();	

						// Merges each weekday's outages into one Auszeit: a start date, the summed
						// duration and the distinct descriptions joined by commas.
						foreach (int dayKey in dictAllWeekDays.Keys)
						{
							List<Auszeit> lstResultList = new List<Auszeit>();
							List<string> lstBezeichnungen = new List<string>();
							List<Auszeit> lstOriginal = dictAllWeekDays[dayKey];
							Auszeit newAuszeit = new Auszeit();
							// Tells whether the current outage replaced an entry already in the
							// result list.
							bool HasAnswered = false;
							foreach (Auszeit maschAuszeit in lstOriginal)
							{
								HasAnswered = false;
								if (lstResultList.Count > 0)
								{
									for (int cnt1 = 0; cnt1 < lstResultList.Count; cnt1++)
									{
										Auszeit resAuszeit = lstResultList[cnt1];
										// A result entry that lies within the current outage and
										// starts and ends on one date is widened to the outage's
										// bounds. Outages that only partly overlap are added as
										// separate entries, and both count toward the sum.
										if (resAuszeit.Start >= maschAuszeit.Start && resAuszeit.Ende <= maschAuszeit.Ende && resAuszeit.Start.Date == resAuszeit.Ende.Date)
										{
											resAuszeit.Start = maschAuszeit.Start;
											resAuszeit.Ende = maschAuszeit.Ende;
											lstResultList[cnt1] = resAuszeit;
											HasAnswered = true;
											break;
										}
									}
								}
								if (!HasAnswered)
								{
									Auszeit tmpAuszeit = new Auszeit();
									tmpAuszeit.Start = maschAuszeit.Start;
									tmpAuszeit.Ende = maschAuszeit.Ende;
									lstResultList.Add(tmpAuszeit);
								}
								// Each description is kept once, in first-seen order, so two
								// "Störung" messages and one "Wartung" message give
								// "Störung,Wartung".
								if (!lstBezeichnungen.Contains(maschAuszeit.Bezeichnung)) { lstBezeichnungen.Add(maschAuszeit.Bezeichnung); }
							}
							string Bez = "";
							foreach (string s in lstBezeichnungen) { Bez += s + ","; }
							newAuszeit.Bezeichnung = Bez.TrimEnd(','); 
							TimeSpan myDurations = new TimeSpan();
							foreach (Auszeit a in lstResultList) { myDurations = myDurations.Add(a.Ende - a.Start); }
							// The list cannot be empty here, because a weekday key exists only
							// after at least one outage was added.
							Auszeit myFirst = lstResultList[0];
							newAuszeit.Start = myFirst.Start.Date;
							newAuszeit.Dauer = myDurations;
							// Converts back to the Monday-based index. Every outage under one key
							// shares a DayOfWeek, so each key maps to a different index and Add
							// does not meet a duplicate.
							int aktTag = (int)newAuszeit.Start.DayOfWeek - 1;
							if (aktTag == -1) { aktTag = 6; }
							dictTagesText.Add(aktTag, newAuszeit);
						}
						for (int i = 0; i <= 6; i++)
						{
							Auszeit tmpTimeDuration;
							if (dictTagesText.TryGetValue(i, out tmpTimeDuration))
							{
								PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte tmpWerte = new Kapazitätswerte();
								tmpWerte.Schichtbeginn = tmpTimeDuration.Start;
								// The synthetic entry runs from midnight for the summed duration;
								// for example, 1 h 30 min of outages gives 00:00–01:30.
								tmpWerte.Schichtende = tmpTimeDuration.Start.Add(tmpTimeDuration.Dauer);
								tmpWerte.Farbe = System.Drawing.Color.FromArgb(255, 75, 45).ToArgb();
								tmpWerte.GesamtKapa = MaxWoKapa;
								tmpWerte.StrukturTyp = StrukturTyp.Maschine.ToString();
								tmpWerte.TagesKapa = MaxWoKapa;
								int iMeldungAuszeitMinuten = Convert.ToInt32(tmpTimeDuration.Dauer.TotalMinutes);
								// Outage minutes are capped at MaxWoKapa: 90 minutes against 480
								// stays 90, while 600 becomes 480.
								tmpWerte.TeilTagesAuslastungsMinuten = iMeldungAuszeitMinuten > MaxWoKapa ? MaxWoKapa : iMeldungAuszeitMinuten;
								// The date part is used because InitGrafikobjekte matches
								// dateReferenz against each chart day by exact equality.
								tmpWerte.dateReferenz = tmpTimeDuration.Start.Date;
								tmpWerte.Arbeitsgangbezeichnung = tmpTimeDuration.Bezeichnung;
								// Any WochenNr other than 0 makes InitGrafikobjekte load the scale
								// for this entry's week.
								tmpWerte.WochenNr = 1;
								tmparray.Add(tmpWerte);
							}
						}
					}
					catch { }
				}
				else if (ressourcenInterface.StrukturTyp == StrukturTyp.Arbeitskraft)
				{
					try
					{
						// Reset at the end of each day, so each day is judged only by its own
						// absences.
						bool isInSchedule = false;
						for (int i = 0; i <= 6; i++)
						{
							// Keeps tmpDate's time of day, which is compared against the absence
							// range with inclusive bounds.
							System.DateTime aktDate = tmpDate.AddDays(i);
							foreach (AbwesenheitObj tmpObj in ressourcenInterface.ZeitPlanungObjekt.ZeitmodellCollection.AbwesenheitsListe)
							{
								// The first matching absence wins, and its type description
								// becomes the day's text.
								if (aktDate <= tmpObj.AbwZeitBis && aktDate >= tmpObj.AbwZeitVon)
								{
									isInSchedule = true;
									toolTiptext = tmpObj.AbwesenheitArt.Bezeichnung;
									grafikText = tmpObj.AbwesenheitArt.Bezeichnung;
									break;
								}
							}
							if (isInSchedule)
							{
								tagesText[i].TooltipText = toolTiptext;
								tagesText[i].GrafikText = grafikText;
								tagesText[i].Color = System.Drawing.Color.FromArgb(255, 75, 45);
							}
							else
							{
								toolTiptext = "Frei".Translate();
								grafikText = "Frei".Translate();
								tagesText[i].TooltipText = toolTiptext;
								tagesText[i].GrafikText = grafikText;
								tagesText[i].Color = System.Drawing.Color.FromArgb(0, 192, 100);
							}
							isInSchedule = false;
						}
					}
					catch (Exception f)
					{
						toolTiptext = "Frei".Translate();
						grafikText = "Frei".Translate();
						// Only the message is carried on; the original exception type and stack
						// trace are not.
						throw new Exception(f.Message);
					}
				}
			}
			// Cached bars are dropped when an interface is given or the week changed. A call with
			// a null interface for the same week keeps the old bars even if tmparray differs.
			if (!(ressourcenInterface == null)
				|| !(tmpWochenbeginn == tmpDate)) 
			{
				grafikobjekte.Clear();
			}
			// Rounds the scale up to the next hundred: 480 gives 500, 500 stays 500 and 0 gives 0,
			// which suppresses the grid.
			double tmpAbrunden = System.Math.Ceiling((double)MaxWoKapa / 100) * 100;
			höchsteWochenkapa = Convert.ToInt32(tmpAbrunden);
			tmpWochenbeginn = tmpDate;
			// These fields are set before Refresh because the Paint handler reads them
			// synchronously.
			this.tmparraylist = tmparray;
			this.Refresh();
		}

		/// <summary>
		/// Draws the frame on every paint. Bars are built lazily from the stored data and drawn
		/// from the cache.
		/// </summary>
		private void KapazitätsDiagramm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.StringFormat s = new System.Drawing.StringFormat();
			s.Alignment = System.Drawing.StringAlignment.Center;
			System.Drawing.Font diagrammFont = new System.Drawing.Font("Arial", 8);
			// The vertical axis runs from 20 px above the bottom edge up another 301 px, covering
			// the 300-pixel scale used by Balkenhöhe.
			e.Graphics.DrawLine(System.Drawing.Pens.Black, 15, this.Height - 20, 15, this.Height - 300 - 21);
			e.Graphics.DrawLine(System.Drawing.Pens.Black, 15, this.Height - 20, 470, this.Height - 20);
			e.Graphics.DrawString("min", diagrammFont, System.Drawing.Brushes.Black, new System.Drawing.PointF(15, this.Height - 300 - 35), s);
			// DayNames starts with Sunday. Starting j at 6 stores Sunday in slot 6 and then Monday
			// to Saturday in slots 0–5, so the labels read Monday to Sunday.
			int TagCounter = 0, j = 6;
			string[] days = new string[7];
			foreach (string day in System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DayNames)
			{
				days[j] = day;
				if (j == 6) { j = 0; } else { j++; }
				if (++TagCounter == 7) { break; }
			}
			// Each day has a 60 px column starting at x = 25; the label is centred at x + 30, the
			// column centre of the 40 px bar drawn from x + 10.
			int draw_kapacity_x = 25;
			for (int TCounter = 0; TCounter <= 6; TCounter++)
			{
				e.Graphics.DrawString(days[TCounter], diagrammFont, System.Drawing.Brushes.Black, new System.Drawing.PointF(draw_kapacity_x + 30, this.Height - 15), s);
				draw_kapacity_x += 60;
			}
			GetColor();
			if (tmparraylist != null)
			{
				if (grafikobjekte.Count == 0) { InitGrafikobjekte(); }

				// Grundgitter zeichnen
				if (höchsteWochenkapa != 0)
				{
					// The top grid line sits 300 px above the baseline and stands for
					// höchsteWochenkapa itself.
					e.Graphics.DrawLine(System.Drawing.Pens.LightSlateGray, 15, (this.Height - 20) - 300, 470, (this.Height - 20) - 300);
					e.Graphics.DrawString(höchsteWochenkapa.ToString(), diagrammFont, System.Drawing.Brushes.Black, new System.Drawing.PointF(460, this.Height - 32 - 300), s);
					// Intermediate lines are drawn every 100 minutes below the maximum; for 500
					// they fall at 100, 200, 300 and 400.
					for (int i = 100; i < höchsteWochenkapa; i = i + 100)
					{
						int aktualHeight = (this.Height - 20) - Balkenhöhe(höchsteWochenkapa, i);
						e.Graphics.DrawLine(System.Drawing.Pens.LightSlateGray, 15, aktualHeight, 470, aktualHeight);
						e.Graphics.DrawString(i.ToString(), diagrammFont, System.Drawing.Brushes.Black, new System.Drawing.PointF(460, aktualHeight), s);
					}
				}

				// Tagesbalken zeichnen
				foreach (DiagrammKomponenten komp in grafikobjekte)
				{
					komp.Draw(e.Graphics);
				}
			}
			diagrammFont.Dispose();
			s.Dispose();
		}

		private System.Drawing.Color GetColor()
		{
			return System.Drawing.Color.FromArgb(rand.Next(0, 255), rand.Next(0, 255), rand.Next(0, 255));
		}

		/// <summary>
		/// Builds the stacked rectangles for seven days from the week start. For each day, the bars
		/// for matching entries stack upward from 20 px above the bottom edge, followed by one bar
		/// for the remaining free capacity.
		/// </summary>
		private void InitGrafikobjekte()
		{
			DateTime tmpDate = this.tmpWochenbeginn;
			// Starts one day before the week so that the first matching entry always triggers the
			// free-capacity calculation.
			DateTime myDate = this.tmpWochenbeginn.AddDays(-1);
			int Wochenzähler = 0;
			int höchsteKapa = 0;
			int FreieTageskapa = 0;
			int draw_kapacity_x = 25;
			string tmpanzeige = "";

			for (int TCounter = 0; TCounter <= 6; TCounter++)
			{
				// Offsets are negative distances from the bottom edge, so -20 is the baseline and
				// -320 the top of the scale.
				int draw_kapacity_y = -20;
				FreieTageskapa = 0;
				for (int TCounter1 = 0; TCounter1 < tmparraylist.Count; TCounter1++)
				{
					// Exact DateTime equality, so entries whose dateReferenz carries a time of day
					// never match.
					if (tmparraylist[TCounter1].dateReferenz == tmpDate)
					{
						Kapazitätswerte tmpKapa = tmparraylist[TCounter1];

						//höchste Wochenkapa ermitteln
						if (Wochenzähler != tmpKapa.WochenNr)
						{
							höchsteKapa = höchsteWochenkapa;
							Wochenzähler = tmpKapa.WochenNr;
						}

						//Freie Tageskapa ermitteln
						if (myDate != tmpKapa.Schichtbeginn.Date)
						{
							FreieTageskapa = FreieTagesKapa(tmparraylist, tmpKapa.Schichtbeginn.Date, tmpKapa.GesamtKapa);
							myDate = tmpKapa.dateReferenz;
						}

						if (tmpKapa.TeilTagesAuslastungsMinuten != 0)
						{

							// Text für den Balken bestimmen
							if (tmpKapa.FertigungsauftragsNr == 0)
								tmpanzeige = "Ge-\nsperrt".Translate();
							else
								tmpanzeige = tmpKapa.FertigungsauftragsTyp.Kürzel + tmpKapa.FertigungsauftragsNr.ToString();

							// The height comes from the entry's minutes scaled against the week
							// maximum and is at least 1 px.
							int tmpBalkenHöhe = Balkenhöhe(höchsteKapa, tmpKapa.TeilTagesAuslastungsMinuten);
							// Caps the stack so it does not rise more than about 308 px above the
							// bottom edge. The overflowing part is cut off.
							if (draw_kapacity_y - tmpBalkenHöhe < -308){ tmpBalkenHöhe = draw_kapacity_y + 308; }
							// For example, at -250 a 80 px bar would reach -330, so it is trimmed
							// to 58 px and the stack top lands at -308.
							draw_kapacity_y -= tmpBalkenHöhe;
							int aktualHeight = this.Height + draw_kapacity_y;

							// Balken der Ressourcenauslastung
							grafikobjekte.Add( 
								new DiagrammKomponenten( 
									new System.Drawing.Rectangle(draw_kapacity_x + 10, aktualHeight, 40, tmpBalkenHöhe), 
									System.Drawing.Color.FromArgb(tmpKapa.Farbe), 
									tmpanzeige, 
									tmpKapa.Arbeitsgangbezeichnung, 
									tmpKapa.TeilTagesAuslastungsMinuten, 
									tmpDate.Date));
						}
					}
				}

				// Balken der restlichen freien Kapazität am Tag
				if (FreieTageskapa != 0)
				{
					int tmpLen = 0;
					// The free bar is placed on top of the stack using its full scaled height.
					draw_kapacity_y -= Balkenhöhe(höchsteKapa, FreieTageskapa);
					// A top landing between -320 and -318 is pulled up to -320 and the bar
					// lengthened by 1 px, so it meets the top grid line.
					if (-318 >= draw_kapacity_y && draw_kapacity_y > -320)
					{
						draw_kapacity_y = -320;
						tmpLen++;
					}
					// A top above the scale is clamped to -320 with the bar 1 px shorter. A 1 px
					// minimum bar is exempt.
					if (draw_kapacity_y < -320 && (Balkenhöhe(höchsteKapa, FreieTageskapa) != 1))
					{
						draw_kapacity_y = -320;
						tmpLen--;
					}
					int aktualHeight = this.Height + draw_kapacity_y;
					grafikobjekte.Add( 
						new DiagrammKomponenten( 
							new System.Drawing.Rectangle(draw_kapacity_x + 10, aktualHeight, 40, Balkenhöhe(höchsteKapa, FreieTageskapa) + tmpLen), 
							tagesText[TCounter].Color, 
							tagesText[TCounter].GrafikText, 
							tagesText[TCounter].TooltipText, 
							FreieTageskapa,
							tmpDate.Date));
				}

				tmpDate = tmpDate.AddDays(1);
				draw_kapacity_x += 60;
			}
		}

		/// <summary>
		/// The first rectangle containing the cursor sets the tooltip. If none is hit, the previous
		/// tooltip text stays.
		/// </summary>
		private void KapaitätsDiagramm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			foreach (DiagrammKomponenten komp in grafikobjekte)
			{
				if (komp.HitTest(e.Location))
				{
					toolTip.SetToolTip(this, komp.GetTooltip);
					toolTip.ShowAlways = true;
					return;
				}
			}
		}

		/// <summary>
		/// Subtracts every entry's minutes on that date from the day's total and floors the result
		/// at 0; for example, 480 − 300 − 240 gives 0 rather than −60.
		/// </summary>
		private int FreieTagesKapa(List<PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte> tmpListe, System.DateTime aktDatum, int tmpMaxTagesKap)
		{
			for (int i = 0; i < tmpListe.Count; i++)
			{
				if (tmpListe[i].dateReferenz == aktDatum)
				{
					tmpMaxTagesKap -= tmpListe[i].TeilTagesAuslastungsMinuten;
				}
			}
			if (tmpMaxTagesKap < 0) { tmpMaxTagesKap = 0; }
			return tmpMaxTagesKap;
		}

		/// <summary>
		/// Scales minutes to pixels on a 300 px range, rounding and keeping at least 1 px: 90 of
		/// 500 gives 54 px. With a maximum of 0 the quotient is infinite or NaN, and
		/// Convert.ToInt32 throws OverflowException.
		/// </summary>
		private int Balkenhöhe(int HöchsteWoKapa, int TeilKapa)
		{
			int balkenhöhe = 0;
			if (Convert.ToInt32(Math.Round(TeilKapa * 300.0 / HöchsteWoKapa)) < 1)
				balkenhöhe = 1;
			else
				balkenhöhe = Convert.ToInt32(Math.Round(TeilKapa * 300.0 / HöchsteWoKapa));
			return balkenhöhe;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only designer components are disposed here; the ToolTip field is not part of that
			// container.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Komponenten-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// KapazitätsDiagramm
			//
			this.Name = "KapaitätsDiagramm";
			this.Size = new System.Drawing.Size(552, 352);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.KapazitätsDiagramm_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.KapaitätsDiagramm_MouseMove);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
