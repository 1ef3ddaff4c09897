/*
 * Holds one report document together with its viewer type, file name, parameter name, form ID and
 * a flag byte, plus print settings, a timestamp and the temporary picture files collected for it.
 * The flag byte is written as a whole through FormFlags and read one bit at a time through
 * Gesperrt, LimitDatarecords and DenyPreview. Dispose passes the collected picture file paths to
 * KernelBase.DeleteTempFiles and does not touch the report document.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace FormularModul.CRXI_R2
{
    public class ReportDocumentHolder : IDisposable
    {
        public DateTime TimeStamp;
        public PRINTER_PARAMS2 PP;
        public String aFilialdateiXML;
        public List<String> TempPictureFiles;

        /* gesperrt ist 1, Datensatzlimit auf 2 */
        private byte formFlags;
        private readonly Int32 formID;

        private readonly CRViewerType typ;
        private readonly String fileName;
        private Object reportDoc;
        private String paramName;

        public ReportDocumentHolder(CRViewerType Typ, Object ReportDoc, String FileName, String ParamName, Int32 FormID)
        {
            typ = Typ;
            formFlags = 0;
            reportDoc = ReportDoc;
            paramName = ParamName;
            fileName = FileName;
            formID = FormID;
            PP = null;
            // The list starts empty so callers can add temporary file paths before Dispose, while
            // PP stays null until a caller assigns it.
            TempPictureFiles = new List<String>();
        }

        ~ReportDocumentHolder()
        {
        }

        public CRViewerType Typ
        {
            get
            {
                return typ;
            }
        }

        /// <summary>
        /// Bit 0x4 is not named in the field's note; with formFlags 5 (0x1 | 0x4), Gesperrt and
        /// DenyPreview are both true and LimitDatarecords is false.
        /// </summary>
        public Boolean DenyPreview
        {
            get
            {
                return (formFlags & 0x4) == 0x4;
            }
        }

        public Boolean Gesperrt
        {
            get
            {
                return (formFlags & 0x1) == 0x1;
            }
        }

        public Boolean LimitDatarecords
        {
            get
            {
                return (formFlags & 0x2) == 0x2;
            }
        }

        /// <summary>
        /// The setter replaces every bit at once, so turning on a single flag means OR-ing it into
        /// the current value.
        /// </summary>
        public Byte FormFlags
        {
            get
            {
                return formFlags;
            }
            set
            {
                formFlags = value;
            }
        }

        public Int32 FormID
        {
            get
            {
                return formID;
            }
        }

        public Object ReportDoc
        {
            get
            {
                return reportDoc;
            }
        }

        public String FileName
        {
            get
            {
                return fileName;
            }
        }

        public String ParamName
        {
            get
            {
                return paramName;
            }
            set
            {
                paramName = value;
            }
        }

        /// <summary>
        /// Only the reference is dropped, so ReportDoc returns null afterwards; the document object
        /// itself is not closed here.
        /// </summary>
        public void ClearDocument()
        {
            reportDoc = null;
        }

        public void Dispose()
        {
            KernelBase.DeleteTempFiles(TempPictureFiles);
        }
    }
}
