/*
 * Declares two plain enums: the kinds of operation the application distinguishes and the kinds of
 * form field.
 */
namespace PDFSnS
{
    #region Common

    internal enum PSSOperation { Sign, Seal, SignSeal, CreateEmptySigField, CreateMelvoraEmptySigField, Verify, EnumerateSigFields, Watermark, Rotation, UpgradePreference, SubmitForm }

    #endregion

    #region Sign

    public enum FormFieldType { CheckBox, RadioBox, TextBox, ListBox, ComboBoix, Button, SigField }

    #endregion
}
