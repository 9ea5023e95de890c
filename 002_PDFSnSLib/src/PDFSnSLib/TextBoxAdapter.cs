/*
 * Provides a WinForms TextBox bound to a PDF form text field that holds the field's flags as plain
 * properties and validates input against the field's TextFormatType. While the user types,
 * OnTextChanged rejects invalid text for number, percentage and some special formats by restoring
 * the last accepted text, which is kept in tmp. On focus loss, OnLostFocus checks the whole value
 * against date, time, number and special formats and throws FormatException on a mismatch. Both
 * checks are skipped when the trimmed text is empty or no TextField was supplied, as with the
 * parameterless constructor.
 */
using System;
using Licensing;
using iTextSharp.text.pdf;
using System.Windows.Forms;

namespace PDFSnSLib
{
	public class TextBoxAdapter : TextBox
	{
		private string fieldName;
		private AcroFields af;
		private AcroFields.Item fieldItem;
		private TextField textField;
		private bool autoTextSize = false;
		private int pageNumber;
		private bool isReadOnly = false;
		private bool isRequired = false;
        private string mToolTip;
        private bool isComb = false;
		private string othertip;
		public bool ReadOnly
		{
			get { return isReadOnly; }
			set { isReadOnly = value; }
		}
		public bool Required
		{
			get { return isRequired; }
			set { isRequired = value; }
		}
        public string Tooltip
        {
            get { return mToolTip; }
            set { mToolTip = value; }
        }
        public string Tolltip
        {
            get { return othertip; }
            set { othertip = value; }
        }
        public bool IsComb
        {
            get { return isComb; }
            set { isComb = value; }
        }
		public bool AutoTextSize
		{
			get { return autoTextSize; }
			set { autoTextSize = value; }
		}
		public int PageNumber
		{
			get { return pageNumber; }
			set { pageNumber = value; }
		}
		internal TextBoxAdapter(string name, TextField tf, AcroFields field)
		{
			fieldName = name;
			af = field;
			fieldItem = field.GetFieldItem(name);
			Name = name;
			textField = tf;
			// Number fields get a MaxLength of 10 characters; other format types keep the TextBox
			// default.
			switch (tf.TextFormatType)
			{
				case FormatType.Number:
					MaxLength = 10;
					break;
			}
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            
        }

		public TextBoxAdapter()
		{
		}

		/// <summary>
		/// tmp holds the last text that passed OnTextChanged validation, and invalid edits are
		/// rolled back to it.
		/// </summary>
		private string tmp = StringLookup.auh("");
		private string saveValue = StringLookup.auh("");
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

		    System.Windows.Forms.Keys keycode = e.KeyCode; //8是backspce
            switch (keycode)
            {
                // Clearing the box with Backspace resets tmp, so a later invalid keystroke rolls
                // back to the reset value rather than to deleted text.
                case Keys.Back:
                    {
                        string operstring = this.Text;
                        int length = operstring.Length;
                        if (length == 0)
                            tmp = StringLookup.auh("");
                    }
                    break;
            }
        }

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

			bool showException = false;
		    int textSize = this.Text.Trim().Length;

            // Empty or whitespace-only text is accepted without any format check.
            if (textSize == 0)
                return;

		    if (textField == null)
                return;

			// Date text is checked untrimmed, while the other formats are trimmed first.
			// Percentage and phone fields are not checked here.
			switch (textField.TextFormatType)
			{
				case FormatType.Date:
					if (!PdfHelpers.IsDateTime(this.Text))
						showException = true;
					break;
				case FormatType.Time:
					if (!PdfHelpers.IsTime(this.Text.Trim()))
						showException = true;
					break;
				case FormatType.Number:
                    if (!PdfHelpers.IsInteger(this.Text.Trim()))
                        showException = true;
					break;
				case FormatType.Special:
					switch (textField.TextFormatTypeSpecial)
					{
						case FormatTypeSpecial.ZipCode:
							if (!PdfHelpers.IsZipCode(this.Text.Trim()))
								showException = true;
							break;
						case FormatTypeSpecial.ZipCode4:
							if (!PdfHelpers.IsZipCode4(this.Text.Trim()))
								showException = true;
							break;
						case FormatTypeSpecial.SSN:
							if (!PdfHelpers.IsSSN(this.Text.Trim()))
								showException = true;
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}

			// The text is replaced before the exception is thrown, so the invalid value does not
			// remain in the box; the FormatException then propagates out of OnLostFocus.
			if (showException == true)
			{
				Text = StringLookup.auh("");
				throw new FormatException(StringLookup.auh("") + this.Name + StringLookup.auh("\\"));
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

		    int textSize = this.Text.Trim().Length;

            if (textSize <= 0)
                    return;

            if (textField == null)
                return;

            // Unlisted format types, and unlisted special subtypes further down, return without
            // touching tmp.
            switch (textField.TextFormatType)
			{
				default:
					return;
				case FormatType.Percentage:
				case FormatType.Number:
                    // For example, if the text 12 was accepted and the user types 12a, IsInteger
                    // sees "12a". If that check fails, the text reverts to 12 and the caret moves
                    // to the end.
                    if (!PdfHelpers.IsInteger(this.Text.Trim()))
					{
						// Assigning Text raises OnTextChanged again, which rechecks the restored
						// value before the outer call returns.
						this.Text = tmp;
						StayLast();
						return;
					}

                    tmp = this.Text;
                    break;
				case FormatType.Special:
					switch (textField.TextFormatTypeSpecial)
					{
						default:
							return;
						case FormatTypeSpecial.ZipCode:
						case FormatTypeSpecial.Phone:
						case FormatTypeSpecial.SSN:
							// Zip, phone and SSN fields accept while typing only what
							// IsWholeNumber allows.
							if (!PdfHelpers.IsWholeNumber(this.Text.Trim()))
							{
								this.Text = tmp;
								StayLast();
								return;
							}

                            tmp = this.Text;
                            break;
					}

					break;
			}
		}

	    /// <summary>
	    /// This places the caret at the trimmed text length with nothing selected, so with trailing
	    /// spaces the caret lands before them.
	    /// </summary>
	    private void StayLast()
	    {
            this.SelectionStart = this.Text.Trim().Length;
			this.SelectionLength = 0;
		}
	}
}
