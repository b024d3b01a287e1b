/*
 * Plain data holders for version information: one current entry plus a list of past entries, each
 * with text fields and a number.
 */
using System.Collections.Generic;

namespace AlneVel.Entity
{
    public class VersionEntity
    {
        public VersionItemEntity currentVersion { get; set; }
        public List<VersionItemEntity> historyVersions { get; set; }
    }

    public class VersionItemEntity
    {
        public string version { get; set; }
        public long number { get; set; }
        public string description { get; set; }
        public string downloadUrl { get; set; }
        public string distinguish { get; set; }
    }
}
