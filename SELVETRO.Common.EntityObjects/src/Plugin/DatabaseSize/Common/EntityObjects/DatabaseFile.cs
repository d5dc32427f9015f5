/*
 * Holds one database file's name, type and size figures as strings, all set through the only
 * constructor. No parsing or unit handling happens here.
 */
namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
    public class DatabaseFile
    {
        public DatabaseFile(string name, string type, string size, string usedSpace, string availableSpace)
        {
            Name = name;
            Type = type;
            Size = size;
            UsedSpace = usedSpace;
            AvailableSpace = availableSpace;
        }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Size { get; set; }
        public string UsedSpace { get; set; }
        public string AvailableSpace { get; set; }
    }
}
