/*
 * Holds production figures per employee for a work step. FertigungsDaten is a plain container of
 * employee ID, name, working hours, wage, processing and setup times, minute wage rate and
 * work-step count, with no logic of its own. FertigungsCollectionDifferenziertProAG declares only
 * an empty constructor.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public class FertigungsCollectionDifferenziertProAG
	{
		public FertigungsCollectionDifferenziertProAG()
		{
		}
	}

	public class FertigungsDaten
	{
		private int mitarbeiterID;
		/// <summary>
		/// Starts as an empty string, so a default-constructed object returns "" rather than null
		/// until the name is set.
		/// </summary>
		private string strMitarbeiterName = "";
		private WertEinheit arbeitsStunden;
		private WertEinheit lohn;
		private	WertEinheit bearbeitungszeit;
		private	WertEinheit rüstzeit;
		private decimal lohnMinutenSatz;
		private decimal anzahlArbeitsgänge;

		/// <summary>
		/// Fills only the ID, name, hours and wage; Bearbeitungszeit, Rüstzeit, LohnMinutenSatz and
		/// AnzahlArbeitsgänge keep their default values until set through their properties.
		/// </summary>
		public FertigungsDaten(int mitarbeiterID, string mitarbeiterName, WertEinheit mitarbeiterStd, WertEinheit mitarbeiterLohn)
		{
			this.mitarbeiterID = mitarbeiterID;
			this.strMitarbeiterName = mitarbeiterName;
			this.arbeitsStunden = mitarbeiterStd;
			// Assigns through the Lohn property; the result is the same as writing the field
			// directly.
			this.Lohn = mitarbeiterLohn;
		}

		public FertigungsDaten()
		{}

		public int MitarbeiterID
		{
			get {return this.mitarbeiterID;}
			set {this.mitarbeiterID = value;}
		}

		public string StrMitarbeiterName
		{
			get {return this.strMitarbeiterName;}
			set {this.strMitarbeiterName = value;}
		}

		public WertEinheit ArbeitsStunden
		{
			get {return this.arbeitsStunden;}
			set {this.arbeitsStunden = value;}
		}

		/// <summary>
		/// MehrstufigeZuschlagskalkulationVK.Kalkulieren adds Lohn.Wert of each FertigungsDaten to
		/// the wage total it uses as Fertigungseinzelkosten.
		/// </summary>
		public WertEinheit Lohn
		{
			get {return this.lohn;}
			set {this.lohn = value;}
		}

		public WertEinheit Bearbeitungszeit
		{
			get {return this.bearbeitungszeit;}
			set {this.bearbeitungszeit = value;}
		}

		public WertEinheit Rüstzeit
		{
			get {return this.rüstzeit;}
			set {this.rüstzeit = value;}
		}

		public decimal LohnMinutenSatz
		{
			get {return this.lohnMinutenSatz;}
			set {this.lohnMinutenSatz = value;}
		}
	
		public decimal AnzahlArbeitsgänge
		{
			get {return this.anzahlArbeitsgänge;}
			set {this.anzahlArbeitsgänge = value;}
		}
	}
}
