using System;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;

namespace Stammdaten.Länder
{
	/// <summary>
	/// Ein Land (Tabelle land): Namen in den Sprachen, Kurzzeichen, Vorwahl, Art, Region, Sprache, Währung,
	/// Einteilung in Bundesländer und Flagge. Name_DE ist der Hauptname (aLandname).
	/// </summary>
	public class Land : ZephirLockableDatenklasse
	{
		private LandTable table = Tables.Land;

		public Land() : base()
		{
		}

		public Land(int ID) : base(ID)
		{
		}

		public string Ländername { get; set; } = "";
		public string Name_DE { get => Ländername; set => Ländername = value; }
		public string Name_EN { get; set; } = "";
		public string Name_ES { get; set; } = "";
		public string Name_FR { get; set; } = "";
		public string KurzZeichen { get; set; } = "";
		public string IntrastatKurzZeichen { get; set; } = "";
		public string Vorwahl { get; set; } = "";
		public int SpracheID { get; set; }
		public int ArtID { get; set; }
		public int RegionID { get; set; }
		public int WährungID { get; set; }
		public int BundeslandBezeichnungID { get; set; }
		public int DruckFlags { get; set; }
		public byte[] ImageData { get; set; }

		protected override void CreateEntityParameter(EntityParams Parms)
		{
			Parms.Tabelle = Tables.Land;
			Parms.EntityBezeichnung = "Land";
			Parms.EntityGeschlecht = Geschlecht.Neutrum;
		}

		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[] {
				new Parameter(table.aLandname, Ländername),
				new Parameter(table.aLandnameENG, Name_EN),
				new Parameter(table.aLandnameSPA, Name_ES),
				new Parameter(table.aLandnameFRE, Name_FR),
				new Parameter(table.aKrzZeichen, KurzZeichen),
				new Parameter(table.aIntrastatKrzZeichen, IntrastatKurzZeichen),
				new Parameter(table.aVorwahl, Vorwahl),
				new Parameter(table.SprachID, SpracheID),
				new Parameter(table.LandArtID, ArtID),
				new Parameter(table.LandRegionID, RegionID),
				new Parameter(table.WaehrungID, WährungID),
				new Parameter(table.BundeslandBezeichnungID, BundeslandBezeichnungID),
				new Parameter(table.Druckflags, DruckFlags),
				new Parameter(table.BlobFlagge, ImageData)
			};
		}

		protected override void LoadFields(IDataReaderEx RD)
		{
			Ländername = RD.GetString(table.aLandname.ColumnName);
			Name_EN = RD.GetString(table.aLandnameENG.ColumnName);
			Name_ES = RD.GetString(table.aLandnameSPA.ColumnName);
			Name_FR = RD.GetString(table.aLandnameFRE.ColumnName);
			KurzZeichen = RD.GetString(table.aKrzZeichen.ColumnName);
			IntrastatKurzZeichen = RD.GetString(table.aIntrastatKrzZeichen.ColumnName);
			Vorwahl = RD.GetString(table.aVorwahl.ColumnName);
			SpracheID = RD.GetInt32(table.SprachID.ColumnName);
			ArtID = RD.GetInt32(table.LandArtID.ColumnName);
			RegionID = RD.GetInt32(table.LandRegionID.ColumnName);
			WährungID = RD.GetInt32(table.WaehrungID.ColumnName);
			BundeslandBezeichnungID = RD.GetInt32(table.BundeslandBezeichnungID.ColumnName);
			DruckFlags = RD.GetInt32(table.Druckflags.ColumnName);
			ImageData = RD[table.BlobFlagge.ColumnName] as byte[];
		}
	}
}
