
namespace Minenor.LibEquipment
{
    /// <summary>
    /// Adress of the site
    /// </summary>
    public class Address
    {
        /// <summary>
        /// street name
        /// </summary>
        public string street;

        /// <summary>
        /// city
        /// </summary>
        public string city;

        /// <summary>
        /// province
        /// </summary>
        public string province;

        /// <summary>
        /// zip_code
        /// </summary>
        public string zip_code;

        /// <summary>
        /// postal code
        /// </summary>
        public string postal_code;

        /// <summary>
        /// country
        /// </summary>
        public string country;

        /// <summary>
        /// region
        /// </summary>
        public string region;

        /// <summary>
        /// Constructor
        /// </summary>
        public Address()
        {
            // Every field starts as the text "undefined" instead of null, so an address built here
            // can be read or concatenated without a null check.
            street = "undefined";
            city = "undefined";
            province = "undefined";
            zip_code = "undefined";
            postal_code = "undefined";
            country = "undefined";
            region = "undefined";
        }
    }


    /// <summary>
    /// Description of the site
    /// the site description contains information of the site represented
    /// </summary>
    public class Description_user
    {
        /// <summary>
        /// the name of the site
        /// </summary>
        public string name;

        /// <summary>
        /// site description
        /// </summary>
        public string short_description;

        /// <summary>
        /// site information
        /// </summary>
        public string info;

        /// <summary>
        /// the site's contact name
        /// </summary>
        public string contact_name;

        /// <summary>
        /// the site's contact telephone number
        /// </summary>
        public string phone_number;

        /// <summary>
        /// the Address of the site
        /// </summary>
        public Address the_address;

        /// <summary>
        /// GPS coordinates of the site
        /// </summary>
        public gps_position the_gps_position;

        /// <summary>
        /// constructor
        /// </summary>
        public Description_user()
        {
            // The name and description start as fixed placeholder texts. The address and GPS
            // position are always created here, so both are non-null after construction.
            name = "Comp@s Site";
            short_description = "Comp@s Site Description";
            info = "none";
            the_address = new Address();
            the_gps_position = new gps_position();
            // Contact fields start empty rather than as "undefined", unlike the address fields.
            contact_name = "";
            phone_number = "";
        }  
    }

    /// <summary>
    /// the GPS coordinates of the site
    /// </summary>
    public class gps_position
    {
        /// <summary>
        /// latitude
        /// </summary>
        public float latitude;

        /// <summary>
        /// longitude
        /// </summary>
        public float longitude;

        /// <summary>
        /// altitude
        /// </summary>
        public float altitude;

        /// <summary>
        /// constructor
        /// </summary>
        public gps_position()
        {
            // A new position is 0, 0, 0 until it is set.
            latitude = 0;
            longitude = 0;
            altitude = 0;
        }
    }
}
