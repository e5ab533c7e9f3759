/*
 * Downloads an events listing page, scrapes each row of its event table with HtmlAgilityPack into
 * Event objects, and exposes the result through the bindable Events property. RefreshEventsAsync
 * wraps the scrape and holds IsLoading true while it runs, so views bound to it can reflect the
 * loading state.
 */
using ValraNix.Forms.Helpers;
using ValraNix.Models;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ValraNix.ViewModels
{
    public class EventsViewModel : BaseViewModel
    {
        private IEnumerable<Event> _events;
        private bool _isLoading;

        public IEnumerable<Event> Events
        {
            get => _events;
            set => SetProperty(ref _events, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public Command ItemTapped { get; set; }

        public async Task<IEnumerable<Event>> getEventFromBizoukAsync()
        {
            var httpClient = new HttpClient();

            HttpResponseMessage response = await httpClient.GetAsync(Constants.BizoukUrl);

            string html = await response.Content.ReadAsStringAsync();
            response.Dispose();
            httpClient.Dispose();

            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);

            // If the page has no table with this class, tableBody is null and reading InnerHtml on
            // the next line throws.
            var tableBody = htmlDoc.DocumentNode.SelectSingleNode("//table[@class='bizouk_table']/tbody");   // first matching XPath

            var all = tableBody.InnerHtml.Trim();

            // first is the index just past the first <tr>; last is passed below as the Substring
            // length, not as an end index.
            var first = all.IndexOf("<tr>") + "<tr>".Length;
            var last = all.LastIndexOf("</tr>") - "</tr>".Length;

            var rowsHtml = all.Substring(first, last).Remove(0, 1).Trim();

            // Rows are split on closing tag, newline, opening tag, newline exactly, so rows
            // separated by other whitespace such as \r\n are not split apart.
            var rows = rowsHtml.Split(new[] { "</tr>\n<tr>\n" }, StringSplitOptions.None);

            var eventList = new List<Event>();


            foreach(var row in rows)
            {
                // Each row is loaded as its own document so the // XPath queries below search only
                // that row rather than the whole page.
                var innerDoc = new HtmlDocument();
                innerDoc.LoadHtml(row);
                

                // Each cell's first child supplies the text; a row missing any of these cells
                // gives a null node and throws.
                var date = innerDoc.DocumentNode.SelectSingleNode("//td[@class='bizouk_evt_date']").ChildNodes[0].InnerHtml;
                var time = innerDoc.DocumentNode.SelectSingleNode("//td[@class='bizouk_evt_time']").ChildNodes[0].InnerHtml;
                var place = innerDoc.DocumentNode.SelectSingleNode("//td[@class='bizouk_evt_city']").ChildNodes[0].InnerHtml;
                var detail = innerDoc.DocumentNode.SelectSingleNode("//td[@class='bizouk_evt_desc']").ChildNodes[0].InnerHtml;

                // Decoding comes before the <br> replacement, so an encoded "&lt;br&gt;" first
                // becomes "<br>" and then a newline.
                detail = WebUtility.HtmlDecode(detail).Replace("<br>", "\n");


                var anEvent = new Event()
                {
                    Time = WebUtility.HtmlDecode(date) + " | " + WebUtility.HtmlDecode(time),
                    Description = "<a rel='noreferrer noopener' target='_blank' href='" + detail + "'>" + place + "</a>" + "\n" +
                    detail.Trim()
                };

                eventList.Add(anEvent);
            }

            return eventList;
        }

        public async Task RefreshEventsAsync()
        {
            // Set before the await so bound views see the loading state at once; the finally
            // clears it even when the scrape throws, and the exception still reaches the caller.
            IsLoading = true;
            try
            {
                Events = await getEventFromBizoukAsync();
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
