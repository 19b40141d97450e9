/*
 * Static helpers for the add-in: releasing COM objects and finding running OLE servers, culture
 * separators, assembly versions and directories, tooltip priming, finding open forms, reading a
 * shortcut switch from the current user's registry, null-tolerant string equality and launching
 * help files. The helpers keep no state, with two exceptions. Win32WindowAdapter holds a window
 * handle. AbortableBackgroundWorker holds the thread captured while its DoWork runs, so that Abort
 * can reach that thread.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using Microsoft.Win32;

namespace AddinExpress.AddIns.Common
{
	public static class  obdelixUtils
	{
		/// <summary>
		/// Shows a one-space tooltip over w and hides it at once, so the tooltip has been displayed
		/// once for that window without staying visible.
		/// </summary>
		public static void PrimeToolTip(ToolTip toolTip, IWin32Window w)
		{
			toolTip.Show(" ", w);
			toolTip.Hide(w);
		}
		
		public static bool Is64BitProcess
		{
			// A pointer is 8 bytes in a 64-bit process and 4 in a 32-bit one.
			get { return IntPtr.Size == 8; }
		}

		public static int ReleaseComObject(Object o)
		{
			// Returns 0 for a null object; otherwise returns the count that
			// Marshal.ReleaseComObject reports for the wrapper after this release.
			return null != o ? Marshal.ReleaseComObject(o) : 0;
		}
		/// <summary>
		/// Both separators are read from the current thread's culture on each access, so they
		/// follow culture changes; for example en-US gives "." and de-DE gives ",".
		/// </summary>
		public static string CultureNumberDecimalSeparator
		{
			get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
		}
		public static string CultureNumberGroupSeparator
		{
			get { return CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator; }
		}

        public static Version GetVersionOfMainAssembly()
        {
            var currentAssembly = Assembly.GetExecutingAssembly();
            // Walks the current call stack and takes the assembly of each frame's method type
            // once. It keeps only those assemblies that reference this one by full name, so the
            // executing assembly itself drops out unless it references itself.
            var assemblies = new StackTrace().GetFrames()
                .Select(x => x.GetMethod().ReflectedType.Assembly).Distinct()
                .Where(x => x.GetReferencedAssemblies().Any(y => y.FullName == currentAssembly.FullName));

            // Frames run from innermost to outermost, so the last match is the outermost caller.
            // With no match, Last throws InvalidOperationException.
            var main = assemblies.Last();
            return GetVersion(main);
        }

        public static Version GetVersion(Assembly ass)
        {
            // Builds a separate Version from the four-part string of the assembly's version, e.g.
            // 2.1.0.15.
            return new Version(ass.GetName().Version.ToString());
        }
        
        [Obsolete("В качестве замены в Consts добавить св-во public static Version ProductVersion{ get { return typeof(Consts).Assembly.GetName().Version; } }")]
        public static string GetAppVersion()
		{
			var assembly = Assembly.GetExecutingAssembly();
			var version = assembly.GetName().Version;
			
		    return String.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
		}
		[Obsolete("В качестве замены в Consts добавить св-во \npublic static string ProductDirectory\n{\n\tget\n\t{\n\t\treturn AddinsCommon.obdelixUtils.GetAssemblyDirectory(typeof(Consts).Assembly);\n\t}\n}")]
		public static string GetAppDirectory()
		{      
			// Same steps as GetAssemblyDirectory, applied to the executing assembly.
			var assembly = Assembly.GetExecutingAssembly();
			var codeBase = new UriBuilder(assembly.CodeBase);
			var asPath = Uri.UnescapeDataString(codeBase.Path);			
			return Path.GetDirectoryName(asPath);
		}

	    public static string GetAssemblyDirectory(Assembly assembly)
	    {
            // CodeBase is an escaped file URI. Its path is unescaped, turning sequences such as
            // %20 back into spaces, before the directory part is taken.
            var codeBase = new UriBuilder(assembly.CodeBase);
            var asPath = Uri.UnescapeDataString(codeBase.Path);
            return Path.GetDirectoryName(asPath);
	    }

		/// <summary>
		/// Returns the running instance registered for progID, or null when none is active; any
		/// other COM failure is rethrown.
		/// </summary>
		public static object GetActiveOleObject(string progID)
		{
		    object result;
		    try
		    {
		        result = Marshal.GetActiveObject(progID);
		    }
		    catch (COMException e)
		    {
                if (-2147221021 == e.ErrorCode)//error MK_E_UNAVAILABLE (0x800401E3) OLE Object is not active.
		        {
		            result = null;
		        }
		        else
		        {
		            throw;
		        }
		    }
		    return result;
		}
	}
    public static class obdelixAddinUtils
    {

        /// <summary>
        /// Sets the module's HandleShortcuts from the EnableShortCuts value under
        /// HKCU\&lt;RegistryKey&gt;\Controls. A missing key or value leaves it true, while a stored
        /// DWORD 0 or the string "False" gives false.
        /// </summary>
        public static void SwitchShortCutsStatus(AddinExpress.MSO.OBDELIXAddinModule AAddinModule)
        {
            bool bEnabled = true;
            var regPath = AAddinModule.RegistryKey + @"\Controls";
            RegistryKey rKey = Registry.CurrentUser;
            RegistryKey subKeyPath;
            using (subKeyPath = rKey.OpenSubKey(regPath, false))
            {
                if (null != subKeyPath)
                {
                    // Convert.ToBoolean treats any non-zero number as true and accepts
                    // "True"/"False" strings; other text throws FormatException.
                    bEnabled = Convert.ToBoolean(subKeyPath.GetValue("EnableShortCuts", bEnabled));
                }
            }
            AAddinModule.HandleShortcuts = bEnabled;
            
        }

        /// <summary>
        /// Returns the first open form, in Application.OpenForms order, for which match is true, or
        /// null when none matches.
        /// </summary>
        public static Form FindOpenAddinForm(Predicate<Form> match)
        {
            
            Form result = null;
            foreach (var item in Application.OpenForms)
            {
                result = item as Form;
                if (match(result))
                {
                    return result;
                }

            }
            return null;
        }
    }

	static public class  StrUtils
	{
		/// <summary>
		/// Null and empty count as equal, so Equals(null, "") is true; in every other case ordinal
		/// string.Equals decides.
		/// </summary>
		static public bool Equals(string a, string b)
		{
			return string.Equals(a, b) || string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b);
		}
		
		/// <summary>
		/// Same rule with the given comparison: ("abc", "ABC", OrdinalIgnoreCase) is true, and
		/// (null, "") is true for any comparison.
		/// </summary>
		static public bool Equals(string a, string b, StringComparison comparisonType)
		{
			return string.Equals(a, b, comparisonType) || string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b);
		}
	}
	
    /// <summary>
    /// Wraps a raw window handle as IWin32Window, so it can be passed where WinForms needs an owner
    /// window, such as PrimeToolTip.
    /// </summary>
    public class Win32WindowAdapter : IWin32Window
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Win32WindowAdapter"/> class.
		/// </summary>
		/// <param name="windowHandle">The window handle.</param>
		public Win32WindowAdapter(IntPtr windowHandle)
		{
			this.Handle = windowHandle;
		}
		/// <summary>
		/// Gets the <see cref="T:System.IntPtr"/> handle.
		/// </summary>
		/// <returns>The handle represented by this instance.</returns>
		public IntPtr Handle { get; private set; }
	}
    public static class obdelixHtmlHelp
    {
        /// <summary>
        /// Adds query parameters to a help link ("?" or "&amp;" as the link needs); empty parameters
        /// leave the link as it is.
        /// </summary>
        public static string TryAddParams(string helpLink, string parameters)
        {
            if (String.IsNullOrEmpty(helpLink) || String.IsNullOrEmpty(parameters))
            {
                return helpLink;
            }
            // Leading ? and & are dropped from the parameters so only one separator is used; for
            // example ("help.htm?id=3", "?lang=en") gives "help.htm?id=3&lang=en".
            return helpLink + (helpLink.Contains("?") ? "&" : "?") + parameters.TrimStart('?', '&');
        }

        public static void ShowHelp(string helpFile)
        {
            // Opens the file through the shell, so its registered viewer is used.
            System.Diagnostics.Process.Start(helpFile);
        }

        public static void ShowHelp(string helpFile, string helpTopic)
        {

            // setup the info to launch the help file by topic
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.Verb = "open";
            startInfo.FileName = "hh"; // required for targeting specific aspects of compiled .chm file
            // hh takes "file::topic" to open a topic inside the .chm, e.g.
            // "guide.chm::/intro.htm"; with no topic the file opens at its start.
            startInfo.Arguments = string.IsNullOrEmpty(helpTopic)
                                      ? helpFile
                                      : helpFile + "::" + helpTopic;
            startInfo.UseShellExecute = false;
            startInfo.WindowStyle = ProcessWindowStyle.Normal;

            Process helpProcess = null;
            try
            {
                // try and pop to the topic of interest in the help file
                helpProcess = Process.Start(startInfo);
            }
            finally
            {
                if (helpProcess != null)
                {
                    // Disposing releases only this Process object; the started help viewer keeps
                    // running.
                    helpProcess.Dispose();
                }
                helpProcess = null;
            }
        }

    }

	public class AbortableBackgroundWorker : BackgroundWorker
    {

        /// <summary>
        /// Thread running DoWork; null before the work starts and again after it ends.
        /// </summary>
        Thread _workerThread;
        
        /// <summary>
        /// Captures the current thread first, so Abort can reach it while the DoWork handlers run.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            _workerThread = Thread.CurrentThread;
            try
            {
                // An abort raised inside the handlers ends up in the catch below and is reported
                // as cancellation, so RunWorkerCompleted sees Cancelled rather than an error.
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true; //We must set Cancel property to true!
                Thread.ResetAbort(); //Prevents ThreadAbortException propagation
            }
            finally
            {
                // The thread goes back to the pool: Abort must no longer reach it.
                _workerThread = null;
            }
        }

        public void Abort()
        {
            // Does nothing before DoWork has started; clearing the field makes a second call a
            // no-op. The field is read once, as the worker clears it when the work ends.
            Thread workerThread = _workerThread;
            if (workerThread != null)
            {
                workerThread.Abort();
                _workerThread = null;
            }
        }
    }
}
