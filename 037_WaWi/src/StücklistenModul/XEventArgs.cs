using System;

namespace StücklistenModul {
	/// <summary>
	/// Provides data for the <see cref="Stückliste.GruppenzuordnungGeändert" />.
	/// </summary>
	public class XEventArgs : EventArgs {
		/// <summary>
		/// The <see cref="StücklistenModul.Stückliste" /> used by the event.
		/// </summary>
		public readonly Stückliste val;
		/// <summary>
		/// The Name of the new <see cref="ProvisionsgruppenModul.ProvisionsgruppenZuordnung.Provisionsgruppe" />.
		/// </summary>
		public readonly string grp;

		/// <summary>
		/// Initializes a new instance of the <see cref="XEventArgs" /> class.
		/// </summary>
		/// <param name="Value">The value of the <see cref="val" /> field.</param>
		/// <param name="GruppenName">The value of the <see cref="grp"/> field.</param>
		public XEventArgs(Stückliste Value, string GruppenName) {
			// Both fields are readonly, so handlers see the group name and parts list exactly as
			// raised.
			val = Value;
			// The name may be passed as null or empty; nothing here checks it.
			grp = GruppenName;
		}
	}
}
