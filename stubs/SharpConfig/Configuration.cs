// Stand-in for the SharpConfig library, written for this project from its callers (cSettings,
// clsAppDesigner): only the members they call. A configuration is plain text, "[Section]" lines
// followed by "Name = Value" lines; what Save writes, LoadFromFile reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SharpConfig
{
    public class Configuration
    {
        private readonly List<Section> lstSections = new List<Section>();

        /// <summary>
        /// Returns the section with that name, adding an empty one when there is none.
        /// </summary>
        public Section this[string strName]
        {
            get
            {
                Section section = lstSections.Find(s => s.Name == strName);
                if (section == null)
                {
                    section = new Section(strName);
                    lstSections.Add(section);
                }
                return section;
            }
        }

        public static Configuration LoadFromFile(string strFileName)
        {
            Configuration config = new Configuration();
            Section section = null;
            foreach (string strRawLine in File.ReadAllLines(strFileName, Encoding.UTF8))
            {
                string strLine = strRawLine.Trim();
                if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                {
                    section = config[strLine.Substring(1, strLine.Length - 2).Trim()];
                }
                else if (section != null && strLine.Contains("="))
                {
                    // Everything after the first '=' becomes the value, trimmed but otherwise kept
                    // as it stands. Unlike SharpConfig, which reads text after a '#' or ';' as a
                    // comment, this stub keeps a trailing comment as part of the value. A line
                    // that starts with a comment marker and contains '=' is also stored as a
                    // setting here.
                    int i = strLine.IndexOf('=');
                    section[strLine.Substring(0, i).Trim()].RawValue = strLine.Substring(i + 1).Trim();
                }
            }
            return config;
        }

        public void Save(string strFileName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Section section in lstSections)
            {
                sb.AppendLine("[" + section.Name + "]");
                foreach (Setting setting in section.Settings)
                    sb.AppendLine(setting.Name + " = " + setting.RawValue);
                sb.AppendLine();
            }
            File.WriteAllText(strFileName, sb.ToString(), Encoding.UTF8);
        }
    }

    public class Section : IEnumerable<Setting>
    {
        internal readonly List<Setting> Settings = new List<Setting>();

        public Section(string strName)
        {
            Name = strName;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Returns the setting with that name, adding an empty one when there is none.
        /// </summary>
        public Setting this[string strName]
        {
            get
            {
                Setting setting = Settings.Find(s => s.Name == strName);
                if (setting == null)
                {
                    setting = new Setting(strName);
                    Settings.Add(setting);
                }
                return setting;
            }
        }

        public IEnumerator<Setting> GetEnumerator()
        {
            return Settings.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Setting
    {
        public Setting(string strName)
        {
            Name = strName;
            RawValue = "";
        }

        public string Name { get; private set; }

        public string RawValue { get; set; }

        public void SetValue<T>(T value)
        {
            RawValue = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public T GetValue<T>()
        {
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), RawValue, true);
            return (T)Convert.ChangeType(RawValue, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
