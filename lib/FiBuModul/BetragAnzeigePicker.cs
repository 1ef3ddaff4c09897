using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using FiBuModul.Base;

namespace FiBuModul
{
	/// <summary>
	/// Zeigt einen Buchhaltungsbetrag (Saldo, Umsatz, Vortrag) mit Soll/Haben-Kennzeichen an: der Betrag ohne
	/// Vorzeichen, zwei Nachkommastellen, dahinter "S" für einen positiven Betrag (Soll) und "H" für einen
	/// negativen (Haben). Das Feld ist nur zur Anzeige da; der Benutzer kann es nicht ändern.
	/// </summary>
	public class BetragAnzeigePicker : ZephirUserControl, IEmptyableControl
	{
		private decimal betrag = 0m;
		private ZephirTextBox tbBetrag;

		public BetragAnzeigePicker()
		{
			this.tbBetrag = new ZephirTextBox();
			this.SuspendLayout();
			this.tbBetrag.Dock = DockStyle.Fill;
			this.tbBetrag.Name = "tbBetrag";
			this.tbBetrag.ReadOnly = true;
			this.tbBetrag.TabStop = false;
			this.tbBetrag.TextAlign = HorizontalAlignment.Right;
			this.Controls.Add(this.tbBetrag);
			this.Name = "BetragAnzeigePicker";
			this.Size = new Size(120, 21);
			this.ResumeLayout(false);
			this.Anzeigen();
		}

		/// <summary>
		/// Der angezeigte Betrag; positiv = Soll, negativ = Haben.
		/// </summary>
		[DefaultValue(typeof(decimal), "0")]
		public decimal Betrag
		{
			get { return this.betrag; }
			set
			{
				this.betrag = value;
				this.Anzeigen();
			}
		}

		/// <summary>
		/// Die Seite des Betrags, wie die Salden (Haben − Soll) sie zählen: Haben für positive Beträge,
		/// Soll für negative und 0.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KontoSeite Seite
		{
			get { return this.betrag > 0 ? KontoSeite.Haben : KontoSeite.Soll; }
		}

		/// <summary>
		/// Das Anzeigefeld bleibt immer schreibgeschützt; Protected färbt es nur wie die übrigen geschützten Felder.
		/// </summary>
		[DefaultValue(false)]
		public override bool Protected
		{
			get { return base.Protected; }
			set
			{
				base.Protected = value;
				this.tbBetrag.ReadOnly = true;
			}
		}

		/// <summary>
		/// An emptied mask (LeereMaskeLaden) shows no amount of the record before: 0.
		/// </summary>
		public void Empty()
		{
			this.Betrag = 0m;
		}

		private void Anzeigen()
		{
			this.tbBetrag.Text = Math.Abs(this.betrag).ToString("#,##0.00") + " " + this.Seite.Bezeichnung;
		}
	}
}
