/*
 * A panel preset to the Component type and level 3, using the adapter's empty hooks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
	public class ComponentPanel : BasePanelAdapter
	{
		public ComponentPanel():base()
		{
            panelType = EPanelType.Component;
            panelLevel = 3;
		}        
	}
}
