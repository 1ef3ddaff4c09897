/*
 * Fills the quantity and stock tree views of the control and works out how much of an article's
 * stock a production order can still draw. ShowMengenStückliste drains the shared materialien and
 * baugruppen lists, merging equal positions into one row with a summed cumulative quantity. The
 * FIFO methods walk planning or reservation entries in order, add up what earlier entries claim,
 * and report what is left for the given order and material position. GetLagerInfo caches stock
 * lookups in a caller-owned hashtable. The mouse-move, timer-tick and tooltip handlers share the
 * stored mouse position and the last hovered row, so a tooltip appears only once the pointer
 * rests.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.SpecialControls.TreeListView;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System.Collections.Generic;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Controls
{
	public partial class MengenAuswertControl : ZephirUserControl, WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.BaseControls.IEmptyableControl
	{
		#region private Methoden

		/// <summary>
		/// shows the Artikel of this MengenStueckliste
		/// </summary>
		/// <param name="TLviParent"></param>
		private void ShowMengenStückliste(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLviParent)
		{
			WertEinheit WEMenge = null;
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLvi;
			// Each pass takes the first remaining material and removes it along with all its
			// duplicates, so the loop empties materialien; calling this again adds no material
			// rows until the list is refilled.
			while (materialien.Count > 0)
			{
				MaterialPosition matPos = (MaterialPosition)materialien[0];
				materialien.RemoveAt(0);
				WEMenge = matPos.MengeKummuliert;
				// alle gleiche Materialien anhängen an ersten und WertEinheit aufsummieren
				for (int i = 0; i < materialien.Count; i++)
				{
					MaterialPosition NextMatPos = (MaterialPosition)materialien[i];
					// A later position is merged only if it is not a direct article and has the
					// same variant ID; the first position of a group is taken whatever its own
					// direct-article flag.
					if (!NextMatPos.IsDirektArtikel && NextMatPos.VariantenID == matPos.VariantenID)
					{
						// matPos now points at the merged duplicate, so the row's texts come from
						// the last duplicate found, while the quantity is the sum of all of them.
						matPos = (MaterialPosition)materialien[i];
						materialien.RemoveAt(i);
						// Stepping back one index makes the element that moved into slot i after
						// RemoveAt be checked too instead of skipped.
						i--;
						// Example: three positions of variant 7 with 2, 3 and 4 give one row whose
						// cumulative quantity is the WertEinheit sum 9.
						WEMenge = WEMenge + matPos.MengeKummuliert;
					}
				}
				// Sizing the text array to the column count makes every SubItems index used below
				// exist.
				TLvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count], false);
				TLvi.Tag = null;
				string artBezeichnung = string.Empty;
				string artNummer = string.Empty;
				// Any exception while reading the article is swallowed, leaving the description,
				// article number and drawing number empty.
				try
				{
					if (matPos.Artikel != null)
					{
						artBezeichnung = matPos.Artikel.Beschreibung;
						artNummer = matPos.Artikel.Artikelnummer2;
						if (matPos.Artikel.BasisArtikel is object) TLvi.SubItems[chZeichnNr.Index].Text = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
					}
				}
				catch { }
				TLvi.SubItems[chBezeichnung2.Index].Text = artBezeichnung;
				TLvi.SubItems[chBezeichnung.Index].Text = matPos.PrintBezeichnung + "";
				TLvi.SubItems[chNummer.Index].Text = matPos.PrintNummer + "";
				TLvi.SubItems[chNummer2.Index].Text = artNummer;
				if (matPos.IsKundenbeistellung)
				{
					// Customer-supplied material gets the translated "KB" marker after the type
					// name.
					TLvi.SubItems[chTyp.Index].Text = WindowsControlLibrary.Interfaces.FAPositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KB") + ")";
				}
				else
				{
					TLvi.SubItems[chTyp.Index].Text = WindowsControlLibrary.Interfaces.FAPositionsTyp.Material.Bezeichnung;
				}
				// Merged rows show only the cumulative quantity, so the variable and fixed columns
				// get a dash.
				TLvi.SubItems[chMengeVar.Index].Text = "-";
				TLvi.SubItems[chMengeFix.Index].Text = "-";
				TLvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(WEMenge);
				// Image 1 marks material rows, image 0 marks assembly rows below.
				TLvi.ImageIndex = 1;
				TLviParent.Items.Add(TLvi);
			}

			// Drains baugruppen the same way as the material loop, merging by technology number
			// instead of variant ID.
			while (baugruppen.Count > 0)
			{
				BaugruppenPosition BgruppenPos = (BaugruppenPosition)baugruppen[0];
				baugruppen.RemoveAt(0);
				WEMenge = BgruppenPos.MengeKummuliert;
				// alle gleiche Baugruppen anhängen an ersten und WertEinheiten aufsummieren
				for (int i = 0; i < baugruppen.Count; i++)
				{
					// Assemblies count as equal when their technologies share the same Nummer,
					// regardless of article or variant.
					if (((BaugruppenPosition)baugruppen[i]).Technologie.Nummer == BgruppenPos.Technologie.Nummer)
					{
						BgruppenPos = (BaugruppenPosition)baugruppen[i];
						baugruppen.RemoveAt(i);
						i--;
						WEMenge = WEMenge + BgruppenPos.MengeKummuliert;
					}
				}
				TLvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count], false);
				TLvi.Tag = null;
				var artBezeichnung = string.Empty;
				var artNumber = string.Empty;
				try
				{
					// A missing base article or default variant leaves the related texts empty
					// without skipping the article number.
					TLvi.SubItems[chZeichnNr.Index].Text = BgruppenPos.Technologie.BasisArtikel?.Zeichnungsnummer ?? string.Empty;
					artBezeichnung = BgruppenPos.Technologie.BasisArtikel?.DefaultVariante?.Beschreibung ?? string.Empty;
					// If Artikel throws here, the catch keeps whatever texts were already set and
					// the article number stays empty.
					artNumber = BgruppenPos.Artikel.Artikelnummer;
				}
				catch { }
				TLvi.SubItems[chBezeichnung2.Index].Text = artBezeichnung;
				TLvi.SubItems[chBezeichnung.Index].Text = BgruppenPos.Bezeichnung + "";
				TLvi.SubItems[chNummer.Index].Text = BgruppenPos.Nummer + "";
				TLvi.SubItems[chNummer2.Index].Text = artNumber;
				TLvi.SubItems[chTyp.Index].Text = WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie.Bezeichnung;
				TLvi.SubItems[chMengeVar.Index].Text = "-";
				TLvi.SubItems[chMengeFix.Index].Text = "-";
				TLvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(WEMenge);
				TLvi.ImageIndex = 0;
				TLviParent.Items.Add(TLvi);
			}
		}

		/// <summary>
		/// Sorts only the direct children of the given node in ascending order with the
		/// stock-overview comparer; a null node is ignored.
		/// </summary>
		private void sortLgerübersichtListViewItens(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLvi)
		{
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection ItemsCol;
			if (TLvi is object)
			{
				ItemsCol = TLvi.Items;
				ItemsCol.Comparer = new LagerübersichtListViewComparer();
				ItemsCol.Comparer.SortOrder = SortOrder.Ascending;
				ItemsCol.Sort(false);
			}
		}

		/// <summary>
		///  sortiert die einzelnen Teilknoten
		/// </summary>
		/// <param name="TLvi"></param>
		private void SortTreeListViewItems(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLvi)
		{
			if (TLvi is null)
				return;
			var treeListViewItemCollection = TLvi.Items;
			treeListViewItemCollection.Comparer = new FertigungsauftragListViewComparer();
			treeListViewItemCollection.Comparer.SortOrder = SortOrder.Ascending;
			treeListViewItemCollection.Sort(false);
		}

		/// <summary>
		/// Brings a quantity into the PPS unit: null yields an empty WertEinheit, a missing unit or
		/// a factor of zero or less returns the input unchanged. Across unit categories the value
		/// is multiplied by the factor and relabelled; within one category with a different name
		/// GetConverted is used. Example: 10 in a stock unit of another category with factor 2.5
		/// becomes 25 in the PPS unit.
		/// </summary>
		private WertEinheit WertEinheitinStandardPPSEinheit(WindowsControlLibrary.SpecialControls.Einheiten.Einheit EPPSEinheit, decimal DFaktorLagerZuPPS, WertEinheit WEPrüfen)
		{
			if (WEPrüfen == null)
			{
				WEPrüfen = new WertEinheit();
				return WEPrüfen;
			}
			if (EPPSEinheit == null || DFaktorLagerZuPPS <= 0.0M)
			{
				return WEPrüfen;
			}
			if (WEPrüfen.AktEinheit.Kategorie != EPPSEinheit.Kategorie)
			{
				// Einheiten nicht verträglich
				WEPrüfen = new WertEinheit(WEPrüfen.Wert * DFaktorLagerZuPPS, EPPSEinheit);
			}
			else
			{
				// Einheiten verträglich aber nicht gleich
				if (WEPrüfen.AktEinheit.Bezeichnung != EPPSEinheit.Bezeichnung)
				{
					// konvertiere WertEinheit
					WEPrüfen = WEPrüfen.GetConverted(EPPSEinheit);
				}
                // else: WertEinheit WEPrüfen hat Einheit der PPS-Mandanateneinstellung => OK
            }

			return WEPrüfen;
		} // WertEinheitinStandardPPSEinheit()
		/// <summary>
		/// Adds variable and fixed quantity; if only one is given it is returned as is, and both
		/// null throw.
		/// </summary>
		private static WertEinheit AddMengen(WertEinheit VarMenge, WertEinheit FixMenge, string Bezeichnung)
		{
			if (VarMenge == null && FixMenge == null)
				throw new ArgumentNullException();

			if ((VarMenge == null))
			{
				return FixMenge;
			}

			if ((FixMenge == null))
			{
				return VarMenge;
			}

			// An incompatible unit category only raises a message box naming the material; the
			// addition below still runs.
			if ((VarMenge.AktEinheit.Kategorie != FixMenge.AktEinheit.Kategorie))
			{
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die Einheiten für die variable und fixe Mengen im Material {0} sind nicht verträglich.", Bezeichnung), Sprachtools.S_Hinweis);
			}

			return VarMenge + FixMenge;
		}

		/// <summary>
		/// Berechnung der Verfügbarkeit für Materialien interner FE-Aufträge
		/// </summary>
		/// <param name="MatPosID"></param>
		/// <param name="LagerMenge">Primärbestand</param>
		/// <param name="Auftrag"></param>
		/// <returns></returns>
		public static decimal BerechneMaterialverfügbarkeitFIFO(int MatPosID, Fertigungsauftrag Auftrag, Artikel Artikel, decimal EntnahmeMenge, decimal LagerMenge, bool BStartDatum, Lager Lager, out decimal MengeMerken)
		{
			decimal Bestandmenge;
			decimal MengeSumme = 0.0M;
			bool WurdeEigenesPassendesMaterialGefunden = false;
			MengeMerken = 0.0M;
			// Iteration durch die einzelnen Aufträge
			if (Auftrag is object)
			{
				foreach (Lagerplanung Item in Fertigungsauftrag.GetLagerPlanung(Artikel, Lager, BStartDatum))
				{
					// A MatPosID of 0 works as "any position", so only a nonzero ID can mark the
					// own material as found.
					WurdeEigenesPassendesMaterialGefunden |= Item.MatPosID == MatPosID && MatPosID != 0;
					// Bestand reicht aus
					if (MengeSumme + Item.Menge >= LagerMenge)
					{
						// Bestand reicht aus um Bedarf eines fremden Auftrags zu decken
						if (Item.FertigungsauftragID != Auftrag.ID || (Item.MatPosID != MatPosID && MatPosID != 0 && Item.MatPosID != 0) )
						{
							return 0;
						}
						// wir sind die ersten, Bedarf quittieren
						Bestandmenge = LagerMenge - MengeSumme;
						// An own entry with zero quantity gets nothing even though stock would
						// remain.
						if (Item.Menge != 0)
						{
							return Bestandmenge;
						}
						return 0;
					}
					// Bestand reicht nichtaus 
					// anderer Auftrag bekommt nichts
					if (Item.FertigungsauftragID == Auftrag.ID)
					{
						// An own entry met before the stock runs out confirms the whole demand.
						if (Item.MatPosID == MatPosID || MatPosID == 0 || Item.MatPosID == 0)
						{
							// Bedarf gehört gleichem Auftrag oder keiner(:==0), voll bestätigen
							if (!WurdeEigenesPassendesMaterialGefunden)
							{
								// MengeMerken is set only while no entry with the own position ID
								// has been seen; in the exhausted-stock branch above it stays 0.
								MengeMerken = EntnahmeMenge;
							}
							return EntnahmeMenge;
						}
					}
					MengeSumme = MengeSumme + Item.Menge;
				}
			}
			// Without an order, or when no entry exhausted the stock, the order gets what is left,
			// capped at the demand.
			Bestandmenge = LagerMenge - MengeSumme;
			if (!WurdeEigenesPassendesMaterialGefunden)
			{
				MengeMerken = Math.Min(Bestandmenge, EntnahmeMenge);
			}
			// Zero demand returns 0 even if stock is left.
			if (EntnahmeMenge != 0)
			{
				return Math.Min(Bestandmenge, EntnahmeMenge);
			}
            else
            {
				return 0;
            }
            // nur Verfügbare Menge melden
        }

		/// <summary>
		/// Verfügbarkeit in Prozent für Materialien interner FE-Aufträge
		/// </summary>
		/// <param name="MatPosID"></param>
		/// <param name="LagerMenge">primärbestand</param>
		/// <param name="Auftrag"></param>
		/// <returns></returns>
		public static decimal BerechneMaterialverfügbarkeitFIFOprozent(int MatPosID, Fertigungsauftrag Auftrag, Artikel Artikel, decimal EntnahmeMenge, decimal LagerMenge, bool BStartDatum, Lager Lager, out decimal MengeMerken)
		{
			MengeMerken = 0.0M;
			if (EntnahmeMenge == 0)
			{
				return 0;
			}
			return BerechneMaterialverfügbarkeitFIFO(MatPosID, Auftrag, Artikel, EntnahmeMenge, LagerMenge, BStartDatum, Lager, out MengeMerken) / EntnahmeMenge * 100.0M;
		}

		/// <summary>
		///  Verfügbarkeit in Prozent für Materialien von Kundenbestellungsfertigungsaufträgen
		/// </summary>
		/// <param name="Entnahmemenge">Bedarfsmenge</param>
		/// <param name="Bestandmenge">Primärbestand</param>
		/// <param name="Auftrag"></param>
		/// <returns></returns>
		public static decimal BerechneMatVerfügbarkeitKBSFIFO(int Mpid, Artikel Artikel, Fertigungsauftrag Auftrag, Lager Lager, decimal Bestandmenge, int Kundenid, decimal Entnahmemenge, out decimal Mengenmerken)
		{
			decimal Bestand;
			decimal MengeSumme = 0.0M;
			bool WurdeEigenesPassendesMaterialGefunden = false;
			Mengenmerken = 0.0M;
			if (Auftrag is object)
			{
				if (Auftrag.Art == WindowsControlLibrary.Interfaces.FertigungsauftragArt.Kundenauftrag)
				{
					// Iteration durch die einzelnen Aufträge
					foreach (Lagerplanung PW in GetLagerReservierungen(Artikel, Kundenid, Lager, LagerplanungsTyp.Reserviert))
					{
						// As above, a position ID of 0 matches any position, and only a nonzero
						// one counts as finding the own material.
						WurdeEigenesPassendesMaterialGefunden |= PW.MatPosID == Mpid && Mpid != 0;
						// Bestand reicht aus
						if (MengeSumme + PW.Menge >= Bestandmenge)
						{
							// Bestand reicht aus um Bedarf eines fremden Auftrags zu decken
							if (PW.FertigungsauftragID != Auftrag.ID || (PW.MatPosID != Mpid && Mpid != 0 && PW.MatPosID != 0))
							{
								return 0;
							}
							// wir sind die ersten, Bedarf quittieren
							Bestand = Bestandmenge - MengeSumme;
							if (PW.Menge != 0)
							{
								return Bestand;
							}
							return 0;
						}
						// Bestand reicht nicht aus 
							// anderer Auftrag bekommt nichts
						if (PW.FertigungsauftragID == Auftrag.ID)
						{
							if (PW.MatPosID == Mpid || Mpid == 0 || PW.MatPosID == 0)
							{
								// Bedarf gehört gleichem Auftrag oder keiner(:==0), voll bestätigen
								if (!WurdeEigenesPassendesMaterialGefunden)
								{
									Mengenmerken = Entnahmemenge;
								}
								return Entnahmemenge;
							}
						}
						MengeSumme += PW.Menge;
					}
				}
			}
			// Reached when there is no order, the order is not a customer order, or no reservation
			// exhausted the stock.
			Bestand = Bestandmenge - MengeSumme;
			if (!WurdeEigenesPassendesMaterialGefunden)
			{
				Mengenmerken = Math.Min(Bestand, Entnahmemenge);
			}
			if (Entnahmemenge != 0)
			{
				return Math.Min(Bestand, Entnahmemenge);
			}
            else
            {
				return 0;
            }
            // Alle weiteren Fälle: nur Verfügbare Menge melden
        }

		/// <summary>
		/// gibt die Lagermenge des uebergebenen Artikels im Artikellager zurück
		/// </summary>
		/// <param name="ArtikelID">der Variante </param>
		/// <returns></returns>
		private static LagerInfoMAC GetLagerInfo(int ArtikelID, WaWi.Artikel.Lagerverwaltung.Lager Lager, Hashtable HT_Lagerinfo, bool Kundenbeistellung, int FAID)
		{
			Hashtable HT_Lager;
			var LagerID = Lager == null ? 0 : Lager.ID;
			if (Kundenbeistellung)
			{
				LagerID = -1;
			}
			// falls table noch nicht existiert -> erstellen
			if (HT_Lagerinfo.Contains(ArtikelID))
			{
				HT_Lager = (Hashtable)HT_Lagerinfo[ArtikelID];
			}
			else
			{
				HT_Lager = new Hashtable();
				// The inner table is registered before any lookup, so later calls for the same
				// article reuse it.
				HT_Lagerinfo.Add(ArtikelID, HT_Lager);
			}
			if (HT_Lager.Contains(LagerID))
			{
				return (LagerInfoMAC)HT_Lager[LagerID];
			}
			LagerInfoMAC LMac = Kundenbeistellung ? Lagerverwaltung.GetLagerBestandKundenbeistellungen(ArtikelID, 0, FAID) : Lagerverwaltung.GetLagerInfo(ArtikelID, Lager);
			// Storing the result avoids a second stock query for the same article and storage key.
			HT_Lager.Add(LagerID, LMac);
			return LMac;
		}

		/// <summary>
		/// Lädt die Lagerplanung
		/// </summary>
		/// <param name="Artikel"></param>
		/// <param name="Kundenid"></param>
		/// <param name="Lager"></param>
		/// <param name="Typ"></param>
		/// <returns></returns>
		public static List<Lagerplanung> GetLagerReservierungen(Artikel Artikel, int Kundenid, Lager Lager, LagerplanungsTyp Typ)
		{
			var lpList = new List<Lagerplanung>();
			string strSQL = "SELECT lagerplanungID " + "FROM (SELECT IF (fa.datewunschstart IS NULL, IF (fa.dateeingesteuert IS NULL, IF (fa.dateangelegt IS NULL, lp.datetermin, fa.dateangelegt), fa.dateeingesteuert), fa.dateWunschstart) AS dateStart, lp.lagerplanungid " + "FROM lagerplanung lp " + "LEFT JOIN Fertigungsauftrag fa ON lp.FertigungsauftragID = fa.AuftragID " + "JOIN feauftragbelegzuordnung faz ON faz.FeAuftragID= fa.AuftragID AND KundenID =" + Kundenid.ToString();
			// Only with a storage given are the entries limited to places in that storage
			// location, via storage place and storage area.
			if (Lager is object)
			{
				strSQL += " JOIN lagerplatz lplatz ON lplatz.lagerplatzid=lp.lagerplatzid JOIN lagerbereich lb ON lplatz.lagerbereichID=lb.lagerbereichid AND lb.lagerortid=" + Lager.ID;
			}

			strSQL += " WHERE lp.VariantenID=" + Artikel.VariantenID.ToString() + " AND lp.ePlanungstyp=" + Typ.ID + ") AS tabelle " + "ORDER BY dateStart ASC, lagerplanungID ASC";

			using (var readerEx = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
			{
				while (readerEx.Read())
				{
					// Each row is loaded as a full Lagerplanung by ID, one load per result row.
					lpList.Add(Lagerplanung.Load(readerEx.GetInt32(0)));
				}
			}

			return lpList;
		} // GetLagerReservierungen()
		#endregion private Methoden

		#region public Methoden

		/// <summary>
		/// Finds the technology position entry behind a production order position. Material
		/// positions match on material-assignment ID and technology position ID; technology
		/// positions match on the order article's variant ID. Returns the first match, or null if
		/// there is no technology position, the type is neither, or nothing matches.
		/// </summary>
		public static MatZuordnungBase GetMatZuordnungsBase(FertigungsauftragPosition FAP)
		{
            if (FAP.TechPosition != null)
            {
                if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material && FAP.TechPosition.MaterialCollection.Count > 0)
                {
                    foreach (MaterialPosition MatPos in FAP.TechPosition.MaterialCollection)
                    {
                        if (MatPos.MatZuOrdnungID == FAP.TechPosMatZuordnungID && MatPos.TechPosID == FAP.TechPosID)
                        {
                            return MatPos;
                        }
                    }
                }
                else if (FAP.Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie && FAP.TechPosition.BaugruppenCollection.Count > 0)
                {
                    foreach (BaugruppenPosition BgruppenPos in FAP.TechPosition.BaugruppenCollection)
                    {
                        if (BgruppenPos.VariantenID == FAP.WaWiArtikel.VariantenID)
                        {
                            return BgruppenPos;
                        }
                    }
                }

            }
			return null;

		}

		#endregion public Methoden // Abschluss von public Methoden

		#region private statische Methoden

		/// <summary>
		///  testet auf gleiche Einheiten
		/// </summary>
		/// <param name="WE1"></param>
		/// <param name="WE2"></param>
		/// <returns></returns>
		private static bool ValidWertEinheiten(WertEinheit WE1, WertEinheit WE2)
		{
			if ((WE1 == null || WE2 == null))
				return false;

			return WE1.AktEinheit.Kategorie == WE2.AktEinheit.Kategorie;
		}
		#endregion private statische Methoden

		#region Events
		#region Form
		/// <summary>
		/// A selection in the stock view takes precedence, so the quantity view's menu items are
		/// set only when the stock view has nothing selected; with no selection in either,
		/// visibility stays as it was.
		/// </summary>
		private void ContextMenu_Popup(System.Object sender, System.EventArgs e)
		{
			if (tlvLager.SelectedItems.Count != 0)
			{
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLvi = tlvLager.SelectedItems[0];

				// The article entry appears only for rows tagged with a material object or a
				// material assignment, the only tags the click handler can open.
				if (TLvi.Tag is MengenAuswertControl.MaterialClassforTreeListView || TLvi.Tag is Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase)
				{
					miArtikelLager.Visible = true;
					miSparator.Visible = true;
				}
				else
				{
					miArtikelLager.Visible = false;
					miSparator.Visible = false;
				}
			}
			else if (tlvAnsicht.SelectedItems.Count != 0)
			{
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLvi = tlvAnsicht.SelectedItems[0];

				if (TLvi.Tag is MengenAuswertControl.MengenStruct || TLvi.Tag is Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase)
				{
					miArtikelMengen.Visible = true;
					miSparatorMengen.Visible = true;
				}
				else
				{
					miArtikelMengen.Visible = false;
					miSparatorMengen.Visible = false;
				}
			}
		}

		/// <summary>
		/// Opens the article form for the selected row, checking the stock view first and then the
		/// quantity view; any exception is reported as a notification instead of reaching the
		/// caller.
		/// </summary>
		private void miArtikel_Click(object sende, EventArgs e)
		{
			try
			{
				if (tlvLager.SelectedItems.Count != 0)
				{
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLvi = tlvLager.SelectedItems[0];

					if (TLvi.Tag is MengenAuswertControl.MaterialClassforTreeListView)
					{
						MengenAuswertControl.MaterialClassforTreeListView MatParent = (MengenAuswertControl.MaterialClassforTreeListView)TLvi.Tag;

						using (ArtikelFormular Formular = new ArtikelFormular(false, MatParent.ArtikelNummer, "", false, true, 0/*nicht relevant */))
						{
							Formular.ShowDialog(this);
						}
					}
					else if (TLvi.Tag is Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase)
					{
						var artikel = ((MatZuordnungBase)TLvi.Tag).Artikel;
						// Assignment articles are opened only with an ID above 0, and their base
						// article ID is passed along.
						if (artikel.ID > 0)
						{
                            using (ArtikelFormular Formular = new ArtikelFormular(false, artikel.Artikelnummer, "", false, true, artikel.BasisArtikel.ID))
                            {
                                Formular.ShowDialog(this);
                            }
                        }
					}
				}
				else if (tlvAnsicht.SelectedItems.Count != 0)
				{
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLvi = tlvAnsicht.SelectedItems[0];

					if (TLvi.Tag is MengenAuswertControl.MengenStruct)
					{
						MengenAuswertControl.MengenStruct MatMengen = (MengenAuswertControl.MengenStruct)TLvi.Tag;

						using (ArtikelFormular Formular = new ArtikelFormular(false, MatMengen.Nummer, "", false, true, 0/*nicht relevant */))
						{
							Formular.ShowDialog(this);
						}
					}
					else if (TLvi.Tag is Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase)
					{
						var artikel = ((MatZuordnungBase)TLvi.Tag).Artikel;
						if (artikel.ID > 0)
                        {
                            using (ArtikelFormular Formular = new ArtikelFormular(false, artikel.Artikelnummer, "", false, true, artikel.BasisArtikel.ID))
                            {
                                Formular.ShowDialog(this);
                            }
                        }
					}
				}
			}
			catch (Exception ex)
			{
                ZephirEvents.Notification(ex, Sprachtools.Translate("Der Artikel konnte nicht geöffnet werden."));
			}
		}
		#endregion

		#region tlvLager Events

		/// <summary>
		/// Stopping and restarting the timer on every move means it ticks only after the pointer
		/// has rested for one interval.
		/// </summary>
		private void tlvLager_MouseMove(object sender, MouseEventArgs e)
		{
			// Aktuelle Position des Toolitp speichern
			toolTipMouseX = e.X;
			toolTipMouseY = e.Y;

			// Event auslösen
			toolTipTimer.Enabled = false;
			toolTipTimer.Start();
		}

		/// <summary>
		/// Answers with the tooltip text kept in the Tag of the availability-percent cell of the
		/// last hovered row, or clears the tooltip.
		/// </summary>
		private void tlvLager_RequestToolTip(object sender, WindowsControlLibrary.RequestToolTipEventArgs e)
		{
			if (toolTipListViewItem != null && toolTipListViewItem.SubItems[chLagerVerfügbarProzent.Index].Tag != null)
			{
				e.SetToolTip((string)toolTipListViewItem.SubItems[chLagerVerfügbarProzent.Index].Tag);
			}
			else
			{
				e.SetToolTip(null);
			}
		}

		/// <summary>
		/// Disabling the timer first makes each tick a one-shot, fired again only by the next mouse
		/// move.
		/// </summary>
		private void toolTipTimer_Tick(object sender, EventArgs e)
		{
			toolTipTimer.Enabled = false;
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem TLvi = tlvLager.GetItemAt(toolTipMouseX, toolTipMouseY);
			if (TLvi != null)
			{
				// Gleiches ListViewItem => nichts machen
				if (toolTipListViewItem == TLvi)
				{
					return;
				}
				toolTipListViewItem = TLvi;
				RequestToolTipEventArgs rt = new RequestToolTipEventArgs(TLvi);
                // The tooltip closes on its own after 2000 milliseconds.
                rt.AutoPopDelay = 2000;
				string strTag = (string)TLvi.SubItems[chLagerVerfügbarProzent.Index].Tag;
				if (TLvi != null && null != strTag && strTag != "")
				{
					rt.SetToolTip((string)TLvi.SubItems[chLagerVerfügbarProzent.Index].Tag);
                }
				else
				{
					// Rows without a text clear the tooltip, handing over the previous text, and
					// then reset it.
					rt.Oldtext = strOldText;
					rt.SetToolTip(null);
					strOldText = string.Empty;
				}
			}
			else
			{
				// Off any row the tooltip is cleared the same way; the last hovered row is kept,
				// so returning to it shows nothing new.
				new RequestToolTipEventArgs(TLvi) {Oldtext = strOldText}.SetToolTip(null);
				strOldText = string.Empty;
			}
		}
		#endregion tlvLager Events
		#endregion Events

		protected override void Dispose(bool disposing)
		{
			// Only on explicit disposal are the designer components released before the base class
			// cleans up.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
