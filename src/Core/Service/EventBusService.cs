/*
 * Shared event hub: the install services raise their start, progress, done and fail events on this
 * one lazily created instance.
 */
using System.Windows;

namespace AlneVel.Core.Service
{
    /// <summary>
    /// 事件总线服务
    /// </summary>
    public class EventBusService : BaseService
    {
        private static EventBusService instance;

        public static EventBusService Instance
        {
            get
            {
                if (instance == null) instance = new EventBusService();
                return instance;
            }
        }
        
    }
}
