namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Was eine EditableListView tut, wenn eine Zeile aktiviert wird (Doppelklick, Eingabetaste).
	/// Die Namen einer Zeile bezeichnen dieselbe Aktion; sie stehen so in den Masken.
	/// </summary>
	public enum ItemActivateAktion
	{
		/// <summary>Nichts tun (nur das Ereignis ItemActivate).</summary>
		Keine = 0,
		None = Keine,
		Nichts = Keine,
		/// <summary>ItemBearbeiten auslösen.</summary>
		Bearbeiten = 1,
		bearbeiten = Bearbeiten,
		ItemBearbeiten = Bearbeiten,
		ItemBearbeitenEvent = Bearbeiten,
		ItemÄndern = Bearbeiten,
		Edit = Bearbeiten,
		EditItem = Bearbeiten,
		ItemEdit = Bearbeiten,
		Editieren = Bearbeiten,
		EditierenErsteSpalte = Bearbeiten,
		EditieroMode = Bearbeiten,
		IsEditSpalte = Bearbeiten,
		Change = Bearbeiten,
		BearbeitenStarten = Bearbeiten,
		BearbeitenOeffnen = Bearbeiten,
		BearbeitenModaler = Bearbeiten,
		BearbeitenDialogÖffnen = Bearbeiten,
		BearbeiteAktuellenEintrag = Bearbeiten,
		OpenProperties = Bearbeiten,
		ÖffneEigenschaftenMenü = Bearbeiten,
		DoppelKlick = Bearbeiten,
		SelectFormControl = Bearbeiten,
		LösungAuswählen = Bearbeiten,
		Bestätigen = Bearbeiten,
		Order = Bearbeiten,
		kopieren = Bearbeiten,
		/// <summary>ItemBearbeiten auch dann auslösen, wenn die Liste geschützt ist (nur ansehen).</summary>
		EditIfProtected = 2,
		/// <summary>Auf der Neu-Zeile ItemHinzufügen, sonst ItemBearbeiten.</summary>
		HinzufügenBearbeiten = 3,
		NeuEditieren = HinzufügenBearbeiten,
		/// <summary>Wie HinzufügenBearbeiten; Entf löscht.</summary>
		HinzufügenBearbeitenLöschen = 4,
		/// <summary>ItemLöschen auslösen.</summary>
		Löschen = 5,
	}
}
