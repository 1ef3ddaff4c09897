using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Fragt ein Datum ab (neuer Liefertermin der Positionen, Gültigkeitsbeginn von Preisen): die
	/// Beschriftung label1 und das Datum dateTimePicker1 setzt und liest der Aufrufer, OK übernimmt.
	/// </summary>
	public class LieferdatumDlg : ZephirDialog
	{
		public Label label1;
		public WinFormsDateTimePicker dateTimePicker1;

		public LieferdatumDlg()
		{
			this.label1 = new Label();
			this.dateTimePicker1 = new WinFormsDateTimePicker();
			this.SuspendLayout();

			this.label1.Location = new Point(12, 15);
			this.label1.Size = new Size(120, 20);
			this.label1.Text = "Lieferdatum";

			this.dateTimePicker1.Format = DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new Point(138, 12);
			this.dateTimePicker1.Size = new Size(130, 20);

			this.Controls.Add(this.label1);
			this.Controls.Add(this.dateTimePicker1);
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.AbbrechenButton;
			this.ClientSize = new Size(284, 86);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Lieferdatum";
			this.ResumeLayout(false);
		}
	}
}
