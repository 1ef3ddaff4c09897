/*
 * Keeps the ordered positions of a document (IBeleg) in one list, with an optional parallel index
 * of the article positions among them. PositionsCollection owns that list. Its out-parameter
 * constructor creates an ArtikelPositionsCollection over the same List instance and routes article
 * positions through it on add, insert, move, remove, clear and sort, so the article list and its
 * per-type ID dictionaries follow the shared list. ArtikelPositionsCollection rebuilds its article
 * list from the shared list after each reordering. It holds positions with ID 0 apart until
 * Register files them by ID. PosViewCollection and PosViewCollectionEx give views filtered by
 * SuperPosTag, built anew from the live list on each access.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using DatabaseLibrary;

using WaWi.Belege.Interfaces;

using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Base
{
  public class PositionsCollection
  {
    private readonly IBeleg beleg;
    protected readonly List<IPosition> positionen;
    /// <summary>
    /// Null unless the out-parameter constructor ran; every routing decision below checks this
    /// first.
    /// </summary>
    private readonly ArtikelPositionsCollection artPosCollBase;


    public PositionsCollection(IBeleg Beleg)
    {
      positionen = new List<IPosition>();
      beleg = Beleg ?? throw new ArgumentNullException();
      artPosCollBase = null;
    }
    /// <summary>
    /// A null Beleg does not escape as an exception here: it is caught, the out parameter is set to
    /// null, and the instance is left without a Beleg and without an article sub-collection.
    /// </summary>
    public PositionsCollection(IBeleg Beleg, out ArtikelPositionsCollection Artikelpositionen)
    {
      positionen = new List<IPosition>();
      try
      {
        beleg = Beleg ?? throw new ArgumentNullException();
      }
      catch (Exception ex)
      {
        _ = ex.Message;
        Artikelpositionen = null;
        return;
      }
      // The sub-collection receives the same list instance, not a copy, so its changes are seen
      // directly through positionen.
      artPosCollBase = new ArtikelPositionsCollection(beleg, positionen);
      Artikelpositionen = artPosCollBase;
    }


    /// <summary>
    /// Article positions go through the sub-collection, which appends to both its own list and
    /// positionen. In either branch the result is the new count of the shared list, not an index.
    /// </summary>
    public int Add(IPosition Item)
    {
      if ((artPosCollBase != null) && (Item is IArtikelPosition))
        return artPosCollBase.Add(Item as IArtikelPosition);
      else
      {
        positionen.Add(Item);
        return positionen.Count;
      }
    }
    public void Clear()
    {
      // With a sub-collection present, its Clear empties positionen as well as its own lists and
      // dictionaries.
      if (artPosCollBase == null)
        positionen.Clear();
      else
        artPosCollBase.Clear();
    }
    /// <summary>
    /// Linear scan that returns the first position with a matching ID, or null when none matches.
    /// </summary>
    public IPosition GetByID(int ID)
    {
      foreach (IPosition pos in positionen)
        if (pos.ID == ID)
          return pos;

      return null;
    }
    public IEnumerator<IPosition> GetEnumerator()
    {
      return positionen.GetEnumerator();
    }
    public ArtikelPositionsCollection GetArtikelPositionCollection()
    {
      return artPosCollBase;
    }
    /// <summary>
    /// Tries an Equals/reference match first, then falls back to the first position with the same
    /// ID. Example: a different instance with ID 12, where ID 12 sits third in the list, yields 2.
    /// </summary>
    public int IndexOf(IPosition Item)
    {
      int Index = positionen.IndexOf(Item);

      if (Index >= 0)
        return Index;

      else
      {
        int ID = Item.ID;
        Index = -1;

        foreach (IPosition pos in positionen)
        {
          Index++;

          if (ID == pos.ID)
            return Index;
        }

        return -1;
      }
    }
    /// <summary>
    /// Index refers to the shared list; the sub-collection inserts there and then rebuilds its
    /// article list.
    /// </summary>
    public void Insert(int Index, IPosition Item)
    {
      if (artPosCollBase == null)
        positionen.Insert(Index, Item);
      else if (Item is IArtikelPosition)
        artPosCollBase.Insert(Index, Item as IArtikelPosition);
      else
        positionen.Insert(Index, Item);
    }
    /// <summary>
    /// Index is applied after the item has been removed, so it refers to the shortened list.
    /// </summary>
    public bool MoveTo(IPosition Item, int Index)
    {
      if ((artPosCollBase != null) && (Item is IArtikelPosition))
        return artPosCollBase.MoveTo(Item as IArtikelPosition, Index);
      else if (positionen.Contains(Item))
      {
        positionen.Remove(Item);
        positionen.Insert(Index, Item);
        return true;
      }
      return false;
    }
    /// <summary>
    /// Article positions must leave through the sub-collection so that its ID dictionaries drop
    /// them too.
    /// </summary>
    public bool Remove(IPosition Item)
    {
      return (artPosCollBase != null) ? (Item is IArtikelPosition) ? artPosCollBase.Remove(Item as IArtikelPosition) : positionen.Remove(Item) : positionen.Remove(Item);
    }
    public bool RemoveID(int ID)
    {
      IPosition Item = GetByID(ID);

      return (Item != null) && Remove(Item);
    }
    public void RemoveAt(int Index)
    {
      // The position is read first to decide the routing. The sub-collection removes by the same
      // shared-list index.
      IPosition pos = positionen[Index];
      if ((artPosCollBase != null) && (pos is IArtikelPosition))
        artPosCollBase.RemoveAt(Index, pos as IArtikelPosition);
      else
        positionen.RemoveAt(Index);
    }
    public void Sort(Comparison<IPosition> comparison)
    {
      // The shared list is sorted directly only when IstGaebBeleg is false and either no
      // sub-collection exists or the manual-position-number print flag is set. Otherwise the
      // sub-collection sorts, which also rebuilds its article list.
      if ((artPosCollBase == null) || ((beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0))
      {
        if (!beleg.IstGaebBeleg)
        {
          positionen.Sort(comparison);
          return;
        }
      }
      artPosCollBase.Sort(comparison);
    }
    public IPosition[] ToCloneArray()
    {
      // Yields a separate array holding the same position references; the positions themselves are
      // shared.
      return positionen.ToArray().Clone() as IPosition[];
    }


    /// <summary>
    /// Live list, used by PosViewCollectionEx to filter and edit positions directly.
    /// </summary>
    internal List<IPosition> Internal_Positionen
    {
      get
      {
        return positionen;
      }
    }


    public IBeleg Beleg
    {
      get
      {
        return beleg;
      }
    }
    public int Count
    {
      get
      {
        return positionen.Count;
      }
    }
    public virtual IPosition this[int Index]
    {
      get
      {
        return positionen[Index];
      }
      set
      {
      }
    }

  }

  /// <summary>
  /// Index over the article positions of a shared position list. artikelpositionen mirrors the
  /// article entries of positionen in the same order. Positions with a nonzero ID are kept in the
  /// dictionary for their concrete type; positions with ID 0 are kept in artikelpositionenID0.
  /// </summary>
  public class ArtikelPositionsCollection : System.Collections.Generic.IEnumerable<IArtikelPosition>
  {
    private readonly IBeleg beleg;
    private readonly List<IPosition> positionen;
    protected readonly List<IArtikelPosition> artikelpositionen;
    private readonly List<IArtikelPosition> artikelpositionenID0;
    private readonly ZDictionary<int, BasisArtikelPosition> dictArtPositionen_B;
    private readonly ZDictionary<int, FolgeArtikelPosition> dictArtPositionen_F;
    /// <summary>
    /// Keyed by BelegPositionsNummerAlternativ; it is only consulted and trimmed when a
    /// FolgeArtikelPosition is removed.
    /// </summary>
    private readonly ZDictionary<string, SuperPosition> dictArtPositionen_S;
    private readonly ZDictionary<int, Artikel_aus_DB> dictArtPositionen_X;


    private ArtikelPositionsCollection(List<IPosition> Positionen, IBeleg Beleg)
    {
      if ((Beleg == null) || (Positionen == null))
        throw new ArgumentNullException();

      beleg = Beleg;
      positionen = Positionen;
      artikelpositionen = new List<IArtikelPosition>();
      artikelpositionenID0 = new List<IArtikelPosition>();
      dictArtPositionen_B = new ZDictionary<int, BasisArtikelPosition>();
      dictArtPositionen_F = new ZDictionary<int, FolgeArtikelPosition>();
      dictArtPositionen_S = new ZDictionary<string, SuperPosition>();
      dictArtPositionen_X = new ZDictionary<int, Artikel_aus_DB>();
    }
    /// <summary>
    /// Positions already in the list enter the article list, but only those with a nonzero ID are
    /// indexed. Existing ID-0 positions are not placed in artikelpositionenID0.
    /// </summary>
    protected internal ArtikelPositionsCollection(IBeleg Beleg, List<IPosition> Positionen): this(Positionen, Beleg)
    {
      if (positionen.Count > 0)
      {
        Pos2ArtPos();
        foreach(IArtikelPosition APos in artikelpositionen)
          if (APos.ID != 0)
            Add_BF(APos);
      }
    }


    /// <summary>
    /// A duplicate FolgeArtikelPosition ID is skipped silently, while the other types are added
    /// without a check. Any other position type raises ArgumentException.
    /// </summary>
    private void Add_BF(IArtikelPosition APos)
    {
      if (APos is BasisArtikelPosition B)
        dictArtPositionen_B.Add(APos.ID, B);
      else if (APos is FolgeArtikelPosition F)
      {
        if (!dictArtPositionen_F.ContainsKey(APos.ID))
          dictArtPositionen_F.Add(APos.ID, F);
      }
      else if (APos is Artikel_aus_DB X)
        dictArtPositionen_X.Add(APos.ID, X);
      else
        throw new ArgumentException("Unbekannter Positionstyp.");
    }
    private bool Contains_BF(IArtikelPosition APos)
    {
      return (APos is BasisArtikelPosition) ? dictArtPositionen_B.ContainsKey(APos.ID) : (APos is FolgeArtikelPosition) ? dictArtPositionen_F.ContainsKey(APos.ID) : (APos is Artikel_aus_DB) ? dictArtPositionen_X.ContainsKey(APos.ID) : throw new ArgumentException("Unbekannter Positionstyp.");
    }
    /// <summary>
    /// For a FolgeArtikelPosition in a GAEB document (IstGaebBeleg), its ID is also taken out of
    /// the SuperPosition stored under its alternative position number. That SuperPosition is
    /// dropped once it becomes empty.
    /// </summary>
    private bool Remove_BF(IArtikelPosition APos)
    {
      if (APos is BasisArtikelPosition AB)
        return dictArtPositionen_B.Remove(AB.ID);
      else if (APos is FolgeArtikelPosition AF)
      {
        if ((APos.Beleg?.IstGaebBeleg ?? false) && dictArtPositionen_S.Count > 0 && dictArtPositionen_S.TryGetValue(APos.BelegPositionsNummerAlternativ, out SuperPosition SuperPos))
        {
          SuperPos.Remove(AF.ID);
          if (SuperPos.Count == 0)
            dictArtPositionen_S.Remove(AF.BelegPositionsNummerAlternativ);
        }
        return dictArtPositionen_F.Remove(AF.ID);
      }
      else if (APos is Artikel_aus_DB AX)
        return dictArtPositionen_X.Remove(AX.ID);
      else
        throw new ArgumentException("Unbekannter Positionstyp.");
    }
    /// <summary>
    /// Rebuilds the article list in shared-list order. It must run after any insert, move or sort
    /// on positionen, or indexer and enumeration order would drift.
    /// </summary>
    private void Pos2ArtPos()
    {
      artikelpositionen.Clear();
      foreach (IPosition pos in positionen)
        if (pos is IArtikelPosition artpos)
          artikelpositionen.Add(artpos);
    }


    /// <summary>
    /// Positions of another document (compared by Beleg ID) are rejected. The return value counts
    /// all positions. Example: with three positions of which one is an article, adding returns 4.
    /// </summary>
    public int Add(IArtikelPosition Item)
    {
      if (beleg.ID != Item.Beleg.ID)
        throw new ArgumentException("Abweichender Beleg.");

      artikelpositionen.Add(Item);
      positionen.Add(Item);

      if (Item.ID == 0)
        artikelpositionenID0.Add(Item);
      else
        Add_BF(Item);

      return positionen.Count;
    }
    public void Clear()
    {
      artikelpositionen.Clear();
      artikelpositionenID0.Clear();
      dictArtPositionen_B.Clear();
      dictArtPositionen_F.Clear();
      dictArtPositionen_S.Clear();
      dictArtPositionen_X.Clear();
      // Clearing positionen also empties the owning PositionsCollection, since the list is shared.
      positionen.Clear();
    }
    /// <summary>
    /// ID 0 returns the first pending position or null. Otherwise only the B or F dictionary is
    /// read, so Artikel_aus_DB positions are not found here.
    /// </summary>
    public IArtikelPosition GetByID(int ID, bool IstBasisArtikelPosition)
    {
      if (ID == 0)
        return artikelpositionenID0.Count > 0 ? artikelpositionenID0[0] : null;
      else if (IstBasisArtikelPosition)
        return dictArtPositionen_B[ID];
      else 
        return dictArtPositionen_F[ID];
    }
    /// <summary>
    /// The result is an index into the article list, which differs from the shared-list index when
    /// non-article positions come first.
    /// </summary>
    public int IndexOf(IArtikelPosition Item)
    {
      if (beleg.ID != Item.Beleg.ID)
        throw new ArgumentException("Abweichender Beleg.");

      return artikelpositionen.IndexOf(Item);
    }
    /// <summary>
    /// Index is a shared-list index. The article list is rebuilt afterwards instead of being
    /// inserted into, because its matching index is not known.
    /// </summary>
    public int Insert(int Index, IArtikelPosition Item)
    {
      if (beleg.ID != Item.Beleg.ID)
        throw new ArgumentException("Abweichender Beleg.");

      if (Item.ID == 0)
        artikelpositionenID0.Add(Item);
      else
        Add_BF(Item);

      positionen.Insert(Index, Item);
      Pos2ArtPos();

      return positionen.Count;
    }
    public bool MoveTo(IArtikelPosition Item, int Index)
    {
      if (positionen.Contains(Item))
      {
        positionen.Remove(Item);
        positionen.Insert(Index, Item);
        Pos2ArtPos();
        return true;
      }
      return false;
    }
    /// <summary>
    /// Call once a position's ID has become nonzero. If it is still pending, it moves from the ID-0
    /// list into its dictionary. If it is unknown, it is added as a new position. A position still
    /// at ID 0 is ignored.
    /// </summary>
    public void Register(IArtikelPosition Item)
    {
      if (beleg.ID != Item.Beleg.ID)
        throw new ArgumentException("Abweichender Beleg.");

      if (Item.ID != 0)
      {
        int Index = artikelpositionenID0.IndexOf(Item);

        if (Index == -1)
        {
          if (!Contains_BF(Item))
            Add(Item);
        }
        else
        {
          artikelpositionenID0.RemoveAt(Index);
          Add_BF(Item);
        }
      }
    }
    public bool Remove(IArtikelPosition Item)
    {
      if (beleg.ID != Item.Beleg.ID)
        throw new ArgumentException("Abweichender Beleg.");

      bool P0 = false;

      // A position whose ID getter throws is treated as pending and removed from the ID-0 list;
      // any other position goes through the dictionaries.
      try
      {
        _ = Item.ID;
      }
      catch
      {
        P0 = true;
      }

      // The non-short-circuit & runs all three removals. The result is true only if each
      // succeeded, so a position missing from its dictionary still leaves both lists and yet
      // reports false.
      return (P0 ? artikelpositionenID0.Remove(Item) : Remove_BF(Item)) & artikelpositionen.Remove(Item) & positionen.Remove(Item);
    }
    public void RemoveAt(int Index)
    {
      // The position at the shared-list index must be an article, otherwise
      // IndexOutOfRangeException is thrown.
      if ((positionen[Index] is IArtikelPosition Item) == false)
        throw new IndexOutOfRangeException();

      positionen.RemoveAt(Index);
      artikelpositionen.Remove(Item);

      if (Item.ID == 0)
        artikelpositionenID0.Remove(Item);
      else
        Remove_BF(Item);
    }
    /// <summary>
    /// Index is the shared-list index of Item, and the caller must ensure they match. An Item
    /// without a Beleg leaves everything unchanged.
    /// </summary>
    public void RemoveAt(int Index, IArtikelPosition Item)
    {
      if (Item == null)
        throw new ArgumentNullException();

      if (Item.Beleg != null)
      {
        if (beleg.ID != Item.Beleg.ID)
          throw new ArgumentException("Abweichender Beleg.");

        positionen.RemoveAt(Index);
        artikelpositionen.Remove(Item);

        if (Item.ID == 0)
          artikelpositionenID0.Remove(Item);
        else
          Remove_BF(Item);
      }
    }
    /// <summary>
    /// ID 0 takes the oldest pending position. While the Artikel_aus_DB dictionary is empty, the
    /// flag chooses between the B and F dictionaries. Otherwise only the Artikel_aus_DB dictionary
    /// is searched. Unlike Remove, this path does not touch the SuperPosition index.
    /// </summary>
    public bool RemoveID(int ID, bool IstBasisArtikelPosition)
    {
      IArtikelPosition Item = null;

      if (ID == 0)
      {
        if (artikelpositionenID0.Count > 0)
        {
          Item = artikelpositionenID0[0];
          artikelpositionenID0.RemoveAt(0);
        }
      }
      else if (dictArtPositionen_X.Count == 0)
      {
        if (IstBasisArtikelPosition)
        {
          if (dictArtPositionen_B.TryGetValue(ID, out BasisArtikelPosition BaPos))
          {
            dictArtPositionen_B.Remove(BaPos.ID);
            Item = BaPos;
          }
        }
        else
        {
          if (dictArtPositionen_F.TryGetValue(ID, out FolgeArtikelPosition FoPos))
          {
            dictArtPositionen_F.Remove(FoPos.ID);
            Item = FoPos;
          }
        }
      }
      else if (dictArtPositionen_X.TryGetValue(ID, out Artikel_aus_DB Ar))
      {
        dictArtPositionen_X.Remove(Ar.ID);
        Item = Ar;
      }

      return (Item != null) && (artikelpositionen.Remove(Item) & positionen.Remove(Item));
    }
    public void Sort(Comparison<IPosition> comparison)
    {
      positionen.Sort(comparison);
      Pos2ArtPos();
    }
    public IArtikelPosition[] ToCloneArray()
    {
      IArtikelPosition[] a = new IArtikelPosition[artikelpositionen.Count];
      artikelpositionen.CopyTo(a, 0);
      return a;
    }
    /// <summary>
    /// ID is the key the position is currently filed under. The entry found there is also stored
    /// under Item.ID, and Item then takes the old entry's place in both lists. If no entry is
    /// found, nothing changes.
    /// </summary>
    internal void UpdateItem(int ID, IArtikelPosition Item)
    {
      if (beleg.ID != Item.Beleg.ID)
        throw new ArgumentException("Abweichender Beleg.");

      IArtikelPosition ArtPos = null;

      if (Item is BasisArtikelPosition)
      {
        if (dictArtPositionen_B.TryGetValue(ID, out BasisArtikelPosition baPos))
        {
          dictArtPositionen_B[Item.ID] = baPos;
          ArtPos = baPos;
        }
      }
      else if (Item is FolgeArtikelPosition)
      {
        if (dictArtPositionen_F.TryGetValue(ID, out FolgeArtikelPosition foPos))
        {
          dictArtPositionen_F[Item.ID] = foPos;
          ArtPos = foPos;
        }
      }
      else if (Item is Artikel_aus_DB)
      {
        if (dictArtPositionen_X.TryGetValue(ID, out Artikel_aus_DB Arti))
        {
          dictArtPositionen_X[Item.ID] = Arti;
          ArtPos = Arti;
        }
      }
      else
        throw new ArgumentException("Unbekannter Positionstyp.");

      if (ArtPos != null)
      {
        artikelpositionen[artikelpositionen.IndexOf(ArtPos)] = Item;
        positionen[positionen.IndexOf(ArtPos)] = Item;
      }
    }


    public IBeleg Beleg
    {
      get
      {
        return beleg;
      }
    }
    /// <summary>
    /// Counts article positions only; PositionsCollection.Count counts all positions.
    /// </summary>
    public int Count
    {
      get
      {
        return artikelpositionen.Count;
      }
    }
    public virtual IArtikelPosition this[int Index]
    {
      get
      {
        return artikelpositionen[Index];
      }
    }
    public virtual IArtikelPosition GetAtView(int Index)
    {
      return artikelpositionen[Index];
    }
    /// <summary>
    /// Read-only wrapper over the live article list, so it reflects later changes.
    /// </summary>
    public ReadOnlyCollection<IArtikelPosition> Items
    {
      get
      {
        return artikelpositionen.AsReadOnly();
      }
    }
    [Obsolete]
    public bool ROCK_ME_AMADEUS
    {
      get
      {
        return true;
      }
    }


    #region Schnittstelle
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
    public IEnumerator<IArtikelPosition> GetEnumerator()
    {
      return artikelpositionen.GetEnumerator();
    }
    #endregion
  }

  /// <summary>
  /// The indexer counts only positions with SuperPosTag &lt;= 0. The filtered list is rebuilt on
  /// every access, so each lookup scans all positions.
  /// </summary>
  public class PosViewCollection : PositionsCollection
  {
    public PosViewCollection(IBeleg Beleg) : base(Beleg)
    {
    }

    public PosViewCollection(IBeleg Beleg, out ArtikelPositionsCollection Artikelpositionen) : base(Beleg, out Artikelpositionen)
    {
    }

    public override IPosition this[int Index]
    {
      get
      {
        return positionen.FindAll(PosViewCollectionEx.FindAll_Super)[Index];
      }
      set
      {
      }
    }
  }

  /// <summary>
  /// Mode 1 shows positions with SuperPosTag &gt;= 0, and any other mode shows those &lt;= 0. A tag
  /// of 0 appears in both views. Example: tags -1, 0, 2 give [0, 2] in mode 1 and [-1, 0]
  /// otherwise.
  /// </summary>
  public class PosViewCollectionEx
  {
    public static bool FindAll_Std(IPosition Pos)
    {
      return Pos.SuperPosTag >= 0;
    }
    public static bool FindAll_Super(IPosition Pos)
    {
      return Pos.SuperPosTag <= 0;
    }


    private readonly PositionsCollection collection;
    private readonly int modus = 1;


    public PosViewCollectionEx(PositionsCollection Collection, int Modus)
    {
      modus = Modus;
      collection = Collection;
    }


    /// <summary>
    /// Returns a new filtered list on each read. Changes to this list do not reach the collection.
    /// </summary>
    private List<IPosition> liste
    {
      get
      {
        return modus != 1 ? collection.Internal_Positionen.FindAll(PosViewCollectionEx.FindAll_Super) : collection.Internal_Positionen.FindAll(PosViewCollectionEx.FindAll_Std);
      }
    }
    public IPosition this[int Index]
    {
      get
      {
        return liste[Index];
      }
    }
    public int Count
    {
      get
      {
        return liste.Count;
      }
    }
    /// <summary>
    /// The result is an index into the filtered view, not into the full list.
    /// </summary>
    public int IndexOf(IPosition Item)
    {
      return liste.IndexOf(Item);
    }
    public void Add(IPosition Item)
    {
      liste.Add(Item);
    }
    /// <summary>
    /// Index refers to the full list, and the position bypasses the article sub-collection, so its
    /// dictionaries do not learn of it.
    /// </summary>
    public void Insert(int Index, IPosition Item)
    {
      collection.Internal_Positionen.Insert(Index, Item);
    }
    public bool MoveTo(IPosition Item, int Index)
    {
      if (liste.Contains(Item))
      {
        liste.Remove(Item);
        liste.Insert(Index, Item);
        return true;
      }
      return false;
    }
    /// <summary>
    /// Removes directly from the full list without updating the article sub-collection.
    /// </summary>
    public bool Remove(IPosition Item)
    {
      return collection.Internal_Positionen.Remove(Item);
    }
  }

  public class ArtPosViewCollection : ArtikelPositionsCollection
  {
    protected internal ArtPosViewCollection(IBeleg Beleg, List<IPosition> Positionen) : base(Beleg, Positionen)
    {
    }


    /// <summary>
    /// Reads the same article list as the base indexer, by way of GetAtView.
    /// </summary>
    public override IArtikelPosition this[int Index]
    {
      get
      {
        return base.GetAtView(Index);
      }
    }
  }
}
