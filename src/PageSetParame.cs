/*
 * Parameter bundle for a paging table. Init stores the total count, the callback, the current
 * index and the table position, then returns this so it can be chained. For example, new
 * PageSetParame().Init(10, cb, 0) leaves X at 0 and Y at -376.
 */
using System;

namespace MyopiaControl.Scripts
{
    public class PageSetParame
    {
        //总长度
        public int TotalCount { get; private set; }
        //回调
        public Action<int> CallBack { get; private set; }
        //当前index
        public int CurIndex { get; private set; }
        //表格x
        public float X { get; private set; }
        //表格y
        public float Y { get; private set; }
        //初始化
        public PageSetParame Init(int totalCount, Action<int> callback,int curIndex, float x = 0, float y = -376f)
        {
            TotalCount = totalCount;
            CallBack = callback;
            CurIndex = curIndex;
            X = x;
            Y = y;
            return this;
        }
    }
}
