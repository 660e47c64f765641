/*
 * A component with an Inspector-tunable rotation speed and two public integer fields, Id and Ran.
 */
using UnityEngine;

public class RingBall : MonoBehaviour
{
    public float rotationSpeed = 50f; // 旋转速度，可以在Inspector面板中调整
    public int Id;
    public int Ran;

    void Start()
    {
        
    }

    // 每一帧调用Update方法
    void Update()
    {
    }
}
