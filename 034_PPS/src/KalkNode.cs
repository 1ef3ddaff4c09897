/*
 * Holds one node of a production calculation, tying a technology position and its calculation
 * basis to the assembly position above it. The node also carries whether it is made in-house,
 * bought in or taken from stock. The references and the production type are fixed at construction.
 * Operation count, target quantity and start and end times are set later by callers.
 */
using Plan = PPS.Planung.Technologien;
using KalkDaten = PPS.Planung.Technologien.Kalkulation.Datenklassen;
using Wunit = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit;
using PPS;

namespace PPS {
public class KalkNode {
  public enum ProduktionsTyp {
    Eigenfertigung,
    Fremdfertigung,
    Lagerentnahme
  }

  /// <summary>
  /// Internal, so code in the same assembly can mark the node as calculated; this class itself
  /// never sets it.
  /// </summary>
  internal bool kalkuliert;
  private readonly Plan.PositionenUndCollections.TechnologiePosition techPos;
  private readonly KalkDaten.KalkAGGrundlagen kalkAgGrundl;
  private readonly Plan.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition oberBGPos;
  private decimal arbeitsgänge;
  private Wunit sollmenge;
  private uint start_time;
  private uint end_time;
  private readonly ProduktionsTyp typ;

  /// <summary>
  /// Stores the given references as they are, without null checks.
  /// </summary>
  public KalkNode(Plan.PositionenUndCollections.TechnologiePosition techPos,
		  KalkDaten.KalkAGGrundlagen kalkAGGrundl, 
		  Plan.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgPos,
		  ProduktionsTyp typ) {
    this.techPos = techPos;
    this.kalkAgGrundl = kalkAGGrundl;
    this.oberBGPos = bgPos;
    this.typ = typ;
  }
  /// <summary>
  /// Yields 0 instead of throwing when the node was built without KalkAGGrundlagen.
  /// </summary>
  public int KalkID {
    get {
      if (this.kalkAgGrundl == null) return 0;
      return this.kalkAgGrundl.ID;
    }
  }
  public Plan.PositionenUndCollections.TechnologiePosition TechPos {
    get { return this.techPos; }
  }
  public KalkDaten.KalkAGGrundlagen KalkAGGrundlagen {
    get { return this.kalkAgGrundl; }
  }
  public Plan.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition OberBGPos {
    get { return this.oberBGPos; }
  }
  public ProduktionsTyp Typ {
    get { return this.typ; }
  }
  public decimal Arbeitsgänge {
    get { return this.arbeitsgänge; }
    set { this.arbeitsgänge = value; }
  }
  public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit SollMenge {
    get { return this.sollmenge; }
    set { this.sollmenge = value; }
  }
  /// <summary>
  /// Unsigned, so it can't go negative; this class does not tie StartZeit to EndeZeit.
  /// </summary>
  public uint StartZeit {
    get { return this.start_time; }
    set { this.start_time = value; }
  }
  public uint EndeZeit {
    get { return this.end_time; }
    set { this.end_time = value; }
  }
}
}
