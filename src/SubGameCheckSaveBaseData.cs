/*
 * Serializable holder for one UInt16 game type, set by the constructor; the field stays publicly
 * writable.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts {
    [Serializable]
    public class SubGameCheckSaveBaseData {
        public UInt16 GameType;

        public SubGameCheckSaveBaseData(UInt16 gametype) {
            GameType = gametype;
        }
    }
}
