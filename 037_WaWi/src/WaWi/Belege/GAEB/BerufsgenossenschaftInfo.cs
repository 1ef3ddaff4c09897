/*
 * Holds membership data; without attributes, its elements are named after the properties.
 */
using System;

namespace WaWi.Belege.GAEB
{
	public class BerufsgenossenschaftInfo
	{
		public string Bezeichnung { get; set; }
		public DateTime MitgliedSeit { get; set; }
		public string MitgliedNummer { get; set; }
	}
}
