using System.Collections;

namespace Benutzerimport.Log
{
	/// <summary>
	/// LogEintrag	
	/// Diese Klasse dient ausschließlich dazu die gesammelten, unterschiedlichsten Logs in der
	/// LogFile Klasse zu sammeln und in Dateien wegzuschreiben bzw. auszulesen.
	/// </summary>
	public class LogEintrag
	{
		#region ...Variablen...
		/// <summary>
		/// One import run: a header with counts, plus its list of LogMeldung entries.
		/// </summary>
		private string startzeit    = "";
		private string mandant      = "";
		private string importtyp    = "";
		private string transferdatei= "";
		private int erfolg  = 0;
		private int fehl    = 0;
		private ArrayList logmeldung = new ArrayList();
		#endregion

		#region ...Properties...
		public string Transferdatei
		{
			get{return transferdatei;}
			set{transferdatei = value;}
		}
		
		public int Erfolgreich
		{
			get{return erfolg;}
			set{erfolg = value;}
		}

		public int Fehler
		{
			get{return fehl;}
			set{fehl = value;}
		}

		public string Startzeit
		{
			get{return startzeit;}
			set{startzeit = value;}
		}

		public string Mandant
		{
			get{return mandant;}
			set{mandant = value;}
		}

		public string Importtyp
		{
			get{return importtyp;}
			set{importtyp = value;}
		}
		
		public ArrayList LogMeldung
		{
			get{return logmeldung;}
			// The setter appends the assigned value as a single element rather than replacing the
			// list.
			set{logmeldung.Add(value);}
		}
		#endregion

		#region ...Constructoren...
		public LogEintrag()
		{
		}
		#endregion	
	}
}
