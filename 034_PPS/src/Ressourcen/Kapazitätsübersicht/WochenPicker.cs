/*
 * Week selector: two date pickers hold Monday and Sunday of one week, the buttons step back or
 * forward by seven days, and a label shows the calendar week. Button clicks, user edits and
 * initialisation all end in DateBerechnung. It snaps any date to its Monday-to-Sunday week, writes
 * both pickers, raises DateChange and updates the label. InitWochenPicker has to be called to show
 * the current week.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using System.Globalization;

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	public partial class WochenPicker : UserControl, IEmptyableControl
	{
		private User user;
		public event EventHandler DateChange;

		public WochenPicker()
		{
			InitializeComponent();

			if (User.Current == null)
				return;

			user = User.Current;
		}
		/// <summary>
		/// Reads today's date through the user captured in the constructor.
		/// </summary>
		public void InitWochenPicker()
		{
			DateTime datum = new DateTime();

			datum = new DateTime();
			datum = user.Datenbankverbindung.GetDate();

			DateBerechnung(datum);

		}
		/// <summary>
		/// Sunday plus seven is the next Sunday, which maps to the following week; for example, a
		/// shown week of the 8th to the 14th becomes the 15th to the 21st. Nothing happens if
		/// either picker is empty.
		/// </summary>
		private void buWoVor_Click(object sender, EventArgs e)
		{
			try
			{
				if (ucDateVon.ZephirValue == null || ucDateBis.ZephirValue == null)
					throw new DatabaseLibrary.Base.ZephirRecordNotFoundException();

				DateTime datum;

				datum = ucDateBis.ZephirValue.Date.AddDays(7);

				DateBerechnung(datum);
			}
			catch (DatabaseLibrary.Base.ZephirRecordNotFoundException)
			{
			}

		}

		/// <summary>
		/// Monday minus seven is the previous Monday; for example, Monday the 15th becomes a week
		/// from the 8th to the 14th.
		/// </summary>
		private void buWoZurück_Click(object sender, EventArgs e)
		{
			try
			{
				if (ucDateVon.ZephirValue == null || ucDateBis.ZephirValue == null)
					throw new DatabaseLibrary.Base.ZephirRecordNotFoundException();

				DateTime datum;
				
				datum = ucDateVon.ZephirValue.Date.AddDays(-7);
				
				DateBerechnung(datum);
			}
			catch (DatabaseLibrary.Base.ZephirRecordNotFoundException)
			{
			}
		}
		/// <summary>
		/// Sunday has DayOfWeek 0, so the general formula would move it to the following Monday;
		/// the Sunday branch steps back six days instead. For a Wednesday (3), the offset -3+1 = -2
		/// reaches Monday and -3+7 = +4 reaches Sunday.
		/// </summary>
		private void DateBerechnung(DateTime tmpdatum)
		{
			ZephirDate datumtmp = new ZephirDate(tmpdatum);


			ZephirDate datumtmpvon;
			ZephirDate datumtmpbis;

			//Sonntag Spezialfall
			if (tmpdatum.DayOfWeek == 0 )
			{
				//Datum Berechnung Woche
				datumtmpvon  = new ZephirDate(tmpdatum.AddDays(-6));
				datumtmpbis  = new ZephirDate(tmpdatum.AddDays(0));
				
				//Datum in Picker setzten
				ucDateVon.ContentChanged -= new EventHandler(ucDateVon_ContentChanged);
				ucDateBis.ContentChanged -= new EventHandler(ucDateBis_ContentChanged);

				// The handlers are detached around these writes so that setting the values does
				// not re-enter DateBerechnung through ContentChanged.
				ucDateVon.ZephirValue = datumtmpvon;
				ucDateBis.ZephirValue = datumtmpbis;

				ucDateVon.ContentChanged += new EventHandler(ucDateVon_ContentChanged);
				ucDateBis.ContentChanged += new EventHandler(ucDateBis_ContentChanged);
			}
			else
			{
				//Datum Berechnung Woche
				datumtmpvon = new ZephirDate(tmpdatum.AddDays(-(Int32)tmpdatum.DayOfWeek + 1));
				datumtmpbis = new ZephirDate(tmpdatum.AddDays(-(Int32)tmpdatum.DayOfWeek + 7));

				// Only this branch sets these picker properties; the Sunday branch leaves them at
				// their previous values.
				ucDateVon.DateVon = datumtmpvon.Date;
				ucDateBis.DateBis = datumtmpbis.Date;

				//Datum in Picker setzten
				ucDateVon.ContentChanged -= new EventHandler(ucDateVon_ContentChanged);
				ucDateBis.ContentChanged -= new EventHandler(ucDateBis_ContentChanged);

				ucDateVon.ZephirValue = datumtmpvon;
				ucDateBis.ZephirValue = datumtmpbis;

				ucDateVon.ContentChanged += new EventHandler(ucDateVon_ContentChanged);
				ucDateBis.ContentChanged += new EventHandler(ucDateBis_ContentChanged);
			}

			//Änderung Events triggern
			if (DateChange != null)
				DateChange(this, null);
			


			//Berechnung und anzeigung der Kalenderwoche

			

			CultureInfo ci = CultureInfo.CurrentCulture;
			Calendar cal = ci.Calendar;

			DateTime tmpdate = datumtmpvon.Date.AddDays(3);

			cal.GetWeekOfYear(tmpdate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);


			// The week number is taken from the Thursday. Weeks start on Monday, and week 1 is the
			// first week with at least four days in the new year.
			lbKw.Text =Sprachtools.Translate( "Kalenderwoche: {0}", cal.GetWeekOfYear(tmpdate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday));
		
		}
		

		#region Eigenschaften

		/// <summary>
		/// Returns the Monday picker itself, so callers read its ZephirValue and can get null.
		/// </summary>
		public ZephirDatePicker GetDateWoBegin
		{
			get { return ucDateVon; }
		}
		
		#endregion Eigenschaften
		
		/// <summary>
		/// A user edit re-snaps the pickers to the week of the chosen date. An emptied field is
		/// first refilled with the date from the database connection.
		/// </summary>
		private void ucDateBis_ContentChanged(object sender, EventArgs e)
		{
			try
			{
				if (ucDateBis.ZephirValue == null)
					throw new DatabaseLibrary.Base.ZephirRecordNotFoundException();

				DateBerechnung(ucDateBis.ZephirValue.Date);
			}
			catch (DatabaseLibrary.Base.ZephirRecordNotFoundException)
			{
				ucDateBis.ZephirValue = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
				DateBerechnung(ucDateBis.ZephirValue.Date);
			}
		}

		private void ucDateVon_ContentChanged(object sender, EventArgs e)
		{
			try
			{
				if (ucDateVon.ZephirValue == null)
					throw new DatabaseLibrary.Base.ZephirRecordNotFoundException();

				DateBerechnung(ucDateVon.ZephirValue.Date);
			}
			catch (DatabaseLibrary.Base.ZephirRecordNotFoundException)
			{
				ucDateVon.ZephirValue = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
				DateBerechnung(ucDateVon.ZephirValue.Date);
			}
		}

		#region IEmptyableControl Members

		/// <summary>
		/// Required by IEmptyableControl; it does nothing, so the pickers keep their week.
		/// </summary>
		public void Empty()
		{
		}

		#endregion
	}
}
