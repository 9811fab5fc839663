// Stand-in for Windows.Storage settings: containers and values kept in a JSON file under the app data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Windows.Foundation.Collections;

namespace Windows.Storage
{
    public enum ApplicationDataCreateDisposition { Always = 0, Existing = 1 }

    public sealed class ApplicationDataContainer
    {
        private readonly ApplicationDataContainer _root;
        private readonly string _file;
        private readonly Dictionary<string, ApplicationDataContainer> _containers = new Dictionary<string, ApplicationDataContainer>();

        private ApplicationDataContainer(ApplicationDataContainer root, string file, string name)
        {
            _root = root ?? this;
            _file = file;
            Name = name;
            Values = new ApplicationDataContainerSettings(_root);
        }

        public string Name { get; }
        public IPropertySet Values { get; }

        public ApplicationDataContainer CreateContainer(string name, ApplicationDataCreateDisposition disposition)
        {
            lock (_root)
            {
                ApplicationDataContainer container;
                if (!_containers.TryGetValue(name, out container))
                {
                    if (disposition == ApplicationDataCreateDisposition.Existing)
                    {
                        throw new Exception("Element not found.");
                    }
                    container = new ApplicationDataContainer(_root, null, name);
                    _containers[name] = container;
                    _root.Save();
                }
                return container;
            }
        }

        public void DeleteContainer(string name)
        {
            lock (_root)
            {
                if (_containers.Remove(name))
                {
                    _root.Save();
                }
            }
        }

        internal static ApplicationDataContainer Load(string file)
        {
            var root = new ApplicationDataContainer(null, file, "");
            if (File.Exists(file))
            {
                root.Read(JsonNode.Parse(File.ReadAllText(file)).AsObject());
            }
            return root;
        }

        private void Read(JsonObject node)
        {
            foreach (var value in node["values"].AsObject())
            {
                ((ApplicationDataContainerSettings)Values).Items[value.Key] = ReadValue(value.Value.AsObject());
            }
            foreach (var child in node["containers"].AsObject())
            {
                var container = new ApplicationDataContainer(_root, null, child.Key);
                container.Read(child.Value.AsObject());
                _containers[child.Key] = container;
            }
        }

        private JsonObject Write()
        {
            var values = new JsonObject();
            foreach (var pair in ((ApplicationDataContainerSettings)Values).Items)
            {
                values[pair.Key] = new JsonObject { ["type"] = pair.Value.GetType().FullName, ["value"] = JsonSerializer.SerializeToNode(pair.Value, pair.Value.GetType()) };
            }
            var containers = new JsonObject();
            foreach (var pair in _containers)
            {
                containers[pair.Key] = pair.Value.Write();
            }
            return new JsonObject { ["values"] = values, ["containers"] = containers };
        }

        private static object ReadValue(JsonObject node)
        {
            Type type = Type.GetType(node["type"].GetValue<string>(), true);
            return node["value"].Deserialize(type);
        }

        internal void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, Write().ToJsonString());
        }
    }

    /// <summary>The values of a container: a missing key reads as null, and every change is saved.</summary>
    public sealed class ApplicationDataContainerSettings : IPropertySet
    {
        private readonly ApplicationDataContainer _root;

        internal ApplicationDataContainerSettings(ApplicationDataContainer root) { _root = root; }

        internal Dictionary<string, object> Items { get; } = new Dictionary<string, object>();

        public object this[string key]
        {
            get { lock (_root) { object value; return Items.TryGetValue(key, out value) ? value : null; } }
            set
            {
                lock (_root)
                {
                    if (value == null)
                    {
                        Items.Remove(key);
                    }
                    else if (value is string || value.GetType().IsPrimitive || value is DateTimeOffset || value is TimeSpan || value is Guid)
                    {
                        // No size or key-length limit is checked here, unlike the real settings
                        // store, which rejects names over 255 characters and values over 8 KB.
                        Items[key] = value;
                    }
                    else
                    {
                        throw new ArgumentException("Data of this type is not supported.", nameof(value));
                    }
                    // Every change rewrites the whole JSON file for the root container, so a value
                    // persists as soon as it is set.
                    _root.Save();
                }
            }
        }

        public void Add(string key, object value)
        {
            lock (_root)
            {
                if (Items.ContainsKey(key))
                {
                    throw new ArgumentException("An item with the same key has already been added.", nameof(key));
                }
                this[key] = value;
            }
        }

        public bool Remove(string key)
        {
            lock (_root)
            {
                bool removed = Items.Remove(key);
                _root.Save();
                return removed;
            }
        }

        public void Clear()
        {
            lock (_root)
            {
                Items.Clear();
                _root.Save();
            }
        }

        public bool ContainsKey(string key) { lock (_root) { return Items.ContainsKey(key); } }
        public bool TryGetValue(string key, out object value) { lock (_root) { return Items.TryGetValue(key, out value); } }
        public ICollection<string> Keys { get { lock (_root) { return new List<string>(Items.Keys); } } }
        public ICollection<object> Values { get { lock (_root) { return new List<object>(Items.Values); } } }
        public int Count { get { lock (_root) { return Items.Count; } } }
        public bool IsReadOnly => false;
        public void Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        public bool Contains(KeyValuePair<string, object> item) { lock (_root) { return ((ICollection<KeyValuePair<string, object>>)Items).Contains(item); } }
        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) { lock (_root) { ((ICollection<KeyValuePair<string, object>>)Items).CopyTo(array, arrayIndex); } }
        public bool Remove(KeyValuePair<string, object> item) => Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { lock (_root) { return new List<KeyValuePair<string, object>>(Items).GetEnumerator(); } }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
