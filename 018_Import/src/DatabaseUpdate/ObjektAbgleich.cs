/*
 * Declares value types that each pair two table, field, key or constraint definitions with a
 * StatusTag, and enums for pair status, key kinds, column data types, storage engines and
 * integrity actions. Table_Pair also carries arrays of the field, key and constraint pairs and a
 * PairStatus.
 */
namespace DatabaseUpdate {
    using System;
    using System.Windows.Forms;
    using WindowsControlLibrary.Globalization;

    public struct Table_Pair {
        public TableDef N;
        public TableDef A;
        public Field_Pair [] FP;
        public Key_Pair[] KP;
        public Constraint_Pair[] CP;
        public StatusTag Tag;
        public PairStatus PStat;
    }

    public struct Constraint_Pair {
        public ConstraintDef N;
        public ConstraintDef A;
        public StatusTag Tag;
    }
    public struct Key_Pair {
        public KeyDef N;
        public KeyDef A;
        public StatusTag Tag;
    }

    public struct Field_Pair {
        public FieldDef N;
        public FieldDef A;
        public StatusTag Tag;
    }

    public enum StatusTag {
        None,
        Checked,
        Equal,
        Not_Equal,
        Add,
        Drop,
        Modify,
        Rename
    }

    /// <summary>
    /// Flags lets PairStatus values combine, and each basic value occupies its own bit.
    /// </summary>
    [Flags]
    public enum PairStatus {
        None = 0x00,
        Fields = 0x01,
        Keys = 0x02,
        Indices = 0x04,
        Constr = 0x08,
        /// <summary>
        /// KeyIdx is Keys combined with Indices: 0x02 | 0x04 = 0x06.
        /// </summary>
        KeyIdx = 0x06,
        Table = 0x10,
        /// <summary>
        /// Full sets all five bits: 0x01 + 0x02 + 0x04 + 0x08 + 0x10 = 0x1F.
        /// </summary>
        Full = 0x1F
    }

    public enum KeyType {
        Unknown,
        Primary,
        Alternate,
        Foreign,
        Reference,
        Unique,
        Fulltext,
        Index
    }
    public enum Datatype {
        TinyInt, SmallInt, MediumInt, Int, BigInt,
        Float, Double,
        Decimal,
        Date, Time, DateTime, TimeStamp, Year,
        Char, VarChar, TinyText, Text, MediumText, LongText, TinyBlob, Blob, MediumBlob, LongBlob
    };

    public enum Engine {
        InnoDB,
        MyISAM,
        BDB,
        HEAP, ISAM, MERGE, MRG_MyISAM
    }

    public enum Integrity {
        None,
        Restrict,
        Cascade,
        SetNull,
        SetDefault
    }
}
