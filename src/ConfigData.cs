using System;
using System.Collections.Generic;
using System.IO;

namespace BlessGlobalLauncher
{
    public static class ConfigData
    {
        static Dictionary<int, string> values;

        public static string GetValue(int key, params object[] args)
        {
            if (values == null)
            {
                Dictionary<int, string> read = new Dictionary<int, string>();
                foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.txt")))
                {
                    int index = line.IndexOf('=');
                    if (index > 0)
                        read[int.Parse(line.Substring(0, index))] = line.Substring(index + 1);
                }
                values = read;
            }
            string value = values[key];
            return args.Length > 0 ? string.Format(value, args) : value;
        }
    }
}
