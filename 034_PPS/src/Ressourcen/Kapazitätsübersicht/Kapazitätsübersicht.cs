/*
 * Holds per-resource capacity and load values in Kapazitätswerte and shows them in a user control
 * that pairs a week picker with a capacity diagram. InitKapazitätsÜbersicht must run first. It
 * resets the picker to the current week and stores the resource. It then loads the week's list
 * through Kapazitätressourcenauslastung and passes the list, the week start and the highest weekly
 * capacity to the diagram. After that, each DateChange from the picker repeats the load and redraw
 * for the stored resource. Both paths share the stored resource and the last loaded list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System.Drawing.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;


namespace PPS.Ressourcen.Kapazitätsübersicht
{
	/// <summary>
	/// Data record for one entry of the capacity list: date range, shift times, daily and extra
	/// capacity with their deviations, total capacity, partial-day load in minutes, and the
	/// production order, operation and resource it belongs to.
	/// </summary>
	public class Kapazitätswerte
	{ 
		private DateTime datevon;

		public DateTime DateVon
		{
			get { return datevon; }
			set { datevon = value; }
		}
		private DateTime datebis;

		public DateTime DateBis
		{
			get { return datebis; }
			set { datebis = value; }
		}

		private DateTime schichtbeginn;

		public DateTime Schichtbeginn
		{
			get { return schichtbeginn; }
			set { schichtbeginn = value; }
		}

		private DateTime schichtende;

		public DateTime Schichtende
		{
			get { return schichtende; }
			set { schichtende = value; }
		}

		private int ressourcenHeaderID;

		public int RessourcenHeaderID
		{
			get { return ressourcenHeaderID; }
			set { ressourcenHeaderID = value; }
		}
		
		private int tageskapa;

		public int TagesKapa
		{
			get { return tageskapa; }
			set { tageskapa = value; }
		}
		private int tageskapaabweichung;

		public int TagesKapaAbweichung
		{
			get { return tageskapaabweichung; }
			set { tageskapaabweichung = value; }
		}

		private int extrakapa;

		public int ExtraKapa
		{
			get { return extrakapa; }
			set { extrakapa = value; }
		}
		private int extrakapaabweichung;

		public int ExtraKapaAbweichung
		{
			get { return extrakapaabweichung; }
			set { extrakapaabweichung = value; }
		}
		private int gesamtkapa;

		public int GesamtKapa
		{
			get { return gesamtkapa; }
			set { gesamtkapa = value; }
		}

		private int teilTagesAuslastungsminuten;

		public int TeilTagesAuslastungsMinuten
		{
			get { return teilTagesAuslastungsminuten; }
			set { teilTagesAuslastungsminuten = value; }
		}

		private int wochennummer;

		public int WochenNr
		{
			get { return wochennummer; }
			set { wochennummer = value; }
		}

		private int fertigungsauftragsnummer;

		public int FertigungsauftragsNr
		{
			get { return fertigungsauftragsnummer; }
			set { fertigungsauftragsnummer = value; }
		}
		private WindowsControlLibrary.Interfaces.FertigungsauftragArt fertigungsauftragstyp;

		public WindowsControlLibrary.Interfaces.FertigungsauftragArt FertigungsauftragsTyp
		{
			get { return fertigungsauftragstyp; }
			set { fertigungsauftragstyp = value; }
		}
		private int color;

		public int Farbe
		{
			get { return color; }
			set { color = value; }
		}


		private int arbeitsgangID;

		public int ArbeitsgangID
		{
			get { return arbeitsgangID; }
			set { arbeitsgangID = value; }
		}
		private string arbeitsgangbezeichnung;

		public string Arbeitsgangbezeichnung
		{
			get { return arbeitsgangbezeichnung; }
			set { arbeitsgangbezeichnung = value; }
		}
		private int ressourcenID;

		public int RessourcenID
		{
			get { return ressourcenID; }
			set { ressourcenID = value; }
		}
		private string ressourcenbezeichnung;

		public string RessourcenBezeichung
		{
			get { return ressourcenbezeichnung; }
			set { ressourcenbezeichnung = value; }
		}
		private string ressourcentyp;

		/// <summary>
		/// Holds the resource type as a string, not as the StrukturTyp enum.
		/// </summary>
		public string StrukturTyp
		{
			get { return ressourcentyp; }
			set { ressourcentyp = value; }
		}

		/// <summary>
		/// These three members are plain public fields, unlike the properties above.
		/// </summary>
		public DateTime dateReferenz;

		public DateTime schichtbeginn_org;
		public DateTime schichtende_org;

	}

	public partial class Kapazitätsübersicht : UserControl
	{
		private User user;
		/// <summary>
		/// Null until InitKapazitätsÜbersicht runs; the date handler checks it to skip loading
		/// before then.
		/// </summary>
		public IRessourcenInterface tmpIressource;
		/// <summary>
		/// Replaced as a whole on each load.
		/// </summary>
		private List<Kapazitätswerte> tmparraylist;
		Kapazitätressourcenauslastung RessourceLaden;

		public Kapazitätsübersicht()
		{
			InitializeComponent();

			// Without a current user the constructor returns early, leaving user and
			// RessourceLaden unset.
			if (User.Current == null)
				return;

			user = User.Current;

			
			
			RessourceLaden = new Kapazitätressourcenauslastung();
		}

		#region Interface

		public void InitKapazitätsÜbersicht(IRessourcenInterface ressourceninterface)
		{
			// Setting the week raises DateChange before the new resource is stored. On a first
			// call the handler sees tmpIressource as null and does nothing. On later calls it
			// reloads the previously stored resource once before the load below replaces it.
			ucWochenPicker.InitWochenPicker();

			//aktuelle Ressource wird gespiechert
			tmpIressource = ressourceninterface;

			// The load is based on the picker's first field, which DateBerechnung always sets to
			// the Monday of the shown week.
			tmparraylist = RessourceLaden.InitKapazitätressourcenauslastung(ressourceninterface, ucWochenPicker.GetDateWoBegin);
			
			// The week start and the highest weekly capacity are taken from the same picker date
			// and list, so the diagram gets values that match the list it draws.
			uckapaitätsDiagramm.InitKapaitätsDiagramm(tmparraylist, RessourceLaden.Wochenbeginn(ucWochenPicker.GetDateWoBegin), RessourceLaden.HöchstWochenKapa(tmparraylist),ressourceninterface);
			
		}

		#endregion
		


		#region Eigenschaften

		/// <summary>
		/// Returns the Monday from the picker. When that field is empty it falls back to the date
		/// from the current user's database connection. The throw and catch only route the null
		/// case into that fallback.
		/// </summary>
		public ZephirDate GetDate
		{
			get 
			{
				ZephirDate datum = ucWochenPicker.GetDateWoBegin.ZephirValue;

				try
				{
					if (datum == null)
						throw new ZephirRecordNotFoundException();

					return datum;
				}
				catch (ZephirRecordNotFoundException)
				{
					return new ZephirDate(User.Current.Datenbankverbindung.GetDate());
				}
				
			}
		}

		#endregion
		/// <summary>
		/// Runs on each DateChange from the picker. The list is reset before the null-date check,
		/// so an empty start date leaves tmparraylist empty while the diagram keeps its previous
		/// data.
		/// </summary>
		private void ucDatePicker_ContentChanged(object sender, EventArgs e)
		{
			if (tmpIressource == null)
				return;
			tmparraylist = new List<Kapazitätswerte>();

			if(ucWochenPicker.GetDateWoBegin.ZephirValue ==null)
				return;
			//Laden der Daten
			tmparraylist = RessourceLaden.InitKapazitätressourcenauslastung(tmpIressource , ucWochenPicker.GetDateWoBegin);
			uckapaitätsDiagramm.InitKapaitätsDiagramm(tmparraylist, RessourceLaden.Wochenbeginn(ucWochenPicker.GetDateWoBegin), RessourceLaden.HöchstWochenKapa(tmparraylist), tmpIressource);
			
		}
	}

}
