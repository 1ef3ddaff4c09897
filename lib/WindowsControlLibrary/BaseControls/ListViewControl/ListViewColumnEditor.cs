using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// Dialog zur Spaltenauswahl einer Liste: die Spalten in ihrer Anzeigereihenfolge, ein Haken je sichtbarer Spalte,
	/// mit Auf/Ab verschiebbar. Nach OK liefern ColumnOrderArray (Spaltenindizes in Anzeigereihenfolge) und
	/// ColumnVisibilityArray (nach Spaltenindex) die Wahl.
	/// </summary>
	public class ListViewColumnEditor : Form
	{
		private readonly CheckedListBox clbSpalten = new CheckedListBox();
		private readonly Button btAuf = new Button();
		private readonly Button btAb = new Button();
		private readonly Button btOK = new Button();
		private readonly Button btAbbrechen = new Button();
		private readonly int spaltenAnzahl;

		private class Eintrag
		{
			public int Index;
			public string Text;
			public override string ToString() { return Text; }
		}

		public ListViewColumnEditor(ZephirListView Liste, bool Verkaufsliste)
		{
			Text = Sprachtools.Translate(Verkaufsliste ? "Spalten der Verkaufsbelegpositionen" : "Spalten der Einkaufsbelegpositionen");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(330, 360);

			clbSpalten.SetBounds(10, 10, 220, 340);
			clbSpalten.CheckOnClick = true;
			btAuf.SetBounds(240, 10, 80, 25);
			btAuf.Text = Sprachtools.Translate("Auf");
			btAuf.Click += (s, e) => Verschieben(-1);
			btAb.SetBounds(240, 40, 80, 25);
			btAb.Text = Sprachtools.Translate("Ab");
			btAb.Click += (s, e) => Verschieben(1);
			btOK.SetBounds(240, 295, 80, 25);
			btOK.Text = Sprachtools.Translate("OK");
			btOK.DialogResult = DialogResult.OK;
			btAbbrechen.SetBounds(240, 325, 80, 25);
			btAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			btAbbrechen.DialogResult = DialogResult.Cancel;
			AcceptButton = btOK;
			CancelButton = btAbbrechen;
			Controls.AddRange(new Control[] { clbSpalten, btAuf, btAb, btOK, btAbbrechen });

			spaltenAnzahl = Liste.Columns.Count;
			bool[] sichtbar = Liste.GetColumnVisibilities();
			foreach (int index in Liste.GetColumnOrder())
			{
				string text = Liste.Columns[index].Text;
				clbSpalten.Items.Add(new Eintrag { Index = index, Text = string.IsNullOrEmpty(text) ? "(" + (index + 1) + ")" : text }, sichtbar[index]);
			}
		}

		private void Verschieben(int Richtung)
		{
			int i = clbSpalten.SelectedIndex;
			int ziel = i + Richtung;
			if (i < 0 || ziel < 0 || ziel >= clbSpalten.Items.Count)
				return;
			object eintrag = clbSpalten.Items[i];
			bool haken = clbSpalten.GetItemChecked(i);
			clbSpalten.Items.RemoveAt(i);
			clbSpalten.Items.Insert(ziel, eintrag);
			clbSpalten.SetItemChecked(ziel, haken);
			clbSpalten.SelectedIndex = ziel;
		}

		/// <summary>Die Spaltenindizes in der gewählten Anzeigereihenfolge.</summary>
		public int[] ColumnOrderArray
		{
			get
			{
				List<int> reihenfolge = new List<int>();
				foreach (Eintrag e in clbSpalten.Items)
					reihenfolge.Add(e.Index);
				return reihenfolge.ToArray();
			}
		}

		/// <summary>Je Spalte (nach Spaltenindex): ob sie gezeigt wird.</summary>
		public bool[] ColumnVisibilityArray
		{
			get
			{
				bool[] sichtbar = new bool[spaltenAnzahl];
				for (int i = 0; i < clbSpalten.Items.Count; i++)
					sichtbar[((Eintrag)clbSpalten.Items[i]).Index] = clbSpalten.GetItemChecked(i);
				return sichtbar;
			}
		}
	}
}
