/*
 * Checks saved preferences before an operation runs without its dialog. PerformChecks folds
 * missing settings into bit flags, ToErrorString turns those flags into messages, and
 * CanOperationBePerformedWithPageCheck throws when a chosen page lies beyond the document.
 * CheckForIntstantOperation runs the flag checks first and the page check only when they pass. It
 * shows any exception's message in a warning box and returns false, so the user has already been
 * told when the caller gets its answer.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Checks that the saved preferences let an operation run without its dialog (instant signing and
    /// sealing, and the batch manager).
    /// </summary>
    public static class InstantSigningManger
    {
        /// <summary>
        /// These are distinct powers of two, so several problems combine in one int; for example, a
        /// missing signer and a missing field give 1 | 2 = 3.
        /// </summary>
        public const int NoSigner = 1;
        public const int NoSignatureField = 2;
        public const int NoSealingSettings = 4;

        /// <summary>The problems of the preferences for the operation, as flags; 0 when there is none.</summary>
        public static int PerformChecks(PDFSnSPreferences preferences, Operation operation)
        {
            int errors = 0;
            // Sign and SignNSeal need signing settings, and Seal and SignNSeal need sealing
            // settings, so SignNSeal can set all three flags.
            if (operation != Operation.Seal)
            {
                SigningSettings signing = preferences.SigningSettings;
                if (signing.Signer == null || signing.Signer.DefaultSignerAlias == null || string.IsNullOrEmpty(signing.Signer.DefaultSignerAlias.Value))
                    errors |= NoSigner;
                SignatureSignatureField field = signing.PDFSignatureSettings.Signature.SignatureField;
                // && binds tighter than ||, so this reads as a new field with no default position,
                // or existing fields with none listed; other field types pass.
                if (field.Type == SignatureFieldType.NewField && string.IsNullOrEmpty(field.CreateNewField.Default)
                    || field.Type == SignatureFieldType.ExistingForms && (field.SignExistingFields == null || field.SignExistingFields.Length == 0))
                    errors |= NoSignatureField;
            }
            if (operation != Operation.Sign)
            {
                SealingSettings sealing = preferences.SealingSettings;
                // Certificate sealing needs a recipient list. Any other mechanism is treated as
                // password sealing and needs an open password or permissions block that is both
                // present and enabled.
                if (sealing.Mechanism == SealingSettingsMechanism.CERTIFICATE_BASED
                        ? sealing.CertificateBased == null || string.IsNullOrEmpty(sealing.CertificateBased.RecipientLists)
                        : sealing.PasswordBased == null || !(sealing.PasswordBased.OpenPassword != null && sealing.PasswordBased.OpenPassword.Enabled
                                                             || sealing.PasswordBased.Permissions != null && sealing.PasswordBased.Permissions.Enabled))
                    errors |= NoSealingSettings;
            }
            return errors;
        }

        /// <summary>
        /// There is one message per set bit, in flag order; 0 gives an empty collection.
        /// </summary>
        public static StringCollection ToErrorString(int errorCode)
        {
            StringCollection errors = new StringCollection();
            if ((errorCode & NoSigner) != 0)
                errors.Add("No signing certificate is chosen in the preferences.");
            if ((errorCode & NoSignatureField) != 0)
                errors.Add("No signature field is chosen in the preferences.");
            if ((errorCode & NoSealingSettings) != 0)
                errors.Add("No recipients or passwords are chosen for sealing in the preferences.");
            return errors;
        }

        /// <summary>Throws when the pages that the preferences sign on are not in a document of pageCount pages.</summary>
        public static void CanOperationBePerformedWithPageCheck(Operation operation, PDFSnSPreferences preferences, int pageCount)
        {
            if (operation == Operation.Seal)
                return;
            SignatureSignatureField field = preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField;
            if (field.Type != SignatureFieldType.NewField)
                return;
            SignOnPages pages = null;
            // Only the list that matches the Use setting can match, and a later entry with the
            // same name as the default overrides an earlier one.
            foreach (FixedSignature fixedSignature in field.CreateNewField.FixedSignatures ?? new FixedSignature[0])
                if (field.CreateNewField.Use == CreateNewFieldUse.Fixed && fixedSignature.Name.ToString() == field.CreateNewField.Default)
                    pages = fixedSignature.SignOnPages;
            foreach (PreferredSignature preferred in field.CreateNewField.PreferredSignatures ?? new PreferredSignature[0])
                if (field.CreateNewField.Use == CreateNewFieldUse.Preferred && preferred.Name == field.CreateNewField.Default)
                    pages = preferred.SignOnPages;
            // No page check is needed unless specific pages are listed; a default that matches no
            // entry leaves pages null.
            if (pages == null || pages.PageType != PageType.SPECIFIC || string.IsNullOrEmpty(pages.PageNos))
                return;
            // Empty entries are skipped. With PageNos "1, 5" and pageCount 3, page 5 throws with
            // "...sign on page 5.". A non-numeric entry makes int.Parse throw, and the caller
            // shows that message the same way.
            foreach (string page in pages.PageNos.Split(','))
                if (page.Trim().Length > 0 && int.Parse(page) > pageCount)
                    throw new Exception("The document has " + pageCount + " pages; the preferences sign on page " + page.Trim() + ".");
        }

        /// <summary>True when the operation can run with the saved preferences; else the problems are shown.</summary>
        public static bool CheckForIntstantOperation(Operation operation, PDFSnSPreferences preferences, int pageCount)
        {
            try
            {
                int errorCode = PerformChecks(preferences, operation);
                if (errorCode != 0)
                    throw new Exception(string.Join(Environment.NewLine, ToErrorStrings(errorCode)));
                CanOperationBePerformedWithPageCheck(operation, preferences, pageCount);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, PDFUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        private static string[] ToErrorStrings(int errorCode)
        {
            StringCollection errors = ToErrorString(errorCode);
            string[] lines = new string[errors.Count];
            errors.CopyTo(lines, 0);
            return lines;
        }
    }
}
