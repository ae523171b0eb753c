public class Sound
{
	public static Sound instance { get { throw new System.NotImplementedException(); } }

	public void VisitorSelect(float volume)
	{
		throw new System.NotImplementedException();
	}
}
