/*
 * Shows and edits the signature date and remarks of a business partner's SEPA direct-debit
 * mandate. Both fields are prefilled from the partner's Sepamandat, and closing is blocked while
 * no date is entered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner;

/// <summary>
/// Dialog für das SEPA- Lastschrift- Mandat
/// </summary>
public class MandatDialog : ZephirDialog
{
	public Geschäftspartner kunde = null;

	private IContainer components;

	private ZephirLabel lBermerkungen;

	public ZephirTextBox tbBemerkungen;

	private ZephirLabel l1;

	public ZephirDatePicker dpUnterschriftsdatum;

	/// <summary>
	/// Konstruktor
	/// </summary>
	public MandatDialog(Geschäftspartner Kunde)
	{
		InitializeComponent();
		kunde = Kunde;
		MaskeLaden();
	}

	private void MaskeLaden()
	{
		// Remarks are loaded only together with an existing signature date; otherwise both fields
		// stay empty.
		if (kunde.Sepamandat.DatumUnterschrift != null)
		{
			dpUnterschriftsdatum.ZephirValue = kunde.Sepamandat.DatumUnterschrift;
			tbBemerkungen.Text = kunde.Sepamandat.Bemerkungen;
		}
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		// A missing date cancels the close unless focus is on the cancel button, so cancelling
		// still works with an empty date.
		if (!AbbrechenButton.ContainsFocus && dpUnterschriftsdatum.ZephirValue == null)
		{
			MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie ein Datum für die Unterschrift ein."), Sprachtools.Translate("Datum der Unterschrift"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			e.Cancel = true;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		lBermerkungen = new ZephirLabel();
		tbBemerkungen = new ZephirTextBox();
		l1 = new ZephirLabel();
		dpUnterschriftsdatum = new ZephirDatePicker();
		buttonPanel.SuspendLayout();
		SuspendLayout();
		buAbbrechen.Location = new Point(402, 8);
		buOK.Location = new Point(314, 8);
		buttonPanel.Location = new Point(0, 115);
		buttonPanel.Size = new Size(488, 40);
		lBermerkungen.AutoSize = true;
		lBermerkungen.Location = new Point(12, 36);
		lBermerkungen.Name = "lBermerkungen";
		lBermerkungen.Size = new Size(85, 15);
		lBermerkungen.TabIndex = 1001;
		lBermerkungen.Text = "Bemerkungen";
		lBermerkungen.TextAlign = ContentAlignment.MiddleLeft;
		tbBemerkungen.AcceptsReturn = true;
		tbBemerkungen.AcceptsTab = true;
		tbBemerkungen.Location = new Point(110, 36);
		tbBemerkungen.MaxLength = 65000;
		tbBemerkungen.Multiline = true;
		tbBemerkungen.Name = "tbBemerkungen";
		tbBemerkungen.ScrollBars = ScrollBars.Both;
		tbBemerkungen.Size = new Size(372, 73);
		tbBemerkungen.TabForwardHandling = false;
		tbBemerkungen.TabIndex = 1002;
		l1.Location = new Point(12, 9);
		l1.Name = "l1";
		l1.Size = new Size(333, 15);
		l1.TabIndex = 1003;
		l1.Text = "Das Sepa- Mandat wurde unterschrieben und angelegt am:";
		l1.TextAlign = ContentAlignment.MiddleLeft;
		dpUnterschriftsdatum.Location = new Point(351, 9);
		dpUnterschriftsdatum.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
		dpUnterschriftsdatum.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
		dpUnterschriftsdatum.Name = "dpUnterschriftsdatum";
		dpUnterschriftsdatum.Size = new Size(88, 21);
		dpUnterschriftsdatum.TabIndex = 1004;
		AutoScaleDimensions = new SizeF(7f, 15f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(488, 155);
		Controls.Add(dpUnterschriftsdatum);
		Controls.Add(l1);
		Controls.Add(tbBemerkungen);
		Controls.Add(lBermerkungen);
		Name = "MandatDialog";
		Text = "Sepa-Mandatsanzeige";
		Controls.SetChildIndex(buttonPanel, 0);
		Controls.SetChildIndex(lBermerkungen, 0);
		Controls.SetChildIndex(tbBemerkungen, 0);
		Controls.SetChildIndex(l1, 0);
		Controls.SetChildIndex(dpUnterschriftsdatum, 0);
		buttonPanel.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
