namespace PDFSnS.PreferedSigAppearance
{
    /// <summary>
    /// Base of the picture fields placed on a signature appearance (an image, a handwritten
    /// signature). Declared for its callers; issue 9 completes it.
    /// </summary>
    public abstract class GraphicObject : ApperanceObject
    {
    }
}
