/*
 * Returns the store already opened under the same key if there is one, otherwise creates a new
 * RegistryConfigStorage for the attribute.
 */
using Microsoft.Win32;

namespace FSLib.Windows.Config
{
    public class RegistryConfigStorageFactory : IConfigStorageFactory
    {
        public IConfigStorage OpenStorage(ConfigStorageAttribute configInfo)
        {
            // The attribute's string form is the lookup key, so attributes that format alike share
            // one store.
            string key = configInfo.ToString();

            if (ConfigStorage.OpenedSubStorages.ContainsKey(key))
                return ConfigStorage.OpenedSubStorages[key];
            else
                return new RegistryConfigStorage(configInfo);
        }
    }
}
