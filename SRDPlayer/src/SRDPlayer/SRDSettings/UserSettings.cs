/*
 * Holds the user's settings as a tree of serializable classes: security options, keyboard and
 * gamepad controller options, plus srd and language sections. Each Clone builds a new instance,
 * copies its value fields and calls Clone on each nested section, so changing a copy does not
 * change the shared nested objects of the original.
 */
using UnityEngine;

namespace SRDPlayer.SRDSettings {
    [System.Serializable]
    public class UserSettings {
        /// <summary>
        /// Each section starts with a default instance, so Clone can call Clone on it without a
        /// null check unless a caller assigns null.
        /// </summary>
        public Security security = new Security();
        public Controller controller = new Controller();
        public SRD srd = new SRD();
        public Language language = new Language();

        /// <summary>
        /// The new root holds the result of each section's Clone, not the original section
        /// references.
        /// </summary>
        public UserSettings Clone() {
            var cloned = new UserSettings();
            cloned.security = this.security.Clone();
            cloned.controller = this.controller.Clone();
            cloned.srd = this.srd.Clone();
            cloned.language = this.language.Clone();
            return cloned;
        }
    }

    [System.Serializable]
    public class Security {
        /// <summary>
        /// Empty by default; Clone copies the string reference, which is enough because strings are
        /// immutable.
        /// </summary>
        public string password = "";
        public bool moveRotateScale = true;
        public bool nextBackPrevNextDemo = true;

        public Security Clone() {
            var cloned = new Security();
            cloned.password = this.password;
            cloned.moveRotateScale = this.moveRotateScale;
            cloned.nextBackPrevNextDemo = this.nextBackPrevNextDemo;
            return cloned;
        }
    }

    [System.Serializable]
    public class Controller {
        public Keyboard keyboard = new Keyboard();
        public Gamepad gamepad = new Gamepad();

        public Controller Clone() {
            var cloned = new Controller();
            cloned.keyboard = this.keyboard.Clone();
            cloned.gamepad = this.gamepad.Clone();
            return cloned;
        }
    }
    [System.Serializable]
    public class Keyboard {
        public bool reverseRotateX = false;
        public bool reverseRotateY = false;
        /// <summary>
        /// Preset starts at 1 for both keyboard and gamepad; no range is enforced here.
        /// </summary>
        public int preset = 1;

        public Keyboard Clone() {
            var cloned = new Keyboard();
            cloned.reverseRotateX = this.reverseRotateX;
            cloned.reverseRotateY = this.reverseRotateY;
            cloned.preset = this.preset;
            return cloned;
        }
    }
    [System.Serializable]
    public class Gamepad {
        public bool reverseRotateX = false;
        public bool reverseRotateY = false;
        public int preset = 1;

        public Gamepad Clone() {
            var cloned = new Gamepad();
            cloned.reverseRotateX = this.reverseRotateX;
            cloned.reverseRotateY = this.reverseRotateY;
            cloned.preset = this.preset;
            return cloned;
        }
    }

}
