// Stand-in for SpringGUI's DatePicker widget: only the chosen date is kept.
using System;
using UnityEngine;

namespace SpringGUI
{
    [PrefabWidget]
    public class DatePicker : MonoBehaviour
    {
        public DateTime DateTime { get; set; } = DateTime.Today;

        protected override void CopyWidgetState(Component source, Func<UnityEngine.Object, UnityEngine.Object> map)
        {
            DateTime = ((DatePicker)source).DateTime;
        }
    }
}
