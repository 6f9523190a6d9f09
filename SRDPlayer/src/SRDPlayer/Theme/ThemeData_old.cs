/*
 * Defines the _old variant of the user-theme classes, in which a theme setting holds only a name
 * and a list of lights. Cloning runs top down: UserTheme_old clones each Model_old, which copies
 * its scalar fields and clones each ThemeSetting_old.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

namespace SRDPlayer.Theme
{
    /// <summary>
    /// Comment当時に使用していたデータ構造のデータ
    /// </summary>
    [Serializable]
    public class UserTheme_old
    {
        public UserTheme_old Clone()
        {
            UserTheme_old userTheme = new UserTheme_old();
            foreach (Model_old model in models)
            {
                userTheme.models.Add(model.Clone());
            }
            return userTheme;
        }

        public List<Model_old> models = new List<Model_old>();
        
    }

    [Serializable]
    public class Model_old
    {
        public bool isPrefab;

        public string name;

        public int activeThemeIndex;

        public List<ThemeSetting_old> themes = new List<ThemeSetting_old>();

        /// <summary>
        /// Copies isPrefab, name and activeThemeIndex, then clones each ThemeSetting_old in list
        /// order.
        /// </summary>
        public Model_old Clone()
        {
            Model_old model = new Model_old();
            model.isPrefab = this.isPrefab;
            model.name = this.name;
            model.activeThemeIndex = this.activeThemeIndex;

            foreach (ThemeSetting_old setting in themes)
            {
                model.themes.Add(setting.Clone());
            }
            return model;
        }

    }

    [Serializable]
    public class ThemeSetting_old
    {
        public string name;

        public List<LightSetting_old> lightSettings = new List<LightSetting_old>();

        /// <summary>
        /// The clone receives only name. Its lightSettings is the fresh empty list from the field
        /// initializer.
        /// </summary>
        public ThemeSetting_old Clone()
        {
            return new ThemeSetting_old()
            {
                name = this.name
            };
        }
    }

}
