using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A group box that can take the focus itself (it passes it on to its first control) and that shows
	/// whether it is the active part of the mask (Activated: the caption is drawn highlighted). It becomes
	/// Activated when the focus enters it and stops being so when the focus leaves.
	/// </summary>
	public class FocusableGroupBox : GroupBox
	{
		private bool activated = false;

		public event EventHandler ActivatedChanged;

		public FocusableGroupBox()
		{
			this.SetStyle(ControlStyles.Selectable, true);
			this.TabStop = true;
		}

		[DefaultValue(false)]
		public bool Activated
		{
			get { return this.activated; }
			set
			{
				if (this.activated == value)
					return;
				this.activated = value;
				this.Invalidate();
				if (this.ActivatedChanged != null)
					this.ActivatedChanged(this, EventArgs.Empty);
			}
		}

		[DefaultValue(true)]
		public new bool TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.Activated = true;
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.Activated = false;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// the box itself has nothing to type into: the focus goes on to its first control
			this.SelectNextControl(this, true, true, true, false);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!this.ContainsFocus)
				this.Focus();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!this.activated || string.IsNullOrEmpty(this.Text))
				return;
			using (Font fett = new Font(this.Font, FontStyle.Bold))
			{
				Size s = TextRenderer.MeasureText(e.Graphics, this.Text, fett);
				Rectangle r = new Rectangle(6, 0, s.Width + 2, s.Height);
				using (SolidBrush hg = new SolidBrush(this.BackColor.IsEmpty ? SystemColors.Control : this.BackColor))
					e.Graphics.FillRectangle(hg, r);
				TextRenderer.DrawText(e.Graphics, this.Text, fett, r, SystemColors.HotTrack, TextFormatFlags.Left);
			}
		}
	}
}
