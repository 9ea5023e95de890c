namespace PDFSnS.PreferedSigAppearance
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Size = System.Drawing.Size;
    using System.Windows.Forms;
    using PDFSnS.XML;

    /// <summary>
    /// Base for the text fields placed on a signature appearance. It implements
    /// ICustomTypeDescriptor so the Properties window lists properties through
    /// GlobalizedPropertyDescriptor, which allows their shown names to be localized.
    /// </summary>
    public abstract class ApperanceObject : ICustomTypeDescriptor
    {
        /// <summary>
        /// For globalizing the property names shown in the Properties window.
        /// </summary>
        private PropertyDescriptorCollection _globalizedProps;

        #region ICustomTypeDescriptor Members

        #region Properties
        public abstract Point Location { get; set; }
        public abstract Size Size { get; set; }
        public abstract bool ShowBorders { get; set; }

        /// <summary>
        /// Kept out of the Properties window so the hosted control cannot be edited directly.
        /// </summary>
        [Browsable(false)]
        public abstract Control Control { get; set; }
        public abstract bool Visible { get; set; }
        #endregion Properties

        /// <summary>
        /// Builds the XML record of this field that is saved and later given back to a Field
        /// constructor.
        /// </summary>
        public abstract Field GetXMLEncoded();

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        /// <returns>The name of the class.</returns>
        public string GetClassName()
        {
            // Passing true skips this type's own custom descriptor. Without it, TypeDescriptor
            // would call back into this object and recurse.
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Gets a collection of attribute.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Gets the name of the component.
        /// </summary>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Gets the type converter.
        /// </summary>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Gets the default event.
        /// </summary>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Gets the  default property.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Gets an editor of the specified type.
        /// </summary>
        public object GetEditor(System.Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Gets a collection of events that have specified attributes for this component instance.
        /// </summary>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Gets a collection of events that for this component instance.
        /// </summary>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Gets a collection of properties that have the specified attributes.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Don't have to create another collection every time.
            if (_globalizedProps == null)
            {
                // The collection is built once and cached. After that, calls with a different
                // attribute filter still get the list from the first call.
                PropertyDescriptorCollection uglyProps = TypeDescriptor.GetProperties(this, attributes, true);
                // Each property is wrapped so the grid shows its globalized name, while get and
                // set still go to the underlying property.
                _globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor uglyProp in uglyProps)
                {
                    _globalizedProps.Add(new GlobalizedPropertyDescriptor(uglyProp));
                }
            }

            return _globalizedProps;
        }

        /// <summary>
        ///  Gets a collection of properties for this component instance.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // This shares the cache with the filtered overload. Whichever of the two runs first
            // decides the cached contents.
            if (_globalizedProps == null)
            {
                PropertyDescriptorCollection uglyProps = TypeDescriptor.GetProperties(this, true);
                _globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor uglyProp in uglyProps)
                {
                    _globalizedProps.Add(new GlobalizedPropertyDescriptor(uglyProp));
                }
            }

            return _globalizedProps;
        }

        /// <summary>
        /// Gets the property owner.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The wrapped descriptors act on this object itself, so it owns every listed property.
            return this;
        }
        #endregion

        #region Serialization
        public abstract string ToXMLName();
        public abstract string ToXMLLabelValue();
        #endregion
    }
}
