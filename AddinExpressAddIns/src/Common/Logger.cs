using System;
using System.IO;

namespace AddinExpress.AddIns.Common
{
    /// <summary>
    /// The add-in's log: "&lt;product&gt;.log" in the given folder, one time-stamped line per
    /// message or exception, flushed at once. Writing never throws. After Dispose the next line
    /// opens the file again for appending, so a static logger stays usable.
    /// </summary>
    public class Logger : IDisposable
    {
        private readonly object sync = new object();
        private readonly string folder;
        private readonly string filePath;
        private bool append;
        private StreamWriter writer;

        /// <summary>
        /// With append false the first line starts a new file; later lines always append.
        /// </summary>
        public Logger(string folder, string product, string version, bool append)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                product = product.Replace(c, '_');
            }
            this.folder = folder;
            this.filePath = Path.Combine(folder, product + ".log");
            this.append = append;
            AddMessage(product + " " + version + " started");
        }

        public void AddMessage(string message)
        {
            write(message);
        }

        public void AddException(string where, Exception ex)
        {
            write("ERROR " + where + ": " + (ex == null ? String.Empty : ex.ToString().Replace("\r", String.Empty).Replace("\n", " | ")));
        }

        private void write(string text)
        {
            lock (sync)
            {
                try
                {
                    if (writer == null)
                    {
                        Directory.CreateDirectory(folder);
                        writer = new StreamWriter(filePath, append);
                        writer.AutoFlush = true;
                        append = true;
                    }
                    writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text);
                }
                catch (Exception)
                {
                    // A folder that cannot be created or a locked file loses the line, never
                    // the add-in's work.
                }
            }
        }

        public void Dispose()
        {
            lock (sync)
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
                writer = null;
            }
        }
    }
}
