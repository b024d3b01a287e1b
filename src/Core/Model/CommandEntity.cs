/*
 * Holds a file to run and the argument string to pass to it; the two-argument constructor sets
 * both, and the empty one leaves both null.
 */
namespace AlneVel.Core.Model
{
    /// <summary>
    /// 命令实体
    /// </summary>
    public class CommandEntity
    {
        /// <summary>
        /// 文件路径
        /// </summary>
        public string CommandFile { get; set; }
        /// <summary>
        /// 文件参数
        /// </summary>
        public string CommandArgs { get; set; }

        public CommandEntity() { }
        public CommandEntity(string commandFile, string commandArgs) {
            this.CommandFile = commandFile;
            this.CommandArgs = commandArgs;
        }

    }
}
