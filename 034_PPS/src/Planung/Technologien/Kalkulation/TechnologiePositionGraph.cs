/*
 * Estimates the lead time of a sequence of technology positions by treating them as a directed
 * graph. Positions are added in order as nodes of a list. Each new node is linked from the
 * previous node, or from the earlier nodes named in its conditions. Each link carries the
 * percentage of the predecessor's quantity that must be finished first: 100 for after, 0 for
 * simultaneous, or the given percentage. CalcDurationInSeconds walks recursively from the first
 * node, sets each node's Start and Ende offsets, and returns the longest path length. A node
 * reached by several links is recomputed on each visit and keeps the offsets of the last visit.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using System;
using System.Collections;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation
{
	public class TechnologiePositionGraph
	{
		/// <summary>
		/// Outgoing link: index of the target node in AdjazenzArray and the percentage of this
		/// node's quantity that must be done before the target starts.
		/// </summary>
		struct NextNode
		{
			public int index;
			public float bedwert;
			public NextNode(int index, float bedwert)
			{
				this.index = index;
				this.bedwert = bedwert;
			}
		}

		class Node
		{
			public readonly uint MengeAGSoll;
			public uint Start;
			public uint Ende;
			public readonly TechnologiePosition techPos;
			public ArrayList nextNodes;

			public Node(TechnologiePosition pos, uint MengeAGSoll)
			{
				this.MengeAGSoll = MengeAGSoll;
				this.Start = 0;
				this.Ende = 0;
				techPos = pos;
				nextNodes = new ArrayList();
			}
			public Node(uint start, uint ende, TechnologiePosition pos, uint MengeAGSoll)
			{
				this.MengeAGSoll = MengeAGSoll;
				Start = start;
				Ende = ende;
				techPos = pos;
				nextNodes = new ArrayList();
			}
			public int AddAdjazentNode(int index, float bedwert)
			{
				return nextNodes.Add(new NextNode(index, bedwert));
			}
		}

		private ArrayList AdjazenzArray;	

		public TechnologiePositionGraph()
		{
			AdjazenzArray = new ArrayList();
		}

		public void AddTechnologiePosition(decimal MengeAGSoll, TechnologiePosition pos)
		{
			if(pos == null)
				return;
			// The decimal quantity is truncated to uint; a negative quantity makes the cast throw
			// OverflowException.
			int nodeindex = AdjazenzArray.Add(new Node(pos, (uint) MengeAGSoll));

			//Verknüpfung der Knoten untereinander anlegen
			if(nodeindex > 0)
			{
				// A position without conditions gets a 100 % link from the node added just before
				// it.
				if(pos.BedingungCollection == null || pos.BedingungCollection.Count == 0)
				{
					//keine Vorwärtsabhängigkeiten: es muss nach der vorherigen Position abgearbeitet werden
					((Node)AdjazenzArray[AdjazenzArray.Count - 2]).AddAdjazentNode(nodeindex, 100);
				}
				else
				{
					foreach(BedingungPosition bedPos in pos.BedingungCollection)
					{
						int prevnodeindex = GetNode(AdjazenzArray, bedPos.PositionID);
						// Truth table: a missing node (-1) gives false == true and is skipped. An
						// earlier node gives true == true and is linked. The node itself, found
						// when a condition names its own ID, gives true == false and is skipped.
						if((prevnodeindex > -1) == (prevnodeindex < nodeindex))//kein vorheriger Knoten vorhanden ODER hinter dem aktuellen Knoten -> Bedingung wird nicht mehr überprüft
						{
							Node prevnode = (Node) AdjazenzArray[prevnodeindex];
							// Condition types other than the two handled below keep the full 100
							// %.
							float bedvalue = 100;
							if(bedPos.BedTyp == BedingungsTyp.Gleichzeitig)
							{
								bedvalue = 0;
							}
							else if(bedPos.BedTyp == BedingungsTyp.ProzentFertig)
							{
								bedvalue = (float)bedPos.BedWertProzent;
							}
							prevnode.AddAdjazentNode(nodeindex, bedvalue);
						}
					}
				}
			}
		}

		public uint CalcDurationInSeconds()
		{
			if(AdjazenzArray.Count > 0)
			{
				Node firstnode = (Node) AdjazenzArray[0];
				return CalcDurationInSeconds(firstnode, 0, 0);
			}
			else
				return 0;
		}
		
		private uint CalcDurationInSeconds(Node node, uint start_in_seconds, uint prev_duration_in_seconds)
		{
			if(node == null)
				return 0;

			uint duration;
			//Knotenlänge berechnen
			if(node.techPos.CanFremdleistung)
			{
				duration = CalcForeignDuration(node.techPos);
			}
			else
			{
				duration = CalcDuration(node.MengeAGSoll, node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt);
			}
			// A successor may not finish before its predecessor. For example, with 600 s of
			// predecessor time left and an own duration of 400 s, the duration becomes 600 s plus
			// the time for one piece without setup.
			if(duration <= prev_duration_in_seconds)
			{
				Zeitobjekt zo = node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt;
				duration = prev_duration_in_seconds + (zo == null ? 0 : CalcDuration(1, null, zo.TPMasch, zo.TPLohn, zo.Wartezeit, zo.Transportzeit));
			}
			node.Start = start_in_seconds;
			node.Ende = start_in_seconds + duration;
			
			uint longestDurationInFolge = duration;

			foreach(NextNode nextnode in node.nextNodes)
			{
				//Teillosgröße auf die sich die Bedingung bezieht ermitteln
				uint NextDurationWithoutPreDuration = 0;
				// A value of 0 leaves the offset at 0, so the successor starts together with this
				// node and gets no inherited remaining time.
				if(nextnode.bedwert != 0)//0 bedeutet gleichzeitig ist bereits berechnet
				{
					// Example: quantity 50 with a condition of 40 % gives 20 pieces; their time,
					// including setup, is the start offset. If the share rounds down to 0, the
					// full duration is used.
					uint teilMenge = (uint)Math.Floor(node.MengeAGSoll * nextnode.bedwert / 100);
					if(teilMenge > 0)
					{
						NextDurationWithoutPreDuration = CalcDuration(teilMenge, node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt);
					}
					else
					{
						NextDurationWithoutPreDuration = duration;
					}
				}
				if(NextDurationWithoutPreDuration > duration)
					NextDurationWithoutPreDuration = duration;
				uint nextStart = start_in_seconds + NextDurationWithoutPreDuration;
				
				// The remaining time of this node after the offset is passed on, so the successor
				// cannot end before this node does.
				uint DurationInFolge = CalcDurationInSeconds((Node) AdjazenzArray[nextnode.index], nextStart, nextnode.bedwert == 0 ? 0 : duration - NextDurationWithoutPreDuration);
				// Path lengths are measured from this node's start, so the offset is added to the
				// successor's result.
				if(DurationInFolge + NextDurationWithoutPreDuration > longestDurationInFolge)
				{
					longestDurationInFolge = DurationInFolge + NextDurationWithoutPreDuration;
				}
			}
			return longestDurationInFolge;
		}

		private static uint CalcDuration(uint Menge, WertEinheit TA, WertEinheit TSMasch, WertEinheit TSLohn, WertEinheit Wartezeit, WertEinheit Transportzeit)
		{
			// Per-piece time is the machine time if present, otherwise the labour time, plus
			// waiting and transport time. This is multiplied by the quantity and the setup time TA
			// is added. The result is converted to the unit of this zero start value and truncated
			// to whole units.
			WertEinheit TS = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(11));
			if(TSMasch != null)
				TS += TSMasch;
			else if(TSLohn != null)
				TS += TSLohn;
			if(Wartezeit != null)
				TS += Wartezeit;
			if(Transportzeit != null)
				TS += Transportzeit;
			//Zeit pro Stück
			WertEinheit result = Menge * TS;
			//Rüstzeit hinzufügen
			if(TA != null)
				result += TA;
			//Rückumrechnen auf Einheit Sekunden
			result.ConvertTo(EinheitenTabelle.GetEinheitByID(11));
			return (uint)result.Wert; 
		}

		private static uint CalcDuration(uint Menge, Zeitobjekt zo)
		{
			if(zo == null)
				return 0;
			// The time object's TS value is passed in the setup position TA.
			return CalcDuration(Menge, zo.TS, zo.TPMasch, zo.TPLohn, zo.Wartezeit, zo.Transportzeit);
		}

		private static uint CalcForeignDuration(TechnologiePosition pos)
		{
			return 0;
		}

		private static int GetNode(ArrayList AdjazenzArray, int TechnologiePositionID)
		{
			// Linear search returning the index of the first node with this position ID, or -1.
			for(int i = 0; i < AdjazenzArray.Count; i++)
			{
				if(((Node)AdjazenzArray[i]).techPos.ID == TechnologiePositionID)
				{
					return i;
				}
			}
			return -1;
		}
		
	}
}
