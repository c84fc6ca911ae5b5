/*
 * Runs the WebtestSuite screen against a local HttpListener that echoes each request's method and
 * body. It checks the result shown, the entries kept for the next start, and that the command is
 * refused when Url is empty.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Toolkit.Tests
{
    public class WebtestSuiteTest
    {
        /// <summary>
        /// Answers each request with its method and body, until stopped.
        /// </summary>
        private static HttpListener StartEchoServer(out string url)
        {
            // Binding to port 0 lets the OS pick a free port, which is read back and then released
            // so HttpListener can claim it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = string.Format("http://127.0.0.1:{0}/echo/", port);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener is stopped or disposed, which ends the
                    // loop and the task.
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // The reply is the method, a colon and the raw body, so a GET without a body
                    // gives "GET:".
                    byte[] answer = Encoding.UTF8.GetBytes(context.Request.HttpMethod + ":" + body);
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            });
            return listener;
        }

        [Fact]
        public void PostsAndGetsAndKeepsTheEntriesForTheNextStart()
        {
            string url;
            using (HttpListener server = StartEchoServer(out url))
            {
                string output = HostRunner.Run(0, "WebtestSuite", "Url=" + url, "Method=POST", "PostData=name=北京", "DoWebTest");
                Assert.Contains("测试成功", output);
                Assert.Contains("Result (结果): POST:name=北京", output);

                // Only Method is given, so Url comes from the previous run; the GET sends no body
                // even though PostData is kept.
                output = HostRunner.Run(0, "WebtestSuite", "Method=GET", "DoWebTest");
                Assert.Contains("Result (结果): GET:", output);
            }
            // This run comes after the server is disposed and has no arguments, so the values
            // shown are those saved by the two runs above.
            string restarted = HostRunner.Run(0, "WebtestSuite");
            Assert.Contains("Url (地址): " + url, restarted);
            Assert.Contains("PostData (提交的数据): name=北京", restarted);
            Assert.Contains("Method (提交方式): GET", restarted);
        }

        [Fact]
        public void TheHostRefusesTheCommandWithoutAUrl()
        {
            string output = HostRunner.Run(2, "WebtestSuite", "Url=", "DoWebTest");
            Assert.Contains("DoWebTest", output);
            Assert.Contains("disabled", output);
            Assert.DoesNotContain("测试成功", output);
        }
    }
}
