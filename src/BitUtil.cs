/*
 * Static helpers that set, clear and read single bits of a 32-bit unsigned value and render it as
 * a binary string.
 */
using System;

namespace MyopiaControl.Scripts
{
	public static class BitUtil
	{
		/// <summary>
		/// 设置第position位bit的值
		/// </summary>
		public static uint SetBit(uint number, int position, bool value)
		{
			if (value)
			{
				// C# masks a uint shift count to its low five bits, so position 33 acts as
				// position 1.
				return number | ((1u << position));
			}
			else
			{
				return number & ~((1u << position));
			}
		}

		/// <summary>
		/// 获取第position位bit的值
		/// </summary>
		public static bool GetBit(uint number, int position)
		{
			return ((number >> position) & 1u) == 1u;
		}

		public static string GetBitString(uint v)
		{
			return Convert.ToString(v, 2);
		}
	}
}
