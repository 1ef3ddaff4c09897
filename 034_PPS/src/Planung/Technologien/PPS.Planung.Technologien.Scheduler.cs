/*
 * Enum whose values 1 and 2 distinguish Material from Baugruppe.
 */
namespace PPS.Planung.Technologien
{
	public enum MatZuordnungArt
	{
		/// <summary>
		/// Default value 0 matches neither member.
		/// </summary>
		Material = 1, Baugruppe = 2
	}
}
