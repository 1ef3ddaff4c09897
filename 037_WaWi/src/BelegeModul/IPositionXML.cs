namespace BelegeModul
{
	/// <summary>
	/// Not related to IPosition, although both declare BelegPosition, so one property can implement
	/// both.
	/// </summary>
	public interface IPositionXML
	{
		int BelegPosition { get; }
	} // public interface IPositionXML
} // namespace BelegeModul
