/*
 * Keeps one counter for each kind of form field, with empty and filled signatures counted apart.
 * Each counter is a plain settable property, the constructor zeroes them all through Reset, and
 * FillableFormFieldsCount sums every counter except filled signatures.
 */
namespace PDFSnSLib
{
	public class FormFieldsCount
	{
		#region Variables

		private int _textBoxCount;
		private int _comboBoxCount;
		private int _listBoxCount;
		private int _buttonCount;
		private int _checkBoxCount;
		private int _radioButtonCount;

		/// <summary>
		/// Signatures are kept in two counters so that the fillable total can include empty ones
		/// and leave out filled ones.
		/// </summary>
		private int _emptySignatureCount;
		private int _filledSignatureCount;

		#endregion

		#region Operations

		public int TextBoxCount
		{
			get{ return _textBoxCount; }
			set { _textBoxCount = value; }
		}
		public int ComboBoxCount
		{
			get{ return _comboBoxCount; }
			set { _comboBoxCount = value; }
		}
		public int ListBoxCount
		{
			get{ return _listBoxCount; }
			set { _listBoxCount = value; }
		}
		public int ButtonCount
		{
			get{ return _buttonCount; }
			set { _buttonCount = value; }
		}
		public int CheckBoxCount
		{
			get{ return _checkBoxCount; }
			set { _checkBoxCount = value; }
		}
		public int RadioButtonCount
		{
			get{ return _radioButtonCount; }
			set { _radioButtonCount = value; }
		}

		public int EmptySignatureCount
		{
			get{ return _emptySignatureCount; }
			set { _emptySignatureCount = value; }
		}
		public int FilledSignatureCount
		{
			get{ return _filledSignatureCount; }
			set { _filledSignatureCount = value; }
		}

		#endregion
		
		public FormFieldsCount()
		{
			// Reset sets all eight counters to zero, so calling it again lets the same object
			// start a fresh count.
			Reset();
		}

		public void Reset()
		{
			_textBoxCount = 0;
			_comboBoxCount = 0;
			_listBoxCount = 0;
			_buttonCount = 0;
			_checkBoxCount = 0;
			_radioButtonCount = 0;

			_emptySignatureCount = 0;
			_filledSignatureCount = 0;
		}

		public int FillableFormFieldsCount()
		{
			// For example, 3 text boxes, 1 check box, 2 empty signatures and 4 filled signatures
			// give 6.
			return _textBoxCount + _comboBoxCount + _listBoxCount + _buttonCount + _checkBoxCount + _radioButtonCount + _emptySignatureCount;
		}
	}
}
