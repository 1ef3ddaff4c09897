/*
 * Enumerations and pair structs for comparing database definitions; each pair holds two
 * definitions, N and A, with a status tag.
 */
using System;

namespace PrinoZa
{
public enum Datatype
  { TinyInt, SmallInt, MediumInt, Int, BigInt,
    Float, Double, Decimal,	Date, Time,
    DateTime, TimeStamp, Year, Char, VarChar,
    TinyText, Text, MediumText, LongText, TinyBlob,
    Blob, MediumBlob, LongBlob };
public enum Engine
  { InnoDB, MyISAM, BDB, HEAP, ISAM, MERGE, MRG_MyISAM };
public enum Integrity
  { None, Restrict, Cascade, SetNull, SetDefault };
/// <summary>
/// Flag values combine: KeyIdx is Keys|Indices = 6, Table is 1&lt;&lt;4 = 16, and Full is
/// 1|2|4|8|16 = 31.
/// </summary>
[Flags]
  public enum PairStatus { None = 0, Fields = 1, Keys = 2, Indices = 4,
                           Constr = 8, KeyIdx = Keys|Indices,
                           Table = 1<<4,
                           Full = Fields|Keys|Indices|Constr|Table };
public enum KeyType { Unknown, Primary, Alternate, Foreign,
		      Reference, Unique, Fulltext, Index };
public enum StatusTag
  { None, Checked, Equal, Not_Equal, Add, Drop, Modify, Rename };

internal struct Def { public string defintition;
		      public System.Collections.ArrayList mengen; }

public struct Field_Pair
  { public FieldDef N, A;
    public StatusTag Tag; }

public struct Key_Pair
  { public KeyDef  N, A;
    public StatusTag Tag; }

public struct Constraint_Pair
  { public ConstraintDef N, A;
    public StatusTag Tag; }


/// <summary>
/// Groups a table's pair with the pairs of its fields, keys and constraints, and PStat holds
/// PairStatus flags naming these parts.
/// </summary>
public struct Table_Pair
  { public TableDef N, A;
    public Field_Pair[] FP;
    public Key_Pair[] KP;
    public Constraint_Pair[] CP;
    public StatusTag Tag;
    public PairStatus PStat;
     }
}
