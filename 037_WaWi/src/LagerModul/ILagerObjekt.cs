/*
 * Read/write contract for a stock object: identifying strings, three ZephirDate dates, EKP and
 * Menge. It also has two LieferantenModul.Lieferant references, each with its own separate int ID
 * property. The interface does not tie each reference to its ID. ILagerObjektEx and
 * IPositionsEinzelObjekt build on it.
 */
using System;
using Liefer = LieferantenModul;

namespace LagerModul
{
	public interface ILagerObjekt
	{
		string Serial { get; set; }
		string Charge { get; set; }
		string Zeichnungsnummer { get; set; }
		string Version { get; set; }
		string Bezeichnung { get; set; }
		string Bemerkungen { get; set; }
		DatabaseLibrary.ZephirDate HerstellungsDatum { get; set; }
		DatabaseLibrary.ZephirDate VerfallsDatum { get; set; }
		DatabaseLibrary.ZephirDate EinkaufsDatum { get; set; }
		decimal EKP { get; set; }
		Liefer.Lieferant Lieferant { get; set; }
		Liefer.Lieferant Hersteller { get; set; }
		int LieferantID { get; set; }
		int HerstellerID { get; set; }
		decimal Menge { get; set; }
	} // public interface ILagerObjekt
}
