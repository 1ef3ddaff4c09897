using WindowsControlLibrary.Strukturen;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Auswahl einer Organisationseinheit (PPS.Organisationseinheiten.OrganisationseinheitPicker),
	/// die andere Teile zur Laufzeit laden: StrukturTyp legt fest, welche Art von Einheit
	/// gewählt wird, Organisationseinheit ist die gewählte (oder null).
	/// </summary>
	public interface IOrganisationseinheitPicker
	{
		StrukturTyp StrukturTyp { get; set; }

		IOrganisationseinheitInterface Organisationseinheit { get; set; }
	}
}
