/*
 * Defines the credentials hierarchy. The abstract base has only a protected constructor, so it
 * cannot be created directly, and the password-based subclass stores an owner password that can be
 * set through its constructor or property.
 */
namespace PDFSnSLib
{
    /// <summary>
    /// PDF凭据
    /// </summary>
    public abstract class PDFCredentials
    {
        protected PDFCredentials() { }
    }

    /// <summary>
    /// 密码
    /// </summary>
	public class PasswordCredentials : PDFCredentials
    {
        private string ownerPassword;

        public string OwnerPassword
        {
            get
            {
                return ownerPassword;
            }
            set
            {
                ownerPassword = value;
            }
        }

		public PasswordCredentials()
        { }

        /// <param name="ownerPassword"></param>
		public PasswordCredentials(string ownerPassword)
        {
            this.ownerPassword = ownerPassword;
        }

    }
}
