/// <summary>
/// What a locked demo allows (DemoPlay.CheckAccessLevel): Access0 nothing, Access1 locked,
/// Access2 move/rotate/scale and animation, Access3 previous/next model, Access4 both.
/// </summary>
public enum AccessLevels
{
    Access0,
    Access1,
    Access2,
    Access3,
    Access4
}
