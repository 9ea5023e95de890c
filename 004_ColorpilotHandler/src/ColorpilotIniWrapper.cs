using System;
using IniParser;
using IniParser.Model;

namespace ColorpilotHandler {
    /// <summary>
    /// Reads one print job's settings file once, in the constructor, and exposes its values through
    /// read-only properties.
    /// </summary>
    class ColorpilotIniWrapper {
        private IniData _iniData;
        private string _filename;
        private int _pdfCount;
        private string _sourceFileName;
        private string _pdfFilePath;
        private string _userName;
        private int _pageCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorpilotIniWrapper"/> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public ColorpilotIniWrapper(string filename) {
            _filename = filename;
            _iniData = null;

            this.loadIni();
        }//ctor

        /// <summary>
        /// Loads the ini.
        /// </summary>
        private void loadIni() {
            FileIniDataParser parser = new FileIniDataParser();
            // A missing or unreadable file makes the parser throw here, so callers must be ready
            // for an exception from the constructor.
            _iniData = parser.LoadFile(_filename);

            if(_iniData == null) {
                throw new ArgumentException("Invalid or Corrupt INI file.");
            }

            string temp = null;
            temp = _iniData["PDF"]["Count"];
            // When Count is missing or not a number, TryParse leaves zero, and PdfFilePath then
            // stays null.
            int.TryParse(temp, out _pdfCount);
            _sourceFileName = _iniData["Document"]["Name"];
            //remove office prefixes.
            this.removeOfficePrefixesFromName(_sourceFileName);

            _userName = _iniData["Document"]["UserName"];
            _pageCount = 0;
            temp = _iniData["Document"]["Pages"];
            // A missing or non-numeric Pages value gives a page count of zero, not an error.
            int.TryParse(temp, out _pageCount);
            // File0 is read only when at least one PDF is reported, so PdfFilePath is null exactly
            // when the count is zero or less.
            if(_pdfCount > 0) {
                _pdfFilePath = _iniData["PDF"]["File0"];
            }
        }

        // There was one thing a little odd about those converted PDFs - the name of the out-
        // put file was based on the name of the input file, which was “Microsoft Word - “.
        // Right now, we don’t care about the PDF files’ names within the firm application at all
        // (and any time we open a file when the user actually cares what it’s called, it should
        // have been properly named when we launched our Converter program)
        private void removeOfficePrefixesFromName(string fileName) {
            // An empty name returns at once; a null name would throw here instead.
            if (fileName.Length <= 0) {
                return;
            }
            string[] prefix = new string[]{
                "Microsoft Word - ", "Microsoft PowerPoint - "
            };

            for (int i = 0; i < prefix.Length; i++) {
                int idx = fileName.IndexOf(prefix[i], 0);

                if (idx >= 0) {
                    _sourceFileName = fileName.Substring(idx + prefix[i].Length);
                    return;
                }
            }
        }

        /// <summary>
        /// Gets the pdf count.
        /// </summary>
        /// <value>The pdf count.</value>
        public int PdfCount {
            get { return _pdfCount; }
        }

        /// <summary>
        /// Gets the name of the source file.
        /// </summary>
        /// <value>The name of the source file.</value>
        public string SourceFileName {
            get { return _sourceFileName; }
        }

        public string PdfFilePath {
            get { return _pdfFilePath; }
        }

        public string UserName {
            get { return _userName; }
        }

        public int PageCount {
            get { return _pageCount; }
        }
    }
}
