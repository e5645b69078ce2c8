/// <summary>
/// A popup window of UIManager (OpenWindow / CloseWindow): a push panel, whose close button pops the window stack.
/// </summary>
public class UIWindow : UIPushPanel
{
}
