// Example host: runs one page through System.Web's in-process hosting and prints its HTML to standard output.
// With "postback" after the page, it posts the page's hidden form fields back to it and prints that response instead.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

public class Host : MarshalByRefObject
{
    public static void Main(string[] args)
    {
        // BaseDirectory ends with a separator, so it is trimmed first; GetDirectoryName then
        // yields the parent of the host's own directory, and that parent is used as the site root.
        string siteDir = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        // The host object is created inside a new application domain and reached through a proxy,
        // which is why Host derives from MarshalByRefObject.
        Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", siteDir);
        host.Run(args.Length > 0 ? args[0] : "Default.aspx", args.Length > 1 && args[1] == "postback");
    }

    public void Run(string page, bool postBack)
    {
        StringWriter response = new StringWriter();
        HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", response));
        if (postBack)
        {
            StringBuilder form = new StringBuilder();
            // Only hidden inputs whose attributes come in the order type, name, id, value are
            // matched. Other inputs are not posted back.
            foreach (Match field in Regex.Matches(response.ToString(), "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form.Append((form.Length > 0 ? "&" : "") + field.Groups[1].Value + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(field.Groups[2].Value)));
            // A fresh writer, so that only the postback response is printed.
            response = new StringWriter();
            HttpRuntime.ProcessRequest(new PostBackRequest(page, form.ToString(), response));
        }
        Console.Out.Write(response.ToString());
        Console.Out.Flush();
    }
}

/// <summary>A POST of form fields to a page, as a browser sends a postback</summary>
public class PostBackRequest : SimpleWorkerRequest
{
    private readonly byte[] _body;

    public PostBackRequest(string page, string form, TextWriter output) : base(page, "", output)
    {
        _body = Encoding.ASCII.GetBytes(form);
    }

    public override string GetHttpVerbName() { return "POST"; }

    public override string GetKnownRequestHeader(int index)
    {
        if (index == HeaderContentType)
            return "application/x-www-form-urlencoded";
        return index == HeaderContentLength ? _body.Length.ToString() : base.GetKnownRequestHeader(index);
    }

    public override byte[] GetPreloadedEntityBody() { return _body; }

    public override bool IsEntireEntityBodyIsPreloaded() { return true; }
}
