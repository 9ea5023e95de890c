/*
 * Groups the signing, sealing, connection, credential, rotation, merging and conformance option
 * objects with a verification ID and a list of form-field actions. Every property stores and
 * returns its value as is. Each one is null until assigned, and FieldActions hands back the same
 * list object, so changes made through it change the policy.
 */
using System; using System.Collections.Generic; using System.Text;
using System.Collections.Specialized; using NLog;
using PDFSnSLib.Policy;
using PDFSnSLib.FormFields.Internal;
namespace PDFSnSLib {
public class PDFSnSPolicy {
private SigningInfo signing; private SealingInfo sealing; private ConnectionInfo connection;
private PDFCredentials credentials; private RotationInfo rotationInfo; private MergingInfo mergeInfo;
private PDFConformanceCheckInfo conformanceCheckInfo; private List<FormFieldAction> fieldActions;
/// <summary>
/// The logger field is static. Setting Logger on any policy replaces the logger that every instance
/// returns, and it stays null until some code assigns it.
/// </summary>
private static NLog.Logger logger; private string verificationId;
public PDFConformanceCheckInfo ConformanceCheckInfo { get { return conformanceCheckInfo; } set { conformanceCheckInfo = value; } }
public List<FormFieldAction> FieldActions { get { return fieldActions; } set { fieldActions = value; } }
public MergingInfo MergeInfo { get { return mergeInfo; } set { mergeInfo = value; } }
public RotationInfo RotationInfo { get { return rotationInfo; } set { rotationInfo = value; } }
public string VerificationID { get { return verificationId; } set { verificationId = value; } }
public ConnectionInfo Connection { get { return connection; } set { connection = value; } }
public SealingInfo Sealing { get { return sealing; } set { sealing = value; } }
public SigningInfo Signing { get { return signing; } set { signing = value; } }
public PDFCredentials Credentials { get { return credentials; } set { credentials = value; } }
public Logger Logger { get { return logger; } set { logger = value; } }
}
}
