using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

namespace PSSManager.Model
{
	/// <summary>
	/// A document whose original is already a PDF starts in the Success state, with its PDF path
	/// set to the original.
	/// </summary>
	public class DocumentItem
	{
		#region constructor

		public DocumentItem(string originalPath)
		{
			OriginalPath = originalPath;
			State = DocumentStates.Waiting;
			if (Path.GetExtension(originalPath).IndexOf("pdf", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				PdfFilePath = originalPath;
				State = DocumentStates.Success;
			}
		}

		#endregion

		#region properties

		public string OriginalPath { get; set; }
		public string PdfFilePath { get; set; }
		public string ProcessedPdfPath { get; set; }
		public DocumentStates State { get; set; }
		public string Description { get; set; }

		#endregion
	}

	public class DocumentStore : System.Collections.IEnumerable
	{

		#region fields

		private List<DocumentItem> _documents;

		#endregion

    
		#region constructors

		//Constructor used when MOC converts from many to single pdf => 1 PDF file.
		public DocumentStore(List<string> _unicodeFilePaths)
		{
			_documents = new List<DocumentItem>();
			foreach (string filePath in _unicodeFilePaths)
			{
				_documents.Add(new DocumentItem(filePath));
			}
		}

		/// <summary>
		/// The first line holds a count that is parsed but never used. Every following line,
		/// including blank ones, becomes an item. A missing file leaves the list empty.
		/// </summary>
		public DocumentStore(string fileStoreFilePath)
		{

			_documents = new List<DocumentItem>();
			if (!File.Exists(fileStoreFilePath))
				return;

			using (StreamReader reader = new StreamReader(fileStoreFilePath))
			{
				// First line is how many files to follow. Let's ignore that data.
				String line = reader.ReadLine();
				int ignored = -1;
				ignored = int.TryParse(line, out ignored) ? ignored : 0;
				while ((line = reader.ReadLine()) != null)
				{
					_documents.Add(new DocumentItem(line));
				}
			}
		}

		#endregion

		#region IEnum Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			// The default enumeration visits only items that already have a PDF path.
			return new DocumentStoreIterator(_documents);
		}

		public System.Collections.IEnumerator GetNonPDFEnumerator()
		{
			return new DocumentStoreNonPDFIterator(_documents);
		}

		public System.Collections.IEnumerator GetOriginalFilesEnumerator()
		{
			return new DocumentStoreOriginalFilesIterator(_documents);
		}

		#endregion

	}
}
