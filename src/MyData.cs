/*
 * A plain bag of settable properties with no logic. It holds flags, counts, a speed, positions and
 * lists, and the list properties stay null until they are assigned.
 */
using System.Collections.Generic;

public class MyData
{
    /// <summary>
    /// Like every flag here, this defaults to false until it is set.
    /// </summary>
    public bool misChangeCurEmptyCube { get; set; }
    public uint EyeIndex { get; set; }
    //列
    public int mColCount { get; set; }
    //球的显示颜色贴图序号
    public int CubeColorIndex { get; set; }
    //创建新生成的球
    public bool misCreatCube { get; set; }
    //墙体移动
    public bool misDownMove { get; set; }
    //墙体移动速度
    public float mSpeed { get; set; }
    //墙体下一个降落位置
    public int mBornPostion { get; set; }
    //墙体空位集合
    public List<int> mEmptyPostion { get; set; }
    //挂在墙上的E
    public int mcurEsignPostion { get; set; }
    //销毁球体
    public bool misDestroyCube { get; set; }
    //销毁列
    public bool misDestorycol { get; set; }
    //E的旋转方向
    public List<float> mESigndirlist { get; set; }
    //下一次生成的球的序号
    public List<int> mDownCubeIndexlist { get; set; }
    //创建新的一行
    public bool mIsCreateNewRow { get; set; }
}
