/*
 * Writes text logs to disk through FileAccessHelper. The static directory properties decide where
 * files go and create the folder when they are set. The name builders turn a seed or the current
 * time into a file name, and the log methods join their messages with line breaks or separator
 * bars before writing or appending. Log makes a new time-stamped file for each call, LogDay
 * appends to one file per day, and DeleteLogs removes day-stamped files by age. Paths are joined
 * with a plain backslash, so set the directories before any write.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using AlneVel.Core.Utils;

namespace AlneVel.Core.Log
{
    /// <summary>
    /// 带有时间秒的模板
    /// </summary>
    public class LogService
    {

        public const string ConfigName_LogFile = "LogPath";
        /// <summary>
        /// Each stamp begins with the ten-character yyyy-MM-dd day part, which DeleteLogs reads
        /// back; the four f digits give ten-thousandths of a second.
        /// </summary>
        public static string FILENAME_TEMPLAT = "yyyy-MM-dd HH.mm.ss.ffff";
        public static string FILENAME_TEMPLAT_DAY = "yyyy-MM-dd";
        public static string FILENAME_TEMPLAT_DATE = "yyyy-MM-dd HH.mm.ss";
        /// <summary>
        /// The three backing paths are static, so one setting serves the whole process; they stay
        /// empty until a setter runs.
        /// </summary>
        private static string _LogFileSavePath = string.Empty;
        private static string _LogXmlFileSavePath = string.Empty;
        private static string _LogXmlFileSaveBackPath = string.Empty;
        private static string LOGFILE_EXTENTION = ".log";
        private static string LOGXMLFILE_EXTENTION = ".xml";
        /// <summary>
        /// ROW_RETURN ends each XML message line; ROW_SEP wraps a line of equals signs in CRLFs to
        /// divide text-log entries.
        /// </summary>
        private static string ROW_RETURN = "\r\n";
        private static string ROW_SEP = "\r\n======================================\r\n";


        /// <summary>
        /// 存放XML文件的路径目录
        /// </summary>
        public static string LogXmlFileSavePath
        {
            get
            {
                return _LogXmlFileSavePath;
            }
            // The field is assigned before the folder check, so a null or empty value stays stored
            // even though Directory.CreateDirectory then throws for it; the other two setters
            // follow the same order.
            set
            {
                _LogXmlFileSavePath = value;
                if (!Directory.Exists(_LogXmlFileSavePath))
                {
                    Directory.CreateDirectory(_LogXmlFileSavePath);
                }
            }
        }

        /// <summary>
        /// 存放XML备份文件的路径目录
        /// </summary>
        public static string LogXmlFileSaveBackPath
        {
            get
            {
                return _LogXmlFileSaveBackPath;
            }
            set
            {
                _LogXmlFileSaveBackPath = value;
                if (!Directory.Exists(_LogXmlFileSaveBackPath))
                {
                    Directory.CreateDirectory(_LogXmlFileSaveBackPath);
                }
            }
        }

        /// <summary>
        /// 存放日志文件的路径目录
        /// </summary>
        public static string LogFileSavePath
        {
            get
            {
                return _LogFileSavePath;
            }
            // Log, LogDay, CreateFileName and the parameterless DeleteLogs all build on this
            // value, so set it early; a folder that already exists is left as it is.
            set
            {
                _LogFileSavePath = value;
                if (!Directory.Exists(_LogFileSavePath))
                {
                    Directory.CreateDirectory(_LogFileSavePath);
                }
            }
        }


        /// <param name="fileName"></param>
        /// <param name="messages"></param>
        public static void LogXml(string fileName, params String[] messages)
        {
            // The file name is the caller's name plus ".xml" with no time stamp, so repeated calls
            // with the same name target the same file.
            LogXmlByName(GetLogXmlFilePathName(fileName), messages);
        }

        /// <param name="fileName"></param>
        /// <param name="messages"></param>
        public static void LogXmlBack(string fileName, params String[] messages)
        {
            // Works like LogXml, except that the file goes under LogXmlFileSaveBackPath.
            LogXmlByName(GetLogXmlFilePathNameBack(fileName), messages);
        }


        public static string GetLogXmlFilePathName(string fileName)
        {
            return LogXmlFileSavePath + "\\" + CreateXmlFileName(fileName);
        }
        public static string GetLogXmlFilePathNameBack(string fileName)
        {
            return LogXmlFileSaveBackPath + "\\" + CreateXmlFileName(fileName);
        }

        /// <summary>
        /// Each message is followed by CRLF, so "a","b" becomes "a\r\nb\r\n"; a null array writes
        /// an empty string.
        /// </summary>
        public static void LogXmlByName(string filePathName, params String[] messages)
        {
            StringBuilder sb = new StringBuilder();
            if (messages != null)
            {
                foreach (string s in messages)
                {
                    sb.Append(s);
                    sb.Append(ROW_RETURN);
                }
            }
            FileAccessHelper.WriteTxtFile(sb.ToString(), filePathName);
        }

        /// <summary>
        /// The text starts with the target path itself and a separator bar, then each message
        /// followed by another bar; with no messages, only the path header is written.
        /// </summary>
        public static void LogByName(string filePathName, params String[] messages)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(filePathName);
            sb.Append(ROW_SEP);
            if (messages != null)
            {
                foreach (string s in messages)
                {
                    sb.Append(s);
                    sb.Append(ROW_SEP);
                }
            }
            FileAccessHelper.WriteTxtFile(sb.ToString(), filePathName);
        }
        /// <summary>
        /// 对日志进行追加
        /// </summary>
        /// <param name="filePathName"></param>
        /// <param name="messages"></param>
        public static void LogByNameAppend(string filePathName, params String[] messages)
        {
            // Unlike LogByName, no bar follows the leading path, so "a","b" give path + "a" + bar
            // + "b" + bar, and every call repeats the path inside the appended file.
            StringBuilder sb = new StringBuilder();
            sb.Append(filePathName);
            if (messages != null)
            {
                foreach (string s in messages)
                {
                    sb.Append(s);
                    sb.Append(ROW_SEP);
                }
            }
            FileAccessHelper.WriteTxtFileAppend(sb.ToString(), filePathName, true);
        }

        /// <summary>
        /// 直接记录日志
        /// </summary>
        /// <param name="messages"></param>
        public static void Log(params String[] messages)
        {
            // Each call gets a new time-stamped file in LogFileSavePath, with no seed prefix.
            string fileName = LogFileSavePath + "\\" + CreateFileName();
            LogByName(fileName, messages);
        }


        /// <summary>
        /// 以天为单位进行
        /// </summary>
        /// <param name="messages"></param>
        public static void LogDay(params String[] messages)
        {
            // All calls on the same day append to one "yyyy-MM-dd.log" file.
            string fileName = LogFileSavePath + "\\" + CreateFileNameDay();
            LogByNameAppend(fileName, messages);
        }

        /// <summary>
        /// 根据指定名称获取文件名，格式：日期_X.log
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetFilePathName(string fileName)
        {
            string fileName2 = LogFileSavePath + "\\" + fileName;
            return fileName2;
        }

        /// <summary>
        /// 获取时间秒的，包含 日志子目录哦
        /// </summary>
        /// <param name="fileNameSeed"></param>
        /// <returns></returns>
        public static string CreateFilePathName(string fileNameSeed)
        {
            return GetFilePathName(CreateFileName(fileNameSeed));
        }

        /// <summary>
        /// 同上，但是目录是：path
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileNameSeed"></param>
        /// <returns></returns>
        public static string CreateFilePathName(string path, string fileNameSeed)
        {
            return path + "\\" + CreateFileName(fileNameSeed);
        }

        public static string CreateFileName()
        {
            return CreateFileName(string.Empty);
        }

        /// <summary>
        /// 创建文件名，格式：日期_X.log
        /// </summary>
        /// <param name="fileNameSeed"></param>
        /// <returns></returns>
        public static string CreateFileName(string fileNameSeed)
        {
            // A non-empty seed gets "__" appended, so the seed "setup" gives "setup__" + stamp +
            // ".log"; a null or empty seed gives the bare stamp.
            if (!string.IsNullOrEmpty(fileNameSeed)) fileNameSeed += "__";
            // A local name, so concurrent callers each get back the name they built.
            string name = fileNameSeed + DateTime.Now.ToString(FILENAME_TEMPLAT) + LOGFILE_EXTENTION;
            string fileName = LogFileSavePath + "\\" + name;
            // While the name is taken, a new stamp is made from the clock plus 2 ms, which moves
            // the ffff digits by about 20; the loop ends once the clock yields a free name.
            while (File.Exists(fileName))
            {
                name = fileNameSeed
                    + DateTime.Now.AddMilliseconds(2).ToString(FILENAME_TEMPLAT) + LOGFILE_EXTENTION;
                fileName = LogFileSavePath + "\\" + name;
            }
            return name;
        }

        /// <summary>
        /// 创建文件名，格式：日期_X.log
        /// </summary>
        /// <returns></returns>
        public static string CreateFileNameDay()
        {
            // There is one name per calendar day, with no seed and no collision check, so all
            // writers on the same day share the file.
            return DateTime.Now.ToString(FILENAME_TEMPLAT_DAY) + LOGFILE_EXTENTION;
        }

        /// <summary>
        /// 创建文件名，格式：名称.xml
        /// </summary>
        /// <param name="fileNameSeed"></param>
        /// <returns></returns>
        public static string CreateXmlFileName(string fileNameSeed)
        {
            return fileNameSeed + LOGXMLFILE_EXTENTION;
        }


        /// <summary>
        /// 删除日志目录下以前的日志
        /// </summary>
        /// <param name="remainDays">保留的天数</param>
        /// <returns></returns>
        public static bool DeleteLogs(int remainDays = 3)
        {
            return DeleteLogs(LogFileSavePath, remainDays);
        }

        /// <summary>
        /// 删除以前的日志
        /// </summary>
        /// <param name="remainDays">保留的天数</param>
        /// <returns></returns>
        public static bool DeleteLogs(string path, int remainDays = 3)
        {
            // Returns false only when the folder is missing; otherwise it returns true, even if
            // some deletes fail.
            DirectoryInfo dir = new DirectoryInfo(path);
            if (!dir.Exists)
            {
                return false;
            }
            FileInfo[] files = dir.GetFiles();
            if (files == null || files.Length <= 0)
            {
                return true;
            }
            else
            {
                // This is today at midnight; each file's parsed day is measured against it.
                DateTime dtCurr = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                TimeSpan tsCurr = new TimeSpan(dtCurr.Ticks);
                TimeSpan tsFile;
                DateTime dtFile;
                TimeSpan tsSub;
                string fileName;
                foreach (FileInfo f in files)
                {
                    try
                    {
                        // The first ten characters must be the yyyy-MM-dd day part. Names shorter
                        // than ten throw in Substring, and names built with a seed start with the
                        // seed instead. Any such exception is swallowed below, so the file is
                        // simply kept.
                        fileName = f.Name.Substring(0, 10);
                        dtFile = DateUtil.ParseToDateTime2(fileName);
                        tsFile = new TimeSpan(dtFile.Ticks);
                        // Duration makes the gap absolute, so day stamps in the future age the
                        // same way as past ones; with remainDays 3, a file four days off is
                        // deleted, while one three days off stays.
                        tsSub = tsCurr.Subtract(tsFile).Duration();
                        if (tsSub.Days > remainDays)
                        {
                            //超过保留天数的日志删除
                            f.Delete();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return true;
        }


        public LogService()
        {

        }

        /// <summary>
        /// 打印httpRequest
        /// </summary>
        /// <param name="messages"></param>
        public static void HttpRequest(params string[] messages)
        {
            // Writes to a fixed folder, separate from LogFileSavePath; the name is "HttpRequest-"
            // plus the day name, so one file is appended per day.
            string filePathName = @"C:\TornetixMaster5\OperationalLog\HttpRequest-" + CreateFileNameDay();
            StringBuilder sb = new StringBuilder();
            if (messages != null)
            {
                foreach (string s in messages)
                {
                    sb.Append(s);
                    sb.Append(ROW_SEP);
                }
            }
            FileAccessHelper.WriteTxtFileAppend(sb.ToString(), filePathName, true);
        }

        /// <summary>
        /// 打印每日的记录
        /// </summary>
        /// <param name="messages"></param>
        public static void PageLog(params string[] messages)
        {
            // Uses the same fixed folder as HttpRequest but the bare day name, so the file follows
            // the "yyyy-MM-dd.log" naming that LogDay uses.
            string filePathName = @"C:\TornetixMaster5\OperationalLog\" + CreateFileNameDay();
            StringBuilder sb = new StringBuilder();
            if (messages != null)
            {
                foreach (string s in messages)
                {
                    sb.Append(s);
                    sb.Append(ROW_SEP);
                }
            }
            FileAccessHelper.WriteTxtFileAppend(sb.ToString(), filePathName, true);
        }

    }
}
