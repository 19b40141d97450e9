/*
 * Starts the add-in in the Outlook host and checks, on the UI thread, that the module exists and
 * the explorer ribbon has one tab with the expected id. It then reads the run's single log file
 * for the deferred form setup.
 */
using System.IO;
using System.Linq;
using AddinExpress.AddIns.olSenderTimeZone;
using AddinExpress.MSO;
using Xunit;

namespace olSenderTimeZone.Tests
{
    public class LoadTests
    {
        [Fact]
        public void AddinLoadsBuildsRibbonAndAppliesPaneToActiveExplorer()
        {
            var host = TestHost.Start();
            Ui.Do(() =>
            {
                Assert.IsType<AddinModule>(host.Module);
                var tab = OBDELIXOutlookHost.RibbonTabs(OBDELIXRibbons.msrOutlookExplorer).Single();
                Assert.Equal("IXNENEX.OUTLOOK.RIBBON.TAB", tab.Id);
                // The deferred MSG_INIT_FORMS applied the pane form to the active explorer.
                Assert.Single(host.ExplorerWindow.PaneRegion.Controls.OfType<fTimeZoneInfo>());
            });
            // Single fails if the run left no log file or more than one.
            string log = Directory.GetFiles(TestEnv.Root, "*.log", SearchOption.AllDirectories).Single();
            Assert.Contains("initForms", File.ReadAllText(log));
        }
    }
}
