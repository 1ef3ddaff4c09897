using System;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WindowsControlLibrary.LaufendeNummern
{
	/// <summary>
	/// Eine Teilmenge, die bei der Nummernvergabe (z.B. beim Einlagern eines Fertigungsauftrags) eigene Nummern
	/// bekommt: Menge mit Serien-, Chargen-, Zeichnungsnummer und Version.
	/// </summary>
	public class NummernvergabeMenge
	{
		private string serial = "";
		private string charge = "";
		private string zeichnungsnummer = "";
		private string version = "";

		public NummernvergabeMenge()
		{
		}

		/// <param name="menge">Die Menge; ihr Wert wird übernommen, die Einheit steht in <see cref="Einheit"/>.</param>
		public NummernvergabeMenge(WertEinheit menge, string serial, string charge, string zeichnungsnummer, string version)
		{
			if (menge != null) {
				Menge = menge.Wert;
				Einheit = menge.AktEinheit;
			}
			Serial = serial;
			Charge = charge;
			Zeichnungsnummer = zeichnungsnummer;
			Version = version;
		}

		/// <summary>Die Menge (in <see cref="Einheit"/>, wenn angegeben).</summary>
		public decimal Menge { get; set; }

		/// <summary>Die Einheit der Menge; null, wenn sie nicht angegeben wurde.</summary>
		public Einheit Einheit { get; set; }

		/// <summary>Die Seriennummer; "" für keine.</summary>
		public string Serial { get { return serial; } set { serial = value ?? ""; } }

		/// <summary>Die Chargennummer; "" für keine.</summary>
		public string Charge { get { return charge; } set { charge = value ?? ""; } }

		public string Zeichnungsnummer { get { return zeichnungsnummer; } set { zeichnungsnummer = value ?? ""; } }

		public string Version { get { return version; } set { version = value ?? ""; } }

		public override string ToString()
		{
			string nummer = serial.Length > 0 ? serial : charge;
			return nummer.Length > 0 ? nummer + " (" + Menge + ")" : Menge.ToString();
		}
	}
}
