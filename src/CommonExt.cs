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
        /// Disposes obj if it is IDisposable, and returns default so the caller clears its
        /// reference with x = x.TryDispose().
        /// </summary>
        public static T TryDispose<T>(this T obj)
        {
            (obj as IDisposable)?.Dispose();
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
