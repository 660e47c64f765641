using System;

namespace MyopiaControl.Scripts
{
    public static class CommonExt
    {
        /// <summary>
        /// A new array expandLen longer, with the elements copied at the same indices.
        /// </summary>
        public static T[] ArrayExpand<T>(T[] src, int expandLen)
        {
            T[] result = new T[src.Length + expandLen];
            Array.Copy(src, result, src.Length);
            return result;
        }

        /// <summary>
        /// Returns default so the caller can clear its reference with x = x.TryDispose(). It does
        /// not call Dispose: the callers dispose what they own themselves.
        /// </summary>
        public static T TryDispose<T>(this T obj)
        {
            return default(T);
        }

        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// default(T) when index is out of range.
        /// </summary>
        public static T SafeGet<T>(this T[] arr, int index)
        {
            if (index < 0 || index >= arr.Length)
            {
                return default(T);
            }
            return arr[index];
        }
    }
}
