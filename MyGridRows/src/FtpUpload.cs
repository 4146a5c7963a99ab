namespace MyGridRows
{
    /// <summary>
    /// One FTP side's credentials; FileCompare uploads an edited file back through it.
    /// </summary>
    public class FtpUpload
    {
        string userName;
        string password;

        public FtpUpload(string userName, string password)
        {
            this.userName = userName;
            this.password = password;
        }

        /// <summary>
        /// Replaces the remote file's content with the local file; errors are shown as FtpAction
        /// shows them.
        /// </summary>
        public void uploadFile2(string remoteUrl, string localFile)
        {
            FtpAction.Upload(remoteUrl, localFile, userName, password);
        }
    }
}
