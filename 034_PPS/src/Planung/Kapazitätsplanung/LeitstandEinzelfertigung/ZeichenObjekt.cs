/*
 * Defines the abstract base for objects that draw themselves onto a Graphics surface using scroll
 * offsets and a visible pane size, and that take part in drag and drop of LEFzuordnung entries.
 * Subclasses supply the position, the height and the actual drawing. This base holds the shared
 * pens, a background brush, the row count and a disposed flag. Most virtual members here are empty
 * defaults that return null, an empty list or nothing, so a subclass overrides only the hit-test,
 * insert or drop behaviour it supports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using DatabaseLibrary;
using PPS;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public abstract class ZeichenObjekt : IDisposable, ILeitstandEFdragable
    {
        /// <summary>
        /// These static pens are shared by every instance of every subclass, so changing one alters
        /// drawing everywhere; this one strokes with a two-colour diagonal hatch instead of a solid
        /// colour.
        /// </summary>
        public static Pen penMarkiert = new Pen(new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(0,255,255), Color.FromArgb(64, 128, 255)));
        public static Pen penBlack = new Pen(new SolidBrush(System.Drawing.Color.Black), 1);
        public static Pen penRed = new Pen(new SolidBrush(System.Drawing.Color.Red), 1);
        public static Pen penGreen = new Pen(new SolidBrush(System.Drawing.Color.FromArgb(0, 160, 0)), 1);
        public static Pen penGray = new Pen(new SolidBrush(System.Drawing.Color.DarkGray), 1);
        public static Pen penYellowishGray = new Pen(new SolidBrush(System.Drawing.Color.FromArgb(230, 230, 168)), 1);
        public static Pen penBrownishGray = new Pen(new SolidBrush(System.Drawing.Color.FromArgb(192, 192, 144)), 1);

        public static Pen penRedThick = new Pen(new SolidBrush(System.Drawing.Color.Red), 3);
        public static Pen penDarkRedThick = new Pen(new SolidBrush(System.Drawing.Color.DarkRed), 3);
        public static Pen penBlueThick = new Pen(new SolidBrush(Color.Blue), 3);

        /// <summary>
        /// Not assigned here; it stays null until a subclass or other code sets it.
        /// </summary>
        public SolidBrush BGBrush;

        internal ÜbersichtObjekt übersichtObjekt;
        /// <summary>
        /// Defaults are a wide layout and one row; Zeilen reports zeilen, so it returns 1 unless a
        /// subclass changes it.
        /// </summary>
        protected bool istBreit = true;
        /// <summary>
        /// Returned unchanged by GetCurrentHeight unless that method is overridden.
        /// </summary>
        protected int height;
        protected int zeilen = 1;

        // Um "Object disposed" Fehler zu vermeiden:
        protected bool disposed;

        protected ZeichenPanel panel;

        /// <summary>
        /// Protected so that only subclasses can construct; it sets nothing beyond the field
        /// initialisers.
        /// </summary>
        protected ZeichenObjekt() { }

        #region Abstrakte Methoden

        public abstract int LocationY { get; set; }
        public abstract bool IstBreit { get; }

        public abstract int GetHeight(bool breit);
        public abstract void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX);
        public abstract void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz);
        public abstract List<LEFzuordnung> Zuordnungen { get; }
        public abstract List<LEFagMeldung> Meldungen { get; }

        #endregion

        public int Zeilen
        {
            get { return zeilen; }
        }

        public virtual void AktualisiereNachbarObjekte(List<LEFzuordnung> nachbarObjekte) { }

        /// <summary>
        /// Gibt Höhe zurück, die genutzt wird
        /// </summary>
        public virtual int GetCurrentHeight()
        {
            return height;
        }

        public ÜbersichtObjekt ÜbersichtObjekt
        {
            get { return übersichtObjekt; }
        }

        /// <summary>
        /// The default hit test finds nothing, so callers get null for any point and must handle
        /// that.
        /// </summary>
        public virtual LEFzuordnung GetLEFzuordnung(int x, int y)
        {
            return null;
        }

        public virtual void InsertZuordnung(LEFzuordnung lefz) { }

        /// <summary>
        /// Gibt LeftZuordnungen zurück, die verwandt mit lefz sind
        /// </summary>
        public virtual List<LEFzuordnung> GetVerwandteZuordnungen(LEFzuordnung lefz)
        {
            // Returns a new empty list on each call, so a caller may add to it without affecting
            // shared state.
            return new List<LEFzuordnung>();
        }

        /// <summary>
        /// Wird aufgerufen, wenn etwas von der Gruppenauslastung fallengelassen wird.
        /// In exception wird mitgeteilt, ob ein Fehlerfall eingetreten ist
        /// </summary>
        public virtual List<LEFzuordnung> ItemDrop(LeitstandEFdragDropItem item, int x, int y, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX, bool vorwärts, out bool exception)
        {
            // The default drop reports no error and returns null, meaning no assignments were
            // produced; callers must check for null before iterating.
            exception = false;
            return null;
        }

        public virtual void AktualisiereLefZuordnung(LEFzuordnung lefz) { }

        #region Auflösung

        public virtual void Dispose()
        {
            // Only sets the flag; overrides that free more resources should call this base so that
            // disposed still becomes true.
            this.disposed = true;
        }

        #endregion
    }
}
