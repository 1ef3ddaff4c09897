using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace CallaTia
{
	/// <summary>
	/// Dienste > Lizenzen: die Lizenzen, die CallaTia meldet (Code, Bezeichnung, gekauft, belegt), und wer sie
	/// gerade belegt. Ohne Schlüssel sind beide Listen leer; der Dialog ändert nichts.
	/// </summary>
	public class LizenzManagement : Form
	{
		private readonly ListView lvLizenzen = new ListView();
		private readonly ListView lvBenutzer = new ListView();
		private readonly Lizenz lizenz;

		public LizenzManagement(Lizenz Lizenz)
		{
			lizenz = Lizenz;
			Text = Sprachtools.Translate("Lizenzen");
			Width = 640;
			Height = 420;
			Spalten(lvLizenzen, "Code", "Lizenz", "Lizenzen", "Belegt");
			Spalten(lvBenutzer, "Benutzer", "Mandant", "Angemeldet seit");
			lvLizenzen.Dock = DockStyle.Top;
			lvLizenzen.Height = 200;
			lvBenutzer.Dock = DockStyle.Fill;
			Controls.Add(lvBenutzer);
			Controls.Add(lvLizenzen);
			Laden();
		}

		private static void Spalten(ListView lv, params string[] titel)
		{
			lv.View = View.Details;
			lv.FullRowSelect = true;
			foreach (string t in titel)
				lv.Columns.Add(Sprachtools.Translate(t), 140);
		}

		public ListView LizenzenListView => lvLizenzen;

		/// <summary>Liest die Listen neu.</summary>
		public void Laden()
		{
			Füllen(lvLizenzen, Lizenzen.GetLicenseList());
			Füllen(lvBenutzer, Lizenzen.GetUserList(LizenzTyp.Null));
		}

		private static void Füllen(ListView lv, IList zeilen)
		{
			lv.Items.Clear();
			if (zeilen == null)
				return;
			foreach (IList zeile in zeilen)
			{
				ListViewItem item = new ListViewItem("" + zeile[0]);
				for (int i = 1; i < lv.Columns.Count && i < zeile.Count; i++)
					item.SubItems.Add("" + zeile[i]);
				lv.Items.Add(item);
			}
		}
	}
}
