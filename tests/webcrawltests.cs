/*
 * Tests the crawler end to end. Each test serves one page on a free loopback port and points the
 * shared static webcrawl.url at it. It then checks the entries left in the static proff
 * collection, whose keys start at 0.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace professorinfo
{
    public class webcrawltests
    {
        // serves html to the crawler's one request on 127.0.0.1
        static async Task crawl(string html)
        {
            // Port 0 makes the OS pick a free port. The listener is stopped so that HttpListener
            // can bind that port itself.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            webcrawl.url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add(webcrawl.url);
            listener.Start();
            // The crawl must start before GetContextAsync, which completes only once the crawler
            // connects.
            var crawling = webcrawl.startcrawlerasync();
            var context = await listener.GetContextAsync();
            var body = Encoding.UTF8.GetBytes(html);
            context.Response.OutputStream.Write(body);
            context.Response.Close();
            await crawling;
        }

        [Fact]
        public async Task crawls_each_css_table_in_page_order()
        {
            await crawl(File.ReadAllText("staff.html"));

            Assert.Equal(2, webcrawl.proff.Count);
            var lin = webcrawl.proff[0];
            Assert.Equal("Lin Mei-hua", lin.name);
            Assert.Equal("Lin Mei-huaProfessor", lin.info);
            Assert.Equal("img/lin.jpg", lin.img);
            Assert.Equal("mailto:lin@example.edu", lin.email);
            Assert.Equal("Chen Wei", webcrawl.proff[1].name);
        }

        [Fact]
        public async Task entry_with_no_list_is_kept_and_a_second_crawl_starts_again_at_0()
        {
            var page = "<div id=\"css_table\"><img src=\"w.jpg\"></div><div id=\"css_table\"><ul><li>Wang</li></ul></div>";

            await crawl(page);
            // Crawling twice checks that proff is reset rather than appended to: the count stays
            // 2.
            await crawl(page);

            Assert.Equal(2, webcrawl.proff.Count);
            // The block has an image but no list, so it is kept with a null name.
            Assert.Null(webcrawl.proff[0].name);
            Assert.Equal("w.jpg", webcrawl.proff[0].img);
            Assert.Equal("Wang", webcrawl.proff[1].name);
        }
    }
}
