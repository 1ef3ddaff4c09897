using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// The base of the program's list views (ZephirListView derives from it; the designers set Protected through it).
	/// A protected list takes no changes: check boxes keep their state and labels cannot be edited.
	/// </summary>
	public class ColorListView : ListView
	{
		private bool isProtected = false;

		/// <summary>The text colour, readable where a designer gave the background colour (as ZephirTextBox.ForeColor).</summary>
		public override System.Drawing.Color ForeColor
		{
			get { return ZephirTextBox.Schriftfarbe(base.ForeColor, BackColor); }
			set { base.ForeColor = value; }
		}

		[DefaultValue(false)]
		public virtual bool Protected
		{
			get { return this.isProtected; }
			set { this.isProtected = value; }
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			if (this.isProtected)
				ice.NewValue = ice.CurrentValue;
			base.OnItemCheck(ice);
		}

		protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
		{
			if (this.isProtected)
				e.CancelEdit = true;
			base.OnBeforeLabelEdit(e);
		}
	}
}
