/*
 * Entry assembly declaring two config storages for ConfigStorageTests; runs the commands in its
 * arguments (open, sub, set, get, prevent) and prints what they give.
 */
using System;
using System.Collections.Generic;
using FSLib.Windows.Config;

[assembly: ConfigStorage("main", typeof(RegistryConfigStorageFactory), CompanyName = "FSLibTests", ApplicationName = "Main")]
[assembly: ConfigStorage("second", typeof(RegistryConfigStorageFactory), CompanyName = "FSLibTests", ApplicationName = "Second")]

static class Program
{
    static void Main(string[] args)
    {
        IConfigStorage s = null;
        List<IConfigStorage> opened = new List<IConfigStorage>();
        for (int i = 0; i < args.Length; i++)
        {
            string cmd = args[i];
            if (cmd == "open" || cmd == "sub")
            {
                s = cmd == "open" ? ConfigStorage.OpenStorage(args[++i]) : s.OpenSubStorage(args[++i]);
                Console.WriteLine(s.Path + (opened.Contains(s) ? " again" : " new"));
                opened.Add(s);
            }
            else if (cmd == "set") s.SetValue(args[++i], args[++i]);
            else if (cmd == "get") Console.WriteLine(s.GetValue(args[++i], "none"));
            else if (cmd == "prevent") s.ConfigPropertyChanging += (o, e) => e.PreventSaving = true;
        }
    }
}
