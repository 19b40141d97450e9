using System;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;

namespace AddinExpress.AddIns.Common
{
    public class obdelixExplorerSelectionChangeEventArgs : EventArgs
    {
        public obdelixExplorerSelectionChangeEventArgs(Explorer explorer, Selection selection, object firstItem)
        {
            this.Explorer = explorer;
            this.Selection = selection;
            this.FirstItem = firstItem;
        }

        public Explorer Explorer { get; private set; }

        public Selection Selection { get; private set; }

        /// <summary>
        /// The first selected item, or null when nothing is selected.
        /// </summary>
        public object FirstItem { get; private set; }
    }

    public class obdelixItemActionEventArgs : EventArgs
    {
        public obdelixItemActionEventArgs(string itemEntryID, object response)
        {
            this.ItemEntryID = itemEntryID;
            this.Response = response;
        }

        /// <summary>
        /// The entry ID of the item acted on (for a reply: the original).
        /// </summary>
        public string ItemEntryID { get; private set; }

        /// <summary>
        /// The new item the action created (for a reply: the response).
        /// </summary>
        public object Response { get; private set; }
    }

    /// <summary>
    /// Wraps the module's Outlook events for the add-in: a selection change arrives with the
    /// explorer's selection and its first item already read, a reply with its original's entry ID.
    /// </summary>
    public class obdelixOutlookEvents
    {
        private static obdelixOutlookEvents instance;
        private OBDELIXOutlookAppEvents events;

        public event EventHandler<obdelixExplorerSelectionChangeEventArgs> ExplorerSelectionChange;
        public event EventHandler<obdelixItemActionEventArgs> ProcessReply;
        public event EventHandler<obdelixItemActionEventArgs> ProcessReplyAll;

        public static obdelixOutlookEvents Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// A second call replaces the first instance, whose handlers are unhooked.
        /// </summary>
        public static void Init(OBDELIXOutlookAppEvents events, OBDELIXAddinModule module)
        {
            Dispose();
            instance = new obdelixOutlookEvents();
            instance.events = events;
            events.ExplorerSelectionChange += instance.onExplorerSelectionChange;
            events.ItemReply += instance.onItemReply;
            events.ItemReplyAll += instance.onItemReplyAll;
        }

        public static void Dispose()
        {
            if (instance == null)
            {
                return;
            }
            instance.events.ExplorerSelectionChange -= instance.onExplorerSelectionChange;
            instance.events.ItemReply -= instance.onItemReply;
            instance.events.ItemReplyAll -= instance.onItemReplyAll;
            instance = null;
        }

        private void onExplorerSelectionChange(object sender, object explorer)
        {
            Explorer exp = explorer as Explorer;
            if (exp == null || ExplorerSelectionChange == null)
            {
                return;
            }
            Selection selection = null;
            object firstItem = null;
            try
            {
                selection = exp.Selection;
                if (selection != null && selection.Count > 0)
                {
                    // Outlook collections are 1-based.
                    firstItem = selection[1];
                }
                ExplorerSelectionChange(this, new obdelixExplorerSelectionChangeEventArgs(exp, selection, firstItem));
            }
            finally
            {
                // Released once the handlers have returned: they must not keep these objects.
                obdelixUtils.ReleaseComObject(firstItem);
                obdelixUtils.ReleaseComObject(selection);
            }
        }

        private void onItemReply(object sender, object item, object response)
        {
            raiseItemAction(ProcessReply, item, response);
        }

        private void onItemReplyAll(object sender, object item, object response)
        {
            raiseItemAction(ProcessReplyAll, item, response);
        }

        private void raiseItemAction(EventHandler<obdelixItemActionEventArgs> handler, object item, object response)
        {
            MailItem original = item as MailItem;
            if (handler != null && original != null)
            {
                handler(this, new obdelixItemActionEventArgs(original.EntryID, response));
            }
        }
    }
}
