/*
 * Prints an array of text lines in 8-point Arial, one per row inside the page margins, and spreads
 * them over as many pages as needed.
 */
using System.Drawing.Printing;
using System.Drawing;

namespace Benutzerimport.Dialoge
{

	/// <summary>
	/// Drucken Document
	/// </summary>
	public class Drucken:PrintDocument
	{
		// The Font and the lines to print
		private Font printFont;
		private string[] lines;
        /// <summary>
        /// Index of the next line to print. It keeps its value between OnPrintPage calls, so each
        /// page continues where the previous one stopped.
        /// </summary>
        int i;


		public Drucken(string[] l)	//Konstruktor
		{
			lines = l;
		}
    
        protected override void OnBeginPrint (PrintEventArgs ev)
        {
            base.OnBeginPrint (ev);
            printFont = new Font ("Arial", 8);
        }
        
        protected override void OnPrintPage (PrintPageEventArgs ev)
        {
            base.OnPrintPage (ev);
			
			float linesPerPage = 0;
			float yPos=0;
			int count=0;
			float leftMargin = ev.MarginBounds.Left;
			float topMargin = ev.MarginBounds.Top;

			// Example: a margin height of 500 and a line height of 12.5 give 40 lines per page, so
			// 100 lines print as 40, 40 and 20.
			linesPerPage = ev.MarginBounds.Height/printFont.GetHeight(ev.Graphics);
			
			while(i<lines.Length && count<linesPerPage)
			{
				yPos = topMargin + (count*printFont.GetHeight(ev.Graphics));
				ev.Graphics.DrawString(lines[i],printFont,Brushes.Black,leftMargin,yPos,new StringFormat());
				count++;
				i++;
			}
			
			if(i==lines.Length)
			{
				lines = null;				
			}
			ev.HasMorePages = (lines!=null);
       }
    }	
}
