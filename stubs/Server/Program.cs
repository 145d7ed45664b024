// Stand-in for the backend of the transport client: the real server can't be had, so this small
// program does its work on its own SQLite database, made afresh from schema.sql at each start.
// Every answer is {"status": "success"|"fail", "data": ..., "message": ...}.
using Microsoft.Data.Sqlite;
using System.Globalization;
using System.Text;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["urls"] == null)
{
    builder.WebHost.UseUrls("http://127.0.0.1:8019");
}
var app = builder.Build();

var db = new SqliteConnection("Data Source=:memory:");
db.Open();
db.CreateFunction("nvl", (object value, object other) => value ?? other);
Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));

IResult Answer(bool success, object data, string message = "") =>
    Results.Json(new { status = success ? "success" : "fail", data, message });

string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

// Runs SQL whose "?" placeholders are bound in order; column names come back upper-cased.
(List<string> Columns, List<object[]> Rows) Run(string sql, params object[] values)
{
    var text = new StringBuilder();
    var quoted = false;
    var command = db.CreateCommand();
    foreach (var c in sql)
    {
        quoted ^= c == '\'';
        if (c == '?' && !quoted)
        {
            text.Append("@p").Append(command.Parameters.Count);
            command.Parameters.AddWithValue("@p" + command.Parameters.Count, values[command.Parameters.Count] ?? DBNull.Value);
        }
        else
        {
            text.Append(c);
        }
    }
    command.CommandText = text.ToString();
    using var reader = command.ExecuteReader();
    var columns = Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetName(i).ToUpperInvariant()).ToList();
    var rows = new List<object[]>();
    while (reader.Read())
    {
        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : reader.GetValue(i)).ToArray());
    }
    return (columns, rows);
}

void Execute(string sql, params object[] values) => Run(sql, values);

// The first row as column name to value, or null.
Dictionary<string, object> One(string sql, params object[] values)
{
    var (columns, rows) = Run(sql, values);
    return rows.Count == 0 ? null : columns.Select((c, i) => (c, i)).ToDictionary(x => x.c, x => rows[0][x.i]);
}

long Insert(string sql, params object[] values)
{
    Execute(sql, values);
    return (long)One("select last_insert_rowid() as id")["ID"];
}

object Value(JsonElement e) => e.ValueKind switch
{
    JsonValueKind.String => e.GetString(),
    JsonValueKind.Number => e.TryGetInt64(out var l) ? l : e.GetDouble(),
    JsonValueKind.True => 1L,
    JsonValueKind.False => 0L,
    _ => null
};

string Text(JsonElement body, string name) =>
    body.ValueKind == JsonValueKind.Object && body.TryGetProperty(name, out var e) ? Value(e)?.ToString() : null;

// A label PDF of one page with the order's numbers in a standard font.
string Label(Dictionary<string, object> order, string size, string labelName)
{
    var (width, height) = size == "A4_PAPER" ? (595, 842) : (283, 425);
    var lines = new[] { "Waybill: " + order["WAYBILL_NUM"], "Transfer: " + order["TRANSFER_NUM"], "Label: " + labelName };
    var content = new StringBuilder("BT /F1 14 Tf 20 " + (height - 40) + " Td 18 TL");
    foreach (var line in lines)
    {
        var ascii = new string(line.Select(c => c < 128 ? c : '?').ToArray());
        content.Append(" (" + ascii.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*");
    }
    content.Append(" ET");
    var objects = new[]
    {
        "<< /Type /Catalog /Pages 2 0 R >>",
        "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
        $"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {width} {height}] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
        "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
        $"<< /Length {content.Length} >>\nstream\n{content}\nendstream"
    };
    var pdf = new StringBuilder("%PDF-1.4\n");
    var offsets = new List<int>();
    for (int i = 0; i < objects.Length; i++)
    {
        offsets.Add(pdf.Length);
        pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
    }
    var xref = pdf.Length;
    pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
    offsets.ForEach(o => pdf.Append(o.ToString("D10") + " 00000 n \n"));
    pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
    return Convert.ToBase64String(Encoding.ASCII.GetBytes(pdf.ToString()));
}

IResult LabelAnswer(Dictionary<string, object> order, string number, string size, string labelName) =>
    order == null ? Answer(false, null, "No order found for " + number + ".") : Answer(true, Label(order, size, labelName));

app.MapPost("/query", (JsonElement body) =>
{
    lock (db)
    {
        try
        {
            var args = body.TryGetProperty("args", out var a) && a.ValueKind == JsonValueKind.Array ? a.EnumerateArray().Select(Value).ToArray() : [];
            var (columns, rows) = Run(body.GetProperty("sql").GetString(), args);
            return Answer(true, new { columns, rows });
        }
        catch (SqliteException ex)
        {
            return Answer(false, null, ex.Message);
        }
    }
});

app.MapPost("/order/addByPre", (JsonElement body) =>
{
    lock (db)
    {
        var number = Text(body, "waybillNum");
        var mwbNum = Text(body, "mwbNum");
        var mwb = One("select * from t_main_waybill where mwb_num = ?", mwbNum);
        if (mwb == null || (long)mwb["STATUS"] != 1)
        {
            return Answer(false, null, "Master waybill " + mwbNum + " does not exist or is not open.");
        }
        var pre = One("select * from t_order_pre where waybill_num = ? or transfer_num = ?", number, number);
        if (pre == null)
        {
            var missing = "No pre-entered order for " + number + ".";
            return Answer(false, new { code = "4", value = "", message = missing }, missing);
        }
        if (One("select id from t_order where waybill_num = ?", pre["WAYBILL_NUM"]) != null)
        {
            var exists = "The order " + pre["WAYBILL_NUM"] + " already exists.";
            return Answer(false, new { code = "5", value = "", message = exists }, exists);
        }
        if (!Equals(mwb["SERVICE_TYPE_ID"], pre["SERVICE_TYPE_ID"]))
        {
            return Answer(false, null, "The order does not match the service provider.");
        }
        var model = One("select * from t_express_model where code = ?", pre["EXPRESS_MODEL_CODE"] ?? Text(body, "expressModelCode"));
        if (model == null || !Equals(model["STATUS"], 1L))
        {
            return Answer(true, new { code = "2", value = "", message = "A pass is required." });
        }
        var maxWeight = One("select value from t_config where key = 'order.max.weight'")?["VALUE"];
        if (maxWeight != null && Convert.ToDouble(pre["WEIGHT"] ?? 0.0) > double.Parse(maxWeight.ToString(), CultureInfo.InvariantCulture))
        {
            return Answer(true, new { code = "3", value = "", message = "The parcel is oversized." });
        }
        var id = Insert(@"insert into t_order (client_id, express_model_code, cargo_type, service_type_id, weight, des, pieces, waybill_num,
            transfer_num, refer_num, customs_num, source, memo, create_date)
            select client_id, express_model_code, cargo_type, service_type_id, weight, nvl(?, des), pieces, waybill_num,
            transfer_num, refer_num, customs_num, source, memo, ? from t_order_pre where id = ?", Text(body, "des"), Now(), pre["ID"]);
        Execute("insert into t_main_waybill_item (mwb_id, package_num, waybill_num, transfer_num) values (?, ?, ?, ?)",
            mwb["ID"], mwbNum, pre["WAYBILL_NUM"], pre["TRANSFER_NUM"]);
        var code = !string.IsNullOrEmpty(pre["TRANSFER_NUM"] as string) ? "110" : Equals(model["PRINT_PICK"], 1L) ? "11" : "1";
        return Answer(true, new { code, value = id.ToString(), message = "" });
    }
});

app.MapPost("/orderActivity/add", (JsonElement body) =>
{
    lock (db)
    {
        return Answer(true, Insert("insert into t_order_activity (status, waybill_num, remark, warehouse, create_date) values (?, ?, ?, ?, ?)",
            Text(body, "status"), Text(body, "waybillNum"), Text(body, "remark"), Text(body, "warehouse"), Now()));
    }
});

app.MapPost("/mainwaybill/deleteItem", (JsonElement body) =>
{
    lock (db)
    {
        var count = 0;
        foreach (var item in body.EnumerateArray())
        {
            var number = Text(item, "id");
            var items = Run("select i.id from t_main_waybill_item i join t_main_waybill m on m.id = i.mwb_id where m.status = 1 and i.waybill_num = ?", number).Rows;
            foreach (var row in items)
            {
                Execute("delete from t_main_waybill_item where id = ?", row[0]);
                Execute("delete from t_order where waybill_num = ?", number);
                count++;
            }
        }
        return Answer(true, count);
    }
});

app.MapPost("/mainwaybill/finish", (JsonElement body) =>
{
    lock (db)
    {
        var id = Text(body, "id");
        var mwb = One("select * from t_main_waybill where id = ?", id);
        if (mwb == null)
        {
            return Answer(false, null, "Master waybill " + id + " does not exist.");
        }
        if (Equals(mwb["STATUS"], 2L))
        {
            return Answer(true, 3);
        }
        if (One("select id from t_main_waybill_item where mwb_id = ?", mwb["ID"]) == null)
        {
            return Answer(true, 2);
        }
        Execute("update t_main_waybill set status = 2, out_date = ? where id = ?", Now(), mwb["ID"]);
        return Answer(true, 1);
    }
});

app.MapPost("/label", (JsonElement body) =>
{
    lock (db)
    {
        var number = Text(body, "waybillNum");
        var source = Text(body, "source");
        var tables = source switch
        {
            "ORDER" => new[] { "t_order" },
            "ORDER_PER_FIRST" => new[] { "t_order_pre", "t_order" },
            "ORDER_FIRST" => new[] { "t_order", "t_order_pre" },
            _ => new[] { "t_order_pre" }
        };
        var order = tables.Select(t => One("select waybill_num, transfer_num from " + t + " where waybill_num = ?", number)).FirstOrDefault(o => o != null);
        return LabelAnswer(order, number, Text(body, "size"), Text(body, "labelName"));
    }
});

app.MapPost("/label/order", (JsonElement body) =>
{
    lock (db)
    {
        var number = Text(body, "waybillNum");
        return LabelAnswer(One("select waybill_num, transfer_num from t_order where waybill_num = ?", number), number, null, null);
    }
});

app.MapPost("/label/transferNum", (JsonElement body) =>
{
    lock (db)
    {
        var number = Text(body, "transferNum");
        return LabelAnswer(One("select waybill_num, transfer_num from t_order where transfer_num = ? or waybill_num = ?", number, number), number, null, null);
    }
});

app.Run();
