/*
 * How often an update check is due.
 */
namespace FSLib.Windows.Studio
{
    /// <summary>
    /// 检查更新的周期
    /// </summary>
    public enum UpdateInterval
    {
        /// <summary>从不检查</summary>
        Never,
        /// <summary>每次启动时检查</summary>
        OnStartup,
        /// <summary>每天检查</summary>
        EveryDay,
        /// <summary>每周检查</summary>
        EveryWeek
    }
}
