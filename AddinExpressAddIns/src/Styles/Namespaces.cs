// Namespaces that the panes import and take no type from.
namespace AddinExpress.AddIns.Styles.Controls { internal static class NamespacePlaceholder { } }
namespace AddinExpress.AddIns.Styles.Painters { internal static class NamespacePlaceholder { } }
namespace AddinExpress.AddIns.Styles.Paramitrics { internal static class NamespacePlaceholder { } }
namespace AddinExpress.AddIns.Styles.Painters.ControlParts { internal static class NamespacePlaceholder { } }
namespace AddinExpress.AddIns.Styles.Painters.ControlParts.Paramitrics { internal static class NamespacePlaceholder { } }
