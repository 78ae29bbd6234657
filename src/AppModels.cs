/*
 * Plain data holders with no logic and no shared state. AppSettings holds user settings, and its
 * constructor fills in defaults. A group of classes with lower-case, underscore property names
 * mirrors a user record. LeadTarget, Lead and Log hold targets, collected leads and log entries.
 * Checks on these values are left to whatever code fills and reads them.
 */
namespace Obsalin
{
    /// <summary>
    /// Every string except PhoneFormat starts as empty rather than null, though the setters still
    /// accept null.
    /// </summary>
    public class AppSettings
    {
        public string PhoneFormat { get; set; }
        public string FilterPhoneInitial { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsSaveOnlyHasPhone { get; set; }
        /// <summary>
        /// There are three Min/Max pairs, and each defaults to 1 and 5, so Min ≤ Max holds at
        /// start, but no setter enforces it.
        /// </summary>
        public int IntervalListMin { get; set; }
        public int IntervalListMax { get; set; }
        public int IntervalNextPageMin { get; set; }
        public int IntervalNextPageMax { get; set; }
        public int IntervalDetailMin { get; set; }
        public int IntervalDetailMax { get; set; }
        public string FilterUrls { get; set; }

        public AppSettings()
        {
            Username = "";
            Password = "";
            // PhoneFormat's default is whatever Module1.SERT returns for these two arguments,
            // computed on each construction.
            PhoneFormat = global::Module1.SERT("﯁ﯤﯹﯥﯸﯬﯣﯤﯬﮭﮥﮦ﮾﮺﮽ﮤ", 1041955725);
            FilterPhoneInitial = "";
            IsSaveOnlyHasPhone = false;
            IntervalListMin = 1;
            IntervalListMax = 5;
            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;
            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = "";
        }
    }

    public class ZooplaCoUkUser
    {
        /// <summary>
        /// The single wrapper property stays null until assigned.
        /// </summary>
        public ZooplaCoUkUserData data { get; set; }
    }

    public class ZooplaCoUkUserData
    {
        public string about { get; set; }
        public bool anonymous { get; set; }
        public bool has_phone { get; set; }
        public int id { get; set; }

        public ZooplaCoUkUserImages[] images { get; set; }

        public bool is_banned { get; set; }
        public bool is_business { get; set; }
        public bool is_phone_visible { get; set; }
        public string lang { get; set; }
        /// <summary>
        /// Typed as object, so its shape is open and readers must inspect or cast it.
        /// </summary>
        public object locations { get; set; }
        public string name { get; set; }
        public bool name_provided { get; set; }
        public string phone { get; set; }
        public ZooplaCoUkShowroomAddress showroom_address { get; set; }
        public string verification_status { get; set; }
    }

    /// <summary>
    /// This class and the next declare no members, so their instances carry no values.
    /// </summary>
    public class ZooplaCoUkUserImages
    {
    }

    public class ZooplaCoUkShowroomAddress
    {
    }

    public class LeadTarget
    {
        public string Url { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// No constructor sets anything, so all strings start null and Progres starts at 0.
    /// </summary>
    public class Lead
    {
        public string Url { get; set; }
        public string Name { get; set; }
        public string ExtId { get; set; }
        public string Photo { get; set; }
        public string Phone { get; set; }
        public string Phone2 { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Search { get; set; }
        public string Category { get; set; }
        public string Domain { get; set; }
        public int Progres { get; set; }
    }

    public class Log
    {
        /// <summary>
        /// Until assigned, Time holds DateTime.MinValue.
        /// </summary>
        public System.DateTime Time { get; set; }
        public string Type { get; set; }
        public string Message { get; set; }
    }
}
