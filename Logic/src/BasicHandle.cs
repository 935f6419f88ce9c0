/*
 * Holds process-wide flags and a shared DataHandle for the rest of the Logic code. Each flag
 * latches: its property setter ignores writes once the flag is true, so only a direct write to the
 * public backing field can clear it.
 */
namespace Logic
{
    public static class BasicHandle
    {
        public static bool _hasUpdateData = false;
        public static bool _hasCreateData = false;
        public static bool _logoutUser = false;

        public static DataHandle DataHandle
        {
            get
            {
                // _dataHandle is initialised with the class and never reassigned here, so the
                // fallback branch is not reached. That branch would hand out an unsaved new
                // instance on each call.
                if (_dataHandle != null)
                    return _dataHandle;
                else
                    return new DataHandle();
            }
        }
        private static DataHandle _dataHandle = new DataHandle();

        /// <summary>
        /// 更新过订阅数据
        /// </summary>
        public static bool HasUpdateData
        {
            get => _hasUpdateData;
            set
            {
                // Example: setting true and then false leaves the flag true; setting false first
                // and true later also ends at true.
                if (_hasUpdateData)
                    return;
                _hasUpdateData = value;
            }
        }

        /// <summary>
        /// 创建过精排审校任务
        /// </summary>
        public static bool HasCreateData
        {
            get => _hasCreateData;
            set
            {
                if (_hasCreateData)
                    return;
                _hasCreateData = value;
            }
        }

        /// <summary>
        /// 触发用户登出
        /// </summary>
        public static bool LogoutUser
        {
            get => _logoutUser;
            // Same latch rule: once a logout is triggered, it stays set until the next login
            // clears the public field (MainView.LoginUserInitialization).
            set
            {
                if (_logoutUser)
                    return;
                _logoutUser = value;
            }
        }
    }
}
