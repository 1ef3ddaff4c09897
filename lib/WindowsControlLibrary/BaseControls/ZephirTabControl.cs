using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The tab control of the program's masks. ControlGuid identifies the control in the user's saved
	/// layout; with Customizable the user may reorder the tabs by dragging them.
	/// </summary>
	public class ZephirTabControl : TabControl
	{
		private Guid controlGuid = Guid.Empty;
		private bool customizable = false;
		private TabPage gezogen = null;

		public ZephirTabControl()
		{
		}

		/// <summary>
		/// Raised by CallOnTabChangedWhenTabHaveAnError: a change of tab was refused (e.g. no record chosen yet).
		/// </summary>
		public event EventHandler OnTabChangedWhenTabHaveAnError;

		public void CallOnTabChangedWhenTabHaveAnError()
		{
			if (this.OnTabChangedWhenTabHaveAnError != null)
				this.OnTabChangedWhenTabHaveAnError(this, EventArgs.Empty);
		}

		public Guid ControlGuid
		{
			get { return this.controlGuid; }
			set { this.controlGuid = value; }
		}

		[DefaultValue(false)]
		public bool Customizable
		{
			get { return this.customizable; }
			set { this.customizable = value; }
		}

		private TabPage SeiteBei(System.Drawing.Point Punkt)
		{
			for (int i = 0; i < this.TabCount; i++)
				if (this.GetTabRect(i).Contains(Punkt))
					return this.TabPages[i];
			return null;
		}

		/// <summary>Mono's Control.is_focusing (private; null on .NET): while set, Focus() does nothing.</summary>
		private static readonly System.Reflection.FieldInfo FokusSperre = typeof(Control).GetField("is_focusing",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		protected override void OnDeselecting(TabControlCancelEventArgs e)
		{
			base.OnDeselecting(e);
			// a tab set by the code leaves the focus where it is, as on .NET: Mono's tab control took it here, which closed the
			// open list of the box whose entry set the tab (DATEV's Datenart), so the next arrow key went to the tabs
			if (!e.Cancel && !this.ContainsFocus && FokusSperre != null)
				FokusSperre.SetValue(this, true);
		}

		protected override void OnSelecting(TabControlCancelEventArgs e)
		{
			if (FokusSperre != null)
				FokusSperre.SetValue(this, false);
			base.OnSelecting(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.gezogen = this.customizable && e.Button == MouseButtons.Left ? this.SeiteBei(e.Location) : null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.gezogen == null || e.Button != MouseButtons.Left)
				return;
			TabPage ziel = this.SeiteBei(e.Location);
			if (ziel == null || ziel == this.gezogen)
				return;
			int von = this.TabPages.IndexOf(this.gezogen), nach = this.TabPages.IndexOf(ziel);
			this.SuspendLayout();
			this.TabPages.Remove(this.gezogen);
			this.TabPages.Insert(nach, this.gezogen);
			this.SelectedTab = this.gezogen;
			this.ResumeLayout();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.gezogen = null;
		}
	}
}
