/*
 * Tree list item for the technology structure view that colours itself by its PPSItemKennzeichen.
 * The colours come from a PPSEinrichtung fetched lazily and kept per item. The constructor sets
 * the mark, which colours the item, and stores the TechnologiePosition in Tag. It then adds a
 * child with empty text and colours the item and its sub items through SetColor. A material item
 * also gets a nested Baugruppen item built from the same strings, and TypBezeichnung turns the
 * mark into a display string.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using System;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.TreeListView;
using PPS.Einrichtung;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Enthält besondere Eigenschaften für die Strukturansicht. 
	/// Diese TreeListViewItem wird für die Anzeige genutzt. Dies erleichtert die
	/// Zuordnung im Gegesatz zu ToolTips deutlich.
	/// </summary>
	public class SpecialPPSTreeviewItem : TechnologieTreeListViewItem
	{
		#region Membervariablen

		PPSItemKennzeichen kennzeichnung = PPSItemKennzeichen.None;
		PPSEinrichtung einrichtung = null;

		#endregion

		#region Properties

		public PPSItemKennzeichen Kennzeichnung
		{
			get{return kennzeichnung;}
			// Marks other than the five listed, including None, leave the current background
			// colour unchanged.
			set
			{
				kennzeichnung = value;
				if(value == PPSItemKennzeichen.MaterialItem) 
			   		base.BackColor = AktEinrichtung.FarbeMaterial;
				else if(value == PPSItemKennzeichen.BaugruppenItem) 
					base.BackColor = AktEinrichtung.FarbeBaugruppen;
				else if(value == PPSItemKennzeichen.RessourcenItem) 
			    	base.BackColor = AktEinrichtung.FarbeRessourcen;
				else if(value == PPSItemKennzeichen.TechnologieItem) 
					base.BackColor = AktEinrichtung.FarbeTechnologie;
				else if(value == PPSItemKennzeichen.ArbeitsgangItem) 
					base.BackColor = AktEinrichtung.FarbeArbeitsgang;
			}
		}

		private PPSEinrichtung AktEinrichtung
		{
			get
			{
				// Fetches the settings on first use and keeps them. A null result is not kept, so
				// the fetch repeats on the next access.
				if(einrichtung != null) return einrichtung; else return einrichtung = PPSEinrichtung.GetEinrichtung();
			}
		}


		/// <summary>
		/// Typ als String
		/// </summary>
		public string TypBezeichnung
		{
			get
			{
				// None and any unlisted mark give an empty string.
				if(kennzeichnung == PPSItemKennzeichen.MaterialItem) return "Material"; 
				else if(kennzeichnung == PPSItemKennzeichen.BaugruppenItem) return "Baugruppen";
				else if(kennzeichnung == PPSItemKennzeichen.RessourcenItem) return "Ressourcen";
				else if(kennzeichnung == PPSItemKennzeichen.TechnologieItem) return "Technologie";
				else if(kennzeichnung == PPSItemKennzeichen.ArbeitsgangItem) return "Arbeitsgang";
				else return "";
			}
		}

		#endregion

		#region Konstruktoren und Destruktoren

		public SpecialPPSTreeviewItem(string[] stringArr, PPSItemKennzeichen kennzeichen, TechnologiePosition techPos, ImageList images) : base(stringArr)
		{
			base.UseItemStyleForSubItems = true;
			this.Kennzeichnung = kennzeichen;
			// Tag holds the technology position. TechnologieTreeListViewItem reads Tag as a record
			// id when saving and restoring the expanded state.
			this.Tag = techPos;

			// This child with empty text is added before the optional Baugruppen child, so it
			// always comes first.
			this.Items.Add("");
			SetColor(this,kennzeichen);

			if(kennzeichen == PPSItemKennzeichen.MaterialItem)
			{
				// The recursion stops after one level, because the nested item is a Baugruppen
				// item and adds no further child of its own kind.
				this.Items.Add(new SpecialPPSTreeviewItem(stringArr, PPSItemKennzeichen.BaugruppenItem, techPos, images));
			}
		}
		#endregion

		#region Methoden

		/// <summary>
		/// Unlike the Kennzeichnung setter, this falls back to white for unlisted marks and also
		/// paints every sub item.
		/// </summary>
		private void SetColor(TreeListViewItem tlvi, PPSItemKennzeichen kennz)
		{
			Color back = Color.White;
			if(kennz == PPSItemKennzeichen.RessourcenItem)back = AktEinrichtung.FarbeRessourcen;
			else if(kennz == PPSItemKennzeichen.BaugruppenItem)back = AktEinrichtung.FarbeBaugruppen;
			else if(kennz == PPSItemKennzeichen.MaterialItem) back = AktEinrichtung.FarbeMaterial;
			else if(kennz == PPSItemKennzeichen.TechnologieItem)back = AktEinrichtung.FarbeTechnologie;
			else if(kennz == PPSItemKennzeichen.ArbeitsgangItem)back = AktEinrichtung.FarbeArbeitsgang;
			
			tlvi.BackColor = back;

            for (int ii = 0; ii < tlvi.SubItems.Count; ii++)
            {
                tlvi.SubItems[ii].BackColor = back;
            }
		}

		#endregion
	}
}
