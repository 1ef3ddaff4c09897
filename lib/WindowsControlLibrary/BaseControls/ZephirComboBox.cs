using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The combo box of the program's masks. A protected box takes no input (it is disabled; the Enabled state
	/// the caller set comes back when the protection ends); the user's choices and typing are reported
	/// through ContentChanged.
	/// </summary>
	public partial class ZephirComboBox : ComboBox, IProtectableControl, IContentchangeableControl, IEmptyableControl, IZephirControl
	{
		private bool isProtected = false;
		private bool protectedSperre = false;
		private bool enabledUnprotected = true;
		private string protectedHelperMessage = null;
		private bool fireDirtyOn = true;
		private bool listenTaste = false;

		/// <summary>The text colour, readable where a designer gave the background colour (as ZephirTextBox.ForeColor).</summary>
		public override System.Drawing.Color ForeColor
		{
			get { return ZephirTextBox.Schriftfarbe(base.ForeColor, BackColor); }
			set { base.ForeColor = value; }
		}

		public event EventHandler ContentChanged;

		public ZephirComboBox()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected || this.protectedSperre; }
			set
			{
				bool before = this.Protected;
				this.isProtected = value;
				this.UpdateProtection(before);
			}
		}

		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return this.protectedSperre; }
			set
			{
				bool before = this.Protected;
				this.protectedSperre = value;
				this.UpdateProtection(before);
			}
		}

		[DefaultValue(null)]
		public string ProtectedHelperMessage
		{
			get { return this.protectedHelperMessage; }
			set { this.protectedHelperMessage = value; }
		}

		[DefaultValue(true)]
		public bool FireDirtyOn
		{
			get { return this.fireDirtyOn; }
			set { this.fireDirtyOn = value; }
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

		/// <summary>
		/// The ID of the chosen entry (0: none). Setting it chooses the entry with that ID. Entries carry their
		/// ID as Eintrag (see Laden) or as a public property "ID".
		/// </summary>
		[DefaultValue(0)]
		public int SelectedID
		{
			get { return IDVon(this.SelectedItem); }
			set
			{
				for (int i = 0; i < this.Items.Count; i++)
				{
					if (IDVon(this.Items[i]) == value && (value != 0 || this.Items[i] is Eintrag))
					{
						this.SelectedIndex = i;
						return;
					}
				}
				this.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// The chosen entry. An item the list does not hold leaves the selection as it is, as on .NET (Mono's box chose none).
		/// </summary>
		public new object SelectedItem
		{
			get { return base.SelectedItem; }
			set
			{
				if (value == null || this.Items.Contains(value))
					base.SelectedItem = value;
			}
		}

		private static int IDVon(object Item)
		{
			if (Item == null)
				return 0;
			Eintrag e = Item as Eintrag;
			if (e != null)
				return e.ID;
			System.Reflection.PropertyInfo pi = Item.GetType().GetProperty("ID");
			if (pi != null && pi.GetIndexParameters().Length == 0)
			{
				object v = pi.GetValue(Item, null);
				if (v is IConvertible)
					return Convert.ToInt32(v);
			}
			return 0;
		}

		/// <summary>
		/// An entry with an ID and the text shown.
		/// </summary>
		public class Eintrag
		{
			private readonly int id;
			private readonly string text;

			public Eintrag(int ID, string Text)
			{
				this.id = ID;
				this.text = Text ?? "";
			}

			public int ID
			{
				get { return this.id; }
			}

			public string Text
			{
				get { return this.text; }
			}

			public override string ToString()
			{
				return this.text;
			}
		}

		public void Empty()
		{
			this.SelectedIndex = -1;
			if (this.DropDownStyle != ComboBoxStyle.DropDownList)
				this.Text = "";
		}

		private void UpdateProtection(bool before)
		{
			bool now = this.Protected;
			if (now == before)
				return;
			if (now)
			{
				this.enabledUnprotected = base.Enabled;
				base.Enabled = false;
			}
			else
				base.Enabled = this.enabledUnprotected;
		}

		/// <summary>
		/// Mono draws the chosen entry of every disabled DropDownList (a protected box, or any combo box greyed by Enabled)
		/// in the system colour InactiveCaptionText, almost white on white, where .NET draws it in GrayText: the program's
		/// start gives that colour GrayText's value in System.Drawing's table of system colours (whose setter in Mono's theme
		/// no longer reaches it). Nothing on .NET.
		/// </summary>
		public static void DeaktivierteAuswahlLesbar()
		{
			int grau = System.Drawing.SystemColors.GrayText.ToArgb(); // fills the table
			Type tabelle = Type.GetType("Mono.Runtime") == null ? null : typeof(System.Drawing.Color).Assembly.GetType("System.Drawing.KnownColorTable");
			System.Reflection.FieldInfo farben = tabelle == null ? null : tabelle.GetField("s_colorTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			if (farben != null && farben.GetValue(null) is int[])
				((int[])farben.GetValue(null))[(int)System.Drawing.KnownColor.InactiveCaptionText] = grau;
		}

		protected void OnContentChanged()
		{
			this.OnContentChanged(EventArgs.Empty);
		}

		protected virtual void OnContentChanged(EventArgs e)
		{
			if (this.fireDirtyOn && this.ContentChanged != null)
				this.ContentChanged(this, e);
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted(e);
			this.OnContentChanged(EventArgs.Empty);
		}

		/// <summary>The list is dropped down (Mono's DroppedDown is always true for a Simple box, whose list stays open).</summary>
		private bool ListeOffen
		{
			get { return this.DropDownStyle != ComboBoxStyle.Simple && this.DroppedDown; }
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Enter and Escape while the list is open close the list alone, as on .NET: Mono's ComboBox left them to the
			// dialog's OK and Abbrechen, which saved or closed the dialog under the open list
			Keys taste = keyData & (Keys.KeyCode | Keys.Alt);
			if ((taste == Keys.Return || taste == Keys.Escape) && this.ListeOffen)
				return true;
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// A box without entries drops an empty list, as on .NET: Mono raised DropDown without one, so the Escape meant for
		/// the list closed the mask (Mono's own drop-down, shown by DropDownListBox, raises DropDown again).
		/// </summary>
		protected override void OnDropDown(EventArgs e)
		{
			Control liste = ListenFeld != null ? ListenFeld.GetValue(this) as Control : null;
			if (ListenFeld != null && !this.DroppedDown && (liste == null || !liste.Visible))
			{
				typeof(ComboBox).GetMethod("DropDownListBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
				return;
			}
			base.OnDropDown(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			bool listeOffen = (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return) && this.ListeOffen;
			// Escape and Enter close the empty list (Mono's box takes no keys without entries)
			if (listeOffen && this.Items.Count == 0)
				this.DroppedDown = false;
			// Enter chooses the entry highlighted in the open list (also by the mouse), as on .NET; Mono's list closed on the old one
			object liste = e.KeyCode == Keys.Return && this.ListeOffen && ListenFeld != null ? ListenFeld.GetValue(this) : null;
			if (liste != null)
			{
				int markiert = (int)liste.GetType().GetProperty("HighlightedIndex").GetValue(liste, null);
				if (markiert >= 0 && markiert != this.SelectedIndex)
				{
					this.SelectedIndex = markiert;
					this.OnSelectionChangeCommitted(EventArgs.Empty);
				}
			}
			int vorher = this.SelectedIndex;
			base.OnKeyDown(e);
			// an entry chosen with the arrow keys is the user's choice, as on .NET; Mono's box sets it without SelectionChangeCommitted
			if (this.SelectedIndex != vorher && this.SelectedIndex >= 0 && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
				this.OnSelectionChangeCommitted(EventArgs.Empty);
			// the key that closed the list is the list's: Mono hands a key the box leaves unhandled on to its text field (a
			// box that takes typing), where the main window's Escape closed the mask
			if (listeOffen)
				e.Handled = true;
			this.listenTaste = listeOffen;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// the character of that key as well: Mono's text field took the Enter and let go of the entry chosen in the list
			if (this.listenTaste && (e.KeyChar == '\r' || e.KeyChar == (char)Keys.Escape))
				e.Handled = true;
			this.listenTaste = false;
			base.OnKeyPress(e);
		}

		/// <summary>Mono's drop-down list of the box (ComboBox.listbox_ctrl, private; null on .NET, whose list takes Enter itself).</summary>
		private static readonly System.Reflection.FieldInfo ListenFeld = typeof(ComboBox).GetField("listbox_ctrl",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.DropDownStyle != ComboBoxStyle.DropDownList && this.Focused && !this.DroppedDown)
				this.OnContentChanged(EventArgs.Empty);
		}
	}
}
