using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Lagerverwaltung
{
	/// <summary>
	/// Picker für Lagerbereich und Lagerplatz: Lagernummer, Bereichsnummer und der volle Name; der
	/// Suchknopf öffnet eine Liste der Lagerplätze der zulässigen Lagertypen.
	/// </summary>
	public class LagerPicker : BasePicker
	{
		private ZephirComboBox cobLagerplatz;
		private LagerBereich lagerBereich;
		private LagerPlatz lagerPlatz;
		private bool lpAusInventur;
		private bool allowHilfslager;
		private ZephirTextBox tbBereich;
		private Artikelstamm.Artikel artikel;
		private List<LagerTyp> zulässigeLagerTypen = new List<LagerTyp>();

		/// <summary>
		/// Bei false listet die Suche die Plätze aller Artikel, sonst nur die für den Artikel
		/// zugelassenen (ohne Artikel oder mit dessen Variante).
		/// </summary>
		public bool Artikellagersuche = true;

		public LagerPicker() : base(true)
		{
			this.Name = "LagerPicker";

			// Ohne angemeldeten Benutzer (Designer) bleibt es beim Grundgerüst.
			if (User.Current == null)
				return;

			tbBereich = new ZephirTextBox();
			tbBereich.Dock = DockStyle.Left;
			tbBereich.TextAlign = HorizontalAlignment.Right;
			this.Controls.Add(tbBereich);

			tbNummer.Width = 20;
			tbBereich.Width = 40;

			this.Controls.SetChildIndex(tbNummer, 3);
			this.Controls.SetChildIndex(tbBereich, 2);
			this.Controls.SetChildIndex(buSuchen, 1);
			this.Controls.SetChildIndex(tbBezeichnung, 0);

			tbBereich.TextChanged += delegate { if (tbBereich.Focused) OnContentChanged(); };
			this.AuswahlGeändert += new EventHandler(LagerPicker_AuswahlGeändert);

			// Zulässig ist zunächst nur das normale Lager; Aufrufer ergänzen die Liste.
			zulässigeLagerTypen.Add(LagerTyp.Normal);
		}

		public override bool Protected
		{
			get { return base.Protected; }
			set
			{
				base.Protected = value;
				if (tbBereich != null)
					tbBereich.Protected = base.Protected;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowHilfslager
		{
			[DebuggerStepThrough]
			get { return this.allowHilfslager; }
			set { this.allowHilfslager = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<LagerTyp> ZulässigeLagerTypen
		{
			[DebuggerStepThrough]
			get { return this.zulässigeLagerTypen; }
		}

		/// <summary>
		/// Bei der Inventur darf jeder Lagertyp gewählt werden.
		/// </summary>
		public bool LagerAuswahlAusInventur
		{
			get { return this.lpAusInventur; }
			set { this.lpAusInventur = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Artikelstamm.Artikel Artikel
		{
			get { return this.artikel; }
			set { this.artikel = value; }
		}

		/// <summary>
		/// Prüft, ob der Bereich gewählt werden darf, und wirft sonst eine InvalidOperationException.
		/// </summary>
		private void PrüfeLagerTyp(LagerBereich Bereich)
		{
			if (Bereich == null || this.artikel == null || this.lpAusInventur)
				return;
			if (this.zulässigeLagerTypen.IndexOf(Bereich.LagerTyp) != -1)
				return;
			if (this.zulässigeLagerTypen.Contains(LagerTyp.Normal) && !this.zulässigeLagerTypen.Contains(LagerTyp.Kundenbeistelllager))
				throw new InvalidOperationException(Sprachtools.Translate("Hilfslager dürfen nicht verwendet werden."));
			else if (this.zulässigeLagerTypen.Contains(LagerTyp.Kundenbeistelllager))
				throw new InvalidOperationException(Sprachtools.Translate("Es darf nur aus dem Kundenbeistelllager entnommen werden."));
			else
				throw new InvalidOperationException(Sprachtools.Translate("Dieses Lager darf nicht verwendet werden."));
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LagerBereich LagerBereich
		{
			[DebuggerStepThrough]
			get { return this.lagerBereich; }
			set
			{
				PrüfeLagerTyp(value);

				this.lagerBereich = value;
				this.OnAuswahlGeändert();

				if (value != null)
				{
					this.tbNummer.Text = value.Lager.Nummer;
					// Der Standardbereich steht für das ganze Lager.
					if (value.IsDefault)
					{
						this.tbBezeichnung.Text = value.Lager.Bezeichnung;
						if (tbBereich != null) tbBereich.Text = "";
					}
					else
					{
						this.tbBezeichnung.Text = value.FullName;
						if (tbBereich != null) tbBereich.Text = value.Nummer;
					}
				}
				else
				{
					if (tbBereich != null) tbBereich.Text = "";
					this.tbNummer.Text = "";
					this.tbBezeichnung.Text = "";
				}
			}
		}

		/// <summary>
		/// Der gewählte Platz; ohne eigenen Platz der Standardplatz des gewählten Bereichs.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LagerPlatz Lagerplatz
		{
			get
			{
				if (this.cobLagerplatz != null && this.cobLagerplatz.SelectedItem != null)
					return this.cobLagerplatz.SelectedItem as LagerPlatz;

				if (this.lagerPlatz != null && this.lagerPlatz.LagerBereich == this.lagerBereich)
					return this.lagerPlatz;

				return (this.lagerBereich == null) ? null : this.lagerBereich.DefaultLagerPlatz;
			}
			set
			{
				this.LagerBereich = (value == null) ? null : value.LagerBereich;
				this.lagerPlatz = value;
				if (value != null && !value.IsDefault)
					this.tbBezeichnung.Text = value.FullName;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZephirComboBox LagerplatzCombo
		{
			get { return this.cobLagerplatz; }
			set { this.cobLagerplatz = value; }
		}

		protected override bool Suchen()
		{
			using (LagerplatzAuswahl dlg = new LagerplatzAuswahl(this))
			{
				if (dlg.ShowDialog(this) != DialogResult.OK || dlg.Gewählt == null)
					return false;
				try
				{
					this.Lagerplatz = dlg.Gewählt;
				}
				catch (Exception exc)
				{
					ZephirEvents.Notification(exc);
					this.LagerBereich = null;
				}
				return true;
			}
		}

		protected override void PickerValidating()
		{
			this.LagerBereich = this.tbNummer.Text == "" ? null : LagerBereich.GetLagerBereich(this.User, this.tbNummer.Text, tbBereich == null ? "" : tbBereich.Text);
		}

		private void LagerPicker_AuswahlGeändert(object sender, EventArgs e)
		{
			if (this.cobLagerplatz == null)
				return;
			// Die Liste zeigt die Plätze des gewählten Bereichs ohne dessen Standardplatz.
			this.cobLagerplatz.Items.Clear();
			if (this.lagerBereich != null)
			{
				foreach (LagerPlatz l in this.lagerBereich.Lagerplätze)
				{
					if (!l.IsDefault)
						this.cobLagerplatz.Items.Add(l);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return (this.lagerBereich == null) ? 0 : this.lagerBereich.ID; }
			set { this.LagerBereich = DatensatzToolkit.IsValidID(value) ? LagerManager.GetLagerBereich(value) : null; }
		}

		public void ChangeText(string text)
		{
			tbBezeichnung.Text = text;
		}

		/// <summary>
		/// Liste der nicht gesperrten, nicht archivierten Lagerplätze der zulässigen Lagertypen (bei
		/// der Inventur aller Typen); mit Artikel nur die für ihn zugelassenen Plätze.
		/// </summary>
		private class LagerplatzAuswahl : Form
		{
			private readonly ListBox lbPlätze = new ListBox();
			public LagerPlatz Gewählt;

			public LagerplatzAuswahl(LagerPicker Picker)
			{
				this.Text = Sprachtools.Translate("Lagerplatz auswählen");
				this.StartPosition = FormStartPosition.CenterParent;
				this.Size = new Size(420, 480);
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				this.ShowInTaskbar = false;

				Button buOK = new Button();
				buOK.Text = Sprachtools.Translate("OK");
				buOK.DialogResult = DialogResult.OK;
				Button buAbbrechen = new Button();
				buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
				buAbbrechen.DialogResult = DialogResult.Cancel;
				FlowLayoutPanel knöpfe = new FlowLayoutPanel();
				knöpfe.Dock = DockStyle.Bottom;
				knöpfe.FlowDirection = FlowDirection.RightToLeft;
				knöpfe.Height = 34;
				knöpfe.Controls.Add(buAbbrechen);
				knöpfe.Controls.Add(buOK);

				lbPlätze.Dock = DockStyle.Fill;
				lbPlätze.DoubleClick += delegate { if (lbPlätze.SelectedItem != null) { this.DialogResult = DialogResult.OK; } };
				this.Controls.Add(lbPlätze);
				this.Controls.Add(knöpfe);
				this.AcceptButton = buOK;
				this.CancelButton = buAbbrechen;

				Füllen(Picker);
			}

			private void Füllen(LagerPicker Picker)
			{
				DB_Connection dbConn = User.Current.Datenbankverbindung;
				StringBuilder q = new StringBuilder();
				q.Append("SELECT lp.LagerplatzID FROM lagerplatz lp");
				q.Append(" JOIN lagerbereich lb ON lb.LagerBereichID=lp.LagerbereichID");
				q.Append(" JOIN lagerort lo ON lo.LagerOrtID=lp.LagerOrtID");
				q.Append(" WHERE IFNULL(lo.bLagersperre,0)=0 AND IFNULL(lb.bBereichsperre,0)=0");
				if (!Picker.LagerAuswahlAusInventur && Picker.ZulässigeLagerTypen.Count > 0)
				{
					q.Append(" AND lb.eTyp IN (");
					for (int i = 0; i < Picker.ZulässigeLagerTypen.Count; i++)
						q.Append(i == 0 ? "" : ",").Append(Picker.ZulässigeLagerTypen[i].ID);
					q.Append(")");
				}
				List<Parameter> parameter = new List<Parameter>();
				if (Picker.Artikel != null && Picker.Artikellagersuche)
				{
					q.Append(" AND (lp.VariantenID IS NULL OR lp.VariantenID=0 OR lp.VariantenID=?VariantenID)");
					parameter.Add(new Parameter("VariantenID", Picker.Artikel.VariantenID));
				}
				q.Append(" ORDER BY lo.aNummer, lb.aNummer, lp.Nummer");

				foreach (object id in dbConn.getSingleColumn(q.ToString(), parameter.ToArray()))
				{
					LagerPlatz lp = LagerManager.GetLagerPlatz(Convert.ToInt32(id));
					if (lp != null && !lp.Archiviert && !lp.LagerplatzSperre)
						lbPlätze.Items.Add(lp);
				}
				if (Picker.Lagerplatz != null)
					lbPlätze.SelectedItem = Picker.Lagerplatz;
			}

			protected override void OnClosing(CancelEventArgs e)
			{
				base.OnClosing(e);
				Gewählt = lbPlätze.SelectedItem as LagerPlatz;
			}
		}
	}
}
