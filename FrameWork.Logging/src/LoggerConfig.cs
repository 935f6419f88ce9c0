/*
 * Defines the "Log" configuration section read by Factory and Txt: target selects the writer,
 * fileName names the file, and header and footer elements give the text written before and after
 * each entry.
 */
using System.Configuration;

namespace FrameWork.Logging
{
    public class Config : System.Configuration.ConfigurationSection
    {
        [ConfigurationPropertyAttribute("fileName", DefaultValue = "log.txt", IsRequired = false)]
        [StringValidator(MinLength = 1, MaxLength = 128)]
        public string FileName
        {
            get
            {
                return (string)this["fileName"];
            }
        }

        /// <summary>
        /// Required whenever the section exists; Factory compares it after Trim and lower-casing,
        /// and the validator rejects values containing any of the listed characters.
        /// </summary>
        [ConfigurationPropertyAttribute("target", DefaultValue = "txt", IsRequired = true)]
        [StringValidator(InvalidCharacters = "~!@#$%^&*()[]{}/;'\"|\\", MinLength = 1, MaxLength = 256)]
        public string Target
        {
            get
            {
                return (string)this["target"];
            }
        }

        [ConfigurationPropertyAttribute("header")]
        public LogConfigElement Header
        {
            get
            {
                return ((LogConfigElement)(this["header"]));
            }
        }

        [ConfigurationPropertyAttribute("footer")]
        public LogConfigElement Footer
        {
            get
            {
                return ((LogConfigElement)(this["footer"]));
            }
        }
    }


    public class LogConfigElement : ConfigurationElement {


        /// <summary>
        /// Used for both header and footer; the value must be 1 to 128 characters long.
        /// </summary>
        [StringValidator(MinLength = 1, MaxLength = 128)]
        [ConfigurationPropertyAttribute("value",
                    DefaultValue = "\r\n--------------------------------------------\r\n", IsRequired = true)]
        public string value
        {
            get
            {
                return ((string)(base["value"]));
            }
        }
    }
}
