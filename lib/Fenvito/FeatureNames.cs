using System;
using System.Collections.Generic;
using CallaTia;

namespace Fenvito
{
	/// <summary>
	/// Die Namen der Lizenzbausteine (LizenzTyp) in der Sprache des Benutzers, wie Lizenzen.GetFriendlyName sie
	/// übersetzt. Nach einem Wechsel der Sprache liest Reload sie neu.
	/// </summary>
	public static class FeatureNames
	{
		private static Dictionary<int, string> namen;

		/// <summary>Der übersetzte Name des Lizenzbausteins.</summary>
		public static string Name(LizenzTyp Typ)
		{
			if (namen == null)
				Reload();
			string name;
			return namen.TryGetValue((int)Typ, out name) ? name : Typ.ToString();
		}

		/// <summary>Liest die Namen aller Lizenzbausteine in der aktuellen Sprache neu.</summary>
		public static void Reload()
		{
			Dictionary<int, string> neu = new Dictionary<int, string>();
			foreach (int typ in Enum.GetValues(typeof(LizenzTyp)))
				if (!neu.ContainsKey(typ))
					neu[typ] = Lizenzen.GetFriendlyName(typ);
			namen = neu;
		}
	}
}
