using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;


namespace professorinfo
{
    class webcrawl
    {

        public static Dictionary<int, prof> proff = new Dictionary<int, prof>();//all prof got from csie

        public static string url = "http://www.csie.isu.edu.tw/interface/showpage.php?dept_mno=80203e&dept_id=4&page_id=15033";

        public static async Task startcrawlerasync()
        {
            var http = new HttpClient();
            WebClient webC = new WebClient();

            var html = await http.GetStringAsync(url);


            var htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);

            // Only div elements whose id is exactly css_table count as staff entries; none found
            // leaves the table empty.
            List<HtmlNode> tables = htmlDoc.DocumentNode.Descendants("div").Where(node => node.GetAttributeValue("id", "").Equals("css_table")).ToList();

            proff.Clear();
            var prof_number = 0;
            foreach (HtmlNode entry in tables)
            {

                // name is the first list's first item and info that whole list; no list leaves both null.
                prof prof = new prof()
                {
                    name = entry?.Descendants("ul")?.FirstOrDefault()?.Element("li")?.InnerText,
                    info = entry?.Descendants("ul")?.FirstOrDefault()?.InnerText,
                    img = entry?.Descendants("img")?.FirstOrDefault()?.ChildAttributes("src")?.FirstOrDefault()?.Value,
                    email = entry?.Descendants("a")?.FirstOrDefault()?.ChildAttributes("href")?.FirstOrDefault()?.Value
                };
                // Keys run 0,1,2 in page order; a second call starts again at 0 on the shared
                // table, which it empties first.
                proff.Add(prof_number, prof);
                prof_number++;
            }
        }
        public class prof
        {
            public string name { set; get; }
            public string img { set; get; }
            public string info { set; get; }
            public string email { set; get; }
        }
        public static string test = "this is test";

    }
}
