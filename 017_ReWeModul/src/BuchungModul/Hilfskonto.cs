/*
 * Holds one booking line in memory: account, amount, text, tax key, cost centre and cost unit,
 * with no database access of its own. Betrag is read as either net or gross, depending on
 * BruttoNetto. NettoBetrag and BruttoBetrag derive the other figure from it on every read.
 */
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using Stammdaten;

namespace BuchungModul
{
	/// <summary>
	/// Beschreibung für Hilfskonto.
	/// </summary>
	public class Hilfskonto
	{
		/// <summary>
		/// Defaults to Netto, so a new instance treats Betrag as a net amount and NettoBetrag
		/// returns it unchanged.
		/// </summary>
		WindowsControlLibrary.Belege.BruttoNetto bruttoNetto = WindowsControlLibrary.Belege.BruttoNetto.Netto;
		
		int id;
		IKontoInterface konto;
		string bezeichnung;
		decimal betrag;
		string buchungText;
		Kostenstelle kostenträger;
		Kostenstelle kostenstelle;
		FiBuModul.Base.KontoSeite kontoSeite;

		public IKontoInterface Konto 
		{ get {return konto;} set{konto=value;} }
		public int ID 
		{ get {return id;} set{id=value;} }
		string Bezeichnung 
		{ get {return bezeichnung;} set{bezeichnung=value;} }
		public decimal Betrag 
		{ get {return betrag;} set{betrag=value;} }
		public decimal NettoBetrag
		{ get 
			{
				// A net Betrag is returned as is. Otherwise the gross Betrag goes to FMath with
				// the key's Steuersatz, or 0 when no Steuerschlüssel is set, and the result is
				// rounded.
				if (BruttoNetto == WindowsControlLibrary.Belege.BruttoNetto.Netto) 
					return Betrag;
				return FMath.Round(FMath.BruttoSteuernAbschlagen(Betrag, Steuerschlüssel == null?0M : Steuerschlüssel.Steuersatz));
			} 
		}
		public WindowsControlLibrary.Belege.BruttoNetto BruttoNetto
		{ get {return bruttoNetto;} set{bruttoNetto=value;} }
		public decimal BruttoBetrag
		{ get 
			{
				// Mirrors NettoBetrag: only a non-gross Betrag is passed through FMath with the
				// tax rate, then rounded.
				if (BruttoNetto == WindowsControlLibrary.Belege.BruttoNetto.Brutto) 
					return Betrag;
				return FMath.Round(FMath.NettoSteuernAufschlagen(Betrag, Steuerschlüssel == null?0M : Steuerschlüssel.Steuersatz));
			} 
		}
		public FiBuModul.Base.KontoSeite KontoSeite
		{ get {return kontoSeite;} set{kontoSeite=value;} }
		Steuerschlüssel aktSteuerschlüssel;
		public Steuerschlüssel Steuerschlüssel
		{ get{return aktSteuerschlüssel;} set{aktSteuerschlüssel=value;} }
		public string BuchungText 
		{ get{return buchungText;} set{buchungText=value;} }
		public Kostenstelle Kostenstelle 
		{ get{return kostenstelle;} set{kostenstelle=value;} }
		public Kostenstelle Kostenträger
		{ get{return kostenträger;} set{kostenträger=value;} }

		public Hilfskonto()
		{
		}
	}
}
