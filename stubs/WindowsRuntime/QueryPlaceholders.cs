// TEMPORARY stand-in placeholders for branch query: replaced by branch xaml's real Windows.UI.Xaml/Popups types (delete this file when merging both).
namespace Windows.UI.Xaml
{
    public class DependencyObject { }

    public class DependencyProperty { }

    public class FrameworkElement : DependencyObject
    {
        public Windows.UI.Xaml.Data.BindingExpression GetBindingExpression(DependencyProperty dp) => null;
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class ItemsPresenter : FrameworkElement { }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    internal static class QueryPlaceholder { }
}

namespace Windows.UI.Xaml.Data
{
    public class BindingExpression
    {
        public void UpdateSource() { }
    }
}

namespace Windows.UI.Xaml.Input
{
    public static class FocusManager
    {
        public static object GetFocusedElement() => null;
    }
}

namespace Windows.UI.Xaml.Media
{
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference) => 0;
        public static DependencyObject GetChild(DependencyObject reference, int childIndex) => null;
        public static DependencyObject GetParent(DependencyObject reference) => null;
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    internal static class QueryPlaceholder { }
}

namespace Windows.UI.Xaml.Navigation
{
    internal static class QueryPlaceholder { }
}

namespace Windows.UI.Xaml.Shapes
{
    public class Rectangle : FrameworkElement { }
}

namespace Windows.UI.Popups
{
    internal static class QueryPlaceholder { }
}
