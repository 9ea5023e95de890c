// Stand-in for office.dll (Microsoft.Office.Core): the ribbon types and MsoTriState that 010's
// Connect and 007's PowerPoint conversion use. RibbonUI and RibbonControl play Office's side of the
// ribbon for a host that loads the add-in: RibbonUI records the controls the add-in invalidates.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void InvalidateControl(string ControlID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>The host's ribbon: the ids passed to InvalidateControl, in order.</summary>
    public class RibbonUI : IRibbonUI
    {
        public List<string> Invalidated = new List<string>();

        public void InvalidateControl(string ControlID)
        {
            Invalidated.Add(ControlID);
        }
    }

    /// <summary>A ribbon control as Office hands it to a callback.</summary>
    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }
}
