/*
 * Holds a Tyep string that only this class can set.
 */
namespace MyopiaControl.Scripts
{
    public class BluetoothBaseData
    {
        public string Tyep { get; private set; }

    }
}
