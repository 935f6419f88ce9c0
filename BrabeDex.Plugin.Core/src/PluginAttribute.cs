/*
 * Attribute that marks a class with a plugin id, name and version, plus a settable Tag and Index.
 * The id, name and version can be set only through the three-argument constructor and are
 * read-only afterwards. With the parameterless constructor all three strings stay empty rather
 * than null.
 */
using System;

namespace BrabeDex.Plugin.Core
{
	[AttributeUsage(AttributeTargets.Class)]
	public class PluginAttribute : Attribute
	{
        public PluginAttribute()
        {
        }
		/// <summary>
		/// Arguments are stored as given, so a null passed here replaces the empty default.
		/// </summary>
		public PluginAttribute(string id, string name, string version)
		{
			this._id = id;
			this._name = name;
			this._version = version;
		}
		#region Public Property(Readonly)
		private string _id = string.Empty;
		public string Id
		{
			get { return this._id; }
		}
		private string _name = string.Empty;
		public string Name
		{
			get { return this._name; }
		}
		private string _version = string.Empty;
		public string Version
		{
			get { return this._version; }
		}
		#endregion

        #region Public Property(ReadWrite)
        /// <summary>
        /// 更多设置
        /// </summary>
        private object _tag = null;
        /// <summary>
        /// 更多设置
        /// </summary>
        public object Tag
        {
            get { return this._tag; }
            set { this._tag = value; }
        }
        /// <summary>
        /// 排序字段
        /// </summary>
        private int _index = 0;
        /// <summary>
        /// 排序字段
        /// </summary>
        public int Index
        {
            get { return this._index; }
            set { this._index = value; }
        }
        #endregion
    }
}
