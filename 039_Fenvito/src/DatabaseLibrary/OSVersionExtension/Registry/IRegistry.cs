using System.Diagnostics.CodeAnalysis;

namespace DatabaseLibrary.OSVersionExtension.Registry
{
	/// <summary>
	/// Registry interface.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Registry")]
	public interface IRegistry
	{
		/// <summary>
		/// Retrieves the value for the specified value name.
		/// </summary>
		/// <param name="keyName">Registry key name.</param>
		/// <param name="valueName">Registry value name.</param>
		/// <param name="defaultValue">
		/// Return value if the key name does not exist.
		/// </param>
		/// <returns>Registry value if it exists,
		/// <paramref name="defaultValue"/> otherwise.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		object GetValue(string keyName, string valueName, object defaultValue);
	}
}
