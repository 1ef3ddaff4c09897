namespace WindowsControlLibrary.Berichtsgenerator
{
	/// <summary>
	/// Ein Picker, der erst die Art eines Objekts (<see cref="FeldTyp"/> aus dem Bereich der Objekttypen) und dann
	/// einen Datensatz dieser Art wählt, z.B. für Filterwerte von Benutzerlisten.
	/// </summary>
	public interface IObjektPicker
	{
		/// <summary>Die gewählte Objektart; null, solange keine gewählt ist.</summary>
		FeldTyp ObjektTyp { get; set; }

		/// <summary>Die ID des gewählten Datensatzes; 0 für keinen.</summary>
		int ObjektID { get; set; }
	}
}
