namespace SerialTestApplication.ViewModels
{
    /// <summary>
    /// Marks the screens that the shell shows, one at a time, from its menu.
    /// </summary>
    public interface IScreenTabItem
    {
    }
}
