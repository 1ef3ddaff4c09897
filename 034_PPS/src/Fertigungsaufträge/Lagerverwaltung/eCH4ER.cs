/*
 * Five columns numbered implicitly from 0 to 4 and stored as a short.
 */
using System.Collections;		// Für ArrayList
using System.Data;				// Für DataTable
using System.Data.SqlClient;
using System.Windows.Forms;

using DatabaseLibrary.Base;

using PPS.Planung.Kapazitätsplanung;
using PPS.Enumerations;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Planung;

using WaWi.Artikel.Artikelstamm;

using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Values follow declaration order, so inserting a member shifts every value after it.
	/// </summary>
	public enum eCH4ER : short
	{
		Position,
		SereienNummer,
		ChargenNummer,
		ZeichnungsNummer,
		Menge
	}
}
