/// <summary>
/// Gives one lazily made T per type argument, created by new T() on the first read of instance.
/// </summary>
public class Singleton<T> where T : class, new()
{

	private static T obj;
	
	public static T instance
	{
		get
		{
			if (obj == null)
			{
				obj = new T();
			}
	
			return obj;
		}
	}

	private Singleton()
	{
		
	}
}
