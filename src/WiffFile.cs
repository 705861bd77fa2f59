/*
 * Plain data holder with one settable name string; construction sets nothing.
 */
namespace ProteinPilotGroup2XmlReader
{
    public class WiffFile
    {
        public WiffFile()
        {

        }
        public string Name { get; set; }
    }
}
