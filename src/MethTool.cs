/*
 * Gives a lazily created singleton component whose object survives scene loads.
 */
using UnityEngine;

public class MethTool : MonoBehaviour
{
    private static MethTool _instance;

    public static MethTool Instance
    {
        get
        {
            // The first access creates a new GameObject, and DontDestroyOnLoad keeps it alive
            // across scene changes.
            if (_instance == null)
            {
                GameObject obj = new GameObject("MethTool");
                _instance = obj.AddComponent<MethTool>();
                DontDestroyOnLoad(obj);
            }
            return _instance;
        }
    }
}
