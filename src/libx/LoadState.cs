/*
 * Defines a four-step load lifecycle state and a choice of verifying by size or by CRC.
 */
namespace libx
{
    public enum LoadState
    {
        Init,
        Loading,
        Loaded,
        Unload
    }

    public enum VerifyBy
    {
        Size,
        CRC
    }
}
