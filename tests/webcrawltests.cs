using System;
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
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            webcrawl.url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add(webcrawl.url);
            listener.Start();
            webcrawl.proff.Clear();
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
            Assert.Equal("Lin Mei-huaProfessor", lin.name);
            Assert.Equal(lin.name, lin.info);
            Assert.Equal("img/lin.jpg", lin.img);
            Assert.Equal("mailto:lin@example.edu", lin.email);
            Assert.Equal("Chen WeiAssociate Professor", webcrawl.proff[1].name);
            Assert.Equal("img/chen.jpg", webcrawl.proff[1].img);
            Assert.Equal("mailto:chen@example.edu", webcrawl.proff[1].email);
        }

        [Fact]
        public async Task entry_with_two_lists_throws_after_entries_before_it()
        {
            var page = "<div id=\"css_table\"><ul><li>Wang</li></ul></div><div id=\"css_table\"><ul></ul><ul></ul></div>";

            await Assert.ThrowsAsync<InvalidOperationException>(() => crawl(page));

            Assert.Equal("Wang", webcrawl.proff[0].name);
            Assert.Null(webcrawl.proff[0].img);
            Assert.Null(webcrawl.proff[0].email);
            Assert.Single(webcrawl.proff);
        }
    }
}
