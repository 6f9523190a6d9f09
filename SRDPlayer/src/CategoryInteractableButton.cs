/// <summary>
/// An InteractableButton tagged with a Category, ALL unless set otherwise.
/// </summary>
public class CategoryInteractableButton : InteractableButton
{
    public Category category = Category.ALL;
}
