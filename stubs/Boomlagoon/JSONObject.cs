// Stand-in for the Boomlagoon JSON library (not the library itself): a small working replacement
// for a flat JSON object of strings and numbers, written out through System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Boomlagoon.JSON
{
    /// <summary>Keeps its pairs in the order they were added.</summary>
    public class JSONObject : IEnumerable
    {
        readonly List<KeyValuePair<string, object>> pairs = new List<KeyValuePair<string, object>>();

        public void Add(string key, string value) { pairs.Add(new KeyValuePair<string, object>(key, value)); }
        public void Add(string key, double value) { pairs.Add(new KeyValuePair<string, object>(key, value)); }

        /// <summary>Over the pairs, as KeyValuePair&lt;string, object&gt; (values are strings or doubles).</summary>
        public IEnumerator GetEnumerator() { return pairs.GetEnumerator(); }

        public override string ToString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
                {
                    writer.WriteStartObject();
                    foreach (KeyValuePair<string, object> pair in pairs)
                    {
                        if (pair.Value is double number)
                            writer.WriteNumber(pair.Key, number);
                        else
                            writer.WriteString(pair.Key, (string)pair.Value);
                    }
                    writer.WriteEndObject();
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
