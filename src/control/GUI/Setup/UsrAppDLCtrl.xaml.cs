/*
 * A WPF setup panel that lets the user copy bundled viewer installers into a folder they pick. The
 * download button first requires at least one viewer checkbox to be ticked, then calls the folder
 * picker, which returns a validated path ending in a backslash or null. Each ticked file is then
 * copied and counted as a success or a failure, and a summary dialog is shown. The picker raises
 * the visibility flag and the button handler clears it at the end. Checkboxes are cleared whenever
 * the control becomes visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.MessageBox;
using CALRIVEX.Lib.Common;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// UsrAppDLCtrl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UsrAppDLCtrl : UserControl
    {

        #region Constants

        /// <summary>
        /// Relative folders, so File.Exists and Path.GetFullPath resolve them against the process's
        /// current working directory, not the executable's folder.
        /// </summary>
        private const string ViewerPath = @".\Viewer\";
        private const string HDViewer = "Viewer.exe";
        private const string NDViewer = "n3vsetup.exe";
        private const string N3RConvPath = @".\NDImageConverter\";
        private const string N3RConverter = "NDImageConverter.zip";
        #endregion // Constants

        #region Variables

        /// <summary>
        /// Set when the folder picker opens and cleared only at the end of btnDL_Click; the early
        /// return for no ticked checkbox never raises it.
        /// </summary>
        private bool dialogIsVisible = false;

        #endregion // Variables
        
        #region Properties
        /// <summary>
        /// Control Dialog 사용중에 IDLE로 넘어가지 못하게 한다
        /// </summary>
        public bool IsDialogVisible { get => dialogIsVisible; }
        /// <summary>
        /// 다이얼로그의 오너
        /// </summary>
        public System.Windows.Window owner { get; set; }

        #endregion // Properties

        public UsrAppDLCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called on each visibility change to visible, so every visit to this panel starts with
        /// nothing selected.
        /// </summary>
        public void ResetAllChkBox()
        {
            chkNDViewer.IsChecked = false;
            chkHDViewer.IsChecked = false;
        }

        /// <summary>
        /// Returns the chosen folder with a trailing backslash, or null on cancel, any other dialog
        /// result, or any failed check. Each rejection shows its own error dialog before returning.
        /// </summary>
        private string getFolderInfo()
        {
            string path = null;
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = Properties.Resources.msg3122;
            folderBrowserDialog.ShowNewFolderButton = false;
            dialogIsVisible = true;
            DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Normalises to a trailing separator so callers can append a file name directly; a
                // drive root such as "D:\" already ends with one.
                if (folderBrowserDialog.SelectedPath.EndsWith("\\") == true)
                    { path = folderBrowserDialog.SelectedPath; }
                else
                    { path = folderBrowserDialog.SelectedPath + "\\"; }
  
                string pathRoot = Path.GetPathRoot(path);
                // A root starting with a backslash is a UNC share such as \\server\share, which is
                // rejected before DriveInfo is built from it.
                if (pathRoot.StartsWith(@"\"))
                {
                      
                    msgDialog messageBox = new msgDialog(iconSelect.Error, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5141, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5140);
                    messageBox.Owner = owner;
                    messageBox.ShowDialog();
                    path = null;
                    folderBrowserDialog.Dispose();
                    folderBrowserDialog = null;
                    return path;
                }

                // Mapped drive letters pass the UNC test, so the drive type is checked as well to
                // reject network drives.
                DriveInfo dInfo = new DriveInfo(pathRoot);                
                if (dInfo.DriveType == DriveType.Network)
                {
                    msgDialog messageBox = new msgDialog(iconSelect.Error, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5141, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5140);
                    messageBox.Owner = owner;
                    messageBox.ShowDialog();
                    path = null;
                    folderBrowserDialog.Dispose();
                    folderBrowserDialog = null;
                    return path;
                }

                // DirectoryInfo needs the folder without its trailing separator, except for a
                // drive root. For example, "D:\Data\" becomes "D:\Data", while "D:\" stays "D:\".
                string dirPath = path == pathRoot ? path : path.Remove(path.Length - 1);
                DirectoryInfo currentDirectory = new DirectoryInfo(dirPath);
                DirectorySecurity cDirSec = currentDirectory.GetAccessControl();

                NTAccount currentUser = (NTAccount)WindowsIdentity.GetCurrent().User.Translate(typeof(NTAccount));

                // Both explicit and inherited rules are returned, with identities translated to
                // account names for comparison with the current user.
                AuthorizationRuleCollection cExplicitUserRules =
                    cDirSec.GetAccessRules(true, true, typeof(NTAccount));

                foreach (FileSystemAccessRule cRule in cExplicitUserRules)
                {
                    // Only rules naming the current user's own account match; rules granted to
                    // groups the user belongs to are not compared.
                    if (currentUser.Equals(cRule.IdentityReference))
                    {
                        // The first rule for this user decides: a Deny that includes WriteData
                        // rejects the folder, and any other first match stops the scan and accepts
                        // it.
                        if (cRule.AccessControlType == AccessControlType.Deny &&
                            (cRule.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
                        {
                            msgDialog messageBox = new msgDialog(iconSelect.Error, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5047, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5046);
                            messageBox.Owner = owner;
                            messageBox.ShowDialog();
                            path = null;
                            folderBrowserDialog.Dispose();
                            folderBrowserDialog = null;
                            return path;
                        }
                        else
                            { break; }                                            
                    }
                }

                // Folders of 248 characters or more are rejected, leaving room for the file names
                // appended in btnDL_Click.
                if (path.Length >= 248)
                {
                    msgDialog messageBox = new msgDialog(iconSelect.Error, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5047, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5200);
                    messageBox.Owner = owner;
                    messageBox.ShowDialog();
                    path = null;
                    folderBrowserDialog.Dispose();
                    folderBrowserDialog = null;
                    return path;
                }                
            }
            else if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                path = null;
            }

            folderBrowserDialog.Dispose();
            folderBrowserDialog = null;

            return path;
        }

        /// <summary>
        /// Fires on both show and hide; only the transition to visible resets the selection.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                ResetAllChkBox();
            }
        }

        private void btnDL_Click(object sender, RoutedEventArgs e)
        {
            // Both checkboxes unticked means nothing to copy, so the folder picker is never shown.
            if(chkNDViewer.IsChecked == false && chkHDViewer.IsChecked == false)
            {
                msgDialog messageBox = new msgDialog(iconSelect.Error, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5047, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5201);
                messageBox.Owner = owner;
                messageBox.ShowDialog();
                messageBox = null;

                return;
            }

            string folderPath = getFolderInfo();
            string sourceFilePath = null;
            string destinationFilePath = null;

            // Null or empty means the user cancelled or the folder failed validation, so no copy
            // and no summary happen.
            if (string.IsNullOrEmpty(folderPath) == false)
            {                
                int countSuccessFile = 0;
                int countFailedFile = 0;
                
                // Each ticked file counts exactly once, as success or failure. A missing source, a
                // too-long destination, or any exception from the copy all count as failure.
                if(chkNDViewer.IsChecked == true)
                {
                    try
                    {
                        if (System.IO.File.Exists(ViewerPath + NDViewer))
                        {
                            sourceFilePath = System.IO.Path.GetFullPath(ViewerPath + NDViewer);
                            destinationFilePath = folderPath + NDViewer;

                            // The full destination must stay under 260 characters. For example, a
                            // 245-character folder plus "n3vsetup.exe" (12) gives 257, which
                            // passes.
                            if (destinationFilePath.Length < 260)
                            {
                                // Overwrite is true, so an existing file of the same name in the
                                // target folder is replaced.
                                System.IO.File.Copy(sourceFilePath, destinationFilePath, true);
                                countSuccessFile++;
                            }
                            else
                                { countFailedFile++; }
                        }
                        else
                            { countFailedFile++; }
                    }
                    catch
                    {
                        countFailedFile++;
                    }
                }

                if(chkHDViewer.IsChecked == true)
                {
                    try
                    {
                        if (System.IO.File.Exists(ViewerPath + HDViewer))
                        {
                            sourceFilePath = System.IO.Path.GetFullPath(ViewerPath + HDViewer);
                            destinationFilePath = folderPath + HDViewer;

                            if (destinationFilePath.Length < 260)
                            {
                                System.IO.File.Copy(sourceFilePath, destinationFilePath, true);
                                countSuccessFile++;
                            }
                            else
                                { countFailedFile++; }
                        }
                        else
                            { countFailedFile++; }
                    }
                    catch
                    {
                            countFailedFile++;
                    }
                }

                // The summary reports both counters. For example, with both boxes ticked and only
                // the HD viewer source missing, it shows 1 success and 1 failure.
                string msg = CALRIVEX.control.GUI.Setup.Properties.Resources.msg3124 + "(" + CALRIVEX.control.GUI.Setup.Properties.Resources.msg3125 + ": " + countSuccessFile.ToString() + "   " + CALRIVEX.control.GUI.Setup.Properties.Resources.msg3126 + ": " + countFailedFile.ToString() + ")";
                msgDialog messageBox = new msgDialog(iconSelect.Information, null, CALRIVEX.control.GUI.Setup.Properties.Resources.msg5047, null, msg);
                messageBox.Owner = owner;
                messageBox.ShowDialog();
                messageBox = null;
            }

            // Cleared after the summary dialog closes, so IsDialogVisible stays true through the
            // whole pick-and-copy sequence.
            dialogIsVisible = false;
        }
    }
}
