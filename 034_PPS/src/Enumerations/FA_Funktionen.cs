/*
 * Three enums number items from 1 upward, each with a None value of -1 that falls outside that
 * range.
 */
namespace PPS.Enumerations
{
	public enum eIC_FA_F
	{
		tsFunktionen = 1,
		tsFertigungsAngebotAbgelaufen = 2,
		tsDruckenDropDown = 3,
		tsNeuDropDown = 4,
		None = -1
	}

	/// <summary>
	/// Names such as DruckMaterial also occur in eKCO_FA_F with different values (5 here, 2 there),
	/// so values must not be compared or cast between the two enums.
	/// </summary>
	public enum eKCO_FA_EF
	{
		FunktionDisponieren = 1,
		FunktionEinsteuern = 2,
		FunktionFertigstellen = 3,
		FunktionAussteuern = 4,
		DruckMaterial = 5,
		DruckDurchlauf = 6,
		DruckLohn = 7,
		Schnelldruck = 8,
		Schnelldruck_LohnSchein = 9,
		Schnelldruck_ProdDLSchein = 10,
		Schnelldruck_EtikettenDruck = 11,
		Schnelldruck_MaterialListe = 12,
		Funktionen = 13,
		SucheBeginnen = 14,
		Löschen_1 = 15,
		Löschen_2 = 16,
		Escape = 17,
		Listenwechsel = 18,
		None = -1
	}

	public enum eKCO_FA_F
	{
		FunktionArchivieren = 1,
		DruckMaterial = 2,
		DruckDurchlauf = 3,
		DruckLohn = 4,
		Schnelldruck = 5,
		Schnelldruck_Lohnschein = 6,
		Schnelldruck_ProdDLSchein = 7,
		Schnelldruck_EtikettenDruck = 8,
		Schnelldruck_MaterialListe = 9,
		AuftragArchivieren = 10,
		None = -1
	}
}
