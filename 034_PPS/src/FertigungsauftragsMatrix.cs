/*
 * Builds a dependency graph over production-order positions and runs quantity and throughput-time
 * calculations on it. The graph is a square matrix of short edge weights, and its row and column
 * order comes from sorting the positions. Nodes come either from an order's direct subpositions or
 * from a technology tree that Technologie2MatrixFAPlist flattens and MatrixFAPlist2Matrix turns
 * into a matrix. Edges are written symmetrically, so direction comes only from index order:
 * predecessors have lower indices, successors higher ones, and the last index is the final
 * operation. The backward passes start at that leaf and the forward passes and
 * BerechneDurchlaufzeit start at the roots, each filling target quantities, operation counts,
 * times and material quantities on the positions, optionally saving them.
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using System.Collections;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;
using PPS.Enumerations;
using PPS.PPSUtils;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS
{
	/// <summary>
	/// Edge weights: 1 (GLEICHZEITIG) links positions that run at the same time, and values above 1
	/// are completion percentages plus one, with 101 used for plain chaining. The traversal methods
	/// only follow weights above 1, so 0 and 1 never create predecessor or successor links.
	/// </summary>
	public class FertigungsauftragsMatrix :AdjazenzMatrix<IFertigungsauftragPositionLight, short>
	{
		#region MatrixFAP
		/// <summary>
		/// Subklasse für Positionen in der FertigungsauftragsMatrix
		/// </summary>
		internal class MatrixFAP :  IFertigungsauftragPositionLight
		{
			private string bezeichnung;
			/// <summary>
			/// Bezeichnung
			/// </summary>
			public string Bezeichnung {
				get {
					return bezeichnung;
				}
				set {
					bezeichnung = value;
				}
			}
			private ArrayList unterPositionen = new ArrayList();
			/// <summary>
			/// UnterPositionen
			/// </summary>
			public ArrayList UnterPositionen {
				get {
					return unterPositionen;
				}
				set {
					unterPositionen = value;
				}
			}
			private WertEinheit istMenge;
			/// <summary>
			/// IstMenge
			/// </summary>
			public WertEinheit IstMenge {
				get {
					return istMenge;
				}
				set {
					istMenge = value;
				}
			}
			private WertEinheit sollMenge;
			/// <summary>
			/// Sollmenge
			/// </summary>
			public WertEinheit SollMenge {
				get {
					return sollMenge;
				}
				set {
					sollMenge = value;
				}
			}
			private WertEinheit ausschuss;
			/// <summary>
			/// Ausschuss
			/// </summary>
			public WertEinheit Ausschuss {
				get {
					return ausschuss;
				}
				set {
					ausschuss = value;
				}
			}
			private WertEinheit nacharbeit;
			/// <summary>
			/// Nacharbeit
			/// </summary>
			public WertEinheit Nacharbeit {
				get {
					return nacharbeit;
				}
				set {
					nacharbeit = value;
				}
			}
			private WertEinheit mehrarbeit;
			/// <summary>
			/// Mehrarbeit
			/// </summary>
			public WertEinheit Mehrarbeit {
				get {
					return mehrarbeit;
				}
				set {
					mehrarbeit = value;
				}
			}
			private WertEinheit istZeit;
			/// <summary>
			/// IstZeit
			/// </summary>
			public WertEinheit IstZeit {
				get {
					return istZeit;
				}
				set {
					istZeit = value;
				}
			}
			private WertEinheit sollZeit;
			/// <summary>
			/// SollZeit
			/// </summary>
			public WertEinheit SollZeit {
				get {
					return sollZeit;
				}
				set {
					sollZeit = value;
				}
			}
			private WertEinheit istZeitMaschine;
			/// <summary>
			/// IstZeitMaschine
			/// </summary>
			public WertEinheit IstZeitMaschine {
				get {
					return istZeitMaschine;
				}
				set {
					istZeitMaschine = value;
				}
			}
			private WertEinheit sollZeitMaschine;
			/// <summary>
			/// SollZeitMaschine
			/// </summary>
			public WertEinheit SollZeitMaschine {
				get {
					return sollZeitMaschine;
				}
				set {
					sollZeitMaschine = value;
				}
			}
			private WertEinheit rüstzeitIst;
			/// <summary>
			/// RüstzeitIst
			/// </summary>
			public WertEinheit RüstzeitIst {
				get {
					return rüstzeitIst;
				}
				set {
					rüstzeitIst = value;
				}
			}
			private WertEinheit rüstzeitSoll;
			/// <summary>
			/// RüstzeitSoll
			/// </summary>
			public WertEinheit RüstzeitSoll {
				get {
					return rüstzeitSoll;
				}
				set {
					rüstzeitSoll = value;
				}
			}
			private WertEinheit mengeFF;
			/// <summary>
			/// Menge durch Fremdfertigung
			/// </summary>
			public WertEinheit MengeFF {
				get {
					return mengeFF;
				}
				set {
					mengeFF = value;
				}
			}
			private TechnologiePosition techPosition;
			/// <summary>
			/// Technologieposition
			/// </summary>
			public TechnologiePosition TechPosition {
				get {
					return techPosition;
				}
				set {
					techPosition = value;
				}
			}
			private PositionsTyp typ;
			// die Interface-Sicht als FAPositionsTyp: gleichnamige Werte, deren IDs von PositionsTyp abweichen
			private static readonly object[,] typPaare = { { PositionsTyp.Arbeitsgang, WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang }, { PositionsTyp.Technologie, WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie }, { PositionsTyp.Maschine, WindowsControlLibrary.Interfaces.FAPositionsTyp.Maschine }, { PositionsTyp.Mitarbeiter, WindowsControlLibrary.Interfaces.FAPositionsTyp.Mitarbeiter }, { PositionsTyp.Werkzeuge, WindowsControlLibrary.Interfaces.FAPositionsTyp.Werkzeuge }, { PositionsTyp.Material, WindowsControlLibrary.Interfaces.FAPositionsTyp.Material }, { PositionsTyp.MaschPool, WindowsControlLibrary.Interfaces.FAPositionsTyp.MaschPool }, { PositionsTyp.LohnPool, WindowsControlLibrary.Interfaces.FAPositionsTyp.LohnPool }, { PositionsTyp.Arbeitskraftgruppe, WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitskraftgruppe }, { PositionsTyp.Fremdleistung, WindowsControlLibrary.Interfaces.FAPositionsTyp.Fremdleistung }, { PositionsTyp.Textzeile, WindowsControlLibrary.Interfaces.FAPositionsTyp.Textzeile }, { PositionsTyp.Meilenstein, WindowsControlLibrary.Interfaces.FAPositionsTyp.Meilenstein } };
			/// <summary>
			/// Translates between the stored PositionsTyp and the interface type by a linear scan
			/// over typPaare. The getter yields null when typ has no pair. The setter clears typ
			/// first, so a value without a pair leaves it null.
			/// </summary>
			WindowsControlLibrary.Interfaces.FAPositionsTyp IFertigungsauftragPositionLight.Typ {
				get { for (int i = 0; i < typPaare.GetLength(0); i++) if (typPaare[i, 0] == typ) return (WindowsControlLibrary.Interfaces.FAPositionsTyp)typPaare[i, 1]; return null; }
				set { typ = null; for (int i = 0; i < typPaare.GetLength(0); i++) if (typPaare[i, 1] == value) typ = (PositionsTyp)typPaare[i, 0]; }
			}
			/// <summary>
			/// PositionsTyp
			/// </summary>
			public PositionsTyp Typ {
				get {
					return typ;
				}
				set {
					typ = value;
				}
			}
			private string positionsNummer;
			/// <summary>
			/// Positionsnummer
			/// </summary>
			public string PositionsNummer {
				get {
					return positionsNummer;
				}
				set {
					positionsNummer = value;
				}
			}

			/// <summary>
			/// Technologieposition ID
			/// </summary>
			public int TechPosID {
				// Read straight from the technology position, so TechPosition must be set before
				// this is read. GetFertigungsauftragPositionIndex matches condition targets
				// against this value.
				get {
					return techPosition.ID;
				}
				set {
				}
			}
			/// <summary>
			/// Holds a different kind of ID depending on the constructor: the technology position's
			/// KomponentID for an operation, the resource row ID for a resource, the article ID for
			/// material, or the TechnologieID for an assembly. The material passes match
			/// subpositions against it.
			/// </summary>
			private int komponentenID;
			/// <summary>
			/// Komponentenbezug
			/// </summary>
			public int KomponentenID {
				get {
					return komponentenID;
				}
				set {
					komponentenID = value;
				}
			}
			/// <summary>
			/// Compared with MaterialPosition.MatZuOrdnungID when a material's variant ID is 1, so
			/// that only the matching material assignment feeds this subposition. None of the
			/// constructors here assign it, so it starts at 0.
			/// </summary>
			private int techPosMatZuordnungID;
			/// <summary>
			/// TechnologiepositionsMaterialZuordnungsID
			/// </summary>
			public int TechPosMatZuordnungID {
				get {
					return techPosMatZuordnungID;
				}
				set {
					techPosMatZuordnungID = value;
				}
			}

			/// <summary>
			/// Assigned by SetPositionsNummern in depth-first order starting at 1. The calculation
			/// passes use it as the key in their visited and result hashtables.
			/// </summary>
			private int id;
			public int ID {
				get {
					return id;
				}
				set {
					id = value;
				}
			}

			/// <summary>
			/// Konstruktor
			/// </summary>
			/// <param name="tp">Technologieposition für den Arbeitsgang</param>
			public MatrixFAP(TechnologiePosition tp) {
				typ = PositionsTyp.Arbeitsgang;
				this.techPosition = tp;
				this.bezeichnung = tp.Arbeitsgang.Bezeichnung;
				this.komponentenID = tp.KomponentID;
				FillWithEmptyData(tp.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
			}

			/// <summary>
			/// Konstruktor
			/// </summary>
			/// <param name="elr">Eigenleistungressource</param>
			/// <param name="tp">Technologieposition für den Arbeitsgang</param>
			public MatrixFAP(EigenleistungRessourcen elr, TechnologiePosition tp) {
				typ = RessourcenStrukturTyp2PositionsTyp(elr.Ressource.StrukturTyp);
				this.techPosition = tp;
				this.bezeichnung = elr.Ressource.Bezeichnung;
				this.komponentenID = ((IDatabaseRow)elr.Ressource).ID;
				FillWithEmptyData(tp.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
			}

			/// <summary>
			/// Konstruktor
			/// </summary>
			/// <param name="mbase">Materialzuordnung</param>
			/// <param name="tp">Technologieposition für den Arbeitsgang</param>
			public MatrixFAP(MatZuordnungBase mbase, TechnologiePosition tp) {
				this.techPosition = tp;
				if (mbase is MaterialPosition) {
					MaterialPosition mp = mbase as MaterialPosition;
					this.typ = PositionsTyp.Material;
					this.komponentenID = mp.Artikel.ID;
					this.bezeichnung = mp.PrintBezeichnung;
				} else {
					BaugruppenPosition bp = mbase as BaugruppenPosition;
					this.typ = PositionsTyp.Technologie;
					this.komponentenID = bp.TechnologieID;
					this.bezeichnung = mbase.Bezeichnung;
				}
				FillWithEmptyData(mbase.MengeFix != null ? mbase.MengeFix.AktEinheit : EinheitenTabelle.GetEinheitByID(32));
			}

			/// <summary>
			/// Quantities start at zero in the given unit and times at zero in the unit with table
			/// ID 12. The five quantity properties share one WertEinheit instance and the six time
			/// properties another. Changing Wert in place on one of them therefore changes its
			/// whole group until that property is reassigned.
			/// </summary>
			private void FillWithEmptyData(Einheit einheit) {
				WertEinheit weNoValue = new WertEinheit(0.0m, einheit);
				WertEinheit weZero = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(12));
				this.IstMenge = weNoValue;
				this.SollMenge = weNoValue;
				this.Nacharbeit = weNoValue;
				this.Mehrarbeit = weNoValue;
				this.Ausschuss = weNoValue;
				this.IstZeit = weZero;
				this.SollZeit = weZero;
				this.IstZeitMaschine = weZero;
				this.SollZeitMaschine = weZero;
				this.RüstzeitIst = weZero;
				this.RüstzeitSoll = weZero;
			}

			/// <summary>
			/// Konvertiert den Ressourcenstrukturtyp in den Positionstyp
			/// </summary>
			/// <param name="strukturTyp">Ressourcenstrukturtyp</param>
			/// <returns>Positionstyp</returns>
			public static PositionsTyp RessourcenStrukturTyp2PositionsTyp(WindowsControlLibrary.Strukturen.StrukturTyp strukturTyp) {
				if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.StrukturTypRessourceMaschine) {
					return PPS.Planung.Technologien.PositionsTyp.Maschine;
				}
				if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.StrukturTypRessourceMitarbeiter) {
					return PPS.Planung.Technologien.PositionsTyp.Mitarbeiter;
				}
				if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.StrukturTypRessourceLohn) {
					return PPS.Planung.Technologien.PositionsTyp.LohnPool;
				}
				if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.StrukturTypRessourceMasch) {
					return PPS.Planung.Technologien.PositionsTyp.MaschPool;
				}
				if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.StrukturTypRessourceWerkzeug) {
					return PPS.Planung.Technologien.PositionsTyp.Werkzeuge;
				}
				if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.StrukturTypRessourceArbeitskraftgruppe) {
					return PPS.Planung.Technologien.PositionsTyp.Arbeitskraftgruppe;
				}
				throw new ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp!"));
			}
		}
		#endregion
		/// <summary>
		/// Besides marking simultaneous positions, this value is the threshold: prevNodes and
		/// nextNodes only follow weights greater than it.
		/// </summary>
		private const short GLEICHZEITIG = 1;
		private const short OFFSET = GLEICHZEITIG;
		// wie in KalkulationMatrix: 101 = Vorgänger zu 100 % fertig (Kette ohne Bedingungen)
		private const short TWICE_RAMIFIED = 101;

		/// <summary>
		/// Only the public constructor sets this. Matrices from MatrixFAPlist2Matrix leave it null,
		/// so Backward, Forward and the saving quantity passes, which read it, need a matrix built
		/// from an order.
		/// </summary>
		private readonly Fertigungsauftrag auftrag;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="auftrag">Ein Fertigungsauftrag</param>
		public FertigungsauftragsMatrix(Fertigungsauftrag auftrag)
			: base(auftrag.HauptPosition.UnterPositionen.Count)
		{
			// Only the main position's direct subpositions become nodes. Their own subpositions
			// stay attached and are reached through UnterPositionen by the material calculations.
			this.auftrag = auftrag;
			CreateMatrixFromFertigungsauftrag(auftrag.HauptPosition.UnterPositionen);
		}

		/// <summary>
		/// Used by MatrixFAPlist2Matrix. The matrix size is the number of top-level entries in the
		/// list.
		/// </summary>
		private FertigungsauftragsMatrix(ArrayList positionen)
			: base(positionen.Count) {
			this.CreateMatrixFromFertigungsauftrag(positionen);
		}

		/// <summary>
		/// Macht aus der StücklistenPositionsListe eine Positionsliste für Fertigungsaufträge, auf deren Basis eine Matrix gebildet werden kann.
		/// </summary>
		/// <param name="t">Eine Technologie</param>
		/// <returns>Fertigungsauftrag-Positionsliste</returns>
		public static ArrayList Technologie2MatrixFAPlist(Technologie t, Hashtable ht_StatusTechPos, Hashtable ht_StatusMaterialZuordnung) {
			// Positions are added in the technology's collection order, and AddTechPosition
			// decides which ones to keep. Nested subpositions are added as it goes, so numbering
			// can only run once the whole tree is built.
			ArrayList fap_array = new ArrayList();
			foreach (TechnologiePosition tp in t.Positioncollection) {
				AddTechPosition(tp, fap_array, ht_StatusTechPos, ht_StatusMaterialZuordnung);
			}
			int startID = 0;
			// Numbering example: top-level A with children A1 and A2, followed by B, gives A =
			// "10"/ID 1, A1 = "10-10"/ID 2, A2 = "10-20"/ID 3, B = "20"/ID 4. startID is passed by
			// ref so that IDs stay unique across all levels.
			SetPositionsNummern(fap_array, "", ref startID);
			return fap_array;
		}
		/// <summary>
		/// The list is sorted in place while the matrix is built, so the caller's ArrayList order
		/// changes. Only its top-level entries become nodes.
		/// </summary>
		public static FertigungsauftragsMatrix MatrixFAPlist2Matrix(ArrayList positionen) {
			return new FertigungsauftragsMatrix(positionen);
		}

		/// <summary>
		/// A position is skipped if its ID is missing from ht_StatusTechPos or its status is not
		/// included. If it can be made in-house and IsTechPosEigenOrFremd holds for its status, it
		/// gets resource subpositions and its included materials. If instead it can be bought
		/// externally and that check fails, it is added without subpositions. In every other case
		/// it is dropped.
		/// </summary>
		private static void AddTechPosition(TechnologiePosition techPos, ArrayList positionen, Hashtable ht_StatusTechPos, Hashtable ht_StatusMaterialZuordnung) {
			if (ht_StatusTechPos.ContainsKey(techPos.ID) && KalkulationStatus.Einbeziehen((KalkulationStatus)ht_StatusTechPos[techPos.ID])) {
				if (techPos.CanEigenleistung && KalkulationStatus.IsTechPosEigenOrFremd((KalkulationStatus)ht_StatusTechPos[techPos.ID])) {
					MatrixFAP tmp = new MatrixFAP(techPos);
					positionen.Add(tmp);
					foreach (EigenleistungRessourcen er in techPos.Arbeitsgang.Eigenleistung.Ressourcen) {
						tmp.UnterPositionen.Add(new MatrixFAP(er, techPos));
					}
					// Each material needs its own included status in ht_StatusMaterialZuordnung,
					// keyed by MatZuOrdnungID. A missing key excludes the material.
					foreach (MaterialPosition mz in techPos.MaterialCollection) {
						if (ht_StatusMaterialZuordnung.ContainsKey(mz.MatZuOrdnungID) && KalkulationStatus.Einbeziehen((KalkulationStatus)ht_StatusMaterialZuordnung[mz.MatZuOrdnungID])) {
							AddMaterialPosition(techPos, mz, tmp.UnterPositionen, ht_StatusTechPos, ht_StatusMaterialZuordnung);
						}
					}
				} else if (techPos.CanFremdleistung && !KalkulationStatus.IsTechPosEigenOrFremd((KalkulationStatus)ht_StatusTechPos[techPos.ID])) {
					MatrixFAP tmp = new MatrixFAP(techPos);
					positionen.Add(tmp);
				}
			}
		}

		/// <summary>
		/// Adds the material or assembly as a subposition. An assembly that can be made in-house,
		/// and whose status passes IsBgPosEigenOrLager, has its own technology expanded recursively
		/// into this subposition's UnterPositionen, using the same status tables.
		/// </summary>
		private static void AddMaterialPosition(TechnologiePosition techPos, MatZuordnungBase mBase, ArrayList positionen, Hashtable ht_StatusTechPos, Hashtable ht_StatusMaterialZuordnung) {
			MatrixFAP tmp = new MatrixFAP(mBase, techPos);
			positionen.Add(tmp);
			if (mBase is BaugruppenPosition) {
				BaugruppenPosition bp = mBase as BaugruppenPosition;
				if (bp.CanEigenleistung && ht_StatusMaterialZuordnung.ContainsKey(bp.MatZuOrdnungID) && KalkulationStatus.IsBgPosEigenOrLager((KalkulationStatus)ht_StatusMaterialZuordnung[bp.MatZuOrdnungID])) {
					foreach (TechnologiePosition newTechPos in bp.Technologie.Positioncollection) {
						AddTechPosition(newTechPos, tmp.UnterPositionen, ht_StatusTechPos, ht_StatusMaterialZuordnung);
					}
				}
			}
		}

		/// <summary>
		/// Numbers each level in steps of 10. Nested numbers are formed as the parent number, a
		/// dash and the child number. IDs are given in depth-first order.
		/// </summary>
		private static void SetPositionsNummern(ArrayList positionen, string parentPosNr, ref int startID) {
			int inkrement = 10;
			int count = 0;
			foreach (MatrixFAP fap in positionen) {
				count += inkrement;
				fap.PositionsNummer = parentPosNr == "" ? count.ToString() : parentPosNr + "-" + count;
				fap.ID = ++startID;
				SetPositionsNummern(fap.UnterPositionen, fap.PositionsNummer, ref startID);
			}
		}
		/// <summary>
		/// Konvertiert die bisher vorhandene Liste mit Stücklistenpositionen in
		/// Fertigungsauftragspositionen.
		/// </summary>
		/// <param name="fap_array">Eine Liste mit Fertigungsauftragspositionen.</param>
		private void CreateMatrixFromFertigungsauftrag(ArrayList fap_array)
		{
			// After sorting, list index equals node index. prevNodes only scans lower indices, so
			// a condition counts as a predecessor link only when the comparer places its target
			// before the position that names it.
			fap_array.Sort(new FertigungsauftragPositionComparer());
			for(int i = 0; i < fap_array.Count; i ++)
			{
				this[i] = fap_array[i] as IFertigungsauftragPositionLight;
			}

			IFertigungsauftragPositionLight fertigungsauftragsposition = null;
			int index = -1;
			// Second pass over the nodes, run after every node is placed, because a condition may
			// point to a position that sorts later.
			for(int i = 0; i < fap_array.Count; i ++)
			{
				if((fertigungsauftragsposition = this[i]) != null)
				{
					BedingungCollection bedColl = fertigungsauftragsposition.TechPosition.BedingungCollection;
					if(bedColl != null && bedColl.Count > 0)
					{
						foreach(BedingungPosition bp in bedColl)
						{
							// Returns the first node whose TechPosID equals the condition's
							// position ID. Conditions that point to positions not in the matrix
							// give -1 and are ignored.
							index = GetFertigungsauftragPositionIndex(bp.PositionID);
							if(index > -1)
							{
								short wert = 0;
								// Percentage conditions are stored as percent plus one: for
								// example, 50 % becomes 51, which BerechneDurchlaufzeit later
								// turns back into 50 by subtracting 1. Other condition types leave
								// the weight at 0.
								if(bp.BedTyp == BedingungsTyp.ProzentFertig)
								{
									wert = (short)(bp.BedWertProzent +1);
								}
								else if(bp.BedTyp == BedingungsTyp.Gleichzeitig)
								{
									wert = GLEICHZEITIG;
								}
								// The weight goes into both cells. Which position is the
								// predecessor is decided only by which index is lower.
								this[index,i] = wert;
								this[i,index] = wert;
							}
						}
					}
					else
					{
						// A position without conditions is chained to the node just before it with
						// weight 101. The first node has no earlier neighbour and therefore gets
						// no link.
						if(i > 0)
						{
							this[i-1,i] = TWICE_RAMIFIED;
							this[i,i-1] = TWICE_RAMIFIED;
						}
					}
				}
			}
		}

		/// <summary>
		/// Linear scan over all nodes. Null slots are skipped, and -1 means no node has that
		/// technology position ID.
		/// </summary>
		protected int GetFertigungsauftragPositionIndex(int techPosID)
		{
			for(int i = 0; i < Nodes; i++)
			{
				IFertigungsauftragPositionLight fertigungsauftragsposition = this[i];
				if(fertigungsauftragsposition != null && fertigungsauftragsposition.TechPosID == techPosID) return i;
			}
			return -1;
		}

		/// <summary>
		/// Liefert einen eindimensionales Array mit den Indexen der Knoten 
		/// vor dem definierten Knoten.
		/// </summary>
		/// <param name="node_index">Der Knoten, dessen Vorgänger man haben will.</param>
		/// <returns>Indexe der Vorgängerknoten</returns>
		public int[] prevNodes(int node_index) {
			// Reads row node_index for columns below it and keeps weights above GLEICHZEITIG.
			// Simultaneous links and higher indices are never returned.
			System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();
			for(int i = 0; i < node_index; i++) {
				if(this[node_index, i] > GLEICHZEITIG) {
					result.Add(i);
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Liefert einen eindimensionales Array mit den Indexen der Knoten 
		/// vor dem definierten Knoten.
		/// </summary>
		/// <param name="node_index">Der Knoten, dessen Vorgänger man haben will.</param>
		/// <returns>Indexe der Vorgängerknoten</returns>
		public int[] allPrevNodes(int node_index) {
			// Returns every lower index, 0 to node_index - 1, without looking at any edge weight.
			System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();
			for(int i = 0; i < node_index; i++) {
				result.Add(i);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Liefert einen eindimensionales Array mit den Indexen der Knoten 
		/// hinter dem definierten Knoten.
		/// </summary>
		/// <param name="node_index">Der Knoten, dessen Nachfolger man haben will.</param>
		/// <returns>Indexe der Nachfolgerknoten</returns>
		public int[] nextNodes(int node_index) {
			// Reads column node_index from node_index upward and keeps weights above GLEICHZEITIG,
			// mirroring prevNodes on the other side of the diagonal.
			System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();
			for(int i = node_index; i < Rows; i++) {
				if(this[i, node_index] > GLEICHZEITIG) {
					result.Add(i);
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Die Wurzelknoten, d.h. alle Knoten, die keinen Vorgänger besitzen
		/// </summary>
		public int[] Roots {
			get {
				// Calls prevNodes for every row. A node counts as a root when no lower-indexed
				// node links to it with a weight above 1.
				System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();
				for(int i = 0; i < Rows; i++) {
					if(prevNodes(i).Length == 0) {
						result.Add(i);
					}
				}
				return result.ToArray();
			}
		}

		/// <summary>
		/// Der Blattknoten
		/// </summary>
		public int Leaf { get { return Rows - 1; } }

		/// <summary>
		/// Berechnet die Rückwärtsterminierung.
		/// </summary>
		/// <param name="node_index">Pointer auf die Linkliste</param>
		/// <param name="SollMenge">Die Sollmenge, die dieser Fertigungsauftrag erreichen soll.</param>
		/// <param name="auftrag">Ein Fertigungsauftrag</param>
		public void Backward(int node_index, 
			WertEinheit SollMenge, 
			Fertigungsauftrag auftrag, bool save)
		{
			// Recursive backward pass using MengenVerrechner. The node's quantities are first
			// moved into the lot-size unit. Its target quantity and operation count are raised to
			// the larger of the stored and the newly computed value, then derived values are
			// recalculated and each predecessor is visited with a target derived from this node.
			// The cast requires the nodes to be FertigungsauftragPosition objects.
			FertigungsauftragPosition kn = (FertigungsauftragPosition)this[node_index];

			// Fertigungsauftrags- bzw. Technologieposition.
			TechnologiePosition tp = kn.TechPosition;

			// Only MengeEF's unit is checked. If it already matches the lot-size unit, the other
			// quantities are assumed to match as well and are not converted.
			if (kn.MengeEF.AktEinheit.ID != auftrag.Technologie.Losgröße.AktEinheit.ID) {
				kn.MengeEF = kn.MengeEF.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.SollMenge = kn.SollMenge.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.IstMenge = kn.IstMenge.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.MengeFF = kn.MengeFF.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Entnahme = kn.Entnahme.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Eingelagert = kn.Eingelagert.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Ausschuss = kn.Ausschuss.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Nacharbeit = kn.Nacharbeit.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Mehrarbeit = kn.Mehrarbeit.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.MengeLager = kn.MengeLager.Convert(auftrag.Technologie.Losgröße.AktEinheit);
			}
			// Planned times and costs are reset here so that CalcValues rebuilds them from the
			// final operation count rather than adding to old values.
			kn.SollZeit.Wert = 0.0m;
			kn.SollZeitMaschine.Wert = 0.0m;
			kn.RüstzeitSoll.Wert = 0.0m;

			//Ausschuss
			kn.SollKosten = 0.0m;

			WertEinheit einheitAusschussFix = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix; // FixeAusschussMenge
			decimal ausschussQuote = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote; // Ausschussquote
			
			WertEinheit sollMenge = MengenVerrechner.OriginSollMengeBerechnen(
				this.auftrag.Technologie.Losgröße,
				SollMenge,
				tp.BenötigteMenge);
			// Keeping the maximum means a node reached from several successors ends up with the
			// largest demand any of them asked for. Negative results are clamped to 0.
			if (sollMenge > kn.SollMenge) kn.SollMenge = sollMenge;
			if (kn.SollMenge.Wert < 0) kn.SollMenge.Wert = 0;

			decimal ausschussquoteBerechnet = 0; WertEinheit idealSollmenge = null;
			decimal mengeAG = MengenVerrechner.ArbeitsgangSollMehrMengeBerechnen(
				this.auftrag.Technologie.Losgröße,
				SollMenge,
				tp.BearbeitungsMenge,
				tp.BenötigteMenge,
				tp.MengeFix,
				einheitAusschussFix,
				ausschussQuote,
				true, auftrag.Technologie.AusschussNachProduktionsmenge, ref ausschussquoteBerechnet, ref idealSollmenge);
			// ausschussquoteBerechnet and idealSollmenge are filled by reference here and
			// ausschussquoteBerechnet is then passed on to SollMengeBerechnen for the
			// predecessors.
			if (mengeAG > kn.MengeAGSoll) kn.MengeAGSoll = mengeAG;
			if (kn.MengeAGSoll < 0) kn.MengeAGSoll = 0;

			CalcValues(kn);

			int[] prevNodes = this.prevNodes(node_index);
			// Weights equal to GLEICHZEITIG are skipped, so simultaneous neighbours do not pass
			// demand to each other.
			for (int i = 0; i < prevNodes.Length; i++) {
				short edge = this[node_index, prevNodes[i]];
				if (edge != GLEICHZEITIG) {
					WertEinheit newSollMenge = MengenVerrechner.SollMengeBerechnen(kn,
						this.auftrag.Technologie.Losgröße, 
						kn.SollMenge,
						tp.BenötigteMenge, mengeAG,
						einheitAusschussFix,
						ausschussQuote, ausschussquoteBerechnet);
					Backward(prevNodes[i], newSollMenge, auftrag, save);
				}
			}
			// Marked and saved only after all predecessors have been processed, so a save sees the
			// node's values after its predecessors have been processed.
			kn.SetModified();
			if (save) kn.Save(auftrag.ID, true);
		}

        /// <summary>
        /// Berechnet die Vorwärtsterminierung.
        /// </summary>
        /// <param name="node_index">Pointer auf die Linkliste</param>
        /// <param name="SollMenge">Die Sollmenge, die dieser Fertigungsauftrag erreichen soll.</param>
        /// <param name="auftrag">Ein Fertigungsauftrag</param>
		public void Forward(int node_index, 
			WertEinheit SollMenge, 
			Fertigungsauftrag auftrag, bool save)
		{
			// Mirror of Backward running toward successors. Target quantity and operation count
			// are lowered to the smaller value instead of raised. Each successor receives this
			// node's resulting SollMenge as its input.
			FertigungsauftragPosition kn = (FertigungsauftragPosition)this[node_index];

			// Fertigungsauftrags- bzw. Technologieposition.
			TechnologiePosition tp = kn.TechPosition;

			if (kn.MengeEF.AktEinheit.ID != auftrag.Technologie.Losgröße.AktEinheit.ID) {
				kn.MengeEF = kn.MengeEF.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.SollMenge = kn.SollMenge.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.IstMenge = kn.IstMenge.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.MengeFF = kn.MengeFF.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Entnahme = kn.Entnahme.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Eingelagert = kn.Eingelagert.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Ausschuss = kn.Ausschuss.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Nacharbeit = kn.Nacharbeit.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.Mehrarbeit = kn.Mehrarbeit.Convert(auftrag.Technologie.Losgröße.AktEinheit);
				kn.MengeLager = kn.MengeLager.Convert(auftrag.Technologie.Losgröße.AktEinheit);
			}
			kn.SollZeit.Wert = 0.0m;
			kn.SollZeitMaschine.Wert = 0.0m;
			kn.RüstzeitSoll.Wert = 0.0m;

			//Ausschuss
			kn.SollKosten = 0.0m;

			WertEinheit einheitAusschussFix = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix; // FixeAusschussMenge
			decimal ausschussQuote = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote; // Ausschussquote

			WertEinheit sollMenge = MengenVerrechner.RestMengeBerechnen(
				this.auftrag.Technologie.Losgröße,
				SollMenge,
				tp.BenötigteMenge,
				einheitAusschussFix,
				ausschussQuote);
			// Keeping the minimum means a node reached from several predecessors is limited by the
			// smallest quantity any of them can supply.
			if (sollMenge < kn.SollMenge) kn.SollMenge = sollMenge;
			if (kn.SollMenge.Wert < 0) kn.SollMenge.Wert = 0;

			decimal mengeAG = MengenVerrechner.ArbeitsgangSollMengeBerechnen(
				this.auftrag.Technologie.Losgröße,
				SollMenge,
				tp.BearbeitungsMenge,
				tp.BenötigteMenge,
				tp.MengeFix,
				einheitAusschussFix,
				ausschussQuote,
				true);
			if (mengeAG < kn.MengeAGSoll) kn.MengeAGSoll = mengeAG;
			if (kn.MengeAGSoll < 0) kn.MengeAGSoll = 0;

			CalcValues(kn);

			int[] nextNodes = this.nextNodes(node_index);
			for (int i = 0; i < nextNodes.Length; i++) {
				short edge = this[node_index, nextNodes[i]];
				if (edge != GLEICHZEITIG) {
					Forward(nextNodes[i], kn.SollMenge, auftrag, save);
				}
			}
			kn.SetModified();
			if (save) kn.Save(auftrag.ID, true);
		}

		private void CalcValues(FertigungsauftragPosition kn) {
			TechnologiePosition tp = kn.TechPosition;
			// Each quantity is rebuilt with its current number and SollMenge's unit. The number
			// itself is not converted.
			kn.IstMenge = new WertEinheit(kn.IstMenge.Wert, kn.SollMenge.AktEinheit);
			kn.Nacharbeit = new WertEinheit(kn.Nacharbeit.Wert, kn.SollMenge.AktEinheit);
			kn.Mehrarbeit = new WertEinheit(kn.Mehrarbeit.Wert, kn.SollMenge.AktEinheit);
			kn.MengeEF = new WertEinheit(kn.MengeEF.Wert, kn.SollMenge.AktEinheit);
			kn.MengeFF = new WertEinheit(kn.MengeFF.Wert, kn.SollMenge.AktEinheit);
			kn.MengeLager = new WertEinheit(kn.MengeLager.Wert, kn.SollMenge.AktEinheit);
			kn.Ausschuss = new WertEinheit(kn.Ausschuss.Wert, kn.SollMenge.AktEinheit);
			kn.Entnahme = new WertEinheit(kn.Entnahme.Wert, kn.SollMenge.AktEinheit);
			kn.Eingelagert = new WertEinheit(kn.Eingelagert.Wert, kn.SollMenge.AktEinheit);
			// In-house positions carry the whole target as MengeEF and get times from unit times
			// multiplied by MengeAGSoll, with setup time taken once. All other positions carry it
			// as MengeFF with no times set.
			if (tp.CanEigenleistung) {
				kn.MengeEF = kn.SollMenge;
				kn.MengeFF = new WertEinheit(0.0m, kn.SollMenge.AktEinheit);
				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null) {
					kn.SollZeit = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn * kn.MengeAGSoll;
				}
				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null) {
					kn.SollZeitMaschine = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch * kn.MengeAGSoll;
				}
				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null) {
					kn.RüstzeitSoll = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS;
				}
			} else {
				kn.MengeFF = kn.SollMenge;
				kn.MengeEF = new WertEinheit(0.0m, kn.SollMenge.AktEinheit);
			}

			// Subpositions are matched to the technology's materials by variant ID and to its
			// assemblies by TechnologieID. Subpositions of any other type keep their values.
			foreach (FertigungsauftragPosition unterposition in kn.UnterPositionen) {
				if (unterposition.Typ == PositionsTyp.Material) {
					foreach (MaterialPosition mp in kn.TechPosition.MaterialCollection) {
						if (unterposition.KomponentenID == mp.VariantenID) {
							// Planned quantity is the processing quantity times the operation
							// count. For example, 5 per run with 4 runs gives 20, which
							// GetMengeVar turns into the variable material demand.
							decimal planmenge = tp.BearbeitungsMenge.Wert * kn.MengeAGSoll;
							WertEinheit mengeAG = new WertEinheit(planmenge, kn.TechPosition.Technologie.Losgröße.AktEinheit);
							unterposition.SollMenge = mp.GetMengeVar(kn.TechPosition, mengeAG.Wert);
							// A fixed amount is added only when it is set and positive. The sum is
							// then clamped at 0, and for material the stock quantity is set equal
							// to the target.
							if (mp.MengeFix != null && mp.MengeFix.Wert > 0) {
								unterposition.SollMenge += mp.MengeFix;
							}
							if (unterposition.SollMenge.Wert < 0) unterposition.SollMenge.Wert = 0;
							unterposition.MengeLager = unterposition.SollMenge;

							unterposition.IstMenge = new WertEinheit(unterposition.IstMenge.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Nacharbeit = new WertEinheit(unterposition.Nacharbeit.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Mehrarbeit = new WertEinheit(unterposition.Mehrarbeit.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.MengeEF = new WertEinheit(unterposition.MengeEF.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.MengeFF = new WertEinheit(unterposition.MengeFF.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.MengeLager = new WertEinheit(unterposition.MengeLager.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Ausschuss = new WertEinheit(unterposition.Ausschuss.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Entnahme = new WertEinheit(unterposition.Entnahme.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Eingelagert = new WertEinheit(unterposition.Eingelagert.Wert, unterposition.SollMenge.AktEinheit);

							unterposition.SetModified();
						}
					}
				} else if (unterposition.Typ == PositionsTyp.Technologie) {
					foreach (BaugruppenPosition bp in kn.TechPosition.BaugruppenCollection) {
						if (unterposition.KomponentenID == bp.TechnologieID) {
							decimal planmenge = tp.BearbeitungsMenge.Wert * kn.MengeAGSoll;
							WertEinheit mengeAG = new WertEinheit(planmenge, kn.SollMenge.AktEinheit);
							unterposition.SollMenge = bp.GetMengeVar(kn.TechPosition, mengeAG.Wert);
							if (bp.MengeFix != null && bp.MengeFix.Wert > 0) {
								unterposition.SollMenge += bp.MengeFix;
							}
							if (unterposition.SollMenge.Wert < 0) unterposition.SollMenge.Wert = 0;
							// An assembly made in-house takes its demand as MengeEF, while a
							// bought-in one takes it as MengeLager. An assembly that is neither
							// keeps both values.
							if (bp.CanEigenleistung) {
								unterposition.MengeEF = unterposition.SollMenge;
							} else if (bp.CanEinkauf) {
								unterposition.MengeLager = unterposition.SollMenge;
							}
							unterposition.IstMenge = new WertEinheit(unterposition.IstMenge.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Nacharbeit = new WertEinheit(unterposition.Nacharbeit.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Mehrarbeit = new WertEinheit(unterposition.Mehrarbeit.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.MengeEF = new WertEinheit(unterposition.MengeEF.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.MengeFF = new WertEinheit(unterposition.MengeFF.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.MengeLager = new WertEinheit(unterposition.MengeLager.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Ausschuss = new WertEinheit(unterposition.Ausschuss.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Entnahme = new WertEinheit(unterposition.Entnahme.Wert, unterposition.SollMenge.AktEinheit);
							unterposition.Eingelagert = new WertEinheit(unterposition.Eingelagert.Wert, unterposition.SollMenge.AktEinheit);

							unterposition.SetModified();
						}
					}
				}
			}
		}
		/// <summary>
		/// Computes target quantities without changing or saving positions. It works on
		/// IFertigungsauftragPositionLight, so it also runs on matrices built from a technology
		/// list. The result maps position IDs to WertEinheit values for nodes and their material
		/// subpositions, and is empty when there are no nodes or the leaf has no technology.
		/// </summary>
		public System.Collections.Hashtable BerechneSollMengenRückwärtsOhneSpeichern(WertEinheit Sollmenge, bool bAusschuss, bool bAusschussNachProduktionsmenge)
		{
			System.Collections.Hashtable result = new System.Collections.Hashtable();

			if(this.Nodes <= 0 || this[Leaf] == null)
			{
				return result;
			}
			
			IFertigungsauftragPositionLight kn = this[Leaf];
			if(kn.TechPosition == null || kn.TechPosition.Technologie == null)
			{
				return result;
			}

			Technologie tc = kn.TechPosition.Technologie;

			if(tc.Losgröße == null || Sollmenge == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Technologie {0} - {1}:\n\nEine Werteinheit ist nicht initialisiert!",tc.TechnologieNummer,tc.Bezeichnung));
			}

			// A category mismatch with the lot size raises InvalidOperationException. Missing
			// values or a mismatch with the last operation's output quantity raise
			// ApplicationException.
			if(tc.Losgröße.AktEinheit.Kategorie != Sollmenge.AktEinheit.Kategorie)
			{
				throw new System.InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt eine andere Einheit als die Losgröße der Technologie!"));
			}

			WertEinheit bearbeitungsmenge = kn.TechPosition.Arbeitsgang.Bearbeitungsmenge;
			if(bearbeitungsmenge == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Technologie {0} - {1}:\n\nDie Ausbringmenge des letzten Arbeitsganges ist ungültig!",tc.TechnologieNummer,tc.Bezeichnung));
			}
			if(bearbeitungsmenge.AktEinheit.Kategorie != Sollmenge.AktEinheit.Kategorie)
			{
				throw new System.ApplicationException(
					Sprachtools.Translate("Technologie {0} - {1}:\n\nDie Einheiten der Ausbringmenge des letzten Arbeitsganges (Kategorie: {2})\r\nund der Losgröße der Technologie (Kategorie: {3}) sind verschieden!"
					,tc.TechnologieNummer,tc.Bezeichnung,bearbeitungsmenge.AktEinheit.Kategorie.ToString(),Sollmenge.AktEinheit.Kategorie.ToString()));
			}

			// Number of full runs of the last operation. If the ratio from WertEinheit.Dividieren
			// is 2.5, for example, Ceiling gives 3 runs.
			decimal technologiedurchlaufe = Math.Ceiling(WertEinheit.Dividieren(Sollmenge,bearbeitungsmenge));

			System.Collections.Hashtable kalkulierteKnoten = new System.Collections.Hashtable();
			// Every node is tried as a start, from the leaf downward, so nodes not reachable from
			// the leaf are still computed. The shared kalkulierteKnoten makes sure each node is
			// computed only once, by the first path that reaches it. A fresh mengenAG table is
			// passed for each start.
			for(int node_index = Leaf; node_index >= 0; node_index--)
			{
				BerechneMengenRückwärtsOhneSpeichern(
					node_index,
					technologiedurchlaufe,
					0,
					bAusschuss,
					bAusschussNachProduktionsmenge,
					result,
					new System.Collections.Hashtable(),
					kalkulierteKnoten);
			}
			return result;
		}

		/// <summary>
		/// Saving backward pass that writes onto the order's positions. The demand comes from the
		/// order's total quantity. It returns false when there is nothing to compute and throws on
		/// missing or mismatched units.
		/// </summary>
		public bool BerechneSollMengenRückwärts(bool save, bool bAusschussNachProduktionsmenge)
		{
			if(Nodes <= 0 || this[Leaf] == null)
			{
				return false;
			}
			// The reference position is the order's LetztePosition, found through the leaf node,
			// rather than the leaf node itself.
			FertigungsauftragPosition kn = ((FertigungsauftragPosition)this[Leaf]).FEAuftrag.LetztePosition;
			if(kn.TechPosition == null || kn.TechPosition.Technologie == null)
			{
				return false;
			}

			Technologie tc = kn.TechPosition.Technologie;
			WertEinheit SollMenge = auftrag.MengeGesamt;

			if(tc.Losgröße == null || SollMenge == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Technologie {0} - {1}:\n\nEine Werteinheit ist nicht initialisiert!",tc.TechnologieNummer,tc.Bezeichnung));
			}
			if(tc.Losgröße.AktEinheit.Kategorie != SollMenge.AktEinheit.Kategorie)
			{
				throw new System.InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt eine andere Einheit als die Losgröße der Technologie!"));
			}

			WertEinheit bearbeitungsmenge = kn.TechPosition.Arbeitsgang.Bearbeitungsmenge;
			if(bearbeitungsmenge == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Technologie {0} - {1}:\n\nDie Ausbringmenge des letzten Arbeitsganges ist ungültig!",tc.TechnologieNummer,tc.Bezeichnung));
			}
			if(bearbeitungsmenge.AktEinheit.Kategorie != SollMenge.AktEinheit.Kategorie)
			{
				throw new System.ApplicationException(
					Sprachtools.Translate("Technologie {0} - {1}:\n\nDie Einheiten der Ausbringmenge des letzten Arbeitsganges (Kategorie: {2})\r\nund der Losgröße der Technologie (Kategorie: {3}) sind verschieden!"
					,tc.TechnologieNummer,tc.Bezeichnung,bearbeitungsmenge.AktEinheit.Kategorie.ToString(),SollMenge.AktEinheit.Kategorie.ToString()));
			}

			decimal technologiedurchlaufe = Math.Ceiling(WertEinheit.Dividieren(SollMenge,bearbeitungsmenge));

			// The last position gets the order total both with and without planned scrap before
			// the recursion, because the leaf check in BerechneMengenRückwärts compares against
			// this SollMenge.
			kn.SollMenge = SollMenge;
			kn.SollMengeOhneGeplantenAusschuss = SollMenge;
			kn.SetModified();
			// Resetting to 0 is needed because BerechneMengenRückwärts only ever raises
			// MengeAGSoll.
			for(int index = 0; index < Nodes; index++)
			{
				FertigungsauftragPosition fep = ((FertigungsauftragPosition)this[index]);
				if(fep != null)
				{
					fep.MengeAGSoll = 0;
				}
			}

			System.Collections.Hashtable kalkulierteKnoten = new System.Collections.Hashtable();
			for(int node_index = Leaf; node_index >= 0; node_index--)
			{
				BerechneMengenRückwärts(node_index,(decimal)technologiedurchlaufe,0, bAusschussNachProduktionsmenge, kalkulierteKnoten);
			}
			// The main position's in-house quantity follows its own target quantity, and only the
			// main position is saved here.
			auftrag.HauptPosition.MengeEF = auftrag.HauptPosition.SollMenge;
			auftrag.HauptPosition.SetModified();
			if(save)
			{
				auftrag.HauptPosition.Save(auftrag.ID, true);
			}
			return true;
		}

		/// <summary>
		/// Computes one node and then its predecessors. ausschuss_quote arrives as a fraction from
		/// the successor: 1 minus the share of this run's output in the successor's input. The
		/// node's own scrap quota is a percentage. A node already in kalkulierteKnoten, a null slot
		/// or a node without a technology position is skipped.
		/// </summary>
		protected void BerechneMengenRückwärts(int node_index,
			decimal technologie_durchläufe,
			decimal ausschuss_quote, 
			bool bAusschussNachProduktionsmenge,
			System.Collections.Hashtable kalkulierteKnoten)
		{
			ausschuss_quote = FMath.TruncateLastDigits(ausschuss_quote);
			if(ausschuss_quote < 0)
			ausschuss_quote = 0;
			
			FertigungsauftragPosition kn = (FertigungsauftragPosition)this[node_index];
			if(kn == null || kalkulierteKnoten.ContainsValue(kn.ID)) return;
			TechnologiePosition ptechpos = kn.TechPosition;
			if(ptechpos == null) return;
			kn.SetModified();

			WertEinheit bearbeitungsmenge = ptechpos.Arbeitsgang.Bearbeitungsmenge;
			// The node's own quota is clamped to the range 0 to 99.9999 percent, so the division
			// by 1 - quota/100 further down never divides by zero.
			decimal ausschussquote = Math.Max(Math.Min(99.9999m,ptechpos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote),0.0m); // Ausschussquote
			WertEinheit  fixeAusschussMenge = ptechpos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix; // FixeAusschussMenge
			WertEinheit mengeTech = technologie_durchläufe * bearbeitungsmenge; // Ausbringmenge * Ausschuss

			// At the leaf, if the output after planned scrap still covers the order target, the
			// scrap quota and fixed scrap are dropped and no extra quantity is planned. A unit
			// category mismatch only raises a notification, and the quota is then kept.
			if(node_index == Leaf)
			{
				WertEinheit abzgl = ((1 - ausschussquote / 100) * mengeTech);
				if(fixeAusschussMenge != null && fixeAusschussMenge.AktEinheit.Kategorie == abzgl.AktEinheit.Kategorie)
					abzgl = abzgl -  fixeAusschussMenge;
				if(abzgl.AktEinheit.Kategorie != kn.SollMenge.AktEinheit.Kategorie)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Die Einheit der Ausbringmenge ({0}) des letzten Arbeitsganges und der Losgröße ({1}) stimmen nicht überein!",abzgl.AktEinheit.ToString(),kn.SollMenge.AktEinheit.ToString()));
				}
				else if(abzgl >= kn.SollMenge)
				{
					if(fixeAusschussMenge != null)
						fixeAusschussMenge.Wert = 0;
					ausschussquote = 0;
				}
			}
			
			WertEinheit soll_menge_o_ausschuss;
			// Base input is the run output divided by the remaining share: for example, 100 with
			// an incoming quota of 0.2 gives 125. A quota of 1 or more gives 0 instead of dividing
			// by zero or less.
			soll_menge_o_ausschuss = ausschuss_quote < 1 
				? mengeTech / (1 - ausschuss_quote) 
				: new WertEinheit(0, mengeTech.AktEinheit);
			// Stored before the fixed scrap and this node's own quota are added, so it holds the
			// demand without planned scrap, rounded to 16 decimals.
			kn.SollMengeOhneGeplantenAusschuss = new WertEinheit(System.Math.Round(soll_menge_o_ausschuss.Wert, 16), soll_menge_o_ausschuss.AktEinheit);

			//+ fixe Ausschussmenge
			if(fixeAusschussMenge != null && fixeAusschussMenge.AktEinheit.Kategorie == kn.SollMenge.AktEinheit.Kategorie)
				soll_menge_o_ausschuss = soll_menge_o_ausschuss + fixeAusschussMenge;

			//Ausschuss bestimmen
			if(ausschussquote > 0)
			{
				// With a 10 % quota and 100 units, scrap based on production quantity gives 100 /
				// 0.9 = 111.11, while the additive form gives 100 + 10 = 110.
				if(bAusschussNachProduktionsmenge)
					soll_menge_o_ausschuss = soll_menge_o_ausschuss / (1 - ausschussquote / 100);
				else
					soll_menge_o_ausschuss = soll_menge_o_ausschuss + soll_menge_o_ausschuss * ausschussquote / 100;
			}

			//Mengen Variable
			decimal mengeAG = ptechpos.MengeVar;
			//Menge(n mehrfach) eines AG
			mengeAG   = mengeAG * Math.Ceiling(WertEinheit.Dividieren(soll_menge_o_ausschuss,bearbeitungsmenge));
			//Rohlingsmenge auf vielfaches der Ausbringmenge runden
			soll_menge_o_ausschuss = bearbeitungsmenge * Math.Ceiling(WertEinheit.Dividieren(soll_menge_o_ausschuss, bearbeitungsmenge));

			//Mengen Fix
			mengeAG = mengeAG + ptechpos.MengeFix;

			// The quantity is rounded up to whole runs: 111.11 at a processing quantity of 10
			// gives Ceiling(11.111) = 12 runs, so 120 units and MengeVar × 12 + MengeFix
			// operations. Only a larger count replaces the stored one, because several successors
			// can reach the same node.
			if(mengeAG > kn.MengeAGSoll) kn.MengeAGSoll = mengeAG;
			kn.SollMenge = new WertEinheit(System.Math.Round(soll_menge_o_ausschuss.Wert,16), soll_menge_o_ausschuss.AktEinheit);

			if(kn.MengeAGSoll < 0) kn.MengeAGSoll = 0;
			BerechneMaterialMengen(kn);

			// Quota handed to the predecessors: for example, 100 produced against 120 required
			// gives 1 - 100/120 ≈ 0.1667. Each predecessor divides its own run output by 1 minus
			// this value.
			ausschuss_quote = soll_menge_o_ausschuss.Wert > 0  ? 1 - WertEinheit.Dividieren(mengeTech, soll_menge_o_ausschuss) : 0;
			
			// The node is marked before its predecessors are visited. A later path that reaches it
			// again returns at once, and the duplicate-key Add is never reached.
			kalkulierteKnoten.Add(kn.ID,kn.ID);
			int[] prevNodes = this.prevNodes(node_index);
			foreach(int index in prevNodes) 
			{
				kn = (FertigungsauftragPosition)this[index];
				BerechneMengenRückwärts(index,technologie_durchläufe,ausschuss_quote, bAusschussNachProduktionsmenge, kalkulierteKnoten);
			}
		}
		/// <summary>
		/// Non-saving twin of BerechneMengenRückwärts. Results go into the mengen and mengenAG
		/// tables instead of the positions. bAusschuss set to false removes every scrap term. The
		/// leaf never applies its own quota, and its fixed scrap is zeroed.
		/// </summary>
		protected void BerechneMengenRückwärtsOhneSpeichern(int node_index,
			decimal technologie_durchläufe,
			decimal ausschuss_quote, 
			bool bAusschuss, 
			bool bAusschussNachProduktionsmenge,
			System.Collections.Hashtable mengen,
			System.Collections.Hashtable mengenAG,
			System.Collections.Hashtable kalkulierteKnoten)
		{
			ausschuss_quote = FMath.TruncateLastDigits(ausschuss_quote);
			// With bAusschuss off, the incoming quota is forced to 0 as well, so predecessors are
			// sized on run output alone.
			if(ausschuss_quote < 0 || !bAusschuss)
				ausschuss_quote = 0;
			
			IFertigungsauftragPositionLight kn = this[node_index];
			if(kn == null || kalkulierteKnoten.ContainsValue(kn.ID)) return;
			TechnologiePosition ptechpos = kn.TechPosition;
			if(ptechpos == null) return;

			WertEinheit bearbeitungsmenge = ptechpos.Arbeitsgang.Bearbeitungsmenge;
			decimal ausschussquote = 0;
			if(bAusschuss && node_index != Leaf)
			{
				ausschussquote = Math.Max(Math.Min(99.9999m,ptechpos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote),0.0m); // Ausschussquote
			}
			
			WertEinheit  fixeAusschussMenge = ptechpos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix; // FixeAusschussMenge
			// Fixed scrap is zeroed on the AusschussObjekt's value itself, not on a local copy
			// created here.
			if(!bAusschuss || node_index == Leaf)
			{
				if(fixeAusschussMenge != null)
					fixeAusschussMenge.Wert = 0;
			}

			WertEinheit mengeTech = technologie_durchläufe * bearbeitungsmenge; // Ausbringmenge * Ausschuss
			if(node_index == Leaf)
			{
				WertEinheit abzgl = ((1 - ausschussquote / 100) * mengeTech);
				if(fixeAusschussMenge != null && fixeAusschussMenge.AktEinheit.Kategorie == abzgl.AktEinheit.Kategorie)
					abzgl = abzgl -  fixeAusschussMenge;
				if(abzgl.AktEinheit.Kategorie != kn.SollMenge.AktEinheit.Kategorie)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Die Einheit der Ausbringmenge ({0}) des letzten Arbeitsganges und der Losgröße ({1}) stimmen nicht überein!",abzgl.AktEinheit.ToString(),kn.SollMenge.AktEinheit.ToString()));
				}
				else if(abzgl >= kn.SollMenge)
				{
					if(fixeAusschussMenge != null)
						fixeAusschussMenge.Wert = 0;
					ausschussquote = 0;
				}
			}
			
			WertEinheit soll_menge_o_ausschuss;
			soll_menge_o_ausschuss = ausschuss_quote < 1 
				? mengeTech / (1 - ausschuss_quote) 
				: new WertEinheit(0, mengeTech.AktEinheit);

			//+ fixe Ausschussmenge
			if(fixeAusschussMenge != null && fixeAusschussMenge.AktEinheit.Kategorie == kn.SollMenge.AktEinheit.Kategorie)
				soll_menge_o_ausschuss = soll_menge_o_ausschuss + fixeAusschussMenge;

			//Ausschuss bestimmen
			if(ausschussquote > 0)
			{
				if(bAusschussNachProduktionsmenge)
					soll_menge_o_ausschuss = soll_menge_o_ausschuss / (1 - ausschussquote / 100);
				else
					soll_menge_o_ausschuss = soll_menge_o_ausschuss + soll_menge_o_ausschuss * ausschussquote / 100;
			}

			//Mengen Variable
			decimal mengeAG = ptechpos.MengeVar;
			//Menge(n mehrfach) eines AG
			mengeAG   = mengeAG * Math.Ceiling(WertEinheit.Dividieren(soll_menge_o_ausschuss,bearbeitungsmenge));
			//Rohlingsmenge auf vielfaches der Ausbringmenge runden
			soll_menge_o_ausschuss = bearbeitungsmenge * Math.Ceiling(WertEinheit.Dividieren(soll_menge_o_ausschuss, bearbeitungsmenge));
			
			// mengen holds the rounded target quantity per position ID. mengenAG holds the
			// operation count in the unit with table ID 32, which the material calculation reads
			// when a material is tied to the operation count.
			mengen.Add(kn.ID,new WertEinheit(System.Math.Round(soll_menge_o_ausschuss.Wert,16), soll_menge_o_ausschuss.AktEinheit));
			mengenAG.Add(kn.ID,new WertEinheit(mengeAG, EinheitenTabelle.GetEinheitByID(32)));

			BerechneMaterialMengenOhneSpeichern(kn,mengen,mengenAG);

			ausschuss_quote = soll_menge_o_ausschuss.Wert > 0  ? 1 - WertEinheit.Dividieren(mengeTech, soll_menge_o_ausschuss) : 0;
			
			kalkulierteKnoten.Add(kn.ID,kn.ID);
			int[] prevNodes = this.prevNodes(node_index);
			foreach(int index in prevNodes) 
			{
				kn = this[index];
				BerechneMengenRückwärtsOhneSpeichern(index,technologie_durchläufe,ausschuss_quote, bAusschuss, bAusschussNachProduktionsmenge, mengen, mengenAG, kalkulierteKnoten);
			}
		}

		/// <summary>
		/// Saving forward pass. Every root starts with the order total as its target quantity. It
		/// returns false for an empty matrix or a first node without a technology, and throws on
		/// missing or mismatched units or when there is no last operation.
		/// </summary>
		public bool BerechneSollMengenVorwärts(bool save, bool bAusschussNachProduktionsmenge)
		{
			if(Nodes <= 0) return false;
			FertigungsauftragPosition kn = (FertigungsauftragPosition)this[0];
			if(kn.TechPosition == null || kn.TechPosition.Technologie == null)
			{
				return false;
			}

			Technologie tc = kn.TechPosition.Technologie;
			WertEinheit SollMenge = auftrag.MengeGesamt;

			if(tc.Losgröße == null || SollMenge == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Eine Werteinheit ist nicht initialisiert!"));
			}
			if(tc.Losgröße.AktEinheit.Kategorie != SollMenge.AktEinheit.Kategorie)
			{
				throw new System.InvalidOperationException(Sprachtools.Translate("Die herzustellende Menge besitzt eine andere Einheit als die Losgröße der Technologie!"));
			}

			FertigungsauftragPosition fep = auftrag.LetztePosition;
			if(fep == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Es wurde kein letzter Arbeitsgang gefunden!"));
			}

			WertEinheit bearbeitungsmenge = fep.TechPosition.Arbeitsgang.Bearbeitungsmenge;
			if(bearbeitungsmenge == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Ausbringmenge des letzten Arbeitsganges ist ungültig!"));
			}

			// Runs are computed from the last operation's output quantity, even though the pass
			// starts at the roots.
			decimal technologiedurchlaufe = Math.Ceiling(WertEinheit.Dividieren(SollMenge,bearbeitungsmenge));

			for(int index = 0; index < Nodes; index++)
			{
				FertigungsauftragPosition fep2 = ((FertigungsauftragPosition)this[index]);
				if(fep2 != null)
				{
					// Starting at decimal.MaxValue makes sure the first computed count for each
					// node always replaces it, because BerechneMengenVorwärts only ever lowers
					// MengeAGSoll.
					fep2.MengeAGSoll = decimal.MaxValue;
				}
			}

			int[] roots = Roots;
			for(int i = 0; i < roots.Length; i++)
			{
				kn = (FertigungsauftragPosition)this[roots[i]];
				kn.SollMenge = SollMenge;
				kn.SetModified();
				BerechneMengenVorwärts(roots[i],technologiedurchlaufe,0, bAusschussNachProduktionsmenge);
			}
			auftrag.HauptPosition.MengeEF = auftrag.HauptPosition.SollMenge;
			auftrag.HauptPosition.SetModified();
			if(save)
				auftrag.HauptPosition.Save(auftrag.ID, true);
			return true;
		}

		/// <summary>
		/// Computes one node from the incoming quota and then recurses into its successors. There
		/// is no visited set, so a node reachable along several paths is computed again each time.
		/// Its target is only replaced when the new operation count is lower.
		/// </summary>
		protected void BerechneMengenVorwärts(int node_index,
			decimal technologie_durchläufe,
			decimal ausschuss_quote,
			bool bAusschussNachProduktionsmenge)
		{
			FertigungsauftragPosition kn = (FertigungsauftragPosition)this[node_index];
			if(kn == null) return;
			TechnologiePosition ptechpos = kn.TechPosition;
			if(ptechpos == null) return;
			kn.SetModified();

			WertEinheit mengeAG;
			// Output per operation is MengeVar times the processing quantity, or MengeFix times it
			// when MengeVar is 0.
			if(ptechpos.MengeVar != 0)
				mengeAG = ptechpos.MengeVar * ptechpos.Arbeitsgang.Bearbeitungsmenge;
			else
				mengeAG = ptechpos.MengeFix * ptechpos.Arbeitsgang.Bearbeitungsmenge;
			decimal ausschussquote = Math.Max(Math.Min(99.9999m,ptechpos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote),0.0m); // Ausschussquote
			WertEinheit fixeAusschussMenge = ptechpos.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix; // FixeAusschussMenge

			decimal technologiedurchlauefe;
			// Example: 3 runs with MengeVar 1, MengeFix 0 and a processing quantity of 10 gives
			// output per operation 10, 3 runs and menge 30. With an incoming quota of 0, menge_ag
			// is Ceiling(30/10) = 3.
			if(ptechpos.MengeVar != 0)
			{
				technologiedurchlauefe = technologie_durchläufe / ptechpos.MengeVar + ptechpos.MengeFix;
			}
			else
			{
				technologiedurchlauefe = ptechpos.MengeFix;
			}
			WertEinheit menge = technologiedurchlauefe * mengeAG;
			// An incoming quota of 1 or more is ignored here and the full quantity is kept, unlike
			// the backward pass, which uses 0 in that case.
			WertEinheit menge_ausschuss = ausschuss_quote < 1 ? menge * (1 - ausschuss_quote) : menge;

			decimal menge_ag = Math.Ceiling(WertEinheit.Dividieren(menge_ausschuss,mengeAG));
			if(menge_ag < kn.MengeAGSoll)
			{
				kn.MengeAGSoll = menge_ag;

				// Own scrap is subtracted: 30 at 10 % gives 27, and fixed scrap of a matching unit
				// category is then removed, with a floor of 0.
				WertEinheit neue_soll_menge = ausschussquote / 100 < 1 ? menge_ausschuss * (1 - ausschussquote/100) : menge_ausschuss;

				//- fixe Ausschussmenge
				if(fixeAusschussMenge != null && fixeAusschussMenge.AktEinheit.Kategorie == neue_soll_menge.AktEinheit.Kategorie)
					neue_soll_menge = neue_soll_menge - fixeAusschussMenge;

				if(neue_soll_menge.Wert < 0) neue_soll_menge.Wert = 0;
				kn.SollMenge = neue_soll_menge;
				BerechneMaterialMengen(kn);
			}

			// Quota handed on: for example, 27 out of 30 gives 1 - 0.9 = 0.1. A target of 0 passes
			// 0.
			ausschuss_quote = kn.SollMenge.Wert > 0  ? 1 - WertEinheit.Dividieren(kn.SollMenge, menge) : 0;

			// A position without a variable quantity ends with the unreduced quantity as its
			// target. This happens after the quota above has been computed, so the successors
			// still see the reduction.
			if(ptechpos.MengeVar == 0)
				kn.SollMenge = menge;

			int[] nextNodes = this.nextNodes(node_index);
			foreach(int index in nextNodes) 
			{
				kn = (FertigungsauftragPosition)this[index];
				BerechneMengenVorwärts(index,technologie_durchläufe,ausschuss_quote, bAusschussNachProduktionsmenge);
			}
		}

		/// <summary>
		/// Fills material and assembly demand into mengen and mengenAG under the subposition IDs.
		/// The parent's own values must already be in both tables under fap.ID. Positions that
		/// cannot be made in-house are skipped entirely.
		/// </summary>
		private void BerechneMaterialMengenOhneSpeichern(IFertigungsauftragPositionLight fap, System.Collections.Hashtable mengen, System.Collections.Hashtable mengenAG)
		{
			TechnologiePosition ptechpos = fap.TechPosition;
			if(!ptechpos.CanEigenleistung) return;
			foreach(IFertigungsauftragPositionLight unterposition in fap.UnterPositionen) 
			{
				if(unterposition.Typ == PositionsTyp.Material)
				{
					foreach(MaterialPosition mp in fap.TechPosition.MaterialCollection) 
					{
						if(unterposition.KomponentenID == mp.VariantenID)
						{
							// For variant 1, several material assignments can share the ID, so
							// only the one whose MatZuOrdnungID matches the subposition counts.
							if(mp.VariantenID == 1 && mp.MatZuOrdnungID != unterposition.TechPosMatZuordnungID)
								continue;
							WertEinheit einheit = new WertEinheit(0, mp.GetMengeVar().AktEinheit);
							// Variants above 1 get their unit and MaterialFactor from
							// KalkulationMatrix.GetPPSEinheitID. A result of -1 keeps the
							// zero-valued unit taken from GetMengeVar.
							if(mp.VariantenID > 1)
							{
								int ppsEinheitID = KalkulationMatrix.GetPPSEinheitID(mp.VariantenID);
								if (ppsEinheitID != -1)
								{
									einheit = new WertEinheit(mp.MaterialFaktor, EinheitenTabelle.GetEinheitByID(ppsEinheitID));
								}
							}
							// The base is the parent's target quantity when the material is tied
							// to the output quantity, and the parent's operation count otherwise.
							// The result is clamped at 0 and stored in both tables.
							WertEinheit weSollMenge = KalkulationMatrix.BerechneMaterialMenge(
								mp.MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße ? ((WertEinheit)mengen[fap.ID]).Wert : ((WertEinheit)mengenAG[fap.ID]).Wert,
								mp.GetMengeVar(),
								mp.MengeFix,
								einheit);
							if(weSollMenge.Wert < 0) weSollMenge.Wert = 0;
							mengen.Add(unterposition.ID,weSollMenge);
							mengenAG.Add(unterposition.ID,weSollMenge);
						}
					}
				}
				else if(unterposition.Typ == PositionsTyp.Technologie)
				{
					foreach(BaugruppenPosition bp in fap.TechPosition.BaugruppenCollection)
					{
						// Only assemblies that can be made in-house are calculated here. No unit
						// override is passed to BerechneMaterialMenge.
						if(bp.CanEigenleistung && unterposition.KomponentenID == bp.TechnologieID)
						{
							WertEinheit weSollMenge = KalkulationMatrix.BerechneMaterialMenge(
								bp.MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße ? ((WertEinheit)mengen[fap.ID]).Wert : ((WertEinheit)mengenAG[fap.ID]).Wert,
								bp.GetMengeVar(),
								bp.MengeFix,
								null);
							if(weSollMenge.Wert < 0) weSollMenge.Wert = 0;
							mengen.Add(unterposition.ID,weSollMenge);
							mengenAG.Add(unterposition.ID,weSollMenge);
						}
					}
				}
			}
		}
			
		/// <summary>
		/// Saving counterpart of BerechneMaterialMengenOhneSpeichern. It first sets the in-house or
		/// external quantity and the planned times on the position, like CalcValues does, and then
		/// writes material and assembly targets straight onto the subpositions. Unit handling uses
		/// ConvertToNoException instead of rebuilding each value.
		/// </summary>
		private void BerechneMaterialMengen(FertigungsauftragPosition fap) 
		{
			TechnologiePosition ptechpos = fap.TechPosition;
			fap.IstMenge.ConvertToNoException(fap.SollMenge.AktEinheit);
			fap.Nacharbeit.ConvertToNoException(fap.SollMenge.AktEinheit);
			fap.Mehrarbeit.ConvertToNoException(fap.SollMenge.AktEinheit);
			fap.MengeEF.ConvertToNoException(fap.SollMenge.AktEinheit);
			fap.MengeFF.ConvertToNoException(fap.SollMenge.AktEinheit);
			fap.MengeLager.ConvertToNoException(fap.SollMenge.AktEinheit);
			fap.Ausschuss.ConvertToNoException(fap.SollMenge.AktEinheit);
			fap.Entnahme.ConvertToNoException(fap.SollMenge.AktEinheit);
			fap.Eingelagert.ConvertToNoException(fap.SollMenge.AktEinheit);
			if (ptechpos.CanEigenleistung) {
				fap.MengeEF = fap.SollMenge;
				fap.MengeFF = new WertEinheit(0.0m, fap.SollMenge.AktEinheit);
				if (ptechpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null) {
					fap.SollZeit = ptechpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn * fap.MengeAGSoll;
				}
				if (ptechpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null) {
					fap.SollZeitMaschine = ptechpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch * fap.MengeAGSoll;
				}
				if (ptechpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null) {
					fap.RüstzeitSoll = ptechpos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS;
				}
			} else {
				fap.MengeFF = fap.SollMenge;
				fap.MengeEF = new WertEinheit(0.0m, fap.SollMenge.AktEinheit);
			}
			foreach (FertigungsauftragPosition unterposition in fap.UnterPositionen) {
				if (unterposition.Typ == PositionsTyp.Material) {
					foreach (MaterialPosition mp in fap.TechPosition.MaterialCollection) {
						if (unterposition.KomponentenID == mp.VariantenID) {
							if (mp.VariantenID == 1 && mp.MatZuOrdnungID != unterposition.TechPosMatZuordnungID)
								continue;
							WertEinheit einheit = new WertEinheit(0, mp.GetMengeVar().AktEinheit);
							if (mp.VariantenID > 1) {
								int ppsEinheitID = KalkulationMatrix.GetPPSEinheitID(mp.VariantenID);
								if (ppsEinheitID != -1) {
									einheit = new WertEinheit(mp.MaterialFaktor, EinheitenTabelle.GetEinheitByID(ppsEinheitID));
								}
							}
							// The same choice of base as in the non-saving variant, read from the
							// position's SollMenge and MengeAGSoll instead of from the hashtables.
							decimal menge = mp.MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße
								? fap.SollMenge.Wert
								: fap.MengeAGSoll;
							unterposition.SollMenge = KalkulationMatrix.BerechneMaterialMenge(
								menge,
								mp.GetMengeVar(),
								mp.MengeFix,
								einheit);
							if (unterposition.SollMenge.Wert < 0) unterposition.SollMenge.Wert = 0;
							unterposition.MengeLager = unterposition.SollMenge;

							unterposition.IstMenge.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Nacharbeit.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Mehrarbeit.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.MengeEF.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.MengeFF.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.MengeLager.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Ausschuss.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Entnahme.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Eingelagert.ConvertToNoException(unterposition.SollMenge.AktEinheit);

							unterposition.SetModified();
						}
					}
				} else if (unterposition.Typ == PositionsTyp.Technologie) {
					foreach (BaugruppenPosition bp in fap.TechPosition.BaugruppenCollection) {
						if (unterposition.KomponentenID == bp.TechnologieID) {
							decimal menge = bp.MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße
								? fap.SollMenge.Wert
								: fap.MengeAGSoll;
							unterposition.SollMenge = KalkulationMatrix.BerechneMaterialMenge(
								menge,
								bp.GetMengeVar(),
								bp.MengeFix,
								null);
							if (unterposition.SollMenge.Wert < 0) unterposition.SollMenge.Wert = 0;
							// In-house assemblies book their demand as MengeEF and bought-in ones
							// as MengeLager. Unlike the non-saving variant, every matching
							// assembly gets a target here.
							if (bp.CanEigenleistung) {
								unterposition.MengeEF = unterposition.SollMenge;
							} else if (bp.CanEinkauf) {
								unterposition.MengeLager = unterposition.SollMenge;
							}
							unterposition.IstMenge.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Nacharbeit.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Mehrarbeit.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.MengeEF.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.MengeFF.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.MengeLager.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Ausschuss.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Entnahme.ConvertToNoException(unterposition.SollMenge.AktEinheit);
							unterposition.Eingelagert.ConvertToNoException(unterposition.SollMenge.AktEinheit);

							unterposition.SetModified();
						}
					}
				}
			}
		}

		/// <summary>
		/// Berechnet die so genannte "Durchlaufzeit" eines Fertigungsauftrags beginnend bei 0 rückwärts, in Zeiteinheiten.
		/// Diese Methode ist für die Vornahme rekursiv von dem obersten Graphknoten aus aufzurufen.
		/// </summary>
		public uint BerechneDurchlaufzeit() {
			// Longest throughput time over all roots, each starting at time 0. Returns 0 for an
			// empty matrix.
			if (Nodes <= 0) return 0;
			uint durchlaufzeit = 0;
			int[] roots = Roots;
			for(int i = 0; i < roots.Length; i ++) {
				uint tmpDurchlaufzeit = BerechneDurchlaufzeit(roots[i], 0, 0);
				if (tmpDurchlaufzeit > durchlaufzeit) {
					durchlaufzeit = tmpDurchlaufzeit;
				}
			}
			return durchlaufzeit;
		}
		protected uint BerechneDurchlaufzeit(int node_index, uint start, uint prev_durchlaufzeit) {
			// Time for this node plus the longest path through its successors. A successor starts
			// once enough of this node's work is done to satisfy the percentage on the linking
			// edge. Unlike the other traversals, this one does not check for a null node.
			FertigungsauftragPosition kn = (FertigungsauftragPosition)this[node_index];
			TechnologiePosition tp = kn.TechPosition;

			uint durchlaufzeit = 0;
							
			uint tslohn = 0;
			uint tsmasch = 0;
			uint wartezeit = 0;
			uint transportzeit = 0;
			uint rüstzeit = 0;
			uint bearbeitungszeit = 0;
			// In-house times are converted to the unit with table ID 11, and the uint cast drops
			// their fractional part. Externally supplied positions take no time.
			if (!kn.TechPosition.CanFremdleistung) {
				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null) {
					tslohn = (uint)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				}
				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null) {
					tsmasch = (uint)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				}
				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null) {
					wartezeit = (uint)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				}
				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null) { 
					transportzeit = (uint)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				}
				if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null) {
					rüstzeit = (uint)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
				}
				// Machine unit time is used when set, otherwise labour unit time.
				if (tsmasch > 0) {
					bearbeitungszeit = tsmasch;
				} else {
					bearbeitungszeit = tslohn;
				}
				// Example: setup 5, unit time 2, MengeAGSoll 10, waiting 1 and transport 1 give 5
				// + 20 + 1 + 1 = 27.
				durchlaufzeit =
					rüstzeit +
					(uint)kn.MengeAGSoll * bearbeitungszeit +
					wartezeit +
					transportzeit;
			} else {
				WertEinheit we = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
				durchlaufzeit = (uint)we.Wert;
			}

			// A node that would finish no later than the time handed down from its predecessor
			// gets one more unit time on top of that time, so it never ends earlier.
			if (durchlaufzeit <= prev_durchlaufzeit) {
				durchlaufzeit = prev_durchlaufzeit + bearbeitungszeit;
			}
			// For an assembly node whose WaWi article matches an in-house assembly variant, the
			// sub-order found through GetUnterAuftrag gets both its wished start and its wished
			// finish set to today.
			if (kn.Typ == PositionsTyp.Technologie) {
				if (kn.TechPosition != null) {
					foreach (BaugruppenPosition bp in kn.TechPosition.BaugruppenCollection) {
						if (kn.WaWiArtikel != null && bp.VariantenID == kn.WaWiArtikel.VariantenID) {
							if (bp.CanEigenleistung) {
								Fertigungsauftrag faUnein = kn.FEAuftrag.GetUnterAuftrag(kn);
								if (faUnein != null) {
									faUnein.WunschFertig = new ZephirDate(DateTime.Today);
									faUnein.WunschStart = new ZephirDate(DateTime.Today);
								}
							}
						}
					}
				}
			}
			uint result = durchlaufzeit;
			int[] nextNodes = this.nextNodes(node_index);
			for (int i = 0; i < nextNodes.Length; i++) {
				uint andereDurchlaufzeit = 0;
				FertigungsauftragPosition kn2 = (FertigungsauftragPosition)this[nextNodes[i]];
				// Subtracting 1 restores the percentage stored in the matrix: a weight of 51 gives
				// 50.
				decimal kante = this[node_index, nextNodes[i]] - 1;
				if (kn.TechPosition.CanFremdleistung) {
					andereDurchlaufzeit = durchlaufzeit;
				} else {
					// Example: the successor needs 8 operations and the edge is 50 %, so 4 must be
					// done first. With setup 5, unit time 2, waiting 1 and transport 1, the
					// successor starts after 5 + 8 + 1 + 1 = 15. If the result is 0, one operation
					// is assumed.
					decimal soll = Math.Floor(kn2.MengeAGSoll * kante / 100.0m);
					if (soll > 0) {
						andereDurchlaufzeit = rüstzeit + (uint)soll * bearbeitungszeit + wartezeit + transportzeit;
					} else {
						andereDurchlaufzeit = rüstzeit + bearbeitungszeit + wartezeit + transportzeit;
					}
				}
				uint tmpStart = start + andereDurchlaufzeit;
				// The successor starts at the offset and receives the remainder of this node's
				// time as its lower bound, here 27 - 15 = 12. The path total is the successor's
				// result plus the offset, and the largest total over all successors is returned.
				uint tmpResult = BerechneDurchlaufzeit(nextNodes[i], tmpStart, durchlaufzeit - andereDurchlaufzeit);
				if (tmpResult + andereDurchlaufzeit > result) {
					result = tmpResult + andereDurchlaufzeit;
				}
			}
			return result;
		}
	}
}
