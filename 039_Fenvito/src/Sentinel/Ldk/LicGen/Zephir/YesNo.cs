namespace Sentinel.Ldk.LicGen.Zephir {
	/// <summary>
	/// Converts booleans to and from the "Yes"/"No" text used in the license document.
	/// </summary>
	public static class YesNo {
		public static string ToString(bool Value) {
			if (Value) {
				return "Yes";
			}
			else {
				return "No";
			}
		}
		public static bool ToBool(string Value) {
			// Case-insensitive match, so any text other than "yes" (including null) gives false.
			return string.Compare(Value, "Yes", true) == 0;
		}
	}
}
