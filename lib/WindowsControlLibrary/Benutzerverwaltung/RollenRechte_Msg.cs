using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Die Hinweise, die ein Steuerelement zeigt, das wegen fehlender Rechte an einer Rolle gesperrt
	/// ist (die Aufrufer hängen Rolle und verlangte Rechte an).
	/// </summary>
	public static class RollenRechte_Msg
	{
		public enum Msg
		{
			/// <summary>Dem Benutzer fehlt mindestens eines der verlangten Rechte.</summary>
			NichtAusreichendeRechte,
			/// <summary>Der Benutzer darf nur lesen, nicht ändern.</summary>
			Roll_Read
		}

		/// <summary>
		/// Der übersetzte Text des Hinweises.
		/// </summary>
		public static string Message(Msg Meldung)
		{
			switch (Meldung)
			{
				case Msg.Roll_Read:
					return Sprachtools.Translate("Sie haben hier nur Leserechte.");
				default:
					return Sprachtools.Translate("Sie haben nicht die nötigen Rechte für diese Funktion.");
			}
		}
	}
}
