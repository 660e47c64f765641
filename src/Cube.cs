/*
 * Moves a block down its local Y axis every frame at 30 × speed units per second while moving and
 * not stopped. ShineCube swaps its two child visuals.
 */
using DG.Tweening;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class Cube : MonoBehaviour
    {
        private bool isMove;
        private float speed;
        private bool isFinish;
        private bool isStop;
        void Update()
        {
            if (isStop)
            {
                return;
            }
            // isStop overrides isMove, so StopMove(true) pauses without losing the moving flag or
            // speed.
            if (isMove)
            {
                transform.localPosition -= new Vector3(0, 30 * speed*Time.deltaTime, 0);
            }
        }
        public void SetSpeed(float speed, bool isMove)
        {
            this.speed = speed;
            this.isMove = isMove;
        }
        public void AddSpeed(float speed)
        {
            // Overwrites the speed with the value passed in; the moving flag is left as is.
            this.speed = speed;
        }
        public void StopMove(bool isStop)
        {
            this.isStop = isStop;
        }
        public void ShineCube()
        {
            // transform.Find gives null for a missing child, so both "Cube_1" and "Cube_2" must
            // exist under this object, or .gameObject throws.
            GameObjectTool.SetActiveSelf(transform.Find("Cube_1").gameObject, false);
            GameObjectTool.SetActiveSelf(transform.Find("Cube_2").gameObject, true);
        }

    }
}
