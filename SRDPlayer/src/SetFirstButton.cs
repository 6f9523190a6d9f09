/// <summary>
/// Deactivates the Menu on this object, then switches to the explore view.
/// </summary>
public class SetFirstButton : Singleton<SetFirstButton>
{
    public void GoToExplore()
    {
        gameObject.GetComponent<Menu>().DeActivate();
        Singleton<MenuController>.Instance.GoToExploreView();
    }
}
