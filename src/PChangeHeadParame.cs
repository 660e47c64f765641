/*
 * Single shared holder of the ten avatar sprites, which hands them out by index. The list loads
 * lazily on the first GetHeadIcon call, or when Init is called directly. Dispose empties it, so
 * the next lookup loads it again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class PChangeHeadParame : SQSingleton<PChangeHeadParame>
    {
        public List<Sprite> sprites;

        public void Init()
        {
            // Order matters: index 0 is touxiang_1 and index 9 is touxiang_10. This matches the
            // zero-based face id that the head logic stores (HeadNum minus one).
            sprites=new List<Sprite>();
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_1","png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_2", "png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_3", "png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_4", "png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_5", "png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_6", "png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_7", "png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_8", "png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_9", "png")));
            sprites.Add(ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Head/touxiang_10", "png")));
        }

        public Sprite GetHeadIcon(int index)
        {
            if (sprites == null)
            {
                Init();
            }
            // A negative index logs an error and returns null; any other index goes straight to
            // the list.
            if (index >= 0)
            {
                return sprites[index];
            }
            Logger.LogError("index"+index);
            return null;
        }
        public override void Dispose()
        {
            if (sprites != null)
            {
                sprites.Clear();
                sprites = null;
            }
        }
    }
}
