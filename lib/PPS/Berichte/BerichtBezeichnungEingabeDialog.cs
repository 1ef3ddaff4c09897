using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;

namespace PPS.Berichte
{
	/// <summary>
	/// Fragt beim Speichern eines Spezialberichts dessen Bezeichnung ab: Text, Überschrift und Vorgabe setzt
	/// das Berichtspanel, die Eingabe liest es aus InputResponse.
	/// </summary>
	public class BerichtBezeichnungEingabeDialog : ZephirDialog
	{
		private ZephirLabel lbPrompt;
		private ZephirTextBox tbBezeichnung;

		public BerichtBezeichnungEingabeDialog()
		{
			InitializeComponent();
		}

		public string FormPrompt
		{
			get { return lbPrompt.Text; }
			set { lbPrompt.Text = value; }
		}

		public string FormCaption
		{
			get { return Text; }
			set { Text = value; }
		}

		public string DefaultValue
		{
			get { return tbBezeichnung.Text; }
			set { tbBezeichnung.Text = value; }
		}

		/// <summary>Die eingegebene Bezeichnung.</summary>
		public string InputResponse
		{
			get { return tbBezeichnung.Text.Trim(); }
		}

		private void InitializeComponent()
		{
			this.lbPrompt = new ZephirLabel();
			this.tbBezeichnung = new ZephirTextBox();
			this.SuspendLayout();
			this.lbPrompt.Location = new Point(6, 9);
			this.lbPrompt.Size = new Size(450, 17);
			this.tbBezeichnung.Location = new Point(6, 32);
			this.tbBezeichnung.Size = new Size(450, 21);
			this.tbBezeichnung.MaxLength = 255;
			this.ClientSize = new Size(462, 100);
			this.Controls.Add(this.lbPrompt);
			this.Controls.Add(this.tbBezeichnung);
			this.Name = "BerichtBezeichnungEingabeDialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
