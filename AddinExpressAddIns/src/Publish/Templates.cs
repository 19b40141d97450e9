/*
 * Holds the update message templates for add-ins, one Message per add-in code, bound to an XML
 * document whose root element is "template". Lookups go through GetMessageByAddinCode, which
 * returns the stored message or adds a placeholder, writes the whole set back to the path given to
 * SetFilePath and then waits on the console for the user. SetFilePath should therefore be called
 * before any lookup that can miss. FillTemplates seeds a fixed list of entries, and
 * OnDeserialization restores each message's link back to this container.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AddinExpress.AddIns.Publish
{
	/// <summary>
	/// IsNullable false and an empty Namespace give a bare, non-nil root element named "template"
	/// when written by XmlSerializer.
	/// </summary>
	[XmlRootAttribute("template", Namespace="", IsNullable=false)]
	public class Templates : System.Runtime.Serialization.IDeserializationCallback
	{
		/// <summary>
		/// Stays empty until SetFilePath runs; as a private field it is not part of the XML written
		/// by XmlSerializer, so it must be set again after each load.
		/// </summary>
		string filePath = string.Empty;
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to build the object during
		/// deserialization.
		/// </summary>
		public Templates()
		{
			// Starting with an empty list means Find and Add in the other methods never run
			// against a null collection on a freshly built instance.
			this.Messages = new List<Message>();
		}

		/// <summary>
		/// XmlElement on a list writes each item as a repeated "message" element directly under the
		/// root, with no wrapping collection element.
		/// </summary>
		[XmlElement("message")]
		public List<Message> Messages
		{
			get;
			set;
		}

		/// <summary>
		/// Implemented explicitly, so it is only reachable through the interface; it depends on the
		/// loading code invoking the callback once Messages is filled.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
		{
			// Throws if Messages has been set to null, since the loop enumerates it directly.
			foreach (var message in Messages)
			{
				// Gives every loaded message the back-reference that the Message(this) constructor
				// calls elsewhere in this class pass in.
				message.ParentTemplates = this;
			}
		}

		/// <summary>
		/// Returns the first message whose AddinCode equals the argument, creating and persisting
		/// one on a miss, so the result is never null.
		/// </summary>
		public Message GetMessageByAddinCode(string addinCode)
		{
			// String == is an ordinal, case-sensitive comparison, so "XL-Suite" does not match
			// "xl-suite"; if duplicates exist, only the first in list order is returned.
			Message message = this.Messages.Find(item => item.AddinCode == addinCode);

			//insert new message if message not found

			if (message == null)
			{
				// The new entry receives only its code here; its user text and links must be
				// filled in by editing the saved file.
				message = new Message(this)
				{
					AddinCode = addinCode
				};
				// Adding before saving makes the placeholder part of the written file, and a later
				// call with the same code finds it instead of creating another.
				this.Messages.Add(message);

				// Writes the whole container, existing messages included, to the path stored by
				// SetFilePath.
				ReadWriteSerializeHelper.SaveToFile(this.filePath, true, this);

				// The add-in code is appended directly after the warning text.
				System.Console.WriteLine("Warning! New template message was created." + addinCode);
				System.Console.WriteLine("Please edit message data and rerun publishing. [Press Enter to continue]");
				// Blocks until a line is read from standard input, so an unattended run stops here
				// whenever a code is missing.
				System.Console.ReadLine();
			}

			// On a miss this is the freshly added placeholder, not a fully filled template.
			return message;
		}

		/// <summary>
		/// Appends 21 fixed entries, 15 with codes prefixed "xl-" and 6 prefixed "ol-", each with a
		/// UserMessage holding a {0} placeholder, page and file links, and UpdateWhenOkClicked set
		/// to false. Existing items are neither cleared nor checked, so calling this on a populated
		/// list adds duplicate codes, and lookups then see only the earlier copy. Nothing is saved
		/// here; persisting the result is left to the caller.
		/// </summary>
		public void FillTemplates()
		{
			//Ultimate Suite for Excel:    xl-suite
			this.Messages.Add(new Message(this)
			{

				AddinCode = "xl-suite",
				UserMessage = "Ultimate Suite {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/excel-collection.php?r1=download-update&r2=xl-suite&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-suite&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Excel Merge Tables wizard: xl-merge-tables-excel
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-merge-tables-excel",
				UserMessage = "Merge Tables Wizard {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-merge-tables-excel&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-merge-tables-excel&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Duplicate Remover for Excel:         xl-duplicate-remover-excel
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-duplicate-remover-excel",
				UserMessage = "Duplicate Remover {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-duplicate-remover-excel&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-duplicate-remover-excel&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Consolidate Worksheets wizard:       xl-consolidate-worksheets
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-consolidate-worksheets",
				UserMessage = "Consolidate Worksheets Wizard {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-consolidate-worksheets&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-consolidate-worksheets&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Combine Rows wizard:                 xl-combine-rows-wizard
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-combine-rows-wizard",
				UserMessage = "Combine Rows Wizard {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-combine-rows-wizard&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-combine-rows-wizard&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Cell Cleaner:                        xl-cell-cleaner
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-cell-cleaner",
				UserMessage = "Cell Cleaner {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-cell-cleaner&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-cell-cleaner&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Random Generator:                    xl-random-generator
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-random-generator",
				UserMessage = "Random Generator {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-random-generator&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-random-generator&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Merge Cells wizard:                  xl-merge-cells-wizard
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-merge-cells-wizard",
				UserMessage = "Merge Cells {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-merge-cells-wizard&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-merge-cells-wizard&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Quick Tools:                         xl-quick-tools
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-quick-tools",
				UserMessage = "Quick Tools {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-quick-tools&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-quick-tools&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Random Sorter:                       xl-random-sorter
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-random-sorter",
				UserMessage = "Random Sorter {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-random-sorter&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-random-sorter&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Advanced Find & Replace:             xl-find-replace
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-find-replace",
				UserMessage = "Advanced Find & Replace {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-find-replace&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-find-replace&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Fuzzy Duplicate Finder:              xl-fuzzy-duplicates-finder
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-fuzzy-duplicates-finder",
				UserMessage = "Fuzzy Duplicate Finder {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-fuzzy-duplicates-finder&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-fuzzy-duplicates-finder&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Split Names:                         xl-split-names
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-split-names",
				UserMessage = "Split Names {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-split-names&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-split-names&f=check-update",
				UpdateWhenOkClicked = false
			});


			//Split Table wizard:                          xl-split-table-wizard
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-split-table-wizard",
				UserMessage = "Split Table Wizard {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-split-table-wizard&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-split-table-wizard&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Workbook Manager:                    xl-workbook-manager
			this.Messages.Add(new Message(this)
			{
				AddinCode = "xl-workbook-manager",
				UserMessage = "Workbook Manager {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-workbook-manager&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-workbook-manager&f=check-update",
				UpdateWhenOkClicked = false
			});


			//Auto BCC/CC:                         ol-auto-bcc
			this.Messages.Add(new Message(this)
			{
				AddinCode = "ol-auto-bcc",
				UserMessage = "Auto BCC/CC {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-auto-bcc&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-auto-bcc&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Template Phrases:                    ol-template-phrases
			this.Messages.Add(new Message(this)
			{
				AddinCode = "ol-template-phrases",
				UserMessage = "Template Phrases {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-template-phrases&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-template-phrases&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Silent BCC:                 			 ol-silent-bcc
			this.Messages.Add(new Message(this)
			{
				AddinCode = "ol-silent-bcc",
				UserMessage = "Silent BCC {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-silent-bcc&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-silent-bcc&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Outgoing Email Checker:              ol-outgoing-email-checker
			this.Messages.Add(new Message(this)
			{
				AddinCode = "ol-outgoing-email-checker",
				UserMessage = "Outgoing Email Checker {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-outgoing-email-checker&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-outgoing-email-checker&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Smart Contacts Manager:              ol-smart-contacts
			this.Messages.Add(new Message(this)
			{
				AddinCode = "ol-smart-contacts",
				UserMessage = "Smart Contacts {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-smart-contacts&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-smart-contacts&f=check-update",
				UpdateWhenOkClicked = false
			});

			//Sender's Time Zone PRO (shared between Outlook and Word): ol-sender-timezone
			this.Messages.Add(new Message(this)
			{
				AddinCode = "ol-sender-timezone",
				UserMessage = "Sender's Time Zone {0} is now available.",
				UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-sender-timezone&r3=check-update",
				UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-sender-timezone&f=check-update",
				UpdateWhenOkClicked = false
			});
		}
		/// <summary>
		/// Must run before a GetMessageByAddinCode call that misses, otherwise the save in that
		/// method uses the initial empty path.
		/// </summary>
		public void SetFilePath(string autoUpdateMessageTemplatesPath)
		{
			// The path is stored as given, with no validation; it is only read when a missing
			// message triggers a save.
			this.filePath = autoUpdateMessageTemplatesPath;
		}
	}
}
