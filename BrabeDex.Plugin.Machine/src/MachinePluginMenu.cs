/*
 * Builds the plugin's menu by passing its own assembly to the base PluginMenu initialiser.
 */
using BrabeDex.Plugin.Core;
using System.Reflection;
using System;

namespace BrabeDex.Plugin.Machine
{
    public class MachinePluginMenu : PluginMenu
    {
        public override String InitMenu()
        {
            return base.InitMenu(Assembly.GetExecutingAssembly());
        }
    }
}
