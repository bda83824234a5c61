/// <summary>
/// The scene's emitter, for enemies that have none of their own.
/// </summary>
public class HyperEmitter : SuperEmitter
{
    public static HyperEmitter instance;

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);
    }
}
