using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Net;
using System.Web.UI;
using System.Xml;

namespace alvaTro.Tests
{
    /// <summary>
    /// Renders a page through the example's host (example/bin/Host.exe) in a process of its own, as a page author's
    /// request would; in this test domain System.Web would swap the configuration that holds alvatro_net_key.
    /// </summary>
    public class RenderedPage
    {
        public readonly string Html;

        public RenderedPage(string site, string page, bool postBack = false)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries until it finds the folder that holds "example".
            while (!Directory.Exists(Path.Combine(root, "example")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            // Any other site gets the example's bin copied over its own, so it runs the same host
            // and assemblies.
            if (site != "example")
            {
                Directory.CreateDirectory(Path.Combine(root, site, "bin"));
                foreach (string file in Directory.GetFiles(Path.Combine(root, "example", "bin")))
                    File.Copy(file, Path.Combine(root, site, "bin", Path.GetFileName(file)), true);
            }
            // "postback" as a third argument makes the host run the page as a postback.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(root, site, "bin", "Host.exe") + "\" " + page + (postBack ? " postback" : ""));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process host = Process.Start(start))
            {
                // All output is read before WaitForExit, so the host cannot block on a full output
                // pipe.
                Html = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
            }
        }

        /// <summary>The Flash markup that the startup script of chart <paramref name="id"/> puts into its div</summary>
        public string Markup(string id)
        {
            Assert(Html.Contains("<div id=\"" + id + "\">"), "no div for " + id + " in\n" + Html);
            // The capture takes the single-quoted script string, escaped characters included.
            // Regex.Unescape then undoes its backslash escapes.
            Match m = Regex.Match(Html, @"document\.getElementById\('" + id + @"'\)\.innerHTML = '((?:[^'\\]|\\.)*)';");
            Assert(m.Success, "no script for " + id);
            return Regex.Unescape(m.Groups[1].Value);
        }

        public Dictionary<string, string> Flashvars(string id)
        {
            // The flashvars attribute is HTML-encoded as a whole and each value is URL-encoded, so
            // decoding runs in that order.
            string value = Regex.Match(Markup(id), "<param name=\"flashvars\" value=\"([^\"]*)\" />").Groups[1].Value;
            Dictionary<string, string> vars = new Dictionary<string, string>();
            // Each pair splits at its first '='. A repeated name throws in Add.
            foreach (string pair in WebUtility.HtmlDecode(value).Split('&'))
                vars.Add(pair.Substring(0, pair.IndexOf('=')), WebUtility.UrlDecode(pair.Substring(pair.IndexOf('=') + 1)));
            return vars;
        }

        public XmlDocument Settings(string id)
        {
            return Xml.Parse(Flashvars(id)["chart_settings"]);
        }

        public XmlDocument Data(string id)
        {
            return Xml.Parse(Flashvars(id)["chart_data"]);
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition)
                throw new Exception(message);
        }
    }

    public static class Xml
    {
        public static XmlDocument Parse(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>OuterXml of each node that <paramref name="xpath"/> selects, one a line</summary>
        public static string Nodes(this XmlDocument doc, string xpath)
        {
            List<string> nodes = new List<string>();
            foreach (XmlNode node in doc.SelectNodes(xpath))
                nodes.Add(node.OuterXml);
            // One node per line, matching the "\n" in the expected strings.
            return string.Join("\n", nodes);
        }
    }

    public static class State
    {
        /// <summary>
        /// Saves the view state of <paramref name="control"/> as a page does (LosFormatter included) and loads it into a new control
        /// </summary>
        public static T RoundTrip<T>(T control) where T : Control, new()
        {
            // SaveViewState and LoadViewState are protected on Control, hence reflection.
            const BindingFlags instance = BindingFlags.NonPublic | BindingFlags.Instance;
            StringWriter saved = new StringWriter();
            // Going through LosFormatter catches any state the page could not serialize.
            new LosFormatter().Serialize(saved, typeof(Control).GetMethod("SaveViewState", instance).Invoke(control, null));
            T loaded = new T();
            typeof(Control).GetMethod("LoadViewState", instance).Invoke(loaded, new[] { new LosFormatter().Deserialize(saved.ToString()) });
            return loaded;
        }
    }
}
