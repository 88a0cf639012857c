using UnityEngine;
using System.Net;
using System.IO;

public class ConnectivityChecker : MonoBehaviour
{
    // The address probed; a setting, so that a host or test can point it at this machine.
    public static string probeUri = "http://google.com";

    // Read by GameIntro before the social login; each read probes the network again.
    public bool isInternetAvailable { get { return HasValidConnection(); } }

    /// <summary>
    /// Makes a blocking request. Returns the first 80 characters of a 2xx body, or empty on a
    /// non-2xx status or any exception.
    /// </summary>
    public static string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                // Accepts 200 to 298.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document feel free to 
                        //adjust (probably stay under 300)
                        char[] cs = new char[80];
                        // Read may return fewer than 80 characters. The unfilled slots stay '\0'
                        // and are still appended, so a 2xx result is always 80 characters long.
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return string.Empty;
        }
        return html;
    }
    /// <summary>
    /// Returns true for any non-empty result from either branch. Only a failed or non-2xx request
    /// gives false.
    /// </summary>
    public static bool HasValidConnection()
    {

        string s = ConnectivityChecker.GetHtmlFromUri(probeUri);
        if (s == string.Empty)
        {
            return false;
        }
        if (s.Contains("schema.org/WebPage"))
        {
            return true;

        }
        else
        {

            return true;
        }
    }
}
