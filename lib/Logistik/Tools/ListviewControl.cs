using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Logistik.Tools
{
	/// <summary>
	/// Eine Detail-ListView, in deren Zellen Steuerelemente stehen (z.B. Datums- und Zeitwähler der Reiseetappen):
	/// jedes eingebettete Steuerelement wird beim Zeichnen auf die Grenzen seiner Zelle (Spalte, Zeile) gelegt.
	/// </summary>
	public class ListviewControl : ListView
	{
		private class Eingebettet
		{
			public Control Control;
			public int Spalte;
			public int Zeile;
		}

		private readonly List<Eingebettet> eingebettet = new List<Eingebettet>();

		/// <summary>Legt das Steuerelement in die Zelle (Spalte, Zeile); eine Zelle hält höchstens eines.</summary>
		public void AddEmbeddedControl(Control Control, int Spalte, int Zeile)
		{
			RemoveEmbeddedControl(GetEmbeddedControl(Spalte, Zeile));
			eingebettet.Add(new Eingebettet { Control = Control, Spalte = Spalte, Zeile = Zeile });
			Control.Click += (s, e) => { if (Zeile < Items.Count) Items[Zeile].Selected = true; };
			Controls.Add(Control);
			Anordnen();
		}

		/// <summary>Das Steuerelement der Zelle (Spalte, Zeile) oder null.</summary>
		public Control GetEmbeddedControl(int Spalte, int Zeile)
		{
			Eingebettet e = eingebettet.Find(x => x.Spalte == Spalte && x.Zeile == Zeile);
			return e == null ? null : e.Control;
		}

		public void RemoveEmbeddedControl(Control Control)
		{
			if (Control == null)
				return;
			eingebettet.RemoveAll(x => x.Control == Control);
			Controls.Remove(Control);
		}

		public void RemoveAllControls()
		{
			foreach (Eingebettet e in eingebettet)
				Controls.Remove(e.Control);
			eingebettet.Clear();
		}

		/// <summary>Legt jedes Steuerelement auf seine Zelle; Zellen außerhalb der sichtbaren Zeilen verbergen es.</summary>
		private void Anordnen()
		{
			foreach (Eingebettet e in eingebettet)
			{
				if (e.Zeile >= Items.Count || e.Spalte >= Columns.Count)
				{
					e.Control.Visible = false;
					continue;
				}
				Rectangle zelle = Items[e.Zeile].SubItems[e.Spalte].Bounds;
				if (e.Spalte == 0)
					zelle.Width = Columns[0].Width;
				e.Control.Bounds = zelle;
				e.Control.Visible = zelle.Bottom > 0 && zelle.Top < ClientSize.Height;
			}
		}

		protected override void WndProc(ref Message m)
		{
			const int WM_PAINT = 0x000F;
			if (m.Msg == WM_PAINT && View == View.Details)
				Anordnen();
			base.WndProc(ref m);
		}
	}
}
