namespace Define
{
	/// <summary>
	/// Click sounds of the training popup: UI1 is the button sound.
	/// </summary>
	public static class SoundLibrary
	{
		public enum UI1
		{
			Idx = 1,
		}
	}
}
