/*
 * Names the Win32 hit-test codes a WM_NCHITTEST handler returns to say which part of a window is
 * under the cursor; HTCAPTION makes an area drag the window.
 */
namespace AlneVel.Common
{
    /// <summary>
    /// 窗口句柄参数
    /// </summary>
    public enum HitTest
    {
        HTERROR = -2,
        HTTRANSPARENT = -1,
        HTNOWHERE = 0,
        HTCLIENT = 1,
        /// <summary>
        /// 标题栏拖动
        /// </summary>
        HTCAPTION = 2,
        HTSYSMENU = 3,
        HTGROWBOX = 4,
        /// <summary>
        /// Several names share a value, such as 4 for HTGROWBOX and HTSIZE, so converting a value
        /// back to a name may give either one.
        /// </summary>
        HTSIZE = 4,
        HTMENU = 5,
        HTHSCROLL = 6,
        HTVSCROLL = 7,
        HTMINBUTTON = 8,
        HTMAXBUTTON = 9,
        HTLEFT = 10,
        HTRIGHT = 11,
        HTTOP = 12,
        HTTOPLEFT = 13,
        HTTOPRIGHT = 14,
        HTBOTTOM = 15,
        HTBOTTOMLEFT = 16,
        HTBOTTOMRIGHT = 17,
        HTBORDER = 18,
        HTREDUCE = 8,
        HTZOOM = 9,
        HTSIZEFIRST = 10,
        HTSIZELAST = 17,
        HTOBJECT = 19,
        HTCLOSE = 20,
        HTHELP = 21,
    }
}
