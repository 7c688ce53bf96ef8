// Stand-in for the game server (not the server): the scenario file that says what the stand-in
// answers. It is JSON:
//
//   {
//     "uid": 10001,                               the uid written in the frames it sends
//     "http": { "/info.php": { "text": "..." },    web answers by path: a text (placeholders
//               "/a.bin": { "file": "a.bin" } },   below are filled in) or a file next to the scenario
//     "decode": { "N_CS_LOGIN": "NCSLogin" },     the class a received type is read as (default:
//                                                 GameEvent)
//     "onConnect": [ reply, ... ],                sent when a client connects
//     "on": { "N_CS_LOGIN": [ reply, ... ] }      sent when that type is received
//   }
//
// A reply is { "type": "SC_USER", "class": "SCDataUser", "fields": { ... } }: the ProtocolType name
// (or number) it goes out as, the game's message class (sanguoprotocol, nested classes as
// "SCDataTroops.OneTroop") and its field values, lists and nested messages as JSON arrays and
// objects. Texts may hold ${host}, ${port} (the game port), ${webport}, ${web} (the web root
// address) and ${now} (the stand-in's clock, seconds since 1970, as the server time goes out); a
// field value that is only "${req.NAME}" takes the received message's field NAME, and one that is
// only "${req.NAME.N}" the element N (from 0) of its list field NAME. A reply with
// "when": { "NAME.N": value, ... } goes out only for a request whose fields so named have those values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

public class ScenarioReply
{
    public int m_nType;
    public string m_strType;
    public Type m_kClass;
    public JsonNode m_kFields;
    public JsonObject m_kWhen;
}

public class ScenarioWebAnswer
{
    public string m_strText;
    public string m_strFile;
    public string m_strContentType;
}

public class Scenario
{
    public static readonly JsonSerializerOptions ms_kJson = new JsonSerializerOptions
    {
        IncludeFields = true,
        // messages are their fields; a read-only property (Vector3.normalized in a WarriorDesc)
        // would recurse without end
        IgnoreReadOnlyProperties = true,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
    };

    public string m_strPath;
    public int m_nUid;
    public Dictionary<string, ScenarioWebAnswer> m_kHttp = new Dictionary<string, ScenarioWebAnswer>();
    public Dictionary<int, Type> m_kDecode = new Dictionary<int, Type>();
    public List<ScenarioReply> m_kOnConnect = new List<ScenarioReply>();
    public Dictionary<int, List<ScenarioReply>> m_kOn = new Dictionary<int, List<ScenarioReply>>();

    Dictionary<string, string> m_kValues;

    public Scenario(string strPath, Dictionary<string, string> kValues)
    {
        m_strPath = Path.GetFullPath(strPath);
        m_kValues = kValues;
        Add(m_strPath);
    }

    /// <summary>
    /// Takes in one more scenario file: its web answers and decodings are added, and its replies
    /// follow those already there for the same type.
    /// </summary>
    public void Add(string strPath)
    {
        JsonNode kRoot = JsonNode.Parse(File.ReadAllText(strPath), null,
            new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });

        if (kRoot["uid"] != null)
        {
            m_nUid = kRoot["uid"].GetValue<int>();
        }
        JsonObject kHttp = kRoot["http"] as JsonObject;
        if (kHttp != null)
        {
            foreach (KeyValuePair<string, JsonNode> kPair in kHttp)
            {
                ScenarioWebAnswer kAnswer = new ScenarioWebAnswer();
                kAnswer.m_strText = kPair.Value["text"] != null ? kPair.Value["text"].GetValue<string>() : null;
                kAnswer.m_strFile = kPair.Value["file"] != null ? Path.Combine(Path.GetDirectoryName(Path.GetFullPath(strPath)), kPair.Value["file"].GetValue<string>()) : null;
                kAnswer.m_strContentType = kPair.Value["contentType"] != null ? kPair.Value["contentType"].GetValue<string>() : null;
                m_kHttp[kPair.Key] = kAnswer;
            }
        }
        JsonObject kDecode = kRoot["decode"] as JsonObject;
        if (kDecode != null)
        {
            foreach (KeyValuePair<string, JsonNode> kPair in kDecode)
            {
                m_kDecode[ProtocolNumber(kPair.Key)] = MessageClass(kPair.Value.GetValue<string>());
            }
        }
        m_kOnConnect.AddRange(ReadReplies(kRoot["onConnect"] as JsonArray));
        JsonObject kOn = kRoot["on"] as JsonObject;
        if (kOn != null)
        {
            foreach (KeyValuePair<string, JsonNode> kPair in kOn)
            {
                int nType = ProtocolNumber(kPair.Key);
                if (!m_kOn.ContainsKey(nType))
                {
                    m_kOn[nType] = new List<ScenarioReply>();
                }
                m_kOn[nType].AddRange(ReadReplies(kPair.Value as JsonArray));
            }
        }
    }

    List<ScenarioReply> ReadReplies(JsonArray kArray)
    {
        List<ScenarioReply> kList = new List<ScenarioReply>();
        if (kArray == null)
        {
            return kList;
        }
        foreach (JsonNode kNode in kArray)
        {
            ScenarioReply kReply = new ScenarioReply();
            kReply.m_nType = ProtocolNumber(kNode["type"].ToString());
            kReply.m_strType = ProtocolName(kReply.m_nType);
            kReply.m_kClass = MessageClass(kNode["class"].GetValue<string>());
            kReply.m_kFields = kNode["fields"] != null ? kNode["fields"].DeepClone() : new JsonObject();
            kReply.m_kWhen = kNode["when"] != null ? (JsonObject)kNode["when"].DeepClone() : null;
            kList.Add(kReply);
        }
        return kList;
    }

    /// <summary>
    /// A ProtocolType name, or a number as it stands.
    /// </summary>
    public static int ProtocolNumber(string strType)
    {
        int nType;
        if (int.TryParse(strType, out nType))
        {
            return nType;
        }
        return (int)(ProtocolType)Enum.Parse(typeof(ProtocolType), strType);
    }

    public static string ProtocolName(int nType)
    {
        string strName = Enum.GetName(typeof(ProtocolType), nType);
        return strName != null ? strName : nType.ToString();
    }

    /// <summary>
    /// A message class of the game's assembly: "SCDataUser", "SCDataTroops.OneTroop", or a class
    /// outside the protocol namespace by its own name.
    /// </summary>
    public static Type MessageClass(string strName)
    {
        Assembly kGame = typeof(sanguoSerializer).Assembly;
        string strClr = strName.Replace('.', '+');
        Type kType = kGame.GetType("sanguoprotocol." + strClr);
        if (kType == null)
        {
            kType = kGame.GetType(strClr);
        }
        if (kType == null)
        {
            throw new ArgumentException("no message class " + strName + " in the game's assembly");
        }
        return kType;
    }

    public string Fill(string strText)
    {
        foreach (KeyValuePair<string, string> kPair in m_kValues)
        {
            strText = strText.Replace("${" + kPair.Key + "}", kPair.Value);
        }
        return strText.Replace("${now}", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
    }

    /// <summary>
    /// The reply's message, its placeholders filled from the settings and the received message.
    /// </summary>
    public object Build(ScenarioReply kReply, object kRequest)
    {
        JsonNode kRequestNode = kRequest != null ? JsonSerializer.SerializeToNode(kRequest, kRequest.GetType(), ms_kJson) : null;
        JsonNode kFields = Substitute(kReply.m_kFields.DeepClone(), kRequestNode);
        return kFields.Deserialize(kReply.m_kClass, ms_kJson);
    }

    /// <summary>
    /// Whether the reply answers this request: each field its "when" names has the value given.
    /// </summary>
    public bool Matches(ScenarioReply kReply, object kRequest)
    {
        if (kReply.m_kWhen == null)
        {
            return true;
        }
        JsonNode kRequestNode = kRequest != null ? JsonSerializer.SerializeToNode(kRequest, kRequest.GetType(), ms_kJson) : null;
        foreach (KeyValuePair<string, JsonNode> kPair in kReply.m_kWhen)
        {
            JsonNode kField = RequestField(kRequestNode, kPair.Key);
            if (kField == null || kField.ToJsonString() != kPair.Value.ToJsonString())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The received message's field NAME, or the element N of its list field with "NAME.N".
    /// </summary>
    static JsonNode RequestField(JsonNode kRequest, string strName)
    {
        string[] arrField = strName.Split('.');
        JsonNode kField = kRequest != null ? kRequest[arrField[0]] : null;
        if (kField != null && arrField.Length > 1)
        {
            kField = kField[int.Parse(arrField[1])];
        }
        return kField;
    }

    JsonNode Substitute(JsonNode kNode, JsonNode kRequest)
    {
        JsonObject kObject = kNode as JsonObject;
        if (kObject != null)
        {
            List<string> kKeys = new List<string>();
            foreach (KeyValuePair<string, JsonNode> kPair in kObject)
            {
                kKeys.Add(kPair.Key);
            }
            foreach (string strKey in kKeys)
            {
                JsonNode kOld = kObject[strKey];
                JsonNode kNew = kOld != null ? Substitute(kOld, kRequest) : null;
                if (kNew != kOld)
                {
                    kObject[strKey] = kNew;
                }
            }
            return kObject;
        }
        JsonArray kArray = kNode as JsonArray;
        if (kArray != null)
        {
            for (int i = 0; i < kArray.Count; i++)
            {
                JsonNode kOld = kArray[i];
                JsonNode kNew = kOld != null ? Substitute(kOld, kRequest) : null;
                if (kNew != kOld)
                {
                    kArray[i] = kNew;
                }
            }
            return kArray;
        }
        JsonValue kValue = kNode as JsonValue;
        string strText;
        if (kValue == null || !kValue.TryGetValue<string>(out strText))
        {
            return kNode;
        }
        if (strText.StartsWith("${req.") && strText.EndsWith("}"))
        {
            JsonNode kField = RequestField(kRequest, strText.Substring(6, strText.Length - 7));
            return kField != null ? kField.DeepClone() : null;
        }
        return JsonValue.Create(Fill(strText));
    }

    public string Describe(object kMessage)
    {
        if (kMessage == null)
        {
            return "null";
        }
        return kMessage.GetType().Name + " " + JsonSerializer.Serialize(kMessage, kMessage.GetType(), ms_kJson);
    }
}
