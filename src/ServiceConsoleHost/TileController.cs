/*
 * Keeps the latest posted tile XML for each AppId and Caller in a process-wide dictionary and
 * returns it on GET, or an empty element if none was posted.
 */
using System.Collections.Concurrent;
using System.Net.Http;
using System.Web.Http;
using System.Xml.Linq;

namespace Branetec.Metropolis.ServiceConsoleHost
{
    public class TileController : BaseController
    {
        // Using a static Dictionary to store tile xml
        public static ConcurrentDictionary<string, XElement> TileXml { get; set; } = new ConcurrentDictionary<string, XElement>();
        
        // GET api/tile/
        public XElement Get()
        {
            string key = TileKey;
            if (TileXml.ContainsKey(key))
                return TileXml[key];

            return new XElement(XName.Get("empty"));
        }

        // Post /api/tile/
        public void Post(XElement xml)
        {
            TileXml[TileKey] = xml;
        }

        /// <summary>
        /// AppId "a" and Caller "b" give the key "a~b".
        /// </summary>
        private string TileKey { get { return string.Format("{0}~{1}", AppId, Caller); } }
    }
}
