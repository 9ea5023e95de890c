using PDFSnSLib;

namespace PDFSnSLib.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ImageResourceManager();
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap attachment_32x32
        {
            get
            {
                object obj = ResourceManager.GetObject(StringLookup.auh("<<<==--"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BlankSigField
        {
            get
            {
                object obj = ResourceManager.GetObject(StringLookup.auh("<<<==--"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Chat_32x32
        {
            get
            {
                object obj = ResourceManager.GetObject(StringLookup.auh("<<<==--"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap message
        {
            get
            {
                object obj = ResourceManager.GetObject(StringLookup.auh("<<<==--"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap paperclip
        {
            get
            {
                object obj = ResourceManager.GetObject(StringLookup.auh("<<<==--"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap question_mark_32x32
        {
            get
            {
                object obj = ResourceManager.GetObject(StringLookup.auh("<<<==--"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap trial
        {
            get
            {
                object obj = ResourceManager.GetObject(StringLookup.auh("<<<==--"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   The images are embedded one by one (PDFSnSLib.csproj), each under its key as the
        ///   manifest resource name; a key that names none of them gives null.
        /// </summary>
        private sealed class ImageResourceManager : global::System.Resources.ResourceManager
        {
            public override object GetObject(string name, global::System.Globalization.CultureInfo culture)
            {
                global::System.IO.Stream stream = (name == null) ? null : typeof(Resources).Assembly.GetManifestResourceStream(name);
                return (stream == null) ? null : new System.Drawing.Bitmap(stream);
            }
        }
    }
}
