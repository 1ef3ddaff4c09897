using System.Collections;
using System.Data;
using System.IO;
using System.Text;

namespace FormularModul
{
	/// <summary>
	/// Die elektronische Rechnung (ZUGFeRD-XML) zum angezeigten Beleg: der Belegdruck setzt sie, die Leiste legt das XML
	/// beim E-Mail-Versand im Exportverzeichnis ab und hängt es an.
	/// </summary>
	public partial class ToolbarBase
	{
		/// <summary>Der Beleg kann als elektronische Rechnung ausgegeben werden (XML ist gesetzt).</summary>
		public bool ElektronischeRechnungMöglich { get; set; }

		/// <summary>Das XML der elektronischen Rechnung.</summary>
		public string XML { get; set; }

		/// <summary>Name der PDF-Datei der Rechnung; das XML erhält denselben Namen mit der Endung .xml.</summary>
		public string XMLPDFName { get; set; }

		/// <summary>Exportverzeichnis der elektronischen Rechnungen (WaWi-Einrichtung); leer: der Temp-Ordner.</summary>
		public string DokPfadERechnungExport { get; set; }

		/// <summary>Schnelldruck des WaWi: false, wenn der Belegdruck Versand oder Fax selbst auslöst.</summary>
		public bool WaWiSchnelldruck { get; set; } = true;

		/// <summary>
		/// Schreibt das XML der elektronischen Rechnung ins Exportverzeichnis und gibt den Dateipfad zurück;
		/// null, wenn keine elektronische Rechnung ansteht oder die Datei nicht geschrieben werden konnte.
		/// </summary>
		private string ERechnungAblegen()
		{
			if (!ElektronischeRechnungMöglich)
				return null;
			return ERechnungAblegen(XML, XMLPDFName, DokPfadERechnungExport);
		}

		private static string ERechnungAblegen(string XML, string XMLPDFName, string DokPfadERechnungExport)
		{
			if (string.IsNullOrEmpty(XML))
				return null;
			string ordner = !string.IsNullOrEmpty(DokPfadERechnungExport) && Directory.Exists(DokPfadERechnungExport) ? DokPfadERechnungExport : Path.GetTempPath();
			string name = string.IsNullOrEmpty(XMLPDFName) ? "ERechnung" : Path.GetFileNameWithoutExtension(XMLPDFName);
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			string datei = Path.Combine(ordner, name + ".xml");
			try
			{
				File.WriteAllText(datei, XML, Encoding.UTF8);
				return datei;
			}
			catch (IOException)
			{
				return null;
			}
			catch (System.UnauthorizedAccessException)
			{
				return null;
			}
		}

		/// <summary>
		/// Ohne Vorschau: füllt das Formular "FormID" wie die Vorschau mit Daten, Unterberichten und Parametern,
		/// legt das XML der elektronischen Rechnung im Exportverzeichnis ab und das Formular als PDF daneben
		/// (gleicher Name). false, wenn nichts oder nur das XML abgelegt wurde.
		/// </summary>
		public static bool ExportZugferdOhneGUI(string DokPfadERechnungExport, string XMLPDFName, string XML, int FormID, string ReportName,
			ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet Ds, SubreportDataSource[] Subreports, ArrayList DocParams)
		{
			string xmlDatei = ERechnungAblegen(XML, XMLPDFName, DokPfadERechnungExport);
			if (xmlDatei == null)
				return false;
			IKernel kernel = KernelBase.CreateKernel(WindowsControlLibrary.Benutzerverwaltung.User.Current);
			System.DateTime zeit;
			ReportDocumentHolder rdh = kernel.LoadFormular(FormID, out zeit);
			if (rdh == null || !kernel.PrepareReport(rdh, true, false, ReportDocumentErzeugt, Ds, Subreports, DocParams, ReportName))
				return false;
			return kernel.ExportToDisk(rdh, ExportFormatType2.PortableDocFormat, Path.ChangeExtension(xmlDatei, ".pdf"));
		}
	}
}
