/*
 * Writes Unity log messages to a text file while the user has it switched on with F7. JsonNode
 * wraps the object tree that MiniJSON returns and gives it index, count and enumeration access.
 * DebugLogExporter uses it in Awake to read package.json into SRDJFormat. F7 then toggles a
 * subscription to Application.logMessageReceived together with the FPS text's renderer. Each log
 * received while subscribed is appended to persistentDataPath/DebugLog/SRDPlayerLog.txt, and a
 * device header is written first whenever the file does not exist.
 */
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

// turn on > key F7

public class JsonNode : IEnumerable<JsonNode>, IDisposable
{
    private object obj;

    public JsonNode(object obj)
    {
        this.obj = obj;
    }

    public void Dispose()
    {
        obj = null;
    }

    /// <summary>
    /// The indexers below expect JSON objects to come back as IDictionary and arrays as IList.
    /// </summary>
    public static JsonNode Parse(string json)
    {
        return new JsonNode(MiniJSON.Json.Deserialize(json));
    }

    /// <summary>
    /// A node that is not a list throws. When the wrapped value is null, obj.GetType() throws
    /// NullReferenceException instead of the message.
    /// </summary>
    public JsonNode this[int i]
    {
        get
        {
            if (obj is IList)
            {
                return new JsonNode((obj as IList)[i]);
            }
            else
            {
                throw new System.Exception("Object is not IList : " + obj.GetType().ToString());
            }
        }
    }

    public JsonNode this[string key]
    {
        get
        {
            if (obj is IDictionary)
            {
                return new JsonNode((obj as IDictionary)[key]);
            }
            else
            {
                throw new System.Exception("Object is not IDictionary : " + obj.GetType().ToString());
            }
        }
    }

    /// <summary>
    /// Scalars and null report 0.
    /// </summary>
    public int Count
    {
        get
        {
            if (obj is IList)
            {
                return (obj as IList).Count;
            }
            else if (obj is IDictionary)
            {
                return (obj as IDictionary).Count;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// This is a direct cast, so unboxing needs the exact stored type: a number stored as long
    /// cannot be read with Get&lt;int&gt;().
    /// </summary>
    public T Get<T>()
    {
        return (T)obj;
    }



    /// <summary>
    /// Enumerating a dictionary yields nodes that wrap DictionaryEntry key/value pairs, not bare
    /// values.
    /// </summary>
    public IEnumerator<JsonNode> GetEnumerator()
    {
        if (obj is IList)
        {
            foreach (var v in obj as IList)
            {
                yield return new JsonNode(v);
            }
        }
        else if (obj is IDictionary)
        {
            foreach (var kv in obj as IDictionary)
            {
                yield return new JsonNode(kv);
            }
        }
        else
        {
            // A scalar enumerates once and yields null, so a foreach body runs with a null node.
            yield return null;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}

public class DebugLogExporter : MonoBehaviour
{
    [SerializeField]
    private TextAsset textAsset;
    [SerializeField]
    private GameObject fpsObject;

    private const string FileName = "SRDPlayerLog.txt";
    private const string DirectoryName = "DebugLog";

    private string jsonText;
    JsonNode json;

    /// <summary>
    /// _srcDirectory holds the full log file path, not a directory.
    /// </summary>
    private string _dstDirectory;
    private string _srcDirectory;

    private bool outLog = false;
    /// <summary>
    /// Makes the old log get deleted only on the first F7 enable for this component, so later
    /// toggles append to the same file.
    /// </summary>
    private bool onetime = false;
    
    // Json comes from package.json
    SRDJFormat settingjson;
    private TextMesh fpsText;
    public void Awake()
    {
        if (textAsset == null) Debug.LogError("SRD package.json is not attached!");
        // Log directory in the persistent data path
        _dstDirectory = Path.Combine(Application.persistentDataPath, DirectoryName);
        //  Log file path
        _srcDirectory = Path.Combine(_dstDirectory, FileName);

        //  Get Unity version info from package.
        jsonText = textAsset.ToString();
        json = JsonNode.Parse(jsonText);
        // Each of the five keys is read with Get<string>, so package.json must hold each one as a
        // string value.
        settingjson = new SRDJFormat()
        {
            name = json["name"].Get<string>(),
            displayName = json["displayName"].Get<string>(),
            version = json["version"].Get<string>(),
            unity = json["unity"].Get<string>(),
            description = json["description"].Get<string>(),
        };

        fpsText = fpsObject.GetComponent<TextMesh>();
    }

    public void Update()
    {
        // key F7
        if (Input.GetKeyDown(KeyCode.F7))
        {
            // The unsubscribe and subscribe steps are paired with the outLog flag, so at most one
            // OnReceived handler stays attached.
            if (outLog)
            {
                outLog = false;
                Application.logMessageReceived -= OnReceived;
                fpsObject.GetComponent<MeshRenderer>().enabled = false;
            }
            else
            {
                if(onetime == false)
                {
                    onetime = true;
                    if (File.Exists(_srcDirectory))
                    {
                        File.Delete(_srcDirectory);
                    }
                }
                outLog = true;
                Application.logMessageReceived += OnReceived;
                fpsObject.GetComponent<MeshRenderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// The header branch runs when the file is missing: after the first-enable delete, or if the
    /// file was removed while logging. In both branches the same entry is appended, and in the
    /// first branch it follows the header.
    /// </summary>
    private void OnReceived(string logText, string stackTrace, LogType logType)
    {
        DateTime now = DateTime.Now;
        string dateString = now.ToString("yyyy/MM/dd HH:mm:ss");

        string platform = "Unity";
        // Create directory if dst directory not exist
        if (!Directory.Exists(_dstDirectory))
        {
            Directory.CreateDirectory(_dstDirectory);
        }

        // Create File with device info if file not exist
        if (!File.Exists(_srcDirectory))
        {
            String renderpass = "builtin";
            // Logs the default pipeline asset's name, or "builtin" when no pipeline asset is set.
            if (GraphicsSettings.defaultRenderPipeline != null)
            {
                renderpass = GraphicsSettings.defaultRenderPipeline.name;
            }
            File.WriteAllText(_srcDirectory, "\n================\n" +
                                             "SDK Version" + "\n" +
                                              settingjson.version + "\n\n" +
                                             "Platform" + "\n" +
                                              platform + "\n\n" +
                                             "Unity Version" + "\n" +
                                              Application.unityVersion + "\n\n" +
                                             "RenderPipeline" + "\n" +
                                             renderpass + "\n\n" +
                                             "Date" + "\n" +
                                             dateString + "\n\n");
            // Entry fields in order: FPS text, active menu category, message, log type, stack
            // trace.
            File.AppendAllText(_srcDirectory, string.Format("\n================\n{0}\n\nPlayer Active Category\n{1}\n\nlogText\n{2}\n\nLogType\n{3}\n\nstackTrace\n{4}",
                                                             fpsText.text,
                                                            Singleton<MenuController>.Instance.ActiveMenuCategory.ToString(),
                                                            logText,
                                                            logType,
                                                            stackTrace
                                                            ));
        }
        else
        {
            File.AppendAllText(_srcDirectory, string.Format("\n================\n{0}\n\nPlayer Active Category\n{1}\n\nlogText\n{2}\n\nLogType\n{3}\n\nstackTrace\n{4}",
                                                             fpsText.text,
                                                             Singleton<MenuController>.Instance.ActiveMenuCategory.ToString(),
                                                             logText,
                                                             logType, 
                                                             stackTrace
                                                            ));
        }
    }
}
