/// <summary>
/// Kinds of scene light; NONE is zero, the default value.
/// </summary>
public enum SceneLightType
{
    NONE,
    SUN,
    FOCUS,
    CANDLE,
    SceneLight0
}
