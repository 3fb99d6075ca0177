/*
 * A configuration storage kept in the registry: the root under Software\Company\Application of
 * HKEY_CURRENT_USER, or of HKEY_LOCAL_MACHINE when StoreInLocalMachine, and each child storage in a
 * subkey of its parent's key named after it. A write raises ConfigPropertyChanging, saves only when
 * no handler prevented it, then raises ConfigPropertyChanged.
 */
using Microsoft.Win32;

namespace FSLib.Windows.Config
{
    /// <summary>
    /// 保存在注册表中的配置存储
    /// </summary>
    public class RegistryConfigStorage : ConfigStorage, IConfigStorage
    {
        public RegistryConfigStorage(ConfigStorageAttribute config)
            : base(config)
        {
            KeyPath = "Software\\" + CompanyName + "\\" + ApplicationName;
        }

        public RegistryConfigStorage(RegistryConfigStorage parent, string name)
            : base(parent, name)
        {
            CompanyName = parent.CompanyName;
            ApplicationName = parent.ApplicationName;
            StoreInLocalMachine = parent.StoreInLocalMachine;
            Writable = parent.Writable;
            KeyPath = parent.KeyPath + "\\" + name;
        }

        /// <summary>
        /// 注册表项相对于根项的路径
        /// </summary>
        public string KeyPath { get; private set; }

        private RegistryKey RootKey
        {
            get { return StoreInLocalMachine ? Registry.LocalMachine : Registry.CurrentUser; }
        }

        public object GetValue(string name, object defaultValue)
        {
            using (RegistryKey key = RootKey.OpenSubKey(KeyPath))
            {
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }

        public void SetValue(string name, object value)
        {
            ConfigPropertyChangedEventArgs ea = new ConfigPropertyChangedEventArgs(name, value);
            if (!OnConfigPropertyChanging(ea)) return;
            using (RegistryKey key = RootKey.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value);
            }
            OnConfigPropertyChanged(ea);
        }

        public IConfigStorage OpenSubStorage(string name)
        {
            IConfigStorage opened;
            if (OpenedSubStorages.TryGetValue(Path + "/" + name, out opened)) return opened;
            return new RegistryConfigStorage(this, name);
        }
    }
}
