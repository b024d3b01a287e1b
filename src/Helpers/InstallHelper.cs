/*
 * Stores and reads the application's settings as string values under one subkey of
 * HKEY_LOCAL_MACHINE. Each call hands the shared root key, the subkey path and one value name to
 * RegistryKeyUtil. The root key is opened once, when the class is first used. Other code, such as
 * the language lookup in MultiLanguage, reads and writes its settings through these methods. The
 * nested MessageBoxManager works separately: it installs a thread-local window hook that replaces
 * the Yes and No button captions of dialogs initialized while the hook is registered.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using AlneVel.Core.Utils;

namespace  AlneVel.Helpers
{
    public class InstallHelper
    {
        /// <summary>
        /// The view follows the operating system rather than the process. A 32-bit process on
        /// 64-bit Windows therefore still reaches the 64-bit hive instead of the redirected 32-bit
        /// view.
        /// </summary>
        public static RegistryKey REGISTRY_NODE_KEY = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);

        /// <summary>
        /// Every value name below lives under this one subkey. Changing it moves all stored
        /// settings at once and leaves values written earlier unread.
        /// </summary>
        public static String REGISTRY_SUB_KEY = "SOFTWARE\\BIM\\BDIPMASTER5";

        public static String REGISTRY_SUB_KEY_NAME = "InstallPath";
        public static String REGISTRY_SUB_KEY_NAME_CLIENTNO = "ClientNo";

        public static String REGISTRY_SUB_KEY_NAME_LOGIN_INFO = "TornetixMicroLoginInfo";
        public static String REGISTRY_SUB_KEY_NAME_RUN_PATH = "TornetixMicroRunPath";
        public static String REGISTRY_SUB_KEY_NAME_UPLOAD_PATH = "uploadRevitInfo";

        public static String REGISTRY_SUB_KEY_NAME_TOKEN_INFO = "TornetixMicroTokenInfo";

        public static String REGISTRY_SUB_KEY_NAME_SERVERURL_INFO = "TornetixMicroServerUrlInfo";
        public static String REGISTRY_SUB_KEY_NAME_SERVERNAME_INFO = "TornetixMicroServerNameInfo";
        public static String REGISTRY_SUB_KEY_NAME_LANGUAGES = "TornetixMicroLanguagesInfo";

        /// <summary>
        /// This value is only ever cleared in this class, never given a non-empty value.
        /// </summary>
        public static String REGISTRY_SUB_KEY__NAME_ISRUNINSTALLEXE = "isRunInstallExe";

        public static bool RegistrySaveInstallPath(String installPath)
        {
            return RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME, installPath);
        }

        public static bool RegistrySaveClientNo(String clientNo)
        {
            return RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_CLIENTNO, clientNo);
        }

        public static bool RegistrySaveLoginInfo(String loginInfo)
        {
            return RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_LOGIN_INFO, loginInfo);
        }

        public static bool RegistrySaveRunPath(String runPath)
        {
            return RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_RUN_PATH, runPath);
        }

        public static String RegistryReadInstallPath()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME);
        }


        public static String RegistryReadClientNo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_CLIENTNO);
        }

        public static String RegistryReadLoginInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_LOGIN_INFO);
        }

        public static String RegistryReadRunPath()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_RUN_PATH);
        }

        /// <summary>
        /// This class has no save method for this value, nor for the token and server URL values
        /// read below.
        /// </summary>
        public static String RegistryReadUploadPath()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_UPLOAD_PATH);
        }


        public static String RegistryReadTokenInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_TOKEN_INFO);
        }

        public static String RegistryReadServerUrlInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_SERVERURL_INFO);
        }

        public static String TornetixMicroServerNameInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_SERVERNAME_INFO);
        }

        public static String TornetixMicroLanguagesInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_LANGUAGES);
        }

        /// <summary>
        /// The default "Chinese" equals the fallback in MultiLanguage.GetDefaultLanguage. A call
        /// without arguments stores the same language that is assumed when nothing is stored.
        /// </summary>
        public static void UpdateTornetixMicroLanguagesInfo(String language= "Chinese")
        {
            RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_LANGUAGES, language);
        }

        public static void CleanIsRunInstallExe()
        {
            // Clears the flag by storing an empty string; the value itself stays in the subkey.
            RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY__NAME_ISRUNINSTALLEXE, "");
        }

        /// <summary>
        /// Sets the captions of the Yes and No buttons of the message boxes that the current
        /// thread shows between Register and Unregister.
        /// </summary>
        public static class MessageBoxManager
        {
            private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

            /// <summary>
            /// Uses sequential layout with the fields in native CWPRETSTRUCT order. Reordering them
            /// would make PtrToStructure read the wrong members.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            private struct CWPRETSTRUCT
            {
                public IntPtr lResult;
                public IntPtr lParam;
                public IntPtr wParam;
                public uint message;
                public IntPtr hwnd;
            }

            [DllImport("user32.dll")]
            private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

            [DllImport("user32.dll")]
            private static extern bool UnhookWindowsHookEx(IntPtr idHook);

            [DllImport("user32.dll")]
            private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            private static extern bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string lpString);

            [DllImport("kernel32.dll")]
            private static extern int GetCurrentThreadId();

            /// <summary>
            /// A WH_CALLWNDPROCRET hook runs after the window procedure has handled the message. At
            /// WM_INITDIALOG the dialog's buttons therefore already exist, and their text can be
            /// replaced.
            /// </summary>
            private const int WH_CALLWNDPROCRET = 12;
            private const int WM_INITDIALOG = 0x0110;
            /// <summary>
            /// These are the standard control IDs of the Yes and No buttons. On any dialog lacking
            /// them, SetDlgItemText simply finds no control and nothing changes.
            /// </summary>
            private const int IDYES = 6;
            private const int IDNO = 7;

            /// <summary>
            /// Held in a field so the garbage collector keeps the delegate while the hook is set.
            /// </summary>
            private static readonly HookProc hookProc = MessageBoxHookProc;
            private static IntPtr hHook = IntPtr.Zero;

            /// <summary>
            /// The captions are read each time a dialog initializes, so changing them while the
            /// hook is registered affects the next dialog. An ampersand marks the letter after it
            /// as the keyboard mnemonic.
            /// </summary>
            public static string Yes = "&Yes";
            public static string No = "&No";

            public static void Register()
            {
                // This check makes repeated Register calls install only one hook.
                if (hHook == IntPtr.Zero)
                {
                    // A zero module handle plus the current thread ID makes the hook thread-local.
                    // The dialogs must therefore be shown on the same thread that called Register.
                    hHook = SetWindowsHookEx(WH_CALLWNDPROCRET, hookProc, IntPtr.Zero, GetCurrentThreadId());
                }
            }

            public static void Unregister()
            {
                if (hHook != IntPtr.Zero)
                {
                    UnhookWindowsHookEx(hHook);
                    // Resetting the handle lets a later Register install a fresh hook.
                    hHook = IntPtr.Zero;
                }
            }

            private static IntPtr MessageBoxHookProc(int nCode, IntPtr wParam, IntPtr lParam)
            {
                // By the Win32 hook rules, negative codes are passed on without processing.
                if (nCode >= 0)
                {
                    // lParam points to a CWPRETSTRUCT that describes the message just handled.
                    CWPRETSTRUCT msg = (CWPRETSTRUCT)Marshal.PtrToStructure(lParam, typeof(CWPRETSTRUCT));
                    if (msg.message == WM_INITDIALOG)
                    {
                        SetDlgItemText(msg.hwnd, IDYES, Yes);
                        SetDlgItemText(msg.hwnd, IDNO, No);
                    }
                }
                // The hook chain is always continued, so other hooks on the thread still run.
                return CallNextHookEx(hHook, nCode, wParam, lParam);
            }
        }
    }
}
