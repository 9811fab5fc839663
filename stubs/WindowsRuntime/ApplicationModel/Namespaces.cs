// Stand-in: namespaces the code imports without using anything from them.
namespace Windows.ApplicationModel.Resources.Core
{
    internal static class NamespacePlaceholder { }
}

namespace Windows.UI.Notifications
{
    internal static class NamespacePlaceholder { }
}
