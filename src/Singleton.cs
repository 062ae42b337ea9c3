/// <summary>
/// Base for classes with one shared instance: each closed Singleton&lt;T&gt; creates a single T
/// through its public parameterless constructor when its static fields are initialized, and
/// instance returns that object.
/// </summary>
public abstract class Singleton<T> where T : class, new()
{
    #region Construct
    protected Singleton()
    { }
    #endregion

    #region instance
    public static T instance
    {
        get 
        {
            return _instance;
        }
    }
    #endregion

    #region variable
    private static readonly T _instance = new T();
    #endregion
}
