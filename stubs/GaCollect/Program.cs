// Stand-in for the Google Analytics collect server, which can't be had here: listens on the
// loopback URL given as its argument (ending in /), prints each hit it receives as one line of its
// fields and answers 200.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;

namespace GaCollect
{
    class Program
    {
        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine($"Listening on {args[0]}");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    var fields = HttpUtility.ParseQueryString(reader.ReadToEnd());
                    Console.WriteLine(string.Join(" ", fields.AllKeys.Select(key => $"{key}={fields[key]}")));
                }
                context.Response.Close();
            }
        }
    }
}
