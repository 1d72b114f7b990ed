/*
 * Plain data holder for one listed file's name, extension and icon.
 */
namespace IsoStoreSpyTools
{
    public class FileViewModel
    {
        public string Filename { get; set; }

        public string Extension { get; set; }

        public string IconSource { get; set; }
    }
}
