using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Eine Liste von Druckmerkmalen zum Ankreuzen (z.B. <see cref="ArtikelDruckAnsicht"/> einer Position oder
	/// <see cref="BelegDruckeinstellungen"/> eines Belegs); <see cref="Flags"/> ist die Summe der angekreuzten Bits.
	/// </summary>
	public class DruckParameterControl : CheckedListBox
	{
		private readonly List<int> bits = new List<int>();
		private bool geschützt;
		private int nichtAngezeigt;

		public DruckParameterControl()
		{
			CheckOnClick = true;
		}

		/// <summary>Schreibgeschützt: die Häkchen können nicht geändert werden.</summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set { geschützt = value; }
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			if (geschützt)
				ice.NewValue = ice.CurrentValue;
			base.OnItemCheck(ice);
		}

		/// <summary>
		/// Die angekreuzten Merkmale als Bits. Bits, für die die Liste keinen Eintrag hat, bleiben beim Setzen
		/// erhalten und kommen beim Lesen unverändert zurück.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Flags
		{
			get
			{
				int wert = nichtAngezeigt;
				for (int i = 0; i < bits.Count; i++)
					if (GetItemChecked(i))
						wert |= bits[i];
				return wert;
			}
			set
			{
				int angezeigt = 0;
				for (int i = 0; i < bits.Count; i++) {
					angezeigt |= bits[i];
					SetItemChecked(i, (value & bits[i]) != 0);
				}
				nichtAngezeigt = value & ~angezeigt;
			}
		}

		private void Füllen(IEnumerable<KeyValuePair<object, int>> einträge)
		{
			int alt = Flags;
			BeginUpdate();
			Items.Clear();
			bits.Clear();
			foreach (KeyValuePair<object, int> e in einträge) {
				Items.Add(e.Key);
				bits.Add(e.Value);
			}
			EndUpdate();
			nichtAngezeigt = 0;
			Flags = alt;
		}

		private static IEnumerable<KeyValuePair<object, int>> Werte(Type flagsTyp, params int[] ausgenommen)
		{
			foreach (object wert in Enum.GetValues(flagsTyp)) {
				int bit = Convert.ToInt32(wert);
				if (bit == 0 || (bit & (bit - 1)) != 0 || Array.IndexOf(ausgenommen, bit) >= 0)
					continue;
				yield return new KeyValuePair<object, int>(wert, bit);
			}
		}

		/// <summary>Die Druckmerkmale einer Artikelposition; Fälligkeitsdaten nur bei Belegen mit Terminen (nicht bei Rechnungen).</summary>
		public void FillArtikelDruckAnsicht(BelegTyp belegTyp)
		{
			List<int> aus = new List<int>();
			if (BelegTypen.IsRechnungsbeleg(belegTyp) || BelegTypen.IsGutschriftbeleg(belegTyp)) {
				aus.Add((int)ArtikelDruckAnsicht.Fälligkeitsdatum);
				aus.Add((int)ArtikelDruckAnsicht.Fälligkeitsdatum2);
			}
			Füllen(Werte(typeof(ArtikelDruckAnsicht), aus.ToArray()));
		}

		/// <summary>Die Druckmerkmale einer Textposition.</summary>
		public void FillTextDruckAnsicht()
		{
			List<KeyValuePair<object, int>> l = new List<KeyValuePair<object, int>>();
			foreach (ArtikelDruckAnsicht a in new ArtikelDruckAnsicht[] { ArtikelDruckAnsicht.DruckUnterdrücken, ArtikelDruckAnsicht.Zusammenhalten, ArtikelDruckAnsicht.Bild })
				l.Add(new KeyValuePair<object, int>(a, (int)a));
			Füllen(l);
		}

		/// <summary>Die Druckeinstellungen des Belegkopfs.</summary>
		public void FillBelegKopfDruckAnsicht(BelegTyp belegTyp)
		{
			FillBelegKopfDruckAnsicht(belegTyp, TypSchlüssel.Standard);
		}

		/// <summary>Die Druckeinstellungen des Belegkopfs; die Lagerangaben nur bei Lieferbelegen, Lieferantennummer nur im Einkauf.</summary>
		public void FillBelegKopfDruckAnsicht(BelegTyp belegTyp, TypSchlüssel typSchlüssel)
		{
			List<int> aus = new List<int>();
			aus.Add((int)BelegDruckeinstellungen.NichtsÄndern);
			if (!BelegTypen.IsEinkaufbeleg(belegTyp))
				aus.Add((int)BelegDruckeinstellungen.Lieferantennummer);
			if (!BelegTypen.IsLieferschein(belegTyp) && !BelegTypen.IsLagerbeleg(belegTyp))
				aus.Add((int)BelegDruckeinstellungen.LagerDrucken);
			Füllen(Werte(typeof(BelegDruckeinstellungen), aus.ToArray()));
		}

		/// <summary>Die Teilsummen 1 bis 8, zu denen eine Position gehören kann.</summary>
		public void FillTeilsummen()
		{
			List<KeyValuePair<object, int>> l = new List<KeyValuePair<object, int>>();
			for (int i = 0; i < 8; i++)
				l.Add(new KeyValuePair<object, int>("Teilsumme " + (i + 1), 1 << i));
			Füllen(l);
		}
	}
}
