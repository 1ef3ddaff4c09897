using System;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Logistik.Tools
{
	/// <summary>
	/// Eine gespeicherte Strecke des Fahrtenbuchs (Tabelle fahrzeugroute): Name, Von- und Nach-Adresse, Entfernung.
	/// </summary>
	public class Route : ZephirDatenklasse
	{
		private FahrzeugrouteTable table = Tables.Fahrzeugroute;

		public Route(User User) : base()
		{
		}

		public Route(User User, int ID) : base(null, ID)
		{
		}

		public string aRoute { get; set; } = "";
		public string VonOrt { get; set; } = "";
		public string VonPLZ { get; set; } = "";
		public string VonStrasse { get; set; } = "";
		public string NachOrt { get; set; } = "";
		public string NachPLZ { get; set; } = "";
		public string NachStrasse { get; set; } = "";
		public decimal Entfernung { get; set; }

		/// <summary>Ob es schon eine Route mit dem Namen gibt.</summary>
		public static bool RouteVorhanden(string Name)
		{
			return Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM fahrzeugroute WHERE aRoute=@name",
				new Parameter("name", Name))) > 0;
		}

		protected override void CreateEntityParameter(EntityParams Parms)
		{
			Parms.Tabelle = Tables.Fahrzeugroute;
			Parms.EntityBezeichnung = "Route";
			Parms.EntityGeschlecht = Geschlecht.Femininum;
		}

		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[] {
				new Parameter(table.aRoute, aRoute),
				new Parameter(table.aVonOrt, VonOrt),
				new Parameter(table.aVonPLZ, VonPLZ),
				new Parameter(table.aVonStrasse, VonStrasse),
				new Parameter(table.aNachOrt, NachOrt),
				new Parameter(table.aNachPLZ, NachPLZ),
				new Parameter(table.aNachStrasse, NachStrasse),
				new Parameter(table.fpEntfernung, Entfernung)
			};
		}

		protected override void LoadFields(IDataReaderEx RD)
		{
			aRoute = RD.GetString(table.aRoute.ColumnName);
			VonOrt = RD.GetString(table.aVonOrt.ColumnName);
			VonPLZ = RD.GetString(table.aVonPLZ.ColumnName);
			VonStrasse = RD.GetString(table.aVonStrasse.ColumnName);
			NachOrt = RD.GetString(table.aNachOrt.ColumnName);
			NachPLZ = RD.GetString(table.aNachPLZ.ColumnName);
			NachStrasse = RD.GetString(table.aNachStrasse.ColumnName);
			Entfernung = RD.GetDecimal(table.fpEntfernung.ColumnName);
		}
	}
}
