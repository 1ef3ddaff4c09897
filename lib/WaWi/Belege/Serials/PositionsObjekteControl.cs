using System.Windows.Forms;
using WaWi.Artikel.Serials;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Serials
{
	/// <summary>
	/// Die Lagerobjekte (Serien/Chargen) einer Belegposition als Liste: eine Zeile je Objekt, das Objekt im Tag.
	/// Der Positionsdialog summiert daraus die Mengen und gibt im Einkauf den geänderten EK-Preis weiter.
	/// </summary>
	public class PositionsObjekteControl : UserControl, IProtectableControl
	{
		public ListView lvObjekte;
		private bool isProtected;

		public PositionsObjekteControl()
		{
			lvObjekte = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			lvObjekte.Columns.Add(Sprachtools.Translate("Serie"), 150);
			lvObjekte.Columns.Add(Sprachtools.Translate("Charge"), 150);
			lvObjekte.Columns.Add(Sprachtools.Translate("Menge"), 80, HorizontalAlignment.Right);
			lvObjekte.Columns.Add(Sprachtools.Translate("EK-Preis"), 80, HorizontalAlignment.Right);
			Controls.Add(lvObjekte);
		}

		/// <summary>Objekte einer Einkaufsposition (ihr EK-Preis folgt dem der Position).</summary>
		public bool IstEinkauf { get; set; }

		/// <summary>Objekte einer Beistellposition.</summary>
		public bool IstBeistellung { get; set; }

		public bool Protected
		{
			get { return isProtected; }
			set { isProtected = value; lvObjekte.Enabled = !value; }
		}

		/// <summary>Zeigt die Objekte der Position (vorherige Zeilen werden entfernt).</summary>
		public void Laden(IArtikelPosition pos)
		{
			Empty();
			if (pos.EinzelObjekte == null)
				return;
			foreach (object o in pos.EinzelObjekte)
			{
				ILagerObjekt lo = o as ILagerObjekt;
				if (lo != null)
					lvObjekte.Items.Add(Zeile(lo));
			}
		}

		public void Empty()
		{
			lvObjekte.Items.Clear();
		}

		/// <summary>Setzt den EK-Preis aller Objekte der Liste.</summary>
		public void SetEKP(decimal ekp)
		{
			foreach (ListViewItem lvi in lvObjekte.Items)
			{
				ILagerObjekt lo = (ILagerObjekt)lvi.Tag;
				lo.EKP = ekp;
				lvi.SubItems[3].Text = ekp.ToString();
			}
		}

		/// <summary>
		/// Markiert die Objekte, deren Serie oder Charge in der Zwischenablage steht (ein Wert je Zeile,
		/// Tabulator oder Komma trennen weitere Werte einer Zeile).
		/// </summary>
		public void InsertFromClipboard()
		{
			if (isProtected || !Clipboard.ContainsText())
				return;
			string[] werte = Clipboard.GetText().Replace('\r', '\n').Replace('\t', '\n').Replace(',', '\n').Split('\n');
			foreach (ListViewItem lvi in lvObjekte.Items)
				foreach (string wert in werte)
					if (wert.Trim().Length > 0 && (lvi.SubItems[0].Text == wert.Trim() || lvi.SubItems[1].Text == wert.Trim()))
						lvi.Selected = true;
		}

		private static ListViewItem Zeile(ILagerObjekt lo)
		{
			ListViewItem lvi = new ListViewItem(lo.Serial ?? "");
			lvi.SubItems.Add(lo.Charge ?? "");
			lvi.SubItems.Add(lo.Menge.ToString());
			lvi.SubItems.Add(lo.EKP.ToString());
			lvi.Tag = lo;
			return lvi;
		}
	}
}
