using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The check box of the program's masks: while Protected (or held by ProtectedSperre) a click does not
	/// change it (and shows ProtectedHelperMessage, if any); user changes are reported through ContentChanged.
	/// </summary>
	public class ZephirCheckBox : CheckBox, IProtectableControl, IContentchangeableControl, IZephirControl
	{
		private bool isProtected = false;
		private bool protectedSperre = false;
		private string protectedHelperMessage = null;
		private bool fireDirtyOn = true;
		private bool resetBeiMaskenLaden = true;
		private bool klick = false;
		private ToolTip helperTip;

		public event EventHandler ContentChanged;

		public ZephirCheckBox()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected || this.protectedSperre; }
			set
			{
				this.isProtected = value;
				this.AutoCheck = !this.Protected;
			}
		}

		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return this.protectedSperre; }
			set
			{
				this.protectedSperre = value;
				this.AutoCheck = !this.Protected;
			}
		}

		/// <summary>
		/// Text shown when the user clicks the box while it is protected (why it cannot be changed).
		/// </summary>
		[DefaultValue(null)]
		public string ProtectedHelperMessage
		{
			get { return this.protectedHelperMessage; }
			set { this.protectedHelperMessage = value; }
		}

		/// <summary>
		/// When false, a change of the box does not mark the mask as modified (no ContentChanged).
		/// </summary>
		[DefaultValue(true)]
		public bool FireDirtyOn
		{
			get { return this.fireDirtyOn; }
			set { this.fireDirtyOn = value; }
		}

		/// <summary>
		/// Whether the mask resets this box when it loads a record.
		/// </summary>
		[DefaultValue(true)]
		public bool ResetBeiMaskenLaden
		{
			get { return this.resetBeiMaskenLaden; }
			set { this.resetBeiMaskenLaden = value; }
		}

		protected void OnContentChanged()
		{
			this.OnContentChanged(EventArgs.Empty);
		}

		protected virtual void OnContentChanged(EventArgs e)
		{
			if (this.ContentChanged != null)
				this.ContentChanged(this, e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			// a change by the user's click (mouse or space bar: CheckBox.OnClick checks the box), not one set by code; under
			// Mono a box clicked while its mask has no focus is neither Focused nor Captured when its state changes
			if (this.fireDirtyOn && this.klick)
				this.OnContentChanged(EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			if (this.Protected && !string.IsNullOrEmpty(this.protectedHelperMessage))
			{
				if (this.helperTip == null)
					this.helperTip = new ToolTip();
				this.helperTip.Show(this.protectedHelperMessage, this, 0, this.Height, 4000);
			}
			this.klick = true;
			try
			{
				base.OnClick(e);
			}
			finally
			{
				this.klick = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.helperTip != null)
			{
				this.helperTip.Dispose();
				this.helperTip = null;
			}
			base.Dispose(disposing);
		}
	}
}
