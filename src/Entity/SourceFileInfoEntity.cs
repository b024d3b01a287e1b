namespace AlneVel.Entity
{
    internal class SourceFileInfoEntity
    {
        public string version { get; set; }
        public long number { get; set; }
        public long SourceFileSize { get; set; }
    }
}
