using UnityEngine;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Accommodation-check screen. It is laid out and answered like the accommodation training
    /// (the E, its lens sign and the spread button to the game item panel), but shows the E size,
    /// direction and lens sign the device reports in its check data (15003). The E stays hidden
    /// until the first report of the step.
    /// </summary>
    public class AdjustCheckView : AdjustTrainingView
    {
        public override void OnShow()
        {
            GameObjectTool.SetActiveSelf(eSignImg.gameObject, false);
            base.OnShow();
        }

        public override void SysGameInfo()
        {
            var sysData = ConnectedDeviceData.SysData as SubGameSysAdjustCheckData;
            if (sysData == null || sysData.CurESignSpriteIndex < 0)
            {
                return;
            }
            // The check always uses the full E chart, largest to smallest.
            eSignImg.sprite = GetESprite(0, 0, (ushort)sysData.CurESignSpriteIndex);
            mPositiveSign.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(sysData.CurPositive ? "Texture/Common/zhengjing" : "Texture/Common/fujing", "png"));
            CurESignDir = sysData.CurESignDir;
            ChangeESign();
        }
    }
}
