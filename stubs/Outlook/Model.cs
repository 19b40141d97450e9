// Part of the Outlook stand-in: the Outlook object model (application, session, folders, mail items) over .eml files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using AddinExpress.MSO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn
{
    public class OutlookApplication : _Application
    {
        internal readonly Host host;
        private readonly OutlookNamespace session;

        internal OutlookApplication(Host host, string version, int language)
        {
            this.host = host;
            // The build part is a fixed number, chosen only by whether the major version starts
            // with 12, whereas Outlook reports the build that is actually installed.
            Version = version + ".0." + (version.StartsWith("12.") ? "6425" : "4266");
            LanguageSettings = new OfficeLanguageSettings(language);
            session = new OutlookNamespace(this);
        }

        public string Name { get { return "Outlook"; } }
        public string Version { get; private set; }
        public string Build { get { return Version; } }
        public string PathSeparator { get { return "\\"; } }
        public LanguageSettings LanguageSettings { get; private set; }
        public _NameSpace Session { get { return session; } }
        public _NameSpace GetNamespace(string type) { return session; }
        public Explorer ActiveExplorer() { return host.Explorer; }
        /// <summary>
        /// Gives null whenever the explorer is the active window, even with inspectors open, while
        /// Outlook returns the topmost open inspector and gives null only when none is open.
        /// </summary>
        public Inspector ActiveInspector() { return host.ActiveWindow as OutlookInspector; }
    }

    public class OfficeLanguageSettings : LanguageSettings
    {
        private readonly int language;
        internal OfficeLanguageSettings(int language) { this.language = language; }
        /// <summary>
        /// Every language setting kind returns the one LCID given at start-up, whereas Office can
        /// report different languages for the install, the user interface and help.
        /// </summary>
        public int this[MsoAppLanguageID id] { get { return language; } }
    }

    public class OutlookNamespace : _NameSpace
    {
        private readonly OutlookApplication app;
        internal OutlookNamespace(OutlookApplication app) { this.app = app; CurrentUser = new UserRecipient(); }
        public Recipient CurrentUser { get; private set; }

        /// <summary>
        /// The store argument is ignored and every folder plus the unfiled mails are searched,
        /// whereas Outlook uses that argument to pick the store.
        /// </summary>
        public object GetItemFromID(string entryID, object entryIDStore = null)
        {
            Mail mail = app.host.Folders.SelectMany(f => f.Mails).Concat(app.host.Unfiled).FirstOrDefault(m => m.EntryID == entryID);
            if (mail == null)
                throw new COMException("The operation failed. An object could not be found.", unchecked((int)0x8004010F));
            return mail;
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            // Only Sent Items, Inbox, Outbox and Drafts are known, so any other default folder,
            // such as the calendar or contacts, throws here, while Outlook returns it.
            string name = folderType == OlDefaultFolders.olFolderSentMail ? "Sent Items" : folderType == OlDefaultFolders.olFolderInbox ? "Inbox"
                : folderType == OlDefaultFolders.olFolderOutbox ? "Outbox" : folderType == OlDefaultFolders.olFolderDrafts ? "Drafts" : null;
            MailFolder folder = app.host.Folders.FirstOrDefault(f => f.Name == name);
            if (folder == null)
                throw new COMException("The folder does not exist.", unchecked((int)0x8004010F));
            return folder;
        }
    }

    public class MailFolder : MAPIFolder
    {
        public readonly List<Mail> Mails = new List<Mail>();
        internal MailFolder(string name, string entryID) { Name = name; EntryID = entryID; }
        public string Name { get; private set; }
        public string EntryID { get; private set; }
        public override string ToString() { return Name; }
    }

    public class MailSelection : Selection
    {
        private readonly List<object> items;
        internal MailSelection(IEnumerable<object> items) { this.items = items.ToList(); }
        public int Count { get { return items.Count; } }
        public object this[object index] { get { return items[Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class OutlookExplorer : Explorer
    {
        internal readonly Host host;
        internal List<Mail> selected = new List<Mail>();
        internal OutlookExplorer(Host host) { this.host = host; }
        public MailFolder CurrentFolder { get; internal set; }
        MAPIFolder Explorer.CurrentFolder { get { return CurrentFolder; } }
        public Selection Selection { get { return new MailSelection(selected.Cast<object>()); } }
        public object ActiveInlineResponse { get; internal set; }
        public string Caption { get { return CurrentFolder + " - " + Host.UserAddress + " - Outlook"; } }
    }

    public class OutlookInspector : Inspector
    {
        internal OutlookInspector(Mail item, bool composing) { CurrentItem = item; Composing = composing; }
        public object CurrentItem { get; private set; }
        public bool Composing { get; private set; }
        /// <summary>
        /// Reading windows always claim plain text, whatever the body holds, while Outlook's
        /// caption names the item's actual format.
        /// </summary>
        public string Caption { get { return ((Mail)CurrentItem).Subject + (Composing ? " - Message" : " - Message (Plain Text)"); } }
    }

    public class UserRecipient : Recipient
    {
        public AddressEntry AddressEntry { get { return new MailAddressEntry(Host.UserName, Host.UserAddress); } }
    }

    public class MailAddressEntry : AddressEntry
    {
        internal MailAddressEntry(string name, string address) { Name = name; Address = address; }
        public string Name { get; private set; }
        public string Address { get; private set; }
        public ExchangeUser GetExchangeUser() { return null; }
        public OlAddressEntryUserType AddressEntryUserType { get { return OlAddressEntryUserType.olSmtpAddressEntry; } }
        public PropertyAccessor PropertyAccessor { get { return new MailPropertyAccessor(t => t == MailPropertyAccessor.SmtpAddress ? Address : null); } }
    }

    public class MailPropertyAccessor : PropertyAccessor
    {
        public const string TransportHeaders = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";
        public const string SmtpAddress = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        private readonly Func<string, object> read;
        internal MailPropertyAccessor(Func<string, object> read) { this.read = read; }

        public object GetProperty(string schemaName)
        {
            object value = read(schemaName);
            // Only the transport-header tag on mails and the SMTP address tag on address entries
            // are answered; every other schema name throws as unknown, though Outlook holds many
            // more properties.
            if (value == null)
                throw new COMException("The property \"" + schemaName + "\" is unknown or cannot be found.", unchecked((int)0x8004010F));
            return value;
        }
    }

    public class MailUserProperty : UserProperty
    {
        internal MailUserProperty(string name, OlUserPropertyType type) { Name = name; Type = type; }
        public string Name { get; private set; }
        public OlUserPropertyType Type { get; private set; }
        public object Value { get; set; }
    }

    public class MailUserProperties : UserProperties
    {
        private readonly List<MailUserProperty> list = new List<MailUserProperty>();
        public int Count { get { return list.Count; } }

        public UserProperty this[object index]
        {
            get
            {
                if (index is string)
                    return Find((string)index);
                return list[Convert.ToInt32(index) - 1];
            }
        }

        public UserProperty Add(string name, OlUserPropertyType type, object addToFolderFields = null, object displayFormat = null)
        {
            MailUserProperty p = Find(name);
            if (p != null)
                return p;
            p = new MailUserProperty(name, type);
            list.Add(p);
            return p;
        }

        private MailUserProperty Find(string name)
        {
            return list.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public void Remove(int index) { list.RemoveAt(index - 1); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Mail : MailItem
    {
        internal static readonly DateTime Unsent = new DateTime(4501, 1, 1);
        internal Host host;
        private readonly MailUserProperties userProperties = new MailUserProperties();

        internal Mail(Host host, string entryID) { this.host = host; EntryID = entryID; }

        public string EntryID { get; private set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string SenderName { get; internal set; }
        public string SenderEmailAddress { get; internal set; }
        /// <summary>
        /// Always SMTP, whereas Outlook gives EX for senders from an Exchange directory.
        /// </summary>
        public string SenderEmailType { get { return "SMTP"; } }
        public AddressEntry Sender { get { return new MailAddressEntry(SenderName, SenderEmailAddress); } }
        public DateTime SentOn { get; internal set; }
        public DateTime ReceivedTime { get; internal set; }
        public bool Sent { get; internal set; }
        public UserProperties UserProperties { get { return userProperties; } }
        public MailFolder Folder { get; internal set; }
        public string Headers { get; internal set; }

        public PropertyAccessor PropertyAccessor
        {
            get
            {
                return new MailPropertyAccessor(t => t == MailPropertyAccessor.TransportHeaders ? Headers : null);
            }
        }

        public Mail Reply() { return Respond(false); }
        public Mail ReplyAll() { return Respond(true); }

        // Outlook raises ItemSend, then (unless a handler cancels) files the mail in Sent Items.
        public void Send()
        {
            if (Sent)
                throw new COMException("This message has already been sent.");
            if (OBDELIXOutlookHost.ItemSend(this))
                return;
            // Nothing is transmitted: the header text is composed here from the mail's own fields,
            // and the mail moves straight to Sent Items without passing through the Outbox as it
            // does in Outlook.
            DateTimeOffset now = DateTimeOffset.Now;
            Headers = "From: " + SenderName + " <" + SenderEmailAddress + ">\r\nTo: " + To + "\r\nSubject: " + Subject
                + "\r\nDate: " + now.ToString("ddd, d MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + now.ToString("zzz").Replace(":", "") + "\r\n";
            SentOn = ReceivedTime = now.LocalDateTime;
            Sent = true;
            host.File(this, host.Folders.First(f => f.Name == "Sent Items"));
        }

        public override string ToString() { return Subject; }

        private Mail Respond(bool all)
        {
            Mail r = host.NewMail();
            r.Subject = "RE: " + Subject;
            List<string> to = new List<string> { SenderName + " <" + SenderEmailAddress + ">" };
            if (all)
                to.AddRange((To + ";" + CC).Split(';', ',').Select(a => a.Trim()).Where(a => a != "" && !a.Contains(Host.UserAddress)));
            r.To = string.Join("; ", to);
            r.Body = "\r\n\r\nFrom: " + SenderName + " <" + SenderEmailAddress + ">\r\nSent: " + SentOn + "\r\nSubject: " + Subject + "\r\n\r\n" + Body;
            OBDELIXOutlookHost.Reply(this, r, all);
            return r;
        }

        // Reads an .eml file: header block (unfolded) up to the first empty line, then the body.
        internal static Mail Load(Host host, string path, MailFolder folder)
        {
            string text = File.ReadAllText(path).Replace("\r\n", "\n");
            int split = text.IndexOf("\n\n");
            string head = split < 0 ? text : text.Substring(0, split + 1);
            Mail m = new Mail(host, IdOf(folder.Name + "/" + Path.GetFileName(path)));
            m.Headers = head.Replace("\n", "\r\n");
            m.Body = split < 0 ? "" : text.Substring(split + 2).Replace("\n", "\r\n");
            Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string last = null;
            foreach (string line in head.Split('\n'))
            {
                if ((line.StartsWith(" ") || line.StartsWith("\t")) && last != null)
                    fields[last] += " " + line.Trim();
                else if (line.IndexOf(':') > 0 && !fields.ContainsKey(last = line.Substring(0, line.IndexOf(':')).Trim()))
                    fields[last] = line.Substring(line.IndexOf(':') + 1).Trim();
            }
            string v;
            m.Subject = fields.TryGetValue("Subject", out v) ? v : "";
            m.To = fields.TryGetValue("To", out v) ? v : "";
            m.CC = fields.TryGetValue("Cc", out v) ? v : "";
            string from = fields.TryGetValue("From", out v) ? v : "";
            int lt = from.IndexOf('<');
            m.SenderEmailAddress = lt < 0 ? from : from.Substring(lt + 1).TrimEnd('>', ' ');
            m.SenderName = lt <= 0 ? m.SenderEmailAddress : from.Substring(0, lt).Trim().Trim('"');
            DateTime received = fields.TryGetValue("Received", out v) && v.LastIndexOf(';') >= 0
                ? ParseDate(v.Substring(v.LastIndexOf(';') + 1)) ?? File.GetLastWriteTime(path) : File.GetLastWriteTime(path);
            m.SentOn = (fields.TryGetValue("Date", out v) ? ParseDate(v) : null) ?? received;
            m.ReceivedTime = folder.Name == "Inbox" ? received : m.SentOn;
            m.Sent = folder.Name != "Outbox" && folder.Name != "Drafts";
            if (!m.Sent)
                m.SentOn = m.ReceivedTime = Unsent;
            return m;
        }

        // RFC 5322 date ("Thu, 3 Jul 2025 08:45:07 +0200 (CEST)") as local time; null when unreadable.
        internal static DateTime? ParseDate(string value)
        {
            string s = System.Text.RegularExpressions.Regex.Replace(value, @"\([^)]*\)", " ").Trim();
            if (s.IndexOf(',') >= 0)
                s = s.Substring(s.IndexOf(',') + 1).Trim();
            string[] t = s.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length < 4)
                return null;
            string zone = t.Length > 4 ? t[4] : "+0000";
            if (zone == "GMT" || zone == "UT" || zone == "UTC" || zone == "Z")
                zone = "+0000";
            if (zone.Length != 5)
                return null;
            DateTimeOffset d;
            string time = t[3].Length == 5 ? t[3] + ":00" : t[3];
            if (!DateTimeOffset.TryParseExact(t[0] + " " + t[1] + " " + t[2] + " " + time + " " + zone.Insert(3, ":"), "d MMM yyyy HH:mm:ss zzz",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return null;
            return d.LocalDateTime;
        }

        internal static string IdOf(string name)
        {
            using (MD5 md5 = MD5.Create())
                return "00000000" + BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(name))).Replace("-", "");
        }
    }
}
