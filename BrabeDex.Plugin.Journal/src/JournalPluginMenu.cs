/*
 * Builds the journal plugin's menu by passing this assembly to the base InitMenu and returning its
 * string.
 */
using System.Reflection;
using BrabeDex.Plugin.Core;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;

namespace BrabeDex.Plugin.Journal
{
    public class JournalPluginMenu : PluginMenu
    {
        public override string InitMenu()
        {
            return base.InitMenu(Assembly.GetExecutingAssembly());
        }
    }
}
