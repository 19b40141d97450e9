using System.Diagnostics;

namespace AddinExpress.AddIns.Common.OL
{
	/// <summary>
	/// Helper class that could be used in Add-in Express.
	/// </summary>
    public static class obdelixHtmlHelp
    {
		/// <summary>
		/// Runs the specified helpFile.
		/// </summary>
		/// <param name="helpFile">Path to the compiled HTML help file (must end with ".chm")</param>
        public static void ShowHelp(string helpFile)
        {
            // Opens the file through its shell association, so no topic can be chosen here.
            Process.Start(helpFile);
        }
		/// <summary>
		/// Runs the specified helpFile with optional topic. 
		/// </summary>
		/// <param name="helpFile">Path to the compiled HTML help file (must end with ".chm")</param>
		/// <param name="helpTopic">Help topic which will be loaded in the window</param>
        public static void ShowHelp(string helpFile, string helpTopic)
        {
            ProcessStartInfo parms = new ProcessStartInfo();
            parms.Verb = "open";
            // "hh" is given without a path; with shell execute off, it is found by the normal
            // executable search.
            parms.FileName = "hh";
            // The "file::topic" form makes the viewer open straight at that topic, e.g.
            // "app.chm::/intro.htm"; a null or empty topic opens the file's start page.
            parms.Arguments = (string.IsNullOrEmpty(helpTopic)) ? helpFile : helpFile + "::" + helpTopic;
            parms.UseShellExecute = false;
            parms.WindowStyle = ProcessWindowStyle.Normal;
            Process.Start(parms);
            return;
        }
    }
}
