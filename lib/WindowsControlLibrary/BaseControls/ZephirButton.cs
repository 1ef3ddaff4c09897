using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The button of the program's masks. A protected button is disabled (it would change the record);
	/// the Enabled state the caller set comes back when the protection ends.
	/// </summary>
	public class ZephirButton : Button, IProtectableControl
	{
		private bool isProtected = false;
		private bool protectedSperre = false;
		private bool enabledUnprotected = true;

		public ZephirButton()
		{
		}

		/// <summary>
		/// The masks' font scaling (laid out for 15-pixel lines, Mono's font gives 14) makes no button lower than
		/// designed: Mono draws no text on a button whose line does not fit whole (23 pixels become 21).
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			int höhe = this.Height;
			base.ScaleControl(factor, specified);
			if (this.Height < höhe)
				this.Height = höhe;
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected || this.protectedSperre; }
			set
			{
				bool vorher = this.Protected;
				this.isProtected = value;
				this.UpdateProtection(vorher);
			}
		}

		/// <summary>
		/// Holds the button disabled (e.g. the user lacks the right), regardless of Protected.
		/// </summary>
		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return this.protectedSperre; }
			set
			{
				bool vorher = this.Protected;
				this.protectedSperre = value;
				this.UpdateProtection(vorher);
			}
		}

		private void UpdateProtection(bool Vorher)
		{
			bool jetzt = this.Protected;
			if (jetzt == Vorher)
				return;
			if (jetzt)
			{
				this.enabledUnprotected = base.Enabled;
				base.Enabled = false;
			}
			else
				base.Enabled = this.enabledUnprotected;
		}

		public new bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				if (this.Protected)
					this.enabledUnprotected = value;
				else
					base.Enabled = value;
			}
		}
	}
}
