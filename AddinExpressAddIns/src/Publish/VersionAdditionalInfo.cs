/*
 * XML model of an update manifest: an application root with a name, one product carrying a
 * language and a list of versions, and for each version a loader file name, an installation URL
 * and a message for the user. XmlSerializer ignores the back-links from product to application,
 * version to product and message to version. Constructors set these links for new objects; after
 * reading, they come back only when ReadWriteSerializeHelper.CheckForDeserializationCallbacks
 * drives the IDeserializationCallback methods. A message starts with bracketed placeholders and is
 * then filled either from a template message or with default text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.Serialization;
using System.IO;

namespace AddinExpress.AddIns.Publish{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("application", Namespace = "", IsNullable = false)]
    public class VersionAdditionalInfo {

        /// <summary>
        /// A new manifest starts with a fixed application name and an empty product whose Parent is
        /// left null.
        /// </summary>
        public VersionAdditionalInfo()
        {
	        this.Product = new Product();
            Name = "excel-ultimate-suite-loader";
        }

        [System.Xml.Serialization.XmlElementAttribute("product")]
        public Product Product
        {
	        get;
	        set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("name")]
    	public string Name
        {
    		get;
    		set;
        }

        /// <summary>
        /// Same steps as ReadWriteSerializeHelper.SaveToFile, for this type. With overwrite false an
        /// existing file is kept and IOException is thrown.
        /// </summary>
        internal void SaveToFile(string filePath, bool overwrite)
        {
            if (File.Exists(filePath))
            {
                if (overwrite)
                {
                    File.Delete(filePath);
                }
            }

            var ns = new XmlSerializerNamespaces();
            //Add an empty namespace and empty value
            ns.Add(string.Empty, string.Empty);

            var serializer = new XmlSerializer(GetType());
            using (TextWriter writer = new StreamWriter(new FileStream(filePath, overwrite ? FileMode.Create : FileMode.CreateNew)))
            {
                serializer.Serialize(writer, this, ns);
            }
        }

        /// <summary>
        /// Only deserializes; the Product, Version and Message parent links stay null until the
        /// callbacks are run on the result.
        /// </summary>
        internal static VersionAdditionalInfo GetFromFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }
            var serializer = new XmlSerializer(typeof(VersionAdditionalInfo));
            var sr = new StreamReader(filePath);
            try
            {
                return (VersionAdditionalInfo)serializer.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }
    }


    [System.Xml.Serialization.XmlRootAttribute("product", Namespace="", IsNullable=false)]
    public class Product: IDeserializationCallback {
            
        public Product() {
            // Versions starts as an empty list, so versions can be added without a null check.
            Versions = new List<Version>();
            Language = "1033";
        }

        public Product(VersionAdditionalInfo parent)
        {
            Versions = new List<Version>();
            Language = "1033";
            Parent = parent;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("language")]
        public string Language {
            get;
            set;
        }
        [System.Xml.Serialization.XmlElementAttribute("version")]
        public List<Version> Versions {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public VersionAdditionalInfo Parent { get; set; }

        /// <summary>
        /// Points each version back at this product; the helper's walk runs this before the
        /// versions' own callbacks.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            foreach (var version in Versions)
            {
                version.Parent = this;
            }
        }
    }

    [System.Xml.Serialization.XmlRootAttribute("version", Namespace="", IsNullable=false)]
    public class Version:IDeserializationCallback
    {
        
        /// <summary>
        /// XmlSerializer uses this constructor. The message gets this version as its parent, but is
        /// replaced when a message element is read.
        /// </summary>
        public Version ()
        {
            this.Message = new Message(this);
        }

        /// <summary>
        /// The message is created with this version as its parent before it is filled, because
        /// UpdateByTemplate may write the template's loader file name into ParentVersion. Without a
        /// template, the default text is used, which pauses for console input.
        /// </summary>
        public Version (Product parent, string version, string zipName, Message templateMessage)
        {
            this.Message = new Message(this);
            if (templateMessage != null)
            {
                this.Message.UpdateByTemplate(templateMessage, version, zipName);
            }
            else
            {
                this.Message.CreateDefault(version, zipName);
            }
            Parent = parent;
        }

        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name {
            get;
            set;
        }
        [System.Xml.Serialization.XmlAttributeAttribute("loaderfilename")]
        public string LoaderFileName {
            get;
            set;
        }
        [System.Xml.Serialization.XmlAttributeAttribute("installationUrl")]
        public string InstallationUrl {
            get;
            set;
        }
        [System.Xml.Serialization.XmlElementAttribute("message")]
        public Message Message {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Product Parent { get; set; }

        /// <summary>
        /// Restores the link that the deserialized message lacks, since XmlSerializer builds the
        /// message through its parameterless constructor.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            Message.ParentVersion = this;
        }
    }
    
    [System.Xml.Serialization.XmlRootAttribute("message", Namespace="", IsNullable=false)]
    public class Message {
            
            /// <summary>
            /// Bracketed values mark unfilled fields; UserMessage and UpdateLinkFile each hold one
            /// {0} slot for the fill-in methods.
            /// </summary>
            public Message()
            {
                AddinCode = "[AddinCode]";
                AddinName = "[AddinName]";
                LoaderFileName = "[LoaderFileName]";
                UserMessage = "[UserMessage {0}]";
                UpdateLinkPage = "[UpdateLinkPage]";
                UpdateLinkFile = "[UpdateLinkFile {0}]";
                UpdateWhenOkClicked = false;
                UseLinkPageAsDefault = true;
            }
            public Message(Version parentVersion):this()
            {
                ParentVersion = parentVersion;
            }
            public Message(Templates parentTemplates):this()
            {
                ParentTemplates = parentTemplates;
            }
            
            [System.Xml.Serialization.XmlAttributeAttribute("addincode")]
            public string AddinCode {
                get;
                set;
            }
            [System.Xml.Serialization.XmlAttributeAttribute("addinname")]
            public string AddinName {
                get;
                set;
            }
            [System.Xml.Serialization.XmlAttributeAttribute("loaderfilename")]
            public string LoaderFileName {
                get;
                set;
            }

            /// <summary>
            /// Having no XML attribute, this property and the ones below it are written as child
            /// elements named after the property.
            /// </summary>
            public string UserMessage
            {
                get;
                set;
            }

            public string UpdateLinkPage
            {
                get;
                set;
            }

            public string UpdateLinkFile
            {
                get;
                set;
            }

            public bool UseLinkPageAsDefault
            {
                get;
                set;
            }

            public bool UpdateWhenOkClicked
            {
                get;
                set;
            }

            /// <summary>
            /// Fills the message with fixed text: UserMessage gets the version, and UpdateLinkFile
            /// gets only the file name of zipName, so a path ending in pkg-5.2.zip gives a link
            /// ending in pkg-5.2.zip. It then prints a warning naming AddinCode, which is still
            /// "[AddinCode]" on a new message, and blocks until a line is read from the console.
            /// </summary>
            public void CreateDefault(string version, string zipName)
            {
                UserMessage = string.Format("Ultimate Suite {0} is now available.", version);
                UpdateLinkPage = String.Format("https://www.vendor.example/downloads/excel-collection.php?r1=download-update&r2=xl-suite&r3=check-update");
                UpdateLinkFile = String.Format("https://www.vendor.example/downloads/{0}", Path.GetFileName(zipName));
                UpdateWhenOkClicked = false;
                UseLinkPageAsDefault = true;
                Console.WriteLine("Warning! Message is created by default. " + AddinCode);
                Console.WriteLine("Press Enter to continue ...");
                Console.ReadLine();
            }

            private int ParamsCount(string s)
            {
                // Counts brace pairs with a non-greedy pattern, so "[UserMessage {0}]" gives 1 and
                // "{0} of {1}" gives 2.
                string pattern = @"{(.*?)}";
                var matches = System.Text.RegularExpressions.Regex.Matches(s, pattern);
                return matches.Count;
            }

            /// <summary>
            /// A template text with exactly one brace pair is formatted, so "New {0}" with version
            /// 5.2 gives "New 5.2". A text with any other count is copied unformatted, braces
            /// included.
            /// </summary>
            public void UpdateByTemplate(Message template, string version, string zipName)
            {
                AddinCode = template.AddinCode;
                UserMessage = ParamsCount(template.UserMessage) == 1
                                  ? string.Format(template.UserMessage, version)
                                  : template.UserMessage;
                UpdateLinkPage = template.UpdateLinkPage;
                UpdateLinkFile = ParamsCount(template.UpdateLinkFile) == 1
                                     ? string.Format(template.UpdateLinkFile, Path.GetFileName(zipName))
                                     : template.UpdateLinkFile;
                // An empty template loader name, or its unfilled placeholder, keeps the version's own
                // LoaderFileName.
                if (template.LoaderFileName.Length > 0 && template.LoaderFileName != "[LoaderFileName]")
                {
                    // Needs ParentVersion to be set; the Version constructor sets it before
                    // calling this method.
                    ParentVersion.LoaderFileName = template.LoaderFileName;
                }
                UpdateWhenOkClicked = template.UpdateWhenOkClicked;
                UseLinkPageAsDefault = template.UseLinkPageAsDefault;
            }

            /// <summary>
            /// Set by the Version constructors and by Version's deserialization callback; not
            /// written to XML.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public Version ParentVersion { get; set; }

            /// <summary>
            /// Set by the constructor that takes Templates; not written to XML.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public Templates ParentTemplates { get; set; }
        }
}
