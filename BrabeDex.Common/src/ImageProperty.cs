/*
 * Reads and writes the semicolon-separated name:value tag kept in an image's alternative text,
 * holding values in a dictionary. The full constructor or the setters fill it, Serialize writes
 * the tag prefix and then the known keys in fixed order, and Deserialize replaces all values from
 * a tag string.
 */
using System.Collections.Generic;
using System.Linq;

namespace BrabeDex.Common
{
    /// <summary>
    /// 图片的替换文字标记："FounderCES;id:…;type:…"，以分号分隔的“名:值”
    /// </summary>
    public class ImageProperty
    {
        public const string Tag = "FounderCES";

        private static readonly string[] Keys = { "id", "type", "prfName", "state", "indexName", "note", "page", "width", "height", "layout" };

        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public ImageProperty()
        {
        }

        public ImageProperty(string id, string type, string prfName, string state, string indexName, string note, string page, string width, string height, string layout)
        {
            string[] values = { id, type, prfName, state, indexName, note, page, width, height, layout };
            for (int i = 0; i < Keys.Length; i++)
                _values[Keys[i]] = values[i] ?? string.Empty;
        }

        public string Id { get { return Get("id"); } set { _values["id"] = value; } }
        public string Type { get { return Get("type"); } set { _values["type"] = value; } }
        public string PrfName { get { return Get("prfName"); } set { _values["prfName"] = value; } }
        public string State { get { return Get("state"); } set { _values["state"] = value; } }
        public string IndexName { get { return Get("indexName"); } set { _values["indexName"] = value; } }

        private string Get(string key)
        {
            string value;
            // A key never set reads as empty.
            return _values.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>
        /// 读入替换文字中的各项（值中不含分号）
        /// </summary>
        public void Deserialize(string text)
        {
            _values.Clear();
            // The tag prefix has no colon and is skipped, as are items with an empty name such as
            // ":x".
            foreach (string item in (text ?? string.Empty).Split(';'))
            {
                int colon = item.IndexOf(':');
                if (colon > 0)
                    _values[item.Substring(0, colon)] = item.Substring(colon + 1);
            }
        }

        public string Serialize()
        {
            // Only the ten known keys are written, so unknown names read by Deserialize are
            // dropped; e.g. id 5 and type img give "FounderCES;id:5;type:img".
            return Tag + ";" + string.Join(";", Keys.Where(k => _values.ContainsKey(k)).Select(k => k + ":" + _values[k]));
        }
    }
}
