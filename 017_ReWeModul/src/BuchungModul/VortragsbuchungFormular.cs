using System.ComponentModel;
using System.Windows.Forms;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul.Base;

namespace BuchungModul
{
	/// <summary>
	/// Summary description for VortragsbuchungFormular.
	/// </summary>
	public class VortragsbuchungFormular : StandardbuchungFormular
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Reuses the standard booking form for the current user, with the origin fixed to
		/// Herkunft.Vortrag.
		/// </summary>
		public VortragsbuchungFormular():base(User.Current,Herkunft.SALDENVORTRAG,false,null)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		

		/// <summary>
		/// Empty. The form has no controls of its own beyond those of the base form.
		/// </summary>
		private void InitializeComponent()
		{
		}
	}
}
