using System.Xml;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Abstarct class Message used to define methods for serialization of message to XmlDocument.
	/// </summary>
	public abstract class Message
	{
		/// <summary>
		/// Defines abstarct method for class derived from Message class for serialization to XmlDocument.
		/// </summary>
		/// <returns>Returns Message xml as XmlDocument.</returns>
		abstract public System.Xml.XmlDocument ToXml();

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public Message()
		{
		}

		/// <summary>
		/// Save message xml to file.
		/// </summary>
		/// <param name="filePath">Pass fully qualify path to save message as xml to file.</param>
		public void WriteTo(string filePath)
		{
			// ToXml builds a fresh document on every call, so for request types this runs envelope
			// generation and its mandatory-field checks before anything is written.
			System.Xml.XmlDocument xml = this.ToXml();

			// The file is written by XmlDocument.Save, which replaces any existing file at
			// filePath.
			xml.Save(filePath);
		}
	}
}
