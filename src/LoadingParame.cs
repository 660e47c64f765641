/*
 * Pooled loading-panel parameters: Get takes an instance from a shared thread-safe pool, Init
 * fills it and returns it for chaining, and Put resets it through Init before returning it,
 * ignoring null.
 */
namespace MyopiaControl.Scripts
{
	public class LoadingParame
	{
		public string Content { get; private set; }
		public float NeedBg { get; private set; }
		
		public float Time { get; private set; }

		public LoadingParame()
		{
		}

		/// <summary>
		/// Defaults are 0.6 for NeedBg and float.MaxValue for Time.
		/// </summary>
		public LoadingParame Init(string content, float needBg=0.6f, float time = float.MaxValue)
		{
			this.Content = content;
			this.NeedBg = needBg;
			this.Time = time;
			return this;
		}

		LoadingParame Dispose()
		{
			return this.Init(string.Empty,0.6f, 0);
		}

		static readonly SQThreadSafePool<LoadingParame> Pool = new SQThreadSafePool<LoadingParame>(5, 5);
		public static LoadingParame Get()
		{
			return Pool.Get();
		}

		public static void Put(LoadingParame v)
		{
			if (v==null)
			{
				return;
			}
			
			Pool.Put(v.Dispose());
		}
	}
}
