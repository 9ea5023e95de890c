/*
 * Turns a policy XML file from a workspace folder into the runtime PDFSnSPolicy used for signing,
 * sealing or both. The public entry point loads the preferences, stores the folder in a static
 * base path, and passes the result to the internal ToPolicy overload. That overload fills
 * connection settings every time, and sealing or signing settings depending on the operation type.
 * Signing conversion goes through helpers for signer, signature fields and appearances,
 * verification, revocation, long-term timestamping and policy checking. Image fields and
 * watermarks later read files relative to the stored base path, so the string overload must run
 * before those helpers are called.
 */
using System;
using System.Collections.Generic;
using PDFSnSLib;
using PDFSnS.XML;
using PDFSnSLib.XML;

using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using Helpers.Signing;
using System.Security.Cryptography.X509Certificates;
using Font = System.Drawing.Font;
using Size = System.Drawing.Size;

namespace PDFSnSLib.Policy
{
    /// <summary>
    /// Static-only converter between the XML preference classes and the runtime signing and sealing
    /// types. The one piece of shared state is the static base path, so whichever call last set it
    /// decides where every later image or watermark file is looked up.
    /// </summary>
    public sealed class ConvertUtils
    {
        /// <summary>
        /// Workspace folder set by ToPolicy(String, OperationType). GetImageField and
        /// CreateWatermarkInfo append \html\ and a file name to it, so it stays null until that
        /// overload has run at least once.
        /// </summary>
        private static String basePath;

        /// <summary>
        /// Gets the API policy.
        /// </summary>
        /// <param name="Wdo_workspace_folder">The wdo_workspace_folder.</param>
        /// <returns></returns>
        public static PDFSnSPolicy ToPolicy(String Wdo_workspace_folder, OperationType type)
        {
            // Declared outside the try so the conversion after the catch can use the loaded
            // preferences.
            PDFSnSPreferences preferences;
            try
            {
                // Stored before loading so image and watermark paths resolved during this
                // conversion use the same folder as the policy file.
                ConvertUtils.basePath = Wdo_workspace_folder;  
                // The policy file always sits at <workspace>\html\PDFSnSAPI_policy.xml, for
                // example C:\ws plus the suffix gives C:\ws\html\PDFSnSAPI_policy.xml.
                preferences = ObjectXMLSerializer<PDFSnSPreferences>.Load(ConvertUtils.basePath + (@"\html\PDFSnSAPI_policy.xml"));
                if (preferences == null)
                    throw new Exception((@"\html\PDFSnSAPI_policy.xml"));
            }
            catch (Exception ex)
            {
                // Every load failure, including the null result thrown just above, reaches the
                // caller as one exception whose message is the policy file suffix and whose inner
                // exception holds the cause.
                throw new Exception((@"\html\PDFSnSAPI_policy.xml"), ex);
            }
            // Conversion runs outside the try, so errors from it are not wrapped here; the helpers
            // wrap their own.
            return ToPolicy(preferences, type);
        }

        /// <summary>
        /// Gets the API policy, converts the given xml file policy into SSC realtime policy information.
        /// </summary>
        /// <param name="preferences">The preferences.</param>
        /// <returns></returns>
        internal static PDFSnSPolicy ToPolicy(PDFSnSPreferences preferences, OperationType type, bool immediate = false)
        {
            // The policy starts empty; only the sections chosen by the operation type are filled,
            // and the others stay at their defaults.
            var policy = new PDFSnSPolicy();

            // set basic connection information for both signing and sealing

            policy.Connection = CreateConnectionInfo(preferences.ConnectionSettings);

            // SIGN_SEAL sets both flags, so one policy can carry sealing and signing data
            // together; any other type leaves both sections untouched.
            bool isSeal = type == OperationType.SEAL || type == OperationType.SIGN_SEAL;
            bool isSign = type == OperationType.SIGN || type == OperationType.SIGN_SEAL;

            // Sealing needs no signing data and is converted on its own.
            if (isSeal)
                policy.Sealing = ToSealingInfo(preferences.SealingSettings);
            
            // The immediate flag is true when either the XML asks for an instant operation or the
            // caller forces it. ToSignatureFields uses it to decide which way the reason, location
            // and contact text flows.
            if (isSign)
                policy.Signing = ToSigningInfo(
                    preferences.SigningSettings, 
                    preferences.MiscSettings.InstantOperation || immediate
                );

            // Connection info is always present, even when neither sealing nor signing was
            // requested.
            return policy;
        }


        /// <summary>
        /// Builds the signing section step by step. The order matters: verification info must exist
        /// before ApplyVerificationRevocation writes into it. Any failure inside is rethrown with
        /// the policy file suffix as the message.
        /// </summary>
        private static SigningInfo ToSigningInfo(SigningSettings apiSigning, bool immediate)
        {
            // Created before the null check, but a null input still returns null rather than this
            // empty object.
            var signing = new SigningInfo();

            try
            {
                // A missing SigningSettings element means no signing section at all.
                if (apiSigning == null)
                    return null;

                signing.Signer = ToSigner(apiSigning.Signer);

                // Without signature settings, only the signer is set, and fields, verification,
                // long-term and policy checking all stay unset.
                if (apiSigning.PDFSignatureSettings == null)
                    return signing;
                // The immediate flag is passed as the sign argument, which selects how text fields
                // and appearance objects are synchronised.
                signing.Signatures = ToSignatureFields(apiSigning.PDFSignatureSettings,immediate);
                
                // This sets the revocation provider for the ARPEE and CAPI mechanisms; SSC is
                // handled after long-term info by ApplyVerificationRevocation.
                signing.Verification = CreateVerificationInfo(  apiSigning.PDFSignatureSettings.SigVerification);

                // Reads Signature.LongTermSignature directly, so this step needs a Signature
                // element even though ToSignatureFields tolerates its absence.
                signing.LongTerm = ToLongTermSigningInfo(apiSigning.PDFSignatureSettings.Signature.LongTermSignature, apiSigning.TSAConfig);

                // Must follow CreateVerificationInfo, because for SSC it overwrites the
                // Verification object's revocation provider and adds PSS provider details.
                ApplyVerificationRevocation(
                    apiSigning.PDFSignatureSettings.SigVerification,
                    ref signing
                );

                // PolicyChecking is independent of the PDF signature settings but is only reached
                // when those settings exist.
                signing.PolicyCheckingInfo = CreatePolicyCheckingInfo(apiSigning.PolicyChecking);
            }
            catch (Exception e)
            {
                // Wraps failures from any signing helper, so callers see one message whatever step
                // failed and must read the inner exception for the cause.
                throw new Exception((@"\html\PDFSnSAPI_policy.xml"), e);
            }
            return signing;
        }

        /// <summary>
        /// Only the SSC mechanism has an effect here. Other mechanisms keep whatever
        /// CreateVerificationInfo chose, and a null verification element leaves signing unchanged.
        /// </summary>
        internal static void ApplyVerificationRevocation(SigVerification apiSigVerification, ref SigningInfo signing)
        {
            if (apiSigVerification == null)
                return;
            // SSC is not handled in CreateVerificationInfo, so this switch is the only place that
            // selects the PSS provider.
            switch (apiSigVerification.Mechanism)
            {
                case SigVerificationMechanism.SSC:
                    // Assumes Verification was already created from the same SigVerification
                    // element; since that element is non-null here, CreateVerificationInfo
                    // returned an object.
                    signing.Verification.RevocationProvider = RevocationProvider.PSS;
                    // PSS provider details are built from the internal revocation provider element
                    // and may be null if that element is absent.
                    signing.PSSRevProviderInfo = ToPSSInfo(apiSigVerification.InternalRevocationProvider);
                    break;
            }
        }

        /// <summary>
        /// Builds OCSP and CRL settings for the PSS provider. Each half is null when its XML
        /// element is missing, and both nulls are passed on as they are.
        /// </summary>
        private static PSSRevProviderInfo ToPSSInfo(InternalRevocationProvider apiInternalRevocationProvider)
        {
            if (apiInternalRevocationProvider == null)
                return null;
            
            // Stays null when the XML has no OCSP element, so the provider receives CRL settings
            // only.
            OCSPRevInfo ocspInfo = null;

            // The hardwired address list is copied into a new list, so later changes to the XML
            // object do not reach the runtime info.
            if (apiInternalRevocationProvider.OCSP != null)
            {
                ocspInfo = new OCSPRevInfo()
                {
                    CheckResponderAuthority = apiInternalRevocationProvider.OCSP.CheckResponderAuthority,
                    CheckResponderRevocation = apiInternalRevocationProvider.OCSP.CheckResponderRevocation,
                    nonce = apiInternalRevocationProvider.OCSP.Nonce,
                    HWAddresses = new List<string>(apiInternalRevocationProvider.OCSP.HardwiredAddresses),
                    OCSPRespTolerenceInfo = new OCSPRespTolerenceInfo()
                };
                // Tolerance values keep the defaults of a fresh OCSPRespTolerenceInfo when the XML
                // gives no tolerance element.
                if (apiInternalRevocationProvider.OCSP.OcspResponseTolerance != null)
                {
                    ocspInfo.OCSPRespTolerenceInfo.NextUpdate = apiInternalRevocationProvider.OCSP.OcspResponseTolerance.NextUpdate;
                    ocspInfo.OCSPRespTolerenceInfo.ThisUpdate = apiInternalRevocationProvider.OCSP.OcspResponseTolerance.ThisUpdate;
                    ocspInfo.OCSPRespTolerenceInfo.ProducedAt = apiInternalRevocationProvider.OCSP.OcspResponseTolerance.ProducedAt;
                }

                // Request signing is always described; the thumbprint is copied only when signing
                // is enabled, so a configured but disabled thumbprint is ignored.
                ocspInfo.OCSPSignerInfo = new OCSPSignerInfo();
                ocspInfo.OCSPSignerInfo.SignRequest = apiInternalRevocationProvider.OCSP.SignOCSPRequest.Enabled;
                if (ocspInfo.OCSPSignerInfo.SignRequest)
                {
                    ocspInfo.OCSPSignerInfo.SignerThumbprint = apiInternalRevocationProvider.OCSP.SignOCSPRequest.ThumbPrint;
                }
            }

            // Same pattern as OCSP: null when no CRL element exists.
            CRLRevInfo crlInfo = null;
            if (apiInternalRevocationProvider.CRL != null)
            {
                // Downloaded CRLs are cached in a CRLs folder under the application base
                // directory, for example <app dir>\CRLs, independent of the workspace folder.
                crlInfo = new CRLRevInfo() 
                {
                    HWAddresses = new List<string>(apiInternalRevocationProvider.CRL.HardwiredAddresses),
                    CacheAddress = AppDomain.CurrentDomain.BaseDirectory + "CRLs"
                };
            }

            // Argument order is CRL first, then OCSP.
            return new PSSRevProviderInfo(crlInfo, ocspInfo);
        }

        /// <summary>
        /// Returns null unless a LongTermSignature element exists. Otherwise it collects every
        /// enabled TSA in list order and copies the embedding and abort flags.
        /// </summary>
        private static LongTermSigningInfo ToLongTermSigningInfo(LongTermSignature apiLongTermSig, TSAConfig apiTsaList)
        {           
            LongTermSigningInfo ltInfo = null;
            
            if (apiLongTermSig != null)
            {
                ltInfo = new LongTermSigningInfo();
                var tsas = new List<TimestampingAuthorityInfo>();
                // The TSA list comes from TSAConfig, which is read only when long-term signing is
                // configured.
                foreach (TSA tsa in apiTsaList.TSAList)
                {
                    // Disabled TSAs are skipped entirely, so the result can be an empty list if
                    // none are enabled.
                    if (tsa.Enabled)
                    {
                        var tsai = new TimestampingAuthorityInfo();

                        tsai.HttpAuthenticationRequired = tsa.EnableHttpAuthentication;
                        // Credentials are copied only when HTTP authentication is enabled;
                        // otherwise username and password stay unset.
                        if (tsai.HttpAuthenticationRequired)
                        {
                            tsai.Username = tsa.Username;
                            // An empty or null stored password is passed through unchanged.
                            // Anything else is treated as Base64 ciphertext and decrypted with
                            // EncryptUtils, so a plain-text password here would fail in
                            // Convert.FromBase64String.
                            if (string.IsNullOrEmpty(tsa.Password))
                                tsai.Password = tsa.Password;
                            else
                                tsai.Password = EncryptUtils.Decrypt(Convert.FromBase64String(tsa.Password));
                        }
                        
                        tsai.SslAuthenticationRequired = tsa.EnableSslAuthentication;
                        // The client certificate is looked up in the current user's personal
                        // store.
                        if (tsa.EnableSslAuthentication)
                        {
                            X509Store clientStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                            clientStore.Open(OpenFlags.ReadOnly);
                            // With SSL enabled but no thumbprint, SslAuthenticationRequired is
                            // still true but no client certificate is attached.
                            if (!string.IsNullOrEmpty(tsa.SslClientCertThumbprint))
                            {
                                // validOnly is false, so expired or untrusted certificates with a
                                // matching thumbprint are still returned.
                                X509Certificate2Collection certs = clientStore.Certificates.Find(
                                    X509FindType.FindByThumbprint, tsa.SslClientCertThumbprint, false
                                );

                                // A configured thumbprint that matches nothing aborts the whole
                                // conversion. The store is closed first because the throw skips
                                // the close below.
                                if (certs.Count == 0)
                                {
                                    clientStore.Close();
                                    throw new Exception((""));
                                }
                                else{
                                    // Only the first match is used if the store holds several.
                                    tsai.SslClientAuthCert = certs[0];
                                }
                            }
                            clientStore.Close();
                        }

                        tsai.AddNonce = tsa.EmbedNonce;
                        tsai.Address = tsa.ServerAddress;
                        tsai.AskForTSACert = tsa.AskForTSACert;
                        // The policy OID is applied only when the element exists and is enabled;
                        // otherwise the TSA policy stays unset.
                        if (tsa.PolicyOID != null)
                        {
                            if (tsa.PolicyOID.Enabled)
                                tsai.Policy = tsa.PolicyOID.Value;
                        }
                        
                        // Each enabled TSA is added in the same order as in the XML list.
                        tsas.Add(tsai);
                    }
                }
                // The authority list is set even when it is empty.
                ltInfo.TimestampingAuthorities = tsas;
                ltInfo.EmbedSignerRevInfo = apiLongTermSig.EmbedRevocationInfo;
                ltInfo.EmbedTimestamp = apiLongTermSig.EmbedTimeStamps;
                ltInfo.AbortSigningOnTSAFailure = apiLongTermSig.AbortSigningOnTSAFailure;                
            }

            return ltInfo;
        }

        /// <summary>
        /// Returns null when the XML has no verification element. Otherwise it copies the
        /// revocation-check flag and maps the mechanism and verification time; values not listed
        /// keep the defaults of a fresh VerificationInfo.
        /// </summary>
        internal static VerificationInfo CreateVerificationInfo(SigVerification apiVerification)
        {
            VerificationInfo verifyc = null;
            if (apiVerification != null)
            {
                verifyc = new VerificationInfo();

                // Revocation checking can be turned off here while a revocation provider is still
                // chosen below.
                verifyc.ToCheckRevocation = apiVerification.CertRevCheck;

                // SSC falls through this switch untouched and is set later by
                // ApplyVerificationRevocation.
                switch (apiVerification.Mechanism)
                {
                    case SigVerificationMechanism.ARPEE:
                        verifyc.RevocationProvider = RevocationProvider.ARP;
                        break;

                    case SigVerificationMechanism.CAPI:
                        verifyc.RevocationProvider = RevocationProvider.Windows;
                        break;
                }

                // Verifying at timestamp maps to TimeStamp, which by its enum name falls back to
                // signing time when the timestamp cannot be verified; local time maps to
                // CurrentTime.
                switch (apiVerification.VerifySigAt)
                {
                    case SigVerificationVerifySigAt.timestamp_ts___or___signing_time__sigtime__if_timestamp_could_not_be_verified:
                        verifyc.VerifySignatureAt = SignatureVerificationTime.TimeStamp;
                        break;
                    case SigVerificationVerifySigAt.LocalTime:
                        verifyc.VerifySignatureAt = SignatureVerificationTime.CurrentTime;
                        break;
                }
               
            }
            return verifyc;
        }

        /// <summary>
        /// Returns null both when the element is missing and when it exists but Enable is false, so
        /// callers cannot tell the two apart.
        /// </summary>
        internal static PolicyCheckingInfo CreatePolicyCheckingInfo(PolicyChecking apiPolicyChecking) 
        {
            PolicyCheckingInfo policyChecking = null;
            if (apiPolicyChecking != null)
            {
                // The three check flags are copied only when policy checking is enabled.
                if (apiPolicyChecking.Enable)
                {
                    policyChecking = new PolicyCheckingInfo();

                    // Holds only the enabled OIDs, or null if there are none.
                    policyChecking.AcceptablePolicyOids = GetAcceptablePolicyOids(apiPolicyChecking.PolicyOids);

                    policyChecking.CheckEEKeyUsageSetforSigning = apiPolicyChecking.CheckEEKeyUsageSetforSigning;
                    policyChecking.CheckSubCABasicConstraintSet = apiPolicyChecking.CheckSubCABasicConstraintSet;
                    policyChecking.CheckSubCAKeyUsageSetforCertandCRL = apiPolicyChecking.CheckSubCAKeyUsageSetforCertandCRL;
                }
            }
            return policyChecking;
        }

        /// <summary>
        /// Gets the acceptable policy oids.
        /// </summary>
        /// <param name="apiOids">The API oids.</param>
        /// <returns></returns>
        private static String[] GetAcceptablePolicyOids(PolicyOids[] apiOids)
        {
            // Two passes over the input: the first counts enabled entries to size the array, the
            // second fills it. For example, three entries with the middle one disabled give a
            // length-two array holding the first and third OIDs.
            var filteredOids = 0;
            var acceptableOids = default(String[]);

            if (apiOids == null)
                return acceptableOids;

            // Counts enabled entries only.
            foreach (PolicyOids apiOid in apiOids)
            {
                if (!apiOid.Enable)
                    continue;

                filteredOids = filteredOids + 1;
            }

            // With zero enabled entries the array stays null. The fill loop below then skips every
            // entry, so null is returned instead of an empty array.
            if (filteredOids > 0)
                acceptableOids = new String[filteredOids];

            // The index into the result advances only on enabled entries, while the loop index
            // walks the whole input.
            var i = 0;
            for (int j = 0; j < apiOids.Length; j++)
            {
                if (!apiOids[j].Enable)
                    continue;

                // Keeps the input order of the enabled OIDs.
                acceptableOids[i] = apiOids[j].OID;
                i = i + 1;
            }
            return acceptableOids;
        }

        /// <summary>
        /// Gets the API signature fields.
        /// </summary>
        /// <param name="wdoSignatureSetting">The wdo signature setting.</param>
        /// <returns>get the  signature fields.</returns>
        private static List<SignatureField> ToSignatureFields(PDFSignatureSettings wdoSignatureSetting,bool sign)
        {
            // Any missing level of Signature or SignatureField yields null instead of an empty
            // list.
            if (wdoSignatureSetting == null)
                return null;

            if (wdoSignatureSetting.Signature == null)
                return null;

            if (wdoSignatureSetting.Signature.SignatureField == null)
                return null;

            var fields = new List<SignatureField>();
            // Invisible fields get no appearance or position, so the text sync in the loop below
            // does nothing for them.
            if (wdoSignatureSetting.Signature.SignatureField.Type == SignatureFieldType.Invisible)
            {
                fields.Add(new FilledSignatureField());
            }
            else if (wdoSignatureSetting.Signature.SignatureField.Type == SignatureFieldType.NewField)
            {
                var spec = BuildNewFieldPlacement(wdoSignatureSetting);
                fields.Add(new FilledSignatureField(spec.signatureAppearance, spec.signaturePosition));
            }
            else if (wdoSignatureSetting.Signature.SignatureField.Type == SignatureFieldType.ExistingForms)
            {
                // Each named existing field gets the default appearance and is fixed to page 1
                // with PageType.Any. It is matched by name through Value, so the position only
                // matters if the field cannot be found by that name.
                foreach (SignExistingField field in wdoSignatureSetting.Signature.SignatureField.SignExistingFields)
                {
                    var s = default(SignatureLayout);
                    // The appearance is rebuilt for every existing field, so each field owns its
                    // own object list instead of sharing one.
                    s.signatureAppearance = GetSignatureAppearance(wdoSignatureSetting.SignatureAppearances.Default, wdoSignatureSetting.SignatureAppearances.Appearances);
                    var filled = new FilledSignatureField(s.signatureAppearance) { Name = field.Value };
                    // PageType.Any with the array {1} mirrors how CreateCustomPosition expresses
                    // explicit page numbers.
                    filled.Position = new SignaturePosition(SignaturePosition.PageType.Any, new int[] { 1 });
                    fields.Add(filled);
                }
            }

            // Every element is a FilledSignatureField, so the cast cannot fail for the types added
            // above.
            foreach (var apiFieldInfo in fields)
            {
                var tmpFieldInfo = (FilledSignatureField)apiFieldInfo;
                // When the immediate flag is set, text already in the appearance becomes the
                // field's reason, location and contact info. Otherwise the XML defaults are
                // written into both the field and the appearance text.
                if (sign)
                {
                    if (tmpFieldInfo.Appearance != null)
                    {
                        var aa = tmpFieldInfo.Appearance.Objects;
                        foreach (var dd in aa)
                        {
                            var tmpObj = dd as TextObject;
                            if (tmpObj != null)
                            {
                                // The match is on the exact runtime type name, so a subclass of
                                // these text objects would not be recognised.
                                var objType = tmpObj.GetType().Name;
                                if (objType != null)
                                {
                                    switch (objType)
                                    {
                                        case "SigningReasonTextObject":
                                            tmpFieldInfo.Reason = tmpObj.Text;
                                            break;
                                        case "SigningLocationTextObject":
                                            tmpFieldInfo.Location = tmpObj.Text;
                                            break;
                                        case "ContactInfoTextObject":
                                            tmpFieldInfo.ContactInfo = tmpObj.Text;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (wdoSignatureSetting.Signature.DefaultAdditionalInfo != null)
                {
                    // All three values are overwritten, even with null, whenever
                    // DefaultAdditionalInfo exists.
                    tmpFieldInfo.ContactInfo = wdoSignatureSetting.Signature.DefaultAdditionalInfo.ContactInfo;
                    tmpFieldInfo.Reason      = wdoSignatureSetting.Signature.DefaultAdditionalInfo.Reason;
                    tmpFieldInfo.Location    = wdoSignatureSetting.Signature.DefaultAdditionalInfo.Location;
                    // The same values are pushed into matching appearance text objects, so what is
                    // drawn agrees with the signature dictionary.
                    if (tmpFieldInfo.Appearance != null)
                    {
                        var aa = tmpFieldInfo.Appearance.Objects;
                        foreach (var dd in aa)
                        {
                            var tmpObj = dd as TextObject;
                            if (tmpObj != null)
                            {
                                var objType = tmpObj.GetType().Name;
                                if (objType != null)
                                {
                                    switch (objType) 
                                    {
                                        case "SigningReasonTextObject":
                                            tmpObj.Text = tmpFieldInfo.Reason;
                                            break;
                                        case "SigningLocationTextObject":
                                            tmpObj.Text = tmpFieldInfo.Location;
                                            break;
                                        case "ContactInfoTextObject":
                                            tmpObj.Text = tmpFieldInfo.ContactInfo;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Fill certify settings
                if (wdoSignatureSetting.Signature.SignatureField.CertifiedSignatures.Enabled)
                {
                    // Certification is set on every field in the list, so ExistingForms with
                    // several names marks each one as certifying.
                    tmpFieldInfo.Certify = true;
                    // Allow values not handled below leave CertifyLevel at its default while
                    // Certify stays true.
                    var level = wdoSignatureSetting.Signature.SignatureField.CertifiedSignatures.Allow;
                    switch (level)
                    {
                        case Allow.FORMFILL_ANNOT:
                            tmpFieldInfo.CertifyLevel = CertifyLevel.FormFillingAndAnnotations;
                            break;

                        case Allow.NOCHANGE:
                            tmpFieldInfo.CertifyLevel = CertifyLevel.NoChangesAllowed;
                            break;

                        case Allow.ONLFORMFILL:
                            tmpFieldInfo.CertifyLevel = CertifyLevel.FormFilling;
                            break;
                    } 
                }

                // The legal notice is copied only when the settings exist and Show is true.
                if (wdoSignatureSetting.Signature.LegalNoticeSettings != null)
                {
                    if (wdoSignatureSetting.Signature.LegalNoticeSettings.Show == true)
                    {
                        tmpFieldInfo.LegalNotice = wdoSignatureSetting.Signature.LegalNoticeSettings.LegalNotice;
                    }
                }
            }

            return fields;
        }

        /// <summary>
        /// Produces the appearance and position for a new field from the Default entry of either
        /// the fixed or preferred list. The while loop runs at most once, so it acts as an if on a
        /// non-null CreateNewField.
        /// </summary>
        internal static SignatureLayout BuildNewFieldPlacement( PDFSignatureSettings sigSettings)
        {
            var createFieldObj = sigSettings.Signature.SignatureField.CreateNewField;

            // Returned empty when CreateNewField is null or Use is neither Fixed nor Preferred.
            var spec = new SignatureLayout();
            // Acts as a null guard: the trailing break always ends the loop after one pass.
            while (createFieldObj != null)
            {
                switch (createFieldObj.Use)
                {
                    case CreateNewFieldUse.Fixed:
                        // Looks up the fixed signature whose enum name equals the Default string,
                        // for example TOP_LEFT.
                        FixedSignature fixedSig = GetFixedSignature(createFieldObj.Default, createFieldObj.FixedSignatures);
                        spec.signatureAppearance = GetSignatureAppearance(fixedSig.SignatureAppearanceName, sigSettings.SignatureAppearances.Appearances);
                        // Position and pages come from the fixed entry; the rectangle is assigned
                        // next because CreateFixedPosition sets only the anchor.
                        spec.signaturePosition = CreateFixedPosition(fixedSig.Name, fixedSig.SignOnPages);
                        // Only width and height matter here: the origin is 0,0 and the anchor
                        // chosen above places the box on the page.
                        spec.signaturePosition.Rect = new RectangleF(0, 0, fixedSig.FixedSize.Width, fixedSig.FixedSize.Hieght);
                        break;

                    case CreateNewFieldUse.Preferred:
                        // Preferred entries are looked up by their string name, matched against
                        // Default.
                        PreferredSignature prefSig = GetPreferredSignature(createFieldObj.Default, createFieldObj.PreferredSignatures);

                        spec.signatureAppearance = GetSignatureAppearance(prefSig.SignatureAppearanceName, sigSettings.SignatureAppearances.Appearances);
                        // Preferred entries carry explicit coordinates, so a custom position is
                        // used instead of an anchor.
                        spec.signaturePosition = CreateCustomPosition(prefSig.Position, prefSig.SignOnPages);
                        break;
                }
                // Leaves the single-pass loop.
                break;
            }

            return spec;
        }

        /// <summary>
        /// Builds an explicitly placed rectangle from XML coordinates and maps the page selection.
        /// The parsing of explicit page numbers is the same as in CreateFixedPosition.
        /// </summary>
        internal static SignaturePosition CreateCustomPosition(Position pos, SignOnPages signOnPages)
        {
            // Coordinates are converted to float without rounding.
            var position = new SignaturePosition()
            {
                Position = SignaturePosition.DefaultSignaturePosition.Custom,                
                Rect     = new RectangleF(
                    (float)pos.X,
                    (float)pos.Y,
                    (float)pos.Width,
                    (float)pos.Height
                ),
            };
            // Page types not listed leave Page at its default.
            switch (signOnPages.PageType)
            {
                case PageType.AllPages:
                    position.Page = SignaturePosition.PageType.All;
                    break;
                case PageType.First:
                    position.Page = SignaturePosition.PageType.First;
                    break;
                case PageType.Last:
                    position.Page = SignaturePosition.PageType.Last;
                    break;
                // Explicit page numbers use PageType.Any together with the Pages array.
                case PageType.Others:
                    position.Page = SignaturePosition.PageType.Any;
                    // A string such as "1,3,,5" splits into four parts; the empty part is skipped,
                    // giving pages {1, 3, 5}.
                    string[] pageNosString = signOnPages.PageNos.Split(',');
                    List<int> intPageNos = new List<int>();
                    foreach (string pageNo in pageNosString)
                    {
                        // Skipping empty parts tolerates doubled or trailing commas, such as "2,".
                        if (string.IsNullOrEmpty(pageNo))
                            continue;
                        // int.Parse accepts surrounding whitespace such as " 3" but throws
                        // FormatException on text like "3a", which aborts the conversion.
                        intPageNos.Add(int.Parse(pageNo));
                    }
                    position.Pages = intPageNos.ToArray();
                    break;
            }

            return position;
        }

        /// <summary>
        /// Maps the fixed anchor name and page selection; the rectangle is set by the caller.
        /// Anchor names not listed leave the default position.
        /// </summary>
        internal static SignaturePosition CreateFixedPosition(FixedSignatureName name, SignOnPages signOnPages)
        {
            var position = new SignaturePosition();
            switch (name)
            {
                case FixedSignatureName.TOP_LEFT:
                    position.Position = SignaturePosition.DefaultSignaturePosition.TopLeft;
                    break;
                case FixedSignatureName.TOP_RIGHT:
                    position.Position = SignaturePosition.DefaultSignaturePosition.TopRight;
                    break;
                case FixedSignatureName.CENTER:
                    position.Position = SignaturePosition.DefaultSignaturePosition.Center;
                    break;
                case FixedSignatureName.BOTTOM_RIGHT:
                    position.Position = SignaturePosition.DefaultSignaturePosition.BottomRight;
                    break;
                case FixedSignatureName.BOTTOM_LEFT:
                    position.Position = SignaturePosition.DefaultSignaturePosition.BottomLeft;
                    break;
            }

            // Page mapping and number parsing match CreateCustomPosition exactly.
            switch (signOnPages.PageType)
            {
                case PageType.AllPages:
                    position.Page = SignaturePosition.PageType.All;
                    break;
                case PageType.First:
                    position.Page = SignaturePosition.PageType.First;
                    break;
                case PageType.Last:
                    position.Page = SignaturePosition.PageType.Last;
                    break;
                case PageType.Others:
                    position.Page = SignaturePosition.PageType.Any;
                    string[] pageNosString = signOnPages.PageNos.Split(',');
                    List<int> intPageNos = new List<int>();
                    foreach (string pageNo in pageNosString)
                    {
                        if (string.IsNullOrEmpty(pageNo))
                            continue;
                        intPageNos.Add(int.Parse(pageNo));
                    }
                    position.Pages = intPageNos.ToArray();
                    break;
            }

            return position;
        }

        /// <summary>
        /// Finds the first appearance whose name equals the given name and converts its visible
        /// fields into drawable objects. It returns null when no name matches.
        /// </summary>
        private static SignatureAppearance GetSignatureAppearance(string name, List<PDFSnS.XML.SignatureAppearance> appearances)
        {
            SignatureAppearance appearanceInfo = null;
            // A name that appears twice uses only the first definition because of the break at the
            // end of the matching pass.
            foreach (var appearance in appearances)
            {
                if (name != appearance.Name)
                    continue;

                List<SignatureAppearanceObject> objects = new List<SignatureAppearanceObject>();

                SignatureAppearanceObject obj = null;
                // Field types other than IMAGE and TEXT are ignored because obj stays null.
                foreach (var field in appearance.Fields)
                {
                    switch (field.Type)
                    {
                        case FieldType.IMAGE:
                            obj = GetImageField(field);
                            break;

                        case FieldType.TEXT:
                            // A text field with a blank name or the name SIGN_DATE becomes a
                            // signing date object; other names go to GetTextField, which drops any
                            // it does not know.
                            if (field.Name == "" || field.Name == "SIGN_DATE")
                            {
                                obj = GetSigningDateField(field);
                                break;
                            }
                            obj = GetTextField(field);
                            break;
                    }

                    // Helpers return null for hidden fields, fields without a position and unknown
                    // names, so those are simply left out.
                    if (obj != null)
                    {
                        objects.Add(obj);
                        // Reset so a field whose type is not handled does not re-add the previous
                        // object.
                        obj = null;
                    }
                }

                // The list is reversed, so objects end up in the opposite order to the XML fields;
                // this affects which object comes first when they are used.
                objects.Reverse();
                appearanceInfo = new SignatureAppearance(
                    new RectangleF(0, 0, appearance.Size.Width, appearance.Size.Hieght),
                    objects
                );
                // The border colour is set only when a border element exists and is enabled, and
                // it is always opaque because only R, G and B are used.
                if (appearance.Border != null)
                    if (appearance.Border.Enabled == true)
                    appearanceInfo.BorderColor = Color.FromArgb(appearance.Border.Colour.R, appearance.Border.Colour.G, appearance.Border.Colour.B);

                // Stops after the first match.
                break;
            }

            return appearanceInfo;
        }

        /// <summary>
        /// Builds a date text object. The format is chosen by looking up the field's Value in
        /// DateFormatLookup and mapping the resulting index to an enum value.
        /// </summary>
        private static SigningDateTextObject GetSigningDateField(PDFSnS.XML.Field wdoField)
        {
            // Hidden fields and fields without a position produce nothing.
            if (wdoField.Position == null || !wdoField.Visible)
                return null;

            // Used when Value is null, the lookup table is missing, the key is absent or the index
            // falls outside 0 to 9.
            SigningDateTextObject.DateFormat dateFormat = 
                SigningDateTextObject.DateFormat.Short_US;

            var fmt = wdoField.Value;
            int formatIndex;
            // Each guard prevents an exception: a null key would throw inside TryGetValue, and a
            // null table would throw on access.
            if(fmt != null && DateFormatLookup.Entries != null && DateFormatLookup.Entries.TryGetValue(fmt, out formatIndex))
            {
                // Indexes map one to one in order; for example an entry that resolves to 5 selects
                // DATE_EU.
                switch(formatIndex)
                {
                    case 0:   dateFormat = SigningDateTextObject.DateFormat.DATE_TIME_ZONE_EU;            break;
                    case 1:   dateFormat = SigningDateTextObject.DateFormat.DATE_TIME_ZONE_US;            break;
                    case 2:   dateFormat = SigningDateTextObject.DateFormat.FULL_DAY_DATE_TIME_ZONE;      break;
                    case 3:   dateFormat = SigningDateTextObject.DateFormat.DATE_TIME_EU;                 break;
                    case 4:   dateFormat = SigningDateTextObject.DateFormat.DATE_TIME_US;                 break;
                    case 5:   dateFormat = SigningDateTextObject.DateFormat.DATE_EU;                      break;
                    case 6:   dateFormat = SigningDateTextObject.DateFormat.DATE_US;                      break;
                    case 7:   dateFormat = SigningDateTextObject.DateFormat.REGIONAL_SETTINGS_LONG;       break;
                    case 8:   dateFormat = SigningDateTextObject.DateFormat.REGIONAL_SETTINGS_SHORT;      break;
                    case 9:   dateFormat = SigningDateTextObject.DateFormat.DATE_TIME_YYYY_MM_DD;         break;
                }
            }
        
            // Coordinates are truncated by the int casts, so X 10.9 becomes 10.
            var bounds = new Rectangle (
                new Point(
                    (int)wdoField.Position.X, 
                    (int)wdoField.Position.Y
                ),
                new Size(
                    (int)wdoField.Position.Width,
                    (int)wdoField.Position.Height
                )
            );

            // The frame colour is always black, while the text colour comes from the field's font
            // colour. BorderPosition is read unconditionally, so it must be present.
            var signDateField = new SigningDateTextObject(bounds, dateFormat)
            {
                BoderColor = Color.Black,
                Border = wdoField.Border,
                Color = Color.FromArgb(
                    wdoField.Font.Colour.R, wdoField.Font.Colour.G, wdoField.Font.Colour.B
                ),
                Font = new Font(
                    wdoField.Font.Name, wdoField.Font.Size
                ),
                BorderRect = new Rectangle(
                    (int)wdoField.BorderPosition.X, (int)wdoField.BorderPosition.Y,
                    (int)wdoField.BorderPosition.Width, (int)wdoField.BorderPosition.Height
                ),
                ShowLabels = wdoField.LabelSpecified,
                Label = wdoField.LabelValue
            };

            return signDateField;
        }

        /// <summary>
        /// Builds an image object from inline Base64 data or from a file in the workspace html
        /// folder, using the field's position and border rectangle.
        /// </summary>
        private static ImageObject GetImageField(PDFSnS.XML.Field wdoField)
        {
            if (wdoField.Position == null || !wdoField.Visible)
                return null;

            var bounds = new Rectangle(
                new Point(
                    (int)wdoField.Position.X,
                    (int)wdoField.Position.Y
                ),
                new Size(
                    (int)wdoField.Position.Width,
                    (int)wdoField.Position.Height
                )
            );

            Image img = null;
            // Without an image name, the field's Value holds the image bytes as Base64.
            if (wdoField.ImageName == null)
            {
                // Non-Base64 text throws FormatException, which propagates out of the signing
                // conversion.
                var imgBytes = Convert.FromBase64String(wdoField.Value);
                using (var ms = new MemoryStream(imgBytes))
                {
                    // Image.FromStream needs its stream for the image's lifetime; copying into a
                    // new Bitmap lets the stream be disposed at the end of the using block.
                    img = new Bitmap(Image.FromStream(ms));
                }
            }
            else
            {
                // The file path is basePath + \html\ + name, for example C:\ws\html\logo.png, so
                // basePath must already be set.
                using (var fs = new FileStream(ConvertUtils.basePath + (@"\html\") + wdoField.ImageName, FileMode.Open, FileAccess.Read))
                {
                    img = new Bitmap(Image.FromStream(fs));
                }
            }

            var imageField = new ImageObject(bounds, img);
            imageField.Border = wdoField.Border;
            // The border colour of an image reuses the field's font colour.
            imageField.BoderColor = Color.FromArgb(
                    wdoField.Font.Colour.R, wdoField.Font.Colour.G, wdoField.Font.Colour.B
                );
            imageField.Bounds = new Rectangle(
                (int)wdoField.Position.X, (int)wdoField.Position.Y,
                    (int)wdoField.Position.Width, (int)wdoField.Position.Height
                );
            // Bounds repeats the rectangle passed to the constructor; BorderRect comes separately
            // from BorderPosition.
            imageField.BorderRect = new Rectangle(
                (int)wdoField.BorderPosition.X, (int)wdoField.BorderPosition.Y,
                (int)wdoField.BorderPosition.Width, (int)wdoField.BorderPosition.Height
            );
                
            return imageField;
        }

        /// <summary>
        /// Creates the text object that matches the field name and applies shared styling. Names
        /// that are not recognised return null so the caller skips them.
        /// </summary>
        private static TextObject GetTextField(PDFSnS.XML.Field wdoField)
        {
            if (wdoField.Position == null || !wdoField.Visible)
                return null;

            var bounds = new Rectangle(
                new Point(
                    (int)wdoField.Position.X,
                    (int)wdoField.Position.Y
                ),
                new Size(
                    (int)wdoField.Position.Width,
                    (int)wdoField.Position.Height
                )
            );

            TextObject textObj = null;
            // The match is case-sensitive. Contact info and reason accept two spellings each,
            // while SignedBy and Location accept one.
            switch (wdoField.Name)
            {
                // SignbyType is cast straight to SignByType, so its numeric value must match that
                // enum.
                case "SignedBy":       textObj = new SignedByTextObject(bounds, wdoField.Value,(SignByType)wdoField.SignbyType); break;
                case "ContactInfo": case "CONTACTINFO": textObj = new ContactInfoTextObject(bounds, wdoField.Value); break;
                case "Reason": case "SIGN_REASON": textObj = new SigningReasonTextObject(bounds, wdoField.Value); break;
                case "Location":       var objl = new SigningLocationTextObject(bounds, wdoField.Value); textObj = objl; break;
                // Returning here skips the styling below, which would otherwise dereference a null
                // object.
                default: return null;
            }
            // Like date fields, text fields always get a black frame and coloured text.
            textObj.BoderColor = Color.Black;
            textObj.Border = wdoField.Border;
            textObj.Color = Color.FromArgb(
                        wdoField.Font.Colour.R, wdoField.Font.Colour.G, wdoField.Font.Colour.B
                    );
            textObj.Font = new Font(
                    wdoField.Font.Name,
                    wdoField.Font.Size
                );

             textObj.Bounds = new Rectangle(
                (int)wdoField.Position.X, (int)wdoField.Position.Y,
                (int)wdoField.Position.Width, (int)wdoField.Position.Height
             );

            textObj.BorderRect = new Rectangle(
                (int)wdoField.BorderPosition.X, (int)wdoField.BorderPosition.Y,
                (int)wdoField.BorderPosition.Width, (int)wdoField.BorderPosition.Height
            );

            textObj.ShowLabels = wdoField.LabelSpecified;
            textObj.Label = wdoField.LabelValue;

            return textObj;
        }

        /// <summary>
        /// Gets the preferred signature, based on the provieded SigName.
        /// </summary>
        /// <param name="sigName">Name of the sig.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        private static PreferredSignature GetPreferredSignature(String sigName, PreferredSignature[] definition)
        {
            // Linear search; returns the first entry with a matching name or null when none match.
            PreferredSignature sigInfo = null;
            // The definition array must be non-null for the foreach.
            foreach (var prefSig in definition)
            {
                if (prefSig.Name != sigName)
                    continue;
                sigInfo = prefSig;
                break;
            }
            return sigInfo;
        }

        /// <summary>
        /// Gets the fixed signature information.
        /// </summary>
        /// <param name="sigName">Name of the sig.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        private static FixedSignature GetFixedSignature(String sigName, FixedSignature[] definition)
        {
            // Same search as GetPreferredSignature, but the name is an enum, so it is compared
            // through its ToString text.
            FixedSignature sigInfo = null;
            foreach (var prefSig in definition)
            {
                // The enum name must match exactly, for example TOP_RIGHT and not Top_Right.
                if (prefSig.Name.ToString() != sigName)
                    continue;
                sigInfo = prefSig;
                break;
            }
            return sigInfo;
        }

        /// <summary>
        /// Gets the signer information.
        /// </summary>
        /// <param name="apiSigner">The API signer.</param>
        /// <returns></returns>
        private static Signer ToSigner(PDFSnS.XML.Signer apiSigner)
        {
            // only the Windows keystore is supported.

            Signer signer = null;
            // A single-pass loop used as a null guard; the trailing break always exits.
            while (apiSigner != null)
            {
                // Only a Windows keystore yields a signer; PFX and SmartCard leave it null, so
                // signing gets no signer.
                switch (apiSigner.Keystore.Type)
                {
                    case KeystoreType.Windows:
                        switch (apiSigner.DefaultSignerAlias)
                        {
                            // The type pattern matches only a non-null alias, so a missing alias
                            // falls to default and the signer stays null.
                            case DefaultSignerAlias v:
                                var winSigner = new WindowsSigner(apiSigner.DefaultSignerAlias.Value);
                                signer = winSigner;
                                break;
                            default:
                                break;
                        }
                        break;
                    // These keystore types produce no signer.
                    case KeystoreType.PFX:
                        break;
                    case KeystoreType.SmartCard:
                        break;
                }
                break;
            }               
            return signer;
        }

        /// <summary>
        /// Gets the sealing information.
        /// </summary>
        /// <param name="apiSealing">The API sealing.</param>
        /// <returns></returns>
        private static SealingInfo ToSealingInfo(SealingSettings apiSealing)
        {
            // Maps the mechanism to a certificate-based or password-based sealer. Mechanisms not
            // listed leave Sealer unset on a non-null SealingInfo.
            SealingInfo sealing = null;
            try
            {
                if (apiSealing == null)
                   return null;

                sealing = new SealingInfo();
                // Only the branch's own element is read; the settings of the other mechanism are
                // ignored.
                switch (apiSealing.Mechanism)
                {
                    case SealingSettingsMechanism.CERTIFICATE_BASED:
                        sealing.Sealer = ToCertificateBasedSealer(apiSealing.CertificateBased);
                        break;

                    case SealingSettingsMechanism.PASSWORD_BASED:
                        sealing.Sealer = ToPasswordBasedSealer(apiSealing.PasswordBased);
                        break;
                }
            }
            catch (Exception e)
            {
                // Same wrapping as the other converters: the message is the policy file suffix and
                // the cause is the inner exception.
                throw new Exception((@"\html\PDFSnSAPI_policy.xml"), e);
            }
            return sealing;
        }

        /// <summary>
        /// Gets the API certificate based sealer settings.
        /// </summary>
        /// <param name="apiCert">The cert.</param>
        /// <returns>gets the certificatebasedsealer settings</returns>
        private static CertificateBasedSealer ToCertificateBasedSealer(CertificateBased apiCert)
        {
            // Returns null for a missing element. Otherwise it collects recipients from the named
            // lists and builds a sealer with the chosen cipher.
            CertificateBasedSealer cert = null;
            if (apiCert != null)
            {
                // The match is exact and case-sensitive: only "RC4" selects RC4_128, and any other
                // value, including "rc4" or null, selects AES_128.
                EncryptionAlgorithm encryptionAlgo = apiCert.Algorithm == "RC4" ? EncryptionAlgorithm.RC4_128 : EncryptionAlgorithm.AES_128;
                string recipientList = apiCert.RecipientLists;
                CertificateBased tmp = apiCert;
                // RecipientLists names the lists to use; RecipientList holds every list defined in
                // the XML.
                var apiRecipients = GetRecipients(recipientList, tmp.RecipientList);
                // Each recipient's Base64 certificate is decoded here, so one malformed entry
                // aborts sealing.
                var certRecipients = ToRecipients(apiRecipients);
                cert = new CertificateBasedSealer(encryptionAlgo, certRecipients);
            }
            return cert;
        }

        /// <summary>
        /// Gets the API recipients from the stated recipient lists.
        /// </summary>
        /// <param name="recipientLists">The comma-separated names of the recipient lists required.</param>
        /// <param name="allLists">All the recipient lists maintained in the XML.</param>
        /// <returns>gets the recipients from the stated recipient lists.</returns>
        private static List<PDFSnS.XML.Recipient> GetRecipients(string recipientLists, PDFSnS.XML.RecipientList allLists)
        {
            // For each comma-separated name, adds the recipients of every list with that exact
            // name.
            var recipients = new List<PDFSnS.XML.Recipient>();
            // Names are not trimmed, so "A, B" looks for a list called " B". A name given twice
            // adds its recipients twice.
            foreach (var recpList in recipientLists.Split(','))
            {
                foreach (PDFSnS.XML.List list in allLists.List)
                {
                    // Two lists sharing a name both contribute.
                    if (list.Name != recpList)
                        continue;

                    foreach (var recp in list.Recipient)
                        recipients.Add(recp);
                }
            }
            return recipients;
        }

        /// <summary>
        /// Converts API recipients to local type recipients.
        /// </summary>
        /// <param name="apiRecipients">The API recipients.</param>
        /// <returns></returns>
        private static Recipient[] ToRecipients(List<PDFSnS.XML.Recipient> apiRecipients)
        {
            // Converts each XML recipient into a certificate plus permissions, keeping the input
            // order.
            var recipients = new List<Recipient>();
            foreach (var apiRecp in apiRecipients)
            {
                // RecipientValue must be a Base64-encoded certificate; invalid Base64 or
                // certificate data throws.
                var cert = new X509Certificate2(Convert.FromBase64String(apiRecp.RecipientValue));
                // A recipient without a Permission element gets null permissions from
                // ToPermissions.
                var recp = new Recipient(cert, ToPermissions(apiRecp.Permission));
                recipients.Add(recp);
            }
            return recipients.ToArray();
        }

        /// <summary>
        /// Gets the passwordbased sealer information.
        /// </summary>
        /// <param name="apiPassword">The API password.</param>
        /// <returns></returns>
        private static PasswordBasedSealer ToPasswordBasedSealer(PasswordBased apiPassword)
        {
            // Single-pass loop acting as a null guard: it returns null for a missing element,
            // otherwise one filled sealer.
            PasswordBasedSealer password = null;
            // The trailing break always ends the loop after one pass.
            while (apiPassword != null)
            {
                password = new PasswordBasedSealer();
                password.EncryptionAlgorithm = apiPassword.Algorithm == "RC4" ? EncryptionAlgorithm.RC4_128: EncryptionAlgorithm.AES_128;
                // The open password is set only when its element exists and is enabled; otherwise
                // the document opens without one.
                if (apiPassword.OpenPassword != null && apiPassword.OpenPassword.Enabled == true)
                    password.OpenPassword = apiPassword.OpenPassword.Value;
                // The permissions password and flags are applied only when Permissions is enabled.
                if (apiPassword.Permissions.Enabled == true)
                {
                    password.PermissionsPassword = apiPassword.Permissions.PermissionPassword;
                    password.Permissions = ToPermissions(apiPassword.Permissions.Permission);
                }
                break;
            }
            return password;
        }

        /// <summary>
        /// Gets the API permissions.
        /// </summary>
        /// <param name="apiPermission">The API permission.</param>
        /// <returns></returns>
        private static Permissions ToPermissions(PDFSnS.XML.Permission apiPermission)
        {
            // Copies each allow flag one to one. Printing settings change only when an
            // AllowPrinting element exists, and a null input returns null.
            Permissions permission = null;
            while (apiPermission != null)
            {
                permission = new Permissions();
                permission.AllowCommenting = apiPermission.AllowCommenting;
                permission.AllowContentModification = apiPermission.AllowModify;
                permission.AllowCopyAndExtraction = apiPermission.AllowCopying;
                permission.AllowDocumentAssembly = apiPermission.AllowAssembly;
                permission.AllowFormFilling = apiPermission.AllowFormFilling;
                permission.EnableTextAccess = apiPermission.EnableText;
                // Without AllowPrinting, printing and resolution keep the defaults of a new
                // Permissions object. HighResolution maps true to High and anything else to Low.
                if (apiPermission.AllowPrinting != null)
                {
                    permission.AllowPrinting = apiPermission.AllowPrinting.Enabled;
                    permission.PrintingResolution = apiPermission.AllowPrinting.HighResolution == true ? Resolution.High : Resolution.Low;
                }
                break;
            }
            return permission;
        }

        /// <summary>
        /// Gets the connection information.
        /// </summary>
        /// <param name="apiConnection">The API connection.</param>
        /// <returns></returns>
        internal static ConnectionInfo CreateConnectionInfo(ConnectionSettings apiConnection)
        {
            // Single-pass loops act as null guards. The result is null only when apiConnection is
            // null; otherwise the timeout is always copied and proxy data is added when enabled.
            ConnectionInfo connection = null;
            String proxyType = null;
            String tmpproxyType = null;
            try
            {
                // The loop always ends after one pass because of the break at its end.
                while (apiConnection != null)
                {
                    connection = new ConnectionInfo();

                    // With UseProxy false, proxy fields keep their defaults and only the timeout
                    // is set.
                    if (apiConnection.UseProxy)
                    {
                        while (apiConnection.Proxy != null)
                        {
                            // Both branches of the conditional call the same ToString, so
                            // proxyType is the text name of the type value, or stays null when
                            // Type is null.
                            if (apiConnection.Proxy.Type != null)
                                proxyType = ((Object)apiConnection.Proxy.Type).ToString() != null ? ((Object)apiConnection.Proxy.Type).ToString() : ((Object)apiConnection.Proxy.Type).ToString();
                            tmpproxyType = proxyType;

                            if (proxyType != null)
                            {
                                // "IE" uses the system proxy settings and "Custom" uses the values
                                // below. Any other name sets no proxy fields.
                                if (tmpproxyType == "IE")
                                    connection.UseIEProxySettings = true;
                                else if (tmpproxyType == "Custom")
                                {
                                    connection.UseIEProxySettings = false;
                                    connection.Proxy = new ProxyInfo();
                                    if (apiConnection.Proxy.CustomSettings.Address != null)
                                    {
                                        connection.Proxy.Address = apiConnection.Proxy.CustomSettings.Address;
                                        // The port is cast to short, so in the default unchecked
                                        // context a value such as 40000 becomes -25536.
                                        connection.Proxy.Port = (short)apiConnection.Proxy.CustomSettings.Port;
                                    }
                                    // Authentication is read only when an address exists, so
                                    // credentials without an address are ignored.
                                    if (apiConnection.Proxy.CustomSettings.Address != null && apiConnection.Proxy.CustomSettings.Authentication != null)
                                    {
                                        if (apiConnection.Proxy.CustomSettings.Authentication.Enabled)
                                        {
                                            connection.Proxy.Authenticate = true;
                                            connection.Proxy.Username = apiConnection.Proxy.CustomSettings.Authentication.UserId;
                                            connection.Proxy.Password = apiConnection.Proxy.CustomSettings.Authentication.Password;
                                        }
                                        else
                                            connection.Proxy.Authenticate = false;
                                    }
                                }
                            }
                            break;
                        }
                    }
                    // The timeout is copied on every path that reaches here, whatever the proxy
                    // settings.
                    connection.Timeout = apiConnection.Timeout;
                    break;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a missing CustomSettings element, is wrapped with the
                // policy file suffix.
                throw new Exception((@"\html\PDFSnSAPI_policy.xml"), e);
            }
            return connection;
        }


        /// <summary>
        /// Finds the signer certificate in the personal store.
        /// </summary>
        /// <param name="apiAlias">The alias.</param>
        /// <returns></returns>
        internal static X509Certificate2 FindSignerCertificate(DefaultSignerAlias apiAlias)
        {
            // Thumbprint is the default search, so alias types not listed search by thumbprint.
            X509FindType findBy = X509FindType.FindByThumbprint;
            // CERTALIAS searches by subject name, which X509 find treats as a substring match, so
            // a short alias can match several certificates.
            switch (apiAlias.Type)
            {
                case DefaultSignerAliasType.CERTALIAS:
                    findBy = X509FindType.FindBySubjectName;
                    break;

                case DefaultSignerAliasType.THUMBPRINT:
                    findBy = X509FindType.FindByThumbprint;
                    break;
            }

            // This constructor opens the current user's personal store.
            X509Store signingStore = new X509Store(StoreName.My);

            signingStore.Open(OpenFlags.ReadOnly);
            // validOnly is false, so expired or untrusted certificates are still returned.
            X509Certificate2Collection certs = signingStore.Certificates.Find(findBy, apiAlias.Value, false);

            X509Certificate2 sigCert = null;
            // The first match wins; null is returned when nothing matches.
            if (certs.Count > 0)
            {
                sigCert = certs[0];
            }

            return sigCert;
        }

        /// <summary>
        /// Gets the watermark information.
        /// </summary>
        /// <param name="apiWatermark">The API watermark.</param>
        /// <returns></returns>
        internal static WatermarkInfo CreateWatermarkInfo(WatermarkSetting apiWatermark)
        {
            // Single-pass loop acting as a null guard; null input returns null.
            while (apiWatermark != null)
            {
                var watermark = new WatermarkInfo();
                // The XML opacity is multiplied by 25, so a setting of 2 becomes 50.
                watermark.Opacity = apiWatermark.Appearance.Opacity * 25f;
                watermark.FromPage = apiWatermark.PageRange.FromPage;
                watermark.ToPage = apiWatermark.PageRange.ToPage;
                // Locations not listed leave Under at its default.
                switch (apiWatermark.Appearance.Location)
                {
                    case WatermarkLocation.Above:
                        watermark.Under = false;
                        break;
                    case WatermarkLocation.Below:
                        watermark.Under = true;
                        break;
                }
                watermark.WatermarkBounds = new RectangleF(
                    (float)apiWatermark.WatermarkBounds.X,
                    (float)apiWatermark.WatermarkBounds.Y,
                    (float)apiWatermark.WatermarkBounds.Width,
                    (float)apiWatermark.WatermarkBounds.Height
                );
                watermark.ContainerBounds = new RectangleF(
                    (float)apiWatermark.WatermarkContainerBounds.X,
                    (float)apiWatermark.WatermarkContainerBounds.Y,
                    (float)apiWatermark.WatermarkContainerBounds.Width,
                    (float)apiWatermark.WatermarkContainerBounds.Height
                );
                // IsImage is the inverse of UseText.
                watermark.IsImage = apiWatermark.Content.UseText ? false : true;
                // Text watermarks take font, text and opaque colour; image watermarks take only a
                // path built from basePath, for example C:\ws\html\mark.png.
                if (apiWatermark.Content.UseText)
                {
                    watermark.Font            = new Font(apiWatermark.Content.Font.Name, apiWatermark.Content.Font.Size, apiWatermark.Content.Font.Style);
                    watermark.Text            = apiWatermark.Content.Text;
                    watermark.TextColor       = Color.FromArgb(apiWatermark.Content.Font.Colour.R, apiWatermark.Content.Font.Colour.G, apiWatermark.Content.Font.Colour.B);
                }
                else
                    watermark.ImagePath = ConvertUtils.basePath + (@"\html\") + apiWatermark.Content.ImageName;

                return watermark;
            }
            return null;
        }

        /// <summary>
        /// Resisezs the image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns></returns>
        private static System.Drawing.Image ResizeImage(System.Drawing.Image image, int width, int height)
        {
            // The whole source image is always drawn: the source rectangle starts at 0,0 and the
            // destination covers the full target size.
            var sw = image.Width;
            var sh = image.Height;

            var sX = 0;
            var sY = 0;
            var dX = 0;
            var dY = 0;

            // The target is 24-bit RGB, so any transparency in the source is lost.
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            // The source DPI is copied so the physical size metadata follows the image.
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            Graphics g = Graphics.FromImage(bitmap);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Stretches to exactly width by height without keeping the aspect ratio, so 200x100
            // drawn into 50x50 is squashed horizontally.
            g.DrawImage(image, new Rectangle(dX, dY, width, height), new Rectangle(sX, sY, sw, sh), GraphicsUnit.Pixel);

            // Disposes the Graphics object; the bitmap is returned to the caller, who owns it.
            g.Dispose();
            return bitmap;
        }
    }
}
