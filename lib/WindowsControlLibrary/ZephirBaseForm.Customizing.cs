using System.ComponentModel;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Customizing;
using CustomizingBase = WindowsControlLibrary.Customizing.Base;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Die Anpassungen (Customizing) der Maske: die Maske ruft InitializeCustomizing mit ihrer Tabelle
	/// auf (vor InitializeComponent), danach hat sie Customizing; InitializeSynapse führt die Synapsen eines
	/// Schritts aus.
	/// </summary>
	public partial class ZephirBaseForm : IBaseForm
	{
		private CustomizingBase customizing;

		/// <summary>
		/// Die Anpassungen der Maske (null, solange InitializeCustomizing nicht aufgerufen wurde).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CustomizingBase Customizing
		{
			get { return this.customizing; }
		}

		/// <summary>
		/// Der Datensatz, den die Maske zeigt (null: keiner).
		/// </summary>
		[Browsable(false)]
		public virtual IDatabaseRow Record
		{
			get { return (IDatabaseRow)this.FormularDatensatz ?? this.Datensatz as IDatabaseRow; }
		}

		/// <summary>
		/// Richtet die Anpassungen der Maske ein, deren Datensätze in "Tabelle" stehen.
		/// </summary>
		protected void InitializeCustomizing(Table Tabelle)
		{
			this.customizing = new CustomizingBase(this, Tabelle);
		}

		/// <summary>
		/// Führt die Synapsen aus, die für diese Maske und den Schritt "Methode" eingetragen sind; false,
		/// wenn eine fehlschlug (der Schritt wird dann abgebrochen).
		/// </summary>
		protected bool InitializeSynapse(string Methode)
		{
			return Synapsen.Ausführen(this, Methode, this.Record);
		}

		/// <summary>
		/// Startet die Suche der Maske neu.
		/// </summary>
		public virtual void ReloadSearchPanel()
		{
			SuchPanel panel = this.suchPanel as SuchPanel;
			if (panel != null)
				panel.SucheBeginnen();
		}
	}
}
