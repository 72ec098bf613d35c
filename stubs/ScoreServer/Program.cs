// A plain stand-in for the online scoring server, not the real one: it listens on the loopback
// address it is given, keeps each posted name and score in memory and prints it, and answers GET
// with the scores kept, best first.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8085/";
HttpListener listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("score server on " + prefix);

List<(int score, string name)> scores = new List<(int, string)>();
while (true)
{
    HttpListenerContext context = listener.GetContext();
    if (context.Request.HttpMethod == "POST")
    {
        NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        if (int.TryParse(form["score"], out int score))
        {
            scores.Add((score, form["name"]));
            Console.WriteLine(form["name"] + " " + score);
        }
        else
            context.Response.StatusCode = 400;
    }
    byte[] page = Encoding.UTF8.GetBytes(string.Concat(scores.OrderByDescending(entry => entry.score).Select(entry => entry.score + " " + entry.name + "\n")));
    context.Response.ContentType = "text/plain; charset=utf-8";
    context.Response.OutputStream.Write(page);
    context.Response.Close();
}
