/*
 * Defines the two fixed status values of a responsibility area. Each is a shared static instance
 * with a numeric ID and a translated label, and lookups by type or by ID go through the
 * EnumWrapper base.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Verantwortungsbereich;

public class StatusVerantwortungsBereich : EnumWrapper
{
	public static StatusVerantwortungsBereich Unfertig = new StatusVerantwortungsBereich(0, Sprachtools.Translate("nicht abgeschlossen"));
	public static StatusVerantwortungsBereich Abgeschlossen = new StatusVerantwortungsBereich(1, Sprachtools.Translate("abgeschlossen"));

	/// <summary>
	/// The constructor is private, so Unfertig (0) and Abgeschlossen (1) are the only instances the
	/// code can create.
	/// </summary>
	private StatusVerantwortungsBereich(int val, string bez) : base(val, bez)
	{
	}

	public static new StatusVerantwortungsBereich[] GetValues() => (StatusVerantwortungsBereich[])EnumWrapper.GetValues(typeof(StatusVerantwortungsBereich))!;

	public static StatusVerantwortungsBereich GetByID(int val)
	{
		return (StatusVerantwortungsBereich)EnumWrapper.GetByID(typeof(StatusVerantwortungsBereich), val)!;
	}
}
