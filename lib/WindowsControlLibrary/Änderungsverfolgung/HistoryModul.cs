using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Änderungsverfolgung
{
	/// <summary>
	/// Die Module, deren Änderungsgeschichte die <see cref="ÄnderungsübersichtFormular"/> zeigt, jedes mit seiner
	/// Zuordnungstabelle zur Tabelle history.
	/// </summary>
	public class HistoryModul : EnumWrapper
	{
		private readonly string zuordnungstabelle;
		private readonly string objektSpalte;

		private HistoryModul(int id, string bezeichnung, string zuordnungstabelle, string objektSpalte) : base(id, bezeichnung)
		{
			this.zuordnungstabelle = zuordnungstabelle;
			this.objektSpalte = objektSpalte;
		}

		/// <summary>Die Tabelle, die Datensätze des Moduls ihren history-Einträgen zuordnet.</summary>
		public string Zuordnungstabelle { get { return zuordnungstabelle; } }

		/// <summary>Die Spalte der Datensatz-ID in der Zuordnungstabelle.</summary>
		public string ObjektSpalte { get { return objektSpalte; } }

		public static HistoryModul GetByID(int id)
		{
			return (HistoryModul)EnumWrapper.GetByID(typeof(HistoryModul), id);
		}

		public static HistoryModul[] GetValues()
		{
			return (HistoryModul[])EnumWrapper.GetValues(typeof(HistoryModul));
		}

		public static readonly HistoryModul Belege = new HistoryModul(1, "Belege", "beleghistoryzuordnung", "BelegID");
		public static readonly HistoryModul Geschäftspartner = new HistoryModul(2, "Geschäftspartner", "geschaeftspartnerhistoriezuordnung", "GeschaeftspartnerID");
		public static readonly HistoryModul Inventur = new HistoryModul(3, "Inventur", "inventurhistoryzuordnung", "InventurID");
		public static readonly HistoryModul Währung = new HistoryModul(4, "Währung", "waehrunghistoryzuordnung", "WaehrungID");
		public static readonly HistoryModul Stückliste = new HistoryModul(5, "Stückliste", "stuecklistenhistoryzuordnung", "StuecklisteID");
		public static readonly HistoryModul Lieferantenkatalog = new HistoryModul(6, "Lieferantenkatalog", "lieferantenartikelhistoryzuordnung", "LieferantenartikelID");
	}
}
