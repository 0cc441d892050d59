// Holds the chosen language across scene loads.
public class MySingleton
{
	public static readonly MySingleton Instance = new MySingleton();
	public string idioma;
}
