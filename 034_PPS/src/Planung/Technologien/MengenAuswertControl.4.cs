/*
 * Fills the rows of two tree-list views for a production order's positions. The quantity view
 * shows variable, fixed, scrap and cumulative quantities. The stock view shows stock,
 * reservations, orders, withdrawals and a FIFO availability percentage. Each view has a dispatch
 * method that switches on the position type (technology, work step, material) and passes material
 * or assembly assignments to a filler that writes cell texts by column index. The stock path
 * shares the caller's hashtables: GetDispoDate reads cached dates from ht_DispoDaten and adds new
 * ones, and FillMaterialLagerÜbersicht writes the remaining quantity back into the material
 * position and lowers the stock held in the LagerInfo objects.
 */
using WindowsControlLibrary.Misc;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Technologien
{
	public partial class MengenAuswertControl : WindowsControlLibrary.FenvitoUserControl, WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.BaseControls.IEmptyableControl
	{
		#region Kapazität

		/// <summary>
		/// Fills one row of the quantity view according to fap.Typ. The result is true only when
		/// the row shows material data or already has child rows, and false for every other
		/// position type.
		/// </summary>
		private bool FillStrukturStückListeItem (TreeListViewItem tlvi, PPS.Fertigungsaufträge.FertigungsauftragPosition fap, Hashtable verplantesMaterial, Hashtable ht_DispoDaten)
		{						
			// The technology's own texts are written first, so a linked material or assembly
			// assignment can then overwrite the texts, type and icon.
			if (fap.Typ == PositionsTyp.Technologie)
			{
				tlvi.SubItems[chBezeichnung.Index].Text = fap.Bezeichnung;
				tlvi.SubItems[chBezeichnung2.Index].Text = fap.Bezeichnung2;
				tlvi.SubItems[chNummer.Index].Text = fap.PositionsNummerText;
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
				tlvi.ImageIndex = 0;

				MatZuordnungBase matBase = GetMatZuordnungsBase(fap);
				bool childMaterial = FillStrukturListenMaterialItem(tlvi, matBase, fap);
				//sortiere eine Ebene tiefer
				foreach (TreeListViewItem tlviPos in tlvi.Items)
				{
					// Each direct child is passed on, so the order of tlvi's own children stays as
					// it is and only the level below them is sorted.
					SortTreeListViewItems(tlviPos);
				}
				// A technology with no material assignment and no child rows returns false.
				return (childMaterial || tlvi.Items.Count > 0);
			}
			else if (fap.Typ == PositionsTyp.Arbeitsgang)//wg. FAP.Type Verschieben
			{
				// Requires fap.TechPosition and its Arbeitsgang to be set; there is no null check
				// on this path.
				tlvi.SubItems[chBezeichnung.Index].Text = fap.TechPosition.Arbeitsgang.Bezeichnung;
				tlvi.SubItems[chNummer.Index].Text = fap.TechPosition.Arbeitsgang.ArbeitsgangNummer;
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Arbeitsgang.Bezeichnung;
				tlvi.ImageIndex = 6;
				//sortiere eine Ebene tiefer
				foreach (TreeListViewItem tlviPos in tlvi.Items)
				{
					SortTreeListViewItems(tlviPos);
				}
				// A work step row counts as content only through its children.
				return (tlvi.Items.Count > 0);
			}
			else if (fap.Typ == PositionsTyp.Material)
			{
				// The whole material row comes from the assignment; if none is found, the result
				// is false and the row is left unfilled.
				MatZuordnungBase matBase = GetMatZuordnungsBase(fap);
				return FillStrukturListenMaterialItem(tlvi, matBase, fap);
			}
			else
			{
				return false;
			}
		} 
 
		/// <summary>
		/// Writes texts and the four quantities for a material or assembly assignment. It returns
		/// false, without touching the row, when matBase or fap is null or matBase is neither
		/// subtype.
		/// </summary>
		private bool FillStrukturListenMaterialItem(TreeListViewItem tlvi, MatZuordnungBase matBase, PPS.Fertigungsaufträge.FertigungsauftragPosition fap)
		{
			if (matBase != null && fap != null)
			{
				if (matBase is MaterialPosition)
				{
					MaterialPosition matPos = matBase as MaterialPosition;
					string varBeschreibung = "";
					
					// Failures while reading the article are swallowed, so a partly loaded article
					// still gives a row with an empty second description.
					try
					{
						if (matPos.Artikel!=null)
						{
							varBeschreibung = matPos.Artikel.Beschreibung;
							if (matPos.Artikel.BasisArtikel != null)
							{
								tlvi.SubItems[chZeichnNr.Index].Text = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
							}
						}
					}
					catch
					{
					}
								
					tlvi.SubItems[chBezeichnung2.Index].Text = varBeschreibung;
					tlvi.SubItems[chBezeichnung.Index].Text = matPos.PrintBezeichnung;
					tlvi.SubItems[chNummer.Index].Text = matPos.PrintNummer;						
					// Customer-supplied material gets a translated suffix on the type text.
					if (matPos.IsKundenbeistellung) 
					{
						tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KBS") + ")";
					} 
					else
					{
						tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
					}

					WertEinheit varMenge, fixMenge, effAusschuss, weFapSollMenge;
					// All four values come back in the PPS unit of the article and are formatted
					// with the minimum decimal places.
					BerechneMaterialMengen(matPos, fap, out varMenge, out fixMenge, out effAusschuss, out weFapSollMenge);

					tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(varMenge);
					tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(fixMenge);
					tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(effAusschuss);
					tlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(weFapSollMenge);
					tlvi.ImageIndex = 5;
					return true;
				}
				else if (matBase is BaugruppenPosition)
				{
					BaugruppenPosition bgPos = matBase as BaugruppenPosition;
			
					string varBeschreibung = "";
					try
					{
						// Any null in this chain is caught; the drawing number keeps its previous
						// text and the description stays empty.
						tlvi.SubItems[chZeichnNr.Index].Text = bgPos.Technologie.BasisArtikel.Zeichnungsnummer;
						varBeschreibung = bgPos.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
					}
					catch
					{
					}					
					
					tlvi.SubItems[chBezeichnung2.Index].Text = varBeschreibung;

					tlvi.SubItems[chBezeichnung.Index].Text = bgPos.Bezeichnung;						
					tlvi.SubItems[chNummer.Index].Text = bgPos.Nummer;						
					// Assembly rows are labelled with the technology type text, not the material
					// one.
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;						

					WertEinheit varMenge, fixMenge, effAusschuss, weFapSollMenge;
					BerechneMaterialMengen(bgPos, fap, out varMenge, out fixMenge, out effAusschuss, out weFapSollMenge);

					tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(varMenge);
					tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(fixMenge);
					tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(effAusschuss);
					tlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(weFapSollMenge);

					tlvi.ImageIndex = 4;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Computes quantities in the article's PPS unit. The target is fap.SollMenge, and the
		/// fixed part is MengeFix, or zero when it is absent. The variable part is target minus
		/// fixed, floored at zero. Expected scrap uses the quota of the work step's Eigenleistung,
		/// which must be non-null. Every branch assigns all out values and returns true.
		/// </summary>
		private bool BerechneMaterialMengen(MatZuordnungBase matBase, PPS.Fertigungsaufträge.FertigungsauftragPosition fap, out WertEinheit varMenge, out WertEinheit geplantFix, out WertEinheit erwAusschuss, out WertEinheit weFapSollMenge)
		{
			if (matBase is MaterialPosition)
			{
				MaterialPosition matPos = matBase as MaterialPosition;
							
				decimal AusschussFix = fap.TechPosition.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
				decimal AusschussQuote = fap.TechPosition.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;

				// Direct articles have no master article, so the unit comes from their variable
				// quantity and the conversion factor is 1.
				Einheit ppsEinheit = matPos.IsDirektArtikel ? matPos.GetMengeVar().AktEinheit : matPos.Artikel.BasisArtikel.PPSEinheit;
				decimal vkEppsE = matPos.IsDirektArtikel ? 1 : matPos.Artikel.BasisArtikel.FaktorVkZuPPS;
				weFapSollMenge = new WertEinheit(fap.SollMenge);
				weFapSollMenge = WertEinheitinStandardPPSEinheit(ppsEinheit, vkEppsE, weFapSollMenge);
					
				// Eine fixe Menge ist nur vorhanden, wenn es sich um kein UPPB oder UPVB handelt
				if (matPos.MengeFix != null)
				{
					geplantFix = WertEinheitinStandardPPSEinheit(ppsEinheit, vkEppsE, matPos.MengeFix);
				}
				else
				{
					geplantFix = new WertEinheit(0.0M, ppsEinheit);
				}
				// Example: target 100 and fixed 30 give 70; a fixed 120 gives -20, which is set to
				// 0.
				varMenge = weFapSollMenge - geplantFix;
				if (varMenge.Wert < 0)
					varMenge.Wert = 0;

				// With quota 5 and target 100: on a production-quantity basis, scrap is 5*100/100
				// = 5. Otherwise the target is treated as already containing the scrap, giving
				// 5*100/105 ≈ 4.76.
				if (fap.FEAuftrag.AusschussNachProduktionsmenge)
				{
					erwAusschuss = AusschussQuote * weFapSollMenge / 100;
				}
				else
				{
					erwAusschuss = AusschussQuote * weFapSollMenge / (100 + AusschussQuote);
				} 

				return true;

			}
			else if (matBase is BaugruppenPosition)
			{
				BaugruppenPosition matPos = matBase as BaugruppenPosition;
				
				decimal AusschussFix = fap.TechPosition.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
				decimal AusschussQuote = fap.TechPosition.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;

				// Assemblies load their variant by VariantenID, because the unit and factor come
				// from its master article. A missing variant or master article throws, which
				// aborts filling the row.
				WaWi.Artikel.Artikelstamm.Artikel variante = WaWi.Artikel.Artikelstamm.Artikel.Load(matPos.VariantenID);
				if (variante == null || variante.BasisArtikel == null)
					throw new Exception(Sprachtools.Translate("Für die Baugruppe {0} wurde kein Stammartikel gefunden!", matPos.Bezeichnung));

				Einheit ppsEinheit = variante.BasisArtikel.PPSEinheit;
				decimal vkEppsE = variante.BasisArtikel.FaktorVkZuPPS;
				weFapSollMenge = new WertEinheit(fap.SollMenge);
				weFapSollMenge = WertEinheitinStandardPPSEinheit(ppsEinheit, vkEppsE, weFapSollMenge);
					
				// Eine fixe Menge ist nur vorhanden, wenn es sich um kein UPPB oder UPVB handelt
				if (matPos.MengeFix != null)
				{
					geplantFix = WertEinheitinStandardPPSEinheit(ppsEinheit, vkEppsE, matPos.MengeFix);
				}
				else
				{
					geplantFix = new WertEinheit(0.0M, ppsEinheit);
				}
				varMenge = weFapSollMenge - geplantFix;
				if (varMenge.Wert < 0)
					varMenge.Wert = 0;

				// Assembly scrap always uses the production-quantity formula, whatever
				// AusschussNachProduktionsmenge says.
				erwAusschuss = AusschussQuote * weFapSollMenge / 100;

				return true;

			}
			else
			{
				// Other subtypes get empty values, yet the method still returns true below.
				varMenge = new WertEinheit();
				geplantFix = new WertEinheit();
				erwAusschuss = new WertEinheit();
				weFapSollMenge = new WertEinheit();
			}
							
			return true;
		}
		#endregion Kapazität

		#region Lagerübersicht
		/// <summary>
		/// Fills one row of the stock view. A technology with an assembly assignment and a material
		/// with a material or assembly assignment go to the specialised fillers. A technology
		/// without any assignment shows its own texts. A work step is filled only when TechPosition
		/// and Arbeitsgang exist. Every other case returns false.
		/// </summary>
		private bool FillStrukturLagerÜbersichtItem (TreeListViewItem tlvi, PPS.Fertigungsaufträge.FertigungsauftragPosition fap, Hashtable ht_LagerInfo, Hashtable ht_DispoDaten)
		{	
			if (fap.Typ == PositionsTyp.Technologie)
			{
				MatZuordnungBase matBase = GetMatZuordnungsBase(fap);
				if (matBase != null)
				{
					// A technology whose assignment is not an assembly falls through to false with
					// no texts written.
					if (matBase is BaugruppenPosition)
						return FillBaugruppenLagerÜbersicht(tlvi, fap, matBase as BaugruppenPosition, ht_LagerInfo, ht_DispoDaten);
				}
				else
				{
					tlvi.SubItems[chBezeichnung.Index].Text = fap.Bezeichnung;
					tlvi.SubItems[chBezeichnung2.Index].Text = fap.Bezeichnung2;
					tlvi.SubItems[chNummer.Index].Text = fap.PositionsNummerText;
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
					tlvi.ImageIndex = 0;

					//sortiere eine Ebene tiefer
					foreach (TreeListViewItem tlviPos in tlvi.Items)
					{
						SortTreeListViewItems(tlviPos);
					}
					return (tlvi.Items.Count > 0);
				}
			}
			else if (fap.Typ == PositionsTyp.Arbeitsgang && fap.TechPosition != null && fap.TechPosition.Arbeitsgang != null)//wg. FAP.Type Verschieben
			{
				tlvi.SubItems[chBezeichnung.Index].Text = fap.TechPosition.Arbeitsgang.Bezeichnung;
				tlvi.SubItems[chNummer.Index].Text = fap.TechPosition.Arbeitsgang.ArbeitsgangNummer;
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Arbeitsgang.Bezeichnung;
				tlvi.ImageIndex = 6;

				//sortiere eine Ebene tiefer
				foreach (TreeListViewItem tlviPos in tlvi.Items)
				{
					SortTreeListViewItems(tlviPos);
				}
				return (tlvi.Items.Count > 0);
			}
			else if (fap.Typ == PositionsTyp.Material)
			{
				MatZuordnungBase matBase = GetMatZuordnungsBase(fap);
				if (matBase != null)
				{
					if (matBase is MaterialPosition)
						return FillMaterialLagerÜbersicht(tlvi, fap, matBase as MaterialPosition, ht_LagerInfo, ht_DispoDaten);
					else if (matBase is BaugruppenPosition)
						return FillBaugruppenLagerÜbersicht(tlvi, fap, matBase as BaugruppenPosition, ht_LagerInfo, ht_DispoDaten);
				}
			}
			return false;
		} 

		/// <summary>
		/// ermittelt das eigentliche Startdatum aus der Dispo
		/// </summary>
		/// <param name="matPosID">Key für HashTable</param>
		/// <param name="ht_DispoDaten">Globale HashTable für die Dispodaten</param>
		private DateTime GetDispoDate(int matPosID, PPS.Fertigungsaufträge.FertigungsauftragPosition fap, Hashtable ht_DispoDaten)
		{
			// Lookup order: first the material assignment's own entry, then the entry of its tech
			// position stored under the negated TechPosID, so both kinds of key share one table.
			DateTime arbeitsgangEnde = DateTime.MinValue;
			if (ht_DispoDaten.Contains(matPosID))
			{
				arbeitsgangEnde = (DateTime)ht_DispoDaten[matPosID];
			}
			else if (ht_DispoDaten.Contains(-fap.TechPosID))
			{
				arbeitsgangEnde = (DateTime)ht_DispoDaten[-fap.TechPosID];
			}
			else
			{
				// Without a cached date, the start of the scheduled work step is used. If the step
				// is not scheduled, the order's desired start is used, but a missing desired start
				// or one before the database's current date yields that current date instead.
				DateTime today = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
				PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.TerminierterArbeitsgang terminierteAG = PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.TerminierterArbeitsgang.GetTerminierteAGbyTechPos(fap.TechPosID);
				if (terminierteAG == null)
				{
					if (fap.FEAuftrag.WunschStart == null || fap.FEAuftrag.WunschStart.Date < today)
					{
						arbeitsgangEnde = today;
					}
					else
					{
						DateTime wunschstart = fap.FEAuftrag.WunschStart.Date;
						arbeitsgangEnde = wunschstart.Date;
					}
				}
				else
				{
					arbeitsgangEnde = terminierteAG.Start.Date;
				}
				// The date is cached only under the tech position key, so other materials of the
				// same tech position skip the query. Add cannot collide here because the key was
				// just found absent.
				ht_DispoDaten.Add(-fap.TechPosID, arbeitsgangEnde);
			}
			return arbeitsgangEnde;
		}

		private bool FillMaterialLagerÜbersicht(TreeListViewItem tlvi, PPS.Fertigungsaufträge.FertigungsauftragPosition fap, MaterialPosition matPos, Hashtable ht_LagerInfo, Hashtable ht_DispoDaten)
		{
			bool bBestStatus = false;
			string varBeschreibung = "";
					
			try
			{
				if (matPos.Artikel != null)
				{
					varBeschreibung = matPos.Artikel.Beschreibung;
					if (matPos.Artikel.BasisArtikel != null)
					{
						tlvi.SubItems[chLagerZeichnNr.Index].Text = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
					}
				}
			}
			catch
			{
			}
					
			tlvi.SubItems[chLagerBez2.Index].Text = varBeschreibung;
			tlvi.SubItems[chLagerBez.Index].Text = matPos.PrintBezeichnung;
			tlvi.SubItems[chLagerNummer.Index].Text = matPos.PrintNummer;						
			tlvi.SubItems[chLagerTyp.Index].Text = PositionsTyp.Material.Bezeichnung;	
			if (matPos.IsKundenbeistellung) tlvi.SubItems[chLagerTyp.Index].Text += " (" + Sprachtools.Translate("KBS") + ")";
			tlvi.ImageIndex = 4;

			// The date is also kept as a DateTime in the cell's Tag next to its formatted text.
			DateTime arbeitsgangEnde = GetDispoDate(matPos.MatZuOrdnungID, fap, ht_DispoDaten);
			tlvi.SubItems[chLagerDatum.Index].Text = arbeitsgangEnde.ToShortDateString();
			tlvi.SubItems[chLagerDatum.Index].Tag = arbeitsgangEnde;
			// From here on matPos.Artikel is dereferenced without a check, so it must be non-null.
			WertEinheit wbz = matPos.Artikel.VorlaufBestellung;
			if (wbz != null)
			{
				tlvi.SubItems[chLagerWBZ.Index].Text = wbz.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			}
			// default(DateTime) means there is no confirmed delivery date, and the cell stays
			// empty.
			DateTime lieferdatum = matPos.Artikel.GetNächstenBestätigtenLiefertermin();
			if (lieferdatum != default(DateTime))
			{
				tlvi.SubItems[chLagerLieferdatum.Index].Text = lieferdatum.ToShortDateString();
			}

			// MengeKummuliert on the position object itself is overwritten with the remaining
			// need. Example: target 50 minus 20 withdrawn gives 30, while 60 withdrawn gives -10,
			// which is later set to 0. The subtraction happens only when ValidWertEinheiten
			// accepts both values.
			matPos.MengeKummuliert = fap.SollMenge; //Menge, benötigte Menge
			WertEinheit entnommen = PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo.GetEntnommeneMenge(aktFertigungsauftrag, matPos);
			if (ValidWertEinheiten(entnommen, matPos.MengeKummuliert))
			{
				matPos.MengeKummuliert -= entnommen;
			}
			Einheit ppsEinheit = matPos.IsDirektArtikel ? matPos.GetMengeVar().AktEinheit : matPos.Artikel.BasisArtikel.PPSEinheit;
			decimal vkEppsE = matPos.IsDirektArtikel ? 1 : matPos.Artikel.BasisArtikel.FaktorVkZuPPS;
			// With no withdrawal, zero is shown in the PPS unit.
			if (entnommen != null)
			{
				entnommen = WertEinheitinStandardPPSEinheit(ppsEinheit, vkEppsE, entnommen);
				tlvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(entnommen);
			}
			else
			{
				tlvi.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(new WertEinheit(0.0M, ppsEinheit));
			}
			if (matPos.MengeKummuliert.Wert < 0) matPos.MengeKummuliert.Wert = 0.0M;
					
			WertEinheit menge = matPos.MengeKummuliert;
			menge = WertEinheitinStandardPPSEinheit(ppsEinheit, vkEppsE, menge); 
			tlvi.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(menge);
					
					
			// Stock figures are shown only for stock-kept articles that are not direct articles;
			// all others get dashes.
			if ((!matPos.IsDirektArtikel) && (matPos.Artikel.BasisArtikel.Bestandführung))
			{
				LagerModul.LagerBereich lb = matPos.GetLagerBereich();
				// liVar covers the position's own storage location; customer-supplied stock is
				// looked up per order. liFix covers all locations, except for customer-supplied
				// stock, where it is the same object as liVar. Values are converted from the sales
				// unit to the PPS unit for display.
				LagerModul.LagerInfoMAC liVar = GetLagerInfo(matPos.Artikel.ID, lb.Lager, ht_LagerInfo, matPos.IsKundenbeistellung, (aktFertigungsauftrag == null ? 0 : aktFertigungsauftrag.ID));
				LagerModul.LagerInfoMAC liFix = (matPos.IsKundenbeistellung ? liVar : GetLagerInfo(matPos.Artikel.ID, null, ht_LagerInfo, false, 0));
				string einheitDispl = matPos.Artikel.BasisArtikel.PPSEinheit.ToString();
				decimal BestandVar = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(liVar.Bestand);
				tlvi.SubItems[chLagerStandard.Index].Text = Fenvito.Format.NKSMinAnzeige(BestandVar) + " " + einheitDispl;
				decimal BestandFix = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(liFix.Bestand);
				tlvi.SubItems[chLagerGesamt.Index].Text = Fenvito.Format.NKSMinAnzeige(BestandFix) + " " + einheitDispl;
				decimal Reserviert = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(liVar.Reserviert);
				tlvi.SubItems[chLagerReserviert.Index].Text = Fenvito.Format.NKSMinAnzeige(Reserviert) + " " + einheitDispl;
				decimal Verfügt = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(liVar.Verfügt);
				tlvi.SubItems[chLagerVerfügt.Index].Text = Fenvito.Format.NKSMinAnzeige(Verfügt) + " " + einheitDispl;
				decimal Bestellt = matPos.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(liVar.Bestellt);
				tlvi.SubItems[chLagerBestellt.Index].Text = Fenvito.Format.NKSMinAnzeige(Bestellt) + " " + einheitDispl;
				tlvi.SubItems[chLagerLagerBez.Index].Text = lb.FullName;
						
				// The remaining need is converted to the PPS unit and then back to the sales unit,
				// the unit in which the stock info values are passed to the FIFO calculation.
				decimal benötigtPPS = matPos.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(matPos.MengeKummuliert.Convert(matPos.Artikel.BasisArtikel.PPSEinheit).Wert); //Menge Benötigt

				decimal bestandFIFOin = 0;
				decimal verfügbarProzent = 0;

				// Only when something is still needed and a date exists are the planned bookings
				// loaded, from 14 days before today up to the dispo date. Allocations subtract and
				// orders add. Example: ordered 40 and allocated 15 give a net incoming 25. The
				// booking list goes into the cell's Tag as a tooltip.
				if (matPos.MengeKummuliert.Wert > 0 && arbeitsgangEnde != DateTime.MinValue && benötigtPPS > 0)
				{
					List<LagerModul.Lagerplanung> ltlp = LagerModul.Lagerplanung.LoadBestelltUndVerfügtNachLagerbereich(matPos.VariantenID, lb.ID, Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().AddDays(-14), arbeitsgangEnde, true);
					foreach (LagerModul.Lagerplanung lp in ltlp)
					{
						if (lp.LagerplanungsTyp == LagerModul.LagerplanungsTyp.Verfügt)
						{
							bestandFIFOin -= lp.Menge;
						}
						else if (lp.LagerplanungsTyp == LagerModul.LagerplanungsTyp.Bestellt)
						{
							bestandFIFOin += lp.Menge;
						}
					}
					tlvi.SubItems[chLagerVerfügbarProzent.Index].Tag = CreateToolTip(ltlp, matPos.Artikel.BasisArtikel.VKEinheit);
				}
				decimal verEntnahme = 0;
				verfügbarProzent = BerechneMaterialverfügbarkeitFIFOprozent(matPos.MatZuOrdnungID, aktFertigungsauftrag, matPos.Artikel, benötigtPPS, liVar.Bestand, aktPPSEintrichtung.FifoStartDate, lb.Lager, out verEntnahme);
				// liVar.Bestand is lowered by what this position takes, so any later use of the
				// same object sees only the remaining stock. The order in which rows are filled
				// therefore decides which position gets stock first.
				liVar.Bestand -= verEntnahme;
				decimal verfügbarProzentnachReservierung = verfügbarProzent;

				// A second FIFO run on the hypothetical stock plus the net incoming quantity gives
				// the availability after the planned bookings, and it lowers BestandHypothetisch
				// in the same way.
				if (bestandFIFOin != 0)
				{
					decimal verEntnahmeInc = 0;
					verfügbarProzentnachReservierung =  BerechneMaterialverfügbarkeitFIFOprozent(matPos.MatZuOrdnungID, aktFertigungsauftrag, matPos.Artikel, benötigtPPS, liVar.BestandHypothetisch + bestandFIFOin, aktPPSEintrichtung.FifoStartDate, lb.Lager, out verEntnahmeInc);
					liVar.BestandHypothetisch -= verEntnahmeInc;
				}

				if (matPos.MengeKummuliert.Wert > 0)
				{
					// Icon 2 marks full availability and icon 3 a shortage; the shown percentage
					// is clamped to the range 0 to 100.
					tlvi.ImageIndex = (verfügbarProzent >= 100) ? 2 : 3;
					if (verfügbarProzent <= 100 && verfügbarProzent >= 0)
					{
						tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("{0} %", verfügbarProzent.ToString("n0"));
					}
					else if (verfügbarProzent > 100)
					{
						tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100 %");
					}
					else if (verfügbarProzent < 0)
					{
						tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("0 %");
					}

					// The status is set when the planned bookings change the outcome. Example: 60
					// % now but 100 % after bookings, or 100 % now but below 100 after bookings.
					if ((tlvi.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %" && verfügbarProzentnachReservierung > 99.99999M) || (tlvi.SubItems[chLagerVerfügbarProzent.Index].Text == "100 %" && verfügbarProzentnachReservierung < 99.99999M)) bBestStatus = true;
				}
				else
				{
					// Nothing is needed any more, so the row gets the colour for withdrawn
					// material.
					PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi, aktPPSEintrichtung.FarbeEntnommenesMaterial);
				}
			}
			else
			{
				// Non-stock articles get icon 2 while something is still needed and no icon
				// otherwise. Direct articles show a dash for availability, while non-stock-kept
				// master articles show 100 %.
				tlvi.ImageIndex = (matPos.MengeKummuliert.Wert > 0) ? 2 : -1;
				tlvi.SubItems[chLagerStandard.Index].Text = Sprachtools.Translate("-");
				tlvi.SubItems[chLagerGesamt.Index].Text = Sprachtools.Translate("-");

				if (matPos.IsDirektArtikel)
				{
					tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("-");
				} 
				else
				{
					tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100 %");
				}
				tlvi.SubItems[chLagerReserviert.Index].Text = Sprachtools.Translate("-");
				tlvi.SubItems[chLagerVerfügt.Index].Text = Sprachtools.Translate("-");
				tlvi.SubItems[chLagerBestellt.Index].Text = Sprachtools.Translate("-");
				tlvi.SubItems[chLagerLagerBez.Index].Text = Sprachtools.Translate("-");

				if (matPos.MengeKummuliert.Wert <= 0)
				{
					PPSTreeListViewUtils.SetTreeListViewItemColor(tlvi, aktPPSEintrichtung.FarbeEntnommenesMaterial);
				}
			}

			// Colours the availability cell: yellow when bookings change the outcome, red when
			// below 100 %, green otherwise. Only non-direct positions with a remaining need are
			// coloured.
			if (!matPos.IsDirektArtikel && (matPos.MengeKummuliert.Wert > 0))
			{
				if (bBestStatus)
				{
					tlvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Yellow;
				} 
				else if (tlvi.SubItems[chLagerVerfügbarProzent.Index].Text != "100 %")
				{
					tlvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Red;
				}
				else
				{
					tlvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
				}
			}

			// The row counts as filled whatever the stock result.
			return true;
		}

		#endregion Lagerübersicht
	}
}
