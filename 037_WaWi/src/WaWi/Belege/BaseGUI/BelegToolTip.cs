/*
 * Pairs a tooltip text with a document ID; ToString returns the text, and ErstelltUm stays at its
 * default until assigned.
 */
using System;

namespace WaWi.Belege.BaseGUI
{
	public class BelegToolTip
	{
		public readonly string ToolTip;
		public readonly int BelegID;
		public DateTime ErstelltUm;

		public BelegToolTip(string Tooltip, int Belegid)
		{
			this.ToolTip = Tooltip;
			this.BelegID = Belegid;
		}
		public override string ToString()
		{
			return ToolTip;
		}
	}
}
