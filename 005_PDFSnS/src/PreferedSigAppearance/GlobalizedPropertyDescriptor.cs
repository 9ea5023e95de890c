/*
 * Wraps an existing property descriptor so that a property grid shows localized captions for
 * signature appearance properties. DisplayName and Description both pass the wrapped descriptor's
 * display name through GetGlobalizedValue. That method maps known names to strings from the shared
 * language manager and returns other names unchanged. Type, name, read-only state, get, set, reset
 * and serialization checks all come from the wrapped descriptor, so only the text the user sees
 * changes.
 */
using System;
using System.ComponentModel;

namespace PDFSnS.PreferedSigAppearance
{
    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// The descriptor being wrapped; it supplies the name used for lookups and carries out all
        /// reads and writes of the property value.
        /// </summary>
        private readonly PropertyDescriptor basePropertyDescriptor;
        /// <summary>
        /// Shared language manager instance, queried by resource key to get the captions returned
        /// from GetGlobalizedValue.
        /// </summary>
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        
        /// <summary>
        /// Passing the wrapped descriptor to the base constructor copies its name and attributes,
        /// so members not overridden here still match the original property.
        /// </summary>
        public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        public override Type ComponentType
        {
            get { return basePropertyDescriptor.ComponentType; }
        }

        public override string DisplayName
        {
            get 
            { 
                // Lookup uses the wrapped descriptor's display name, which is its property name
                // unless a DisplayName attribute changes it; a renamed property then falls through
                // to the default case.
                return GetGlobalizedValue(
                    basePropertyDescriptor.DisplayName); 
            }
        }

        /// <summary>
        /// Get the descritption of the property in the globalized string table
        /// </summary>
        public override string Description
        {
            get 
            {
                return GetGlobalizedValue(basePropertyDescriptor.DisplayName);
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; for example "Font" returns whatever the language
        /// manager holds for ASAI_CMB_LBL_FONT, while "font" or any unlisted name is returned
        /// unchanged.
        /// </summary>
        public string GetGlobalizedValue(string attribute)
        {
            string key = string.Empty;

            switch (attribute)
            {
                case "Text":
                    key = attribute;
                    break;
                case "Font":
                    key = PLM["ASAI_CMB_LBL_FONT"];
                    break;
                case "Size":
                    key = PLM["ASAI_CMB_LBL_SIZE"];
                    break;
                case "Location":
                    key = PLM["SIGNING_LOCATION"];
                    break;
                case "ShowBorders":
                    key = PLM["ASAI_CHK_LBL_SHOW_BORDERS"];
                    break;
                case "BorderColor":
                    key = PLM["CSA_CMB_LBL_BORDER_COLOR"];
                    break;
                case "ShowLables":
                    key = PLM["ASAI_CHK_LBL_INCLUDE_LABELS"];
                    break;
                case "Visible":
                    key = PLM["ASAI_CMB_LBL_VISIBLE"];
                    break;
                case "FontColor":
                    key = PLM["ASAI_CMB_LBL_FONT_COLOR"];
                    break;
                case "Value":
                    key = PLM["CSA_LST_COLUMN_VALUE"];
                    break;
                case "EnableInk":
                    key = PLM["ASAI_LBL_INK_ENABLE"];
                    break;
                case "DateType":
                    key = PLM["ASAI_LBL_DATE_TYPE"];
                    break;
                // CustomText gets a fixed English caption instead of a language manager lookup.
                case "CustomText":
                    key = "Custom Text";
                    break;
                default:
                    key = attribute;
                    break;
            }

            return key;
        }

        public override bool IsReadOnly
        {
            get { return basePropertyDescriptor.IsReadOnly; }
        }

        public override string Name
        {
            get { return basePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return basePropertyDescriptor.PropertyType; }
        }


        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }
    }
}
