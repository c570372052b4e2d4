using Newtonsoft.Json;

namespace Obsalin
{
    public class ZalbeTixUser
    {
        public ZalbeTixUserData data { get; set; }
    }
}
