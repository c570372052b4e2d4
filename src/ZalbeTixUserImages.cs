/*
 * Carries one image record's id, external id, height and URL as mutable properties; the numbers
 * start at zero, the strings start null, and setters accept any value.
 */
namespace Obsalin
{
    public class ZalbeTixUserImages
    {

        string _external_id = null;
        public string external_id { get => _external_id; set => _external_id = value; }
        int _height = 0;
        public int height { get => _height; set => _height = value; }
        long _id = 0;
        public long id { get => _id; set => _id = value; }
        string _url = null;
        public string url { get => _url; set => _url = value; }
    }
    
}
