namespace LMView
{
    /// <summary>
    /// Holds the main window for the forms and classes that need it. The window is kept in
    /// refObject.lmView, so LMViewContainer, CurrentFomInstance and refObject all see the same one.
    /// </summary>
    public static class LMViewContainer
    {
        public static void Set(LMView lmView)
        {
            refObject.lmView = lmView;
        }

        public static LMView Get()
        {
            return refObject.lmView;
        }
    }
}
