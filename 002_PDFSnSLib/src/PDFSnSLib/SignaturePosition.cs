/*
 * Describes where a signature appearance goes. It holds a preset placement with a rectangle, a
 * page selection with explicit page numbers, and an iTextSharp page rectangle. Each non-default
 * constructor fills only one of the first two pairs, leaving the other at its default values.
 */
using System.Drawing;
using iTextSharp.text;

namespace PDFSnSLib
{
    /// <summary>
    /// 签名位置设置
    /// </summary>
    public class SignaturePosition
    {
        #region 变量声明
        /// <summary>
        /// 是否是默认位置
        /// </summary>
        private DefaultSignaturePosition position;
        /// <summary>
        /// 页码
        /// </summary>
        private PageType page;
        /// <summary>
        /// 指定的位置
        /// </summary>
        private RectangleF rect;
        /// <summary>
        /// 页数
        /// </summary>
        private int[] pages;
        /// <summary>
        /// 页面区域
        /// </summary>
        private iTextSharp.text.Rectangle pageRect;
        #endregion

        #region 属性
        /// <summary>
        /// 是否是默认位置
        /// </summary>
        public DefaultSignaturePosition Position
        {

            get { return position; }
            set { position = value; }
        }
        /// <summary>
        /// 页码
        /// </summary>
        public PageType Page
        {
            get { return page; }
            set { page = value; }
        }
        /// <summary>
        /// 指定的位置
        /// </summary>
        public RectangleF Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        /// <summary>
        /// 页数
        /// </summary>
        public int[] Pages
        {
            get { return pages; }
            set { pages = value; }
        }
        /// <summary>
        /// 页面区域
        /// </summary>
        public iTextSharp.text.Rectangle PageRect
        {
            // PageRect is an iTextSharp Rectangle, unlike Rect, which is a System.Drawing
            // RectangleF. Nothing here converts between the two.
            get { return pageRect; }
            set { pageRect = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SignaturePosition()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SignaturePosition(DefaultSignaturePosition dp, RectangleF rect)
        {
            // The page selection stays at its defaults, with Page as PageType.All and Pages as
            // null.
            this.position = dp;
            this.rect = rect;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SignaturePosition(PageType pt, int[] pages)
        {
            // Position stays at TopLeft, the enum's zero value, and Rect stays RectangleF.Empty.
            this.page = pt;
            this.pages = pages;
        }
        #endregion

        #region 枚举类
        /// <summary>
        /// DefaultSignaturePosition rect
        /// </summary>
        public enum DefaultSignaturePosition
        {
            /// <summary>
            /// Members take the values 0 to 5 in declaration order, so TopLeft is what an unset
            /// Position holds.
            /// </summary>
            TopLeft,
            TopRight,
            Center,
            BottomLeft,
            BottomRight,
            Custom
        }
        /// <summary>
        /// PageType 枚举类
        /// </summary>
        public enum PageType : int
        {
            /// <summary>
            /// All is 0, so a new SignaturePosition selects All until Page is set.
            /// </summary>
            All,
            Any,
            First,
            Last,
        }
        #endregion
    }
}
