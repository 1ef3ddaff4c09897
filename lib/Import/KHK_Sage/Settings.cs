using System.Configuration;

namespace Import.Properties
{
	/// <summary>
	/// The settings of the import part: hemaConnectionString is the connection to the KHK database that the
	/// adapters of the KHK Sage import read from (empty until it is set in the application's configuration).
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[ApplicationScopedSetting]
		[SpecialSetting(SpecialSetting.ConnectionString)]
		[DefaultSettingValue("")]
		public string hemaConnectionString
		{
			get { return (string)this["hemaConnectionString"]; }
		}
	}
}
