/*
 * Checks a remote XML feed for a newer version of an add-in assembly and drives the follow-up
 * steps. CheckForUpdatesAtStartup calls CheckForUpdates, which fetches the version feed plus an
 * optional additional-info XML, builds an UpdateInfo and compares its Version with the assembly's.
 * When the feed version is newer and has a message, a dialog is shown, and on OK
 * ObdelixUpdateStart launches the network object's update on a background worker. Update
 * separately downloads the MSI asynchronously into an Updates folder, with UpdateInProgress
 * blocking overlapping downloads, and RunMSI hands the finished file to msiexec.
 */
using System;			
using System.IO;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using AddinExpress.AddIns.Templates.Localization;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// Carries one version's data from feed parsing through the dialog and the download;
    /// CheckForUpdates fills CurrentVersion, and Update fills MsiPath and ProgressDialog.
    /// </summary>
    public class UpdateInfo
    {
        public string CurrentVersion { get; set; }
        public string Version { get; set; }
        public string LoaderFileName { get; set; }
		public string MsiUrl { get; set; }
        public string MsiPath { get; set; }
        public string UserMessage { get; set; }
        public string UpdateLinkPage { get; set; }
        public string UpdateLinkFile { get; set; }

        public bool UpdateWhenOkClicked { get; set; }
        public bool UseLinkPageAsDefault { get; set; }

        public IProgressFormUpdate ProgressDialog { get; set; }

        public UpdateInfo() { }

        /// <summary>
        /// Used when a version element has no messages child; the empty UserMessage means
        /// CheckForUpdatesAtStartup shows no dialog for it.
        /// </summary>
        public UpdateInfo(string version, string msiUrl)
        {
            Version = version;
            MsiUrl = msiUrl;

            UserMessage = String.Empty;
            UpdateWhenOkClicked = false;
            UseLinkPageAsDefault = true;
        }

        public UpdateInfo(string version, string msiUrl, string userMessage, string updateLinkPage, string updateLinkFile, bool updateWhenOkClicked)
        {
            Version = version;
            MsiUrl = msiUrl;

            UserMessage = userMessage;
            UpdateLinkPage = updateLinkPage;
            UpdateLinkFile = updateLinkFile;
            UpdateWhenOkClicked = updateWhenOkClicked;
            UseLinkPageAsDefault = true;
        }
    }

	public static class Updater
    {
        [ComVisible(false)]
        public enum ProxySettingsType
        {
            NoProxy,
            AutoDetectProxy,
            ManualProxy,
            SystemProxy  // a.k.a. Internet Explorer settings
        }

		private static string updatesUrl = "https://s3resources.ixnenex.com/abl_setups/autoupdate/excel-ultimate-suite/";
		private static string infoFileName = "version_info.xml";
		private static string msiFileName = "sydatiaAddinSetup.msi";

		/// <summary>
		/// Set only while a download runs and cleared again in the completion handler.
		/// </summary>
		private static WebClient webClient = null;
        private static UpdateInfo _updateInfo = null;
		/// <summary>
		/// Set just before the download starts and reset on completion or on any exception in
		/// Update, so a second Update call made in between returns without doing anything.
		/// </summary>
		public static bool UpdateInProgress = false;

        public static UpdateInfo UpdateInfo
        {
            get { return _updateInfo; }
        }

        public static ProxySettingsType ProxyType
        {
            get { return _proxyType; }
        }
        private static ProxySettingsType _proxyType = ProxySettingsType.AutoDetectProxy;
        public static string AutoDetectUserName
        {
            get { return _autoDetectUserName; }
        }
        private static string _autoDetectUserName = String.Empty;

		/// <summary>
		/// Uses CodeBase, a file URI of the assembly, turned into a local path; for example
		/// C:\AddIn\x.dll gives C:\AddIn\Updates.
		/// </summary>
		private static string updatesDir
		{
			get
			{
				var localPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
				string dll_path = System.IO.Path.GetDirectoryName(localPath);
				return System.IO.Path.Combine(dll_path, "Updates");
			}
		}
		
        public static string infoFileUrl
		{
            get
            {
                return String.Format("{0}{1}", updatesUrl, infoFileName);
            }
		}

        private static string GetMsiUrl(string version)
        {
            return String.Format("{0}1033/{1}/{2}", updatesUrl, version, msiFileName);
        }

        /// <summary>
        /// The base from the feed is joined with no separator, so it must end in a slash; base
        /// .../x/ with version 2.1 gives .../x/1033/2.1/ followed by msiFileName.
        /// </summary>
        public static string GetMsiUrl(UpdateInfo info)
        {
            return String.Format("{0}1033/{1}/{2}", info.MsiUrl, info.Version, msiFileName);
        }

		/// <summary>
		/// Mirrors the URL layout locally as Updates\1033\&lt;Version&gt;\&lt;msiFileName&gt;;
		/// tryClearUpdatesFolder relies on each version having its own folder.
		/// </summary>
		public static string GetMsiPath(UpdateInfo info)
		{
			return System.IO.Path.Combine(System.IO.Path.Combine(updatesDir, "1033"), System.IO.Path.Combine(info.Version, msiFileName));
		}
		
        /// <summary>
        /// Frame 2 skips this method and its direct caller, so the version comes from the assembly
        /// that declares the caller's caller. A major above 2000 is shifted down and the revision
        /// dropped: 2019.3.5.7 becomes 19.3.5.
        /// </summary>
        public static Version getCurrentVersion()
        {
            Assembly assembly = new StackFrame(2, false).GetMethod().DeclaringType.Assembly;
            var version = new Version(assembly.GetName().Version.ToString());
            if (version.Major > 2000)
                version = new Version(String.Format("{0}.{1}.{2}", version.Major - 2000, version.Minor, version.Build));
            return version;
        }

		/// <summary>
		/// Applies the same rule to a given assembly; a major of 2000 or less is returned unchanged
		/// with all four parts kept.
		/// </summary>
		public static Version getVersion(Assembly ass)
		{
            var version = new Version(ass.GetName().Version.ToString());
            if (version.Major > 2000)
                version = new Version(String.Format("{0}.{1}.{2}", version.Major - 2000, version.Minor, version.Build));
            return version;
        }

		/// <summary>
		/// Both strings go through System.Version, so malformed text throws, and CheckForUpdates'
		/// catch turns that into false. Parts compare numerically: 2.10 is greater than 2.9, and
		/// 2.1 counts as less than 2.1.0 because an absent part ranks lower.
		/// </summary>
		private static bool isGreaterVersion(string sNewVersion, string sOldVersion)
        {
            var newVersion = new Version(sNewVersion);
            var oldVersion = new Version(sOldVersion);
            if (newVersion.CompareTo(oldVersion) > 0)
                return true;
            return false;
        }

		/// <summary>
		/// Each version element that has both a name and an installationUrl attribute overwrites
		/// info, so the last such element wins. The result is null when none qualifies or when
		/// loading throws; the exception is only traced.
		/// </summary>
		private static UpdateInfo getLastVersionInfo(string xml)
        {
            UpdateInfo info = null;
            StringReader sr = null;
            try
            {
                sr = new System.IO.StringReader(xml);
                XDocument versionIndoXmlDoc = XDocument.Load(sr);
                if (versionIndoXmlDoc == null)
                    return null;
                var updateVersions = versionIndoXmlDoc.Descendants("version");
                foreach (XElement xElement in updateVersions)
                {
                    var nameAttribute = xElement.Attribute("name");
                    if (nameAttribute != null)
                    {
                        string sVer = nameAttribute.Value;
                        var installationUrlAttribute = xElement.Attribute("installationUrl");
                        if (installationUrlAttribute != null)
                        {
                            string sUrl = installationUrlAttribute.Value;
							try
							{
								// First() throws when there is no messages element; the outer
								// catch then still records the version, without messages.
								var messObj = xElement.Descendants("messages");
								var messages = messObj.First();
								string sUserMessage = string.Empty;
								// Each optional child gets its own try: a missing element makes
								// .Value throw, and only that field falls back to empty or false.
								try
								{
									sUserMessage = messages.Element("usermessage").Value;
								}
								catch { sUserMessage = string.Empty; }
                                string sUpdateLinkPage = string.Empty;
                                try
                                {
                                    sUpdateLinkPage = messages.Element("updatelinkpage").Value;
                                }
                                catch { sUpdateLinkPage = string.Empty; }
                                string sUpdateLinkFile = string.Empty;
                                try
                                {
                                    sUpdateLinkFile = messages.Element("updatelinkfile").Value;
                                }
                                catch { sUpdateLinkFile = string.Empty; }
                                bool sUpdateWhenOkClicked = false;
                                try
                                {
                                    // Convert.ToBoolean accepts only true or false text, in any
                                    // case; other text throws and leaves the flag false.
                                    sUpdateWhenOkClicked = Convert.ToBoolean(messages.Element("updateWhenOkClicked").Value);
                                }
                                catch { sUpdateWhenOkClicked = false; }

								info = new UpdateInfo(sVer, sUrl, sUserMessage, sUpdateLinkPage, sUpdateLinkFile, sUpdateWhenOkClicked);
							}
							catch (Exception)
							{
								info = new UpdateInfo(sVer, sUrl);
							}
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                sr = null;
            }
            return info;
        }

		/// <summary>
		/// UserState is the UpdateInfo passed to DownloadFileAsync. Bytes are shown in megabytes:
		/// 5242880 of 10485760 reads 5.00 of 10.00 MB.
		/// </summary>
		private static void onDownloadProgressChanged(Object sender, DownloadProgressChangedEventArgs e)
		{
			var oInfo = (UpdateInfo)e.UserState;
			if (oInfo.ProgressDialog == null)
				return;

			oInfo.ProgressDialog.HintText = String.Format("{0:F2} of {1:F2} MB", Convert.ToDouble(e.BytesReceived) / 1024 / 1024, Convert.ToDouble(e.TotalBytesToReceive) / 1024 / 1024);
			oInfo.ProgressDialog.SetProgressValue(e.ProgressPercentage, 100);
		}

		/// <summary>
		/// Clears the in-progress flag and closes the progress dialog first, so both are reset even
		/// on cancel or error. A cancelled or failed download deletes the partial file and stops; a
		/// success falls through to doDownloadComplete.
		/// </summary>
		private static void onDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			UpdateInfo info = null;

            try
            {
                UpdateInProgress = false;

                info = (UpdateInfo)e.UserState;
                if (info.ProgressDialog != null)
                    info.ProgressDialog.CloseDialog();
				info.ProgressDialog = null;
				// Lets the closing dialog handle pending window messages before the handler
				// continues.
				Application.DoEvents();

				webClient = null;

                if (e.Cancelled)
                {
					if (File.Exists(info.MsiPath))
						File.Delete(info.MsiPath);

                    return;
                }

                if (e.Error != null)
                {
					if (File.Exists(info.MsiPath))
						File.Delete(info.MsiPath);

					return;
                }
            }
            catch 
			{ 
				// If the cleanup above threw, only a download that was neither cancelled nor
				// failed goes on to doDownloadComplete.
				if (e.Cancelled || e.Error != null)
					return;
			}

			doDownloadComplete(info);
        }

        /// <summary>
        /// Publishes the finished download through the static UpdateInfo property; its MsiPath then
        /// points at the file that RunMSI installs.
        /// </summary>
        private static void doDownloadComplete(UpdateInfo info)
        {
            try
            {
                _updateInfo = info;
            }
            catch 
			{ 
			}
        }

		/// <summary>
		/// Deletes every version subfolder under Updates\1033 except the one that holds
		/// info.MsiPath, so only the current download remains. Update creates that folder first.
		/// Any IO error silently stops the pruning.
		/// </summary>
		private static void tryClearUpdatesFolder(UpdateInfo info)
		{
			try
			{
				var msiDownloadsDir = System.IO.Path.Combine(updatesDir, "1033");
				var subDirs = Directory.GetDirectories(msiDownloadsDir);
				foreach (string subDir in subDirs)
				{
					if (string.Compare(subDir, System.IO.Path.GetDirectoryName(info.MsiPath)) != 0)
						Directory.Delete(subDir, true);
				}
			}
            catch
			{
			}
		}

		/// <summary>
		/// A ContentLength of 0 returns empty at once, while -1 (unknown length) is still read. The
		/// response's charset is used when given, otherwise UTF-8. A read error returns whatever
		/// was gathered, normally empty.
		/// </summary>
		private static string getResponseRawString(HttpWebResponse response)
		{
            var sRes = string.Empty;
            try
			{
                if (response.ContentLength == 0)
                    return string.Empty;
                Stream responseStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream, string.IsNullOrEmpty(response.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(response.CharacterSet));
                sRes = reader.ReadToEnd();
                reader.Close();
                responseStream.Flush();
                responseStream.Close();
            }
            catch
			{
			}
            return sRes;
        }

        /// <summary>
        /// Asks the system default proxy which proxy it would use for url. A result equal to url
        /// itself, or one with the https scheme, gives null. Otherwise a WebProxy carrying the
        /// current user's default credentials is returned.
        /// </summary>
        public static IWebProxy GetProxy(string url)
        {
            if (WebRequest.DefaultWebProxy == null)
                return null;

            //by giving an url that we know is going to be routed through the proxy, the DefaultWebProxy returns the real url of the proxy in the form http://proxyadress:proxyport, null if no proxy is set
            Uri proxyURI = WebRequest.DefaultWebProxy.GetProxy(new Uri(url));
            if (proxyURI != null)
            {
                if (String.Compare(proxyURI.OriginalString, url, StringComparison.InvariantCulture) == 0 ||
                    String.Compare(proxyURI.Scheme, "https", StringComparison.InvariantCulture) == 0) //make sure we're not checking the proxy url, and that we don't use https for proxy
                    return null;

                IWebProxy webProxy = null;
                    webProxy = new WebProxy(proxyURI);
                    webProxy.Credentials = CredentialCache.DefaultCredentials;

                return webProxy;
            }

            return null;
        }

        /// <summary>
        /// Caching is disabled so a fresh copy of the feed is read each time, with default
        /// credentials and the proxy chosen by GetProxy. Error statuses make GetResponse throw
        /// WebException to the caller; any other status but OK returns null.
        /// </summary>
        public static string PostRequestForUpdateInfo(string networkfile)
        {
            HttpWebRequest webrequest = null;

            webrequest = (HttpWebRequest)WebRequest.Create(networkfile);

            webrequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
            webrequest.UseDefaultCredentials = true;
            webrequest.Proxy = GetProxy(networkfile);
            webrequest.ContentLength = 0;

            using (HttpWebResponse response = (HttpWebResponse)webrequest.GetResponse())
            {
                if (response.StatusCode != HttpStatusCode.OK)
                    return null;

                return getResponseRawString(response);
            }
        }

		/// <summary>
		/// Does nothing unless the network object's startup flag is set. A dialog appears only for
		/// a newer version with a non-empty UserMessage, and the link shown is UpdateLinkPage or
		/// UpdateLinkFile according to UseLinkPageAsDefault. The dialog's checkbox writes back the
		/// startup flag. If either side sets UpdateWhenOkClicked, a Cancel button is added and OK
		/// starts the update.
		/// </summary>
		public static void CheckForUpdatesAtStartup(INetworkUpdate networkUpdateObject)
		{
            bool updateAtStartup = networkUpdateObject.CheckForUpdatesAtStartup;
            
            if (updateAtStartup)
            {
                UpdateInfo updateInfo;
                if (CheckForUpdates(out updateInfo, networkUpdateObject.GetType().Assembly, networkUpdateObject))
                {
					if (updateInfo != null && updateInfo.UserMessage.Length > 0)
                    {
                            MessageBoxButtons msgButtons = updateInfo.UpdateWhenOkClicked || networkUpdateObject.UpdateWhenOkClicked ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;

                            DialogResult dlgRes = Messages.ShowInformationLink(string.Format(messages.NewVersionAvailable,
                              updateInfo.UseLinkPageAsDefault ? updateInfo.UpdateLinkPage : updateInfo.UpdateLinkFile, updateInfo.UserMessage), 
                              networkUpdateObject.ProductName, msgButtons, messages.CheckForUpdatesAtStartup, ref updateAtStartup);

                            networkUpdateObject.CheckForUpdatesAtStartup = updateAtStartup;

                            if (dlgRes == DialogResult.OK && 
                                (updateInfo.UpdateWhenOkClicked || networkUpdateObject.UpdateWhenOkClicked))
                            {
                                ObdelixUpdateStart(networkUpdateObject, updateInfo);
                            }
                    }
                }
            }
        }

		/// <summary>
		/// A failure to fetch the main feed returns false; a failure to fetch the additional file
		/// is ignored. updateInfo is assigned once parsing gets that far, so it can be set even
		/// when the result is false. True is returned only when the feed version is strictly
		/// greater than the normalised assembly version.
		/// </summary>
		public static bool CheckForUpdates(out UpdateInfo updateInfo, Assembly ass, INetworkUpdate networkUpdateObject)
        {
			Version version = getVersion(ass);
			updateInfo = null;

			try
			{
			    string res = string.Empty;
                string sXmlAdd = string.Empty;
     
                string versionInfoFilePath = networkUpdateObject.VersionInfoFilePath();
                
                try
                {
                    res = PostRequestForUpdateInfo(networkUpdateObject.VersionInfoFilePath());
                    string replaceWith = "version_addinfo.xml";
                    // The second URL comes from text replacement, so a different file is fetched
                    // only if the path contains version_info.xml literally.
                    string sAdditionalInfoUrl = versionInfoFilePath.Replace("version_info.xml", replaceWith);
                    try
                    {
                        sXmlAdd = PostRequestForUpdateInfo(sAdditionalInfoUrl);
                    }
                    catch
                    {
                        sXmlAdd = string.Empty;
                    }
                }
                catch (WebException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(res))
                    return false;
                
                var info = getLastVersionInfo(res);
                
                if (sXmlAdd.Length > 0)
                {
                        AddinExpress.AddIns.Publish.VersionAdditionalInfo vai = AddinExpress.AddIns.Publish.ReadWriteSerializeHelper.GetFromString(sXmlAdd, typeof(AddinExpress.AddIns.Publish.VersionAdditionalInfo)) as AddinExpress.AddIns.Publish.VersionAdditionalInfo;
                        if (vai != null)
                        {
                            // Matched by exact string equality with the feed's version name, so
                            // 2.1 and 2.1.0 do not match, and the message fields then keep their
                            // feed values.
                            var verObj = vai.Product.Versions.Find(item => item.Name == info.Version);
                            if (verObj != null)
                            {
                                info.UserMessage = verObj.Message.UserMessage;
                                info.UpdateLinkPage = verObj.Message.UpdateLinkPage;
                                info.UpdateLinkFile = verObj.Message.UpdateLinkFile;
                                info.UpdateWhenOkClicked = verObj.Message.UpdateWhenOkClicked;
                                info.UseLinkPageAsDefault = verObj.Message.UseLinkPageAsDefault;

                                if (!string.IsNullOrEmpty(verObj.LoaderFileName))
                                    info.LoaderFileName = verObj.LoaderFileName;
                            }
                        }
                }

				// Stores the normalised form, for example 19.3.5 for an assembly built as
				// 2019.3.5.7.
				info.CurrentVersion = version.ToString();
				updateInfo = info;
                if (isGreaterVersion(info.Version, version.ToString()))
                {
                    return true;
                }
            }
			catch (Exception)
			{
				return false;
			}

			return false;
        }

		/// <summary>
		/// Returns at once if a download is already running. Otherwise it prepares
		/// Updates\1033\&lt;Version&gt;, prunes other version folders and removes an old MSI, then
		/// starts an asynchronous download whose progress and completion handlers receive info as
		/// UserState. An exception at any point resets UpdateInProgress.
		/// </summary>
		public static void Update(UpdateInfo info)
        {
            try
            {
				if (UpdateInProgress)
					return;

				var msiFileUrl = GetMsiUrl(info);
				info.MsiPath = GetMsiPath(info);

				if (!Directory.Exists(System.IO.Path.GetDirectoryName(info.MsiPath)))
					Directory.CreateDirectory(System.IO.Path.GetDirectoryName(info.MsiPath));
				
				tryClearUpdatesFolder(info);

				if (System.IO.File.Exists(info.MsiPath))
					System.IO.File.Delete(info.MsiPath);

				// The dialog is assigned before the download starts, so the progress handler finds
				// it from the first event.
				info.ProgressDialog = new ProgressForm();

				UpdateInProgress = true;

				webClient = new WebClient();
				webClient.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);

				webClient.Proxy = GetProxy(msiFileUrl);

				webClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(onDownloadProgressChanged);
				webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(onDownloadFileCompleted);
				webClient.DownloadFileAsync(new Uri(msiFileUrl), info.MsiPath, info);

				try
				{
					if (info.ProgressDialog != null)
					{
						info.ProgressDialog.Client = webClient;
						info.ProgressDialog.Show();
					}
				}
				catch (Exception)
				{
					UpdateInProgress = false;
				}
			}
            catch (Exception)
			{
				UpdateInProgress = false;

			}
        }

		/// <summary>
		/// Quotes the MSI path so paths with spaces survive, then returns without waiting for
		/// msiexec; a failure to start is shown in an error box.
		/// </summary>
		public static void RunMSI(UpdateInfo info)
		{
			try
			{
				var updateProc = new Process();
				updateProc.StartInfo.FileName = "msiexec.exe";
				updateProc.StartInfo.Arguments = string.Format("/i \"{0}\"", info.MsiPath);
				updateProc.StartInfo.CreateNoWindow = true;
				updateProc.Start();
			}
			catch (Exception ex)
			{ Messages.ShowError(ex.Message, "msiexec.exe"); }
		}

        /// <summary>
        /// Asks the network object for an update URL through the proxy chosen for the version feed;
        /// an empty result does nothing. If the feed named a loader file, every setup.exe in the
        /// URL, in any case, is replaced by it.
        /// </summary>
        public static void ObdelixUpdateStart(INetworkUpdate networkUpdate, UpdateInfo updateInfo)
        {
            string updateUrl = string.Empty;
            updateUrl = networkUpdate.CheckForMSIUpdates(GetProxy(networkUpdate.VersionInfoFilePath()));
            if (updateUrl.Length > 0)
            {
                if (!string.IsNullOrEmpty(updateInfo.LoaderFileName))
                    updateUrl = Regex.Replace(updateUrl, @"setup\.exe", m => updateInfo.LoaderFileName, RegexOptions.IgnoreCase);
                // Runs the launch on a background worker; an exception is stored in e.Result
                // rather than rethrown, and the completed handler shows its message unless the
                // work was cancelled.
                AbortableBackgroundWorker sync = new AbortableBackgroundWorker();
                sync.DoWork += (s, e) =>
                {
                    try
                    {
                        networkUpdate.LaunchMSIUpdates(GetProxy(networkUpdate.VersionInfoFilePath()), updateUrl);
                    }
                    catch (Exception ex) { e.Result = ex; }
                };
                sync.RunWorkerCompleted += (s, e) =>
                {
                    if (!e.Cancelled && e.Result is Exception)
                        Messages.ShowError(((Exception)e.Result).Message, networkUpdate.ProductName);
                };
                sync.RunWorkerAsync();
            }

        }

    }
}
