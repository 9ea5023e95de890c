/*
 * Stores the settings for reaching the network through a proxy: the address and port, whether
 * local addresses bypass it, an Authenticate flag and a username and password. It is a passive
 * holder with no validation, and every member starts null, zero or false.
 */
using System;


namespace PDFSnSLib
{
    public class ProxyInfo
    {
        private string m_Address;
        private Int16 m_Port;
        private Boolean m_BypassForLocalAddresses;
        private Boolean m_Authenticate;
        private string m_Username;
        private string m_Password;


        public string Address
        {
            get
            {
                return m_Address;
            }

            set
            {
                m_Address = value;
            }
        }

        /// <summary>
        /// Stored as Int16, so the largest port value it can hold is 32767.
        /// </summary>
        public Int16 Port
        {
            get
            {
                return m_Port;
            }

            set
            {
                m_Port = value;
            }
        }

        public Boolean BypassForLocalAddresses
        {
            get
            {
                return m_BypassForLocalAddresses;
            }

            set
            {
                m_BypassForLocalAddresses = value;
            }
        }

        public Boolean Authenticate
        {
            get
            {
                return m_Authenticate;
            }

            set
            {
                m_Authenticate = value;
            }
        }

        public string Username
        {
            get
            {
                return m_Username;
            }

            set
            {
                m_Username = value;
            }
        }

        /// <summary>
        /// Nothing here ties Username or Password to the Authenticate flag; both may be null
        /// whatever that flag says.
        /// </summary>
        public string Password
        {
            get
            {
                return m_Password;
            }

            set
            {
                m_Password = value;
            }
        }

        public ProxyInfo()
        {

        }

    }
}
