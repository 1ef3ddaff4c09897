using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Die Rechte eines Benutzers oder einer Gruppe an den Rollen "00".."FF" (ein Byte je Rolle wie in
	/// blobRollenRechte): eine Zeile je Rolle, die Rechte der gewählten Rolle in Kästchen darunter.
	/// </summary>
	public class RollenRechteListe : UserControl
	{
		private static readonly RoleAccess[] rechteArten = { RoleAccess.List, RoleAccess.Read, RoleAccess.Write, RoleAccess.NEW, RoleAccess.Delete, RoleAccess.Execute };
		private static readonly string[] rechteNamen = { "Liste", "Lesen", "Schreiben", "Neu", "Löschen", "Ausführen" };
		private readonly ListView lvRollen = new ListView();
		private readonly CheckBox[] cbRechte = new CheckBox[rechteArten.Length];
		private byte[] rechte = new byte[0x100];
		private bool füllen;

		public event EventHandler Geändert;

		public RollenRechteListe()
		{
			lvRollen.View = View.Details;
			lvRollen.FullRowSelect = true;
			lvRollen.MultiSelect = false;
			lvRollen.HideSelection = false;
			lvRollen.Dock = DockStyle.Fill;
			lvRollen.Columns.Add(Sprachtools.Translate("Rolle"), 50);
			lvRollen.Columns.Add(Sprachtools.Translate("Bereich"), 220);
			lvRollen.Columns.Add(Sprachtools.Translate("Rechte"), 60);
			Panel pnRechte = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			for (int i = 0; i < rechteArten.Length; i++)
			{
				RoleAccess art = rechteArten[i];
				cbRechte[i] = new CheckBox { Text = Sprachtools.Translate(rechteNamen[i]), Left = i * 85, Width = 85 };
				cbRechte[i].CheckedChanged += delegate(object s, EventArgs e) { RechtGeändert(art, ((CheckBox)s).Checked); };
				pnRechte.Controls.Add(cbRechte[i]);
			}
			Dictionary<string, string> namen = new Dictionary<string, string>();
			foreach (FieldInfo f in typeof(Rolle).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				Rolle r = f.GetValue(null) as Rolle;
				if (r != null && r.Code != "")
					namen[r.Code] = r.Name;
			}
			for (int i = 0; i < 0x100; i++)
			{
				string code = i.ToString("X2", CultureInfo.InvariantCulture);
				string name;
				lvRollen.Items.Add(new ListViewItem(new string[] { code, namen.TryGetValue(code, out name) ? name : "", "" }));
			}
			lvRollen.SelectedIndexChanged += delegate { KästchenFüllen(); };
			Controls.Add(lvRollen);
			Controls.Add(pnRechte);
		}

		/// <summary>Die Rechte, ein Byte je Rolle (Index = Code der Rolle).</summary>
		public byte[] Rechte
		{
			get { return (byte[])rechte.Clone(); }
			set
			{
				rechte = new byte[0x100];
				if (value != null)
					Array.Copy(value, rechte, Math.Min(value.Length, rechte.Length));
				for (int i = 0; i < 0x100; i++)
					lvRollen.Items[i].SubItems[2].Text = Roles.Format_Granted(rechte[i]);
				KästchenFüllen();
			}
		}

		private void KästchenFüllen()
		{
			füllen = true;
			int rolle = lvRollen.SelectedIndices.Count == 1 ? lvRollen.SelectedIndices[0] : -1;
			for (int i = 0; i < rechteArten.Length; i++)
			{
				cbRechte[i].Enabled = rolle >= 0;
				cbRechte[i].Checked = rolle >= 0 && (rechte[rolle] & (int)rechteArten[i]) != 0;
			}
			füllen = false;
		}

		/// <summary>Setzt oder nimmt das Recht Art an der Rolle Code.</summary>
		public void SetRecht(string Code, RoleAccess Art, bool Gewährt)
		{
			int rolle = int.Parse(Code, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
			rechte[rolle] = (byte)(Gewährt ? rechte[rolle] | (int)Art : rechte[rolle] & ~(int)Art);
			lvRollen.Items[rolle].SubItems[2].Text = Roles.Format_Granted(rechte[rolle]);
			Geändert?.Invoke(this, EventArgs.Empty);
		}

		private void RechtGeändert(RoleAccess Art, bool Gewährt)
		{
			if (!füllen && lvRollen.SelectedIndices.Count == 1)
				SetRecht(lvRollen.SelectedItems[0].Text, Art, Gewährt);
		}
	}
}
