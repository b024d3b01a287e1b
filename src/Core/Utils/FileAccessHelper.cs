using AlneVel.Core.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AlneVel.Core.Utils
{
    /// <summary>
    /// 文件读写、复制、删除
    /// </summary>
    public class FileAccessHelper
    {
        /// <summary>
        /// 写入文本，覆盖原有内容
        /// </summary>
        public static void WriteTxtFile(string content, string filePath)
        {
            WriteTxtFileAppend(content, filePath, false);
        }

        /// <summary>
        /// 追加文本（append 为 false 时覆盖），目录不存在时先创建
        /// </summary>
        public static void WriteTxtFileAppend(string content, string filePath, bool append)
        {
            CreateFileDirectory(filePath);
            using (StreamWriter writer = new StreamWriter(filePath, append, new UTF8Encoding(false)))
            {
                writer.Write(content);
            }
        }

        /// <summary>
        /// 读取全部文本，文件不存在时返回 null
        /// </summary>
        public static string ReaderTxtFile(string filePath)
        {
            try
            {
                return File.ReadAllText(filePath, Encoding.UTF8);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// 查找目录下的文件，目录不存在时不添加
        /// </summary>
        public static void FindAllSubFile(string folder, List<FileInfo> files, bool recursive)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            files.AddRange(new DirectoryInfo(folder).GetFiles("*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
        }

        /// <summary>
        /// 创建文件所在的目录
        /// </summary>
        public static void CreateFileDirectory(string filePath)
        {
            string folder = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        /// <summary>
        /// 创建目录，无法创建时返回 false
        /// </summary>
        public static bool CreateDirectory(string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                return Directory.Exists(folder);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 删除文件，失败（文件被占用）只记录日志
        /// </summary>
        public static void DeleteFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                LogService.PageLog(ex.Message);
            }
        }

        /// <summary>
        /// 删除目录及其全部内容，失败只记录日志
        /// </summary>
        public static void DeleteDirectory(string folder)
        {
            try
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
            catch (Exception ex)
            {
                LogService.PageLog(ex.Message);
            }
        }

        /// <summary>
        /// md5 相同的目标文件保留，否则覆盖；无法写入时返回 false
        /// </summary>
        public static bool CopyFileFilterByMd5(string sourceFilePath, string targetFilePath)
        {
            try
            {
                if (File.Exists(targetFilePath) && GetMd5(sourceFilePath) == GetMd5(targetFilePath))
                {
                    return true;
                }
                File.Copy(sourceFilePath, targetFilePath, true);
                return true;
            }
            catch (Exception ex)
            {
                LogService.PageLog(ex.Message);
                return false;
            }
        }

        private static string GetMd5(string filePath)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(filePath))
            {
                return BitConverter.ToString(md5.ComputeHash(stream));
            }
        }
    }
}
