using Aliyun.OSS.Util;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Aliyun.OSS
{
    /// <summary>
    /// Present all pre-defined Canned ACLs supported by OSS service.
    /// </summary>
    public enum CannedAccessControlList
    {
        /// <summary>
        /// Access Control List - Private Read.
        /// </summary>
        [StringValue("private")]
        [XmlEnum("private")]
        Private,

        /// <summary>
        /// Access Control List - Public Read.
        /// </summary>
        [StringValue("public-read")]
        [XmlEnum("public-read")]
        PublicRead,

        /// <summary>
        /// Access Control List - Public Read/Write.
        /// </summary>
        [StringValue("public-read-write")]
        [XmlEnum("public-read-write")]
        PublicReadWrite,

        /// <summary>
        /// Access Control List - Default.
        /// </summary>
        [StringValue("default")]
        [XmlEnum("default")]
        Default
    }

}
