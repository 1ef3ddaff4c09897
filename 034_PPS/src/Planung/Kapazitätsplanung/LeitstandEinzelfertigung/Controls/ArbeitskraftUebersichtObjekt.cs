/*
 * Draws one row of a scheduling chart that shows how many workers are available over time.
 * GetHeight sizes the row from the larger maximum worker count of the two helpers, and caches that
 * height until a helper is replaced or the width mode changes. Draw paints the planned counts from
 * AkvhPlan as filled bars and then the counts from Akvh as a red step line over them. Draw paints
 * nothing until GetHeight has run once, so callers size the row before painting it.
 */
using PPS.Ressourcen.Mitarbeiter;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Ressourcen.Maschinen;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls
{
	public class ArbeitskraftübersichtObjekt : ZeichenObjekt, IDisposable
	{
        /// <summary>
        /// Height-cache flag: the helper setters clear it so the next GetHeight recomputes, and
        /// Draw paints nothing while it is false.
        /// </summary>
        private bool höheErmittelt;
        /// <summary>
        /// Row top in panel coordinates; Draw subtracts the vertical scroll offset from it.
        /// </summary>
        private int locationY;

        private Font font;
        private SolidBrush textBrush;
        private StringFormat stringFormat;

        /// <summary>
        /// Shared by every instance and not released in Dispose.
        /// </summary>
        private static SolidBrush yellowBrush = new SolidBrush(Color.FromArgb(144, 144, 96));
        
        /// <summary>
        /// Drawn as the red step line; may be null, which counts as zero workers when sizing.
        /// </summary>
        private ArbeitskraftVerfügbarkeitHelper akvh;
        /// <summary>
        /// Drawn as filled bars under the red line; may be null like akvh.
        /// </summary>
        private ArbeitskraftVerfügbarkeitHelper akvhPlan;

        public ArbeitskraftübersichtObjekt(string bezeichnung, Color bgColor, ZeichenPanel panel)
		{
            this.locationY = 0;
            this.höheErmittelt = false;
            this.height = 0;

            this.font = new Font("Arial", 8);
            this.textBrush = new SolidBrush(Color.Black);
            this.stringFormat = new StringFormat();
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            this.BGBrush = new SolidBrush(bgColor);

            this.übersichtObjekt = new ÜbersichtObjekt(bezeichnung, "", new Font("Arial", 10), new Font("Arial", 8), textBrush,
                this);
            this.panel = panel;			
		}

        /// <summary>
        /// Returns a new empty list on every call because this row carries no assignments;
        /// Meldungen works the same way.
        /// </summary>
        public override List<LEFzuordnung> Zuordnungen
        {
            get { return new List<LEFzuordnung>(); }
        }

        public override List<LEFagMeldung> Meldungen
        {
            get { return new List<LEFagMeldung>(); }
        }

        public override bool IstBreit
        {
            get { return this.istBreit; }
        }

        public override int LocationY
        {
            get { return this.locationY; }
            set { this.locationY = value; }
        }

        public ArbeitskraftVerfügbarkeitHelper Akvh
        {
            get { return this.akvh; }
            set 
            {
                this.akvh = value;
                this.höheErmittelt = false;
            }
        }

        public ArbeitskraftVerfügbarkeitHelper AkvhPlan
        {
            get { return this.akvhPlan; }
            set 
            { 
                this.akvhPlan = value;
                this.höheErmittelt = false;
            }
        }

        /// <summary>
        /// Nothing to remove, because this row holds no assignments.
        /// </summary>
        public override void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
        {
            
        }

        /// <summary>
        /// Recomputes only when the cache is invalid or the width mode differs from the cached one.
        /// Each worker takes 8 px when wide and 4 px when narrow, plus one spare step, with a
        /// minimum of 32. Example: a maximum of 5 gives (1+5)*8 = 48 when wide, and (1+5)*4 = 24
        /// raised to 32 when narrow.
        /// </summary>
        public override int GetHeight(bool breit)
        {
            if (this.höheErmittelt == false || breit != this.istBreit)
            {
                int minsize = 32;
                int maxArbeitskräfte = (this.akvh == null ? 0 : this.akvh.MaxArbeitskräfte);
                int maxArbeitskräftePlan = (this.akvhPlan == null ? 0 : this.akvhPlan.MaxArbeitskräfte);

                this.istBreit = breit;
                if (this.istBreit == true)
                {
                    this.height = Math.Max(minsize, (1 + Math.Max(maxArbeitskräfte, maxArbeitskräftePlan)) * 8);
                }
                else
                {
                    this.height = Math.Max(minsize, (1 + Math.Max(maxArbeitskräfte, maxArbeitskräftePlan)) * 4);
                }
                this.höheErmittelt = true;
            }

            return this.height;
        }

        /// <summary>
        /// Plan bars are painted before the red line so the line stays visible, and the black
        /// bottom line is painted last.
        /// </summary>
        public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
        {
            int locationX = 0;
            int locationY = this.locationY - offsetY;
            if (this.höheErmittelt == false || this.height == 0 || locationY > heightDrawPane ||
                locationY + this.height < 0)
                return; // Wird gar nicht angezeigt

            // Painting starts at the panel's first visible time. minToX converts minutes to
            // pixels. akMultiply multiplies a count by 8 (wide) or 4 (narrow), the same step
            // GetHeight uses, so the largest count fits inside the row.
            DateTime zeitAnfangZeichnen = panel.PaintOffsetXTime;
            // Pixel pro Minute
            double minToX = (int)panel.AnzeigeModus / (120d);

            // Multiply für Arbeitskräfte zu Pixel.
            // 2 für nicht breit, 3 für breit
            int akMultiply = (this.istBreit == true) ? 3 : 2;

            // Right clip edge, whichever is smaller: the pane width or the last drawable offset
            // relative to the horizontal scroll.
            int maxOffsetXInternal = Math.Min(widthDrawPane, maxOffsetX - offsetX);

            int heightPlanAkIndex = -1;
            // The index of the interval at the first visible time is assigned inside the
            // condition. A result of -1 skips the bars.
            if (this.akvhPlan != null && (heightPlanAkIndex = this.akvhPlan.FindIndexLokalzeit(zeitAnfangZeichnen)) != -1)
            {
                int val = this.panel.LokaleZeit2Offset(this.akvhPlan[heightPlanAkIndex].von) - offsetX;
                int lastX = val;
                int currMin = 0;

                for (int i = heightPlanAkIndex; i < this.akvhPlan.Count; i++)
                {
                    int currPlanAnzahl = this.akvhPlan[i].Anzahl;
                    currMin += this.akvhPlan[i].dauerInMin;
                    // Each x comes from the start plus the running minute total, rounded half up,
                    // so rounding errors do not add up. Example: at 0.5 px/min, two 45-minute
                    // intervals end at 23 and 45, not at 23 and 46.
                    int currX = val + (int)(minToX * currMin + .5);
                    if (currX > maxOffsetXInternal)
                        currX = maxOffsetXInternal;
                    // Each bar rises from the row's bottom pixel (height - 1). Example: 3 workers
                    // in wide mode give a bar 24 px tall.
                    gDraw.FillRectangle(yellowBrush, lastX, locationY + this.height - 1 - (currPlanAnzahl << akMultiply), currX - lastX, (currPlanAnzahl << akMultiply));
                    lastX = currX;

                    // Once an interval reaches the clip edge, the later intervals would be off
                    // screen.
                    if (currX == maxOffsetXInternal)
                        break;
                }
            }

            maxOffsetXInternal = Math.Min(widthDrawPane, maxOffsetX - offsetX);

            int heightAkvhIndex = -1;
            if (this.akvh != null && (heightAkvhIndex = this.akvh.FindIndexLokalzeit(zeitAnfangZeichnen)) != -1)
            {
                int val = this.panel.LokaleZeit2Offset(this.akvh[heightAkvhIndex].von) - offsetX;
                int lastX = val;
                int currMin = 0;

                // Seeding with the first count gives the first vertical connector zero length.
                int lastAnzahl = this.akvh[heightAkvhIndex].Anzahl;

                for (int i = heightAkvhIndex; i < this.akvh.Count; i++)
                {
                    int currAnzahl = this.akvh[i].Anzahl;
                    // A vertical stroke at the interval start joins the previous level to the
                    // current one and forms the step.
                    gDraw.DrawLine(penRed, lastX, locationY + this.height - 1 - (currAnzahl << akMultiply), lastX, locationY + this.height - 1 - (lastAnzahl << akMultiply));
                    currMin += this.akvh[i].dauerInMin;
                    int currX = val + (int)(minToX * currMin + .5);
                    if (currX > maxOffsetXInternal)
                        currX = maxOffsetXInternal;
                    // Zero counts get no horizontal stroke; the black bottom line drawn at the end
                    // marks that level.
                    if (currAnzahl > 0)
                        gDraw.DrawLine(penRed, lastX, locationY + this.height - 1 - (currAnzahl << akMultiply), currX, locationY + this.height - 1 - (currAnzahl << akMultiply));
                    lastX = currX;
                    lastAnzahl = currAnzahl;

                    if (currX == maxOffsetXInternal)
                        break;
                }
            }

            gDraw.DrawLine(penBlack, locationX, locationY + this.height - 1, locationX + widthDrawPane, locationY + this.height - 1);
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the constructor's GDI objects only while not yet disposed; base.Dispose runs on
        /// every call.
        /// </summary>
        public override void Dispose()
        {
            if (this.disposed == false)
            {
                this.font.Dispose();
                this.textBrush.Dispose();
                this.stringFormat.Dispose();
            }
            base.Dispose();
        }

        #endregion

        
	}
}
