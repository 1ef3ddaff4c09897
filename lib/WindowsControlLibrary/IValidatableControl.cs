namespace WindowsControlLibrary
{
	/// <summary>
	/// A control whose input can be checked and taken over without a focus change. True when the input
	/// was accepted.
	/// </summary>
	public interface IValidatableControl
	{
		bool ValidateAndAcceptChanges();
	}
}
