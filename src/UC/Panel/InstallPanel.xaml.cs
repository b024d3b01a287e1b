/*
 * Runs the installer and uninstaller screens. The constructor picks the install or uninstall
 * layout, starts a timer that rotates background images and texts, and wires click handlers and an
 * event bus listener. An install either checks a typed or picked folder and runs the install
 * worker at once, or first downloads a source zip into a fixed staging folder on drive C; the
 * download's events move a progress bar and, when it finishes, start the same install worker. The
 * install and uninstall services report back as string event codes on the bus, which
 * Instance_OnClickMouse maps onto step grids, percent bars and messages. State is shared through
 * static AppData flags and values under one machine-wide registry subkey, so most buttons do
 * nothing until the path check and checkRefresh have set those flags.
 */
using AlneVel.Core.Commons;
using AlneVel.Core.Log;
using AlneVel.Core.Model;
using AlneVel.Core.Service;
using AlneVel.Core.Task;
using AlneVel.Core.Utils;
using AlneVel.Entity;
using AlneVel.Helpers.Languages;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace AlneVel.UC.Panel
{
    /// <summary>
    /// InstallPanel.xaml 的交互逻辑
    /// </summary>
    public partial class InstallPanel : BaseUserControl
    {
        /// <summary>
        /// The local machine hive is opened in the view that matches the OS bitness, so a 32-bit
        /// process on a 64-bit OS reads and writes the 64-bit view rather than being redirected to
        /// the WOW6432Node branch.
        /// </summary>
        public static RegistryKey REGISTRY_NODE_KEY = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
            Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);

        /// <summary>
        /// Every registry value this panel reads or writes lives under this subkey of the hive
        /// above; the name fields below are value names inside it.
        /// </summary>
        public static string REGISTRY_SUB_KEY = @"SOFTWARE\BIM\BDIPMASTER5";//注册表子键名
        /// <summary>
        /// Holds the full path of the installed executable; the install worker writes it last and
        /// imgStartRun reads it back to launch the program.
        /// </summary>
        public static string REGISTRY_SUB_KEY_NAME_RUN_PATH = "TornetixMicroRunPath";//需要建运行的键名
        /// <summary>
        /// Read by UpdateProgress, which cuts the last two segments off this value to get the
        /// application folder.
        /// </summary>
        public static string REGISTRY_SUB_KEY_NAME_SAVE_RUN_PATH = "saveRunPath";//需要建运行的键名
        /// <summary>
        /// Every write in this panel stores an empty string here: on install click, in the
        /// uninstall worker, on start-run and on exit.
        /// </summary>
        public static string REGISTRY_SUB_KEY_isRunInstallExe = "isRunInstallExe";//需要建运行的键名是否运行过安装文件
        /// <summary>
        /// Only the exact lowercase string "true" sends the Loaded handler down the update path;
        /// the install worker clears it afterwards, so the next start takes the normal install
        /// path.
        /// </summary>
        public static string REGISTRY_SUB_KEY_NAME_UPDATE = "isUpdate";//需要建运行的键名是否运行过更新文件
        public static string REGISTRY_SUB_KEY_NAME_LOGOPNG_PATH = "logo";  //需要建运行的键名

        /// <summary>
        /// Kept as a field so the dialog keeps its SelectedPath between clicks;
        /// btnSelectInstallPath_Click relies on that when the dialog is cancelled.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog openFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
        /// <summary>
        /// Carousel interval in seconds, used once in the constructor to build the timer interval.
        /// </summary>
        private int TIME_SPAN_SECONDS = 10;
        /// <summary>
        /// Started from the download-done handler, the select-path install button and the manual
        /// install handler. RunWorkerAsync throws InvalidOperationException while the worker is
        /// still busy, and only the uninstall worker is guarded with IsBusy.
        /// </summary>
        private BackgroundWorker backgroundWorkerInstallProcess;
        private BackgroundWorker backgroundWorkerUninstallProcess;
        /// <summary>
        /// Replaced from the event data on every install or uninstall progress event; imgStartRun
        /// launches nothing while it is still null, so the run button works only after at least one
        /// such event.
        /// </summary>
        public InstallPathEntity InstallPathEntityItem = null;
        /// <summary>
        /// Rotation counter for all three carousels; it grows by one per tick and is never reset,
        /// because each grid takes it modulo its own child count.
        /// </summary>
        private int ImageIndex = 0;
        private DispatcherTimer adImgagesTimer;
        /// <summary>
        /// Total download size from the download start event; UpdateProgressCurValue divides by it,
        /// so the start event has to arrive before any progress event.
        /// </summary>
        private double DownLoadAllSize = 0;

        public InstallPanel()
        {
            //初始化默认语言
            MultiLanguage.SetDefaultLanguage();
            // Must run before InitLanguages and the visibility settings below, because they use
            // controls that InitializeComponent creates.
            InitializeComponent();
            InitLanguages();
            // In uninstall mode the uninstall grid starts on step 0. ChangeUI_Uninstall also sets
            // AppData.isUninstall, which later makes checkRefresh keep the install step grid
            // hidden.
            if (AppData.IsCallbyUninstall)
            {
                gridUninstallStepA.Visibility = Visibility.Visible;
                ChangeUI_Uninstall(0);
            }
            else
            {
                gridUninstallStepA.Visibility = Visibility.Hidden;
            }
            backgroundWorkerInstallProcess = new BackgroundWorker();
            backgroundWorkerUninstallProcess = new BackgroundWorker();
            // Any change to the agreement box re-runs checkRefresh, the single place that sets
            // AppData.IsReadyForInstall.
            checkAgreement.Checked += checkAgreement_Checked;
            checkAgreement.Unchecked += checkAgreement_Unchecked;
            // These handlers are attached to the button-down event even though their names end in
            // Up, so they fire on press.
            imgInstallNow.MouseLeftButtonDown += ImgInstallNow_MouseLeftButtonUp;
            btnInstallA.MouseLeftButtonDown += BtnInstallA_MouseLeftButtonUp;
            imgInstallNow2.MouseLeftButtonDown += ImgInstallNow2_MouseLeftButtonUp;
            // All progress from the check, install and uninstall services reaches this panel
            // through this one callback, keyed by event code.
            EventBusService.Instance.OnClickMouse += Instance_OnClickMouse;
            this.Loaded += InstallPanel_Loaded;
            backgroundWorkerInstallProcess.DoWork += backgroundWorkerInstallProcess_DoWork;
            backgroundWorkerUninstallProcess.DoWork += backgroundWorkerUninstallProcess_DoWork;
            backgroundWorkerUninstallProcess.RunWorkerCompleted += backgroundWorkerUninstallProcess_RunWorkerCompleted;
            // A DispatcherTimer raises Tick on the UI thread; the first image change comes one
            // full interval after Start.
            this.adImgagesTimer = new System.Windows.Threading.DispatcherTimer();
            this.adImgagesTimer.Tick += new EventHandler(adImgagesTimerCycle);
            this.adImgagesTimer.Interval = new TimeSpan(0, 0, 0, TIME_SPAN_SECONDS);
            this.adImgagesTimer.Start();
        }
        private void InitLanguages()
        {
            // An empty saved language means a first start or an update from an older version, so
            // the system culture is mapped instead. Indexes: 0 Simplified Chinese, 1 English, 2
            // Traditional Chinese.
            string languange = MultiLanguage.GetDefaultLanguage();
            if (string.IsNullOrEmpty(languange))
            {
                //第一次打开/老用户更新
                string lan = MultiLanguage.GetDefaultSystemLanguage();

                // Example: a system culture of "zh-HK" lands on index 2, "zh-Hans" on index 0, and
                // any non-Chinese culture such as "en-US" or "de-DE" falls to English, index 1.
                if ("zh-cn".Equals(lan, StringComparison.OrdinalIgnoreCase) || "zh-hans".Equals(lan, StringComparison.OrdinalIgnoreCase))
                {
                    languageCombobox.SelectedIndex = 0;
                }
                else if (("zh-hant".Equals(lan, StringComparison.OrdinalIgnoreCase) ||
                         "zh-tw".Equals(lan, StringComparison.OrdinalIgnoreCase) ||
                         "zh-hk".Equals(lan, StringComparison.OrdinalIgnoreCase)) ||
                         "zh-mo".Equals(lan, StringComparison.OrdinalIgnoreCase))
                {
                    languageCombobox.SelectedIndex = 2;

                }
                else
                {
                    languageCombobox.SelectedIndex = 1;
                }
               

            }
            else
            {
                // A saved name other than the two checked here, including "Chinese", selects index
                // 0.
                if ("English".Equals(languange))
                {
                    languageCombobox.SelectedIndex = 1;
                }
                else if ("ChineseTradition".Equals(languange))
                {
                    languageCombobox.SelectedIndex = 2;
                }
                else
                {
                    languageCombobox.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// 语言切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LangCbx_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // This is the reverse of InitLanguages: index 1 saves "English", index 2
            // "ChineseTradition", and anything else, including -1 with nothing selected, saves
            // "Chinese".
            int selectedIndex = languageCombobox.SelectedIndex;
            if (1 == selectedIndex)
            {
                // en
                MultiLanguage.SetDefaultLanguage("English");
            }
            else if(2 == selectedIndex)
            {
                // cht
                MultiLanguage.SetDefaultLanguage("ChineseTradition");
            }
            else
            {
                // zh
                MultiLanguage.SetDefaultLanguage("Chinese");
            }
        }
        private void InstallPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // The update flag is checked first, so an update skips the path-selection steps and
            // the install check task completely.
            string isUpdate = RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_UPDATE);
            if ("true".Equals(isUpdate))
            {
                this.UpdateProgress();
            }
            else//install
            {
                //启动检测任务
                InstallCheckTask.Instance.StartTask();
                // Setting the text raises TextSelectInstallPath_TextChanged, which checks the
                // default path and sets AppData.isInstall before the user touches anything.
                this.textSelectInstallPath.Text = WpfApplicationHelper.SystemInstallPath_ProgramFilesX86_TornetixMaster;
                gridStepA.Visibility = Visibility.Visible;
                gridStepB.Visibility = Visibility.Hidden;
                gridStepC.Visibility = Visibility.Hidden;
                adImgagesTimer.Start();
                // When the uninstaller was started for an immediate uninstall, the worker starts
                // here; its DoWork does nothing until checkRefresh has set IsReadyForInstall, and
                // checkRefresh starts the worker again once that happens.
                if (AppData.IsCallbyUninstallNow)
                {
                    backgroundWorkerUninstallProcess.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// 检测安装后进行更新
        /// </summary>
        public void UpdateProgress()
        {
            // The stored value ends in a folder plus a trailing backslash, and two segments are
            // cut off. Example: "D:\Apps\Prog\dll\" gives "D:\Apps\Prog\dll" after the first cut,
            // then the last backslash in that string gives appPath "D:\Apps\Prog".
            string filePath = RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, InstallPanel.REGISTRY_SUB_KEY, InstallPanel.REGISTRY_SUB_KEY_NAME_SAVE_RUN_PATH);
            int class_index = filePath.Substring(0, filePath.LastIndexOf('\\')).LastIndexOf("\\");
            string appPath = filePath.Substring(0, class_index);
            // Dispatcher.Invoke runs the delegate synchronously, also when UpdateProgress is
            // already on the UI thread, as it is when called from Loaded.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                gridStepA.Visibility = Visibility.Hidden;
                gridStepB.Visibility = Visibility.Hidden;
                gridStepC.Visibility = Visibility.Hidden;
                gridStepProgress.Visibility = Visibility.Visible;
                label_choose_path.Visibility = Visibility.Hidden;
                this.adImgagesTimer.Start();
            }));
            // Same fixed staging folder that the install worker later uses as its source path.
            string targetAppPath = @"C:\TornetixMaster5";
            if (!Directory.Exists(targetAppPath))
            {
                Directory.CreateDirectory(targetAppPath);
            }
            string sourceVersion = GetSourceZipVersion();
            this.getSourceFiles(targetAppPath, sourceVersion);
            // getSourceFiles only starts the download on a task, and the done handler reaches the
            // UI thread through Dispatcher.Invoke. When this method runs on the UI thread, this
            // assignment therefore lands before the install worker reads AppData.targetAppPath.
            AppData.targetAppPath = appPath;


          
        }
        /// <summary>
        /// 轮播背景图片和背景文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void adImgagesTimerCycle(object sender, EventArgs e)
        {
            // The texts are fetched again on every tick, so a language change shows from the next
            // rotation. Index i of the image grids also indexes this twelve-entry array, so those
            // grids must have at most twelve children.
            string[] currentbackgroundTexts = {MultiLanguage.GetDefaultLanguageString("background_text")
                ,MultiLanguage.GetDefaultLanguageString("background_text1")
                ,MultiLanguage.GetDefaultLanguageString("background_text2")
                ,MultiLanguage.GetDefaultLanguageString("background_text3")
                ,MultiLanguage.GetDefaultLanguageString("background_text4")
                ,MultiLanguage.GetDefaultLanguageString("background_text5")
                ,MultiLanguage.GetDefaultLanguageString("background_text6")                
                ,MultiLanguage.GetDefaultLanguageString("background_text7")
                ,MultiLanguage.GetDefaultLanguageString("background_text8")
                ,MultiLanguage.GetDefaultLanguageString("background_text9")
                ,MultiLanguage.GetDefaultLanguageString("background_text10")
                ,MultiLanguage.GetDefaultLanguageString("background_text11")
            };//需要展示的背景文字
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                //安装界面轮播图
                for (int i = 0; i < installXpanelBTopGridImages.Children.Count; i++)
                {
                    // Example: with 3 images and ImageIndex 7, 7 % 3 = 1, so only the second image
                    // and the second text are shown.
                    if (ImageIndex % installXpanelBTopGridImages.Children.Count == i)
                    {
                            installXpanelBTopGridImages.Children[i].Visibility = Visibility.Visible;
                        installXpanelBTopGrid_text.Text = currentbackgroundTexts[i];
                    }
                    else
                    {
                        installXpanelBTopGridImages.Children[i].Visibility = Visibility.Hidden;
                    }
                }
                //卸载界面轮播图
                for (int i = 0; i < unXpanelBTopGrid.Children.Count; i++)
                {
                    // The uninstall carousel shares the counter but shows no text, so its child
                    // count is not tied to the text array.
                    if (ImageIndex % unXpanelBTopGrid.Children.Count == i)
                    {
                        unXpanelBTopGrid.Children[i].Visibility = Visibility.Visible;
                    }
                    else
                    {
                        unXpanelBTopGrid.Children[i].Visibility = Visibility.Hidden;
                    }
                }
                //安装进度界面轮播图
                for (int i = 0; i < installProgressTopGridImages.Children.Count; i++)
                {
                    if (ImageIndex % installProgressTopGridImages.Children.Count == i)
                    {
                        installProgressTopGridImages.Children[i].Visibility = Visibility.Visible;
                        background_text.Text = currentbackgroundTexts[i];
                    }
                    else
                    {
                        installProgressTopGridImages.Children[i].Visibility = Visibility.Hidden;
                    }
                }
            }
            ));
            // Incremented after the synchronous Invoke, so each tick shows the current index and
            // then moves on by one.
            ImageIndex += 1;
        }
        /// <summary>
        /// 程序中止主函数
        /// </summary>
        /// <param name="eventCode"></param>
        /// <param name="data"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instance_OnClickMouse(string eventCode, object data, object sender, EventArgs e)
        {
            // Every UI change for the event is marshalled to the dispatcher, since the services
            // may raise events from background workers or tasks. The three prefixes are tested
            // separately, and an unknown code only changes the parts whose prefix it matches.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                #region 软件安全性检测
                if (eventCode.StartsWith("install_check_"))
                {
                    switch (eventCode)
                    {
                        case "install_check_start":
                            //检测中
                            this.checkProcess.Content = "";
                            // A running check clears the warning text in both labels, which sit on
                            // the install screens.
                            this.checkProcess.Foreground = ResourceDefine.状态_白色;
                            this.checkProcess2.Content = "";
                            this.checkProcess2.Foreground = ResourceDefine.状态_白色;
                            break;
                        case "install_check_done":
                            //检测完成
                            CheckProcessEntity checkProcessEntity = AppData.CheckProcessData;
                            // A found blocking process shows the service's error text in red.
                            // checkRefresh then sees HasExe and keeps install disabled until a
                            // later check no longer finds it.
                            if (checkProcessEntity.HasExe)
                            {
                                this.checkProcess.Content = checkProcessEntity.ErrorMsg;
                                this.checkProcess.Foreground = ResourceDefine.状态_红色;
                                this.checkProcess2.Content = checkProcessEntity.ErrorMsg;
                                this.checkProcess2.Foreground = ResourceDefine.状态_红色;
                            }
                            else
                            {
                                this.checkProcess.Content = string.Empty;
                                this.checkProcess.Foreground = ResourceDefine.状态_白色;
                                this.checkProcess2.Content = string.Empty;
                                this.checkProcess2.Foreground = ResourceDefine.状态_白色;
                            }
                            checkRefresh();
                            break;
                    }
                }
                #endregion
                #region 安装进度
                if (eventCode.StartsWith("install_process_"))
                {
                    // Message order matters: start, installing, complete, success and failure map
                    // to indexes 0 to 4 in the switch below.
                    string[] process_arr = {MultiLanguage.GetDefaultLanguageString("start_installation")
                    ,MultiLanguage.GetDefaultLanguageString("installing")
                    ,MultiLanguage.GetDefaultLanguageString("the_installation_is_complete")
                    ,MultiLanguage.GetDefaultLanguageString("successful_installation")
                    ,MultiLanguage.GetDefaultLanguageString("installation_failed")};
                    // Starts as an empty entity; only the done and success cases replace it with
                    // the server's version data, so the version labels change only then.
                    VersionEntity ve = new VersionEntity();
                    // Install events must carry a ModelData; any other payload makes this cast
                    // throw inside the dispatcher call.
                    ModelData modelData = (ModelData)data;
                    this.InstallPathEntityItem = modelData.InstallPathEntityItem;
                    string msg = "";
                    switch (eventCode)
                    {
                        case "install_process_start":
                            msg = process_arr[0];
                            installXpanelBTop.Visibility = Visibility.Visible;
                            break;
                        case "install_process_doing":
                            msg = process_arr[1];
                            installXpanelBTop.Visibility = Visibility.Visible;
                            installProgressFinish.Visibility = Visibility.Visible;
                            break;
                        case "install_process_done":
                            msg = process_arr[2];
                            modelData.Percent = 100;
                            installXpanelBTop.Visibility = Visibility.Hidden;
                            gridStepProgress.Visibility = Visibility.Hidden;
                            installProgressFinish.Visibility = Visibility.Hidden;
                            imgInstallProcessFinish.Visibility = Visibility.Visible;
                            versionNumber.Visibility = Visibility.Visible;
                            labelContent.Visibility = Visibility.Visible;
                            imgStartRun.Visibility = Visibility.Visible;
                            gridlabelFinish.Visibility = Visibility.Visible;
                            // The target path is appended to whatever the label already holds, not
                            // to a fixed text.
                            labelFinish.Content = labelFinish.Content?.ToString() + AppData.targetAppPath;
                            ve = this.GetVersionContent();
                            break;
                        case "install_process_success":
                            msg = process_arr[3];
                            modelData.Percent = 100;
                            installXpanelBTop.Visibility = Visibility.Hidden;
                            gridStepProgress.Visibility = Visibility.Hidden;
                            installProgressFinish.Visibility = Visibility.Hidden;
                            imgInstallProcessFinish.Visibility = Visibility.Visible;
                            versionNumber.Visibility = Visibility.Visible;
                            labelContent.Visibility = Visibility.Visible;
                            imgStartRun.Visibility = Visibility.Visible;
                            gridlabelFinish.Visibility = Visibility.Visible;
                            labelFinish.Content = labelFinish.Content?.ToString() + AppData.targetAppPath;
                            ve = this.GetVersionContent();
                            break;
                        case "install_process_fail":
                            msg = process_arr[4];
                            gridStepProgress.Visibility = Visibility.Hidden;
                            installXpanelBTop.Visibility = Visibility.Visible;
                            break;
                    }
                    // GetVersionContent returns an empty entity on a failed request, so the labels
                    // are set only when a currentVersion was actually read.
                    if (ve?.currentVersion != null)
                    {
                        versionNumber.Content = ve.currentVersion.version;
                        labelContent.Content = ve.currentVersion.description;
                    }
                    // Example: a 400-pixel track and Percent 37 give a bar 148 pixels wide. Done
                    // and success force Percent to 100 so the bar fills completely.
                    this.processPercent.Width = processAll.Width * modelData.Percent / 100;
                    this.processPercentLabel.Content = modelData.Percent.ToString() + "%";
                    this.processMsg.Content = msg;
                }
                #endregion
                #region UI增加卸载界面
                if (eventCode.StartsWith("uninstall_process_"))
                {
                    // Same index order as the install messages: start, uninstalling, complete,
                    // success, failure.
                    string[] process_arr = {MultiLanguage.GetDefaultLanguageString("start_uninstall")
                    ,MultiLanguage.GetDefaultLanguageString("uninstalling")
                    ,MultiLanguage.GetDefaultLanguageString("uninstall_complete")
                    ,MultiLanguage.GetDefaultLanguageString("uninstalled_successfully")
                    ,MultiLanguage.GetDefaultLanguageString("uninstall_failed")};
                    ModelData modelData = (ModelData)data;
                    this.InstallPathEntityItem = modelData.InstallPathEntityItem;
                    string msg = "";
                    switch (eventCode)
                    {
                        case "uninstall_process_start":
                            msg = process_arr[0];
                            // Step 1 shows the in-progress panel, step 2 the finished panel, and a
                            // failure returns to step 0 so the user can start again.
                            ChangeUI_Uninstall(1);
                            break;
                        case "uninstall_process_doing":
                            msg = process_arr[1];
                            ChangeUI_Uninstall(1);
                            break;
                        case "uninstall_process_done":
                            ChangeUI_Uninstall(2);
                            msg = process_arr[2];
                            modelData.Percent = 100;
                            this.gridStepA.Visibility = Visibility.Hidden;
                            this.readyLeave.Visibility = Visibility.Hidden;
                            this.unstallSuccess.Visibility = Visibility.Visible;
                            this.unXlabelA.Visibility = Visibility.Hidden;
                            this.unXlabelB.Visibility = Visibility.Hidden;
                            break;
                        case "uninstall_process_success":
                            ChangeUI_Uninstall(2);
                            msg = process_arr[3];
                            modelData.Percent = 100;
                            this.gridStepA.Visibility = Visibility.Hidden;
                            this.unstallSuccess.Visibility = Visibility.Visible;
                            this.readyLeave.Visibility = Visibility.Hidden;
                            break;
                        case "uninstall_process_fail":
                            ChangeUI_Uninstall(0);
                            msg = process_arr[4];
                            break;
                    }
                    // The uninstall bar is sized against the install track processAll, not a track
                    // of its own, so both bars share one full width.
                    this.unprocessPercent.Width = processAll.Width * modelData.Percent / 100;
                    this.unprocessPercentLabel.Content = modelData.Percent.ToString() + "%";
                    this.unprocessMsg.Content = msg;
                    // In immediate-uninstall mode nobody needs the finished screen, so done or
                    // success closes the application at once.
                    if (AppData.IsCallbyUninstallNow)
                    {
                        if ("uninstall_process_success" == eventCode ||
                            "uninstall_process_done" == eventCode
                            )
                        {
                            //关闭软件
                            ExitApplication();
                        }
                    }
                }
                #endregion
            }));
        }
        /// <summary>
        /// 0:全没卸载 1:卸载中 2:卸载完成
        /// </summary>
        /// <param name="step"></param>
        private void ChangeUI_Uninstall(int step)
        {
            // The flag is set for every step, including 0, so any call marks the session as
            // uninstall mode for checkRefresh.
            AppData.isUninstall = true;
            switch (step)
            {
                case 1:
                    this.unXpanelA.Visibility = Visibility.Hidden;
                    this.unXpanelB.Visibility = Visibility.Visible;
                    this.unXpanelC.Visibility = Visibility.Hidden;
                    break;
                case 2:
                    this.unXpanelA.Visibility = Visibility.Hidden;
                    this.unXpanelB.Visibility = Visibility.Hidden;
                    this.unXpanelC.Visibility = Visibility.Visible;
                    break;
                default:
                    this.unXpanelA.Visibility = Visibility.Visible;
                    this.unXpanelB.Visibility = Visibility.Hidden;
                    this.unXpanelC.Visibility = Visibility.Hidden;
                    break;
            }
        }
        /// <summary>
        /// 按所选路径安装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgInstallNow2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // IsReadyForInstall is set only by checkRefresh, which needs a valid path, a checked
            // agreement and no blocking process.
            if (AppData.IsReadyForInstall)
            {

                string targetAppPath = "";
                // Runs synchronously on the UI thread, so targetAppPath is filled before the
                // checks below. Doubled backslashes are collapsed to single ones first.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    targetAppPath = this.textSelectInstallPath.Text;
                    targetAppPath = targetAppPath.Replace("\\\\", "\\");
                    this.label_choose_path.Visibility = Visibility.Hidden;
                }));
                // A path with no backslash gets one appended, so the drive-prefix cut below always
                // finds an index. Example: "D:" becomes "D:\".
                if (targetAppPath.IndexOf("\\") == -1)
                {
                    targetAppPath += "\\";
                }
                var lockpathindex = targetAppPath.IndexOf("\\");
                // The prefix up to and including the first backslash is compared, lowercased,
                // against each drive root. Example: "d:\apps\x" gives "d:\", which matches a "D:\"
                // drive; "apps\x" gives "apps\", which matches no drive.
                string lockpath = targetAppPath.Substring(0, lockpathindex + 1).ToLower();//当前安装目录的盘符
                bool isright = true;
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                foreach (DriveInfo d in allDrives)
                {
                    string path = d.Name.ToLower();
                    if (lockpath == path)
                    {
                        // A bare drive root gets the default folder name appended. Example: for
                        // "D:\" the index 2 is at least length 3 minus 1, so the path becomes
                        // "D:\" plus the folder name, while "D:\Apps" is kept as typed.
                        var isEnd = lockpathindex >= targetAppPath.Length - 1;
                        if (isEnd)
                        {
                            targetAppPath += "TornetixMaster5";
                        }
                        isright = true;
                        break;
                    }
                    else
                    {
                        // Each drive that does not match sets the result to false, and only a
                        // match sets it back and stops the loop. If the machine reports no drives
                        // at all, the result stays true.
                        isright = false;
                        continue;
                    }
                }
                if (!isright)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        this.label_choose_path.Visibility = Visibility.Visible;
                    }));
                    return;
                }
                AppData.targetAppPath = targetAppPath;
                //卸载动作
                InstallProcessService.Instance.BeforeInstall_UninstallOne();
                if (!InstallCheckService.Instance.HasInstallOne())
                {
                    InstallProcessService.Instance.BeforeInstall_UninstallTwo();
                    if (!InstallCheckService.Instance.HasInstallTwo())
                    {
                        this.gridStepA.Visibility = Visibility.Hidden;
                        this.gridStepB.Visibility = Visibility.Hidden;
                        this.gridStepC.Visibility = Visibility.Visible;
                        //执行安装
                        this.backgroundWorkerInstallProcess.RunWorkerAsync();
                    }
                }
            }
        }
        /// <summary>
        /// 切换到安装路径界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnInstallA_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Moves from the first step to the path-selection step, but only once checkRefresh has
            // marked the installer ready.
            if (AppData.IsReadyForInstall)
            {
                this.gridStepA.Visibility = Visibility.Hidden;
                this.gridStepB.Visibility = Visibility.Visible;
                this.gridStepC.Visibility = Visibility.Hidden;
            }
        }

        private void licenseOne_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the agreement page from AppData.AgreementLicenseUrl. The down handler does the
            // same but logs any exception instead of letting it propagate.
            WebBrowserUtil.OpenUrl(AppData.AgreementLicenseUrl);
        }

        private void licenseOne_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                WebBrowserUtil.OpenUrl(AppData.AgreementLicenseUrl);
            }
            catch (Exception ex)
            {
                LogService.PageLog(ex.StackTrace);
            }
        }
        private void checkAgreement_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            checkRefresh();
        }
        private void checkAgreement_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            checkRefresh();
        }
        private void checkRefresh()
        {
            // All three must hold: a valid path from the text check, a ticked agreement box, and
            // no blocking process found by the last check.
            if (AppData.isInstall && this.checkAgreement.IsChecked == true && !AppData.CheckProcessData.HasExe)
            {
                // In uninstall mode the install step grid and its button stay hidden whatever the
                // outcome, because ChangeUI_Uninstall set isUninstall.
                if (AppData.isUninstall)//判断是进行安装还是升级安装
                {
                    this.gridStepA.Visibility = Visibility.Hidden;
                    this.imgInstallNow.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.imgInstallNow.Visibility = Visibility.Visible;
                }
                this.imgInstallNow_close.Visibility = Visibility.Hidden;
                AppData.IsReadyForInstall = true;
                // This is where an immediate uninstall actually proceeds. The IsBusy guard matters
                // because checkRefresh runs on every checkbox change and every check result, and a
                // second RunWorkerAsync on a busy worker throws.
                if (AppData.IsCallbyUninstallNow)
                {
                    if (!this.backgroundWorkerUninstallProcess.IsBusy)
                    {
                        this.backgroundWorkerUninstallProcess.RunWorkerAsync();
                    }
                }
            }
            else
            {
                if (AppData.isUninstall)
                {
                    this.gridStepA.Visibility = Visibility.Hidden;
                    this.imgInstallNow_close.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.imgInstallNow_close.Visibility = Visibility.Visible;
                }
                // When not ready, the active install button is always hidden and IsReadyForInstall
                // is cleared, so the install and uninstall workers both stop being started by the
                // ready-gated handlers.
                this.imgInstallNow.Visibility = Visibility.Hidden;
                AppData.IsReadyForInstall = false;
            }
        }
        /// <summary>
        /// 检测安装盘路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextSelectInstallPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The same drive-prefix check as the select-path install button, run on every
            // keystroke or programmatic text change so the flags always match the box.
            string installPath = this.textSelectInstallPath.Text;
            installPath = installPath.Replace("\\\\", "\\");
            if (installPath.IndexOf("\\") == -1)
            {
                installPath += "\\";
            }
            var lockpathindex = installPath.IndexOf("\\");
            string lockpath = installPath.Substring(0, lockpathindex + 1).ToLower();//当前安装目录的盘符
            bool isright = true;
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {
                string path = d.Name.ToLower();
                if (lockpath == path)
                {
                    var isEnd = lockpathindex >= installPath.Length - 1;
                    if (isEnd)
                    {
                        installPath += "TornetixMaster5";
                    }
                    isright = true;
                    break;
                }
                else
                {
                    isright = false;
                    continue;
                }
            }
            if (!isright)
            {
                // An invalid drive clears AppData.isInstall, so ImgInstallNow_MouseLeftButtonUp
                // returns early and checkRefresh stays not ready.
                AppData.isInstall = false;
                this.label_choose_path.Visibility = Visibility.Visible;
                this.imgInstallNow.Visibility = Visibility.Hidden;
                this.imgInstallNow_close.Visibility = Visibility.Visible;
            }
            else
            {
                AppData.isInstall = true;
                this.label_choose_path.Visibility = Visibility.Hidden;
                this.imgInstallNow.Visibility = Visibility.Visible;
                this.imgInstallNow_close.Visibility = Visibility.Hidden;
                AppData.targetAppPath = installPath;
                // The typed path also replaces a folder picked earlier; the run path is built from
                // it.
                AppData.installPath = installPath;
            }
        }
        /// <summary>
        /// 变更安装路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectInstallPath_Click(object sender, RoutedEventArgs e)
        {
            this.label_choose_path.Visibility = Visibility.Hidden;
            // The text is used as the dialog's starting folder only when
            // FileAccessHelper.CreateDirectory reports success for it.
            if (FileAccessHelper.CreateDirectory(this.textSelectInstallPath.Text))
            {
                this.openFolderDialog.SelectedPath = this.textSelectInstallPath.Text;
            }
            string installPath = "";
            // A confirmed choice longer than three characters, meaning not a bare root such as
            // "D:\", gets the default folder name added under it.
            if (openFolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && openFolderDialog.SelectedPath.Length > 3)
            {
                installPath = openFolderDialog.SelectedPath + "\\TornetixMaster5";
            }
            else
            {
                // A cancelled dialog or a bare root still produces a path from the dialog's last
                // folder. Examples: a cancel on "D:\Apps" gives "D:\Apps" plus the default folder,
                // "D:\" gives "D:\" plus the folder, and a folder already ending in the default
                // name is kept unchanged.
                if (openFolderDialog.SelectedPath.EndsWith("\\TornetixMaster5"))
                {
                    installPath = openFolderDialog.SelectedPath;
                }
                else
                {
                    if (openFolderDialog.SelectedPath.EndsWith("\\"))
                    {
                        installPath = openFolderDialog.SelectedPath + "TornetixMaster5";
                    }
                    else
                    {
                        installPath = openFolderDialog.SelectedPath + "\\TornetixMaster5";
                    }
                }
            }
            AppData.installPath = installPath;
            // Setting the text raises TextChanged, which checks the drive and overwrites
            // installPath and targetAppPath with the checked value.
            this.textSelectInstallPath.Text = installPath;
        }
        /// <summary>
        /// 获取指定的版本信息
        /// </summary>
        /// <returns></returns>
        public VersionEntity GetVersionContent()
        {
            VersionEntity ve = new VersionEntity();
            // The UpdateUrl setting is joined by plain concatenation, so it must end with a slash
            // for the relative "conf/" path to form a valid URL.
            string url = ConfigurationManager.AppSettings["UpdateUrl"] + "conf/Versions.json";
            try
            {
                string responseFromServer = HttpUtil.HttpGet(url);
                ve = JsonHelper.Deserialize<VersionEntity>(responseFromServer);
            }
            catch (Exception ex)
            {
                LogService.PageLog("CallApi的Get请求异常：[" + url + "]" + ex.Message, ex.StackTrace);
            }
            // On any exception the empty entity created above is returned rather than null.
            return ve;
        }

        /// <summary>
        /// 获取源码版本信息
        /// </summary>
        /// <returns></returns>
        public string GetSourceZipVersion()
        {
            string resp = "";
            string url = ConfigurationManager.AppSettings["UpdateUrl"] + "conf/SourceZipVersion.json";
            try
            {
                string responseFromServer = HttpUtil.HttpGet(url);
                VersionEntity ve = JsonHelper.Deserialize<VersionEntity>(responseFromServer);
                if (ve != null)
                {
                    // An empty string comes back on a failed request or a null result;
                    // getSourceFiles treats that as an install failure.
                    resp = ve.currentVersion.version;
                }
            }
            catch (Exception ex)
            {
                LogService.PageLog("CallApi的Get请求异常：[" + url + "]" + ex.Message, ex.StackTrace);
            }
            return resp;
        }

        /// <summary>
        /// 下载源文件并安装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgInstallNow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // This is the download-first install: it needs both the readiness flag and a valid
            // path, and it always stages the package in the fixed folder on drive C, whatever path
            // was chosen.
            if (AppData.IsReadyForInstall)
            {
                if (AppData.isInstall)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        this.gridStepA.Visibility = Visibility.Hidden;
                        this.gridStepB.Visibility = Visibility.Hidden;
                        this.gridStepC.Visibility = Visibility.Hidden;
                        // The download progress grid replaces every step grid before the blocking
                        // uninstall and network calls below run.
                        this.gridStepProgress.Visibility = Visibility.Visible;
                        label_choose_path.Visibility = Visibility.Hidden;
                    }));
                    RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_isRunInstallExe, "");

                    string targetAppPath = @"C:\TornetixMaster5";

                    //卸载动作
                    InstallProcessService.Instance.BeforeInstall_UninstallOne();
                    // Same rule as the select-path button: the download starts only if neither
                    // kind of earlier installation is left after the uninstall attempts.
                    if (!InstallCheckService.Instance.HasInstallOne())
                    {
                        InstallProcessService.Instance.BeforeInstall_UninstallTwo();
                        if (!InstallCheckService.Instance.HasInstallTwo())
                        {
                            if (!Directory.Exists(targetAppPath))
                            {
                                Directory.CreateDirectory(targetAppPath);
                            }
                            string sourceVersion = GetSourceZipVersion();
                            // Returns once the download task has started; the install itself
                            // starts later from Method_eventDownloadDone.
                            this.getSourceFiles(targetAppPath, sourceVersion);
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }



        private void getSourceFiles(string targetAppPath, string sourceVersion)
        {
            long totalSize = 0;
            //设置需要下载文件的url地址
            string ZipUrl = ConfigurationManager.AppSettings["UpdateUrl"] + "SourceV" + sourceVersion + ".zip";
            try
            {
                // Without a version there is no package to fetch; that ends like a failed request.
                if (string.IsNullOrEmpty(sourceVersion)) throw new WebException("No source version");
                // This first request only reads the size, with a 90-second timeout, and is closed
                // at once. ContentLength is -1 when the server sends no length, and that value is
                // passed on as the total.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ZipUrl);
                request.Timeout = 90000;
                HttpWebResponse res = (HttpWebResponse)request.GetResponse();
                //获取资源文件的大小
                totalSize = res.ContentLength;
                res.Close();
                Console.WriteLine(totalSize);
                if (!Directory.Exists(targetAppPath))
                {
                    Directory.CreateDirectory(targetAppPath);
                }
                // The downloader's three events drive the progress UI. They are raised from the
                // task below, so each handler moves its UI work onto the dispatcher.
                DownloadThreadTask dt = new DownloadThreadTask();
                dt.eventDownloadStart += Method_eventDownloadStart;
                dt.eventDownloadIng += Method_eventDownloadIng;
                dt.eventDownloadDone += Method_eventDownloadDone;
                LogService.PageLog("下载文件，文件路径url===" + ZipUrl + "---文件下载后存放的路径---" + targetAppPath + @"\Source.zip" + "--文件大小--" + totalSize);
                Task task1 = new Task(() =>
                {
                    // The zip is always saved as Source.zip inside the staging folder, which the
                    // install worker reads as its source path.
                    dt.RunMethod(ZipUrl, targetAppPath + @"\Source.zip", totalSize);
                });
                task1.Start();
            }
            catch (WebException e)
            {
                // The response is null for failures such as timeouts or name resolution errors, in
                // which case the exception message is logged instead of an HTTP status.
                HttpWebResponse res = (HttpWebResponse)e.Response;
                LogService.PageLog("请求下载source文件异常--" + ZipUrl + "---失败原因--" + (res != null ? res.StatusCode.ToString() : e.Message));
                UpdateTipsLbl(MultiLanguage.GetDefaultLanguageString("installation_failed"));
            }
        }

        private void Method_eventDownloadStart(long totalSize)
        {
            UpdateProgressMaxValue(totalSize);
        }
        private void Method_eventDownloadIng(long curDownloadSize)
        {
            UpdateProgressCurValue(curDownloadSize);
        }
        private void Method_eventDownloadDone()
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // After the label is set to 100%, the install worker is started from the UI
                // thread, which also moves the screen to the install step grid.
                this.processLbl.Content = "100%";
                //下载完成

                UpdateTipsLbl(MultiLanguage.GetDefaultLanguageString("download_completed"));
                this.gridStepA.Visibility = Visibility.Hidden;
                this.gridStepB.Visibility = Visibility.Hidden;
                this.gridStepProgress.Visibility = Visibility.Hidden;
                this.gridStepC.Visibility = Visibility.Visible;
                //执行安装
                this.backgroundWorkerInstallProcess.RunWorkerAsync();
            }));
        }

        /// <summary>
        /// 需要传入maxValue参数
        /// </summary>
        /// <param name="maxValue"></param>
        public void UpdateProgressMaxValue(long maxValue)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Stored on the UI thread so the progress handler, which also runs there, always
                // sees the latest total.
                DownLoadAllSize = maxValue;
                UpdateTipsLbl(MultiLanguage.GetDefaultLanguageString("downloading_patient"));
            }));
        }
        /// <summary>
        /// 底部提示语
        /// </summary>
        /// <param name="txt"></param>
        public void UpdateTipsLbl(string txt)
        {
            // Sets the label directly, so callers must already be on the UI thread, as the
            // dispatcher-wrapped callers here are.
            this.tipsLbl.Content = txt;
        }
        /// <summary>
        /// 根据curValue参数实时更新数值
        /// </summary>
        /// <param name="curValue"></param>
        private void UpdateProgressCurValue(long curValue)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Example: 2,500,000 of 10,000,000 bytes gives 25; "{0:F}" formats it with two
                // decimals as "25.00%", and the bar gets a quarter of the track width.
                double p = (double)curValue / (double)DownLoadAllSize * 100.0;
                string per = string.Format("{0:F}", p);
                this.downLoadPercent.Width = downLoadProcessAll.Width * p / 100;
                this.processLbl.Content = per + "%";
            }));
        }
        private void backgroundWorkerInstallProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            // The source is always the staging folder on drive C, the same place where both
            // download paths saved and extracted files.
            string sourcePath = @"C:\TornetixMaster5";
            string targetAppPath = AppData.targetAppPath;
            // The update flag is read before the service call and passed on, then cleared, so only
            // one install run sees it.
            string isUpdate = RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_UPDATE);
            //安装动作
            InstallProcessService.Instance.InstallProcessStart(sourcePath, targetAppPath, isUpdate);
            RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_UPDATE, "");
            string saveRunPath = targetAppPath + @"\dll\";
            // A path typed or picked by the user, stored in AppData.installPath, takes priority
            // over targetAppPath.
            if ((AppData.installPath != null) && (AppData.installPath != ""))
            {
                saveRunPath = AppData.installPath + @"\dll\";
            }
            // The cache file is emptied first and then written through a stream. If that throws,
            // the file is deleted and written once more, and an exception in that second attempt
            // is not caught here.
            var filePath = Path.Combine(DriverUtil.PragramData_TornetixMaster, "Cache", "saveRunPath.cache");
            try
            {
                File.WriteAllText(filePath, string.Empty);
                FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                StreamWriter stream = new StreamWriter(fileStream);
                stream.Write(saveRunPath);
                stream.Close();
            }
            catch (Exception)
            {
                if (File.Exists(filePath)) File.Delete(filePath);
                FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                StreamWriter stream = new StreamWriter(fileStream);
                stream.Write(saveRunPath);
                stream.Close();
            }
            // The launch path follows the same priority as the run path above; imgStartRun reads
            // this registry value back.
            string _appPath = targetAppPath + @"\TornetixMaster5.exe";
            if ((AppData.installPath != "") && (AppData.installPath != null))
            {
                _appPath = AppData.installPath + @"\TornetixMaster5.exe";
            }
            RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_RUN_PATH, _appPath);
        }
        public static string ApplicationRunPath
        {
            // Returns the full path of the running executable through the Windows Forms
            // Application class.
            get { return System.Windows.Forms.Application.ExecutablePath; }

        }
        /// <summary>
        /// 卸载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerUninstallProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            // An uninstall started before checkRefresh has marked the installer ready does
            // nothing. This is why the early start from Loaded in immediate-uninstall mode depends
            // on checkRefresh starting the worker again.
            if (AppData.IsReadyForInstall)
            {
                RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_isRunInstallExe, "");
                //执行卸载
                InstallProcessService.Instance.UninstallProcessStart();
            }
        }
        /// <summary>
        /// 卸载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerUninstallProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// 开始卸载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUninstallStart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The feedback page opens before the worker starts, and this start has no IsBusy
            // guard.
            WebBrowserUtil.OpenUrl("https://survey.example/s/uninstall-feedback/#");
            this.backgroundWorkerUninstallProcess.RunWorkerAsync();
        }
        /// <summary>
        /// 卸载后操作_退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUninstallRemain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ExitApplication();
        }
        /// <summary>
        /// 卸载后操作_完成退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUninstallFinish_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ExitApplication();
        }
        /// <summary>
        /// 卸载后操作_下载客户端
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUninstallDownload_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Process.Start is given a URL from AppData.XiazaiUrl, so the system's default
                // handler opens it; a failure is only logged.
                System.Diagnostics.Process.Start(AppData.XiazaiUrl);
            }
            catch (Exception ex)
            {
                LogService.PageLog(ex.Message);
            }
        }
        /// <summary>
        /// 复制旧版本的Lab文件到新目录
        /// </summary>
        /// <param name="sourcePath">旧目录</param>
        /// <param name="savePath">新目录</param>
        /// <returns></returns>
        public bool CopyOldLabFilesToNewLab(string sourcePath, string savePath)
        {
            // Copies the whole tree recursively, skipping every file whose extension is exactly
            // ".lab"; the comparison is case-sensitive, so ".LAB" files are copied. Existing
            // target files are overwritten.
            if (!System.IO.Directory.Exists(savePath))
            {
                System.IO.Directory.CreateDirectory(savePath);
            }
            try
            {
                string[] dirs = Directory.GetDirectories(sourcePath);
                string[] files = Directory.GetFiles(sourcePath);
                if (files.Length != 0)
                {
                    for (int i = 0; i < files.Length; i++)
                    {

                        // Example: a folder holding "a.txt", "b.lab" and subfolder "S" copies
                        // "a.txt", skips "b.lab", then recurses into "S" with a matching target
                        // subfolder.
                        if (Path.GetExtension(files[i]) != ".lab")
                        {
                            System.IO.File.Copy(sourcePath + "\\" + Path.GetFileName(files[i]), savePath + "\\" + Path.GetFileName(files[i]), true);
                        }
                    }
                }
                if (dirs.Length != 0)
                {
                    for (int i = 0; i < dirs.Length; i++)
                    {
                        string[] childdirs = Directory.GetDirectories(sourcePath + "\\" + Path.GetFileName(dirs[i]));
                        CopyOldLabFilesToNewLab(sourcePath + "\\" + Path.GetFileName(dirs[i]), savePath + "\\" + Path.GetFileName(dirs[i]));
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops this level and returns false; files copied before it remain
                // in place.
                return false;
            }
            return true;
        }

        private void client_DownloadFileCompleted()
        {

            string targetName = "";
            string targetDir = "";
            targetName = @"x64.zip";
            // The zip is looked up in the user's install path, or in the default install folder
            // when none was set.
            if ((AppData.installPath == "") || (AppData.installPath == null))
            {
                targetDir = WpfApplicationHelper.SystemInstallPath_ProgramFilesX86_TornetixMaster;
            }
            else
            {
                targetDir = AppData.installPath;
            }

            string unZipPath = DriverUtil.PragramData_TornetixMaster_BimEngineDwg + @"\Common\CefSharp\x64\";
            string path = System.IO.Path.Combine(targetDir, targetName);
            // The archive is deleted only after a successful extraction, so a failed run leaves it
            // in place for another attempt.
            bool result = UnZip(path, unZipPath, null);
            if (result)
            {
                FileAttributes FAT = File.GetAttributes(path);
                File.Delete(path);
            }

        }
        public static bool UnZip(string fileToUnZip, string zipedFolder, string password)
        {
            bool result = true;
            FileStream fs = null;
            ZipInputStream zipStream = null;
            ZipEntry ent = null;
            string fileName;
            // A missing archive returns false before any folder is created; otherwise the target
            // folder is created first.
            if (!File.Exists(fileToUnZip)) return false;
            if (!Directory.Exists(zipedFolder))
            {
                Directory.CreateDirectory(zipedFolder);
            }
            try
            {
                // The trailing separator keeps the prefix check exact. Example: with base
                // "C:\out\", an entry resolving to "C:\output\x" is rejected, which a check
                // against "C:\out" alone would let through.
                string baseFolder = Path.GetFullPath(zipedFolder);
                if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFolder += Path.DirectorySeparatorChar;
                }
                // A password is set only when one is given, so null or empty opens the archive
                // without one.
                zipStream = new ZipInputStream(File.OpenRead(fileToUnZip));
                if (!string.IsNullOrEmpty(password))
                    zipStream.Password = password;
                while ((ent = zipStream.GetNextEntry()) != null)
                {
                    if (!string.IsNullOrEmpty(ent.Name))
                    {
                        fileName = Path.Combine(zipedFolder, ent.Name);
                        // Zip entry names use forward slashes, which are turned into backslashes
                        // so the directory test below and Windows paths work.
                        fileName = fileName.Replace('/', '\\');
                        string fullName = Path.GetFullPath(fileName);
                        // Entries whose full path resolves outside the target folder, such as
                        // "../x", are skipped without any message.
                        if (!fullName.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        // A name ending in a separator is a directory entry, so only the folder is
                        // created.
                        if (fileName.EndsWith("\\"))
                        {
                            Directory.CreateDirectory(fileName);
                            continue;
                        }
                        // File.Create needs the parent folder to exist, which here comes only from
                        // an earlier directory entry; if it is missing, the exception ends
                        // extraction and the method returns false.
                        fs = File.Create(fileName);
                        int size = 2048;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            // Copies the current entry in 2048-byte chunks; Read returns 0 at the
                            // end of the entry, which ends the loop.
                            size = zipStream.Read(data, 0, data.Length);
                            if (size > 0)
                                fs.Write(data, 0, size);
                            else
                                break;
                        }
                        fs.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and turns the result into false, and files already
                // extracted stay on disk.
                LogService.PageLog(ex.Message, ex.StackTrace);
                result = false;
            }
            finally
            {
                // Closes whatever stream was still open when the loop ended or threw; closing a
                // FileStream a second time is harmless.
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                if (zipStream != null)
                {
                    zipStream.Close();
                    zipStream.Dispose();
                }
                if (ent != null)
                {
                    ent = null;
                }
                GC.Collect();
                GC.Collect(1);
            }
            return result;
        }
        /// <summary>
        /// 手动安装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void installProcessStart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Unlike the button paths, this starts the install worker with no readiness or path
            // check; the worker uses whatever AppData paths are set at that moment.
            this.backgroundWorkerInstallProcess.RunWorkerAsync();
        }
        /// <summary>
        /// 手动卸载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uninstallProcessStart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The uninstall worker still checks IsReadyForInstall itself, so this only takes
            // effect once checkRefresh has marked the installer ready.
            this.backgroundWorkerUninstallProcess.RunWorkerAsync();
        }
        /// <summary>
        /// 点击运行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgStartRun_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_isRunInstallExe, "");
            // Both guards must pass: at least one progress event must have set the entity, and the
            // registry must hold a run path.
            if (this.InstallPathEntityItem != null)
            {
                string _appPath = RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_RUN_PATH);
                if (_appPath != null)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(_appPath);
                        LogService.PageLog("运行本地exe程序---" + _appPath);
                    }
                    catch (Exception ex)
                    {
                        LogService.PageLog(ex.Message);
                    }

                    // The application exits even when the launch throws, since the exception is
                    // only logged.
                    ExitApplication();

                }


            }
        }
        public void ExitApplication()
        {
            try
            {
                // The background check task is stopped before shutdown starts; Shutdown(-1) ends
                // the application with exit code -1.
                InstallCheckTask.Instance.StopTask();
                Application.Current.Shutdown(-1);
            }
            catch (Exception ex)
            {
                LogService.PageLog(ex.Message);
            }
            finally
            {
                // The flag is cleared in finally, so it is written even when stopping the task or
                // shutting down throws.
                RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_isRunInstallExe, "");
            }
        }
    }
}
