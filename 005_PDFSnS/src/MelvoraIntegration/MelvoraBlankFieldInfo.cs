/*
 * Holds one blank signature field's name, signing order, created flag, page and bounds as plain
 * read-write state with no checks. The collaboration manager keys these by name and copies every
 * value into a gosign BlankField when sending field details.
 */
using ADSSGoSignSign = Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using System.Drawing;

namespace PDFSnS.MelvoraIntegration
{
    public class MelvoraBlankFieldInfo
    {
        private string _name;
        private int _order;
        private bool _isCreated;
        private Rectangle _blankSignatureBounds;
        private int _page;

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public int Order
        {
            get { return this._order; }
            set { this._order = value; }
        }


        public int Page
        {
            get { return this._page; }
            set { this._page = value; }
        }

        public bool IsCreated
        {
            get { return this._isCreated; }
            set { this._isCreated = value; }
        }

        public Rectangle BoundingRect
        {
            get { return this._blankSignatureBounds; }
            set { this._blankSignatureBounds = value; }
        }

        /// <summary>
        /// Fields parsed from the embedded XML arrive with order taken from the XML (0 if it does
        /// not parse), isCreated false, an empty Rectangle and page -1.
        /// </summary>
        public MelvoraBlankFieldInfo(string name, int order, bool isCreated, Rectangle sigBounds, int page)
        {
            _name = name;
            _order = order;
            _isCreated = isCreated;
            _blankSignatureBounds = sigBounds;
            _page = page;
        }
    }
}
