using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The time field of the program's masks ("HH:mm", with up/down buttons). It can be empty (Text null or
	/// ""), holds the time as TimeSpan or as today's DateTime, is read-only while Protected and reports user
	/// changes through ContentChanged.
	/// </summary>
	public class ZephirTimePicker : DateTimePicker, IProtectableControl, IContentchangeableControl, IValidatableControl, IEmptyableControl, IZephirControl
	{
		private const string ZeitFormat = "HH:mm";
		private const string LeerFormat = " ";

		private bool isProtected = false;
		private bool allowEmpty = true;
		private bool leer = false;
		private bool setzeIntern = false;

		public event EventHandler ContentChanged;

		public ZephirTimePicker()
		{
			this.Format = DateTimePickerFormat.Custom;
			this.ShowUpDown = true;
			this.UpdateFormat();
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set
			{
				this.isProtected = value;
				this.TabStop = !value;
			}
		}

		/// <summary>
		/// Whether the field may be left without a time.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowEmpty
		{
			get { return this.allowEmpty; }
			set { this.allowEmpty = value; }
		}

		[Browsable(false)]
		public bool IsEmpty
		{
			get { return this.leer; }
		}

		/// <summary>
		/// The time of day (00:00 when the field is empty).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TimeSpan TimeSpan
		{
			get { return this.leer ? TimeSpan.Zero : this.Value.TimeOfDay; }
			set { this.SetzeWert(DateTime.Today + new TimeSpan(value.Hours, value.Minutes, value.Seconds)); }
		}

		/// <summary>
		/// The time as today's date at that time (today at 00:00 when the field is empty); setting it takes
		/// the time of day of the value.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime DateTime
		{
			get { return DateTime.Today + this.TimeSpan; }
			set { this.SetzeWert(DateTime.Today + value.TimeOfDay); }
		}

		/// <summary>
		/// The time as text ("HH:mm", "" when empty); null or "" empties the field, other text is read as a
		/// time of day.
		/// </summary>
		public override string Text
		{
			get { return this.leer ? "" : this.Value.ToString(ZeitFormat); }
			set
			{
				TimeSpan t;
				if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
					this.Empty();
				else if (TimeSpan.TryParse(value.Trim(), out t))
					this.TimeSpan = t;
				else
					base.Text = value;
			}
		}

		/// <summary>
		/// Clears the field (shows no time).
		/// </summary>
		public void Empty()
		{
			this.leer = true;
			this.UpdateFormat();
		}

		public bool ValidateAndAcceptChanges()
		{
			CancelEventArgs e = new CancelEventArgs();
			this.OnValidating(e);
			if (!e.Cancel)
				this.OnValidated(EventArgs.Empty);
			return !e.Cancel;
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (this.leer && !this.allowEmpty && this.Enabled && !this.Protected)
				e.Cancel = true;
			base.OnValidating(e);
		}

		private void SetzeWert(DateTime Wert)
		{
			this.setzeIntern = true;
			try
			{
				this.leer = false;
				this.Value = Wert;
				this.UpdateFormat();
			}
			finally
			{
				this.setzeIntern = false;
			}
		}

		private void UpdateFormat()
		{
			this.CustomFormat = this.leer ? LeerFormat : ZeitFormat;
		}

		protected virtual void OnContentChanged(EventArgs e)
		{
			if (this.ContentChanged != null)
				this.ContentChanged(this, e);
		}

		protected override void OnValueChanged(EventArgs eventargs)
		{
			bool warLeer = this.leer;
			if (!this.setzeIntern && this.leer)
			{
				this.leer = false;
				this.UpdateFormat();
			}
			base.OnValueChanged(eventargs);
			if (!this.setzeIntern && (this.Focused || warLeer))
				this.OnContentChanged(EventArgs.Empty);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.Protected)
			{
				if (e.KeyCode != Keys.Tab)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
				return;
			}
			if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && this.allowEmpty)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				if (!this.leer)
				{
					this.Empty();
					this.OnContentChanged(EventArgs.Empty);
				}
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// the up/down buttons change nothing while the field is protected
			if (this.Protected)
			{
				this.Focus();
				return;
			}
			base.OnMouseDown(e);
		}
	}
}
