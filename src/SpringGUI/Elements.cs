/*
 * Defines enums selecting a calendar's unit (day, month or year) and its display style.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpringGUI
{
    public enum E_CalendarType { Day, Month, Year }
    public enum E_DisplayType { Standard, Chinese }
}
