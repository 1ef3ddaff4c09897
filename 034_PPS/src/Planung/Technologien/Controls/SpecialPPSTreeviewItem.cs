/*
 * Builds a tree-list row for a planning position whose background colour depends on its kind:
 * material, assembly, resource, technology or operation. The colours come from the facility
 * settings, which are fetched on first use and cached per row. The constructor stores the position
 * in Tag and colours the row and its subitems. For a material row it also adds one child row of
 * the assembly kind with the same texts and position.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.TreeListView;
using System.Resources;
using System.Drawing;
using PPS.Ressourcen;
using WindowsControlLibrary.Interfaces;
using DatabaseLibrary;
using PPS.Einrichtung;
using DatabaseLibrary.Base;

namespace PPS.Planung.Technologien.Controls
{
    public class SpecialPPSTreeviewItem : TechnologieTreeListViewItem
    {
        private PPSItemKennzeichen kennzeichnung;
        private PPS.Einrichtung.PPSEinrichtung einrichtung;

		#region Properties

		public PPSItemKennzeichen Kennzeichnung
		{
			get
			{
				return kennzeichnung;
			}
			set
			{
				this.kennzeichnung = value;
				// Kinds other than these five leave BackColor unchanged, whereas SetColor falls
				// back to white.
				if (value == PPSItemKennzeichen.MaterialItem)
					this.BackColor = AktEinrichtung.FarbeMaterial;
				else if (value == PPSItemKennzeichen.BaugruppenItem)
					this.BackColor = AktEinrichtung.FarbeBaugruppen;
				else if (value == PPSItemKennzeichen.RessourcenItem)
					this.BackColor = AktEinrichtung.FarbeRessourcen;
				else if (value == PPSItemKennzeichen.TechnologieItem)
					this.BackColor = AktEinrichtung.FarbeTechnologie;
				else if (value == PPSItemKennzeichen.ArbeitsgangItem)
					this.BackColor = AktEinrichtung.FarbeArbeitsgang;
			}
		}

		private PPS.Einrichtung.PPSEinrichtung AktEinrichtung
		{
			get
			{
                // The settings are fetched once, on first access, and then reused for every colour
                // lookup by this row.
                if (einrichtung == null)
                    einrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
                return einrichtung;
			}
		}

        public string TypBezeichnung
        {
            get
            {
                // Any kind outside the five listed gives an empty string.
                if (kennzeichnung == PPSItemKennzeichen.MaterialItem)
                    return "Material";
                else if (kennzeichnung == PPSItemKennzeichen.BaugruppenItem)
                    return "Baugruppen";
                else if (kennzeichnung == PPSItemKennzeichen.RessourcenItem)
                    return "Ressourcen";
                else if (kennzeichnung == PPSItemKennzeichen.TechnologieItem)
                    return "Technologie";
                else if (kennzeichnung == PPSItemKennzeichen.ArbeitsgangItem)
                    return "Arbeitsgang";
                else
                    return "";
            }
        }

		#endregion

		public SpecialPPSTreeviewItem(string[] stringArr, PPSItemKennzeichen kennzeichen, TechnologiePosition techPos, ImageList images)
			: base(stringArr)
        {
            this.UseItemStyleForSubItems = true;
            // Setting the property colours the row at once. SetColor below repeats this for the
            // row and each subitem, and uses white where the setter keeps the old colour.
            this.Kennzeichnung = kennzeichen;

            // The position goes into Tag, not into AktuelleTechPosition, so code that needs this
            // row's position must read Tag.
            this.Tag = techPos;
            this.Items.Add("");
            SetColor(this, kennzeichen);

            // Only a material row gets a child. That child is built as an assembly row, so the
            // constructor's recursion stops after one level.
            if (kennzeichen == PPSItemKennzeichen.MaterialItem)
            {
                this.Items.Add(new SpecialPPSTreeviewItem(stringArr, PPSItemKennzeichen.BaugruppenItem, techPos, images));
            }
        }		

        private void SetColor(TreeListViewItem tlvi, PPSItemKennzeichen kennz)
        {
            // White is the fallback for any kind without a configured colour.
            Color farbe = Color.White;
            if (kennz == PPSItemKennzeichen.RessourcenItem)
                farbe = AktEinrichtung.FarbeRessourcen;
            else if (kennz == PPSItemKennzeichen.BaugruppenItem)
                farbe = AktEinrichtung.FarbeBaugruppen;
            else if (kennz == PPSItemKennzeichen.MaterialItem)
                farbe = AktEinrichtung.FarbeMaterial;
            else if (kennz == PPSItemKennzeichen.TechnologieItem)
                farbe = AktEinrichtung.FarbeTechnologie;
            else if (kennz == PPSItemKennzeichen.ArbeitsgangItem)
                farbe = AktEinrichtung.FarbeArbeitsgang;

            tlvi.BackColor = farbe;

            // Each subitem is coloured in turn so that every column of the row has the same
            // colour.
            for (int i = 0; i < tlvi.SubItems.Count; i++)
                tlvi.SubItems[i].BackColor = farbe;
        }		
	}
}
