/*
 * Declares a panel adapter subclass that adds nothing to its base.
 */
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class ControlCellView : BasePanelAdapter
    {
       
        public ControlCellView() : base()
        {
           
        }
    }
}
