/// <summary>
/// Holds the shared string constant EMPTYSCENE for other code to use.
/// </summary>
public class ConStr
{
    public const string EMPTYSCENE = "ScenesCut";
}
