using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class ContextMenuSettings
    {
        List<ContextMenuItem> kvpAllItems = new List<ContextMenuItem>();
        public ContextMenuSettings()
        {

        }

        public void Clear()
        {
            kvpAllItems.Clear();
        }

        public void AddMenuItem(ContextMenuItem item)
        {
            kvpAllItems.Add(item);
        }

        public bool GetMenuItem(int index, out ContextMenuItem outItem)
        {
            if (index < 0 || index >= kvpAllItems.Count)
            {
                outItem = new ContextMenuItem();
                return false;
            }

            outItem = kvpAllItems[index];
            return true;
        }

        public int Count
        {
            get
            {
                return kvpAllItems.Count;
            }
        }

        public List<ContextMenuItem> AllItems
        {
            get
            {
                return kvpAllItems;
            }

            set
            {
                kvpAllItems = value;
            }
        }

        #region Static methods to check controls

        public bool HasCreatePDFOperation(int operations)
        {
            return (((Int32)(operations &
                            (Int32)PDFSnSPluginNet.LibContextMenuOperations.eLCMCreatePDFOperation))
                            != 0);
        }

        public bool HasSignPDFOperation(int operations)
        {
            return (((Int32)(operations &
                            (Int32)PDFSnSPluginNet.LibContextMenuOperations.eLCMSignPDFOperation))
                            != 0);
        }

        public bool HasSealPDFOperation(int operations)
        {
            return (((Int32)(operations &
                            (Int32)PDFSnSPluginNet.LibContextMenuOperations.eLCMSealPDFOperation))
                            != 0);
        }

        public bool HasOpenPDFOperation(int operations)
        {
            return (((Int32)(operations &
                            (Int32)PDFSnSPluginNet.LibContextMenuOperations.eLCMOpenPDFOperation))
                            != 0);
        }

        public bool HasEmailPDFOperation(int operations)
        {
            return (((Int32)(operations &
                            (Int32)PDFSnSPluginNet.LibContextMenuOperations.eLCMEmailPDFOperation))
                            != 0);
        }

        #endregion

        #region Help
        public static void HowToUseMe()
        {
        }

        #endregion
    }

    [Serializable]
    public struct ContextMenuItem
    {
        public ContextMenuItem(string sName, int nOperationFlags, bool bShowItemInContextMenu)
        {
            _sName = sName;
            _nOperationFlags = nOperationFlags;
            _bShowItemInContextMenu = bShowItemInContextMenu;
        }

        string _sName;
        public string Name
        {
            get
            {
                return _sName;
            }
            set
            {
                _sName = value;
            }
        }

        int _nOperationFlags;
        public int OperationFlags
        {
            get
            {
                return _nOperationFlags;
            }
            set
            {
                _nOperationFlags = value;
            }
        }

        bool _bShowItemInContextMenu;
        public bool ShowItemInContextMenu
        {
            get
            {
                return _bShowItemInContextMenu;
            }
            set
            {
                _bShowItemInContextMenu = value;
            }
        }
    }
}
