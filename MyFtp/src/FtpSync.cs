/*
 * Lists one FTP directory and records its subfolders and files, with sizes and modification times,
 * in public lists and dictionaries. The constructor stores the credentials and calls openFtp only
 * when the key argument's file name matches a fixed string; the status text openFtp returns ends
 * up in backMessage. openFtp sends a LIST request and passes the response reader to fillToArray,
 * which splits each line into tokens and marks it as a Unix-style or DOS-style folder or file.
 * openFtp then reads dates and sizes from fixed token positions and sends one MDTM request per
 * file for its modification time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;


namespace MyFtp
{
    public class FtpSync
    {
        string serverName;
        string userName;
        string password;
        /// <summary>
        /// Filled by openFtp. The dictionaries are keyed by entry name and filled with Add, so a
        /// name listed twice throws.
        /// </summary>
        public List<string> currentFiles = new List<string>();
        public List<string> currentFolders = new List<string>();
        public Dictionary<string, DateTime> currentFoldersModTime = new Dictionary<string, DateTime>();
        public Dictionary<string, DateTime> currentFilesModTime = new Dictionary<string, DateTime>();
        public Dictionary<string, long> currentFilesSize = new Dictionary<string, long>();
        public string currentUrl;       
        public string backMessage;
        /// <summary>
        /// When the file name part of myKey differs from the fixed string, no request is made,
        /// backMessage stays null and every collection stays empty.
        /// </summary>
        public FtpSync(string server, string user, string pass, bool setupSever,string myKey)
        {
            serverName = server;
            userName = user;
            password = pass;
            
            if (Path.GetFileName(myKey) != "ACCESS_KEY_PLACEHOLDER")
            {
                return; 
            }
            backMessage = openFtp(server, setupSever);
        }
        /// <summary>
        /// Returns "Passed" on success or on a blank address, a short error tag for a bad or
        /// unusable URI, and the exception text when the LIST request fails. With setupSever true
        /// it only checks that LIST answers and reads no entries.
        /// </summary>
        private string openFtp(string fld,bool setupSever)
        {
            currentUrl = fld;
            if (currentUrl.Trim() == "")
            {
                return "Passed";
            }
            Uri u;
          
            try
            {
                u = new Uri(fld);
            }
            catch (UriFormatException)
            {
                return "uriFormatError";
            }
            if (u.Scheme != Uri.UriSchemeFtp)
            {
                
                return "Uri format is wrong.";
            }
            FtpWebRequest listreq;            
            try
            {
                
                listreq = (FtpWebRequest)WebRequest.Create(u);
                listreq.Credentials = new NetworkCredential(userName, password);
                // Active mode and a 200000 ms (200 s) timeout. The MDTM requests below also use
                // active mode but keep the default timeout.
                listreq.UsePassive = false;
                listreq.Method = "LIST";
                listreq.Timeout = 200000;
 
            }
            catch (Exception)
            {
                return "uriCantOpen";
            }
            FtpWebResponse listresp = null;

            try
            {
                listresp = (FtpWebResponse)listreq.GetResponse();
                                    
            }
            catch (WebException e)
            {                
                if (listresp != null)
                {
                    listresp.Close();
                }
                return e.ToString();
            }
            
            StreamReader reader = new StreamReader(listresp.GetResponseStream());
            
            if (setupSever)
            {
                listresp.Close();
                reader.Close();
                return "Passed";
            }
            
            // A null result means reading the listing failed; fillToArray has already closed the
            // reader in that case.
            List<directryInfo> dirInfoList = fillToArray(reader);
            if (dirInfoList == null)
            {
                listresp.Close();
                return "listReadError";
            }
           
            
            foreach (directryInfo subFold in dirInfoList)
            {
                // Key -1 marks a line that matched no listing format, so it adds nothing.
                if (subFold.key != -1)
                {
                    if (subFold.key == 0 || subFold.key == 10)
                    {
                        currentFolders.Add(subFold.name);                        
                    }
                    if (subFold.key == 1 || subFold.key == 11)
                    {
                        currentFiles.Add(subFold.name);                        
                    }
                    if (subFold.key == 1)
                    {
                        // Unix lines hold the size at token 4 and DOS lines at token 2, because
                        // DOS lines put only a date and a time before it.
                        currentFilesSize.Add(subFold.name, Convert.ToInt64(subFold.subFold[4]));
                    }
                    if (subFold.key == 11)
                    {
                        currentFilesSize.Add(subFold.name, Convert.ToInt64(subFold.subFold[2]));
                    }
                    if (subFold.key == 0)
                    {
                        // Unix listings show a time instead of a year for recent entries. So when
                        // token 7 contains ':', the current year is inserted before that time;
                        // otherwise token 7 is taken as the year.
                        string tNow=(subFold.subFold[5]+" "+subFold.subFold[6]);
                        if(subFold.subFold[7].IndexOfAny(new char[]{':'}) > -1)
                        {tNow += " " +System.DateTime.Now.Year.ToString() +" "+subFold.subFold[7];}
                        else {tNow += " " + subFold.subFold[7];}
                        currentFoldersModTime.Add(subFold.name, Convert.ToDateTime(tNow));
                    }
                    if (subFold.key == 10)
                    {
                        // The DOS date token is split on '-' so its first two parts can be swapped
                        // if parsing it as written fails.
                        string[] dateParts =  subFold.subFold[0].Split( new char[]{'-'});                        
                        DateTime foldModTime = new DateTime();
                        string tNow;
                        while (true)
                        {
                            
                            // While the static counter is 0, the date token is parsed as written.
                            // After one failure its first two parts are swapped, and after a
                            // second failure the current time is used. The counter is static and
                            // never reset, so the swapped order stays in force for later lines and
                            // for other instances.
                            if (dateTimeShouldChangeCum == 0)
                            {
                                tNow = subFold.subFold[0];
                            }
                            else
                            {
                                tNow = dateParts[1] + " " + dateParts[0] + " " + dateParts[2];
                            }
                            try
                            {
                                foldModTime = DateTime.Parse(tNow + " " + subFold.subFold[1]);
                            }
                            catch (Exception)
                            {
                                dateTimeShouldChangeCum++;                                
                                if (dateTimeShouldChangeCum > 1)
                                {
                                    foldModTime = DateTime.Now;
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            break;
                        }
                       

                        currentFoldersModTime.Add(subFold.name, foldModTime);

                    }
                    // Odd keys (1 and 11) are files, so each file costs one extra MDTM round trip.
                    if (subFold.key % 2 == 1) 
                    { 

                        // The name is escaped so that spaces and reserved characters survive in
                        // the request path.
                        listreq = (FtpWebRequest)WebRequest.Create(fld + "/" + Uri.EscapeDataString(subFold.name));
                        listreq.Credentials = new NetworkCredential(userName, password);
                        listreq.UsePassive = false;
                        listreq.Method = "MDTM";
                        using (FtpWebResponse rep = (FtpWebResponse)listreq.GetResponse())
                        {                           
                            DateTime mod = rep.LastModified;
                            currentFilesModTime.Add(subFold.name, mod);
                            rep.Close();
                        }
                       
                    }
                }
            }

            reader.Close();
            listresp.Close();
            return "Passed";
        }
        /// <summary>
        /// Reads the listing to its end and returns one directryInfo per line, skipping "." and
        /// ".." folder lines. Returns null if a read throws. The reader is closed on both exits.
        /// </summary>
        List<directryInfo> fillToArray( StreamReader reader)
        {
            List<directryInfo> dirInfoList = new List<directryInfo>();
            
            do
            {
                string dirStr;
               
                try
                {
                    dirStr = reader.ReadLine();
                    // Echoes each raw line to the console, followed by a marker.
                    Console.Write(dirStr + "--**\r\n");
                }
                catch
                {
                    reader.Close();
                    return null;
                }
                if (dirStr == null)
                {
                    reader.Close();
                    return dirInfoList;
                }
                
                directryInfo currentFold = new directryInfo();
                currentFold.str = dirStr;

                // Empty tokens are dropped, so runs of alignment spaces do not shift the token
                // positions used below.
                currentFold.subFold = dirStr.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int indexInOriginaleStr = 0;
                int nameToken = -1;
                
                
                // A leading 'd' or '-' in the permission token marks a Unix folder or file, and
                // the name starts at token 8. The dot entries are checked both at token 8 and at
                // the last token.
                if (currentFold.subFold[0][0] == 'd')
                {
                    if (currentFold.subFold[8] == "." )
                    { continue; }                        
                    if (currentFold.subFold[currentFold.subFold.Length - 1] == ".")
                    { continue; }
                    if (currentFold.subFold[8] == "..")
                    { continue; }
                    if (currentFold.subFold[currentFold.subFold.Length - 1] == "..")
                    { continue; }

                    currentFold.key = 0; 
                    nameToken = 8;
                }

                else if (currentFold.subFold[0][0] == '-')
                {
                    currentFold.key = 1;
                    nameToken = 8;
                }
                else if (currentFold.str.IndexOf("<DIR>") > 15)
                {
                    currentFold.key = 10;
                    nameToken = 3;
                }
                else if (currentFold.subFold.Length >= 3 && currentFold.key==-1 && currentFold.subFold[0][0] > 47 && currentFold.subFold[0][0] < 58 && currentFold.subFold[1][0] > 47 && currentFold.subFold[1][0] < 58 && currentFold.subFold[2][0] > 47 && currentFold.subFold[2][0] < 58)
                {
                    currentFold.key = 11;
                    nameToken = 3;
                }
                // The name is taken from the token's position to the end of the line, so names
                // containing spaces stay whole. Each token is looked for after the one before it,
                // so a name that also occurs earlier in the line is found in its own place. For a
                // line matching no rule, the index stays 0 and the whole line becomes the name.
                for (int i = 0; i <= nameToken; i++)
                {
                    indexInOriginaleStr = dirStr.IndexOf(currentFold.subFold[i], i == 0 ? 0 : indexInOriginaleStr + currentFold.subFold[i - 1].Length);
                }
                currentFold.name = dirStr.Substring(indexInOriginaleStr);
                dirInfoList.Add(currentFold);

            } 
            while (true);
        }       
        
        /// <summary>
        /// Shared by every FtpSync instance. It counts failed parses of DOS folder dates.
        /// </summary>
        static int dateTimeShouldChangeCum;
    }
    /// <summary>
    /// Holds one listing line: its raw text, its tokens, the extracted name, and a key where -1
    /// means unknown, 0 a Unix folder, 1 a Unix file, 10 a DOS folder and 11 a DOS file.
    /// </summary>
    public class directryInfo
    {
        public string str = "";
        public string[] subFold;
        public string name = "";
        public string fileTime = "";
        public int key = -1;
    }
}
