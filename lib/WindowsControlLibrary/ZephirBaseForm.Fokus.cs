using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	public partial class ZephirBaseForm
	{
		private Control fokusVorDialog;

		/// <summary>
		/// Nach einem Dialog oder einer Meldung hat das Steuerelement, das den Fokus hatte, ihn wieder.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.fokusVorDialog = Misc.ZephirDialogHelper.FokusZurückgeben(this, this.fokusVorDialog);
		}

		/// <summary>
		/// Ruft Handler auf, wenn der Container oder eines seiner Steuerelemente den Fokus bekommt.
		/// </summary>
		protected void GotFocusHandlerInstallieren(Control Container, EventHandler Handler)
		{
			if (Container == null)
				return;
			Container.GotFocus += Handler;
			foreach (Control c in Container.Controls)
				GotFocusHandlerInstallieren(c, Handler);
		}

		/// <summary>
		/// Ruft Handler auf, wenn der Container oder eines seiner Steuerelemente den Fokus verliert.
		/// </summary>
		protected void LostFocusHandlerInstallieren(Control Container, EventHandler Handler)
		{
			if (Container == null)
				return;
			Container.LostFocus += Handler;
			foreach (Control c in Container.Controls)
				LostFocusHandlerInstallieren(c, Handler);
		}

		/// <summary>
		/// Nimmt ein Bild in die ImageList der Maske auf und gibt seinen Index zurück.
		/// </summary>
		protected int AddImageToImageList(System.Drawing.Image Bild)
		{
			this.imageList.Images.Add(Bild);
			return this.imageList.Images.Count - 1;
		}

		/// <summary>
		/// Ob die Maske (Details) neben der Suche zu sehen ist; im Suchdialog ohne Erweitern nicht.
		/// </summary>
		protected bool Extended
		{
			get { return this.tcBasis == null || this.tcBasis.Visible; }
		}

		/// <summary>
		/// Zeigt oder verbirgt die Maske (das bei InitZephirBaseClass angegebene TabControl).
		/// </summary>
		protected void SetTabControlAnzeigen(bool Anzeigen)
		{
			if (this.tcBasis != null)
				this.tcBasis.Visible = Anzeigen;
		}
	}
}
