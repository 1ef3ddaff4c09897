using System;
using CallaTia;

namespace WaWi.Berichtsgenerator.SpezialBerichte
{
	/// <summary>
	/// Die Berichtstypen der Fertigungsaufträge (034_PPS/src/Berichte) und die Lizenzangaben, die
	/// SpezialBerichteFormular und SpezialBerichteÜbersichtPanel lesen. Jeder Berichtstyp hat seine
	/// Softlizenz (Schlüssel "Fenvito.SpezialBerichte", die ID und die Bezeichnung des Typs), beim ersten Zugriff gelesen.
	/// </summary>
	public partial class SpezialBerichtTyp
	{
		public static SpezialBerichtTyp FertigungsaufträgeBericht = new SpezialBerichtTyp(4, "Fertigungsaufträge", "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\froman\\fcharset0 Times New Roman;}{\\f1\\fnil\\fcharset0 Arial;}}{\\colortbl;\\red0\\green128\\blue0;}\\viewkind4\\uc1\\pard\\cf1\\b\\f0\\fs24 Bericht - Fertigungsauftr\\'e4ge\\cf0\\b0\\par\\par \\f1\\fs20 Der Bericht listet die Fertigungsauftr\\'e4ge eines Zeitraums auf.\\f0\\fs24 \\par \\cf1\\b\\par }", true);
		public static SpezialBerichtTyp FertigungsuafträgeBewertungBericht = new SpezialBerichtTyp(5, "Bewertung von Fertigungsaufträgen", "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\froman\\fcharset0 Times New Roman;}{\\f1\\fnil\\fcharset0 Arial;}}{\\colortbl;\\red0\\green128\\blue0;}\\viewkind4\\uc1\\pard\\cf1\\b\\f0\\fs24 Bericht - Bewertung von Fertigungsauftr\\'e4gen\\cf0\\b0\\par\\par \\f1\\fs20 Der Bericht bewertet Fertigungsauftr\\'e4ge.\\f0\\fs24 \\par \\cf1\\b\\par }", true);
		public static SpezialBerichtTyp MaterialbedarfFertigungsaufträge = new SpezialBerichtTyp(6, "Materialbedarf der Fertigungsaufträge", "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\froman\\fcharset0 Times New Roman;}{\\f1\\fnil\\fcharset0 Arial;}}{\\colortbl;\\red0\\green128\\blue0;}\\viewkind4\\uc1\\pard\\cf1\\b\\f0\\fs24 Bericht - Materialbedarf der Fertigungsauftr\\'e4ge\\cf0\\b0\\par\\par \\f1\\fs20 Der Bericht listet den Materialbedarf der Fertigungsauftr\\'e4ge auf.\\f0\\fs24 \\par \\cf1\\b\\par }", true);

		/// <summary>
		/// Status eines Berichtstyps ohne hinterlegte Softlizenz.
		/// </summary>
		public static class LizenzStatusKlasse
		{
			public const SoftLizenzStatus UNDEFINIERT = SoftLizenzStatus.Unbekannt;
		}

		private SoftLizenz lizenz;

		public SoftLizenz Lizenz
		{
			get { return lizenz ?? (lizenz = new SoftLizenz("Fenvito.SpezialBerichte", ID, Bezeichnung)); }
		}

		public SoftLizenzStatus LizenzStatus
		{
			get { return Lizenz.LizenzStatus; }
		}

		public string LizenzTag
		{
			get { return Lizenz.LizenzStatus.ToString(); }
		}

		public DateTime Lizenz_ValidTo
		{
			get { return Lizenz.ValidTo; }
		}

		public SoftLizenzStatus RefreshLicense()
		{
			return Lizenz.RefreshLicense();
		}
	}
}
