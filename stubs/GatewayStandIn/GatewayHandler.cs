// Stand-in for the payment gateway (REST API v3) for local runs and tests; it is not the real gateway.

using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GatewayStandIn;

/// <summary>
/// Answers every call under /api/v3 from records held in memory, kept apart per account.
/// </summary>
internal sealed class GatewayHandler
{
    private static readonly HashSet<string> _singlePaths = new() { "customerFiscalInfo", "webhook", "webhook/invoice", "webhook/transfer", "myAccount/paymentCheckoutConfig" };
    private static readonly HashSet<string> _partNames = new() { "invoiceSettings" };
    private static readonly HashSet<string> _receivedStatuses = new() { "RECEIVED", "CONFIRMED", "RECEIVED_IN_CASH" };
    private static readonly HashSet<string> _dunningBillingTypes = new() { "BOLETO", "CREDIT_CARD" };
    private static readonly HashSet<string> _dunningStatuses = new() { "PENDING", "OVERDUE" };
    private static readonly Dictionary<string, string[]> _requiredFields = new()
    {
        ["customers"] = new[] { "name", "cpfCnpj" },
        ["payments"] = new[] { "customer", "billingType", "value", "dueDate" },
    };
    private static readonly Dictionary<string, string> _actionStatuses = new()
    {
        ["cancel"] = "CANCELLED",
        ["refund"] = "REFUNDED",
        ["receiveInCash"] = "RECEIVED_IN_CASH",
        ["undoReceivedInCash"] = "PENDING",
        ["authorize"] = "AUTHORIZED",
    };
    private static readonly JsonSerializerOptions _jsonOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    private readonly object _lock = new();
    private readonly List<Entry> _entries = new();
    private readonly Dictionary<string, JsonObject> _singles = new();
    private int _counter;

    /// <summary>
    /// One stored record: its collection, the owner that created it, its fields and its parts.
    /// </summary>
    private sealed class Entry
    {
        public string Collection;
        public string Owner;
        public JsonObject Data;
        public Dictionary<string, JsonObject> Parts = new();

        public string Id => Data["id"]?.ToString();
    }

    /// <summary>
    /// Answers one call and writes the answer to the response.
    /// </summary>
    public async Task HandleAsync(HttpContext context)
    {
        var result = await AnswerAsync(context);
        await result.ExecuteAsync(context);
    }

    private async Task<IResult> AnswerAsync(HttpContext context)
    {
        // Any non-empty access_token is accepted here, and the key only decides which records the
        // call sees. The real gateway answers 401 to a key it does not know.
        var key = context.Request.Headers["access_token"].ToString();
        if (string.IsNullOrEmpty(key))
        {
            return Error(401, "invalid_access_token", "The access_token header is missing.");
        }
        JsonObject body;
        try
        {
            var text = await new StreamReader(context.Request.Body).ReadToEndAsync();
            body = string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text) as JsonObject ?? new JsonObject();
            KeepWholeNumbers(body);
        }
        catch (JsonException)
        {
            return Error(400, "invalid_body", "The body is not valid JSON.");
        }
        var path = context.Request.Path.Value.Substring("/api/v3".Length).TrimStart('/');
        lock (_lock)
        {
            return Dispatch(context.Request.Method, path, key, body, context.Request.Query);
        }
    }

    private IResult Dispatch(string method, string path, string key, JsonObject body, IQueryCollection query)
    {
        var owner = OwnerOf(key);
        var trimmed = path.TrimEnd('/');
        if (_singlePaths.Contains(trimmed))
        {
            return Single(method, owner + "|" + trimmed, body);
        }
        switch (method + " " + trimmed)
        {
            case "GET myAccount":
                var account = AccountByKey(key);
                return account == null ? NotFound() : Json(account.Data);
            case "GET wallets":
                var walletId = AccountByKey(key)?.Data["walletId"]?.ToString() ?? WalletIdOf(key);
                return Json(Page(new[] { new JsonObject { ["object"] = "wallet", ["id"] = walletId } }, query, false));
            case "GET finance/getCurrentBalance":
                return Json(new JsonObject { ["totalBalance"] = Balance(owner) });
            case "POST accounts/redefineApiKey":
                return RedefineApiKey(owner, body["id"]?.ToString());
            case "GET customerFiscalInfo/municipalOptions":
                return Json(Page(Owned("municipalOptions", owner).Select(e => e.Data), query, false));
            case "POST bill/simulate":
                return SimulateBill(body);
            case "POST paymentDunnings/simulate":
            case "POST anticipations/simulate":
                return SimulateOnRecord(owner, body);
            case "GET invoices/municipalServices":
                var description = query["description"].ToString();
                var services = Owned("municipalServices", owner).Select(e => e.Data)
                    .Where(r => (r["description"]?.ToString() ?? "").Contains(description, StringComparison.OrdinalIgnoreCase));
                return Json(Page(services, query, false));
            case "GET paymentDunnings/paymentsAvailableForDunning":
                var available = Owned("payments", owner).Select(e => e.Data)
                    .Where(r => !IsDeleted(r) && _dunningBillingTypes.Contains(Text(r["billingType"]) ?? "") && _dunningStatuses.Contains(Text(r["status"]) ?? ""));
                return Json(Page(available, query, true));
        }

        var segments = path.Split('/');
        var collection = segments[0];
        if (segments.Length == 1)
        {
            return method switch
            {
                "GET" => Json(Page(Owned(collection, owner).Select(e => e.Data), query, true)),
                "POST" => Create(collection, owner, body),
                _ => NotFound(),
            };
        }
        var id = segments[1];
        var entry = Owned(collection, owner).FirstOrDefault(e => id != "" && e.Id == id);
        if (entry == null || segments.Length > 3)
        {
            return NotFound();
        }
        if (segments.Length == 2)
        {
            switch (method)
            {
                case "GET":
                    return Json(entry.Data);
                case "POST":
                case "PUT":
                    Merge(entry.Data, body);
                    return Json(entry.Data);
                case "DELETE":
                    entry.Data["deleted"] = true;
                    return Json(new JsonObject { ["deleted"] = true, ["id"] = id });
                default:
                    return NotFound();
            }
        }
        return SubResource(method, entry, segments[2], owner, body, query);
    }

    /// <summary>
    /// Calls on /{c}/{id}/{sub}: the payment codes, a part of a record, a list under it, or an action.
    /// </summary>
    private IResult SubResource(string method, Entry entry, string sub, string owner, JsonObject body, IQueryCollection query)
    {
        var id = entry.Id;
        var valueText = Text(entry.Data["value"]) ?? "0";
        if (method == "GET" && sub == "pixQrCode")
        {
            // The payload is a plain PIX-id-value text, and encodedImage is that text in Base64
            // rather than a picture. The real gateway answers a Pix copy-and-paste code and a
            // Base64 PNG of its QR code.
            var payload = "PIX-" + id + "-" + valueText;
            return Json(new JsonObject { ["payload"] = payload, ["encodedImage"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(payload)) });
        }
        if (method == "GET" && sub == "identificationField")
        {
            // These fields only join the id and the value. They are not the 47-digit line and
            // 44-digit bar code that the real gateway gives for a bank slip.
            return Json(new JsonObject { ["identificationField"] = id + " " + valueText, ["nossoNumero"] = id, ["barCode"] = id + valueText });
        }
        if (_partNames.Contains(sub))
        {
            switch (method)
            {
                case "POST":
                case "PUT":
                    entry.Parts[sub] = (JsonObject)body.DeepClone();
                    return Json(entry.Parts[sub]);
                case "GET":
                    return entry.Parts.TryGetValue(sub, out var part) ? Json(part) : NotFound();
                case "DELETE":
                    return entry.Parts.Remove(sub) ? Json(new JsonObject { ["deleted"] = true, ["id"] = id }) : NotFound();
                default:
                    return NotFound();
            }
        }
        if (method == "GET")
        {
            var parentField = Singular(entry.Collection);
            var children = Owned(sub, owner).Select(e => e.Data).Where(r => Text(r[parentField]) == id);
            return Json(Page(children, query, true));
        }
        if (method != "POST")
        {
            return NotFound();
        }
        if (sub == "restore")
        {
            entry.Data["deleted"] = false;
        }
        if (sub == "receiveInCash")
        {
            Merge(entry.Data, body);
        }
        if (_actionStatuses.TryGetValue(sub, out var status))
        {
            entry.Data["status"] = status;
        }
        return Json(entry.Data);
    }

    /// <summary>
    /// Answers the amount that a bill's identification line carries: a 47-digit bank slip line
    /// ends in it, a 48-digit collection line holds it in digits 5 to 15 of its bar code.
    /// </summary>
    private static IResult SimulateBill(JsonObject body)
    {
        var line = new string((Text(body["identificationField"]) ?? "").Where(char.IsDigit).ToArray());
        string cents;
        if (line.Length == 47)
        {
            cents = line[^10..];
        }
        else if (line.Length == 48 && line[0] == '8')
        {
            var barCode = string.Concat(Enumerable.Range(0, 4).Select(i => line.Substring(i * 12, 11)));
            cents = barCode.Substring(4, 11);
        }
        else
        {
            return Error(400, "invalid_identificationField", "The identification line is not valid.");
        }
        var answer = (JsonObject)body.DeepClone();
        answer["value"] = decimal.Parse(cents, CultureInfo.InvariantCulture) / 100;
        return Json(answer);
    }

    /// <summary>
    /// Answers the value of the stored charge named by payment or, lacking one, of the installment
    /// named by installment.
    /// </summary>
    private IResult SimulateOnRecord(string owner, JsonObject body)
    {
        var payment = Text(body["payment"]);
        var (collection, id) = string.IsNullOrEmpty(payment) ? ("installments", Text(body["installment"])) : ("payments", payment);
        var record = Owned(collection, owner).FirstOrDefault(e => e.Id == id);
        if (record == null)
        {
            return NotFound();
        }
        var answer = (JsonObject)body.DeepClone();
        answer["value"] = Number(record.Data["value"]);
        return Json(answer);
    }

    /// <summary>
    /// Stores a new record from the body's fields; subaccounts also get a key and a wallet. A
    /// charge with installmentCount stands for an installment and its charges.
    /// </summary>
    private IResult Create(string collection, string owner, JsonObject body)
    {
        var count = collection == "payments" ? (int)Number(body["installmentCount"]) : 0;
        // Only customers and payments have required fields here; any other collection stores
        // whatever body it is sent. The real gateway also rejects incomplete bodies on its other
        // resources.
        if (_requiredFields.TryGetValue(collection, out var required))
        {
            var missing = required.Where(f => string.IsNullOrEmpty(Text(f == "value" && count > 0 ? body["installmentValue"] ?? body["totalValue"] ?? body["value"] : body[f]))).ToList();
            if (missing.Count > 0)
            {
                var errors = new JsonArray(missing.Select(f => (JsonNode)ErrorItem("invalid_" + f, "The field " + f + " is required.")).ToArray());
                return Json(new JsonObject { ["errors"] = errors }, 400);
            }
        }
        return Json(count > 0 ? StoreInstallment(owner, body, count) : Store(collection, owner, body));
    }

    private JsonObject Store(string collection, string owner, JsonObject body)
    {
        var data = (JsonObject)body.DeepClone();
        var prefix = collection == "paymentDunnings" ? "dun" : collection[..Math.Min(3, collection.Length)].ToLowerInvariant();
        data["id"] = prefix + "_" + (++_counter).ToString("D6");
        data["object"] ??= Singular(collection);
        data["dateCreated"] ??= DateTime.Today.ToString("yyyy-MM-dd");
        data["deleted"] = false;
        data["status"] ??= "PENDING";
        if (collection == "accounts")
        {
            data["apiKey"] = NewApiKey();
            data["walletId"] = Guid.NewGuid().ToString();
        }
        _entries.Add(new Entry { Collection = collection, Owner = owner, Data = data });
        return data;
    }

    /// <summary>
    /// Stores the installment and one charge for each part, due a month apart from dueDate, and
    /// answers the first charge.
    /// </summary>
    private JsonObject StoreInstallment(string owner, JsonObject body, int count)
    {
        var total = body["installmentValue"] != null ? Number(body["installmentValue"]) * count : Number(body["totalValue"] ?? body["value"]);
        var part = Math.Round(total / count, 2);
        var installment = Store("installments", owner, new JsonObject
        {
            ["installmentCount"] = count,
            ["paymentValue"] = part,
            ["value"] = total,
            ["customer"] = body["customer"]?.DeepClone(),
            ["billingType"] = body["billingType"]?.DeepClone(),
        });
        var dueDate = DateTime.Parse(Text(body["dueDate"]), CultureInfo.InvariantCulture);
        var charges = Enumerable.Range(0, count).Select(i =>
        {
            var charge = (JsonObject)body.DeepClone();
            charge.Remove("installmentCount");
            charge.Remove("installmentValue");
            charge.Remove("totalValue");
            charge["value"] = part;
            charge["dueDate"] = dueDate.AddMonths(i).ToString("yyyy-MM-dd");
            charge["installment"] = installment["id"].DeepClone();
            return Store("payments", owner, charge);
        }).ToList();
        return charges[0];
    }

    /// <summary>
    /// One record per key and path: POST stores or merges it, GET answers it.
    /// </summary>
    private IResult Single(string method, string slot, JsonObject body)
    {
        _singles.TryGetValue(slot, out var record);
        if (method == "POST" || method == "PUT")
        {
            record ??= _singles[slot] = new JsonObject();
            Merge(record, body);
            return Json(record);
        }
        return method == "GET" && record != null ? Json(record) : NotFound();
    }

    private IResult RedefineApiKey(string owner, string id)
    {
        var account = _entries.FirstOrDefault(e => e.Collection == "accounts" && e.Id == id && (e.Owner == owner || e.Id == owner));
        if (account == null)
        {
            return NotFound();
        }
        account.Data["apiKey"] = NewApiKey();
        return Json(account.Data);
    }

    /// <summary>
    /// A key of a created account stands for that account; any other key stands for itself.
    /// </summary>
    private string OwnerOf(string key)
    {
        return AccountByKey(key)?.Id ?? key;
    }

    private Entry AccountByKey(string key)
    {
        return _entries.FirstOrDefault(e => e.Collection == "accounts" && Text(e.Data["apiKey"]) == key);
    }

    private IEnumerable<Entry> Owned(string collection, string owner)
    {
        return _entries.Where(e => e.Collection == collection && e.Owner == owner);
    }

    private decimal Balance(string owner)
    {
        var received = Owned("payments", owner).Select(e => e.Data)
            .Where(r => !IsDeleted(r) && _receivedStatuses.Contains(r["status"]?.ToString() ?? ""))
            .Sum(r => Number(r["value"]));
        return received - Owned("transfers", owner).Sum(e => Number(e.Data["value"]));
    }

    /// <summary>
    /// Filters (when asked) and pages records into the gateway's list shape.
    /// </summary>
    private static JsonObject Page(IEnumerable<JsonObject> records, IQueryCollection query, bool filter)
    {
        if (filter)
        {
            if (query["includeDeleted"] != "true")
            {
                records = records.Where(r => !IsDeleted(r)).ToList();
            }
            foreach (var (name, values) in query)
            {
                var value = values.ToString();
                if (name == "offset" || name == "limit" || name == "includeDeleted" || value == "")
                {
                    continue;
                }
                if (name == "startDate" || name == "endDate" || name == "finishDate")
                {
                    records = records.Where(r => Keeps(DayOf(r["date"] ?? r["dateCreated"]), value, name == "startDate" ? 1 : -1)).ToList();
                    continue;
                }
                var field = name.EndsWith("[ge]") || name.EndsWith("[le]") ? name[..^4] : name;
                var sign = name.EndsWith("[ge]") ? 1 : name.EndsWith("[le]") ? -1 : 0;
                records = records.Where(r => Keeps(Text(r[field]), value, sign)).ToList();
            }
        }
        var all = records.ToList();
        var offset = int.TryParse(query["offset"], out var o) && o > 0 ? o : 0;
        var limit = int.TryParse(query["limit"], out var l) && l > 0 ? l : 10;
        var page = all.Skip(offset).Take(limit).Select(r => r.DeepClone()).ToArray();
        return new JsonObject
        {
            ["object"] = "list",
            ["hasMore"] = offset + page.Length < all.Count,
            ["totalCount"] = all.Count,
            ["limit"] = limit,
            ["offset"] = offset,
            ["data"] = new JsonArray(page),
        };
    }

    /// <summary>
    /// A record without the field is kept; otherwise its text must equal the value, or compare at
    /// or after (sign 1) or at or before (sign -1) it.
    /// </summary>
    private static bool Keeps(string text, string value, int sign)
    {
        if (text == null)
        {
            return true;
        }
        return sign == 0
            ? string.Equals(text, value, StringComparison.OrdinalIgnoreCase)
            : string.Compare(text, value, StringComparison.Ordinal) * sign >= 0;
    }

    private static void Merge(JsonObject target, JsonObject body)
    {
        foreach (var (name, value) in body)
        {
            if (name != "id")
            {
                target[name] = value?.DeepClone();
            }
        }
    }

    /// <summary>
    /// Stores numbers as numbers, as a server does: a whole number sent as 10.0 is answered as 10.
    /// </summary>
    private static void KeepWholeNumbers(JsonNode node)
    {
        var children = node switch
        {
            JsonObject o => o.Select(p => p.Value),
            JsonArray a => a,
            _ => Enumerable.Empty<JsonNode>(),
        };
        foreach (var child in children.ToList())
        {
            if (Whole(child) is { } whole)
            {
                child.ReplaceWith(whole);
            }
            else
            {
                KeepWholeNumbers(child);
            }
        }
    }

    private static JsonNode Whole(JsonNode node)
    {
        return node is JsonValue v && v.GetValueKind() == JsonValueKind.Number && v.TryGetValue<decimal>(out var d) && d % 1 == 0 ? JsonValue.Create((long)d) : null;
    }

    /// <summary>
    /// The date part (yyyy-MM-dd) of a date or date-time text.
    /// </summary>
    private static string DayOf(JsonNode node)
    {
        var text = Text(node);
        return text?[..Math.Min(10, text.Length)];
    }

    private static string Text(JsonNode node)
    {
        if (node == null)
        {
            return null;
        }
        return node is JsonValue v && v.TryGetValue<string>(out var s) ? s : node.ToJsonString();
    }

    private static decimal Number(JsonNode node)
    {
        return decimal.TryParse(Text(node), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0m;
    }

    private static bool IsDeleted(JsonObject record)
    {
        return Text(record["deleted"]) == "true";
    }

    private static string Singular(string collection)
    {
        return collection.EndsWith('s') ? collection[..^1] : collection;
    }

    private static string NewApiKey()
    {
        return "$stand_in_" + Guid.NewGuid().ToString("N");
    }

    private static string WalletIdOf(string key)
    {
        return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(key))).ToString();
    }

    private static JsonObject ErrorItem(string code, string description)
    {
        return new JsonObject { ["code"] = code, ["description"] = description };
    }

    private static IResult NotFound()
    {
        return Error(404, "not_found", "The resource was not found.");
    }

    private static IResult Error(int status, string code, string description)
    {
        return Json(new JsonObject { ["errors"] = new JsonArray(ErrorItem(code, description)) }, status);
    }

    private static IResult Json(JsonNode node, int status = 200)
    {
        return Results.Content(node.ToJsonString(_jsonOptions), "application/json", Encoding.UTF8, status);
    }
}
