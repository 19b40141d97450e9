// Namespaces that the panes import and take no type from.
namespace AddinExpress.AddIns.ObdelixControls.Picker { internal static class NamespacePlaceholder { } }
namespace AddinExpress.AddIns.Seller { internal static class NamespacePlaceholder { } }
namespace AddinExpress.AddIns.Utility { internal static class NamespacePlaceholder { } }
