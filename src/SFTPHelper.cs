using System;
using System.IO;
using Renci.SshNet;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Log upload over SFTP (SSH.NET). The address the caller passes is replaced by the settings
    /// MYOPIA_SFTP_HOST, MYOPIA_SFTP_PORT, MYOPIA_SFTP_USER and MYOPIA_SFTP_PASSWORD (environment
    /// variables), each when it is set; without MYOPIA_SFTP_HOST the host is this machine, so the
    /// address written in the code is never called.
    /// </summary>
    public class SFTPHelper
    {
        private SftpClient mSftp;

        public SFTPHelper(string host, string port, string user, string password)
        {
            host = Environment.GetEnvironmentVariable("MYOPIA_SFTP_HOST") ?? "127.0.0.1";
            port = Environment.GetEnvironmentVariable("MYOPIA_SFTP_PORT") ?? port;
            user = Environment.GetEnvironmentVariable("MYOPIA_SFTP_USER") ?? user;
            password = Environment.GetEnvironmentVariable("MYOPIA_SFTP_PASSWORD") ?? password;
            mSftp = new SftpClient(host, int.Parse(port), user, password);
        }

        public void Connect()
        {
            mSftp.Connect();
        }

        public bool DirectoryIsExist(string remotePath)
        {
            return mSftp.Exists(remotePath);
        }

        /// <summary>
        /// False when the server refuses to create the folder.
        /// </summary>
        public bool MakeDir(string remotePath)
        {
            try
            {
                mSftp.CreateDirectory(remotePath);
                return true;
            }
            catch (Exception e)
            {
                Logger.LogError($"SFTPHelper MakeDir {remotePath} error:{e.Message}");
                return false;
            }
        }

        public void Put(string localPath, string remotePath)
        {
            using (FileStream file = File.OpenRead(localPath))
            {
                mSftp.UploadFile(file, remotePath);
            }
        }

        public void Disconnect()
        {
            mSftp.Disconnect();
            mSftp.Dispose();
        }
    }
}
