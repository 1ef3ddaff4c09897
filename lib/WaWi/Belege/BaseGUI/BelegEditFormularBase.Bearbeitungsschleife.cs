using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Bearbeiten der ausgewählten Position (Doppelklick, Kontextmenü, Knopf): der Dialog ihrer Art, wie ihn
	/// die Teildateien für neue Positionen öffnen, jetzt mit "vor"/"zurück" (ältere Kopie: Bearbeiten).
	/// </summary>
	public partial class BelegEditFormularBase
	{
		/// <summary>
		/// Öffnet die ausgewählte Position im Dialog ihrer Art; schließt er mit "vor" (No) oder "zurück"
		/// (Yes), sind die Eingaben übernommen und die nächste bzw. vorige Position folgt, bis er mit OK oder
		/// Abbrechen schließt. Die Pfeile sind an der ersten und letzten Position gesperrt.
		/// </summary>
		private void Bearbeitungsschleife()
		{
			// nur mit dem Recht, das der Knopf Bearbeiten der Positionen fragt (PermSet.Edit)
			if (lvPositionen.SelectedIndices.Count == 0 || !PermSet.Edit)
				return;
			if (!GeschäftspartnerTest()) return;
			if (!WerteÜbernehmen()) return;

			SaveLVPosition();
			int index = lvPositionen.SelectedIndices[0];
			while (true)
			{
				int anzahl = lvPositionen.Items.Count;
				IPosition pos = lvPositionen.Items[index].Tag as IPosition;
				if (pos == null)
					break;

				if (anzahl == 1)
					buttonzustand = VorundZurückzuStände.GeschütztBeides;
				else if (index == 0)
					buttonzustand = VorundZurückzuStände.GeschütztZurück;
				else if (index == anzahl - 1)
					buttonzustand = VorundZurückzuStände.GeschütztVor;
				else
					buttonzustand = VorundZurückzuStände.NichtsGeschützt;

				DialogResult dr = PositionBearbeiten(pos);
				if (dr == DialogResult.No && index < anzahl - 1)
					index++;
				else if (dr == DialogResult.Yes && index > 0)
					index--;
				else
					break;

				lvPositionen.SelectedIndices.Clear();
				lvPositionen.Items[index].Selected = true;
			}

			lvPositionen.FillListview(beleg, false);
			lvPositionen.EnsureVisible2(aktLVPosition);
		}

		/// <summary>
		/// Der Dialog zur Art der Position; übernommene Eingaben (OK, vor, zurück) werden gespeichert, die
		/// Folgepositionen angepasst und die Summen neu gerechnet, außer im abgeschlossenen Beleg.
		/// </summary>
		private DialogResult PositionBearbeiten(IPosition pos)
		{
			DialogResult dr;
			IArtikelPosition a = pos as IArtikelPosition;
			if (a == null)
			{
				ITextPosition tp = pos as ITextPosition;
				if (tp == null)
					return DialogResult.Cancel;
				using (PositionsTextDialog dlg = new PositionsTextDialog(tp, false, SprachIDHolen(), tp.TextBausteinID, true, buttonzustand))
					dr = dlg.ShowDialog(this);
			}
			else
			{
				switch (a.PositionsTyp)
				{
					case PositionsTyp.Beistellung:
					case PositionsTyp.Libeistellung:
					case PositionsTyp.Kundenbeistellung:
					case PositionsTyp.Lieferantenbeistellung:
						using (BeistellDialog dlg = new BeistellDialog(a, false, buttonzustand, IstVerkaufsbelegeAufrufer, false, belegController, token))
							dr = dlg.ShowDialog(this);
						break;
					case PositionsTyp.Stückliste:
						using (StücklistenAuswahlDialog dlg = new StücklistenAuswahlDialog(a, false, buttonzustand, IstVerkaufsbelegeAufrufer))
							dr = dlg.ShowDialog(this);
						break;
					case PositionsTyp.Lieferantenartikel:
						using (LieferantenartikelAuswahlDialog dlg = new LieferantenartikelAuswahlDialog(a, false, buttonzustand, IstVerkaufsbelegeAufrufer, decimal.One, cbKonsignation.Checked, enableGAEB))
							dr = dlg.ShowDialog(this);
						break;
					default:
						using (ArtikelAuswahlDialog dlg = new ArtikelAuswahlDialog(a, false, buttonzustand, IstVerkaufsbelegeAufrufer, beleg.Kurs, cbKonsignation.Checked, enableGAEB))
						{
							dlg.NettoGesamtwert = tbNettoGesamtwert.Value;
							dlg.BruttoGesamtwert = tbBruttoGesamtwert.Value;
							dr = dlg.ShowDialog(this);
						}
						break;
				}
			}

			if ((dr == DialogResult.OK || dr == DialogResult.Yes || dr == DialogResult.No) && !beleg.Abgeschlossen)
			{
				pos.Save();
				if (a != null)
					PositionsToolkit.FolgeartikelPositionenZuPositionEinfügen(null, a, true);
				beleg.SetModified();
				PositionWurdeGeändert();
				SteuerschlüsselMaskenladen();
				FireEvents(pos);
			}
			return dr;
		}
	}
}
