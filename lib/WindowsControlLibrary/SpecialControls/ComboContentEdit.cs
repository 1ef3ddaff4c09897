using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Dialog zum Bearbeiten des Inhalts einer EditableComboBox (ecob): die Liste zeigt ihre Einträge
	/// (Tag = ID), Löschen entfernt die gewählten aus ihrer Tabelle, OK schließt. Abgeleitete Dialoge
	/// füllen die Liste selbst und überschreiben buLöschen_Click; ohne eigene Einträge zeigt der
	/// Dialog die der ComboBox.
	/// </summary>
	public class ComboContentEdit : Form
	{
		/// <summary>Die ComboBox, deren Inhalt bearbeitet wird.</summary>
		protected EditableComboBox ecob;

		protected ListView listView;
		protected ColumnHeader columnHeader1;
		protected ImageList imageList1;
		protected Button buOK;
		protected Button buLöschen;

		private readonly IContainer komponenten = new Container();

		public ComboContentEdit()
		{
			listView = new ListView();
			columnHeader1 = new ColumnHeader();
			imageList1 = new ImageList(komponenten);
			buOK = new Button();
			buLöschen = new Button();
			SuspendLayout();

			columnHeader1.Text = Sprachtools.Translate("Eintrag");
			columnHeader1.Width = 220;
			listView.Columns.Add(columnHeader1);
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.HideSelection = false;
			listView.MultiSelect = true;
			listView.HeaderStyle = ColumnHeaderStyle.None;
			listView.SmallImageList = imageList1;
			listView.Location = new Point(0, 0);
			listView.Size = new Size(305, 204);
			listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listView.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Delete)
					buLöschen_Click(sender, EventArgs.Empty);
			};

			buLöschen.Text = Sprachtools.Translate("Löschen");
			buLöschen.Size = new Size(75, 23);
			buLöschen.Location = new Point(8, 212);
			buLöschen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buLöschen.Click += new EventHandler(buLöschen_Click);

			buOK.Text = Sprachtools.Translate("OK");
			buOK.Size = new Size(75, 23);
			buOK.Location = new Point(222, 212);
			buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buOK.DialogResult = DialogResult.OK;

			ClientSize = new Size(305, 243);
			Controls.Add(listView);
			Controls.Add(buLöschen);
			Controls.Add(buOK);
			AcceptButton = buOK;
			CancelButton = buOK;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			Text = Sprachtools.Translate("Einträge bearbeiten");
			ResumeLayout(false);
		}

		public ComboContentEdit(EditableComboBox ecob)
			: this()
		{
			this.ecob = ecob;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (listView.Items.Count > 0 || ecob == null)
				return;
			listView.BeginUpdate();
			try
			{
				foreach (KeyValuePair<long, string> eintrag in ecob.Einträge())
				{
					ListViewItem item = new ListViewItem(eintrag.Value);
					item.Tag = eintrag.Key;
					listView.Items.Add(item);
					if (eintrag.Value == ecob.Text)
						item.Selected = true;
				}
			}
			finally
			{
				listView.EndUpdate();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (columnHeader1 != null && listView != null && listView.ClientSize.Width > 0)
				columnHeader1.Width = listView.ClientSize.Width;
		}

		/// <summary>
		/// Löscht nach Rückfrage die gewählten Einträge aus der Tabelle der ComboBox.
		/// </summary>
		protected virtual void buLöschen_Click(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 0 || ecob == null)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Eintrag wirklich löschen?"), Sprachtools.Translate("Bestätigen"),
				MessageBoxButtons.OKCancel) != DialogResult.OK)
				return;
			foreach (ListViewItem item in new List<ListViewItem>(ListeDerGewählten()))
			{
				try
				{
					if (item.Tag != null)
						ecob.EintragLöschen(Convert.ToInt64(item.Tag));
					listView.Items.Remove(item);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, Sprachtools.Translate("Der Eintrag kann nicht gelöscht werden da er bereits verwendet wird.") + "\n" + ex.Message,
						Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private IEnumerable<ListViewItem> ListeDerGewählten()
		{
			foreach (ListViewItem item in listView.SelectedItems)
				yield return item;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				komponenten.Dispose();
			base.Dispose(disposing);
		}
	}
}
