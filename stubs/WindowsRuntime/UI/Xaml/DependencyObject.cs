// Stand-in for the Windows Runtime XAML property system: dependency objects and properties with a per-instance value store.
using System;
using System.Collections.Generic;
using System.Reflection;
using Windows.UI.Core;
using Windows.UI.Xaml.Data;

namespace Windows.UI.Xaml
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public sealed class DependencyPropertyChangedEventArgs
    {
        internal DependencyPropertyChangedEventArgs(DependencyProperty property, object oldValue, object newValue)
        {
            Property = property; OldValue = oldValue; NewValue = newValue;
        }
        public DependencyProperty Property { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }
        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            DefaultValue = defaultValue; PropertyChangedCallback = propertyChangedCallback;
        }
        public object DefaultValue { get; }
        public PropertyChangedCallback PropertyChangedCallback { get; }
    }

    public sealed class DependencyProperty
    {
        private static readonly Dictionary<(Type, string), DependencyProperty> Registered = new Dictionary<(Type, string), DependencyProperty>();
        private readonly object _default;

        private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata, bool attached)
        {
            Name = name; PropertyType = propertyType; OwnerType = ownerType; Metadata = metadata; IsAttached = attached;
            // A null default of a value-typed property reads as that type's default value.
            _default = metadata?.DefaultValue ?? (propertyType.IsValueType && Nullable.GetUnderlyingType(propertyType) == null
                ? Activator.CreateInstance(propertyType) : null);
        }

        public static object UnsetValue { get; } = new object();
        internal string Name { get; }
        internal Type PropertyType { get; }
        internal Type OwnerType { get; }
        internal PropertyMetadata Metadata { get; }
        internal bool IsAttached { get; }
        internal object DefaultValue => _default;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata) =>
            Add(new DependencyProperty(name, propertyType, ownerType, typeMetadata, false));

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata) =>
            Add(new DependencyProperty(name, propertyType, ownerType, defaultMetadata, true));

        private static DependencyProperty Add(DependencyProperty dp)
        {
            lock (Registered) Registered[(dp.OwnerType, dp.Name)] = dp;
            return dp;
        }

        /// <summary>The property of that name registered by the type or one of its bases (the static field first, then the registry).</summary>
        internal static DependencyProperty Find(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name + "Property", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null && field.FieldType == typeof(DependencyProperty))
                {
                    global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    if (field.GetValue(null) is DependencyProperty dp) return dp;
                }
                lock (Registered)
                    if (Registered.TryGetValue((t, name), out var r)) return r;
            }
            return null;
        }

        public override string ToString() => OwnerType.Name + "." + Name;
    }

    /// <summary>
    /// There is no ClearValue, so a local value, once set, cannot be removed as the Windows Runtime
    /// DependencyObject allows.
    /// </summary>
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();
        private Dictionary<DependencyProperty, BindingExpression> _bindings;

        /// <summary>
        /// This is always the main dispatcher here, while in the Windows Runtime it is the
        /// dispatcher of the thread that created the object.
        /// </summary>
        public CoreDispatcher Dispatcher => CoreDispatcher.Main;

        /// <summary>Raised after any dependency property value changed (used by bindings).</summary>
        internal event Action<DependencyObject, DependencyProperty, object, object> ValueChanged;

        /// <summary>
        /// Only a local value or the property's default is seen; the Windows Runtime also takes
        /// values from styles, templates and animations, ranked by precedence.
        /// </summary>
        public object GetValue(DependencyProperty dp)
        {
            if (_values.TryGetValue(dp, out var value)) return value;
            return GetDefaultValue(dp);
        }

        internal virtual object GetDefaultValue(DependencyProperty dp) => dp.DefaultValue;

        internal bool HasLocalValue(DependencyProperty dp) => _values.ContainsKey(dp);

        public object ReadLocalValue(DependencyProperty dp) => _values.TryGetValue(dp, out var v) ? v : DependencyProperty.UnsetValue;

        public void SetValue(DependencyProperty dp, object value)
        {
            // A value set in code replaces a one-way binding; a two-way binding passes it back to its source.
            if (_bindings != null && _bindings.TryGetValue(dp, out var binding) && !binding.IsUpdatingTarget
                && binding.ParentBinding.Mode != BindingMode.TwoWay)
            {
                _bindings.Remove(dp);
                binding.Detach();
            }
            SetValueCore(dp, value);
        }

        internal void SetValueCore(DependencyProperty dp, object value)
        {
            var old = GetValue(dp);
            _values[dp] = value;
            if (!Equals(old, value)) Changed(dp, old, value);
        }

        internal void Changed(DependencyProperty dp, object old, object value)
        {
            OnPropertyChanged(dp, old, value);
            dp.Metadata?.PropertyChangedCallback?.Invoke(this, new DependencyPropertyChangedEventArgs(dp, old, value));
            ValueChanged?.Invoke(this, dp, old, value);
        }

        /// <summary>Hook for the stand-in's own controls (raise their events, rebuild generated content).</summary>
        internal virtual void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue) { }

        internal void SetBinding(DependencyProperty dp, BindingExpression expression)
        {
            _bindings ??= new Dictionary<DependencyProperty, BindingExpression>();
            if (_bindings.TryGetValue(dp, out var old)) old.Detach();
            _bindings[dp] = expression;
        }

        internal BindingExpression GetBinding(DependencyProperty dp) =>
            _bindings != null && _bindings.TryGetValue(dp, out var b) ? b : null;

        /// <summary>Every binding targeting this object, plain properties included.</summary>
        internal List<BindingExpression> AllBindings { get; } = new List<BindingExpression>();
    }
}
