// Stand-in for the cross-promo file server: serves the files of a folder over HTTP on a loopback
// port. It answers proxy-form requests too, so http_proxy=http://127.0.0.1:PORT sends CrossPromo's
// BASE_URL here. Usage: CrossPromoServer FOLDER PORT
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

public static class CrossPromoServer
{
    public static void Main(string[] args)
    {
        start(args[0], int.Parse(args[1]));
        Console.WriteLine("serving " + Path.GetFullPath(args[0]) + " on port " + args[1]);
        Task.Delay(-1).Wait();
    }

    public static HttpListener start(string folder, int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        Task.Run(() => serve(listener, Path.GetFullPath(folder)));
        return listener;
    }

    private static void serve(HttpListener listener, string folder)
    {
        while (listener.IsListening) {
            HttpListenerContext context;
            try {
                context = listener.GetContext();
            } catch (Exception) {
                return;
            }
            string path = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
            if (File.Exists(path)) {
                byte[] bytes = File.ReadAllBytes(path);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            } else {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }
}
