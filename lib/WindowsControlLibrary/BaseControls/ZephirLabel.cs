using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The label of the program's masks. With FixedSize the label keeps the size the designer gave it even
	/// when AutoSize is set (long translated texts are cut instead of pushing the layout apart).
	/// </summary>
	public class ZephirLabel : Label, IProtectableControl
	{
		private bool fixedSize = false;
		private bool isProtected = false;

		public ZephirLabel()
		{
		}

		[DefaultValue(false)]
		public bool FixedSize
		{
			get { return this.fixedSize; }
			set
			{
				this.fixedSize = value;
				if (value)
					this.AutoSize = false;
			}
		}

		/// <summary>
		/// A label takes no input; the flag is kept so that masks may switch all their controls alike.
		/// </summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set { this.isProtected = value; }
		}

		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value && !this.fixedSize; }
		}
	}
}
