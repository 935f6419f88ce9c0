/*
 * Bundles the parameters of one offline review request, with NormalParam telling whether the full
 * set was supplied.
 */
namespace Logic
{
    public class OfflineModule
    {
        public bool NormalParam { get; set; }

        public string ButtonName { get; set; }

        public string FilePath { get; set; }

        public string ReviewType { get; set; }

        public string SubjectIds { get; set; }

        public string Source { get; set; }

        public int SenLengthLimit { get; set; }

        public string FileKey { get; set; }

        public string PriId { get; set; }


        /// <summary>
        /// Empty form: NormalParam is false and every other property keeps its default, which means
        /// null strings and a zero limit.
        /// </summary>
        public OfflineModule()
        {
            this.NormalParam = false;
        }

        /// <summary>
        /// Filled form: NormalParam is set to true, and priId defaults to an empty string when
        /// omitted.
        /// </summary>
        public OfflineModule(string button, string path, string type, string ids, 
            string src, int limit, string key, string priId = "")
        {
            this.NormalParam = true;
            this.ButtonName = button;
            this.FilePath = path;
            this.ReviewType = type;
            this.SubjectIds = ids;
            this.Source = src;
            this.SenLengthLimit = limit;
            this.FileKey = key;
            this.PriId = priId;
        }
    }
}
