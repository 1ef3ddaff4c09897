/*
 * Event data carrying two lists: the position single objects and the movement-quantity objects
 * affected by a container change.
 */
using System;
using System.Collections.Generic;
using WaWi.Belege.Serials;

namespace WaWi.Artikel.Gebindeverwaltung
{
	public class GebindePositionsEventArgs : EventArgs
	{
		#region Constructor

		/// <summary>
		/// Only code in the same assembly can create it. The lists are kept as the references
		/// passed in, and the movement list is visible only inside the assembly.
		/// </summary>
		internal GebindePositionsEventArgs(List<IPositionsEinzelObjekt> iposeos, List<BewegungsMengeObjekt> bwmos)
		{
			this.betroffeneIPositionsEinzelObjekte = iposeos;
			this.betroffeneBewegungsMengeObjekte = bwmos;
		}

		#endregion

		#region Attribute

        private List<IPositionsEinzelObjekt> betroffeneIPositionsEinzelObjekte;
        private List<BewegungsMengeObjekt> betroffeneBewegungsMengeObjekte;

		#endregion

		#region Properties

        public List<IPositionsEinzelObjekt> BetroffeneIPositionsEinzelObjekte
		{
			get { return betroffeneIPositionsEinzelObjekte; }
			set { betroffeneIPositionsEinzelObjekte = value; }
		}

        internal List<BewegungsMengeObjekt> BetroffeneBewegungsMengeObjekte
		{
			get { return betroffeneBewegungsMengeObjekte; }
			set { betroffeneBewegungsMengeObjekte = value; }
		}

		#endregion
	}
}
