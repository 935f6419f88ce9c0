/*
 * Plugin entry point that creates its event handler and ribbon on first request and returns the
 * cached instance on every later call.
 */
using BrabeDex.Plugin.Core;

namespace BrabeDex.Plugin.Machine
{
    [PluginAttribute("工作流", "1.1.1.1", "")]
	public class MachinePlugin : Plugin.Core.Plugin
    {
        public override IPluginEvent GetEvent()
        {
            if (this._event == null)
            {
                this._event = new MachinePluginEvent(this);
            }
            return this._event;
        }

        public override IPluginRibbon GetRibbon()
        {
            // The event handlers call GetRibbon repeatedly and cast the result, so they all share
            // this one ribbon.
            if (this._ribbon == null)
            {
                this._ribbon = new MachinePluginRibbon(this);
            }
            return this._ribbon;
        }
    }
}
