/*
 * Lets the user distribute the single objects of an article position onto the single objects
 * (carriers) of a container position, and take them back off again. The left selection list shows
 * the carriers. Selecting one loads the article objects assigned to it into the right list. Each
 * change is saved as GebindeBestellungArtikelObjektZuordnung records that link the two by
 * BestellungArtikelObjektID. Init must run before any handler, because the handlers read the two
 * positions it stores. The assign and auto buttons only raise events outward; the parent sets the
 * transfer amounts and calls UpdateButtons, and after each change the left list is refilled with
 * its selection restored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;

namespace WaWi.Artikel.Gebindeverwaltung
{
    public partial class GebindeObjekteZuordnungsControl : UserControl
    {

        #region ░░░░░░░░░░  Ereignisse ░░░░░░░░░░

        /// <summary>
        /// Raised with this control as sender and null EventArgs, and only when a handler is
        /// subscribed; the list on the right is cleared afterwards either way the handler works.
        /// </summary>
        public event EventHandler PositionObjektZuordnenClicked;
        /// <summary>
        /// Raised after a carrier is removed and after amounts are taken back off carriers, so the
        /// parent can reload what is still unassigned.
        /// </summary>
        public event EventHandler RemovePositionsObjektClicked;
        /// <summary>
        /// The control does no automatic distribution itself; it only raises this event, and the
        /// button is enabled only while MaxÜbertragungsMenge is above zero.
        /// </summary>
        public event EventHandler AutoZuweisenClicked;

        #endregion ░░░░░ Ende Ereignisse ░░░░░

        #region ░░░░░░░░░░  Klassenobjekte ░░░░░░░░░░

        /// <summary>
        /// Position whose single objects are the goods being distributed; stays null until Init
        /// succeeds, and the button handlers dereference it.
        /// </summary>
        private IArtikelPosition artikelPosition;
        /// <summary>
        /// Position whose single objects are the carriers; its Menge is kept equal to the number of
        /// its single objects whenever carriers are added or removed.
        /// </summary>
        private IArtikelPosition gebindePosition;

        /// <summary>
        /// Amount the parent wants to move onto a carrier; UpdateButtons enables the assign button
        /// only if it is positive and the selected carrier's MengeBewegung is at least this large.
        /// </summary>
        private decimal tempübertragungsmenge;

		/// <summary>
		/// Upper bound set by the parent; only its sign matters here, as it switches the auto
		/// button on when positive.
		/// </summary>
		private decimal maxübertragungsmenge;


        #endregion ░░░░░░░ Ende Klassenobjekte ░░░░░░░

        #region ░░░░░░░░  Klassenkonstruktoren ░░░░░░░░

        /// <summary>
        /// Wires the two child lists so that a new carrier selection reloads the right list and any
        /// amount edited there re-evaluates the buttons.
        /// </summary>
        public GebindeObjekteZuordnungsControl()
        {
            InitializeComponent();
            ctrlGebindeObjekte.GebindeObjektAuswahlGeändert += new EventHandler(LVGebindeauswahl_SelectedIndexChanged);
            ctrlZugeordnetePositionsObjekte.MengeInListviewGeändert += ctrlZugeordnetePositionsObjekte_MengeInListviewGeändert;
        }
        #endregion ░░░░░ Ende Klassenkonstruktoren ░░░░░

        #region ░░░░░   Methoden  ░      ░       ░      ░░

        /// <summary>
        /// Stores both positions, shows the carrier count and initialises the left list in carrier
        /// mode and the right list in container-article mode; with a null gebindepos the call
        /// leaves all earlier state untouched.
        /// </summary>
        public void Init(IArtikelPosition artpos, IArtikelPosition gebindepos)
        {
            // Returns when the container position is missing; the calls below read gebindepos.
            if (gebindepos == null)
                return;

            this.artikelPosition = artpos;

            this.gebindePosition = gebindepos;

			// The read-only field shows how many carriers exist, not a summed quantity.
			itbMenge.Value = gebindepos.EinzelObjekte.Count;
			
			ctrlGebindeObjekte.Init(artpos, gebindepos, GebindeModus.Gebinde, false);
			ctrlZugeordnetePositionsObjekte.Init(artpos, gebindepos, GebindeModus.GebindeArtikel, true);
			
			UpdateButtons();
        }

        /// <summary>
        /// Recomputes all three button states from current selections and amounts; setting
        /// TempÜbertragungsMenge or MaxÜbertragungsMenge does not call this, so callers must call
        /// it after changing them.
        /// </summary>
        public void UpdateButtons()
        {
            //Für Position zuordnen
            buPositionsObjektZuordnen.Enabled = ctrlGebindeObjekte.AusgewähltesBewegungsMengeObjekt != null 
                && tempübertragungsmenge > 0M
                && ctrlGebindeObjekte.AusgewähltesBewegungsMengeObjekt.MengeBewegung >= tempübertragungsmenge;
            //Für Gebinde zuordnen
            buRemovePositionsObjekt.Enabled = ctrlZugeordnetePositionsObjekte.ÜbertragungsMenge > 0M;

            // Example: MaxÜbertragungsMenge 0 disables auto, 0.5 enables it.
            buAutomatischZuweisen.Enabled = maxübertragungsmenge > 0;
        }

        /// <summary>
        /// Passes the amount straight to the carrier list, which does the marking.
        /// </summary>
        public void MarkiereGebindeObjekte(decimal menge)
        {
            ctrlGebindeObjekte.MarkiereGebindeObjekte(menge);
        }



        /// <summary>
        /// Adds one carrier of amount 1 with no labels per batch, saves the carrier collection,
        /// then sets the container position's Menge to the carrier count and saves the position.
        /// </summary>
        private void buAddGebindeObjekt_Click(object sender, EventArgs e)
        {
            var parentControl = this.Parent.Parent;

            IPositionsEinzelObjekt pos = new PositionsEinzelObjekt(gebindePosition);
            pos.Menge = 1;
            pos.EtikettenProCharge = 0;

            gebindePosition.EinzelObjekte.Save();
            // Menge is taken from the collection count after saving, so with three carriers before
            // the click it becomes four if the new object is in the collection.
            gebindePosition.Menge = gebindePosition.EinzelObjekte.Count;
            gebindePosition.Save();
            itbMenge.Value = gebindePosition.EinzelObjekte.Count;
            // The new carrier is inserted into the list directly instead of refilling it.
            ctrlGebindeObjekte.InsertGebindeObjekt(pos);
        }

        /// <summary>
        /// Removes the selected carrier and hands its goods back to the unassigned pool, merging
        /// them where possible.
        /// </summary>
        private void buRemoveGebindeObjekt_Click(object sender, EventArgs e)
        {
            if (ctrlGebindeObjekte.AusgewähltesEinzelObjekt == null)
                return;

            IPositionsEinzelObjekt gebindeobjekt = ctrlGebindeObjekte.AusgewähltesEinzelObjekt;



            // objektOhneGebinde collects article objects assigned to no carrier, objektMitgebinde
            // those assigned to the selected carrier; objects held by other carriers land in
            // neither list.
            List<IPositionsEinzelObjekt> objektOhneGebinde = new List<IPositionsEinzelObjekt>();
            List<IPositionsEinzelObjekt> objektMitgebinde = new List<IPositionsEinzelObjekt>();
            bool hatGebinde = false;

            //siehe GebindeBestellungArtikelObjektZuordnung: die zzuordnung ist über die BestellungArtikelObjektIDs
            foreach (IPositionsEinzelObjekt artobjekt in artikelPosition.EinzelObjekte)
            {
                // Reset per article object; the search over carriers and their assignments stops
                // at the first assignment that points to this article object.
                hatGebinde = false;

                foreach (IPositionsEinzelObjekt gebindeobjekt2 in gebindePosition.EinzelObjekte)
                {
                    foreach (GebindeBestellungArtikelObjektZuordnung gobja in GebindeBestellungArtikelObjektZuordnung.GetZugeordneteArtikelZuordnungen(gebindeobjekt2.BestellungArtikelObjektID))
                    {
                        if (gebindeobjekt.BestellungArtikelObjektID == gebindeobjekt2.BestellungArtikelObjektID
                            && gobja.BestellungArtikelObjektID == artobjekt.BestellungArtikelObjektID)
                        {
                            hatGebinde = true;
                            objektMitgebinde.Add(artobjekt);
                            break;
                        }
                        else
                        {
                            // A match on a different carrier marks the object as assigned without
                            // adding it, which keeps it out of the unassigned list.
                            if (gebindeobjekt.BestellungArtikelObjektID != gebindeobjekt2.BestellungArtikelObjektID
                                && gobja.BestellungArtikelObjektID == artobjekt.BestellungArtikelObjektID)
                            {
                                hatGebinde = true;
                                break;
                            }
                        }
                    }

                    if (hatGebinde)
                        break;
                }

                if (!hatGebinde)
                {
                    objektOhneGebinde.Add(artobjekt);
                }
            }





            // Each object on the removed carrier is merged into the first unassigned object with
            // matching identification data. Example: carrier holds X with 5, unassigned Y matches
            // with 3, so Y becomes 8 and X is deleted. Without a match, X is left in place.
            foreach (IPositionsEinzelObjekt item in objektMitgebinde)
            {
                //ein Gebinde kann 2 Artikel verpacken, diese haben je 1 Gebinde
                foreach (IPositionsEinzelObjekt item2 in objektOhneGebinde)
                {
                    if (item2.EntsprichtIdentifikationsdaten(item))
                    {
						item2.Menge = item2.Menge + item.Menge;

                        item.Delete();
                        artikelPosition.EinzelObjekte.Save();
                        break;
                       
                    }
                }
            }
			
			//die zugeordnete Verbindung in die GebindePosition löschen:
			ctrlGebindeObjekte.AusgewähltesEinzelObjekt.Delete();
            // Saved before Menge is recomputed, so the count reflects the deletion just made.
            gebindePosition.EinzelObjekte.Save();
            gebindePosition.Menge = gebindePosition.EinzelObjekte.Count;
            gebindePosition.Save();
            itbMenge.Value = gebindePosition.EinzelObjekte.Count;
            // Removes the carrier from the list without a full refill.
            ctrlGebindeObjekte.RemoveBewegungsMengeObjekt();

            if (this.RemovePositionsObjektClicked != null)
            {
                RemovePositionsObjektClicked(this, null);
            }

        }

        /// <summary>
        /// Follows the carrier selection: no selection empties the right list, otherwise it loads
        /// the article objects assigned to that carrier.
        /// </summary>
        private void LVGebindeauswahl_SelectedIndexChanged(object sender, EventArgs args)
        {
			IPositionsEinzelObjekt gebindeObjekt = ctrlGebindeObjekte.AusgewähltesEinzelObjekt;
			if (gebindeObjekt == null) {
				ctrlZugeordnetePositionsObjekte.LVGebindeauswahl.Empty();
			} else {
				ctrlZugeordnetePositionsObjekte.LadeArtikelObjekteFürGebindeObjekt(gebindeObjekt);
            }
			
			// Removing is allowed only for a selected carrier whose RestMenge is above zero.
			buRemoveGebindeObjekt.Enabled = ctrlGebindeObjekte.AusgewähltesEinzelObjekt != null && ctrlGebindeObjekte.AusgewähltesEinzelObjekt.RestMenge > 0;

            UpdateButtons();
        }

		/// <summary>
		/// Any amount typed into the right list can change the take-off button, so the buttons are
		/// recomputed.
		/// </summary>
		void ctrlZugeordnetePositionsObjekte_MengeInListviewGeändert(object sender, EventArgs args)
		{
			UpdateButtons();
		}
		


		/// <summary>
		/// Clears the right list only when a handler ran, since without one nothing was assigned.
		/// </summary>
		void buPositionsObjektZuordnen_Click(object sender, EventArgs e) {
			if (PositionObjektZuordnenClicked != null) {
                PositionObjektZuordnenClicked(this, null);
				ctrlZugeordnetePositionsObjekte.Clear();
				ctrlZugeordnetePositionsObjekte.Update();
			}
		}

        /// <summary>
        /// Moves the given amounts onto the selected carrier, either by extending a matching object
        /// already on it or by creating new assignments. It does nothing without a selected
        /// carrier, without a container definition for this article and container article pair, or
        /// when the whole batch exceeds the free capacity.
        /// </summary>
        internal void PositionsObjekteZuordnen(List<BewegungsMengeObjekt> objekte)
        {
            if (objekte == null || this.ctrlGebindeObjekte.AusgewähltesEinzelObjekt == null)
                return;

            decimal menge = 0;
            foreach (BewegungsMengeObjekt objekt in objekte) //Warenartikel
            {
                // The capacity check uses the total of all objects at once, so the batch is
                // accepted or rejected as a whole.
                menge += objekt.MengeBewegung; //bei Gesamtzielmenge wird an ListeMitAuszulagternden immer nur einmal die gesamte Menge übergeben
            }


            List<Gebindedefinition> gebindedefinitionen = Gebindedefinition.GetGebindeDefinitionenArtikelGebindeArtikel(artikelPosition.ArtikelID, gebindePosition.ArtikelID);
			if (gebindedefinitionen.Count == 0)
				return;
			
			// Only the first definition found is used for the capacity.
			Gebindedefinition gebindedef = gebindedefinitionen[0];


            decimal gebindeBelegteMenge = GebindeBestellungArtikelObjektZuordnung.GetGebindeObjektBelegteMenge(this.ctrlGebindeObjekte.AusgewähltesEinzelObjekt.BestellungArtikelObjektID);

            // Example: capacity 10, already 7 occupied, 4 requested: 3 free is less than 4, so
            // nothing is assigned.
            if (gebindedef.Kapazität - gebindeBelegteMenge < menge)
            {
                return;
            }

			
			
			foreach (BewegungsMengeObjekt objekt in objekte) //Warenartikel
            {
                // Objects with zero or negative movement and those without a single object are
                // skipped.
                if (objekt.MengeBewegung <= 0)
                    continue;



                var eo = objekt.PositionEinzelObjekt;
                if (eo == null)
                    continue;

                //gibt es schon eine zuordnung? kann es überhaupt zu mehrfachen Zuordnungen kommen?
                var zuordnung = GebindeBestellungArtikelObjektZuordnung.GetZugeordneteArtikelZuordnungen(this.ctrlGebindeObjekte.AusgewähltesEinzelObjekt.BestellungArtikelObjektID);
                bool angelegt = false;
                foreach (var item in zuordnung)
                {
                    foreach (IPositionsEinzelObjekt item2 in this.artikelPosition.EinzelObjekte)
                    {
                        if (item2.BestellungArtikelObjektID == item.BestellungArtikelObjektID)
                        {
                            if (item2.EntsprichtIdentifikationsdaten(eo))
                            {
                                // Whole remaining amount moved: the existing object and its
                                // assignment grow and the source object is deleted.
                                if (objekt.MengeBewegung == objekt.RestMenge)
                                {
                                    item2.Menge = item2.Menge + objekt.MengeBewegung;
                                    item.Menge = item.Menge + objekt.MengeBewegung;
                                    item.Save();
                                    eo.Delete();

                                    this.artikelPosition.EinzelObjekte.Save();
                                    angelegt = true;
                                    break;
                                }
                                else
                                {
                                    //eo (Warenmenge ggunst?) wird auf kleinere Objeke/Chargen-Objekte verteilt
                                    eo.Menge -= objekt.MengeBewegung;
                                    item.Menge = item.Menge + objekt.MengeBewegung;
                                    item.Save();
                                    //Objektmenge im IstArtikel noch raufsetzen
                                    item2.Menge = item2.Menge + objekt.MengeBewegung;
                                    this.artikelPosition.EinzelObjekte.Save();
                                    angelegt = true;

                                    break;

                                }

                            }

                        }
                        if (angelegt)
                            break;
                    }


                }
                //wenn noch keine zuordnung
                if (!angelegt)
                {
                    // No matching object on the carrier and the full amount moves: the source
                    // object itself is linked to the carrier by a new assignment.
                    if (objekt.MengeBewegung == objekt.RestMenge)
                    {
                        GebindeBestellungArtikelObjektZuordnung gebinde = new GebindeBestellungArtikelObjektZuordnung();
                        gebinde.BestellungGebindeObjektID = this.ctrlGebindeObjekte.AusgewähltesEinzelObjekt.BestellungArtikelObjektID;
                        gebinde.BestellungArtikelObjektID = objekt.PositionEinzelObjekt.BestellungArtikelObjektID;
                        gebinde.Menge = objekt.MengeBewegung;
                        gebinde.Save();
                    }
                    else
                    {
                        // Partial amount without a match: a copy of the source object carries the
                        // moved amount, gets its own assignment, and the source is reduced by the
                        // same amount. Example: RestMenge 10, move 4 gives a copy of 4 and leaves
                        // 6.
                        PositionsEinzelObjekt eoKopie = new PositionsEinzelObjekt((BasisArtikelPosition)artikelPosition, (PositionsEinzelObjekt)objekt.PositionEinzelObjekt);
                        eoKopie.Menge = objekt.MengeBewegung;
					    eoKopie.EtikettenProCharge = 0;
					    // The copy is saved before the assignment so its BestellungArtikelObjektID
					    // can be read for the link.
					    eoKopie.Save();
					
                        GebindeBestellungArtikelObjektZuordnung gebinde = new GebindeBestellungArtikelObjektZuordnung();
                        gebinde.BestellungGebindeObjektID = this.ctrlGebindeObjekte.AusgewähltesEinzelObjekt.BestellungArtikelObjektID;
                        gebinde.BestellungArtikelObjektID = eoKopie.BestellungArtikelObjektID;

                        objekt.PositionEinzelObjekt.Menge -= objekt.MengeBewegung;
                        gebinde.Menge = gebinde.Menge + objekt.MengeBewegung;
                        gebinde.Save();

                        artikelPosition.EinzelObjekte.Save();
                    }
                }
            }
            //sichern und listview neu laden
            int selectedindex = this.ctrlGebindeObjekte.LVGebindeauswahl.SelectedItems.Count > 0 ? this.ctrlGebindeObjekte.LVGebindeauswahl.SelectedItems[0].Index : -1;

            // The selection is restored by position, not by object, so it relies on the refilled
            // list keeping its order.
            this.ctrlGebindeObjekte.FillListView();

            if (selectedindex >= 0)
                this.ctrlGebindeObjekte.LVGebindeauswahl.Items[selectedindex].Selected = true;
        }

        /// <summary>
        /// Takes the entered amounts of the selected right-hand objects off their carrier and
        /// returns them to the unassigned pool.
        /// </summary>
        void buRemovePositionsObjekt_Click(object sender, EventArgs e)
        {
            foreach (BewegungsMengeObjekt objekt in ctrlZugeordnetePositionsObjekte.AusgewählteBewegungsMengeObjekte)
            {
                if (objekt.MengeBewegung <= 0)
                    continue;

                var eo = objekt.PositionEinzelObjekt;
                if (eo == null)
                    continue;

                // Works only on objects that still have a carrier assignment; the rest are
                // skipped.
                var zuordnung = GebindeBestellungArtikelObjektZuordnung.GetZugeordneteGebindeZuordnungen(eo.BestellungArtikelObjektID);
                if (zuordnung != null)
                {

                    // Built before any deletion, so the object being taken off is itself excluded
                    // from the list of unassigned objects.
                    List<IPositionsEinzelObjekt> artikelohnezuordnung = new List<IPositionsEinzelObjekt>();
                    bool artikelhatzuordnung = false;
                    foreach (IPositionsEinzelObjekt item2 in this.artikelPosition.EinzelObjekte)
                    {
                        artikelhatzuordnung = false;
                        foreach (IPositionsEinzelObjekt gebindeobjekt2 in gebindePosition.EinzelObjekte)
                        {
                            foreach (GebindeBestellungArtikelObjektZuordnung gobja in GebindeBestellungArtikelObjektZuordnung.GetZugeordneteArtikelZuordnungen(gebindeobjekt2.BestellungArtikelObjektID))
                            {
                                if (gobja.BestellungArtikelObjektID == item2.BestellungArtikelObjektID)
                                {

                                    artikelhatzuordnung = true;
                                    break;
                                }
                            }
                            if (artikelhatzuordnung)
                                break;

                        }
                        if (!artikelhatzuordnung)
                        {
                            artikelohnezuordnung.Add(item2);
                        }
                    }



                    // Whole remaining amount: the assignment is deleted and the object is merged
                    // into the first matching unassigned object. Without a match it stays as its
                    // own object, now with no assignment.
                    if (objekt.MengeBewegung == objekt.RestMenge)
                    {
                        zuordnung.Delete();

                        foreach (IPositionsEinzelObjekt item in artikelohnezuordnung)
                        {
                            if (item.EntsprichtIdentifikationsdaten(objekt.PositionEinzelObjekt))
                            {
                                item.Menge = item.Menge + objekt.MengeBewegung;
                                objekt.PositionEinzelObjekt.Delete();
                                this.artikelPosition.EinzelObjekte.Save();
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Partial amount: the assignment keeps the remainder. Example: RestMenge
                        // 6, take 2, so the assignment becomes 4.
                        objekt.PositionEinzelObjekt.Menge -= objekt.MengeBewegung;
                        zuordnung.Menge = objekt.RestMenge - objekt.MengeBewegung;
                        zuordnung.Save();

                        artikelhatzuordnung = false;
                        foreach (IPositionsEinzelObjekt item in artikelohnezuordnung)
                        {
                            if (item.EntsprichtIdentifikationsdaten(objekt.PositionEinzelObjekt))
                            {
								item.Menge = item.Menge + objekt.MengeBewegung;
                                artikelhatzuordnung = true;
                                break;
                            }
                        }
                        // The taken amount is added to a matching unassigned object; if none
                        // exists, a copy of the object with just that amount is created instead.
                        if (artikelhatzuordnung)
                        {
                            this.artikelPosition.EinzelObjekte.Save();
                        }
                        else
                        {
							PositionsEinzelObjekt posEinzelobjekt = new PositionsEinzelObjekt((BasisArtikelPosition)artikelPosition, (PositionsEinzelObjekt)objekt.PositionEinzelObjekt);
							posEinzelobjekt.EtikettenProCharge = 0;

							posEinzelobjekt.Menge = objekt.MengeBewegung;

							this.artikelPosition.EinzelObjekte.Save();
                        }
                    }
                }
            }
			
			// Raised after all selected objects are processed, before the lists are refreshed.
			if (RemovePositionsObjektClicked != null) {
				RemovePositionsObjektClicked(this, null);
			}

			
			// Refilling is needed because amounts and assignments of the carrier changed; the same
			// index is selected again afterwards.
			int selectedindex = ctrlGebindeObjekte.LVGebindeauswahl.SelectedItems.Count > 0 ? ctrlGebindeObjekte.LVGebindeauswahl.SelectedItems[0].Index : -1;
            //sichern und listview neu laden
			ctrlGebindeObjekte.FillListView();
			 if (selectedindex >= 0)
                 ctrlGebindeObjekte.LVGebindeauswahl.Items[selectedindex].Selected = true; //damit die Objekte unter dem Gebinde neu als Wareneinigung geladen werden
			ctrlZugeordnetePositionsObjekte.Clear();
			ctrlZugeordnetePositionsObjekte.Update();
		}

        #endregion ░░░░░░░░ Ende Methoden ░░░░░░░░

        /// <summary>
        /// Passes through to the carrier list, which loads the carriers.
        /// </summary>
        public void InitAlleGebindeobjekte()
        {
            this.ctrlGebindeObjekte.InitAlleGebindeobjekte();
        }

        /// <summary>
        /// Passes the given carriers through to the carrier list.
        /// </summary>
        public void InitGebindeobjekte(List<Gebindeträger> collection)
        {
            this.ctrlGebindeObjekte.InitGebindeobjekte(collection);
        }

        /// <summary>
        /// Only signals the parent; the enabled state comes from MaxÜbertragungsMenge in
        /// UpdateButtons.
        /// </summary>
        private void buAutomatischZuweisen_Click(object sender, EventArgs e)
        {
            if (AutoZuweisenClicked != null)
            {
                AutoZuweisenClicked(this, null);
            }

        }

        #region ░░░░░░░░  Eigenschaften ░░░░░░░░

        /// <summary>
        /// Plain accessor; setting it does not refresh the buttons.
        /// </summary>
        public decimal TempÜbertragungsMenge
        {
            get { return tempübertragungsmenge; }
            set { tempübertragungsmenge = value; }
        }

        /// <summary>
        /// Plain accessor read by UpdateButtons to enable automatic assignment.
        /// </summary>
        public decimal MaxÜbertragungsMenge
        {
            get { return maxübertragungsmenge; }
            set { maxübertragungsmenge = value; }
        }

        #endregion ░░░░░ Ende Eigenschaften ░░░░░


    }
}
