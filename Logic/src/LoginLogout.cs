/*
 * Carries a static login notification and a holder for object-storage settings. Subscribers attach
 * to LoginHandler, and Login forwards the given LoginArgs to every attached handler with a null
 * sender.
 */
using BrabeDex.Common;
using Logic.Properties;
using System.Windows.Forms;

namespace Logic
{
    public class LoginHandle
    {
        public delegate void Event(object sender, LoginArgs e);
        public class LoginArgs : System.EventArgs
        {
            public readonly bool _login;
            public LoginArgs(bool arg)
            {
                this._login = arg;
            }
        }

        private static Event _loginEvent;

        /// <summary>
        /// The custom accessors combine or remove handlers on the private static delegate, so
        /// subscriptions are shared process-wide rather than tied to any LoginHandle instance.
        /// </summary>
        public static event Event LoginHandler
        {
            add => _loginEvent = (Event)System.Delegate.Combine(_loginEvent, value);
            remove => _loginEvent = (Event)System.Delegate.Remove(_loginEvent, value);
        }

        public static void Login(LoginArgs args)
        {
            // With no subscribers the delegate is null and the call does nothing.
            if (_loginEvent != null)
                _loginEvent(null, args);
        }
    }

    public class OssMode
    {
        private readonly string _access;

        private readonly string _secret;

        public string Mode { get; set; }

        public string BucketName { get; set; }

        /// <summary>
        /// The constructor keeps the access and secret strings as given. Each call passes the
        /// stored string through HardInfoClass.Decrypt again instead of caching the result.
        /// </summary>
        public string AccessKey()
        {
            return HardInfoClass.Decrypt(_access);
        }

        public string SecretKey()
        {
            return HardInfoClass.Decrypt(_secret);
        }

        public string EndPoint { get; set; }

        public OssMode(string mode, string name, string access, string secret, string end)
        {
            this.Mode = mode;
            this.BucketName = name;
            this._access = access;
            this._secret = secret;
            this.EndPoint = end;
        }
    }
}
