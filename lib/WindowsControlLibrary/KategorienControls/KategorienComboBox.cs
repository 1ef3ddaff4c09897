using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.KategorienControls
{
	/// <summary>Eine Auswahlliste der Kategorienbäume (<see cref="KategorienTyp"/>).</summary>
	public class KategorienComboBox : ComboBox
	{
		public KategorienComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>Füllt die Liste mit allen Kategorienbäumen.</summary>
		public void Fill()
		{
			BeginUpdate();
			Items.Clear();
			foreach (KategorienTyp typ in KategorienTyp.GetValues())
				if (typ.ID != 0)
					Items.Add(typ);
			EndUpdate();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KategorienTyp SelectedKategorienTyp
		{
			get { return SelectedItem as KategorienTyp; }
			set { SelectedItem = value; }
		}

		/// <summary>Die ID des gewählten Baums; 0 wählt keinen.</summary>
		[DefaultValue(0)]
		public int SelectedID
		{
			get { return SelectedKategorienTyp == null ? 0 : SelectedKategorienTyp.ID; }
			set
			{
				foreach (KategorienTyp typ in Items)
					if (typ.ID == value) {
						SelectedItem = typ;
						return;
					}
				SelectedIndex = -1;
			}
		}
	}
}
