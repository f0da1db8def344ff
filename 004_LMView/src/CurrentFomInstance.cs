namespace LMView
{
    /// <summary>
    /// The main window as the job-card forms reach it; the same holder as LMViewContainer.
    /// </summary>
    public static class CurrentFomInstance
    {
        public static void SetLmView(LMView lmView)
        {
            LMViewContainer.Set(lmView);
        }

        public static LMView GetLmView()
        {
            return LMViewContainer.Get();
        }
    }
}
