/*
 * Draws a production plan as a scrollable chart made of three synchronized views: a resource
 * column on the left, a time header on top, and the main chart area. Public entry points such as
 * Visualisieren, GeplantenAuftragAnzeigen, ZoomIn and ZoomOut rebuild the drawing objects with a
 * GraphicsConverter. ReorganizeObjects then stacks the rows and aligns the bars, and LoadGraphics
 * reallocates the offscreen bitmaps. The control's own Paint handler renders all objects into
 * those bitmaps. Each panel's Paint handler copies its bitmap onto the screen, shifted by the
 * shared scroll offsets. Spaltenobjekt is one collapsible row in the resource column.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Summary description for ScrollablePictureBox.
	/// </summary>
	public class ScrollablePictureBox : UserControl
	{
      int iOffsetX; //PictureBox Offset to display part of the image
      int iOffsetY; //PictureBox Offset to display part of the image
      /// <summary>
      /// Row objects for the resource column, stacked top to bottom. The Bottom of the last entry
      /// sets the height of the chart and column bitmaps.
      /// </summary>
      ArrayList spaltenobjekte = new ArrayList();

      /// <summary>
      /// Offscreen bitmaps for the chart, the resource column and the time header. LoadGraphics
      /// replaces them together with the Graphics objects drawn on them.
      /// </summary>
      Image ImageDraw;
      Image ImageRessourcen;
      Image ImageZeit;

      Graphics graphicDraw;
      Graphics graphicSpalte;
      Graphics graphicZeit;

      ArrayList zeichenobjekte = new ArrayList();
      ArrayList pfeilobjekte = new ArrayList();
      ArrayList zeitobjekte = new ArrayList();
      ArrayList unterbrechungsobjekte = new ArrayList();
 

      GrobplanungDK planung;

      /// <summary>
      /// Multiplies the chart bitmap width. ZoomIn and ZoomOut keep it a power of two from 1 to 16,
      /// and Visualisieren and GeplantenAuftragAnzeigen reset it to 1.
      /// </summary>
      int zoomfaktor = 1;

      Pen blackPen = new Pen(new SolidBrush(Color.Black), 1);

      private HScrollBar hScrollBar1;
      private VScrollBar vScrollBar1;
      private DoubleBufferingPanel panelDraw;
      private DoubleBufferingPanel panelRessourcen;
      private DoubleBufferingPanel panelZeit;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private ToolTip toolTip;
      private System.ComponentModel.IContainer components;

      public ScrollablePictureBox()
		{
			InitializeComponent();

         hScrollBar1.SetBounds(0,
            panelDraw.Height - hScrollBar1.Height,
            panelDraw.Width - vScrollBar1.Width,
            hScrollBar1.Height);
         vScrollBar1.SetBounds(panelDraw.Width - vScrollBar1.Width, 0,
                vScrollBar1.Width, panelDraw.Height - hScrollBar1.Height);

      }

      public int OffsetX
      {
         // Also resizes the scroll bars, unlike the OffsetY setter.
         set
         {
            iOffsetX = value;
            SizeScrollBars();
            Invalidate();
         }
         get
         {
            return iOffsetX;
         }
      }

      public int OffsetY
      {
         set
         {
            iOffsetY = value;
            Invalidate();
         }
         get
         {
            return iOffsetY;
         }
      }

      /// <summary>
      /// Shows the part of the chart bitmap under the viewport by drawing it at negative offsets.
      /// With OffsetX 100, image column 100 lands at panel x 0.
      /// </summary>
      private void panelDraw_Paint(object sender, PaintEventArgs e)
      {
         if (ImageDraw != null)
         {
            e.Graphics.DrawImageUnscaled(ImageDraw, -OffsetX, -OffsetY,
               ImageDraw.Width, ImageDraw.Height);
         }   
     }

      /// <summary>
      /// The resource column only follows vertical scrolling, so row labels stay beside their bars
      /// while the chart scrolls sideways.
      /// </summary>
      private void panelRessourcen_Paint(object sender, PaintEventArgs e)
      {
         if (ImageRessourcen != null)
         {
            e.Graphics.DrawImageUnscaled(ImageRessourcen, 0, -OffsetY,
               ImageRessourcen.Width, ImageRessourcen.Height);
         }

         // After the bitmap is copied to the screen it is blanked to white, so the next control
         // Paint draws every row onto an empty surface rather than over old lines.
         if (graphicSpalte != null)
         {
            
            graphicSpalte.FillRectangle(Brushes.White, 0, 0, ImageRessourcen.Width,
              ImageRessourcen.Height);
           
         }
      }

      /// <summary>
      /// The time header only follows horizontal scrolling and is blanked after copying, for the
      /// same reason as the resource column.
      /// </summary>
      private void panelZeit_Paint(object sender, PaintEventArgs e)
      {
         if (ImageZeit != null)
         {
            e.Graphics.DrawImageUnscaled(ImageZeit, -OffsetX, 0, ImageZeit.Width, ImageZeit.Height);
         }

         if (graphicZeit != null)
         {

            graphicZeit.FillRectangle(Brushes.White, 0, 0, ImageZeit.Width,
              ImageZeit.Height);
         }
      }

      private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
      {
         // Negative scroll values are ignored, so the offsets never go below zero.
         if(e.NewValue < 0) return;
         
         int i = e.NewValue;
         OffsetX = i;
         Refresh();

     }

      private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
      {
         if(e.NewValue < 0) return;
         
         int i = e.NewValue;
         OffsetY = i;
         Refresh();
      }
      
      private void UserPictureBox_SizeChanged(object sender, EventArgs e)
      {
         SizeScrollBars();
         Refresh();
      }
      
      /// <summary>
      /// Renders every object into the offscreen bitmaps; the panel Paint handlers put those
      /// bitmaps on screen. The order sets the layering: grid lines, then bars, then arrows on top.
      /// </summary>
      private void ScrollablePictureBox_Paint(object sender, PaintEventArgs e)
      {
         if (graphicDraw == null)  return;
         
         
         foreach(Zeitobjekt zo in zeitobjekte)
         { 
            zo.Draw(graphicZeit, 0, 0);
            // Vertical grid line at each time mark, running down to the bottom of the last row.
            graphicDraw.DrawLine(Pens.LightGray, new Point(zo.Rect.X, 0), new Point(zo.Rect.X, ((Spaltenobjekt)spaltenobjekte[spaltenobjekte.Count - 1]).Rect.Bottom));
         }
         
         foreach(Spaltenobjekt s in spaltenobjekte)
         { 
            s.Draw(graphicSpalte, 0, 0);
            // Horizontal separator under each row, across the full width of the chart bitmap.
            graphicDraw.DrawLine(Pens.LightGray, new Point(0, s.Rect.Bottom), new Point(ImageDraw.Width, s.Rect.Bottom));
         }
         
         foreach(GrobplanungPosition dso in zeichenobjekte)
         {
            // Positions without a drawing object are skipped.
            if(dso == null || dso.DrawObject == null) continue;
            dso.DrawObject.Draw(graphicDraw, 0, 0);
         }
      
         foreach(Bedingungspfeile bp in pfeilobjekte)
         {
            if (bp == null) continue;
            bp.Draw(graphicDraw);
         }
      }
      
      /// <summary>
      /// The click is moved into bitmap coordinates by adding OffsetY, because the resource bitmap
      /// is drawn shifted up by that amount. Only the first row whose cross box contains the point
      /// toggles.
      /// </summary>
      private void panelRessourcen_MouseDown(object sender, MouseEventArgs e)
      {
         foreach(Spaltenobjekt s in spaltenobjekte)
         {
            if(s.ContainsKreuz(new Point(e.X, e.Y + OffsetY)))
            {  
               if(!s.Aufgeklappt)
               {
                  s.Aufklappen();
               }
               else
               {
                  s.Zuklappen();
               }
               // Toggling changes the row's height, so the rows are restacked before the bitmaps
               // are reallocated at the new total height.
               ReorganizeObjects();
               LoadGraphics();
               Refresh();
               break;
            }
         }
      }
      
      /// <summary>
      /// Disposes the previous Graphics and bitmaps and allocates new ones. Chart width is panel
      /// width times zoom, for example 248 * 4 = 992. Height is the last row's Bottom plus 100, or
      /// the panel height when there are no rows.
      /// </summary>
      private void LoadGraphics()
      {
         if (graphicSpalte != null) graphicSpalte.Dispose();
         if (graphicDraw != null) graphicDraw.Dispose();
         if (graphicZeit != null) graphicZeit.Dispose();
         if (ImageRessourcen != null) ImageRessourcen.Dispose();
         if (ImageDraw != null) ImageDraw.Dispose();
         if (ImageZeit != null) ImageZeit.Dispose();
         if(spaltenobjekte.Count > 0)
         {
            int i = ((Spaltenobjekt)spaltenobjekte[spaltenobjekte.Count - 1]).Rect.Bottom;
            try
            {
               ImageRessourcen = new Bitmap(panelRessourcen.Width, i + 100);
               ImageDraw = new Bitmap(panelDraw.Width * zoomfaktor, i + 100);
            }
            catch(Exception e)
            {
               ImageRessourcen = new Bitmap(1, 1);
               ImageDraw = new Bitmap(1, 1);
            }
         }
         else
         {
            try
            {
               ImageRessourcen = new Bitmap(panelRessourcen.Width, panelDraw.Height);
               ImageDraw = new Bitmap(panelDraw.Width * zoomfaktor, panelDraw.Height);
            }
            catch(Exception e)
            {
               ImageRessourcen = new Bitmap(1, 1);
               ImageDraw = new Bitmap(1, 1);   
            }
         }
         try
         {
            ImageZeit = new Bitmap(panelDraw.Width * zoomfaktor, panelZeit.Height);

         }
         catch(Exception e)
         {
            ImageZeit = new Bitmap(1, 1);   
         }
         
         // These Graphics draw into the new bitmaps and replace the disposed ones that the Paint
         // handlers use.
         graphicSpalte = Graphics.FromImage(ImageRessourcen);
         graphicDraw = Graphics.FromImage(ImageDraw);
         graphicZeit = Graphics.FromImage(ImageZeit);
         
         SizeScrollBars();
         Refresh();
      }
      
      /// <summary>
      /// Sets the scroll range so that the largest offset shows the right or bottom edge of the
      /// bitmap. For example, with a 496-wide chart, a 248-wide panel and a 14-wide vertical bar,
      /// the horizontal Maximum is 496 + 14 - 248 = 262. With no bitmap, a placeholder range of 0
      /// to 10 is used.
      /// </summary>
      private void SizeScrollBars()
      {
         hScrollBar1.Minimum = 0;
         vScrollBar1.Minimum = 0;
         
         if (ImageDraw != null)
         {
            hScrollBar1.Maximum = ImageDraw.Width +
               vScrollBar1.Width - panelDraw.Width;
            vScrollBar1.Maximum = ImageDraw.Height +
               hScrollBar1.Height - panelDraw.Height;
         }
         else
         {
            hScrollBar1.Maximum = 10;
            vScrollBar1.Maximum = 10;
         }
      }
      
      /// <summary>
      /// Rows are restacked from y = 0, each at the Bottom of the one above. For example, rows 40,
      /// 90 and 40 high start at 0, 40 and 130. Assigning Rect also moves each row's cross box.
      /// </summary>
      private void ReorganizeObjects()
      {
         int y = 0;
         int i;
         
         foreach(Spaltenobjekt s in spaltenobjekte)
         
         {
            s.Rect = new Rectangle(new Point(0, y), s.Rect.Size);
            y += s.Rect.Size.Height;
         }
         
         // Positions and rows are matched by index: the i-th position takes its Y from the i-th
         // row's cross box. Its two inner rectangles (RZRect, DZRect) take the same Y and keep
         // their X and size.
         i = 0;

         foreach(GrobplanungPosition sb in planung.Positionen)
         {
            Spaltenobjekt s = (Spaltenobjekt)spaltenobjekte[i];
            sb.DrawObject.boundingRect = new Rectangle(new Point(sb.DrawObject.boundingRect.Location.X,
               s.KreuzLocation.Y),
                  sb.DrawObject.boundingRect.Size);
            sb.DrawObject.RZRect = new Rectangle(new Point(sb.DrawObject.RZRect.Location.X,
               sb.DrawObject.boundingRect.Location.Y),
                    sb.DrawObject.RZRect.Size);
            sb.DrawObject.DZRect = new Rectangle(new Point(sb.DrawObject.DZRect.Location.X,
               sb.DrawObject.boundingRect.Location.Y),
                     sb.DrawObject.DZRect.Size);
            i++;
         }
         
         // Arrows are rebuilt after the bars have moved. The row is looked up with
         // SourceDrawObjectID as the index, so that ID also serves as a row index.
         foreach(Bedingungspfeile bp in pfeilobjekte)
         {
            Spaltenobjekt s = (Spaltenobjekt)spaltenobjekte[bp.SourceDrawObjectID];
            bp.CreatePfeil(FindDrawObjectByID(bp.SourceDrawObjectID),
               FindDrawObjectByID(bp.DestinationDrawObjectID),
               s);
         }
      }
      
      /// <summary>
      /// Linear search over the positions for the first drawing object with the given ID, or null
      /// if none matches.
      /// </summary>
      private DrawObject FindDrawObjectByID(int ID)
      {
         foreach(GrobplanungPosition gkp in zeichenobjekte)
         {
            if(gkp.DrawObject.ID == ID)
            {
               return gkp.DrawObject;
            }
         }
         return null;
      }
      
      /// <summary>
      /// Doubles the zoom until it reaches 16. LoadGraphics runs first so the converter receives
      /// the wider bitmap size. It runs again after restacking because the row heights set the
      /// bitmap height.
      /// </summary>
      public void ZoomIn()
      {
         if (planung == null) return;
         
         if (zoomfaktor >= 16) return;
         
         zoomfaktor *= 2;
         LoadGraphics();
         // The static DrawObject.laufID is reset before every GraphicsConverter run in this
         // control.
         DrawObject.laufID = 0;
         GraphicsConverter gc = new GraphicsConverter(planung);
         gc.ConvertToGraphicObjects(ImageDraw.Size, true);
         zeichenobjekte = gc.Planung.Positionen;
         zeitobjekte = gc.Zeitobjekte;
         unterbrechungsobjekte = gc.Unterbrechungsobjekte;
         ReorganizeObjects();
         LoadGraphics();
         Refresh();
      }
      
      public void ZoomOut()
      {
         if (planung == null) return;
         
         // Halves the zoom; at 1 nothing changes.
         if (zoomfaktor == 1) return;
         
         zoomfaktor /= 2;
         LoadGraphics();
         DrawObject.laufID = 0;
         GraphicsConverter gc = new GraphicsConverter(planung);
         gc.ConvertToGraphicObjects(ImageDraw.Size, true);
         zeichenobjekte = gc.Planung.Positionen;
         zeitobjekte = gc.Zeitobjekte;
         unterbrechungsobjekte = gc.Unterbrechungsobjekte;
         ReorganizeObjects();
         LoadGraphics();
         Refresh();
      }
 
      /// <summary>
      /// Clears the previous plan, schedules the order forward or backward from datum, converts the
      /// result into drawing objects and shows it scrolled to the top-left corner. Returns the
      /// scheduled plan.
      /// </summary>
      public GrobplanungDK Visualisieren(Fertigungsauftrag fa, bool vorwärts, DateTime datum, GrobplanungDK gp)
      {  
         planung = gp;

         // Each existing position is deleted before scheduling starts.
         foreach(object o in planung.Positionen)
         {
            ((GrobplanungPosition)o).Delete();
         }
         
         // reset zeichenobjekte
         zeichenobjekte.Clear();
         pfeilobjekte.Clear();
         zeitobjekte.Clear();
         spaltenobjekte.Clear();
         
         zoomfaktor = 1;
    
         // With no rows left, the bitmaps are sized to the panels here, and the converter receives
         // this size.
         LoadGraphics();
    
         DrawObject.laufID = 0;
         
         if(vorwärts)
         {
            planung.Typ = Planungstyp.vorwärts;
            Vorwärtsterminierung vt = new Vorwärtsterminierung(fa, datum, planung);
            planung = vt.Planung;
         }
         else if(!vorwärts)
         {
            planung.Typ = Planungstyp.rückwärts;
            Rückwärtsterminierung rt = new Rückwärtsterminierung(fa,datum,planung);
            planung = rt.Planung;
         }
         GraphicsConverter gc = new GraphicsConverter(gp);
         gc.ConvertToGraphicObjects(ImageDraw.Size, false);
         // zeichenobjekte now refers to the plan's own Positionen list, not a copy.
         zeichenobjekte = planung.Positionen;
         zeitobjekte = gc.Zeitobjekte;
         spaltenobjekte = gc.Spaltenobjekte;
         pfeilobjekte = gc.Pfeilobjekte;
         unterbrechungsobjekte = gc.Unterbrechungsobjekte;
         ReorganizeObjects();
         OffsetX = 0;
         OffsetY = 0;
         LoadGraphics();  
         Refresh();
         return planung;
      }

      /// <summary>
      /// Shows a plan that is already scheduled: the same conversion as Visualisieren but without
      /// scheduling or deleting positions. The object lists are replaced rather than cleared.
      /// </summary>
      public void GeplantenAuftragAnzeigen(GrobplanungDK gp)
      {
         planung = gp;

         zoomfaktor = 1;

         LoadGraphics();

         DrawObject.laufID = 0;

         GraphicsConverter gc = new GraphicsConverter(gp);
         gc.ConvertToGraphicObjects(ImageDraw.Size, false);
         zeichenobjekte = planung.Positionen;
         zeitobjekte = gc.Zeitobjekte;
         spaltenobjekte = gc.Spaltenobjekte;
         pfeilobjekte = gc.Pfeilobjekte;
         unterbrechungsobjekte = gc.Unterbrechungsobjekte;
         ReorganizeObjects();
         OffsetX = 0;
         OffsetY = 0;
         LoadGraphics();
         Refresh();
      }

      /// <summary>
      /// When zeichenobjekte is a plan's Positionen list, clearing it here also empties that list.
      /// With no rows left, LoadGraphics sizes the bitmaps to the panels.
      /// </summary>
      public void Clear()
      {
         // reset zeichenobjekte
         zeichenobjekte.Clear();
         pfeilobjekte.Clear();
         zeitobjekte.Clear();
         spaltenobjekte.Clear();
         LoadGraphics();  
         Refresh();
      }

      /// <summary>
      /// Mouse position plus the scroll offsets gives bitmap coordinates for hit testing. The first
      /// position hit supplies the tooltip; if none is hit, the tooltip is removed.
      /// </summary>
      private void panelDraw_MouseMove(object sender, MouseEventArgs e)
      {
         bool IsItemAvailable = false;
         if (zeichenobjekte == null) return;
         foreach(GrobplanungPosition dso in zeichenobjekte)
         {
            if(dso != null && dso.DrawObject.HitTest(new Point(e.X + OffsetX, e.Y + OffsetY)))
            {
               this.toolTip.SetToolTip(panelDraw, dso.ToolTipText);
               this.toolTip.ShowAlways = true;
               IsItemAvailable = true;
               break;
            }
         }
         if (!IsItemAvailable)
         {
            this.toolTip.SetToolTip(panelDraw, null);
         }
      }

      /// <summary>
      /// The bitmaps are always reallocated at the new panel size. The objects are rebuilt only
      /// when a plan with positions exists and the parent form is not minimized.
      /// </summary>
      private void ScrollablePictureBox_Resize(object sender, System.EventArgs e)
      {
         LoadGraphics();
         if(planung == null || planung.Positionen.Count == 0 ||
            this.ParentForm.WindowState == FormWindowState.Minimized)
         {
            return;
         }
         DrawObject.laufID = 0;
         GraphicsConverter gc = new GraphicsConverter(planung);
         gc.ConvertToGraphicObjects(ImageDraw.Size, true);
         zeichenobjekte = gc.Planung.Positionen;
         zeitobjekte = gc.Zeitobjekte;
         unterbrechungsobjekte = gc.Unterbrechungsobjekte;
         ReorganizeObjects();
         LoadGraphics();  
         Refresh();
      }


      #region Vom Komponenten-Designer erzeugter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.components = new System.ComponentModel.Container();
         this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
         this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
         this.panelDraw = new DoubleBufferingPanel();
         this.panelRessourcen = new DoubleBufferingPanel();
         this.panelZeit = new DoubleBufferingPanel();
         this.panel1 = new System.Windows.Forms.Panel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.panel1.SuspendLayout();
         this.panel2.SuspendLayout();
         this.SuspendLayout();
         // 
         // hScrollBar1
         // 
         this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.hScrollBar1.LargeChange = 100;
         this.hScrollBar1.Location = new System.Drawing.Point(0, 0);
         this.hScrollBar1.Name = "hScrollBar1";
         this.hScrollBar1.Size = new System.Drawing.Size(246, 14);
         this.hScrollBar1.SmallChange = 10;
         this.hScrollBar1.TabIndex = 0;
         this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
         // 
         // vScrollBar1
         // 
         this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.vScrollBar1.LargeChange = 100;
         this.vScrollBar1.Location = new System.Drawing.Point(0, 0);
         this.vScrollBar1.Name = "vScrollBar1";
         this.vScrollBar1.Size = new System.Drawing.Size(14, 406);
         this.vScrollBar1.SmallChange = 10;
         this.vScrollBar1.TabIndex = 5;
         this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
         // 
         // panelDraw
         // 
         this.panelDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.panelDraw.BackColor = System.Drawing.SystemColors.Window;
         this.panelDraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.panelDraw.Location = new System.Drawing.Point(152, 40);
         this.panelDraw.Name = "panelDraw";
         this.panelDraw.Size = new System.Drawing.Size(248, 408);
         this.panelDraw.TabIndex = 3;
         this.panelDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDraw_Paint);
         this.panelDraw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelDraw_MouseMove);
         // 
         // panelRessourcen
         // 
         this.panelRessourcen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)));
         this.panelRessourcen.BackColor = System.Drawing.SystemColors.Window;
         this.panelRessourcen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.panelRessourcen.Location = new System.Drawing.Point(0, 40);
         this.panelRessourcen.Name = "panelRessourcen";
         this.panelRessourcen.Size = new System.Drawing.Size(152, 408);
         this.panelRessourcen.TabIndex = 4;
         this.panelRessourcen.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRessourcen_Paint);
         this.panelRessourcen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelRessourcen_MouseDown);
         // 
         // panelZeit
         // 
         this.panelZeit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.panelZeit.BackColor = System.Drawing.SystemColors.Window;
         this.panelZeit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.panelZeit.Location = new System.Drawing.Point(152, 0);
         this.panelZeit.Name = "panelZeit";
         this.panelZeit.Size = new System.Drawing.Size(248, 40);
         this.panelZeit.TabIndex = 5;
         this.panelZeit.Paint += new System.Windows.Forms.PaintEventHandler(this.panelZeit_Paint);
         // 
         // panel1
         // 
         this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.panel1.Controls.Add(this.vScrollBar1);
         this.panel1.Location = new System.Drawing.Point(400, 40);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(16, 408);
         this.panel1.TabIndex = 6;
         // 
         // panel2
         // 
         this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.panel2.Controls.Add(this.hScrollBar1);
         this.panel2.Location = new System.Drawing.Point(152, 448);
         this.panel2.Name = "panel2";
         this.panel2.Size = new System.Drawing.Size(248, 16);
         this.panel2.TabIndex = 7;
         // 
         // ScrollablePictureBox
         // 
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.panelZeit);
         this.Controls.Add(this.panelDraw);
         this.Controls.Add(this.panelRessourcen);
         this.Controls.Add(this.panel2);
         this.Name = "ScrollablePictureBox";
         this.Size = new System.Drawing.Size(416, 464);
         this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScrollablePictureBox_Paint);
         this.Resize += new System.EventHandler(this.ScrollablePictureBox_Resize);
         this.SizeChanged += new System.EventHandler(this.UserPictureBox_SizeChanged);
         this.panel1.ResumeLayout(false);
         this.panel2.ResumeLayout(false);
         this.ResumeLayout(false);

		}
		#endregion


      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

   }

   /// <summary>
   /// One collapsible row of the resource column for a planning position, showing the operation
   /// name and optionally its resources. It is 40 high when collapsed, plus 25 for each resource
   /// when expanded.
   /// </summary>
   public class Spaltenobjekt : IZeichenobjekt
   {
      Rectangle rect;
      Rectangle kreuz;
      string arbeitsgangbezeichnung;
      bool aufgeklappt;
      int grobplanungspositionsID;
      ArrayList ressourcen = new ArrayList();
      ArrayList ressourcenIDs = new ArrayList();

      public ArrayList RessourcenIDs
      {
         get
         {
            return ressourcenIDs;
         }
      }
      public int GrobplanungspositionsID
      {
         get
         {
            return grobplanungspositionsID;
         }
      }
      public bool Aufgeklappt
      {
         get
         {
            return aufgeklappt;
         }
      }
      /// <summary>
      /// Setting Rect moves the 10x10 cross box to 5 right and 15 below the row's corner. For
      /// example, a row at y 80 gets its box at (5, 95). ReorganizeObjects relies on this through
      /// KreuzLocation.
      /// </summary>
      public Rectangle Rect
      {
         get
         {
            return rect;
         }
         set
         {
            rect = value;
            int kreuzX = rect.Location.X + 5;
            int kreuzY = rect.Location.Y + 15;
            kreuz = new Rectangle(new Point(kreuzX, kreuzY), new Size(10, 10));
         }
      }

      public Point KreuzLocation
      {
         get
         {
            return kreuz.Location;
         }
      }

      public Spaltenobjekt(ArrayList ressourcen, ArrayList ressourcenIDs, string arbeitsgangbezeichnung, int breite, int grobplanungspositionsID)
      {
         this.rect = new Rectangle(0, 0, breite, 40);
         this.grobplanungspositionsID = grobplanungspositionsID;
         this.arbeitsgangbezeichnung = arbeitsgangbezeichnung;
         this.ressourcen = ressourcen;
         this.ressourcenIDs = ressourcenIDs;

      }

      /// <summary>
      /// Hit test for the expand/collapse box only; clicks elsewhere in the row do nothing.
      /// </summary>
      public bool ContainsKreuz(Point point)
      {
         if(kreuz.Contains(point))
         {
            return true;
         }
         return false;
      }

      /// <summary>
      /// The x1 and y1 parameters are not used; drawing is at the row's own coordinates.
      /// </summary>
      public void Draw(Graphics g, int x1, int y1)
      {
         Pen blackPen = Pens.Black;
         g.DrawRectangle(blackPen, rect);
         g.DrawRectangle(blackPen, kreuz);
         int arbeitsgangX = kreuz.X + 15;
         
         Font font = new Font("Arial", 10, FontStyle.Bold);

         g.DrawString(arbeitsgangbezeichnung, font, Brushes.Black,
            arbeitsgangX, kreuz.Location.Y - 3);
         font.Dispose();

         // The horizontal bar of the box is always drawn; the vertical bar added below while
         // collapsed turns it into a plus.
         g.DrawLine(blackPen, new Point(kreuz.Left, kreuz.Top + 5), new Point(kreuz.Right, kreuz.Top + 5));

         if(!aufgeklappt)
         {
            g.DrawLine(blackPen, new Point(kreuz.Left + 5, kreuz.Top), new Point(kreuz.Left + 5, kreuz.Bottom));
         }

         if(aufgeklappt)
         {
            Font ressourcenFont = new Font("Arial", 8, FontStyle.Bold);
            // Expanded: a tree line runs down to the last resource. With n resources they sit at
            // Top + 55, + 80 and so on, and the last one is at Top + 30 + 25n. That equals Bottom
            // - 10 of the expanded height 40 + 25n.
            g.DrawLine(blackPen, new Point(kreuz.Left + 5, kreuz.Bottom), new Point(kreuz.Left + 5, rect.Bottom - 10));
            int y = rect.Top + 55;
            for(int i = 0; i < ressourcen.Count; i++)
            {
               g.DrawLine(blackPen, new Point(kreuz.Left + 5, y), new Point(kreuz.Left + 15, y));
               g.DrawString((string)ressourcen[i], ressourcenFont, Brushes.Black, new Point(kreuz.Left + 18, y - 6));
               y = y + 25;
            }
            ressourcenFont.Dispose();
         }
      }

      public void Aufklappen()
      {
         // Assigns the field, not Rect, so the cross box stays where it is; only the height grows.
         rect = new Rectangle(rect.Location, new Size(rect.Size.Width, rect.Size.Height + ressourcen.Count * 25));
         aufgeklappt = true;
      }

      public void Zuklappen()
      {
         // Resets to the collapsed height of 40; the location and the cross box are unchanged.
         rect.Size = new Size(rect.Size.Width, 40);
         aufgeklappt = false;
      }
   }
}
