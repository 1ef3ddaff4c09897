using System;
using System.Collections;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Prüfungen vor Aktionen, die den Mandanten für sich allein brauchen (Lagerreparaturen, Importe).
	/// </summary>
	public static class Lookup
	{
		/// <summary>
		/// true, wenn außer der eigenen Verbindung niemand am Mandanten angemeldet ist (aktive Lizenzen des
		/// Mandanten, Lizenzen.GetUserList; Spalte 2 die MandConnID); sonst Meldung mit den Angemeldeten und false.
		/// </summary>
		public static bool CheckThatNoOtherUserIsOn(IWin32Window Owner, string Meldung)
		{
			User user = User.Current;
			IList liste = Lizenzen.GetUserList(user.Mandant.Datenbank);
			string andere = "";
			if (liste != null)
				foreach (IList zeile in liste)
					if (Convert.ToString(zeile[2]) != user.VerbindungsID.ToString())
						andere += "\n" + zeile[0];
			if (andere == "")
				return true;
			MessageBox.Show(Owner, Meldung + "\n\n" + Sprachtools.Translate("Es sind noch andere Benutzer angemeldet:") + andere,
				Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			return false;
		}
	}
}
