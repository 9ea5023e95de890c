/*
 * Each value is a distinct power of two, with 16 skipped, so values combine with bitwise OR.
 */
namespace PDFSnSLib
{
    public enum ActionFlags
    {
        None = 0,
        SUBMIT_EXCLUDE = 1,
        SUBMIT_INCLUDE_NO_VALUE_FIELDS = 2,
        Post = 4,
        Get_Method = 8,
        SUBMIT_XFDF = 32,
        SUBMIT_INCLUDE_INCREMENTAL_CHANGES = 64,
        SUBMIT_INCLUDE_ANNOTATIONS = 128,
        SUBMIT_PDF = 256
    }
}
