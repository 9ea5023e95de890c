using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using iTextSharp.text.exceptions;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;

namespace PDFSnSLib
{
    /// <summary>
    /// Represents a password based sealer which is used to perform PDF encryption using password and permissions combinations
    /// </summary>
    public class PasswordBasedSealer : Sealer
    {
        private string openPassword;
        private string permissionsPassword;
        private Permissions permission;
        /// <summary>
        /// A property which returns the permissions password
        /// </summary>
        public string PermissionsPassword
        {
            get { return permissionsPassword; }
            set { permissionsPassword = value; }
        }
        /// <summary>
        /// A property which returns the open password 
        /// </summary>
        public string OpenPassword
        {
            get { return openPassword; }
            set { openPassword = value; }
        }
        /// <summary>
        /// A property which returns the encryption algorithm enum
        /// </summary>
        public override EncryptionAlgorithm EncryptionAlgorithm
        {   
            get { return encAlgorithm; }
            set { encAlgorithm = value; }
        }
        /// <summary>
        /// A Property which retuens the permissions object
        /// </summary>
        public Permissions Permissions
        {
            get { return permission; }
            set { permission = value; }
        }
        /// <summary>
        /// Parameterless constructor which returns the instance over here. 
        /// </summary>
        public PasswordBasedSealer()
        {
        }
        /// <summary>
        /// Two arguements constructer which returns the instance with specified encryption algo and the open password
        /// </summary>
        /// <param name="algo"></param>
        /// <param name="Ownerpassword"></param>
        public PasswordBasedSealer(EncryptionAlgorithm algo, string Ownerpassword)
        {
            encAlgorithm = algo;
            openPassword = Ownerpassword;
        }
        /// <summary>
        /// Three argurements constructer whcih returns the instance with specified encryption algo permissions password and permissions object
        /// </summary>
        /// <param name="algo"></param>
        /// <param name="Ownerpassword"></param>
        /// <param name="permission"></param>
        public PasswordBasedSealer(EncryptionAlgorithm algo, string Ownerpassword, Permissions permission)
        {
            encAlgorithm = algo;
            permissionsPassword = Ownerpassword;
            this.permission = permission;
        }
        /// <summary>
        /// Four argurements constructer whcih returns the instance with specified encryption algo, open password, permissions password and permissions object
        /// </summary>
        /// <param name="algo"></param>
        /// <param name="Ownerpassword"></param>
        /// <param name="UpdatePassword"></param>
        /// <param name="permission"></param>
        public PasswordBasedSealer(EncryptionAlgorithm algo, string Ownerpassword, string UpdatePassword, Permissions permission)
        {
            encAlgorithm = algo;
            openPassword = Ownerpassword;
            permissionsPassword = UpdatePassword;
            this.permission = permission;
        }

        /// <summary>
        /// seal the Pdf file with specified encryption algo, open password and permissions 
        /// </summary>
        /// <param name="file">specify the pdf file path</param>
        /// <returns>returns a byte array of protected pdf</returns>
        public override byte[] Seal(string file)
        {
            PdfReader pr = new PdfReader(file);
            using (MemoryStream ms = new MemoryStream())
            {
                PdfStamper st = new PdfStamper(pr, ms);
                int encAlgo;
                int PermissionInt = 0;
                switch (encAlgorithm)
                {
                    case EncryptionAlgorithm.AES_128:
                        encAlgo = PdfWriter.ENCRYPTION_AES_128;
                        break;
                    default:
                        encAlgo = PdfWriter.STANDARD_ENCRYPTION_128;
                        break;
                }
                if (permission != null)
                {
                    if (permission.AllowPrinting)
                    {
                        switch (permission.PrintingResolution)
                        {
                            case Resolution.High:
                                PermissionInt |= PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_DEGRADED_PRINTING;
                                break;
                            default:
                                PermissionInt |= PdfWriter.ALLOW_DEGRADED_PRINTING;
                                break;
                        }
                    }
                    PermissionInt |= (permission.AllowContentModification ? PdfWriter.ALLOW_MODIFY_CONTENTS : 0);
                    PermissionInt |= (permission.AllowCopyAndExtraction ? PdfWriter.ALLOW_COPY : 0);
                    PermissionInt |= (permission.AllowCommenting ? PdfWriter.ALLOW_MODIFY_ANNOTATIONS : 0);
                    PermissionInt |= (permission.AllowFormFilling ? PdfWriter.ALLOW_FILL_IN : 0);
                    PermissionInt |= (permission.AllowDocumentAssembly ? PdfWriter.ALLOW_ASSEMBLY : 0);
                    PermissionInt |= (permission.EnableTextAccess ? PdfWriter.ALLOW_SCREENREADERS : 0);
                }
                else
                {
                    PermissionInt = PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_MODIFY_CONTENTS | PdfWriter.ALLOW_COPY | PdfWriter.ALLOW_MODIFY_ANNOTATIONS | PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_SCREENREADERS | PdfWriter.ALLOW_ASSEMBLY;
                }
                st.SetEncryption(encAlgo, openPassword, permissionsPassword, PermissionInt);
                st.Close();
                return ms.ToArray();
            }
        }
    }
}
