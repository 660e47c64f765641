namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Android's BluetoothDevice bond states, as the plug-in reports them in OnSearchListener's
    /// status.
    /// </summary>
    public enum BluetoothState
    {
        BOND_NONE = 10,
        BOND_BONDING = 11,
        BOND_BONDED = 12,
    }
}
