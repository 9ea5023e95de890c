using System;
using System.Collections.Generic;

namespace PDFSnSLib
{
	/// <summary>
	/// Simple class for parsing X.500 distigued names
	/// </summary>
	public class X500DistinguisedNameParser
	{		
		string m_name;
		/// <summary>
		/// Keys are trimmed and case-sensitive, so "cn" and "CN" are different entries.
		/// </summary>
		Dictionary<string, string> m_nameChain = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets the certain part of the DN
        /// </summary>
        public string this[string key]
        {
            // Reading a key the name lacks throws KeyNotFoundException; the setter adds or
            // replaces.
            get { return m_nameChain[key]; }
            set { m_nameChain[key] = value; }
        }

        /// <summary>
        /// Creates an X500DistinguisedNameParser
        /// </summary>
        public X500DistinguisedNameParser(string nameChain) : this(nameChain, "\v")
        {
        }


		/// <summary>
		/// Creates an X500DistinguisedNameParser
		/// </summary>
        public X500DistinguisedNameParser(string nameChain, string delimiters)
		{
			m_name = nameChain;			
			Parse(delimiters);
		}

        /// <summary>
        /// Parses X.500 string
        /// </summary>
		private void Parse(string delimiters)
		{
			if(string.IsNullOrEmpty(m_name))
				return;

			// The default delimiter is a vertical tab. Empty segments are dropped, and a null or
			// empty name leaves the map empty.
			string[] chains = m_name.Split(new string[]{delimiters}, StringSplitOptions.RemoveEmptyEntries);
			
			foreach(string chain in chains)
			{
				// Splits on every '=' but uses only the first two parts, so "CN=a=b" gives CN
				// mapped to "a".
				string[] nameValuePair = chain.Split(new string[]{"="}, StringSplitOptions.None);

				if(nameValuePair.Length < 2)
					continue;

				// The first occurrence wins, and a repeated attribute such as a second OU is
				// ignored.
				if(m_nameChain.ContainsKey(nameValuePair[0].Trim()))
					continue;

				m_nameChain.Add(nameValuePair[0].Trim(), nameValuePair[1].Trim());				
			}			
		}
	}
}
