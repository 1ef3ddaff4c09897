using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Auswahl einer Einheit für einen Artikel: zuerst die Einkaufs- und die Verkaufseinheit des
	/// Artikels (soweit gesetzt), darunter die übrigen Einheiten ihrer Kategorie (ohne Artikeleinheiten
	/// alle Einheiten). Geschützt kann nur angesehen werden.
	/// </summary>
	public class ArtikelEinheitenDlg : Form
	{
		private readonly ListBox lbEinheiten;
		private readonly Button buOk;
		private readonly Button buAbbrechen;
		private Einheit ekEinheit;
		private Einheit vkEinheit;
		private bool geschützt = true;

		private sealed class Eintrag
		{
			internal readonly Einheit Einheit;
			private readonly string text;

			internal Eintrag(Einheit einheit, string zusatz)
			{
				Einheit = einheit;
				text = einheit.Bezeichnung + " (" + einheit.MatchCode + ")" + (zusatz.Length > 0 ? " – " + zusatz : "");
			}

			public override string ToString()
			{
				return text;
			}
		}

		public ArtikelEinheitenDlg()
		{
			lbEinheiten = new ListBox();
			buOk = new Button();
			buAbbrechen = new Button();
			SuspendLayout();
			lbEinheiten.SetBounds(8, 8, 264, 212);
			lbEinheiten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lbEinheiten.DoubleClick += delegate { if (buOk.Enabled && lbEinheiten.SelectedItem != null) DialogResult = DialogResult.OK; };
			buOk.Text = Texte.T("OK");
			buOk.DialogResult = DialogResult.OK;
			buOk.SetBounds(116, 228, 75, 23);
			buOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buAbbrechen.Text = Texte.T("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.SetBounds(197, 228, 75, 23);
			buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Controls.AddRange(new Control[] { lbEinheiten, buOk, buAbbrechen });
			AcceptButton = buOk;
			CancelButton = buAbbrechen;
			ClientSize = new Size(280, 259);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Text = Texte.T("Einheit auswählen");
			ResumeLayout(false);
		}

		/// <summary>
		/// Die Einkaufseinheit des Artikels (null: keine).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Einheit EkEinheit
		{
			get { return ekEinheit; }
			set { ekEinheit = value; }
		}

		/// <summary>
		/// Die Verkaufseinheit des Artikels (null: keine).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Einheit VkEinheit
		{
			get { return vkEinheit; }
			set { vkEinheit = value; }
		}

		/// <summary>
		/// Geschützt: nur ansehen (Standard, bis der Empfänger von Suchen2 es aufhebt).
		/// </summary>
		[DefaultValue(true)]
		public bool Protected
		{
			get { return geschützt; }
			set { geschützt = value; }
		}

		/// <summary>
		/// Die ausgewählte Einheit (null: keine).
		/// </summary>
		[Browsable(false)]
		public Einheit Auswahl
		{
			get
			{
				Eintrag e = lbEinheiten.SelectedItem as Eintrag;
				return e != null ? e.Einheit : null;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lbEinheiten.Items.Clear();
			List<Einheit> gezeigt = new List<Einheit>();
			if (ekEinheit != null)
			{
				lbEinheiten.Items.Add(new Eintrag(ekEinheit, Texte.T("Einkauf")));
				gezeigt.Add(ekEinheit);
			}
			if (vkEinheit != null && !gezeigt.Contains(vkEinheit))
			{
				lbEinheiten.Items.Add(new Eintrag(vkEinheit, Texte.T("Verkauf")));
				gezeigt.Add(vkEinheit);
			}
			Einheit bezug = ekEinheit ?? vkEinheit;
			IEnumerable<Einheit> weitere = bezug != null
				? EinheitenTabelle.EinheitenDerKategorie(bezug.Kategorie)
				: EinheitenTabelle.GetAllEinheiten();
			foreach (Einheit einheit in weitere)
				if (!einheit.Gesperrt && einheit.ID != 0 && !gezeigt.Contains(einheit))
					lbEinheiten.Items.Add(new Eintrag(einheit, ""));
			if (lbEinheiten.Items.Count > 0)
				lbEinheiten.SelectedIndex = 0;
			lbEinheiten.Enabled = !geschützt;
			buOk.Enabled = !geschützt;
		}
	}
}
