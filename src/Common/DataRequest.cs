using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace Common
{
    /// <summary>
    /// Client of the backend: every call POSTs JSON to the server's address and reads back
    /// {"status", "data", "message"}.
    /// </summary>
    public class DataRequest
    {
        #region 变量
        private string _url;
        #endregion

        #region 方法
        public DataRequest(string url)
        {
            this._url = url.TrimEnd('/');
        }

        /// <summary>
        /// Runs the SQL on the server; the given columns are added after the answer's columns. A
        /// failed query gives null.
        /// </summary>
        public DataTable Query(string sql, params DataColumn[] columns)
        {
            var data = this.Select(sql, new object[0]);
            if (data == null)
            {
                return null;
            }
            var table = new DataTable();
            foreach (var name in data["columns"])
            {
                table.Columns.Add(name.ToString(), typeof(object));
            }
            table.Columns.AddRange(columns);
            foreach (JArray row in data["rows"])
            {
                var dataRow = table.NewRow();
                for (int i = 0; i < row.Count; i++)
                {
                    dataRow[i] = ((JValue)row[i]).Value ?? System.DBNull.Value;
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }

        /// <summary>
        /// The first row as column name to value (null for SQL NULL). No row gives null, or with
        /// emptyRow every column mapped to null; a failed query gives null.
        /// </summary>
        public Dictionary<string, object> QueryDictionary(string sql, object[] args, bool emptyRow = false)
        {
            var data = this.Select(sql, args);
            var rows = (JArray)data?["rows"];
            if (data == null || (rows.Count == 0 && !emptyRow))
            {
                return null;
            }
            var dic = new Dictionary<string, object>();
            var i = 0;
            foreach (var name in data["columns"])
            {
                dic[name.ToString()] = rows.Count == 0 ? null : ((JValue)rows[0][i]).Value;
                i++;
            }
            return dic;
        }

        /// <summary>
        /// POSTs the JSON to the server's address plus url; timeout is in milliseconds.
        /// </summary>
        public RequestResult<T> Post<T>(string url, string json, int timeout = 100000)
        {
            var request = (HttpWebRequest)WebRequest.Create(this._url + url);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            request.Timeout = timeout;
            var body = Encoding.UTF8.GetBytes(json);
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return JsonConvert.DeserializeObject<RequestResult<T>>(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// {"columns", "rows"} of a query, or null when the server refuses it.
        /// </summary>
        private JObject Select(string sql, object[] args)
        {
            var result = this.Post<JObject>("/query", JsonConvert.SerializeObject(new { sql, args }));
            return result.Status == "success" ? result.Data : null;
        }
        #endregion
    }
}
