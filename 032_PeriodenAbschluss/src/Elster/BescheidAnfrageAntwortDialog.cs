/*
 * Lets the user pick an XML server-response file in a dialog and hands its path back through the
 * public verzeichnis field. The constructor seeds that field with a start folder for the file
 * browser. On closing, unless the cancel button has focus, a missing file blocks the close with a
 * message; an existing file's path replaces the start folder in verzeichnis.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss.Elster;

public class BescheidAnfrageAntwortDialog : ZephirDialog
{
	private IContainer components;

	private ZephirLabel lServerantwort;

	private ZephirTextBox tbAntwortpfad;

	private ZephirButton buAntwortPfad;

	/// <summary>
	/// Holds the start folder on input and the chosen file path after a validated close.
	/// </summary>
	public string verzeichnis = "";

	public BescheidAnfrageAntwortDialog(string Pfad, bool Abholung)
	{
		InitializeComponent();
		// Without a current user, verzeichnis stays empty and the default title remains.
		if (User.Current == null)
		{
			return;
		}
		verzeichnis = Pfad;
		if (!Abholung)
		{
			Text = Sprachtools.Translate("Bitte wählen Sie hier die Serverantwort XML-Datei der Abholungsanfrage aus");
		}
	}

	private bool Validierung()
	{
		// True means no file exists at the typed path, so the close is blocked.
		if (!System.IO.File.Exists(tbAntwortpfad.Text))
		{
			return true;
		}
		return false;
	}

	private void buAntwortPfad_Click(object sender, EventArgs e)
	{
		using OpenFileDialog openFileDialog = new OpenFileDialog();
		openFileDialog.InitialDirectory = verzeichnis;
		if (openFileDialog.ShowDialog(this) == DialogResult.OK)
		{
			tbAntwortpfad.Text = openFileDialog.FileName;
		}
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		// Focus on the cancel button skips validation, so cancelling works with an empty or wrong
		// path.
		if (!AbbrechenButton.ContainsFocus)
		{
			if (Validierung())
			{
				MessageBox.Show(this, Sprachtools.Translate("Das XML-Datei konnte nicht gefunden werden.\nBitte überprüfen Sie die Pfadangabe."), Sprachtools.S_Achtung);
				e.Cancel = true;
			}
			else
			{
				// Overwrites the start folder, so callers read the chosen file path from the same
				// field.
				verzeichnis = tbAntwortpfad.Text;
				base.OnClosing(e);
			}
		}
		else
		{
			base.OnClosing(e);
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
		this.lServerantwort = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbAntwortpfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.buAntwortPfad = new WindowsControlLibrary.BaseControls.ZephirButton();
		base.SuspendLayout();
		this.lServerantwort.AutoSize = true;
		this.lServerantwort.Location = new System.Drawing.Point(12, 24);
		this.lServerantwort.Name = "lServerantwort";
		this.lServerantwort.Size = new System.Drawing.Size(148, 15);
		this.lServerantwort.TabIndex = 1001;
		this.lServerantwort.Text = "Serverantwortpfadangabe";
		this.lServerantwort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.tbAntwortpfad.Location = new System.Drawing.Point(166, 21);
		this.tbAntwortpfad.Name = "tbAntwortpfad";
		this.tbAntwortpfad.Size = new System.Drawing.Size(248, 21);
		this.tbAntwortpfad.TabIndex = 1002;
		this.buAntwortPfad.Location = new System.Drawing.Point(427, 19);
		this.buAntwortPfad.Name = "buAntwortPfad";
		this.buAntwortPfad.Size = new System.Drawing.Size(75, 23);
		this.buAntwortPfad.TabIndex = 1003;
		this.buAntwortPfad.Text = "Pfadsuche";
		this.buAntwortPfad.UseVisualStyleBackColor = true;
		this.buAntwortPfad.Click += new System.EventHandler(buAntwortPfad_Click);
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(509, 95);
		base.Controls.Add(this.buAntwortPfad);
		base.Controls.Add(this.tbAntwortpfad);
		base.Controls.Add(this.lServerantwort);
		base.Name = "BescheidAnfrageAntwortDialog";
		this.Text = "Bitte wählen Sie hier die Serverantwort XML-Datei der Anfrage aus";
		base.Controls.SetChildIndex(this.lServerantwort, 0);
		base.Controls.SetChildIndex(this.tbAntwortpfad, 0);
		base.Controls.SetChildIndex(this.buAntwortPfad, 0);
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
