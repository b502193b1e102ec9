/// <summary>
/// Has no state, and its only constructor takes no arguments and does nothing.
/// </summary>
public class JsonHandle{

	public JsonHandle()
	{
		
	}
}
