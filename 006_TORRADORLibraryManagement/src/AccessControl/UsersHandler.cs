namespace TORRADOR.Library.Management.AccessControl
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Management;
    using TORRADOR.Library.Test.Attributes;
    using System.Security.AccessControl;

    public class UsersHandler
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UsersHandler));

        private string m_user;

        private string[] m_paths;
        private string m_domain;

        private UsersHandler(string username)
        {
            string[] elements = username.Split('\\');
            m_user = (elements.Length == 2 ? elements[1] : elements[0]);
            m_domain = (elements.Length == 2 ? elements[0] : "");
        }

        public UsersHandler(string username, string[] paths)
            : this(username)
        {
            m_paths = paths;
        }

        public UsersHandler(string username, string path)
            : this(username)
        {
            m_paths = new string[] { path };
        }

        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public IEnumerable<string> GetUsers()
        {
            List<string> users = new List<string>();
            // Backslashes and single quotes are escaped so the domain can sit inside the quoted
            // WQL literal, so "A'B" becomes "A\'B".
            string escapedDomain = m_domain.Replace("\\", "\\\\").Replace("'", "\\'");
            SelectQuery usersQuery = new SelectQuery(@"Win32_UserAccount", "Domain='" + escapedDomain + "'");

            try
            {
                using (ManagementObjectSearcher userSearcher = new ManagementObjectSearcher(usersQuery))
                using (ManagementObjectCollection userAccounts = userSearcher.Get())
                {
                    foreach (ManagementObject user in userAccounts)
                    {
                        users.Add(user["Name"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.AccessControl.UsersHandler.GetUsers: Unable to get system users", ex);
                throw ex;
            }

            return users;
        }

        [Ticket(ID = 2, Summary = "Add comprehensive logging for all TORRADOR.* assemblies")]
        public bool SetPermissions(FileSystemRights accessPermissions)
        {
            try
            {
                // Paths are handled one after another, so if one fails, the directories before it
                // keep their new rules.
                foreach (string path in m_paths)
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetFullPath(path));
                    // The directory's current ACL is read first so the rules below are added to
                    // the existing entries, and SetAccessControl then writes the combined list
                    // back.
                    DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();

                    string userUID = (m_domain == "") ? m_user : m_domain + "\\" + m_user;

                    // The permissions for the directory itself
                    directorySecurity.AddAccessRule(new FileSystemAccessRule(userUID, accessPermissions,   // Permissions requested
                                                                                      AccessControlType.Allow));

                    // For all objects below
                    directorySecurity.AddAccessRule(new FileSystemAccessRule(userUID, accessPermissions,
                                                                                      InheritanceFlags.ObjectInherit,   // Trigger to assign permission to files
                                                                                      PropagationFlags.InheritOnly,     // Applicable only to the files below
                                                                                      AccessControlType.Allow));

                    // For all directories below
                    directorySecurity.AddAccessRule(new FileSystemAccessRule(userUID, accessPermissions,
                                                                                      InheritanceFlags.ContainerInherit,// Trigger to assign permission to directory
                                                                                      PropagationFlags.InheritOnly,     // Applicable only to the directories below
                                                                                      AccessControlType.Allow));

                    // Enforce the rules
                    directoryInfo.SetAccessControl(directorySecurity);
                }
            }
            catch (Exception ex)
            {
                log.Error("TORRADOR.Library.Management.AccessControl.UsersHandler.SetPermissions: Unable to set directory permissions", ex);
                throw ex;
            }

            // Success is only signalled by true; any failure reaches the caller as the rethrown
            // exception, never as false.
            return true;

        }
    }
}
