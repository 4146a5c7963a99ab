using System;

namespace MyCompress
{
    /// <summary>
    /// One entry (file type 0, folder type 1) of an .exc archive's index.
    /// </summary>
    [Serializable]
    public class Item
    {
        public string itemName;
        public int type;
        public long size;
        public long compressedSize;
        public int index;
        public int upIndex;
        public DateTime modifyTime;
        public bool isActive;
        public bool isCompressed;
        public bool willDelete;

        public Item(string name, int type)
        {
            itemName = name;
            this.type = type;
        }
    }
}
