// Stand-in for the Outlook interop assembly (Microsoft.Office.Interop.Outlook, a COM interop that
// needs Outlook installed), with what 005's MainForm.btnEmail_Click and 007's PSSOperation._emailPDF
// call. No mail is sent: Display or Send writes the message into a new folder
// %APPDATA%/Outlook/Outbox/<yyyyMMdd-HHmmss-fff>/ (~/.config under Mono): message.txt, holding
// "To: ..", "Subject: ..", one "Attachment: <file name>" line per attachment, an empty line and
// the body, and a copy of each attached file under its own file name.
// These are plain classes, not COM objects: Marshal.ReleaseComObject on a MailItem throws
// ArgumentException, after Display has written the message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public class Application
    {
        /// <summary>A new MailItem (the only item type there is).</summary>
        public object CreateItem(OlItemType ItemType)
        {
            return new MailItem();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class MailItem
    {
        private readonly Attachments _attachments = new Attachments();

        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public Attachments Attachments { get { return _attachments; } }

        /// <summary>Writes the message into the outbox folder (Modal is ignored).</summary>
        public void Display(object Modal)
        {
            Write();
        }

        /// <summary>Writes the message into the outbox folder.</summary>
        public void Send()
        {
            Write();
        }

        private void Write()
        {
            string outbox = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Outlook"), "Outbox");
            string stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff");
            string dir = Path.Combine(outbox, stamp);
            for (int n = 1; Directory.Exists(dir); n++)
                dir = Path.Combine(outbox, stamp + "-" + n);
            Directory.CreateDirectory(dir);
            StringBuilder text = new StringBuilder();
            text.Append("To: ").Append(To).Append('\n');
            text.Append("Subject: ").Append(Subject).Append('\n');
            foreach (Attachment a in _attachments.Items)
            {
                string name = Path.GetFileName(a.PathName);
                File.Copy(a.PathName, Path.Combine(dir, name), true);
                text.Append("Attachment: ").Append(name).Append('\n');
            }
            text.Append('\n').Append(Body);
            File.WriteAllText(Path.Combine(dir, "message.txt"), text.ToString());
        }
    }

    public class Attachments
    {
        internal readonly List<Attachment> Items = new List<Attachment>();

        /// <summary>Attaches the file at path Source (Type, Position and DisplayName are ignored).</summary>
        public Attachment Add(object Source, object Type, object Position, object DisplayName)
        {
            Attachment a = new Attachment((string)Source);
            Items.Add(a);
            return a;
        }
    }

    public class Attachment
    {
        internal Attachment(string pathName)
        {
            PathName = pathName;
        }

        internal string PathName { get; private set; }
    }
}
