/*
 * Settings live in one XML file with a Setting root, Section elements with a Name, and Key
 * elements with Name and Value. Each read or write reloads the whole file and edits the XDocument;
 * writes then save it back. Every public call first runs CopyLoginConfig so the file exists, and
 * _lock serializes file access within this process. Errors are logged: reads then give an empty
 * string and writes are dropped. Per-user check settings add a suffix from the stored userId to
 * the key.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Founder.Proofread.Log;

namespace BrabeDex.Common
{
    /// <summary>
    /// 配置读写：节(Section)与键(Key)保存在 我的文档\插件名\AppData\Setting.xml，
    /// 首次使用时由程序目录下的 DefaultSetting.xml 生成。
    /// </summary>
    public static class FileSetting
    {
        public const string SettingFileName = "Setting.xml";
        public const string DefaultFileName = "DefaultSetting.xml";
        /// <summary>
        /// Monitor locks are reentrant, so GetSetting and the others can call CopyLoginConfig while
        /// already holding this lock.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// 用户配置目录
        /// </summary>
        public static string destPath
        {
            get
            {
                string doc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Ends with a directory separator, so a file name can be appended directly.
                return Path.Combine(doc, PluginName._pluginName, "AppData") + Path.DirectorySeparatorChar;
            }
        }

        private static string SettingFile { get { return Path.Combine(destPath, SettingFileName); } }

        /// <summary>
        /// 拷贝用户配置文件：目标目录下没有配置文件时，用程序目录下的默认配置生成
        /// </summary>
        public static void CopyLoginConfig(string path)
        {
            lock (_lock)
            {
                string dest = Path.Combine(path, SettingFileName);
                if (File.Exists(dest))
                    return;
                Directory.CreateDirectory(path);
                // Looks next to this assembly's file, not in the process base directory. Without a
                // default file, an empty Setting root is written instead.
                string source = Path.Combine(Path.GetDirectoryName(typeof(FileSetting).Assembly.Location), DefaultFileName);
                if (File.Exists(source))
                    File.Copy(source, dest);
                else
                    new XDocument(new XElement("Setting")).Save(dest);
            }
        }

        /// <summary>
        /// 加载菜单前确保配置存在
        /// </summary>
        public static void GetPropertiesByAuthorization()
        {
            CopyLoginConfig(destPath);
        }

        private static XElement Find(XDocument doc, string section, string key, bool create)
        {
            // Matching is by exact Name attribute; the first matching Section and the first
            // matching Key inside it are used, and any later duplicates are ignored.
            XElement sec = doc.Root.Elements("Section").FirstOrDefault(e => (string)e.Attribute("Name") == section);
            if (sec == null)
            {
                if (!create) return null;
                sec = new XElement("Section", new XAttribute("Name", section));
                doc.Root.Add(sec);
            }
            XElement item = sec.Elements("Key").FirstOrDefault(e => (string)e.Attribute("Name") == key);
            // With create true, a missing section and key are both added, the key starting with an
            // empty Value, so SetSetting never gets null here.
            if (item == null && create)
            {
                item = new XElement("Key", new XAttribute("Name", key), new XAttribute("Value", ""));
                sec.Add(item);
            }
            return item;
        }

        /// <summary>
        /// 读取配置，没有时返回空串
        /// </summary>
        public static string GetSetting(string section, string key)
        {
            try
            {
                lock (_lock)
                {
                    CopyLoginConfig(destPath);
                    XElement item = Find(XDocument.Load(SettingFile), section, key, false);
                    // A key that exists without a Value attribute also reads as empty.
                    return item == null ? string.Empty : ((string)item.Attribute("Value") ?? string.Empty);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return string.Empty;
            }
        }

        public static void SetSetting(string section, string key, string value)
        {
            try
            {
                lock (_lock)
                {
                    CopyLoginConfig(destPath);
                    XDocument doc = XDocument.Load(SettingFile);
                    Find(doc, section, key, true).SetAttributeValue("Value", value ?? string.Empty);
                    // The whole document is rewritten even when the value did not change.
                    doc.Save(SettingFile);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        public static void DeleteSetting(string section, string key)
        {
            try
            {
                lock (_lock)
                {
                    CopyLoginConfig(destPath);
                    XDocument doc = XDocument.Load(SettingFile);
                    XElement item = Find(doc, section, key, false);
                    if (item == null)
                        return;
                    // A missing key returns before saving and leaves the file as it was.
                    item.Remove();
                    doc.Save(SettingFile);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 系统配置，在系统节中
        /// </summary>
        public static string GetSystemSetting(string key)
        {
            return GetSetting(StringDefinition.SystemPropertyKey, key);
        }

        public static void SetSystemSetting(string key, string value)
        {
            SetSetting(StringDefinition.SystemPropertyKey, key, value);
        }

        public static void DeleteSystemSetting(string key)
        {
            DeleteSetting(StringDefinition.SystemPropertyKey, key);
        }

        /// <summary>
        /// 用户类型（journal：期刊用户）
        /// </summary>
        public static string GetUserType()
        {
            return GetSetting("UserLogin", StringDefinition.UserType);
        }

        /// <summary>
        /// 参考文献类型（GB / other）
        /// </summary>
        public static string GetRefType()
        {
            return GetSetting("UserLogin", StringDefinition.ReviewRefTypeKey);
        }

        /// <summary>
        /// 当前用户的审校项设置，用户没有设置过时取默认值
        /// </summary>
        public static string GetUserCheckSetting(string section, string key)
        {
            string value = GetSetting(section, UserKey(key));
            // An empty user-specific value counts as unset, so storing an empty string for a user
            // falls back to the shared key.
            return string.IsNullOrEmpty(value) ? GetSetting(section, key) : value;
        }

        public static void SetUserCheckSetting(string section, string key, string value)
        {
            SetSetting(section, UserKey(key), value);
        }

        private static string UserKey(string key)
        {
            string userId = GetSetting("UserLogin", "userId");
            // Example: key Spell with stored userId 42 becomes Spell_42; with no userId the plain
            // key is shared by everyone.
            return string.IsNullOrEmpty(userId) ? key : key + "_" + userId;
        }
    }
}
