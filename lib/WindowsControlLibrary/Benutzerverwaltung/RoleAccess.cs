using System;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Zugriffsrechte eines Benutzers auf eine Rolle (Programmbereich). Die Rechte je Rolle werden
	/// als Bitmaske gespeichert (ein Byte je Rolle in user.blobRollenRechte); User.RolePermission prüft, ob
	/// alle verlangten Bits gesetzt sind. Die Namen nach den Grundrechten sind gleichbedeutende
	/// Schreibweisen, die der Programmcode verwendet.
	/// </summary>
	[Flags]
	public enum RoleAccess
	{
		/// <summary>Kein Recht; User.RolePermission(Rolle, None) fragt, ob der Benutzer an der Rolle gar kein Recht hat.</summary>
		None = 0,
		/// <summary>Liste/Suche anzeigen ("L").</summary>
		List = 0x01,
		/// <summary>Datensatz öffnen und lesen ("S").</summary>
		Read = 0x02,
		/// <summary>Datensatz ändern und speichern ("N").</summary>
		Write = 0x04,
		/// <summary>Neuen Datensatz anlegen.</summary>
		NEW = 0x08,
		/// <summary>Datensatz löschen ("X").</summary>
		Delete = 0x10,
		/// <summary>Funktion ausführen.</summary>
		Execute = 0x20,

		ReadWrite = Read | Write,
		FullAccess = List | Read | Write | NEW | Delete | Execute,

		// gleichbedeutende Schreibweisen
		Keine = None,
		none = None,
		L = List,
		Browse = List,
		Showing = List,
		PersonalSuche = List,
		Lesen = Read,
		read = Read,
		lesezugriff = Read,
		ReadOnly = Read,
		View = Read,
		Modul = Read,
		Personal = Read,
		Berechtigt = Read,
		Enabled = Read,
		Edit = Write,
		Schreiben = Write,
		schreiben = Write,
		write = Write,
		WRITE = Write,
		Writer = Write,
		WriteOnly = Write,
		Save = Write,
		Update = Write,
		Modify = Write,
		Changes = Write,
		Lock = Write,
		aendern = Write,
		Aendern = Write,
		änd = Write,
		Bearbeiten = Write,
		Kann_aendern = Write,
		Schreibzugriff = Write,
		schreibzugriff = Write,
		New = NEW,
		Neu = NEW,
		neuanlage = NEW,
		Create = NEW,
		Insert = NEW,
		Add = NEW,
		Append = NEW,
		DELETE = Delete,
		Loeschen = Delete,
		Löschen = Delete,
		Kann_loeschen = Delete,
		Reject = Delete,
		Use = Execute,
		invoke = Execute,
		Ausführen = Execute,
		Best = Execute,
		All = FullAccess,
		admin = FullAccess,
		Supervisory = FullAccess,
		AccessReadExecuteInsertUpdateDelete = FullAccess
	}
}
