/*
 * Holds the data of one change order, with its reasons as formatted text.
 */
using System;

using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class NachtragsInfo
    {
		/// <summary>
		/// Text that is not a non-negative whole number makes the deserialization of the whole file
		/// fail.
		/// </summary>
		[XmlElement("CONo")]
		public uint Nachtragsnummer { get; set; }
		[XmlElement("COPhase")]
		public string Datenaustauschphase { get; set; }
		[XmlElement("COStatus")]
		public string NachtragStatus { get; set; }
		[XmlElement("COInit")]
		public string NachtragErsteller { get; set; }
		[XmlElement("COReas")]
		public FText Begründungen { get; set; }
		[XmlElement("RefBoQCOInfo")]
		public string LeistungsverzeichnisBezeichnung { get; set; }
		[XmlElement("CODate")]
		public DateTime Beauftragungsdatum { get; set; }

	}
}
