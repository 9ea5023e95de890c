namespace PDFSnS
{
    /// <summary>
    /// Groups a document's comments in the comments pane. Declared for its callers; issue 10
    /// completes it.
    /// </summary>
    public class CommentsGrouper
    {
        public enum GroupingStyle
        {
            ByPage
        }
    }
}
