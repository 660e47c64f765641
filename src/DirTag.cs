namespace MyopiaControl.Scripts
{
    /// <summary>
    /// An E optotype direction code (the E_SIGN_DIR numbers) that converts back to ushort, so
    /// SimultaneousTrainingView can write `CurESignDir = (DirTag)(mSysData.CurESignDir)`.
    /// </summary>
    public struct DirTag
    {
        public ushort Value;

        public static explicit operator DirTag(ushort value)
        {
            return new DirTag { Value = value };
        }

        public static implicit operator ushort(DirTag tag)
        {
            return tag.Value;
        }
    }
}
