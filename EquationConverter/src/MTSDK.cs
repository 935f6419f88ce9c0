/*
 * Manages one SDK connection through MathTypeSDK.Instance. Init connects once and records success
 * in m_bDidInit, and DeInit disconnects only when that flag is set.
 */
namespace EquationConverter
{
    using MTSDKDN;

    class MTSDK
    {
        protected bool m_bDidInit = false;

        public MTSDK()
        {
        }

        public bool Init()
        {
            if (!m_bDidInit)
            {
                // A zero result counts as success. Any other result leaves the flag false, so a
                // later Init tries again.
                if (MathTypeSDK.Instance.MTAPIConnectMgn(0, 30) == 0)
                {
                    m_bDidInit = true;
                    return true;
                }
                return false;
            }
            return true;
        }

        public bool DeInit()
        {
            if (m_bDidInit)
            {
                m_bDidInit = false;
                MathTypeSDK.Instance.MTAPIDisconnectMgn();
            }
            return true;
        }
    }

}
