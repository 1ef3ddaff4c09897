/*
 * Lists which task fields a text search covers: all fields, number, name or description. They are
 * fixed translated instances with the values 0 to 3, and Aufgabensuche compares them by reference
 * to choose its columns.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Aufgaben;
public class AufgabenSuchfelder : EnumWrapper
{
	public static readonly AufgabenSuchfelder AlleFelder = new AufgabenSuchfelder(0, Sprachtools.Translate("Alle Felder"));

	public static readonly AufgabenSuchfelder Nummer = new AufgabenSuchfelder(1, Sprachtools.Translate("Nummer"));

	public static readonly AufgabenSuchfelder Bezeichnung = new AufgabenSuchfelder(2, Sprachtools.Translate("Bezeichnung"));

	public static readonly AufgabenSuchfelder Beschreibung = new AufgabenSuchfelder(3, Sprachtools.Translate("Beschreibung"));

	private AufgabenSuchfelder(int Val, string Bez)
		: base(Val, Bez)
	{
	}

	/// <summary>
	/// Hides the inherited GetValues and returns the four instances as a typed array.
	/// </summary>
	public new static AufgabenSuchfelder[] GetValues()
	{
		return (AufgabenSuchfelder[])EnumWrapper.GetValues(typeof(AufgabenSuchfelder));
	}

	public static AufgabenSuchfelder GetByID(int Val)
	{
		return (AufgabenSuchfelder)EnumWrapper.GetByID(typeof(AufgabenSuchfelder), Val);
	}
}
