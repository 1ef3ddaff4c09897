/*
 * Holds maintenance data. With no attributes, each property maps to an element of its own name,
 * and the two DateTime values stay DateTime.MinValue when absent.
 */
using System;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class InstandhaltungsInfo
    {
		public string InstandhaltungsTyp { get; set; }
		public DateTime Bahandlungsart { get; set; }
		public DateTime AuftragsÜbergabedatum { get; set; }
		public string AuftragsÜbergabezeit { get; set; }
		public string Auftragsrecht { get; set; }
		public string DeadLine { get; set; }
	}
}
