/*
 * Plain data record of a section's code, its name, and its loaded and global flags.
 */
namespace BridaTix.Client
{
    class LoadingSection
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public bool IsLoaded { get; set; }
        public bool IsGlobal { get; set; }
    }
}
