using System.ComponentModel;
using System.Configuration.Install;

namespace EDIFACT
{
	/// <summary>
	/// Zusammenfassung für ProjectInstaller.
	/// </summary>
	[RunInstaller(true)]
	public class ProjectInstaller : Installer
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The RunInstaller attribute lets the installer tools find this class. The class adds no
		/// installers of its own, and the designer method is empty.
		/// </summary>
		public ProjectInstaller()
		{
			// Dieser Aufruf ist für den Komponenten-Designer erforderlich.
			InitializeComponent();
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose, not during finalization. The
			// base class is always called.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
	}
}
