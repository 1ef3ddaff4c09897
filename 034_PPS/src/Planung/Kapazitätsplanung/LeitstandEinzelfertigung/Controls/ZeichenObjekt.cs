/*
 * Provides the abstract base for drawable objects on a ZeichenPanel, sharing static pens and
 * holding a background brush, height, row count and a dispose flag. Derived classes supply
 * position, height per width mode, drawing and the lists of LEFzuordnung and LEFagMeldung entries.
 * The drag-and-drop members of ILeitstandEFdragable get do-nothing defaults here, so a subclass
 * overrides only those it supports.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls  
{
	public  abstract class ZeichenObjekt : IDisposable, ILeitstandEFdragable
	{
		/// <summary>
		/// These static pens are shared by every instance and are never disposed here, so disposing
		/// one from any object would affect all others.
		/// </summary>
		public static Pen penMarkiert = new Pen(new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(0,255,255), Color.FromArgb(64, 128, 255)));
		public static Pen penBlack = new Pen(new SolidBrush(Color.Black), 1);
		public static Pen penRed = new Pen(new SolidBrush(Color.Red), 1);
		public static Pen penGreen = new Pen(new SolidBrush(Color.FromArgb(0, 160, 0)), 1);
		public static Pen penGray = new Pen(new SolidBrush(Color.DarkGray), 1);
		public static Pen penYellowishGray = new Pen(new SolidBrush(Color.FromArgb(230, 230, 168)), 1);
		public static Pen penBrownishGray = new Pen(new SolidBrush(Color.FromArgb(192, 192, 144)), 1);
		// kräftiger
		public static Pen penRedThick = new Pen(new SolidBrush(Color.Red), 3);
		public static Pen penDarkRedThick = new Pen(new SolidBrush(Color.DarkRed), 3);
		public static Pen penBlueThick = new Pen(new SolidBrush(Color.Blue), 3);

		public SolidBrush BGBrush;
		internal ÜbersichtObjekt übersichtObjekt;

		protected bool istBreit = true;

		// das folgende Feld MUSS von jeder abgeleiteten Klasse gesetzt werden
		// inkl. dem MachineFlag des letzten Loses    !!!!    AUCH BEI getHeight      !!!!
		protected int height;
		/// <summary>
		/// Starts at one row; Zeilen exposes it read-only, so only derived classes change it.
		/// </summary>
		protected int  zeilen = 1;
		protected bool disposed;

		protected ZeichenPanel panel = null;

		public abstract int LocationY{get; set;}
		public abstract bool IstBreit {get;}
		public abstract int GetHeight(bool breit);
		public abstract void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz);
		public abstract List<LEFzuordnung> Zuordnungen{get;}
		public abstract List<LEFagMeldung> Meldungen{get;}
		public abstract void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX);

		public int Zeilen
		{
			get
			{
				return this.zeilen;
			}
		}

		public virtual void AktualisiereNachbarObjekte(List<LEFzuordnung> nachbarObjekte)
		{
		}

		public virtual int GetCurrentHeight()
		{
			return this.height;
		}

		public ÜbersichtObjekt ÜbersichtObjekt
		{
			get
			{
				return übersichtObjekt;
			}
		}

		#region LeitstandEF overrides
		// die folgenden Methoden können überschrieben werden, für ILeitstandEFdragable

		public virtual LEFzuordnung GetLEFzuordnung(int x, int y)
		{
			// Reports no hit for every point unless a subclass overrides it.
			return null;
		}

		public virtual void InsertZuordnung(LEFzuordnung lefz)
		{
		}

		public virtual List<LEFzuordnung> GetVerwandteZuordnungen(LEFzuordnung lefz)
		{
			// A fresh empty list rather than null lets callers iterate without a null check.
			return new List<LEFzuordnung>();
		}

		public virtual List<LEFzuordnung> ItemDrop(LeitstandEFdragDropItem item, int x, int y, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX, bool vorwärts, out bool exception)
		{
			// The out parameter must be set on every path; the default reports no exception and
			// returns null.
			exception = false;
			return null;
		}

		public virtual void AktualisiereLefZuordnung(LEFzuordnung lefz)
		{
		}
		#endregion LeitstandEF overrides

		public virtual void Dispose()
		{
			// Only marks the object as disposed; BGBrush and the static pens are not released
			// here.
			this.disposed = true;
		}
	}
}
