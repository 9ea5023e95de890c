using System.Collections.Generic;
using System.Linq;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Groups a document's comments in the comments pane: by the day they were last changed, by
    /// author, by page or by type, the groups in that order.
    /// </summary>
    public class CommentsGrouper
    {
        public enum GroupingStyle
        {
            ByDate,
            ByAuthor,
            ByPage,
            ByType
        }

        /// <summary>
        /// The comments in groups named as the pane shows them.
        /// </summary>
        public static IEnumerable<IGrouping<string, PdfAnnotation>> Group(IEnumerable<PdfAnnotation> comments, GroupingStyle groupingStyle)
        {
            switch (groupingStyle)
            {
                case GroupingStyle.ByDate:
                    return comments.OrderBy(a => a.ModificationDate).GroupBy(a => a.ModificationDate.ToShortDateString());
                case GroupingStyle.ByAuthor:
                    return comments.GroupBy(a => Author(a)).OrderBy(g => g.Key);
                case GroupingStyle.ByType:
                    return comments.GroupBy(a => Type(a)).OrderBy(g => g.Key);
                default:
                    return comments.OrderBy(a => a.PageNo).GroupBy(a => PSSLanguageManager.Instance["MF_RB_BTN_PAGE"] + " " + a.PageNo);
            }
        }

        public static string Author(PdfAnnotation comment)
        {
            MarkupAnnotation markup = comment as MarkupAnnotation;
            return markup == null || markup.Author == null ? string.Empty : markup.Author;
        }

        /// <summary>
        /// The comment's subtype as the file names it ("Text", "Stamp", "FileAttachment"); for one
        /// added in this session, as it will be written: a stamp has its stamp name.
        /// </summary>
        public static string Type(PdfAnnotation comment)
        {
            if (comment.SubType != null)
                return comment.SubType;
            MarkupAnnotation markup = comment as MarkupAnnotation;
            return markup != null && markup.DefaultStampName != null ? "Stamp" : "Text";
        }
    }
}
