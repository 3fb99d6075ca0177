/*
 * Base for configuration storage nodes arranged in a tree, each named by a Path whose parts are
 * separated by '/'. A static constructor reads every ConfigStorageAttribute on the entry assembly
 * once, and OpenStorage picks one of them by name and lets it create the storage. Both the root
 * and the child constructors register the new instance in the shared OpenedSubStorages dictionary
 * under its Path. Derived classes can raise the changing and changed events; the result of
 * OnConfigPropertyChanging tells whether saving may go on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace FSLib.Windows.Config
{
    /// <summary>
    /// Provides access to application configuration data sources.
    /// </summary>
    public abstract class ConfigStorage
    {
        static ConfigStorage()
        {
            // Runs once per process before first use, and reads attributes only from the entry
            // assembly.
            _storageList = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(ConfigStorageAttribute), true).Cast<ConfigStorageAttribute>().ToArray();
            // Shared by every storage in the process and keyed by Path, so two storages with the
            // same Path cannot both be constructed.
            OpenedSubStorages = new Dictionary<string, IConfigStorage>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigStorage"/> class.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public ConfigStorage(ConfigStorageAttribute config)
        {
            Parent = null;
            Name = "";
            // Machine-wide storage is the opposite of the attribute's SavePerUser flag.
            StoreInLocalMachine = !config.SavePerUser;
            CompanyName = config.CompanyName;
            ApplicationName = config.ApplicationName;
            this.Writable = true;
            // The root's Path is the attribute's string form, and children extend it with "/name".
            Path = config.ToString();
            // Dictionary.Add throws ArgumentException when a storage with this Path is already
            // registered, so a root can be created only once while its entry remains.
            OpenedSubStorages.Add(Path, this as IConfigStorage);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigStorage"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">The name.</param>
        /// <exception cref="System.ArgumentNullException">parent</exception>
        /// <exception cref="System.ArgumentException">parent</exception>
        public ConfigStorage(IConfigStorage parent, string name)
        {
            // Both checks run before any property is set or the instance is registered.
            if (parent == null)
            {
                throw new ArgumentNullException("parent", "parent is null.");
            }
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name is null or empty.", "name");
            }
            // This constructor sets only Parent, Name and Path; Writable, StoreInLocalMachine,
            // CompanyName and ApplicationName keep their defaults unless a derived class sets
            // them.
            Parent = parent;
            Name = name;
            // A child named "ui" under a parent whose Path is "App" gets "App/ui", and deeper
            // children keep appending.
            Path = parent.Path + "/" + name;
            // Registers under the full path, so creating the same child twice throws from
            // Dictionary.Add.
            OpenedSubStorages.Add(Path, this as IConfigStorage);
        }

        /// <summary>
        /// Gets a value indicating whether the storage is kept for the local machine instead of per user.
        /// </summary>
        /// <value>
        /// <c>true</c> if [store in local machine]; otherwise, <c>false</c>.
        /// </value>
        public bool StoreInLocalMachine { get; protected set; }
        /// <summary>
        /// Gets the name of the company associated with the current application.
        /// </summary>
        public string CompanyName { get; protected set; }
        /// <summary>
        /// Gets the name of the current application.
        /// </summary>
        public string ApplicationName { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether this instance is writable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is writable; otherwise, <c>false</c>.
        /// </value>
        public bool Writable { get; protected set; }
        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        public IConfigStorage Parent { get; internal set; }
        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>
        /// The path split by '/'.
        /// </value>
        public string Path { get;private set; }
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the name of the instance of configstorage.
        /// </summary>
        public string InstanceName { get; private set; }

        /// <summary>
        /// Gets the opened sub storages.
        /// Dictionary.Key is the <see cref="Path"/> string of this instance,
        /// Dictionary.Value is the instance of this instance.
        /// </summary>
        /// <value>
        /// The sub storages.
        /// </value>
        public static Dictionary<string, IConfigStorage> OpenedSubStorages { get; private set; }

        /// <summary>
        /// Filled once by the static constructor; OpenStorage falls back to its first entry.
        /// </summary>
        private static readonly ConfigStorageAttribute[] _storageList;
        /// <summary>
        /// Opens the storage.
        /// </summary>
        /// <param name="instanceName">Name of the instance.</param>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">SR.ConfigStorage_NoStorageDefined</exception>
        public static IConfigStorage OpenStorage(string instanceName)
        {
            // Matches Name against instanceName with IsIgnoreCaseEqualTo. An unknown name falls
            // back to the first declared storage, and only an empty list throws.
            ConfigStorageAttribute attr = _storageList.FirstOrDefault(s => s.Name.IsIgnoreCaseEqualTo(instanceName));
            if (attr == null)
            {
                if (_storageList.Length == 0)
                {
                    throw new InvalidOperationException(SR.ConfigStorage_NoStorageDefined);
                }
                attr = _storageList[0];
            }
            // Creating the storage is left to the chosen attribute's OpenStorage.
            return attr.OpenStorage();
        }
        /// <summary>
        /// Gets all storages.
        /// </summary>
        /// <returns></returns>
        public static ConfigStorageAttribute[] GetAllStorages()
        {
            // Returns the cached array itself, so callers that replace its elements change what
            // OpenStorage sees.
            return _storageList;
        }

        /// <summary>
        /// Occurs when [config property changed].
        /// </summary>
        public event EventHandler<ConfigPropertyChangedEventArgs> ConfigPropertyChanged;
        /// <summary>
        /// Raises the <see cref="ConfigPropertyChanged" /> event.
        /// </summary>
        /// <param name="ea">The <see cref="ConfigPropertyChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnConfigPropertyChanged(ConfigPropertyChangedEventArgs ea)
        {
            if (ConfigPropertyChanged != null)
            {
                ConfigPropertyChanged(this, ea);
            }
        }

        /// <summary>
        /// Occurs when [config property changing].
        /// </summary>
        public event EventHandler<ConfigPropertyChangedEventArgs> ConfigPropertyChanging;
        /// <summary>
        /// Raises the <see cref="ConfigPropertyChanging" /> event.
        /// </summary>
        /// <param name="ea">The <see cref="ConfigPropertyChangedEventArgs" /> instance containing the event data.</param>
        protected virtual bool OnConfigPropertyChanging(ConfigPropertyChangedEventArgs ea)
        {
            // Handlers run first and can set PreventSaving on the shared args. The method returns
            // false when that flag ends up set, and true when no handler is attached unless the
            // args already prevent saving.
            if (ConfigPropertyChanging != null)
            {
                ConfigPropertyChanging(this, ea);
            }
            return !ea.PreventSaving;
        }
    }
}
