// Stand-in for Slusser.Components.MdiClientController (outside component, not served by any registry):
// paints the background colour and a centred image of the MDI client area of the main window.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Slusser.Components
{
	/// <summary>
	/// Hält die Hintergrundfarbe und das Hintergrundbild des MDI-Bereichs eines Formulars.
	/// </summary>
	public class MdiClientController : Component
	{
		private Form parentForm;
		private MdiClient mdiClient;
		private Color backColor = SystemColors.AppWorkspace;
		private Image image;

		public MdiClientController()
		{
		}

		public MdiClientController(Form parentForm)
		{
			ParentForm = parentForm;
		}

		/// <summary>Formular, dessen MDI-Bereich gestaltet wird.</summary>
		[DefaultValue(null)]
		public Form ParentForm
		{
			get { return parentForm; }
			set
			{
				if (parentForm == value)
					return;
				if (parentForm != null)
				{
					parentForm.HandleCreated -= ParentForm_HandleCreated;
					parentForm.ControlAdded -= ParentForm_ControlAdded;
				}
				MdiClientLoslassen();
				parentForm = value;
				if (parentForm != null)
				{
					parentForm.HandleCreated += ParentForm_HandleCreated;
					parentForm.ControlAdded += ParentForm_ControlAdded;
					MdiClientSuchen();
				}
			}
		}

		/// <summary>Der MDI-Bereich des Formulars, sobald es ihn gibt.</summary>
		[Browsable(false)]
		public MdiClient MdiClient
		{
			get { return mdiClient; }
		}

		/// <summary>Hintergrundfarbe des MDI-Bereichs.</summary>
		public Color BackColor
		{
			get { return backColor; }
			set
			{
				backColor = value;
				if (mdiClient != null)
				{
					mdiClient.BackColor = value;
					mdiClient.Invalidate();
				}
			}
		}

		/// <summary>Bild, das mittig im MDI-Bereich gezeichnet wird (null: keines).</summary>
		[DefaultValue(null)]
		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				if (mdiClient != null)
					mdiClient.Invalidate();
			}
		}

		private void ParentForm_HandleCreated(object sender, EventArgs e)
		{
			MdiClientSuchen();
		}

		private void ParentForm_ControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control is MdiClient)
				MdiClientSuchen();
		}

		private void MdiClientSuchen()
		{
			if (parentForm == null)
				return;
			foreach (Control c in parentForm.Controls)
			{
				MdiClient client = c as MdiClient;
				if (client == null || client == mdiClient)
					continue;
				MdiClientLoslassen();
				mdiClient = client;
				mdiClient.BackColor = backColor;
				mdiClient.Paint += MdiClient_Paint;
				mdiClient.Resize += MdiClient_Resize;
				mdiClient.Invalidate();
				break;
			}
		}

		private void MdiClientLoslassen()
		{
			if (mdiClient == null)
				return;
			mdiClient.Paint -= MdiClient_Paint;
			mdiClient.Resize -= MdiClient_Resize;
			mdiClient = null;
		}

		private void MdiClient_Resize(object sender, EventArgs e)
		{
			mdiClient.Invalidate();
		}

		private void MdiClient_Paint(object sender, PaintEventArgs e)
		{
			if (image == null)
				return;
			Rectangle flaeche = mdiClient.ClientRectangle;
			int x = flaeche.Left + (flaeche.Width - image.Width) / 2;
			int y = flaeche.Top + (flaeche.Height - image.Height) / 2;
			e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				ParentForm = null;
			base.Dispose(disposing);
		}
	}
}
