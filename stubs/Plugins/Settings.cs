// Stand-in for the Plugin.Settings package (Xam.Plugins.Settings): the calls the app makes,
// answered from an in-memory store that lives as long as the process.
using System;
using System.Collections.Generic;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Keeps each setting in one process-lifetime dictionary under the file name, a slash and the
    /// key, so a null and an empty file name share one store, as "/token" for the key token; a
    /// value stored under another type reads back as the default.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);

        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);

        int GetValueOrDefault(string key, int defaultValue, string fileName = null);

        DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);

        bool AddOrUpdateValue(string key, bool value, string fileName = null);

        bool AddOrUpdateValue(string key, int value, string fileName = null);

        bool AddOrUpdateValue(string key, DateTime value, string fileName = null);

        void Remove(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new InMemorySettings();

        /// <summary>
        /// Values are kept per file name; a null file name is the default store.
        /// </summary>
        private class InMemorySettings : ISettings
        {
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

            public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

            public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

            public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

            public DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

            public bool AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value, fileName);

            public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Set(key, value, fileName);

            public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value, fileName);

            public bool AddOrUpdateValue(string key, DateTime value, string fileName = null) => Set(key, value, fileName);

            public void Remove(string key, string fileName = null)
            {
                lock (_values)
                {
                    _values.Remove(fileName + "/" + key);
                }
            }

            private T Get<T>(string key, T defaultValue, string fileName)
            {
                lock (_values)
                {
                    return _values.TryGetValue(fileName + "/" + key, out var value) && value is T typed ? typed : defaultValue;
                }
            }

            private bool Set(string key, object value, string fileName)
            {
                lock (_values)
                {
                    _values[fileName + "/" + key] = value;
                }
                return true;
            }
        }
    }
}
