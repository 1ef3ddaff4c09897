using System;
using System.Windows.Forms;
using FiBuModul.Base;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Was Einkaufs- und Verkaufsbeleg-Bearbeitungsformular je für sich stellen.
	/// </summary>
	public partial class BelegEditFormularBase
	{
		/// <summary>Die Belegübersicht zur Übernahme von Belegen in diesen Beleg.</summary>
		internal virtual BelegeFormularBase GetBelegeFormular(Action<BelegeFormularBase> ÜberführungsProlog, BelegController BC4Übernahme)
		{
			return GetBelegeFormular(ÜberführungsProlog, BC4Übernahme, false);
		}

		internal virtual BelegeFormularBase GetBelegeFormular(Action<BelegeFormularBase> ÜberführungsProlog, BelegController BC4Übernahme, bool enableSuchAdvanced)
		{
			throw new InvalidOperationException("Keine Belegübersicht für Belegtyp " + beleg.BelegTyp);
		}

		/// <summary>Der Zielbelegtyp eines Eintrags des Überführungsmenüs.</summary>
		protected virtual BelegTyp GetBelegTyp(ToolStripItem Item)
		{
			throw new InvalidOperationException("Kein Belegtyp für " + Item.Name);
		}

		/// <summary>Der Geschäftspartnertyp des Belegs (Kunde bei Verkaufsbelegen).</summary>
		protected virtual GeschäftspartnerTyp GetGeschäftspartnerTyp()
		{
			return GeschäftspartnerTyp.Kunde;
		}
	}
}
