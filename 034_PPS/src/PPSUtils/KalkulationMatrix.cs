/*
 * Builds a precedence graph of a calculation's work steps as an adjacency matrix, then uses it to
 * roll quantities backward from the final step and to compute lead times forward from the start
 * steps. The constructors size the matrix by counting work steps recursively. They then add one
 * KalkNode for each step whose technology position is found, and sub-assembly steps get lower
 * indices than the step that consumes them. Edge values encode the relation: 101 for a plain
 * sequence, 1 for simultaneous, and 1 plus a percentage for percent-complete conditions. Only
 * values above 1 count as links for traversal. The quantity methods cache their last inputs in
 * shared fields, and they use each node's kalkuliert flag so that a node is computed once per
 * pass; the lead-time methods read the Arbeitsgänge those passes leave on the nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;

using DatabaseLibrary;

using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Enumerations;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;



namespace PPS.PPSUtils
{
	/// <summary>
	/// Zusammenfassung für KalkulationsMatrix.
	/// </summary>
	public class KalkulationMatrix : AdjazenzMatrix<KalkNode, short>, IKalkulationMatrix
	{
		/// <summary>
        /// Der Wert 1 gilt für Gleichzeitig-Beziehungen.
		/// </summary>
		private const short GLEICHZEITIG = 1;
		/// <summary>
		/// Der Wert 1 repräsentiert die Offset der Prozentangabe + 1.
		/// </summary>
		private const short OFFSET = 1;
        /// <summary>
        /// Die Ausbringmenge des letzten Arbeitsganges.
        /// </summary>
        private WertEinheit letzte_ausbringmenge;
        /// <summary>
        /// True when no node has been built yet (the field is still null) or when the output of the
        /// last processed step is zero; BerechneMengen returns false in that case instead of
        /// deriving runs.
        /// </summary>
        public bool LetzteAusbringmenge0
        {
            get { return letzte_ausbringmenge == null || letzte_ausbringmenge.Wert == 0.0m; }
        }

        #region Konstruktoren

		/// <summary>
		/// The base matrix is sized before any node exists, using the recursive step count, and is
		/// then filled using the calculation's current technology.
		/// </summary>
		public KalkulationMatrix(Kalkulation kalkulation)
			: base(GetKalkulationPosCount(kalkulation))
		{
			CreateMatrixFromKalkulation(kalkulation, kalkulation.AktuelleTechnologie);
		}

		/// <summary>
		/// Same as the other constructor, but it resolves the top-level positions in the given
		/// technology instead of the current one.
		/// </summary>
		public KalkulationMatrix(Kalkulation kalkulation, Technologie technologie)
			: base(GetKalkulationPosCount(kalkulation))
		{
			CreateMatrixFromKalkulation(kalkulation, technologie);
		}

		#endregion

		#region Public-Funktionen

		/// <summary>
		/// Liefert die Indexe der Knoten,
		/// die dem übergebenen Knoten vorläufig sind.
		/// </summary>
		/// <param name="node_index">Der Index des Knotens.</param>
		/// <returns>Die Indexe der vorläufigen Knoten.</returns>
		public int[] prevNodes(int node_index)
		{
            // Predecessors are looked for only among lower indices, because nodes are created
            // after all steps they depend on. A value of 0 (no edge) or 1 (simultaneous) is not
            // treated as a predecessor link.
            List<int> nodes = new List<int>();

			// The matrix is filled symmetrically, so the row of node_index holds the edge values
			// towards every earlier node.
			for(int c = 0; c < node_index; c++)
			{
				if (this[node_index, c] > 1)
					nodes.Add(c);
			}
			return nodes.ToArray();
		}

		/// <summary>
		/// Liefert die Indexe der Knoten,
		/// die auf den übergebenen Knoten folgen.
		/// </summary>
		/// <param name="node_index"> Der Index des Knotens.</param>
		/// <returns>Die Indexe der folgenden Knoten.</returns>
		public int[] nextNodes(int node_index)
		{
            // The mirror of prevNodes: it scans the column of node_index from that index downward
            // and collects every later row whose edge value is above 1.
            List<int> nodes = new List<int>();

			for(int r = node_index; r < this.Rows; r++)
			{
				if (this[r, node_index] > 1)
					nodes.Add(r);
			}
			return nodes.ToArray();
		}

		/// <summary>
		/// Start nodes are those without any predecessor link. This includes steps that are reached
		/// only through simultaneous (value 1) relations, and the first step of each sub-assembly
		/// technology.
		/// </summary>
		public int[] Roots
		{
			get
			{
				List<int> raw = new List<int>();

				for(int r = 0; r < this.Rows; r++)
				{
					if (this.prevNodes(r).Length == 0)
						raw.Add(r);
				}
					
				return raw.ToArray();
			}
		}

		/// <summary>
		/// The final work step always occupies the last row, because a step's node is added only
		/// after the nodes of its sub-assembly steps. If a counted position was never found, this
		/// slot can be null, and the quantity methods check for that.
		/// </summary>
		public int Leaf
		{
			get
			{
				return this.Rows - 1;
			}
		}

		#endregion

		#region Protected-Funktionen

		protected void CreateMatrixFromKalkulation(Kalkulation kalkulation, Technologie technologie)
		{
            // The previous-step index starts at int.MaxValue so that the first step gets no
            // sequence edge (index > prev_ag_index fails). The same variable is passed by ref to
            // every top-level step, so consecutive top-level steps are chained to each other.
            int index = 0;
            int dummy = int.MaxValue;

			foreach (KalkAGGrundlagen oKalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {
				CreateMatrixFromKalkAGGrundlagen(oKalkAGGrundl, technologie, null, ref index, ref dummy);
			}
		}

		/// <summary>
		/// Processes the sub-assemblies first, then adds this step's node at index and increments
		/// index. The node is linked to the last node of each sub-assembly and to either its
		/// explicit conditions or the previous step. A null input, a missing technology or a
		/// missing position adds no node and leaves index unchanged.
		/// </summary>
		protected void CreateMatrixFromKalkAGGrundlagen(KalkAGGrundlagen kalkAGGrundl, 
			Technologie technologie, BaugruppenPosition oberBGPos, 
			ref int index, ref int prev_ag_index)
		{
            if (kalkAGGrundl == null
                || technologie == null
                || technologie.Positioncollection == null)
			{
				return;
			}
			TechnologiePosition techPos = technologie.Positioncollection.PositionByID(kalkAGGrundl.TechnologiePositionID);

			if (techPos != null)
			{
				//Baugruppenvorgänger finden.
                System.Collections.ArrayList apprev = new ArrayList();
                foreach (KalkBgGrundlagen oKalkBG in kalkAGGrundl.KalkBaugruppen)
				{
					// Resolves the sub-assembly by its material-assignment ID inside the
					// position's own sub-assembly collection; if nothing matches, the sub-assembly
					// is skipped.
					BaugruppenPosition bgpos = this.GetBaugruppenPosition(techPos.BaugruppenCollection, oKalkBG.TechPosMatZuOrdnungID);

					if (bgpos != null)
					{
						switch (oKalkBG.Baugruppenbezugsart)
						{
							// Only sub-assemblies that refer to a technology get nodes of their
							// own. Other reference kinds add no nodes here, even where
							// GetKalkulationPosCountProAG counted them, and those slots stay null.
							case BaugruppenBezugsArt.Technologie:
								// A fresh previous-step index per sub-assembly keeps its first
								// step from being chained to whatever node was created just before
								// it.
								int dummy = Int32.MaxValue;
								int prev_baugruppe_index = index;
								foreach (KalkAGGrundlagen newKalkAGGrundl in oKalkBG.KalkArbeitsgänge)
								{
									this.CreateMatrixFromKalkAGGrundlagen(newKalkAGGrundl, 
										bgpos.Technologie, bgpos, ref index, ref dummy);
								}
								// If the recursion created any node, index - 1 is the last step of
								// that sub-assembly, and it is recorded so it can be linked to the
								// consuming step below.
								if (prev_baugruppe_index < index)
									apprev.Add(index - 1);
								break;
						}
					}
				}

                var fl_ag = kalkAGGrundl.KalkFremdleistung;
				// A step is treated as external production exactly when its calculation basis has
				// an external-service entry; the lead-time calculation later reads its delivery
				// time.
				KalkNode.ProduktionsTyp typ = (fl_ag == null)
						? KalkNode.ProduktionsTyp.Eigenfertigung
						: KalkNode.ProduktionsTyp.Fremdfertigung;
				this[index] = new KalkNode(techPos, kalkAGGrundl, oberBGPos, typ);
				foreach (int i in apprev)
				{
					// 101 means OFFSET + 100 percent, so the consuming step waits until the
					// sub-assembly's last step has finished completely.
					this[i, index] = 101; //Startknoten ist Sequenz1-Knoten
					this[index, i] = 101; //Endknoten kann aufgrund der Plausibilität nur Sequenz1-Knoten sein.
				}

				//Bedingung finden.
				BedingungCollection coll = techPos.BedingungCollection;

                // Explicit conditions replace the implicit chaining to the previous step. If a
                // position has conditions, it gets no sequence edge to the step before it.
                if (coll != null && coll.Count > 0)
				{
					//Wenn Bedingung(en) exisiert,
					//Bedingungsart suchen
					foreach (BedingungPosition bedpos in coll)
					{
						//Bedingungsposition suchen
						int bedpos_index = this.GetTechPositionIndex(bedpos.PositionID);
						// Conditions are resolved only against nodes already created, that is,
						// positions at lower indices. A condition on a later or unknown position
						// is ignored.
						if (bedpos_index > -1)
						{
							//prev-Bedingungsknoten gefunden.
							short value = 0;
							if (bedpos.BedTyp == BedingungsTyp.ProzentFertig)
							{
								// For example, a 50 percent completion condition stores 51. A
								// condition of 0 percent stores 1 and is therefore not
								// distinguishable from a simultaneous relation.
								value = (short)(OFFSET + bedpos.BedWertProzent);
							}
							else if (bedpos.BedTyp == BedingungsTyp.Gleichzeitig)
							{
								value = GLEICHZEITIG;
							}
							// A condition type other than the two handled stores 0, which removes
							// any edge between the two nodes.
							this[bedpos_index, index] = this[index, bedpos_index] = value;
						}
					}
				}
				else  if (index > prev_ag_index)
				{
					// Plain sequence: the step follows the previous step at this level, after 100
					// percent of it is done.
					this[prev_ag_index, index] = 101;
					this[index, prev_ag_index] = 101;
				}

				// The value is overwritten for every node created, so after construction it holds
				// the output of the last-created step, which is the leaf. That output is the
				// variable quantity times the work step's batch size plus the fixed quantity.
				letzte_ausbringmenge = techPos.MengeVar * techPos.Arbeitsgang.Bearbeitungsmenge;
				letzte_ausbringmenge.Wert += techPos.MengeFix;
				// The next sibling step chains to this node, unless that sibling has conditions of
				// its own.
				prev_ag_index = index;

				index++;
			}
		}

		/// <summary>
		/// Linear search that returns the first position with the given material-assignment ID, or
		/// null.
		/// </summary>
		protected BaugruppenPosition GetBaugruppenPosition(TechPosBaugruppenCollection coll, int TechPosMatZuordnungID)
		{
			foreach (BaugruppenPosition pos in coll)
			{
				if (pos.MatZuOrdnungID == TechPosMatZuordnungID)
					return pos;
			}

			return null;
		}

		/// <summary>
		/// Returns the index of the first non-null node whose technology position has the given ID,
		/// or -1. Slots not yet filled are null and are skipped.
		/// </summary>
		protected int GetTechPositionIndex(int TechPosID)
		{
			for(int r = 0; r < this.Nodes; r++)
			{
				KalkNode node = this[r];
				if (node != null && node.TechPos.ID == TechPosID)
				{
					return r;
				}
			}
			return -1;
		}

		/// <summary>
		/// Linear search that returns the first node with the given calculation ID, or null when
		/// there is none.
		/// </summary>
		public KalkNode GetKalkNode(int KalkID)
		{
			for(int r = 0; r < this.Nodes; r++)
			{
				if (this[r].KalkID == KalkID)
				{
					return this[r];
				}
			}
			return null;
		}

		/// <summary>
		/// The sum of the per-step counts over all top-level calculation bases, and the size the
		/// base matrix is created with.
		/// </summary>
		protected static int GetKalkulationPosCount(Kalkulation kalkulation)
		{
			int value = 0;
			foreach(KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
			{
				value += GetKalkulationPosCountProAG(kalkAGGrundl);
			}
			return value;
		}

		/// <summary>
		/// Counts one for the step itself plus, recursively, every step of its sub-assemblies that
		/// are not taken from stock. For example, a step with one sub-assembly of two steps counts
		/// 3.
		/// </summary>
		protected static int GetKalkulationPosCountProAG(KalkAGGrundlagen kalkAGGrundl)
		{
			if (kalkAGGrundl == null)
				return 0;

			int value = 1;
            foreach (KalkBgGrundlagen oKalkBG in kalkAGGrundl.KalkBaugruppen)
			{
				if (oKalkBG.Baugruppenbezugsart != BaugruppenBezugsArt.Lagerentnahme)
				{
					foreach (KalkAGGrundlagen newKalkAGGrundl in oKalkBG.KalkArbeitsgänge)
					{
						value += GetKalkulationPosCountProAG(newKalkAGGrundl);
					}
				}
			}

			return value;
		}

		/// <summary>
		/// Per-piece time is the machine time if present, otherwise the labour time, plus the
		/// waiting and transport times. This sum is multiplied by the quantity, the one-off time TA
		/// is added, and the result is converted to the unit with ID 11. For example, Menge 10 with
		/// per-piece 2 + 1 + 0 and TA 5 gives 35. The cast to UInt32 drops fractions and throws
		/// OverflowException for negative or too large values.
		/// </summary>
		public static UInt32 CalcAGDuration(decimal Menge, 
			WertEinheit TA, WertEinheit TSMasch, WertEinheit TSLohn,
			WertEinheit Wartezeit, WertEinheit Transportzeit)
		{
			WertEinheit zeit = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(11));
			if (TSMasch != null)
			{
				zeit = zeit + TSMasch;
			}
			else if (TSLohn != null)
			{
				zeit = zeit + TSLohn;
			}
			if (Wartezeit != null)
			{
				zeit = zeit + Wartezeit;
			}
			if (Transportzeit != null)
			{
				zeit = zeit + Transportzeit;
			}
			WertEinheit duration = Menge * zeit;
			if (TA != null)
			{
				duration = duration + TA;
			}
			duration.ConvertTo(EinheitenTabelle.GetEinheitByID(11));
			return (UInt32)duration.Wert;
		}

		public static UInt32 CalcAGDuration(decimal Menge, Zeitobjekt zo)
		{
            if (zo == null) return 0;
			
			// The Zeitobjekt's TS is passed as the one-off time TA, and TPMasch and TPLohn are
			// passed as the per-piece times.
			return CalcAGDuration(Menge, zo.TS, zo.TPMasch, zo.TPLohn, zo.Wartezeit, zo.Transportzeit);
		}

        /// <summary>
        /// Quantity pass that hands a target quantity (rather than a number of runs) backward
        /// through the graph. Returns true on success or on a cache hit. Returns false after
        /// clearing the cached ID when there are no usable nodes or no target. Throws when the lot
        /// size is missing or its unit category differs from the target's.
        /// </summary>
        public bool BerechneMengen2(Kalkulation kalkulation,
            WertEinheit sollmenge,
            bool bAusschussNachProduktionsmenge)
        {
            //ACHTUNG!!
            //die eingebaute Prüfung bzgl. bereits berechneter Mengen (s.u.)
            //ist wichtig für das korrekte Rechnen!
            //Ansonsten bleiben die Knoten im Wert 'kalkuliert'.
            if (kalkulation.ID == bereitsBerechnetKalkID
                && sollmenge == bereitsBerechnetSollmenge
                && bAusschussNachProduktionsmenge == bereitsBerechnetAusschuss
                && bereitsBerechnetMengen2)
            {
                // The cache only counts as a hit if the previous pass was made by this method; a
                // previous BerechneMengen result forces a recomputation.
                return true;
            }

            // Clearing the cached ID makes the next call recompute even with identical inputs.
            if (this.Nodes <= 0 || this[Leaf] == null)
            {
                bereitsBerechnetKalkID = 0;
                return false;
            }
            KalkNode kalkestlknot = this[Leaf];
            TechnologiePosition letzteTechPos = kalkestlknot.TechPos;
            if (letzteTechPos == null
                || letzteTechPos.Technologie == null
                || sollmenge == null)
            {
                bereitsBerechnetKalkID = 0;
                return false;
            }
            Technologie letzteTechnologie = letzteTechPos.Technologie;

            if (kalkulation.Losgröße == null || sollmenge == null)
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
            }
            if (kalkulation.Losgröße.AktEinheit.Kategorie.ID != sollmenge.AktEinheit.Kategorie.ID)
            {
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die herzustellende Menge besitzt eine andere Einheit als die Losgröße der Technologie!"));
            }

            //Alle Kalkulationnodes zurücksetzen!
            for (int i = 0; i < this.Nodes; i++)
            {
                KalkNode node = this[i];
                if (node != null)
                    node.Arbeitsgänge = decimal.Zero;
            }

            kalkestlknot.SollMenge = sollmenge;
            //die Matrix von hinten duchrechnen!
            //alle Arbeitsgänge durchrechnen
            for (int r = this.Leaf; r >= 0; r--)
            {
                int kalkIndex = r;
                this.BerechneMengenRückwärts2(kalkulation, kalkIndex, sollmenge, decimal.Zero, bAusschussNachProduktionsmenge);
                KalkNode node = this[r];
                if (node != null)
                    node.kalkuliert = false;
            }
            bereitsBerechnetAusschuss = bAusschussNachProduktionsmenge;
            bereitsBerechnetKalkID = kalkulation.ID;
            bereitsBerechnetSollmenge = sollmenge;
            bereitsBerechnetMengen2 = true;

            return true;
        }//BerechneMengen2

        /// <summary>
        /// Quantity pass driven by whole runs of the final step. The runs are the target quantity
        /// divided by the last position's batch size and rounded up, and they are propagated
        /// backward with scrap. Return values, caching and exceptions follow BerechneMengen2, plus
        /// a false result when the last output is zero.
        /// </summary>
        public bool BerechneMengen(Kalkulation kalkulation,
            WertEinheit Sollmenge,
            bool bAusschussNachProduktionsmenge)
        {
            if (kalkulation.ID == bereitsBerechnetKalkID
                && Sollmenge == bereitsBerechnetSollmenge
                && bAusschussNachProduktionsmenge == bereitsBerechnetAusschuss
                && !bereitsBerechnetMengen2)
            {
                return true;
            }

            if (this.Nodes <= 0 || this[Leaf] == null)
            {
                bereitsBerechnetKalkID = 0;
                return false;
            }
            KalkNode kalkestlknot = this[Leaf];
            TechnologiePosition letzteTechPos = kalkestlknot.TechPos;
            if (letzteTechPos == null
                || letzteTechPos.Technologie == null
                || Sollmenge == null)
            {
                bereitsBerechnetKalkID = 0;
                return false;
            }
            Technologie letzteTechnologie = letzteTechPos.Technologie;

            if (kalkulation.Losgröße == null || Sollmenge == null)
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
            }
            if (kalkulation.Losgröße.AktEinheit.Kategorie != Sollmenge.AktEinheit.Kategorie)
            {
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die herzustellende Menge besitzt eine andere Einheit als die Losgröße der Technologie!"));
            }
            if (LetzteAusbringmenge0)
            {
                bereitsBerechnetKalkID = 0;
                return false;
            }

            WertEinheit bearbeitungsmenge = letzteTechPos.BearbeitungsMenge;
            decimal technologie_durchlaeufe = decimal.Zero;
            try
            {
                // For example, a target of 250 with a batch size of 100 gives Ceiling(2.5) = 3
                // runs. An ArithmeticException from the division is reported as a unit-category
                // mismatch between the two quantities.
                technologie_durchlaeufe = System.Math.Ceiling(WertEinheit.Dividieren(Sollmenge, bearbeitungsmenge, false, false));
            }
            catch (ArithmeticException)
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Technologie {0} - {1}: Die Einheiten der Ausbringmenge des letzten Arbeitsganges (Kategorie: {2}) und der Losgröße der Technologie (Kategorie: {3}) sind verschieden!\r\n",
                    letzteTechnologie.TechnologieNummer,
                    letzteTechnologie.Bezeichnung,
                    bearbeitungsmenge.AktEinheit.Kategorie.Bezeichnung,
                    Sollmenge.AktEinheit.Kategorie.Bezeichnung));
            }

            //Alle Kalkulationnodes zurücksetzen!
            for (int i = 0; i < this.Nodes; i++)
            {
                KalkNode node = this[i];
                if (node != null)
                    node.Arbeitsgänge = decimal.Zero;
            }

            kalkestlknot.SollMenge = Sollmenge;
            //die Matrix von hinten duchrechnen!
            //alle Arbeitsgänge durchrechnen
            for (int r = this.Leaf; r >= 0; r--)
            {
                this.BerechneMengenRückwärts(kalkulation, r, technologie_durchlaeufe, decimal.Zero, bAusschussNachProduktionsmenge);
                KalkNode node = this[r];
                if (node != null)
                    node.kalkuliert = false;
            }
            bereitsBerechnetAusschuss = bAusschussNachProduktionsmenge;
            bereitsBerechnetKalkID = kalkulation.ID;
            bereitsBerechnetSollmenge = Sollmenge;
            // Records that this method produced the cached state, so that BerechneMengen2 will not
            // accept it as its own.
            bereitsBerechnetMengen2 = false;

            return true;
        }//BerechneMengen

        /// <summary>
        /// Diese Methode sucht für den übergebenen TechPos innerhalb einer Kalkulation die "höchste"
        /// Kalkulations-Grundlage.
        /// Dabei darf es übrigens auch mehere TechPos in verschiedenen Baugruppen geben! Zur Sicherheit wird immer die zuerst gefundene
        /// Kalku-Grundlage returned!
        /// </summary>
        /// <param name="kalkAGGrundl"></param>
        /// <param name="techPos"></param>
        /// <returns></returns>
        protected KalkAGGrundlagen GetKalkAGGrundlagen(KalkAGGrundlagen kalkAGGrundl, TechnologiePosition techPos)
        {
            // Depth-first search that checks the basis itself first and then every sub-assembly's
            // steps, whatever their reference kind, and returns the first basis whose position ID
            // matches.
            KalkAGGrundlagen result = null;

            if (kalkAGGrundl.TechnologiePositionID == techPos.ID)
            {
                return kalkAGGrundl;
            }

            foreach (KalkBgGrundlagen oKalkBG in kalkAGGrundl.KalkBaugruppen)
			{
				foreach (KalkAGGrundlagen newKalkAGGrundl in oKalkBG.KalkArbeitsgänge)
				{
                    if ((result = GetKalkAGGrundlagen(newKalkAGGrundl, techPos)) != null)
					{
						return result;
					}
				}
			}

			return result;
        }//GetKalkAGGrundlagen

        /// <summary>
        /// Searches the top-level calculation bases in order and returns the first match from the
        /// recursive overload, or null.
        /// </summary>
        protected KalkAGGrundlagen GetKalkAGGrundlagen(Kalkulation kalkulation, TechnologiePosition techPos)
        {
            KalkAGGrundlagen result = null;

            foreach (KalkAGGrundlagen kalkAGGrundl in kalkulation.KalkulationsGrundlagen)
            {
                if ((result = this.GetKalkAGGrundlagen(kalkAGGrundl, techPos)) != null)
                   return result;
            }

            return null;
        }//GetKalkAGGrundlagen

        /// <summary>
        /// Computes a node's number of runs from the quantity it must deliver, then passes a
        /// quantity to each predecessor. Its own quantity is passed on inside the same
        /// sub-assembly, and a sub-assembly material quantity is passed on across a sub-assembly
        /// boundary. A node already marked as calculated, or one without a position or calculation
        /// basis, stops the recursion.
        /// </summary>
        protected void BerechneMengenRückwärts2(Kalkulation kalkulation, int node_index,
            WertEinheit Sollmenge,
            decimal ausschuss_quote, 
            bool bAusschussNachProduktionsmenge)
        {
			ausschuss_quote = WindowsControlLibrary.FMath.TruncateLastDigits(ausschuss_quote, 16);
            WertEinheit tatsaechlicherAusschuss = null;
            // The inherited scrap share can't be negative; it is clamped to zero before use.
            if (ausschuss_quote < decimal.Zero)
            {
                ausschuss_quote = decimal.Zero;
            }
            //Knoten in der Kalkulation holen
			KalkNode node = this[node_index];
			if (node == null || node.kalkuliert)
				return;

            //Technologieposition holen
			TechnologiePosition technos = node.TechPos;
			if (technos == null)
				return;
			//Kalkulationsgrundlagen holen
			KalkAGGrundlagen kalkulAGGrundl = GetKalkAGGrundlagen(kalkulation, technos);
            if (kalkulAGGrundl == null)
            {
                return;
            }
            decimal ausschussQuote = kalkulAGGrundl.AusschussQuote;
            WertEinheit Ausschuss = kalkulAGGrundl.Ausschuss;

            decimal techDurchlaeufe;
			// The scrap share is passed by ref, so any value this call leaves in it is what the
			// predecessors receive.
			techDurchlaeufe = MengenVerrechner.ArbeitsgangSollMehrMengeBerechnen(
                technos.Technologie.Losgröße,
                Sollmenge,
                technos.BearbeitungsMenge,
                technos.BenötigteMenge,
                technos.MengeFix,
                Ausschuss,
                ausschussQuote,
                true, //Ausschuss gleich unter die Menge rechnen
                technos.Technologie.AusschussNachProduktionsmenge,
                ref ausschuss_quote,
                ref tatsaechlicherAusschuss);
            // The result is scaled by the basis' variable quantity and then raised by its fixed
            // quantity; a negative result is stored as zero.
            techDurchlaeufe *= kalkulAGGrundl.MengeVar;
            techDurchlaeufe += kalkulAGGrundl.MengeFix;

            if (techDurchlaeufe < decimal.Zero)
				node.Arbeitsgänge = decimal.Zero;
            else node.Arbeitsgänge = techDurchlaeufe;
			node.kalkuliert = true;
			
			//Rekursiv weiter!
			int[] prevs = this.prevNodes(node_index);
			foreach (int prevNodeIndex in prevs)
			{
				KalkNode prevNode = this[prevNodeIndex];
                WertEinheit Menge = null;
				// Crossing into a different sub-assembly: the quantity is based either on the
				// target quantity or on this node's run count, depending on the sub-assembly's
				// material reference. With no material factor, BerechneMaterialMenge returns base
				// times MengeVar plus MengeFix, so a base of 10, MengeVar 2 and MengeFix 1 gives
				// 21.
				if (prevNode.OberBGPos!=null && node.OberBGPos != prevNode.OberBGPos)
				{
                    Menge = 
                        KalkulationMatrix.BerechneMaterialMenge(
                        ((prevNode.OberBGPos.MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße) ? Sollmenge.Wert : node.Arbeitsgänge),
                        prevNode.OberBGPos.GetMengeVar(),
                        prevNode.OberBGPos.MengeFix, null);
				}
                else
				{
					Menge = Sollmenge;
				}
				// A predecessor reached through several successors keeps the quantity from the
				// first visit, because the kalkuliert flag blocks later visits.
				this.BerechneMengenRückwärts2(kalkulation, 
					prevNodeIndex, 
                    Menge, 
                    ausschuss_quote,
                    bAusschussNachProduktionsmenge);
			}
		}//BerechneMengenRückwärts2

        /// <summary>
        /// Runs-driven backward pass. Runs times batch size give the good quantity this node must
        /// deliver. The inherited scrap share (a fraction) and the basis' own scrap (a percentage
        /// and a fixed amount) are added, and the result is rounded up to whole batches. A new
        /// scrap share is then derived for the predecessors.
        /// </summary>
        protected void BerechneMengenRückwärts(Kalkulation kalkulation, int node_index, 
            decimal technologie_durchläufe, 
			decimal ausschuss_quote, 
			bool bAusschussNachProduktionsmenge)
		{
			ausschuss_quote = WindowsControlLibrary.FMath.TruncateLastDigits(ausschuss_quote, 16);
			if (ausschuss_quote < decimal.Zero)
			{
				ausschuss_quote = decimal.Zero;
			}
			//Knoten in der Kalkulation holen
			KalkNode node = this[node_index];
			if (node == null || node.kalkuliert)
				return;

			//Technologieposition holen
			TechnologiePosition technos = node.TechPos;
			if (technos == null)
				return;
			//Kalkulationsgrundlagen holen
			KalkAGGrundlagen kalkulAGGrundl = GetKalkAGGrundlagen(kalkulation, technos);
			if (kalkulAGGrundl == null)
			{
				return;
			}

			WertEinheit Bearbeitungsmenge = technos.Arbeitsgang.Bearbeitungsmenge;
			
			decimal ausschussQuote = kalkulAGGrundl.AusschussQuote;
			WertEinheit Ausschuss = kalkulAGGrundl.Ausschuss;

			//Technologie-Durchläufe berechnen!
			WertEinheit Menge = technologie_durchläufe * Bearbeitungsmenge;
			WertEinheit mengeMitAusschuss;
			
			// At the final step the runs were already rounded up. If the good output after this
			// step's own scrap still reaches the target, the step's scrap is dropped. For example,
			// 3 runs of 100 give 300, and with 10 percent scrap that is 270, which is at least
			// 250, so no scrap is added.
			if (node_index == this.Leaf)
			{
                WertEinheit ausschussMenge = (1.0m - (ausschussQuote / 100.0m)) * Menge;
				if (Ausschuss != null 
					&& Ausschuss.AktEinheit.Kategorie.ID == ausschussMenge.AktEinheit.Kategorie.ID)
				{
					ausschussMenge -= Ausschuss;
				}
				if (ausschussMenge.AktEinheit.Kategorie.ID != node.SollMenge.AktEinheit.Kategorie.ID)
				{
					ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Einheit der Ausbringmenge ({0}) des letzten Arbeitsganges und der Losgröße ({1}) stimmen nicht überein!", ausschussMenge.AktEinheit.ToString(), node.SollMenge.AktEinheit.ToString()));
				}
				else
				{
					if (ausschussMenge >= node.SollMenge)
					{
						if (Ausschuss != null)
							Ausschuss = null;
						ausschussQuote = 0.0m;
					}
				}
			}

            // Grossing up for inherited scrap: 300 with a share of 0.2 becomes 375. A share of 1
            // or more yields zero instead of dividing by zero or a negative number.
            mengeMitAusschuss = ausschuss_quote < 1.0m ? Menge / (1.0m - ausschuss_quote) : new WertEinheit(0.0m, Menge.AktEinheit);
			if (Ausschuss != null
				&& Ausschuss.AktEinheit.Kategorie.ID == mengeMitAusschuss.AktEinheit.Kategorie.ID)
			{
				mengeMitAusschuss += Ausschuss;
			}
			// Scrap relative to the production quantity divides, so 375 at 10 percent becomes
			// 416.67; otherwise 10 percent of the quantity is added, giving 412.5.
			if (ausschussQuote > 0)
			{
				if (bAusschussNachProduktionsmenge)
				{
					mengeMitAusschuss /= 1.0m - (ausschussQuote / 100.0m);
				}
				else
				{
					mengeMitAusschuss += mengeMitAusschuss * ausschussQuote / 100.0m;
				}
			}

			decimal techDurchlaeufe;

			techDurchlaeufe = kalkulAGGrundl.MengeVar;
			// The runs are the batch count rounded up, scaled by MengeVar and raised by MengeFix;
			// the delivered quantity is also rounded up to whole batches.
			techDurchlaeufe *= System.Math.Ceiling(WertEinheit.Dividieren(mengeMitAusschuss, Bearbeitungsmenge, false, false));
 
			mengeMitAusschuss = Bearbeitungsmenge * System.Math.Ceiling(WertEinheit.Dividieren(mengeMitAusschuss, Bearbeitungsmenge, false, false));

            techDurchlaeufe += kalkulAGGrundl.MengeFix;

			// The larger of the stored and the new run count is kept; BerechneMengen resets the
			// stored value to zero beforehand.
			if (techDurchlaeufe > node.Arbeitsgänge) node.Arbeitsgänge = techDurchlaeufe;
			node.SollMenge = mengeMitAusschuss;
			if (node.Arbeitsgänge < decimal.Zero) node.Arbeitsgänge = decimal.Zero;
			// The share of this step's input that is extra: delivering 300 from an input of 400
			// gives 0.25, which is passed to the predecessors.
			ausschuss_quote = mengeMitAusschuss.Wert > 0
				? 1.0m - WertEinheit.Dividieren(Menge, mengeMitAusschuss, false, false)
				: 0.0m;
			node.kalkuliert = true;
			
			//Rekursiv weiter!
			int[] prevs = this.prevNodes(node_index);
			foreach (int prevNodeIndex in prevs)
			{
				KalkNode prevNode = this[prevNodeIndex];
				// At a sub-assembly boundary the predecessor's runs come from this node's input
				// quantity times the sub-assembly's MengeVar plus MengeFix, divided by its batch
				// size using raw values. For example, (400 × 2 + 10) / 50 rounds up to 17. The
				// scrap share restarts at zero.
				if (prevNode.OberBGPos!=null && node.OberBGPos != prevNode.OberBGPos)
				{
					technologie_durchläufe = Math.Ceiling(
						(node.SollMenge.Wert * prevNode.OberBGPos.MengeVar.Wert + prevNode.OberBGPos.MengeFix.Wert)
						/ prevNode.TechPos.BearbeitungsMenge.Wert);
					ausschuss_quote = 0.0m;
				}
				this.BerechneMengenRückwärts(kalkulation, prevNodeIndex, technologie_durchläufe, ausschuss_quote, bAusschussNachProduktionsmenge);
			}
		}//BerechneMengenRückwärts

        /// <summary>
        /// This function calculates the qty of material an operation needs to produce the given material qty.
        /// </summary>
        /// <param name="ausbringmenge">Total product quantity</param>
        /// <param name="mengeVar">technology VarMenge</param>
        /// <param name="mengeFix">technology FixMenge</param>
        /// <param name="MaterialFaktor">technology material qty per step</param>
        /// <returns></returns>
        public static WertEinheit BerechneMaterialMenge(decimal ausbringmenge, WertEinheit mengeVar, WertEinheit mengeFix, WertEinheit MaterialFaktor)
        {
            // The base requirement is the output times the variable quantity plus the fixed
            // quantity. Only a positive material factor together with a positive requirement
            // switches to stepwise rounding.
            WertEinheit MengeMaterialDazu = ausbringmenge * mengeVar + mengeFix;
            if (MaterialFaktor != null && MaterialFaktor.Wert > 0.0m && MengeMaterialDazu.Wert > 0.0m)
            {
                // The number of whole variable-quantity units that fit into one material step. For
                // example, a factor of 5 and a MengeVar of 2 give Floor(2.5) = 2.
                decimal iOffeneAusbringmengenProMaterialSchritt =
                    System.Math.Floor(WertEinheit.Dividieren(MaterialFaktor.Convert(mengeVar.AktEinheit), mengeVar, false, false));
                if (iOffeneAusbringmengenProMaterialSchritt == decimal.Zero)
                {
                    //Produktion wird quasi nicht koordiniert --> produziere so viel wie hinzu kommt!
                    return ausbringmenge * mengeVar * MaterialFaktor + mengeFix;
                }
                WertEinheit oeffnung = iOffeneAusbringmengenProMaterialSchritt * mengeVar;
                oeffnung.ConvertTo(MengeMaterialDazu.AktEinheit);

                //aktuelle Baugruppe mit genauem Material-Faktor hochrechnen!
                MengeMaterialDazu = System.Math.Ceiling(
                    WertEinheit.Dividieren(MengeMaterialDazu, oeffnung, false, false))

                    * MaterialFaktor;
            }
            return MengeMaterialDazu;
        }//BerechneMaterialMenge

        /// <summary>
        /// Cached inputs of the last successful quantity pass. A cached ID of 0 is used to force
        /// recomputation; bereitsBerechnetMengen2 records which of the two methods produced the
        /// cached state.
        /// </summary>
        private WertEinheit bereitsBerechnetSollmenge = null;
        private bool bereitsBerechnetAusschuss = false;
        private int bereitsBerechnetKalkID = 0;
        private bool bereitsBerechnetMengen2 = false;
        /// <summary>
        /// Nodes already counted during one net lead-time calculation; it is recreated on every
        /// public call.
        /// </summary>
        private HashSet<int> nettoBesucht = null;
		/// <summary>
		/// Reads the PPS unit ID of the base article that the given variant belongs to, using the
		/// current user's database connection. Returns -1 when no row is found. The reader is
		/// disposed when the using block ends.
		/// </summary>
		public static int GetPPSEinheitID(int VariantenID)
		{
			int maxEinheitID = -1;

			string sqlString = "SELECT ba.PPSEinheitID FROM Basisartikel ba INNER JOIN Varianten v ON v.BasisArtikelID=ba.BasisArtikelID WHERE v.VariantenID=" + VariantenID.ToString();
			using (IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sqlString))
			{
				if (reader.Read())
				{
					maxEinheitID = reader.GetInt32("PPSEinheitID");
				}
			}
			
			return maxEinheitID;
		}//GetPPSEinheitID

		/// <summary>
		/// Berechnet die Durchlaufzeit einer Kalkulation.
		/// </summary>
		/// <returns>Die Durchlaufzeit einer Kalkulation.</returns>
		public UInt32 BerechneDurchlaufzeit(bool nurFL)
		{
			if (this.Nodes <= 0) return 0;
			
			UInt32 durchlaufzeit = 0;
			int[] roots = this.Roots;
			for (int i = 0; i < this.Nodes; i++)
				if (this[i] != null) { this[i].StartZeit = 0; this[i].EndeZeit = 0; }
			foreach (int index in this.Roots)
			{
				UInt32 temp = BerechneDurchlaufzeit(index, 0, 0, nurFL);
				if (temp > durchlaufzeit) durchlaufzeit = temp;
			}

			return durchlaufzeit;
		}//BerechneDurchlaufzeit

		/// <summary>
		/// Bestimmt die Nettodurchlaufzeit der Technologie in Minuten!
		/// </summary>
		public UInt32 BerechneDurchlaufzeitNetto()
		{
			// Sums the net times of all start nodes. The shared visited set makes a node reachable
			// from several start nodes count only once, so the result is a total of processing
			// time rather than a longest path.
			if (this.Nodes <= 0) return 0;
			
			UInt32 durchlaufzeit = 0;
			int[] roots = this.Roots;
			nettoBesucht = new HashSet<int>();
			foreach(int index in this.Roots)
			{
				durchlaufzeit += BerechneDurchlaufzeitNetto(index);
			}

			return durchlaufzeit;
		}//BerechneDurchlaufzeitNetto

		private UInt32 BerechneDurchlaufzeitNetto(int node_index)
		{
			// A node already visited contributes zero, which also ends the recursion there.
			if (nettoBesucht != null && !nettoBesucht.Add(node_index)) return 0;
			decimal zeit = 0;
			
			KalkNode node = this[node_index];
			TechnologiePosition techPos = node.TechPos;

			// Only own production without a calculation lock contributes: the maximum piece time
			// times the run count, plus the setup time, both in the unit with ID 11.
			if (node.Typ == KalkNode.ProduktionsTyp.Eigenfertigung
				&& !node.TechPos.Kalkulationssperre)
			{
                WertEinheit TSMax = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax;
                WertEinheit TSRaw = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS;
				if (TSMax != null)
				{
					zeit += TSMax.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert * node.Arbeitsgänge;
				}
                if (TSRaw != null)
                {
                    zeit += TSRaw.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
                }
			}

			int[] nextnodes = this.nextNodes(node_index);
			uint zeit_temp_next = 0;
			
			// Net times of all successors are summed; each node is counted only once.
			for(int i = 0; i < nextnodes.Length; i++)
			{
				zeit_temp_next += this.BerechneDurchlaufzeitNetto(nextnodes[i]);
			}

			// The cast drops fractional time units before the successors' sum is added.
			uint temp = (uint)zeit + zeit_temp_next;

			return temp;
		}//BerechneDurchlaufzeitNetto

		/// <summary>
		/// Stellt sicher, daß der Arbeitsgang rückwärts durchgerechnet wird.
		/// </summary>
		/// <param name="node_index"></param>
		/// <returns></returns>
		protected UInt32 BerechneDurchlaufzeit(int node_index, UInt32 start, UInt32 prev_durchlaufzeit, bool nurFremdleistung)
		{
			KalkNode node = this[node_index];
			TechnologiePosition techPos = node.TechPos;
			decimal zeit = 0;
            decimal TPMasch = 0;
            decimal TPLohn = 0;
            decimal Wartezeit = 0;
            decimal Transportzeit = 0;
            decimal TS = 0;
            decimal TP = 0;

			// Own production: setup time plus runs times piece time, plus waiting and transport,
			// using the machine piece time when it is above zero and otherwise the labour time.
			// External production uses the delivery time. Any other case, including own production
			// when nurFremdleistung is set, has a duration of zero.
			if (node.Typ == KalkNode.ProduktionsTyp.Eigenfertigung
				&& !nurFremdleistung)
			{
                TPLohn = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null ? techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert : 0;
                TPMasch = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null ? techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert : 0;
                Wartezeit = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null ? techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert : 0;
                Transportzeit = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null ? techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert : 0;
                TS = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null ? techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert : 0;

                TP = TPMasch > decimal.Zero
                            ? TPMasch
                            : TPLohn;

                if (node.Arbeitsgänge != decimal.Zero)
                {
                    zeit = TS + (node.Arbeitsgänge * TP) + Wartezeit + Transportzeit;
                }
                else
                {
                    //als wäre der Arbeitsgang einmal durchgeführt worden ...
                    zeit = (TS + TP + Wartezeit + Transportzeit);
                }
			}
			else if (node.Typ == KalkNode.ProduktionsTyp.Fremdfertigung
				&& node.KalkAGGrundlagen.KalkFremdleistung != null
				&& node.KalkAGGrundlagen.KalkFremdleistung.Lieferzeit != null)
			{
				zeit = node.KalkAGGrundlagen.KalkFremdleistung.Lieferzeit.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
			}

			// A successor cannot finish before the remaining time of its predecessor plus one
			// piece. With 40 remaining, an own time of 30 and a piece time of 2, the duration
			// becomes 42.
			if (zeit <= prev_durchlaufzeit) zeit = prev_durchlaufzeit + TP;
		
			// When a node is reached through several paths, the latest start wins and its end time
			// is recomputed from that start.
			if (start >= node.StartZeit)
			{
				node.StartZeit = start;
				node.EndeZeit = start + (UInt32)zeit;
			}

            // A locked position adds no time of its own to the path.
            uint temp = (!node.TechPos.Kalkulationssperre) ? (UInt32)zeit : 0;
			UInt32 kind_start;
			uint kind_prev;
			UInt32 kind_temp;

			int[] nextnodes = this.nextNodes(node_index);
			for(int i = 0; i < nextnodes.Length; i++)
			{
				kind_prev = 0;

				// A locked node, or an own-production node while only external production is being
				// counted, passes its own start straight on; its successors start with it and
				// inherit no remaining time.
				if (node.TechPos.Kalkulationssperre
					|| (node.Typ == KalkNode.ProduktionsTyp.Eigenfertigung && nurFremdleistung)
					)
				{
					kind_temp = this.BerechneDurchlaufzeit(nextnodes[i], start, 0, nurFremdleistung);
				}
				else
				{
					KalkNode node_node_prev = this[nextnodes[i]];
					// Subtracting 1 from the edge value gives the completion percentage, so 101
					// gives 100 and 51 gives 50.
					decimal algo = this[node_index, nextnodes[i]] - GLEICHZEITIG;
					if (node.Typ == KalkNode.ProduktionsTyp.Fremdfertigung)
					{
						kind_prev = (uint)zeit;
					}
					else
					{
						if (!nurFremdleistung)
						{
							// For example, 10 runs at 50 percent give 5 runs; with a setup time of
							// 5 and a piece time of 3 the successor starts 20 later, while this
							// node's own time is 35. If the percentage covers less than one run,
							// the successor waits for one full run.
							decimal xMinimaleLiegezeitAbgelaufen = System.Math.Floor(node.Arbeitsgänge * algo / 100.0m);
							if (xMinimaleLiegezeitAbgelaufen > decimal.Zero)
							{
								kind_prev = (uint)TS + ((uint)xMinimaleLiegezeitAbgelaufen * (uint)TP + (uint)Wartezeit + (uint)Transportzeit);
							}
							else
							{
								kind_prev = (uint)TS + (uint)TP + (uint)Wartezeit + (uint)Transportzeit;
							}
						}
						else
						{
							kind_prev = 0;
						}
					}
					kind_start = start + kind_prev;
					// The successor receives this node's remaining time (35 - 20 = 15 in the
					// example), which it may not undercut.
					kind_temp = this.BerechneDurchlaufzeit(nextnodes[i], kind_start, (uint)System.Math.Max(zeit - kind_prev, 0), nurFremdleistung);
				}

				// The node's total is the maximum over successors of the offset plus the successor
				// chain, or its own time if that is larger.
				if (kind_temp + kind_prev > temp) temp = kind_temp + kind_prev;
			}
			return temp;
		}//BerechneDurchlaufzeit
		#endregion

    }//class KalkulationMatrix
}//namespace PPS.PPSUtils
