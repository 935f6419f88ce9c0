/*
 * Describes one file entry: either already uploaded, with its server id, path and creation time,
 * or known only locally by id and name.
 */
namespace Logic
{
    public class FileKey
    {
        /// <summary>
        /// 上传成功
        /// </summary>
        public bool Uploaded { get; private set; }

        public string Id { get; private set; }

        public string FileName { get; private set; }

        public string FileId { get; set; }

        public string FilePath { get; set; }

        public string CreateTime { get; private set; }

        public FileKey(string id, string name, string fileId, string path, string time)
        {
            this.Uploaded = true;
            this.Id = id;
            this.FileName = name;
            this.FileId = fileId;
            this.FilePath = path;
            this.CreateTime = time;
        }

        /// <summary>
        /// Local-only form: Uploaded is false, FileId and FilePath start empty and CreateTime stays
        /// null. FileId and FilePath can be set later, but Uploaded cannot change after
        /// construction.
        /// </summary>
        public FileKey(string id, string name)
        {
            this.Uploaded = false;
            this.Id = id;
            this.FileName = name;
            this.FileId = string.Empty;
            this.FilePath = string.Empty;
        }
    }
}
