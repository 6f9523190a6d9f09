/*
 * Holds named color preset lists in a static registry shared by the whole app.
 * ColorPresetManager.Get returns the single ColorPresetList for an id, creating an empty one on
 * first request, so every caller asking for the same id works on the same list. Changes made
 * through AddColor or UpdateList raise OnColorsUpdated with the live Colors list.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

namespace HSVPicker
{
    public static class ColorPresetManager
    {
        static Dictionary<string, ColorPresetList> _presets = new Dictionary<string, ColorPresetList>();

        public static ColorPresetList Get(string listId = "default")
        {
            ColorPresetList ret;
            // Lookup and insert happen together, so an id maps to one instance from then on;
            // calling Get without an id uses the "default" list.
            if (!_presets.TryGetValue(listId, out ret))
            {
                ret = new ColorPresetList(listId);
                _presets.Add(listId, ret);
            }
            return ret;
        }
    }

    public class ColorPresetList
    {
        public string ListId { get; private set; }
        public List<Color> Colors { get; private set; }

        public event UnityAction<List<Color>> OnColorsUpdated;

        public ColorPresetList(string listId, List<Color> colors = null)
        {
            if (colors == null)
                colors = new List<Color>();
            // The passed list is stored by reference, not copied, so later edits the caller makes
            // to it show up here without raising OnColorsUpdated.
            Colors = colors;
            ListId = listId;
        }

        public void AddColor(Color color)
        {
            Colors.Add(color);
            if (OnColorsUpdated != null)
                OnColorsUpdated(Colors);
        }

        public void UpdateList(IEnumerable<Color> colors)
        {
            // Clear followed by AddRange replaces the contents in place, so anyone already holding
            // the Colors reference sees the new entries.
            Colors.Clear();
            Colors.AddRange(colors);
            if (OnColorsUpdated != null)
                OnColorsUpdated(Colors);
        }
    }
}
