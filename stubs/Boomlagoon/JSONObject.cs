// SKELETON
using System.Collections;
using System.Collections.Generic;

namespace Boomlagoon.JSON
{
    public class JSONObject : IEnumerable
    {
        public void Add(string key, string value) { throw new System.NotImplementedException(); }
        public void Add(string key, double value) { throw new System.NotImplementedException(); }
        public IEnumerator GetEnumerator() { throw new System.NotImplementedException(); }
    }
}
