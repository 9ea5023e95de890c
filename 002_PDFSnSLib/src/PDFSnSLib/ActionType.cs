namespace PDFSnSLib
{
    public enum ActionType
    {
        /// <summary>
        /// No field action
        /// </summary>
        None = 0,

        /// <summary>
        /// Submit form
        /// </summary>
        SubmitForm = 1
    }
}
