/*
 * Defines the planning modes and the abstract base for objects drawn on the scheduling board,
 * which subclasses fill in for layout, drawing and drag-and-drop of assignments. The static pens
 * are shared by every instance of every subclass. The virtual members give do-nothing defaults, so
 * a subclass overrides only what it supports: no assignment is found at a point, no related
 * assignments exist, and a drop plans nothing. Dispose only records that the object was disposed.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Planung.Technologien.Zeitplanung;
using System.Data;


namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte {
    public enum Planungmodus { Normal, Schnellplanung, Simulation };

    public abstract class FLSZeichenObjekte : IDisposable, ILeitstanddragable {

        /// <summary>
        /// Static and shared, so changing a property of this pen (colour, width) changes the
        /// drawing of every object that uses it, not just one.
        /// </summary>
        public static Pen penMarkiert =
            new Pen(
            new HatchBrush(
            HatchStyle.DarkDownwardDiagonal,
            Color.FromArgb(0, 255, 255),
            Color.FromArgb(64, 128, 255))
            );

        public static Pen penFixiert =
            new Pen(
            new HatchBrush(
            HatchStyle.BackwardDiagonal,
            Color.DimGray,
            Color.Cyan));

        /// <summary>
        /// One-pixel solid pens in fixed colours, created once when the class is first used and
        /// never replaced.
        /// </summary>
        public static Pen penBlack = new Pen(
            new SolidBrush(Color.Black),
            1.0F);
        public static Pen penRed = new Pen(
            new SolidBrush(Color.Red),
            1.0F);
        public static Pen penGreen = new Pen(
            new SolidBrush(Color.FromArgb(0, 160, 0)),
            1.0F);
        public static Pen penGray = new Pen(
            new SolidBrush(Color.DarkGray),
            1.0F);
        public static Pen penYellowishGray = new Pen(
            new SolidBrush(Color.FromArgb(230,230,168)),
            1.0F);
        public static Pen penBrownishGray = new Pen(
            new SolidBrush(Color.FromArgb(192,192,144)),
            1.0F);
        /// <summary>
        /// Three-pixel variants of the solid pens, likewise shared by all objects.
        /// </summary>
        public static Pen penRedThick = new Pen(
            new SolidBrush(Color.Red),
            3.0F);
        public static Pen penDarkRedThick = new Pen(
            new SolidBrush(Color.DarkRed),
            3.0F);

        public static Pen penBlueThick = new Pen(
            new SolidBrush(Color.Blue),
            3.0F);

        //Tools für den Operator
        public SolidBrush BGBrush;	//die Brush für den Hintergrund der Operation
        /// <summary>
        /// Internal so code in the same assembly can set it; everyone else reads it through the
        /// read-only ÜbersichtObjekt property.
        /// </summary>
        internal ÜbersichtObjekt übersichtObjekt;

        protected bool istBreit;
        protected int height;
        /// <summary>
        /// Starts at 1 and is exposed read-only through Zeilen; nothing in this base class changes
        /// it, so any other row count must come from a subclass.
        /// </summary>
        protected int zeilen = 1;
        protected bool disposed;
        protected ZeichnenPanel panel;

        public abstract int LocationY { get; set; }
        public abstract bool IstBreit { get; }
        public abstract int GetHeight(bool breit);
        public abstract void Remove(LeitstanddargDropItem item, feinzuordnung lefz);
        public abstract System.Collections.Generic.List<feinzuordnung> Zuordnungen { get;}
        public abstract List<FLSagMeldung> Meldungen{get;}

        //Draws itself
        public abstract void Draw(Graphics gDraw,
                                  int offsetX,
                                  int offsetY,
                                  int widthDrawPane,
                                  int heightDrawPane,
                                  int maxOffsetX,
                                  FLSAnzeigeObjekte anzeige);

        //Anzahl der benötigten Zeilen
        public int Zeilen{
            get {return zeilen;}
        }

        #region virtuellen Methoden, dürfen für eine Ressource/Material/Umlauf überschrieben werden
        public virtual void AktualisiereNachbarObjekte(List<feinzuordnung> nachbarObjekte) { }

        /// <summary>
        /// Returns the stored height field as is, which is 0 unless a subclass has set it.
        /// </summary>
        public virtual int GetCurrentHeight() { return height; }
        public ÜbersichtObjekt ÜbersichtObjekt {get {return übersichtObjekt;}}
        public virtual feinzuordnung GetZuordnung(int x, int y) {return null;}
        public virtual void InsertZuordnung(PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.feinzuordnung lefz) { }

        public virtual List<feinzuordnung> GetVerwandteZuordnungen(feinzuordnung fz) {
            return new List<feinzuordnung>();
        }

        public virtual List<feinzuordnung> ItemDrop(
            LeitstanddargDropItem item,
            int x,
            int y,
            int offsetX,
            int offsetY,
            int widthDrawPane,
            int heightDrawPane,
            int maxOffsetX,
            bool vorwärts,
            Planungmodus planungmodus,
            ref DataSet simulation,
            out bool exception)
        {
            // The default drop reports no exception and returns null instead of an empty list, so
            // callers must handle a null result.
            exception = false;
            return null;
        }
        
        public virtual void AktualisiereLefZuordnung(feinzuordnung fz) { }

        public virtual void Dispose() {
            // Only sets the flag; an override should call this or set disposed itself.
            disposed = true;
        }
        #endregion
    }
}
