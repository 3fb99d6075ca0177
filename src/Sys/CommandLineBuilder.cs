/*
 * Collects an executable path, ordered actions, named parameters holding one or more values, and
 * switches, then joins them into one command line in which every piece is wrapped in double
 * quotes. Actions, switches and parameter values are each kept free of case-insensitive duplicates
 * as they are added, and empty names are ignored. Build writes the path first, then the actions,
 * then each parameter with its values, then the switches. The options PreferUseSlashForParameter,
 * PreferUseSingleLineForSwitch and ComineSingleValueParameterToName change only the prefix
 * characters and the layout of parameters. For example, path C:\a.exe, action run, parameter url
 * with x and y, and switch v give "C:\a.exe" "run" "/url" "x" "y" "-v". Quotes inside actions and
 * values, and backslashes before them or before the closing quote, are escaped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace FSLib.Windows.Sys
{
    /// <summary>
    /// 命令行构造类
    /// </summary>
    public class CommandLineBuilder
    {
        public CommandLineBuilder(string exePath)
        {
            ExePath = exePath;

            //默认參数都推荐     /parametername "parameter value"
            PreferUseSlashForParameter = true;

            //默认Switch都推荐单杠    -switch
            PreferUseSingleLineForSwitch = true;
        }

        /// <summary>
        /// Leaves ExePath null, so Build starts straight with the actions and the string then
        /// begins with a space.
        /// </summary>
        public CommandLineBuilder()
        {
            //默认參数都推荐     /parametername "parameter value"
            PreferUseSlashForParameter = true;

            //默认Switch都推荐单杠    -switch
            PreferUseSingleLineForSwitch = true;
        }

        /// <summary>
        /// 命令行可执行文件位置
        /// </summary>
        public string ExePath { get; set; }


        private List<string> _actions = new List<string>();
        /// <summary>
        /// 命令行Action，这些action将在开始按顺序显示
        /// </summary>
        public IEnumerable<string> Actions
        {
            get { return _actions; }
        }

        /// <summary>
        /// 添加Action
        /// </summary>
        /// <param name="action"></param>
        public void AddAction(string action)
        {
            //如果该action已经存在，则不重复加入
            if (string.IsNullOrEmpty(action)    ||

                _actions.Contains(action, StringComparer.OrdinalIgnoreCase))
            {
                return;
            }
            _actions.Add(action);
        }
        /// <summary>
        /// 移除Action
        /// </summary>
        /// <param name="action"></param>
        public void RemoveAction(string action)
        {
            if (string.IsNullOrEmpty(action)        ||

                !_actions.Contains(action, StringComparer.OrdinalIgnoreCase))
            {
                return;
            }

            // Find compares without case, so "Run" removes a stored "run".
            _actions.Remove(

                _actions.Find(s => string.Compare(action, s, true)==0)
            );
        }

        /// <summary>
        /// 命令行參数
        /// </summary>
        public IDictionary<string, string[]> Parameters
        {
            get { 
                // Returns a fresh dictionary of arrays, so changes made through it never reach the
                // builder's own lists.
                return _parameters.ToDictionary(
                    s=>s.Key,
                    s=>s.Value.ToArray()
                ); }
        }

        /// <summary>
        /// Keys use the default case-sensitive comparer, so "Url" and "url" are separate
        /// parameters, while values under one key are compared without case.
        /// </summary>
        private Dictionary<string, List<string>> _parameters = new Dictionary<string, List<string>>();

        /// <summary>
        /// 添加參数
        /// </summary>
        /// <param name="paraName">參数名</param>
        /// <param name="paraValue">參数值</param>
        public void AddParameter(string paraName, object paraValue)
        {
            if (string.IsNullOrEmpty(paraName)
                || paraValue == null)
            {
                return;
            }

            List<string> arr = _parameters.ContainsKey(paraName) ?
                _parameters[paraName] : null;
            if (arr == null)
            {
                arr = new List<string>();
                arr.Add(paraValue.ToString());
                _parameters.Add(paraName, arr);
            }
            else
            {
                // The value is stored through ToString, so numbers or other objects appear as
                // their text form.
                string s = paraValue.ToString();
                if (!arr.Contains(s, StringComparer.OrdinalIgnoreCase))
                {
                    arr.Add(s);
                }
            }
        }
        /// <summary>
        /// 移除參数
        /// </summary>
        /// <param name="paraName">參数名</param>
        public void RemoveParameter(string paraName)
        {
            if (string.IsNullOrEmpty(paraName)
                || !_parameters.ContainsKey(paraName)
                )
            {
                return;
            }
            _parameters.Remove(paraName);
        }

        /// <summary>
        /// 移除參数
        /// </summary>
        /// <param name="paraName">參数名</param>
        /// <param name="paraValue">參数值</param>
        public void RemoveParameter(string paraName, string paraValue)
        {
            if (string.IsNullOrEmpty(paraName)
                || string.IsNullOrEmpty(paraValue)
               || !_parameters.ContainsKey(paraName)
                )
            {
                return;
            }

            // Removing the last value leaves an empty list under the key, which Build then skips.
            List<string> arr = _parameters[paraName];
            arr.Remove(arr.Find(s => 
                string.Compare(paraValue, s, true) == 0));

        }



        private List<string> _switches = new List<string>();
        /// <summary>
        /// Exposes the underlying list itself, so items added through it bypass AddSwitch's empty
        /// and duplicate checks.
        /// </summary>
        public IList<string> Switches { get{return _switches;} }

        /// <summary>
        /// 添加一个开关
        /// </summary>
        /// <param name="name"></param>
        public void AddSwitch(string name)
        {
            //如果该开关已经存在，则不重复加入
            if (string.IsNullOrEmpty(name)  ||
                _switches.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                return;
            }
            _switches.Add(name);
        }
        /// <summary>
        /// 移除开关
        /// </summary>
        /// <param name="name"></param>
        public void RemoveSwitch(string name)
        {
            if (string.IsNullOrEmpty(name)  ||
                 !_switches.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                return;
            }
            _switches.Remove(_switches.Find(s => string.Compare(name, s, true) == 0));
        }

        /// <summary>
        /// 对于每一个命令行參数，是否倾向使用IIS规则      /para
        /// </summary>
        public bool PreferUseSlashForParameter { get; set; }

        /// <summary>
        /// 是否倾向使用单杠来开关     -xx而不是      --xx
        /// </summary>
        public bool PreferUseSingleLineForSwitch { get; set; }

        /// <summary>
        /// 是否从/paraname "parapara"变为  /paraname:"paraPara"
        /// </summary>
        public bool ComineSingleValueParameterToName { get; set; }

        /// <summary>
        /// 构建命令行語句
        /// </summary>
        /// <returns></returns>
        public string Build()
        {
            StringBuilder sb = new StringBuilder(1024);
            if (!string.IsNullOrEmpty(ExePath))
            {
                sb.Append("\"" +ExePath+"\"");
            }
            if (_actions.Count > 0)
            {
                sb.Append(" ");
                sb.Append(
                    _actions.Select(
                        s =>"\""+EscapeQuoted(s)+"\""
                        ).Join(" ")
                    );
            }

            if (_parameters.Count > 0)
            {
                foreach (var para in _parameters.Keys)
                {
                    List<string> values = _parameters[para];
                    // Skips keys whose values were all removed, so no bare parameter name appears.
                    if (values.Count == 0)
                    {
                        continue;
                    }

                    // The opening quote wraps the prefix and the name together, for example
                    // "/url".
                    sb.Append(" \"");
                    sb.Append(PreferUseSlashForParameter ? "/" : "-");
                    sb.Append(para);

                    // With combining on and exactly one value, the output is "/url:x" as one
                    // quoted token; with two or more values the flag has no effect.
                    if (values.Count == 1 && ComineSingleValueParameterToName)
                    {
                        sb.Append(":");
                        sb.Append(EscapeQuoted(values[0]));
                        sb.Append("\"");
                    }
                    else
                    {
                        // Closes the name's quotes, then adds each value as its own quoted token,
                        // passed to Join with a space.
                        sb.Append("\" ");
                        sb.Append(
                            values.Select(s => "\"" + EscapeQuoted(s) + "\"").Join(" ")
                            );
                    }
                }
            }

            if (_switches.Count > 0)
            {
                sb.Append(" ");
                // Each switch gets its prefix inside the quotes, giving "-v", or "--v" when
                // PreferUseSingleLineForSwitch is false.
                sb.Append(_switches.Select(s =>
                    "\"" +
                    (PreferUseSingleLineForSwitch ? "-" : "--") +
                    s + 
                    "\""
                    ).Join(" "));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Escapes a piece that goes between double quotes, so that it reads back as it was:
        /// each inner quote gets a backslash, and the backslashes before an inner quote or at the
        /// end, where the closing quote follows, are doubled. C:\dir\ becomes C:\dir\\.
        /// </summary>
        private static string EscapeQuoted(string value)
        {
            value = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(value, @"(\\+)$", "$1$1");
        }

        public override string ToString()
        {
            return Build();
        }

        /// <summary>
        /// Lets a builder be passed wherever a string is expected; the conversion runs Build each
        /// time.
        /// </summary>
        public static implicit operator string(CommandLineBuilder builder)
        {
            return builder.Build();
        }
    }
}
