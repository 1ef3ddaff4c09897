using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A label that shows one value of an EnumWrapper type (Itemssetzen gives the type, ItemSelektieren the
	/// value by ID). Clicked while not Protected it offers the type's values in a menu; the choice becomes
	/// SelektiertesItem and is reported through AuswahlGeändert and ContentChanged.
	/// </summary>
	public class ZephirListBoxLabel : Label, IProtectableControl, IContentchangeableControl
	{
		private readonly List<EnumWrapper> items = new List<EnumWrapper>();
		private EnumWrapper selektiert = null;
		private bool isProtected = false;
		private bool rechtsbündig = false;

		public event EventHandler AuswahlGeändert;
		public event EventHandler ContentChanged;

		public ZephirListBoxLabel()
		{
			this.AutoSize = false;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.TextAlign = ContentAlignment.MiddleLeft;
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set
			{
				this.isProtected = value;
				this.Cursor = value ? Cursors.Default : Cursors.Hand;
			}
		}

		[DefaultValue(false)]
		public bool Rechtsbündig
		{
			get { return this.rechtsbündig; }
			set
			{
				this.rechtsbündig = value;
				this.TextAlign = value ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
			}
		}

		/// <summary>
		/// The value shown (null: none).
		/// </summary>
		[Browsable(false)]
		public EnumWrapper SelektiertesItem
		{
			get { return this.selektiert; }
			set { this.Setzen(value, false); }
		}

		/// <summary>
		/// Offers the values of an EnumWrapper type.
		/// </summary>
		public void Itemssetzen(Type Typ)
		{
			this.items.Clear();
			foreach (EnumWrapper w in EnumWrapper.GetValues(Typ))
				this.items.Add(w);
			if (!ReferenceEquals(this.selektiert, null) && !this.items.Contains(this.selektiert))
				this.Setzen(null, false);
		}

		/// <summary>
		/// Shows the value with the given ID (none when the type has no such value).
		/// </summary>
		public void ItemSelektieren(int ID)
		{
			EnumWrapper gefunden = null;
			foreach (EnumWrapper w in this.items)
				if (w.ID == ID)
					gefunden = w;
			this.Setzen(gefunden, false);
		}

		private void Setzen(EnumWrapper Wert, bool DurchBenutzer)
		{
			bool anders = !Equals(this.selektiert, Wert);
			this.selektiert = Wert;
			this.Text = ReferenceEquals(Wert, null) ? "" : Wert.ToString();
			if (!anders)
				return;
			if (this.AuswahlGeändert != null)
				this.AuswahlGeändert(this, EventArgs.Empty);
			if (DurchBenutzer && this.ContentChanged != null)
				this.ContentChanged(this, EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (this.isProtected || this.items.Count == 0)
				return;
			ContextMenuStrip menü = new ContextMenuStrip();
			foreach (EnumWrapper w in this.items)
			{
				EnumWrapper wert = w;
				ToolStripMenuItem mi = new ToolStripMenuItem(w.ToString(), null, delegate { this.Setzen(wert, true); });
				mi.Checked = Equals(w, this.selektiert);
				menü.Items.Add(mi);
			}
			menü.Closed += delegate { this.BeginInvoke(new MethodInvoker(menü.Dispose)); };
			menü.Show(this, new Point(0, this.Height));
		}
	}
}
