/*
 * Hosts a scrollable planning view made of three panels, a resource column on the left, a time
 * header on top and a drawing area, each backed by an offscreen bitmap with its own Graphics.
 * Derived classes reach these bitmaps, the object lists and the scroll offsets through protected
 * members. The bitmaps are rebuilt to panel size on resize and whenever a new time object list is
 * set. Each Paint handler copies its bitmap to the screen and then, while the parent window is
 * focused, wipes it white. The scroll handlers store the new offset, recompute the scroll ranges
 * and repaint.
 */
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using System;
using static PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
    public class BaseDrawGround : UserControl
    {
        #region - FIELDS -

        /// <summary>
        /// Each panel has an image and a Graphics opened on it; LoadGraphics creates each pair
        /// together and ReleaseGraphics releases it together, so both are null or both are set.
        /// </summary>
        protected Graphics graphicsRessourcen;
        protected Image imageRessourcen;
        protected Graphics graphicsBalken;
        protected Image imageBalken;
        protected Graphics graphicsZeiten;
        protected Image imageZeiten;

        /// <summary>
        /// Current scroll positions, taken from the scroll bars' NewValue; they never go below zero
        /// because negative scroll values are ignored.
        /// </summary>
        protected int offsetX;
        protected int offsetY;

        protected Art zeitachsenModus;
        protected DateTime anzeigeStart;
        protected Converter converter;

        /// <summary>
        /// Untyped lists; SizeScrollBars casts the last entry of ressourcenObjekte to
        /// RessourcenObjekt and of zeitObjekte to ZeitObjekt, so other element types there would
        /// throw InvalidCastException.
        /// </summary>
        protected System.Collections.ArrayList ressourcenObjekte = new ArrayList();
        protected BalkenObjektList balkenObjekte = new BalkenObjektList();
        protected System.Collections.ArrayList abwesenheitZukunftObjekte = new System.Collections.ArrayList();
        protected System.Collections.ArrayList abwesenheitVergangenheitObjekte = new System.Collections.ArrayList();
        protected System.Collections.ArrayList zeitObjekte = new System.Collections.ArrayList();
        protected System.Collections.ArrayList unterbrechungObjekte = new System.Collections.ArrayList();
        protected Pen grayPen;
        /// <summary>
        /// Starts true, so the paint handlers clear the bitmaps after each blit until a caller sets
        /// it false.
        /// </summary>
        protected bool parentWindowFocused = true;

        #endregion

        #region - PROPERTIES -

        public Art ZeitAchsenModus
        {
            get { return zeitachsenModus; }
            set { zeitachsenModus = value; }
        }

        /// <summary>
        /// Write-only; this setter and the object-list setters below only replace the field and do
        /// not redraw, unlike ZeitObjekte.
        /// </summary>
        protected DateTime AnzeigeStart
        {
            set
            {
                anzeigeStart = value;
            }
        }
        protected System.Collections.ArrayList RessourcenObjekte
        {
            get { return ressourcenObjekte; }
        }
        protected BalkenObjektList BalkenObjekte
        {
            set { balkenObjekte = value; }
        }
        protected System.Collections.ArrayList AbwesenheitZukunftObjekte
        {
            set { abwesenheitZukunftObjekte = value; }
        }
        protected System.Collections.ArrayList AbwesenheitVergangenheitObjekte
        {
            set { abwesenheitVergangenheitObjekte = value; }
        }
        protected System.Collections.ArrayList UnterbrechungObjekte
        {
            set { unterbrechungObjekte = value; }
        }
        public bool ParentWindowFocused
        {
            get { return parentWindowFocused; }
            set { parentWindowFocused = value; }
        }
        /// <summary>
        /// The bitmaps are rebuilt first so that the Refresh at the end paints with images sized to
        /// the current panels; the horizontal scroll range then follows the new last time object.
        /// </summary>
        protected System.Collections.ArrayList ZeitObjekte
        {
            set
            {
                zeitObjekte = value;
                LoadGraphics();
                SizeScrollBars();
                Refresh();
            }
        }

        /// <summary>
        /// Width of the drawing area in pixels, the same width LoadGraphics gives imageBalken.
        /// </summary>
        public int PanelDrawWidth
        {
            get
            {
                return panelDraw.Width;
            }
        }

        #endregion

        #region - INIZIALISIERUNG -

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.VScrollBar vScrollBar;
        protected DoubleBufferingPanel panelZeit;
        protected DoubleBufferingPanel panelDraw;
        protected DoubleBufferingPanel panelRessourcen;
        protected System.Windows.Forms.HScrollBar hScrollBar;
        protected System.Windows.Forms.Panel panel2;
        protected System.Windows.Forms.ToolTip toolTip;

        public BaseDrawGround()
        {
            InitializeComponent();
            grayPen = new Pen(new SolidBrush(Color.LightGray), 1);
        }

        /// <summary>
        /// A Bitmap cannot have zero width or height, so while any panel is collapsed the method
        /// keeps the previous images and returns. Otherwise the old images are released before new
        /// ones are made, so repeated resizes do not pile up bitmaps.
        /// </summary>
        protected void LoadGraphics()
        {
            if (panelRessourcen.Width == 0 || panelRessourcen.Height == 0 || panelZeit.Width == 0 || panelZeit.Height == 0 || panelDraw.Width == 0 || panelDraw.Height == 0)
            {
                return;
            }
            ReleaseGraphics();
            imageRessourcen = new Bitmap(panelRessourcen.Width, panelRessourcen.Height);
            imageZeiten = new System.Drawing.Bitmap(panelZeit.Width, panelZeit.Height);
            imageBalken = new System.Drawing.Bitmap(panelDraw.Width, panelDraw.Height);

            graphicsRessourcen = Graphics.FromImage(imageRessourcen);
            graphicsZeiten = Graphics.FromImage(imageZeiten);
            graphicsBalken = Graphics.FromImage(imageBalken);
        }

        /// <summary>
        /// Each Graphics is disposed before the image it draws on. Nulling the fields makes the
        /// paint handlers skip drawing and makes a second call do nothing.
        /// </summary>
        private void ReleaseGraphics()
        {
            if (graphicsRessourcen != null) graphicsRessourcen.Dispose();
            if (graphicsZeiten != null) graphicsZeiten.Dispose();
            if (graphicsBalken != null) graphicsBalken.Dispose();
            if (imageRessourcen != null) imageRessourcen.Dispose();
            if (imageZeiten != null) imageZeiten.Dispose();
            if (imageBalken != null) imageBalken.Dispose();
            graphicsRessourcen = null;
            graphicsZeiten = null;
            graphicsBalken = null;
            imageRessourcen = null;
            imageZeiten = null;
            imageBalken = null;
        }

        /// <summary>
        /// Each range ends 100 pixels past the last entry, so a last ZeitObjekt with
        /// BoundingRectangle.Right 2400 gives hScrollBar.Maximum 2500. Only the last entry is
        /// checked, so it is taken to be the farthest one. An empty list leaves the matching
        /// Maximum unchanged.
        /// </summary>
        protected void SizeScrollBars()
        {
            if (zeitObjekte.Count != 0)
            {
                hScrollBar.Maximum = ((ZeitObjekt)zeitObjekte[zeitObjekte.Count - 1]).BoundingRectangle.Right + 100;
            }
            if (ressourcenObjekte.Count != 0)
            {
                vScrollBar.Maximum = ((RessourcenObjekt)ressourcenObjekte[ressourcenObjekte.Count - 1]).BoundingRectangle.Bottom + 100;
            }
        }
        #endregion

        #region - CONTROL PAINTS -

        /// <summary>
        /// Copies the header bitmap to the screen, then clears it to white while the parent window
        /// is focused, so the next frame starts blank. While unfocused the image is kept, and later
        /// repaints show the last frame again.
        /// </summary>
        private void panelZeit_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (imageZeiten != null)
            {
                e.Graphics.DrawImageUnscaled(imageZeiten, 0, 0, panelZeit.Width, panelZeit.Height);
            }

            if (parentWindowFocused && graphicsZeiten != null)
            {
                graphicsZeiten.FillRectangle(Brushes.White, 0, 0, imageZeiten.Width, imageZeiten.Height);
            }
        }

        /// <summary>
        /// Same blit-then-clear order as panelZeit_Paint, applied to the drawing area.
        /// </summary>
        private void panelDraw_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (imageBalken != null)
            {
                e.Graphics.DrawImageUnscaled(imageBalken, 0, 0, panelDraw.Width, panelDraw.Height);
            }

            if (parentWindowFocused && graphicsBalken != null)
            {
                graphicsBalken.FillRectangle(Brushes.White, 0, 0, imageBalken.Width, imageBalken.Height);
            }
        }

        /// <summary>
        /// Same blit-then-clear order, applied to the resource column.
        /// </summary>
        private void panelRessourcen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (imageRessourcen != null)
            {
                e.Graphics.DrawImageUnscaled(imageRessourcen, 0, 0, panelRessourcen.Width, panelRessourcen.Height);
            }

            if (parentWindowFocused && graphicsRessourcen != null)
            {
                graphicsRessourcen.FillRectangle(Brushes.White, 0, 0, imageRessourcen.Width, imageRessourcen.Height);
            }
        }

        #endregion

        #region - EVENTS -

        /// <summary>
        /// Negative values are dropped without touching the offset. Refresh repaints this control
        /// and its child panels, which raises the three Paint handlers.
        /// </summary>
        private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            if (e.NewValue < 0)
            {
                return;
            }

            offsetY = e.NewValue;
            SizeScrollBars();
            this.Refresh();
        }

        /// <summary>
        /// Horizontal counterpart of vScrollBar_Scroll, updating offsetX.
        /// </summary>
        private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            if (e.NewValue < 0)
            {
                return;
            }

            offsetX = e.NewValue;
            SizeScrollBars();
            this.Refresh();
        }

        /// <summary>
        /// The panels are anchored, so resizing the control changes their sizes and the bitmaps
        /// must be rebuilt to match.
        /// </summary>
        private void BaseDrawGround_Resize(object sender, System.EventArgs e)
        {
            LoadGraphics();
            SizeScrollBars();
        }

        /// <summary>
        /// The bitmaps, their Graphics and the gray pen are released only when disposing is true,
        /// after the designer container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                ReleaseGraphics();
                if (grayPen != null)
                {
                    grayPen.Dispose();
                    grayPen = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 900x600 control: a resource column 176 wide on the left, a time header 40
        /// high above the drawing area, a vertical scroll bar on the right and a horizontal one
        /// along the bottom. The anchors stretch the panels with the control, and the scroll, paint
        /// and resize events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.panelZeit = new PPS.Planung.Kapazitätsplanung.DoubleBufferingPanel();
            this.panelDraw = new PPS.Planung.Kapazitätsplanung.DoubleBufferingPanel();
            this.panelRessourcen = new PPS.Planung.Kapazitätsplanung.DoubleBufferingPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.vScrollBar);
            this.panel1.Location = new System.Drawing.Point(884, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(16, 544);
            this.panel1.TabIndex = 11;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vScrollBar.Location = new System.Drawing.Point(0, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(14, 542);
            this.vScrollBar.SmallChange = 10;
            this.vScrollBar.TabIndex = 5;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // panelZeit
            // 
            this.panelZeit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelZeit.BackColor = System.Drawing.SystemColors.Window;
            this.panelZeit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelZeit.Location = new System.Drawing.Point(176, 0);
            this.panelZeit.Name = "panelZeit";
            this.panelZeit.Size = new System.Drawing.Size(708, 40);
            this.panelZeit.TabIndex = 10;
            this.panelZeit.Paint += new System.Windows.Forms.PaintEventHandler(this.panelZeit_Paint);
            // 
            // panelDraw
            // 
            this.panelDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDraw.BackColor = System.Drawing.SystemColors.Window;
            this.panelDraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDraw.Location = new System.Drawing.Point(176, 40);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(708, 544);
            this.panelDraw.TabIndex = 8;
            this.panelDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDraw_Paint);
            // 
            // panelRessourcen
            // 
            this.panelRessourcen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.panelRessourcen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRessourcen.Location = new System.Drawing.Point(0, 40);
            this.panelRessourcen.Name = "panelRessourcen";
            this.panelRessourcen.Size = new System.Drawing.Size(176, 544);
            this.panelRessourcen.TabIndex = 9;
            this.panelRessourcen.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRessourcen_Paint);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.hScrollBar);
            this.panel2.Location = new System.Drawing.Point(144, 584);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(740, 16);
            this.panel2.TabIndex = 12;
            // 
            // hScrollBar
            // 
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(738, 14);
            this.hScrollBar.SmallChange = 10;
            this.hScrollBar.TabIndex = 1;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // BaseDrawGround
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelZeit);
            this.Controls.Add(this.panelDraw);
            this.Controls.Add(this.panelRessourcen);
            this.Controls.Add(this.panel2);
            this.Name = "BaseDrawGround";
            this.Size = new System.Drawing.Size(900, 600);
            this.Resize += new System.EventHandler(this.BaseDrawGround_Resize);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
