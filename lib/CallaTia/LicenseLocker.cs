using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace CallaTia
{
	/// <summary>
	/// Dienste > Lizenzen lokal sperren: die Lizenzen, die CallaTia meldet, je mit ihrer lokalen Sperre
	/// (Lizenzen.GetLicenseLock); OK schreibt geänderte Sperren (Lizenzen.SetLicenseLock). Ohne Schlüssel ist die
	/// Liste leer.
	/// </summary>
	public class LicenseLocker : ZephirDialog
	{
		private readonly ListView lvLizenzen = new ListView();

		public LicenseLocker()
		{
			Text = Sprachtools.Translate("Lizenzen lokal sperren");
			Width = 480;
			Height = 360;
			lvLizenzen.Dock = DockStyle.Fill;
			lvLizenzen.View = View.Details;
			lvLizenzen.CheckBoxes = true;
			lvLizenzen.Columns.Add(Sprachtools.Translate("Gesperrt / Lizenz"), 300);
			lvLizenzen.Columns.Add(Sprachtools.Translate("Code"), 100);
			Controls.Add(lvLizenzen);
			lvLizenzen.BringToFront();
			OkButton.Click += delegate { Übernehmen(); };
		}

		public ListView LizenzenListView => lvLizenzen;

		/// <summary>Füllt die Liste mit den Lizenzen und ihrer Sperre.</summary>
		public void Init()
		{
			lvLizenzen.Items.Clear();
			IList liste = Lizenzen.GetLicenseList();
			if (liste == null)
				return;
			foreach (IList zeile in liste)
			{
				int code = Convert.ToInt32(zeile[0]);
				ListViewItem item = new ListViewItem(new string[] { "" + zeile[1], code.ToString() });
				item.Tag = code;
				item.Checked = Lizenzen.GetLicenseLock(code);
				lvLizenzen.Items.Add(item);
			}
		}

		private void Übernehmen()
		{
			foreach (ListViewItem item in lvLizenzen.Items)
				if (item.Checked != Lizenzen.GetLicenseLock((int)item.Tag))
					Lizenzen.SetLicenseLock((int)item.Tag, item.Checked);
		}
	}
}
