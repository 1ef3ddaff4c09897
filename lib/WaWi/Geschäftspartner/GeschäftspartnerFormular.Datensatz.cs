using System.Windows.Forms;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Geschäftspartner
{
	/// <summary>
	/// Was die Teile der Geschäftspartnermaske voraussetzen und keiner schreibt: Anlegen und Laden des Datensatzes
	/// (Kunden- und Lieferantenmaske überschreiben beides), die Rechte der Maske und der Eintrag der Datensatzänderungen.
	/// </summary>
	public partial class GeschäftspartnerFormular
	{
		/// <summary>
		/// Neuer, leerer Geschäftspartner der Maske: ein Lieferant in der Lieferantenmaske, sonst ein Kunde.
		/// </summary>
		protected virtual Geschäftspartner GeschäftspartnerErzeugen()
		{
			return geschäftspartnerTyp == GeschäftspartnerTyp.Lieferant ? new Lieferant() : new Kunden();
		}

		/// <summary>
		/// Der Geschäftspartner mit der ID (Kunde oder Lieferant, je nach Typ des Datensatzes).
		/// </summary>
		protected virtual Geschäftspartner GeschäftspartnerLaden(int ID)
		{
			return Geschäftspartner.GeschäftspartnerLaden(ID);
		}

		/// <summary>
		/// Rechte der Rolle der Maske an ihren Datensätzen (gelten auch, wenn kein Datensatz geladen ist).
		/// </summary>
		private DatensatzPermSet dsPermSet
		{
			get { return PermSet; }
		}

		/// <summary>
		/// Eintrag der Änderungen des geladenen Datensatzes in der Werkzeugleiste.
		/// </summary>
		private ToolStripItem miDatensatzÄnderungen
		{
			get { return tsÄnderungen; }
		}
	}
}
