/*
 * Picks the ILog implementation from the Target of the "Log" configuration section and builds it,
 * either for the application base directory or for a directory the caller gives. Both methods
 * follow one rule: a missing section means "txt", and any target other than "txt" throws.
 */
using System;
using System.Configuration;


namespace FrameWork.Logging
{
    //模式：简单工厂

    internal class Factory
    {
        /// <summary>
        /// Method By Config
        /// </summary>
        /// <returns></returns>
        public ILog CreateLog()
        {
            string target = "txt";
            Config config = (Config)ConfigurationManager.GetSection("Log");
            if (config != null)
            {
                // Trim and lower-casing let a configured " TXT " match the "txt" case.
                target = config.Target.Trim().ToLower();
            }
            switch (target)
            {
                //添加case  返回新类型
                case "txt":
                    return new Txt();       //Return logtype => Txt()
            }

            // Reached only when the configured target matches no case, e.g. "db".
            throw new Exception("Config Error!");
        }

        /// <summary>
        /// Method By Path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public ILog CreateLog(string path)
        {
            string target = "txt";
            Config config = (Config)ConfigurationManager.GetSection("Log");
            if (config != null)
            {
                target = config.Target.Trim().ToLower();
            }
            switch (target)
            {
                //添加case  返回新类型
                case "txt":
                    return new Txt(path);       //Return logtype => Txt()
            }
            throw new Exception("Config Error!");  
        }
    }
}
