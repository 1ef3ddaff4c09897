/*
 * Builds quantity and stock evaluations of a production order into two tree-list views of one user
 * control, tlvAnsicht for bills of quantities and tlvLager for stock views.
 * FertigungsauftragAnzeigen is the entry point: it turns on Lagerplanung's database caching,
 * stores the order, technology and main-position target quantity in fields, empties both trees and
 * fills one of them for the chosen evaluation type, then turns caching off again in its finally
 * block. Recursive helpers walk a technology's positions. CreateStrukturStücklistenAnsicht adds
 * rows level by level. CreateMengenStückliste fills the shared materialien and baugruppen lists,
 * which ShowMengenStückliste then drains and merges, so it must run first. AddMengen joins
 * variable and fixed quantities for both paths, the static FIFO methods compute availability from
 * planned stock movements, and mouse movement is debounced through a timer before a tlvLager row's
 * tooltip is set.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.Windows.Forms;
using PPS;
using PPS.Fertigungsaufträge;
using PPS.Enumerations;
using LagerModul;
using ArtikelModul;
using WindowsControlLibrary.Globalization;
using Fenvito;
using System.Security.Principal;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace PPS.Planung.Technologien
{
	/// <summary>
	/// UserControl für die Darstellung der auf einem Absatzweg-Fertigungsauftrag anfallenden Materialien.
	/// Die Mengen werden rekursiv von einem Technologie-Fertigungsauftrag-Anteil aufgerollt.
	/// </summary>
	public partial class MengenAuswertControl : WindowsControlLibrary.FenvitoUserControl, IProtectableControl, IEmptyableControl
	{
		#region objektübergreifende Hilfsfunktionen

        /// <summary>
        /// Erzeuge rekursiv die Mengenstruktur In Form eines TreeListView
        /// </summary>
        /// <param name="tlviParent">Elternknoten</param>
        /// <param name="technologie">Die zuständige Technologie</param>
        /// <param name="oberMenge">Menge des Elternknotens</param>
		private void CreateStrukturStücklistenAnsicht(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviParent, Technologie technologie, WertEinheit oberMenge)
        {
			// These locals are declared once and reused for every row of both inner loops.
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi;
			TechnologiePosition position;
			WertEinheit ausschussFix;
			decimal ausschussVar;
			string maktx;
			string strTemp;

			foreach (TechnologiePosition posTemp in technologie.Positioncollection)
			{
				position = posTemp;

				// Scrap values belong to the position's work step, so every material and assembly
				// row created for one position shows the same scrap text.
				ausschussFix = position.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
				ausschussVar = position.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;

                #region add Materialien
                foreach (MaterialPosition matTemp in position.MaterialCollection)
				{
					// TreeListViewItem instanzieren
					tlvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);
					tlvi.Tag = null;
					tlvi.SubItems[chAusschuss.Index].Text = "";
					// Scrap text is built as percentage, then fixed part, joined by a translated "
					// und ". With ausschussVar 2 and a fixed scrap above zero the cell reads "2 %
					// und <fix> fix". With only the fixed part it is just "<fix> fix", and with
					// neither it stays empty.
					if (ausschussVar > 0)
					{
						tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(ausschussVar) + " %";
					}
					if (ausschussFix != null && ausschussFix.Wert > 0)
					{
						if (tlvi.SubItems[chAusschuss.Index].Text.Length > 0)
						{
							tlvi.SubItems[chAusschuss.Index].Text += Sprachtools.Translate(" und ");
						}
						tlvi.SubItems[chAusschuss.Index].Text += ausschussFix + Sprachtools.Translate(" fix");
					}
                    // Fallunterscheidung, da auch DirektArtikel genutzt werden können
                    strTemp = "";
                    // Any exception while reading the article or its base article is swallowed.
                    // The row is still added, with an empty description and no drawing number.
                    try
                    {
                        if (matTemp.Artikel != null)
                        {
                            strTemp = matTemp.Artikel.Beschreibung;
                            if (matTemp.Artikel.BasisArtikel != null)
                            {
                                tlvi.SubItems[chZeichnNr.Index].Text = matTemp.Artikel.BasisArtikel.Zeichnungsnummer;
                            }
                        }
                    }
                    catch
                    { }

                    tlvi.SubItems[chBezeichnung2.Index].Text = strTemp;

					tlvi.SubItems[chBezeichnung.Index].Text = matTemp.PrintBezeichnung;
					tlvi.SubItems[chNummer.Index].Text = matTemp.PrintNummer;

                    // Customer-supplied material gets a translated "KBS" suffix in brackets after
                    // the type name.
                    if (matTemp.IsKundenbeistellung)
                    {
                        tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KBS") + ")";
                    }
                    else
                    {
                        tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
                    }

					// The parameterless GetMengeVar only serves as a null check. The displayed
					// value comes from the overload that takes the position and the parent
					// quantity's value. The cumulated column shows "-" in this view.
					if (matTemp.GetMengeVar() != null)
					{
						tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(matTemp.GetMengeVar(position, oberMenge.Wert));
					}

                    if (matTemp.MengeFix != null)
                    {
                        tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(matTemp.MengeFix);
                    }
                    tlvi.SubItems[chMengeKumuliert.Index].Text = Sprachtools.Translate("-");

                    // Image index 1 marks material rows, 0 marks assembly rows, in all views built
                    // here.
                    tlvi.ImageIndex = 1;
					tlviParent.Items.Add(tlvi);
				}
				#endregion

				#region add Baugruppen
				foreach (BaugruppenPosition baugruppeTemp in position.BaugruppenCollection)
				{
					// TreeListViewItem instanzieren
					tlvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);
					tlvi.Tag = null;
					tlvi.SubItems[chAusschuss.Index].Text = "";
					if (ausschussVar > 0)
					{
						tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeige(ausschussVar) + " %";
					}
					if (ausschussFix != null && ausschussFix.Wert > 0)
					{
						if (tlvi.SubItems[chAusschuss.Index].Text.Length > 0)
						{
                            tlvi.SubItems[chAusschuss.Index].Text += Sprachtools.Translate(" und ");
						}
						tlvi.SubItems[chAusschuss.Index].Text += ausschussFix + Sprachtools.Translate(" fix");
					}

					// Falls die Baugruppen keiner Artikelnummer zugeordnet sind, kann ein Fehler auftreten!
					maktx = "";
					// Assemblies without a base article or default variant throw here; the
					// swallowed exception leaves the drawing number unset and the description
					// empty.
					try 
					{
						tlvi.SubItems[chZeichnNr.Index].Text = baugruppeTemp.Technologie.BasisArtikel.Zeichnungsnummer;
						maktx = baugruppeTemp.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
					}
					catch
					{}			
					tlvi.SubItems[chBezeichnung2.Index].Text = maktx;

					tlvi.SubItems[chBezeichnung.Index].Text = baugruppeTemp.Bezeichnung;
					tlvi.SubItems[chNummer.Index].Text = baugruppeTemp.Nummer;
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
					if (baugruppeTemp.GetMengeVar() != null)
						tlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(baugruppeTemp.GetMengeVar(position, oberMenge.Wert));
					if (baugruppeTemp.MengeFix != null)
						tlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(baugruppeTemp.MengeFix);
					tlvi.SubItems[chMengeKumuliert.Index].Text = Sprachtools.Translate("-");
					tlvi.ImageIndex = 0;
					tlviParent.Items.Add(tlvi);
 
					// MaterialPosition setzen
					baugruppeTemp.MengeKummuliert = AddMengen(baugruppeTemp.GetMengeVar(position, oberMenge.Wert), baugruppeTemp.MengeFix, baugruppeTemp.Bezeichnung);

					// Rekursiver Aufruf mit der kummulierten Menge
					CreateStrukturStücklistenAnsicht(tlvi, baugruppeTemp.Technologie, baugruppeTemp.MengeKummuliert);
				}
				#endregion
			}
		}

		// einlesen der einzelnen Mengen aus einem Fertigungsauftrag und speichern des Wertes in einem gesammten Array
		// über diesem Wert wird dann die Summenbildung von Artikeln und Baugruppen vorgenommen, inkl der prozentualen Berücksichtung
		// eines Ausschusses
		private void CreateMengenStückliste(WertEinheit mengeParent, Technologie technologieParent)
		{
			// Walks the technology depth first, assemblies before materials within each position.
			// It appends every occurrence to the field lists, so an assembly or material reached
			// through several parents appears several times and is merged only by
			// ShowMengenStückliste.
			foreach (TechnologiePosition posTemp in technologieParent.Positioncollection)
			{
				foreach (BaugruppenPosition baugruppeTemp in posTemp.BaugruppenCollection)
				{
					// Like the material branch, this uses AddMengen, so a missing operand means
					// the other one is used.
					baugruppeTemp.MengeKummuliert = AddMengen(baugruppeTemp.GetMengeVar(posTemp, mengeParent.Wert), baugruppeTemp.MengeFix, baugruppeTemp.Bezeichnung);
					// The assembly is listed before its own children are collected, so the list
					// order follows the traversal order.
					baugruppen.Add(baugruppeTemp);

					CreateMengenStückliste(baugruppeTemp.MengeKummuliert, baugruppeTemp.Technologie);
				}
				foreach (MaterialPosition matTemp in posTemp.MaterialCollection)
				{
					matTemp.MengeKummuliert = AddMengen(matTemp.GetMengeVar(posTemp, mengeParent.Wert), matTemp.MengeFix, matTemp.PrintBezeichnung);
					materialien.Add(matTemp);
				}
			}
		}

		// die kumulierten Summen zum Baugruppenknoten hinzufügen und anzeigen
		private void ShowMengenStückliste(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviParent)
		{
			WertEinheit summe = null;
			MaterialPosition mat;
			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi;
			string maktx;

			// Each pass takes the first remaining material and removes all later entries with the
			// same VariantenID whose own IsDirektArtikel is false, summing their cumulated
			// quantities. Example: [A(v5, 2), B(v7, 1), C(v5, 3)] gives a row for v5 with 5, then
			// a row for v7 with 1.
			while (materialien.Count > 0)
			{
				mat = (MaterialPosition)materialien[0];
				materialien.RemoveAt(0);

				summe = mat.MengeKummuliert;

				MaterialPosition _tmpMat;

				for(int i = 0; i<materialien.Count; i++) 
				{
					// selbe Varianten kummulieren, für DirektArtikel ist die Variante aber nicht gesetzt
					_tmpMat = (MaterialPosition)materialien[i];
					if (!_tmpMat.IsDirektArtikel && _tmpMat.VariantenID == mat.VariantenID)
					{
						// mat now points at the matched entry, so the row's texts come from the
						// last matching entry while the sum covers all of them.
						mat = (MaterialPosition)materialien[i];
						materialien.RemoveAt(i);
						// Stepping i back keeps the element that shifted into slot i from being
						// skipped after RemoveAt.
						i--;
						summe += mat.MengeKummuliert;
					}
				}
				tlvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);
				tlvi.Tag = null;
	
				// Falls die Materialien keiner Artikelnummer zugeordnet sind, kann ein Fehler auftreten! (DirektArtikel)
				maktx = "";
				try 
				{
					if (mat.Artikel != null)
					{
						maktx = mat.Artikel.Beschreibung;
						if (mat.Artikel.BasisArtikel != null)
						{
							tlvi.SubItems[chZeichnNr.Index].Text = mat.Artikel.BasisArtikel.Zeichnungsnummer;
						}
					}
				}
				catch
				{}
				
				tlvi.SubItems[chBezeichnung2.Index].Text = maktx;

				tlvi.SubItems[chBezeichnung.Index].Text = mat.PrintBezeichnung;
				tlvi.SubItems[chNummer.Index].Text = mat.PrintNummer;
                if (mat.IsKundenbeistellung)
                {
                    tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KBS") + ")";
                }
                else
                {
				    tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
                }
				// In this merged view only the summed quantity is shown; the variable and fixed
				// columns get "-".
				tlvi.SubItems[chMengeVar.Index].Text = Sprachtools.Translate("-");
				tlvi.SubItems[chMengeFix.Index].Text = Sprachtools.Translate("-");
				tlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(summe);
				tlvi.ImageIndex = 1;
				tlviParent.Items.Add(tlvi);
			}
			// Assemblies are merged the same way, grouped by Technologie.Nummer. When both loops
			// finish the lists are empty, so a second call without refilling adds no rows.
			BaugruppenPosition bgr;

			while (baugruppen.Count > 0)
			{
				bgr = (BaugruppenPosition)baugruppen[0];
				baugruppen.RemoveAt(0);

				summe = bgr.MengeKummuliert;

				for(int i = 0; i<baugruppen.Count; i++) 
				{
					if (((BaugruppenPosition)baugruppen[i]).Technologie.Nummer == bgr.Technologie.Nummer) // Nummer statt ID, da Nummer in der DB eindeutig ist
					{
						bgr = (BaugruppenPosition)baugruppen[i];
						baugruppen.RemoveAt(i);
						i--;
						summe += bgr.MengeKummuliert;
					}
				}
				tlvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);
				tlvi.Tag = null; 

				maktx = "";
				try 
				{
					tlvi.SubItems[chZeichnNr.Index].Text = bgr.Technologie.BasisArtikel.Zeichnungsnummer;
					maktx = bgr.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
				}
				catch
				{}			
				tlvi.SubItems[chBezeichnung2.Index].Text = maktx;

				tlvi.SubItems[chBezeichnung.Index].Text = bgr.Bezeichnung;
				tlvi.SubItems[chNummer.Index].Text = bgr.Nummer;
				tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
				tlvi.SubItems[chMengeVar.Index].Text = Sprachtools.Translate("-");
				tlvi.SubItems[chMengeFix.Index].Text = Sprachtools.Translate("-");
				tlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(summe);
				tlvi.ImageIndex = 0;
				tlviParent.Items.Add(tlvi);
			}

		}

		private static bool ValidWertEinheiten(WertEinheit we1, WertEinheit we2)
		{
			// True only when both values exist and their current units belong to the same
			// category.
			return (we1 != null && we2 != null && we1.AktEinheit.Kategorie == we2.AktEinheit.Kategorie);
		}

		private static WertEinheit AddMengen(WertEinheit varMenge, WertEinheit fixMenge, string Bezeichnung)
		{
			// Both null throws an ArgumentNullException without a message. If only one is null,
			// the other object itself is returned, not a new value.
			if (varMenge == null && fixMenge == null)
			{
				throw new System.ArgumentNullException();
			}

			if (varMenge == null) return fixMenge;
			if (fixMenge == null) return varMenge;

			// Incompatible unit categories only show a translated notice naming the position. The
			// addition below still runs afterwards.
			if (varMenge.AktEinheit.Kategorie != fixMenge.AktEinheit.Kategorie )
			{
                string strMessage = "Die Einheiten für die variable und fixe " +
                        "Mengen im Material {0} sind nicht verträglich.";
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate(strMessage, new object[]{Bezeichnung}), 
					Sprachtools.Translate("Hinweis"));
			}

			return varMenge + fixMenge;
		}

		/// <summary>
		/// Ermittelt die verfügbare Menge einer Position (FIFO)
		/// </summary>
		/// <param name="matPosID">ID der Position</param>
		/// <param name="auftrag">Fertigungsauftrag</param>
		/// <param name="artikel">Artikel</param>
		/// <param name="entnahmeMenge">Entnahmemenge</param>
		/// <param name="lagerMenge">Lagermenge</param>
		/// <param name="bStartDatum">Datum des Fertigungsauftrages (Start oder Ende?)</param>
		/// <param name="lager">Lager des Fertigungsauftrags</param>
		/// <param name="mengeMerken">Menge, die als Restmenge im Fertigungsauftrag berücksichtigt ist. Diese Menge braucht bei der Berechnung der verfügbaren Menge nicht berücksichtigt werden</param>
		/// <returns>Verfügbare Menge der Entnahmeposition</returns>
		public static decimal BerechneMaterialverfügbarkeitFIFO(int matPosID, Fertigungsauftrag auftrag, Artikel artikel, decimal entnahmeMenge, decimal lagerMenge, bool bStartDatum, Lager lager, out decimal mengeMerken)
		{
			// Walks the planned stock movements of the article and store in the order
			// GetLagerPlanung returns them. It sums the entries of other consumers ahead of this
			// order's entry. Without an order the loop is skipped and the stock is capped at the
			// withdrawal.
			decimal verfügbareMenge;
			decimal mengeKumuliert = 0.0M;
			bool merken = false;

			mengeMerken = 0.0M;

			if (auftrag != null)
			{
				// Summe der verfügbaren Mengen aus dem Lager
                LagerModul.Lagerplanung[] lp = Fertigungsauftrag.GetLagerPlanung(artikel, lager, bStartDatum);
                foreach (Lagerplanung lpTemp in lp)
				{
					// merken becomes true once any entry carries the given nonzero position ID,
					// and stays true for the remaining entries.
					merken |= (lpTemp.MatPosID == matPosID && matPosID != 0);

					// Stock is used up at this entry. If it is this order's entry, the rest left
					// by earlier entries is returned; otherwise nothing is available. Example:
					// lagerMenge 10, earlier foreign entries 4 and 3, own entry 5, so 7 + 5 >= 10
					// and 3 is returned.
					if (mengeKumuliert + lpTemp.Menge >= lagerMenge)
					{
						if (lpTemp.FertigungsauftragID == auftrag.ID && (lpTemp.MatPosID == matPosID || matPosID == 0 || lpTemp.MatPosID == 0))
						{
							verfügbareMenge = lagerMenge - mengeKumuliert;
							return lpTemp.Menge != 0.0M ? verfügbareMenge : 0.0M;
						}

						return 0.0M;
					}

					// The own entry was reached while stock remains, so the full withdrawal is
					// available. Example: lagerMenge 10, earlier 4, own entry 2 returns
					// entnahmeMenge. mengeMerken is set only while merken is still false, and
					// merken already includes the current entry.
					if (lpTemp.FertigungsauftragID == auftrag.ID && (lpTemp.MatPosID == matPosID || matPosID == 0 || lpTemp.MatPosID == 0))
					{
						// Reservierung für aktuelle Position abfangen
						if (!merken)
						{
							mengeMerken = entnahmeMenge;
							return entnahmeMenge;
						}
						return entnahmeMenge;
					}
					// Only entries that did not end the walk add to the consumed quantity.
					mengeKumuliert += lpTemp.Menge;
				}
			}

			// Restbestand nicht verplant => auf zur Verfügung stehenden Bestand begrenzen
			verfügbareMenge = lagerMenge - mengeKumuliert;
			if (!merken)
				mengeMerken = (verfügbareMenge <= entnahmeMenge ? verfügbareMenge : entnahmeMenge);
			return (entnahmeMenge != 0.0M ? (verfügbareMenge <= entnahmeMenge ? verfügbareMenge : entnahmeMenge) : 0.0M);
		}

		/// <summary>
		/// Ermittelt den Grad der Materialdeckung einer Position in %
		/// </summary>
		/// <param name="matPosID">ID der Position</param>
		/// <param name="auftrag">Fertigungsauftrag</param>
		/// <param name="artikel">Artikel</param>
		/// <param name="entnahmeMenge">Entnahmemenge</param>
		/// <param name="lagerMenge">Lagermenge</param>
		/// <param name="bStartDatum">Datum des Fertigungsauftrages (Start oder Ende?)</param>
		/// <param name="lager">Lager des Fertigungsauftrags</param>
		/// <param name="mengeMerken">Menge, die als Restmenge im Fertigungsauftrag berücksichtigt ist. Diese Menge braucht bei der Berechnung der verfügbaren Menge nicht berücksichtigt werden</param>
        /// <returns>Verfügbare Menge der Entnahmeposition (in Prozent)</returns>
        public static decimal BerechneMaterialverfügbarkeitFIFOprozent(int matPosID, Fertigungsauftrag auftrag, Artikel artikel, decimal entnahmeMenge, decimal lagerMenge, bool bStartDatum, Lager lager, out decimal mengeMerken)
		{
			decimal verfMenge;
			decimal prozent;

			mengeMerken = 0.0M;

            // A zero withdrawal returns 0 without the FIFO walk, so mengeMerken stays 0. Example:
            // 6 available of 8 requested gives 75.
            if (entnahmeMenge != 0.0M)
            {
                verfMenge = BerechneMaterialverfügbarkeitFIFO(matPosID, auftrag, artikel, entnahmeMenge, lagerMenge,
                                bStartDatum, lager, out mengeMerken);
                prozent = verfMenge / entnahmeMenge * 100.0M;
                return prozent;
            }
			return 0.0M;
		}

		// Performance sparen mit Events vom Mousemove, auf Variablen einigen und einen Timer aufrufen
		private void tlvLager_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the coordinates are stored per move. Disabling and restarting the timer
			// restarts its interval, so the tick fires only after the mouse has rested.
			toolTipMouseX = e.X;
			toolTipMouseY = e.Y;
			toolTipTimer.Enabled=false;
			toolTipTimer.Start();
		}

		private void toolTipTimer_Tick(object sender, System.EventArgs e)
		{
			// The timer is stopped so each rest gives one tick.
			toolTipTimer.Enabled = false;

			WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = tlvLager.GetItemAt(toolTipMouseX, toolTipMouseY);
			// The same row as last time keeps the tooltip unchanged and skips rebuilding it.
			if (toolTipListViewItem == tlvi)
				return;
			toolTipListViewItem = tlvi;

			WindowsControlLibrary.RequestToolTipEventArgs rttEList =
				new WindowsControlLibrary.RequestToolTipEventArgs(tlvi);
			// The popup stays up to 20000 ms. Its text is kept in the Tag of the percent-available
			// subitem; a null Tag clears the tooltip.
			rttEList.AutoPopDelay = 20000;
			if (tlvi != null && tlvi.SubItems[chLagerVerfügbarProzent.Index].Tag != null)
				rttEList.SetToolTip((string)tlvi.SubItems[chLagerVerfügbarProzent.Index].Tag);
			else
				rttEList.SetToolTip(null);
			counter++;
			}

		private void tlvLager_RequestToolTip(object sender, WindowsControlLibrary.RequestToolTipEventArgs e)
			{
			// Uses the row cached by the timer tick, not the current mouse position, so it answers
			// with the last debounced hover.
			if (toolTipListViewItem != null && toolTipListViewItem.SubItems[chLagerVerfügbarProzent.Index].Tag != null)
			{
				e.SetToolTip((string)toolTipListViewItem.SubItems[chLagerVerfügbarProzent.Index].Tag);
			}
			else
				e.SetToolTip(null);
			}
		#endregion

		// IProtectableControl Member
		public bool Protected 
		{
			// The getter reads only tlvAnsicht, while the setter protects both trees.
			get { return tlvAnsicht.Protected; }
			set 
				{
				tlvAnsicht.Protected = value; 
				tlvLager.Protected = value;
				}
			}

		// wird aufgerufen wenn zwischen den einzelnen AnsichtTypen gewechselt wird 
		// und löschen den Inhalt anzeigen
		public void Empty()
		{
			// Only the quantity tree is emptied, and isCleared is left unchanged.
			tlvAnsicht.Items.Clear();
		}
		
		public void Clear()
		{
			tlvAnsicht.Items.Clear();
			tlvLager.Items.Clear();
            // FertigungsauftragAnzeigen resets this flag to false in its finally block.
            isCleared = true;
		}

		public bool IsCleared
		{
			get { return isCleared; }			
		}

		public void FertigungsauftragAnzeigen(Fertigungsauftrag auftrag, MengenAuswertArt auswahl)
		{
			// A missing order or main position returns before anything changes, leaving both trees
			// and isCleared as they were.
			if (auftrag == null) return;
			if (auftrag.HauptPosition == null) return;

			// Caching is on for the whole fill, and the finally block turns it off even when an
			// exception is thrown.
			LagerModul.Lagerplanung.CacheDataFromDB = true;
			try 
			{
				// Reserved quantities come from the order. The empty lagerBestand table is handed
				// to the fill helpers of this call.
				Hashtable reservierteMengen = auftrag.GetDispositionsDaten();
				Hashtable lagerBestand = new Hashtable();

				// aktuellen Technologie zuweisen

				aktPPSEintrichtung = PPSEinrichtung.GetEinrichtung();

				aktFertigungsauftrag = auftrag;

				aktTechnologie = auftrag.Technologie;
				
				// oberoberMenge is the main position's target quantity.
				oberoberMenge = auftrag.HauptPosition.SollMenge;

				// This throws after the fields above are already set; the finally block still
				// resets caching and isCleared.
				if (aktTechnologie == null)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Technologie sollte über die Property Technologie zugewiesen werden!"));
				}

				// Items löschen
				tlvAnsicht.Empty();
				tlvLager.Empty();
				
				// Strukturstücklisten aufrufen
                if (auswahl == MengenAuswertArt.StrukturStückliste)
				{
					// aktuelle Komponenten hervorheben
					tlvAnsicht.Visible = true;
					tlvLager.Visible = false;

					// BeginUpdate/EndUpdate suppress repainting while the delegate fills the
					// structure tree. Each top-level item is then sorted and everything expanded.
					tlvAnsicht.BeginUpdate();

					PPSTreeListViewUtils.FillTreeListViewFromFertigungsauftrag(tlvAnsicht, auftrag, lagerBestand, reservierteMengen, new PPSTreeListViewUtils.FillTreeListViewItem(FillStrukturStückListeItem));
					
					foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvT in this.tlvAnsicht.Items)
					{
						//sort items
						SortTreeListViewItems(tlvT);
					}
					tlvAnsicht.ExpandAll();

					tlvAnsicht.EndUpdate();
                }
                else if (auswahl == MengenAuswertArt.MengenStückliste)
				{
					// aktuelle Komponenten hervorheben
					tlvAnsicht.Visible = true;
					tlvLager.Visible = false;

					tlvAnsicht.BeginUpdate();
					
					Hashtable mengenHelpHT = new Hashtable();
					ArrayList hadMengenhelpAL = new ArrayList();
						 
					// Sorting happens in place on the order's own sub-position list before
					// MaterialStückliste fills the hashtable and the list.
					auftrag.HauptPosition.UnterPositionen.Sort(new PPS.Fertigungsaufträge.FertigungsauftragPositionComparer());
					foreach (FertigungsauftragPosition facPosTemp in auftrag.HauptPosition.UnterPositionen)
					{
						// alle untergeordneten Positionen holen
						MaterialStückliste(mengenHelpHT, hadMengenhelpAL, facPosTemp);
					}
					
					FertigungsauftragPosition auftragPos = auftrag.HauptPosition;
					// A single root row for the main position receives every collected row as
					// children.
					WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);

					// TreeListViewItem instanzieren
					tlvi.SubItems[chBezeichnung.Index].Text = auftragPos.Bezeichnung;
					tlvi.SubItems[chBezeichnung2.Index].Text = auftragPos.Bezeichnung2;
					tlvi.SubItems[chNummer.Index].Text = auftragPos.PositionsNummerText;
					tlvi.SubItems[chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
					tlvi.ImageIndex = 0;
					
					// TreeListViewItem an den entsprechenden Baum hängen
					foreach (MengenStruct msTemp in mengenHelpHT.Values)
					{
						WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem subtlvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);

						subtlvi.SubItems[chTyp.Index].Text = msTemp.PosTyp.Bezeichnung;
						subtlvi.SubItems[chNummer.Index].Text = msTemp.Nummer;

						subtlvi.SubItems[chBezeichnung.Index].Text = msTemp.Bezeichnung;
						subtlvi.SubItems[chBezeichnung2.Index].Text = msTemp.Bezeichnung2;
						subtlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(msTemp.varMenge);
						subtlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(msTemp.geplantFix);
						subtlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(msTemp.erwAusschuss);
						subtlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(msTemp.weFapSollMenge);
						subtlvi.SubItems[chZeichnNr.Index].Text = msTemp.ZeichnungsNr;
						subtlvi.Tag = null;

						// Image 5 marks material and 4 technology; other position types keep the
						// default image.
						if (msTemp.PosTyp == PositionsTyp.Material)
						{
							subtlvi.ImageIndex = 5;
						}
						else if (msTemp.PosTyp == PositionsTyp.Technologie)
						{
							subtlvi.ImageIndex = 4;
						}
						tlvi.Items.Add(subtlvi);
					}
					foreach (MengenStruct msTemp in hadMengenhelpAL)
					{
						WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem subtlvi = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvAnsicht.Columns.Count]);

						subtlvi.SubItems[chTyp.Index].Text = msTemp.PosTyp.Bezeichnung;
						subtlvi.SubItems[chNummer.Index].Text = msTemp.Nummer;

						subtlvi.SubItems[chBezeichnung.Index].Text = msTemp.Bezeichnung;
						subtlvi.SubItems[chBezeichnung2.Index].Text = msTemp.Bezeichnung2;
						subtlvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(msTemp.varMenge);
						subtlvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(msTemp.geplantFix);
						subtlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(msTemp.erwAusschuss);
						subtlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(msTemp.weFapSollMenge);
						subtlvi.SubItems[chZeichnNr.Index].Text = msTemp.ZeichnungsNr;
						subtlvi.Tag = null;

						if (msTemp.PosTyp == PositionsTyp.Material)
						{
							subtlvi.ImageIndex = 5;
						}
						else if (msTemp.PosTyp == PositionsTyp.Technologie)
						{
							subtlvi.ImageIndex = 4;
						}
						tlvi.Items.Add(subtlvi);
					}
					tlvAnsicht.Items.Add(tlvi);

					
					//sort items
					foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvT in this.tlvAnsicht.Items)
					{
						SortTreeListViewItems(tlvT);
					}
					
					tlvAnsicht.ExpandAll();
					
					tlvAnsicht.EndUpdate();
				}
                else if (auswahl == MengenAuswertArt.LagerÜbersicht)
				{
					// aktuelle Komponenten hervorheben
					tlvAnsicht.Visible = false;
					tlvLager.Visible = true;

					tlvLager.BeginUpdate();

					// A fresh collector is created per call before MaterialLagerÜbersicht gathers
					// materials and assemblies into it.
					mattlv = new MaterialClassforTreeListView();

					MaterialLagerÜbersicht(auftrag.HauptPosition, lagerBestand, reservierteMengen);

					// gesammeltes Array an Materialien, Baugruppen in den TreeListView setzen
					MaterialLagerÜbersichtinTreeListView();
					
					//sort items
					foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvT in this.tlvLager.Items)
					{
						SortTreeListViewItems(tlvT);
					}
						
					tlvLager.ExpandAll();

					tlvLager.EndUpdate();
				}
                else if (auswahl == MengenAuswertArt.LagerStrukturÜbersicht)
				{
					// aktuelle Komponenten hervorheben
					tlvAnsicht.Visible = false;
					tlvLager.Visible = true;

					tlvLager.BeginUpdate();

					// The structure stock view reuses the generic fill helper with the
					// stock-specific item callback.
					PPSTreeListViewUtils.FillTreeListViewFromFertigungsauftrag(tlvLager, auftrag, lagerBestand, reservierteMengen, new PPSTreeListViewUtils.FillTreeListViewItem(FillStrukturLagerÜbersichtItem));

					//sort items
					foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvT in this.tlvLager.Items)
					{
						SortTreeListViewItems(tlvT);
					}

					tlvLager.ExpandAll();

					tlvLager.EndUpdate();
				}

				// Both trees are refreshed whichever one is visible.
				tlvLager.Refresh();
				tlvAnsicht.Refresh();
			}
			finally
			{
				LagerModul.Lagerplanung.CacheDataFromDB = false;
				isCleared = false;
			}
		}
	}
}
