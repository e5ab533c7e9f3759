using System.Text.RegularExpressions;

namespace ValraNix.Models
{
    public class Event
    {
        /// <summary>
        /// "date | time".
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// HTML: an anchor on the place, then the detail.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The link that Description's anchor carries: its href up to the first white space.
        /// </summary>
        public string GetUrl()
        {
            return Regex.Match(Description, @"href='\s*([^\s']*)").Groups[1].Value;
        }
    }
}
