/*
 * Drives timed 0-to-1 transitions of Unity components. A base class keeps a ratio that moves from
 * its previous value toward a target along an AnimationCurve. Subclasses map that ratio onto light
 * color, material properties, text colors, transform position, scale and rotation, or mesh vertex
 * colors. Callers start a transition with show, hide or fadeToInRatio, or jump with
 * showImmediately and hideImmediately; each frame fadeProcedure advances time and the subclass
 * writes the blended value, after running its own lazy init. A queue component triggers show or
 * hide on faders after per-entry delays, and a group component forwards calls to an array of
 * faders.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Video;
using UnityEngine.Rendering;

namespace nUtil {
    /// <summary>
    /// Base Fader Class for Implementing Fade Animation (Other Components)
    /// By changing delay between different component it's possible to have neat effect
    /// (e.g. one component showing morphologically to the next and then the next)
    /// </summary>
    public class fadeClass2 : MonoBehaviour {
        /// <summary>
        /// Lower bound in seconds for duration_internal, so t / duration_internal never divides by
        /// zero; a fade to the ratio already held gets 0.001 s and completes on the next advancing
        /// frame.
        /// </summary>
        private const float MINIMUM = 0.001f;
        /// <summary>
        /// This doesn't have to set to 'visible',
        /// because function like 'fadeToInRatio' occupy one variable
        /// elimination of this without two-angle differentiation (next variable) also plausible
        /// </summary>
        public AnimationCurve curve;
        /// <summary>
        /// Full 0-to-1 travel time in seconds; fadeToInRatio, show and hide derive each fade's
        /// effective time from it.
        /// </summary>
        public float duration;
        /// <summary>
        /// This is needed for counting delay
        /// </summary>
        protected bool isActivated;
        /// <summary>
        /// Latest blended ratio written by fadeProcedure; subclasses read it each frame to
        /// interpolate their own zero and one values, and the immediate methods set it to exactly 0
        /// or 1.
        /// </summary>
        protected float evaluated;
        /// <summary>
        /// Effective length of the running fade in seconds, never below MINIMUM once a fade has
        /// started.
        /// </summary>
        protected float duration_internal;
        /// <summary>
        /// Seconds elapsed since the delay ran out, clamped to duration_internal on the last frame.
        /// </summary>
        protected float t;
        /// <summary>
        /// Ratio reached so far and the starting point of the next fade, so reversing mid-fade
        /// continues from here instead of jumping.
        /// </summary>
        protected float currentRatio;

        /// <summary>
        /// Captured at each fade start so the curve blends from a fixed origin while currentRatio
        /// changes every frame.
        /// </summary>
        protected float previousRatio; //meaning ratio before currentRatio

        /// <summary>
        /// Ratio the running fade ends at; show and hide compare it with currentRatio to skip a
        /// fade that is already complete.
        /// </summary>
        protected float targetRatio;
        /// <summary>
        /// Starts a fade from the current ratio to any ratio. With fitDuration the time is scaled
        /// by the distance to the target: from 0.2 to 1 with duration 2, it takes
        /// (1 - 0.2) * 2 = 1.6 s.
        /// </summary>
        public virtual void fadeToInRatio(float ratio = 0.5f, float delay = 0, bool fitDuration = true) {
            // Without fitDuration every fade takes the full duration, even a short one.
            duration_internal = duration;
            if (fitDuration) {
                duration_internal = Mathf.Abs(ratio - currentRatio) * duration;
            }
            duration_internal = Mathf.Max(duration_internal, MINIMUM);
            // Resetting t lets a new call interrupt a running fade; the curve restarts from its
            // beginning, with previousRatio set below.
            t = 0;
            this.delay = delay;
            isActivated = true;

            previousRatio = currentRatio;
            targetRatio = ratio;
        }
        /// <summary>
        /// This is overrided version
        /// to use timescale
        /// </summary>
        /// <param name="delay"></param>
        /// <param name="fitDuration"></param>
        public virtual void show(float delay = 0, bool fitDuration = true, float timeScale = 1) {
            // Exact float comparison; returns only when fully shown with no other fade pending.
            if (currentRatio == 1 && targetRatio == 1) {
                return;
            }
            duration_internal = duration;
            if (fitDuration) {
                // Example: currentRatio 0.5 and duration 2 give 1 s; with timeScale 2 the next
                // line turns that into 0.5 s.
                duration_internal = (1 - currentRatio) * duration;
            }
            // timeScale divides after the MINIMUM clamp, so a value above 1 shortens the fade and
            // can push it below 0.001 s; a timeScale of 0 gives an infinite duration, so the fade
            // never completes.
            duration_internal = Mathf.Max(duration_internal, MINIMUM) / timeScale;
            t = 0;
            this.delay = delay;
            isActivated = true;

            previousRatio = currentRatio;
            targetRatio = 1;
        }
        /// <summary>
        /// Starts a fade to ratio 0. Returns early when already at exactly 0 with no show pending.
        /// </summary>
        public virtual void hide(float delay = 0, bool fitDuration = true) {
            if (currentRatio == 0 && targetRatio == 0) {
                return;
            }
            duration_internal = duration;
            if (fitDuration) {
                // Example: currentRatio 0.25 and duration 2 give 0.5 s to reach 0.
                duration_internal = currentRatio * duration;
            }
            duration_internal = Mathf.Max(duration_internal, MINIMUM);
            t = 0;
            this.delay = delay;
            isActivated = true;

            previousRatio = currentRatio;
            targetRatio = 0;
        }
        /// <summary>
        /// Jumps to ratio 0 and stops any running fade; subclasses then write their zero values
        /// directly, because fadeProcedure won't change evaluated while inactive.
        /// </summary>
        public virtual void hideImmediately() {
            t = 0;
            duration_internal = duration;
            evaluated = 0;

            targetRatio = 0;
            previousRatio = 0;
            currentRatio = 0;
            isActivated = false;
        }
        /// <summary>
        /// Jumps to ratio 1 and stops any running fade; t is set to duration so the state reads as
        /// a finished fade.
        /// </summary>
        public virtual void showImmediately() {
            t = duration;
            duration_internal = duration;
            evaluated = 1;

            targetRatio = 1;
            previousRatio = 1;
            currentRatio = 1;
            isActivated = false;
        }
        /// <summary>
        /// Seconds left before the running fade starts advancing; fadeProcedure counts it down.
        /// </summary>
        private float delay;
        /// <summary>
        /// Advances the running fade by one frame of Time.deltaTime and stores the blended ratio in
        /// evaluated and currentRatio; subclasses call this every frame and then push evaluated to
        /// their target.
        /// </summary>
        public virtual void fadeProcedure() {
            if (!isActivated) {
                return;
            }
            // While a delay remains, the frame only counts it down; the frame that drives it to
            // zero or below still skips evaluation, and the leftover is not carried into t.
            if (delay > 0) {
                delay -= Time.deltaTime;
                return;
            }
            t += Time.deltaTime;
            // Clamping t to the end makes the final frame evaluate the curve at exactly 1, so
            // overshooting frame time never samples past the curve's end.
            if (t >= duration_internal) {
                isActivated = false;
                t = duration_internal;
            }

            // The curve value at normalized time t / duration_internal (0.5 when t is 0.8 s of 1.6
            // s) is the blend factor handed to util.floatLerpUnclamped between previousRatio and
            // targetRatio.
            evaluated = util.floatLerpUnclamped(previousRatio, targetRatio, curve.Evaluate(t / duration_internal));
            currentRatio = evaluated;
        }
    }

    /// <summary>
    /// This is for ordered sequential animation
    /// E.g.) When an object consisted with several fader component.
    /// If it's desired to lose all opacities from inner to outer,
    /// this class could be a helper.
    /// </summary>
    public class fadeClassQueue : MonoBehaviour {
        /// <summary>
        /// Parallel lists: index i of lstFader, lstDelay and lstShown describe one queued entry, so
        /// every add and remove must touch all three together.
        /// </summary>
        private System.Collections.Generic.List<fadeClass2> lstFader;
        private System.Collections.Generic.List<float> lstDelay;
        private System.Collections.Generic.List<bool> lstShown;
        private bool hasInitialized = false;
        /// <summary>
        /// Creates the lists on the first queue call; until then Update sees a null list and does
        /// nothing.
        /// </summary>
        private void init() {
            if (hasInitialized) {
                return;
            }
            hasInitialized = true;
            lstFader = new System.Collections.Generic.List<fadeClass2>();
            lstDelay = new System.Collections.Generic.List<float>();
            lstShown = new System.Collections.Generic.List<bool>();
        }
        private float delta;
        /// <summary>
        /// Each frame counts down every entry's delay, fires show or hide on entries whose delay
        /// has run out, then removes those entries so each fires once.
        /// </summary>
        private void Update() {
            if (lstFader == null) {
                return;
            }
            if (lstFader.Count == 0) {
                return;
            }
            delta = Time.deltaTime;
            for (int i = 0; i < lstFader.Count; i++) {
                lstDelay[i] -= delta;
                if (lstDelay[i] <= 0) {
                    if (lstShown[i]) {
                        // Called with default arguments, so fitDuration is used and no delay is
                        // added beyond any additionalDelay the fader's subclass applies.
                        lstFader[i].show();
                    }
                    else {
                        lstFader[i].hide();
                    }
                }
            }
            // Removes one expired entry per pass and rescans from the start, because RemoveAt
            // shifts later indices. Example: delays [0, 2, -1] lose index 0, then the -1 entry,
            // then the scan of [2] reaches the last entry and returns.
            while (true) {
                if (lstFader.Count == 0) {
                    return;
                }
                for (int i = 0; i < lstFader.Count; i++) {
                    if (lstDelay[i] <= 0) {
                        lstFader.RemoveAt(i);
                        lstDelay.RemoveAt(i);
                        lstShown.RemoveAt(i);
                        break;
                    } else if (i == lstFader.Count - 1) {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adds an entry that fires after delay seconds counted by this component's Update;
        /// duplicates are kept and fire separately, and willShow picks show over hide.
        /// </summary>
        public void queue(fadeClass2 _fadeclass, float delay, bool willShow) {
            init();
            lstFader.Add(_fadeclass);
            lstDelay.Add(delay);
            lstShown.Add(willShow);
        }
    }


    /// <summary>
    /// This is the Class for reducing redundant script on the transform that has multiple faders.
    /// This has to be attached to the same transform where fader components exist,
    /// and has to be targeted by external controller like 'controller_fade'
    /// Only works for 'local' component
    /// </summary>
    public class fadersScript : MonoBehaviour {
        /// <summary>
        /// Faders driven together; filled in the inspector, or replaced in Start by every
        /// fadeClass2 on this object when isLocalComponents is set.
        /// </summary>
        public fadeClass2[] faders;
        public bool isLocalComponents;
        // Start is called before the first frame update
        void Start() {
            // GetComponents runs in Start, so calls made before this object's first frame use the
            // inspector array.
            if (isLocalComponents) {
                faders = GetComponents<fadeClass2>();
            }
        }
        /// <summary>
        /// Starts show on every fader with the same delay, leaving fitDuration at its default of
        /// true.
        /// </summary>
        public void show(float delay) {
            for (int i = 0; i < faders.Length; i++) {
                faders[i].show(delay);
            }
        }
        public void hide(float delay) {
            for (int i = 0; i < faders.Length; i++) {
                faders[i].hide(delay);
            }
        }
        public void hideImmediately() {
            for (int i = 0; i < faders.Length; i++) {
                faders[i].hideImmediately();
            }
        }
    }


    /// <summary>
    /// Fades a Light on the same object; the blended ratio picks the color between zeroColor and
    /// oneColor, and zeroValue and oneValue are written to intensity by the immediate methods.
    /// </summary>
    public class lightFader : fadeClass2 {
        public bool isHiddenAwake;
        public float zeroValue;
        public float oneValue;
        private bool hasInitialized = false;
        private Light _light;
        public Color zeroColor = Color.white;
        public Color oneColor = Color.white;
        public float dimmerRatio = 0.5f;
        /// <summary>
        /// Lazy lookup of the Light; each method here that touches the light calls it first, so it
        /// also works when called before Awake.
        /// </summary>
        private void init() {
            if (hasInitialized) {
                return;
            }
            hasInitialized = true;
            _light = GetComponent<Light>();
        }
        /// <summary>
        /// With isHiddenAwake the light starts at zeroValue intensity and zeroColor.
        /// </summary>
        private void Awake() {
            init();
            if (isHiddenAwake) {
                hideImmediately();
            }
        }
        public override void fadeToInRatio(float ratio = 0.5f, float delay = 0, bool fitDuration = true) {
            base.fadeToInRatio(ratio, delay, fitDuration);
        }
        public LightFadingController lightFadingController;
        /// <summary>
        /// Advances only while a LightFadingController is linked and its fadeStatus is false; with
        /// no controller assigned, this component's own Update never moves the fade forward.
        /// </summary>
        void Update() {
            if (lightFadingController != null) {
                if (!lightFadingController.fadeStatus) {
                    fadeProcedure();
                }
            }
        }
        public override void hideImmediately() {
            init();
            base.hideImmediately();
            _light.intensity = zeroValue;
            _light.color = zeroColor;
        }
        public override void showImmediately() {
            init();
            base.showImmediately();
            _light.intensity = oneValue;
            _light.color = oneColor;
        }
        public override void hide(float delay = 0, bool fitDuration = true) {
            init();
            base.hide(delay, fitDuration);
        }
        public override void show(float delay = 0, bool fitDuration = true, float timeScale = 1) {
            init();
            // Passes a time scale of 1 whatever timeScale was given.
            base.show(delay, fitDuration, 1);
        }
        public override void fadeProcedure() {
            init();
            base.fadeProcedure();
            // Color.Lerp clamps its factor to 0..1, so a curve that overshoots still yields a
            // color between the two ends.
            _light.color = Color.Lerp(zeroColor, oneColor, evaluated);
        }
    }


    /// <summary>
    /// Material Property controlling Script
    /// that could be referenced by other component to fade,
    /// mostly transparency by altering opacity from zero
    /// </summary>
    [System.Serializable]
    public class materialFader : fadeClass2 {
        public bool isHiddenAwake;
        /// <summary>
        /// Indices into the renderer's material array to write; when empty, only the first material
        /// (renderer.material or sharedMaterial) is read and written.
        /// </summary>
        public int[] targetMaterialIndices;
        /// <summary>
        /// Index of the material whose current values init reads as defaults when
        /// targetMaterialIndices is not empty.
        /// </summary>
        public int representMaterialIndex;
        /// <summary>
        /// Chooses sharedMaterial(s), which edits the material asset for every renderer using it,
        /// over material(s), which in Unity gives this renderer its own instance.
        /// </summary>
        public bool isSharedMaterial;
        /// <summary>
        /// 'sharedMaterial' is no need to be talked about because altering object like this
        /// within 'Edit Mode' make explicit change on the object,
        /// thus most unexpected result during runtime.
        /// Instead, it is more preferable whenever it is possible to make whole concept
        /// in the clear way with 'custom material instance'
        /// </summary>
        [System.Serializable]
        public class colorClass
        {
            public bool useDefaultValueAsZero;
            public bool alphaOnly; //zero:1
            public string propertyName;
            [HideInInspector]
            public int propID;
            public Color zeroValue;
            public Color oneValue;
        }
        /// <summary>
        /// 'colorClass' can not be implied as list in the inspector
        /// </summary>
        [NonReorderable]
        public colorClass[] _colors;
        /// <summary>
        /// Copied from the array lengths in init; resizing _colors or _floats afterwards isn't
        /// seen.
        /// </summary>
        private int colorCount;
        private Color colorCache;
        [System.Serializable]
        public class floatClass
        {
            public bool useDefaultValueAsZero;
            public string propertyName;
            [HideInInspector]
            public int propID;
            public float zeroValue;
            public float oneValue;
        }
        [NonReorderable]
        public floatClass[] _floats;
        private int floatCount;
        private float floatCache;
        private bool hasInitialized = false;
        private Renderer _renderer;
        /// <summary>
        /// When set, the renderer is switched off once the ratio sits at 0 and switched back on by
        /// show, hide or showImmediately.
        /// </summary>
        public bool DisableWhenHidden = true;
        /// <summary>
        /// Runs once: it caches property IDs and, where asked, reads defaults from the material;
        /// every write path calls it first, so the captured defaults are the material's values
        /// before this fader changes them.
        /// </summary>
        private void init() {
            if (hasInitialized) {
                return;
            }
            hasInitialized = true;
            colorCount = _colors.Length;
            floatCount = _floats.Length;
            _renderer = GetComponent<Renderer>();
            //zero value could be gathered here at runtime
            for (int i = 0; i < colorCount; i++) {
                _colors[i].propID = Shader.PropertyToID(_colors[i].propertyName);
                // alphaOnly also reads the material color, because its RGB is needed below.
                if (_colors[i].useDefaultValueAsZero || _colors[i].alphaOnly) {
                    if (isSharedMaterial) {
                        if (targetMaterialIndices.Length == 0) {
                            _colors[i].zeroValue = _renderer.sharedMaterial.GetColor(_colors[i].propID);
                        } else {
                            _colors[i].zeroValue = _renderer.sharedMaterials[representMaterialIndex].GetColor(_colors[i].propID);
                        }
                    } else {
                        if (targetMaterialIndices.Length == 0) {
                            _colors[i].zeroValue = _renderer.material.GetColor(_colors[i].propID);
                        } else {
                            _colors[i].zeroValue = _renderer.materials[representMaterialIndex].GetColor(_colors[i].propID);
                        }
                    }
                }
                // Builds a pair that keeps the material's RGB and fades alpha: the material color
                // becomes oneValue, and the configured oneValue alpha becomes zeroValue's alpha.
                // Example: material (1,0,0,0.8) and oneValue alpha 0 give zeroValue (1,0,0,0) and
                // oneValue (1,0,0,0.8).
                if (_colors[i].alphaOnly) {
                    _colors[i].oneValue = new Color(_colors[i].zeroValue.r,
                                                        _colors[i].zeroValue.g,
                                                        _colors[i].zeroValue.b,
                                                        _colors[i].oneValue.a);
                    colorCache = _colors[i].oneValue;
                    _colors[i].oneValue = _colors[i].zeroValue;
                    _colors[i].zeroValue = colorCache;
                }
            }
            for (int i = 0; i < floatCount; i++) {
                _floats[i].propID = Shader.PropertyToID(_floats[i].propertyName);
                // Float defaults only fill zeroValue; oneValue stays the inspector value.
                if (_floats[i].useDefaultValueAsZero) {
                    if (isSharedMaterial) {
                        if (targetMaterialIndices.Length == 0) {
                            _floats[i].zeroValue = _renderer.sharedMaterial.GetFloat(_floats[i].propID);
                        } else {
                            _floats[i].zeroValue = _renderer.sharedMaterials[representMaterialIndex].GetFloat(_floats[i].propID);
                        }
                    } else {
                        if (targetMaterialIndices.Length == 0) {
                            _floats[i].zeroValue = _renderer.material.GetFloat(_floats[i].propID);
                        } else {
                            _floats[i].zeroValue = _renderer.materials[representMaterialIndex].GetFloat(_floats[i].propID);
                        }
                    }
                }
            }
        }
        private void Awake() {
            init();
            if (isHiddenAwake) {
                hideImmediately();
            }
        }
        /// <summary>
        /// fadeProcedure runs every frame even with no fade active, so the material is rewritten
        /// each frame from evaluated; before any show, evaluated is 0 and the zero values are
        /// applied.
        /// </summary>
        void Update() {
            fadeProcedure();
        }
        public override void hideImmediately() {
            init();
            base.hideImmediately();
            for (int i = 0; i < colorCount; i++) {
                if (isSharedMaterial) {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.sharedMaterial.SetColor(_colors[i].propID, _colors[i].zeroValue);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.sharedMaterials[targetMaterialIndices[j]].SetColor(_colors[i].propID, _colors[i].zeroValue);
                        }
                    }
                } else {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.material.SetColor(_colors[i].propID, _colors[i].zeroValue);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.materials[targetMaterialIndices[j]].SetColor(_colors[i].propID, _colors[i].zeroValue);
                        }
                    }
                }
            }
            for (int i = 0; i < floatCount; i++) {
                if (isSharedMaterial) {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.sharedMaterial.SetFloat(_floats[i].propID, _floats[i].zeroValue);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.sharedMaterials[targetMaterialIndices[j]].SetFloat(_floats[i].propID, _floats[i].zeroValue);
                        }
                    }
                } else {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.material.SetFloat(_floats[i].propID, _floats[i].zeroValue);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.materials[targetMaterialIndices[j]].SetFloat(_floats[i].propID, _floats[i].zeroValue);
                        }
                    }
                }
            }

            if (DisableWhenHidden) {
                _renderer.enabled = false;
            }
        }
        public override void showImmediately() {
            init();
            base.showImmediately();
            // Enables the renderer before writing, undoing a disable from hideImmediately or a
            // finished hide.
            _renderer.enabled = true;
            for (int i = 0; i < colorCount; i++) {
                if (isSharedMaterial) {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.sharedMaterial.SetColor(_colors[i].propID, _colors[i].oneValue);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.sharedMaterials[targetMaterialIndices[j]].SetColor(_colors[i].propID, _colors[i].oneValue);
                        }
                    }
                } else {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.material.SetColor(_colors[i].propID, _colors[i].oneValue);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.materials[targetMaterialIndices[j]].SetColor(_colors[i].propID, _colors[i].oneValue);
                        }
                    }
                }
            }
            for (int i = 0; i < floatCount; i++) {
                if (isSharedMaterial) {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.sharedMaterial.SetFloat(_floats[i].propID, _floats[i].oneValue);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.sharedMaterials[targetMaterialIndices[j]].SetFloat(_floats[i].propID, _floats[i].oneValue);
                        }
                    }
                } else {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.material.SetFloat(_floats[i].propID, _floats[i].oneValue);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.materials[targetMaterialIndices[j]].SetFloat(_floats[i].propID, _floats[i].oneValue);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Extra seconds added to the caller's delay on show; additionalDelay_hide does the same
        /// for hide.
        /// </summary>
        public float additionalDelay_show;
        public float additionalDelay_hide;
        public override void hide(float delay = 0, bool fitDuration = true) {
            init();
            base.hide(delay + additionalDelay_hide, fitDuration);
            // The renderer is enabled even when the base call returned early; with
            // DisableWhenHidden, the next fadeProcedure turns it off again while the ratio is 0.
            _renderer.enabled = true;
        }
        public override void show(float delay = 0, bool fitDuration = true, float timeScale = 1) {
            init();
            base.show(delay + additionalDelay_show, fitDuration, 1);
            _renderer.enabled = true;
        }
        public override void fadeProcedure() {
            init();
            base.fadeProcedure();
            // Exact float comparison, true after hideImmediately and after a hide whose last curve
            // sample lands on exactly 0; it is checked every frame, so it also keeps the renderer
            // off while idle at 0.
            if (evaluated == 0 && targetRatio == 0) {
                if (DisableWhenHidden) {
                    _renderer.enabled = false;
                }
            }
            for (int i = 0; i < colorCount; i++) {
                // Blends each property by evaluated; every target material receives the same
                // value.
                colorCache = Color.Lerp(_colors[i].zeroValue, _colors[i].oneValue, evaluated);
                if (isSharedMaterial) {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.sharedMaterial.SetColor(_colors[i].propID, colorCache);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.sharedMaterials[targetMaterialIndices[j]].SetColor(_colors[i].propID, colorCache);
                        }
                    }
                } else {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.material.SetColor(_colors[i].propID, colorCache);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.materials[targetMaterialIndices[j]].SetColor(_colors[i].propID, colorCache);
                        }
                    }
                }
            }
            for (int i = 0; i < floatCount; i++) {
                floatCache = util.floatLerp(_floats[i].zeroValue, _floats[i].oneValue, evaluated);
                if (isSharedMaterial) {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.sharedMaterial.SetFloat(_floats[i].propID, floatCache);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.sharedMaterials[targetMaterialIndices[j]].SetFloat(_floats[i].propID, floatCache);
                        }
                    }
                } else {
                    if (targetMaterialIndices.Length == 0) {
                        _renderer.material.SetFloat(_floats[i].propID, floatCache);
                    } else {
                        for (int j = 0; j < targetMaterialIndices.Length; j++) {
                            _renderer.materials[targetMaterialIndices[j]].SetFloat(_floats[i].propID, floatCache);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fades a TextMesh color between zeroValue and oneValue by the blended ratio.
    /// </summary>
    public class textFader_tm : fadeClass2 {
        public bool isHiddenAwake;
        public bool userDefaultValueAsOne;
        public bool alphaOnly;
        public Color zeroValue;
        public Color oneValue;
        private TextMesh _tm;
        private bool hasInitialized = false;
        private void init() {
            if (hasInitialized) {
                return;
            }
            hasInitialized = true;
            _tm = GetComponent<TextMesh>();
            // Takes the TextMesh's color at init as the shown color.
            if (userDefaultValueAsOne) {
                oneValue = _tm.color;
            }
            // zeroValue keeps oneValue's RGB and only its own alpha, so the fade changes opacity
            // alone. Example: oneValue (1,1,1,1) and zeroValue alpha 0 give zeroValue (1,1,1,0).
            if (alphaOnly) {
                zeroValue = new Color(oneValue.r, oneValue.g, oneValue.b, zeroValue.a);
            }
        }
        /// <summary>
        /// Without isHiddenAwake nothing is applied here, but Update then writes
        /// Color.Lerp(zeroValue, oneValue, 0) each frame, so the text shows zeroValue until show is
        /// called.
        /// </summary>
        private void Awake() {
            init();
            if (isHiddenAwake) {
                hideImmediately();
            }
        }
        void Update() {
            fadeProcedure();
        }
        public override void hideImmediately() {
            init();
            base.hideImmediately();
            _tm.color = zeroValue;
        }
        public override void showImmediately() {
            init();
            base.showImmediately();
            _tm.color = oneValue;
        }
        public override void hide(float delay = 0, bool fitDuration = true) {
            init();
            base.hide(delay, fitDuration);
        }
        public override void show(float delay = 0, bool fitDuration = true, float timeScale = 1) {
            init();
            base.show(delay, fitDuration, 1);
        }
        public override void fadeProcedure() {
            init();
            base.fadeProcedure();
            _tm.color = Color.Lerp(zeroValue, oneValue, evaluated);
        }
    }

    /// <summary>
    /// The Old and Besieged Unity UI element
    /// </summary>
    public class textLegacyUIFader : fadeClass2 {
        public bool isHiddenAwake;
        public bool userDefaultValueAsOne;
        public bool alphaOnly;
        public Color zeroValue;
        public Color oneValue;
        /// <summary>
        /// Legacy uGUI Text on the same object.
        /// </summary>
        private Text _tm;
        private bool hasInitialized = false;
        private void init() {
            if (hasInitialized) {
                return;
            }
            hasInitialized = true;
            _tm = GetComponent<Text>();
            if (userDefaultValueAsOne) {
                oneValue = _tm.color;
            }
            if (alphaOnly) {
                zeroValue = new Color(oneValue.r, oneValue.g, oneValue.b, zeroValue.a);
            }
        }
        /// <summary>
        /// Unlike most faders here, Awake first applies showImmediately, so without isHiddenAwake
        /// the text starts at ratio 1 with oneValue rather than at 0.
        /// </summary>
        private void Awake() {
            init();
            showImmediately();
            if (isHiddenAwake) {
                hideImmediately();
            }
        }
        public override void fadeToInRatio(float ratio = 0.5f, float delay = 0, bool fitDuration = true) {
            base.fadeToInRatio(ratio, delay, fitDuration);
        }
        /// <summary>
        /// Rewrites the Text color every frame from evaluated, including while idle.
        /// </summary>
        void Update() {
            fadeProcedure();
        }
        public override void hideImmediately() {
            init();
            base.hideImmediately();
            _tm.color = zeroValue;
        }
        public override void showImmediately() {
            init();
            base.showImmediately();
            _tm.color = oneValue;
        }
        public override void hide(float delay = 0, bool fitDuration = true) {
            init();
            base.hide(delay, fitDuration);
        }
        public override void show(float delay = 0, bool fitDuration = true, float timeScale = 1) {
            init();
            base.show(delay, fitDuration, 1);
        }
        public override void fadeProcedure() {
            init();
            base.fadeProcedure();
            _tm.color = Color.Lerp(zeroValue, oneValue, evaluated);
        }
    }

    /// <summary>
    /// Same fade as the legacy text fader, applied to a TextMeshProUGUI color.
    /// </summary>
    public class textMeshProUIFader_tm : fadeClass2 {
        public bool isHiddenAwake;
        public bool userDefaultValueAsOne;
        public bool alphaOnly;
        public Color zeroValue;
        public Color oneValue;
        private TextMeshProUGUI _tm;
        private bool hasInitialized = false;

        private void init() {
            if (hasInitialized) {
                return;
            }
            hasInitialized = true;
            _tm = GetComponent<TextMeshProUGUI>();
            if (userDefaultValueAsOne) {
                oneValue = _tm.color;
            }
            if (alphaOnly) {
                zeroValue = new Color(oneValue.r, oneValue.g, oneValue.b, zeroValue.a);
            }
        }
        private void Awake() {
            init();
            // Starts at ratio 1 unless isHiddenAwake, like the legacy text fader.
            showImmediately();
            if (isHiddenAwake) {
                hideImmediately();
            }
        }
        public override void fadeToInRatio(float ratio = 0.5f, float delay = 0, bool fitDuration = true) {
            base.fadeToInRatio(ratio, delay, fitDuration);
        }
        void Update() {
            fadeProcedure();
        }
        public override void hideImmediately() {
            init();
            base.hideImmediately();
            _tm.color = zeroValue;
        }
        public override void showImmediately() {
            init();
            base.showImmediately();
            _tm.color = oneValue;
        }
        public override void hide(float delay = 0, bool fitDuration = true) {
            init();
            base.hide(delay, fitDuration);
        }
        public override void show(float delay = 0, bool fitDuration = true, float timeScale = 1) {
            init();
            base.show(delay, fitDuration, 1);
        }
        public override void fadeProcedure() {
            init();
            base.fadeProcedure();
            _tm.color = Color.Lerp(zeroValue, oneValue, evaluated);
        }
    }

    /// <summary>
    /// Animator Class for transform of object
    /// </summary>
    [System.Serializable]// to access internal property
    public class transformFader : fadeClass2 {
        public bool isHiddenAwake;

        [System.Serializable]
        public class positionClass
        {
            public bool use;
            /// <summary>
            /// Selects localPosition over world position, both for reading the shift origin and for
            /// writing.
            /// </summary>
            public bool isLocal = true;
            /// <summary>
            /// use oneValue as shift of zeroValue
            /// </summary>
            public bool useOneValueAsShift;
            public Vector3 zeroValue;
            public Vector3 oneValue;
        }
        public positionClass _position;

        [System.Serializable]
        public class scaleClass
        {
            public bool use;
            public bool isLocal = true;
            public bool useDefaultValueAsOne;
            public Vector3 zeroValue;
            public Vector3 oneValue;
        }
        public scaleClass _scale;

        [System.Serializable]
        public class quaternionClass
        {
            public bool use;
            public bool isLocal = true;
            /// <summary>
            /// if true assign zero quaternion.
            /// defined by 'delta' between zeroValue and oneValue
            /// </summary>
            public bool useDefaultValueAsZero;
            /// <summary>
            /// Euler angles in degrees, converted in init to the zeroValue and oneValue
            /// quaternions.
            /// </summary>
            public Vector3 _zeroValue;
            public Vector3 _oneValue;
            [HideInInspector]
            public Quaternion zeroValue;
            [HideInInspector]
            public Quaternion oneValue;
        }
        public quaternionClass _rotation;

        private bool hasInitialized = false;
        private void init() {
            if (hasInitialized) {
                return;
            }
            hasInitialized = true;
            // All captures happen once in init, which Awake runs, so defaults taken from the
            // transform reflect its pose at Awake.
            if (_position.use) {
                if (_position.useOneValueAsShift) {
                    if (_position.isLocal) {
                        _position.zeroValue = transform.localPosition;
                    } else {
                        _position.zeroValue = transform.position;
                    }
                    // Example: localPosition (0,1,0) at init and oneValue (0,0.5,0) give zeroValue
                    // (0,1,0) and oneValue (0,1.5,0).
                    _position.oneValue += _position.zeroValue;
                }
            }
            if (_scale.use) {
                if (_scale.useDefaultValueAsOne) {
                    // Only oneValue is captured; zeroValue stays the inspector value, e.g. (0,0,0)
                    // to grow from nothing.
                    _scale.oneValue = transform.localScale;
                }
            }

            // zeroValue comes from the _zeroValue Euler angles or the current rotation; oneValue
            // comes from _oneValue in both cases.
            if (_rotation.use) {
                if (!_rotation.useDefaultValueAsZero) {
                    _rotation.zeroValue = Quaternion.Euler(_rotation._zeroValue);

                } else {
                    if (_rotation.isLocal) {
                        _rotation.zeroValue = transform.localRotation;
                    } else {
                        _rotation.zeroValue = transform.rotation;
                    }
                }
                _rotation.oneValue = Quaternion.Euler(_rotation._oneValue);
            }
        }
        private void Awake() {
            init();
            if (isHiddenAwake) {
                hideImmediately();
            }
        }
        /// <summary>
        /// Writes the enabled channels every frame; before any show, evaluated is 0, so the object
        /// is held at its zero pose unless showImmediately ran.
        /// </summary>
        void Update() {
            fadeProcedure();
        }
        public override void hideImmediately() {
            init();
            base.hideImmediately();
            if (_position.use) {
                if (_position.isLocal) {
                    transform.localPosition = _position.zeroValue;
                } else {
                    transform.position = _position.zeroValue;
                }
            }
            if (_scale.use) {
                transform.localScale = _scale.zeroValue;
            }
            if (_rotation.use) {
                if (_rotation.isLocal) {
                    transform.localRotation = _rotation.zeroValue;
                } else {
                    transform.rotation = _rotation.zeroValue;
                }
            }
        }
        public override void showImmediately() {
            init();
            base.showImmediately();
            if (_position.use) {
                if (_position.isLocal) {
                    transform.localPosition = _position.oneValue;
                } else {
                    transform.position = _position.oneValue;
                }
            }
            if (_scale.use) {
                transform.localScale = _scale.oneValue;
            }
            if (_rotation.use) {
                if (_rotation.isLocal) {
                    transform.localRotation = _rotation.oneValue;
                } else {
                    transform.rotation = _rotation.oneValue;
                }
            }
        }
        public float additionalDelay_show;
        public float additionalDelay_hide;
        public override void hide(float delay = 0, bool fitDuration = true) {
            init();
            base.hide(delay + additionalDelay_hide, fitDuration);
        }
        public override void show(float delay = 0, bool fitDuration = true, float timeScale = 1) {
            init();
            base.show(delay + additionalDelay_show, fitDuration, 1);
        }
        public override void fadeProcedure() {
            init();
            base.fadeProcedure();
            if (_position.use) {
                if (_position.isLocal) {
                    transform.localPosition = Vector3.Lerp(_position.zeroValue, _position.oneValue, evaluated);
                } else {
                    transform.position = Vector3.Lerp(_position.zeroValue, _position.oneValue, evaluated);
                }
            }
            if (_scale.use) {
                transform.localScale = Vector3.Lerp(_scale.zeroValue, _scale.oneValue, evaluated);
            }
            if (_rotation.use) {
                if (_rotation.isLocal) {
                    // Slerp follows the shortest arc and clamps its factor. Example: _zeroValue
                    // (0,0,0) and _oneValue (0,360,0) convert to the same rotation, so no turn
                    // happens.
                    transform.localRotation = Quaternion.Slerp(_rotation.zeroValue, _rotation.oneValue, evaluated);
                } else {
                    transform.rotation = Quaternion.Slerp(_rotation.zeroValue, _rotation.oneValue, evaluated);
                }
            }
        }
    }

    /// <summary>
    /// Animator for vertex color of mesh
    /// </summary>
    public class vertexColorFader : fadeClass2 {
        public bool isHiddenAwake;
        public bool userDefaultValueAsOne;
        public bool alphaOnly;
        public Color zeroValue;
        public Color oneValue;
        private Mesh _mesh;
        private Color[] _colBuffer;
        private int count;
        private Color colorCache;
        private bool hasInitialized = false;
        private void init() {
            if (hasInitialized) {
                return;
            }
            hasInitialized = true;
            // In Unity, MeshFilter.mesh gives this filter its own mesh instance, so the color
            // writes don't change the shared mesh asset.
            _mesh = GetComponent<MeshFilter>().mesh;
            count = _mesh.vertexCount;
            // Sized once to the vertex count at init and reused for every write.
            _colBuffer = new Color[count];
            if (userDefaultValueAsOne) {
                Color[] meshColors = _mesh.colors;
                // Uses the first vertex's color as the shown color; a mesh without vertex colors
                // returns an empty array, and oneValue keeps its inspector value.
                if (meshColors.Length > 0) {
                    oneValue = meshColors[0];
                }
            }
            if (alphaOnly) {
                zeroValue = new Color(oneValue.r, oneValue.g, oneValue.b, zeroValue.a);
            }
        }
        private void Awake() {
            init();
            if (isHiddenAwake) {
                hideImmediately();
            }
        }
        void Update() {
            fadeProcedure();
        }
        public override void hideImmediately() {
            init();
            base.hideImmediately();
            for (int i = 0; i < count; i++) {
                _colBuffer[i] = zeroValue;
            }
            _mesh.colors = _colBuffer;
        }
        public override void showImmediately() {
            init();
            base.showImmediately();
            for (int i = 0; i < count; i++) {
                _colBuffer[i] = oneValue;
            }
            _mesh.colors = _colBuffer;
        }
        public override void hide(float delay = 0, bool fitDuration = true) {
            init();
            base.hide(delay, fitDuration);
        }
        public override void show(float delay = 0, bool fitDuration = true, float timeScale = 1) {
            init();
            base.show(delay, fitDuration, 1);
        }
        public override void fadeProcedure() {
            init();
            base.fadeProcedure();
            colorCache = Color.Lerp(zeroValue, oneValue, evaluated);
            for (int i = 0; i < count; i++) {
                _colBuffer[i] = colorCache;
            }
            // Assigns the whole buffer each frame, including while idle.
            _mesh.colors = _colBuffer;
        }
    }
}
