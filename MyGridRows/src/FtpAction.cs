/*
 * Each public method builds one FtpWebRequest through Request, sends a single FTP command and
 * blocks until the server answers. Download, Upload, CreateFolder and Delete catch only
 * WebException and show it in a message box; other exceptions, such as a local file that can't be
 * opened, reach the caller. Remove, used by Delete, lets WebException through, and its own retry
 * of an entry as a folder depends on that.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace MyGridRows
{
    /// <summary>
    /// Synchronous FTP file operations with explicit credentials: each call has finished when it
    /// returns. The callers go on without checking, so a server error is shown in a message box.
    /// </summary>
    public static class FtpAction
    {
        public static void Download(string ftpUrl, string localFile, string user, string password)
        {
            try
            {
                // The local file is created only after the server has answered, so a refused
                // download leaves any existing local file untouched.
                using (WebResponse resp = Request(ftpUrl, WebRequestMethods.Ftp.DownloadFile, user, password).GetResponse())
                using (Stream src = resp.GetResponseStream())
                using (FileStream dst = File.Create(localFile))
                {
                    src.CopyTo(dst);
                }
            }
            catch (WebException e)
            {
                MessageBox.Show("Can't download " + ftpUrl + ": " + e.Message);
            }
        }

        public static void Upload(string ftpUrl, string localFile, string user, string password)
        {
            try
            {
                FtpWebRequest req = Request(ftpUrl, WebRequestMethods.Ftp.UploadFile, user, password);
                using (FileStream src = File.OpenRead(localFile))
                using (Stream dst = req.GetRequestStream())
                {
                    src.CopyTo(dst);
                }
                // The request stream is already closed by the end of the using block, and
                // GetResponse then waits for the server to confirm the transfer.
                req.GetResponse().Close();
            }
            catch (WebException e)
            {
                MessageBox.Show("Can't upload " + ftpUrl + ": " + e.Message);
            }
        }

        public static void CreateFolder(string ftpUrl, string user, string password)
        {
            try
            {
                Request(ftpUrl, WebRequestMethods.Ftp.MakeDirectory, user, password).GetResponse().Close();
            }
            catch (WebException e)
            {
                MessageBox.Show("Can't create folder " + ftpUrl + ": " + e.Message);
            }
        }

        public static void Delete(string ftpUrl, string user, string password, bool isFolder)
        {
            try
            {
                Remove(ftpUrl, user, password, isFolder);
            }
            catch (WebException e)
            {
                MessageBox.Show("Can't delete " + ftpUrl + ": " + e.Message);
            }
        }

        /// <summary>
        /// A folder is emptied first: each entry it lists is deleted as a file or, when the server
        /// refuses that, as a folder.
        /// </summary>
        private static void Remove(string ftpUrl, string user, string password, bool isFolder)
        {
            if (isFolder)
            {
                string list;
                // ListDirectory returns names one per line. Splitting on both CR and LF with empty
                // entries removed handles CRLF and LF endings alike.
                using (WebResponse resp = Request(ftpUrl, WebRequestMethods.Ftp.ListDirectory, user, password).GetResponse())
                using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                {
                    list = reader.ReadToEnd();
                }
                foreach (string name in list.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string sub = ftpUrl.TrimEnd('/') + "/" + name;
                    try
                    {
                        // Each entry is tried as a file first. When that fails, it is emptied and
                        // removed as a folder, and a failure there propagates up to Delete.
                        Remove(sub, user, password, false);
                    }
                    catch (WebException)
                    {
                        Remove(sub, user, password, true);
                    }
                }
            }
            // For a folder this runs last, once its entries are gone; for a file it is the only
            // request.
            Request(ftpUrl, isFolder ? WebRequestMethods.Ftp.RemoveDirectory : WebRequestMethods.Ftp.DeleteFile, user, password).GetResponse().Close();
        }

        /// <summary>
        /// Builds a fresh request for every call, since one FtpWebRequest serves a single command.
        /// </summary>
        private static FtpWebRequest Request(string ftpUrl, string method, string user, string password)
        {
            FtpWebRequest req = (FtpWebRequest)WebRequest.Create(ftpUrl);
            req.Credentials = new NetworkCredential(user, password);
            // Active mode, as FtpSync lists.
            req.UsePassive = false;
            req.Method = method;
            // 30 seconds, so a server that doesn't answer ends in an error.
            req.Timeout = 30000;
            return req;
        }
    }
}
