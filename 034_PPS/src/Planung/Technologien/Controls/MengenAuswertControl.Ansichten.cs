/*
 * Builds the quantity views of this control from a technology's positions: a stock tree with one
 * row per material and subassembly, flat lists of materials and subassemblies, a recursive
 * structure bill of materials, and a tooltip text from stock plans. For each position the needed
 * quantity is the variable quantity for the parent amount plus the fixed quantity. The stock tree
 * and the stock overview then subtract the quantity already withdrawn for aktFertigungsauftrag and
 * clamp the result at zero. The results are written back into MengeKummuliert, and in the overview
 * also into EntnommenKummuliert, so the positions carry them on to CreateAnzeige and to readers of
 * materialien and baugruppen. None of these methods clears materialien or baugruppen before adding
 * to them.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Planung.Technologien.Controls;

public partial class MengenAuswertControl : ZephirUserControl, IProtectableControl, IEmptyableControl
{
	/// <summary>
	/// Fills TLviParent with rows for the materials and then the subassemblies of every position of
	/// Technologie, without descending into subassemblies. OberMenge.Wert is the parent amount that
	/// the variable quantities are computed for. Each row's Tag is its position, so later handlers
	/// can reach it. The single LGInfoList Hashtable is passed to every GetLagerInfo call of one
	/// run of this method.
	/// </summary>
	private void CreateLagerStrukturÜbersicht(TreeListViewItem TLviParent, Technologie Technologie, WertEinheit OberMenge)
	{
		// Holds the remaining quantity of the row being built and is passed to CreateAnzeige; it
		// is overwritten for every row.
		WertEinheit wertEinheit = null;
		Hashtable LGInfoList = new Hashtable();
		foreach (TechnologiePosition position in Technologie.Positioncollection)
		{
			foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition material in position.MaterialCollection)
			{
				TreeListViewItem treeListViewItem = new TreeListViewItem(new string[tlvLager.Columns.Count], false);
				treeListViewItem.Tag = material;
				string beschreibung = "";
				// Reading the article description may throw; any exception leaves the second
				// description column empty instead of aborting the tree.
				try
				{
					if (material.Artikel != null)
					{
						beschreibung = material.Artikel.Beschreibung;
					}
				}
				catch
				{
				}
				treeListViewItem.SubItems[chLagerBez.Index].Text = material.PrintBezeichnung;
				treeListViewItem.SubItems[chLagerBez2.Index].Text = beschreibung;
				treeListViewItem.SubItems[chLagerNummer.Index].Text = material.PrintNummer;
				treeListViewItem.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;
				// Needed quantity = variable quantity for OberMenge plus fixed quantity, combined
				// by AddMengen together with the row's name.
				material.MengeKummuliert = AddMengen(material.GetMengeVar(position, OberMenge.Wert), material.MengeFix, material.PrintBezeichnung);
				WertEinheit entnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, material);
				// Withdrawals are subtracted only when ValidWertEinheiten accepts both values;
				// otherwise the full needed quantity stays. Example: needed 11, withdrawn 4 leaves
				// 7.
				if (ValidWertEinheiten(entnommeneMenge, material.MengeKummuliert))
				{
					material.MengeKummuliert -= entnommeneMenge;
				}
				// When nothing was withdrawn, zero is shown in the unit of the cumulated quantity,
				// so the column always carries a unit.
				treeListViewItem.SubItems[chLagerEntnommen.Index].Text = ((entnommeneMenge != null) ? Format.NKSMinAnzeigeWE(entnommeneMenge) : Format.NKSMinAnzeigeWE(new WertEinheit(0.0m, material.MengeKummuliert.AktEinheit)));
				// Over-withdrawal is clamped: needed 11, withdrawn 15 gives -4, which is stored
				// and shown as 0.
				if (material.MengeKummuliert.Wert < 0m)
				{
					material.MengeKummuliert.Wert = 0.0m;
				}
				wertEinheit = material.MengeKummuliert;
				LagerBereich lagerBereich = null;
				LagerInfoMAC lagerInfoLager = null;
				LagerInfoMAC lagerInfoGesamt = null;
				// Stock data is looked up only for stock-managed articles that are not direct
				// articles and have a base article; for all others the lookup values stay null
				// when they reach CreateAnzeige.
				if (!material.IsDirektArtikel && material.Artikel.BasisArtikel != null && material.Artikel.BasisArtikel.Bestandführung)
				{
					lagerBereich = material.GetLagerBereich();
					// Customer-supplied material is looked up with the current order's ID, or 0
					// when there is no order.
					lagerInfoLager = GetLagerInfo(material.Artikel.ID, lagerBereich.Lager, LGInfoList, material.IsKundenbeistellung, (aktFertigungsauftrag == null) ? 0 : aktFertigungsauftrag.ID);
					// For customer-supplied material the total reuses the single-stock info;
					// otherwise a second lookup with no stock gives the total across stocks.
					lagerInfoGesamt = (material.IsKundenbeistellung ? lagerInfoLager : GetLagerInfo(material.Artikel.ID, null, LGInfoList, false, 0));
				}
				CreateAnzeige(treeListViewItem, material, lagerInfoLager, lagerInfoGesamt, lagerBereich, wertEinheit, null, default(DateTime), null);
				// The needed column is written after CreateAnzeige and shows the clamped remaining
				// quantity.
				treeListViewItem.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(material.MengeKummuliert);
				TLviParent.Items.Add(treeListViewItem);
			}
			foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppe in position.BaugruppenCollection)
			{
				TreeListViewItem treeListViewItem = new TreeListViewItem(new string[tlvLager.Columns.Count], false);
				treeListViewItem.Tag = baugruppe;
				baugruppe.MengeKummuliert = AddMengen(baugruppe.GetMengeVar(position, OberMenge.Wert), baugruppe.MengeFix, baugruppe.Bezeichnung);
				treeListViewItem.SubItems[chLagerBez.Index].Text = baugruppe.Bezeichnung;
				treeListViewItem.SubItems[chLagerBez2.Index].Text = baugruppe.Bezeichnung2;
				treeListViewItem.SubItems[chLagerNummer.Index].Text = baugruppe.Nummer;
				treeListViewItem.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
				// Image 0 marks subassembly rows, and image 1 marks material rows in the structure
				// view.
				treeListViewItem.ImageIndex = 0;
				WertEinheit entnommeneMengeBaugruppe = EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, baugruppe);
				if (ValidWertEinheiten(entnommeneMengeBaugruppe, baugruppe.MengeKummuliert))
				{
					baugruppe.MengeKummuliert -= entnommeneMengeBaugruppe;
				}
				treeListViewItem.SubItems[chLagerEntnommen.Index].Text = ((entnommeneMengeBaugruppe != null) ? Format.NKSMinAnzeigeWE(entnommeneMengeBaugruppe) : Format.NKSMinAnzeigeWE(new WertEinheit(0.0m, baugruppe.MengeKummuliert.AktEinheit)));
				if (baugruppe.MengeKummuliert.Wert < 0m)
				{
					baugruppe.MengeKummuliert.Wert = 0.0m;
				}
				wertEinheit = baugruppe.MengeKummuliert;
				LagerBereich lagerBereichBaugruppe = null;
				LagerInfoMAC lagerInfoLagerBaugruppe = null;
				LagerInfoMAC lagerInfoGesamtBaugruppe = null;
				// Subassemblies are looked up through the default variant of their technology's
				// base article, never as customer-supplied material and never with an order ID.
				if (baugruppe.Technologie != null && baugruppe.Technologie.BasisArtikel != null && baugruppe.Technologie.BasisArtikel.Bestandführung)
				{
					lagerBereichBaugruppe = baugruppe.GetLagerBereich();
					lagerInfoLagerBaugruppe = GetLagerInfo(baugruppe.Technologie.BasisArtikel.DefaultVariante.ID, lagerBereichBaugruppe.Lager, LGInfoList, false, 0);
					lagerInfoGesamtBaugruppe = GetLagerInfo(baugruppe.Technologie.BasisArtikel.DefaultVariante.ID, null, LGInfoList, false, 0);
				}
				treeListViewItem.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(baugruppe.MengeKummuliert);
				CreateAnzeige(treeListViewItem, baugruppe, lagerInfoLagerBaugruppe, lagerInfoGesamtBaugruppe, lagerBereichBaugruppe, wertEinheit, null, default(DateTime), null);
				TLviParent.Items.Add(treeListViewItem);
			}
		}
	}

	/// <summary>
	/// Flattens one level of TechnologieParent into materialien, adding the subassemblies and then
	/// the materials of each position, and does not recurse. Each entry gets MengeKummuliert set to
	/// the remaining need for MengeParent and EntnommenKummuliert set to the withdrawn quantity.
	/// </summary>
	private void CreateLagerÜbersicht(WertEinheit MengeParent, Technologie TechnologieParent)
	{
		foreach (TechnologiePosition position in TechnologieParent.Positioncollection)
		{
			foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppe in position.BaugruppenCollection)
			{
				baugruppe.MengeKummuliert = AddMengen(baugruppe.GetMengeVar(position, MengeParent.Wert), baugruppe.MengeFix, baugruppe.Bezeichnung);
				// Starts at zero in the needed unit, so entries without a valid withdrawal report
				// nothing withdrawn.
				baugruppe.EntnommenKummuliert = new WertEinheit(0.0m, baugruppe.MengeKummuliert.AktEinheit);
				WertEinheit entnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, baugruppe);
				if (ValidWertEinheiten(entnommeneMenge, baugruppe.MengeKummuliert))
				{
					// The withdrawn amount is stored only when it can be subtracted. Example:
					// needed 10, withdrawn 3 gives EntnommenKummuliert 3 and MengeKummuliert 7.
					baugruppe.EntnommenKummuliert = entnommeneMenge;
					baugruppe.MengeKummuliert -= entnommeneMenge;
				}
				if (baugruppe.MengeKummuliert.Wert < 0m)
				{
					baugruppe.MengeKummuliert.Wert = 0.0m;
				}
				// Subassemblies go into materialien as well, not into baugruppen.
				materialien.Add(baugruppe);
			}
			foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition material in position.MaterialCollection)
			{
				material.MengeKummuliert = AddMengen(material.GetMengeVar(position, MengeParent.Wert), material.MengeFix, material.PrintBezeichnung);
				material.EntnommenKummuliert = new WertEinheit(0.0m, material.MengeKummuliert.AktEinheit);
				WertEinheit entnommeneMengeMaterial = EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, material);
				if (ValidWertEinheiten(entnommeneMengeMaterial, material.MengeKummuliert))
				{
					material.EntnommenKummuliert = entnommeneMengeMaterial;
					material.MengeKummuliert -= entnommeneMengeMaterial;
				}
				if (material.MengeKummuliert.Wert < 0m)
				{
					material.MengeKummuliert.Wert = 0.0m;
				}
				materialien.Add(material);
			}
		}
	}

	/// <summary>
	/// Collects, over the whole tree, every subassembly into baugruppen and every material into
	/// materialien, without subtracting withdrawals. A subassembly's cumulated quantity becomes the
	/// parent amount for its own technology, so quantities multiply down the levels. Example: two
	/// units of a subassembly that each need three of a material give six. The recursion ends at
	/// technologies whose positions have no subassemblies.
	/// </summary>
	private void CreateMengenStückliste(WertEinheit MengeParent, Technologie TechnologieParent)
	{
		foreach (TechnologiePosition position in TechnologieParent.Positioncollection)
		{
			foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppe in position.BaugruppenCollection)
			{
				// Uses the + operator of the quantities directly rather than AddMengen.
				baugruppe.MengeKummuliert = baugruppe.GetMengeVar(position, MengeParent.Wert) + baugruppe.MengeFix;
				baugruppen.Add(baugruppe);
				WertEinheit mengeParent = baugruppe.MengeKummuliert;
				// Recursing right after adding the subassembly puts every subassembly into
				// baugruppen before the materials of its own position.
				CreateMengenStückliste(mengeParent, baugruppe.Technologie);
			}
			foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition material in position.MaterialCollection)
			{
				material.MengeKummuliert = AddMengen(material.GetMengeVar(position, MengeParent.Wert), material.MengeFix, material.PrintBezeichnung);
				materialien.Add(material);
			}
		}
	}

	/// <summary>
	/// Builds the structure bill of materials in tlvAnsicht. For each position it adds the material
	/// rows and then the subassembly rows, and each subassembly row becomes the parent of its
	/// technology's rows through recursion. Rows have no Tag, and the cumulated column only shows
	/// "-".
	/// </summary>
	private void CreateStrukturStücklistenAnsicht(TreeListViewItem TLviParent, Technologie Technologie, WertEinheit OberMenge)
	{
		foreach (TechnologiePosition position in Technologie.Positioncollection)
		{
			// The fixed scrap and the scrap rate belong to the position's work step, and every row
			// of that position repeats them.
			WertEinheit wertEinheit = position.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
			decimal ausschussQuote = position.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;
			foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition material in position.MaterialCollection)
			{
				TreeListViewItem treeListViewItem = new TreeListViewItem(new string[tlvAnsicht.Columns.Count], false);
				treeListViewItem.Tag = null;
				treeListViewItem.SubItems[chAusschuss.Index].Text = "";
				// The scrap text joins its parts, for example the formatted rate with " %", the
				// translated " und ", the fixed scrap value and the translated " fix"; either part
				// is left out when it is not positive.
				if (ausschussQuote > 0m)
				{
					treeListViewItem.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(ausschussQuote) + " %";
				}
				if (wertEinheit != null && wertEinheit.Wert > 0m)
				{
					if (treeListViewItem.SubItems[chAusschuss.Index].Text.Length > 0)
					{
						treeListViewItem.SubItems[chAusschuss.Index].Text += Sprachtools.Translate(" und ").ToString();
					}
					treeListViewItem.SubItems[chAusschuss.Index].Text = treeListViewItem.SubItems[chAusschuss.Index].Text + wertEinheit.ToString() + Sprachtools.Translate(" fix").ToString();
				}
				string beschreibung = "";
				string artikelnummer2 = "";
				// Any exception while reading article data leaves the second number, description
				// or drawing number empty or partly filled.
				try
				{
					if (material.Artikel != null)
					{
						artikelnummer2 = material.Artikel.Artikelnummer2;
						beschreibung = material.Artikel.Beschreibung;
						if (material.Artikel.BasisArtikel != null)
						{
							treeListViewItem.SubItems[chZeichnNr.Index].Text = material.Artikel.BasisArtikel.Zeichnungsnummer;
						}
					}
				}
				catch
				{
				}
				treeListViewItem.SubItems[chBezeichnung2.Index].Text = beschreibung;
				treeListViewItem.SubItems[chBezeichnung.Index].Text = material.PrintBezeichnung;
				treeListViewItem.SubItems[chNummer.Index].Text = material.PrintNummer;
				treeListViewItem.SubItems[chNummer2.Index].Text = artikelnummer2;
				if (material.IsKundenbeistellung)
				{
					treeListViewItem.SubItems[chTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KB") + ")";
				}
				else
				{
					treeListViewItem.SubItems[chTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;
				}
				// The variable column is filled only when the position has a variable quantity,
				// and it shows that quantity scaled to OberMenge.
				if (material.GetMengeVar() != null)
				{
					treeListViewItem.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(material.GetMengeVar(position, OberMenge.Wert));
				}
				if (material.MengeFix != null)
				{
					treeListViewItem.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(material.MengeFix);
				}
				treeListViewItem.SubItems[chMengeKumuliert.Index].Text = "-";
				treeListViewItem.ImageIndex = 1;
				TLviParent.Items.Add(treeListViewItem);
			}
			foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppe in position.BaugruppenCollection)
			{
				TreeListViewItem treeListViewItem = new TreeListViewItem(new string[tlvAnsicht.Columns.Count], false);
				treeListViewItem.Tag = null;
				treeListViewItem.SubItems[chAusschuss.Index].Text = "";
				if (ausschussQuote > 0m)
				{
					treeListViewItem.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(ausschussQuote) + " %";
				}
				if (wertEinheit != null && wertEinheit.Wert > 0m)
				{
					if (treeListViewItem.SubItems[chAusschuss.Index].Text.Length > 0)
					{
						treeListViewItem.SubItems[chAusschuss.Index].Text += Sprachtools.Translate(" und ").ToString();
					}
					treeListViewItem.SubItems[chAusschuss.Index].Text = treeListViewItem.SubItems[chAusschuss.Index].Text + wertEinheit.ToString() + Sprachtools.Translate(" fix").ToString();
				}
				string beschreibungBaugruppe = "";
				string artikelnummer2Baugruppe = "";
				// Each step may throw on a null link; values assigned before the failure are kept,
				// so the drawing number can appear without a description.
				try
				{
					artikelnummer2Baugruppe = baugruppe.Artikel.Artikelnummer2;
					treeListViewItem.SubItems[chZeichnNr.Index].Text = baugruppe.Technologie.BasisArtikel.Zeichnungsnummer;
					beschreibungBaugruppe = baugruppe.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
				}
				catch
				{
				}
				treeListViewItem.SubItems[chBezeichnung2.Index].Text = beschreibungBaugruppe;
				treeListViewItem.SubItems[chBezeichnung.Index].Text = baugruppe.Bezeichnung;
				treeListViewItem.SubItems[chNummer.Index].Text = baugruppe.Nummer;
				treeListViewItem.SubItems[chNummer2.Index].Text = artikelnummer2Baugruppe;
				treeListViewItem.SubItems[chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
				if (baugruppe.GetMengeVar() != null)
				{
					treeListViewItem.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(baugruppe.GetMengeVar(position, OberMenge.Wert));
				}
				if (baugruppe.MengeFix != null)
				{
					treeListViewItem.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(baugruppe.MengeFix);
				}
				treeListViewItem.SubItems[chMengeKumuliert.Index].Text = "-";
				treeListViewItem.ImageIndex = 0;
				TLviParent.Items.Add(treeListViewItem);
				// Computed after the row is added and passed as the parent amount, so the child
				// rows show variable quantities for this subassembly's total.
				baugruppe.MengeKummuliert = AddMengen(baugruppe.GetMengeVar(position, OberMenge.Wert), baugruppe.MengeFix, baugruppe.Bezeichnung);
				CreateStrukturStücklistenAnsicht(treeListViewItem, baugruppe.Technologie, baugruppe.MengeKummuliert);
			}
		}
	}

	/// <summary>
	/// Builds a tooltip listing ordered stock plans as "+Belegnummer: date/ quantity unit" lines
	/// and committed ones as "-" lines, each group under a translated heading. Other plan types are
	/// ignored, and the method returns null when neither group has an entry.
	/// </summary>
	private string CreateToolTip(List<WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung> Lagerplanungen, string VKEinheit)
	{
		string bestellungen = "";
		string aufträge = "";
		// The format is "n" plus the configured minimum number of decimals, for example "n2",
		// which gives digit grouping and two decimals.
		string format = "n" + ZephirEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS;
		foreach (WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung lagerplanung in Lagerplanungen)
		{
			if (lagerplanung.LagerplanungsTyp == LagerplanungsTyp.Bestellt)
			{
				bestellungen = bestellungen + "+" + lagerplanung.Belegnummer + ": " + lagerplanung.Termin.ToShortDateString() + "/ " + lagerplanung.Menge.ToString(format) + " " + VKEinheit + "\r\n";
			}
			else if (lagerplanung.LagerplanungsTyp == LagerplanungsTyp.Verfügt)
			{
				aufträge = aufträge + "-" + lagerplanung.Belegnummer + ": " + lagerplanung.Termin.ToShortDateString() + "/ " + lagerplanung.Menge.ToString(format) + " " + VKEinheit + "\r\n";
			}
		}
		if (bestellungen == "" && aufträge == "")
		{
			return null;
		}
		if (bestellungen != "")
		{
			bestellungen = Sprachtools.Translate("Bestellungen:\n").ToString() + bestellungen;
		}
		if (aufträge != "")
		{
			aufträge = Sprachtools.Translate("Aufträge:\n").ToString() + aufträge;
		}
		// Orders are always listed before orders committed to jobs.
		bestellungen += aufträge;
		if (bestellungen.Length > 2)
		{
			// Removes the "\r\n" that ends the last line.
			return bestellungen.Substring(0, bestellungen.Length - 2);
		}
		return bestellungen;
	}

	/// <summary>
	/// Clears only tlvAnsicht; tlvLager and the collected lists keep their contents.
	/// </summary>
	public void Empty()
	{
		tlvAnsicht.Items.Clear();
	}
}
