namespace Quadavex.LiveArc.Shared.Utilities
{
    /// <summary>
    /// Headings that set sections apart in the log: level 1 framed by lines of '=', level 3
    /// marked with dashes on one line.
    /// </summary>
    public static class LogFormatter
    {
        public static string Header1(string text)
        {
            string line = new string('=', text.Length + 8);
            return line + System.Environment.NewLine + "=== " + text + " ===" + System.Environment.NewLine + line;
        }

        public static string Header3(string text)
        {
            return "--- " + text + " ---";
        }
    }
}
