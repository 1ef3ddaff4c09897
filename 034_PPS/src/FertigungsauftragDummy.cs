/*
 * Declares an empty public class in the PPS namespace whose only member is a parameterless
 * constructor that does nothing.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;
using PPS.Stammdaten;
using Th = System.Convert;

namespace PPS
{
	/// <summary>
	/// Zusammenfassung für FertigungsauftragDummy.
	/// </summary>
	public class FertigungsauftragDummy
	{
		/// <summary>
		/// Creates the object without setting any state, since the class has no fields.
		/// </summary>
		public FertigungsauftragDummy()
		{
			
		}
	}
}
