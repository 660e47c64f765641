/*
 * Declares an empty internal data class and a parameter holding a page id and an integer.
 */
namespace MyopiaControl.Scripts
{
    class OperationViewOpenPanelData
    {
        
    }

    public class OperationViewOpenPanelParam
    {
        public int PageId;
        public int Param;
    }
}
