namespace QuameTix
{
    /// <summary>
    /// Stand-in for the usage analytics service: it keeps no record and sends nothing out of the
    /// program. The forms call it as they open screens, change tabs and finish actions; each call
    /// is only traced for a debugger.
    /// </summary>
    public static class JalvirixAnalytics
    {
        public static void TrackScreen(string screenName)
        {
            Trace("screen", screenName);
        }

        public static void TrackTabClicked(string tabName)
        {
            Trace("tab", tabName);
        }

        public static void TrackAction(string label, string action)
        {
            Trace(action, label);
        }

        private static void Trace(string category, string name)
        {
            System.Diagnostics.Debug.WriteLine("Analytics stand-in: " + category + " " + name);
        }
    }
}
