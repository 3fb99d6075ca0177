/*
 * Declares one settings storage of the application on its entry assembly: the name it is opened
 * by, the company and application it belongs to, whether it is kept per user, and the factory that
 * creates it. Its string form names the scope, company and application, and is the root storage's
 * Path.
 */
using System;

namespace FSLib.Windows.Config
{
    /// <summary>
    /// 声明应用程序的配置存储
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ConfigStorageAttribute : Attribute
    {
        /// <summary>
        /// 声明配置存储
        /// </summary>
        /// <param name="name">存储名称</param>
        /// <param name="storageFactoryType">创建存储的类型，实现 <see cref="IConfigStorageFactory"/></param>
        public ConfigStorageAttribute(string name, Type storageFactoryType)
        {
            Name = name;
            StorageFactoryType = storageFactoryType;
            SavePerUser = true;
        }

        /// <summary>
        /// 存储名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 应用程序名称
        /// </summary>
        public string ApplicationName { get; set; }
        /// <summary>
        /// 是否为每个用户单独保存
        /// </summary>
        public bool SavePerUser { get; set; }
        /// <summary>
        /// 创建存储的类型
        /// </summary>
        public Type StorageFactoryType { get; set; }

        /// <summary>
        /// 打开此声明的存储
        /// </summary>
        public IConfigStorage OpenStorage()
        {
            IConfigStorageFactory factory = (IConfigStorageFactory)Activator.CreateInstance(StorageFactoryType);
            return factory.OpenStorage(this);
        }

        public override string ToString()
        {
            return string.Format("{0}/{1}/{2}", SavePerUser ? "CurrentUser" : "LocalMachine", CompanyName, ApplicationName);
        }
    }

    /// <summary>
    /// 创建配置存储
    /// </summary>
    public interface IConfigStorageFactory
    {
        IConfigStorage OpenStorage(ConfigStorageAttribute configInfo);
    }

    /// <summary>
    /// 配置存储
    /// </summary>
    public interface IConfigStorage
    {
        string Path { get; }
        string Name { get; }
        IConfigStorage Parent { get; }
        string CompanyName { get; }
        string ApplicationName { get; }
        bool StoreInLocalMachine { get; }
        bool Writable { get; }
        event EventHandler<ConfigPropertyChangedEventArgs> ConfigPropertyChanging;
        event EventHandler<ConfigPropertyChangedEventArgs> ConfigPropertyChanged;

        /// <summary>
        /// 读取指定名称的值，不存在时返回 defaultValue
        /// </summary>
        object GetValue(string name, object defaultValue);
        /// <summary>
        /// 写入指定名称的值
        /// </summary>
        void SetValue(string name, object value);
        /// <summary>
        /// 打开指定名称的子存储
        /// </summary>
        IConfigStorage OpenSubStorage(string name);
    }

    /// <summary>
    /// 配置值变化的事件数据
    /// </summary>
    public class ConfigPropertyChangedEventArgs : EventArgs
    {
        public ConfigPropertyChangedEventArgs(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// 值的名称
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 要写入的值
        /// </summary>
        public object Value { get; private set; }
        /// <summary>
        /// 设置为 true 时不保存此值
        /// </summary>
        public bool PreventSaving { get; set; }
    }
}
