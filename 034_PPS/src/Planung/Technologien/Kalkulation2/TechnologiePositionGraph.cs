using PPS.Planung.Technologien.PositionenUndCollections;
using System;
using System.Collections;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation2 {
	/// <summary>
	/// Work steps form a graph in insertion order; node 0 is the root, and successors are held as
	/// indices into AdjazenzArray, so nodes must never be removed or reordered.
	/// </summary>
	public class TechnologiePositionGraph {
		private struct NextNode {
			public int index;
			/// <summary>
			/// Percentage of the predecessor's quantity that must be finished before the successor
			/// may start; 0 means start together, 100 means start after the full quantity.
			/// </summary>
			public float bedwert;
			public NextNode(int index, float bedwert) { this.index=index; this.bedwert=bedwert; }
		}

		private class Node  {
			public readonly uint MengeAGSoll;
			public uint Start;
			public uint Ende;
			public readonly TechnologiePosition techPos;
			public ArrayList nextNodes;

			public Node(TechnologiePosition pos, uint MengeAGSoll) {
				this.MengeAGSoll = MengeAGSoll;
				Start=0;
				Ende=0;
				techPos=pos;
				nextNodes = new ArrayList();
			}
			public Node(uint start, uint ende, TechnologiePosition pos, uint MengeAGSoll) {
				this.MengeAGSoll = MengeAGSoll;
				Start=start;
				Ende=ende;
				techPos=pos;
				nextNodes = new ArrayList();
			}
			public int AddAdjazentNode(int index, float bedwert) {
				return nextNodes.Add(new NextNode(index, bedwert));
			}
		}

		private ArrayList AdjazenzArray;

		public TechnologiePositionGraph() {
			AdjazenzArray = new ArrayList();
		}

		public void AddTechnologiePosition(decimal MengeAGSoll, TechnologiePosition pos) {
			if(pos==null) return;
			// The decimal quantity is cast to uint, so any fraction is dropped; the returned index
			// becomes the node's ID for edges.
			int newID=AdjazenzArray.Add(new Node(pos, (uint)MengeAGSoll));
			// Prüfen, in welchem Verhältnis die anderen Knoten zum neuen Knoten stehen
			if(newID>0) {
				if(pos.BedingungCollection==null || pos.BedingungCollection.Count==0) {
					// Es liegt noch keine Bedingung vor, sodass die vorherige AG als Vorgänger in die Adjazenzliste eingetragen wird
					Node vorherigerKnoten=(Node)AdjazenzArray[AdjazenzArray.Count-2];
					vorherigerKnoten.AddAdjazentNode(newID, 100);
				} else {
					foreach(BedingungPosition bedpos in pos.BedingungCollection) {
						int IDinAdjArray=GetNode(AdjazenzArray, bedpos.PositionID);
						// Only edges to earlier nodes are created, so the graph stays acyclic and
						// the recursion in CalcDurationInSeconds terminates; unknown position IDs
						// are ignored.
						if(IDinAdjArray>-1 && IDinAdjArray<newID) {
							Node vorgaenger=(Node)AdjazenzArray[IDinAdjArray];
							float bedwert=100;
							if(bedpos.BedTyp==BedingungsTyp.Gleichzeitig) bedwert=0;
							else if(bedpos.BedTyp==BedingungsTyp.ProzentFertig) bedwert=(float)bedpos.BedWertProzent;
							vorgaenger.AddAdjazentNode(newID, bedwert);
						}
					}
				}
			}
		}

		/// <summary>
		/// Total lead time from the start of the first step to the end of the latest finishing
		/// step; an empty graph yields 0.
		/// </summary>
		public uint CalcDurationInSeconds() {
			if(AdjazenzArray.Count>0) {
				Node firstNode=(Node)AdjazenzArray[0];
				return CalcDurationInSeconds(firstNode, 0, 0);
			}
			return 0;
		}

		private uint CalcDurationInSeconds(Node node, uint start_in_seconds, uint prev_duration_in_seconds) {
			if(node==null) return 0;
			uint dur_in_seconds;
			if(node.techPos.CanFremdleistung) dur_in_seconds=CalcForeignDuration(node.techPos);
			else dur_in_seconds=CalcDuration(node.MengeAGSoll, node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt);
			// A step that is not slower than its overlapping predecessor cannot finish before it;
			// it ends one unit's time after the predecessor's remaining duration.
			if(dur_in_seconds<=prev_duration_in_seconds) {
				// Wenn die vorherige Operation länger dauert, endet diese AG erst nach der vorherigen plus der Dauer für eine Einheit
				Zeitobjekt t=node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt;
				dur_in_seconds=prev_duration_in_seconds+(t!=null ? CalcDuration(1, null, t.TSMasch, t.TSLohn, t.Wartezeit, t.Transportzeit) : 0);
			}
			node.Start=start_in_seconds;
			node.Ende=start_in_seconds+dur_in_seconds;
			uint rest = dur_in_seconds;
			foreach(NextNode next in node.nextNodes) {
				uint new_start_in_seconds=0;
				if(next.bedwert!=0) {
					// Example: MengeAGSoll 40 at 25 % gives 10 units; the successor starts after
					// the time for 10 units. If the floor is 0, it waits for the whole step.
					uint abSollMenge=(uint)Math.Floor((float)node.MengeAGSoll*next.bedwert/100);
					if(abSollMenge>0) new_start_in_seconds=CalcDuration(abSollMenge, node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt);
					else new_start_in_seconds=dur_in_seconds;
				}
				uint new_start_in_seconds_from_begin=start_in_seconds+new_start_in_seconds;
				// A node reached by several paths is recomputed per path, and Start/Ende keep the
				// values of the last visit.
				uint next_node=CalcDurationInSeconds((Node)AdjazenzArray[next.index], new_start_in_seconds_from_begin, next.bedwert!=0 && dur_in_seconds>new_start_in_seconds ? dur_in_seconds-new_start_in_seconds : 0);
				// Keeps the latest end relative to this node's start, so the result is the
				// critical path length.
				if(next_node+new_start_in_seconds>rest) rest=next_node+new_start_in_seconds;
			}
			return rest;
		}

		/* Berechnet die Dauer in Sekunden für die Eigenleistung */
		private static uint CalcDuration(uint Menge, WertEinheit TA, WertEinheit TSMasch, WertEinheit TSLohn, WertEinheit Wartezeit, WertEinheit Transportzeit) {
			// Unit ID 11 is taken as seconds, matching the final conversion below.
			WertEinheit dauer=new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(11));
			// Machine time takes precedence; labour time counts only when there is no machine
			// time.
			if(TSMasch!=null) dauer+=TSMasch;
			else if(TSLohn!=null) dauer+=TSLohn;
			if(Wartezeit!=null) dauer+=Wartezeit;
			if(Transportzeit!=null) dauer+=Transportzeit;
			// Mit Menge multiplizieren
			WertEinheit dauerMenge=Menge*dauer;
			// Setup time TA is added once, not per unit.
			if(TA!=null) dauerMenge+=TA;
			// Konvertieren in die einheit Sekunden
			dauerMenge.ConvertTo(EinheitenTabelle.GetEinheitByID(11));
			// The cast truncates fractional seconds.
			return (uint)dauerMenge.Wert;
		}

		/* Berechnet die Dauer in Sekunden für die Eigenleistung */
		private static uint CalcDuration(uint Menge, Zeitobjekt zo) {
			if(zo==null) return 0;
			return CalcDuration(Menge, zo.TA, zo.TSMasch, zo.TSLohn, zo.Wartezeit, zo.Transportzeit);
		}

		/* Berechnet die Dauer in Sekunden für die Fremdleistung */
		private static uint CalcForeignDuration(TechnologiePosition pos) {
			return 0;
		}

		/* Sucht im AdjazenzArray nach einem Knoten mit der richtigen TechnologiePositionID und gibt dessen
		 * Index im zurück. Wird kein Knoten gefunden, dann gibt die Funktion -1 zurück. */
		private static int GetNode(ArrayList AdjazenzArray, int TechnologiePositionID) {
			for(int i=0; i<AdjazenzArray.Count; i++) {
				Node NuN=(Node)AdjazenzArray[i];
				if(NuN.techPos.ID==TechnologiePositionID) return i;
			}
			return -1;
		}//GetNode
	}//TechnologiePositionGraph
}
