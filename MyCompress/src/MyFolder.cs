using System;
using System.Collections.Generic;

namespace MyCompress
{
    /// <summary>
    /// The index of an .exc archive: its items; the first index handed out is 0, the archive's root folder.
    /// </summary>
    [Serializable]
    public class MyFolder
    {
        public string folderName;
        public List<Item> myList = new List<Item>();
        public int currentIndex = -1;

        public MyFolder(string folderName)
        {
            this.folderName = folderName;
        }
    }
}
