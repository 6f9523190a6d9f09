// Stand-in for the Unity Input System (UnityEngine.InputSystem): action assets read from the Input System's JSON format, action maps, bindings and control schemes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public struct InputBinding
    {
        public string name { get; set; }
        public Guid id { get; set; }
        public string path { get; set; }
        public string overridePath { get; set; }
        public string interactions { get; set; }
        public string processors { get; set; }
        public string groups { get; set; }
        public string action { get; set; }
        public bool isComposite { get; set; }
        public bool isPartOfComposite { get; set; }
        public string effectivePath => overridePath ?? path;

        public InputBinding(string path, string action = null, string groups = null, string processors = null,
            string interactions = null, string name = null)
        {
            this.path = path;
            this.action = action;
            this.groups = groups;
            this.processors = processors;
            this.interactions = interactions;
            this.name = name;
            id = Guid.NewGuid();
            overridePath = null;
            isComposite = false;
            isPartOfComposite = false;
        }

        public static InputBinding MaskByGroup(string group)
        {
            return new InputBinding { groups = group };
        }

        public bool Matches(InputBinding binding)
        {
            if (path != null && !string.Equals(path, binding.effectivePath, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(path, binding.path, StringComparison.OrdinalIgnoreCase))
                return false;
            if (action != null && !string.Equals(action, binding.action, StringComparison.OrdinalIgnoreCase))
                return false;
            if (name != null && !string.Equals(name, binding.name, StringComparison.OrdinalIgnoreCase))
                return false;
            if (id != Guid.Empty && id != binding.id)
                return false;
            if (groups != null)
            {
                string[] bindingGroups = (binding.groups ?? "").Split(';');
                bool any = false;
                foreach (string group in groups.Split(';'))
                {
                    if (bindingGroups.Any(g => string.Equals(g, group, StringComparison.OrdinalIgnoreCase)))
                        any = true;
                }
                if (!any)
                    return false;
            }
            return true;
        }

        public override string ToString()
        {
            return (action != null ? action + ":" : "") + (isComposite ? name + "(" + path + ")" : effectivePath);
        }
    }

    public struct InputControlScheme
    {
        public string name { get; }
        public string bindingGroup { get; }
        public ReadOnlyArray<DeviceRequirement> deviceRequirements { get; }

        public InputControlScheme(string name, IEnumerable<DeviceRequirement> devices = null, string bindingGroup = null)
        {
            this.name = name;
            this.bindingGroup = bindingGroup ?? name;
            deviceRequirements = new ReadOnlyArray<DeviceRequirement>((devices ?? new DeviceRequirement[0]).ToArray());
        }

        public struct DeviceRequirement
        {
            public string controlPath { get; set; }
            public bool isOptional { get; set; }
            public bool isOR { get; set; }
        }
    }

    public interface IInputActionCollection : IEnumerable<InputAction>
    {
        InputBinding? bindingMask { get; set; }
        ReadOnlyArray<InputDevice>? devices { get; set; }
        ReadOnlyArray<InputControlScheme> controlSchemes { get; }
        bool Contains(InputAction action);
        void Enable();
        void Disable();
    }

    public interface IInputActionCollection2 : IInputActionCollection
    {
        IEnumerable<InputBinding> bindings { get; }
        InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false);
        int FindBinding(InputBinding mask, out InputAction action);
    }

    public sealed class InputActionMap : IInputActionCollection2
    {
        internal readonly List<InputAction> m_Actions = new List<InputAction>();
        internal readonly List<InputBinding> m_Bindings = new List<InputBinding>();

        public string name { get; }
        public Guid id { get; internal set; } = Guid.NewGuid();
        public InputActionAsset asset { get; internal set; }
        public ReadOnlyArray<InputAction> actions => new ReadOnlyArray<InputAction>(m_Actions.ToArray());
        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(m_Bindings.ToArray());
        IEnumerable<InputBinding> IInputActionCollection2.bindings => m_Bindings;
        public bool enabled => m_Actions.Any(a => a.enabled);
        /// <summary>
        /// bindingMask and devices are only stored on this map, and nothing in this stub reads
        /// them, so Enable, FindBinding and the actions ignore them. In the Unity Input System,
        /// setting either one limits which bindings and devices the map's actions resolve to.
        /// </summary>
        public InputBinding? bindingMask { get; set; }
        public ReadOnlyArray<InputDevice>? devices { get; set; }
        public ReadOnlyArray<InputControlScheme> controlSchemes => asset != null ? asset.controlSchemes : new ReadOnlyArray<InputControlScheme>(new InputControlScheme[0]);

        public InputActionMap(string name = null)
        {
            this.name = name;
        }

        public void Enable()
        {
            foreach (InputAction action in m_Actions.ToArray())
                action.Enable();
        }

        public void Disable()
        {
            foreach (InputAction action in m_Actions.ToArray())
                action.Disable();
        }

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            foreach (InputAction action in m_Actions)
            {
                if (string.Equals(action.name, actionNameOrId, StringComparison.OrdinalIgnoreCase)
                    || IdMatches(action.id, actionNameOrId))
                    return action;
            }
            if (throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in map '{name}'", nameof(actionNameOrId));
            return null;
        }

        internal static bool IdMatches(Guid id, string text)
        {
            string trimmed = text?.Trim('{', '}');
            return Guid.TryParse(trimmed, out Guid parsed) && parsed == id;
        }

        public int FindBinding(InputBinding mask, out InputAction action)
        {
            for (int i = 0; i < m_Bindings.Count; i++)
            {
                if (mask.Matches(m_Bindings[i]))
                {
                    action = FindAction(m_Bindings[i].action);
                    return i;
                }
            }
            action = null;
            return -1;
        }

        public bool Contains(InputAction action)
        {
            return action != null && m_Actions.Contains(action);
        }

        public IEnumerator<InputAction> GetEnumerator()
        {
            return m_Actions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return asset != null ? asset.name + ":" + name : name;
        }
    }

    public class InputActionAsset : ScriptableObject, IInputActionCollection2
    {
        internal readonly List<InputActionMap> m_Maps = new List<InputActionMap>();
        internal readonly List<InputControlScheme> m_Schemes = new List<InputControlScheme>();

        public ReadOnlyArray<InputActionMap> actionMaps => new ReadOnlyArray<InputActionMap>(m_Maps.ToArray());
        public ReadOnlyArray<InputControlScheme> controlSchemes => new ReadOnlyArray<InputControlScheme>(m_Schemes.ToArray());
        public IEnumerable<InputBinding> bindings => m_Maps.SelectMany(m => m.m_Bindings);
        public bool enabled => m_Maps.Any(m => m.enabled);
        /// <summary>
        /// The asset-level bindingMask and devices are likewise plain storage here and are not
        /// passed to the maps or used by FindBinding. In the Unity Input System they restrict
        /// binding resolution for every action in the asset.
        /// </summary>
        public InputBinding? bindingMask { get; set; }
        public ReadOnlyArray<InputDevice>? devices { get; set; }

        public static InputActionAsset FromJson(string json)
        {
            InputActionAsset asset = CreateInstance<InputActionAsset>();
            asset.LoadFromJson(json);
            return asset;
        }

        public void LoadFromJson(string json)
        {
            m_Maps.Clear();
            m_Schemes.Clear();
            JObject root = JObject.Parse(json);
            name = (string)root["name"] ?? name;
            foreach (JObject mapJson in (root["maps"] as JArray ?? new JArray()).OfType<JObject>())
            {
                InputActionMap map = new InputActionMap((string)mapJson["name"]) { asset = this };
                if (Guid.TryParse(((string)mapJson["id"])?.Trim('{', '}'), out Guid mapId))
                    map.id = mapId;
                foreach (JObject actionJson in (mapJson["actions"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    Enum.TryParse((string)actionJson["type"] ?? "Value", true, out InputActionType type);
                    Guid.TryParse(((string)actionJson["id"])?.Trim('{', '}'), out Guid actionId);
                    InputAction action = new InputAction((string)actionJson["name"], type,
                        actionId == Guid.Empty ? Guid.NewGuid() : actionId, NullIfEmpty((string)actionJson["expectedControlType"]),
                        NullIfEmpty((string)actionJson["processors"]), NullIfEmpty((string)actionJson["interactions"]));
                    action.m_ActionMap = map;
                    map.m_Actions.Add(action);
                }
                InputAction compositeAction = null;
                foreach (JObject bindingJson in (mapJson["bindings"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    Guid.TryParse(((string)bindingJson["id"])?.Trim('{', '}'), out Guid bindingId);
                    InputBinding binding = new InputBinding
                    {
                        name = NullIfEmpty((string)bindingJson["name"]),
                        id = bindingId == Guid.Empty ? Guid.NewGuid() : bindingId,
                        path = (string)bindingJson["path"] ?? "",
                        interactions = NullIfEmpty((string)bindingJson["interactions"]),
                        processors = NullIfEmpty((string)bindingJson["processors"]),
                        groups = NullIfEmpty((string)bindingJson["groups"]),
                        action = (string)bindingJson["action"] ?? "",
                        isComposite = (bool?)bindingJson["isComposite"] ?? false,
                        isPartOfComposite = (bool?)bindingJson["isPartOfComposite"] ?? false
                    };
                    map.m_Bindings.Add(binding);
                    InputAction target = binding.isPartOfComposite && compositeAction != null
                        ? compositeAction
                        : FindInMap(map, binding.action);
                    if (binding.isComposite)
                        compositeAction = target;
                    else if (!binding.isPartOfComposite)
                        compositeAction = null;
                    target?.m_Bindings.Add(binding);
                }
                m_Maps.Add(map);
            }
            foreach (JObject schemeJson in (root["controlSchemes"] as JArray ?? new JArray()).OfType<JObject>())
            {
                List<InputControlScheme.DeviceRequirement> requirements = new List<InputControlScheme.DeviceRequirement>();
                foreach (JObject deviceJson in (schemeJson["devices"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    requirements.Add(new InputControlScheme.DeviceRequirement
                    {
                        controlPath = (string)deviceJson["devicePath"],
                        isOptional = (bool?)deviceJson["isOptional"] ?? false,
                        isOR = (bool?)deviceJson["isOR"] ?? false
                    });
                }
                m_Schemes.Add(new InputControlScheme((string)schemeJson["name"], requirements, NullIfEmpty((string)schemeJson["bindingGroup"])));
            }
        }

        private static InputAction FindInMap(InputActionMap map, string actionName)
        {
            if (string.IsNullOrEmpty(actionName))
                return null;
            int slash = actionName.LastIndexOf('/');
            if (slash >= 0)
                actionName = actionName.Substring(slash + 1);
            return map.FindAction(actionName);
        }

        private static string NullIfEmpty(string text)
        {
            return string.IsNullOrEmpty(text) ? null : text;
        }

        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            foreach (InputActionMap map in m_Maps)
            {
                if (string.Equals(map.name, nameOrId, StringComparison.OrdinalIgnoreCase) || InputActionMap.IdMatches(map.id, nameOrId))
                    return map;
            }
            if (throwIfNotFound)
                throw new ArgumentException($"Cannot find action map '{nameOrId}' in '{name}'", nameof(nameOrId));
            return null;
        }

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            int slash = actionNameOrId?.IndexOf('/') ?? -1;
            if (slash >= 0)
            {
                InputAction inMap = FindActionMap(actionNameOrId.Substring(0, slash))?.FindAction(actionNameOrId.Substring(slash + 1));
                if (inMap != null)
                    return inMap;
            }
            else
            {
                foreach (InputActionMap map in m_Maps)
                {
                    InputAction action = map.FindAction(actionNameOrId);
                    if (action != null)
                        return action;
                }
            }
            if (throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in '{name}'", nameof(actionNameOrId));
            return null;
        }

        public int FindBinding(InputBinding mask, out InputAction action)
        {
            int offset = 0;
            foreach (InputActionMap map in m_Maps)
            {
                int index = map.FindBinding(mask, out action);
                if (index >= 0)
                    return offset + index;
                offset += map.m_Bindings.Count;
            }
            action = null;
            return -1;
        }

        public void Enable()
        {
            foreach (InputActionMap map in m_Maps)
                map.Enable();
        }

        public void Disable()
        {
            foreach (InputActionMap map in m_Maps)
                map.Disable();
        }

        public bool Contains(InputAction action)
        {
            return action != null && m_Maps.Any(m => m.Contains(action));
        }

        public IEnumerator<InputAction> GetEnumerator()
        {
            return m_Maps.SelectMany(m => m.m_Actions).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected virtual void OnDestroy()
        {
            Disable();
        }
    }
}
