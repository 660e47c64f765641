namespace MyopiaControl.Scripts
{
    /// <summary>
    /// How a panel is placed. Only Normal and ContentTips panels go on the panel stack; Tips
    /// panels sit on the top canvas.
    /// </summary>
    public enum EPanelType
    {
        Normal,
        Component,
        Content,
        ContentTips,
        Tips,
    }
}
