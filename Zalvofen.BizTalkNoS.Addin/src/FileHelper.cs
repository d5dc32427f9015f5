/*
 * Creates the add-in's folders and reads and writes whole text files in them. The folders sit
 * either under the machine-wide application data folder or under the current user's roaming
 * application data folder. The constructor stores the company and application folder names, then
 * creates either the license folders in the common location or the per-user application folder. So
 * every instance has made its target folders exist before its paths are used. The path properties
 * only combine strings and never touch the disk.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class FileHelper
    {
        #region Fields

        private string applicationFolder = "";
        private string companyFolder = "";
        private static readonly string directory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private static readonly string appDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        #endregion

        #region Constructor

        public FileHelper(string companyFolder, string applicationFolder)
            :this(companyFolder, applicationFolder, false)
        {
        }

        /// <summary>
        /// When isLicense is true, only the machine-wide folders used by the license files are
        /// created; otherwise only the per-user folder is created. Names are not checked, so an
        /// empty name leaves that path equal to the folder above it, because Path.Combine returns
        /// the first part when the second is empty.
        /// </summary>
        public FileHelper(string companyFolder, string applicationFolder, bool isLicense)
        {
            this.applicationFolder = applicationFolder;
            this.companyFolder = companyFolder;

            //if its licensing then create folder at Program data.
            if (isLicense)
            {
                CreateLicenseFolders();
            }
            else
            {
                //create folder at APPDATA
                CreateFolder(this.ApplicationFolderPath);
            }
        }

        #endregion

        #region Public Members
      
        public string CommonApplicationFolderPath
        {
            get
            {
                return Path.Combine(this.CommonCompanyFolderPath, applicationFolder);
            }
        }

        public string CommonCompanyFolderPath
        {
            get
            {
                return Path.Combine(directory, companyFolder);
            }
        }

        public string ApplicationFolderPath
        {
            get
            {
                return Path.Combine(CompanyFolderPath, applicationFolder);
            }
        }

        public string CompanyFolderPath
        {
            get
            {
                return Path.Combine(appDataDirectory, companyFolder);
            }
        }
        #endregion

        #region Private Members

        private void CreateLicenseFolders()
        {
            CreateFolder(this.CommonApplicationFolderPath);
            //Create License Folder
            CreateFolder(CommonApplicationFolderPath + "//1");
        }

        public void CreateFolder(string folderPath)
        {
            SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            // Only a folder that this call creates gets the access rule; an existing folder keeps
            // its permissions as they are.
            if (!Directory.Exists(folderPath))
            {
                DirectoryInfo di = Directory.CreateDirectory(folderPath);
                DirectorySecurity acl = di.GetAccessControl();
                // Grants Modify to the built-in Users group. With InheritOnly plus container and
                // object inheritance, the rule applies to the subfolders and files created inside,
                // not to the folder entry itself.
                FileSystemAccessRule fileAccessRule = new FileSystemAccessRule(everyone, FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
                bool modified;
                acl.ModifyAccessRule(AccessControlModification.Add, fileAccessRule, out modified);
                di.SetAccessControl(acl);

            }
        }

        public override string ToString()
        {
            return this.CommonApplicationFolderPath;
        }
        
        #endregion

        #region FileHelper Operations

        public void WriteToFile(string fileContent,string fileName)
        {
            // Deleting first makes the new content replace the old file entirely. It also avoids
            // File.Create failing on an existing hidden file, such as the license files that
            // StoreLicenseFile marks hidden.
            if (File.Exists(fileName))
                File.Delete(fileName);

            using (FileStream fs = File.Create(fileName))
            {
                // GetBytes returns only the encoded text; the byte-order-mark flag affects
                // GetPreamble, which is not written here.
                Byte[] info = new UTF8Encoding(true).GetBytes(fileContent);                
                fs.Write(info, 0, info.Length);                
            }
        }

        public string GetFileInfo(string fileName)
        {
            string fileContent=string.Empty;
            // A missing file yields an empty string instead of an exception, so
            // ExtractLicenseFromSecretLocation gets an empty key when nothing is stored.
            if (File.Exists(fileName))
            {
                // StreamReader detects a byte-order mark and otherwise reads as UTF-8, which
                // matches what WriteToFile produces.
                using (StreamReader objStreamReader = new StreamReader(fileName))
                {
                    fileContent = objStreamReader.ReadToEnd();
                    objStreamReader.Close();
                }
            }
            return fileContent;
        }
        #endregion
    }
}
