/*
 * Carries the selection for the common control panel: main picks the section and Param is
 * forwarded untouched as that section's open payload.
 */
namespace MyopiaControl.Scripts
{
    public class ControlCommonParame
    {
        public CONTROL_ENUM main { get; private set; }
        
        public object Param { get; private set; }
        /// <summary>
        /// Leaves Param null, so the section opens with a null payload.
        /// </summary>
        public ControlCommonParame(CONTROL_ENUM m)
        {
            this.main = m;
        }
        public ControlCommonParame(CONTROL_ENUM m, object param)
        {
            this.main = m;
            this.Param = param;
        }
    }

    public class ControlBaseParame
    {
        public object Param { get; private set; }
        
        public ControlBaseParame(object param)
        {
            this.Param = param;
        }
    }
}
