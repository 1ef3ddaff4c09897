/*
 * Lets the user tick which parts of a routing and its operations are copied into the base
 * article's long description, and then runs that copy. The two property setters store the current
 * routing or position and call CheckBoxenLaden, which copies the stored bits into the checkboxes
 * while isLoading makes the handlers ignore those changes. Each handler sets or clears one bit and
 * saves it at once. Routing bits are saved through SaveÜberführungsFlag, and position bits through
 * savepos and UpdateSinglePosition. The transfer button reads only the saved bits, joins the
 * selected texts as RTF in a temporary RichTextBox, optionally puts the article's existing text in
 * front, and saves the result. The handlers and the button use aktTechnologie directly, so it must
 * be set before they can run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using SHA = CallaTia;

namespace PPS.Planung.Technologien.Druckoptionen
{
	/// <summary>
	/// Panel that edits which routing parts go into the article's long description. Routing-level
	/// choices live in aktTechnologie.ÜberführungsFlag and per-operation choices in each position's
	/// Überführungsflag, one bit per checkbox.
	/// </summary>
	public class TechnologieÜberführungsControl : UserControl
	{
        /// <summary>
        /// Position whose bits the lower group edits. It may be null, and then savepos writes
        /// nothing.
        /// </summary>
        private TechnologiePosition aktPosition;
        /// <summary>
        /// Routing whose flag word the upper group edits and whose positions the transfer walks. It
        /// is replaced only through AktTechnologie, which reloads the checkboxes.
        /// </summary>
        private Technologie aktTechnologie;
        /// <summary>
        /// Set while CheckBoxenLaden pushes stored flags into the checkboxes. Setting Checked in
        /// code raises CheckedChanged, and without this guard every load would write the flags back
        /// and save them again.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Edit form set by the host. When it is not null, the transfer first calls
        /// TechnologieSpeichern on it. When it is null, the transfer uses the data as currently
        /// held in memory.
        /// </summary>
        public TechnologieEditForm TechnologieEditForm;

		/// <summary>
		/// Builds the controls only. No routing or position is loaded until the two property
		/// setters are called.
		/// </summary>
		public TechnologieÜberführungsControl()
		{
			InitializeComponent();
		}

        public TechnologiePosition AktTechPos
        {
            get
            {
                return this.aktPosition;
            }
            set
            {
                // The operation group is enabled only when a position with an operation is
                // selected. This keeps the per-operation handlers from running without an
                // aktPosition to change.
                if(value != null && value.Arbeitsgang != null)
                {
                    // The operation's name is passed as the argument for the {0} placeholder, so
                    // the group title names the selected operation.
                    this.gbAG.Text = Sprachtools.Translate("Arbeitsgang: {0}", value.Arbeitsgang.Bezeichnung);
                    this.gbAG.Enabled = true;
                }
                else
                {
                    this.gbAG.Text = Sprachtools.Translate("Kein Arbeitsgang ausgewählt");
                    this.gbAG.Enabled = false;
                }
                // The field is stored before CheckBoxenLaden runs, so the reload reads the new
                // position's bits and not the old one's.
                this.aktPosition = value;
                // Refreshes both groups. With a null position, the operation checkboxes keep their
                // previous ticks but stay disabled.
                CheckBoxenLaden();
            }
        }

        public Technologie AktTechnologie
        {
            get
            {
                return this.aktTechnologie;
            }
            // Unlike AktTechPos, this setter leaves gbAG's title and enabled state as they are.
            // The operation group keeps showing the previous position until AktTechPos is assigned
            // again.
            set
            {
                // Setting a new routing also reloads the checkboxes, so changes are not carried
                // over from the routing shown before.
                this.aktTechnologie = value;
                CheckBoxenLaden();
            }
        }

        /// <summary>
        /// Copies the stored flag bits into the checkboxes. A null routing or position leaves its
        /// group's checkboxes unchanged. isLoading must be reset at the end, or every later click
        /// would be ignored.
        /// </summary>
        private void CheckBoxenLaden()
        {
            // Set before any Checked assignment. WinForms raises CheckedChanged synchronously on
            // each change of Checked, so every handler sees the flag and returns without writing.
            this.isLoading = true;
            if(this.aktTechnologie != null)
            {
                // The AND keeps only this option's bit, so other bits in the same word never
                // affect this box. A nonzero result means ticked.
                if((this.aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.Append) != 0)
                {
                    this.cbAppendOrOverride.Checked = true;
                }
                else
                {
                    this.cbAppendOrOverride.Checked = false;
                }

                if((this.aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechKurzText) != 0)
                {
                    this.cbTechKurzText.Checked = true;
                }
                else
                {
                    this.cbTechKurzText.Checked = false;
                }

                if ((this.aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechLangText) != 0)
                {
                    this.cbTechLangText.Checked = true;
                }
                else
                {
                    this.cbTechLangText.Checked = false;
                }

                if ((this.aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechPosition) != 0)
                {
                    this.cbTechPosZeigen.Checked = true;
                }
                else
                {
                    this.cbTechPosZeigen.Checked = false;
                }
            }
            // The position block is independent of the routing block. A position's boxes are
            // loaded even when aktTechnologie is null.
            if(this.aktPosition != null)
            {
                if((this.aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0)
                {
                    this.cbAGBezeichnung.Checked = true;
                }
                else
                {
                    this.cbAGBezeichnung.Checked = false;
                }

                if ((this.aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosKurzText) != 0)
                {
                    this.cbAGKurzText.Checked = true;
                }
                else
                {
                    this.cbAGKurzText.Checked = false;
                }

                if ((this.aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosLangText) != 0)
                {
                    this.cbAGLangText.Checked = true;
                }
                else
                {
                    this.cbAGLangText.Checked = false;
                }

                if ((this.aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPosition) != 0)
                {
                    this.cbMatPos.Checked = true;
                }
                else
                {
                    this.cbMatPos.Checked = false;
                }

                if ((this.aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPositionKurzText) != 0)
                {
                    this.cbMatPosKurzText.Checked = true;
                }
                else
                {
                    this.cbMatPosKurzText.Checked = false;
                }
            }
            this.isLoading = false;
        }

        /// <summary>
        /// Saving goes through aktTechnologie.Positioncollection, so a routing has to be set
        /// whenever a position is. Only aktPosition is written, never the other positions.
        /// </summary>
        private void savepos()
        {
            // Does nothing while loading or with no position, so programmatic checkbox changes
            // never trigger a save.
            if(aktPosition != null && !isLoading)
            {
                aktTechnologie.Positioncollection.UpdateSinglePosition(aktPosition, false);
            }
        }

        private void cbTechKurzText_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(cbTechKurzText.Checked)
                {
                    // OR is idempotent, so a bit that is already set stays set and the word does
                    // not change. For example, 5 | 4 is still 5.
                    aktTechnologie.ÜberführungsFlag |= (int)TechÜberführungsOptionen.TechKurzText;
                }
                else
                {
                    // The bit is cleared by subtraction, so the check comes first. Subtracting a
                    // bit that is not set would change other bits instead, for example 5 - 2 = 3
                    // sets bit 1 and clears bit 2. The same pattern appears in every handler
                    // below.
                    if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechKurzText) != 0)
                        aktTechnologie.ÜberführungsFlag -= (int)TechÜberführungsOptionen.TechKurzText;
                }
                // Routing-level flags are saved right away, on each click.
                aktTechnologie.SaveÜberführungsFlag();
            }
        }

        /// <summary>
        /// Only stores the append choice. It takes effect in buÜberführen_Click, where a set bit
        /// puts the article's current long description in front of the new text. A cleared bit
        /// means that text is replaced.
        /// </summary>
        private void cbAppendOrOverride_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(cbAppendOrOverride.Checked)
                {
                    aktTechnologie.ÜberführungsFlag |= (int)TechÜberführungsOptionen.Append;
                }
                else
                {
                    if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.Append) != 0)
                        aktTechnologie.ÜberführungsFlag -= (int)TechÜberführungsOptionen.Append;
                }
                aktTechnologie.SaveÜberführungsFlag();
            }
        }

        /// <summary>
        /// Same pattern as the short-text handler, applied to the routing's long-text bit. It is
        /// saved on every click.
        /// </summary>
        private void cbTechLangText_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(cbTechLangText.Checked)
                {
                    aktTechnologie.ÜberführungsFlag |= (int)TechÜberführungsOptionen.TechLangText;
                }
                else
                {
                    if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechLangText) != 0)
                        aktTechnologie.ÜberführungsFlag -= (int)TechÜberführungsOptionen.TechLangText;
                }
                aktTechnologie.SaveÜberführungsFlag();
            }
        }

        /// <summary>
        /// The routing-wide switch for operation names. It overwrites the TechPosBez bit of every
        /// position, including ones set individually through cbAGBezeichnung.
        /// </summary>
        private void cbTechPosZeigen_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(this.cbTechPosZeigen.Checked)
                {
                    aktTechnologie.ÜberführungsFlag |= (int)TechÜberführungsOptionen.TechPosition;
                }
                else
                {
                    if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechPosition) != 0)
                        aktTechnologie.ÜberführungsFlag -= (int)TechÜberführungsOptionen.TechPosition;
                }
                // The per-operation group is disabled after a routing-wide change.
                this.gbAG.Enabled = false;
                // Every position follows the routing box, including positions without an
                // Arbeitsgang. The transfer skips those positions anyway, because it checks
                // Arbeitsgang before writing a name.
                foreach(TechnologiePosition temp in aktTechnologie.Positioncollection)
                {
                    if(this.cbTechPosZeigen.Checked)
                    {
                        temp.Überführungsflag |= (int)TechPosÜberführungsOptionen.TechPosBez;
                    }
                    else
                    {
                        if((temp.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0)
                            temp.Überführungsflag -= (int)TechPosÜberführungsOptionen.TechPosBez;
                    }
                    // Each position is saved on its own, because the bit was changed on every
                    // position, not just aktPosition.
                    aktTechnologie.Positioncollection.UpdateSinglePosition(temp, false);
                }
                // The routing word is saved after all positions, so both levels are persisted on
                // the same click. cbAGBezeichnung is not refreshed here and shows the new bit only
                // after the next AktTechPos assignment.
                aktTechnologie.SaveÜberführungsFlag();
            }
        }

        /// <summary>
        /// Edits the short-text bit of aktPosition only. gbAG is enabled only while a position with
        /// an operation is selected, so a user click here always has an aktPosition.
        /// </summary>
        private void cbAGKurzText_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(this.cbAGKurzText.Checked)
                {
                    aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.TechPosKurzText;
                }
                else
                {
                    if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosKurzText) != 0)
                        aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.TechPosKurzText;
                }
                // Per-operation flags are saved immediately through savepos, on the current
                // position only.
                savepos();
            }
        }

        /// <summary>
        /// Same pattern for the operation's long-text bit. The transfer writes the position's
        /// Langtext field when this bit is set.
        /// </summary>
        private void cbAGLangText_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(this.cbAGLangText.Checked)
                {
                    aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.TechPosLangText;
                }
                else
                {
                    if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosLangText) != 0)
                        aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.TechPosLangText;
                }
                savepos();
            }
        }

        /// <summary>
        /// Decides whether this operation's material list is written at all. The material
        /// short-text bit has no effect on the output unless this bit is also set.
        /// </summary>
        private void cbMatPos_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(this.cbMatPos.Checked)
                {
                    aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.MatPosition;
                }
                else
                {
                    if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPosition) != 0)
                        aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.MatPosition;
                }
                savepos();
            }
        }

        /// <summary>
        /// Stored on its own and saved at once. It only takes effect together with cbMatPos,
        /// because the transfer reads it inside the material loop.
        /// </summary>
        private void cbMatPosKurzText_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(this.cbMatPosKurzText.Checked)
                {
                    aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.MatPositionKurzText;
                }
                else
                {
                    if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPositionKurzText) != 0)
                        aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.MatPositionKurzText;
                }
                savepos();
            }
        }

        /// <summary>
        /// Changes only aktPosition's TechPosBez bit. The routing-level TechPosition bit is not
        /// touched, so cbTechPosZeigen can disagree with individual positions.
        /// </summary>
        private void cbAGBezeichnung_CheckedChanged(object sender, EventArgs e)
        {
            if(!isLoading)
            {
                if(this.cbAGBezeichnung.Checked)
                {
                    aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.TechPosBez;
                }
                else
                {
                    if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0)
                        aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.TechPosBez;
                }
                savepos();
            }
        }

        /// <summary>
        /// Builds the long description from the stored flags, not from the current checkbox states,
        /// and writes it into the article after the user confirms.
        /// </summary>
        private void buÜberführen_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes returns before anything is built or saved, and the edit
            // form is not saved either.
            if(MessageBox.Show(this, Sprachtools.Translate("Möchten Sie wirklich die Technologiedaten in den Artikellangtext übernehmen?"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                return;
            }
            // The four section headings are translated once and reused. The short-text heading
            // serves the routing, every position and every material.
            string strK = Sprachtools.Translate("Kurztext");
            string strL = Sprachtools.Translate("Langtext");
            string strP = Sprachtools.Translate("Positionen");
            string strM = Sprachtools.Translate("Materialien");
            if(this.TechnologieEditForm != null)
            {
                // Saves the open edit form first, so unsaved edits to the routing are part of the
                // texts collected below.
                this.TechnologieEditForm.TechnologieSpeichern();
            }
            // Used only as an RTF buffer. Every part is appended with ConcatRtf, and plain strings
            // are converted to RTF first.
            RichTextBox rtfTemp = new RichTextBox();
            #region Daten in den rtfTemp schreiben

            // With this licence feature the flags choose the parts. Without it, only the operation
            // names are written.
            if(SHA.Lizenzen.CheckExtendedFeature(SHA.ExtendedFeatures.PPSProETO))
            {
                // Each selected part is written as a heading line, then the content, then a line
                // break. With both routing bits set, the buffer starts with the short-text block,
                // followed by the long-text block.
                if((this.aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechKurzText) != 0)
                {
                    rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(strK + ":\n"));
                    // The routing texts are taken in the language of the current user's client,
                    // the same index used when the result is written to the article.
                    rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, this.AktTechnologie.KurzBeschreibung[User.Current.Mandant.SprachID]);
                    rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf("\n"));
                }
                if((this.aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechLangText) != 0)
                {
                    rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(strL + ":\n"));
                    rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, this.AktTechnologie.LangBeschreibung[User.Current.Mandant.SprachID]);
                    rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf("\n"));
                }
                // The positions heading is always written in this branch, even when no position
                // has any flag set.
                rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(strP + ":\n"));
                // Positions are visited in collection order. Within each position the parts always
                // come in this order: operation name, short text, long text, materials.
                foreach(TechnologiePosition pos in this.AktTechnologie.Positioncollection)
                {
                    if((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0 && pos.Arbeitsgang != null)
                    {
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(pos.Arbeitsgang.Bezeichnung));
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf("\n"));
                    }
                    if((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosKurzText) != 0)
                    {
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(strK + ":\n"));
                        // The position short text goes through ConvertToRtfIfNot. The long text
                        // and material remarks below are joined exactly as they are stored.
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertToRtfIfNot(pos.BeschreibungRTF));
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf("\n"));
                    }
                    if((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosLangText) != 0)
                    {
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(strL + ":\n"));
                        // A long text of "" or a single blank is replaced by null before
                        // concatenation. This change is made on the position object itself, not on
                        // a copy.
                        if(pos.Langtext == " " || pos.Langtext == "")
                        {
                            pos.Langtext = null;
                        }
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, pos.Langtext);
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf("\n"));
                    }
                    if((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPosition) != 0)
                    {
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(strM + ":\n"));
                        // Material names are listed one per line in collection order. An empty
                        // material collection leaves only the materials heading.
                        foreach(MaterialPosition matpos in pos.MaterialCollection)
                        {
                            rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(matpos.Bezeichnung));
                            rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf("\n"));
                            // A material's short text is added only for positions that also have
                            // MatPosition set, because this check sits inside the material loop.
                            // It is indented by one blank under each material name.
                            if((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPositionKurzText) != 0)
                            {
                                rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(" " + strK + ":\n"));
                                // The material remark is joined without conversion, so it has to
                                // be usable by ConcatRtf as it is stored.
                                rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, matpos.Bemerkung);
                                rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf("\n"));
                            }
                        }
                    }
                }
            }
            else
            {
                // Appends each operation name regardless of the flags and with no line break
                // between names.
                foreach(TechnologiePosition pos in this.AktTechnologie.Positioncollection)
                {
                    // A position without an operation adds nothing in this branch.
                    if(pos.Arbeitsgang != null)
                        rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf(pos.Arbeitsgang.Bezeichnung));
                }
            }

            #endregion
            // Only this closing line break is added to the assembled text.
            rtfTemp.Rtf = Converter.ConcatRtf(rtfTemp.Rtf, Converter.ConvertTextToRtf("\n"));
            // With the append bit set, the existing article text is the first argument to
            // ConcatRtf, so the new block follows it. Without the bit, the existing text is never
            // read.
            if((this.aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.Append) != 0)
            {
                rtfTemp.Rtf = Converter.ConcatRtf(this.aktTechnologie.BasisArtikel.LangBeschreibung[User.Current.Mandant.SprachID], rtfTemp.Rtf);
            }
            // The article's long description is set to the assembled text (appended to the
            // existing text when the append flag is set) in the current client language and then saved.
            this.aktTechnologie.BasisArtikel.LangBeschreibung[User.Current.Mandant.SprachID] = rtfTemp.Rtf;
            // Only the entry for the current client's language was replaced above, then the whole
            // description collection is saved. Entries for other languages are not changed here.
            this.aktTechnologie.BasisArtikel.LangBeschreibung.Save();
            // The RichTextBox is created on each click, never added to Controls, and disposed once
            // its Rtf has been read.
            rtfTemp.Dispose();
        }

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the designer container and the tooltip it owns.
			// The base UserControl disposes the child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Owns toolTip1, which is created with this container, so disposing the container also
        /// releases the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Routing-level boxes. Each one maps to one TechÜberführungsOptionen bit in
        /// aktTechnologie.ÜberführungsFlag, and cbAppendOrOverride chooses between appending and
        /// replacing.
        /// </summary>
        private ZephirCheckBox cbTechKurzText;
        private ZephirCheckBox cbAppendOrOverride;
        private ZephirCheckBox cbTechLangText;
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.gbTech = new System.Windows.Forms.GroupBox();
            this.buÜberführen = new ZephirButton();
            this.cbTechPosZeigen = new ZephirCheckBox();
            this.cbTechLangText = new ZephirCheckBox();
            this.cbAppendOrOverride = new ZephirCheckBox();
            this.cbTechKurzText = new ZephirCheckBox();
            this.cbMatPosKurzText = new ZephirCheckBox();
            this.cbMatPos = new ZephirCheckBox();
            this.gbAG = new System.Windows.Forms.GroupBox();
            this.cbAGBezeichnung = new ZephirCheckBox();
            this.cbAGLangText = new ZephirCheckBox();
            this.cbAGKurzText = new ZephirCheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbTech.SuspendLayout();
            this.gbAG.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTech
            // 
            this.gbTech.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTech.Controls.Add(this.buÜberführen);
            this.gbTech.Controls.Add(this.cbTechPosZeigen);
            this.gbTech.Controls.Add(this.cbTechLangText);
            this.gbTech.Controls.Add(this.cbAppendOrOverride);
            this.gbTech.Controls.Add(this.cbTechKurzText);
            this.gbTech.Location = new System.Drawing.Point(0, 0);
            this.gbTech.Name = "gbTech";
            this.gbTech.Size = new System.Drawing.Size(504, 66);
            this.gbTech.TabIndex = 0;
            this.gbTech.TabStop = false;
            this.gbTech.Text = "Technologie";
            // 
            // buÜberführen
            // 
            this.buÜberführen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buÜberführen.Location = new System.Drawing.Point(423, 39);
            this.buÜberführen.Name = "buÜberführen";
            this.buÜberführen.Size = new System.Drawing.Size(75, 23);
            this.buÜberführen.TabIndex = 12;
            this.buÜberführen.Text = "Überführen";
            this.toolTip1.SetToolTip(this.buÜberführen, "Technologiedaten jetzt in Artikellangtext übernehmen");
            this.buÜberführen.Click += new System.EventHandler(this.buÜberführen_Click);
            // 
            // cbTechPosZeigen
            // 
            this.cbTechPosZeigen.Location = new System.Drawing.Point(8, 40);
            this.cbTechPosZeigen.Name = "cbTechPosZeigen";
            this.cbTechPosZeigen.Size = new System.Drawing.Size(207, 19);
            this.cbTechPosZeigen.TabIndex = 4;
            this.cbTechPosZeigen.Text = "Arbeitsgangbezeichnungen";
            this.toolTip1.SetToolTip(this.cbTechPosZeigen, "Diese Einstellung wirkt sich auf alle Arbeitsgänge aus");
            this.cbTechPosZeigen.CheckedChanged += new System.EventHandler(this.cbTechPosZeigen_CheckedChanged);
            // 
            // cbTechLangText
            // 
            this.cbTechLangText.Location = new System.Drawing.Point(221, 20);
            this.cbTechLangText.Name = "cbTechLangText";
            this.cbTechLangText.Size = new System.Drawing.Size(264, 19);
            this.cbTechLangText.TabIndex = 3;
            this.cbTechLangText.Text = "Technologie Langtext";
            this.toolTip1.SetToolTip(this.cbTechLangText, "Übernimmt den Langtext der Technologie");
            this.cbTechLangText.CheckedChanged += new System.EventHandler(this.cbTechLangText_CheckedChanged);
            // 
            // cbAppendOrOverride
            // 
            this.cbAppendOrOverride.Location = new System.Drawing.Point(221, 40);
            this.cbAppendOrOverride.Name = "cbAppendOrOverride";
            this.cbAppendOrOverride.Size = new System.Drawing.Size(184, 19);
            this.cbAppendOrOverride.TabIndex = 2;
            this.cbAppendOrOverride.Text = "an Artikellangtext anhängen";
            this.toolTip1.SetToolTip(this.cbAppendOrOverride, "Die Technologiedaten nur anhängen, andernfalls wird der Artikellangtext überschieben");
            this.cbAppendOrOverride.CheckedChanged += new System.EventHandler(this.cbAppendOrOverride_CheckedChanged);
            // 
            // cbTechKurzText
            // 
            this.cbTechKurzText.Location = new System.Drawing.Point(8, 20);
            this.cbTechKurzText.Name = "cbTechKurzText";
            this.cbTechKurzText.Size = new System.Drawing.Size(208, 19);
            this.cbTechKurzText.TabIndex = 1;
            this.cbTechKurzText.Text = "Technologie Kurztext";
            this.toolTip1.SetToolTip(this.cbTechKurzText, "Übernimmt den Kurztext der Technologie");
            this.cbTechKurzText.CheckedChanged += new System.EventHandler(this.cbTechKurzText_CheckedChanged);
            // 
            // cbMatPosKurzText
            // 
            this.cbMatPosKurzText.Location = new System.Drawing.Point(216, 60);
            this.cbMatPosKurzText.Name = "cbMatPosKurzText";
            this.cbMatPosKurzText.Size = new System.Drawing.Size(248, 19);
            this.cbMatPosKurzText.TabIndex = 3;
            this.cbMatPosKurzText.Text = "Material Kurztext";
            this.toolTip1.SetToolTip(this.cbMatPosKurzText, "Übernimmt den Kurztext der Materialposition");
            this.cbMatPosKurzText.CheckedChanged += new System.EventHandler(this.cbMatPosKurzText_CheckedChanged);
            // 
            // cbMatPos
            // 
            this.cbMatPos.Location = new System.Drawing.Point(216, 40);
            this.cbMatPos.Name = "cbMatPos";
            this.cbMatPos.Size = new System.Drawing.Size(248, 19);
            this.cbMatPos.TabIndex = 2;
            this.cbMatPos.Text = "Materialpositionen";
            this.toolTip1.SetToolTip(this.cbMatPos, "Übernimmt die Materialpositionen des gewählten Arbeitsgangs");
            this.cbMatPos.CheckedChanged += new System.EventHandler(this.cbMatPos_CheckedChanged);
            // 
            // gbAG
            // 
            this.gbAG.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAG.Controls.Add(this.cbAGBezeichnung);
            this.gbAG.Controls.Add(this.cbAGLangText);
            this.gbAG.Controls.Add(this.cbAGKurzText);
            this.gbAG.Controls.Add(this.cbMatPosKurzText);
            this.gbAG.Controls.Add(this.cbMatPos);
            this.gbAG.Location = new System.Drawing.Point(0, 68);
            this.gbAG.Name = "gbAG";
            this.gbAG.Size = new System.Drawing.Size(504, 90);
            this.gbAG.TabIndex = 8;
            this.gbAG.TabStop = false;
            this.gbAG.Text = "Arbeitsgang";
            // 
            // cbAGBezeichnung
            // 
            this.cbAGBezeichnung.Location = new System.Drawing.Point(8, 20);
            this.cbAGBezeichnung.Name = "cbAGBezeichnung";
            this.cbAGBezeichnung.Size = new System.Drawing.Size(232, 19);
            this.cbAGBezeichnung.TabIndex = 11;
            this.cbAGBezeichnung.Text = "Arbeitsgangbezeichnung";
            this.toolTip1.SetToolTip(this.cbAGBezeichnung, "Übernimmt die Bezeichnung des Arbeitsgangs");
            this.cbAGBezeichnung.CheckedChanged += new System.EventHandler(this.cbAGBezeichnung_CheckedChanged);
            // 
            // cbAGLangText
            // 
            this.cbAGLangText.Location = new System.Drawing.Point(8, 60);
            this.cbAGLangText.Name = "cbAGLangText";
            this.cbAGLangText.Size = new System.Drawing.Size(192, 19);
            this.cbAGLangText.TabIndex = 10;
            this.cbAGLangText.Text = "Langtext";
            this.toolTip1.SetToolTip(this.cbAGLangText, "Übernimmt den Langtext des Arbeitsgangs");
            this.cbAGLangText.CheckedChanged += new System.EventHandler(this.cbAGLangText_CheckedChanged);
            // 
            // cbAGKurzText
            // 
            this.cbAGKurzText.Location = new System.Drawing.Point(8, 40);
            this.cbAGKurzText.Name = "cbAGKurzText";
            this.cbAGKurzText.Size = new System.Drawing.Size(192, 19);
            this.cbAGKurzText.TabIndex = 9;
            this.cbAGKurzText.Text = "Kurztext";
            this.toolTip1.SetToolTip(this.cbAGKurzText, "Übernimmt den Kurztext des Arbeitsgangs");
            this.cbAGKurzText.CheckedChanged += new System.EventHandler(this.cbAGKurzText_CheckedChanged);
            // 
            // TechnologieÜberführungsControl
            // 
            this.Controls.Add(this.gbAG);
            this.Controls.Add(this.gbTech);
            this.Name = "TechnologieÜberführungsControl";
            this.Size = new System.Drawing.Size(504, 161);
            this.gbTech.ResumeLayout(false);
            this.gbAG.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// gbTech holds the routing boxes and the transfer button and is never disabled here. gbAG
        /// holds the five per-operation boxes and is enabled and disabled by AktTechPos and by
        /// cbTechPosZeigen.
        /// </summary>
        private GroupBox gbTech;
        private GroupBox gbAG;
        private ZephirCheckBox cbAGLangText;
        private ZephirCheckBox cbMatPosKurzText;
        private ZephirCheckBox cbMatPos;
        private ZephirCheckBox cbAGKurzText;
        private ToolTip toolTip1;
        private ZephirCheckBox cbAGBezeichnung;
        /// <summary>
        /// Routing-wide box. Its handler rewrites TechPosBez on every position of the routing and
        /// disables gbAG.
        /// </summary>
        private ZephirCheckBox cbTechPosZeigen;
        /// <summary>
        /// Starts buÜberführen_Click, which asks for confirmation and then writes the assembled
        /// text into the base article.
        /// </summary>
        private ZephirButton buÜberführen;
    }
}
