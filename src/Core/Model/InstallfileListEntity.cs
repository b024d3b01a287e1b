/*
 * Records what an install created, namely the copied file paths, registry key names and install
 * folder, so that it can be serialized and later read back to undo the install.
 */
using System.Collections.Generic;
using System.IO;

namespace AlneVel.Core.Model
{
    public class InstallfileListEntity
    {
        private List<string> fileList;
        /// <summary>
        /// Each list getter creates an empty list on first read, so callers can add without a null
        /// check. A setter may still assign null, and the next read then replaces it with a new
        /// empty list.
        /// </summary>
        public List<string> FileList
        {
            get
            {
                if(fileList == null)
                {
                    fileList = new List<string>();
                }
                return fileList;
            }
            set {
                fileList = value;
            }
        }

        /// <summary>
        /// Stores the full path and returns this instance so calls can be chained.
        /// </summary>
        public InstallfileListEntity AppendFileList(FileInfo fileInfo)
        {
            FileList.Add(fileInfo.FullName);
            return this;
        }


        private List<string> regeditClassesRoot;
        public List<string> RegeditClassesRoot
        {
            get
            {
                if (regeditClassesRoot == null)
                {
                    regeditClassesRoot = new List<string>();
                }
                return regeditClassesRoot;
            }
            set
            {
                regeditClassesRoot = value;
            }
        }

        private List<string> regeditUninstall;
        public List<string> RegeditUninstall
        {
            get
            {
                if (regeditUninstall == null)
                {
                    regeditUninstall = new List<string>();
                }
                return regeditUninstall;
            }
            set
            {
                regeditUninstall = value;
            }
        }

        public string InstallPath { get; set; }

    }
}
