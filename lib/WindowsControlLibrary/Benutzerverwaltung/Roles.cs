using System.Reflection;
using System.Text;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Darstellung der Rechte an einer Rolle.
	/// </summary>
	public static class Roles
	{
		/// <summary>
		/// Die Rechte eines Rechte-Bytes (User.RoleByte) als Kurzzeichen: L (Liste), S (Lesen),
		/// N (Bearbeiten), X (Löschen); "" ohne diese Rechte.
		/// </summary>
		public static string Format_Granted(byte Rechte)
		{
			StringBuilder sb = new StringBuilder(4);
			if ((Rechte & (int)RoleAccess.List) != 0)
				sb.Append('L');
			if ((Rechte & (int)RoleAccess.Read) != 0)
				sb.Append('S');
			if ((Rechte & (int)RoleAccess.Edit) != 0)
				sb.Append('N');
			if ((Rechte & (int)RoleAccess.Delete) != 0)
				sb.Append('X');
			return sb.ToString();
		}

		/// <summary>
		/// Der Anzeigename der Rolle mit dem Code (z.B. "1D"), wie Rolle ihn führt; für eine Rolle ohne Namen
		/// der Code selbst.
		/// </summary>
		public static string GetRoleName(string Code)
		{
			foreach (FieldInfo f in typeof(Rolle).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				Rolle r = f.GetValue(null) as Rolle;
				if (r != null && r.Code == Code)
					return r.Name;
			}
			return Code;
		}
	}
}
