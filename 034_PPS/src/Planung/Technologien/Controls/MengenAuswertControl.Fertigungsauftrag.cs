/*
 * Fills the control's two tree list views from a production order in one of four modes: a
 * structure parts list, an aggregated quantity parts list, a material stock overview and a
 * structured stock overview. FertigungsauftragAnzeigen stores the order, its technology and the
 * main position's planned quantity in fields. It reads the order's disposition data once and hands
 * it, together with a stock-info table that starts empty, to the fill routines. In the structured
 * stock mode, FillStrukturLagerÜbersichtItem runs as a per-position callback and branches by
 * position type to the assembly and material fillers, which compute withdrawn and still required
 * quantities and finish each row through CreateAnzeige. Database caching in Planung stays switched
 * on for the whole call and is switched off again in the finally block.
 */
using WindowsControlLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;
using PPS.PPSUtils;
using PPS.Enumerations;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi.Artikel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using PPS.Einrichtung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;


namespace PPS.Planung.Technologien.Controls
{
	using Planung = WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung;

	/// <summary>
	/// Summary description for MengenAuswertControl.
	/// </summary>
	public partial class MengenAuswertControl : WindowsControlLibrary.Base.ZephirUserControl, IProtectableControl, WindowsControlLibrary.BaseControls.IEmptyableControl
	{

		/// <param name="Auftrag"></param>
		/// <param name="Auswahl">Zeigt die  Listview an, z.B. MengstrukturListView, StrukturListView, LagerListView</param>
		public void FertigungsauftragAnzeigen(Fertigungsauftrag Auftrag, MengenAuswertArt Auswahl)
		{
			// A null order, or an order without a main position, returns before anything is stored
			// or cleared, so the views keep their previous content.
			if (Auftrag == null || Auftrag.HauptPosition == null) return;
			// The finally block turns caching off again, also when the missing-technology
			// exception below or any fill step throws.
			Planung.CacheDataFromDB = true;
			try
			{
				// The same disposition table and the same initially empty lagerinfo table are
				// passed to every row filler, so GetLagerInfo calls for different rows all work on
				// one shared table.
				Hashtable dispodaten = Auftrag.GetDispositionsDaten();
				Hashtable lagerinfo = new Hashtable();

				// These fields are assigned before the technology check, so after that exception
				// they already refer to the new order.
				this.aktPPSEintrichtung = PPSEinrichtung.GetEinrichtung();
				this.aktFertigungsauftrag = Auftrag;
				this.aktTechnologie = Auftrag.Technologie;
				this.oberoberMenge = Auftrag.HauptPosition.SollMenge;

				// The exception is thrown before Clear, so the old rows stay visible; the finally
				// block still sets isCleared to false.
				if(this.aktTechnologie == null)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Technologie sollte über die Property Technologie zugewiesen werden!"));
				}

				Clear();

				// Each mode makes exactly one of the two views visible; a mode not matched below
				// changes nothing except the final Refresh calls.
				if (Auswahl == MengenAuswertArt.StrukturStückliste)
				{
					this.tlvAnsicht.Visible = true;
					this.tlvLager.Visible = false;
					// BeginUpdate and EndUpdate enclose filling, sorting and expanding so the view
					// repaints once at the end.
					tlvAnsicht.BeginUpdate();
					// The utility walks the order's positions and calls FillStrukturStückListeItem
					// for each one; sorting then starts from every top-level node.
					PPSTreeListViewUtils.FillTreeListViewFromFertigungsauftrag(this.tlvAnsicht, Auftrag, lagerinfo
						, dispodaten, new PPSTreeListViewUtils.FillTreeListViewItem(FillStrukturStückListeItem));
					foreach(TreeListViewItem TLvi in tlvAnsicht.Items)
					{
						SortTreeListViewItems(TLvi);
					}
					tlvAnsicht.ExpandAll();
					tlvAnsicht.EndUpdate();
				}
				else if (Auswahl == MengenAuswertArt.MengenStückliste)
				{
					this.tlvAnsicht.Visible = true;
					this.tlvLager.Visible = false;

					this.tlvAnsicht.BeginUpdate();
					Hashtable MengenstrktHT = new Hashtable();
					ArrayList mengensteigliste = new ArrayList();
					// This sorts the sub-position list inside the order object itself, so the
					// order keeps the comparer's ordering after this call and MaterialStückliste
					// sees the positions in that order.
					this.aktFertigungsauftrag.HauptPosition.UnterPositionen.Sort(new FertigungsauftragPositionComparer());
					foreach (FertigungsauftragPosition UnterPosi in Auftrag.HauptPosition.UnterPositionen)
					{
						// Each sub-position is passed with both containers; the loops below read
						// the hashtable's values and the list's entries as MengenStruct items.
						MaterialStückliste(MengenstrktHT, mengensteigliste, UnterPosi);
					}
					FertigungsauftragPosition FAPTec = Auftrag.HauptPosition;
					// One root node stands for the order's main position, and every collected
					// entry becomes a direct child of it, so this view is only two levels deep.
					TreeListViewItem TLviTec = new TreeListViewItem(new string[this.tlvAnsicht.Columns.Count], false);
					TLviTec.SubItems[chBezeichnung.Index].Text = FAPTec.Bezeichnung;
					TLviTec.SubItems[chBezeichnung2.Index].Text = FAPTec.Bezeichnung2;
					TLviTec.SubItems[chNummer.Index].Text = FAPTec.PositionsNummerText;
					TLviTec.SubItems[chNummer2.Index].Text = (null != FAPTec.WaWiArtikel) ? FAPTec.WaWiArtikel.Artikelnummer2 : "";
					TLviTec.SubItems[chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
					TLviTec.ImageIndex = 0;
					// Hashtable.Values has no defined enumeration order, so these rows do not
					// follow insertion order; each carries its MengenStruct as Tag and fills the
					// Nummer2 and Version columns.
					foreach (MengenStruct mst in MengenstrktHT.Values)
					{
						TreeListViewItem Tlvi = new TreeListViewItem(new string[this.tlvAnsicht.Columns.Count], false);
						Tlvi.SubItems[chTyp.Index].Text = mst.PosTyp.Bezeichnung;
						Tlvi.SubItems[chNummer.Index].Text = mst.Nummer;
						Tlvi.SubItems[chNummer2.Index].Text = mst.Nummer2;
						Tlvi.SubItems[chBezeichnung.Index].Text = mst.Bezeichnung;
						Tlvi.SubItems[chBezeichnung2.Index].Text = mst.Bezeichnung2;
						Tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(mst.varMenge);
						Tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(mst.geplantFix);
						Tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(mst.erwAusschuss);
						Tlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(mst.weFapSollMenge);
						Tlvi.SubItems[chZeichnNr.Index].Text = mst.ZeichnungsNr;
						Tlvi.SubItems[chVersion.Index].Text = mst.Version;
						Tlvi.Tag = mst;
						// Material rows get image 5 and technology rows image 4; any other
						// position type keeps the default image index.
						if (mst.PosTyp == FAPositionsTyp.Material)
						{
							Tlvi.ImageIndex = 5;
						}
						else if (mst.PosTyp == FAPositionsTyp.Technologie)
						{
							Tlvi.ImageIndex = 4;
						}
						TLviTec.Items.Add(Tlvi);
					}
					// List entries are appended after all hashtable rows; unlike those, they leave
					// Nummer2 and Version empty and get a null Tag.
					foreach (MengenStruct mst in mengensteigliste)
					{
						TreeListViewItem Tlvi = new TreeListViewItem(new string[this.tlvAnsicht.Columns.Count], false);
						Tlvi.SubItems[chTyp.Index].Text = mst.PosTyp.Bezeichnung;
						Tlvi.SubItems[chNummer.Index].Text = mst.Nummer;
						Tlvi.SubItems[chBezeichnung.Index].Text = mst.Bezeichnung;
						Tlvi.SubItems[chBezeichnung2.Index].Text = mst.Bezeichnung2;
						Tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(mst.varMenge);
						Tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(mst.geplantFix);
						Tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(mst.erwAusschuss);
						Tlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(mst.weFapSollMenge);
						Tlvi.SubItems[chZeichnNr.Index].Text = mst.ZeichnungsNr;
						Tlvi.Tag = null;
						if (mst.PosTyp == FAPositionsTyp.Material)
						{
							Tlvi.ImageIndex = 5;
						}
						else if (mst.PosTyp == FAPositionsTyp.Technologie)
						{
							Tlvi.ImageIndex = 4;
						}
						TLviTec.Items.Add(Tlvi);
					}
					this.tlvAnsicht.Items.Add(TLviTec);
					tlvAnsicht.ExpandAll();
					this.tlvAnsicht.EndUpdate();
				}
				else if (Auswahl == MengenAuswertArt.LagerÜbersicht)
				{
					this.tlvAnsicht.Visible = false;
					this.tlvLager.Visible = true;

					tlvLager.BeginUpdate();
					// A new mattlv is created on each call, so MaterialLagerÜbersicht collects
					// data for this order only before MaterialLagerÜbersichtinTreeListView builds
					// the rows.
					this.mattlv = new MaterialClassforTreeListView();
					MaterialLagerÜbersicht(Auftrag.HauptPosition, lagerinfo, dispodaten);
					this.MaterialLagerÜbersichtinTreeListView();
					foreach(TreeListViewItem TLvi in tlvLager.Items)
					{
						sortLgerübersichtListViewItens(TLvi);
					}
					tlvLager.ExpandAll();
					tlvLager.EndUpdate();
				}
				else if (Auswahl == MengenAuswertArt.LagerStrukturÜbersicht)
				{
					this.tlvAnsicht.Visible = false;
					this.tlvLager.Visible = true;

					tlvLager.BeginUpdate();
					// Same walk as the structure parts list, but into tlvLager with
					// FillStrukturLagerÜbersichtItem as the per-position callback.
					PPSTreeListViewUtils.FillTreeListViewFromFertigungsauftrag(this.tlvLager, Auftrag, lagerinfo
						, dispodaten, new PPSTreeListViewUtils.FillTreeListViewItem(FillStrukturLagerÜbersichtItem));
					foreach(TreeListViewItem TLvi in tlvLager.Items)
					{
						SortTreeListViewItems(TLvi);
					}
					tlvLager.ExpandAll();
					tlvLager.EndUpdate();
				}
				this.tlvLager.Refresh();
				this.tlvAnsicht.Refresh();
			}
			finally
			{
				Planung.CacheDataFromDB = false;
				// isCleared is reset even when an exception left the views partly filled or
				// unfilled.
				this.isCleared = false;
			}
		}

		/// <summary>
		/// Fills one stock-overview row for an assembly: texts, disposition date, withdrawn and
		/// still required quantity, then stock info through CreateAnzeige; every path returns true.
		/// </summary>
		private bool FillBaugruppenLagerÜbersicht(TreeListViewItem TLvi, FertigungsauftragPosition FAP
			, BaugruppenPosition BGPos, Hashtable HT_LagerInfo, Hashtable HT_DispoDaten)
		{
			TLvi.SubItems[chLagerBez.Index].Text = BGPos.Bezeichnung;
			TLvi.SubItems[chLagerBez2.Index].Text = BGPos.Bezeichnung2;
			TLvi.SubItems[chLagerNummer.Index].Text = BGPos.Nummer;
			TLvi.SubItems[chLagerNummer2.Index].Text = (null != BGPos.Artikel) ? BGPos.Artikel.Artikelnummer2 : "";
			TLvi.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
			DateTime dispoDate = GetDispoDate(BGPos.MatZuOrdnungID, FAP, HT_DispoDaten);
			TLvi.SubItems[chLagerDatum.Index].Text = dispoDate.ToShortDateString();
			// The cell keeps the DateTime itself as Tag next to its short-date text.
			TLvi.SubItems[chLagerDatum.Index].Tag = dispoDate;
			TLvi.ImageIndex = 5;

			// The required quantity starts at the position's planned quantity and is reduced by
			// what this order has already withdrawn; when ValidWertEinheiten rejects the pair, the
			// planned quantity stays as it is.
			BGPos.MengeKummuliert = FAP.SollMenge;
			Fertigungsauftrag UnterAuftrag = null;
			WertEinheit entnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(this.aktFertigungsauftrag, BGPos);
			if (ValidWertEinheiten(entnommeneMenge, BGPos.MengeKummuliert))
				BGPos.MengeKummuliert -= entnommeneMenge;

			if (BGPos.Technologie != null && null != BGPos.Technologie.BasisArtikel)
			{
				Einheit BasisEinheit = BGPos.Technologie.BasisArtikel.PPSEinheit;
				decimal BasisFaktor = BGPos.Technologie.BasisArtikel.FaktorLagerZuPPS;

				// The sub-order is looked up only when the assembly has a technology with a base
				// article; otherwise CreateAnzeige receives null.
				UnterAuftrag = FAP.FEAuftrag.GetUnterAuftrag(FAP);
				if (entnommeneMenge != null)
				{
					// The withdrawn quantity is shown converted to the base article's PPS unit
					// using FaktorLagerZuPPS; with no withdrawal, a zero in that unit is shown.
					entnommeneMenge = WertEinheitinStandardPPSEinheit(BasisEinheit, BasisFaktor, entnommeneMenge);

					TLvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(entnommeneMenge);
				}

				else
					TLvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(
						new WertEinheit(0.0M, (BasisEinheit)));
			}
			else
			{
				// Without a base article nothing is converted, and a missing withdrawal shows as
				// zero in the required quantity's current unit.
				TLvi.SubItems[chLagerEntnommen.Index].Text = (entnommeneMenge != null) ?
					Format.NKSMinAnzeigeWE(entnommeneMenge) : Format.NKSMinAnzeigeWE(new WertEinheit(0.0M, BGPos.MengeKummuliert.AktEinheit));
			}
			// Clamping comes after the subtraction: planned 10 and withdrawn 12 give -2, which is
			// stored and passed on as 0.
			if (BGPos.MengeKummuliert.Wert < 0.0M)
				BGPos.MengeKummuliert.Wert = 0.0M;

			if (BGPos.Technologie != null && null != BGPos.Technologie.BasisArtikel)
			{
				Einheit BasisEinheit = BGPos.Technologie.BasisArtikel.PPSEinheit;
				decimal BasisFaktor = BGPos.Technologie.BasisArtikel.FaktorLagerZuPPS;
				WertEinheit kum = BGPos.MengeKummuliert;

				// Only the displayed text uses the converted local kum; CreateAnzeige is passed
				// BGPos.MengeKummuliert.
				kum = WertEinheitinStandardPPSEinheit(BasisEinheit, BasisFaktor, kum);
				TLvi.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(kum);
			}
			else
			{
				TLvi.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(BGPos.MengeKummuliert);
			}
			// The planning list is passed to CreateAnzeige empty.
			List<Planung> lagerpl = new List<Planung>();
			LagerBereich LagerB = null;
			LagerInfoMAC LI = null;
			LagerInfoMAC LIKum = null;
			// Stock info is fetched only for a stock-managed base article; otherwise LI, LIKum and
			// LagerB stay null. LI is queried for the storage of the position's storage area,
			// LIKum for the same default variant with no storage given.
			if (BGPos.Technologie != null && null != BGPos.Technologie.BasisArtikel && BGPos.Technologie.BasisArtikel.Bestandführung)
			{
				LagerB = BGPos.GetLagerBereich();
				LI = GetLagerInfo(BGPos.Technologie.BasisArtikel.DefaultVariante.ID, LagerB.Lager
					, HT_LagerInfo, false, 0);
				LIKum = GetLagerInfo(BGPos.Technologie.BasisArtikel.DefaultVariante.ID, null
					, HT_LagerInfo, false, 0);
			}
			CreateAnzeige(TLvi, BGPos, LI, LIKum, LagerB, BGPos.MengeKummuliert, lagerpl
				, dispoDate, UnterAuftrag);
			return true;
		}

		/// <summary>
		/// Material counterpart of the assembly filler, adding customer-supplied and direct-article
		/// handling and never passing a sub-order; every path returns true.
		/// </summary>
		private bool FillMaterialLagerÜbersicht(TreeListViewItem TLvi, FertigungsauftragPosition FAP,
			MaterialPosition MatPos, Hashtable HT_LagerInfo, Hashtable HT_DispoDaten)
		{
			string Bezeichnung2 = "";
			string Nummer2 = "";
			// Any exception while reading the article's texts is swallowed, leaving both texts
			// empty.
			try
			{
				if (null != MatPos.Artikel)
				{
					// The article description goes into the second-name column.
					Bezeichnung2 = MatPos.Artikel.Beschreibung;
					Nummer2 = MatPos.Artikel.Artikelnummer2;
				}
			}
			catch { }
			TLvi.SubItems[chLagerBez2.Index].Text = Bezeichnung2;
			TLvi.SubItems[chLagerBez.Index].Text = MatPos.PrintBezeichnung;
			TLvi.SubItems[chLagerNummer.Index].Text = MatPos.PrintNummer;
			TLvi.SubItems[chLagerNummer2.Index].Text = Nummer2;
			TLvi.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;
			// Customer-supplied material gets the translated "KB" suffix on its type text.
			if (MatPos.IsKundenbeistellung)
				TLvi.SubItems[chLagerTyp.Index].Text += " (" + Sprachtools.Translate("KB") + ")";
			// Image indices differ from the quantity parts list: material rows use 4 here and
			// assembly rows 5.
			TLvi.ImageIndex = 4;
			DateTime DispoDate = GetDispoDate(MatPos.MatZuOrdnungID, FAP, HT_DispoDaten);
			TLvi.SubItems[chLagerDatum.Index].Text = DispoDate.ToShortDateString();
			TLvi.SubItems[chLagerDatum.Index].Tag = DispoDate;
			MatPos.MengeKummuliert = FAP.SollMenge;

			WertEinheit entnommeneMenge = EntnahmeEinlagerungZuo.GetEntnommeneMenge(this.aktFertigungsauftrag, MatPos);
			if (ValidWertEinheiten(entnommeneMenge, MatPos.MengeKummuliert))
				MatPos.MengeKummuliert -= entnommeneMenge;
			// Without an article or base article the quantities stay in their own unit and are
			// not converted.
			bool hatBasisArtikel = null != MatPos.Artikel && null != MatPos.Artikel.BasisArtikel;
			Einheit BasisEinheit = hatBasisArtikel ? MatPos.Artikel.BasisArtikel.PPSEinheit : MatPos.MengeKummuliert.AktEinheit;
			// The 0 factor is never used, because every conversion below is guarded by
			// hatBasisArtikel.
			decimal BasisFaktor = hatBasisArtikel ? MatPos.Artikel.BasisArtikel.FaktorLagerZuPPS : 0.0M;

			if (entnommeneMenge != null)
			{
				if (hatBasisArtikel)
					entnommeneMenge = WertEinheitinStandardPPSEinheit(BasisEinheit, BasisFaktor, entnommeneMenge);
				TLvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(entnommeneMenge);
			}
			else
				TLvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(
					new WertEinheit(0.0M, (BasisEinheit)));
			//Die Menge ist immer positiv in der Liste auszugeben
			if (MatPos.MengeKummuliert.Wert < 0.0M)
				MatPos.MengeKummuliert.Wert = 0.0M;

			WertEinheit kum = MatPos.MengeKummuliert;
			if (hatBasisArtikel)
				kum = WertEinheitinStandardPPSEinheit(BasisEinheit, BasisFaktor, kum);
			TLvi.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(kum);

			List<Planung> lagerpl = new List<Planung>();
			LagerBereich LagerB = null;
			LagerInfoMAC LI = null;
			LagerInfoMAC LIKum = null;
			// Direct articles and articles without stock management get no stock info. For
			// customer-supplied material the query also passes the flag and the current order ID,
			// or 0 without an order, and LIKum reuses LI instead of running a second query.
			if (!MatPos.IsDirektArtikel && hatBasisArtikel && MatPos.Artikel.BasisArtikel.Bestandführung)
			{
				LagerB = MatPos.GetLagerBereich();
				LI = GetLagerInfo(MatPos.Artikel.ID, LagerB.Lager, HT_LagerInfo, MatPos.IsKundenbeistellung
					, aktFertigungsauftrag == null ? 0 : aktFertigungsauftrag.ID );
				LIKum = (MatPos.IsKundenbeistellung) ? LI : GetLagerInfo(MatPos.Artikel.ID, null
																, HT_LagerInfo, false, 0);
			}
			CreateAnzeige(TLvi, MatPos, LI, LIKum, LagerB, MatPos.MengeKummuliert, lagerpl
				, DispoDate, null);
			return true;
		}

		/// <summary>
		/// Per-position callback for the structured stock overview; assignment-backed positions
		/// take the result of the assembly or material filler.
		/// </summary>
		private bool FillStrukturLagerÜbersichtItem(TreeListViewItem TLvi, FertigungsauftragPosition FAP,
			Hashtable HT_LagerInfo, Hashtable HT_DispoDaten)
		{
			if (FAP.Typ == FAPositionsTyp.Technologie)
			{
				// A technology position with an assignment is filled only when that assignment is
				// a BaugruppenPosition; any other assignment type ends at the final return false.
				MatZuordnungBase matZO = GetMatZuordnungsBase(FAP);

				if (matZO != null)
				{
					if (matZO is BaugruppenPosition)
					{
						return FillBaugruppenLagerÜbersicht(TLvi, FAP, matZO as BaugruppenPosition
							, HT_LagerInfo, HT_DispoDaten);
					}
				}
				else
				{
					// Without an assignment, the row is filled from the order position's own data
					// with image 0.
					TLvi.SubItems[chLagerBez.Index].Text = FAP.Bezeichnung;
					TLvi.SubItems[chLagerBez2.Index].Text = FAP.Bezeichnung2;
					TLvi.SubItems[chLagerNummer.Index].Text = FAP.PositionsNummerText;
					TLvi.SubItems[chLagerNummer2.Index].Text = (null != FAP.WaWiArtikel) ? FAP.WaWiArtikel.Artikelnummer2 : "";
					TLvi.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
					TLvi.ImageIndex = 0;
					//Sortierung der Unterknoten
					foreach (TreeListViewItem TLv in TLvi.Items)
					{
						SortTreeListViewItems(TLv);
					}
					return (TLvi.Items.Count > 0);
				}
			}
			else if (FAP.Typ == FAPositionsTyp.Arbeitsgang)
			{
				// A work-step position without a technology position or work step gets no texts
				// and returns false.
				if (FAP.TechPosition != null && FAP.TechPosition.Arbeitsgang != null)
				{
					TLvi.SubItems[chLagerBez.Index].Text = FAP.TechPosition.Arbeitsgang.Bezeichnung;
					TLvi.SubItems[chLagerNummer.Index].Text = FAP.TechPosition.Arbeitsgang.ArbeitsgangNummer;
					TLvi.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Arbeitsgang.Bezeichnung;
					TLvi.ImageIndex = 6;
					//Sortierung der Unterknoten
					foreach (TreeListViewItem TLv in TLvi.Items)
					{
						SortTreeListViewItems(TLv);
					}
					return (TLvi.Items.Count > 0);
				}
			}
			else if (FAP.Typ == FAPositionsTyp.Material)
			{
				// A material position is filled by the material or the assembly filler, depending
				// on the runtime type of its assignment.
				MatZuordnungBase matZO = GetMatZuordnungsBase(FAP);
				if (matZO != null)
				{
					if (matZO is MaterialPosition)
					{
						return FillMaterialLagerÜbersicht(TLvi, FAP, matZO as MaterialPosition
							, HT_LagerInfo, HT_DispoDaten);
					}
					else if (matZO is BaugruppenPosition)
					{
						return FillBaugruppenLagerÜbersicht(TLvi, FAP, matZO as BaugruppenPosition
							, HT_LagerInfo, HT_DispoDaten);
					}
				}
			}
			// Any other position type, or an assignment of neither type, returns false and leaves
			// the row unfilled.
			return false;
		}
	}
}
