using System.ComponentModel;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Customizing;
using CustomizingBase = WindowsControlLibrary.Customizing.Base;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Die Anpassungen (Customizing) des Dialogs: der Dialog ruft InitializeCustomizing mit der Tabelle
	/// seines Datensatzes (Record) auf, danach hat er Customizing; InitializeSynapse führt die Synapsen eines
	/// Schritts aus.
	/// </summary>
	public partial class ZephirBaseDialog : IBaseForm
	{
		private CustomizingBase customizing;

		/// <summary>
		/// Die Anpassungen des Dialogs (null, solange InitializeCustomizing nicht aufgerufen wurde).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CustomizingBase Customizing
		{
			get { return this.customizing; }
		}

		/// <summary>
		/// Richtet die Anpassungen des Dialogs ein, dessen Datensatz in "Tabelle" steht.
		/// </summary>
		protected void InitializeCustomizing(Table Tabelle)
		{
			this.customizing = new CustomizingBase(this, Tabelle);
		}

		/// <summary>
		/// Führt die Synapsen aus, die für diesen Dialog und den Schritt "Methode" eingetragen sind; false,
		/// wenn eine fehlschlug (der Schritt wird dann abgebrochen).
		/// </summary>
		protected bool InitializeSynapse(string Methode)
		{
			return Synapsen.Ausführen(this, Methode, this.Record);
		}

		/// <summary>
		/// Ein Dialog hat keine Suchliste.
		/// </summary>
		public virtual void ReloadSearchPanel()
		{
		}
	}
}
