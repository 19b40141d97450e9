using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Publish;
using AddinExpress.AddIns.Templates;
using Microsoft.Win32;
using Xunit;
using PublishVersion = AddinExpress.AddIns.Publish.Version;
using Message = AddinExpress.AddIns.Publish.Message;

namespace olSenderTimeZone.Tests
{
    // The shared library's parts that the add-in never calls (update check, publish files, banner, DPI tiers), used as a calling add-in would.
    public class LibraryTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Init runs before every test.
        /// </summary>
        public LibraryTests() { TestEnv.Init(); }

        // An update site on 127.0.0.1: serves Files by path, the setup in slow chunks.
        sealed class Site : IDisposable
        {
            /// <summary>
            /// Keys are URL paths without the leading slash, such as version_info.xml. Entries can
            /// be added after the listener has started.
            /// </summary>
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
            public readonly string Url;
            readonly HttpListener listener = new HttpListener();

            public Site()
            {
                // Binding port 0 lets the OS pick a free port. The probe is stopped so that
                // HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // GetContext blocks until a request arrives. It throws once Dispose
                            // closes the listener, which ends the loop through the empty catch.
                            HttpListenerContext c = listener.GetContext();
                            byte[] data;
                            // An unknown path gets a 404 with no body, which is how the test with
                            // no version_info.xml is served.
                            if (!Files.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out data)) { c.Response.StatusCode = 404; c.Response.Close(); continue; }
                            c.Response.ContentType = "text/xml; charset=utf-8";
                            c.Response.ContentLength64 = data.Length;
                            // Data larger than one 32768-byte chunk is sent with a 100 ms pause
                            // after every chunk. The 200000-byte setup goes out as six full chunks
                            // and 3392 bytes, about 0.7 s in all, which leaves time for the
                            // progress window to show.
                            for (int i = 0; i < data.Length; i += 32768) { c.Response.OutputStream.Write(data, i, Math.Min(32768, data.Length - i)); if (data.Length > 32768) Thread.Sleep(100); }
                            c.Response.Close();
                        }
                    }
                    catch (Exception) { } // listener stopped
                }) { IsBackground = true }.Start();
            }

            public void Put(string path, string text) { Files[path] = Encoding.UTF8.GetBytes(text); }

            /// <summary>
            /// Closing the listener also stops the serving thread.
            /// </summary>
            public void Dispose() { listener.Close(); }
        }

        class Net : INetworkUpdate
        {
            public string Url;
            public string Launched;
            public string VersionInfoFilePath() { return Url + "version_info.xml"; }
            public string ProductName { get { return "Library Test Add-in"; } }
            public bool CheckForUpdatesAtStartup { get; set; } = true;
            public bool UpdateWhenOkClicked { get { return true; } }
            public string CheckForMSIUpdates(IWebProxy proxy) { return Url + "setup.exe"; }
            /// <summary>
            /// The address is recorded instead of launched. Tests poll this field because it may be
            /// set from another thread.
            /// </summary>
            public void LaunchMSIUpdates(IWebProxy proxy, string updateUrl) { Launched = updateUrl; }
        }

        static string VersionInfo(string version, string url)
        {
            // The old 0.1 entry comes first, so the tests show that the last version element is
            // the one compared.
            return "<versions><version name=\"0.1\" installationUrl=\"http://127.0.0.1/old/\" />" +
                "<version name=\"" + version + "\" installationUrl=\"" + url + "\"><messages><usermessage>Fixes</usermessage>" +
                "<updatelinkpage>" + url + "page</updatelinkpage><updatelinkfile>" + url + "file</updatelinkfile><updateWhenOkClicked>true</updateWhenOkClicked></messages></version></versions>";
        }

        static bool Check(Site site, out UpdateInfo info)
        {
            return Updater.CheckForUpdates(out info, typeof(LibraryTests).Assembly, new Net { Url = site.Url });
        }

        [Fact]
        public void StartupCheckAsksThenUpdateDownloadsTheSetupWithProgressWindow()
        {
            using (var site = new Site())
            {
                site.Put("version_info.xml", VersionInfo("1.2.0", site.Url));
                // The setup is served under language and version folders. Its bytes run through 0
                // to 255 repeatedly, so the download can be compared byte for byte.
                site.Files["1033/1.2.0/sydatiaAddinSetup.msi"] = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();
                var net = new Net { Url = site.Url };
                // The only dialog is the update prompt. It is closed without accepting, so nothing
                // is launched.
                var dialogs = Ui.WithDialogs(() => Updater.CheckForUpdatesAtStartup(net));
                Assert.Contains("A new version is available", Assert.Single(dialogs));
                Assert.Contains("Fixes", dialogs[0]);
                Assert.Null(net.Launched); // the dialog was cancelled

                UpdateInfo info;
                Assert.True(Check(site, out info));
                Assert.True(info.UseLinkPageAsDefault); // "Read more" opens the page, not the setup
                var hints = new List<string>();
                Ui.Do(() =>
                {
                    Updater.Update(info);
                    // Polls for up to 1000 rounds of 10 ms while the download runs, pumping UI
                    // events and collecting the progress window's hint texts.
                    for (int i = 0; i < 1000 && Updater.UpdateInProgress; i++)
                    {
                        hints.AddRange(Application.OpenForms.OfType<ProgressForm>().Select(f => f.HintText));
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                });
                Assert.Contains(hints, h => h.EndsWith(" MB"));
                Assert.Same(info, Updater.UpdateInfo);
                Assert.Equal(site.Files["1033/1.2.0/sydatiaAddinSetup.msi"], File.ReadAllBytes(info.MsiPath));
                Assert.Empty(Ui.Get(() => Application.OpenForms.OfType<ProgressForm>().ToList()));
                // The downloaded setup's folder is removed after the check.
                Directory.Delete(Path.GetDirectoryName(info.MsiPath), true);
            }
        }

        [Theory]
        [InlineData(null, "http://127.0.0.1:1/Files/setup.exe")] // no loader name in the additional info
        [InlineData("Loader.exe", "http://127.0.0.1:1/Files/Loader.exe")]
        public void UpdateStartLaunchesTheLoaderAtTheSetupsAddress(string loader, string launched)
        {
            var net = new Net { Url = "http://127.0.0.1:1/Files/" };
            Updater.ObdelixUpdateStart(net, new UpdateInfo { LoaderFileName = loader });
            // Launch may happen later, so this waits for up to 500 rounds of 10 ms. A loader name
            // takes the place of setup.exe in the same folder, and with no name the address from
            // CheckForMSIUpdates is kept.
            for (int i = 0; i < 500 && net.Launched == null; i++) Thread.Sleep(10);
            Assert.Equal(launched, net.Launched);
        }

        [Theory]
        [InlineData("0.9.5", false)]
        [InlineData("1.0.0.0", false)]
        [InlineData("1.0.0.1", true)]
        [InlineData("2.0", true)]
        [InlineData(null, false)] // no version_info.xml on the site
        public void LastVersionInTheInfoFileIsComparedWithTheCallersVersion(string version, bool newer)
        {
            using (var site = new Site())
            {
                if (version != null) site.Put("version_info.xml", VersionInfo(version, site.Url));
                UpdateInfo info;
                Assert.Equal(newer, Check(site, out info));
                if (version == null) { Assert.Null(info); return; }
                Assert.Equal(version, info.Version);
                Assert.Equal("1.0.0.0", info.CurrentVersion);
                Assert.Equal(site.Url, info.MsiUrl);
                Assert.Equal("Fixes", info.UserMessage);
                Assert.Equal(site.Url + "page", info.UpdateLinkPage);
                Assert.True(info.UpdateWhenOkClicked);
            }
        }

        [Fact]
        public void AdditionalInfoReplacesTheMessageOfTheSameVersionOnly()
        {
            using (var site = new Site())
            {
                site.Put("version_info.xml", VersionInfo("1.5", site.Url));
                var add = new VersionAdditionalInfo();
                // The additional info matches by version name. Its UserMessage is formatted with
                // the version, so "Rich {0}" becomes "Rich 1.5", and its UseLinkPageAsDefault and
                // update flags override the base file.
                var v = new PublishVersion(add.Product, "1.5", "x.zip", new Message { AddinCode = "t", LoaderFileName = "loader.exe", UserMessage = "Rich {0}", UpdateLinkFile = "f", UseLinkPageAsDefault = false }) { Name = "1.5" };
                add.Product.Versions.Add(v);
                string path = Path.Combine(TestEnv.Root, "addinfo.xml");
                ReadWriteSerializeHelper.SaveToFile(path, true, add);
                site.Files["version_addinfo.xml"] = File.ReadAllBytes(path);

                UpdateInfo info;
                Assert.True(Check(site, out info));
                Assert.Equal("Rich 1.5", info.UserMessage);
                Assert.Equal("loader.exe", info.LoaderFileName);
                Assert.Equal("f", info.UpdateLinkFile);
                Assert.False(info.UseLinkPageAsDefault);
                Assert.False(info.UpdateWhenOkClicked);

                // Once renamed to 1.4, the entry no longer matches 1.5, so the base file's message
                // stands and no loader name is set.
                v.Name = "1.4";
                ReadWriteSerializeHelper.SaveToFile(path, true, add);
                site.Files["version_addinfo.xml"] = File.ReadAllBytes(path);
                Assert.True(Check(site, out info));
                Assert.Equal("Fixes", info.UserMessage);
                Assert.Null(info.LoaderFileName);
            }
        }

        [Fact]
        public void PublishFilesRoundTripAndCallbacksRelinkNestedItems()
        {
            var templates = new Templates();
            templates.FillTemplates();
            var info = new VersionAdditionalInfo();
            info.Product.Versions.Add(new PublishVersion(info.Product, "3.1", @"out\stz-3.1.zip", templates.GetMessageByAddinCode("ol-sender-timezone")) { Name = "3.1", InstallationUrl = "http://127.0.0.1/" });
            string infoPath = Path.Combine(TestEnv.Root, "info.xml"), templatesPath = Path.Combine(TestEnv.Root, "templates.xml");
            ReadWriteSerializeHelper.SaveToFile(infoPath, true, info);
            ReadWriteSerializeHelper.SaveToFile(templatesPath, true, templates);
            // Saved files carry no xsi namespace declaration.
            Assert.DoesNotContain("xmlns:xsi", File.ReadAllText(infoPath));
            // With overwrite false, saving over an existing file throws IOException through both
            // the instance method and the helper.
            Assert.Throws<IOException>(() => new VersionAdditionalInfo().SaveToFile(infoPath, false));
            Assert.Throws<IOException>(() => ReadWriteSerializeHelper.SaveToFile(infoPath, false, new VersionAdditionalInfo()));
            Assert.Contains("name=\"3.1\"", File.ReadAllText(infoPath));
            Assert.All(templates.Messages, m => Assert.Contains("addin=" + m.AddinCode + "&", m.UpdateLinkFile));

            var back = (VersionAdditionalInfo)ReadWriteSerializeHelper.GetFromFile(infoPath, typeof(VersionAdditionalInfo));
            // The callbacks restore the parent links that the assertions below check, between
            // product, version and message, and between templates and messages.
            ReadWriteSerializeHelper.CheckForDeserializationCallbacks(back);
            var version = Assert.Single(back.Product.Versions);
            Assert.Equal(new[] { "3.1", "http://127.0.0.1/", "Sender's Time Zone 3.1 is now available.", "ol-sender-timezone", "1033" },
                new[] { version.Name, version.InstallationUrl, version.Message.UserMessage, version.Message.AddinCode, back.Product.Language });
            Assert.Null(version.LoaderFileName); // the template's placeholder is no loader name
            Assert.Same(back.Product, version.Parent);
            Assert.Same(version, version.Message.ParentVersion);

            var templatesBack = (Templates)ReadWriteSerializeHelper.GetFromFile(templatesPath, typeof(Templates));
            ReadWriteSerializeHelper.CheckForDeserializationCallbacks(templatesBack);
            Assert.Equal(templates.Messages.Select(m => m.UpdateLinkPage), templatesBack.Messages.Select(m => m.UpdateLinkPage));
            Assert.All(templatesBack.Messages, m => Assert.Same(templatesBack, m.ParentTemplates));
        }

        static void ResetBanner()
        {
            // The banner's registry path comes from its private static field. Deleting both
            // counters makes the next banner count its first start.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey((string)typeof(bnrFacebook).GetField("registryPath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)))
            {
                key.DeleteValue("StartsCount", false);
                key.DeleteValue("bLikeUsClicked", false);
            }
        }

        [Fact]
        public void BannerCountsStartsAndAsksOnlyOnTheTenth()
        {
            var dialogs = Ui.WithDialogs(() =>
            {
                ResetBanner();
                // Each construction counts one start. Across eleven starts the single message box
                // comes from the tenth.
                for (int start = 1; start <= 11; start++)
                {
                    var banner = new bnrFacebook();
                    Assert.Equal(start, banner.StartsCount);
                    Assert.True(banner.Visible);
                }
            });
            Assert.StartsWith("MessageBoxForm: ", Assert.Single(dialogs));
            Assert.Contains("Join now", dialogs[0]);
            Ui.Do(() =>
            {
                // After the click is recorded, the next banner still counts its start, the
                // twelfth, but stays hidden.
                new bnrFacebook().SetBannerClicked();
                var hidden = new bnrFacebook();
                Assert.False(hidden.Visible);
                Assert.Equal(12, hidden.StartsCount);
                ResetBanner();
            });
        }

        [Theory]
        [InlineData(96f, "Blue_buttons", 20)]
        [InlineData(119f, "Blue_buttons", 25)]
        [InlineData(120f, "Blue_120", 25)]
        [InlineData(168f, "Blue_144", 35)]
        [InlineData(192f, "Blue_192", 40)]
        public void DpiTiersPickSkinAndScale(float dpi, string skin, int size)
        {
            // The private static dpi field is set directly and restored in finally.
            FieldInfo field = typeof(DPIUtils).GetField("dpi", BindingFlags.NonPublic | BindingFlags.Static);
            object saved = field.GetValue(null);
            try
            {
                field.SetValue(null, dpi);
                Assert.Equal(skin, DPIImages.SkinName);
                // Skins change at tier limits (119 stays in the base skin, 120 moves up), but the
                // size scales as 20 × dpi / 96 rounded. For example, 119 gives 24.8, which rounds
                // to 25, and 168 gives 35.
                Assert.Equal(size, DPIUtils.GetSizeFromDpiInt(20));
            }
            finally
            {
                field.SetValue(null, saved);
            }
        }
    }
}
