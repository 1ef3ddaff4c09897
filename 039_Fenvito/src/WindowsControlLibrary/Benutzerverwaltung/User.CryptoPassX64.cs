namespace WindowsControlLibrary.Benutzerverwaltung
{
	public partial class User
	{
		/// <summary>
		/// Das mit <see cref="CallaTia.PublicCryptoClass.CryptStringX64"/> verschluesselte Passwort, das
		/// das Hauptfenster beim Neustart als "-C" weitergibt; leer, solange keins gespeichert ist (die
		/// Anmeldung speichert keins, der Neustart fragt dann nach dem Passwort).
		/// </summary>
		public string CryptoPassX64 { get; set; } = "";
	}
}
