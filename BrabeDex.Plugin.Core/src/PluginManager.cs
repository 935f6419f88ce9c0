/*
 * Finds plugin types in assemblies and records each one it initializes in three places: the static
 * pluginList, PluginEventContainer and PluginRibbonContainer.Instance. The first Register overload
 * reads the assembly list from BrabeDex.Main.Plugin.xml in the base directory, and the second
 * loads one named assembly. Both resolve paths against the application base directory and take
 * only the first IPlugin type found in each assembly. Each returns false only when an exception
 * reaches its outer catch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using BrabeDex.Common;
using Founder.Proofread.Log;


namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// Loads the libraries listed in BrabeDex.Main.Plugin.xml, initializes each IPlugin, and
    /// records it in the list and in the event and ribbon containers.
    /// </summary>
    public class PluginManager
    {
        [System.Runtime.InteropServices.DllImport("LoginController.dll")]
        public static extern bool CallLoginDialog(IntPtr parent, int a);
        /// <summary>
        /// Both overloads share this list and neither clears it, so registering the same assembly
        /// twice adds a second instance.
        /// </summary>
        public static List<IPlugin> pluginList = new List<IPlugin>();
        public static bool Register(IPluginApplication application)
        {
            // A failure on any entry stops the remaining entries, but plugins already added to the
            // list and containers stay registered.
            try
            {
                System.Xml.Linq.XDocument plugens = System.Xml.Linq.XDocument.Parse(FrameWork.Common.XmlOpration.FindContent(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrabeDex.Main.Plugin.xml")));
                FileSetting.GetSetting("UserLogin", StringDefinition.UserType);
                foreach (System.Xml.Linq.XElement xePlugin in plugens.Element("Plugins").Elements("Plugin"))
                {
                    string assemblyName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xePlugin.Value);
                    Assembly assembly = Assembly.LoadFrom(assemblyName);
                    Logger.LogAppInfo(string.Format("开始加载插件:{0}", assemblyName));
                    foreach (Type aType in assembly.GetTypes())
                    {
                        // The interface is matched by its simple name through
                        // GetInterface(string), not by type identity.
                        if (aType.GetInterface("IPlugin") != null)
                        {
                            // CreateInstance uses the public parameterless constructor. Initialize
                            // runs before the plugin is added anywhere, so a plugin whose
                            // Initialize throws is not recorded.
                            IPlugin plugin = (IPlugin)assembly.CreateInstance(aType.FullName);
                            plugin.Initialize(application);
                            pluginList.Add(plugin);
                            PluginEventContainer.Add(plugin);
                            PluginRibbonContainer.Instance.Add(plugin);
                            break;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // GetTypes throws ReflectionTypeLoadException when some types cannot load. Its
                // LoaderExceptions hold the individual causes, which are logged before the general
                // exception.
                if (ex is ReflectionTypeLoadException)
                {
                    ReflectionTypeLoadException reflectionTypeLoadException = ex as ReflectionTypeLoadException;
                    foreach (Exception exc in reflectionTypeLoadException.LoaderExceptions)
                    {
                        Logger.LogAppInfo(string.Format("RegisterError:{0}", exc.Message));
                    }
                }
                Logger.LogException(ex);
                return false;
            }
        }
        public static bool Register(IPluginApplication application, string assName)
        {
            Logger.LogAppInfo("Register assName:" + assName);
            try
            {
                Logger.LogAppInfo("正在加载assName：" + assName);
                Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assName));
                foreach (Type aType in assembly.GetTypes())
                {
                    // This guard is per type: a type that fails to create or initialize is logged
                    // and the scan moves to the next type. A failure in LoadFrom or GetTypes goes
                    // to the outer catch instead and returns false.
                    try
                    {
                        if (aType.GetInterface("IPlugin") != null)
                        {
                            IPlugin plugin = (IPlugin)assembly.CreateInstance(aType.FullName);
                            plugin.Initialize(application);
                            pluginList.Add(plugin);
                            PluginEventContainer.Add(plugin);
                            PluginRibbonContainer.Instance.Add(plugin);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }
                  

                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }
    }
}
