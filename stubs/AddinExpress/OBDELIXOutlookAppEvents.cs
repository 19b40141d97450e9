// Stand-in for the add-in framework's Outlook application events component (AddinExpress.MSO).
using System;
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>
    /// Events are raised only through the internal Raise methods, which OBDELIXOutlookHost calls on
    /// every events component in the connected module's container. Each Raise method passes its
    /// arguments to OBDELIXAddinModule.Fire, and RaiseReply uses its flag to choose between
    /// ItemReplyAll and ItemReply.
    /// </summary>
    public delegate void OBDELIXOlInspectorActivate_EventHandler(object sender, object inspector, string folderName);
    public delegate void OBDELIXOlItemSend_EventHandler(object sender, OBDELIXOlItemSendEventArgs e);
    public delegate void OBDELIXOlObject_EventHandler(object sender, object source);
    public delegate void OBDELIXOlObjects_EventHandler(object sender, object item, object source);

    public class OBDELIXOlItemSendEventArgs : EventArgs
    {
        public OBDELIXOlItemSendEventArgs(object item) { Item = item; }
        public object Item { get; private set; }
        public bool Cancel { get; set; }
    }

    public class OBDELIXOutlookAppEvents : Component
    {
        // Which event groups to handle; the stand-in raises every event whatever it says.
        public class HandledOutlookEvents
        {
            public HandledOutlookEvents(bool first, bool second) { }
        }

        public OBDELIXOutlookAppEvents(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public HandledOutlookEvents HandleEvents { get; set; }

        public event OBDELIXEvents_EventHandler Startup;
        public event OBDELIXEvents_EventHandler Quit;
        public event OBDELIXOlInspectorActivate_EventHandler InspectorActivate;
        public event OBDELIXOlItemSend_EventHandler ItemSend;
        // (sender, item, explorer)
        public event OBDELIXOlObjects_EventHandler ExplorerInlineResponseEx;
        // (sender, explorer)
        public event OBDELIXOlObject_EventHandler ExplorerInlineResponseCloseEx;
        // (sender, explorer)
        public event OBDELIXOlObject_EventHandler ExplorerSelectionChange;
        // (sender, item, response)
        public event OBDELIXOlObjects_EventHandler ItemReply;
        public event OBDELIXOlObjects_EventHandler ItemReplyAll;

        internal void RaiseStartup() { OBDELIXAddinModule.Fire(Startup, this, EventArgs.Empty); }
        internal void RaiseQuit() { OBDELIXAddinModule.Fire(Quit, this, EventArgs.Empty); }
        internal void RaiseInspectorActivate(object inspector, string folderName) { OBDELIXAddinModule.Fire(InspectorActivate, this, inspector, folderName); }
        internal void RaiseItemSend(OBDELIXOlItemSendEventArgs e) { OBDELIXAddinModule.Fire(ItemSend, this, e); }
        internal void RaiseInlineResponse(object explorer, object item) { OBDELIXAddinModule.Fire(ExplorerInlineResponseEx, this, item, explorer); }
        internal void RaiseInlineResponseClose(object explorer) { OBDELIXAddinModule.Fire(ExplorerInlineResponseCloseEx, this, explorer); }
        internal void RaiseSelectionChange(object explorer) { OBDELIXAddinModule.Fire(ExplorerSelectionChange, this, explorer); }
        internal void RaiseReply(object item, object response, bool replyAll) { OBDELIXAddinModule.Fire(replyAll ? ItemReplyAll : ItemReply, this, item, response); }
    }
}
