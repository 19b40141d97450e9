// Part of the Outlook stand-in: the start program (options --mail <folder>, --version <major.minor>, --language <LCID>).
using System;
using System.IO;

namespace OutlookStandIn
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string mail = null, version = "16.0";
            int language = 1033;
            for (int i = 0; i + 1 < args.Length; i += 2)
                switch (args[i])
                {
                    case "--mail": mail = Path.GetFullPath(args[i + 1]); break;
                    case "--version": version = args[i + 1]; break;
                    case "--language": language = int.Parse(args[i + 1]); break;
                    default:
                        Console.Error.WriteLine("usage: OutlookStandIn.exe [--mail <folder>] [--version <major.minor>] [--language <LCID>]");
                        return 2;
                }
            Host host = Host.Start(mail ?? DefaultMailFolder(), version, language, true);
            System.Windows.Forms.Application.Run(host.ExplorerWindow);
            return 0;
        }

        // stubs/Outlook/mail of the repository around the current directory, else the copy next to the exe.
        static string DefaultMailFolder()
        {
            for (DirectoryInfo d = new DirectoryInfo(Environment.CurrentDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "stubs", "Outlook", "mail")))
                    return Path.Combine(d.FullName, "stubs", "Outlook", "mail");
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail");
        }
    }
}
