// Stand-in for Windows.UI.Xaml.Data: {Binding} with paths, ElementName, modes and converters, following INotifyPropertyChanged and dependency-property changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Windows.UI.Core;

namespace Windows.UI.Xaml.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);
        object ConvertBack(object value, Type targetType, object parameter, string language);
    }

    /// <summary>
    /// Only OneWay and TwoWay are defined; the Windows Runtime enum also has OneTime (2), so a
    /// binding here cannot be made to read its source just once.
    /// </summary>
    public enum BindingMode { OneWay = 1, TwoWay = 3 }
    /// <summary>
    /// TemplatedParent (1), which the Windows Runtime enum defines, is missing, so Self is the only
    /// relative source a binding can name here.
    /// </summary>
    public enum RelativeSourceMode { None = 0, Self = 2 }

    public class BindingBase : DependencyObject { }

    public sealed class RelativeSource : DependencyObject
    {
        public RelativeSourceMode Mode { get; set; }
    }

    public sealed class PropertyPath : DependencyObject
    {
        public PropertyPath(string path) { Path = path; }
        public string Path { get; }
    }

    /// <summary>
    /// Unlike the Windows Runtime Binding, this one has no Source, FallbackValue, TargetNullValue,
    /// ConverterLanguage or UpdateSourceTrigger, so the source comes only from ElementName,
    /// RelativeSource Self or the data context.
    /// </summary>
    public class Binding : BindingBase
    {
        public PropertyPath Path { get; set; }
        public string ElementName { get; set; }
        public RelativeSource RelativeSource { get; set; }
        public BindingMode Mode { get; set; } = BindingMode.OneWay;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
    }

    /// <summary>One binding in use: reads the source path into the target, and for two-way bindings the target back into the source.</summary>
    public sealed class BindingExpression
    {
        private readonly DependencyObject _targetObject;
        private readonly DependencyProperty _targetProperty;
        private readonly PropertyInfo _targetClrProperty;
        private readonly object _target;
        private readonly Func<string, object> _resolveName;
        private readonly List<Action> _unsubscribe = new List<Action>();
        private object _leaf;
        private string _leafStep;
        private bool _updatingSource, _active;

        private BindingExpression(object target, DependencyProperty dp, PropertyInfo clrProperty, Binding binding, Func<string, object> resolveName)
        {
            _target = target;
            _targetObject = target as DependencyObject;
            _targetProperty = dp;
            _targetClrProperty = clrProperty;
            ParentBinding = binding;
            _resolveName = resolveName;
        }

        public Binding ParentBinding { get; }
        internal bool IsUpdatingTarget { get; private set; }

        private Type TargetType => _targetProperty?.PropertyType ?? _targetClrProperty.PropertyType;

        /// <summary>Binds a target; a dependency-property target is tracked (and may be two-way), a plain property is only set.</summary>
        internal static BindingExpression Create(object target, DependencyProperty dp, PropertyInfo clrProperty, Binding binding, Func<string, object> resolveName, bool activate = true)
        {
            var expression = new BindingExpression(target, dp, clrProperty, binding, resolveName);
            if (target is DependencyObject d)
            {
                if (dp != null) d.SetBinding(dp, expression);
                d.AllBindings.Add(expression);
                d.ValueChanged += expression.Target_ValueChanged;
            }
            if (activate) expression.Activate();
            return expression;
        }

        internal void Activate()
        {
            _active = true;
            Refresh();
        }

        internal void Detach()
        {
            _active = false;
            Unsubscribe();
            if (_targetObject != null) _targetObject.ValueChanged -= Target_ValueChanged;
        }

        private void Target_ValueChanged(DependencyObject sender, DependencyProperty dp, object oldValue, object newValue)
        {
            if (!_active || IsUpdatingTarget) return;
            if (dp == FrameworkElement.DataContextProperty && _targetProperty != FrameworkElement.DataContextProperty && sender == _target
                && ParentBinding.ElementName == null && ParentBinding.RelativeSource == null)
                Refresh();
            else if (dp == _targetProperty && ParentBinding.Mode == BindingMode.TwoWay)
                UpdateSource();
        }

        private object GetSource()
        {
            var b = ParentBinding;
            if (b.ElementName != null) return _resolveName?.Invoke(b.ElementName);
            if (b.RelativeSource?.Mode == RelativeSourceMode.Self) return _target;
            if (_target is FrameworkElement fe)
                return _targetProperty == FrameworkElement.DataContextProperty ? fe.GetDefaultValue(FrameworkElement.DataContextProperty) : fe.DataContext;
            return null;
        }

        /// <summary>Reads the path again and sets the target.</summary>
        internal void Refresh()
        {
            if (!_active || _updatingSource) return;
            if (!CoreDispatcher.Main.HasThreadAccess)
            {
                CoreDispatcher.Main.Post(Refresh);
                return;
            }
            Unsubscribe();
            if (!Walk(GetSource(), out var value)) value = DependencyProperty.UnsetValue;
            try
            {
                if (ParentBinding.Converter != null && value != DependencyProperty.UnsetValue)
                    value = ParentBinding.Converter.Convert(value, TargetType, ParentBinding.ConverterParameter, "");
                if (value == DependencyProperty.UnsetValue)
                    value = _targetProperty != null ? _targetProperty.DefaultValue : null;
                value = XamlLoader.ConvertValue(value, TargetType, null);
                IsUpdatingTarget = true;
                if (_targetProperty != null && _targetObject != null) _targetObject.SetValue(_targetProperty, value);
                else if (value != null || !TargetType.IsValueType) _targetClrProperty.SetValue(_target, value);
            }
            catch (Exception e) when (!(e is Markup.XamlParseException))
            {
                Console.Error.WriteLine("Binding: cannot set " + _target.GetType().Name + "." + (_targetProperty?.Name ?? _targetClrProperty.Name) + " from '" + PathText + "': " + e.Message);
            }
            finally { IsUpdatingTarget = false; }
        }

        private string PathText => ParentBinding.Path?.Path ?? "";

        private static IEnumerable<string> Steps(string path)
        {
            foreach (var part in path.Split('.', StringSplitOptions.RemoveEmptyEntries))
            {
                int bracket = part.IndexOf('[');
                if (bracket < 0) { yield return part; continue; }
                if (bracket > 0) yield return part.Substring(0, bracket);
                foreach (var index in part.Substring(bracket).Split(new[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries))
                    yield return "[" + index;
            }
        }

        private bool Walk(object source, out object value)
        {
            value = source;
            _leaf = null;
            _leafStep = null;
            var steps = Steps(PathText).ToList();
            for (int i = 0; i < steps.Count; i++)
            {
                if (value == null) return false;
                Subscribe(value, steps[i]);
                _leaf = value;
                _leafStep = steps[i];
                if (!TryGet(value, steps[i], out value))
                {
                    Console.Error.WriteLine("Binding: no '" + steps[i] + "' on " + _leaf.GetType().FullName + " (path '" + PathText + "')");
                    return false;
                }
            }
            return true;
        }

        private static bool TryGet(object obj, string step, out object value)
        {
            value = null;
            if (step.StartsWith("["))
            {
                var key = step.Substring(1);
                if (obj is IList list && int.TryParse(key, out int i))
                {
                    if (i < 0 || i >= list.Count) return false;
                    value = list[i];
                    return true;
                }
                var indexer = obj.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1);
                if (indexer == null) return false;
                var arg = XamlLoader.ConvertValue(key, indexer.GetIndexParameters()[0].ParameterType, null);
                value = indexer.GetValue(obj, new[] { arg });
                return true;
            }
            var property = XamlLoader.FindProperty(obj.GetType(), step);
            if (property == null) return false;
            value = property.GetValue(obj);
            return true;
        }

        private void Subscribe(object obj, string step)
        {
            if (step.StartsWith("[") && obj is INotifyCollectionChanged incc)
            {
                NotifyCollectionChangedEventHandler h = (s, e) => Refresh();
                incc.CollectionChanged += h;
                _unsubscribe.Add(() => incc.CollectionChanged -= h);
            }
            if (obj is INotifyPropertyChanged inpc)
            {
                PropertyChangedEventHandler h = (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == step || (step.StartsWith("[") && e.PropertyName == "Item[]"))
                        Refresh();
                };
                inpc.PropertyChanged += h;
                _unsubscribe.Add(() => inpc.PropertyChanged -= h);
            }
            if (obj is DependencyObject d)
            {
                Action<DependencyObject, DependencyProperty, object, object> h = (s, dp, o, n) => { if (dp.Name == step) Refresh(); };
                d.ValueChanged += h;
                _unsubscribe.Add(() => d.ValueChanged -= h);
            }
        }

        private void Unsubscribe()
        {
            foreach (var u in _unsubscribe) u();
            _unsubscribe.Clear();
        }

        /// <summary>Writes the target's value back to the source property (two-way bindings do this on every change).</summary>
        public void UpdateSource()
        {
            if (_leaf == null || _leafStep == null || _targetObject == null || _targetProperty == null) return;
            object value = _targetObject.GetValue(_targetProperty);
            _updatingSource = true;
            try
            {
                if (_leafStep.StartsWith("["))
                {
                    var key = _leafStep.Substring(1);
                    if (_leaf is IList list) list[int.Parse(key, CultureInfo.InvariantCulture)] = Back(value, typeof(object));
                    else
                    {
                        var indexer = _leaf.GetType().GetProperties().First(p => p.GetIndexParameters().Length == 1);
                        indexer.SetValue(_leaf, Back(value, indexer.PropertyType), new[] { XamlLoader.ConvertValue(key, indexer.GetIndexParameters()[0].ParameterType, null) });
                    }
                }
                else
                {
                    var property = XamlLoader.FindProperty(_leaf.GetType(), _leafStep);
                    if (property?.SetMethod != null && property.SetMethod.IsPublic)
                        property.SetValue(_leaf, Back(value, property.PropertyType));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Binding: cannot write back '" + PathText + "': " + e.Message);
            }
            finally { _updatingSource = false; }
        }

        private object Back(object value, Type type)
        {
            if (ParentBinding.Converter != null)
                value = ParentBinding.Converter.ConvertBack(value, type, ParentBinding.ConverterParameter, "");
            return XamlLoader.ConvertValue(value, type, null);
        }
    }
}
