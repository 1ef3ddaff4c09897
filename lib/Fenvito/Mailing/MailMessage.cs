using System;
using System.Text;

namespace Fenvito.Mailing
{
	/// <summary>
	/// Kopf und Text einer E-Mail (oder eines Faxes), wie sie die Druck- und Postbuchdialoge zusammenstellen
	/// und an den Mailversand weitergeben. Mehrere Adressen in <see cref="EmpfängerMail"/>, <see cref="CC"/> und
	/// <see cref="BCC"/> sind mit ";" getrennt.
	/// </summary>
	public class MailMessage
	{
		private string betreff = "";
		private string nachricht = "";
		private string anhang = "";
		private string empfängerName = "";
		private string empfängerMail = "";
		private string absenderName = "";
		private string absenderMail = "";
		private string cc = "";
		private string bcc = "";
		private string fax = "";

		public string Betreff { get { return betreff; } set { betreff = value ?? ""; } }

		/// <summary>Der Text der Nachricht.</summary>
		public string Nachricht { get { return nachricht; } set { nachricht = value ?? ""; } }

		/// <summary>Der Anhang: Dateipfad(e), mit ";" getrennt, oder der Name des erzeugten Dokuments.</summary>
		public string Anhang { get { return anhang; } set { anhang = value ?? ""; } }

		public string EmpfängerName { get { return empfängerName; } set { empfängerName = value ?? ""; } }

		public string EmpfängerMail { get { return empfängerMail; } set { empfängerMail = value ?? ""; } }

		public string AbsenderName { get { return absenderName; } set { absenderName = value ?? ""; } }

		public string AbsenderMail { get { return absenderMail; } set { absenderMail = value ?? ""; } }

		public string CC { get { return cc; } set { cc = value ?? ""; } }

		public string BCC { get { return bcc; } set { bcc = value ?? ""; } }

		/// <summary>Die Faxnummer, wenn die Nachricht als Fax geht.</summary>
		public string Fax { get { return fax; } set { fax = value; } }

		/// <summary>Der Text vor dem eigentlichen Inhalt (Faxdeckblatt, Steuerzeichen des Faxdienstes).</summary>
		public string Prolog { get; set; } = "";

		/// <summary>Die ID des Empfängers (Geschäftspartner, Ansprechpartner, ...), je nach <see cref="TeilnehmerIndex"/>.</summary>
		public int EmpfID { get; set; }

		/// <summary>Die Art des Empfängers (Postadresstyp).</summary>
		public int TeilnehmerIndex { get; set; }

		/// <summary>Der Eintrag im Postbuch, unter dem die Nachricht abgelegt wird; 0 für einen neuen.</summary>
		public int PostbuchID { get; set; }

		public int AdressID { get; set; }

		/// <summary>Das Objekt (Kontakt, Beleg, ...), zu dem die Nachricht im Postbuch vermerkt wird.</summary>
		public object Kontaktobj { get; set; }

		/// <summary>Ob die Nachricht aus einem Beleg heraus erstellt wurde.</summary>
		public bool ausBelegGeöffnet { get; set; }

		/// <summary>Die Adresse als Eintrag einer Adressliste: "Name &lt;adresse&gt;; " oder nur "adresse; "; leer ohne Adresse.</summary>
		public string BuildAddresses(Name_Addr adresse)
		{
			if (adresse == null || string.IsNullOrEmpty(adresse.Adresse) || adresse.Adresse.Trim().Length == 0)
				return "";
			string name = (adresse.Name ?? "").Replace("\"", "").Trim();
			return (name.Length > 0 ? "\"" + name + "\" <" + adresse.Adresse.Trim() + ">" : adresse.Adresse.Trim()) + "; ";
		}

		public string BuildAddresses(EMailAdresse adresse)
		{
			return adresse == null ? "" : BuildAddresses(new Name_Addr { Name = adresse.Name, Adresse = adresse.Adresse });
		}
	}
}
