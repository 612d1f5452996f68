// Namespaces the add-ins import but take nothing from. A namespace is seen in an assembly only
// through a type in it, hence the empty NamespaceDoc classes.
namespace AddinExpress.Addins.Common.Localization { internal static class NamespaceDoc { } }
namespace AddinExpress.AddIns.Common.Controls { internal static class NamespaceDoc { } }
namespace AddinExpress.AddIns.Common.Data { internal static class NamespaceDoc { } }
namespace AddinExpress.AddIns.Common.Security { internal static class NamespaceDoc { } }
namespace AddinExpress.AddIns.Common.Views { internal static class NamespaceDoc { } }
namespace AddinExpress.AddIns.Constants { internal static class NamespaceDoc { } }
