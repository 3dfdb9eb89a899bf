// Example host: runs one page through System.Web's in-process hosting and prints its HTML to standard output.
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

public class Host : MarshalByRefObject
{
    public static void Main(string[] args)
    {
        string siteDir = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", siteDir);
        host.Run(args.Length > 0 ? args[0] : "Default.aspx");
    }

    public void Run(string page)
    {
        HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", Console.Out));
        Console.Out.Flush();
    }
}
