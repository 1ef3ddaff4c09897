using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Kommissionierlisten;
using WaWi.Belege.Konsignation;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Serials
{
	/// <summary>
	/// Die Lagerobjekte (Serien/Chargen) einer Belegposition als Liste: eine Zeile je Objekt, das Objekt im Tag.
	/// Der Positionsdialog summiert daraus die Mengen und gibt im Einkauf den geänderten EK-Preis weiter; der
	/// Objektüberführungsdialog wählt darin die zu überführenden Objekte und zeigt darunter die Überführungsmenge.
	/// Neue Objekte legt das Control nicht an (die Neu-Zeile der Liste ist aus).
	/// </summary>
	public class PositionsObjekteControl : UserControl, IProtectableControl
	{
		public ObjekteListView lvObjekte;
		public Label laÜberführungsmenge;
		private bool isProtected;
		private WaWi.Artikel.Artikelstamm.Artikel artikel;

		public PositionsObjekteControl()
		{
			lvObjekte = new ObjekteListView { Dock = DockStyle.Fill, AllowNew = false };
			laÜberführungsmenge = new Label { Dock = DockStyle.Bottom, Height = 20 };
			Controls.Add(lvObjekte);
			Controls.Add(laÜberführungsmenge);
			lvObjekte.PositionsObjekteControl = this;
		}

		public ObjekteListView ObjekteListView
		{
			get { return lvObjekte; }
		}

		/// <summary>Die in diesem Control neu angelegten Objekte; null, da es keine anlegt.</summary>
		public List<IPositionsEinzelObjekt> NeueEinzelObjekte { get; private set; }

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
			artikel = pos.Artikel;
			lvObjekte.SpaltenEinUndAusblenden(pos);
			if (pos.EinzelObjekte == null)
				return;
			foreach (object o in pos.EinzelObjekte)
			{
				ILagerObjekt lo = o as ILagerObjekt;
				if (lo != null)
					lvObjekte.InsertItem(lo, artikel);
			}
		}

		/// <summary>Zeigt die Objekte der Artikelposition einer Konsignationslistenposition.</summary>
		public void Laden(KonsignationslistenPosition Pos)
		{
			Empty();
			artikel = Pos.Artikelposition.Artikel;
			lvObjekte.SpaltenEinUndAusblenden(Pos.Artikelposition);
			if (Pos.Artikelposition.EinzelObjekte != null)
				foreach (object o in Pos.Artikelposition.EinzelObjekte)
					if (o is ILagerObjekt)
						lvObjekte.InsertItemOptimiert((ILagerObjekt)o, Pos, artikel);
			lvObjekte.Items.ShowAddedListViewItems();
		}

		/// <summary>Zeigt die Objekte der Artikelposition einer Kommissionierlistenposition.</summary>
		public void Laden(KommissionierlistenPosition Pos)
		{
			Empty();
			artikel = Pos.Artikelposition.Artikel;
			lvObjekte.SpaltenEinUndAusblenden(Pos.Artikelposition);
			if (Pos.Artikelposition.EinzelObjekte != null)
				foreach (object o in Pos.Artikelposition.EinzelObjekte)
					if (o is ILagerObjekt)
						lvObjekte.InsertItemOptimiert((ILagerObjekt)o, Pos, artikel);
			lvObjekte.Items.ShowAddedListViewItems();
		}

		/// <summary>Zeigt die Lagerobjekte (Menge nicht 0) des Artikels auf dem Lagerplatz.</summary>
		public void Laden(WaWi.Artikel.Artikelstamm.Artikel Artikel, LagerPlatz Lagerplatz)
		{
			Empty();
			artikel = Artikel;
			lvObjekte.SpaltenEinUndAusblenden(Artikel);
			List<int> ids = new List<int>();
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT LagerObjektID FROM lagereinzelobjekte WHERE VariantenID=? AND LagerplatzID=? AND xNullMengeFlag=0 ORDER BY LagerObjektID",
				new Parameter("VariantenID", Artikel.VariantenID), new Parameter("LagerplatzID", Lagerplatz.ID)))
			{
				while (reader.Read())
					ids.Add(Convert.ToInt32(reader.GetValue(0)));
			}
			foreach (int id in ids)
				lvObjekte.InsertItem(new LagerEinzelobjekt(id), artikel);
		}

		public void Empty()
		{
			lvObjekte.Empty();
		}

		/// <summary>Setzt den EK-Preis aller Objekte der Liste.</summary>
		public void SetEKP(decimal ekp)
		{
			foreach (ListViewItem lvi in lvObjekte.Items)
			{
				ILagerObjekt lo = (ILagerObjekt)lvi.Tag;
				if (lo == null)
					continue;
				lo.EKP = ekp;
				lvObjekte.UpdateListViewItem(lvi, lo, artikel);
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
					if (wert.Trim().Length > 0 && lvi.Tag is ILagerObjekt && (((ILagerObjekt)lvi.Tag).Serial == wert.Trim() || ((ILagerObjekt)lvi.Tag).Charge == wert.Trim()))
						lvi.Selected = true;
		}
	}
}
