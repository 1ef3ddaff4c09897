/*
 * Builds the stock overview rows of this control in two steps. CreateLagerÜbersicht walks every
 * position of a technology and writes a remaining required quantity and a withdrawn quantity onto
 * each assembly and material entry, then appends the entry to the shared materialien list.
 * ShowLagerÜbersicht then drains materialien and baugruppen, merging entries of the same variant
 * or technology number into one tree row each. For entries with stock management it fills in
 * stock, reserved, committed and ordered figures plus a FIFO availability percentage, coloured red
 * or green. Both lists are empty once the display has run, so Create must be called again before
 * the next Show.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using LagerModul;
using PPS.Planung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien
{
	public partial class MengenAuswertControl : ZephirUserControl, IProtectableControl, IEmptyableControl
	{
		/// <summary>
		/// Appends to materialien without clearing it, so calling it for several technologies
		/// gathers all of their entries for one later ShowLagerÜbersicht call. It reads
		/// aktFertigungsauftrag, which must already be set for the withdrawn amounts to refer to
		/// the right production order.
		/// </summary>
		private void CreateLagerÜbersicht(WertEinheit mengeParent, Technologie technologieParent)
		{
			WertEinheit mEntnahme;

			// Assembly entries and material entries get the same treatment. Within each position,
			// assemblies are handled before materials, so they are appended in that order.
			foreach (TechnologiePosition pos in technologieParent.Positioncollection)
			{
				foreach (BaugruppenPosition bp in pos.BaugruppenCollection)
				{
					// The required quantity combines the variable share for this position at the
					// parent quantity (mengeParent.Wert) with the fixed share. It is stored on the
					// entry itself, so ShowLagerÜbersicht reads it later from the object rather
					// than recomputing it.
					bp.MengeKummuliert = MengenAuswertControl.AddMengen(bp.GetMengeVar(pos, mengeParent.Wert), bp.MengeFix, bp.Bezeichnung);
					// Starts the withdrawn value at zero in the unit of the required quantity, so
					// the entry still has a withdrawn value when nothing was withdrawn or the
					// withdrawal is rejected below.
					bp.EntnommenKummuliert = new WertEinheit(0.0M, bp.MengeKummuliert.AktEinheit);
					mEntnahme = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, bp);
					// The withdrawal counts only when ValidWertEinheiten accepts the pair.
					// Otherwise the required quantity stays as computed and the withdrawn value
					// stays zero.
					if (MengenAuswertControl.ValidWertEinheiten(mEntnahme, bp.MengeKummuliert))
					{
						bp.EntnommenKummuliert = mEntnahme;
						bp.MengeKummuliert -= mEntnahme;
					}
					// A withdrawal above the requirement would leave a negative remainder. For
					// example, 5 required minus 7 withdrawn gives -2, which is clamped to 0 while
					// EntnommenKummuliert keeps 7.
					if (bp.MengeKummuliert.Wert < 0)
						bp.MengeKummuliert.Wert = 0.0M;
					this.materialien.Add((object)bp);
				}
				foreach (MaterialPosition mp in pos.MaterialCollection)
				{
					// Material entries use PrintBezeichnung as the label passed to AddMengen,
					// where assemblies use Bezeichnung. Otherwise the steps match the assembly
					// loop above.
					mp.MengeKummuliert = MengenAuswertControl.AddMengen(mp.GetMengeVar(pos, mengeParent.Wert), mp.MengeFix, mp.PrintBezeichnung);
					mp.EntnommenKummuliert = new WertEinheit(0.0m, mp.MengeKummuliert.AktEinheit);
					mEntnahme = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, mp);
					if (MengenAuswertControl.ValidWertEinheiten(mEntnahme, mp.MengeKummuliert))
					{
						mp.EntnommenKummuliert = mEntnahme;
						mp.MengeKummuliert -= mEntnahme;
					}
					if (mp.MengeKummuliert.Wert < 0)
						mp.MengeKummuliert.Wert = 0.0M;
					this.materialien.Add((object)mp);
				}
			}
		}

		/// <summary>
		/// Consumes materialien and baugruppen as work queues: each pass takes the head, removes it
		/// and removes every later entry that merges with it. Each list therefore ends empty and
		/// every entry appears in exactly one row. lbArt is created fresh on each call and handed
		/// to every GetLagerInfo call in this method.
		/// </summary>
		private void ShowLagerÜbersicht(TreeListViewItem tlviParent)
		{
			WertEinheit mengeKummuliert = null;
			WertEinheit entnommenKummuliert = null;
			Hashtable lbArt = new Hashtable();

			// One row per pass. The list shrinks by at least one entry per pass, so the loop ends.
			while (this.materialien.Count > 0)
			{
				MatZuordnungBase mb = this.materialien[0] as MatZuordnungBase;
				this.materialien.RemoveAt(0);
				mengeKummuliert = mb.MengeKummuliert;
				entnommenKummuliert = mb.EntnommenKummuliert;

				for (int i = 0; i < this.materialien.Count; i++)
				{
					MatZuordnungBase mb1 = this.materialien[i] as MatZuordnungBase;

					// Only variant IDs greater than 1 are merged; entries with variant ID 0 or 1
					// always get their own row. For example, two entries with variant 4 and
					// remaining 3 and 2 become one row showing 5.
					if (mb1.VariantenID > 1 && mb1.VariantenID == mb.VariantenID)
					{
						// Decrementing i after RemoveAt keeps the scan from skipping the entry
						// that slides into position i.
						this.materialien.RemoveAt(i);
						i--;
						mengeKummuliert += mb1.MengeKummuliert;
						entnommenKummuliert += mb1.EntnommenKummuliert;
					}
				}

				// One empty text per column, so every SubItems index used below exists.
				TreeListViewItem li = new TreeListViewItem(new String[tlvLager.Columns.Count]);
				// The row's Tag is the first entry of the merged group; the others only contribute
				// their quantities.
				li.Tag = mb;

				if (mb is MaterialPosition)
				{
					MaterialPosition mp = mb as MaterialPosition;

					String artikelBez = "";
					// Any exception while reading the article description is swallowed and leaves
					// the second label empty.
					try
					{
						if (mp.Artikel != null)
							artikelBez = mp.Artikel.Beschreibung;
					}
					catch { }
					
					li.SubItems[chLagerBez.Index].Text = mp.PrintBezeichnung;
					li.SubItems[chLagerBez2.Index].Text = artikelBez;
					li.SubItems[chLagerNummer.Index].Text = mp.PrintNummer;
					li.SubItems[chLagerTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
					li.SubItems[chLagerBenötigt.Index].Text = Fenvito.Format.NKSMinAnzeigeWE(mengeKummuliert);
					// When no withdrawn value is set, the column shows zero in the unit of the
					// required quantity instead of staying blank.
					li.SubItems[chLagerEntnommen.Index].Text = entnommenKummuliert != null ? Fenvito.Format.NKSMinAnzeigeWE(entnommenKummuliert) : Fenvito.Format.NKSMinAnzeigeWE(new WertEinheit(0.0m, mengeKummuliert.AktEinheit));
					WertEinheit wbz = mp.Artikel.VorlaufBestellung;
					// The delivery lead time uses the PPS decimal-places setting from the
					// installation settings for its number format.
					if (wbz != null)
						li.SubItems[chLagerWBZ.Index].Text = wbz.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
					DateTime lieferdatum = mp.Artikel.GetNächstenBestätigtenLiefertermin();
					// The default DateTime marks that no confirmed delivery date exists, and the
					// column then stays blank.
					if (lieferdatum != default(DateTime))
					{
						li.SubItems[chLagerLieferdatum.Index].Text = lieferdatum.ToShortDateString();
					}
					if (mp.Artikel.BasisArtikel != null)
					{
						li.SubItems[chLagerZeichnNr.Index].Text = mp.Artikel.BasisArtikel.Zeichnungsnummer;
					}

					// Stock columns are only filled for stock-managed base articles that are not
					// direct articles. Every other material row gets dashes in the else branch.
					if (mp.Artikel.BasisArtikel != null && mp.Artikel.BasisArtikel.Bestandführung && !mp.IsDirektArtikel)
					{
						LagerBereich lgrB = mp.GetLagerBereich();
						// For customer-supplied material, the stock query is scoped to the current
						// production order's ID, or 0 when there is none. Such an entry reuses the
						// same result for the total column rather than querying all stores.
						LagerInfoMAC lginfoWE = GetLagerInfo(mp.Artikel.ID, lgrB.Lager, lbArt, mp.IsKundenbeistellung,
							aktFertigungsauftrag == null ? 0 : aktFertigungsauftrag.ID);
						LagerInfoMAC lginfoGesamt = mp.IsKundenbeistellung ? lginfoWE : GetLagerInfo(mp.Artikel.ID, null, lbArt, false, 0);

						// Stock figures come back in the sales unit and are converted to the PPS
						// unit for display, followed by the PPS unit name.
						decimal bestand = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Bestand);
						li.SubItems[chLagerStandard.Index].Text =
							Fenvito.Format.NKSMinAnzeige(bestand) + " " +
							mp.Artikel.BasisArtikel.PPSEinheit.ToString();

						decimal bestandGesamt = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lginfoGesamt.Bestand);
						li.SubItems[chLagerGesamt.Index].Text =
							Fenvito.Format.NKSMinAnzeige(bestandGesamt) + " " +
							mp.Artikel.BasisArtikel.PPSEinheit.ToString();
						decimal reserviert = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Reserviert);
						li.SubItems[chLagerReserviert.Index].Text =
							Fenvito.Format.NKSMinAnzeige(reserviert) + " " +
							mp.Artikel.BasisArtikel.PPSEinheit.ToString();
						decimal verfügt = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Verfügt);
						li.SubItems[chLagerVerfügt.Index].Text =
							Fenvito.Format.NKSMinAnzeige(verfügt) + " " +
							mp.Artikel.BasisArtikel.PPSEinheit.ToString();
						decimal bestellt = mp.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Bestellt);
						li.SubItems[chLagerBestellt.Index].Text =
							Fenvito.Format.NKSMinAnzeige(bestellt) + " " +
							mp.Artikel.BasisArtikel.PPSEinheit.ToString();
						li.SubItems[chLagerLagerBez.Index].Text = lgrB.FullName;

						// The requirement is converted to the PPS unit and then into the sales
						// unit. That puts it in the same unit as lginfoWE.Bestand, which is passed
						// to the FIFO calculation next to it.
						decimal j = mp.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(mengeKummuliert.Convert(mp.Artikel.BasisArtikel.PPSEinheit).Wert);
						decimal offeneFA = 0.0M;
						decimal vorhanden = MengenAuswertControl.BerechneMaterialverfügbarkeitFIFOprozent(mp.MatZuOrdnungID, this.aktFertigungsauftrag, mp.Artikel, j, lginfoWE.Bestand, this.aktPPSEintrichtung.FifoStartDate, lgrB.Lager, out offeneFA);
						// Reduces the stock on the returned info object by the open production
						// order amount after all stock columns are already written. This change
						// affects only later readers of that object, not this row's text.
						lginfoWE.Bestand -= offeneFA;
						// With nothing left to take, the row keeps no image and an empty
						// percentage column.
						if (mengeKummuliert.Wert > 0.0m)
						{
							// Image 2 requires strictly more than 100 %. Exactly 100 % still gets
							// image 3.
							li.ImageIndex = vorhanden > 100.0m ? 2 : 3;
							// The percentage is shown clamped to the range 0 to 100. For example,
							// 150 shows "100 %", -20 shows "0 %", and 37.4 is formatted with no
							// decimals.
							if (vorhanden <= 100.0M && vorhanden >= 0.0M)
							{
								li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", new object[] { vorhanden.ToString("n0") });
							}
							else if (vorhanden > 100.0M)
							{
								li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
							}
							else if (vorhanden < 0.0M)
							{
								li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0 %");
							}
						}
					}
					else
					{
						// Rows outside stock management show image 2 only when something is still
						// required, otherwise no image (-1).
						li.ImageIndex = mengeKummuliert.Wert > 0.0M ? 2 : -1;
						li.SubItems[chLagerStandard.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
						li.SubItems[chLagerGesamt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
						// Direct articles get a dash for availability. Other rows without stock
						// management count as fully available.
						if (mp.IsDirektArtikel)
						{
							li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
						}
						else
						{
							li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
						}
						li.SubItems[chLagerReserviert.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
						li.SubItems[chLagerVerfügt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
						li.SubItems[chLagerBestellt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
						li.SubItems[chLagerLagerBez.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
					}
					// Direct articles and rows with no remaining requirement are left uncoloured.
					// The check compares against the literal text "100 %", so green appears only
					// when the column holds exactly that text.
					if (!mp.IsDirektArtikel && mengeKummuliert.Wert > 0.0m)
					{
						if (li.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %")
						{
							li.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Red;
						}
						else
						{
							li.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
						}
					}
				}
				else if (mb is BaugruppenPosition)
				{
					BaugruppenPosition bp = mb as BaugruppenPosition;
					li.SubItems[chLagerBez.Index].Text = bp.Bezeichnung;
					li.SubItems[chLagerBez2.Index].Text = bp.Bezeichnung2;
					li.SubItems[chLagerNummer.Index].Text = bp.Nummer;
					// Assembly rows are labelled with the material position type, unlike the
					// technology rows produced from baugruppen further down.
					li.SubItems[chLagerTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
					li.SubItems[chLagerBenötigt.Index].Text = Fenvito.Format.NKSMinAnzeigeWE(mengeKummuliert);
					li.SubItems[chLagerEntnommen.Index].Text = entnommenKummuliert != null ? Fenvito.Format.NKSMinAnzeigeWE(entnommenKummuliert) : Fenvito.Format.NKSMinAnzeigeWE(new WertEinheit(0.0m, mengeKummuliert.AktEinheit));
					// Assembly figures are taken from the default variant of the technology's base
					// article, and the lead time here is formatted through NKSMinAnzeigeWE rather
					// than a fixed decimal count.
					WertEinheit wbz = bp.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung;
					if (wbz != null)
						li.SubItems[chLagerWBZ.Index].Text = Fenvito.Format.NKSMinAnzeigeWE(wbz);
					DateTime lieferdatum = bp.Technologie.BasisArtikel.DefaultVariante.GetNächstenBestätigtenLiefertermin();
					if (lieferdatum != default(DateTime))
					{
						li.SubItems[chLagerLieferdatum.Index].Text = lieferdatum.ToShortDateString();
					}
					li.SubItems[chLagerZeichnNr.Index].Text = bp.Technologie.BasisArtikel.Zeichnungsnummer;

					// Only stock management is checked here; assemblies have no direct-article or
					// customer-supply case.
					if (bp.Technologie.BasisArtikel.Bestandführung)
					{
						LagerBereich lgrB = bp.GetLagerBereich();
						// Assemblies always query stock without customer supply or a production
						// order scope.
						LagerInfoMAC lginfoWE = GetLagerInfo(bp.Technologie.BasisArtikel.DefaultVariante.ID, lgrB.Lager, lbArt, false, 0);
						LagerInfoMAC lginfoGesamt = GetLagerInfo(bp.Technologie.BasisArtikel.DefaultVariante.ID, null, lbArt, false, 0);

						decimal bestand = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Bestand);
						li.SubItems[chLagerStandard.Index].Text =
							Fenvito.Format.NKSMinAnzeige(bestand) + " " +
							bp.Technologie.BasisArtikel.PPSEinheit.ToString();

						decimal bestandGesamt = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoGesamt.Bestand);
						li.SubItems[chLagerGesamt.Index].Text =
							Fenvito.Format.NKSMinAnzeige(bestandGesamt) + " " +
							bp.Technologie.BasisArtikel.PPSEinheit.ToString();
						decimal reserviert = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Reserviert);
						li.SubItems[chLagerReserviert.Index].Text =
							Fenvito.Format.NKSMinAnzeige(reserviert) + " " +
							bp.Technologie.BasisArtikel.PPSEinheit.ToString();
						decimal verfügt = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Verfügt);
						li.SubItems[chLagerVerfügt.Index].Text =
							Fenvito.Format.NKSMinAnzeige(verfügt) + " " +
							bp.Technologie.BasisArtikel.PPSEinheit.ToString();
						decimal bestellt = bp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Bestellt);
						li.SubItems[chLagerBestellt.Index].Text =
							Fenvito.Format.NKSMinAnzeige(bestellt) + " " +
							bp.Technologie.BasisArtikel.PPSEinheit.ToString();
						li.SubItems[chLagerLagerBez.Index].Text = lgrB.FullName;

						decimal j = bp.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(mengeKummuliert.Convert(bp.Technologie.BasisArtikel.PPSEinheit).Wert);
						decimal offeneFA = 0.0M;
						// The same FIFO availability step as for materials, using the assembly's
						// own assignment ID and the default variant of its base article.
						decimal vorhanden = MengenAuswertControl.BerechneMaterialverfügbarkeitFIFOprozent(bp.MatZuOrdnungID, this.aktFertigungsauftrag, bp.Technologie.BasisArtikel.DefaultVariante, j, lginfoWE.Bestand, this.aktPPSEintrichtung.FifoStartDate, lgrB.Lager, out offeneFA);
						lginfoWE.Bestand -= offeneFA;
						if (mengeKummuliert.Wert > 0.0m)
						{
							li.ImageIndex = vorhanden > 100.0m ? 2 : 3;
							if (vorhanden <= 100.0M && vorhanden >= 0.0M)
							{
								li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", new object[] { vorhanden.ToString("n0") });
							}
							else if (vorhanden > 100.0M)
							{
								li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
							}
							else if (vorhanden < 0.0M)
							{
								li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0 %");
							}
						}
					}
					else
					{
						// Assembly rows without stock management always get image 2, even when
						// nothing is required. They leave the reserved, committed, ordered and
						// store columns blank rather than writing dashes.
						li.ImageIndex = 2;
						li.SubItems[chLagerStandard.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
						li.SubItems[chLagerGesamt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
						li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
					}
					// Colouring depends only on a remaining requirement, since assemblies have no
					// direct-article exemption.
					if (mengeKummuliert.Wert > 0.0m)
					{
						if (li.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %")
						{
							li.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Red;
						}
						else
						{
							li.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
						}
					}
				}

				tlviParent.Items.Add(li);
			}

			// The second queue groups baugruppen entries by technology number and shows each group
			// as one technology row.
			while (this.baugruppen.Count > 0)
			{
				BaugruppenPosition tp = (BaugruppenPosition)this.baugruppen[0];
				this.baugruppen.RemoveAt(0);
				mengeKummuliert = tp.MengeKummuliert;

				for (int i = 0; i < this.baugruppen.Count; i++)
				{
					if (((BaugruppenPosition)this.baugruppen[i]).Technologie.Nummer == tp.Technologie.Nummer)
					{
						// tp moves to each matched entry, so the row's Tag and labels come from
						// the last entry merged, while the sum starts from the first.
						tp = (BaugruppenPosition)this.baugruppen[i];
						this.baugruppen.RemoveAt(i);
						i--;
						mengeKummuliert += tp.MengeKummuliert;
					}
				}

				TreeListViewItem li = new TreeListViewItem(new String[tlvLager.Columns.Count]);
				li.Tag = tp;

				li.SubItems[chLagerBez.Index].Text = tp.Bezeichnung;
				li.SubItems[chLagerBez2.Index].Text = tp.Bezeichnung2;
				li.SubItems[chLagerNummer.Index].Text = tp.Nummer;
				// Technology rows leave the withdrawn, lead time, delivery date and drawing number
				// columns blank.
				li.SubItems[chLagerTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
				li.SubItems[chLagerBenötigt.Index].Text = Fenvito.Format.NKSMinAnzeigeWE(mengeKummuliert);
				
				// Stock columns follow the same rules as for assemblies.
				if (tp.Technologie.BasisArtikel.Bestandführung)
				{
					LagerBereich lgrB = tp.GetLagerBereich();
					LagerInfoMAC lginfoWE = GetLagerInfo(tp.Technologie.BasisArtikel.DefaultVariante.ID, lgrB.Lager, lbArt, false, 0);
					LagerInfoMAC lginfoGesamt = GetLagerInfo(tp.Technologie.BasisArtikel.DefaultVariante.ID, null, lbArt, false, 0);

					decimal bestand = tp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Bestand);
					li.SubItems[chLagerStandard.Index].Text =
						Fenvito.Format.NKSMinAnzeige(bestand) + " " +
						tp.Technologie.BasisArtikel.PPSEinheit.ToString();

					decimal bestandGesamt = tp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoGesamt.Bestand);
					li.SubItems[chLagerGesamt.Index].Text =
						Fenvito.Format.NKSMinAnzeige(bestandGesamt) + " " +
						tp.Technologie.BasisArtikel.PPSEinheit.ToString();
					decimal reserviert = tp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Reserviert);
					li.SubItems[chLagerReserviert.Index].Text =
						Fenvito.Format.NKSMinAnzeige(reserviert) + " " +
						tp.Technologie.BasisArtikel.PPSEinheit.ToString();
					decimal verfügt = tp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Verfügt);
					li.SubItems[chLagerVerfügt.Index].Text =
						Fenvito.Format.NKSMinAnzeige(verfügt) + " " +
						tp.Technologie.BasisArtikel.PPSEinheit.ToString();
					decimal bestellt = tp.Technologie.BasisArtikel.VkEinheitZuPpsEinheit(lginfoWE.Bestellt);
					li.SubItems[chLagerBestellt.Index].Text =
						Fenvito.Format.NKSMinAnzeige(bestellt) + " " +
						tp.Technologie.BasisArtikel.PPSEinheit.ToString();
					li.SubItems[chLagerLagerBez.Index].Text = lgrB.FullName;

					decimal j = tp.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(mengeKummuliert.Convert(tp.Technologie.BasisArtikel.PPSEinheit).Wert);
					decimal offeneFA = 0.0M;
					decimal vorhanden = MengenAuswertControl.BerechneMaterialverfügbarkeitFIFOprozent(tp.MatZuOrdnungID, this.aktFertigungsauftrag, tp.Technologie.BasisArtikel.DefaultVariante, j, lginfoWE.Bestand, this.aktPPSEintrichtung.FifoStartDate, lgrB.Lager, out offeneFA);
					lginfoWE.Bestand -= offeneFA;
					// When nothing is required, the percentage column stays empty, and the colour
					// check below then marks the row red.
					if (mengeKummuliert.Wert > 0.0m)
					{
						li.ImageIndex = vorhanden > 100.0m ? 2 : 3;
						if (vorhanden <= 100.0M && vorhanden >= 0.0M)
						{
							li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", new object[] { vorhanden.ToString("n0") });
						}
						else if (vorhanden > 100.0M)
						{
							li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
						}
						else if (vorhanden < 0.0M)
						{
							li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("0 %");
						}
					}
				}
				else
				{
					li.ImageIndex = 2;
					li.SubItems[chLagerStandard.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
					li.SubItems[chLagerGesamt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("-");
					li.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100 %");
				}
				// Unlike the other row kinds, technology rows are coloured whatever their required
				// quantity.
				if (li.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %")
				{
					li.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Red;
				}
				else
				{
					li.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
				}

				tlviParent.Items.Add(li);
			}

		}
	}
}
