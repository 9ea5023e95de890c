/*
 * Tracks form-field controls placed on a PDF's pages and later writes the pending ones into the
 * PDF through PDFFormFieldsManager and PDFSnSManager. Each control is grouped by page number
 * twice, once in a combined map and once in a map for its field kind, and its name goes into a
 * name set. Add and Remove keep these three structures in step and move a counter that
 * HasAnyNewChanges reads. Either Save overload walks the typed maps in a fixed order (text,
 * button, check box, radio, combo, list, then blank signatures), then drops them along with the
 * combined map and the counter, so the next Add starts fresh. GetNewName uses the name set to
 * build an unused default name.
 */
using System;
using System.Collections.Generic;
using PDFSnSLib;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace PDFSnS
{
    public class FormFieldsManager
    {
        /// <summary>
        /// Used as a set: each registered field name maps to itself. Save never clears it, so names
        /// of saved fields stay reserved and GetNewName keeps skipping them.
        /// </summary>
        private Dictionary<string, string> _fieldNames = new Dictionary<string, string>();
        /// <summary>
        /// The per-kind maps from page number to that page's pending fields. Each one is created
        /// only when Add first sees a field of its kind. Save sets it back to null once its fields
        /// are written.
        /// </summary>
        private Dictionary<int, List<ButtonAdapter>> _buttons;
        private Dictionary<int, List<ListBoxAdapter>> _listBoxs;
        private Dictionary<int, List<TextBoxAdapter>> _txtBoxs;
        private Dictionary<int, List<ComboBoxAdapter>> _comboBoxs;
        private Dictionary<int, List<CheckBoxAdapter>> _checkBoxs;
        private Dictionary<int, List<RadioButtonAdapter>> _radioButtons;
        /// <summary>
        /// Also exposed through BlankFields. Save iterates whatever dictionary this holds,
        /// including one assigned from outside.
        /// </summary>
        private Dictionary<int, List<BlankSignatureControl>> _blankFields;
        /// <summary>
        /// Every added field grouped by page regardless of kind. Save sets it to null, so the
        /// Fields getter and Add recreate it on demand.
        /// </summary>
        private Dictionary<int, List<Control>> _fields;
        /// <summary>
        /// Prefix handed from the public GetNewName to the private overload; both methods share it,
        /// so the pair is not reentrant.
        /// </summary>
        string defaultName = "";
        /// <summary>
        /// Scratch holder for the page number of the field currently being added or removed; each
        /// branch overwrites it.
        /// </summary>
        private int pn = 0;
        /// <summary>
        /// Adds minus removes of recognised field kinds since the last Save; Save resets it to 0.
        /// </summary>
        int _controlsCount = 0;

        public FormFieldsManager()
        {
            
            // _fields is already null here, so this always creates the combined map.
            if (_fields == null)
            {
                _fields = new Dictionary<int, List<Control>>();
            }
        }

        public Dictionary<int, List<BlankSignatureControl>> BlankFields
        {
            get { return _blankFields; }
            set { _blankFields = value; }
        }

        public Dictionary<string, string> FieldNames
        {
            get { return _fieldNames; }
            set { _fieldNames = value; }
        }
        public Dictionary<int, List<Control>> Fields
        {
            // Save sets _fields to null, so the getter rebuilds an empty map rather than returning
            // null after a save.
            get {
                if (_fields == null)
                {
                    _fields = new Dictionary<int, List<Control>>();
                }
                return _fields; }
            set { _fields = value; }
        }

        /// <summary>
        /// True only while the counter is positive. Example: two adds and one remove give 1, so the
        /// result is true; after Save it is false.
        /// </summary>
        public bool HasAnyNewChanges()
        {
            return _controlsCount > 0;
        }

        /// <summary>
        /// The field's page number picks the page bucket in both the combined map and the typed
        /// map, and each bucket is created on first use. Names must be unique: a second field with
        /// the same Name makes _fieldNames.Add throw ArgumentException.
        /// </summary>
        public void Add(Control field)
        {
            if (_fields == null)
            {
                _fields = new Dictionary<int, List<Control>>();
            }
            // Incremented up front and taken back in the final else, so only the seven recognised
            // control kinds change the count.
            _controlsCount++;
            if (field is TextBoxControl)
            {
                pn = ((TextBoxControl)field).PageNumber;
               
                if (_txtBoxs == null)
                {
                    _txtBoxs = new Dictionary<int, List<TextBoxAdapter>>();
                }
                if (!_fields.ContainsKey(pn))
                {
                    _fields.Add(pn, new List<Control>());
                }

                if (!_txtBoxs.ContainsKey(pn))
                {
                    _txtBoxs.Add(pn, new List<TextBoxAdapter>());
                }
                _fields[pn].Add(field);
                // The same object goes into the combined map as a Control and into the typed map
                // through the cast, so Remove can find it in both.
                _txtBoxs[pn].Add((TextBoxControl)field);

                _fieldNames.Add(field.Name, field.Name);
            }
            else if (field is ListBoxControl)
            {
                pn = ((ListBoxControl)field).PageNumber;
                if (_listBoxs == null)
                {
                    _listBoxs = new Dictionary<int, List<ListBoxAdapter>>();
                }
                if (!_fields.ContainsKey(pn))
                {
                    _fields.Add(pn, new List<Control>());
                }
                if (!_listBoxs.ContainsKey(pn))
                {
                    _listBoxs.Add(pn, new List<ListBoxAdapter>());
                }
                _listBoxs[pn].Add((ListBoxControl)field);
                _fieldNames.Add(field.Name,field.Name);
                _fields[pn].Add(field);
            }
            else if (field is ButtonControl)
            {
                pn = ((ButtonControl)field).PageNumber;
                if (_buttons == null)
                {
                    _buttons = new Dictionary<int, List<ButtonAdapter>>();
                }
                if (!_fields.ContainsKey(pn))
                {
                    _fields.Add(pn, new List<Control>());
                }
                if (!_buttons.ContainsKey(pn))
                {
                    _buttons.Add(pn, new List<ButtonAdapter>());
                }
                _fields[pn].Add(field);
                _fieldNames.Add(field.Name, field.Name);
                _buttons[pn].Add((ButtonControl)field);
            }
            else if (field is ComboBoxControl)
            {
                pn = ((ComboBoxControl)field).PageNumber;
                if (_comboBoxs == null)
                {
                    _comboBoxs = new Dictionary<int, List<ComboBoxAdapter>>();
                }
                if (!_fields.ContainsKey(pn))
                {
                    _fields.Add(pn, new List<Control>());
                }
                if (!_comboBoxs.ContainsKey(pn))
                {
                    _comboBoxs.Add(pn, new List<ComboBoxAdapter>());
                }
                _comboBoxs[pn].Add((ComboBoxControl)field);
                _fieldNames.Add(field.Name, field.Name);
                _fields[pn].Add(field);
            }
            else if (field is CheckBoxControl)
            {
                pn = ((CheckBoxControl)field).PageNumber;
                if (_checkBoxs == null)
                {
                    _checkBoxs = new Dictionary<int, List<CheckBoxAdapter>>();
                }
                if (!_fields.ContainsKey(pn))
                {
                    _fields.Add(pn, new List<Control>());
                }
                if (!_checkBoxs.ContainsKey(pn))
                {
                    _checkBoxs.Add(pn, new List<CheckBoxAdapter>());
                }
                _checkBoxs[pn].Add((CheckBoxControl)field);
                _fieldNames.Add(field.Name, field.Name);
                _fields[pn].Add(field);
            }
            else if (field is RadioButtonControl)
            {
                pn = ((RadioButtonControl)field).PageNumber;
                if (_radioButtons == null)
                {
                    _radioButtons = new Dictionary<int, List<RadioButtonAdapter>>();
                }
                if (!_radioButtons.ContainsKey(pn))
                {
                    _radioButtons.Add(pn, new List<RadioButtonAdapter>());
                }
                if (!_fields.ContainsKey(pn))
                {
                    _fields.Add(pn, new List<Control>());
                }
                _radioButtons[pn].Add((RadioButtonControl)field);
                _fieldNames.Add(field.Name, field.Name);
                _fields[pn].Add(field);
            }
            else if (field is BlankSignatureControl)
            {               
                // Blank signature fields are stored as controls, not adapters; Save converts them
                // with ToEmptySigField instead of passing the list to PDFFormFieldsManager.
                pn = ((BlankSignatureControl)field).PageNumber;
                if (_blankFields == null)
                {
                    _blankFields = new Dictionary<int, List<BlankSignatureControl>>();
                }
                if (!_fields.ContainsKey(pn))
                {
                    _fields.Add(pn, new List<Control>());
                }
                if (!_blankFields.ContainsKey(pn))
                {
                    _blankFields.Add(pn, new List<BlankSignatureControl>());
                }
                
                _fieldNames.Add(field.Name, field.Name);
                _fields[pn].Add(field);
                _blankFields[pn].Add((BlankSignatureControl)field);
            }
            else
            {
                // Any other control kind is ignored entirely: it is stored nowhere and leaves the
                // counter where it was.
                _controlsCount--;
            }
            
        }

        /// <summary>
        /// Mirrors Add: the counter is decremented first and restored on each early exit. The
        /// field's page must already have a bucket in both maps, because the indexers throw
        /// KeyNotFoundException for an unknown page. Its name is dropped from _fieldNames, which
        /// frees it for GetNewName.
        /// </summary>
        public void Remove(Control field)
        {
            _controlsCount--;
            if (field is TextBoxControl)
            {
                // No field of this kind was ever added since the last Save, so nothing is removed
                // and the count is restored.
                if (_txtBoxs == null)
                {
                    _controlsCount++;
                    return;
                }
                pn = ((TextBoxControl)field).PageNumber;
                _txtBoxs[pn].Remove((TextBoxControl)field);
                _fields[pn].Remove(field);
                _fieldNames.Remove(field.Name);
            }
            else if (field is ListBoxControl)
            {
                if (_listBoxs == null)
                {
                    _controlsCount++;
                    return;
                }
                pn = ((ListBoxControl)field).PageNumber;
                _listBoxs[pn].Remove((ListBoxControl)field);
                _fields[pn].Remove(field);
                _fieldNames.Remove(field.Name);
            }
            else if (field is ButtonControl)
            {
                if (_buttons == null)
                {
                    _controlsCount++;
                    return;
                }
                pn = ((ButtonControl)field).PageNumber;
                _buttons[pn].Remove((ButtonControl)field);
                _fields[pn].Remove(field);
                _fieldNames.Remove(field.Name);
            }
            else if (field is ComboBoxControl)
            {
                if (_comboBoxs == null)
                {
                    _controlsCount++;
                    return;
                }
                pn = ((ComboBoxControl)field).PageNumber;
                _comboBoxs[pn].Remove((ComboBoxControl)field);
                _fields[pn].Remove(field);
                _fieldNames.Remove(field.Name);
            }
            else if (field is CheckBoxControl)
            {
                if (_checkBoxs == null)
                {
                    _controlsCount++;
                    return;
                }
                pn = ((CheckBoxControl)field).PageNumber;
                _checkBoxs[pn].Remove((CheckBoxControl)field);
                _fields[pn].Remove(field);
                _fieldNames.Remove(field.Name);
            }
            else if (field is RadioButtonControl)
            {
                if (_radioButtons == null)
                {
                    _controlsCount++;
                    return;
                }
                pn = ((RadioButtonControl)field).PageNumber;
                _radioButtons[pn].Remove((RadioButtonControl)field);
                _fields[pn].Remove(field);
                _fieldNames.Remove(field.Name);
            }
            else if (field is BlankSignatureControl)
            {
                if (_blankFields == null)
                {
                    _controlsCount++;
                    return;
                }
                pn = ((BlankSignatureControl)field).PageNumber;
                _blankFields[pn].Remove((BlankSignatureControl)field);
                _fields[pn].Remove(field);
                _fieldNames.Remove(field.Name);
            }
            else
            {
                // Unrecognised control kind: undo the decrement so the count matches Add, which
                // never counted it.
                _controlsCount++;
            }
        }


        /// <summary>
        /// Writes straight into the PDF file at filename. If that file does not exist, the method
        /// returns before touching any state, so every pending field stays queued and
        /// HasAnyNewChanges stays true.
        /// </summary>
        public void Save( string filename, PDFCredentials credentials, bool embed)
        {
            if (!File.Exists(filename))
            {
                return;
            }
            if (_txtBoxs != null)
            {
                // Each page's list goes to the library in its own call with the same file,
                // credentials and embed flag.
                foreach (int p in _txtBoxs.Keys)
                {
                    List<TextBoxAdapter> ta = _txtBoxs[p];
                    PDFFormFieldsManager.AddTextFields(filename, credentials, ta, embed);
                }
                // Cleared only after every page of this kind was sent. The next Add of this kind
                // creates a fresh map.
                _txtBoxs = null;
            }
            if (_buttons != null)
            {
                foreach (int p in _buttons.Keys)
                {
                    List<ButtonAdapter> ta = _buttons[p];
                    PDFFormFieldsManager.AddButtonFields(filename, credentials, ta, embed);
                }
                _buttons = null;
            }
            if (_checkBoxs != null)
            {
                foreach (int p in _checkBoxs.Keys)
                {
                    List<CheckBoxAdapter> ta = _checkBoxs[p];
                    PDFFormFieldsManager.AddCheckBoxFields(filename, credentials, ta, embed);
                }
                _checkBoxs = null;
            }
            if (_radioButtons != null)
            {
                foreach (int p in _radioButtons.Keys)
                {
                    List<RadioButtonAdapter> ta = _radioButtons[p];
                    PDFFormFieldsManager.AddRadioButtonFields(filename, credentials, ta, embed);
                }
                _radioButtons = null;
            }
            if (_comboBoxs != null)
            {
                foreach (int p in _comboBoxs.Keys)
                {
                    List<ComboBoxAdapter> ta = _comboBoxs[p];
                    PDFFormFieldsManager.AddComboBoxFields(filename, credentials, ta, embed);
                }
                _comboBoxs = null;
            }
            if (_listBoxs != null)
            {
                foreach (int p in _listBoxs.Keys)
                {
                    List<ListBoxAdapter> ta = _listBoxs[p];
                    PDFFormFieldsManager.AddListBoxFields(filename, credentials, ta, embed);
                }
                _listBoxs = null;
            }
            if (_blankFields != null)
            {
                foreach (int p in _blankFields.Keys)
                {
                    List<BlankSignatureControl> ta = _blankFields[p];
                    if (ta != null)
                    {
                        foreach (BlankSignatureControl c in ta)
                        {
                            EmptySignatureField ef = ToEmptySigField(c);
                            if (ef != null)
                            {
                                // filename is passed as both of the first two arguments, and each
                                // blank signature field goes out in its own call.
                                PDFSnSLib.PDFSnSManager.CreateEmptySignatureField(filename, filename, ef, credentials, PDFSnSUtils.PSSVerificationID);
                            }
                        }
                    }
                }
                _blankFields = null;
            }
            // Drops the per-page view and the count, but keeps _fieldNames, so later default names
            // still avoid the saved fields.
            _fields = null;
            _controlsCount = 0;
        }

        /// <summary>
        /// Same order and clearing as the file overload, but it works on an in-memory PDF. pdfBytes
        /// is passed by ref to each library call, so each step builds on the bytes left by the
        /// previous one, and the caller receives the final buffer. There is no existence check
        /// here.
        /// </summary>
        public void Save(ref byte[] pdfBytes, PDFCredentials credentials, bool embed)
        {
            if (_txtBoxs != null)
            {
                foreach (int p in _txtBoxs.Keys)
                {
                    List<TextBoxAdapter> ta = _txtBoxs[p];
                    PDFFormFieldsManager.AddTextFields(ref pdfBytes, credentials, ta, embed);
                }
                _txtBoxs = null;
            }
            if (_buttons != null)
            {
                foreach (int p in _buttons.Keys)
                {
                    List<ButtonAdapter> ta = _buttons[p];
                    PDFFormFieldsManager.AddButtonFields(ref pdfBytes, credentials, ta, embed);
                }
                _buttons = null;
            }
            if (_checkBoxs != null)
            {
                foreach (int p in _checkBoxs.Keys)
                {
                    List<CheckBoxAdapter> ta = _checkBoxs[p];
                    PDFFormFieldsManager.AddCheckBoxFields(ref pdfBytes, credentials, ta, embed);
                }
                _checkBoxs = null;
            }
            if (_radioButtons != null)
            {
                foreach (int p in _radioButtons.Keys)
                {
                    List<RadioButtonAdapter> ta = _radioButtons[p];
                    PDFFormFieldsManager.AddRadioButtonFields(ref pdfBytes, credentials, ta, embed);
                }
                _radioButtons = null;
            }
            if (_comboBoxs != null)
            {
                foreach (int p in _comboBoxs.Keys)
                {
                    List<ComboBoxAdapter> ta = _comboBoxs[p];
                    PDFFormFieldsManager.AddComboBoxFields(ref pdfBytes, credentials, ta, embed);
                }
                _comboBoxs = null;
            }
            if (_listBoxs != null)
            {
                foreach (int p in _listBoxs.Keys)
                {
                    List<ListBoxAdapter> ta = _listBoxs[p];
                    PDFFormFieldsManager.AddListBoxFields(ref pdfBytes, credentials, ta, embed);
                }
                _listBoxs = null;
            }
            if (_blankFields != null)
            {
                foreach (int p in _blankFields.Keys)
                {
                    List<BlankSignatureControl> ta = _blankFields[p];
                    if (ta != null)
                    {
                        foreach (BlankSignatureControl c in ta)
                        {
                            EmptySignatureField ef = ToEmptySigField(c);
                            if (ef != null)
                            {
                                // The current buffer is passed in and the result comes back
                                // through out into the same variable, replacing the caller's
                                // bytes. No credentials are passed to this call.
                                PDFSnSLib.PDFSnSManager.CreateEmptySignatureField(pdfBytes, out pdfBytes, ef, PDFSnSUtils.PSSVerificationID);
                            }
                        }
                    }
                }
                // The signature collection is cleared here, like the typed field collections
                // above.
                _blankFields = null;
            }
            // As in the file overload, only the combined map and the counter are reset;
            // _fieldNames keeps its entries.
            _fields = null;
            _controlsCount = 0;
        }

        /// <summary>
        /// Sets the prefix for the field kind and lets the private overload add the lowest free
        /// number. Example: TextBox gives "TextBox1" if free. The signature prefix ends in a space,
        /// so it yields names such as "Signature 1".
        /// </summary>
        public string GetNewName(FormFieldType type)
        {
            try
            {
                switch (type)
                {
                    case FormFieldType.TextBox:
                        defaultName = "TextBox";
                        return GetNewName();
                    case FormFieldType.CheckBox:
                        defaultName = "CheckBox";
                        return GetNewName();
                    case FormFieldType.RadioBox:
                        defaultName = "Button_Radio";
                        return GetNewName();
                    case FormFieldType.ListBox:
                        defaultName = "ListBox";
                        return GetNewName();
                    case FormFieldType.ComboBoix:
                        defaultName = "ComboBox";
                        return GetNewName();
                    case FormFieldType.Button:
                        defaultName = "Button";
                        return GetNewName();
                    case FormFieldType.SigField:
                        defaultName = "Signature ";
                        return GetNewName();
                    default:
                        // A kind without a prefix gets a random GUID string instead of a numbered
                        // name.
                        return Guid.NewGuid().ToString();
                }
            }
            catch
            {
            }
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Appends numbers to defaultName until the result is missing from _fieldNames. The first
        /// pass re-tests the starting number before the count moves on. Example: with "TextBox1"
        /// and "TextBox2" taken, it tests TextBox1, TextBox1, TextBox2 and then TextBox3, and
        /// returns "TextBox3".
        /// </summary>
        private string GetNewName()
        {
            string name = defaultName;
            bool b = true;
            int c = 1;
            name = name + c;
            while (b)
            {
                if (_fieldNames.ContainsKey(name))
                {
                    name = defaultName + c;
                    c++;
                    b = true;
                }
                else
                {
                    b = false;
                }
            }
            return name;
        }

        /// <summary>
        /// Builds the library's empty-signature description from a blank signature control: its
        /// name, a rectangle, the pages it may appear on, an any-page type and a centered position.
        /// </summary>
        private EmptySignatureField ToEmptySigField(BlankSignatureControl blankSig)
        {
            MDIChildForm o = new MDIChildForm();
            EmptySignatureField esf = null;
            // A new MDIChildForm is created only to pass the control's preferred signature info to
            // SavePreferredLocation before the field is built.
            o.SavePreferredLocation(blankSig.PrefferedSignatureInfo);
            esf = new EmptySignatureField();
            esf.Name = blankSig.Name;
            SignaturePosition pos = new SignaturePosition();
            // Tag, when set, must hold a boxed Rectangle, or the cast throws InvalidCastException.
            // That rectangle takes priority over the control's own Bounds.
            if (blankSig.Tag != null)
            {
                Rectangle r = (Rectangle)blankSig.Tag;
                pos.Rect = new RectangleF(r.Location, r.Size);
            }
            else
            {
                pos.Rect = blankSig.Bounds;
            }

            pos.Pages = blankSig.Pages;
            pos.Page = SignaturePosition.PageType.Any;
            pos.Position = SignaturePosition.DefaultSignaturePosition.Center;
            // The chained assignment gives the same position to both the returned field and the
            // control's PositionInfo.
            esf.Position=blankSig.PositionInfo = pos;

           

            return esf;
        }
    }
}
