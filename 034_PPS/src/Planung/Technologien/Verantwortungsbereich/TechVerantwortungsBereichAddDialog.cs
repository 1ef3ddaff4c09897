/*
 * A modal dialog that edits one VerantwortungsBereich or builds a new one from an activity text,
 * an assignee, a company area and a status. The constructors choose the new or edit path, and Init
 * fills the status list and, when editing, the inputs from the entry. When the dialog closes with
 * OK, Eingabefehler checks the inputs. A failed check cancels the close. Otherwise the inputs are
 * written into the existing entry, or a new entry is created and exposed through
 * VerantwortBereich.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PPS.Planung.Technologien.Verantwortungsbereich;

public class TechVerantwortungsBereichAddDialog : ZephirDialog
{
	private IContainer components;

	private VerantwortungsBereich verantwortBereich;
	private bool isNew;
	private ZephirLabel label3;
	private ZephirLabel label4;
	private ZephirLabel label1;
	private GroupBox groupBox1;
	private ZephirLabel label5;
	private ZephirTextBox tbTätigkeit;
	private BereichePicker ucBereiche;
	private UserPicker ucUser;
	private ZephirComboBox cobStatus;

	public VerantwortungsBereich VerantwortBereich
	{
		get => verantwortBereich;
		set => verantwortBereich = value;
	}

	public TechVerantwortungsBereichAddDialog()
	{
		InitializeComponent();

		// Without a current user Init is skipped, so the status list stays empty, isNew stays
		// false, and an OK fails the status check.
		if (User.Current is null)
		{
			return;
		}

		isNew = true;

		Init();
	}

	public TechVerantwortungsBereichAddDialog(VerantwortungsBereich vb)
	{
		InitializeComponent();

		if (User.Current is null)
		{
			return;
		}

		// A null entry, as the add handler passes, takes the new path.
		if (vb != null)
		{
			verantwortBereich = vb;
			isNew = false;
		}
		else
		{
			isNew = true;
		}

		Init();
	}

	public void Init()
	{
		cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;

		cobStatus.Items.Clear();

		cobStatus.Items.AddRange(StatusVerantwortungsBereich.GetValues());

		label5.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");

		if (!isNew)
		{
			// An entry without a status is shown as Unfertig, so saving it stores that value.
			if (verantwortBereich.Status == null)
			{
				cobStatus.SelectedItem = StatusVerantwortungsBereich.Unfertig;
			}
			else
			{
				cobStatus.SelectedItem = verantwortBereich.Status;
			}

			ucUser.Mitarbeiter = verantwortBereich.Bearbeiter;

			tbTätigkeit.Text = verantwortBereich.Tätigkeit;

			ucBereiche.Bereich = verantwortBereich.UnternehmensBereich;
		}
		else
		{
			cobStatus.SelectedItem = StatusVerantwortungsBereich.Unfertig;
		}

		tbTätigkeit.Focus();
		tbTätigkeit.Select();
	}

	private void TechVerantwortungsBereichAddDialog_Closing(object sender, CancelEventArgs e)
	{
		if (DialogResult == DialogResult.OK)
		{
			if (Eingabefehler())
			{
				// The close is cancelled so the dialog stays open for the user to correct the
				// input.
				DialogResult = DialogResult.Cancel;

				e.Cancel = true;

				return;
			}

			if (isNew)
			{
				// The new entry is built only here, so VerantwortBereich stays null for a new
				// entry until a valid OK.
				verantwortBereich = new VerantwortungsBereich(tbTätigkeit.Text, ucUser.Mitarbeiter!, ucBereiche.Bereich!, (StatusVerantwortungsBereich)cobStatus.SelectedItem);
			}
			else
			{
				// The caller's object is changed in place before ShowDialog returns.
				verantwortBereich.Bearbeiter = ucUser.Mitarbeiter;

				verantwortBereich.Status = (StatusVerantwortungsBereich)cobStatus.SelectedItem;

				verantwortBereich.Tätigkeit = tbTätigkeit.Text;

				verantwortBereich.UnternehmensBereich = ucBereiche.Bereich;
			}
		}
	}

	private bool Eingabefehler()
	{
		// The checks run in order and stop at the first failure, each showing one notification:
		// empty activity, no status, then neither assignee nor company area.
		if (tbTätigkeit.Text == null || tbTätigkeit.Text == "")
		{
			ZephirEvents.Notification(Sprachtools.Translate("Keine Tätigkeit angegeben."));

			return true;
		}
		if (cobStatus.SelectedItem == null)
		{
			ZephirEvents.Notification(Sprachtools.Translate("Kein Status angegeben."));

			return true;
		}
		// Either the assignee or the company area alone is enough.
		if (ucBereiche.Bereich == null && ucUser.Mitarbeiter == null)
		{
			ZephirEvents.Notification(Sprachtools.Translate("Es muss wenigstens der Bearbeiter oder der Unternehmensbereich ausgewählt sein."));

			return true;
		}

		return false;
	}
	#region Vom Komponentendesigner generierter Code

	/// <summary>
	/// Die verwendeten Ressourcen bereinigen.
	/// </summary>

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(TechVerantwortungsBereichAddDialog));
		cobStatus = new ZephirComboBox();
		tbTätigkeit = new ZephirTextBox();
		label1 = new ZephirLabel();
		label3 = new ZephirLabel();
		label4 = new ZephirLabel();
		groupBox1 = new GroupBox();
		ucUser = new UserPicker();
		label5 = new ZephirLabel();
		ucBereiche = new BereichePicker();
		groupBox1.SuspendLayout();
		SuspendLayout();
		// 
		// cobStatus
		// 
		cobStatus.Location = new Point(96, 152);
		cobStatus.Name = "cobStatus";
		cobStatus.Size = new Size(304, 23);
		cobStatus.TabIndex = 3;
		// 
		// tbTätigkeit
		// 
		tbTätigkeit.BackColor = SystemColors.Window;
		tbTätigkeit.ForeColor = SystemColors.ControlText;
		tbTätigkeit.Location = new Point(96, 32);
		tbTätigkeit.MaxLength = 255;
		tbTätigkeit.Name = "tbTätigkeit";
		tbTätigkeit.Size = new Size(304, 21);
		tbTätigkeit.TabIndex = 0;
		// 
		// label1
		// 
		label1.Location = new Point(16, 32);
		label1.Name = "label1";
		label1.Size = new Size(64, 23);
		label1.TabIndex = 55;
		label1.Text = "Tätigkeit";
		label1.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// label3
		// 
		label3.Location = new Point(16, 112);
		label3.Name = "label3";
		label3.Size = new Size(48, 23);
		label3.TabIndex = 57;
		label3.Text = "Bereich";
		label3.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// label4
		// 
		label4.Location = new Point(16, 152);
		label4.Name = "label4";
		label4.Size = new Size(40, 23);
		label4.TabIndex = 58;
		label4.Text = "Status";
		label4.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// groupBox1
		// 
		groupBox1.Controls.Add(ucUser);
		groupBox1.Controls.Add(label5);
		groupBox1.Controls.Add(ucBereiche);
		groupBox1.Controls.Add(tbTätigkeit);
		groupBox1.Controls.Add(cobStatus);
		groupBox1.Controls.Add(label3);
		groupBox1.Controls.Add(label4);
		groupBox1.Controls.Add(label1);
		groupBox1.Location = new Point(0, 0);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new Size(424, 200);
		groupBox1.TabIndex = 60;
		groupBox1.TabStop = false;
		// 
		// ucUser
		// 
		ucUser.Location = new Point(96, 72);
		ucUser.Name = "ucUser";
		ucUser.Size = new Size(304, 21);
		ucUser.TabIndex = 1;
		// 
		// label5
		// 
		label5.Location = new Point(16, 72);
		label5.Name = "label5";
		label5.Size = new Size(64, 23);
		label5.TabIndex = 62;
		label5.Text = "?";
		label5.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// ucBereiche
		// 
		ucBereiche.Location = new Point(96, 112);
		ucBereiche.Name = "ucBereiche";
		ucBereiche.Size = new Size(304, 24);
		ucBereiche.TabIndex = 2;
		// 
		// TechVerantwortungsBereichAddDialog
		// 
		AutoScaleBaseSize = new Size(6, 14);
		ClientSize = new Size(426, 247);
		Controls.Add(groupBox1);
		Icon = (Icon)resources.GetObject("$this.Icon")!;
		Name = "TechVerantwortungsBereichAddDialog";
		Text = "Verantwortungsbereich";
		Closing += TechVerantwortungsBereichAddDialog_Closing;
		Controls.SetChildIndex(groupBox1, 0);
		groupBox1.ResumeLayout(false);
		groupBox1.PerformLayout();
		ResumeLayout(false);
	}
	#endregion
}
