using System;

namespace Fenvito.Mailing
{
	/// <summary>Eine E-Mail-Adresse mit dem Namen ihres Inhabers.</summary>
	public class EMailAdresse
	{
		public EMailAdresse() {}

		public EMailAdresse(string adresse) : this(null, adresse) {}

		public EMailAdresse(string name, string adresse)
		{
			Name = name ?? "";
			Adresse = adresse ?? "";
		}

		public string Name { get; set; } = "";

		public string Adresse { get; set; } = "";

		/// <summary>Ob die Adresse die Form name@domain hat.</summary>
		public bool IstGültig
		{
			get
			{
				int at = Adresse.IndexOf('@');
				return at > 0 && at < Adresse.Length - 1 && Adresse.IndexOf('@', at + 1) < 0 && Adresse.IndexOf(' ') < 0;
			}
		}

		public override string ToString()
		{
			return Name.Length > 0 ? Name + " <" + Adresse + ">" : Adresse;
		}
	}
}
