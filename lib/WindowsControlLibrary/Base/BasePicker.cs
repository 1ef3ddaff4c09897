using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Grundlage der Auswahlfelder (…Picker): links das Feld für die Nummer (tbNummer) oder für
	/// den Zahlencode (tbCode), daneben der Suchknopf, rechts die Bezeichnung des gewählten Datensatzes. Wird eine Nummer eingegeben,
	/// lädt PickerValidating() den Datensatz; der Suchknopf öffnet mit Suchen() die Suchmaske.
	/// Die abgeleitete Klasse meldet eine neue Auswahl mit OnAuswahlGeändert().
	/// </summary>
	public class BasePicker : UserControl, WindowsControlLibrary.Interfaces.IBasePicker, IValidatableControl, IContentchangeableControl, IProtectableControl
	{
		protected ZephirTextBox tbNummer;
		protected ZephirTextBox tbBezeichnung;
		protected SpecialControls.IntegerTextBox tbCode;
		protected FenvitoButton buSuchen;
		protected ErrorProvider error;
		protected ToolTip toolTip;
		private IContainer components;

		private readonly bool componentEnabled;
		private ZephirTextBox feld;
		private bool isProtected;
		private bool allowEmpty = true;
		private bool ohneNummerneingabe;
		private bool validierungLäuft;
		private string letzteNummer = "";
		private string abgelehnteNummer;
		private User user;

		/// <summary>
		/// Wird ausgelöst, wenn ein anderer Datensatz gewählt wurde.
		/// </summary>
		public event EventHandler AuswahlGeändert;

		/// <summary>
		/// Wird ausgelöst, wenn der Benutzer den Inhalt geändert hat.
		/// </summary>
		public event EventHandler ContentChanged;

		public BasePicker() : this(true)
		{
		}

		/// <summary>
		/// "ComponentEnabled": true das Textfeld tbNummer, false das Zahlenfeld tbCode.
		/// </summary>
		public BasePicker(bool ComponentEnabled)
		{
			componentEnabled = ComponentEnabled;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			components = new Container();
			if (componentEnabled)
				feld = tbNummer = new ZephirTextBox();
			else
				feld = tbCode = new SpecialControls.IntegerTextBox { Text = "" };
			buSuchen = new FenvitoButton();
			tbBezeichnung = new ZephirTextBox();
			error = new ErrorProvider(components);
			toolTip = new ToolTip(components);
			((ISupportInitialize)error).BeginInit();
			SuspendLayout();

			feld.Location = new Point(0, 0);
			feld.Name = componentEnabled ? "tbNummer" : "tbCode";
			feld.Size = new Size(48, 21);
			feld.TabIndex = 0;
			feld.Validating += new CancelEventHandler(tbNummer_Validating);
			feld.TextChanged += new EventHandler(tbNummer_TextChanged);

			buSuchen.Location = new Point(48, 0);
			buSuchen.Name = "buSuchen";
			buSuchen.Size = new Size(19, 20);
			buSuchen.TabIndex = 1;
			buSuchen.TabStop = false;
			buSuchen.Text = "...";
			buSuchen.UseVisualStyleBackColor = true;
			buSuchen.Click += new EventHandler(buSuchen_Click);

			tbBezeichnung.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbBezeichnung.Location = new Point(68, 0);
			tbBezeichnung.Name = "tbBezeichnung";
			tbBezeichnung.Size = new Size(180, 21);
			tbBezeichnung.TabIndex = 2;
			tbBezeichnung.TabStop = false;
			tbBezeichnung.Protected = true;

			error.ContainerControl = this;

			Controls.Add(tbBezeichnung);
			Controls.Add(buSuchen);
			Controls.Add(feld);
			Name = "BasePicker";
			Size = new Size(248, 21);
			((ISupportInitialize)error).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Eigenschaften

		/// <summary>
		/// Der Suchknopf, z.B. um ihn am Terminal zu vergrößern.
		/// </summary>
		public Button SuchenButton
		{
			get { return buSuchen; }
		}

		/// <summary>
		/// Der Benutzer, mit dessen Verbindung die Datensätze geladen werden (ohne Angabe der
		/// angemeldete Benutzer).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual User User
		{
			get { return user ?? User.Current; }
			set { user = value; }
		}

		/// <summary>
		/// Sperre des Schreibschutzes (z.B. ein fehlendes Recht): solange gesetzt, nehmen Picker, die sie
		/// beachten (OrtePicker), nur das Aufheben des Schutzes an.
		/// </summary>
		[DefaultValue(false)]
		public bool ProtectedSperre { get; set; }

		/// <summary>
		/// Schreibgeschützt: Nummer und Suchknopf sind gesperrt.
		/// </summary>
		[DefaultValue(false)]
		public virtual bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				feld.Protected = value || ohneNummerneingabe;
				buSuchen.Enabled = !value;
				TabStop = !value;
			}
		}

		/// <summary>
		/// Die ID des gewählten Datensatzes, -1 wenn keiner gewählt ist.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int DatensatzID
		{
			get { return -1; }
			set { }
		}

		/// <summary>
		/// Die angezeigte Nummer.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Nummer
		{
			get { return feld.Text; }
			set { feld.Text = value ?? ""; letzteNummer = feld.Text; }
		}

		/// <summary>
		/// Die angezeigte Bezeichnung.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Bezeichnung
		{
			get { return tbBezeichnung.Text; }
			set { tbBezeichnung.Text = value ?? ""; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get { return feld.Text; }
			set { Nummer = value; }
		}

		/// <summary>
		/// Ob die Bezeichnung angezeigt wird; ohne sie nimmt das Nummernfeld die Breite ein.
		/// </summary>
		[DefaultValue(true)]
		public bool BezeichnungVisible
		{
			get { return tbBezeichnung.Visible; }
			set
			{
				tbBezeichnung.Visible = value;
				if (!value)
				{
					// das Nummernfeld reicht bis an den Suchknopf am rechten Rand, beide folgen der Breite des Pickers
					feld.Width = buSuchen.Left = Width - buSuchen.Width;
					feld.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
					buSuchen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				}
				else
				{
					feld.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					buSuchen.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				}
			}
		}

		/// <summary>
		/// false: eine leere Nummer ist ein Fehler.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowEmpty
		{
			get { return allowEmpty; }
			set { allowEmpty = value; }
		}

		/// <summary>
		/// true: die Nummer kann nicht eingetippt werden, gewählt wird nur über den Suchknopf.
		/// </summary>
		[DefaultValue(false)]
		public bool OhneNummerneingabe
		{
			get { return ohneNummerneingabe; }
			set
			{
				ohneNummerneingabe = value;
				feld.Protected = value || isProtected;
			}
		}

		#endregion

		/// <summary>
		/// Setzt die Breite des Nummernfeldes; Suchknopf und Bezeichnung rücken nach.
		/// </summary>
		/// <summary>
		/// Breite des Nummernfeldes (die Designer der Masken setzen sie).
		/// </summary>
		[DefaultValue(48)]
		public int TextBoxWidth
		{
			get { return feld.Width; }
			set { SetTextboxNummerSize(value); }
		}

		public void SetTextboxNummerSize(int breite)
		{
			int alt = feld.Width;
			feld.Width = breite;
			int diff = breite - alt;
			buSuchen.Left += diff;
			tbBezeichnung.Left += diff;
			tbBezeichnung.Width = Math.Max(0, tbBezeichnung.Width - diff);
		}

		/// <summary>
		/// Lädt den Datensatz zur eingegebenen Nummer; wirft eine Ausnahme, wenn es ihn nicht gibt.
		/// </summary>
		protected virtual void PickerValidating()
		{
		}

		/// <summary>
		/// Öffnet die Suche; true, wenn ein Datensatz gewählt wurde.
		/// </summary>
		protected virtual bool Suchen()
		{
			return false;
		}

		protected virtual void OnAuswahlGeändert()
		{
			letzteNummer = feld.Text;
			error.SetError(this, "");
			if (AuswahlGeändert != null)
				AuswahlGeändert(this, EventArgs.Empty);
		}

		private bool benutzerAktion;

		/// <summary>
		/// true, solange eine Änderung vom Benutzer kommt (Eingabe, Prüfung der Eingabe, Suche), false bei
		/// Werten, die der Code setzt.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool VonUserGeändert
		{
			get { return benutzerAktion || feld.Focused; }
		}

		protected virtual void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The same as a change-event handler of the picker's own fields.
		/// </summary>
		protected void OnContentChanged(object sender, EventArgs e)
		{
			this.OnContentChanged();
		}

		/// <summary>
		/// The picker reports its changes itself (a mask hooks the picker, not its fields): those of its other fields (an
		/// editable description, a subclass's area field) are reported as the picker's; the number field reports typing.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			IContentchangeableControl cc = e.Control as IContentchangeableControl;
			if (cc != null && e.Control != feld)
				cc.ContentChanged += OnContentChanged;
		}

		private void tbNummer_TextChanged(object sender, EventArgs e)
		{
			if (!validierungLäuft && feld.Focused)
				OnContentChanged();
		}

		private void tbNummer_Validating(object sender, CancelEventArgs e)
		{
			if (validierungLäuft || isProtected)
				return;
			if (feld.Text == letzteNummer && error.GetError(this) == "")
				return;
			// a click checks the field left twice under Mono (the clicked control's own focus, then Control.WmLButtonDown's
			// Select; Kommissionierliste: KundenPicker's box twice a click): the refusal and its mark stand for the rest of that input
			if (feld.Text == abgelehnteNummer && error.GetError(this) != "")
			{
				e.Cancel = true;
				return;
			}
			validierungLäuft = true;
			benutzerAktion = true;
			try
			{
				// the mark stands beside the picker, as its pickers' own marks (error.SetError(this, …)), which a picker's
				// PickerValidating may set: on the number field Mono laid it under the "..." button, unseen
				error.SetError(this, "");
				if (!allowEmpty && feld.Text.Trim().Length == 0)
					throw new ApplicationException("Bitte einen Eintrag wählen.");
				PickerValidating();
				letzteNummer = feld.Text;
			}
			catch (Exception ex)
			{
				// an empty number is no error where the picker allows one (AllowEmpty), also where its load cannot take
				// none (EDIFACT's ProfilPicker parses it): the field a mask's Neu emptied held the focus, "..." and Speichern
				// did nothing; a notice the picker throws on purpose (ApplicationException, e.g. StücklistenPicker's) stands
				bool leerErlaubt = allowEmpty && feld.Text.Trim().Length == 0 && !(ex is ApplicationException);
				if (leerErlaubt)
					letzteNummer = feld.Text;
				// on the picker's left where it reaches the right edge of its box (Kalender's Projekt), which cut the mark off
				if (Parent != null)
					error.SetIconAlignment(this, Right + error.Icon.Width <= Parent.ClientSize.Width ? ErrorIconAlignment.MiddleRight : ErrorIconAlignment.MiddleLeft);
				error.SetError(this, leerErlaubt ? "" : ex.Message);
				e.Cancel = !leerErlaubt;
				if (e.Cancel && IsHandleCreated)
				{
					abgelehnteNummer = feld.Text;
					BeginInvoke(new MethodInvoker(delegate { abgelehnteNummer = null; }));
				}
			}
			finally
			{
				validierungLäuft = false;
				benutzerAktion = false;
			}
		}

		/// <summary>
		/// Prüft die eingegebene Nummer wie beim Verlassen des Feldes; true, wenn sie gültig ist.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			CancelEventArgs e = new CancelEventArgs();
			tbNummer_Validating(feld, e);
			return !e.Cancel;
		}

		/// <summary>
		/// Nimmt die eingegebene Nummer wie beim Verlassen des Feldes (Monos ContainerControl.Validate prüft nichts).
		/// </summary>
		public new bool Validate()
		{
			return ValidateAndAcceptChanges();
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			SucheAusführen();
		}

		private void SucheAusführen()
		{
			// geschützt: keine Suche (der Suchknopf folgt dem Schutz, auch in Pickern, die Protected selbst setzen)
			if (!buSuchen.Enabled)
				return;
			benutzerAktion = true;
			try
			{
				if (Suchen())
				{
					letzteNummer = feld.Text;
					error.SetError(this, "");
					OnContentChanged();
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			finally
			{
				benutzerAktion = false;
			}
			// the keys go on in the picker's field after its search
			feld.Focus();
		}

		/// <summary>
		/// Where the Validating of a field outside the picker cancels the move into it (an unknown town, Tab), Mono's
		/// ContainerControl keeps that field as the picker's ActiveControl, and the picker's next WM_SETFOCUS threw "Cannot
		/// activate invisible or disabled control." (Quellensteuerschlüssel, Ort); the picker then takes its own field.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x0007 && ActiveControl != null && !Contains(ActiveControl)) // WM_SETFOCUS
				ActiveControl = feld;
			base.WndProc(ref m);
		}

		/// <summary>
		/// Where the check of the field left refuses the move into the picker (Tab out of a picker with an unknown number into
		/// the next picker), Mono's ContainerControl.Select still selected the picker's field, which checked the field left
		/// once more (KundenPicker's box twice, Kommissionierliste); as on .NET the picker selects its field only where it
		/// was made active.
		/// </summary>
		protected override void Select(bool directed, bool forward)
		{
			IContainerControl c = Parent == null ? null : Parent.GetContainerControl();
			if (c != null)
			{
				c.ActiveControl = this;
				if (c.ActiveControl != this)
					return;
			}
			if (directed)
				SelectNextControl(null, forward, true, true, false);
		}

		/// <summary>
		/// Where the field's check cancelled the move out of it (an unknown number, Tab), Mono's ContainerControl leaves the
		/// picker without an ActiveControl while its field keeps the focus: the next Tab selected the field again, checked
		/// nothing and stayed, also after the number was corrected; the picker first takes its field back.
		/// </summary>
		protected override bool ProcessTabKey(bool forward)
		{
			if (ActiveControl == null && feld.Focused)
				ActiveControl = feld;
			return base.ProcessTabKey(forward);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (buSuchen.Enabled && feld.Focused
				&& (keyData == Keys.F4 || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.PickerÖffnen)))
			{
				SucheAusführen();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
