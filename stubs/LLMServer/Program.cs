// STAND-IN, not the product's code: the SiriusGPT LLM endpoint that LLMClient (AnalysisService.SendToLLM) posts to,
// app.config's LLMUrl, http://127.0.0.1:5095/v1/chat/completions. It takes the request LLMClient sends
// {model_id, instruction_type, file_path, extension, messages:[{role, content}], ...} and answers in the
// chat-completions shape LLMClient reads (choices[0].message.content), with the lines AnalysisService.GetFinalVerdict
// parses: "Verdict: Malware|Clean", "Confidence: N", and for malware "Malware Type: ..", "Malware Name: ..".
// The verdict is derived from what it is sent: the file path and the message text (the lines AnalysisService
// builds: path, command line, SHA-256, extracted strings, script content) are searched for known-bad markers
// (the EICAR test string or its SHA-256, and a few well-known attack tool and command-line patterns);
// a marker found gives Malware, none gives Clean. There are no canned answers.
//
//   mono LLMServer.exe [port]        (prints "listening ..." when ready; default port 5095)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LLMServer
{
    internal static class Program
    {
        // marker (case-insensitive) -> malware type, malware name
        private static readonly string[][] Markers =
        {
            new[] { "EICAR-STANDARD-ANTIVIRUS-TEST-FILE", "Test file", "EICAR-Test-File" },
            new[] { "275a021bbfb6489e54d471899f7db9d1663fc695ec2fe2a2c4538aabf651fd0f", "Test file", "EICAR-Test-File" },
            new[] { "mimikatz", "Credential stealer", "Mimikatz" },
            new[] { "sekurlsa::", "Credential stealer", "Mimikatz" },
            new[] { "vssadmin delete shadows", "Ransomware", "Shadow copy deletion" },
            new[] { "-encodedcommand", "Downloader", "Encoded PowerShell" },
            new[] { "downloadstring(", "Downloader", "PowerShell download cradle" },
            new[] { "certutil -urlcache", "Downloader", "Certutil download" },
            new[] { "malware-test-marker", "Test file", "Test marker" },
        };

        private static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5095;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("SiriusGPT LLM stand-in listening on http://127.0.0.1:" + port + "/v1/chat/completions");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                int status = 200;
                string body;
                try
                {
                    if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath.TrimEnd('/') != "/v1/chat/completions")
                    {
                        status = 404;
                        body = Error("No route " + ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath);
                    }
                    else
                    {
                        string text = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        body = Answer(JObject.Parse(text));
                    }
                }
                catch (Exception ex)
                {
                    status = 400;
                    body = Error(ex.Message);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private static string Answer(JObject request)
        {
            JArray messages = request["messages"] as JArray;
            if (messages == null || messages.Count == 0) throw new ArgumentException("messages is required");
            string sent = string.Join("\n", messages.Select(m => (string)m["content"] ?? "")) + "\n" + ((string)request["file_path"] ?? "");
            string[] hit = Markers.FirstOrDefault(m => sent.IndexOf(m[0], StringComparison.OrdinalIgnoreCase) >= 0);
            string content = hit != null
                ? "Verdict: Malware\nConfidence: 95\nMalware Type: " + hit[1] + "\nMalware Name: " + hit[2] + "\nReason: the request contains \"" + hit[0] + "\"."
                : "Verdict: Clean\nConfidence: 90\nReason: no known-bad marker in the " + sent.Length + " characters sent.";
            Console.WriteLine("model " + (int?)request["model_id"] + " type " + (int?)request["instruction_type"] + " " + (string)request["file_path"] + ": " + content.Split('\n')[0]);
            return JsonConvert.SerializeObject(new
            {
                id = "chatcmpl-" + Guid.NewGuid().ToString("N"),
                @object = "chat.completion",
                created = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds,
                model = "sirius-" + ((int?)request["model_id"] ?? 0),
                choices = new[] { new { index = 0, message = new { role = "assistant", content }, finish_reason = "stop" } },
                usage = new { prompt_tokens = sent.Length / 4, completion_tokens = content.Length / 4, total_tokens = (sent.Length + content.Length) / 4 }
            });
        }

        private static string Error(string message) => JsonConvert.SerializeObject(new { error = new { message } });
    }
}
