/// <summary>
/// One shared T, made once when this class is first used.
/// </summary>
public class NonMonoSingleton<T> where T : new() {
	public static T Instance { get; } = new T();
}
