using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Wählt, wie eine Stückliste in einen Beleg übernommen wird (<see cref="ExportType"/>, z.B. die Voreinstellung
	/// DefaultStuecklistenImportOptionen der Einrichtung).
	/// </summary>
	public class StücklistenImportTypeControl : ComboBox
	{
		/// <summary>Ein Eintrag der Liste: der Wert mit seinem Anzeigetext.</summary>
		private sealed class Eintrag
		{
			public readonly ExportType Wert;
			private readonly string text;

			public Eintrag(ExportType wert, string text)
			{
				Wert = wert;
				this.text = text;
			}

			public override string ToString()
			{
				return text;
			}
		}

		public StücklistenImportTypeControl()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			Items.Add(new Eintrag(ExportType.Standard, "Stückliste mit Unterpositionen"));
			Items.Add(new Eintrag(ExportType.NurHauptartikel, "Nur Hauptartikel"));
			Items.Add(new Eintrag(ExportType.Langtexte, "Hauptartikel mit Langtexten"));
			Items.Add(new Eintrag(ExportType.Langtexte_Artikelbezeichnungen, "Hauptartikel mit Langtexten und Bezeichnungen"));
			Items.Add(new Eintrag(ExportType.MengenleisteKomplett, "Alle Unterpositionen mit Mengen"));
			Items.Add(new Eintrag(ExportType.NurMarkierte, "Nur markierte Unterpositionen"));
			Items.Add(new Eintrag(ExportType.InPositionHinzufügen, "In die Position einfügen"));
		}

		/// <summary>Der gewählte Wert; ohne Auswahl <see cref="ExportType.None"/>.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ExportType Flags
		{
			get
			{
				Eintrag e = SelectedItem as Eintrag;
				return e == null ? ExportType.None : e.Wert;
			}
			set
			{
				foreach (Eintrag e in Items)
					if (e.Wert == value) {
						SelectedItem = e;
						return;
					}
				SelectedIndex = -1;
			}
		}

		/// <summary>Der gewählte Wert als Zahl, wie er in der Datenbank steht.</summary>
		[DefaultValue(0)]
		public int SelectedID
		{
			get { return (int)Flags; }
			set { Flags = (ExportType)value; }
		}
	}
}
