namespace LagerModul
{
	/// <summary>Diese Klasse stellt eine Score für ein LagerEinzelobjekt dar</summary>
	public class LEO_Score
	{
		/// <summary>Der ermittelte Score</summary>
		public int Score;
		/// <summary>Das aktuelle LagerEinzelobjekt</summary>
		public LagerEinzelobjekt leo;
		/// <summary>Erstellt eine neue LEO_Score-Klasseninstanz</summary>
		/// <param name="LEO">Das zugehörige LagerEinzelobjekt</param>
		public LEO_Score(LagerEinzelobjekt LEO)
		{
			// Score is left at zero here and must be set by the caller.
			leo = LEO;
		}
		/// <summary>
		/// Read-only view of the same object held in the public field leo; it does not copy it.
		/// </summary>
		public LagerEinzelobjekt LEO
		{
			get
			{
				return leo;
			}
		}
	}
	/// <summary>Diese Klasse stellt eine "typisierte Liste" für LagerEinzelobjekte zur Verfügung.</summary>
	public class LEOList : System.Collections.Generic.List<LagerEinzelobjekt>
	{
		/// <summary>Erstellt eine neue LEOList-Klasseninstanz</summary>
		public LEOList()
		{ }
		/// <summary>Erstellt eine neue LEOList-Klasseninstanz</summary>
		/// <param name="capacity">Voraussichtliche Listengröße</param>
		public LEOList(int capacity) : base(capacity){ }
	}
	/// <summary>Diese Klasse stellt eine "typisierte Liste" für LEO_Scores zur Verfügung.</summary>
	public class LEOList_Score : System.Collections.Generic.List<LEO_Score>
	{
		/// <summary>Erstellt eine neue LEOList_Score-Klasseninstanz</summary>
		public LEOList_Score()
		{ }
		/// <summary>Erstellt eine neue LEOList_Score-Klasseninstanz</summary>
		/// <param name="capacity">Voraussichtliche Listengröße</param>
		public LEOList_Score(int capacity) : base(capacity){ }
	}
}
