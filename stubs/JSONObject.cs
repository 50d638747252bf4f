// Stand-in for the JSONObject plug-in: parses a JSON text (System.Text.Json); ToString() gives the
// value's JSON text, so a string keeps its quotes. Text that is not JSON gives a null value.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement el;

    JSONObject(JsonElement el) { this.el = el; }

    public JSONObject(string text)
    {
        try { el = JsonDocument.Parse(text).RootElement; } catch (JsonException) { }
    }

    public JSONObject GetField(string name) =>
        el.ValueKind == JsonValueKind.Object && el.TryGetProperty(name, out JsonElement v) ? new JSONObject(v) : null;

    public List<JSONObject> list =>
        el.ValueKind == JsonValueKind.Array ? el.EnumerateArray().Select(e => new JSONObject(e)).ToList()
        : el.ValueKind == JsonValueKind.Object ? el.EnumerateObject().Select(p => new JSONObject(p.Value)).ToList()
        : new List<JSONObject>();

    public override string ToString() => el.ValueKind == JsonValueKind.Undefined ? "null" : el.GetRawText();
}
