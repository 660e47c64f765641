// Stand-in for libx's AssetRequest (xasset): only the loaded asset is carried.
namespace libx
{
    public class AssetRequest
    {
        public UnityEngine.Object asset;
    }
}
