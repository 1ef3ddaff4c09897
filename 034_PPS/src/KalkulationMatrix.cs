/*
 * Builds a dependency graph of the calculation's work steps as a symmetric matrix of short edge
 * weights, then computes quantities and lead times over it. Construction walks the top-level steps
 * depth first and places each preliminary-stage sub-assembly's steps before the step that consumes
 * them, so every edge runs from a lower (predecessor) index to a higher (successor) index.
 * BerechneMengen checks the output quantity recorded during construction, writes target quantities
 * and cycle counts (Arbeitsgänge) into the nodes, and caches its arguments. The duration methods
 * read those cycle counts, so BerechneMengen comes first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

using global::WindowsControlLibrary.Globalization;

namespace PPS
{
	public class KalkulationMatrix : AdjazenzMatrix<KalkNode, short>
	{
		/// <summary>
		/// Weight of a "simultaneous" condition. prevNodes and nextNodes only follow weights above
		/// this, so such an edge orders nothing. Every other weight is a percent-finished value
		/// plus OFFSET, so 101 requires the predecessor to be fully done.
		/// </summary>
		private const short GLEICHZEITIG = 1;
		/// <summary>
		/// Subtracted from an edge weight in BerechneDurchlaufzeit to get the percentage back, e.g.
		/// 51 gives 50.
		/// </summary>
		private const short OFFSET = 1;

		/// <summary>
		/// Output of the last step placed during construction: MengeVar times batch size plus
		/// MengeFix. Parents are placed after their sub-assemblies, so this belongs to the last
		/// top-level step. BerechneMengen refuses to calculate while it is null or zero.
		/// </summary>
		private WertEinheit letzte_ausbringmenge;
		public bool LetzteAusbringmenge0 { get { return letzte_ausbringmenge == null || letzte_ausbringmenge.Wert == 0; } }

		/// <summary>
		/// Arguments of the last successful BerechneMengen call. The ID is reset to 0 on every
		/// failure so that the next call recalculates.
		/// </summary>
		private int bereitsBerechnetKalkID;
		private WertEinheit bereitsBerechnetSollmenge;
		private bool bereitsBerechnetAusschuss;

		#region Konstruktoren
		public KalkulationMatrix(Planung.Technologien.Kalkulation.Kalkulation kalkulation)
			: base(GetKalkulationPosCount(kalkulation))
		{
			CreateMatrixFromKalkulation(kalkulation, kalkulation.AktuelleTechnologie);
		}

		public KalkulationMatrix(Planung.Technologien.Kalkulation.Kalkulation kalkulation, Planung.Technologien.Technologie technologie)
			: base(GetKalkulationPosCount(kalkulation))
		{
			CreateMatrixFromKalkulation(kalkulation, technologie);
		}
		#endregion

		#region Allgmeine Funktionen für das Arbeiten mit Graphen
		/// <summary>
		/// gibt alle Indizies der Vorgänger zu dem übergebenen Knoten zurück
		/// </summary>
		/// <param name="node_index"></param>
		/// <returns></returns>
		public int[] prevNodes(int node_index)
		{
			// Only lower indices are scanned, because construction always places a predecessor
			// before its successor. The row of node_index mirrors its column.
			List<int> nodearr = new List<int>();
			for(int i = 0 ; i < node_index ; i++) 
				if(this[node_index, i] > GLEICHZEITIG)
					nodearr.Add(i);
				
			return nodearr.ToArray();
		}

		/// <summary>
		/// gibt alle Indizies der Nachfolger zu dem übergebenen Knoten zurück
		/// </summary>
		/// <param name="node_index"></param>
		/// <returns></returns>
		public int[] nextNodes(int node_index)
		{
			List<int> nodearr = new List<int>();
			// Scans from node_index upward in the column, which is the mirrored half of the
			// weights that prevNodes reads.
			for(int i = node_index ; i < Rows ; i++) 
				if(this[i, node_index] > GLEICHZEITIG)
					nodearr.Add(i);

			return nodearr.ToArray();
		}

		public int[] Roots
		{
			get
			{
				// Empty slots are skipped. They stay behind when a step's technology position
				// could not be found.
				List<int> prows = new List<int>();
				for(int i = 0 ; i < Rows ; i++)
					if(this[i] != null && prevNodes(i).Length == 0)
						prows.Add(i);

				return prows.ToArray();
			}
		}
		public int Leaf
		{
			get
			{
				// Highest filled slot. Because the loop stops above 0, it returns 0 both when only
				// slot 0 is filled and when no slot is filled.
				for(int i = Rows-1 ; i > 0 ; i--)
					if(this[i] != null)
						return i;
				return 0;
			}
		}
		#endregion

		#region Initialisierung
		protected void CreateMatrixFromKalkulation(Planung.Technologien.Kalkulation.Kalkulation kalkulation, Planung.Technologien.Technologie technologie)
		{
			// index is the next free slot. int.MaxValue as the previous index makes the "index >
			// prev_ag_index" test fail, so the first top-level step gets no sequential link.
			int index = 0;
			int prev_ag_index = int.MaxValue;

			foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
				CreateMatrixFromKalkAGGrundlagen(kalkAGGrundl, technologie, null, ref index, ref prev_ag_index);
		}

		protected void CreateMatrixFromKalkAGGrundlagen(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl, Planung.Technologien.Technologie technologie, Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition oberBGPos, ref int index, ref int prev_ag_index)
		{
			if(kalkAGGrundl == null)
				return;

			if(technologie == null || technologie.Positioncollection == null)
				return;

			Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos = technologie.Positioncollection.PositionByID(kalkAGGrundl.TechnologiePositionID);
            if (techPos == null)
            {
                // No node is placed and index is not advanced, so later steps move down and a null
                // slot stays at the end of the matrix.
                string message = Sprachtools.Translate("{0} (ID = {1}): Der Arbeitsgang, dem die Vorstufe (ID: {2}) zugeordnet ist, kann nicht mehr gefunden werden.", this, ID, kalkAGGrundl.TechnologiePositionID);
                Notification(message);
            }
            else
            {				
                ArrayList prevAGIndexs = new System.Collections.ArrayList();
			    foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkBgGrundlagen kalkBGGrundl in kalkAGGrundl.KalkBaugruppen)
			    {
				    Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgPos = GetBaugruppenPosition(techPos.BaugruppenCollection, kalkBGGrundl.TechPosMatZuOrdnungID);
				    if(bgPos == null || kalkBGGrundl.Baugruppenbezugsart == Planung.Technologien.Kalkulation2.Datenklassen.BaugruppenBezugsArt.Lagerentnahme || kalkBGGrundl.Baugruppenbezugsart != Planung.Technologien.Kalkulation2.Datenklassen.BaugruppenBezugsArt.Vorstufe)
					    continue;

				    // A fresh previous index keeps the sub-assembly's first step from chaining to
				    // anything outside it. Comparing against old_index detects whether the
				    // recursion placed a node; if it did, index - 1 is the sub-assembly's last
				    // step, which becomes a predecessor of this step.
				    int new_prev_ag_index = int.MaxValue;
				    int old_index = index;
				    foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen newKalkAGGrundl in kalkBGGrundl.KalkArbeitsgänge)
					    CreateMatrixFromKalkAGGrundlagen(newKalkAGGrundl, bgPos.Technologie, bgPos, ref index, ref new_prev_ag_index);

				    if(old_index < index)
					    prevAGIndexs.Add(index - 1);
			    }
                Planung.Technologien.Kalkulation2.Datenklassen.KalkFremdleistung kalkFremdLst = kalkAGGrundl.KalkFremdleistung;
				// The node is placed only after all of its sub-assembly steps, so its edges to
				// them run from lower to higher index.
				this[index] = new KalkNode(techPos, kalkAGGrundl, oberBGPos, kalkFremdLst == null ? KalkNode.ProduktionsTyp.Eigenfertigung : KalkNode.ProduktionsTyp.Fremdfertigung);

				foreach(int pi in prevAGIndexs)
				{
					// Full completion (100 plus OFFSET) is required before this step may follow
					// the sub-assembly's last step.
					this[pi, index] = 101;
					this[index, pi] = 101;
				}

				Planung.Technologien.BedingungCollection bedingungColl = techPos.BedingungCollection;
				if(bedingungColl != null && bedingungColl.Count > 0)
				{
					foreach(Planung.Technologien.BedingungPosition bedingung in bedingungColl)
					{
						// Only filled slots are searched, so a condition that points at a step not
						// yet placed is reported and skipped.
						int abhaengig_index = GetTechPositionIndex(bedingung.PositionID);
						if(abhaengig_index <= -1)
						{
							string message = Sprachtools.Translate("{0} (ID = {1}): Der {2}. Arbeitsgang '{3}' ist vom {4}. Arbeitsgang '{5}' abhängig. Der {6}. Arbeitsgang kann aber nicht mehr gefunden werden!", this, ID, index, techPos, techPos.Arbeitsgang, bedingung, bedingung.BedingungsPosition);
							Notification(message);
							continue;
						}

						// ProzentFertig 30 is stored as 31. Any other condition type writes 0,
						// which leaves no edge.
						short TypWert = 0;
						if(bedingung.BedTyp == Planung.Technologien.BedingungsTyp.ProzentFertig)
							TypWert = (short)(bedingung.BedWertProzent + 1);
						else if(bedingung.BedTyp == Planung.Technologien.BedingungsTyp.Gleichzeitig)
							TypWert = GLEICHZEITIG;

						this[abhaengig_index, index] = TypWert;
						this[index, abhaengig_index] = TypWert;
					}
				}
				else if(index > prev_ag_index)
				{
					this[prev_ag_index, index] = 101;
					this[index, prev_ag_index] = 101;
				}

				// Overwritten for each placed step, so it ends up holding the value of the last
				// step placed.
				letzte_ausbringmenge = techPos.MengeVar * techPos.Arbeitsgang.Bearbeitungsmenge;
				letzte_ausbringmenge.Wert += techPos.MengeFix;

				prev_ag_index = index;
				index++;
			}
		}


		protected Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition GetBaugruppenPosition(Planung.Technologien.PositionenUndCollections.MaterialZuordnung.TechPosBaugruppenCollection coll, int TechPosMatZuordnungID)
		{
			foreach(Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgPos in coll)
			{
				if(bgPos.MatZuOrdnungID == TechPosMatZuordnungID)
					return bgPos;
			}

			return null;
		}

		protected int GetTechPositionIndex(int TechPosID)
		{
			for(int i = 0 ; i < Nodes ; i++)
			{
				KalkNode kn = this[i];
				if(kn != null && kn.TechPos.ID == TechPosID)
					return i;
			}

			return -1;
		}

		public KalkNode GetKalkNode(int KalkID)
		{
			for(int i = 0 ; i < Nodes ; i++)
			{
				if(this[i] != null && this[i].KalkID == KalkID)
					return this[i];
			}

			return null;
		}


		/// <summary>
		/// This is an upper bound for the matrix size. Steps are counted even if their technology
		/// position cannot be resolved later, which leaves trailing null slots.
		/// </summary>
		protected static int GetKalkulationPosCount(Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			int result = 0;
			foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
				result += GetKalkulationPosCountProAG(kalkAGGrundl);
			return result;
		}

		protected static int GetKalkulationPosCountProAG(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl)
		{
			if(kalkAGGrundl == null)
				return 0;

			// Counts this step plus every nested step of all sub-assemblies that are produced as
			// a preceding stage. The result sizes the matrix.
			int count = 1;
			foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkBgGrundlagen kalkBGGrundl in kalkAGGrundl.KalkBaugruppen)
			{
				if(kalkBGGrundl.Baugruppenbezugsart == Planung.Technologien.Kalkulation2.Datenklassen.BaugruppenBezugsArt.Vorstufe )
					foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen newKalkAGGrundl in kalkBGGrundl.KalkArbeitsgänge)
						count += GetKalkulationPosCountProAG(newKalkAGGrundl);
			}

			return count;
		}
		#endregion


		#region Berechnung
		/// <summary>
		/// Time per piece (machine time if set, otherwise labor time) plus waiting and transport
		/// time, multiplied by Menge, plus setup time TA. Example: Menge 10, TSMasch 2, Wartezeit
		/// 1, TA 5 gives 10 * 3 + 5 = 35.
		/// </summary>
		public static uint CalcAGDuration(decimal Menge, WertEinheit TA, WertEinheit TSMasch, WertEinheit TSLohn, WertEinheit Wartezeit, WertEinheit Transportzeit)
		{
			WertEinheit totalWE = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(11));
			if(TSMasch != null)
				totalWE += TSMasch;
			else if(TSLohn != null)
				totalWE += TSLohn;

			if(Wartezeit != null)
				totalWE += Wartezeit;

			if(Transportzeit != null)
				totalWE += Transportzeit;

			WertEinheit dauer = Menge * totalWE;
			if(TA != null)
				dauer += TA;

			dauer.ConvertTo(EinheitenTabelle.GetEinheitByID(11));
			// The result is converted to the unit with ID 11, and the cast drops any fraction.
			return (uint)dauer.Wert;
		}


		public static uint CalcAGDuration(decimal Menge, PPS.Planung.Zeitobjekt zo)
		{
			if(zo == null)
				return 0;

			return CalcAGDuration(Menge, zo.TA, zo.TSMasch, zo.TSLohn, zo.Wartezeit, zo.Transportzeit);
		}

		public bool BerechneMengen(Planung.Technologien.Kalkulation.Kalkulation kalkulation, WertEinheit Sollmenge, bool bAusschussNachProduktionsmenge)
		{
			// Returns early when the same calculation, target quantity and scrap mode were already
			// computed.
			if(kalkulation.ID == bereitsBerechnetKalkID && Sollmenge == bereitsBerechnetSollmenge && bAusschussNachProduktionsmenge == bereitsBerechnetAusschuss)
				return true;

			if(Nodes <= 0 || this[Leaf] == null)
			{
                bereitsBerechnetKalkID = 0;
				return false;
			}

			KalkNode knLeaf = this[Leaf];

			if(knLeaf.TechPos == null || knLeaf.TechPos.Technologie == null || Sollmenge == null)
			{
				bereitsBerechnetKalkID = 0;
				return false;
			}
            Planung.Technologien.Technologie technologie = knLeaf.TechPos.Technologie;

            if (kalkulation.Losgröße == null || Sollmenge == null)
            {
                string message = Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!");
                throw new ApplicationException(message);
            }

            if (kalkulation.Losgröße.AktEinheit.Kategorie != Sollmenge.AktEinheit.Kategorie)
            {
                string message = Sprachtools.Translate("Die herzustellende Menge besitzt eine andere Einheit als die Losgröße der Technologie!");
                throw new InvalidOperationException(message);
            }

			if(letzte_ausbringmenge == null || letzte_ausbringmenge.Wert == 0)
			{
				bereitsBerechnetKalkID = 0;
				return false;
			}

			// Number of runs of the leaf step. Example: Sollmenge 250 with a batch size of 100
			// gives ceil(2.5) = 3.
			WertEinheit losgroesse = knLeaf.TechPos.BearbeitungsMenge;
			decimal durchlaufe_anzahl = 0;
			try
			{
				durchlaufe_anzahl = Math.Ceiling(WertEinheit.Dividieren(Sollmenge, losgroesse, false));
			}
			catch(ArithmeticException)
			{
				string message = "Technologie {0} - {1}: Die Einheiten der Ausbringmenge des letzten Arbeitsganges (Kategorie: {2}) und der Losgröße der Technologie (Kategorie: {3}) sind verschieden!\r\n";
                message = Sprachtools.Translate(message, technologie.TechnologieNummer, technologie.Bezeichnung, losgroesse.AktEinheit.Kategorie.Bezeichnung, Sollmenge.AktEinheit.Kategorie.Bezeichnung);
				throw new ApplicationException(message);
			}

			// Cycle counts are cleared because BerechneMengenRückwärts only raises a node's count
			// above its current value.
			for(int i = 0 ; i < Nodes ; i++)
			{
				KalkNode kn = this[i];
				if(kn == null)
					continue;

				kn.Arbeitsgänge = 0;
			}

			knLeaf.SollMenge = Sollmenge;
			// The recursion from Leaf reaches every connected predecessor and marks it kalkuliert,
			// so later iterations skip it. Nodes not reached get computed with the leaf's run
			// count and no carried scrap. Each flag is cleared right after its index is handled,
			// and the recursion only descends to lower indices, so each node is computed at most
			// once per call.
			for(int i = Leaf ; i >= 0 ; i--)
			{
				BerechneMengenRückwärts(kalkulation, i, durchlaufe_anzahl, 0, bAusschussNachProduktionsmenge);

				KalkNode currentKN = this[i];
				if(currentKN != null)
					currentKN.kalkuliert = false;
			}

			bereitsBerechnetAusschuss = bAusschussNachProduktionsmenge;
			bereitsBerechnetKalkID = kalkulation.ID;
			bereitsBerechnetSollmenge = Sollmenge;
			return true;
		}

		protected Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen GetKalkAGGrundlagen(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl, Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos)
		{
			Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen result = null;
			if(kalkAGGrundl.TechnologiePositionID == techPos.ID)
				return kalkAGGrundl;

			foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkBgGrundlagen kalkBgGrundl in kalkAGGrundl.KalkBaugruppen)
				
				foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen nextKalkAGGrundl in kalkBgGrundl.KalkArbeitsgänge)
					if((result = GetKalkAGGrundlagen(nextKalkAGGrundl, techPos)) != null)
						return result;

			return null;
		}

		protected Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen GetKalkAGGrundlagen(Planung.Technologien.Kalkulation.Kalkulation kalkulation, Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos)
		{
			Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen result = null;
			foreach(Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen nextKalkAGGrundl in kalkulation.KalkulationsGrundlagen)
				if((result = GetKalkAGGrundlagen(nextKalkAGGrundl, techPos)) != null)
					return result;

			return null;
		}

		/// <summary>
		/// Works backward from a successor. It takes the run count and the downstream scrap
		/// fraction, computes this step's required input and cycle count, then recurses into its
		/// predecessors.
		/// </summary>
		protected void BerechneMengenRückwärts(Planung.Technologien.Kalkulation.Kalkulation kalkulation, int node_index, decimal technologie_durchläufe, decimal ausschuss_quote, bool bAusschussNachProduktionsmenge)
		{
			// The carried scrap fraction is truncated and clamped at 0, so a negative fraction
			// never shrinks the quantity.
			ausschuss_quote = FMath.TruncateLastDigits(ausschuss_quote);
			if(ausschuss_quote < 0)
				ausschuss_quote = 0;

			KalkNode kn = this[node_index];
			if(kn == null || kn.kalkuliert)
				return;

			Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos = kn.TechPos;
			if(techPos == null)
				return;

			Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen kalkAGGrundl = GetKalkAGGrundlagen(kalkulation, techPos);
			if(kalkAGGrundl == null)
				return;

			WertEinheit losgröße = techPos.Arbeitsgang.Bearbeitungsmenge;
			decimal eigenausschussQuote = kalkAGGrundl.AusschussQuote;
			WertEinheit eigenausschuss = kalkAGGrundl.Ausschuss;
			WertEinheit produktionsmenge = technologie_durchläufe * losgröße;
			// For the last step: if the good quantity after its own scrap already covers the
			// target, its own scrap is dropped.
			if(node_index == Leaf)
			{
				WertEinheit gutmenge = (1 - eigenausschussQuote / 100) * produktionsmenge;
				if(eigenausschuss != null && eigenausschuss.AktEinheit.Kategorie == gutmenge.AktEinheit.Kategorie)
					gutmenge = gutmenge - eigenausschuss;

				if(gutmenge.AktEinheit.Kategorie != kn.SollMenge.AktEinheit.Kategorie)
				{
					string message = "Die Einheit der Ausbringmenge ({0}) des letzten Arbeitsganges und der Losgröße ({1}) stimmen nicht überein!";
                    message = Sprachtools.Translate(message, ((Einheit)gutmenge.AktEinheit).ToString(), ((Einheit)kn.SollMenge.AktEinheit).ToString());
					FenvitoEvents.Notification(message);
				}
				else if(gutmenge >= kn.SollMenge)
				{
					eigenausschuss = null;

					eigenausschussQuote = 0;
				}
			}

			// The quantity is scaled up so that downstream scrap is covered, e.g. 100 / (1 - 0.2)
			// = 125. A fraction of 1 or more yields zero.
			WertEinheit ausschussmenge = ausschuss_quote < 1 ? produktionsmenge / (1 - ausschuss_quote) : new WertEinheit(0, produktionsmenge.AktEinheit);
			if(eigenausschuss != null && eigenausschuss.AktEinheit.Kategorie == ausschussmenge.AktEinheit.Kategorie)
				ausschussmenge += eigenausschuss;

			if(eigenausschussQuote > 0)
			{
				// Percentage scrap relative to production divides, giving 100 / 0.9 = 111.1 for 10
				// %. Relative to good quantity it adds, giving 110.
				if(bAusschussNachProduktionsmenge)
					ausschussmenge = ausschussmenge / (1 - eigenausschussQuote / 100);
				else
					ausschussmenge = ausschussmenge + ausschussmenge * eigenausschussQuote / 100;
			}			

			// Rounded up to whole batches. Example: 110 with a batch size of 50 gives ceil(2.2) =
			// 3, so the cycle count is MengeVar * 3 + MengeFix and the quantity becomes 150.
			decimal Arbeitsgang = kalkAGGrundl.MengeVar;
			Arbeitsgang *= Math.Ceiling(WertEinheit.Dividieren(ausschussmenge, losgröße, false));
			ausschussmenge = losgröße * Math.Ceiling(WertEinheit.Dividieren(ausschussmenge, losgröße, false));

			Arbeitsgang += kalkAGGrundl.MengeFix;
			if(Arbeitsgang > kn.Arbeitsgänge)
				kn.Arbeitsgänge = Arbeitsgang;

			kn.SollMenge = ausschussmenge;

			if(kn.Arbeitsgänge < 0)
				kn.Arbeitsgänge = 0;

            // Scrap fraction handed to the predecessors. Example: production 100 against a
            // required 150 gives 1 - 100/150 = 0.333.
            ausschuss_quote = ausschussmenge.Wert > 0 ? 1 - WertEinheit.Dividieren(produktionsmenge, ausschussmenge, false) : 0;
			kn.kalkuliert = true;
			int[] prevNodeArr = prevNodes(node_index);
			foreach(int prevNode in prevNodeArr)
			{
                KalkNode prevKN = this[prevNode];
                // A predecessor under a different parent sub-assembly gets its own run count, and
                // the carried fraction is reset. Example: SollMenge 150, MengeVar 2, MengeFix 10,
                // batch size 100 gives ceil(310 / 100) = 4 runs.
                if (prevKN.OberBGPos != null && kn.OberBGPos != prevKN.OberBGPos)
                {
                    technologie_durchläufe = Math.Ceiling((kn.SollMenge.Wert * prevKN.OberBGPos.MengeVar.Wert + prevKN.OberBGPos.MengeFix.Wert) / prevKN.TechPos.BearbeitungsMenge.Wert);
                    ausschuss_quote = 0;
                }
				BerechneMengenRückwärts(kalkulation, prevNode, technologie_durchläufe, ausschuss_quote, bAusschussNachProduktionsmenge);
			}
		}

		/// <summary>
		/// Without a factor the result is ausbringmenge * mengeVar + mengeFix. With a factor,
		/// material is consumed in whole factor-sized portions. Example: mengeVar 0.3, factor 1,
		/// ausbringmenge 10: the need is 3, one portion covers floor(1 / 0.3) = 3 pieces = 0.9, so
		/// ceil(3 / 0.9) = 4 portions give 4.
		/// </summary>
		public static WertEinheit BerechneMaterialMenge(decimal ausbringmenge, WertEinheit mengeVar, WertEinheit mengeFix, WertEinheit MaterialFaktor)
		{
			WertEinheit materialmenge = ausbringmenge * mengeVar + mengeFix;
			if(MaterialFaktor != null && MaterialFaktor.Wert > 0 && materialmenge.Wert > 0)
			{
				decimal taktmenge = Math.Floor(WertEinheit.Dividieren(MaterialFaktor.Convert(mengeVar.AktEinheit), mengeVar, false));
				// When a single piece needs more than one portion, the factor multiplies the
				// variable part directly.
				if(taktmenge == 0)
					return ausbringmenge * mengeVar * MaterialFaktor + mengeFix;

				WertEinheit taktweE = taktmenge * mengeVar;
				taktweE.ConvertTo(materialmenge.AktEinheit);
				decimal anzahlTakte = Math.Ceiling(WertEinheit.Dividieren(materialmenge, taktweE, false));
				materialmenge = anzahlTakte * MaterialFaktor;
			}

			return materialmenge;
		}

		public static int GetPPSEinheitID(int VariantenID)
		{
			int einheitID = -1;

			// Returns -1 when no variant row matches.
			string query = "SELECT ba.PPSEinheitID FROM Basisartikel ba INNER JOIN Varianten v ON v.BasisArtikelID=ba.BasisArtikelID WHERE v.VariantenID=" + VariantenID;
			using(IDataReaderEx idr = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				if(idr.Read())
					einheitID = idr.GetInt32("PPSEinheitID");
			}

			return einheitID;
		}

		/// <summary>
		/// Longest path over all roots, taken as the maximum and not the sum.
		/// </summary>
		public uint BerechneDurchlaufzeit(bool nurFL)
		{
			if(Nodes <= 0)
				return 0;
			uint result = 0;
			int[] rootRows = Roots;
			for(int i=0;i<rootRows.Length;i++)
			{
				uint dauer = BerechneDurchlaufzeit(rootRows[i], 0, 0, nurFL);
				if(dauer > result)
					result = dauer;
			}
			return result;
		}

		/// <summary>
		/// All roots share one visited list, so each reachable node's net time is counted once. The
		/// total is a sum over those nodes, not a longest path.
		/// </summary>
		public uint BerechneDurchlaufzeitNetto()
		{
			if(Nodes <= 0)
				return 0;
			uint result = 0;
			int[] rootRows = Roots;
			List<int> besucht = new List<int>();
			for(int i = 0; i < rootRows.Length; i ++)
			{
				if(!besucht.Contains(rootRows[i]))
					result += BerechneDurchlaufzeitNetto(rootRows[i], besucht);
			}
			return result;
		}

		/// <summary>
		/// Starts with an empty visited list, so only nodes reachable from node_index are counted.
		/// </summary>
		private uint BerechneDurchlaufzeitNetto(int node_index)
		{
			return BerechneDurchlaufzeitNetto(node_index, new List<int>());
		}

		private uint BerechneDurchlaufzeitNetto(int node_index, List<int> besucht)
		{
			besucht.Add(node_index);
			decimal dauer = 0;
			KalkNode kn = this[node_index];
			Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos = kn.TechPos;
			// Only in-house steps without Kalkulationssperre contribute: TSMax times the cycle
			// count plus TA. Each node's value is truncated to whole units.
			if(kn.Typ == KalkNode.ProduktionsTyp.Eigenfertigung && !techPos.Kalkulationssperre)
			{
				WertEinheit ts = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMax;
				WertEinheit ta = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA;
				if(ts != null)
					dauer += ts.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert * kn.Arbeitsgänge;
				if(ta != null)
					dauer += ta.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
			}
			int[] nextNodeArr = nextNodes(node_index);
			uint maxDauerNext = 0;
			for(int i = 0; i < nextNodeArr.Length; i ++)
			{
				if(!besucht.Contains(nextNodeArr[i]))
					maxDauerNext += BerechneDurchlaufzeitNetto(nextNodeArr[i], besucht);
			}
			// The times of all unvisited successors are added, not maximised.
			return (uint)dauer + maxDauerNext;
		}

		/// <summary>
		/// Sets StartZeit and EndeZeit of this node and returns the longest duration from start
		/// through any chain of successors. prev_durchlaufzeit is the time a predecessor still runs
		/// after this node starts.
		/// </summary>
		protected uint BerechneDurchlaufzeit(int node_index, uint start, uint prev_durchlaufzeit, bool nurFremdleistung)
		{
			KalkNode kn = this[node_index];
			Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos = kn.TechPos;
			decimal bearbeitungszeit = 0;

			decimal tsMasch = 0;
			decimal tsLohn = 0;
			decimal wt = 0;
			decimal tt = 0;
			decimal ta = 0;
			decimal akttime = 0;
			if(kn.Typ == KalkNode.ProduktionsTyp.Eigenfertigung && !nurFremdleistung)
			{
				if(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
					tsLohn     = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				if(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
					tsMasch    = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				if(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
					wt         = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				if(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
					tt         = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				if(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					ta         = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;

				// Machine time wins when it is positive. A cycle count of 0 is treated as one
				// cycle.
				akttime = tsMasch > 0 ? tsMasch : tsLohn;
				if(kn.Arbeitsgänge != 0)
					bearbeitungszeit = ta + kn.Arbeitsgänge * akttime + wt + tt;
				else
					bearbeitungszeit = ta + akttime + wt + tt;
			}
            else if (kn.Typ == KalkNode.ProduktionsTyp.Fremdfertigung && kn.KalkAGGrundlagen.KalkFremdleistung != null && kn.KalkAGGrundlagen.KalkFremdleistung.Lieferzeit != null)
            {
                WertEinheit kalk_lieferzeit = kn.KalkAGGrundlagen.KalkFremdleistung.Lieferzeit.Convert(EinheitenTabelle.GetEinheitByID(11));
                bearbeitungszeit = kalk_lieferzeit.Wert;
            }

			// A successor cannot finish before its overlapping predecessor. It gets the
			// predecessor's remaining time plus one cycle.
			if(bearbeitungszeit <= prev_durchlaufzeit)
				bearbeitungszeit = prev_durchlaufzeit + akttime;

			kn.StartZeit = start;
			kn.EndeZeit = start + (uint)bearbeitungszeit;
			// A step under Kalkulationssperre adds no time of its own.
			uint maxDauer = (!kn.TechPos.Kalkulationssperre ? (uint)bearbeitungszeit : 0);
			int[] nextNodeArr = nextNodes(node_index);
			for(int i=0;i<nextNodeArr.Length;i++)
			{
				uint start_abh_knoten = start;
				uint versatz = 0;
				uint dauer = 0;
				// A blocked step, or an in-house step when only external work counts, passes its
				// own start time on with no offset.
				if(kn.TechPos.Kalkulationssperre || kn.Typ == KalkNode.ProduktionsTyp.Eigenfertigung &&  nurFremdleistung == true)
				{
					dauer = BerechneDurchlaufzeit(nextNodeArr[i], start, 0, nurFremdleistung);
				}
				else
				{
					// Percentage from the edge weight. Example: 10 cycles, edge 51 gives 50 % and
					// 5 cycles, so with TA 20 and a cycle time of 3 the successor starts 35 later.
					// Edge 101 waits for all 10 cycles.
					decimal grad_fertig = this[node_index, nextNodeArr[i]] - OFFSET;
					if(kn.Typ == KalkNode.ProduktionsTyp.Fremdfertigung)
					{
						// An external step must be completely delivered before its successors
						// start.
						versatz = (uint)bearbeitungszeit;
					}
					else if(!nurFremdleistung)
					{
						decimal takte = Math.Floor(kn.Arbeitsgänge * grad_fertig / 100);
						if(takte > 0)
							versatz = (uint)ta + (uint)takte * (uint)akttime + (uint)wt + (uint)tt;
						else
							versatz = (uint)ta + (uint)akttime + (uint)wt + (uint)tt;
					}
					else 
						versatz = 0;

					start_abh_knoten = (uint)(start + versatz);

					// The time this step still runs after the successor starts is passed on, so
					// the check at the top can stretch the successor.
					dauer = BerechneDurchlaufzeit(nextNodeArr[i], start_abh_knoten, (uint)Math.Max(bearbeitungszeit - versatz, 0), nurFremdleistung);
				}
				
				// The successor's duration counts from its offset start, so the offset is added
				// back before the maximum is taken.
				if(dauer + versatz > maxDauer)
					maxDauer = dauer + versatz;
			}

			return maxDauer;
		}
		#endregion
	}
}
