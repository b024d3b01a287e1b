/*
 * Code-behind for the main window, which draws its own minimise and close buttons. Hovering swaps
 * the button images, pressing anywhere on the window drags it, and closing asks for confirmation.
 * A confirmed close clears the registry flag that App.OnStartup sets, so the program can start
 * again, then stops the install check task and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AlneVel.Core.Log;
using AlneVel.Core.Task;
using AlneVel.Core.Utils;
using AlneVel.Helpers;
using AlneVel.Helpers.Languages;
using AlneVel.UC.Panel;
using Microsoft.Win32;

namespace AlneVel
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : UC.Win.BaseWindow
    {
        /// <summary>
        /// Same key, sub key and value name as in App, so this window resets the flag that App
        /// checks.
        /// </summary>
        public static RegistryKey REGISTRY_NODE_KEY = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
        public static String REGISTRY_SUB_KEY = "SOFTWARE\\BIM\\BDIPMASTER5";
        public static String REGISTRY_SUB_KEY_isRunInstallExe = "isRunInstallExe";
        public MainWindow()
        {
            // Loads the default language before InitializeComponent, so it is in place before any
            // of the window's content is created.
            MultiLanguage.SetDefaultLanguage();
            InitializeComponent();
            btnMin.MouseEnter += BtnMin_MouseEnter;
            btnMin.MouseLeave += BtnMin_MouseLeave;
            btnClose.MouseEnter += BtnClose_MouseEnter;
            btnClose.MouseLeave += BtnClose_MouseLeave;
        }

        private void BtnMin_MouseEnter(object sender, MouseEventArgs e)
        {
            btnMin.Source = new BitmapImage(new Uri("Pack://application:,,,/Asset/Images/icon-min-hover.png", UriKind.Absolute)); ;
        }

        private void BtnMin_MouseLeave(object sender, MouseEventArgs e)
        {
            btnMin.Source = new BitmapImage(new Uri("Pack://application:,,,/Asset/Images/icon-min.png", UriKind.Absolute)); ;
        }

        private void BtnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            btnClose.Source =new BitmapImage(new Uri("Pack://application:,,,/Asset/Images/icon-close-hover.png", UriKind.Absolute));
        }

        private void BtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            btnClose.Source =new BitmapImage(new Uri("Pack://application:,,,/Asset/Images/icon-close.png", UriKind.Absolute)); ;
        }

        private void mainWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is no longer down as it runs; the empty
                // catch ignores that and any other failure.
                DragMove();
            }
            catch (Exception)
            {
            }
        }

        private void btnClose_Click(object sender, MouseButtonEventArgs e)
        {
            string message = MultiLanguage.GetDefaultLanguageString("are_you_sure_close");
            string title = MultiLanguage.GetDefaultLanguageString("exit");
            // The Yes/No captions come from the language strings; Register is called before the
            // box is shown and Unregister after it, whatever the answer.
            InstallHelper.MessageBoxManager.Yes = MultiLanguage.GetDefaultLanguageString("yes");
            InstallHelper.MessageBoxManager.No = MultiLanguage.GetDefaultLanguageString("no");
            InstallHelper.MessageBoxManager.Register();
            if (MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
            {
                // An empty value, not "true", lets the next App.OnStartup pass its check.
                RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_isRunInstallExe, "");

                InstallCheckTask.Instance.StopTask();
                Close();
            }
            InstallHelper.MessageBoxManager.Unregister();
        }

        private void btnMin_Click(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

    }
}
