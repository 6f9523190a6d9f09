/*
 * Keeps per-model animation playback settings in memory and persists them as JSON under
 * Application.persistentDataPath. Awake creates an empty UserAnimation and builds both file paths,
 * and Unity runs it before Start calls Load. Entries form two levels: a Model keyed by the name
 * from GetCurrentModelName, holding ModelAnimation entries keyed by clip name. SaveAnimationData
 * inserts or updates the entry for the current clip, and both it and RemoveModel write the whole
 * blob back through Save.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public class UserAnimation
{
    public List<Model> models = new List<Model>();
}

[System.Serializable]
public class Model
{
    public bool isPrefab;
    public string name;
    public List<ModelAnimation> animations = new List<ModelAnimation>();
}

[System.Serializable]
public class ModelAnimation
{
    public string name;
    public bool isPlaying;
    public bool isRepeat;
    public float speed;
    public float startTime;
    /// <summary>
    /// CreateModelAnimation sets endTime from GetEndPoint, so every entry made in this file
    /// replaces this initializer.
    /// </summary>
    public float endTime = 0.99999f;
}

public class AnimationSaveSystem : Singleton<AnimationSaveSystem>
{
    UserAnimation dataBlob;
    static string FILEPATH;
    static string FILEPATH_HDRP;

    private void Awake()
    {
        dataBlob = new UserAnimation();

        FILEPATH = Path.Combine(Application.persistentDataPath, "animationData.json");
        FILEPATH_HDRP = Path.Combine(Application.persistentDataPath, "animationData_HDRP.json");
    }

    private void Start()
    {
        Load();
    }

    public ModelAnimation GetAnimationSaveData(LayoutDataTuple _tuple, ModelAnimationDataHandler _data)
    {
        string modelName = GetCurrentModelName(_tuple);

        // Lookup is a linear Find on the model key, so if two models shared a key only the first
        // would be seen; a null result means either no model or no clip of that name.
        var model = dataBlob.models.Find(x => x.name == modelName);
        if (model == null)
        {
            return null;
        }
        else
        {
            return model.animations.Find(x => x.name == _data.CurrentClipName);
        }
    }

    private string GetCurrentModelName( LayoutDataTuple _tuple )
    {
        if (!_tuple.isPrefab)
        {
            // Non-prefab models are keyed by their file path and prefabs by GameObject name;
            // RemoveModel compares its argument against this same key.
            return _tuple.externalHandler.ModelReference.FilePath;
        }
        else
        {
            return _tuple.gameObject.name;
        } 
    }

    private ModelAnimation CreateModelAnimation(ModelAnimationDataHandler _data)
    {
        return new ModelAnimation
        {
            name = _data.CurrentClipName,
            isPlaying = _data.IsPlaying,
            isRepeat = _data.Repeat,
            speed = _data.Speed,
            startTime = _data.GetStartPoint(),
            endTime = _data.GetEndPoint()
        };
    }

    public void SaveAnimationData(ModelAnimationDataHandler _data, LayoutDataTuple _tuple)
    {
        string modelName = GetCurrentModelName(_tuple);

        var model = dataBlob.models.Find(x => x.name == modelName);
        if (model != null)
        {
            // model found
            var animation = model.animations.Find(x => x.name == _data.CurrentClipName);
            if (animation == null)
            {
                //animation not found
                model.animations.Add(CreateModelAnimation(_data));
            }
            else
            {
                // save data to set animation
                animation.name = _data.CurrentClipName;
                // On update, isPlaying is stored as true only when both flags are true, while a
                // newly created entry takes IsPlaying alone.
                animation.isPlaying = _data.isAnimationPlaying && _data.IsPlaying;
                animation.isRepeat = _data.Repeat;
                animation.speed = _data.Speed;
                animation.startTime = _data.GetStartPoint();
                animation.endTime = _data.GetEndPoint();
            }
        }
        else
        {
            var newModel = new Model();

            newModel.name = modelName;
            newModel.isPrefab = _tuple.isPrefab;
            newModel.animations.Add(CreateModelAnimation(_data));

            dataBlob.models.Add(newModel);
        }

        // Every call rewrites the whole file, even when only one clip changed.
        Save();
    }

    public void Save()
    {
        string json = JsonUtility.ToJson(dataBlob, true);
        // Writes pretty-printed JSON and overwrites the _HDRP file; the plain animationData.json
        // is never written here.
        File.WriteAllText(FILEPATH_HDRP, json);
    }

    private void Load()
    {
        // The _HDRP file wins when both exist; if neither exists, the empty blob from Awake stays
        // in use.
        if (File.Exists(FILEPATH_HDRP))
        {
            string data = File.ReadAllText(FILEPATH_HDRP);
            dataBlob = JsonUtility.FromJson<UserAnimation>(data);
        }
        else if (File.Exists(FILEPATH))
        {
            string data = File.ReadAllText(FILEPATH);
            dataBlob = JsonUtility.FromJson<UserAnimation>(data);
        }
    }

    public void RemoveModel(string _path)
    {
        var model = dataBlob.models.Find(x => x.name == _path);
        if (model != null)
        {
            dataBlob.models.Remove(model);
            Save();
        }
        else
        {
            return;
        }
    }
}
