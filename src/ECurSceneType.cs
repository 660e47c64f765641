/*
 * Integer constants for the current scene type, plus a lookup that turns a constant into its name.
 */
namespace MyopiaControl.Scripts
{
public class ECurSceneType
{
    public const int WAITING_CONNECT = 0;
    public const int MAIN_SCENE = 1;
    public const int BATTLE = 2;

    /// <summary>
    /// Example: 2 gives "BATTLE". Any value other than 0, 1 or 2 falls to default and returns the
    /// empty string.
    /// </summary>
    public static string GetTypeName(int type)
    {
        string strType = "";
        switch (type)
        {
            case WAITING_CONNECT:
                strType = "WAITING_CONNECT";
                break;
            case MAIN_SCENE:
                strType = "MAIN_SCENE";
                break;
            case BATTLE:
                strType = "BATTLE";
                break;
            default:
                break;
        }

        return strType;
    }
}
}
