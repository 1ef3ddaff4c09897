using System;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;

namespace Stammdaten.Länder
{
	/// <summary>
	/// Ein Bundesland eines Landes (Tabelle bundesland): Namen in den Sprachen. Name_DE ist der Hauptname (aBundname).
	/// </summary>
	public class Bundesland : ZephirDatenklasse
	{
		private BundeslandTable table = Tables.Bundesland;

		/// <summary>Neues Bundesland des Landes.</summary>
		public Bundesland(Land Land) : base(Land)
		{
		}

		/// <summary>Lädt das Bundesland "ID" des Landes.</summary>
		public Bundesland(Land Land, int ID) : base(Land, ID)
		{
		}

		public string Name { get; set; } = "";
		public string Name_DE { get => Name; set => Name = value; }
		public string Name_EN { get; set; } = "";
		public string Name_ES { get; set; } = "";
		public string Name_FR { get; set; } = "";

		protected override void CreateEntityParameter(EntityParams Parms)
		{
			Parms.Tabelle = Tables.Bundesland;
			Parms.EntityBezeichnung = "Bundesland";
			Parms.EntityGeschlecht = Geschlecht.Neutrum;
		}

		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[] {
				new Parameter(table.LandID, ((Land)Parent).ID),
				new Parameter(table.aBundname, Name),
				new Parameter(table.aBundnameENG, Name_EN),
				new Parameter(table.aBundnameSPA, Name_ES),
				new Parameter(table.aBundnameFRE, Name_FR)
			};
		}

		protected override void LoadFields(IDataReaderEx RD)
		{
			Name = RD.GetString(table.aBundname.ColumnName);
			Name_EN = RD.GetString(table.aBundnameENG.ColumnName);
			Name_ES = RD.GetString(table.aBundnameSPA.ColumnName);
			Name_FR = RD.GetString(table.aBundnameFRE.ColumnName);
		}
	}
}
