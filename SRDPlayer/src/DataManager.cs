/*
 * Keeps a scene's model and light settings in serializable classes, and writes them to or reads
 * them from one JSON file under Application.dataPath. SceneData holds a list of ModelData, and
 * each ModelData carries three ModelLightData slots for the sun, focus and candle lights.
 * DataManager loads the file in Start when loadFromJson is set. SetInitialData fills initModelData
 * from the live lights in lightManager, and SetDefaultData fills it from lightManager's default
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Object = UnityEngine.Object;

[System.Serializable]
public class SceneData
{
    public List<ModelData> modelData = new List<ModelData>();
}

[System.Serializable]
public class ModelData
{
    public string modelName;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
    public string activeLight;
    public ModelLightData sunLight = new ModelLightData();
    public ModelLightData focusLight = new ModelLightData();
    public ModelLightData candleLight = new ModelLightData();
}

[System.Serializable]
public class ModelLightData
{
    public string lightName;
    public float LightAngle;
    public float intensity;
    public float range;
    public Vector3 lightPos;
    public float radius;
    public Color color;
    public bool IsOn;
    public float boxSliderValue;
    public float boxSliderValueY;
    public float hueValue;
    public float intensitySliderValue;
    public float rotateSliderValue;
}

// To manage all types of data and generate JSON
public class DataManager : MonoBehaviour {

    [SerializeField]
    public bool saveJson = false;
	public bool loadFromJson = false;
    public SceneData sceneData;
    public LightManager lightManager;
    public bool dataExists;
    [SerializeField]
    public ModelData initModelData;
    public string fileName = "SceneData.json";

    private static DataManager _instance;
    /// <summary>
    /// Lazy lookup: the first access searches the scene, and later accesses reuse the cached
    /// component. If none is found, the result is null and the search repeats on the next access.
    /// </summary>
    public static DataManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DataManager>();
            }
            return (_instance);
        }
    }
   
    private void Start()
    {
		if (loadFromJson)
		{
			LoadDataFromJson ();
		}
    }

    private void SaveDataToJson()
    {
        // JsonUtility writes only public or [SerializeField] fields, so every field of the
        // SceneData tree is included.
        string jsonString = JsonUtility.ToJson(sceneData);
        WriteToFile(fileName, jsonString);
    }

	// Save Json data to file
	private void WriteToFile(string fileName, string json)
	{
		string path = GetFilePath(fileName);
		Debug.LogWarning(path);

		// FileMode.Create replaces any existing file, so each save overwrites the previous JSON.
		// Disposing the StreamWriter also closes this stream.
		FileStream fileStream = new FileStream(path, FileMode.Create);

		using (StreamWriter writer = new StreamWriter(fileStream))
		{
			writer.Write(json);
		}
	}

	// Load Json data from file
	private void LoadDataFromJson()
    {
        // Starting from a fresh SceneData means that fields missing from the JSON keep their
        // defaults. When the file is missing, ReadFromFile passes null here.
        sceneData = new SceneData();
        JsonUtility.FromJsonOverwrite(ReadFromFile(fileName), sceneData);
    }

	// Read the Json data from file
	private string ReadFromFile(string fileName)
	{
		string path = GetFilePath(fileName);
        Debug.LogWarning(path);
        if (File.Exists(path))
		{
			using (StreamReader reader = new StreamReader(path))
			{
                return reader.ReadToEnd();
			}

		}
		else
		{
			Debug.LogError("File Doesn't Exists.");
            return null;
        }
	}
   
	//Getting the file path
    private string GetFilePath(string fileName)
	{
		// In the editor, dataPath is the project's Assets folder.
		return Application.dataPath + "/" + fileName;
	}

	// Assigning the values to JSON
	internal void SetInitialData()
	{
		SaveInitLightData(initModelData.sunLight, lightManager.sunLight);
		SaveInitLightData(initModelData.focusLight, lightManager.focusLight);
		SaveInitLightData(initModelData.candleLight, lightManager.candleLight);

	}

    // Copy the current values of a scene light
    private void SaveInitLightData(ModelLightData lightData, SceneLight sceneLight)
    {
        lightData.lightName = sceneLight.go.name;
        lightData.LightAngle = sceneLight.LightAngle;
        // radius is taken from currentDist. intensity, range, lightPos and the intensity and
        // rotate sliders are not copied, so they keep whatever values they had before.
        lightData.radius = sceneLight.currentDist;
        lightData.color = sceneLight.light.color;
        lightData.IsOn = sceneLight.IsOn;
        lightData.boxSliderValue = sceneLight.boxSliderValue;
        lightData.boxSliderValueY = sceneLight.boxSliderValueY;
        lightData.hueValue = sceneLight.hueValue;
    }

    // Send all default light data
    private void SetDefaultData()
    {
        SaveDefaultLightData(initModelData.sunLight, lightManager.defaultSunLight, false);
        // Only the focus light is switched on by default, because IsOn comes from the defaultOn
        // argument rather than from the default light.
        SaveDefaultLightData(initModelData.focusLight, lightManager.defaultFocusLight, true);
        SaveDefaultLightData(initModelData.candleLight, lightManager.defaultCandleLight, false);
    }

    // Save default light data for specific light
    private void SaveDefaultLightData(ModelLightData lightData, DefaultLightValue defaultLight, bool defaultOn)
    {
        lightData.lightName = defaultLight.name;
        lightData.LightAngle = defaultLight.LightAngle;
        lightData.radius = defaultLight.radius;
        lightData.color = defaultLight.light.color;
        lightData.IsOn = defaultOn;
        lightData.boxSliderValue = defaultLight.boxSliderValue;
        lightData.boxSliderValueY = defaultLight.boxSliderValueY;
        lightData.hueValue = defaultLight.hueValue;
    }
}
