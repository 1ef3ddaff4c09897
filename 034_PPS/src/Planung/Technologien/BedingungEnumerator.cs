/*
 * Enumerates a ZephirDataTable through the inherited ZDT_Enumerator movement and returns each row
 * wrapped in a BedingungPosition, so foreach over BedingungCollection yields positions.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using PPS.Stammdaten;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Summary description for BedingungsEnumerator.
	/// </summary>
	public class BedingungEnumerator : ZDT_Enumerator 
	{
		public BedingungEnumerator(ZephirDataTable zdt) : base(zdt)
		{
		}

		public override object Current
		{
			get
			{
				// Every read of Current builds a new wrapper, so two reads of the same row return
				// different objects.
				ZephirDataRow rw = (ZephirDataRow)base.Current;
				return new BedingungPosition(rw);
			}
		}
	}
}
