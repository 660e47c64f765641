namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Values of BasePanel.panelLevel that the panel stack compares against.
    /// </summary>
    public enum EPanelLevel
    {
        Level1 = 1,
        Level2 = 2,
    }
}
