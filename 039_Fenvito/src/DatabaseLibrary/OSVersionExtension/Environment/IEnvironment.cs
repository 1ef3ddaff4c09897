namespace DatabaseLibrary.OSVersionExtension.Environment
{
	/// <summary>
	/// Environment interface.
	/// </summary>
	public interface IEnvironment
	{
		/// <summary>
		/// Gets a value indicating whether the current operating system is a 64-bit operating system.
		/// </summary>
		/// <returns><strong>true</strong> if the operating system is 64-bit; otherwise, <strong>false</strong>.</returns>
		bool Is64BitOperatingSystem();
	}
}
