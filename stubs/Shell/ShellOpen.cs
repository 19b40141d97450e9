// Stand-in for the Windows shell's "open" of web and mail addresses (there is no Windows shell here):
// Process.Start with shell execute on an http:, https: or mailto: address prints "open <address>",
// records it in Opened, and hands it to xdg-open when that is on the PATH. Other starts are left as they are.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using HarmonyLib;

namespace ShellStandIn
{
    public static class ShellOpen
    {
        static readonly string[] schemes = { "http:", "https:", "mailto:" };
        public static readonly List<string> Opened = new List<string>();
        static bool patched;

        public static void Patch()
        {
            if (patched)
                return;
            new Harmony("ShellStandIn.ShellOpen").Patch(typeof(Process).GetMethod("Start", Type.EmptyTypes),
                prefix: new HarmonyMethod(typeof(ShellOpen).GetMethod(nameof(StartPrefix), BindingFlags.NonPublic | BindingFlags.Static)));
            patched = true;
        }

        static bool StartPrefix(Process __instance, ref bool __result)
        {
            ProcessStartInfo info = __instance.StartInfo;
            string address = info.FileName ?? "";
            if (!info.UseShellExecute || !schemes.Any(s => address.StartsWith(s, StringComparison.OrdinalIgnoreCase)))
                return true;
            Console.WriteLine("open " + address);
            Opened.Add(address);
            string xdgOpen = (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator)
                .Where(d => d.Length > 0).Select(d => Path.Combine(d, "xdg-open")).FirstOrDefault(File.Exists);
            if (xdgOpen != null)
                Process.Start(new ProcessStartInfo(xdgOpen, "\"" + address.Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
            __result = false;
            return false;
        }
    }
}
