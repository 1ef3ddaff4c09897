/*
 * Plain data holder for one entry of the deployment plan, carrying shift, shift model, week and
 * work area data together with display and print text, tooltip and colour; it has no logic of its
 * own beyond setting the default colour.
 */
using System;
using System.Drawing;

namespace Betriebskalender.EinsatzPlanung
{
	public class EinsatzplanungObj
    {
		public Color Color;
		public DatabaseLibrary.ZephirDate  BisDatum;
		public DatabaseLibrary.ZephirDate  RessAustrittsdatum;
		public DatabaseLibrary.ZephirDate  RessEintrittsdatum;
		public System.DateTime AbDatum;
		public System.DateTime ZeitBis;
		public System.DateTime ZeitVon;
		public bool ArbeitAnFeiertage;
		public bool Gesperrt;
		public bool IstFremdarbeiter;
		public bool LeerZeileSchichtmodell;
		public bool LeerZeileWerkbereich;
		public int BeginWithSchichtID;
		public int ID;
		public int SchichtID;
		public int SchichtModellID;
		public int SchichtModellHistorySetID;
		public int SchichtModellSetID;
		public int WoAnzahl;
		public int WoNummer;
		public int WoTag;
		public string Art;
		public string ArtDruck;
		public string Bezeichnung;
		public string SchichtBezeichnung;
		public string SchichtVollBezeichnung = "";
		public string Schichtmodellbzeichnung;
		public string ToolTipText;
		public string Werkbereichbzeichnung;

		/// <summary>
		/// New entries start light yellow until a caller assigns another colour.
		/// </summary>
		public EinsatzplanungObj()
		{
			Color = Color.LightYellow;
		}
	}
}
