using AlneVel.Core.Service;
using System.Threading;

namespace AlneVel.Core.Task
{
    /// <summary>
    /// 后台定时检测，检查相关程序是否已关闭
    /// </summary>
    public class InstallCheckTask
    {
        private static InstallCheckTask instance;

        public static InstallCheckTask Instance
        {
            get
            {
                if (instance == null) instance = new InstallCheckTask();
                return instance;
            }
        }

        private const int PERIOD_MILLISECONDS = 3000;
        private Timer timer;

        /// <summary>
        /// The first check runs at once on a pool thread, not on the caller's, and then every
        /// PERIOD_MILLISECONDS; a second call makes no second timer.
        /// </summary>
        public void StartTask()
        {
            if (timer == null)
            {
                timer = new Timer(state => InstallCheckService.Instance.Start(), null, 0, PERIOD_MILLISECONDS);
            }
        }

        public void StopTask()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }
    }
}
