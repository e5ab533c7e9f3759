using System;

namespace ValraNix.Forms.Helpers
{
    public static class Constants
    {
        /// <summary>
        /// The agenda page: the setting BIZOUK_URL, else the site's own address.
        /// </summary>
        public static string BizoukUrl => Environment.GetEnvironmentVariable("BIZOUK_URL") ?? "https://www.bizouk.com/agenda/chante-nwel";
    }
}
