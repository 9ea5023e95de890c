/*
 * Models one signature appearance: a list of drawable objects plus a name, border colour, border
 * flag, size and read-only flag, for editing in a property grid. It can be built empty, from
 * explicit values, or from the XML SignatureAppearance, where each XML Field becomes an
 * ApperanceObject through ApperanceObjectFactory. The GetXMLEncoded methods turn it back into XML
 * and copy any image files chosen from a full path into the appearances folder first.
 * Property-grid display goes through ICustomTypeDescriptor, which wraps every property in
 * GlobalizedPropertyDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PDFSnS.XML;
using System.Drawing;
using Size = System.Drawing.Size;
using System.IO;

namespace PDFSnS.PreferedSigAppearance
{
	public class SignatureAppearance : ICustomTypeDescriptor
	{
		private List<ApperanceObject> _apperanceObjects;
		private string _apperanceName;
		private bool _isRedOnly;
        /// <summary>
        /// Shared language manager; Text reads its display label from here.
        /// </summary>
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private Color _borderColor;
		private bool _showBorders;
		private Size _size;
		/// <summary>
		/// Built on the first GetProperties call and reused after that, so both overloads hand back
		/// the same collection.
		/// </summary>
		private PropertyDescriptorCollection _globalizedProps;

		[Browsable(false)]
		public List<ApperanceObject> ApperanceObjects
		{
			get
			{
				return _apperanceObjects;
			}
			set
			{
				this._apperanceObjects = value;
			}
		}

		[Browsable(false)]
		public string ApperanceName
		{
			get
			{
				return _apperanceName;
			}
			set
			{
				this._apperanceName = value;
			}
		}

		
		[Browsable(false)]
		public string Text
		{
			get
			{
				return PLM["SIGNING_OUTER_APPEARANCE"];
			}
		}

		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				this._borderColor = value;
			}
		}

		public bool ShowBorders
		{
			get
			{
				return _showBorders;
			}
			set
			{
				_showBorders = value;
			}
		}

		public Size Size
		{
			get
			{
				return _size;
			}
			set
			{
				_size = value;
			}

		}

		public bool isReadOnly
		{
			get { return _isRedOnly; }
			set { _isRedOnly = value; }
		}

		/// <summary>
		/// Size keeps its default of 0 by 0, and the list passed in is stored as is rather than
		/// copied.
		/// </summary>
		public SignatureAppearance(List<ApperanceObject> apperanceObjects, string apperanceName, Color borderColor, bool showBorders)
		{
			this._apperanceObjects = apperanceObjects;
			this._apperanceName = apperanceName;
			this._borderColor = borderColor;
			this._showBorders = showBorders;
		}

		/// <summary>
		/// Gives a 350 by 160 size and an empty object list, so a new appearance has a usable
		/// canvas before anything is added.
		/// </summary>
		public SignatureAppearance()
		{
			_apperanceObjects = new List<ApperanceObject>();
			this._size = new Size(350, 160);
			isReadOnly = false;
		}

		/// <summary>
		/// Fields are converted in XML order, so the object list keeps the saved drawing order.
		/// </summary>
		public SignatureAppearance(PDFSnS.XML.SignatureAppearance signatureAppearance)
		{
			_apperanceObjects = new List<ApperanceObject>();
			this._apperanceName = signatureAppearance.Name;
			this._size = new Size((int)signatureAppearance.Size.Width, (int)signatureAppearance.Size.Hieght);
			// FromArgb with three arguments makes the colour fully opaque, so any transparency is
			// lost on load.
			this._borderColor = Color.FromArgb(signatureAppearance.Border.Colour.R, signatureAppearance.Border.Colour.G, signatureAppearance.Border.Colour.B);
			this._showBorders = signatureAppearance.Border.Enabled;

			foreach (Field field in signatureAppearance.Fields)
			{
				_apperanceObjects.Add(ApperanceObjectFactory.GetObject(field));
			}

			// Only the exact, case-sensitive string "true" turns read-only on. A missing element,
			// "True" or any other value leaves it off.
			if (signatureAppearance.AppearanceReadOnly != null)
			{
				if (signatureAppearance.AppearanceReadOnly.Value == "true")
				{
					isReadOnly = true;
				}
				else
				{
					isReadOnly = false;
				}
			}
			else
			{
				isReadOnly = false;
			}

		}

		/// <summary>
		/// Fills in a caller's object. Border, Colour and Size are replaced with new instances, so
		/// sa must not be null, and whatever it held there before is dropped.
		/// </summary>
		public void GetXMLEncoded(ref XML.SignatureAppearance sa)
		{
			sa.Border = new XML.Border();
			sa.Border.Colour = new XML.Colour();
			sa.Size = new XML.Size();

			sa.Name = _apperanceName;
			sa.Size.Hieght = this.Size.Height;
			sa.Size.Width = this.Size.Width;
			sa.Border.Enabled = _showBorders;
			sa.Border.Colour.R = (short)(_borderColor.R);
			sa.Border.Colour.G = (short)(_borderColor.G);
			sa.Border.Colour.B = (short)(_borderColor.B);
			List<XML.Field> fieldList = new List<Field>();

			//Check for Image
			foreach (ApperanceObject obj in _apperanceObjects)
			{
				if (obj is ImageObject)
				{
					ImageObject imgObject = obj as ImageObject;
					// A name that still has a directory part is treated as a file outside the
					// appearances folder. For example, C:\pics\logo.png is copied as
					// "<guid>_logo.png", and that bare name is stored. The next encode then finds
					// no directory and does not copy it again.
					if (Path.GetDirectoryName(imgObject.ImageName) != String.Empty)
					{
						String imageFileName = System.Guid.NewGuid() + "_" + Path.GetFileName(imgObject.ImageName);
						File.Copy(imgObject.ImageName, PDFSnSUtils.PDFSnSAppDataPath + "Configurations\\Appearances\\" + imageFileName);
						imgObject.ImageName = imageFileName;
					}
				}
				// Encoding runs after any rename, so the XML holds the stored file name, not the
				// source path.
				fieldList.Add(obj.GetXMLEncoded());
			}
			sa.Fields = fieldList.ToArray();

		}

		/// <summary>
		/// Does the same as the ref overload but builds a new XML object. It still copies files and
		/// renames images in place on this instance.
		/// </summary>
		public XML.SignatureAppearance GetXMLEncoded()
		{
			XML.SignatureAppearance sa = new XML.SignatureAppearance();
			sa.Border = new XML.Border();
			sa.Border.Colour = new XML.Colour();
			sa.Size = new XML.Size();

			sa.Name = _apperanceName;
			sa.Size.Hieght = this.Size.Height;
			sa.Size.Width = this.Size.Width;
			sa.Border.Enabled = _showBorders;
			sa.Border.Colour.R = (short)(_borderColor.R);
			sa.Border.Colour.G = (short)(_borderColor.G);
			sa.Border.Colour.B = (short)(_borderColor.B);
			List<XML.Field> fieldList = new List<Field>();

			//Check for Image
			foreach (ApperanceObject obj in _apperanceObjects)
			{
				if (obj is ImageObject)
				{
					ImageObject imgObject = obj as ImageObject;
					if (Path.GetDirectoryName(imgObject.ImageName) != String.Empty)
					{

						String imageFileName = System.Guid.NewGuid() + "_" + Path.GetFileName(imgObject.ImageName);
						File.Copy(imgObject.ImageName, PDFSnSUtils.PDFSnSAppDataPath + "Configurations\\Appearances\\" + imageFileName);
						imgObject.ImageName = imageFileName;
					}
				}
				fieldList.Add(obj.GetXMLEncoded());
			}
			sa.Fields = fieldList.ToArray();

			return sa;

		}

		#region ICustomTypeDescriptor
		/// <summary>
		/// Passing true tells TypeDescriptor to skip this custom descriptor, which stops it from
		/// calling back into this class forever.
		/// </summary>
		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attributes filter only counts on the first call. Later calls return the cached
			// collection whatever attributes they pass.
			if (_globalizedProps == null)
			{
				PropertyDescriptorCollection orig = TypeDescriptor.GetProperties(this, attributes, true);
				_globalizedProps = new PropertyDescriptorCollection(null);
				foreach (PropertyDescriptor prop in orig)
				{
					// Each descriptor is wrapped so the grid shows localized names in place of the
					// raw property names.
					_globalizedProps.Add(new GlobalizedPropertyDescriptor(prop));
				}
			}
			return _globalizedProps;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			if (_globalizedProps == null)
			{
				PropertyDescriptorCollection orig = TypeDescriptor.GetProperties(this, true);
				_globalizedProps = new PropertyDescriptorCollection(null);
				foreach (PropertyDescriptor prop in orig)
				{
					_globalizedProps.Add(new GlobalizedPropertyDescriptor(prop));
				}
			}
			return _globalizedProps;
		}

		/// <summary>
		/// Each descriptor belongs to this instance, so the grid reads and writes the values here.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
		#endregion

	}
}
