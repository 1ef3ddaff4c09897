// Stand-in for the web reference "WSRechnungErstellen" (the SOAP client of the outside e-invoice service that
// UBLXML/WebService.cs fills; the generated proxy is not in the repo and no registry serves it): the request
// classes with the members the caller sets. The client makes no network call.
using System;

namespace WaWi.WSRechnungErstellen
{
	/// <summary>Client des Rechnungsdienstes; ruft hier keinen Dienst auf.</summary>
	public class ServicioFactura : IDisposable
	{
		public void Dispose()
		{
		}
	}

	/// <summary>Anmeldedaten für den Rechnungsdienst.</summary>
	public class Autenticacion
	{
		public string Usuario;
		public string Contrasenia;
	}

	/// <summary>Eine Zeile der Rechnungsdaten: XML-Element (idXpath), Wert und Index.</summary>
	public class DatosDocumento
	{
		public string idXpath;
		public string valor;
		public string indice;
		public string nitOfe;
		public string numDoc;
		public string paisDoc;
		public string tipoDoc;
	}
}
