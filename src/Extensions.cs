/*
 * Extension methods on strings and sequences that the library's classes call.
 */
using System;
using System.Collections.Generic;

namespace FSLib.Windows
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// 判断两个字符串在忽略大小写时是否相等
        /// </summary>
        public static bool IsIgnoreCaseEqualTo(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 以指定的分隔符连接序列中的字符串
        /// </summary>
        public static string Join(this IEnumerable<string> source, string separator)
        {
            return string.Join(separator, source);
        }

        /// <summary>
        /// 对序列中的每个元素执行指定操作
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
