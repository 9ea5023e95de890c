/*
 * Loads the settings of one workflow, picked by id, from an XML file into a Workflow object. The
 * constructor checks that the file exists, stores the id, then reads the whole file and passes the
 * text to parseRawInfo. That method finds the first WorkFlow element whose id attribute matches
 * and copies its child nodes, read mostly by position, into the private fields. The public
 * properties read and write those fields directly, and ToString prints them one per line. Fields
 * that no matched element sets keep their defaults: Local for each MachineType and false for each
 * flag.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;


namespace PDFSnS
{
 
    public class Workflow
    {
        /// <summary>
        /// Parsing maps the exact, case-sensitive text "REMOTE" to Remote and any other text to
        /// Local; Local, being the first member, is also the default for an unset field.
        /// </summary>
        public enum MachineType
        {
            Local,
            Remote
        }

        /// <summary>
        /// This must hold the wanted id before parseRawInfo runs, because that method compares each
        /// element's id attribute against it.
        /// </summary>
        private string _workflowId;
        private Workflow.MachineType _inputSource;
        private Workflow.MachineType _outputDestination;
        private bool _download;
        private bool _SignatureInfo;
        private bool _Print;
        private bool _Sign;
        private bool _Save;
        private bool _Share;
        private bool _Verify;
        private bool _createBlankFields;
        private bool _contacts;
        private bool _createContacts;
        /// <summary>
        /// Set only from the last child of a BlankFields element, so it stays Local when that
        /// element is absent.
        /// </summary>
        private Workflow.MachineType _saveDestination;

        /// <summary>
        /// These three come only from the fourth child of the matched workflow element, in the
        /// order hash, sign, assembly.
        /// </summary>
        private Workflow.MachineType _computeHash;
        private Workflow.MachineType _computeSign;
        private Workflow.MachineType _computeAssembly;

        /// <summary>
        /// The properties pass values straight to and from the fields with no checks, so a caller
        /// can override any parsed setting afterwards without touching the XML.
        /// </summary>
        public Workflow.MachineType InputSource
        {
            get { return this._inputSource; }
            set { this._inputSource = value; }
        }
        public Workflow.MachineType OutputDestination
        {
            get { return this._outputDestination; }
            set { this._outputDestination = value; }
        }
        public bool Download
        {
            get { return this._download; }
            set { this._download = value; }
        }
        public bool SignatureInfo
        {
            get { return this._SignatureInfo; }
            set { this._SignatureInfo = value; }
        }
        public bool Print
        {
            get { return this._Print; }
            set { this._Print = value; }
        }
        public bool Sign
        {
            get { return this._Sign; }
            set { this._Sign = value; }
        }
        public bool Save
        {
            get { return this._Save; }
            set { this._Save = value; }
        }
        public bool Share
        {
            get { return this._Share; }
            set { this._Share = value; }
        }
        public bool Verify
        {
            get { return this._Verify; }
            set { this._Verify = value; }
        }
        public bool CreateBlankFields
        {
            get { return this._createBlankFields; }
            set { this._createBlankFields = value; }
        }
        public bool Contacts
        {
            get { return this._contacts; }
            set { this._contacts = value; }
        }
        public bool CreateContacts

        {
            get { return this._createContacts; }
            set { this._createContacts = value; }
        }
        public Workflow.MachineType SaveDestination
        {
            get { return this._saveDestination; }
            set { this._saveDestination = value; }
        }
        public Workflow.MachineType ComputeAssembly
        {
            get { return this._computeAssembly; }
            set { this._computeAssembly = value; }
        }
        public Workflow.MachineType ComputeSign
        {
            get { return this._computeSign; }
            set { this._computeSign = value; }
        }
        public Workflow.MachineType ComputeHash
        {
            get { return this._computeHash; }
            set { this._computeHash = value; }
        }
        public string WorkflowId
        {
            get { return this._workflowId; }
            set { this._workflowId = value; }
        }

        //Constructor
        public Workflow(string workflowsFile, string workflowId)
        {
            // A null, empty or missing path throws before anything is read or stored.
            if (string.IsNullOrEmpty(workflowsFile) || !File.Exists(workflowsFile))
            {
                throw new Exception("No workflows to parse.");
            }
            _workflowId = workflowId;

            // Construction still succeeds when parseRawInfo returns false, leaving the fields at
            // whatever values were set before parsing stopped.
            parseRawInfo(File.ReadAllText(workflowsFile));
        }
        

        /// <summary>
        /// Returns true when the XML loads and the walk finishes, even if no element matched; any
        /// exception, such as a missing attribute or child, is caught and gives false. Because it
        /// is public it can be called again with other XML to overwrite the current fields.
        /// </summary>
        public bool parseRawInfo( string rawDocumentInfo)
        {
            try
            {
                XmlDocument document = null;
                try
                {
                    document = new XmlDocument();
                    // With no resolver, external resources such as DTDs or entity files are not
                    // fetched while loading.
                    document.XmlResolver = null;
                    document.LoadXml(rawDocumentInfo);
                }
                catch (Exception)
                {
                    // This wrapper is caught by the outer catch below, so callers see false rather
                    // than an exception.
                    throw new Exception("Invalid raw workflow data.");
                }

                // Searches all descendants, not just the root's children, for the case-sensitive
                // name WorkFlow.
                XmlNodeList nodes = document.GetElementsByTagName("WorkFlow");

                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode node = nodes.Item(i);
                    XmlAttribute idAttribute = node.Attributes["id"];

                    // Elements without an id are skipped; with duplicate ids, only the first in
                    // document order is used, because of the break after parsing.
                    if (idAttribute != null && idAttribute.Value == _workflowId)
                    {
                        //there match found so parse that workflow
                        XmlNode wfNode = node.ChildNodes[0];
                        // Children are taken by position: 0 input, 1 output, 2 option checks, 3
                        // compute placement. An index past the end yields null, which these checks
                        // skip, but an extra node such as an XML comment shifts every position.
                        if (wfNode != null)
                        {
                            if (wfNode.InnerText == "REMOTE")
                                _inputSource = MachineType.Remote;
                            else
                                _inputSource = MachineType.Local;
                        }

                        wfNode = null;
                        wfNode = node.ChildNodes[1];
                        if (wfNode != null)
                        {
                            if (wfNode.InnerText == "REMOTE")
                                _outputDestination = MachineType.Remote;
                            else
                                _outputDestination = MachineType.Local;
                        }

                        wfNode = null;
                        wfNode = node.ChildNodes[2];
                        if (wfNode != null)
                        {
                            // The option elements sit under the third child's first child and are
                            // matched by name, so their order does not matter and unknown names
                            // are ignored; if that first child is absent, the loop throws and the
                            // method returns false.
                            XmlNode childCheckNode = wfNode.FirstChild;
                            for (int j = 0; j < childCheckNode.ChildNodes.Count; j++)
                            {
                                XmlNode currentNode = childCheckNode.ChildNodes[j];
                                // Only the exact text "TRUE" counts as true; "true" or "True"
                                // gives false.
                                bool flag = currentNode.InnerText == "TRUE";
                                switch (currentNode.Name)
                                {
                                    case "BlankFields":
                                        // Here the create attributes compare against lowercase
                                        // "true" while contacts compares inner text against
                                        // "TRUE". For example, create="true" on BlankFields,
                                        // create="false" on its first child whose text is "TRUE",
                                        // and "REMOTE" in its last child give createBlankFields
                                        // true, createContacts false, contacts true and
                                        // saveDestination Remote. A missing attribute or child
                                        // throws.
                                        this._createBlankFields = (currentNode.Attributes["create"].Value == "true");
                                        this._createContacts = (currentNode.FirstChild.Attributes["create"].Value == "true");
                                        this._contacts = (currentNode.FirstChild.InnerText == "TRUE");
                                        this._saveDestination = ((currentNode.LastChild.InnerText == "REMOTE") ? MachineType.Remote : MachineType.Local);
                                        break;
                                    case "Download":
                                        this._download = flag;
                                        break;
                                    case "SignatureInfo":
                                        this._SignatureInfo = flag;
                                        break;
                                    case "Print":
                                        this._Print = flag;
                                        break;
                                    case "Sign":
                                        this._Sign = flag;
                                        break;
                                    case "Save":
                                        this._Save = flag;
                                        break;
                                    case "Share":
                                        this._Share = flag;
                                        break;
                                    case "Verify":
                                        this._Verify = flag;
                                        break;                                    
                                }
                            }
                        }
                        wfNode = null;
                        wfNode = node.ChildNodes[3];
                        if (wfNode != null)
                        {
                            // Each of the first three children must itself have a child whose text
                            // decides the side; a missing one throws, leaving earlier fields
                            // already set.
                            this._computeHash = ((wfNode.ChildNodes[0].FirstChild.InnerText == "REMOTE") ? MachineType.Remote : MachineType.Local);
                            this._computeSign = ((wfNode.ChildNodes[1].FirstChild.InnerText == "REMOTE") ? MachineType.Remote : MachineType.Local);
                            this._computeAssembly = ((wfNode.ChildNodes[2].FirstChild.InnerText == "REMOTE") ? MachineType.Remote : MachineType.Local);
                        }

                        // Stops at the first match so later elements with the same id cannot
                        // overwrite it.
                        break;
                    }

                }
                // Reached also when no element matched, so true does not prove that anything was
                // loaded.
                return true;
            }
            catch (Exception) { }
            return false;
        }
        /// <summary>
        /// Prints sixteen lines, one per setting, excluding the workflow id; enums show as Local or
        /// Remote and bools as True or False.
        /// </summary>
        public override string ToString()
        {
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine("inputSource = " + _inputSource);
            strBuilder.AppendLine("outputDestination = " + _outputDestination);               
            strBuilder.AppendLine("download = " + _download);
            strBuilder.AppendLine("signatureInfo = " + _SignatureInfo);
            strBuilder.AppendLine("print = " + _Print);
            strBuilder.AppendLine("sign = " + _Sign);
            strBuilder.AppendLine("Save = " + _Save);
            strBuilder.AppendLine("share = " + _Share);
            strBuilder.AppendLine("verify = " + _Verify);
            strBuilder.AppendLine("create blank Field = " + _createBlankFields);
            strBuilder.AppendLine("contacts = " + _contacts);
            strBuilder.AppendLine("create contacts = " + _createContacts);
            strBuilder.AppendLine("saveDestination = " + _saveDestination);
            strBuilder.AppendLine("computeHash = " + _computeHash);
            strBuilder.AppendLine("computeSign = " + _computeSign);
            strBuilder.AppendLine("computeAssembly = " + _computeAssembly);
            return strBuilder.ToString();
        }

    }
}
