/*
 * Keeps program-wide state: the forms to re-translate and the site base address. The address is
 * read once from the SiteUrl app setting and prefixed to every request URL. Also holds a console
 * debug writer, an ordinal substring helper and a SERT extension that forwards to Module1.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using Obsalin.Shared;
using Sunny.UI;

namespace Obsalin
{
    public static class App
    {
        public static List<Form> TranslateForms = new List<Form>();
        public static string SiteUrl = ConfigurationManager.AppSettings["SiteUrl"];

        public static void Debug(string message, string category) => Console.WriteLine($"[{category}] {message}");
    }

    public static class StringHelper
    {
        public static string GetBetween(string text, string start, string end)
        {
            var from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return "";
            from += start.Length;
            var to = text.IndexOf(end, from, StringComparison.Ordinal);
            // Example: "+55 (11)" with start "+" and end " (" gives "55"; a missing start or end
            // gives "".
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        public static string SERT(this string text, int key) => Module1.SERT(text, key);
    }

    public class FrmWithCallBack : UIForm { }
}
