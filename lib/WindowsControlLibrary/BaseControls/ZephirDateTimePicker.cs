using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Date and time field of the program's masks: a date/time picker with a button (ButtonSuche) that opens
	/// the calendar. Algorithmus says how a date typed without a time is completed (NORMAL: as typed,
	/// NÄCHSTE_STUNDE: the next full hour from now, VOR_MITTERNACHT: 23:59:59 of that day). LeftAllign puts
	/// the button left of the field, TopAllign puts both at the top of the control instead of its middle.
	/// Read-only while Protected; user changes are reported through ContentChanged.
	/// ZephirValue (the value as ZephirDate) is in ZephirDateTimePicker.ZephirValue.cs.
	/// </summary>
	public partial class ZephirDateTimePicker : UserControl, IProtectableControl, IContentchangeableControl, IValidatableControl, IZephirControl
	{
		public const int NORMAL = 0;
		public const int NÄCHSTE_STUNDE = 1;
		public const int VOR_MITTERNACHT = 2;

		private readonly DateTimePicker picker;
		private readonly Button buttonSuche;
		private int algorithmus = NORMAL;
		private bool leftAllign = false;
		private bool topAllign = false;
		private bool isProtected = false;
		private bool setzeIntern = false;

		public event EventHandler ContentChanged;
		public event EventHandler ValueChanged;

		public ZephirDateTimePicker()
		{
			this.picker = new WinFormsDateTimePicker();
			this.picker.Format = DateTimePickerFormat.Custom;
			this.picker.CustomFormat = "dd.MM.yyyy HH:mm";
			this.picker.ValueChanged += this.Picker_ValueChanged;
			this.buttonSuche = new Button();
			this.buttonSuche.Text = "...";
			this.buttonSuche.TabStop = false;
			this.buttonSuche.Click += this.ButtonSuche_Click;
			this.Controls.Add(this.picker);
			this.Controls.Add(this.buttonSuche);
			this.Anordnen();
		}

		#region Eigenschaften

		/// <summary>
		/// How a date entered without time is completed (NORMAL, NÄCHSTE_STUNDE, VOR_MITTERNACHT).
		/// </summary>
		[DefaultValue(NORMAL)]
		public int Algorithmus
		{
			get { return this.algorithmus; }
			set { this.algorithmus = value; }
		}

		[DefaultValue(false)]
		public bool LeftAllign
		{
			get { return this.leftAllign; }
			set
			{
				this.leftAllign = value;
				this.Anordnen();
			}
		}

		[DefaultValue(false)]
		public bool TopAllign
		{
			get { return this.topAllign; }
			set
			{
				this.topAllign = value;
				this.Anordnen();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Button ButtonSuche
		{
			get { return this.buttonSuche; }
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set
			{
				this.isProtected = value;
				this.picker.Enabled = !value;
				this.buttonSuche.Enabled = !value;
			}
		}

		public DateTime Value
		{
			get { return this.picker.Value; }
			set { this.SetzeWert(value); }
		}

		public DateTime MinDate
		{
			get { return this.picker.MinDate; }
			set { this.picker.MinDate = value; }
		}

		/// <summary>
		/// Später als DateTimePicker.MaximumDateTime (31.12.9998) gilt als dieses (die Masken setzen 9999).
		/// </summary>
		public DateTime MaxDate
		{
			get { return this.picker.MaxDate; }
			set { this.picker.MaxDate = value > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : value; }
		}

		/// <summary>
		/// The format of the field; null (the designer code of some masks sets it) leaves the field its own format, which
		/// Mono's picker would otherwise draw as nothing.
		/// </summary>
		[DefaultValue("dd.MM.yyyy HH:mm")]
		public string CustomFormat
		{
			get { return this.picker.CustomFormat; }
			set
			{
				if (value != null)
					this.picker.CustomFormat = value;
			}
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override string Text
		{
			get { return this.picker.Text; }
			set { this.picker.Text = value; }
		}

		#endregion

		/// <summary>
		/// Completes a date by Algorithmus.
		/// </summary>
		public DateTime Vervollständige(DateTime Datum)
		{
			switch (this.algorithmus)
			{
				case NÄCHSTE_STUNDE:
					if (Datum.TimeOfDay == TimeSpan.Zero)
					{
						DateTime jetzt = DateTime.Now;
						DateTime stunde = new DateTime(jetzt.Year, jetzt.Month, jetzt.Day, jetzt.Hour, 0, 0).AddHours(1);
						return Datum.Date + stunde.TimeOfDay;
					}
					return Datum;
				case VOR_MITTERNACHT:
					if (Datum.TimeOfDay == TimeSpan.Zero)
						return Datum.Date.AddDays(1).AddSeconds(-1);
					return Datum;
				default:
					return Datum;
			}
		}

		public bool ValidateAndAcceptChanges()
		{
			CancelEventArgs e = new CancelEventArgs();
			this.OnValidating(e);
			if (!e.Cancel)
				this.OnValidated(EventArgs.Empty);
			return !e.Cancel;
		}

		private void SetzeWert(DateTime Wert)
		{
			Wert = this.Vervollständige(Wert);
			if (Wert < this.picker.MinDate)
				Wert = this.picker.MinDate;
			if (Wert > this.picker.MaxDate)
				Wert = this.picker.MaxDate;
			this.setzeIntern = true;
			try { this.picker.Value = Wert; }
			finally { this.setzeIntern = false; }
		}

		private void Anordnen()
		{
			if (this.picker == null || this.buttonSuche == null)
				return;
			int h = this.picker.PreferredHeight;
			int bw = Math.Min(Math.Max(h, 16), Math.Max(16, this.Width / 3));
			int y = this.topAllign ? 0 : Math.Max(0, (this.Height - h) / 2);
			int pw = Math.Max(10, this.Width - bw - 2);
			if (this.leftAllign)
			{
				this.buttonSuche.Bounds = new Rectangle(0, y, bw, h);
				this.picker.Bounds = new Rectangle(bw + 2, y, pw, h);
			}
			else
			{
				this.picker.Bounds = new Rectangle(0, y, pw, h);
				this.buttonSuche.Bounds = new Rectangle(pw + 2, y, bw, h);
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			this.Anordnen();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.picker.Font = this.Font;
			this.Anordnen();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.picker.Focus();
		}

		private void ButtonSuche_Click(object sender, EventArgs e)
		{
			if (this.isProtected)
				return;
			this.picker.Focus();
			// Mono's SendKeys reaches the active form, not the picker, so its calendar opens by the picker's own method there
			if (KalenderÖffnen != null)
				KalenderÖffnen.Invoke(this.picker, null);
			else
				SendKeys.Send("%{DOWN}");
		}

		/// <summary>Mono's DateTimePicker.DropDownButtonClicked (internal, what a click on its arrow runs; null on .NET).</summary>
		private static readonly System.Reflection.MethodInfo KalenderÖffnen = typeof(DateTimePicker).GetMethod("DropDownButtonClicked",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		private void Picker_ValueChanged(object sender, EventArgs e)
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
			if (!this.setzeIntern && this.picker.Focused && this.ContentChanged != null)
				this.ContentChanged(this, EventArgs.Empty);
		}
	}
}
