using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LandeRen.API;
using LandeRen.API.Exceptions;
using Xunit;

namespace LandeRen.Tests.Api
{
    // LandeRenApi against a listener on 127.0.0.1 that answers each request with the status and JSON body it is given.
    public class LandeRenApiTests
    {
        static string Serve(Func<HttpListenerRequest, Tuple<int, string>> answer, int requests)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                for (int i = 0; i < requests; i++)
                {
                    var ctx = listener.GetContext();
                    var reply = answer(ctx.Request);
                    byte[] body = Encoding.UTF8.GetBytes(reply.Item2);
                    ctx.Response.StatusCode = reply.Item1;
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.KeepAlive = false;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + port;
        }

        [Fact]
        public void Unauthorized_answer_throws_its_message_and_ends_the_session()
        {
            string url = Serve(req => req.Url.AbsolutePath.EndsWith("/login")
                ? Tuple.Create(200, "{\"UserName\":\"ann\",\"Token\":\"t-1\"}")
                : Tuple.Create(401, "{\"Message\":\"Token expired\"}"), 2);
            var api = new LandeRenApi(url) { MachineKey = "m-1" };

            Assert.True(api.Login("ann", "pw", url));
            Assert.True(api.IsUserLoggedIn);

            var error = Assert.Throws<LandeRenApiException>(() => api.GetAccountData());
            Assert.Equal("Token expired", error.Message);
            Assert.False(api.IsUserLoggedIn);
            Assert.False(new LandeRenApi(url).IsUserLoggedIn);
        }

        [Fact]
        public void Command_ack_keeps_conflict_answers_and_refuses_an_answer_for_another_command()
        {
            string url = Serve(req => req.Url.AbsolutePath.EndsWith("/7/ack")
                ? Tuple.Create(409, "{\"Success\":false,\"CommandId\":7,\"Status\":\"AlreadyProcessed\"}")
                : Tuple.Create(200, "{\"Success\":true,\"CommandId\":99,\"Status\":\"Processed\"}"), 2);
            var api = new LandeRenApi(url) { MachineKey = "m-1" };

            var ack = api.AckProcessCommand(7, true);
            Assert.False(ack.Success);
            Assert.Equal("AlreadyProcessed", ack.Status);

            var error = Assert.Throws<LandeRenApiException>(() => api.AckProcessCommand(8, true));
            Assert.Equal("Invalid command acknowledgment response.", error.Message);
        }
    }
}
