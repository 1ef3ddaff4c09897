using System;
using WindowsControlLibrary.Benutzerverwaltung;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Die Bereiche (Module) des Programms, deren Daten als XML exportiert werden, mit ihren
	/// Arten und der Klasse, die einen Datensatz der Art lädt (Konstruktor mit Benutzer und ID).
	/// </summary>
	public class Module
	{
		private static readonly string[] module = { "Artikel", "Einkauf" };
		private static readonly string[][] arten = {
			new string[] { "Artikel", "Lieferantenkatalog" },
			new string[] { "Anfrage", "Bestellung", "Wareneingang", "Eingangsrechnung" }
		};

		private readonly User user;
		private string[] bereiche = new string[0];

		public Module(User user)
		{
			this.user = user;
		}

		/// <summary>
		/// Ob SetBereiche die Arten eines Bereichs liefert (sonst nur den Bereich selbst).
		/// </summary>
		public bool Art { get; set; }

		public string[] Modul
		{
			get { return (string[])module.Clone(); }
		}

		/// <summary>
		/// Die Arten des zuletzt mit SetBereiche gewählten Bereichs.
		/// </summary>
		public string[] Bereiche
		{
			get { return bereiche; }
		}

		public void SetBereiche(string bereich)
		{
			int i = Array.IndexOf(module, bereich);
			if (i < 0)
				bereiche = new string[0];
			else
				bereiche = Art ? (string[])arten[i].Clone() : new string[] { bereich };
		}

		/// <summary>
		/// Programmteil und volle Klassenname der Art: [0] der Teil, [1] die Klasse.
		/// </summary>
		public string[] GetMetadata(string art)
		{
			switch (art)
			{
				case "Artikel":
					return new string[] { "WaWi", "WaWi.Artikel.Artikelstamm.BasisArtikel" };
				case "Lieferantenkatalog":
					return new string[] { "WaWi", "WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog" };
				default:
					return new string[] { "WaWi", "WaWi.Belege.Einkauf.EinkaufsBeleg" };
			}
		}
	}
}
