/*
 * Holds an uninstaller's path and arguments; ReadIsOk requires both to be non-null and non-empty.
 */
namespace AlneVel.Core.Model
{
    /// <summary>
    /// 卸载程序的路径与参数
    /// </summary>
    public class UninstallStringEntity
    {
        public string ExePath { get; set; }

        public string ExeArgs { get; set; }

        public bool ReadIsOk()
        {
            return !string.IsNullOrEmpty(this.ExePath) && !string.IsNullOrEmpty(this.ExeArgs);
        }
    }

}
