/*
 * Exercises parts of the shared add-in library directly, mostly through reflection: non-public
 * constructors build the Outlook application and utility objects, the message box is answered by a
 * simulated key, and template controls are painted onto a bitmap. A swapped resource manager
 * reports which image names the skins ask for, and an abortable worker is aborted after its work
 * has ended. Tests that change process-wide state, such as the machine registry key or the static
 * resource manager, restore it in a finally block.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Common.OL;
using AddinExpress.AddIns.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.Templates.CustomControls;
using DevExpress.XtraBars;
using Microsoft.Win32;
using OutlookStandIn;
using Xunit;

namespace olSenderTimeZone.Tests
{
    // The shared library's Outlook utilities, message box, template controls and worker, on plain input.
    public class LibraryUtilityTests
    {
        /// <summary>
        /// Widest binding set, so reflection also finds the private, protected and static members
        /// these tests reach into.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Runs the once-only setup for the temporary HOME and registry, because a test here may
        /// touch the registry before any Ui.Do call has run it.
        /// </summary>
        public LibraryUtilityTests() { TestEnv.Init(); }

        [Theory]
        [InlineData("14.0.0.6024", "SP1")]
        [InlineData("14.0.0.7015", "SP2")]
        public void Outlook2010ServicePackAndBitnessFromTheVersionKey(string version, string servicePack)
        {
            const string key = @"Software\Microsoft\Office\14.0\Outlook";
            // The constructor is non-public. Its arguments are a null underlying object, the major
            // version string and a locale id.
            var app = (OutlookApplication)Activator.CreateInstance(typeof(OutlookApplication), Any, null, new object[] { null, "14.0", 1033 }, null);
            typeof(OutlookApplication).GetProperty("Version").SetValue(app, version);
            // The using closes the key before the utility object is built, and the Bitness value
            // written here is what Is64bit is expected to report.
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue("Bitness", "x64");
            try
            {
                var utils = (obdelixOutlookUtils)Activator.CreateInstance(typeof(obdelixOutlookUtils), Any, null, new object[] { app }, null);
                Assert.Equal(servicePack, utils.ProductServicePack);
                Assert.True(utils.Is64bit);
            }
            finally { Registry.LocalMachine.DeleteSubKeyTree(key); }
        }

        [Theory]
        [InlineData(MessageBoxButtons.YesNo, DialogResult.No)]
        [InlineData(MessageBoxButtons.OKCancel, DialogResult.Cancel)]
        [InlineData(MessageBoxButtons.YesNoCancel, DialogResult.No)]
        public void EnterAnswersTheSecondButtonWhenItIsTheDefault(MessageBoxButtons buttons, DialogResult expected)
        {
            bool check = false;
            DialogResult entered = DialogResult.None;
            // Button2 is the default, so Enter must answer each set's second button. The modal
            // form is handed to the step below.
            Ui.WithDialogs(() => obdelixMessageBoxForm.Show(null, "Delete the file?", "Test", buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, null, ref check), f =>
            {
                // ProcessDialogKey is protected on Form, so Enter is simulated by invoking it. The
                // answer is read while the form is still open.
                typeof(Form).GetMethod("ProcessDialogKey", Any).Invoke(f, new object[] { Keys.Enter });
                entered = f.DialogResult;
            });
            Assert.Equal(expected, entered);
        }

        [Fact]
        public void VerticalLineShowsItsGradientAndBarManagerSetEarlyIsKept()
        {
            Ui.Do(() =>
            {
                // The control is taller than it is wide, so it draws as a vertical line.
                using (var line = new LineControl { Size = new Size(10, 40) })
                using (var bmp = new Bitmap(10, 40))
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    // OnPaint is invoked with a graphics over the white bitmap, so the control is
                    // never shown on screen.
                    typeof(Control).GetMethod("OnPaint", Any).Invoke(line, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 10, 40)) });
                    // A red channel of at most 240 near the bottom shows that the gradient painted
                    // over the white background.
                    Assert.InRange(bmp.GetPixel(0, 38).R, 0, 240);
                }
                using (var pane = new TaskPaneTemplate())
                {
                    // The manager is assigned before the pane is ever shown, and the getter must
                    // return that same instance.
                    var manager = new BarManager(new Container());
                    pane.AddinBarManager = manager;
                    Assert.Same(manager, pane.AddinBarManager);
                }
            });
        }

        /// <summary>
        /// Returns each requested resource name as the object, so a test can see which name a skin
        /// asked for.
        /// </summary>
        class Names : ResourceManager
        {
            public override object GetObject(string name) { return name; }
        }

        [Fact]
        public void DefaultSkinImagesUseTheDefaultNames()
        {
            // The generated Resources class caches its manager in this static field, so replacing
            // it routes the skins' lookups through Names.
            FieldInfo field = typeof(global::AddIns.Templates.Properties.Resources).GetField("resourceMan", Any);
            object saved = field.GetValue(null);
            try
            {
                field.SetValue(null, new Names());
                Assert.Equal("ico_about", obdelixSkinOL.GetImage(obdelixSkinOL.ImageIndex.WizardAboutButton));
                Assert.Equal("m_about_ico_w", obdelixSkinOL.MetroSkin.GetImage(obdelixSkinOL.ImageIndex.WizardAboutButton));
            }
            finally { field.SetValue(null, saved); }
        }

        class Worker : AbortableBackgroundWorker
        {
            /// <summary>
            /// Calls the protected OnDoWork on the caller's thread instead of on a thread
            /// RunWorkerAsync would start.
            /// </summary>
            public void Run() { OnDoWork(new DoWorkEventArgs(null)); }
        }

        [Fact]
        public void AbortAfterTheWorkIsDoneLeavesTheThreadAlone()
        {
            var worker = new Worker();
            bool survived = false;
            using (var done = new ManualResetEventSlim())
            {
                // survived becomes true only if the thread sleeps to the end after its work is
                // done. Abort must not interrupt a thread whose work is already over.
                var thread = new Thread(() => { worker.Run(); done.Set(); Thread.Sleep(300); survived = true; });
                thread.Start();
                done.Wait();
                worker.Abort();
                thread.Join();
            }
            Assert.True(survived);
        }
    }
}
