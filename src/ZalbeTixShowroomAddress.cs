/*
 * Stores address parts (pincode, two lines, locality, city, state) and coordinates as plain string
 * properties, each backed by a private field that starts null and is read and written without any
 * checks.
 */
namespace Obsalin
{
    public class ZalbeTixShowroomAddress
    {

        string _Pincode = null;
        public string Pincode { get => _Pincode; set => _Pincode = value; }
        string _addressLine1 = null;
        public string addressLine1 { get => _addressLine1; set => _addressLine1 = value; }
        string _addressLine2 = null;
        public string addressLine2 { get => _addressLine2; set => _addressLine2 = value; }
        string _locality = null;
        public string locality { get => _locality; set => _locality = value; }
        string _city = null;
        public string City { get => _city; set => _city = value; }
        string _state = null;
        public string state { get => _state; set => _state = value; }
        /// <summary>
        /// Latitude and longitude are kept as text, so any conversion to numbers is up to the
        /// caller, and null means no value was set.
        /// </summary>
        string _latitude = null;
        public string latitude { get => _latitude; set => _latitude = value; }
        string _longitude = null;
        public string longitude { get => _longitude; set => _longitude = value; }
    }
    
}
