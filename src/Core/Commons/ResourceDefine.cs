using System.Windows.Media;

namespace AlneVel.Core.Commons
{
    /// <summary>
    /// Shared static brushes; they are not frozen, so changing one changes it everywhere it is
    /// used.
    /// </summary>
    public class ResourceDefine
    {
        /// <summary>
        /// 主背景色-浅灰白
        /// </summary>
        public static Brush 主背景色 = new SolidColorBrush(Color.FromRgb(249, 249, 249));
        /// <summary>
        /// 侧边背景色-深灰
        /// </summary>
        public static Brush 侧边背景色 = new SolidColorBrush(Color.FromRgb(78, 78, 78));
        /// <summary>
        /// 边框颜色-灰
        /// </summary>
        public static Brush 灰边框色 = new SolidColorBrush(Color.FromRgb(204, 204, 204));
        /// <summary>
        /// 灰背景色-灰
        /// </summary>
        public static Brush 灰底色 = new SolidColorBrush(Color.FromRgb(240, 240, 240));
        /// <summary>
        /// 高亮蓝色-蓝
        /// </summary>
        public static Brush 淡蓝色 = new SolidColorBrush(Color.FromRgb(53, 130, 248));
        /// <summary>
        /// 高亮蓝色-蓝
        /// </summary>
        public static Brush 蓝色 = new SolidColorBrush(Color.FromRgb(0, 157, 225));
        /// <summary>
        /// 状态白色-白
        /// </summary>
        public static Brush 状态_白色 = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        /// <summary>
        /// 状态红色-红
        /// </summary>
        public static Brush 状态_红色 = new SolidColorBrush(Color.FromRgb(255, 0, 0));
        /// <summary>
        /// 状态绿色-绿
        /// </summary>
        public static Brush 状态_绿色 = new SolidColorBrush(Color.FromRgb(0, 255, 0));


        /// <summary>
        /// 状态红X色-红
        /// </summary>
        public static Brush 状态_红色X = new SolidColorBrush(Color.FromRgb(255, 71, 71));

        /// <summary>
        /// 文字颜色-淡黑
        /// </summary>
        public static Brush 状态_淡黑色 = new SolidColorBrush(Color.FromRgb(102, 102, 102));
        /// <summary>
        /// 文字颜色-黑
        /// </summary>
        public static Brush 黑色 = new SolidColorBrush(Color.FromRgb(0, 0, 0));
        /// <summary>
        /// 文字颜色-灰
        /// </summary>
        public static Brush 灰色 = new SolidColorBrush(Color.FromRgb(204, 204, 204));//title

        /// <summary>
        /// 文字颜色-黑
        /// </summary>
        public static Brush 黑色2 = new SolidColorBrush(Color.FromRgb(51, 51, 51));

        /// <summary>
        /// 文字颜色-灰
        /// </summary>
        public static Brush 灰色2 = new SolidColorBrush(Color.FromRgb(102, 102, 102));
        /// <summary>
        /// 文字颜色-起名可改-注册蓝色
        /// </summary>
        public static Brush 注册蓝色 = new SolidColorBrush(Color.FromRgb(5, 5, 255));
        /// <summary>
        /// 白色菜单选中色
        /// </summary>
        public static Brush 菜单文字_选中_白色 = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        /// <summary>
        /// 灰色菜单非选中色
        /// </summary>
        public static Brush 菜单文字_默认_灰色 = new SolidColorBrush(Color.FromRgb(140, 140, 140));

    }
}
