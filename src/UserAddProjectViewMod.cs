namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Parameter of PANEL_ADDPROJECT_OPEN: the person whose training project is added or edited,
    /// whether it is an add, and the project being edited (null when adding).
    /// </summary>
    public class UserAddProjectViewMod
    {
        public PlayerUnit player;
        public bool isAdd;
        public TrainParamUnit item;

        public UserAddProjectViewMod(PlayerUnit player, bool isAdd, TrainParamUnit item = null)
        {
            this.player = player;
            this.isAdd = isAdd;
            this.item = item;
        }
    }
}
