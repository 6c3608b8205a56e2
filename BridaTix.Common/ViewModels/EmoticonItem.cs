namespace BridaTix.Common.ViewModels
{
    /// <summary>
    /// One emoticon: its key (":name:"), its image file, its family and its order in the family.
    /// </summary>
    public class EmoticonItem
    {
        public EmoticonItem(string key, string fileName)
        {
            Key = key;
            FileName = fileName;
        }

        public string Key { get; set; }

        public string FileName { get; set; }

        public string Family { get; set; }

        public string Order { get; set; }
    }
}
