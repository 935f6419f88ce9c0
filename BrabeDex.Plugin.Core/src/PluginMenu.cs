/*
 * Base class for plugin menus. It reads a plugin's customUI XML from a resource embedded in the
 * plugin's assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 菜单基类：插件的菜单(customUI)以资源“程序集名.Menu.xml”嵌在插件程序集中。
    /// </summary>
    public abstract class PluginMenu : IPluginMenu
    {
        public abstract string InitMenu();

        public virtual string InitMenu(string assName)
        {
            // assName is resolved against the AppDomain base directory.
            return InitMenu(Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assName)));
        }

        public string InitMenu(Assembly assembly)
        {
            // If the resource is missing, the stream is null and the StreamReader constructor
            // throws.
            using (Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + ".Menu.xml"))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
