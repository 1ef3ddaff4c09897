/*
 * Defines the three task priorities as fixed instances with translated names and the values 0, 50
 * and 100.
 */
using System.Collections;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Aufgaben;

public class AufgabenPriorität : EnumWrapper
{
	/// <summary>
	/// Must stay above the instances, because static initializers run in text order and each
	/// constructor writes into this table.
	/// </summary>
	private static Hashtable table = new Hashtable();

	public static readonly AufgabenPriorität Niedrig = new AufgabenPriorität(0, Sprachtools.Translate("Niedrig"));

	public static readonly AufgabenPriorität Normal = new AufgabenPriorität(50, Sprachtools.Translate("Normal"));

	public static readonly AufgabenPriorität Hoch = new AufgabenPriorität(100, Sprachtools.Translate("Hoch"));

	private AufgabenPriorität(int Val, string Name)
		: base(Val, Name)
	{
		table[Val] = this;
	}

	/// <summary>
	/// Returns null for any value other than 0, 50 or 100.
	/// </summary>
	public static AufgabenPriorität GetByID(int Val)
	{
		return (AufgabenPriorität)table[Val];
	}

	public static AufgabenPriorität[] GetValues()
	{
		return (AufgabenPriorität[])EnumWrapper.GetValues(typeof(AufgabenPriorität));
	}
}
