// Stand-in for Spire.Pdf's PdfDocument (not served by NuGet). It renders nothing: it checks that a
// file is a PDF, and has no printable document, so callers fall back to opening the file.
using System;
using System.Drawing.Printing;
using System.IO;
using System.Text;

namespace Spire.Pdf
{
    public class PdfDocument
    {
        private byte[] _content;

        /// <summary>
        /// Reads the file; one that does not start with the PDF header is refused.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            var content = File.ReadAllBytes(fileName);
            if (content.Length < 5 || Encoding.ASCII.GetString(content, 0, 5) != "%PDF-")
            {
                throw new InvalidDataException(fileName + " is not a PDF file.");
            }
            this._content = content;
        }

        /// <summary>
        /// This stand-in has no renderer, so there is no document to print.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get { throw new NotSupportedException("The Spire.Pdf stand-in cannot render or print a PDF."); }
        }

        public void Close()
        {
            this._content = null;
        }
    }
}
