/*
 * Blocks on one of two waits while showing progress. In mode 1 it receives the path of a generated
 * PDF through a Windows mailslot and moves that file to Filename. In mode 2 it takes the shared
 * SyncPDF mutex. The Shown handler picks the mode and sets DialogResult from the outcome. Both
 * loops run on the UI thread, polling every 500 ms for up to 30 s; they advance the progress bar
 * and call DoEvents so a click on Cancel can set bCancel. Failures leave their message in
 * SyncError.
 */
using System;
using System.Threading;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32.SafeHandles;

namespace FormularModul
{
	public class SyncProgressForm : Form
	{
		/// <summary>
		/// Poll interval and total wait in milliseconds; 30000 / 500 gives a progress bar of 60
		/// steps.
		/// </summary>
		const int sleepTime = 500;
		const int TimeOut = 30000;

		static string sync = "SyncPDF";
		/// <summary>
		/// A mailslot message that carries the file name is enclosed in these two tags.
		/// </summary>
		static string termA = "<" + sync + ">";
		static string termE = "</" + sync + ">";
		// Modus 1: PDF-Generierungsprogress
		// Modus 2: Mutex-Wait Progress
		public int Modus;
		public string SyncError = "";
		public string Filename = "";
		private bool bCancel;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button buCancel;
		private System.Windows.Forms.Label label1;

		public SyncProgressForm()
		{
			InitializeComponent();
		}

		private bool Sync(out string Filename)
		{
			bool refAdded = false;
			SafeFileHandle _mailslot = null;
			Filename = "";
			try
			{
				SyncError = "<Unbekannt>";

				// Erstellt den MailSlot-Server (diese anwendung)
				_mailslot = MailSlotServer.External.CreateMailslot(@"\\.\mailslot\zephir_syncpdf", 512, -1, IntPtr.Zero);
				if (_mailslot.IsInvalid)
				{
					SyncError = "Der MailSlot konnte nicht erstellt werden!";
					return false;
				}

				IntPtr nRead, nMax, nNext, nCount;

				// The extra reference keeps the handle valid while a second, non-owning
				// SafeFileHandle wraps it for the FileStream. Disposing that stream therefore
				// leaves the mailslot open; the finally block releases the reference and closes
				// it.
				_mailslot.DangerousAddRef(ref refAdded);

				// Wartet
				int time = 0;
				progressBar1.Maximum = TimeOut / sleepTime;
				Application.DoEvents();
				while (time < TimeOut)
				{
					Thread.Sleep(sleepTime);
					time += sleepTime;
					progressBar1.PerformStep();
					Application.DoEvents();
					if (bCancel)
					{
						SyncError = "Abbruch durch den Benutzer erfolgt!";
						return false;
					}
					// A message count of zero means nothing has arrived; otherwise nNext is the
					// size of the next message and sets the buffer size.
					MailSlotServer.External.GetMailslotInfo(_mailslot, out nMax, out nNext, out nCount, out nRead);
					if (nCount.ToInt32() == 0)
						continue;

					using (FileStream fileStream = new FileStream(new SafeFileHandle(_mailslot.DangerousGetHandle(), false), FileAccess.Read, 400, false))
					{
						if (nNext.ToInt32() == 0)		// Keine Daten?
							continue;
						using (StreamReader reader = new StreamReader(fileStream, Encoding.Default, false, 400))
						{
							// Nachricht einlesen
							char[] buffer = new char[nNext.ToInt32()];
							reader.Read(buffer, 0, nNext.ToInt32());
							string content = new string(buffer);
							if ((content.StartsWith(termA)) && (content.EndsWith(termE)))
							{
								// With termA of 9 characters and termE of 10, a 30-character
								// message yields the 11 characters between the tags.
								Filename = content.Substring(termA.Length, content.Length - termA.Length - termE.Length);
								return true;
							}
							// A quit message ends the wait early and falls through to the time-out
							// text.
							if (content == "<QUIT />")
								break;
						}
					}
				}
				SyncError = "Zeitüberschreitung beim Warten auf den PDF-Konverter.";
			}
			catch (Exception exc)
			{
				SyncError = "Ausnahme: " + exc.Message;
			}
			finally
			{
				try
				{
					if (_mailslot != null)
					{
						if (refAdded)
							_mailslot.DangerousRelease();
						_mailslot.Close();
					}
				}
				catch
				{
				}
			}
			return false;
		}

		private bool StartPdfSync(string newFilename)
		{
			try
			{
				string pdfFilename;
				if (Sync(out pdfFilename))
				{
					if (File.Exists(pdfFilename))
					{
						// A bare file name is placed in the current directory, so it can be
						// compared with the PDF path.
						string dir = Path.GetDirectoryName(newFilename);
						if (dir == "")
							newFilename = Environment.CurrentDirectory + '\\' + newFilename;

						// The comparison ignores case. If the PDF already sits at the target,
						// nothing moves; otherwise an existing target is made writable, deleted
						// and replaced.
						if (String.Compare(newFilename, pdfFilename, true) != 0)
						{
							if (File.Exists(newFilename))
							{
								FileAttributes attr = File.GetAttributes(newFilename);
								if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
								{
									attr -= FileAttributes.ReadOnly;
									File.SetAttributes(newFilename, attr);
								}
								File.Delete(newFilename);
							}
							File.Move(pdfFilename, newFilename);
						}
						return true;
					}
					SyncError = "Die Datei '" + pdfFilename + "' existiert nicht!";
				}
				else
				{
					SyncError = "Synchronisierungs-Fehler! " + SyncError;
				}
			}
			catch (Exception exc)
			{
				SyncError = "Ausnahme: " + exc.Message;
			}
			return false;
		}

		private void GetMutex()
		{
			try
			{
				label1.Text = "Bitte warten, die Synchronisierung mit dem PDF-Konverter läuft...";
				int time = 0;
				progressBar1.Value = 0;
				progressBar1.Maximum = TimeOut / sleepTime;
				Application.DoEvents();
				while (time < TimeOut)
				{
					try
					{
						// Each wait lasts one poll interval. An abandoned mutex counts as
						// acquired, because WaitOne grants ownership in that case as well.
						SyncPDF.bMtxOwner = SyncPDF.mtx.WaitOne(sleepTime, false);
					}
					catch (AbandonedMutexException)
					{
						SyncPDF.bMtxOwner = true;
					}
					if (SyncPDF.bMtxOwner)
					{
						// Ownership is counted in the shared mtx_counter, and the dialog closes
						// with OK.
						++SyncPDF.mtx_counter;
						this.DialogResult = DialogResult.OK;
						return;
					}
					time += sleepTime;
					progressBar1.PerformStep();
					Application.DoEvents();
					if (bCancel)
					{
						this.DialogResult = DialogResult.Cancel;
						return;
					}
				}
			}
			catch (Exception exc)
			{
				SyncError = "Ausnahme: " + exc.Message;
				this.DialogResult = DialogResult.Cancel;
				return;
			}
			SyncError = "Die Synchronisierung ist fehlgeschlagen.";
			this.DialogResult = DialogResult.Cancel;
		}

		private void SyncProgressForm_Shown(object sender, EventArgs e)
		{
			WindowsControlLibrary.ZephirBaseForm.MainWindow.Activate();
			if (Modus == 1)
			{
				label1.Text = "Bitte warten, das PDF-Dokument wird erstellt...";
				// Mode 1 ends with OK on success and Abort on failure, which callers can tell
				// apart from a user Cancel.
				if (StartPdfSync(Filename))
					this.DialogResult = DialogResult.OK;
				else
					this.DialogResult = DialogResult.Abort;
				return;
			}
			if (Modus == 2)
			{
				GetMutex();
			}
		}

		private void buCancel_Click(object sender, EventArgs e)
		{
			// The polling loops read this flag after DoEvents and stop.
			bCancel = true;
			this.DialogResult = DialogResult.Cancel;
			SyncError = "Abbruch durch den Benutzer";
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.buCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(14, 54);
			this.progressBar1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(466, 20);
			this.progressBar1.Step = 1;
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar1.TabIndex = 0;
			// 
			// buCancel
			// 
			this.buCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buCancel.Location = new System.Drawing.Point(203, 90);
			this.buCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.buCancel.Name = "buCancel";
			this.buCancel.Size = new System.Drawing.Size(88, 27);
			this.buCancel.TabIndex = 1;
			this.buCancel.Text = "Abbrechen";
			this.buCancel.UseVisualStyleBackColor = true;
			this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 20);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(255, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "Bitte warten, das PDF-Dokument wird erstellt.";
			// 
			// SyncProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buCancel;
			this.ClientSize = new System.Drawing.Size(494, 126);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buCancel);
			this.Controls.Add(this.progressBar1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.Name = "SyncProgressForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PDF-Generierung ";
			this.Shown += new System.EventHandler(this.SyncProgressForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
