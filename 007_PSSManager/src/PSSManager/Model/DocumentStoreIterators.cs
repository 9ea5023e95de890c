/*
 * Three forward-only enumerators over the document list a store passes in, each skipping items
 * that fail its own filter. The filters select items that already hold a PDF output, items whose
 * source is not a PDF, and items with any source path. They share the list rather than copying it,
 * so item changes made during a run, such as a new PdfFilePath, are seen by later MoveNext calls.
 * Count applies the same filter once and caches it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PSSManager.Model
{
	public class DocumentStoreIterator : System.Collections.IEnumerator
	{

		#region fields
		private List<DocumentItem> _documents;
		private int _currentIndex = -1;
		/// <summary>
		/// -1 means not yet counted.
		/// </summary>
		private long _count = -1;
		#endregion

		#region constructors

		public DocumentStoreIterator(List<DocumentItem> documents)
		{
			_documents = documents;
			_count = -1;
		}

		#endregion

		#region properties

		public long Count
		{
			get
			{
				// A cached zero is recomputed on every read, while a positive count stays fixed
				// until Reset even if items change.
				if (_count <= 0 && null != _documents)
				{
					_count = 0;
					for (int i = 0; i < _documents.Count; i++)
					{
						DocumentItem di = _documents[i];
						// The PDF test is a case-insensitive substring match on the extension, so
						// 'out.PDF' counts and an item with an empty PdfFilePath does not.
						if (!string.IsNullOrEmpty(di.PdfFilePath) && Path.GetExtension(di.PdfFilePath).IndexOf("pdf", StringComparison.OrdinalIgnoreCase) >= 0)
						{
							_count++;
						}
					}
				}
				return _count;
			}
		}

		#endregion

		#region IEnumerator members

		public object Current
		{
			get
			{
				// After MoveNext has returned false, Current still returns the last matched item.
				if (_currentIndex < 0)
					throw new IndexOutOfRangeException("Call MoveNext() before Calling Current()");
				return _documents[_currentIndex];
			}
		}

		public bool MoveNext()
		{

			// Scans forward from just past the current match; once the end is reached, every
			// further call returns false until Reset.
			for (int i = _currentIndex + 1; i < _documents.Count; i++)
			{
				DocumentItem di = _documents[i];
				if (!string.IsNullOrEmpty(di.PdfFilePath) && Path.GetExtension(di.PdfFilePath).IndexOf("pdf", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					_currentIndex = i;
					return true;
				}
			}

			return false;
		}

		public void Reset()
		{
			_currentIndex = -1;
			_count = -1;
		}

		#endregion
	}

	public class DocumentStoreNonPDFIterator : System.Collections.IEnumerator
	{

		#region fields

		private List<DocumentItem> _documents;
		private int _currentIndex = -1;
		private long _count = -1;

		#endregion

		#region constructors

		public DocumentStoreNonPDFIterator(List<DocumentItem> documents)
		{
			_documents = documents;
			_count = -1;
		}

		#endregion

		#region properties

		public long Count
		{
			get
			{
				if (_count <= 0 && null != _documents)
				{
					_count = 0;
					for (int i = 0; i < _documents.Count; i++)
					{
						DocumentItem di = _documents[i];
						String extension = Path.GetExtension(di.OriginalPath);
						// Example: 'a.pdf' is skipped, 'b.docx' is counted, and an empty path from
						// a blank file store line is counted too, since its extension is empty; a
						// null OriginalPath throws here.
						if (extension.IndexOf("pdf", StringComparison.OrdinalIgnoreCase) < 0)
						{
							_count++;
						}
					}
				}
				return _count;
			}
		}

		#endregion

		#region IEnumerator members

		public object Current
		{
			get
			{
				if (_currentIndex < 0)
					throw new IndexOutOfRangeException("Call MoveNext() before Calling Current()");
				return _documents[_currentIndex];
			}
		}

		public bool MoveNext()
		{

			for (int i = _currentIndex + 1; i < _documents.Count; i++)
			{
				DocumentItem di = _documents[i];
				String extension = Path.GetExtension(di.OriginalPath);
				if (extension.IndexOf("pdf", StringComparison.OrdinalIgnoreCase) < 0)
				{
					_currentIndex = i;
					return true;
				}
			}

			return false;
		}

		public void Reset()
		{
			_currentIndex = -1;
			_count = -1;
		}

		#endregion
	}

	public class DocumentStoreOriginalFilesIterator : System.Collections.IEnumerator
	{

		#region fields
		private List<DocumentItem> _documents;
		private int _currentIndex = -1;
		private long _count = -1;
		#endregion

		#region constructors

		public DocumentStoreOriginalFilesIterator(List<DocumentItem> documents)
		{
			_documents = documents;
			_count = -1;
		}

		#endregion

		#region properties

		public long Count
		{
			get
			{
				if (_count <= 0 && null != _documents)
				{
					_count = 0;
					for (int i = 0; i < _documents.Count; i++)
					{
						DocumentItem di = _documents[i];
						// Only null or empty source paths are skipped, so a blank file store line
						// is left out here but counted by the non-PDF iterator.
						if (!string.IsNullOrEmpty(di.OriginalPath))
						{
							_count++;
						}
					}
				}
				return _count;
			}
		}

		#endregion

		#region IEnumerator members

		public object Current
		{
			get
			{
				if (_currentIndex < 0)
					throw new IndexOutOfRangeException("Call MoveNext() before Calling Current()");
				return _documents[_currentIndex];
			}
		}

		public bool MoveNext()
		{

			for (int i = _currentIndex + 1; i < _documents.Count; i++)
			{
				DocumentItem di = _documents[i];
				if (!string.IsNullOrEmpty(di.OriginalPath))
				{
					_currentIndex = i;
					return true;
				}
			}

			return false;
		}

		public void Reset()
		{
			_currentIndex = -1;
			_count = -1;
		}

		#endregion
	}

}
